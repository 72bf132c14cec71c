/*
 * Wraps the MySQL stored procedures that manage user accounts: paged and plain searches, full
 * profile loads, inserts, updates, deletes, password and expiry changes, failed-login counters and
 * permission checks. Each database method creates a new connection and command in the instance
 * fields and binds named parameters, usually sending DBNull for missing values. It runs one stored
 * procedure and hands the result back as a DataSet, a reader, ref or out arguments, or
 * output-parameter text. Most write procedures report failure through an error-message output that
 * the methods compare with the text "null". When the directory flag equals "On", Insert,
 * CreateNewUser and Delete also create, enable or disable the matching directory account.
 */
using System;
using OBRITIX.Framework.Common;
namespace Securities.DAL.DataBase
{
    #region Class Securities.DAL.DataBase.USERS_DAL_MySQL

    /// <summary>
    /// The only state kept between calls is the connection string captured at construction, plus
    /// the objects left behind by the most recent call. Every method reassigns the connection,
    /// command, reader, adapter and parameter fields, so a reader returned by one method and a
    /// later call on the same instance share those fields. A method that returns a reader opened
    /// with CloseConnection leaves the connection open until the caller closes that reader.
    /// </summary>
    public class USERS_DAL_MySQL
    {

        #region Local Parameters

        /// <summary>
        /// The parameter fields in this group and the next are scratch slots. Each method creates
        /// the parameters it needs on a fresh command and stores them here, so after a call a field
        /// points at that call's parameter, or at one from an earlier call if this method did not
        /// bind it. Results are read back through the command's Parameters collection by name, not
        /// through these fields.
        /// </summary>
        private MySql.Data.MySqlClient.MySqlParameter _SYNC_DATE;
        private MySql.Data.MySqlClient.MySqlParameter _MODIFICATION_DATE;
        /// <summary>
        /// Bound under two names depending on the procedure: P_ERR_MSG in Delete, DeleteAD,
        /// InsertAD, UpdateAD and CUSTOME_CSR_USERS_UPDATE, and P_ERROR_MSG everywhere else.
        /// Parameters are matched to the stored procedure by name, so a block copied from one
        /// method to another must keep the spelling that the target procedure declares.
        /// </summary>
        private MySql.Data.MySqlClient.MySqlParameter _ERR_MSG;
        private MySql.Data.MySqlClient.MySqlParameter _ERR_CODE;
        private MySql.Data.MySqlClient.MySqlParameter _HAS_ACCESS;
        private MySql.Data.MySqlClient.MySqlParameter _REPORT_CODE;
        /// <summary>
        /// These three fields, together with the local _TotalCount in each search method, receive
        /// the totals of the paged search. LoadUsersBYsearch copies them into out arguments and the
        /// ten-argument LoadUsersBYsearchAPI copies them into ref arguments.
        /// </summary>
        private MySql.Data.MySqlClient.MySqlParameter _Total_Active;
        private MySql.Data.MySqlClient.MySqlParameter _Total_Inactive;
        private MySql.Data.MySqlClient.MySqlParameter _Total_Locked;
        private MySql.Data.MySqlClient.MySqlParameter _Reset_Password;
        private MySql.Data.MySqlClient.MySqlParameter _CHANNEL;
        private MySql.Data.MySqlClient.MySqlParameter _CSR_PROF_ID;
        private MySql.Data.MySqlClient.MySqlParameter _LOCKED_UNTIL;
        private MySql.Data.MySqlClient.MySqlParameter _IS_EXTERNAL_USER;
        private MySql.Data.MySqlClient.MySqlParameter _CREDIT_USER_LIMIT;
        private MySql.Data.MySqlClient.MySqlParameter _DEBIT_USER_LIMIT;
        private MySql.Data.MySqlClient.MySqlParameter _SIGNATURE;
        private MySql.Data.MySqlClient.MySqlParameter _CREATED_BY;
        private MySql.Data.MySqlClient.MySqlParameter _CREATION_DATE;
        /// <summary>
        /// _MODIFY_BY and _MODIFIED_BY below are both bound as P_MODIFIED_BY. ChangePassword is the
        /// one method that stores the parameter in _MODIFIED_BY; the other methods use _MODIFY_BY.
        /// </summary>
        private MySql.Data.MySqlClient.MySqlParameter _MODIFY_BY;
        private MySql.Data.MySqlClient.MySqlParameter _IS_PORTAL;
        /// <summary>
        /// Bound as P_APPLICATION_ID by Insert and CreateNewUser, so the field name and the
        /// procedure parameter name differ.
        /// </summary>
        private MySql.Data.MySqlClient.MySqlParameter _CAM_APP_ID;
        /// <summary>
        /// Bound as P_USER_DEFAULT_PAGE_APP_ID by Update and as the P_CAM_APP_ID input by
        /// load_Defualt_page; _PAGE_SMU_ID below follows the same pattern with the SMU names.
        /// </summary>
        private MySql.Data.MySqlClient.MySqlParameter _PAGE_APP_ID;
        private MySql.Data.MySqlClient.MySqlParameter _PAGE_SMU_ID;
        private MySql.Data.MySqlClient.MySqlParameter _MODIFIED_BY;


        #endregion

        #region Local Objects

        /// <summary>
        /// Every database method starts by replacing this connection with a new one, so the field
        /// refers only to the connection of the latest call. Methods that return an open reader
        /// hand the closing of their connection to that reader through
        /// CommandBehavior.CloseConnection.
        /// </summary>
        private MySql.Data.MySqlClient.MySqlConnection _conConnection;
        /// <summary>
        /// Rebuilt on every call. Each method sets CommandType.StoredProcedure and one procedure
        /// name, and reads output values back from this command's Parameters collection by name
        /// after execution, in some methods after the connection has been closed.
        /// </summary>
        private MySql.Data.MySqlClient.MySqlCommand _cmdCommand;
        /// <summary>
        /// Holds the reader of the reader-based methods. The three-argument LoadUsersBYsearchAPI,
        /// both LoadAll overloads, Search_By_Name and load_Defualt_page return it still open. Load,
        /// LoadByCompany and LoadForgetBody close it themselves.
        /// </summary>
        private MySql.Data.MySqlClient.MySqlDataReader _dtrDataReader;

        /// <summary>
        /// Used by the DataSet methods. Fill runs the procedure and copies every row into the data
        /// set, so the output parameters already hold their values when Fill returns.
        /// </summary>
        private MySql.Data.MySqlClient.MySqlDataAdapter _dataAdapter;
        private MySql.Data.MySqlClient.MySqlParameter _RefCursor;
        /// <summary>
        /// Bound as P_USERNAME in most procedures. LoadAll(string) reuses it for the P_USERS_LIST
        /// input, and EmailExist turns it into an output that returns the user who owns an email
        /// address.
        /// </summary>
        private MySql.Data.MySqlClient.MySqlParameter _USERNAME;
        private MySql.Data.MySqlClient.MySqlParameter _LOGIN_USERNAME;
        /// <summary>
        /// Search_By_Name and load_Defualt_page reuse this slot for their P_USERNAME parameter, so
        /// it does not always carry the NAME column.
        /// </summary>
        private MySql.Data.MySqlClient.MySqlParameter _NAME;
        private MySql.Data.MySqlClient.MySqlParameter _NAME2;
        private MySql.Data.MySqlClient.MySqlParameter _SHORT_NAME;
        private MySql.Data.MySqlClient.MySqlParameter _EFFECTIVE_DATE;
        private MySql.Data.MySqlClient.MySqlParameter _EXPIRY_DATE;
        private MySql.Data.MySqlClient.MySqlParameter _STATUS;
        private MySql.Data.MySqlClient.MySqlParameter _STATUS_DATE;
        private MySql.Data.MySqlClient.MySqlParameter _IP_ADDRESS;
        private MySql.Data.MySqlClient.MySqlParameter _PASSWORD;
        /// <summary>
        /// An input in the write methods, but load_Defualt_page binds it as the P_FORM_PATH output,
        /// whose text becomes the Path_Page argument.
        /// </summary>
        private MySql.Data.MySqlClient.MySqlParameter _PATH;
        private MySql.Data.MySqlClient.MySqlParameter _DEFAULT_IP_ADDRESS;
        private MySql.Data.MySqlClient.MySqlParameter _CRG_COM_ID;
        private MySql.Data.MySqlClient.MySqlParameter _EMAIL;
        private MySql.Data.MySqlClient.MySqlParameter _FAILED_LOGIN_ATTEMPTS;
        private MySql.Data.MySqlClient.MySqlParameter _BIRTH_DATE;
        private MySql.Data.MySqlClient.MySqlParameter _PICTURE;
        private MySql.Data.MySqlClient.MySqlParameter _UI_THEME;
        private MySql.Data.MySqlClient.MySqlParameter _DEFAULT_LANGUAGE;
        private MySql.Data.MySqlClient.MySqlParameter _DESCRIPTION;
        private MySql.Data.MySqlClient.MySqlParameter _CRG_BRN_ID;
        private MySql.Data.MySqlClient.MySqlParameter _MOBILE;
        /// <summary>
        /// Carries a fixed source tag that callers cannot choose: Insert, CreateNewUser and Update
        /// send "DB", and InsertAD sends "AD".
        /// </summary>
        private MySql.Data.MySqlClient.MySqlParameter _SYNC_SOURCE;
        private MySql.Data.MySqlClient.MySqlParameter _P_CAN_CHANGE_LABEL;
        private MySql.Data.MySqlClient.MySqlParameter _LOGIN_USER;
        private MySql.Data.MySqlClient.MySqlParameter _MAX_NO_OF_SESSION;
        private MySql.Data.MySqlClient.MySqlParameter _USER_TYPE;
        private MySql.Data.MySqlClient.MySqlParameter _CSR_GRP_ID;
        /// <summary>
        /// Used only by LoadForgetBody, as an output of up to 4000 characters whose text becomes
        /// the Body argument.
        /// </summary>
        private MySql.Data.MySqlClient.MySqlParameter _STRING;
        /// <summary>
        /// Both login-time outputs are typed DateTime, but GetLoginUserInfo returns them to the
        /// caller as strings.
        /// </summary>
        private MySql.Data.MySqlClient.MySqlParameter _LAST_LOGIN_SUCCESSFUL;
        private MySql.Data.MySqlClient.MySqlParameter _LAST_LOGIN_FAILED;

        #endregion

        #region LoadUsersBYsearch

        /// <summary>
        /// Runs the paged search procedure and returns one page of rows in a table named CSR_USERS,
        /// plus four totals read from output parameters. Company, status, user name, name and user
        /// type act as optional filters: a null value is sent as DBNull. There is no catch block in
        /// this overload, so a failure leaves the method with the original exception.
        /// </summary>
        public System.Data.DataSet LoadUsersBYsearch( int?  iCompanyID,int?  iStatus,string strUserName ,string strName  ,int PageSize  ,int PageNo  ,int? UserType  ,out int  TotalCount ,out int  TotalActive ,out int  TotalInactive ,out int  TotalLocked    , string LoggedUser )
        {

            System.Data.DataSet systemDataSet = new System.Data.DataSet();

            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
                
            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            _dataAdapter = new MySql.Data.MySqlClient.MySqlDataAdapter();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            // This is the paged procedure. The three-argument overload further down calls the
            // plain search procedure, which takes different parameters and produces no totals.
            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_BY_SEARCH_OVER";

            // LoggedUser is bound as given, without the null-to-DBNull mapping that the filters
            // below use.
            _LOGIN_USERNAME = _cmdCommand.Parameters.Add("P_LOGIN_USERNAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _LOGIN_USERNAME.Direction = System.Data.ParameterDirection.Input;
            _LOGIN_USERNAME.Value = LoggedUser;

            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _USERNAME.Direction = System.Data.ParameterDirection.Input;
            // Only null counts as a missing filter here: an empty string reaches the procedure as
            // an empty VarChar value, not as DBNull.
            _USERNAME.Value = (strUserName== null? System.DBNull.Value:(object)strUserName);

            _NAME = _cmdCommand.Parameters.Add("P_NAME"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _NAME.Direction = System.Data.ParameterDirection.Input;
            _NAME.Value = (strName== null? System.DBNull.Value:(object)strName);
    
            _STATUS = _cmdCommand.Parameters.Add("P_STATUS"   ,  MySql.Data.MySqlClient.MySqlDbType.Int32);
            _STATUS.Direction = System.Data.ParameterDirection.Input;
            // Casting the nullable to object boxes its underlying int, so the provider receives a
            // plain Int32: iStatus = 2 sends 2, and an empty nullable sends DBNull instead.
            _STATUS.Value =  (iStatus.HasValue ? (object)iStatus : System.DBNull.Value);
    
            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID"   ,  MySql.Data.MySqlClient.MySqlDbType.Int32);
            _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
            _CRG_COM_ID.Value =  (iCompanyID.HasValue ? (object)iCompanyID : System.DBNull.Value);

            // Page size and page number are locals and are passed on unchanged. A page number of 0
            // or a negative size is not rejected here, so the procedure decides what such values
            // return.
            MySql.Data.MySqlClient.MySqlParameter _PageSize;
            _PageSize = _cmdCommand.Parameters.Add("P_PAGE_SIZE",MySql.Data.MySqlClient.MySqlDbType.Int32);
            _PageSize.Direction = System.Data.ParameterDirection.Input;
            _PageSize.Value = PageSize;

            MySql.Data.MySqlClient.MySqlParameter _PageNo;
            _PageNo = _cmdCommand.Parameters.Add("P_PAGE_NO",MySql.Data.MySqlClient.MySqlDbType.Int32);
            _PageNo.Direction = System.Data.ParameterDirection.Input;
            _PageNo.Value = PageNo;
    
            _USER_TYPE = _cmdCommand.Parameters.Add("P_USER_TYPE"   ,  MySql.Data.MySqlClient.MySqlDbType.Int32);
            _USER_TYPE.Direction = System.Data.ParameterDirection.Input;
            // UserType follows the same nullable rule as status and company, for example 1 sends 1
            // and null sends DBNull.
            _USER_TYPE.Value =  (UserType.HasValue ? (object)UserType : System.DBNull.Value);

            MySql.Data.MySqlClient.MySqlParameter _TotalCount;
            // The four totals are outputs that start with a null value. They are read only after
            // Fill below has consumed every row of the result.
            _TotalCount = _cmdCommand.Parameters.Add("P_TOTAL_ROWS",MySql.Data.MySqlClient.MySqlDbType.Int32);
            _TotalCount.Direction = System.Data.ParameterDirection.Output;
            _TotalCount.Value = null;

            _Total_Active = _cmdCommand.Parameters.Add("P_TOTAL_ACTIVE",MySql.Data.MySqlClient.MySqlDbType.Int32);
            _Total_Active.Direction = System.Data.ParameterDirection.Output;
            _Total_Active.Value = null;

            _Total_Inactive = _cmdCommand.Parameters.Add("P_TOTAL_INACTIVE",MySql.Data.MySqlClient.MySqlDbType.Int32);
            _Total_Inactive.Direction = System.Data.ParameterDirection.Output;
            _Total_Inactive.Value = null;

            _Total_Locked = _cmdCommand.Parameters.Add("P_TOTAL_LOCKED",MySql.Data.MySqlClient.MySqlDbType.Int32);
            _Total_Locked.Direction = System.Data.ParameterDirection.Output;
            _Total_Locked.Value = null;

            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
            _dataAdapter.SelectCommand = _cmdCommand;
            // The rows land in a table named CSR_USERS; callers look them up by that name inside
            // the returned data set.
            _dataAdapter.Fill(systemDataSet, "CSR_USERS");
            _conConnection.Close();

            // Each total goes through ToString and then Convert.ToInt32. An output of 42 becomes
            // "42" and then 42, but a DBNull output becomes "" and Convert.ToInt32 throws a
            // FormatException, so the procedure must set all four totals on every call.
            TotalCount = System.Convert.ToInt32(_cmdCommand.Parameters["P_TOTAL_ROWS"].Value.ToString());
            TotalActive = System.Convert.ToInt32(_cmdCommand.Parameters["P_TOTAL_ACTIVE"].Value.ToString());
            TotalInactive = System.Convert.ToInt32(_cmdCommand.Parameters["P_TOTAL_INACTIVE"].Value.ToString());
            TotalLocked     =  System.Convert.ToInt32(_cmdCommand.Parameters["P_TOTAL_LOCKED"].Value.ToString());

            return systemDataSet;
        }

        #endregion
        #region Added for API
        /// <summary>
        /// This returns a reader over the page, read in full first (the totals come only after the
        /// rows), so the connection is closed already. The caller must close the reader.
        /// </summary>
        public System.Data.IDataReader LoadUsersBYsearchAPI(int?  iCompanyID, int? iStatus, string strUserName, string strName, int PageSize, int PageNo, ref int TotalCount, ref int TotalActive, ref int TotalInactive, ref int TotalLocked)
        {
            // Same procedure as LoadUsersBYsearch, but the login user and the user-type filter are
            // fixed to DBNull below. The totals come back through ref arguments, which keep the
            // caller's values until the assignments after the table load.
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();

            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_BY_SEARCH_OVER";

            _LOGIN_USERNAME = _cmdCommand.Parameters.Add("P_LOGIN_USERNAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _LOGIN_USERNAME.Direction = System.Data.ParameterDirection.Input;
            // P_LOGIN_USERNAME is always DBNull in this overload, so the procedure receives no
            // login user from this path.
            _LOGIN_USERNAME.Value = System.DBNull.Value;

            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _USERNAME.Direction = System.Data.ParameterDirection.Input;
            _USERNAME.Value = (strUserName == null ? System.DBNull.Value : (object)strUserName);

            _NAME = _cmdCommand.Parameters.Add("P_NAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _NAME.Direction = System.Data.ParameterDirection.Input;
            _NAME.Value = (strName == null ? System.DBNull.Value : (object)strName);

            _STATUS = _cmdCommand.Parameters.Add("P_STATUS", MySql.Data.MySqlClient.MySqlDbType.Int32);
            _STATUS.Direction = System.Data.ParameterDirection.Input;
            _STATUS.Value = (iStatus.HasValue ? (object)iStatus : System.DBNull.Value);

            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
            _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
            _CRG_COM_ID.Value = (iCompanyID.HasValue ? (object)iCompanyID : System.DBNull.Value);
  
            MySql.Data.MySqlClient.MySqlParameter _PageSize;
            _PageSize = _cmdCommand.Parameters.Add("P_PAGE_SIZE", MySql.Data.MySqlClient.MySqlDbType.Int32);
            _PageSize.Direction = System.Data.ParameterDirection.Input;
            _PageSize.Value = PageSize;

            MySql.Data.MySqlClient.MySqlParameter _PageNo;
            _PageNo = _cmdCommand.Parameters.Add("P_PAGE_NO", MySql.Data.MySqlClient.MySqlDbType.Int32);
            _PageNo.Direction = System.Data.ParameterDirection.Input;
            _PageNo.Value = PageNo;

            _USER_TYPE = _cmdCommand.Parameters.Add("P_USER_TYPE", MySql.Data.MySqlClient.MySqlDbType.Int32);
            _USER_TYPE.Direction = System.Data.ParameterDirection.Input;
            // User type is never filtered in this overload: P_USER_TYPE is always DBNull, unlike
            // the DataSet overload above that forwards the UserType argument.
            _USER_TYPE.Value = System.DBNull.Value;

            MySql.Data.MySqlClient.MySqlParameter _TotalCount;
            _TotalCount = _cmdCommand.Parameters.Add("P_TOTAL_ROWS", MySql.Data.MySqlClient.MySqlDbType.Int32);
            _TotalCount.Direction = System.Data.ParameterDirection.Output;
            _TotalCount.Value = null;

            _Total_Active = _cmdCommand.Parameters.Add("P_TOTAL_ACTIVE", MySql.Data.MySqlClient.MySqlDbType.Int32);
            _Total_Active.Direction = System.Data.ParameterDirection.Output;
            _Total_Active.Value = null;

            _Total_Inactive = _cmdCommand.Parameters.Add("P_TOTAL_INACTIVE", MySql.Data.MySqlClient.MySqlDbType.Int32);
            _Total_Inactive.Direction = System.Data.ParameterDirection.Output;
            _Total_Inactive.Value = null;

            _Total_Locked = _cmdCommand.Parameters.Add("P_TOTAL_LOCKED", MySql.Data.MySqlClient.MySqlDbType.Int32);
            _Total_Locked.Direction = System.Data.ParameterDirection.Output;
            _Total_Locked.Value = null;
            try
            {
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                // With CloseConnection, the connection's lifetime is tied to this reader, so once
                // the table load below has finished with the reader, the connection is released
                // too.
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                // Output parameters are filled only once the reader is closed, so the page is
                // loaded into a table (which closes the reader) before they are read.
                System.Data.DataTable _dtUsers = new System.Data.DataTable();
                _dtUsers.Load(_dtrDataReader);
                // The conversions follow the same rule as in LoadUsersBYsearch: a DBNull total
                // becomes "" and Convert.ToInt32 throws, which sends control to the catch below.
                TotalCount = System.Convert.ToInt32(_cmdCommand.Parameters["P_TOTAL_ROWS"].Value.ToString());
                TotalActive = System.Convert.ToInt32(_cmdCommand.Parameters["P_TOTAL_ACTIVE"].Value.ToString());
                TotalInactive = System.Convert.ToInt32(_cmdCommand.Parameters["P_TOTAL_INACTIVE"].Value.ToString());
                TotalLocked = System.Convert.ToInt32(_cmdCommand.Parameters["P_TOTAL_LOCKED"].Value.ToString());
                // CreateDataReader reads from the in-memory table, so the caller can go through
                // the rows after the database connection is gone. The reader is returned as
                // IDataReader rather than as a MySQL type.
                return _dtUsers.CreateDataReader();
            }
            catch (Exception Exp)
            {
                // On failure the connection and command are released if the connection is still
                // open, and a stored reader is closed. The new Exception keeps the original
                // message and inner exception but not the original exception type or stack trace.
                if (_conConnection.State == System.Data.ConnectionState.Open) { _conConnection.Close(); _conConnection.Dispose(); _cmdCommand.Dispose(); }
                if (_dtrDataReader != null) { _dtrDataReader.Close(); _dtrDataReader.Dispose(); }
                throw new Exception(Exp.Message, Exp.InnerException);
            }
        }
        /// <summary>
        /// Non-paged search by company, group and user name through the plain search procedure. All
        /// matching rows go into a CSR_USERS table, with no paging and no totals.
        /// </summary>
        public System.Data.DataSet LoadUsersBYsearch(int? CompanyID, int? GroupID, string Username )
        {

            System.Data.DataSet systemDataSet = new System.Data.DataSet();

            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();

            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            _dataAdapter = new MySql.Data.MySqlClient.MySqlDataAdapter();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_BY_SEARCH";

            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
            _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
            _CRG_COM_ID.Value = (CompanyID.HasValue ? (object)CompanyID : System.DBNull.Value);

            // The local named CRG_BRN_ID carries the group filter and is bound as P_CSR_GRP_ID; a
            // null GroupID is sent as DBNull.
            MySql.Data.MySqlClient.MySqlParameter CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
            CRG_BRN_ID.Direction = System.Data.ParameterDirection.Input;
            CRG_BRN_ID.Value = (GroupID.HasValue ? (object)GroupID : System.DBNull.Value);

            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _USERNAME.Direction = System.Data.ParameterDirection.Input;
            // Username is bound as given, without the null-to-DBNull mapping used for the two ids
            // above.
            _USERNAME.Value = Username;

         
            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
            _dataAdapter.SelectCommand = _cmdCommand;
            // Fill loads every matching row in one pass; the connection is then closed. There is
            // no catch here, so a failure leaves the method with the original exception.
            _dataAdapter.Fill(systemDataSet, "CSR_USERS");
            _conConnection.Close();

            return systemDataSet;
        }
        /// <summary>
        /// Same procedure and parameters as the three-argument LoadUsersBYsearch, but the open
        /// reader itself is returned. Because of CloseConnection, the connection stays open until
        /// the caller closes or disposes the reader, even if the caller stops reading early.
        /// </summary>
        public MySql.Data.MySqlClient.MySqlDataReader LoadUsersBYsearchAPI(int? CompanyID, int? GroupID, string Username)
        {
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();

            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_BY_SEARCH";

            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
            _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
            _CRG_COM_ID.Value = (CompanyID.HasValue ? (object)CompanyID : System.DBNull.Value);

            MySql.Data.MySqlClient.MySqlParameter CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
            CSR_GRP_ID.Direction = System.Data.ParameterDirection.Input;
            CSR_GRP_ID.Value = (GroupID.HasValue ? (object)GroupID : System.DBNull.Value);

            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _USERNAME.Direction = System.Data.ParameterDirection.Input;
            _USERNAME.Value = Username;
            try
            {
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                // The reader is returned before any row is read, so a procedure error that
                // surfaces only while reading reaches the caller, not the catch below.
                return _dtrDataReader;
            }
            catch (Exception Exp)
            {
                if (_conConnection.State == System.Data.ConnectionState.Open) { _conConnection.Close(); _conConnection.Dispose(); _cmdCommand.Dispose(); }
                if (_dtrDataReader != null) { _dtrDataReader.Close(); _dtrDataReader.Dispose(); }
                throw new Exception(Exp.Message, Exp.InnerException);
            }
        }
        #endregion
        #region Delete

        /// <summary>
        /// Deletes a user through the sublevel delete procedure, then disables the matching
        /// directory account when the directory flag is "On". The database call runs first, so a
        /// directory failure is reported after the database delete has already completed. Any
        /// message other than "" or "null" is thrown, caught by this method's own handler, logged
        /// and rethrown.
        /// </summary>
        public string Delete( string USERNAME , string CREATED_BY)
        {
            try{
                _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
                   
                _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_DELETE_SUBLEVEL";

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _USERNAME.Direction = System.Data.ParameterDirection.Input;
                _USERNAME.Value = USERNAME;
                // A null CREATED_BY is sent as DBNull, while USERNAME above is bound exactly as
                // given.
                _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _CREATED_BY.Direction = System.Data.ParameterDirection.Input;
                _CREATED_BY.Value = (CREATED_BY== null? System.DBNull.Value:(object)CREATED_BY);
                // The message output is declared with a length of 200 and starts out null.
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                _ERR_MSG.Size = 200;
                _ERR_MSG.Value = null;
        
                    
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.ExecuteNonQuery();
                string strMsg = string.Empty;
                // The raw output is turned into text and trimmed before GetOutputParameter
                // processes it. A DBNull output becomes "" at the ToString step.
                strMsg = JalvoTro.DAL.UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERR_MSG"].Value.ToString().Trim());
                _conConnection.Close();
                // The directory step runs only when the flag is exactly "On"; string equality is
                // case-sensitive, so "on" skips it. DisableUserFromAD writes strMsg only when the
                // directory call throws, and then it replaces any database message with its own
                // marker.
                if (JalvoTro.DAL.ActiveDirectory.ADUtility.ADIntegration == "On")
                    DisableUserFromAD(USERNAME, ref strMsg);

                // An empty string or the text "null" counts as success and is returned as is. For
                // example, "" returns "", while "ErrDisableUserFromAD" is thrown and then handled
                // by the catch below.
                if (strMsg != "" && (strMsg != "null"))
                {
                    throw new Exception(strMsg.ToString());
                }
                else
                {
                    return strMsg;
                }
            }             
            catch (Exception Ex)
            {
                // The catch also runs for the throw above, after the connection has already been
                // closed. Closing a closed ADO.NET connection is allowed, so this line matters for
                // failures that happen earlier.
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The rethrown message is whatever WriteErrorLog returns for the caught exception.
                // Only the caught exception's inner exception is attached, not the caught
                // exception itself.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(Ex), Ex.InnerException);
            }
        }

        #endregion

        #region ResetPassword

        /// <summary>
        /// Resets a user's password through the reset procedure and returns the error-message
        /// output as text, without checking it. A DBNull message comes back as "", so the caller
        /// decides success from the returned string.
        /// </summary>
        public string ResetPassword(string USERNAME, string PASSWORD, string MODIFY_BY)
        {
            try
            {
                _conConnection = new MySql.Data.MySqlClient.MySqlConnection();

                _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
                string strMsg = "";
                // The nested using blocks dispose the connection and command when they end,
                // including when an exception leaves them. By the time the catch below runs, both
                // have already been disposed.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_RESET_PASSWORD";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _ERR_CODE.Direction = System.Data.ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _USERNAME.Direction = System.Data.ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;

                        _PASSWORD = _cmdCommand.Parameters.Add("P_PASSWORD", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _PASSWORD.Direction = System.Data.ParameterDirection.Input;
                        // The password value is bound exactly as received; this method does not
                        // transform it.
                        _PASSWORD.Value = PASSWORD;

                        _MODIFY_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _MODIFY_BY.Direction = System.Data.ParameterDirection.Input;
                        // MODIFY_BY is the one optional input here: null is sent as DBNull.
                        _MODIFY_BY.Value = (MODIFY_BY == null ? System.DBNull.Value : (object)MODIFY_BY);


                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // The message is read inside the using blocks, while the command still
                        // exists. Text such as "null" or "" is returned unchanged.
                        strMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                    }
                }
                return strMsg;
            }
            catch (Exception Exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
        
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(Exp), Exp.InnerException);
            }
            
        }


        #endregion

        #region DeleteAD

        /// <summary>
        /// Calls the same sublevel delete procedure as Delete, binding only the user name and the
        /// message output. It writes the resulting message to strMSG and throws it when it is
        /// neither "" nor "null". Unlike Delete, there is no directory step and no logging, and the
        /// exception is a plain one carrying the message.
        /// </summary>
        public void DeleteAD(string USERNAME, ref string strMSG)
        {
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();

            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_DELETE_SUBLEVEL";

            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _USERNAME.Direction = System.Data.ParameterDirection.Input;
            _USERNAME.Value = USERNAME;

            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
            _ERR_MSG.Size = 200;
            _ERR_MSG.Value = null;


            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
            _cmdCommand.ExecuteNonQuery();
            // The connection is closed before the output is read. The value stays on the command's
            // parameter, so the read below still works.
            _conConnection.Close();

            // Unlike Delete, the raw Value object is passed to GetOutputParameter, not its trimmed
            // text.
            strMSG = JalvoTro.DAL.UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERR_MSG"].Value);
            if (strMSG != "" && (strMSG != "null"))
            {
                throw new Exception(strMSG.ToString());
            }
        }

        #endregion

        #region Update

        /// <summary>
        /// Updates an existing user's profile through the update procedure. A successful call
        /// returns the message text, which on success is "null". Any other message is thrown inside
        /// the try, so the catch closes the connection and rethrows a new Exception whose message
        /// is WriteErrorLog's return value, with no inner exception attached.
        /// </summary>
        public string Update( string USERNAME , string NAME , string NAME2 , string SHORT_NAME , DateTime EFFECTIVE_DATE , DateTime EXPIRY_DATE , int STATUS , DateTime STATUS_DATE , string IP_ADDRESS, string PASSWORD , string PATH , string DEFAULT_IP_ADDRESS , string EMAIL , int FAILED_LOGIN_ATTEMPTS , DateTime? BIRTH_DATE , string PICTURE , int UI_THEME , string DESCRIPTION , int CRG_BRN_ID , string MOBILE,  bool? ResetPassword, string LOGIN_USER, int? CHANNEL, int CSR_PROF_ID, int IS_EXTERNAL_USER, int? CREDIT_USER_LIMIT, int? DEBIT_USER_LIMIT,int SIGNATURE, string MODIFY_BY , DateTime MODIFICATION_DATE, int? UserType, int Is_Portal, int? USER_DEFAULT_PAGE_SMU_ID, int? USER_DEFAULT_PAGE_APP_ID)
        {
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
                
            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            try
            {
                using(_conConnection)
                {
                    using(_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_UPD_CSR_USERS_OVER";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE",  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _ERR_CODE.Direction = System.Data.ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG",  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _USERNAME.Direction = System.Data.ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;
        
                        _NAME = _cmdCommand.Parameters.Add("P_NAME"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _NAME.Direction = System.Data.ParameterDirection.Input;
                        _NAME.Value = NAME;
        
                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _NAME2.Direction = System.Data.ParameterDirection.Input;
                        // NAME2, SHORT_NAME, PATH, DEFAULT_IP_ADDRESS, EMAIL and MOBILE become
                        // DBNull only when they are null. PICTURE and DESCRIPTION below also treat
                        // "" as missing. USERNAME, NAME, IP_ADDRESS and PASSWORD are bound as
                        // given.
                        _NAME2.Value =  (NAME2 == null ? System.DBNull.Value : (object)NAME2 );
                
                        _SHORT_NAME = _cmdCommand.Parameters.Add("P_SHORT_NAME"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _SHORT_NAME.Direction = System.Data.ParameterDirection.Input;
                        _SHORT_NAME.Value =  (SHORT_NAME == null ? System.DBNull.Value : (object)SHORT_NAME );
                
                        _EFFECTIVE_DATE = _cmdCommand.Parameters.Add("P_EFFECTIVE_DATE"   ,  MySql.Data.MySqlClient.MySqlDbType.Date);
                        _EFFECTIVE_DATE.Direction = System.Data.ParameterDirection.Input;
                        // Both dates use MySqlDbType.Date, so only the date part is meant to be
                        // stored; EFFECTIVE_DATE and EXPIRY_DATE are non-nullable and always sent.
                        _EFFECTIVE_DATE.Value = EFFECTIVE_DATE;
        
                        _EXPIRY_DATE = _cmdCommand.Parameters.Add("P_EXPIRY_DATE"   ,  MySql.Data.MySqlClient.MySqlDbType.Date);
                        _EXPIRY_DATE.Direction = System.Data.ParameterDirection.Input;
                        _EXPIRY_DATE.Value = EXPIRY_DATE;
        
                        _IP_ADDRESS = _cmdCommand.Parameters.Add("P_IP_ADDRESS"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _IP_ADDRESS.Direction = System.Data.ParameterDirection.Input;
                        _IP_ADDRESS.Value = IP_ADDRESS;
        
                        _PASSWORD = _cmdCommand.Parameters.Add("P_PASSWORD"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _PASSWORD.Direction = System.Data.ParameterDirection.Input;
                        _PASSWORD.Value = PASSWORD;

                        _PATH = _cmdCommand.Parameters.Add("P_PATH"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _PATH.Direction = System.Data.ParameterDirection.Input;
                        _PATH.Value =  (PATH == null ? System.DBNull.Value : (object)PATH );
                        
                        _DEFAULT_IP_ADDRESS = _cmdCommand.Parameters.Add("P_DEFAULT_IP_ADDRESS"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _DEFAULT_IP_ADDRESS.Direction = System.Data.ParameterDirection.Input;
                        _DEFAULT_IP_ADDRESS.Value =  (DEFAULT_IP_ADDRESS == null ? System.DBNull.Value : (object)DEFAULT_IP_ADDRESS );
                        
                        _EMAIL = _cmdCommand.Parameters.Add("P_EMAIL"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _EMAIL.Direction = System.Data.ParameterDirection.Input;
                        _EMAIL.Value =  (EMAIL == null ? System.DBNull.Value : (object)EMAIL );
                        
                        // Several small integers in this method are declared Int16: failed
                        // attempts, theme, user type, external flag, channel, portal flag and the
                        // default-page app id. Values outside -32768 to 32767 do not fit that
                        // type. Insert binds the same values as Int32.
                        _FAILED_LOGIN_ATTEMPTS = _cmdCommand.Parameters.Add("P_FAILED_LOGIN_ATTEMPTS"   ,  MySql.Data.MySqlClient.MySqlDbType.Int16);
                        _FAILED_LOGIN_ATTEMPTS.Direction = System.Data.ParameterDirection.Input;
                        _FAILED_LOGIN_ATTEMPTS.Value = FAILED_LOGIN_ATTEMPTS;
                        
                        _BIRTH_DATE = _cmdCommand.Parameters.Add("P_BIRTH_DATE"   ,  MySql.Data.MySqlClient.MySqlDbType.Date);
                        _BIRTH_DATE.Direction = System.Data.ParameterDirection.Input;
                        _BIRTH_DATE.Value = (BIRTH_DATE.HasValue ? (object)BIRTH_DATE.Value : System.DBNull.Value);
                        
                        _PICTURE = _cmdCommand.Parameters.Add("P_PICTURE"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _PICTURE.Direction = System.Data.ParameterDirection.Input;
                        // string.IsNullOrEmpty makes an empty picture string behave like a missing
                        // one: PICTURE = "" and PICTURE = null both send DBNull.
                        _PICTURE.Value = (string.IsNullOrEmpty(PICTURE) ? System.DBNull.Value : (object)PICTURE);
                        
                        _UI_THEME = _cmdCommand.Parameters.Add("P_UI_THEME"   ,  MySql.Data.MySqlClient.MySqlDbType.Int16);
                        _UI_THEME.Direction = System.Data.ParameterDirection.Input;
                        _UI_THEME.Value = UI_THEME;
                        
                        _DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _DESCRIPTION.Direction = System.Data.ParameterDirection.Input;
                        _DESCRIPTION.Value =  (string.IsNullOrEmpty(DESCRIPTION) ? System.DBNull.Value : (object)DESCRIPTION );
                        
                        _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID"   ,  MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _CRG_BRN_ID.Direction = System.Data.ParameterDirection.Input;
                        _CRG_BRN_ID.Value = CRG_BRN_ID;

                        // Profile edits made here are tagged with sync source "DB", while InsertAD
                        // writes "AD". The sync date below is always DBNull.
                        _SYNC_SOURCE = _cmdCommand.Parameters.Add("P_SYNC_SOURCE"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _SYNC_SOURCE.Direction = System.Data.ParameterDirection.Input;
                        _SYNC_SOURCE.Value =  "DB"  ;
        
                        _SYNC_DATE = _cmdCommand.Parameters.Add("P_SYNC_DATE"   ,  MySql.Data.MySqlClient.MySqlDbType.Date);
                        _SYNC_DATE.Direction = System.Data.ParameterDirection.Input;
                        _SYNC_DATE.Value = System.DBNull.Value;
                        
                        _MOBILE = _cmdCommand.Parameters.Add("P_MOBILE"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _MOBILE.Direction = System.Data.ParameterDirection.Input;
                        _MOBILE.Value =  (MOBILE == null ? System.DBNull.Value : (object)MOBILE );
                        
                        _USER_TYPE = _cmdCommand.Parameters.Add("P_USER_TYPE"   ,  MySql.Data.MySqlClient.MySqlDbType.Int16);
                        _USER_TYPE.Direction = System.Data.ParameterDirection.Input;
                        _USER_TYPE.Value =  (UserType.HasValue ? (object)UserType : System.DBNull.Value);
                        
                        _CSR_PROF_ID = _cmdCommand.Parameters.Add("P_CSR_PROF_ID"   ,  MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _CSR_PROF_ID.Direction = System.Data.ParameterDirection.Input;
                        _CSR_PROF_ID.Value = CSR_PROF_ID;
        
                        _IS_EXTERNAL_USER = _cmdCommand.Parameters.Add("P_IS_EXTERNAL_USER"   ,  MySql.Data.MySqlClient.MySqlDbType.Int16);
                        _IS_EXTERNAL_USER.Direction = System.Data.ParameterDirection.Input;
                        _IS_EXTERNAL_USER.Value = IS_EXTERNAL_USER;
        
                        // The credit and debit limits are nullable ints sent as Decimal here but
                        // as Int32 by Insert. .Value unwraps them, so 500 sends 500 and null sends
                        // DBNull.
                        _CREDIT_USER_LIMIT = _cmdCommand.Parameters.Add("P_CREDIT_USER_LIMIT"   ,  MySql.Data.MySqlClient.MySqlDbType.Decimal);
                        _CREDIT_USER_LIMIT.Direction = System.Data.ParameterDirection.Input;
                        _CREDIT_USER_LIMIT.Value = (CREDIT_USER_LIMIT.HasValue ? (object)CREDIT_USER_LIMIT.Value : System.DBNull.Value );
        
                        _DEBIT_USER_LIMIT = _cmdCommand.Parameters.Add("P_DEBIT_USER_LIMIT"   ,  MySql.Data.MySqlClient.MySqlDbType.Decimal);
                        _DEBIT_USER_LIMIT.Direction = System.Data.ParameterDirection.Input;
                        _DEBIT_USER_LIMIT.Value = (DEBIT_USER_LIMIT.HasValue ? (object)DEBIT_USER_LIMIT.Value : System.DBNull.Value );
        
                        _SIGNATURE = _cmdCommand.Parameters.Add("P_SIGNATURE"   ,  MySql.Data.MySqlClient.MySqlDbType.Blob);
                        _SIGNATURE.Direction = System.Data.ParameterDirection.Input;
                        // P_SIGNATURE is always sent as DBNull, whatever the caller passes.
                        _SIGNATURE.Value = System.DBNull.Value;
                        
                        _MODIFY_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _MODIFY_BY.Direction = System.Data.ParameterDirection.Input;
                        _MODIFY_BY.Value =  (MODIFY_BY == null ? System.DBNull.Value : (object)MODIFY_BY );
                        
                        _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE"   ,  MySql.Data.MySqlClient.MySqlDbType.Date);
                        _MODIFICATION_DATE.Direction = System.Data.ParameterDirection.Input;
                        _MODIFICATION_DATE.Value = MODIFICATION_DATE;

                        _CHANNEL = _cmdCommand.Parameters.Add("P_CHANNEL",MySql.Data.MySqlClient.MySqlDbType.Int16);
                        _CHANNEL.Direction = System.Data.ParameterDirection.Input;
                        _CHANNEL.Value = (CHANNEL.HasValue ? (object)CHANNEL : System.DBNull.Value);

                        _IS_PORTAL = _cmdCommand.Parameters.Add("P_IS_PORTAL",MySql.Data.MySqlClient.MySqlDbType.Int16);
                        _IS_PORTAL.Direction = System.Data.ParameterDirection.Input;
                        _IS_PORTAL.Value = Is_Portal;

                        // The default landing page ids map null to DBNull. The SMU id is bound as
                        // Int32 and the app id as Int16.
                        _PAGE_SMU_ID = _cmdCommand.Parameters.Add("P_USER_DEFAULT_PAGE_SMU_ID",MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _PAGE_SMU_ID.Direction = System.Data.ParameterDirection.Input;
                        _PAGE_SMU_ID.Value = (USER_DEFAULT_PAGE_SMU_ID.HasValue ? (object)USER_DEFAULT_PAGE_SMU_ID : System.DBNull.Value);

                        _PAGE_APP_ID = _cmdCommand.Parameters.Add("P_USER_DEFAULT_PAGE_APP_ID", MySql.Data.MySqlClient.MySqlDbType.Int16);
                        _PAGE_APP_ID.Direction = System.Data.ParameterDirection.Input;
                        _PAGE_APP_ID.Value = (USER_DEFAULT_PAGE_APP_ID.HasValue ? (object)USER_DEFAULT_PAGE_APP_ID : System.DBNull.Value);
                        
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        string strMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
        
                        // ToString never yields null, so only the exact text "null" counts as
                        // success. Any other text, including "" from a DBNull output, is thrown
                        // and then logged by the catch.
                        if (strMsg != null  && (strMsg != "null"))
                        {
                            throw new Exception(strMsg.ToString());
                        }
        
        
                         // Close runs before the using blocks dispose the connection, and the
                         // method returns "null", the only message that reaches this line.
                         _conConnection.Close();
                         return strMsg;
                     }
                 }
            }
            catch (Exception Exp)
            {
                // The new exception carries only the text WriteErrorLog returns; neither the
                // caught exception nor its inner exception is attached.
                _conConnection.Close();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(Exp));
            }
        }
        
        #endregion 

        #region Insert

        /// <summary>
        /// Creates a user. When the directory flag is "On", the directory account is created or
        /// re-enabled first, and a non-empty strMSG after that step returns the marker without
        /// running the database insert. The insert procedure then runs with the full profile and
        /// throws on any message that is not "" and not "null".
        /// </summary>
        public string Insert( string USERNAME , string NAME , string NAME2 , string SHORT_NAME , DateTime EFFECTIVE_DATE , DateTime EXPIRY_DATE , int STATUS , DateTime STATUS_DATE , string IP_ADDRESS, string PASSWORD , string PATH , string DEFAULT_IP_ADDRESS , int CRG_COM_ID , string EMAIL , int FAILED_LOGIN_ATTEMPTS , DateTime? BIRTH_DATE , string PICTURE , int UI_THEME , string DESCRIPTION , int CRG_BRN_ID , string MOBILE, int? UserType, int? CHANNEL, int CSR_PROF_ID, int IS_EXTERNAL_USER, int? CREDIT_USER_LIMIT, int? DEBIT_USER_LIMIT, int SIGNATURE, string CREATED_BY , DateTime CREATION_DATE , ref string strMSG , int Is_PORTAL , int? CAM_APP_ID)
        {
            // strMsg, with a lower-case m, holds the database message; strMSG is the caller's ref
            // argument, written only by the directory step.
            string strMsg = null;
            if (JalvoTro.DAL.ActiveDirectory.ADUtility.ADIntegration == "On")
            {
                InsertUserToAD(USERNAME, SHORT_NAME, PASSWORD, EMAIL, CRG_BRN_ID, ref strMSG);
                // This check reads the ref argument, which InsertUserToAD writes only on failure.
                // A caller must therefore pass null or "": passing "x" returns "x" before any
                // insert.
                if (!string.IsNullOrEmpty(strMSG))
                {
                    return strMSG;
                }
            }

            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
                
            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            try
            {
                
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                    _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_INSERT_OVER";

                    _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE",  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                    _ERR_CODE.Direction = System.Data.ParameterDirection.Output;
                    _ERR_CODE.Size = 200;
                    _ERR_CODE.Value = null;
                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG",  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                    _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                    _ERR_MSG.Size = 200;
                    _ERR_MSG.Value = null;

                    _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                    _USERNAME.Direction = System.Data.ParameterDirection.Input;
                    _USERNAME.Value = USERNAME;
        
                    _NAME = _cmdCommand.Parameters.Add("P_NAME"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                    _NAME.Direction = System.Data.ParameterDirection.Input;
                    _NAME.Value = NAME;
        
                    _NAME2 = _cmdCommand.Parameters.Add("P_NAME2"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                    _NAME2.Direction = System.Data.ParameterDirection.Input;
                    _NAME2.Value =  (NAME2 == null? System.DBNull.Value:(object)NAME2);
                
                    _SHORT_NAME = _cmdCommand.Parameters.Add("P_SHORT_NAME"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                    _SHORT_NAME.Direction = System.Data.ParameterDirection.Input;
                    _SHORT_NAME.Value =  (SHORT_NAME == null? System.DBNull.Value:(object)SHORT_NAME);
                
                    _EFFECTIVE_DATE = _cmdCommand.Parameters.Add("P_EFFECTIVE_DATE"   ,  MySql.Data.MySqlClient.MySqlDbType.Date);
                    _EFFECTIVE_DATE.Direction = System.Data.ParameterDirection.Input;
                    _EFFECTIVE_DATE.Value = EFFECTIVE_DATE;
        
                    _EXPIRY_DATE = _cmdCommand.Parameters.Add("P_EXPIRY_DATE"   ,  MySql.Data.MySqlClient.MySqlDbType.Date);
                    _EXPIRY_DATE.Direction = System.Data.ParameterDirection.Input;
                    _EXPIRY_DATE.Value = EXPIRY_DATE;
        
                    _STATUS = _cmdCommand.Parameters.Add("P_STATUS"   ,  MySql.Data.MySqlClient.MySqlDbType.Int32);
                    _STATUS.Direction = System.Data.ParameterDirection.Input;
                    _STATUS.Value = STATUS;
        
                    _STATUS_DATE = _cmdCommand.Parameters.Add("P_STATUS_DATE"   ,  MySql.Data.MySqlClient.MySqlDbType.Date);
                    _STATUS_DATE.Direction = System.Data.ParameterDirection.Input;
                    _STATUS_DATE.Value = STATUS_DATE;
        
                    _IP_ADDRESS = _cmdCommand.Parameters.Add("P_IP_ADDRESS"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                    _IP_ADDRESS.Direction = System.Data.ParameterDirection.Input;
                    _IP_ADDRESS.Value = IP_ADDRESS;
        
                    _PASSWORD = _cmdCommand.Parameters.Add("P_PASSWORD"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                    _PASSWORD.Direction = System.Data.ParameterDirection.Input;
                    _PASSWORD.Value = PASSWORD;

                    _PATH = _cmdCommand.Parameters.Add("P_PATH"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                    _PATH.Direction = System.Data.ParameterDirection.Input;
                    _PATH.Value =  (PATH == null? System.DBNull.Value:(object)PATH);
                    
                    _DEFAULT_IP_ADDRESS = _cmdCommand.Parameters.Add("P_DEFAULT_IP_ADDRESS"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                    _DEFAULT_IP_ADDRESS.Direction = System.Data.ParameterDirection.Input;
                    _DEFAULT_IP_ADDRESS.Value =  (DEFAULT_IP_ADDRESS == null? System.DBNull.Value:(object)DEFAULT_IP_ADDRESS);
                    
                    _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID"   ,  MySql.Data.MySqlClient.MySqlDbType.Int32);
                    _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                    _CRG_COM_ID.Value = CRG_COM_ID;

                    _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID"   ,  MySql.Data.MySqlClient.MySqlDbType.Int32);
                    _CRG_BRN_ID.Direction = System.Data.ParameterDirection.Input;
                    _CRG_BRN_ID.Value = CRG_BRN_ID;
                    
                    _EMAIL = _cmdCommand.Parameters.Add("P_EMAIL"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                    _EMAIL.Direction = System.Data.ParameterDirection.Input;
                    _EMAIL.Value =  (EMAIL == null? System.DBNull.Value:(object)EMAIL );
                    
                    _FAILED_LOGIN_ATTEMPTS = _cmdCommand.Parameters.Add("P_FAILED_LOGIN_ATTEMPTS"   ,  MySql.Data.MySqlClient.MySqlDbType.Int32);
                    _FAILED_LOGIN_ATTEMPTS.Direction = System.Data.ParameterDirection.Input;
                    _FAILED_LOGIN_ATTEMPTS.Value = FAILED_LOGIN_ATTEMPTS;
                    
                    _BIRTH_DATE = _cmdCommand.Parameters.Add("P_BIRTH_DATE"   ,  MySql.Data.MySqlClient.MySqlDbType.Date);
                    _BIRTH_DATE.Direction = System.Data.ParameterDirection.Input;
                    _BIRTH_DATE.Value = (BIRTH_DATE.HasValue? (object)BIRTH_DATE.Value:System.DBNull.Value );
                    
                    _PICTURE = _cmdCommand.Parameters.Add("P_PICTURE"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                    _PICTURE.Direction = System.Data.ParameterDirection.Input;
                    _PICTURE.Value =  (string.IsNullOrEmpty(PICTURE)? System.DBNull.Value:(object)PICTURE );
                    
                    _UI_THEME = _cmdCommand.Parameters.Add("P_UI_THEME"   ,  MySql.Data.MySqlClient.MySqlDbType.Int32);
                    _UI_THEME.Direction = System.Data.ParameterDirection.Input;
                    _UI_THEME.Value = UI_THEME;
                    
                    _DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                    _DESCRIPTION.Direction = System.Data.ParameterDirection.Input;
                    _DESCRIPTION.Value =  (string.IsNullOrEmpty(DESCRIPTION)? System.DBNull.Value:(object)DESCRIPTION );

                    _SYNC_SOURCE = _cmdCommand.Parameters.Add("P_SYNC_SOURCE"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                    _SYNC_SOURCE.Direction = System.Data.ParameterDirection.Input;
                    // New rows from this path are tagged with sync source "DB", the same tag
                    // Update uses.
                    _SYNC_SOURCE.Value =  "DB";
                    
                    _MOBILE = _cmdCommand.Parameters.Add("P_MOBILE"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                    _MOBILE.Direction = System.Data.ParameterDirection.Input;
                    _MOBILE.Value =  (MOBILE == null? System.DBNull.Value:(object)MOBILE);
                    
                    _USER_TYPE = _cmdCommand.Parameters.Add("P_USER_TYPE"   ,  MySql.Data.MySqlClient.MySqlDbType.Int32);
                    _USER_TYPE.Direction = System.Data.ParameterDirection.Input;
                    _USER_TYPE.Value =  (UserType.HasValue? (object)UserType:System.DBNull.Value );
                    
                    _CHANNEL = _cmdCommand.Parameters.Add("P_CHANNEL"   ,  MySql.Data.MySqlClient.MySqlDbType.Int32);
                    _CHANNEL.Direction = System.Data.ParameterDirection.Input;
                    _CHANNEL.Value = (CHANNEL.HasValue ? (object)CHANNEL.Value : System.DBNull.Value);

                    _CSR_PROF_ID = _cmdCommand.Parameters.Add("P_CSR_PROF_ID"   ,  MySql.Data.MySqlClient.MySqlDbType.Int32);
                    _CSR_PROF_ID.Direction = System.Data.ParameterDirection.Input;
                    _CSR_PROF_ID.Value = CSR_PROF_ID;
                    
                    _IS_EXTERNAL_USER = _cmdCommand.Parameters.Add("P_IS_EXTERNAL_USER"   ,  MySql.Data.MySqlClient.MySqlDbType.Int32);
                    _IS_EXTERNAL_USER.Direction = System.Data.ParameterDirection.Input;
                    _IS_EXTERNAL_USER.Value = IS_EXTERNAL_USER;
                    
                    // The limits are bound as Int32 here, where Update sends them as Decimal; the
                    // nullable rule is the same, so null sends DBNull.
                    _CREDIT_USER_LIMIT = _cmdCommand.Parameters.Add("P_CREDIT_USER_LIMIT"   ,  MySql.Data.MySqlClient.MySqlDbType.Int32);
                    _CREDIT_USER_LIMIT.Direction = System.Data.ParameterDirection.Input;
                    _CREDIT_USER_LIMIT.Value = ( CREDIT_USER_LIMIT.HasValue ? (object)CREDIT_USER_LIMIT.Value : System.DBNull.Value );
        
                    _DEBIT_USER_LIMIT = _cmdCommand.Parameters.Add("P_DEBIT_USER_LIMIT"   ,  MySql.Data.MySqlClient.MySqlDbType.Int32);
                    _DEBIT_USER_LIMIT.Direction = System.Data.ParameterDirection.Input;
                    _DEBIT_USER_LIMIT.Value = ( DEBIT_USER_LIMIT.HasValue ? (object)DEBIT_USER_LIMIT.Value : System.DBNull.Value );
        
                    _SIGNATURE = _cmdCommand.Parameters.Add("P_SIGNATURE"   ,  MySql.Data.MySqlClient.MySqlDbType.Blob);
                    _SIGNATURE.Direction = System.Data.ParameterDirection.Input;
                    _SIGNATURE.Value = System.DBNull.Value;
                    
                    _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                    _CREATED_BY.Direction = System.Data.ParameterDirection.Input;
                    _CREATED_BY.Value =  (CREATED_BY == null? System.DBNull.Value:(object)CREATED_BY);
                    
                    _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE"   ,  MySql.Data.MySqlClient.MySqlDbType.Date);
                    _CREATION_DATE.Direction = System.Data.ParameterDirection.Input;
                    _CREATION_DATE.Value = CREATION_DATE;

                    _IS_PORTAL = _cmdCommand.Parameters.Add("P_IS_PORTAL",MySql.Data.MySqlClient.MySqlDbType.Int32);
                    _IS_PORTAL.Direction = System.Data.ParameterDirection.Input;
                    _IS_PORTAL.Value = Is_PORTAL;

                    _CAM_APP_ID = _cmdCommand.Parameters.Add("P_APPLICATION_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                    _CAM_APP_ID.Direction = System.Data.ParameterDirection.Input;
                    // The application id is bound under P_APPLICATION_ID; a null CAM_APP_ID is
                    // sent as DBNull.
                    _CAM_APP_ID.Value = (CAM_APP_ID.HasValue ? (object)CAM_APP_ID : System.DBNull.Value);  

                   // The connection is opened directly with Open rather than through
                   // ProcessConnection as in most other methods.
                   _conConnection.Open();
                   _cmdCommand.ExecuteNonQuery();
                    
                    strMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                    _conConnection.Close();
                    // An empty message also counts as success here, so both "" and "null" return
                    // normally, while any other text, such as "abc", is thrown and then logged by
                    // the catch.
                    if (strMsg != null && strMsg != "null" && !string.IsNullOrEmpty(strMsg))
                    {
                        throw new Exception(strMsg.ToString());
                    }
                     return strMsg;
            }
            catch (Exception Exp)
            {
                // The catch only closes and logs; a directory account created or enabled above
                // stays in place when the database insert fails.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(Exp));
            }
        }
         /// <summary>
         ///   Inserts a user coming from the cloud
         /// </summary>
        public string CreateUser(string USERNAME, int CRG_COM_ID, ref string strMSG)
        {
            string strMsg = null;
            
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();

            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            try
            {
                
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                // Uses the cloud insert procedure, which needs only the user name and the company
                // id.
                _cmdCommand.CommandText = "IDPKG_CORE_CLOUD_APIS_CSR_USERS_INSERT_CLOUD";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _ERR_CODE.Direction = System.Data.ParameterDirection.Output;
                _ERR_CODE.Size = 200;
                _ERR_CODE.Value = null;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                _ERR_MSG.Size = 200;
                _ERR_MSG.Value = null;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _USERNAME.Direction = System.Data.ParameterDirection.Input;
                _USERNAME.Value = USERNAME;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;

                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();

                strMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                _conConnection.Close();
                // Only the exact text "null" counts as success here; unlike Insert, an empty
                // message is thrown as well and then logged by the catch.
                if (strMsg != null && strMsg != "null")
                {
                    throw new Exception(strMsg.ToString());
                }
                return strMsg;
            }
            catch (Exception Exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Failures are logged and rethrown with WriteErrorLog's text as the message and no
                // inner exception.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(Exp));
            }
        }
        #endregion
        #region Create

        public string CreateNewUser(string USERNAME, string NAME, string NAME2, string SHORT_NAME, DateTime EFFECTIVE_DATE, DateTime EXPIRY_DATE, int STATUS, DateTime STATUS_DATE, string IP_ADDRESS, string PASSWORD, string PATH, string DEFAULT_IP_ADDRESS, int CRG_COM_ID, string EMAIL, int FAILED_LOGIN_ATTEMPTS, DateTime? BIRTH_DATE, string PICTURE, int UI_THEME, string DESCRIPTION, int CRG_BRN_ID, string MOBILE, int? UserType, int? CHANNEL, int CSR_PROF_ID, int IS_EXTERNAL_USER, int? CREDIT_USER_LIMIT, int? DEBIT_USER_LIMIT, int SIGNATURE, string CREATED_BY, DateTime CREATION_DATE, ref string strMSG, int Is_PORTAL, int? CAM_APP_ID)
        {
            string strMsg = null;
            // This is the same directory-first order as Insert, but only when the database is the
            // trusted root, as in USERS_DAL.CreateNewUser (the directory sync adds its users
            // through here). A directory failure returns its marker without touching the database.
            if (JalvoTro.DAL.ActiveDirectory.ADUtility.ADIntegration == "On" && JalvoTro.DAL.ActiveDirectory.ADUtility.TrustedRoot == "Mibera")
            {
                InsertUserToAD(USERNAME, SHORT_NAME, PASSWORD, EMAIL, CRG_BRN_ID, ref strMSG);
                if (!string.IsNullOrEmpty(strMSG))
                {
                    return strMSG;
                }
            }

            // From here on, the database part repeats Insert's parameters and procedure; the
            // differences lie in the directory condition above and in the catch at the end.
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();

            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            try
            {

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_INSERT_OVER";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _ERR_CODE.Direction = System.Data.ParameterDirection.Output;
                _ERR_CODE.Size = 200;
                _ERR_CODE.Value = null;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                _ERR_MSG.Size = 200;
                _ERR_MSG.Value = null;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _USERNAME.Direction = System.Data.ParameterDirection.Input;
                _USERNAME.Value = USERNAME;

                _NAME = _cmdCommand.Parameters.Add("P_NAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _NAME.Direction = System.Data.ParameterDirection.Input;
                _NAME.Value = NAME;

                _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _NAME2.Direction = System.Data.ParameterDirection.Input;
                _NAME2.Value = (NAME2 == null ? System.DBNull.Value : (object)NAME2);

                _SHORT_NAME = _cmdCommand.Parameters.Add("P_SHORT_NAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _SHORT_NAME.Direction = System.Data.ParameterDirection.Input;
                _SHORT_NAME.Value = (SHORT_NAME == null ? System.DBNull.Value : (object)SHORT_NAME);

                _EFFECTIVE_DATE = _cmdCommand.Parameters.Add("P_EFFECTIVE_DATE", MySql.Data.MySqlClient.MySqlDbType.Date);
                _EFFECTIVE_DATE.Direction = System.Data.ParameterDirection.Input;
                _EFFECTIVE_DATE.Value = EFFECTIVE_DATE;

                _EXPIRY_DATE = _cmdCommand.Parameters.Add("P_EXPIRY_DATE", MySql.Data.MySqlClient.MySqlDbType.Date);
                _EXPIRY_DATE.Direction = System.Data.ParameterDirection.Input;
                _EXPIRY_DATE.Value = EXPIRY_DATE;

                _STATUS = _cmdCommand.Parameters.Add("P_STATUS", MySql.Data.MySqlClient.MySqlDbType.Int32);
                _STATUS.Direction = System.Data.ParameterDirection.Input;
                _STATUS.Value = STATUS;

                _STATUS_DATE = _cmdCommand.Parameters.Add("P_STATUS_DATE", MySql.Data.MySqlClient.MySqlDbType.Date);
                _STATUS_DATE.Direction = System.Data.ParameterDirection.Input;
                _STATUS_DATE.Value = STATUS_DATE;

                _IP_ADDRESS = _cmdCommand.Parameters.Add("P_IP_ADDRESS", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _IP_ADDRESS.Direction = System.Data.ParameterDirection.Input;
                _IP_ADDRESS.Value = IP_ADDRESS;

                _PASSWORD = _cmdCommand.Parameters.Add("P_PASSWORD", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _PASSWORD.Direction = System.Data.ParameterDirection.Input;
                _PASSWORD.Value = PASSWORD;

                _PATH = _cmdCommand.Parameters.Add("P_PATH", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _PATH.Direction = System.Data.ParameterDirection.Input;
                _PATH.Value = (PATH == null ? System.DBNull.Value : (object)PATH);

                _DEFAULT_IP_ADDRESS = _cmdCommand.Parameters.Add("P_DEFAULT_IP_ADDRESS", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _DEFAULT_IP_ADDRESS.Direction = System.Data.ParameterDirection.Input;
                _DEFAULT_IP_ADDRESS.Value = (DEFAULT_IP_ADDRESS == null ? System.DBNull.Value : (object)DEFAULT_IP_ADDRESS);

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;

                _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                _CRG_BRN_ID.Direction = System.Data.ParameterDirection.Input;
                _CRG_BRN_ID.Value = CRG_BRN_ID;

                _EMAIL = _cmdCommand.Parameters.Add("P_EMAIL", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _EMAIL.Direction = System.Data.ParameterDirection.Input;
                _EMAIL.Value = (EMAIL == null ? System.DBNull.Value : (object)EMAIL);

                _FAILED_LOGIN_ATTEMPTS = _cmdCommand.Parameters.Add("P_FAILED_LOGIN_ATTEMPTS", MySql.Data.MySqlClient.MySqlDbType.Int32);
                _FAILED_LOGIN_ATTEMPTS.Direction = System.Data.ParameterDirection.Input;
                _FAILED_LOGIN_ATTEMPTS.Value = FAILED_LOGIN_ATTEMPTS;

                _BIRTH_DATE = _cmdCommand.Parameters.Add("P_BIRTH_DATE", MySql.Data.MySqlClient.MySqlDbType.Date);
                _BIRTH_DATE.Direction = System.Data.ParameterDirection.Input;
                _BIRTH_DATE.Value = (BIRTH_DATE.HasValue ? (object)BIRTH_DATE.Value : System.DBNull.Value);

                _PICTURE = _cmdCommand.Parameters.Add("P_PICTURE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _PICTURE.Direction = System.Data.ParameterDirection.Input;
                _PICTURE.Value = (string.IsNullOrEmpty(PICTURE) ? System.DBNull.Value : (object)PICTURE);

                _UI_THEME = _cmdCommand.Parameters.Add("P_UI_THEME", MySql.Data.MySqlClient.MySqlDbType.Int32);
                _UI_THEME.Direction = System.Data.ParameterDirection.Input;
                _UI_THEME.Value = UI_THEME;

                _DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _DESCRIPTION.Direction = System.Data.ParameterDirection.Input;
                _DESCRIPTION.Value = (string.IsNullOrEmpty(DESCRIPTION) ? System.DBNull.Value : (object)DESCRIPTION);


                _SYNC_SOURCE = _cmdCommand.Parameters.Add("P_SYNC_SOURCE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _SYNC_SOURCE.Direction = System.Data.ParameterDirection.Input;
                _SYNC_SOURCE.Value = "DB";

                _MOBILE = _cmdCommand.Parameters.Add("P_MOBILE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _MOBILE.Direction = System.Data.ParameterDirection.Input;
                _MOBILE.Value = (MOBILE == null ? System.DBNull.Value : (object)MOBILE);

                _USER_TYPE = _cmdCommand.Parameters.Add("P_USER_TYPE", MySql.Data.MySqlClient.MySqlDbType.Int32);
                _USER_TYPE.Direction = System.Data.ParameterDirection.Input;
                _USER_TYPE.Value = (UserType.HasValue ? (object)UserType : System.DBNull.Value);

                _CHANNEL = _cmdCommand.Parameters.Add("P_CHANNEL", MySql.Data.MySqlClient.MySqlDbType.Int32);
                _CHANNEL.Direction = System.Data.ParameterDirection.Input;
                // CHANNEL is boxed without .Value, unlike in Insert; both forms send the same
                // plain int, for example 3, or DBNull when the value is missing.
                _CHANNEL.Value = (CHANNEL.HasValue ? (object)CHANNEL : System.DBNull.Value);

                _CSR_PROF_ID = _cmdCommand.Parameters.Add("P_CSR_PROF_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                _CSR_PROF_ID.Direction = System.Data.ParameterDirection.Input;
                _CSR_PROF_ID.Value = CSR_PROF_ID;

                _IS_EXTERNAL_USER = _cmdCommand.Parameters.Add("P_IS_EXTERNAL_USER", MySql.Data.MySqlClient.MySqlDbType.Int32);
                _IS_EXTERNAL_USER.Direction = System.Data.ParameterDirection.Input;
                _IS_EXTERNAL_USER.Value = IS_EXTERNAL_USER;

                _CREDIT_USER_LIMIT = _cmdCommand.Parameters.Add("P_CREDIT_USER_LIMIT", MySql.Data.MySqlClient.MySqlDbType.Int32);
                _CREDIT_USER_LIMIT.Direction = System.Data.ParameterDirection.Input;
                _CREDIT_USER_LIMIT.Value = (CREDIT_USER_LIMIT.HasValue ? (object)CREDIT_USER_LIMIT.Value : System.DBNull.Value);

                _DEBIT_USER_LIMIT = _cmdCommand.Parameters.Add("P_DEBIT_USER_LIMIT", MySql.Data.MySqlClient.MySqlDbType.Int32);
                _DEBIT_USER_LIMIT.Direction = System.Data.ParameterDirection.Input;
                _DEBIT_USER_LIMIT.Value = (DEBIT_USER_LIMIT.HasValue ? (object)DEBIT_USER_LIMIT.Value : System.DBNull.Value);

                _SIGNATURE = _cmdCommand.Parameters.Add("P_SIGNATURE", MySql.Data.MySqlClient.MySqlDbType.Blob);
                _SIGNATURE.Direction = System.Data.ParameterDirection.Input;
                _SIGNATURE.Value = System.DBNull.Value;

                _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _CREATED_BY.Direction = System.Data.ParameterDirection.Input;
                _CREATED_BY.Value = (CREATED_BY == null ? System.DBNull.Value : (object)CREATED_BY);

                _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySql.Data.MySqlClient.MySqlDbType.Date);
                _CREATION_DATE.Direction = System.Data.ParameterDirection.Input;
                _CREATION_DATE.Value = CREATION_DATE;

                _IS_PORTAL = _cmdCommand.Parameters.Add("P_IS_PORTAL", MySql.Data.MySqlClient.MySqlDbType.Int32);
                _IS_PORTAL.Direction = System.Data.ParameterDirection.Input;
                _IS_PORTAL.Value = Is_PORTAL;

                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_APPLICATION_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                _CAM_APP_ID.Direction = System.Data.ParameterDirection.Input;
                _CAM_APP_ID.Value = (CAM_APP_ID.HasValue ? (object)CAM_APP_ID.Value : System.DBNull.Value);
             


                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();

                strMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                _conConnection.Close();
                // Only the exact text "null" returns normally. Any other text, "" included, is
                // thrown and lands in the catch below.
                if (strMsg != null && strMsg != "null")
                {
                    throw new Exception(strMsg.ToString());
                }
                return strMsg;
            }
            catch (Exception Exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
               // On any failure, including a thrown procedure message, the method returns
               // WriteErrorLog's text instead of throwing. A caller checks the returned string:
               // "null" means success, and anything else is logged failure text or a directory
               // marker.
               return OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(Exp);
            }
        }
        #endregion

        #region InsertAD

        /// <summary>
        /// Inserts a user record that came from the directory, through the plain insert procedure
        /// with DEFAULT_LANGUAGE and sync source "AD". The message goes to strMsg through
        /// GetOutputParameter, and nothing here throws on it. There is no try block, so driver
        /// exceptions propagate unwrapped and unlogged.
        /// </summary>
        public string InsertAD( string USERNAME , string NAME , string NAME2 , string SHORT_NAME , DateTime EFFECTIVE_DATE , DateTime EXPIRY_DATE , int STATUS , DateTime STATUS_DATE , string IP_ADDRESS, string PASSWORD , string PATH , string DEFAULT_IP_ADDRESS , int CRG_COM_ID , string EMAIL , int FAILED_LOGIN_ATTEMPTS , DateTime? BIRTH_DATE , string PICTURE , int UI_THEME , int DEFAULT_LANGUAGE , string DESCRIPTION , int CRG_BRN_ID , string MOBILE, ref string strMsg)
        {
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
                
            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_INSERT";

            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _USERNAME.Direction = System.Data.ParameterDirection.Input;
            _USERNAME.Value = USERNAME;

            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
            _ERR_MSG.Size = 200;
            _ERR_MSG.Value = null;

            _NAME = _cmdCommand.Parameters.Add("P_NAME"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _NAME.Direction = System.Data.ParameterDirection.Input;
            _NAME.Value = NAME;
        
            
            _NAME2 = _cmdCommand.Parameters.Add("P_NAME2"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _NAME2.Direction = System.Data.ParameterDirection.Input;
            _NAME2.Value =  (NAME2 == null? System.DBNull.Value:(object)NAME2);
        
            
            _SHORT_NAME = _cmdCommand.Parameters.Add("P_SHORT_NAME"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _SHORT_NAME.Direction = System.Data.ParameterDirection.Input;
            _SHORT_NAME.Value =  (SHORT_NAME == null? System.DBNull.Value:(object)SHORT_NAME);
        
            _EFFECTIVE_DATE = _cmdCommand.Parameters.Add("P_EFFECTIVE_DATE"   ,  MySql.Data.MySqlClient.MySqlDbType.Date);
            _EFFECTIVE_DATE.Direction = System.Data.ParameterDirection.Input;
            _EFFECTIVE_DATE.Value = EFFECTIVE_DATE;

            _EXPIRY_DATE = _cmdCommand.Parameters.Add("P_EXPIRY_DATE"   ,  MySql.Data.MySqlClient.MySqlDbType.Date);
            _EXPIRY_DATE.Direction = System.Data.ParameterDirection.Input;
            _EXPIRY_DATE.Value = EXPIRY_DATE;

            _STATUS = _cmdCommand.Parameters.Add("P_STATUS"   ,  MySql.Data.MySqlClient.MySqlDbType.Int32);
            _STATUS.Direction = System.Data.ParameterDirection.Input;
            _STATUS.Value = STATUS;

            _STATUS_DATE = _cmdCommand.Parameters.Add("P_STATUS_DATE"   ,  MySql.Data.MySqlClient.MySqlDbType.Date);
            _STATUS_DATE.Direction = System.Data.ParameterDirection.Input;
            _STATUS_DATE.Value = STATUS_DATE;

            _IP_ADDRESS = _cmdCommand.Parameters.Add("P_IP_ADDRESS"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _IP_ADDRESS.Direction = System.Data.ParameterDirection.Input;
            _IP_ADDRESS.Value = IP_ADDRESS;

            _PASSWORD = _cmdCommand.Parameters.Add("P_PASSWORD"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _PASSWORD.Direction = System.Data.ParameterDirection.Input;
            _PASSWORD.Value = PASSWORD;

            _PATH = _cmdCommand.Parameters.Add("P_PATH"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _PATH.Direction = System.Data.ParameterDirection.Input;
            _PATH.Value =  (PATH == null? System.DBNull.Value:(object)PATH);

            _DEFAULT_IP_ADDRESS = _cmdCommand.Parameters.Add("P_DEFAULT_IP_ADDRESS"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _DEFAULT_IP_ADDRESS.Direction = System.Data.ParameterDirection.Input;
            _DEFAULT_IP_ADDRESS.Value =  (DEFAULT_IP_ADDRESS == null? System.DBNull.Value:(object)DEFAULT_IP_ADDRESS);

            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID"   ,  MySql.Data.MySqlClient.MySqlDbType.Int32);
            _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID;

            _EMAIL = _cmdCommand.Parameters.Add("P_EMAIL"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _EMAIL.Direction = System.Data.ParameterDirection.Input;
            _EMAIL.Value =  (EMAIL == null? System.DBNull.Value:(object)EMAIL );

            _FAILED_LOGIN_ATTEMPTS = _cmdCommand.Parameters.Add("P_FAILED_LOGIN_ATTEMPTS"   ,  MySql.Data.MySqlClient.MySqlDbType.Int32);
            _FAILED_LOGIN_ATTEMPTS.Direction = System.Data.ParameterDirection.Input;
            _FAILED_LOGIN_ATTEMPTS.Value = FAILED_LOGIN_ATTEMPTS;

            _BIRTH_DATE = _cmdCommand.Parameters.Add("P_BIRTH_DATE"   ,  MySql.Data.MySqlClient.MySqlDbType.Date);
            _BIRTH_DATE.Direction = System.Data.ParameterDirection.Input;
            _BIRTH_DATE.Value = (BIRTH_DATE.HasValue? (object)BIRTH_DATE.Value:System.DBNull.Value );

            _PICTURE = _cmdCommand.Parameters.Add("P_PICTURE"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _PICTURE.Direction = System.Data.ParameterDirection.Input;
            _PICTURE.Value =  (string.IsNullOrEmpty(PICTURE)? System.DBNull.Value:(object)PICTURE );

            _UI_THEME = _cmdCommand.Parameters.Add("P_UI_THEME"   ,  MySql.Data.MySqlClient.MySqlDbType.Int32);
            _UI_THEME.Direction = System.Data.ParameterDirection.Input;
            _UI_THEME.Value = UI_THEME;

            _DEFAULT_LANGUAGE = _cmdCommand.Parameters.Add("P_DEFAULT_LANGUAGE"   ,  MySql.Data.MySqlClient.MySqlDbType.Int32);
            _DEFAULT_LANGUAGE.Direction = System.Data.ParameterDirection.Input;
            _DEFAULT_LANGUAGE.Value = DEFAULT_LANGUAGE;

            _DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _DESCRIPTION.Direction = System.Data.ParameterDirection.Input;
            _DESCRIPTION.Value =  (string.IsNullOrEmpty(DESCRIPTION)? System.DBNull.Value:(object)DESCRIPTION );

            _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID"   ,  MySql.Data.MySqlClient.MySqlDbType.Int32);
            _CRG_BRN_ID.Direction = System.Data.ParameterDirection.Input;
            _CRG_BRN_ID.Value = CRG_BRN_ID;
            
            _SYNC_SOURCE = _cmdCommand.Parameters.Add("P_SYNC_SOURCE"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _SYNC_SOURCE.Direction = System.Data.ParameterDirection.Input;
            // Records from this path are tagged "AD", which sets them apart from the "DB" rows
            // written by Insert, CreateNewUser and Update.
            _SYNC_SOURCE.Value =  "AD";

            _MOBILE = _cmdCommand.Parameters.Add("P_MOBILE"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _MOBILE.Direction = System.Data.ParameterDirection.Input;
            _MOBILE.Value =  (MOBILE == null? System.DBNull.Value:(object)MOBILE);
	  
            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
            _cmdCommand.ExecuteNonQuery();
            
            // P_USERNAME is bound as an input, so the value read back is the user name bound
            // above, converted with ToString.
            string Username1 = _cmdCommand.Parameters["P_USERNAME"].Value.ToString();
            _conConnection.Close();
            // The message is read after Close; the caller must check strMsg itself.
            strMsg = JalvoTro.DAL.UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERR_MSG"].Value);
            return Username1;
        }
        #endregion
        #region AD
        /// <summary>
        /// Makes sure a directory account exists for the user. A missing account is created active
        /// with the given password and email, with SHORT_NAME as first name and USERNAME as both
        /// user name and principal name. An existing account is re-enabled. Failures leave a marker
        /// in strMSG, which Insert and CreateNewUser check before the database insert.
        /// </summary>
        private static void InsertUserToAD(string USERNAME, string SHORT_NAME, string PASSWORD, string EMAIL, int CRG_BRN_ID, ref string strMSG)
        {
            try
            {
                // Fields with no source value are set to "", and Groups to an empty list, so the
                // new account starts without group memberships.
                if (!JalvoTro.DAL.ActiveDirectory.ADManager.UserExists(USERNAME))
                {
                    JalvoTro.DAL.ActiveDirectory.ADManager.CreateADUser(
                    new JalvoTro.DAL.ActiveDirectory.ADUser
                    {
                        Department = "",
                        DistinguishedName = "",
                        Email = EMAIL,
                        Fax = "",
                        FirstName = SHORT_NAME,
                        Groups = new System.Collections.ArrayList(),
                        HomePhone = "",
                        IsAccountActive = true,
                        LastName = "",
                        MailingAddress = "",
                        MiddleInitial = "",
                        Mobile = "",
                        OfficePhone = "",
                        Password = PASSWORD,
                        PostalAddress = "",
                        ResidentialAddress = "",
                        Title = "",
                        Url = "",
                        UserName = USERNAME,
                        UserPrincipalName = USERNAME
                    });
                }
                else
                {
                    // For an existing account, a failure inside EnableUserFromAD is caught there
                    // and yields "ErrEnableUserFromAD" rather than this method's marker.
                    EnableUserFromAD(USERNAME, ref strMSG);
                }
            }
            catch (Exception)
            {
                // Any other directory failure, including one from the existence check, ends here
                // with a fixed marker; the exception's details are not kept.
                strMSG = "ErrInsertUserToAD";
            }
        }
        /// <summary>
        /// Disables the directory account only if it exists, so a missing account is not an error.
        /// Any exception becomes the marker "ErrDisableUserFromAD" in strMSG, which Delete then
        /// throws.
        /// </summary>
        private static void DisableUserFromAD(string USERNAME, ref string strMSG)
        {
            try
            {
                if (JalvoTro.DAL.ActiveDirectory.ADManager.UserExists(USERNAME))
                    JalvoTro.DAL.ActiveDirectory.ADManager.DisableUserAccount(USERNAME);
            }
            catch (Exception)
            {
                strMSG = "ErrDisableUserFromAD";
            }
        }
        #endregion
        #region UpdateAD

        /// <summary>
        /// Updates a smaller set of user fields (names, status, status date, email, mobile,
        /// modifier and modification date) through its own procedure. Only the message text "null"
        /// counts as success. Any other text is thrown, caught below, logged and rethrown with
        /// WriteErrorLog's text and no inner exception.
        /// </summary>
        public string UpdateAD( string USERNAME , string NAME , string NAME2 , string SHORT_NAME , int STATUS , DateTime STATUS_DATE , string EMAIL , string MOBILE , string MODIFY_BY, DateTime MODIFICATION_DATE )
        {
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
                
            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            try
            {
                using(_conConnection)
                {
                    using(_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_UPDATE_USERS_ACTIVE_DIR";
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG",  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        // The message output allows up to 4000 characters, unlike the 200 used by
                        // Delete and InsertAD.
                        _ERR_MSG.Size = 4000;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _USERNAME.Direction = System.Data.ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;
        
                        _NAME = _cmdCommand.Parameters.Add("P_NAME"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _NAME.Direction = System.Data.ParameterDirection.Input;
                        _NAME.Value = NAME;
        
                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _NAME2.Direction = System.Data.ParameterDirection.Input;
                        _NAME2.Value = (NAME2 == null? System.DBNull.Value:(object)NAME2);
                
                        _SHORT_NAME = _cmdCommand.Parameters.Add("P_SHORT_NAME"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _SHORT_NAME.Direction = System.Data.ParameterDirection.Input;
                        _SHORT_NAME.Value = (SHORT_NAME == null? System.DBNull.Value:(object)SHORT_NAME);
                
                        _STATUS = _cmdCommand.Parameters.Add("P_STATUS"   ,  MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _STATUS.Direction = System.Data.ParameterDirection.Input;
                        _STATUS.Value = STATUS;
        
                        _STATUS_DATE = _cmdCommand.Parameters.Add("P_STATUS_DATE"   ,  MySql.Data.MySqlClient.MySqlDbType.Date);
                        _STATUS_DATE.Direction = System.Data.ParameterDirection.Input;
                        _STATUS_DATE.Value = STATUS_DATE;

                        _EMAIL = _cmdCommand.Parameters.Add("P_EMAIL"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _EMAIL.Direction = System.Data.ParameterDirection.Input;
                        _EMAIL.Value = (EMAIL == null? System.DBNull.Value:(object)EMAIL );
                        
                        _MOBILE = _cmdCommand.Parameters.Add("P_MOBILE"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _MOBILE.Direction = System.Data.ParameterDirection.Input;
                        _MOBILE.Value = (MOBILE == null? System.DBNull.Value:(object)MOBILE );
                        
                        _MODIFY_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY"   ,  MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _MODIFY_BY.Direction = System.Data.ParameterDirection.Input;
                        _MODIFY_BY.Value = (MODIFY_BY == null? System.DBNull.Value:(object)MODIFY_BY );
                        
                        _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE"   ,  MySql.Data.MySqlClient.MySqlDbType.Date);
                        _MODIFICATION_DATE.Direction = System.Data.ParameterDirection.Input;
                        _MODIFICATION_DATE.Value = MODIFICATION_DATE;
                        
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        string strMsg = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
        
                        // The null test is always true for a ToString result, so everything except
                        // the exact text "null", including "", goes to the throw.
                        if (strMsg != null && strMsg != "null")
                        {
                            throw new Exception(strMsg.ToString());
                        }
        
        
                        _conConnection.Close();
                        return strMsg;
                    }
                }
            }
            catch (Exception Exp)
            {
                _conConnection.Close();
                
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(Exp));
            }
        }

        /// <summary>
        /// Re-enables the directory account if it exists, otherwise does nothing. Any exception
        /// becomes the marker "ErrEnableUserFromAD". Because InsertUserToAD calls it only for an
        /// account it has already found, the existence check runs a second time against the
        /// directory.
        /// </summary>
        private static void EnableUserFromAD(string USERNAME, ref string strMSG)
        {
            try
            {
                if (JalvoTro.DAL.ActiveDirectory.ADManager.UserExists(USERNAME))
                    JalvoTro.DAL.ActiveDirectory.ADManager.EnableUserAccount(USERNAME);
            }
            catch (Exception)
            {
                strMSG = "ErrEnableUserFromAD";
            }
        }
        #endregion 

        #region HasReportAccess

        /// <summary>
        /// Asks the access procedure whether the user may use a report code within a company. The
        /// integer output means true when it is positive: 1 or 3 give true and 0 gives false. A
        /// DBNull output turns into "", which makes Convert.ToInt32 throw, so the procedure must
        /// always set P_HAS_ACCESS.
        /// </summary>
        public bool HasReportAccess(string USERNAME, string ReportCode, int CompanyID)
        {
            
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();

            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_HAS_REPORT_ACCESS";

            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _USERNAME.Direction = System.Data.ParameterDirection.Input;
            _USERNAME.Value = USERNAME;

            _REPORT_CODE = _cmdCommand.Parameters.Add("P_REPORT_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _REPORT_CODE.Direction = System.Data.ParameterDirection.Input;
            _REPORT_CODE.Value = ReportCode;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
            _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
            _CRG_COM_ID.Value = CompanyID;

            _HAS_ACCESS = _cmdCommand.Parameters.Add("P_HAS_ACCESS", MySql.Data.MySqlClient.MySqlDbType.Int32);
            _HAS_ACCESS.Direction = System.Data.ParameterDirection.Output;
            _HAS_ACCESS.Size = 200;
            // 0 is only the starting value; after execution the output holds the procedure's
            // value, which the return line reads.
            _HAS_ACCESS.Value = 0;

            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();
            return System.Convert.ToInt32(_cmdCommand.Parameters["P_HAS_ACCESS"].Value.ToString()) > 0;
        }

        #endregion

        #region UserExist

        /// <summary>
        /// Returns true when the count output is above zero, for example 1 gives true and 0 gives
        /// false. int.Parse needs a digit string, so a DBNull count, which becomes "" after
        /// ToString, raises a FormatException.
        /// </summary>
        public bool UserExist(string Username)
        {

            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
            
            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_EXIST";

            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _USERNAME.Direction = System.Data.ParameterDirection.Input;
            _USERNAME.Value = Username;

            MySql.Data.MySqlClient.MySqlParameter _COUNT = _cmdCommand.Parameters.Add("P_COUNT", MySql.Data.MySqlClient.MySqlDbType.Int32);
            _COUNT.Direction = System.Data.ParameterDirection.Output;
            _COUNT.Value = null;

            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();
            if(int.Parse(_cmdCommand.Parameters["P_COUNT"].Value.ToString()) > 0)
                return true;
            else
                return false;
        }

        #endregion

        #region EmailExist
        /// <summary>
        /// descriptio: check if the email belong to another user.
        /// </summary>
        /// <param name="strEmail">Email Address to ceck if exists</param>
        public bool EmailExist(string strEmail, ref bool EmailExsist)
        {
            // The procedure returns the owning user name through the P_USERNAME output. Any
            // non-DBNull value means the email is already taken. The result is written to the ref
            // argument and also returned.
            try
            {
                _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
                _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_EMAIL_EXIST";

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _USERNAME.Direction = System.Data.ParameterDirection.Output;
                // As an output, P_USERNAME needs a Size so the provider can return up to 200
                // characters; the value is never set on the way in.
                _USERNAME.Size = 200;

                _EMAIL = _cmdCommand.Parameters.Add("P_EMAIL", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _EMAIL.Direction = System.Data.ParameterDirection.Input;
                _EMAIL.Value = strEmail;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                // users found
                if (_cmdCommand.Parameters["P_USERNAME"].Value != DBNull.Value)
                    EmailExsist = true;
                else
                    EmailExsist = false;

                return EmailExsist;

            }
            catch (Exception Ex)
            {
                // throw Ex rethrows the same exception object but restarts its stack trace at this
                // line; the finally block below still closes the connection.
                throw Ex;
            }
            finally
            {
                _conConnection.Close();
            }
        }
        #endregion

        #region CUSTOME_CSR_USERS_UPDATE

        /// <summary>
        /// Updates a user's expiry date, status and type through the custom update procedure. The
        /// method returns the message from GetOutputParameter without throwing, so the caller must
        /// inspect the text.
        /// </summary>
        public string CUSTOME_CSR_USERS_UPDATE(string USERNAME, DateTime ExpiryDate, int Status, int Type, string P_ERR_MSG)
        {
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CUSTOME_CSR_USERS_UPDATE";

            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
            _ERR_MSG.Size = 200;
            _ERR_MSG.Value = null;

            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _USERNAME.Direction = System.Data.ParameterDirection.Input;
            _USERNAME.Value = USERNAME;

            _EXPIRY_DATE = _cmdCommand.Parameters.Add("P_EXPIRY_DATE", MySql.Data.MySqlClient.MySqlDbType.Date);
            _EXPIRY_DATE.Direction = System.Data.ParameterDirection.Input;
            _EXPIRY_DATE.Value = ExpiryDate;


            _STATUS = _cmdCommand.Parameters.Add("P_STATUS", MySql.Data.MySqlClient.MySqlDbType.Int32);
            _STATUS.Direction = System.Data.ParameterDirection.Input;
            _STATUS.Value = Status;


            MySql.Data.MySqlClient.MySqlParameter _TYPE;
            _TYPE = _cmdCommand.Parameters.Add("P_TYPE", MySql.Data.MySqlClient.MySqlDbType.Int32);
            _TYPE.Direction = System.Data.ParameterDirection.Input;
            _TYPE.Value = Type;
            

            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();

            // The connection is already closed here; the output value is still read from the
            // command's parameter.
            return JalvoTro.DAL.UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERR_MSG"].Value);
        }

        #endregion

        #region UpdateUserFailedLoginAttempts

        /// <summary>
        /// Sends the caller's NewFailedLoginAttempts value as given, with LogedinUser bound as
        /// P_CREATED_BY. The procedure has no message output, so only driver exceptions can fail
        /// the call. They are logged and rethrown with the inner exception attached.
        /// </summary>
        public void UpdateUserFailedLoginAttempts(string Username, int NewFailedLoginAttempts, string LogedinUser)
        {
            try
            {
                _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
                
                _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_UPDATE_ATTEMPTS";

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _USERNAME.Direction = System.Data.ParameterDirection.Input;
                _USERNAME.Value = Username;

                _FAILED_LOGIN_ATTEMPTS = _cmdCommand.Parameters.Add("P_FAILED_LOGIN_ATTEMPTS", MySql.Data.MySqlClient.MySqlDbType.Int32);
                _FAILED_LOGIN_ATTEMPTS.Direction = System.Data.ParameterDirection.Input;
                _FAILED_LOGIN_ATTEMPTS.Value = NewFailedLoginAttempts;

                _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _CREATED_BY.Direction = System.Data.ParameterDirection.Input;
                _CREATED_BY.Value = LogedinUser;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.ExecuteNonQuery();
                _conConnection.Close();
            }
            catch (Exception Exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();


                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(Exp), Exp.InnerException);
            }
        }

        #endregion

        #region UpdateUserStatus

        /// <summary>
        /// Sets a user's status and status date and binds LogedinUser as P_CREATED_BY. Only the
        /// message text "null" counts as success. Any other text is thrown inside the try, logged,
        /// and rethrown with WriteErrorLog's text and no inner exception.
        /// </summary>
        public void UpdateUserStatus(string Username, int NewStatus, DateTime NewStatusDate, string LogedinUser)
        {
            string strMsg = null;

            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();

            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_UPDATE_STATUS";

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _ERR_CODE.Direction = System.Data.ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _USERNAME.Direction = System.Data.ParameterDirection.Input;
                        _USERNAME.Value = Username;

                        _STATUS = _cmdCommand.Parameters.Add("P_STATUS", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _STATUS.Direction = System.Data.ParameterDirection.Input;
                        _STATUS.Value = NewStatus;

                        _STATUS_DATE = _cmdCommand.Parameters.Add("P_STATUS_DATE", MySql.Data.MySqlClient.MySqlDbType.Date);
                        _STATUS_DATE.Direction = System.Data.ParameterDirection.Input;
                        _STATUS_DATE.Value = NewStatusDate;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _CREATED_BY.Direction = System.Data.ParameterDirection.Input;
                        _CREATED_BY.Value = LogedinUser;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        strMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (strMsg != null && strMsg != "null")
                        {
                            throw new Exception(strMsg.ToString());
                        }

                    }
                }
            }
            catch (Exception Exp)
            {
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(Exp));
            }
        }

        #endregion

        #region UpdateExpiryDate

        /// <summary>
        /// Sets a new expiry date for the user. There is no try block, so driver exceptions
        /// propagate unlogged. A message other than "null", including "", closes the connection and
        /// throws a plain Exception carrying that text.
        /// </summary>
        public void UpdateExpiryDate(string Username, DateTime NewExpiryDate, string LogedinUser)
        {
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
            
            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_UPDATE_EXPIRY_DATE";

            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _USERNAME.Direction = System.Data.ParameterDirection.Input;
            _USERNAME.Value = Username;

            _EXPIRY_DATE = _cmdCommand.Parameters.Add("P_EXPIRY_DATE", MySql.Data.MySqlClient.MySqlDbType.Date);
            _EXPIRY_DATE.Direction = System.Data.ParameterDirection.Input;
            _EXPIRY_DATE.Value = NewExpiryDate;

            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _ERR_CODE.Direction = System.Data.ParameterDirection.Output;
            _ERR_CODE.Value = null;

            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
            _ERR_MSG.Value = null;

            _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _CREATED_BY.Direction = System.Data.ParameterDirection.Input;
            _CREATED_BY.Value = LogedinUser;

            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
            _cmdCommand.ExecuteNonQuery();
            string strMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

            if (strMsg != null && strMsg != "null")
            {
                _conConnection.Close();
                throw new Exception(strMsg.ToString());
            }
            else
            {
                _conConnection.Close();
            }
        }

        #endregion

        /// <summary>
        /// Returns true only when the output text is exactly "1": 1 gives true, while 0, 2 or
        /// DBNull (which becomes "") give false. Unlike HasReportAccess, a missing value does not
        /// throw here.
        /// </summary>
        public bool CanChangeLabel(string P_USERNAME, int COM_ID)
        {
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_USER_CAN_CHANGE_LABLE";

            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _USERNAME.Direction = System.Data.ParameterDirection.Input;
            _USERNAME.Value = P_USERNAME;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
            _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
            _CRG_COM_ID.Value = COM_ID;

            _P_CAN_CHANGE_LABEL = _cmdCommand.Parameters.Add("P_CAN_CHANGE_LABEL", MySql.Data.MySqlClient.MySqlDbType.Int32);
            _P_CAN_CHANGE_LABEL.Direction = System.Data.ParameterDirection.Output;
            _P_CAN_CHANGE_LABEL.Value = null;

            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();

            return Convert.ToBoolean(_cmdCommand.Parameters["P_CAN_CHANGE_LABEL"].Value.ToString().Equals("1"));
        }
        /// <summary>
        /// Reads the first row of the result and compares its IS_USER_ADMIN column with 1. The
        /// result set needs at least one row: Read's return value is not checked, so with no row
        /// the column access throws.
        /// </summary>
        public bool IsUserCompanyAdmin(string P_USERNAME)
        {
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_IS_USER_COMPANY_ADMIN";

            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _USERNAME.Direction = System.Data.ParameterDirection.Input;
            _USERNAME.Value = P_USERNAME; 

            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
            _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
            _dtrDataReader.Read();

            // Convert.ToInt16 takes the column's numeric value, so 1 gives true and 0 or 2 give
            // false. A DBNull column cannot be converted and throws an InvalidCastException.
            short IS_USER_ADMIN = Convert.ToInt16(_dtrDataReader["IS_USER_ADMIN"]);
            _conConnection.Close();

            return IS_USER_ADMIN == 1;
        }
        #region ChangePassword

        /// <summary>
        /// Changes the password and expiry date and records the modifier and the modification date.
        /// On success, meaning a message text of "null", the method returns "null". Any other
        /// message comes back cut at its hyphens, as traced at the return below.
        /// </summary>
        public string ChangePassword(string Username, DateTime ExpiryDate, string Password, int CRG_COM_ID, DateTime MODIFICATION_DATE, string ModifyBy)
        {
            string strMsg = null;

            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();

            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CHANGE_PASSWORD";

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _ERR_CODE.Direction = System.Data.ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _USERNAME.Direction = System.Data.ParameterDirection.Input;
                        _USERNAME.Value = Username;

                        _PASSWORD = _cmdCommand.Parameters.Add("P_PASSWORD", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _PASSWORD.Direction = System.Data.ParameterDirection.Input;
                        _PASSWORD.Value = Password;

                        _EXPIRY_DATE = _cmdCommand.Parameters.Add("P_EXPIRY_DATE", MySql.Data.MySqlClient.MySqlDbType.Date);
                        _EXPIRY_DATE.Direction = System.Data.ParameterDirection.Input;
                        _EXPIRY_DATE.Value = ExpiryDate;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", MySql.Data.MySqlClient.MySqlDbType.Date);
                        _MODIFICATION_DATE.Direction = System.Data.ParameterDirection.Input;
                        _MODIFICATION_DATE.Value = MODIFICATION_DATE;

                        _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _MODIFIED_BY.Direction = System.Data.ParameterDirection.Input;
                        _MODIFIED_BY.Value = ModifyBy;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        strMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (strMsg != null && strMsg != "null")
                        {
                            // Split('-') keeps only the second piece: "E12-Password reused" gives
                            // "Password reused" and "A-B-C" gives "B". A message without a hyphen,
                            // "" included, has no index 1, so the resulting exception is logged
                            // and rethrown by the catch.
                            return strMsg.Split('-')[1];
                        }
                        else
                        {
                            return strMsg = "null";
                        }

                    }
                }
            }
            catch (Exception Exp)
            {
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(Exp));
            }
        }

        #endregion

        #region ResetFailedLoginAttempts

        /// <summary>
        /// Calls the reset procedure with only the user name. There is no message output, so only
        /// driver exceptions can fail the call; they are logged and rethrown without an inner
        /// exception.
        /// </summary>
        public void ResetFailedLoginAttempts(string Username)
        {
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();

            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_RESET_FAILED_LOGIN_ATTEMPTS";

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _USERNAME.Direction = System.Data.ParameterDirection.Input;
                        _USERNAME.Value = Username;


                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();

                    }
                }

            }
            catch (Exception Exp)
            {
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(Exp));
            }
        }

        #endregion

        /// <summary>
        /// Runs the system-tour reset procedure for one user. Only the message text "null" counts
        /// as success; any other text is thrown, logged, and rethrown with WriteErrorLog's text.
        /// </summary>
        public void ResetDoSystemTour(string Username)
        {
            string strMsg = null;

            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();

            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_RESET_DO_SYSTEM_TOUR";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _ERR_CODE.Direction = System.Data.ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _USERNAME.Direction = System.Data.ParameterDirection.Input;
                        _USERNAME.Value = Username;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        strMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (strMsg != null && strMsg != "null")
                        {
                            throw new Exception(strMsg.ToString());
                        }

                        _conConnection.Close();
                    }
                }
            }
            catch (Exception Exp)
            {
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(Exp));
            }
        }

        #region GetLoginUserInfo

        /// <summary>
        /// Fetches the last successful and last failed login times as text. Each DateTime output
        /// goes through ToString, so the format follows the current culture, and a missing time
        /// (DBNull) becomes "". Callers that need a DateTime must parse the strings back with the
        /// same culture.
        /// </summary>
        public void GetLoginUserInfo(string USERNAME, ref string _LAST_LOGIN_SUCC, ref string _LAST_LOGIN_FAIL)
        {
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();

            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_GET_LAST_SUCCESS_FAIL_LOGIN";

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _USERNAME.Direction = System.Data.ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;

                        _LAST_LOGIN_SUCCESSFUL = _cmdCommand.Parameters.Add("P_LAST_SUCCESSFUL", MySql.Data.MySqlClient.MySqlDbType.DateTime);
                        _LAST_LOGIN_SUCCESSFUL.Direction = System.Data.ParameterDirection.Output;

                        _LAST_LOGIN_FAILED = _cmdCommand.Parameters.Add("P_LAST_FAILED", MySql.Data.MySqlClient.MySqlDbType.DateTime);
                        _LAST_LOGIN_FAILED.Direction = System.Data.ParameterDirection.Output;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        _LAST_LOGIN_SUCC = _cmdCommand.Parameters["P_LAST_SUCCESSFUL"].Value.ToString();
                        _LAST_LOGIN_FAIL = _cmdCommand.Parameters["P_LAST_FAILED"].Value.ToString();
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception Exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
        
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(Exp), Exp.InnerException);
            }
        }

        #endregion

        #region Load

        /// <summary>
        /// Loads one user's full profile by user name and copies the first row into the ref
        /// arguments. If no row comes back, every argument keeps the caller's value; the reader and
        /// connection are closed in both cases. Missing columns fall back differently: text to "",
        /// CHANNEL to -1, and several nullable ints to 0 instead of null.
        /// </summary>
        public void Load( ref string USERNAME , ref string NAME , ref string NAME2 , ref string SHORT_NAME , ref DateTime EFFECTIVE_DATE , ref DateTime EXPIRY_DATE , ref int STATUS , ref DateTime STATUS_DATE , ref string IP_ADDRESS, ref string PASSWORD , ref string PATH , ref string DEFAULT_IP_ADDRESS , ref int CRG_COM_ID , ref string EMAIL , ref int FAILED_LOGIN_ATTEMPTS , ref DateTime? BIRTH_DATE , ref string PICTURE , ref int UI_THEME , ref int DEFAULT_LANGUAGE , ref string DESCRIPTION , ref int CRG_BRN_ID , ref string MOBILE,  ref int? MAX_NO_OF_SESSION , ref int? USER_TYPE , ref int IS_DEFAULT_LANDING , ref string FORGOT_EMAIL_BODY , ref string FORGOT_EMAIL_SENDER , ref string FORGOT_EMAIL_SUBJECT , ref int Prof_ID , ref int? RESET_LOCKOUT , ref int? CHANNEL , ref int CSR_PROF_ID , ref DateTime? LOCKED_UNTIL , ref int IS_EXTERNAL_USER , ref int? CREDIT_USER_LIMIT , ref int? DEBIT_USER_LIMIT , ref int GROUP_TYPE , ref int? IS_ADMIN_CLOUD , ref int? IS_CLOUD_USER , ref int IS_PORTAL , ref int DO_SYSTEM_TOUR, ref int? DEFAULT_PAGE_SMU_ID, ref int? DEFAULT_PAGE_APP_ID)
        {
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
                
            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_Load";
            
            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME",  MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _USERNAME.Direction = System.Data.ParameterDirection.Input;
            _USERNAME.Value = USERNAME;

            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
            _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
            
            // HasRows is checked before Read, so a user name that matches nothing leaves the
            // arguments unchanged instead of throwing.
            if (_dtrDataReader.HasRows)
            {
                _dtrDataReader.Read();
                USERNAME = Convert.ToString(_dtrDataReader["USERNAME"]);
                NAME = Convert.ToString(_dtrDataReader["NAME"]);
                // The (string) casts are guarded by explicit DBNull checks, while the
                // Convert.ToString reads above turn DBNull into "" on their own.
                NAME2 = (_dtrDataReader["NAME2"] != System.DBNull.Value ? (string)_dtrDataReader["NAME2"] : "");
                SHORT_NAME = (_dtrDataReader["SHORT_NAME"] != System.DBNull.Value ? (string)_dtrDataReader["SHORT_NAME"] : "");
                EFFECTIVE_DATE = Convert.ToDateTime(_dtrDataReader["EFFECTIVE_DATE"]);
                EXPIRY_DATE = Convert.ToDateTime(_dtrDataReader["EXPIRY_DATE"]);
                STATUS = Convert.ToInt32(_dtrDataReader["STATUS"]);
                STATUS_DATE = Convert.ToDateTime(_dtrDataReader["STATUS_DATE"]);
                IP_ADDRESS = Convert.ToString(_dtrDataReader["IP_ADDRESS"]);
                PASSWORD = Convert.ToString(_dtrDataReader["PASSWORD"]);
                PATH = (_dtrDataReader["PATH"] != System.DBNull.Value ? (string)_dtrDataReader["PATH"] : "");
                DEFAULT_IP_ADDRESS = (_dtrDataReader["DEFAULT_IP_ADDRESS"] != System.DBNull.Value ? (string)_dtrDataReader["DEFAULT_IP_ADDRESS"] : "");
                CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                EMAIL = (_dtrDataReader["EMAIL"] != System.DBNull.Value ? (string)_dtrDataReader["EMAIL"] : "");
                FAILED_LOGIN_ATTEMPTS = Convert.ToInt32(_dtrDataReader["FAILED_LOGIN_ATTEMPTS"]);
                BIRTH_DATE = (_dtrDataReader["BIRTH_DATE"] != System.DBNull.Value ? (DateTime?)Convert.ToDateTime(_dtrDataReader["BIRTH_DATE"]) : null);
                PICTURE = (_dtrDataReader["PICTURE"] != System.DBNull.Value ? (string)_dtrDataReader["PICTURE"] : "");
                UI_THEME = Convert.ToInt32(_dtrDataReader["UI_THEME"]);
                DEFAULT_LANGUAGE = Convert.ToInt32(_dtrDataReader["DEFAULT_LANGUAGE"]);
                DESCRIPTION = (_dtrDataReader["DESCRIPTION"] != System.DBNull.Value ? (string)_dtrDataReader["DESCRIPTION"] : "");
                CRG_BRN_ID = Convert.ToInt32(_dtrDataReader["CRG_BRN_ID"]);
                MOBILE = (_dtrDataReader["MOBILE"] != System.DBNull.Value ? (string)_dtrDataReader["MOBILE"] : "");
                // CHANNEL is read through ToString and int.Parse, and a missing channel becomes
                // -1, not null: DBNull gives -1 and 2 gives 2.
                CHANNEL = (_dtrDataReader["CHANNEL"] != System.DBNull.Value ? int.Parse(_dtrDataReader["CHANNEL"].ToString()) : -1);
                // MAX_NO_OF_SESSION and USER_TYPE keep null for missing values, unlike CHANNEL
                // above.
                MAX_NO_OF_SESSION = (_dtrDataReader["MAX_NO_OF_SESSION"] != System.DBNull.Value ? (int?)Convert.ToInt32(_dtrDataReader["MAX_NO_OF_SESSION"]) : null);
                USER_TYPE = (_dtrDataReader["USER_TYPE"] != System.DBNull.Value ? (int?)Convert.ToInt32(_dtrDataReader["USER_TYPE"]) : null);
                IS_DEFAULT_LANDING = Convert.ToInt32(_dtrDataReader["IS_DEFAULT_LANDING"]);
                // FORGOT_EMAIL_BODY and CSR_PROF_ID are never assigned, so they keep the caller's
                // values.
                FORGOT_EMAIL_SENDER = Convert.ToString(_dtrDataReader["FORGOT_EMAIL_SENDER"]);
                FORGOT_EMAIL_SUBJECT = Convert.ToString(_dtrDataReader["FORGOT_EMAIL_SUBJECT"]);
                Prof_ID = Convert.ToInt32(_dtrDataReader["PROFILE_ID"]);
                RESET_LOCKOUT = (_dtrDataReader["RESET_LOCKOUT"] != System.DBNull.Value ? (int?)Convert.ToInt32(_dtrDataReader["RESET_LOCKOUT"]) : null);
                LOCKED_UNTIL = (_dtrDataReader["LOCKED_UNTIL"] != System.DBNull.Value ? (DateTime?)Convert.ToDateTime(_dtrDataReader["LOCKED_UNTIL"]) : null);
                IS_EXTERNAL_USER = Convert.ToInt32(_dtrDataReader["IS_EXTERNAL_USER"]);
                CREDIT_USER_LIMIT = (_dtrDataReader["CREDIT_USER_LIMIT"] != System.DBNull.Value ? (int?)Convert.ToInt32(_dtrDataReader["CREDIT_USER_LIMIT"]) : null);
                DEBIT_USER_LIMIT = (_dtrDataReader["DEBIT_USER_LIMIT"] != System.DBNull.Value ? (int?)Convert.ToInt32(_dtrDataReader["DEBIT_USER_LIMIT"]) : null);
                // GROUP_TYPE and IS_PORTAL fall back to 0 when missing, while the IS_CLOUD_ADMIN
                // column fills the IS_ADMIN_CLOUD argument and keeps null.
                GROUP_TYPE = (_dtrDataReader["GROUP_TYPE"] != System.DBNull.Value ? Convert.ToInt32(_dtrDataReader["GROUP_TYPE"]) : 0);
                IS_ADMIN_CLOUD = (_dtrDataReader["IS_CLOUD_ADMIN"] != System.DBNull.Value ? (int?)Convert.ToInt32(_dtrDataReader["IS_CLOUD_ADMIN"]) : null);
                IS_CLOUD_USER = (_dtrDataReader["IS_CLOUD_USER"] != System.DBNull.Value ? (int?)Convert.ToInt32(_dtrDataReader["IS_CLOUD_USER"]) : null);
                IS_PORTAL = (_dtrDataReader["IS_PORTAL"] != System.DBNull.Value ? Convert.ToInt32(_dtrDataReader["IS_PORTAL"]) : 0);
                // Although both default page ids are nullable, a missing value is stored as 0, not
                // null.
                DEFAULT_PAGE_SMU_ID = (_dtrDataReader["DEFAULT_PAGE_SMU_ID"] != System.DBNull.Value ? Convert.ToInt32(_dtrDataReader["DEFAULT_PAGE_SMU_ID"]) : 0);
                DEFAULT_PAGE_APP_ID = (_dtrDataReader["DEFAULT_PAGE_APP_ID"] != System.DBNull.Value ? Convert.ToInt32(_dtrDataReader["DEFAULT_PAGE_APP_ID"]) : 0);
                DO_SYSTEM_TOUR = (_dtrDataReader["DO_SYSTEM_TOUR"] != System.DBNull.Value ? Convert.ToInt32(_dtrDataReader["DO_SYSTEM_TOUR"]) : 0);
            }
                   // Closing the reader also closes the connection because of CloseConnection; the
                   // calls that follow release both explicitly.
                   _dtrDataReader.Close();
                   _dtrDataReader.Dispose();
                   _conConnection.Close();
                   _conConnection.Dispose();
        }

        /// <summary>
        /// Uses the same row mapping as Load, but the procedure also filters by company. If no row
        /// matches the user and company pair, every argument keeps its incoming value, and
        /// FORGOT_EMAIL_BODY and CSR_PROF_ID keep theirs on a match too.
        /// </summary>
        public void LoadByCompany(ref string USERNAME, ref string NAME, ref string NAME2, ref string SHORT_NAME, ref DateTime EFFECTIVE_DATE, ref DateTime EXPIRY_DATE, ref int STATUS, ref DateTime STATUS_DATE, ref string IP_ADDRESS, ref string PASSWORD, ref string PATH, ref string DEFAULT_IP_ADDRESS, ref int CRG_COM_ID, ref string EMAIL, ref int FAILED_LOGIN_ATTEMPTS, ref DateTime? BIRTH_DATE, ref string PICTURE, ref int UI_THEME, ref int DEFAULT_LANGUAGE, ref string DESCRIPTION, ref int CRG_BRN_ID, ref string MOBILE, ref int? MAX_NO_OF_SESSION, ref int? USER_TYPE, ref int IS_DEFAULT_LANDING, ref string FORGOT_EMAIL_BODY, ref string FORGOT_EMAIL_SENDER, ref string FORGOT_EMAIL_SUBJECT, ref int Prof_ID, ref int? RESET_LOCKOUT, ref int? CHANNEL, ref int CSR_PROF_ID, ref DateTime? LOCKED_UNTIL, ref int IS_EXTERNAL_USER, ref int? CREDIT_USER_LIMIT, ref int? DEBIT_USER_LIMIT, ref int GROUP_TYPE, ref int? IS_ADMIN_CLOUD, ref int? IS_CLOUD_USER, ref int IS_PORTAL, ref int DO_SYSTEM_TOUR, ref int? DEFAULT_PAGE_SMU_ID, ref int? DEFAULT_PAGE_APP_ID)
        {
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();

            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_LOAD_OVER";
            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _ERR_CODE.Direction = System.Data.ParameterDirection.Output;
            _ERR_CODE.Value = null;
            _ERR_CODE.Size = 4000;
            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
            _ERR_MSG.Value = null;
            _ERR_MSG.Size = 4000;
            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
            _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
            // The incoming CRG_COM_ID selects the company; on a match it is overwritten with the
            // row's own company id.
            _CRG_COM_ID.Value = CRG_COM_ID;

            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
            _USERNAME.Direction = System.Data.ParameterDirection.Input;
            _USERNAME.Value = USERNAME;

            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
            _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

            if (_dtrDataReader.HasRows)
            {
                _dtrDataReader.Read();
                USERNAME = Convert.ToString(_dtrDataReader["USERNAME"]);
                NAME = Convert.ToString(_dtrDataReader["NAME"]);
                NAME2 = (_dtrDataReader["NAME2"] != System.DBNull.Value ? (string)_dtrDataReader["NAME2"] : "");
                SHORT_NAME = (_dtrDataReader["SHORT_NAME"] != System.DBNull.Value ? (string)_dtrDataReader["SHORT_NAME"] : "");
                EFFECTIVE_DATE = Convert.ToDateTime(_dtrDataReader["EFFECTIVE_DATE"]);
                EXPIRY_DATE = Convert.ToDateTime(_dtrDataReader["EXPIRY_DATE"]);
                STATUS = Convert.ToInt32(_dtrDataReader["STATUS"]);
                STATUS_DATE = Convert.ToDateTime(_dtrDataReader["STATUS_DATE"]);
                IP_ADDRESS = Convert.ToString(_dtrDataReader["IP_ADDRESS"]);
                PASSWORD = Convert.ToString(_dtrDataReader["PASSWORD"]);
                PATH = (_dtrDataReader["PATH"] != System.DBNull.Value ? (string)_dtrDataReader["PATH"] : "");
                DEFAULT_IP_ADDRESS = (_dtrDataReader["DEFAULT_IP_ADDRESS"] != System.DBNull.Value ? (string)_dtrDataReader["DEFAULT_IP_ADDRESS"] : "");
                CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                EMAIL = (_dtrDataReader["EMAIL"] != System.DBNull.Value ? (string)_dtrDataReader["EMAIL"] : "");
                FAILED_LOGIN_ATTEMPTS = Convert.ToInt32(_dtrDataReader["FAILED_LOGIN_ATTEMPTS"]);
                BIRTH_DATE = (_dtrDataReader["BIRTH_DATE"] != System.DBNull.Value ? (DateTime?)Convert.ToDateTime(_dtrDataReader["BIRTH_DATE"]) : null);
                PICTURE = (_dtrDataReader["PICTURE"] != System.DBNull.Value ? (string)_dtrDataReader["PICTURE"] : "");
                UI_THEME = Convert.ToInt32(_dtrDataReader["UI_THEME"]);
                DEFAULT_LANGUAGE = Convert.ToInt32(_dtrDataReader["DEFAULT_LANGUAGE"]);
                DESCRIPTION = (_dtrDataReader["DESCRIPTION"] != System.DBNull.Value ? (string)_dtrDataReader["DESCRIPTION"] : "");
                CRG_BRN_ID = Convert.ToInt32(_dtrDataReader["CRG_BRN_ID"]);
                MOBILE = (_dtrDataReader["MOBILE"] != System.DBNull.Value ? (string)_dtrDataReader["MOBILE"] : "");
                CHANNEL = (_dtrDataReader["CHANNEL"] != System.DBNull.Value ? int.Parse(_dtrDataReader["CHANNEL"].ToString()) : -1);
                MAX_NO_OF_SESSION = (_dtrDataReader["MAX_NO_OF_SESSION"] != System.DBNull.Value ? (int?)Convert.ToInt32(_dtrDataReader["MAX_NO_OF_SESSION"]) : null);
                USER_TYPE = (_dtrDataReader["USER_TYPE"] != System.DBNull.Value ? (int?)Convert.ToInt32(_dtrDataReader["USER_TYPE"]) : null);
                IS_DEFAULT_LANDING = Convert.ToInt32(_dtrDataReader["IS_DEFAULT_LANDING"]);
                FORGOT_EMAIL_SENDER = Convert.ToString(_dtrDataReader["FORGOT_EMAIL_SENDER"]);
                FORGOT_EMAIL_SUBJECT = Convert.ToString(_dtrDataReader["FORGOT_EMAIL_SUBJECT"]);
                Prof_ID = Convert.ToInt32(_dtrDataReader["PROFILE_ID"]);
                RESET_LOCKOUT = (_dtrDataReader["RESET_LOCKOUT"] != System.DBNull.Value ? (int?)Convert.ToInt32(_dtrDataReader["RESET_LOCKOUT"]) : null);
                LOCKED_UNTIL = (_dtrDataReader["LOCKED_UNTIL"] != System.DBNull.Value ? (DateTime?)Convert.ToDateTime(_dtrDataReader["LOCKED_UNTIL"]) : null);
                IS_EXTERNAL_USER = Convert.ToInt32(_dtrDataReader["IS_EXTERNAL_USER"]);
                CREDIT_USER_LIMIT = (_dtrDataReader["CREDIT_USER_LIMIT"] != System.DBNull.Value ? (int?)Convert.ToInt32(_dtrDataReader["CREDIT_USER_LIMIT"]) : null);
                DEBIT_USER_LIMIT = (_dtrDataReader["DEBIT_USER_LIMIT"] != System.DBNull.Value ? (int?)Convert.ToInt32(_dtrDataReader["DEBIT_USER_LIMIT"]) : null);
                GROUP_TYPE = (_dtrDataReader["GROUP_TYPE"] != System.DBNull.Value ? Convert.ToInt32(_dtrDataReader["GROUP_TYPE"]) : 0);
                IS_ADMIN_CLOUD = (_dtrDataReader["IS_CLOUD_ADMIN"] != System.DBNull.Value ? (int?)Convert.ToInt32(_dtrDataReader["IS_CLOUD_ADMIN"]) : null);
                IS_CLOUD_USER = (_dtrDataReader["IS_CLOUD_USER"] != System.DBNull.Value ? (int?)Convert.ToInt32(_dtrDataReader["IS_CLOUD_USER"]) : null);
                IS_PORTAL = (_dtrDataReader["IS_PORTAL"] != System.DBNull.Value ? Convert.ToInt32(_dtrDataReader["IS_PORTAL"]) : 0);
                DEFAULT_PAGE_SMU_ID = (_dtrDataReader["DEFAULT_PAGE_SMU_ID"] != System.DBNull.Value ? Convert.ToInt32(_dtrDataReader["DEFAULT_PAGE_SMU_ID"]) : 0);
                DEFAULT_PAGE_APP_ID = (_dtrDataReader["DEFAULT_PAGE_APP_ID"] != System.DBNull.Value ? Convert.ToInt32(_dtrDataReader["DEFAULT_PAGE_APP_ID"]) : 0);
                DO_SYSTEM_TOUR = (_dtrDataReader["DO_SYSTEM_TOUR"] != System.DBNull.Value ? Convert.ToInt32(_dtrDataReader["DO_SYSTEM_TOUR"]) : 0);
            }
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
            _conConnection.Close();
            _conConnection.Dispose();
        }

        #endregion

        #region LoadAll

        /// <summary>
        /// Returns an open reader over every row of the load-all procedure. Because of
        /// CloseConnection, the connection stays open until the caller closes the reader.
        /// </summary>
        public MySql.Data.MySqlClient.MySqlDataReader LoadAll()
        {
            try
            {
                _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
                    
                _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_Load_All";

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception Exp)
            {
                // The connection is released here only if it is still open, and the reader only if
                // the field holds one; the exception is then rethrown as a plain Exception with
                // the original message and inner exception.
                if (_conConnection.State == System.Data.ConnectionState.Open){_conConnection.Close(); _conConnection.Dispose();_cmdCommand.Dispose();}
                if (_dtrDataReader != null) {_dtrDataReader.Close();_dtrDataReader.Dispose();}
                throw new Exception(Exp.Message, Exp.InnerException);
                
            }
        }
        /// <summary>
        /// Returns an open reader over the users named in UserName, which is bound as the
        /// P_USERS_LIST input. The format of that list is defined by the procedure and not checked
        /// here.
        /// </summary>
        public MySql.Data.MySqlClient.MySqlDataReader LoadAll(string UserName)
        {
            try
            {
                string strMsg = "";
                _conConnection = new MySql.Data.MySqlClient.MySqlConnection();

                _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_GET_USERS_BY_LIST";
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _ERR_CODE.Direction = System.Data.ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;
                _USERNAME = _cmdCommand.Parameters.Add("P_USERS_LIST", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _USERNAME.Direction = System.Data.ParameterDirection.Input;
                _USERNAME.Value = UserName;
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                // The error output is read while the reader is still open; MySQL sets it only when
                // the reader is closed, so it is still null here. A non-empty message other than
                // "null" closes everything and throws.
                strMsg = Convert.ToString(_cmdCommand.Parameters["P_ERROR_MSG"].Value);
                if (strMsg != null && strMsg != "null" && strMsg != "")
                {
                    throw new Exception(strMsg);
                }
                // On the normal path the reader is returned open, and the caller's Close releases
                // the connection.
                return _dtrDataReader;
            }
            catch (Exception Exp)
            {
                if (_conConnection.State == System.Data.ConnectionState.Open) { _conConnection.Close(); _conConnection.Dispose(); _cmdCommand.Dispose(); }
                if (_dtrDataReader != null) { _dtrDataReader.Close(); _dtrDataReader.Dispose(); }
                throw new Exception(Exp.Message, Exp.InnerException);
            }
        }
        #endregion

        #region Search_By_Name

        /// <summary>
        /// Returns an open reader of users matching name, which is sent to the procedure's
        /// P_USERNAME parameter through the _NAME field; the matching rule belongs to the
        /// procedure.
        /// </summary>
        public MySql.Data.MySqlClient.MySqlDataReader Search_By_Name(string name)
        {
            try
            {
                _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
                    
                _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_SEARCH_BY_NAME";


                _NAME = _cmdCommand.Parameters.Add("P_USERNAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _NAME.Direction = System.Data.ParameterDirection.Input;
                _NAME.Value = name;

        
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception Exp)
            {
                if (_conConnection.State == System.Data.ConnectionState.Open){_conConnection.Close(); _conConnection.Dispose();_cmdCommand.Dispose();}
                if (_dtrDataReader != null) {_dtrDataReader.Close();_dtrDataReader.Dispose();}
                throw new Exception(Exp.Message, Exp.InnerException);
                
            }
        }
        #endregion

        #region Forget Password
        /// <summary>
        /// Has the procedure generate the forgotten-password text for a user, name, IP address and
        /// company, and returns that text through Body. The other four arguments are ref in the
        /// signature, but this method only reads them.
        /// </summary>
        public void LoadForgetBody(ref string username, ref string name, ref string IP_address,ref int Com_ID, ref string Body)
        {
            try
            {
                _conConnection = new MySql.Data.MySqlClient.MySqlConnection();

                _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_GENERATE_FORGOT_PASS_EMAILS";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _ERR_CODE.Direction = System.Data.ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;
                _STRING = _cmdCommand.Parameters.Add("P_STRING", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _STRING.Direction = System.Data.ParameterDirection.Output;
                _STRING.Value = null;
                _STRING.Size = 4000;
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _USERNAME.Direction = System.Data.ParameterDirection.Input;
                _USERNAME.Value = username;
                _NAME = _cmdCommand.Parameters.Add("P_NAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _NAME.Direction = System.Data.ParameterDirection.Input;
                _NAME.Value = name;
                _IP_ADDRESS = _cmdCommand.Parameters.Add("P_IP_ADDRESS", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _IP_ADDRESS.Direction = System.Data.ParameterDirection.Input;
                _IP_ADDRESS.Value = IP_address;
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                _CRG_COM_ID.Value = Com_ID;
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                // ToString turns a DBNull P_STRING into "", so Body is never null after a
                // successful call.
                Body = _cmdCommand.Parameters["P_STRING"].Value.ToString();

                // The reader's Close would already release the connection because of
                // CloseConnection; the explicit Close and Dispose calls that follow release it
                // again.
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();
                _conConnection.Close();
                _conConnection.Dispose();
            }
            catch (Exception Exp)
            {
                if (_conConnection.State == System.Data.ConnectionState.Open) { _conConnection.Close(); _conConnection.Dispose(); _cmdCommand.Dispose(); }
                if (_dtrDataReader != null) { _dtrDataReader.Close(); _dtrDataReader.Dispose(); }
                throw new Exception(Exp.Message, Exp.InnerException);

            }
        }


        #endregion
        #region Load Default Page
        /// <summary>
        /// Looks up a form path for the user in a company, using the optional Smu_ID and APP_ID.
        /// The path is written to Path_Page, and the procedure's reader is returned open, so the
        /// caller must close it to release the connection.
        /// </summary>
        public MySql.Data.MySqlClient.MySqlDataReader load_Defualt_page(string UserName, int com_ID, ref string Path_Page, int? Smu_ID, int? APP_ID)
        {
            try
            {
                _conConnection = new MySql.Data.MySqlClient.MySqlConnection();

                _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_GET_FORM_PATH";
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _ERR_CODE.Direction = System.Data.ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;
                _PATH = _cmdCommand.Parameters.Add("P_FORM_PATH", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _PATH.Direction = System.Data.ParameterDirection.Output;
                _PATH.Value = null;
                _PATH.Size = 4000;
                _PAGE_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                _PAGE_SMU_ID.Direction = System.Data.ParameterDirection.Input;
                // Smu_ID.Value and the boxed APP_ID send the same kind of value, a plain int, or
                // DBNull when the id is missing.
                _PAGE_SMU_ID.Value = (Smu_ID.HasValue? (object)Smu_ID.Value: System.DBNull.Value);
                _PAGE_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                _PAGE_APP_ID.Direction = System.Data.ParameterDirection.Input;
                _PAGE_APP_ID.Value = (APP_ID.HasValue? (object) APP_ID: System.DBNull.Value);
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                _CRG_COM_ID.Value = com_ID;
                _NAME = _cmdCommand.Parameters.Add("P_USERNAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _NAME.Direction = System.Data.ParameterDirection.Input;
                _NAME.Value = UserName;
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                // ToString turns a DBNull path into "", so Path_Page is never null after a
                // successful call.
                Path_Page = _cmdCommand.Parameters["P_FORM_PATH"].Value.ToString();
                return _dtrDataReader;
            }
            catch (Exception Exp)
            {
                if (_conConnection.State == System.Data.ConnectionState.Open) { _conConnection.Close(); _conConnection.Dispose(); _cmdCommand.Dispose(); }
                if (_dtrDataReader != null) { _dtrDataReader.Close(); _dtrDataReader.Dispose(); }
                throw new Exception(Exp.Message, Exp.InnerException);

            }
        }
        #endregion
        /// <summary>
        /// Returns the rows of the latest-expired-users procedure in a table named
        /// EXPIRY_DATE_USERS, optionally limited to one company; a null company id is sent as
        /// DBNull.
        /// </summary>
        public System.Data.DataSet LoadLatestExpiryDate(int? iCompanyID)

        {
            try
            {
                System.Data.DataSet systemDataSet = new System.Data.DataSet();

                _conConnection = new MySql.Data.MySqlClient.MySqlConnection();

                _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
                _dataAdapter = new MySql.Data.MySqlClient.MySqlDataAdapter();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                // The using blocks dispose the connection, command and adapter when the return
                // leaves them. The data set itself is not disposed and goes to the caller.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using (_dataAdapter)
                        {
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_LATEST_EXPIRED_USERS";

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                            _ERR_CODE.Direction = System.Data.ParameterDirection.Output;
                            _ERR_CODE.Value = null;
                            _ERR_CODE.Size = 4000;
                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                            _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                            _ERR_MSG.Value = null;
                            _ERR_MSG.Size = 4000;

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                            _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                            _CRG_COM_ID.Value = (iCompanyID.HasValue ? (object)iCompanyID : System.DBNull.Value);
                            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // The rows land in a table named EXPIRY_DATE_USERS, which callers use
                            // to find them inside the returned data set.
                            _dataAdapter.Fill(systemDataSet, "EXPIRY_DATE_USERS");
                            _conConnection.Close();

                            return systemDataSet;
                        }

                    }
                }
            }
            catch (Exception Exp)
            {
                if (_conConnection.State == System.Data.ConnectionState.Open) { _conConnection.Close(); _conConnection.Dispose(); _cmdCommand.Dispose(); }
                if (_dtrDataReader != null) { _dtrDataReader.Close(); _dtrDataReader.Dispose(); }
                throw new Exception(Exp.Message, Exp.InnerException);
            }
        }

    #region Constructors

    /// <summary>
    /// Does no work. The connection string comes from the field initializer, which runs before this
    /// body, so each instance uses the value MySQLConnectionString had when the instance was
    /// created.
    /// </summary>
    public USERS_DAL_MySQL() {}
     
    #endregion

    #region Private Variables

   /// <summary>
   /// Read by every database method when it sets up its connection. Because the value is captured
   /// once per instance, a later change to the shared setting reaches only instances created
   /// afterwards.
   /// </summary>
   private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.MySQLConnectionString; 
    #endregion
   }

    #endregion
}
