/*
 * Runs the TEMPLATE_* stored procedures (insert, delete, load one, load all, update and search) on
 * the shared SQL Server connection string. Each method builds a new connection and command and
 * stores them, along with the reader and parameters, in instance fields, so these fields only
 * reflect the latest call. Insert, Delete, Load and Update open and close their own connection.
 * LoadAll and Search return an open reader made with CloseConnection, so the caller must close
 * that reader to release the connection. A null NAME2 or DESCRIPTION is sent as DBNull, and Load
 * reads NULL in those columns back as empty strings.
 */
namespace Modules.DAL.DataBase
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using JalvoTro.DAL;

	/// <summary>
	/// Holds no state between calls apart from the connection string; every public method rebuilds
	/// its connection, command and parameters from scratch.
	/// </summary>
	internal class Template_DAL_SQL
	{
		/// <summary>
		/// Each method overwrites these fields, so they hold the objects of whichever call ran
		/// last.
		/// </summary>
		private SqlConnection _conConnection;
		private SqlCommand _cmdCommand;
		private SqlDataReader _dtrDataReader;
		private SqlDataAdapter _dataAdapter;
		private SqlParameter _ID;
		private SqlParameter _NAME;
		private SqlParameter _NAME2;
		private SqlParameter _DESCRIPTION;
		private SqlParameter _BUSINESS_UNIT;
		private SqlParameter _STATUS;
		private SqlParameter _CODE;

		/// <summary>
		/// Read once from UtilitiesDAL when the instance is created; later changes to that source
		/// do not reach an existing instance.
		/// </summary>
		private string _ConnectionString=JalvoTro.DAL.UtilitiesDAL.SQLConnectionString;


		/// <summary>
		/// Returns the first column of the first row that TEMPLATE_INSERT selects, converted to
		/// int. If the procedure returns no result set, ExecuteScalar yields null and the result is
		/// 0.
		/// </summary>
		public int Insert(int ID,string NAME,string NAME2,string DESCRIPTION,int BUSINESS_UNIT,int STATUS,string CODE)
		{
			_conConnection=new SqlConnection();
			_cmdCommand=new SqlCommand();
			_conConnection.ConnectionString=_ConnectionString;
			_cmdCommand.Connection=_conConnection;
			_cmdCommand.CommandType=CommandType.StoredProcedure;

			_cmdCommand.CommandText="TEMPLATE_INSERT";

			_ID=_cmdCommand.Parameters.Add(new SqlParameter("@ID",SqlDbType.Int));
			_ID.Direction=ParameterDirection.Output;
			_ID.Value=ID;
			_NAME=_cmdCommand.Parameters.Add(new SqlParameter("@NAME",SqlDbType.NVarChar));
			_NAME.Direction=ParameterDirection.Input;
			_NAME.Value=NAME;
			_NAME2=_cmdCommand.Parameters.Add(new SqlParameter("@NAME2",SqlDbType.NVarChar));
			_NAME2.Direction=ParameterDirection.Input;
			// A parameter whose Value is null is not sent at all, so a null string becomes
			// DBNull.Value to pass SQL NULL instead.
			_NAME2.Value=NAME2==null?DBNull.Value:(Object)NAME2;
			_DESCRIPTION=_cmdCommand.Parameters.Add(new SqlParameter("@DESCRIPTION",SqlDbType.NVarChar));
			_DESCRIPTION.Direction=ParameterDirection.Input;
			_DESCRIPTION.Value=DESCRIPTION==null?DBNull.Value:(Object)DESCRIPTION;
			_BUSINESS_UNIT=_cmdCommand.Parameters.Add(new SqlParameter("@BUSINESS_UNIT",SqlDbType.Int));
			_BUSINESS_UNIT.Direction=ParameterDirection.Input;
			_BUSINESS_UNIT.Value=BUSINESS_UNIT;
			_STATUS=_cmdCommand.Parameters.Add(new SqlParameter("@STATUS",SqlDbType.Int));
			_STATUS.Direction=ParameterDirection.Input;
			_STATUS.Value=STATUS;
			// No size is given, so SqlClient infers the NVarChar length from the value supplied.
			_CODE=_cmdCommand.Parameters.Add(new SqlParameter("@CODE",SqlDbType.NVarChar));
			_CODE.Direction=ParameterDirection.Input;
			_CODE.Value=CODE;
			// The finally block closes the connection even when Open or ExecuteScalar throws, and
			// any exception still reaches the caller.
			try
			{
				_conConnection.Open();
				return Convert.ToInt32(_cmdCommand.ExecuteScalar());
			}
			finally
			{
				_conConnection.Close();
			}
		}


		public void Delete(int ID)
		{
			_conConnection=new SqlConnection();
			_cmdCommand=new SqlCommand();
			_conConnection.ConnectionString=_ConnectionString;
			_cmdCommand.Connection=_conConnection;
			_cmdCommand.CommandType=CommandType.StoredProcedure;

			_cmdCommand.CommandText="TEMPLATE_DELETE";

			_ID=_cmdCommand.Parameters.Add(new SqlParameter("@ID",SqlDbType.Int));
			_ID.Direction=ParameterDirection.Input;
			_ID.Value=ID;
			try
			{
				_conConnection.Open();
				_cmdCommand.ExecuteNonQuery();
			}
			finally
			{
				_conConnection.Close();
			}
		}


		/// <summary>
		/// The ref arguments work as inputs and outputs. ID selects the row, and every argument is
		/// overwritten only if a row comes back; with no row, all seven keep the caller's values.
		/// </summary>
		public void Load(ref int ID,ref string NAME,ref string NAME2,ref string DESCRIPTION,ref int BUSINESS_UNIT,ref int STATUS,ref string CODE)
		{
			_conConnection=new SqlConnection();
			_cmdCommand=new SqlCommand();
			_conConnection.ConnectionString=_ConnectionString;
			_cmdCommand.Connection=_conConnection;
			_cmdCommand.CommandType=CommandType.StoredProcedure;

			_cmdCommand.CommandText="TEMPLATE_LOAD";

			_ID=_cmdCommand.Parameters.Add(new SqlParameter("@ID",SqlDbType.Int));
			_ID.Direction=ParameterDirection.Input;
			_ID.Value=ID;
			try
			{
				_conConnection.Open();
				// With CloseConnection, closing the reader also closes the connection, so the
				// later Close in finally does nothing unless an exception skipped the reader's
				// Close.
				_dtrDataReader=_cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
				if(_dtrDataReader.HasRows)
				{
					// Only the first row is read; any further rows are ignored.
					_dtrDataReader.Read();
					ID=Convert.ToInt32(_dtrDataReader["ID"]);
					NAME=Convert.ToString(_dtrDataReader["NAME"]);
					STATUS=Convert.ToInt32(_dtrDataReader["STATUS"]);
					CODE=Convert.ToString(_dtrDataReader["CODE"]);
					// A NULL column becomes "", so NULL and an empty string look the same to the
					// caller; for example, DESCRIPTION NULL gives DESCRIPTION = "".
					DESCRIPTION=_dtrDataReader["DESCRIPTION"]==System.DBNull.Value?"":(string)_dtrDataReader["DESCRIPTION"];
					NAME2=_dtrDataReader["NAME2"]==System.DBNull.Value?"":(string)_dtrDataReader["NAME2"];
					BUSINESS_UNIT=Convert.ToInt32(_dtrDataReader["BUSINESS_UNIT"]);
				}
				_dtrDataReader.Close();
			}
			finally
			{
				_conConnection.Close();
			}
		}


		/// <summary>
		/// On success the caller owns the returned reader and must close it, which also closes the
		/// connection.
		/// </summary>
		public SqlDataReader LoadAll()
		{
			try
			{
			   _conConnection=new SqlConnection();
			   _cmdCommand=new SqlCommand();
			   _conConnection.ConnectionString=_ConnectionString;
			   _cmdCommand.Connection=_conConnection;
			   _cmdCommand.CommandType=CommandType.StoredProcedure;

			   _cmdCommand.CommandText="TEMPLATE_LOAD_ALL";

			   _conConnection.Open();
			   _dtrDataReader=_cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
			   return _dtrDataReader;
			}
			catch(Exception ex)
			{
				// Cleanup runs only on failure, because on success the open reader must stay
				// usable by the caller.
				if(_conConnection.State==ConnectionState.Open)
				{
					_conConnection.Close();
					_conConnection.Dispose();
					_cmdCommand.Dispose();
				}
				if(_dtrDataReader!=null) 
				{
					_dtrDataReader.Close();
					_dtrDataReader.Dispose();
				}
				// The caller receives a plain Exception with the original message. Its
				// InnerException is the original error's own inner exception, not the original
				// error itself.
				throw new Exception(ex.Message, ex.InnerException);
			}
		}


		public void Update(int ID,string NAME,string NAME2,string DESCRIPTION,int BUSINESS_UNIT,int STATUS,string CODE)
		{
			_conConnection=new SqlConnection();
			_cmdCommand=new SqlCommand();
			_conConnection.ConnectionString=_ConnectionString;
			_cmdCommand.Connection=_conConnection;
			_cmdCommand.CommandType=CommandType.StoredProcedure;

			_cmdCommand.CommandText="TEMPLATE_UPDATE";

			_ID=_cmdCommand.Parameters.Add(new SqlParameter("@ID",SqlDbType.Int));
			_ID.Direction=ParameterDirection.Input;
			_ID.Value=ID;
			_NAME=_cmdCommand.Parameters.Add(new SqlParameter("@NAME",SqlDbType.NVarChar));
			_NAME.Direction=ParameterDirection.Input;
			_NAME.Value=NAME;
			_NAME2=_cmdCommand.Parameters.Add(new SqlParameter("@NAME2",SqlDbType.NVarChar));
			_NAME2.Direction=ParameterDirection.Input;
			_NAME2.Value=NAME2==null?DBNull.Value:(Object)NAME2;
			_DESCRIPTION=_cmdCommand.Parameters.Add(new SqlParameter("@DESCRIPTION",SqlDbType.NVarChar));
			_DESCRIPTION.Direction=ParameterDirection.Input;
			_DESCRIPTION.Value=DESCRIPTION==null?DBNull.Value:(Object)DESCRIPTION;
			_BUSINESS_UNIT=_cmdCommand.Parameters.Add(new SqlParameter("@BUSINESS_UNIT",SqlDbType.Int));
			_BUSINESS_UNIT.Direction=ParameterDirection.Input;
			_BUSINESS_UNIT.Value=BUSINESS_UNIT;
			_STATUS=_cmdCommand.Parameters.Add(new SqlParameter("@STATUS",SqlDbType.Int));
			_STATUS.Direction=ParameterDirection.Input;
			_STATUS.Value=STATUS;
			_CODE=_cmdCommand.Parameters.Add(new SqlParameter("@CODE",SqlDbType.NVarChar));
			_CODE.Direction=ParameterDirection.Input;
			_CODE.Value=CODE;
			try
			{
				_conConnection.Open();
				_cmdCommand.ExecuteNonQuery();
			}
			finally
			{
				_conConnection.Close();
			}
		}

		/// <summary>
		/// Takes no ID; the six values become TEMPLATE_SEARCH parameters, with null NAME2 or
		/// DESCRIPTION sent as DBNull.
		/// </summary>
		public SqlDataReader Search(string NAME,string NAME2,string DESCRIPTION,int BUSINESS_UNIT,int STATUS,string CODE)
		{
			_conConnection=new SqlConnection();
			_cmdCommand=new SqlCommand();
			_conConnection.ConnectionString=_ConnectionString;
			_cmdCommand.Connection=_conConnection;
			_cmdCommand.CommandType=CommandType.StoredProcedure;
			_cmdCommand.CommandText="TEMPLATE_SEARCH";

			_NAME=_cmdCommand.Parameters.Add(new SqlParameter("@NAME",SqlDbType.NVarChar));
			_NAME.Direction=ParameterDirection.Input;
			_NAME.Value=NAME;
			_NAME2=_cmdCommand.Parameters.Add(new SqlParameter("@NAME2",SqlDbType.NVarChar));
			_NAME2.Direction=ParameterDirection.Input;
			_NAME2.Value=NAME2==null?DBNull.Value:(Object)NAME2;
			_DESCRIPTION=_cmdCommand.Parameters.Add(new SqlParameter("@DESCRIPTION",SqlDbType.NVarChar));
			_DESCRIPTION.Direction=ParameterDirection.Input;
			_DESCRIPTION.Value=DESCRIPTION==null?DBNull.Value:(Object)DESCRIPTION;
			_BUSINESS_UNIT=_cmdCommand.Parameters.Add(new SqlParameter("@BUSINESS_UNIT",SqlDbType.Int));
			_BUSINESS_UNIT.Direction=ParameterDirection.Input;
			_BUSINESS_UNIT.Value=BUSINESS_UNIT;
			_STATUS=_cmdCommand.Parameters.Add(new SqlParameter("@STATUS",SqlDbType.Int));
			_STATUS.Direction=ParameterDirection.Input;
			_STATUS.Value=STATUS;
			// @CODE is typed VarChar here, whereas Insert and Update send it as NVarChar.
			_CODE=_cmdCommand.Parameters.Add(new SqlParameter("@CODE",SqlDbType.VarChar));
			_CODE.Direction=ParameterDirection.Input;
			_CODE.Value=CODE;

			try
			{
				_conConnection.Open();
				// The reader is returned open, and the connection stays open until the caller
				// closes it.
				_dtrDataReader=_cmdCommand.ExecuteReader(CommandBehavior.CloseConnection) ;
				return _dtrDataReader;
			}
			catch(Exception ex)
			{
				if(_conConnection.State==ConnectionState.Open)
				{
					_conConnection.Close();
					_conConnection.Dispose();
					_cmdCommand.Dispose();
				}
				if(_dtrDataReader!=null) 
				{
					_dtrDataReader.Close();
					_dtrDataReader.Dispose();
				}
                throw new Exception(ex.Message, ex.InnerException);
			}
		}
	}
}
