/*
 * Reads and writes company image records in SQL Server by calling one stored procedure per
 * operation: insert, update, delete, load by ID, load all and search. Each public method builds a
 * fresh connection and command in the shared fields, binds its arguments as typed parameters, and
 * runs the procedure. Null strings and empty nullable ints are sent as DBNull.Value. Insert,
 * Update, Delete and Load open and close the connection themselves. LoadAll and Search return an
 * open reader, and the caller must close it to release the connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using JalvoTro.DAL;

namespace CoreComponents.Organizations.DAL_SQL
{
    /// <summary>
    /// Every call replaces the objects held in the connection, command, reader and parameter
    /// fields, so two overlapping calls on one instance would overwrite each other's objects.
    /// </summary>
    class COMPANIES_IMAGES_DAL_SQL
    {
        private SqlConnection _conConnection;
        private SqlCommand _cmdCommand;
        private SqlDataReader _dtrDataReader;
        private SqlDataAdapter _dataAdapter;

        private SqlParameter _ID;
        private SqlParameter _NAME;
        private SqlParameter _CODE;
        private SqlParameter _TYPE;
        private SqlParameter _URL;
        private SqlParameter _CRG_COM_ID;
        private SqlParameter _CAM_APP_ID;

        public int Insert(int ID, string NAME, string CODE, int TYPE, string URL, int CRG_COM_ID, int? CAM_APP_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CRG_COMPANIES_IMAGES_INSERT";

            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Output;
            _ID.Value = ID;

            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.VarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME != null ? (object)NAME : DBNull.Value;

            _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.VarChar);
            _CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE != null ? (object)CODE : DBNull.Value;

            _TYPE = _cmdCommand.Parameters.Add("@TYPE", SqlDbType.Int);
            _TYPE.Direction = ParameterDirection.Input;
            _TYPE.Value = TYPE;

            _URL = _cmdCommand.Parameters.Add("@URL", SqlDbType.VarChar);
            _URL.Direction = ParameterDirection.Input;
            // A null URL is sent as DBNull.Value.
            _URL.Value = URL != null ? (object)URL : DBNull.Value;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            // A CAM_APP_ID without a value is stored as a database NULL; for example, Insert(...,
            // 7, null) binds @CRG_COM_ID = 7 and @CAM_APP_ID = DBNull.Value.
            _CAM_APP_ID.Value = CAM_APP_ID.HasValue ? (object)CAM_APP_ID.Value : DBNull.Value;

            // The finally block closes the connection whether the procedure succeeds or throws.
            try
            {
                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();

                // If the procedure leaves @ID null, its value is DBNull, whose ToString is empty,
                // and Convert.ToInt32 then throws a FormatException.
                return Convert.ToInt32(_cmdCommand.Parameters["@ID"].Value.ToString());
            }
            finally
            {
                _conConnection.Close();
            }
        }

        public void Update(Int32 ID, string NAME, string CODE, int TYPE, string URL, int CRG_COM_ID, int? CAM_APP_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CRG_COMPANIES_IMAGES_UPDATE";

            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            _NAME = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.VarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME != null ? (object)NAME : DBNull.Value;

            _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.VarChar);
            _CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE != null ? (object)CODE : DBNull.Value;

            _TYPE = _cmdCommand.Parameters.Add("@TYPE", SqlDbType.Int);
            _TYPE.Direction = ParameterDirection.Input;
            _TYPE.Value = TYPE;

            _URL = _cmdCommand.Parameters.Add("@URL", SqlDbType.VarChar);
            _URL.Direction = ParameterDirection.Input;
            _URL.Value = URL != null ? (object)URL : DBNull.Value;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID.HasValue ? (object)CAM_APP_ID.Value : DBNull.Value;

            try
            {
                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
            }
            finally
            {
                _conConnection.Close();
            }
        }

        /// <summary>
        /// Removes the row with the given ID through the delete procedure; the affected-row count
        /// is discarded.
        /// </summary>
        public void Delete(int ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CRG_COMPANIES_IMAGES_DELETE";

            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            try
            {
                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
            }
            finally
            {
                _conConnection.Close();
            }
        }

        /// <summary>
        /// Fills the ref arguments from the row returned for ID. When no row comes back, every ref
        /// argument keeps the value the caller passed in.
        /// </summary>
        public void Load(ref Int32 ID, ref string NAME, ref string CODE, ref int TYPE, ref int CRG_COM_ID, ref int? CAM_APP_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CRG_COMPANIES_IMAGES_LOAD";

            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            try
            {
                _conConnection.Open();
                // CloseConnection closes the connection when the reader closes, so the Close in
                // the finally block is a second, harmless close.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // HasRows guards the single Read, and only the first row is used even if more come
                // back.
                if (_dtrDataReader.HasRows)
                {
                    _dtrDataReader.Read();

                    ID = Convert.ToInt32(_dtrDataReader["ID"]);
                    // NULL NAME or CODE columns become empty strings, so a stored NULL and a
                    // stored empty string load the same.
                    NAME = _dtrDataReader["NAME"] != DBNull.Value ? (string)_dtrDataReader["NAME"] : "";
                    CODE = _dtrDataReader["CODE"] != DBNull.Value ? (string)_dtrDataReader["CODE"] : "";
                    // TYPE and CRG_COM_ID are converted without a null check, so Convert.ToInt32
                    // throws InvalidCastException if either column is NULL.
                    TYPE = Convert.ToInt32(_dtrDataReader["TYPE"]);
                    CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                    // A database NULL in CAM_APP_ID becomes null, which matches how Insert and
                    // Update send a missing value.
                    if (_dtrDataReader["CAM_APP_ID"] != DBNull.Value)
                    {
                        CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                    }
                    else
                    {
                        CAM_APP_ID = null;
                    }
                }

                _dtrDataReader.Close();
            }
            finally
            {
                _conConnection.Close();
            }
        }

        /// <summary>
        /// Returns an open reader over every row from the load-all procedure. Because of
        /// CloseConnection, the connection stays open until the caller closes the reader.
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
                _cmdCommand.CommandText = "CRG_COMPANIES_IMAGES_LOAD_ALL";

                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // The connection is closed and disposed only if it was opened. The error is then
                // rethrown as a plain Exception with the original message and inner exception, so
                // the original exception type does not reach the caller.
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
        /// Runs the search procedure with the given filters and returns an open reader, which the
        /// caller must close, as with LoadAll.
        /// </summary>
        public SqlDataReader Search(string NAME, string CODE, int TYPE, int CRG_COM_ID, int? CAM_APP_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CRG_COMPANIES_IMAGES_SEARCH";

            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.VarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME != null ? (object)NAME : DBNull.Value;

            _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.VarChar);
            _CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE != null ? (object)CODE : DBNull.Value;

            _TYPE = _cmdCommand.Parameters.Add("@TYPE", SqlDbType.Int);
            _TYPE.Direction = ParameterDirection.Input;
            _TYPE.Value = TYPE;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID.HasValue ? (object)CAM_APP_ID.Value : DBNull.Value;

            try
            {
                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Same cleanup and rethrow as in LoadAll.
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
        /// Field initializers run before any method, so the connection string is read once per
        /// instance and reused for every new connection.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.SQLConnectionString;
    }
}
