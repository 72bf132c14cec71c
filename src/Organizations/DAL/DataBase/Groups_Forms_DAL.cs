/*
 * Reads and changes which menu entries belong to which user groups by calling stored procedures in
 * the IDPKG_MENU_BUILDERS Oracle package. Every public method follows one pattern. It builds a
 * fresh connection and stored-procedure command, binds its inputs plus the P_ERROR_CODE and
 * P_ERROR_MSG outputs by name, runs the call, and treats any P_ERROR_MSG text other than "null" as
 * a failure. Delete and Insert run non-queries, while each Get method also binds P_REF_CURSOR and
 * fills a DataSet from it through an OracleDataAdapter. The connection, command and adapter sit in
 * instance fields that each call overwrites, so calls on one instance must not overlap, and every
 * failure is rethrown as a new exception carrying the string returned by LogLibrary.WriteErrorLog.
 */
#region NameSpaces
using System;
using OBRITIX.Framework.Common;
using Oracle.DataAccess.Client;
using System.Data;
using JalvoTro.DAL;
#endregion

namespace Organizations.DAL.DataBase
{

    /// <summary>
    /// Between calls it keeps only the connection string it captured. Every method builds its
    /// Oracle objects anew, so an instance can serve one call after another but cannot serve calls
    /// that run at the same time.
    /// </summary>
    class Groups_Forms_DAL
    {
        /// <summary>
        /// The field initializer runs when the instance is constructed, so a later change to
        /// UtilitiesDAL.OracleConnectionString does not reach an instance that already exists.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.OracleConnectionString;
        /// <summary>
        /// Each method points these handles at the parameters of its own command. After a call they
        /// still refer to that call's parameters, and they are never read back through the handles
        /// themselves.
        /// </summary>
        OracleParameter _ERR_MSG, _ERR_CODE, _CAM_SMU_ID;
        /// <summary>
        /// Replaced with a new object at the start of every method and disposed by that method's
        /// using block. The disposed object stays in the field until the next call replaces it.
        /// </summary>
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        private OracleDataReader _dtrDataReader;
        /// <summary>
        /// Set up only by the Get methods, where it turns the P_REF_CURSOR output into rows of the
        /// returned DataSet.
        /// </summary>
        private OracleDataAdapter _dataAdapter;
        /// <summary>
        /// Handles into the current command's parameter collection. A method reassigns only the
        /// handles it binds, so the rest keep pointing at parameters from whichever earlier call
        /// last set them.
        /// </summary>
        private OracleParameter _RefCursor, _ID, _CRG_COM_ID, _CREATED_BY, _CREATION_DATE, _MODIFIED_BY, _MODIFICATION_DATE, _ERROR_CODE, _ERROR_MSG, _NODE, _CAM_APP_ID;
        private OracleParameter _CSR_GRP_ID;

        /// <summary>
        /// Calls DEL_GROUPS_MENU with the menu, group, company, application and audit values. It
        /// returns the P_ERROR_MSG text only when that text equals "null", which is what a null
        /// Oracle output turns into, and throws on any other text. A procedure that leaves the
        /// message unset makes Delete return the string "null", while one that sets a message gives
        /// the caller an exception instead.
        /// </summary>
        public string Delete(int CRG_COM_ID, int CAM_SMU_ID, int CSR_GRP_ID, string CREATED_BY, DateTime CREATION_DATE, int CAM_APP_ID)
        {
            // New objects on every call, so no parameters are left over from a previous call. The
            // using statements below take ownership of these exact instances.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            string msg = "";
            try
            {
                // The using statements dispose the command and then the connection on every way
                // out of the block, including the throw on a reported error.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        // With CommandType.StoredProcedure the provider builds the call statement
                        // itself, so only this package-qualified name and the bound parameters are
                        // needed.
                        _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.DEL_GROUPS_MENU";
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = CSR_GRP_ID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;
                        // The audit user and date are sent exactly as the caller passes them. This
                        // layer supplies no default user and does not stamp the current time.
                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CREATED_BY;
                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = CREATION_DATE;             
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;
                        // String outputs need a Size so the provider can reserve a buffer, here
                        // 200 characters. Both error outputs in this method are bound as Char,
                        // whereas the other methods bind them as Varchar2.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Char);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        // Starting from a null value makes an unset output come back as an Oracle
                        // null rather than stale text.
                        _ERR_MSG.Value = null;

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Char);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;



                        // Runs after the connection string is set and before the command executes.
                        // Any preparation the connection needs is left to UtilitiesDAL.
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // Name binding matches each parameter to the procedure argument with the
                        // same name. Without it ODP.NET binds by position, and the order of the
                        // Add calls would have to follow the procedure's declaration.
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();


                        // A null Oracle output turns into the literal text "null" here rather than
                        // a .NET null, which is why the test below compares against that word.
                        msg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        // Only the exact lowercase text "null" counts as success. Any other value,
                        // "NULL" included, is treated as an error reported by the procedure.
                        if ((msg != null) && (msg != "null"))
                        {
                            // This throw happens inside the try, so the catch below rewraps it and
                            // the caller never receives it directly.
                            throw new Exception(msg.ToString());
                        }                       
                        _conConnection.Close();
                        return msg;
                    }
                }
            }
            catch (Exception ex)
            {
                // By the time this runs, the using blocks have already disposed the connection
                // while the exception passed out through them.
                _conConnection.Close();
                // The caller gets only the message string from LogLibrary.WriteErrorLog, and no
                // inner exception is attached to it.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }

        /// <summary>
        /// Calls INS_GROUPS_MENU to attach a menu entry to a group, sending Menu_ID as P_NODE. The
        /// returned Group_ID starts at 0 and no path changes it, so a successful call returns 0 and
        /// the only sign of failure is an exception.
        /// </summary>
        public int Insert(int CSR_GRP_ID, int Menu_ID, int CRG_COM_ID, string CREATED_BY, DateTime CREATION_DATE, int CAM_APP_ID)
        {
            int Group_ID = 0;
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            string msg = "";
            try
            {
                // The using blocks dispose the command and connection on return and on a throw
                // alike.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.INS_GROUPS_MENU";
                        // Here the two error outputs are added before the inputs, the reverse of
                        // the other methods. Because BindByName is set before execution, that
                        // order has no effect.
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
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = CSR_GRP_ID;
                        // The menu entry id travels under the name P_NODE, the same parameter name
                        // the Get methods use for their Node argument.
                        _NODE = _cmdCommand.Parameters.Add("P_NODE", OracleDbType.Int32);
                        _NODE.Direction = ParameterDirection.Input;
                        _NODE.Value = Menu_ID;
                        // As in Delete, the audit user and date are passed through unchanged.
                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CREATED_BY;
                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = CREATION_DATE;                    
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;                    


                        // Same sequence as in Delete: prepare the connection, switch to name
                        // binding, then execute.
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();


                        // The output is read only after ExecuteNonQuery returns, because only then
                        // has the procedure filled it in.
                        msg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        // A message other than "null" closes the connection early and throws into
                        // the catch below.
                        if ((msg != null) && (msg != "null"))
                        {
                            _conConnection.Close();
                            throw new Exception(msg.ToString());
                        }
                        _conConnection.Close();
                        return Group_ID;
                    }
                }
            }
            catch (Exception ex)
            {
                // The wrapper attaches ex.InnerException, which is the caught exception's own
                // inner exception and not the caught exception itself. For the message thrown
                // above that value is null, so the caller sees only the logged string.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Returns the rows GET_ALL_GROUPS yields for one company. The procedure returns its rows
        /// through the P_REF_CURSOR output and the adapter copies them into the DataSet. The error
        /// text is checked only after the fill, so a reported error throws and the filled data is
        /// discarded.
        /// </summary>
        public DataSet GetAllGroupByCompanyID(int CRG_COM_ID)
        {
            // The DataSet is created before the call, so the method never returns null even when
            // the cursor yields no rows.
            DataSet ds = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();
            string msg = "";
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // Three nested using blocks dispose the adapter, the command and the
                        // connection, innermost first, on return and on a throw.
                        using (_dataAdapter)
                        {
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.GET_ALL_GROUPS";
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
                            // Ref cursor output that carries the result set. Leaving it unset
                            // before the call lets the procedure open the cursor, which the
                            // adapter then reads.
                            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                            _RefCursor.Direction = ParameterDirection.Output;
                            _RefCursor.Value = null;

                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _cmdCommand.BindByName = true;
                            // The adapter reuses this configured command as its select command.
                            // Fill runs the procedure, reads the cursor into ds, and opens and
                            // closes the connection itself if it finds it closed.
                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(ds);


                            // Read after Fill returns, when the same execution has set the output
                            // parameters.
                            msg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            if ((msg != null) && (msg != "null"))
                            {
                                // This Get method closes the connection before throwing, while the
                                // later Get methods leave that to disposal.
                                _conConnection.Close();
                                throw new Exception(msg.ToString());
                            }
                            return ds;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Rewrapped exactly as in Insert: the logged message plus the original's own inner
                // exception, if it has one.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Returns what GET_AUTHORIZED_APPLICATIONS reports for one company and one group.
        /// GetUnauthorizedApplications below takes the same two inputs and differs only in the
        /// procedure it calls.
        /// </summary>
        public DataSet GetAuthorizedApplications(int CRG_COM_ID, int CSR_GRP_ID)
        {
            DataSet ds = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();
            string msg = "";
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
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.GET_AUTHORIZED_APPLICATIONS";
                            // Only the company and group ids are bound as inputs here, with no
                            // node or application argument.
                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;
                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input;
                            _CSR_GRP_ID.Value = CSR_GRP_ID;
                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;
                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;
                            // The output name P_REF_CURSOR is shared by every Get method, so each
                            // procedure must declare an output argument with that exact name for
                            // binding by name to succeed.
                            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                            _RefCursor.Direction = ParameterDirection.Output;
                            _RefCursor.Value = null;

                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // A procedure error raised during execution surfaces from Fill as an
                            // exception and goes to the catch. Errors the procedure reports only
                            // through P_ERROR_MSG are caught by the test that follows.
                            _dataAdapter.Fill(ds);


                            msg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            // Same "null"-text test. Here the throw relies on the using blocks to
                            // close the connection.
                            if ((msg != null) && (msg != "null"))
                            {
                                throw new Exception(msg.ToString());
                            }
                            return ds;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The wrapper carries the logged message, and the original exception stays out of
                // the chain.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Calls GET_UNAUTHORIZED_APPLICATIONS with the same company and group inputs as
        /// GetAuthorizedApplications and returns its cursor rows in a DataSet.
        /// </summary>
        public DataSet GetUnauthorizedApplications(int CRG_COM_ID, int CSR_GRP_ID)
        {
            DataSet ds = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();
            string msg = "";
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
                            // Only the procedure name sets this method apart from
                            // GetAuthorizedApplications, so any change to the parameter set has to
                            // be made in both.
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.GET_UNAUTHORIZED_APPLICATIONS";
                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;
                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input;
                            _CSR_GRP_ID.Value = CSR_GRP_ID;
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
                            // Fill puts the cursor rows into a table it adds to ds, and ds is
                            // returned below once P_ERROR_MSG shows no error.
                            _dataAdapter.Fill(ds);

                            msg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            if ((msg != null) && (msg != "null"))
                            {
                                // Reported errors throw into the catch, and the using blocks close
                                // the connection as the exception leaves them.
                                throw new Exception(msg.ToString());
                            }
                            return ds;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Sends four inputs to GET_AUTHORIZED_SYSTEMS: company, group, node and application. The
        /// Systems, Modules and Forms methods that follow all use this four-input shape and differ
        /// only in the procedure name.
        /// </summary>
        public DataSet GetAuthorizedSystem(int CRG_COM_ID, int CSR_GRP_ID, int Node, int CAM_APP_ID)
        {
            DataSet ds = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();
            string msg = "";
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
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.GET_AUTHORIZED_SYSTEMS";
                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;
                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input;
                            _CSR_GRP_ID.Value = CSR_GRP_ID;
                            // The caller's Node argument is bound as P_NODE, the same name Insert
                            // uses for its Menu_ID.
                            _NODE = _cmdCommand.Parameters.Add("P_NODE", OracleDbType.Int32);
                            _NODE.Direction = ParameterDirection.Input;
                            _NODE.Value = Node;
                            // The application id goes in as P_CAM_APP_ID, the same name Insert and
                            // Delete use for it.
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
                            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                            _RefCursor.Direction = ParameterDirection.Output;
                            _RefCursor.Value = null;

                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // The rows from the cursor end up in ds, and the error text is checked
                            // once Fill has finished.
                            _dataAdapter.Fill(ds);


                            msg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            if ((msg != null) && (msg != "null"))
                            {
                                throw new Exception(msg.ToString());
                            }
                            return ds;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Same wrapping: the logged message, plus the caught exception's inner exception
                // if it had one.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Calls GET_UNAUTHORIZED_SYSTEMS with the same four inputs as GetAuthorizedSystem and
        /// returns the cursor rows.
        /// </summary>
        public DataSet GetUnauthorizedSystem(int CRG_COM_ID, int CSR_GRP_ID, int Node, int CAM_APP_ID)
        {
            DataSet ds = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();
            string msg = "";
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
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.GET_UNAUTHORIZED_SYSTEMS";
                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;
                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input;
                            _CSR_GRP_ID.Value = CSR_GRP_ID;
                            // Node is passed as given. No check here rejects 0 or negative values,
                            // so the procedure decides what they mean.
                            _NODE = _cmdCommand.Parameters.Add("P_NODE", OracleDbType.Int32);
                            _NODE.Direction = ParameterDirection.Input;
                            _NODE.Value = Node;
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
                            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                            _RefCursor.Direction = ParameterDirection.Output;
                            _RefCursor.Value = null;

                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(ds);


                            // Same post-fill check as the other Get methods: only the exact text
                            // "null" lets ds be returned.
                            msg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            if ((msg != null) && (msg != "null"))
                            {
                                throw new Exception(msg.ToString());
                            }
                            return ds;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Calls GET_AUTHORIZED_MODULES with company, group, node and application and returns its
        /// cursor rows in a DataSet.
        /// </summary>
        public DataSet GetAuthorizedModules(int CRG_COM_ID, int CSR_GRP_ID, int Node, int CAM_APP_ID)
        {
            DataSet ds = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();
            string msg = "";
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
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.GET_AUTHORIZED_MODULES";
                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;
                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input;
                            _CSR_GRP_ID.Value = CSR_GRP_ID;
                            // The parameter names here must match the procedure's argument names
                            // exactly, since binding is by name and not by position.
                            _NODE = _cmdCommand.Parameters.Add("P_NODE", OracleDbType.Int32);
                            _NODE.Direction = ParameterDirection.Input;
                            _NODE.Value = Node;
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
                            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                            _RefCursor.Direction = ParameterDirection.Output;
                            _RefCursor.Value = null;

                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // Executes the procedure and copies the cursor rows into ds in one
                            // step. An Oracle error raised during execution comes out of this call
                            // as an exception.
                            _dataAdapter.Fill(ds);


                            msg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            if ((msg != null) && (msg != "null"))
                            {
                                throw new Exception(msg.ToString());
                            }
                            return ds;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, whether a provider exception or a reported message, reaches the
                // caller as a new Exception built from the log call.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Calls GET_UNAUTHORIZED_MODULES, with the same four inputs and output names as
        /// GetAuthorizedModules.
        /// </summary>
        public DataSet GetUnauthorizedModules(int CRG_COM_ID, int CSR_GRP_ID, int Node, int CAM_APP_ID)
        {
            DataSet ds = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();
            string msg = "";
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
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.GET_UNAUTHORIZED_MODULES";
                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;
                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input;
                            _CSR_GRP_ID.Value = CSR_GRP_ID;
                            _NODE = _cmdCommand.Parameters.Add("P_NODE", OracleDbType.Int32);
                            _NODE.Direction = ParameterDirection.Input;
                            _NODE.Value = Node;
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
                            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                            _RefCursor.Direction = ParameterDirection.Output;
                            _RefCursor.Value = null;

                            // Called in the same order as elsewhere: the connection string is set,
                            // then the connection is prepared, then the command runs.
                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(ds);


                            // For example, if the procedure sets a message, the rows already
                            // filled into ds are thrown away and the message goes into the throw
                            // below.
                            msg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            if ((msg != null) && (msg != "null"))
                            {
                                throw new Exception(msg.ToString());
                            }
                            return ds;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Calls GET_AUTHORIZED_FORMS with company, group, node and application and returns its
        /// cursor rows.
        /// </summary>
        public DataSet GetAuthorizedForms(int CRG_COM_ID, int CSR_GRP_ID, int Node, int CAM_APP_ID)
        {
            DataSet ds = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();
            string msg = "";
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
                            // The company id is bound first, although name binding makes the order
                            // of these Add calls irrelevant.
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.GET_AUTHORIZED_FORMS";
                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;
                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input;
                            _CSR_GRP_ID.Value = CSR_GRP_ID;
                            _NODE = _cmdCommand.Parameters.Add("P_NODE", OracleDbType.Int32);
                            _NODE.Direction = ParameterDirection.Input;
                            _NODE.Value = Node;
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
                            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                            _RefCursor.Direction = ParameterDirection.Output;
                            _RefCursor.Value = null;

                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // The adapter serves as the select command's runner here and is
                            // disposed with the command and connection when the block exits.
                            _dataAdapter.Fill(ds);


                            msg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            if ((msg != null) && (msg != "null"))
                            {
                                // Thrown inside the try, so the caller receives the logged wrapper
                                // and not this exception.
                                throw new Exception(msg.ToString());
                            }
                            return ds;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Calls GET_UNAUTHORIZED_FORMS with the same four inputs as GetAuthorizedForms and returns
        /// the rows from its cursor.
        /// </summary>
        public DataSet GetUnauthorizedForms(int CRG_COM_ID, int CSR_GRP_ID, int Node, int CAM_APP_ID)
        {
            DataSet ds = new DataSet();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();
            string msg = "";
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
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.GET_UNAUTHORIZED_FORMS";
                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;
                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input;
                            _CSR_GRP_ID.Value = CSR_GRP_ID;
                            _NODE = _cmdCommand.Parameters.Add("P_NODE", OracleDbType.Int32);
                            _NODE.Direction = ParameterDirection.Input;
                            _NODE.Value = Node;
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
                            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                            _RefCursor.Direction = ParameterDirection.Output;
                            _RefCursor.Value = null;

                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // The cursor rows are loaded into ds before the error message is
                            // examined.
                            _dataAdapter.Fill(ds);


                            msg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                            // Any text other than the exact "null" is treated as a reported error,
                            // as in every other method.
                            if ((msg != null) && (msg != "null"))
                            {
                                throw new Exception(msg.ToString());
                            }
                            return ds;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The last of the Get methods wraps failures the same way, with the logged message
                // and the original's inner exception.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
    }
}
