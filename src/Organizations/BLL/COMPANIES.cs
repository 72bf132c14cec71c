/*
 * Holds one company record and its settings, and sends each load, save, delete and lookup to a
 * data-access class chosen by UtilitiesBLL.CurrentDBType: COMPANIES_DAL for Oracle,
 * COMPANIES_DAL_My_SQL for MySql, and COMPANIES_DAL_SQL in the remaining branches that have one.
 * The database type is read on every call, and each call creates a new data-access object, so this
 * class keeps no connection state between calls. Data moves through the private fields: Insert and
 * Update pass them in by value, while Load, GetURL and GetCompanyPreferences pass them by ref so
 * the data-access call can overwrite them in place. The fields exchanged differ by branch: the
 * Oracle and MySql calls carry the email, policy and audit fields, and the SQL Server calls carry
 * the password-policy fields instead. Key fields must be set before a load, either directly or
 * through the constructors and GetCompanies.
 */
using System;
using System.Data;
using Organizations.DAL.DataBase;
using JalvoTro.BLL;

namespace Organizations.BLL
{
    /// <summary>
    /// Marked serializable so a whole instance, with its loaded field values, can be serialized as
    /// one object; every field is a string, a number, a bool or a DateTime, nullable or not.
    /// </summary>
    [Serializable()]
    public class COMPANIES
    {
        #region Table Fields Members
        /// <summary>
        /// Record key used by Load, Insert, Update and Delete; Insert replaces it with the value
        /// the data-access Insert returns.
        /// </summary>
        private int _ID;

        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        private string _NAME;

        public string NAME
        {
            get { return _NAME; }
            set { _NAME = value; }
        }
        private string _NAME2;

        public string NAME2
        {
            get { return _NAME2; }
            set { _NAME2 = value; }
        }
        private string _PHONE;

        public string PHONE
        {
            get { return _PHONE; }
            set { _PHONE = value; }
        }
        private string _MOBILE;

        public string MOBILE
        {
            get { return _MOBILE; }
            set { _MOBILE = value; }
        }
        private string _FAX;

        public string FAX
        {
            get { return _FAX; }
            set { _FAX = value; }
        }
        private string _EMAIL;

        public string EMAIL
        {
            get { return _EMAIL; }
            set { _EMAIL = value; }
        }
        private string _WEBSITE;

        public string WEBSITE
        {
            get { return _WEBSITE; }
            set { _WEBSITE = value; }
        }
        private string _ADDRESS;

        public string ADDRESS
        {
            get { return _ADDRESS; }
            set { _ADDRESS = value; }
        }
        private string _ADDRESS2;

        public string ADDRESS2
        {
            get { return _ADDRESS2; }
            set { _ADDRESS2 = value; }
        }
        private string _CONTACT_PERSON;

        public string CONTACT_PERSON
        {
            get { return _CONTACT_PERSON; }
            set { _CONTACT_PERSON = value; }
        }
        private DateTime _DATE_FORMAT;

        public DateTime DATE_FORMAT
        {
            get { return _DATE_FORMAT; }
            set { _DATE_FORMAT = value; }
        }
        private string _ACCOUNT_NO;

        public string ACCOUNT_NO
        {
            get { return _ACCOUNT_NO; }
            set { _ACCOUNT_NO = value; }
        }
        private string _TAX_NO;

        public string TAX_NO
        {
            get { return _TAX_NO; }
            set { _TAX_NO = value; }
        }
        private string _SOCIAL_SECURITY;

        public string SOCIAL_SECURITY
        {
            get { return _SOCIAL_SECURITY; }
            set { _SOCIAL_SECURITY = value; }
        }
        private string _SYMBOL;

        public string SYMBOL
        {
            get { return _SYMBOL; }
            set { _SYMBOL = value; }
        }
        private string _CRG_CUR_CODE;

        public string CRG_CUR_CODE
        {
            get { return _CRG_CUR_CODE; }
            set { _CRG_CUR_CODE = value; }
        }
        /// <summary>
        /// Nullable, so "no value" stays distinct from 0; the preferences lookup takes this as its
        /// key and may overwrite it through the ref parameter.
        /// </summary>
        private int? _CRG_COM_ID;

        public int? CRG_COM_ID
        {
            get { return _CRG_COM_ID; }
            set { _CRG_COM_ID = value; }
        }
        /// <summary>
        /// Set only by GetCompanyPreferences, which passes it by ref; none of Insert, Update or
        /// Load reads or writes it, so it keeps its default of false until preferences are fetched.
        /// </summary>
        private bool _IGNORE_SINGLE_LEAF;

        public bool IGNORE_SINGLE_LEAF
        {
            get { return _IGNORE_SINGLE_LEAF; }
            set { _IGNORE_SINGLE_LEAF = value; }
        }
        private string _CRG_CNT_CODE;

        public string CRG_CNT_CODE
        {
            get { return _CRG_CNT_CODE; }
            set { _CRG_CNT_CODE = value; }
        }
        private int _CRG_CTY_CODE;

        public int CRG_CTY_CODE
        {
            get { return _CRG_CTY_CODE; }
            set { _CRG_CTY_CODE = value; }
        }
        private int _CRG_ARA_CODE;

        public int CRG_ARA_CODE
        {
            get { return _CRG_ARA_CODE; }
            set { _CRG_ARA_CODE = value; }
        }
        /// <summary>
        /// The password-policy fields from here down are filled by Load on every branch, but Insert
        /// and Update send them only in the SQL Server branch; the Oracle and MySql saves leave
        /// them out.
        /// </summary>
        private int? _PASSWORD_MIN_LENGHT;

        public int? PASSWORD_MIN_LENGHT
        {
            get { return _PASSWORD_MIN_LENGHT; }
            set { _PASSWORD_MIN_LENGHT = value; }
        }
        private int? _PASSWORD_MIN_UPPER;

        public int? PASSWORD_MIN_UPPER
        {
            get { return _PASSWORD_MIN_UPPER; }
            set { _PASSWORD_MIN_UPPER = value; }
        }
        private int? _PASSWORD_MIN_LOWER;

        public int? PASSWORD_MIN_LOWER
        {
            get { return _PASSWORD_MIN_LOWER; }
            set { _PASSWORD_MIN_LOWER = value; }
        }
        private int? _PASSWORD_MIN_DIGITS;

        public int? PASSWORD_MIN_DIGITS
        {
            get { return _PASSWORD_MIN_DIGITS; }
            set { _PASSWORD_MIN_DIGITS = value; }
        }
        private int? _PASSWORD_MIN_SPECIAL;

        public int? PASSWORD_MIN_SPECIAL
        {
            get { return _PASSWORD_MIN_SPECIAL; }
            set { _PASSWORD_MIN_SPECIAL = value; }
        }
        /// <summary>
        /// Not nullable, unlike the other password limits, so an unloaded instance reports 0 here
        /// instead of null.
        /// </summary>
        private int _PASSWORD_EXPIRY_PERIOD;

        public int PASSWORD_EXPIRY_PERIOD
        {
            get { return _PASSWORD_EXPIRY_PERIOD; }
            set { _PASSWORD_EXPIRY_PERIOD = value; }
        }
        private int? _PASSWORD_LOGIN_ATTEMPTS;

        public int? PASSWORD_LOGIN_ATTEMPTS
        {
            get { return _PASSWORD_LOGIN_ATTEMPTS; }
            set { _PASSWORD_LOGIN_ATTEMPTS = value; }
        }
        /// <summary>
        /// Filled only by the Oracle and MySql Load branches; no Insert or Update branch sends it,
        /// so a value changed here is not saved by this class.
        /// </summary>
        private int? _PASSWORD_REPEAT;

        public int? PASSWORD_REPEAT
        {
            get { return _PASSWORD_REPEAT; }
            set { _PASSWORD_REPEAT = value; }
        }
        private int? _MAX_NUM_USERS;

        public int? MAX_NUM_USERS
        {
            get { return _MAX_NUM_USERS; }
            set { _MAX_NUM_USERS = value; }
        }
        private int? _IMS_CUSTOMER_ID;

        public int? IMS_CUSTOMER_ID
        {
            get { return _IMS_CUSTOMER_ID; }
            set { _IMS_CUSTOMER_ID = value; }
        }

        public string ERR_MSG
        {
            get { return _ERR_MSG; }
            set { _ERR_MSG = value; }
        }
        /// <summary>
        /// Starts as an empty string rather than null, so callers can read ERR_MSG without a null
        /// check; no method in this class assigns it.
        /// </summary>
        private string _ERR_MSG = "";
        /// <summary>
        /// Saved and loaded only by the Oracle and MySql branches, together with the email subject,
        /// policy id, activation and landing flags.
        /// </summary>
        private string _FORGOT_EMAIL_SENDER;

        public string FORGOT_EMAIL_SENDER
        {
            get { return _FORGOT_EMAIL_SENDER; }
            set { _FORGOT_EMAIL_SENDER = value; }
        }
        private int _CSR_POLICY_ID;

        public int CSR_POLICY_ID
        {
            get { return _CSR_POLICY_ID; }
            set { _CSR_POLICY_ID = value; }
        }
        private int _DO_CONTROLS_SCAN;

        public int DO_CONTROLS_SCAN
        {
            get { return _DO_CONTROLS_SCAN; }
            set { _DO_CONTROLS_SCAN = value; }
        }
        private int _IS_DEFAULT_LANDING;

        public int IS_DEFAULT_LANDING
        {
            get { return _IS_DEFAULT_LANDING; }
            set { _IS_DEFAULT_LANDING = value; }
        }
        /// <summary>
        /// Sent only by the Oracle and MySql Insert branches; if the caller does not set
        /// CREATION_DATE, it stays DateTime.MinValue, which is the default for a DateTime field.
        /// </summary>
        private string _CREATED_BY;

        public string CREATED_BY
        {
            get { return _CREATED_BY; }
            set { _CREATED_BY = value; }
        }
        private DateTime _CREATION_DATE;

        public DateTime CREATION_DATE
        {
            get { return _CREATION_DATE; }
            set { _CREATION_DATE = value; }
        }
        /// <summary>
        /// Sent only by the Oracle and MySql Update branches, together with MODIFICATION_DATE; the
        /// SQL Server Update does not receive either value.
        /// </summary>
        private string _MODIFIED_BY;

        public string MODIFIED_BY
        {
            get { return _MODIFIED_BY; }
            set { _MODIFIED_BY = value; }
        }
        private DateTime _MODIFICATION_DATE;

        public DateTime MODIFICATION_DATE
        {
            get { return _MODIFICATION_DATE; }
            set { _MODIFICATION_DATE = value; }
        }
        /// <summary>
        /// URL, CAM_FRM_CODE, MenuID and AppID are written only by GetURL, through ref parameters
        /// keyed on the user name.
        /// </summary>
        private string _URL;

        public string URL
        {
            get { return _URL; }
            set { _URL = value; }
        }
        private string _CAM_FRM_CODE;

        public string CAM_FRM_CODE
        {
            get { return _CAM_FRM_CODE; }
            set { _CAM_FRM_CODE = value; }
        }
        /// <summary>
        /// Key for GetURL, and passed first by ref to the Oracle and MySql Load branches; the SQL
        /// Server Load does not take it, so it has no effect there.
        /// </summary>
        private string _USER_NAME;

        public string USER_NAME
        {
            get { return _USER_NAME; }
            set { _USER_NAME = value; }
        }
        private string _FORGET_EMAIL_SUBJECT;

        public string FORGET_EMAIL_SUBJECT
        {
            get { return _FORGET_EMAIL_SUBJECT; }
            set { _FORGET_EMAIL_SUBJECT = value; }
        }
        private int _MenuID;

        public int MenuID
        {
            get { return _MenuID; }
            set { _MenuID = value; }
        }
        private int _AppID;

        public int AppID
        {
            get { return _AppID; }
            set { _AppID = value; }
        }
        private int _SAVE_USER_LOG;

        public int SAVE_USER_LOG
        {
            get { return _SAVE_USER_LOG; }
            set { _SAVE_USER_LOG = value; }
        }
        private int _IS_DETAILED_MENU;

        public int IS_DETAILED_MENU
        {
            get { return _IS_DETAILED_MENU; }
            set { _IS_DETAILED_MENU = value; }
        }
        /// <summary>
        /// Separate from ID: GetURL reads and may rewrite COM_ID, while Load, Insert, Update and
        /// Delete work on ID.
        /// </summary>
        private int _COM_ID;

        public int COM_ID
        {
            get { return _COM_ID; }
            set { _COM_ID = value; }
        }
        private int _DNS_ACTIVATION;

        public int DNS_ACTIVATION
        {
            get { return _DNS_ACTIVATION; }
            set { _DNS_ACTIVATION = value; }
        }
        /// <summary>
        /// Nullable, so a company with no expiry date stays null; only the Oracle and MySql Load
        /// branches fill it.
        /// </summary>
        private DateTime? _EXPIRY_DATE;

        public DateTime? EXPIRY_DATE
        {
            get { return _EXPIRY_DATE; }
            set { _EXPIRY_DATE = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Computed on every read by a lookup on the currency code, with nothing cached, so a
        /// changed CRG_CUR_CODE is reflected on the next access and each access repeats the lookup.
        /// </summary>
        public CURRENCIES Currencies
        {
            get
            {
                return CoreComponents.MiberaSecurityIntegration.Companies.getCurrenciessByCode(_CRG_CUR_CODE);
            }
        }

        /// <summary>
        /// Same pattern as Currencies, keyed on the country code through the CRG_CNT_CODE property,
        /// which returns the same backing field.
        /// </summary>
        public COUNTRIES Countries
        {
            get
            {
                return CoreComponents.MiberaSecurityIntegration.Companies.getCountriesByCode(CRG_CNT_CODE);
            }
        }

        /// <summary>
        /// Deletes by the current ID and returns whatever string the selected data-access Delete
        /// produces; ID must be set first, because a new instance holds 0.
        /// </summary>
        public string Delete()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                return new COMPANIES_DAL().Delete(_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                return new COMPANIES_DAL_My_SQL().Delete(_ID);
            }
            else
            {
                return new COMPANIES_DAL_SQL().Delete(_ID);
            }
        }
        /// <summary>
        /// Takes its own key and name arguments instead of the instance fields, so it can be called
        /// on any instance without loading it first.
        /// </summary>
        public Boolean CmpanyParentExist(int P_COM_ID, string P_NAME)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                return new COMPANIES_DAL().CmpanyParentExist(P_COM_ID, P_NAME);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                return new COMPANIES_DAL_My_SQL().CmpanyParentExist(P_COM_ID, P_NAME);
            }
            else
            {
                return new COMPANIES_DAL_SQL().CmpanyParentExist(P_COM_ID, P_NAME);
            }
        }

        /// <summary>
        /// Uses the ID argument instead of the instance ID, and makes a data-access call only on
        /// the Oracle and MySql branches.
        /// </summary>
        public void DeleteCompanyImage(int ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                new COMPANIES_DAL().DeleteCompanyImage(ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                new COMPANIES_DAL_My_SQL().DeleteCompanyImage(ID);
            }
        }

        /// <summary>
        /// Static, so no instance is needed; Oracle uses COMPANIES_DAL, and every other database
        /// type goes to COMPANIES_DAL_My_SQL.
        /// </summary>
        public static System.Data.DataTable GetCompanyImage(int Com_ID, int CAM_APP_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                return new COMPANIES_DAL().LoadCompanyImage(Com_ID, CAM_APP_ID);
            }
            else
            {
                return new COMPANIES_DAL_My_SQL().LoadCompanyImage(Com_ID, CAM_APP_ID);
            }
        }

        /// <summary>
        /// Leaves every field at its default (null strings, 0, false, DateTime.MinValue), except
        /// ERR_MSG, which starts as an empty string.
        /// </summary>
        public COMPANIES()
        {
        }

        /// <summary>
        /// Sets the two keys Load needs and then loads, overwriting every field that the chosen
        /// Load branch returns; fields that branch does not return keep their earlier values.
        /// </summary>
        public void GetCompanies(int ID, string UserName)
        {
            this._USER_NAME = UserName;
            this._ID = ID;
            Load();          
        }

        /// <summary>
        /// Stores the key first, because the parameterless overload reads it from the field and
        /// passes it by ref.
        /// </summary>
        public void GetCompanyPreferences(int CRG_COM_ID)
        {
            this._CRG_COM_ID = CRG_COM_ID;
            GetCompanyPreferences();
        }

        /// <summary>
        /// Loads straight away through GetURL, so this constructor queries the database; after it
        /// returns, COM_ID may hold a value written back by the data-access call, not the argument.
        /// </summary>
        public COMPANIES(string USER_NAME, int COM_ID)
        {
            this._USER_NAME = USER_NAME;
            this._COM_ID = COM_ID;
            GetURL();
        }
        /// <summary>
        /// Sets the 23 core fields given; the audit, email, policy and flag fields keep their
        /// defaults, so set them before Insert or Update on Oracle or MySql.
        /// </summary>
        public COMPANIES(int ID, string NAME, string NAME2, string PHONE, string MOBILE, string FAX, string EMAIL, string WEBSITE, string ADDRESS, string ADDRESS2, string CONTACT_PERSON, DateTime DATE_FORMAT, string ACCOUNT_NO, string TAX_NO, string SOCIAL_SECURITY, string SYMBOL, string CRG_CUR_CODE, int? CRG_COM_ID, string CRG_CNT_CODE, int CRG_CTY_CODE, int CRG_ARA_CODE, int? MAX_NUM_USERS, int? IMS_CUSTOMER_ID)
        {
            this._ID = ID;
            this._NAME = NAME;
            this._NAME2 = NAME2;
            this._PHONE = PHONE;
            this._MOBILE = MOBILE;
            this._FAX = FAX;
            this._EMAIL = EMAIL;
            this._WEBSITE = WEBSITE;
            this._ADDRESS = ADDRESS;
            this._ADDRESS2 = ADDRESS2;
            this._CONTACT_PERSON = CONTACT_PERSON;
            this._DATE_FORMAT = DATE_FORMAT;
            this._ACCOUNT_NO = ACCOUNT_NO;
            this._TAX_NO = TAX_NO;
            this._SOCIAL_SECURITY = SOCIAL_SECURITY;
            this._SYMBOL = SYMBOL;
            this._CRG_CUR_CODE = CRG_CUR_CODE;
            this._CRG_COM_ID = CRG_COM_ID;
            this._CRG_CNT_CODE = CRG_CNT_CODE;
            this._CRG_CTY_CODE = CRG_CTY_CODE;
            this._CRG_ARA_CODE = CRG_ARA_CODE;
            this._MAX_NUM_USERS = MAX_NUM_USERS;
            this._IMS_CUSTOMER_ID = IMS_CUSTOMER_ID;
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Stores the returned key into _ID and returns the same value; for example, if the
        /// data-access Insert returns 42, both ID and the result become 42.
        /// </summary>
        public int Insert()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                // Oracle and MySql receive the email, policy, activation, landing and creation
                // fields, but no password-policy values.
                return this._ID = new COMPANIES_DAL().Insert
                (this._ID, this._NAME, this._NAME2, this._PHONE, this._MOBILE, this._FAX, this._EMAIL, this._WEBSITE, this._ADDRESS, this._ADDRESS2, this._CONTACT_PERSON, this._DATE_FORMAT,
                this._ACCOUNT_NO, this._TAX_NO, this._SOCIAL_SECURITY, this._SYMBOL, this._CRG_CUR_CODE, this._CRG_COM_ID, this._CRG_CNT_CODE, this._CRG_CTY_CODE, this._CRG_ARA_CODE,
                this._MAX_NUM_USERS, this._IMS_CUSTOMER_ID, this._FORGOT_EMAIL_SENDER, this._FORGET_EMAIL_SUBJECT, this._CSR_POLICY_ID,
                this._DNS_ACTIVATION, this._IS_DEFAULT_LANDING, this._CREATED_BY, this._CREATION_DATE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                return this._ID = new COMPANIES_DAL_My_SQL().Insert
                (this._ID, this._NAME, this._NAME2, this._PHONE, this._MOBILE, this._FAX, this._EMAIL, this._WEBSITE, this._ADDRESS, this._ADDRESS2, this._CONTACT_PERSON, this._DATE_FORMAT,
                this._ACCOUNT_NO, this._TAX_NO, this._SOCIAL_SECURITY, this._SYMBOL, this._CRG_CUR_CODE, this._CRG_COM_ID, this._CRG_CNT_CODE, this._CRG_CTY_CODE, this._CRG_ARA_CODE,
                this._MAX_NUM_USERS, this._IMS_CUSTOMER_ID, this._FORGOT_EMAIL_SENDER, this._FORGET_EMAIL_SUBJECT, this._CSR_POLICY_ID,
                this._DNS_ACTIVATION, this._IS_DEFAULT_LANDING, this._CREATED_BY, this._CREATION_DATE);
            }
            else
            {
                // SQL Server receives the seven password-policy values in place of the email,
                // policy and audit fields.
                return this._ID = new COMPANIES_DAL_SQL().Insert
                (this._ID, this._NAME, this._NAME2, this._PHONE, this._MOBILE, this._FAX, this._EMAIL, this._WEBSITE, this._ADDRESS, this._ADDRESS2, this._CONTACT_PERSON, this._DATE_FORMAT,
                this._ACCOUNT_NO, this._TAX_NO, this._SOCIAL_SECURITY, this._SYMBOL, this._CRG_CUR_CODE, this._CRG_COM_ID, this._CRG_CNT_CODE, this._CRG_CTY_CODE, this._CRG_ARA_CODE,
                this._PASSWORD_MIN_LENGHT, this._PASSWORD_MIN_UPPER, this._PASSWORD_MIN_LOWER, this._PASSWORD_MIN_DIGITS, this._PASSWORD_MIN_SPECIAL, this._PASSWORD_EXPIRY_PERIOD, this._PASSWORD_LOGIN_ATTEMPTS,
                this._MAX_NUM_USERS, this._IMS_CUSTOMER_ID);
            }
        }

        /// <summary>
        /// The data-access Update can write a message back through strMsg; the field list per
        /// branch matches Insert, with MODIFIED_BY and MODIFICATION_DATE in place of the creation
        /// fields.
        /// </summary>
        public void Update(ref string strMsg)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                new COMPANIES_DAL().Update
                    (this._ID, this._NAME, this._NAME2, this._PHONE, this._MOBILE, this._FAX, this._EMAIL, this._WEBSITE, this._ADDRESS, this._ADDRESS2, this._CONTACT_PERSON, this._DATE_FORMAT, this._ACCOUNT_NO,
                    this._TAX_NO, this._SOCIAL_SECURITY, this._SYMBOL, this._CRG_CUR_CODE, this._CRG_COM_ID, this._CRG_CNT_CODE, this._CRG_CTY_CODE, this._CRG_ARA_CODE,
                    this._MAX_NUM_USERS, this._IMS_CUSTOMER_ID, this._FORGOT_EMAIL_SENDER, this._FORGET_EMAIL_SUBJECT,
                    this._CSR_POLICY_ID, this._DNS_ACTIVATION, this._IS_DEFAULT_LANDING, this._MODIFIED_BY, this._MODIFICATION_DATE, ref strMsg);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                new COMPANIES_DAL_My_SQL().Update
                    (this._ID, this._NAME, this._NAME2, this._PHONE, this._MOBILE, this._FAX, this._EMAIL, this._WEBSITE, this._ADDRESS, this._ADDRESS2, this._CONTACT_PERSON, this._DATE_FORMAT, this._ACCOUNT_NO,
                    this._TAX_NO, this._SOCIAL_SECURITY, this._SYMBOL, this._CRG_CUR_CODE, this._CRG_COM_ID, this._CRG_CNT_CODE, this._CRG_CTY_CODE, this._CRG_ARA_CODE,
                    this._MAX_NUM_USERS, this._IMS_CUSTOMER_ID, this._FORGOT_EMAIL_SENDER, this._FORGET_EMAIL_SUBJECT,
                    this._CSR_POLICY_ID, this._DNS_ACTIVATION, this._IS_DEFAULT_LANDING, this._MODIFIED_BY, this._MODIFICATION_DATE, ref strMsg);
            }
            else
            {
                new COMPANIES_DAL_SQL().Update
                    (this._ID, this._NAME, this._NAME2, this._PHONE, this._MOBILE, this._FAX, this._EMAIL, this._WEBSITE, this._ADDRESS, this._ADDRESS2, this._CONTACT_PERSON, this._DATE_FORMAT, this._ACCOUNT_NO,
                    this._TAX_NO, this._SOCIAL_SECURITY, this._SYMBOL, this._CRG_CUR_CODE, this._CRG_COM_ID, this._CRG_CNT_CODE, this._CRG_CTY_CODE, this._CRG_ARA_CODE,
                    this._PASSWORD_MIN_LENGHT, this._PASSWORD_MIN_UPPER, this._PASSWORD_MIN_LOWER, this._PASSWORD_MIN_DIGITS, this._PASSWORD_MIN_SPECIAL, this._PASSWORD_EXPIRY_PERIOD, this._PASSWORD_LOGIN_ATTEMPTS,
                    this._MAX_NUM_USERS, this._IMS_CUSTOMER_ID, ref strMsg);
            }
        }

        /// <summary>
        /// Needs _ID, and on Oracle and MySql also _USER_NAME, before the call; every field is
        /// passed by ref so the data-access layer fills the instance in place.
        /// </summary>
        public void Load()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                new COMPANIES_DAL().Load
                    (ref this._USER_NAME, ref this._ID, ref this._NAME, ref this._NAME2, ref this._PHONE, ref this._MOBILE, ref this._FAX, ref this._EMAIL, ref this._WEBSITE, ref this._ADDRESS, ref this._ADDRESS2, ref this._CONTACT_PERSON,
                    ref this._DATE_FORMAT, ref this._ACCOUNT_NO, ref this._TAX_NO, ref this._SOCIAL_SECURITY, ref this._SYMBOL, ref this._CRG_CUR_CODE, ref this._CRG_COM_ID, ref this._CRG_CNT_CODE, ref this._CRG_CTY_CODE, ref this._CRG_ARA_CODE,
                    ref this._MAX_NUM_USERS, ref this._IMS_CUSTOMER_ID, ref this._FORGOT_EMAIL_SENDER, ref this._FORGET_EMAIL_SUBJECT,
                    ref this._CSR_POLICY_ID, ref this._DNS_ACTIVATION, ref this._IS_DEFAULT_LANDING, ref this._SAVE_USER_LOG, ref this._PASSWORD_EXPIRY_PERIOD, ref this._PASSWORD_MIN_DIGITS,
                    ref this._PASSWORD_MIN_LENGHT, ref this._PASSWORD_MIN_LOWER, ref this._PASSWORD_MIN_SPECIAL, ref this._PASSWORD_MIN_UPPER, ref this._PASSWORD_REPEAT, ref this._PASSWORD_LOGIN_ATTEMPTS, ref this._IS_DETAILED_MENU, ref this._EXPIRY_DATE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                new COMPANIES_DAL_My_SQL().Load
                    (ref this._USER_NAME, ref this._ID, ref this._NAME, ref this._NAME2, ref this._PHONE, ref this._MOBILE, ref this._FAX, ref this._EMAIL, ref this._WEBSITE, ref this._ADDRESS, ref this._ADDRESS2, ref this._CONTACT_PERSON,
                    ref this._DATE_FORMAT, ref this._ACCOUNT_NO, ref this._TAX_NO, ref this._SOCIAL_SECURITY, ref this._SYMBOL, ref this._CRG_CUR_CODE, ref this._CRG_COM_ID, ref this._CRG_CNT_CODE, ref this._CRG_CTY_CODE, ref this._CRG_ARA_CODE,
                    ref this._MAX_NUM_USERS, ref this._IMS_CUSTOMER_ID, ref this._FORGOT_EMAIL_SENDER, ref this._FORGET_EMAIL_SUBJECT,
                    ref this._CSR_POLICY_ID, ref this._DNS_ACTIVATION, ref this._IS_DEFAULT_LANDING, ref this._SAVE_USER_LOG, ref this._PASSWORD_EXPIRY_PERIOD, ref this._PASSWORD_MIN_DIGITS,
                    ref this._PASSWORD_MIN_LENGHT, ref this._PASSWORD_MIN_LOWER, ref this._PASSWORD_MIN_SPECIAL, ref this._PASSWORD_MIN_UPPER, ref this._PASSWORD_REPEAT, ref this._PASSWORD_LOGIN_ATTEMPTS, ref this._IS_DETAILED_MENU, ref this._EXPIRY_DATE);
            }
            else
            {
                // The SQL Server Load fills fewer fields: no user name, save-log or detailed-menu
                // flags, email settings, password-repeat count or expiry date, so those keep any
                // earlier values.
                new COMPANIES_DAL_SQL().Load
                    (ref this._ID, ref this._NAME, ref this._NAME2, ref this._PHONE, ref this._MOBILE, ref this._FAX, ref this._EMAIL, ref this._WEBSITE, ref this._ADDRESS, ref this._ADDRESS2, ref this._CONTACT_PERSON,
                    ref this._DATE_FORMAT, ref this._ACCOUNT_NO, ref this._TAX_NO, ref this._SOCIAL_SECURITY, ref this._SYMBOL, ref this._CRG_CUR_CODE, ref this._CRG_COM_ID, ref this._CRG_CNT_CODE, ref this._CRG_CTY_CODE, ref this._CRG_ARA_CODE,
                    ref this._PASSWORD_MIN_LENGHT, ref this._PASSWORD_MIN_UPPER, ref this._PASSWORD_MIN_LOWER, ref this._PASSWORD_MIN_DIGITS, ref this._PASSWORD_MIN_SPECIAL, ref this._PASSWORD_EXPIRY_PERIOD, ref this._PASSWORD_LOGIN_ATTEMPTS,
                    ref this._MAX_NUM_USERS, ref this._IMS_CUSTOMER_ID);
            }
        }
        /// <summary>
        /// Reads no instance state; Oracle uses COMPANIES_DAL, and every other database type goes
        /// to COMPANIES_DAL_My_SQL.
        /// </summary>
        public DataSet GetPasswordPolicy()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                return new COMPANIES_DAL().LoadPasswordPolicy();
            }
            else
            {
                return new COMPANIES_DAL_My_SQL().LoadPasswordPolicy();
            }
        }
        /// <summary>
        /// Passes _CRG_COM_ID and _IGNORE_SINGLE_LEAF by ref, so both may come back changed; set
        /// CRG_COM_ID first, or call the overload that takes it.
        /// </summary>
        public void GetCompanyPreferences()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                new COMPANIES_DAL().GetCompanyPreferences(ref this._CRG_COM_ID, ref this._IGNORE_SINGLE_LEAF);
            }
            else
            {
                new COMPANIES_DAL_My_SQL().GetCompanyPreferences(ref this._CRG_COM_ID, ref this._IGNORE_SINGLE_LEAF);
            }
        }
        /// <summary>
        /// Keyed on _USER_NAME; fills the URL, CAM_FRM_CODE, MenuID, AppID and COM_ID fields
        /// through ref parameters, and the last branch is taken only when the type is DBType.Sql.
        /// </summary>
        public void GetURL()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                new COMPANIES_DAL().LoadUrlByUserName(ref this._USER_NAME, ref this._CAM_FRM_CODE, ref this._URL, ref this._MenuID, ref this._AppID, ref this._COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                new COMPANIES_DAL_My_SQL().LoadUrlByUserName(ref this._USER_NAME, ref this._CAM_FRM_CODE, ref this._URL, ref this._MenuID, ref this._AppID, ref this._COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Sql)
            {
                new COMPANIES_DAL_My_SQL().LoadUrlByUserName(ref this._USER_NAME, ref this._CAM_FRM_CODE, ref this._URL, ref this._MenuID, ref this._AppID, ref this._COM_ID);
            }
        }
        #endregion
    }
}
