/*
 * Sends user account changes to Oracle stored procedures in the DBPKG_SECURITY_BUSINESS package: a
 * password reset, an update of directory-sourced fields, and a full user record update. Each
 * method follows the same path. It creates a new connection and command in the shared
 * _conConnection and _cmdCommand fields, binds each argument to a named parameter field of this
 * partial class, hands the connection to UtilitiesDAL.ProcessConnection, and executes. It then
 * reads the error-message output parameter. Because those fields belong to the instance, every
 * call on the same object overwrites them. On any failure, each method logs through
 * LogLibrary.WriteErrorLog and rethrows a new exception whose message is what that call returns.
 */
using System;
using System.Data;
using Oracle.DataAccess.Client;
using OBRITIX.Framework.Common;
using JalvoTro.DAL;

namespace Securities.DAL.DataBase
{
    public partial class USERS_DAL
    {
        /// <summary>
        /// Returns the text of the procedure's P_ERROR_MSG output without inspecting it, so the
        /// caller decides whether the reset succeeded. P_ERROR_CODE is bound as an output but its
        /// value is not read here. PASSWORD is passed to the procedure exactly as received.
        /// </summary>
        public string ResetPassword(string USERNAME, string PASSWORD, string MODIFY_BY)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                // Declared outside the using blocks so the message read inside them is still in
                // scope for the return after both objects are disposed.
                var RetVal = "";
                // Disposing in this nested order releases the command first and then the
                // connection, whether the body returns or throws.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.RESET_PASSWORD";
                        // Both error outputs are Varchar2, and the provider needs Size to reserve
                        // an output buffer. 4000 characters is the largest message this call can
                        // bring back.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;
                        _PASSWORD = _cmdCommand.Parameters.Add("P_PASSWORD", OracleDbType.Varchar2);
                        _PASSWORD.Direction = ParameterDirection.Input;
                        _PASSWORD.Value = PASSWORD;
                        _MODIFY_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", OracleDbType.NVarchar2);
                        _MODIFY_BY.Direction = ParameterDirection.Input;
                        // A null MODIFY_BY is sent as DBNull.Value, which the database sees as
                        // NULL. Only this argument gets that mapping here; USERNAME and PASSWORD
                        // are assigned as they come.
                        _MODIFY_BY.Value = MODIFY_BY ?? (object)DBNull.Value;

                        // Runs after the connection string is set and before execution, so
                        // whatever ProcessConnection does to the connection happens before the
                        // procedure is called.
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // With BindByName the provider matches parameters to the procedure's
                        // arguments by their names. Without it, ODP.NET binds by position, and the
                        // order of the Add calls above would then have to match the procedure
                        // signature.
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The message is looked up by name from the Parameters collection rather
                        // than through the _ERR_MSG field, so it reads the value attached to this
                        // command.
                        RetVal = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                    }
                }
                return RetVal;
            }
            catch (Exception ex)
            {
                // Runs for failures at any step, including ones thrown after the using blocks have
                // already disposed these objects.
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The rethrown exception's message is whatever WriteErrorLog returns. Its inner
                // exception is the caught exception's own InnerException, not the caught exception
                // itself.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }

        }

        /// <summary>
        /// Updates the name, status, contact and audit fields through UPDATE_USERS_ACTIVE_DIR. The
        /// output here is named P_ERR_MSG, unlike the P_ERROR_MSG used by the other two methods,
        /// and no error-code output is bound.
        /// </summary>
        public string UpdateAD(string USERNAME, string NAME, string NAME2, string SHORT_NAME, int STATUS, DateTime STATUS_DATE, string EMAIL, string MOBILE, string MODIFY_BY, DateTime MODIFICATION_DATE)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.UPDATE_USERS_ACTIVE_DIR";
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;
                        // USERNAME and NAME are passed as given. NAME2, SHORT_NAME, EMAIL, MOBILE
                        // and MODIFY_BY turn a C# null into DBNull.Value so the procedure receives
                        // NULL.
                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;
                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2 ?? (object)DBNull.Value;
                        _SHORT_NAME = _cmdCommand.Parameters.Add("P_SHORT_NAME", OracleDbType.Varchar2);
                        _SHORT_NAME.Direction = ParameterDirection.Input;
                        _SHORT_NAME.Value = SHORT_NAME ?? (object)DBNull.Value;
                        _STATUS = _cmdCommand.Parameters.Add("P_STATUS", OracleDbType.Int32);
                        _STATUS.Direction = ParameterDirection.Input;
                        // STATUS and the two DateTime arguments are value types, so they are
                        // always sent with a value and can never be NULL from this method.
                        _STATUS.Value = STATUS;
                        _STATUS_DATE = _cmdCommand.Parameters.Add("P_STATUS_DATE", OracleDbType.Date);
                        _STATUS_DATE.Direction = ParameterDirection.Input;
                        _STATUS_DATE.Value = STATUS_DATE;
                        _EMAIL = _cmdCommand.Parameters.Add("P_EMAIL", OracleDbType.Varchar2);
                        _EMAIL.Direction = ParameterDirection.Input;
                        _EMAIL.Value = EMAIL ?? (object)DBNull.Value;
                        _MOBILE = _cmdCommand.Parameters.Add("P_MOBILE", OracleDbType.Varchar2);
                        _MOBILE.Direction = ParameterDirection.Input;
                        _MOBILE.Value = MOBILE ?? (object)DBNull.Value;
                        _MODIFY_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", OracleDbType.NVarchar2);
                        _MODIFY_BY.Direction = ParameterDirection.Input;
                        _MODIFY_BY.Value = MODIFY_BY ?? (object)DBNull.Value;
                        _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", OracleDbType.Date);
                        _MODIFICATION_DATE.Direction = ParameterDirection.Input;
                        _MODIFICATION_DATE.Value = MODIFICATION_DATE;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The output is turned into text before any check. Success is recognised
                        // only by the literal text null, so the value returned to the caller can
                        // only be that text or a null reference.
                        var returnValue = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        // Any other text is treated as an error, including an empty string. For
                        // example, a message of "User not found" goes into the thrown exception,
                        // while the text null falls through to the return.
                        if (returnValue != null && returnValue != "null")
                        {
                            // This throw happens inside the try, so the catch below logs it and
                            // rethrows it wrapped. The caller therefore sees the message
                            // WriteErrorLog returns, not this raw text.
                            throw new Exception(returnValue.ToString());
                        }
                        // Closing here comes before the using blocks end; the disposal that
                        // follows also releases the connection.
                        _conConnection.Close();
                        return returnValue;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                // Unlike ResetPassword, this wraps only the logged message and does not attach any
                // inner exception.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }

        /// <summary>
        /// Writes the full user record through UPD_CSR_USERS_OVER and uses the same success test as
        /// UpdateAD on its P_ERROR_MSG output. Several procedure inputs are fixed here rather than
        /// taken from the arguments: P_SYNC_SOURCE, P_SYNC_DATE and P_SIGNATURE.
        /// </summary>
        public string Update(string USERNAME, string NAME, string NAME2, string SHORT_NAME, DateTime EFFECTIVE_DATE, DateTime EXPIRY_DATE, int STATUS, DateTime STATUS_DATE, string IP_ADDRESS, string PASSWORD, string PATH, string DEFAULT_IP_ADDRESS, string EMAIL, int FAILED_LOGIN_ATTEMPTS, DateTime? BIRTH_DATE, string PICTURE, int UI_THEME, string DESCRIPTION, int CRG_BRN_ID, string MOBILE, bool? ResetPassword, string LOGIN_USER, int? CHANNEL, int CSR_PROF_ID, int IS_EXTERNAL_USER, int? CREDIT_USER_LIMIT, int? DEBIT_USER_LIMIT, int SIGNATURE, string MODIFY_BY, DateTime MODIFICATION_DATE, int? UserType, int Is_Portal, int? USER_DEFAULT_PAGE_SMU_ID, int? USER_DEFAULT_PAGE_APP_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.UPD_CSR_USERS_OVER";

                        // P_ERROR_CODE is bound as an output so the procedure has somewhere to
                        // write it, but only P_ERROR_MSG is read after execution.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;
                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;
                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2 ?? (object)DBNull.Value;
                        _SHORT_NAME = _cmdCommand.Parameters.Add("P_SHORT_NAME", OracleDbType.Varchar2);
                        _SHORT_NAME.Direction = ParameterDirection.Input;
                        _SHORT_NAME.Value = SHORT_NAME ?? (object)DBNull.Value;
                        _EFFECTIVE_DATE = _cmdCommand.Parameters.Add("P_EFFECTIVE_DATE", OracleDbType.Date);
                        _EFFECTIVE_DATE.Direction = ParameterDirection.Input;
                        _EFFECTIVE_DATE.Value = EFFECTIVE_DATE;
                        _EXPIRY_DATE = _cmdCommand.Parameters.Add("P_EXPIRY_DATE", OracleDbType.Date);
                        _EXPIRY_DATE.Direction = ParameterDirection.Input;
                        _EXPIRY_DATE.Value = EXPIRY_DATE;
                        // IP_ADDRESS and PASSWORD are assigned without a null mapping, unlike PATH
                        // and DEFAULT_IP_ADDRESS just after them.
                        _IP_ADDRESS = _cmdCommand.Parameters.Add("P_IP_ADDRESS", OracleDbType.Varchar2);
                        _IP_ADDRESS.Direction = ParameterDirection.Input;
                        _IP_ADDRESS.Value = IP_ADDRESS;
                        _PASSWORD = _cmdCommand.Parameters.Add("P_PASSWORD", OracleDbType.Varchar2);
                        _PASSWORD.Direction = ParameterDirection.Input;
                        _PASSWORD.Value = PASSWORD;
                        _PATH = _cmdCommand.Parameters.Add("P_PATH", OracleDbType.Varchar2);
                        _PATH.Direction = ParameterDirection.Input;
                        _PATH.Value = PATH ?? (object)DBNull.Value;
                        _DEFAULT_IP_ADDRESS = _cmdCommand.Parameters.Add("P_DEFAULT_IP_ADDRESS", OracleDbType.Varchar2);
                        _DEFAULT_IP_ADDRESS.Direction = ParameterDirection.Input;
                        _DEFAULT_IP_ADDRESS.Value = DEFAULT_IP_ADDRESS ?? (object)DBNull.Value;
                        _EMAIL = _cmdCommand.Parameters.Add("P_EMAIL", OracleDbType.Varchar2);
                        _EMAIL.Direction = ParameterDirection.Input;
                        _EMAIL.Value = EMAIL ?? (object)DBNull.Value;
                        _FAILED_LOGIN_ATTEMPTS = _cmdCommand.Parameters.Add("P_FAILED_LOGIN_ATTEMPTS", OracleDbType.Int16);
                        _FAILED_LOGIN_ATTEMPTS.Direction = ParameterDirection.Input;
                        _FAILED_LOGIN_ATTEMPTS.Value = FAILED_LOGIN_ATTEMPTS;
                        _BIRTH_DATE = _cmdCommand.Parameters.Add("P_BIRTH_DATE", OracleDbType.Date);
                        _BIRTH_DATE.Direction = ParameterDirection.Input;
                        // A nullable date is unwrapped before boxing. For example, a birth date of
                        // 1990-05-01 is sent as that date, and a missing one becomes NULL.
                        _BIRTH_DATE.Value = BIRTH_DATE.HasValue ? (object)BIRTH_DATE.Value : DBNull.Value;
                        _PICTURE = _cmdCommand.Parameters.Add("P_PICTURE", OracleDbType.Varchar2);
                        _PICTURE.Direction = ParameterDirection.Input;
                        _PICTURE.Value = PICTURE ?? (object)DBNull.Value;
                        _UI_THEME = _cmdCommand.Parameters.Add("P_UI_THEME", OracleDbType.Int16);
                        _UI_THEME.Direction = ParameterDirection.Input;
                        _UI_THEME.Value = UI_THEME;
                        _DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", OracleDbType.Varchar2);
                        _DESCRIPTION.Direction = ParameterDirection.Input;
                        // Here an empty string is also treated as missing: "" and null both go out
                        // as NULL, while "Teller" goes out unchanged. The other string arguments
                        // only map null this way.
                        _DESCRIPTION.Value = string.IsNullOrEmpty(DESCRIPTION) ? (object)DBNull.Value : DESCRIPTION;
                        _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", OracleDbType.Int32);
                        _CRG_BRN_ID.Direction = ParameterDirection.Input;
                        _CRG_BRN_ID.Value = CRG_BRN_ID;
                        _SYNC_SOURCE = _cmdCommand.Parameters.Add("P_SYNC_SOURCE", OracleDbType.NVarchar2);
                        _SYNC_SOURCE.Direction = ParameterDirection.Input;
                        // Every call from this method marks the sync source as the constant "DB"
                        // and sends a NULL sync date. Neither value comes from the caller.
                        _SYNC_SOURCE.Value = "DB";
                        _SYNC_DATE = _cmdCommand.Parameters.Add("P_SYNC_DATE", OracleDbType.Date);
                        _SYNC_DATE.Direction = ParameterDirection.Input;
                        _SYNC_DATE.Value = DBNull.Value;
                        _MOBILE = _cmdCommand.Parameters.Add("P_MOBILE", OracleDbType.Varchar2);
                        _MOBILE.Direction = ParameterDirection.Input;
                        _MOBILE.Value = MOBILE ?? (object)DBNull.Value;
                        _USER_TYPE = _cmdCommand.Parameters.Add("P_USER_TYPE", OracleDbType.Int16);
                        _USER_TYPE.Direction = ParameterDirection.Input;
                        // When UserType has a value, boxing the nullable boxes its underlying int,
                        // so 3 goes out as 3. When it has none, the parameter is NULL.
                        _USER_TYPE.Value = UserType.HasValue ? (object)UserType : DBNull.Value;
                        _CSR_PROF_ID = _cmdCommand.Parameters.Add("P_CSR_PROF_ID", OracleDbType.Int32);
                        _CSR_PROF_ID.Direction = ParameterDirection.Input;
                        _CSR_PROF_ID.Value = CSR_PROF_ID;
                        _IS_EXTERNAL_USER = _cmdCommand.Parameters.Add("P_IS_EXTERNAL_USER", OracleDbType.Int16);
                        _IS_EXTERNAL_USER.Direction = ParameterDirection.Input;
                        _IS_EXTERNAL_USER.Value = IS_EXTERNAL_USER;
                        _CREDIT_USER_LIMIT = _cmdCommand.Parameters.Add("P_CREDIT_USER_LIMIT", OracleDbType.Decimal);
                        _CREDIT_USER_LIMIT.Direction = ParameterDirection.Input;
                        // The credit and debit limits are declared Decimal on the Oracle side but
                        // arrive as nullable ints. For example, 5000 is sent as 5000, and no value
                        // becomes NULL.
                        _CREDIT_USER_LIMIT.Value = CREDIT_USER_LIMIT.HasValue ? (object)CREDIT_USER_LIMIT.Value : DBNull.Value;
                        _DEBIT_USER_LIMIT = _cmdCommand.Parameters.Add("P_DEBIT_USER_LIMIT", OracleDbType.Decimal);
                        _DEBIT_USER_LIMIT.Direction = ParameterDirection.Input;
                        _DEBIT_USER_LIMIT.Value = DEBIT_USER_LIMIT.HasValue ? (object)DEBIT_USER_LIMIT.Value : DBNull.Value;
                        _SIGNATURE = _cmdCommand.Parameters.Add("P_SIGNATURE", OracleDbType.Blob);
                        _SIGNATURE.Direction = ParameterDirection.Input;
                        // P_SIGNATURE is always bound as a NULL Blob, whatever value the SIGNATURE
                        // argument carries.
                        _SIGNATURE.Value = DBNull.Value;
                        _MODIFY_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", OracleDbType.NVarchar2);
                        _MODIFY_BY.Direction = ParameterDirection.Input;
                        _MODIFY_BY.Value = MODIFY_BY ?? (object)DBNull.Value;
                        _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", OracleDbType.Date);
                        _MODIFICATION_DATE.Direction = ParameterDirection.Input;
                        _MODIFICATION_DATE.Value = MODIFICATION_DATE;

                        // The last four inputs follow the audit fields, which is allowed because
                        // binding is by name. Their position in this list does not need to match
                        // the procedure signature.
                        _CHANNEL = _cmdCommand.Parameters.Add("P_CHANNEL", OracleDbType.Int16);
                        _CHANNEL.Direction = ParameterDirection.Input;
                        _CHANNEL.Value = CHANNEL.HasValue ? (object)CHANNEL : DBNull.Value;
                        _IS_PORTAL = _cmdCommand.Parameters.Add("P_IS_PORTAL", OracleDbType.Int16);
                        _IS_PORTAL.Direction = ParameterDirection.Input;
                        _IS_PORTAL.Value = Is_Portal;
                        _USER_DEFAULT_PAGE_SMU_ID = _cmdCommand.Parameters.Add("P_USER_DEFAULT_PAGE_SMU_ID", OracleDbType.Int32);
                        _USER_DEFAULT_PAGE_SMU_ID.Direction = ParameterDirection.Input;
                        // Both default-page identifiers are optional. A value is sent as-is, and
                        // an absent one is sent as NULL.
                        _USER_DEFAULT_PAGE_SMU_ID.Value = USER_DEFAULT_PAGE_SMU_ID.HasValue ? (object)USER_DEFAULT_PAGE_SMU_ID : DBNull.Value;
                        _USER_DEFAULT_PAGE_APP_ID = _cmdCommand.Parameters.Add("P_USER_DEFAULT_PAGE_APP_ID", OracleDbType.Int16);
                        _USER_DEFAULT_PAGE_APP_ID.Direction = ParameterDirection.Input;
                        _USER_DEFAULT_PAGE_APP_ID.Value = USER_DEFAULT_PAGE_APP_ID.HasValue ? (object)USER_DEFAULT_PAGE_APP_ID : DBNull.Value;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // Set after all parameters are added but before execution, which is the
                        // only point where the binding mode takes effect.
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        var returnValue = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        // The same rule as in UpdateAD applies: anything other than the text null
                        // becomes an exception. That exception is then caught just below, logged
                        // and rethrown, so a business error from the procedure reaches the caller
                        // as the logged message.
                        if (returnValue != null && returnValue != "null")
                        {
                            throw new Exception(returnValue.ToString());
                        }
                        _conConnection.Close();
                        return returnValue;
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached both for database or binding errors and for the error-message exception
                // thrown above; in both cases the caller gets a new exception built from the log
                // result.
                _conConnection.Close();
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }
    }
}
