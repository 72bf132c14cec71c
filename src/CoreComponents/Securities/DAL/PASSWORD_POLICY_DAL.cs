/*
 * Reads and writes password policy records through stored procedures of the
 * IDPKG_SECURITY_POLICIES Oracle package. A master row holds a policy's names and audit data, and
 * detail rows hold its password rules, linked to the master by policy ID. Each public method
 * builds a fresh OracleConnection and OracleCommand, stores them in the shared instance fields,
 * binds parameters by name, executes, and then inspects the P_ERROR_MSG output. Success is
 * recognised only when that output reads as the text "null"; any other text is thrown, and most
 * methods pass the failure through LogLibrary.WriteErrorLog before rethrowing it as a new
 * Exception. Readers returned by LoadPolicy, LoadPolicyDetails and LoadPolicyByID stay open, and
 * they close their connection when the caller closes them.
 */
#region Namespaces

using JalvoTro.DAL;
using System;
using System.Data;
using Oracle.DataAccess.Client;

#endregion

namespace CoreComponents.Securities.DAL
{
    /// <summary>
    /// Keeps no state between calls apart from the last call's connection, command, reader and
    /// parameter objects. Every method overwrites these fields before using them, so calls on one
    /// instance must not overlap. Separate instances share nothing but the connection string read
    /// from UtilitiesDAL.
    /// </summary>
    public class PASSWORD_POLICY_DAL
    {
        #region Declaration Section
        // Connection string from UtilitiesDAL class
        private string _ConnectionString = UtilitiesDAL.OracleConnectionString;

        // OracleConnection object declaration
        private OracleConnection _conConnection;

        // OracleCommand object declaration
        private OracleCommand _cmdCommand;

        // Declare OracleDataReader
        private OracleDataReader _dtrDataReader;

        // Declare OracleDataAdapter
        private OracleDataAdapter _dataAdapter;

        // Create parameter object for Ref Cursor
        private OracleParameter _RefCursor;

        // Create parameter object for Error Message
        private OracleParameter _ERR_MSG;

        // Create parameter object for Error Code
        private OracleParameter _ERR_CODE;

        // Create parameter object for POLICY_NAME
        private OracleParameter _POLICY_NAME;

        // Create parameter object for ID
        private OracleParameter _ID;

        // Create parameter object for MODIFIED_BY
        private OracleParameter _MODIFIED_BY;

        // Create parameter object for MODIFICATION_DATE
        private OracleParameter _MODIFICATION_DATE;

        // Create parameter object for NAME
        private OracleParameter _NAME;

        // Create parameter object for NAME2
        private OracleParameter _NAME2;

        // Create parameter object for CREATION_DATE
        private OracleParameter _CREATION_DATE;

        // Create parameter object for CREATED_BY
        private OracleParameter _CREATED_BY;

        /// <summary>
        /// Binds P_IS_DETAILED_MENU in InsertDetails and UpdateDetails, which send the caller's
        /// DeatildeMenu value unchanged. getPolicyPasswordDetail reads the same column back as
        /// IS_DETAILED_MENU.
        /// </summary>
        private OracleParameter IS_DETAILED_MENU;

        // Create parameter object for @POLICY_ID
        private OracleParameter _POLICY_ID;

        // Create parameter object for @SAVE_USER_LOG
        private OracleParameter _SAVE_USER_LOG;

        // Create parameter object for @PASSWORD_EXPIRY_PERIOD
        private OracleParameter _PASSWORD_EXPIRY_PERIOD;

        // Create parameter object for @PASSWORD_MIN_DIGITS
        private OracleParameter _PASSWORD_MIN_DIGITS;

        // Create parameter object for @PASSWORD_MIN_LENGHT
        private OracleParameter _PASSWORD_MIN_LENGHT;

        // Create parameter object for @PASSWORD_MIN_LOWER
        private OracleParameter _PASSWORD_MIN_LOWER;

        // Create parameter object for @PASSWORD_MIN_SPECIAL
        private OracleParameter _PASSWORD_MIN_SPECIAL;

        // Create parameter object for @PASSWORD_MIN_UPPER
        private OracleParameter _PASSWORD_MIN_UPPER;

        // Create parameter object for @PASSWORD_REPEAT
        private OracleParameter _PASSWORD_REPEAT;
        // Create parameter object for @CRG_COM_ID
        private OracleParameter _CRG_COM_ID;

        /// <summary>
        /// Binds P_USERNAME in LoadPolicy and getPolicyDetail. It is typed Varchar2, while the
        /// policy name in those same calls goes as NVarchar2.
        /// </summary>
        private OracleParameter _USERNAME;
        
        #endregion Declaration Section

        #region Functions

        /// <summary>
        /// Load Policy.
        /// </summary>       
        /// <returns>DataReader to holds the records for Policy</returns>
        public IDataReader LoadPolicy(string PolicyName, int? Com_ID, string USERNAME)
        {
            // Calls GET_PSWRD_POL_BY_NAME and hands back its result set unread. The reader is
            // opened with CloseConnection, so the caller owns it and must close it to release the
            // connection; on success this method closes nothing itself. getPolicyDetail calls the
            // same procedure but consumes the first row on its own.
            try
            {
                // Starts as null and is only assigned from the output parameter after execution;
                // the null test below therefore guards just that assignment.
                string strError = null;

                // Fresh objects on every call replace whatever the fields held from a previous
                // call, and nothing held earlier is closed at this point.
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                // Initialize connection string
                _conConnection.ConnectionString = this._ConnectionString;

                // Assign connection to the Command object
                _cmdCommand.Connection = _conConnection;

                // Command Type is set to 'Stored Procedure'
                _cmdCommand.CommandType = CommandType.StoredProcedure;

                // Command Text assigned to the sotred procedure
                _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES.GET_PSWRD_POL_BY_NAME";

                // The error code output is registered, but this method never reads it back; only
                // P_ERROR_MSG decides success. A Size of 4000 reserves room for up to 4000
                // characters of returned text.
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NVarchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Size = 4000;
                _ERR_CODE.Value = null;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NVarchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 4000;
                _ERR_MSG.Value = null;

                // When ExecuteReader runs a stored procedure, ODP.NET exposes the RefCursor output
                // as the rows of the returned reader, so this parameter is never read directly.
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                // The policy name is the lookup key. It is passed as given, with no trimming or
                // case change here.
                _POLICY_NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.NVarchar2);
                _POLICY_NAME.Direction = ParameterDirection.Input;
                _POLICY_NAME.Value = PolicyName;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // A null company ID is sent as DBNull.Value, so the procedure receives SQL NULL.
                // The cast to object gives both branches of the conditional a common type. For
                // example, Com_ID null sends DBNull.Value, while Com_ID 7 sends the boxed 7.
                _CRG_COM_ID.Value = (Com_ID == null) ? (object)DBNull.Value : Com_ID;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                // The user name goes in as given; a null string is not replaced with DBNull here,
                // unlike the company ID above.
                _USERNAME.Value = USERNAME;
                 
                // Process Open|Close Database Connection State
                UtilitiesDAL.ProcessConnection(_conConnection);

                // Without BindByName, ODP.NET binds parameters by position, and the order used
                // here (error outputs first, inputs last) would then have to match the procedure's
                // signature. Binding by name makes that order irrelevant, as long as this is set
                // before the command executes.
                _cmdCommand.BindByName = true;

                // CloseConnection ties the connection's lifetime to the reader: closing the reader
                // later also closes the connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                // The message is read right after execution, while the reader is still open. It is
                // compared with the literal "null": exactly that text means success, and any other
                // text, even an empty one, is thrown as the message of a new Exception.
                strError = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                if (strError != null && strError != "null")
                {
                    // The connection is closed before the throw, and the open reader created above
                    // is not returned to anyone.
                    _conConnection.Close();
                    throw new Exception(strError);
                }

                // The reader is still positioned before its first row, so the caller drives Read()
                // from the beginning.
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // This handler is also reached by the error-message exception thrown above, so
                // that message is logged as well, and the connection is closed a second time in
                // that case.
                _conConnection.Close();
                // The value returned by WriteErrorLog becomes the new message. Only
                // ex.InnerException is attached, not ex itself; for the error-message exception
                // thrown above, that inner exception is null.
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Get Policy Detail
        /// </summary>       
        public void getPolicyDetail(ref string PolicyName, ref int ID, ref string Name, ref string Name2, ref DateTime Creation_Date, ref string Created_By, ref int Com_ID, ref string USERNAME)
        {
            // Runs the same procedure as LoadPolicy, but reads the first returned row into the ref
            // arguments and closes everything itself. When the cursor is empty, ID, Name, Name2,
            // Creation_Date and Created_By keep the values the caller passed in. The remaining ref
            // arguments are only sent to the procedure and are never written back.
            try
            {
                string strError = null;

                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                // Initialize connection string
                _conConnection.ConnectionString = _ConnectionString;

                // Assign connection to the Command object
                _cmdCommand.Connection = _conConnection;

                // Command Type is set to 'Stored Procedure'
                _cmdCommand.CommandType = CommandType.StoredProcedure;

                // Command Text assigned to the sotred procedure
                _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES.GET_PSWRD_POL_BY_NAME";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NVarchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Size = 4000;
                _ERR_CODE.Value = null;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NVarchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 4000;
                _ERR_MSG.Value = null;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                _POLICY_NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.NVarchar2);
                _POLICY_NAME.Direction = ParameterDirection.Input;
                _POLICY_NAME.Value = PolicyName;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // Unlike in LoadPolicy, Com_ID here is a plain int, so SQL NULL cannot be sent; a
                // value of 0 reaches the procedure as 0.
                _CRG_COM_ID.Value = Com_ID;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = USERNAME;

                // Process Open|Close Database Connection State
                UtilitiesDAL.ProcessConnection(_conConnection);

                _cmdCommand.BindByName = true;

                // The reader is consumed in this method, so CloseConnection matters here only for
                // the clean-up steps below.
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                // Read records from OracleDataReader
                if (_dtrDataReader.HasRows)
                {
                    // Only the first row is read; any further rows are ignored and discarded when
                    // the reader closes.
                    _dtrDataReader.Read();

                    // Convert.ToInt32 throws on DBNull, so a row without an ID fails here and
                    // surfaces through the catch below.
                    ID = Convert.ToInt32(_dtrDataReader["ID"]);
                    // Text columns fall back to "" on SQL NULL. The direct string cast relies on
                    // the provider returning the column as a .NET string.
                    Name = _dtrDataReader["NAME"] != DBNull.Value ? (string)_dtrDataReader["NAME"] : "";
                    Name2 = _dtrDataReader["NAME_2"] != DBNull.Value ? (string)_dtrDataReader["NAME_2"] : "";
                    // The date makes a round trip through text: the column is formatted with
                    // ToString and parsed back by Convert.ToDateTime under the current culture. On
                    // SQL NULL the string is null, and Convert.ToDateTime of a null string yields
                    // DateTime.MinValue, so a missing date replaces the caller's value with
                    // MinValue.
                    Creation_Date = Convert.ToDateTime(_dtrDataReader["CREATION_DATE"] != DBNull.Value ?
                                                           _dtrDataReader["CREATION_DATE"].ToString() : null
                                                           );
                    // Same null-to-empty rule as NAME and NAME_2.
                    Created_By = _dtrDataReader["CREATED_BY"] != DBNull.Value ? (string)_dtrDataReader["CREATED_BY"] : "";

                }

                // This check runs only after the row has been read, so the ref arguments may
                // already be overwritten when an error message then leads to an exception.
                strError = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                if (strError != null && strError != "null")
                {
                    // The connection is closed before throwing; the catch below closes it again
                    // and wraps the message.
                    _conConnection.Close();
                    throw new Exception(strError);
                }

                // Clean-up
                _dtrDataReader.Close();
                // Closing the reader above already closed the connection through CloseConnection;
                // these calls then finish releasing the connection object.
                _dtrDataReader.Dispose();
                _conConnection.Close();
                _conConnection.Dispose();
            }
            catch (Exception ex)
            {
                // Every failure in this method ends here, including the error-message one. The
                // caller receives a plain Exception whose message is whatever WriteErrorLog
                // returned.
                _conConnection.Close();
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Update 
        /// </summary>        
        public void Update(string ERR_CODE, string ERR_MSG, int ID,
                           string NAME, string NAME2, string MODIFIED_BY, DateTime MODIFICATION_DATE)
        {
            // The connection and command are created before the try, so the catch below always
            // sees this call's connection. The using blocks dispose both when they end, whether
            // the call succeeds or throws.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            try
            {
                // A using statement on a field disposes the object the field holds when the block
                // starts. The field keeps pointing at that disposed instance afterwards.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        string strError = null;

                        // Initialize connection string
                        _conConnection.ConnectionString = _ConnectionString;

                        // Assign connection to the Command object
                        _cmdCommand.Connection = _conConnection;

                        // Command Type is set to 'Stored Procedure'
                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        // Command Text assigned to the sotred procedure
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES.UPD_PASSWORD_POLICIES";

                        // The caller's ERR_CODE and ERR_MSG arguments only seed these output
                        // parameters. After execution the procedure's values replace them, and
                        // only P_ERROR_MSG is examined.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 4000;
                        _ERR_CODE.Value = ERR_CODE;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = ERR_MSG;

                        // P_ID selects the master row to change. The ID is passed through
                        // unchecked, so whether a missing row is reported depends on what the
                        // procedure writes to P_ERROR_MSG.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME_2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2;

                        // The date parameters carry the caller's DateTime; this method does not
                        // stamp the current time itself.
                        _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", OracleDbType.Date);
                        _MODIFICATION_DATE.Direction = ParameterDirection.Input;
                        _MODIFICATION_DATE.Value = MODIFICATION_DATE;

                        _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", OracleDbType.Varchar2);
                        _MODIFIED_BY.Direction = ParameterDirection.Input;
                        _MODIFIED_BY.Value = MODIFIED_BY;

                        // Process Open|Close Database Connection State
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // Because binding is by name, P_MODIFIED_BY can be added after
                        // P_MODIFICATION_DATE regardless of the order the procedure declares them.
                        _cmdCommand.BindByName = true;

                        // Execute the query
                        _cmdCommand.ExecuteNonQuery();

                        // ExecuteNonQuery fills the output parameters, so the message is available
                        // immediately. Any text other than the literal "null" means the update is
                        // treated as failed.
                        strError = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (strError != null && strError != "null")
                        {
                            // The using blocks would dispose the connection anyway as the
                            // exception leaves them; this Close only releases it a step earlier.
                            _conConnection.Close();
                            throw new Exception(strError);
                        }

                        // Nothing is returned on success; failure is signalled only by exceptions.
                        _conConnection.Close();

                    }
                }
            }
            catch (Exception ex)
            {
                // By the time control arrives here, the using blocks have already disposed the
                // connection and command, so this Close acts on a disposed object.
                _conConnection.Close();               
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        /// <summary>
        /// Insert 
        /// </summary>     
        public string Insert(string ERR_CODE, string ERR_MSG,
                           string NAME, string NAME2, DateTime CREATIONDATE, string CreatedBy)
        {
            // Creates a master policy row through INS_PASSWORD_POLICIES from the two names and the
            // creation audit fields. This method does not return the new row's ID.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        string strError = null;

                        // Initialize connection string
                        _conConnection.ConnectionString = _ConnectionString;

                        // Assign connection to the Command object
                        _cmdCommand.Connection = _conConnection;

                        // Command Type is set to 'Stored Procedure'
                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        // Command Text assigned to the sotred procedure
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES.INS_PASSWORD_POLICIES";

                        // Same Varchar2 error outputs as Update. The caller's values are replaced
                        // after execution.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 4000;
                        _ERR_CODE.Value = ERR_CODE;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = ERR_MSG;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME_2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2;

                        // The creation date comes from the caller and is sent as an Oracle Date.
                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = CREATIONDATE;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CreatedBy;


                        // Process Open|Close Database Connection State
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // Set after every parameter has been added and before execution, which is
                        // the only point where the binding mode is used.
                        _cmdCommand.BindByName = true;

                        // Execute the query
                        _cmdCommand.ExecuteNonQuery();

                        strError = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        // The same literal "null" test as the other methods decides between
                        // returning and throwing.
                        if (strError != null && strError != "null")
                        {
                            // Unlike most sibling methods, this path does not close the connection
                            // before throwing; the using blocks dispose it as the exception
                            // passes.
                            throw new Exception(strError);
                        }

                        _conConnection.Close();

                        // This line is reached only when the message is exactly "null", so a
                        // successful insert returns the string "null", not a C# null or an empty
                        // string. Callers testing the result must compare against that text.
                        return strError;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and rewrapped the same way as in Update.
                _conConnection.Close();
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        /// <summary>
        /// Load Policy Details for selected Policy.
        /// </summary>       
        /// <returns>DataReader to holds the records for Policy</returns>
        public IDataReader LoadPolicyDetails(int POLICY_ID, int Com_ID)
        {
            // Opens the detail rows that belong to master POLICY_ID through
            // GET_PASS_POLICY_DETS_BY_MASTER and returns them unread. The caller must close the
            // reader, which also closes the connection.
            try
            {
                string strError = null;

                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                // Initialize connection string
                _conConnection.ConnectionString = this._ConnectionString;

                // Assign connection to the Command object
                _cmdCommand.Connection = _conConnection;

                // Command Type is set to 'Stored Procedure'
                _cmdCommand.CommandType = CommandType.StoredProcedure;

                // Command Text assigned to the sotred procedure
                _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES.GET_PASS_POLICY_DETS_BY_MASTER";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NVarchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Size = 4000;
                _ERR_CODE.Value = null;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NVarchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 4000;
                _ERR_MSG.Value = null;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                // P_POL_ID is the only input bound, so the procedure receives nothing else to
                // filter by.
                _POLICY_ID = _cmdCommand.Parameters.Add("P_POL_ID", OracleDbType.Int32);
                _POLICY_ID.Direction = ParameterDirection.Input;
                _POLICY_ID.Value = POLICY_ID;              
                // Process Open|Close Database Connection State
                UtilitiesDAL.ProcessConnection(_conConnection);

                _cmdCommand.BindByName = true;

                // A failure inside ExecuteReader leaves the field holding whatever reader it had
                // before this call.
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                strError = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                if (strError != null && strError != "null")
                {
                    _conConnection.Close();
                    throw new Exception(strError);
                }

                // The reader is returned open and positioned before its first row.
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Disposal runs only while the connection is still open. On the error-message path
                // the connection was already closed above, so only the reader block below applies
                // there.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }
                // When a reader exists, closing it also closes its connection through
                // CloseConnection.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }

                // Rethrows with only the original message and inner exception, without calling
                // WriteErrorLog, so failures here are not written by that logger.
                throw new Exception(ex.Message, ex.InnerException);
            }

        }
        /// <summary>
        /// Delete 
        /// </summary>     
        public string Delete(int ID)
        {
            // Removes a master policy row by ID through DEL_PASSWORD_POLICIES. Detail rows are
            // removed separately through DeleteDetails; this method makes no call for them.
            _conConnection = new OracleConnection();

            _cmdCommand = new OracleCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        string strError = null;

                        // Initialize connection string
                        _conConnection.ConnectionString = _ConnectionString;

                        // Assign connection to the Command object
                        _cmdCommand.Connection = _conConnection;

                        // Command Type is set to 'Stored Procedure'
                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        // Command Text assigned to the sotred procedure
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES.DEL_PASSWORD_POLICIES";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NVarchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        // Value is set before Size here, the reverse of most methods; the order of
                        // these two assignments has no effect on the call.
                        _ERR_CODE.Value = null;  
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NVarchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = null;

                        // The master row's ID is the only input bound.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;  

                        // Process Open|Close Database Connection State
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;

                        // Execute the query
                        _cmdCommand.ExecuteNonQuery();

                        // Any text other than the literal "null" is thrown as the failure message.
                        strError = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (strError != null && strError != "null")
                        {
                            _conConnection.Close();
                            throw new Exception(strError);
                        }

                        _conConnection.Close();

                        // As with Insert, success returns the text "null".
                        return strError;
                    }
                }
            }
            catch (Exception ex)
            {
                // Reaches a connection the using blocks have already disposed, then logs and
                // rewraps as elsewhere.
                _conConnection.Close();
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        /// <summary>
        /// Insert Detail Values for Password Policy
        /// </summary>     
        public string InsertDetails(string ERR_CODE, string ERR_MSG, int SAVE_USER_LOG,
                                int PASSWORD_EXPIRY_PERIOD, int PASSWORD_MIN_DIGITS,
                                int PASSWORD_MIN_LENGHT, int PASSWORD_MIN_LOWER, int PASSWORD_MIN_SPECIAL,
                                int PASSWORD_MIN_UPPER, int PASSWORD_REPEAT, int CSR_POLICY_ID,
                                DateTime CREATION_DATE, string CREATED_BY, int Com_ID, int DeatildeMenu)
        {
            // Writes one detail row of password rules for the master policy given in
            // CSR_POLICY_ID, through INS_PASS_POLICY_DETAILS. Each rule value is an int passed
            // through without range checks.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        string strError = null;

                        // Initialize connection string
                        _conConnection.ConnectionString = this._ConnectionString;

                        // Assign connection to the Command object
                        _cmdCommand.Connection = _conConnection;

                        // Command Type is set to 'Stored Procedure'
                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        // Command Text assigned to the sotred procedure
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES.INS_PASS_POLICY_DETAILS";

                        // The caller's ERR_CODE and ERR_MSG values only seed these outputs; the
                        // procedure's values replace them after execution.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 4000;
                        _ERR_CODE.Value = ERR_CODE;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = ERR_MSG;

                        // SAVE_USER_LOG goes out as an Int32. This method does not limit it to any
                        // set of values.
                        _SAVE_USER_LOG = _cmdCommand.Parameters.Add("P_SAVE_USER_LOG", OracleDbType.Int32);
                        _SAVE_USER_LOG.Direction = ParameterDirection.Input;
                        _SAVE_USER_LOG.Value = SAVE_USER_LOG;

                        // Rule counts are sent unchecked: zero or negative numbers reach the
                        // procedure unchanged.
                        _PASSWORD_EXPIRY_PERIOD = _cmdCommand.Parameters.Add("P_PASSWORD_EXPIRY_PERIOD", OracleDbType.Int32);
                        _PASSWORD_EXPIRY_PERIOD.Direction = ParameterDirection.Input;
                        _PASSWORD_EXPIRY_PERIOD.Value = PASSWORD_EXPIRY_PERIOD;

                        _PASSWORD_MIN_DIGITS = _cmdCommand.Parameters.Add("P_PASSWORD_MIN_DIGITS", OracleDbType.Int32);
                        _PASSWORD_MIN_DIGITS.Direction = ParameterDirection.Input;
                        _PASSWORD_MIN_DIGITS.Value = PASSWORD_MIN_DIGITS;

                        // The parameter is matched by the string P_PASSWORD_MIN_LENGHT, so that
                        // spelling must stay exactly as the procedure declares it. Renaming the C#
                        // variable has no effect on binding, but changing the string does.
                        _PASSWORD_MIN_LENGHT = _cmdCommand.Parameters.Add("P_PASSWORD_MIN_LENGHT", OracleDbType.Int32);
                        _PASSWORD_MIN_LENGHT.Direction = ParameterDirection.Input;
                        _PASSWORD_MIN_LENGHT.Value = PASSWORD_MIN_LENGHT;

                        _PASSWORD_MIN_LOWER = _cmdCommand.Parameters.Add("P_PASSWORD_MIN_LOWER", OracleDbType.Int32);
                        _PASSWORD_MIN_LOWER.Direction = ParameterDirection.Input;
                        _PASSWORD_MIN_LOWER.Value = PASSWORD_MIN_LOWER;

                        _PASSWORD_MIN_SPECIAL = _cmdCommand.Parameters.Add("P_PASSWORD_MIN_SPECIAL", OracleDbType.Int32);
                        _PASSWORD_MIN_SPECIAL.Direction = ParameterDirection.Input;
                        _PASSWORD_MIN_SPECIAL.Value = PASSWORD_MIN_SPECIAL;

                        _PASSWORD_MIN_UPPER = _cmdCommand.Parameters.Add("P_PASSWORD_MIN_UPPER", OracleDbType.Int32);
                        _PASSWORD_MIN_UPPER.Direction = ParameterDirection.Input;
                        _PASSWORD_MIN_UPPER.Value = PASSWORD_MIN_UPPER;

                        _PASSWORD_REPEAT = _cmdCommand.Parameters.Add("P_PASSWORD_REPEAT", OracleDbType.Int32);
                        _PASSWORD_REPEAT.Direction = ParameterDirection.Input;
                        _PASSWORD_REPEAT.Value = PASSWORD_REPEAT;

                        // The _POLICY_ID field is reused here for P_CSR_POLICY_ID, the link to the
                        // master row. With binding by name, only the string matters, not which
                        // field holds the parameter.
                        _POLICY_ID = _cmdCommand.Parameters.Add("P_CSR_POLICY_ID", OracleDbType.Int32);
                        _POLICY_ID.Direction = ParameterDirection.Input;
                        _POLICY_ID.Value = CSR_POLICY_ID;                   

                        // The creation audit values come from the caller; the date is sent as an
                        // Oracle Date.
                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = CREATION_DATE;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CREATED_BY;

                        // The detailed-menu flag is sent as given, with no mapping to a fixed set
                        // of values.
                        IS_DETAILED_MENU = _cmdCommand.Parameters.Add("P_IS_DETAILED_MENU", OracleDbType.Int32);
                        IS_DETAILED_MENU.Direction = ParameterDirection.Input;
                        IS_DETAILED_MENU.Value = DeatildeMenu;

                        // Process Open|Close Database Connection State
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // Needed because the parameters were added in an order of this method's
                        // choosing, not the procedure's.
                        _cmdCommand.BindByName = true;

                        // Execute the query
                        _cmdCommand.ExecuteNonQuery();

                        // The outputs are set by ExecuteNonQuery; a message other than "null" is
                        // thrown.
                        strError = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (strError != null && strError != "null")
                        {
                            _conConnection.Close();
                            throw new Exception(strError);
                        }

                        _conConnection.Close();

                        // A successful call returns the text "null".
                        return strError;
                    }
                }
            }
            catch (Exception ex)
            {
                // There is no Close here, because the using blocks have disposed the connection
                // before the catch runs. The error is logged and rethrown like in the other write
                // methods.
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        /// <summary>
        /// Update 
        /// </summary>        
        public void UpdateDetails(string ERR_CODE, string ERR_MSG, int ID, int SAVE_USER_LOG,
                                int PASSWORD_EXPIRY_PERIOD, int PASSWORD_MIN_DIGITS,
                                int PASSWORD_MIN_LENGHT, int PASSWORD_MIN_LOWER, int PASSWORD_MIN_SPECIAL,
                                int PASSWORD_MIN_UPPER, int PASSWORD_REPEAT, int CSR_POLICY_ID,
                                DateTime Modification_Date, string MODIFY_BY, int Com_ID, int DeatildeMenu)
        {
            // Rewrites the detail row identified by ID through UPD_PASS_POLICY_DETAILS. It sends
            // the same rule values as InsertDetails, with modification audit fields in place of
            // the creation ones.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        string strError = null;

                        // Initialize connection string
                        _conConnection.ConnectionString = this._ConnectionString;

                        // Assign connection to the Command object
                        _cmdCommand.Connection = _conConnection;

                        // Command Type is set to 'Stored Procedure'
                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        // Command Text assigned to the sotred procedure
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES.UPD_PASS_POLICY_DETAILS";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 4000;
                        _ERR_CODE.Value = ERR_CODE;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = ERR_MSG;

                        // P_ID is the detail row's own ID, not the master policy ID.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _SAVE_USER_LOG = _cmdCommand.Parameters.Add("P_SAVE_USER_LOG", OracleDbType.Int32);
                        _SAVE_USER_LOG.Direction = ParameterDirection.Input;
                        _SAVE_USER_LOG.Value = SAVE_USER_LOG;

                        _PASSWORD_EXPIRY_PERIOD = _cmdCommand.Parameters.Add("P_PASSWORD_EXPIRY_PERIOD", OracleDbType.Int32);
                        _PASSWORD_EXPIRY_PERIOD.Direction = ParameterDirection.Input;
                        _PASSWORD_EXPIRY_PERIOD.Value = PASSWORD_EXPIRY_PERIOD;

                        _PASSWORD_MIN_DIGITS = _cmdCommand.Parameters.Add("P_PASSWORD_MIN_DIGITS", OracleDbType.Int32);
                        _PASSWORD_MIN_DIGITS.Direction = ParameterDirection.Input;
                        _PASSWORD_MIN_DIGITS.Value = PASSWORD_MIN_DIGITS;

                        _PASSWORD_MIN_LENGHT = _cmdCommand.Parameters.Add("P_PASSWORD_MIN_LENGHT", OracleDbType.Int32);
                        _PASSWORD_MIN_LENGHT.Direction = ParameterDirection.Input;
                        _PASSWORD_MIN_LENGHT.Value = PASSWORD_MIN_LENGHT;

                        _PASSWORD_MIN_LOWER = _cmdCommand.Parameters.Add("P_PASSWORD_MIN_LOWER", OracleDbType.Int32);
                        _PASSWORD_MIN_LOWER.Direction = ParameterDirection.Input;
                        _PASSWORD_MIN_LOWER.Value = PASSWORD_MIN_LOWER;

                        _PASSWORD_MIN_SPECIAL = _cmdCommand.Parameters.Add("P_PASSWORD_MIN_SPECIAL", OracleDbType.Int32);
                        _PASSWORD_MIN_SPECIAL.Direction = ParameterDirection.Input;
                        _PASSWORD_MIN_SPECIAL.Value = PASSWORD_MIN_SPECIAL;

                        _PASSWORD_MIN_UPPER = _cmdCommand.Parameters.Add("P_PASSWORD_MIN_UPPER", OracleDbType.Int32);
                        _PASSWORD_MIN_UPPER.Direction = ParameterDirection.Input;
                        _PASSWORD_MIN_UPPER.Value = PASSWORD_MIN_UPPER;

                        _PASSWORD_REPEAT = _cmdCommand.Parameters.Add("P_PASSWORD_REPEAT", OracleDbType.Int32);
                        _PASSWORD_REPEAT.Direction = ParameterDirection.Input;
                        _PASSWORD_REPEAT.Value = PASSWORD_REPEAT;

                        // The _CREATION_DATE and _CREATED_BY fields are reused for the
                        // modification parameters. The names P_MODIFICATION_DATE and P_MODIFIED_BY
                        // decide what the procedure receives, and after the call these fields hold
                        // the modification parameters.
                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", OracleDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = Modification_Date;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", OracleDbType.Varchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = MODIFY_BY;

                        // Same flag as in InsertDetails, so a detail row can switch its
                        // detailed-menu setting through an update.
                        IS_DETAILED_MENU = _cmdCommand.Parameters.Add("P_IS_DETAILED_MENU", OracleDbType.Int32);
                        IS_DETAILED_MENU.Direction = ParameterDirection.Input;
                        IS_DETAILED_MENU.Value = DeatildeMenu;

                        // Process Open|Close Database Connection State
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;

                        // Execute the query
                        _cmdCommand.ExecuteNonQuery();

                        // Success again means the message text is exactly "null"; nothing is
                        // returned on success.
                        strError = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (strError != null && strError != "null")
                        {
                            _conConnection.Close();
                            throw new Exception(strError);
                        }

                        _conConnection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // The using blocks have already disposed the connection when this Close runs; the
                // error is then logged and rewrapped.
                _conConnection.Close();
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        /// <summary>
        /// Delete 
        /// </summary>     
        public string DeleteDetails(int ID, int Com_ID)
        {
            // Deletes one detail row by its own ID through DEL_PASS_POLICY_DETAILS, not by the
            // master policy ID, and returns the text "null" on success.
            _conConnection = new OracleConnection();

            _cmdCommand = new OracleCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        string strError = null;

                        // Initialize connection string
                        _conConnection.ConnectionString = this._ConnectionString;

                        // Assign connection to the Command object
                        _cmdCommand.Connection = _conConnection;

                        // Command Type is set to 'Stored Procedure'
                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        // Command Text assigned to the sotred procedure
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES.DEL_PASS_POLICY_DETAILS";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NVarchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NVarchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = null;

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        // The detail row's ID is the only input bound.
                        _ID.Value = ID;

                        // Process Open|Close Database Connection State
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;

                        // Execute the query
                        _cmdCommand.ExecuteNonQuery();

                        // The same literal "null" test decides between returning and throwing.
                        strError = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (strError != null && strError != "null")
                        {
                            _conConnection.Close();
                            throw new Exception(strError);
                        }

                        _conConnection.Close();

                        // Reached only on success, so the value returned is always the text
                        // "null".
                        return strError;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        /// <summary>
        /// Get Policy Detail
        /// </summary>       
        public void getPolicyPasswordDetail(ref int ID, ref int SAVE_USER_LOG, ref int PASSWORD_EXPIRY_PERIOD, ref int PASSWORD_MIN_DIGITS, 
                                           ref int PASSWORD_MIN_LENGHT, ref int PASSWORD_MIN_LOWER, ref int PASSWORD_MIN_SPECIAL,
                                           ref int PASSWORD_MIN_UPPER, ref int PASSWORD_REPEAT, ref int Com_ID,
                                           ref int DETAILED_MENU)
        {
            // Loads one detail row through GET_PASS_POLICY_DETAILS and copies its rule values into
            // the ref arguments. ID goes in as the lookup key and is overwritten with the row's
            // ID. With an empty result, every ref argument keeps its incoming value.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        string strError = null;

                        // Initialize connection string
                        _conConnection.ConnectionString = _ConnectionString;

                        // Assign connection to the Command object
                        _cmdCommand.Connection = _conConnection;

                        // Command Type is set to 'Stored Procedure'
                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        // Command Text assigned to the sotred procedure
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES.GET_PASS_POLICY_DETAILS";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NVarchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 4000;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NVarchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = null;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        // The int ID is bound with the NVarchar2 type under the name P_ID, through
                        // the field named _POLICY_ID.
                        _POLICY_ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.NVarchar2);
                        _POLICY_ID.Direction = ParameterDirection.Input;
                        _POLICY_ID.Value = ID;

                        
                        // Process Open|Close Database Connection State
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;

                        // The ref cursor becomes this reader's rows, and at most the first row is
                        // used below.
                        _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                        // Read records from OracleDataReader
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();

                            // Every column is converted with Convert.ToInt32 without a DBNull
                            // check, so a NULL in any of these ten columns throws
                            // InvalidCastException and the call fails through the catch. Values
                            // assigned before the failing column stay assigned.
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            PASSWORD_EXPIRY_PERIOD = Convert.ToInt32(_dtrDataReader["PASSWORD_EXPIRY_PERIOD"]);
                            PASSWORD_MIN_DIGITS = Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_DIGITS"]);
                            PASSWORD_MIN_LENGHT = Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_LENGHT"]);
                            PASSWORD_MIN_LOWER = Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_LOWER"]);
                            PASSWORD_MIN_SPECIAL = Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_SPECIAL"]);
                            PASSWORD_MIN_UPPER = Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_UPPER"]);
                            PASSWORD_REPEAT = Convert.ToInt32(_dtrDataReader["PASSWORD_REPEAT"]);
                            SAVE_USER_LOG = Convert.ToInt32(_dtrDataReader["SAVE_USER_LOG"]);
                            // The IS_DETAILED_MENU column fills DETAILED_MENU, the same value that
                            // InsertDetails and UpdateDetails send as DeatildeMenu.
                            DETAILED_MENU = Convert.ToInt32(_dtrDataReader["IS_DETAILED_MENU"]);

                        }

                        // The message is checked after the ref arguments are filled, so a failure
                        // reported here still leaves them overwritten.
                        strError = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (strError != null && strError != "null")
                        {
                            _conConnection.Close();
                            throw new Exception(strError);
                        }
                        // Clean-up
                        _dtrDataReader.Close();
                        // These calls run inside the using blocks, so the connection is disposed
                        // here and again when the block ends; closing the reader already closed it
                        // through CloseConnection.
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and rewrapped like the other methods, with only the inner exception kept.
                _conConnection.Close();
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        /// <summary>
        /// Load Policy by ID.
        /// </summary>       
        /// <returns>DataReader to holds the records for Policy</returns>
        public OracleDataReader LoadPolicyByID(ref int ID, ref string NAME, ref string NAME_2, ref DateTime CreationDate, ref string CreatedBy)
        {
            // Looks up a master row by ID through GET_PSWRD_POLICIES_ID, copies its first row into
            // the ref arguments, and also returns the open reader. Read() has already consumed
            // that first row, so a caller reading the returned reader starts at the second row, if
            // there is one. The caller still has to close the reader to release the connection.
            try
            {
                string strError = null;

                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

                // Initialize connection string
                _conConnection.ConnectionString = this._ConnectionString;

                // Assign connection to the Command object
                _cmdCommand.Connection = _conConnection;

                // Command Type is set to 'Stored Procedure'
                _cmdCommand.CommandType = CommandType.StoredProcedure;

                // Command Text assigned to the sotred procedure
                _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES.GET_PSWRD_POLICIES_ID";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NVarchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NVarchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 4000;
                _ERR_MSG.Value = null;

                // ID is both the lookup key sent as P_ID and, after the read, the value copied
                // back from the row.
                _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = ID;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                 
                // Process Open|Close Database Connection State
                UtilitiesDAL.ProcessConnection(_conConnection);

                _cmdCommand.BindByName = true;

                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                // Read records from OracleDataReader
                if (_dtrDataReader.HasRows)
                {
                    // Only one row is copied into the ref arguments; the reader stays open for the
                    // caller.
                    _dtrDataReader.Read();
                     
                    ID = Convert.ToInt32(_dtrDataReader["ID"]);
                    // NAME uses ToString without a DBNull check; DBNull.ToString() returns an
                    // empty string, so a NULL name becomes "" just like NAME_2 and CreatedBy.
                    NAME = _dtrDataReader["NAME"].ToString();
                    NAME_2 = _dtrDataReader["NAME_2"] != DBNull.Value ? _dtrDataReader["NAME_2"].ToString() : string.Empty;
                    // Same text round trip as in getPolicyDetail: a NULL date becomes
                    // DateTime.MinValue, and other values are parsed under the current culture.
                    CreationDate = Convert.ToDateTime(_dtrDataReader["CREATION_DATE"] != DBNull.Value ? _dtrDataReader["CREATION_DATE"].ToString() : null);
                    CreatedBy = _dtrDataReader["CREATED_BY"] != DBNull.Value ? _dtrDataReader["CREATED_BY"].ToString() : string.Empty;
                }
                // This check runs after the ref arguments are written, so they already hold the
                // row's values if an error message is reported.
                strError = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                if (strError != null && strError != "null")
                {
                    _conConnection.Close();
                    throw new Exception(strError);
                }

                // Returned open and already advanced past the first row. Closing it also closes
                // the connection through CloseConnection.
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Cleanup runs only while the connection is still open. On the error-message path
                // the connection was closed above, so only the reader is handled below.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }
                // When the reader exists, closing it also closes its connection through
                // CloseConnection.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // As in LoadPolicyDetails, the failure is rethrown without going through
                // WriteErrorLog, and only the message and inner exception are kept.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        #endregion Functions

    }
}
