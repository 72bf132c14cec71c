/*
 * Calls four MySQL stored procedures used in multi-factor sign-in: reading a company's
 * multi-factor settings, generating a verification code, storing a code for a user and company,
 * and checking a code a user enters. Each method builds a new connection and stored-procedure
 * command in the shared instance fields, adds its parameters by name, runs the command once and
 * reads output values back by the same names. The insert and verify calls turn a non-blank
 * P_ERROR_MSG into an exception. Three of the four methods pass errors through
 * LogLibrary.WriteErrorLog and throw a new exception that uses its returned text as the message.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;
using JalvoTro.DAL;
using OBRITIX.Framework.Common;

namespace Securities.DAL.DataBase
{
    /// <summary>
    /// Every method overwrites the connection, command and parameter fields, so after a call they
    /// refer only to that call's objects.
    /// </summary>
    public class MultiFactorAuthintication_DAL_MySQL
    {
        MySqlConnection _conConnection;
        MySqlCommand _cmdCommand;
        /// <summary>
        /// Read from UtilitiesDAL when the instance is created, so a later change to that setting
        /// does not reach an existing instance.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.MySQLConnectionString;
        /// <summary>
        /// Parameter handles are re-created on each call's own command, so a handle left from an
        /// earlier call belongs to that earlier command.
        /// </summary>
        MySqlParameter _USERNAME;
        MySqlParameter _CRG_COM_ID;
        MySqlParameter _ERR_CODE;
        MySqlParameter _VERIFICATION_CODE; 
        MySqlParameter _ERROR_MSG;
        MySqlParameter _IS_MULTI_AUTH;
        MySqlParameter _IS_SSO_MULTI_AUTH;
        MySqlParameter _IS_OUTSIDE_WORKING_HOURS;
        MySqlParameter _AUTH_TYPE;
        MySqlParameter _VALIDITY_PERIOD;
        MySqlParameter _RETURN_VAL;
        MySqlParameter _ID;
        /// <summary>
        /// Returns whether multi-factor authentication is on for company CRG_COM_ID, and sets the
        /// out flags for the SSO unified option and the outside-working-hours option. The error,
        /// authentication type and validity period outputs are bound but not read.
        /// </summary>
        public bool GetCompanyPreferences(int CRG_COM_ID, out bool IsSSoMultiAuth, out bool IsOutWorkHour)
        {
            //CHECKING THE MULTI AUTHENTICATION IS TRUE OR FALSE  
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                // Both using blocks dispose the connection and the command when the block exits,
                // whether by return or by exception.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        int _isMultiAuth;
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MULTI_FACTOR_AUTH_GET_CSR_COMPANY_PREFERENCES";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _ERROR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERROR_MSG.Direction = ParameterDirection.Output;
                        _ERROR_MSG.Value = null;
                        _ERROR_MSG.Size = 4000;

                        _IS_MULTI_AUTH = _cmdCommand.Parameters.Add("P_IS_MULTI_AUTHENTICATION", MySqlDbType.Int32);
                        _IS_MULTI_AUTH.Direction = ParameterDirection.Output;
                        _IS_MULTI_AUTH.Value = null;
                        _IS_MULTI_AUTH.Size = 4000;

                        _IS_SSO_MULTI_AUTH = _cmdCommand.Parameters.Add("P_IS_SSO_UNIFIED_MULTI_AUTH", MySqlDbType.Int32);
                        _IS_SSO_MULTI_AUTH.Direction = ParameterDirection.Output;
                        _IS_SSO_MULTI_AUTH.Value = null;
                        _IS_SSO_MULTI_AUTH.Size = 4000;

                        _AUTH_TYPE = _cmdCommand.Parameters.Add("P_AUTHENTICATION_TYPE", MySqlDbType.Int32);
                        _AUTH_TYPE.Direction = ParameterDirection.Output;
                        _AUTH_TYPE.Value = null;
                        _AUTH_TYPE.Size = 4000;

                        _VALIDITY_PERIOD = _cmdCommand.Parameters.Add("P_VALIDITY_PERIOD", MySqlDbType.Int32);
                        _VALIDITY_PERIOD.Direction = ParameterDirection.Output;
                        _VALIDITY_PERIOD.Value = null;
                        _VALIDITY_PERIOD.Size = 4000;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _IS_OUTSIDE_WORKING_HOURS = _cmdCommand.Parameters.Add("P_OUTSIDE_WORKING_HOURS", MySqlDbType.Int32);
                        _IS_OUTSIDE_WORKING_HOURS.Direction = ParameterDirection.Output;
                        _IS_OUTSIDE_WORKING_HOURS.Value = null;
                        _IS_OUTSIDE_WORKING_HOURS.Size = 4000;

                        // The connection goes to UtilitiesDAL.ProcessConnection before execution;
                        // this method never calls Open itself.
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();

                        // Each flag is true for any value whose text is not "0": 1 gives true and
                        // 0 gives false. DBNull has empty text, so it also gives true. Mapping to
                        // 1/0 and then testing != 0 gives the same result as comparing the text
                        // directly.
                        _isMultiAuth = _cmdCommand.Parameters["P_IS_MULTI_AUTHENTICATION"].Value.ToString() != "0" ? 1 : 0;
                        IsSSoMultiAuth = (_cmdCommand.Parameters["P_IS_SSO_UNIFIED_MULTI_AUTH"].Value.ToString() != "0" ? 1 : 0) != 0;
                        IsOutWorkHour = (_cmdCommand.Parameters["P_OUTSIDE_WORKING_HOURS"].Value.ToString() != "0" ? 1 : 0) != 0;

                        _conConnection.Close();
                        _conConnection.Dispose();
                        return _isMultiAuth != 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // By the time this runs, the using blocks have already disposed the command and
                // connection. The new exception's inner exception is ex.InnerException, not ex.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            } 
        }
        /// <summary>
        /// Gets a new verification code from the procedure's return value and returns it as text.
        /// An empty result counts as failure: the bare exception thrown inside is caught and
        /// rethrown with its message, without passing through the error log.
        /// </summary>
        public string GetVerficationCode()
        {
            try
            {
                //STORED PROCCEDURE AND PARAMETER CODE 
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MULTI_FACTOR_AUTH_GENERATE_VERIFICATION_CODE";
                // Marked as ReturnValue rather than Output, so the code arrives as the procedure's
                // return value and is read by the name Return_Value after execution.
                _RETURN_VAL = _cmdCommand.Parameters.Add("Return_Value", MySqlDbType.VarChar);
                _RETURN_VAL.Direction = ParameterDirection.ReturnValue;
                _RETURN_VAL.Value = null;
                _RETURN_VAL.Size = 4000;
                // Unlike the other methods, this one opens the connection directly instead of
                // going through UtilitiesDAL.ProcessConnection.
                _cmdCommand.Connection.Open();
                _cmdCommand.ExecuteNonQuery();
                String _returnValue = Convert.ToString(_cmdCommand.Parameters["Return_Value"].Value);

                // Convert.ToString maps both null and DBNull to an empty string, so both reach
                // this check.
                if (string.IsNullOrEmpty(_returnValue))
                {
                    throw new Exception();
                }
                _conConnection.Close();
                _conConnection.Dispose();
                _cmdCommand.Dispose();
                return _returnValue;
            }
            catch (Exception ex)
            {
                // Cleanup in this catch runs only when the connection reached the open state.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
        /// <summary>
        /// Stores VerficationCode for Username in company CRG_COM_ID, then checks P_ERROR_MSG. Any
        /// other text is thrown. When the message is null, "" or the text "null", it is returned,
        /// so in practice a caller receives "" or "null".
        /// </summary>
        public string INSERT_CSR_USER_AUTHS(string Username, int CRG_COM_ID, string VerficationCode)
        {
            string strMsg = null;
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            { 
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MULTI_FACTOR_AUTH_INSERT_CSR_USER_AUTHS";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Size = 200;
                _ERR_CODE.Value = null;

                _ERROR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERROR_MSG.Direction = ParameterDirection.Output;
                _ERROR_MSG.Size = 200;
                _ERROR_MSG.Value = null;

                // P_ID is bound with no size and is never read back.
                _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                _ID.Direction = ParameterDirection.Output;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                _USERNAME.Direction = ParameterDirection.Input; 
                _USERNAME.Value = Username;

                _VERIFICATION_CODE = _cmdCommand.Parameters.Add("P_VERIFICATION_CODE", MySqlDbType.VarChar);
                _VERIFICATION_CODE.Direction = ParameterDirection.Input; 
                _VERIFICATION_CODE.Value = VerficationCode;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;

                _conConnection.Open();

                _cmdCommand.ExecuteNonQuery();

                // A DBNull message becomes an empty string here, which the check below treats as
                // success.
                strMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                // Closing before the message check means the throw below leaves no open
                // connection.
                _conConnection.Close();

                // Example: "" or "null" returns normally; any other text is thrown, then caught
                // below and rethrown.
                if (strMsg != null && strMsg != "null" && strMsg != "")
                {
                    throw new Exception(strMsg.ToString());
                }

                return strMsg;
            }
            catch (Exception ex)
            {
                // This also catches the exception raised from P_ERROR_MSG, so that message is
                // passed to WriteErrorLog and replaced by whatever text it returns.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        /// <summary>
        /// Checks a code the user entered against the one stored for that user and company. The
        /// procedure reports a problem through P_ERROR_MSG. A blank message means success and is
        /// both returned and left in strMsg.
        /// </summary>
        public string VERIFY_USER(string Username, int CRG_COM_ID, string VerficationCode, ref string strMsg)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MULTI_FACTOR_AUTH_VERIFY_USER";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;

                _ERROR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERROR_MSG.Direction = ParameterDirection.Output;
                _ERROR_MSG.Value = null;
                _ERROR_MSG.Size = 4000;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = Username;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;

                _VERIFICATION_CODE = _cmdCommand.Parameters.Add("P_VERIFICATION_CODE", MySqlDbType.VarChar);
                _VERIFICATION_CODE.Direction = ParameterDirection.Input;
                _VERIFICATION_CODE.Value = VerficationCode;

                UtilitiesDAL.ProcessConnection(_conConnection);

                _cmdCommand.ExecuteNonQuery();

                // strMsg is ref, so the caller's variable is cleared and then holds the
                // procedure's message. It keeps that message even when the method throws below.
                strMsg = string.Empty;

                strMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                // Blank here means "" (which includes DBNull) or the literal text "null"; anything
                // else fails verification.
                if (strMsg != "" && strMsg != "null")
                {
                    _conConnection.Close();

                    throw new Exception(strMsg);
                }

                _conConnection.Close();
                return strMsg;
            }
            catch (Exception ex)
            {
                // On the message path Close runs a second time. The caller's exception carries
                // WriteErrorLog's text, while the raw message stays in strMsg.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
    }
}
