/*
 * Wraps a database package's stored procedures for user-port rows: delete, insert, load one, load
 * all and update. Each public method builds a new Oracle connection and command, binds named
 * parameters, hands the connection to the shared ProcessConnection helper, runs the procedure, and
 * returns an output value or a data reader. Connection, command, parameters and reader live in
 * instance fields that each call replaces, so they only reflect the most recent call. Most
 * failures are logged and rethrown as a new exception.
 */
using OBRITIX.Framework.Common;
using JalvoTro.DAL;
using System;
using System.Data;
using Oracle.DataAccess;
using Oracle.DataAccess.Client;
namespace Securities.DAL.DataBase
{
	internal class USER_PORTS_DAL
	{
    
		/// <summary>
		/// Replaced at the start of every call; the catch blocks reach it through this field to
		/// close it.
		/// </summary>
		private OracleConnection _conConnection;
		
		
		private OracleCommand _cmdCommand;
		
		
		/// <summary>
		/// Set only by Load and LoadAll; the reader from LoadAll is handed to the caller, who must
		/// close it.
		/// </summary>
		private OracleDataReader _dtrDataReader ;
				
		/// <summary>
		/// Output cursor parameter filled by the load procedures; ExecuteReader exposes it as the
		/// result rows.
		/// </summary>
		private OracleParameter _RefCursor;
		private OracleParameter _ERR_MSG;
		private OracleParameter _ID;
		private OracleParameter _USERNAME;
		private OracleParameter _PORTID;
		private OracleParameter _CRG_COM_ID;
		/// <summary>
		/// Runs the delete procedure for one row id and returns the text the procedure writes into
		/// P_ERR_MSG.
		/// </summary>
		public string Delete(int ID)
		{
			this._conConnection = new OracleConnection();
			this._cmdCommand = new OracleCommand();
			try
			{
				// The using blocks dispose the command and connection when control leaves them,
				// including through the return statement, so disposal follows the explicit Close.
				using (_conConnection)
				{
					using (_cmdCommand)
					{
						this._conConnection.ConnectionString = this._ConnectionString;
						this._cmdCommand.Connection = this._conConnection;
						this._cmdCommand.CommandType = CommandType.StoredProcedure;
						this._cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USER_PORTS_DELETE";

						this._ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
						this._ID.Direction = ParameterDirection.Input;
						this._ID.Value = ID;
						this._ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Varchar2);
						this._ERR_MSG.Direction = ParameterDirection.Output;
						this._ERR_MSG.Value = null;
						// Size must be set for an output string parameter so the provider reserves
						// room for the returned message; here the buffer holds up to 200
						// characters.
						this._ERR_MSG.Size = 200;
                        
                        
						JalvoTro.DAL.UtilitiesDAL.ProcessConnection(this._conConnection);
						// BindByName makes the provider match parameters by name rather than by
						// the order they were added.
						_cmdCommand.BindByName = true;
						_cmdCommand.ExecuteNonQuery();
						// Read after ExecuteNonQuery because output parameters are filled only by
						// execution.
						string errorMessage = this._cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
						_conConnection.Close();
						return errorMessage;
					}
				}

			}
			catch (Exception e1)
			{
				this._conConnection.Close();
				this._cmdCommand.Dispose();
				// The new exception's message is the text returned by WriteErrorLog after logging,
				// and its inner exception is the caught exception's own inner exception.
				throw new Exception(LogLibrary.WriteErrorLog(e1), e1.InnerException);
			}
		 }

		/// <summary>
		/// Runs the insert procedure and returns the id the procedure writes back into P_ID.
		/// </summary>
		public int Insert(int ID,string USERNAME,int PORTID,int? CRG_COM_ID)
		{
			this._conConnection = new OracleConnection();
			this._cmdCommand = new OracleCommand();
			try
			{
				using (_conConnection)
				{
					using (_cmdCommand)
					{
						this._conConnection.ConnectionString = this._ConnectionString;
						this._cmdCommand.Connection = this._conConnection;
						this._cmdCommand.CommandType = CommandType.StoredProcedure;
						this._cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USER_PORTS_INSERT";

						this._ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
						// P_ID is an output parameter, so the returned number comes from the
						// procedure, parsed from the parameter's text; if the procedure assigns
						// 42, Insert returns 42.
						this._ID.Direction = ParameterDirection.Output;
						this._ID.Value = ID;
						this._USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
						this._USERNAME.Direction = ParameterDirection.Input;
						this._USERNAME.Value = USERNAME;
						this._PORTID = _cmdCommand.Parameters.Add("P_PORTID", OracleDbType.Int32);
						this._PORTID.Direction = ParameterDirection.Input;
						this._PORTID.Value = PORTID;
						this._CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
						this._CRG_COM_ID.Direction = ParameterDirection.Input;
						// A null CRG_COM_ID is sent as DBNull.Value so the procedure receives SQL
						// NULL, while a value such as 7 is boxed and sent as 7.
						this._CRG_COM_ID.Value = CRG_COM_ID.HasValue?(object)CRG_COM_ID:DBNull.Value;
                        
                        
						JalvoTro.DAL.UtilitiesDAL.ProcessConnection(this._conConnection);
						_cmdCommand.BindByName = true;
						_cmdCommand.ExecuteNonQuery();
						int returnValue = Convert.ToInt32(this._cmdCommand.Parameters["P_ID"].Value.ToString());
						_conConnection.Close();
						return returnValue;
					}
				}

			}
			catch (Exception e1)
			{
				this._conConnection.Close();
				this._cmdCommand.Dispose();
				throw new Exception(LogLibrary.WriteErrorLog(e1), e1.InnerException);
			}
		 }

		/// <summary>
		/// Fills the ref arguments from the first row of the cursor for the given id; if the cursor
		/// has no rows, every argument keeps the value passed in.
		/// </summary>
		public void Load( ref int ID, ref string USERNAME, ref int PORTID, ref int? CRG_COM_ID)
		  {
			try
			{
				 this._conConnection = new OracleConnection();
				 this._cmdCommand = new OracleCommand();
				 this._conConnection.ConnectionString = this._ConnectionString;
				 this._cmdCommand.Connection = this._conConnection;
				 this._cmdCommand.CommandType = CommandType.StoredProcedure;
				 this._cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USER_PORTS_LOAD";

										this._ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
					this._ID.Direction = ParameterDirection.Input;
					this._ID.Value = ID;
                        
										this._RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
					this._RefCursor.Direction = ParameterDirection.Output;
					this._RefCursor.Value = null;
                        
                        
					JalvoTro.DAL.UtilitiesDAL.ProcessConnection(this._conConnection);
				 
				 _cmdCommand.BindByName = true;
				 // CommandBehavior.CloseConnection makes closing the reader close the connection
				 // as well.
				 this._dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
				if (this._dtrDataReader.HasRows)
				{
					// Only the first row is read; any further rows are ignored.
					this._dtrDataReader.Read();
										ID = Convert.ToInt32(this._dtrDataReader["ID"]);
										USERNAME = Convert.ToString(this._dtrDataReader["USERNAME"]);
										PORTID = Convert.ToInt32(this._dtrDataReader["PORTID"]);
					// A NULL column becomes a null nullable int, since Convert.ToInt32 cannot take
					// DBNull.
					if (this._dtrDataReader["CRG_COM_ID"] != DBNull.Value)
				{
					CRG_COM_ID = Convert.ToInt32(this._dtrDataReader["CRG_COM_ID"]);
				}
     
				else
				{
					CRG_COM_ID = null;
				}
				}
				this._dtrDataReader.Close();
				this._dtrDataReader.Dispose();
				this._conConnection.Close();
			 	this._conConnection.Dispose();
			}
			catch (Exception e)
			{
				this._conConnection.Close();
				this._cmdCommand.Dispose();
				throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
			}
		 }

		/// <summary>
		/// Returns an open reader over the rows the procedure yields for the given id, passed as
		/// P_CRG_COM_ID; the connection stays open until the caller closes the reader.
		/// </summary>
		public OracleDataReader LoadAll(int COM_ID)
		{
			try
			{
				this._conConnection = new OracleConnection();
				this._cmdCommand = new OracleCommand();
				this._conConnection.ConnectionString = this._ConnectionString;
				this._cmdCommand.Connection = this._conConnection;
				this._cmdCommand.CommandType = CommandType.StoredProcedure;
				this._cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USER_PORTS_LOAD_All";
                                
				this._RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
				this._RefCursor.Direction = ParameterDirection.Output;
				this._RefCursor.Value = null;
				this._CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
				this._CRG_COM_ID.Direction = ParameterDirection.Input;
				this._CRG_COM_ID.Value = COM_ID;
                                                       
				JalvoTro.DAL.UtilitiesDAL.ProcessConnection(this._conConnection);
				this._cmdCommand.BindByName = true;
				// Because of CloseConnection, the caller's Close on the returned reader also
				// closes this method's connection.
				this._dtrDataReader = this._cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                
				return this._dtrDataReader;
            }
            catch (Exception e1)
            {
                // Connection and command are disposed here only when the connection reached the
                // Open state before the failure.
                if (this._conConnection.State == ConnectionState.Open)
                {
                    this._conConnection.Close();
                    this._conConnection.Dispose();
                    this._cmdCommand.Dispose();
                }
                // Covers a failure after ExecuteReader returned, when a reader already exists.
                if (this._dtrDataReader != null)
                {
                    this._dtrDataReader.Close();
                    this._dtrDataReader.Dispose();
                }

                // This path rethrows with the caught exception's message and does not call the
                // error log.
                throw new Exception(e1.Message, e1.InnerException);
            }
		 }

		/// <summary>
		/// Sends all four values for the row with the given id and returns nothing, so failures
		/// show up only as exceptions.
		/// </summary>
		public void Update(int ID,string USERNAME,int PORTID,int? CRG_COM_ID)
		{
			this._conConnection = new OracleConnection();
			this._cmdCommand = new OracleCommand();
			try
			{
				using (_conConnection)
				{
					using (_cmdCommand)
					{
						this._conConnection.ConnectionString = this._ConnectionString;
						this._cmdCommand.Connection = this._conConnection;
						this._cmdCommand.CommandType = CommandType.StoredProcedure;
						this._cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USER_PORTS_UPDATE";

						this._ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
						this._ID.Direction = ParameterDirection.Input;
						this._ID.Value = ID;
						this._USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
						this._USERNAME.Direction = ParameterDirection.Input;
						this._USERNAME.Value = USERNAME;
						this._PORTID = _cmdCommand.Parameters.Add("P_PORTID", OracleDbType.Int32);
						this._PORTID.Direction = ParameterDirection.Input;
						this._PORTID.Value = PORTID;
						this._CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
						this._CRG_COM_ID.Direction = ParameterDirection.Input;
						// Same null mapping as Insert: no value becomes DBNull.Value.
						this._CRG_COM_ID.Value = CRG_COM_ID.HasValue?(object)CRG_COM_ID:DBNull.Value;
                        
                        
						JalvoTro.DAL.UtilitiesDAL.ProcessConnection(this._conConnection);
						_cmdCommand.BindByName = true;
						_cmdCommand.ExecuteNonQuery();
						_conConnection.Close();
					}
				}

			}
			catch (Exception e1)
			{
				this._conConnection.Close();
				this._cmdCommand.Dispose();
				throw new Exception(LogLibrary.WriteErrorLog(e1), e1.InnerException);
			}
		 }
       /// <summary>
       /// Read from the shared utility when the instance is created; each method copies it into its
       /// new connection.
       /// </summary>
       private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.OracleConnectionString;
    }
}
