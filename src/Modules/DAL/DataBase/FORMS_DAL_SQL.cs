/*
 * Maintains form records through SQL Server stored procedures; each record is keyed by a text CODE
 * and tied to a system code and a module code. Each method builds a new connection and command
 * from the shared connection string, binds NVarChar input parameters and runs one procedure.
 * Delete reports a foreign-key refusal as a returned message instead of an exception, and
 * LoadDataBySearch returns a DataSet already filled in memory. LoadAll returns an open reader that
 * the caller must close, while Load fills ref arguments from the first matching row. Null
 * PAGE_NAME2 and PAGE_HEADER are stored as DBNull and read back as empty strings.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Modules.DAL.DataBase
{
    /// <summary>
    /// Each call replaces the connection, command, reader, adapter and parameter fields, so
    /// overlapping calls on one instance would share and overwrite them.
    /// </summary>
    internal class FORMS_DAL_SQL
    {
        #region Declaration
        string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.SQLConnectionString;
        
        SqlConnection _conConnection;
        SqlCommand _cmdCommand;
        SqlDataReader _dtrDataReader;
        /// <summary>
        /// Only LoadDataBySearch uses this, and it is re-created on each call.
        /// </summary>
        SqlDataAdapter _dataAdapter;
        
        //Parameters
        SqlParameter _CODE;
        SqlParameter _PAGE_NAME;
        SqlParameter _PAGE_NAME2;
        SqlParameter _PAGE_HEADER;
        SqlParameter _CAM_SYS_CODE;
        SqlParameter _CAM_MOD_CODE;
        
        #endregion
        
        #region Delete
        /// <summary>
        /// Returns an empty string when the procedure runs without error, or a message when the
        /// database reports the foreign-key error number. Any other SqlException propagates, and
        /// exceptions of other types are not caught here.
        /// </summary>
        public string Delete (string CODE)
        {
            string Message = string.Empty;

            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CAM_FORMS_Delete";

                //For Delete
                _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.NVarChar);
                _CODE.Direction = ParameterDirection.Input;
                _CODE.Value = CODE;

                //Execute Query
                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
                // On success this Close and the one in finally both run; closing an already closed
                // SqlConnection does nothing.
                _conConnection.Close();
            }
            catch (SqlException Ex)
            {
                // The error number is compared with UtilitiesDAL.ForeignKeyErrorNumber. On a match
                // the message is the literal text ErrMsgCannotDeleteFromTable with the string form
                // of TableName.CAM_FORMS appended directly, with no separator; Convert.ToString
                // returns a string argument unchanged.
                if (Ex.Number == JalvoTro.DAL.UtilitiesDAL.ForeignKeyErrorNumber)
                {
                    //Foreign Key Validation
                    Message = (Convert.ToString("ErrMsgCannotDeleteFromTable") + JalvoTro.DAL.UtilitiesDAL.TableName.CAM_FORMS.ToString());
                }
                else
                {
                    // Throwing the caught variable restarts its stack trace. The connection is
                    // closed below on every error path, including 547.
                    throw Ex;
                }
            }
            finally
            {
                if (_conConnection != null)
                {
                    _conConnection.Close();
                }
            }
            // An empty string means the procedure completed; anything else is the foreign-key
            // message built above.
            return Message;
        }
        #endregion
        
        #region Search
        /// <summary>
        /// Fills a DataSet with the forms matching strSysCode and strModuleCode; how the procedure
        /// applies each filter is decided in SQL. The rows are copied into memory, so unlike
        /// LoadAll no connection stays open for the caller.
        /// </summary>
        public DataSet LoadDataBySearch (string strSysCode,string strModuleCode)
        {
            DataSet Results = new DataSet();

            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_FORMS_LOAD_BySearch";

            //To Search
            _CAM_SYS_CODE = _cmdCommand.Parameters.Add("@CAM_SYS_CODE", SqlDbType.NVarChar);
            _CAM_SYS_CODE.Direction = ParameterDirection.Input;
            _CAM_SYS_CODE.Value = strSysCode;

            //To Search
            _CAM_MOD_CODE = _cmdCommand.Parameters.Add("@CAM_MOD_CODE", SqlDbType.NVarChar);
            _CAM_MOD_CODE.Direction = ParameterDirection.Input;
            _CAM_MOD_CODE.Value = strModuleCode;

            //Execute Query
            _conConnection.Open();
            // The connection is opened before Fill, and SqlDataAdapter leaves an already open
            // connection open, so the explicit Close below is what releases it.
            _dataAdapter.SelectCommand = _cmdCommand;
            // The rows go into a table named CAM_FORMS, which callers reach as
            // Results.Tables["CAM_FORMS"].
            _dataAdapter.Fill(Results, "CAM_FORMS");
            _conConnection.Close();

            return Results;
        }
        #endregion

        #region Insert
        /// <summary>
        /// Inserts a form row and returns a string. Null PAGE_NAME2 and PAGE_HEADER are sent as
        /// DBNull, and every other value is sent as given.
        /// </summary>
        public string Insert (string CODE,string PAGE_NAME,string PAGE_NAME2,string PAGE_HEADER,string CAM_SYS_CODE, string CAM_MOD_CODE)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_FORMS_INSERT";

            //For Insert
            _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.NVarChar);
            _CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE;

            //For Insert
            _PAGE_NAME = _cmdCommand.Parameters.Add("@PAGE_NAME", SqlDbType.NVarChar);
            _PAGE_NAME.Direction = ParameterDirection.Input;
            _PAGE_NAME.Value = PAGE_NAME;

            //For Insert
            _PAGE_NAME2 = _cmdCommand.Parameters.Add("@PAGE_NAME2", SqlDbType.NVarChar);
            _PAGE_NAME2.Direction = ParameterDirection.Input;
            _PAGE_NAME2.Value = PAGE_NAME2 == null ? (object)DBNull.Value : PAGE_NAME2;

            //For Insert
            _PAGE_HEADER = _cmdCommand.Parameters.Add("@PAGE_HEADER", SqlDbType.NVarChar);
            _PAGE_HEADER.Direction = ParameterDirection.Input;
            _PAGE_HEADER.Value = PAGE_HEADER == null ? (object)DBNull.Value : PAGE_HEADER;

            //For Insert
            _CAM_SYS_CODE = _cmdCommand.Parameters.Add("@CAM_SYS_CODE", SqlDbType.NVarChar);
            _CAM_SYS_CODE.Direction = ParameterDirection.Input;
            _CAM_SYS_CODE.Value = CAM_SYS_CODE;

            //For Insert
            _CAM_MOD_CODE = _cmdCommand.Parameters.Add("@CAM_MOD_CODE", SqlDbType.NVarChar);
            _CAM_MOD_CODE.Direction = ParameterDirection.Input;
            _CAM_MOD_CODE.Value = CAM_MOD_CODE;

            //Execute Query
            try
            {
                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
                // @CODE is an input parameter, so its Value is still the CODE passed in, and that
                // text is returned; for example, Insert("F01", ...) returns "F01".
                return _cmdCommand.Parameters["@CODE"].Value.ToString();
            }
            finally
            {
                // Runs after the return value has been evaluated, and also when Open or
                // ExecuteNonQuery throws, so the connection is closed on both paths.
                _conConnection.Close();
            }
        }
        #endregion

        #region Load
        /// <summary>
        /// Finds the form whose CODE is passed in and overwrites all six ref arguments from the
        /// first returned row. If no rows come back, every argument keeps its input value.
        /// </summary>
        public void Load (
            ref string CODE,
            ref string PAGE_NAME,
            ref string PAGE_NAME2,
            ref string PAGE_HEADER,
            ref string CAM_SYS_CODE,
            ref string CAM_MOD_CODE
            )
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_FORMS_Load";

            //For Load
            _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.NVarChar);
            _CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE;

            //Execute Query
            _conConnection.Open();
            // With CloseConnection, closing the reader below also closes the connection, so the
            // Close after it has nothing left to do.
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

            if (_dtrDataReader.HasRows)
            {
                _dtrDataReader.Read();

                CODE = Convert.ToString(_dtrDataReader["CODE"]);
                PAGE_NAME = Convert.ToString(_dtrDataReader["PAGE_NAME"]);
                // NULL PAGE_NAME2 and PAGE_HEADER come back as "", so a form inserted with a null
                // PAGE_NAME2 reads back as an empty string. Convert.ToString likewise turns a NULL
                // CODE, PAGE_NAME or code column into "".
                PAGE_NAME2 = _dtrDataReader["PAGE_NAME2"] != DBNull.Value ? (string)_dtrDataReader["PAGE_NAME2"] : "";
                PAGE_HEADER = _dtrDataReader["PAGE_HEADER"] != DBNull.Value ? (string)_dtrDataReader["PAGE_HEADER"] : "";
                CAM_SYS_CODE = Convert.ToString(_dtrDataReader["CAM_SYS_CODE"]);
                CAM_MOD_CODE = Convert.ToString(_dtrDataReader["CAM_MOD_CODE"]);

            }
            _dtrDataReader.Close();
            _conConnection.Close();
        }
        #endregion

        #region LoadAll
        /// <summary>
        /// Returns an open reader over all forms. The caller must close or dispose it, which also
        /// closes the connection through CloseConnection.
        /// </summary>
        public SqlDataReader LoadAll ()
        {
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CAM_FORMS_Load_All";

                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception e)
            {
                // Cleanup happens only when the connection had opened; if Open itself failed,
                // nothing is open to release.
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

                // Callers get a plain Exception carrying the caught message and inner exception,
                // so a SqlException and its error number are not visible to them.
                throw (new Exception(e.Message, e.InnerException));
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Sends all six values to the update procedure, with the same null-to-DBNull mapping as
        /// Insert. The row count is discarded, so a CODE that matches no form returns normally.
        /// </summary>
        public void Update (string CODE,string PAGE_NAME,string PAGE_NAME2, string PAGE_HEADER,string CAM_SYS_CODE, string CAM_MOD_CODE)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_FORMS_Update";

            //For Update
            _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.NVarChar);
            _CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE;

            //For Update
            _PAGE_NAME = _cmdCommand.Parameters.Add("@PAGE_NAME", SqlDbType.NVarChar);
            _PAGE_NAME.Direction = ParameterDirection.Input;
            _PAGE_NAME.Value = PAGE_NAME;

            //For Update
            _PAGE_NAME2 = _cmdCommand.Parameters.Add("@PAGE_NAME2", SqlDbType.NVarChar);
            _PAGE_NAME2.Direction = ParameterDirection.Input;
            _PAGE_NAME2.Value = PAGE_NAME2 == null ? (object)DBNull.Value : PAGE_NAME2;

            //For Update
            _PAGE_HEADER = _cmdCommand.Parameters.Add("@PAGE_HEADER", SqlDbType.NVarChar);
            _PAGE_HEADER.Direction = ParameterDirection.Input;
            _PAGE_HEADER.Value = PAGE_HEADER == null ? (object)DBNull.Value : PAGE_HEADER;

            //For Update
            _CAM_SYS_CODE = _cmdCommand.Parameters.Add("@CAM_SYS_CODE", SqlDbType.NVarChar);
            _CAM_SYS_CODE.Direction = ParameterDirection.Input;
            _CAM_SYS_CODE.Value = CAM_SYS_CODE;


            //For Update
            _CAM_MOD_CODE = _cmdCommand.Parameters.Add("@CAM_MOD_CODE", SqlDbType.NVarChar);
            _CAM_MOD_CODE.Direction = ParameterDirection.Input;
            _CAM_MOD_CODE.Value = CAM_MOD_CODE;

            //Execute Query
            try
            {
                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
            }
            finally
            {
                // Only the connection is closed here; any exception from Open or ExecuteNonQuery
                // reaches the caller unwrapped.
                _conConnection.Close();
            }
        }
        #endregion
    }
}
