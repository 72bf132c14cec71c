/*
 * Calls four MySQL stored procedures to insert, list, update and delete to-do items for a user
 * within an application id. Each public method builds a fresh connection and stored-procedure
 * command, binds its arguments by parameter name, runs the procedure, and disposes both objects
 * before returning. The connection, command, reader, adapter and parameter fields are shared by
 * every method and overwritten on each call, so calls on one instance must not overlap. On failure
 * each method releases what it opened and throws a new Exception. Except in LoadAll, that
 * exception's message is the string returned by LogLibrary.WriteErrorLog.
 */
using System;
using System.Collections.Generic;
using JalvoTro.DAL;
using CoreComponents.Securities.BLL;
using System.Runtime.CompilerServices;
using MySql.Data.MySqlClient;
using System.Data;
using System.Data.Common;
using OBRITIX.Framework.Common;

namespace CoreComponents.Securities.DAL_MySQL
{
    public class TO_DO_LIST_DAL_MySQL
    {
        /// <summary>
        /// Replaced at the start of every method, so after a call it refers to that call's
        /// connection, which is already disposed.
        /// </summary>
        private MySqlConnection _conConnection = null;
        private MySqlCommand _cmdCommand = null;
        /// <summary>
        /// Set only by LoadAll; the other methods leave any earlier reader here untouched.
        /// </summary>
        private MySqlDataReader _dtrDataReader = null;
        /// <summary>
        /// LoadAll assigns a new adapter here, but no method in this class uses it afterwards.
        /// </summary>
        private MySqlDataAdapter _dataAdapter = null;

        /// <summary>
        /// Each parameter field holds the parameter most recently added by whichever method ran
        /// last. Values are always read back through the command's Parameters collection by name,
        /// not through these fields.
        /// </summary>
        private MySqlParameter P_ID;
        private MySqlParameter P_USERNAME;
        private MySqlParameter P_DESCRIPTION;
        private MySqlParameter P_START_DATE;
        private MySqlParameter P_END_DATE;
        private MySqlParameter P_PRIORITY;
        private MySqlParameter P_DURATION;
        private MySqlParameter P_ITEM_ORDER;
        private MySqlParameter P_STATUS;
        private MySqlParameter P_STATUS_DATE;
        private MySqlParameter P_NOTES;
        private MySqlParameter P_CAM_APP_ID;
        private MySqlParameter P_PARENT_ITEM_ID;
        private MySqlParameter P_CREATED_BY;
        private MySqlParameter P_CREATION_DATE;
        private MySqlParameter P_MODIFIED_BY;
        private MySqlParameter P_MODIFICATION_DATE;
        private MySqlParameter P_ERR_MSG;


        /// <summary>
        /// Read once when the instance is constructed, so a later change to
        /// UtilitiesDAL.MySQLConnectionString does not reach an existing instance.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.MySQLConnectionString;

        /// <summary>
        /// Creates one item and returns the new ID that the procedure reports in its P_ID output.
        /// Any message it writes to P_ERR_MSG goes to strMSG. Nullable arguments that are null are
        /// stored into Value as a null reference.
        /// </summary>
        public int ToDoInsert(string USERNAME, string DESCRIPTION, DateTime? START_DATE, DateTime? END_DATE, int PRIORITY, DateTime? DURATION, int? ITEM_ORDER,
                              int STATUS, DateTime STATUS_DATE, string NOTES, int CAM_APP_ID, int? PARENT_ITEM_ID, string CREATED_BY, ref string strMSG)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

               _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_APIS_INS_CSR_TO_DO_LIST";

                // Declared as Output with no input value, because the procedure supplies the ID
                // after the row is created.
                P_ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                P_ID.Direction = ParameterDirection.Output;
                P_ID.Value = null;

                P_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                P_USERNAME.Direction = ParameterDirection.Input;
                P_USERNAME.Value = USERNAME;

                P_DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", MySqlDbType.VarChar);
                P_DESCRIPTION.Direction = ParameterDirection.Input;
                P_DESCRIPTION.Value = DESCRIPTION;

                P_START_DATE = _cmdCommand.Parameters.Add("P_START_DATE", MySqlDbType.DateTime);
                P_START_DATE.Direction = ParameterDirection.Input;
                P_START_DATE.Value = START_DATE;

                P_END_DATE = _cmdCommand.Parameters.Add("P_END_DATE", MySqlDbType.DateTime);
                P_END_DATE.Direction = ParameterDirection.Input;
                P_END_DATE.Value = END_DATE;

                P_PRIORITY = _cmdCommand.Parameters.Add("P_PRIORITY", MySqlDbType.Int32);
                P_PRIORITY.Direction = ParameterDirection.Input;
                P_PRIORITY.Value = PRIORITY;

                P_DURATION = _cmdCommand.Parameters.Add("P_DURATION", MySqlDbType.DateTime);
                P_DURATION.Direction = ParameterDirection.Input;
                P_DURATION.Value = DURATION;

                // The int? argument is bound as Int64, so an order like 7 is sent as a 64-bit 7.
                P_ITEM_ORDER = _cmdCommand.Parameters.Add("P_ITEM_ORDER", MySqlDbType.Int64);
                P_ITEM_ORDER.Direction = ParameterDirection.Input;
                P_ITEM_ORDER.Value = ITEM_ORDER;

                P_STATUS = _cmdCommand.Parameters.Add("P_STATUS", MySqlDbType.Int16);
                P_STATUS.Direction = ParameterDirection.Input;
                P_STATUS.Value = STATUS;

                P_STATUS_DATE = _cmdCommand.Parameters.Add("P_STATUS_DATE", MySqlDbType.DateTime);
                P_STATUS_DATE.Direction = ParameterDirection.Input;
                P_STATUS_DATE.Value = STATUS_DATE;

                P_NOTES = _cmdCommand.Parameters.Add("P_NOTES", MySqlDbType.VarChar);
                P_NOTES.Direction = ParameterDirection.Input;
                P_NOTES.Value = NOTES;

                P_CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                P_CAM_APP_ID.Direction = ParameterDirection.Input;
                P_CAM_APP_ID.Value = CAM_APP_ID;

                // Bound as VarChar even though the argument is an int?; a parent id of 12 is
                // passed as the boxed integer 12.
                P_PARENT_ITEM_ID = _cmdCommand.Parameters.Add("P_PARENT_ITEM_ID", MySqlDbType.VarChar);
                P_PARENT_ITEM_ID.Direction = ParameterDirection.Input;
                P_PARENT_ITEM_ID.Value = PARENT_ITEM_ID;

                P_CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarChar);
                P_CREATED_BY.Direction = ParameterDirection.Input;
                P_CREATED_BY.Value = CREATED_BY;

                // The 4000 size reserves room for the procedure's output text; a longer message
                // would be cut to that length.
                P_ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.VarChar);
                P_ERR_MSG.Direction = ParameterDirection.Output;
                P_ERR_MSG.Size = 4000;
                P_ERR_MSG.Value = null;

                // Unlike the other methods, this one opens the connection directly instead of
                // going through UtilitiesDAL.ProcessConnection.
                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();


                // The output is turned into text and then parsed. "42" gives 42, but a DBNull
                // output becomes "", which Convert.ToInt32 rejects with a FormatException. That
                // exception lands in the catch below.
                var _returnValue = System.Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());

                // A DBNull message becomes an empty string through ToString, so callers can
                // compare strMSG with "" to tell whether the procedure reported anything.
                strMSG = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();

                _conConnection.Close();
                _conConnection.Dispose();
                _cmdCommand.Dispose();

                return _returnValue;
            }
            catch (Exception ex)
            {
                // Runs for failures at any point after both objects were created, including the
                // parse of P_ID above.
                _conConnection.Close();
                _conConnection.Dispose();
                _cmdCommand.Dispose();

                // Only the logged message is kept; the original exception is not attached as
                // InnerException.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }


        /// <summary>
        /// Appends one TO_DO_LIST per returned row to the caller's list without clearing it, so
        /// calling twice with the same list duplicates items. The list must already exist, because
        /// Add is called on it directly.
        /// </summary>
        public void LoadAll(string USERNAME, int CAM_APP_ID, ref List<TO_DO_LIST> todoList)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_APIS_GET_TO_DO_LIST";

                P_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                P_USERNAME.Direction = ParameterDirection.Input;
                P_USERNAME.Value = USERNAME;

                P_CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                P_CAM_APP_ID.Direction = ParameterDirection.Input;
                P_CAM_APP_ID.Value = CAM_APP_ID;

                // The reader below needs an open connection, so this helper must leave it open
                // before ExecuteReader runs.
                UtilitiesDAL.ProcessConnection(_conConnection);
                // CloseConnection ties the connection's lifetime to the reader, so closing the
                // reader also closes the connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                while(_dtrDataReader.Read())
                {
                    // Columns checked against DBNull map to null or "", while ID, PRIORITY,
                    // STATUS, STATUS_DATE, CAM_APP_ID and CREATION_DATE are converted unchecked. A
                    // NULL in any of those columns makes Convert throw InvalidCastException and
                    // ends the load. Items added before that row remain in the list.
                    todoList.Add(new TO_DO_LIST()
                    {
                        ID = System.Convert.ToInt32(_dtrDataReader["ID"]),
                        USERNAME = _dtrDataReader["USERNAME"].ToString(),
                        DESCRIPTION = _dtrDataReader["DESCRIPTION"].ToString(),
                        START_DATE = _dtrDataReader["START_DATE"] == System.DBNull.Value ? (DateTime?)null : System.Convert.ToDateTime(_dtrDataReader["START_DATE"]),
                        END_DATE = _dtrDataReader["END_DATE"] == System.DBNull.Value ? (DateTime?)null : System.Convert.ToDateTime(_dtrDataReader["END_DATE"]),
                        PRIORITY = System.Convert.ToInt32(_dtrDataReader["PRIORITY"]),
                        DURATION = _dtrDataReader["DURATION"] == System.DBNull.Value ? (DateTime?)null : System.Convert.ToDateTime(_dtrDataReader["DURATION"]),
                        ITEM_ORDER = _dtrDataReader["ITEM_ORDER"] == System.DBNull.Value ? (int?)null : System.Convert.ToInt32(_dtrDataReader["ITEM_ORDER"]),
                        STATUS = System.Convert.ToInt32(_dtrDataReader["STATUS"]),
                        STATUS_DATE = System.Convert.ToDateTime(_dtrDataReader["STATUS_DATE"]),
                        NOTES = _dtrDataReader["NOTES"] == System.DBNull.Value ? "" : (string)_dtrDataReader["NOTES"],
                        CAM_APP_ID = System.Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]),
                        PARENT_ITEM_ID = _dtrDataReader["PARENT_ITEM_ID"] == System.DBNull.Value ? (int?)null : System.Convert.ToInt32(_dtrDataReader["PARENT_ITEM_ID"]),
                        CREATED_BY = _dtrDataReader["CREATED_BY"].ToString(),
                        CREATION_DATE = System.Convert.ToDateTime(_dtrDataReader["CREATION_DATE"]),
                        MODIFIED_BY = _dtrDataReader["MODIFIED_BY"] == System.DBNull.Value ? "" : (string)_dtrDataReader["MODIFIED_BY"],
                        MODIFICATION_DATE = _dtrDataReader["MODIFICATION_DATE"] == System.DBNull.Value ? (DateTime?)null : System.Convert.ToDateTime(_dtrDataReader["MODIFICATION_DATE"])
                });
                }

                _conConnection.Close();
                _conConnection.Dispose();
                _cmdCommand.Dispose();

                _dtrDataReader.Close();
                _dtrDataReader.Dispose();
            }
            catch (Exception ex)
            {
                // Cleanup depends on the connection still being open. A failure before it opened,
                // or after the reader closed it, skips disposing the connection and command.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }

                // Checks the field rather than a local, so a reader left over from an earlier
                // LoadAll call on this instance would be closed again here.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }

                // Not logged; the new exception keeps the original message and the original's
                // inner exception, not the original itself.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }


        public void Update(int ID, string USERNAME, string DESCRIPTION, DateTime? START_DATE, DateTime? END_DATE, int PRIORITY, DateTime? DURATION, int? ITEM_ORDER,
                           int STATUS, DateTime STATUS_DATE, string NOTES, int CAM_APP_ID, int? PARENT_ITEM_ID, string MODIFIED_BY, DateTime? MODIFICATION_DATE)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_APIS_UPD_TO_DO_LIST";

                P_ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                // InputOutput means the procedure may change P_ID, but the value is never read
                // back after execution.
                P_ID.Direction = ParameterDirection.InputOutput;
                P_ID.Value = ID;

                P_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                P_USERNAME.Direction = ParameterDirection.Input;
                P_USERNAME.Value = USERNAME;

                P_DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", MySqlDbType.VarChar);
                P_DESCRIPTION.Direction = ParameterDirection.Input;
                P_DESCRIPTION.Value = DESCRIPTION;

                P_START_DATE = _cmdCommand.Parameters.Add("P_START_DATE", MySqlDbType.DateTime);
                P_START_DATE.Direction = ParameterDirection.Input;
                P_START_DATE.Value = START_DATE;

                P_END_DATE = _cmdCommand.Parameters.Add("P_END_DATE", MySqlDbType.DateTime);
                P_END_DATE.Direction = ParameterDirection.Input;
                P_END_DATE.Value = END_DATE;

                P_PRIORITY = _cmdCommand.Parameters.Add("P_PRIORITY", MySqlDbType.Int32);
                P_PRIORITY.Direction = ParameterDirection.Input;
                P_PRIORITY.Value = PRIORITY;

                P_DURATION = _cmdCommand.Parameters.Add("P_DURATION", MySqlDbType.DateTime);
                P_DURATION.Direction = ParameterDirection.Input;
                P_DURATION.Value = DURATION;

                P_ITEM_ORDER = _cmdCommand.Parameters.Add("P_ITEM_ORDER", MySqlDbType.Int64);
                P_ITEM_ORDER.Direction = ParameterDirection.Input;
                P_ITEM_ORDER.Value = ITEM_ORDER;

                P_STATUS = _cmdCommand.Parameters.Add("P_STATUS", MySqlDbType.Int16);
                P_STATUS.Direction = ParameterDirection.Input;
                P_STATUS.Value = STATUS;

                P_STATUS_DATE = _cmdCommand.Parameters.Add("P_STATUS_DATE", MySqlDbType.DateTime);
                P_STATUS_DATE.Direction = ParameterDirection.Input;
                P_STATUS_DATE.Value = STATUS_DATE;

                P_NOTES = _cmdCommand.Parameters.Add("P_NOTES", MySqlDbType.VarChar);
                P_NOTES.Direction = ParameterDirection.Input;
                P_NOTES.Value = NOTES;

                P_CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                P_CAM_APP_ID.Direction = ParameterDirection.Input;
                P_CAM_APP_ID.Value = CAM_APP_ID;

                P_PARENT_ITEM_ID = _cmdCommand.Parameters.Add("P_PARENT_ITEM_ID", MySqlDbType.VarChar);
                P_PARENT_ITEM_ID.Direction = ParameterDirection.Input;
                P_PARENT_ITEM_ID.Value = PARENT_ITEM_ID;

                P_MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", MySqlDbType.VarChar);
                P_MODIFIED_BY.Direction = ParameterDirection.Input;
                P_MODIFIED_BY.Value = MODIFIED_BY;

                P_MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", MySqlDbType.DateTime);
                P_MODIFICATION_DATE.Direction = ParameterDirection.Input;
                P_MODIFICATION_DATE.Value = MODIFICATION_DATE;

                // Must open the connection, since ExecuteNonQuery fails on a closed one.
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.ExecuteNonQuery();

                _conConnection.Close();
                _conConnection.Dispose();
                _cmdCommand.Dispose();
            }
            catch(Exception ex)
            {
                _conConnection.Close();
                _conConnection.Dispose();
                _cmdCommand.Dispose();

                // The logged message becomes the new message, and the original's inner exception
                // is passed along in place of the exception that was caught.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }


        /// <summary>
        /// Deletes one item by ID and returns any message from the procedure through strMsg. A
        /// DBNull message arrives as an empty string.
        /// </summary>
        public void Delete(int ID, ref string strMsg)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_APIS_DEL_TO_DO_LIST";

                P_ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                P_ID.Direction = ParameterDirection.Input;
                P_ID.Value = ID;

                P_ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                P_ERR_MSG.Direction = ParameterDirection.Output;
                // Sized like the insert's message output, so up to 4000 characters are kept.
                P_ERR_MSG.Size = 4000;
                P_ERR_MSG.Value = null;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.ExecuteNonQuery();

                // Must use the same name that was used when the parameter was added; reading
                // "P_ERR_MSG" here would fail to find it.
                strMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                _conConnection.Close();
                _conConnection.Dispose();
                _cmdCommand.Dispose();
            }
            catch (Exception ex)
            {
                // This path closes the connection and disposes the command, but does not dispose
                // the connection itself.
                _conConnection.Close();
                _cmdCommand.Dispose();

                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }


    }
}
