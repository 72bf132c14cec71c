/*
 * Reads and writes form-control rows through SQL Server stored procedures, one procedure per
 * operation: search by form code, duplicate check, delete, insert, single-row load, load-all and
 * update. Each method builds a new connection and command from the stored connection string, binds
 * its arguments as input parameters and runs the procedure. The connection, command, reader and
 * parameter objects are kept in instance fields that every call overwrites, so two calls in
 * progress on one instance would share them. Search and LoadAll hand back an open reader that owns
 * its connection until the caller closes it; the other methods close their connection before
 * returning.
 */
using System;
using System.Data;
using JalvoTro.DAL;
using System.Data.SqlClient;

namespace Modules.DAL.DataBase
{
    class FORM_CONTROLS_DAL_SQL
    {
        /// <summary>
        /// Copied from UtilitiesDAL once, when the instance is created; every method gives this
        /// same string to its new connection.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.SQLConnectionString;
        /// <summary>
        /// These three fields hold the objects of the most recent call only, because each method
        /// replaces them before use.
        /// </summary>
        private SqlConnection _conConnection;
        private SqlCommand _cmdCommand;
        private SqlDataReader _dtrDataReader;

        /// <summary>
        /// Each parameter field is assigned from the current command's Parameters collection during
        /// a call and carries no value over to the next call.
        /// </summary>
        private SqlParameter _ID;
        private SqlParameter _CONTROL_ID;
        private SqlParameter _NAME;
        private SqlParameter _NAME2;
        private SqlParameter _CAM_FRM_CODE;
        private SqlParameter _IS_PRINT_CONTROL;
        private SqlParameter _LIST_ITEM_VALUE;


        /// <summary>
        /// Returns the controls of one form as a live reader. Because of
        /// CommandBehavior.CloseConnection, the connection closes only when the caller closes the
        /// reader, so a reader that is never closed keeps its connection open.
        /// </summary>
        public SqlDataReader Search(string FormCode)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_FORM_CONTROLS_SEARCH";

            _CAM_FRM_CODE = _cmdCommand.Parameters.Add("@CAM_FRM_CODE", SqlDbType.NVarChar);
            _CAM_FRM_CODE.Direction = ParameterDirection.Input;
            // FormCode is bound as passed; unlike the optional fields in Insert, a null here is
            // not converted to DBNull.
            _CAM_FRM_CODE.Value = FormCode;
            try
            {
                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Cleanup runs only if Open succeeded, since a failure inside Open leaves no open
                // connection to release.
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
                // The caller gets a plain Exception that carries the original message and the
                // original's InnerException, so a handler higher up that catches SqlException will
                // not catch this one.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Returns true when the procedure's single result value is above zero. A null ID, and a
        /// null or empty LIST_ITEM_VALUE, reach the procedure as DB null.
        /// </summary>
        public bool CheckDuplication(string CONTROL_ID, string CAM_FRM_CODE, string LIST_ITEM_VALUE, int? ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = this._ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_FORM_CONTROLS_DUPLICATE";

            _CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", SqlDbType.NVarChar);
            _CONTROL_ID.Direction = ParameterDirection.Input;
            _CONTROL_ID.Value = CONTROL_ID;

            _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", SqlDbType.NVarChar);
            _CAM_FRM_CODE.Direction = ParameterDirection.Input;
            _CAM_FRM_CODE.Value = CAM_FRM_CODE;

            _LIST_ITEM_VALUE = _cmdCommand.Parameters.Add("P_LIST_ITEM_VALUE", SqlDbType.NVarChar);
            _LIST_ITEM_VALUE.Direction = ParameterDirection.Input;
            // Null and an empty string are treated alike here: both become DBNull.Value.
            _LIST_ITEM_VALUE.Value = string.IsNullOrEmpty(LIST_ITEM_VALUE) ? (object)DBNull.Value : LIST_ITEM_VALUE;

            _ID = _cmdCommand.Parameters.Add("P_ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID.HasValue ? ID.Value : (object)DBNull.Value;

            _conConnection.Open();
            // ExecuteScalar returns null when the procedure yields no rows, and
            // Convert.ToInt32(null) gives 0. For example, a result of 2 returns true, while a
            // result of 0 or no rows returns false.
            Int32 Result = Convert.ToInt32(_cmdCommand.ExecuteScalar());
            _conConnection.Close();
            return Result > 0;
        }

        /// <summary>
        /// Returns an empty string on success. When a foreign-key error blocks the delete, it
        /// returns a message key instead of throwing.
        /// </summary>
        public string Delete(int ID)
        {
            string ErrorMessageCode = string.Empty;
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = this._ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CAM_FORM_CONTROLS_DELETE";
                _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = ID;
                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
                _conConnection.Close();
            }
            catch (SqlException ex)
            {
                // The connection is closed before the error is examined, so both the swallowed
                // path and the rethrown path release it.
                _conConnection.Close();
                //Integrity Constraint Violation
                if (ex.Number == UtilitiesDAL.ForeignKeyErrorNumber)
                {
                    // Enum ToString yields the member name, so the key becomes
                    // "ErrMsgCannotDeleteFromTableCAM_FORM_CONTROLS".
                    ErrorMessageCode = "ErrMsgCannotDeleteFromTable" + UtilitiesDAL.TableName.CAM_FORM_CONTROLS.ToString();
                }
                else
                {
                    // Every other SQL error number propagates to the caller. Exceptions that are
                    // not SqlException are not caught here at all.
                    throw ex;
                }
            }
            return ErrorMessageCode;
        }

        /// <summary>
        /// Returns the first column of the first row produced by the procedure, converted to int.
        /// If the procedure returns no rows, the result is 0 because Convert.ToInt32(null) is 0.
        /// </summary>
        public int Insert(int ID, string CONTROL_ID, string NAME, string NAME2, string CAM_FRM_CODE, int IS_PRINT_CONTROL, string LIST_ITEM_VALUE)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = this._ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_FORM_CONTROLS_INSERT";

            _CONTROL_ID = _cmdCommand.Parameters.Add("@CONTROL_ID", SqlDbType.NVarChar);
            _CONTROL_ID.Direction = ParameterDirection.Input;
            _CONTROL_ID.Value = CONTROL_ID;

            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;

            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            // Only NAME2 and LIST_ITEM_VALUE map null to DBNull; CONTROL_ID, NAME and CAM_FRM_CODE
            // are bound exactly as passed.
            _NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;

            _CAM_FRM_CODE = _cmdCommand.Parameters.Add("@CAM_FRM_CODE", SqlDbType.NVarChar);
            _CAM_FRM_CODE.Direction = ParameterDirection.Input;
            _CAM_FRM_CODE.Value = CAM_FRM_CODE;

            _IS_PRINT_CONTROL = _cmdCommand.Parameters.Add("@IS_PRINT_CONTROL", SqlDbType.NVarChar);
            _IS_PRINT_CONTROL.Direction = ParameterDirection.Input;
            _IS_PRINT_CONTROL.Value = IS_PRINT_CONTROL;

            _LIST_ITEM_VALUE = _cmdCommand.Parameters.Add("@LIST_ITEM_VALUE", SqlDbType.NVarChar);
            _LIST_ITEM_VALUE.Direction = ParameterDirection.Input;
            _LIST_ITEM_VALUE.Value = LIST_ITEM_VALUE == null ? (object)DBNull.Value : LIST_ITEM_VALUE;

            try
            {
                _conConnection.Open();
                return Convert.ToInt32(_cmdCommand.ExecuteScalar());
            }
            finally
            {
                _conConnection.Close();
            }
        }

        /// <summary>
        /// Looks up one row by ID and overwrites every ref argument from it, including ID itself.
        /// When no row matches, all arguments keep the values the caller passed in; for example,
        /// asking for ID 7 with no such row changes nothing.
        /// </summary>
        public void Load(ref int ID, ref string CONTROL_ID, ref string NAME, ref string NAME2, ref string CAM_FRM_CODE, ref int IS_PRINT_CONTROL, ref string LIST_ITEM_VALUE)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = this._ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_FORM_CONTROLS_LOAD";

            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            _dtrDataReader = null;
            try
            {
                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                if (_dtrDataReader.HasRows)
                {
                    // Only the first row is read; any further rows from the procedure are ignored.
                    _dtrDataReader.Read();
                    ID = Convert.ToInt32(_dtrDataReader["ID"]);

                    CONTROL_ID = Convert.ToString(_dtrDataReader["CONTROL_ID"]);

                    NAME = Convert.ToString(_dtrDataReader["NAME"]);

                    // A DB null in NAME2 or LIST_ITEM_VALUE comes back as "", so a value that
                    // Insert or Update stored as null reads back here as an empty string.
                    NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";

                    // This is a direct cast rather than a Convert call, so the column must hold a
                    // non-null string.
                    CAM_FRM_CODE = (string) _dtrDataReader["CAM_FRM_CODE"];

                    IS_PRINT_CONTROL = Convert.ToInt32(_dtrDataReader["IS_PRINT_CONTROL"]);

                    LIST_ITEM_VALUE = _dtrDataReader["LIST_ITEM_VALUE"] != DBNull.Value ? (string)_dtrDataReader["LIST_ITEM_VALUE"] : "";
                }
            }
            finally
            {
                // The reader is still null if Open or ExecuteReader failed. Closing it also closes
                // the connection through CloseConnection, and the Close after it covers the case
                // where no reader was created.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                }
                _conConnection.Close();
            }
        }

        /// <summary>
        /// Same contract as Search but takes no parameters: the caller must close the returned
        /// reader to release the connection.
        /// </summary>
        public SqlDataReader LoadAll()
        {
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = this._ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CAM_FORM_CONTROLS_LOAD_All";
                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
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

        /// <summary>
        /// Sends every field of the row together with its ID. Unlike Insert, a null CAM_FRM_CODE is
        /// also sent as DBNull here.
        /// </summary>
        public void Update(int ID, string CONTROL_ID, string NAME, string NAME2, string CAM_FRM_CODE, int IS_PRINT_CONTROL, string LIST_ITEM_VALUE)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = this._ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_FORM_CONTROLS_UPDATE";

            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            _CONTROL_ID = _cmdCommand.Parameters.Add("@CONTROL_ID", SqlDbType.NVarChar);
            _CONTROL_ID.Direction = ParameterDirection.Input;
            _CONTROL_ID.Value = CONTROL_ID;

            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;

            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            _NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;

            _CAM_FRM_CODE = _cmdCommand.Parameters.Add("@CAM_FRM_CODE", SqlDbType.NVarChar);
            _CAM_FRM_CODE.Direction = ParameterDirection.Input;
            _CAM_FRM_CODE.Value = CAM_FRM_CODE == null ? (object)DBNull.Value : CAM_FRM_CODE;

            _IS_PRINT_CONTROL = _cmdCommand.Parameters.Add("@IS_PRINT_CONTROL", SqlDbType.NVarChar);
            _IS_PRINT_CONTROL.Direction = ParameterDirection.Input;
            _IS_PRINT_CONTROL.Value = IS_PRINT_CONTROL;

            _LIST_ITEM_VALUE = _cmdCommand.Parameters.Add("@LIST_ITEM_VALUE", SqlDbType.NVarChar);
            _LIST_ITEM_VALUE.Direction = ParameterDirection.Input;
            _LIST_ITEM_VALUE.Value = LIST_ITEM_VALUE == null ? (object)DBNull.Value : LIST_ITEM_VALUE;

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
        public FORM_CONTROLS_DAL_SQL()
        {
        }
    }
}
