/*
 * Reads and writes report image records through MySQL stored procedures, with one procedure per
 * operation: list by report code, list by COM_ID, load one record, insert, update and delete. Each
 * public method builds a fresh connection and command from the shared connection string, binds its
 * parameters by name, passes the connection to UtilitiesDAL.ProcessConnection and then executes.
 * The two list methods return a live data reader that the caller must close. The other methods
 * finish their own database work and either return a value or fill ref arguments. Null strings and
 * null nullable integers are sent as database NULL, and any failure is rethrown as a new
 * Exception.
 */
namespace Modules.DAL.DataBase
{
    using System;
    using System.Data;

    internal class REP_IMAGES_DAL_My_SQL
    {
        /// <summary>
        /// Read once when the instance is created, so every call on one instance uses the same
        /// connection string.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.MySQLConnectionString;
        /// <summary>
        /// These fields are reassigned at the start of every method, so they only ever refer to the
        /// objects of the most recent call on this instance.
        /// </summary>
        private MySql.Data.MySqlClient.MySqlConnection _conConnection;
        private MySql.Data.MySqlClient.MySqlCommand _cmdCommand;
        private MySql.Data.MySqlClient.MySqlDataReader _dtrDataReader;
        #region Parameters

        /// <summary>
        /// Each parameter field is overwritten by whichever method binds a parameter of that name;
        /// the fields are not read back between calls.
        /// </summary>
        private MySql.Data.MySqlClient.MySqlParameter _RefCursor;
        private MySql.Data.MySqlClient.MySqlParameter _ERR_MSG;
        private MySql.Data.MySqlClient.MySqlParameter _ID;
        private MySql.Data.MySqlClient.MySqlParameter _REPORT_IMAGE;
        private MySql.Data.MySqlClient.MySqlParameter _WIDTH;
        private MySql.Data.MySqlClient.MySqlParameter _HIGHT;
        private MySql.Data.MySqlClient.MySqlParameter _SUB_REPORT;
        private MySql.Data.MySqlClient.MySqlParameter _REPORT_FIELD;
        private MySql.Data.MySqlClient.MySqlParameter _CAM_RPT_CODE;
        private MySql.Data.MySqlClient.MySqlParameter _CRG_COM_ID;
        #endregion Parameters

        /// <summary>
        /// Returns an unread reader over the rows that the procedure returns for the given report
        /// code. It is opened with CloseConnection, so the caller owns the connection through the
        /// reader and releases it only by closing or disposing the reader.
        /// </summary>
        public MySql.Data.MySqlClient.MySqlDataReader LoadByReportCode(string ReportCode)
        {
            try
            {
                _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
                _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();

                _conConnection.ConnectionString = this._ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_REP_IMAGES_BY_REPORT";

                // Parameters are bound by name, so the text must match the procedure's parameter
                // names exactly; the order of the Add calls does not matter for this.
                _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                _CAM_RPT_CODE.Value = ReportCode;
                // The command is executed only after the connection has been passed to
                // ProcessConnection, in this method and in every other method here.
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                // Closing this reader also closes _conConnection because of
                // CommandBehavior.CloseConnection, which is why the method does not close the
                // connection itself on success.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception _ex)
            {
                // The connection and command are released here only if the connection reached the
                // Open state; a reader left over from an earlier call on this instance is closed
                // as well if the field still holds one.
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
                // The rethrown exception carries the caught exception's message and its inner
                // exception, not the caught exception itself.
                throw new Exception(_ex.Message, _ex.InnerException);
            }
        }
        /// <summary>
        /// Runs the delete procedure for the row identified by both ID and CAM_RPT_CODE, and
        /// returns the text that the procedure writes to P_ERR_MSG.
        /// </summary>
        public string Delete(int ID, string CAM_RPT_CODE)
        {
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REP_IMAGES_DELETE";
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        // Output parameter with room for 200 characters; the procedure reports its
                        // result message through it instead of through a result set.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 200;
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // The message is read back by parameter name after ExecuteNonQuery,
                        // because output values are only filled in once the procedure has run.
                        string _ERRMSG = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        _conConnection.Close();
                        return _ERRMSG;
                    }

                }
            }
            catch (Exception _ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The new exception's message is whatever LogLibrary.WriteErrorLog returns for the
                // caught exception; the caught exception's inner exception is passed along.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(_ex), _ex.InnerException);
            }
        }
        /// <summary>
        /// Inserts one record and returns the integer that the procedure writes to P_ID. The ID
        /// argument is bound to that parameter, but the returned value comes from the procedure.
        /// </summary>
        public int Insert(int ID, string REPORT_IMAGE, int? WIDTH, int? HIGHT, string SUB_REPORT, string REPORT_FIELD, string CAM_RPT_CODE, int? CRG_COM_ID)
        {
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REP_IMAGES_INSERT";
                        // P_ID is declared as Output, so the value read back after execution is
                        // the one the procedure sets. For example, if the procedure writes 42,
                        // Insert returns 42.
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;
                        _REPORT_IMAGE = _cmdCommand.Parameters.Add("P_REPORT_IMAGE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _REPORT_IMAGE.Direction = ParameterDirection.Input;
                        _REPORT_IMAGE.Value = REPORT_IMAGE;
                        _WIDTH = _cmdCommand.Parameters.Add("P_WIDTH", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _WIDTH.Direction = ParameterDirection.Input;
                        // A null WIDTH is sent as DBNull.Value, so the column is stored as NULL; a
                        // value such as 300 is sent as the boxed integer. HIGHT and CRG_COM_ID are
                        // handled the same way.
                        _WIDTH.Value = WIDTH != null ? (object)WIDTH : DBNull.Value;
                        _HIGHT = _cmdCommand.Parameters.Add("P_HIGHT", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _HIGHT.Direction = ParameterDirection.Input;
                        _HIGHT.Value = HIGHT != null ? (object)HIGHT : DBNull.Value;
                        _SUB_REPORT = _cmdCommand.Parameters.Add("P_SUB_REPORT", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _SUB_REPORT.Direction= ParameterDirection.Input;
                        // Null strings become DBNull.Value, so they are stored as NULL rather than
                        // as empty text; an empty string is passed through unchanged.
                        _SUB_REPORT.Value = SUB_REPORT == null? (object)DBNull.Value: SUB_REPORT;
                        _REPORT_FIELD = _cmdCommand.Parameters.Add("P_REPORT_FIELD", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _REPORT_FIELD.Direction = ParameterDirection.Input;
                        _REPORT_FIELD.Value = REPORT_FIELD == null? (object) DBNull.Value:REPORT_FIELD;
                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID != null ? (object)CRG_COM_ID : DBNull.Value;
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // The output value is turned into text and then parsed, so a non-numeric
                        // value from the procedure makes Convert.ToInt32 throw and ends up in the
                        // catch below.
                        int _rowsAffected = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        _conConnection.Close();
                        return _rowsAffected;
                    }

                }
            }
            catch (Exception _ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(_ex), _ex.InnerException);
            }
        }
        /// <summary>
        /// Looks up one record by the incoming ID and CAM_RPT_CODE and copies its columns into the
        /// ref arguments. If the procedure returns no rows, every argument keeps the value the
        /// caller passed in.
        /// </summary>
        public void Load(ref int ID, ref string REPORT_IMAGE, ref int? WIDTH, ref int? HIGHT, ref string SUB_REPORT, ref string REPORT_FIELD, ref string CAM_RPT_CODE, ref int? CRG_COM_ID)
        {
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REP_IMAGES_LOAD_OVER";
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        // The ref values of ID and CAM_RPT_CODE act as the lookup keys here, and
                        // they are overwritten with the row's own values when a row is found.
                        _ID.Value = ID;
                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        // Only the first row is read; any further rows returned by the procedure
                        // are ignored.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            ID = System.Convert.ToInt32(_dtrDataReader["ID"]);
                            REPORT_IMAGE = System.Convert.ToString(_dtrDataReader["REPORT_IMAGE"]);
                            // A NULL WIDTH, HIGHT or CRG_COM_ID column becomes null in the
                            // nullable argument, which matches how Insert and Update send null.
                            if (_dtrDataReader["WIDTH"] != DBNull.Value)
                                WIDTH = System.Convert.ToInt32(_dtrDataReader["WIDTH"]);
                            else
                                WIDTH = null;
                            if (_dtrDataReader["HIGHT"] != DBNull.Value)
                                HIGHT = System.Convert.ToInt32(_dtrDataReader["HIGHT"]);
                            else
                                HIGHT = null;
                            // A NULL SUB_REPORT or REPORT_FIELD comes back as an empty string, not
                            // null. For example, inserting with SUB_REPORT null stores NULL, and
                            // Load then returns "".
                            SUB_REPORT = _dtrDataReader["SUB_REPORT"] != DBNull.Value ? (string) _dtrDataReader["SUB_REPORT"] : "";
                            REPORT_FIELD = _dtrDataReader["REPORT_FIELD"] != DBNull.Value ? (string)_dtrDataReader["REPORT_FIELD"] : "";

                            // Convert.ToString is used for REPORT_IMAGE and CAM_RPT_CODE, while
                            // the two optional text columns use a DBNull check and a direct cast.
                            CAM_RPT_CODE = System.Convert.ToString(_dtrDataReader["CAM_RPT_CODE"]);
                            if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
                                CRG_COM_ID = System.Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            else
                                CRG_COM_ID = null;
                        }
                        // The reader is closed explicitly before the using blocks end; because it
                        // was opened with CloseConnection, closing it already closes the
                        // connection too.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }

                }
            }
            catch (Exception _ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(_ex), _ex.InnerException);
            }
        }
        /// <summary>
        /// Returns an unread reader over every record that the procedure returns for COM_ID. As
        /// with LoadByReportCode, the caller must close the reader to release the connection.
        /// </summary>
        public MySql.Data.MySqlClient.MySqlDataReader LoadAll(int COM_ID)
        {
            try
            {
                _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
                _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();

                _conConnection.ConnectionString = this._ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REP_IMAGES_LOAD_All";
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // COM_ID is always sent as a non-null integer, unlike the nullable CRG_COM_ID
                // arguments of Insert and Update.
                _CRG_COM_ID.Value = COM_ID;
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception _ex)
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
                throw new Exception(_ex.Message, _ex.InnerException);
            }
        }
        /// <summary>
        /// Sends every column of the record identified by ID and CAM_RPT_CODE to the update
        /// procedure, using the same NULL mapping as Insert. It has no output parameters and
        /// returns nothing, so the caller gets no count of changed rows.
        /// </summary>
        public void Update(int ID, string REPORT_IMAGE, int? WIDTH, int? HIGHT, string SUB_REPORT, string REPORT_FIELD, string CAM_RPT_CODE, int? CRG_COM_ID)
        {
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REP_IMAGES_UPDATE";
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _REPORT_IMAGE = _cmdCommand.Parameters.Add("P_REPORT_IMAGE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _REPORT_IMAGE.Direction = ParameterDirection.Input;
                        _REPORT_IMAGE.Value = REPORT_IMAGE;
                        _WIDTH = _cmdCommand.Parameters.Add("P_WIDTH", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _WIDTH.Direction = ParameterDirection.Input;
                        _WIDTH.Value =  WIDTH != null ? (object)WIDTH : DBNull.Value;
                        _HIGHT = _cmdCommand.Parameters.Add("P_HIGHT", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _HIGHT.Direction = ParameterDirection.Input;
                        _HIGHT.Value = HIGHT != null ? (object)HIGHT : DBNull.Value;
                        _SUB_REPORT = _cmdCommand.Parameters.Add("P_SUB_REPORT", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _SUB_REPORT.Direction = ParameterDirection.Input;
                        _SUB_REPORT.Value = SUB_REPORT == null ? (object)DBNull.Value : SUB_REPORT;
                        _REPORT_FIELD = _cmdCommand.Parameters.Add("P_REPORT_FIELD", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _REPORT_FIELD.Direction = ParameterDirection.Input;
                        _REPORT_FIELD.Value = REPORT_FIELD == null ? (object)DBNull.Value : REPORT_FIELD;
                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID != null ? (object)CRG_COM_ID : DBNull.Value;
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        // The rows-affected count returned by ExecuteNonQuery is discarded; only
                        // an exception signals that the update failed.
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                    }

                }
            }
            catch (Exception _ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(_ex), _ex.InnerException);
            }

        }
    }
}
