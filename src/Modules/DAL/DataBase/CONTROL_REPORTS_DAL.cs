/*
 * Calls Oracle stored procedures to search, read, insert and delete control report records keyed
 * by application, menu item, report code and company. Each public method creates a new connection
 * and command in the shared instance fields, adds its parameters, passes the connection to
 * UtilitiesDAL.ProcessConnection and then executes. Search returns a filled DataSet.
 * GetServerControlReports returns an open reader that owns its connection. Insert and Delete read
 * an error-message output parameter from the procedure. Search, Insert and Delete wrap failures in
 * a new exception whose message comes from LogLibrary.WriteErrorLog.
 */
using System;
using System.Data;
using Oracle.DataAccess.Client;
using OBRITIX.Framework.Common;

namespace Modules.DAL.DataBase
{
    /// <summary>
    /// Holds no state between calls beyond the fields below, and each public method overwrites
    /// them. A call on the same instance replaces the connection, command and parameters an earlier
    /// call left there.
    /// </summary>
    internal class CONTROL_REPORTS_DAL
    {
        /// <summary>
        /// Read once when the instance is constructed, so every method on this instance uses the
        /// same connection string.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.OracleConnectionString;
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        private OracleDataAdapter _dataAdapter;
        private OracleParameter _SYS_SMU_ID;
        private OracleParameter _MOD_SMU_ID;
        private OracleParameter _PAGE_SMU_ID;
        private OracleParameter _CTRL_SMU_ID;
        private OracleParameter _CAM_RMU_ID;
        private OracleParameter _CONTROL_ID;
        private OracleParameter _RefCursor;
        private OracleParameter _CAM_RPT_CODE;
        private OracleParameter _CAM_SMU_ID;
        private OracleParameter _CAM_APP_ID;
        /// <summary>
        /// Set only by GetServerControlReports and handed to its caller, who then owns it.
        /// </summary>
        private OracleDataReader _dtrDataReader;
        private OracleParameter _ERR_MSG;
        private OracleParameter _CRG_COM_ID;

        #region PUBLIC METHODS
        /// <summary>
        /// Bring all Control Reports into the dataset
        /// </summary>
        /// <param name="ApplicationID">ApplicationID</param>
        /// <param name="SystemMenuID">SystemMenuID</param>
        /// <param name="ModuleMenuID">ModuleMenuID</param>
        /// <param name="PageMenuID">PageMenuID</param>
        /// <param name="ControlMenuID">ControlMenuID</param>
        /// <param name="ReportMenuID">ReportMenuID</param>
        /// <param name="ReportCode">ReportCode</param>
        /// <param name="COM_ID">company id</param>
        /// <returns>Dataset</returns>
        public DataSet Search(int ApplicationID, int? SystemMenuID, int? ModuleMenuID, int? PageMenuID, int? ControlMenuID, int? ReportMenuID, string ReportCode, int COM_ID)
        {
            // Created outside the try so the method can return it after Fill has added the table
            // read from the ref cursor.
            DataSet dstDataSet = new DataSet();

            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            try
            {

                // The using blocks take the connection and command objects assigned just above.
                // Both are disposed when the return below leaves the blocks, after the explicit
                // Close.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        //dataadapter serves transfer of data between the database and the dataset.
                        _dataAdapter = new OracleDataAdapter();

                        //Sets the connection string for the connection
                        _conConnection.ConnectionString = _ConnectionString;
                        //assign the connection to the command object
                        _cmdCommand.Connection = _conConnection;
                        //tell the command object which command need to execute
                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        //tell the storedprocedure which will execute
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CONTROL_REPORTS_SEARCH";
                        //parameter 
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = ApplicationID;

                        _SYS_SMU_ID = _cmdCommand.Parameters.Add("P_SYS_SMU_ID", OracleDbType.Int32);
                        _SYS_SMU_ID.Direction = ParameterDirection.Input;
                        // A null menu id is sent as database NULL rather than omitted. For
                        // example, SystemMenuID = null binds DBNull, while SystemMenuID = 5 binds
                        // 5.
                        _SYS_SMU_ID.Value = SystemMenuID.HasValue ? SystemMenuID.Value : (object)DBNull.Value;

                        _MOD_SMU_ID = _cmdCommand.Parameters.Add("P_MOD_SMU_ID", OracleDbType.Int32);
                        _MOD_SMU_ID.Direction = ParameterDirection.Input;
                        _MOD_SMU_ID.Value = ModuleMenuID.HasValue ? ModuleMenuID.Value : (object)DBNull.Value;

                        _PAGE_SMU_ID = _cmdCommand.Parameters.Add("P_PAGE_SMU_ID", OracleDbType.Int32);
                        _PAGE_SMU_ID.Direction = ParameterDirection.Input;
                        _PAGE_SMU_ID.Value = PageMenuID.HasValue ? PageMenuID.Value : (object)DBNull.Value;

                        _CTRL_SMU_ID = _cmdCommand.Parameters.Add("P_CTRL_SMU_ID", OracleDbType.Int32);
                        _CTRL_SMU_ID.Direction = ParameterDirection.Input;
                        _CTRL_SMU_ID.Value = ControlMenuID.HasValue ? ControlMenuID.Value : (object)DBNull.Value;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        // Both null and "" become database NULL, so the procedure cannot tell an
                        // empty report code from a missing one.
                        _CAM_RPT_CODE.Value = string.IsNullOrEmpty(ReportCode) ? DBNull.Value : (object)ReportCode;

                        _CAM_RMU_ID = _cmdCommand.Parameters.Add("P_CAM_RMU_ID", OracleDbType.Int32);
                        _CAM_RMU_ID.Direction = ParameterDirection.Input;
                        // The nullable itself is boxed here, which yields the plain int when
                        // HasValue is true, so the bound value matches the other ids.
                        _CAM_RMU_ID.Value = ReportMenuID.HasValue ? ReportMenuID : (object)DBNull.Value;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        // The procedure returns its rows through this REF CURSOR output. Its value
                        // starts as null and is filled by the provider on execution.
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        // Called after every parameter is attached and before Fill, so the
                        // connection is in whatever state that helper leaves it when the adapter
                        // runs.
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        // Binding by name means the order of the Add calls above does not have to
                        // match the procedure's parameter order. Only the names must match.
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Fill reads the REF CURSOR output into a table in dstDataSet. If the
                        // cursor returns no rows, the DataSet still has a table, and that table is
                        // empty.
                        _dataAdapter.Fill(dstDataSet);

                        //Close connection.
                        _conConnection.Close();

                        return dstDataSet;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                // The new exception takes its message from the log writer's return value and
                // carries ex's inner exception, not ex itself, as its inner exception.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Server side control reports
        /// </summary>
        /// <param name="ApplicationID">ApplicationID</param>
        /// <param name="PageMenuID">PageMenuID</param>
        /// <param name="ServerControlID">ServerControlID</param>
        /// <param name="COM_ID">company id</param>
        /// <returns>_dtrDataReader</returns>
        public OracleDataReader GetServerControlReports(int ApplicationID, int PageMenuID, string ServerControlID, int COM_ID)
        {
            // Unlike the other methods, there is no using block here. The connection must stay
            // open after return, because the reader reads from it.
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.GET_SVR_CONTROL_REPORTS";

                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = ApplicationID;

                _PAGE_SMU_ID = _cmdCommand.Parameters.Add("P_PAGE_SMU_ID", OracleDbType.Int32);
                _PAGE_SMU_ID.Direction = ParameterDirection.Input;
                _PAGE_SMU_ID.Value = PageMenuID;

                _CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", OracleDbType.Varchar2);
                _CONTROL_ID.Direction = ParameterDirection.Input;
                _CONTROL_ID.Value = ServerControlID;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                // BindByName is never set in this method, so parameters bind by position. The Add
                // order here (app, page, control, company, cursor) must match the procedure's
                // parameter order.
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                // Called after the parameters are built and just before ExecuteReader.
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                //call function
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Cleanup runs only for a connection that reached the Open state. If the failure
                // happened earlier, the command and connection are left for the garbage collector.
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
                // This rethrow keeps only the message and the inner exception, and nothing is
                // written to the error log here, unlike the other three methods.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Inserts a Control Report
        /// </summary>
        /// <param name="CAM_RPT_CODE">CAM_RPT_CODE</param>
        /// <param name="CAM_SMU_ID">CAM_SMU_ID</param>
        /// <param name="CAM_APP_ID">CAM_APP_ID</param>
        /// <returns>_ERR_MSG</returns>
        public string Insert(string CAM_RPT_CODE, int CAM_SMU_ID, int CAM_APP_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            // Declared outside the try so the value read from the output parameter survives the
            // Close call below.
            string oRetVal = null;

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CONTROL_REPORTS_INSERT";

                        // The output is declared NVarchar2 with room for 200 characters. It is
                        // added first, but with BindByName set below, its position does not
                        // matter.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NVarchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;
                        // Called once all four parameters are attached and before ExecuteNonQuery.
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();

                        // The output value is read as text right after execution. Its name must
                        // match the one used in Add, "P_ERROR_MSG", which differs from the
                        // "P_ERR_MSG" used by Delete.
                        oRetVal = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        _conConnection.Close();

                        // Any message other than null or the text "null" is treated as a procedure
                        // error. The exception thrown here is caught below, logged, and rethrown.
                        if (oRetVal != null && oRetVal != "null")
                        {
                            throw new Exception(oRetVal.ToString());
                        }

                        // Reached only when the check above passed, so the caller receives null or
                        // "null" on success.
                        return oRetVal;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The command is disposed here as well as by its using block, so a failure inside
                // the block releases it twice.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Deletes a Control Report
        /// </summary>
        /// <param name="CAM_RPT_CODE">CAM_RPT_CODE</param>
        /// <param name="CAM_SMU_ID">CAM_SMU_ID</param>
        /// <param name="CAM_APP_ID">CAM_APP_ID</param>
        /// <returns>_ERR_MSG</returns>
        public string Delete(string CAM_RPT_CODE, int CAM_SMU_ID, int CAM_APP_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CONTROL_REPORTS_DELETE";

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        // This output uses the Char type and the name "P_ERR_MSG", both unlike
                        // Insert's error parameter. The name must match the DELETE procedure's own
                        // parameter.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Char);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // With BindByName true, the error output can come last in the Add order
                        // without misbinding.
                        _cmdCommand.ExecuteNonQuery();

                        // Unlike Insert, this method does not throw on a non-empty message. The
                        // caller must inspect the returned text to detect a procedure-reported
                        // failure.
                        string oRetVal = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        _conConnection.Close();

                        return oRetVal;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Same wrapping as the other methods: the message comes from the error log writer,
                // and ex's inner exception becomes the new inner exception.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        #endregion
    }
}
