/*
 * Runs the CAM_TEMPLATES_MENU_* stored procedures on SQL Server to insert, delete, load one, load
 * all and update rows that hold an ID and three integer keys. Every method builds a fresh
 * SqlConnection and SqlCommand from the connection string field and stores them in the instance
 * fields, replacing whatever an earlier call left there. It then binds Int parameters, opens the
 * connection, executes and closes it. Load copies a single row back through ref arguments. LoadAll
 * hands an open reader to the caller, who then owns the connection until that reader is closed.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace CoreComponents.Modules.DAL_SQL
{
    internal class TEMPLATE_MENU_DAL_SQL
    {
        /// <summary>
        /// These fields are overwritten by each call, so after a call they refer only to that
        /// call's connection, command and reader.
        /// </summary>
        private SqlConnection _conConnection;
        private SqlCommand _cmdCommand;
        private SqlDataReader _dtrDataReader;
        private SqlDataAdapter _dataAdapter;

		/// <summary>
		/// One parameter field per procedure argument; each call rebinds them to parameters of its
		/// own new command.
		/// </summary>
		private SqlParameter _ID;
		private SqlParameter _CAM_TEMPLATE_ID;
		private SqlParameter _CAM_APP_ID;
		private SqlParameter _CAM_SMU_ID;


        // 
        // Insert data into database
        // 
        public Int32 Insert(Int32 ID, Int32 CAM_TEMPLATE_ID, Int32 CAM_APP_ID, Int32 CAM_SMU_ID) 
        {
          _conConnection = new SqlConnection(); 
          _cmdCommand = new SqlCommand(); 

          // The connection string field is set by a field initializer, so it already holds its
          // value when any method runs.
          _conConnection.ConnectionString = _ConnectionString; 

          _cmdCommand.Connection = _conConnection; 
          _cmdCommand.CommandType = CommandType.StoredProcedure; 
          _cmdCommand.CommandText = "CAM_TEMPLATES_MENU_INSERT"; 

          // @ID is marked Output, but the value this method returns comes from ExecuteScalar and
          // this parameter is never read back.
          _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int); 
          _ID.Direction = ParameterDirection.Output; 
          _ID.Value = ID;

          _CAM_TEMPLATE_ID = _cmdCommand.Parameters.Add("@CAM_TEMPLATE_ID", SqlDbType.Int); 
          _CAM_TEMPLATE_ID.Direction = ParameterDirection.Input; 
          _CAM_TEMPLATE_ID.Value = CAM_TEMPLATE_ID;

          _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int); 
          _CAM_APP_ID.Direction = ParameterDirection.Input; 
          _CAM_APP_ID.Value = CAM_APP_ID;

          _CAM_SMU_ID = _cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int); 
          _CAM_SMU_ID.Direction = ParameterDirection.Input; 
          _CAM_SMU_ID.Value = CAM_SMU_ID;

          // Unlike the MySQL class, the connection is opened directly; the finally block closes
          // it when an exception is thrown.
          try
          {
              _conConnection.Open(); 

              // ExecuteScalar yields the first column of the first row the procedure selects. If
              // there is no result set it returns null, which Convert.ToInt32 turns into 0, while
              // a DBNull value makes the conversion throw.
              return Convert.ToInt32(_cmdCommand.ExecuteScalar()); 
          }
          finally
          {
              _conConnection.Close();
          }
        }


        // 
        // Delete data from database
        // 
        public void Delete(Int32 ID) 
        {
          _conConnection = new SqlConnection(); 
          _cmdCommand = new SqlCommand(); 

          _conConnection.ConnectionString = _ConnectionString; 
              
          _cmdCommand.Connection = _conConnection; 
          _cmdCommand.CommandType = CommandType.StoredProcedure; 
          _cmdCommand.CommandText = "CAM_TEMPLATES_MENU_DELETE"; 

          _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int); 
          _ID.Direction = ParameterDirection.Input; 
          _ID.Value = ID;

          try
          {
              _conConnection.Open(); 
          
              // The affected-row count is discarded, so an ID that matches no row completes
              // without error.
              _cmdCommand.ExecuteNonQuery(); 
          }
          finally
          {
              _conConnection.Close();
          }
        }


        // 
        // Load a record from database
        // 
        public void Load(ref Int32 ID, ref Int32 CAM_TEMPLATE_ID, ref Int32 CAM_APP_ID, ref Int32 CAM_SMU_ID) 
        {
          _conConnection = new SqlConnection(); 
          _cmdCommand = new SqlCommand(); 

          _conConnection.ConnectionString = _ConnectionString; 

          _cmdCommand.Connection = _conConnection; 
          _cmdCommand.CommandType = CommandType.StoredProcedure; 
          _cmdCommand.CommandText = "CAM_TEMPLATES_MENU_LOAD"; 

          _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int); 
          _ID.Direction = ParameterDirection.Input; 
          // Only ID is sent; the other ref arguments serve purely as outputs.
          _ID.Value = ID;

          try
          {
              _conConnection.Open(); 
          
              // CloseConnection makes closing the reader also close the connection. The Close in
              // finally still runs if reading throws, and closing an already closed connection
              // does nothing.
              _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection); 

              // With no matching row every ref argument keeps the caller's value; for example,
              // passing ID 7 when no row 7 exists leaves ID at 7 and the other three unchanged.
              if (_dtrDataReader.HasRows) 
              { 
                // Only the first row is read, and a DBNull in any column makes its Convert.ToInt32
                // throw.
                _dtrDataReader.Read(); 
                ID = Convert.ToInt32(_dtrDataReader["ID"]); 
                CAM_TEMPLATE_ID = Convert.ToInt32(_dtrDataReader["CAM_TEMPLATE_ID"]); 
                CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]); 
                CAM_SMU_ID = Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]);
              } 

              _dtrDataReader.Close(); 
          }
          finally
          {
              _conConnection.Close();
          }
        }


        // 
        // Load all data from database
        // 
        public SqlDataReader LoadAll() 
        { 

          try 
          { 

              _conConnection = new SqlConnection(); 
              _cmdCommand = new SqlCommand(); 

              _conConnection.ConnectionString = _ConnectionString; 

              _cmdCommand.Connection = _conConnection; 
              _cmdCommand.CommandType = CommandType.StoredProcedure; 
              _cmdCommand.CommandText = "CAM_TEMPLATES_MENU_LOAD_ALL"; 

              _conConnection.Open(); 

              // The reader is returned still open, and because of CloseConnection the connection
              // is released only when the caller closes or disposes the reader.
              _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection); 
              
              return _dtrDataReader; 
          } 
          catch (Exception e) 
          {
              // On failure the connection is closed and disposed only if it reached the Open
              // state, as when ExecuteReader throws after Open succeeded.
              if (_conConnection.State == System.Data.ConnectionState.Open ) 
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

              // The new plain Exception keeps the original message and the original's
              // InnerException, but not the original exception's type or stack trace.
              throw new Exception(e.Message, e.InnerException); 
          }
        }

        // 
        // Update data into database
        // 
        public void Update(Int32 ID, Int32 CAM_TEMPLATE_ID, Int32 CAM_APP_ID, Int32 CAM_SMU_ID) 
        {
          _conConnection = new SqlConnection(); 
          _cmdCommand = new SqlCommand(); 

          _conConnection.ConnectionString = _ConnectionString; 

          _cmdCommand.Connection = _conConnection; 
          _cmdCommand.CommandType = CommandType.StoredProcedure; 
          _cmdCommand.CommandText = "CAM_TEMPLATES_MENU_UPDATE"; 

          // Unlike in Insert, @ID is an input here and identifies the row to change.
          _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int); 
          _ID.Direction = ParameterDirection.Input; 
          _ID.Value = ID;

          _CAM_TEMPLATE_ID = _cmdCommand.Parameters.Add("@CAM_TEMPLATE_ID", SqlDbType.Int); 
          _CAM_TEMPLATE_ID.Direction = ParameterDirection.Input; 
          _CAM_TEMPLATE_ID.Value = CAM_TEMPLATE_ID;

          _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int); 
          _CAM_APP_ID.Direction = ParameterDirection.Input; 
          _CAM_APP_ID.Value = CAM_APP_ID;

          _CAM_SMU_ID = _cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int); 
          _CAM_SMU_ID.Direction = ParameterDirection.Input; 
          _CAM_SMU_ID.Value = CAM_SMU_ID;

          try
          {
              _conConnection.Open(); 
          
              // The affected-row count is ignored, so an ID with no stored row completes silently.
              _cmdCommand.ExecuteNonQuery();
          }
          finally
          {
              _conConnection.Close();
          }
        }

      /// <summary>
      /// Read from the shared utilities class when the instance is created, before any method can
      /// build a connection from it.
      /// </summary>
      private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.SQLConnectionString;

    }
}
