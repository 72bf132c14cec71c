/*
 * Reads and writes the user-ports table on SQL Server, with one CSR_USER_PORTS_* stored procedure
 * per method. Every method builds a new connection and command into shared instance fields, adds
 * typed input parameters and opens the connection. One instance should therefore run one call at a
 * time, since each call replaces what the last left in the fields. Load and the lookup by user
 * name and port copy the first row back through ref parameters. LoadAll and Get_By_USERNAME return
 * an open SqlDataReader whose closing also closes its connection. An empty company id is written
 * as DBNull and read back as null.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using JalvoTro.DAL;

namespace Securities.DAL.DataBase
{
	public class USER_PORTS_DAL_SQL
	{
		/// <summary>
		/// Read once, when the instance is created.
		/// </summary>
		private string _ConnectionString = UtilitiesDAL.SQLConnectionString;

		/// <summary>
		/// Overwritten on every call; the readers returned by LoadAll and Get_By_USERNAME are the
		/// same objects stored in the reader field.
		/// </summary>
		private SqlConnection _sqlConnection;
		private SqlCommand _sqlCommand;
		private SqlDataReader _dtrDataReader;
		private SqlParameter _ID;
		private SqlParameter _USERNAME;
		private SqlParameter _PortID;
		private SqlParameter _CRG_COM_ID;
	
		public void Delete(int ID)
		{
			_sqlConnection = new SqlConnection();
			_sqlCommand = new SqlCommand();
			_sqlConnection.ConnectionString = _ConnectionString;
            _sqlCommand.Connection = _sqlConnection;
			_sqlCommand.CommandType = CommandType.StoredProcedure;
			
			_sqlCommand.CommandText = "CSR_USER_PORTS_DELETE";
			
			_ID = _sqlCommand.Parameters.Add("@ID", SqlDbType.Int);
			_ID.Direction = ParameterDirection.Input;
			_ID.Value = ID;
				
			_sqlConnection.Open();
			_sqlCommand.ExecuteNonQuery();
			_sqlConnection.Close();
			
		}
		
		/// <summary>
		/// The returned id stays 0 in every case, since the procedure runs through ExecuteNonQuery
		/// and no output is read back.
		/// </summary>
		public int Insert(string USERNAME, int PortID, int? CRG_COM_ID)
		{
            int _NewID = 0;

			_sqlConnection = new SqlConnection();
			_sqlCommand = new SqlCommand();
			_sqlConnection.ConnectionString = _ConnectionString;
            _sqlCommand.Connection = _sqlConnection;
			_sqlCommand.CommandType = CommandType.StoredProcedure;
			
			_sqlCommand.CommandText = "CSR_USER_PORTS_INSERT";
			
			
			_USERNAME = _sqlCommand.Parameters.Add("@USERNAME", SqlDbType.NVarChar);
			_USERNAME.Direction = ParameterDirection.Input;
			_USERNAME.Value = USERNAME;
			
				
			_PortID = _sqlCommand.Parameters.Add("@PortID", SqlDbType.Int);
			_PortID.Direction = ParameterDirection.Input;
			_PortID.Value = PortID;
			
			
			_CRG_COM_ID = _sqlCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
			_CRG_COM_ID.Direction = ParameterDirection.Input;
			// A null company id is sent as DBNull.Value so the procedure receives SQL NULL rather
			// than a missing argument.
			_CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID : (object)DBNull.Value;
			
			
			_sqlConnection.Open();
			
			_sqlCommand.ExecuteNonQuery();
			
			_sqlConnection.Close();
			return _NewID;
			
		}
		
		/// <summary>
		/// Reads one row by ID into the ref parameters; when the procedure returns no rows, every
		/// argument keeps the value the caller passed in.
		/// </summary>
		public void Load(ref int ID, ref string USERNAME, ref int PortID, ref int? CRG_COM_ID)
		{
			_sqlConnection = new SqlConnection();
			_sqlCommand = new SqlCommand();
			_sqlConnection.ConnectionString = _ConnectionString;
            _sqlCommand.Connection = _sqlConnection;
			_sqlCommand.CommandType = CommandType.StoredProcedure;
			
			_sqlCommand.CommandText = "CSR_USER_PORTS_LOAD";
			
			_ID = _sqlCommand.Parameters.Add("@ID", SqlDbType.Int);
			_ID.Direction = ParameterDirection.Input;
			_ID.Value = ID;
			
			_sqlConnection.Open();
			
			// CloseConnection ties the connection to the reader, so closing the reader also closes
			// the connection.
			_dtrDataReader = _sqlCommand.ExecuteReader(CommandBehavior.CloseConnection);
			
			if (_dtrDataReader.HasRows)
			{
				_dtrDataReader.Read();
				
				// These casts expect ID and PortID as non-null ints and USERNAME as a non-null
				// string; only CRG_COM_ID is checked for DBNull.
				ID = (int)_dtrDataReader["ID"];
				USERNAME = (string)_dtrDataReader["USERNAME"];
				PortID = (int)_dtrDataReader["PortID"];
				CRG_COM_ID =  _dtrDataReader["CRG_COM_ID"] != DBNull.Value ? (int?)_dtrDataReader["CRG_COM_ID"] : (int?)null;
			
			}
			
			_dtrDataReader.Close();

			_sqlConnection.Close();
			
		}
			
		/// <summary>
		/// The caller owns the returned reader and must close it to release the connection.
		/// </summary>
		public SqlDataReader LoadAll()
		{
            _sqlConnection = new SqlConnection();
			_sqlCommand = new SqlCommand();
			_sqlConnection.ConnectionString = _ConnectionString;
            _sqlCommand.Connection = _sqlConnection;
			_sqlCommand.CommandType = CommandType.StoredProcedure;
			
			_sqlCommand.CommandText = "CSR_USER_PORTS_LOAD_ALL";
			
			try
			{
				_sqlConnection.Open();
				
				_dtrDataReader = _sqlCommand.ExecuteReader(CommandBehavior.CloseConnection);
				
				return _dtrDataReader;
			}
			catch (Exception ex)
			{
				
				// Connection and command are released here only when the connection reached the
				// Open state.
				if (_sqlConnection.State == ConnectionState.Open)
				{
					_sqlConnection.Close();
					_sqlConnection.Dispose();
					_sqlCommand.Dispose();
				}
				
				if (_dtrDataReader != null)
				{
					_dtrDataReader.Close();
					_dtrDataReader.Dispose();
				}
				
				// The new exception keeps ex's message and inner exception but not ex itself or
				// its type, so callers receive a plain Exception.
				throw new Exception(ex.Message, ex.InnerException);
			}
			
		}
		
		public void Update(int ID, string USERNAME, int PortID, int? CRG_COM_ID)
		{
            _sqlConnection = new SqlConnection();
            _sqlCommand = new SqlCommand();
			_sqlConnection.ConnectionString = _ConnectionString;
            _sqlCommand.Connection = _sqlConnection;
			_sqlCommand.CommandType = CommandType.StoredProcedure;
			
			_sqlCommand.CommandText = "CSR_USER_PORTS_UPDATE";
			
			_ID = _sqlCommand.Parameters.Add("@ID", SqlDbType.Int);
			_ID.Direction = ParameterDirection.Input;
			_ID.Value = ID;
			
			_USERNAME = _sqlCommand.Parameters.Add("@USERNAME", SqlDbType.NVarChar);
			_USERNAME.Direction = ParameterDirection.Input;
			_USERNAME.Value = USERNAME;
			
			_PortID = _sqlCommand.Parameters.Add("@PortID", SqlDbType.Int);
			_PortID.Direction = ParameterDirection.Input;
			_PortID.Value = PortID;
			
			_CRG_COM_ID = _sqlCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
			_CRG_COM_ID.Direction = ParameterDirection.Input;
			// Same null handling as in Insert.
			_CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID : (object)DBNull.Value;
			
			_sqlConnection.Open();
			
			_sqlCommand.ExecuteNonQuery();
			
			_sqlConnection.Close();
			
		}
		
		/// <summary>
		/// Returns an open reader over the user's rows; the caller must close it, which also closes
		/// the connection.
		/// </summary>
		public SqlDataReader Get_By_USERNAME(string USERNAME)
		{
			_sqlConnection = new SqlConnection();
			_sqlCommand = new SqlCommand();
			_sqlConnection.ConnectionString = _ConnectionString;
            _sqlCommand.Connection = _sqlConnection;
			_sqlCommand.CommandType = CommandType.StoredProcedure;
			
			_sqlCommand.CommandText = "CSR_USER_PORTS_GET_BY_USERNAME";
			
			// Unlike the other USERNAME parameters, this one is declared with a length of 20.
			_USERNAME = _sqlCommand.Parameters.Add("@USERNAME", SqlDbType.NVarChar, 20);
			_USERNAME.Direction = ParameterDirection.Input;
			_USERNAME.Value = USERNAME;
			
			_sqlConnection.Open();
			
			_dtrDataReader = _sqlCommand.ExecuteReader(CommandBehavior.CloseConnection);
			
			return _dtrDataReader;
		}
		
		/// <summary>
		/// Looks up by user name and port id; the incoming ID is not sent, and on a hit all four
		/// ref values, ID included, are replaced from the first row.
		/// </summary>
		public void UserPorts_Get_By_USERNAME_PortID(ref int ID, ref string USERNAME, ref int PortID, ref int? CRG_COM_ID)
		{
			_sqlConnection = new SqlConnection();
			_sqlCommand = new SqlCommand();
			_sqlConnection.ConnectionString = _ConnectionString;
            _sqlCommand.Connection = _sqlConnection;
			_sqlCommand.CommandType = CommandType.StoredProcedure;
			
			_sqlCommand.CommandText = "CSR_USER_PORTS_GET_BY_USERNAME_PORTID";
			
			// The _ID field holds each parameter in turn while it is set up, ending with @PortID.
			_ID = _sqlCommand.Parameters.Add("@USERNAME", SqlDbType.NVarChar);
			_ID.Direction = ParameterDirection.Input;
			_ID.Value = USERNAME;
			
			_ID = _sqlCommand.Parameters.Add("@PortID", SqlDbType.Int);
			_ID.Direction = ParameterDirection.Input;
			_ID.Value = PortID;
			
			_sqlConnection.Open();
			
			_dtrDataReader = _sqlCommand.ExecuteReader(CommandBehavior.CloseConnection);
			
			if (_dtrDataReader.HasRows)
			{
				_dtrDataReader.Read();
				
				ID = (int)_dtrDataReader["ID"];
				USERNAME = (string)_dtrDataReader["USERNAME"];
				PortID = (int)_dtrDataReader["PortID"];
				CRG_COM_ID =  _dtrDataReader["CRG_COM_ID"] != DBNull.Value ? (int?)_dtrDataReader["CRG_COM_ID"] : (int?)null;
			
			}
			
			_dtrDataReader.Close();

			_sqlConnection.Close();
			
		}
	}
}
