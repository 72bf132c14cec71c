/*
 * Calls Oracle stored procedures to answer two yes/no questions about a user, to fetch the user's
 * last successful and failed login times, and to load the user's full record into the caller's ref
 * variables. Each method builds a new OracleConnection and OracleCommand, stores them and the
 * parameter handles in instance fields of USERS_DAL, opens the connection through
 * UtilitiesDAL.ProcessConnection, executes, and then reads either output parameters or a data
 * reader. Because those handles live in instance fields, each call replaces the ones left by the
 * previous call, so calls on one instance must not overlap. Only GetLoginUserInfo and Load catch
 * errors; they log them and rethrow.
 */
using System;
using System.Data;
using Oracle.DataAccess.Client;
using Oracle.DataAccess.Types;
using OBRITIX.Framework.Common;
using JalvoTro.DAL;
using JalvoTro.BLL;

namespace Securities.DAL.DataBase
{
    /// <summary>
    /// USERS_DAL DAL for object USERS
    /// </summary>
    public partial class USERS_DAL
    {
        #region Public Methods

        /// <summary>
        /// Returns true only when the procedure's P_CAN_CHANGE_LABEL output, turned into text, is
        /// exactly "1" (output 1 gives "1" and true); any other text, such as "0", gives false.
        /// </summary>
        public bool CanChangeLabel(string P_USERNAME, int COM_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;

            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.USER_CAN_CHANGE_LABLE";

            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = P_USERNAME;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = COM_ID;

            _P_CAN_CHANGE_LABEL = _cmdCommand.Parameters.Add("P_CAN_CHANGE_LABEL", OracleDbType.Int32);
            _P_CAN_CHANGE_LABEL.Direction = ParameterDirection.Output;
            // The output parameter starts empty so its value after execution comes only from the
            // procedure.
            _P_CAN_CHANGE_LABEL.Value = null;

            //Checks the current connection state and open the connection if required.

            UtilitiesDAL.ProcessConnection(_conConnection);

            // ODP.NET binds parameters by position unless BindByName is set; with it set, the
            // three parameters are matched to the procedure by name and their order of addition
            // does not matter.
            _cmdCommand.BindByName = true;

            //Executes the Command
            _cmdCommand.ExecuteNonQuery();

            // The output value stays in the parameter collection after the connection closes, so
            // the connection can be closed before the value is read.
            _conConnection.Close();

            return Convert.ToBoolean(_cmdCommand.Parameters["P_CAN_CHANGE_LABEL"].Value.ToString().Equals("1"));

        }
        /// <summary>
        /// Runs the procedure as a reader and returns true only when the IS_USER_ADMIN column of
        /// the first row equals 1. No BindByName is set here, so the single parameter is bound by
        /// position.
        /// </summary>
        public bool IsUserCompanyAdmin(string P_USERNAME)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;

            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_IS_USER_COMPANY_ADMIN";

            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = P_USERNAME;

            //Checks the current connection state and open the connection if required.

            UtilitiesDAL.ProcessConnection(_conConnection);

            // Execute the command 
            _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

            // The result of Read is not checked; if the procedure returns no row, reading the
            // column below throws instead of returning false.
            _dtrDataReader.Read();

            // A DBNull in this column makes Convert.ToInt16 throw; a value of 0 gives false and 1
            // gives true.
            short IS_USER_ADMIN = Convert.ToInt16(_dtrDataReader["IS_USER_ADMIN"]);

            // The reader was opened with CloseConnection, but the connection is closed here
            // directly rather than through the reader.
            _conConnection.Close();

            return IS_USER_ADMIN == 1;
        }

        /// <summary>
        /// Fills the two ref strings with the last successful and last failed login times for
        /// USERNAME; each string is left exactly as the caller passed it when the procedure returns
        /// no date for it.
        /// </summary>
        public void GetLoginUserInfo(string USERNAME, ref string _LAST_LOGIN_SUCC, ref string _LAST_LOGIN_FAIL)
        {
            // Declaring Objects of the class parameters

            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            try
            {
                // The using blocks dispose the connection and command when the block ends,
                // including when an exception leaves it before the catch runs.
                using (_conConnection)
                {

                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.GET_LAST_SUCCESS_FAIL_LOGIN";
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;


                        // Date output parameters come back as OracleDate values, which is why the
                        // reads below cast to OracleDate.
                        _LAST_LOGIN_SUCCESSFUL = _cmdCommand.Parameters.Add("P_LAST_SUCCESSFUL", OracleDbType.Date);
                        _LAST_LOGIN_SUCCESSFUL.Direction = ParameterDirection.Output;

                        _LAST_LOGIN_FAILED = _cmdCommand.Parameters.Add("P_LAST_FAILED", OracleDbType.Date);
                        _LAST_LOGIN_FAILED.Direction = ParameterDirection.Output;

                        //Checks the current connection state and open the connection if required.

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;

                        //Executes the Command
                        _cmdCommand.ExecuteNonQuery();

                        // A missing date is recognised by its text being "null"; otherwise the
                        // OracleDate's DateTime is turned into a string in the current culture's
                        // default format.
                        if (_cmdCommand.Parameters["P_LAST_SUCCESSFUL"].Value.ToString() != "null") { _LAST_LOGIN_SUCC = ((OracleDate)_cmdCommand.Parameters["P_LAST_SUCCESSFUL"].Value).Value.ToString(); }
                        if (_cmdCommand.Parameters["P_LAST_FAILED"].Value.ToString() != "null") { _LAST_LOGIN_FAIL = ((OracleDate)_cmdCommand.Parameters["P_LAST_FAILED"].Value).Value.ToString(); }
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception exc)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The thrown exception's message is whatever LogLibrary.WriteErrorLog returns for
                // the caught exception, and its inner exception is the caught exception's own
                // inner exception, not the caught exception itself.
                throw new Exception(LogLibrary.WriteErrorLog(exc), exc.InnerException);

            }
        }

        /// <summary>
        /// Load USERS
        /// </summary>
        public void Load(ref string USERNAME, ref string NAME, ref string NAME2, ref string SHORT_NAME,
                          ref DateTime EFFECTIVE_DATE, ref DateTime EXPIRY_DATE, ref int STATUS, ref DateTime STATUS_DATE, ref string IP_ADDRESS, ref string PASSWORD, ref string PATH, ref string DEFAULT_IP_ADDRESS, ref int CRG_COM_ID, ref string EMAIL, ref int FAILED_LOGIN_ATTEMPTS, ref DateTime? BIRTH_DATE, ref string PICTURE, ref int UI_THEME, ref int DEFAULT_LANGUAGE, ref string DESCRIPTION, ref int CRG_BRN_ID, ref string MOBILE, ref int? MAX_NO_OF_SESSION,
            ref int? USER_TYPE, ref int IS_DEFAULT_LANDING, ref string FORGOT_EMAIL_BODY, ref string FORGOT_EMAIL_SENDER, ref string FORGOT_EMAIL_SUBJECT, ref int Prof_ID, ref int? RESET_LOCKOUT, ref int? CHANNEL, ref int CSR_PROF_ID, ref DateTime? LOCKED_UNTIL,
            ref int IS_EXTERNAL_USER, ref int? CREDIT_USER_LIMIT, ref int? DEBIT_USER_LIMIT, ref int GROUP_TYPE, ref int? IS_ADMIN_CLOUD, ref int? IS_CLOUD_USER, ref int IS_PORTAL, ref int DO_SYSTEM_TOUR, ref int? DEFAULT_PAGE_SMU_ID, ref int? DEFAULT_PAGE_APP_ID)
        {
            // Declaring Objects of the class parameters
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            // Passes USERNAME to CSR_USERS_Load and copies the first row of the returned ref
            // cursor into the ref parameters. When the cursor has no rows, every ref parameter
            // keeps the value the caller passed in.
            try
            {
                using (_conConnection)
                {

                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_Load";
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;

                        // With a RefCursor output parameter, ODP.NET's ExecuteReader returns a
                        // reader over that cursor's rows.
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        //Checks the current connection state and open the connection if required.
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;

                        // Execute the command
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        //Read if any rows were returned
                        if (_dtrDataReader.HasRows)
                        {
                            // Only the first row is read; any further rows are ignored.
                            _dtrDataReader.Read();

                            //Fill Parameters from the database table column values
                            USERNAME = Convert.ToString(_dtrDataReader["USERNAME"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            // For text columns that may be NULL, DBNull becomes an empty string;
                            // the direct cast to string expects the column to come back as text.
                            // Convert.ToString, used for USERNAME and NAME, also yields an empty
                            // string for DBNull.
                            NAME2 = (_dtrDataReader["NAME2"] != System.DBNull.Value) ? (string)_dtrDataReader["NAME2"] : "";
                            SHORT_NAME = (_dtrDataReader["SHORT_NAME"] != System.DBNull.Value) ? (string)_dtrDataReader["SHORT_NAME"] : "";
                            // Convert.ToDateTime and Convert.ToInt32 throw on DBNull, so the
                            // columns read this way without a DBNull check must hold a value.
                            EFFECTIVE_DATE = Convert.ToDateTime(_dtrDataReader["EFFECTIVE_DATE"]);
                            EXPIRY_DATE = Convert.ToDateTime(_dtrDataReader["EXPIRY_DATE"]);
                            STATUS = Convert.ToInt32(_dtrDataReader["STATUS"]);
                            STATUS_DATE = Convert.ToDateTime(_dtrDataReader["STATUS_DATE"]);
                            IP_ADDRESS = Convert.ToString(_dtrDataReader["IP_ADDRESS"]);
                            PASSWORD = Convert.ToString(_dtrDataReader["PASSWORD"]);
                            PATH = (_dtrDataReader["PATH"] != System.DBNull.Value) ? (string)_dtrDataReader["PATH"] : "";
                            DEFAULT_IP_ADDRESS = (_dtrDataReader["DEFAULT_IP_ADDRESS"] != System.DBNull.Value) ? (string)_dtrDataReader["DEFAULT_IP_ADDRESS"] : "";
                            CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            EMAIL = (_dtrDataReader["EMAIL"] != System.DBNull.Value) ? (string)_dtrDataReader["EMAIL"] : "";
                            FAILED_LOGIN_ATTEMPTS = Convert.ToInt32(_dtrDataReader["FAILED_LOGIN_ATTEMPTS"]);
                            // Nullable columns read with this pattern map DBNull to null and any
                            // other value to its converted number or date.
                            BIRTH_DATE = (_dtrDataReader["BIRTH_DATE"] == System.DBNull.Value) ? null : (DateTime?)Convert.ToDateTime(_dtrDataReader["BIRTH_DATE"]);
                            PICTURE = (_dtrDataReader["PICTURE"] != System.DBNull.Value) ? (string)_dtrDataReader["PICTURE"] : "";
                            UI_THEME = Convert.ToInt32(_dtrDataReader["UI_THEME"]);
                            DEFAULT_LANGUAGE = Convert.ToInt32(_dtrDataReader["DEFAULT_LANGUAGE"]);
                            DESCRIPTION = (_dtrDataReader["DESCRIPTION"] != System.DBNull.Value) ? (string)_dtrDataReader["DESCRIPTION"] : "";
                            CRG_BRN_ID = Convert.ToInt32(_dtrDataReader["CRG_BRN_ID"]);
                            MOBILE = (_dtrDataReader["MOBILE"] != System.DBNull.Value) ? (string)_dtrDataReader["MOBILE"] : "";
                            // CHANNEL is nullable but gets -1, not null, when the column is
                            // DBNull; otherwise its text is parsed, so a value of 3 gives 3.
                            CHANNEL = (_dtrDataReader["CHANNEL"] != System.DBNull.Value) ? int.Parse(_dtrDataReader["CHANNEL"].ToString()) : -1;
                            MAX_NO_OF_SESSION = (_dtrDataReader["MAX_NO_OF_SESSION"] == System.DBNull.Value) ? null : (int?)Convert.ToInt32(_dtrDataReader["MAX_NO_OF_SESSION"]);
                            USER_TYPE = (_dtrDataReader["USER_TYPE"] == System.DBNull.Value) ? null : (int?)Convert.ToInt32(_dtrDataReader["USER_TYPE"]);
                            IS_DEFAULT_LANDING = Convert.ToInt32(_dtrDataReader["IS_DEFAULT_LANDING"]);
                            FORGOT_EMAIL_SENDER = Convert.ToString(_dtrDataReader["FORGOT_EMAIL_SENDER"]);
                            FORGOT_EMAIL_SUBJECT = Convert.ToString(_dtrDataReader["FORGOT_EMAIL_SUBJECT"]);
                            // The PROFILE_ID column fills the Prof_ID parameter.
                            Prof_ID = Convert.ToInt32(_dtrDataReader["PROFILE_ID"]);
                            RESET_LOCKOUT = (_dtrDataReader["RESET_LOCKOUT"] == System.DBNull.Value) ? null : (int?)Convert.ToInt32(_dtrDataReader["RESET_LOCKOUT"]);
                            LOCKED_UNTIL = (_dtrDataReader["LOCKED_UNTIL"] == System.DBNull.Value) ? null : (DateTime?)Convert.ToDateTime(_dtrDataReader["LOCKED_UNTIL"]);
                            IS_EXTERNAL_USER = Convert.ToInt32(_dtrDataReader["IS_EXTERNAL_USER"]);
                            CREDIT_USER_LIMIT = (_dtrDataReader["CREDIT_USER_LIMIT"] == System.DBNull.Value) ? null : (int?)Convert.ToInt32(_dtrDataReader["CREDIT_USER_LIMIT"]);
                            DEBIT_USER_LIMIT = (_dtrDataReader["DEBIT_USER_LIMIT"] == System.DBNull.Value) ? null : (int?)Convert.ToInt32(_dtrDataReader["DEBIT_USER_LIMIT"]);
                            // GROUP_TYPE, IS_PORTAL and DO_SYSTEM_TOUR get 0 when their columns
                            // are DBNull.
                            GROUP_TYPE = (_dtrDataReader["GROUP_TYPE"] != System.DBNull.Value) ? Convert.ToInt32(_dtrDataReader["GROUP_TYPE"]) : 0;
                            // The IS_CLOUD_ADMIN column fills the IS_ADMIN_CLOUD parameter.
                            IS_ADMIN_CLOUD = (_dtrDataReader["IS_CLOUD_ADMIN"] == System.DBNull.Value) ? null : (int?)Convert.ToInt32(_dtrDataReader["IS_CLOUD_ADMIN"]);
                            IS_CLOUD_USER = (_dtrDataReader["IS_CLOUD_USER"] == System.DBNull.Value) ? null : (int?)Convert.ToInt32(_dtrDataReader["IS_CLOUD_USER"]);
                            IS_PORTAL = (_dtrDataReader["IS_PORTAL"] != System.DBNull.Value) ? Convert.ToInt32(_dtrDataReader["IS_PORTAL"]) : 0;
                            DO_SYSTEM_TOUR = (_dtrDataReader["DO_SYSTEM_TOUR"] != System.DBNull.Value) ? Convert.ToInt32(_dtrDataReader["DO_SYSTEM_TOUR"]) : 0;
                            // Both default page ids are nullable but get 0, not null, when the
                            // column is DBNull, so a caller sees 0 for a missing page.
                            DEFAULT_PAGE_SMU_ID = (_dtrDataReader["DEFAULT_PAGE_SMU_ID"] != System.DBNull.Value) ? Convert.ToInt32(_dtrDataReader["DEFAULT_PAGE_SMU_ID"]) : 0;
                            DEFAULT_PAGE_APP_ID = (_dtrDataReader["DEFAULT_PAGE_APP_ID"] != System.DBNull.Value) ? Convert.ToInt32(_dtrDataReader["DEFAULT_PAGE_APP_ID"]) : 0;

                        }
                        // Close object
                        _dtrDataReader.Close();
                        // Because the reader was opened with CloseConnection, closing it also
                        // closes the connection; the Close and Dispose calls that follow, and the
                        // using blocks, then find it already closed.
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();


                    }
                }
            }
            catch (Exception exc)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Logs the error and rethrows in the same way as GetLoginUserInfo, so callers see
                // the logged message rather than the original exception type.
                throw new Exception(LogLibrary.WriteErrorLog(exc), exc.InnerException);

            }
        }
        #endregion
    }// end class USERS_DAL

}//End of namespace Securities.DAL.DataBase
