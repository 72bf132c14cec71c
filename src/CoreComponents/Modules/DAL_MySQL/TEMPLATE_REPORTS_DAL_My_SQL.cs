using MySql.Data.MySqlClient;
using System;
using System.Data;
using OBRITIX.Framework.Common;

namespace CoreComponents.Modules.DAL_MySQL
{
    /// <summary>
    /// Wraps five stored procedures for one kind of record (ID, CAM_TEMPLATE_ID, CAM_RPT_CODE):
    /// insert, delete, load one, load all by company, and update; each method builds a new
    /// connection and command against the connection string captured at construction.
    /// </summary>
    class TEMPLATE_REPORTS_DAL_My_SQL
    {
        #region DAL functions

        /// <summary>
        /// Read once in the constructor, so a later change to the shared setting does not reach an
        /// instance that already exists.
        /// </summary>
        private string _ConnectionString;
        /// <summary>
        /// The connection, command, reader and parameter fields are overwritten at the start of
        /// every call, so one instance should run only one call at a time; two overlapping calls
        /// would swap each other's objects.
        /// </summary>
        private MySqlConnection _conConnection;
        private MySqlCommand _cmdCommand;
        private MySqlDataReader _dtrDataReader;
        private MySqlDataAdapter _dataAdapter;


        private MySqlParameter _ID;
        private MySqlParameter _CAM_TEMPLATE_ID;
        private MySqlParameter _CAM_RPT_CODE;

        private MySqlParameter _CRG_COM_ID;

        public TEMPLATE_REPORTS_DAL_My_SQL()
        {
            _ConnectionString = JalvoTro.DAL.UtilitiesDAL.MySQLConnectionString;
        }

        public int Insert(int ID, int CAM_TEMPLATE_ID, string CAM_RPT_CODE)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                // The using blocks dispose the command and the connection on both normal return
                // and exception, so the explicit Close calls inside are extra steps before
                // disposal.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_TEMPLATE_REPORTS_INSERT";


                        // P_ID is marked Output, so the stored procedure writes the generated key
                        // back into it; the value assigned from the argument is sent along but the
                        // result is read from the parameter afterwards.
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;

                        _CAM_TEMPLATE_ID = _cmdCommand.Parameters.Add("P_CAM_TEMPLATE_ID", MySqlDbType.Int32);
                        _CAM_TEMPLATE_ID.Direction = ParameterDirection.Input;
                        _CAM_TEMPLATE_ID.Value = CAM_TEMPLATE_ID;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarString);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        // Runs after the connection string is set and before the command executes;
                        // every method in this class keeps that order.
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        // Nothing is read back from the row count; only the output parameter
                        // carries a result.
                        _cmdCommand.ExecuteNonQuery();

                        // Get Newly Created Primary Key
                        int NewID = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());

                        // For example, if the procedure sets P_ID to 42, the value becomes "42"
                        // through ToString and Convert.ToInt32 turns it into 42, which is returned
                        // to the caller.
                        _conConnection.Close();

                        return NewID;
                    }
                }
            }
            catch (Exception er)
            {
                _conConnection.Close();

                _cmdCommand.Dispose();
                // The string returned by the error-log call becomes the new exception's message,
                // and only the original's inner exception is passed on, not the caught exception
                // itself.
                throw new Exception(LogLibrary.WriteErrorLog(er), er.InnerException);
            }
        }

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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_TEMPLATE_REPORTS_DELETE";


                        // The key alone selects the row; unlike Insert, P_ID here is a plain
                        // input.
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        // No affected-row count is checked, so this method raises no error of its
                        // own when the key matches nothing.
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception er)
            {
                _conConnection.Close();

                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(er), er.InnerException);
            }
        }

        /// <summary>
        /// Results come back through the ref arguments; when the procedure returns no rows, the
        /// caller's ID, CAM_TEMPLATE_ID and CAM_RPT_CODE keep the values they were passed in with.
        /// </summary>
        public void Load(ref int ID, ref int CAM_TEMPLATE_ID, ref string CAM_RPT_CODE)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_TEMPLATE_REPORTS_LOAD";


                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;


                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        // CloseConnection ties the connection's lifetime to the reader, so closing
                        // the reader further down also closes the connection.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        if (_dtrDataReader.HasRows)
                        {
                            // Only the first row is read; any further rows are ignored.
                            _dtrDataReader.Read();
                            // Convert.ToInt32 throws if the column holds a database null, and that
                            // error leaves through the catch below like any other failure.
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            CAM_TEMPLATE_ID = Convert.ToInt32(_dtrDataReader["CAM_TEMPLATE_ID"]);
                            CAM_RPT_CODE = Convert.ToString(_dtrDataReader["CAM_RPT_CODE"]);
                        }


                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();

                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception er)
            {
                _conConnection.Close();

                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(er), er.InnerException);
            }
        }

        /// <summary>
        /// Returns an open reader over all rows for the given company id; the caller owns it and
        /// must close it, which also closes the connection because of CloseConnection.
        /// </summary>
        public MySqlDataReader LoadAll(int COM_ID)
        {
            try
            {
                // No using blocks here, because disposing the connection or command before
                // returning would leave the returned reader unusable.
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_TEMPLATE_REPORTS_LOAD_ALL";

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception er)
            {
                // Cleanup is conditional because the failure may have happened before the
                // connection was opened or before a reader existed.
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

                // Unlike the other methods, this path does not write to the error log; it keeps
                // only the message and the inner exception.
                throw new Exception(er.Message, er.InnerException);
            }
        }

        /// <summary>
        /// Sends all three values to the update procedure; the row is chosen by ID, and as in
        /// Delete no row count is checked, so an unknown ID raises nothing here.
        /// </summary>
        public void Update(int ID, int CAM_TEMPLATE_ID, string CAM_RPT_CODE)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_TEMPLATE_REPORTS_UPDATE";


                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _CAM_TEMPLATE_ID = _cmdCommand.Parameters.Add("P_CAM_TEMPLATE_ID", MySqlDbType.Int32);
                        _CAM_TEMPLATE_ID.Direction = ParameterDirection.Input;
                        _CAM_TEMPLATE_ID.Value = CAM_TEMPLATE_ID;

                        // VarString matches Insert, so both paths send CAM_RPT_CODE with the same
                        // parameter type.
                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarString);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception er)
            {
                _conConnection.Close();

                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(er), er.InnerException);
            }
        }

        #endregion

    }
}
