/*
 * Holds one user account in private fields and exposes it through properties. Its methods read and
 * write that account through a data-access class picked on each call from
 * UtilitiesBLL.CurrentDBType: USERS_DAL for Oracle, USERS_DAL_MySQL for MySql, and USERS_DAL_SQL
 * as the fallback in most methods. The load methods pass fields by ref so the data layer fills the
 * instance in place, while insert and update send the current field values, so properties must be
 * set or loaded first. The login checks fetch a separate user by name and run status, password,
 * date, work-time, group and branch checks in a fixed order. Failed attempts are recorded and lock
 * the account once a company limit is passed.
 */
using System;
using CoreComponents;
using MiberaSecurityIntegration = CoreComponents.MiberaSecurityIntegration;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using OBRITIX.Framework.DataAccess;
using OBRITIX.Framework.Common;
using Securities.DAL.DataBase;
using JalvoTro.BLL;
using System.DirectoryServices;
using System.Net.Mail;
using System.Web;
using JalvoTro.BLL.ActiveDirectory;
using CoreComponents.OBRITIX.Framework.Common;
using CoreComponents.Securities.BLL.Business;


namespace Securities.BLL
{
	/// <summary>
	/// An instance is both a holder for one account's data and the entry point for account
	/// operations. The login methods are instance methods, but they check the user they fetch by
	/// name, not the fields of this instance.
	/// </summary>
	public class USERS
	{
        #region Properities
        /// <summary>
        /// Key used by the load, update, delete and password methods. The SQL Server insert paths
        /// overwrite it with the value the data layer returns.
        /// </summary>
        private string _USERNAME;
        private string _NAME;
        private string _SESSION_KEY;
        private string _NAME2;
        private string _SHORT_NAME;
        private DateTime _EFFECTIVE_DATE;
        /// <summary>
        /// The login checks treat this as the password expiry day. The password overloads refuse on
        /// or after this day; the AD checks refuse only once it is before today.
        /// </summary>
        private DateTime _EXPIRY_DATE;
        /// <summary>
        /// The login checks cast this to UtilitiesBLL.UserStatus. Inactive and Locked change the
        /// outcome; any other value passes through the status step.
        /// </summary>
        private int _STATUS;
        private DateTime _STATUS_DATE;
        private string _IP_ADDRESS;
        /// <summary>
        /// Compared with CRYPTO.Encrypt of the typed password during login, so it holds the
        /// encrypted form rather than the typed text.
        /// </summary>
        private string _PASSWORD;
        private string _PATH;
        private string _DEFAULT_IP_ADDRESS;
        private int _CRG_COM_ID;
        private string _EMAIL;
        /// <summary>
        /// Holds the failed-attempt count that was read. ProcessFailedLoginAttempts re-reads the
        /// stored value instead of trusting this field on a passed-in user.
        /// </summary>
        private int _FAILED_LOGIN_ATTEMPTS;
        private DateTime? _BIRTH_DATE;
        private string _PICTURE;
        /// <summary>
        /// Starts at 1, so a new instance inserts with theme 1 unless the caller sets another
        /// value.
        /// </summary>
        private int _UI_THEME = 1;
        /// <summary>
        /// Starts at 1. Only the SQL Server insert and update paths send it, while every load path
        /// fills it.
        /// </summary>
        private int _DEFAULT_LANGUAGE = 1;
        private string _DESCRIPTION;
        private int _CRG_BRN_ID; 
        private string _MOBILE;        
        /// <summary>
        /// Sent only by the Oracle and MySql update calls.
        /// </summary>
        private bool? _ResetPassword;
        private string _LOGIN_USER;
        private int? _MAX_NO_OF_SESSION;
        private int? _USER_TYPE;        
        private int? _iTotalRecords;
        private int? _iTotalDisplayRecords;
        private int _IS_DEFAULT_LANDING;
        /// <summary>
        /// This field and the next two are filled only by Load and LoadByCompany; no save method in
        /// this class sends them.
        /// </summary>
        private string _FORGOT_EMAIL_BODY;
        private string _FORGOT_EMAIL_SENDER;
        private string _FORGOT_EMAIL_SUBJECT;
        private int _PROF_ID;
        private int? _RESET_LOCKOUT;
        private int? _CHANNEL;
        /// <summary>
        /// When status is Locked, the password login overloads compare this with the current time;
        /// a later value keeps the login refused.
        /// </summary>
        private DateTime? _LOCKED_UNTIL;        
        private int _IS_EXTERNAL_USER;
        private int? _CREDIT_USER_LIMIT;
        private int? _DEBIT_USER_LIMIT;
        private int _SIGNATURE;
        private string _CREATED_BY;
        private DateTime _CREATION_DATE;
        private string _MODIFY_BY;
        private DateTime _MODIFICATION_DATE;
        /// <summary>
        /// Filled by LoadBody, which the five-argument constructor runs at once.
        /// </summary>
        private string _Body;
        private int _GROUP_TYPE;
        private int? _IS_ADMIN_CLOUD;
        private int? _IS_CLOUD_USER;
        private int _IS_PORTAL;
        private int? _CAM_APP_ID;        
        /// <summary>
        /// Exposed as DO_SYTEM_TOUR. When it is 1 at password expiry, login reports
        /// ErrMsgChangePasswordFirstLogin instead of the plain expiry code.
        /// </summary>
        private int _DO_SYSTEM_TOUR;
        private int? _DEFAULT_PAGE_SMU_ID;
        private int? _DEFAULT_PAGE_APP_ID;
        /// <summary>
        /// Output slot for LoadDefulatPage, which passes it by ref to the data layer.
        /// </summary>
        private string _Path_PAGE; 
        private string _LAST_LOGIN_SUCC;
        private string _LAST_LOGIN_FAIL;

        public int? iTotalRecords
        {
            get { return _iTotalRecords; }
            set { _iTotalRecords = value; }
        }

        public int? iTotalDisplayRecords
        {
            get { return _iTotalDisplayRecords; }
            set { _iTotalDisplayRecords = value; }
        }

        public string USERNAME
        {
            get { return _USERNAME; }
            set { _USERNAME = value; }
        }

        public string SESSION_KEY
        {
            get { return _SESSION_KEY; }
            set { _SESSION_KEY = value; }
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

        public string SHORT_NAME
        {
            get { return _SHORT_NAME; }
            set { _SHORT_NAME = value; }
        }

        public DateTime EFFECTIVE_DATE
        {
            get { return _EFFECTIVE_DATE; }
            set { _EFFECTIVE_DATE = value; }
        }

        public DateTime EXPIRY_DATE
        {
            get { return _EXPIRY_DATE; }
            set { _EXPIRY_DATE = value; }
        }

        public int STATUS
        {
            get { return _STATUS; }
            set { _STATUS = value; }
        }

        public DateTime STATUS_DATE
        {
            get { return _STATUS_DATE; }
            set { _STATUS_DATE = value; }
        }

        public string IP_ADDRESS
        {
            get { return _IP_ADDRESS; }
            set { _IP_ADDRESS = value; }
        }

        public string PASSWORD
        {
            get { return _PASSWORD; }
            set { _PASSWORD = value; }
        }

        public string PATH
        {
            get { return _PATH; }
            set { _PATH = value; }
        }

        public string DEFAULT_IP_ADDRESS
        {
            get { return _DEFAULT_IP_ADDRESS; }
            set { _DEFAULT_IP_ADDRESS = value; }
        }

        public int CRG_COM_ID
        {
            get { return _CRG_COM_ID; }
            set { _CRG_COM_ID = value; }
        }

        public string EMAIL
        {
            get { return _EMAIL; }
            set { _EMAIL = value; }
        }

        public int FAILED_LOGIN_ATTEMPTS
        {
            get { return _FAILED_LOGIN_ATTEMPTS; }
            set { _FAILED_LOGIN_ATTEMPTS = value; }
        }

        public DateTime? BIRTH_DATE
        {
            get { return _BIRTH_DATE; }
            set { _BIRTH_DATE = value; }
        }

        public string PICTURE
        {
            get { return _PICTURE; }
            set { _PICTURE = value; }
        }

        public int UI_THEME
        {
            get { return _UI_THEME; }
            set { _UI_THEME = value; }
        }

        public int DEFAULT_LANGUAGE
        {
            get { return _DEFAULT_LANGUAGE; }
            set { _DEFAULT_LANGUAGE = value; }
        }

        public string DESCRIPTION
        {
            get { return _DESCRIPTION; }
            set { _DESCRIPTION = value; }
        }

        public int CRG_BRN_ID
        {
            get { return _CRG_BRN_ID; }
            set { _CRG_BRN_ID = value; }
        }

        public string MOBILE
        {
            get { return _MOBILE; }
            set { _MOBILE = value; }
        }

        /// <summary>
        /// Only the Oracle and MySql update calls carry this nullable flag.
        /// </summary>
        public bool? ResetPassword
        {
            get { return _ResetPassword; }
            set { _ResetPassword = value; }
        }

        public string LOGIN_USER
        {
            get { return _LOGIN_USER; }
            set { _LOGIN_USER = value; }
        }

        public int? MAX_NO_OF_SESSION
        {
            get { return _MAX_NO_OF_SESSION; }
            set { _MAX_NO_OF_SESSION = value; }
        }

        public int? USER_TYPE
        {
            get { return _USER_TYPE; }
            set { _USER_TYPE = value; }
        }

        public int IS_DEFAULT_LANDING
        {
            get { return _IS_DEFAULT_LANDING; }
            set { _IS_DEFAULT_LANDING = value; }
        }

        public string FORGOT_EMAIL_BODY
        {
            get { return _FORGOT_EMAIL_BODY; }
            set { _FORGOT_EMAIL_BODY = value; }
        }

        public string FORGOT_EMAIL_SENDER
        {
            get { return _FORGOT_EMAIL_SENDER; }
            set { _FORGOT_EMAIL_SENDER = value; }
        }

        public string FORGOT_EMAIL_SUBJECT
        {
            get { return _FORGOT_EMAIL_SUBJECT; }
            set { _FORGOT_EMAIL_SUBJECT = value; }
        }

        public int PROF_ID
        {
            get { return _PROF_ID; }
            set { _PROF_ID = value; }
        }

        public int? CHANNEL
        {
            get { return _CHANNEL; }
            set { _CHANNEL = value; }
        }

        public DateTime? LOCKED_UNTIL
        {
            get { return _LOCKED_UNTIL; }
            set { _LOCKED_UNTIL = value; }
        }

        public int IS_EXTERNAL_USER
        {
            get { return _IS_EXTERNAL_USER; }
            set { _IS_EXTERNAL_USER = value; }
        }

        public int? CREDIT_USER_LIMIT
        {
            get { return _CREDIT_USER_LIMIT; }
            set { _CREDIT_USER_LIMIT = value; }
        }

        public int? DEBIT_USER_LIMIT
        {
            get { return _DEBIT_USER_LIMIT; }
            set { _DEBIT_USER_LIMIT = value; }
        }

        public int SIGNATURE
        {
            get { return _SIGNATURE; }
            set { _SIGNATURE = value; }
        }

        public int? RESET_LOCKOUT
        {
            get { return _RESET_LOCKOUT; }
            set { _RESET_LOCKOUT = value; }
        }

        public DateTime CREATION_DATE
        {
            get { return _CREATION_DATE; }
            set { _CREATION_DATE = value; }
        }

        public DateTime MODIFICATION_DATE
        {
            get { return _MODIFICATION_DATE; }
            set { _MODIFICATION_DATE = value; }
        }

        public string CREATED_BY
        {
            get { return _CREATED_BY; }
            set { _CREATED_BY = value; }
        }

        public string Body
        {
            get { return _Body; }
            set { _Body = value; }
        }

        public int GROUP_TYPE
        {
            get { return _GROUP_TYPE; }
            set { _GROUP_TYPE = value; }
        }

        public string MODIFY_BY
        {
            get { return _MODIFY_BY; }
            set { _MODIFY_BY = value; }
        }

        /// <summary>
        /// Backed by _IS_ADMIN_CLOUD, which the long constructor and the load methods set.
        /// </summary>
        public int? ISADMINCLOUD
        {
            get { return _IS_ADMIN_CLOUD; }
            set { _IS_ADMIN_CLOUD = value; }
        }

        public int? ISCLOUDUSER
        {
            get { return _IS_CLOUD_USER; }
            set { _IS_CLOUD_USER = value; }
        }

        public int IS_PORTAL
        {
            get { return _IS_PORTAL; }
            set { _IS_PORTAL = value; }
        }

        public int? CAM_APP_ID
        {
            get { return _CAM_APP_ID; }
            set { _CAM_APP_ID = value; }
        }

        /// <summary>
        /// Backed by _DO_SYSTEM_TOUR; the password login overloads read it when the password has
        /// expired.
        /// </summary>
        public int DO_SYTEM_TOUR
        {
            get { return _DO_SYSTEM_TOUR; }
            set { _DO_SYSTEM_TOUR = value; }
        }

        public int? DEFAULT_PAGE_SMU_ID
        {
            get { return _DEFAULT_PAGE_SMU_ID; }
            set { _DEFAULT_PAGE_SMU_ID = value; }
        }

        public int? DEFAULT_PAGE_APP_ID
        {
            get { return _DEFAULT_PAGE_APP_ID; }
            set { _DEFAULT_PAGE_APP_ID = value; }
        }

        public string LAST_LOGIN_SUCC
        {
            get { return _LAST_LOGIN_SUCC; }
            set { _LAST_LOGIN_SUCC = value; }
        }

        public string LAST_LOGIN_FAIL
        {
            get { return _LAST_LOGIN_FAIL; }
            set { _LAST_LOGIN_FAIL = value; }
        }

        public string Path_Page
        {
            get { return _Path_PAGE; }
            set { _Path_PAGE = value; }
        }
		#endregion Properities

		#region Methods
		/// <summary>
		/// Leaves every field at its default apart from theme and language, which start at 1. Call
		/// GetUserInfo or set the properties before using the instance.
		/// </summary>
		public USERS()
		{
		}

        /// <summary>
        /// Each get builds a fresh COMPANIES and loads it by _CRG_COM_ID, so repeated reads query
        /// again and changes to the returned object are not kept. The set copies only the given
        /// company's ID.
        /// </summary>
        public Organizations.BLL.COMPANIES Company
        {
            get
            {
                Organizations.BLL.COMPANIES oCompanies = new Organizations.BLL.COMPANIES();
                oCompanies.GetCompanies(_CRG_COM_ID, null);
                return oCompanies;
            }

            set
            {
                _CRG_COM_ID = value.ID;
            }

        }

        /// <summary>
        /// Deletes the row keyed by _USERNAME and returns the message the data layer gives. Oracle
        /// and MySql also receive _CREATED_BY.
        /// </summary>
        public string DeleteUsers()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL oRecord = new USERS_DAL();
                return oRecord.Delete(_USERNAME, _CREATED_BY);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_DAL_MySQL oRecord = new USERS_DAL_MySQL();
                return oRecord.Delete(_USERNAME, _CREATED_BY);
            }

            // Any database type other than Oracle or MySql falls through to the SQL Server class,
            // which takes only the user name.
            USERS_DAL_SQL oRecord1 = new USERS_DAL_SQL();
            return oRecord1.Delete(_USERNAME);
        }

        /// <summary>
        /// Method that save record header
		/// -- user should initilaize properities before call this method 
        /// </summary> 
        public void InsertUsers(ref string strMsg)
        {
            // Oracle and MySql take the wider column list, including type, channel, profile,
            // limits, signature, creation audit and portal values, but not _DEFAULT_LANGUAGE. Any
            // message comes back through strMsg.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL oRecord = new USERS_DAL();
                oRecord.Insert(_USERNAME, _NAME, _NAME2, _SHORT_NAME, _EFFECTIVE_DATE, _EXPIRY_DATE, _STATUS, _STATUS_DATE,
                _IP_ADDRESS, _PASSWORD, _PATH, _DEFAULT_IP_ADDRESS, _CRG_COM_ID, _EMAIL, _FAILED_LOGIN_ATTEMPTS, _BIRTH_DATE, _PICTURE,
                _UI_THEME, _DESCRIPTION, _CRG_BRN_ID, _MOBILE, _USER_TYPE, _CHANNEL, _PROF_ID, _IS_EXTERNAL_USER, _CREDIT_USER_LIMIT, _DEBIT_USER_LIMIT, _SIGNATURE, _CREATED_BY, _CREATION_DATE, ref strMsg, _IS_PORTAL, _CAM_APP_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_DAL_MySQL oRecord = new USERS_DAL_MySQL();
                oRecord.Insert(_USERNAME, _NAME, _NAME2, _SHORT_NAME, _EFFECTIVE_DATE, _EXPIRY_DATE, _STATUS, _STATUS_DATE,
                _IP_ADDRESS, _PASSWORD, _PATH, _DEFAULT_IP_ADDRESS, _CRG_COM_ID, _EMAIL, _FAILED_LOGIN_ATTEMPTS, _BIRTH_DATE, _PICTURE,
                     _UI_THEME, _DESCRIPTION, _CRG_BRN_ID, _MOBILE, _USER_TYPE, _CHANNEL, _PROF_ID, _IS_EXTERNAL_USER, _CREDIT_USER_LIMIT, _DEBIT_USER_LIMIT, _SIGNATURE, _CREATED_BY, _CREATION_DATE, ref strMsg, _IS_PORTAL, _CAM_APP_ID);
            }
            else
            {
                USERS_DAL_SQL oRecord1 = new USERS_DAL_SQL();
                // Only this branch writes back: the returned value replaces _USERNAME. It sends
                // _DEFAULT_LANGUAGE but none of the values after _MOBILE that the other branches
                // pass.
                _USERNAME = oRecord1.Insert(_USERNAME, _NAME, _NAME2, _SHORT_NAME, _EFFECTIVE_DATE, _EXPIRY_DATE, _STATUS, _STATUS_DATE,
                _IP_ADDRESS, _PASSWORD, _PATH, _DEFAULT_IP_ADDRESS, _CRG_COM_ID, _EMAIL, _FAILED_LOGIN_ATTEMPTS, _BIRTH_DATE, _PICTURE,
                _UI_THEME, _DEFAULT_LANGUAGE, _DESCRIPTION, _CRG_BRN_ID, _MOBILE, ref strMsg);
            }
        }

        /// <summary>
        /// Oracle and MySql pass only name and company to a dedicated CreateUser call, so every
        /// other field is ignored there. The fallback instead does the same full insert as
        /// InsertUsers, including the write-back of _USERNAME.
        /// </summary>
        public void CreateUser(ref string strMsg)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL oRecord = new USERS_DAL();
                oRecord.CreateUser(_USERNAME, _CRG_COM_ID, ref strMsg);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_DAL_MySQL oRecord = new USERS_DAL_MySQL();
                oRecord.CreateUser(_USERNAME, _CRG_COM_ID, ref strMsg);
            }
            else
            {
                USERS_DAL_SQL oRecord1 = new USERS_DAL_SQL();
                _USERNAME = oRecord1.Insert(_USERNAME, _NAME, _NAME2, _SHORT_NAME, _EFFECTIVE_DATE, _EXPIRY_DATE, _STATUS, _STATUS_DATE,
                _IP_ADDRESS, _PASSWORD, _PATH, _DEFAULT_IP_ADDRESS, _CRG_COM_ID, _EMAIL, _FAILED_LOGIN_ATTEMPTS, _BIRTH_DATE, _PICTURE,
                _UI_THEME, _DEFAULT_LANGUAGE, _DESCRIPTION, _CRG_BRN_ID, _MOBILE, ref strMsg);
            }
        }

        /// <summary>
        /// Uses the same argument list as InsertUsers for each database but calls CreateNewUser in
        /// the Oracle and MySql layers. The fallback is the plain SQL Server insert.
        /// </summary>
        public void CreateNewUser(ref string strMsg)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL oRecord = new USERS_DAL();
                oRecord.CreateNewUser(_USERNAME, _NAME, _NAME2, _SHORT_NAME, _EFFECTIVE_DATE, _EXPIRY_DATE, _STATUS, _STATUS_DATE,
                _IP_ADDRESS, _PASSWORD, _PATH, _DEFAULT_IP_ADDRESS, _CRG_COM_ID, _EMAIL, _FAILED_LOGIN_ATTEMPTS, _BIRTH_DATE, _PICTURE,
                _UI_THEME, _DESCRIPTION, _CRG_BRN_ID, _MOBILE, _USER_TYPE, _CHANNEL, _PROF_ID, _IS_EXTERNAL_USER, _CREDIT_USER_LIMIT, _DEBIT_USER_LIMIT, _SIGNATURE, _CREATED_BY, _CREATION_DATE, ref strMsg, _IS_PORTAL, _CAM_APP_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_DAL_MySQL oRecord = new USERS_DAL_MySQL();
                oRecord.CreateNewUser(_USERNAME, _NAME, _NAME2, _SHORT_NAME, _EFFECTIVE_DATE, _EXPIRY_DATE, _STATUS, _STATUS_DATE,
                _IP_ADDRESS, _PASSWORD, _PATH, _DEFAULT_IP_ADDRESS, _CRG_COM_ID, _EMAIL, _FAILED_LOGIN_ATTEMPTS, _BIRTH_DATE, _PICTURE,
                     _UI_THEME, _DESCRIPTION, _CRG_BRN_ID, _MOBILE, _USER_TYPE, _CHANNEL, _PROF_ID, _IS_EXTERNAL_USER, _CREDIT_USER_LIMIT, _DEBIT_USER_LIMIT, _SIGNATURE, _CREATED_BY, _CREATION_DATE, ref strMsg, _IS_PORTAL, _CAM_APP_ID);
            }
            else
            {
                USERS_DAL_SQL oRecord1 = new USERS_DAL_SQL();
                _USERNAME = oRecord1.Insert(_USERNAME, _NAME, _NAME2, _SHORT_NAME, _EFFECTIVE_DATE, _EXPIRY_DATE, _STATUS, _STATUS_DATE,
                _IP_ADDRESS, _PASSWORD, _PATH, _DEFAULT_IP_ADDRESS, _CRG_COM_ID, _EMAIL, _FAILED_LOGIN_ATTEMPTS, _BIRTH_DATE, _PICTURE,
                _UI_THEME, _DEFAULT_LANGUAGE, _DESCRIPTION, _CRG_BRN_ID, _MOBILE, ref strMsg);
            }
        }
        /// <summary>
        /// Method that return USERS' data 
        /// </summary>
        /// <param name="USERNAME"></param>
        public void GetUserInfo(string USERNAME)
        {
            // The name must be stored first because Load passes it by ref as the lookup key. The
            // data layer then overwrites every field it returns.
            _USERNAME = USERNAME;
            Load();
        }

        /// <summary>
        /// Method that return USERS' data 
        /// </summary>
        /// <param name="USERNAME"></param>
        public void GetUserInfoByCompany(string USERNAME, int CRG_COM_ID)
        {
            // Name and company are stored as the lookup pair before LoadByCompany. On a database
            // type other than Oracle or MySql nothing is loaded, and the other fields keep their
            // earlier values.
            _USERNAME = USERNAME;
            _CRG_COM_ID = CRG_COM_ID;
            LoadByCompany();
        }
        /// <summary>
        /// Method that return USERS' Defulat Page
        /// </summary>
        /// <param name="USERNAME"></param>
        public void getDefulatPage(int? APP_ID, int? SMU_ID, string USERNAME, int CRG_COM_ID, string Path_PAGE)
        {
            // The page ids and path are stored so LoadDefulatPage can pass them on. Only Path_Page
            // is written back by that load.
            _DEFAULT_PAGE_APP_ID = APP_ID;
            _DEFAULT_PAGE_SMU_ID = SMU_ID;
            _USERNAME = USERNAME;
            _CRG_COM_ID = CRG_COM_ID;
            _Path_PAGE = Path_PAGE;
            LoadDefulatPage();
        }
        /// <summary>
        /// Runs LoadBody at once, so the instance is filled from the data layer during
        /// construction. All five values go by ref, so the row that comes back may replace the
        /// name, IP and company given here.
        /// </summary>
        public USERS(string USERNAME, string NAME, string IP_ADDRESS, int CRG_COM_ID, string Body)
        {
            _USERNAME = USERNAME;
            _NAME = NAME;
            _IP_ADDRESS = IP_ADDRESS;
            _CRG_COM_ID = CRG_COM_ID;
            _Body = Body;

            LoadBody();
        }
        /// <summary>
        /// Method that load record header into its properities.
        /// -- User should call this method before use any properity
        /// </summary>
        /// 
        public USERS(string USERNAME, string NAME, string NAME2, string SHORT_NAME, DateTime EFFECTIVE_DATE,
        DateTime EXPIRY_DATE, int STATUS, DateTime STATUS_DATE,
        string IP_ADDRESS, string PASSWORD, string PATH, string DEFAULT_IP_ADDRESS, int CRG_COM_ID, string EMAIL, int FAILED_LOGIN_ATTEMPTS,
        DateTime? BIRTH_DATE, string PICTURE, int UI_THEME, int DEFAULT_LANGUAGE, string DESCRIPTION, int CRG_BRN_ID, string MOBILE, int? MAX_NO_OF_SESSION, int? USER_TYPE,
        int CSR_PROF_ID, int IS_EXTERNAL_USER, int? IS_ADMIN_CLOUD)
        {
            // Only copies the arguments; nothing is read from or written to a database, so
            // InsertUsers or UpdateUsers must follow to persist them. CSR_PROF_ID fills _PROF_ID.
            _USERNAME = USERNAME;
            _NAME = NAME;
            _NAME2 = NAME2;
            _SHORT_NAME = SHORT_NAME;
            _EFFECTIVE_DATE = EFFECTIVE_DATE;
            _EXPIRY_DATE = EXPIRY_DATE;
            _STATUS = STATUS;
            _STATUS_DATE = STATUS_DATE;
            _IP_ADDRESS = IP_ADDRESS;
            _PASSWORD = PASSWORD;
            _PATH = PATH;
            _DEFAULT_IP_ADDRESS = DEFAULT_IP_ADDRESS;
            _CRG_COM_ID = CRG_COM_ID;
            _EMAIL = EMAIL;
            _FAILED_LOGIN_ATTEMPTS = FAILED_LOGIN_ATTEMPTS;
            _BIRTH_DATE = BIRTH_DATE;
            _PICTURE = PICTURE;
            _UI_THEME = UI_THEME;
            _DEFAULT_LANGUAGE = DEFAULT_LANGUAGE;
            _DESCRIPTION = DESCRIPTION;
            _CRG_BRN_ID = CRG_BRN_ID;
            _MOBILE = MOBILE;
            _MAX_NO_OF_SESSION = MAX_NO_OF_SESSION;
            _USER_TYPE = USER_TYPE;           
            _PROF_ID = CSR_PROF_ID;
            _IS_EXTERNAL_USER = IS_EXTERNAL_USER;
            _IS_ADMIN_CLOUD = IS_ADMIN_CLOUD;
        }

        /// <summary>
        /// The page ids go by value and only _Path_PAGE goes by ref, so the result lands in
        /// Path_Page. On a type other than Oracle or MySql, Path_Page keeps whatever getDefulatPage
        /// stored.
        /// </summary>
        public void LoadDefulatPage()
        {

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL oRecord = new USERS_DAL();
                oRecord.load_Defualt_page(_USERNAME, _CRG_COM_ID, ref _Path_PAGE, DEFAULT_PAGE_SMU_ID, DEFAULT_PAGE_APP_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_DAL_MySQL oRecord = new USERS_DAL_MySQL();
                oRecord.load_Defualt_page(_USERNAME, _CRG_COM_ID, ref _Path_PAGE, DEFAULT_PAGE_SMU_ID, DEFAULT_PAGE_APP_ID);
            }
        }
        public void Load()
        {

            // Every field is passed by ref, so the data layer writes this instance directly, with
            // _USERNAME as the name it looks up.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL oRecord = new USERS_DAL();
                oRecord.Load(ref _USERNAME, ref _NAME, ref _NAME2, ref _SHORT_NAME, ref _EFFECTIVE_DATE,
                ref _EXPIRY_DATE, ref _STATUS, ref _STATUS_DATE, ref _IP_ADDRESS, ref _PASSWORD, ref _PATH, ref _DEFAULT_IP_ADDRESS,
                ref _CRG_COM_ID, ref _EMAIL, ref _FAILED_LOGIN_ATTEMPTS, ref _BIRTH_DATE, ref _PICTURE, ref _UI_THEME, ref _DEFAULT_LANGUAGE,
                ref _DESCRIPTION, ref _CRG_BRN_ID, ref _MOBILE, ref _MAX_NO_OF_SESSION, ref _USER_TYPE, ref _IS_DEFAULT_LANDING,
                ref _FORGOT_EMAIL_BODY, ref _FORGOT_EMAIL_SENDER, ref _FORGOT_EMAIL_SUBJECT, ref _PROF_ID, ref _RESET_LOCKOUT, ref _CHANNEL, ref _PROF_ID, ref _LOCKED_UNTIL,
                ref _IS_EXTERNAL_USER, ref _CREDIT_USER_LIMIT, ref _DEBIT_USER_LIMIT, ref _GROUP_TYPE, ref _IS_ADMIN_CLOUD, ref _IS_CLOUD_USER, ref _IS_PORTAL, ref _DO_SYSTEM_TOUR, ref _DEFAULT_PAGE_SMU_ID, ref _DEFAULT_PAGE_APP_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_DAL_MySQL oRecord = new USERS_DAL_MySQL();
                oRecord.Load(ref _USERNAME, ref _NAME, ref _NAME2, ref _SHORT_NAME, ref _EFFECTIVE_DATE,
                ref _EXPIRY_DATE, ref _STATUS, ref _STATUS_DATE, ref _IP_ADDRESS, ref _PASSWORD, ref _PATH, ref _DEFAULT_IP_ADDRESS,
                ref _CRG_COM_ID, ref _EMAIL, ref _FAILED_LOGIN_ATTEMPTS, ref _BIRTH_DATE, ref _PICTURE, ref _UI_THEME, ref _DEFAULT_LANGUAGE,
                ref _DESCRIPTION, ref _CRG_BRN_ID, ref _MOBILE, ref _MAX_NO_OF_SESSION, ref _USER_TYPE, ref _IS_DEFAULT_LANDING,
                     ref _FORGOT_EMAIL_BODY, ref _FORGOT_EMAIL_SENDER, ref _FORGOT_EMAIL_SUBJECT, ref _PROF_ID, ref _RESET_LOCKOUT, ref _CHANNEL, ref _PROF_ID, ref _LOCKED_UNTIL,
                     ref _IS_EXTERNAL_USER, ref _CREDIT_USER_LIMIT, ref _DEBIT_USER_LIMIT, ref _GROUP_TYPE, ref _IS_ADMIN_CLOUD, ref _IS_CLOUD_USER, ref _IS_PORTAL, ref _DO_SYSTEM_TOUR, ref _DEFAULT_PAGE_SMU_ID, ref _DEFAULT_PAGE_APP_ID);
            }
            else
            {
                // The SQL Server load takes a shorter list. _IS_CLOUD_USER and the two default
                // page ids are not passed, so they keep their earlier values after this call.
                USERS_DAL_SQL oRecord1 = new USERS_DAL_SQL();
                oRecord1.Load(ref _USERNAME, ref _NAME, ref _NAME2, ref _SHORT_NAME, ref _EFFECTIVE_DATE,
                ref _EXPIRY_DATE, ref _STATUS, ref _STATUS_DATE, ref _IP_ADDRESS, ref _PASSWORD, ref _PATH, ref _DEFAULT_IP_ADDRESS,
                ref _CRG_COM_ID, ref _EMAIL, ref _FAILED_LOGIN_ATTEMPTS, ref _BIRTH_DATE, ref _PICTURE, ref _UI_THEME, ref _DEFAULT_LANGUAGE,
                ref _DESCRIPTION, ref _CRG_BRN_ID, ref _MOBILE, ref _MAX_NO_OF_SESSION, ref _USER_TYPE, ref _IS_DEFAULT_LANDING,
                     ref _FORGOT_EMAIL_BODY, ref _FORGOT_EMAIL_SENDER, ref _FORGOT_EMAIL_SUBJECT, ref _PROF_ID, ref _RESET_LOCKOUT, ref _CHANNEL, ref _PROF_ID, ref _LOCKED_UNTIL,
                     ref _IS_EXTERNAL_USER, ref _CREDIT_USER_LIMIT, ref _DEBIT_USER_LIMIT, ref _GROUP_TYPE, ref _IS_ADMIN_CLOUD, ref _IS_PORTAL, ref _DO_SYSTEM_TOUR);
            }
        }

        /// <summary>
        /// Takes the same ref list as the Oracle and MySql Load, with _CRG_COM_ID set by
        /// GetUserInfoByCompany next to _USERNAME. There is no SQL Server branch.
        /// </summary>
        public void LoadByCompany()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL oRecord = new USERS_DAL();
                oRecord.LoadByCompany(ref _USERNAME, ref _NAME, ref _NAME2, ref _SHORT_NAME, ref _EFFECTIVE_DATE,
                ref _EXPIRY_DATE, ref _STATUS, ref _STATUS_DATE, ref _IP_ADDRESS, ref _PASSWORD, ref _PATH, ref _DEFAULT_IP_ADDRESS,
                ref _CRG_COM_ID, ref _EMAIL, ref _FAILED_LOGIN_ATTEMPTS, ref _BIRTH_DATE, ref _PICTURE, ref _UI_THEME, ref _DEFAULT_LANGUAGE,
                ref _DESCRIPTION, ref _CRG_BRN_ID, ref _MOBILE, ref _MAX_NO_OF_SESSION, ref _USER_TYPE, ref _IS_DEFAULT_LANDING,
                ref _FORGOT_EMAIL_BODY, ref _FORGOT_EMAIL_SENDER, ref _FORGOT_EMAIL_SUBJECT, ref _PROF_ID, ref _RESET_LOCKOUT, ref _CHANNEL, ref _PROF_ID, ref _LOCKED_UNTIL,
                ref _IS_EXTERNAL_USER, ref _CREDIT_USER_LIMIT, ref _DEBIT_USER_LIMIT, ref _GROUP_TYPE, ref _IS_ADMIN_CLOUD, ref _IS_CLOUD_USER, ref _IS_PORTAL, ref _DO_SYSTEM_TOUR, ref _DEFAULT_PAGE_SMU_ID, ref _DEFAULT_PAGE_APP_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_DAL_MySQL oRecord = new USERS_DAL_MySQL();
                oRecord.LoadByCompany(ref _USERNAME, ref _NAME, ref _NAME2, ref _SHORT_NAME, ref _EFFECTIVE_DATE,
                ref _EXPIRY_DATE, ref _STATUS, ref _STATUS_DATE, ref _IP_ADDRESS, ref _PASSWORD, ref _PATH, ref _DEFAULT_IP_ADDRESS,
                ref _CRG_COM_ID, ref _EMAIL, ref _FAILED_LOGIN_ATTEMPTS, ref _BIRTH_DATE, ref _PICTURE, ref _UI_THEME, ref _DEFAULT_LANGUAGE,
                ref _DESCRIPTION, ref _CRG_BRN_ID, ref _MOBILE, ref _MAX_NO_OF_SESSION, ref _USER_TYPE, ref _IS_DEFAULT_LANDING,
                     ref _FORGOT_EMAIL_BODY, ref _FORGOT_EMAIL_SENDER, ref _FORGOT_EMAIL_SUBJECT, ref _PROF_ID, ref _RESET_LOCKOUT, ref _CHANNEL, ref _PROF_ID, ref _LOCKED_UNTIL,
                     ref _IS_EXTERNAL_USER, ref _CREDIT_USER_LIMIT, ref _DEBIT_USER_LIMIT, ref _GROUP_TYPE, ref _IS_ADMIN_CLOUD, ref _IS_CLOUD_USER, ref _IS_PORTAL, ref _DO_SYSTEM_TOUR, ref _DEFAULT_PAGE_SMU_ID, ref _DEFAULT_PAGE_APP_ID);
            }
        }

        /// <summary>
        /// Every type other than Oracle, SQL Server included, goes to the MySql data class here.
        /// The result lands in Body.
        /// </summary>
        public void LoadBody()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL oRecord = new USERS_DAL();
                oRecord.LoadForgetBody(ref _USERNAME, ref _NAME, ref _IP_ADDRESS, ref _CRG_COM_ID, ref _Body);
            }
            else
            {
                USERS_DAL_MySQL oRecord = new USERS_DAL_MySQL();
                oRecord.LoadForgetBody(ref _USERNAME, ref _NAME, ref _IP_ADDRESS, ref _CRG_COM_ID, ref _Body);
            }
        }

        /// <summary>
        /// Fills LAST_LOGIN_SUCC and LAST_LOGIN_FAIL for the given name, not for _USERNAME. As in
        /// LoadBody, every non-Oracle type uses the MySql class.
        /// </summary>
        public void GetLoginUserInfo(string username)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL oRecord = new USERS_DAL();
                oRecord.GetLoginUserInfo(username, ref _LAST_LOGIN_SUCC, ref _LAST_LOGIN_FAIL);
            }
            else
            {
                USERS_DAL_MySQL oRecord = new USERS_DAL_MySQL();
                oRecord.GetLoginUserInfo(username, ref _LAST_LOGIN_SUCC, ref _LAST_LOGIN_FAIL);
            }
        }

        /// <summary>
        /// Sends the current PASSWORD and MODIFY_BY for _USERNAME, so set them first. For a
        /// database other than Oracle or MySql nothing is done and an empty string is returned.
        /// </summary>
        public string ResetUserPassword()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL oRecord = new USERS_DAL();
                return oRecord.ResetPassword(_USERNAME, _PASSWORD, _MODIFY_BY);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_DAL_MySQL oRecord = new USERS_DAL_MySQL();
                return oRecord.ResetPassword(_USERNAME, _PASSWORD, _MODIFY_BY);
            }
            else
                return "";
        }


        /// <summary>
        /// Method that update the USERS record
        /// -- User should initilaize properities before call this method 
        /// </summary>
        public string UpdateUsers()
        {
            // Oracle and MySql receive neither _CRG_COM_ID nor _DEFAULT_LANGUAGE. They do receive
            // the reset flag, login user, modify audit, type, portal and default page values, and
            // their returned message is passed back.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL oRecord = new USERS_DAL();
                return oRecord.Update(_USERNAME, _NAME, _NAME2, _SHORT_NAME, _EFFECTIVE_DATE, _EXPIRY_DATE, _STATUS, _STATUS_DATE,
                _IP_ADDRESS, _PASSWORD, _PATH, _DEFAULT_IP_ADDRESS, _EMAIL, _FAILED_LOGIN_ATTEMPTS, _BIRTH_DATE, _PICTURE,
                _UI_THEME, _DESCRIPTION, _CRG_BRN_ID, _MOBILE, _ResetPassword, _LOGIN_USER, _CHANNEL, _PROF_ID, _IS_EXTERNAL_USER, _CREDIT_USER_LIMIT, _DEBIT_USER_LIMIT, _SIGNATURE, _MODIFY_BY, _MODIFICATION_DATE,
                _USER_TYPE, _IS_PORTAL, _DEFAULT_PAGE_SMU_ID, _DEFAULT_PAGE_APP_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_DAL_MySQL oRecord = new USERS_DAL_MySQL();
                return oRecord.Update(_USERNAME, _NAME, _NAME2, _SHORT_NAME, _EFFECTIVE_DATE, _EXPIRY_DATE, _STATUS, _STATUS_DATE,
                _IP_ADDRESS, _PASSWORD, _PATH, _DEFAULT_IP_ADDRESS, _EMAIL, _FAILED_LOGIN_ATTEMPTS, _BIRTH_DATE, _PICTURE,
                _UI_THEME, _DESCRIPTION, _CRG_BRN_ID, _MOBILE, _ResetPassword, _LOGIN_USER, _CHANNEL, _PROF_ID, _IS_EXTERNAL_USER, _CREDIT_USER_LIMIT, _DEBIT_USER_LIMIT, _SIGNATURE, _MODIFY_BY, _MODIFICATION_DATE,
                _USER_TYPE, _IS_PORTAL, _DEFAULT_PAGE_SMU_ID, _DEFAULT_PAGE_APP_ID);
            }
            else
            {
                // The SQL Server branch sends company and language instead. Its result is not
                // returned, so the method yields an empty string on this path.
                USERS_DAL_SQL oRecord = new USERS_DAL_SQL();
                oRecord.Update(_USERNAME, _NAME, _NAME2, _SHORT_NAME, _EFFECTIVE_DATE, _EXPIRY_DATE, _STATUS, _STATUS_DATE,
                     _IP_ADDRESS, _PASSWORD, _PATH, _DEFAULT_IP_ADDRESS, _CRG_COM_ID, _EMAIL, _FAILED_LOGIN_ATTEMPTS, _BIRTH_DATE, _PICTURE,
                     _UI_THEME, _DEFAULT_LANGUAGE, _DESCRIPTION, _CRG_BRN_ID, _MOBILE);
            }

            return "";
        }

        /// <summary>
        /// Full password login for a chosen company and branch. It returns false at the first
        /// failed step, with a message code in sErorrMessageCode. The order is existence, status,
        /// password, effective date, expiry, work time, group, then branch. Only password, group
        /// and branch failures add a failed attempt, and success resets the count.
        /// </summary>
        public bool IsUserAutorizedUser(string sUserName, string sPassword, int nCompanyID, int nBranchID, ref string sErorrMessageCode, bool IsOutWorkHour)
        {
            // Loads a separate user object by the typed name; all later checks read that object.
            USERS oUser = MiberaSecurityIntegration.UsersInfo.GetUserInfo(sUserName);
            // A null NAME is treated as no such user. The code returned is the same one a wrong
            // password gets, so the caller cannot tell the two cases apart.
            if (oUser.NAME == null)
            {
                sErorrMessageCode = "ErrMsgIncorrectLogin";
                return false;
            }

            // Inactive stops at once. Locked stops only while LOCKED_UNTIL is still ahead. Any
            // other status goes on to the password step.
            switch ((UtilitiesBLL.UserStatus)oUser.STATUS)
            {
                case UtilitiesBLL.UserStatus.Inactive:
                    sErorrMessageCode = "ErrMsgUserInactive";
                    return false;

                case UtilitiesBLL.UserStatus.Locked:
                    // DateTime.CompareTo gives 1 when LOCKED_UNTIL is later than now. Once that
                    // time has passed, checking continues even though the stored status is still
                    // Locked.
                    if (oUser.LOCKED_UNTIL.Value.CompareTo(DateTime.Now) == 1)
                    {
                        sErorrMessageCode = "ErrMsgUserLocked";
                        return false;
                    }
                    break;
            }

            // The typed password is encrypted and compared with the stored value. A mismatch
            // counts as a failed attempt, which may lock the account.
            if (oUser.PASSWORD != CRYPTO.Encrypt(sPassword))
            {
                sErorrMessageCode = "ErrMsgIncorrectLogin";
                ProcessFailedLoginAttempts(false, oUser, nCompanyID, sUserName);
                return false;
            }

            // Compares whole days: an account effective tomorrow is refused today, and one
            // effective today passes.
            if (oUser.EFFECTIVE_DATE.Date > DateTime.Today.Date)
            {
                sErorrMessageCode = "ErrMsgUserNotEffective";
                return false;
            }

            // Expiry is inclusive: if EXPIRY_DATE is day D, a login on day D is already refused.
            // Neither the effective-date nor the expiry refusal adds a failed attempt.
            if (DateTime.Now.Date >= oUser.EXPIRY_DATE.Date)
            {
                if (oUser.DO_SYTEM_TOUR == 1)
                {
                    sErorrMessageCode = "ErrMsgChangePasswordFirstLogin";
                }
                else
                {
                    sErorrMessageCode = "ErrMsgUserPasswordExpired";
                }
                return false;
            }

            // The flag starts true, so a user whose work-time collection is empty is not limited
            // by time.
            bool bIsValidTime = true;
            bool IsProcessUnderTheSysName = false;
            USERS_WORK_TIME_COLLECTION oCol = new USERS_WORK_TIME_COLLECTION(oUser.USERNAME, nCompanyID);
            OUTSIDE_WORKING_HOURS_LOG oOutsideWorkingHoursLog = new OUTSIDE_WORKING_HOURS_LOG();
            // Each pass asks USERS_WORK_TIME to check the user and company. The first valid result
            // ends the loop; if none is valid, the flag ends false.
            foreach (USERS_WORK_TIME oDayInCol in oCol)
            {
                USERS_WORK_TIME oDay = new USERS_WORK_TIME();
                oDay.CHECK_TIME_VALIDITY(sUserName, nCompanyID);

                if (oDay.IS_VALIDATE == true)
                {
                    bIsValidTime = true;
                    break;
                }
                else
                {
                    bIsValidTime = false;
                }
            }

            // A refusal for time does not count as a failed attempt.
            if (!bIsValidTime)
            {
                sErorrMessageCode = "ErrMsgUserNotAuthorizedTime";
                return false;
            }

            // Cleared here so a successful login returns an empty code; the failures below
            // overwrite it.
            sErorrMessageCode = string.Empty;

            #region Verify if user belongs to a user group within same company and has access to the selected branch
            bool bIsUserBelongsToUserGroup = false;
            // Groups are read for the user's own company. Each group's company is then compared
            // with the company chosen at login.
            USERS_GROUPS_Collection oColGroup = MiberaSecurityIntegration.ApplicationBuilder.getGroupsByUsername(oUser.USERNAME, oUser.CRG_COM_ID);

            Organizations.BLL.COMPANIES oCompany = MiberaSecurityIntegration.Companies.GetCompany(nCompanyID, null);

            foreach (USERS_GROUPS oCol_Group in oColGroup)
            {
                if (oCol_Group.Groups.Companies.ID == oCompany.ID)
                {
                    bIsUserBelongsToUserGroup = true;
                    break;
                }
            }

            // With no groups at all, the user gets a distinct code and no failed attempt. With
            // groups only in other companies, the result is reported as a wrong login and counted.
            if (!bIsUserBelongsToUserGroup)
            {
                if (oColGroup.Count <= 0)
                {
                    sErorrMessageCode = "ErrMsgUserNotBelongsToAnyGroup";
                }
                else
                {
                    sErorrMessageCode = "ErrMsgIncorrectLogin";
                    ProcessFailedLoginAttempts(false, oUser, nCompanyID, sUserName);
                }

                return false;
            }
            #endregion

            // Reads the branches the user may use in the chosen company. The login branch must
            // equal the CRG_BRN_ID of one row in the first table.
            USERS_BRANCHES_Collection oUserBranches = new USERS_BRANCHES_Collection(false, nCompanyID);
            DataSet dsRecords = new DataSet();
            dsRecords = oUserBranches.GetAuthorizedBranchesBYSearch(oCompany.ID, oUser.USERNAME);

            bool bIsUserBelongsToBranch = false;
            int nCurrentBranchID = Convert.ToInt32(nBranchID);
            for (int i = 0; i < dsRecords.Tables[0].Rows.Count; i++)
            {
                // Each row's CRG_BRN_ID is converted to int before comparing, so that column must
                // hold a numeric value.
                if (Convert.ToInt32(dsRecords.Tables[0].Rows[i]["CRG_BRN_ID"]) == nCurrentBranchID)
                {
                    bIsUserBelongsToBranch = true;
                    break;
                }
            }

            // A branch the user cannot use counts as a failed attempt, just like a wrong password.
            if (!bIsUserBelongsToBranch)
            {
                sErorrMessageCode = "ErrMsgIncorrectLogin";
                ProcessFailedLoginAttempts(false, oUser, nCompanyID, sUserName);
                return false;
            }

            // Reached only after every check passes; writes a failed count of zero.
            ProcessFailedLoginAttempts(true, oUser, nCompanyID, sUserName);


            if (IsProcessUnderTheSysName)
                oOutsideWorkingHoursLog.Insert(sUserName, System.DateTime.Now, sUserName);



            return true;
        }

        /// <summary>
        /// Shorter password check with no company, branch, work-time or group step: only existence,
        /// status, password, effective date and expiry. Failed passwords count against the user's
        /// own company, and success does not reset the count.
        /// </summary>
        public bool IsUserAutorizedUser(string sUserName, string sPassword, ref string sErorrMessageCode)
        {

            USERS oUser = MiberaSecurityIntegration.UsersInfo.GetUserInfo(sUserName);
            if (oUser.NAME == null)
            {
                sErorrMessageCode = "ErrMsgIncorrectLogin";
                return false;
            }

            switch ((UtilitiesBLL.UserStatus)oUser.STATUS)
            {
                case UtilitiesBLL.UserStatus.Inactive:
                    sErorrMessageCode = "ErrMsgUserInactive";
                    return false;

                case UtilitiesBLL.UserStatus.Locked:
                    if (oUser.LOCKED_UNTIL.Value.CompareTo(DateTime.Now) == 1)
                    {
                        sErorrMessageCode = "ErrMsgUserLocked";
                        return false;
                    }
                    else
                        UpdateUserFailedLogin(oUser.USERNAME, 0, sUserName);
                    break;
            }

            if (oUser.PASSWORD != CRYPTO.Encrypt(sPassword))
            {
                sErorrMessageCode = "ErrMsgIncorrectLogin";
                // No company is given, so the stored CRG_COM_ID picks the company whose attempt
                // limit decides a lock.
                ProcessFailedLoginAttempts(false, oUser, oUser.CRG_COM_ID, sUserName);
                return false;
            }

            if (oUser.EFFECTIVE_DATE.Date > DateTime.Today.Date)
            {
                sErorrMessageCode = "ErrMsgUserNotEffective";
                return false;
            }

            if (DateTime.Now.Date >= oUser.EXPIRY_DATE.Date)
            {
                if (oUser.DO_SYTEM_TOUR == 1)
                {
                    sErorrMessageCode = "ErrMsgChangePasswordFirstLogin";
                }
                else
                {
                    sErorrMessageCode = "ErrMsgUserPasswordExpired";
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Login check that validates the password with ADSync instead of the stored encrypted
        /// value. Unlike the password overloads, Locked refuses whatever LOCKED_UNTIL says. There
        /// is no work-time step and no first-login message.
        /// </summary>
        public bool IsAutorizedUsersAD(string sUserName, string sPassword, int nCompanyID, int nBranchID, ref string sErorrMessageCode)
        {
            USERS oUser = MiberaSecurityIntegration.UsersInfo.GetUserInfo(sUserName);
            if (oUser.NAME == null)
            {
                sErorrMessageCode = "ErrMsgIncorrectLogin";
                return false;
            }

            switch ((UtilitiesBLL.UserStatus)oUser.STATUS)
            {
                case UtilitiesBLL.UserStatus.Inactive:
                    sErorrMessageCode = "ErrMsgUserInactive";
                    return false;

                case UtilitiesBLL.UserStatus.Locked:
                    sErorrMessageCode = "ErrMsgUserLocked";
                    return false;
                default:

                    // The typed credentials go to ADSync.IsUserValid. A refusal counts as a failed
                    // attempt for the chosen company.
                    if (!ADSync.IsUserValid(sUserName, sPassword))
                    {
                        sErorrMessageCode = "ErrMsgIncorrectLogin";
                        ProcessFailedLoginAttempts(false, oUser, nCompanyID, sUserName);
                        return false;
                    }

                    if (oUser.EFFECTIVE_DATE.Date > DateTime.Today)
                    {
                        sErorrMessageCode = "ErrMsgUserNotEffective";
                        return false;
                    }

                    // EXPIRY_DATE, time part included, is compared with midnight today. So a login
                    // on the expiry day still passes, unlike the inclusive day check in the
                    // password overloads.
                    if (!(oUser.EXPIRY_DATE >= DateTime.Today))
                    {
                        sErorrMessageCode = "ErrMsgUserPasswordExpired";
                        return false;
                    }

                    #region Verify if user belongs to a user group within same company and has access to the selected branch
                    bool bIsUserBelongsToUserGroup = false;

                    USERS_GROUPS_Collection oColGroup = MiberaSecurityIntegration.ApplicationBuilder.getGroupsByUsername(oUser.USERNAME, oUser.CRG_COM_ID);
                    Organizations.BLL.COMPANIES oCompany = MiberaSecurityIntegration.Companies.GetCompany(nCompanyID, oUser.USERNAME);

                    foreach (USERS_GROUPS oCol_Group in oColGroup)
                    {
                        if (oCol_Group.Groups.Companies.ID == oCompany.ID)
                        {
                            bIsUserBelongsToUserGroup = true;
                            break;
                        }
                    }

                    // Only statuses other than Inactive and Locked reach this point. A user with
                    // no group in the chosen company is refused as a wrong login and counted, with
                    // no separate code for having no groups.
                    if (!bIsUserBelongsToUserGroup && oUser.STATUS != (int)UtilitiesBLL.UserStatus.Locked)
                    {
                        sErorrMessageCode = "ErrMsgIncorrectLogin";
                        ProcessFailedLoginAttempts(false, oUser, nCompanyID, sUserName);
                        return false;
                    }
                    #endregion

                    USERS_BRANCHES_Collection oUserBranches = new USERS_BRANCHES_Collection(false, nCompanyID);
                    DataSet dsRecords = new DataSet();
                    dsRecords = oUserBranches.GetAuthorizedBranchesBYSearch(oCompany.ID, oUser.USERNAME);

                    bool bIsUserBelongsToBranch = false;
                    int nCurrentBranchID = Convert.ToInt32(nBranchID);
                    for (int i = 0; i < dsRecords.Tables[0].Rows.Count; i++)
                    {
                        if (Convert.ToInt32(dsRecords.Tables[0].Rows[i]["CRG_BRN_ID"]) == nCurrentBranchID)
                        {
                            bIsUserBelongsToBranch = true;
                            break;
                        }
                    }

                    if (!bIsUserBelongsToBranch)
                    {
                        sErorrMessageCode = "ErrMsgIncorrectLogin";
                        ProcessFailedLoginAttempts(false, oUser, nCompanyID, sUserName);
                        return false;
                    }

                    // Every check passed, so the failed count is written back as zero.
                    ProcessFailedLoginAttempts(true, oUser, nCompanyID, sUserName);

                    return true;


            }
        }

        /// <summary>
        /// Same steps as IsAutorizedUsersAD without any password check. None of its refusals
        /// touches the failed-attempt count, and success does not reset it.
        /// </summary>
        public bool IsAutorizedUserAD(string sUserName, int nCompanyID, int nBranchID, ref string sErorrMessageCode)
        {
            USERS oUser = MiberaSecurityIntegration.UsersInfo.GetUserInfo(sUserName);
            if (oUser.NAME == null)
            {
                sErorrMessageCode = "ErrMsgIncorrectLogin";
                return false;
            }

            switch ((UtilitiesBLL.UserStatus)oUser.STATUS)
            {
                case UtilitiesBLL.UserStatus.Inactive:
                    sErorrMessageCode = "ErrMsgUserInactive";
                    return false;

                case UtilitiesBLL.UserStatus.Locked:
                    sErorrMessageCode = "ErrMsgUserLocked";
                    return false;
                default:

                    if (oUser.EFFECTIVE_DATE.Date > DateTime.Today)
                    {
                        sErorrMessageCode = "ErrMsgUserNotEffective";
                        return false;
                    }

                    if (!(oUser.EXPIRY_DATE >= DateTime.Today))
                    {
                        sErorrMessageCode = "ErrMsgUserPasswordExpired";
                        return false;
                    }

                    #region Verify if user belongs to a user group within same company and has access to the selected branch
                    bool bIsUserBelongsToUserGroup = false;

                    USERS_GROUPS_Collection oColGroup = MiberaSecurityIntegration.ApplicationBuilder.getGroupsByUsername(oUser.USERNAME, oUser.CRG_COM_ID);
                    Organizations.BLL.COMPANIES oCompany = MiberaSecurityIntegration.Companies.GetCompany(nCompanyID, oUser.USERNAME);

                    foreach (USERS_GROUPS oCol_Group in oColGroup)
                    {
                        if (oCol_Group.Groups.Companies.ID == oCompany.ID)
                        {
                            bIsUserBelongsToUserGroup = true;
                            break;
                        }
                    }

                    // Only statuses other than Inactive and Locked reach this point, so this is a
                    // pure group-membership check.
                    if (!bIsUserBelongsToUserGroup && oUser.STATUS != (int)UtilitiesBLL.UserStatus.Locked)
                    {
                        sErorrMessageCode = "ErrMsgIncorrectLogin";
                        return false;
                    }
                    #endregion

                    USERS_BRANCHES_Collection oUserBranches = new USERS_BRANCHES_Collection(false, nCompanyID);
                    DataSet dsRecords = new DataSet();
                    dsRecords = oUserBranches.GetAuthorizedBranchesBYSearch(oCompany.ID, oUser.USERNAME);

                    bool bIsUserBelongsToBranch = false;
                    int nCurrentBranchID = Convert.ToInt32(nBranchID);
                    for (int i = 0; i < dsRecords.Tables[0].Rows.Count; i++)
                    {
                        if (Convert.ToInt32(dsRecords.Tables[0].Rows[i]["CRG_BRN_ID"]) == nCurrentBranchID)
                        {
                            bIsUserBelongsToBranch = true;
                            break;
                        }
                    }

                    if (!bIsUserBelongsToBranch)
                    {
                        sErorrMessageCode = "ErrMsgIncorrectLogin";
                        return false;
                    }

                    return true;


            }
        }

        /// <summary>
        /// Method that  Update USERS Password 
        /// </summary>
        public string ChangeUserPassword(string Username, string password, DateTime ExpiryDate, int companyID, DateTime modification_Date, string ModifyBy)
        {
            // The data layer takes the expiry date before the password, the reverse of this
            // method's parameters. For a database other than Oracle or MySql nothing is changed
            // and an empty string comes back.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL oRecord = new USERS_DAL();
                return oRecord.ChangePassword(Username, ExpiryDate, password, companyID, modification_Date, ModifyBy);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_DAL_MySQL oRecord = new USERS_DAL_MySQL();
                return oRecord.ChangePassword(Username, ExpiryDate, password, companyID, modification_Date, ModifyBy);
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Writes an absolute count, not an increment; callers work out the new value. The SQL
        /// Server layer does not receive the acting user.
        /// </summary>
        public void UpdateUserFailedLogin(string Username, int NewFailedLoginAttempts, string LogedinUser)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL oRecord = new USERS_DAL();
                oRecord.UpdateUserFailedLoginAttempts(Username, NewFailedLoginAttempts, LogedinUser);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_DAL_MySQL oRecord = new USERS_DAL_MySQL();
                oRecord.UpdateUserFailedLoginAttempts(Username, NewFailedLoginAttempts, LogedinUser);
            }
            else
            {
                USERS_DAL_SQL oRecord = new USERS_DAL_SQL();
                oRecord.UpdateUserFailedLoginAttempts(Username, NewFailedLoginAttempts);
            }
        }

        /// <summary>
        /// There is no SQL Server branch, so on that database this call does nothing.
        /// </summary>
        public void ResetFailedLoginAttempts(string Username)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL oRecord = new USERS_DAL();
                oRecord.ResetFailedLoginAttempts(Username);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_DAL_MySQL oRecord = new USERS_DAL_MySQL();
                oRecord.ResetFailedLoginAttempts(Username);
            }
        }

        /// <summary>
        /// Only Oracle and MySql are handled; any other type leaves the flag that drives the
        /// first-login message unchanged.
        /// </summary>
        public void ResetDoSystemTour(string Username)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL oRecord = new USERS_DAL();
                oRecord.ResetDoSystemTour(Username);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_DAL_MySQL oRecord = new USERS_DAL_MySQL();
                oRecord.ResetDoSystemTour(Username);
            }
        }

        /// <summary>
        /// NewStatus is the int value of UtilitiesBLL.UserStatus. ProcessFailedLoginAttempts uses
        /// this method to set Locked with the current time.
        /// </summary>
        public void UpdateStatusForUser(string Username, int NewStatus, DateTime NewStatusDate, string LogedinUser)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL oRecord = new USERS_DAL();
                oRecord.UpdateUserStatus(Username, NewStatus, NewStatusDate, LogedinUser);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_DAL_MySQL oRecord = new USERS_DAL_MySQL();
                oRecord.UpdateUserStatus(Username, NewStatus, NewStatusDate, LogedinUser);
            }
            else
            {
                USERS_DAL_SQL oRecord = new USERS_DAL_SQL();
                oRecord.UpdateUserStatus(Username, NewStatus, NewStatusDate);
            }
        }
		/// <summary>
		/// Method that  Update ExpityDate for user
        /// </summary>
		public void UpdateExpiryDatePeriod(string Username, DateTime NewExpiryDate, string LogedinUserName)
        {
            // Sets the date the login checks treat as password expiry. The SQL Server layer does
            // not get the acting user's name.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL oRecord = new USERS_DAL();
                oRecord.UpdateExpiryDate(Username, NewExpiryDate, LogedinUserName);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_DAL_MySQL oRecord = new USERS_DAL_MySQL();
                oRecord.UpdateExpiryDate(Username, NewExpiryDate, LogedinUserName);
            }
            else
            {
                USERS_DAL_SQL oRecord = new USERS_DAL_SQL();
                oRecord.UpdateExpiryDate(Username, NewExpiryDate);
            }
        }
        /// <summary>
        /// Method to Process failed login attempts
        /// </summary>
        /// <returns></returns>
        private void ProcessFailedLoginAttempts(bool isSuccessfulLogin, USERS oUser, int CompanyID, string LogedinUser)
        {
            //Update Failed Login Attempts Of the user
            int NewFailedLoginAttempts = 0;

            // A success writes zero. A failure re-reads the stored count by LogedinUser and adds
            // one, so the value written is one above what the database held, not above the count
            // on the oUser passed in.
            if (isSuccessfulLogin)
            {
                NewFailedLoginAttempts = 0;
            }
            else
            {
                // Example: a stored count of 2 gives 3.
                NewFailedLoginAttempts = MiberaSecurityIntegration.UsersInfo.GetUserInfo(LogedinUser).FAILED_LOGIN_ATTEMPTS + 1;
            }

            // Stored under oUser.USERNAME; every caller in this class fetched oUser by the same
            // name it passes as LogedinUser.
            UpdateUserFailedLogin(oUser.USERNAME, NewFailedLoginAttempts, LogedinUser);

            // The company's PASSWORD_LOGIN_ATTEMPTS sets the limit. CompanyID is the login
            // company, or the user's own company in the two-argument overload.
            Organizations.BLL.COMPANIES oCompany = MiberaSecurityIntegration.Companies.GetCompany(CompanyID, oUser.USERNAME);
            // A limit of zero or less turns locking off entirely, whatever the count reaches.
            if (oCompany.PASSWORD_LOGIN_ATTEMPTS > 0)
            {
                // The test is strictly greater. With a limit of 3, the third failure writes 3 and
                // does not lock; the fourth writes 4 and locks.
                if (NewFailedLoginAttempts > oCompany.PASSWORD_LOGIN_ATTEMPTS)
                {
                    // Passes only the status and a status date of now; LOCKED_UNTIL is not part of
                    // this call.
                    UpdateStatusForUser(oUser.USERNAME, (int)UtilitiesBLL.UserStatus.Locked, DateTime.Now, oUser.USERNAME);
                }
            }
        }

        /// <summary>
        /// Checks a candidate password against the chosen company's minimums in this order: length,
        /// upper case, lower case, digits, special characters. The first rule not met sets a
        /// readable message, not a resource code like the login methods use, and returns false. A
        /// rule is skipped when its company minimum is zero or less.
        /// </summary>
        public bool CheckPasswordStrength(string Password, int CompanyID, out string ErrorMessageCode)
        {
            ErrorMessageCode = string.Empty;

            Organizations.BLL.COMPANIES oCompany = MiberaSecurityIntegration.Companies.GetCompany(CompanyID, null);

            #region Perform Basic Validation
            // Null or empty is refused before any company rule, even when the company sets no
            // minimum length. The message carries no number.
            if (string.IsNullOrEmpty(Password))
            {
                ErrorMessageCode = "Password Length should be greater than or equal to";
                return false;
            }
            #endregion

            #region Check Password Stregnth
            if (oCompany.PASSWORD_MIN_LENGHT > 0)
            {
                if (Password.Length < oCompany.PASSWORD_MIN_LENGHT)
                {
                    ErrorMessageCode = "Min Length must be greater than or equal to " + oCompany.PASSWORD_MIN_LENGHT + " ";
                    return false;
                }
            }

            if (oCompany.PASSWORD_MIN_UPPER > 0)
            {
                // Counts ASCII capitals only. With a minimum of 2, "Abc12!" has one capital and
                // fails.
                if (System.Text.RegularExpressions.Regex.Matches(Password, "[A-Z]").Count < oCompany.PASSWORD_MIN_UPPER)
                {
                    ErrorMessageCode = "Upper Case characters must be greater than or equal to  " + oCompany.PASSWORD_MIN_UPPER + " ";
                    return false;
                }
            }

            if (oCompany.PASSWORD_MIN_LOWER > 0)
            {
                // Counts ASCII lower-case letters only; accented letters do not count here.
                if (System.Text.RegularExpressions.Regex.Matches(Password, "[a-z]").Count < oCompany.PASSWORD_MIN_LOWER)
                {
                    ErrorMessageCode = "Lower Case Character must be greater than or equal to  " + oCompany.PASSWORD_MIN_LOWER + " ";
                    return false;

                }
            }

            if (oCompany.PASSWORD_MIN_DIGITS > 0)
            {
                // In .NET regular expressions \d matches any Unicode decimal digit, not only 0 to
                // 9.
                if (System.Text.RegularExpressions.Regex.Matches(Password, @"\d").Count < oCompany.PASSWORD_MIN_DIGITS)
                {
                    ErrorMessageCode = "Digits number must be greater than or equal to " + oCompany.PASSWORD_MIN_DIGITS + " ";
                    return false;
                }
            }

            if (oCompany.PASSWORD_MIN_SPECIAL > 0)
            {
                // Anything that is not an ASCII letter or digit counts as special, spaces and
                // accented letters included. "Abc12!" has exactly one.
                if (System.Text.RegularExpressions.Regex.Matches(Password, "[^a-zA-Z\\d]").Count < oCompany.PASSWORD_MIN_SPECIAL)
                {
                    ErrorMessageCode = "Special Character must be greater than or equal to " + oCompany.PASSWORD_MIN_SPECIAL + " ";
                    return false;
                }
            }
            #endregion

            return true;
        }

        /// <summary>
        /// Passes straight to the data layer for the current database; this is one of the few
        /// methods with a working SQL Server branch.
        /// </summary>
        public bool HasReportUserAccess(string USERNAME, string ReportCode, int CompanyID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL oRecord = new USERS_DAL();
                return oRecord.HasReportAccess(USERNAME, ReportCode, CompanyID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_DAL_MySQL oRecord = new USERS_DAL_MySQL();
                return oRecord.HasReportAccess(USERNAME, ReportCode, CompanyID);
            }
            else
            {
                USERS_DAL_SQL oDAL = new USERS_DAL_SQL();
                return oDAL.HasReportAccess(USERNAME, ReportCode, CompanyID);
            }
        }


        #region USER CREATION & CHANGE PASSWORD
        /// <summary>
        /// Method to send user creation email or Reset Password email
        /// </summary>
        /// <returns></returns>
        public void SendEmailToUser(bool IsNewPassword, string Name, string UserEmail, string UserName, string Password, string EmailsPath)
        {
            // Nothing is read or sent when no address is given.
            if (!string.IsNullOrEmpty(UserEmail))
            {
                string EmailTemplate = string.Empty;
                string subject = string.Empty;

                if (IsNewPassword)
                {
                    // EmailsPath is joined by plain concatenation, so it must end with a path
                    // separator. ReadAllText throws if the template file is missing.
                    EmailTemplate = System.IO.File.ReadAllText(EmailsPath + "UserCreation.htm");
                    // Each Replace swaps every occurrence of its ||marker|| in the template for
                    // the given text.
                    EmailTemplate = EmailTemplate.Replace("||USER_NAME||", UserName);
                    EmailTemplate = EmailTemplate.Replace("||NAME||", Name);
                    EmailTemplate = EmailTemplate.Replace("||PASSWORD||", Password);
                    subject = "User Creation";

                }
                else
                {
                    // The change-password template gets only name and password; no user-name
                    // marker is filled.
                    EmailTemplate = System.IO.File.ReadAllText(EmailsPath + "ChangeUserPassword.htm");
                    EmailTemplate = EmailTemplate.Replace("||NAME||", Name);
                    EmailTemplate = EmailTemplate.Replace("||PASSWORD||", Password);
                    subject = "Change User Password";
                }

                SmtpClient smtpClient = new SmtpClient();
                MailMessage mailMessage = new MailMessage();

                mailMessage.To.Add(UserEmail);                
                mailMessage.Subject = subject;
                mailMessage.BodyEncoding = System.Text.Encoding.UTF8;
                mailMessage.Body = EmailTemplate;
                mailMessage.IsBodyHtml = true;

                // When stored settings exist, the sender is the FORGOT_EMAIL_SENDER of the user's
                // company, found by loading the user by name. Host, port, SSL, priority and
                // credentials all come from those settings.
                if (EmailSettings.getEmailSettings().HasValue)
                {

                    USERS oUser = new USERS();
                    oUser.GetUserInfo(UserName);

                    Organizations.BLL.COMPANIES oCompany = MiberaSecurityIntegration.Companies.GetCompany(oUser.CRG_COM_ID, UserName);

                    mailMessage.From = new System.Net.Mail.MailAddress(oCompany.FORGOT_EMAIL_SENDER);
                    // The priority string must be a MailPriority name such as Normal or High, or
                    // Enum.Parse throws.
                    mailMessage.Priority = (MailPriority)Enum.Parse(typeof(System.Net.Mail.MailPriority), EmailSettings.getEmailSettings().Priority);
                    smtpClient.Port = EmailSettings.getEmailSettings().Port;
                    smtpClient.Host = EmailSettings.getEmailSettings().Host;
                    smtpClient.EnableSsl = EmailSettings.getEmailSettings().EnableSsl;
                    string UserSmtp = EmailSettings.getEmailSettings().Username;
                    string PassSmtp = EmailSettings.getEmailSettings().Password;


                    smtpClient.Credentials = new System.Net.NetworkCredential(UserSmtp, PassSmtp);

                    // A send failure is caught here and not passed on, so the caller sees no
                    // error.
                    try { smtpClient.Send(mailMessage); }
                    catch (Exception ex) { string msg = ex.Message; }
                }
                else
                {
                    // Without stored settings, host, port and sender stay as the parameterless
                    // SmtpClient and MailMessage take them from application configuration. SSL is
                    // switched on only for ports 587 and 465, and priority is fixed at High.
                    smtpClient.EnableSsl = smtpClient.Port == 587 || smtpClient.Port == 465;
                    mailMessage.Priority = System.Net.Mail.MailPriority.High;

                    try { smtpClient.Send(mailMessage); }
                    catch (Exception ex) { string msg = ex.Message; }
                }
            }
        }

        /// <summary>
        /// Method to  Change User Status v
        /// </summary>
        /// <param name="Username"></param>
        /// <param name="UserEmail"></param>
        public void SendEmailToUser(string Username,string UserEmail, string UserStatus , string EmailsPath)
        {
            
            // The template is read before the address check, so the file must exist even when
            // UserEmail is empty.
            string EmailTemplate = System.IO.File.ReadAllText(EmailsPath + "ChangeUserStatus.htm");
            // Here the ||NAME|| marker receives the login name passed as Username, not a display
            // name.
            EmailTemplate = EmailTemplate.Replace("||NAME||", Username);
            EmailTemplate = EmailTemplate.Replace("||USER_STATUS||", UserStatus);

            SmtpClient smtpClient = null;
            MailMessage mailMessage = null;

            if (!string.IsNullOrEmpty(UserEmail))
            {
                smtpClient = new SmtpClient();
                mailMessage = new MailMessage();
                mailMessage.To.Add(UserEmail);
                mailMessage.Subject = "Change User Status";
                mailMessage.BodyEncoding = System.Text.Encoding.UTF8;
                mailMessage.Body = EmailTemplate;
                mailMessage.IsBodyHtml = true;


                // Follows the same settings rule as the other overload; the sender comes from the
                // company of the user named by Username.
                if (EmailSettings.getEmailSettings().HasValue)
                {
                    USERS oUser = new USERS();
                    oUser.GetUserInfo(Username);

                    Organizations.BLL.COMPANIES oCompany = MiberaSecurityIntegration.Companies.GetCompany(oUser.CRG_COM_ID, Username);

                    mailMessage.From = new System.Net.Mail.MailAddress(oCompany.FORGOT_EMAIL_SENDER);
                    mailMessage.Priority = (MailPriority)Enum.Parse(typeof(System.Net.Mail.MailPriority), EmailSettings.getEmailSettings().Priority);
                    smtpClient.Port = EmailSettings.getEmailSettings().Port;
                    smtpClient.Host = EmailSettings.getEmailSettings().Host;
                    smtpClient.EnableSsl = EmailSettings.getEmailSettings().EnableSsl;
                    string UserSmtp = EmailSettings.getEmailSettings().Username;
                    string PassSmtp = EmailSettings.getEmailSettings().Password;

                    smtpClient.Credentials = new System.Net.NetworkCredential(UserSmtp, PassSmtp);
                    try { smtpClient.Send(mailMessage); }
                    catch (Exception ex) { string msg = ex.Message; }
                }
                else
                {
                    smtpClient.EnableSsl = smtpClient.Port == 587 || smtpClient.Port == 465;
                    mailMessage.Priority = System.Net.Mail.MailPriority.High;
                    mailMessage.IsBodyHtml = true;

                    try { smtpClient.Send(mailMessage); }
                    catch { }
                }
            }
            
        }
        #endregion USER CREATION & CHANGE PASSWORD

        /// <summary>
        /// Methos to change the label of certian user 
        /// </summary>
        /// <param name="P_USERNAME"></param>
        /// <returns></returns>
        public bool ChangeLabel(string P_USERNAME, int COM_ID)
        {
            // Returns the data layer's CanChangeLabel answer. On other database types it logs the
            // text False and returns false.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL oRecord = new USERS_DAL();
                return oRecord.CanChangeLabel(P_USERNAME, COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_DAL_MySQL oRecord = new USERS_DAL_MySQL();
                return oRecord.CanChangeLabel(P_USERNAME, COM_ID);
            }
            OBRITIX.Framework.Common.LogLibrary.WriteErrorLog("False");
            return false;
        }

        /// <summary>
        /// Methos to check if certian user is a company admin 
        /// </summary>
        /// <param name="P_USERNAME"></param>
        /// <returns></returns>
        public static bool IsUserCompanyAdmin(string P_USERNAME)
        {
            // Static, so no instance is needed. On database types other than Oracle or MySql it
            // logs the text False and reports false.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL oRecord = new USERS_DAL();
                return oRecord.IsUserCompanyAdmin(P_USERNAME);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_DAL_MySQL oRecord = new USERS_DAL_MySQL();
                return oRecord.IsUserCompanyAdmin(P_USERNAME);
            }
            OBRITIX.Framework.Common.LogLibrary.WriteErrorLog("False");
            return false;
        }

        /// <summary>
        /// Methos to check if user exsist for forgot password 
        /// </summary>
        /// <param name="Email"></param>
     
        /// <returns>if email exsit Return account inActive , Not exsit return account not exist </returns>
        public static bool CheckUserByEmail(string Email, ref bool EmailExsist)
        {
            // The data layer sets EmailExsist through ref alongside the returned flag. On a
            // database type other than Oracle or MySql, the method returns false and leaves
            // EmailExsist as passed.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL oRecord = new USERS_DAL();
                return oRecord.EmailExist(Email, ref  EmailExsist);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_DAL_MySQL oRecord = new USERS_DAL_MySQL();
                return oRecord.EmailExist(Email, ref EmailExsist);
            }
            return false;
        }



        #endregion Methods
    }
}
