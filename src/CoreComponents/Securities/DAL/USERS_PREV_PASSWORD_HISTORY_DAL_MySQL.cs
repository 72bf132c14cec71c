/*
 * Calls MySQL stored procedures that insert, update, delete and read rows of a previous-password
 * history, keyed by ID and searchable by user name, company and branch. Each method puts a new
 * connection and command into the shared fields, binds its input parameters, passes the connection
 * to UtilitiesDAL.ProcessConnection and then executes the command. Insert, Update, Delete, Load
 * and GetPasswordHistory run inside using blocks and finish their database work within the call.
 * LoadAll and Load_By instead return a live reader opened with CloseConnection, which the caller
 * must close to release the connection. Errors are rethrown as new exceptions: five methods take
 * the message from LogLibrary.WriteErrorLog, and the two reader methods keep ex.Message.
 */
using System;
using MySql.Data.MySqlClient;
using JalvoTro.DAL;
using OBRITIX.Framework.Common;

namespace CoreComponents.Securities.DAL
{
    public class USERS_PREV_PASSWORD_HISTORY_DAL_MySQL
    {
        #region Fields
        /// <summary>
        /// Read once per instance; every method copies it onto the new connection it creates.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.MySQLConnectionString;

        /// <summary>
        /// These fields are replaced at the start of every method, so two calls running at once on
        /// one instance would share and overwrite them.
        /// </summary>
        private MySqlConnection _conConnection;
        private MySqlCommand _cmdCommand;
        /// <summary>
        /// Holds the reader last returned by LoadAll or Load_By; a later call overwrites the field
        /// but not a reader the caller already holds.
        /// </summary>
        private MySqlDataReader _dtrDataReader;

        private MySqlParameter _RefCursor;
        private MySqlParameter _ERR_MSG;
        /// <summary>
        /// Each method reassigns these parameter fields to the parameters it adds and uses them
        /// only to set direction and value; results are read back through Parameters by name.
        /// </summary>
        private MySqlParameter _ID;
        private MySqlParameter _USERNAME;
        private MySqlParameter _PASSWORD;
        private MySqlParameter _CREATED_BY;
        private MySqlParameter _CREATION_DATE;
        private MySqlDataAdapter _dataAdapter;
        private MySqlParameter _CRG_COM_ID;
        private MySqlParameter _CRG_BRN_ID;



        #endregion
        #region Methods

        //------------------------------------------------
        public int Insert(int ID, string USERNAME, string PASSWORD, string CREATED_BY, DateTime CREATION_DATE)
        {
            // Each call starts with a new connection and command, and the using blocks below
            // dispose both when control leaves them, whether by return or by exception.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPK_ATN_CSR_USERS_PREV_PASS_HIS_INSERT";
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Input;
                        _ID.Value = ID;
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.String);
                        _USERNAME.Direction = System.Data.ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;
                        _PASSWORD = _cmdCommand.Parameters.Add("P_PASSWORD", MySqlDbType.String);
                        _PASSWORD.Direction = System.Data.ParameterDirection.Input;
                        _PASSWORD.Value = PASSWORD;
                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.String);
                        _CREATED_BY.Direction = System.Data.ParameterDirection.Input;
                        _CREATED_BY.Value = CREATED_BY;
                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySqlDbType.Date);
                        _CREATION_DATE.Direction = System.Data.ParameterDirection.Input;
                        _CREATION_DATE.Value = CREATION_DATE;

                        // Must come after ConnectionString is set and before ExecuteNonQuery,
                        // because the command runs on this connection.
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();

                        // P_ID is bound as an input, so the value read back is the ID that was
                        // sent: calling Insert with ID 42 returns 42.
                        int re = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());

                        _conConnection.Close();

                        return re;

                    }
                }
            }
            catch (Exception ex)
            {
                // This runs after the using blocks have exited, so the connection and command here
                // are the ones they have already disposed.
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The message of the new exception is whatever LogLibrary.WriteErrorLog returns
                // for ex, and its inner exception is ex's inner exception rather than ex itself.
                throw new Exception (LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        //------------------------------------------------
        public void Update(int ID, string USERNAME, string PASSWORD, string CREATED_BY, DateTime CREATION_DATE)
        {
            // Follows the same flow as Insert with the update procedure, but discards the row
            // count from ExecuteNonQuery, so callers get nothing back.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPK_ATN_CSR_USERS_PREV_PASS_HIS_UPDATE";
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Input;
                        _ID.Value = ID;
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.String);
                        _USERNAME.Direction = System.Data.ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;
                        _PASSWORD = _cmdCommand.Parameters.Add("P_PASSWORD", MySqlDbType.String);
                        _PASSWORD.Direction = System.Data.ParameterDirection.Input;
                        _PASSWORD.Value = PASSWORD;
                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.String);
                        _CREATED_BY.Direction = System.Data.ParameterDirection.Input;
                        _CREATED_BY.Value = CREATED_BY;
                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySqlDbType.Date);
                        _CREATION_DATE.Direction = System.Data.ParameterDirection.Input;
                        _CREATION_DATE.Value = CREATION_DATE;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();

                    }
                }
            }
            catch (Exception ex)
            {
                // Same cleanup and rethrow as in Insert.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception (LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }

        }
        //------------------------------------------------
        public string Delete(int ID)
        {

            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPK_ATN_CSR_USERS_PREV_PASS_HIS_DELETE";
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Input;
                        _ID.Value = ID;

                        // P_ERR_MSG is the only output parameter, and its text after execution is
                        // this method's result.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.String);
                        _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 200;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();

                        // The procedure's message is returned as text through ToString, and no
                        // exception is raised for it, so the caller has to inspect the string.
                        string re = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();

                        _conConnection.Close();

                        return re;

                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception (LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        //------------------------------------------------
        public MySqlDataReader LoadAll()
        {
            try
            {
                // There is no using block here, because the connection must stay open after return
                // while the caller reads from the reader.
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                // No parameters are bound for this procedure.
                _cmdCommand.CommandText = "DBPK_ATN_CSR_USERS_PREV_PASS_HIS_LOAD_All";


                UtilitiesDAL.ProcessConnection(_conConnection);
                // CloseConnection ties the connection to the reader: the connection stays open
                // until the caller closes the returned reader, and closing it closes the
                // connection too.
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // On failure the connection and any reader already assigned are closed and
                // disposed; the new exception carries only ex.Message, with no inner exception and
                // no call to LogLibrary.
                _conConnection.Close();
                ((IDisposable)_conConnection).Dispose();
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    ((IDisposable)_dtrDataReader).Dispose();
                }
                throw new Exception(ex.Message);
            }
        }
        //------------------------------------------------
        public void Load(ref int ID, ref string USERNAME, ref string PASSWORD, ref string CREATED_BY, ref DateTime CREATION_DATE, ref int? CRG_COM_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPK_ATN_CSR_USERS_PREV_PASS_HIS_LOAD";

                        // Only ID is sent to the procedure; the other ref arguments are outputs
                        // filled from the returned row.
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Input;
                        _ID.Value = ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                        // With no rows, every ref argument keeps the value the caller passed in;
                        // with several rows, only the first is read.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            // Convert.ToString turns a DBNull column into an empty string, so
                            // USERNAME, PASSWORD and CREATED_BY come back empty rather than null
                            // when a value is missing.
                            USERNAME = Convert.ToString(_dtrDataReader["USERNAME"]);
                            PASSWORD = Convert.ToString(_dtrDataReader["PASSWORD"]);
                            CREATED_BY = Convert.ToString(_dtrDataReader["CREATED_BY"]);
                            CREATION_DATE = Convert.ToDateTime(_dtrDataReader["CREATION_DATE"]);
                            // CRG_COM_ID is the only column checked for DBNull, so a missing
                            // company id comes back as null and never reaches Convert.ToInt32.
                            if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
                            {
                                CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            }
                            else
                            {
                                CRG_COM_ID = null;
                            }
                        }

                        // Closing the reader also closes the connection because of
                        // CloseConnection; the connection calls that follow repeat the release,
                        // and the using blocks dispose both objects again on exit.
                        _dtrDataReader.Close();
                        ((IDisposable)_dtrDataReader).Dispose();
                        _conConnection.Close();
                        ((IDisposable)_conConnection).Dispose();


                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception (LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        //-------------------------------------
        public MySqlDataReader Load_By(string USERNAME, int COM_ID, int BRN_ID)
        {
            try
            {
                // Like LoadAll, this returns a live reader that the caller must close to free the
                // connection.
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_PREV_PASS_HIS_SEARCH";
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.String);
                _USERNAME.Direction = System.Data.ParameterDirection.Input;
                // A null user name is sent as DBNull, so the parameter carries SQL NULL instead of
                // a .NET null.
                _USERNAME.Value = USERNAME == null ? DBNull.Value : (object)USERNAME;
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                // COM_ID and BRN_ID are plain ints and are always sent as given, so a 0 reaches
                // the procedure as 0, not as NULL.
                _CRG_COM_ID.Value = COM_ID;
                _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", MySqlDbType.Int32);
                _CRG_BRN_ID.Direction = System.Data.ParameterDirection.Input;
                _CRG_BRN_ID.Value = BRN_ID;


                UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                ((IDisposable)_conConnection).Dispose();
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    ((IDisposable)_dtrDataReader).Dispose();
                }
                // Same cleanup as LoadAll: only the message is kept, and nothing is logged.
                throw new Exception(ex.Message);
            }
        }
        //---------------------------------
        public System.Data.DataSet GetPasswordHistory(string USERNAME, int COM_ID, int BRN_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // Uses the same procedure and parameters as Load_By, but buffers the rows
                        // into a DataSet, so no reader or open connection outlives the call.
                        System.Data.DataSet ds = new System.Data.DataSet();
                        _dataAdapter = new MySqlDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_PREV_PASS_HIS_SEARCH";
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.String);
                        _USERNAME.Direction = System.Data.ParameterDirection.Input;
                        _USERNAME.Value = USERNAME == null ? DBNull.Value : (object)USERNAME;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;
                        _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", MySqlDbType.Int32);
                        _CRG_BRN_ID.Direction = System.Data.ParameterDirection.Input;
                        _CRG_BRN_ID.Value = BRN_ID;


                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // Fill runs the select command and writes its rows into a table named
                        // CSR_USERS_LOG inside ds, which is the name callers must use to find
                        // them.
                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(ds, "CSR_USERS_LOG");
                        _conConnection.Close();

                        return ds;
                    }
                }
            }
            catch (Exception ex)
            {
                // Same cleanup and logged rethrow as in Insert.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception (LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }


        #endregion

    }
}
