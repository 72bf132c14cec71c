/*
 * Calls Oracle stored procedures for group-report records: four searches that return a DataSet, a
 * report-builder search, a single-row load into ref arguments, a load-all that hands back a live
 * reader, and insert, update and delete. Each public method builds a new connection and
 * stored-procedure command from the instance connection string and adds its parameters, sending
 * null arguments (and empty strings in the searches) as database NULL. It then passes the
 * connection to UtilitiesDAL.ProcessConnection, turns on name binding and runs the command.
 * Failures are rethrown as plain Exception objects, most after being written through LogLibrary.
 */
namespace Securities.DAL.DataBase
{
    using JalvoTro.DAL;
    using OBRITIX.Framework.Common;
    using Oracle.DataAccess.Client;
    using System;
    using System.Data;

    /// <summary>
    /// Keeps no data between calls apart from the connection string; every method rebuilds its own
    /// connection, command and parameters before running anything.
    /// </summary>
    internal class GROUP_REPORTS_DAL
    {
        /// <summary>
        /// Parameter handles shared by all methods; each method adds fresh parameters to its own
        /// new command and stores them here, and no method reads back a handle left by another
        /// call.
        /// </summary>
        private OracleParameter _CAM_RMU_ID;
        private OracleParameter _USERNAME;
        /// <summary>
        /// Connection and command are replaced at the start of each call, so they only describe the
        /// most recent call; two calls running at once on one instance would overwrite each other's
        /// objects.
        /// </summary>
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        /// <summary>
        /// Set only by Load and LoadAll; the catch blocks of LoadUserReports, the five-argument
        /// LoadBySearch and LoadAll close it when it is non-null.
        /// </summary>
        private OracleDataReader _dtrDataReader;
        /// <summary>
        /// Used by the DataSet-returning methods; Fill reads the rows the procedure hands back
        /// through the P_REF_CURSOR output parameter.
        /// </summary>
        private OracleDataAdapter _dataAdapter;
        private OracleParameter _RefCursor;
        private OracleParameter _ID;
        private OracleParameter _CSR_GRP_ID;
        private OracleParameter _CAM_TEMPLATE_ID;
        private OracleParameter _CAM_RPT_CODE;
        private OracleParameter _CRG_COM_ID;
        private OracleParameter _CREATED_BY;
        /// <summary>
        /// Read from UtilitiesDAL.OracleConnectionString when the instance is constructed, so a
        /// later change to that value does not reach an instance that already exists.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.OracleConnectionString;

        public GROUP_REPORTS_DAL()
        {
        }

        /// <summary>
        /// Searches by group ID, report code, report menu ID and CRG_COM_ID; any null argument, and
        /// an empty report code, is sent as database NULL and the procedure decides what NULL
        /// means. Returns a DataSet with one table named GROUP_REPORTS.
        /// </summary>
        public DataSet LoadBySearch(int? intGroupID, string strReportCode, int? intReportMenuID, int? CRG_COM_ID)
        {
            // Created before the try so the catch block can reach them; the using blocks below
            // dispose both when the method leaves by return or by exception.
            this._conConnection = new OracleConnection();
            this._cmdCommand = new OracleCommand();
            try
            {
                using (this._conConnection)
                {
                    using (this._cmdCommand)
                    {
                        DataSet dataSet = new DataSet();
                        this._conConnection.ConnectionString = this._ConnectionString;
                        this._cmdCommand.Connection = this._conConnection;
                        this._dataAdapter = new OracleDataAdapter();
                        this._cmdCommand.CommandType = CommandType.StoredProcedure;
                        this._cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_GROUP_REPORTS_BySearch";
                        // Parameters are added here in a different order from the other methods;
                        // the order does not matter only because BindByName is set further down.
                        this._CRG_COM_ID = this._cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        this._CRG_COM_ID.Direction = ParameterDirection.Input;
                        // Example: CRG_COM_ID = 3 binds 3 and CRG_COM_ID = null binds
                        // DBNull.Value; the object cast gives both branches of the conditional one
                        // common type.
                        this._CRG_COM_ID.Value = (CRG_COM_ID != null) ? CRG_COM_ID : ((object)DBNull.Value);
                        this._RefCursor = this._cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        this._RefCursor.Direction = ParameterDirection.Output;
                        // The output cursor starts empty; the procedure opens it and the adapter
                        // reads its rows.
                        this._RefCursor.Value = null;
                        this._CSR_GRP_ID = this._cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        this._CSR_GRP_ID.Direction = ParameterDirection.Input;
                        this._CSR_GRP_ID.Value = (intGroupID != null) ? intGroupID : ((object)DBNull.Value);
                        this._CAM_RPT_CODE = this._cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        this._CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        // Both null and "" become DBNull.Value, so an empty report code searches
                        // exactly like no report code.
                        this._CAM_RPT_CODE.Value = string.IsNullOrEmpty(strReportCode) ? ((object)DBNull.Value) : ((object)strReportCode);
                        this._CAM_RMU_ID = this._cmdCommand.Parameters.Add("P_CAM_RMU_ID", OracleDbType.Int32);
                        this._CAM_RMU_ID.Direction = ParameterDirection.Input;
                        this._CAM_RMU_ID.Value = (intReportMenuID != null) ? intReportMenuID : ((object)DBNull.Value);
                        // Runs before anything executes. Fill opens a closed connection by itself
                        // and closes it again afterwards, while a connection that is already open
                        // stays open until the Close that follows.
                        UtilitiesDAL.ProcessConnection(this._conConnection);
                        // Must be set before execution: without it ODP.NET binds parameters by
                        // position, so the order they were added in would have to match the
                        // procedure's declared order.
                        this._cmdCommand.BindByName = true;
                        this._dataAdapter.SelectCommand = this._cmdCommand;
                        // The table is named GROUP_REPORTS here and in every other method that
                        // returns a DataSet, so callers look it up by that name whatever procedure
                        // filled it.
                        this._dataAdapter.Fill(dataSet, "GROUP_REPORTS");
                        this._conConnection.Close();
                        return dataSet;
                    }
                }
            }
            catch (Exception e)
            {
                // Callers receive a new Exception whose message is the string
                // LogLibrary.WriteErrorLog returns for e and whose inner exception is
                // e.InnerException.
                this._conConnection.Close();
                this._cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// Three-argument overload: its first argument is a template ID, not a group ID, and it
        /// calls the template-report procedure. Any call with exactly three arguments of these
        /// types resolves here and never reaches the group search above.
        /// </summary>
        public DataSet LoadBySearch(int? intTemplateID, string strReportCode, int? intReportMenuID)
        {
            this._conConnection = new OracleConnection();
            this._cmdCommand = new OracleCommand();
            try
            {
                using (this._conConnection)
                {
                    using (this._cmdCommand)
                    {
                        DataSet dataSet = new DataSet();
                        this._conConnection.ConnectionString = this._ConnectionString;
                        this._cmdCommand.Connection = this._conConnection;
                        this._dataAdapter = new OracleDataAdapter();
                        this._cmdCommand.CommandType = CommandType.StoredProcedure;
                        this._cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_TEMPLATE_REPORTS_BySearch";
                        this._CAM_TEMPLATE_ID = this._cmdCommand.Parameters.Add("P_CAM_TEMPLATE_ID", OracleDbType.Int32);
                        this._CAM_TEMPLATE_ID.Direction = ParameterDirection.Input;
                        // A null template ID is sent as NULL; the report code and report menu ID
                        // follow the same mapping as in the group search.
                        this._CAM_TEMPLATE_ID.Value = (intTemplateID != null) ? intTemplateID : ((object)DBNull.Value);
                        this._CAM_RPT_CODE = this._cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        this._CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        this._CAM_RPT_CODE.Value = string.IsNullOrEmpty(strReportCode) ? ((object)DBNull.Value) : ((object)strReportCode);
                        this._CAM_RMU_ID = this._cmdCommand.Parameters.Add("P_CAM_RMU_ID", OracleDbType.Int32);
                        this._CAM_RMU_ID.Direction = ParameterDirection.Input;
                        this._CAM_RMU_ID.Value = (intReportMenuID != null) ? intReportMenuID : ((object)DBNull.Value);
                        this._RefCursor = this._cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        this._RefCursor.Direction = ParameterDirection.Output;
                        this._RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(this._conConnection);
                        this._cmdCommand.BindByName = true;
                        this._dataAdapter.SelectCommand = this._cmdCommand;
                        this._dataAdapter.Fill(dataSet, "GROUP_REPORTS");
                        this._conConnection.Close();
                        return dataSet;
                    }
                }
            }
            catch (Exception e)
            {
                // Same error path as the group search: the exception is written through LogLibrary
                // and rethrown with the logged message.
                this._conConnection.Close();
                this._cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// Report-builder search in another package, filtered by group ID, report code and
        /// application ID. The report-code parameter is named P_RPT_CODE here even though its
        /// handle is stored in the _CAM_RPT_CODE field; under BindByName only the name sent to
        /// Oracle counts.
        /// </summary>
        public DataSet LoadRPTBuilderBySearch(int? intGroupID, string strReportCode, int? nAppID)
        {
            this._conConnection = new OracleConnection();
            this._cmdCommand = new OracleCommand();
            try
            {
                using (this._conConnection)
                {
                    using (this._cmdCommand)
                    {
                        DataSet dataSet = new DataSet();
                        this._conConnection.ConnectionString = this._ConnectionString;
                        this._cmdCommand.Connection = this._conConnection;
                        this._dataAdapter = new OracleDataAdapter();
                        this._cmdCommand.CommandType = CommandType.StoredProcedure;
                        this._cmdCommand.CommandText = "DBPKG_BUILDER_REPORTS.CSR_GROUP_RPT_Builder_BySearch";
                        this._CSR_GRP_ID = this._cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        this._CSR_GRP_ID.Direction = ParameterDirection.Input;
                        this._CSR_GRP_ID.Value = (intGroupID != null) ? intGroupID : ((object)DBNull.Value);
                        this._CAM_RPT_CODE = this._cmdCommand.Parameters.Add("P_RPT_CODE", OracleDbType.Varchar2);
                        this._CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        this._CAM_RPT_CODE.Value = string.IsNullOrEmpty(strReportCode) ? ((object)DBNull.Value) : ((object)strReportCode);
                        // The application ID parameter lives in a local variable; nothing outside
                        // this call refers to it.
                        OracleParameter RMU = this._cmdCommand.Parameters.Add("P_APP_ID", OracleDbType.Int32);
                        RMU.Direction = ParameterDirection.Input;
                        RMU.Value = (nAppID != null) ? nAppID : ((object)DBNull.Value);
                        this._RefCursor = this._cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        this._RefCursor.Direction = ParameterDirection.Output;
                        this._RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(this._conConnection);
                        this._cmdCommand.BindByName = true;
                        this._dataAdapter.SelectCommand = this._cmdCommand;
                        this._dataAdapter.Fill(dataSet, "GROUP_REPORTS");
                        this._conConnection.Close();
                        return dataSet;
                    }
                }
            }
            catch (Exception e)
            {
                this._conConnection.Close();
                this._cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// Lists reports for a user name and CRG_COM_ID. Unlike the searches above, it builds
        /// everything inside the try without using blocks; on success it closes the connection and
        /// returns the filled DataSet.
        /// </summary>
        public DataSet LoadUserReports(string strUserName, int? COM_ID)
        {
            try
            {
                DataSet dataSet = new DataSet();
                this._conConnection = new OracleConnection();
                this._cmdCommand = new OracleCommand();
                this._dataAdapter = new OracleDataAdapter();
                this._conConnection.ConnectionString = this._ConnectionString;
                this._cmdCommand.Connection = this._conConnection;
                this._cmdCommand.CommandType = CommandType.StoredProcedure;
                this._cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.GetUserReports";
                this._USERNAME = this._cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                this._USERNAME.Direction = ParameterDirection.Input;
                // A null or empty user name is sent as NULL.
                this._USERNAME.Value = string.IsNullOrEmpty(strUserName) ? ((object)DBNull.Value) : ((object)strUserName);
                this._CRG_COM_ID = this._cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                this._CRG_COM_ID.Direction = ParameterDirection.Input;
                this._CRG_COM_ID.Value = (COM_ID != null) ? COM_ID : ((object)DBNull.Value);
                this._RefCursor = this._cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                this._RefCursor.Direction = ParameterDirection.Output;
                this._RefCursor.Value = null;
                UtilitiesDAL.ProcessConnection(this._conConnection);
                this._cmdCommand.BindByName = true;
                this._dataAdapter.SelectCommand = this._cmdCommand;
                this._dataAdapter.Fill(dataSet, "GROUP_REPORTS");
                this._conConnection.Close();
                return dataSet;
            }
            catch (Exception exception)
            {
                // The error path closes and disposes the connection, closes any reader held in the
                // field and rethrows with only the original message; nothing is logged and the
                // original exception is not attached.
                this._conConnection.Close();
                this._conConnection.Dispose();
                if (this._dtrDataReader != null)
                {
                    this._dtrDataReader.Close();
                    this._dtrDataReader.Dispose();
                }
                throw new Exception(exception.Message);
            }
        }

        /// <summary>
        /// Five-argument search that combines user name, application ID, report code, CRG_COM_ID
        /// and group ID in one procedure; every argument is optional and becomes NULL when null,
        /// and the two text arguments also become NULL when empty.
        /// </summary>
        public DataSet LoadBySearch(string USERNAME, int? CAM_APP_ID, string CAM_RPT_CODE, int? CRG_COM_ID, int? intGroupID)
        {
            try
            {
                DataSet dataSet = new DataSet();
                this._conConnection = new OracleConnection();
                this._cmdCommand = new OracleCommand();
                this._dataAdapter = new OracleDataAdapter();
                this._conConnection.ConnectionString = this._ConnectionString;
                this._cmdCommand.Connection = this._conConnection;
                this._cmdCommand.CommandType = CommandType.StoredProcedure;
                this._cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_GROUP_REPORTS_SEARCH";
                this._USERNAME = this._cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                this._USERNAME.Direction = ParameterDirection.Input;
                this._USERNAME.Value = string.IsNullOrEmpty(USERNAME) ? ((object)DBNull.Value) : ((object)USERNAME);
                this._CAM_RPT_CODE = this._cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                this._CAM_RPT_CODE.Direction = ParameterDirection.Input;
                this._CAM_RPT_CODE.Value = string.IsNullOrEmpty(CAM_RPT_CODE) ? ((object)DBNull.Value) : ((object)CAM_RPT_CODE);
                OracleParameter CAM_APP = this._cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                CAM_APP.Direction = ParameterDirection.Input;
                // HasValue and Value give the same result as the != null pattern used elsewhere:
                // CAM_APP_ID = 7 binds 7, and null binds DBNull.Value.
                CAM_APP.Value = (CAM_APP_ID.HasValue) ? ((object)CAM_APP_ID.Value) : ((object)DBNull.Value);
                this._CRG_COM_ID = this._cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                this._CRG_COM_ID.Direction = ParameterDirection.Input;
                this._CRG_COM_ID.Value = (CRG_COM_ID != null) ? CRG_COM_ID : ((object)DBNull.Value);
                this._CSR_GRP_ID = this._cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                this._CSR_GRP_ID.Direction = ParameterDirection.Input;
                this._CSR_GRP_ID.Value = (intGroupID != null) ? intGroupID : ((object)DBNull.Value);
                this._RefCursor = this._cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                this._RefCursor.Direction = ParameterDirection.Output;
                this._RefCursor.Value = null;
                UtilitiesDAL.ProcessConnection(this._conConnection);
                this._cmdCommand.BindByName = true;
                this._dataAdapter.SelectCommand = this._cmdCommand;
                this._dataAdapter.Fill(dataSet, "GROUP_REPORTS");
                this._conConnection.Close();
                return dataSet;
            }
            catch (Exception exception)
            {
                // Same cleanup and message-only rethrow as LoadUserReports.
                this._conConnection.Close();
                this._conConnection.Dispose();
                if (this._dtrDataReader != null)
                {
                    this._dtrDataReader.Close();
                    this._dtrDataReader.Dispose();
                }
                throw new Exception(exception.Message);
            }
        }

        /// <summary>
        /// Deletes by ID through a non-query; it returns neither a row count nor a result, so this
        /// method does not tell the caller whether a row matched.
        /// </summary>
        public void Delete(int ID)
        {
            this._conConnection = new OracleConnection();
            this._cmdCommand = new OracleCommand();
            try
            {
                using (this._conConnection)
                {
                    using (this._cmdCommand)
                    {
                        this._conConnection.ConnectionString = this._ConnectionString;
                        this._cmdCommand.Connection = this._conConnection;
                        this._cmdCommand.CommandType = CommandType.StoredProcedure;
                        this._cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_GROUP_REPORTS_Delete";
                        this._ID = this._cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        this._ID.Direction = ParameterDirection.Input;
                        // ID is a non-nullable int, so unlike the search filters it is always sent
                        // as a value and never as NULL.
                        this._ID.Value = ID;
                        UtilitiesDAL.ProcessConnection(this._conConnection);
                        this._cmdCommand.BindByName = true;
                        this._cmdCommand.ExecuteNonQuery();
                        this._conConnection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                this._conConnection.Close();
                this._cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// Inserts a row and returns the ID the procedure leaves in P_ID. CSR_GRP_ID, CAM_RPT_CODE
        /// and CREATED_BY are bound exactly as given, with no empty-string-to-NULL mapping; only
        /// CRG_COM_ID maps null to DBNull.Value.
        /// </summary>
        public int Insert(int ID, int CSR_GRP_ID, string CAM_RPT_CODE, int? CRG_COM_ID, string CREATED_BY)
        {
            try
            {
                this._conConnection = new OracleConnection();
                this._cmdCommand = new OracleCommand();
                this._conConnection.ConnectionString = this._ConnectionString;
                this._cmdCommand.Connection = this._conConnection;
                this._cmdCommand.CommandType = CommandType.StoredProcedure;
                this._cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_GROUP_REPORTS_INSERT";
                this._ID = this._cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                // InputOutput lets the procedure overwrite the ID passed in; the number returned
                // comes from this parameter after execution, not from the ID argument.
                this._ID.Direction = ParameterDirection.InputOutput;
                this._ID.Value = ID;
                this._CSR_GRP_ID = this._cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                this._CSR_GRP_ID.Direction = ParameterDirection.Input;
                this._CSR_GRP_ID.Value = CSR_GRP_ID;
                this._CAM_RPT_CODE = this._cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                this._CAM_RPT_CODE.Direction = ParameterDirection.Input;
                this._CAM_RPT_CODE.Value = CAM_RPT_CODE;
                this._CRG_COM_ID = this._cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                this._CRG_COM_ID.Direction = ParameterDirection.Input;
                this._CRG_COM_ID.Value = (CRG_COM_ID != null) ? CRG_COM_ID : ((object)DBNull.Value);
                this._CREATED_BY = this._cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                this._CREATED_BY.Direction = ParameterDirection.Input;
                this._CREATED_BY.Value = CREATED_BY;
                UtilitiesDAL.ProcessConnection(this._conConnection);
                this._cmdCommand.BindByName = true;
                this._cmdCommand.ExecuteNonQuery();
                // The output value is converted through its string form rather than cast, so the
                // provider's own numeric type in Value does not need to be int. Example: if the
                // procedure sets P_ID to 57, the method returns 57 even when 0 was passed in.
                int num = Convert.ToInt32(this._cmdCommand.Parameters["P_ID"].Value.ToString());
                this._conConnection.Close();
                return num;
            }
            catch (Exception e)
            {
                // The error path closes the connection, writes e through LogLibrary and rethrows
                // with the logged message and e's inner exception.
                this._conConnection.Close();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// Reads the row for ID into the ref arguments. If the procedure returns no rows, HasRows
        /// is false and all four arguments keep the caller's values, so callers need their own
        /// check to tell a missing row from a found one.
        /// </summary>
        public void Load(ref int ID, ref int CSR_GRP_ID, ref string CAM_RPT_CODE, ref int? CRG_COM_ID)
        {
            this._conConnection = new OracleConnection();
            this._cmdCommand = new OracleCommand();
            try
            {
                using (this._conConnection)
                {
                    using (this._cmdCommand)
                    {
                        this._conConnection.ConnectionString = this._ConnectionString;
                        this._cmdCommand.Connection = this._conConnection;
                        this._cmdCommand.CommandType = CommandType.StoredProcedure;
                        this._cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_GROUP_REPORTS_Load";
                        this._ID = this._cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        this._ID.Direction = ParameterDirection.Input;
                        this._ID.Value = ID;
                        this._RefCursor = this._cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        this._RefCursor.Direction = ParameterDirection.Output;
                        this._RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(this._conConnection);
                        this._cmdCommand.BindByName = true;
                        // CloseConnection ties the connection to the reader: closing the reader
                        // also closes the connection.
                        this._dtrDataReader = this._cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        if (this._dtrDataReader.HasRows)
                        {
                            // Only the first row is read; any further rows are ignored.
                            this._dtrDataReader.Read();
                            ID = Convert.ToInt32(this._dtrDataReader["ID"]);
                            CSR_GRP_ID = Convert.ToInt32(this._dtrDataReader["CSR_GRP_ID"]);
                            CAM_RPT_CODE = Convert.ToString(this._dtrDataReader["CAM_RPT_CODE"]);
                            // A NULL CRG_COM_ID becomes null and a stored 12 becomes 12. The other
                            // columns have no NULL check: Convert.ToInt32 throws on DBNull, which
                            // reaches the catch, and Convert.ToString turns DBNull into an empty
                            // string.
                            if (this._dtrDataReader["CRG_COM_ID"] == DBNull.Value)
                            {
                                CRG_COM_ID = null;
                            }
                            else
                            {
                                CRG_COM_ID = new int?(Convert.ToInt32(this._dtrDataReader["CRG_COM_ID"]));
                            }
                        }
                        // Closing the reader already closes the connection because of
                        // CloseConnection; the Close and Dispose that follow, and the using
                        // blocks, then act on a closed connection.
                        this._dtrDataReader.Close();
                        this._dtrDataReader.Dispose();
                        this._conConnection.Close();
                        this._conConnection.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                this._conConnection.Close();
                this._cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// Returns an open reader over the group reports for COM_ID instead of a DataSet. The
        /// caller owns the reader and must close it; because of CloseConnection, closing it also
        /// closes the connection, which otherwise stays open after this method returns.
        /// </summary>
        public OracleDataReader LoadAll(int COM_ID)
        {
            try
            {
                this._conConnection = new OracleConnection();
                this._cmdCommand = new OracleCommand();
                this._conConnection.ConnectionString = this._ConnectionString;
                this._cmdCommand.Connection = this._conConnection;
                this._cmdCommand.CommandType = CommandType.StoredProcedure;
                this._cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_GROUP_REPORTS_Load_All";
                // The cursor is added before P_CRG_COM_ID; with BindByName on, this order does not
                // matter.
                this._RefCursor = this._cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                this._RefCursor.Direction = ParameterDirection.Output;
                this._RefCursor.Value = null;
                this._CRG_COM_ID = this._cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                this._CRG_COM_ID.Direction = ParameterDirection.Input;
                this._CRG_COM_ID.Value = COM_ID;
                UtilitiesDAL.ProcessConnection(this._conConnection);
                this._cmdCommand.BindByName = true;
                // Not wrapped in using blocks: disposing the connection or command here would end
                // the reader before the caller could read from it.
                this._dtrDataReader = this._cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return this._dtrDataReader;
            }
            catch (Exception exception)
            {
                // The connection and command are disposed only when the connection reached the
                // Open state; the rethrow keeps the message and inner exception but writes nothing
                // through LogLibrary.
                if (this._conConnection.State == ConnectionState.Open)
                {
                    this._conConnection.Close();
                    this._conConnection.Dispose();
                    this._cmdCommand.Dispose();
                }
                if (this._dtrDataReader != null)
                {
                    this._dtrDataReader.Close();
                    this._dtrDataReader.Dispose();
                }
                throw new Exception(exception.Message, exception.InnerException);
            }
        }

        /// <summary>
        /// Updates the row with the given ID. As in Insert, CAM_RPT_CODE is bound as passed, with
        /// no NULL mapping for an empty string, and only CRG_COM_ID maps null to DBNull.Value.
        /// </summary>
        public void Update(int ID, int CSR_GRP_ID, string CAM_RPT_CODE, int? CRG_COM_ID)
        {
            this._conConnection = new OracleConnection();
            this._cmdCommand = new OracleCommand();
            try
            {
                using (this._conConnection)
                {
                    using (this._cmdCommand)
                    {
                        this._conConnection.ConnectionString = this._ConnectionString;
                        this._cmdCommand.Connection = this._conConnection;
                        this._cmdCommand.CommandType = CommandType.StoredProcedure;
                        this._cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_GROUP_REPORTS_Update";
                        this._ID = this._cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        this._ID.Direction = ParameterDirection.Input;
                        this._ID.Value = ID;
                        this._CSR_GRP_ID = this._cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        this._CSR_GRP_ID.Direction = ParameterDirection.Input;
                        this._CSR_GRP_ID.Value = CSR_GRP_ID;
                        this._CAM_RPT_CODE = this._cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        this._CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        this._CAM_RPT_CODE.Value = CAM_RPT_CODE;
                        this._CRG_COM_ID = this._cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        this._CRG_COM_ID.Direction = ParameterDirection.Input;
                        this._CRG_COM_ID.Value = (CRG_COM_ID != null) ? CRG_COM_ID : ((object)DBNull.Value);
                        UtilitiesDAL.ProcessConnection(this._conConnection);
                        this._cmdCommand.BindByName = true;
                        // Runs as a non-query; the count of affected rows it returns is discarded,
                        // so an ID that matches no row raises no error here.
                        this._cmdCommand.ExecuteNonQuery();
                        this._conConnection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                // Writes the exception through LogLibrary and rethrows, the same way Delete and
                // Load do.
                this._conConnection.Close();
                this._cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }
    }
}
