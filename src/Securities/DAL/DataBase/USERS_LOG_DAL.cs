/*
 * Wraps users-log stored procedures in two Oracle packages: a filtered search, insert, update,
 * delete, a load-all, a single-row load and a transaction search. Each method puts a new
 * OracleConnection and OracleCommand into the shared instance fields, binds named parameters with
 * C# null mapped to DBNull.Value, passes the connection to UtilitiesDAL.ProcessConnection, and
 * then executes. Load_By, LoadAll and LoadLogTransaction return a reader opened with
 * CommandBehavior.CloseConnection, so the caller owns the reader and its connection. The other
 * methods release their objects in using blocks. Every call overwrites the same fields, so an
 * instance only reflects its latest call.
 */
#region USING DIRECTIVES

using System;
using System.Data;
using Oracle.DataAccess.Client;
using JalvoTro.DAL;
using OBRITIX.Framework.Common;

#endregion

/*
Class Name		: USERS_LOG_DAL
Purpose			: Class to hold methods to perofrm specific data operations on USERS_LOG
 */
namespace Securities.DAL.DataBase
{
    public class USERS_LOG_DAL
    {
        #region Class Variables
        //Local Variables
        private OracleDataAdapter _dataAdapter;
        /// <summary>
        /// Reassigned at the start of every method, and each catch block closes whichever
        /// connection the latest call created.
        /// </summary>
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        /// <summary>
        /// Holds the reader from the latest Load_By, LoadAll, LoadLogTransaction or Load call, and
        /// the catch blocks in those methods close it when it is not null.
        /// </summary>
        private OracleDataReader _dtrDataReader;
        /// <summary>
        /// Output ref cursor parameter; the driver fills it during execution, and its rows become
        /// the returned reader or the DataSet table.
        /// </summary>
        private OracleParameter _RefCursor;
        /// <summary>
        /// Error text output: Delete binds it as Char with size 200, and LoadLogTransaction binds
        /// it as P_ERROR_MSG, NVarchar2 with size 4000.
        /// </summary>
        private OracleParameter _ERR_MSG;
        private OracleParameter _USERNAME;
        private OracleParameter _LOGIN_DATE;
        private OracleParameter _LOGIN_STATUS;
        private OracleParameter _MACHIN_IP;
        private OracleParameter _MAC_ADDRESS;
        private OracleParameter _MACHIN_NAME;
        /// <summary>
        /// Bound by every method that takes a company id: Load_By, LoadUsersLog, Insert, Update and
        /// LoadLogTransaction.
        /// </summary>
        private OracleParameter _CRG_COM_ID;
        //CR1.0.18.0 Start
        private OracleParameter _ERR_CODE;
        /// <summary>
        /// Date-range bounds used only by LoadLogTransaction; Load_By and LoadUsersLog bind their
        /// dates without these fields.
        /// </summary>
        private OracleParameter _DATE_FROM;
        private OracleParameter _DATE_TO;
        //CR1.0.18.0 End
        private String _ConnectionString = JalvoTro.DAL.UtilitiesDAL.OracleConnectionString;
        #endregion

        #region Methods

        /// <summary>
        /// Method to Load detils regarding Users
        /// </summary>
        /// <param name="USERNAME"></param>
        /// <param name="LOGIN_STATUS"></param>
        /// <param name="FROM_DATE"></param>
        /// <param name="TO_DATE"></param>
        /// <returns></returns>
        public OracleDataReader Load_By(string USERNAME, Nullable<Int32> LOGIN_STATUS, Nullable<DateTime> FROM_DATE, Nullable<DateTime> TO_DATE, Nullable<Int32> CRG_COM_ID)
        {
            try
            {
                // The objects are created inside the try, so a reader returned by an earlier call
                // keeps its own connection while the fields move on to the new ones.
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                // LoadUsersLog calls the same search procedure; this variant streams rows through
                // a reader instead of buffering them in a DataSet.
                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USERS_LOG_SEARCH";

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                // A null username is sent as SQL NULL. The cast to object gives both branches of
                // the conditional a common type, which DBNull and string lack.
                _USERNAME.Value = USERNAME == null ? DBNull.Value : (object)USERNAME;

                _LOGIN_STATUS = _cmdCommand.Parameters.Add("P_LOGIN_STATUS", OracleDbType.Int32);
                _LOGIN_STATUS.Direction = ParameterDirection.Input;
                _LOGIN_STATUS.Value = LOGIN_STATUS != null ? (object)LOGIN_STATUS : DBNull.Value;

                _cmdCommand.Parameters.Add("P_FROM_DATE", OracleDbType.Date).Direction
                    = ParameterDirection.Input;
                // The date parameter is looked up again by name after Add, which sets the same
                // object that Add returned.
                _cmdCommand.Parameters["P_FROM_DATE"].Value = FROM_DATE != null ? (object)FROM_DATE : DBNull.Value;

                _cmdCommand.Parameters.Add("P_TO_DATE", OracleDbType.Date).Direction
                    = ParameterDirection.Input;
                _cmdCommand.Parameters["P_TO_DATE"].Value = TO_DATE != null ? (object)TO_DATE : DBNull.Value;

                //CR2.0 Start
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID != null ? (object)CRG_COM_ID : DBNull.Value;
                //CR2.0 End

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                // The cursor is output only; its value is produced by the procedure, not sent.
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                UtilitiesDAL.ProcessConnection(_conConnection);
                // With BindByName on, ODP.NET matches parameters by name, not position. That is
                // why Load_By and LoadUsersLog can add the same parameters in different orders.
                _cmdCommand.BindByName = true;
                // CloseConnection ties the connection's lifetime to the reader: closing the reader
                // closes the connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // The connection stays open after return until the caller closes or disposes the
                // reader.
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                //Close the connection if open
                _conConnection.Close();
                // The catch releases the connection and any reader, so a failed call leaves
                // nothing open.
                _conConnection.Dispose();

                //Close the data reader if open
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // Only the message text is carried into the new exception, so callers see a plain
                // Exception without the original type or inner exception.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Method to Load detils regarding Users
        /// </summary>
        /// <param name="USERNAME"></param>
        /// <param name="LOGIN_STATUS"></param>
        /// <param name="FROM_DATE"></param>
        /// <param name="TO_DATE"></param>
        /// <returns></returns>
        public DataSet LoadUsersLog(string USERNAME, Nullable<Int32> LOGIN_STATUS, Nullable<DateTime> FROM_DATE, Nullable<DateTime> TO_DATE, Nullable<Int32> CRG_COM_ID)
        {
            // The objects are created before the try so the catch can reach them. The using blocks
            // dispose both when the block exits, on return as well as on error.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                using (_cmdCommand)
                {
                    DataSet _dsUsersLog = new DataSet();
                    _dataAdapter = new OracleDataAdapter();
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    // Same procedure as Load_By, but here the company id is added before the
                    // dates; BindByName makes this order irrelevant.
                    _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USERS_LOG_SEARCH";

                    _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                    _USERNAME.Direction = ParameterDirection.Input;
                    _USERNAME.Value = USERNAME == null ? DBNull.Value : (object)USERNAME;

                    _LOGIN_STATUS = _cmdCommand.Parameters.Add("P_LOGIN_STATUS", OracleDbType.Int32);
                    _LOGIN_STATUS.Direction = ParameterDirection.Input;
                    _LOGIN_STATUS.Value = LOGIN_STATUS != null ? (object)LOGIN_STATUS : DBNull.Value;

                    //CR2.0 Start
                    _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                    _CRG_COM_ID.Direction = ParameterDirection.Input;
                    _CRG_COM_ID.Value = CRG_COM_ID != null ? (object)CRG_COM_ID : DBNull.Value;
                    //CR2.0 End

                    _cmdCommand.Parameters.Add("P_FROM_DATE", OracleDbType.Date).Direction
                        = ParameterDirection.Input;
                    _cmdCommand.Parameters["P_FROM_DATE"].Value = FROM_DATE != null ? (object)FROM_DATE : DBNull.Value;

                    _cmdCommand.Parameters.Add("P_TO_DATE", OracleDbType.Date).Direction
                        = ParameterDirection.Input;
                    _cmdCommand.Parameters["P_TO_DATE"].Value = TO_DATE != null ? (object)TO_DATE : DBNull.Value;

                    _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                    _RefCursor.Direction = ParameterDirection.Output;
                    _RefCursor.Value = null;

                    UtilitiesDAL.ProcessConnection(_conConnection);
                    _cmdCommand.BindByName = true;
                    _dataAdapter.SelectCommand = _cmdCommand;
                    // Fill runs the command and loads the cursor rows into a table named
                    // CSR_USERS_LOG. Callers read it through that name, for example
                    // ds.Tables["CSR_USERS_LOG"].
                    _dataAdapter.Fill(_dsUsersLog, "CSR_USERS_LOG");
                    // Closes the connection before returning the DataSet, which holds its rows in
                    // memory and needs no open connection.
                    _conConnection.Close();

                    return _dsUsersLog;
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The string returned by LogLibrary.WriteErrorLog becomes the new message. The
                // inner exception is ex.InnerException, not ex itself, so a top-level error
                // arrives with a null inner exception.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Method to Insert a record into USERS_LOG
        /// </summary>
        /// <param name="USERNAME"></param>
        /// <param name="LOGIN_DATE"></param>
        /// <param name="LOGIN_STATUS"></param>
        /// <param name="MACHIN_IP"></param>
        /// <param name="MAC_ADDRESS"></param>
        /// <param name="MACHIN_NAME"></param>
        /// <param name="CRG_COM_ID"></param>
        public void Insert(string USERNAME, DateTime LOGIN_DATE, Nullable<Int32> LOGIN_STATUS, string MACHIN_IP, string MAC_ADDRESS, string MACHIN_NAME, Nullable<Int32> CRG_COM_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                using (_cmdCommand)
                {
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    // Insert, Update, Delete, LoadAll and Load call DBPKG_CORE_SECURITY, while the
                    // searches call DBPKG_SECURITY_BUSINESS.
                    _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_LOG_INSERT";

                    _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                    _USERNAME.Direction = ParameterDirection.Input;
                    _USERNAME.Value = USERNAME == null ? DBNull.Value : (object)USERNAME;

                    _LOGIN_DATE = _cmdCommand.Parameters.Add("P_LOGIN_DATE", OracleDbType.Date);
                    _LOGIN_DATE.Direction = ParameterDirection.Input;
                    // LOGIN_DATE cannot be null, so a year of 1900 marks "no date". For example,
                    // 1900-01-01 is sent as SQL NULL, while any other year, including
                    // DateTime.MinValue in year 1, is sent unchanged.
                    _LOGIN_DATE.Value = LOGIN_DATE.Year != 1900 ? (object)LOGIN_DATE : DBNull.Value;

                    _LOGIN_STATUS = _cmdCommand.Parameters.Add("P_LOGIN_STATUS", OracleDbType.Int32);
                    _LOGIN_STATUS.Direction = ParameterDirection.Input;
                    _LOGIN_STATUS.Value = LOGIN_STATUS != null ? (object)LOGIN_STATUS : DBNull.Value;

                    _MACHIN_IP = _cmdCommand.Parameters.Add("P_MACHIN_IP", OracleDbType.Varchar2);
                    _MACHIN_IP.Direction = ParameterDirection.Input;
                    // Each string argument follows the same rule: null becomes SQL NULL, and any
                    // other value, including an empty string, is passed as given.
                    _MACHIN_IP.Value = MACHIN_IP == null ? DBNull.Value : (object)MACHIN_IP;

                    _MAC_ADDRESS = _cmdCommand.Parameters.Add("P_MAC_ADDRESS", OracleDbType.Varchar2);
                    _MAC_ADDRESS.Direction = ParameterDirection.Input;
                    _MAC_ADDRESS.Value = MAC_ADDRESS == null ? DBNull.Value : (object)MAC_ADDRESS;

                    _MACHIN_NAME = _cmdCommand.Parameters.Add("P_MACHIN_NAME", OracleDbType.Varchar2);
                    _MACHIN_NAME.Direction = ParameterDirection.Input;
                    _MACHIN_NAME.Value = MACHIN_NAME == null ? DBNull.Value : (object)MACHIN_NAME;


                    _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                    _CRG_COM_ID.Direction = ParameterDirection.Input;
                    _CRG_COM_ID.Value = CRG_COM_ID != null ? (object)CRG_COM_ID : DBNull.Value;

                    UtilitiesDAL.ProcessConnection(_conConnection);
                    _cmdCommand.BindByName = true;
                    // No output parameters are bound, and the affected-row count from
                    // ExecuteNonQuery is ignored, so the method returns nothing about the outcome.
                    _cmdCommand.ExecuteNonQuery();
                    _conConnection.Close();
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Method to Update a record of USERS_LOG
        /// </summary>
        /// <param name="USERNAME"></param>
        /// <param name="LOGIN_DATE"></param>
        /// <param name="LOGIN_STATUS"></param>
        /// <param name="MACHIN_IP"></param>
        /// <param name="MAC_ADDRESS"></param>
        /// <param name="MACHIN_NAME"></param>
        /// <param name="CRG_COM_ID"></param>
        public void Update(string USERNAME, DateTime LOGIN_DATE, Nullable<Int32> LOGIN_STATUS, string MACHIN_IP, string MAC_ADDRESS, string MACHIN_NAME, Nullable<Int32> CRG_COM_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                using (_cmdCommand)
                {
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    // Binds exactly the same seven parameters as Insert; only the procedure name
                    // differs.
                    _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_LOG_UPDATE";

                    _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                    _USERNAME.Direction = ParameterDirection.Input;
                    _USERNAME.Value = USERNAME == null ? DBNull.Value : (object)USERNAME;

                    _LOGIN_DATE = _cmdCommand.Parameters.Add("P_LOGIN_DATE", OracleDbType.Date);
                    _LOGIN_DATE.Direction = ParameterDirection.Input;
                    // Same year-1900 rule as Insert: a LOGIN_DATE in year 1900 is sent as SQL
                    // NULL.
                    _LOGIN_DATE.Value = LOGIN_DATE.Year != 1900 ? (object)LOGIN_DATE : DBNull.Value;

                    _LOGIN_STATUS = _cmdCommand.Parameters.Add("P_LOGIN_STATUS", OracleDbType.Int32);
                    _LOGIN_STATUS.Direction = ParameterDirection.Input;
                    _LOGIN_STATUS.Value = LOGIN_STATUS != null ? (object)LOGIN_STATUS : DBNull.Value;

                    _MACHIN_IP = _cmdCommand.Parameters.Add("P_MACHIN_IP", OracleDbType.Varchar2);
                    _MACHIN_IP.Direction = ParameterDirection.Input;
                    _MACHIN_IP.Value = MACHIN_IP == null ? DBNull.Value : (object)MACHIN_IP;

                    _MAC_ADDRESS = _cmdCommand.Parameters.Add("P_MAC_ADDRESS", OracleDbType.Varchar2);
                    _MAC_ADDRESS.Direction = ParameterDirection.Input;
                    _MAC_ADDRESS.Value = MAC_ADDRESS == null ? DBNull.Value : (object)MAC_ADDRESS;

                    _MACHIN_NAME = _cmdCommand.Parameters.Add("P_MACHIN_NAME", OracleDbType.Varchar2);
                    _MACHIN_NAME.Direction = ParameterDirection.Input;
                    _MACHIN_NAME.Value = MACHIN_NAME == null ? DBNull.Value : (object)MACHIN_NAME;


                    _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                    _CRG_COM_ID.Direction = ParameterDirection.Input;
                    _CRG_COM_ID.Value = CRG_COM_ID != null ? (object)CRG_COM_ID : DBNull.Value;

                    UtilitiesDAL.ProcessConnection(_conConnection);
                    _cmdCommand.BindByName = true;
                    // As in Insert, the affected-row count is discarded and nothing is read back.
                    _cmdCommand.ExecuteNonQuery();
                    _conConnection.Close();
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Method to Delete a record of USERS_LOG
        /// </summary>
        public string Delete()
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                using (_cmdCommand)
                {
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    // This procedure receives no input parameters from this method; its only
                    // binding is the output message.
                    _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_LOG_DELETE";

                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Char);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    _ERR_MSG.Value = null;
                    // Size gives the driver a buffer of 200 characters for the returned text of
                    // the output parameter.
                    _ERR_MSG.Size = 200;

                    UtilitiesDAL.ProcessConnection(_conConnection);
                    _cmdCommand.BindByName = true;
                    _cmdCommand.ExecuteNonQuery();
                    // The output value is read after execution and converted with ToString before
                    // the connection is closed; the text is returned to the caller as is.
                    string vMessage = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                    _conConnection.Close();
                    return vMessage;
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Method to Load all records from DB for USERS_LOG
        /// </summary>
        /// <returns></returns>
        public OracleDataReader LoadAll()
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                // Binds only the ref cursor, so the rows returned are whatever the procedure
                // selects with no filter sent from here.
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_LOG_LOAD_All";

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // As in Load_By, closing the returned reader is what closes the connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                //Close the connection if open
                _conConnection.Close();
                _conConnection.Dispose();

                //Close the data reader if open
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // Unlike Load_By, this method passes the error through LogLibrary.WriteErrorLog
                // before rethrowing.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Method to Load a record from USERS_LOG
        /// </summary>
        /// <param name="USERNAME"></param>
        /// <param name="LOGIN_DATE"></param>
        /// <param name="LOGIN_STATUS"></param>
        /// <param name="MACHIN_IP"></param>
        /// <param name="MAC_ADDRESS"></param>
        /// <param name="MACHIN_NAME"></param>
        /// <param name="CRG_COM_ID"></param>
        public void Load(ref string USERNAME, ref DateTime LOGIN_DATE, ref Nullable<Int32> LOGIN_STATUS, ref string MACHIN_IP, ref string MAC_ADDRESS, ref string MACHIN_NAME, ref Nullable<Int32> CRG_COM_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                using (_cmdCommand)
                {
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    // No input parameters are bound. The ref arguments serve only as outputs, and
                    // their incoming values are never sent.
                    _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_LOG_LOAD";

                    _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                    _RefCursor.Direction = ParameterDirection.Output;
                    _RefCursor.Value = null;

                    UtilitiesDAL.ProcessConnection(_conConnection);
                    _cmdCommand.BindByName = true;
                    // The reader is opened with CloseConnection, so the reader's Close further
                    // down also closes the connection.
                    _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                    // When the cursor returns no rows, no ref argument is assigned and each keeps
                    // the value the caller passed in.
                    if (_dtrDataReader.HasRows)
                    {
                        // Only the first row is read; any further rows are ignored.
                        _dtrDataReader.Read();
                        // NULL string columns come back as an empty string, never as null.
                        USERNAME = _dtrDataReader["USERNAME"] != DBNull.Value ? (string)_dtrDataReader["USERNAME"] : "";
                        // A NULL LOGIN_DATE comes back as a date in the year 1900, the same value
                        // that Insert and Update send as SQL NULL.
                        LOGIN_DATE = LOGIN_DATE = _dtrDataReader["LOGIN_DATE"] != DBNull.Value ? Convert.ToDateTime(_dtrDataReader["LOGIN_DATE"]) : UtilitiesDAL.SqlBaseDate;
                        // Convert.ToInt32 accepts the numeric type the Oracle column arrives as; a
                        // NULL status becomes a null Nullable rather than zero.
                        LOGIN_STATUS = _dtrDataReader["LOGIN_STATUS"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["LOGIN_STATUS"]) : (Nullable<Int32>)null;
                        MACHIN_IP = _dtrDataReader["MACHIN_IP"] != DBNull.Value ? (string)_dtrDataReader["MACHIN_IP"] : "";
                        MAC_ADDRESS = _dtrDataReader["MAC_ADDRESS"] != DBNull.Value ? (string)_dtrDataReader["MAC_ADDRESS"] : "";
                        MACHIN_NAME = _dtrDataReader["MACHIN_NAME"] != DBNull.Value ? (string)_dtrDataReader["MACHIN_NAME"] : "";
                        // Same conversion as the login status: NULL gives null, and any other
                        // value is converted to Int32.
                        CRG_COM_ID = _dtrDataReader["CRG_COM_ID"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]) : (Nullable<Int32>)null;
                    }

                    // The reader is closed first, which also closes the connection, and then both
                    // are disposed explicitly before the using blocks end.
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                    _conConnection.Close();
                    _conConnection.Dispose();
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        //CR1.0.18.0 Start
        public IDataReader LoadLogTransaction(String User_Name, Int32 LOGIN_STATUS, DateTime Date_From, DateTime Date_To, Int32 Com_ID)
        {
            // Holds the procedure's error text, which is checked right after execution.
            String vMessage = null;
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                // Uses a third package. The arguments are non-nullable and assigned directly, with
                // no null-to-DBNull mapping like the other methods use.
                _cmdCommand.CommandText = "IDPKG_SECURITY_LOG.GET_USER_TRANSACTIONS";

                // Two NVarchar2 outputs with 4000-character buffers carry the procedure's error
                // code and error message; only the message is read.
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NVarchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NVarchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                // Username is bound as NVarchar2 here, while the other methods bind it as
                // Varchar2.
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = User_Name;

                _LOGIN_STATUS = _cmdCommand.Parameters.Add("P_LOGIN_STATUS", OracleDbType.Int32);
                _LOGIN_STATUS.Direction = ParameterDirection.Input;
                _LOGIN_STATUS.Value = LOGIN_STATUS;

                _DATE_FROM = _cmdCommand.Parameters.Add("P_DATE_FROM", OracleDbType.Date);
                _DATE_FROM.Direction = ParameterDirection.Input;
                _DATE_FROM.Value = Date_From;

                _DATE_TO = _cmdCommand.Parameters.Add("P_DATE_TO", OracleDbType.Date);
                _DATE_TO.Direction = ParameterDirection.Input;
                _DATE_TO.Value = Date_To;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = Com_ID;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // The reader is opened first, and the output parameters are read only afterwards,
                // once execution has filled them.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // An output OracleString holding SQL NULL converts to the text "null", so that
                // text means no error. Any other text, including an empty one, is thrown, which
                // sends control to the catch below.
                vMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                if (vMessage != null && vMessage != "null")
                    throw new Exception(vMessage);

                // On success the caller owns the open reader, and closing it releases the
                // connection.
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // The connection and the command are released only when the connection is still
                // open; otherwise neither is disposed here.
                if (_conConnection.State == ConnectionState.Open)
                {   //Close the connection if open
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }

                // Closes the reader opened above when an error message was thrown after
                // ExecuteReader succeeded.
                if (_dtrDataReader != null)
                {   //Close the data reader if open
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // The message and the original inner exception are kept, but this method does not
                // pass the error through LogLibrary.WriteErrorLog.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
        //CR1.0.18.0 End

        #endregion

    }
}
