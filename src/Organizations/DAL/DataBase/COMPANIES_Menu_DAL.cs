/*
 * Runs stored procedures in the Oracle package IDPKG_MENU_BUILDERS. They insert, delete and
 * reorder a company's menu entries and list assigned and unassigned entries at five nested levels.
 * Each deeper level adds one key to the company ID: the application ID, then the system, module
 * and form codes. Every method puts a new connection, command and parameter set into shared
 * instance fields, binds parameters by name, runs the call and then reads the P_ERROR_MSG output.
 * Any text there other than "null" is thrown as an exception, which the catch block passes to
 * LogLibrary.WriteErrorLog before rethrowing a new exception.
 */
#region NameSpaces
using OBRITIX.Framework.Common;
using Oracle.DataAccess.Client;
using System;
using System.Data;
using JalvoTro.DAL;
#endregion

namespace Organizations.DAL.DataBase
{

    /// <summary>
    /// Data access for menu building, with one public method per stored procedure. No method relies
    /// on what an earlier call left in the fields, because each one assigns every connection,
    /// command and parameter field it touches before using it. Callers may therefore invoke the
    /// methods in any order. After a call returns, the fields still refer to that call's objects,
    /// which its using blocks have already disposed.
    /// </summary>
    internal class COMPANIES_Menu_DAL
    {

        #region Variables

        #region Common
        /// <summary>
        /// Output parameter for the procedure's error text. P_ERROR_MSG is the output that every
        /// method reads back by name after execution, and any value other than the text "null" is
        /// turned into an exception.
        /// </summary>
        OracleParameter _ERR_MSG;
        /// <summary>
        /// Output parameter bound to P_ERROR_CODE in every call with a 200-character buffer. The
        /// success tests after execution look only at P_ERROR_MSG, never at this code.
        /// </summary>
        OracleParameter _ERR_CODE;
        /// <summary>
        /// Control ID parameter, bound by Delete and Insert. It is declared among the common fields
        /// but handled like the other menu keys.
        /// </summary>
        OracleParameter _CAM_FRM_CL_ID;
        /// <summary>
        /// Field initializer that runs once, when the instance is constructed. A later change to
        /// UtilitiesDAL.OracleConnectionString therefore reaches only instances created after that
        /// change.
        /// </summary>
        String _ConnectionString = UtilitiesDAL.OracleConnectionString;
        /// <summary>
        /// Each method assigns a new OracleConnection here and wraps it in a using block. Whatever
        /// state the connection reaches during the call, it is disposed when the method returns or
        /// throws.
        /// </summary>
        OracleConnection _conConnection;
        /// <summary>
        /// Holds the command for the current call. It is replaced at the start of every method and
        /// disposed by the method's using block.
        /// </summary>
        OracleCommand _cmdCommand;
        OracleDataReader _dtrDataReader;
        /// <summary>
        /// Assigned only by the Get methods. There, Fill runs the command and loads the rows
        /// returned through P_REF_CURSOR into a DataSet.
        /// </summary>
        OracleDataAdapter _dataAdapter;
        /// <summary>
        /// Output parameter of type RefCursor. OracleDataAdapter.Fill reads the cursor the
        /// procedure opens and turns its rows into a table of the DataSet.
        /// </summary>
        OracleParameter _RefCursor;
        OracleParameter _ID;

        #endregion

        #region CRG_COM_SYSTEM_MENU
        /// <summary>
        /// Company ID, the first key in every call. It is always bound as a non-null Int32, because
        /// every method takes it as a plain int.
        /// </summary>
        OracleParameter _CRG_COM_ID;

        /// <summary>
        /// Creator text, bound only by Insert and passed through as given.
        /// </summary>
        OracleParameter _CREATED_BY;
        /// <summary>
        /// Creation date, bound only by Insert as an Oracle DATE taken from the caller.
        /// </summary>
        OracleParameter _CREATION_DATE;

        OracleParameter _MODIFIED_BY;
        OracleParameter _MODIFICATION_DATE;

        OracleParameter _ERROR_CODE;
        OracleParameter _ERROR_MSG;

        /// <summary>
        /// Application ID. It is nullable in Delete, Insert and ChangeOrder, where null is sent as
        /// DBNull, and a plain int in every Get method.
        /// </summary>
        OracleParameter _CAM_APP_ID;
        /// <summary>
        /// System code. The Get methods from the module level downward require it, and it narrows
        /// each query below the application level.
        /// </summary>
        OracleParameter _CAM_SYS_CODE;
        /// <summary>
        /// Module code, bound by the form and control queries and by the three action methods.
        /// </summary>
        OracleParameter _CAM_MOD_CODE;
        /// <summary>
        /// Form code, the deepest string key. Only the control-level queries and the three action
        /// methods bind it.
        /// </summary>
        OracleParameter _CAM_FRM_CODE;
        /// <summary>
        /// Move argument for ChangeOrder. It is bound to P_DIRECTION exactly as received, and no
        /// range check happens in this class.
        /// </summary>
        OracleParameter _DIRECTION;
        #endregion

        #endregion

        #region Actions
        /// <summary>
        /// Deletes Menu item for Module / System /Application
        /// </summary>
        /// <param name="CRG_COM_ID">Company ID</param>
        /// <param name="CAM_APP_ID">Application ID</param>
        /// <param name="CAM_SYS_CODE">System Code</param>
        /// <param name="CAM_MOD_CODE">Module Code</param>
        /// <param name="CAM_FRM_CODE">Form Code</param>
        /// <param name="CAM_FRM_CL_ID">Control ID</param>

        public String Delete(int CRG_COM_ID, int? CAM_APP_ID, String CAM_SYS_CODE, String CAM_MOD_CODE, String CAM_FRM_CODE, int? CAM_FRM_CL_ID)
        {
            // Removes the menu entry identified by the company, application, system, module and
            // form keys and the control ID, by calling DEL_SYSTEM_MENUS. On success it returns the
            // text read from P_ERROR_MSG, which at that point can only be "null" because any other
            // text has already been thrown. The new connection and command go into the shared
            // fields, so the using blocks below dispose exactly these instances.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            String Error = "";
            try
            {
                // A using statement captures the object the field holds at this moment. Disposal
                // therefore reaches this connection even if the field is later reassigned.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        // The command text is the package-qualified procedure name. With
                        // CommandType.StoredProcedure, the provider builds the call from the
                        // parameters bound below instead of parsing SQL.
                        _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.DEL_SYSTEM_MENUS";

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        // A null application ID is sent as DBNull so that the procedure receives
                        // SQL NULL. For example, CAM_APP_ID = null binds DBNull, while CAM_APP_ID
                        // = 7 binds 7.
                        _CAM_APP_ID.Value = (CAM_APP_ID != null) ? CAM_APP_ID : Convert.DBNull;

                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        // The three code strings are bound as given. Unlike Insert and
                        // ChangeOrder, this method does not map an empty string to DBNull.
                        _CAM_SYS_CODE.Value = CAM_SYS_CODE;

                        _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", OracleDbType.Varchar2);
                        _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                        _CAM_MOD_CODE.Value = CAM_MOD_CODE;

                        _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", OracleDbType.Varchar2);
                        _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                        _CAM_FRM_CODE.Value = CAM_FRM_CODE;


                        _CAM_FRM_CL_ID = _cmdCommand.Parameters.Add("P_CAM_FRM_CL_ID", OracleDbType.Int32);
                        _CAM_FRM_CL_ID.Direction = ParameterDirection.Input;
                        // The nullable control ID is assigned directly, without the DBNull
                        // substitution used for the application ID above.
                        _CAM_FRM_CL_ID.Value = CAM_FRM_CL_ID;


                        // The error outputs are typed Char in this method, while the other methods
                        // use Varchar2. Size reserves room for 200 characters of returned text.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Char);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Char);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        // Every method hands its connection to UtilitiesDAL.ProcessConnection at
                        // this same point, after all parameters are bound and before the command
                        // is run.
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // BindByName makes ODP.NET match parameters by name instead of by
                        // position. The order in which they were added therefore need not follow
                        // the procedure signature. Delete adds the error outputs last, while the
                        // other methods add them first or in the middle, and all of them bind
                        // correctly.
                        _cmdCommand.BindByName = true;
                        // Runs the procedure without reading rows. The only results this method
                        // uses come back through the output parameters.
                        _cmdCommand.ExecuteNonQuery();

                        // The error output is converted to text without a null check on Value. The
                        // resulting string alone decides success or failure below.
                        Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        // Only the exact text "null" counts as success. Any other text, including
                        // an empty string, becomes the message of a new exception that the catch
                        // below logs.
                        if (Error != null && Error != "null")
                        {
                            throw new Exception(Error.ToString());
                        }
                        return Error;
                    }
                }
            }
            catch (Exception ex)
            {
                // WriteErrorLog receives the caught exception, and its returned string becomes the
                // new message. This method does not attach the original exception or its inner
                // exception to the new one.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }

        /// <summary>
        /// Creates Menu item for Module / System /Application
        /// </summary>
        /// <param name="ID">Menu item ID</param>
        /// <param name="CRG_COM_ID">Company ID</param>
        /// <param name="CAM_APP_ID">Application ID</param>
        /// <param name="CAM_SYS_CODE">System Code</param>
        /// <param name="CAM_MOD_CODE">Module Code</param>
        /// <param name="CAM_FRM_CODE">Form Code</param>
        /// <param name="CAM_FRM_CL_ID">Control ID</param>
        /// <param name="CREATED_BY">Created By</param>
        /// <param name="CREATION_DATE">Creation Date</param>
        public int Insert(int ID, int CRG_COM_ID, int? CAM_APP_ID, String CAM_SYS_CODE, String CAM_MOD_CODE, String CAM_FRM_CODE, int? CAM_FRM_CL_ID, String CREATED_BY, DateTime CREATION_DATE)
        {
            // Adds a menu entry through INS_SYSTEM_MENUS for the given company, application,
            // system, module, form and control keys, stamped with a creator and a date. The
            // returned _retVal stays 0 on every successful path, so success shows only as the
            // absence of an exception.
            int _retVal = 0;
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            String Error = "";
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.INS_SYSTEM_MENUS";

                        // The error outputs are bound before the inputs here. That order is
                        // harmless because BindByName is switched on before execution.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        // A nullable application ID maps null to DBNull. For example, null binds
                        // DBNull, while 3 binds 3.
                        _CAM_APP_ID.Value = (CAM_APP_ID != null) ? CAM_APP_ID : Convert.DBNull;

                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        // IsNullOrEmpty maps both null and "" to DBNull, so an empty system code
                        // reaches the procedure as NULL. The (object) cast gives both branches of
                        // the conditional a common type; DBNull and string have none, and the
                        // expression would not compile without it.
                        _CAM_SYS_CODE.Value = string.IsNullOrEmpty(CAM_SYS_CODE) ? (object)DBNull.Value : CAM_SYS_CODE;

                        _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", OracleDbType.Varchar2);
                        _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                        // The module code gets the same null-or-empty mapping to DBNull as the
                        // system code.
                        _CAM_MOD_CODE.Value = string.IsNullOrEmpty(CAM_MOD_CODE) ? (object)DBNull.Value : CAM_MOD_CODE;

                        _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", OracleDbType.Varchar2);
                        _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                        // The form code follows the same rule, so only a non-empty form code is
                        // sent as text.
                        _CAM_FRM_CODE.Value = string.IsNullOrEmpty(CAM_FRM_CODE) ? (object)DBNull.Value : CAM_FRM_CODE;

                        _CAM_FRM_CL_ID = _cmdCommand.Parameters.Add("P_CAM_FRM_CL_ID", OracleDbType.Int32);
                        _CAM_FRM_CL_ID.Direction = ParameterDirection.Input;
                        // The control ID gets the same null-to-DBNull mapping as the application
                        // ID. For example, null binds DBNull, while 12 binds 12.
                        _CAM_FRM_CL_ID.Value = (CAM_FRM_CL_ID != null) ? CAM_FRM_CL_ID : Convert.DBNull;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        // The creator text is bound as given, with no empty-string mapping, unlike
                        // the menu codes above it.
                        _CREATED_BY.Value = CREATED_BY;

                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        // The date comes from the caller and is bound as an Oracle DATE. This
                        // method does not substitute the current time.
                        _CREATION_DATE.Value = CREATION_DATE;

                        // The connection is prepared only after every parameter has been added,
                        // which is the same step order the other methods follow.
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();

                        // The text of the message output is read back the same way as in Delete,
                        // and the same "null" rule decides the outcome.
                        Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        // Any text other than "null" abandons the success path, so the close and
                        // the return below are skipped.
                        if (Error != null && Error != "null")
                        {
                            throw new Exception(Error.ToString());
                        }

                        // The explicit Close runs before returning. The enclosing using blocks
                        // then dispose the connection and the command as well.
                        _conConnection.Close();

                        // The return carries no value from the database. Reaching this line
                        // without an exception is what signals success.
                        return _retVal;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The rethrown exception carries WriteErrorLog's returned string as its message
                // and ex.InnerException as its inner exception, not ex itself. For an exception
                // raised by the message check above, that inner value is null, because that
                // exception was built from a string alone.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Changes Menu item Order
        /// </summary>
        /// <param name="CRG_COM_ID">Company ID</param>
        /// <param name="CAM_APP_ID">Application ID</param>
        /// <param name="CAM_SYS_CODE">System Code</param>
        /// <param name="CAM_MOD_CODE">Module Code</param>
        /// <param name="CAM_FRM_CODE">Form Code</param>
        /// <param name="DIRECTION">Order</param>
        public String ChangeOrder(int CRG_COM_ID, int? CAM_APP_ID, String CAM_SYS_CODE, String CAM_MOD_CODE, String CAM_FRM_CODE, int DIRECTION)
        {
            // Calls MODIFY_MENU_ORDER for the entry identified by the company, application,
            // system, module and form keys, passing DIRECTION unchanged. It returns the
            // P_ERROR_MSG text, which on success is always "null" because any other text is thrown
            // first.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            String Error = "";
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.MODIFY_MENU_ORDER";

                        // The error outputs are bound first, as in Insert, and each has a
                        // 200-character Varchar2 buffer.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        // The nullable application ID follows the same null-to-DBNull rule as in
                        // the other action methods.
                        _CAM_APP_ID.Value = (CAM_APP_ID != null) ? CAM_APP_ID : Convert.DBNull;

                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        // Null or empty codes become DBNull here, as in Insert. For example,
                        // passing "" for the system code binds NULL, not an empty string.
                        _CAM_SYS_CODE.Value = string.IsNullOrEmpty(CAM_SYS_CODE) ? (object)DBNull.Value : CAM_SYS_CODE;

                        _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", OracleDbType.Varchar2);
                        _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                        _CAM_MOD_CODE.Value = string.IsNullOrEmpty(CAM_MOD_CODE) ? (object)DBNull.Value : CAM_MOD_CODE;

                        _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", OracleDbType.Varchar2);
                        _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                        // The form code is the deepest key in this call. A null or empty form code
                        // is sent as NULL like the other codes.
                        _CAM_FRM_CODE.Value = string.IsNullOrEmpty(CAM_FRM_CODE) ? (object)DBNull.Value : CAM_FRM_CODE;

                        _DIRECTION = _cmdCommand.Parameters.Add("P_DIRECTION", OracleDbType.Int32);
                        _DIRECTION.Direction = ParameterDirection.Input;
                        // DIRECTION is sent as an Int32 with no validation in this method.
                        // Whatever value the caller passes reaches the procedure unchanged.
                        _DIRECTION.Value = DIRECTION;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;
                        // The reorder runs as a non-query, and its outcome is known only from the
                        // message output read next.
                        _cmdCommand.ExecuteNonQuery();

                        // Reads the message output as text, using the same convention that every
                        // other method applies.
                        Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        // A message other than "null" means the procedure reported a problem, so
                        // it is raised as an exception here.
                        if (Error != null && Error != "null")
                        {
                            throw new Exception(Error.ToString());
                        }

                        // Closes the connection before returning. Disposal by the using blocks
                        // follows on the way out.
                        _conConnection.Close();

                        return Error;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The catch logs through WriteErrorLog and rethrows with ex.InnerException
                // attached, the same pattern Insert uses.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }


        #endregion

        #region DataGridView

        /// <summary>
        /// Returns, as a DataSet, the applications that GET_UNASSIGNED_APPLICATIONS yields for the
        /// company, filled from P_REF_CURSOR. Like every Get method, it creates the connection,
        /// command and adapter in the shared fields and nests all three in using blocks.
        /// </summary>
        public DataSet GetAvailableApplications(int CRG_COM_ID)
        {
            DataSet ds = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();
            String Error = "";

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // The adapter is the innermost using block. It is disposed first, then the
                        // command, then the connection.
                        using (_dataAdapter)
                        {
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.GET_UNASSIGNED_APPLICATIONS";

                            // The company ID is the single key at the application level. It is
                            // bound as an Int32 from a non-nullable argument.
                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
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

                            // The ref cursor output carries the result rows. Its Value starts as
                            // null and is filled by the provider during execution.
                            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                            _RefCursor.Direction = ParameterDirection.Output;
                            _RefCursor.Value = null;

                            UtilitiesDAL.ProcessConnection(_conConnection);

                            _cmdCommand.BindByName = true;
                            // The prepared command becomes the adapter's select command, so Fill
                            // executes the stored procedure rather than a query text.
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // Fill executes the command and loads the rows of the returned cursor
                            // into a table of ds. Under the standard DbDataAdapter rule, Fill
                            // opens a closed connection and closes it again afterwards, and leaves
                            // an already open connection open.
                            _dataAdapter.Fill(ds);

                            // The message output is checked only after Fill. If the procedure
                            // reports an error, the already loaded DataSet is dropped and the
                            // caller gets an exception instead.
                            Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                            if (Error != null && Error != "null")
                            {
                                throw new Exception(Error.ToString());
                            }
                            // The connection is closed before the DataSet is returned. The using
                            // blocks still dispose all three objects afterwards.
                            _conConnection.Close();

                            return ds;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // As in the other query methods, the new exception's message is the string
                // returned by WriteErrorLog, and its inner exception is ex.InnerException.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Counterpart of GetAvailableApplications that calls GET_ASSIGNED_APPLICATIONS with the
        /// same single company key and the same outputs. Only the procedure name differs, so the
        /// two results come back in the same DataSet shape whenever the procedures return matching
        /// columns.
        /// </summary>
        public DataSet GetAssignedApplications(int CRG_COM_ID)
        {
            DataSet ds = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();
            String Error = "";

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
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.GET_ASSIGNED_APPLICATIONS";

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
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

                            UtilitiesDAL.ProcessConnection(_conConnection);

                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // Loads the cursor rows into ds in the same way as the unassigned
                            // query.
                            _dataAdapter.Fill(ds);

                            // The success test runs after loading, with the same "null" rule as
                            // every other method.
                            Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                            if (Error != null && Error != "null")
                            {
                                throw new Exception(Error.ToString());
                            }

                            // An explicit close follows a successful check, and using disposal
                            // then releases the objects.
                            _conConnection.Close();

                            return ds;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Failures are logged and rethrown with only the inner exception of the original
                // attached.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Moves to the system level by adding the application ID as a second key, then calls
        /// GET_UNASSIGNED_SYSTEMS. Here the ID is a plain int, so there is no null-to-DBNull
        /// branch.
        /// </summary>
        public DataSet GetAvailableSystems(int CRG_COM_ID, int CAM_APP_ID)
        {
            DataSet ds = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();
            String Error = "";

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
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.GET_UNASSIGNED_SYSTEMS";

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;

                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            // The application ID is bound directly as an Int32. Callers must
                            // supply a concrete application, because this method does not accept
                            // null.
                            _CAM_APP_ID.Value = CAM_APP_ID;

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
                            // Fill reads the cursor into ds before the error message is inspected
                            // below.
                            _dataAdapter.Fill(ds);

                            // The error text is read only after the rows are loaded, so it decides
                            // whether ds reaches the caller.
                            Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                            if (Error != null && Error != "null")
                            {
                                throw new Exception(Error.ToString());
                            }

                            // Closes after a successful check, just before returning the filled
                            // DataSet.
                            _conConnection.Close();

                            return ds;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The catch logs and rethrows, carrying over only the original's inner exception.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Assigned counterpart at the system level. It calls GET_ASSIGNED_SYSTEMS with the same
        /// company and application keys as GetAvailableSystems.
        /// </summary>
        public DataSet GetAssignedSystems(int CRG_COM_ID, int CAM_APP_ID)
        {
            DataSet ds = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();
            String Error = "";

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
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.GET_ASSIGNED_SYSTEMS";

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;

                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            // The application ID is bound as a non-null Int32, matching the
                            // unassigned system query.
                            _CAM_APP_ID.Value = CAM_APP_ID;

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
                            // Fills ds from the ref cursor returned by the assigned-systems
                            // procedure.
                            _dataAdapter.Fill(ds);

                            // The error text is read after filling, under the same rule as the
                            // other Get methods.
                            Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                            if (Error != null && Error != "null")
                            {
                                throw new Exception(Error.ToString());
                            }

                            // Closes the connection ahead of returning ds. Disposal follows when
                            // the using blocks end.
                            _conConnection.Close();

                            return ds;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Logs through WriteErrorLog and rethrows, like the other query methods.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Module level. It adds the system code to the company and application keys and calls
        /// GET_UNASSIGNED_MODULES.
        /// </summary>
        public DataSet GetAvailableModules(int CRG_COM_ID, int CAM_APP_ID, String CAM_SYS_CODE)
        {
            DataSet ds = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();
            String Error = "";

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
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.GET_UNASSIGNED_MODULES";

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;

                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            _CAM_APP_ID.Value = CAM_APP_ID;

                            _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                            _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                            // The system code is bound as given. Unlike Insert and ChangeOrder,
                            // this method does not map an empty string to DBNull.
                            _CAM_SYS_CODE.Value = CAM_SYS_CODE;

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
                            // Fill loads the unassigned modules that the cursor returns.
                            _dataAdapter.Fill(ds);

                            // The module query's success depends only on this message text being
                            // "null".
                            Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                            if (Error != null && Error != "null")
                            {
                                throw new Exception(Error.ToString());
                            }

                            // Closes explicitly before returning the result.
                            _conConnection.Close();

                            return ds;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Errors are logged and rethrown with the original's inner exception attached.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Assigned counterpart at the module level. It takes the same three keys and calls
        /// GET_ASSIGNED_MODULES.
        /// </summary>
        public DataSet GetAssignedModules(int CRG_COM_ID, int CAM_APP_ID, String CAM_SYS_CODE)
        {
            DataSet ds = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();
            String Error = "";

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
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.GET_ASSIGNED_MODULES";

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;

                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            _CAM_APP_ID.Value = CAM_APP_ID;

                            _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                            _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                            // The system code is passed through unchanged, exactly as in
                            // GetAvailableModules.
                            _CAM_SYS_CODE.Value = CAM_SYS_CODE;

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
                            // Loads the assigned modules from the cursor into ds.
                            _dataAdapter.Fill(ds);

                            // The message check follows loading, as in every Get method.
                            Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                            if (Error != null && Error != "null")
                            {
                                throw new Exception(Error.ToString());
                            }

                            // Closes before return, and using disposal follows.
                            _conConnection.Close();

                            return ds;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Logs and rethrows in the shared pattern.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }



        /// <summary>
        /// Form level. It adds the module code as a fourth key and calls GET_UNASSIGNED_FORMS,
        /// binding both codes as received.
        /// </summary>
        public DataSet GetAvailableForms(int CRG_COM_ID, int CAM_APP_ID, String CAM_SYS_CODE, String CAM_MOD_CODE)
        {
            DataSet ds = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();
            String Error = "";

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
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.GET_UNASSIGNED_FORMS";

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;

                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            _CAM_APP_ID.Value = CAM_APP_ID;

                            _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                            _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                            _CAM_SYS_CODE.Value = CAM_SYS_CODE;

                            _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", OracleDbType.Varchar2);
                            _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                            // The module code is bound without empty-string mapping, like the
                            // system code above it.
                            _CAM_MOD_CODE.Value = CAM_MOD_CODE;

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
                            // Fill reads the unassigned forms from P_REF_CURSOR.
                            _dataAdapter.Fill(ds);

                            // Reads the error text, and any value except "null" aborts the return
                            // of ds.
                            Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                            if (Error != null && Error != "null")
                            {
                                throw new Exception(Error.ToString());
                            }

                            // Closes explicitly before handing back the DataSet.
                            _conConnection.Close();

                            return ds;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The catch logs and rethrows with ex.InnerException.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Assigned counterpart at the form level. It takes the same four keys and calls
        /// GET_ASSIGNED_FORMS.
        /// </summary>
        public DataSet GetAssignedForms(int CRG_COM_ID, int CAM_APP_ID, String CAM_SYS_CODE, String CAM_MOD_CODE)
        {
            DataSet ds = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();
            String Error = "";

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
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.GET_ASSIGNED_FORMS";

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;

                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            _CAM_APP_ID.Value = CAM_APP_ID;

                            _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                            _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                            _CAM_SYS_CODE.Value = CAM_SYS_CODE;

                            _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", OracleDbType.Varchar2);
                            _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                            // The module code is passed through unchanged to the assigned-forms
                            // procedure.
                            _CAM_MOD_CODE.Value = CAM_MOD_CODE;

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
                            // Loads the assigned forms into ds.
                            _dataAdapter.Fill(ds);

                            // Checks the message text after loading, using the same "null"
                            // convention.
                            Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                            if (Error != null && Error != "null")
                            {
                                throw new Exception(Error.ToString());
                            }

                            // Closes before returning ds.
                            _conConnection.Close();

                            return ds;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Logs and rethrows like the other queries.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Control level, the deepest of the five. It takes all five keys, from company ID to form
        /// code, and calls GET_UNASSIGNED_CONTROLS.
        /// </summary>
        public DataSet GetAvailableControl(int CRG_COM_ID, int CAM_APP_ID, String CAM_SYS_CODE, String CAM_MOD_CODE, String CAM_FRM_CODE)
        {
            DataSet ds = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();
            String Error = "";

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
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.GET_UNASSIGNED_CONTROLS";

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;

                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            _CAM_APP_ID.Value = CAM_APP_ID;

                            _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                            _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                            _CAM_SYS_CODE.Value = CAM_SYS_CODE;

                            _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", OracleDbType.Varchar2);
                            _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                            _CAM_MOD_CODE.Value = CAM_MOD_CODE;

                            _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", OracleDbType.Varchar2);
                            _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                            // The form code is the fifth key and is bound exactly as received.
                            _CAM_FRM_CODE.Value = CAM_FRM_CODE;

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
                            // Fill reads the unassigned controls from the ref cursor into ds.
                            _dataAdapter.Fill(ds);

                            // The control query succeeds only if this text reads "null".
                            Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                            if (Error != null && Error != "null")
                            {
                                throw new Exception(Error.ToString());
                            }

                            // Closes explicitly before the DataSet is returned.
                            _conConnection.Close();

                            return ds;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Logs through WriteErrorLog and rethrows with the inner exception.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Assigned counterpart at the control level. It uses the same five keys and calls
        /// GET_ASSIGNED_CONTROLS.
        /// </summary>
        public DataSet GetAssignedControl(int CRG_COM_ID, int CAM_APP_ID, String CAM_SYS_CODE, String CAM_MOD_CODE, String CAM_FRM_CODE)
        {
            DataSet ds = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();
            String Error = "";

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
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.GET_ASSIGNED_CONTROLS";

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;

                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            _CAM_APP_ID.Value = CAM_APP_ID;

                            _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                            _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                            _CAM_SYS_CODE.Value = CAM_SYS_CODE;

                            _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", OracleDbType.Varchar2);
                            _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                            _CAM_MOD_CODE.Value = CAM_MOD_CODE;

                            _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", OracleDbType.Varchar2);
                            _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                            // The form code is bound unchanged, matching GetAvailableControl.
                            _CAM_FRM_CODE.Value = CAM_FRM_CODE;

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
                            // Loads the assigned controls into ds through the ref cursor.
                            _dataAdapter.Fill(ds);

                            // Inspects the message after Fill, so a reported error replaces the
                            // result with an exception.
                            Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                            if (Error != null && Error != "null")
                            {
                                throw new Exception(Error.ToString());
                            }

                            // No explicit Close precedes this return. The using blocks dispose the
                            // adapter, the command and the connection on the way out, and
                            // disposing the connection also closes it.
                            return ds;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The last catch logs the failure and rethrows with ex.InnerException, the same
                // pattern as the other Get methods.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        #endregion
    }
}
