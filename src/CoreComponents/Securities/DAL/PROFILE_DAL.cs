/*
 * Reads and writes security profiles and their per-profile settings (login attempts, session
 * limit, lockout values, default language) through Oracle stored procedures, mostly in
 * IDPKG_SECURITY_POLICIES and one in DBPKG_SECURITY_BUSINESS. Every public method follows the same
 * sequence: build a new connection and command into the shared instance fields, add the
 * P_ERROR_CODE and P_ERROR_MSG output parameters and the method's inputs, call
 * UtilitiesDAL.ProcessConnection, switch on name binding, then execute. After most calls, any
 * P_ERROR_MSG other than the text "null" is turned into an exception. Query methods either return
 * a live IDataReader that closes its connection when the reader is closed, or copy the first row
 * into ref/out arguments. Failures are rethrown as new exceptions, in most methods with a message
 * produced by LogLibrary.WriteErrorLog.
 */
using System;
using OBRITIX.Framework.Common;
using System.Data.OleDb;
using System.Data;
using System.Data.SqlClient;
using Oracle.DataAccess.Client;
using JalvoTro.DAL;

namespace CoreComponents.Securities.DAL
{
    /// <summary>
    /// Holds no state between calls beyond the fields below, which each method overwrites at its
    /// start. Two calls running at the same time on one instance would therefore replace each
    /// other's connection, command and reader.
    /// </summary>
    internal class PROFILE_DAL
    {
        /// <summary>
        /// Field initialiser, so the connection string is read from
        /// UtilitiesDAL.OracleConnectionString once, when the instance is built. An instance
        /// created before that value changes keeps the old string.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.OracleConnectionString;
        /// <summary>
        /// Each method assigns a new connection and command here before doing anything else. The
        /// reader field is set only by the methods that call ExecuteReader.
        /// </summary>
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        private OracleDataReader _dtrDataReader;
        private OracleDataAdapter _dataAdapter;
        private OracleParameter _RefCursor;
        /// <summary>
        /// Handles to the parameters of the command being built; they matter only while one method
        /// runs. The same field is reused for different procedure parameter names, for example
        /// _PROFILE_ID becomes P_PROF_ID, P_ID, P_CSR_PROFILE_ID or P_CSR_PROF_ID depending on the
        /// method.
        /// </summary>
        private OracleParameter _ERR_MSG;
        private OracleParameter _ERR_CODE;
        private OracleParameter _ID;
        private OracleParameter _MODIFIED_BY;
        private OracleParameter _MODIFICATION_DATE;
        private OracleParameter _NAME;
        private OracleParameter _NAME2;
        private OracleParameter _CREATION_DATE;
        private OracleParameter _CREATED_BY;
        private OracleParameter _PROFILE_NAME;
        private OracleParameter _COMPANY_ID;
        private OracleParameter _PROFILE_ID;
        private OracleParameter _PASSWORD_LOGIN_ATTEMPTS;
        private OracleParameter _MAX_NO_OF_SESSION;
        private OracleParameter _LOCKOUT_DURATION;
        private OracleParameter _RESET_LOCKOUT;
        private OracleParameter _DEFAULT_LANGUAGE;

        /// <summary>
        /// Looks up profiles by name, optionally limited to one company, and returns an open reader
        /// over the procedure's ref cursor. The caller owns the reader and must close it, because
        /// that close is what releases the connection.
        /// </summary>
        public IDataReader LoadProfileByName(string ProfileName, int? Com_ID)
        {
            try
            {
                string strErrMsg = null;
                // Fresh objects for this call replace whatever a previous call left in the fields.
                _conConnection = new OracleConnection(); _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES.GET_PROFILES_BY_NAME";

                // Output string parameters need a Size so the provider can allocate room for the
                // returned text; 4000 characters is used for both error outputs here.
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;

                // The ref cursor output is what ExecuteReader exposes as the rows of the returned
                // reader.
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                // Bound as NVarchar2 here, while the insert and update procedures receive P_NAME
                // as Varchar2.
                _PROFILE_NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.NVarchar2);
                _PROFILE_NAME.Direction = ParameterDirection.Input;
                _PROFILE_NAME.Value = ProfileName; ;

                _COMPANY_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _COMPANY_ID.Direction = ParameterDirection.Input;
                // A null company id is sent as DBNull.Value, so the procedure receives SQL NULL;
                // for example Com_ID = 7 sends 7, and Com_ID = null sends NULL.
                _COMPANY_ID.Value = Com_ID.HasValue ? (object)Com_ID.Value : DBNull.Value;
                // Runs after all parameters are attached and before execution. No Open call
                // appears in this class, so the command runs on whatever state ProcessConnection
                // leaves the connection in.
                UtilitiesDAL.ProcessConnection(_conConnection);
                // ODP.NET binds parameters by position unless BindByName is true. With it set, the
                // order of the Add calls above does not have to match the procedure's parameter
                // order.
                _cmdCommand.BindByName = true;

                // With CommandBehavior.CloseConnection, closing the returned reader also closes
                // the connection, which is how the connection is released once the reader leaves
                // this method.
                _dtrDataReader =
                    _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // The code treats the text "null" as "no error". Any other text, including an
                // empty string, counts as an error message and is thrown.
                strErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                if (strErrMsg != null && strErrMsg != "null")
                {
                    // Closing here, before the throw, releases the connection; the catch below
                    // then finds it no longer open and skips its own cleanup.
                    _conConnection.Close();
                    throw new Exception(strErrMsg);
                }

                // Returned while still open; nothing in this method closes it on the success path.
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Connection and command are disposed only if the connection is still open. After
                // the explicit close above they are left to the garbage collector.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }
                // Closes whatever reader the field holds, so a half-built result does not keep the
                // connection busy.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // Unlike most methods in this class, this one does not call
                // LogLibrary.WriteErrorLog. It builds a new exception from the message and inner
                // exception of the caught one.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Runs the same by-name lookup as LoadProfileByName but copies the first row into the ref
        /// arguments instead of returning a reader. ProfileName and Com_ID act only as inputs; the
        /// other ref arguments are overwritten only when a row comes back.
        /// </summary>
        public void GetProfileDetail(ref string ProfileName, ref int ID, ref string Name, ref string Name2,
            ref string COMPANY_NAME, ref int COMPANY_ID, ref DateTime Creation_Date, ref string Created_By, ref int Com_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                // The nested using blocks dispose the connection and command when the block exits,
                // whether it finishes normally or throws.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        string strErrMsg = null;
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES.GET_PROFILES_BY_NAME";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        _PROFILE_NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.NVarchar2);
                        _PROFILE_NAME.Direction = ParameterDirection.Input;
                        _PROFILE_NAME.Value = ProfileName; ;

                        _COMPANY_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _COMPANY_ID.Direction = ParameterDirection.Input;
                        // Com_ID is a plain int here, so a value is always sent. There is no
                        // DBNull path as there is in LoadProfileByName.
                        _COMPANY_ID.Value = Com_ID;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        _dtrDataReader = 
                            _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        // Only the first row is read. With no rows, every ref argument keeps the
                        // value the caller passed in, and no error is raised unless P_ERROR_MSG
                        // carries one.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            // Convert.ToInt32 throws InvalidCastException on DBNull, so a NULL ID
                            // or CRG_COM_ID ends in the catch block. The string columns below fall
                            // back to "" instead.
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            Name = (_dtrDataReader["NAME"]) != DBNull.Value ? ((string)_dtrDataReader["NAME"]) : "";
                            Name2 = (_dtrDataReader["NAME_2"]) != DBNull.Value ? ((string)_dtrDataReader["NAME_2"]) : "";
                            COMPANY_NAME = (_dtrDataReader["COMPANY_NAME"]) != DBNull.Value ? ((string)_dtrDataReader["COMPANY_NAME"]) : "";
                            COMPANY_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            // A NULL date becomes a null string, and Convert.ToDateTime of a null
                            // string yields DateTime.MinValue. A non-null date goes through
                            // ToString and is parsed back using the current culture's date format.
                            Creation_Date = Convert.ToDateTime(_dtrDataReader["CREATION_DATE"] != DBNull.Value ? _dtrDataReader["CREATION_DATE"].ToString() : null);
                            Created_By = (_dtrDataReader["CREATED_BY"]) != DBNull.Value ? ((string)_dtrDataReader["CREATED_BY"]) : "";
                        }

                        // The error output is read while the reader is still open, before the
                        // reader is closed just below.
                        strErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        if (strErrMsg != null && strErrMsg != "null")
                        {
                            _conConnection.Close();
                            _conConnection.Dispose();
                            // This exception is caught by the handler below, which logs it and
                            // wraps it again.
                            throw new Exception(strErrMsg);
                        }

                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception ex) {
                // WriteErrorLog's return value becomes the new message, and only the inner
                // exception of the caught one is carried along.
                _conConnection.Close();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Creates a profile row from a name, a second name, a company and the creation audit
        /// values. It returns the error-message text on success, which past the check can only be
        /// the "null" text or null.
        /// </summary>
        public string Insert(string ERR_CODE, string ERR_MSG, string NAME, string NAME2, int Comany_ID, 
            DateTime CREATIONDATE, string CreatedBy)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        string strErrMsg = null;
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES.INS_CSR_PROFILES";
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        // Bound as Varchar2, whereas the lookup procedures receive P_NAME as
                        // NVarchar2.
                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME; ;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME_2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2; ;

                        _COMPANY_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _COMPANY_ID.Direction = ParameterDirection.Input;
                        _COMPANY_ID.Value = Comany_ID;

                        // The DateTime is passed as an Oracle DATE.
                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = CREATIONDATE;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CreatedBy;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        // No result set is expected; the only outputs are the two error
                        // parameters.
                        _cmdCommand.ExecuteNonQuery();
                        strErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (strErrMsg != null && strErrMsg != "null")
                        {
                            _conConnection.Close();
                            throw new Exception(strErrMsg);
                        }

                        _conConnection.Close();
                        // Because any other message was thrown, the value returned here never
                        // describes an error.
                        return strErrMsg;
                    }
                }
            }
            catch (Exception ex)
            {    
                // The connection is not closed here; the using blocks have already disposed it by
                // the time control reaches this handler.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Updates the profile row identified by ID with new names, company and modification audit
        /// values. ERR_CODE and ERR_MSG from the caller are placed as the starting values of the
        /// two output parameters.
        /// </summary>
        public void Update(string ERR_CODE, string ERR_MSG, int ID, string NAME, string NAME2,
            int Company_ID, string MODIFIED_BY, DateTime MODIFICATION_DATE)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        string strErrMsg = null;
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES.UPD_CSR_PROFILES";
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        // These are output-direction parameters, so the procedure's result
                        // replaces the caller-supplied starting value.
                        _ERR_CODE.Value = ERR_CODE;
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = ERR_MSG;
                        _ERR_MSG.Size = 4000;

                        // P_ID selects the row to change.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME; ;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME_2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2; ;

                        _COMPANY_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _COMPANY_ID.Direction = ParameterDirection.Input;
                        _COMPANY_ID.Value = Company_ID;

                        _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", OracleDbType.Date);
                        _MODIFICATION_DATE.Direction = ParameterDirection.Input;
                        _MODIFICATION_DATE.Value = MODIFICATION_DATE;

                        _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", OracleDbType.Varchar2);
                        _MODIFIED_BY.Direction = ParameterDirection.Input;
                        _MODIFIED_BY.Value = MODIFIED_BY;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        // Same error rule as the other methods: any text other than "null" in
                        // P_ERROR_MSG is thrown.
                        _cmdCommand.ExecuteNonQuery();
                        strErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (strErrMsg != null && strErrMsg != "null")
                        {
                            _conConnection.Close();
                            throw new Exception(strErrMsg);
                        }

                        _conConnection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Closes before wrapping the exception. As in the other using-based methods, the
                // connection may already be disposed at this point.
                _conConnection.Close();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Returns an open reader over the settings stored for one profile id. As with
        /// LoadProfileByName, the caller must close the reader to release the connection.
        /// </summary>
        public IDataReader LoadProfileDetailsByName(int Profile_ID)
        {
            try
            {
                string strErrMsg = null;
                _conConnection = new OracleConnection(); _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES.GET_PROFILE_DETAILS";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                // The int profile id is passed to a parameter declared NVarchar2.
                _PROFILE_ID = _cmdCommand.Parameters.Add("P_PROF_ID", OracleDbType.NVarchar2);
                _PROFILE_ID.Direction = ParameterDirection.Input;
                _PROFILE_ID.Value = Profile_ID;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;

                _dtrDataReader =
                    _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // The error output is checked right after the reader opens, before any row has
                // been consumed.
                strErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                if (strErrMsg != null && strErrMsg != "null")
                {
                    _conConnection.Close();
                    throw new Exception(strErrMsg);
                }

                // The connection stays open until the caller closes this reader.
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // The reader is not closed here, only the connection, and the exception is logged
                // through LogLibrary.WriteErrorLog.
                _conConnection.Close();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Fetches one profile's settings into the ref arguments. Profile_ID serves as the lookup
        /// key and is then overwritten with the ID column of the returned row.
        /// </summary>
        public void GetProfileUsersDetail(ref int Profile_ID, ref int PASSWORD_LOGIN_ATTEMPTS, ref int MAX_NO_OF_SESSION,
            ref int LOCKOUT_DURATION, ref int RESET_LOCKOUT, ref int DEFAULT_LANGUAGE, ref int Com_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        string strErrMsg = null;
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        // This procedure lives in DBPKG_SECURITY_BUSINESS, not in
                        // IDPKG_SECURITY_POLICIES like the rest.
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.GET_PROFILE_DETAILS";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        _PROFILE_ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.NVarchar2);
                        _PROFILE_ID.Direction = ParameterDirection.Input;
                        // The int is passed to a parameter declared NVarchar2, the same way
                        // LoadProfileDetailsByName passes it.
                        _PROFILE_ID.Value = Profile_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        _dtrDataReader = 
                            _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        // Only the first row is used. With no rows, every ref argument keeps its
                        // incoming value.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            Profile_ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            // Each setting goes through Convert.ToInt32, so a NULL in any of these
                            // columns throws InvalidCastException and ends up in the catch below.
                            PASSWORD_LOGIN_ATTEMPTS = Convert.ToInt32(_dtrDataReader["PASSWORD_LOGIN_ATTEMPTS"]);
                            MAX_NO_OF_SESSION = Convert.ToInt32(_dtrDataReader["MAX_NO_OF_SESSION"]);
                            LOCKOUT_DURATION = Convert.ToInt32(_dtrDataReader["LOCKOUT_DURATION"]);
                            RESET_LOCKOUT = Convert.ToInt32(_dtrDataReader["RESET_LOCKOUT"]);
                            DEFAULT_LANGUAGE = Convert.ToInt32(_dtrDataReader["DEFAULT_LANGUAGE"]);
                        }

                        // Here the error check runs before the reader is closed. On the error path
                        // the reader is left to be released with the disposed command and
                        // connection.
                        strErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (strErrMsg != null && strErrMsg != "null")
                        {
                            _conConnection.Close();
                            _conConnection.Dispose();
                            throw new Exception(strErrMsg);
                        }

                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // Closes and disposes the connection, then logs and wraps the exception.
                _conConnection.Close();
                _conConnection.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Asks the database for the first profile of a company that has details and returns its
        /// id. The id is delivered both through the out argument and as the return value.
        /// </summary>
        public int LoadProfileDetailsByID(out int Profile_ID, int CRG_COM_ID)
        {
            try
            {
                _conConnection = new OracleConnection(); _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES.GET_FIRST_PROFILE_WITH_DETAILS";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;

                // The profile id comes back as an NVarchar2 output string, not through a cursor,
                // so it has to be parsed below.
                _PROFILE_ID = _cmdCommand.Parameters.Add("P_CSR_PROFILE_ID", OracleDbType.NVarchar2);
                _PROFILE_ID.Direction = ParameterDirection.Output;
                _PROFILE_ID.Value = null;
                _PROFILE_ID.Size = 4000;

                _COMPANY_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _COMPANY_ID.Direction = ParameterDirection.Input;
                _COMPANY_ID.Value = CRG_COM_ID;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;

                _cmdCommand.ExecuteNonQuery();
                // Parses the text of the output parameter, so "42" gives 42. Text that is not a
                // whole number, such as the "null" text the other methods treat as no error, makes
                // Int32.Parse throw FormatException, which the catch below wraps. P_ERROR_MSG is
                // not examined in this method.
                Profile_ID = Int32.Parse(_cmdCommand.Parameters["P_CSR_PROFILE_ID"].Value.ToString());
                _conConnection.Close();
                _conConnection.Dispose();
                // On success the connection is closed and disposed explicitly, since this method
                // uses no using block.
                return Profile_ID;
            }
            catch (Exception ex)
            {
                // Only closes the connection before logging and wrapping; it does not dispose it.
                _conConnection.Close();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Stores a set of settings for an existing profile. PROFILE_ID ties the new row to the
        /// profile, and the creation date and user are recorded with it. The same success-return
        /// rule applies as in Insert.
        /// </summary>
        public string InsertProfileDetails(string ERR_CODE, string ERR_MSG, int PASSWORD_LOGIN_ATTEMPTS,
            int MAX_NO_OF_SESSION, int LOCKOUT_DURATION, int RESET_LOCKOUT, int DEFAULT_LANGUAGE, 
            int PROFILE_ID, DateTime CREATIONDATE, string CreatedBy, int Com_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        string strErrMsg = null;
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES.INS_PROFILE_DETAILS";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        _PASSWORD_LOGIN_ATTEMPTS = _cmdCommand.Parameters.Add("P_PASSWORD_LOGIN_ATTEMPTS", OracleDbType.Int32);
                        _PASSWORD_LOGIN_ATTEMPTS.Direction = ParameterDirection.Input;
                        _PASSWORD_LOGIN_ATTEMPTS.Value = PASSWORD_LOGIN_ATTEMPTS; ;

                        _MAX_NO_OF_SESSION = _cmdCommand.Parameters.Add("P_MAX_NO_OF_SESSION", OracleDbType.Int32);
                        _MAX_NO_OF_SESSION.Direction = ParameterDirection.Input;
                        _MAX_NO_OF_SESSION.Value = MAX_NO_OF_SESSION; ;

                        _LOCKOUT_DURATION = _cmdCommand.Parameters.Add("P_LOCKOUT_DURATION", OracleDbType.Int32);
                        _LOCKOUT_DURATION.Direction = ParameterDirection.Input;
                        _LOCKOUT_DURATION.Value = LOCKOUT_DURATION; ;

                        _RESET_LOCKOUT = _cmdCommand.Parameters.Add("P_RESET_LOCKOUT", OracleDbType.Int32);
                        _RESET_LOCKOUT.Direction = ParameterDirection.Input;
                        _RESET_LOCKOUT.Value = RESET_LOCKOUT; ;

                        _DEFAULT_LANGUAGE = _cmdCommand.Parameters.Add("P_DEFAULT_LANGUAGE", OracleDbType.Int32);
                        _DEFAULT_LANGUAGE.Direction = ParameterDirection.Input;
                        _DEFAULT_LANGUAGE.Value = DEFAULT_LANGUAGE;

                        // Note the parameter name P_CSR_PROF_ID, which differs from the P_PROF_ID
                        // and P_ID used by the detail lookups.
                        _PROFILE_ID = _cmdCommand.Parameters.Add("P_CSR_PROF_ID", OracleDbType.Int32);
                        _PROFILE_ID.Direction = ParameterDirection.Input;
                        _PROFILE_ID.Value = PROFILE_ID;

                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = CREATIONDATE;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CreatedBy;

                        _COMPANY_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _COMPANY_ID.Direction = ParameterDirection.Input;
                        _COMPANY_ID.Value = Com_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        // Only the two error outputs come back from this call.
                        _cmdCommand.ExecuteNonQuery();
                        strErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (strErrMsg != null && strErrMsg != "null")
                        {
                            _conConnection.Close();
                            throw new Exception(strErrMsg);
                        }

                        _conConnection.Close();
                        // Past the check, only the "null" text or null can be returned.
                        return strErrMsg;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Rewrites the settings row identified by ID and records who changed it and when. The
        /// return follows the same rule as InsertProfileDetails.
        /// </summary>
        public string UpdateProfileDetails(string ERR_CODE, string ERR_MSG, int ID, int PASSWORD_LOGIN_ATTEMPTS,
            int MAX_NO_OF_SESSION, int LOCKOUT_DURATION, int RESET_LOCKOUT, int DEFAULT_LANGUAGE,
            DateTime Modification_Date, string Modify_By, int Com_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        string strErrMsg = null;
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES.UPD_PROFILE_DETAILS";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        // P_ID identifies the settings row, not the profile.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _PASSWORD_LOGIN_ATTEMPTS = _cmdCommand.Parameters.Add("P_PASSWORD_LOGIN_ATTEMPTS", OracleDbType.Int32);
                        _PASSWORD_LOGIN_ATTEMPTS.Direction = ParameterDirection.Input;
                        _PASSWORD_LOGIN_ATTEMPTS.Value = PASSWORD_LOGIN_ATTEMPTS; ;

                        _MAX_NO_OF_SESSION = _cmdCommand.Parameters.Add("P_MAX_NO_OF_SESSION", OracleDbType.Int32);
                        _MAX_NO_OF_SESSION.Direction = ParameterDirection.Input;
                        _MAX_NO_OF_SESSION.Value = MAX_NO_OF_SESSION; ;

                        _LOCKOUT_DURATION = _cmdCommand.Parameters.Add("P_LOCKOUT_DURATION", OracleDbType.Int32);
                        _LOCKOUT_DURATION.Direction = ParameterDirection.Input;
                        _LOCKOUT_DURATION.Value = LOCKOUT_DURATION; ;

                        _RESET_LOCKOUT = _cmdCommand.Parameters.Add("P_RESET_LOCKOUT", OracleDbType.Int32);
                        _RESET_LOCKOUT.Direction = ParameterDirection.Input;
                        _RESET_LOCKOUT.Value = RESET_LOCKOUT; ;

                        _DEFAULT_LANGUAGE = _cmdCommand.Parameters.Add("P_DEFAULT_LANGUAGE", OracleDbType.Int32);
                        _DEFAULT_LANGUAGE.Direction = ParameterDirection.Input;
                        _DEFAULT_LANGUAGE.Value = DEFAULT_LANGUAGE;

                        _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", OracleDbType.Date);
                        _MODIFICATION_DATE.Direction = ParameterDirection.Input;
                        _MODIFICATION_DATE.Value = Modification_Date;

                        _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", OracleDbType.Varchar2);
                        _MODIFIED_BY.Direction = ParameterDirection.Input;
                        _MODIFIED_BY.Value = Modify_By;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        // Any text other than "null" in P_ERROR_MSG is thrown, and the catch below
                        // then logs it.
                        _cmdCommand.ExecuteNonQuery();
                        strErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (strErrMsg != null && strErrMsg != "null")
                        {
                            _conConnection.Close();
                            throw new Exception(strErrMsg);
                        }

                        _conConnection.Close();
                        return strErrMsg;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Removes the profile row with the given id through DEL_CSR_PROFILES.
        /// </summary>
        public void Delete(int ID, int Com_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        string strErrMsg = null;
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES.DEL_CSR_PROFILES";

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
                        // P_ID is the only input the procedure receives.
                        _ID.Value = ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        // As with the other write methods, success is decided only by the
                        // P_ERROR_MSG check that follows.
                        _cmdCommand.ExecuteNonQuery();
                        strErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (strErrMsg != null && strErrMsg != "null")
                        {
                            _conConnection.Close();
                            throw new Exception(strErrMsg);
                        }

                        _conConnection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Closing here targets a connection the using blocks may already have disposed;
                // the exception is then logged and wrapped.
                _conConnection.Close();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Removes the settings row with the given id through DEL_PROFILE_DETAILS, using the same
        /// flow as Delete.
        /// </summary>
        public void DeleteDetails(int ID, int Com_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        string strErrMsg = null;
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES.DEL_PROFILE_DETAILS";

                        // The two error outputs here are NVarchar2 with a 200-character buffer,
                        // instead of Varchar2 with 4000 used elsewhere in this class.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NVarchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 200;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NVarchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        _cmdCommand.ExecuteNonQuery();
                        // Any text other than "null" is treated as an error message and thrown.
                        strErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (strErrMsg != null && strErrMsg != "null")
                        {
                            _conConnection.Close();
                            throw new Exception(strErrMsg);
                        }

                        _conConnection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
            // Reached only when the try block completes without throwing, after the using blocks
            // have already disposed the connection.
            _conConnection.Close();
        }

        /// <summary>
        /// Returns an open reader listing the profiles of one company; the caller must close it to
        /// release the connection.
        /// </summary>
        public IDataReader LoadProfByCom(int COM_ID)
        {
            try
            {
                _conConnection = new OracleConnection(); _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES.GET_ALL_PROFILES";
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                // The company id is always sent as a value, never as NULL.
                _COMPANY_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _COMPANY_ID.Direction = ParameterDirection.Input;
                _COMPANY_ID.Value = COM_ID;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;

                // No P_ERROR_MSG check follows, so a procedure-reported error does not raise an
                // exception here. The caller receives the reader as it is.
                _dtrDataReader =
                    _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Cleanup matches LoadProfileByName: the connection and command are disposed only
                // if the connection is still open, any reader in the field is closed, and the
                // exception is rebuilt from its message and inner exception without logging.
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
    }
}
