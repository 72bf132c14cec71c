/*
 * Reads and writes rows of a user's earlier passwords through Oracle stored procedures, one method
 * per operation. Each call builds its own connection and command, binds parameters by name and
 * passes the connection to UtilitiesDAL.ProcessConnection before executing. Insert, Update,
 * Delete, Load and GetPasswordHistory wrap their objects in using blocks and report failures
 * through LogLibrary. LoadAll and Load_By instead return an open data reader that the caller then
 * owns. Load_By and GetPasswordHistory call the same search procedure: one streams the rows and
 * the other buffers them into a DataSet.
 */
using System;
using System.Data;
using Oracle.DataAccess.Client;
using JalvoTro.DAL;
using CoreComponents.Securities.BLL;
using OBRITIX.Framework.Common;

namespace CoreComponents.Securities.DAL
{
    public class USERS_PREV_PASSWORD_HISTORY_DAL
    {
        /// <summary>
        /// Every method reassigns these fields on entry, so they carry no state between calls and
        /// one instance must not run two calls at once.
        /// </summary>
        private OracleConnection _conConnection = null;
        private OracleCommand _cmdCommand = null;
        /// <summary>
        /// Holds the reader made by LoadAll, Load or Load_By. The catch blocks of LoadAll and
        /// Load_By check it for null before closing it.
        /// </summary>
        private OracleDataReader _dtrDataReader = null;
        private OracleParameter _RefCursor = null;
        private OracleParameter _ERR_MSG = null;
        private OracleParameter _ID = null;
        private OracleParameter _USERNAME = null;
        private OracleParameter _PASSWORD = null;
        private OracleParameter _CREATED_BY = null;
        private OracleParameter _CREATION_DATE = null;
        
        private OracleDataAdapter _dataAdapter = null;
        /// <summary>
        /// Used only by the two search methods, to pass the company and branch ids.
        /// </summary>
        private OracleParameter _CRG_COM_ID;
        private OracleParameter _CRG_BRN_ID;

        /// <summary>
        /// Copied when the instance is constructed, so later changes to the shared Oracle
        /// connection string affect only instances created afterwards.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.OracleConnectionString;

        /// <summary>
        /// Takes every column from the caller, including ID and CREATION_DATE, and returns an int
        /// read back from the P_ID parameter after execution.
        /// </summary>
        public int Insert (int ID, string USERNAME, string PASSWORD, string CREATED_BY, DateTime CREATION_DATE)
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
                        _cmdCommand.CommandText = "DBPK_ATN.CSR_USERS_PREV_PASS_HIS_INSERT";
                        // P_ID is registered as an input, so the procedure receives the caller's
                        // ID.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;
                        _PASSWORD = _cmdCommand.Parameters.Add("P_PASSWORD", OracleDbType.Varchar2);
                        _PASSWORD.Direction = ParameterDirection.Input;
                        _PASSWORD.Value = PASSWORD;
                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CREATED_BY;
                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = CREATION_DATE;
                        // The connection goes to UtilitiesDAL.ProcessConnection only after the
                        // command is fully built, and execution follows directly.
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // BindByName makes the provider match parameters by name, so the order of
                        // the Add calls above need not follow the procedure's signature.
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The return value is the P_ID parameter's Value turned into a string and
                        // parsed back to int. Example: an ID of 42 passed in as input comes back
                        // as 42.
                        int P_ID = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        _conConnection.Close();
                        return P_ID;
                    }
                }
            }
            catch (Exception _Err)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The new exception's message is the text from LogLibrary.WriteErrorLog, and its
                // inner exception is the caught error's InnerException, so the caught exception
                // itself is not attached.
                throw new Exception(LogLibrary.WriteErrorLog(_Err), _Err.InnerException);
            }
        }
        
        /// <summary>
        /// Sends the same five values as Insert to the update procedure and returns nothing, so a
        /// caller learns of a failure only through the thrown exception.
        /// </summary>
        public void Update(int ID, string USERNAME, string PASSWORD, string CREATED_BY, DateTime CREATION_DATE)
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
                        _cmdCommand.CommandText = "DBPK_ATN.CSR_USERS_PREV_PASS_HIS_UPDATE";
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;
                        _PASSWORD = _cmdCommand.Parameters.Add("P_PASSWORD", OracleDbType.Varchar2);
                        _PASSWORD.Direction = ParameterDirection.Input;
                        _PASSWORD.Value = PASSWORD;
                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CREATED_BY;
                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = CREATION_DATE;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                    }   
                }
            }
            catch (Exception _Err)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(_Err), _Err.InnerException);
            }
        }

        /// <summary>
        /// Removes the row with the given ID and returns the procedure's P_ERR_MSG output as text
        /// for the caller to inspect.
        /// </summary>
        public string Delete (int ID)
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
                        _cmdCommand.CommandText = "DBPK_ATN.CSR_USERS_PREV_PASS_HIS_DELETE";
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        // The message comes back as a CHAR output with a 200-character buffer. The
                        // size has to be set before execution so the provider can hold the
                        // returned text.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Char);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 200;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // Output values are filled in only when ExecuteNonQuery returns, so this
                        // read must follow it.
                        string ERR_MSG = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        _conConnection.Close();
                        return ERR_MSG;
                    }   
                }
            }
            catch (Exception _Err)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(_Err), _Err.InnerException);
            }
        }

        /// <summary>
        /// Returns a live reader over every history row and closes nothing on success. The caller
        /// must close the reader, which also closes the connection because of
        /// CommandBehavior.CloseConnection.
        /// </summary>
        public OracleDataReader LoadAll()
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPK_ATN.CSR_USERS_PREV_PASS_HIS_LOAD_All";
                // The procedure returns its rows through this ref cursor output, and ExecuteReader
                // turns it into the returned reader.
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception _Err)
            {
                _conConnection.Close();
                _conConnection.Dispose();
                // The reader is still null if the failure came before ExecuteReader returned,
                // hence the check before closing it.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // This path rethrows only the message text in a plain Exception and does not call
                // LogLibrary, unlike the methods that use using blocks.
                throw new Exception(_Err.Message);
            }
        }

        /// <summary>
        /// Fills the ref arguments from the first row the load procedure returns for ID. When no
        /// row comes back, every argument keeps the value the caller passed in, so a miss shows
        /// only by comparing against those values.
        /// </summary>
        public void Load (ref int ID, ref string USERNAME, ref string PASSWORD, ref string CREATED_BY, ref DateTime CREATION_DATE, ref int? CRG_COM_ID)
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
                        _cmdCommand.CommandText = "DBPK_ATN.CSR_USERS_PREV_PASS_HIS_LOAD";
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        // Only the first row is read, even if the cursor yields more.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            USERNAME = Convert.ToString(_dtrDataReader["USERNAME"]);
                            PASSWORD = Convert.ToString(_dtrDataReader["PASSWORD"]);
                            CREATED_BY = Convert.ToString(_dtrDataReader["CREATED_BY"]);
                            // Convert.ToString turns a DBNull into an empty string, but
                            // Convert.ToInt32 and Convert.ToDateTime throw on it. Of these columns
                            // only CRG_COM_ID is checked for DBNull.
                            CREATION_DATE = Convert.ToDateTime(_dtrDataReader["CREATION_DATE"]);
                            // Example: a DBNull CRG_COM_ID sets the argument to null, while a
                            // stored 7 sets it to 7.
                            if(_dtrDataReader["CRG_COM_ID"] != DBNull.Value) CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]); else CRG_COM_ID = null;
                        }
                        // Closing the reader also closes the connection because of
                        // CommandBehavior.CloseConnection. These explicit calls run before the
                        // using blocks end.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }   
                }
            }
            catch (Exception _Err)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(_Err), _Err.InnerException);
            }
        }

        /// <summary>
        /// Searches the history for a user within a company and branch and returns a live reader.
        /// As with LoadAll, the caller must close the reader, which also closes the connection.
        /// </summary>
        public OracleDataReader Load_By(string USERNAME, int COM_ID, int BRN_ID)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USERS_PREV_PASS_HIS_SEARCH";
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                // A null username is sent as DBNull, so the procedure receives SQL NULL. What NULL
                // means to the search is decided inside the procedure.
                _USERNAME.Value = USERNAME == null ? (object)DBNull.Value : USERNAME;
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // The company and branch ids are plain ints, so they are always sent as values and
                // never as NULL.
                _CRG_COM_ID.Value = COM_ID;
                _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", OracleDbType.Int32);
                _CRG_BRN_ID.Direction = ParameterDirection.Input;
                _CRG_BRN_ID.Value = BRN_ID;
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception _Err)
            {
                _conConnection.Close();
                _conConnection.Dispose();
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // Same handling as LoadAll: message only, no LogLibrary call, and the reader is
                // closed only if it was created.
                throw new Exception(_Err.Message);
            }
        }

        /// <summary>
        /// Runs the same search as Load_By but buffers every row into a new DataSet, so the result
        /// stays usable after the connection is closed and disposed.
        /// </summary>
        public DataSet GetPasswordHistory(string USERNAME, int COM_ID, int BRN_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dstPasswordHistory = new DataSet();
                        _dataAdapter = new OracleDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USERS_PREV_PASS_HIS_SEARCH";
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        // As in Load_By, a null username becomes DBNull so the procedure receives
                        // SQL NULL.
                        _USERNAME.Value = USERNAME == null ? (object)DBNull.Value : USERNAME;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;
                        _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", OracleDbType.Int32);
                        _CRG_BRN_ID.Direction = ParameterDirection.Input;
                        _CRG_BRN_ID.Value = BRN_ID;
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // The adapter executes the command given as its SelectCommand and reads
                        // its rows from the ref cursor output.
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Rows land in a table named CSR_USERS_LOG inside the DataSet, so callers
                        // must look up that name to read them.
                        _dataAdapter.Fill(dstPasswordHistory, "CSR_USERS_LOG");
                        _conConnection.Close();
                        return dstPasswordHistory;
                    }   
                }
            }
            catch (Exception _Err)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // As in the other logging methods, the caught error is logged and only its
                // InnerException is attached to the new exception.
                throw new Exception(LogLibrary.WriteErrorLog(_Err), _Err.InnerException);
            }
        }
    }
}
