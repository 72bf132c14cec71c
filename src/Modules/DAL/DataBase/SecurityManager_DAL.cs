/*
 * Calls Oracle stored procedures in the IDPKG_SCAN_CONTROLS, IDPKG_SECURITY_LOG and
 * DBPKG_ON_SPOT_SECURITY packages to read and maintain forms, controls, domain values, groups,
 * control actions and control orders, scoped by user, company, group and application. Each method
 * creates its own connection and command, and an adapter for reads, in the shared fields. It binds
 * its inputs together with the P_ERROR_CODE and P_ERROR_MSG outputs, plus P_REF_CURSOR for reads,
 * hands the connection to UtilitiesDAL.ProcessConnection, executes with name binding, and then
 * tests P_ERROR_MSG. Reads return a DataSet filled from the cursor. Writes return an int: the new
 * id from InsertControls, the P_COUNT output from CheckPageAccessForUser, and 0 everywhere else.
 * Every failure is passed to LogLibrary.WriteErrorLog and rethrown as a new Exception that carries
 * that call's returned string.
 */
using System;
using Oracle.DataAccess.Client;
using System.Data;
using System.Web.Configuration;
using System.Data.SqlClient;
using Modules.DAL.DataBase;
using OBRITIX.Framework.Common;

namespace Modules.DAL.DataBase
{
    /// <summary>
    /// Each public method makes one round trip. It builds its own Oracle objects, runs exactly one
    /// stored procedure, and disposes those objects before it returns or throws. No call depends on
    /// an earlier one, so callers can create an instance and call its methods one after another in
    /// any order.
    /// </summary>
    public class SecurityManager_DAL
    {
        /// <summary>
        /// This is read once, when an instance is constructed, from
        /// UtilitiesDAL.OracleConnectionString, and every method copies it into its new connection.
        /// A change to that source after construction is not seen by an existing instance, only by
        /// instances created afterwards.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.OracleConnectionString;
        /// <summary>
        /// _conConnection, _cmdCommand and _dataAdapter are replaced at the top of every method and
        /// disposed by the using blocks at its end. They only ever hold the objects of the call in
        /// progress and carry nothing from one call to the next.
        /// </summary>
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        private OracleDataReader _dtrDataReader;
        private OracleDataAdapter _dataAdapter;

        #region Parameters
        /// <summary>
        /// Each parameter field below is only a handle to a parameter just added to _cmdCommand,
        /// and methods overwrite these fields as they bind. Results are never read through these
        /// fields after execution. They are read from _cmdCommand.Parameters by name instead.
        /// </summary>
        OracleParameter _RefCursor;

        OracleParameter _URL;
        OracleParameter _SORTING_ORDER;
        OracleParameter _SYSTEM_MNU_ID;

        /// <summary>
        /// Every procedure called here takes P_ERROR_CODE and P_ERROR_MSG outputs. Only P_ERROR_MSG
        /// is read back and used to decide between success and an exception. P_ERROR_CODE is bound
        /// so the procedure signature is satisfied but is not inspected.
        /// </summary>
        OracleParameter _ERR_CODE;
        OracleParameter _ERR_MSG;

        OracleParameter _CAM_FRM_CODE;

        OracleParameter _ID;
        OracleParameter _CONTROL_ID;
        OracleParameter _NAME;
        OracleParameter _NAME2;
        OracleParameter _CONTROL_TYPE;
        OracleParameter _IS_PRINT_CONTROL;
        OracleParameter _LIST_ITEM_VALUE;
        OracleParameter _PARENT_CONTROL;
        OracleParameter _COUNT;

        OracleParameter _USERNAME;
        OracleParameter _CRG_COM_ID;
        OracleParameter _CAM_APP_ID;

        OracleParameter _MODIFIED_BY;
        OracleParameter _MODIFICATION_DATE;
        
        OracleParameter _CSR_GRP_ID;
        OracleParameter _CSR_CONTROL_ID;
        OracleParameter _CAM_DOM_ID;
        OracleParameter _NOT_ALLOWED_VALUE;
        OracleParameter _ACTION_TYPE;
        OracleParameter _OVERRIDE_BUSINESS_VISIBILTY;
        OracleParameter _CREATED_BY;
        OracleParameter _CREATION_DATE;
        OracleParameter _CAM_SMU_ID;

        OracleParameter _CONTAINER_CODE;
        #endregion

        /// <summary>
        /// Runs IDPKG_SCAN_CONTROLS.GET_FORMS_BY_URL with the page URL and the user name, and
        /// returns the cursor rows loaded into a new DataSet. On success a DataSet is always
        /// returned, never null. Callers should therefore look at the rows of its table to tell
        /// whether the URL matched anything.
        /// </summary>
        public DataSet GetFormByURL(string URL, string UserName)
        {
            // Result is created before the try but is only returned from inside it. On any failure
            // it is simply discarded, and the caller gets the wrapped exception instead.
            DataSet Result = new DataSet();
            // New objects are needed on every call because the using blocks below dispose them at
            // the end of the previous call. A disposed connection or command left in a field
            // cannot be used again.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();

            // Error starts empty and is overwritten from P_ERROR_MSG after execution. Its starting
            // value is never tested.
            string Error = "";
            try
            {
                // The nested using blocks dispose the adapter, then the command, then the
                // connection. This happens on the return path and also when an exception leaves
                // for the catch, so the connection is closed whichever way the method ends.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using (_dataAdapter)
                        {
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS.GET_FORMS_BY_URL";
                            
                            // Input values are passed on exactly as the caller gave them. No
                            // trimming, defaulting or validation happens before the procedure sees
                            // them.
                            _URL = _cmdCommand.Parameters.Add("P_URL", OracleDbType.Varchar2);
                            _URL.Direction = ParameterDirection.Input;
                            _URL.Value = URL;

                            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                            _USERNAME.Direction = ParameterDirection.Input;
                            _USERNAME.Value = UserName;

                            // The output parameters are added after the inputs here. Because
                            // BindByName is switched on below, the order of the Add calls does not
                            // have to follow the order of the procedure's arguments.
                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            // Setting an output's Value to null only clears it before the call.
                            // The value the procedure assigns replaces it when execution returns.
                            _ERR_CODE.Value = null;
                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;
                            // P_REF_CURSOR is the channel for the result rows. Fill reads the
                            // cursor the procedure opens into a table of Result.
                            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                            _RefCursor.Direction = ParameterDirection.Output;
                            _RefCursor.Value = null;


                            // The connection is handed to UtilitiesDAL.ProcessConnection only
                            // after every parameter is bound and before execution. Whatever that
                            // call does to the connection is therefore in place when the procedure
                            // runs.
                            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                            // Name binding matches each OracleParameter to the procedure argument
                            // with the same name. Without it, ODP.NET binds by position, and the
                            // Add order above would have to mirror the procedure signature
                            // exactly.
                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // Fill executes the stored procedure and loads the rows of the
                            // returned cursor into Result. The output parameters are populated
                            // once Fill returns, so they can only be read after this line.
                            _dataAdapter.Fill(Result);
                            // The provider gives the output back as an Oracle string whose text is
                            // the word null when the database value is NULL. Example: if the
                            // procedure leaves P_ERROR_MSG unset, Error is "null" and Result is
                            // returned. If it sets "Form not found", that text is thrown.
                            Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                            if (Error != null && Error != "null")
                            {
                                // The procedure's message becomes an Exception that the catch
                                // below immediately passes to the log and wraps. Callers therefore
                                // receive the new wrapping Exception rather than this one.
                                throw new Exception(Error.ToString());
                            }
                            else
                            {
                                return Result;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // All failures end here: provider errors, parse errors and procedure messages
                // alike. Each is passed to LogLibrary.WriteErrorLog and rethrown as a new
                // Exception whose message is the string that call returns. The caught exception is
                // not attached as InnerException, so callers get only that string.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }
        /// <summary>
        /// Calls IDPKG_SCAN_CONTROLS.GET_CSR_PREFERENCES with no input arguments, only the error
        /// outputs and the cursor. Nothing sent from here depends on a user, company or form, so
        /// every call passes the procedure the same inputs.
        /// </summary>
        public DataSet GetPreferences()
        {
            DataSet Result = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();

            string Error = "";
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
                            _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS.GET_CSR_PREFERENCES";

                            // With no inputs, the error outputs and the cursor are the whole
                            // parameter list. Leaving out any of them would change the argument
                            // names the procedure is matched against.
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


                            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // Fill runs GET_CSR_PREFERENCES and copies its cursor rows into Result
                            // before the error message is examined. A failure reported only
                            // through P_ERROR_MSG still discards those rows, because the method
                            // then throws.
                            _dataAdapter.Fill(Result);
                            Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                            if (Error != null && Error != "null")
                            {
                                throw new Exception(Error.ToString());
                            }
                            else
                            {
                                return Result;
                            }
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
        /// Runs GET_FORM_CODE_BY_SYSTEM_ID to find form rows for a system menu id within
        /// application appID. ID is nullable and is bound to a parameter declared Varchar2, while
        /// appID goes to a parameter declared Int32. The procedure receives each under its declared
        /// type.
        /// </summary>
        public DataSet GetFormByMenuID(int? ID, int appID)
        {
            DataSet Result = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();

            string Error = "";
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
                            _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS.GET_FORM_CODE_BY_SYSTEM_ID";

                            _SYSTEM_MNU_ID = _cmdCommand.Parameters.Add("P_SYSTEM_MNU_ID", OracleDbType.Varchar2);
                            _SYSTEM_MNU_ID.Direction = ParameterDirection.Input;
                            // The nullable ID is assigned as given. A null ID reaches the
                            // parameter as a null Value rather than being replaced by a default
                            // number.
                            _SYSTEM_MNU_ID.Value = ID;

                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            _CAM_APP_ID.Value = appID;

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


                            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // The rows from the cursor are what the caller gets. The method itself
                            // does not pick a single form code from them.
                            _dataAdapter.Fill(Result);
                            Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                            if (Error != null && Error != "null")
                            {
                                throw new Exception(Error.ToString());
                            }
                            else
                            {
                                return Result;
                            }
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
        /// Returns the control actions of form FRM_CODE for USERNAME in company CRG_COM_ID from
        /// GET_FORM_ACTIONS_CONTROLS. The form code is bound as P_FRM_CODE here.
        /// CheckPageAccessForUser and GetFormControlsByFormCode bind P_CAM_FRM_CODE instead, so
        /// each name has to match its own procedure's argument.
        /// </summary>
        public DataSet GetControlsActionsInFormByUsername(string FRM_CODE, string USERNAME, int CRG_COM_ID)
        {
            DataSet Result = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();

            string Error = "";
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
                            _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS.GET_FORM_ACTIONS_CONTROLS";

                            _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_FRM_CODE", OracleDbType.Varchar2);
                            _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                            _CAM_FRM_CODE.Value = FRM_CODE;

                            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                            _USERNAME.Direction = ParameterDirection.Input;
                            _USERNAME.Value = USERNAME;

                            // CRG_COM_ID is an int but is bound to a parameter declared Varchar2
                            // here. GetAllByControlId binds the same argument name as Int32.
                            // Changing the declared type changes what this procedure receives.
                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Varchar2);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;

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


                            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // Fill here runs GET_FORM_ACTIONS_CONTROLS under the connection
                            // prepared by ProcessConnection. Any provider error it raises skips
                            // the P_ERROR_MSG check and goes straight to the catch.
                            _dataAdapter.Fill(Result);
                            Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                            if (Error != null && Error != "null")
                            {
                                throw new Exception(Error.ToString());
                            }
                            else
                            {
                                return Result;
                            }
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
        /// Calls GET_ALL_CONTROLS for control ID as seen by USERNAME in company CompanyID. The ID
        /// argument is sent as P_CONTROL_ID even though it travels through the _ID field. The bound
        /// name comes from the string given to Add, not from the field name.
        /// </summary>
        public DataSet GetAllByControlId(int ID, string USERNAME, int CompanyID)
        {
            DataSet Result = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();

            string Error = "";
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
                            _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS.GET_ALL_CONTROLS";

                            // _ID is reused by other methods for P_ID, including as an output in
                            // the insert methods. Only the name and direction set on this new
                            // parameter matter for this call.
                            _ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", OracleDbType.Int32);
                            _ID.Direction = ParameterDirection.Input;
                            _ID.Value = ID;

                            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                            _USERNAME.Direction = ParameterDirection.Input;
                            _USERNAME.Value = USERNAME;

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CompanyID;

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


                            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // The cursor rows from GET_ALL_CONTROLS fill Result. The method adds
                            // nothing of its own to the returned DataSet.
                            _dataAdapter.Fill(Result);
                            Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                            if (Error != null && Error != "null")
                            {
                                throw new Exception(Error.ToString());
                            }
                            else
                            {
                                return Result;
                            }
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
        /// Takes the same inputs with the same types as GetAllByControlId, but calls
        /// IDPKG_SECURITY_LOG.GET_FORM_CONTROL_BY_ID and sends ID as P_ID. The two methods differ
        /// only in the procedure called and the name of their first argument.
        /// </summary>
        public DataSet GetControlsById(int ID, string USERNAME, int CompanyID)
        {
            DataSet Result = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();
            string Error = "";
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
                            // This procedure lives in IDPKG_SECURITY_LOG rather than
                            // IDPKG_SCAN_CONTROLS. Only GetControlsById and GetDomainValuesByIdNew
                            // call that package.
                            _cmdCommand.CommandText = "IDPKG_SECURITY_LOG.GET_FORM_CONTROL_BY_ID";


                            _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                            _ID.Direction = ParameterDirection.Input;
                            _ID.Value = ID;

                            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                            _USERNAME.Direction = ParameterDirection.Input;
                            _USERNAME.Value = USERNAME;

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CompanyID;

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


                            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(Result);
                            Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                            if (Error != null && Error != "null")
                            {
                                throw new Exception(Error.ToString());
                            }
                            else
                            {
                                return Result;
                            }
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
        /// Fetches rows from IDPKG_SECURITY_LOG.GET_DOMAIN_VALUES keyed by ID and ControlID, with
        /// application, user and company passed as further inputs. It returns the cursor rows as a
        /// DataSet, or throws the wrapped error.
        /// </summary>
        public DataSet GetDomainValuesByIdNew(int ID, int ControlID, string USERNAME, int CompanyID, int appID)
        {
            DataSet Result = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();

            string Error = "";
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
                            _cmdCommand.CommandText = "IDPKG_SECURITY_LOG.GET_DOMAIN_VALUES";


                            _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                            _ID.Direction = ParameterDirection.Input;
                            _ID.Value = ID;

                            _CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", OracleDbType.Int32);
                            _CONTROL_ID.Direction = ParameterDirection.Input;
                            _CONTROL_ID.Value = ControlID;

                            // The application id is added before the user name, in a different
                            // order from the method's own argument list. Name binding makes this
                            // ordering irrelevant to the procedure.
                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            _CAM_APP_ID.Value = appID;

                            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                            _USERNAME.Direction = ParameterDirection.Input;
                            _USERNAME.Value = USERNAME;

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CompanyID;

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


                            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // Fill runs GET_DOMAIN_VALUES with all five inputs bound. Any row
                            // filtering happens inside the procedure, not here.
                            _dataAdapter.Fill(Result);
                            Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                            if (Error != null && Error != "null")
                            {
                                throw new Exception(Error.ToString());
                            }
                            else
                            {
                                return Result;
                            }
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
        /// Runs GET_ACCESSIBLE_FORMS for a form code, user, company and application, and returns
        /// the number the procedure writes to P_COUNT. No cursor is bound, so the procedure is run
        /// with ExecuteNonQuery instead of through an adapter. The returned count is left for
        /// callers to interpret.
        /// </summary>
        public int CheckPageAccessForUser(string CAM_FRM_CODE, string USERNAME, int CRG_COM_ID, int CAM_APP_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();
            string Error = "";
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
                            _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS.GET_ACCESSIBLE_FORMS";

                            _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", OracleDbType.Varchar2);
                            _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                            _CAM_FRM_CODE.Value = CAM_FRM_CODE;

                            // P_COUNT sits between the inputs in the Add order. Because of name
                            // binding that position does not matter, and its starting DBNull only
                            // fills the slot before execution.
                            _COUNT = _cmdCommand.Parameters.Add("P_COUNT", OracleDbType.Int32);
                            _COUNT.Direction = ParameterDirection.Output;
                            _COUNT.Value = DBNull.Value;

                            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                            _USERNAME.Direction = ParameterDirection.Input;
                            _USERNAME.Value = USERNAME;

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;

                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            _CAM_APP_ID.Value = CAM_APP_ID;

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;
                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;


                            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                            _cmdCommand.BindByName = true;
                            // ExecuteNonQuery runs the procedure without reading any rows. Its
                            // output parameters, P_COUNT and the error outputs, hold the
                            // procedure's values once it returns.
                            _cmdCommand.ExecuteNonQuery();
                            Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                            if (Error != null && Error != "null")
                            {
                                throw new Exception(Error.ToString());
                            }
                            else
                            {
                                // The count is read as text and parsed: an output of 3 gives "3"
                                // and the method returns 3. If P_COUNT comes back NULL, its text
                                // is "null", int.Parse throws a FormatException, and the catch
                                // below logs and wraps it like any other failure.
                                return int.Parse(_cmdCommand.Parameters["P_COUNT"].Value.ToString());
                            }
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
        /// Lists the controls recorded for one form code through GET_FORM_CONTROLS_BY_FORM_CODE. No
        /// user, company or application is sent, so the result cannot vary with who is asking.
        /// </summary>
        public DataSet GetFormControlsByFormCode(string FormCode)
        {

            DataSet Result = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();

            string Error = "";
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
                            _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS.GET_FORM_CONTROLS_BY_FORM_CODE";


                            // The form code is the only input, bound under P_CAM_FRM_CODE. An
                            // empty or null FormCode is passed on unchanged.
                            _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", OracleDbType.Varchar2);
                            _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                            _CAM_FRM_CODE.Value = FormCode;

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


                            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(Result);
                            Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                            if (Error != null && Error != "null")
                            {
                                throw new Exception(Error.ToString());
                            }
                            else
                            {
                                return Result;
                            }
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
        /// Registers a control on a form through IDPKG_SCAN_CONTROLS.INS_FORM_CONTROLS and returns
        /// the id the procedure writes to P_ID. Only a connection and a command are created,
        /// because no rows are read back.
        /// </summary>
        public int InsertControls(string ControlID, string FormCode, decimal ControlType, decimal ParentID)
        {

            int Result = 0;
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            string Error = "";
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // Write methods like this one have one less using level than the readers.
                        // Only the connection and the command need disposing.
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SCAN_CONTROLS.INS_FORM_CONTROLS";


                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;
                        // P_ID is an output declared Varchar2 with a 200-character buffer. The new
                        // id therefore comes back as text and is converted to an int after
                        // execution.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Varchar2);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Size = 200;
                        _ID.Value = null;


                        // ControlID is sent three times, as P_CONTROL_ID, P_NAME and P_NAME2, so
                        // the procedure receives the same text in all three. For example, passing
                        // "btnSave" sets all three to "btnSave".
                        _CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", OracleDbType.Varchar2);
                        _CONTROL_ID.Direction = ParameterDirection.Input;
                        _CONTROL_ID.Value = ControlID;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = ControlID;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = ControlID;

                        _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", OracleDbType.Varchar2);
                        _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                        _CAM_FRM_CODE.Value = FormCode;

                        // P_IS_PRINT_CONTROL and P_LIST_ITEM_VALUE are always sent as database
                        // NULL. This method has no arguments for them.
                        _IS_PRINT_CONTROL = _cmdCommand.Parameters.Add("P_IS_PRINT_CONTROL", OracleDbType.Int32);
                        _IS_PRINT_CONTROL.Direction = ParameterDirection.Input;
                        _IS_PRINT_CONTROL.Value = DBNull.Value;

                        _LIST_ITEM_VALUE = _cmdCommand.Parameters.Add("P_LIST_ITEM_VALUE", OracleDbType.Varchar2);
                        _LIST_ITEM_VALUE.Direction = ParameterDirection.Input;
                        _LIST_ITEM_VALUE.Value = DBNull.Value;

                        _PARENT_CONTROL = _cmdCommand.Parameters.Add("P_PARENT_CONTROL", OracleDbType.Int32);
                        _PARENT_CONTROL.Direction = ParameterDirection.Input;
                        // A ParentID of -1 stands for no parent and is sent as NULL; any other
                        // value, such as 17, is sent as it is. The (object) cast gives both
                        // branches of the conditional a common type, which is needed for the mix
                        // of a decimal and DBNull to compile.
                        _PARENT_CONTROL.Value = (ParentID != -1) ? ParentID : (object)DBNull.Value;

                        _CONTROL_TYPE = _cmdCommand.Parameters.Add("P_CONTROL_TYPE", OracleDbType.Int32);
                        _CONTROL_TYPE.Direction = ParameterDirection.Input;
                        // ControlType is a decimal while the parameter is declared Int32. The
                        // provider converts it when binding.
                        _CONTROL_TYPE.Value = ControlType;


                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;
                        // ExecuteNonQuery runs the insert. The error and id outputs are available
                        // once it returns.
                        _cmdCommand.ExecuteNonQuery();
                        // Convert.ToInt32 parses the returned text, so "1024" gives 1024. This
                        // runs before P_ERROR_MSG is checked. If the text is not a number, the
                        // FormatException from this line is what reaches the catch and the log.
                        Result = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (Error != null && Error != "null")
                        {
                            throw new Exception(Error.ToString());
                        }
                        else
                        {
                            return Result;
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
        /// Reads the control actions of form FrmCode for group CSR_GRP_ID and company CRG_COM_ID
        /// from DBPKG_ON_SPOT_SECURITY.GET_CONTROLS_ACTIONS. It is the only reader in this class
        /// that gives a group id as an input to a cursor procedure alongside the company.
        /// </summary>
        public DataSet OnSpotSecurityGetControlActionsByFrmCode(int CRG_COM_ID, int CSR_GRP_ID, string FrmCode)
        {
            DataSet Result = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();

            string Error = "";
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
                            _cmdCommand.CommandText = "DBPKG_ON_SPOT_SECURITY.GET_CONTROLS_ACTIONS";

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;

                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input;
                            _CSR_GRP_ID.Value = CSR_GRP_ID;

                            _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", OracleDbType.Varchar2);
                            _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                            _CAM_FRM_CODE.Value = FrmCode;
                            
                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            // The error outputs here get 4000-character buffers instead of the 200
                            // used elsewhere. Messages from this procedure longer than 200
                            // characters therefore still have room.
                            _ERR_CODE.Size = 4000;
                            _ERR_CODE.Value = null;
                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 4000;
                            _ERR_MSG.Value = null;
                            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                            _RefCursor.Direction = ParameterDirection.Output;
                            _RefCursor.Value = null;


                            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // Fill loads the actions from GET_CONTROLS_ACTIONS, scoped by the
                            // company, group and form code bound above. P_ERROR_MSG is examined
                            // only afterwards.
                            _dataAdapter.Fill(Result);
                            Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                            if (Error != null && Error != "null")
                            {
                                throw new Exception(Error.ToString());
                            }
                            else
                            {
                                return Result;
                            }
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
        /// Returns the domain values that GET_NOT_ALLOWED_DOMAIN_VALUES gives for one control,
        /// group and domain. The group id goes through the _CSR_GRP_ID field but is bound as
        /// P_GROUP_ID here, whereas the DBPKG_ON_SPOT_SECURITY procedures take P_CSR_GRP_ID.
        /// </summary>
        public DataSet OnSpotSecurityGetNotAllowedDomainValues(int CSR_CONTROL_ID, int CSR_GRP_ID, int CAM_DOM_ID)
        {
            DataSet Result = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();

            string Error = "";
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


                            // P_CSR_CONTROL_ID is the control argument name for both domain value
                            // procedures in IDPKG_SCAN_CONTROLS. Other methods use P_CONTROL_ID
                            // for their procedures.
                            _CSR_CONTROL_ID = _cmdCommand.Parameters.Add("P_CSR_CONTROL_ID", OracleDbType.Int32);
                            _CSR_CONTROL_ID.Direction = ParameterDirection.Input;
                            _CSR_CONTROL_ID.Value = CSR_CONTROL_ID;

                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_GROUP_ID", OracleDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input;
                            _CSR_GRP_ID.Value = CSR_GRP_ID;

                            _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", OracleDbType.Int32);
                            _CAM_DOM_ID.Direction = ParameterDirection.Input;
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


                            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // The cursor returned by GET_NOT_ALLOWED_DOMAIN_VALUES fills Result
                            // for the one control, group and domain bound above.
                            _dataAdapter.Fill(Result);
                            Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                            if (Error != null && Error != "null")
                            {
                                throw new Exception(Error.ToString());
                            }
                            else
                            {
                                return Result;
                            }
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
        /// Takes the same arguments and bindings as OnSpotSecurityGetNotAllowedDomainValues but
        /// calls GET_ALLOWED_DOMAIN_VALUES. A caller that needs both lists has to make two separate
        /// round trips.
        /// </summary>
        public DataSet OnSpotSecurityGetAllowedDomainValues(int CSR_CONTROL_ID, int CSR_GRP_ID, int CAM_DOM_ID)
        {
            DataSet Result = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();

            string Error = "";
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


                            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // Fill loads the rows from GET_ALLOWED_DOMAIN_VALUES. The three inputs
                            // are identical to those sent to GET_NOT_ALLOWED_DOMAIN_VALUES.
                            _dataAdapter.Fill(Result);
                            Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                            if (Error != null && Error != "null")
                            {
                                throw new Exception(Error.ToString());
                            }
                            else
                            {
                                return Result;
                            }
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
        /// Reads control ordering rows for form CAM_FORM_CODE and company CRG_COM_ID from
        /// GET_CONTROLS_ORDERS. The form code is bound as P_CAM_FORM_CODE, the same name the order
        /// insert, update and reset methods below use, rather than P_CAM_FRM_CODE.
        /// </summary>
        public DataSet OnSpotSecurityGetControlsOrder(string CAM_FORM_CODE, int CRG_COM_ID)
        {
            DataSet Result = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();

            string Error = "";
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
                            _cmdCommand.CommandText = "DBPKG_ON_SPOT_SECURITY.GET_CONTROLS_ORDERS";


                            _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FORM_CODE", OracleDbType.Varchar2);
                            _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                            _CAM_FRM_CODE.Value = CAM_FORM_CODE;

                            _CONTAINER_CODE = _cmdCommand.Parameters.Add("P_CONTAINER_CODE", OracleDbType.Varchar2);
                            _CONTAINER_CODE.Direction = ParameterDirection.Input;
                            // This method never supplies a container code: P_CONTAINER_CODE is
                            // bound with a null Value on every call. Any narrowing by container is
                            // left to the procedure.
                            _CONTAINER_CODE.Value = null;

                            // The company id is bound to a parameter declared Varchar2 here, while
                            // the order insert, update and reset methods bind it as Int32.
                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Varchar2);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;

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


                            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(Result);
                            Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                            if (Error != null && Error != "null")
                            {
                                throw new Exception(Error.ToString());
                            }
                            else
                            {
                                return Result;
                            }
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
        /// Returns the groups that GET_ALL_GROUPS yields for company CRG_COM_ID. As in
        /// OnSpotSecurityGetControlsOrder, the company id is bound to a parameter declared
        /// Varchar2.
        /// </summary>
        public DataSet OnSpotSecurityGetAllGroups(int CRG_COM_ID)
        {
            DataSet Result = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();

            string Error = "";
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
                            _cmdCommand.CommandText = "DBPKG_ON_SPOT_SECURITY.GET_ALL_GROUPS";


                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Varchar2);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;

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


                            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // Fill loads the group rows for the single company bound above into
                            // Result.
                            _dataAdapter.Fill(Result);
                            Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                            if (Error != null && Error != "null")
                            {
                                throw new Exception(Error.ToString());
                            }
                            else
                            {
                                return Result;
                            }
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
        /// Reads the actions of one control through GET_ACTIONS_BY_CONTROL_ID, with the control id
        /// as its only input. Here the error outputs are added before that input, which works
        /// because of name binding.
        /// </summary>
        public DataSet OnSpotSecurityGetActionByID(int CONTROL_ID)
        {
            DataSet Result = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();

            string Error = "";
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
                            _cmdCommand.CommandText = "DBPKG_ON_SPOT_SECURITY.GET_ACTIONS_BY_CONTROL_ID";

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;
                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;

                            // The control id travels through the _CSR_CONTROL_ID field but is
                            // bound as P_CONTROL_ID, the name this procedure takes.
                            _CSR_CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", OracleDbType.Int32);
                            _CSR_CONTROL_ID.Direction = ParameterDirection.Input;
                            _CSR_CONTROL_ID.Value = CONTROL_ID;

                            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                            _RefCursor.Direction = ParameterDirection.Output;
                            _RefCursor.Value = null;


                            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(Result);
                            Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                            if (Error != null && Error != "null")
                            {
                                throw new Exception(Error.ToString());
                            }
                            else
                            {
                                return Result;
                            }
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
        /// Sends the same control registration as InsertControls to
        /// DBPKG_ON_SPOT_SECURITY.INS_FORM_CONTROLS. P_PARENT_CONTROL and P_CONTROL_TYPE are always
        /// NULL here, and the method returns 0 on success instead of the new id.
        /// </summary>
        public int OnSpotSecurityInsertControls(string ControlID, string FormCode)
        {

            int Result = 0;
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            string Error = "";
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_ON_SPOT_SECURITY.INS_FORM_CONTROLS";


                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;
                        // P_ID is bound as a Varchar2 output with a 200-character buffer, as in
                        // InsertControls, so the procedure has somewhere to write the id.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Varchar2);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Size = 200;
                        _ID.Value = null;


                        _CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", OracleDbType.Varchar2);
                        _CONTROL_ID.Direction = ParameterDirection.Input;
                        _CONTROL_ID.Value = ControlID;

                        // As in InsertControls, ControlID is repeated into P_NAME and P_NAME2, so
                        // all three text inputs carry the same value.
                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = ControlID;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = ControlID;

                        _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", OracleDbType.Varchar2);
                        _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                        _CAM_FRM_CODE.Value = FormCode;

                        _IS_PRINT_CONTROL = _cmdCommand.Parameters.Add("P_IS_PRINT_CONTROL", OracleDbType.Int32);
                        _IS_PRINT_CONTROL.Direction = ParameterDirection.Input;
                        _IS_PRINT_CONTROL.Value = DBNull.Value;

                        _LIST_ITEM_VALUE = _cmdCommand.Parameters.Add("P_LIST_ITEM_VALUE", OracleDbType.Varchar2);
                        _LIST_ITEM_VALUE.Direction = ParameterDirection.Input;
                        _LIST_ITEM_VALUE.Value = DBNull.Value;

                        // The parent and the control type cannot be given through this method.
                        // Both are bound as database NULL whatever the caller wants.
                        _PARENT_CONTROL = _cmdCommand.Parameters.Add("P_PARENT_CONTROL", OracleDbType.Int32);
                        _PARENT_CONTROL.Direction = ParameterDirection.Input;
                        _PARENT_CONTROL.Value = DBNull.Value;

                        _CONTROL_TYPE = _cmdCommand.Parameters.Add("P_CONTROL_TYPE", OracleDbType.Int32);
                        _CONTROL_TYPE.Direction = ParameterDirection.Input;
                        _CONTROL_TYPE.Value = DBNull.Value;


                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The id written to P_ID is not read here. Result is fixed at 0, so
                        // callers cannot learn the new id through this method.
                        Result = 0;
                        Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (Error != null && Error != "null")
                        {
                            throw new Exception(Error.ToString());
                        }
                        else
                        {
                            return Result;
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
        /// Stores an action for a control and group through
        /// DBPKG_ON_SPOT_SECURITY.INSERT_CSR_CONTROLS_ACTIONS, sending the domain, application,
        /// CAM_SMU_ID, company, override flag and creator fields. It returns 0 when P_ERROR_MSG
        /// comes back NULL and throws otherwise.
        /// </summary>
        public int OnSpotSecurityInsertControlAction(int CSR_GRP_ID, int Control_ID, int ACTION_TYPE, int CAM_DOM_ID, int CAM_APP_ID, int CAM_SMU_ID, int CRG_COM_ID, int OVERRIDE_BUSINESS_VISIBILTY,
            string CREATED_BY, DateTime CREATION_DATE)
        {
            int Result = 0;
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            string Error = "";
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_ON_SPOT_SECURITY.INSERT_CSR_CONTROLS_ACTIONS";


                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = CSR_GRP_ID;

                        _CSR_CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", OracleDbType.Int32);
                        _CSR_CONTROL_ID.Direction = ParameterDirection.Input;
                        _CSR_CONTROL_ID.Value = Control_ID;

                        _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", OracleDbType.Int32);
                        _CAM_DOM_ID.Direction = ParameterDirection.Input;
                        // A CAM_DOM_ID of 0 stands for no domain and is sent as NULL; for example,
                        // 0 sends NULL and 12 sends 12. The cast to object lets the conditional
                        // return either DBNull or the boxed int.
                        _CAM_DOM_ID.Value = (CAM_DOM_ID == 0) ? DBNull.Value : (object)CAM_DOM_ID;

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

                        // This overload binds P_OVERRIDE_BUSINESS_VISIBILITY, while
                        // OnSpotSecurityUpdateControlAction binds P_OVERRIDE_BUSINESS_VISIBILTY.
                        // Under name binding, each string has to equal the argument name of its
                        // own procedure.
                        _OVERRIDE_BUSINESS_VISIBILTY = _cmdCommand.Parameters.Add("P_OVERRIDE_BUSINESS_VISIBILITY", OracleDbType.Int32);
                        _OVERRIDE_BUSINESS_VISIBILTY.Direction = ParameterDirection.Input;
                        _OVERRIDE_BUSINESS_VISIBILTY.Value = OVERRIDE_BUSINESS_VISIBILTY;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CREATED_BY;

                        // CREATION_DATE is sent as an Oracle DATE, which keeps date and time to
                        // the whole second. The timestamp comes from the caller, not from the
                        // database clock.
                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = CREATION_DATE;


                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (Error != null && Error != "null")
                        {
                            throw new Exception(Error.ToString());
                        }
                        else
                        {
                            // Result is never assigned after its declaration, so a successful
                            // insert always returns 0. Failure is signalled only by the exception.
                            return Result;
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
        /// Saves a sorting order for one container on form Form in company CRG_COM_ID through
        /// INS_CSR_CONTROLS_ORDERS, together with creator and creation date. It returns 0 on
        /// success.
        /// </summary>
        public int OnSpotSecurityInsertControlOrder(string Form, string CONTAINER_CODE, string SORTING_ORDER, int CRG_COM_ID,
            string CREATED_BY, DateTime CREATION_DATE)
        {
            int Result = 0;
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            string Error = "";
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_ON_SPOT_SECURITY.INS_CSR_CONTROLS_ORDERS";


                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FORM_CODE", OracleDbType.Varchar2);
                        _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                        _CAM_FRM_CODE.Value = Form;

                        _SORTING_ORDER = _cmdCommand.Parameters.Add("P_SORTING_ORDER", OracleDbType.Varchar2);
                        _SORTING_ORDER.Direction = ParameterDirection.Input;
                        // SORTING_ORDER is a string passed through unchanged. This method neither
                        // parses nor checks its format, so the procedure decides what text is
                        // acceptable.
                        _SORTING_ORDER.Value = SORTING_ORDER;

                        _CONTAINER_CODE = _cmdCommand.Parameters.Add("P_CONTAINER_CODE", OracleDbType.Varchar2);
                        _CONTAINER_CODE.Direction = ParameterDirection.Input;
                        _CONTAINER_CODE.Value = CONTAINER_CODE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CREATED_BY;

                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = CREATION_DATE;


                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;
                        // ExecuteNonQuery runs the insert of the order row. P_ERROR_MSG is then
                        // checked in the same way as for every other procedure here.
                        _cmdCommand.ExecuteNonQuery();
                        Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (Error != null && Error != "null")
                        {
                            throw new Exception(Error.ToString());
                        }
                        else
                        {
                            return Result;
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
        /// Uses the same bindings as OnSpotSecurityInsertControlOrder plus P_MODIFIED_BY and
        /// P_MODIFICATION_DATE, and calls UPD_CSR_CONTROLS_ORDERS. The creator and creation date
        /// are sent again on every update, so callers must supply them too.
        /// </summary>
        public int OnSpotSecurityUpdateControlOrder(string Form, string CONTAINER_CODE, string SORTING_ORDER, int CRG_COM_ID,
            string CREATED_BY, DateTime CREATION_DATE, string MODIFIED_BY, DateTime MODIFICATION_DATE)
        {
            int Result = 0;
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            string Error = "";
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_ON_SPOT_SECURITY.UPD_CSR_CONTROLS_ORDERS ";


                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FORM_CODE", OracleDbType.Varchar2);
                        _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                        _CAM_FRM_CODE.Value = Form;

                        _SORTING_ORDER = _cmdCommand.Parameters.Add("P_SORTING_ORDER", OracleDbType.Varchar2);
                        _SORTING_ORDER.Direction = ParameterDirection.Input;
                        _SORTING_ORDER.Value = SORTING_ORDER;

                        _CONTAINER_CODE = _cmdCommand.Parameters.Add("P_CONTAINER_CODE", OracleDbType.Varchar2);
                        _CONTAINER_CODE.Direction = ParameterDirection.Input;
                        _CONTAINER_CODE.Value = CONTAINER_CODE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CREATED_BY;

                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = CREATION_DATE;

                        // The modifier fields are the only inputs that differ from the order
                        // insert. Both dates are bound as Oracle DATE, which keeps whole seconds.
                        _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", OracleDbType.Varchar2);
                        _MODIFIED_BY.Direction = ParameterDirection.Input;
                        _MODIFIED_BY.Value = MODIFIED_BY;

                        _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", OracleDbType.Date);
                        _MODIFICATION_DATE.Direction = ParameterDirection.Input;
                        _MODIFICATION_DATE.Value = MODIFICATION_DATE;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (Error != null && Error != "null")
                        {
                            throw new Exception(Error.ToString());
                        }
                        else
                        {
                            return Result;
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
        /// Calls RESET_CSR_CONTROLS_ORDERS with only a company and a form code. Unlike the order
        /// insert and update, it takes no container or sorting order, so its inputs narrow it to a
        /// company and form alone.
        /// </summary>
        public int OnSpotSecurityResetControlOrder(int CRG_COM_ID, string form)
        {
            int Result = 0;
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            string Error = "";
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_ON_SPOT_SECURITY.RESET_CSR_CONTROLS_ORDERS";


                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;


                        // The company id is bound as Int32 here, matching the order insert and
                        // update but not the order reader, which binds it as Varchar2.
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FORM_CODE", OracleDbType.Varchar2);
                        _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                        _CAM_FRM_CODE.Value = form;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (Error != null && Error != "null")
                        {
                            throw new Exception(Error.ToString());
                        }
                        else
                        {
                            return Result;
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
        /// Calls DELETE_CONTROLS_ACTIONS for one control and group, and returns 0 when no error
        /// message comes back. The control id goes through the _CONTROL_ID field rather than
        /// _CSR_CONTROL_ID. That only changes the field used; the bound name is P_CONTROL_ID either
        /// way.
        /// </summary>
        public int OnSpotSecurityDeleteControlAction(int Control_ID, int Group_ID)
        {
            int Result = 0;
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            string Error = "";
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_ON_SPOT_SECURITY.DELETE_CONTROLS_ACTIONS";


                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;


                        _CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", OracleDbType.Int32);
                        _CONTROL_ID.Direction = ParameterDirection.Input;
                        _CONTROL_ID.Value = Control_ID;

                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = Group_ID;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;
                        // ExecuteNonQuery runs the delete. No row count is read, so success means
                        // only that P_ERROR_MSG came back NULL, whether or not anything matched.
                        _cmdCommand.ExecuteNonQuery();
                        Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (Error != null && Error != "null")
                        {
                            throw new Exception(Error.ToString());
                        }
                        else
                        {
                            return Result;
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
        /// Updates the action row identified by ID through UPDATE_CSR_CONTROLS_ACTIONS. It sends
        /// the same fields as the longer insert overload, but with modifier and modification date
        /// in place of creator and creation date.
        /// </summary>
        public int OnSpotSecurityUpdateControlAction(int ID, int CSR_GRP_ID, int Control_ID, int ACTION_TYPE, int CAM_DOM_ID, int CAM_APP_ID, int CAM_SMU_ID, int CRG_COM_ID, int OVERRIDE_BUSINESS_VISIBILTY,
           string MODIFIED_BY, DateTime MODIFICATION_DATE)
        {
            int Result = 0;
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            string Error = "";
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_ON_SPOT_SECURITY.UPDATE_CSR_CONTROLS_ACTIONS";


                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        // Here P_ID is an Int32 input naming the row to change, unlike the insert
                        // methods, where P_ID is a Varchar2 output.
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
                        // As in the inserts, a CAM_DOM_ID of 0 reaches the procedure as NULL. An
                        // update with 0 therefore asks for the domain to be NULL rather than the
                        // domain value 0.
                        _CAM_DOM_ID.Value = (CAM_DOM_ID == 0) ? DBNull.Value : (object)CAM_DOM_ID;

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

                        // The override flag is bound as P_OVERRIDE_BUSINESS_VISIBILTY for this
                        // procedure. The longer insert overload uses
                        // P_OVERRIDE_BUSINESS_VISIBILITY for its procedure.
                        _OVERRIDE_BUSINESS_VISIBILTY = _cmdCommand.Parameters.Add("P_OVERRIDE_BUSINESS_VISIBILTY", OracleDbType.Int32);
                        _OVERRIDE_BUSINESS_VISIBILTY.Direction = ParameterDirection.Input;
                        _OVERRIDE_BUSINESS_VISIBILTY.Value = OVERRIDE_BUSINESS_VISIBILTY;

                        _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", OracleDbType.Varchar2);
                        _MODIFIED_BY.Direction = ParameterDirection.Input;
                        _MODIFIED_BY.Value = MODIFIED_BY;

                        _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", OracleDbType.Date);
                        _MODIFICATION_DATE.Direction = ParameterDirection.Input;
                        _MODIFICATION_DATE.Value = MODIFICATION_DATE;


                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (Error != null && Error != "null")
                        {
                            throw new Exception(Error.ToString());
                        }
                        else
                        {
                            return Result;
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
        /// This overload has no override flag and calls
        /// IDPKG_SCAN_CONTROLS.INS_CSR_CONTROLS_ACTIONS instead of the DBPKG_ON_SPOT_SECURITY
        /// procedure. C# picks it when nine arguments are passed and picks the other overload when
        /// ten are passed.
        /// </summary>
        public int OnSpotSecurityInsertControlAction(int CSR_GRP_ID, int Control_ID, int ACTION_TYPE, int CAM_DOM_ID, int CAM_APP_ID, int CAM_SMU_ID, int CRG_COM_ID,
            string CREATED_BY, DateTime CREATION_DATE)
        {
            int Result = 0;
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            string Error = "";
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

                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = CSR_GRP_ID;

                        _CSR_CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", OracleDbType.Int32);
                        _CSR_CONTROL_ID.Direction = ParameterDirection.Input;
                        _CSR_CONTROL_ID.Value = Control_ID;

                        _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", OracleDbType.Int32);
                        _CAM_DOM_ID.Direction = ParameterDirection.Input;
                        // As in the other action writes, a CAM_DOM_ID of 0 is sent as NULL, and
                        // any other value is sent as it is.
                        _CAM_DOM_ID.Value = (CAM_DOM_ID == 0) ? DBNull.Value : (object)CAM_DOM_ID;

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

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CREATED_BY;

                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = CREATION_DATE;


                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (Error != null && Error != "null")
                        {
                            throw new Exception(Error.ToString());
                        }
                        else
                        {
                            // Result keeps its starting 0, so success returns 0 just as in the
                            // ten-argument overload.
                            return Result;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }
    }
}
