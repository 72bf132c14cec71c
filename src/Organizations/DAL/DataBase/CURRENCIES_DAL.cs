/*
 * Wraps Oracle stored procedures for the currency data: a filtered search that fills a DataSet,
 * two single-row loads (by code or by numeric ID) that copy columns into ref arguments, a load-all
 * that hands back an open reader, and insert, update and delete calls. Every method builds a fresh
 * OracleConnection and OracleCommand in the instance fields, adds its parameters, calls
 * UtilitiesDAL.ProcessConnection, executes, and then closes the connection. On failure, most
 * methods pass the exception to LogLibrary.WriteErrorLog and rethrow a new Exception whose message
 * is the text it returns. The connection, command, reader and parameter fields are shared by all
 * methods and replaced on each call, so an instance holds only the state of its latest call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using OBRITIX.Framework.Common;
using Oracle.DataAccess.Client;

namespace Organizations.DAL.DataBase
{
    /// <summary>
    /// Each public method first assigns its own new connection and command to the shared fields, so
    /// the only thing carried over from an earlier call is the connection string.
    /// </summary>
    internal class CURRENCIES_DAL
    {
        //METHODS
        //LOAD BY SEARCH - WITH COLLECTION
        public System.Data.DataSet LoadBySearch(string strCurrName, string strFractionName, string strSign)
        {
            // Returns a new DataSet filled from the search procedure's cursor. The connection and
            // command are created before the try so that the catch block can reach them.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                // These using blocks dispose the connection and command when control leaves them,
                // whether the method returns or throws.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        System.Data.DataSet dstDataSet = new System.Data.DataSet();
                        _dataAdapter = new OracleDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        // With StoredProcedure, CommandText is the package-qualified procedure
                        // name, not SQL text.
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.CRG_CURRENCIES_BYSEARCH";

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        // Both null and "" are sent as DBNull, so a blank filter reaches the
                        // procedure as SQL NULL; for example, strCurrName "" with strSign "$"
                        // sends P_NAME as NULL and P_SIGN as '$'.
                        _NAME.Value = string.IsNullOrEmpty(strCurrName) ? DBNull.Value : (object)strCurrName;
                        _FRACTION_NAME = _cmdCommand.Parameters.Add("P_FRACTION_NAME", OracleDbType.Varchar2);
                        _FRACTION_NAME.Direction = ParameterDirection.Input;
                        _FRACTION_NAME.Value = string.IsNullOrEmpty(strFractionName) ? DBNull.Value : (object)strFractionName;
                        _SIGN = _cmdCommand.Parameters.Add("P_SIGN", OracleDbType.Varchar2);
                        _SIGN.Direction = ParameterDirection.Input;
                        _SIGN.Value = string.IsNullOrEmpty(strSign) ? DBNull.Value : (object)strSign;

                        // The rows come back only through this ref cursor output; the adapter
                        // reads it when it runs the command.
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        // Called on the configured connection after every parameter is added and
                        // before anything executes; every method in this class keeps this order.
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        // Binding by name matches parameters to the procedure by their P_ names,
                        // so the order in which they were added does not matter.
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Fill runs the command; callers look up the result by the table name
                        // given here.
                        _dataAdapter.Fill(dstDataSet, "CRG_CURRENCIES");
                        _conConnection.Close();
                        return dstDataSet;
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the connection is closed and the command disposed before the error is
                // logged. The new exception's message is the text WriteErrorLog returns, and the
                // caught exception's own InnerException is attached.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        //DELETE
        public string Delete(string CODE)
        {
            // Deletes by code and returns the procedure's P_ERR_MSG text instead of throwing, so
            // callers must inspect the returned string to learn whether the delete went through.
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
                        _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.CRG_CURRENCIES_Delete";
                        // P_ERR_MSG is a Char output holding up to 200 characters; with BindByName
                        // set below, adding it first does not tie it to a position.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Char);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        //DECLARATION
                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // Output parameter values can only be read after this call has run the
                        // procedure.
                        _cmdCommand.ExecuteNonQuery();

                        //VARIABLE RETURN VALUES
                        string err_msg = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        _conConnection.Close();
                        return err_msg;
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

        //INSERT
        public string Insert(String CODE, String NAME, String NAME2, String SIGN, String FRACTION_NAME, String FRACTION_NAME2, String FRACTION_SIGN,Nullable<decimal> FRACTION_RATE,Nullable<int> DECIMAL_PLACES, String FORMAT_MASK, String FORMAT_MASK_NG,out Nullable<int> ID)
        {
            // Inserts a currency, returns its code and passes back the new row's numeric ID
            // through the out argument. Every failure, including an error message from the
            // procedure, ends in a new Exception whose message is WriteErrorLog's text.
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
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_CURRENCIES_INSERT";
                        // Output Varchar2 parameters carry a Size so that the provider can hold
                        // the returned text; 4000 is the most each can bring back.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        //DECLARATION
                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                        _CODE.Direction = ParameterDirection.Input;
                        // CODE and NAME are passed exactly as given, with none of the DBNull
                        // mapping that the optional fields below use.
                        _CODE.Value = CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        // Optional text fields map only null to DBNull; an empty string is passed
                        // through unchanged, whereas LoadBySearch also maps "".
                        _NAME2.Value = NAME2 == null ? DBNull.Value : (object)NAME2;

                        _SIGN = _cmdCommand.Parameters.Add("P_SIGN", OracleDbType.Varchar2);
                        _SIGN.Direction = ParameterDirection.Input;
                        _SIGN.Value = SIGN == null ? DBNull.Value : (object)SIGN;

                        _FRACTION_NAME = _cmdCommand.Parameters.Add("P_FRACTION_NAME", OracleDbType.Varchar2);
                        _FRACTION_NAME.Direction = ParameterDirection.Input;
                        _FRACTION_NAME.Value = FRACTION_NAME == null ? DBNull.Value : (object)FRACTION_NAME;

                        _FRACTION_NAME2 = _cmdCommand.Parameters.Add("P_FRACTION_NAME2", OracleDbType.Varchar2);
                        _FRACTION_NAME2.Direction = ParameterDirection.Input;
                        _FRACTION_NAME2.Value = FRACTION_NAME2 == null ? DBNull.Value : (object)FRACTION_NAME2;

                        _FRACTION_SIGN = _cmdCommand.Parameters.Add("P_FRACTION_SIGN", OracleDbType.Varchar2);
                        _FRACTION_SIGN.Direction = ParameterDirection.Input;
                        _FRACTION_SIGN.Value = FRACTION_SIGN == null ? DBNull.Value : (object)FRACTION_SIGN;

                        _FRACTION_RATE = _cmdCommand.Parameters.Add("P_FRACTION_RATE", OracleDbType.Decimal);
                        _FRACTION_RATE.Direction = ParameterDirection.Input;
                        // A rate such as 0.01m is boxed as a decimal, and a null rate becomes
                        // DBNull; the (object) cast gives both branches of the conditional the
                        // same type.
                        _FRACTION_RATE.Value = (FRACTION_RATE == null) ? (object)DBNull.Value : FRACTION_RATE;

                        _DECIMAL_PLACES = _cmdCommand.Parameters.Add("P_DECIMAL_PLACES", OracleDbType.Int32);
                        _DECIMAL_PLACES.Direction = ParameterDirection.Input;
                        _DECIMAL_PLACES.Value = (DECIMAL_PLACES == null) ? (object)DBNull.Value : DECIMAL_PLACES;

                        _FORMAT_MASK = _cmdCommand.Parameters.Add("P_FORMAT_MASK", OracleDbType.Varchar2);
                        _FORMAT_MASK.Direction = ParameterDirection.Input;
                        _FORMAT_MASK.Value = FORMAT_MASK == null ? DBNull.Value : (object)FORMAT_MASK;

                        _FORMAT_MASK_NG = _cmdCommand.Parameters.Add("P_FORMAT_MASK_NG", OracleDbType.Varchar2);
                        _FORMAT_MASK_NG.Direction = ParameterDirection.Input;
                        _FORMAT_MASK_NG.Value = FORMAT_MASK_NG == null ? DBNull.Value : (object)FORMAT_MASK_NG;

                        // The procedure fills P_ID with the new row's key, and it is read only
                        // after execution succeeds.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = null;
                        _ID.Size = 4000;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        // This method does not set BindByName, so ODP.NET binds by position: the
                        // order in which the parameters were added above must match the
                        // procedure's parameter list.
                        _cmdCommand.ExecuteNonQuery();

                        //VARIABLE RETURN VALUES
                        string outCODE = _cmdCommand.Parameters["P_CODE"].Value.ToString();
                        string err_msg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        _conConnection.Close();
                        // A null Varchar2 output reads back as an OracleString whose text is
                        // "null", so only other text counts as an error. The exception thrown here
                        // is caught by the catch below, logged and rethrown.
                        if (err_msg != null && err_msg != "null")
                        {
                            throw new Exception(err_msg.ToString()); ;
                        }
                        // Reached only when no error text came back; the ID output is turned into
                        // text and then parsed by Convert.ToInt32.
                        ID = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        return outCODE;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Unlike the other methods, no inner exception is attached here; the message is
                // WriteErrorLog's text for whatever was caught, which may be the procedure's own
                // error thrown above.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }

        //LOAD
        public void Load(ref string CODE, ref string NAME, ref string NAME2, ref string SIGN, ref string FRACTION_NAME, ref string FRACTION_NAME2, ref string FRACTION_SIGN, ref Nullable<decimal> FRACTION_RATE, ref Nullable<int> DECIMAL_PLACES, ref string FORMAT_MASK, ref string FORMAT_MASK_NG, ref Nullable<int> ID)
        {
            // Loads the currency whose code is passed in CODE and writes the first returned row's
            // columns back into the ref arguments; if the cursor has no rows, every argument keeps
            // the value the caller passed.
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
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_CURRENCIES_Load";

                        //DECLARATION
                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // CloseConnection ties the connection to the reader, so closing the reader
                        // below also closes the connection.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);


                        //VARIABLE RETURN VALUES
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            // Convert.ToString turns a DBNull CODE or NAME into an empty string,
                            // so these two never come back null when a row exists.
                            CODE = Convert.ToString(_dtrDataReader["CODE"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            // Nullable text columns become "" on DBNull, so after a row is read no
                            // string argument is null; the direct cast expects the column to hold
                            // a string.
                            NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)(_dtrDataReader["NAME2"]) : "";
                            SIGN = _dtrDataReader["SIGN"] != DBNull.Value ? (string)(_dtrDataReader["SIGN"]) : "";
                            FRACTION_NAME = _dtrDataReader["FRACTION_NAME"] != DBNull.Value ? (string)(_dtrDataReader["FRACTION_NAME"]) : "";
                            FRACTION_NAME2 = _dtrDataReader["FRACTION_NAME2"] != DBNull.Value ? (string)(_dtrDataReader["FRACTION_NAME2"]) : "";
                            FRACTION_SIGN = _dtrDataReader["FRACTION_SIGN"] != DBNull.Value ? (string)(_dtrDataReader["FRACTION_SIGN"]) : "";
                            // Numeric columns keep null as null: a FRACTION_RATE of 0.01 becomes
                            // 0.01m, while DBNull gives a decimal? with no value.
                            FRACTION_RATE = _dtrDataReader["FRACTION_RATE"] != DBNull.Value ? Convert.ToDecimal(_dtrDataReader["FRACTION_RATE"]) : (Nullable<decimal>)null;
                            DECIMAL_PLACES = _dtrDataReader["DECIMAL_PLACES"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["DECIMAL_PLACES"]) : (Nullable<int>)null;
                            FORMAT_MASK = _dtrDataReader["FORMAT_MASK"] != DBNull.Value ? (string)(_dtrDataReader["FORMAT_MASK"]) : "";
                            FORMAT_MASK_NG = _dtrDataReader["FORMAT_MASK_NG"] != DBNull.Value ? (string)(_dtrDataReader["FORMAT_MASK_NG"]) : "";
                            // ID is filled from the row as well, so a load by code also returns
                            // the numeric key that LoadByID and UpdateByID take.
                            ID = _dtrDataReader["ID"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["ID"]) : (Nullable<int>)null;
                        }
                        // With CloseConnection, the connection is already closed once the reader
                        // is closed, so the explicit Close that follows finds it closed.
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

        //LOAD --- BY ID
        public void LoadByID(ref string CODE, ref string NAME, ref string NAME2, ref string SIGN, ref string FRACTION_NAME, ref string FRACTION_NAME2, ref string FRACTION_SIGN, ref Nullable<decimal> FRACTION_RATE, ref Nullable<int> DECIMAL_PLACES, ref string FORMAT_MASK, ref string FORMAT_MASK_NG, ref Nullable<int> ID)
        {
            // Uses the same read-back as Load, but picks the row by the numeric ID passed in; CODE
            // is an output only here and is overwritten from the row.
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
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_CURRENCIES_LOAD_BY_ID";

                        //DECLARATION
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        // The nullable ID is boxed directly, so an empty ID goes in as a null
                        // reference rather than the DBNull used by the optional fields in the
                        // write methods.
                        _ID.Value = ID;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);


                        //VARIABLE RETURN VALUES
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            CODE = Convert.ToString(_dtrDataReader["CODE"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)(_dtrDataReader["NAME2"]) : "";
                            SIGN = _dtrDataReader["SIGN"] != DBNull.Value ? (string)(_dtrDataReader["SIGN"]) : "";
                            FRACTION_NAME = _dtrDataReader["FRACTION_NAME"] != DBNull.Value ? (string)(_dtrDataReader["FRACTION_NAME"]) : "";
                            FRACTION_NAME2 = _dtrDataReader["FRACTION_NAME2"] != DBNull.Value ? (string)(_dtrDataReader["FRACTION_NAME2"]) : "";
                            FRACTION_SIGN = _dtrDataReader["FRACTION_SIGN"] != DBNull.Value ? (string)(_dtrDataReader["FRACTION_SIGN"]) : "";
                            FRACTION_RATE = _dtrDataReader["FRACTION_RATE"] != DBNull.Value ? Convert.ToDecimal(_dtrDataReader["FRACTION_RATE"]) : (Nullable<decimal>)null;
                            DECIMAL_PLACES = _dtrDataReader["DECIMAL_PLACES"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["DECIMAL_PLACES"]) : (Nullable<int>)null;
                            FORMAT_MASK = _dtrDataReader["FORMAT_MASK"] != DBNull.Value ? (string)(_dtrDataReader["FORMAT_MASK"]) : "";
                            FORMAT_MASK_NG = _dtrDataReader["FORMAT_MASK_NG"] != DBNull.Value ? (string)(_dtrDataReader["FORMAT_MASK_NG"]) : "";
                            ID = _dtrDataReader["ID"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["ID"]) : (Nullable<int>)null;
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

        //LOAD ALL
        public OracleDataReader LoadAll()
        {
            try
            {
                // Everything is created inside the try with no using blocks, because disposing
                // here would close the connection behind the reader that is returned below.
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_CURRENCIES_Load_All";

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // The caller owns the returned reader and must close it; with CloseConnection that
                // also closes this connection, which stays open until then.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            
            catch (Exception ex)
            {
                //DataBase connection closing
                if (_conConnection.State == ConnectionState.Open){
                    // Clean-up runs only if the connection was open at the moment of failure, and
                    // the command is disposed only in that case.
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }
                //DataReader element releasing
                if (_dtrDataReader != null){
                    // The reader is closed only when the field already holds one.
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // Only the message and the caught exception's InnerException are carried over;
                // this method does not write to the error log.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        //UPDATE
        public void Update(String CODE, String NAME, String NAME2, String SIGN, String FRACTION_NAME, String FRACTION_NAME2, String FRACTION_SIGN, Nullable<decimal> FRACTION_RATE,Nullable<int> DECIMAL_PLACES, String FORMAT_MASK, String FORMAT_MASK_NG)
        {
            // Sends CODE and every other currency field to the update procedure; it returns
            // nothing and reports failure only by throwing.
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
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_CURRENCIES_Update";

                        //DECLARATION
                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2 == null ? DBNull.Value : (object)NAME2;

                        _SIGN = _cmdCommand.Parameters.Add("P_SIGN", OracleDbType.Varchar2);
                        _SIGN.Direction = ParameterDirection.Input;
                        _SIGN.Value = SIGN == null ? DBNull.Value : (object)SIGN;

                        _FRACTION_NAME = _cmdCommand.Parameters.Add("P_FRACTION_NAME", OracleDbType.Varchar2);
                        _FRACTION_NAME.Direction = ParameterDirection.Input;
                        _FRACTION_NAME.Value = FRACTION_NAME == null ? DBNull.Value : (object)FRACTION_NAME;

                        _FRACTION_NAME2 = _cmdCommand.Parameters.Add("P_FRACTION_NAME2", OracleDbType.Varchar2);
                        _FRACTION_NAME2.Direction = ParameterDirection.Input;
                        _FRACTION_NAME2.Value = FRACTION_NAME2 == null ? DBNull.Value : (object)FRACTION_NAME2;

                        _FRACTION_SIGN = _cmdCommand.Parameters.Add("P_FRACTION_SIGN", OracleDbType.Varchar2);
                        _FRACTION_SIGN.Direction = ParameterDirection.Input;
                        _FRACTION_SIGN.Value = FRACTION_SIGN == null ? DBNull.Value : (object)FRACTION_SIGN;

                        // The fraction rate is sent with a Decimal parameter type to match the
                        // decimal argument.
                        _FRACTION_RATE = _cmdCommand.Parameters.Add("P_FRACTION_RATE", OracleDbType.Decimal);
                        _FRACTION_RATE.Direction = ParameterDirection.Input;
                        _FRACTION_RATE.Value = (FRACTION_RATE == null) ? (object)DBNull.Value : FRACTION_RATE;

                         _DECIMAL_PLACES = _cmdCommand.Parameters.Add("P_DECIMAL_PLACES", OracleDbType.Int32);
                        _DECIMAL_PLACES.Direction = ParameterDirection.Input;
                        // The Int32 parameter receives the boxed int, for example 2 decimal
                        // places, or DBNull when no value is given.
                        _DECIMAL_PLACES.Value = (DECIMAL_PLACES == null) ? (object)DBNull.Value : DECIMAL_PLACES;

                        _FORMAT_MASK = _cmdCommand.Parameters.Add("P_FORMAT_MASK", OracleDbType.Varchar2);
                        _FORMAT_MASK.Direction = ParameterDirection.Input;
                        _FORMAT_MASK.Value = FORMAT_MASK == null ? DBNull.Value : (object)FORMAT_MASK;

                        _FORMAT_MASK_NG = _cmdCommand.Parameters.Add("P_FORMAT_MASK_NG", OracleDbType.Varchar2);
                        _FORMAT_MASK_NG.Direction = ParameterDirection.Input;
                        _FORMAT_MASK_NG.Value = FORMAT_MASK_NG == null ? DBNull.Value : (object)FORMAT_MASK_NG;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // No output parameters are declared, so nothing is read back after the
                        // procedure runs.
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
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

        //UPDATE ---- BY ID
        public void UpdateByID(String CODE, String NAME, String NAME2, String SIGN, String FRACTION_NAME, String FRACTION_NAME2, String FRACTION_SIGN, Nullable<decimal> FRACTION_RATE, Nullable<int> DECIMAL_PLACES, String FORMAT_MASK, String FORMAT_MASK_NG, Nullable<int> ID)
        {
            // Takes the same fields as Update plus P_ID. With BindByName set, adding P_ID first
            // has no effect on how the procedure receives it.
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
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_CURRENCIES_UPDATE_BY_ID";

                        //DECLARATION
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        // ID is boxed directly, so a null ID reaches the parameter as a null
                        // reference rather than as DBNull.
                        _ID.Value = ID;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2 == null ? DBNull.Value : (object)NAME2;

                        _SIGN = _cmdCommand.Parameters.Add("P_SIGN", OracleDbType.Varchar2);
                        _SIGN.Direction = ParameterDirection.Input;
                        _SIGN.Value = SIGN == null ? DBNull.Value : (object)SIGN;

                        _FRACTION_NAME = _cmdCommand.Parameters.Add("P_FRACTION_NAME", OracleDbType.Varchar2);
                        _FRACTION_NAME.Direction = ParameterDirection.Input;
                        _FRACTION_NAME.Value = FRACTION_NAME == null ? DBNull.Value : (object)FRACTION_NAME;

                        _FRACTION_NAME2 = _cmdCommand.Parameters.Add("P_FRACTION_NAME2", OracleDbType.Varchar2);
                        _FRACTION_NAME2.Direction = ParameterDirection.Input;
                        _FRACTION_NAME2.Value = FRACTION_NAME2 == null ? DBNull.Value : (object)FRACTION_NAME2;

                        _FRACTION_SIGN = _cmdCommand.Parameters.Add("P_FRACTION_SIGN", OracleDbType.Varchar2);
                        _FRACTION_SIGN.Direction = ParameterDirection.Input;
                        _FRACTION_SIGN.Value = FRACTION_SIGN == null ? DBNull.Value : (object)FRACTION_SIGN;

                        _FRACTION_RATE = _cmdCommand.Parameters.Add("P_FRACTION_RATE", OracleDbType.Decimal);
                        _FRACTION_RATE.Direction = ParameterDirection.Input;
                        _FRACTION_RATE.Value = (FRACTION_RATE == null) ? (object)DBNull.Value : FRACTION_RATE;

                        _DECIMAL_PLACES = _cmdCommand.Parameters.Add("P_DECIMAL_PLACES", OracleDbType.Int32);
                        _DECIMAL_PLACES.Direction = ParameterDirection.Input;
                        _DECIMAL_PLACES.Value = (DECIMAL_PLACES == null) ? (object)DBNull.Value : DECIMAL_PLACES;

                        _FORMAT_MASK = _cmdCommand.Parameters.Add("P_FORMAT_MASK", OracleDbType.Varchar2);
                        _FORMAT_MASK.Direction = ParameterDirection.Input;
                        _FORMAT_MASK.Value = FORMAT_MASK == null ? DBNull.Value : (object)FORMAT_MASK;

                        _FORMAT_MASK_NG = _cmdCommand.Parameters.Add("P_FORMAT_MASK_NG", OracleDbType.Varchar2);
                        _FORMAT_MASK_NG.Direction = ParameterDirection.Input;
                        _FORMAT_MASK_NG.Value = FORMAT_MASK_NG == null ? DBNull.Value : (object)FORMAT_MASK_NG;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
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
        /// Read once per instance when the object is created; every method copies it into its new
        /// connection.
        /// </summary>
        string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.OracleConnectionString;
        /// <summary>
        /// Error-message output handle: Delete binds it to P_ERR_MSG and Insert to P_ERROR_MSG.
        /// </summary>
        private OracleParameter _ERR_MSG;
        /// <summary>
        /// The connection, command, reader and adapter fields are replaced at the start of every
        /// method, so they describe only the most recent call.
        /// </summary>
        OracleConnection _conConnection;
        OracleCommand _cmdCommand;
        /// <summary>
        /// Set by Load, LoadByID and LoadAll; only LoadAll hands its reader to the caller.
        /// </summary>
        OracleDataReader _dtrDataReader;
        OracleDataAdapter _dataAdapter;
        //DECLARAÇÕES
        private OracleParameter _RefCursor;
        private OracleParameter _CODE;
        /// <summary>
        /// Only Insert assigns this field, for the P_ERROR_CODE output.
        /// </summary>
        private OracleParameter _ERR_CODE;
        private OracleParameter _NAME;
        private OracleParameter _NAME2;
        private OracleParameter _SIGN;
        private OracleParameter _FRACTION_NAME;
        private OracleParameter _FRACTION_NAME2;
        private OracleParameter _FRACTION_SIGN;
        private OracleParameter _FRACTION_RATE;
        private OracleParameter _DECIMAL_PLACES;
        private OracleParameter _FORMAT_MASK;
        private OracleParameter _FORMAT_MASK_NG;
        /// <summary>
        /// An output in Insert and an input in LoadByID and UpdateByID.
        /// </summary>
        private OracleParameter _ID;
    }
}
