/*
 * Wraps MySQL stored procedures for report history parameter rows: a lookup by report history and
 * company, plus insert, update, delete, single-row load and load-all by company. Every method
 * builds a fresh connection and stored-procedure command from the shared MySQLConnectionString,
 * binds its arguments as typed parameters, hands the connection to UtilitiesDAL.ProcessConnection
 * and then executes. The two methods that return a MySqlDataReader open it with
 * CommandBehavior.CloseConnection and leave it open, so the caller must read and close it to
 * release the connection. Insert, Update, Delete and Load finish inside using blocks and rethrow
 * failures as a new Exception whose message comes from LogLibrary.WriteErrorLog.
 */
using System;

namespace Modules.DAL.DataBase
{
	class REPORTS_HISTORY_PARAMS_DAL_My_SQL
	{
		/// <summary>
		/// Connection, command and reader fields are overwritten by each call, so an instance only
		/// refers to the objects created by its most recent call.
		/// </summary>
		private MySql.Data.MySqlClient.MySqlConnection _conConnection;

		private MySql.Data.MySqlClient.MySqlCommand _cmdCommand;
		private MySql.Data.MySqlClient.MySqlDataReader _dtrDataReader;

		/// <summary>
		/// Parameter handles kept after binding; each method reassigns only the ones it adds, so
		/// the rest may still point at parameters of an earlier command.
		/// </summary>
		private MySql.Data.MySqlClient.MySqlParameter _ID;
		private MySql.Data.MySqlClient.MySqlParameter _VALUE;
		private MySql.Data.MySqlClient.MySqlParameter _CAM_RPT_CODE;
		private MySql.Data.MySqlClient.MySqlParameter _CAM_RPM_ID;
		private MySql.Data.MySqlClient.MySqlParameter _CAM_RHS_ID;
		private MySql.Data.MySqlClient.MySqlParameter _CRG_COM_ID;
		private MySql.Data.MySqlClient.MySqlParameter _VALUE_TEXT;
		private MySql.Data.MySqlClient.MySqlParameter _PARAM_TYPE;

		/// <summary>
		/// Field initializer, so the connection string is read once when the instance is
		/// constructed and every call on that instance uses the same value.
		/// </summary>
		private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.MySQLConnectionString;

		#region Interface Functions
		/// <summary>
		/// Runs the history-by-params procedure for one report history id and one company id and
		/// returns the open reader. Because it is opened with CloseConnection, closing the reader
		/// also closes this connection; nothing here closes it on success.
		/// </summary>
		public MySql.Data.MySqlClient.MySqlDataReader LOAD_REPORTS_HISTORY_PARAMS_BYRPTHIST(int REPORT_HISTORY_ID, int COM_ID)
		{
			_conConnection = new MySql.Data.MySqlClient.MySqlConnection();
			_cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
			_conConnection.ConnectionString = _ConnectionString;
			_cmdCommand.Connection = _conConnection;
			_cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
			_cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_REP_HISTORY_BY_PARAMS";

			_CAM_RHS_ID = _cmdCommand.Parameters.Add("P_CAM_RHS_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
			_CAM_RHS_ID.Direction = System.Data.ParameterDirection.Input;
			_CAM_RHS_ID.Value = REPORT_HISTORY_ID;

			_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
			_CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
			_CRG_COM_ID.Value = COM_ID;

			try
			{
				// The connection is handed to the shared helper before execution; ExecuteReader
				// needs an open connection at this point.
				JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
				_dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
				return _dtrDataReader;
			}
			catch (Exception ex)
			{
				// The reader is closed only if it exists and is still open, then connection and
				// command are released before rethrowing.
				if (_dtrDataReader != null && !_dtrDataReader.IsClosed)
				{
					_dtrDataReader.Close();
				}
				_conConnection.Close();
				_conConnection.Dispose();
				_dtrDataReader?.Dispose();
				_cmdCommand.Dispose();
				// The new exception keeps the original message and the original's InnerException,
				// but not the original exception object, its type or its stack trace.
				throw new Exception(ex.Message, ex.InnerException);
			}
		}
		#endregion


        #region Public Functions
        // Inserts record and returns identity value
        public int Insert(int ID, string VALUE, string CAM_RPT_CODE, int CAM_RPM_ID, int CAM_RHS_ID, int? CRG_COM_ID, string VALUE_TEXT, int? PARAM_TYPE)
        {
            // Binds all eight columns and reads the new identity back from the P_ID output
            // parameter once the procedure has run.
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            try
            {
                // Both using blocks sit inside the try, so connection and command are disposed on
                // the return path and before the catch below runs on failure.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_RHS_PARAMS_INSERT";

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Output;
                        _ID.Value = ID;
                        _VALUE = _cmdCommand.Parameters.Add("P_VALUE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _VALUE.Direction = System.Data.ParameterDirection.Input;
                        // A null string is sent as DBNull.Value so the procedure receives SQL
                        // NULL; the (object) cast lets ?? combine a string with DBNull.
                        _VALUE.Value = (object)VALUE ?? System.DBNull.Value;
                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _CAM_RPT_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;
                        _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _CAM_RPM_ID.Direction = System.Data.ParameterDirection.Input;
                        _CAM_RPM_ID.Value = CAM_RPM_ID;
                        _CAM_RHS_ID = _cmdCommand.Parameters.Add("P_CAM_RHS_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _CAM_RHS_ID.Direction = System.Data.ParameterDirection.Input;
                        _CAM_RHS_ID.Value = CAM_RHS_ID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                        // A nullable int with a value is boxed as a plain int, otherwise DBNull is
                        // sent; for example CRG_COM_ID = 4 sends 4 and null sends NULL.
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? (object)CRG_COM_ID : System.DBNull.Value;
                        _VALUE_TEXT = _cmdCommand.Parameters.Add("P_VALUE_TEXT", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _VALUE_TEXT.Direction = System.Data.ParameterDirection.Input;
                        _VALUE_TEXT.Value = (object)VALUE_TEXT ?? System.DBNull.Value;
                        _PARAM_TYPE = _cmdCommand.Parameters.Add("P_PARAM_TYPE", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _PARAM_TYPE.Direction = System.Data.ParameterDirection.Input;
                        _PARAM_TYPE.Value = PARAM_TYPE.HasValue ? (object)PARAM_TYPE : System.DBNull.Value;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // The output is read as text and then parsed, so an output of 57 becomes
                        // "57" and then 57; a NULL output becomes an empty string, which
                        // Convert.ToInt32 rejects with a FormatException that lands in the catch
                        // below.
                        var result = System.Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());

                        _conConnection.Close();
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // WriteErrorLog receives the original exception and its return value becomes the
                // new message; the inner exception passed on is the original's InnerException, not
                // the original itself.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Binds the same eight parameters as Insert, except that P_ID is an input naming the row
        /// to change, and nothing is read back.
        /// </summary>
        public void Update(int ID, string VALUE, string CAM_RPT_CODE, int CAM_RPM_ID, int CAM_RHS_ID, int? CRG_COM_ID, string VALUE_TEXT, int? PARAM_TYPE)
        {
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_RHS_PARAMS_Update";

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Input;
                        _ID.Value = ID;
                        _VALUE = _cmdCommand.Parameters.Add("P_VALUE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _VALUE.Direction = System.Data.ParameterDirection.Input;
                        _VALUE.Value = (object)VALUE ?? System.DBNull.Value;
                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _CAM_RPT_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;
                        _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _CAM_RPM_ID.Direction = System.Data.ParameterDirection.Input;
                        _CAM_RPM_ID.Value = CAM_RPM_ID;
                        _CAM_RHS_ID = _cmdCommand.Parameters.Add("P_CAM_RHS_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _CAM_RHS_ID.Direction = System.Data.ParameterDirection.Input;
                        _CAM_RHS_ID.Value = CAM_RHS_ID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? (object)CRG_COM_ID : System.DBNull.Value;
                        _VALUE_TEXT = _cmdCommand.Parameters.Add("P_VALUE_TEXT", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _VALUE_TEXT.Direction = System.Data.ParameterDirection.Input;
                        _VALUE_TEXT.Value = (object)VALUE_TEXT ?? System.DBNull.Value;
                        _PARAM_TYPE = _cmdCommand.Parameters.Add("P_PARAM_TYPE", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _PARAM_TYPE.Direction = System.Data.ParameterDirection.Input;
                        _PARAM_TYPE.Value = PARAM_TYPE.HasValue ? (object)PARAM_TYPE : System.DBNull.Value;
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();

                        _conConnection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Deletes by id and returns the procedure's P_ERR_MSG text; a NULL output comes back as an
        /// empty string through ToString.
        /// </summary>
        public string Delete(int ID)
        {
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_RHS_PARAMS_DELETE";

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Input;
                        _ID.Value = ID;
                        // Sized at 200 characters and added without keeping a field reference, so
                        // it is read back by name once the command has run.
                        _cmdCommand.Parameters.Add("P_ERR_MSG", MySql.Data.MySqlClient.MySqlDbType.VarChar, 200).Direction = System.Data.ParameterDirection.Output;
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();

                        var result = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        _conConnection.Close();
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Fills the ref arguments from the row returned for ID; when no row comes back, every
        /// argument keeps the value the caller passed in.
        /// </summary>
        public void Load(ref int ID, ref string VALUE, ref string CAM_RPT_CODE, ref int CAM_RPM_ID, ref int CAM_RHS_ID, ref int? CRG_COM_ID, ref string VALUE_TEXT, ref int? PARAM_TYPE)
        {
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_RHS_PARAMS_Load";

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Input;
                        _ID.Value = ID;
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                        // Only the first row is read, even if the procedure returns several.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();

                            ID = System.Convert.ToInt32(_dtrDataReader["ID"]);
                            // Convert.ToString turns a NULL column into an empty string rather
                            // than null, and the Int32 conversions of ID, CAM_RPM_ID and
                            // CAM_RHS_ID throw InvalidCastException on NULL; only CRG_COM_ID and
                            // PARAM_TYPE map NULL to null.
                            VALUE = System.Convert.ToString(_dtrDataReader["VALUE"]);
                            CAM_RPT_CODE = System.Convert.ToString(_dtrDataReader["CAM_RPT_CODE"]);
                            CAM_RPM_ID = System.Convert.ToInt32(_dtrDataReader["CAM_RPM_ID"]);
                            CAM_RHS_ID = System.Convert.ToInt32(_dtrDataReader["CAM_RHS_ID"]);
                            CRG_COM_ID = (_dtrDataReader["CRG_COM_ID"] == System.DBNull.Value) ? (int?)null : System.Convert.ToInt32( _dtrDataReader["CRG_COM_ID"]);
                            VALUE_TEXT = System.Convert.ToString(_dtrDataReader["VALUE_TEXT"]);
                            PARAM_TYPE = (_dtrDataReader["PARAM_TYPE"] == System.DBNull.Value) ? (int?)null : System.Convert.ToInt32( _dtrDataReader["PARAM_TYPE"]);
                        }

                        // Closing the reader also closes the connection because of
                        // CloseConnection; these explicit calls run before the using blocks
                        // dispose connection and command again.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Returns an open reader over all parameter rows for one company; as with the history
        /// lookup, the caller owns the reader, and closing it closes the connection.
        /// </summary>
        public MySql.Data.MySqlClient.MySqlDataReader LoadAll(int COM_ID)
        {
            try
            {
                _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
                _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_RHS_PARAMS_Load_All";

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Connection and command are released only when the connection reached the Open
                // state; the reader field is closed whenever it is not null.
                if (_conConnection.State == System.Data.ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }
                if (!(_dtrDataReader == null))
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // As in the history lookup, the original message and InnerException are carried
                // over without logging.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
    #endregion

    }

}
