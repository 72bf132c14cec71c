/*
 * Wraps the Oracle stored procedures for users' work-time slots: insert, update, delete,
 * single-row and list loads, plus a check of whether a user's work time is valid. Every method
 * puts a fresh connection and command into the shared fields, adds its parameters, calls one
 * procedure, and turns any exception into a new one whose message comes from
 * LogLibrary.WriteErrorLog. Insert and Update throw when the procedure fills P_ERROR_MSG, Delete
 * returns its message text to the caller, and the validity check reads only a flag. LoadAll and
 * LoadBy return an open reader, and the caller must close it to free the connection.
 */
using JalvoTro.DAL;
using OBRITIX.Framework.Common;
using Oracle.DataAccess.Client;
using System;

namespace Securities.DAL.DataBase
{
    /// <summary>
    /// One instance holds one connection, command and reader at a time in its fields, and each
    /// method call replaces them. Calls on one instance therefore must not overlap, and the
    /// instance loses track of a reader returned earlier as soon as another method runs.
    /// </summary>
    public class USERS_WORK_TIME_DAL
    {
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        private OracleDataReader _dtrDataReader;

        /// <summary>
        /// These parameter handles are reassigned on every call and refer only to the latest
        /// command's parameters. No value is carried from one call to the next through them.
        /// </summary>
        private OracleParameter _RefCursor;
        private OracleParameter _ERR_MSG;
        private OracleParameter _ID;
        private OracleParameter _USERNAME;
        private OracleParameter _START_TIME;
        private OracleParameter _END_TIME;
        private OracleParameter _DAY;
        private OracleParameter _CRG_COM_ID;
        private OracleParameter _ERROR_CODE;
        private OracleParameter _ERROR_MSG;
        private OracleParameter _IS_VALIDATE;
        /// <summary>
        /// The field initializer reads the connection string once, when the instance is
        /// constructed, and every later call reuses that value.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.OracleConnectionString;

        /// <summary>
        /// Adds a slot and returns the new ID that the procedure reports through P_ID.
        /// </summary>
        public int Insert(int ID,String USERNAME,DateTime START_TIME,DateTime END_TIME,int? DAY,int? CRG_COM_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                // The nested usings dispose the connection and command when the block exits,
                // including on the return path after ID_DAY is read.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        int ID_DAY = 0;
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "dbpkg_core_security.CSR_USERS_WORK_TIME_INSERT";
                        // P_ID is output-only here, while Update sends it as input. The new row's
                        // ID therefore comes back from the procedure and is read after execution.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Output;
                        _ID.Value = ID;
                        _ERROR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NChar);
                        _ERROR_CODE.Direction = System.Data.ParameterDirection.Output;
                        // The size is the largest text the provider will accept back for this
                        // output. A longer error text from the procedure does not fit.
                        _ERROR_CODE.Size = 5000;
                        _ERROR_CODE.Value = null;
                        _ERROR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NChar);
                        _ERROR_MSG.Direction = System.Data.ParameterDirection.Output;
                        _ERROR_MSG.Value = null;
                        _ERROR_MSG.Size = 5000;
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NChar);
                        _USERNAME.Direction = System.Data.ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;
                        _START_TIME = _cmdCommand.Parameters.Add("P_START_TIME", OracleDbType.Date);
                        _START_TIME.Direction = System.Data.ParameterDirection.Input;
                        _START_TIME.Value = START_TIME;
                        _END_TIME = _cmdCommand.Parameters.Add("P_END_TIME", OracleDbType.Date);
                        _END_TIME.Direction = System.Data.ParameterDirection.Input;
                        _END_TIME.Value = END_TIME;
                        _DAY = _cmdCommand.Parameters.Add("P_DAY", OracleDbType.Int32);
                        _DAY.Direction = System.Data.ParameterDirection.Input;
                        // A null DAY is sent as DBNull so the procedure receives SQL NULL.
                        // Otherwise the boxed int is bound.
                        _DAY.Value = DAY != null ? DAY : (object)DBNull.Value;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID != null ? CRG_COM_ID : (object)DBNull.Value;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // With BindByName set, ODP.NET matches parameters by name, so the order of
                        // the Add calls does not need to follow the procedure's parameter order.
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // An output left null by the procedure reads back as the text "null"
                        // through ToString, which is why the test below compares against that
                        // string as well as the empty string.
                        String P_ERROR_MSG = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        // Any other text counts as a failure. The throw is caught by this method's
                        // own catch, which logs it and rethrows it with the logged message.
                        if (P_ERROR_MSG != null && P_ERROR_MSG != "null" && P_ERROR_MSG != "")
                        {
                            _conConnection.Close();
                            throw new Exception(P_ERROR_MSG);
                        }
                        // The generated ID is read back whenever the procedure assigned one.
                        if (_cmdCommand.Parameters["P_ID"].Value.ToString() != "null")
                        {
                            // For example, if the procedure returns 42, the parameter reads back
                            // as "42" and the method returns 42. If P_ID comes back as "null",
                            // ID_DAY keeps its starting value of 0.
                            ID_DAY = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        }
                        _conConnection.Close();
                        return ID_DAY;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The rethrown exception gets its message from WriteErrorLog. Its inner exception
                // is the original's InnerException, not the original exception, so the original
                // type and stack trace are carried only as far as the log records them.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

       /// <summary>
       /// Updates the slot chosen by ID, with P_ID sent as input. It returns nothing, so success
       /// means no exception. A message in P_ERROR_MSG is turned into an exception exactly as in
       /// Insert.
       /// </summary>
       public void Update(int ID,String USERNAME,DateTime START_TIME,DateTime END_TIME,int? DAY,int? CRG_COM_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using(_conConnection)
                {
                    using(_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "dbpkg_core_security.CSR_USERS_WORK_TIME_UPDATE";
                        _ERROR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NChar);
                        _ERROR_CODE.Direction = System.Data.ParameterDirection.Output;
                        _ERROR_CODE.Size = 5000;
                        _ERROR_CODE.Value = null;
                        _ERROR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NChar);
                        _ERROR_MSG.Direction = System.Data.ParameterDirection.Output;
                        _ERROR_MSG.Value = null;
                        _ERROR_MSG.Size = 5000;
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Input;
                        _ID.Value = ID;
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NChar);
                        _USERNAME.Direction = System.Data.ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;
                        _START_TIME = _cmdCommand.Parameters.Add("P_START_TIME", OracleDbType.Date);
                        _START_TIME.Direction = System.Data.ParameterDirection.Input;
                        _START_TIME.Value = START_TIME;
                        _END_TIME = _cmdCommand.Parameters.Add("P_END_TIME", OracleDbType.Date);
                        _END_TIME.Direction = System.Data.ParameterDirection.Input;
                        _END_TIME.Value = END_TIME;
                        _DAY = _cmdCommand.Parameters.Add("P_DAY", OracleDbType.Int32);
                        _DAY.Direction = System.Data.ParameterDirection.Input;
                        _DAY.Value = DAY != null ? DAY : (object)DBNull.Value;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID != null ? CRG_COM_ID : (object)DBNull.Value;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        String P_ERROR_MSG = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        // Same test as in Insert: a null output arrives as "null" and an empty one
                        // as "". Anything else is thrown and then logged by the catch below.
                        if(P_ERROR_MSG != null && P_ERROR_MSG != "null" && P_ERROR_MSG != "")
                        {
                            _conConnection.Close();
                            throw new Exception(P_ERROR_MSG);
                        }
                        _conConnection.Close();
                    }
                }
                
            }
            catch(Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        /// <summary>
        /// Deletes the slot with the given ID and returns the text of P_ERR_MSG instead of
        /// throwing. The caller must inspect this string to learn whether the procedure reported a
        /// problem.
        /// </summary>
        public String Delete(int ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using(_conConnection)
                {
                    using(_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "dbpkg_core_security.CSR_USERS_WORK_TIME_DELETE";
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Input;
                        _ID.Value = ID;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        // This output is a Varchar2 limited to 200 characters, unlike the
                        // 5000-size NChar error outputs of Insert and Update.
                        _ERR_MSG.Size = 200;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The text is returned unchecked. When the procedure leaves the output
                        // null, the caller receives the string "null", not an empty string or a
                        // null reference.
                        String P_ERROR_MSG = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        _conConnection.Close();
                        return P_ERROR_MSG;
                    }
                }
                
            }
            catch(Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        /// <summary>
        /// Returns the rows for one company as a live reader. COM_ID is always bound as given, so
        /// -1 is sent as -1, unlike in LoadBy.
        /// </summary>
        public OracleDataReader LoadAll(int COM_ID)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "dbpkg_core_security.CSR_USERS_WORK_TIME_LOAD_All";
                // The cursor is added first here but last in LoadBy. BindByName makes that
                // difference harmless.
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = System.Data.ParameterDirection.Output;
                _RefCursor.Value = null;
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // CloseConnection ties the connection's lifetime to the reader. Closing or
                // disposing the returned reader is the only step that closes the connection,
                // because no using block wraps it here.
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch(Exception ex)
            {
                _conConnection.Close();
                _conConnection.Dispose();
                // The reader field may be null when execution failed before a reader was created,
                // so it is checked before it is closed.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Returns a live reader filtered by user and company. An empty or null USERNAME, or a
        /// company that is null or -1, is sent as DBNull, which leaves that filter to the
        /// procedure's handling of NULL.
        /// </summary>
        public OracleDataReader LoadBy(String USERNAME,int? CRG_COM_ID)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "dbpkg_core_security.CSR_USERS_WORK_TIME_LOAD_BY";
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NChar);
                _USERNAME.Direction = System.Data.ParameterDirection.Input;
                _USERNAME.Value = string.IsNullOrEmpty(USERNAME) ? (Object)DBNull.Value : USERNAME;
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                // For example, CRG_COM_ID = -1 and CRG_COM_ID = null both bind DBNull, while
                // CRG_COM_ID = 7 binds 7.
                _CRG_COM_ID.Value = CRG_COM_ID.HasValue && CRG_COM_ID.Value != -1 ? CRG_COM_ID : (Object)DBNull.Value;
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = System.Data.ParameterDirection.Output;
                _RefCursor.Value = null;
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // As in LoadAll, the caller owns the returned reader and must close it to release
                // the connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch(Exception ex)
            {
                _conConnection.Close();
                _conConnection.Dispose();
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Looks up one slot by ID and writes its columns back through the ref arguments. If the
        /// procedure returns no row, every ref argument keeps the value the caller passed in. If it
        /// returns several rows, only the first is read.
        /// </summary>
        public void Load(ref int ID,ref String USERNAME,ref DateTime START_TIME,ref DateTime END_TIME,ref int? DAY,ref int? CRG_COM_ID)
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
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "dbpkg_core_security.CSR_USERS_WORK_TIME_LOAD";
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Input;
                        _ID.Value = ID;
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = System.Data.ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                        // HasRows is checked first, so an empty cursor skips the whole assignment
                        // block instead of failing on Read.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            // Convert.ToString turns a DBNull username into an empty string, not
                            // null.
                            USERNAME = Convert.ToString(_dtrDataReader["USERNAME"]);
                            // START_TIME and END_TIME are read without a DBNull check.
                            // Convert.ToDateTime throws on DBNull, so a NULL in either column
                            // makes the call end in the catch block.
                            START_TIME = Convert.ToDateTime(_dtrDataReader["START_TIME"]);
                            END_TIME = Convert.ToDateTime(_dtrDataReader["END_TIME"]);
                            // DAY and CRG_COM_ID are nullable, so a DBNull column is mapped to
                            // null. This also clears any value the caller passed in.
                            if(_dtrDataReader["DAY"] != DBNull.Value)
                            {
                                DAY = Convert.ToInt32(_dtrDataReader["DAY"]);
                            }
                            else
                            {
                                DAY = null;
                            }
                            if(_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
                            {
                                CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            }
                            else
                            {
                                CRG_COM_ID = null;
                            }
                        }
                        // The reader is closed here, and that also closes the connection through
                        // CloseConnection. After that the usings only dispose objects that are
                        // already closed.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                    
                }
            }
            catch(Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                 throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        /// <summary>
        /// Asks the business procedure whether the user's work time is currently valid. The result
        /// is written to IS_VALIDATE and also returned, so both always hold the same value.
        /// </summary>
        public Boolean CHECK_TIME_VALIDITY(String USERNAME,int? CRG_COM_ID,ref Boolean IS_VALIDATE)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                { using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CHECK_WORK_TIME_VALIDITY";
                        // BindByName keeps its default of false in this method, so ODP.NET binds
                        // these parameters by position. The order of the Add calls below must
                        // match the order in which the procedure declares its parameters.
                        _ERROR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE" , OracleDbType.NChar);
                        _ERROR_CODE.Direction = System.Data.ParameterDirection.Output;
                        _ERROR_CODE.Size = 200;
                        _ERROR_CODE.Value = null;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG" , OracleDbType.NChar);
                        _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;
                        _IS_VALIDATE = _cmdCommand.Parameters.Add("P_IS_VALIDATE" , OracleDbType.Int32);
                        _IS_VALIDATE.Direction = System.Data.ParameterDirection.Output;
                        _IS_VALIDATE.Size = 200;
                        _IS_VALIDATE.Value = null;
                        _USERNAME=_cmdCommand.Parameters.Add("P_USERNAME" , OracleDbType.NChar);
                        _USERNAME.Direction = System.Data.ParameterDirection.Input;
                        // An empty or null username is sent as DBNull.
                        _USERNAME.Value =string.IsNullOrEmpty(USERNAME)? (Object)DBNull.Value: USERNAME;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID" , OracleDbType.Int32);
                        _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                        // A null company is sent as DBNull, but -1 is sent as -1, because this
                        // method has no -1 rule like the one in LoadBy.
                        _CRG_COM_ID.Value = CRG_COM_ID != null ? CRG_COM_ID : (Object)DBNull.Value;
                        UtilitiesDAL.ProcessConnection(_conConnection); 
                        _cmdCommand.ExecuteNonQuery();
                        // The text "0", an empty value or "null" means "not allowed". Any other
                        // text returned for P_IS_VALIDATE counts as allowed. The error outputs are
                        // not read, so a failure the procedure reports only through them does not
                        // raise an exception here.
                        String P_IS_VALIDATE = _cmdCommand.Parameters["P_IS_VALIDATE"].Value.ToString();
                        IS_VALIDATE = P_IS_VALIDATE != "0" && P_IS_VALIDATE != "null" && P_IS_VALIDATE != "" ? true : false;
                        _conConnection.Close();
                        _conConnection.Dispose();
                        return IS_VALIDATE;
                    }
                }
            }
            catch(Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Exceptions are wrapped here in the same way as in the other methods, so callers
                // receive the logged message and not the Oracle exception type.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
    }
}
