/*
 * Wraps the stored procedures of an Oracle package that drive multi-factor authentication. They
 * read a company's authentication preferences, generate a verification code, store a code for a
 * user and company, and check a code the user supplies. Each public method places a new connection
 * and command in the shared instance fields, adds its parameters, binds them by name, executes,
 * and reads output or return values. Because those objects live in fields, each call overwrites
 * what the previous call left there, so one instance should serve one call at a time. Failures are
 * rethrown as new exceptions, most of them with the message returned by LogLibrary.WriteErrorLog.
 */
using System;
using Oracle.DataAccess.Client;
using System.Data;
using JalvoTro.DAL;
using OBRITIX.Framework.Common;

namespace Securities.DAL.DataBase
{
    public class MultiFactorAuthintication_DAL
    {
        #region Private DB Member Variables
        /// <summary>
        /// Connection, command and reader are per-instance state rather than locals, so every
        /// method reassigns them before use and relies on the value it just set.
        /// </summary>
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        private OracleDataReader _dtrDataReader;
        private OracleDataAdapter _dataAdapter;

        /// <summary>
        /// Parameter handles are shared across methods; each method reassigns only the ones its
        /// procedure needs, and the rest keep whatever an earlier call left in them.
        /// </summary>
        private OracleParameter _RefCursor = null;
        private OracleParameter _USERNAME = null;
        private OracleParameter _CRG_COM_ID = null;
        private OracleParameter _ERR_CODE = null;
        private OracleParameter _VERIFICATION_CODE = null;
        private OracleParameter _ERROR_MSG = null;
        private OracleParameter _IS_MULTI_AUTH = null;
        private OracleParameter _IS_SSO_MULTI_AUTH = null;
        private OracleParameter _IS_OUTSIDE_WORKING_HOURS = null;
        private OracleParameter _IGNORE_SINGLE_LEAF = null;
        private OracleParameter _AUTH_TYPE = null;
        private OracleParameter _RETURN_VAL = null;
        private OracleParameter _VALIDITY_PERIOD = null;
        #endregion

        #region Connection String
        /// <summary>
        /// Field initializer: the connection string is read once, when the instance is constructed,
        /// and every later call reuses it.
        /// </summary>
        string _ConnectionString = UtilitiesDAL.OracleConnectionString;
        #endregion

        #region Methods

        /// <summary>
        /// Returns the company's multi-factor flag and reports the SSO unified flag and the
        /// outside-working-hours flag through out parameters, all read from one procedure call.
        /// </summary>
        public bool GetCompanyPreferences(int CRG_COM_ID, out bool IsSSoMultiAuth, out bool IsOutWorkHour)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            bool IsMultiAuth;
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MULTI_FACTOR_AUTH.GET_CSR_COMPANY_PREFERENCES";

                        // Error code and message are declared as 4000-character Varchar2 outputs
                        // so the procedure has room to write its text into them.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null; ;
                        _ERR_CODE.Size = 4000;

                        _ERROR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERROR_MSG.Direction = ParameterDirection.Output;
                        _ERROR_MSG.Value = null;
                        _ERROR_MSG.Size = 4000;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _IS_MULTI_AUTH = _cmdCommand.Parameters.Add("P_IS_MULTI_AUTHENTICATION", OracleDbType.Int32);
                        _IS_MULTI_AUTH.Direction = ParameterDirection.Output;
                        _IS_MULTI_AUTH.Value = null;
                        _IS_MULTI_AUTH.Size = 4000;

                        _IS_SSO_MULTI_AUTH = _cmdCommand.Parameters.Add("P_IS_SSO_UNIFIED_MULTI_AUTH", OracleDbType.Int32);
                        _IS_SSO_MULTI_AUTH.Direction = ParameterDirection.Output;
                        _IS_SSO_MULTI_AUTH.Value = null;
                        _IS_SSO_MULTI_AUTH.Size = 4000;

                        // Authentication type and validity period are bound as outputs alongside
                        // the flags, but this method returns neither of them.
                        _AUTH_TYPE = _cmdCommand.Parameters.Add("P_AUTHENTICATION_TYPE", OracleDbType.Int32);
                        _AUTH_TYPE.Direction = ParameterDirection.Output;
                        _AUTH_TYPE.Value = null;
                        _AUTH_TYPE.Size = 4000;

                        _VALIDITY_PERIOD = _cmdCommand.Parameters.Add("P_VALIDITY_PERIOD", OracleDbType.Int32);
                        _VALIDITY_PERIOD.Direction = ParameterDirection.Output;
                        _VALIDITY_PERIOD.Value = null;
                        _VALIDITY_PERIOD.Size = 4000;

                        _IS_OUTSIDE_WORKING_HOURS = _cmdCommand.Parameters.Add("P_OUTSIDE_WORKING_HOURS", OracleDbType.Int32);
                        _IS_OUTSIDE_WORKING_HOURS.Direction = ParameterDirection.Output;
                        _IS_OUTSIDE_WORKING_HOURS.Value = null;
                        _IS_OUTSIDE_WORKING_HOURS.Size = 4000;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // With BindByName set, parameters are matched to procedure arguments by
                        // name instead of by the order they were added, so the Add calls above
                        // need not follow the procedure signature.
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // Each flag is false only when the output reads as the text "0"; for
                        // example 0 gives false, while 1 or 2 gives true.
                        IsMultiAuth = _cmdCommand.Parameters["P_IS_MULTI_AUTHENTICATION"].Value.ToString() == "0" ? false : true;
                        IsSSoMultiAuth = _cmdCommand.Parameters["P_IS_SSO_UNIFIED_MULTI_AUTH"].Value.ToString() == "0" ? false : true;
                        IsOutWorkHour = _cmdCommand.Parameters["P_OUTSIDE_WORKING_HOURS"].Value.ToString() == "0" ? false : true;
                        // The connection is closed and disposed explicitly before returning;
                        // leaving the using blocks disposes the connection and command again on
                        // the way out.
                        _conConnection.Close();
                        _conConnection.Dispose();
                        return IsMultiAuth;


                    }
                }
            }
            catch (Exception ex)
            {
                // The new exception takes its message from WriteErrorLog and carries the original
                // exception's inner exception, not the original exception itself.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }


        }

        /// <summary>
        /// Calls a package function rather than a procedure and reads its result from the
        /// ReturnValue parameter; a null or empty result is turned into an exception.
        /// </summary>
        public string GetVerficationCode()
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
                        _cmdCommand.CommandText = "DBPKG_MULTI_FACTOR_AUTH.GENERATE_VERIFICATION_CODE";


                        _cmdCommand.BindByName = true;

                        // ReturnValue direction receives the function result; Size 4000 sets the
                        // largest string that can be received into it.
                        _RETURN_VAL = _cmdCommand.Parameters.Add("Return_Value", OracleDbType.Varchar2);
                        _RETURN_VAL.Direction = ParameterDirection.ReturnValue;
                        _RETURN_VAL.Value = null;
                        _RETURN_VAL.Size = 4000;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();

                        // Convert.ToString turns the parameter value into a string so the
                        // emptiness check below can decide between returning it and failing.
                        string varificationCode = Convert.ToString(_cmdCommand.Parameters["Return_Value"].Value);

                        if (string.IsNullOrEmpty(varificationCode))
                        {
                            // Thrown with the default message; the catch below rethrows it again
                            // with that message.
                            throw new Exception();
                        }
                        else
                        {
                            return varificationCode;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Cleanup runs only if the connection reached the Open state; if it failed before
                // opening, nothing is closed here.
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

                // Unlike the other methods, this passes ex.Message through unchanged instead of
                // the text returned by WriteErrorLog.
                throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// Stores a verification code for a username and company through the insert procedure, and
        /// throws if the procedure writes an error message.
        /// </summary>
        public void INSERT_CSR_USER_AUTHS(string Username, int CRG_COM_ID, string VerficationCode)
        {
            string V_ERROR_MSG = null;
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
                        _cmdCommand.CommandText = "DBPKG_MULTI_FACTOR_AUTH.INSERT_CSR_USER_AUTHS";

                        // Error outputs here are NVarchar2 with 200-character buffers, smaller
                        // than the 4000 used by the other methods.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NVarchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        _ERROR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NVarchar2);
                        _ERROR_MSG.Direction = ParameterDirection.Output;
                        _ERROR_MSG.Size = 200;
                        _ERROR_MSG.Value = null;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = Username;

                        _VERIFICATION_CODE = _cmdCommand.Parameters.Add("P_VERIFICATION_CODE", OracleDbType.Varchar2);
                        _VERIFICATION_CODE.Direction = ParameterDirection.Input;
                        _VERIFICATION_CODE.Value = VerficationCode;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        // Opens the connection directly with Open instead of going through
                        // UtilitiesDAL.ProcessConnection as the other methods do.
                        _conConnection.Open();
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The message is converted with ToString, and an unset database value can
                        // read as the text "null", which is why the test below checks for that
                        // string as well as for a real null.
                        V_ERROR_MSG = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        _conConnection.Close();

                        // Any message other than null or the text "null" counts as a failure; for
                        // example, when the procedure leaves the message unset the result is
                        // "null" and the call succeeds.
                        if (V_ERROR_MSG != null && V_ERROR_MSG != "null")
                        {
                            throw new Exception(V_ERROR_MSG.ToString());
                        }
                        else
                        {
                            _conConnection.Close();
                            _conConnection.Dispose();
                            _cmdCommand.Dispose();
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrown with the text WriteErrorLog returns and no inner exception, so the
                // original exception object is not attached.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
           
        }
        /// <summary>
        /// Runs the verify procedure for a username, company and code; success returns the database
        /// message, which is empty or the text "null", and any other message is thrown.
        /// </summary>
        public string VERIFY_USER(string Username, int CRG_COM_ID, string VerficationCode, ref string strMSG)
        {

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {

                        // A fresh connection and command are created and stored in the shared
                        // fields before any parameters are added to them.
                        _conConnection = new OracleConnection();
                        _cmdCommand = new OracleCommand();

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MULTI_FACTOR_AUTH.VERIFY_USER";

                        // Error code and error message are 4000-character Varchar2 outputs that
                        // the procedure fills when verification fails.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;

                        _ERR_CODE.Value = null;

                        _ERR_CODE.Size = 4000;

                        //Error Message
                        _ERROR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERROR_MSG.Direction = ParameterDirection.Output;

                        _ERROR_MSG.Value = null;
                        _ERROR_MSG.Size = 4000;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = Username;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _VERIFICATION_CODE = _cmdCommand.Parameters.Add("P_VERIFICATION_CODE", OracleDbType.Varchar2);
                        _VERIFICATION_CODE.Direction = ParameterDirection.Input;
                        _VERIFICATION_CODE.Value = VerficationCode;

                        //Open connection and execute the verification
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();

                        //Read the error message returned from the database
                        strMSG = string.Empty;
                        // The error message output is trimmed and passed through
                        // UtilitiesDAL.GetOutputParameter before it is tested.
                        strMSG = UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString().Trim());

                        // An empty string or the text "null" means the code was accepted; any
                        // other text is thrown and then logged by the catch below.
                        if (strMSG != "" && strMSG != "null")
                        {
                            // The connection is closed before throwing, so the catch below closes
                            // it a second time.
                            _conConnection.Close();
                            throw new Exception(strMSG);
                        }
                        else
                        {
                            _conConnection.Close();

                            return strMSG;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, including a rejected code, is logged through WriteErrorLog and
                // rethrown with the original's inner exception; the caller receives the logged
                // text as the message.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        #endregion
    }
}
