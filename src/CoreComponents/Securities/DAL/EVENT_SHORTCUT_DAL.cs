/*
 * Adds one event shortcut for a user by calling the Oracle procedure
 * DBPKG_SECURITY_BUSINESS.INSERT_CSR_EVENT_SHORTCUTS. Insert builds a new connection and command
 * in the instance fields, binds the inputs by name and runs the procedure. It returns the
 * P_ERROR_MSG text to the caller instead of throwing on it. Only failures of the call itself are
 * logged and rethrown.
 */
using JalvoTro.DAL;
using OBRITIX.Framework.Common;
using Oracle.DataAccess.Client;
using System;
using System.Data;

namespace CoreComponents.Securities.DAL
{
    class EVENT_SHORTCUT_DAL
    {
        private string _ConnectionString = UtilitiesDAL.OracleConnectionString;

        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        private OracleDataAdapter _dataAdapter;
        private OracleParameter _USERNAME;
        private OracleParameter _CAM_SMU_ID;
        private OracleParameter _CAM_APP_ID;
        private OracleParameter _URL;
        private OracleParameter _ERR_CODE;
        private OracleParameter _ERR_MSG;
        private OracleParameter _CREATION_DATE;
        private OracleParameter _CREATED_BY;

        /// <summary>
        /// The caller has to interpret the returned message. The default page methods treat the
        /// text "null" as success, while this method passes any text back unchanged, including that
        /// one.
        /// </summary>
        public string Insert(string USERNAME, string URL, int CAM_SMU_ID, int CAM_APP_ID)
        {
            _conConnection = new Oracle.DataAccess.Client.OracleConnection();
            _cmdCommand = new Oracle.DataAccess.Client.OracleCommand();

            try
            {
                using (this._conConnection)
                {
                    using (this._cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.INSERT_CSR_EVENT_SHORTCUTS";
                        

                        this._ERR_CODE = this._cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        this._ERR_CODE.Direction = ParameterDirection.Output;
                        // 1000 is the longest text each error output can carry back.
                        this._ERR_CODE.Size = 1000;
                        this._ERR_CODE.Value = null;

                        this._ERR_MSG = this._cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        this._ERR_MSG.Direction = ParameterDirection.Output;
                        this._ERR_MSG.Size = 1000;
                        this._ERR_MSG.Value = null;

                        this._USERNAME = this._cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        this._USERNAME.Direction = ParameterDirection.Input;
                        this._USERNAME.Value = ((USERNAME) == null) ? System.DBNull.Value : (object)(USERNAME);

                        this._CAM_SMU_ID = this._cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        this._CAM_SMU_ID.Direction = ParameterDirection.Input;
                        // The ids are plain ints, so unlike the nullable ids in the default page
                        // methods they always send a number, never NULL.
                        this._CAM_SMU_ID.Value = CAM_SMU_ID;

                        this._CAM_APP_ID = this._cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        this._CAM_APP_ID.Direction = ParameterDirection.Input;
                        this._CAM_APP_ID.Value = CAM_APP_ID;
                       
                        this._URL = this._cmdCommand.Parameters.Add("P_SHORTCUT_URL", OracleDbType.Varchar2);
                        this._URL.Direction = ParameterDirection.Input;
                        this._URL.Value = URL;
                       
                        this._CREATION_DATE = this._cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                        this._CREATION_DATE.Direction = ParameterDirection.Input;
                        // The creation date comes from the application server's local clock
                        // through DateTime.Now, not from the database. The recorded author is the
                        // same user the shortcut belongs to.
                        this._CREATION_DATE.Value = DateTime.Now;

                        this._CREATED_BY = this._cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        this._CREATED_BY.Direction = ParameterDirection.Input;
                        this._CREATED_BY.Value = USERNAME;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // Binding by name lets the procedure's parameter order differ from the
                        // order the parameters were added here.
                        this._cmdCommand.BindByName = true;
                        this._cmdCommand.ExecuteNonQuery();

                        string msg = this._cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        _conConnection.Close();

                        return msg;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Logs through LogLibrary.WriteErrorLog, then throws a new exception. Its message
                // is the logged text and its inner exception is ex.InnerException.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
    }
}
