/*
 * Runs the CAM_TEMPLATE_REPORTS_* stored procedures on SQL Server to insert, delete, load one,
 * load all and update rows holding an ID, a template id and a report code string. Each method
 * builds a new SqlConnection and SqlCommand from the connection string field and keeps them in the
 * instance fields. It then binds typed parameters, with the report code as VarChar and the others
 * as Int, and opens, executes and closes. Load writes one row back through ref arguments. LoadAll
 * returns an open reader whose closing also closes its connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace CoreComponents.Modules.DAL_SQL
{
    internal class TEMPLATE_REPORTS_DAL_SQL
    {
        private SqlConnection _conConnection;
        private SqlCommand _cmdCommand;
        private SqlDataReader _dtrDataReader;
        private SqlDataAdapter _dataAdapter;

		private SqlParameter _ID;
		private SqlParameter _CAM_TEMPLATE_ID;
		private SqlParameter _CAM_RPT_CODE;

        /// <summary>
        /// Initialized with the instance, so every method can use it to build its connection.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.SQLConnectionString;

        // 
        // Insert data into database
        // 
        public Int32 Insert(Int32 ID, Int32 CAM_TEMPLATE_ID, String CAM_RPT_CODE) 
        {
          _conConnection = new SqlConnection(); 
          _cmdCommand = new SqlCommand(); 

          _conConnection.ConnectionString = _ConnectionString; 

          _cmdCommand.Connection = _conConnection; 
          _cmdCommand.CommandType = CommandType.StoredProcedure; 
          _cmdCommand.CommandText = "CAM_TEMPLATE_REPORTS_INSERT"; 

          _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int); 
          // @ID is marked Output, but Insert's result comes from ExecuteScalar and this parameter
          // is never read back.
          _ID.Direction = ParameterDirection.Output; 
          _ID.Value = ID;

          _CAM_TEMPLATE_ID = _cmdCommand.Parameters.Add("@CAM_TEMPLATE_ID", SqlDbType.Int); 
          _CAM_TEMPLATE_ID.Direction = ParameterDirection.Input; 
          _CAM_TEMPLATE_ID.Value = CAM_TEMPLATE_ID;

          // No size is set, so SqlClient infers it from the string value. A null CAM_RPT_CODE
          // leaves Value null, which SqlClient treats as a parameter not supplied rather than as
          // SQL NULL.
          _CAM_RPT_CODE = _cmdCommand.Parameters.Add("@CAM_RPT_CODE", SqlDbType.VarChar); 
          _CAM_RPT_CODE.Direction = ParameterDirection.Input; 
          _CAM_RPT_CODE.Value = CAM_RPT_CODE;

          try
          {
              _conConnection.Open(); 

              // If the procedure selects nothing, ExecuteScalar returns null and the result is 0;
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
          _cmdCommand.CommandText = "CAM_TEMPLATE_REPORTS_DELETE"; 

          _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int); 
          _ID.Direction = ParameterDirection.Input; 
          _ID.Value = ID;

          try
          {
              _conConnection.Open(); 
          
              // The row count is discarded, so deleting a missing ID raises nothing.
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
        public void Load(ref Int32 ID, ref Int32 CAM_TEMPLATE_ID, ref String CAM_RPT_CODE) 
        {
          _conConnection = new SqlConnection(); 
          _cmdCommand = new SqlCommand(); 

          _conConnection.ConnectionString = _ConnectionString; 

          _cmdCommand.Connection = _conConnection; 
          _cmdCommand.CommandType = CommandType.StoredProcedure; 
          _cmdCommand.CommandText = "CAM_TEMPLATE_REPORTS_LOAD"; 

          _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int); 
          _ID.Direction = ParameterDirection.Input; 
          _ID.Value = ID;

          try
          {
              _conConnection.Open(); 
          
              // CloseConnection ties the connection's lifetime to the reader, so the reader Close
              // below also closes the connection.
              _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection); 

              // Without a row the three ref arguments keep the values the caller passed in.
              if (_dtrDataReader.HasRows) 
              { 
                _dtrDataReader.Read(); 
                ID = Convert.ToInt32(_dtrDataReader["ID"]); 
                CAM_TEMPLATE_ID = Convert.ToInt32(_dtrDataReader["CAM_TEMPLATE_ID"]); 
                // Convert.ToString maps a DBNull report code to an empty string, whereas a DBNull
                // in either integer column makes Convert.ToInt32 throw.
                CAM_RPT_CODE = Convert.ToString(_dtrDataReader["CAM_RPT_CODE"]);
              } 

              _dtrDataReader.Close(); 
              _dtrDataReader.Dispose();
          }
          finally
          {
              _conConnection.Close();
          }
          // Reached only when nothing above threw; after an exception the finally block closes the
          // connection, but this disposal is skipped.
          _conConnection.Dispose();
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
              _cmdCommand.CommandText = "CAM_TEMPLATE_REPORTS_LOAD_ALL"; 

              _conConnection.Open(); 

              // The reader is returned open, and the caller must close it to release the
              // connection.
              _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection); 
              
              return _dtrDataReader; 
          } 
          catch (Exception e) 
          {

              // Cleanup on failure closes and disposes the connection and command only when the
              // connection got as far as Open.
              if (_conConnection.State == System.Data.ConnectionState.Open) 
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

              // The new Exception carries the message and the original's InnerException, not the
              // original type or stack trace.
              throw new Exception(e.Message, e.InnerException); 
          }
        }

        // 
        // Update data into database
        // 
        public void Update(Int32 ID, Int32 CAM_TEMPLATE_ID, String CAM_RPT_CODE) 
        {
          _conConnection = new SqlConnection(); 
          _cmdCommand = new SqlCommand(); 

          _conConnection.ConnectionString = _ConnectionString; 

          _cmdCommand.Connection = _conConnection; 
          _cmdCommand.CommandType = CommandType.StoredProcedure; 
          _cmdCommand.CommandText = "CAM_TEMPLATE_REPORTS_UPDATE"; 

          // @ID is an input here and selects the row to change. The report code below is bound as
          // in Insert, so a null string is sent as not supplied.
          _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int); 
          _ID.Direction = ParameterDirection.Input; 
          _ID.Value = ID;

          _CAM_TEMPLATE_ID = _cmdCommand.Parameters.Add("@CAM_TEMPLATE_ID", SqlDbType.Int); 
          _CAM_TEMPLATE_ID.Direction = ParameterDirection.Input; 
          _CAM_TEMPLATE_ID.Value = CAM_TEMPLATE_ID;

          _CAM_RPT_CODE = _cmdCommand.Parameters.Add("@CAM_RPT_CODE", SqlDbType.VarChar); 
          _CAM_RPT_CODE.Direction = ParameterDirection.Input; 
          _CAM_RPT_CODE.Value = CAM_RPT_CODE;

          try
          {
              _conConnection.Open(); 
          
              // Affected rows are not checked, so an ID with no stored row gives no error.
              _cmdCommand.ExecuteNonQuery();
          }
          finally
          {
              _conConnection.Close();
          }
        }

    }
}
