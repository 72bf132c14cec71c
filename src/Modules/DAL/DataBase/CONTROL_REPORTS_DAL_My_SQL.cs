/*
 * Runs four MySQL stored procedures: a filtered search, a lookup by page and control, an insert
 * and a delete keyed by report code, menu id and application id. Each public method creates a new
 * connection and command, stores them in instance fields, binds input parameters by name, calls
 * the shared ProcessConnection helper and then executes. Search returns a filled DataSet,
 * GetServerControlReports returns an open reader tied to its connection, and Insert and Delete
 * return the procedure's error output text. Because every call overwrites the same connection,
 * command and parameter fields, one instance holds only the objects of its latest call.
 */
using MySql.Data.MySqlClient;
using System;
using System.Data;

namespace Modules.DAL.DataBase
{
    #region Class :Control_Reports_DAL_My_SQL
    /// <summary>
    /// Holds no state between calls beyond the fields reassigned at the start of each method and
    /// the connection string read when an instance is created.
    /// </summary>
    class CONTROL_REPORTS_DAL_My_SQL
    {
        /// <summary>
        /// Only ApplicationID and COM_ID are always sent as values; every nullable id and the
        /// report code become SQL NULL when absent. The meaning of a NULL filter is left to the
        /// procedure.
        /// </summary>
        public DataSet Search(int ApplicationID, Nullable<Int32> SystemMenuID, Nullable<Int32> ModuleMenuID,
                                Nullable<Int32> PageMenuID, Nullable<Int32> ControlMenuID, Nullable<Int32> ReportMenuID,
                                String ReportCode, int COM_ID)
        {
            DataSet dstScreens = new DataSet();

            // Connection and command are created before the try so the catch block can close the
            // connection even when setup inside the using blocks fails.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _dataAdapter = new MySqlDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CONTROL_REPORTS_SEARCH";

                        //Input Parameters

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = ApplicationID;

                        _SYS_SMU_ID = _cmdCommand.Parameters.Add("P_SYS_SMU_ID", MySqlDbType.Int32);
                        _SYS_SMU_ID.Direction = ParameterDirection.Input;
                        // A null id is sent as DBNull.Value so the procedure receives SQL NULL.
                        // For example, SystemMenuID null and ModuleMenuID 5 give P_SYS_SMU_ID NULL
                        // and P_MOD_SMU_ID 5.
                        if (SystemMenuID != null)
                            _SYS_SMU_ID.Value = SystemMenuID;
                        else
                            _SYS_SMU_ID.Value = DBNull.Value;

                        _MOD_SMU_ID = _cmdCommand.Parameters.Add("P_MOD_SMU_ID", MySqlDbType.Int32);
                        _MOD_SMU_ID.Direction = ParameterDirection.Input;
                        if (ModuleMenuID != null)
                            _MOD_SMU_ID.Value = ModuleMenuID;
                        else
                            _MOD_SMU_ID.Value = DBNull.Value;

                        _PAGE_SMU_ID = _cmdCommand.Parameters.Add("P_PAGE_SMU_ID", MySqlDbType.Int32);
                        _PAGE_SMU_ID.Direction = ParameterDirection.Input;
                        if (PageMenuID != null)
                            _PAGE_SMU_ID.Value = PageMenuID;
                        else
                            _PAGE_SMU_ID.Value = DBNull.Value;

                        _CTRL_SMU_ID = _cmdCommand.Parameters.Add("P_CTRL_SMU_ID", MySqlDbType.Int32);
                        _CTRL_SMU_ID.Direction = ParameterDirection.Input;
                        if (ControlMenuID != null)
                            _CTRL_SMU_ID.Value = ControlMenuID;
                        else
                            _CTRL_SMU_ID.Value = DBNull.Value;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        // The cast to object lets both branches of the conditional share one type.
                        // Both a null and an empty ReportCode are sent as NULL.
                        _CAM_RPT_CODE.Value = string.IsNullOrEmpty(ReportCode) ? DBNull.Value : (object)ReportCode;

                        _CAM_RMU_ID = _cmdCommand.Parameters.Add("P_CAM_RMU_ID", MySqlDbType.Int32);
                        _CAM_RMU_ID.Direction = ParameterDirection.Input;
                        if (ReportMenuID != null)
                            _CAM_RMU_ID.Value = ReportMenuID;
                        else
                            _CAM_RMU_ID.Value = DBNull.Value;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        //Process Connection
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Fill adds the result sets of the procedure to dstScreens as tables.
                        _dataAdapter.Fill(dstScreens);
                        // The connection is closed before returning; the using blocks then dispose
                        // it and the command.
                        _conConnection.Close();

                        return dstScreens;
                    }
                }
            }
            catch (Exception ex)
            {
                // The new exception takes its message from the log writer's return value and
                // carries ex's own inner exception, not ex.
                _conConnection.Close();
                //Write error log to text file
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// The returned reader is opened with CommandBehavior.CloseConnection, so the caller must
        /// close or dispose it to release the connection. Connection and command are not in using
        /// blocks, because disposing them here would invalidate the reader.
        /// </summary>
        public MySqlDataReader GetServerControlReports(int ApplicationID, int PageMenuID, String ServerControlID, int COM_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_GET_SVR_CONTROL_REPORTS";

                //Input Parameters

                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = ApplicationID;

                _PAGE_SMU_ID = _cmdCommand.Parameters.Add("P_PAGE_SMU_ID", MySqlDbType.Int32);
                _PAGE_SMU_ID.Direction = ParameterDirection.Input;
                _PAGE_SMU_ID.Value = PageMenuID;

                _CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", MySqlDbType.VarChar);
                _CONTROL_ID.Direction = ParameterDirection.Input;
                _CONTROL_ID.Value = ServerControlID;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                //Process Connection
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                // The reader is kept in _dtrDataReader as well as returned.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Cleanup runs only for an open connection. The reader field may still hold a
                // reader from an earlier call on this instance, since it is not reset at the start
                // of this method.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }
                if (_dtrDataReader != null)
                { _dtrDataReader.Close(); _dtrDataReader.Dispose(); }

                // Unlike the other methods, this catch does not call the error log; it rethrows
                // with the original message and ex's inner exception.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Succeeds only when the procedure's error output is NULL or the text "null". Any other
        /// output text is raised as an exception, which the catch block logs and rethrows.
        /// </summary>
        public string Insert(String CAM_RPT_CODE, int CAM_SMU_ID, int CAM_APP_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            string _ERROR_MSG = null;
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CONTROL_REPORTS_INSERT";

                        // The output parameter needs a Size for a VarChar value to come back; 200
                        // characters is the longest message that can be returned.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        //Process Connection
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();
                        // The output parameter is read after ExecuteNonQuery and before Close;
                        // a database null is read as a null reference, any other value as text.
                        _ERROR_MSG = Convert.IsDBNull(_cmdCommand.Parameters["P_ERROR_MSG"].Value) ? null : _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        _conConnection.Close();
                        // An error text such as "Duplicate code" is thrown, then caught below,
                        // logged and rethrown. A NULL output or the literal "null" falls through
                        // to the return.
                        if ((_ERROR_MSG != null) && (_ERROR_MSG != "null"))
                            throw new Exception(_ERROR_MSG.ToString());
                        // Reached only with null or "null", so callers receive one of those two
                        // values on success.
                        return _ERROR_MSG;
                    }
                }
            }
            catch (Exception ex)
            {
                // Also runs for the exception thrown from the error output above, so that message
                // reaches the log writer.
                _conConnection.Close();
                _cmdCommand.Dispose();
                //Write error log to text file
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Unlike Insert, returns the procedure's error text to the caller instead of throwing on
        /// it.
        /// </summary>
        public string Delete(string CAM_RPT_CODE, int CAM_SMU_ID, int CAM_APP_ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CONTROL_REPORTS_DELETE";

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        // This procedure's output is named P_ERR_MSG, while Insert reads
                        // P_ERROR_MSG; each name has to match its own procedure.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        //Process Connection
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();
                        // No DBNull check here: a NULL output becomes an empty string through
                        // DBNull.ToString, so callers see an empty string rather than null.
                        string _Err_Msg = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        _conConnection.Close();

                        return _Err_Msg;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from reading the output, is logged and rethrown
                // with ex's inner exception.
                _conConnection.Close();
                _cmdCommand.Dispose();
                //Write error log to text file
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }


        #region Private Member Variables

        #region MySql Parameters

        /// <summary>
        /// Parameter fields are reassigned by every method that binds them and keep the last
        /// command's parameters between calls.
        /// </summary>
        MySqlParameter _SYS_SMU_ID;
        MySqlParameter _MOD_SMU_ID;
        MySqlParameter _PAGE_SMU_ID;
        MySqlParameter _CTRL_SMU_ID;
        MySqlParameter _CAM_RMU_ID;
        MySqlParameter _CONTROL_ID;
        /// <summary>
        /// Set only by GetServerControlReports and never cleared afterwards.
        /// </summary>
        MySqlDataReader _dtrDataReader;
        MySqlParameter _CRG_COM_ID;
        private MySqlConnection _conConnection;
        private MySqlCommand _cmdCommand;
        MySqlDataAdapter _dataAdapter;

        MySqlParameter _CAM_RPT_CODE;
        MySqlParameter _CAM_SMU_ID;
        MySqlParameter _CAM_APP_ID;

        MySqlParameter _ERR_MSG;

        /// <summary>
        /// Read once per instance at construction, so an instance keeps the connection string that
        /// was current when it was created.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.MySQLConnectionString;

        #endregion

        #endregion
    }
    #endregion
}
