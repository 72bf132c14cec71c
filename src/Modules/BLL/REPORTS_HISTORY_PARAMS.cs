/*
 * Holds one report-history parameter row and reads or writes it through a data-access object
 * chosen on each call. Every method checks UtilitiesBLL.CurrentDBType, using
 * REPORTS_HISTORY_PARAMS_DAL for Oracle and REPORTS_HISTORY_PARAMS_DAL_My_SQL for any other value,
 * and makes a new instance each time. The single-id constructor loads at once. InsertHistoryParams
 * stores the id it is given back in _ID, and Update and Delete then send that id.
 */
using System;
using Modules.DAL;
using Modules.DAL.DataBase;
using JalvoTro.BLL;
/// <summary>
/// Summary description for REPORTS_HISTORY_PARAMS
/// </summary>
namespace Modules.BLL
{
    public class REPORTS_HISTORY_PARAMS
    {
        private int _ID;
        private string _VALUE;
        private string _CAM_RPT_CODE;
        private int _CAM_RPM_ID;
        private int _CAM_RHS_ID;
        private Nullable<int> _CRG_COM_ID;
        private string _PARAMS;
        private string _VALUE_TEXT;
        /// <summary>
        /// Nullable, so a parameter may carry no type; when set it travels with the row through
        /// Load, InsertHistoryParams and Update.
        /// </summary>
        private Nullable<int> _PARAM_TYPE;
        //------------------
        //Properties
        //------------------
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        public string VALUE
        {
            get { return _VALUE; }
            set { _VALUE = value; }
        }
        public string CAM_RPT_CODE
        {
            get { return _CAM_RPT_CODE; }
            set { _CAM_RPT_CODE = value; }
        }
        public int CAM_RPM_ID
        {
            get { return _CAM_RPM_ID; }
            set { _CAM_RPM_ID = value; }
        }
        public int CAM_RHS_ID
        {
            get { return _CAM_RHS_ID; }
            set { _CAM_RHS_ID = value; }
        }
        public Nullable<int> CRG_COM_ID
        {
            get { return _CRG_COM_ID; }
            set { _CRG_COM_ID = value; }
        }
        public string PARAMS
        {
            get { return _PARAMS; }
            set { _PARAMS = value; }
        }
        public string VALUE_TEXT
        {
            get { return _VALUE_TEXT; }
            set { _VALUE_TEXT = value; }
        }
        public Nullable<int> PARAM_TYPE
        {
            get { return _PARAM_TYPE; }
            set { _PARAM_TYPE = value; }
        }
        //------------------
        //Empty Constructor
        //------------------
        public REPORTS_HISTORY_PARAMS()
        {
        }
        /// <summary>
        /// _ID is set first so Load hands that id to the data layer through its ref argument; the
        /// other fields stay at their defaults (null strings, 0, null) unless Load writes them.
        /// </summary>
        public REPORTS_HISTORY_PARAMS(int ID)
        {
            this._ID = ID;
            Load();
        }

        //-----------------------
        //Fill-Parameter Constructors
        //-----------------------
        public REPORTS_HISTORY_PARAMS(int ID, string VALUE, string CAM_RPT_CODE, int CAM_RPM_ID, int CAM_RHS_ID, Nullable<int> CRG_COM_ID, string PARAMS, string VALUE_TEXT, Nullable<int> PARAM_TYPE)
        {
            // Copies the arguments in as given, with no checks; nothing is loaded or saved until a
            // method is called.
            this._ID = ID;
            this._VALUE = VALUE;
            this._CAM_RPT_CODE = CAM_RPT_CODE;
            this._CAM_RPM_ID = CAM_RPM_ID;
            this._CAM_RHS_ID = CAM_RHS_ID;
            this._CRG_COM_ID = CRG_COM_ID;
            this._PARAMS = PARAMS;
            this._VALUE_TEXT = VALUE_TEXT;
            this._PARAM_TYPE = PARAM_TYPE;
        }
        public void Load()
        {
            // CurrentDBType is read fresh here, so the branch follows its value at call time, not
            // at construction.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REPORTS_HISTORY_PARAMS_DAL obj = new REPORTS_HISTORY_PARAMS_DAL();
                // By-ref arguments let the data layer overwrite the fields in place; _ID goes in
                // holding the id to read.
                obj.Load(ref _ID, ref _VALUE, ref _CAM_RPT_CODE, ref _CAM_RPM_ID, ref _CAM_RHS_ID, ref _CRG_COM_ID, ref _VALUE_TEXT, ref _PARAM_TYPE);
            }
            else
            {
                REPORTS_HISTORY_PARAMS_DAL_My_SQL obj = new REPORTS_HISTORY_PARAMS_DAL_My_SQL();
                obj.Load(ref _ID, ref _VALUE, ref _CAM_RPT_CODE, ref _CAM_RPM_ID, ref _CAM_RHS_ID, ref _CRG_COM_ID, ref _VALUE_TEXT, ref _PARAM_TYPE);
            }
        }
        /// <summary>
        /// Overwrites _ID with the data layer's result and returns it; e.g. a returned 17 becomes
        /// the id that a following Update or Delete on this object sends.
        /// </summary>
        public int InsertHistoryParams()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REPORTS_HISTORY_PARAMS_DAL obj = new REPORTS_HISTORY_PARAMS_DAL();
                _ID = obj.Insert(_ID, _VALUE, _CAM_RPT_CODE, _CAM_RPM_ID, _CAM_RHS_ID, _CRG_COM_ID, _VALUE_TEXT, _PARAM_TYPE);
                return _ID;
            }
            else
            {
                REPORTS_HISTORY_PARAMS_DAL_My_SQL obj = new REPORTS_HISTORY_PARAMS_DAL_My_SQL();
                _ID = obj.Insert(_ID, _VALUE, _CAM_RPT_CODE, _CAM_RPM_ID, _CAM_RHS_ID, _CRG_COM_ID, _VALUE_TEXT, _PARAM_TYPE);
                return _ID;
            }
        }

        /// <summary>
        /// Writes the current fields, _ID included, and returns nothing.
        /// </summary>
        public void Update()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REPORTS_HISTORY_PARAMS_DAL obj = new REPORTS_HISTORY_PARAMS_DAL();
                obj.Update(_ID, _VALUE, _CAM_RPT_CODE, _CAM_RPM_ID, _CAM_RHS_ID, _CRG_COM_ID, _VALUE_TEXT, _PARAM_TYPE);
            }
            else
            {
                REPORTS_HISTORY_PARAMS_DAL_My_SQL obj = new REPORTS_HISTORY_PARAMS_DAL_My_SQL();
                obj.Update(_ID, _VALUE, _CAM_RPT_CODE, _CAM_RPM_ID, _CAM_RHS_ID, _CRG_COM_ID, _VALUE_TEXT, _PARAM_TYPE);
            }
        }

        /// <summary>
        /// Sends only _ID and passes back the data layer's string as it comes.
        /// </summary>
        public string Delete()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REPORTS_HISTORY_PARAMS_DAL obj = new REPORTS_HISTORY_PARAMS_DAL();
               return obj.Delete(_ID);
            }
            else
            {
                REPORTS_HISTORY_PARAMS_DAL_My_SQL obj = new REPORTS_HISTORY_PARAMS_DAL_My_SQL();
               return obj.Delete(_ID);
            }
        }
    }
}
