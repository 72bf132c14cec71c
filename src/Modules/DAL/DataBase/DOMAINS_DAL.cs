#pragma warning disable CS0108
using System;
using System.Data;
using OBRITIX.Framework.Common;
using Oracle.DataAccess.Client;
using JalvoTro.DAL;

namespace Modules.DAL.DataBase
{
	/// <summary>
	/// Data access for lookup lists, with each method calling one stored procedure. The connection,
	/// command and parameter fields are reassigned on every call, so one instance must not serve
	/// overlapping calls.
	/// </summary>
	internal class DOMAINS_DAL
	{
		OracleConnection _conConnection;
		OracleCommand _cmdCommand;
		OracleDataReader _dtrDataReader;
		OracleDataAdapter _dataAdapter;
		OracleParameter _RefCursor;
		OracleParameter _ID;
		OracleParameter _NAME;
		OracleParameter _NAME2;
		OracleParameter _DESCRIPTION;
		OracleParameter _DEFAULT_VALUE;
		OracleParameter _CAM_SYS_CODE;
		OracleParameter _CAM_APP_ID;
		OracleParameter _ERR_MSG;
		OracleParameter _CRG_COM_ID;
		OracleParameter _IS_EDITABLE;
		OracleParameter _ENABLE_DATA_SECURITY;
		OracleParameter _ERR_CODE;
		OracleParameter _USERNAME;
		string _ConnectionString = UtilitiesDAL.OracleConnectionString;
		public DataSet LOAD_DOMAINS(int? CAM_APP_ID, string CAM_SYS_CODE, string DomainName, string Username)
		{
			_conConnection = new OracleConnection();
			_cmdCommand = new OracleCommand();
			try
			{
				using (_conConnection)
				{
					using (_cmdCommand)
					{
						var ds = new DataSet();
						_dataAdapter = new OracleDataAdapter();

						_conConnection.ConnectionString = _ConnectionString;
						_cmdCommand.Connection = _conConnection;
						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.DBP_LOAD_DOMAINS";
						_CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.NVarchar2);
						_CAM_SYS_CODE.Direction = ParameterDirection.Input;
						// An empty system code or domain name is sent as database NULL, so that
						// filter is left open. Only the empty string is mapped; any other value is
						// passed on as given.
						_CAM_SYS_CODE.Value = (CAM_SYS_CODE != string.Empty) ? CAM_SYS_CODE : Convert.DBNull;
						_CAM_APP_ID = _cmdCommand.Parameters.Add("P_APP_ID", OracleDbType.Int32);
						_CAM_APP_ID.Direction = ParameterDirection.Input;
						// A missing application id is sent as database NULL rather than zero.
						_CAM_APP_ID.Value = (CAM_APP_ID != null) ? CAM_APP_ID : Convert.DBNull;
						_NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.NVarchar2);
						_NAME.Direction = ParameterDirection.Input;
						_NAME.Value = (DomainName != string.Empty) ? DomainName : Convert.DBNull;
						_RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
						_RefCursor.Direction = ParameterDirection.Output;
						_RefCursor.Value = null;
						_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
						_USERNAME.Direction = ParameterDirection.Input;
						// The user name is passed through as given, with no mapping to NULL.
						_USERNAME.Value = Username;
						UtilitiesDAL.ProcessConnection(_conConnection);
						// Parameters are bound by name, not position, so the order of the Add
						// calls above need not match the procedure's signature. This must be set
						// before the command runs.
						_cmdCommand.BindByName = true;
						_dataAdapter.SelectCommand = _cmdCommand;
						// The adapter opens the command and fills the data set from the returned
						// ref cursor.
						_dataAdapter.Fill(ds);
						_conConnection.Close();

						return ds;
					}
				}
			}
			catch (Exception e)
			{
				// The logged error text becomes the new message, and the caught exception's inner
				// exception is carried as the inner one.
				throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
			}
		}
		 
		  /// <summary>
		/// To Delete the Domains.
		/// </summary>
		/// <param name="ID">Input data of type "NUMBER".Used as input value in query</param>
		/// <param name="CAM_APP_ID">Input data of type "NUMBER".Used as input value in query</param>
		public string  Delete(int ID,int CAM_APP_ID)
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
						_cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_DOMAINS_DELETE";
						_ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NVarchar2);
						_ERR_CODE.Direction = ParameterDirection.Output;
						_ERR_CODE.Value = null;
						// Output strings need a buffer size. 4000 is the largest that is allocated
						// for the returned code.
						_ERR_CODE.Size = 4000;
						_ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NVarchar2);
						_ERR_MSG.Direction = ParameterDirection.Output;
						_ERR_MSG.Value = null;
						// Same 4000-character buffer for the returned message.
						_ERR_MSG.Size = 4000;
						_ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
						_ID.Direction = ParameterDirection.Input;
						_ID.Value = ID;
						_CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
						_CAM_APP_ID.Direction = ParameterDirection.Input;
						_CAM_APP_ID.Value = CAM_APP_ID;
						UtilitiesDAL.ProcessConnection(_conConnection);
						_cmdCommand.BindByName = true;
						_cmdCommand.ExecuteNonQuery();
						// The procedure reports failure through this output instead of raising.
						// The comparison treats the text "null" as meaning no error.
						var DBErroeMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
						// Any other text is turned into an exception, which the catch below logs
						// and wraps again.
						if (DBErroeMessage != null && DBErroeMessage != "null")
							throw new Exception(DBErroeMessage.ToString());
						_conConnection.Close();
                        // When this line is reached, the returned message is always the no-error
                        // text, because any other text was thrown above.
                        return DBErroeMessage;
					}
				}
			}
			catch(Exception e)
			{
				// This runs even after the using blocks have released the objects, because they
				// were created outside the try.
				_conConnection.Close();
				_cmdCommand.Dispose();
				throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
			}
		}
        /// <summary>
		/// To insert the data.
		/// </summary>
		/// <param name="ID">Input data of type "NUMBER".Used as input value in query</param>
		/// <param name="NAME">Input data of type "String".Used as input value in query</param>
		/// <param name="NAME2">Input data of type "String".Used as input value in query</param>
		/// <param name="DESCRIPTION">Input data of type "String".Used as input value in query</param>
		/// <param name="DEFAULT_VALUE">Input data of type "NUMBER".Used as input value in query</param>
		/// <param name="CAM_SYS_CODE">Input data of type "String".Used as input value in query</param>
		/// <param name="CAM_APP_ID">Input data of type "NUMBER".Used as input value in query</param>
		/// <param name="CRG_COM_ID">Input data of type "NUMBER".Used as input value in query</param>
		/// <param name="IS_EDITABLE">Input data of type "NUMBER".Used as input value in query</param>
		/// <param name="ENABLE_DATA_SECURITY">Input data of type "NUMBER".Used as input value in query</param>
		public int  Insert(int ID,string NAME,string NAME2,string DESCRIPTION,int? DEFAULT_VALUE,string CAM_SYS_CODE,int CAM_APP_ID,int? CRG_COM_ID,int IS_EDITABLE,int ENABLE_DATA_SECURITY)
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
						_cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_DOMAINS_INSERT";
						_ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
						// P_ID is output only, so the ID argument does not reach the procedure.
						// The id used is the one the procedure hands back.
						_ID.Direction = ParameterDirection.Output;
						_ID.Value = ID;
						_NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.NVarchar2);
						_NAME.Direction = ParameterDirection.Input;
						_NAME.Value = NAME;
						_NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.NVarchar2);
						_NAME2.Direction = ParameterDirection.Input;
						// A null second name or description is sent as database NULL. An empty
						// string is sent as it is.
						_NAME2.Value = NAME2==null?Convert.DBNull:NAME2;
						_DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", OracleDbType.NVarchar2);
						_DESCRIPTION.Direction = ParameterDirection.Input;
						_DESCRIPTION.Value = DESCRIPTION==null?Convert.DBNull:DESCRIPTION;
						_DEFAULT_VALUE = _cmdCommand.Parameters.Add("P_DEFAULT_VALUE", OracleDbType.Int32);
						_DEFAULT_VALUE.Direction = ParameterDirection.Input;
						// Nullable numbers are unwrapped when present and sent as database NULL
						// when absent.
						_DEFAULT_VALUE.Value = DEFAULT_VALUE!=null?DEFAULT_VALUE.Value:Convert.DBNull;
						_CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.NVarchar2);
						_CAM_SYS_CODE.Direction = ParameterDirection.Input;
						_CAM_SYS_CODE.Value = CAM_SYS_CODE;
						_CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
						_CAM_APP_ID.Direction = ParameterDirection.Input;
						_CAM_APP_ID.Value = CAM_APP_ID;
						_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
						_CRG_COM_ID.Direction = ParameterDirection.Input;
						_CRG_COM_ID.Value = CRG_COM_ID!=null?CRG_COM_ID:Convert.DBNull;
						_IS_EDITABLE = _cmdCommand.Parameters.Add("P_IS_EDITABLE", OracleDbType.Int32);
						_IS_EDITABLE.Direction = ParameterDirection.Input;
						_IS_EDITABLE.Value = IS_EDITABLE;
						_ENABLE_DATA_SECURITY = _cmdCommand.Parameters.Add("P_ENABLE_DATA_SECURITY", OracleDbType.Int32);
						_ENABLE_DATA_SECURITY.Direction = ParameterDirection.Input;
						_ENABLE_DATA_SECURITY.Value = ENABLE_DATA_SECURITY;
						UtilitiesDAL.ProcessConnection(_conConnection);
						_cmdCommand.BindByName = true;
						_cmdCommand.ExecuteNonQuery();
						// The new id is read back through its text form. A NULL output here makes
						// the conversion throw, and the catch handles it.
						var ValID = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
						_conConnection.Close();
                        return ValID;
					}
				}
			}
			catch(Exception e)
			{
				_conConnection.Close();
				_cmdCommand.Dispose();
				throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
			}
		}
		/// <summary>
		/// To Load the Domains data.
		/// </summary>
		/// <param name="ID">Input data of type "NUMBER".Used as input value in query</param>
		/// <param name="NAME">Input data of type "String".Used as output value in query</param>
		/// <param name="NAME2">Input data of type "String".Used as output value in query</param>
		/// <param name="DESCRIPTION">Input data of type "String".Used as output value in query</param>
		/// <param name="DEFAULT_VALUE">Input data of type "NUMBER".Used as output value in query</param>
		/// <param name="CAM_SYS_CODE">Input data of type "String".Used as output value in query</param>
		/// <param name="CAM_APP_ID">Input data of type "NUMBER".Used as input value in query</param>
		/// <param name="CRG_COM_ID">Input data of type "NUMBER".Used as output value in query</param>
		/// <param name="IS_EDITABLE">Input data of type "NUMBER".Used as output value in query</param>
		/// <param name="ENABLE_DATA_SECURITY">Input data of type "NUMBER".Used as output value in query</param>
		public void Load(ref int ID, ref string NAME, ref string NAME2, ref string DESCRIPTION, ref int? DEFAULT_VALUE, ref string CAM_SYS_CODE, ref int CAM_APP_ID, ref int? CRG_COM_ID, ref int IS_EDITABLE, ref int ENABLE_DATA_SECURITY)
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
						_cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_DOMAINS_Load";
						_ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
						_ID.Direction = ParameterDirection.Input;
						_ID.Value = ID;
						_CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
						_CAM_APP_ID.Direction = ParameterDirection.Input;
						_CAM_APP_ID.Value = CAM_APP_ID;
						_RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
						_RefCursor.Direction = ParameterDirection.Output;
						_RefCursor.Value = null;
						UtilitiesDAL.ProcessConnection(_conConnection);
						_cmdCommand.BindByName = true;
						// With CloseConnection, closing the reader also closes the connection.
						_dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
						if (_dtrDataReader.HasRows)
						{
							_dtrDataReader.Read();
							ID = Convert.ToInt32(_dtrDataReader["ID"]);
							NAME = Convert.ToString(_dtrDataReader["NAME"]);
							// A NULL second name or description comes back as an empty string, not
							// null.
							NAME2 = _dtrDataReader["NAME2"] != Convert.DBNull ? (string)_dtrDataReader["NAME2"] : "";
							DESCRIPTION = _dtrDataReader["DESCRIPTION"] != Convert.DBNull ? (string)_dtrDataReader["DESCRIPTION"] : "";
							// A NULL default value or company id comes back as a null int? rather
							// than zero.
							if (_dtrDataReader["DEFAULT_VALUE"] != Convert.DBNull)
								DEFAULT_VALUE = Convert.ToInt32(_dtrDataReader["DEFAULT_VALUE"]);
							else
								DEFAULT_VALUE = default(int?);
							CAM_SYS_CODE = Convert.ToString(_dtrDataReader["CAM_SYS_CODE"]);
							CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
							if (_dtrDataReader["CRG_COM_ID"] != Convert.DBNull)
								CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
							else
								CRG_COM_ID = default(int?);
							// A NULL editable or data-security flag reads as 0.
							IS_EDITABLE = Convert.ToInt32(_dtrDataReader["IS_EDITABLE"] != Convert.DBNull ? _dtrDataReader["IS_EDITABLE"] : 0);
							ENABLE_DATA_SECURITY = Convert.ToInt32(_dtrDataReader["ENABLE_DATA_SECURITY"] != Convert.DBNull ? _dtrDataReader["ENABLE_DATA_SECURITY"] : 0);
						}
						_dtrDataReader.Close();
						_dtrDataReader.Dispose();
						_conConnection.Close();
						_conConnection.Dispose();
					}
				}
			}
			catch(Exception e)
			{
				_conConnection.Close();
				_cmdCommand.Dispose();
				// Unlike the other methods, no inner exception is attached here. Only the logged
				// text is kept.
				throw new Exception(LogLibrary.WriteErrorLog(e));
			}
		}
		/// <summary>
		/// To Load all the Domains data.
		/// </summary>
		public OracleDataReader LoadAll()
		{
			try
			{
				_conConnection = new OracleConnection();
				_cmdCommand = new OracleCommand();
				// The adapter created here is not used by this method.
				_dataAdapter=new OracleDataAdapter();
				
				_conConnection.ConnectionString = _ConnectionString;
				_cmdCommand.Connection = _conConnection;
				_cmdCommand.CommandType = CommandType.StoredProcedure;
				_cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_DOMAINS_Load_All";
				_RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
				_RefCursor.Direction = ParameterDirection.Output;
				_RefCursor.Value = null ;
				UtilitiesDAL.ProcessConnection(_conConnection);
				_cmdCommand.BindByName = true;
				_dtrDataReader=_cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
				return _dtrDataReader;
			}
			catch(Exception e)
			{
				// Cleanup runs only for what was actually opened. The reader may be null if
				// execution failed before it was created.
				if(_conConnection.State == ConnectionState.Open)
				{
					_conConnection.Close();
					_conConnection.Dispose();
					_cmdCommand.Dispose();
				}
				if(_dtrDataReader != null)
				{
					_dtrDataReader.Close();
					_dtrDataReader.Dispose();
				}
				// Only the original message and its inner exception are passed on, and no log is
				// written here.
				throw new Exception(e.Message, e.InnerException);
			}
		}
		/// <summary>
		/// To Update the Domains data.
		/// </summary>
		/// <param name="ID">Input data of type "NUMBER".Used as input value in query</param>
		/// <param name="NAME">Input data of type "String".Used as input value in query</param>
		/// <param name="NAME2">Input data of type "String".Used as input value in query</param>
		/// <param name="DESCRIPTION">Input data of type "String".Used as input value in query</param>
		/// <param name="DEFAULT_VALUE">Input data of type "NUMBER".Used as input value in query</param>
		/// <param name="CAM_SYS_CODE">Input data of type "String".Used as input value in query</param>
		/// <param name="CAM_APP_ID">Input data of type "NUMBER".Used as input value in query</param>
		/// <param name="CRG_COM_ID">Input data of type "NUMBER".Used as input value in query</param>
		/// <param name="IS_EDITABLE">Input data of type "NUMBER".Used as input value in query</param>
		/// <param name="ENABLE_DATA_SECURITY">Input data of type "NUMBER".Used as input value in query</param>
		public void Update(int ID, string NAME, string NAME2, string DESCRIPTION, int? DEFAULT_VALUE, string CAM_SYS_CODE, int CAM_APP_ID, int? CRG_COM_ID, int IS_EDITABLE, int ENABLE_DATA_SECURITY)
		{
			_conConnection = new OracleConnection();
			_cmdCommand = new OracleCommand();
			try
			{
				using (_conConnection)
				{
					using (_cmdCommand)
					{
						string DBErroeMessage = null;
						_conConnection.ConnectionString = _ConnectionString;
						_cmdCommand.Connection = _conConnection;
						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_DOMAINS_Update";
						_ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NVarchar2);
						_ERR_CODE.Direction = ParameterDirection.Output;
						_ERR_CODE.Value = null;
						_ERR_CODE.Size = 4000;
						_ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NVarchar2);
						_ERR_MSG.Direction = ParameterDirection.Output;
						_ERR_MSG.Value = null;
						_ERR_MSG.Size = 4000;
						_ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
						_ID.Direction = ParameterDirection.Input;
						_ID.Value = ID;
						_NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.NVarchar2);
						_NAME.Direction = ParameterDirection.Input;
						_NAME.Value = NAME;
						_NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.NVarchar2);
						_NAME2.Direction = ParameterDirection.Input;
						_NAME2.Value = NAME2==null?Convert.DBNull:NAME2;
						_DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", OracleDbType.NVarchar2);
						_DESCRIPTION.Direction = ParameterDirection.Input;
						_DESCRIPTION.Value = DESCRIPTION==null?Convert.DBNull:DESCRIPTION;
						_DEFAULT_VALUE = _cmdCommand.Parameters.Add("P_DEFAULT_VALUE", OracleDbType.Int32);
						_DEFAULT_VALUE.Direction = ParameterDirection.Input;
						_DEFAULT_VALUE.Value = DEFAULT_VALUE!=null?DEFAULT_VALUE.Value:Convert.DBNull;
						_CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.NVarchar2);
						_CAM_SYS_CODE.Direction = ParameterDirection.Input;
						_CAM_SYS_CODE.Value = CAM_SYS_CODE;
						_CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
						_CAM_APP_ID.Direction = ParameterDirection.Input;
						_CAM_APP_ID.Value = CAM_APP_ID;
						_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
						_CRG_COM_ID.Direction = ParameterDirection.Input;
						_CRG_COM_ID.Value = CRG_COM_ID!=null?CRG_COM_ID.Value:Convert.DBNull ;
						_IS_EDITABLE = _cmdCommand.Parameters.Add("P_IS_EDITABLE", OracleDbType.Int32);
						_IS_EDITABLE.Direction = ParameterDirection.Input;
						_IS_EDITABLE.Value = IS_EDITABLE;
						_ENABLE_DATA_SECURITY = _cmdCommand.Parameters.Add("P_ENABLE_DATA_SECURITY", OracleDbType.Int32);
						_ENABLE_DATA_SECURITY.Direction = ParameterDirection.Input;
						_ENABLE_DATA_SECURITY.Value = ENABLE_DATA_SECURITY;
						UtilitiesDAL.ProcessConnection(_conConnection);
						_cmdCommand.BindByName = true;
						_cmdCommand.ExecuteNonQuery();
						// As in Delete, the text "null" means success, and any other message
						// becomes an exception.
						DBErroeMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
						if (DBErroeMessage != null && DBErroeMessage != "null")
						{
							// The connection is closed before throwing, so the catch block's Close
							// finds it already closed.
							_conConnection.Close();
							throw new Exception(DBErroeMessage.ToString());
						}
						_conConnection.Close();
					}
				}
			}
			catch(Exception e)
			{
				_conConnection.Close();
				_cmdCommand.Dispose();
				throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
			}
		}
	}
}
