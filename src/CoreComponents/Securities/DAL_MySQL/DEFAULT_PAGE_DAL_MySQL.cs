/*
 * Updates and deletes a user's default page record in MySQL through two stored procedures, one
 * procedure per method. Each method builds a fresh connection and command into the shared fields.
 * It binds the two output error parameters and then the inputs, passes the connection to
 * UtilitiesDAL.ProcessConnection, and runs the procedure with ExecuteNonQuery. Any P_ERROR_MSG
 * text other than the literal "null" is raised as an exception, which the catch block logs through
 * LogLibrary and rethrows.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;
using JalvoTro.DAL;
using OBRITIX.Framework.Common;

namespace CoreComponents.Securities.DAL_MySQL
{
    internal class DEFAULT_PAGE_DAL_MySQL
    {
        #region Global Objects
        /// <summary>
        /// Read from UtilitiesDAL.OracleConnectionString when the instance is created, then copied
        /// onto each new MySqlConnection.
        /// </summary>
        string _ConnectionString = UtilitiesDAL.OracleConnectionString;

        /// <summary>
        /// Each public method overwrites these, so an instance holds only the connection and
        /// command of its latest call, and one instance should not run two calls at once.
        /// </summary>
        MySqlConnection _conConnection;
        MySqlCommand _cmdCommand;

        /// <summary>
        /// Every call reassigns these parameter fields; after execution, results are read back by
        /// name through _cmdCommand.Parameters rather than through the fields.
        /// </summary>
        MySqlParameter _USERNAME;
        MySqlParameter _USER_DEFAULT_PAGE_SMU_ID;
        MySqlParameter _USER_DEFAULT_PAGE_APP_ID;
        MySqlParameter _ERR_CODE;
        MySqlParameter _ERR_MSG;
        MySqlDataAdapter _dataAdapter;
        MySqlParameter _RefCursor;
        #endregion

        #region Public Methods

        /// <summary>
        /// Null arguments are sent as DBNull, so the procedure receives SQL NULL for a missing user
        /// name or id rather than zero or an empty string.
        /// </summary>
        public void Update(string USERNAME, int? USER_DEFAULT_PAGE_SMU_ID, int? USER_DEFAULT_PAGE_APP_ID)
        {

            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {

                // The using blocks dispose the connection and command when the try body ends,
                // whether it finishes normally or throws.
                using (_conConnection)
                {


                    using (_cmdCommand)
                    {


                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_UPDATE_DEFAULT_PAGES";



                        // Both error outputs start as null; after execution only P_ERROR_MSG is
                        // read, and P_ERROR_CODE is never inspected.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = (USERNAME == null) ? DBNull.Value : (object)USERNAME;

                        _USER_DEFAULT_PAGE_SMU_ID = _cmdCommand.Parameters.Add("P_USER_DEFAULT_PAGE_SMU_ID", MySqlDbType.Int32);
                        _USER_DEFAULT_PAGE_SMU_ID.Direction = ParameterDirection.Input;
                        // HasValue chooses between the boxed id and DBNull: an argument of 12
                        // sends 12, and null sends NULL.
                        _USER_DEFAULT_PAGE_SMU_ID.Value = (USER_DEFAULT_PAGE_SMU_ID.HasValue) ? (object)USER_DEFAULT_PAGE_SMU_ID : DBNull.Value;

                        // This id is bound as MySqlDbType.Int16, a narrower type than the Int32
                        // used for the SMU id.
                        _USER_DEFAULT_PAGE_APP_ID = _cmdCommand.Parameters.Add("P_USER_DEFAULT_PAGE_APP_ID", MySqlDbType.Int16);
                        _USER_DEFAULT_PAGE_APP_ID.Direction = ParameterDirection.Input;
                        _USER_DEFAULT_PAGE_APP_ID.Value = (USER_DEFAULT_PAGE_APP_ID.HasValue) ? (object)USER_DEFAULT_PAGE_APP_ID : DBNull.Value;



                        // The code never calls Open itself; the connection is handed to
                        // UtilitiesDAL.ProcessConnection just before the procedure runs.
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();

                        // The procedure reports failure through this text, and only the literal
                        // "null" counts as success. Any other text is thrown, including the empty
                        // string that ToString gives for a database NULL.
                        string OutErrMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (OutErrMessage != null && OutErrMessage != "null")
                            throw new Exception(OutErrMessage.ToString());

                        _conConnection.Close();
                    }
                }


            }
            catch (Exception ex)
            {
                // The new message is the string LogLibrary.WriteErrorLog returns for ex, and only
                // ex.InnerException is attached, not ex itself. Errors thrown from P_ERROR_MSG
                // above also pass through here.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        /// <summary>
        /// Follows the same flow as Update with P_USERNAME as its only input; a null user name is
        /// sent as DBNull.
        /// </summary>
        public void Delete(string USERNAME)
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
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_DELETE_DEFAULT_PAGES";



                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = (USERNAME == null) ? DBNull.Value : (object)USERNAME;


                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();

                        string OutErrMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (OutErrMessage != null && OutErrMessage != "null")
                            throw new Exception(OutErrMessage.ToString());

                        _conConnection.Close();
                    }
                }



            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        #endregion
    }
}
