/*
 * Reads and writes error-log records in Oracle through stored procedures in the LOGS package.
 * Insert sends one exception's details and returns the id the procedure reports back. Load copies
 * a single record into its ref arguments. LoadAll and Search return an open data reader to the
 * caller. Each method builds a new connection and command in the instance fields, adds named
 * parameters, sets BindByName and executes. Readers are opened with
 * CommandBehavior.CloseConnection, so closing a reader also closes the connection under it.
 */
using System;
using Oracle.DataAccess.Client;
using System.Data;
using JalvoTro;
using JalvoTro.DAL;
using OBRITIX.Framework.Common;
namespace CoreComponents.Securities.DAL
{
    /// <summary>
    /// Every method reassigns the same instance fields for its connection, command, reader and
    /// parameters, so overlapping calls on one instance overwrite each other's references.
    /// </summary>
    public class LOGS_DAL
    {
        #region Global Varialbes
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        private OracleDataAdapter _dataAdapter;
        /// <summary>
        /// Set by Load, LoadAll and Search, and checked for null in their catch blocks before it is
        /// closed.
        /// </summary>
        private OracleDataReader _dtrDataReader;
        /// <summary>
        /// Each parameter field keeps the last OracleParameter added under that name. Nothing reads
        /// these fields back; Insert reads its output value through the command's Parameters
        /// collection instead.
        /// </summary>
        private OracleParameter _RefCursor;
        private OracleParameter _ID;
        private OracleParameter _USERNAME;
        private OracleParameter _CAM_APP_ID;
        private OracleParameter _TYPE;
        private OracleParameter _CREATION_DATE;
        private OracleParameter _CREATION_FROM;
        private OracleParameter _CREATION_TO;
        private OracleParameter _NAME;
        private OracleParameter _MESSAGE;
        private OracleParameter _STACK_TRACE;
        private OracleParameter _HELP_LINK;
        private OracleParameter _HRESULT;
        private OracleParameter _INNER_EXCEPTION;
        private OracleParameter _SOURCE;
        private OracleParameter _TARGET_SITE;
        private OracleParameter _CRG_COM_ID;
        private OracleParameter _VERSION;
        private OracleParameter _MACHINE_NAME;
        private OracleParameter _PROCEDURE_NAME;

        private OracleParameter _BASE_DIRECTORY;
    
        /// <summary>
        /// Field initializer, so the connection string is read from
        /// UtilitiesDAL.OracleConnectionString once per instance, when the instance is constructed.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.OracleConnectionString;
        #endregion

        /// <summary>
        /// Maps each argument to a parameter of LOGS.ERROR_LOG_INSERT, runs it without a result
        /// set, and returns the value the procedure writes into P_ID. CAM_APP_ID and the string
        /// arguments become DBNull when null; the int and DateTime arguments are always sent as
        /// given.
        /// </summary>
        public int Insert(int ID, string USERNAME, Nullable<int> CAM_APP_ID, int TYPE, DateTime CREATION_DATE, string NAME, string MESSAGE, string STACK_TRACE, string HELP_LINK, string HRESULT, string INNER_EXCEPTION, string SOURCE, string TARGET_SITE, int CRG_COM_ID, string VERSION, string MachineName, string ProcedureName, string BaseDirectory)
        {
            // Only returned after ExecuteNonQuery succeeds, because every failure path rethrows.
            int logId = 0;
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            try
            {
                // The using blocks dispose the connection and command when the block is left, on
                // success and on exception, before the catch below runs.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "LOGS.ERROR_LOG_INSERT";
                       

                        // P_ID is an output parameter; the procedure's value is read back from it
                        // after execution.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        // A null CAM_APP_ID is sent as DBNull; for example, passing null stores
                        // NULL rather than 0.
                        _CAM_APP_ID.Value = CAM_APP_ID.HasValue ? CAM_APP_ID : (object)DBNull.Value;


                        _TYPE = _cmdCommand.Parameters.Add("P_TYPE", OracleDbType.Int32);
                        _TYPE.Direction = ParameterDirection.Input;
                        _TYPE.Value = TYPE;




                        // With BindByName on, this name must match the stored procedure's
                        // parameter exactly as spelled, or the value will not bind.
                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATEION_DATE", OracleDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = CREATION_DATE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        // Same pattern for every string argument: null becomes DBNull, and any
                        // other value, including an empty string, is passed through.
                        _NAME.Value = NAME == null ? DBNull.Value : (object)NAME;

                        _MESSAGE = _cmdCommand.Parameters.Add("P_MESSAGE", OracleDbType.NVarchar2);
                        _MESSAGE.Direction = ParameterDirection.Input;
                        _MESSAGE.Value = MESSAGE == null ? DBNull.Value : (object)MESSAGE;

                        _STACK_TRACE = _cmdCommand.Parameters.Add("P_STACK_TRACE", OracleDbType.Varchar2);
                        _STACK_TRACE.Direction = ParameterDirection.Input;
                        _STACK_TRACE.Value = STACK_TRACE == null ? DBNull.Value : (object)STACK_TRACE;

                        _HELP_LINK = _cmdCommand.Parameters.Add("P_HELP_LINK", OracleDbType.Varchar2);
                        _HELP_LINK.Direction = ParameterDirection.Input;
                        _HELP_LINK.Value = HELP_LINK == null ? DBNull.Value : (object)HELP_LINK;

                        _HRESULT = _cmdCommand.Parameters.Add("P_HRESULT", OracleDbType.Varchar2);
                        _HRESULT.Direction = ParameterDirection.Input;
                        _HRESULT.Value = HRESULT == null ? DBNull.Value : (object)HRESULT;

                        _INNER_EXCEPTION = _cmdCommand.Parameters.Add("P_INNER_EXCEPTION", OracleDbType.Varchar2);
                        _INNER_EXCEPTION.Direction = ParameterDirection.Input;
                        _INNER_EXCEPTION.Value = INNER_EXCEPTION == null ? DBNull.Value : (object)INNER_EXCEPTION;

                        _SOURCE = _cmdCommand.Parameters.Add("P_SOURCE", OracleDbType.Varchar2);
                        _SOURCE.Direction = ParameterDirection.Input;
                        _SOURCE.Value = SOURCE == null ? DBNull.Value : (object)SOURCE;

                        _TARGET_SITE = _cmdCommand.Parameters.Add("P_TARGET_SITE", OracleDbType.Varchar2);
                        _TARGET_SITE.Direction = ParameterDirection.Input;
                        _TARGET_SITE.Value = TARGET_SITE == null ? DBNull.Value : (object)TARGET_SITE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;
                       

                        _VERSION = _cmdCommand.Parameters.Add("P_VERSION", OracleDbType.Varchar2);
                        _VERSION.Direction = ParameterDirection.Input;
                        _VERSION.Value = VERSION == null ? DBNull.Value : (object)VERSION;

                        _MACHINE_NAME = _cmdCommand.Parameters.Add("P_MACHINE_NAME", OracleDbType.Varchar2);
                        _MACHINE_NAME.Direction = ParameterDirection.Input;
                        _MACHINE_NAME.Value = MachineName == null ? DBNull.Value : (object)MachineName;

                        _PROCEDURE_NAME = _cmdCommand.Parameters.Add("P_PROCEDURE_NAME", OracleDbType.Varchar2);
                        _PROCEDURE_NAME.Direction = ParameterDirection.Input;
                        _PROCEDURE_NAME.Value = ProcedureName == null ? DBNull.Value : (object)ProcedureName;

                        _BASE_DIRECTORY = _cmdCommand.Parameters.Add("P_BASE_DIRECTORY", OracleDbType.Varchar2);
                        _BASE_DIRECTORY.Direction = ParameterDirection.Input;
                        _BASE_DIRECTORY.Value = BaseDirectory == null ? DBNull.Value : (object)BaseDirectory;



                        // The connection opens only after all parameters are attached, and it must
                        // be open before ExecuteNonQuery.
                        _conConnection.Open();

                        // Parameters are matched to the procedure by name, so the order they were
                        // added in does not matter.
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();

                        // Converts through ToString because the output value is a provider type
                        // rather than an int.
                        logId = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());

                        _conConnection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _conConnection.Dispose();
                _cmdCommand.Dispose();               
                // The thrown exception's message is whatever LogLibrary.WriteErrorLog returns for
                // ex, and its inner exception is ex.InnerException, not ex itself.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
            
            return logId;
        }




        /// <summary>
        /// Runs LOGS.ERROR_LOG_LOAD for one ID and overwrites the ref arguments from the first
        /// returned row. If the cursor has no rows, every ref argument keeps the value the caller
        /// passed in.
        /// </summary>
        public void Load(ref int ID,   ref string USERNAME, ref string APPLICATION_NAME, ref Nullable<int> CAM_APP_ID, ref int TYPE, ref DateTime CREATION_DATE, ref string NAME, ref string MESSAGE, ref string STACK_TRACE, ref string HELP_LINK, ref string HRESULT, ref string INNER_EXCEPTION, ref string SOURCE, ref string TARGET_SITE, ref int CRG_COM_ID, ref string VERSION, ref string MACHINE_NAME, ref string PROCEDURE_NAME, ref string BASEDIRICTORY)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "LOGS.ERROR_LOG_LOAD";

                _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = ID;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;                
                
                // The connection goes to UtilitiesDAL.ProcessConnection; there is no Open call in
                // this method.
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // CloseConnection ties the connection's lifetime to the reader, so closing the
                // reader below also closes the connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // Only the first row is read, even if the procedure returns more.
                if (_dtrDataReader.HasRows)
                {
                    _dtrDataReader.Read();
                    ID = Convert.ToInt32(_dtrDataReader["ID"]);
                    
                    USERNAME = Convert.ToString(_dtrDataReader["USERNAME"]);
                      // A DBNull CAM_APP_ID becomes an empty Nullable<int>, not 0.
                      CAM_APP_ID = _dtrDataReader["CAM_APP_ID"] == DBNull.Value ? new Nullable<int>() : Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                // The check is against null, not DBNull. Because DBNull.Value.ToString() returns
                // an empty string, a NULL column still gives string.Empty.
                APPLICATION_NAME = _dtrDataReader["APPLICATION_NAME"] != null ? _dtrDataReader["APPLICATION_NAME"].ToString() : string.Empty;




                    // TYPE, CREATION_DATE, ID and CRG_COM_ID are converted without a DBNull check,
                    // so these columns must not be NULL, or Convert throws and the catch block
                    // runs.
                    TYPE =Convert.ToInt32(_dtrDataReader["TYPE"]);
                    // Reads the CREATEION_DATE column, which must match the column name in the
                    // procedure's cursor.
                    CREATION_DATE = Convert.ToDateTime(_dtrDataReader["CREATEION_DATE"]);
                    // Each string column follows this pattern: DBNull becomes an empty string, and
                    // any other value is cast to string.
                    NAME = Convert.ToString(_dtrDataReader["NAME"] != DBNull.Value ? (string)_dtrDataReader["NAME"] : "" );
                    MESSAGE = Convert.ToString(_dtrDataReader["MESSAGE"] != DBNull.Value ? (string)_dtrDataReader["MESSAGE"] : "");
                    STACK_TRACE = Convert.ToString(_dtrDataReader["STACK_TRACE"] != DBNull.Value ? (string)_dtrDataReader["STACK_TRACE"] : "");
                    HELP_LINK = Convert.ToString(_dtrDataReader["HELP_LINK"] != DBNull.Value ? (string)_dtrDataReader["HELP_LINK"] : "");
                    HRESULT = Convert.ToString(_dtrDataReader["HRESULT"] != DBNull.Value ? (string)_dtrDataReader["HRESULT"] : "");
                    INNER_EXCEPTION = Convert.ToString(_dtrDataReader["INNER_EXCEPTION"] != DBNull.Value ? (string)_dtrDataReader["INNER_EXCEPTION"] : "");
                    SOURCE = Convert.ToString(_dtrDataReader["SOURCE"] != DBNull.Value ? (string)_dtrDataReader["SOURCE"] : "");
                    TARGET_SITE = Convert.ToString(_dtrDataReader["TARGET_SITE"] != DBNull.Value ? (string)_dtrDataReader["TARGET_SITE"] : "");
                    CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                    VERSION = Convert.ToString(_dtrDataReader["VERSION"] != DBNull.Value ? (string)_dtrDataReader["VERSION"] : "");
                    MACHINE_NAME = Convert.ToString(_dtrDataReader["MACHINE_NAME"] != DBNull.Value ? (string)_dtrDataReader["MACHINE_NAME"] : "");
                    PROCEDURE_NAME = Convert.ToString(_dtrDataReader["PROCEDURE_NAME"] != DBNull.Value ? (string)_dtrDataReader["PROCEDURE_NAME"] : "");
                    BASEDIRICTORY = Convert.ToString(_dtrDataReader["BASE_DIRECTORY"] != DBNull.Value ? (string)_dtrDataReader["BASE_DIRECTORY"] : "");
                                       }
                // Closing the reader also closes the connection because of CloseConnection; the
                // explicit Close and Dispose that follow repeat that.
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();
                _conConnection.Close();
                _conConnection.Dispose();
            }
            catch (Exception ex)
            {
                // The connection and command are disposed only when the connection is still open;
                // otherwise only the reader is cleaned up.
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
                // Rethrows with the original message and ex.InnerException; the stack trace of ex
                // itself is not kept on the new exception.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Bütün Log Kayıtları
        /// </summary>
        /// <returns></returns>
        public OracleDataReader LoadAll()
        {
            // Runs LOGS.ERROR_LOG_LOAD_ALL, which takes only the output cursor parameter.
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "LOGS.ERROR_LOG_LOAD_ALL";

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // The reader is returned still open, and the caller owns it. Closing it closes the
                // connection through CloseConnection. The command is not disposed here.
                return _dtrDataReader;
            }
            catch(Exception ex)
            {
                if (_conConnection.State == ConnectionState.Open )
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
        /// Log ları Filtreleme Yapan Metod.
        /// </summary>
        /// <returns></returns>
        public OracleDataReader Search(string USERNAME, int CAM_APP_ID,  DateTime? DATE_FROM, DateTime? DATE_TO, int TYPE, string NAME, string STACK_TRACE,int CRG_COM_ID)
        {

            // Parameters are built outside the try, so a failure while setting them up is thrown
            // as is instead of being wrapped like the execution failures below.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "LOGS.ERROR_LOG_SEARCH";

            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
            _USERNAME.Direction = ParameterDirection.Input;
            // USERNAME is assigned directly with no DBNull mapping, unlike NAME and STACK_TRACE.
            _USERNAME.Value = USERNAME;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            // CAM_APP_ID and TYPE are plain ints here, so each call always sends a value for them.
            _CAM_APP_ID.Value = CAM_APP_ID;

            _CREATION_FROM = _cmdCommand.Parameters.Add("P_DATE_FROM", OracleDbType.Date);
            _CREATION_FROM.Direction = ParameterDirection.Input;
            // A missing DATE_FROM becomes 0001-01-01, built from the date parts of
            // DateTime.MinValue, so the lower bound is the earliest DateTime.
            _CREATION_FROM.Value = DATE_FROM.HasValue?DATE_FROM:new DateTime (DateTime.MinValue.Year ,DateTime .MinValue .Month ,DateTime.MinValue.Day   );

            _CREATION_TO = _cmdCommand.Parameters.Add("P_DATE_TO", OracleDbType.Date);
            _CREATION_TO.Direction = ParameterDirection.Input;
            // A missing DATE_TO, or one equal to 1900-01-01, becomes DateTime.MaxValue, which
            // leaves the range open at the top. For example, DATE_TO = 1900-01-01 is sent as
            // 9999-12-31 23:59:59.9999999.
            _CREATION_TO.Value = DATE_TO.HasValue && DATE_TO.Value!=new DateTime (1900,1,1)  ? DATE_TO : DateTime.MaxValue;

            _TYPE = _cmdCommand.Parameters.Add("P_TYPE", OracleDbType.Int32 );
            _TYPE.Direction = ParameterDirection.Input;
            _TYPE.Value = TYPE;

            _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.NVarchar2);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME == null?DBNull .Value : (object)NAME ;

            _STACK_TRACE = _cmdCommand.Parameters.Add("P_STACK_TRACE", OracleDbType.NVarchar2);
            _STACK_TRACE.Direction = ParameterDirection.Input;
            _STACK_TRACE.Value = STACK_TRACE == null ? DBNull.Value : (object)STACK_TRACE; ;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID;

            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
            _RefCursor.Direction = ParameterDirection.Output;
            _RefCursor.Value = null;
            // Only the connection setup and the reader execution are covered by this try.
            try
            {
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // As in LoadAll, the caller receives an open reader and must close it to release
                // the connection.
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
                throw new Exception(ex.Message, ex.InnerException);
            }
        }




    }
}
