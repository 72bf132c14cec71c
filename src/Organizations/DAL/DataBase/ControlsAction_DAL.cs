/*
 * Calls stored procedures in the Oracle IDPKG_SCAN_CONTROLS package to insert, update and delete
 * control actions and domain security rows for a group, and to read lookup data back as DataSets.
 * Each public method follows the same path. It stores a new connection and command in the instance
 * fields, sets the connection string and adds named input parameters plus error-message and
 * error-code outputs. It then passes the connection to UtilitiesDAL.ProcessConnection and runs the
 * procedure, either with ExecuteNonQuery or by filling a DataSet from a ref cursor. Afterwards the
 * P_ERROR_MSG output decides the outcome: only the text "null" counts as success, and any other
 * text is thrown, caught by the same method, logged through LogLibrary.WriteErrorLog and rethrown.
 * The fields carry nothing from one call to the next; they only hold the objects of the latest
 * call.
 */
using System;
using System.Data;
using System.Security.Policy;
using OBRITIX.Framework.Common;
using JalvoTro.DAL;
using Oracle.DataAccess.Client;


namespace Organizations.DAL.DataBase
{
    /// <summary>
    /// Has no access modifier, so it is internal and only code in the same assembly can create it;
    /// each instance holds its own connection string and working fields.
    /// </summary>
    class ControlsAction_DAL
    {

        /// <summary>
        /// Read from UtilitiesDAL.OracleConnectionString once, when the instance is constructed,
        /// and then copied into every new connection, so a later change to that static value does
        /// not reach an existing instance.
        /// </summary>
        private String _ConnectionString = UtilitiesDAL.OracleConnectionString;
        /// <summary>
        /// Each method reassigns these parameter fields to the parameters of its own new command,
        /// so after a call they point at that call's parameters; no method reads a parameter field
        /// that another method set.
        /// </summary>
        OracleParameter _ERR_MSG;
        OracleParameter _ERR_CODE;
        OracleParameter _CAM_SMU_ID;
        /// <summary>
        /// The connection, command and adapter fields are overwritten at the start of each method
        /// and disposed by that method's using blocks, so once a call ends they refer to disposed
        /// objects.
        /// </summary>
        OracleConnection _conConnection;
        OracleCommand _cmdCommand;
        OracleDataReader _dtrDataReader;
        OracleDataAdapter _dataAdapter;
        OracleParameter _RefCursor;
        OracleParameter _CREATED_BY;
        OracleParameter _CREATION_DATE;
        OracleParameter _MODIFIED_BY;
        OracleParameter _MODIFICATION_DATE;
        OracleParameter _ID;
        OracleParameter _CAM_FRM_CODE;
        OracleParameter _CSR_GRP_ID;
        OracleParameter _CSR_CONTROL_ID;
        OracleParameter _CAM_DOM_ID;
        OracleParameter _CAM_APP_ID;
        OracleParameter _NOT_ALLOWED_VALUE;
        OracleParameter _CRG_COM_ID;
        OracleParameter _ACTION_TYPE;

        /// <summary>
        /// Runs DEL_CONTROLS_DOMAINS with the control id, group id and CRG_COM_ID value, plus the
        /// creator and date as inputs. On its only success path it returns the P_ERROR_MSG text,
        /// which is then "null"; any other text ends in an exception. The group goes in as
        /// P_GROUP_ID here, while the control-action insert and update use P_CSR_GRP_ID, so each
        /// name has to match its own procedure's argument.
        /// </summary>
        public string DeleteControlAction(int CRG_COM_ID , int ControlID, int CSR_GRP_ID, string CREATED_BY, DateTime CREATION_DATE)
        {

            
            // A fresh connection and command are created on every call; the using blocks below
            // dispose both when the try body is left, whether by return or by an exception.
            _conConnection = new OracleConnection();
           
            _cmdCommand = new OracleCommand();
            // Replaced by the output text before it is ever tested or returned.
            string ERR_MSG = "";
            try
            {
                // A using statement on an existing variable disposes that object when the block
                // ends, while the field keeps its reference to the disposed object.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // The connection string must be in place before the connection is passed
                        // to ProcessConnection.
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS.DEL_CONTROLS_DOMAINS";
                        // Ids are bound as Int32 inputs; BindByName is set further down, so the
                        // procedure matches them by name and the order of the Add calls does not
                        // matter.
                        _CSR_CONTROL_ID = _cmdCommand.Parameters.Add("P_CSR_CONTROL_ID", OracleDbType.Int32);
                        _CSR_CONTROL_ID.Direction = ParameterDirection.Input;
                        _CSR_CONTROL_ID.Value = ControlID;
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_GROUP_ID", OracleDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = CSR_GRP_ID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;
                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CREATED_BY;
                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = CREATION_DATE;
                        // Sets up output buffers for the procedure's error text and error code.
                        // Size 200 sets the buffer length the provider uses for the returned text,
                        // and Value is set to null because nothing is sent in.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;
                        // Called only after the connection string and every parameter are set, and
                        // just before execution, so the command runs with whatever connection
                        // state this call leaves.
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // BindByName makes ODP.NET match parameters by name. Without it, binding
                        // is by position, and the Add order here would have to follow the
                        // procedure's declared argument order.
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // ToString converts the provider's output value to the text that the
                        // success test compares.
                        ERR_MSG = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        // Success is recognised only when the text equals "null". For example, an
                        // output of "Control not found" fails the test and is thrown; an empty
                        // string is not "null" either, so it is thrown as well.
                        if (ERR_MSG != null && ERR_MSG != "null")
                        {
                            
                            // This throw happens inside the try, so the method's own catch
                            // receives it, logs it and throws a new Exception; callers never see
                            // this exception object itself.
                            throw new Exception(ERR_MSG.ToString());
                        }
                        // The connection is closed explicitly before returning; leaving the using
                        // blocks then disposes the command first and the connection second.
                        _conConnection.Close();
                        return ERR_MSG;
                    }
                }
            }
            catch (Exception ex)
            {
                // By the time this catch runs, both using blocks have already been left, so Close
                // and Dispose are called on objects that are already disposed.
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The text returned by LogLibrary.WriteErrorLog becomes the message. The attached
                // inner exception is the caught exception's InnerException, not the caught
                // exception, so for the error-text throw above it is null.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Runs DEL_CSR_DOMAINS_SECURITY with the control, group, domain and NOT_ALLOWED_VALUE as
        /// Int32 inputs, then checks the result and returns it exactly as DeleteControlAction does.
        /// Unlike the control-action methods, a CAM_DOM_ID of 0 is sent as the number 0, not as
        /// database NULL.
        /// </summary>
        public string DeleteDomainSecurity(int CAM_DOM_ID, int ControlID, int CSR_GRP_ID, int NOT_ALLOWED_VALUE)
        {
            _conConnection = new OracleConnection();
            
            _cmdCommand = new OracleCommand();
            string ERR_MSG = "";
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS.DEL_CSR_DOMAINS_SECURITY";
                        // Uses the same P_CSR_CONTROL_ID and P_GROUP_ID names as the other
                        // domain-security procedures in this class.
                        _CSR_CONTROL_ID = _cmdCommand.Parameters.Add("P_CSR_CONTROL_ID", OracleDbType.Int32);
                        _CSR_CONTROL_ID.Direction = ParameterDirection.Input;
                        _CSR_CONTROL_ID.Value = ControlID;
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_GROUP_ID", OracleDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = CSR_GRP_ID;
                        _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", OracleDbType.Int32);
                        _CAM_DOM_ID.Direction = ParameterDirection.Input;
                        _CAM_DOM_ID.Value = CAM_DOM_ID;
                        _NOT_ALLOWED_VALUE = _cmdCommand.Parameters.Add("P_NOT_ALLOWED_VALUE", OracleDbType.Int32);
                        _NOT_ALLOWED_VALUE.Direction = ParameterDirection.Input;
                        _NOT_ALLOWED_VALUE.Value = NOT_ALLOWED_VALUE;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;
                        // Comes after every parameter has been added, matching the order used in
                        // the other methods.
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // This procedure returns no result set; only the output parameters come
                        // back from the call.
                        _cmdCommand.ExecuteNonQuery();
                        ERR_MSG = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        // Returns the text "null" to the caller on success; any other text goes to
                        // the catch below.
                        if (ERR_MSG != null && ERR_MSG != "null")
                        {
                            
                            throw new Exception(ERR_MSG.ToString());
                        }
                        _conConnection.Close();
                        return ERR_MSG;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Wraps the exception the same way as DeleteControlAction: the logged text becomes
                // the message and the caught exception's InnerException is attached.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Passes group, control, domain, application, not-allowed value and creator data to
        /// INS_CSR_DOMAINS_SECURITY. It returns 0 on every path that returns, so failure is
        /// reported only by a thrown exception. It uses the P_GROUP_ID and P_CSR_CONTROL_ID names
        /// shared with GetNotAllowedDomainValues and GetAllowedDomainValues.
        /// </summary>
        public int InsertDomainSecurity(Int32 CSR_GRP_ID, Int32 Control_ID, Int32 CAM_DOM_ID, Int32 CAM_APP_ID, Int32 NOT_ALLOWED_VALUE, String CREATED_BY, DateTime CREATION_DATE)
        {
            // Nothing below changes this value, so the caller receives 0 whenever no exception is
            // thrown.
            int returnValue = 0;
            
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            string ERR_MSG = "";
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS.INS_CSR_DOMAINS_SECURITY";
                        // The error outputs are added before the inputs here, the reverse of the
                        // delete methods; with BindByName set, this order has no effect on
                        // binding.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_GROUP_ID", OracleDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = CSR_GRP_ID;
                        _CSR_CONTROL_ID = _cmdCommand.Parameters.Add("P_CSR_CONTROL_ID", OracleDbType.Int32);
                        _CSR_CONTROL_ID.Direction = ParameterDirection.Input;
                        _CSR_CONTROL_ID.Value = Control_ID;
                        _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", OracleDbType.Int32);
                        _CAM_DOM_ID.Direction = ParameterDirection.Input;
                        _CAM_DOM_ID.Value = CAM_DOM_ID;
                        // CAM_APP_ID is sent as given, so 0 binds as the number 0.
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;
                        _NOT_ALLOWED_VALUE = _cmdCommand.Parameters.Add("P_NOT_ALLOWED_VALUE", OracleDbType.Int32);
                        _NOT_ALLOWED_VALUE.Direction = ParameterDirection.Input;
                        _NOT_ALLOWED_VALUE.Value = NOT_ALLOWED_VALUE;
                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CREATED_BY;
                        // OracleDbType.Date holds date and time to the second, so any fractional
                        // seconds of CREATION_DATE are not stored in an Oracle DATE.
                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = CREATION_DATE;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // Reads the error text the same way as the delete methods; the error-code
                        // output is bound but the outcome depends only on this text.
                        ERR_MSG = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (ERR_MSG != null && ERR_MSG != "null")
                        {
                            
                            throw new Exception(ERR_MSG.ToString());
                        }

                        // There is no explicit Close here; returning out of the using blocks
                        // disposes the command and then the connection.
                        return returnValue;


                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the delete methods, this catch calls neither Close nor Dispose, since the
                // using blocks have already disposed the objects, and it attaches no inner
                // exception, only the logged text.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }
        /// <summary>
        /// Passes an action type for a control in a group to INS_CSR_CONTROLS_ACTIONS, together
        /// with domain, application, CAM_SMU_ID and CRG_COM_ID values and creator data. It returns
        /// 0 when the procedure reports no error; any other error text is thrown and wrapped by the
        /// catch.
        /// </summary>
        public int InsertControlAction(Int32 CSR_GRP_ID, Int32 Control_ID, Int32 ACTION_TYPE, Int32 CAM_DOM_ID, Int32 CAM_APP_ID, Int32 CAM_SMU_ID, Int32 CRG_COM_ID,
            String CREATED_BY, DateTime CREATION_DATE)
        {
            int returnValue = 0;
          
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            string ERR_MSG = "";
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS.INS_CSR_CONTROLS_ACTIONS";
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;
                        // This procedure takes the group as P_CSR_GRP_ID and the control as
                        // P_CONTROL_ID, not the P_GROUP_ID and P_CSR_CONTROL_ID names used by the
                        // domain-security procedures; under BindByName each name must match the
                        // argument exactly.
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = CSR_GRP_ID;
                        _CSR_CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", OracleDbType.Int32);
                        _CSR_CONTROL_ID.Direction = ParameterDirection.Input;
                        _CSR_CONTROL_ID.Value = Control_ID;
                        _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", OracleDbType.Int32);
                        _CAM_DOM_ID.Direction = ParameterDirection.Input;
                        // A domain id of 0 is sent as database NULL and any other value as the
                        // number itself: CAM_DOM_ID 0 binds NULL and CAM_DOM_ID 15 binds 15. The
                        // Object casts give both branches one common type so the conditional
                        // expression compiles.
                        _CAM_DOM_ID.Value = CAM_DOM_ID == 0 ? (Object)DBNull.Value : (Object)CAM_DOM_ID;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        // Gets no zero-to-NULL mapping, so an application id of 0 is sent as 0.
                        _CAM_APP_ID.Value = CAM_APP_ID;
                        _ACTION_TYPE = _cmdCommand.Parameters.Add("P_ACTION_TYPE", OracleDbType.Int32);
                        _ACTION_TYPE.Direction = ParameterDirection.Input;
                        _ACTION_TYPE.Value = ACTION_TYPE;
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;
                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CREATED_BY;
                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = CREATION_DATE;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // The row count that ExecuteNonQuery returns is discarded, so the 0
                        // returned below says nothing about how many rows the procedure touched.
                        _cmdCommand.ExecuteNonQuery();
                        ERR_MSG = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (ERR_MSG != null && ERR_MSG != "null")
                        {
                           
                            throw new Exception(ERR_MSG.ToString());
                        }

                        // Is only reached when the error text was exactly "null".
                        return returnValue;


                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including the error text thrown above, is logged and rethrown as a
                // new Exception whose message is the text from the log call.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }

        /// <summary>
        /// Sends the same values as InsertControlAction plus P_ID, which identifies the row given
        /// to UPD_CSR_CONTROLS_ACTIONS, and uses modifier fields instead of creator fields. Returns
        /// 0 whenever no exception is thrown.
        /// </summary>
        public int UpdateControlAction(Int32 ID, Int32 CSR_GRP_ID, Int32 Control_ID, Int32 ACTION_TYPE, Int32 CAM_DOM_ID, Int32 CAM_APP_ID, Int32 CAM_SMU_ID, Int32 CRG_COM_ID,
            String MODIFIED_BY, DateTime MODIFICATION_DATE)
        {
            int returnValue = 0;
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            string ERR_MSG = "";
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS.UPD_CSR_CONTROLS_ACTIONS";
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;
                        // P_ID is the only parameter that the insert does not send.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = CSR_GRP_ID;
                        _CSR_CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", OracleDbType.Int32);
                        _CSR_CONTROL_ID.Direction = ParameterDirection.Input;
                        _CSR_CONTROL_ID.Value = Control_ID;
                        _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", OracleDbType.Int32);
                        _CAM_DOM_ID.Direction = ParameterDirection.Input;
                        // Uses the same zero-to-NULL mapping as InsertControlAction: 0 binds NULL
                        // and any other id binds as given.
                        _CAM_DOM_ID.Value = CAM_DOM_ID == 0 ? (Object)DBNull.Value : (Object)CAM_DOM_ID;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;
                        _ACTION_TYPE = _cmdCommand.Parameters.Add("P_ACTION_TYPE", OracleDbType.Int32);
                        _ACTION_TYPE.Direction = ParameterDirection.Input;
                        _ACTION_TYPE.Value = ACTION_TYPE;
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;
                        _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", OracleDbType.Varchar2);
                        _MODIFIED_BY.Direction = ParameterDirection.Input;
                        _MODIFIED_BY.Value = MODIFIED_BY;
                        _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", OracleDbType.Date);
                        _MODIFICATION_DATE.Direction = ParameterDirection.Input;
                        // Like the insert's creation date, the modification date is sent as an
                        // Oracle DATE, which holds whole seconds.
                        _MODIFICATION_DATE.Value = MODIFICATION_DATE;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // Success again depends only on this text being "null".
                        ERR_MSG = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (ERR_MSG != null && ERR_MSG != "null")
                        {
                           
                            throw new Exception(ERR_MSG.ToString());
                        }

                        // A successful update gives 0, the same value the insert returns.
                        return returnValue;


                    }
                }
            }
            catch (Exception ex)
            {
                // Wraps the exception the same way as the insert: no explicit cleanup and no inner
                // exception, only the logged text as the message.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }

        /// <summary>
        /// Fills a DataSet from the P_REF_CURSOR output of GET_ALL_DOMAINS for one application id.
        /// The DataSet is created before the try, so on failure it is never returned and the caller
        /// gets only the exception.
        /// </summary>
        public DataSet GetSecurityDomains(int CAM_APP_ID)
        {
            DataSet dsResults = new DataSet();
            
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            // The adapter is a third disposable, nested inside the command's using block, so the
            // adapter, command and connection are disposed in that order when the try body is
            // left.
            _dataAdapter = new OracleDataAdapter();
            string ERR_MSG = "";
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
                            _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS.GET_ALL_DOMAINS";
                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;
                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;
                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            _CAM_APP_ID.Value = CAM_APP_ID;
                            // The ref cursor output carries the rows; the adapter reads from it
                            // during Fill, so it has to be bound as an output for any table to
                            // appear in the DataSet.
                            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                            _RefCursor.Direction = ParameterDirection.Output;
                            _RefCursor.Value = null;
                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _cmdCommand.BindByName = true;
                            // The adapter uses the prepared stored-procedure command as its select
                            // command; Fill executes it, so no separate Execute call is needed.
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // Fill adds the cursor's rows to dsResults as a table. If the cursor
                            // yields no rows, the DataSet is still returned, with no rows, as long
                            // as the error text is "null".
                            _dataAdapter.Fill(dsResults);
                            // Read after Fill, because output values are only set once the command
                            // has run.
                            ERR_MSG = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            if (ERR_MSG != null && ERR_MSG != "null")
                            {
                               
                                throw new Exception(ERR_MSG.ToString());
                            }
                            // The caller gets the filled DataSet only after the error text has
                            // passed the "null" check.
                            return dsResults;


                        }
                    }
                }
            }
            catch (Exception ex)
            {
               
                // Errors from Fill, from the connection step or from the error-text check all end
                // here and are rethrown with the logged text as the message.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }
        /// <summary>
        /// Returns the GET_CONTROLS_ACTIONS cursor as a DataSet for a CRG_COM_ID value, a group and
        /// a form code sent as P_CAM_FRM_CODE. It follows the same fill-then-check sequence as
        /// GetSecurityDomains.
        /// </summary>
        public DataSet GetControlActionsByFrmCode(Int32 CRG_COM_ID, Int32 CSR_GRP_ID,String FrmCode)
        {
            DataSet dsResults = new DataSet();
           
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();
            string ERR_MSG = "";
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
                            _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS.GET_CONTROLS_ACTIONS";
                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;
                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input;
                            _CSR_GRP_ID.Value = CSR_GRP_ID;
                            _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", OracleDbType.Varchar2);
                            _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                            // FrmCode is bound as given; this method does no trimming or
                            // validation of it.
                            _CAM_FRM_CODE.Value = FrmCode;
                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            // Both error output buffers are 4000 characters here, compared with
                            // 200 in the other methods.
                            _ERR_CODE.Size = 4000;
                            _ERR_CODE.Value = null;
                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 4000;
                            _ERR_MSG.Value = null;
                            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                            _RefCursor.Direction = ParameterDirection.Output;
                            _RefCursor.Value = null;
                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // Output parameters, including the error text, are set only once Fill
                            // has executed the command.
                            _dataAdapter.Fill(dsResults);
                            ERR_MSG = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            if (ERR_MSG != null && ERR_MSG != "null")
                            {
                                
                                throw new Exception(ERR_MSG.ToString());
                            }
                            return dsResults;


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
        /// Takes the same inputs and follows the same steps as GetControlActionsByFrmCode, but
        /// calls GET_CONTROLS_IN_PAGES and uses 200-character error buffers.
        /// </summary>
        public DataSet GetControlsInForm(Int32 CRG_COM_ID, Int32 CSR_GRP_ID, String FrmCode)
        {
            DataSet dsResults = new DataSet();
           
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();
            string ERR_MSG = "";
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
                            _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS.GET_CONTROLS_IN_PAGES";
                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;
                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input;
                            _CSR_GRP_ID.Value = CSR_GRP_ID;
                            _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", OracleDbType.Varchar2);
                            _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                            // The form code goes in as Varchar2 under the same P_CAM_FRM_CODE name
                            // as in GetControlActionsByFrmCode.
                            _CAM_FRM_CODE.Value = FrmCode;
                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;
                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;
                            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                            _RefCursor.Direction = ParameterDirection.Output;
                            _RefCursor.Value = null;
                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(dsResults);
                            // An error text that does not fit the 200-character buffer is handled
                            // by the provider before this line; the code itself sets no length
                            // limit of its own.
                            ERR_MSG = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            if (ERR_MSG != null && ERR_MSG != "null")
                            {
                                
                                throw new Exception(ERR_MSG.ToString());
                            }
                            return dsResults;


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
        /// Fills a DataSet from GET_NOT_ALLOWED_DOMAIN_VALUES for one control, group and domain,
        /// using the P_CSR_CONTROL_ID and P_GROUP_ID names of the domain-security procedures. The
        /// domain id is sent as given, so 0 binds 0, not NULL.
        /// </summary>
        public DataSet GetNotAllowedDomainValues( Int32 CSR_CONTROL_ID, Int32 CSR_GRP_ID, Int32 CAM_DOM_ID)
        {


            DataSet dsResults = new DataSet();
           
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();
            string ERR_MSG = "";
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
                            _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS.GET_NOT_ALLOWED_DOMAIN_VALUES";
                            _CSR_CONTROL_ID = _cmdCommand.Parameters.Add("P_CSR_CONTROL_ID", OracleDbType.Int32);
                            _CSR_CONTROL_ID.Direction = ParameterDirection.Input;
                            _CSR_CONTROL_ID.Value = CSR_CONTROL_ID;
                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_GROUP_ID", OracleDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input;
                            _CSR_GRP_ID.Value = CSR_GRP_ID;
                            _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", OracleDbType.Int32);
                            _CAM_DOM_ID.Direction = ParameterDirection.Input;
                            // There is no zero-to-NULL mapping here, unlike the control-action
                            // insert and update.
                            _CAM_DOM_ID.Value = CAM_DOM_ID;
                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;
                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;
                            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                            _RefCursor.Direction = ParameterDirection.Output;
                            _RefCursor.Value = null;
                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(dsResults);
                            // Checks the result the same way as the other readers; any text other
                            // than "null" becomes an exception in place of the DataSet.
                            ERR_MSG = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            if (ERR_MSG != null && ERR_MSG != "null")
                            {
                              
                                throw new Exception(ERR_MSG.ToString());
                            }
                            return dsResults;


                        }
                    }
                }
            }
            catch (Exception ex)
            {
              
                // The caller gets either the filled DataSet or this wrapped exception, never both.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }
        /// <summary>
        /// Takes the same three ids under the same parameter names as GetNotAllowedDomainValues and
        /// follows the same steps, but calls GET_ALLOWED_DOMAIN_VALUES.
        /// </summary>
        public DataSet GetAllowedDomainValues(Int32 CSR_CONTROL_ID, Int32 CSR_GRP_ID, Int32 CAM_DOM_ID)
        {DataSet dsResults = new DataSet();
            
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();
            string ERR_MSG = "";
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
                            _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS.GET_ALLOWED_DOMAIN_VALUES";
                            _CSR_CONTROL_ID = _cmdCommand.Parameters.Add("P_CSR_CONTROL_ID", OracleDbType.Int32);
                            _CSR_CONTROL_ID.Direction = ParameterDirection.Input;
                            _CSR_CONTROL_ID.Value = CSR_CONTROL_ID;
                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_GROUP_ID", OracleDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input;
                            _CSR_GRP_ID.Value = CSR_GRP_ID;
                            _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", OracleDbType.Int32);
                            _CAM_DOM_ID.Direction = ParameterDirection.Input;
                            // The domain id is sent as given, so 0 binds as the number 0.
                            _CAM_DOM_ID.Value = CAM_DOM_ID;
                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;
                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;
                            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                            _RefCursor.Direction = ParameterDirection.Output;
                            _RefCursor.Value = null;
                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // Executes the command and copies the cursor's rows into dsResults
                            // before the error text is read.
                            _dataAdapter.Fill(dsResults);
                            ERR_MSG = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            if (ERR_MSG != null && ERR_MSG != "null")
                            {
                                
                                throw new Exception(ERR_MSG.ToString());
                            }
                            // The DataSet is returned only when the error text is exactly "null".
                            return dsResults;


                        }
                    }
                }
            }
            catch (Exception ex)
            {
                
                // Failures are logged and rethrown the same way as in the other DataSet readers.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }
    }

}
