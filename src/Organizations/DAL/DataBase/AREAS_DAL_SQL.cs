/*
 * Runs the stored procedures for area records, which are identified by a code, a country code and
 * a city code, and also carry a separate numeric ID. Each public method first replaces the
 * instance's connection and command fields with new objects. It then binds its inputs as
 * stored-procedure parameters and executes. Inserts, updates and deletes run to completion and
 * close the connection. Single-record loads copy the first returned row into the caller's ref
 * arguments. List loads return an open SqlDataReader that still owns its connection. Because every
 * call overwrites the shared fields, one instance should not run two calls at the same time.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using JalvoTro.DAL;


namespace Organizations.DAL.DataBase
{
    internal class AREAS_DAL_SQL
    {
        /// <summary>
        /// Read once when the instance is created, so every call made through this instance uses
        /// the same connection string.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.SQLConnectionString;
        /// <summary>
        /// The connection, command and reader below are shared by all methods and reassigned at the
        /// start of each call, so they refer only to the most recent call's objects.
        /// </summary>
        private SqlConnection _conConnection;
        private SqlCommand _cmdCommand;
        private SqlDataReader _dtrDataReader;
        private SqlParameter _CODE;
        private SqlParameter _CRG_CNT_CODE;
        private SqlParameter _CRG_CTY_CODE;
        private SqlParameter _NAME;
        private SqlParameter _NAME2;
        private SqlParameter _ID;

        /// <summary>
        /// Passes all five columns to the insert procedure. ID receives the first column of the
        /// first row the procedure returns.
        /// </summary>
        public int Insert(int CODE, string CRG_CNT_CODE, int CRG_CTY_CODE,
          string NAME, string NAME2, out int? ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CRG_AREAS_INSERT";
            //Input Parameters
            _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.Int);
            _CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE;

            _CRG_CNT_CODE = _cmdCommand.Parameters.Add("@CRG_CNT_CODE", SqlDbType.NVarChar);
            _CRG_CNT_CODE.Direction = ParameterDirection.Input;
            _CRG_CNT_CODE.Value = CRG_CNT_CODE;

            _CRG_CTY_CODE = _cmdCommand.Parameters.Add("@CRG_CTY_CODE", SqlDbType.Int);
            _CRG_CTY_CODE.Direction = ParameterDirection.Input;
            _CRG_CTY_CODE.Value = CRG_CTY_CODE;

            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;

            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            // A null NAME2 is sent as a database NULL. An empty string is sent as an empty string,
            // not as NULL.
            _NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;
             

            _conConnection.Open();

            // ExecuteScalar returns null when the procedure yields no rows, and Convert.ToInt32
            // turns that into 0, so ID becomes 0 rather than null in that case. A NULL value in
            // the first column makes Convert.ToInt32 throw instead.
            ID = Convert.ToInt32(_cmdCommand.ExecuteScalar());
            _conConnection.Close();

            // @CODE is input-only, so its Value is still the CODE argument set above, and this
            // returns that argument as an int.
            return Convert.ToInt32(_cmdCommand.Parameters["@CODE"].Value);
        }

        /// <summary>
        /// Looks up one area by its three key values and overwrites all six ref arguments from the
        /// first row. When nothing matches, the arguments keep the values the caller passed in.
        /// </summary>
        public void Load(ref int CODE, ref string CRG_CNT_CODE,
                                    ref int CRG_CTY_CODE, ref string NAME, ref string NAME2,ref int? ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CRG_AREAS_Load";

            //Input Parameters
            _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.NVarChar);
            _CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE;

            _CRG_CNT_CODE = _cmdCommand.Parameters.Add("@CRG_CNT_CODE", SqlDbType.NVarChar);
            _CRG_CNT_CODE.Direction = ParameterDirection.Input;
            _CRG_CNT_CODE.Value = CRG_CNT_CODE;

            _CRG_CTY_CODE = _cmdCommand.Parameters.Add("@CRG_CTY_CODE", SqlDbType.NVarChar);
            _CRG_CTY_CODE.Direction = ParameterDirection.Input;
            _CRG_CTY_CODE.Value = CRG_CTY_CODE;

            _conConnection.Open();

            // With CloseConnection, closing the reader also closes the connection that was opened
            // just above.
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

            // Only the first row is read, even when the procedure returns more than one.
            if (_dtrDataReader.HasRows)
            {
                _dtrDataReader.Read();
                CODE = Convert.ToInt32(_dtrDataReader["CODE"]);
                CRG_CNT_CODE = Convert.ToString(_dtrDataReader["CRG_CNT_CODE"]);
                CRG_CTY_CODE = Convert.ToInt32(_dtrDataReader["CRG_CTY_CODE"]);
                NAME = Convert.ToString(_dtrDataReader["NAME"]);
                // A stored NULL comes back as an empty string. So an area inserted with NAME2 =
                // null loads with NAME2 = "", not null.
                NAME2 = (_dtrDataReader["NAME2"] != DBNull.Value) ? (string)_dtrDataReader["NAME2"] : "";
                // Unlike NAME2, a NULL ID is kept as null in the nullable int.
                ID = (_dtrDataReader["ID"] != DBNull.Value) ? Convert.ToInt32(_dtrDataReader["ID"]) : (int?)null;
            }
            // The reader is closed and disposed on the no-row path as well, which releases the
            // connection through CloseConnection.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
            _conConnection.Close();
            _conConnection.Dispose();
        }



        /// <summary>
        /// Same row mapping as Load, but the lookup sends only the caller's current ID value. A
        /// null ID goes into the parameter as a null Value.
        /// </summary>
        public void LoadByID(ref int CODE, ref string CRG_CNT_CODE,
                    ref int CRG_CTY_CODE, ref string NAME, ref string NAME2, ref int? ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CRG_AREAS_LOAD_BY_ID";

            //Input Parameters
            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.NVarChar);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;
             

            _conConnection.Open();

            // When no row is found, every ref argument, including ID, is left as it was passed in.
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

            if (_dtrDataReader.HasRows)
            {
                _dtrDataReader.Read();
                CODE = Convert.ToInt32(_dtrDataReader["CODE"]);
                CRG_CNT_CODE = Convert.ToString(_dtrDataReader["CRG_CNT_CODE"]);
                CRG_CTY_CODE = Convert.ToInt32(_dtrDataReader["CRG_CTY_CODE"]);
                NAME = Convert.ToString(_dtrDataReader["NAME"]);
                NAME2 = (_dtrDataReader["NAME2"] != DBNull.Value) ? (string)_dtrDataReader["NAME2"] : "";
                ID = (_dtrDataReader["ID"] != DBNull.Value) ? Convert.ToInt32(_dtrDataReader["ID"]) : (int?)null;
            }
            _dtrDataReader.Close();
            _conConnection.Close();
        }
        /// <summary>
        /// Returns an open reader over all areas. The caller must close it, because closing the
        /// reader is what closes the connection.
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
                _cmdCommand.CommandText = "CRG_AREAS_Load_All";

                
                _conConnection.Open();

                // The connection stays open after this method returns and is released only when
                // the caller closes the reader.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception Ex)
            {
                // On failure the connection is closed, and any reader still in the field is
                // closed. The error is then rethrown as a plain Exception with only the original
                // message.
                _conConnection.Close();
                if (_dtrDataReader != null)
                    _dtrDataReader.Close();
                throw new Exception(Ex.Message);
            }
        }
        /// <summary>
        /// Sends the three key values together with both names. NAME2 follows the same null-to-NULL
        /// rule as Insert, and nothing is read back.
        /// </summary>
        public void Update(int CODE, string CRG_CNT_CODE, int CRG_CTY_CODE,
                                             string NAME, string NAME2)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CRG_AREAS_Update";

            //Input Parameters
            _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.Int);
            _CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE;

            _CRG_CNT_CODE = _cmdCommand.Parameters.Add("@CRG_CNT_CODE", SqlDbType.NVarChar);
            _CRG_CNT_CODE.Direction = ParameterDirection.Input;
            _CRG_CNT_CODE.Value = CRG_CNT_CODE;

            _CRG_CTY_CODE = _cmdCommand.Parameters.Add("@CRG_CTY_CODE", SqlDbType.Int);
            _CRG_CTY_CODE.Direction = ParameterDirection.Input;
            _CRG_CTY_CODE.Value = CRG_CTY_CODE;

            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;

            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            _NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;
             
            _conConnection.Open();
            // The number of affected rows from ExecuteNonQuery is discarded, so a call that
            // updates no rows returns normally.
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();
        }



        /// <summary>
        /// Like Update, but it also sends the row's ID. That means a row found by ID can have its
        /// code columns changed by the same call.
        /// </summary>
        public void UpdateByID(int CODE, string CRG_CNT_CODE, int CRG_CTY_CODE,
                                  string NAME, string NAME2, int? ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CRG_AREAS_UPDATE_BY_ID";

            //Input Parameters
            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            // A null ID is bound as a null Value rather than converted to DBNull.
            _ID.Value = ID;

            _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.Int);
            _CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE;

            _CRG_CNT_CODE = _cmdCommand.Parameters.Add("@CRG_CNT_CODE", SqlDbType.NVarChar);
            _CRG_CNT_CODE.Direction = ParameterDirection.Input;
            _CRG_CNT_CODE.Value = CRG_CNT_CODE;

            _CRG_CTY_CODE = _cmdCommand.Parameters.Add("@CRG_CTY_CODE", SqlDbType.Int);
            _CRG_CTY_CODE.Direction = ParameterDirection.Input;
            _CRG_CTY_CODE.Value = CRG_CTY_CODE;

            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;

            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            _NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;
             
            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();
        }

        /// <summary>
        /// Returns an open reader over the areas for one city within one country. As with LoadAll,
        /// the caller closes the reader, and that closes the connection.
        /// </summary>
        public SqlDataReader LoadByCityCodeANDCountryCode(int iCityID, string strCountryCode)
        {
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CRG_AREAS_LOAD_By_CITIES";
                //Input Parameters

                _CRG_CTY_CODE = _cmdCommand.Parameters.Add("@CRG_CTY_CODE", SqlDbType.Int);
                _CRG_CTY_CODE.Direction = ParameterDirection.Input;
                _CRG_CTY_CODE.Value = iCityID;

                _CRG_CNT_CODE = _cmdCommand.Parameters.Add("@CRG_CNT_CODE", SqlDbType.NVarChar);
                _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                _CRG_CNT_CODE.Value = strCountryCode;

                _conConnection.Open();
                // On success the connection's lifetime passes to the returned reader. The catch
                // below runs only if opening or executing fails.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;

            }
            catch (Exception ExceptionRef)
            {
                // The connection and command are disposed only if the connection reached the Open
                // state. If Open itself failed, nothing is closed here.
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

                // The new Exception carries the original message and the original's own
                // InnerException, but not the original exception itself.
                throw new Exception(ExceptionRef.Message, ExceptionRef.InnerException);
            }
        }

        /// <summary>
        /// Returns string.Empty when the delete succeeds. When the constraint error described below
        /// occurs, it returns a message key built from a fixed prefix and the table name instead.
        /// </summary>
        public string Delete(int CODE, string CRG_CNT_CODE, int CRG_CTY_CODE)
        {
            string retMessage = string.Empty;
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CRG_AREAS_Delete";

                //Input Parameters
                _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.Int);
                _CODE.Direction = ParameterDirection.Input;
                _CODE.Value = CODE;

                _CRG_CNT_CODE = _cmdCommand.Parameters.Add("@CRG_CNT_CODE", SqlDbType.NVarChar);
                _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                _CRG_CTY_CODE = _cmdCommand.Parameters.Add("@CRG_CTY_CODE", SqlDbType.Int);
                _CRG_CTY_CODE.Direction = ParameterDirection.Input;
                _CRG_CTY_CODE.Value = CRG_CTY_CODE;

                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
                _conConnection.Close();
            }
            catch (SqlException ex)
            {
                // SQL Server error 547 is a constraint conflict, raised when other rows still
                // reference this area. It is reported to the caller as a message instead of an
                // exception. The connection opened above is closed first on this path.
                _conConnection.Close();
                // Any other SQL error is rethrown unchanged in type. Errors that are not
                // SqlException are not caught here at all.
                if (ex.Number == UtilitiesDAL.ForeignKeyErrorNumber)
                {
                    retMessage = "ErrMsgCannotDeleteFromTable" + UtilitiesDAL.TableName.CRG_AREAS;
                }
                else
                {
                    throw ex;
                }
            }

            // Callers tell success from a blocked delete by checking whether this string is empty.
            return retMessage;
        }

        /// <summary>
        /// Same pattern as LoadByCityCodeANDCountryCode, but the filter is the city code alone,
        /// with no country code.
        /// </summary>
        public SqlDataReader LoadByCityCode(int iCityID)
        {
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CRG_AREAS_LOAD_BY_CITY";
                //Input Parameters

                _CRG_CTY_CODE = _cmdCommand.Parameters.Add("@CRG_CTY_CODE", SqlDbType.Int);
                _CRG_CTY_CODE.Direction = ParameterDirection.Input;
                _CRG_CTY_CODE.Value = iCityID;

                _conConnection.Open();
                // The returned reader owns the open connection. Closing it is the only way the
                // connection is released on the success path.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;

            }
            catch (Exception ExceptionRef)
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

                throw new Exception(ExceptionRef.Message, ExceptionRef.InnerException);
            }
        }
    }
}
