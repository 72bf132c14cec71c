/*
 * Wraps three stored procedures for rows keyed by a report code, a menu ID and an application ID:
 * a filtered search returned as a DataSet, an insert and a delete. Each method builds a new
 * connection and command from the connection string captured when the instance was created. It
 * then binds its inputs as typed input parameters, runs the procedure and closes the connection.
 * Delete turns a foreign-key violation into an error-message key instead of throwing, while other
 * database errors reach the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Modules.DAL.DataBase
{
    /// <summary>
    /// Every method reassigns the shared fields below, so after a call they reflect only the most
    /// recent call on this instance.
    /// </summary>
    internal class CONTROL_REPORTS_DAL_SQL
    {
        /// <summary>
        /// Parameter handles kept as fields; each method rebinds the ones it uses to the command it
        /// has just created.
        /// </summary>
        SqlParameter _SYS_SMU_ID, _MOD_SMU_ID, _PAGE_SMU_ID, _CTRL_SMU_ID, _CAM_RMU_ID;
        SqlConnection _conConnection;
        SqlCommand _cmdCommand;
        SqlDataAdapter _dataAdapter;
        SqlParameter _CAM_RPT_CODE, _CAM_SMU_ID, _CAM_APP_ID;
        
        /// <summary>
        /// Evaluated once when the instance is constructed, so a later change to the shared setting
        /// does not reach an existing instance.
        /// </summary>
        private string _ConnectionString= JalvoTro.DAL.UtilitiesDAL.OracleConnectionString;
        public DataSet Search(int ApplicationID, int? SystemMenuID, int? ModuleMenuID, int? PageMenuID, int? ControlMenuID, int? ReportMenuID, string ReportCode)
        {
            DataSet ds = new DataSet();
            //Instantiate connection and command        
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();
            //Define Connection String
            _conConnection.ConnectionString = _ConnectionString;
            //Define connection         
            _cmdCommand.Connection = _conConnection;
            //Define command type
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            //Define stored procedure name
            _cmdCommand.CommandText = "CONTROL_REPORTS_SEARCH";

            //Define Parameters           
            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = ApplicationID;

            _SYS_SMU_ID = _cmdCommand.Parameters.Add("@SYS_SMU_ID", SqlDbType.Int);
            _SYS_SMU_ID.Direction = ParameterDirection.Input;
            // The (object) cast gives both branches of the conditional a common type, since DBNull
            // and int have none otherwise.
            _SYS_SMU_ID.Value = SystemMenuID == null ? (object)DBNull.Value : SystemMenuID.Value;

            _MOD_SMU_ID = _cmdCommand.Parameters.Add("@MOD_SMU_ID", SqlDbType.Int);
            _MOD_SMU_ID.Direction = ParameterDirection.Input;
            _MOD_SMU_ID.Value = ModuleMenuID == null ? (object)DBNull.Value : ModuleMenuID.Value;

            _PAGE_SMU_ID = _cmdCommand.Parameters.Add("@PAGE_SMU_ID", SqlDbType.Int);
            _PAGE_SMU_ID.Direction = ParameterDirection.Input;
            _PAGE_SMU_ID.Value = PageMenuID == null ? (object)DBNull.Value : PageMenuID.Value;

            _CTRL_SMU_ID = _cmdCommand.Parameters.Add("@CTRL_SMU_ID", SqlDbType.Int);
            _CTRL_SMU_ID.Direction = ParameterDirection.Input;
            _CTRL_SMU_ID.Value = ControlMenuID == null ? (object)DBNull.Value : ControlMenuID.Value;

            _CAM_RPT_CODE = _cmdCommand.Parameters.Add("@CAM_RPT_CODE", SqlDbType.VarChar);
            _CAM_RPT_CODE.Direction = ParameterDirection.Input;
            // Unlike the ID filters, an empty string also counts as absent, not only null.
            _CAM_RPT_CODE.Value = string.IsNullOrEmpty(ReportCode) ? (object)DBNull.Value : ReportCode;

            _CAM_RMU_ID = _cmdCommand.Parameters.Add("@CAM_RMU_ID", SqlDbType.Int);
            _CAM_RMU_ID.Direction = ParameterDirection.Input;
            // The nullable itself is boxed here; a non-null int? boxes to a plain int, so the
            // value sent matches the other ID parameters.
            _CAM_RMU_ID.Value = ReportMenuID == null ? (object)DBNull.Value : ReportMenuID;

            //Open connection and execute stored procedure
            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            // Fill adds one table per result set the procedure returns; because the connection was
            // opened explicitly, Fill leaves it open and the Close below ends it.
            _dataAdapter.Fill(ds);
            //Close Connection
            _conConnection.Close();

            return ds;
        }
        /// <summary>
        /// All three values are sent as given, with none of Search's empty-to-DBNull mapping. A
        /// database error propagates, but the finally block still closes the connection.
        /// </summary>
        public void Insert(string CAM_RPT_CODE, int CAM_SMU_ID, int CAM_APP_ID)
        {
            //Instantiate connection and command        
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            //Define Connection String
            _conConnection.ConnectionString = _ConnectionString;
            //Define connection         
            _cmdCommand.Connection = _conConnection;
            //Define command type
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            //Define stored procedure name
            _cmdCommand.CommandText = "CONTROL_REPORTS_INSERT";
            //Define Parameters           
            _CAM_RPT_CODE = _cmdCommand.Parameters.Add("@CAM_RPT_CODE", SqlDbType.VarChar);
            _CAM_RPT_CODE.Direction = ParameterDirection.Input;
            _CAM_RPT_CODE.Value = CAM_RPT_CODE;

            _CAM_SMU_ID = _cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
            _CAM_SMU_ID.Direction = ParameterDirection.Input;
            _CAM_SMU_ID.Value = CAM_SMU_ID;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;
            //Open connection and execute stored procedure
            try
            {
                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
            }
            finally
            {
                //Close Connection
                _conConnection.Close();
            }
        }
        /// <summary>
        /// Returns an empty string on success. When the server rejects the delete with the error
        /// number that UtilitiesDAL names as the foreign-key error, it returns a message key
        /// instead of throwing; any other SqlException is rethrown.
        /// </summary>
        public string Delete(string CAM_RPT_CODE, int CAM_SMU_ID, int CAM_APP_ID)
        {
            string RValue = string.Empty;
            try
            {
                //Instantiate connection and command        
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                //Define Connection String
                _conConnection.ConnectionString = _ConnectionString;
                //Define connection         
                _cmdCommand.Connection = _conConnection;
                //Define command type
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                //Define stored procedure name
                _cmdCommand.CommandText = "CONTROL_REPORTS_DELETE";
                //Define Parameters           
                _CAM_RPT_CODE = _cmdCommand.Parameters.Add("@CAM_RPT_CODE", SqlDbType.VarChar);
                _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                _CAM_SMU_ID = _cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
                _CAM_SMU_ID.Direction = ParameterDirection.Input;
                _CAM_SMU_ID.Value = CAM_SMU_ID;

                _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = CAM_APP_ID;
                //Open connection and execute stored procedure
                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
                //Close Connection
                _conConnection.Close();
            }
            catch (SqlException SQLException)
            {
                if (SQLException.Number == JalvoTro.DAL.UtilitiesDAL.ForeignKeyErrorNumber)
                {
                    // The key is the fixed prefix followed by the enum member name
                    // CAM_FORM_CONTROLS.
                    RValue = "ErrMsgCannotDeleteFromTable" + JalvoTro.DAL.UtilitiesDAL.TableName.CAM_FORM_CONTROLS.ToString();
                }
                else
                    throw SQLException;
            }
            finally
            {
                //Close Connection
                _conConnection.Close();
            }
            return RValue;
        }
        
    }
}
