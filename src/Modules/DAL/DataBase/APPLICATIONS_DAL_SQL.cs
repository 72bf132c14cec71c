/*
 * Wraps the SQL Server stored procedures behind the CAM_APPLICATIONS rows and the
 * authorized-application lookups, with one method per procedure. Every method builds a fresh
 * connection and command from the shared connection string and stores them in the instance fields.
 * It then binds its arguments as input parameters and runs the procedure. Insert, Update, Delete
 * and Load open and close the connection themselves, while LoadAll and the LOAD_AUTHORIZED methods
 * return an open reader that owns the connection and must be closed by the caller. Each call
 * overwrites the same fields, so one instance should run one call at a time.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Modules.DAL.DataBase
{
    class APPLICATIONS_DAL_SQL
    {
        #region Declarations
        /// <summary>
        /// Replaced at the start of every method; after a reader-returning call, a later call on
        /// the same instance reassigns these fields while the earlier reader stays open on its own
        /// connection.
        /// </summary>
        SqlConnection _conConnection;
        SqlCommand _cmdCommand;
        SqlDataReader _dtrDataReader;
        /// <summary>
        /// Each method re-creates the parameter handles it needs, so a field only holds the
        /// parameter from the most recent call that used it.
        /// </summary>
        SqlParameter _ID;
        SqlParameter _NAME;
        SqlParameter _NAME2;
        SqlParameter _SHORT_NAME;
        SqlParameter _CAM_APP_ID;
        SqlParameter _USERNAME;
        SqlParameter _CRG_COM_ID;
        /// <summary>
        /// Read when the instance is created, so an existing instance keeps the connection string
        /// it started with.
        /// </summary>
        string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.SQLConnectionString;
        #endregion

        #region Automatic DAL Calls
        /// <summary>
        /// Inserts a row using this object's mapped properties
        /// </summary>
        /// <returns>The auto-generated primary key field value</returns>
        public int Insert(Int32 ID, String NAME, String NAME2, String SHORT_NAME, Nullable<Int32> CAM_APP_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;

            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "CAM_APPLICATIONS_INSERT";

            // Parameters are bound by name; @NAME is passed as given, while NAME2 and SHORT_NAME
            // turn null into DBNull so the column is stored as NULL.
            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;

            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            _NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;

            _SHORT_NAME = _cmdCommand.Parameters.Add("@SHORT_NAME", SqlDbType.NVarChar);
            _SHORT_NAME.Direction = ParameterDirection.Input;
            _SHORT_NAME.Value = SHORT_NAME == null ? (object)DBNull.Value : SHORT_NAME;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            // A Nullable<int> with a value such as 7 is sent as 7, and one without a value is sent
            // as DBNull.
            _CAM_APP_ID.Value = CAM_APP_ID.HasValue ? CAM_APP_ID.Value : (object)DBNull.Value;
            try
            {
                _conConnection.Open();
                // ExecuteScalar returns the first column of the first row the procedure selects,
                // which becomes the returned key; if the procedure selects no row, ExecuteScalar
                // gives null and Convert.ToInt32 turns that into 0.
                return Convert.ToInt32(_cmdCommand.ExecuteScalar());
            }
            finally
            {
                // Runs on success and on failure, so the connection is closed even when Open or
                // the procedure throws.
                _conConnection.Close();
            }
        }

        /// <summary>
        /// Loads a single row via SqlDataReader
        /// </summary>
        public void Load(ref Int32 ID, ref String NAME, ref String NAME2, ref String SHORT_NAME, ref Nullable<Int32> CAM_APP_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;

            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "CAM_APPLICATIONS_Load";

            // Only @ID is sent; the other ref arguments are outputs filled from the returned row.
            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            _conConnection.Open();

            // CloseConnection ties the connection to the reader, so closing the reader also closes
            // the connection.
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            // With no matching row, every ref argument keeps the value the caller passed in and no
            // error is raised.
            if (_dtrDataReader.HasRows)
            {
                // Only the first row is read; any further rows are discarded when the reader
                // closes.
                _dtrDataReader.Read();
                ID = Convert.ToInt32(_dtrDataReader["ID"]);
                NAME = Convert.ToString(_dtrDataReader["NAME"]);
                // NULL NAME2 and SHORT_NAME come back as empty strings, so after loading, a NULL
                // column and an empty one look the same.
                NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                SHORT_NAME = _dtrDataReader["SHORT_NAME"] != DBNull.Value ? (string)_dtrDataReader["SHORT_NAME"] : "";
                // CAM_APP_ID keeps NULL as a null Nullable<int>, unlike the string columns.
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
            _dtrDataReader.Dispose();
            _conConnection.Close();
            _conConnection.Dispose();
        }

        /// <summary>
        /// Loads a SqlDataReader with all table rows
        /// </summary>
        public SqlDataReader LoadAll()
        {
            // Returns an open reader over every row; the caller must close it, and because of
            // CloseConnection that also closes the connection.
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;

                _cmdCommand.CommandType = CommandType.StoredProcedure;

                _cmdCommand.CommandText = "CAM_APPLICATIONS_Load_All";

                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception exc)
            {
                // On failure, the connection is closed and disposed along with the command only if
                // it had reached the open state, and then any reader held in the field is closed.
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

                // Rethrown as a plain Exception carrying the original message and the original's
                // InnerException, so the caller sees neither the SqlException type nor its error
                // number.
                throw new Exception(exc.Message, exc.InnerException);
            }
        }
        /// <summary>
        /// Updates a row based upon primary key
        /// </summary>
        public void Update(Int32 ID, String NAME, String NAME2, String SHORT_NAME, Nullable<Int32> CAM_APP_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;

            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "CAM_APPLICATIONS_Update";

            // @ID selects the row to change; the other parameters follow the same null-to-DBNull
            // mapping as Insert.
            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;

            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            _NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;

            _SHORT_NAME = _cmdCommand.Parameters.Add("@SHORT_NAME", SqlDbType.NVarChar);
            _SHORT_NAME.Direction = ParameterDirection.Input;
            _SHORT_NAME.Value = SHORT_NAME == null ? (object)DBNull.Value : SHORT_NAME;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID.HasValue ? CAM_APP_ID.Value : (object)DBNull.Value;

            try
            {
                _conConnection.Open();

                // The affected-row count is not read, so an ID that matches no row completes
                // without error from this code.
                _cmdCommand.ExecuteNonQuery();
            }
            finally
            {
                _conConnection.Close();
            }
        }

        /// <summary>
        /// Deletes a row from the database based upon primary key
        /// </summary>
        public string Delete(Int32 ID)
        {
            // An empty string means the delete went through; a non-empty result is a message key
            // for the caller to show.
            string result = string.Empty;
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;

                _cmdCommand.CommandType = CommandType.StoredProcedure;

                _cmdCommand.CommandText = "CAM_APPLICATIONS_Delete";

                _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = ID;

                _conConnection.Open();

                _cmdCommand.ExecuteNonQuery();

                _conConnection.Close();

            }
            catch (SqlException sqlExc)
            {
                // A SQL error whose number equals the configured foreign-key error number means
                // other rows still reference this one, and it is reported through the return value
                // instead of being thrown.
                if (sqlExc.Number == JalvoTro.DAL.UtilitiesDAL.ForeignKeyErrorNumber) //Referential Integrity Check
                {
                    // The key is the fixed prefix followed by the enum member's name, for example
                    // ErrMsgCannotDeleteFromTableCAM_APPLICATIONS.
                    result = "ErrMsgCannotDeleteFromTable" + JalvoTro.DAL.UtilitiesDAL.TableName.CAM_APPLICATIONS.ToString();
                }
                else
                {
                    // Any other SQL error propagates to the caller; non-SQL exceptions are not
                    // caught here and still pass through the finally.
                    throw sqlExc;
                }
            }
            finally
            {
                // Runs on every path, including after the Close already done inside the try.
                _conConnection.Close();
                _conConnection.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Returns an open reader from DBP_LOAD_AUTHORIZED_APPL for the given user; the caller must
        /// close it to release the connection.
        /// </summary>
        public SqlDataReader LOAD_AUTHORIZED_APPL(string sUserName)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;

            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "DBP_LOAD_AUTHORIZED_APPL";

            // The procedure parameter is named @USERSNAME and typed VarChar, unlike the NVarChar
            // name parameters.
            _USERNAME = _cmdCommand.Parameters.Add("@USERSNAME", SqlDbType.VarChar);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = sUserName;

            // The command is built before the try, so only failures from Open and ExecuteReader
            // reach the cleanup and rewrapping below.
            try
            {
                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception exc)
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

                throw new Exception(exc.Message, exc.InnerException);
            }
        }
        public SqlDataReader LOAD_AUTHORIZED_APPL(string sUserName,Nullable<Int32> CRG_COM_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;

            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "DBP_LOAD_AUTHORIZED_APPL";

            _USERNAME = _cmdCommand.Parameters.Add("@USERSNAME", SqlDbType.VarChar);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = sUserName;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            // With a value, the Nullable<int> boxes to a plain int, so ADO.NET receives, for
            // example, 5.
            _CRG_COM_ID.Value =CRG_COM_ID.HasValue? CRG_COM_ID:(object)DBNull.Value ;

            try
            {
                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception exc)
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

                throw new Exception(exc.Message, exc.InnerException);
            }
        }
        /// <summary>
        /// Same shape as LOAD_AUTHORIZED_APPL but calls DBP_LOAD_AUTHORIZED_REAL_APPL; the caller
        /// again owns and must close the returned reader.
        /// </summary>
        public SqlDataReader LOAD_AUTHORIZED_REAL_APPL(string sUserName)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;

            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "DBP_LOAD_AUTHORIZED_REAL_APPL";

            _USERNAME = _cmdCommand.Parameters.Add("@USERSNAME", SqlDbType.VarChar);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = sUserName;

            try
            {
                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception exc)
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

                throw new Exception(exc.Message, exc.InnerException);
            }
        }
        #endregion
    }
}
