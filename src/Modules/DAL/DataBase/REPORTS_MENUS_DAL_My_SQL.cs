/*
 * Runs MySQL stored procedures for report-menu records: insert, update and delete, loads of one
 * record into ref arguments, and several list queries. Every method creates a new connection and
 * command, stores them in the instance fields, binds typed parameters, passes the connection to
 * UtilitiesDAL.ProcessConnection, and then executes the procedure. List methods return a live
 * MySqlDataReader opened with CommandBehavior.CloseConnection, so the caller must close the
 * reader, which also closes its connection; the other methods close everything before they return.
 * Each call overwrites the shared fields, so two calls running at the same time on one instance
 * would interfere with each other.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;
using JalvoTro.DAL;
namespace Modules.DAL.DataBase
{
    class REPORTS_MENUS_DAL_My_SQL
    {
        /// <summary>
        /// Read once, when the instance is built, from UtilitiesDAL; every method copies it into
        /// the connection it creates.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.MySQLConnectionString;

        /// <summary>
        /// The parameter fields only hold the parameter most recently added by whichever method ran
        /// last; no method reads them after its own call, so they carry no state between calls.
        /// </summary>
        private MySqlParameter _ERR_MSG;
        private MySqlParameter _COM_ID;
        private MySqlParameter _ERR_CODE;
        private MySqlParameter _CSR_GRP_ID;
        private MySqlParameter _REP_NAME;
        private MySqlParameter _USER_NAME;
        /// <summary>
        /// Connection, command and reader are overwritten at the start of every method, so these
        /// fields always refer to the latest call's objects.
        /// </summary>
        private MySqlConnection _conConnection;
        private MySqlCommand _cmdCommand;
        private MySqlDataReader _dtrDataReader;
        private MySqlParameter _ID;
        private MySqlParameter _NAME;
        private MySqlParameter _NAME2;
        private MySqlParameter _CAM_APP_ID;
        private MySqlParameter _CRG_COM_ID;
        private MySqlParameter _CAM_SYS_CODE;
        private MySqlParameter _P_RPT_CODE;

        /// <summary>
        /// Deletes one row by ID and returns the procedure's P_ERR_MSG output as text, so the
        /// caller decides success by inspecting that string rather than by an exception.
        /// </summary>
        public string Delete(int ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                // The using blocks dispose the connection and command when the return leaves them,
                // even though the fields keep pointing at the disposed objects.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REPORTS_MENUS_Delete";
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        // A VarChar output limited to 200 characters; its value is set to null
                        // before the call because the procedure fills it in.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.VarChar, 200);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                        // Output parameter values stay on the command after the connection closes,
                        // so reading here still works; a database null gives an empty string
                        // through DBNull.ToString.
                        string result = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        _conConnection.Close();
                        return result;
                    }
                }               
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The new exception's message is whatever LogLibrary.WriteErrorLog returns for ex,
                // and its inner exception is ex.InnerException rather than ex itself.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
       
        /// <summary>
        /// Returns every report-menu row for one company, optionally narrowed to one application; a
        /// null iAppID is sent as a database null, for example iAppID null with Com_ID 3 sends
        /// (NULL, 3).
        /// </summary>
        public MySqlDataReader LoadBYAppID(int? iAppID, int Com_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_REPORTS_MENUS_LOAD_BYAPPID";
                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = iAppID.HasValue ? iAppID : (object)DBNull.Value;               
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = Com_ID;      
                UtilitiesDAL.ProcessConnection(_conConnection);
                // CloseConnection ties the connection's lifetime to the returned reader, so the
                // connection stays open until the caller closes the reader.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (System.Exception ex)
            {
                // Cleanup runs only when the connection reached the Open state; a failure before
                // the connection opened leaves the command undisposed.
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
                // Only the message and the inner exception are carried over; the stack trace of ex
                // is not part of the new exception.
                throw new System.Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Like LoadBYAppID, but the application is required and a system code is added; a null
        /// SystemCode is sent as a database null.
        /// </summary>
        public MySqlDataReader LoadBy_APP_AND_SYS(int ApplicationID, string SystemCode, int COM_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_LOAD_APP_SYS";
                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = ApplicationID;
                // No size is given for this VarChar input, so the provider sizes it from the
                // value.
                _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                _CAM_SYS_CODE.Value = (SystemCode != null) ? SystemCode : (object)DBNull.Value;
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;      
                UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (System.Exception ex)
            {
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
                throw new System.Exception(ex.Message, ex.InnerException);
            }
        }


        /// <summary>
        /// Calls the reports-manager procedure with company, system, application, report name and
        /// user name, and returns the open reader of matching reports.
        /// </summary>
        public MySqlDataReader LoadBy_APP_AND_SYS_AND_COM(int Com_ID, int? ApplicationID, string SystemCode, string Rep_Name, string User_Name)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_REPORTS_MANAGER_GET_REPORTS";
                // Both error outputs are declared first and sized to 400 characters; the procedure
                // writes them, and the code below inspects only P_ERROR_MSG.
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                 _ERR_CODE.Size= 400;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 400;
                _COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _COM_ID.Direction = ParameterDirection.Input;
                _COM_ID.Value = Com_ID;
                _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                // SystemCode, ApplicationID and User_Name are assigned as given; only Rep_Name is
                // turned into a database null when it is null.
                _CAM_SYS_CODE.Value = SystemCode;
                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = ApplicationID;
                _REP_NAME = _cmdCommand.Parameters.Add("P_REP_NAME", MySqlDbType.VarChar);
                _REP_NAME.Direction = ParameterDirection.Input;
                _REP_NAME.Value = (Rep_Name != null) ? Rep_Name : (object)DBNull.Value;
                _USER_NAME = _cmdCommand.Parameters.Add("P_USERSNAME", MySqlDbType.VarChar);
                _USER_NAME.Direction = ParameterDirection.Input;
                _USER_NAME.Value = User_Name;
                UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                
                // The procedure reports failure through P_ERROR_MSG rather than by raising an
                // error. Any value other than null, a database null and the literal text "null" is
                // treated as a failure.
                var Error=_cmdCommand.Parameters["P_ERROR_MSG"].Value;
                if (Error != null && Error != DBNull.Value && Error.ToString() != "null")
                {
                    // The connection is closed before throwing, which also ends the reader just
                    // opened; the throw then lands in the catch below and is wrapped again.
                    _conConnection.Close();
                    throw new Exception(Error.ToString());
                }
                return _dtrDataReader;
            }
            catch (System.Exception ex)
            {
                _conConnection.Close();
                // Any failure, including the error-message check above, reaches the caller with a
                // message produced by LogLibrary.WriteErrorLog rather than the raw text.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Returns the reports a user group may use for a company, optionally filtered by system,
        /// application and group; null SystemCode and null GRP_ID become database nulls.
        /// </summary>
        public MySqlDataReader LoadBy_Auth_Report(int Com_ID,string SystemCode,int? ApplicationID ,int? GRP_ID)
        {
            try
            {
                // Holds the procedure's error message as text; it stays null unless the output
                // parameter carries a value.
                string strerror = null;
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_REPORTS_MANAGER_GET_AUTHORIZED_REPORTS";
                // These two outputs are sized to 4000 characters, ten times the size used by
                // LoadBy_APP_AND_SYS_AND_COM.
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;

                _COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _COM_ID.Direction = ParameterDirection.Input;
                _COM_ID.Value = Com_ID;

                _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                _CAM_SYS_CODE.Value = (SystemCode != null) ? SystemCode : (object)DBNull.Value;

                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                // ApplicationID is assigned without the HasValue check used for GRP_ID below.
                _CAM_APP_ID.Value = ApplicationID;

                _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                _CSR_GRP_ID.Direction = ParameterDirection.Input;
                _CSR_GRP_ID.Value = GRP_ID.HasValue ? GRP_ID : (object)DBNull.Value;
                
                UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                // The output is not filled in while the reader is open, so it is still null here.
                // A null message or the literal word "null" counts as success.
                strerror = _cmdCommand.Parameters["P_ERROR_MSG"].Value?.ToString();
                if (strerror != null && strerror != "null")
                {
                    // This exception goes to the catch below, which rethrows with ex.Message, so
                    // the procedure's text reaches the caller unchanged.
                    throw new Exception(strerror.ToString());
                }
                return _dtrDataReader;
            }
            catch (System.Exception ex)
            {
                // Resources are released only if the connection is open; if the reader exists it
                // is closed too, which with CloseConnection also closes the connection.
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
                throw new System.Exception(ex.Message, ex.InnerException);
            }
        }
        

        /// <summary>
        /// Adds a report-menu row and returns the new ID that the procedure writes to P_ID; the ID
        /// argument is assigned to a parameter whose direction is Output.
        /// </summary>
        public int Insert(int ID, string NAME, string NAME2, int CAM_APP_ID, string CAM_SYS_CODE, int? CRG_COM_ID)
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
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REPORTS_MENUS_INSERT";
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        // Declared as Output, so the procedure sets P_ID and the value assigned
                        // next is not what the caller gets back.
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;
                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;
                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                        _NAME2.Direction = ParameterDirection.Input;
                        // Optional text columns NAME2 and CAM_SYS_CODE, like a null CRG_COM_ID,
                        // are sent as database nulls; NAME is sent as given.
                        _NAME2.Value = (NAME2 != null) ? NAME2 : (object)DBNull.Value;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;
                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        _CAM_SYS_CODE.Value = (CAM_SYS_CODE != null) ? CAM_SYS_CODE : (object)DBNull.Value;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID : (object)DBNull.Value;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // The output goes through text before conversion, for example an output of
                        // 42 becomes "42" and then 42; an empty or non-numeric output makes
                        // Convert.ToInt32 throw, which the catch wraps.
                        int result = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        _conConnection.Close();
                        return result;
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
        
        /// <summary>
        /// Fills the ref arguments from the row whose ID matches; when no row is found, every
        /// argument keeps the value the caller passed in.
        /// </summary>
        public void Load(ref int ID, ref string NAME, ref string NAME2, ref int CAM_APP_ID, ref string CAM_SYS_CODE, ref int? CRG_COM_ID)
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
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REPORTS_MENUS_Load";
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        // Only the first row is read; any further rows returned by the procedure
                        // are ignored.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            // Database nulls in NAME2 and CAM_SYS_CODE come back as empty strings,
                            // not null, so a caller cannot tell a stored null from a stored empty
                            // string.
                            NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)(_dtrDataReader["NAME2"]) : "";
                            CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                            CAM_SYS_CODE = _dtrDataReader["CAM_SYS_CODE"] != DBNull.Value ? (string)(_dtrDataReader["CAM_SYS_CODE"]) : "";
                            // CRG_COM_ID is the only field that can come back as null, matching
                            // its nullable type.
                            if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
                            {
                                CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            }
                            else
                            {
                                CRG_COM_ID = null;
                            }
                        }
                        // Closing the reader also closes the connection because of
                        // CloseConnection; the explicit Close and Dispose calls that follow then
                        // act on an already closed connection.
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

        /// <summary>
        /// Looks up one record by report code within a company; CRG_COM_ID is both the company
        /// filter sent in and, when a row is found, overwritten with the row's own company value.
        /// </summary>
        public void LoadByRptCode(ref int ID, ref string NAME, ref string NAME2, ref int CAM_APP_ID, ref string CAM_SYS_CODE, string sRPT_CODE, ref int? CRG_COM_ID)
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
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_REPORTS_MENUS_LOAD_BY_RPT_CODE";

                        _P_RPT_CODE = _cmdCommand.Parameters.Add("P_RPT_CODE", MySqlDbType.VarChar);
                        _P_RPT_CODE.Direction = ParameterDirection.Input;
                        // The report code is sent as given, with no conversion of null to a
                        // database null.
                        _P_RPT_CODE.Value = sRPT_CODE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // The nullable company value is assigned directly, without the DBNull
                        // conversion used in Insert and Update.
                        _CRG_COM_ID.Value = CRG_COM_ID;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        // As in Load, no rows leaves all ref arguments, including the company
                        // passed in, unchanged.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)(_dtrDataReader["NAME2"]) : "";
                            CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                            CAM_SYS_CODE = _dtrDataReader["CAM_SYS_CODE"] != DBNull.Value ? (string)(_dtrDataReader["CAM_SYS_CODE"]) : "";
                            if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
                            {
                                CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            }
                            else
                            {
                                CRG_COM_ID = null;
                            }
                        }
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


        /// <summary>
        /// Returns a reader over all report-menu rows with no filter; the caller must close it to
        /// release the connection.
        /// </summary>
        public MySqlDataReader LoadAll()
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REPORTS_MENUS_Load_All";
                UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (System.Exception ex)
            {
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
                throw new System.Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Overwrites the row with the given ID; NAME2, CAM_SYS_CODE and CRG_COM_ID may be sent as
        /// database nulls.
        /// </summary>
        public void Update(int ID, string NAME, string NAME2, int CAM_APP_ID, string CAM_SYS_CODE, int? CRG_COM_ID)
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
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REPORTS_MENUS_Update";
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;
                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = (NAME2 != null) ? NAME2 : (object)DBNull.Value;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;
                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        _CAM_SYS_CODE.Value = (CAM_SYS_CODE != null) ? CAM_SYS_CODE : (object)DBNull.Value;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // A company of -1 is treated the same as no company: CRG_COM_ID 5 sends 5,
                        // while -1 or null both send a database null.
                        _CRG_COM_ID.Value = (CRG_COM_ID.HasValue && CRG_COM_ID.Value != -1) ? CRG_COM_ID : (object)DBNull.Value;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // The procedure returns nothing that is read here, so the method cannot
                        // tell whether any row matched the ID.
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
        
    }
}
