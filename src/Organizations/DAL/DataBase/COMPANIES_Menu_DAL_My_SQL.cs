/*
 * Runs MySQL stored procedures that manage a company's menu entries, which the parameter sets show
 * nested as application, system, module, form and control. Every method takes the same path: it
 * builds a fresh connection and command in the shared instance fields, binds typed inputs plus two
 * 200-character outputs, P_ERROR_CODE and P_ERROR_MSG, opens the connection through
 * UtilitiesDAL.ProcessConnection, executes, then reads P_ERROR_MSG back. Success is recognised
 * only when that text is exactly "null"; any other text is thrown, caught by the method's own
 * catch block and rethrown with the text LogLibrary.WriteErrorLog returns. Delete, Insert and
 * ChangeOrder use ExecuteNonQuery, while the Get methods fill and return a DataSet from the
 * procedure's result sets.
 */
using JalvoTro.DAL;
using System;
using System.Data;
using System.Data.SqlClient;
using OBRITIX.Framework.Common;
using MySql.Data.MySqlClient;

namespace Organizations.DAL.DataBase
{
    /// <summary>
    /// Class that holds all operations related to the Menu Builder Entity (COM_SYSTEMA_MENU)
    /// that interacts directly with the database. 
    /// </summary>
    class COMPANIES_Menu_DAL_My_SQL
    {
        #region Declaration Section

        /// <summary>
        /// Copied from UtilitiesDAL.MySQLConnectionString when the instance is constructed, and
        /// each method assigns it to the new connection it creates, so a later change to that
        /// shared value does not reach an instance that already exists.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.MySQLConnectionString;
        //Variables used for  handling parameters for for stored procedures.
        private MySqlParameter _ERR_MSG;
        private MySqlParameter _ERR_CODE;
        /// <summary>
        /// Bound only by Delete and Insert, as P_CAM_FRM_CL_ID.
        /// </summary>
        private MySqlParameter _CAM_FRM_CL_ID;
        /// <summary>
        /// Replaced by a new MySqlConnection at the start of every method and disposed by that
        /// method's using block, so no connection carries over from one call to the next; because
        /// each call overwrites this field and the command and adapter fields, calls on one
        /// instance have to run one after another.
        /// </summary>
        private MySqlConnection _conConnection;
        /// <summary>
        /// Every method sets it to CommandType.StoredProcedure and reads P_ERROR_MSG from its
        /// Parameters collection after execution.
        /// </summary>
        private MySqlCommand _cmdCommand;
        private MySqlDataReader _dtrDataReader;
        /// <summary>
        /// Used only by the Get methods, which set the command as its SelectCommand and Fill a
        /// fresh DataSet.
        /// </summary>
        private MySqlDataAdapter _dataAdapter;
        /// <summary>
        /// Bound as P_CRG_COM_ID, the one input every method sends; it is a non-nullable int in
        /// every signature, so a number is always sent.
        /// </summary>
        private MySqlParameter _CRG_COM_ID;
        /// <summary>
        /// Nullable in Delete, Insert and ChangeOrder, where null is sent as DBNull; the Get
        /// methods from the systems level down take it as a plain int, and the two application
        /// lookups do not bind it at all.
        /// </summary>
        private MySqlParameter _CAM_APP_ID;
        /// <summary>
        /// Insert and ChangeOrder map a null or empty system code to DBNull, while Delete and the
        /// Get methods pass the string as given; the module and form code fields below follow the
        /// same split.
        /// </summary>
        private MySqlParameter _CAM_SYS_CODE;
        private MySqlParameter _CAM_MOD_CODE;
        private MySqlParameter _CAM_FRM_CODE;
        private MySqlParameter _RefCursor;
        private MySqlParameter _ID;
        /// <summary>
        /// Bound only by ChangeOrder, as the Int32 input P_DIRECTION; this class neither checks nor
        /// translates its value.
        /// </summary>
        private MySqlParameter _DIRECTION;
        /// <summary>
        /// Bound only by Insert, together with the creation date below.
        /// </summary>
        private MySqlParameter _CREATED_BY;
        private MySqlParameter _CREATION_DATE;
        private MySqlParameter _MODIFIED_BY;
        private MySqlParameter _MODIFICATION_DATE;
        private MySqlParameter _ERROR_CODE;
        private MySqlParameter _ERROR_MSG;
        #endregion
        #region Functions/Procedures
        /// <summary>
        /// Stored Procedure BUILDERS_DEL_SYSTEM_MENUS.
        /// </summary>
        /// <param name="CRG_COM_ID">Parameter CRG_COM_ID for Stored Procedure BUILDERS_DEL_SYSTEM_MENUS.</param>
        /// <param name="CAM_APP_ID">Parameter CAM_APP_ID for Stored Procedure BUILDERS_DEL_SYSTEM_MENUS.</param>
        /// <param name="CAM_SYS_CODE">Parameter CAM_SYS_CODE for Stored Procedure BUILDERS_DEL_SYSTEM_MENUS.</param>
        /// <param name="CAM_MOD_CODE">Parameter CAM_MOD_CODE for Stored Procedure BUILDERS_DEL_SYSTEM_MENUS.</param>
        /// <param name="CAM_FRM_CODE">Parameter CAM_FRM_CODE for Stored Procedure BUILDERS_DEL_SYSTEM_MENUS.</param>
        /// <param name="CAM_FRM_CL_ID">Parameter CAM_FRM_CL_ID for Stored Procedure BUILDERS_DEL_SYSTEM_MENUS.</param>
        public string Delete(int CRG_COM_ID, int? CAM_APP_ID, string CAM_SYS_CODE, string CAM_MOD_CODE, string CAM_FRM_CODE, int? CAM_FRM_CL_ID)
        {
            //Create the connection
            _conConnection = new MySqlConnection();
            //Create the command
            _cmdCommand = new MySqlCommand();
            // Holds the P_ERROR_MSG text after execution; since only the exact text "null" passes
            // the check below, that is the value Delete returns on success.
            string result = "";

            // Every exception raised inside, including the one built from a failing P_ERROR_MSG,
            // ends in the catch at the bottom and is rethrown there once.
            try
            {
                // The stacked using statements dispose the command and then the connection when
                // control leaves the block, by return or by throw, so the catch runs after both
                // have been disposed.
                using (_conConnection)
                using (_cmdCommand)
                {
                    //Set Connection string.
                    _conConnection.ConnectionString = _ConnectionString;

                    //Bind command to Connection.
                    _cmdCommand.Connection = _conConnection;
                    // With CommandType.StoredProcedure the CommandText below holds only the
                    // procedure name, and the connector builds the call from the bound parameters.
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_DEL_SYSTEM_MENUS";

                    //Parameter Declaration
                    _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                    _CRG_COM_ID.Direction = ParameterDirection.Input;
                    _CRG_COM_ID.Value = CRG_COM_ID;
                    _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                    _CAM_APP_ID.Direction = ParameterDirection.Input;
                    // A missing application id is sent as DBNull.Value, which MySQL receives as
                    // NULL; the (object) cast gives both branches of the conditional one type.
                    // Example: CAM_APP_ID = 7 sends 7, while CAM_APP_ID = null sends NULL.
                    _CAM_APP_ID.Value = CAM_APP_ID.HasValue ? CAM_APP_ID.Value : (object)DBNull.Value;
                    _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                    _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                    // Delete passes the three code strings as given, so an empty string reaches
                    // the procedure as an empty string, where Insert and ChangeOrder would send
                    // NULL.
                    _CAM_SYS_CODE.Value = CAM_SYS_CODE;
                    _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", MySqlDbType.VarChar);
                    _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                    _CAM_MOD_CODE.Value = CAM_MOD_CODE;
                    _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", MySqlDbType.VarChar);
                    _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                    _CAM_FRM_CODE.Value = CAM_FRM_CODE;
                    _CAM_FRM_CL_ID = _cmdCommand.Parameters.Add("P_CAM_FRM_CL_ID", MySqlDbType.Int32);
                    _CAM_FRM_CL_ID.Direction = ParameterDirection.Input;
                    _CAM_FRM_CL_ID.Value = CAM_FRM_CL_ID;
                    //Declaring Error Message
                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    // A VarChar output parameter needs a Size so the provider knows how much text
                    // to take back; 200 bounds the error message read after execution.
                    _ERR_MSG.Size = 200;
                    _ERR_MSG.Value = null;
                    _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                    _ERR_CODE.Direction = ParameterDirection.Output;
                    _ERR_CODE.Size = 200;
                    // Both outputs start with a null Value, so what is read back afterwards comes
                    // from the procedure's run.
                    _ERR_CODE.Value = null;


                    //Open Connection
                    UtilitiesDAL.ProcessConnection(_conConnection);

                    // Execute the Query.
                    _cmdCommand.ExecuteNonQuery();
                    // The output is looked up by name in the Parameters collection and turned into
                    // text before the check.
                    result = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                    // Success is the exact, case-sensitive text "null", because string inequality
                    // here is ordinal. Example: a returned "null" lets Delete return "null", while
                    // "NULL" or any real message goes to the throw below.
                    if (result != null && result != "null")
                    {
                        // This exception is caught by the method's own catch, so the caller
                        // receives the procedure's message only in the form
                        // LogLibrary.WriteErrorLog returns.
                        throw new Exception(result.ToString());
                    }
                    else
                        return result;

                }
            }
            catch (Exception ex)
            {
                // The rethrown exception's message is the string LogLibrary.WriteErrorLog returns
                // for ex; Delete chains no inner exception, whereas the other methods pass
                // ex.InnerException.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }
        /// <summary>
        /// Stored Procedure IDPKG_MENU_BUILDERS_INS_SYSTEM_MENUS.
        /// </summary>
        /// <param name="CRG_COM_ID">Parameter CRG_COM_ID for Stored Procedure BUILDERS_INS_SYSTEM_MENUS.</param>
        /// <param name="CAM_APP_ID">Parameter CAM_APP_ID for Stored Procedure BUILDERS_INS_SYSTEM_MENUS.</param>
        /// <param name="CAM_SYS_CODE">Parameter CAM_SYS_CODE for Stored Procedure BUILDERS_INS_SYSTEM_MENUS.</param>
        /// <param name="CAM_MOD_CODE">Parameter CAM_MOD_CODE for Stored Procedure BUILDERS_INS_SYSTEM_MENUS.</param>
        /// <param name="CAM_FRM_CODE">Parameter CAM_FRM_CODE for Stored Procedure BUILDERS_INS_SYSTEM_MENUS.</param>
        /// <param name="CAM_FRM_CL_ID">Parameter CAM_FRM_CL_ID for Stored Procedure BUILDERS_INS_SYSTEM_MENUS.</param>
        /// <param name="CREATED_BY">Parameter CREATED_BY for Stored Procedure BUILDERS_INS_SYSTEM_MENUS.</param>
        /// <param name="CREATION_DATE">Parameter CREATION_DATE for Stored Procedure BUILDERS_INS_SYSTEM_MENUS.</param>
        public int Insert(int ID, int CRG_COM_ID, int? CAM_APP_ID, string CAM_SYS_CODE, string CAM_MOD_CODE, string CAM_FRM_CODE, int? CAM_FRM_CL_ID, string CREATED_BY, DateTime CREATION_DATE)
        {
            int NewID = 0;
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            // Receives the P_ERROR_MSG text; unlike Delete, Insert does not return it.
            string result = "";

            // Failures inside end in the catch below, which closes the connection, disposes the
            // command again and rethrows with the logged text.
            try
            {
                // As in Delete, the command and then the connection are disposed when control
                // leaves this block.
                using (_conConnection)
                using (_cmdCommand)
                {
                    // Set connection string
                    _conConnection.ConnectionString = _ConnectionString;

                    //Bind command to connection   
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_INS_SYSTEM_MENUS";

                    //Parameter Declaration
                    _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                    _ERR_CODE.Direction = ParameterDirection.Output;
                    _ERR_CODE.Size = 200;
                    // Insert declares the two error outputs ahead of the inputs; both keep the
                    // 200-character size and null starting value used throughout the class.
                    _ERR_CODE.Value = null;
                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    _ERR_MSG.Size = 200;
                    _ERR_MSG.Value = null;
                    _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                    _CRG_COM_ID.Direction = ParameterDirection.Input;
                    _CRG_COM_ID.Value = CRG_COM_ID;
                    _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                    _CAM_APP_ID.Direction = ParameterDirection.Input;
                    // Same NULL mapping as Delete for a missing application id.
                    _CAM_APP_ID.Value = CAM_APP_ID.HasValue ? CAM_APP_ID.Value : (object)DBNull.Value;

                    _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                    _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                    // String.IsNullOrEmpty folds null and "" together into DBNull, so Insert never
                    // sends an empty code. Example: CAM_SYS_CODE = "" and CAM_SYS_CODE = null both
                    // send NULL, while "AB" is sent as "AB".
                    _CAM_SYS_CODE.Value = (String.IsNullOrEmpty(CAM_SYS_CODE)) ? (object)DBNull.Value : CAM_SYS_CODE;
                    _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", MySqlDbType.VarChar);
                    _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                    // The module code follows the same null-or-empty rule.
                    _CAM_MOD_CODE.Value = (String.IsNullOrEmpty(CAM_MOD_CODE)) ? (object)DBNull.Value : CAM_MOD_CODE;
                    _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", MySqlDbType.VarChar);
                    _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                    // So does the form code.
                    _CAM_FRM_CODE.Value = (String.IsNullOrEmpty(CAM_FRM_CODE)) ? (object)DBNull.Value : CAM_FRM_CODE;
                    _CAM_FRM_CL_ID = _cmdCommand.Parameters.Add("P_CAM_FRM_CL_ID", MySqlDbType.Int32);
                    _CAM_FRM_CL_ID.Direction = ParameterDirection.Input;
                    // The form control id gets the same HasValue check as the application id, so
                    // null arrives as NULL rather than as a number.
                    _CAM_FRM_CL_ID.Value = CAM_FRM_CL_ID.HasValue ? CAM_FRM_CL_ID.Value : (object)DBNull.Value;
                    _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarChar);
                    _CREATED_BY.Direction = ParameterDirection.Input;
                    // CREATED_BY is sent as given, without the null-or-empty mapping applied to
                    // the codes above.
                    _CREATED_BY.Value = CREATED_BY;
                    // Declared as MySqlDbType.Date rather than DateTime; the argument is a
                    // non-nullable DateTime, so a value is always sent and there is no DBNull
                    // branch.
                    _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySqlDbType.Date);
                    _CREATION_DATE.Direction = ParameterDirection.Input;
                    _CREATION_DATE.Value = CREATION_DATE;

                    //Open Connection
                    UtilitiesDAL.ProcessConnection(_conConnection);

                    //Execute the command.
                    _cmdCommand.ExecuteNonQuery();
                    // Read only after ExecuteNonQuery has returned, when the procedure's output
                    // values have been copied back into the parameters.
                    result = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                    // The same exact "null" test as in Delete decides between throwing and
                    // carrying on.
                    if (result != null && result != "null")
                    {
                        throw new Exception(result.ToString());
                    }
                    else
                        _conConnection.Close();
                    // Only the Close call belongs to the else above; this return runs on every
                    // path that did not throw, and the using block then disposes the closed
                    // connection.
                    return NewID;
                }


            }
            catch (Exception ex)
            {
                // Both objects were created before the try, so these references are set even when
                // the failure happened while building parameters or opening the connection.
                _conConnection.Close();
                _cmdCommand.Dispose();
                // ex.InnerException, not ex, becomes the inner exception; for the exception thrown
                // from P_ERROR_MSG that is null, so only the logged text reaches the caller.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Stored procedure IDPKG_MENU_BUILDERS_MODIFY_MENU_ORDER.
        /// </summary>
        /// <param name="CRG_COM_ID">Parameter CRG_COM_ID for Stored Procedure BUILDERS_MODIFY_MENU_ORDER.</param>
        /// <param name="CAM_APP_ID">Parameter CAM_APP_ID for Stored Procedure BUILDERS_MODIFY_MENU_ORDER.</param>
        /// <param name="CAM_SYS_CODE">Parameter CAM_SYS_CODE for Stored Procedure BUILDERS_MODIFY_MENU_ORDER.</param>
        /// <param name="CAM_MOD_CODE">Parameter CAM_MOD_CODE for Stored Procedure BUILDERS_MODIFY_MENU_ORDER.</param>
        /// <param name="CAM_FRM_CODE">Parameter CAM_FRM_CODE for Stored Procedure BUILDERS_MODIFY_MENU_ORDER.</param>
        /// <param name="DIRECTION">Parameter DIRECTION for Stored Procedure BUILDERS_MODIFY_MENU_ORDER.</param>
        public string ChangeOrder(int CRG_COM_ID, int? CAM_APP_ID, string CAM_SYS_CODE, string CAM_MOD_CODE, string CAM_FRM_CODE, int DIRECTION)
        {
            //Create the connection
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            // Returned on success, and by the check below it can then only be the text "null".
            string result = "";

            // Same error path as Insert: close, dispose, log and rethrow.
            try
            {
                // The two using statements dispose the command and then the connection once the
                // method returns or throws.
                using (_conConnection)
                using (_cmdCommand)
                {
                    // Set connection string
                    _conConnection.ConnectionString = _ConnectionString;

                    //Bind command to connection
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_MODIFY_MENU_ORDER";

                    //Parameter Declaration
                    _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                    _ERR_CODE.Direction = ParameterDirection.Output;
                    _ERR_CODE.Size = 200;
                    // The error outputs are again declared before the inputs, 200 characters each.
                    _ERR_CODE.Value = null;
                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    _ERR_MSG.Size = 200;
                    _ERR_MSG.Value = null;
                    _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                    _CRG_COM_ID.Direction = ParameterDirection.Input;
                    _CRG_COM_ID.Value = CRG_COM_ID;
                    _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                    _CAM_APP_ID.Direction = ParameterDirection.Input;
                    // A null application id is sent as NULL, matching Delete and Insert.
                    _CAM_APP_ID.Value = CAM_APP_ID.HasValue ? CAM_APP_ID.Value : (object)DBNull.Value;

                    _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                    _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                    // System, module and form codes get the IsNullOrEmpty mapping used by Insert.
                    // Example: CAM_MOD_CODE = "" sends NULL, and "M1" sends "M1".
                    _CAM_SYS_CODE.Value = (String.IsNullOrEmpty(CAM_SYS_CODE)) ? (object)DBNull.Value : CAM_SYS_CODE;
                    _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", MySqlDbType.VarChar);
                    _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                    _CAM_MOD_CODE.Value = (String.IsNullOrEmpty(CAM_MOD_CODE)) ? (object)DBNull.Value : CAM_MOD_CODE;
                    _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", MySqlDbType.VarChar);
                    _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                    _CAM_FRM_CODE.Value = (String.IsNullOrEmpty(CAM_FRM_CODE)) ? (object)DBNull.Value : CAM_FRM_CODE;
                    _DIRECTION = _cmdCommand.Parameters.Add("P_DIRECTION", MySqlDbType.Int32);
                    _DIRECTION.Direction = ParameterDirection.Input;
                    // DIRECTION is sent unchanged with no range check here, so which values are
                    // accepted is settled inside the procedure.
                    _DIRECTION.Value = DIRECTION;

                    //Open Connection.
                    UtilitiesDAL.ProcessConnection(_conConnection);

                    // Execute the Query.
                    _cmdCommand.ExecuteNonQuery();
                    // P_ERROR_MSG is read after the non-query completes, the same way as in the
                    // other write methods.
                    result = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                    // The exact text "null" means success; anything else is raised below and
                    // passes through the catch.
                    if (result != null && result != "null")
                    {
                        throw new Exception(result.ToString());
                    }
                    else
                        _conConnection.Close();
                    // Runs after the else's Close, so a successful call hands back "null".
                    return result;
                }
            }
            catch (Exception ex)
            {
                // Reached for failures at any step inside the try, including the exception raised
                // from P_ERROR_MSG.
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The logged text becomes the message and ex.InnerException is chained, as in
                // Insert.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }

        }

        /// <summary>
        /// Stored Procedure GET_UNASSIGNED_APPLICATIONS.
        /// </summary>
        public DataSet GetAvailableApplications(int CRG_COM_ID)
        {
            // Created before the try and kept out of the using statements, so the DataSet returned
            // from inside the block stays usable after the connection is disposed.
            DataSet MyDataset = new DataSet();
            //Create the connection
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            // The adapter joins the connection and command as a third disposable for this call.
            _dataAdapter = new MySqlDataAdapter();
            // Holds the error text after Fill; it is compared, never returned.
            string result = "";

            // Failures from Fill and from the error check both end in the catch below.
            try
            {
                // Nested usings dispose the adapter first, then the command, then the connection.
                using (_conConnection)
                using (_cmdCommand)
                using (_dataAdapter)
                {
                    //Set Connection string.
                    _conConnection.ConnectionString = _ConnectionString;

                    //Bind command to Connection.
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    // A lookup by company only: the procedure receives P_CRG_COM_ID and the two
                    // error outputs, nothing else.
                    _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_GET_UNASSIGNED_APPLICATIONS";

                    //Parameter Declaration
                    _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                    _CRG_COM_ID.Direction = ParameterDirection.Input;
                    _CRG_COM_ID.Value = CRG_COM_ID;
                    //Declaring Error Message
                    _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                    _ERR_CODE.Direction = ParameterDirection.Output;
                    _ERR_CODE.Size = 200;
                    _ERR_CODE.Value = null;
                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    _ERR_MSG.Size = 200;
                    _ERR_MSG.Value = null;

                    //Open Connection.
                    UtilitiesDAL.ProcessConnection(_conConnection);

                    // The adapter runs the command as its select; since the connection is already
                    // open at this point, Fill leaves it open rather than opening and closing it
                    // itself.
                    _dataAdapter.SelectCommand = _cmdCommand;
                    // Fill adds one DataTable per result set the procedure returns, under default
                    // names. Example: two result sets give tables named Table and Table1.
                    _dataAdapter.Fill(MyDataset);

                    // The error text is read after Fill has loaded the rows, so an error reported
                    // alongside returned rows still discards them by throwing.
                    result = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                    // Same exact "null" rule as the write methods.
                    if (result != null && result != "null")
                    {
                        throw new Exception(result.ToString());
                    }
                    else
                        _conConnection.Close();
                    // The DataSet holds disconnected copies of the rows, so callers can read it
                    // after the usings have run.
                    return MyDataset;



                }
            }
            catch (Exception ex)
            {
                // Reached for errors from opening, filling or the P_ERROR_MSG check.
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Rethrown with the logged text as message; whatever the DataSet held is dropped.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Stored Procedure GET_ASSIGNED_APPLICATIONS.
        /// </summary>
        public DataSet GetAssignedApplications(int CRG_COM_ID)
        {
            // Returned after a successful Fill; the method mirrors GetAvailableApplications apart
            // from the procedure it calls.
            DataSet MyDataset = new DataSet();
            //Create the connection
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            // Created with the command and disposed first, by the innermost using.
            _dataAdapter = new MySqlDataAdapter();
            string result = "";

            try
            {
                // Disposal order on exit: adapter, command, connection.
                using (_conConnection)
                using (_cmdCommand)
                using (_dataAdapter)
                {
                    //Set Connection string.
                    _conConnection.ConnectionString = _ConnectionString;

                    //Bind command to Connection.
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    // The assigned counterpart of the unassigned-applications procedure; both take
                    // only the company id.
                    _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_GET_ASSIGNED_APPLICATIONS";

                    //Parameter Declaration
                    _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                    _CRG_COM_ID.Direction = ParameterDirection.Input;
                    _CRG_COM_ID.Value = CRG_COM_ID;

                    //Declaring Error Message
                    _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                    _ERR_CODE.Direction = ParameterDirection.Output;
                    _ERR_CODE.Size = 200;
                    _ERR_CODE.Value = null;
                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    _ERR_MSG.Size = 200;
                    _ERR_MSG.Value = null;

                    //Open Connection.
                    UtilitiesDAL.ProcessConnection(_conConnection);

                    // Fill does not open the connection here, because it was opened just before.
                    _dataAdapter.SelectCommand = _cmdCommand;
                    // Example: a single result set fills one table, reachable as
                    // MyDataset.Tables[0].
                    _dataAdapter.Fill(MyDataset);

                    // Read only once Fill has returned.
                    result = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                    // Any text other than "null" discards the filled DataSet by throwing.
                    if (result != null && result != "null")
                    {
                        throw new Exception(result.ToString());
                    }
                    else
                        _conConnection.Close();
                    // Returned after the else branch has closed the connection; the usings then
                    // dispose everything.
                    return MyDataset;
                }
            }
            catch (Exception ex)
            {
                // Both references were assigned before the try, so they are set here whatever step
                // failed.
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Same logging and chaining as the other Get methods.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Stored procedure IDPKG_MENU_BUILDERS_GET_UNASSIGNED_SYSTEMS.
        /// </summary>
        public DataSet GetAvailableSystems(int CRG_COM_ID, int CAM_APP_ID)
        {
            // Receives the systems the procedure returns for one company and application.
            DataSet MyDataset = new DataSet();
            //Create the connection
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();
            string result = "";

            try
            {
                // Disposes adapter, command and connection in that order on exit.
                using (_conConnection)
                using (_cmdCommand)
                using (_dataAdapter)
                {
                    //Set Connection string.
                    _conConnection.ConnectionString = _ConnectionString;

                    //Bind command to Connection.
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    // The company and application ids scope the systems this procedure lists.
                    _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_GET_UNASSIGNED_SYSTEMS";

                    //Parameter Declaration
                    _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                    _CRG_COM_ID.Direction = ParameterDirection.Input;
                    _CRG_COM_ID.Value = CRG_COM_ID;
                    _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                    _CAM_APP_ID.Direction = ParameterDirection.Input;
                    // CAM_APP_ID is a plain int here, so every call sends a number and there is no
                    // DBNull branch as in the write methods.
                    _CAM_APP_ID.Value = CAM_APP_ID;

                    //Declaring Error Message
                    _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                    _ERR_CODE.Direction = ParameterDirection.Output;
                    _ERR_CODE.Size = 200;
                    _ERR_CODE.Value = null;
                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    _ERR_MSG.Size = 200;
                    _ERR_MSG.Value = null;

                    //Open Connection.
                    UtilitiesDAL.ProcessConnection(_conConnection);

                    // Setting the command as SelectCommand makes Fill run the stored procedure
                    // with the parameters bound above.
                    _dataAdapter.SelectCommand = _cmdCommand;
                    // Each result set becomes one table in MyDataset.
                    _dataAdapter.Fill(MyDataset);

                    // Checked after the rows are loaded; only the exact text "null" lets them
                    // through.
                    result = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                    if (result != null && result != "null")
                    {
                        throw new Exception(result.ToString());
                    }
                    else
                        _conConnection.Close();
                    // Returned only when the check above has passed.
                    return MyDataset;
                }
            }
            catch (Exception ex)
            {
                // Closes and disposes before the error is logged.
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The caller sees the logged text, with ex.InnerException chained.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Stored Procedure IDPKG_MENU_BUILDERS_GET_ASSIGNED_SYSTEMS.
        /// </summary>
        public DataSet GetAssignedSystems(int CRG_COM_ID, int CAM_APP_ID)
        {
            // Holds the systems already assigned for the company and application.
            DataSet MyDataset = new DataSet();
            //Create the connection
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();
            string result = "";

            try
            {
                // Same three-level disposal as GetAvailableSystems.
                using (_conConnection)
                using (_cmdCommand)
                using (_dataAdapter)
                {
                    //Set Connection string.
                    _conConnection.ConnectionString = _ConnectionString;

                    //Bind command to Connection.
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    // Takes the same two ids as the unassigned-systems call.
                    _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_GET_ASSIGNED_SYSTEMS";

                    //Parameter Declaration
                    _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                    _CRG_COM_ID.Direction = ParameterDirection.Input;
                    _CRG_COM_ID.Value = CRG_COM_ID;
                    _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                    _CAM_APP_ID.Direction = ParameterDirection.Input;
                    // A plain int again, always sent as a number.
                    _CAM_APP_ID.Value = CAM_APP_ID;

                    //Declaring Error Message
                    _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                    _ERR_CODE.Direction = ParameterDirection.Output;
                    _ERR_CODE.Size = 200;
                    _ERR_CODE.Value = null;
                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    _ERR_MSG.Size = 200;
                    _ERR_MSG.Value = null;

                    //Open Connection.
                    UtilitiesDAL.ProcessConnection(_conConnection);

                    _dataAdapter.SelectCommand = _cmdCommand;
                    // Loads every result set into the DataSet before the error text is examined.
                    _dataAdapter.Fill(MyDataset);

                    // The error message is read after loading completes.
                    result = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                    if (result != null && result != "null")
                    {
                        throw new Exception(result.ToString());
                    }
                    else
                        _conConnection.Close();
                    // Reached only when P_ERROR_MSG was exactly "null".
                    return MyDataset;
                }
            }
            catch (Exception ex)
            {
                // Both references are set here, since they were assigned before the try.
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Rethrown with the logged text and ex.InnerException.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Stored Procedure IDPKG_MENU_BUILDERS_GET_UNASSIGNED_MODULES.
        /// </summary>
        public DataSet GetAvailableModules(int CRG_COM_ID, int CAM_APP_ID, string CAM_SYS_CODE)
        {
            // Receives the modules the procedure returns for a company, application and system.
            DataSet MyDataset = new DataSet();
            //Create the connection
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();
            string result = "";

            try
            {
                // Adapter, command and connection are disposed in that order when the block is
                // left.
                using (_conConnection)
                using (_cmdCommand)
                using (_dataAdapter)
                {
                    //Set Connection string.
                    _conConnection.ConnectionString = _ConnectionString;

                    //Bind command to Connection.
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    // Adds the system code to the company and application ids used at the systems
                    // level.
                    _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_GET_UNASSIGNED_MODULES";

                    //Parameter Declaration
                    _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                    _CRG_COM_ID.Direction = ParameterDirection.Input;
                    _CRG_COM_ID.Value = CRG_COM_ID;
                    _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                    _CAM_APP_ID.Direction = ParameterDirection.Input;
                    _CAM_APP_ID.Value = CAM_APP_ID;
                    _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                    _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                    // The system code is passed as given, without the IsNullOrEmpty mapping used
                    // by Insert and ChangeOrder, so an empty string is sent as an empty string.
                    _CAM_SYS_CODE.Value = CAM_SYS_CODE;

                    //Declaring Error Message
                    _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                    _ERR_CODE.Direction = ParameterDirection.Output;
                    _ERR_CODE.Size = 200;
                    _ERR_CODE.Value = null;
                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    _ERR_MSG.Size = 200;
                    _ERR_MSG.Value = null;

                    //Open Connection.
                    UtilitiesDAL.ProcessConnection(_conConnection);

                    _dataAdapter.SelectCommand = _cmdCommand;
                    // Each result set of the procedure becomes a table in MyDataset.
                    _dataAdapter.Fill(MyDataset);

                    // Read after Fill, like the other Get methods.
                    result = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                    if (result != null && result != "null")
                    {
                        throw new Exception(result.ToString());
                    }
                    else
                        _conConnection.Close();
                    // Returned only after the exact "null" check passed and the connection was
                    // closed.
                    return MyDataset;
                }
            }
            catch (Exception ex)
            {
                // Reached for errors from any step, including the raised P_ERROR_MSG text.
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The logged text becomes the new message.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Stored Procedure IDPKG_MENU_BUILDERS_GET_ASSIGNED_MODULES.
        /// </summary>
        public DataSet GetAssignedModules(int CRG_COM_ID, int CAM_APP_ID, string CAM_SYS_CODE)
        {
            // Holds the modules already assigned under the given system.
            DataSet MyDataset = new DataSet();
            //Create the connection
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();
            string result = "";

            try
            {
                // Disposal order on exit: adapter, command, connection.
                using (_conConnection)
                using (_cmdCommand)
                using (_dataAdapter)
                {
                    //Set Connection string.
                    _conConnection.ConnectionString = _ConnectionString;

                    //Bind command to Connection.
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    // Takes the same three inputs as the unassigned-modules call.
                    _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_GET_ASSIGNED_MODULES";

                    //Parameter Declaration
                    _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                    _CRG_COM_ID.Direction = ParameterDirection.Input;
                    _CRG_COM_ID.Value = CRG_COM_ID;
                    _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                    _CAM_APP_ID.Direction = ParameterDirection.Input;
                    _CAM_APP_ID.Value = CAM_APP_ID;
                    _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                    _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                    // Passed as given, as in GetAvailableModules.
                    _CAM_SYS_CODE.Value = CAM_SYS_CODE;

                    //Declaring Error Message
                    _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                    _ERR_CODE.Direction = ParameterDirection.Output;
                    _ERR_CODE.Size = 200;
                    _ERR_CODE.Value = null;
                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    _ERR_MSG.Size = 200;
                    _ERR_MSG.Value = null;

                    //Open Connection.
                    UtilitiesDAL.ProcessConnection(_conConnection);

                    _dataAdapter.SelectCommand = _cmdCommand;
                    // Fill runs the procedure and copies its rows into the DataSet.
                    _dataAdapter.Fill(MyDataset);

                    // Only the exact text "null" counts as success.
                    result = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                    if (result != null && result != "null")
                    {
                        throw new Exception(result.ToString());
                    }
                    else
                        _conConnection.Close();
                    // Reached only on success.
                    return MyDataset;
                }
            }
            catch (Exception ex)
            {
                // Closes and disposes before logging.
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Rethrown with the logged message and ex.InnerException.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Stored Procedure IDPKG_MENU_BUILDERS_GET_UNASSIGNED_FORMS.
        /// </summary>
        public DataSet GetAvailableForms(int CRG_COM_ID, int CAM_APP_ID, string CAM_SYS_CODE, string CAM_MOD_CODE)
        {
            // Receives the forms the procedure returns for a company, application, system and
            // module.
            DataSet MyDataset = new DataSet();
            //Create the connection
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();
            string result = "";

            try
            {
                using (_conConnection)
                using (_cmdCommand)
                using (_dataAdapter)
                {
                    //Set Connection string.
                    _conConnection.ConnectionString = _ConnectionString;

                    //Bind command to Connection.
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    // Adds the module code to the inputs used at the modules level.
                    _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_GET_UNASSIGNED_FORMS";

                    //Parameter Declaration
                    _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                    _CRG_COM_ID.Direction = ParameterDirection.Input;
                    _CRG_COM_ID.Value = CRG_COM_ID;
                    _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                    _CAM_APP_ID.Direction = ParameterDirection.Input;
                    _CAM_APP_ID.Value = CAM_APP_ID;
                    _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                    _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                    _CAM_SYS_CODE.Value = CAM_SYS_CODE;
                    _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", MySqlDbType.VarChar);
                    _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                    // Module code passed as given, with no empty-to-NULL mapping.
                    _CAM_MOD_CODE.Value = CAM_MOD_CODE;

                    //Declaring Error Message
                    _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                    _ERR_CODE.Direction = ParameterDirection.Output;
                    _ERR_CODE.Size = 200;
                    _ERR_CODE.Value = null;
                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    _ERR_MSG.Size = 200;
                    _ERR_MSG.Value = null;

                    //Open Connection.
                    UtilitiesDAL.ProcessConnection(_conConnection);

                    _dataAdapter.SelectCommand = _cmdCommand;
                    // Each result set becomes one table.
                    _dataAdapter.Fill(MyDataset);

                    // Error text read once Fill has finished.
                    result = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                    if (result != null && result != "null")
                    {
                        throw new Exception(result.ToString());
                    }
                    else
                        _conConnection.Close();
                    // Returned only when the message was exactly "null".
                    return MyDataset;
                }
            }
            catch (Exception ex)
            {
                // Both references were assigned before the try, so they are set here.
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Rethrown with the logged text and ex.InnerException.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Stored Procedure IDPKG_MENU_BUILDERS_GET_ASSIGNED_FORMS.
        /// </summary>
        public DataSet GetAssignedForms(int CRG_COM_ID, int CAM_APP_ID, string CAM_SYS_CODE, string CAM_MOD_CODE)
        {
            // Holds the forms already assigned under the given module.
            DataSet MyDataset = new DataSet();
            //Create the connection
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();
            string result = "";

            try
            {
                using (_conConnection)
                using (_cmdCommand)
                using (_dataAdapter)
                {
                    //Set Connection string.
                    _conConnection.ConnectionString = _ConnectionString;

                    //Bind command to Connection.
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    // Takes the same four inputs as the unassigned-forms call.
                    _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_GET_ASSIGNED_FORMS";

                    //Parameter Declaration
                    _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                    _CRG_COM_ID.Direction = ParameterDirection.Input;
                    _CRG_COM_ID.Value = CRG_COM_ID;
                    _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                    _CAM_APP_ID.Direction = ParameterDirection.Input;
                    _CAM_APP_ID.Value = CAM_APP_ID;
                    _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                    _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                    _CAM_SYS_CODE.Value = CAM_SYS_CODE;
                    _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", MySqlDbType.VarChar);
                    _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                    // Passed as given, like the other code parameters in the Get methods.
                    _CAM_MOD_CODE.Value = CAM_MOD_CODE;

                    //Declaring Error Message
                    _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                    _ERR_CODE.Direction = ParameterDirection.Output;
                    _ERR_CODE.Size = 200;
                    _ERR_CODE.Value = null;
                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    _ERR_MSG.Size = 200;
                    _ERR_MSG.Value = null;

                    //Open Connection.
                    UtilitiesDAL.ProcessConnection(_conConnection);

                    _dataAdapter.SelectCommand = _cmdCommand;
                    // Fill copies the procedure's rows into MyDataset.
                    _dataAdapter.Fill(MyDataset);

                    // Read after Fill, then tested against the exact text "null".
                    result = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                    if (result != null && result != "null")
                    {
                        throw new Exception(result.ToString());
                    }
                    else
                        _conConnection.Close();
                    // Returned after the connection has been closed in the else branch.
                    return MyDataset;
                }
            }
            catch (Exception ex)
            {
                // Reached for any failure inside the try.
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Logged text becomes the message, with ex.InnerException chained.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Stored Procedure BUILDER_GET_UNASSIGNED_CONTROLS.
        /// </summary>
        public DataSet GetAvailableControl(int CRG_COM_ID, int CAM_APP_ID, string CAM_SYS_CODE, string CAM_MOD_CODE, string CAM_FRM_CODE)
        {
            // Receives the controls the procedure returns for one form.
            DataSet MyDataset = new DataSet();
            //Create the connection
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();
            string result = "";

            try
            {
                using (_conConnection)
                using (_cmdCommand)
                using (_dataAdapter)
                {
                    //Set Connection string.
                    _conConnection.ConnectionString = _ConnectionString;

                    //Bind command to Connection.
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    // This name reads MENU_BUILDER, singular, unlike the IDPKG_MENU_BUILDERS_
                    // names elsewhere in the class, and must match the procedure exactly.
                    _cmdCommand.CommandText = "IDPKG_MENU_BUILDER_GET_UNASSIGNED_CONTROLS";

                    //Parameter Declaration
                    _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                    _CRG_COM_ID.Direction = ParameterDirection.Input;
                    _CRG_COM_ID.Value = CRG_COM_ID;
                    _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                    _CAM_APP_ID.Direction = ParameterDirection.Input;
                    _CAM_APP_ID.Value = CAM_APP_ID;
                    _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                    _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                    _CAM_SYS_CODE.Value = CAM_SYS_CODE;
                    _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", MySqlDbType.VarChar);
                    _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                    _CAM_MOD_CODE.Value = CAM_MOD_CODE;
                    _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", MySqlDbType.VarChar);
                    _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                    // All three codes are passed as given, with no empty-to-NULL mapping.
                    _CAM_FRM_CODE.Value = CAM_FRM_CODE;

                    //Declaring Error Message
                    _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                    _ERR_CODE.Direction = ParameterDirection.Output;
                    _ERR_CODE.Size = 200;
                    _ERR_CODE.Value = null;
                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    _ERR_MSG.Size = 200;
                    _ERR_MSG.Value = null;

                    //Open Connection.
                    UtilitiesDAL.ProcessConnection(_conConnection);

                    _dataAdapter.SelectCommand = _cmdCommand;
                    // Each result set becomes one table in MyDataset.
                    _dataAdapter.Fill(MyDataset);

                    // Read after Fill, like every Get method.
                    result = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                    if (result != null && result != "null")
                    {
                        throw new Exception(result.ToString());
                    }
                    else
                        _conConnection.Close();
                    // Returned only when P_ERROR_MSG was exactly "null".
                    return MyDataset;
                }
            }
            catch (Exception ex)
            {
                // Both references were assigned before the try, so they are set here.
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Rethrown with the logged message and ex.InnerException.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Stored Procedure IDPKG_MENU_BUILDERS_GET_ASSIGNED_CONTROLS.
        /// </summary>
        public DataSet GetAssignedControl(int CRG_COM_ID, int CAM_APP_ID, string CAM_SYS_CODE, string CAM_MOD_CODE, string CAM_FRM_CODE)
        {
            // Holds the controls already assigned to the given form.
            DataSet MyDataset = new DataSet();
            //Create the connection
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _dataAdapter = new MySqlDataAdapter();
            string result = "";

            try
            {
                using (_conConnection)
                using (_cmdCommand)
                using (_dataAdapter)
                {
                    //Set Connection string.
                    _conConnection.ConnectionString = _ConnectionString;

                    //Bind command to Connection.
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    // Takes the same five inputs as GetAvailableControl.
                    _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_GET_ASSIGNED_CONTROLS";

                    //Parameter Declaration
                    _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                    _CRG_COM_ID.Direction = ParameterDirection.Input;
                    _CRG_COM_ID.Value = CRG_COM_ID;
                    _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                    _CAM_APP_ID.Direction = ParameterDirection.Input;
                    _CAM_APP_ID.Value = CAM_APP_ID;
                    _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                    _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                    _CAM_SYS_CODE.Value = CAM_SYS_CODE;
                    _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", MySqlDbType.VarChar);
                    _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                    _CAM_MOD_CODE.Value = CAM_MOD_CODE;
                    _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", MySqlDbType.VarChar);
                    _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                    // Form code passed as given.
                    _CAM_FRM_CODE.Value = CAM_FRM_CODE;

                    //Declaring Error Message
                    _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                    _ERR_CODE.Direction = ParameterDirection.Output;
                    _ERR_CODE.Size = 200;
                    _ERR_CODE.Value = null;
                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    _ERR_MSG.Size = 200;
                    _ERR_MSG.Value = null;

                    //Open Connection.
                    UtilitiesDAL.ProcessConnection(_conConnection);

                    _dataAdapter.SelectCommand = _cmdCommand;
                    // Fill runs the procedure and copies its rows into the DataSet.
                    _dataAdapter.Fill(MyDataset);

                    // Error text read after the rows are loaded.
                    result = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                    if (result != null && result != "null")
                    {
                        throw new Exception(result.ToString());
                    }
                    // This method has no else branch that closes the connection; it returns
                    // directly, and the using block disposes the connection on the way out.
                    return MyDataset;
                }
            }
            catch (Exception ex)
            {
                // Reached for failures from opening, filling or the error check.
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The logged text becomes the message, with ex.InnerException chained as in the
                // other Get methods.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }


        #endregion
    }
}
