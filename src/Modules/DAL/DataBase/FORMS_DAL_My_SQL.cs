/*
 * Reads and writes form records through MySQL stored procedures, one procedure per operation.
 * Every method follows the same path: it creates a new connection and command in the shared
 * instance fields, adds its parameters, passes the connection to UtilitiesDAL.ProcessConnection,
 * then executes. Insert and Update read the P_ERROR_MSG output and throw when it holds text, while
 * Delete returns that message to the caller. LoadAll and GetSystemComponents return a live reader
 * opened with CommandBehavior.CloseConnection, so the caller owns it and must close it. Because
 * each call overwrites the connection, command and reader fields, calls made on one instance
 * replace each other's objects.
 */
using System;




using System.Data;

using MySql.Data.MySqlClient;

using JalvoTro.DAL;

using OBRITIX.Framework.Common;

namespace Modules.DAL.DataBase
{
    class FORMS_DAL_My_SQL
	{
        /// <summary>
        /// Each MySqlParameter field keeps the parameter most recently added by whichever method
        /// ran last. Output values are read back by name from the command's Parameters collection,
        /// not through these fields.
        /// </summary>
        MySqlParameter _ERR_MSG;
		MySqlParameter _ERR_CODE;
		/// <summary>
		/// Each method replaces these four objects at its start. After LoadAll or
		/// GetSystemComponents returns, the reader and its connection are still open and held here.
		/// </summary>
		MySqlConnection _conConnection;
		MySqlCommand _cmdCommand;
		MySqlDataReader _dtrDataReader;
		MySqlDataAdapter _dataAdapter;
		MySqlParameter _CODE;
		MySqlParameter _PAGE_NAME;
        MySqlParameter _PAGE_NAME2;
        MySqlParameter _PAGE_HEADER;
		MySqlParameter _CAM_SYS_CODE;
		MySqlParameter _CAM_MOD_CODE;
		MySqlParameter _Desc;
        MySqlParameter _Desc2;
		MySqlParameter _ORDER;
		MySqlParameter _RESOURCE_PATH;
		MySqlParameter _CREATED_BY;
		MySqlParameter _CREATION_DATE;
		MySqlParameter _MODIFIED_BY;
		MySqlParameter _MODIFICATION_DATE;
		MySqlParameter _SYSTEM_COMPONENT;
        MySqlParameter _ERROR_CODE;
        MySqlParameter _ERROR_MSG;
        MySqlParameter _URL;



	    /// <summary>
	    /// A field initializer, so the connection string is read once when the instance is
	    /// constructed. A later change to UtilitiesDAL.MySQLConnectionString is not seen by an
	    /// existing instance.
	    /// </summary>
	    string _ConnectionString = UtilitiesDAL.MySQLConnectionString;

	/// <summary>
	/// Returns the procedure's P_ERROR_MSG text instead of throwing on it, so the caller decides
	/// whether a non-empty message means failure. Only P_CODE is sent as input.
	/// </summary>
	public string Delete(string CODE, string CAM_SYS_CODE)
	{

		// The objects are created before the try block so that the using blocks inside it can
		// dispose them, whether execution succeeds or throws.
		_conConnection = new MySqlConnection();
		_cmdCommand = new MySqlCommand();
		try
		{
			using (_conConnection)
			using (_cmdCommand)
			{
				
				_conConnection.ConnectionString = _ConnectionString;

				_cmdCommand.Connection = _conConnection;
				_cmdCommand.CommandType = CommandType.StoredProcedure;
				_cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_DEL_CAM_FORMS";

				// Both output parameters are sized to 200 here, which limits how much text the
				// connector returns for each. Insert and Update use 4000.
				_ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarString);
				_ERR_CODE.Direction = ParameterDirection.Output;
				_ERR_CODE.Size = 200;
				_ERR_CODE.Value = null;
				
				_ERROR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarString);
				_ERROR_MSG.Direction = ParameterDirection.Output;
				_ERROR_MSG.Size = 200;
				_ERROR_MSG.Value = null;
				
				_CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarString);
				_CODE.Direction = ParameterDirection.Input;
				_CODE.Value = CODE;
				 

				UtilitiesDAL.ProcessConnection(_conConnection);
				_cmdCommand.ExecuteNonQuery();

				// UtilitiesDAL.GetOutputParameter turns the raw output value into the string that
				// is returned.
				String erro_msg = UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERROR_MSG"].Value);   
				_conConnection.Close();
				return erro_msg;
			}
		}
		catch (Exception ex)
		{
			
			// The new exception's message is whatever LogLibrary.WriteErrorLog returns. Its inner
			// exception is ex.InnerException, not ex itself.
			throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
		}
	
	}


		/// <summary>
		/// Passes both codes to the search procedure and loads every result set it returns into one
		/// DataSet. The first table is named "CAM_FORMS".
		/// </summary>
		public DataSet LoadDataBySearch(string strSysCode, string strModuleCode)
		{

			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand();

			try
			{
				using (_conConnection)
				using (_cmdCommand)
				{
					DataSet objDs = new DataSet();
					_dataAdapter = new MySqlDataAdapter();
					_conConnection.ConnectionString = _ConnectionString;
				
					_cmdCommand.Connection = _conConnection;
					_cmdCommand.CommandType = CommandType.StoredProcedure;
					_cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_FORMS_LOAD_BySearch";

					_CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarString);
					_CAM_SYS_CODE.Direction = ParameterDirection.Input;
					_CAM_SYS_CODE.Value = strSysCode;

					_CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", MySqlDbType.VarString);
					_CAM_MOD_CODE.Direction = ParameterDirection.Input;
					_CAM_MOD_CODE.Value = strModuleCode;
					 

					UtilitiesDAL.ProcessConnection(_conConnection);
					_dataAdapter.SelectCommand = _cmdCommand;
					// Fill does not close a connection that was already open before the call, so
					// the explicit Close on the next line is what ends the session before the
					// using blocks dispose the objects.
					_dataAdapter.Fill(objDs, "CAM_FORMS");
					_conConnection.Close();
					return objDs;
				}
			}
			catch (Exception ex)
			{
				
				throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
			}

		

		}



	/// <summary>
	/// Inserts one form row. PAGE_NAME2, PAGE_HEADER and Order are mapped from null to SQL NULL.
	/// The other string arguments are assigned as given. The method returns the text of P_CODE's
	/// value after execution.
	/// </summary>
	public string Insert(string CODE, string PAGE_NAME, string PAGE_NAME2, string PAGE_HEADER, string CAM_SYS_CODE, string CAM_MOD_CODE, string DESCRIPTION, string DESCRIPTION2, int? Order, string ResourcePath, int SystemComponent, string CreatedBy, DateTime CreationDate, string URL)
	{
		try
		{
			using (_conConnection)
			using (_cmdCommand)
			{
				string AM = "";
		
				_conConnection = new MySqlConnection();
				_cmdCommand = new MySqlCommand();
				_conConnection.ConnectionString = _ConnectionString;
			
				_cmdCommand.Connection = _conConnection;
				_cmdCommand.CommandType = CommandType.StoredProcedure;
				_cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_FORMS_INSERT";

				_ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarString);
				_ERR_CODE.Direction = ParameterDirection.Output;
				_ERR_CODE.Size = 4000;
				_ERR_CODE.Value = null;

				_ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarString);
				_ERR_MSG.Direction = ParameterDirection.Output;
				_ERR_MSG.Size = 4000;
				_ERR_MSG.Value = null;

				_CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarString);
				_CODE.Direction = ParameterDirection.Input;
				_CODE.Value = CODE;
				 
				_PAGE_NAME = _cmdCommand.Parameters.Add("P_PAGE_NAME", MySqlDbType.VarString);
				_PAGE_NAME.Direction = ParameterDirection.Input;
				_PAGE_NAME.Value = PAGE_NAME;

                _PAGE_NAME2 = _cmdCommand.Parameters.Add("P_PAGE_NAME2", MySqlDbType.VarString);
                _PAGE_NAME2.Direction = ParameterDirection.Input;
                // A null PAGE_NAME2 is replaced with DBNull.Value, so the procedure receives SQL
                // NULL. PAGE_HEADER below follows the same rule.
                _PAGE_NAME2.Value = PAGE_NAME2 == null ? (object)DBNull.Value : (object)PAGE_NAME2;


                _PAGE_HEADER = _cmdCommand.Parameters.Add("P_PAGE_HEADER", MySqlDbType.VarString);
                _PAGE_HEADER.Direction = ParameterDirection.Input;
                _PAGE_HEADER.Value = PAGE_HEADER == null ? (object)DBNull.Value : (object)PAGE_HEADER;


				_CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarString);
				_CAM_SYS_CODE.Direction = ParameterDirection.Input;
				_CAM_SYS_CODE.Value = CAM_SYS_CODE;
				 
				_CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", MySqlDbType.VarString);
				_CAM_MOD_CODE.Direction = ParameterDirection.Input;
				_CAM_MOD_CODE.Value = CAM_MOD_CODE;
				 
				_Desc = _cmdCommand.Parameters.Add("P_DESCRIPTION", MySqlDbType.VarString);
				_Desc.Direction = ParameterDirection.Input;
				_Desc.Value = DESCRIPTION;

				_URL = _cmdCommand.Parameters.Add("P_URL", MySqlDbType.VarString);
				_URL.Direction = ParameterDirection.Input;
				_URL.Value = URL;
				
				_Desc2 = _cmdCommand.Parameters.Add("P_DESCRIPTION_2", MySqlDbType.VarString);
				_Desc2.Direction = ParameterDirection.Input;
				_Desc2.Value = DESCRIPTION2;
				 
				_ORDER = _cmdCommand.Parameters.Add("P_FORM_ORDER", MySqlDbType.Int32);
				_ORDER.Direction = ParameterDirection.Input;
				// Order = 5 sends 5, while Order = null sends DBNull.Value, so the column is
				// stored as NULL.
				_ORDER.Value=Order.HasValue?(object)Order.Value:DBNull.Value;
				 
				_RESOURCE_PATH = _cmdCommand.Parameters.Add("P_RESOURCE_PATH", MySqlDbType.VarString);
				_RESOURCE_PATH.Direction = ParameterDirection.Input;
				_RESOURCE_PATH.Value = ResourcePath;
				 
                _SYSTEM_COMPONENT = _cmdCommand.Parameters.Add("P_SYSTEM_COMPONENT", MySqlDbType.Int16);
                _SYSTEM_COMPONENT.Direction = ParameterDirection.Input;
                _SYSTEM_COMPONENT.Value = SystemComponent;


				_CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarString);
				_CREATED_BY.Direction = ParameterDirection.Input;
				_CREATED_BY.Value = CreatedBy;
				 
				// The parameter is typed as MySQL DATE, which holds no time of day. For example,
				// CreationDate 14:30 on a given day is passed as that day only.
				_CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySqlDbType.Date);
				_CREATION_DATE.Direction = ParameterDirection.Input;
				_CREATION_DATE.Value = CreationDate;
				 
				
		
				UtilitiesDAL.ProcessConnection(_conConnection);
				_cmdCommand.ExecuteNonQuery();
				
				// P_CODE is an input parameter, so this reads back the value that was bound to it.
				String rest = _cmdCommand.Parameters["P_CODE"].Value.ToString();
				AM = Convert.IsDBNull(_cmdCommand.Parameters["P_ERROR_MSG"].Value) ? null : _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
				_conConnection.Close();
				// The procedure reports failure through P_ERROR_MSG rather than by raising a MySQL
				// error. Only null or the literal text "null" counts as success; any other text is
				// raised as an exception carrying that text.
				if (AM != null && AM != "null")
				{
					throw new Exception(AM.ToString());
				
				}
				return rest;
			}
		}
		catch (Exception ex)
		{
			// This catch also receives the exception thrown from P_ERROR_MSG above, so both
			// procedure-reported failures and connector failures are logged. The rethrown
			// exception carries only the logged message and has no inner exception.
			_conConnection.Close();
			_cmdCommand.Dispose();
			throw new Exception(LogLibrary.WriteErrorLog(ex));
		
		}
	
	}


	/// <summary>
	/// Works as both a query and an output: CODE and CAM_SYS_CODE are sent as the key, then every
	/// ref argument is overwritten from the first returned row. If the procedure returns no rows,
	/// all ref arguments keep the values they came in with.
	/// </summary>
	public void Load(ref string CODE, ref string PAGE_NAME, ref string PAGE_NAME2, ref string PAGE_HEADER, ref string CAM_SYS_CODE, ref string CAM_MOD_CODE, ref string Description, ref string Description2, ref string ResourcePath, ref int? Order, ref int SystemComponent, ref string URL)
	{
		_conConnection = new MySqlConnection();
		_cmdCommand = new MySqlCommand();
		try
		{
			using (_conConnection)
			using (_cmdCommand)
			{
				_conConnection.ConnectionString = _ConnectionString;
				
				_cmdCommand.Connection = _conConnection;
				_cmdCommand.CommandType = CommandType.StoredProcedure;
				_cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_FORMS_Load";

				_CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarString);
				_CODE.Direction = ParameterDirection.Input;
				_CODE.Value = CODE;
				 
				_CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarString);
				_CAM_SYS_CODE.Direction = ParameterDirection.Input;
				_CAM_SYS_CODE.Value = CAM_SYS_CODE;
				 

		
				UtilitiesDAL.ProcessConnection(_conConnection);
				// CommandBehavior.CloseConnection ties the connection to the reader, so closing
				// the reader also closes the connection.
				_dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

				if (_dtrDataReader.HasRows)
				{
					_dtrDataReader.Read();
					CODE = Convert.ToString(_dtrDataReader["CODE"]);
					PAGE_NAME = Convert.ToString(_dtrDataReader["PAGE_NAME"]);
                    // A NULL PAGE_NAME2 or PAGE_HEADER becomes "". The Convert.ToString calls
                    // nearby give the same result, because Convert.ToString(DBNull.Value) returns
                    // an empty string.
                    PAGE_NAME2 = _dtrDataReader["PAGE_NAME2"] != DBNull.Value ? (String)_dtrDataReader["PAGE_NAME2"] : "";
                    PAGE_HEADER = _dtrDataReader["PAGE_HEADER"] != DBNull.Value ? (String)_dtrDataReader["PAGE_HEADER"] : "";
					CAM_SYS_CODE = Convert.ToString(_dtrDataReader["CAM_SYS_CODE"]);
					CAM_MOD_CODE = Convert.ToString(_dtrDataReader["CAM_MOD_CODE"]);
					Description = Convert.ToString(_dtrDataReader["DESCRIPTION"]);
					URL = Convert.ToString(_dtrDataReader["URL"]);
					Description2 = Convert.ToString(_dtrDataReader["DESCRIPTION_2"]);
					ResourcePath = Convert.ToString(_dtrDataReader["RESOURCE_PATH"]);
                    // DBNull prints as an empty string, so a NULL SYSTEM_COMPONENT becomes 0,
                    // while a stored value of 3 is parsed to 3.
                    SystemComponent = _dtrDataReader["SYSTEM_COMPONENT"].ToString() == string.Empty ? 0 : int.Parse(_dtrDataReader["SYSTEM_COMPONENT"].ToString());
					// FORM_ORDER is the only column mapped back to null. For example, 7 yields
					// Order = 7, while NULL yields Order = null, which matches how Insert and
					// Update send a null Order.
					if (_dtrDataReader["FORM_ORDER"] != DBNull.Value)
					{
						Order = Convert.ToInt32(_dtrDataReader["FORM_ORDER"].ToString());
					}
					else
					{
					Order = (int?)null;
					}
				}
				_dtrDataReader.Close();
				_dtrDataReader.Dispose();
				_conConnection.Close();
				_conConnection.Dispose();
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
	/// Returns the open reader without disposing anything on success. The caller must close it,
	/// which also closes the connection. On failure nothing is logged, and the new exception keeps
	/// ex.Message.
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
			_cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_FORMS_Load_All";


			UtilitiesDAL.ProcessConnection(_conConnection);
			_dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
	        return _dtrDataReader;
		}
		catch (Exception ex)
		{
			// The connection and command are disposed only if the connection had reached the Open
			// state before the failure.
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

	/// <summary>
	/// Updates one form row with the same null mapping as Insert for PAGE_NAME2, PAGE_HEADER and
	/// Order. It records ModifiedBy and ModificationDate in place of the creation fields, and
	/// returns nothing.
	/// </summary>
	public void Update(string CODE, string PAGE_NAME, string PAGE_NAME2, string PAGE_HEADER, string CAM_SYS_CODE, string CAM_MOD_CODE, string DESCRIPTION, string DESCRIPTION2, int? Order, string ResourcePath, int SystemComponent, string ModifiedBy, DateTime ModificationDate , string URL)
	{
		_conConnection = new MySqlConnection();
		_cmdCommand = new MySqlCommand();
		try
		{
			using (_conConnection)
			using (_cmdCommand)
			{
				string AM = "";
				_conConnection.ConnectionString = _ConnectionString;
				
				_cmdCommand.Connection = _conConnection;
				_cmdCommand.CommandType = CommandType.StoredProcedure;
				_cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_FORMS_Update";

				_ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarString);
				_ERR_CODE.Direction = ParameterDirection.Output;
				_ERR_CODE.Size = 4000;
				_ERR_CODE.Value = null;

				_ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarString);
				_ERR_MSG.Direction = ParameterDirection.Output;
				_ERR_MSG.Size = 4000;
				_ERR_MSG.Value = null;

				_CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarString);
				_CODE.Direction = ParameterDirection.Input;
				_CODE.Value = CODE;
				 
				_PAGE_NAME = _cmdCommand.Parameters.Add("P_PAGE_NAME", MySqlDbType.VarString);
				_PAGE_NAME.Direction = ParameterDirection.Input;
				_PAGE_NAME.Value = PAGE_NAME;

				_PAGE_NAME2 = _cmdCommand.Parameters.Add("P_PAGE_NAME2", MySqlDbType.VarString);
				_PAGE_NAME2.Direction = ParameterDirection.Input;
				_PAGE_NAME2.Value = PAGE_NAME2 == null ? (object)DBNull.Value : (object)PAGE_NAME2;


				_PAGE_HEADER = _cmdCommand.Parameters.Add("P_PAGE_HEADER", MySqlDbType.VarString);
				_PAGE_HEADER.Direction = ParameterDirection.Input;
				_PAGE_HEADER.Value = PAGE_HEADER == null ? (object)DBNull.Value : (object)PAGE_HEADER;
				
				_CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarString);
				_CAM_SYS_CODE.Direction = ParameterDirection.Input;
				_CAM_SYS_CODE.Value = CAM_SYS_CODE;
				 
				_CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", MySqlDbType.VarString);
				_CAM_MOD_CODE.Direction = ParameterDirection.Input;
				_CAM_MOD_CODE.Value = CAM_MOD_CODE;
				 
				_Desc = _cmdCommand.Parameters.Add("P_DESCRIPTION", MySqlDbType.VarString);
				_Desc.Direction = ParameterDirection.Input;
				_Desc.Value = DESCRIPTION;

                _URL = _cmdCommand.Parameters.Add("P_URL", MySqlDbType.VarString);
                _URL.Direction = ParameterDirection.Input;
                _URL.Value = URL;
				
				_Desc2 = _cmdCommand.Parameters.Add("P_DESCRIPTION_2", MySqlDbType.VarString);
				_Desc2.Direction = ParameterDirection.Input;
				_Desc2.Value = DESCRIPTION2;
				 
				_RESOURCE_PATH = _cmdCommand.Parameters.Add("P_RESOURCE_PATH", MySqlDbType.VarString);
				_RESOURCE_PATH.Direction = ParameterDirection.Input;
				_RESOURCE_PATH.Value = ResourcePath;
				 
                // SystemComponent is bound as Int16 here and in Insert. GetSystemComponents binds
                // the same parameter name as Int32.
                _SYSTEM_COMPONENT = _cmdCommand.Parameters.Add("P_SYSTEM_COMPONENT", MySqlDbType.Int16);
                _SYSTEM_COMPONENT.Direction = ParameterDirection.Input;
				_SYSTEM_COMPONENT.Value = SystemComponent;

				_ORDER = _cmdCommand.Parameters.Add("P_FORM_ORDER", MySqlDbType.Int32);
				_ORDER.Direction = ParameterDirection.Input;
				_ORDER.Value=Order.HasValue?(object)Order.Value:DBNull.Value;
				 
				_MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", MySqlDbType.VarString);
				_MODIFIED_BY.Direction = ParameterDirection.Input;
				_MODIFIED_BY.Value = ModifiedBy;
				 
				// Typed as MySQL DATE, so only the calendar date of ModificationDate is passed.
				_MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", MySqlDbType.Date);
				_MODIFICATION_DATE.Direction = ParameterDirection.Input;
				_MODIFICATION_DATE.Value = ModificationDate;
				 

				UtilitiesDAL.ProcessConnection(_conConnection);
				_cmdCommand.ExecuteNonQuery();
				
				// DBNull is turned into C# null so that the test below treats an unset output the
				// same as no message.
				AM = Convert.IsDBNull(_cmdCommand.Parameters["P_ERROR_MSG"].Value) ? null : _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
				_conConnection.Close();
				// Same rule as Insert: any P_ERROR_MSG other than null or the text "null" is treated as a
				// failure and thrown. The catch block below then logs it.
				if (AM != null && AM != "null")
				{
					throw new Exception(AM.ToString());
				
				}
			}
		}
		catch (Exception ex)
		{
			_conConnection.Close();
			_cmdCommand.Dispose();
			throw new Exception(LogLibrary.WriteErrorLog(ex));
		
		}
	
	}

    /// <summary>
    /// Returns an open reader over the forms matching isSystemComponent. P_ERROR_CODE and
    /// P_ERROR_MSG are registered as outputs but not read here, so the caller receives only the
    /// rows. The caller must close the reader, which also releases the connection.
    /// </summary>
    public MySqlDataReader GetSystemComponents(Int32 isSystemComponent)
    {

        try
        {

            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "IDPKG_ORA_DYNAMIC_VIEW_GENERAL_GET_FORMS_BY_SYSTEM_COMPONENT";

            _SYSTEM_COMPONENT = _cmdCommand.Parameters.Add("P_SYSTEM_COMPONENT", MySqlDbType.Int32);
            _SYSTEM_COMPONENT.Direction = ParameterDirection.Input;
            _SYSTEM_COMPONENT.Value = isSystemComponent;

            _ERROR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarString);
            _ERROR_CODE.Direction = ParameterDirection.Output;
            _ERROR_CODE.Value = null;

            _ERROR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarString);
            _ERROR_MSG.Direction = ParameterDirection.Output;
            _ERROR_MSG.Value = null;


            UtilitiesDAL.ProcessConnection(_conConnection);
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            return _dtrDataReader;
        }
        catch (Exception ex)
        {
            // Cleanup mirrors LoadAll: the connection and command are disposed only if the
            // connection was open, and a reader held in the field is closed before the failure is
            // rethrown with ex.Message.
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
    }
}
