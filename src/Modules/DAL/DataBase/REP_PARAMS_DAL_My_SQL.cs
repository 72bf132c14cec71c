/*
 * Reads and writes report-parameter rows in MySQL through stored procedures. It can load them by
 * report code, as a DataSet or as a list of REP_PARAMS. It can load child parameters, or all of a
 * company's parameters, as open readers; load one row into ref arguments; and insert, update and
 * delete rows. Every method builds a fresh connection and command, stores them in instance fields,
 * binds its inputs (the company ID among them) and passes the connection to
 * UtilitiesDAL.ProcessConnection before executing. Insert and Update turn a returned error message
 * into an exception, while Delete hands the message back. Readers returned by LoadChildParams and
 * LoadAll keep their connection in use until the caller closes them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySql.Data;
using MySql.Data.MySqlClient;
using Modules.BLL;
using JalvoTro.DAL;
using OBRITIX.Framework;
using OBRITIX.Framework.Common;
using JalvoTro;

namespace Modules.DAL.DataBase
{
    /// <summary>
    /// Data-access class for the CAM_REP_PARAMS procedures; connection, command, reader and
    /// parameters live in fields, so each call overwrites what the previous call left there and one
    /// instance holds only the objects of its most recent call.
    /// </summary>
    class REP_PARAMS_DAL_My_SQL
    {
        /// <summary>
        /// Copied when the instance is created, so a later change to
        /// UtilitiesDAL.MySQLConnectionString is not seen by an instance that already exists.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.MySQLConnectionString;
        private MySqlConnection _conConnection;
        private MySqlCommand _cmdCommand;
        /// <summary>
        /// Set by the reader-based methods; LoadChildParams and LoadAll hand this same reader to
        /// the caller, and a later call on the instance replaces the field while the caller's
        /// reader may still be open.
        /// </summary>
        private MySqlDataReader _dtrDataReader;
        private MySqlDataAdapter _dataAdapter;
        /// <summary>
        /// Each parameter field is reassigned by whichever method adds the matching parameter, so
        /// after a call it points into that call's command; every method creates its parameters
        /// anew rather than reusing these.
        /// </summary>
        private MySqlParameter _ERR_MSG;
        private MySqlParameter _ERR_CODE;
        private MySqlParameter _ID;
        private MySqlParameter _COLUMN_NAME;
        private MySqlParameter _COLUMN_TYPE;
        private MySqlParameter _PARAM_ORDER;
        private MySqlParameter _PARAM_FROM;
        private MySqlParameter _PARAM_TO;
        private MySqlParameter _LABEL1;
        private MySqlParameter _LABEL2;
        private MySqlParameter _P1_QUERY;
        private MySqlParameter _P2_QUERY;
        private MySqlParameter _DEFAULT_FROM;
        private MySqlParameter _DEFAULT_TO;
        private MySqlParameter _P1_MANDATORY;
        private MySqlParameter _P2_MANDATORY;
        private MySqlParameter _CAM_RPM_ID;
        private MySqlParameter _CAM_RPT_CODE;
        
        
        
        
        /// <summary>
        /// Company ID parameter; every method in this class sends it as P_CRG_COM_ID.
        /// </summary>
        private MySqlParameter _CRG_COM_ID;

        /// <summary>
        /// Return all the REP_PARAMS of a report as a dataset
        /// </summary>
        /// <returns>Dataset with all the report parameters</returns>
        public DataSet LoadByRepCode(string strRepCode, int COM_ID)
        {
            // Fills a DataSet with one table named CAM_REP_PARAMS from the same procedure that
            // LoadAllByReportCode reads row by row; the adapter copies all rows into memory, so
            // the result stays usable after the connection is closed.
            try
            {
                DataSet dstReturn = new DataSet();

                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();


                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_REP_PARAMS_LOAD_By_RepCode";

                _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar).Direction = ParameterDirection.Input;
                // A null or empty report code is sent as DBNull, so "" and null reach the
                // procedure in the same form.
                _cmdCommand.Parameters["P_CAM_RPT_CODE"].Value = (string.IsNullOrEmpty(strRepCode ) ? (object)DBNull.Value : strRepCode ) ;


                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                // The connection is handed to UtilitiesDAL.ProcessConnection before Fill; the
                // command only runs after that call.
                UtilitiesDAL.ProcessConnection(_conConnection);

                _dataAdapter.SelectCommand = _cmdCommand;
                _dataAdapter.Fill(dstReturn, "CAM_REP_PARAMS");

                // Closed explicitly after Fill; the connection and command are not disposed here
                // and stay referenced by the fields until the next call replaces them.
                _conConnection.Close();

                return dstReturn;
            }
            catch (Exception e)
            {
                // The rethrown exception's message is the string returned by
                // LogLibrary.WriteErrorLog, and its inner exception is the caught exception's own
                // inner exception rather than the caught exception itself.
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

      
        /// <summary>
        /// Loads all the REP_PARAMS
        /// </summary>
        /// <returns></returns>
        public List<REP_PARAMS> LoadAllByReportCode(string strRepCode, int COM_ID)
        {
            // Reads the same rows as LoadByRepCode but maps each one to a REP_PARAMS, passing the
            // 17 values in the constructor's order; the list is complete before the connection is
            // released, so nothing stays open after return.
            try
            {
                
                // The using blocks dispose the connection and command on exit, and the finally
                // block closes and disposes them again; the explicit calls at the end of the body
                // run before return, so the reader is closed before either is disposed.
                using (_conConnection = new MySqlConnection())
                {
                    _conConnection.ConnectionString = _ConnectionString;

                    using (_cmdCommand = new MySqlCommand())
                    {
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_REP_PARAMS_LOAD_By_RepCode";

                        _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar).Direction = ParameterDirection.Input;
                        // Same rule as LoadByRepCode: a null or empty code goes to the procedure
                        // as DBNull.
                        _cmdCommand.Parameters["P_CAM_RPT_CODE"].Value = (string.IsNullOrEmpty(strRepCode)  ? (object)DBNull.Value : strRepCode ) ;


                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value =COM_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // Opened without CommandBehavior.CloseConnection, so closing the reader
                        // leaves the connection open; the calls after the loop close it
                        // separately.
                        _dtrDataReader = _cmdCommand.ExecuteReader();

                        List<REP_PARAMS> lstREP_PARAMS = new List<REP_PARAMS>();

                        //loop through values 
                        while (_dtrDataReader.Read())
                        {
                            //load the values
                            Int32 ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            // ID, COLUMN_TYPE, PARAM_ORDER, P1_MANDATORY, P2_MANDATORY and
                            // CRG_COM_ID go through Convert.ToInt32, which throws on DBNull, so
                            // these columns must be non-null in every row; COLUMN_NAME, LABEL1 and
                            // CAM_RPT_CODE use ToString, which turns DBNull into an empty string.
                            String COLUMN_NAME = _dtrDataReader["COLUMN_NAME"].ToString();
                            Int32 COLUMN_TYPE = Convert.ToInt32(_dtrDataReader["COLUMN_TYPE"]);
                            Int32 PARAM_ORDER = Convert.ToInt32(_dtrDataReader["PARAM_ORDER"]);
                            // Nullable text columns become string.Empty rather than null, so a
                            // REP_PARAMS built here has no null in these fields, and a stored NULL
                            // looks the same as a stored empty string.
                            String PARAM_FROM = _dtrDataReader["PARAM_FROM"] != DBNull.Value ? _dtrDataReader["PARAM_FROM"].ToString() : string.Empty;
                            String PARAM_TO = _dtrDataReader["PARAM_TO"] != DBNull.Value ? _dtrDataReader["PARAM_TO"].ToString() : string.Empty;
                            String LABEL1 = _dtrDataReader["LABEL1"].ToString();
                            String LABEL2 = _dtrDataReader["LABEL2"] != DBNull.Value ? _dtrDataReader["LABEL2"].ToString() : string.Empty;
                            String P1_QUERY = _dtrDataReader["P1_QUERY"] != DBNull.Value ? _dtrDataReader["P1_QUERY"].ToString() : string.Empty;
                            String P2_QUERY = _dtrDataReader["P2_QUERY"] != DBNull.Value ? _dtrDataReader["P2_QUERY"].ToString() : string.Empty;
                            String DEFAULT_FROM = _dtrDataReader["DEFAULT_FROM"] != DBNull.Value ? _dtrDataReader["DEFAULT_FROM"].ToString() : string.Empty;
                            String DEFAULT_TO = _dtrDataReader["DEFAULT_TO"] != DBNull.Value ? _dtrDataReader["DEFAULT_TO"].ToString() : string.Empty;
                            Int32 P1_MANDATORY = Convert.ToInt32(_dtrDataReader["P1_MANDATORY"]);
                            Int32 P2_MANDATORY = Convert.ToInt32(_dtrDataReader["P2_MANDATORY"]);
                            // Only CAM_RPM_ID keeps NULL as null: a row with CAM_RPM_ID 7 yields
                            // 7, a row with NULL yields a null Int32? rather than 0.
                            Int32? CAM_RPM_ID = _dtrDataReader["CAM_RPM_ID"] != DBNull.Value ? (Int32?)Convert.ToInt32(_dtrDataReader["CAM_RPM_ID"]) : null;
                            String CAM_RPT_CODE = _dtrDataReader["CAM_RPT_CODE"].ToString();
                            // The company ID is taken from the row, not copied from the COM_ID
                            // argument.
                            var CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);

                            //create report parameter object 
                            lstREP_PARAMS.Add(new REP_PARAMS(ID, COLUMN_NAME, COLUMN_TYPE, PARAM_ORDER, PARAM_FROM, PARAM_TO, LABEL1, LABEL2, P1_QUERY, P2_QUERY, DEFAULT_FROM, DEFAULT_TO, P1_MANDATORY, P2_MANDATORY, CAM_RPM_ID, CAM_RPT_CODE, CRG_COM_ID));
                        }

                        // The reader is closed before the connection; the returned list holds only
                        // values already copied out of the rows.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                        return lstREP_PARAMS;
                    }
                }
                 
                 
            }
            catch (Exception EX)
            {
                 
                // The connection is closed and disposed here only when it is still open; the
                // reader field is closed next if it is set, and then a new exception carrying the
                // original message and inner exception is thrown.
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
                // Unlike most methods here, this path does not go through LogLibrary; only the
                // message text and the inner exception are passed on.
                throw new Exception(EX.Message, EX.InnerException);
            }
            finally
            {

                // Runs after both the return and the throw; it closes and disposes again and
                // forces a garbage collection on every call.
                _conConnection.Close();
                if (_dtrDataReader != null)
                    _dtrDataReader.Dispose();
                _conConnection.Dispose();

                _cmdCommand.Dispose();
                GC.Collect();
            }
        }

        /// <summary>
        /// Passes ParentParamID as P_CAM_RPM_ID together with the report code and company, and
        /// returns the open reader; because of CommandBehavior.CloseConnection, closing that reader
        /// also closes the connection, and until then the connection stays in use.
        /// </summary>
        public MySqlDataReader LoadChildParams(int ParentParamID, string CAM_RPT_CODE, int COM_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_REP_PARAMS_BY_CAM_RPM_ID";

                _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", MySqlDbType.VarChar);
                _CAM_RPM_ID.Direction = ParameterDirection.Input;
                _CAM_RPM_ID.Value = ParentParamID;

                _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar);
                _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                // Unlike LoadByRepCode, the report code is bound as given, with no mapping of
                // empty text to DBNull.
                _CAM_RPT_CODE.Value = CAM_RPT_CODE;



                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                UtilitiesDAL.ProcessConnection(_conConnection);
                // No using block here: the connection and command must stay alive for the returned
                // reader, and releasing the connection is left to the caller's Close on it.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Same cleanup as in LoadAllByReportCode; the error is rethrown without being
                // logged through LogLibrary.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    

                    _conConnection.Dispose();

                    _cmdCommand.Dispose();
                }
                if (_dtrDataReader != null)
                {
                    _dtrDataReader .Close();
                    _dtrDataReader.Dispose();

                }
                throw new Exception(ex.Message, ex.InnerException);
            }
        }



        /// <summary>
        /// Deletes a REP_PARAMS
        /// </summary>
        /// <param name="ID">ID: (PK) (not null) [in] </param>
        /// <returns>Success or error message</returns>
        public String Delete(Int32 ID, String CAM_RPT_CODE, Int32 COM_ID)
        {
            // Runs the delete procedure and returns the text of its P_ERR_MSG output instead of
            // throwing on it, so the caller decides what a non-empty message means; a DBNull
            // output turns into an empty string through ToString. The output here is named
            // P_ERR_MSG, while Insert and Update use P_ERROR_MSG.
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REP_PARAMS_DELETE";

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        // Size sets the maximum length of the returned message to 200 characters.
                        _ERR_MSG.Size = 200;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // Read only after ExecuteNonQuery, since output parameters are filled once
                        // the call has run.
                        var p = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        _conConnection.Close();

                        return p;
                    }
                }
            }
            catch (Exception ex)
            {
                // The using blocks have already disposed both objects when control reaches here;
                // Close and Dispose are repeated before the logged message becomes the new
                // exception's text.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Insert a new REP_PARAMS
        /// </summary>
        /// <param name="ID">ID: PK [out]</param>
        /// <param name="COLUMN_NAME">Column name (not null)</param>
        /// <returns>ID</returns>
        public Int32 Insert(Int32 ID, String COLUMN_NAME, Int32 COLUMN_TYPE, Int32 PARAM_ORDER, String PARAM_FROM, String PARAM_TO, String LABEL1, String LABEL2, String P1_QUERY, String P2_QUERY, String DEFAULT_FROM, String DEFAULT_TO, Int32 P1_MANDATORY, Int32 P2_MANDATORY, Int32? CAM_RPM_ID, String CAM_RPT_CODE, Int32 COM_ID)
        {
            // Inserts one row and returns its new ID from the P_ID output; the ID argument only
            // serves as the initial value of that output. Nullable text arguments become DBNull
            // when null, while COLUMN_NAME, LABEL1 and CAM_RPT_CODE are bound as given.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        String strMessageReturn = "";

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REP_PARAMS_INSERT";

                        // Two outputs, P_ERROR_CODE and P_ERROR_MSG, each up to 200 characters;
                        // only the message decides success below.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;

                        _COLUMN_NAME = _cmdCommand.Parameters.Add("P_COLUMN_NAME", MySqlDbType.VarChar);
                        _COLUMN_NAME.Direction = ParameterDirection.Input;
                        _COLUMN_NAME.Value = COLUMN_NAME;

                        _COLUMN_TYPE = _cmdCommand.Parameters.Add("P_COLUMN_TYPE", MySqlDbType.Int32);
                        _COLUMN_TYPE.Direction = ParameterDirection.Input;
                        _COLUMN_TYPE.Value = COLUMN_TYPE;

                        _PARAM_ORDER = _cmdCommand.Parameters.Add("P_PARAM_ORDER", MySqlDbType.Int32);
                        _PARAM_ORDER.Direction = ParameterDirection.Input;
                        _PARAM_ORDER.Value = PARAM_ORDER;

                        _PARAM_FROM = _cmdCommand.Parameters.Add("P_PARAM_FROM", MySqlDbType.VarChar);
                        _PARAM_FROM.Direction = ParameterDirection.Input;
                        // A null string goes in as DBNull, while an empty string is sent as an
                        // empty string, so a caller that wants NULL stored must pass null rather
                        // than "".
                        _PARAM_FROM.Value = (PARAM_FROM ?? (object)DBNull.Value);

                        _PARAM_TO = _cmdCommand.Parameters.Add("P_PARAM_TO", MySqlDbType.VarChar);
                        _PARAM_TO.Direction = ParameterDirection.Input;
                        _PARAM_TO.Value = (PARAM_TO ?? (object)DBNull.Value);

                        _LABEL1 = _cmdCommand.Parameters.Add("P_LABEL1", MySqlDbType.VarChar);
                        _LABEL1.Direction = ParameterDirection.Input;
                        _LABEL1.Value = LABEL1;

                        _LABEL2 = _cmdCommand.Parameters.Add("P_LABEL2", MySqlDbType.VarChar);
                        _LABEL2.Direction = ParameterDirection.Input;
                        _LABEL2.Value = (LABEL2 ?? (object)DBNull.Value);

                        _P1_QUERY = _cmdCommand.Parameters.Add("P_P1_QUERY", MySqlDbType.VarChar);
                        _P1_QUERY.Direction = ParameterDirection.Input;
                        _P1_QUERY.Value = (P1_QUERY ?? (object)DBNull.Value);

                        _P2_QUERY = _cmdCommand.Parameters.Add("P_P2_QUERY", MySqlDbType.VarChar);
                        _P2_QUERY.Direction = ParameterDirection.Input;
                        _P2_QUERY.Value = (P2_QUERY ?? (object)DBNull.Value);

                        _DEFAULT_FROM = _cmdCommand.Parameters.Add("P_DEFAULT_FROM", MySqlDbType.VarChar);
                        _DEFAULT_FROM.Direction = ParameterDirection.Input;
                        _DEFAULT_FROM.Value = (DEFAULT_FROM ?? (object)DBNull.Value);

                        _DEFAULT_TO = _cmdCommand.Parameters.Add("P_DEFAULT_TO", MySqlDbType.VarChar);
                        _DEFAULT_TO.Direction = ParameterDirection.Input;
                        _DEFAULT_TO.Value = (DEFAULT_TO ?? (object)DBNull.Value);

                        _P1_MANDATORY = _cmdCommand.Parameters.Add("P_P1_MANDATORY", MySqlDbType.Int32);
                        _P1_MANDATORY.Direction = ParameterDirection.Input;
                        _P1_MANDATORY.Value = P1_MANDATORY;

                        _P2_MANDATORY = _cmdCommand.Parameters.Add("P_P2_MANDATORY", MySqlDbType.Int32);
                        _P2_MANDATORY.Direction = ParameterDirection.Input;
                        _P2_MANDATORY.Value = P2_MANDATORY;

                        _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", MySqlDbType.Int32);
                        _CAM_RPM_ID.Direction = ParameterDirection.Input;
                        // A null Int32? is sent as DBNull, the counterpart of the readers turning
                        // a NULL CAM_RPM_ID back into null.
                        _CAM_RPM_ID.Value = (CAM_RPM_ID.HasValue ? (object)CAM_RPM_ID.Value : DBNull.Value);

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        strMessageReturn = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        _conConnection.Close();

                        // A message that is empty or reads NULL in any letter case ("null",
                        // "Null") counts as success. Any other text is thrown, caught below,
                        // logged and rethrown. The connection is already closed just before this
                        // check.
                        if (!string.IsNullOrEmpty(strMessageReturn) && strMessageReturn.ToUpper() != "NULL")
                            throw new Exception(strMessageReturn.ToString());

                        // P_ID comes back as an object and is parsed through its string form; an
                        // output of 42 becomes "42" and then 42.
                        return Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());


                    }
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
        /// Reutrn a REP_PARAMS based on the Primary Key pass as a parameter
        /// </summary>
        /// <param name="ID">ID: PK (not null) [in/out]</param>
        /// <param name="COLUMN_NAME">Column name: (not null) [out]</param>
        /// <param name="COLUMN_TYPE">Column type: (not null) [out]</param>
        public void Load(ref Int32 ID, ref String COLUMN_NAME, ref Int32 COLUMN_TYPE, ref Int32 PARAM_ORDER, ref String PARAM_FROM, ref String PARAM_TO, ref String LABEL1, ref String LABEL2, ref String P1_QUERY, ref String P2_QUERY, ref String DEFAULT_FROM, ref String DEFAULT_TO, ref Int32 P1_MANDATORY, ref Int32 P2_MANDATORY, ref Int32? CAM_RPM_ID, ref String CAM_RPT_CODE, ref Int32 COM_ID)
        {
            // Loads one row by ID, report code and company, and writes its columns back through
            // the ref arguments. If the procedure returns no row, every argument keeps the value
            // it was passed in with. COM_ID is only an input and is never overwritten.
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REP_PARAMS_LOAD_OVER";

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // With CloseConnection, closing the reader also closes the connection; the
                        // explicit Close and Dispose calls below repeat that.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        if (_dtrDataReader.HasRows)
                        {
                            // Only the first row is read; any further rows are left unread.
                            _dtrDataReader.Read();
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            COLUMN_NAME = Convert.ToString(_dtrDataReader["COLUMN_NAME"]);
                            COLUMN_TYPE = Convert.ToInt32(_dtrDataReader["COLUMN_TYPE"]);
                            PARAM_ORDER = Convert.ToInt32(_dtrDataReader["PARAM_ORDER"]);
                            // These columns use a direct string cast, so a non-NULL value must
                            // already be a string in the reader; NULL becomes "".
                            PARAM_FROM = _dtrDataReader["PARAM_FROM"] != DBNull.Value ? (string)_dtrDataReader["PARAM_FROM"] : "";
                            PARAM_TO = _dtrDataReader["PARAM_TO"] != DBNull.Value ? (string)_dtrDataReader["PARAM_TO"] : "";
                            LABEL1 = Convert.ToString(_dtrDataReader["LABEL1"]);
                            LABEL2 = _dtrDataReader["LABEL2"] != DBNull.Value ? (string)_dtrDataReader["LABEL2"] : "";
                            P1_QUERY = _dtrDataReader["P1_QUERY"] != DBNull.Value ? (string)_dtrDataReader["P1_QUERY"] : "";
                            P2_QUERY = _dtrDataReader["P2_QUERY"] != DBNull.Value ? (string)_dtrDataReader["P2_QUERY"] : "";
                            DEFAULT_FROM = _dtrDataReader["DEFAULT_FROM"] != DBNull.Value ? (string)_dtrDataReader["DEFAULT_FROM"] : "";
                            DEFAULT_TO = _dtrDataReader["DEFAULT_TO"] != DBNull.Value ? (string)_dtrDataReader["DEFAULT_TO"] : "";
                            P1_MANDATORY = Convert.ToInt32(_dtrDataReader["P1_MANDATORY"]);
                            P2_MANDATORY = Convert.ToInt32(_dtrDataReader["P2_MANDATORY"]);
                            CAM_RPM_ID = _dtrDataReader["CAM_RPM_ID"] != DBNull.Value ? (Int32?)Convert.ToInt32(_dtrDataReader["CAM_RPM_ID"]) : null;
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
                _conConnection.Close();
                _cmdCommand.Dispose();

                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }



        /// <summary>
        /// Return all the REP_PARAMS of a company as a data reader
        /// </summary>
        /// <param name="COM_ID">Company ID</param>
        public MySqlDataReader LoadAll(Int32 COM_ID)
        {
            // Returns an open reader over the rows the LOAD_All procedure yields for the company;
            // the caller owns the reader and releases the connection by closing it, since
            // CommandBehavior.CloseConnection ties the two together.
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REP_PARAMS_LOAD_All";

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Same cleanup as LoadChildParams: the connection is released only if it is open,
                // the reader field only if it is set, and the error is rethrown without logging.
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
        /// Update a persitent REP_PARAMS
        /// </summary>
        /// <param name="ID">ID: PK (not null)</param>
        /// <param name="COLUMN_NAME">Column name: (not null)</param>
        /// <param name="COLUMN_TYPE">Column type: (not null)</param>
        public void Update(Int32 ID, String COLUMN_NAME, Int32 COLUMN_TYPE, Int32 PARAM_ORDER, String PARAM_FROM, String PARAM_TO, String LABEL1, String LABEL2, String P1_QUERY, String P2_QUERY, String DEFAULT_FROM, String DEFAULT_TO, Int32 P1_MANDATORY, Int32 P2_MANDATORY, Int32? CAM_RPM_ID, String CAM_RPT_CODE, Int32 COM_ID)
        {
            // Updates the row identified by ID with all the column values given; unlike Insert,
            // P_ID is an input here. Null arguments are handled as in Insert.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        String strMessageReturn = "";
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REP_PARAMS_UPDATE";


                        // Both outputs are stored in _ERR_MSG in turn, so once P_ERROR_CODE is
                        // added the field refers to it; the message is read back by name from the
                        // collection, so the field's final target does not affect the check.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = null;

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _COLUMN_NAME = _cmdCommand.Parameters.Add("P_COLUMN_NAME", MySqlDbType.VarChar);
                        _COLUMN_NAME.Direction = ParameterDirection.Input;
                        _COLUMN_NAME.Value = COLUMN_NAME;

                        _COLUMN_TYPE = _cmdCommand.Parameters.Add("P_COLUMN_TYPE", MySqlDbType.Int32);
                        _COLUMN_TYPE.Direction = ParameterDirection.Input;
                        _COLUMN_TYPE.Value = COLUMN_TYPE;

                        _PARAM_ORDER = _cmdCommand.Parameters.Add("P_PARAM_ORDER", MySqlDbType.Int32);
                        _PARAM_ORDER.Direction = ParameterDirection.Input;
                        _PARAM_ORDER.Value = PARAM_ORDER;

                        _PARAM_FROM = _cmdCommand.Parameters.Add("P_PARAM_FROM", MySqlDbType.VarChar);
                        _PARAM_FROM.Direction = ParameterDirection.Input;
                        _PARAM_FROM.Value = (PARAM_FROM ?? (object)DBNull.Value);

                        _PARAM_TO = _cmdCommand.Parameters.Add("P_PARAM_TO", MySqlDbType.VarChar);
                        _PARAM_TO.Direction = ParameterDirection.Input;
                        _PARAM_TO.Value = (PARAM_TO ?? (object)DBNull.Value);

                        _LABEL1 = _cmdCommand.Parameters.Add("P_LABEL1", MySqlDbType.VarChar);
                        _LABEL1.Direction = ParameterDirection.Input;
                        _LABEL1.Value = LABEL1;

                        _LABEL2 = _cmdCommand.Parameters.Add("P_LABEL2", MySqlDbType.VarChar);
                        _LABEL2.Direction = ParameterDirection.Input;
                        _LABEL2.Value = (LABEL2 ?? (object)DBNull.Value);

                        _P1_QUERY = _cmdCommand.Parameters.Add("P_P1_QUERY", MySqlDbType.VarChar);
                        _P1_QUERY.Direction = ParameterDirection.Input;
                        _P1_QUERY.Value = (P1_QUERY ?? (object)DBNull.Value);

                        _P2_QUERY = _cmdCommand.Parameters.Add("P_P2_QUERY", MySqlDbType.VarChar);
                        _P2_QUERY.Direction = ParameterDirection.Input;
                        _P2_QUERY.Value = (P2_QUERY ?? (object)DBNull.Value);

                        _DEFAULT_FROM = _cmdCommand.Parameters.Add("P_DEFAULT_FROM", MySqlDbType.VarChar);
                        _DEFAULT_FROM.Direction = ParameterDirection.Input;
                        _DEFAULT_FROM.Value = (DEFAULT_FROM ?? (object)DBNull.Value);

                        _DEFAULT_TO = _cmdCommand.Parameters.Add("P_DEFAULT_TO", MySqlDbType.VarChar);
                        _DEFAULT_TO.Direction = ParameterDirection.Input;
                        _DEFAULT_TO.Value = (DEFAULT_TO ?? (object)DBNull.Value);

                        _P1_MANDATORY = _cmdCommand.Parameters.Add("P_P1_MANDATORY", MySqlDbType.Int32);
                        _P1_MANDATORY.Direction = ParameterDirection.Input;
                        _P1_MANDATORY.Value = P1_MANDATORY;

                        _P2_MANDATORY = _cmdCommand.Parameters.Add("P_P2_MANDATORY", MySqlDbType.Int32);
                        _P2_MANDATORY.Direction = ParameterDirection.Input;
                        _P2_MANDATORY.Value = P2_MANDATORY;

                        _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", MySqlDbType.Int32);
                        _CAM_RPM_ID.Direction = ParameterDirection.Input;
                        _CAM_RPM_ID.Value = (CAM_RPM_ID.HasValue ? (object)CAM_RPM_ID.Value : DBNull.Value);

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // Same success rule as Insert: empty text or NULL in any case is treated
                        // as success. Other text is thrown before the connection is closed, and
                        // the catch block closes it.
                        strMessageReturn = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (!string.IsNullOrEmpty(strMessageReturn) && strMessageReturn.ToUpper() != "NULL")
                            throw new Exception(strMessageReturn.ToString());
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // The using blocks have already disposed the connection and command by this point;
                // the logged message then becomes the text of the rethrown exception.
                _conConnection.Close();
                _cmdCommand.Dispose();

                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        
        
    }
}
