/*
 * Wraps MySQL stored procedures for currency records: it searches into a DataSet, loads one record
 * by code or by ID into ref arguments, hands out a reader over all rows, and inserts, updates (by
 * code or by ID) and deletes. Every method follows the same path. It creates a fresh connection
 * and command in the instance fields, points them at the stored connection string, adds typed
 * parameters, passes the connection to UtilitiesDAL.ProcessConnection, and then executes. The
 * connection, command, reader, adapter and parameter fields are shared by all methods and
 * reassigned on each call, so they only describe the latest call. Errors go through
 * LogLibrary.WriteErrorLog and are rethrown as a new Exception, except in LoadAll, which rethrows
 * without logging.
 */
namespace Organizations.DAL.DataBase
{
    using System;
    using System.Drawing;
    using System.Data.SqlClient;
    using JalvoTro.DAL;
    using OBRITIX.Framework.Common;
    using System.Data.Common;
    using System.Data;
    using System.Resources;
    using MySql.Data.MySqlClient;


    // ------------------------------------------------------------
    //    SCREEN : CRG_CURRENCIES DAL TO DATABASE 
    // ------------------------------------------------------------

    internal class CURRENCIES_DAL_My_SQL
    {

        /// <summary>
        /// Read once when the instance is created. Every method copies this string onto its new
        /// connection, so a later change to UtilitiesDAL.MySQLConnectionString does not reach an
        /// existing instance.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.MySQLConnectionString;

        #region MySQL Data Objects

        /// <summary>
        /// Output parameter for the procedure's error text. Delete adds it as P_ERR_MSG with size
        /// 200 and Insert adds it as P_ERROR_MSG with size 4000, so the name read back after
        /// execution must match the name added in that method.
        /// </summary>
        private MySqlParameter _ERR_MSG;
        /// <summary>
        /// Only Insert uses this, as the P_ERROR_CODE output; its value is not read after
        /// execution.
        /// </summary>
        private MySqlParameter _ERR_CODE;
        /// <summary>
        /// Replaced by a new connection on every call; each catch block closes whatever this field
        /// holds at that moment.
        /// </summary>
        private MySqlConnection _conConnection;
        private MySqlCommand _cmdCommand;
        /// <summary>
        /// Set by Load, LoadByID and LoadAll; in LoadAll it is returned to the caller still open.
        /// </summary>
        private MySqlDataReader _dtrDataReader;
        private MySqlDataAdapter _dataAdapter;

        #endregion


        /// <summary>
        /// Each parameter field holds the parameter most recently added under the matching P_ name.
        /// They are rebuilt on every call because every call builds a new command.
        /// </summary>
        private MySqlParameter _CODE;
        private MySqlParameter _NAME;
        private MySqlParameter _NAME2;
        private MySqlParameter _SIGN;
        private MySqlParameter _FRACTION_NAME;
        private MySqlParameter _FRACTION_NAME2;
        private MySqlParameter _FRACTION_SIGN;
        private MySqlParameter _FRACTION_RATE;
        private MySqlParameter _DECIMAL_PLACES;
        private MySqlParameter _FORMAT_MASK;
        private MySqlParameter _FORMAT_MASK_NG;
        /// <summary>
        /// Int32 parameter P_ID. It is an output in Insert, where its value after execution becomes
        /// the out ID, and an input in LoadByID and UpdateByID.
        /// </summary>
        private MySqlParameter _ID;

        #region Load CURRENCIES By Search
        /// <summary>
        /// Runs the search procedure with three optional filters and fills table CRG_CURRENCIES of
        /// a new DataSet. A null or empty filter is sent as DBNull. For example, LoadBySearch("",
        /// null, "$") sends DBNull for P_NAME and P_FRACTION_NAME and "$" for P_SIGN. What the
        /// procedure does with DBNull filters is decided inside the procedure.
        /// </summary>
        public DataSet LoadBySearch(string strCurrName, string strFractionName, string strSign)
        {

            // The connection and command are created before the try so that the catch block can
            // still close and dispose them when setup inside the try fails.
            _conConnection = new MySqlConnection();

            _cmdCommand = new MySqlCommand();

            try
            {
                // The using blocks dispose the command and connection when the return leaves them,
                // after the explicit Close further down.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dsCURRENCIES = new DataSet();

                        // The adapter is created for each call; Fill below runs the command
                        // through it as its SelectCommand.
                        _dataAdapter = new MySqlDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS_CRG_CURRENCIES_BYSEARCH";                       

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        // IsNullOrEmpty is used here, unlike the null-only checks in Insert and
                        // Update. An empty string therefore goes to the procedure as DBNull rather
                        // than as "".
                        _NAME.Value = string.IsNullOrEmpty(strCurrName) ? (object)DBNull.Value : strCurrName;

                        _FRACTION_NAME = _cmdCommand.Parameters.Add("P_FRACTION_NAME", MySqlDbType.VarChar);
                        _FRACTION_NAME.Direction = ParameterDirection.Input;
                        _FRACTION_NAME.Value = string.IsNullOrEmpty(strFractionName) ? (object)DBNull.Value : strFractionName;

                        _SIGN = _cmdCommand.Parameters.Add("P_SIGN", MySqlDbType.VarChar);
                        _SIGN.Direction = ParameterDirection.Input;
                        _SIGN.Value = string.IsNullOrEmpty(strSign) ? (object)DBNull.Value : strSign;


                        // Called after all parameters are added and before execution, the same
                        // position it holds in every other method of this class.
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _dataAdapter.SelectCommand = _cmdCommand;

                        // Fill reads the rows the procedure returns into the table named
                        // CRG_CURRENCIES, and that table name is what callers look up in the
                        // returned DataSet.
                        _dataAdapter.Fill(dsCURRENCIES, "CRG_CURRENCIES");

                        _conConnection.Close();

                        return dsCURRENCIES;
                    }
                }

            }
            catch (Exception objError)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(objError), objError.InnerException);
            }
        }
        #endregion


        #region Delete
        /// <summary>
        /// Runs the delete procedure for one currency code and returns the procedure's P_ERR_MSG
        /// output as text. Unlike Insert, it does not throw when that text is filled in. The caller
        /// has to inspect the returned string to see any message the procedure set.
        /// </summary>
        public string Delete(string CODE)
        {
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
                        _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS_CRG_CURRENCIES_Delete";

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        // Size 200 for this output, against 4000 for the error outputs in Insert.
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                        _CODE.Direction = ParameterDirection.Input;
                        // CODE is sent as given, with no null-to-DBNull check.
                        _CODE.Value = CODE;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // Runs as a non-query; only the P_ERR_MSG output carries information back.
                        _cmdCommand.ExecuteNonQuery();

                        // The output is turned to text with ToString, so a DBNull left by the
                        // procedure becomes "". An empty return therefore means the procedure set
                        // no message.
                        string strError = (_cmdCommand.Parameters["P_ERR_MSG"].Value).ToString();

                        _conConnection.Close();
                        return strError;
                    }
                }
            }
            catch (Exception objError)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(objError), objError.InnerException);
            }
        }
        #endregion

        #region Insert
        /// <summary>
        /// Inserts one currency through the insert procedure, returns the value of the P_CODE
        /// parameter and sets the out ID from the P_ID output. Null strings and null nullable
        /// numbers are sent as DBNull, but an empty string is sent unchanged, and CODE and NAME are
        /// sent without any null check. A non-empty P_ERROR_MSG output is turned into an exception,
        /// so a normal return means the procedure reported no error text.
        /// </summary>
        public string Insert(string CODE, string NAME, string NAME2, string SIGN, string FRACTION_NAME, string FRACTION_NAME2, string FRACTION_SIGN, Nullable<decimal> FRACTION_RATE, Nullable<int> DECIMAL_PLACES, string FORMAT_MASK, string FORMAT_MASK_NG, out Nullable<int> ID)
        {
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
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_CURRENCIES_INSERT";

                        // Both error outputs are sized 4000 so the procedure's text can come back
                        // at that length.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 4000;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = null;


                        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        // Output only; the 0 set here is just a starting value, and the real value
                        // is read back after execution.
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = 0;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                        _NAME2.Direction = ParameterDirection.Input;
                        // Only null maps to DBNull here. For example, NAME2 = "" is sent as an
                        // empty string, whereas LoadBySearch would send "" as DBNull.
                        _NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;

                        _SIGN = _cmdCommand.Parameters.Add("P_SIGN", MySqlDbType.VarChar);
                        _SIGN.Direction = ParameterDirection.Input;
                        _SIGN.Value = SIGN == null ? (object)DBNull.Value : SIGN;

                        _FRACTION_NAME = _cmdCommand.Parameters.Add("P_FRACTION_NAME", MySqlDbType.VarChar);
                        _FRACTION_NAME.Direction = ParameterDirection.Input;
                        _FRACTION_NAME.Value = FRACTION_NAME == null ? (object)DBNull.Value : FRACTION_NAME;

                        _FRACTION_NAME2 = _cmdCommand.Parameters.Add("P_FRACTION_NAME2", MySqlDbType.VarChar);
                        _FRACTION_NAME2.Direction = ParameterDirection.Input;
                        _FRACTION_NAME2.Value = FRACTION_NAME2 == null ? (object)DBNull.Value : FRACTION_NAME2;

                        _FRACTION_SIGN = _cmdCommand.Parameters.Add("P_FRACTION_SIGN", MySqlDbType.VarChar);
                        _FRACTION_SIGN.Direction = ParameterDirection.Input;
                        _FRACTION_SIGN.Value = FRACTION_SIGN == null ? (object)DBNull.Value : FRACTION_SIGN;

                        // The rate is declared as Decimal on the parameter, matching the decimal
                        // argument, so its fractional part is kept.
                        _FRACTION_RATE = _cmdCommand.Parameters.Add("P_FRACTION_RATE", MySqlDbType.Decimal);
                        _FRACTION_RATE.Direction = ParameterDirection.Input;
                        // A null rate is sent as DBNull; a value such as 0.01m is sent as that
                        // decimal.
                        _FRACTION_RATE.Value = FRACTION_RATE.HasValue ? (object)FRACTION_RATE.Value : System.DBNull.Value;

                        _DECIMAL_PLACES = _cmdCommand.Parameters.Add("P_DECIMAL_PLACES", MySqlDbType.Int32);
                        _DECIMAL_PLACES.Direction = ParameterDirection.Input;
                        // The same HasValue rule applies to the decimal places: null becomes
                        // DBNull, and 2 is sent as the integer 2.
                        _DECIMAL_PLACES.Value = DECIMAL_PLACES.HasValue ? (object)DECIMAL_PLACES.Value : System.DBNull.Value;

                        _FORMAT_MASK = _cmdCommand.Parameters.Add("P_FORMAT_MASK", MySqlDbType.VarChar);
                        _FORMAT_MASK.Direction = ParameterDirection.Input;
                        _FORMAT_MASK.Value = FORMAT_MASK == null ? (object)DBNull.Value : FORMAT_MASK;

                        _FORMAT_MASK_NG = _cmdCommand.Parameters.Add("P_FORMAT_MASK_NG", MySqlDbType.VarChar);
                        _FORMAT_MASK_NG.Direction = ParameterDirection.Input;
                        _FORMAT_MASK_NG.Value = FORMAT_MASK_NG == null ? (object)DBNull.Value : FORMAT_MASK_NG;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();

                        string strError = (_cmdCommand.Parameters["P_ERROR_MSG"].Value).ToString();
                        // The message counts as empty when it is null, the literal text "null", or
                        // an empty string. A DBNull output becomes "" through ToString, so a
                        // procedure that leaves P_ERROR_MSG unset passes this check.
                        if (!(strError == null || strError == "null" || strError == String.Empty))
                        {
                            // This throw happens inside the try, so the catch block below logs it
                            // and rethrows it wrapped in another Exception whose message comes
                            // from LogLibrary.WriteErrorLog.
                            throw new Exception(strError.ToString());
                        }
                        // P_CODE was added with Input direction, so the value read back here is
                        // the CODE argument that was sent.
                        String NewCode = (_cmdCommand.Parameters["P_CODE"].Value).ToString();
                        // The output is converted through its text form. For example, an output of
                        // 17 gives "17" and then ID = 17.
                        ID = Convert.ToInt32((_cmdCommand.Parameters["P_ID"].Value).ToString());

                        _conConnection.Close();
                        return NewCode;
                    }
                }
            }
            catch (Exception objError)
            {
                // Here the new exception carries only the message returned by
                // LogLibrary.WriteErrorLog and no inner exception, unlike the other catch blocks.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(objError));
            }
        }
        #endregion

        #region Load
        /// <summary>
        /// Loads the currency whose code is passed in CODE and writes every column back through the
        /// ref arguments. Only the first row is read. When the procedure returns no rows, nothing
        /// is assigned and every ref argument keeps the caller's value. A caller that must detect a
        /// miss has to compare against values it set beforehand.
        /// </summary>
        public void Load(ref string CODE, ref string NAME, ref string NAME2, ref string SIGN, ref string FRACTION_NAME, ref string FRACTION_NAME2, ref string FRACTION_SIGN, ref Nullable<decimal> FRACTION_RATE, ref Nullable<int> DECIMAL_PLACES, ref string FORMAT_MASK, ref string FORMAT_MASK_NG, ref Nullable<int> ID)
        {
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
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_CURRENCIES_Load";

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                        _CODE.Direction = ParameterDirection.Input;
                        // CODE is both the key sent in and, when a row comes back, the target that
                        // is overwritten with the CODE column.
                        _CODE.Value = CODE;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // CloseConnection ties the connection to the reader, so closing the reader
                        // below also closes the connection.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            // Convert.ToString turns a DBNull CODE or NAME into "", while the
                            // other text columns use an explicit DBNull check. Either way, a
                            // missing text value comes back as "" rather than null.
                            CODE = Convert.ToString(_dtrDataReader["CODE"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            // The (string) cast expects the column to arrive as a string; a value
                            // of another type would throw here and go to the catch block.
                            NAME2 = _dtrDataReader["NAME2"] == DBNull.Value ? "" : (string)_dtrDataReader["NAME2"];
                            SIGN = _dtrDataReader["SIGN"] == DBNull.Value ? "" : (string)_dtrDataReader["SIGN"];
                            FRACTION_NAME = _dtrDataReader["FRACTION_NAME"] == DBNull.Value ? "" : (string)_dtrDataReader["FRACTION_NAME"];
                            FRACTION_NAME2 = _dtrDataReader["FRACTION_NAME2"] == DBNull.Value ? "" : (string)_dtrDataReader["FRACTION_NAME2"];
                            FRACTION_SIGN = _dtrDataReader["FRACTION_SIGN"] == DBNull.Value ? "" : (string)_dtrDataReader["FRACTION_SIGN"];
                            // Numeric columns map DBNull to null instead of zero, so a missing
                            // rate stays distinct from a rate of 0.
                            if (_dtrDataReader["FRACTION_RATE"] != DBNull.Value)
                            {
                                FRACTION_RATE = Convert.ToDecimal(_dtrDataReader["FRACTION_RATE"]);
                            }
                            else
                            {
                                FRACTION_RATE = null;
                            }
                            if (_dtrDataReader["DECIMAL_PLACES"] != DBNull.Value)
                            {
                                DECIMAL_PLACES = Convert.ToInt32(_dtrDataReader["DECIMAL_PLACES"]);
                            }
                            else
                            {
                                DECIMAL_PLACES = null;
                            }
                            FORMAT_MASK = _dtrDataReader["FORMAT_MASK"] == DBNull.Value ? "" : (string)_dtrDataReader["FORMAT_MASK"];
                            FORMAT_MASK_NG = _dtrDataReader["FORMAT_MASK_NG"] == DBNull.Value ? "" : (string)_dtrDataReader["FORMAT_MASK_NG"];
                            if (_dtrDataReader["ID"] != DBNull.Value)
                            {
                                ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            }
                            else
                            {
                                ID = null;
                            }
                        }

                        // The reader is closed first, which also closes the connection through
                        // CloseConnection. The Close and Dispose calls that follow, and the using
                        // blocks, then act on an already closed connection.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }

            }
            catch (Exception objError)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(objError), objError.InnerException);
            }
        }
        #endregion

        #region LoadByID
        /// <summary>
        /// Same as Load but keyed by ID. The ID argument is sent as P_ID and, when a row comes
        /// back, every ref argument, ID included, is overwritten from that row. With no row, all
        /// ref arguments keep the caller's values.
        /// </summary>
        public void LoadByID(ref string CODE, ref string NAME, ref string NAME2, ref string SIGN, ref string FRACTION_NAME, ref string FRACTION_NAME2, ref string FRACTION_SIGN, ref Nullable<decimal> FRACTION_RATE, ref Nullable<int> DECIMAL_PLACES, ref string FORMAT_MASK, ref string FORMAT_MASK_NG, ref Nullable<int> ID)
        {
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
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_CURRENCIES_LOAD_BY_ID";

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        // ID is the only input; the incoming value of CODE is not used by this
                        // method and is only written to.
                        _ID.Value = ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // As in Load, closing this reader also closes the connection.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            CODE = Convert.ToString(_dtrDataReader["CODE"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            NAME2 = _dtrDataReader["NAME2"] == DBNull.Value ? "" : (string)_dtrDataReader["NAME2"];
                            SIGN = _dtrDataReader["SIGN"] == DBNull.Value ? "" : (string)_dtrDataReader["SIGN"];
                            FRACTION_NAME = _dtrDataReader["FRACTION_NAME"] == DBNull.Value ? "" : (string)_dtrDataReader["FRACTION_NAME"];
                            FRACTION_NAME2 = _dtrDataReader["FRACTION_NAME2"] == DBNull.Value ? "" : (string)_dtrDataReader["FRACTION_NAME2"];
                            FRACTION_SIGN = _dtrDataReader["FRACTION_SIGN"] == DBNull.Value ? "" : (string)_dtrDataReader["FRACTION_SIGN"];
                            if (_dtrDataReader["FRACTION_RATE"] != DBNull.Value)
                            {
                                FRACTION_RATE = Convert.ToDecimal(_dtrDataReader["FRACTION_RATE"]);
                            }
                            else
                            {
                                FRACTION_RATE = null;
                            }
                            if (_dtrDataReader["DECIMAL_PLACES"] != DBNull.Value)
                            {
                                DECIMAL_PLACES = Convert.ToInt32(_dtrDataReader["DECIMAL_PLACES"]);
                            }
                            else
                            {
                                DECIMAL_PLACES = null;
                            }
                            FORMAT_MASK = _dtrDataReader["FORMAT_MASK"] == DBNull.Value ? "" : (string)_dtrDataReader["FORMAT_MASK"];
                            FORMAT_MASK_NG = _dtrDataReader["FORMAT_MASK_NG"] == DBNull.Value ? "" : (string)_dtrDataReader["FORMAT_MASK_NG"];
                            // ID is read back from the row, so after a hit it holds the stored
                            // value even though it was also the key sent in.
                            if (_dtrDataReader["ID"] != DBNull.Value)
                            {
                                ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            }
                            else
                            {
                                ID = null;
                            }
                        }

                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }

            }
            catch (Exception objError)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(objError), objError.InnerException);
            }
        }
        #endregion

        #region LoadAll
        /// <summary>
        /// Starts the load-all procedure and returns its reader still open, before the first row.
        /// The reader was opened with CloseConnection, so the caller owns it and must close or
        /// dispose it to release the connection; there are no using blocks here for that reason.
        /// The reader is also kept in the instance field, where a later call on this instance
        /// replaces it.
        /// </summary>
        public MySqlDataReader LoadAll()
        {
            try
            {
                _conConnection = new MySqlConnection();

                _cmdCommand = new MySqlCommand();

                _dataAdapter = new MySqlDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;

                // No parameters are added for this procedure.
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_CURRENCIES_Load_All";

                UtilitiesDAL.ProcessConnection(_conConnection);

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception objError)
            {
                // The connection and command are closed and disposed only when the connection
                // reached the Open state.
                if (_conConnection.State == System.Data.ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }
                // Closes the reader field if it holds a reader.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // Rethrown without LogLibrary, keeping only the message and the inner exception of
                // the original error.
                throw new Exception(objError.Message, objError.InnerException);
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Sends every column for the currency identified by CODE to the update procedure, using
        /// the same null-to-DBNull rules as Insert, and returns nothing. No output parameters are
        /// added, so only an exception signals that something went wrong.
        /// </summary>
        public void Update(string CODE, string NAME, string NAME2, string SIGN, string FRACTION_NAME, string FRACTION_NAME2, string FRACTION_SIGN, Nullable<decimal> FRACTION_RATE, Nullable<int> DECIMAL_PLACES, string FORMAT_MASK, string FORMAT_MASK_NG)
        {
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
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_CURRENCIES_Update";

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                        _CODE.Direction = ParameterDirection.Input;
                        // CODE and NAME are sent without a null check; all the other text and
                        // numeric arguments become DBNull when null.
                        _CODE.Value = CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;

                        _SIGN = _cmdCommand.Parameters.Add("P_SIGN", MySqlDbType.VarChar);
                        _SIGN.Direction = ParameterDirection.Input;
                        _SIGN.Value = SIGN == null ? (object)DBNull.Value : SIGN;

                        _FRACTION_NAME = _cmdCommand.Parameters.Add("P_FRACTION_NAME", MySqlDbType.VarChar);
                        _FRACTION_NAME.Direction = ParameterDirection.Input;
                        _FRACTION_NAME.Value = FRACTION_NAME == null ? (object)DBNull.Value : FRACTION_NAME;

                        _FRACTION_NAME2 = _cmdCommand.Parameters.Add("P_FRACTION_NAME2", MySqlDbType.VarChar);
                        _FRACTION_NAME2.Direction = ParameterDirection.Input;
                        _FRACTION_NAME2.Value = FRACTION_NAME2 == null ? (object)DBNull.Value : FRACTION_NAME2;

                        _FRACTION_SIGN = _cmdCommand.Parameters.Add("P_FRACTION_SIGN", MySqlDbType.VarChar);
                        _FRACTION_SIGN.Direction = ParameterDirection.Input;
                        _FRACTION_SIGN.Value = FRACTION_SIGN == null ? (object)DBNull.Value : FRACTION_SIGN;

                        // Same Decimal declaration for the rate as in Insert.
                        _FRACTION_RATE = _cmdCommand.Parameters.Add("P_FRACTION_RATE", MySqlDbType.Decimal);
                        _FRACTION_RATE.Direction = ParameterDirection.Input;
                        // The rate follows the HasValue rule from Insert: null becomes DBNull, and
                        // any value is sent as a decimal.
                        _FRACTION_RATE.Value = FRACTION_RATE.HasValue ? (object)FRACTION_RATE.Value : System.DBNull.Value;

                        _DECIMAL_PLACES = _cmdCommand.Parameters.Add("P_DECIMAL_PLACES", MySqlDbType.Int32);
                        _DECIMAL_PLACES.Direction = ParameterDirection.Input;
                        _DECIMAL_PLACES.Value = DECIMAL_PLACES.HasValue ? (object)DECIMAL_PLACES.Value : System.DBNull.Value;

                        _FORMAT_MASK = _cmdCommand.Parameters.Add("P_FORMAT_MASK", MySqlDbType.VarChar);
                        _FORMAT_MASK.Direction = ParameterDirection.Input;
                        _FORMAT_MASK.Value = FORMAT_MASK == null ? (object)DBNull.Value : FORMAT_MASK;

                        _FORMAT_MASK_NG = _cmdCommand.Parameters.Add("P_FORMAT_MASK_NG", MySqlDbType.VarChar);
                        _FORMAT_MASK_NG.Direction = ParameterDirection.Input;
                        _FORMAT_MASK_NG.Value = FORMAT_MASK_NG == null ? (object)DBNull.Value : FORMAT_MASK_NG;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // The affected-row count returned by ExecuteNonQuery is discarded, so the
                        // caller cannot see how many rows changed.
                        _cmdCommand.ExecuteNonQuery();

                        _conConnection.Close();
                    }
                }

            }
            catch (Exception objError)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(objError), objError.InnerException);
            }
        }
        #endregion

        #region UpdateByID
        /// <summary>
        /// Same as Update but also sends ID as the first parameter, so the procedure receives both
        /// the ID and the CODE. Which of them selects the row is decided inside the procedure.
        /// </summary>
        public void UpdateByID(string CODE, string NAME, string NAME2, string SIGN, string FRACTION_NAME, string FRACTION_NAME2, string FRACTION_SIGN, Nullable<decimal> FRACTION_RATE, Nullable<int> DECIMAL_PLACES, string FORMAT_MASK, string FORMAT_MASK_NG, Nullable<int> ID)
        {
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
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_CURRENCIES_UPDATE_BY_ID";

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        // The Nullable<int> is assigned as is, without the HasValue check used for
                        // the other numeric parameters.
                        _ID.Value = ID;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;

                        _SIGN = _cmdCommand.Parameters.Add("P_SIGN", MySqlDbType.VarChar);
                        _SIGN.Direction = ParameterDirection.Input;
                        _SIGN.Value = SIGN == null ? (object)DBNull.Value : SIGN;

                        _FRACTION_NAME = _cmdCommand.Parameters.Add("P_FRACTION_NAME", MySqlDbType.VarChar);
                        _FRACTION_NAME.Direction = ParameterDirection.Input;
                        _FRACTION_NAME.Value = FRACTION_NAME == null ? (object)DBNull.Value : FRACTION_NAME;

                        _FRACTION_NAME2 = _cmdCommand.Parameters.Add("P_FRACTION_NAME2", MySqlDbType.VarChar);
                        _FRACTION_NAME2.Direction = ParameterDirection.Input;
                        _FRACTION_NAME2.Value = FRACTION_NAME2 == null ? (object)DBNull.Value : FRACTION_NAME2;

                        _FRACTION_SIGN = _cmdCommand.Parameters.Add("P_FRACTION_SIGN", MySqlDbType.VarChar);
                        _FRACTION_SIGN.Direction = ParameterDirection.Input;
                        _FRACTION_SIGN.Value = FRACTION_SIGN == null ? (object)DBNull.Value : FRACTION_SIGN;

                        // Declared as Decimal, as in Insert and Update, so the fractional rate is
                        // passed as given; a null rate becomes DBNull.
                        _FRACTION_RATE = _cmdCommand.Parameters.Add("P_FRACTION_RATE", MySqlDbType.Decimal);
                        _FRACTION_RATE.Direction = ParameterDirection.Input;
                        _FRACTION_RATE.Value = FRACTION_RATE.HasValue ? (object)FRACTION_RATE.Value : System.DBNull.Value;

                        _DECIMAL_PLACES = _cmdCommand.Parameters.Add("P_DECIMAL_PLACES", MySqlDbType.Int32);
                        _DECIMAL_PLACES.Direction = ParameterDirection.Input;
                        _DECIMAL_PLACES.Value = DECIMAL_PLACES.HasValue ? (object)DECIMAL_PLACES.Value : System.DBNull.Value;

                        _FORMAT_MASK = _cmdCommand.Parameters.Add("P_FORMAT_MASK", MySqlDbType.VarChar);
                        _FORMAT_MASK.Direction = ParameterDirection.Input;
                        _FORMAT_MASK.Value = FORMAT_MASK == null ? (object)DBNull.Value : FORMAT_MASK;

                        _FORMAT_MASK_NG = _cmdCommand.Parameters.Add("P_FORMAT_MASK_NG", MySqlDbType.VarChar);
                        _FORMAT_MASK_NG.Direction = ParameterDirection.Input;
                        _FORMAT_MASK_NG.Value = FORMAT_MASK_NG == null ? (object)DBNull.Value : FORMAT_MASK_NG;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // As in Update, the result count is discarded and no error output is read.
                        _cmdCommand.ExecuteNonQuery();

                        _conConnection.Close();
                    }
                }

            }
            catch (Exception objError)
            {
                // Same logging wrap as the other methods: LogLibrary.WriteErrorLog receives the
                // error, and the string it returns becomes the message of the rethrown Exception.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(objError), objError.InnerException);
            }
        }
        #endregion

    }
}
