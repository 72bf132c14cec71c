/*
 * Reads and revokes report grants for a security group on Oracle, through stored procedures in
 * IDPKG_REPORTS_MANAGER. Six loader methods follow one pattern. Each builds a fresh connection and
 * stored-procedure command, binds error-code, error-message and ref-cursor outputs plus its filter
 * inputs by name, executes, and hands back an open reader whose connection closes with it. The
 * loaders come in auth and unauth pairs by procedure name, filtered by company and group, then by
 * application id or by system code. Remove runs a delete procedure with no result set. All methods
 * turn any P_ERROR_MSG text other than "null" into an exception, and they share the instance
 * fields, so each call overwrites the previous call's objects.
 */
using System;
using Oracle.DataAccess.Client;
using System.Data;
using JalvoTro.DAL;

namespace CoreComponents.Securities.DAL
{
    /// <summary>
    /// Stateful data-access object: one instance keeps the latest call's connection, command,
    /// reader and parameter handles in its fields. After a loader returns, the reader it handed out
    /// is the only thing left that closes that call's connection.
    /// </summary>
    public class GROUPS_REPORT_DAL
    {


        #region Variables

        /// <summary>
        /// Replaced by a new connection at the start of every method, so after a call it refers to
        /// that call's connection only.
        /// </summary>
        OracleConnection _conConnection;
        OracleCommand _cmdCommand;
        /// <summary>
        /// Set by each loader to the reader it returns. The caller owns that same object and must
        /// close or dispose it.
        /// </summary>
        OracleDataReader _dtrDataReader;
        OracleDataAdapter _dataAdapter;
        /// <summary>
        /// Evaluated once, when the instance is created, from UtilitiesDAL.OracleConnectionString.
        /// Every connection this instance opens uses that captured value.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.OracleConnectionString;

        /// <summary>
        /// Parameter handles that each method reassigns as it builds its command. A value here
        /// describes only the most recent call's command.
        /// </summary>
        OracleParameter _RefCursor;
        OracleParameter _ERR_MSG;
        OracleParameter _ERR_CODE;
        OracleParameter _APP_ID;
        OracleParameter _SYS_ID;
        OracleParameter _MODIFIED_BY;
        OracleParameter _MODIFICATION_DATE;
        OracleParameter _COM_ID;
        OracleParameter _GROUP_ID;
        OracleParameter _CREATION_DATE;
        OracleParameter _CREATED_BY;
        OracleParameter _PROFILE_NAME;
        OracleParameter _COMPANY_ID;
        OracleParameter _CODE;


        #endregion
        /// <summary>
        /// Returns the rows of P_REF_CURSOR from GET_AUTH_REPORTS_BY_APP for company Com_ID and
        /// group Group_ID. Because the reader is opened with CloseConnection, disposing it is what
        /// releases the connection.
        /// </summary>
        public IDataReader Load_Auth_APP(int Com_ID, int Group_ID)
        {
            try
            {
                string _Error = null;
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_REPORTS_MANAGER.GET_AUTH_REPORTS_BY_APP";

                // Output strings get Size 4000, which sets how many characters of the procedure's
                // error code and message the driver can hand back.
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;

                // The procedure fills this ref-cursor output, and ExecuteReader exposes the result
                // set it points to.
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                // The int arguments are bound as NVarchar2, so Com_ID 7 is sent as the text "7".
                // Remove binds its group id as Int32 instead.
                _COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.NVarchar2);
                _COM_ID.Direction = ParameterDirection.Input;
                _COM_ID.Value = Com_ID;

                _GROUP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.NVarchar2);
                _GROUP_ID.Direction = ParameterDirection.Input;
                _GROUP_ID.Value = Group_ID;

                // The connection is handed to UtilitiesDAL.ProcessConnection before execution;
                // none of these methods calls Open itself.
                UtilitiesDAL.ProcessConnection(_conConnection);
                // Parameters are matched to the procedure by name, so the order of the Add calls
                // above does not have to follow the procedure's parameter order.
                _cmdCommand.BindByName = true;
                // CloseConnection ties the connection's lifetime to the returned reader. When the
                // caller closes the reader, the connection closes too.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // The error message is read only after execution. The test below treats the text
                // "null" as success and any other text as a failure reported by the procedure.
                _Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                if (_Error != null && _Error != "null")
                {
                    // On a reported failure the reader is never returned, so the connection is
                    // closed here. The thrown exception then goes to the catch below, which closes
                    // the connection again and wraps the exception.
                    _conConnection.Close();
                    throw new Exception(_Error);
                }

                return _dtrDataReader;

            }
            catch (Exception ex)
            {
                // Reached both for driver failures and for the procedure-reported error thrown
                // above.
                _conConnection.Close();
                // The caller receives a new exception. Its message is whatever
                // LogLibrary.WriteErrorLog returns for ex, and its inner exception is ex's own
                // InnerException rather than ex.
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Same inputs and flow as Load_Auth_APP, but calls GET_UNAUTH_REPORTS_BY_APP and returns
        /// its cursor rows.
        /// </summary>
        public IDataReader Load_UNAuth_APP(int Com_ID, int Group_ID)
        {
            try
            {
                // Declared but immediately overwritten by the message read after execution. Its
                // initial null plays no part in the check.
                string _Error = null;
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_REPORTS_MANAGER.GET_UNAUTH_REPORTS_BY_APP";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                _COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.NVarchar2);
                _COM_ID.Direction = ParameterDirection.Input;
                _COM_ID.Value = Com_ID;

                _GROUP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.NVarchar2);
                _GROUP_ID.Direction = ParameterDirection.Input;
                _GROUP_ID.Value = Group_ID;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // As in every loader, the command object stays referenced by the instance field,
                // while the reader alone governs when the connection closes.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                _Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                if (_Error != null && _Error != "null")
                {
                    _conConnection.Close();
                    throw new Exception(_Error);
                }

                return _dtrDataReader;

            }
            catch (Exception ex)
            {
                _conConnection.Close();
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Returns rows from GET_UNAUTH_REPORTS_BY_SYS for application APP_ID, company COM_ID and
        /// group Group_ID. The extra application filter is bound as P_CAM_APP_ID.
        /// </summary>
        public IDataReader Load_UNAuth_SYS(int APP_ID, int COM_ID, int Group_ID)
        {
            try
            {
                string _Error = null;
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_REPORTS_MANAGER.GET_UNAUTH_REPORTS_BY_SYS";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                // The inputs here are added in a different order than in the APP loaders. That is
                // harmless only because BindByName is set before execution.
                _APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.NVarchar2);
                _APP_ID.Direction = ParameterDirection.Input;
                _APP_ID.Value = APP_ID;

                _GROUP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.NVarchar2);
                _GROUP_ID.Direction = ParameterDirection.Input;
                _GROUP_ID.Value = Group_ID;

                _COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.NVarchar2);
                _COM_ID.Direction = ParameterDirection.Input;
                _COM_ID.Value = COM_ID;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // The error check below runs after this reader is opened. On failure the reader is
                // dropped and the connection is closed through _conConnection.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                _Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                if (_Error != null && _Error != "null")
                {
                    _conConnection.Close();
                    throw new Exception(_Error);
                }

                return _dtrDataReader;

            }
            catch (Exception ex)
            {
                _conConnection.Close();
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Counterpart of Load_UNAuth_SYS with the same three inputs, calling
        /// GET_AUTH_REPORTS_BY_SYS.
        /// </summary>
        public IDataReader Load_Auth_SYS(int APP_ID, int COM_ID, int Group_ID)
        {
            try
            {
                string _Error = null;
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_REPORTS_MANAGER.GET_AUTH_REPORTS_BY_SYS";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                _APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.NVarchar2);
                _APP_ID.Direction = ParameterDirection.Input;
                _APP_ID.Value = APP_ID;

                _GROUP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.NVarchar2);
                _GROUP_ID.Direction = ParameterDirection.Input;
                _GROUP_ID.Value = Group_ID;

                _COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.NVarchar2);
                _COM_ID.Direction = ParameterDirection.Input;
                _COM_ID.Value = COM_ID;

                // Parameters are all in place before this point. Setting BindByName after the Adds
                // but before execution is enough for name matching to apply.
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                _Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                if (_Error != null && _Error != "null")
                {
                    _conConnection.Close();
                    throw new Exception(_Error);
                }

                return _dtrDataReader;

            }
            catch (Exception ex)
            {
                _conConnection.Close();
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }



        /// <summary>
        /// Filters by a system code string rather than a numeric id. SYS_ID is bound as given to
        /// P_CAM_SYS_CODE, alongside the group and company, and GET_UNAUTH_REPORTS is called.
        /// </summary>
        public IDataReader Load_UNAuth_REP(string SYS_ID, int COM_ID ,int Group_ID)
        {
            try
            {
                string _Error = null;
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_REPORTS_MANAGER.GET_UNAUTH_REPORTS";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                // The string is passed through unchanged; no trimming or validation happens on
                // this side.
                _SYS_ID = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.NVarchar2);
                _SYS_ID.Direction = ParameterDirection.Input;
                _SYS_ID.Value = SYS_ID;

                _GROUP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.NVarchar2);
                _GROUP_ID.Direction = ParameterDirection.Input;
                _GROUP_ID.Value = Group_ID;

                _COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.NVarchar2);
                _COM_ID.Direction = ParameterDirection.Input;
                _COM_ID.Value = COM_ID;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                _Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                if (_Error != null && _Error != "null")
                {
                    _conConnection.Close();
                    throw new Exception(_Error);
                }

                return _dtrDataReader;

            }
            catch (Exception ex)
            {
                _conConnection.Close();
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Counterpart of Load_UNAuth_REP, calling GET_AUTH_REPORTS with the same system code,
        /// company and group inputs.
        /// </summary>
        public IDataReader Load_Auth_REP(string SYS_ID, int COM_ID, int Group_ID)
        {
            try
            {
                string _Error = null;
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_REPORTS_MANAGER.GET_AUTH_REPORTS";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                _SYS_ID = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.NVarchar2);
                _SYS_ID.Direction = ParameterDirection.Input;
                _SYS_ID.Value = SYS_ID;

                _GROUP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.NVarchar2);
                _GROUP_ID.Direction = ParameterDirection.Input;
                _GROUP_ID.Value = Group_ID;

                _COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.NVarchar2);
                _COM_ID.Direction = ParameterDirection.Input;
                _COM_ID.Value = COM_ID;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // Ownership passes to the caller with the returned reader, so this method never
                // closes the connection on its success path.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                _Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                if (_Error != null && _Error != "null")
                {
                    _conConnection.Close();
                    throw new Exception(_Error);
                }

                return _dtrDataReader;

            }
            catch (Exception ex)
            {
                _conConnection.Close();
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }


        /// <summary>
        /// Removes the grant of report CODE from group GRP_ID. It returns nothing, and an error
        /// message from the procedure is thrown as an exception, as in the loaders.
        /// </summary>
        public void Remove(int GRP_ID,string CODE)
        {
            // Both objects are created before the try, so the catch block can still refer to them
            // if anything inside fails.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            try
            {
                // The using blocks dispose the command and the connection when control leaves
                // them, whether normally or by exception. They run before the catch block
                // executes.
                using (_conConnection)
                {

                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        // This call has no ref-cursor output, only the two error outputs and the
                        // two inputs below.
                        _cmdCommand.CommandText = "IDPKG_REPORTS_MANAGER.DEL_CSR_GROUP_REPORTS";


                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        // Unlike the loaders, the group id is bound as Int32 here, so GRP_ID 12 is
                        // sent as a number rather than as text.
                        _GROUP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        _GROUP_ID.Direction = ParameterDirection.Input;
                        _GROUP_ID.Value =GRP_ID;

                        // The report code is bound as given to P_CAM_RPT_CODE.
                        _CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.NVarchar2);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;


                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // ExecuteNonQuery is used because the procedure returns no result set. The
                        // error outputs are populated when this call returns.
                        _cmdCommand.ExecuteNonQuery();
                        string _Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (_Error != null && _Error != "null")
                        {
                            // Thrown inside the using blocks, so the explicit Close below is
                            // skipped. Disposal and then the catch block handle cleanup and
                            // wrapping.
                            throw new Exception(_Error);
                        }
                        // Reached only when the procedure reported "null". The using blocks still
                        // dispose both objects afterwards.
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Runs after the using blocks have already disposed the connection and command. It
                // then wraps the failure the same way the loaders do.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }





    }
}
