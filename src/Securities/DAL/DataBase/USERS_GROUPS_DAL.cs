/// <summary>
/// this class is database access class  for USERS_GROUPS Table 
/// </summary>



using System;
using System.Data;
using System.Data.Common;
using Oracle.DataAccess.Client;
using JalvoTro.DAL;
using JalvoTro.DAL.ActiveDirectory;
using System.DirectoryServices;
using JalvoTro.BLL;

namespace Securities.DAL.DataBase
{
    /// <summary>
    /// Wraps stored procedures of the security packages that read and change user-to-group rows.
    /// Methods return open readers, filled DataSets or ids. For inserts and deletes, a directory
    /// group membership can be changed first. Every public method builds a new connection and
    /// command, stores them in the instance fields below and runs one procedure, so one instance
    /// serves one call at a time.
    /// </summary>
    internal class USERS_GROUPS_DAL
    {

        /// <summary>
        /// A field initializer runs once when each instance is created, so the connection string is
        /// copied from UtilitiesDAL.OracleConnectionString at that moment. A later change to that
        /// setting does not reach an existing instance.
        /// </summary>
        string _ConnectionString = UtilitiesDAL.OracleConnectionString;
        /// <summary>
        /// The connection, command, reader and adapter fields are overwritten at the start of each
        /// method. They are not reused between calls: the catch blocks close whatever the current
        /// call stored here.
        /// </summary>
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        /// <summary>
        /// Holds the last reader created by LoadByUserName, LoadGroupByUsers, LoadAll or Load. A
        /// reader returned to a caller belongs to that caller, and that caller must close it.
        /// </summary>
        private OracleDataReader _dtrDataReader;
        private OracleDataAdapter _dataAdapter;
        /// <summary>
        /// Every call reassigns the parameter fields, and they are used only while that call builds
        /// its command. Output values are read back through Parameters[name], not through these
        /// fields.
        /// </summary>
        private OracleParameter _RefCursor;
        private OracleParameter _ID;
        private OracleParameter _USERNAME;
        private OracleParameter _LOGIN_USERNAME;
        private OracleParameter _NAME;
        private OracleParameter _CSR_GRP_ID;
        private OracleParameter _CRG_COM_ID;
        private OracleParameter _CREATED_BY;
        /// <summary>
        /// Wherever the two error outputs are used they get Size 4000, because a string output
        /// parameter needs a buffer size before the procedure's text can come back.
        /// </summary>
        private OracleParameter _ERR_MSG;
        private OracleParameter _ERR_CODE;
        private OracleParameter _Lang_ID;



        #region "Default Constructor"
        /// <summary>
        /// Does nothing. No connection is opened here; each method creates and configures its own.
        /// </summary>
        public USERS_GROUPS_DAL()
        {
        }
        #endregion




        #region "LoadRecord"
        /// <summary>
        /// Runs CSR_USERS_GROUPS_BY_USER for one user and an optional company and returns the open
        /// reader over the ref cursor. The reader is created with CommandBehavior.CloseConnection,
        /// so the connection stays open until the caller closes the reader, and closing the reader
        /// closes the connection as well.
        /// </summary>
        public OracleDataReader LoadByUserName(string UserName, int? COM_ID)
        {
            try
            {

                // A new connection and command are created on every call and overwrite whatever an
                // earlier call on this instance left in the fields.
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USERS_GROUPS_BY_USER";
                // UserName is passed as given. The null-or-empty to DBNull mapping that
                // LoadUserGroups applies is not done here.
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = UserName;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // The (object) cast gives both branches of the conditional a common type. For
                // example, COM_ID = 3 sends 3, and COM_ID = null sends DBNull.Value, a database
                // NULL.
                _CRG_COM_ID.Value = COM_ID.HasValue ? COM_ID.Value : (object)DBNull.Value;

                
                // ExecuteReader returns a reader over this ref cursor output, so the output must
                // be declared before the command runs.
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                UtilitiesDAL.ProcessConnection(_conConnection);
                // BindByName makes ODP.NET match parameters to the procedure by name instead of by
                // position. The order of the Parameters.Add calls above therefore does not have to
                // follow the procedure signature. The flag must be set before execution.
                _cmdCommand.BindByName = true;

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;

            }
            catch (Exception e)
            {
                // On failure the connection is closed only if it got as far as opening. The catch
                // does not call WriteErrorLog.
                if (_conConnection.State == System.Data.ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                }
                // Closes any reader held in the field, then throws a new Exception that carries
                // the original message and the original's inner exception.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                throw new Exception(e.Message, e.InnerException);
            }
        }
        #endregion

		/// <summary>
		/// Same procedure as LoadByUserName, but the rows are buffered. The adapter copies the
		/// cursor rows into a DataSet table named CSR_USERS_GROUPS, and the using blocks dispose
		/// the connection and command. The caller gets data that is no longer tied to the database
		/// and owns no database resource.
		/// </summary>
		public DataSet LoadUserGroups(string UserName, int? COM_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                // Each using block covers a field assigned just above, so this call's connection
                // and command are disposed on every exit, including the return inside the block.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // The DataSet is local to the call and is the only object handed back. Its
                        // rows stay usable after the connection is disposed.
                        DataSet dst = new DataSet();
                        _dataAdapter = new OracleDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USERS_GROUPS_BY_USER";
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        // Null and empty names both become DBNull, so "" and null each send a
                        // database NULL. Any non-empty name is sent as text.
                        _USERNAME.Value = string.IsNullOrEmpty(UserName) ? DBNull.Value : (object)UserName;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID.HasValue ? COM_ID.Value : (object)DBNull.Value;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        // Fill runs SelectCommand and reads the ref cursor output into the table.
                        // Callers find the rows in dst.Tables under the name CSR_USERS_GROUPS.
                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dst, "CSR_USERS_GROUPS");
                        // The explicit Close runs before the using blocks dispose the same
                        // objects. The returned DataSet does not depend on either of them.
                        _conConnection.Close();
                        return dst;
                    }
                }
            }
			catch (Exception e)
			{
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The new exception's message is the string WriteErrorLog returns for e, and its
                // inner exception is e's inner exception, not e itself.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e), e.InnerException);
            }
		}

		#region "LoadRecords"
        /// <summary>
        /// This overload has no company filter: P_CRG_COM_ID is never added, so the call carries
        /// only the user name and the cursor.
        /// </summary>
        public DataSet LoadUserGroups(string UserName)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dst = new DataSet();
                        _dataAdapter = new OracleDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USERS_GROUPS_BY_USER";
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = string.IsNullOrEmpty(UserName) ? DBNull.Value : (object)UserName;
                        // The cursor output is declared directly after the user name. With
                        // BindByName set, this order has no effect on binding.
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Rows go into the same table name as the other loaders, so callers can
                        // read any of these DataSets the same way.
                        _dataAdapter.Fill(dst, "CSR_USERS_GROUPS");
                        _conConnection.Close();
                        return dst;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }
        #endregion

        #region "LoadRecords"
        /// <summary>
        /// Runs CSR_USERS_GROUPS_NOT_ACCESSED with a required company id and binds both user names
        /// as Varchar2. Overload resolution chooses this version for a plain int argument. A
        /// nullable argument goes to the int? version below: passing 4 lands here, while passing
        /// (int?)4 or null lands there.
        /// </summary>
        public DataSet LoadNotAccessedGroupsByUserName(string UserName, int COM_ID, string LoginUsername)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dst = new DataSet();
                        _dataAdapter = new OracleDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USERS_GROUPS_NOT_ACCESSED";
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = string.IsNullOrEmpty(UserName) ? DBNull.Value : (object)UserName;

                        _LOGIN_USERNAME = _cmdCommand.Parameters.Add("P_LOGIN_USERNAME ", OracleDbType.Varchar2);
                        _LOGIN_USERNAME.Direction = ParameterDirection.Input;
                        // A null or empty login name becomes DBNull, the same way as the user name
                        // above.
                        _LOGIN_USERNAME.Value = string.IsNullOrEmpty(LoginUsername) ? DBNull.Value : (object)LoginUsername;

                        

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // COM_ID is a non-nullable int here, so a value is always sent; 0 is sent
                        // as 0, not as NULL.
                        _CRG_COM_ID.Value = COM_ID;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Fill runs the command and loads the cursor rows. The connection is then
                        // closed explicitly before the using blocks dispose it.
                        _dataAdapter.Fill(dst, "CSR_USERS_GROUPS");
                        _conConnection.Close();
                        return dst;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }
        #endregion


        #region "LoadRecords"
        /// <summary>
        /// Nullable-company variant of the method above. A missing CRG_COM_ID is sent as DBNull,
        /// and both user names are bound as NVarchar2 instead of Varchar2.
        /// </summary>
        public DataSet LoadNotAccessedGroupsByUserName(string UserName, int? CRG_COM_ID, string LoginUsername)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dst = new DataSet();
                        _dataAdapter = new OracleDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USERS_GROUPS_NOT_ACCESSED";
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = string.IsNullOrEmpty(UserName) ? DBNull.Value : (object)UserName;

                        _LOGIN_USERNAME = _cmdCommand.Parameters.Add("P_LOGIN_USERNAME", OracleDbType.NVarchar2);
                        _LOGIN_USERNAME.Direction = ParameterDirection.Input;
                        _LOGIN_USERNAME.Value = string.IsNullOrEmpty(LoginUsername) ? DBNull.Value : (object)LoginUsername;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // Example: CRG_COM_ID = null sends DBNull.Value, and CRG_COM_ID = 12 sends
                        // 12.
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID.Value : (object)DBNull.Value; 

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dst, "CSR_USERS_GROUPS");
                        _conConnection.Close();
                        return dst;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }
        #endregion

        #region "LoadRecords"
        /// <summary>
        /// Runs GetNotGroupUsersByGroupID with a group id, paging values and optional name, company
        /// and user filters. One page of rows lands in table CSR_USERS_GROUPS, and the procedure's
        /// total row count comes back through TotalCount.
        /// </summary>
        public DataSet LoadNotGroupUsers(int iGroupID, int PageSize, int PageNo, string Name, out int TotalCount, int? CRG_COM_ID,string userName)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dst = new DataSet();
                        _dataAdapter = new OracleDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.GetNotGroupUsersByGroupID";
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = iGroupID;

                        // PageSize and PageNo are passed without checks, so zero or negative
                        // values reach the procedure unchanged.
                        DbParameter PAGE_SIZE = _cmdCommand.Parameters.Add("P_PAGE_SIZE", OracleDbType.Int32);
                        PAGE_SIZE.Direction = ParameterDirection.Input;
                        PAGE_SIZE.Value = PageSize;

                        DbParameter PAGE_NO = _cmdCommand.Parameters.Add("P_PAGE_NO", OracleDbType.Int32);
                        PAGE_NO.Direction = ParameterDirection.Input;
                        PAGE_NO.Value = PageNo;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        // Only Name gets the null-or-empty to DBNull mapping among the string
                        // inputs of this method.
                        _NAME.Value = string.IsNullOrEmpty(Name) ? DBNull.Value : (object)Name;

                        // P_TOTAL_ROWS is an output. It is read after Fill, because output values
                        // exist only once the command has run.
                        DbParameter TOTAL_ROWS = _cmdCommand.Parameters.Add("P_TOTAL_ROWS", OracleDbType.Int32);
                        TOTAL_ROWS.Direction = ParameterDirection.Output;
                        TOTAL_ROWS.Value = null;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID.Value : (object)DBNull.Value;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        // userName is sent as given, so null is not turned into DBNull here as
                        // Name is.
                        _USERNAME.Value = userName;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dst, "CSR_USERS_GROUPS");
                        _conConnection.Close();
                        // The output value is turned into text and parsed: a count of 57 becomes
                        // "57" and then 57. TotalCount is assigned only on this success path;
                        // every failure path throws instead.
                        TotalCount = Convert.ToInt32(_cmdCommand.Parameters["P_TOTAL_ROWS"].Value.ToString());
                        return dst;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }
        #endregion

        #region "LoadRecords"
        /// <summary>
        /// Same pattern as LoadNotGroupUsers, but for GetGroupUsersByGroupID and with Name bound as
        /// NVarchar2. Name comes before the paging values, and userName before the company, so the
        /// argument order differs from LoadNotGroupUsers.
        /// </summary>
        public DataSet LoadGroupUsers(int iGroupID, string Name, int PageSize, int PageNo, out int TotalCount,string userName,int? CRG_COM_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dst = new DataSet();
                        _dataAdapter = new OracleDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.GetGroupUsersByGroupID";
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = iGroupID;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.NVarchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = string.IsNullOrEmpty(Name) ? DBNull.Value : (object)Name;

                        DbParameter PAGE_SIZE = _cmdCommand.Parameters.Add("P_PAGE_SIZE", OracleDbType.Int32);
                        PAGE_SIZE.Direction = ParameterDirection.Input;
                        PAGE_SIZE.Value = PageSize;

                        DbParameter PAGE_NO = _cmdCommand.Parameters.Add("P_PAGE_NO", OracleDbType.Int32);
                        PAGE_NO.Direction = ParameterDirection.Input;
                        PAGE_NO.Value = PageNo;

                        // Declared as an output with no value. The procedure fills it, and the
                        // count is read after Fill below.
                        DbParameter TOTAL_ROWS = _cmdCommand.Parameters.Add("P_TOTAL_ROWS", OracleDbType.Int32);
                        TOTAL_ROWS.Direction = ParameterDirection.Output;
                        TOTAL_ROWS.Value = null;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = userName;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID.Value : (object)DBNull.Value;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dst, "CSR_USERS_GROUPS");
                        _conConnection.Close();
                        // Parsing happens after the explicit Close, which is possible because
                        // output parameter values stay on the command after the connection closes.
                        TotalCount = Convert.ToInt32(_cmdCommand.Parameters["P_TOTAL_ROWS"].Value.ToString());
                        return dst;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }
        #endregion

        #region "LoadRecords"
        /// <summary>
        /// Unpaged overload for the same procedure. Only the group and the optional company are
        /// bound; no paging, name, user or total-count parameters are sent, and every row the
        /// cursor returns is filled into the DataSet.
        /// </summary>
        public DataSet LoadGroupUsers(int iGroupID, int? COM_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dst = new DataSet();
                        _dataAdapter = new OracleDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.GetGroupUsersByGroupID";
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = iGroupID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // A null COM_ID sends DBNull.Value, while a value such as 2 is sent as 2.
                        _CRG_COM_ID.Value = COM_ID.HasValue ? COM_ID.Value : (object)DBNull.Value;
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dst, "CSR_USERS_GROUPS");
                        _conConnection.Close();
                        return dst;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }
        #endregion

        #region "LoadRecords"
        /// <summary>
        /// Reader-returning variant of GetGroupUsersByGroupID with only the group id bound. The
        /// caller must close the returned reader, which also closes the connection through
        /// CommandBehavior.CloseConnection.
        /// </summary>
        public OracleDataReader LoadGroupByUsers(int iGroupID)
        {
            try
            {

                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.GetGroupUsersByGroupID";
                _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                _CSR_GRP_ID.Direction = ParameterDirection.Input;
                _CSR_GRP_ID.Value = iGroupID;
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;

                // The inner try guards only execution. Setup errors go straight to the outer
                // catch.
                try
                {
                    _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                    return _dtrDataReader;
                }
                catch (Exception e)
                {
                    // An execution failure is cleaned up here and rethrown. The outer catch then
                    // catches the new exception and wraps it a second time, with WriteErrorLog's
                    // text as the message.
                    if (_conConnection.State == System.Data.ConnectionState.Open)
                    {
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                    if (_dtrDataReader != null)
                    {
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                    }
                    throw new Exception(e.Message, e.InnerException);
                }

            }
            catch (Exception ex)
            {
                // The outer catch handles both setup failures and the exception rethrown by the
                // inner catch.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        #endregion

        #region "LoadRecords"
        /// <summary>
        /// Runs GetUnAuthorizedUsersByGroupID for a pair of groups with paging. GroupID1 is bound
        /// as P_GROUP1_ID through the shared _CSR_GRP_ID field, GroupID2 through a local parameter,
        /// and the total row count is returned in TotalCount.
        /// </summary>
        public DataSet GetUnAuthorizedUsers(int GroupID1, int GroupID2, int PageSize, int PageNo, out int TotalCount, int? CRG_COM_ID, string userName)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dst = new DataSet();
                        _dataAdapter = new OracleDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.GetUnAuthorizedUsersByGroupID";
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_GROUP1_ID", OracleDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = GroupID1;

                        // A local DbParameter is enough here, because nothing reads this parameter
                        // back after execution.
                        DbParameter _GROUP2 = _cmdCommand.Parameters.Add("P_GROUP2_ID", OracleDbType.Int32);
                        _GROUP2.Direction = ParameterDirection.Input;
                        _GROUP2.Value = GroupID2;

                        DbParameter PAGE_SIZE = _cmdCommand.Parameters.Add("P_PAGE_SIZE", OracleDbType.Int32);
                        PAGE_SIZE.Direction = ParameterDirection.Input;
                        PAGE_SIZE.Value = PageSize;

                        DbParameter PAGE_NO = _cmdCommand.Parameters.Add("P_PAGE_NO", OracleDbType.Int32);
                        PAGE_NO.Direction = ParameterDirection.Input;
                        PAGE_NO.Value = PageNo;

                        DbParameter TOTAL_ROWS = _cmdCommand.Parameters.Add("P_TOTAL_ROWS", OracleDbType.Int32);
                        TOTAL_ROWS.Direction = ParameterDirection.Output;
                        TOTAL_ROWS.Value = null;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID.Value : (object)DBNull.Value;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        // userName is sent as given, and null is not converted to DBNull.
                        _USERNAME.Value = userName;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dst, "CSR_USERS_GROUPS");
                        _conConnection.Close();
                        // Both groups and the paging values are ints, so only the company filter
                        // can be NULL on this call.
                        TotalCount = Convert.ToInt32(_cmdCommand.Parameters["P_TOTAL_ROWS"].Value.ToString());
                        return dst;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }
        #endregion

        #region "LoadRecords"
        /// <summary>
        /// Name-filtered variant that runs GetUnAuthUsersByGroupIDAndName. In this variant the
        /// second group is optional.
        /// </summary>
        public DataSet GetUnAuthorizedUsersByGrouupAndName(int GroupID1, int? GroupID2, string Name, int PageSize, int PageNo, out int TotalCount, int? CRG_COM_ID, string userName)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dst = new DataSet();
                        _dataAdapter = new OracleDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.GetUnAuthUsersByGroupIDAndName";
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_GROUP1_ID", OracleDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = GroupID1;

                        DbParameter _GROUP2 = _cmdCommand.Parameters.Add("P_GROUP2_ID", OracleDbType.Int32);
                        _GROUP2.Direction = ParameterDirection.Input;
                        // A missing second group is sent as -1 instead of DBNull. When GroupID2
                        // has a value, boxing the int? yields a plain boxed int: null sends -1,
                        // and 9 sends 9.
                        _GROUP2.Value = (GroupID2.HasValue ? GroupID2 : -1);

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.NVarchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        // A null or empty Name becomes DBNull, so the name filter can be left out
                        // of the call.
                        _NAME.Value = string.IsNullOrEmpty(Name) ? DBNull.Value : (object)Name;

                        DbParameter PAGE_SIZE = _cmdCommand.Parameters.Add("P_PAGE_SIZE", OracleDbType.Int32);
                        PAGE_SIZE.Direction = ParameterDirection.Input;
                        PAGE_SIZE.Value = PageSize;

                        DbParameter PAGE_NO = _cmdCommand.Parameters.Add("P_PAGE_NO", OracleDbType.Int32);
                        PAGE_NO.Direction = ParameterDirection.Input;
                        PAGE_NO.Value = PageNo;

                        DbParameter TOTAL_ROWS = _cmdCommand.Parameters.Add("P_TOTAL_ROWS", OracleDbType.Int32);
                        TOTAL_ROWS.Direction = ParameterDirection.Output;
                        TOTAL_ROWS.Value = null;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID.Value : (object)DBNull.Value;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = userName;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dst, "CSR_USERS_GROUPS");
                        _conConnection.Close();
                        // Same text-then-parse step as the other paged loaders, done after Fill
                        // and the explicit Close.
                        TotalCount = Convert.ToInt32(_cmdCommand.Parameters["P_TOTAL_ROWS"].Value.ToString());
                        return dst;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }
        #endregion

        /// <summary>
        /// Adds a user to a group for a company, and may join the matching directory group first.
        /// Returns the new id from P_ID, or 0 when the procedure leaves P_ID null. It also returns
        /// 0 without touching the database when the directory join reports an error in strMSG.
        /// </summary>
        public int InsertToUserHasAccessOnGroupCom(int ID, string USERNAME, int CSR_GRP_ID, int? COM_ID, string CreatedBy, ref string strMSG)
        {

            try
            {
                string errMsg = null;
                int result = 0;
                string str;


                // Both settings are compared with ==, which is case-sensitive. A value of "on", or
                // any other trusted root, skips the directory join and goes straight to the
                // insert.
                if (ADUtility.ADIntegration == "On" && ADUtility.TrustedRoot == "Mibera")
                {
                    JoinUserToADGroup( USERNAME, CSR_GRP_ID,ref strMSG);
                    // strMSG is tested after the join. A caller that passes a non-empty strMSG
                    // also gets 0 and no insert, so callers pass null or an empty string.
                    if (!string.IsNullOrEmpty(strMSG))
                    {
                        return 0;
                    }
                }

                // The connection and command are created only after the directory step, so a
                // failed join returns before any database object exists for this call.
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.USERS_GROUPS_INSERT_ACCESS_COM";
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;
                _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                // P_ID has Output direction, so the id that matters is the one read back after
                // ExecuteNonQuery, not the ID argument.
                _ID.Direction = ParameterDirection.Output;
                _ID.Value = ID;
                _ID.Size = 4000;
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = USERNAME;
                _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                _CSR_GRP_ID.Direction = ParameterDirection.Input;
                _CSR_GRP_ID.Value = CSR_GRP_ID;
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID.HasValue ? COM_ID.Value : (object)DBNull.Value;
                _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                _CREATED_BY.Direction = ParameterDirection.Input;
                _CREATED_BY.Value = CreatedBy;
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // Runs the insert. Any provider exception jumps to the catch below, which closes
                // the connection.
                _cmdCommand.ExecuteNonQuery();
                
                // ToString on the output value gives the text "null" when the procedure leaves
                // P_ID unset. The comparison against "null" then selects 0. Otherwise the text is
                // parsed, so "15" gives 15.
                str = _cmdCommand.Parameters["P_ID"].Value.ToString();
                if (str != null && str != "null")
                {
                    result = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                }
                else
                {
                    result = 0;
                }

                // The procedure's error text is read back as text, and "null" means the procedure
                // set no error.
                errMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                if (errMsg != null && errMsg != "null")
                {
                    // Error text from the procedure becomes an exception. The catch below wraps it
                    // with WriteErrorLog's text as the message.
                    throw new Exception(errMsg.ToString());
                }
                _conConnection.Close();
                
                return result;
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // This catch passes no inner exception, unlike most other catch blocks in the
                // class.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e));
            }
        }

        /// <summary>
        /// Calls the same insert procedure as InsertToUserHasAccessOnGroupCom, but with no
        /// directory step and with P_ID as an input. Execution does not replace an input
        /// parameter's Value, so result is the ID passed in: ID = 42 returns 42.
        /// </summary>
        public int InsertAD(int ID, string USERNAME, int CSR_GRP_ID, int? CRG_COM_ID,string CreatedBy,ref string strMSG)
        {

            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.USERS_GROUPS_INSERT_ACCESS_COM";
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;
                _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = ID;
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = USERNAME;
                _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                _CSR_GRP_ID.Direction = ParameterDirection.Input;
                _CSR_GRP_ID.Value = CSR_GRP_ID;
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // A null CRG_COM_ID sends DBNull.Value, and a value is sent as a boxed int.
                _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID.Value : (object)DBNull.Value;
                _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                _CREATED_BY.Direction = ParameterDirection.Input;
                _CREATED_BY.Value = CreatedBy;
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _cmdCommand.ExecuteNonQuery();
                int result = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                // strMSG receives the procedure's error text. When there is none it becomes the
                // text "null", which the check below lets through, so after success the caller
                // sees "null" in strMSG.
                strMSG = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                if(strMSG != null && strMSG !="null")
                    {
                   // On error the same text is both left in strMSG and thrown. The catch then
                   // wraps it with WriteErrorLog's text.
                   throw new Exception(strMSG.ToString());
                }
                _conConnection.Close();
                return result;
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// Looks up the group record for CSR_GRP_ID in whichever database
        /// UtilitiesBLL.CurrentDBType selects, then adds USERNAME to the directory group with the
        /// same GROUP_NAME. An exception from either step is swallowed and reported only by setting
        /// ErrMsg. On success ErrMsg is left as it was.
        /// </summary>
        private void JoinUserToADGroup (string USERNAME, int CSR_GRP_ID, ref string ErrMsg)
        {

            try{

                // Every local is initialised because ref arguments must be definitely assigned. Of
                // the values Load fills, only GROUP_NAME is used afterwards.
                string GROUP_NAME="";
                string GROUP_CODE = "";
                string USER_CODE = "";
                int PARENT = 0;
                DateTime CREATED_DATE=System.DateTime.Now;
                int CREATED_BY=0;
                int CRG_COM_ID=0;
                int COM_ID=0;
                int GRP_TYPE=0;
                int SBT_ID=0;
                int CSR_GRP_ID_ORA=0;
                int KEY_COM=0;
                int ACCESS_LEVEL=0;
                string ED_PASSWORD="";
                int USER_BLK = 0 ;
                int USER_TERM=0;
                int GRP_ID_DIRECTION=0;

                // Only the Oracle setting picks GROUPS_DAL. Every other CurrentDBType value uses
                // the MySQL loader.
                if(UtilitiesBLL.CurrentDBType ==UtilitiesBLL.DBType.Oracle ){
                    GROUPS_DAL _Group = new GROUPS_DAL();
                    // CSR_GRP_ID is this method's own copy, so anything Load writes back to it
                    // does not reach the caller.
                    _Group.Load(ref CSR_GRP_ID,ref GROUP_NAME,ref GROUP_CODE,ref USER_CODE, ref PARENT, ref CREATED_DATE,ref  CREATED_BY, ref CRG_COM_ID, ref COM_ID,ref GRP_TYPE,ref SBT_ID, ref CSR_GRP_ID_ORA, ref KEY_COM, ref ACCESS_LEVEL, ref ED_PASSWORD,ref USER_BLK,ref USER_TERM,ref GRP_ID_DIRECTION);
                }
                else {
                    Securities.DAL.DataBase.GROUPS_DAL_MySQL _Group = new Securities.DAL.DataBase.GROUPS_DAL_MySQL();
                    _Group.Load(ref CSR_GRP_ID,ref GROUP_NAME,ref GROUP_CODE,ref USER_CODE, ref PARENT, ref CREATED_DATE,ref  CREATED_BY, ref CRG_COM_ID, ref COM_ID,ref GRP_TYPE,ref SBT_ID, ref CSR_GRP_ID_ORA, ref KEY_COM, ref ACCESS_LEVEL, ref ED_PASSWORD,ref USER_BLK,ref USER_TERM,ref GRP_ID_DIRECTION);

                }

                // Join User To Group
                ADManager.AddUserToGroupByNames(USERNAME, GROUP_NAME);
            }

            catch (Exception)
            {
                // The exception itself is dropped, and callers see only this fixed key in ErrMsg.
                ErrMsg = "ErrJoinUserToADGroup";
           }

        }

        /// <summary>
        /// Deletes a row with only P_ID bound; Delete also sends user, company, creator and error
        /// outputs. This method touches no directory group. It has no try block, so an exception
        /// from ProcessConnection or the procedure reaches the caller unwrapped and unlogged.
        /// </summary>
        public void DeleteAD(int ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_GROUPS_Delete";
            _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;
            UtilitiesDAL.ProcessConnection(_conConnection);
            _cmdCommand.BindByName = true;
            // The connection is closed only when execution succeeds.
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();
        }

        /// <summary>
        /// Mirror of JoinUserToADGroup. It removes USERNAME from the directory group named by the
        /// group's record, and on any exception sets ErrMsg to the key "DisjoinUserFromADGroup".
        /// </summary>
        private void DisjoinUserFromADGroup(string USERNAME, int CSR_GRP_ID, ref string ErrMsg)
        {

            try
            {

                string GROUP_NAME = "";
                string GROUP_CODE = "";
                string USER_CODE = "";
                int PARENT = 0;
                DateTime CREATED_DATE = System.DateTime.Now;
                int CREATED_BY = 0;
                int CRG_COM_ID = 0;
                int COM_ID = 0;
                int GRP_TYPE = 0;
                int SBT_ID = 0;
                int CSR_GRP_ID_ORA = 0;
                int KEY_COM = 0;
                int ACCESS_LEVEL = 0;
                string ED_PASSWORD = "";
                int USER_BLK = 0;
                int USER_TERM = 0;
                int GRP_ID_DIRECTION = 0;

                // Picks the group loader by database type in the same way as JoinUserToADGroup,
                // and again uses only GROUP_NAME from the result.
                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                {
                    GROUPS_DAL _Group = new GROUPS_DAL();
                    _Group.Load(ref CSR_GRP_ID, ref GROUP_NAME, ref GROUP_CODE, ref USER_CODE, ref PARENT, ref CREATED_DATE, ref CREATED_BY, ref CRG_COM_ID, ref COM_ID, ref GRP_TYPE, ref SBT_ID, ref CSR_GRP_ID_ORA, ref KEY_COM, ref ACCESS_LEVEL, ref ED_PASSWORD, ref USER_BLK, ref USER_TERM, ref GRP_ID_DIRECTION);
                }
                else
                {
                    Securities.DAL.DataBase.GROUPS_DAL_MySQL _Group = new Securities.DAL.DataBase.GROUPS_DAL_MySQL();
                    _Group.Load(ref CSR_GRP_ID, ref GROUP_NAME, ref GROUP_CODE, ref USER_CODE, ref PARENT, ref CREATED_DATE, ref CREATED_BY, ref CRG_COM_ID, ref COM_ID, ref GRP_TYPE, ref SBT_ID, ref CSR_GRP_ID_ORA, ref KEY_COM, ref ACCESS_LEVEL, ref ED_PASSWORD, ref USER_BLK, ref USER_TERM, ref GRP_ID_DIRECTION);

                }

                // Disjoin User From Group
                ADManager.RemoveUserFromGroupByNames(USERNAME, GROUP_NAME);
            }

            catch (Exception)
            {
                // The exception is discarded. Callers see only this key in ErrMsg.
                ErrMsg = "DisjoinUserFromADGroup";
     
            }
        }

        #region "LoadRecords"///////
        /// <summary>
        /// Runs LOADBY_GROUP_USER_AND_COM_ID for a user and a company and returns the P_ID output
        /// as an int. There is no try block, so failures propagate unwrapped.
        /// </summary>
        public int LoadGroupByUsersCompany(string USERNAME,int Company_ID)
        {


            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.LOADBY_GROUP_USER_AND_COM_ID";
            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = USERNAME;
            // Company_ID is bound to P_CRG_COM_ID through the _CSR_GRP_ID field. With BindByName,
            // only the parameter name decides where the value goes.
            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
            _CSR_GRP_ID.Direction = ParameterDirection.Input;
            _CSR_GRP_ID.Value = Company_ID;
            _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
            _ID.Direction = ParameterDirection.Output;
            UtilitiesDAL.ProcessConnection(_conConnection);
            _cmdCommand.BindByName = true;
            _cmdCommand.ExecuteNonQuery();
            // If P_ID comes back null, its text is "null", which Convert.ToInt32 cannot parse, so
            // the call throws a FormatException.
            int result = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
           
            _conConnection.Close();
            return result;
        }


        #endregion
        /// <summary>
        /// Removes a user-group row. When ADIntegration is "On" it first removes the user from the
        /// matching directory group. Unlike the insert, this path has no trusted-root check.
        /// </summary>
        public void Delete(int ID, int? COM_ID, string userName, ref string strMSG ,string CreatedBy)
        {
            string errMsg;

            if (ADUtility.ADIntegration == "On")
            {
                // These defaults stay in place if Load finds no row. An unknown ID leaves USERNAME
                // as "" and CSR_GRP_ID as 0 for the disjoin call.
                string USERNAME = "";
                int CSR_GRP_ID = 0;
                //Load user information by ID
                Load(ref ID, ref USERNAME, ref CSR_GRP_ID);

                // A failed disjoin only sets strMSG; the method carries on and deletes the
                // database row anyway.
                DisjoinUserFromADGroup(USERNAME, CSR_GRP_ID, ref strMSG);
            }

            // The connection and command are created after the directory step, because Load,
            // called above, overwrites the same fields.
            errMsg = null;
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
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_GROUPS_Delete";
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = userName;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // COM_ID is assigned as the int? itself. When it has no value, boxing
                        // yields a null reference rather than the DBNull.Value the other methods
                        // use.
                        _CRG_COM_ID.Value = COM_ID;
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NVarchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NVarchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;
                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CreatedBy;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // Error text from the procedure becomes an exception, and the text "null"
                        // means no error.
                        errMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (errMsg != null && errMsg != "null")
                        {
                            throw new Exception(errMsg.ToString());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is wrapped with WriteErrorLog's text and no inner exception. The
                // finally block below closes the connection on both the success and the failure
                // path.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e));
            }
            finally
            {
                _conConnection.Close();
            }
        }
        #region "Insert"
        /// <summary>
        /// this function insert record into USERS_GROUPS and returns record ID.
        /// </summary>

        public int Insert(int ID, string USERNAME, int CSR_GRP_ID, int? CRG_COM_ID)
        {

            // P_ID is an output, so the returned id comes from the procedure and not from the ID
            // argument.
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
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_GROUPS_INSERT";
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = CSR_GRP_ID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // Boxing the int? yields a boxed int when it has a value, so the procedure
                        // receives for example 3, and DBNull when it has none.
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID : (object)DBNull.Value;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The id is parsed from the output's text, so a null P_ID arrives as
                        // "null" and makes Convert.ToInt32 throw.
                        int result = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        _conConnection.Close();
                        return result;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }
        #endregion
        #region "Load"
        /// <summary>
        /// this function load record info usnig sp DBPKG_CORE_SECURITY.CSR_USERS_GROUPS_Load
        /// Required values for Load Fuction
        /// Primary Key Values
        ///  * ID
        /// </summary>

        public void Load(ref int ID, ref string USERNAME, ref int CSR_GRP_ID)
        {

            // Reads only the first cursor row. If the cursor is empty, ID, USERNAME and CSR_GRP_ID
            // keep the values the caller passed in; Delete relies on this for its defaults.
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
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_GROUPS_Load";
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        // CloseConnection ties the connection to the reader. The explicit Close
                        // calls below end both before the using blocks dispose them.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            // Columns are read by name, so the cursor must expose ID, USERNAME and
                            // CSR_GRP_ID. A DBNull in ID or CSR_GRP_ID makes Convert.ToInt32
                            // throw, while a DBNull USERNAME becomes "".
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            USERNAME = Convert.ToString(_dtrDataReader["USERNAME"]);
                            CSR_GRP_ID = Convert.ToInt32(_dtrDataReader["CSR_GRP_ID"]);
                        }
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }
        #endregion
        #region "LoadRecord"
        /// <summary>
        /// Returns an open reader over CSR_USERS_GROUPS_Load_All for company COM_ID. The caller
        /// must close the reader to release the connection.
        /// </summary>
        public OracleDataReader LoadAll(int COM_ID, int KEY_COM)
        {
            try
            {

                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_GROUPS_Load_All";
                // The cursor is added before the company parameter, and BindByName keeps that
                // order from mattering.
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;

            }
            catch (Exception e)
            {

                // In this catch the command is disposed only when the connection was open.
                if (_conConnection.State == System.Data.ConnectionState.Open)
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

                // The cleanup mirrors LoadByUserName: the original message and inner exception are
                // carried over, and no error log is written.
                throw new Exception(e.Message, e.InnerException);
            }
        }
        #endregion
        #region "Update"
        /// <summary>
        /// this function updates record info into CSR_USERS_GROUPS Table and returns true if record updated successfully.
        /// </summary>

        public void Update(int ID, string USERNAME, int CSR_GRP_ID, int? CRG_COM_ID)
        {

            // Sends the id and the new values as inputs only and reads nothing back. The method
            // reports failure only by throwing.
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
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_GROUPS_Update";
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = CSR_GRP_ID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // A null CRG_COM_ID is sent as DBNull, and a value is sent as a boxed int.
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID : (object)DBNull.Value;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }
        #endregion

        /// <summary>
        /// Runs CHECK_LAST_USER_GRP_IN_COMPANY for row ID in language LangID and returns the
        /// procedure's P_ERROR_MSG as text. When the procedure sets no message, the result is the
        /// text "null", and callers tell the two cases apart by that string.
        /// </summary>
        public string CheckUserGroup(int ID, int LangID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CHECK_LAST_USER_GRP_IN_COMPANY";

                        // Both outputs get Size before Value, and both are NVarchar2, so
                        // translated message text can come back. P_ERROR_CODE is declared but not
                        // read back.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NVarchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 4000;
                        _ERR_CODE.Value = null;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NVarchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = null;
                        _Lang_ID = _cmdCommand.Parameters.Add("P_LANG_ID", OracleDbType.Int32);
                        _Lang_ID.Direction = ParameterDirection.Input;
                        _Lang_ID.Value = LangID;
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The output is read before the return leaves the using blocks, which then
                        // dispose the command and connection.
                        return _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString().ToString();

                    }
                }
            }

            catch (Exception e)
            {
                // A failure is wrapped with WriteErrorLog's text as the message, keeping e's inner
                // exception.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }
    }
}
