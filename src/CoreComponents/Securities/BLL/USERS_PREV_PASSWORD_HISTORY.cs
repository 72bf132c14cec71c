/*
 * Represents one previous-password record and reads or writes it through
 * USERS_PREV_PASSWORD_HISTORY_DAL when UtilitiesBLL.CurrentDBType is Oracle, or through the MySQL
 * class otherwise. Load and the ID constructor pass the fields by ref so the data-access class
 * fills them in place. Insert, Update and Delete send the current field values. After Insert, ID
 * holds the value the data-access Insert returned, so a later Update or Delete on the same object
 * works on that ID.
 */
namespace CoreComponents.Securities.BLL
{
    using CoreComponents.Securities.DAL;
    using CoreComponents.Securities.DAL_MySQL;
    using System;
    using JalvoTro.BLL;
    public class USERS_PREV_PASSWORD_HISTORY
    {
        // Fields
        private int _ID;
        private string _USERNAME;
        private string _PASSWORD;
        private string _CREATED_BY;
        private DateTime _CREATION_DATE;
        /// <summary>
        /// Has no property. Only Load can set it, and none of the write methods sends it.
        /// </summary>
        private int? _CRG_COM_ID;
        // Properties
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
        public string USERNAME
        {
            get
            {
                return this._USERNAME;
            }
            set
            {
                this._USERNAME = value;
            }
        }
        public string PASSWORD
        {
            get
            {
                return this._PASSWORD;
            }
            set
            {
                this._PASSWORD = value;
            }
        }
        public string CREATED_BY
        {
            get
            {
                return this._CREATED_BY;
            }
            set
            {
                this._CREATED_BY = value;
            }
        }
        public DateTime CREATION_DATE
        {
            get
            {
                return this._CREATION_DATE;
            }
            set
            {
                this._CREATION_DATE = value;
            }
        }
        // Constructors
        public USERS_PREV_PASSWORD_HISTORY()
        {
        }
        /// <summary>
        /// Loads during construction, so the other fields hold only what Load finds for this ID.
        /// </summary>
        public USERS_PREV_PASSWORD_HISTORY(int ID)
        {
            this._ID = ID;
            this.Load();
        }
        /// <summary>
        /// Only stores the values. Nothing reaches the database until Insert or Update is called.
        /// </summary>
        public USERS_PREV_PASSWORD_HISTORY(int ID, string USERNAME, string PASSWORD, string CREATED_BY, DateTime CREATION_DATE)
        {
            this._ID = ID;
            this._USERNAME = USERNAME;
            this._PASSWORD = PASSWORD;
            this._CREATED_BY = CREATED_BY;
            this._CREATION_DATE = CREATION_DATE;
        }
        // Methods
        public void Insert()
        {
            // Sends the current ID along with the other fields, then replaces ID with the int the
            // data-access Insert returns. Example: an object built with ID 0 holds the returned
            // value once Insert finishes.
            if (UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                USERS_PREV_PASSWORD_HISTORY_DAL passwordHistoryDal = new USERS_PREV_PASSWORD_HISTORY_DAL();
               this ._ID = passwordHistoryDal.Insert(this._ID, this._USERNAME, this._PASSWORD, this._CREATED_BY, this._CREATION_DATE);
            }
            else
            {
                USERS_PREV_PASSWORD_HISTORY_DAL_MySQL passwordHistoryDalMySql = new USERS_PREV_PASSWORD_HISTORY_DAL_MySQL();
                this._ID = passwordHistoryDalMySql.Insert(this._ID, this._USERNAME, this._PASSWORD, this._CREATED_BY, this._CREATION_DATE);
            }
        }
        /// <summary>
        /// Sends all five fields, using the ID last set by a constructor, the ID property, Insert
        /// or Load. Nothing from the call is stored.
        /// </summary>
        public void Update()
        {
            if (UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                USERS_PREV_PASSWORD_HISTORY_DAL passwordHistoryDal = new USERS_PREV_PASSWORD_HISTORY_DAL();
                passwordHistoryDal.Update(this._ID, this._USERNAME, this._PASSWORD, this._CREATED_BY, this._CREATION_DATE);
            }
            else
            {
                USERS_PREV_PASSWORD_HISTORY_DAL_MySQL passwordHistoryDalMySql = new USERS_PREV_PASSWORD_HISTORY_DAL_MySQL();
                passwordHistoryDalMySql.Update(this._ID, this._USERNAME, this._PASSWORD, this._CREATED_BY, this._CREATION_DATE);
            }
        }
        /// <summary>
        /// Only ID is sent, and the string the data-access Delete returns goes straight back to the
        /// caller.
        /// </summary>
        public string Delete()
        {
            if (UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                USERS_PREV_PASSWORD_HISTORY_DAL passwordHistoryDal = new USERS_PREV_PASSWORD_HISTORY_DAL();
                return passwordHistoryDal.Delete(this._ID);
            }
            USERS_PREV_PASSWORD_HISTORY_DAL_MySQL passwordHistoryDalMySql = new USERS_PREV_PASSWORD_HISTORY_DAL_MySQL();
            return passwordHistoryDalMySql.Delete(this._ID);
        }
        /// <summary>
        /// ID goes in by ref and, like every other field here including CRG_COM_ID, may be
        /// rewritten by the data-access call.
        /// </summary>
        public void Load()
        {
            if (UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                USERS_PREV_PASSWORD_HISTORY_DAL passwordHistoryDal = new USERS_PREV_PASSWORD_HISTORY_DAL();
                passwordHistoryDal.Load(ref this._ID, ref this._USERNAME, ref this._PASSWORD, ref this._CREATED_BY, ref this._CREATION_DATE, ref this._CRG_COM_ID);
            }
            else
            {
                USERS_PREV_PASSWORD_HISTORY_DAL_MySQL passwordHistoryDalMySql = new USERS_PREV_PASSWORD_HISTORY_DAL_MySQL();
                passwordHistoryDalMySql.Load(ref this._ID, ref this._USERNAME, ref this._PASSWORD, ref this._CREATED_BY, ref this._CREATION_DATE, ref this._CRG_COM_ID);
            }
        }
    }
}
