/*
 * Wraps MySQL stored procedures for per-user work-time rows: two loads that return open readers,
 * an insert, an update, a delete, a single-row load into ref arguments, and a validity check.
 * Every method creates a fresh connection and command, stores them in the shared instance fields,
 * adds named parameters, calls UtilitiesDAL.ProcessConnection on the connection, and then executes
 * the procedure. Because the fields are reassigned on each call, they hold whichever call ran last
 * on the instance. Any failure is passed to LogLibrary.WriteErrorLog and rethrown as a new
 * Exception whose message is that call's return value. Readers from LoadBy and LoadAll stay open
 * until the caller closes them.
 */
using System;
using System.Linq;
using JalvoTro.DAL;
using MySql.Data.MySqlClient;
using System.Data;
using OBRITIX.Framework.Common;

namespace Securities.DAL.DataBase
{
    /// <summary>
    /// Business access layer for the USERS_WORK_TIME table
    /// </summary>
    public class USERS_WORK_TIME_DAL_MySQL
    {
        #region Private Variables

        /// <summary>
        /// Connection, command and reader are shared by all methods; each method replaces them at
        /// its start, so no state carries meaningfully from one call to the next.
        /// </summary>
        private MySqlConnection _conConnection; 
        private MySqlCommand _cmdCommand;
        private MySqlDataReader _dtrDataReader;
        /// <summary>
        /// Read once, when the instance is constructed, from UtilitiesDAL.MySQLConnectionString,
        /// and assigned to every connection this class creates.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.MySQLConnectionString;

        #endregion

        #region Parameters

        // Input Parameters

        MySqlParameter _USERNAME;
        /// <summary>
        /// These parameter fields only keep the most recently added parameter of each name. Output
        /// values are read back by name from the command's Parameters collection, not through these
        /// fields.
        /// </summary>
        MySqlParameter _ID;
        MySqlParameter _START_TIME;
        MySqlParameter _END_TIME;
        MySqlParameter _DAY;
        MySqlParameter _CRG_COM_ID;

        // Output / Ret Parameters

        MySqlParameter _ERR_MSG;
        MySqlParameter _ERR_CODE;

        // Input Or Output Parameters
        MySqlParameter _IS_VALIDATE;
        #endregion

        /// <summary>
        /// Gets the user work time
        /// </summary>
        /// <param name="USERNAME">The username</param>
        /// <param name="CRG_COM_ID">The CRG_COM_ID</param>
        public MySqlDataReader LoadBy(string USERNAME, Int32? CRG_COM_ID)
        {
            // There are no using blocks here because the returned reader must outlive the method.
            // The connection stays open until the caller closes the reader, which
            // CommandBehavior.CloseConnection ties to the connection.
            try
            {
                _conConnection = new MySqlConnection();

                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;

                _cmdCommand.CommandType = CommandType.StoredProcedure;

                _cmdCommand.CommandText = "dbpkg_core_security_CSR_USERS_WORK_TIME_LOAD_BY";

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.String);
                _USERNAME.Direction = ParameterDirection.Input;
                // A null or empty username is sent as database NULL, so "" and null reach the
                // procedure the same way.
                _USERNAME.Value = (string.IsNullOrEmpty(USERNAME) ? (object)DBNull.Value : USERNAME);

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // -1 is treated like no value here: null or -1 becomes NULL, while 5 is sent as 5.
                // Insert, Update, LoadAll and CHECK_TIME_VALIDITY do not apply this -1 rule.
                _CRG_COM_ID.Value = ((CRG_COM_ID.HasValue && CRG_COM_ID.Value != -1) ? (object)CRG_COM_ID : DBNull.Value);

                // ProcessConnection is called only after all parameters are in place and just
                // before execution. Every method in this class follows this order.
                UtilitiesDAL.ProcessConnection(_conConnection);

                // With CloseConnection, closing the returned reader also closes _conConnection, so
                // the caller only needs to close or dispose the reader.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception exp)
            {
                // Only the failure path closes the connection here, together with any reader held
                // in the field, before the exception is rethrown.
                _conConnection.Close();
                _conConnection.Dispose();

                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }

                // The new exception's message is whatever WriteErrorLog returns. Its inner
                // exception is exp.InnerException rather than exp itself.
                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }

        /// <summary>
        /// Insert a records into USERS_WORK_TIME table.
        /// </summary>
        /// <param name="USERNAME">The USERNAME.</param>
        /// <param name="START_TIME">The START_TIME.</param>
        /// <param name="END_TIME">The END_TIME.</param>
        /// <param name="DAY">The DAY.</param>
        public Int32 Insert(Int32 ID, string USERNAME, DateTime START_TIME, DateTime END_TIME, Int32? DAY, Int32? CRG_COM_ID)
        {
            // The objects are created outside the try so the catch block can reach them. The using
            // blocks dispose both on a normal return.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        string ErrorMsg = null;
                        Int32 ret = 0;

                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "dbpkg_core_security_CSR_USERS_WORK_TIME_INSERT";

                        // Dim

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.String);
                        // Both error outputs are declared with Size 200 so the procedure can write
                        // strings back into them. Only P_ERROR_MSG is inspected after execution.
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.String);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        // P_ID is an Output here, unlike Update where it is an Input. The id that
                        // the procedure assigns is read back from it after execution.
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.String);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;

                        _START_TIME = _cmdCommand.Parameters.Add("P_START_TIME", MySqlDbType.Datetime);
                        _START_TIME.Direction = ParameterDirection.Input;
                        // Times are sent as formatted strings on a 24-hour clock, and fractional
                        // seconds are dropped. For example, 5:07:30.250 PM becomes "17:07:30"
                        // after the date part.
                        _START_TIME.Value = START_TIME.ToString("yyyy-MM-dd HH:mm:ss");

                        _END_TIME = _cmdCommand.Parameters.Add("P_END_TIME", MySqlDbType.Datetime);
                        _END_TIME.Direction = ParameterDirection.Input;
                        _END_TIME.Value = END_TIME.ToString("yyyy-MM-dd HH:mm:ss");

                        _DAY = _cmdCommand.Parameters.Add("P_DAY", MySqlDbType.Int32);
                        _DAY.Direction = ParameterDirection.Input;
                        // A null DAY becomes database NULL. Any other value, including 0 or -1, is
                        // passed through unchanged.
                        _DAY.Value = ((DAY != null) ? (object)DAY : DBNull.Value);

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // Unlike LoadBy, a CRG_COM_ID of -1 is sent as -1, not NULL.
                        _CRG_COM_ID.Value = ((CRG_COM_ID != null) ? (object)CRG_COM_ID : DBNull.Value);
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();

                        // When the procedure leaves P_ERROR_MSG NULL, the value is DBNull and
                        // ToString yields "", which the next test treats as success.
                        ErrorMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        // Only a non-empty message that is not the literal text "null" counts as a
                        // procedure error, and it is thrown with that text.
                        if (!(ErrorMsg == null) && ErrorMsg != "null" && ErrorMsg != "")
                        {
                            _conConnection.Close();
                            throw new Exception(ErrorMsg);
                        }

                        // The new id is read back whenever the procedure assigned one.
                        if (_cmdCommand.Parameters["P_ID"].Value != DBNull.Value)
                            ret = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());

                        // ret stays 0 when P_ID comes back NULL, so a return of 0 means the
                        // procedure reported no id.
                        _conConnection.Close();

                        return ret;
                    }
                }
            }
            catch (Exception exp)
            {
                // This catch also receives the exception thrown for a procedure error message.
                // That exception is wrapped again, so the caller sees the log call's result as the
                // message, with a null inner exception.
                _conConnection.Close();
                _cmdCommand.Dispose();

                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }

        /// <summary>
        /// Update a records into USERS_WORK_TIME table.
        /// </summary>
        /// <param name="USERNAME">The USERNAME.</param>
        /// <param name="START_TIME">The START_TIME.</param>
        /// <param name="END_TIME">The END_TIME.</param>
        /// <param name="DAY">The DAY.</param>
        public void Update(Int32 ID, string USERNAME, DateTime START_TIME, DateTime END_TIME, Int32? DAY, Int32? CRG_COM_ID)
        {
            // Update follows the same steps as Insert. The differences are that P_ID is an input
            // naming the row, nothing is returned, and the only results are success or an
            // exception.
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

                        _cmdCommand.CommandText = "dbpkg_core_security_CSR_USERS_WORK_TIME_UPDATE";

                        // Dim

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.String);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.String);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        // ID is sent as given to select the row to change. No check on its value
                        // is made here.
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.String);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;

                        _START_TIME = _cmdCommand.Parameters.Add("P_START_TIME", MySqlDbType.Datetime);
                        _START_TIME.Direction = ParameterDirection.Input;
                        _START_TIME.Value = START_TIME.ToString("yyyy-MM-dd HH:mm:ss");

                        _END_TIME = _cmdCommand.Parameters.Add("P_END_TIME", MySqlDbType.Datetime);
                        _END_TIME.Direction = ParameterDirection.Input;
                        _END_TIME.Value = END_TIME.ToString("yyyy-MM-dd HH:mm:ss");

                        _DAY = _cmdCommand.Parameters.Add("P_DAY", MySqlDbType.Int32);
                        _DAY.Direction = ParameterDirection.Input;
                        _DAY.Value = ((DAY != null) ? (object)DAY : DBNull.Value);

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = ((CRG_COM_ID != null) ? (object)CRG_COM_ID : DBNull.Value);
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // P_ERROR_MSG is read after the update, as in Insert, so a message set by
                        // the procedure reaches the caller as an exception.
                        _cmdCommand.ExecuteNonQuery();

                        // A NULL output becomes "" here, so the same rule as Insert applies: a
                        // non-empty message other than "null" becomes an exception.
                        string ErrorMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (!(ErrorMsg == null) && ErrorMsg != "null" && ErrorMsg != "")
                        {
                            _conConnection.Close();
                            throw new Exception(ErrorMsg);
                        }

                        _conConnection.Close();
                    }
                }
            }
            catch (Exception exp)
            {
                // Both the procedure-message exception and driver failures pass through here and
                // are rewrapped with the logged message.
                _conConnection.Close();
                _cmdCommand.Dispose();

                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }

        /// <summary>
        /// Delete the records from USERS_WORK_TIME.
        /// </summary>
        /// <param name="ID">ID of USERS_WORK_TIME</param>
        /// <returns>Error Msg</returns>
        public string Delete(Int32 ID)
        {
            // Delete reports procedure errors differently from Insert and Update: the message is
            // returned to the caller instead of being thrown. The output parameter is also named
            // P_ERR_MSG, not P_ERROR_MSG.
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

                        _cmdCommand.CommandText = "dbpkg_core_security_CSR_USERS_WORK_TIME_DELETE";
                        // Input Parameters

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        // Output / ret Parameters
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.String);
                        // Output-only; Size 200 gives the procedure room to return a message of up
                        // to that length.
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 200;


                        // Process Connection
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();

                        // A NULL output turns into "" through DBNull.ToString. An empty return
                        // therefore means the procedure set no message, and callers must test the
                        // string themselves.
                        string RetErrorMsg = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();


                        _conConnection.Close();

                        return RetErrorMsg;
                    }
                }
            }
            catch (Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();

                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }


        /// <summary>
        /// Returns an open reader over the rows for COM_ID. The value is sent exactly as given,
        /// with no null or -1 handling, and the caller must close the reader to release the
        /// connection.
        /// </summary>
        public MySqlDataReader LoadAll(Int32 COM_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();

                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;

                _cmdCommand.CommandType = CommandType.StoredProcedure;

                _cmdCommand.CommandText = "dbpkg_core_security_CSR_USERS_WORK_TIME_LOAD_All";

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                UtilitiesDAL.ProcessConnection(_conConnection);

                // CloseConnection hands connection cleanup to whoever closes the returned reader.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception exp)
            {
                // On failure the connection and any reader held in the field are closed here,
                // because no using block covers them.
                _conConnection.Close();
                _conConnection.Dispose();

                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }

                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }
        /// <summary>
        /// Load record by Id from USERS_WORK_TIME table.
        /// </summary>
        /// <param name="ID">Id of USERS_WORK_TIME</param>
        public void Load(ref Int32 ID, ref string USERNAME, ref DateTime START_TIME, ref DateTime END_TIME, ref Int32? DAY, ref Int32? CRG_COM_ID)
        {
            // Fills the ref arguments from the first row the procedure returns for ID. When no row
            // comes back, every ref argument keeps the value the caller passed in, so callers
            // cannot tell a missing row from one with identical values except by their own
            // defaults.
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

                        _cmdCommand.CommandText = "dbpkg_core_security_CSR_USERS_WORK_TIME_LOAD";

                        // Dim
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        // Process Connection
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        // The reader is consumed inside this method, so it is closed here rather
                        // than returned.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        // Only one Read is made. If the procedure returns several rows, the rest
                        // are ignored.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            // ID is overwritten with the stored value, so the caller's variable
                            // reflects the row actually read.
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            USERNAME = Convert.ToString(_dtrDataReader["USERNAME"]);
                            // Convert.ToDateTime throws if these columns are NULL, and the catch
                            // block then rewraps that failure.
                            START_TIME = Convert.ToDateTime(_dtrDataReader["START_TIME"]);
                            END_TIME = Convert.ToDateTime(_dtrDataReader["END_TIME"]);
                            // DAY and CRG_COM_ID are nullable, so a NULL column maps to null
                            // instead of throwing, e.g. a NULL DAY gives DAY = null.
                            if (_dtrDataReader["DAY"] != DBNull.Value)
                            {
                                DAY = Convert.ToInt32(_dtrDataReader["DAY"]);
                            }
                            else
                            {
                                DAY = null;
                            }
                            if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
                            {
                                CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            }
                            else
                            {
                                CRG_COM_ID = null;
                            }
                        }


                        // The reader is closed before the connection; with CloseConnection, this
                        // already closes the connection as well.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();

                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception exp)
            {
                // This catch closes the connection and disposes the command. An open reader is
                // released only through the connection close.
                _conConnection.Close();
                _cmdCommand.Dispose();

                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }

        /// <summary>
        /// Check Validity of Time 
        /// </summary>
        /// <param name="USERNAME">The UserName</param>
        public bool CHECK_TIME_VALIDITY(string USERNAME, int? CRG_COM_ID, ref bool IS_VALIDATE)
        {
            // Runs a separate validation procedure and returns its verdict both as the return
            // value and through IS_VALIDATE. P_ERROR_MSG is not inspected here, so only failures
            // raised by execution itself reach the catch.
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

                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CHECK_WORK_TIME_VALIDITY";
                        // Dim
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.String);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.String);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        // Declared Int32 so the procedure can report a numeric flag, which is read
                        // back as text below.
                        _IS_VALIDATE = _cmdCommand.Parameters.Add("P_IS_VALIDATE", MySqlDbType.Int32);
                        _IS_VALIDATE.Direction = ParameterDirection.Output;
                        _IS_VALIDATE.Size = 200;
                        _IS_VALIDATE.Value = null;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.String);
                        _USERNAME.Direction = ParameterDirection.Input;
                        // As in LoadBy, an empty or null username is sent as NULL.
                        _USERNAME.Value = (string.IsNullOrEmpty(USERNAME) ? (object)DBNull.Value : USERNAME);

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // A null CRG_COM_ID becomes NULL, while -1 is passed through as -1.
                        _CRG_COM_ID.Value = ((CRG_COM_ID != null) ? (object)CRG_COM_ID : DBNull.Value);

                        // Process Connection
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();

                        // "0", or an empty string when the procedure leaves the output NULL, means
                        // "not allowed"; any other value, such as 1, counts as allowed.
                        IS_VALIDATE = _cmdCommand.Parameters["P_IS_VALIDATE"].Value.ToString() != "0" && _cmdCommand.Parameters["P_IS_VALIDATE"].Value.ToString() != "";

                        // The connection is closed and disposed before returning the same value
                        // that was stored in the ref argument.
                        _conConnection.Close();
                        _conConnection.Dispose();
                        return IS_VALIDATE;
                    }
                }
            }
            catch (Exception exp)
            {
                // Any failure leaves IS_VALIDATE as the caller passed it, since the exception is
                // rethrown before assignment.
                _conConnection.Close();
                _cmdCommand.Dispose();

                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }
    }
}
