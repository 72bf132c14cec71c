/*
 * Wraps a set of MySQL stored procedures in one class: each public method creates a fresh
 * connection and command, binds its arguments as named input parameters plus the output parameters
 * P_ERROR_CODE and P_ERROR_MSG, and runs the procedure. Delete and Insert run it with
 * ExecuteNonQuery, while the Get methods fill a DataSet through a MySqlDataAdapter and return
 * every result set the procedure produced. After the call each method reads P_ERROR_MSG and throws
 * its text unless it is the literal "null", and in GetAllGroupByCompanyID also an empty string.
 * Every exception, whether raised by the driver or by that check, goes to LogLibrary.WriteErrorLog
 * and is rethrown as a new Exception carrying the string it returns. The fields hold objects only
 * for the call in progress, since each method replaces them at its start.
 */
using System;
using System.Data;
using MySql.Data;
using MySql.Data.MySqlClient;
using OBRITIX.Framework.Common;
using JalvoTro.DAL;

namespace Organizations.DAL.DataBase { 
	/// <summary>
	/// Methods need no setup and can be called in any order; the only value kept from one call to
	/// the next is the connection string captured when the instance is created.
	/// </summary>
	public class Groups_Forms_DAL_MySQL {
	
		/// <summary>
		/// Output parameter for the message the procedure reports; after each call its text decides
		/// whether the method returns normally or throws.
		/// </summary>
		private MySqlParameter _ERR_MSG;
		/// <summary>
		/// Output parameter for the procedure's error code, bound with the same string type and
		/// 200-character size as the message.
		/// </summary>
		private MySqlParameter _ERR_CODE;
		private MySqlParameter _CAM_SMU_ID;
		/// <summary>
		/// Replaced with a new connection at the start of every method and disposed by that
		/// method's using block, so no connection carries over between calls.
		/// </summary>
		private MySqlConnection _conConnection;
		/// <summary>
		/// A new command is built per call, so its Parameters collection starts empty and the same
		/// names, such as P_CRG_COM_ID, can be added again without clashing with an earlier call.
		/// </summary>
		private MySqlCommand _cmdCommand;
		private MySqlDataReader _dtrDataReader;
		/// <summary>
		/// Used only by the Get methods, which need Fill to turn the procedure's result sets into
		/// DataTables.
		/// </summary>
		private MySqlDataAdapter _dataAdapter;
		private MySqlParameter _RefCursor;
		private MySqlParameter _ID;
		private MySqlParameter _CRG_COM_ID;
		private MySqlParameter _CREATED_BY;
		private MySqlParameter _CREATION_DATE;
		private MySqlParameter _MODIFIED_BY;
		private MySqlParameter _MODIFICATION_DATE;
		/// <summary>
		/// Carries the Node argument in the Get methods and the Menu_ID argument in Insert, both
		/// under the name P_NODE.
		/// </summary>
		private MySqlParameter _NODE;
		private MySqlParameter _CAM_APP_ID;
		private MySqlParameter _CSR_GRP_ID;		
		/// <summary>
		/// Evaluated once, when the instance is constructed; a later change to
		/// UtilitiesDAL.MySQLConnectionString reaches only instances created afterwards.
		/// </summary>
		private string _ConnectionString = UtilitiesDAL.MySQLConnectionString;
		
		/// <summary>
		/// Runs IDPKG_MENU_BUILDERS_DEL_GROUPS_MENU with the six arguments and returns the message
		/// text read from P_ERROR_MSG. Since every other text is thrown, a call that returns
		/// normally returns the string "null"; an empty message does not pass the check either and
		/// is thrown with empty text.
		/// </summary>
		public string Delete(int CRG_COM_ID, int CAM_SMU_ID, int CSR_GRP_ID,
            string CREATED_BY, DateTime CREATION_DATE, int CAM_APP_ID)
		{
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand();
            string ERR = "";
			try
			{
				// The using blocks dispose the command and the connection on every way out,
				// including the return inside and any exception thrown before it.
				using (_conConnection)
				{
					using (_cmdCommand)
					{
						_conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        // With CommandType.StoredProcedure, CommandText is the procedure's name
                        // rather than SQL text.
                        _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_DEL_GROUPS_MENU";

                        // Each input is added under the P_ name the procedure takes; int arguments
                        // are bound as Int32 and strings as String.
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;

                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = CSR_GRP_ID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.String);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CREATED_BY;

                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySqlDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = CREATION_DATE;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        // Output parameters start with a null value and a Size of 200, giving the
                        // provider room for the returned text; they are read back only after
                        // execution.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.String);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.String);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

						// UtilitiesDAL.ProcessConnection is reached only after every parameter is
						// bound and right before execution, the same place it sits in every method
						// here.
						UtilitiesDAL.ProcessConnection(_conConnection);

                        // ExecuteNonQuery is used because only the output parameters are read from
                        // this procedure; no rows are consumed.
                        _cmdCommand.ExecuteNonQuery();

                        // P_ERROR_MSG is looked up by name, so the order in which parameters were
                        // added does not matter for this read; ToString gives ERR the text form of
                        // the value.
                        ERR = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        // The comparison is exact and case-sensitive: "null" passes, while "NULL",
                        // " null" or "" are all treated as errors. Example: the procedure sets the
                        // text X, ERR is "X", and Exception("X") is thrown.
                        if (ERR != null && ERR != "null")
                        {
                            // Thrown inside the try, this exception is caught by the catch below,
                            // so it reaches the caller only after going through
                            // LogLibrary.WriteErrorLog.
                            throw new Exception(ERR.ToString());
                        }

                        _conConnection.Close();

                        return ERR;
					}					
				}
			}
			catch (System.Exception ex)
			{
				_conConnection.Close();
                // The new exception's message is whatever LogLibrary.WriteErrorLog returns for ex;
                // unlike the other methods no inner exception is passed, so the caller gets no
                // reference to ex.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
			}
		}
       
        /// <summary>
        /// Runs IDPKG_MENU_BUILDERS_INS_GROUPS_MENU, sending Menu_ID as P_NODE. The returned
        /// executed is set to 0 and not changed afterwards, so a normal return yields 0 and failure
        /// is reported only by an exception.
        /// </summary>
        public int Insert(int CSR_GRP_ID, int Menu_ID, int CRG_COM_ID,
            string CREATED_BY, DateTime CREATION_DATE, int CAM_APP_ID)
		{
			int executed = 0;
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand();
            string ERR = "";
			try
			{
				using (_conConnection)
				{
					using (_cmdCommand)
					{
						_conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_INS_GROUPS_MENU";
						
						// Output parameters are added before the inputs here, the reverse of
						// Delete; the result is read back by name below, so that read does not
						// depend on position.
						_ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.String);
						_ERR_CODE.Direction = ParameterDirection.Output;
						_ERR_CODE.Size = 200;
						_ERR_CODE.Value = null;

						_ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.String);
						_ERR_MSG.Direction = ParameterDirection.Output;
						_ERR_MSG.Size = 200;
						_ERR_MSG.Value = null;

						_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
						_CRG_COM_ID.Direction = ParameterDirection.Input;
						_CRG_COM_ID.Value = CRG_COM_ID;

						_CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
						_CSR_GRP_ID.Direction = ParameterDirection.Input;
						_CSR_GRP_ID.Value = CSR_GRP_ID;

                        // Menu_ID goes to the procedure under P_NODE, the same name the Get
                        // methods use for their Node argument.
                        _NODE = _cmdCommand.Parameters.Add("P_NODE", MySqlDbType.Int32);
                        _NODE.Direction = ParameterDirection.Input;
                        _NODE.Value = Menu_ID;

						_CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.String);
						_CREATED_BY.Direction = ParameterDirection.Input;
						_CREATED_BY.Value = CREATED_BY;

						_CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySqlDbType.Date);
						_CREATION_DATE.Direction = ParameterDirection.Input;
						_CREATION_DATE.Value = CREATION_DATE;

						_CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
						_CAM_APP_ID.Direction = ParameterDirection.Input;
						_CAM_APP_ID.Value = CAM_APP_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();

                        // Read after ExecuteNonQuery has finished; as in Delete, any text but the
                        // exact "null", including an empty string, counts as an error.
                        ERR = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (ERR != null && ERR != "null")
                        {
                            // The connection is closed before throwing, and the exception then
                            // passes to the catch below.
                            _conConnection.Close();
                            throw new Exception(ERR.ToString());
                        }

                        _conConnection.Close();

                        return executed;
					}
				}
			}
			catch (System.Exception ex)
			{
                // Rethrown with WriteErrorLog's string as the message and ex.InnerException as the
                // inner exception; for the error raised from P_ERROR_MSG that inner exception is
                // null, and the new exception keeps no link to ex itself.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
			}			
		}

        /// <summary>
        /// Fills a DataSet from IDPKG_MENU_BUILDERS_GET_ALL_GROUPS for CRG_COM_ID; each result set
        /// becomes one DataTable in ds, named Table, Table1 and so on by the adapter's default
        /// naming.
        /// </summary>
        public DataSet GetAllGroupByCompanyID(int CRG_COM_ID)
		{
			DataSet ds = new DataSet();
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand();              
			_dataAdapter = new MySqlDataAdapter();
            string ERR = "";
			try
			{
				using (_conConnection)
				{
					using (_cmdCommand)
					{
						// The adapter gets its own using block inside the command's, so on
						// leaving, the adapter, then the command, then the connection are
						// disposed.
						using (_dataAdapter)
						{
							_conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_GET_ALL_GROUPS";                        

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.String);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.String);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;

                            UtilitiesDAL.ProcessConnection(_conConnection);
                            
                            // Fill executes the command through SelectCommand and loads every
                            // result set it returns into ds.
                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(ds);

                            // Output parameter values are filled in only once the result sets have
                            // been read to the end, which Fill has done by this point, so
                            // P_ERROR_MSG has to be read after Fill.
                            ERR = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            // This is the one method that also accepts an empty message: "" or
                            // "null" returns ds, while any other text such as "X" is thrown.
                            if (ERR != null && ERR != "null" && ERR != "")
                            {
                                // The failure path closes the connection before throwing; the
                                // success path below leaves closing to the using blocks.
                                _conConnection.Close();
                                throw new Exception(ERR.ToString());
                            }

                            // The DataSet keeps its rows in memory, so the tables stay usable
                            // after the using blocks close and dispose the connection.
                            return ds;
						}
					}
				}
			}
			catch (System.Exception ex)
			{
                // Any rows already loaded into ds are dropped with it; the caller receives only
                // the wrapped exception.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
			}
		}

		/// <summary>
		/// Same flow as GetAllGroupByCompanyID but calls
		/// IDPKG_MENU_BUILDERS_GET_AUTHORIZED_APPLICATIONS with CSR_GRP_ID as well, and an empty
		/// P_ERROR_MSG is thrown rather than accepted.
		/// </summary>
		public DataSet GetAuthorizedApplications(int CRG_COM_ID, int CSR_GRP_ID)
		{
			DataSet ds = new DataSet();
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand();              
			_dataAdapter = new MySqlDataAdapter();
            string ERR = "";
			try
			{
				using (_conConnection)
				{
					using (_cmdCommand)
					{
						using (_dataAdapter)
						{
							_conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_GET_AUTHORIZED_APPLICATIONS";                                                

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;

                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input;
                            _CSR_GRP_ID.Value = CSR_GRP_ID;

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.String);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.String);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;

                            UtilitiesDAL.ProcessConnection(_conConnection);

                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(ds);

                            // Read after Fill, once the results have been fully consumed and the
                            // output value is available.
                            ERR = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            if (ERR != null && ERR != "null")
                            {
                                // No explicit Close before throwing here; the using blocks close
                                // and dispose the connection as the exception leaves them, before
                                // the catch runs.
                                throw new Exception(ERR.ToString());
                            }
                            return ds;
						}
					}
				}
			}
			catch (System.Exception ex)
			{
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
			}
		}

		/// <summary>
		/// Same arguments and flow as GetAuthorizedApplications; only the procedure name differs,
		/// IDPKG_MENU_BUILDERS_GET_UNAUTHORIZED_APPLICATIONS.
		/// </summary>
		public DataSet GetUnauthorizedApplications(int CRG_COM_ID, int CSR_GRP_ID)
		{
			DataSet ds = new DataSet();
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand();              
			_dataAdapter = new MySqlDataAdapter();
            string ERR = "";
			try
			{
				using (_conConnection)
				{
					using (_cmdCommand)
					{
						using (_dataAdapter)
						{
							_conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_GET_UNAUTHORIZED_APPLICATIONS";                                                

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;

                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input;
                            _CSR_GRP_ID.Value = CSR_GRP_ID;

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.String);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.String);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;

							UtilitiesDAL.ProcessConnection(_conConnection);

                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(ds);

						    // As in the other Get methods, the message is read only after Fill has
						    // consumed every result set.
						    ERR = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            if (ERR != null && ERR != "null")
                            {
                                throw new Exception(ERR.ToString());
                            }
                            return ds;
						}
					}
				}
			}
			catch (System.Exception ex)
			{
                // The wrapped exception carries WriteErrorLog's string and the original
                // exception's inner exception, which is null for an error raised from P_ERROR_MSG.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
			}			
		}

		/// <summary>
		/// Calls IDPKG_MENU_BUILDERS_GET_AUTHORIZED_SYSTEMS with four inputs; Node is sent as
		/// P_NODE and CAM_APP_ID as P_CAM_APP_ID, after CRG_COM_ID and CSR_GRP_ID.
		/// </summary>
		public DataSet GetAuthorizedSystem(int CRG_COM_ID, int CSR_GRP_ID, int Node, int CAM_APP_ID)
		{
			DataSet ds = new DataSet();
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand();              
			_dataAdapter = new MySqlDataAdapter();
            string ERR = "";
			try
			{
				using (_conConnection)
				{
					using (_cmdCommand)
					{
						using (_dataAdapter)
						{
							_conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_GET_AUTHORIZED_SYSTEMS";                            

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;

                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input;
                            _CSR_GRP_ID.Value = CSR_GRP_ID;

                            // Node is passed through unchanged as an Int32, with no range check
                            // before the call.
                            _NODE = _cmdCommand.Parameters.Add("P_NODE", MySqlDbType.Int32);
                            _NODE.Direction = ParameterDirection.Input;
                            _NODE.Value = Node;

                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            _CAM_APP_ID.Value = CAM_APP_ID;

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.String);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.String);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;

                            UtilitiesDAL.ProcessConnection(_conConnection);

                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(ds);

						    // An empty message is thrown here as well as any text other than the
						    // exact "null".
						    ERR = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            if (ERR != null && ERR != "null")
                            {
                                throw new Exception(ERR.ToString());
                            }
                            return ds;
						}
					}
				}
			}
			catch (System.Exception ex)
			{
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
			}
		}

        /// <summary>
        /// Same four arguments and flow as GetAuthorizedSystem, calling
        /// IDPKG_MENU_BUILDERS_GET_UNAUTHORIZED_SYSTEMS instead.
        /// </summary>
        public DataSet GetUnauthorizedSystem(int CRG_COM_ID, int CSR_GRP_ID, int Node, int CAM_APP_ID)
		{
			DataSet ds = new DataSet();
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand();              
			_dataAdapter = new MySqlDataAdapter();
            string ERR = "";
			try
			{
				using (_conConnection)
				{
					using (_cmdCommand)
					{
						using (_dataAdapter)
						{
							_conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_GET_UNAUTHORIZED_SYSTEMS";                            

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;

                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input;
                            _CSR_GRP_ID.Value = CSR_GRP_ID;

                            _NODE = _cmdCommand.Parameters.Add("P_NODE", MySqlDbType.Int32);
                            _NODE.Direction = ParameterDirection.Input;
                            _NODE.Value = Node;

                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            _CAM_APP_ID.Value = CAM_APP_ID;

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.String);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.String);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;

							UtilitiesDAL.ProcessConnection(_conConnection);

                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(ds);

						    ERR = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            // Example: P_ERROR_MSG comes back as "null", so ds is returned; if it
                            // comes back as "X", Exception("X") is thrown, caught below and
                            // wrapped.
                            if (ERR != null && ERR != "null")
                            {
                                throw new Exception(ERR.ToString());
                            }
                            return ds;
						}
					}
				}
			}
			catch (System.Exception ex)
			{
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
			}
		}

		/// <summary>
		/// Calls IDPKG_MENU_BUILDERS_GET_AUTHORIZED_MODULES with the same four inputs and output
		/// parameters as the system and form methods.
		/// </summary>
		public DataSet GetAuthorizedModules(int CRG_COM_ID, int CSR_GRP_ID, int Node, int CAM_APP_ID)
		{
			DataSet ds = new DataSet();
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand();              
			_dataAdapter = new MySqlDataAdapter();
            string ERR = "";
			try
			{
				using (_conConnection)
				{
					using (_cmdCommand)
					{
						using (_dataAdapter)
						{
							_conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_GET_AUTHORIZED_MODULES";                                                

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;

                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input;
                            _CSR_GRP_ID.Value = CSR_GRP_ID;

                            _NODE = _cmdCommand.Parameters.Add("P_NODE", MySqlDbType.Int32);
                            _NODE.Direction = ParameterDirection.Input;
                            _NODE.Value = Node;

                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            _CAM_APP_ID.Value = CAM_APP_ID;

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.String);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.String);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;

                            UtilitiesDAL.ProcessConnection(_conConnection);

                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(ds);

						    // Read only after Fill, when the output value has been filled in; any
						    // text but the exact "null" fails the call.
						    ERR = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            if (ERR != null && ERR != "null")
                            {
                                throw new Exception(ERR.ToString());
                            }
                            return ds;
						}
					}
				}
			}
			catch (System.Exception ex)
			{
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
			}
		}

        /// <summary>
        /// Same four arguments and flow as GetAuthorizedModules, calling
        /// IDPKG_MENU_BUILDERS_GET_UNAUTHORIZED_MODULES instead.
        /// </summary>
        public DataSet GetUnauthorizedModules(int CRG_COM_ID, int CSR_GRP_ID, int Node, int CAM_APP_ID)
		{
			DataSet ds = new DataSet();
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand();              
			_dataAdapter = new MySqlDataAdapter();
            string ERR = "";
			try
			{
				using (_conConnection)
				{
					using (_cmdCommand)
					{
						using (_dataAdapter)
						{
							_conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_GET_UNAUTHORIZED_MODULES";                                                

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;

                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input;
                            _CSR_GRP_ID.Value = CSR_GRP_ID;

                            _NODE = _cmdCommand.Parameters.Add("P_NODE", MySqlDbType.Int32);
                            _NODE.Direction = ParameterDirection.Input;
                            _NODE.Value = Node;

                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            _CAM_APP_ID.Value = CAM_APP_ID;

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.String);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.String);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;

							UtilitiesDAL.ProcessConnection(_conConnection);

                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(ds);

						    // Any result sets Fill already loaded are discarded if this check
						    // throws, since ds is not returned.
						    ERR = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            if (ERR != null && ERR != "null")
                            {
                                throw new Exception(ERR.ToString());
                            }
                            return ds;
						}
					}
				}
			}
			catch (System.Exception ex)
			{
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
			}
		}

		/// <summary>
		/// Calls IDPKG_MENU_BUILDERS_GET_AUTHORIZED_FORMS with CRG_COM_ID, CSR_GRP_ID, Node and
		/// CAM_APP_ID, and returns every result set it yields.
		/// </summary>
		public DataSet GetAuthorizedForms(int CRG_COM_ID, int CSR_GRP_ID, int Node, int CAM_APP_ID)
		{
			DataSet ds = new DataSet();
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand();              
			_dataAdapter = new MySqlDataAdapter();
            string ERR = "";
			try
			{
				using (_conConnection)
				{
					using (_cmdCommand)
					{
						using (_dataAdapter)
						{
							_conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_GET_AUTHORIZED_FORMS";

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;

                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input;
                            _CSR_GRP_ID.Value = CSR_GRP_ID;

                            _NODE = _cmdCommand.Parameters.Add("P_NODE", MySqlDbType.Int32);
                            _NODE.Direction = ParameterDirection.Input;
                            _NODE.Value = Node;

                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            _CAM_APP_ID.Value = CAM_APP_ID;

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.String);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.String);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;

                            UtilitiesDAL.ProcessConnection(_conConnection);

                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(ds);

						    // The exact, case-sensitive comparison applies here as in every
						    // method: only "null" lets ds be returned.
						    ERR = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            if (ERR != null && ERR != "null")
                            {
                                throw new Exception(ERR.ToString());
                            }
                            return ds;
						}
					}
				}
			}
			catch (System.Exception ex)
			{
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
			}
		}

		/// <summary>
		/// Same four arguments and flow as GetAuthorizedForms, calling
		/// IDPKG_MENU_BUILDERS_GET_UNAUTHORIZED_FORMS instead.
		/// </summary>
		public DataSet GetUnauthorizedForms(int CRG_COM_ID, int CSR_GRP_ID, int Node, int CAM_APP_ID)
		{
			DataSet ds = new DataSet();
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand();              
			_dataAdapter = new MySqlDataAdapter();
            string ERR = "";
			try
			{
				using (_conConnection)
				{
					using (_cmdCommand)
					{
						using (_dataAdapter)
						{
							_conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_GET_UNAUTHORIZED_FORMS";                            

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;

                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input;
                            _CSR_GRP_ID.Value = CSR_GRP_ID;

                            _NODE = _cmdCommand.Parameters.Add("P_NODE", MySqlDbType.Int32);
                            _NODE.Direction = ParameterDirection.Input;
                            _NODE.Value = Node;

                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            _CAM_APP_ID.Value = CAM_APP_ID;

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.String);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.String);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;

							UtilitiesDAL.ProcessConnection(_conConnection);

                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(ds);

						    // Read after Fill, once the procedure's results have been fully
						    // consumed.
						    ERR = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            if (ERR != null && ERR != "null")
                            {
                                throw new Exception(ERR.ToString());
                            }
                            return ds;
						}
					}
				}
			}
			catch (System.Exception ex)
			{
                // The caller receives a new Exception whose message comes from
                // LogLibrary.WriteErrorLog, never ex itself, so catching a specific exception type
                // from this method is not possible.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
			}			
		}
	}
}
