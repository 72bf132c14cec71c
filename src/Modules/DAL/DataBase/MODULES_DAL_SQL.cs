/*
 * Manages module rows through SQL Server stored procedures: delete by code and system code, lists
 * loaded by system code or by application ID, insert, single-row load, load-all and update. Each
 * call creates a new connection and command, stores them and its parameters in instance fields,
 * binds its arguments as input parameters and executes the procedure. The two list loaders return
 * a disconnected DataSet whose table is named CAM_MODULES. LoadAll instead returns a live reader
 * that holds its connection until the caller closes it. Because the fields are shared, each call
 * replaces the connection, command and reader left by the previous one.
 */
using System;
using System.Data;
using JalvoTro.DAL;
using System.Data.SqlClient;

namespace Modules.DAL.DataBase
{
    class MODULES_DAL_SQL
    {
        /// <summary>
        /// Taken from UtilitiesDAL once, when the instance is created, and handed to every new
        /// connection.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.SQLConnectionString;
        private SqlConnection _conConnection;
        private SqlCommand _cmdCommand;
        private SqlDataReader _dtrDataReader;
        /// <summary>
        /// Used only by the two DataSet loaders, which set its SelectCommand on each call.
        /// </summary>
        private SqlDataAdapter _dataAdapter;

        private SqlParameter _CODE;
        private SqlParameter _NAME;
        private SqlParameter _NAME2;
        private SqlParameter _CAM_SYS_CODE;
        private SqlParameter _CAM_APP_ID;

        /// <summary>
        /// Returns "" on success, or a message key when a foreign-key error blocks the delete. Both
        /// CODE and CAM_SYS_CODE are sent, so the procedure receives the pair.
        /// </summary>
        public string Delete(String CODE, String CAM_SYS_CODE)
        {
            string ErrorMessageCode = string.Empty;
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = this._ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CAM_MODULES_Delete";
                _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.NVarChar);
                _CODE.Direction = ParameterDirection.Input;
                _CODE.Value = CODE;
                _CAM_SYS_CODE = _cmdCommand.Parameters.Add("@CAM_SYS_CODE", SqlDbType.NVarChar);
                _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                _CAM_SYS_CODE.Value = CAM_SYS_CODE;
                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
                _conConnection.Close();
            }
            catch (SqlException ex)
            {
                //Integrity Constraint Violation
                if (ex.Number == UtilitiesDAL.ForeignKeyErrorNumber)
                {
                    // Enum ToString gives the member name, so the key is
                    // "ErrMsgCannotDeleteFromTableCAM_MODULES".
                    ErrorMessageCode = "ErrMsgCannotDeleteFromTable" + UtilitiesDAL.TableName.CAM_MODULES.ToString();
                }
                else
                {
                    throw ex;
                }
            }
            finally
            {
                // This runs after a success, after a swallowed foreign-key error and after a
                // rethrow, so the connection is closed on every path. Calling Close again on an
                // already closed SqlConnection has no effect.
                if (_conConnection != null)
                {
                    _conConnection.Close();
                }
            }
            return ErrorMessageCode;
        }

        /// <summary>
        /// Load the modules depending on system codes.
        /// </summary>
        /// <param name="strSysCods"></param>
        /// <returns>Data set with the modules</returns>
        public DataSet LoadModulesBySystemCode(string strSysCods)
        {
            // A new DataSet is created on every call, so results from earlier calls are never
            // merged in.
            DataSet myDataSet = new DataSet();

            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();

            _conConnection.ConnectionString = this._ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_MODULES_LOAD_BySystemCode";

            _CAM_SYS_CODE = _cmdCommand.Parameters.Add("@CAM_SYS_CODE", SqlDbType.NVarChar);
            _CAM_SYS_CODE.Direction = ParameterDirection.Input;
            // A null system code is sent as DBNull.Value; any other string is passed through
            // unchanged.
            _CAM_SYS_CODE.Value = strSysCods == null ? (object)DBNull.Value : strSysCods;

            // The connection is opened before Fill. Fill leaves open a connection it did not open
            // itself, which is why the explicit Close follows.
            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            // The rows land in a table named "CAM_MODULES" inside the returned DataSet.
            _dataAdapter.Fill(myDataSet, "CAM_MODULES");
            _conConnection.Close();

            return myDataSet;
        }

        /// <summary>
        /// Load Modules by application ID
        /// </summary>
        /// <returns>List of Modules</returns>
        public DataSet LoadModulesByAppID(int iAppID)
        {
            DataSet myDataSet = new DataSet();

            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();

            _conConnection.ConnectionString = this._ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_MODULES_LOAD_ByAPP_ID";

            // The application ID is a non-nullable int, so unlike the system-code loader, this
            // parameter always carries a value.
            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = iAppID;

            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            _dataAdapter.Fill(myDataSet, "CAM_MODULES");
            _conConnection.Close();

            return myDataSet;
        }

        public string Insert(string CODE, string NAME, string NAME2, string CAM_SYS_CODE)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = this._ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_MODULES_INSERT";

            _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.NVarChar);
            _CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE;

            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;

            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            // NAME2 is bound as passed, with no null-to-DBNull mapping, as are the other three
            // values in this method.
            _NAME2.Value = NAME2;

            _CAM_SYS_CODE = _cmdCommand.Parameters.Add("@CAM_SYS_CODE", SqlDbType.NVarChar);
            _CAM_SYS_CODE.Direction = ParameterDirection.Input;
            _CAM_SYS_CODE.Value = CAM_SYS_CODE;

            try
            {
                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();

                return _cmdCommand.Parameters["@CODE"].Value.ToString();
            }
            finally
            {
                _conConnection.Close();
            }
        }

        /// <summary>
        /// Looks up a row by CODE and overwrites all four ref arguments from its first row. When no
        /// row matches, they keep the values the caller passed in.
        /// </summary>
        public void Load(ref string CODE, ref string NAME, ref string NAME2, ref string CAM_SYS_CODE)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = this._ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_MODULES_Load";

            _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.NVarChar);
            _CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE;

            _conConnection.Open();
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            if (_dtrDataReader.HasRows)
            {
                _dtrDataReader.Read();
                CODE = Convert.ToString(_dtrDataReader["CODE"]);

                NAME = Convert.ToString(_dtrDataReader["NAME"]);

                // Convert.ToString turns a DB null into "", so a missing NAME2 reads back as an
                // empty string rather than null.
                NAME2 = Convert.ToString(_dtrDataReader["NAME2"]);

                CAM_SYS_CODE = Convert.ToString(_dtrDataReader["CAM_SYS_CODE"]);

            }
            // Closing the reader already closes the connection because of
            // CommandBehavior.CloseConnection; the Close that follows then changes nothing.
            _dtrDataReader.Close();
            _conConnection.Close();
        }

        /// <summary>
        /// Returns every module as a live reader. The caller must close it, because CloseConnection
        /// ties the connection's life to the reader.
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
                _cmdCommand.CommandText = "CAM_MODULES_Load_All";
                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Cleanup runs only if the connection reached the Open state.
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
                // The caller receives a plain Exception carrying the original message and the
                // original's InnerException, not the original exception type.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Sends all four values as passed, with no DBNull mapping. The connection is closed in the
        /// finally block even if the procedure fails.
        /// </summary>
        public void Update(string CODE, string NAME, string NAME2, string CAM_SYS_CODE)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = this._ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_MODULES_Update";

            _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.NVarChar);
            _CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE;

            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;

            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            _NAME2.Value = NAME2;

            _CAM_SYS_CODE = _cmdCommand.Parameters.Add("@CAM_SYS_CODE", SqlDbType.NVarChar);
            _CAM_SYS_CODE.Direction = ParameterDirection.Input;
            _CAM_SYS_CODE.Value = CAM_SYS_CODE;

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
        public MODULES_DAL_SQL()
        {
        }
    }
}
