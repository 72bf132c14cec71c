/*
 * Holds a password policy's header (names, creator, dates) and its detail rules (minimum counts,
 * repeat, expiry and flags) in one object, and moves them to and from the database through a
 * data-access object. Every load, insert, update and delete first checks
 * UtilitiesBLL.CurrentDBType and builds either the Oracle data-access class or, for any other
 * type, the MySQL one, then passes the same arguments to it. Load methods hand fields by ref so
 * the data-access call can write into this instance, while write methods pass field values by
 * value. Several constructors set key fields and then load at once, so those fields must be set
 * before the load call runs. PASSWORD_POLICY is a list of such objects filled row by row from a
 * data reader returned by the data-access layer.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using CoreComponents.Securities.DAL;
using JalvoTro.BLL;
using System.Data.OleDb;
using Securities.DAL.DataBase;

namespace CoreComponents.Securities.BLL
{
    /// <summary>
    /// One record that can carry header fields, detail rules or both. Which fields hold meaningful
    /// values depends on the constructor or load method that filled it. Unset fields keep their
    /// defaults: null strings, zero ints and DateTime.MinValue.
    /// </summary>
    public class PasswordPolicy
    {
        #region Member Variable

        /// <summary>
        /// _PolicyName, _CRG_COM_ID and _USERNAME are set by the three-argument constructor before
        /// Load hands them to getPolicyDetail. All eight fields there go by ref, so that call can
        /// change any of them.
        /// </summary>
        private string _PolicyName;
        private int _ID;
        private string _NAME;
        private string _NAME2;
        private DateTime _CREATIONDATE;
        private string _Created_By;
        private DateTime _Modification_Date;
        private string _Modify_By;
        /// <summary>
        /// _ERR_Code and _ERR_MSG reach the write methods by value. Only INSERT and INSERTD_ETAILS
        /// store a result back, and they store it in _ERR_MSG.
        /// </summary>
        private string _ERR_MSG;
        private string _ERR_Code;

        /// <summary>
        /// Password Policy - Details
        /// </summary>
        private int _PASSWORD_MIN_DIGITS;
        private int _PASSWORD_MIN_LENGHT;
        private int _PASSWORD_MIN_LOWER;
        private int _PASSWORD_MIN_SPECIAL;
        private int _PASSWORD_MIN_UPPER;
        private int _PASSWORD_REPEAT;
        private int _PASSWORD_EXPIRY_PERIOD;
        private int _SAVE_USER_LOG;
        private int _IS_DETAILED_MENU;
        /// <summary>
        /// _Policy_ID is the key INSERTD_ETAILS and UPDATE_DETAILS send for the owning policy, and
        /// it is separate from _ID. No constructor or load method here sets it, so callers set it
        /// through Policy_ID before those writes.
        /// </summary>
        private int _Policy_ID;
        private int _CRG_COM_ID;
        /// <summary>
        /// _USERNAME has no property. It is set only by the three-argument constructor and used
        /// only by Load, which passes it by ref.
        /// </summary>
        private string _USERNAME;

        #endregion

        #region Properties
        public string PolicyName
        {
            get { return _PolicyName; }
            set { _PolicyName = value; }
        }
        
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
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
        public DateTime CREATIONDATE
        {
            get { return _CREATIONDATE; }
            set { _CREATIONDATE = value; }
        }
        public string Created_By
        {
            get { return _Created_By; }
            set { _Created_By = value; }
        }
        public DateTime Modification_Date
        {
            get { return _Modification_Date; }
            set { _Modification_Date = value; }
        }
        public string Modify_By
        {
            get { return _Modify_By; }
            set { _Modify_By = value; }
        }

        public string ERR_MSG
        {
            get { return _ERR_MSG; }
            set { _ERR_MSG = value; }
        }
        public string ERR_Code
        {
            get { return _ERR_Code; }
            set { _ERR_Code = value; }
        }

        public int PASSWORD_MIN_DIGITS
        {
            get { return _PASSWORD_MIN_DIGITS; }
            set { _PASSWORD_MIN_DIGITS = value; }
        }
        public int PASSWORD_MIN_LENGHT
        {
            get { return _PASSWORD_MIN_LENGHT; }
            set { _PASSWORD_MIN_LENGHT = value; }
        }
        public int PASSWORD_MIN_LOWER
        {
            get { return _PASSWORD_MIN_LOWER; }
            set { _PASSWORD_MIN_LOWER = value; }
        }
        public int PASSWORD_MIN_SPECIAL
        {
            get { return _PASSWORD_MIN_SPECIAL; }
            set { _PASSWORD_MIN_SPECIAL = value; }
        }
        public int PASSWORD_MIN_UPPER
        {
            get { return _PASSWORD_MIN_UPPER; }
            set { _PASSWORD_MIN_UPPER = value; }
        }
        public int PASSWORD_REPEAT
        {
            get { return _PASSWORD_REPEAT; }
            set { _PASSWORD_REPEAT = value; }
        }
        public int PASSWORD_EXPIRY_PERIOD
        {
            get { return _PASSWORD_EXPIRY_PERIOD; }
            set { _PASSWORD_EXPIRY_PERIOD = value; }
        }
        public int SAVE_USER_LOG
        {
            get { return _SAVE_USER_LOG; }
            set { _SAVE_USER_LOG = value; }
        }
        public int IS_DETAILED_MENU
        {
            get { return _IS_DETAILED_MENU; }
            set { _IS_DETAILED_MENU = value; }
        }
        public int Policy_ID
        {
            get { return _Policy_ID; }
            set { _Policy_ID = value; }
        }
        public int CRG_COM_ID
        {
            get { return _CRG_COM_ID; }
            set { _CRG_COM_ID = value; }
        }
        #endregion

        #region Default Constructors
        
        /// <summary>
        /// Empty instance for callers that assign properties and then call a write method such as
        /// INSERT or UPDATE_DETAILS.
        /// </summary>
        public PasswordPolicy()
        {
        }
        /// <summary>
        /// Builds a header-only instance without touching the database; filllist uses this
        /// constructor for each row it reads.
        /// </summary>
        public PasswordPolicy(int ID, string Name, string Name2, DateTime CreationDate, string CreatedBy)
        {
            _ID = ID;
            _NAME = Name;
            _NAME2 = Name2;
            _CREATIONDATE = CreationDate;
            _Created_By = CreatedBy;
        }
        /// <summary>
        /// Fields are assigned before Load runs because Load passes them to getPolicyDetail.
        /// Calling Load first would send null and zero instead.
        /// </summary>
        public PasswordPolicy(string PolicyName, int Com_ID, string USERNAME)
        {
            _PolicyName = PolicyName;
            _CRG_COM_ID = Com_ID;
            _USERNAME = USERNAME;
            Load();
        }
        /// <summary>
        /// _ID and _CRG_COM_ID are set first, then LoadPasswordPolicyDetails passes them by ref
        /// together with the rule fields so the call can fill this instance.
        /// </summary>
        public PasswordPolicy(int PolicyID, int Com_ID)
        {
            _ID = PolicyID;
            _CRG_COM_ID = Com_ID;
            LoadPasswordPolicyDetails();
        }
        /// <summary>
        /// Header lookup through LoadPolicyByID. _CRG_COM_ID stays zero and the detail fields stay
        /// unset.
        /// </summary>
        public PasswordPolicy(int PolicyID)
        {
            _ID = PolicyID;
            LoadPolicyByID();
        }


        /// <summary>
        /// Builds a detail-only instance without touching the database, and FillDetailsList uses it
        /// for each row. _SAVE_USER_LOG, _IS_DETAILED_MENU, _CRG_COM_ID and _Policy_ID stay zero.
        /// </summary>
        public PasswordPolicy(int ID, int PASSWORD_MIN_DIGITS, int PASSWORD_MIN_LENGHT, int PASSWORD_MIN_LOWER, int PASSWORD_MIN_SPECIAL, int PASSWORD_MIN_UPPER, int PASSWORD_REPEAT, int PASSWORD_EXPIRY_PERIOD)
        {
            _ID = ID;
            _PASSWORD_MIN_DIGITS = PASSWORD_MIN_DIGITS;
            _PASSWORD_MIN_LENGHT = PASSWORD_MIN_LENGHT;
            _PASSWORD_MIN_LOWER = PASSWORD_MIN_LOWER;
            _PASSWORD_MIN_SPECIAL = PASSWORD_MIN_SPECIAL;
            _PASSWORD_MIN_UPPER = PASSWORD_MIN_UPPER;
            _PASSWORD_REPEAT = PASSWORD_REPEAT;
            _PASSWORD_EXPIRY_PERIOD = PASSWORD_EXPIRY_PERIOD;
        }
        #endregion
        /// <summary>
        /// Any DBType other than Oracle takes the else branch to the MySQL data-access class, so a
        /// new enum value would be routed to MySQL. The same two-way choice is repeated in every
        /// method below.
        /// </summary>
        public void Load()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                PASSWORD_POLICY_DAL _dalObj = new PASSWORD_POLICY_DAL();
                _dalObj.getPolicyDetail(ref this._PolicyName, ref this._ID, ref this._NAME, ref this._NAME2, ref this._CREATIONDATE, ref this._Created_By, ref this._CRG_COM_ID, ref this._USERNAME);
            }
            else
            {
                PASSWORD_POLICY_DAL_MySQL _dalObj = new PASSWORD_POLICY_DAL_MySQL();
                _dalObj.getPolicyDetail(ref this._PolicyName, ref this._ID, ref this._NAME, ref this._NAME2, ref this._CREATIONDATE, ref this._Created_By, ref this._CRG_COM_ID, ref this._USERNAME);
            }
        }
        /// <summary>
        /// Sends header changes along with _ID. The caller must set Modify_By and Modification_Date
        /// beforehand, because nothing here fills them, and nothing is read back from the call.
        /// </summary>
        public void Update()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                PASSWORD_POLICY_DAL _dalObj = new PASSWORD_POLICY_DAL();
                _dalObj.Update(_ERR_Code, _ERR_MSG, _ID, _NAME, _NAME2, _Modify_By, _Modification_Date);
            }
            else
            {
                PASSWORD_POLICY_DAL_MySQL _dalObj = new PASSWORD_POLICY_DAL_MySQL();
                _dalObj.Update(_ERR_Code, _ERR_MSG, _ID, _NAME, _NAME2, _Modify_By, _Modification_Date);
            }
        }

        /// <summary>
        /// Returns whatever the data-access Insert returns and also keeps it in _ERR_MSG. _ID is
        /// not among the arguments, and because values go by value, this instance's _ID is not
        /// changed by the call.
        /// </summary>
        public string INSERT()
        {

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                PASSWORD_POLICY_DAL _dalObj = new PASSWORD_POLICY_DAL();
                _ERR_MSG = _dalObj.Insert(_ERR_Code, _ERR_MSG, _NAME, _NAME2, _CREATIONDATE, _Created_By);
                return this._ERR_MSG;
            }
            else
            {
                PASSWORD_POLICY_DAL_MySQL _dalObj = new PASSWORD_POLICY_DAL_MySQL();
                _ERR_MSG = _dalObj.Insert(_ERR_Code, _ERR_MSG, _NAME, _NAME2, _CREATIONDATE, _Created_By);
                return this._ERR_MSG;
            }
        }
        /// <summary>
        /// Deletes by the ID argument rather than this instance's _ID, so any instance works,
        /// including one from the empty constructor.
        /// </summary>
        public void delete(int ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                PASSWORD_POLICY_DAL _dalObj = new PASSWORD_POLICY_DAL();
                _dalObj.Delete(ID);
            }
            else
            {
                PASSWORD_POLICY_DAL_MySQL _dalObj = new PASSWORD_POLICY_DAL_MySQL();
                _dalObj.Delete(ID);
            }
        }

        /// <summary>
        /// All eleven fields go by ref. _ID and _CRG_COM_ID carry whatever the two-integer
        /// constructor or the caller set, and whatever the call leaves in them remains after it
        /// returns.
        /// </summary>
        public void LoadPasswordPolicyDetails()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                PASSWORD_POLICY_DAL _dalObj = new PASSWORD_POLICY_DAL();
                _dalObj.getPolicyPasswordDetail(ref this._ID, ref this._SAVE_USER_LOG, ref this._PASSWORD_EXPIRY_PERIOD, ref this._PASSWORD_MIN_DIGITS, ref this._PASSWORD_MIN_LENGHT, ref this._PASSWORD_MIN_LOWER, ref this._PASSWORD_MIN_SPECIAL, ref this._PASSWORD_MIN_UPPER, ref this._PASSWORD_REPEAT, ref this._CRG_COM_ID, ref this._IS_DETAILED_MENU);
            }
            else
            {
                PASSWORD_POLICY_DAL_MySQL _dalObj = new PASSWORD_POLICY_DAL_MySQL();
                _dalObj.getPolicyPasswordDetail(ref this._ID, ref this._SAVE_USER_LOG, ref this._PASSWORD_EXPIRY_PERIOD, ref this._PASSWORD_MIN_DIGITS, ref this._PASSWORD_MIN_LENGHT, ref this._PASSWORD_MIN_LOWER, ref this._PASSWORD_MIN_SPECIAL, ref this._PASSWORD_MIN_UPPER, ref this._PASSWORD_REPEAT, ref this._CRG_COM_ID, ref this._IS_DETAILED_MENU);
            }
        }
        /// <summary>
        /// Passes _ID and the four header fields by ref; the detail fields and _CRG_COM_ID are not
        /// touched here.
        /// </summary>
        public void LoadPolicyByID()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                PASSWORD_POLICY_DAL _dalObj = new PASSWORD_POLICY_DAL();
                _dalObj.LoadPolicyByID(ref this._ID, ref this._NAME, ref this._NAME2, ref this._CREATIONDATE, ref this._Created_By);
            }
            else
            {
                PASSWORD_POLICY_DAL_MySQL _dalObj = new PASSWORD_POLICY_DAL_MySQL();
                _dalObj.LoadPolicyByID(ref this._ID, ref this._NAME, ref this._NAME2, ref this._CREATIONDATE, ref this._Created_By);
            }
        }

        /// <summary>
        /// Sends the full rule set plus _Policy_ID, _CREATIONDATE and _Created_By, then returns the
        /// call's result after storing it in _ERR_MSG, as INSERT does. _ID is not sent.
        /// </summary>
        public string INSERTD_ETAILS()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                PASSWORD_POLICY_DAL _dalObj = new PASSWORD_POLICY_DAL();
                _ERR_MSG = _dalObj.InsertDetails(_ERR_Code, _ERR_MSG, _SAVE_USER_LOG, _PASSWORD_EXPIRY_PERIOD, _PASSWORD_MIN_DIGITS, _PASSWORD_MIN_LENGHT, _PASSWORD_MIN_LOWER, _PASSWORD_MIN_SPECIAL, _PASSWORD_MIN_UPPER, _PASSWORD_REPEAT, _Policy_ID, _CREATIONDATE, _Created_By, _CRG_COM_ID, _IS_DETAILED_MENU);

                return this._ERR_MSG;
            }
            else
            {
                PASSWORD_POLICY_DAL_MySQL _dalObj = new PASSWORD_POLICY_DAL_MySQL();
                _ERR_MSG = _dalObj.InsertDetails(_ERR_Code, _ERR_MSG, _SAVE_USER_LOG, _PASSWORD_EXPIRY_PERIOD, _PASSWORD_MIN_DIGITS, _PASSWORD_MIN_LENGHT, _PASSWORD_MIN_LOWER, _PASSWORD_MIN_SPECIAL, _PASSWORD_MIN_UPPER, _PASSWORD_REPEAT, _Policy_ID, _CREATIONDATE, _Created_By, _CRG_COM_ID, _IS_DETAILED_MENU);

                return this._ERR_MSG;
            }
        }

        /// <summary>
        /// Unlike INSERTD_ETAILS, this sends both _ID and _Policy_ID, with modification fields in
        /// place of creation ones. Nothing is read back from the call.
        /// </summary>
        public void UPDATE_DETAILS()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                PASSWORD_POLICY_DAL _dalObj = new PASSWORD_POLICY_DAL();
                _dalObj.UpdateDetails(_ERR_Code, _ERR_MSG, _ID, _SAVE_USER_LOG, _PASSWORD_EXPIRY_PERIOD, _PASSWORD_MIN_DIGITS, _PASSWORD_MIN_LENGHT, _PASSWORD_MIN_LOWER, _PASSWORD_MIN_SPECIAL, _PASSWORD_MIN_UPPER, _PASSWORD_REPEAT, _Policy_ID, _Modification_Date, _Modify_By, _CRG_COM_ID, _IS_DETAILED_MENU);
            }
            else
            {
                PASSWORD_POLICY_DAL_MySQL _dalObj = new PASSWORD_POLICY_DAL_MySQL();
                _dalObj.UpdateDetails(_ERR_Code, _ERR_MSG, _ID, _SAVE_USER_LOG, _PASSWORD_EXPIRY_PERIOD, _PASSWORD_MIN_DIGITS, _PASSWORD_MIN_LENGHT, _PASSWORD_MIN_LOWER, _PASSWORD_MIN_SPECIAL, _PASSWORD_MIN_UPPER, _PASSWORD_REPEAT, _Policy_ID, _Modification_Date, _Modify_By, _CRG_COM_ID, _IS_DETAILED_MENU);
            }
        }

        /// <summary>
        /// Both keys come from the arguments, not from _ID or _CRG_COM_ID.
        /// </summary>
        public void deleteDetails(int ID, int Com_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                PASSWORD_POLICY_DAL _dalObj = new PASSWORD_POLICY_DAL();
                _dalObj.DeleteDetails(ID, Com_ID);
            }
            else
            {
                PASSWORD_POLICY_DAL_MySQL _dalObj = new PASSWORD_POLICY_DAL_MySQL();
                _dalObj.DeleteDetails(ID, Com_ID);
            }
        }
    }

    /// <summary>
    /// A list of PasswordPolicy objects built by one of its two constructors. Neither constructor
    /// sets this class's own header properties, so they keep their defaults unless a caller assigns
    /// them.
    /// </summary>
    public class PASSWORD_POLICY : System.Collections.Generic.List<PasswordPolicy>
    {
        #region Member Variable

        private string _PolicyName;
        private int _ID;
        private string _NAME;
        private string _NAME2;
        private DateTime _CREATIONDATE;
        private string _Created_By;
        private DateTime _Modification_Date;
        private string _Modify_By;

        #endregion

        #region Properties
        public string PolicyName
        {
            get { return _PolicyName; }
            set { _PolicyName = value; }
        }
        
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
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
        public DateTime CREATIONDATE
        {
            get { return _CREATIONDATE; }
            set { _CREATIONDATE = value; }
        }
        public string Created_By
        {
            get { return _Created_By; }
            set { _Created_By = value; }
        }
        public DateTime Modification_Date
        {
            get { return _Modification_Date; }
            set { _Modification_Date = value; }
        }
        public string Modify_By
        {
            get { return _Modify_By; }
            set { _Modify_By = value; }
        }
        #endregion    

        /// <summary>
        /// Com_ID is nullable and is passed on unchanged to LoadPolicy. Each row of the returned
        /// reader becomes a header-only PasswordPolicy via filllist.
        /// </summary>
        public PASSWORD_POLICY(string PolicyName, int? Com_ID, string Username)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                PASSWORD_POLICY_DAL _dalObj = new PASSWORD_POLICY_DAL();
                filllist(_dalObj.LoadPolicy(PolicyName, Com_ID, Username));                
            }
            else
            {
                PASSWORD_POLICY_DAL_MySQL _dalObj = new PASSWORD_POLICY_DAL_MySQL();
                filllist(_dalObj.LoadPolicy(PolicyName, Com_ID, Username));
            }
        }

        /// <summary>
        /// Each row from LoadPolicyDetails becomes a detail-only PasswordPolicy via
        /// FillDetailsList.
        /// </summary>
        public PASSWORD_POLICY(int POLICY_ID, int Com_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                PASSWORD_POLICY_DAL _dalObj = new PASSWORD_POLICY_DAL();
                FillDetailsList(_dalObj.LoadPolicyDetails(POLICY_ID, Com_ID));
            }
            else
            {
                PASSWORD_POLICY_DAL_MySQL _dalObj = new PASSWORD_POLICY_DAL_MySQL();
                FillDetailsList(_dalObj.LoadPolicyDetails(POLICY_ID, Com_ID));
            }
        }

        /// <summary>
        /// Reads every row, then closes and disposes the reader on both the normal path and the
        /// error path, so the caller must not use the reader afterwards.
        /// </summary>
        private void filllist(IDataReader _dtrDataReader)
        {
            try
            {
                while (_dtrDataReader.Read())
                {
                    // ID has no DBNull check. Convert.ToInt32 throws InvalidCastException on
                    // DBNull, which lands in the catch below.
                    int ID = Convert.ToInt32(_dtrDataReader["ID"]);
                    // Nullable text columns become string.Empty. For example, a row with NAME null
                    // and NAME_2 set to B yields NAME as an empty string and NAME2 as B.
                    string NAME = _dtrDataReader["NAME"] == DBNull.Value ? string.Empty : _dtrDataReader["NAME"].ToString();
                    string NAME2 = _dtrDataReader["NAME_2"] == DBNull.Value ? string.Empty : _dtrDataReader["NAME_2"].ToString();
                    // The conditional has type string, so a DBNull passes a null string to
                    // Convert.ToDateTime, which returns DateTime.MinValue. Non-null values are
                    // turned into text and parsed back with the current culture, so the text must
                    // be a form that culture can parse.
                    DateTime CREATIONDATE = Convert.ToDateTime(_dtrDataReader["CREATION_DATE"] == DBNull.Value ? null : _dtrDataReader["CREATION_DATE"].ToString());
                    string CREATED_BY = _dtrDataReader["CREATED_BY"] == DBNull.Value ? string.Empty : _dtrDataReader["CREATED_BY"].ToString();
                    // Add runs once per row before the next Read, so rows added before a failure
                    // stay in the list.
                    Add(new PasswordPolicy(
                                ID,
                                NAME,
                                NAME2,
                                CREATIONDATE,
                                CREATED_BY
                                ));
                }
                // Reached only after Read returns false.
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();
            }
            catch (Exception _err)
            {
                // If a null reader was passed, the first Read throws NullReferenceException and
                // this check skips the cleanup.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // The new Exception keeps the caught message and that exception's InnerException,
                // but not the caught exception itself, so its type and stack trace do not reach
                // the caller.
                throw new Exception(_err.Message, _err.InnerException);
            }

        }

        /// <summary>
        /// Same read, close and rethrow pattern as filllist, applied to detail columns. Save-log,
        /// detailed-menu and company values are not read from the row.
        /// </summary>
        private void FillDetailsList(IDataReader _dtrDataReader)
        {
            try
            {
                while (_dtrDataReader.Read())
                {
                    int ID = Convert.ToInt32(_dtrDataReader["ID"]);
                    // None of the rule columns is checked for DBNull, so a null in any of them
                    // throws InvalidCastException, which closes the reader and rethrows below.
                    int PASSWORD_MIN_DIGITS = Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_DIGITS"]);
                    int PASSWORD_MIN_LENGHT = Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_LENGHT"]);
                    int PASSWORD_MIN_LOWER = Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_LOWER"]);
                    int PASSWORD_MIN_SPECIAL = Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_SPECIAL"]);
                    int PASSWORD_MIN_UPPER = Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_UPPER"]);
                    int PASSWORD_REPEAT = Convert.ToInt32(_dtrDataReader["PASSWORD_REPEAT"]);
                    int PASSWORD_EXPIRY_PERIOD = Convert.ToInt32(_dtrDataReader["PASSWORD_EXPIRY_PERIOD"]);
                   
                    // Values are passed in the same order as the eight-argument constructor's
                    // parameters. Swapping two here would store, for example, a minimum length of
                    // 8 as the minimum digit count.
                    Add(new PasswordPolicy(
                                ID,
                                PASSWORD_MIN_DIGITS,
                                PASSWORD_MIN_LENGHT,
                                PASSWORD_MIN_LOWER,
                                PASSWORD_MIN_SPECIAL,
                                PASSWORD_MIN_UPPER,
                                PASSWORD_REPEAT,
                                PASSWORD_EXPIRY_PERIOD                           
                                ));
                }
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();
            }
            catch (Exception _err)
            {
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // Rethrown the same way as in filllist, and rows already added remain in the list.
                throw new Exception(_err.Message, _err.InnerException);
            }

        }
    }  
}
