/*
 * Wraps a set of MySQL stored procedures for template records and cloud menus behind plain C#
 * methods, one procedure call per method. Each method builds a fresh connection and command from
 * the stored connection string, binds its arguments as named parameters, passes the connection to
 * UtilitiesDAL.ProcessConnection and then executes. Insert, Delete, Update, Load and the menu
 * methods finish their work before returning. LoadAll and Search instead return an open reader
 * that the caller must read and close. The connection, command, reader and parameter objects live
 * in instance fields that each call overwrites, and most failures go through
 * LogLibrary.WriteErrorLog before being rethrown as a new Exception.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;
using JalvoTro.DAL;
using OBRITIX.Framework.Common;

namespace CoreComponents.Modules.DAL_MySQL
{
    /// <summary>
    /// Each call keeps its connection, command and reader in instance fields. Two overlapping calls
    /// on one instance would therefore replace each other's objects, so a single instance must not
    /// be shared across concurrent calls.
    /// </summary>
    class TEMPLATE_DAL_My_SQL
    {
        //Creacion de las conexiones
        private MySqlConnection _conConnection;
        /// <summary>
        /// A new connection and command are assigned at the start of every method. After LoadAll or
        /// Search, _dtrDataReader still refers to the reader handed to the caller, which stays open
        /// until the caller closes it.
        /// </summary>
        private MySqlCommand _cmdCommand;
        private MySqlDataReader _dtrDataReader;
        private MySqlDataAdapter _dataAdapter;

        //Parametros
        private MySqlParameter _ID;
        /// <summary>
        /// These are handles to the parameters of the most recently built command. Every call
        /// reassigns them, so they carry nothing from one call to the next. In the cloud menu
        /// methods, _ID holds P_CAM_TEMPLATE_ID or P_SYSTEM_MENUS rather than P_ID.
        /// </summary>
        private MySqlParameter _NAME;
        private MySqlParameter _NAME2;
        private MySqlParameter _DESCRIPTION;
        private MySqlParameter _REPORTS_CODES;
        private MySqlParameter _BUSINESS_UNIT;
        private MySqlParameter _STATUS;
        private MySqlParameter _CODE;
        private MySqlParameter _CRG_COM_ID;
        private MySqlParameter _CSR_GRP_ID;
        private MySqlParameter _USERNAME;
        private MySqlParameter _ERR_MSG;
        /// <summary>
        /// The field initializer reads the string once, when the instance is created. A later
        /// change to UtilitiesDAL.MySQLConnectionString does not reach an instance that already
        /// exists.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.MySQLConnectionString;

        /// <summary>
        /// Returns the id that DBPKG_CORE_MODULES_TEMPLATE_INSERT writes back through P_ID; the ID
        /// argument only seeds that output parameter. NAME2 and DESCRIPTION may be null and are
        /// then sent as SQL NULL, while NAME and CODE are passed exactly as given.
        /// </summary>
        public int Insert(
        int ID,
        string NAME,
        string NAME2,
        string DESCRIPTION,
        int BUSINESS_UNIT,
        int STATUS,
        string CODE)
        {
	        _conConnection = new MySqlConnection();
	        _cmdCommand = new MySqlCommand();
	
	        try
	        {
	            // The nested using blocks dispose the connection and command on every exit,
	            // whether through the return inside or through an exception. When an exception
	            // occurs, that disposal happens before the outer catch runs.
	            using (_conConnection)
	            {
	                using (_cmdCommand)
	                {
                        _conConnection.ConnectionString = _ConnectionString;
	                    _cmdCommand.Connection = _conConnection;
	                    _cmdCommand.CommandType = CommandType.StoredProcedure;
	                    _cmdCommand.CommandText = "DBPKG_CORE_MODULES_TEMPLATE_INSERT";
	
	                    // P_ID is declared Output so the id chosen by the procedure can be read
	                    // back after ExecuteNonQuery.
	                    _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
	                    _ID.Direction = ParameterDirection.Output;
	                    _ID.Value = ID;

	                    _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
	                    _NAME.Direction = ParameterDirection.Input;
	                    _NAME.Value = NAME;

	                    _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
	                    _NAME2.Direction = ParameterDirection.Input;
	                    // A null NAME2 is sent as DBNull.Value, which is SQL NULL; an empty string
	                    // is still sent as an empty string. DESCRIPTION below follows the same
	                    // rule.
	                    _NAME2.Value = (NAME2 == null ? DBNull.Value : (object)NAME2);

	                    _DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", MySqlDbType.VarChar);
	                    _DESCRIPTION.Direction = ParameterDirection.Input;
	                    _DESCRIPTION.Value = (DESCRIPTION == null ? DBNull.Value : (object)DESCRIPTION);

	                    _BUSINESS_UNIT = _cmdCommand.Parameters.Add("P_BUSINESS_UNIT", MySqlDbType.Int32);
	                    _BUSINESS_UNIT.Direction = ParameterDirection.Input;
	                    _BUSINESS_UNIT.Value = BUSINESS_UNIT;

	                    _STATUS = _cmdCommand.Parameters.Add("P_STATUS", MySqlDbType.Int32);
	                    _STATUS.Direction = ParameterDirection.Input;
	                    _STATUS.Value = STATUS;

	                    _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
	                    _CODE.Direction = ParameterDirection.Input;
	                    _CODE.Value = CODE;
	
	                    // Every method passes the configured connection to ProcessConnection at
	                    // this point, immediately before executing its command.
	                    UtilitiesDAL.ProcessConnection(_conConnection);
	                    _cmdCommand.ExecuteNonQuery();
	
	                    // The output value is converted to text and then parsed, so a procedure
	                    // that writes 42 makes the method return 42. The method relies on the
	                    // procedure always setting P_ID.
	                    int oID = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
	                    _conConnection.Close();
	                    return oID;
	
	                }
	            }
	        }
	        catch (Exception exc)
	        {
                // The new exception's message is whatever LogLibrary.WriteErrorLog returns, and
                // its inner exception is exc.InnerException. The caught exc itself is therefore
                // reachable only through that log call.
                _conConnection.Close();
	            _cmdCommand.Dispose();
	            throw new Exception(LogLibrary.WriteErrorLog(exc), exc.InnerException);
	        }
        }
        /// <summary>
        /// Deletes the row for the given id through DBPKG_CORE_MODULES_TEMPLATE_DELETE. No
        /// affected-row count is returned to the caller.
        /// </summary>
        public void Delete(
        int ID)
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
	                    _cmdCommand.CommandText = "DBPKG_CORE_MODULES_TEMPLATE_DELETE";
	
	                    _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
	                    _ID.Direction = ParameterDirection.Input;
	                    _ID.Value = ID;
	
	                    UtilitiesDAL.ProcessConnection(_conConnection);	
	                    _cmdCommand.ExecuteNonQuery();
	                    _conConnection.Close();

	                }
	            }
	        }
	        catch (Exception exc)
	        {
                _conConnection.Close();
	            _cmdCommand.Dispose();
	            throw new Exception(LogLibrary.WriteErrorLog(exc), exc.InnerException);
	        }
        }
        /// <summary>
        /// Fills the ref arguments from the first row that DBPKG_CORE_MODULES_TEMPLATE_LOAD returns
        /// for ID. If no row comes back, every ref argument keeps the value the caller passed in. A
        /// caller that needs to detect a miss must preset values it can recognise.
        /// </summary>
        public void Load(
        ref int ID,
        ref string NAME,
        ref string NAME2,
        ref string DESCRIPTION,
        ref int BUSINESS_UNIT,
        ref int STATUS,
        ref string CODE
        )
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
	                    _cmdCommand.CommandText = "DBPKG_CORE_MODULES_TEMPLATE_LOAD";
	
	                    _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
	                    _ID.Direction = ParameterDirection.Input;
	                    _ID.Value = ID;
	
	                    UtilitiesDAL.ProcessConnection(_conConnection);
	                    // CloseConnection ties the connection to the reader, so closing the reader
	                    // further down also closes the connection.
	                    _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
	
	                    if (_dtrDataReader.HasRows)
	                    {
	                        // Only the first row is read; any further rows the procedure returns
	                        // are ignored.
	                        _dtrDataReader.Read();	
		                    ID = Convert.ToInt32(_dtrDataReader["ID"]);
		                    NAME = Convert.ToString(_dtrDataReader["NAME"]);
		                    // NAME2 and DESCRIPTION become "" when the column is NULL. NAME and
		                    // CODE go through Convert.ToString, which also turns DBNull into "".
		                    // In contrast, a NULL in BUSINESS_UNIT or STATUS makes Convert.ToInt32
		                    // throw, and that error ends up in the catch below.
		                    NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
		                    DESCRIPTION = _dtrDataReader["DESCRIPTION"] != DBNull.Value ? (string)_dtrDataReader["DESCRIPTION"] : "";
		                    BUSINESS_UNIT = Convert.ToInt32(_dtrDataReader["BUSINESS_UNIT"]);
		                    STATUS = Convert.ToInt32(_dtrDataReader["STATUS"]);
		                    CODE = Convert.ToString(_dtrDataReader["CODE"]);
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
	            throw new Exception(LogLibrary.WriteErrorLog(exc), exc.InnerException);
	        }
        }
        /// <summary>
        /// Returns an open reader over the rows from DBPKG_CORE_MODULES_TEMPLATE_LOAD_ALL. Because
        /// of CommandBehavior.CloseConnection, the connection stays open until the caller closes or
        /// disposes that reader. No using block wraps the connection here, since disposing it on
        /// return would leave the returned reader unusable.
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
	            _cmdCommand.CommandText = "DBPKG_CORE_MODULES_TEMPLATE_LOAD_ALL";

	            UtilitiesDAL.ProcessConnection(_conConnection);
	            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
	            return _dtrDataReader;
	        }
	        catch (Exception exc)
	        {
	            // Only a connection that is still open is closed and disposed here, together with
	            // the command.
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
	            // Unlike most other methods, this path does not call LogLibrary.WriteErrorLog. The
	            // new exception reuses exc.Message and exc.InnerException.
	            throw new Exception(exc.Message, exc.InnerException);
	        }
        }
        /// <summary>
        /// Binds the same parameters as Insert, except that P_ID is an input naming the row
        /// DBPKG_CORE_MODULES_TEMPLATE_UPDATE changes. Nothing is read back after execution.
        /// </summary>
        public void Update(
        int ID,
        string NAME,
        string NAME2,
        string DESCRIPTION,
        int BUSINESS_UNIT,
        int STATUS,
        string CODE)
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
	                    _cmdCommand.CommandText = "DBPKG_CORE_MODULES_TEMPLATE_UPDATE";
	
	                    _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
	                    _ID.Direction = ParameterDirection.Input;
	                    _ID.Value = ID;

	                    _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
	                    _NAME.Direction = ParameterDirection.Input;
	                    _NAME.Value = NAME;

	                    _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
	                    _NAME2.Direction = ParameterDirection.Input;
	                    _NAME2.Value = (NAME2 == null ? DBNull.Value : (object)NAME2);

	                    _DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", MySqlDbType.VarChar);
	                    _DESCRIPTION.Direction = ParameterDirection.Input;
	                    _DESCRIPTION.Value = (DESCRIPTION == null ? DBNull.Value : (object)DESCRIPTION);

	                    _BUSINESS_UNIT = _cmdCommand.Parameters.Add("P_BUSINESS_UNIT", MySqlDbType.Int32);
	                    _BUSINESS_UNIT.Direction = ParameterDirection.Input;
	                    _BUSINESS_UNIT.Value = BUSINESS_UNIT;

	                    _STATUS = _cmdCommand.Parameters.Add("P_STATUS", MySqlDbType.Int32);
	                    _STATUS.Direction = ParameterDirection.Input;
	                    _STATUS.Value = STATUS;

	                    _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
	                    _CODE.Direction = ParameterDirection.Input;
	                    _CODE.Value = CODE;
	
	                    UtilitiesDAL.ProcessConnection(_conConnection);
	                    _cmdCommand.ExecuteNonQuery();
	                    _conConnection.Close();
	                }
	            }
	        }
	        catch (Exception exc)
	        {
                _conConnection.Close();
	            _cmdCommand.Dispose();
	            throw new Exception(LogLibrary.WriteErrorLog(exc), exc.InnerException);
	        }
        }
        /// <summary>
        /// All parameters are bound before the try block, so an error while building the command is
        /// neither logged nor cleaned up by this method. String arguments are passed as they are,
        /// without the null-to-DBNull conversion used by Insert and Update. As with LoadAll, the
        /// returned reader owns the connection and the caller must close it.
        /// </summary>
        public MySqlDataReader Search(
        string NAME,
        string NAME2,
        string DESCRIPTION,
        int BUSINESS_UNIT,
        int STATUS,
        string CODE)
        {
	        _conConnection = new MySqlConnection();
	        _cmdCommand = new MySqlCommand();
	
	        _conConnection.ConnectionString = _ConnectionString;
	        _cmdCommand.Connection = _conConnection;
	        _cmdCommand.CommandType = CommandType.StoredProcedure;
	        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_TEMPLATE_SEARCH";
	
	        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
	        _NAME.Direction = ParameterDirection.Input;
	        _NAME.Value = NAME;

	        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
	        _NAME2.Direction = ParameterDirection.Input;
	        _NAME2.Value = NAME2;

	        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
	        _CODE.Direction = ParameterDirection.Input;
	        _CODE.Value = CODE;

	        _STATUS = _cmdCommand.Parameters.Add("P_STATUS", MySqlDbType.Int32);
	        _STATUS.Direction = ParameterDirection.Input;
	        _STATUS.Value = STATUS;

	        _DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", MySqlDbType.VarChar);
	        _DESCRIPTION.Direction = ParameterDirection.Input;
	        _DESCRIPTION.Value = DESCRIPTION;

	        _BUSINESS_UNIT = _cmdCommand.Parameters.Add("P_BUSINESS_UNIT", MySqlDbType.Int32);
	        _BUSINESS_UNIT.Direction = ParameterDirection.Input;
	        _BUSINESS_UNIT.Value = BUSINESS_UNIT;

	        try
	        {
	            // The try covers only connecting and executing; its catch mirrors the one in
	            // LoadAll.
	            UtilitiesDAL.ProcessConnection(_conConnection);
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
	            throw new Exception(exc.Message, exc.InnerException);
	        }
        }

        /// <summary>
        /// Runs DBPKG_MODULES_BUSINESS_CREATE_CLOUD_MENU_BY_TEMP_ID with ID as the template id and
        /// hands back the procedure's P_ERR_MSG text through ErrMsg. That text is only returned,
        /// never thrown, so the caller must check it.
        /// </summary>
        public void CreateCloudMenu(string username, int CSR_GRP_ID, int ID, int companyId, ref string ErrMsg)
        {
	        _conConnection = new MySqlConnection();
	        _cmdCommand = new MySqlCommand();
	
	        try
	        {
	            using (_conConnection)
	            {
	                using (_cmdCommand)
	                {
                        string oDbName = String.Empty;
                        _conConnection.ConnectionString = _ConnectionString;
	                    _cmdCommand.Connection = _conConnection;
	                    _cmdCommand.CommandType = CommandType.StoredProcedure;
	                    _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CREATE_CLOUD_MENU_BY_TEMP_ID";
	
	                    _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
	                    _USERNAME.Direction = ParameterDirection.Input;
	                    _USERNAME.Value = username;
	
	                    // The template id is sent as P_CAM_TEMPLATE_ID, even though it is stored
	                    // in the _ID field.
	                    _ID = _cmdCommand.Parameters.Add("P_CAM_TEMPLATE_ID", MySqlDbType.Int32);
	                    _ID.Direction = ParameterDirection.Input;
	                    _ID.Value = ID;

                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = CSR_GRP_ID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = companyId;

                        // P_ERR_MSG is an output-only VarChar of size 200. It is read back once
                        // the procedure has run.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.VarChar,200);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;

	                    UtilitiesDAL.ProcessConnection(_conConnection);
	                    _cmdCommand.ExecuteNonQuery();
                        // A DBNull output value converts to an empty string here, so the caller
                        // receives "" rather than null in that case.
                        ErrMsg = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        _conConnection.Close();
	                }
	            }
	        }
	        catch (Exception exc)
	        {
                _conConnection.Close();
	            _cmdCommand.Dispose();
	            throw new Exception(LogLibrary.WriteErrorLog(exc), exc.InnerException);
	        }
        }

        /// <summary>
        /// Sends the selected system menus and the report codes string to
        /// DBPK_CLOUD_CORE_CREATE_CLOUD_SYS_MENU_BY_IDs. Unlike CreateCloudMenu, a message returned
        /// by the procedure is treated as a failure and thrown.
        /// </summary>
        public void CreateCloudSysmtemMenu(string username, int CSR_GRP_ID, int ID, int companyId, string systemMenusSelected, 
            string reportsXml, ref string ErrMsg)
        {
            string oDbName = String.Empty;
            string sysMenuList = systemMenusSelected;
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            // The connection string is assigned before the try block, so only the steps after this
            // point reach the catch.
            _conConnection.ConnectionString = _ConnectionString;
            try
            {
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPK_CLOUD_CORE_CREATE_CLOUD_SYS_MENU_BY_IDs";

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = username;

                // The menu list travels as a single VarChar value in P_SYSTEM_MENUS, even though
                // it is stored in the _ID field.
                _ID = _cmdCommand.Parameters.Add("P_SYSTEM_MENUS", MySqlDbType.VarChar);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = sysMenuList;

                _REPORTS_CODES = _cmdCommand.Parameters.Add("P_REPORTS_CODES", MySqlDbType.VarChar);
                _REPORTS_CODES.Direction = ParameterDirection.Input;
                _REPORTS_CODES.Value = reportsXml;

                _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                _CSR_GRP_ID.Direction = ParameterDirection.Input;
                _CSR_GRP_ID.Value = CSR_GRP_ID;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = companyId;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.VarChar, 200);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.ExecuteNonQuery();
                ErrMsg = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                // After ToString, ErrMsg is never null, so only the exact text "null" counts as
                // success. Any other value, including "", goes on to the throw.
                if (ErrMsg != null && ErrMsg != "null")
                {
                    // The catch below catches, logs and rewraps this exception. Because ErrMsg is
                    // a ref argument, the caller's variable already holds the message when the
                    // exception reaches the caller.
                    throw new Exception(ErrMsg.ToString());
                }
                _conConnection.Close();
                _cmdCommand.Dispose();
            }
            catch (Exception exc)
            {
                // In the message-check case, the logged exc is the exception thrown above. The log
                // entry therefore carries the procedure's own text.
                string esto = exc.Message;
                _conConnection.Close();
                _cmdCommand.Dispose();
                // As in the other methods, the rethrown exception's message is the return value of
                // WriteErrorLog, not the original message.
                throw new Exception(LogLibrary.WriteErrorLog(exc), exc.InnerException);

            }

        }

        /// <summary>
        /// This updates the system menus and reports. Errors during the call are logged and
        /// rethrown, and ErrMsg is filled after a successful call.
        /// </summary>
        public void UpdateSysmtemMenu(string username, int CSR_GRP_ID, int ID, int companyId, string systemMenusSelected,
           string reportsXml, ref string ErrMsg)
        {
            string oDbName = String.Empty;
            string sysMenuList = systemMenusSelected;
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                // Calls the update counterpart of the procedure used by CreateCloudSysmtemMenu,
                // binding the same set of parameters.
                _cmdCommand.CommandText = "DBPK_CLOUD_CORE_UPDATE_CLOUD_SYS_MENU_BY_IDs";

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = username;

                _ID = _cmdCommand.Parameters.Add("P_SYSTEM_MENUS", MySqlDbType.VarChar);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = sysMenuList;

                _REPORTS_CODES = _cmdCommand.Parameters.Add("P_REPORTS_CODES", MySqlDbType.VarChar);
                _REPORTS_CODES.Direction = ParameterDirection.Input;
                _REPORTS_CODES.Value = reportsXml;

                _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                _CSR_GRP_ID.Direction = ParameterDirection.Input;
                _CSR_GRP_ID.Value = CSR_GRP_ID;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = companyId;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.VarChar, 200);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;

                // Unlike CreateCloudSysmtemMenu, no check on P_ERR_MSG follows execution. Any text
                // the procedure returns reaches the caller only through ErrMsg.
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.ExecuteNonQuery();
            }
            catch(Exception exc)
            {
                string esto = exc.Message;
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(exc), exc.InnerException);
            }
            // The catch above rethrows, so this line runs only after a successful call, and ErrMsg
            // takes whatever the output parameter holds at that point.
            ErrMsg = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
            // Only the connection is closed on this path. The command stays in _cmdCommand until
            // the next call on this instance replaces it.
            _conConnection.Close();

        }
    }
}
