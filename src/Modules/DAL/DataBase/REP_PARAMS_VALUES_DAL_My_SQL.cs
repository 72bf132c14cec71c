/*
 * Runs stored procedures on report parameter values through MySQL and hands back their results as
 * a DataSet, an open data reader, ref arguments, an error-message string or a duplicate flag. Each
 * public method creates a fresh connection and command in the shared fields, binds its parameters,
 * calls UtilitiesDAL.ProcessConnection and then runs the procedure. The fields are replaced on
 * every call, so after a call they refer to that call's objects only. Failures are rethrown as a
 * new Exception: most methods use the message returned by LogLibrary.WriteErrorLog, while LoadAll,
 * ChickDuplication and Load_By_Report_Code reuse the original message. In every case the inner
 * exception is the original's InnerException.
 */
using System;
using System.Data;
using JalvoTro.DAL;
using MySql.Data.MySqlClient;

//REP_PARAMS_VALUES_DAL_My_SQL_Start
namespace Modules.DAL.DataBase
{
    /// <summary>
    /// Groups the stored-procedure calls for report parameter values, keyed by a report code and a
    /// parameter id. The fields below hold the objects of the most recent call.
    /// </summary>
    internal class REP_PARAMS_VALUES_DAL_My_SQL
    {
        #region Globel variables
        /// <summary>
        /// Only LoadParamValues sets and uses the adapter.
        /// </summary>
        private MySqlDataAdapter _dataAdapter;
        private MySqlConnection _conConnection;
        private MySqlCommand _cmdCommand;
        private MySqlDataReader _dtrDataReader;
        /// <summary>
        /// Each method that sends an error-message output parameter rebinds this field.
        /// </summary>
        private MySqlParameter _ERR_MSG;
        private MySqlParameter _VALUE;
        private MySqlParameter _NAME;
        private MySqlParameter _NAME2;
        private MySqlParameter _VALUE_ORDER;
        private MySqlParameter _CAM_RPM_ID;
        private MySqlParameter _CAM_RPT_CODE;
        /// <summary>
        /// Output count filled by the duplicate-check procedure and read by ChickDuplication after
        /// the command has been disposed.
        /// </summary>
        private MySqlParameter _P_COUNT;
        #endregion end of Globel Variables
        /// <summary>
        /// Read once when the instance is created, so a later change to
        /// UtilitiesDAL.MySQLConnectionString does not reach an existing instance.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.MySQLConnectionString;
        #region Functions

        #region LoadParamValues
        /// <summary>
        /// Fills a DataSet with the rows the procedure returns for one report code and parameter
        /// id. The adapter adds one table per result set, so a procedure that returns no rows still
        /// yields a DataSet.
        /// </summary>
        public DataSet LoadParamValues(string strRepCode, int ParamID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                // Both using blocks dispose the connection and command on exit, including when the
                // return inside them runs.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet ds = new DataSet();

                        _dataAdapter = new MySqlDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_PARAMS_VALUES_BY_CODE_RPM_ID";
                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = strRepCode;
                        _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", MySqlDbType.Int32);
                        _CAM_RPM_ID.Direction = ParameterDirection.Input;
                        _CAM_RPM_ID.Value = ParamID;

                        // Every method calls this after the connection string and command are set
                        // and before the command runs.
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Fill runs the select command over the connection that ProcessConnection
                        // has just handled.
                        _dataAdapter.Fill(ds);
                        _conConnection.Close();
                        return ds;
                    }
                }
            } catch (Exception ex) {
                // The thrown exception takes the string returned by the error-log writer as its
                // message. Its inner exception is ex.InnerException, not ex itself.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        #endregion


        #region Delete  (DELETE LIST)
        /// <summary>
        /// Deletes the parameter values that match a parameter id and report code. Returns the
        /// procedure's P_ERR_MSG output, passed through UtilitiesDAL.GetOutputParameter.
        /// </summary>
        public string Delete(Int32 CAM_RPM_ID, string CAM_RPT_CODE)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_REP_PARAMS_VALUES_DELETE_BY";

                        _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", MySqlDbType.Int32);
                        _CAM_RPM_ID.Direction = ParameterDirection.Input;
                        _CAM_RPM_ID.Value = CAM_RPM_ID;
                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;
                        // Output parameter through which the procedure reports an error text.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        // The Size of 200 caps how long the returned error text can be.
                        _ERR_MSG.Size = 200;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();

                        // The output is read by parameter name after ExecuteNonQuery, because it
                        // only has a value once the procedure has run.
                        String strErr = UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERR_MSG"].Value);

                        _conConnection.Close();

                        return strErr;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
      
        #endregion end of Delete

        #region Delete
        /// <summary>
        /// Deletes one value under a parameter id and report code. Unlike the overload above, it
        /// converts P_ERR_MSG with ToString instead of GetOutputParameter.
        /// </summary>
        public string Delete(string VALUE, Int32 CAM_RPM_ID, string CAM_RPT_CODE)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REP_PARAMS_VALUES_DELETE";

                        _VALUE = _cmdCommand.Parameters.Add("P_VALUE", MySqlDbType.VarChar);
                        _VALUE.Direction = ParameterDirection.Input;
                        _VALUE.Value = VALUE;
                        _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", MySqlDbType.Int32);
                        _CAM_RPM_ID.Direction = ParameterDirection.Input;
                        _CAM_RPM_ID.Value = CAM_RPM_ID;
                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 200;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // A DBNull output becomes an empty string through ToString.
                        String strErr = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();

                        _conConnection.Close();

                        return strErr;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        #endregion


        #region Insert (SAVE LIST)
        /// <summary>
        /// Inserts one value row through the insert procedure and returns nothing. Any failure
        /// surfaces only as the rethrown exception.
        /// </summary>
        public void Insert(string VALUE, string NAME, string NAME2, Int32 VALUE_ORDER, Int32 CAM_RPM_ID, string CAM_RPT_CODE)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REP_PARAMS_VALUES_INSERT";

                        _VALUE = _cmdCommand.Parameters.Add("P_VALUE", MySqlDbType.VarChar);
                        _VALUE.Direction = ParameterDirection.Input;
                        _VALUE.Value = VALUE;
                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;
                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                        _NAME2.Direction = ParameterDirection.Input;
                        // A null or empty NAME2 is sent as DBNull, so for example "" is stored as
                        // NULL rather than as an empty string.
                        _NAME2.Value = string.IsNullOrEmpty(NAME2) ? System.DBNull.Value : (Object)NAME2;
                        _VALUE_ORDER = _cmdCommand.Parameters.Add("P_VALUE_ORDER", MySqlDbType.Int32);
                        _VALUE_ORDER.Direction = ParameterDirection.Input;
                        _VALUE_ORDER.Value = VALUE_ORDER;
                        _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", MySqlDbType.Int32);
                        _CAM_RPM_ID.Direction = ParameterDirection.Input;
                        _CAM_RPM_ID.Value = CAM_RPM_ID;
                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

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
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
      
        #endregion end of Insert

        #region Load (LOAD ONE RECORD)
        /// <summary>
        /// Uses VALUE, CAM_RPM_ID and CAM_RPT_CODE as the lookup key, then writes all six ref
        /// arguments from the first row returned. When there is no row, every argument keeps the
        /// value the caller passed in.
        /// </summary>
        public void Load(ref string VALUE, ref string NAME, ref string NAME2, ref Int32 VALUE_ORDER, ref Int32 CAM_RPM_ID, ref string CAM_RPT_CODE)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REP_PARAMS_VALUES_LOAD";

                        _VALUE = _cmdCommand.Parameters.Add("P_VALUE", MySqlDbType.VarChar);
                        _VALUE.Direction = ParameterDirection.Input;
                        _VALUE.Value = VALUE;
                        _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", MySqlDbType.Int32);
                        _CAM_RPM_ID.Direction = ParameterDirection.Input;
                        _CAM_RPM_ID.Value = CAM_RPM_ID;
                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // CloseConnection makes closing the reader also close the connection.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        // Only the first row is read, even if the procedure returns more than one.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            VALUE = Convert.ToString(_dtrDataReader["VALUE"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            // A NULL NAME2 comes back as "", the reverse of the DBNull mapping in
                            // Insert and Update.
                            NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)(_dtrDataReader["NAME2"]) : "";
                            VALUE_ORDER = Convert.ToInt32(_dtrDataReader["VALUE_ORDER"]);
                            CAM_RPM_ID = Convert.ToInt32(_dtrDataReader["CAM_RPM_ID"]);
                            CAM_RPT_CODE = Convert.ToString(_dtrDataReader["CAM_RPT_CODE"]);
                        }
                        // The reader, and then the connection, are closed and disposed explicitly
                        // before the using blocks dispose them again.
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
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
      
        #endregion end of Load

        #region LoadAll (LOAD LIST)
        /// <summary>
        /// Returns the reader still open, with no using block, so the connection stays open after
        /// the method returns. The caller must close the reader, and CloseConnection then closes
        /// the connection too.
        /// </summary>
        public MySqlDataReader LoadAll()
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REP_PARAMS_VALUES_ALL";

                UtilitiesDAL.ProcessConnection(_conConnection);
                // The procedure takes no parameters and lists every stored value row.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Cleanup on failure closes the connection only if it reached the Open state.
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

                // Unlike most methods here, this path writes no error log and keeps only the
                // message.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
      
        #endregion end of LoadAll

        #region Update (UPDATE ONE RECORD)
        /// <summary>
        /// Rewrites one value row with the same six inputs and the same NAME2 handling as Insert.
        /// Which row is matched is decided by the procedure.
        /// </summary>
        public void Update(string VALUE, string NAME, string NAME2, Int32 VALUE_ORDER, Int32 CAM_RPM_ID, string CAM_RPT_CODE)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        this._conConnection.ConnectionString = this._ConnectionString;

                        this._cmdCommand.Connection = this._conConnection;
                        this._cmdCommand.CommandType = CommandType.StoredProcedure;
                        this._cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REP_PARAMS_VALUES_UPDATE";

                        this._VALUE = this._cmdCommand.Parameters.Add("P_VALUE", MySqlDbType.VarChar);
                        this._VALUE.Direction = ParameterDirection.Input;
                        this._VALUE.Value = VALUE;
                        this._NAME = this._cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        this._NAME.Direction = ParameterDirection.Input;
                        this._NAME.Value = NAME;
                        this._NAME2 = this._cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                        this._NAME2.Direction = ParameterDirection.Input;
                        // Empty or null NAME2 becomes DBNull, as in Insert.
                        this._NAME2.Value = string.IsNullOrEmpty(NAME2) ? System.DBNull.Value : (Object)NAME2;
                        this._VALUE_ORDER = this._cmdCommand.Parameters.Add("P_VALUE_ORDER", MySqlDbType.Int32);
                        this._VALUE_ORDER.Direction = ParameterDirection.Input;
                        this._VALUE_ORDER.Value = VALUE_ORDER;
                        this._CAM_RPM_ID = this._cmdCommand.Parameters.Add("P_CAM_RPM_ID", MySqlDbType.Int32);
                        this._CAM_RPM_ID.Direction = ParameterDirection.Input;
                        this._CAM_RPM_ID.Value = CAM_RPM_ID;
                        this._CAM_RPT_CODE = this._cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar);
                        this._CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        this._CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        UtilitiesDAL.ProcessConnection(this._conConnection);
                        this._cmdCommand.ExecuteNonQuery();

                        this._conConnection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                this._conConnection.Close();
                this._cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
      
        #endregion end of Update

        /// <summary>
        /// Asks the duplicate-check procedure how many rows match VALUE, CAM_RPM_ID and
        /// CAM_RPT_CODE, and returns true when that count is above zero.
        /// </summary>
        public bool ChickDuplication(string VALUE, int CAM_RPM_ID, string CAM_RPT_CODE)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        this._conConnection.ConnectionString = this._ConnectionString;

                        this._cmdCommand.Connection = this._conConnection;
                        this._cmdCommand.CommandType = CommandType.StoredProcedure;
                        this._cmdCommand.CommandText = "DBPKG_CORE_MODULES_CHECK_DUPLICATE";

                        this._VALUE = this._cmdCommand.Parameters.Add("P_VALUE", MySqlDbType.VarChar);
                        this._VALUE.Direction = ParameterDirection.Input;
                        this._VALUE.Value = VALUE;
                        this._CAM_RPM_ID = this._cmdCommand.Parameters.Add("P_CAM_RPM_ID", MySqlDbType.Int32);
                        this._CAM_RPM_ID.Direction = ParameterDirection.Input;
                        this._CAM_RPM_ID.Value = CAM_RPM_ID;
                        this._CAM_RPT_CODE = this._cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar);
                        this._CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        this._CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        // Output-only count; its starting value of null is replaced when the
                        // procedure runs.
                        this._P_COUNT = this._cmdCommand.Parameters.Add("P_COUNT", MySqlDbType.Int32);
                        this._P_COUNT.Direction = ParameterDirection.Output;
                        this._P_COUNT.Value = null;

                        UtilitiesDAL.ProcessConnection(this._conConnection);
                        this._cmdCommand.ExecuteNonQuery();
                        this._conConnection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                if (this._conConnection.State != ConnectionState.Closed)
                {
                    this._conConnection.Close();
                }
                this._cmdCommand.Dispose();
                throw new Exception(ex.Message, ex.InnerException);
            }


            // Reached only when no exception was thrown. The parameter object keeps its output
            // value after the command's using block has disposed the command.
            int Count = 0;
            bool IsDuplicated = false;
            // The value is parsed only when the parameter's IsNullable flag is false; otherwise
            // Count stays 0 and the method returns false.
            if (!_P_COUNT.IsNullable)
            {
                Count = int.Parse(_P_COUNT.Value.ToString());
            }

            // Example: a returned count of 2 gives true, and a count of 0 gives false.
            if (Count > 0)
            {
                IsDuplicated = true;
            }
            return IsDuplicated;
        }

        #region Load_By_Report_Code
        /// <summary>
        /// Returns an open reader over every value row for one report code. As with LoadAll, the
        /// caller must close it to release the connection.
        /// </summary>
        public MySqlDataReader Load_By_Report_Code(string CAM_RPT_CODE)
        {
            try
            {

                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES_PARAMS_VALUES_BY_REPORT_CODE";

                _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar);
                _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                UtilitiesDAL.ProcessConnection(_conConnection);
                // CloseConnection ties the connection's lifetime to the reader returned to the
                // caller.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);


                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // The connection and command are disposed only when the connection is open, so a
                // failure before ProcessConnection leaves them undisposed.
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
      
        #endregion end of Load_By_Report_Code
        #endregion End of Functions
    }
}
//REP_PARAMS_VALUES_DAL_My_SQL_End
