/*
 * Runs the report-assignment stored procedures for one group. Each of the six loaders builds a new
 * connection and command, adds text output parameters for an error code and message plus its
 * filter values, executes a reader and hands that reader back still open. The APP pair filters by
 * company and group, the SYS pair adds an application id, and the REP pair uses a system code
 * instead. Remove runs a deletion procedure that returns no result set. Readers are opened with
 * CloseConnection, so the caller owns each one and closing it releases the connection. Failures
 * are logged through WriteErrorLog and rethrown as a new Exception.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;

namespace Securities.DAL.DataBase
{
    /// <summary>
    /// Keeps one connection, command and reader in instance fields. Every method replaces the
    /// connection and command with new objects before using them, so these fields only ever
    /// describe the most recent call on this instance.
    /// </summary>
    public class GROUPS_REPORT_DAL_MySQL
    {

        #region variables

        private MySqlConnection _conConnection;
        private MySqlCommand _cmdCommand;
        /// <summary>
        /// Holds the reader from the last loader call. It is the same object the caller receives,
        /// so closing it through either reference also closes the connection.
        /// </summary>
        private MySqlDataReader _dtrDataReader;
        private MySqlDataAdapter _dataAdapter;

        private MySqlParameter _RefCursor;
        private MySqlParameter _ERR_MSG;
        /// <summary>
        /// The error parameters are created again by every method. The message is read back by its
        /// name, P_ERROR_MSG, from the command's collection rather than through this field.
        /// </summary>
        private MySqlParameter _ERR_CODE;

        /// <summary>
        /// Each filter field is overwritten with the parameter object the current method adds, so
        /// it reflects only the latest call.
        /// </summary>
        private MySqlParameter _APP_ID;
        private MySqlParameter _SYS_ID;

        private MySqlParameter _MODIFIED_BY;
        private MySqlParameter _MODIFICATION_DATE;
        private MySqlParameter _COM_ID;
        private MySqlParameter _GROUP_ID;
        private MySqlParameter _CREATION_DATE;
        private MySqlParameter _CREATED_BY;

        private MySqlParameter _PROFILE_NAME;
        private MySqlParameter _COMPANY_ID;

        private MySqlParameter _CODE;

        #endregion variables

        /// <summary>
        /// The initializer runs once, when the instance is constructed. Every method then assigns
        /// this stored string rather than reading the utilities member again.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.MySQLConnectionString;

        
       
        /// <summary>
        /// Returns an open reader over the authorized-by-application reports for one company and
        /// group. The caller must close the returned reader, because that is what closes the
        /// connection opened for this call.
        /// </summary>
        public IDataReader Load_Auth_APP(int Com_ID, int Group_ID)
        {
            try
            {
                // MSGError is set only after execution, from the output parameter.
                string MSGError = null;
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_REPORTS_MANAGER_GET_AUTH_REPORTS_BY_APP";

                // Size 4000 is the most text the driver accepts back for each output parameter.
                // The code parameter is added but this method does not read it.
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;

                _COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.VarChar);
                _COM_ID.Direction = ParameterDirection.Input;
                _COM_ID.Value = Com_ID;

                _GROUP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.VarChar);
                _GROUP_ID.Direction = ParameterDirection.Input;
                _GROUP_ID.Value = Group_ID;

                // ProcessConnection receives the connection before ExecuteReader. The command is
                // bound to this same object, so the reader runs on whatever state
                // ProcessConnection leaves it in.
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                // CloseConnection ties the connection's lifetime to the reader. On success the
                // method does not close the connection; the caller's Close or Dispose of the
                // returned reader ends it.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // With the reader still open, output parameters are not filled yet (they come
                // after the rows), so the value is still null here: an empty text and the literal
                // "null" both count as success.
                MSGError = Convert.ToString(_cmdCommand.Parameters["P_ERROR_MSG"].Value);
                if ((MSGError != "") && (MSGError != "null"))
                {
                    _conConnection.Close();
                    // This throw lands in the method's own catch, so the procedure's message is
                    // logged and re-wrapped there and Close is called on the connection a second
                    // time. For example, a message "X" ends up as the text WriteErrorLog returns
                    // for that exception.
                    throw new Exception(MSGError);
                }
                // The reader is returned positioned before its first row; nothing has been read
                // from it here.
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Covers failures at every step after the connection object is created, including
                // the deliberate throw above.
                _conConnection.Close();
                // The new exception's message is the text WriteErrorLog returns for ex. Its inner
                // exception is ex.InnerException, not ex itself, so callers see the logged text
                // rather than the original exception type.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Carga los reportes NO asignados a grupos para la aplicación input.
        /// </summary>
        public IDataReader Load_UNAuth_APP(int Com_ID, int Group_ID)
        {
            try
            {
                string MSGError = null;
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                // This procedure name is the only difference from Load_Auth_APP; the parameters,
                // the error check and reader ownership are the same.
                _cmdCommand.CommandText = "IDPKG_REPORTS_MANAGER_GET_UNAUTH_REPORTS_BY_APP";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;

                _COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.VarChar);
                _COM_ID.Direction = ParameterDirection.Input;
                _COM_ID.Value = Com_ID;

                _GROUP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.VarChar);
                _GROUP_ID.Direction = ParameterDirection.Input;
                _GROUP_ID.Value = Group_ID;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // A message other than empty or "null" closes the connection and throws into the
                // catch below, exactly as in Load_Auth_APP.
                MSGError = Convert.ToString(_cmdCommand.Parameters["P_ERROR_MSG"].Value);
                if ((MSGError != "") && (MSGError != "null"))
                {
                    _conConnection.Close();
                    throw new Exception(MSGError);
                }
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Carga los reportes NO asignados a grupos para el sistema input.
        /// </summary>
        public IDataReader Load_UNAuth_SYS(int APP_ID, int COM_ID, int Group_ID)
        {
            try
            {
                string MSGError = null;
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                // Adds an application id to the company and group filters of the APP pair.
                // Parameters are added in a different order here, but this code looks up values
                // only by name.
                _cmdCommand.CommandText = "IDPKG_REPORTS_MANAGER_GET_UNAUTH_REPORTS_BY_SYS";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;

                // APP_ID is an int but is bound as VarChar, like the other int filters in the
                // loaders.
                _APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.VarChar);
                _APP_ID.Direction = ParameterDirection.Input;
                _APP_ID.Value = APP_ID;

                _GROUP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.VarChar);
                _GROUP_ID.Direction = ParameterDirection.Input;
                _GROUP_ID.Value = Group_ID;

                _COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.VarChar);
                _COM_ID.Direction = ParameterDirection.Input;
                _COM_ID.Value = COM_ID;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                MSGError = Convert.ToString(_cmdCommand.Parameters["P_ERROR_MSG"].Value);
                if ((MSGError != "") && (MSGError != "null"))
                {
                    _conConnection.Close();
                    throw new Exception(MSGError);
                }
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Carga los reportes asignados al grupo
        /// </summary>
        public IDataReader Load_Auth_SYS(int APP_ID, int COM_ID, int Group_ID)
        {
            try
            {
                string MSGError = null;
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                // This is the authorized counterpart of Load_UNAuth_SYS, built with the same three
                // filters.
                _cmdCommand.CommandText = "IDPKG_REPORTS_MANAGER_GET_AUTH_REPORTS_BY_SYS";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;

                _APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.VarChar);
                _APP_ID.Direction = ParameterDirection.Input;
                _APP_ID.Value = APP_ID;

                _GROUP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.VarChar);
                _GROUP_ID.Direction = ParameterDirection.Input;
                _GROUP_ID.Value = Group_ID;

                _COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.VarChar);
                _COM_ID.Direction = ParameterDirection.Input;
                _COM_ID.Value = COM_ID;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                // As in the other loaders, the connection stays open for the returned reader until
                // the caller closes it.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                MSGError = Convert.ToString(_cmdCommand.Parameters["P_ERROR_MSG"].Value);
                if ((MSGError != "") && (MSGError != "null"))
                {
                    _conConnection.Close();
                    throw new Exception(MSGError);
                }
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Carga los reportes NO asignados a grupos para el sistema input.
        /// </summary>
        public IDataReader Load_UNAuth_REP(string SYS_ID, int COM_ID, int Group_ID)
        {
            try
            {
                string MSGError = null;
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                // Filters by a system code string instead of an application id. SYS_ID is bound
                // unchanged to P_CAM_SYS_CODE.
                _cmdCommand.CommandText = "IDPKG_REPORTS_MANAGER_GET_UNAUTH_REPORTS";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;

                _SYS_ID = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                _SYS_ID.Direction = ParameterDirection.Input;
                _SYS_ID.Value = SYS_ID;

                _GROUP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.VarChar);
                _GROUP_ID.Direction = ParameterDirection.Input;
                _GROUP_ID.Value = Group_ID;

                _COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.VarChar);
                _COM_ID.Direction = ParameterDirection.Input;
                _COM_ID.Value = COM_ID;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                MSGError = Convert.ToString(_cmdCommand.Parameters["P_ERROR_MSG"].Value);
                if ((MSGError != "") && (MSGError != "null"))
                {
                    _conConnection.Close();
                    throw new Exception(MSGError);
                }
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Carga los reportes asignados al grupo
        /// </summary>
        public IDataReader Load_Auth_REP(string SYS_ID, int COM_ID, int Group_ID)
        {
            try
            {
                string MSGError = null;
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                // This is the authorized counterpart of Load_UNAuth_REP, with the same code, group
                // and company filters.
                _cmdCommand.CommandText = "IDPKG_REPORTS_MANAGER_GET_AUTH_REPORTS";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;

                _SYS_ID = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                _SYS_ID.Direction = ParameterDirection.Input;
                _SYS_ID.Value = SYS_ID;

                _GROUP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.VarChar);
                _GROUP_ID.Direction = ParameterDirection.Input;
                _GROUP_ID.Value = Group_ID;

                _COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.VarChar);
                _COM_ID.Direction = ParameterDirection.Input;
                _COM_ID.Value = COM_ID;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // The check runs right after ExecuteReader, before the caller reads any rows.
                MSGError = Convert.ToString(_cmdCommand.Parameters["P_ERROR_MSG"].Value);
                if ((MSGError != "") && (MSGError != "null"))
                {
                    _conConnection.Close();
                    throw new Exception(MSGError);
                }
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Deletes the link between a group and one report code and returns nothing. Only
        /// exceptions raised during execution reach the catch; the output parameters are not read
        /// afterwards.
        /// </summary>
        public void Remove(int GRP_ID, string CODE)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                // The exception leaves both using blocks before the catch runs, so the connection
                // and command are already disposed when the catch body executes.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_REPORTS_MANAGER_DEL_CSR_GROUP_REPORTS";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        // The group id is bound as Int32 here, while the loaders bind group ids as
                        // VarChar.
                        _GROUP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                        _GROUP_ID.Direction = ParameterDirection.Input;
                        _GROUP_ID.Value = GRP_ID;

                        _CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        // ExecuteNonQuery runs the deletion without a result set. The explicit
                        // Close then closes the connection before the using blocks dispose it.
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Close and Dispose run here after the using blocks have already disposed both
                // objects. The exception is then logged and re-wrapped as in the loaders.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        
    }
}
