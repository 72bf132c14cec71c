/*
 * Reads and writes report parameter rows through Oracle stored procedures, returning them as a
 * DataSet, a list of REP_PARAMS objects, ref arguments or an open data reader. Each public method
 * builds a new connection and command, binds its inputs by name, passes the connection to
 * UtilitiesDAL.ProcessConnection, then executes and maps the ref cursor or output parameters. The
 * connection, command, reader and parameter objects live in instance fields that every call
 * reassigns, so calls on one instance must not overlap. Insert and Update turn a message returned
 * by the procedure into an exception, while Delete hands that message back to the caller.
 */
using System;
using Oracle.DataAccess.Client;
using System.Data;
using Modules.BLL;
using System.Collections.Generic;
using OBRITIX.Framework.Common;

namespace Modules.DAL.DataBase
{
    /// <summary>
    /// Every method passes a company id as P_CRG_COM_ID, and every method except LoadAll also
    /// passes a report code.
    /// </summary>
    class REP_PARAMS_DAL
    {
        /// <summary>
        /// Read from UtilitiesDAL once, when the instance is created; every connection this class
        /// opens uses this value.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.OracleConnectionString;
        
        /// <summary>
        /// Shared by all methods and replaced at the start of each call, so it always refers to the
        /// connection of the most recent call, not to one a caller may still be reading from.
        /// </summary>
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        /// <summary>
        /// Holds the reader of the most recent reader-based call; it stays null until a method
        /// first opens a reader.
        /// </summary>
        private OracleDataReader _dtrDataReader;
        
        private OracleDataAdapter _dataAdapter;

        /// <summary>
        /// Handles that let each method set direction, size and value right after Add; output
        /// values are read back through Parameters by name, not through these fields.
        /// </summary>
        private OracleParameter _RefCursor;
        private OracleParameter _ERR_MSG;
        private OracleParameter _ERR_CODE;
        private OracleParameter _ID;
        private OracleParameter _COLUMN_NAME;
        private OracleParameter _COLUMN_TYPE;
        private OracleParameter _PARAM_ORDER;
        private OracleParameter _PARAM_FROM;
        private OracleParameter _PARAM_TO;
        private OracleParameter _LABEL1;
        private OracleParameter _LABEL2;
        private OracleParameter _P1_QUERY;
        private OracleParameter _P2_QUERY;
        private OracleParameter _DEFAULT_FROM;
        private OracleParameter _DEFAULT_TO;
        private OracleParameter _P1_MANDATORY;
        private OracleParameter _P2_MANDATORY;
        private OracleParameter _CAM_RPM_ID;
        private OracleParameter _CAM_RPT_CODE;
        private OracleParameter _CRG_COM_ID;


        #region LoadByRepCode
        /// <summary>
        /// Gets the entries of CAM_REP_PARAMS for a report code by using a stored procedure.
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet LoadByRepCode(string strRepCode, int COM_ID)
        {
            // Runs the by-report-code procedure and lets an OracleDataAdapter copy the ref cursor
            // rows into a new DataSet on each call.
            try
            {
                DataSet dstCAM_REP_PARAMS = new DataSet();
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_REP_PARAMS_LOAD_By_RepCode";

                _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2).Direction = ParameterDirection.Input;
                // A null or empty report code is sent as DBNull, so the procedure receives a SQL
                // NULL rather than an empty string.
                _cmdCommand.Parameters["P_CAM_RPT_CODE"].Value = string.IsNullOrEmpty(strRepCode) ? DBNull.Value : (object)strRepCode;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                // The procedure returns its rows through this ref cursor output, and the adapter
                // reads them from it when Fill runs.
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                // ODP.NET binds parameters by position unless BindByName is set; with it,
                // parameters match the procedure's argument names, so the order of the Add calls
                // above does not matter. It only has to be set before execution.
                _cmdCommand.BindByName = true;
                _dataAdapter.SelectCommand = _cmdCommand;
                // The rows go into a table named CAM_REP_PARAMS, which is the name callers use to
                // find them in the returned DataSet.
                _dataAdapter.Fill(dstCAM_REP_PARAMS, "CAM_REP_PARAMS");
                _conConnection.Close();

                return dstCAM_REP_PARAMS;
            }
            catch (Exception ex)
            {
                // WriteErrorLog's return value becomes the message of the new exception. The new
                // exception carries the original exception's InnerException rather than the
                // original exception itself.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        #endregion

        #region LoadAllByReportCode
        /// <summary>
        /// Calls the same procedure as LoadByRepCode, but reads the cursor with a data reader and
        /// maps each row to a REP_PARAMS object in the order the cursor returns the rows.
        /// </summary>
        public List<REP_PARAMS> LoadAllByReportCode(string strRepCode, int COM_ID)
        {
            try
            {
                // The using blocks dispose the connection and the command on every way out,
                // including the return inside them.
                using (_conConnection = new OracleConnection())
                {
                    _conConnection.ConnectionString = _ConnectionString;
                    using (_cmdCommand = new OracleCommand())
                    {
                        // Build up the new command object with our SQL text and connection object.
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_REP_PARAMS_LOAD_By_RepCode";

                        _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2).Direction = ParameterDirection.Input;
                        _cmdCommand.Parameters["P_CAM_RPT_CODE"].Value = string.IsNullOrEmpty(strRepCode) ? DBNull.Value : (object)strRepCode;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // Each Read call moves to the next row. When the cursor is empty, the
                        // method returns an empty list, not null.
                        _dtrDataReader = _cmdCommand.ExecuteReader();

                        List<REP_PARAMS> lstREP_PARAMS = new List<REP_PARAMS>();
                        while (_dtrDataReader.Read())
                        {
                            // Populate Business Entities

                            int _REP_PARAMS_ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            // ID, COLUMN_TYPE, PARAM_ORDER, P1_MANDATORY, P2_MANDATORY and
                            // CRG_COM_ID go through Convert.ToInt32, which throws on DBNull, so a
                            // NULL in any of them fails the whole call. COLUMN_NAME, LABEL1 and
                            // CAM_RPT_CODE use ToString, which turns DBNull into an empty string.
                            string _REP_PARAMS_COLUMN_NAME = _dtrDataReader["COLUMN_NAME"].ToString();
                            int _REP_PARAMS_COLUMN_TYPE = Convert.ToInt32(_dtrDataReader["COLUMN_TYPE"]);
                            int _REP_PARAMS_PARAM_ORDER = Convert.ToInt32(_dtrDataReader["PARAM_ORDER"]);
                            // Optional text columns map DBNull to string.Empty, so the entity
                            // never holds null for them: a stored 'A' stays "A", and a NULL
                            // becomes "".
                            string _REP_PARAMS_PARAM_FROM = (_dtrDataReader["PARAM_FROM"] != System.DBNull.Value) ? _dtrDataReader["PARAM_FROM"].ToString() : string.Empty;
                            string _REP_PARAMS_PARAM_TO = (_dtrDataReader["PARAM_TO"] != System.DBNull.Value) ? _dtrDataReader["PARAM_TO"].ToString() : string.Empty;
                            string _REP_PARAMS_LABEL1 = _dtrDataReader["LABEL1"].ToString();
                            string _REP_PARAMS_LABEL2 = (_dtrDataReader["LABEL2"] != System.DBNull.Value) ? _dtrDataReader["LABEL2"].ToString() : string.Empty;
                            string _REP_PARAMS_P1_QUERY = (_dtrDataReader["P1_QUERY"] != System.DBNull.Value) ? _dtrDataReader["P1_QUERY"].ToString() : string.Empty;
                            string _REP_PARAMS_P2_QUERY = (_dtrDataReader["P2_QUERY"] != System.DBNull.Value) ? _dtrDataReader["P2_QUERY"].ToString() : string.Empty;
                            string _REP_PARAMS_DEFAULT_FROM = (_dtrDataReader["DEFAULT_FROM"] != System.DBNull.Value) ? _dtrDataReader["DEFAULT_FROM"].ToString() : string.Empty;
                            string _REP_PARAMS_DEFAULT_TO = (_dtrDataReader["DEFAULT_TO"] != System.DBNull.Value) ? _dtrDataReader["DEFAULT_TO"].ToString() : string.Empty;
                            int _REP_PARAMS_P1_MANDATORY = Convert.ToInt32(_dtrDataReader["P1_MANDATORY"]);
                            int _REP_PARAMS_P2_MANDATORY = Convert.ToInt32(_dtrDataReader["P2_MANDATORY"]);
                            // CAM_RPM_ID is the only nullable number. A NULL becomes a null int?
                            // instead of zero, so a row with no value there can be told apart from
                            // one holding 0. LoadChildParams looks rows up by this same column.
                            int? _REP_PARAMS_CAM_RPM_ID = (_dtrDataReader["CAM_RPM_ID"] != System.DBNull.Value) ? Convert.ToInt32(_dtrDataReader["CAM_RPM_ID"]) : (int?)null;
                            string _REP_PARAMS_CAM_RPT_CODE = _dtrDataReader["CAM_RPT_CODE"].ToString();
                            int _REP_PARAMS_CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);

                            // The REP_PARAMS constructor takes its arguments by position, so this
                            // argument order must match its parameter list. Swapping two
                            // neighbouring ints or strings still compiles but stores values in the
                            // wrong properties.
                            lstREP_PARAMS.Add(new REP_PARAMS(_REP_PARAMS_ID, _REP_PARAMS_COLUMN_NAME, _REP_PARAMS_COLUMN_TYPE, _REP_PARAMS_PARAM_ORDER,
                                _REP_PARAMS_PARAM_FROM, _REP_PARAMS_PARAM_TO, _REP_PARAMS_LABEL1, _REP_PARAMS_LABEL2, _REP_PARAMS_P1_QUERY, _REP_PARAMS_P2_QUERY,
                                _REP_PARAMS_DEFAULT_FROM, _REP_PARAMS_DEFAULT_TO, _REP_PARAMS_P1_MANDATORY, _REP_PARAMS_P2_MANDATORY, _REP_PARAMS_CAM_RPM_ID,
                                _REP_PARAMS_CAM_RPT_CODE, _REP_PARAMS_CRG_COM_ID));
                        }
                        // The reader and connection are closed here before the return. The finally
                        // block still runs after this return and repeats the cleanup on the same
                        // objects.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                        return lstREP_PARAMS;
                    }
                }
                
            }
            catch (Exception ex)
            {
                // On failure, an open connection and the command are disposed and any reader held
                // in the field is closed. The new exception keeps only the original message and
                // inner exception; unlike LoadByRepCode and the write methods, nothing is sent to
                // LogLibrary.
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
                throw new Exception(ex.Message, ex.InnerException);
            }
            finally
            {
                // Runs after both the normal return and the rethrow, so cleanup happens whichever
                // way the method ends.
                _conConnection.Close();
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Dispose();
                }
                _conConnection.Dispose();
                _cmdCommand.Dispose();
                // GC.Collect forces a full garbage collection on every call, whether it succeeded
                // or failed.
                GC.Collect();
            }
        }
        #endregion

        #region LoadChildParams
        /// <summary>
        /// Gets the child entries of a CAM_REP_PARAMS parameter by using a stored procedure.
        /// </summary>
        /// <returns>OracleDataReader</returns>
        public OracleDataReader LoadChildParams(int ParentParamID, string CAM_RPT_CODE, int COM_ID)
        {
            // Opens a reader over the rows whose CAM_RPM_ID equals ParentParamID, for one report
            // code and company, and returns that reader while it is still open. The caller owns
            // the reader and must close it.
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_REP_PARAMS_BY_CAM_RPM_ID";

                _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", OracleDbType.Varchar2);
                _CAM_RPM_ID.Direction = ParameterDirection.Input;
                _CAM_RPM_ID.Value = ParentParamID;

                _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                // The report code is passed as given; unlike the two load-by-code methods, a null
                // or empty code is not turned into DBNull here.
                _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // ExecuteReader is called without CommandBehavior.CloseConnection, so closing the
                // returned reader leaves its connection open. That connection is then reachable
                // only through _conConnection, until the next call on this instance replaces it.
                _dtrDataReader = _cmdCommand.ExecuteReader();

                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Cleanup runs only when the connection is open. The rethrown exception carries
                // the original message and inner exception, and is not logged here.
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
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
        #endregion

        #region Delete
        /// <summary>
        /// Deletes one parameter row by id, report code and company. The message in P_ERR_MSG is
        /// returned as a string instead of being thrown, so the caller decides what a non-empty
        /// message means.
        /// </summary>
        public string Delete(int ID, string CAM_RPT_CODE, int COM_ID)
        {
            // The connection and command are created before the try so that the catch block can
            // still reach them; the using blocks below then dispose them on exit.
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REP_PARAMS_DELETE";

                        // This procedure takes only inputs plus one message output and returns no
                        // cursor, so ExecuteNonQuery is enough to run it.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        // A fixed-length Char output sized at 200 characters, so long messages are
                        // limited to that size.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Char);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 200;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The message is returned as text; a null output comes back as "".
                        string strReturnValue = JalvoTro.DAL.UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERR_MSG"].Value);

                        // The explicit Close comes before the return, and the enclosing using
                        // blocks still dispose the connection and command as the method leaves.
                        _conConnection.Close();
                        return strReturnValue;
                    }
                }
            }
            catch (Exception ex)
            {
                // Messages the procedure reports come back as the return value. Exceptions raised
                // while binding, connecting or executing land here; they are logged through
                // LogLibrary and rethrown with the logged text as the message.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        #endregion

        #region Insert
        /// <summary>
        /// Inserts a new entry of CAM_REP_PARAMS by using a stored procedure.
        /// </summary>
        /// <returns>The ID of the new entry</returns>
        public int Insert(int ID, string COLUMN_NAME, int COLUMN_TYPE, int PARAM_ORDER, string PARAM_FROM,
            string PARAM_TO, string LABEL1, string LABEL2, string P1_QUERY, string P2_QUERY, string DEFAULT_FROM,
            string DEFAULT_TO, int P1_MANDATORY, int P2_MANDATORY, int? CAM_RPM_ID, string CAM_RPT_CODE, int COM_ID)
        {
            // Inserts a parameter row and returns the id that the procedure writes into P_ID. A
            // message reported by the procedure becomes an exception, so a normal return means the
            // message output read as the text 'null'.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        string strReturnValue = "";

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REP_PARAMS_INSERT";

                        // Output text parameters need a Size so the provider can reserve a buffer
                        // for them: 200 characters for the error code and 4000 for the message.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = null;

                        // P_ID is an output. The ID argument is set as its starting value, but the
                        // id returned is the one the procedure writes back.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;

                        _COLUMN_NAME = _cmdCommand.Parameters.Add("P_COLUMN_NAME", OracleDbType.Varchar2);
                        _COLUMN_NAME.Direction = ParameterDirection.Input;
                        _COLUMN_NAME.Value = COLUMN_NAME;

                        _COLUMN_TYPE = _cmdCommand.Parameters.Add("P_COLUMN_TYPE", OracleDbType.Int32);
                        _COLUMN_TYPE.Direction = ParameterDirection.Input;
                        _COLUMN_TYPE.Value = COLUMN_TYPE;

                        _PARAM_ORDER = _cmdCommand.Parameters.Add("P_PARAM_ORDER", OracleDbType.Int32);
                        _PARAM_ORDER.Direction = ParameterDirection.Input;
                        _PARAM_ORDER.Value = PARAM_ORDER;

                        _PARAM_FROM = _cmdCommand.Parameters.Add("P_PARAM_FROM", OracleDbType.Varchar2);
                        _PARAM_FROM.Direction = ParameterDirection.Input;
                        // Optional text inputs turn a C# null into DBNull; an empty string is
                        // passed through unchanged.
                        _PARAM_FROM.Value = (PARAM_FROM == null) ? DBNull.Value : (object)PARAM_FROM;

                        _PARAM_TO = _cmdCommand.Parameters.Add("P_PARAM_TO", OracleDbType.Varchar2);
                        _PARAM_TO.Direction = ParameterDirection.Input;
                        _PARAM_TO.Value = (PARAM_TO == null) ? DBNull.Value : (object)PARAM_TO;

                        _LABEL1 = _cmdCommand.Parameters.Add("P_LABEL1", OracleDbType.Varchar2);
                        _LABEL1.Direction = ParameterDirection.Input;
                        // LABEL1, like COLUMN_NAME and CAM_RPT_CODE, is bound without a null
                        // check, while the optional columns around it map null to DBNull.
                        _LABEL1.Value = LABEL1;

                        _LABEL2 = _cmdCommand.Parameters.Add("P_LABEL2", OracleDbType.Varchar2);
                        _LABEL2.Direction = ParameterDirection.Input;
                        _LABEL2.Value = (LABEL2 == null) ? DBNull.Value : (object)LABEL2;

                        _P1_QUERY = _cmdCommand.Parameters.Add("P_P1_QUERY", OracleDbType.Varchar2);
                        _P1_QUERY.Direction = ParameterDirection.Input;
                        _P1_QUERY.Value = (P1_QUERY == null) ? DBNull.Value : (object)P1_QUERY;

                        _P2_QUERY = _cmdCommand.Parameters.Add("P_P2_QUERY", OracleDbType.Varchar2);
                        _P2_QUERY.Direction = ParameterDirection.Input;
                        _P2_QUERY.Value = (P2_QUERY == null) ? DBNull.Value : (object)P2_QUERY;

                        _DEFAULT_FROM = _cmdCommand.Parameters.Add("P_DEFAULT_FROM", OracleDbType.Varchar2);
                        _DEFAULT_FROM.Direction = ParameterDirection.Input;
                        _DEFAULT_FROM.Value = (DEFAULT_FROM == null) ? DBNull.Value : (object)DEFAULT_FROM;

                        _DEFAULT_TO = _cmdCommand.Parameters.Add("P_DEFAULT_TO", OracleDbType.Varchar2);
                        _DEFAULT_TO.Direction = ParameterDirection.Input;
                        _DEFAULT_TO.Value = (DEFAULT_TO == null) ? DBNull.Value : (object)DEFAULT_TO;

                        _P1_MANDATORY = _cmdCommand.Parameters.Add("P_P1_MANDATORY", OracleDbType.Int32);
                        _P1_MANDATORY.Direction = ParameterDirection.Input;
                        _P1_MANDATORY.Value = P1_MANDATORY;

                        _P2_MANDATORY = _cmdCommand.Parameters.Add("P_P2_MANDATORY", OracleDbType.Int32);
                        _P2_MANDATORY.Direction = ParameterDirection.Input;
                        _P2_MANDATORY.Value = P2_MANDATORY;

                        _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", OracleDbType.Int32);
                        _CAM_RPM_ID.Direction = ParameterDirection.Input;
                        // A null CAM_RPM_ID is sent as DBNull, so the row is stored with NULL
                        // rather than 0. For example, a CAM_RPM_ID of 12 is sent as 12.
                        _CAM_RPM_ID.Value = CAM_RPM_ID.HasValue ? CAM_RPM_ID.Value : (object)DBNull.Value;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The message output is turned into text. Only the exact text 'null'
                        // counts as success; any other value, including an empty string, is thrown
                        // as an exception carrying that text, and the catch below then rewraps it.
                        strReturnValue = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (strReturnValue != null && strReturnValue != "null")
                        {
                            throw new Exception(strReturnValue.ToString());
                        }
                        // The new id is read by turning the output into text and then into an int,
                        // so an output of 57 gives 57. A non-numeric output makes Convert.ToInt32
                        // throw a FormatException, which the catch rewraps.
                        int intReturnValue = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        _conConnection.Close();

                        return intReturnValue;
                    }
                }
            }
            catch (Exception ex)
            {
                // Both errors reported by the procedure and provider failures end up here. The
                // rethrown exception carries only the text returned by LogLibrary.WriteErrorLog
                // and has no inner exception.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }
        #endregion

        #region Load
        /// <summary>
        /// Gets one entry of CAM_REP_PARAMS by using a stored procedure.
        /// </summary>
        public void Load(ref int ID, ref string COLUMN_NAME, ref int COLUMN_TYPE, ref int PARAM_ORDER, ref string PARAM_FROM,
            ref string PARAM_TO, ref string LABEL1, ref string LABEL2, ref string P1_QUERY, ref string P2_QUERY, ref string DEFAULT_FROM,
            ref string DEFAULT_TO, ref int P1_MANDATORY, ref int P2_MANDATORY, ref int? CAM_RPM_ID, ref string CAM_RPT_CODE, ref int COM_ID)
        {
            // Fills the ref arguments from the first row of the single-row load procedure, using
            // ID, CAM_RPT_CODE and COM_ID as the key. If the cursor has no rows, every ref
            // argument keeps the value the caller passed in. COM_ID is only read, never assigned.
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REP_PARAMS_LOAD";

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // CommandBehavior.CloseConnection ties the connection to the reader, so
                        // closing the reader below also closes the connection.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        // HasRows guards the single Read call: only the first row is mapped, and
                        // any further rows are ignored.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();

                            // ID is overwritten with the value stored in the row, even though it
                            // was also used as the lookup key.
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            COLUMN_NAME = Convert.ToString(_dtrDataReader["COLUMN_NAME"]);
                            COLUMN_TYPE = Convert.ToInt32(_dtrDataReader["COLUMN_TYPE"]);
                            PARAM_ORDER = Convert.ToInt32(_dtrDataReader["PARAM_ORDER"]);
                            // Optional text columns are cast straight to string, which needs the
                            // column to come back as text; a NULL becomes "".
                            PARAM_FROM = (_dtrDataReader["PARAM_FROM"] != System.DBNull.Value) ? (string)_dtrDataReader["PARAM_FROM"] : "";
                            PARAM_TO = (_dtrDataReader["PARAM_TO"] != System.DBNull.Value) ? (string)_dtrDataReader["PARAM_TO"] : "";
                            // Required text columns use Convert.ToString, which gives an empty
                            // string for DBNull instead of throwing.
                            LABEL1 = Convert.ToString(_dtrDataReader["LABEL1"]);
                            LABEL2 = (_dtrDataReader["LABEL2"] != System.DBNull.Value) ? (string)_dtrDataReader["LABEL2"] : "";
                            P1_QUERY = (_dtrDataReader["P1_QUERY"] != System.DBNull.Value) ? (string)_dtrDataReader["P1_QUERY"] : "";
                            P2_QUERY = (_dtrDataReader["P2_QUERY"] != System.DBNull.Value) ? (string)_dtrDataReader["P2_QUERY"] : "";
                            DEFAULT_FROM = (_dtrDataReader["DEFAULT_FROM"] != System.DBNull.Value) ? (string)_dtrDataReader["DEFAULT_FROM"] : "";
                            DEFAULT_TO = (_dtrDataReader["DEFAULT_TO"] != System.DBNull.Value) ? (string)_dtrDataReader["DEFAULT_TO"] : "";
                            P1_MANDATORY = Convert.ToInt32(_dtrDataReader["P1_MANDATORY"]);
                            P2_MANDATORY = Convert.ToInt32(_dtrDataReader["P2_MANDATORY"]);
                            // A NULL parent id sets CAM_RPM_ID to null, overwriting whatever value
                            // the caller passed in.
                            if (_dtrDataReader["CAM_RPM_ID"] != System.DBNull.Value)
                            {
                                CAM_RPM_ID = Convert.ToInt32(_dtrDataReader["CAM_RPM_ID"]);
                            }
                            else
                            {
                                CAM_RPM_ID = null;
                            }
                            CAM_RPT_CODE = Convert.ToString(_dtrDataReader["CAM_RPT_CODE"]);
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
                // Failures are logged through LogLibrary and rethrown with the logged text and the
                // original inner exception; the ref arguments may already be partly overwritten by
                // then.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        #endregion

        #region LoadAll
        /// <summary>
        /// Gets all entries of CAM_REP_PARAMS by using a stored procedure.
        /// </summary>
        /// <returns>OracleDataReader</returns>
        public OracleDataReader LoadAll(int COM_ID)
        {
            // Returns an open reader over every parameter row of one company. Because the reader
            // is opened with CloseConnection, closing it also closes the connection, and until the
            // caller closes it the connection stays open.
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REP_PARAMS_LOAD_All";

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Cleanup here runs only when the connection is open. The rethrown exception keeps
                // the original message and inner exception and is not logged.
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
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Updates an entry of CAM_REP_PARAMS by using a stored procedure.
        /// </summary>
        public void Update(int ID, string COLUMN_NAME, int COLUMN_TYPE, int PARAM_ORDER, string PARAM_FROM,
            string PARAM_TO, string LABEL1, string LABEL2, string P1_QUERY, string P2_QUERY, string DEFAULT_FROM,
            string DEFAULT_TO, int P1_MANDATORY, int P2_MANDATORY, int? CAM_RPM_ID, string CAM_RPT_CODE, int COM_ID)
        {
            // Updates the row chosen by ID, report code and company with every column value passed
            // in. It returns nothing and signals an error reported by the procedure by throwing.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        string strReturnValue = "";

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REP_PARAMS_UPDATE";

                        // Both output buffers are 4000 characters here, while Insert reserves only
                        // 200 for the error code.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        // Unlike in Insert, P_ID is an input here and selects the row to update.
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _COLUMN_NAME = _cmdCommand.Parameters.Add("P_COLUMN_NAME", OracleDbType.Varchar2);
                        _COLUMN_NAME.Direction = ParameterDirection.Input;
                        _COLUMN_NAME.Value = COLUMN_NAME;

                        _COLUMN_TYPE = _cmdCommand.Parameters.Add("P_COLUMN_TYPE", OracleDbType.Int32);
                        _COLUMN_TYPE.Direction = ParameterDirection.Input;
                        _COLUMN_TYPE.Value = COLUMN_TYPE;

                        _PARAM_ORDER = _cmdCommand.Parameters.Add("P_PARAM_ORDER", OracleDbType.Int32);
                        _PARAM_ORDER.Direction = ParameterDirection.Input;
                        _PARAM_ORDER.Value = PARAM_ORDER;

                        _PARAM_FROM = _cmdCommand.Parameters.Add("P_PARAM_FROM", OracleDbType.Varchar2);
                        _PARAM_FROM.Direction = ParameterDirection.Input;
                        // As in Insert, a null optional text is sent as DBNull and an empty string
                        // is passed through unchanged.
                        _PARAM_FROM.Value = (PARAM_FROM == null) ? DBNull.Value : (object)PARAM_FROM;

                        _PARAM_TO = _cmdCommand.Parameters.Add("P_PARAM_TO", OracleDbType.Varchar2);
                        _PARAM_TO.Direction = ParameterDirection.Input;
                        _PARAM_TO.Value = (PARAM_TO == null) ? DBNull.Value : (object)PARAM_TO;

                        _LABEL1 = _cmdCommand.Parameters.Add("P_LABEL1", OracleDbType.Varchar2);
                        _LABEL1.Direction = ParameterDirection.Input;
                        _LABEL1.Value = LABEL1;

                        _LABEL2 = _cmdCommand.Parameters.Add("P_LABEL2", OracleDbType.Varchar2);
                        _LABEL2.Direction = ParameterDirection.Input;
                        _LABEL2.Value = (LABEL2 == null) ? DBNull.Value : (object)LABEL2;

                        _P1_QUERY = _cmdCommand.Parameters.Add("P_P1_QUERY", OracleDbType.Varchar2);
                        _P1_QUERY.Direction = ParameterDirection.Input;
                        _P1_QUERY.Value = (P1_QUERY == null) ? DBNull.Value : (object)P1_QUERY;

                        _P2_QUERY = _cmdCommand.Parameters.Add("P_P2_QUERY", OracleDbType.Varchar2);
                        _P2_QUERY.Direction = ParameterDirection.Input;
                        _P2_QUERY.Value = (P2_QUERY == null) ? DBNull.Value : (object)P2_QUERY;

                        _DEFAULT_FROM = _cmdCommand.Parameters.Add("P_DEFAULT_FROM", OracleDbType.Varchar2);
                        _DEFAULT_FROM.Direction = ParameterDirection.Input;
                        _DEFAULT_FROM.Value = (DEFAULT_FROM == null) ? DBNull.Value : (object)DEFAULT_FROM;

                        _DEFAULT_TO = _cmdCommand.Parameters.Add("P_DEFAULT_TO", OracleDbType.Varchar2);
                        _DEFAULT_TO.Direction = ParameterDirection.Input;
                        _DEFAULT_TO.Value = (DEFAULT_TO == null) ? DBNull.Value : (object)DEFAULT_TO;

                        _P1_MANDATORY = _cmdCommand.Parameters.Add("P_P1_MANDATORY", OracleDbType.Int32);
                        _P1_MANDATORY.Direction = ParameterDirection.Input;
                        _P1_MANDATORY.Value = P1_MANDATORY;

                        _P2_MANDATORY = _cmdCommand.Parameters.Add("P_P2_MANDATORY", OracleDbType.Int32);
                        _P2_MANDATORY.Direction = ParameterDirection.Input;
                        _P2_MANDATORY.Value = P2_MANDATORY;

                        _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", OracleDbType.Int32);
                        _CAM_RPM_ID.Direction = ParameterDirection.Input;
                        // A null CAM_RPM_ID is sent as DBNull, so the procedure receives NULL for
                        // the parent id instead of 0.
                        _CAM_RPM_ID.Value = CAM_RPM_ID.HasValue ? CAM_RPM_ID.Value : (object)DBNull.Value;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        _cmdCommand.ExecuteNonQuery();
                        // The same success rule as Insert applies: only the text 'null' passes.
                        // Any other message, even an empty one, raises an exception after the
                        // procedure has already run.
                        strReturnValue = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (strReturnValue != null && strReturnValue != "null")
                        {
                            throw new Exception(strReturnValue.ToString());
                        }
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // The rethrown exception carries only the text returned by
                // LogLibrary.WriteErrorLog and has no inner exception, just as in Insert.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }
        #endregion
    }
}
