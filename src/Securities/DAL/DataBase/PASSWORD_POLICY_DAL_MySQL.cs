/*
 * Reads and writes password policy records through MySQL stored procedures: a named header (names,
 * creation and modification stamps) and detail rows holding password rules such as minimum digits,
 * length, lower, upper and special characters, repeat and expiry. Every method builds a new
 * connection and stored-procedure command in the shared instance fields, adds the P_ERROR_CODE and
 * P_ERROR_MSG outputs plus its inputs, runs the procedure, and then throws the text of P_ERROR_MSG
 * unless it reads as the word "null" (the reader-based checks also accept a null). Three loaders
 * return an open reader that the caller must close, two methods copy the first row into ref
 * arguments, and the rest run non-queries. Each call replaces the connection, command and
 * parameter fields, so one instance serves one call at a time. Most methods rethrow failures as a
 * new exception whose message comes from LogLibrary.WriteErrorLog.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

using JalvoTro.DAL;
using MySql.Data.MySqlClient;

namespace Securities.DAL.DataBase
{
    /// <summary>
    /// Data base operation for Password Management
    /// </summary>
    public class PASSWORD_POLICY_DAL_MySQL
    {
        #region Private Declarations
        /// <summary>
        /// Every method assigns new objects to the connection, command and reader fields, so these
        /// fields only ever hold the objects of the latest call. A reader handed out by an earlier
        /// call still keeps its own command and connection.
        /// </summary>
        private MySqlConnection _conConnection;
        private MySqlCommand _cmdCommand;
        private MySqlDataReader _dtrDataReader;
        /// <summary>
        /// Read once, when the instance is built. Every connection this instance opens uses this
        /// copy.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.MySQLConnectionString;
        private MySqlDataAdapter _dataAdapter;

        private MySqlParameter _RefCursor;
        /// <summary>
        /// These fields only hold the parameter objects of the current command. The name string
        /// passed to Parameters.Add decides which procedure parameter receives a value, not the
        /// field. For that reason one field can be reused for different parameters in different
        /// methods.
        /// </summary>
        private MySqlParameter _ERR_MSG;
        private MySqlParameter _ERR_CODE;        
        private MySqlParameter _POLICY_NAME;
        private MySqlParameter _ID;
        private MySqlParameter _MODIFIED_BY;
        private MySqlParameter _MODIFICATION_DATE;
        private MySqlParameter _NAME;
        private MySqlParameter _NAME2;
        private MySqlParameter _CREATION_DATE;
        private MySqlParameter _CREATED_BY;
        private MySqlParameter IS_DETAILED_MENU;


        private MySqlParameter _POLICY_ID;
        private MySqlParameter _SAVE_USER_LOG;
        private MySqlParameter _PASSWORD_EXPIRY_PERIOD;        
        private MySqlParameter _PASSWORD_MIN_DIGITS;
        private MySqlParameter _PASSWORD_MIN_LENGHT;
        private MySqlParameter _PASSWORD_MIN_LOWER;
        private MySqlParameter _PASSWORD_MIN_SPECIAL;
        private MySqlParameter _PASSWORD_MIN_UPPER;
        private MySqlParameter _PASSWORD_REPEAT;

        private MySqlParameter _CRG_COM_ID;

        private MySqlParameter _USERNAME;

        #endregion

        #region AddNew Methods
        /// <summary>
        /// Get all Password Policy records   
        /// </summary>
        /// <param name="PolicyName"></param>
        /// <param name="Com_ID"></param>
        /// <param name="USERNAME"></param>
        /// <returns>MySqlDataReader</returns>
        public IDataReader LoadPolicy(string PolicyName, int? Com_ID, string USERNAME)
        {
            try
            {
                Object oDBError = null;
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                // The connector calls the routine by this name and binds each parameter added
                // below by its name. The P_ names therefore have to match the routine's parameter
                // names exactly. The order in which they are added does not matter.
                _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES_GET_PSWRD_POL_BY_NAME";

                // Both error parameters are outputs. Setting Value to null only clears the local
                // object; nothing is sent to the procedure for them.
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;


                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;

                _POLICY_NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                _POLICY_NAME.Direction = ParameterDirection.Input;
                _POLICY_NAME.Value = PolicyName;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // A Com_ID without a value is sent as a database null, not as 0. For example,
                // passing null gives DBNull.Value, while passing 0 sends 0.
                _CRG_COM_ID.Value = Com_ID.HasValue ? (object)Com_ID : DBNull.Value;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = USERNAME;

                // ExecuteReader needs an open connection, so this helper has to leave the
                // connection open. If it throws, the catch below closes the connection and
                // rethrows.
                UtilitiesDAL.ProcessConnection(_conConnection);
                // With CommandBehavior.CloseConnection, the connection stays open until the reader
                // is closed, and closing the reader closes it too.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                // The procedure reports failure through P_ERROR_MSG rather than by raising an
                // error. Any value other than null, a database null or the text "null" is treated
                // as a failure, and the message text is rethrown.
                oDBError = _cmdCommand.Parameters["P_ERROR_MSG"].Value;
                if (oDBError != null)
                    if (oDBError != DBNull.Value && oDBError.ToString() != "null")
                    {
                        _conConnection.Close();
                        // This throw is raised inside the try, so it lands in the catch below.
                        // There the procedure's message is logged and wrapped once more, and the
                        // connection is closed a second time.
                        throw new Exception(oDBError.ToString());
                    }

                // On success the reader is returned unread and still open, positioned before the
                // first row, so the caller starts with Read. The caller owns it and must close or
                // dispose it to release the connection.
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // The new exception takes its message from the string returned by
                // LogLibrary.WriteErrorLog. Its inner exception is the caught exception's own
                // InnerException, not the caught exception itself.
                _conConnection.Close();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }

        }
        /// <summary>
        /// Get Password Policy details
        /// </summary>
        /// <param name="PolicyName"></param>
        /// <param name="ID"></param>
        /// <param name="Name"></param>
        /// <param name="Name2"></param>
        /// <param name="Creation_Date"></param>
        /// <param name="Created_By"></param>
        /// <param name="Com_ID"></param>
        /// <param name="USERNAME"></param>
        public void getPolicyDetail(ref string PolicyName, ref int ID, ref string Name,ref string Name2, ref DateTime Creation_Date, ref string Created_By, ref int Com_ID, ref string USERNAME)
        {
            // Calls the same by-name procedure as LoadPolicy but consumes the reader itself,
            // copying the first row into the ref arguments. PolicyName, Com_ID and USERNAME are
            // only read. ID, Name, Name2, Creation_Date and Created_By keep the caller's values
            // when the procedure returns no rows.
            try
            {
                String strErrMsg = null;
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES_GET_PSWRD_POL_BY_NAME";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;

                _POLICY_NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                _POLICY_NAME.Direction = ParameterDirection.Input;
                _POLICY_NAME.Value = PolicyName;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // Here Com_ID is a plain int, so unlike LoadPolicy it is always sent as a number
                // and never as a database null.
                _CRG_COM_ID.Value = Com_ID;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = USERNAME;


                UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);


                // Only the first row is read, even if the procedure returns more rows.
                if (_dtrDataReader.HasRows)
                {
                    _dtrDataReader.Read();

                    // Convert.ToInt32 throws on a database null, so ID must be non-null in the
                    // result. The text columns below fall back to an empty string instead.
                    ID = Convert.ToInt32(_dtrDataReader["ID"]);
                    // The (string) cast expects the column to arrive as a string. A non-null value
                    // of another type would throw InvalidCastException, which ends in the catch.
                    Name = _dtrDataReader["NAME"] != DBNull.Value ? (string)_dtrDataReader["NAME"] : "";
                    Name2 = _dtrDataReader["NAME_2"] != DBNull.Value ? (string)_dtrDataReader["NAME_2"] : "";
                    // The date makes a round trip through its string form. A null date gives a
                    // null string, which Convert.ToDateTime turns into DateTime.MinValue. A
                    // non-null value is formatted and parsed again under the current culture.
                    Creation_Date = Convert.ToDateTime(_dtrDataReader["CREATION_DATE"] != DBNull.Value ? _dtrDataReader["CREATION_DATE"].ToString() : null);
                    Created_By = _dtrDataReader["CREATED_BY"] != DBNull.Value ? (string)_dtrDataReader["CREATED_BY"] : "";
                }

                // The reader is closed before the connection, which matches the CloseConnection
                // behaviour chosen at execution. The output parameter is only set once it is closed.
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();

                // The error message is converted with ToString.
                strErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                // After ToString, only the exact text "null" lets the method finish normally. A
                // database null turns into an empty string and, like any other text, is thrown.
                if (strErrMsg != null)
                    if (strErrMsg != "null")
                    {
                        _conConnection.Close();
                        throw new Exception(strErrMsg);
                    }

                // On the success path the connection is closed and disposed explicitly, since no
                // using block guards it in this method.
                _conConnection.Close();
                _conConnection.Dispose();
            }
            catch (Exception e)
            {
                // Close is repeated here so that an exception raised while the reader was still
                // open also frees the connection. Closing a connection that is already closed is
                // harmless.
                _conConnection.Close();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }
        /// <summary>
        /// Update Password policy
        /// </summary>
        /// <param name="ERR_CODE"></param>
        /// <param name="ERR_MSG"></param>
        /// <param name="ID"></param>
        /// <param name="NAME"></param>
        /// <param name="NAME2"></param>
        /// <param name="MODIFIED_BY"></param>
        /// <param name="MODIFICATION_DATE"></param>
        public void Update(string ERR_CODE, string ERR_MSG, int ID, string NAME, string NAME2, string MODIFIED_BY, DateTime MODIFICATION_DATE)
        {
            // Runs the header update procedure as a non-query. The connection and command are
            // created before the try so that the catch can always reach them. The using blocks
            // dispose both when control leaves them, whether it leaves normally or through an
            // exception.
            _conConnection= new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        String strErrMsg = null;
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES_UPD_PASSWORD_POLICIES";

                        // P_ERROR_CODE and P_ERROR_MSG are outputs, so the ERR_CODE and ERR_MSG
                        // arguments only seed the local parameter objects and are not sent.
                        // Because the arguments are plain strings, the procedure's values do not
                        // flow back to the caller either.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = ERR_CODE;


                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = ERR_MSG;


                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;


                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;


                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME_2", MySqlDbType.VarChar);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2;

                        _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", MySqlDbType.Date);
                        _MODIFICATION_DATE.Direction = ParameterDirection.Input;
                        _MODIFICATION_DATE.Value = MODIFICATION_DATE;

                        _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", MySqlDbType.VarChar);
                        _MODIFIED_BY.Direction = ParameterDirection.Input;
                        _MODIFIED_BY.Value = MODIFIED_BY;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // ExecuteNonQuery has returned at this point, so the output parameters are
                        // read after the procedure has finished.
                        strErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        // The same check as in getPolicyDetail: after ToString, any text other
                        // than "null", including an empty one, becomes an exception.
                        if (strErrMsg != null)
                            if (strErrMsg != "null")
                            {
                                _conConnection.Close();
                                throw new Exception(strErrMsg);
                            }

                        // This is the explicit close on success. Leaving the using blocks
                        // afterwards disposes the connection and the command.
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                // Failures reported by the procedure and failures raised by the connector both end
                // here and are rethrown through the logging library.
                _conConnection.Close();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }
        /// <summary>
        /// Insert Password Policy
        /// </summary>
        /// <param name="ERR_CODE"></param>
        /// <param name="ERR_MSG"></param>
        /// <param name="NAME"></param>
        /// <param name="NAME2"></param>
        /// <param name="CREATIONDATE"></param>
        /// <param name="CreatedBy"></param>
        /// <returns>Error code and Message</returns>
        public string Insert(string ERR_CODE, string ERR_MSG, string NAME, string NAME2, DateTime CREATIONDATE, string CreatedBy)
        {
            // Adds a policy header through the insert procedure. The returned string is only the
            // P_ERROR_MSG text, not the error code. On success it is always the literal word
            // "null", because any other text is thrown.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        String strErrMsg = null;
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES_INS_PASSWORD_POLICIES";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = ERR_CODE;


                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = ERR_MSG;


                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;


                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME_2", MySqlDbType.VarChar);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2;

                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySqlDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = CREATIONDATE;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarChar);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CreatedBy;
                                                
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        //Get  data base values
                        strErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (strErrMsg != null)
                            if (strErrMsg != "null")
                            {
                                // Unlike Update, the connection is not closed before this throw.
                                // Leaving the using blocks disposes it, and the catch then calls
                                // Close again.
                                throw new Exception(strErrMsg);
                            }



                        _conConnection.Close();

                        return strErrMsg;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// Get Password Policy by PolicyID
        /// </summary>
        /// <param name="POLICY_ID"></param>
        /// <param name="Com_ID"></param>
        /// <returns>MySqlDataReader</returns>
        public IDataReader LoadPolicyDetails(int POLICY_ID, int Com_ID)
        {
            // Returns an open reader over the detail rows of one policy header, chosen by
            // POLICY_ID. As with LoadPolicy, the caller owns the reader, and closing it releases
            // the connection.
            try
            {
                Object oDBError = null;
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES_GET_PASS_POLICY_DETS_BY_MASTER";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;


                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;

                // The header key goes out as P_POL_ID, which differs from the P_ID name that the
                // single-record methods use.
                _POLICY_ID = _cmdCommand.Parameters.Add("P_POL_ID", MySqlDbType.Int32);
                _POLICY_ID.Direction = ParameterDirection.Input;
                _POLICY_ID.Value = POLICY_ID;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                oDBError = _cmdCommand.Parameters["P_ERROR_MSG"].Value;
                if (oDBError != null)
                    if (oDBError != DBNull.Value && oDBError.ToString() != "null")
                    {
                        _conConnection.Close();
                        throw new Exception(oDBError.ToString());
                    }

                // The reader is still open here and positioned before its first row.
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // This catch differs from most others: it does no logging and keeps the original
                // message. The connection is closed and disposed, and the command disposed, only
                // while the connection is still open. Any reader held in the field is closed as
                // well.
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

                // The new exception carries ex.Message, with ex.InnerException as its inner
                // exception.
                throw new Exception(ex.Message, ex.InnerException);
            }

        }
        /// <summary>
        /// Delete password policy
        /// </summary>
        /// <param name="ID">Primary key</param>
        /// <returns>return error code and error message</returns>
        public string Delete(int ID)
        {
            // Deletes one policy header by its primary key. The error outputs are given a Size of
            // 4000, as in DeleteDetails and LoadPolicyByID. On success the method returns the
            // literal "null".
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        String strErrMsg = null;
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES_DEL_PASSWORD_POLICIES";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = null;
                                                
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);


                        // The result is known only through P_ERROR_MSG. The affected-row count
                        // that ExecuteNonQuery returns is ignored, so deleting an ID that matches
                        // nothing succeeds unless the procedure reports it.
                        _cmdCommand.ExecuteNonQuery();
                        strErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (strErrMsg != null)
                        {
                            if (strErrMsg != "null")
                            {
                                _conConnection.Close();
                                throw new Exception(strErrMsg);
                            }
                        }


                        _conConnection.Close();


                        return strErrMsg;
                    }
                }

            }
            catch (Exception ex)
            {
                _conConnection.Close();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Insert Password Policy detail 
        /// </summary>
        /// <param name="ERR_CODE"></param>
        /// <param name="ERR_MSG"></param>
        /// <param name="SAVE_USER_LOG"></param>
        /// <param name="PASSWORD_EXPIRY_PERIOD"></param>
        /// <param name="PASSWORD_MIN_DIGITS"></param>
        /// <param name="PASSWORD_MIN_LENGHT"></param>
        /// <param name="PASSWORD_MIN_LOWER"></param>
        /// <param name="PASSWORD_MIN_SPECIAL"></param>
        /// <param name="PASSWORD_MIN_UPPER"></param>
        /// <param name="PASSWORD_REPEAT"></param>
        /// <param name="CSR_POLICY_ID"></param>
        /// <param name="CREATION_DATE"></param>
        /// <param name="CREATED_BY"></param>
        /// <param name="Com_ID"></param>
        /// <param name="DeatildeMenu"></param>
        /// <returns>Error code and Message</returns>
        public string InsertDetails(string ERR_CODE, string ERR_MSG, int SAVE_USER_LOG, int PASSWORD_EXPIRY_PERIOD,
            int PASSWORD_MIN_DIGITS, int PASSWORD_MIN_LENGHT, int PASSWORD_MIN_LOWER, int PASSWORD_MIN_SPECIAL,
            int PASSWORD_MIN_UPPER, int PASSWORD_REPEAT, int CSR_POLICY_ID, DateTime CREATION_DATE, string CREATED_BY,
            int Com_ID, int DeatildeMenu)
        {
            // Inserts one detail row of password rules for the header given by CSR_POLICY_ID.
            // Every rule value is sent as a 32-bit integer with no range check here, so a value
            // such as a negative minimum length is left to the procedure. On success the method
            // returns the literal "null".
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        String strErrMsg = null;
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES_INS_PASS_POLICY_DETAILS";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = ERR_CODE;


                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = ERR_MSG;


                        _SAVE_USER_LOG = _cmdCommand.Parameters.Add("P_SAVE_USER_LOG", MySqlDbType.Int32);
                        _SAVE_USER_LOG.Direction = ParameterDirection.Input;
                        _SAVE_USER_LOG.Value = SAVE_USER_LOG;

                        _PASSWORD_EXPIRY_PERIOD = _cmdCommand.Parameters.Add("P_PASSWORD_EXPIRY_PERIOD", MySqlDbType.Int32);
                        _PASSWORD_EXPIRY_PERIOD.Direction = ParameterDirection.Input;
                        _PASSWORD_EXPIRY_PERIOD.Value = PASSWORD_EXPIRY_PERIOD;


                        _PASSWORD_MIN_DIGITS = _cmdCommand.Parameters.Add("P_PASSWORD_MIN_DIGITS", MySqlDbType.Int32);
                        _PASSWORD_MIN_DIGITS.Direction = ParameterDirection.Input;
                        _PASSWORD_MIN_DIGITS.Value = PASSWORD_MIN_DIGITS;


                        // Because parameters are bound by name, P_PASSWORD_MIN_LENGHT must match
                        // the routine's parameter name exactly. getPolicyPasswordDetail reads a
                        // column spelled the same way.
                        _PASSWORD_MIN_LENGHT = _cmdCommand.Parameters.Add("P_PASSWORD_MIN_LENGHT", MySqlDbType.Int32);
                        _PASSWORD_MIN_LENGHT.Direction = ParameterDirection.Input;
                        _PASSWORD_MIN_LENGHT.Value = PASSWORD_MIN_LENGHT;

                        _PASSWORD_MIN_LOWER = _cmdCommand.Parameters.Add("P_PASSWORD_MIN_LOWER", MySqlDbType.Int32);
                        _PASSWORD_MIN_LOWER.Direction = ParameterDirection.Input;
                        _PASSWORD_MIN_LOWER.Value = PASSWORD_MIN_LOWER;



                        _PASSWORD_MIN_SPECIAL = _cmdCommand.Parameters.Add("P_PASSWORD_MIN_SPECIAL", MySqlDbType.Int32);
                        _PASSWORD_MIN_SPECIAL.Direction = ParameterDirection.Input;
                        _PASSWORD_MIN_SPECIAL.Value = PASSWORD_MIN_SPECIAL;



                        _PASSWORD_MIN_UPPER = _cmdCommand.Parameters.Add("P_PASSWORD_MIN_UPPER", MySqlDbType.Int32);
                        _PASSWORD_MIN_UPPER.Direction = ParameterDirection.Input;
                        _PASSWORD_MIN_UPPER.Value = PASSWORD_MIN_UPPER;



                        _PASSWORD_REPEAT = _cmdCommand.Parameters.Add("P_PASSWORD_REPEAT", MySqlDbType.Int32);
                        _PASSWORD_REPEAT.Direction = ParameterDirection.Input;
                        _PASSWORD_REPEAT.Value = PASSWORD_REPEAT;


                        _POLICY_ID = _cmdCommand.Parameters.Add("P_CSR_POLICY_ID", MySqlDbType.Int32);
                        _POLICY_ID.Direction = ParameterDirection.Input;
                        _POLICY_ID.Value = CSR_POLICY_ID;

                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySqlDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = CREATION_DATE;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarChar);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CREATED_BY;

                        IS_DETAILED_MENU = _cmdCommand.Parameters.Add("P_IS_DETAILED_MENU", MySqlDbType.Int32);
                        IS_DETAILED_MENU.Direction = ParameterDirection.Input;
                        IS_DETAILED_MENU.Value = DeatildeMenu;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        strErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (strErrMsg != null)
                            if (strErrMsg != "null")
                            {
                                _conConnection.Close();
                                throw new Exception(strErrMsg);
                            }

                        _conConnection.Close();

                        return strErrMsg;
                    }
                }
            }
            catch (Exception ex)
            {
                // This catch does not close the connection. When the failure happens inside the
                // using blocks, they have already disposed the connection before control arrives
                // here.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Update Password Policy details
        /// </summary>
        /// <param name="ERR_CODE"></param>
        /// <param name="ERR_MSG"></param>
        /// <param name="ID"></param>
        /// <param name="SAVE_USER_LOG"></param>
        /// <param name="PASSWORD_EXPIRY_PERIOD"></param>
        /// <param name="PASSWORD_MIN_DIGITS"></param>
        /// <param name="PASSWORD_MIN_LENGHT"></param>
        /// <param name="PASSWORD_MIN_LOWER"></param>
        /// <param name="PASSWORD_MIN_SPECIAL"></param>
        /// <param name="PASSWORD_MIN_UPPER"></param>
        /// <param name="PASSWORD_REPEAT"></param>
        /// <param name="CSR_POLICY_ID"></param>
        /// <param name="Modification_Date"></param>
        /// <param name="MODIFY_BY"></param>
        /// <param name="Com_ID"></param>
        /// <param name="DeatildeMenu"></param>
        public void UpdateDetails(string ERR_CODE, string ERR_MSG, int ID, int SAVE_USER_LOG, int PASSWORD_EXPIRY_PERIOD,
            int PASSWORD_MIN_DIGITS, int PASSWORD_MIN_LENGHT, int PASSWORD_MIN_LOWER, int PASSWORD_MIN_SPECIAL,
            int PASSWORD_MIN_UPPER, int PASSWORD_REPEAT, int CSR_POLICY_ID, DateTime Modification_Date, 
            string MODIFY_BY, int Com_ID, int DeatildeMenu)
        {
            // Updates one detail row, selected by P_ID, with the same rule set that InsertDetails
            // writes. A modification date and modifier are sent in place of the creation stamp.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        String strErrMsg = null;
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES_UPD_PASS_POLICY_DETAILS";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = ERR_CODE;


                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = ERR_MSG;


                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _SAVE_USER_LOG = _cmdCommand.Parameters.Add("P_SAVE_USER_LOG", MySqlDbType.Int32);
                        _SAVE_USER_LOG.Direction = ParameterDirection.Input;
                        _SAVE_USER_LOG.Value = SAVE_USER_LOG;

                        _PASSWORD_EXPIRY_PERIOD = _cmdCommand.Parameters.Add("P_PASSWORD_EXPIRY_PERIOD", MySqlDbType.Int32);
                        _PASSWORD_EXPIRY_PERIOD.Direction = ParameterDirection.Input;
                        _PASSWORD_EXPIRY_PERIOD.Value = PASSWORD_EXPIRY_PERIOD;


                        _PASSWORD_MIN_DIGITS = _cmdCommand.Parameters.Add("P_PASSWORD_MIN_DIGITS", MySqlDbType.Int32);
                        _PASSWORD_MIN_DIGITS.Direction = ParameterDirection.Input;
                        _PASSWORD_MIN_DIGITS.Value = PASSWORD_MIN_DIGITS;


                        _PASSWORD_MIN_LENGHT = _cmdCommand.Parameters.Add("P_PASSWORD_MIN_LENGHT", MySqlDbType.Int32);
                        _PASSWORD_MIN_LENGHT.Direction = ParameterDirection.Input;
                        _PASSWORD_MIN_LENGHT.Value = PASSWORD_MIN_LENGHT;

                        _PASSWORD_MIN_LOWER = _cmdCommand.Parameters.Add("P_PASSWORD_MIN_LOWER", MySqlDbType.Int32);
                        _PASSWORD_MIN_LOWER.Direction = ParameterDirection.Input;
                        _PASSWORD_MIN_LOWER.Value = PASSWORD_MIN_LOWER;



                        _PASSWORD_MIN_SPECIAL = _cmdCommand.Parameters.Add("P_PASSWORD_MIN_SPECIAL", MySqlDbType.Int32);
                        _PASSWORD_MIN_SPECIAL.Direction = ParameterDirection.Input;
                        _PASSWORD_MIN_SPECIAL.Value = PASSWORD_MIN_SPECIAL;



                        _PASSWORD_MIN_UPPER = _cmdCommand.Parameters.Add("P_PASSWORD_MIN_UPPER", MySqlDbType.Int32);
                        _PASSWORD_MIN_UPPER.Direction = ParameterDirection.Input;
                        _PASSWORD_MIN_UPPER.Value = PASSWORD_MIN_UPPER;



                        _PASSWORD_REPEAT = _cmdCommand.Parameters.Add("P_PASSWORD_REPEAT", MySqlDbType.Int32);
                        _PASSWORD_REPEAT.Direction = ParameterDirection.Input;
                        _PASSWORD_REPEAT.Value = PASSWORD_REPEAT;

                        // The _CREATION_DATE and _CREATED_BY holders are reused for the
                        // modification date and the modifier. The names P_MODIFICATION_DATE and
                        // P_MODIFIED_BY decide what the procedure receives.
                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", MySqlDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = Modification_Date;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", MySqlDbType.VarChar);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = MODIFY_BY;

                        IS_DETAILED_MENU = _cmdCommand.Parameters.Add("P_IS_DETAILED_MENU", MySqlDbType.Int32);
                        IS_DETAILED_MENU.Direction = ParameterDirection.Input;
                        IS_DETAILED_MENU.Value = DeatildeMenu;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        strErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (strErrMsg != null)
                            if (strErrMsg != "null")
                            {
                                _conConnection.Close();
                                throw new Exception(strErrMsg);
                            }

                        _conConnection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                // As in Update, both procedure-reported and connector errors are logged and
                // rethrown from here.
                _conConnection.Close();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// Delete password policy detail
        /// </summary>
        /// <param name="ID">Primary key</param>
        /// <returns>return error code and error message</returns>
        public string DeleteDetails(int ID, int Com_ID)
        {
            // Deletes one detail row by ID and works like Delete: the error outputs are sized to
            // 4000, only the text "null" counts as success, and that text is returned.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        String strErrMsg = null;
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES_DEL_PASS_POLICY_DETAILS";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = null;                        

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);


                        _cmdCommand.ExecuteNonQuery();
                        strErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (strErrMsg != null)
                        {
                            if (strErrMsg != "null")
                            {
                                _conConnection.Close();
                                throw new Exception(strErrMsg);
                            }
                        }


                        _conConnection.Close();


                        return strErrMsg;
                    }
                }

            }
            catch (Exception ex)
            {
                _conConnection.Close();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Get Password Policy Details
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="SAVE_USER_LOG"></param>
        /// <param name="PASSWORD_EXPIRY_PERIOD"></param>
        /// <param name="PASSWORD_MIN_DIGITS"></param>
        /// <param name="PASSWORD_MIN_LENGHT"></param>
        /// <param name="PASSWORD_MIN_LOWER"></param>
        /// <param name="PASSWORD_MIN_SPECIAL"></param>
        /// <param name="PASSWORD_MIN_UPPER"></param>
        /// <param name="PASSWORD_REPEAT"></param>
        /// <param name="Com_ID"></param>
        /// <param name="DETAILED_MENU"></param>
        public void getPolicyPasswordDetail(ref int ID, ref int SAVE_USER_LOG, ref int PASSWORD_EXPIRY_PERIOD,
            ref int PASSWORD_MIN_DIGITS, ref int PASSWORD_MIN_LENGHT, ref int PASSWORD_MIN_LOWER, ref int PASSWORD_MIN_SPECIAL,
            ref int PASSWORD_MIN_UPPER, ref int PASSWORD_REPEAT, ref int Com_ID, ref int DETAILED_MENU)
        {
            // Reads one detail row by ID into the ref arguments. ID is the only input. The rule
            // values and DETAILED_MENU are overwritten only when a row comes back, and Com_ID is
            // never written.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        Object oDBError = null;
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES_GET_PASS_POLICY_DETAILS";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;


                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;


                        _POLICY_ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.VarChar);
                        _POLICY_ID.Direction = ParameterDirection.Input;
                        _POLICY_ID.Value = ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        // With no rows, every ref argument keeps the value the caller passed in. A
                        // missing row is therefore signalled only by the values staying unchanged.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();

                            // Every column goes through Convert.ToInt32, which throws on a
                            // database null. Each of these columns must therefore be non-null,
                            // otherwise the call ends in the catch and is logged.
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            PASSWORD_EXPIRY_PERIOD = Convert.ToInt32(_dtrDataReader["PASSWORD_EXPIRY_PERIOD"]);
                            PASSWORD_MIN_DIGITS = Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_DIGITS"]);
                            PASSWORD_MIN_LENGHT = Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_LENGHT"]);
                            PASSWORD_MIN_LOWER = Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_LOWER"]);
                            PASSWORD_MIN_SPECIAL = Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_SPECIAL"]);
                            PASSWORD_MIN_UPPER = Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_UPPER"]);
                            PASSWORD_REPEAT = Convert.ToInt32(_dtrDataReader["PASSWORD_REPEAT"]);
                            SAVE_USER_LOG = Convert.ToInt32(_dtrDataReader["SAVE_USER_LOG"]);
                            DETAILED_MENU = Convert.ToInt32(_dtrDataReader["IS_DETAILED_MENU"]);
                        }

                        // Closing the reader also closes the connection because of
                        // CloseConnection. The extra Close and Dispose calls, and the using block,
                        // are repeats of that release. The error message is read after the reader
                        // is closed, since MySQL fills output parameters only then.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();

                        oDBError = _cmdCommand.Parameters["P_ERROR_MSG"].Value;
                        if (oDBError != null)
                            if (oDBError != DBNull.Value && oDBError.ToString() != "null")
                            {
                                _conConnection.Close();
                                throw new Exception(oDBError.ToString());
                            }

                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Get Password Policy by ID
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="NAME"></param>
        /// <param name="NAME_2"></param>
        /// <param name="CreationDate"></param>
        /// <param name="CreatedBy"></param>
        /// <returns>MySqlDataReader</returns>
        public MySqlDataReader LoadPolicyByID(ref int ID, ref string NAME, ref string NAME_2, ref DateTime CreationDate, ref string CreatedBy)
        {
            // Combines both styles: it copies the first row into the ref arguments and also
            // returns the reader. The reader is already past that row, so the caller's next Read
            // moves to the second row, or returns false when there is only one. The caller must
            // still close the reader to free the connection.
            try
            {
                Object oDBError = null;
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES_GET_PSWRD_POLICIES_ID";


                // Both error outputs get a Size of 4000 here, as in the two delete methods.
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 4000;
                _ERR_MSG.Value = null;                

                _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = ID;


                UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);


                // HasRows is checked first. With no rows, the ref arguments stay as passed and the
                // reader is still returned.
                if (_dtrDataReader.HasRows)
                {
                    _dtrDataReader.Read();
                    // NAME uses ToString without a null check. DBNull.ToString gives an empty
                    // string, which is the same result the explicit checks give for NAME_2 and
                    // CREATED_BY.
                    ID = Convert.ToInt32(_dtrDataReader["ID"]);
                    NAME = _dtrDataReader["NAME"].ToString();
                    NAME_2 = _dtrDataReader["NAME_2"] != DBNull.Value ? _dtrDataReader["NAME_2"].ToString() : string.Empty;
                    // A null CREATION_DATE becomes DateTime.MinValue, as in getPolicyDetail.
                    CreationDate = Convert.ToDateTime(_dtrDataReader["CREATION_DATE"] != DBNull.Value ? _dtrDataReader["CREATION_DATE"].ToString() : null);
                    CreatedBy = _dtrDataReader["CREATED_BY"] != DBNull.Value ? _dtrDataReader["CREATED_BY"].ToString() : string.Empty;
                }

                oDBError = _cmdCommand.Parameters["P_ERROR_MSG"].Value;
                if (oDBError != null)
                    if (oDBError != DBNull.Value && oDBError.ToString() != "null")
                    {
                        _conConnection.Close();
                        throw new Exception(oDBError.ToString());
                    }

                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Like LoadPolicyDetails, this catch does no logging and keeps the original
                // message. Cleanup runs only for an open connection, and the reader field is
                // closed if it is set.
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

                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        #endregion

    }
}
