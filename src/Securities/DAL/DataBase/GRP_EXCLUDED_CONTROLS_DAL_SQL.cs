/*
 * Wraps stored procedures for group and user excluded controls in ADO.NET calls against SQL
 * Server. Every public method builds a new SqlConnection and SqlCommand into the instance fields,
 * adds typed input parameters, opens the connection, runs the procedure and then closes it. The
 * list methods return DataSets filled through a SqlDataAdapter. Insert and InsertByAllGroups
 * return the procedure's scalar as an int, and Load copies one row into ref arguments. LoadAll
 * hands back an open reader, and the Delete overloads turn a foreign-key violation into a message
 * key instead of throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using JalvoTro.DAL;

namespace Securities.DAL.DataBase
{
	/// <summary>
	/// Each method overwrites the connection, command, reader, adapter and parameter fields, so
	/// after a call they refer only to that call's objects.
	/// </summary>
	public class GRP_EXCLUDED_CONTROLS_DAL_SQL
	{
		/// <summary>
		/// Read once when the instance is built, so a later change to
		/// UtilitiesDAL.SQLConnectionString is not seen by an existing instance.
		/// </summary>
		private string _ConnectionString = UtilitiesDAL.SQLConnectionString;
		private SqlConnection _conConnection;
		private SqlCommand _cmdCommand;
		/// <summary>
		/// Set by Load and LoadAll; after LoadAll it is the same reader that was handed to the
		/// caller.
		/// </summary>
		private SqlDataReader _dtrDataReader;
		SqlDataAdapter _dataAdapter;

		/// <summary>
		/// These parameter handles live as fields only so each method can set Direction and Value
		/// after adding them; they hold whatever the most recent call added.
		/// </summary>
		private SqlParameter _ID;
		private SqlParameter _CSR_GRP_ID;
		private SqlParameter _CAM_SMU_ID;
		private SqlParameter _CAM_APP_ID;
		private SqlParameter _CRG_COM_ID;

        /// <summary>
        /// Returns a DataSet with one table named CSR_GRP_EXCLUDED_CONTROLS, filled from
        /// DBP_GROUP_EXCLUDED_CTRLS for a group, form menu entry and application.
        /// </summary>
        public DataSet ListGroupExcludedControlsForForm(Int32 GroupID, Int32 FormMenuID, Int32 ApplicationID, Int32? CRG_COM_ID)
		{

			DataSet ds = new DataSet();
			_conConnection = new SqlConnection();
			_cmdCommand = new SqlCommand();
			_dataAdapter = new SqlDataAdapter();
			_conConnection.ConnectionString = _ConnectionString;
			_cmdCommand.Connection = _conConnection;
			_cmdCommand.CommandType = CommandType.StoredProcedure;
			_cmdCommand.CommandText = "DBP_GROUP_EXCLUDED_CTRLS";
			

			// With CommandType.StoredProcedure, SqlClient binds parameters by name, so the order
			// they are added in does not have to match the procedure.
			_CAM_SMU_ID = _cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
			_CAM_SMU_ID.Direction = ParameterDirection.Input;
			_CAM_SMU_ID.Value = FormMenuID;

			_CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
			_CAM_APP_ID.Direction = ParameterDirection.Input;
			_CAM_APP_ID.Value = ApplicationID;

			_CSR_GRP_ID = _cmdCommand.Parameters.Add("@CSR_GRP_ID", SqlDbType.Int);
			_CSR_GRP_ID.Direction = ParameterDirection.Input;
			_CSR_GRP_ID.Value = GroupID;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            // A missing CRG_COM_ID is sent as DBNull.Value, because a C# null Value is not sent as
            // SQL NULL.
            _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID : (object)DBNull.Value;

			// Fill leaves an already-open connection open, so the explicit Close after it is what
			// releases the connection.
			_conConnection.Open();
			_dataAdapter.SelectCommand = _cmdCommand;
			_dataAdapter.Fill(ds, "CSR_GRP_EXCLUDED_CONTROLS");
			_conConnection.Close();
			return ds;
		}

        /// <summary>
        /// Same parameters and flow as the method above, but it runs DBP_GROUP_CTRLS; the result
        /// still goes into a table named CSR_GRP_EXCLUDED_CONTROLS, so callers read it under that
        /// name.
        /// </summary>
        public DataSet ListGroupControlsForForm(Int32 GroupID, Int32 FormMenuID, Int32 ApplicationID, Int32? CRG_COM_ID)
		{

			DataSet ds = new DataSet();
			_conConnection = new SqlConnection();
			_cmdCommand = new SqlCommand();
			_dataAdapter = new SqlDataAdapter();
			_conConnection.ConnectionString = _ConnectionString;
			_cmdCommand.Connection = _conConnection;
			_cmdCommand.CommandType = CommandType.StoredProcedure;
			_cmdCommand.CommandText = "DBP_GROUP_CTRLS";
			
			
			_CAM_SMU_ID = _cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
			_CAM_SMU_ID.Direction = ParameterDirection.Input;
			_CAM_SMU_ID.Value = FormMenuID;

			_CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
			_CAM_APP_ID.Direction = ParameterDirection.Input;
			_CAM_APP_ID.Value = ApplicationID;

			_CSR_GRP_ID = _cmdCommand.Parameters.Add("@CSR_GRP_ID", SqlDbType.Int);
			_CSR_GRP_ID.Direction = ParameterDirection.Input;
			_CSR_GRP_ID.Value = GroupID;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID : (object)DBNull.Value;

			_conConnection.Open();
			_dataAdapter.SelectCommand = _cmdCommand;
			_dataAdapter.Fill(ds, "CSR_GRP_EXCLUDED_CONTROLS");
			_conConnection.Close();
			return ds;
		}

		/// <summary>
		/// Keys the lookup by user name instead of group and passes no table name to Fill, so the
		/// first result set lands in a table named Table.
		/// </summary>
		public DataSet ListUserExcludedControlsForForm(string USERNAME, Int32 FormMenuID, Int32 ApplicationID)
		{

			DataSet ds = new DataSet();
			_conConnection = new SqlConnection();
			_cmdCommand = new SqlCommand();
			_dataAdapter = new SqlDataAdapter();
			_conConnection.ConnectionString = _ConnectionString;
			_cmdCommand.Connection = _conConnection;
			_cmdCommand.CommandType = CommandType.StoredProcedure;
			_cmdCommand.CommandText = "DBP_USER_EXCLUDED_CTRLS";
			

			_CAM_SMU_ID = _cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
			_CAM_SMU_ID.Direction = ParameterDirection.Input;
			_CAM_SMU_ID.Value = FormMenuID;

			_CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
			_CAM_APP_ID.Direction = ParameterDirection.Input;
			_CAM_APP_ID.Value = ApplicationID;

			// NVarChar with no size set, so SqlClient infers the size from the string value; the
			// group-id field holds this parameter here.
			_CSR_GRP_ID = _cmdCommand.Parameters.Add("@USERNAME", SqlDbType.NVarChar);
			_CSR_GRP_ID.Direction = ParameterDirection.Input;
			_CSR_GRP_ID.Value = USERNAME;

			_conConnection.Open();
			_dataAdapter.SelectCommand = _cmdCommand;
			_dataAdapter.Fill(ds);
			_conConnection.Close();
			return ds;
		}

		public int InsertByAllGroups(Int32 GroupID,Int32 ActionID, Int32 ApplicationID ,Int32 ApplyToAll)
		{
			_conConnection = new SqlConnection();
			_cmdCommand = new SqlCommand();
			_conConnection.ConnectionString = _ConnectionString;
			_cmdCommand.Connection = _conConnection;
			_cmdCommand.CommandType = CommandType.StoredProcedure;
			_cmdCommand.CommandText = "CSR_GRP_EXCLUDED_CTRLS_INSERT";

			_CSR_GRP_ID = _cmdCommand.Parameters.Add("@CSR_GRP_ID", SqlDbType.Int);
			_CSR_GRP_ID.Direction = ParameterDirection.Input;
			_CSR_GRP_ID.Value = GroupID;

			_CAM_SMU_ID = _cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
			_CAM_SMU_ID.Direction = ParameterDirection.Input;
			_CAM_SMU_ID.Value = ActionID;

			_CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
			_CAM_APP_ID.Direction = ParameterDirection.Input;
			_CAM_APP_ID.Value = ApplicationID;

			SqlParameter FORM_ID = _cmdCommand.Parameters.Add("@FORM_ID", SqlDbType.Int);
			FORM_ID.Direction = ParameterDirection.Input;
			FORM_ID.Value = ApplicationID;

			SqlParameter APPLY_TO_ALL = _cmdCommand.Parameters.Add("@APPLY_TO_ALL", SqlDbType.Int);
			APPLY_TO_ALL.Direction = ParameterDirection.Input;
			APPLY_TO_ALL.Value = ApplyToAll;

			_conConnection.Open();
			// Convert.ToInt32 turns a null scalar (no row selected) into 0 but throws on DBNull,
			// so a procedure that selects NULL makes this call fail.
			int i = Convert.ToInt32(_cmdCommand.ExecuteScalar());
			_conConnection.Close();
			return i;
		}

		/// <summary>
		/// Returns an empty string on success, or a message key when the delete hits
		/// UtilitiesDAL.ForeignKeyErrorNumber; any other SqlException propagates to the caller.
		/// </summary>
		public string Delete(Int32 ID ,Int32 GroupID,Int32 ActionID, Int32 ApplicationID ,Int32 ApplyToAll)
		{

			string result = string.Empty;
			try
			{
				_conConnection = new SqlConnection();
				_cmdCommand = new SqlCommand();
				_conConnection.ConnectionString = _ConnectionString;
				_cmdCommand.Connection = _conConnection;
				_cmdCommand.CommandType = CommandType.StoredProcedure;
				_cmdCommand.CommandText = "CSR_GRP_EXCLUDED_CTRLS_DELETE";
				
				_ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
				_ID.Direction = ParameterDirection.Input;
				_ID.Value = ID;

				_CSR_GRP_ID = _cmdCommand.Parameters.Add("@CSR_GRP_ID", SqlDbType.Int);
				_CSR_GRP_ID.Direction = ParameterDirection.Input;
				_CSR_GRP_ID.Value = GroupID;

				_CAM_SMU_ID = _cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
				_CAM_SMU_ID.Direction = ParameterDirection.Input;
				_CAM_SMU_ID.Value = ActionID;

				_CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
				_CAM_APP_ID.Direction = ParameterDirection.Input;
				_CAM_APP_ID.Value = ApplicationID;

				SqlParameter APPLY_TO_ALL = _cmdCommand.Parameters.Add("@APPLY_TO_ALL", SqlDbType.Int);
				APPLY_TO_ALL.Direction = ParameterDirection.Input;
				APPLY_TO_ALL.Value = ApplyToAll;
				
				_conConnection.Open();
				_cmdCommand.ExecuteNonQuery();
				_conConnection.Close();
			}
			catch (SqlException exc)
			{
				// For example, deleting a row still referenced elsewhere raises a SqlException
				// with that number, so the caller receives "ErrMsgCannotDeleteFromTable" followed
				// by the table name's string form instead of an exception.
				if (exc.Number == UtilitiesDAL.ForeignKeyErrorNumber)
				{
					result = "ErrMsgCannotDeleteFromTable" + UtilitiesDAL.TableName.CSR_GRP_EXCLUDED_CONTROLS.ToString();
				}
				else
				{
					throw exc;
				}
			}
			finally
			{
				// Runs on success too; calling Close on an already-closed SqlConnection does
				// nothing, so the second close after the one in try has no effect.
				if (_conConnection != null)
				{
					_conConnection.Close();
				}
			}
			return result;
		}
        
		public string Delete( Int32 ID )
		{

			string result = string.Empty;
			try
			{
				_conConnection = new SqlConnection();
				_cmdCommand = new SqlCommand();
				_conConnection.ConnectionString = _ConnectionString;
				_cmdCommand.Connection = _conConnection;
				_cmdCommand.CommandType = CommandType.StoredProcedure;
				_cmdCommand.CommandText = "CSR_GRP_EXCLUDED_CTRLS_DELETE";
				
				_ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
				_ID.Direction = ParameterDirection.Input;
				_ID.Value = ID;

				
				
				_conConnection.Open();
				_cmdCommand.ExecuteNonQuery();
				_conConnection.Close();
			}
			catch (SqlException exc)
			{
				if (exc.Number == UtilitiesDAL.ForeignKeyErrorNumber)
				{
					result = "ErrMsgCannotDeleteFromTable" + UtilitiesDAL.TableName.CSR_GRP_EXCLUDED_CONTROLS.ToString();
				}
				else
				{
					throw exc;
				}
			}
			finally
			{
				if (_conConnection != null)
				{
					_conConnection.Close();
				}
			}
			return result;
		}

        /// <summary>
        /// Returns the first column of the first row the procedure selects, converted to int, with
        /// a missing CRG_COM_ID sent as SQL NULL.
        /// </summary>
        public int Insert(Int32 ID, Int32 CSR_GRP_ID, Int32 CAM_SMU_ID, Int32 CAM_APP_ID, Int32? CRG_COM_ID)
		{
			_conConnection = new SqlConnection();
			_cmdCommand = new SqlCommand();
			_conConnection.ConnectionString = _ConnectionString;
			_cmdCommand.Connection = _conConnection;
			_cmdCommand.CommandType = CommandType.StoredProcedure;
			_cmdCommand.CommandText = "CSR_GRP_EXCLUDED_CTRLS_INSERT";
			
			_CSR_GRP_ID = _cmdCommand.Parameters.Add("@CSR_GRP_ID", SqlDbType.Int);
			_CSR_GRP_ID.Direction = ParameterDirection.Input;
			_CSR_GRP_ID.Value = CSR_GRP_ID;

			_CAM_SMU_ID = _cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
			_CAM_SMU_ID.Direction = ParameterDirection.Input;
			_CAM_SMU_ID.Value = CAM_SMU_ID;

			_CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
			_CAM_APP_ID.Direction = ParameterDirection.Input;
			_CAM_APP_ID.Value = CAM_APP_ID;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID : (object)DBNull.Value;

			_conConnection.Open();
			int i = Convert.ToInt32(_cmdCommand.ExecuteScalar());
			_conConnection.Close();
			return i;
		}

        /// <summary>
        /// Looks up a row by ID and writes its columns back into the ref arguments; if no row
        /// matches, every argument keeps the value the caller passed in.
        /// </summary>
        public void Load(ref Int32 ID, ref Int32 CSR_GRP_ID, ref Int32 CAM_SMU_ID, ref Int32 CAM_APP_ID, ref Int32? CRG_COM_ID)
		{
			_conConnection = new SqlConnection();
			_cmdCommand = new SqlCommand();
			_conConnection.ConnectionString = _ConnectionString;
			_cmdCommand.Connection = _conConnection;
			_cmdCommand.CommandType = CommandType.StoredProcedure;
			_cmdCommand.CommandText = "CSR_GRP_EXCLUDED_CTRLS_LOAD";
			
			_ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
			_ID.Direction = ParameterDirection.Input;
			_ID.Value = ID;

			_conConnection.Open();
			// CloseConnection ties the connection's lifetime to the reader, so closing the reader
			// below also closes the connection and the later Close does nothing.
			_dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
			if (_dtrDataReader.HasRows)
			{
				// Only the first row is read; HasRows having been true means this Read returns
				// true.
				_dtrDataReader.Read();
				ID = Convert.ToInt32(_dtrDataReader["ID"]);
				CSR_GRP_ID = Convert.ToInt32(_dtrDataReader["CSR_GRP_ID"]);
				CAM_SMU_ID = Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]);
				CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
				// A database NULL clears the argument, so a row with no CRG_COM_ID sets it to null
				// even if the caller passed 5.
				if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
				{
					CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
				}
				else
				{
					CRG_COM_ID = null;
				}
			}
			_dtrDataReader.Close();
			_conConnection.Close();
		}
        
		/// <summary>
		/// Returns an open reader over every row the procedure selects; because of CloseConnection
		/// the caller must close or dispose it to release the connection.
		/// </summary>
		public SqlDataReader LoadAll()
		{
			try
			{
				_conConnection = new SqlConnection();
				_cmdCommand = new SqlCommand();
				_conConnection.ConnectionString = _ConnectionString;
				_cmdCommand.Connection = _conConnection;
				_cmdCommand.CommandType = CommandType.StoredProcedure;
				_cmdCommand.CommandText = "CSR_GRP_EXCLUDED_CTRLS_LOADALL";
				
				_conConnection.Open();
				_dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
				return _dtrDataReader;
			}
			catch (Exception exc)
			{
				// Cleanup runs only if the connection reached the Open state, so a failure inside
				// Open itself skips the disposal.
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
				// The new Exception copies the message and passes on the original's
				// InnerException, not the original exception object.
				throw new Exception(exc.Message, exc.InnerException);
			}
		}
        
        /// <summary>
        /// Passes ID and all column values to CSR_GRP_EXCLUDED_CTRLS_UPDATE and returns nothing;
        /// the affected-row count from ExecuteNonQuery is discarded.
        /// </summary>
        public void Update(Int32 ID, Int32 CSR_GRP_ID, Int32 CAM_SMU_ID, Int32 CAM_APP_ID, Int32? CRG_COM_ID)
		{
			_conConnection = new SqlConnection();
			_cmdCommand = new SqlCommand();
			_conConnection.ConnectionString = _ConnectionString;
			_cmdCommand.Connection = _conConnection;
			_cmdCommand.CommandType = CommandType.StoredProcedure;
			_cmdCommand.CommandText = "CSR_GRP_EXCLUDED_CTRLS_UPDATE";
			
			_ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
			_ID.Direction = ParameterDirection.Input;
			_ID.Value = ID;

			_CSR_GRP_ID = _cmdCommand.Parameters.Add("@CSR_GRP_ID", SqlDbType.Int);
			_CSR_GRP_ID.Direction = ParameterDirection.Input;
			_CSR_GRP_ID.Value = CSR_GRP_ID;

			_CAM_SMU_ID = _cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
			_CAM_SMU_ID.Direction = ParameterDirection.Input;
			_CAM_SMU_ID.Value = CAM_SMU_ID;

			_CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
			_CAM_APP_ID.Direction = ParameterDirection.Input;
			_CAM_APP_ID.Value = CAM_APP_ID;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID : (object)DBNull.Value;

			_conConnection.Open();
			_cmdCommand.ExecuteNonQuery();
			_conConnection.Close();
		}

	}
}
