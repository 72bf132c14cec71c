/*
 * Reads and writes user records in SQL Server, entirely through stored procedures: a paged search
 * that also returns counts by status, insert, update, delete, a single-user load, a load of all
 * users, existence and report-access checks, and narrow updates of failed attempts, status and
 * expiry date. Every public method follows one pattern: it builds a new SqlConnection and
 * SqlCommand into the shared instance fields, binds each argument as a typed parameter, opens the
 * connection, executes, closes it, and then reads any output parameters. Nothing carries over
 * between calls, because each call replaces the field objects. LoadAll is the exception to the
 * close step: it hands back a reader that is still open.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace Securities.DAL.DataBase
{
    /// <summary>
    /// Holds one SqlParameter field per stored-procedure argument, plus the connection, command,
    /// reader and adapter. Each method overwrites these fields, so after a call they refer to that
    /// call's objects only.
    /// </summary>
    public class USERS_DAL_SQL
    {
        /// <summary>
        /// Output parameters: an error message returned by the insert and custom-update procedures,
        /// and the report-access flag.
        /// </summary>
        private SqlParameter _ERR_MSG;
        private SqlParameter _HAS_ACCESS;
        private SqlParameter _REPORT_CODE;
        /// <summary>
        /// Output parameters that receive the search procedure's active, inactive and locked
        /// totals.
        /// </summary>
        private SqlParameter _Total_Active;
        private SqlParameter _Total_Inactive;
        private SqlParameter _Total_Locked;

        /// <summary>
        /// Read once when the instance is constructed, so every method on this instance connects
        /// with the same string.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.SQLConnectionString;
        private SqlConnection _conConnection;
        private SqlCommand _cmdCommand;
        /// <summary>
        /// Set by Load and LoadAll. In LoadAll it is the reader handed back to the caller, so it
        /// stays open after the method returns.
        /// </summary>
        private SqlDataReader _dtrDataReader;
        private SqlDataAdapter _dataAdapter;
        private SqlParameter _USERNAME;
        private SqlParameter _NAME, _NAME2, _SHORT_NAME;
        private SqlParameter _EFFECTIVE_DATE, _EXPIRY_DATE;
        private SqlParameter _STATUS, _STATUS_DATE;
        private SqlParameter _IP_ADDRESS, _PASSWORD, _PATH, _DEFAULT_IP_ADDRESS;
        private SqlParameter _CRG_COM_ID;
        private SqlParameter _EMAIL;
        private SqlParameter _FAILED_LOGIN_ATTEMPTS, _BIRTH_DATE, _PICTURE, _UI_THEME, _DEFAULT_LANGUAGE, _DESCRIPTION, _CRG_BRN_ID, _MOBILE;

        /// <summary>
        /// Runs CSR_USERS_BY_SEARCH and returns one page of users in a DataSet table named
        /// CSR_USERS. The total row count and the per-status counts come back through the out
        /// parameters. A null company, status, user name or name is sent as DBNull. PageSize and
        /// PageNo are passed straight to the procedure, which does the paging itself.
        /// </summary>
        public DataSet LoadUsersBYsearch(int? iCompanyID, int? iStatus, string strUserName, string strName, int PageSize, int PageNo,
            out int TotalCount, out int TotalActive, out int TotalInactive, out int TotalLocked)
        {
            DataSet ds = new DataSet();
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_USERS_BY_SEARCH";

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            // The boxed nullable is sent when it has a value. Otherwise DBNull is sent, which lets
            // the procedure treat the filter as absent.
            _CRG_COM_ID.Value = iCompanyID.HasValue ? (object)iCompanyID : DBNull.Value;

            _STATUS = _cmdCommand.Parameters.Add("@STATUS", SqlDbType.Int);
            _STATUS.Direction = ParameterDirection.Input;
            _STATUS.Value = iStatus.HasValue ? (object)iStatus : DBNull.Value;

            _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", SqlDbType.NVarChar);
            _USERNAME.Direction = ParameterDirection.Input;
            // Only null becomes DBNull here. An empty string is sent as an empty string, which the
            // procedure may treat differently from "no filter".
            _USERNAME.Value = strUserName == null ? DBNull.Value : (object)strUserName;

            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = strName == null ? DBNull.Value : (object)strName;


            SqlParameter Pagesize = _cmdCommand.Parameters.Add("@PAGE_SIZE", SqlDbType.Int);
            Pagesize.Direction = ParameterDirection.Input;
            Pagesize.Value = PageSize;

            SqlParameter PageNumber = _cmdCommand.Parameters.Add("@PAGE_NO", SqlDbType.Int);
            PageNumber.Direction = ParameterDirection.Input;
            PageNumber.Value = PageNo;

            // Output-only parameters start with a null value. Their initial value is not sent, and
            // they are filled by the procedure when execution completes.
            SqlParameter OutPutTotalRows = _cmdCommand.Parameters.Add("@TOTAL_ROWS", SqlDbType.Int);
            OutPutTotalRows.Direction = ParameterDirection.Output;
            OutPutTotalRows.Value = null;

            _Total_Active = _cmdCommand.Parameters.Add("@P_TOTAL_ACTIVE", SqlDbType.Int);
            _Total_Active.Direction = ParameterDirection.Output;
            _Total_Active.Value = null;

            _Total_Inactive = _cmdCommand.Parameters.Add("@P_TOTAL_INACTIVE", SqlDbType.Int);
            _Total_Inactive.Direction = ParameterDirection.Output;
            _Total_Inactive.Value = null;

            _Total_Locked = _cmdCommand.Parameters.Add("@P_TOTAL_LOCKED", SqlDbType.Int);
            _Total_Locked.Direction = ParameterDirection.Output;
            _Total_Locked.Value = null;


            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            // The adapter runs the command and loads every returned row into the "CSR_USERS" table
            // of ds. Once the result set has been consumed, the output parameters hold the
            // procedure's values.
            _dataAdapter.Fill(ds, "CSR_USERS");
            _conConnection.Close();

            // Each count goes through ToString and then Convert.ToInt32. If the procedure leaves a
            // count as NULL, the value is DBNull, which gives an empty string, and the conversion
            // throws a FormatException.
            TotalCount = Convert.ToInt32(_cmdCommand.Parameters["@TOTAL_ROWS"].Value.ToString());
            TotalActive = Convert.ToInt32(_cmdCommand.Parameters["@P_TOTAL_ACTIVE"].Value.ToString());
            TotalInactive = Convert.ToInt32(_cmdCommand.Parameters["@P_TOTAL_INACTIVE"].Value.ToString());
            TotalLocked = Convert.ToInt32(_cmdCommand.Parameters["@P_TOTAL_LOCKED"].Value.ToString());

            return ds;
        }

        /// <summary>
        /// Deletes the user through CSR_USERS_DELETE_SUBLEVEL. Returns an empty string on success
        /// and a message key when the delete is blocked by a foreign key. Every other SQL error is
        /// rethrown to the caller.
        /// </summary>
        public string Delete(string USERNAME)
        {
            string strReturn = string.Empty;
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CSR_USERS_DELETE_SUBLEVEL";

                _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", SqlDbType.NVarChar);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = USERNAME;

                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
                _conConnection.Close();
            }
            catch (SqlException SqlEx)
            {
                _conConnection.Close();
                // Compares the error number with the value UtilitiesDAL defines for a foreign-key
                // violation, which means other rows still reference this user.
                if (SqlEx.Number == JalvoTro.DAL.UtilitiesDAL.ForeignKeyErrorNumber)
                {
                    // Builds the key from the enum member name. For example,
                    // "ErrMsgCannotDeleteFromTable" + "CSR_USERS" gives
                    // "ErrMsgCannotDeleteFromTableCSR_USERS", which callers can look up as a
                    // message.
                    strReturn = "ErrMsgCannotDeleteFromTable" + JalvoTro.DAL.UtilitiesDAL.TableName.CSR_USERS.ToString();
                }
                else
                {
                    throw SqlEx;
                }
            }
            return strReturn;
        }

        /// <summary>
        /// Sends every editable user column to CSR_USERS_Update in one call. Nothing is returned,
        /// and any SQL error propagates unchanged.
        /// </summary>
        public void Update(string USERNAME, string NAME, string NAME2, string SHORT_NAME, DateTime EFFECTIVE_DATE, DateTime EXPIRY_DATE, int STATUS, DateTime STATUS_DATE, string IP_ADDRESS, string PASSWORD, string PATH, string DEFAULT_IP_ADDRESS, int CRG_COM_ID, string EMAIL, int FAILED_LOGIN_ATTEMPTS, DateTime? BIRTH_DATE, string PICTURE, int UI_THEME, int DEFAULT_LANGUAGE, string DESCRIPTION, int CRG_BRN_ID, string MOBILE)
        {
            // Dates earlier than UtilitiesDAL.SqlBaseDate are raised to that floor before they are
            // bound as SqlDbType.DateTime. A date one day before the floor is therefore stored as
            // the floor itself. BIRTH_DATE is not clamped.
            if (EFFECTIVE_DATE < JalvoTro.DAL.UtilitiesDAL.SqlBaseDate)
            {
                EFFECTIVE_DATE = JalvoTro.DAL.UtilitiesDAL.SqlBaseDate;
            }
            if (EXPIRY_DATE < JalvoTro.DAL.UtilitiesDAL.SqlBaseDate)
            {
                EXPIRY_DATE = JalvoTro.DAL.UtilitiesDAL.SqlBaseDate;
            }
            if (STATUS_DATE < JalvoTro.DAL.UtilitiesDAL.SqlBaseDate)
            {
                STATUS_DATE = JalvoTro.DAL.UtilitiesDAL.SqlBaseDate;
            }

            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_USERS_Update";

            _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", SqlDbType.NVarChar);
            _USERNAME.Direction = ParameterDirection.Input;
            // USERNAME, NAME, IP_ADDRESS and PASSWORD are bound as passed, with no DBNull
            // substitution. The optional text fields further down do get that substitution.
            _USERNAME.Value = USERNAME;

            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;

            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            // Only null becomes DBNull here, so an empty NAME2 is stored as an empty string.
            _NAME2.Value = NAME2 == null ? DBNull.Value : (object)NAME2;

            _SHORT_NAME = _cmdCommand.Parameters.Add("@SHORT_NAME", SqlDbType.NVarChar);
            _SHORT_NAME.Direction = ParameterDirection.Input;
            _SHORT_NAME.Value = SHORT_NAME == null ? DBNull.Value : (object)SHORT_NAME;

            _EFFECTIVE_DATE = _cmdCommand.Parameters.Add("@EFFECTIVE_DATE", SqlDbType.DateTime);
            _EFFECTIVE_DATE.Direction = ParameterDirection.Input;
            _EFFECTIVE_DATE.Value = EFFECTIVE_DATE;

            _EXPIRY_DATE = _cmdCommand.Parameters.Add("@EXPIRY_DATE", SqlDbType.DateTime);
            _EXPIRY_DATE.Direction = ParameterDirection.Input;
            _EXPIRY_DATE.Value = EXPIRY_DATE;

            _STATUS = _cmdCommand.Parameters.Add("@STATUS", SqlDbType.Int);
            _STATUS.Direction = ParameterDirection.Input;
            _STATUS.Value = STATUS;

            _STATUS_DATE = _cmdCommand.Parameters.Add("@STATUS_DATE", SqlDbType.DateTime);
            _STATUS_DATE.Direction = ParameterDirection.Input;
            _STATUS_DATE.Value = STATUS_DATE;

            _IP_ADDRESS = _cmdCommand.Parameters.Add("@IP_ADDRESS", SqlDbType.NVarChar);
            _IP_ADDRESS.Direction = ParameterDirection.Input;
            _IP_ADDRESS.Value = IP_ADDRESS;

            _PASSWORD = _cmdCommand.Parameters.Add("@PASSWORD", SqlDbType.NVarChar);
            _PASSWORD.Direction = ParameterDirection.Input;
            _PASSWORD.Value = PASSWORD;

            _PATH = _cmdCommand.Parameters.Add("@PATH", SqlDbType.NVarChar);
            _PATH.Direction = ParameterDirection.Input;
            _PATH.Value = PATH == null ? DBNull.Value : (object)PATH;

            _DEFAULT_IP_ADDRESS = _cmdCommand.Parameters.Add("@DEFAULT_IP_ADDRESS", SqlDbType.NVarChar);
            _DEFAULT_IP_ADDRESS.Direction = ParameterDirection.Input;
            _DEFAULT_IP_ADDRESS.Value = DEFAULT_IP_ADDRESS == null ? DBNull.Value : (object)DEFAULT_IP_ADDRESS;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID;

            _EMAIL = _cmdCommand.Parameters.Add("@EMAIL", SqlDbType.NVarChar);
            _EMAIL.Direction = ParameterDirection.Input;
            _EMAIL.Value = EMAIL == null ? DBNull.Value : (object)EMAIL;


            _FAILED_LOGIN_ATTEMPTS = _cmdCommand.Parameters.Add("@FAILED_LOGIN_ATTEMPTS", SqlDbType.Int);
            _FAILED_LOGIN_ATTEMPTS.Direction = ParameterDirection.Input;
            _FAILED_LOGIN_ATTEMPTS.Value = FAILED_LOGIN_ATTEMPTS;

            _BIRTH_DATE = _cmdCommand.Parameters.Add("@BIRTH_DATE", SqlDbType.DateTime);
            _BIRTH_DATE.Direction = ParameterDirection.Input;
            // A birth date without a value is sent as DBNull. A birth date with a value is sent as
            // is, without the base-date clamping applied above.
            _BIRTH_DATE.Value = BIRTH_DATE.HasValue ? (object)BIRTH_DATE.Value : DBNull.Value;
            _PICTURE = _cmdCommand.Parameters.Add("@PICTURE", SqlDbType.NVarChar);
            _PICTURE.Direction = ParameterDirection.Input;
            // PICTURE and DESCRIPTION use IsNullOrEmpty, so both null and "" are stored as NULL.
            // This differs from NAME2, PATH and EMAIL, which only map null.
            _PICTURE.Value = string.IsNullOrEmpty(PICTURE) ? DBNull.Value : (object)PICTURE;
            _UI_THEME = _cmdCommand.Parameters.Add("@UI_THEME", SqlDbType.Int);
            _UI_THEME.Direction = ParameterDirection.Input;
            _UI_THEME.Value = UI_THEME;
            _DEFAULT_LANGUAGE = _cmdCommand.Parameters.Add("@DEFAULT_LANGUAGE", SqlDbType.Int);
            _DEFAULT_LANGUAGE.Direction = ParameterDirection.Input;
            _DEFAULT_LANGUAGE.Value = DEFAULT_LANGUAGE;
            _DESCRIPTION = _cmdCommand.Parameters.Add("@DESCRIPTION", SqlDbType.NVarChar);
            _DESCRIPTION.Direction = ParameterDirection.Input;
            _DESCRIPTION.Value = string.IsNullOrEmpty(DESCRIPTION) ? DBNull.Value : (object)DESCRIPTION;
            _CRG_BRN_ID = _cmdCommand.Parameters.Add("@CRG_BRN_ID", SqlDbType.Int);
            _CRG_BRN_ID.Direction = ParameterDirection.Input;
            _CRG_BRN_ID.Value = CRG_BRN_ID;
            _MOBILE = _cmdCommand.Parameters.Add("@MOBILE", SqlDbType.NVarChar);
            _MOBILE.Direction = ParameterDirection.Input;
            _MOBILE.Value = MOBILE == null ? DBNull.Value : (object)MOBILE;


            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();
        }

        public string Insert(string USERNAME, string NAME, string NAME2, string SHORT_NAME, DateTime EFFECTIVE_DATE, DateTime
            EXPIRY_DATE, int STATUS, DateTime STATUS_DATE, string IP_ADDRESS, string PASSWORD, string PATH, string DEFAULT_IP_ADDRESS,
            int CRG_COM_ID, string EMAIL, int FAILED_LOGIN_ATTEMPTS, DateTime? BIRTH_DATE, string PICTURE, int UI_THEME,
            int DEFAULT_LANGUAGE, string DESCRIPTION, int CRG_BRN_ID, string MOBILE, ref string strMsg)
        {

            // Raises dates below UtilitiesDAL.SqlBaseDate to that floor, exactly as Update does,
            // before they are bound as SqlDbType.DateTime.
            if (EFFECTIVE_DATE < JalvoTro.DAL.UtilitiesDAL.SqlBaseDate)
            {
                EFFECTIVE_DATE = JalvoTro.DAL.UtilitiesDAL.SqlBaseDate;
            }
            if (EXPIRY_DATE < JalvoTro.DAL.UtilitiesDAL.SqlBaseDate)
            {
                EXPIRY_DATE = JalvoTro.DAL.UtilitiesDAL.SqlBaseDate;
            }
            if (STATUS_DATE < JalvoTro.DAL.UtilitiesDAL.SqlBaseDate)
            {
                STATUS_DATE = JalvoTro.DAL.UtilitiesDAL.SqlBaseDate;
            }

            string strReturn = "";
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_USERS_INSERT";

            _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", SqlDbType.NVarChar);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = USERNAME;

            // Output text parameters need an explicit Size to receive data. A message longer than
            // 200 characters is cut to 200.
            _ERR_MSG = _cmdCommand.Parameters.Add("@ERR_MSG", SqlDbType.NVarChar);
            _ERR_MSG.Direction = ParameterDirection.Output;
            _ERR_MSG.Size = 200;
            _ERR_MSG.Value = null;

            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;

            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            _NAME2.Value = NAME2 == null ? DBNull.Value : (object)NAME2;

            _SHORT_NAME = _cmdCommand.Parameters.Add("@SHORT_NAME", SqlDbType.NVarChar);
            _SHORT_NAME.Direction = ParameterDirection.Input;
            _SHORT_NAME.Value = SHORT_NAME == null ? DBNull.Value : (object)SHORT_NAME;

            _EFFECTIVE_DATE = _cmdCommand.Parameters.Add("@EFFECTIVE_DATE", SqlDbType.DateTime);
            _EFFECTIVE_DATE.Direction = ParameterDirection.Input;
            _EFFECTIVE_DATE.Value = EFFECTIVE_DATE;

            _EXPIRY_DATE = _cmdCommand.Parameters.Add("@EXPIRY_DATE", SqlDbType.DateTime);
            _EXPIRY_DATE.Direction = ParameterDirection.Input;
            _EXPIRY_DATE.Value = EXPIRY_DATE;

            _STATUS = _cmdCommand.Parameters.Add("@STATUS", SqlDbType.Int);
            _STATUS.Direction = ParameterDirection.Input;
            _STATUS.Value = STATUS;

            _STATUS_DATE = _cmdCommand.Parameters.Add("@STATUS_DATE", SqlDbType.DateTime);
            _STATUS_DATE.Direction = ParameterDirection.Input;
            _STATUS_DATE.Value = STATUS_DATE;

            _IP_ADDRESS = _cmdCommand.Parameters.Add("@IP_ADDRESS", SqlDbType.NVarChar);
            _IP_ADDRESS.Direction = ParameterDirection.Input;
            _IP_ADDRESS.Value = IP_ADDRESS;

            _PASSWORD = _cmdCommand.Parameters.Add("@PASSWORD", SqlDbType.NVarChar);
            _PASSWORD.Direction = ParameterDirection.Input;
            _PASSWORD.Value = PASSWORD;

            _PATH = _cmdCommand.Parameters.Add("@PATH", SqlDbType.NVarChar);
            _PATH.Direction = ParameterDirection.Input;
            _PATH.Value = PATH == null ? DBNull.Value : (object)PATH;

            _DEFAULT_IP_ADDRESS = _cmdCommand.Parameters.Add("@DEFAULT_IP_ADDRESS", SqlDbType.NVarChar);
            _DEFAULT_IP_ADDRESS.Direction = ParameterDirection.Input;
            _DEFAULT_IP_ADDRESS.Value = DEFAULT_IP_ADDRESS == null ? DBNull.Value : (object)DEFAULT_IP_ADDRESS;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID;

            _EMAIL = _cmdCommand.Parameters.Add("@EMAIL", SqlDbType.NVarChar);
            _EMAIL.Direction = ParameterDirection.Input;
            _EMAIL.Value = EMAIL == null ? DBNull.Value : (object)EMAIL;


            _FAILED_LOGIN_ATTEMPTS = _cmdCommand.Parameters.Add("@FAILED_LOGIN_ATTEMPTS", SqlDbType.Int);
            _FAILED_LOGIN_ATTEMPTS.Direction = ParameterDirection.Input;
            _FAILED_LOGIN_ATTEMPTS.Value = FAILED_LOGIN_ATTEMPTS;

            _BIRTH_DATE = _cmdCommand.Parameters.Add("@BIRTH_DATE", SqlDbType.DateTime);
            _BIRTH_DATE.Direction = ParameterDirection.Input;
            _BIRTH_DATE.Value = BIRTH_DATE.HasValue ? (object)BIRTH_DATE.Value : DBNull.Value;
            _PICTURE = _cmdCommand.Parameters.Add("@PICTURE", SqlDbType.NVarChar);
            _PICTURE.Direction = ParameterDirection.Input;
            // Both null and empty PICTURE and DESCRIPTION values are stored as NULL, matching
            // Update.
            _PICTURE.Value = string.IsNullOrEmpty(PICTURE) ? DBNull.Value : (object)PICTURE;
            _UI_THEME = _cmdCommand.Parameters.Add("@UI_THEME", SqlDbType.Int);
            _UI_THEME.Direction = ParameterDirection.Input;
            _UI_THEME.Value = UI_THEME;
            _DEFAULT_LANGUAGE = _cmdCommand.Parameters.Add("@DEFAULT_LANGUAGE", SqlDbType.Int);
            _DEFAULT_LANGUAGE.Direction = ParameterDirection.Input;
            _DEFAULT_LANGUAGE.Value = DEFAULT_LANGUAGE;
            _DESCRIPTION = _cmdCommand.Parameters.Add("@DESCRIPTION", SqlDbType.NVarChar);
            _DESCRIPTION.Direction = ParameterDirection.Input;
            _DESCRIPTION.Value = string.IsNullOrEmpty(DESCRIPTION) ? DBNull.Value : (object)DESCRIPTION;
            _CRG_BRN_ID = _cmdCommand.Parameters.Add("@CRG_BRN_ID", SqlDbType.Int);
            _CRG_BRN_ID.Direction = ParameterDirection.Input;
            _CRG_BRN_ID.Value = CRG_BRN_ID;
            _MOBILE = _cmdCommand.Parameters.Add("@MOBILE", SqlDbType.NVarChar);
            _MOBILE.Direction = ParameterDirection.Input;
            _MOBILE.Value = MOBILE == null ? DBNull.Value : (object)MOBILE;

            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();
            // The output value is trimmed, so a message padded with spaces, or an all-space
            // message, ends up as a plain string. A DBNull output gives "", so strMsg is empty
            // when the procedure sets no message.
            strMsg = _cmdCommand.Parameters["@ERR_MSG"].Value.ToString().Trim();
            return strReturn;
        }

        public bool HasReportAccess(string USERNAME, string ReportCode, int CompanyID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_HAS_REPORT_ACCESS";

            _HAS_ACCESS = _cmdCommand.Parameters.Add("@HAS_ACCESS", SqlDbType.Int);
            _HAS_ACCESS.Direction = ParameterDirection.Output;
            _HAS_ACCESS.Size = 200;
            // Because this is an output parameter, the 0 set here is not sent. The procedure
            // supplies the value.
            _HAS_ACCESS.Value = 0;

            _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", SqlDbType.NVarChar);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = USERNAME;

            _REPORT_CODE = _cmdCommand.Parameters.Add("@REPORT_CODE", SqlDbType.NVarChar);
            _REPORT_CODE.Direction = ParameterDirection.Input;
            _REPORT_CODE.Value = ReportCode;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CompanyID;

            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();

            // Convert.ToInt32 throws an InvalidCastException if the procedure leaves @HAS_ACCESS
            // as NULL, so a false answer relies on the procedure setting it.
            return Convert.ToInt32(_cmdCommand.Parameters["@HAS_ACCESS"].Value) > 0;

        }

        public bool UserExist(string Username)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_USERS_EXIST";

            _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", SqlDbType.VarChar);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = Username;

            SqlParameter p_count = _cmdCommand.Parameters.Add("@COUNT", SqlDbType.Int);
            p_count.Direction = ParameterDirection.Output;
            p_count.Value = null;
            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();
            // The direct int cast needs the procedure to assign @COUNT. A NULL output comes back
            // as DBNull, and the cast throws an InvalidCastException.
            if ((int)p_count.Value > 0)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Stores a new failed-login count for the user. The caller computes the value, for example
        /// the previous count plus one, or zero to reset it. This method does not compute it.
        /// </summary>
        public void UpdateUserFailedLoginAttempts(string Username,
            int NewFailedLoginAttempts)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_USERS_UPDATE_ATTEMPTS";

            _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", SqlDbType.VarChar);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = Username;

            _FAILED_LOGIN_ATTEMPTS = _cmdCommand.Parameters.Add("@FAILED_LOGIN_ATTEMPTS", SqlDbType.Int);
            _FAILED_LOGIN_ATTEMPTS.Direction = ParameterDirection.Input;
            _FAILED_LOGIN_ATTEMPTS.Value = NewFailedLoginAttempts;

            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();

        }
        /// <summary>
        /// Sets the user's status and status date through CSR_USERS_UPDATE_STATUS. Unlike Update
        /// and Insert, the date is not raised to UtilitiesDAL.SqlBaseDate first.
        /// </summary>
        public void UpdateUserStatus(string Username, int NewStatus,
            DateTime NewStatusDate)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_USERS_UPDATE_STATUS";
            _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", SqlDbType.VarChar);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = Username;
            _STATUS = _cmdCommand.Parameters.Add("@STATUS", SqlDbType.Int);
            _STATUS.Direction = ParameterDirection.Input;
            _STATUS.Value = NewStatus;
            _STATUS_DATE = _cmdCommand.Parameters.Add("@STATUS_DATE", SqlDbType.DateTime);
            _STATUS_DATE.Direction = ParameterDirection.Input;
            _STATUS_DATE.Value = NewStatusDate;
            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();

        }

        /// <summary>
        /// Changes only the expiry date through CSR_USERS_UPDATE_EXPIRY_DATE. The date is bound
        /// without the base-date clamping that Update applies.
        /// </summary>
        public void UpdateExpiryDate(string Username, DateTime NewExpiryDate)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_USERS_UPDATE_EXPIRY_DATE";
            _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", SqlDbType.VarChar);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = Username;
            _EXPIRY_DATE = _cmdCommand.Parameters.Add("@EXPIRY_DATE", SqlDbType.DateTime);
            _EXPIRY_DATE.Direction = ParameterDirection.Input;
            _EXPIRY_DATE.Value = NewExpiryDate;
            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();

        }

        /// <summary>
        /// Loads one user by USERNAME and writes the columns back into the ref arguments. If the
        /// procedure returns no row, every argument keeps the value the caller passed in, so
        /// callers cannot tell "not found" apart from unchanged input.
        /// </summary>
        public void Load(
            ref string USERNAME, ref string NAME, ref string NAME2,
            ref string SHORT_NAME, ref DateTime EFFECTIVE_DATE, ref DateTime
            EXPIRY_DATE, ref int STATUS, ref DateTime STATUS_DATE,
            ref string IP_ADDRESS, ref string PASSWORD, ref string PATH, ref string DEFAULT_IP_ADDRESS,
            ref int CRG_COM_ID,
            ref string EMAIL,
            ref int FAILED_LOGIN_ATTEMPTS,
            ref DateTime? BIRTH_DATE,
            ref string PICTURE,
            ref int UI_THEME,
            ref int DEFAULT_LANGUAGE,
            ref string DESCRIPTION,
            ref int CRG_BRN_ID,
            ref string MOBILE,
            ref int? MAX_NO_OF_SESSION,
            ref int? USER_TYPE,
            ref int IS_DEFAULT_LANDING,
            ref string FORGOT_EMAIL_BODY,
            ref string FORGOT_EMAIL_SENDER,
            ref string FORGOT_EMAIL_SUBJECT,
            ref int Prof_ID,
            ref int? RESET_LOCKOUT,
            ref int? CHANNEL,
            ref int CSR_PROF_ID,
            ref DateTime? LOCKED_UNTIL,
            ref int IS_EXTERNAL_USER,
            ref int? CREDIT_USER_LIMIT,
            ref int? DEBIT_USER_LIMIT,
            ref int GROUP_TYPE,
            ref int? IS_ADMIN_CLOUD,
            ref int IS_PORTAL,
            ref int DO_SYSTEM_TOUR)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_USERS_Load";
            _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", SqlDbType.NVarChar);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = USERNAME;
            _conConnection.Open();
            // CloseConnection ties the connection's lifetime to the reader, so closing the reader
            // below also closes the connection.
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            if (_dtrDataReader.HasRows)
            {
                // Only the first row is read. Any further rows for the same user name are ignored.
                _dtrDataReader.Read();
                USERNAME = Convert.ToString(_dtrDataReader["USERNAME"]);
                NAME = Convert.ToString(_dtrDataReader["NAME"]);
                // Nullable text columns become "" rather than null, so a caller that round-trips
                // these values into Update sends empty strings, not NULL.
                NAME2 = (_dtrDataReader["NAME2"] != DBNull.Value) ? (string)_dtrDataReader["NAME2"] : "";
                SHORT_NAME = (_dtrDataReader["SHORT_NAME"] != DBNull.Value) ? (string)_dtrDataReader["SHORT_NAME"] : "";
                EFFECTIVE_DATE = Convert.ToDateTime(_dtrDataReader["EFFECTIVE_DATE"]);
                EXPIRY_DATE = Convert.ToDateTime(_dtrDataReader["EXPIRY_DATE"]);
                // Convert.ToInt32 throws an InvalidCastException on a DBNull column. STATUS,
                // CRG_COM_ID, FAILED_LOGIN_ATTEMPTS, UI_THEME, DEFAULT_LANGUAGE and CRG_BRN_ID
                // must therefore always be non-null in the result.
                STATUS = Convert.ToInt32(_dtrDataReader["STATUS"]);
                STATUS_DATE = Convert.ToDateTime(_dtrDataReader["STATUS_DATE"]);
                // Convert.ToString turns DBNull into an empty string, so a NULL IP_ADDRESS or
                // PASSWORD arrives as "".
                IP_ADDRESS = Convert.ToString(_dtrDataReader["IP_ADDRESS"]);
                PASSWORD = Convert.ToString(_dtrDataReader["PASSWORD"]);
                PATH = (_dtrDataReader["PATH"] != DBNull.Value) ? (string)_dtrDataReader["PATH"] : "";
                DEFAULT_IP_ADDRESS = (_dtrDataReader["DEFAULT_IP_ADDRESS"] != DBNull.Value) ? (string)_dtrDataReader["DEFAULT_IP_ADDRESS"] : "";
                CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                EMAIL = (_dtrDataReader["EMAIL"] != DBNull.Value) ? (string)_dtrDataReader["EMAIL"] : "";
                FAILED_LOGIN_ATTEMPTS = Convert.ToInt32(_dtrDataReader["FAILED_LOGIN_ATTEMPTS"]);
                // A missing birth date comes back as null rather than a default DateTime. This
                // matches how Update and Insert send a null birth date as DBNull.
                BIRTH_DATE = _dtrDataReader["BIRTH_DATE"] == DBNull.Value ? default(DateTime?) : Convert.ToDateTime(_dtrDataReader["BIRTH_DATE"]);
                PICTURE = (_dtrDataReader["PICTURE"] != DBNull.Value) ? (string)_dtrDataReader["PICTURE"] : "";
                UI_THEME = Convert.ToInt32(_dtrDataReader["UI_THEME"]);
                DEFAULT_LANGUAGE = Convert.ToInt32(_dtrDataReader["DEFAULT_LANGUAGE"]);
                DESCRIPTION = (_dtrDataReader["DESCRIPTION"] != DBNull.Value) ? (string)_dtrDataReader["DESCRIPTION"] : "";
                CRG_BRN_ID = Convert.ToInt32(_dtrDataReader["CRG_BRN_ID"]);
                MOBILE = (_dtrDataReader["MOBILE"] != DBNull.Value) ? (string)_dtrDataReader["MOBILE"] : "";
            }
            // Closing the reader also closes the connection through CloseConnection. The later
            // Close call on the connection is therefore harmless.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
            _conConnection.Close();
            _conConnection.Dispose();
        }

        /// <summary>
        /// Returns a live reader over CSR_USERS_Load_All. The caller owns it and must close or
        /// dispose it, because closing the reader is what releases the connection
        /// (CommandBehavior.CloseConnection).
        /// </summary>
        public SqlDataReader LoadAll()
        {
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CSR_USERS_Load_All";
                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // On failure, the connection and command are released only if the connection
                // reached the Open state. A failure inside Open leaves the connection closed, so
                // nothing needs releasing there.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // The caller receives a plain Exception that carries the original message and the
                // original's InnerException, not the original exception itself. Catch blocks
                // looking for SqlException therefore do not match errors from this method.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
        /// <summary>
        /// Calls CUSTOME_CSR_USERS_UPDATE to set the user's expiry date and status according to
        /// Type, and returns the procedure's message after UtilitiesDAL.GetOutputParameter converts
        /// it. The P_ERR_MSG argument is not bound, because the parameter of that name is
        /// output-only.
        /// </summary>
        public string CUSTOME_CSR_USERS_UPDATE(string USERNAME, DateTime ExpiryDate, int Status, int Type, string P_ERR_MSG)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;

            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CUSTOME_CSR_USERS_UPDATE";
            // Parameter names here have no "@" prefix. SqlClient accepts this, but the indexer at
            // the end must use the same "P_ERR_MSG" spelling to find the parameter.
            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", SqlDbType.Char);
            _ERR_MSG.Direction = ParameterDirection.Output;
            // As a fixed-length Char output of size 200, a shorter message can come back padded
            // with trailing spaces, unlike the trimmed NVarChar message in Insert.
            _ERR_MSG.Size = 200;
            _ERR_MSG.Value = null;
            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", SqlDbType.VarChar);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = USERNAME;
            _EXPIRY_DATE = _cmdCommand.Parameters.Add("P_EXPIRY_DATE", SqlDbType.DateTime);
            _EXPIRY_DATE.Direction = ParameterDirection.Input;
            _EXPIRY_DATE.Value = ExpiryDate;
            _STATUS = _cmdCommand.Parameters.Add("P_STATUS", SqlDbType.Int);
            _STATUS.Direction = ParameterDirection.Input;
            _STATUS.Value = Status;
            SqlParameter p_Type = _cmdCommand.Parameters.Add("P_TYPE", SqlDbType.Int);
            p_Type.Direction = ParameterDirection.Input;
            p_Type.Value = Type;
            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();
            // The raw output value, which may be DBNull, is passed to GetOutputParameter rather
            // than converted here.
            return JalvoTro.DAL.UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERR_MSG"].Value);
        }

    }
}
