/*
 * Holds one report-parameter record in memory and moves its seventeen DAL fields to and from the
 * database. Each data method reads UtilitiesBLL.CurrentDBType at call time and picks a data class:
 * REP_PARAMS_DAL for Oracle, REP_PARAMS_DAL_My_SQL for MySql, and REP_PARAMS_DAL_SQL for any other
 * value. Each call creates a new DAL instance, so no state is kept between calls apart from this
 * object's own fields. Load and Insert write results back into those fields, so the key fields
 * must be set before Load runs. The fallback data class never receives the company id.
 */
using System;
using System.Data;
using System.Web;

using JalvoTro.BLL;
using Modules.DAL.DataBase;

namespace Modules.BLL
{
    /// <summary>
    /// Every instance field is a string, int or int?, so none of them stops .NET serialization of
    /// the object.
    /// </summary>
    [Serializable]
    public class REP_PARAMS
    {
        #region Variables

        /// <summary>
        /// These two values are not passed to any of the DAL calls below, so Insert, Update, Delete
        /// and Load neither store nor fill them.
        /// </summary>
        private string _Value_From;
        private string _Value_To;
        public string Value_From
        {
            get { return _Value_From; }
            set { _Value_From = value; }
        }
        public string Value_To
        {
            get { return _Value_To; }
            set { _Value_To = value; }
        }
        
        /// <summary>
        /// Returns the chosen provider's IDataReader as is. This method does not close or dispose
        /// it, so the caller must release it.
        /// </summary>
        public IDataReader LoadAll(int COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REP_PARAMS_DAL dal = new REP_PARAMS_DAL();
                return dal.LoadAll(COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                REP_PARAMS_DAL_My_SQL dalx = new REP_PARAMS_DAL_My_SQL();
                return dalx.LoadAll(COM_ID);
            }
            else
            {
                // The fallback LoadAll takes no argument, so COM_ID has no effect on this branch.
                REP_PARAMS_DAL_SQL dal = new REP_PARAMS_DAL_SQL();
                return dal.LoadAll();
            }
        }
        /// <summary>
        /// Nothing in this class sets these fields except the constructors, the property setters
        /// and the DAL calls. Load and Insert overwrite them in place.
        /// </summary>
        private int _ID;
        private string _COLUMN_NAME;
        private int _COLUMN_TYPE;
        private int _PARAM_ORDER;
        private string _PARAM_FROM;
        private string _PARAM_TO;
        private string _LABEL1;
        private string _LABEL2;
        private string _P1_QUERY;
        private string _P2_QUERY;
        private string _DEFAULT_FROM;
        private string _DEFAULT_TO;
        private int _P1_MANDATORY;
        private int _P2_MANDATORY;
        /// <summary>
        /// Nullable, so "no value" passes through to the DAL as null rather than as 0.
        /// </summary>
        private int? _CAM_RPM_ID;
        private string _CAM_RPT_CODE;
        private int _COM_ID;

        #endregion

        #region Properties

        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        public string COLUMN_NAME
        {
            get { return _COLUMN_NAME; }
            set { _COLUMN_NAME = value; }
        }
        public int COLUMN_TYPE
        {
            get { return _COLUMN_TYPE; }
            set { _COLUMN_TYPE = value; }
        }
        public int PARAM_ORDER
        {
            get { return _PARAM_ORDER; }
            set { _PARAM_ORDER = value; }
        }
        public string PARAM_FROM
        {
            get { return _PARAM_FROM; }
            set { _PARAM_FROM = value; }
        }
        public string PARAM_TO
        {
            get { return _PARAM_TO; }
            set { _PARAM_TO = value; }
        }
        public string LABEL1
        {
            get { return _LABEL1; }
            set { _LABEL1 = value; }
        }
        public string LABEL2
        {
            get { return _LABEL2; }
            set { _LABEL2 = value; }
        }
        public string P1_QUERY
        {
            get { return _P1_QUERY; }
            set { _P1_QUERY = value; }
        }
        public string P2_QUERY
        {
            get { return _P2_QUERY; }
            set { _P2_QUERY = value; }
        }
        public string DEFAULT_FROM
        {
            get { return _DEFAULT_FROM; }
            set { _DEFAULT_FROM = value; }
        }
        public string DEFAULT_TO
        {
            get { return _DEFAULT_TO; }
            set { _DEFAULT_TO = value; }
        }
        public int P1_MANDATORY
        {
            get { return _P1_MANDATORY; }
            set { _P1_MANDATORY = value; }
        }
        public int P2_MANDATORY
        {
            get { return _P2_MANDATORY; }
            set { _P2_MANDATORY = value; }
        }
        public int? CAM_RPM_ID
        {
            get { return _CAM_RPM_ID; }
            set { _CAM_RPM_ID = value; }
        }
        public string CAM_RPT_CODE
        {
            get { return _CAM_RPT_CODE; }
            set { _CAM_RPT_CODE = value; }
        }
        public int COM_ID
        {
            get { return _COM_ID; }
            set { _COM_ID = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every field at its default: null strings, zero ints and a null CAM_RPM_ID. Set
        /// the key fields before calling Load or Delete.
        /// </summary>
        public REP_PARAMS()
        {
        }
        /// <summary>
        /// Sets the three fields that Oracle and MySql Load receive with their current values, then
        /// calls Load to fill the rest. Calling Load without setting them first sends the defaults,
        /// which are zero ids and a null code.
        /// </summary>
        public void LoadReportParameters(int ID, string CAM_RPT_CODE, int COM_ID)
        {
            _ID = ID;
            _CAM_RPT_CODE = CAM_RPT_CODE;
            _COM_ID = COM_ID;
            Load();
        }
        /// <summary>
        /// The last argument is stored in _COM_ID. It sets fields only and does not touch the
        /// database.
        /// </summary>
        public REP_PARAMS(int ID, string COLUMN_NAME, int COLUMN_TYPE, int PARAM_ORDER, string PARAM_FROM, string PARAM_TO, string LABEL1, string LABEL2, string P1_QUERY, string P2_QUERY, string DEFAULT_FROM, string DEFAULT_TO, int P1_MANDATORY, int P2_MANDATORY, int? CAM_RPM_ID, string CAM_RPT_CODE, int CRG_COM_ID)
        {
            _ID = ID;
            _COLUMN_NAME = COLUMN_NAME;
            _COLUMN_TYPE = COLUMN_TYPE;
            _PARAM_ORDER = PARAM_ORDER;
            _PARAM_FROM = PARAM_FROM;
            _PARAM_TO = PARAM_TO;
            _LABEL1 = LABEL1;
            _LABEL2 = LABEL2;
            _P1_QUERY = P1_QUERY;
            _P2_QUERY = P2_QUERY;
            _DEFAULT_FROM = DEFAULT_FROM;
            _DEFAULT_TO = DEFAULT_TO;
            _P1_MANDATORY = P1_MANDATORY;
            _P2_MANDATORY = P2_MANDATORY;
            _CAM_RPM_ID = CAM_RPM_ID;
            _CAM_RPT_CODE = CAM_RPT_CODE;
            _COM_ID = CRG_COM_ID;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// _ID is sent to the DAL and then replaced by the value the DAL returns, so after the call
        /// ID holds whatever id the provider reports for the new row.
        /// </summary>
        public void Insert()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REP_PARAMS_DAL dal = new REP_PARAMS_DAL();
                _ID = dal.Insert(_ID, _COLUMN_NAME, _COLUMN_TYPE, _PARAM_ORDER, _PARAM_FROM, _PARAM_TO, _LABEL1, _LABEL2, _P1_QUERY, _P2_QUERY, _DEFAULT_FROM, _DEFAULT_TO, _P1_MANDATORY, _P2_MANDATORY, _CAM_RPM_ID, _CAM_RPT_CODE, _COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                REP_PARAMS_DAL_My_SQL daly = new REP_PARAMS_DAL_My_SQL();
                _ID = daly.Insert(_ID, _COLUMN_NAME, _COLUMN_TYPE, _PARAM_ORDER, _PARAM_FROM, _PARAM_TO, _LABEL1, _LABEL2, _P1_QUERY, _P2_QUERY, _DEFAULT_FROM, _DEFAULT_TO, _P1_MANDATORY, _P2_MANDATORY, _CAM_RPM_ID, _CAM_RPT_CODE, _COM_ID);
            }
            else
            {
                REP_PARAMS_DAL_SQL dal = new REP_PARAMS_DAL_SQL();
                // The fallback Insert receives sixteen values and no COM_ID.
                _ID = dal.Insert(_ID, _COLUMN_NAME, _COLUMN_TYPE, _PARAM_ORDER, _PARAM_FROM, _PARAM_TO, _LABEL1, _LABEL2, _P1_QUERY, _P2_QUERY, _DEFAULT_FROM, _DEFAULT_TO, _P1_MANDATORY, _P2_MANDATORY, _CAM_RPM_ID, _CAM_RPT_CODE);
            }

        }
        /// <summary>
        /// Sends the current field values to the DAL and discards any result. Nothing on this
        /// object is refreshed, so fields not yet loaded are sent as they are.
        /// </summary>
        public void Update()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REP_PARAMS_DAL dal = new REP_PARAMS_DAL();
                dal.Update(_ID, _COLUMN_NAME, _COLUMN_TYPE, _PARAM_ORDER, _PARAM_FROM, _PARAM_TO, _LABEL1, _LABEL2, _P1_QUERY, _P2_QUERY, _DEFAULT_FROM, _DEFAULT_TO, _P1_MANDATORY, _P2_MANDATORY, _CAM_RPM_ID,_CAM_RPT_CODE,_COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                REP_PARAMS_DAL_My_SQL dalx = new REP_PARAMS_DAL_My_SQL();
                dalx.Update(_ID, _COLUMN_NAME, _COLUMN_TYPE, _PARAM_ORDER, _PARAM_FROM, _PARAM_TO, _LABEL1, _LABEL2, _P1_QUERY, _P2_QUERY, _DEFAULT_FROM, _DEFAULT_TO, _P1_MANDATORY, _P2_MANDATORY, _CAM_RPM_ID, _CAM_RPT_CODE, _COM_ID);
            }
            else
            {
                REP_PARAMS_DAL_SQL dal = new REP_PARAMS_DAL_SQL();
                // The fallback Update, like its Insert, gets no COM_ID.
                dal.Update(_ID, _COLUMN_NAME, _COLUMN_TYPE, _PARAM_ORDER, _PARAM_FROM, _PARAM_TO, _LABEL1, _LABEL2, _P1_QUERY, _P2_QUERY, _DEFAULT_FROM, _DEFAULT_TO, _P1_MANDATORY, _P2_MANDATORY, _CAM_RPM_ID, _CAM_RPT_CODE);
            }
        }
        /// <summary>
        /// Passes ID, CAM_RPT_CODE and COM_ID to the DAL, or only ID and CAM_RPT_CODE on the
        /// fallback branch. Returns the DAL's string unchanged. The initial "" is replaced on every
        /// branch because the final else catches every other database type.
        /// </summary>
        public string Delete()
        {
            string res = "";
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REP_PARAMS_DAL dal = new REP_PARAMS_DAL();
                res = dal.Delete(_ID,_CAM_RPT_CODE,_COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                REP_PARAMS_DAL_My_SQL dalx = new REP_PARAMS_DAL_My_SQL();
                res = dalx.Delete(_ID, _CAM_RPT_CODE, _COM_ID);
            }
            else
            {
                REP_PARAMS_DAL_SQL dal = new REP_PARAMS_DAL_SQL();
                res = dal.Delete(_ID, _CAM_RPT_CODE);
            }
           return res;
        }
        /// <summary>
        /// The DAL receives each field by ref, so it can read the current values and overwrite them
        /// with what it finds. On return this object reflects the provider's view.
        /// </summary>
        public void Load()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REP_PARAMS_DAL dal = new REP_PARAMS_DAL();
                dal.Load(ref _ID, ref _COLUMN_NAME, ref _COLUMN_TYPE, ref _PARAM_ORDER, ref _PARAM_FROM, ref _PARAM_TO, ref _LABEL1, ref _LABEL2, ref _P1_QUERY, ref _P2_QUERY, ref _DEFAULT_FROM, ref _DEFAULT_TO, ref _P1_MANDATORY, ref _P2_MANDATORY, ref _CAM_RPM_ID, ref _CAM_RPT_CODE, ref _COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                REP_PARAMS_DAL_My_SQL daly = new REP_PARAMS_DAL_My_SQL();
                daly.Load(ref _ID, ref _COLUMN_NAME, ref _COLUMN_TYPE, ref _PARAM_ORDER, ref _PARAM_FROM, ref _PARAM_TO, ref _LABEL1, ref _LABEL2, ref _P1_QUERY, ref _P2_QUERY, ref _DEFAULT_FROM, ref _DEFAULT_TO, ref _P1_MANDATORY, ref _P2_MANDATORY, ref _CAM_RPM_ID, ref _CAM_RPT_CODE, ref _COM_ID);
            }
            else
            {
                REP_PARAMS_DAL_SQL dal = new REP_PARAMS_DAL_SQL();
                // The fallback Load has sixteen ref parameters, so _COM_ID keeps the value it had
                // before the call.
                dal.Load(ref _ID, ref _COLUMN_NAME, ref _COLUMN_TYPE, ref _PARAM_ORDER, ref _PARAM_FROM, ref _PARAM_TO, ref _LABEL1, ref _LABEL2, ref _P1_QUERY, ref _P2_QUERY, ref _DEFAULT_FROM, ref _DEFAULT_TO, ref _P1_MANDATORY, ref _P2_MANDATORY, ref _CAM_RPM_ID,ref _CAM_RPT_CODE);
            }
        }

        #endregion
    }

}
