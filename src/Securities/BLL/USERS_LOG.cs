/*
 * Holds one login record per instance (user, time, status, machine details, company, login type)
 * and a list type that fills itself from a filtered query. Every instance method picks the Oracle
 * data class when UtilitiesBLL.CurrentDBType is Oracle and the MySql class for any other value;
 * there is no separate SQL path. USERS_LOG_COLLECTION runs the filtered load in its constructor
 * and maps each reader row to a USERS_LOG through the FillList overload that matches the reader
 * type. GetUsersLogs returns filtered data as a DataSet without touching the list.
 */
using System;
using System.Collections.Generic;
using Securities.DAL.DataBase;
using JalvoTro.BLL;
using Oracle.DataAccess.Client;
using MySql.Data.MySqlClient;
using System.Data;
using System.Data.SqlClient;
namespace Securities.BLL
{
    //class to handling users_log
    /// <summary>
    /// Class السجلات  الخاصة بالمستخدمين مثل وقت ومكان الدخول
    /// </summary>
    public class USERS_LOG
    {
        #region "Attributes"
        private string _USERNAME;
        /// <summary>
        /// تقوم هذه الخاصية باستلام وارجاع اسم المستخدم
        /// </summary>
        public string USERNAME
        {
            get { return _USERNAME; }
            set { _USERNAME = value; }
        }

        /// <summary>
        /// Starts at the fixed date set here rather than DateTime's default, so a record whose date
        /// was never set carries that value into Insert and Update.
        /// </summary>
        private DateTime _LOGIN_DATE = new DateTime(1900, 01, 01);
        /// <summary>
        /// تقوم هذه الخاصية باستلام وارجاع وقت الدخول للنظام
        /// </summary>
        public DateTime LOGIN_DATE
        {
            get { return _LOGIN_DATE; }
            set { _LOGIN_DATE = value; }
        }

        /// <summary>
        /// Nullable so a row with no status can be represented; FillList keeps a database NULL here
        /// as null instead of 0.
        /// </summary>
        private int? _LOGIN_STATUS;
        /// <summary>
        /// تقوم هذه الخاصية باستلام وارجاع حالة الدخول بنجاح او فشل
        /// </summary>
        public int? LOGIN_STATUS
        {
            get { return _LOGIN_STATUS; }
            set { _LOGIN_STATUS = value; }
        }

        private string _MACHIN_IP;
        /// <summary>
        /// تقوم هذه الخاصية باستلام وارجاع عنوان جهاز المستخدم
        /// </summary>
        public string MACHIN_IP
        {
            get { return _MACHIN_IP; }
            set { _MACHIN_IP = value; }
        }

        private string _MAC_ADDRESS;
        /// <summary>
        /// تقوم هذه الخاصية باستلام وارجاع عنوان الشبكة لجهاز المستخدم
        /// </summary>
        public string MAC_ADDRESS
        {
            get { return _MAC_ADDRESS; }
            set { _MAC_ADDRESS = value; }
        }

        private string _MACHIN_NAME;
        /// <summary>
        /// تقوم هذه الخاصية باستلام وارجاع اسم جهاز المستخدم
        /// </summary>
        public string MACHIN_NAME
        {
            get { return _MACHIN_NAME; }
            set { _MACHIN_NAME = value; }
        }

        private string _STATUS_NAME;
        /// <summary>
        /// تقوم هذه الخاصية باستلام وارجاع اسم الحالة
        /// </summary>
        public string STATUS_NAME
        {
            get { return _STATUS_NAME; }
            set { _STATUS_NAME = value; }
        }

        private int? _CRG_COM_ID;
        /// <summary>
        /// تقوم هذه الخاصية باستلام وارجاع المعرف الخاص بالشركة
        /// </summary>
        public int? CRG_COM_ID
        {
            get { return _CRG_COM_ID; }
            set { _CRG_COM_ID = value; }
        }

        private string _LOGIN_TYPE;
        /// <summary>
        /// تقوم هذه الخاصية باستلام وارجاع نوع الدخول
        /// </summary>
        public string LOGIN_TYPE
        {
            get { return _LOGIN_TYPE; }
            set { _LOGIN_TYPE = value; }
        }
        #endregion

        #region Constructors
        public USERS_LOG()
        {
        }

        /// <summary>
        /// Used by FillList for rows read back; it sets every field except _LOGIN_TYPE, which stays
        /// null.
        /// </summary>
        public USERS_LOG(string USERNAME, DateTime LOGIN_DATE, int? LOGIN_STATUS, string MACHIN_IP, string MAC_ADDRESS, string MACHIN_NAME, string STATUS_NAME, int? CRG_COM_ID)
        {
            this._USERNAME = USERNAME;
            this._LOGIN_DATE = LOGIN_DATE;
            this._LOGIN_STATUS = LOGIN_STATUS;
            this._MACHIN_IP = MACHIN_IP;
            this._MAC_ADDRESS = MAC_ADDRESS;
            this._MACHIN_NAME = MACHIN_NAME;
            this._STATUS_NAME = STATUS_NAME;
            this._CRG_COM_ID = CRG_COM_ID;
        }

        /// <summary>
        /// Leaves _LOGIN_STATUS, _MACHIN_IP, _STATUS_NAME and _CRG_COM_ID unset, so an Insert after
        /// this constructor passes null for them. _LOGIN_TYPE is set here but is not passed by
        /// Insert.
        /// </summary>
        public USERS_LOG(string USERNAME, string MAC_ADDRESS, string MACHIN_NAME, DateTime LOGIN_DATE, string LOGIN_Type)
        {
            this._USERNAME = USERNAME;
            this._LOGIN_DATE = LOGIN_DATE;
            this._LOGIN_TYPE = LOGIN_Type;
            this._MAC_ADDRESS = MAC_ADDRESS;
            this._MACHIN_NAME = MACHIN_NAME;

        }
        #endregion

        #region Methods
        /// <summary>
        /// طريقة لإضافة سجل جديد
        /// </summary>
        public void Insert()
        {
            // Seven fields are passed; _STATUS_NAME and _LOGIN_TYPE are not sent to the data
            // layer.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_LOG_DAL _dalUsersLog = new USERS_LOG_DAL();
                _dalUsersLog.Insert(this._USERNAME, this._LOGIN_DATE, this._LOGIN_STATUS, this._MACHIN_IP, this._MAC_ADDRESS, this._MACHIN_NAME, this._CRG_COM_ID);
            }
            else
                {
                    USERS_LOG_DAL_MySQL _dalUsersLog = new USERS_LOG_DAL_MySQL();
                    _dalUsersLog.Insert(this._USERNAME, this._LOGIN_DATE, this._LOGIN_STATUS, this._MACHIN_IP, this._MAC_ADDRESS, this._MACHIN_NAME, this._CRG_COM_ID);
                }
        }

        /// <summary>
        /// طريقة لتعديل السجل
        /// </summary>
        public void Update()
        {
            // No separate key is passed; the same seven field values as Insert are all the data
            // layer receives.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_LOG_DAL _dalUsersLog = new USERS_LOG_DAL();
                _dalUsersLog.Update(this._USERNAME, this._LOGIN_DATE, this._LOGIN_STATUS, this._MACHIN_IP, this._MAC_ADDRESS, this._MACHIN_NAME, this._CRG_COM_ID);
            }
            else
                {
                    USERS_LOG_DAL_MySQL _dalUsersLog = new USERS_LOG_DAL_MySQL();
                    _dalUsersLog.Update(this._USERNAME, this._LOGIN_DATE, this._LOGIN_STATUS, this._MACHIN_IP, this._MAC_ADDRESS, this._MACHIN_NAME, this._CRG_COM_ID);
                }
        }

        /// <summary>
        /// طريقة لحذف السجل
        /// </summary>
        public string Delete()
        {
            // No field or argument is passed to either delete, so the instance's values do not
            // select what is deleted; the data layer's string result is returned unchanged.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_LOG_DAL _dalUsersLog = new USERS_LOG_DAL();
                return _dalUsersLog.Delete();
            }
            else
                {
                    USERS_LOG_DAL_MySQL _dalUsersLog = new USERS_LOG_DAL_MySQL();
                    return _dalUsersLog.Delete();
                }
        }

        /// <summary>
        /// طريقة لجلب السجل
        /// </summary>
        public void Load()
        {
            // Overwrites seven fields through ref; _STATUS_NAME and _LOGIN_TYPE are not touched.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_LOG_DAL _dalUsersLog = new USERS_LOG_DAL();
                _dalUsersLog.Load(ref this._USERNAME, ref this._LOGIN_DATE, ref this._LOGIN_STATUS, ref this._MACHIN_IP, ref this._MAC_ADDRESS, ref this._MACHIN_NAME, ref this._CRG_COM_ID);
            }
            else
                {
                    USERS_LOG_DAL_MySQL _dalUsersLog = new USERS_LOG_DAL_MySQL();
                    _dalUsersLog.Load(ref this._USERNAME, ref this._LOGIN_DATE, ref this._LOGIN_STATUS, ref this._MACHIN_IP, ref this._MAC_ADDRESS, ref this._MACHIN_NAME, ref this._CRG_COM_ID);
                }
        }
        #endregion

    }
    /// <summary>
    /// A List of USERS_LOG; the parameterless constructor gives an empty list, and the filtered
    /// constructor fills it once at construction.
    /// </summary>
    public class USERS_LOG_COLLECTION : List<USERS_LOG>
    {
        public USERS_LOG_COLLECTION() { }
        /// <summary>
        /// Null filter arguments are passed through unchanged to Load_By. Which FillList overload
        /// runs is fixed at compile time by the reader type each data class's Load_By returns.
        /// </summary>
        public USERS_LOG_COLLECTION(string USERNAME, int? LOGIN_STATUS, DateTime? FROM_DATE, DateTime? TO_DATE, int? CRG_COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_LOG_DAL _dalUsersLog = new USERS_LOG_DAL();
                FillList(_dalUsersLog.Load_By(USERNAME, LOGIN_STATUS, FROM_DATE, TO_DATE, CRG_COM_ID));
            }
            else
                {
                    USERS_LOG_DAL_MySQL _dalUsersLog = new USERS_LOG_DAL_MySQL();
                    FillList(_dalUsersLog.Load_By(USERNAME, LOGIN_STATUS, FROM_DATE, TO_DATE, CRG_COM_ID));
                }
        }
        /// <summary>
        /// Clear runs first, so the list holds only this reader's rows. Text columns that are NULL
        /// become empty strings and nullable numbers become null. For example, a row with USERNAME
        /// NULL and LOGIN_STATUS 1 yields a USERS_LOG with USERNAME "" and LOGIN_STATUS 1.
        /// </summary>
        private void FillList(OracleDataReader _dtrDataReader)
        {
            Clear();
            while (_dtrDataReader.Read())
            {
                // The (string) casts require these columns to come back as strings; any other type
                // makes the cast throw.
                string USERNAME = _dtrDataReader["USERNAME"] == DBNull.Value ? "" : (string)_dtrDataReader["USERNAME"];
                string MACHIN_IP = _dtrDataReader["MACHIN_IP"] == DBNull.Value ? "" : (string)_dtrDataReader["MACHIN_IP"];
                string MAC_ADDRESS = _dtrDataReader["MAC_ADDRESS"] == DBNull.Value ? "" : (string)_dtrDataReader["MAC_ADDRESS"];
                string MACHIN_NAME = _dtrDataReader["MACHIN_NAME"] == DBNull.Value ? "" : (string)_dtrDataReader["MACHIN_NAME"];
                string STATUS_NAME = _dtrDataReader["STATUS_NAME"] == DBNull.Value ? "" : (string)_dtrDataReader["STATUS_NAME"];
                int? LOGIN_STATUS = _dtrDataReader["LOGIN_STATUS"] == DBNull.Value ? (int?)null : Convert.ToInt32(_dtrDataReader["LOGIN_STATUS"]);
                // LOGIN_DATE has no DBNull check, so every row must carry a date;
                // Convert.ToDateTime cannot convert DBNull.
                DateTime LOGIN_DATE = Convert.ToDateTime(_dtrDataReader["LOGIN_DATE"]);
                int? CRG_COM_ID = _dtrDataReader["CRG_COM_ID"] == DBNull.Value ? (int?)null : Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                Add(new USERS_LOG(USERNAME, LOGIN_DATE, LOGIN_STATUS, MACHIN_IP, MAC_ADDRESS, MACHIN_NAME, STATUS_NAME, CRG_COM_ID));
            }
            // The reader is closed and disposed here after the last row, so the caller must not
            // use it afterwards.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }
        /// <summary>
        /// Same mapping as the Oracle overload, applied to rows from the MySql reader; keep both in
        /// step when adding a column.
        /// </summary>
        private void FillList(MySqlDataReader _dtrDataReader)
        {
            Clear();
            while (_dtrDataReader.Read())
            {
                string USERNAME = _dtrDataReader["USERNAME"] == DBNull.Value ? "" : (string)_dtrDataReader["USERNAME"];
                string MACHIN_IP = _dtrDataReader["MACHIN_IP"] == DBNull.Value ? "" : (string)_dtrDataReader["MACHIN_IP"];
                string MAC_ADDRESS = _dtrDataReader["MAC_ADDRESS"] == DBNull.Value ? "" : (string)_dtrDataReader["MAC_ADDRESS"];
                string MACHIN_NAME = _dtrDataReader["MACHIN_NAME"] == DBNull.Value ? "" : (string)_dtrDataReader["MACHIN_NAME"];
                string STATUS_NAME = _dtrDataReader["STATUS_NAME"] == DBNull.Value ? "" : (string)_dtrDataReader["STATUS_NAME"];
                int? LOGIN_STATUS = _dtrDataReader["LOGIN_STATUS"] == DBNull.Value ? (int?)null : Convert.ToInt32(_dtrDataReader["LOGIN_STATUS"]);
                DateTime LOGIN_DATE = Convert.ToDateTime(_dtrDataReader["LOGIN_DATE"]);
                int? CRG_COM_ID = _dtrDataReader["CRG_COM_ID"] == DBNull.Value ? (int?)null : Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                Add(new USERS_LOG(USERNAME, LOGIN_DATE, LOGIN_STATUS, MACHIN_IP, MAC_ADDRESS, MACHIN_NAME, STATUS_NAME, CRG_COM_ID));
            }
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }
        /// <summary>
        /// Returns the data layer's DataSet directly; the list's own contents are neither read nor
        /// changed, so this works on an empty collection.
        /// </summary>
        public DataSet GetUsersLogs(string USERNAME, int? LOGIN_STATUS, DateTime? FROM_DATE, DateTime? TO_DATE, int? CRG_COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_LOG_DAL _dalUsersLog = new USERS_LOG_DAL();
                return _dalUsersLog.LoadUsersLog(USERNAME, LOGIN_STATUS, FROM_DATE, TO_DATE, CRG_COM_ID);
            }
            else
            {
                USERS_LOG_DAL_MySQL _dalUsersLog = new USERS_LOG_DAL_MySQL();
                return _dalUsersLog.LoadUsersLog(USERNAME, LOGIN_STATUS, FROM_DATE, TO_DATE, CRG_COM_ID);
            }
        }
    }
}
