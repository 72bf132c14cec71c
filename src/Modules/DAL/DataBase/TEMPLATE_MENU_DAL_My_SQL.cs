/*
 * Calls the MySQL stored procedures that read and change template-menu rows, each of which links a
 * template, an application and an SMU id. Every method creates a new connection and command in the
 * instance fields, binds integer parameters with P_-prefixed names, passes the connection to
 * UtilitiesDAL.ProcessConnection, and then executes. Insert, Delete, Load and Update wrap the
 * connection and command in using blocks and rethrow failures with a message from
 * LogLibrary.WriteErrorLog. getTemplateMenusByTemplateId and LoadAll instead return an open reader
 * that closes its connection when the caller closes it, and they rethrow with the original
 * message.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;

namespace Modules.DAL.DataBase
{
    class TEMPLATE_MENU_DAL_My_SQL
    {
        /// <summary>
        /// Returns a reader over the menus of one template; nothing here closes it on success, so
        /// the caller owns it and must close it.
        /// </summary>
        public MySqlDataReader getTemplateMenusByTemplateId(Int32 TEMPLATE_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_GET_TEMPLATE_MENUS_BY_TEMP_ID";
                _CAM_TEMPLATE_ID = _cmdCommand.Parameters.Add("P_TEMPLATE_ID", MySqlDbType.Int32);
                _CAM_TEMPLATE_ID.Direction = ParameterDirection.Input;
                _CAM_TEMPLATE_ID.Value = TEMPLATE_ID;

                // ProcessConnection is the only call between building the command and executing
                // it, so the connection has to be open by the time it returns for ExecuteReader to
                // run.
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception exc)
            {
                // The connection and command are closed and disposed only if the connection
                // reached the open state; a reader held in the field is then closed.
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

                // Rethrows as a plain Exception with the original message and inner exception;
                // unlike Insert, Delete, Load and Update, this path writes no error log.
                throw new Exception(exc.Message,exc.InnerException);
            }
        }

        #region Automatic DAL Calls
        /// <summary>
        /// Declared after getTemplateMenusByTemplateId but shared by every method and replaced on
        /// each call.
        /// </summary>
        MySqlConnection _conConnection;
        MySqlCommand _cmdCommand;
        MySqlDataReader _dtrDataReader;
        MySqlDataAdapter _dataAdapter;
        MySqlParameter _ID;
        MySqlParameter _CAM_TEMPLATE_ID;
        MySqlParameter _CAM_APP_ID;
        MySqlParameter _CAM_SMU_ID;
        MySqlParameter _CRG_COM_ID;
        /// <summary>
        /// The MySQL connection string from the shared utility class, read when the instance is
        /// created.
        /// </summary>
        string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.MySQLConnectionString;
        public int Insert(int ID, int CAM_TEMPLATE_ID, int CAM_APP_ID, int CAM_SMU_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                // The using blocks dispose the command and the connection when the block ends,
                // including when the return inside it runs.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_TEMPLATES_MENU_INSERT";
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        // P_ID is declared Output; the key the procedure writes there is read back
                        // after ExecuteNonQuery.
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;
                        _CAM_TEMPLATE_ID = _cmdCommand.Parameters.Add("P_CAM_TEMPLATE_ID", MySqlDbType.Int32);
                        _CAM_TEMPLATE_ID.Direction = ParameterDirection.Input;
                        _CAM_TEMPLATE_ID.Value = CAM_TEMPLATE_ID;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();
                        // The output value is converted through its text form, so 42 becomes "42"
                        // and then 42; a value that is not integer text makes Convert.ToInt32
                        // throw, and the catch below wraps that.
                        var result = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        _conConnection.Close();
                        return result;
                    }
                }
            }
            catch (Exception exc)
            {
                // When the failure came from inside the using blocks, both objects have already
                // been disposed by the time this runs.
                _conConnection.Close();
                _cmdCommand.Dispose();

                // The new exception's message is whatever WriteErrorLog returns for the original
                // exception, and the original's InnerException, not the original itself, becomes
                // the inner exception.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exc), exc.InnerException);
            }
        }

        /// <summary>
        /// Deletes by P_ID; the affected-row count from ExecuteNonQuery is not checked.
        /// </summary>
        public void Delete(int ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_TEMPLATES_MENU_DELETE";
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception exc)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();

                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exc), exc.InnerException);
            }
        }

        /// <summary>
        /// Fills the ref arguments from the first row for P_ID; if no row matches, they keep the
        /// caller's values.
        /// </summary>
        public void Load(ref int ID, ref int CAM_TEMPLATE_ID, ref int CAM_APP_ID, ref int CAM_SMU_ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_TEMPLATES_MENU_LOAD";
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        // CloseConnection makes closing the reader close the connection too; the
                        // explicit Close and Dispose below and the using blocks release it again.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            // Every column goes through Convert.ToInt32, so a NULL in any of them
                            // throws an InvalidCastException, which the catch logs and wraps.
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            CAM_TEMPLATE_ID = Convert.ToInt32(_dtrDataReader["CAM_TEMPLATE_ID"]);
                            CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                            CAM_SMU_ID = Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]);
                        }
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception exc)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exc), exc.InnerException);
            }
        }

        /// <summary>
        /// Returns an open reader over the template menus for one P_CRG_COM_ID; the caller must
        /// close it to release the connection.
        /// </summary>
        public MySqlDataReader LoadAll(int COM_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_TEMPLATES_MENU_LOAD_ALL";
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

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

                throw new Exception(exc.Message,exc.InnerException);
            }
        }

        /// <summary>
        /// Changes the entry whose key is ID.
        /// </summary>
        public void Update(int ID, int CAM_TEMPLATE_ID, int CAM_APP_ID, int CAM_SMU_ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_TEMPLATES_MENU_UPDATE";
                        // P_ID is an input here and selects the row, while the other three
                        // parameters carry the new values; all four are plain ints, so no NULL can
                        // be sent.
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _CAM_TEMPLATE_ID = _cmdCommand.Parameters.Add("P_CAM_TEMPLATE_ID", MySqlDbType.Int32);
                        _CAM_TEMPLATE_ID.Direction = ParameterDirection.Input;
                        _CAM_TEMPLATE_ID.Value = CAM_TEMPLATE_ID;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        // The procedure's affected-row count is not read, so success means only
                        // that no exception was raised.
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception exc)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();

                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exc), exc.InnerException);
            }

        }
        #endregion

    }
}
