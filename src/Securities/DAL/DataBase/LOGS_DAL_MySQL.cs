/*
 * Writes, reads and searches error-log records in MySQL through stored procedures, one procedure
 * call per method. Each method builds a new connection and command into shared instance fields,
 * binds typed parameters by name, and runs the procedure. Insert returns the ID the procedure
 * writes back, and Load copies a single row into its ref arguments. LoadAll and Search return an
 * open data reader whose connection closes only when the caller closes that reader. Nulls become
 * DBNull on the way in and empty strings or zero on the way out, and failures are rethrown as new
 * exceptions.
 */
using System;
using MySql.Data.MySqlClient;
using System.Data;
using System.Web.UI;
using OBRITIX.Framework.Common;

namespace Securities.DAL.DataBase

{
    /// <summary>
    /// The instance keeps no record data between calls. Every call overwrites the connection,
    /// command, reader and parameter fields, so overlapping calls on one instance would replace
    /// each other's objects.
    /// </summary>
    public class LOGS_DAL_MySQL
    {
        /// <summary>
        /// Read once, when the instance is constructed, and copied onto each new connection, so a
        /// later change to the shared setting is not seen by an existing instance.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.MySQLConnectionString;

        private MySqlConnection _conConnection;
        private MySqlCommand _cmdCommand;

        private MySqlDataAdapter _dataAdapter;
        private MySqlDataReader _dtrDataReader;
        private MySqlParameter _RefCursor;
        /// <summary>
        /// These handles exist only so each method can set a parameter's direction and value after
        /// adding it to the current command; each call reassigns them and they carry nothing from
        /// one call to the next.
        /// </summary>
        private MySqlParameter _ID;
        private MySqlParameter _USERNAME;
        private MySqlParameter _CAM_APP_ID;
        private MySqlParameter _TYPE;
        private MySqlParameter _CREATION_DATE;
        private MySqlParameter _CREATION_FROM;
        private MySqlParameter _CREATION_TO;
        private MySqlParameter _NAME;
        private MySqlParameter _MESSAGE;
        private MySqlParameter _STACK_TRACE;
        private MySqlParameter _HELP_LINK;
        private MySqlParameter _HRESULT;
        private MySqlParameter _INNER_EXCEPTION;
        private MySqlParameter _SOURCE;
        private MySqlParameter _TARGET_SITE;
        private MySqlParameter _CRG_COM_ID;
        private MySqlParameter _VERSION;
        private MySqlParameter _MACHINE_NAME;
        private MySqlParameter _PROCEDURE_NAME;
        private MySqlParameter _BASE_DIRECTORY;

        #region Public Methods

        /// <summary>
        /// Inserts a CES_LOGS object to the Database.
        /// </summary>
        public int Insert(int ID, string USERNAME, int? CAM_APP_ID, int TYPE, DateTime CREATION_DATE, string NAME, string MESSAGE, string STACK_TRACE, 
            string HELP_LINK, string HRESULT, string INNER_EXCEPTION, string SOURCE, string TARGET_SITE, int CRG_COM_ID, string VERSION, 
            string MachineName,string ProcedureName, string BaseDirectory)
        {
            int ValueReturn = 0;

            // Created before the try so the catch block can reach them; on the normal path the
            // using blocks below dispose them.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                // The using blocks dispose the command and then the connection when the block
                // ends, whether it completes or throws; the explicit Close call below is in
                // addition to that.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = this._ConnectionString;
                        _cmdCommand.Connection = this._conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "LOGS_ERROR_LOG_INSERT";

                        // P_ID is registered as an output parameter, and the value the procedure
                        // assigns to it is what is read back after execution and returned.
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        // A missing application ID is sent as SQL NULL: CAM_APP_ID = null binds
                        // DBNull, while 5 binds 5.
                        _CAM_APP_ID.Value = (CAM_APP_ID.HasValue ? (object)CAM_APP_ID : DBNull.Value);

                        _TYPE = _cmdCommand.Parameters.Add("P_TYPE", MySqlDbType.Int32);
                        _TYPE.Direction = ParameterDirection.Input;
                        _TYPE.Value = TYPE;

                        // Parameters are matched by name, so this must match the stored
                        // procedure's parameter name exactly as written; Load reads the column
                        // back under the same spelling.
                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATEION_DATE", MySqlDbType.DateTime);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = CREATION_DATE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        // Each optional text field from here on turns a null string into DBNull,
                        // while an empty string is sent as an empty string.
                        _NAME.Value = (NAME == null ? DBNull.Value : (object)NAME);

                        _MESSAGE = _cmdCommand.Parameters.Add("P_MESSAGE", MySqlDbType.VarChar);
                        _MESSAGE.Direction = ParameterDirection.Input;
                        _MESSAGE.Value = (MESSAGE == null ? DBNull.Value : (object)MESSAGE);

                        _STACK_TRACE = _cmdCommand.Parameters.Add("P_STACK_TRACE", MySqlDbType.VarChar);
                        _STACK_TRACE.Direction = ParameterDirection.Input;
                        _STACK_TRACE.Value = (STACK_TRACE == null ? DBNull.Value : (object)STACK_TRACE);

                        _HELP_LINK = _cmdCommand.Parameters.Add("P_HELP_LINK", MySqlDbType.VarChar);
                        _HELP_LINK.Direction = ParameterDirection.Input;
                        _HELP_LINK.Value = (HELP_LINK == null ? DBNull.Value : (object)HELP_LINK);

                        _HRESULT = _cmdCommand.Parameters.Add("P_HRESULT", MySqlDbType.VarChar);
                        _HRESULT.Direction = ParameterDirection.Input;
                        _HRESULT.Value = (HRESULT == null ? DBNull.Value : (object)HRESULT);

                        _INNER_EXCEPTION = _cmdCommand.Parameters.Add("P_INNER_EXCEPTION", MySqlDbType.VarChar);
                        _INNER_EXCEPTION.Direction = ParameterDirection.Input;
                        _INNER_EXCEPTION.Value = (INNER_EXCEPTION == null ? DBNull.Value : (object)INNER_EXCEPTION);

                        _SOURCE = _cmdCommand.Parameters.Add("P_SOURCE", MySqlDbType.VarChar);
                        _SOURCE.Direction = ParameterDirection.Input;
                        _SOURCE.Value = (SOURCE == null ? DBNull.Value : (object)SOURCE);

                        _TARGET_SITE = _cmdCommand.Parameters.Add("P_TARGET_SITE", MySqlDbType.VarChar);
                        _TARGET_SITE.Direction = ParameterDirection.Input;
                        _TARGET_SITE.Value = (TARGET_SITE == null ? DBNull.Value : (object)TARGET_SITE);

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // Zero means no company: CRG_COM_ID = 0 is stored as NULL, and any other
                        // value, such as 12, is stored as is.
                        _CRG_COM_ID.Value = (CRG_COM_ID == 0 ? DBNull.Value : (object)CRG_COM_ID);

                        _VERSION = _cmdCommand.Parameters.Add("P_VERSION", MySqlDbType.VarChar);
                        _VERSION.Direction = ParameterDirection.Input;
                        _VERSION.Value = (VERSION == null ? DBNull.Value : (object)VERSION);

                        _MACHINE_NAME = _cmdCommand.Parameters.Add("P_MACHINE_NAME", MySqlDbType.VarChar);
                        _MACHINE_NAME.Direction = ParameterDirection.Input;
                        _MACHINE_NAME.Value = (MachineName == null ? DBNull.Value : (object)MachineName);

                        _PROCEDURE_NAME = _cmdCommand.Parameters.Add("P_PROCEDURE_NAME", MySqlDbType.VarChar);
                        _PROCEDURE_NAME.Direction = ParameterDirection.Input;
                        _PROCEDURE_NAME.Value = (ProcedureName == null ? DBNull.Value : (object)ProcedureName);

                        _BASE_DIRECTORY = _cmdCommand.Parameters.Add("P_BASE_DIRECTORY", MySqlDbType.VarChar);
                        _BASE_DIRECTORY.Direction = ParameterDirection.Input;
                        _BASE_DIRECTORY.Value = (BaseDirectory == null ? DBNull.Value : (object)BaseDirectory);

                        // Here the connection is opened directly, whereas the read methods leave
                        // this to UtilitiesDAL.ProcessConnection.
                        _conConnection.Open();
                        _cmdCommand.ExecuteNonQuery();
                        // The output value goes through its string form, so whether the provider
                        // hands back an Int32 or an Int64 42, the method returns the int 42.
                        ValueReturn = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Runs for failures while binding, opening, executing or converting the returned
                // ID.
                _conConnection.Close();
                _conConnection.Dispose();
                _cmdCommand.Dispose();
                // The new exception's message is whatever LogLibrary.WriteErrorLog returns for the
                // caught exception, and its InnerException is the caught exception's own inner
                // exception, not the caught exception itself.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
            return ValueReturn;
        }

        /// <summary>
        /// Loads one specific CES_LOGSobject from the Database.
        /// </summary>
        public void Load(ref int ID, ref string USERNAME, ref string APPLICATION_NAME, ref int? CAM_APP_ID, ref int TYPE, ref DateTime CREATION_DATE,
            ref string NAME, ref string MESSAGE, ref string STACK_TRACE, ref string HELP_LINK, ref string HRESULT, ref string INNER_EXCEPTION,
            ref string SOURCE, ref string TARGET_SITE, ref int CRG_COM_ID, ref string VERSION, ref string MACHINE_NAME,ref string PROCEDURE_NAME, ref string BASEDIRICTORY)
        {
            // No using blocks here; the reader and connection are closed explicitly on both the
            // normal and the failure path.
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = this._ConnectionString;
                _cmdCommand.Connection = this._conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "LOGS_ERROR_LOG_LOAD";

                // Only the ID is bound. It selects the record, and the same ref variable is then
                // overwritten with the ID column of the row that comes back.
                _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = ID;

                // UtilitiesDAL.ProcessConnection handles the connection here; ExecuteReader below
                // needs it to be open by the time it runs.
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                // CommandBehavior.CloseConnection makes closing the reader also close the
                // connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                // Only the first row is read. When no row matches, no ref argument is changed, so
                // callers should pre-set values they can recognise as not found.
                if (_dtrDataReader.HasRows)
                {
                    _dtrDataReader.Read();
                    ID = Convert.ToInt32(_dtrDataReader["ID"]);
                    USERNAME = Convert.ToString(_dtrDataReader["USERNAME"]);
                    CAM_APP_ID = (_dtrDataReader["CAM_APP_ID"] == DBNull.Value ? new int?() : Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]));
                    // This column is compared with null rather than DBNull. A NULL still ends as
                    // an empty string, because DBNull.ToString returns an empty string.
                    APPLICATION_NAME = _dtrDataReader["APPLICATION_NAME"] != null ? _dtrDataReader["APPLICATION_NAME"].ToString() : string.Empty;
                    TYPE = Convert.ToInt32(_dtrDataReader["TYPE"]);
                    CREATION_DATE = Convert.ToDateTime(_dtrDataReader["CREATEION_DATE"]);
                    // Nullable text columns come back as an empty string rather than null, so a
                    // value that Insert stored as NULL reads back as "".
                    NAME = Convert.ToString(_dtrDataReader["NAME"] != DBNull.Value ? (string)_dtrDataReader["NAME"] : "");
                    MESSAGE = Convert.ToString(_dtrDataReader["MESSAGE"] != DBNull.Value ? (string)_dtrDataReader["MESSAGE"] : "");
                    STACK_TRACE = Convert.ToString(_dtrDataReader["STACK_TRACE"] != DBNull.Value ? (string)_dtrDataReader["STACK_TRACE"] : "");
                    HELP_LINK = Convert.ToString(_dtrDataReader["HELP_LINK"] != DBNull.Value ? (string)_dtrDataReader["HELP_LINK"] : "");
                    HRESULT = Convert.ToString(_dtrDataReader["HRESULT"] != DBNull.Value ? (string)_dtrDataReader["HRESULT"] : "");
                    INNER_EXCEPTION = Convert.ToString(_dtrDataReader["INNER_EXCEPTION"] != DBNull.Value ? (string)_dtrDataReader["INNER_EXCEPTION"] : "");
                    SOURCE = Convert.ToString(_dtrDataReader["SOURCE"] != DBNull.Value ? (string)_dtrDataReader["SOURCE"] : "");
                    TARGET_SITE = Convert.ToString(_dtrDataReader["TARGET_SITE"] != DBNull.Value ? (string)_dtrDataReader["TARGET_SITE"] : "");
                    // A DBNull company ID comes back as 0, matching how Insert stores 0 as NULL.
                    CRG_COM_ID = (_dtrDataReader["CRG_COM_ID"] == DBNull.Value ? 0 : Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]));
                    VERSION = Convert.ToString(_dtrDataReader["VERSION"] != DBNull.Value ? (string)_dtrDataReader["VERSION"] : "");
                    MACHINE_NAME = Convert.ToString(_dtrDataReader["MACHINE_NAME"] != DBNull.Value ? (string)_dtrDataReader["MACHINE_NAME"] : "");
                    PROCEDURE_NAME = Convert.ToString(_dtrDataReader["PROCEDURE_NAME"] != DBNull.Value ? (string)_dtrDataReader["PROCEDURE_NAME"] : "");
                    BASEDIRICTORY = Convert.ToString(_dtrDataReader["BASE_DIRECTORY"] != DBNull.Value ? (string)_dtrDataReader["BASE_DIRECTORY"] : "");
                }
                // On the success path the reader and connection are closed and disposed here; the
                // command object is not disposed.
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();
                _conConnection.Close();
                _conConnection.Dispose();
            }
            catch (Exception ex)
            {
                // The connection and command are released only while the connection is still open,
                // for example when reading a column failed after the reader was opened.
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
                // Only the message and the original inner exception carry over; the caught
                // exception's type and stack trace are not kept.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Loads CES_LOGS objects from the Database.
        /// </summary>
        public MySqlDataReader LoadAll()
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = this._ConnectionString;
                _cmdCommand.Connection = this._conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "LOGS_ERROR_LOG_LOAD_ALL";

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                // The returned reader owns the open connection. The caller must close or dispose
                // it, and CommandBehavior.CloseConnection then closes the connection too.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // On failure the connection is released only if it is already open. On success
                // nothing is closed here, because the reader returned above still needs the
                // connection.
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
        /// Loads CES_LOGS objects from the Database.
        /// </summary>
        public MySqlDataReader Search(string USERNAME, int CAM_APP_ID, DateTime? DATE_FROM, DateTime? DATE_TO, int TYPE, string NAME, string STACK_TRACE, int CRG_COM_ID)
        {
            // Parameters are bound before the try, so an exception while building them propagates
            // unwrapped and skips the cleanup below.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            _conConnection.ConnectionString = this._ConnectionString;
            _cmdCommand.Connection = this._conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "LOGS_ERROR_LOG_SEARCH";

            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = USERNAME;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            // Unlike Insert, numeric filters are sent as given: a CAM_APP_ID, TYPE or CRG_COM_ID
            // of 0 goes to the procedure as 0, not NULL, and the procedure decides what 0 means.
            _CAM_APP_ID.Value = CAM_APP_ID;

            _CREATION_FROM = _cmdCommand.Parameters.Add("P_DATE_FROM", MySqlDbType.DateTime);
            _CREATION_FROM.Direction = ParameterDirection.Input;
            // A missing start date becomes DateTime.MinValue, leaving the lower bound open.
            _CREATION_FROM.Value = DATE_FROM.HasValue ? DATE_FROM : DateTime.MinValue;

            _CREATION_TO = _cmdCommand.Parameters.Add("P_DATE_TO", MySqlDbType.DateTime);
            _CREATION_TO.Direction = ParameterDirection.Input;
            // A missing end date, or one equal to the fixed date compared here, becomes
            // DateTime.MaxValue. For example, null for both DATE_FROM and DATE_TO searches from
            // MinValue to MaxValue.
            _CREATION_TO.Value = !DATE_TO.HasValue || DATE_TO == new DateTime(1900, 01, 01) ? DateTime.MaxValue : DATE_TO;

            _TYPE = _cmdCommand.Parameters.Add("P_TYPE", MySqlDbType.Int32);
            _TYPE.Direction = ParameterDirection.Input;
            _TYPE.Value = TYPE;

            _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
            _NAME.Direction = ParameterDirection.Input;
            // Only these two text filters map null to DBNull; USERNAME above is bound as given.
            _NAME.Value = (NAME == null ? DBNull.Value : (object)NAME);

            _STACK_TRACE = _cmdCommand.Parameters.Add("P_STACK_TRACE", MySqlDbType.VarChar);
            _STACK_TRACE.Direction = ParameterDirection.Input;
            _STACK_TRACE.Value = (STACK_TRACE == null ? DBNull.Value : (object)STACK_TRACE);

            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID;

            try
            {
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                // As with LoadAll, the caller owns the returned reader, and closing it closes the
                // connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // The same cleanup as in Load and LoadAll, and the exception is rethrown with only
                // its message and inner exception.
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

        #endregion Public Methods
    }
}
