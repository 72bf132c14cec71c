/*
 * Wraps the MySQL stored procedures that search, read, insert, update and delete rows of a users
 * log, and each public method builds its own connection and command. Arguments are bound by
 * procedure parameter name. Null arguments are sent as SQL NULL, and Insert and Update also send a
 * login date in the year 1900 as NULL. Connections, commands, readers and parameters live in
 * instance fields that every call reassigns, so one instance serves one call at a time. Load_By,
 * LoadAll and LoadLogTransaction return an open reader whose closing also closes the connection,
 * while the other methods finish and close before returning.
 */
using System;
using MySql.Data.MySqlClient;
using System.Data.SqlClient;
using System.Data;
using OBRITIX.Framework.Common;
using JalvoTro.DAL;

namespace Securities.DAL.DataBase
{
    /// <summary>
    /// Keeps no state between calls beyond the fields each method overwrites, and no setup call is
    /// needed before any method is used.
    /// </summary>
    public class USERS_LOG_DAL_MySQL
    {
        /// <summary>
        /// Read once when the instance is created, so a later change to
        /// UtilitiesDAL.MySQLConnectionString does not reach an existing instance.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.MySQLConnectionString;
        private MySqlDataAdapter _dataAdapter;
        private MySqlConnection _conConnection;
        private MySqlCommand _cmdCommand;
        /// <summary>
        /// Assigned by Load_By, LoadAll, Load and LoadLogTransaction, and checked in their catch
        /// blocks before being closed.
        /// </summary>
        private MySqlDataReader _dtrDataReader;
        private MySqlParameter _RefCursor;
        private MySqlParameter _ERR_MSG;
        private MySqlParameter _USERNAME;
        private MySqlParameter _LOGIN_DATE;
        private MySqlParameter _LOGIN_STATUS;
        private MySqlParameter _MACHIN_IP;
        private MySqlParameter _MAC_ADDRESS;
        private MySqlParameter _MACHIN_NAME;
        private MySqlParameter _CRG_COM_ID;
        private MySqlParameter _ERR_CODE;
        private MySqlParameter _DATE_FROM;
        private MySqlParameter _DATE_TO;

        /// <summary>
        /// Runs the users log search procedure and returns its rows as a live reader. The caller
        /// must close or dispose the reader, because CommandBehavior.CloseConnection ties the
        /// connection's lifetime to it. Any null argument is passed as SQL NULL, and the procedure
        /// decides how a NULL filter is treated.
        /// </summary>
        public MySqlDataReader Load_By(string USERNAME, int? LOGIN_STATUS, DateTime? FROM_DATE, DateTime? TO_DATE, int? CRG_COM_ID)
        {
            //Create database objects
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_LOG_SEARCH";
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                _USERNAME.Direction = ParameterDirection.Input;
                // The cast to object lets both branches of the conditional share one type. The
                // same pattern covers each nullable argument below.
                _USERNAME.Value = USERNAME == null ? (object)System.DBNull.Value : USERNAME;
                _LOGIN_STATUS = _cmdCommand.Parameters.Add("P_LOGIN_STATUS", MySqlDbType.Int32);
                _LOGIN_STATUS.Direction = ParameterDirection.Input;
                _LOGIN_STATUS.Value = LOGIN_STATUS == null ? (object)System.DBNull.Value : LOGIN_STATUS;
                // The date parameters are added without keeping a field reference. A missing date
                // goes as NULL and a present one as the boxed DateTime.
                _cmdCommand.Parameters.Add("P_FROM_DATE", MySqlDbType.DateTime).Value = FROM_DATE.HasValue ? FROM_DATE : (object)System.DBNull.Value;
                _cmdCommand.Parameters.Add("P_TO_DATE", MySqlDbType.DateTime).Value = TO_DATE.HasValue ? TO_DATE : (object)System.DBNull.Value;
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID == null ? (object)System.DBNull.Value : CRG_COM_ID;

                // Called once all parameters are in place and before the command runs, the same
                // order every method here uses.
                UtilitiesDAL.ProcessConnection(_conConnection);

                // Returned without closing, so the rows and the connection stay open until the
                // caller closes this reader.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception Ex)
            {
                // A failure can only come from ExecuteReader or earlier steps, so no reader from
                // this call exists to close the connection. The connection is therefore closed
                // directly.
                _conConnection.Close();
                _conConnection.Dispose();

                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // Only the message is kept, so the original exception's type and stack trace are
                // not passed on. Unlike most other methods, nothing is written to the error log
                // here.
                throw new Exception(Ex.Message);
            }
        }

        /// <summary>
        /// Runs the same search as Load_By, but copies the rows into a DataSet table named
        /// CSR_USERS_LOG and closes the connection before returning. The caller holds no open
        /// database resources afterwards. The company id parameter is added before the dates here,
        /// the reverse of Load_By.
        /// </summary>
        public DataSet LoadUsersLog(string USERNAME, int? LOGIN_STATUS, DateTime? FROM_DATE, DateTime? TO_DATE, int? CRG_COM_ID)
        {

            //Create database objects
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                // The using blocks dispose the connection and command on every exit path,
                // including the return inside them.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        //Create dataset with parameter name
                        DataSet ds = new DataSet();

                        //Creates data adapter objects
                        _dataAdapter = new MySqlDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_LOG_SEARCH";

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME == null ? (object)System.DBNull.Value : USERNAME;
                        _LOGIN_STATUS = _cmdCommand.Parameters.Add("P_LOGIN_STATUS", MySqlDbType.Int32);
                        _LOGIN_STATUS.Direction = ParameterDirection.Input;
                        _LOGIN_STATUS.Value = LOGIN_STATUS == null ? (object)System.DBNull.Value : LOGIN_STATUS;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID == null ? (object)System.DBNull.Value : CRG_COM_ID;
                        _cmdCommand.Parameters.Add("P_FROM_DATE", MySqlDbType.DateTime).Value = FROM_DATE.HasValue ? FROM_DATE : (object)System.DBNull.Value;
                        _cmdCommand.Parameters.Add("P_TO_DATE", MySqlDbType.DateTime).Value = TO_DATE.HasValue ? TO_DATE : (object)System.DBNull.Value;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Fill reads every returned row into memory in one pass, naming the
                        // resulting table CSR_USERS_LOG.
                        _dataAdapter.Fill(ds, "CSR_USERS_LOG");
                        _conConnection.Close();
                        return ds;
                    }
                }
            }
            catch (Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The message is whatever WriteErrorLog returns after logging exp. The new
                // exception carries exp's inner exception, not exp itself.
                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }
        /// <summary>
        /// Writes one log row through the insert procedure, with every value sent as an input
        /// parameter. Nothing, such as a generated key, is read back.
        /// </summary>
        public void Insert(string USERNAME, DateTime LOGIN_DATE, int? LOGIN_STATUS, string MACHIN_IP, string MAC_ADDRESS, string MACHIN_NAME, int? CRG_COM_ID)
        {

            //Create database objects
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
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_LOG_INSERT";
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME == null ? (object)System.DBNull.Value : USERNAME;
                        _LOGIN_DATE = _cmdCommand.Parameters.Add("P_LOGIN_DATE", MySqlDbType.DateTime);
                        _LOGIN_DATE.Direction = ParameterDirection.Input;
                        // The year 1900 is the marker for "no date". Any LOGIN_DATE in 1900 is
                        // sent as NULL, while every other year, including year 1 from
                        // DateTime.MinValue, is sent unchanged.
                        _LOGIN_DATE.Value = (LOGIN_DATE.Year != 1900) ? (object)LOGIN_DATE : (object)System.DBNull.Value;
                        _LOGIN_STATUS = _cmdCommand.Parameters.Add("P_LOGIN_STATUS", MySqlDbType.Int32);
                        _LOGIN_STATUS.Direction = ParameterDirection.Input;
                        _LOGIN_STATUS.Value = LOGIN_STATUS == null ? (object)System.DBNull.Value : LOGIN_STATUS;
                        _MACHIN_IP = _cmdCommand.Parameters.Add("P_MACHIN_IP", MySqlDbType.VarChar);
                        _MACHIN_IP.Direction = ParameterDirection.Input;
                        _MACHIN_IP.Value = MACHIN_IP == null ? (object)System.DBNull.Value : MACHIN_IP;
                        _MAC_ADDRESS = _cmdCommand.Parameters.Add("P_MAC_ADDRESS", MySqlDbType.VarChar);
                        _MAC_ADDRESS.Direction = ParameterDirection.Input;
                        _MAC_ADDRESS.Value = MAC_ADDRESS == null ? (object)System.DBNull.Value : MAC_ADDRESS;
                        _MACHIN_NAME = _cmdCommand.Parameters.Add("P_MACHIN_NAME", MySqlDbType.VarChar);
                        _MACHIN_NAME.Direction = ParameterDirection.Input;
                        _MACHIN_NAME.Value = MACHIN_NAME == null ? (object)System.DBNull.Value : MACHIN_NAME;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID == null ? (object)System.DBNull.Value : CRG_COM_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // The affected-row count is not checked, so a call that changes no rows
                        // still returns normally.
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }

        /// <summary>
        /// Takes the same arguments and applies the same NULL and 1900 rules as Insert, but calls
        /// the update procedure. No separate key is passed, so the procedure alone decides which
        /// row these values match.
        /// </summary>
        public void Update(string USERNAME, DateTime LOGIN_DATE, int? LOGIN_STATUS, string MACHIN_IP, string MAC_ADDRESS, string MACHIN_NAME, int? CRG_COM_ID)
        {

            //Create database objects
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
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_LOG_UPDATE";

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME == null ? (object)System.DBNull.Value : USERNAME;
                        _LOGIN_DATE = _cmdCommand.Parameters.Add("P_LOGIN_DATE", MySqlDbType.DateTime);
                        _LOGIN_DATE.Direction = ParameterDirection.Input;
                        _LOGIN_DATE.Value = (LOGIN_DATE.Year != 1900) ? (object)LOGIN_DATE : (object)System.DBNull.Value;
                        _LOGIN_STATUS = _cmdCommand.Parameters.Add("P_LOGIN_STATUS", MySqlDbType.Int32);
                        _LOGIN_STATUS.Direction = ParameterDirection.Input;
                        _LOGIN_STATUS.Value = LOGIN_STATUS == null ? (object)System.DBNull.Value : LOGIN_STATUS;
                        _MACHIN_IP = _cmdCommand.Parameters.Add("P_MACHIN_IP", MySqlDbType.VarChar);
                        _MACHIN_IP.Direction = ParameterDirection.Input;
                        _MACHIN_IP.Value = MACHIN_IP == null ? (object)System.DBNull.Value : MACHIN_IP;
                        _MAC_ADDRESS = _cmdCommand.Parameters.Add("P_MAC_ADDRESS", MySqlDbType.VarChar);
                        _MAC_ADDRESS.Direction = ParameterDirection.Input;
                        _MAC_ADDRESS.Value = MAC_ADDRESS == null ? (object)System.DBNull.Value : MAC_ADDRESS;
                        _MACHIN_NAME = _cmdCommand.Parameters.Add("P_MACHIN_NAME", MySqlDbType.VarChar);
                        _MACHIN_NAME.Direction = ParameterDirection.Input;
                        _MACHIN_NAME.Value = MACHIN_NAME == null ? (object)System.DBNull.Value : MACHIN_NAME;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID == null ? (object)System.DBNull.Value : CRG_COM_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }

        /// <summary>
        /// Calls the delete procedure with no input values and returns the text it places in
        /// P_ERR_MSG. Problems the procedure reports this way reach the caller as a returned
        /// string, not as an exception.
        /// </summary>
        public string Delete()
        {

            //Create database objects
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
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_LOG_DELETE";
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        // Output string parameters need a size. This one allows 200 characters for
                        // the returned message.
                        _ERR_MSG.Size = 200;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();
                        // If the output comes back as DBNull, ToString yields an empty string, so
                        // an empty return means the procedure set no message.
                        string _ERR_MSG_ = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        _conConnection.Close();
                        return _ERR_MSG_;
                    }
                }
            }
            catch (Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }
        /// <summary>
        /// Returns every row from the load-all procedure as a live reader, with no filter
        /// parameters. As with Load_By, closing the reader closes the connection.
        /// </summary>
        public MySqlDataReader LoadAll()
        {
            //Create database objects
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_LOG_LOAD_All";

                UtilitiesDAL.ProcessConnection(_conConnection);

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception exp)
            {
                _conConnection.Close();
                _conConnection.Dispose();

                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }
        /// <summary>
        /// Reads one log row and writes its columns back through the ref arguments. No parameters
        /// are sent, so the procedure alone decides which row comes back. When the result is empty,
        /// the ref arguments keep the values the caller passed in.
        /// </summary>
        public void Load(ref string USERNAME, ref DateTime LOGIN_DATE, ref int? LOGIN_STATUS, ref string MACHIN_IP, ref string MAC_ADDRESS, ref string MACHIN_NAME, ref int? CRG_COM_ID)
        {

            //Create database objects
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
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_LOG_LOAD";

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        // Only the first row is read, and any further rows are ignored.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            // A NULL text column becomes an empty string, so a caller cannot tell
                            // a NULL from a stored empty value.
                            USERNAME = System.Convert.IsDBNull(_dtrDataReader["USERNAME"]) ? "" : (string)_dtrDataReader["USERNAME"];
                            // A NULL LOGIN_DATE comes back as a date in the year 1900, the same
                            // value that Insert and Update send as SQL NULL.
                            LOGIN_DATE = LOGIN_DATE = System.Convert.IsDBNull(_dtrDataReader["LOGIN_DATE"]) ? UtilitiesDAL.SqlBaseDate : System.Convert.ToDateTime(_dtrDataReader["LOGIN_DATE"]);
                            // Integer columns keep NULL as a null int?, unlike the text columns,
                            // which map NULL to "".
                            LOGIN_STATUS = System.Convert.IsDBNull(_dtrDataReader["LOGIN_STATUS"]) ? (int?)null : System.Convert.ToInt32(_dtrDataReader["LOGIN_STATUS"]);
                            MACHIN_IP = System.Convert.IsDBNull(_dtrDataReader["MACHIN_IP"]) ? "" : (string)_dtrDataReader["MACHIN_IP"];
                            MAC_ADDRESS = System.Convert.IsDBNull(_dtrDataReader["MAC_ADDRESS"]) ? "" : (string)_dtrDataReader["MAC_ADDRESS"];
                            MACHIN_NAME = System.Convert.IsDBNull(_dtrDataReader["MACHIN_NAME"]) ? "" : (string)_dtrDataReader["MACHIN_NAME"];
                            CRG_COM_ID = System.Convert.IsDBNull(_dtrDataReader["CRG_COM_ID"]) ? (int?)null : System.Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                        }

                        // The reader is closed here because this method consumes it itself.
                        // Through CloseConnection that also closes the connection, so the Close
                        // and Dispose calls after it act on a connection that is already closed.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }

        /// <summary>
        /// Runs the user-transactions procedure with every filter required and returns a live
        /// reader. The procedure reports errors through P_ERROR_MSG, which is checked before the
        /// reader is handed back.
        /// </summary>
        public IDataReader LoadLogTransaction(string User_Name, int LOGIN_STATUS, DateTime Date_From, DateTime Date_To, int Com_ID)
        {
            // Holds the raw P_ERROR_MSG value so it can be tested both for a missing value and for
            // the text "null".
            object errCode = null;
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_SECURITY_LOG_GET_USER_TRANSACTIONS";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                _USERNAME.Direction = ParameterDirection.Input;
                // The ints and DateTimes here are non-nullable, so no argument is mapped to
                // DBNull. A null User_Name is assigned as it is.
                _USERNAME.Value = User_Name;

                _LOGIN_STATUS = _cmdCommand.Parameters.Add("P_LOGIN_STATUS", MySqlDbType.Int32);
                _LOGIN_STATUS.Direction = ParameterDirection.Input;
                _LOGIN_STATUS.Value = LOGIN_STATUS;

                _DATE_FROM = _cmdCommand.Parameters.Add("P_DATE_FROM", MySqlDbType.VarChar);
                _DATE_FROM.Direction = ParameterDirection.Input;
                // Dates go as text precise only to the minute, so 14:05:59 is sent as 14:05. The
                // ':' in a custom format string stands for the current culture's time separator,
                // so the text follows that culture.
                _DATE_FROM.Value = Date_From.ToString("yyyy-MM-dd HH:mm");

                _DATE_TO = _cmdCommand.Parameters.Add("P_DATE_TO", MySqlDbType.VarChar);
                _DATE_TO.Direction = ParameterDirection.Input;
                _DATE_TO.Value = Date_To.ToString("yyyy-MM-dd HH:mm");

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = Com_ID;

                UtilitiesDAL.ProcessConnection(_conConnection);

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                // The output value is read right after ExecuteReader, while the reader is still
                // open.
                errCode = _cmdCommand.Parameters["P_ERROR_MSG"].Value;
                // A C# null or the literal text "null" counts as success. Any other value is
                // thrown, including DBNull, whose ToString is empty: it raises an Exception with
                // an empty message.
                if (errCode != null && errCode.ToString() != "null")
                {
                    throw new Exception(errCode.ToString());
                }
                return _dtrDataReader;
            }
            catch (Exception Ex)
            {
                // Cleanup runs only when the connection reports Open. Otherwise the connection and
                // command are left as they are, and only the reader check below applies.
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
                // Rethrows with the message of whatever was caught, including P_ERROR_MSG text
                // thrown above. This path writes nothing to the error log.
                throw new Exception(Ex.Message, Ex.InnerException);

            }
        }
    }
}
