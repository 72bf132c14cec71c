/*
 * Data-access wrapper that runs one MySQL stored procedure per method against the USER_PORTS
 * table: delete by id, insert, update, load one record, and load all records for a company id.
 * Each call builds a fresh connection and command into the shared instance fields, so state from
 * an earlier call is overwritten rather than reused. The write methods and Load close their
 * connection before returning. LoadAll returns a live reader, and closing that reader is what
 * closes its connection. Except in LoadAll, failures are passed to the error log writer and
 * rethrown as a new exception.
 */
using System;
using System.Linq;
using System.Data;
using JalvoTro.DAL;
using MySql.Data.MySqlClient;

namespace Securities.DAL.DataBase
{
    public class USER_PORTS_DAL_MySQL
    {
        /// <summary>
        /// Read once when the instance is created; every method copies it into the new connection
        /// it builds.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.MySQLConnectionString;
        private MySqlConnection _conConnection;
        private MySqlCommand _cmdCommand;
        private MySqlDataReader _dtrDataReader;
        /// <summary>
        /// Reassigned on every call to the parameter just added to the current command; values left
        /// here from a previous call are not read again.
        /// </summary>
        private MySqlParameter _RefCursor, _ERR_MSG, _ID, _USERNAME, _PORTID, _CRG_COM_ID;


        /// <summary>
        /// Returns the text the procedure writes to P_ERR_MSG, so the caller learns the outcome
        /// from that string rather than from an exception.
        /// </summary>
        public string Delete(int ID)
        {
            #region [ Methodology ]

            //----------------------------------------------------------------------------

            //---Type Of Process:       < Delete >
            //---Object being accessed: <USER_PORTS table>
            //---Parameters:            <P_ID>
            //---Outputs:               <P_ERR_MSG>
            //---Description:           <Delete USER_PORTS>
            //----------------------------------------------------------------------------

            #endregion [ Methodology ]

            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                // The using blocks dispose the connection and command when the try block is left,
                // whether by return or by exception.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USER_PORTS_DELETE";
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        // Registered as an output so the procedure can fill it; Size 200 caps how
                        // many characters of the message come back.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 200;
                        // Called before execution on every path in this class, so the command runs
                        // on a connection prepared by the shared helper.
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // Read after ExecuteNonQuery, because output parameters are only populated
                        // once the procedure has run.
                        string strError = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        _conConnection.Close();
                        return strError;
                    }
                }
            }
            catch (Exception x)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The new exception's message is whatever WriteErrorLog returns, and it carries
                // the caught exception's InnerException rather than the caught exception itself.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(x), x.InnerException);
            }
        }


        /// <summary>
        /// Returns the id produced by the procedure; the ID argument does not feed the insert.
        /// </summary>
        public int Insert(int ID, string USERNAME, int PORTID, Nullable<int> CRG_COM_ID)
        {
            #region [ Methodology ]

            //----------------------------------------------------------------------------

            //---Type Of Process:       < Insert >
            //---Object being accessed: <USER_PORTS table>
            //---Parameters:            <P_ID
            //                           P_USERNAME
            //                           P_PORTID
            //                           P_CRG_COM_ID>
            //---Outputs:               <P_ID>
            //---Description:           <Insert USER_PORTS>
            //----------------------------------------------------------------------------

            #endregion [ Methodology ]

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
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USER_PORTS_INSERT";
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        // Output direction means the value assigned on the next line is not sent
                        // to the procedure, which supplies the id itself.
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;
                        _PORTID = _cmdCommand.Parameters.Add("P_PORTID", MySqlDbType.Int32);
                        _PORTID.Direction = ParameterDirection.Input;
                        _PORTID.Value = PORTID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // A null CRG_COM_ID becomes DBNull.Value so the procedure receives SQL
                        // NULL; the object cast lets both branches of the conditional share one
                        // type.
                        _CRG_COM_ID.Value = (CRG_COM_ID == null) ? (object)DBNull.Value : CRG_COM_ID;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // The output value is turned into a string and then parsed, so a returned
                        // 42 becomes "42" and then 42.
                        int intID = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        _conConnection.Close();
                        return intID;
                    }
                }
            }
            catch (Exception x)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(x), x.InnerException);
            }
        }


        /// <summary>
        /// Fills the ref arguments from the first row returned for ID; when no row comes back, all
        /// four keep the values the caller passed in.
        /// </summary>
        public void Load(ref int ID, ref string USERNAME, ref int PORTID, ref Nullable<int> CRG_COM_ID)
        {
            #region [ Methodology ]

            //----------------------------------------------------------------------------

            //---Type Of Process:       < Select>
            //---Object being accessed: <USER_PORTS table>
            //---Parameters:            <P_ID>
            //---Outputs:               <ID
            //                           USERNAME
            //                           PORTID
            //                           CRG_COM_ID>
            //---Description:           <Load Single Record from USER_PORTS>
            //----------------------------------------------------------------------------

            #endregion [ Methodology ]

            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USER_PORTS_LOAD";
                _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = ID;

                UtilitiesDAL.ProcessConnection(_conConnection);
                // CloseConnection ties the connection to the reader, so closing the reader also
                // closes the connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                if (_dtrDataReader.HasRows)
                {
                    // Only the first row is read, so any further rows for the same id are ignored.
                    _dtrDataReader.Read();
                    ID = Convert.ToInt32(_dtrDataReader["ID"]);
                    USERNAME = Convert.ToString(_dtrDataReader["USERNAME"]);
                    PORTID = Convert.ToInt32(_dtrDataReader["PORTID"]);
                    // Convert.ToInt32 throws on DBNull, so a NULL column is checked first and
                    // mapped to a null CRG_COM_ID.
                    if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
                    {
                        CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                    }
                    else
                    {
                        CRG_COM_ID = null;
                    }
                }
                // Closing the reader here also closes the connection because of CloseConnection;
                // the explicit Close and Dispose that follow repeat that cleanup.
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();
                _conConnection.Close();
                _conConnection.Dispose();
            }
            catch (Exception x)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(x), x.InnerException);
            }
        }


        /// <summary>
        /// Returns an open reader over every row the procedure yields for COM_ID. The caller must
        /// close it to release the connection, because this method keeps no handle that would close
        /// it later.
        /// </summary>
        public MySqlDataReader LoadAll(int COM_ID)
        {
            #region [ Methodology ]

            //----------------------------------------------------------------------------

            //---Type Of Process:       < Select ALL >
            //---Object being accessed: <USER_PORTS table>
            //---Parameters:            <P_CRG_COM_ID>
            //---Description:           <Load All Records from USER_PORTS>
            //----------------------------------------------------------------------------

            #endregion [ Methodology ]

            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USER_PORTS_LOAD_All";
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // The reader is returned still open. Its connection stays open until the caller
                // closes the reader, so nothing here may close it first.
                return _dtrDataReader;
            }
            catch (Exception x)
            {
                // Only an open connection is closed, so a failure before the connection was opened
                // skips this cleanup.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                }
                // Still holds the reader assigned by the last call that set it, so this may close
                // a reader that an earlier LoadAll call returned to its caller.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // Unlike the other methods, this path does not call the error log writer; it
                // rethrows with the caught message and that exception's InnerException.
                throw new Exception(x.Message, x.InnerException);
            }
        }


        /// <summary>
        /// Sends all four values as inputs and returns nothing. The caller gets no confirmation of
        /// how many rows changed, and a failure reaches it only as an exception.
        /// </summary>
        public void Update(int ID, string USERNAME, int PORTID, Nullable<int> CRG_COM_ID)
        {
            #region [ Methodology ]

            //----------------------------------------------------------------------------

            //---Type Of Process:       < Update >
            //---Object being accessed: <USER_PORTS table>
            //---Parameters:            <P_ID
            //                           P_USERNAME
            //                           P_PORTID
            //                           P_CRG_COM_ID>
            //---Description:           <Update USER_PORTS>
            //----------------------------------------------------------------------------

            #endregion [ Methodology ]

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
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USER_PORTS_UPDATE";
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;
                        _PORTID = _cmdCommand.Parameters.Add("P_PORTID", MySqlDbType.Int32);
                        _PORTID.Direction = ParameterDirection.Input;
                        _PORTID.Value = PORTID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // Same null mapping as in Insert, so passing null clears the column to SQL
                        // NULL rather than leaving it unchanged.
                        _CRG_COM_ID.Value = (CRG_COM_ID == null) ? (object)DBNull.Value : CRG_COM_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception x)
            {
                // Runs after the using blocks have already disposed the connection and command,
                // which happens as the exception leaves them.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(x), x.InnerException);
            }
        }
    }
}
