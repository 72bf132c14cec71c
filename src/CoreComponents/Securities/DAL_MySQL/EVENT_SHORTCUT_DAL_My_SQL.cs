/*
 * Inserts an event shortcut for a user through a MySQL stored procedure and passes the procedure's
 * error text back to the caller. The single method creates a new connection and command in the
 * shared fields, binds two output error parameters and four inputs, passes the connection to
 * UtilitiesDAL.ProcessConnection and executes. The P_ERROR_MSG text is returned without being
 * examined. Failures during execution are logged through LogLibrary and rethrown.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;
using JalvoTro.DAL;
using OBRITIX.Framework.Common;

namespace CoreComponents.Securities.DAL_MySQL
{
    internal class EVENT_SHORTCUT_DAL_My_SQL
    {
        #region Global Objects
        /// <summary>
        /// Read from UtilitiesDAL.OracleConnectionString when the instance is created and assigned
        /// to each new connection.
        /// </summary>
        string _ConnectionString = UtilitiesDAL.OracleConnectionString;

        MySqlConnection _conConnection;
        MySqlCommand _cmdCommand;

        MySqlParameter _RefCursor;


        MySqlParameter _USERNAME;
        MySqlParameter _CAM_SMU_ID;
        MySqlParameter _CAM_APP_ID;
        MySqlParameter _URL;
        MySqlParameter _ERR_CODE;
        MySqlParameter _ERR_MSG;
        #endregion

        #region Public Methods


        /// <summary>
        /// Returns P_ERROR_MSG converted with ToString, so the caller must decide whether the call
        /// succeeded; a database NULL comes back as an empty string. The two ids are non-nullable
        /// ints, so they are always sent as values and never as NULL.
        /// </summary>
        public  string Insert(String USERNAME, string URL, int CAM_SMU_ID, int CAM_APP_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {

                using (_conConnection)
                {


                    using (_cmdCommand)
                    {


                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_INSERT_CSR_EVENT_SHORTCUTS";



                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE",MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = (USERNAME == null) ? DBNull.Value: (object)USERNAME;
                       
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;

                        // CAM_APP_ID is sent under the procedure parameter name
                        // P_USER_DEFAULT_PAGE_APP_ID.
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_USER_DEFAULT_PAGE_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _URL = _cmdCommand.Parameters.Add("P_SHORTCUT_URL", MySqlDbType.VarChar);
                        _URL.Direction = ParameterDirection.Input;
                        // A null URL is sent as DBNull, the same as a null user name above.
                        _URL.Value = (URL == null)? DBNull.Value : (object)URL;


                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();
                        
                        string OutErrMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                            // The connection is closed before returning, and the using blocks then
                            // dispose both the connection and the command.
                            _conConnection.Close();

                        return OutErrMessage;

                    }
                }
            }
            catch (Exception ex)
            {
                // The rethrown exception carries the text returned by LogLibrary.WriteErrorLog
                // together with ex.InnerException, not ex itself.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
            
        }

        #endregion
    }
}
