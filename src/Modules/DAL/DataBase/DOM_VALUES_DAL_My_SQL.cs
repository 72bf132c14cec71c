/*
 * Reads and writes domain value rows through MySQL stored procedures, with one public method per
 * procedure. Each method builds a new connection and command from the stored connection string,
 * binds its arguments as named input parameters, and passes the connection to
 * UtilitiesDAL.ProcessConnection just before it executes. LoadByDomainID, LoadBy_TableName_ColName
 * and LoadAll return a live MySqlDataReader opened with CommandBehavior.CloseConnection, so the
 * caller must close that reader to release the connection. Delete, Insert, Update and Load finish
 * their database work before they return. Connection, command, reader and parameter objects sit in
 * instance fields that every call overwrites, so one instance must not run two calls at the same
 * time.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;
using Modules.DAL;
using OBRITIX.Framework.Common;
using JalvoTro.DAL;
namespace Modules.DAL.DataBase
{
    class DOM_VALUES_DAL_My_SQL
    {
        #region declaration
        /// <summary>
        /// Connection, command and reader are shared by all methods and reassigned on each call, so
        /// they only ever describe the most recent call.
        /// </summary>
        private MySqlConnection _conConnection;
        private MySqlCommand _cmdCommand;
        private MySqlDataReader _dtrDataReader;
        /// <summary>
        /// Read once by the field initializer when the instance is constructed, so a later change
        /// to UtilitiesDAL.MySQLConnectionString does not reach an existing instance.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.MySQLConnectionString;
        MySqlDataAdapter _dataAdapter;
        /// <summary>
        /// Each parameter field holds the parameter object added by the latest call that binds that
        /// name; the fields carry no values from one call to the next.
        /// </summary>
        MySqlParameter _CAM_DOM_ID;
        MySqlParameter _CAM_APP_ID;
        MySqlParameter _VALUE;
        MySqlParameter _NAME;
        MySqlParameter _NAME2;
        MySqlParameter _DOMAIN_ORDER;
        MySqlParameter _SHORT_NAME;
        MySqlParameter _CRG_COM_ID;
        MySqlParameter _ERR_MSG;
        MySqlParameter _ERR_CODE;
        MySqlParameter _TABLE_NAME;
        MySqlParameter _COL_NAME;
        MySqlParameter _LANG_ID;
        #endregion

        #region loading

        /// <summary>
        /// Runs the load-by-domain procedure for one domain ID and application ID and returns the
        /// open reader, which the caller owns and must close.
        /// </summary>
        public MySqlDataReader LoadByDomainID(int DomainID, int CAM_APP_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_DOM_VALUES_LOAD_BY_DOM_ID";

                _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", MySqlDbType.Int32);
                _CAM_DOM_ID.Direction = ParameterDirection.Input;
                _CAM_DOM_ID.Value = DomainID;

                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = CAM_APP_ID;

                UtilitiesDAL.ProcessConnection(_conConnection);
                // With CloseConnection, closing the returned reader also closes the connection,
                // because this method returns before any code here could close it.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Connection and command are released only if the failure came after the
                // connection reached the Open state.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }

                // The reader field is not cleared at the start of the call, so a reader left over
                // from an earlier call on this instance is also closed here.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // The new exception keeps the original message and the original's inner exception,
                // not the original exception itself.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Get data by table name, column name and language from Database and have it Ready to use
        /// </summary>
        /// <returns>MySqlDataReader</returns>
        public MySqlDataReader LoadBy_TableName_ColName(string Table_Name, string Col_Name, int Lang_ID)
        {
            // Binds two VarChar output parameters of size 400 and three inputs, then returns the
            // open reader to the caller as LoadByDomainID does.
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_SECURITY_LOG_GET_USERS_HISTORY";
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                // Output values are written back to parameters only once the returned reader has
                // been closed, so they are not available while rows are being read.
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 400;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 400;

                _TABLE_NAME = _cmdCommand.Parameters.Add("P_TABLE_NAME", MySqlDbType.VarChar);
                _TABLE_NAME.Direction = ParameterDirection.Input;
                // Null and empty strings are treated alike: for example, Table_Name "" and
                // Table_Name null both send SQL NULL.
                _TABLE_NAME.Value = string.IsNullOrEmpty(Table_Name) ? DBNull.Value : (object)Table_Name;

                _COL_NAME = _cmdCommand.Parameters.Add("P_COLUMN_NAME", MySqlDbType.VarChar);
                _COL_NAME.Direction = ParameterDirection.Input;
                _COL_NAME.Value = string.IsNullOrEmpty(Col_Name) ? DBNull.Value : (object)Col_Name;

                _LANG_ID = _cmdCommand.Parameters.Add("P_LANG_ID", MySqlDbType.Int32);
                _LANG_ID.Direction = ParameterDirection.Input;
                _LANG_ID.Value = Lang_ID;
                UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Unlike the other reader methods, this handler closes only the connection and
                // leaves the command and reader fields as they are.
                _conConnection.Close();
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
        #endregion

        #region Deletion
        /// <summary>
        /// Deletes through a procedure that receives the value, domain ID and application ID as
        /// Int32 inputs. It returns nothing and reports no row count.
        /// </summary>
        public void Delete(int VALUE, int CAM_DOM_ID, int CAM_APP_ID)
        {
            // Both objects are created before the try so the catch block can reach them. The using
            // blocks dispose them when the work succeeds.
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_DOM_VALUES_Delete";
                        _VALUE = _cmdCommand.Parameters.Add("P_VALUE", MySqlDbType.Int32);
                        _VALUE.Direction = ParameterDirection.Input;
                        _VALUE.Value = VALUE;
                        _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", MySqlDbType.Int32);
                        _CAM_DOM_ID.Direction = ParameterDirection.Input;
                        _CAM_DOM_ID.Value = CAM_DOM_ID;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // ExecuteNonQuery returns an affected-row count, but the method discards
                        // it, so a delete that matches no rows still completes without error.
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The thrown message is the string returned by LogLibrary.WriteErrorLog for the
                // original exception, and the inner exception is the original's inner exception.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        #endregion

        #region insertion
        /// <summary>
        /// Inserts one domain value row. NAME2, SHORT_NAME and CRG_COM_ID may be null and are then
        /// sent as SQL NULL, while NAME is passed through as given.
        /// </summary>
        public void Insert(int VALUE, string NAME, string NAME2, int DOMAIN_ORDER, int CAM_DOM_ID, int CAM_APP_ID, string SHORT_NAME, int? CRG_COM_ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_DOM_VALUES_INSERT";
                        _VALUE = _cmdCommand.Parameters.Add("P_VALUE", MySqlDbType.Int32);
                        _VALUE.Direction = ParameterDirection.Input;
                        _VALUE.Value = VALUE;
                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;
                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                        _NAME2.Direction = ParameterDirection.Input;
                        // Only null turns into SQL NULL here, so an empty NAME2 "" is stored as an
                        // empty string, unlike the null-or-empty rule in LoadBy_TableName_ColName.
                        _NAME2.Value = (NAME2 == null) ? (object)DBNull.Value : NAME2;
                        _DOMAIN_ORDER = _cmdCommand.Parameters.Add("P_DOMAIN_ORDER", MySqlDbType.Int32);
                        _DOMAIN_ORDER.Direction = ParameterDirection.Input;
                        _DOMAIN_ORDER.Value = DOMAIN_ORDER;
                        _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", MySqlDbType.Int32);
                        _CAM_DOM_ID.Direction = ParameterDirection.Input;
                        _CAM_DOM_ID.Value = CAM_DOM_ID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // The nullable int chooses between the value and DBNull: CRG_COM_ID 5
                        // sends 5, and CRG_COM_ID null sends SQL NULL.
                        _CRG_COM_ID.Value = ((CRG_COM_ID != null) ? (object)CRG_COM_ID : DBNull.Value);
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;
                        _SHORT_NAME = _cmdCommand.Parameters.Add("P_SHORT_NAME", MySqlDbType.VarChar);
                        _SHORT_NAME.Direction = ParameterDirection.Input;
                        _SHORT_NAME.Value = (SHORT_NAME == null) ? (object)DBNull.Value : SHORT_NAME;
                        UtilitiesDAL.ProcessConnection(_conConnection);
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

        #endregion

        #region select

        /// <summary>
        /// Get data by Id from Database and have it Ready to use
        /// </summary>
        public void Load(ref int VALUE, ref string NAME, ref string NAME2, ref int DOMAIN_ORDER, ref int CAM_DOM_ID, ref int CAM_APP_ID, ref string SHORT_NAME, ref int? CRG_COM_ID)
        {
            // The ref arguments serve as both input and output. VALUE, CAM_DOM_ID and CAM_APP_ID
            // select the row, and then all eight arguments are overwritten from the first row
            // returned. If no row comes back, every argument keeps the value the caller passed in.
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_DOM_VALUES_LOAD";
                        _VALUE = _cmdCommand.Parameters.Add("P_VALUE", MySqlDbType.Int32);
                        _VALUE.Direction = ParameterDirection.Input;
                        _VALUE.Value = VALUE;
                        _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", MySqlDbType.Int32);
                        _CAM_DOM_ID.Direction = ParameterDirection.Input;
                        _CAM_DOM_ID.Value = CAM_DOM_ID;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        // Only the first row is read, and any further rows the procedure returns
                        // are ignored.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            // Convert.ToInt32 throws on DBNull, so VALUE, DOMAIN_ORDER, CAM_DOM_ID
                            // and CAM_APP_ID must be non-null in the result. Otherwise the call
                            // ends in the catch block.
                            VALUE = Convert.ToInt32(_dtrDataReader["VALUE"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            // A NULL NAME2 comes back as "" rather than null, so callers cannot
                            // tell a stored NULL from a stored empty string. SHORT_NAME below
                            // follows the same rule.
                            NAME2 = ((_dtrDataReader["NAME2"] != System.DBNull.Value) ? (string)_dtrDataReader["NAME2"] : "");
                            DOMAIN_ORDER = Convert.ToInt32(_dtrDataReader["DOMAIN_ORDER"]);
                            CAM_DOM_ID = Convert.ToInt32(_dtrDataReader["CAM_DOM_ID"]);
                            CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                            SHORT_NAME = ((_dtrDataReader["SHORT_NAME"] != System.DBNull.Value) ? (string)_dtrDataReader["SHORT_NAME"] : "");
                            // CRG_COM_ID is the only output that keeps NULL as null, which matches
                            // the null-to-DBNull mapping in Insert and Update.
                            CRG_COM_ID = (_dtrDataReader["CRG_COM_ID"] != System.DBNull.Value) ? Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]) : (int?)null;
                        }
                        // Closing the reader also closes the connection through CloseConnection.
                        // The explicit Close and Dispose calls that follow run before the using
                        // blocks end.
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
                // This exception is built from the WriteErrorLog message alone, so neither the
                // original exception nor its inner exception is attached.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }

        /// <summary>
        /// Runs the load-all procedure without parameters and returns the open reader. The caller
        /// must close that reader to free the connection.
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
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_DOM_VALUES_Load_All";
                UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Uses the same cleanup rule as LoadByDomainID: the connection and command are
                // released only if the connection was already open, and any reader held in the
                // field is closed.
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
        #endregion

        #region Update
        /// <summary>
        /// Updates a domain value row with the same arguments and null mapping as Insert: NAME2,
        /// SHORT_NAME and CRG_COM_ID become SQL NULL when null, and NAME is passed as given.
        /// </summary>
        public void Update(int VALUE, string NAME, string NAME2, int DOMAIN_ORDER, int CAM_DOM_ID, int CAM_APP_ID, string SHORT_NAME, int? CRG_COM_ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_DOM_VALUES_Update";
                        _VALUE = _cmdCommand.Parameters.Add("P_VALUE", MySqlDbType.Int32);
                        _VALUE.Direction = ParameterDirection.Input;
                        _VALUE.Value = VALUE;
                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;
                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = (NAME2 == null) ? (object)DBNull.Value : NAME2;
                        _DOMAIN_ORDER = _cmdCommand.Parameters.Add("P_DOMAIN_ORDER", MySqlDbType.Int32);
                        _DOMAIN_ORDER.Direction = ParameterDirection.Input;
                        _DOMAIN_ORDER.Value = DOMAIN_ORDER;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;
                        _SHORT_NAME = _cmdCommand.Parameters.Add("P_SHORT_NAME", MySqlDbType.VarChar);
                        _SHORT_NAME.Direction = ParameterDirection.Input;
                        _SHORT_NAME.Value = (SHORT_NAME == null) ? (object)DBNull.Value : SHORT_NAME;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // CRG_COM_ID null sends SQL NULL, which means a value that was set before
                        // is replaced by NULL instead of being left unchanged.
                        _CRG_COM_ID.Value = ((CRG_COM_ID != null) ? (object)CRG_COM_ID : DBNull.Value);
                        _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", MySqlDbType.Int32);
                        _CAM_DOM_ID.Direction = ParameterDirection.Input;
                        _CAM_DOM_ID.Value = CAM_DOM_ID;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // The affected-row count is discarded, so an update that matches no row
                        // finishes the same way as one that changes a row.
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Failures are reported as in Delete and Insert, with the message from
                // LogLibrary.WriteErrorLog and the original's inner exception.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        #endregion    

    }
}
