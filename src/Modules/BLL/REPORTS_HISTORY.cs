/*
 * Holds one report-history row in memory and moves it to and from storage through a data-access
 * object picked on each call. Load, Insert, Update and Delete each read UtilitiesBLL.CurrentDBType
 * and create a new REPORTS_HISTORY_DAL when it is Oracle, or a REPORTS_HISTORY_DAL_My_SQL for any
 * other value, so no data-access object outlives a call. Load fills the private fields by
 * reference, and Insert stores the id it gets back. Update and Delete act on whatever _ID then
 * holds, whether Insert, Load, a constructor or the property set it.
 */
using System;
using Modules.DAL;
using Modules.DAL.DataBase;
using JalvoTro.BLL;


/// <summary>
/// Summary description for REPORTS_HISTORY
/// </summary>
namespace Modules.BLL
{
    public class REPORTS_HISTORY
    {
        private int _ID;
        private DateTime _PRINTING_DATE;
        private int _REP_PRINT_LANG;
        private int _REP_FORMAT;
        private string _USERNAME;
        private string _CAM_RPT_CODE;
        /// <summary>
        /// Nullable, so a row may carry no company id; the two-argument constructor always sets a
        /// value, since its int converts to int?.
        /// </summary>
        private Nullable<int> _CRG_COM_ID;
        //------------------
        //Properties
        //------------------
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        public DateTime PRINTING_DATE
        {
            get { return _PRINTING_DATE; }
            set { _PRINTING_DATE = value; }
        }
        public int REP_PRINT_LANG
        {
            get { return _REP_PRINT_LANG; }
            set { _REP_PRINT_LANG = value; }
        }
        public int REP_FORMAT
        {
            get { return _REP_FORMAT; }
            set { _REP_FORMAT = value; }
        }
        public string USERNAME
        {
            get { return _USERNAME; }
            set { _USERNAME = value; }
        }
        public string CAM_RPT_CODE
        {
            get { return _CAM_RPT_CODE; }
            set { _CAM_RPT_CODE = value; }
        }
        public Nullable<int> CRG_COM_ID
        {
            get { return _CRG_COM_ID; }
            set { _CRG_COM_ID = value; }
        }
        //------------------
        //Empty Constructor
        //------------------
        public REPORTS_HISTORY()
        { }
        //-----------------------
        //Fill-Parameter Constructors
        //-----------------------
        public REPORTS_HISTORY(int ID, int COM_ID)
        {
            // Both keys are set before Load because Load hands these fields to the data-access
            // object by reference, so these are the values it receives; e.g. new
            // REPORTS_HISTORY(5, 2) enters Load with ID 5 and company 2.
            this._ID = ID;
            this._CRG_COM_ID = COM_ID;
            Load();
        }
        public REPORTS_HISTORY(int ID, DateTime PRINTING_DATE, int REP_PRINT_LANG, int REP_FORMAT, string USERNAME, string CAM_RPT_CODE, Nullable<int> CRG_COM_ID)
        {
            this._ID = ID;
            this._PRINTING_DATE = PRINTING_DATE;
            this._REP_PRINT_LANG = REP_PRINT_LANG;
            this._REP_FORMAT = REP_FORMAT;
            this._USERNAME = USERNAME;
            this._CAM_RPT_CODE = CAM_RPT_CODE;
            this._CRG_COM_ID = CRG_COM_ID;
        }
        //--------------
        //Load Method
        //--------------
        public void Load()
        {
            // The mode is read again on every call, so changing CurrentDBType between calls
            // changes which data-access class serves the next one; any value but Oracle takes this
            // else branch.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REPORTS_HISTORY_DAL obj = new REPORTS_HISTORY_DAL();
                // Passing the fields by ref lets the data-access object write the loaded values
                // straight into this instance; nothing is returned.
                obj.Load(ref _ID, ref _PRINTING_DATE, ref _REP_PRINT_LANG, ref _REP_FORMAT, ref _USERNAME, ref _CAM_RPT_CODE, ref _CRG_COM_ID);
            }
            else
            {
                REPORTS_HISTORY_DAL_My_SQL obj = new REPORTS_HISTORY_DAL_My_SQL();
                obj.Load(ref _ID, ref _PRINTING_DATE, ref _REP_PRINT_LANG, ref _REP_FORMAT, ref _USERNAME, ref _CAM_RPT_CODE, ref _CRG_COM_ID);
            }
        }

        /// <summary>
        /// Returns the id the data-access layer hands back and also keeps it in _ID, so a later
        /// Update or Delete on the same object sends it; e.g. if the insert returns 42, Delete then
        /// passes 42.
        /// </summary>
        public int Insert()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REPORTS_HISTORY_DAL obj = new REPORTS_HISTORY_DAL();
                _ID = obj.Insert(_ID, _PRINTING_DATE, _REP_PRINT_LANG, _REP_FORMAT, _USERNAME, _CAM_RPT_CODE, _CRG_COM_ID);
                return _ID;
            }
            else
            {
                REPORTS_HISTORY_DAL_My_SQL obj = new REPORTS_HISTORY_DAL_My_SQL();
                _ID = obj.Insert(_ID, _PRINTING_DATE, _REP_PRINT_LANG, _REP_FORMAT, _USERNAME, _CAM_RPT_CODE, _CRG_COM_ID);
                return _ID;
            }
        }
        /// <summary>
        /// Sends the current value of every field, _ID included, and gets nothing back.
        /// </summary>
        public void Update()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REPORTS_HISTORY_DAL obj = new REPORTS_HISTORY_DAL();
                obj.Update(_ID, _PRINTING_DATE, _REP_PRINT_LANG, _REP_FORMAT, _USERNAME, _CAM_RPT_CODE, _CRG_COM_ID);
            }
            else
            {
                REPORTS_HISTORY_DAL_My_SQL obj = new REPORTS_HISTORY_DAL_My_SQL();
                obj.Update(_ID, _PRINTING_DATE, _REP_PRINT_LANG, _REP_FORMAT, _USERNAME, _CAM_RPT_CODE, _CRG_COM_ID);
            }
        }
        /// <summary>
        /// Passes only _ID and returns the data-access layer's string result unchanged.
        /// </summary>
        public string Delete()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REPORTS_HISTORY_DAL obj = new REPORTS_HISTORY_DAL();
               return obj.Delete(_ID);
            }
            else
            {
                REPORTS_HISTORY_DAL_My_SQL obj = new REPORTS_HISTORY_DAL_My_SQL();
              return  obj.Delete(_ID);
            }
        }
    }
}
