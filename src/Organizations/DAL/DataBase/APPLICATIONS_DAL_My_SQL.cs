/*
 * Wraps MySQL stored procedures for an applications table: load all rows, load one row by ID into
 * ref arguments, insert, update, delete, and list available or authorized applications for a user
 * and company. Every method builds a fresh connection and stored-procedure command in the instance
 * fields, passes the connection to UtilitiesDAL.ProcessConnection, then executes. Methods that
 * return a reader leave the connection open behind it through CommandBehavior.CloseConnection, so
 * the caller must close the reader; the other methods close the connection before returning. Each
 * call overwrites the shared connection, command, reader and parameter fields, so calls on one
 * instance must not overlap.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;
using OBRITIX.Framework.Common;
using JalvoTro.DAL;

namespace Organizations.DAL.DataBase
{
    /// <summary>
    /// This class used to Performs CRUD operation on APPLICATIONS table.
    /// </summary>
    internal class APPLICATIONS_DAL_My_SQL
    {
        #region Private Fields

        /// <summary>
        /// Holders for the parameter objects of the most recent command. Each method reassigns the
        /// ones it adds to its own command, so after a call they point at that call's parameters
        /// only.
        /// </summary>
        private MySqlParameter _NAME;
        private MySqlParameter _NAME2;
        private MySqlParameter _SHORT_NAME;
        private MySqlParameter _CAM_APP_ID;
        private MySqlParameter _ORG_APP_ID;
        private MySqlParameter _ORDER;
        private MySqlParameter _CreatedBy;
        private MySqlParameter _CreationDate;
        private MySqlParameter _ModifyBy;
        private MySqlParameter _ModificationDate;
        /// <summary>
        /// Shared by all methods and replaced at the start of each call. A reader returned by an
        /// earlier call stays with its own connection even after these fields are overwritten.
        /// </summary>
        private MySqlConnection _conConnection;
        private MySqlCommand _cmdCommand;
        private MySqlDataReader _dtrDataReader;

        private MySqlDataAdapter _dataAdapter;
        #endregion Private Fields

        /// <summary>
        /// Error, user, company, ID and action parameter holders, reassigned per call like the
        /// fields above.
        /// </summary>
        private MySqlParameter _CRG_COM_ID;
        private MySqlParameter _USERNAME;
        private MySqlParameter _ERR_CODE;
        private MySqlParameter _ERR_MSG;
        private MySqlParameter _ID;
        private MySqlParameter _ACTION_TYPE;


        public APPLICATIONS_DAL_My_SQL()
        {
        }
        /// <summary>
        /// Read once when the instance is created, because this is a field initializer. A later
        /// change to UtilitiesDAL.MySQLConnectionString is not seen by instances that already
        /// exist.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.MySQLConnectionString;

        #region Public Methods

        /// <summary>
        /// This method gets all the records from APPLICATIONS table.
        /// </summary>
        /// <returns>Returns the reader of all rows from APPLICATIONS table.</returns>
        public MySqlDataReader LoadAll()
        {
            // Returns the open reader to the caller, who owns it and must close it; closing it
            // also closes the connection.
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                // This procedure is called with no parameters.
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_APPLICATIONS_LOAD_ALL";
                // The command runs right after this call, so the connection must be usable by the
                // time it returns.
                UtilitiesDAL.ProcessConnection(_conConnection);

                // CloseConnection ties the connection's lifetime to the reader, which is why the
                // connection is not closed here.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {

                // Cleanup runs only if the connection had reached the Open state before the
                // failure.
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
                // Rethrows a new exception with the original message and inner exception. The
                // original exception's type and stack trace are not carried over.
                throw (new Exception(ex.Message, ex.InnerException));
            }
        }

        /// <summary>
        /// This method inserts a record into the APPLICATIONS table.
        /// </summary>
        /// <returns>The ID of the inserted record.</returns>
        public int Insert(int ID, string NAME, string NAME2, string SHORT_NAME, int? CAM_APP_ID, int? ORDER, string CREATEDBY, DateTime CREATIONDATE, int Company_ID)
        {
            // app_id stays 0 unless the procedure reports an ID in P_ID.
            string error = "";
            int app_id = 0;
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                // The using blocks dispose the connection and command when control leaves them,
                // including when the error message below is thrown.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_APPLICATIONS_INSERT";

                        // Output parameters the procedure fills; only P_ERROR_MSG is read after
                        // execution.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarString);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 4000;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarString);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = null;

                        // P_ID is declared as output, and its value is read back after execution
                        // as the new record's ID.
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarString);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarString);
                        _NAME2.Direction = ParameterDirection.Input;
                        // A null C# string is sent as DBNull.Value, so the procedure receives SQL
                        // NULL for it.
                        _NAME2.Value = NAME2 ?? (object)DBNull.Value;

                        _SHORT_NAME = _cmdCommand.Parameters.Add("P_SHORT_NAME", MySqlDbType.VarString);
                        _SHORT_NAME.Direction = ParameterDirection.Input;
                        _SHORT_NAME.Value = SHORT_NAME ?? (object)DBNull.Value;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        // A nullable int without a value becomes DBNull.Value; otherwise the plain
                        // int is sent.
                        _CAM_APP_ID.Value = (CAM_APP_ID.HasValue ? CAM_APP_ID.Value : (object)DBNull.Value);

                        _ORDER = _cmdCommand.Parameters.Add("P_APP_ORDER", MySqlDbType.Int32);
                        _ORDER.Direction = ParameterDirection.Input;
                        _ORDER.Value = (ORDER.HasValue ? ORDER.Value : (object)DBNull.Value);

                        _CreatedBy = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarString);
                        _CreatedBy.Direction = ParameterDirection.Input;
                        _CreatedBy.Value = CREATEDBY;
                        // Declared as MySqlDbType.Date, so the procedure receives this value as a
                        // date.
                        _CreationDate = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySqlDbType.Date);
                        _CreationDate.Direction = ParameterDirection.Input;
                        _CreationDate.Value = CREATIONDATE;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();

                        // The output value is compared as text. For example, if P_ID comes back as
                        // 42, its text "42" passes both checks and Convert.ToInt32 gives 42. If
                        // the text is "null", app_id stays 0.
                        if (_cmdCommand.Parameters["P_ID"].Value.ToString() != "null" && _cmdCommand.Parameters["P_ID"].Value.ToString() != "")
                            app_id = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());

                        // Read after execution because output parameters are only filled once the
                        // procedure has run.
                        error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        // Closed before the error check, so the connection is already closed when
                        // the exception below is thrown.
                        _conConnection.Close();
                        // Only the exact text "null" counts as success. Any other text becomes an
                        // exception whose message is that text.
                        if (error != null && error != "null")
                        {
                            throw new Exception(error.ToString());
                        }
                        return app_id;
                    }
                }
            }
            catch (Exception ex)
            {
                // Handles failures from execution and from the error-message throw alike. The
                // rethrown exception carries only the text returned by LogLibrary.WriteErrorLog,
                // with no inner exception attached.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw (new Exception(LogLibrary.WriteErrorLog(ex)));
            }

        }

        /// <summary>
        /// This method loads a record by column 'ID'.
        /// </summary>
        public void Load(ref int ID, ref string NAME, ref string NAME2, ref string SHORT_NAME, ref int? CAM_APP_ID, ref int? ORDER)
        {
            // The ref arguments act as both input and output. ID selects the row, and all six are
            // overwritten from that row when one is found.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_APPLICATIONS_LOAD";

                        // The only parameter. This procedure is not given error output parameters.
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // Read within this call and then closed explicitly below, so the caller
                        // never sees this reader.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        // When no row comes back, the ref arguments keep the values the caller
                        // passed in.
                        if (_dtrDataReader.HasRows)
                        {
                            // Only the first row is read; any further rows are ignored.
                            _dtrDataReader.Read();

                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            // Convert.ToString is used here, while NAME2 and SHORT_NAME test for
                            // DBNull and then cast.
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            // A database NULL becomes an empty string for NAME2 and SHORT_NAME,
                            // whereas the two integer columns below become null.
                            NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                            SHORT_NAME = _dtrDataReader["SHORT_NAME"] != DBNull.Value ? (string)_dtrDataReader["SHORT_NAME"] : "";
                            // Convert.ToInt32 accepts any numeric column type the reader returns,
                            // and the result is then wrapped as int?.
                            ORDER = _dtrDataReader["APP_ORDER"] != DBNull.Value ? (int?)(Convert.ToInt32(_dtrDataReader["APP_ORDER"])) : null;

                            CAM_APP_ID = _dtrDataReader["CAM_APP_ID"] != DBNull.Value ? (int?)(Convert.ToInt32(_dtrDataReader["CAM_APP_ID"])) : null;

                        }

                        // The reader is closed before the connection. Because of CloseConnection,
                        // closing the reader already closes the connection.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // The rethrown exception carries only the logged text, so the original exception's
                // type is not preserved.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw (new Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }

        /// <summary>
        /// Returns an open reader from the available-applications procedure, filtered by the given
        /// IDs, company and action code. The caller must close the reader, which also closes the
        /// connection.
        /// </summary>
        public MySqlDataReader LOAD_AVAILABLE_APPLICATIONS(int? ID, int? CAM_APP_ID, int? COM_ID, int ACTION_TYPE, int? ORG_APP_ID)
        {

            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                //////////// Store Proc/////////////
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES_GET_AVAILABLE_APPLICATIONS";

                // These outputs are added to match the procedure's signature, but this method
                // returns before reading them.
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarString);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Size = 4000;
                _ERR_CODE.Value = null;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarString);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 4000;
                _ERR_MSG.Value = null;

                _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                _ID.Direction = ParameterDirection.Input;
                // ID and COM_ID are assigned as they are, while CAM_APP_ID and ORG_APP_ID map a
                // missing value to DBNull.Value explicitly.
                _ID.Value = ID;

                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = (CAM_APP_ID.HasValue ? CAM_APP_ID.Value : (object)DBNull.Value);

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                _ACTION_TYPE = _cmdCommand.Parameters.Add("P_ACTION", MySqlDbType.Int32);
                _ACTION_TYPE.Direction = ParameterDirection.Input;
                // ACTION_TYPE is always given, as it is a non-nullable int and the only required
                // argument besides the optional IDs.
                _ACTION_TYPE.Value = ACTION_TYPE;

                _ORG_APP_ID = _cmdCommand.Parameters.Add("P_ORG_APP_ID", MySqlDbType.Int32);
                _ORG_APP_ID.Direction = ParameterDirection.Input;
                _ORG_APP_ID.Value = (ORG_APP_ID.HasValue ? ORG_APP_ID.Value : (object)DBNull.Value);

                UtilitiesDAL.ProcessConnection(_conConnection);

                // The reader is returned while still open; see the method summary for who must
                // close it.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {

                // Same cleanup and rethrow pattern as LoadAll.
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
                throw (new Exception(ex.Message, ex.InnerException));
            }
        }

        /// <summary>
        /// This method updates a record in the APPLICATIONS table.
        /// </summary>
        public void Update(int ID, string NAME, string NAME2, string SHORT_NAME, int? CAM_APP_ID, int? ORDER, string MODIFIEDBY, DateTime MODIFICATIONDATE, int Company_ID)
        {
            // Mirrors Insert, but P_ID is an input identifying the row, and no ID is read back.
            string error = "";
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_APPLICATIONS_UPDATE";

                        // Output parameters sized 4000 like Insert; only P_ERROR_MSG is read after
                        // execution.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarString);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 4000;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarString);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;                        
                        _ERR_MSG.Value = null;

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarString);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarString);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2 ?? (object)DBNull.Value;

                        _SHORT_NAME = _cmdCommand.Parameters.Add("P_SHORT_NAME", MySqlDbType.VarString);
                        _SHORT_NAME.Direction = ParameterDirection.Input;
                        _SHORT_NAME.Value = SHORT_NAME ?? (object)DBNull.Value;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = (CAM_APP_ID.HasValue ? CAM_APP_ID.Value : (object)DBNull.Value);

                        _ORDER = _cmdCommand.Parameters.Add("P_APP_ORDER", MySqlDbType.Int32);
                        _ORDER.Direction = ParameterDirection.Input;
                        _ORDER.Value = (ORDER.HasValue ? ORDER.Value : (object)DBNull.Value);

                        // Modification user and date are sent in place of the creation fields that
                        // Insert uses.
                        _ModifyBy = _cmdCommand.Parameters.Add("P_MODIFIED_BY", MySqlDbType.VarString);
                        _ModifyBy.Direction = ParameterDirection.Input;
                        _ModifyBy.Value = MODIFIEDBY;
                        _ModificationDate = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", MySqlDbType.Date);
                        _ModificationDate.Direction = ParameterDirection.Input;
                        _ModificationDate.Value = MODIFICATIONDATE;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // Read after execution, because output values are only filled once the
                        // procedure has run.
                        error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        // The connection is closed before the check, so it is already closed when
                        // the error below is thrown.
                        _conConnection.Close();
                        // Same rule as Insert: only the exact text "null" counts as success, and
                        // any other text is thrown as the exception message.
                        if (error != null && error != "null")
                        {
                            throw new Exception(error.ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                // The rethrown exception carries only the text from LogLibrary.WriteErrorLog.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw (new Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }

        /// <summary>
        /// Returns an open reader of the applications the given user is authorized for in company
        /// COM_ID. A call with a plain int argument resolves to this overload rather than the int?
        /// one.
        /// </summary>
        public MySqlDataReader LOAD_AUTHORIZED_APPL(string sUserName, int COM_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_DBP_LOAD_AUTHORIZED_APPL";

                // The parameter name P_USERSNAME has to match the procedure's declared parameter
                // name exactly.
                _USERNAME = _cmdCommand.Parameters.Add("P_USERSNAME", MySqlDbType.VarString);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = sUserName;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;


                UtilitiesDAL.ProcessConnection(_conConnection);

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {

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
                throw (new Exception(ex.Message, ex.InnerException));
            }
        }
        /// <summary>
        /// Same procedure as the int overload, but a company ID without a value is sent as
        /// DBNull.Value, so the company filter can be left out.
        /// </summary>
        public MySqlDataReader LOAD_AUTHORIZED_APPL(string sUserName, int? CRG_COM_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_DBP_LOAD_AUTHORIZED_APPL";

                _USERNAME = _cmdCommand.Parameters.Add("P_USERSNAME", MySqlDbType.VarString);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = sUserName;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // When it has a value, the nullable itself is assigned; boxing a nullable that has
                // a value yields the plain int, so the procedure receives the number.
                _CRG_COM_ID.Value = (CRG_COM_ID.HasValue ? CRG_COM_ID : (object)DBNull.Value);


                UtilitiesDAL.ProcessConnection(_conConnection);

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {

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
                throw (new Exception(ex.Message, ex.InnerException));
            }
        }

        /// <summary>
        /// Same shape as the int overload of LOAD_AUTHORIZED_APPL, but calls the procedure for
        /// authorized real applications. The caller must close the returned reader.
        /// </summary>
        public MySqlDataReader LOAD_AUTHORIZED_REAL_APPL(string sUserName, int COM_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_DBP_LOAD_AUTHORIZED_REAL_APPL";

                _USERNAME = _cmdCommand.Parameters.Add("P_USERSNAME", MySqlDbType.VarString);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = sUserName;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;


                UtilitiesDAL.ProcessConnection(_conConnection);

                // The connection stays open until the caller closes the returned reader.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {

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
                throw (new Exception(ex.Message, ex.InnerException));
            }
        }

        /// <summary>
        /// This method deletes a record from the APPLICATIONS table.
        /// </summary>
        /// <param name="ID">Requires a integer ID parameter.</param>
        public string Delete(int ID)
        {
            // Unlike Insert and Update, this method returns the procedure's error message to the
            // caller instead of throwing on it.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_DEL_CAM_APPLICATIONS";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarString);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        // Error outputs here are sized 200, smaller than the 4000 used by Insert
                        // and Update.
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarString);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // The raw output value is passed to UtilitiesDAL.GetOutputParameter, and
                        // its result is what the caller receives.
                        string ERROR = UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERROR_MSG"].Value);
                        _conConnection.Close();
                        return ERROR;
                    }
                }
            }
            catch (Exception ex)
            {
                // No explicit close is made here; the using blocks have already disposed the
                // connection and command by the time control reaches this handler.
                throw (new Exception(LogLibrary.WriteErrorLog(ex)));
            }
        }

        #endregion Public Methods
    }
}
