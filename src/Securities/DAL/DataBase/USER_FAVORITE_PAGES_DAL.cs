/*
 * Manages a user's favorite pages by calling stored procedures in the Oracle package
 * DBPKG_SECURITY_BUSINESS through ODP.NET. The procedures add a favorite, remove one, rename one,
 * list them and check whether a page is a favorite. Each public method creates a connection and
 * command, binds named parameters, runs one procedure, and then closes the connection. The
 * connection, command and parameters are held in instance fields that every call reassigns, so one
 * instance should not serve overlapping calls. Most failures are passed to
 * LogLibrary.WriteErrorLog, and the string it returns becomes the message of a new exception.
 */
using System;
using System.Data;
using Oracle.DataAccess.Client;
using JalvoTro.DAL;
using OBRITIX.Framework.Common;

namespace Securities.DAL.DataBase
{
    /// <summary>
    /// Groups the favorite-page procedure calls; each method sets up its own connection and command
    /// instead of reusing one across calls.
    /// </summary>
    public class USER_FAVORITE_PAGES_DAL
    {

        /// <summary>
        /// The connection and command are replaced at the start of each call; the catch blocks and
        /// the using statements act on whatever these fields hold at that moment.
        /// </summary>
        private Oracle.DataAccess.Client.OracleConnection _conConnection;
        private Oracle.DataAccess.Client.OracleCommand _cmdCommand;
        private Oracle.DataAccess.Client.OracleDataReader _dtrDataReader;
        private Oracle.DataAccess.Client.OracleDataAdapter _dataAdapter;
        /// <summary>
        /// Output cursor parameter; only LoadFavoritePages uses it, to return result rows.
        /// </summary>
        private Oracle.DataAccess.Client.OracleParameter _RefCursor;
        private Oracle.DataAccess.Client.OracleParameter _ERR_CODE;
        private Oracle.DataAccess.Client.OracleParameter _ERR_MSG;
        private Oracle.DataAccess.Client.OracleParameter _USERNAME;
        private Oracle.DataAccess.Client.OracleParameter _CAM_SMU_ID;
        private Oracle.DataAccess.Client.OracleParameter _CAM_APP_ID;
        private Oracle.DataAccess.Client.OracleParameter _IsFavorite;
        private Oracle.DataAccess.Client.OracleParameter _LANGAUGE_ID;
        private Oracle.DataAccess.Client.OracleParameter _CRG_COM_ID;
        private Oracle.DataAccess.Client.OracleParameter _CUSTOM_NAME;
        /// <summary>
        /// The connection string is read once, when the instance is created, and copied into each
        /// new connection.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.OracleConnectionString;
        
        /// <summary>
        /// Deletes the favorite identified by the user name and the two ids, and returns the
        /// procedure's error message text, which is empty or "null" on success.
        /// </summary>
        public string Delete(string USERNAME, int CAM_SMU_ID, int CAM_APP_ID)
        {
            _conConnection = new Oracle.DataAccess.Client.OracleConnection();
            _cmdCommand = new Oracle.DataAccess.Client.OracleCommand();
            string x = string.Empty;
            try
            {
                // Leaving these using blocks disposes the connection and command, even on the
                // early return below.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USER_FAVORITE_PAGES_DELETE";
                        
                        // Output Varchar2 parameters need a Size so the provider can allocate a
                        // buffer; messages longer than 200 characters cannot be returned in full.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", Oracle.DataAccess.Client.OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", Oracle.DataAccess.Client.OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;
                        // This method hands the connection to UtilitiesDAL.ProcessConnection,
                        // while Insert and RENAMEPAGE call Open directly.
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // ODP.NET binds parameters by position by default; binding by name means
                        // the order the parameters are added here does not have to match the
                        // procedure's signature.
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The procedure reports its errors through P_ERROR_MSG instead of raising
                        // them, so this output text decides whether the call succeeded.
                        x = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        _conConnection.Close();
                        // Success is either an empty string or the literal text "null". Any other
                        // message, for example "record not found", is thrown and then caught
                        // below, where it is logged and wrapped again.
                        if (x != "" && x != "null")
                        {
                            throw new System.Exception(Convert.ToString(x));
                        }
                        return x;
                    }
                }
            }
            catch (Exception ex)
            {
                // Runs for both database errors and the error-message exception above; the
                // rethrown exception takes its message from the log call and keeps ex's inner
                // exception.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }


        /// <summary>
        /// Adds a favorite page for the user under a custom name and returns the error message text
        /// on success.
        /// </summary>
        public string Insert(string USERNAME, int CAM_SMU_ID, int CAM_APP_ID, string CUSTOM_NAME)
        {
            string x = null;
            _conConnection = new Oracle.DataAccess.Client.OracleConnection();
            _cmdCommand = new Oracle.DataAccess.Client.OracleCommand();
            try
            {
                // Unlike Delete, there are no using blocks here, so the connection is closed
                // explicitly on each path, and the command is disposed only in the catch.
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USER_FAVORITE_PAGES_INSERT";
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Size = 200;
                _ERR_CODE.Value = null;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 200;
                _ERR_MSG.Value = null;
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = USERNAME;
                _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", Oracle.DataAccess.Client.OracleDbType.Int32);
                _CAM_SMU_ID.Direction = ParameterDirection.Input;
                _CAM_SMU_ID.Value = CAM_SMU_ID;
                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", Oracle.DataAccess.Client.OracleDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = CAM_APP_ID;
                // P_CUSTOM_NAME is the extra input that separates this call from Delete; the other
                // parameters are bound the same way.
                _CUSTOM_NAME = _cmdCommand.Parameters.Add("P_CUSTOM_NAME", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                _CUSTOM_NAME.Direction = ParameterDirection.Input;
                _CUSTOM_NAME.Value = CUSTOM_NAME;
                // The connection is opened only after every parameter is bound, so it stays open
                // only for the execution.
                _conConnection.Open();
                _cmdCommand.BindByName = true;
                _cmdCommand.ExecuteNonQuery();
                x = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                _conConnection.Close();
                // Only the exact text "null" counts as success here. An empty message, which
                // Delete accepts, is thrown as an exception with an empty message.
                if (x != ("null"))
                {
                    throw new System.Exception(x.ToString());
                }
                return x;
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The rethrown exception carries only the string returned by the log call; neither
                // ex nor its inner exception is attached.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }


        /// <summary>
        /// Returns the user's favorite pages as a DataTable filled from the ref cursor that the
        /// procedure opens, for the given language and company id.
        /// </summary>
        public DataTable LoadFavoritePages(string USERNAME, int Langauge_ID, int CRG_COM_ID)
        {
            _conConnection = new Oracle.DataAccess.Client.OracleConnection();
            _cmdCommand = new Oracle.DataAccess.Client.OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using (_dataAdapter)
                        {
                            // A new table is created for each call, so the caller owns the
                            // returned rows and later calls cannot change them.
                            DataTable dtbALL = new DataTable();
                            _dataAdapter = new Oracle.DataAccess.Client.OracleDataAdapter();
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USER_FAVORITE_PAGES_LOAD";
                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;
                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;
                            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                            _USERNAME.Direction = ParameterDirection.Input;
                            _USERNAME.Value = USERNAME;
                            // The language id is sent under the name P_LANG_ID; with BindByName
                            // set, this name must match the procedure's parameter.
                            _LANGAUGE_ID = _cmdCommand.Parameters.Add("P_LANG_ID", Oracle.DataAccess.Client.OracleDbType.Int32);
                            _LANGAUGE_ID.Direction = ParameterDirection.Input;
                            _LANGAUGE_ID.Value = Langauge_ID;
                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", Oracle.DataAccess.Client.OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;
                            // Fill reads rows through this output cursor, so it must be registered
                            // before the adapter runs the command.
                            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", Oracle.DataAccess.Client.OracleDbType.RefCursor);
                            _RefCursor.Direction = ParameterDirection.Output;
                            _RefCursor.Value = null;
                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _cmdCommand.BindByName = true;
                            // The adapter runs the stored procedure itself during Fill, so
                            // ExecuteNonQuery is not called here.
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // Columns are created from the cursor's result shape; a cursor with no
                            // rows gives a table with columns but no rows.
                            _dataAdapter.Fill(dtbALL);
                            _conConnection.Close();
                            return dtbALL;

                        }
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
        /// Asks IS_USER_FAVORITE_PAGE whether the page is one of the user's favorites; it gives the
        /// answer both through the out parameter and as the return value.
        /// </summary>
        public bool CheckIsFavoritePage(string Username, int CAM_SMU_ID, int CAM_APP_ID, out bool isFavorite)
        {
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // The using statements above captured the field values from before these
                        // assignments, so the objects created here are closed explicitly below
                        // rather than by those blocks.
                        _conConnection = new Oracle.DataAccess.Client.OracleConnection();
                        _cmdCommand = new Oracle.DataAccess.Client.OracleCommand();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.IS_USER_FAVORITE_PAGE";
                        // BindByName is set before the parameters are added; it only has to be set
                        // before execution, so the order in which the other methods set it makes
                        // no difference.
                        _cmdCommand.BindByName = true;
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = Username;
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", Oracle.DataAccess.Client.OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", Oracle.DataAccess.Client.OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;
                        // This procedure has no error-code or error-message outputs; its only
                        // result is this integer flag.
                        _IsFavorite = _cmdCommand.Parameters.Add("P_IS_FAVORITE", Oracle.DataAccess.Client.OracleDbType.Int32);
                        _IsFavorite.Direction = ParameterDirection.Output;
                        _IsFavorite.Value = null;
                        _IsFavorite.Size = 4000;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // Any value other than "0" counts as a favorite. For example, 1 gives true
                        // and 0 gives false.
                        isFavorite = _cmdCommand.Parameters["P_IS_FAVORITE"].Value.ToString() != "0" ? true : false;
                        _conConnection.Close();
                        _conConnection.Dispose();
                        return isFavorite;
                    }
                }
            }
            catch (Exception exd)
            {
                // Cleans up only if the connection is still open; this catch does not log, and it
                // rethrows with the original message and inner exception.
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
                throw new Exception(exd.Message, exd.InnerException);
            }
        }

        /// <summary>
        /// Changes the custom name of an existing favorite; it has the same parameters and success
        /// rule as Insert but calls UPDATE_FAV_PAGE_CUSTOM_NAME.
        /// </summary>
        public string RENAMEPAGE(string USERNAME, int CAM_SMU_ID, int CAM_APP_ID , string Custome_Name)
        {
            string x = null;
            _conConnection = new Oracle.DataAccess.Client.OracleConnection();
            _cmdCommand = new Oracle.DataAccess.Client.OracleCommand();
            try
            {
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.UPDATE_FAV_PAGE_CUSTOM_NAME";
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Size = 200;
                _ERR_CODE.Value = null;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 200;
                _ERR_MSG.Value = null;
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = USERNAME;
                _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", Oracle.DataAccess.Client.OracleDbType.Int32);
                _CAM_SMU_ID.Direction = ParameterDirection.Input;
                _CAM_SMU_ID.Value = CAM_SMU_ID;
                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", Oracle.DataAccess.Client.OracleDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = CAM_APP_ID;
                _CUSTOM_NAME = _cmdCommand.Parameters.Add("P_CUSTOM_NAME", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                _CUSTOM_NAME.Direction = ParameterDirection.Input;
                _CUSTOM_NAME.Value = Custome_Name;
               
                _conConnection.Open();
                _cmdCommand.BindByName = true;
                _cmdCommand.ExecuteNonQuery();
                x = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                _conConnection.Close();
                // As in Insert, anything other than the literal "null", including an empty string,
                // is thrown as an error.
                if (x != ("null"))
                {
                    throw new System.Exception(x.ToString());
                }
                return x;
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Logs the failure and rethrows with the logged string as the only message; the
                // original exception is not attached.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }

    }
}
