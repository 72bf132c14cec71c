/*
 * Wraps a set of MySQL stored procedures for domain records: a filtered load into a DataSet,
 * delete, insert, single-record load through ref arguments, a full listing returned as a live
 * reader, and update. Each method replaces the shared connection, command and parameter fields
 * with fresh objects, sets the procedure name and parameters, hands the connection to
 * UtilitiesDAL.ProcessConnection, then executes. Delete and Update read a P_ERROR_MSG output and
 * turn any text other than null or "null" into an exception. Most failures are passed to
 * LogLibrary.WriteErrorLog and rethrown as a new Exception whose message is that call's result.
 */
#region IMPORTS
using OBRITIX.Framework.Common;
using MySql.Data.MySqlClient;
using System;
using System.Data;
using JalvoTro.DAL; 
#endregion
namespace Modules.DAL.DataBase
{
	internal class DOMAINS_DAL_My_SQL
	{
		#region VARIABLES

		/// <summary>
		/// Connection and command fields hold only the objects of the most recent call; every
		/// method assigns new instances at entry, so their values do not carry from one call to the
		/// next.
		/// </summary>
		private MySqlConnection _conConnection;
		private MySqlCommand _cmdCommand;
		private MySqlDataReader _dtrDataReader;
		private MySqlDataAdapter _dataAdapter;
		/// <summary>
		/// The parameter fields are handles to parameters added to the current command; each method
		/// reassigns the ones it uses, and outputs are read back by name through the command's
		/// Parameters collection.
		/// </summary>
		private MySqlParameter _ID;
		private MySqlParameter _NAME;
		private MySqlParameter _NAME2;
		private MySqlParameter _DESCRIPTION;
		private MySqlParameter _DEFAULT_VALUE;
		private MySqlParameter _CAM_SYS_CODE;
		private MySqlParameter _CAM_APP_ID;
		private MySqlParameter _ERR_MSG;
		private MySqlParameter _CRG_COM_ID;
		private MySqlParameter _IS_EDITABLE;
		private MySqlParameter _ENABLE_DATA_SECURITY;
		private MySqlParameter _ERR_CODE;
        private MySqlParameter _USERNAME;
		/// <summary>
		/// Read once when an instance is created, so a later change to
		/// UtilitiesDAL.MySQLConnectionString does not reach instances that already exist.
		/// </summary>
		private string _ConnectionString = UtilitiesDAL.MySQLConnectionString;

		#endregion

		#region CustomMethods

		/// <summary>
		/// Returns the load procedure's results filled into one DataSet; an empty system code or
		/// name is sent as a database null rather than as empty text, while Username is passed
		/// through unchanged.
		/// </summary>
		public DataSet LOAD_DOMAINS(int? CAM_APP_ID, string CAM_SYS_CODE, string DomainName, string Username)
		{
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand();

			try
			{
				using (_conConnection)
				{
					using (_cmdCommand)
					{
						DataSet myDataSet = new DataSet();
						_dataAdapter = new MySqlDataAdapter();

						_conConnection.ConnectionString = _ConnectionString;
						_cmdCommand.Connection = _conConnection;
						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_DBP_LOAD_DOMAINS"; 

						_CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
						_CAM_SYS_CODE.Direction = ParameterDirection.Input;
						// Only string.Empty maps to DBNull here; a null argument does not match
						// this test and is assigned as it is.
						_CAM_SYS_CODE.Value = CAM_SYS_CODE == string.Empty ? (object)DBNull.Value : CAM_SYS_CODE;

						_CAM_APP_ID = _cmdCommand.Parameters.Add("P_APP_ID", MySqlDbType.Int32);
						_CAM_APP_ID.Direction = ParameterDirection.Input;
                        // A null CAM_APP_ID becomes DBNull; otherwise the boxed integer is sent.
                        _CAM_APP_ID.Value = CAM_APP_ID.HasValue ? (object)CAM_APP_ID : DBNull.Value;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = DomainName == string.Empty ? (object)DBNull.Value : DomainName;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = Username;

                        UtilitiesDAL.ProcessConnection(_conConnection);
						_dataAdapter.SelectCommand = _cmdCommand;
						// Fill runs the procedure through SelectCommand and adds one table per
						// result set, so callers index the tables in the order the procedure
						// returns them.
						_dataAdapter.Fill(myDataSet);
						_conConnection.Close();

						return myDataSet;
					}
				}
			}
			catch (Exception ex)
			{
				// The thrown exception's message comes from LogLibrary.WriteErrorLog, and its
				// inner exception is ex.InnerException rather than ex, so ex's own stack trace is
				// not attached.
				throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
			}
		}


		#endregion

		#region CRUD Operations 

		/// <summary>
		/// Deletes the domain identified by ID within application CAM_APP_ID; the exception raised
		/// for a reported message passes through the catch below, so callers receive it wrapped by
		/// the log call.
		/// </summary>
		public string Delete(int ID, int CAM_APP_ID)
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
						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_DOMAINS_DELETE";

						// P_ERROR_CODE is declared alongside P_ERROR_MSG, but only P_ERROR_MSG is
						// read after execution.
						_ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
						_ERR_CODE.Direction = ParameterDirection.Output;
						_ERR_CODE.Value = null;
						_ERR_CODE.Size = 4000;

						_ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
						_ERR_MSG.Direction = ParameterDirection.Output;
						_ERR_MSG.Value = null;
						_ERR_MSG.Size = 4000;

						_ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
						_ID.Direction = ParameterDirection.Input;
						_ID.Value = ID;

						_CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
						_CAM_APP_ID.Direction = ParameterDirection.Input;
						_CAM_APP_ID.Value = CAM_APP_ID;


						UtilitiesDAL.ProcessConnection(_conConnection);
						_cmdCommand.ExecuteNonQuery();

						// A database null is read as a null reference, any other value as text.
						string msg = Convert.IsDBNull(_cmdCommand.Parameters["P_ERROR_MSG"].Value) ? null : _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
						// The stored procedure reports failure through P_ERROR_MSG rather than a
						// database error; null or the literal "null" text means success, and any
						// other text is raised as an exception.
						if (msg != null && msg != "null")
						{
							throw new Exception(msg.ToString());
						}

						_conConnection.Close();

						// On success this returns the message text, which is "null" or null here;
						// callers should not treat it as data.
						return msg;

					}
				}
			}
			catch (Exception ex)
			{
				// By the time this catch runs, the using blocks have already disposed the
				// connection and command, since their implicit finally steps run before an outer
				// catch.
				_conConnection.Close();
				_cmdCommand.Dispose();
				throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
			}
		}

		/// <summary>
		/// Inserts a domain and returns the ID the procedure writes to P_ID; name2, description,
		/// default value and company ID are sent as database nulls when absent, while NAME and
		/// CAM_SYS_CODE are sent as given.
		/// </summary>
		public int Insert(int ID, string NAME, string NAME2, string DESCRIPTION, int? DEFAULT_VALUE, string CAM_SYS_CODE, int CAM_APP_ID, int? CRG_COM_ID, int IS_EDITABLE, int ENABLE_DATA_SECURITY)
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
						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_DOMAINS_INSERT";

						// P_ID is declared as an output; its value after ExecuteNonQuery becomes
						// the method's return.
						_ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
						_ID.Direction = ParameterDirection.Output;
						_ID.Value = ID;

						_NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
						_NAME.Direction = ParameterDirection.Input;
						_NAME.Value = NAME;

						_NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
						_NAME2.Direction = ParameterDirection.Input;
						_NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;

						_DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", MySqlDbType.VarChar);
						_DESCRIPTION.Direction = ParameterDirection.Input;
						_DESCRIPTION.Value = DESCRIPTION == null ? (object)DBNull.Value : DESCRIPTION;

						_DEFAULT_VALUE = _cmdCommand.Parameters.Add("P_DEFAULT_VALUE", MySqlDbType.Int32);
						_DEFAULT_VALUE.Direction = ParameterDirection.Input;
						_DEFAULT_VALUE.Value = DEFAULT_VALUE.HasValue ? (object)DEFAULT_VALUE.Value : DBNull.Value;

						_CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
						_CAM_SYS_CODE.Direction = ParameterDirection.Input;
						_CAM_SYS_CODE.Value = CAM_SYS_CODE;

						_CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
						_CAM_APP_ID.Direction = ParameterDirection.Input;
						_CAM_APP_ID.Value = CAM_APP_ID;

						_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
						_CRG_COM_ID.Direction = ParameterDirection.Input;
						_CRG_COM_ID.Value = CRG_COM_ID.HasValue ? (object)CRG_COM_ID : DBNull.Value;

						_IS_EDITABLE = _cmdCommand.Parameters.Add("P_IS_EDITABLE", MySqlDbType.Int32);
						_IS_EDITABLE.Direction = ParameterDirection.Input;
						_IS_EDITABLE.Value = IS_EDITABLE;

						_ENABLE_DATA_SECURITY = _cmdCommand.Parameters.Add("P_ENABLE_DATA_SECURITY", MySqlDbType.Int32);
						_ENABLE_DATA_SECURITY.Direction = ParameterDirection.Input;
						_ENABLE_DATA_SECURITY.Value = ENABLE_DATA_SECURITY;

						UtilitiesDAL.ProcessConnection(_conConnection);
						_cmdCommand.ExecuteNonQuery();
						// The output comes back as an object, so it is turned to text and parsed:
						// a returned 42 becomes "42" and then 42; a database null becomes empty
						// text, which Convert.ToInt32 rejects with a FormatException that lands in
						// the catch below.
						int result = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());

						_conConnection.Close();

						return result;
					}
				}
			}
			catch (Exception ex)
			{
				_conConnection.Close();
				_cmdCommand.Dispose();
				throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
			}
		}

		/// <summary>
		/// Loads one domain by ID and CAM_APP_ID and writes its columns back through the ref
		/// arguments; if the procedure returns no row, every argument keeps the value the caller
		/// passed in.
		/// </summary>
		public void Load(ref int ID, ref string NAME, ref string NAME2, ref string DESCRIPTION, ref int? DEFAULT_VALUE, ref string CAM_SYS_CODE, ref int CAM_APP_ID, ref int? CRG_COM_ID, ref int IS_EDITABLE, ref int ENABLE_DATA_SECURITY)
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
						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_DOMAINS_Load";

						_ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
						_ID.Direction = ParameterDirection.Input;
						_ID.Value = ID;

						_CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
						_CAM_APP_ID.Direction = ParameterDirection.Input;
						_CAM_APP_ID.Value = CAM_APP_ID;

						UtilitiesDAL.ProcessConnection(_conConnection);
						// CloseConnection makes closing the reader also close the connection, so
						// the explicit closes that follow act on a connection the reader has
						// already closed.
						_dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
						// Only the first row is read; any further rows are ignored.
						if (_dtrDataReader.HasRows)
						{
							_dtrDataReader.Read();
							ID = Convert.ToInt32(_dtrDataReader["ID"]);
							NAME = Convert.ToString(_dtrDataReader["NAME"]);
							// Nullable text columns come back as empty strings rather than null,
							// so a caller cannot tell a stored empty string from a database null.
							NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
							DESCRIPTION = _dtrDataReader["DESCRIPTION"] != DBNull.Value ? (string)_dtrDataReader["DESCRIPTION"] : "";
							// Integer columns that allow null keep that distinction through int?,
							// unlike the text columns above.
							DEFAULT_VALUE = _dtrDataReader["DEFAULT_VALUE"] != DBNull.Value ? (int?)Convert.ToInt32(_dtrDataReader["DEFAULT_VALUE"]) : null;
							CAM_SYS_CODE = Convert.ToString(_dtrDataReader["CAM_SYS_CODE"]);
							CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
							CRG_COM_ID = _dtrDataReader["CRG_COM_ID"] != DBNull.Value ? (int?)Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]) : null;
							// The flag columns fall back to 0 when null, so a missing IS_EDITABLE
							// or ENABLE_DATA_SECURITY reads the same as a stored 0.
							IS_EDITABLE = Convert.ToInt32(_dtrDataReader["IS_EDITABLE"] != DBNull.Value ? _dtrDataReader["IS_EDITABLE"] : 0);
							ENABLE_DATA_SECURITY = Convert.ToInt32(_dtrDataReader["ENABLE_DATA_SECURITY"] != DBNull.Value ? _dtrDataReader["ENABLE_DATA_SECURITY"] : 0);
						}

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
				// Unlike the other methods, this rethrow passes no inner exception at all.
				throw new Exception(LogLibrary.WriteErrorLog(ex));
			}
		}

		/// <summary>
		/// Returns an open reader over all domains; the connection is not inside a using block, so
		/// it stays open until the caller closes the reader, which through CloseConnection also
		/// closes the connection.
		/// </summary>
		public MySqlDataReader LoadAll()
		{ 
			try
			{
				_conConnection = new MySqlConnection();
				_cmdCommand = new MySqlCommand();
				_dataAdapter = new MySqlDataAdapter();

				_conConnection.ConnectionString = _ConnectionString;
				_cmdCommand.Connection = _conConnection;
				_cmdCommand.CommandType = CommandType.StoredProcedure;
				_cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_DOMAINS_Load_All"; 

				UtilitiesDAL.ProcessConnection(_conConnection);
				// The caller owns this reader and must close it; the same object is also kept in
				// _dtrDataReader on this instance.
				_dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

				return _dtrDataReader;
			}
			catch (Exception ex)
			{
				// Cleanup covers only what is present: the connection and command are released
				// only if the connection's state is Open, and the reader only if the field is set.
				if (_conConnection.State == ConnectionState.Open)
				{
					_conConnection.Close();
					_conConnection.Dispose();
					_cmdCommand.Dispose();
				}
				if ((_dtrDataReader != null))
				{
					_dtrDataReader.Close();
					_dtrDataReader.Dispose();
				}

				// This path keeps only ex.Message and does not call LogLibrary.WriteErrorLog, so
				// these failures are not passed to the shared log call.
				throw new Exception(ex.Message, ex.InnerException);
			}
		}

		/// <summary>
		/// Updates the domain with the given ID using the same parameter rules as Insert, but with
		/// P_ID as an input; it returns nothing, so success is signalled only by not throwing.
		/// </summary>
		public void Update(int ID, string NAME, string NAME2, string DESCRIPTION, int? DEFAULT_VALUE, string CAM_SYS_CODE, int CAM_APP_ID, int? CRG_COM_ID, int IS_EDITABLE, int ENABLE_DATA_SECURITY)
		{
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand();

			try
			{
				using (_conConnection)
				{
					using (_cmdCommand)
					{
						string msg = null;

						_conConnection.ConnectionString = _ConnectionString;
						_cmdCommand.Connection = _conConnection;
						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_DOMAINS_Update";

						_ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
						_ERR_CODE.Direction = ParameterDirection.Output;
						_ERR_CODE.Value = null;
						_ERR_CODE.Size = 4000;

						_ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
						_ERR_MSG.Direction = ParameterDirection.Output;
						_ERR_MSG.Value = null;
						_ERR_MSG.Size = 4000;

						_ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
						_ID.Direction = ParameterDirection.Input;
						_ID.Value = ID;

						_NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
						_NAME.Direction = ParameterDirection.Input;
						_NAME.Value = NAME;

						_NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
						_NAME2.Direction = ParameterDirection.Input;
						_NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;

						_DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", MySqlDbType.VarChar);
						_DESCRIPTION.Direction = ParameterDirection.Input;
						_DESCRIPTION.Value = DESCRIPTION == null ? (object)DBNull.Value : DESCRIPTION;

						_DEFAULT_VALUE = _cmdCommand.Parameters.Add("P_DEFAULT_VALUE", MySqlDbType.Int32);
						_DEFAULT_VALUE.Direction = ParameterDirection.Input;
						_DEFAULT_VALUE.Value = DEFAULT_VALUE.HasValue ? (object)DEFAULT_VALUE.Value : DBNull.Value;

						_CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
						_CAM_SYS_CODE.Direction = ParameterDirection.Input;
						_CAM_SYS_CODE.Value = CAM_SYS_CODE;

						_CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
						_CAM_APP_ID.Direction = ParameterDirection.Input;
						_CAM_APP_ID.Value = CAM_APP_ID;

						_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
						_CRG_COM_ID.Direction = ParameterDirection.Input;
						// Here the unwrapped value is sent, where Insert boxes the nullable
						// itself; both give the same integer when a value exists.
						_CRG_COM_ID.Value = CRG_COM_ID.HasValue ? (object)CRG_COM_ID.Value : DBNull.Value;

						_IS_EDITABLE = _cmdCommand.Parameters.Add("P_IS_EDITABLE", MySqlDbType.Int32);
						_IS_EDITABLE.Direction = ParameterDirection.Input;
						_IS_EDITABLE.Value = IS_EDITABLE;

						_ENABLE_DATA_SECURITY = _cmdCommand.Parameters.Add("P_ENABLE_DATA_SECURITY", MySqlDbType.Int32);
						_ENABLE_DATA_SECURITY.Direction = ParameterDirection.Input;
						_ENABLE_DATA_SECURITY.Value = ENABLE_DATA_SECURITY;

						UtilitiesDAL.ProcessConnection(_conConnection);
						_cmdCommand.ExecuteNonQuery();

						msg = Convert.IsDBNull(_cmdCommand.Parameters["P_ERROR_MSG"].Value) ? null : _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
						// Same convention as Delete: only null or the text "null" counts as success, and
						// the check runs after ExecuteNonQuery so the output parameter is
						// populated.
						if (msg != null && msg != "null")
						{
							// The catch below closes the connection again after this throw, and
							// the message exception is then wrapped by the log call like any other
							// failure.
							_conConnection.Close();
							throw new Exception(msg.ToString());
						}

						_conConnection.Close();
					}
				}
			}
			catch (Exception ex)
			{
				_conConnection.Close();
				_cmdCommand.Dispose();
				// Same wrapping as LOAD_DOMAINS: the message comes from LogLibrary.WriteErrorLog
				// and the inner exception is ex.InnerException.
				throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
			}
		}

		#endregion CRUD Operations  
	}
}
