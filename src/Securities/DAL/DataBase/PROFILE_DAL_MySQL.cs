/*
 * Wraps a set of MySQL stored procedures that read, create, change and delete security profiles
 * and their per-profile policy settings: login attempts, session cap, lockout values and default
 * language. Each public method builds a new connection and a stored-procedure command, binds the
 * output parameters P_ERROR_CODE and P_ERROR_MSG along with its own inputs, passes the connection
 * to UtilitiesDAL.ProcessConnection, and then executes. Three methods return an unread IDataReader
 * that owns its connection. The others copy results into ref or out arguments, or return a string,
 * and close the connection themselves. Every method except LoadProfByCom and
 * LoadProfileDetailsByID treats a P_ERROR_MSG of null or the text "null" as success and throws
 * that text otherwise.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;
using JalvoTro.DAL;
using OBRITIX.Framework.Common;

namespace Securities.DAL.DataBase {
    /// <summary>
    /// Keeps its connection, command, reader and parameter handles in instance fields, and every
    /// method reassigns them at its start. After a call they therefore describe only that call, and
    /// two calls running at the same time on one instance would use the same fields.
    /// </summary>
    public class PROFILE_DAL_MySQL {
        /// <summary>
        /// The current call's connection. Reader-returning methods leave it open and bind it to the
        /// returned reader through CommandBehavior.CloseConnection, so closing that reader also
        /// closes this connection.
        /// </summary>
        private MySqlConnection _conConnection;
        /// <summary>
        /// The current call's stored-procedure command. Its Parameters collection is where the
        /// output values are read back after execution.
        /// </summary>
        private MySqlCommand _cmdCommand;
        /// <summary>
        /// The latest reader produced. The ref-argument methods close it before returning, while
        /// the Load methods return it to the caller as it is.
        /// </summary>
        private MySqlDataReader _dtrDataReader;
        private MySqlDataAdapter _dataAdapter;
        private MySqlParameter _RefCursor;
        /// <summary>
        /// Handle to the P_ERROR_MSG output parameter. Its value after execution decides whether a
        /// method throws.
        /// </summary>
        private MySqlParameter _ERR_MSG;
        /// <summary>
        /// Handle to the P_ERROR_CODE output parameter. No method in this class reads its value
        /// back.
        /// </summary>
        private MySqlParameter _ERR_CODE;
        /// <summary>
        /// Handles to the input parameters. A method that uses one replaces it with a parameter on
        /// its own new command, so each handle only describes the call that set it last.
        /// </summary>
        private MySqlParameter _ID;
        private MySqlParameter _MODIFIED_BY;
        private MySqlParameter _MODIFICATION_DATE;
        private MySqlParameter _NAME;
        private MySqlParameter _NAME2;
        private MySqlParameter _CREATION_DATE;
        private MySqlParameter _CREATED_BY;
        private MySqlParameter _PROFILE_NAME;
        private MySqlParameter _COMPANY_ID;
        private MySqlParameter _PROFILE_ID;
        private MySqlParameter _PASSWORD_LOGIN_ATTEMPTS;
        private MySqlParameter _MAX_NO_OF_SESSION;
        private MySqlParameter _LOCKOUT_DURATION;
        private MySqlParameter _RESET_LOCKOUT;
        private MySqlParameter _DEFAULT_LANGUAGE;

        /// <summary>
        /// Evaluated once, when the instance is constructed. A later change to
        /// UtilitiesDAL.MySQLConnectionString does not reach an instance that already exists.
        /// </summary>
        string _ConnectionString = UtilitiesDAL.MySQLConnectionString;

        /// <summary>
        /// Runs GET_PROFILES_BY_NAME and returns its reader without reading any rows. The caller
        /// must close or dispose the reader, which also closes the connection because of
        /// CommandBehavior.CloseConnection. A null Com_ID is sent as DBNull: Com_ID = null gives
        /// P_CRG_COM_ID = DBNull.Value, while Com_ID = 7 sends 7.
        /// </summary>
        public IDataReader LoadProfileByName(string ProfileName, int? Com_ID) {
            try {
                Object Error = null;
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES_GET_PROFILES_BY_NAME";
                // Both outputs start as null and are sized at 4000 characters, which sets how much
                // of the procedure's text the provider returns.
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;
                _PROFILE_NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                _PROFILE_NAME.Direction = ParameterDirection.Input;
                _PROFILE_NAME.Value = ProfileName;
                _COMPANY_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _COMPANY_ID.Direction = ParameterDirection.Input;
                // The cast to object is needed so both branches of the conditional share one type,
                // because int and DBNull have no common type otherwise.
                _COMPANY_ID.Value = Com_ID.HasValue ? Com_ID.Value : (object)DBNull.Value;
                // The command runs only after this helper has been given the connection. The
                // connection string and command wiring must already be set, as they are above.
                UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                // The error text is read straight after ExecuteReader, while the reader is still
                // open. A value of null or the string "null" lets the reader be returned; anything
                // else closes the connection and throws that text.
                Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value;
                if (Error != null && !"null".Equals(Error)) {
                    _conConnection.Close();
                    throw new System.Exception(Error.ToString());
                }
                return _dtrDataReader;
            }
            catch (Exception exp) {
                if (_conConnection.State == System.Data.ConnectionState.Open) {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }
                if (_dtrDataReader != null) {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // The new exception copies exp's message and uses exp's inner exception as its own
                // inner exception. Nothing is logged here, unlike the methods that call
                // LogLibrary.
                throw new Exception(exp.Message, exp.InnerException);
            }
        }

        /// <summary>
        /// Calls the same procedure as LoadProfileByName but reads only the first row into the ref
        /// arguments. ProfileName and Com_ID act only as inputs: they are passed by ref but never
        /// reassigned. If no row comes back, every ref argument keeps the value the caller passed
        /// in.
        /// </summary>
        public void GetProfileDetail(ref string ProfileName, ref int ID, ref string Name, ref string Name2, ref string COMPANY_NAME, ref int COMPANY_ID, ref DateTime Creation_Date, ref string Created_By, ref int Com_ID) {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try {
                // The using blocks dispose the connection and command when control leaves them,
                // including on the throw paths. The explicit Close and Dispose calls inside run
                // before that.
                using (_conConnection) {
                    using (_cmdCommand) {
                        Object Error = null;
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES_GET_PROFILES_BY_NAME";
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;
                        _PROFILE_NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _PROFILE_NAME.Direction = ParameterDirection.Input;
                        _PROFILE_NAME.Value = ProfileName;
                        _COMPANY_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _COMPANY_ID.Direction = ParameterDirection.Input;
                        // Com_ID is a plain int here, so unlike in LoadProfileByName a missing
                        // company cannot be sent as DBNull.
                        _COMPANY_ID.Value = Com_ID;
                         UtilitiesDAL.ProcessConnection(_conConnection);
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        // Only the first row is read. Any further rows are discarded when the
                        // reader is closed below.
                        if (_dtrDataReader.HasRows) {
                            _dtrDataReader.Read();
                            // ID and CRG_COM_ID go through Convert.ToInt32, so a DBNull in either
                            // column throws and ends up in the catch. The string columns instead
                            // map DBNull to "".
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            Name = _dtrDataReader["NAME"] != DBNull.Value ? (string)_dtrDataReader["NAME"] : "";
                            Name2 = _dtrDataReader["NAME_2"] != DBNull.Value ? (string)_dtrDataReader["NAME_2"] : "";
                            COMPANY_NAME = _dtrDataReader["COMPANY_NAME"] != DBNull.Value ? (string)_dtrDataReader["COMPANY_NAME"] : "";
                            COMPANY_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            // A DBNull creation date becomes Convert.ToDateTime((string)null),
                            // which is DateTime.MinValue. A stored date is turned into text and
                            // parsed back, and both steps use the current culture.
                            Creation_Date = Convert.ToDateTime(_dtrDataReader["CREATION_DATE"] != DBNull.Value ? _dtrDataReader["CREATION_DATE"].ToString() : null);
                            Created_By = _dtrDataReader["CREATED_BY"] != DBNull.Value ? (string)_dtrDataReader["CREATED_BY"] : "";
                        }
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        // The error message is taken after the reader is closed above.
                        Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value;
                        // The same success rule as the load methods: null or the text "null" means
                        // no error.
                        if (Error != null && !"null".Equals(Error)) {
                            _conConnection.Close();
                            _conConnection.Dispose();
                            throw new System.Exception(Error.ToString());
                        }
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception exp) {
                // The exception goes to LogLibrary.WriteErrorLog, and its return value becomes the
                // message of the new exception. That exception's inner exception is
                // exp.InnerException.
                _conConnection.Close();
                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }

        /// <summary>
        /// Adds a profile through INS_CSR_PROFILES with a name, a second name, a company, a
        /// creation date and a creator. The returned string is the P_ERROR_MSG text, and the check
        /// below only lets it through when it equals "null". A caller therefore gets "null" on
        /// success and an exception otherwise.
        /// </summary>
        public string Insert(string ERR_CODE, string ERR_MSG, string NAME, string NAME2, int Comany_ID, DateTime CREATIONDATE, string CreatedBy) {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try {
                using (_conConnection) {
                    using (_cmdCommand) {

                        // Holds the error text for the check below and for the return value.
                        String Errors = null;

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES_INS_CSR_PROFILES";
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;
                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;
                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME_2", MySqlDbType.VarChar);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2;
                        _COMPANY_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _COMPANY_ID.Direction = ParameterDirection.Input;
                        _COMPANY_ID.Value = Comany_ID;
                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySqlDbType.DateTime);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = CREATIONDATE;
                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarChar);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CreatedBy;
                         // Runs after every parameter has been added, so the procedure sees the
                         // full argument list when ExecuteNonQuery runs.
                         UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // Value.ToString() turns the output into text so it can be compared with
                        // the literal "null".
                        Errors = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (Errors != null && Errors != "null") {
                            _conConnection.Close();
                            throw new System.Exception(Errors);
                        }
                        _conConnection.Close();
                        return Errors;
                    }
                }
            }
            catch (Exception exp) {
                // No explicit Close here. The exception has already left both using blocks, so the
                // connection and command are disposed before this handler runs.
                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }

        /// <summary>
        /// Changes the profile with the given ID through UPD_CSR_PROFILES. The caller's ERR_CODE
        /// and ERR_MSG become the starting values of the two output parameters. Nothing is
        /// returned, so success shows only as the absence of an exception.
        /// </summary>
        public void Update(string ERR_CODE, string ERR_MSG, int ID, string NAME, string NAME2, int Company_ID, string MODIFIED_BY, DateTime MODIFICATION_DATE) {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try {
                using (_conConnection) {
                    using (_cmdCommand) {

                        String Errors = null;

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES_UPD_CSR_PROFILES";
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = ERR_CODE;
                        _ERR_CODE.Size = 4000;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = ERR_MSG;
                        _ERR_MSG.Size = 4000;
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;
                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME_2", MySqlDbType.VarChar);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2;
                        _COMPANY_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _COMPANY_ID.Direction = ParameterDirection.Input;
                        _COMPANY_ID.Value = Company_ID;
                        _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", MySqlDbType.DateTime);
                        _MODIFICATION_DATE.Direction = ParameterDirection.Input;
                        _MODIFICATION_DATE.Value = MODIFICATION_DATE;
                        _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", MySqlDbType.VarChar);
                        _MODIFIED_BY.Direction = ParameterDirection.Input;
                        _MODIFIED_BY.Value = MODIFIED_BY;
                         UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // Checked the same way as in Insert: only the exact text "null" counts as
                        // success.
                        Errors = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (Errors != null && Errors != "null") {
                            _conConnection.Close();
                            throw new System.Exception(Errors);
                        }
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception exp) {
                _conConnection.Close();
                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }
        #region Profile Details
        /// <summary>
        /// Selects profile details by the id in Profile_ID and returns the reader without reading
        /// any rows. The reader has the same ownership as in LoadProfileByName: closing it closes
        /// the connection.
        /// </summary>
        public IDataReader LoadProfileDetailsByName(int Profile_ID) {
            try {
                Object Error = null;
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES_GET_PROFILE_DETAILS";
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;
                // The int profile id is bound to P_PROF_ID as a VarChar parameter.
                _PROFILE_ID = _cmdCommand.Parameters.Add("P_PROF_ID", MySqlDbType.VarChar);
                _PROFILE_ID.Direction = ParameterDirection.Input;
                _PROFILE_ID.Value = Profile_ID;
                 UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                // The same check as in LoadProfileByName, read while the reader is still open.
                Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value;
                if (Error != null && !"null".Equals(Error)) {
                    _conConnection.Close();
                    throw new System.Exception(Error.ToString());
                }
                return _dtrDataReader;
            }
            catch (Exception exp) {
                // Only the connection is closed here. Then the exception is logged through
                // LogLibrary and rethrown with the logged message.
                _conConnection.Close();
                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }

        /// <summary>
        /// Reads the first row of DBPKG_SECURITY_BUSINESS_GET_PROFILE_DETAILS for the id in
        /// Profile_ID. It copies six integer columns into the ref arguments and overwrites
        /// Profile_ID with the row's ID. If no row comes back, every ref argument keeps its
        /// incoming value.
        /// </summary>
        public void GetProfileUsersDetail(ref int Profile_ID, ref int PASSWORD_LOGIN_ATTEMPTS, ref int MAX_NO_OF_SESSION, ref int LOCKOUT_DURATION, ref int RESET_LOCKOUT, ref int DEFAULT_LANGUAGE, ref int Com_ID) {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try {
                using (_conConnection) {
                    using (_cmdCommand) {
                        Object Error = null;
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_GET_PROFILE_DETAILS";
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;
                        // The profile id is sent as a VarChar parameter named P_ID.
                        _PROFILE_ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.VarChar);
                        _PROFILE_ID.Direction = ParameterDirection.Input;
                        _PROFILE_ID.Value = Profile_ID;
                         UtilitiesDAL.ProcessConnection(_conConnection);
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        if (_dtrDataReader.HasRows) {
                            _dtrDataReader.Read();
                            // Every column goes through Convert.ToInt32, so a DBNull in any of
                            // them throws and reaches the catch. A decimal value is rounded half
                            // to even, so 2.5 becomes 2 and 3.5 becomes 4.
                            Profile_ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            PASSWORD_LOGIN_ATTEMPTS = Convert.ToInt32(_dtrDataReader["PASSWORD_LOGIN_ATTEMPTS"]);
                            MAX_NO_OF_SESSION = Convert.ToInt32(_dtrDataReader["MAX_NO_OF_SESSION"]);
                            LOCKOUT_DURATION = Convert.ToInt32(_dtrDataReader["LOCKOUT_DURATION"]);
                            RESET_LOCKOUT = Convert.ToInt32(_dtrDataReader["RESET_LOCKOUT"]);
                            DEFAULT_LANGUAGE = Convert.ToInt32(_dtrDataReader["DEFAULT_LANGUAGE"]);
                        }

                        // The reader is closed before the error output is read.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value;
                        // The reader is closed above, before the error message is read.
                        if (Error != null && !"null".Equals(Error)) {
                            _conConnection.Close();
                            _conConnection.Dispose();
                            throw new System.Exception(Error.ToString());
                        }
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception exp) {
                // Closes and disposes the connection before logging. The using blocks have already
                // disposed it during unwinding.
                _conConnection.Close();
                _conConnection.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }

        /// <summary>
        /// Stores the six policy values for the profile PROFILE_ID, which is sent as P_CSR_PROF_ID,
        /// together with the creation date, the creator and the company. It returns "null" on
        /// success and throws the procedure's text otherwise, by the same rule as Insert.
        /// </summary>
        public String InsertProfileDetails(string ERR_CODE, string ERR_MSG, int PASSWORD_LOGIN_ATTEMPTS, int MAX_NO_OF_SESSION,
            int LOCKOUT_DURATION, int RESET_LOCKOUT, int DEFAULT_LANGUAGE, int PROFILE_ID, DateTime CREATIONDATE, string CreatedBy, int Com_ID) {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try {
                using (_conConnection) {
                    using (_cmdCommand) {
                        String Errors = null;
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES_INS_PROFILE_DETAILS";
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;
                        _PASSWORD_LOGIN_ATTEMPTS = _cmdCommand.Parameters.Add("P_PASSWORD_LOGIN_ATTEMPTS", MySqlDbType.Int32);
                        _PASSWORD_LOGIN_ATTEMPTS.Direction = ParameterDirection.Input;
                        _PASSWORD_LOGIN_ATTEMPTS.Value = PASSWORD_LOGIN_ATTEMPTS;
                        _MAX_NO_OF_SESSION = _cmdCommand.Parameters.Add("P_MAX_NO_OF_SESSION", MySqlDbType.Int32);
                        _MAX_NO_OF_SESSION.Direction = ParameterDirection.Input;
                        _MAX_NO_OF_SESSION.Value = MAX_NO_OF_SESSION;
                        _LOCKOUT_DURATION = _cmdCommand.Parameters.Add("P_LOCKOUT_DURATION", MySqlDbType.Int32);
                        _LOCKOUT_DURATION.Direction = ParameterDirection.Input;
                        _LOCKOUT_DURATION.Value = LOCKOUT_DURATION;
                        _RESET_LOCKOUT = _cmdCommand.Parameters.Add("P_RESET_LOCKOUT", MySqlDbType.Int32);
                        _RESET_LOCKOUT.Direction = ParameterDirection.Input;
                        _RESET_LOCKOUT.Value = RESET_LOCKOUT;
                        _DEFAULT_LANGUAGE = _cmdCommand.Parameters.Add("P_DEFAULT_LANGUAGE", MySqlDbType.Int32);
                        _DEFAULT_LANGUAGE.Direction = ParameterDirection.Input;
                        _DEFAULT_LANGUAGE.Value = DEFAULT_LANGUAGE;
                        // P_CSR_PROF_ID links the new detail row to the profile it belongs to.
                        _PROFILE_ID = _cmdCommand.Parameters.Add("P_CSR_PROF_ID", MySqlDbType.Int32);
                        _PROFILE_ID.Direction = ParameterDirection.Input;
                        _PROFILE_ID.Value = PROFILE_ID;
                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySqlDbType.DateTime);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = CREATIONDATE;
                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarChar);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CreatedBy;
                        _COMPANY_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _COMPANY_ID.Direction = ParameterDirection.Input;
                        _COMPANY_ID.Value = Com_ID;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // As in Insert, the output is compared as text, and only "null" passes.
                        Errors = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (Errors != null && Errors != "null") {
                            _conConnection.Close();
                            throw new System.Exception(Errors);
                        }
                        _conConnection.Close();
                        return Errors;
                    }
                }
            }
            catch (Exception exp) {
                // Logs the exception and wraps it in the same way as the other write methods.
                _conConnection.Close();
                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }

        /// <summary>
        /// Rewrites the detail row identified by ID, which is sent as P_ID, with the six policy
        /// values, the modification date and the modifier. Com_ID is sent as P_CRG_COM_ID. It
        /// returns "null" on success and throws the procedure's text otherwise.
        /// </summary>
        public String UpdateProfileDetails(string ERR_CODE, string ERR_MSG, int ID, int PASSWORD_LOGIN_ATTEMPTS, int MAX_NO_OF_SESSION,
            int LOCKOUT_DURATION, int RESET_LOCKOUT, int DEFAULT_LANGUAGE, DateTime Modification_Date, string Modify_By, int Com_ID) {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try {
                using (_conConnection) {
                    using (_cmdCommand) {
                        String Errors = null;
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES_UPD_PROFILE_DETAILS";
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;
                        // ID identifies the detail row to change, not the profile. The profile
                        // link is not sent on update.
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _PASSWORD_LOGIN_ATTEMPTS = _cmdCommand.Parameters.Add("P_PASSWORD_LOGIN_ATTEMPTS", MySqlDbType.Int32);
                        _PASSWORD_LOGIN_ATTEMPTS.Direction = ParameterDirection.Input;
                        _PASSWORD_LOGIN_ATTEMPTS.Value = PASSWORD_LOGIN_ATTEMPTS;
                        _MAX_NO_OF_SESSION = _cmdCommand.Parameters.Add("P_MAX_NO_OF_SESSION", MySqlDbType.Int32);
                        _MAX_NO_OF_SESSION.Direction = ParameterDirection.Input;
                        _MAX_NO_OF_SESSION.Value = MAX_NO_OF_SESSION;
                        _LOCKOUT_DURATION = _cmdCommand.Parameters.Add("P_LOCKOUT_DURATION", MySqlDbType.Int32);
                        _LOCKOUT_DURATION.Direction = ParameterDirection.Input;
                        _LOCKOUT_DURATION.Value = LOCKOUT_DURATION;
                        _RESET_LOCKOUT = _cmdCommand.Parameters.Add("P_RESET_LOCKOUT", MySqlDbType.Int32);
                        _RESET_LOCKOUT.Direction = ParameterDirection.Input;
                        _RESET_LOCKOUT.Value = RESET_LOCKOUT;
                        _DEFAULT_LANGUAGE = _cmdCommand.Parameters.Add("P_DEFAULT_LANGUAGE", MySqlDbType.Int32);
                        _DEFAULT_LANGUAGE.Direction = ParameterDirection.Input;
                        _DEFAULT_LANGUAGE.Value = DEFAULT_LANGUAGE;
                        _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", MySqlDbType.DateTime);
                        _MODIFICATION_DATE.Direction = ParameterDirection.Input;
                        _MODIFICATION_DATE.Value = Modification_Date;
                        _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", MySqlDbType.VarChar);
                        _MODIFIED_BY.Direction = ParameterDirection.Input;
                        _MODIFIED_BY.Value = Modify_By;
                         UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // The same "null"-means-success check as in the other write methods.
                        Errors = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (Errors != null && Errors != "null") {
                            _conConnection.Close();
                            throw new System.Exception(Errors);
                        }
                        _conConnection.Close();
                        return Errors;
                    }
                }
            }
            catch (Exception exp) {
                _conConnection.Close();
                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }

        /// <summary>
        /// Calls IDPKG_SECURITY_POLICIES_DEL_CSR_PROFILES (the profile) with only ID. Com_ID is
        /// not sent to the procedure.
        /// </summary>
        public void Delete(int ID, int Com_ID) {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try {
                using (_conConnection) {
                    using (_cmdCommand) {

                        String Errors = null;

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES_DEL_CSR_PROFILES";
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                         UtilitiesDAL.ProcessConnection(_conConnection);
                        // Success shows only as the absence of an exception, because the method
                        // returns nothing.
                        _cmdCommand.ExecuteNonQuery();
                        Errors = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (Errors != null && Errors != "null") {
                            _conConnection.Close();
                            throw new System.Exception(Errors);
                        }
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception exp) {
                // The error is logged and then rethrown with the text returned by LogLibrary as
                // its message.
                _conConnection.Close();
                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }

        /// <summary>
        /// Calls IDPKG_SECURITY_POLICIES_DEL_PROFILE_DETAILS (one detail row) with only ID.
        /// </summary>
        public void DeleteDetails(int ID, int Com_ID) {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try {
                using (_conConnection) {
                    using (_cmdCommand) {

                        String Errors = null;

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES_DEL_PROFILE_DETAILS";
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        // The error output is sized at 200 characters here rather than 4000, which
                        // caps how much procedure text comes back. P_ERROR_CODE gets no size.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                         UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // A P_ERROR_MSG of exactly "null" counts as success, as in Delete.
                        Errors = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (Errors != null && Errors != "null") {
                            _conConnection.Close();
                            throw new System.Exception(Errors);
                        }
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception exp) {
                // The same logging and rethrow as in Delete.
                _conConnection.Close();
                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
            _conConnection.Close();
        }
        #endregion

        /// <summary>
        /// Returns every profile of company COM_ID as an unread reader that owns its connection, so
        /// the caller must close it. P_ERROR_MSG is bound but never read, so success depends only
        /// on ExecuteReader not throwing.
        /// </summary>
        public IDataReader LoadProfByCom(int COM_ID) {
            try {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES_GET_ALL_PROFILES";
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;
                _COMPANY_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _COMPANY_ID.Direction = ParameterDirection.Input;
                // The company id is the only input. The two outputs are bound because the
                // procedure's parameter list expects them.
                _COMPANY_ID.Value = COM_ID;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception exp) {
                // The same cleanup as in LoadProfileByName: the connection and command are
                // disposed only while the connection is open, and the reader is closed when set.
                if (_conConnection.State == System.Data.ConnectionState.Open) {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }
                if (_dtrDataReader != null) {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // Copies the message and inner exception without logging, as LoadProfileByName
                // does.
                throw new Exception(exp.Message, exp.InnerException);
            }
        }

        /// <summary>
        /// Asks GET_FIRST_PROFILE_WITH_DETAILS for a profile id in the given company and returns it
        /// both as the out argument and as the result (the MySQL form of
        /// PROFILE_DAL.LoadProfileDetailsByID).
        /// </summary>
        public int LoadProfileDetailsByID(out int Profile_ID, int CRG_COM_ID) {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try {
                using (_conConnection) {
                    using (_cmdCommand) {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES_GET_FIRST_PROFILE_WITH_DETAILS";
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;
                        // The profile id comes back as a VarChar output of up to 4000 characters
                        // and is parsed to an int below.
                        _PROFILE_ID = _cmdCommand.Parameters.Add("P_CSR_PROFILE_ID", MySqlDbType.VarChar);
                        _PROFILE_ID.Direction = ParameterDirection.Output;
                        _PROFILE_ID.Value = null;
                        _PROFILE_ID.Size = 4000;
                        _COMPANY_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _COMPANY_ID.Direction = ParameterDirection.Input;
                        _COMPANY_ID.Value = CRG_COM_ID;
                        // As in the other methods, the connection reaches the helper before
                        // execution.
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // Int32.Parse reads the output text, so "12" gives 12. A DBNull output
                        // turns into "" and makes Parse throw a FormatException, which the catch
                        // logs and wraps. Profile_ID is assigned before the return, so the out
                        // argument and the result always match. P_ERROR_MSG is not inspected here.
                        Profile_ID = Int32.Parse(_cmdCommand.Parameters["P_CSR_PROFILE_ID"].Value.ToString());
                        _conConnection.Close();
                        return Profile_ID;
                    }
                }
            }
            catch (Exception ex) {
                // No explicit Close here. The using blocks have already disposed the connection
                // and command, and the logged text becomes the message of the new exception.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

    }
}
