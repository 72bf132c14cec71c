/*
 * Wraps MySQL stored procedures that search, insert, update, delete and load rows of a report
 * printing history, each row holding a print date, language, format, user name, report code and
 * optional company id. Every public method builds a new connection and command into the shared
 * instance fields, adds typed parameters, opens the connection through
 * UtilitiesDAL.ProcessConnection, then runs the procedure, so the fields only reflect the most
 * recent call. SEARCH_REPORTS_HISTORY and LoadAll hand back an open reader created with
 * CommandBehavior.CloseConnection, leaving the caller to close it; the other methods finish their
 * work before returning. Failures are rethrown as a new Exception that keeps the caught
 * exception's InnerException.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;
using OBRITIX.Framework.Common;

namespace Modules.DAL.DataBase
{
    /// <summary>
    /// Holds no state between calls beyond the connection string; each method reassigns the
    /// connection, command, reader and parameter fields it uses.
    /// </summary>
    internal class REPORTS_HISTORY_DAL_My_SQL
    {
        #region Variables Declaration

        /// <summary>
        /// Parameters used only by the search procedure; the fields below are shared by several
        /// methods and overwritten by each call.
        /// </summary>
        private MySqlParameter _CAM_RMU_ID;
        private MySqlParameter _From_PRINTING_DATE;
        private MySqlParameter _To_PRINTING_DATE;

        /// <summary>
        /// Read once, when the instance is created, from UtilitiesDAL.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.MySQLConnectionString;
        private MySqlConnection _conConnection;
        private MySqlCommand _cmdCommand;
        /// <summary>
        /// Set by SEARCH_REPORTS_HISTORY, Load and LoadAll; it is not cleared between calls.
        /// </summary>
        private MySqlDataReader _dtrDataReader;
        private MySqlParameter _ID;
        private MySqlParameter _PRINTING_DATE;
        private MySqlParameter _REP_PRINT_LANG;
        private MySqlParameter _REP_FORMAT;
        private MySqlParameter _USERNAME;
        private MySqlParameter _CAM_RPT_CODE;
        private MySqlParameter _CRG_COM_ID;
        #endregion

        #region Functions

        /// <summary>
        /// Runs the search procedure and returns its reader unread, so the caller must iterate and
        /// close it; closing the reader also closes the connection because of CloseConnection.
        /// </summary>
        public MySqlDataReader SEARCH_REPORTS_HISTORY(int ReportMenueID, string ReportCode, string PrintedBy, DateTime FromPrintDate, DateTime ToPrintDate, int? CRG_COM_ID)
        {

            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_REP_HISTORY_SEARCH";

            _CAM_RMU_ID = _cmdCommand.Parameters.Add("P_CAM_RMU_ID", MySqlDbType.Int32);
            _CAM_RMU_ID.Direction = ParameterDirection.Input;
            _CAM_RMU_ID.Value = ReportMenueID;

            _From_PRINTING_DATE = _cmdCommand.Parameters.Add("P_From_PRINTING_DATE", MySqlDbType.Date);
            _From_PRINTING_DATE.Direction = ParameterDirection.Input;
            // A date whose year is 1900 counts as "no bound" and is sent as SQL NULL, so any day
            // in that year, not only the first, drops the filter; every other date is passed as a
            // DATE value.
            _From_PRINTING_DATE.Value = (FromPrintDate.Year != 1900) ? (object)FromPrintDate : DBNull.Value;

            _To_PRINTING_DATE = _cmdCommand.Parameters.Add("P_To_PRINTING_DATE", MySqlDbType.Date);
            _To_PRINTING_DATE.Direction = ParameterDirection.Input;
            _To_PRINTING_DATE.Value = (ToPrintDate.Year != 1900) ? (object)ToPrintDate : DBNull.Value;

            _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar);
            _CAM_RPT_CODE.Direction = ParameterDirection.Input;
            // A null report code becomes SQL NULL, while an empty string is sent as an empty
            // string, so the two may filter differently in the procedure.
            _CAM_RPT_CODE.Value = ReportCode ?? (object)DBNull.Value;

            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = PrintedBy ?? (object)DBNull.Value;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            // A missing company id is sent as SQL NULL rather than zero.
            _CRG_COM_ID.Value = (CRG_COM_ID != null) ? (object)CRG_COM_ID : DBNull.Value;

            // Only opening and executing are guarded; parameter setup above runs outside the try.
            try
            {
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                // The connection stays open after this returns and is closed when the caller
                // closes the reader.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception ex)
            {
                // Connection and command are closed and disposed only when the connection reached
                // the Open state.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }

                // Closes whatever reader the shared field currently holds.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // The new exception carries the caught message and the caught exception's
                // InnerException.
                throw new Exception(ex.Message, ex.InnerException);
            }

            return _dtrDataReader;
        }

        /// <summary>
        /// Inserts one history row and returns the id the procedure writes into P_ID; the ID
        /// argument's value is not what comes back.
        /// </summary>
        public int Insert(int ID, DateTime PRINTING_DATE, int REP_PRINT_LANG, int REP_FORMAT, string USERNAME, string CAM_RPT_CODE, int? CRG_COM_ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REP_HISTORY_INSERT";

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        // With Output direction the procedure fills P_ID, and that value is read
                        // after execution.
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;

                        _PRINTING_DATE = _cmdCommand.Parameters.Add("P_PRINTING_DATE", MySqlDbType.DateTime);
                        _PRINTING_DATE.Direction = ParameterDirection.Input;
                        _PRINTING_DATE.Value = PRINTING_DATE;

                        _REP_PRINT_LANG = _cmdCommand.Parameters.Add("P_REP_PRINT_LANG", MySqlDbType.Int32);
                        _REP_PRINT_LANG.Direction = ParameterDirection.Input;
                        _REP_PRINT_LANG.Value = REP_PRINT_LANG;

                        _REP_FORMAT = _cmdCommand.Parameters.Add("P_REP_FORMAT", MySqlDbType.Int32);
                        _REP_FORMAT.Direction = ParameterDirection.Input;
                        _REP_FORMAT.Value = REP_FORMAT;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        // User name and report code are passed as given, so a null here is not
                        // turned into DBNull as it is in the search.
                        _USERNAME.Value = USERNAME;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = (CRG_COM_ID != null) ? (object)CRG_COM_ID : DBNull.Value;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // The output is converted through its string form, so a NULL P_ID yields
                        // an empty string and Convert.ToInt32 throws a FormatException, which the
                        // catch below logs and rethrows.
                        int ReturnValue = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        // Closed explicitly before the using blocks dispose the connection and
                        // command.
                        _conConnection.Close();

                        return ReturnValue;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The new exception's message is the string LogLibrary.WriteErrorLog returns for
                // the caught exception.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Sends every column with P_ID as input to identify the row; nothing is returned, so the
        /// caller cannot tell from here how many rows changed.
        /// </summary>
        public void Update(int ID, DateTime PRINTING_DATE, int REP_PRINT_LANG, int REP_FORMAT, string USERNAME, string CAM_RPT_CODE, int? CRG_COM_ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REP_HISTORY_UPDATE";

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _PRINTING_DATE = _cmdCommand.Parameters.Add("P_PRINTING_DATE", MySqlDbType.DateTime);
                        _PRINTING_DATE.Direction = ParameterDirection.Input;
                        _PRINTING_DATE.Value = PRINTING_DATE;

                        _REP_PRINT_LANG = _cmdCommand.Parameters.Add("P_REP_PRINT_LANG", MySqlDbType.Int32);
                        _REP_PRINT_LANG.Direction = ParameterDirection.Input;
                        _REP_PRINT_LANG.Value = REP_PRINT_LANG;

                        _REP_FORMAT = _cmdCommand.Parameters.Add("P_REP_FORMAT", MySqlDbType.Int32);
                        _REP_FORMAT.Direction = ParameterDirection.Input;
                        _REP_FORMAT.Value = REP_FORMAT;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = (CRG_COM_ID != null) ? (object)CRG_COM_ID : DBNull.Value;


                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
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

        /// <summary>
        /// Deletes the row with the given id and returns the procedure's P_ERR_MSG text.
        /// </summary>
        public string Delete(int ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REP_HISTORY_DELETE";

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        // Up to 200 characters of message come back through this output parameter.
                        _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.VarChar, 200).Direction = ParameterDirection.Output;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();

                        // If the procedure leaves P_ERR_MSG as NULL, DBNull's ToString gives an
                        // empty string, so an empty result is what the caller receives in that
                        // case.
                        string ReturnValue = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();

                        _conConnection.Close();

                        return ReturnValue;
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

        /// <summary>
        /// Loads one row into the ref arguments; when the procedure returns no rows they keep the
        /// caller's values, so callers need their own way to tell "not found" from a real row.
        /// </summary>
        public void Load(ref int ID, ref DateTime PRINTING_DATE, ref int REP_PRINT_LANG, ref int REP_FORMAT, ref string USERNAME, ref string CAM_RPT_CODE, ref int? CRG_COM_ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REP_HISTORY_LOAD";

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // The incoming CRG_COM_ID is sent as a filter and, when a row is found,
                        // replaced by the row's value.
                        _CRG_COM_ID.Value = (CRG_COM_ID != null) ? (object)CRG_COM_ID : DBNull.Value;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        if (_dtrDataReader.HasRows)
                        {
                            // Only the first row is read; any further rows are ignored.
                            _dtrDataReader.Read();

                            // Convert.ToInt32 and Convert.ToDateTime throw InvalidCastException on
                            // a NULL column, so ID, PRINTING_DATE, REP_PRINT_LANG and REP_FORMAT
                            // must be non-null in the result.
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            PRINTING_DATE = Convert.ToDateTime(_dtrDataReader["PRINTING_DATE"]);
                            REP_PRINT_LANG = Convert.ToInt32(_dtrDataReader["REP_PRINT_LANG"]);
                            REP_FORMAT = Convert.ToInt32(_dtrDataReader["REP_FORMAT"]);
                            // A NULL USERNAME or CAM_RPT_CODE comes back as an empty string, not
                            // null.
                            USERNAME = Convert.ToString(_dtrDataReader["USERNAME"]);
                            CAM_RPT_CODE = _dtrDataReader["CAM_RPT_CODE"].ToString();
                            // A NULL company id maps to a null int? instead of throwing.
                            CRG_COM_ID = (_dtrDataReader["CRG_COM_ID"] != DBNull.Value) ? (int?)Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]) : null;
                        }

                        // Closing the reader also closes the connection because of
                        // CloseConnection; the explicit closes after it then find it already
                        // closed.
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
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Returns an open reader over all history rows for the given company; the caller must
        /// close it to release the connection.
        /// </summary>
        public MySqlDataReader LoadAll(int COM_ID)
        {

            // Unlike the search, construction and parameter setup are inside the try as well.
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REP_HISTORY_LOAD_ALL";

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // The company id is always sent as a value here; there is no null case.
                _CRG_COM_ID.Value = COM_ID;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Cleanup mirrors the search method: connection and command are released only if
                // the connection was open, then any reader held by the field is closed.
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
    }
}
