/*
 * Runs stored procedures of a security package on Oracle to search user records and to delete a
 * user. Every method builds a new connection and command into the shared instance fields, binds
 * its parameters by name, calls the shared ProcessConnection helper, and then runs the procedure.
 * The search variants either fill a DataSet and close the connection before returning it, or
 * return a reader opened with CommandBehavior.CloseConnection, which leaves the connection open
 * until the caller closes that reader. The delete paths read an output message and treat any text
 * other than an empty string or "null" as a failure, which they raise as an exception. Delete also
 * calls DisableUserFromAD when ADUtility.ADIntegration reads "On".
 */
using System;
using System.Data;
using System.Data.Common;
using Oracle.DataAccess.Client;
using System.Web;

using System.Reflection.Emit;
using System.DirectoryServices;
using JalvoTro.DAL.ActiveDirectory;
namespace Securities.DAL.DataBase
{
    public partial class USERS_DAL
    {

        #region DataMembers

        /// <summary>
        /// Receives the procedure's error text in Delete and DeleteAD. Like every parameter field
        /// here, it is reassigned whenever a method binds that parameter, so it refers to the
        /// parameter of the most recent call.
        /// </summary>
        private OracleParameter _ERR_MSG ;
        private OracleParameter _HAS_ACCESS;
        private OracleParameter _REPORT_CODE;

        /// <summary>
        /// Output handles for the per-status counts that the search procedure returns beside the
        /// page of rows.
        /// </summary>
        private OracleParameter _Total_Active;
        private OracleParameter _Total_Inactive;
        private OracleParameter _Total_Locked;

        /// <summary>
        /// The caller's login name, bound only by the paged DataSet search.
        /// </summary>
        private OracleParameter _LOGIN_USERNAME;

        private OracleParameter _Reset_Password;

        private OracleParameter _CHANNEL;
        private OracleParameter _CSR_PROF_ID;
        private OracleParameter _LOCKED_UNTIL;
        private OracleParameter _IS_EXTERNAL_USER;
        private OracleParameter _CREDIT_USER_LIMIT;
        private OracleParameter _DEBIT_USER_LIMIT;
        private OracleParameter _SIGNATURE;
        private OracleParameter _CREATED_BY;
        private OracleParameter _CREATION_DATE;
        private OracleParameter _MODIFY_BY;
        private OracleParameter _IS_PORTAL;
        private OracleParameter _CAM_APP_ID;

        /// <summary>
        /// Every method overwrites these at its start. Between calls they still point at the
        /// objects of the last call, which may already be disposed.
        /// </summary>
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        /// <summary>
        /// Holds the reader that the API variants hand to the caller. Closing it also closes the
        /// connection, because it is opened with CloseConnection.
        /// </summary>
        private OracleDataReader _dtrDataReader;
        private OracleDataAdapter _dataAdapter;
        /// <summary>
        /// Output ref cursor. Its rows become the DataSet table or the returned reader.
        /// </summary>
        private OracleParameter _RefCursor;

        private OracleParameter _USERNAME;
        private OracleParameter _NAME;
        private OracleParameter _NAME2;
        private OracleParameter _SHORT_NAME;
        private OracleParameter _EFFECTIVE_DATE;
        private OracleParameter _EXPIRY_DATE;
        private OracleParameter _STATUS;
        private OracleParameter _STATUS_DATE;
        private OracleParameter _IP_ADDRESS;
        private OracleParameter _PASSWORD;
        private OracleParameter _PATH;
        private OracleParameter _DEFAULT_IP_ADDRESS;
        private OracleParameter _CRG_COM_ID;
        private OracleParameter _EMAIL;
        private OracleParameter _FAILED_LOGIN_ATTEMPTS;
        private OracleParameter _BIRTH_DATE;
        private OracleParameter _PICTURE;
        private OracleParameter _UI_THEME;
        private OracleParameter _DEFAULT_LANGUAGE;
        private OracleParameter _DESCRIPTION;
        private OracleParameter _CRG_BRN_ID;
        private OracleParameter _MOBILE;
        private OracleParameter _SYNC_SOURCE;
        private OracleParameter _SYNC_DATE;


        private OracleParameter _P_CAN_CHANGE_LABEL;

        private OracleParameter _ERR_CODE;
        private OracleParameter _LOGIN_USER;
        private OracleParameter _MAX_NO_OF_SESSION;
        private OracleParameter _USER_TYPE;
        private OracleParameter _CSR_GRP_ID;
        private OracleParameter _MODIFIED_BY;
        private OracleParameter _MODIFICATION_DATE;
        private OracleParameter _STRING;

        private OracleParameter _USER_DEFAULT_PAGE_SMU_ID;
        private OracleParameter _USER_DEFAULT_PAGE_APP_ID;

        private OracleParameter _LAST_LOGIN_SUCCESSFUL;
        private OracleParameter _LAST_LOGIN_FAILED;
        private OracleParameter _EXPIRY_USERNAME;
        private OracleParameter _EXPIRY_USERDATE;
        #endregion

        #region Methods

     
        /// <summary>
        /// Pages through users that match the optional filters and fills table "CSR_USERS" with the
        /// rows of page PageNo, each page holding PageSize rows. The out parameters receive the
        /// total match count and the active, inactive and locked counts that the procedure reports.
        /// Nullable filters left null are sent as DBNull.
        /// </summary>
        public DataSet LoadUsersBYsearch(int? iCompanyID, int? iStatus, string strUserName, string strName, int PageSize, int PageNo, int? UserType, out int TotalCount, out int TotalActive, out int TotalInactive, out int TotalLocked, string LoggedUser)
        {
            try
            {
                DataSet dsResult = new DataSet();
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using (_dataAdapter)
                        {
                            // _ConnectionString belongs to this partial class. It is read fresh on
                            // every call.
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USERS_BY_SEARCH";

                            // LoggedUser is bound as given. A null here is not converted to
                            // DBNull, which differs from the filters below.
                            _LOGIN_USERNAME = _cmdCommand.Parameters.Add("P_LOGIN_USERNAME", OracleDbType.Varchar2);
                            _LOGIN_USERNAME.Direction = ParameterDirection.Input;
                            _LOGIN_USERNAME.Value = LoggedUser;



                            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                            _USERNAME.Direction = ParameterDirection.Input;
                            // Only null maps to DBNull. An empty string "" is sent as an empty
                            // Varchar2, so the procedure receives an empty value, not a missing
                            // one.
                            _USERNAME.Value = strUserName ==  null ? (object)DBNull.Value : strUserName;

                            _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                            _NAME.Direction = ParameterDirection.Input;
                            _NAME.Value = strName == null ? (object)DBNull.Value : strName;

                            _STATUS = _cmdCommand.Parameters.Add("P_STATUS", OracleDbType.Int32);
                            _STATUS.Direction = ParameterDirection.Input;
                            // The null-coalescing operator with a boxed DBNull turns iStatus =
                            // null into a database NULL, while iStatus = 2 is sent as the boxed 2.
                            // The same pattern applies to the company ID and the user type.
                            _STATUS.Value = iStatus ??(object)DBNull.Value;

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = iCompanyID ?? (object)DBNull.Value;

                            // A single local variable is reused for the parameters that are never
                            // read back through a field. The total-row output is later read by its
                            // name.
                            DbParameter parameter;

                            parameter = _cmdCommand.Parameters.Add("P_PAGE_SIZE", OracleDbType.Int32);
                            parameter.Direction = ParameterDirection.Input;
                            parameter.Value = PageSize;

                            parameter = _cmdCommand.Parameters.Add("P_PAGE_NO", OracleDbType.Int32);
                            parameter.Direction = ParameterDirection.Input;
                            parameter.Value = PageNo;

                            // Output parameters start with Value = null, and the procedure writes
                            // them. They are read back only after Fill returns.
                            parameter = _cmdCommand.Parameters.Add("P_TOTAL_ROWS", OracleDbType.Int32);
                            parameter.Direction = ParameterDirection.Output;
                            parameter.Value = null;

                            _Total_Active  = _cmdCommand.Parameters.Add("P_TOTAL_ACTIVE", OracleDbType.Int32);
                            _Total_Active.Direction = ParameterDirection.Output;
                            _Total_Active.Value = null;

                            _Total_Inactive = _cmdCommand.Parameters.Add("P_TOTAL_INACTIVE", OracleDbType.Int32);
                            _Total_Inactive.Direction = ParameterDirection.Output;
                            _Total_Inactive.Value = null;

                            _Total_Locked = _cmdCommand.Parameters.Add("P_TOTAL_LOCKED", OracleDbType.Int32);
                            _Total_Locked.Direction = ParameterDirection.Output;
                            _Total_Locked.Value = null;

                            // The user type is bound after the output parameters. The order does
                            // not matter because BindByName is set before execution.
                            _USER_TYPE = _cmdCommand.Parameters.Add("P_USER_TYPE", OracleDbType.Int32);
                            _USER_TYPE.Direction = ParameterDirection.Input;
                            _USER_TYPE.Value = UserType??(object)DBNull.Value;

                            // Gives no value of its own. The adapter reads the cursor this
                            // parameter returns as the result rows.
                            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                            _RefCursor.Direction = ParameterDirection.Output;
                            _RefCursor.Value = null;
                             
                            // The connection is handed to the shared helper before the command
                            // runs, in every method of this class.
                            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                            // ODP.NET binds by position unless this is true. With it, the order of
                            // the Parameters.Add calls above does not have to match the
                            // procedure's signature.
                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // Fill runs the command and loads the ref cursor into a table named
                            // "CSR_USERS". Read it through dsResult.Tables["CSR_USERS"].
                            _dataAdapter.Fill(dsResult, "CSR_USERS");
                            // Each output value is converted through its string form. If the text
                            // is not an integer, Convert.ToInt32 throws and control passes to the
                            // catch below.
                            TotalCount = Convert.ToInt32(_cmdCommand.Parameters["P_TOTAL_ROWS"].Value.ToString());
                            TotalActive = Convert.ToInt32(_cmdCommand.Parameters["P_TOTAL_ACTIVE"].Value.ToString());
                            TotalInactive = Convert.ToInt32(_cmdCommand.Parameters["P_TOTAL_INACTIVE"].Value.ToString());
                            TotalLocked = Convert.ToInt32(_cmdCommand.Parameters["P_TOTAL_LOCKED"].Value.ToString());
                            _conConnection.Close();
                            return dsResult;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // The using blocks above have already disposed these objects when the catch runs.
                // The objects were created before the try, so the fields are not null here.
                _conConnection.Close();
                _conConnection.Dispose();
                _cmdCommand.Dispose();
                _dataAdapter.Dispose();
                // The new exception's message is whatever WriteErrorLog returns for ex. Only
                // ex.InnerException is attached as the inner exception, so ex itself is not in the
                // chain.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }


        /// <summary>
        /// The reader-returning form of the paged search. It binds the same filters and paging
        /// values but not the login user or the user type. It returns the open reader, and the
        /// caller must close it to free the connection. The totals are passed by ref, so a counter
        /// assigned before a failure keeps its new value.
        /// </summary>
        public OracleDataReader LoadUsersBYsearchAPI(int? iCompanyID, int? iStatus, string strUserName, string strName, int PageSize, int PageNo ,
            ref int TotalCount, ref int TotalActive, ref int TotalInactive, ref int TotalLocked)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
             
     
            // Parameters are built outside the try, so a failure while binding propagates
            // unwrapped.
            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USERS_BY_SEARCH";
           
           _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = strUserName == null ? (object)DBNull.Value : strUserName;

            _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = strName == null ? (object)DBNull.Value : strName;

            _STATUS = _cmdCommand.Parameters.Add("P_STATUS", OracleDbType.Int32);
            _STATUS.Direction = ParameterDirection.Input;
            _STATUS.Value = iStatus ?? (object)DBNull.Value;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = iCompanyID ?? (object)DBNull.Value;

            DbParameter parameter;

            parameter = _cmdCommand.Parameters.Add("P_PAGE_SIZE", OracleDbType.Int32);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = PageSize;

            parameter = _cmdCommand.Parameters.Add("P_PAGE_NO", OracleDbType.Int32);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = PageNo;

            // The totals are read right after ExecuteReader, before the caller reads any rows.
            parameter = _cmdCommand.Parameters.Add("P_TOTAL_ROWS", OracleDbType.Int32);
            parameter.Direction = ParameterDirection.Output;
            parameter.Value = null;

            _Total_Active = _cmdCommand.Parameters.Add("P_TOTAL_ACTIVE", OracleDbType.Int32);
            _Total_Active.Direction = ParameterDirection.Output;
            _Total_Active.Value = null;

            _Total_Inactive = _cmdCommand.Parameters.Add("P_TOTAL_INACTIVE", OracleDbType.Int32);
            _Total_Inactive.Direction = ParameterDirection.Output;
            _Total_Inactive.Value = null;

            _Total_Locked = _cmdCommand.Parameters.Add("P_TOTAL_LOCKED", OracleDbType.Int32);
            _Total_Locked.Direction = ParameterDirection.Output;
            _Total_Locked.Value = null;

            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
            _RefCursor.Direction = ParameterDirection.Output;
            _RefCursor.Value = null;
            try
            {
                // A failure here or in ExecuteReader reaches the catch, which closes whatever is
                // open.
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // CloseConnection ties the connection's lifetime to the reader, so no using block
                // wraps the connection or command here.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                // The same string-to-integer conversion as the DataSet version. A non-numeric text
                // throws after the reader has already been opened.
                TotalCount = Convert.ToInt32(_cmdCommand.Parameters["P_TOTAL_ROWS"].Value.ToString());
                TotalActive = Convert.ToInt32(_cmdCommand.Parameters["P_TOTAL_ACTIVE"].Value.ToString());
                TotalInactive = Convert.ToInt32(_cmdCommand.Parameters["P_TOTAL_INACTIVE"].Value.ToString());
                TotalLocked = Convert.ToInt32(_cmdCommand.Parameters["P_TOTAL_LOCKED"].Value.ToString());
                // Ownership of the reader, and with it the open connection, passes to the caller.
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // The connection and command are disposed only when the connection is still open.
                // If the helper never opened it, they are left as they are.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }
                // Closes the reader in the field if one exists, so a reader opened before the
                // totals failed to convert is not left holding the connection.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // Unlike the DataSet methods, this path does not call WriteErrorLog. It keeps the
                // original message and passes on only the inner exception.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Looks up users by company, group and user name, with no paging or totals, and returns
        /// them in table "CSR_USERS". The same procedure name is used as in the paged search, with
        /// a different set of named parameters.
        /// </summary>
        public DataSet LoadUsersBYsearch(int? CompanyID, int? GroupID, string Username)
        {

            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dsResult = new DataSet();
                        _dataAdapter = new OracleDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USERS_BY_SEARCH";

                        DbParameter parameter;

                       _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CompanyID ?? (object)DBNull.Value;

                        // The group ID follows the same null-to-DBNull rule as the company ID.
                        parameter = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        parameter.Direction = ParameterDirection.Input;
                        parameter.Value = GroupID ?? (object)DBNull.Value;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        // Username is assigned as given. No null-to-DBNull mapping is applied
                        // here.
                        _USERNAME.Value = Username;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        // The adapter is created inside the using blocks but is not wrapped in a
                        // using.
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Fill loads the ref cursor into table "CSR_USERS" of the new DataSet.
                        _dataAdapter.Fill(dsResult, "CSR_USERS");
                        _conConnection.Close();
                        return dsResult;
                    }
                }

            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The message comes from WriteErrorLog, with ex.InnerException as the inner
                // exception, as in the paged DataSet search.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// The reader form of the company, group and user-name lookup. The caller owns the returned
        /// reader, and closing it closes the connection.
        /// </summary>
        public OracleDataReader LoadUsersBYsearchAPI(int? CompanyID, int? GroupID, string Username)
        {

            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
         

            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USERS_BY_SEARCH";

            DbParameter parameter;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CompanyID ?? (object)DBNull.Value;

            // The group ID is bound only in these lookups, not in the paged search.
            parameter = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
            parameter.Direction = ParameterDirection.Input;
            parameter.Value = GroupID ?? (object)DBNull.Value;

            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = Username;

            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
            _RefCursor.Direction = ParameterDirection.Output;
            _RefCursor.Value = null;
            try
            {
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // There are no output values to read, so the reader is returned at once.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);              
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // The same cleanup rule as the paged API search: the objects are disposed only
                // while the connection is open, and the reader is closed when the field holds one.
                if (_conConnection.State == ConnectionState.Open)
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
                throw new Exception(ex.Message, ex.InnerException);
            }
        }


        /// <summary>
        /// Deletes the user named USERNAME and records CREATED_BY. A successful call returns an
        /// empty string or "null"; any other message from the procedure, or from the AD step, is
        /// raised as an exception. For example, if the procedure returns "", AD integration is off
        /// and the call returns "". If it returns any other text, that text is thrown, caught below
        /// and rethrown with the logged message.
        /// </summary>
        public string Delete(string USERNAME, string CREATED_BY)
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
                        // Delete and DeleteAD call the same procedure. Delete also sends
                        // P_CREATED_BY.
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USERS_DELETE_SUBLEVEL";

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;

                        // Bound as NVarchar2, while the user name is Varchar2. A null CREATED_BY
                        // becomes DBNull.
                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.NVarchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CREATED_BY == null ? (object)DBNull.Value : CREATED_BY;

                        // The message comes back as a Char output parameter. Size reserves a
                        // buffer of 200 characters for the returned text.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Char);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // ExecuteNonQuery runs the procedure. The result is read from the output
                        // message only.
                        _cmdCommand.ExecuteNonQuery();
                        string strmsg = string.Empty;
                        // The message is read before the connection is closed and before any AD
                        // work.
                        strmsg = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        // The connection is closed before the AD step, so the database session is
                        // not held while DisableUserFromAD runs.
                        _conConnection.Close();
                        // The switch is an exact string comparison. Only "On" triggers the AD
                        // step, and values such as "on" do not.
                        if (JalvoTro.DAL.ActiveDirectory.ADUtility.ADIntegration == "On")
                        {
                            // strmsg is passed by ref, so DisableUserFromAD can replace the
                            // database message before the check below. The AD step runs even when
                            // the database reported an error.
                            DisableUserFromAD(USERNAME, ref strmsg);
                        }
                        // Both an empty string and the literal text "null" count as success. Any
                        // other text is thrown, and the catch below wraps it, so callers never
                        // receive a failure message as the return value.
                        if (strmsg != "" && strmsg != "null")
                        {
                            throw new Exception(strmsg.ToString());
                        }
                        // Reached only with "" or "null".
                        return strmsg;
                    }
                }

            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // This catches the message exception thrown above as well as database errors. The
                // new exception carries WriteErrorLog's result, and its inner exception is null
                // when the thrown exception had none.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        /// <summary>
        /// Runs the same delete procedure with only the user name and writes its message to strMSG.
        /// The message is written through ref before the check, so the caller's variable holds the
        /// text even when the method then throws.
        /// </summary>
        public void DeleteAD(string USERNAME, ref string strMSG)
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
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USERS_DELETE_SUBLEVEL";

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;

                        // The same 200-character Char output as in Delete.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Char);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        strMSG = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        // The same success rule as Delete: only "" or "null" pass.
                        if (strMSG != "" && strMSG != "null")
                        {
                            throw new Exception(strMSG.ToString());
                        }
                        // Skipped when the message check throws. The using blocks still dispose
                        // the command and connection as the exception leaves them.
                        _conConnection.Close();
                    }
                }

            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Wraps both database errors and the message exception, with the message from
                // WriteErrorLog.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        #endregion

    }//Class 
}//Namespace
