/*
 * Holds three kinds of records, form controls, report images and report parameter values, as plain
 * objects whose fields are read and written through a database layer. Every data method reads
 * UtilitiesBLL.CurrentDBType at call time and passes the object's fields to one of three
 * data-access classes. The plain DAL class serves Oracle, the My_SQL class serves MySQL, and the
 * SQL class serves any other value. A new data-access instance is created on each call, so apart
 * from the object's own fields nothing is kept between calls. Load fills fields through ref
 * parameters, so the keyed constructors set the key fields before calling it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using JalvoTro;
using Modules.DAL.DataBase;
using JalvoTro.BLL;

namespace Modules.BLL
{
    /// <summary>
    /// A form control record. ID is the only field Load's caller must set and the only field Delete
    /// sends, and CONTROL_ID, CAM_FRM_CODE and LIST_ITEM_VALUE are the values passed to the
    /// duplicate check.
    /// </summary>
    public class FORM_CONTROLS
    {
        #region Local Variable
        /// <summary>
        /// Set by the keyed constructor before Load runs, and overwritten with whatever the data
        /// layer returns when Insert runs.
        /// </summary>
        private int _ID;
        private string _CONTROL_ID;
        private string _NAME;
        private string _NAME2;
        private string _CAM_FRM_CODE;
        private int _IS_PRINT_CONTROL;
        private string _LIST_ITEM_VALUE;
        #endregion
        #region Function
        /// <summary>
        /// Static, so callers can test a candidate CONTROL_ID, CAM_FRM_CODE and LIST_ITEM_VALUE
        /// without building or loading an object. ID is nullable and is passed through unchanged,
        /// null included, and the boolean comes straight from the chosen data-access class.
        /// </summary>
        public static Boolean CheckDuplication(string CONTROL_ID, string CAM_FRM_CODE, string LIST_ITEM_VALUE, int? ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                FORM_CONTROLS_DAL dal = new FORM_CONTROLS_DAL();
                return (dal.CheckDuplication( CONTROL_ID, CAM_FRM_CODE, LIST_ITEM_VALUE,ID));
            }
            // Each branch returns, so no else is needed here. Any database type that is neither
            // Oracle nor MySql falls through to the SQL class below, which makes that class the
            // default for unknown values too.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                FORM_CONTROLS_DAL_My_SQL dal = new FORM_CONTROLS_DAL_My_SQL();
                return (dal.CheckDuplication( CONTROL_ID, CAM_FRM_CODE, LIST_ITEM_VALUE, ID));
            }
            FORM_CONTROLS_DAL_SQL sq = new FORM_CONTROLS_DAL_SQL();
            return (sq.CheckDuplication(CONTROL_ID, CAM_FRM_CODE, LIST_ITEM_VALUE, ID));
        }

        #endregion
        #region Properties
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        public string CONTROL_ID
        {
            get { return _CONTROL_ID; }
            set { _CONTROL_ID = value; }
        }
        public string NAME
        {
            get { return _NAME; }
            set { _NAME = value; }
        }
        public string NAME2
        {
            get { return _NAME2; }
            set { _NAME2 = value; }
        }
        public string CAM_FRM_CODE
        {
            get { return _CAM_FRM_CODE; }
            set { _CAM_FRM_CODE = value; }
        }
        public int IS_PRINT_CONTROL
        {
            get { return _IS_PRINT_CONTROL; }
            set { _IS_PRINT_CONTROL = value; }
        }
        public string LIST_ITEM_VALUE
        {
            get { return _LIST_ITEM_VALUE; }
            set { _LIST_ITEM_VALUE = value; }
        }
        #endregion
        #region Constructors
        public FORM_CONTROLS()
        {

        }
        /// <summary>
        /// Only _ID is set before Load, so it is the one value the data layer has to work from when
        /// it fills the remaining fields through the ref parameters.
        /// </summary>
        public FORM_CONTROLS(int ID)
        {
            _ID = ID;
            Load();
        }
        /// <summary>
        /// Fills the stored fields from arguments without touching the database, the usual way to
        /// build a record for Insert or Update. PARAENT_CONTROL and CONTROL_TYPE are not among the
        /// arguments and keep the int default of 0.
        /// </summary>
        public FORM_CONTROLS(int ID, string CONTROL_ID, string NAME, string NAME2, string CAM_FRM_CODE, int IS_PRINT_CONTROL, string LIST_ITEM_VALUE)
        {
            _ID = ID;
            _CONTROL_ID = CONTROL_ID;
            _NAME = NAME;
            _NAME2 = NAME2;
            _CAM_FRM_CODE = CAM_FRM_CODE;
            _IS_PRINT_CONTROL = IS_PRINT_CONTROL;
            _LIST_ITEM_VALUE = LIST_ITEM_VALUE;
        }
        #endregion

        private int _PARAENT_CONTROL;
        private int _CONTROL_TYPE;
     
        public int PARAENT_CONTROL
        {
            get { return _PARAENT_CONTROL; }
            set { _PARAENT_CONTROL = value; }
        }

        public int CONTROL_TYPE
        {
            get { return _CONTROL_TYPE; }
            set { _CONTROL_TYPE = value; }
        }
        #region Methods
        /// <summary>
        /// Sends the current fields and keeps the ID the data layer returns, so later calls to
        /// Update or Delete on this object use that ID rather than the one it was built with. For
        /// example, an object built with ID 0 that gets 42 back will send 42 on a later Delete.
        /// </summary>
        public void Insert()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                FORM_CONTROLS_DAL dal = new FORM_CONTROLS_DAL();
                _ID = dal.Insert(_ID, _CONTROL_ID, _NAME, _NAME2, _CAM_FRM_CODE, _IS_PRINT_CONTROL, _LIST_ITEM_VALUE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                FORM_CONTROLS_DAL_My_SQL dal = new FORM_CONTROLS_DAL_My_SQL();
                _ID = dal.Insert(_ID, _CONTROL_ID, _NAME, _NAME2, _CAM_FRM_CODE, _IS_PRINT_CONTROL, _LIST_ITEM_VALUE);
            }
            else
            {
                FORM_CONTROLS_DAL_SQL sq = new FORM_CONTROLS_DAL_SQL();
                _ID = sq.Insert(_ID, _CONTROL_ID, _NAME, _NAME2, _CAM_FRM_CODE, _IS_PRINT_CONTROL, _LIST_ITEM_VALUE);
            }
        }
        /// <summary>
        /// Sends _ID along with the other fields and returns nothing, so the caller gets no count
        /// or status from this method.
        /// </summary>
        public void Update()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                FORM_CONTROLS_DAL dal = new FORM_CONTROLS_DAL();
                dal.Update(_ID, _CONTROL_ID, _NAME, _NAME2, _CAM_FRM_CODE, _IS_PRINT_CONTROL, _CONTROL_TYPE, _LIST_ITEM_VALUE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                FORM_CONTROLS_DAL_My_SQL dal = new FORM_CONTROLS_DAL_My_SQL();
                dal.Update(_ID, _CONTROL_ID, _NAME, _NAME2, _CAM_FRM_CODE, _IS_PRINT_CONTROL, _CONTROL_TYPE, _LIST_ITEM_VALUE);
            }
            else
            {
                FORM_CONTROLS_DAL_SQL sq = new FORM_CONTROLS_DAL_SQL();
                sq.Update(_ID, _CONTROL_ID, _NAME, _NAME2, _CAM_FRM_CODE, _IS_PRINT_CONTROL, _LIST_ITEM_VALUE);
            }
        }
        /// <summary>
        /// Sends only _ID, and the string the data layer returns is passed up unchanged, so its
        /// meaning is defined there.
        /// </summary>
        public string Delete()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                FORM_CONTROLS_DAL dal = new FORM_CONTROLS_DAL();
                return dal.Delete(_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                FORM_CONTROLS_DAL_My_SQL dal = new FORM_CONTROLS_DAL_My_SQL();
                return dal.Delete(_ID);
            }
            else
            {
                FORM_CONTROLS_DAL_SQL sq = new FORM_CONTROLS_DAL_SQL();
                return sq.Delete(_ID);
            }
        }
        /// <summary>
        /// Passes each field by ref so the data-access call can overwrite it in place, and any
        /// field the call does not assign keeps its previous value. PARAENT_CONTROL and
        /// CONTROL_TYPE are not passed, so Load leaves them as they were.
        /// </summary>
        public void Load()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                FORM_CONTROLS_DAL dal = new FORM_CONTROLS_DAL();
                dal.Load(ref _ID, ref _CONTROL_ID, ref _NAME, ref _NAME2, ref _CAM_FRM_CODE, ref _IS_PRINT_CONTROL, ref _LIST_ITEM_VALUE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                FORM_CONTROLS_DAL_My_SQL dal = new FORM_CONTROLS_DAL_My_SQL();
                dal.Load(ref _ID, ref _CONTROL_ID, ref _NAME, ref _NAME2, ref _CAM_FRM_CODE, ref _IS_PRINT_CONTROL, ref _LIST_ITEM_VALUE);
            }
            else
            {
                FORM_CONTROLS_DAL_SQL sq = new FORM_CONTROLS_DAL_SQL();
                sq.Load(ref _ID, ref _CONTROL_ID, ref _NAME, ref _NAME2, ref _CAM_FRM_CODE, ref _IS_PRINT_CONTROL, ref _LIST_ITEM_VALUE);
            }
        }
        #endregion
    }
    /// <summary>
    /// An image entry tied to a report. ID together with CAM_RPT_CODE is the pair that the keyed
    /// constructor sets before Load and that Delete sends.
    /// </summary>
    public class REP_IMAGES
    {
        #region Local Variable
        private int _ID;
        private string _REPORT_IMAGE;
        /// <summary>
        /// WIDTH, HIGHT and CRG_COM_ID are nullable, and Insert and Update pass null straight to
        /// the data layer rather than turning it into zero.
        /// </summary>
        private int? _WIDTH;
        private int? _HIGHT;
        private string _SUB_REPORT;
        private string _REPORT_FIELD;
        private string _CAM_RPT_CODE;
        private int? _CRG_COM_ID;
        #endregion
        #region Properties
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        public string REPORT_IMAGE
        {
            get { return _REPORT_IMAGE; }
            set { _REPORT_IMAGE = value; }
        }
        public int? WIDTH
        {
            get { return _WIDTH; }
            set { _WIDTH = value; }
        }
        public int? HIGHT
        {
            get { return _HIGHT; }
            set { _HIGHT = value; }
        }
        public string SUB_REPORT
        {
            get { return _SUB_REPORT; }
            set { _SUB_REPORT = value; }
        }
        public string REPORT_FIELD
        {
            get { return _REPORT_FIELD; }
            set { _REPORT_FIELD = value; }
        }
        public string CAM_RPT_CODE
        {
            get { return _CAM_RPT_CODE; }
            set { _CAM_RPT_CODE = value; }
        }
      
        public int? CRG_COM_ID
        {
            get { return _CRG_COM_ID; }
            set { _CRG_COM_ID = value; }
        }
        #endregion
        #region Constructors
        public REP_IMAGES()
        {

        }
        /// <summary>
        /// Sets both parts of the ID and report code pair before Load, because these are the only
        /// fields holding values when all eight fields go to the data layer by ref.
        /// </summary>
        public REP_IMAGES(int ID, string CAM_RPT_CODE)
        {
            this._ID = ID;
            this._CAM_RPT_CODE = CAM_RPT_CODE;
            Load();
        }
        /// <summary>
        /// Builds the object from the given values with no database call, the usual starting point
        /// for Insert or Update.
        /// </summary>
        public REP_IMAGES(int ID, string REPORT_IMAGE, int? WIDTH, int? HIGHT, string SUB_REPORT, string REPORT_FIELD, string CAM_RPT_CODE, int? CRG_COM_ID)
        {
            _ID = ID;
            _REPORT_IMAGE = REPORT_IMAGE;
            _WIDTH = WIDTH;
            _HIGHT = HIGHT;
            _SUB_REPORT = SUB_REPORT;
            _REPORT_FIELD = REPORT_FIELD;
            _CAM_RPT_CODE = CAM_RPT_CODE;
            _CRG_COM_ID = CRG_COM_ID;
        }
        #endregion
        #region Methods
        /// <summary>
        /// As with FORM_CONTROLS, _ID is replaced by the value the data layer returns, so the ID
        /// passed in may differ from the one the object holds afterwards.
        /// </summary>
        public void Insert()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REP_IMAGES_DAL dal = new REP_IMAGES_DAL();
                _ID = dal.Insert(_ID, _REPORT_IMAGE, _WIDTH, _HIGHT,_SUB_REPORT, _REPORT_FIELD, _CAM_RPT_CODE, _CRG_COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                REP_IMAGES_DAL_My_SQL dal = new REP_IMAGES_DAL_My_SQL();
                _ID = dal.Insert(_ID, _REPORT_IMAGE, _WIDTH, _HIGHT,_SUB_REPORT, _REPORT_FIELD, _CAM_RPT_CODE, _CRG_COM_ID);
            }
            else
            {
                REP_IMAGES_DAL_SQL sq = new REP_IMAGES_DAL_SQL();
                _ID = sq.Insert(_ID, _REPORT_IMAGE, _WIDTH, _HIGHT,_SUB_REPORT, _REPORT_FIELD, _CAM_RPT_CODE, _CRG_COM_ID);
            }
        }
        /// <summary>
        /// Sends all eight fields, including both parts of the ID and report code pair, and returns
        /// nothing.
        /// </summary>
        public void Update()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REP_IMAGES_DAL dal = new REP_IMAGES_DAL();
                dal.Update(_ID, _REPORT_IMAGE, _WIDTH, _HIGHT,_SUB_REPORT, _REPORT_FIELD, _CAM_RPT_CODE, _CRG_COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                REP_IMAGES_DAL_My_SQL dal = new REP_IMAGES_DAL_My_SQL();
                dal.Update(_ID, _REPORT_IMAGE, _WIDTH, _HIGHT,_SUB_REPORT, _REPORT_FIELD, _CAM_RPT_CODE, _CRG_COM_ID);
            }
            else
            {
                REP_IMAGES_DAL_SQL sq = new REP_IMAGES_DAL_SQL();
                sq.Update(_ID, _REPORT_IMAGE, _WIDTH, _HIGHT,_SUB_REPORT, _REPORT_FIELD, _CAM_RPT_CODE, _CRG_COM_ID);
            }
        }
        /// <summary>
        /// Unlike FORM_CONTROLS.Delete, this sends the report code along with the ID. The returned
        /// string comes straight from the data layer.
        /// </summary>
        public string Delete()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REP_IMAGES_DAL dal = new REP_IMAGES_DAL();
                return dal.Delete( _ID, _CAM_RPT_CODE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                REP_IMAGES_DAL_My_SQL dal = new REP_IMAGES_DAL_My_SQL();
                return dal.Delete( _ID, _CAM_RPT_CODE);
            }
            else
            {
                REP_IMAGES_DAL_SQL sq = new REP_IMAGES_DAL_SQL();
                return sq.Delete( _ID, _CAM_RPT_CODE);
            }
        }
        /// <summary>
        /// All eight fields go by ref, so after the call the object holds whatever the data layer
        /// assigned, and any field it leaves alone keeps its prior value.
        /// </summary>
        public void Load()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REP_IMAGES_DAL dal = new REP_IMAGES_DAL();
                dal.Load(ref _ID, ref _REPORT_IMAGE, ref _WIDTH, ref _HIGHT,ref _SUB_REPORT, ref _REPORT_FIELD, ref _CAM_RPT_CODE, ref _CRG_COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                REP_IMAGES_DAL_My_SQL dal = new REP_IMAGES_DAL_My_SQL();
                dal.Load(ref _ID, ref _REPORT_IMAGE, ref _WIDTH, ref _HIGHT,ref _SUB_REPORT, ref _REPORT_FIELD, ref _CAM_RPT_CODE, ref _CRG_COM_ID);
            }
            else
            {
                REP_IMAGES_DAL_SQL sq = new REP_IMAGES_DAL_SQL();
                sq.Load(ref _ID, ref _REPORT_IMAGE, ref _WIDTH, ref _HIGHT,ref _SUB_REPORT, ref _REPORT_FIELD, ref _CAM_RPT_CODE, ref _CRG_COM_ID);
            }
        }
        #endregion
    }
    /// <summary>
    /// One selectable value of a report parameter, with no numeric ID of its own. It is picked out
    /// by VALUE, CAM_RPM_ID and CAM_RPT_CODE, the three fields that the keyed constructor, Delete
    /// and the duplicate check all use.
    /// </summary>
    public class REP_PARAMS_VALUES
    {
        #region Local Variable
        private string _VALUE;
        private string _NAME;
        private string _NAME2;
        /// <summary>
        /// Stored, loaded and updated like the other fields, but nothing in this class orders by
        /// it.
        /// </summary>
        private int _VALUE_ORDER;
        private int _CAM_RPM_ID;
        private string _CAM_RPT_CODE;
        #endregion
        #region Function
        /// <summary>
        /// Works only from its arguments and ignores the object's fields, so it can be called on an
        /// empty instance. Unlike the parameterless Delete below, it sends the parameter ID and
        /// report code without a VALUE.
        /// </summary>
        public string Delete(int CAM_RPM_ID,string CAM_RPT_CODE)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REP_PARAMS_VALUES_DAL dal = new REP_PARAMS_VALUES_DAL();
                return dal.Delete(CAM_RPM_ID, CAM_RPT_CODE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                REP_PARAMS_VALUES_DAL_My_SQL sq = new REP_PARAMS_VALUES_DAL_My_SQL();
                return sq.Delete(CAM_RPM_ID, CAM_RPT_CODE);
            }
            else
            {
                REP_PARAMS_VALUES_DAL_SQL sq = new REP_PARAMS_VALUES_DAL_SQL();
                return sq.Delete(CAM_RPM_ID, CAM_RPT_CODE);
            }
        }
        #endregion
        #region Properties
        public string VALUE
        {
            get { return _VALUE; }
            set { _VALUE = value; }
        }
        public string NAME
        {
            get { return _NAME; }
            set { _NAME = value; }
        }
        public string NAME2
        {
            get { return _NAME2; }
            set { _NAME2 = value; }
        }
        public int VALUE_ORDER
        {
            get { return _VALUE_ORDER; }
            set { _VALUE_ORDER = value; }
        }
        public int CAM_RPM_ID
        {
            get { return _CAM_RPM_ID; }
            set { _CAM_RPM_ID = value; }
        }
        public string CAM_RPT_CODE
        {
            get { return _CAM_RPT_CODE; }
            set { _CAM_RPT_CODE = value; }
        }
        #endregion
        #region Constructors
        public REP_PARAMS_VALUES()
        {

        }
        /// <summary>
        /// Sets the three key fields before Load so they are already in place when all six fields
        /// go to the data layer by ref.
        /// </summary>
        public REP_PARAMS_VALUES(string VALUE, int CAM_RPM_ID, string CAM_RPT_CODE)
        {
            _VALUE = VALUE;
            _CAM_RPM_ID = CAM_RPM_ID;
            _CAM_RPT_CODE = CAM_RPT_CODE;
            Load();
        }
        /// <summary>
        /// Builds the object from values with no database access, ready for Insert or Update.
        /// </summary>
        public REP_PARAMS_VALUES(string VALUE, string NAME, string NAME2, int VALUE_ORDER, int CAM_RPM_ID, string CAM_RPT_CODE)
        {
            _VALUE = VALUE;
            _NAME = NAME;
            _NAME2 = NAME2;
            _VALUE_ORDER = VALUE_ORDER;
            _CAM_RPM_ID = CAM_RPM_ID;
            _CAM_RPT_CODE = CAM_RPT_CODE;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Calls the duplicate check first and reaches the data layer's Insert only when that check
        /// returns false. On success it returns an empty string, and on a match it returns the text
        /// ErrParameterAlradyExsits. For example, if ChickDuplication returns true for VALUE "A",
        /// CAM_RPM_ID 5 and CAM_RPT_CODE "R1", nothing is written and that text comes back.
        /// </summary>
        public string Insert()
        {
            string Result = string.Empty;
            if (!ChickDuplication(_VALUE, _CAM_RPM_ID, _CAM_RPT_CODE))
            {
                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                {
                    REP_PARAMS_VALUES_DAL dal = new REP_PARAMS_VALUES_DAL();
                    // No value is taken back from the data layer here, and the insert changes none
                    // of the object's fields.
                    dal.Insert(_VALUE, _NAME, _NAME2, _VALUE_ORDER, _CAM_RPM_ID, _CAM_RPT_CODE);
                }
                else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
                {
                    REP_PARAMS_VALUES_DAL_My_SQL dal = new REP_PARAMS_VALUES_DAL_My_SQL();
                    dal.Insert(_VALUE, _NAME, _NAME2, _VALUE_ORDER, _CAM_RPM_ID, _CAM_RPT_CODE);
                }
                else
                {
                    REP_PARAMS_VALUES_DAL_SQL sq = new REP_PARAMS_VALUES_DAL_SQL();
                    sq.Insert(_VALUE, _NAME, _NAME2, _VALUE_ORDER, _CAM_RPM_ID, _CAM_RPT_CODE);
                }
            }
            else
            {
                Result = "ErrParameterAlradyExsits";
                return Result;
            }
            return Result;
        }
        /// <summary>
        /// Sends all six fields, including the three key fields, and returns nothing.
        /// </summary>
        public void Update()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REP_PARAMS_VALUES_DAL dal = new REP_PARAMS_VALUES_DAL();
                dal.Update(_VALUE, _NAME, _NAME2, _VALUE_ORDER, _CAM_RPM_ID, _CAM_RPT_CODE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                REP_PARAMS_VALUES_DAL_My_SQL dal = new REP_PARAMS_VALUES_DAL_My_SQL();
                dal.Update(_VALUE, _NAME, _NAME2, _VALUE_ORDER, _CAM_RPM_ID, _CAM_RPT_CODE);
            }
            else
            {
                REP_PARAMS_VALUES_DAL_SQL sq = new REP_PARAMS_VALUES_DAL_SQL();
                sq.Update(_VALUE, _NAME, _NAME2, _VALUE_ORDER, _CAM_RPM_ID, _CAM_RPT_CODE);
            }
        }
        /// <summary>
        /// Sends the full key of VALUE, CAM_RPM_ID and CAM_RPT_CODE taken from the object's fields,
        /// and passes the data layer's result string through unchanged.
        /// </summary>
        public string Delete()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REP_PARAMS_VALUES_DAL dal = new REP_PARAMS_VALUES_DAL();
                return dal.Delete(_VALUE, _CAM_RPM_ID, _CAM_RPT_CODE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                REP_PARAMS_VALUES_DAL_My_SQL dal = new REP_PARAMS_VALUES_DAL_My_SQL();
                return dal.Delete(_VALUE, _CAM_RPM_ID, _CAM_RPT_CODE);
            }
            else
            {
                REP_PARAMS_VALUES_DAL_SQL sq = new REP_PARAMS_VALUES_DAL_SQL();
                return sq.Delete(_VALUE, _CAM_RPM_ID, _CAM_RPT_CODE);
            }
        }
        /// <summary>
        /// All six fields go by ref, the three key fields included, so the data layer can both read
        /// them and overwrite them.
        /// </summary>
        public void Load()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REP_PARAMS_VALUES_DAL dal = new REP_PARAMS_VALUES_DAL();
                dal.Load(ref _VALUE, ref _NAME, ref _NAME2, ref _VALUE_ORDER, ref _CAM_RPM_ID, ref _CAM_RPT_CODE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                REP_PARAMS_VALUES_DAL_My_SQL dal = new REP_PARAMS_VALUES_DAL_My_SQL();
                dal.Load(ref _VALUE, ref _NAME, ref _NAME2, ref _VALUE_ORDER, ref _CAM_RPM_ID, ref _CAM_RPT_CODE);
            }
            else
            {
                REP_PARAMS_VALUES_DAL_SQL sq = new REP_PARAMS_VALUES_DAL_SQL();
                sq.Load(ref _VALUE, ref _NAME, ref _NAME2, ref _VALUE_ORDER, ref _CAM_RPM_ID, ref _CAM_RPT_CODE);
            }
        }
        /// <summary>
        /// Public and driven only by its arguments, so it can check any value, not just this
        /// object's own. Insert calls it with the object's three key fields, and the boolean comes
        /// straight from the chosen data-access class.
        /// </summary>
        public Boolean ChickDuplication(string VALUE, int CAM_RPM_ID, string CAM_RPT_CODE)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REP_PARAMS_VALUES_DAL dal = new REP_PARAMS_VALUES_DAL();
                return dal.ChickDuplication(VALUE, CAM_RPM_ID, CAM_RPT_CODE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                REP_PARAMS_VALUES_DAL_My_SQL dal = new REP_PARAMS_VALUES_DAL_My_SQL();
                return dal.ChickDuplication(VALUE, CAM_RPM_ID, CAM_RPT_CODE);
            }
            else
            {
                REP_PARAMS_VALUES_DAL_SQL sq = new REP_PARAMS_VALUES_DAL_SQL();
                return sq.ChickDuplication(VALUE, CAM_RPM_ID, CAM_RPT_CODE);
            }
        }
        #endregion
    }
}
