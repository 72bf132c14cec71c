/*
 * Runs stored procedures over currency rows in SQL Server. It can search into a DataSet, load one
 * row by code or by integer ID into ref arguments, return an open reader over all rows, insert,
 * update by code or by ID, and delete by code. Each method builds its own SqlConnection and
 * SqlCommand, stores them in instance fields, binds named input parameters and opens the
 * connection just before executing. No call needs another to run first. Because the connection,
 * command, reader and parameter fields are shared, an instance should serve one call at a time.
 */
using JalvoTro.DAL;
using System;
using System.Data;
using System.Data.SqlClient;

namespace Organizations.DAL.DataBase
{
    //This is a class which represents the CURRENCIES DAL:SQL
    class CURRENCIES_DAL_SQL 
    {
        #region Class Data Members

        /// <summary>
        /// Read once when the instance is created, and every connection this instance opens uses
        /// it, so a later change to UtilitiesDAL.SQLConnectionString reaches only new instances.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.SQLConnectionString;
        /// <summary>
        /// Replaced at the start of every method, so the connection, command, reader and adapter
        /// fields hold only the objects of the most recent call.
        /// </summary>
        private SqlConnection _conConnection;
        private SqlCommand _cmdCommand;
        /// <summary>
        /// Set only by Load, LoadByID and LoadAll; LoadAll hands this same reader to its caller.
        /// </summary>
        private SqlDataReader _dtrDataReader;
        private SqlDataAdapter _dataAdapter;

        /// <summary>
        /// Each parameter field holds the SqlParameter added by whichever method ran last; no
        /// method reads a parameter field set by a different method.
        /// </summary>
        private SqlParameter _CODE;
        private SqlParameter _NAME;
        private SqlParameter _NAME2;
        private SqlParameter _SIGN;
        private SqlParameter _FRACTION_NAME;
        private SqlParameter _FRACTION_NAME2;
        private SqlParameter _FRACTION_SIGN;
        private SqlParameter _FRACTION_RATE;
        private SqlParameter _DECIMAL_PLACES;
        private SqlParameter _FORMAT_MASK;
        private SqlParameter _FORMAT_MASK_NG;
        /// <summary>
        /// Bound as SqlDbType.Int and used only by LoadByID and UpdateByID.
        /// </summary>
        private SqlParameter _ID;

        #endregion

        #region Loading Data
        /// <summary>
        /// Runs CRG_CURRENCIES_BYSEARCH and fills a new DataSet. Each filter that is null or empty
        /// is sent as DBNull, so a call with all three empty passes three NULLs, and the procedure
        /// decides which rows that returns.
        /// </summary>
        public DataSet LoadBySearch(string strCurrName, string strFractionName, string strSign)
        {
            DataSet dsDataSetObject = new DataSet();
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CRG_CURRENCIES_BYSEARCH";
            // These NVarChar parameters have no explicit size, so ADO.NET infers the size from the
            // length of each bound value.
            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            // string.IsNullOrEmpty treats both null and "" as no filter, but whitespace such as "
            // " is still sent as text.
            _NAME.Value = (string.IsNullOrEmpty(strCurrName) ? (object)DBNull.Value : strCurrName);
            _FRACTION_NAME = _cmdCommand.Parameters.Add("@FRACTION_NAME", SqlDbType.NVarChar);
            _FRACTION_NAME.Direction = ParameterDirection.Input;
            _FRACTION_NAME.Value = string.IsNullOrEmpty(strFractionName) ? (object)DBNull.Value : strFractionName;
            _SIGN = _cmdCommand.Parameters.Add("@SIGN", SqlDbType.NVarChar);
            _SIGN.Direction = ParameterDirection.Input;
            _SIGN.Value = string.IsNullOrEmpty(strSign) ? (object)DBNull.Value : strSign;
            // The connection is opened before Fill, so Fill leaves it open, and the explicit Close
            // below is what releases it.
            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            // The second argument names the DataTable, so callers find the rows in
            // dsDataSetObject.Tables["CRG_CURRENCIES"].
            _dataAdapter.Fill(dsDataSetObject, "CRG_CURRENCIES");
            _conConnection.Close();
            return dsDataSetObject;
        }

        /// <summary>
        /// Deletes the currency with the given CODE and returns an empty string on success. If the
        /// delete fails with the SQL error number held in UtilitiesDAL.ForeignKeyErrorNumber, it
        /// returns a message id instead of throwing, so a non-empty result marks that case.
        /// </summary>
        public string Delete(string CODE)
        {
            string strErrorMsgId = string.Empty;
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CRG_CURRENCIES_Delete";
                _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.NVarChar);
                _CODE.Direction = ParameterDirection.Input;
                _CODE.Value = CODE;
                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
                _conConnection.Close();
            }
            catch (SqlException Ex)
            {
                if (Ex.Number == UtilitiesDAL.ForeignKeyErrorNumber)
                {
                    // TableName.CRG_CURRENCIES.ToString() yields the enum member name, so the
                    // returned id is ErrMsgCannotDeleteFromTableCRG_CURRENCIES.
                    strErrorMsgId = "ErrMsgCannotDeleteFromTable" + UtilitiesDAL.TableName.CRG_CURRENCIES.ToString();
                }
                else
                {
                    // Any other SqlException leaves the method, and exceptions of other types are
                    // not caught here at all.
                    throw Ex;
                }
            }
            finally
            {
                // Runs on every path, including after the rethrow, so the connection is disposed
                // whether or not Close was reached.
                _conConnection.Dispose();
            }
            return strErrorMsgId;
        }

        public string Insert(string CODE, string NAME, string NAME2, string SIGN, string FRACTION_NAME, string FRACTION_NAME2, string FRACTION_SIGN, Nullable<decimal> FRACTION_RATE, Nullable<int> DECIMAL_PLACES, string FORMAT_MASK, string FORMAT_MASK_NG, out Nullable<int> ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CRG_CURRENCIES_INSERT";
            // CODE and NAME are bound as given, without the null-to-DBNull substitution used for
            // the other text arguments below.
            _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.NVarChar);
            _CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE;
            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;
            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            // Only null becomes DBNull, so an empty string is stored as an empty string; this
            // differs from LoadBySearch, where "" also means NULL.
            _NAME2.Value = ((NAME2 == null) ? (object)DBNull.Value : NAME2);
            _SIGN = _cmdCommand.Parameters.Add("@SIGN", SqlDbType.NVarChar);
            _SIGN.Direction = ParameterDirection.Input;
            _SIGN.Value = ((SIGN == null) ? (object)DBNull.Value : SIGN);
            _FRACTION_NAME = _cmdCommand.Parameters.Add("@FRACTION_NAME", SqlDbType.NVarChar);
            _FRACTION_NAME.Direction = ParameterDirection.Input;
            _FRACTION_NAME.Value = ((FRACTION_NAME == null) ? (object)DBNull.Value : FRACTION_NAME);
            _FRACTION_NAME2 = _cmdCommand.Parameters.Add("@FRACTION_NAME2", SqlDbType.NVarChar);
            _FRACTION_NAME2.Direction = ParameterDirection.Input;
            _FRACTION_NAME2.Value = ((FRACTION_NAME2 == null) ? (object)DBNull.Value : FRACTION_NAME2);
            _FRACTION_SIGN = _cmdCommand.Parameters.Add("@FRACTION_SIGN", SqlDbType.NVarChar);
            _FRACTION_SIGN.Direction = ParameterDirection.Input;
            _FRACTION_SIGN.Value = ((FRACTION_SIGN == null) ? (object)DBNull.Value : FRACTION_SIGN);
            // FRACTION_RATE is declared as SqlDbType.Decimal, matching the decimal argument, so
            // its fractional part is kept.
            _FRACTION_RATE = _cmdCommand.Parameters.Add("@FRACTION_RATE", SqlDbType.Decimal);
            _FRACTION_RATE.Direction = ParameterDirection.Input;
            // A nullable with a value is unwrapped and sent as that value, so FRACTION_RATE = 100m
            // is sent as 100; a nullable without a value is sent as DBNull.
            _FRACTION_RATE.Value = ((FRACTION_RATE != null) ? (object)FRACTION_RATE.Value : DBNull.Value);
            _DECIMAL_PLACES = _cmdCommand.Parameters.Add("@DECIMAL_PLACES", SqlDbType.Int);
            _DECIMAL_PLACES.Direction = ParameterDirection.Input;
            _DECIMAL_PLACES.Value = ((DECIMAL_PLACES != null) ? (object)DECIMAL_PLACES.Value : DBNull.Value);
            _FORMAT_MASK = _cmdCommand.Parameters.Add("@FORMAT_MASK", SqlDbType.NVarChar);
            _FORMAT_MASK.Direction = ParameterDirection.Input;
            _FORMAT_MASK.Value = ((FORMAT_MASK == null) ? (object)DBNull.Value : FORMAT_MASK);
            _FORMAT_MASK_NG = _cmdCommand.Parameters.Add("@FORMAT_MASK_NG", SqlDbType.NVarChar);
            _FORMAT_MASK_NG.Direction = ParameterDirection.Input;
            _FORMAT_MASK_NG.Value = ((FORMAT_MASK_NG == null) ? (object)DBNull.Value : FORMAT_MASK_NG);
            // Opened before the try, so the finally below covers only the ExecuteScalar call.
            _conConnection.Open();
            try
            {
                // If the procedure returns no row, ExecuteScalar yields null and Convert.ToInt32
                // turns it into 0, so ID becomes 0 rather than null. A DBNull scalar makes
                // Convert.ToInt32 throw InvalidCastException instead.
                ID = Convert.ToInt32(_cmdCommand.ExecuteScalar());
            }
            finally
            {
                // The command object is still usable after its connection is disposed, which the
                // return statement below depends on when it reads a parameter.
                _conConnection.Close();
                _conConnection.Dispose();
            }

            // Reads the parameter collection, not the database, so the result is simply CODE; a
            // null CODE would make ToString throw NullReferenceException.
            return _cmdCommand.Parameters["@CODE"].Value.ToString();
        }

        /// <summary>
        /// Looks up one currency by the incoming CODE through CRG_CURRENCIES_Load and overwrites
        /// the ref arguments from the first row. If no row comes back, every ref argument keeps the
        /// value the caller passed, so callers must check or reset those values to tell a miss from
        /// a hit.
        /// </summary>
        public void Load(ref string CODE, ref string NAME, ref string NAME2, ref string SIGN, ref string FRACTION_NAME, ref string FRACTION_NAME2, ref string FRACTION_SIGN, ref Nullable<decimal> FRACTION_RATE, ref Nullable<int> DECIMAL_PLACES, ref string FORMAT_MASK, ref string FORMAT_MASK_NG, ref Nullable<int> ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CRG_CURRENCIES_Load";
            _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.NVarChar);
            _CODE.Direction = ParameterDirection.Input;
            // Only CODE is read from the arguments; the incoming values of the other ref arguments
            // matter only when no row is found.
            _CODE.Value = CODE;
            _conConnection.Open();
            // CloseConnection ties the connection to the reader, so closing the reader below also
            // closes the connection.
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            if (_dtrDataReader.HasRows)
            {
                // Only the first row is read, and any further rows are ignored.
                _dtrDataReader.Read();
                // Convert.ToString turns a DBNull CODE or NAME into an empty string instead of
                // throwing.
                CODE = Convert.ToString(_dtrDataReader["CODE"]);
                NAME = Convert.ToString(_dtrDataReader["NAME"]);
                // Optional text columns come back as "" for NULL, never as null. Saving these
                // values again through Insert or Update therefore stores empty strings where NULL
                // was, because those methods map only null to DBNull.
                NAME2 = ((_dtrDataReader["NAME2"] != DBNull.Value) ? (string)_dtrDataReader["NAME2"] : "");
                SIGN = ((_dtrDataReader["SIGN"] != DBNull.Value) ? (string)_dtrDataReader["SIGN"] : "");
                FRACTION_NAME = ((_dtrDataReader["FRACTION_NAME"] != DBNull.Value) ? (string)_dtrDataReader["FRACTION_NAME"] : "");
                FRACTION_NAME2 = ((_dtrDataReader["FRACTION_NAME2"] != DBNull.Value) ? (string)_dtrDataReader["FRACTION_NAME2"] : "");
                FRACTION_SIGN = ((_dtrDataReader["FRACTION_SIGN"] != DBNull.Value) ? (string)_dtrDataReader["FRACTION_SIGN"] : "");
                // Numeric columns keep NULL distinct by becoming null, so a NULL DECIMAL_PLACES
                // leaves the argument without a value rather than setting it to 0.
                if (_dtrDataReader["FRACTION_RATE"] != DBNull.Value)
                    FRACTION_RATE = Convert.ToDecimal(_dtrDataReader["FRACTION_RATE"]);
                else
                    FRACTION_RATE = null;
                if (_dtrDataReader["DECIMAL_PLACES"] != DBNull.Value)
                    DECIMAL_PLACES = Convert.ToInt32(_dtrDataReader["DECIMAL_PLACES"]);
                else
                    DECIMAL_PLACES = null;
                FORMAT_MASK = ((_dtrDataReader["FORMAT_MASK"] != DBNull.Value) ? (string)_dtrDataReader["FORMAT_MASK"] : "");
                FORMAT_MASK_NG = ((_dtrDataReader["FORMAT_MASK_NG"] != DBNull.Value) ? (string)_dtrDataReader["FORMAT_MASK_NG"] : "");
                if (_dtrDataReader["ID"] != DBNull.Value)
                    ID = Convert.ToInt32(_dtrDataReader["ID"]);
                else
                    ID = null;
            }
            // Closing the reader also closes the connection because of CloseConnection; the Close
            // and Dispose calls that follow release the connection object.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
            _conConnection.Close();
            _conConnection.Dispose();
        }

        /// <summary>
        /// Uses the same column mapping as Load, but the row is chosen by the incoming ID through
        /// CRG_CURRENCIES_LOAD_BY_ID and CODE is an output. One call can therefore turn an ID into
        /// its code and the rest of the row.
        /// </summary>
        public void LoadByID(ref string CODE, ref string NAME, ref string NAME2, ref string SIGN, ref string FRACTION_NAME, ref string FRACTION_NAME2, ref string FRACTION_SIGN, ref Nullable<decimal> FRACTION_RATE, ref Nullable<int> DECIMAL_PLACES, ref string FORMAT_MASK, ref string FORMAT_MASK_NG, ref Nullable<int> ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CRG_CURRENCIES_LOAD_BY_ID";
            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            // ID is boxed directly: 7 is sent as 7, but a Nullable<int> without a value boxes to a
            // null reference rather than DBNull.Value, unlike the nullable arguments of Insert and
            // Update.
            _ID.Value = ID;
            _conConnection.Open();
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            if (_dtrDataReader.HasRows)
            {
                _dtrDataReader.Read();
                CODE = Convert.ToString(_dtrDataReader["CODE"]);
                NAME = Convert.ToString(_dtrDataReader["NAME"]);
                NAME2 = ((_dtrDataReader["NAME2"] != DBNull.Value) ? (string)_dtrDataReader["NAME2"] : "");
                SIGN = ((_dtrDataReader["SIGN"] != DBNull.Value) ? (string)_dtrDataReader["SIGN"] : "");
                FRACTION_NAME = ((_dtrDataReader["FRACTION_NAME"] != DBNull.Value) ? (string)_dtrDataReader["FRACTION_NAME"] : "");
                FRACTION_NAME2 = ((_dtrDataReader["FRACTION_NAME2"] != DBNull.Value) ? (string)_dtrDataReader["FRACTION_NAME2"] : "");
                FRACTION_SIGN = ((_dtrDataReader["FRACTION_SIGN"] != DBNull.Value) ? (string)_dtrDataReader["FRACTION_SIGN"] : "");
                if (_dtrDataReader["FRACTION_RATE"] != DBNull.Value)
                    FRACTION_RATE = Convert.ToDecimal(_dtrDataReader["FRACTION_RATE"]);
                else
                    FRACTION_RATE = null;
                if (_dtrDataReader["DECIMAL_PLACES"] != DBNull.Value)
                    DECIMAL_PLACES = Convert.ToInt32(_dtrDataReader["DECIMAL_PLACES"]);
                else
                    DECIMAL_PLACES = null;
                FORMAT_MASK = ((_dtrDataReader["FORMAT_MASK"] != DBNull.Value) ? (string)_dtrDataReader["FORMAT_MASK"] : "");
                FORMAT_MASK_NG = ((_dtrDataReader["FORMAT_MASK_NG"] != DBNull.Value) ? (string)_dtrDataReader["FORMAT_MASK_NG"] : "");
                // ID is read back from the row as well, so after a hit it holds the database
                // value.
                if (_dtrDataReader["ID"] != DBNull.Value)
                    ID = Convert.ToInt32(_dtrDataReader["ID"]);
                else
                    ID = null;
            }
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
            _conConnection.Close();
            _conConnection.Dispose();
        }

        /// <summary>
        /// Returns an open SqlDataReader over CRG_CURRENCIES_Load_All without reading from it.
        /// Because of CloseConnection, the caller owns the reader, and the connection stays open
        /// until the caller closes or disposes it.
        /// </summary>
        public SqlDataReader LoadAll()
        {
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CRG_CURRENCIES_Load_All";
                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception e)
            {
                // Cleanup runs only when the failure came after Open succeeded, and the command is
                // disposed only in that branch.
                if (_conConnection.State.Equals(ConnectionState.Open))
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
                // The new Exception keeps e's message and e's InnerException but not e itself, so
                // a caller catching SqlException will not catch it here and the original stack
                // trace is not attached.
                throw new Exception(e.Message, e.InnerException);
            }
        }

        #endregion

        #region Updating the Database
        /// <summary>
        /// Sends every column to CRG_CURRENCIES_Update. There is no ID parameter, unlike
        /// UpdateByID, and the text and nullable arguments are mapped to DBNull the same way as in
        /// Insert.
        /// </summary>
        public void Update(string CODE, string NAME, string NAME2, string SIGN, string FRACTION_NAME, string FRACTION_NAME2, string FRACTION_SIGN, Nullable<decimal> FRACTION_RATE, Nullable<int> DECIMAL_PLACES, string FORMAT_MASK, string FORMAT_MASK_NG)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CRG_CURRENCIES_Update";
            _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.NVarChar);
            _CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE;
            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;
            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            _NAME2.Value = ((NAME2 == null) ? (object)DBNull.Value : NAME2);
            _SIGN = _cmdCommand.Parameters.Add("@SIGN", SqlDbType.NVarChar);
            _SIGN.Direction = ParameterDirection.Input;
            _SIGN.Value = ((SIGN == null) ? (object)DBNull.Value : SIGN);
            _FRACTION_NAME = _cmdCommand.Parameters.Add("@FRACTION_NAME", SqlDbType.NVarChar);
            _FRACTION_NAME.Direction = ParameterDirection.Input;
            _FRACTION_NAME.Value = ((FRACTION_NAME == null) ? (object)DBNull.Value : FRACTION_NAME);
            _FRACTION_NAME2 = _cmdCommand.Parameters.Add("@FRACTION_NAME2", SqlDbType.NVarChar);
            _FRACTION_NAME2.Direction = ParameterDirection.Input;
            _FRACTION_NAME2.Value = ((FRACTION_NAME2 == null) ? (object)DBNull.Value : FRACTION_NAME2);
            _FRACTION_SIGN = _cmdCommand.Parameters.Add("@FRACTION_SIGN", SqlDbType.NVarChar);
            _FRACTION_SIGN.Direction = ParameterDirection.Input;
            _FRACTION_SIGN.Value = ((FRACTION_SIGN == null) ? (object)DBNull.Value : FRACTION_SIGN);
            // FRACTION_RATE is declared as SqlDbType.Decimal, matching the decimal argument, so
            // its fractional part is kept.
            _FRACTION_RATE = _cmdCommand.Parameters.Add("@FRACTION_RATE", SqlDbType.Decimal);
            _FRACTION_RATE.Direction = ParameterDirection.Input;
            _FRACTION_RATE.Value = ((FRACTION_RATE != null) ? (object)FRACTION_RATE.Value : DBNull.Value);
            _DECIMAL_PLACES = _cmdCommand.Parameters.Add("@DECIMAL_PLACES", SqlDbType.Int);
            _DECIMAL_PLACES.Direction = ParameterDirection.Input;
            _DECIMAL_PLACES.Value = ((DECIMAL_PLACES != null) ? (object)DECIMAL_PLACES.Value : DBNull.Value);
            _FORMAT_MASK = _cmdCommand.Parameters.Add("@FORMAT_MASK", SqlDbType.NVarChar);
            _FORMAT_MASK.Direction = ParameterDirection.Input;
            _FORMAT_MASK.Value = ((FORMAT_MASK == null) ? (object)DBNull.Value : FORMAT_MASK);
            _FORMAT_MASK_NG = _cmdCommand.Parameters.Add("@FORMAT_MASK_NG", SqlDbType.NVarChar);
            _FORMAT_MASK_NG.Direction = ParameterDirection.Input;
            _FORMAT_MASK_NG.Value = ((FORMAT_MASK_NG == null) ? (object)DBNull.Value : FORMAT_MASK_NG);
            _conConnection.Open();
            // The affected-row count is discarded, so an update that matches no row returns
            // normally.
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();
        }

        public void UpdateByID(string CODE, string NAME, string NAME2, string SIGN, string FRACTION_NAME, string FRACTION_NAME2, string FRACTION_SIGN, Nullable<decimal> FRACTION_RATE, Nullable<int> DECIMAL_PLACES, string FORMAT_MASK, string FORMAT_MASK_NG, Nullable<int> ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CRG_CURRENCIES_UPDATE_BY_ID";
            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            // As in LoadByID, the nullable ID is boxed directly, so an ID without a value becomes
            // a null reference rather than DBNull.Value.
            _ID.Value = ID;
            // A stored procedure's parameters are passed by name, so adding @ID before @CODE does
            // not need to match the order in which the procedure declares them.
            _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.NVarChar);
            _CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE;
            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;
            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            _NAME2.Value = ((NAME2 == null) ? (object)DBNull.Value : NAME2);
            _SIGN = _cmdCommand.Parameters.Add("@SIGN", SqlDbType.NVarChar);
            _SIGN.Direction = ParameterDirection.Input;
            _SIGN.Value = ((SIGN == null) ? (object)DBNull.Value : SIGN);
            _FRACTION_NAME = _cmdCommand.Parameters.Add("@FRACTION_NAME", SqlDbType.NVarChar);
            _FRACTION_NAME.Direction = ParameterDirection.Input;
            _FRACTION_NAME.Value = ((FRACTION_NAME == null) ? (object)DBNull.Value : FRACTION_NAME);
            _FRACTION_NAME2 = _cmdCommand.Parameters.Add("@FRACTION_NAME2", SqlDbType.NVarChar);
            _FRACTION_NAME2.Direction = ParameterDirection.Input;
            _FRACTION_NAME2.Value = ((FRACTION_NAME2 == null) ? (object)DBNull.Value : FRACTION_NAME2);
            _FRACTION_SIGN = _cmdCommand.Parameters.Add("@FRACTION_SIGN", SqlDbType.NVarChar);
            _FRACTION_SIGN.Direction = ParameterDirection.Input;
            _FRACTION_SIGN.Value = ((FRACTION_SIGN == null) ? (object)DBNull.Value : FRACTION_SIGN);
            // FRACTION_RATE is declared as SqlDbType.Decimal, matching the decimal argument, so
            // its fractional part is kept.
            _FRACTION_RATE = _cmdCommand.Parameters.Add("@FRACTION_RATE", SqlDbType.Decimal);
            _FRACTION_RATE.Direction = ParameterDirection.Input;
            _FRACTION_RATE.Value = ((FRACTION_RATE != null) ? (object)FRACTION_RATE.Value : DBNull.Value);
            _DECIMAL_PLACES = _cmdCommand.Parameters.Add("@DECIMAL_PLACES", SqlDbType.Int);
            _DECIMAL_PLACES.Direction = ParameterDirection.Input;
            _DECIMAL_PLACES.Value = ((DECIMAL_PLACES != null) ? (object)DECIMAL_PLACES.Value : DBNull.Value);
            _FORMAT_MASK = _cmdCommand.Parameters.Add("@FORMAT_MASK", SqlDbType.NVarChar);
            _FORMAT_MASK.Direction = ParameterDirection.Input;
            _FORMAT_MASK.Value = ((FORMAT_MASK == null) ? (object)DBNull.Value : FORMAT_MASK);
            _FORMAT_MASK_NG = _cmdCommand.Parameters.Add("@FORMAT_MASK_NG", SqlDbType.NVarChar);
            _FORMAT_MASK_NG.Direction = ParameterDirection.Input;
            _FORMAT_MASK_NG.Value = ((FORMAT_MASK_NG == null) ? (object)DBNull.Value : FORMAT_MASK_NG);
            _conConnection.Open();
            // The affected-row count is discarded here too, so an ID that matches no row goes
            // unreported.
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();
        }
        #endregion
    }
}
