/*
 * Holds one profile record and moves it between memory and the database. Fields are filled either
 * by constructors that take values directly or by Load, LoadDetails and LoadProfileDetails, which
 * pass the fields by ref so the data-access class writes straight into them. INSERT, Update,
 * INSERT_PROFILE_DETAILS and Update_PROFILE_DETAILS send the current field values back, so the
 * properties they use must be set before calling them. Each database method uses PROFILE_DAL when
 * UtilitiesBLL.CurrentDBType is Oracle and PROFILE_DAL_MySQL for any other value.
 */
namespace CoreComponents.Securities.BLL
{
    using CoreComponents.Securities.DAL;
    using global::Securities.DAL.DataBase;
    using System;
    using JalvoTro.BLL;
    public class PROFILES
    {
        // Fields
        private string _PROFILE_NAME;
        private int _ID;
        private string _NAME;
        private string _NAME2;
        private DateTime _CREATIONDATE;
        private string _Created_By;
        private DateTime _Modification_Date;
        private string _Modify_By;
        /// <summary>
        /// INSERT, INSERT_PROFILE_DETAILS and Update_PROFILE_DETAILS overwrite this with the string
        /// the data-access call returns and also return it. Update and the load methods leave it
        /// unchanged.
        /// </summary>
        private string _ERR_MSG;
        /// <summary>
        /// Only passed out to the data-access insert and update calls. Nothing in this class
        /// assigns it except the ERR_Code property setter.
        /// </summary>
        private string _ERR_Code;
        private string _COMPANY_NAME;
        /// <summary>
        /// The basic profile methods (Load, LoadDetails, INSERT, Update) and LoadProfileDetails
        /// work with this company value.
        /// </summary>
        private int _COMPANY_ID;
        /// <summary>
        /// PASSWORD_LOGIN_ATTEMPTS through DEFAULT_LANGUAGE are the detail settings that
        /// LoadProfileDetails fills and the two *_PROFILE_DETAILS methods send.
        /// </summary>
        private int _PASSWORD_LOGIN_ATTEMPTS;
        private int _MAX_NO_OF_SESSION;
        private int _LOCKOUT_DURATION;
        private int _RESET_LOCKOUT;
        /// <summary>
        /// This number is the language value sent to and read from the database by the detail
        /// methods.
        /// </summary>
        private int _DEFAULT_LANGUAGE;
        /// <summary>
        /// Separate text value set only by the seven-argument detail constructor. No data-access
        /// call here sends or fills it.
        /// </summary>
        private string _LANGUAGE;
        /// <summary>
        /// Sent by INSERT_PROFILE_DETAILS, but neither sent by Update_PROFILE_DETAILS nor filled by
        /// LoadProfileDetails.
        /// </summary>
        private int _CSR_PROF_ID;
        /// <summary>
        /// The two *_PROFILE_DETAILS methods send this instead of COMPANY_ID. The PROFILES(string,
        /// int) constructor is the only constructor that sets it.
        /// </summary>
        private int _CRG_COM_ID;
        // Properties
        public string PROFILE_NAME
        {
            get
            {
                return this._PROFILE_NAME;
            }
            set
            {
                this._PROFILE_NAME = value;
            }
        }
        public int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                this._ID = value;
            }
        }
        public string NAME
        {
            get
            {
                return this._NAME;
            }
            set
            {
                this._NAME = value;
            }
        }
        public string NAME2
        {
            get
            {
                return this._NAME2;
            }
            set
            {
                this._NAME2 = value;
            }
        }
        public DateTime CREATIONDATE
        {
            get
            {
                return this._CREATIONDATE;
            }
            set
            {
                this._CREATIONDATE = value;
            }
        }
        public string Created_By
        {
            get
            {
                return this._Created_By;
            }
            set
            {
                this._Created_By = value;
            }
        }
        public DateTime Modification_Date
        {
            get
            {
                return this._Modification_Date;
            }
            set
            {
                this._Modification_Date = value;
            }
        }
        public string Modify_By
        {
            get
            {
                return this._Modify_By;
            }
            set
            {
                this._Modify_By = value;
            }
        }
        public string ERR_MSG
        {
            get
            {
                return this._ERR_MSG;
            }
            set
            {
                this._ERR_MSG = value;
            }
        }
        public string ERR_Code
        {
            get
            {
                return this._ERR_Code;
            }
            set
            {
                this._ERR_Code = value;
            }
        }
        public string COMPANY_NAME
        {
            get
            {
                return this._COMPANY_NAME;
            }
            set
            {
                this._COMPANY_NAME = value;
            }
        }
        public int COMPANY_ID
        {
            get
            {
                return this._COMPANY_ID;
            }
            set
            {
                this._COMPANY_ID = value;
            }
        }
        public int PASSWORD_LOGIN_ATTEMPTS
        {
            get
            {
                return this._PASSWORD_LOGIN_ATTEMPTS;
            }
            set
            {
                this._PASSWORD_LOGIN_ATTEMPTS = value;
            }
        }
        public int MAX_NO_OF_SESSION
        {
            get
            {
                return this._MAX_NO_OF_SESSION;
            }
            set
            {
                this._MAX_NO_OF_SESSION = value;
            }
        }
        public int LOCKOUT_DURATION
        {
            get
            {
                return this._LOCKOUT_DURATION;
            }
            set
            {
                this._LOCKOUT_DURATION = value;
            }
        }
        public int RESET_LOCKOUT
        {
            get
            {
                return this._RESET_LOCKOUT;
            }
            set
            {
                this._RESET_LOCKOUT = value;
            }
        }
        public int DEFAULT_LANGUAGE
        {
            get
            {
                return this._DEFAULT_LANGUAGE;
            }
            set
            {
                this._DEFAULT_LANGUAGE = value;
            }
        }
        public string LANGUAGE
        {
            get
            {
                return this._LANGUAGE;
            }
            set
            {
                this._LANGUAGE = value;
            }
        }
        public int CSR_PROF_ID
        {
            get
            {
                return this._CSR_PROF_ID;
            }
            set
            {
                this._CSR_PROF_ID = value;
            }
        }
        public int CRG_COM_ID
        {
            get
            {
                return this._CRG_COM_ID;
            }
            set
            {
                this._CRG_COM_ID = value;
            }
        }
        // Constructors
        public PROFILES()
        {
        }
        /// <summary>
        /// Sets PROFILE_NAME and COMPANY_ID before Load so both are in place when they are handed
        /// by ref to GetProfileDetail. The database call happens inside the constructor.
        /// </summary>
        public PROFILES(string ProfName, int Com_ID, int Key)
        {
            this._PROFILE_NAME = ProfName;
            this._COMPANY_ID = Com_ID;
            this.Load();
        }
        /// <summary>
        /// Like the constructor above, but COMPANY_ID is still 0 when Load runs.
        /// </summary>
        public PROFILES(string ProfName)
        {
            this._PROFILE_NAME = ProfName;
            this.Load();
        }
        /// <summary>
        /// Builds a profile from values already read, with no database call. USERS_PROFILE.FillList
        /// uses it for each row.
        /// </summary>
        public PROFILES(int ID, string Name, string Name2, string COMPANY_NAME, DateTime CreationDate, string CreatedBy, int COM_ID)
        {
            this._ID = ID;
            this._NAME = Name;
            this._NAME2 = Name2;
            this._COMPANY_NAME = COMPANY_NAME;
            this._CREATIONDATE = CreationDate;
            this._Created_By = CreatedBy;
            this._COMPANY_ID = COM_ID;
        }
        /// <summary>
        /// Stores Com_ID in CRG_COM_ID rather than COMPANY_ID and makes no database call.
        /// USERS_PROFILE.FillprofByCOMID builds its entries with it.
        /// </summary>
        public PROFILES(string COMPANY_NAME, int Com_ID)
        {
            this._CRG_COM_ID = Com_ID;
            this._COMPANY_NAME = COMPANY_NAME;
        }
        /// <summary>
        /// Used by USERS_PROFILE.FillDetailsList. DEFAULT_LANGUAGE and COMPANY_ID stay at 0 because
        /// this overload takes the LANGUAGE text instead.
        /// </summary>
        public PROFILES(int ID, int PASSWORD_LOGIN_ATTEMPTS, int MAX_NO_OF_SESSION, int LOCKOUT_DURATION, int RESET_LOCKOUT, string LANGUAGE, int CSR_PROF_ID)
        {
            this._ID = ID;
            this._PASSWORD_LOGIN_ATTEMPTS = PASSWORD_LOGIN_ATTEMPTS;
            this._MAX_NO_OF_SESSION = MAX_NO_OF_SESSION;
            this._LOCKOUT_DURATION = LOCKOUT_DURATION;
            this._RESET_LOCKOUT = RESET_LOCKOUT;
            this._LANGUAGE = LANGUAGE;
            this._CSR_PROF_ID = CSR_PROF_ID;
        }
        /// <summary>
        /// ProfileID and Com_ID are stored first because LoadProfileDetails passes both by ref to
        /// GetProfileUsersDetail. That call may overwrite them along with the detail settings.
        /// </summary>
        public PROFILES(int ProfileID, int Com_ID)
        {
            this._ID = ProfileID;
            this._COMPANY_ID = Com_ID;
            this.LoadProfileDetails();
        }
        // Methods
        public void Load()
        {
            // Every field passed below can be rewritten by the data-access call, so values set
            // earlier on NAME, NAME2 or CREATIONDATE may not survive a Load.
            if (UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                PROFILE_DAL profileDal = new PROFILE_DAL();
                profileDal.GetProfileDetail(ref this._PROFILE_NAME, ref this._ID, ref this._NAME, ref this._NAME2, ref this._COMPANY_NAME, ref this._COMPANY_ID, ref this._CREATIONDATE, ref this._Created_By, ref this._COMPANY_ID);
            }
            else
            {
                PROFILE_DAL_MySQL profileDalMySql = new PROFILE_DAL_MySQL();
                profileDalMySql.GetProfileDetail(ref this._PROFILE_NAME, ref this._ID, ref this._NAME, ref this._NAME2, ref this._COMPANY_NAME, ref this._COMPANY_ID, ref this._CREATIONDATE, ref this._Created_By, ref this._COMPANY_ID);
            }
        }
        /// <summary>
        /// Sends NAME, NAME2, COMPANY_ID, CREATIONDATE and Created_By, but not ID. The returned
        /// string becomes both ERR_MSG and the result. Example: on a default-constructed object
        /// with only NAME and COMPANY_ID set, the unset CREATIONDATE goes out as DateTime.MinValue.
        /// </summary>
        public string INSERT()
        {
            if (UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                PROFILE_DAL profileDal = new PROFILE_DAL();
                this._ERR_MSG = profileDal.Insert(this._ERR_Code, this._ERR_MSG, this._NAME, this._NAME2, this._COMPANY_ID, this._CREATIONDATE, this._Created_By);
                return this._ERR_MSG;
            }
            PROFILE_DAL_MySQL profileDalMySql = new PROFILE_DAL_MySQL();
            this._ERR_MSG = profileDalMySql.Insert(this._ERR_Code, this._ERR_MSG, this._NAME, this._NAME2, this._COMPANY_ID, this._CREATIONDATE, this._Created_By);
            return this._ERR_MSG;
        }
        /// <summary>
        /// Sends ID with NAME, NAME2, COMPANY_ID, Modify_By and Modification_Date, so set those
        /// first. Nothing from the data-access call is stored or returned.
        /// </summary>
        public void Update()
        {
            if (UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                PROFILE_DAL profileDal = new PROFILE_DAL();
                profileDal.Update(this._ERR_Code, this._ERR_MSG, this._ID, this._NAME, this._NAME2, this._COMPANY_ID, this._Modify_By, this._Modification_Date);
            }
            else
            {
                PROFILE_DAL_MySQL profileDalMySql = new PROFILE_DAL_MySQL();
                profileDalMySql.Update(this._ERR_Code, this._ERR_MSG, this._ID, this._NAME, this._NAME2, this._COMPANY_ID, this._Modify_By, this._Modification_Date);
            }
        }
        /// <summary>
        /// Makes the same GetProfileDetail call as Load, with the same fields passed by ref.
        /// </summary>
        public void LoadDetails()
        {
            if (UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                PROFILE_DAL profileDal = new PROFILE_DAL();
                profileDal.GetProfileDetail(ref this._PROFILE_NAME, ref this._ID, ref this._NAME, ref this._NAME2, ref this._COMPANY_NAME, ref this._COMPANY_ID, ref this._CREATIONDATE, ref this._Created_By, ref this._COMPANY_ID);
            }
            else
            {
                PROFILE_DAL_MySQL profileDalMySql = new PROFILE_DAL_MySQL();
                profileDalMySql.GetProfileDetail(ref this._PROFILE_NAME, ref this._ID, ref this._NAME, ref this._NAME2, ref this._COMPANY_NAME, ref this._COMPANY_ID, ref this._CREATIONDATE, ref this._Created_By, ref this._COMPANY_ID);
            }
        }
        /// <summary>
        /// Fills the detail settings, DEFAULT_LANGUAGE and COMPANY_ID through ref arguments.
        /// CSR_PROF_ID, LANGUAGE and CRG_COM_ID are not touched.
        /// </summary>
        public void LoadProfileDetails()
        {
            if (UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                PROFILE_DAL profileDal = new PROFILE_DAL();
                profileDal.GetProfileUsersDetail(ref this._ID, ref this._PASSWORD_LOGIN_ATTEMPTS, ref this._MAX_NO_OF_SESSION, ref this._LOCKOUT_DURATION, ref this._RESET_LOCKOUT, ref this._DEFAULT_LANGUAGE, ref this._COMPANY_ID);
            }
            else
            {
                PROFILE_DAL_MySQL profileDalMySql = new PROFILE_DAL_MySQL();
                profileDalMySql.GetProfileUsersDetail(ref this._ID, ref this._PASSWORD_LOGIN_ATTEMPTS, ref this._MAX_NO_OF_SESSION, ref this._LOCKOUT_DURATION, ref this._RESET_LOCKOUT, ref this._DEFAULT_LANGUAGE, ref this._COMPANY_ID);
            }
        }
        /// <summary>
        /// Sends the detail settings with CSR_PROF_ID, CREATIONDATE, Created_By and CRG_COM_ID but
        /// no ID, then stores the returned string in ERR_MSG.
        /// </summary>
        public string INSERT_PROFILE_DETAILS()
        {
            if (UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                PROFILE_DAL profileDal = new PROFILE_DAL();
                this._ERR_MSG = profileDal.InsertProfileDetails(this._ERR_Code, this._ERR_MSG, this._PASSWORD_LOGIN_ATTEMPTS, this._MAX_NO_OF_SESSION, this._LOCKOUT_DURATION, this._RESET_LOCKOUT, this._DEFAULT_LANGUAGE, this._CSR_PROF_ID, this._CREATIONDATE, this._Created_By, this._CRG_COM_ID);
                return this._ERR_MSG;
            }
            PROFILE_DAL_MySQL profileDalMySql = new PROFILE_DAL_MySQL();
            this._ERR_MSG = profileDalMySql.InsertProfileDetails(this._ERR_Code, this._ERR_MSG, this._PASSWORD_LOGIN_ATTEMPTS, this._MAX_NO_OF_SESSION, this._LOCKOUT_DURATION, this._RESET_LOCKOUT, this._DEFAULT_LANGUAGE, this._CSR_PROF_ID, this._CREATIONDATE, this._Created_By, this._CRG_COM_ID);
            return this._ERR_MSG;
        }
        /// <summary>
        /// Sends ID, the detail settings, Modification_Date, Modify_By and CRG_COM_ID. Only
        /// CRG_COM_ID carries the company here, so an object filled by LoadProfileDetails, which
        /// sets COMPANY_ID, still needs CRG_COM_ID set before this call.
        /// </summary>
        public string Update_PROFILE_DETAILS()
        {
            if (UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                PROFILE_DAL profileDal = new PROFILE_DAL();
                this._ERR_MSG = profileDal.UpdateProfileDetails(this._ERR_Code, this._ERR_MSG, this._ID, this._PASSWORD_LOGIN_ATTEMPTS, this._MAX_NO_OF_SESSION, this._LOCKOUT_DURATION, this._RESET_LOCKOUT, this._DEFAULT_LANGUAGE, this._Modification_Date, this._Modify_By, this._CRG_COM_ID);
                return this._ERR_MSG;
            }
            PROFILE_DAL_MySQL profileDalMySql = new PROFILE_DAL_MySQL();
            this._ERR_MSG = profileDalMySql.UpdateProfileDetails(this._ERR_Code, this._ERR_MSG, this._ID, this._PASSWORD_LOGIN_ATTEMPTS, this._MAX_NO_OF_SESSION, this._LOCKOUT_DURATION, this._RESET_LOCKOUT, this._DEFAULT_LANGUAGE, this._Modification_Date, this._Modify_By, this._CRG_COM_ID);
            return this._ERR_MSG;
        }
        /// <summary>
        /// Works only from its arguments and never reads the object's fields, so it can be called
        /// on any instance, even a default-constructed one.
        /// </summary>
        public void delete(int ID, int Com_ID)
        {
            if (UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                PROFILE_DAL profileDal = new PROFILE_DAL();
                profileDal.Delete(ID, Com_ID);
            }
            else
            {
                PROFILE_DAL_MySQL profileDalMySql = new PROFILE_DAL_MySQL();
                profileDalMySql.Delete(ID, Com_ID);
            }
        }
        /// <summary>
        /// Passes the given ID and Com_ID to DeleteDetails. Like delete, it ignores the object's
        /// fields.
        /// </summary>
        public void deleteDetails(int ID, int Com_ID)
        {
            if (UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                PROFILE_DAL profileDal = new PROFILE_DAL();
                profileDal.DeleteDetails(ID, Com_ID);
            }
            else
            {
                PROFILE_DAL_MySQL profileDalMySql = new PROFILE_DAL_MySQL();
                profileDalMySql.DeleteDetails(ID, Com_ID);
            }
        }
    }
}
