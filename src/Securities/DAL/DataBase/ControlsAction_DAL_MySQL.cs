/*
 * Wraps a set of MySQL stored procedures that read and change control actions and domain security
 * for a control within a group. Every public method follows the same path. It builds a fresh
 * connection and command, binds typed input parameters plus two output parameters, P_ERROR_CODE
 * and P_ERROR_MSG, runs the procedure, then reads P_ERROR_MSG back. Deletes and inserts use
 * ExecuteNonQuery, while the Get methods fill a DataSet through a MySqlDataAdapter. Any failure,
 * including a message reported by the procedure, is rethrown as a new Exception whose message is
 * whatever LogLibrary.WriteErrorLog returns. The connection, command, adapter and parameter fields
 * are shared per instance and reassigned by each call.
 */
using JalvoTro.DAL;
using OBRITIX.Framework.Common;
using MySql.Data.MySqlClient;
using System;
using System.Data;

namespace Securities.DAL.DataBase
{
    /// <summary>
    /// Each public method opens and releases its own connection, so callers can invoke them in any
    /// order. The fields below only hold the objects of the most recent call.
    /// </summary>
    public class ControlsAction_DAL_MySQL
    {
        /// <summary>
        /// Read once, when the instance is created, from UtilitiesDAL. Each method copies it onto
        /// its new connection before handing that connection to UtilitiesDAL.ProcessConnection.
        /// </summary>
        string _ConnectionString = UtilitiesDAL.MySQLConnectionString;
        /// <summary>
        /// Output parameter every procedure fills in. Its text after execution decides whether the
        /// call returns normally or throws.
        /// </summary>
        private MySqlParameter _ERR_MSG;
        /// <summary>
        /// Output parameter bound on every call but never read back; only P_ERROR_MSG drives
        /// success or failure.
        /// </summary>
        private MySqlParameter _ERR_CODE;
        private MySqlParameter _CAM_SMU_ID;
        /// <summary>
        /// Replaced at the start of every method, and disposed by that method's using block. A
        /// reference kept from an earlier call points at a disposed connection.
        /// </summary>
        private MySqlConnection _conConnection;
        /// <summary>
        /// Like the connection, a new command is created per call. Parameters are added to that
        /// fresh command, so no parameter carries over between calls.
        /// </summary>
        private MySqlCommand _cmdCommand;
        private MySqlDataReader _dtrDataReader;
        /// <summary>
        /// Only the Get methods create and use this, as the command's SelectCommand.
        /// </summary>
        private MySqlDataAdapter _dataAdapter;
        private MySqlParameter _RefCursor;
        private MySqlParameter _CREATED_BY;
        private MySqlParameter _CREATION_DATE;
        private MySqlParameter _MODIFIED_BY;
        private MySqlParameter _MODIFICATION_DATE;
        private MySqlParameter _ID;
        private MySqlParameter _CAM_FRM_CODE;
        private MySqlParameter _CSR_GRP_ID;
        private MySqlParameter _CSR_CONTROL_ID;
        private MySqlParameter _CAM_DOM_ID;
        private MySqlParameter _CAM_APP_ID;
        private MySqlParameter _NOT_ALLOWED_VALUE;
        private MySqlParameter _CRG_COM_ID;
        private MySqlParameter _ACTION_TYPE;

        /// <summary>
        /// Runs IDPKG_SCAN_CONTROLS_DEL_CONTROLS_DOMAINS for one control, group and CRG_COM_ID. On
        /// success it returns the procedure's P_ERROR_MSG text, which can only be the literal
        /// string "null", because any other text throws.
        /// </summary>
        public string DeleteControlAction(int CRG_COM_ID,int ControlID, int CSR_GRP_ID, string CREATED_BY, DateTime CREATION_DATE)
        {
            // The objects are created outside the try so the catch block can still reach them.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            var errMsg = "";
            try
            {
                // The using blocks dispose the connection and command when control leaves them,
                // whether by return or by exception, before the catch runs.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS_DEL_CONTROLS_DOMAINS";

                        // The parameter names must match the names the procedure declares. This
                        // procedure uses P_CSR_CONTROL_ID and P_GROUP_ID, while the control-action
                        // insert and update use P_CONTROL_ID and P_CSR_GRP_ID.
                        _CSR_CONTROL_ID = _cmdCommand.Parameters.Add("P_CSR_CONTROL_ID", MySqlDbType.Int32);
                        _CSR_CONTROL_ID.Direction = ParameterDirection.Input; _CSR_CONTROL_ID.Value = ControlID;

                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_GROUP_ID", MySqlDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input; _CSR_GRP_ID.Value = CSR_GRP_ID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input; _CRG_COM_ID.Value = CRG_COM_ID;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarString);
                        _CREATED_BY.Direction = ParameterDirection.Input; _CREATED_BY.Value = CREATED_BY;

                        // Sent as MySqlDbType.Date, not DateTime.
                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySqlDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input; _CREATION_DATE.Value = CREATION_DATE;

                        // Output parameters need Size set so the provider reserves room for the
                        // returned text; 200 here matches most other methods.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarString);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarString);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;


                        // Called only after the connection string is set, so it sees a fully
                        // configured connection.
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // Output parameter values are only populated after execution, so
                        // P_ERROR_MSG must not be read before this line.
                        _cmdCommand.ExecuteNonQuery();
                        // The output value is turned into text with ToString. The check below
                        // treats only the exact text "null" as success; for example, "Control not
                        // found" leads to an Exception carrying that text.
                        errMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (errMsg != null && errMsg != "null")
                        {
                            // Thrown inside the try, so the catch below wraps this message as
                            // well, passing it through LogLibrary.WriteErrorLog like a provider
                            // error.
                            throw new Exception(errMsg.ToString());
                        }
                        // Runs only on the success path. The using block disposes the connection
                        // again on exit.
                        _conConnection.Close();
                        return errMsg;
                    }
                }
            }
            catch (Exception ex)
            {
                // By now the using blocks have already disposed both objects, because the
                // exception left them before reaching this catch.
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The new exception chains ex.InnerException, not ex itself. A provider exception
                // without an inner exception therefore arrives with no inner exception attached.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Runs IDPKG_SCAN_CONTROLS_DEL_CSR_DOMAINS_SECURITY for one control, group, domain and a
        /// single not-allowed value. Its success and failure handling match DeleteControlAction, so
        /// a normal return yields "null".
        /// </summary>
        public string DeleteDomainSecurity(int CAM_DOM_ID,int ControlID, int CSR_GRP_ID, int NOT_ALLOWED_VALUE)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            var errMsg = "";
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS_DEL_CSR_DOMAINS_SECURITY";

                        _CSR_CONTROL_ID = _cmdCommand.Parameters.Add("P_CSR_CONTROL_ID", MySqlDbType.Int32);
                        _CSR_CONTROL_ID.Direction = ParameterDirection.Input; _CSR_CONTROL_ID.Value = ControlID;

                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_GROUP_ID", MySqlDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input; _CSR_GRP_ID.Value = CSR_GRP_ID;

                        _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", MySqlDbType.Int32);
                        _CAM_DOM_ID.Direction = ParameterDirection.Input; _CAM_DOM_ID.Value = CAM_DOM_ID;

                        // Narrows the delete to one entry, identified by the integer value
                        // together with the control, group and domain.
                        _NOT_ALLOWED_VALUE = _cmdCommand.Parameters.Add("P_NOT_ALLOWED_VALUE", MySqlDbType.Int32);
                        _NOT_ALLOWED_VALUE.Direction = ParameterDirection.Input; _NOT_ALLOWED_VALUE.Value = NOT_ALLOWED_VALUE;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarString);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarString);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;


                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // Same rule as the other methods: only the text "null" counts as success,
                        // and anything else is thrown and wrapped by the catch.
                        errMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (errMsg != null && errMsg != "null")
                        {
                            throw new Exception(errMsg.ToString());
                        }
                        _conConnection.Close();
                        return errMsg;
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

        /// <summary>
        /// Runs IDPKG_SCAN_CONTROLS_INS_CSR_DOMAINS_SECURITY to record one not-allowed integer
        /// value for a control, group, domain and app. The int result is always the local s, which
        /// stays 0.
        /// </summary>
        public int InsertDomainSecurity(int CSR_GRP_ID, int Control_ID, int CAM_DOM_ID, int CAM_APP_ID, int NOT_ALLOWED_VALUE, string CREATED_BY, DateTime CREATION_DATE)
        {
            // Never assigned after this line, so every normal return yields 0; failures are
            // reported only by exceptions.
            int s = 0;

            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            var errMsg = "";

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {   
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS_INS_CSR_DOMAINS_SECURITY";

                        // The two output parameters are added before the inputs here, the reverse
                        // of the delete methods. Binding relies on each parameter's name, not on
                        // the order of Add calls.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarString); 
                        _ERR_CODE.Direction = ParameterDirection.Output; _ERR_CODE.Size = 200; _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarString);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200; _ERR_MSG.Value = null;

                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_GROUP_ID", MySqlDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input; _CSR_GRP_ID.Value = CSR_GRP_ID;

                        _CSR_CONTROL_ID = _cmdCommand.Parameters.Add("P_CSR_CONTROL_ID", MySqlDbType.Int32);
                        _CSR_CONTROL_ID.Direction = ParameterDirection.Input; _CSR_CONTROL_ID.Value = Control_ID;

                        _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", MySqlDbType.Int32);
                        _CAM_DOM_ID.Direction = ParameterDirection.Input; _CAM_DOM_ID.Value = CAM_DOM_ID;


                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input; _CAM_APP_ID.Value = CAM_APP_ID;

                        _NOT_ALLOWED_VALUE = _cmdCommand.Parameters.Add("P_NOT_ALLOWED_VALUE", MySqlDbType.Int32);
                        _NOT_ALLOWED_VALUE.Direction = ParameterDirection.Input; _NOT_ALLOWED_VALUE.Value = NOT_ALLOWED_VALUE;


                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarString);
                        _CREATED_BY.Direction = ParameterDirection.Input; _CREATED_BY.Value = CREATED_BY;

                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySqlDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input; _CREATION_DATE.Value = CREATION_DATE;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // Read after ExecuteNonQuery. For example, a returned message "Duplicate
                        // entry" ends up as the text logged and rethrown by the catch.
                        errMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (errMsg != null && errMsg != "null")
                        {
                            throw new Exception(errMsg.ToString());
                        }
                        // Unlike the delete methods, there is no explicit Close here. The using
                        // blocks dispose the connection and command on return.
                        return s;
                    }
                }
            }
            catch (Exception ex) 
            {
                // The original exception is not attached as inner, so only the text returned by
                // LogLibrary.WriteErrorLog reaches the caller.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }

        /// <summary>
        /// Runs IDPKG_SCAN_CONTROLS_INS_CSR_CONTROLS_ACTIONS to add one action of ACTION_TYPE for a
        /// control in a group, with optional domain, app, CAM_SMU_ID and CRG_COM_ID. It returns 0
        /// on every normal completion.
        /// </summary>
        public int InsertControlAction(int CSR_GRP_ID, int Control_ID,int ACTION_TYPE, int CAM_DOM_ID, int CAM_APP_ID, int CAM_SMU_ID, int CRG_COM_ID ,string CREATED_BY, DateTime CREATION_DATE)
        {
            int s = 0;

            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            var errMsg = "";

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        // Shares its parameter set with UpdateControlAction, apart from P_ID and
                        // the audit pair.
                        _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS_INS_CSR_CONTROLS_ACTIONS";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarString);
                        _ERR_CODE.Direction = ParameterDirection.Output; _ERR_CODE.Size = 200; _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarString);
                        _ERR_MSG.Direction = ParameterDirection.Output; _ERR_MSG.Size = 200; _ERR_MSG.Value = null;

                        // This procedure names the group and control P_CSR_GRP_ID and
                        // P_CONTROL_ID, unlike the domain-security procedures, which use
                        // P_GROUP_ID and P_CSR_CONTROL_ID.
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input; _CSR_GRP_ID.Value = CSR_GRP_ID;

                        _CSR_CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", MySqlDbType.Int32);
                        _CSR_CONTROL_ID.Direction = ParameterDirection.Input; _CSR_CONTROL_ID.Value = Control_ID;

                        _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", MySqlDbType.Int32);
                        // A domain id of 0 is sent as SQL NULL and any other value as itself, so 0
                        // means no domain. For example, 0 gives DBNull and 7 gives 7. The other
                        // ids get no such mapping, so a 0 there is sent as the integer 0.
                        _CAM_DOM_ID.Direction = ParameterDirection.Input; _CAM_DOM_ID.Value = CAM_DOM_ID == 0 ? DBNull.Value : (object)CAM_DOM_ID; ;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input; _CAM_APP_ID.Value = CAM_APP_ID;

                        _ACTION_TYPE = _cmdCommand.Parameters.Add("P_ACTION_TYPE", MySqlDbType.Int32);
                        _ACTION_TYPE.Direction = ParameterDirection.Input; _ACTION_TYPE.Value = ACTION_TYPE;

                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input; _CAM_SMU_ID.Value = CAM_SMU_ID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input; _CRG_COM_ID.Value = CRG_COM_ID;
                        

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarString);
                        _CREATED_BY.Direction = ParameterDirection.Input; _CREATED_BY.Value = CREATED_BY;

                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySqlDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input; _CREATION_DATE.Value = CREATION_DATE;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        errMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (errMsg != null && errMsg != "null")
                        {
                            throw new Exception(errMsg.ToString());
                        }
                        // The local s is still 0 here; no value from the procedure reaches the
                        // caller.
                        return s;
                    }
                }
            }
            catch (Exception ex)
            {
                // Same wrapping as the other insert and update methods: the message comes from the
                // logger and no inner exception is chained.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }

        /// <summary>
        /// Runs IDPKG_SCAN_CONTROLS_UPD_CSR_CONTROLS_ACTIONS to rewrite the action row identified
        /// by ID with the given values and modification audit fields. Like the insert, it returns 0
        /// on success and throws on any reported message.
        /// </summary>
        public int UpdateControlAction(int ID, int CSR_GRP_ID, int Control_ID, int ACTION_TYPE, int CAM_DOM_ID, int CAM_APP_ID, int CAM_SMU_ID, int CRG_COM_ID, string MODIFIED_BY, DateTime MODIFICATION_DATE)
        {
            int s = 0;

            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            var errMsg = "";

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS_UPD_CSR_CONTROLS_ACTIONS";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarString); 
                        _ERR_CODE.Direction = ParameterDirection.Output; 
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarString); 
                        _ERR_MSG.Direction = ParameterDirection.Output; 
                        _ERR_MSG.Size = 200; 
                        _ERR_MSG.Value = null;

                        // Identifies the row to change. The other inputs carry the new values.
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32); 
                        _ID.Direction = ParameterDirection.Input; 
                        _ID.Value = ID;

                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32); 
                        _CSR_GRP_ID.Direction = ParameterDirection.Input; 
                        _CSR_GRP_ID.Value = CSR_GRP_ID;

                        _CSR_CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", MySqlDbType.Int32);
                        _CSR_CONTROL_ID.Direction = ParameterDirection.Input; 
                        _CSR_CONTROL_ID.Value = Control_ID;

                        _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", MySqlDbType.Int32); 
                        _CAM_DOM_ID.Direction = ParameterDirection.Input; 
                        // Same mapping as the insert: 0 becomes SQL NULL, so an update with domain
                        // 0 sends NULL for the domain.
                        _CAM_DOM_ID.Value = CAM_DOM_ID == 0 ? DBNull.Value : (object)CAM_DOM_ID; ;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32); 
                        _CAM_APP_ID.Direction = ParameterDirection.Input; 
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _ACTION_TYPE = _cmdCommand.Parameters.Add("P_ACTION_TYPE", MySqlDbType.Int32);
                        _ACTION_TYPE.Direction = ParameterDirection.Input;
                        _ACTION_TYPE.Value = ACTION_TYPE;

                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32); 
                        _CAM_SMU_ID.Direction = ParameterDirection.Input; 
                        _CAM_SMU_ID.Value = CAM_SMU_ID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32); 
                        _CRG_COM_ID.Direction = ParameterDirection.Input; 
                        _CRG_COM_ID.Value = CRG_COM_ID;
                     
                        // Audit fields for the update take the place of CREATED_BY and
                        // CREATION_DATE, with MODIFICATION_DATE also typed as Date.
                        _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", MySqlDbType.VarString); 
                        _MODIFIED_BY.Direction = ParameterDirection.Input; 
                        _MODIFIED_BY.Value = MODIFIED_BY;

                        _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", MySqlDbType.Date); 
                        _MODIFICATION_DATE.Direction = ParameterDirection.Input; 
                        _MODIFICATION_DATE.Value = MODIFICATION_DATE;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        errMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (errMsg != null && errMsg != "null")
                        {
                            throw new Exception(errMsg.ToString());
                        }
                        // Always 0; failures reach the caller only as exceptions.
                        return s;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }

        /// <summary>
        /// Calls IDPKG_SCAN_CONTROLS_GET_ALL_DOMAINS for one application and returns every result
        /// set the procedure produces as tables of a new DataSet. On success the DataSet is
        /// returned even when it holds no rows.
        /// </summary>
        public DataSet GetSecurityDomains(int CAM_APP_ID)
        {
            DataSet ds = new DataSet();
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            // The adapter is a third disposable, nested inside the connection and command using
            // blocks.
            _dataAdapter = new MySqlDataAdapter();
            var errMsg = "";
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // Disposed first on exit, then the command, then the connection.
                        using (_dataAdapter)
                        {

                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS_GET_ALL_DOMAINS";

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarString);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarString);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;


                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input; _CAM_APP_ID.Value = CAM_APP_ID;
                          
                            UtilitiesDAL.ProcessConnection(_conConnection);
                            // The adapter reuses the fully parameterised command, so Fill runs the
                            // stored procedure rather than a text query.
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // Each result set the procedure returns becomes one table in ds, named
                            // by the adapter's defaults.
                            _dataAdapter.Fill(ds);
                            // Read after Fill, once the command has run. A message other than
                            // "null" discards the filled DataSet and throws.
                            errMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            if (errMsg != null && errMsg != "null")
                            {
                                throw new Exception(errMsg.ToString());
                            }

                            // Reached only when P_ERROR_MSG reads "null". The caller then owns the
                            // DataSet, which stays usable after the connection is disposed.
                            return ds;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether from Fill or from the procedure's message, surfaces as an
                // Exception with the logger's text and no inner exception.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }

        /// <summary>
        /// Calls IDPKG_SCAN_CONTROLS_GET_CONTROLS_ACTIONS to load the actions recorded for a form
        /// code, CRG_COM_ID and group into a DataSet.
        /// </summary>
        public DataSet GetControlActionsByFrmCode(int CRG_COM_ID, int CSR_GRP_ID, string FrmCode)
        {
            DataSet ds = new DataSet();
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();
            var errMsg = "";
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using (_dataAdapter)
                        {

                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS_GET_CONTROLS_ACTIONS";

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input; _CRG_COM_ID.Value = CRG_COM_ID;

                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input; _CSR_GRP_ID.Value = CSR_GRP_ID;

                            _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", MySqlDbType.VarString);
                            _CAM_FRM_CODE.Direction = ParameterDirection.Input; _CAM_FRM_CODE.Value = FrmCode;

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarString);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            // Both outputs here reserve 4000 characters, where the other methods
                            // use 200.
                            _ERR_CODE.Size = 4000;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarString);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 4000;
                            _ERR_MSG.Value = null;


                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // The filled tables are kept only if the message check below passes.
                            _dataAdapter.Fill(ds);
                            errMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            if (errMsg != null && errMsg != "null")
                            {
                                throw new Exception(errMsg.ToString());
                            }

                            return ds;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }




        /// <summary>
        /// Calls IDPKG_SCAN_CONTROLS_GET_CONTROLS_IN_PAGES with the same three inputs as
        /// GetControlActionsByFrmCode, returning the procedure's result sets for that form code and
        /// group.
        /// </summary>
        public DataSet GetControlsInForm(int CRG_COM_ID, int CSR_GRP_ID, string FrmCode)
        {
            DataSet ds = new DataSet();
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();
            var errMsg = "";
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using (_dataAdapter)
                        {

                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            // Same inputs and parameter names as the action lookup above; only the
                            // procedure and the 200-character output sizes differ.
                            _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS_GET_CONTROLS_IN_PAGES";

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input; _CRG_COM_ID.Value = CRG_COM_ID;

                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input; _CSR_GRP_ID.Value = CSR_GRP_ID;

                            _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", MySqlDbType.VarString);
                            _CAM_FRM_CODE.Direction = ParameterDirection.Input; _CAM_FRM_CODE.Value = FrmCode;

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarString);
                            _ERR_CODE.Direction = ParameterDirection.Output; 
                            _ERR_CODE.Size = 200; 
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarString);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200; 
                            _ERR_MSG.Value = null;


                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(ds);
                            errMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            if (errMsg != null && errMsg != "null")
                            {
                                throw new Exception(errMsg.ToString());
                            }

                            return ds;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }

        /// <summary>
        /// Calls IDPKG_SCAN_CONTROLS_GET_NOT_ALLOWED_DOMAIN_VALUES for one control, group and
        /// domain. Its parameter names match DeleteDomainSecurity and InsertDomainSecurity, the
        /// methods that remove and add these values.
        /// </summary>
        public DataSet GetNotAllowedDomainValues(int CSR_CONTROL_ID, int CSR_GRP_ID, int CAM_DOM_ID)
        {
            DataSet ds = new DataSet();
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();
            var errMsg = "";
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using (_dataAdapter)
                        {

                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            // This lookup and the allowed-values lookup below take identical
                            // inputs and differ only in the procedure called.
                            _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS_GET_NOT_ALLOWED_DOMAIN_VALUES";

                            _CSR_CONTROL_ID = _cmdCommand.Parameters.Add("P_CSR_CONTROL_ID", MySqlDbType.Int32);
                            _CSR_CONTROL_ID.Direction = ParameterDirection.Input; _CSR_CONTROL_ID.Value = CSR_CONTROL_ID;

                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_GROUP_ID", MySqlDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input; _CSR_GRP_ID.Value = CSR_GRP_ID;

                            _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", MySqlDbType.Int32);
                            _CAM_DOM_ID.Direction = ParameterDirection.Input; _CAM_DOM_ID.Value = CAM_DOM_ID;

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarString);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarString);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;


                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(ds);
                            errMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            if (errMsg != null && errMsg != "null")
                            {
                                throw new Exception(errMsg.ToString());
                            }

                            return ds;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }


        /// <summary>
        /// Calls IDPKG_SCAN_CONTROLS_GET_ALLOWED_DOMAIN_VALUES for one control, group and domain
        /// and returns its result sets. It is the counterpart of GetNotAllowedDomainValues, with
        /// the same binding and error handling.
        /// </summary>
        public DataSet GetAllowedDomainValues(int CSR_CONTROL_ID, int CSR_GRP_ID, int CAM_DOM_ID)
        {
            DataSet ds = new DataSet();
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();
            var errMsg = "";
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using (_dataAdapter)
                        {

                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            // The domain id is sent as given, so 0 is passed as the integer 0, not
                            // as NULL as in the control-action insert and update.
                            _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS_GET_ALLOWED_DOMAIN_VALUES";

                            _CSR_CONTROL_ID = _cmdCommand.Parameters.Add("P_CSR_CONTROL_ID", MySqlDbType.Int32);
                            _CSR_CONTROL_ID.Direction = ParameterDirection.Input; _CSR_CONTROL_ID.Value = CSR_CONTROL_ID;

                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_GROUP_ID", MySqlDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input; _CSR_GRP_ID.Value = CSR_GRP_ID;

                            _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", MySqlDbType.Int32);
                            _CAM_DOM_ID.Direction = ParameterDirection.Input; _CAM_DOM_ID.Value = CAM_DOM_ID;

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarString);
                            _ERR_CODE.Direction = ParameterDirection.Output; _ERR_CODE.Size = 200; _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarString); 
                            _ERR_MSG.Direction = ParameterDirection.Output; _ERR_MSG.Size = 200; _ERR_MSG.Value = null;


                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(ds);
                            // Same success rule as every other method: the literal text "null"
                            // lets the DataSet through, and anything else throws.
                            errMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            if (errMsg != null && errMsg != "null")
                            {
                                throw new Exception(errMsg.ToString());
                            }

                            return ds;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The caller sees only the message returned by LogLibrary.WriteErrorLog.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }
    }
}
