/*
 * Reads and writes menu records in a MySQL database, with each public method wrapping one stored
 * procedure whose parameters it adds by name, usually sending DBNull for a nullable argument
 * without a value or an empty code. A call creates a new connection and command in instance fields
 * and gives the connection the string read at construction. All methods but LoadUnAuthorizedForms
 * then pass it to UtilitiesDAL.ProcessConnection before doing one of three things: filling a
 * DataSet or DataTable through a data adapter, running ExecuteNonQuery and reading output
 * parameters such as P_ERROR_MSG or P_COUNT, or walking a data reader. Most methods log a failure
 * through LogLibrary.WriteErrorLog and throw a new Exception built from the returned text. Because
 * the connection, command, reader, adapter and parameter objects sit in fields that every call
 * reassigns, an instance only ever holds the objects of its latest call.
 */
using System;
using System.Data;
using System.Data.Common;
using MySql.Data.MySqlClient;
using JalvoTro.DAL;
using OBRITIX.Framework.Common;
using System.Collections.Generic;

namespace Modules.DAL.DataBase
{
    /// <summary>
    /// Data-access class for menu records, visible only inside its assembly. Apart from the
    /// connection string, nothing a caller passes in survives from one call to the next, because
    /// each method builds its own connection, command and parameters before it uses them.
    /// </summary>
    internal class SYSTEMS_MENUS_DAL_My_SQL
    {
        /// <summary>
        /// Read from UtilitiesDAL.MySQLConnectionString once, when the instance is constructed, and
        /// copied onto every new connection. A later change to that source therefore does not reach
        /// an instance that already exists.
        /// </summary>
        string _ConnectionString = UtilitiesDAL.MySQLConnectionString;
        /// <summary>
        /// Parameter handles shared by all methods. A method assigns each handle it uses to a
        /// parameter it has just added to its own new command, so after a call the handles point
        /// into that call's command and carry nothing into the next one.
        /// </summary>
        MySqlParameter _ERR_MSG;
        MySqlParameter _Lang_ID;
        MySqlParameter _APP_SMU_ID;
        MySqlParameter _SYS_SMU_ID;
        MySqlParameter _MOD_SMU_ID;
        MySqlParameter _PAGE_SMU_ID;
        MySqlParameter _CTRL_SMU_ID;
        MySqlParameter _ERR_CODE;
        MySqlParameter _SHOW_IN_MENU;
        MySqlParameter _USERNAME;
        MySqlParameter _MenuName;

        /// <summary>
        /// Connection, command, reader and adapter of the most recent call. Every method stores new
        /// objects here before using them, and its catch block, plus the finally block in
        /// LoadAutorizedMenuByApplicationID, closes whatever these fields point to when the failure
        /// happens.
        /// </summary>
        MySqlConnection _conConnection;
        MySqlCommand _cmdCommand;
        MySqlDataReader _dtrDataReader;
        MySqlDataAdapter _dataAdapter;

        /// <summary>
        /// Further parameter handles, reassigned the same way. _OLD_CAM_APP_ID is set only by
        /// Update, _CREATED_BY only by Insert and _Count only by ControlExists.
        /// </summary>
        MySqlParameter _ID;
        MySqlParameter _NAME;
        MySqlParameter _NAME2;
        MySqlParameter _MENU_ORDER;
        MySqlParameter _MENU_TYPE;
        MySqlParameter _URL;
        MySqlParameter _CAM_SMU_ID;
        MySqlParameter _CAM_APP_ID;
        MySqlParameter _CAM_SYS_CODE;
        MySqlParameter _CAM_MOD_CODE;
        MySqlParameter _CAM_FRM_CODE;
        MySqlParameter _CAM_FRM_CL_ID;
        MySqlParameter _HELP_PAGE_URL;
        MySqlParameter _CRG_COM_ID;
        MySqlParameter _CREATED_BY;
        MySqlParameter _OLD_CAM_APP_ID;
        MySqlParameter _GroupID;
        MySqlParameter _ERROR_CODE;
        MySqlParameter _ERROR_MSG;
        MySqlParameter _Count;



        #region "SEACRH MENU"
        /// <summary>
        /// Runs the menu search procedure and returns its rows in a DataSet whose table is named
        /// CAM_SYSTEMS_MENUS. A nullable id without a value, and a system, module or form code that
        /// is null or empty, are sent as DBNull. The menu type and the user name are sent as given.
        /// Example: GetMenus(2, null, "", "M1", null, 5, null, "u") sends P_MENU_TYPE 2,
        /// P_CAM_APP_ID NULL, P_CAM_SYS_CODE NULL, P_CAM_MOD_CODE "M1", P_CAM_FRM_CODE NULL,
        /// P_CAM_SMU_ID 5, P_CRG_COM_ID NULL and P_USERNAME "u".
        /// </summary>
        public DataSet GetMenus(int iMenuType, int? iAppID, string strSystemCode, string ModuleCode, string strFromCode, int? ParentID, int? CRG_COM_ID, string userName)
        {
            // The new objects are stored before the try block, so the catch block always finds
            // non-null objects in these fields to close and dispose, even when building a
            // parameter fails.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                // The two using blocks dispose the connection and the command on every way out of
                // the block, whether through the return below or through an exception.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dstTemp = new DataSet();
                        // The adapter is created per call and kept in the shared field. It is not
                        // disposed by the using blocks.
                        _dataAdapter = new MySqlDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_SYSTEMS_MENUS_BY_Seacrh";

                        _MENU_TYPE = _cmdCommand.Parameters.Add("P_MENU_TYPE", MySqlDbType.Int32);
                        _MENU_TYPE.Direction = ParameterDirection.Input;
                        _MENU_TYPE.Value = iMenuType;
                        
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        // The (object) cast gives both branches of the conditional a common type
                        // with DBNull.Value. Boxing an int? that has a value boxes the plain int,
                        // so the provider receives a number.
                        _CAM_APP_ID.Value = iAppID.HasValue ? (object)iAppID : DBNull.Value;

                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        // string.IsNullOrEmpty sends both null and "" as DBNull, so an empty code
                        // and a missing code reach the procedure the same way. Whitespace such as
                        // " " is not empty and is sent as text.
                        _CAM_SYS_CODE.Value = string.IsNullOrEmpty(strSystemCode) ? DBNull.Value : (object)strSystemCode;

                        _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", MySqlDbType.VarChar);
                        _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                        _CAM_MOD_CODE.Value = string.IsNullOrEmpty(ModuleCode) ? DBNull.Value : (object)ModuleCode;

                        _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", MySqlDbType.VarChar);
                        _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                        _CAM_FRM_CODE.Value = string.IsNullOrEmpty(strFromCode) ? DBNull.Value : (object)strFromCode;

                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = ParentID.HasValue ? (object)ParentID : DBNull.Value;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? (object)CRG_COM_ID : DBNull.Value;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        // The user name gets no DBNull mapping, unlike the filters above. It is
                        // sent exactly as the caller passed it.
                        _USERNAME.Value = userName;


                        // process the connection according the the web.config
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // A data adapter's Fill opens the connection itself when it is closed and
                        // closes it again afterwards. When the connection is already open, Fill
                        // leaves it open, which the Close call below covers.
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Callers find these rows under Tables["CAM_SYSTEMS_MENUS"]. The other
                        // fill methods in this class pass no table name, so their first table gets
                        // the adapter's default name.
                        _dataAdapter.Fill(dstTemp, "CAM_SYSTEMS_MENUS");                       

                        _conConnection.Close();
                        return dstTemp;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The catch closes the connection and disposes the command, then writes the error
                // through LogLibrary.WriteErrorLog. The new Exception takes its message from the
                // text that call returns. Its inner exception is the caught exception's own
                // InnerException, not the caught exception, so a caller that unwraps one level
                // sees whatever the original failure wrapped, or null.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Fills a DataSet table named CAM_SYSTEMS_MENUS with the menus the unauthorized-menus
        /// procedure returns for a group. The company id and application id are optional and sent
        /// as DBNull when they have no value, while the group id is required. The procedure's
        /// P_ERROR_CODE and P_ERROR_MSG outputs are declared but this method does not read them
        /// back after Fill.
        /// </summary>
        public DataSet LoadUnauthorizedMenus(int GroupID, int? CRG_COM_ID, int? CAM_APP_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using ( _cmdCommand)
                    {
                        DataSet dstTemp = new DataSet();
                        _dataAdapter = new MySqlDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_GET_UNAUTHORIZED_MENUS";

                        // Output text parameters get Size 4000 as the maximum length of the
                        // returned value. The null Value is only a starting placeholder that the
                        // provider replaces after the procedure runs.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        _GroupID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                        _GroupID.Direction = ParameterDirection.Input;
                        _GroupID.Value = GroupID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? (object)CRG_COM_ID : DBNull.Value;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID.HasValue ? (object)CAM_APP_ID : DBNull.Value;


                        // process the connection according the the web.config
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Same table name as GetMenus, so code that reads either result can
                        // address the table by the same name.
                        _dataAdapter.Fill(dstTemp, "CAM_SYSTEMS_MENUS");

                        _conConnection.Close();
                        return dstTemp;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Same cleanup, logging and rethrow as GetMenus.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Calls the template variant of the menu search. It takes the same optional filters as
        /// GetMenus, with DBNull for missing ids and for null or empty codes. It sends no user
        /// name, and the company id is required and sent as given. The rows land in a table named
        /// CAM_SYSTEMS_MENUS.
        /// </summary>
        public DataSet GetMenusforTemplates(int iMenuType, int? iAppID, string strSystemCode, string ModuleCode, string strFromCode, int? ParentID, int COM_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dstTemp = new DataSet();
                        _dataAdapter = new MySqlDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_SYSTEMS_MENUS_FOR_TEMP";

                        _MENU_TYPE = _cmdCommand.Parameters.Add("P_MENU_TYPE", MySqlDbType.Int32);
                        _MENU_TYPE.Direction = ParameterDirection.Input;
                        _MENU_TYPE.Value = iMenuType;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = iAppID.HasValue ? (object)iAppID : DBNull.Value;

                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        _CAM_SYS_CODE.Value = string.IsNullOrEmpty(strSystemCode) ? DBNull.Value : (object)strSystemCode;

                        _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", MySqlDbType.VarChar);
                        _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                        _CAM_MOD_CODE.Value = string.IsNullOrEmpty(ModuleCode) ? DBNull.Value : (object)ModuleCode;

                        _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", MySqlDbType.VarChar);
                        _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                        _CAM_FRM_CODE.Value = string.IsNullOrEmpty(strFromCode) ? DBNull.Value : (object)strFromCode;

                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = ParentID.HasValue ? (object)ParentID : DBNull.Value;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // COM_ID is a plain int here, so the company filter is never NULL for this
                        // procedure.
                        _CRG_COM_ID.Value = COM_ID;

                        // process the connection according the the web.config
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dstTemp, "CAM_SYSTEMS_MENUS");

                        _conConnection.Close();
                        return dstTemp;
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
        
        #region "DELETE"
        /// <summary>
        /// Calls the sub-level delete procedure for one menu id within an application, with an
        /// optional company id. The procedure reports failure through P_ERROR_MSG. The method turns
        /// any text there other than "" or "null" into an exception, so a successful return value
        /// is always either an empty string or the literal "null".
        /// </summary>
        public string Delete(int ID, int CAM_APP_ID, int? COM_ID)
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
                        // Besides the menu id and application, the procedure receives the company
                        // id, sent as DBNull when the caller passes null.
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_SYSTEMS_MENUS_DELSUBLEVEL";

                        // These two outputs must be added even though only P_ERROR_MSG is read
                        // below. The provider binds stored-procedure parameters by name, so the
                        // procedure's declared parameters need a match here.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID.HasValue ? (object)COM_ID.Value : DBNull.Value;


                        // process the connection according the the web.config
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // ExecuteNonQuery needs an open connection. The code here calls no Open,
                        // so it runs on whatever state UtilitiesDAL.ProcessConnection leaves the
                        // connection in.
                        _cmdCommand.ExecuteNonQuery();

                        // A NULL output comes back as DBNull.Value, whose ToString is "". That
                        // result passes the empty-string test below and counts as success.
                        // Example: NULL gives "" and the method returns ""; a text such as "x"
                        // gives "x" and is thrown.
                        string ErrorMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (ErrorMsg != null && ErrorMsg != "null" && ErrorMsg != "")
                        {
                            // This throw is caught by the method's own catch block, which logs it
                            // and throws a new Exception. The caller sees the text returned by
                            // LogLibrary.WriteErrorLog as the message, and a null inner exception,
                            // because an exception built from a string has none.
                            throw new Exception(ErrorMsg.ToString());
                        }

                        _conConnection.Close();
                        return ErrorMsg;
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

        #region "LOAD SYSTEM MENU"
        /// <summary>
        /// Loads the menu level for an application, a system code and an optional parent. It
        /// returns every result set the procedure produces, in a DataSet with default table names.
        /// The application id, the system code, the user name and the company id are sent as given,
        /// so a null system code is passed as null rather than DBNull. Only the parent id and a
        /// null or empty module code are mapped to DBNull.
        /// </summary>
        public DataSet LoadMainMenu(int iMenuType, int iCAM_APP_ID, string sCAM_SYS_CODE, string sCAM_MOD_CODE, int? ParentID, string sUserName, int COM_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dstTemp = new DataSet();
                        _dataAdapter = new MySqlDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_DBP_LOAD_MENU";

                        _MENU_TYPE = _cmdCommand.Parameters.Add("P_MENU_TYPE", MySqlDbType.Int32);
                        _MENU_TYPE.Direction = ParameterDirection.Input;
                        _MENU_TYPE.Value = iMenuType;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = iCAM_APP_ID;

                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = ParentID.HasValue ? (object)ParentID : DBNull.Value;

                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        _CAM_SYS_CODE.Value = sCAM_SYS_CODE;

                        _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", MySqlDbType.VarChar);
                        _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                        _CAM_MOD_CODE.Value = string.IsNullOrEmpty(sCAM_MOD_CODE) ? DBNull.Value : (object)sCAM_MOD_CODE;

                        // This procedure's user parameter is spelled P_USERSNAME, while several
                        // others in this class use P_USERNAME. Each name has to match the
                        // parameter declared by its own procedure, because binding is by name.
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERSNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = sUserName;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        // process the connection according the the web.config
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _dataAdapter.SelectCommand = _cmdCommand;
                        // No table name is given, so the first result table gets the adapter's
                        // default name and any further result sets follow it in order.
                        _dataAdapter.Fill(dstTemp);
                        _conConnection.Close();
                        return dstTemp;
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
        /// One of two overloads that call the same application-menu procedure. A call that passes a
        /// plain int company id binds here, because an exact int match beats the conversion to
        /// int?. This overload sends the company id, the menu name and the user name exactly as
        /// given, with no DBNull mapping.
        /// </summary>
        public DataSet LoadApplicationMenu(int COM_ID, string MenuName, string UserName)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dstTemp = new DataSet();
                        _dataAdapter = new MySqlDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_DBP_LOAD_APPLICATION_MENU";

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        _MenuName = _cmdCommand.Parameters.Add("P_MNU_NAME", MySqlDbType.VarChar);
                        _MenuName.Direction = ParameterDirection.Input;
                        _MenuName.Value = MenuName;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = UserName;

                        // process the connection according the the web.config
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dstTemp);
                        _conConnection.Close();
                        return dstTemp;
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
        /// Overload chosen when the company id is an int? or the literal null, since the int
        /// overload cannot accept those. A missing company id and a null menu name are sent as
        /// DBNull, while an empty name is still sent as "". The user name is passed as given.
        /// </summary>
        public DataSet LoadApplicationMenu(int? CRG_COM_ID, string NAME, string strUserName)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dstTemp = new DataSet();
                        _dataAdapter = new MySqlDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_DBP_LOAD_APPLICATION_MENU";

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? (object)CRG_COM_ID : DBNull.Value;

                        _NAME = _cmdCommand.Parameters.Add("P_MNU_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = (NAME == null) ? DBNull.Value : (object)NAME;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = strUserName;

                        // process the connection according the the web.config
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dstTemp);
                        _conConnection.Close();
                        return dstTemp;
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
        /// Returns the application menu for an application id and company id, both optional and
        /// sent as DBNull without a value. P_ERROR_CODE and P_ERROR_MSG are declared outputs that
        /// this method does not read after Fill.
        /// </summary>
        public DataSet LoadApplicationMenuByID(int? CRG_COM_ID, int? CAM_APP_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dstTemp = new DataSet();
                        _dataAdapter = new MySqlDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_APPLICATION_MENU_BY_APP_ID";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // Boxing COM_ID.Value and boxing COM_ID itself give the same boxed int.
                        // The other methods use both forms for the same result.
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? (object)CRG_COM_ID.Value : DBNull.Value;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID.HasValue ? (object)CAM_APP_ID.Value : DBNull.Value;

                        // process the connection according the the web.config
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dstTemp);
                        _conConnection.Close();
                        return dstTemp;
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
        /// Loads the child menus of one parent menu within an application, optionally limited to a
        /// company. CAM_SMU_ID arrives as a long but goes into a parameter typed Int32. The
        /// application id is required, and a null company id is sent as DBNull.
        /// </summary>
        public DataSet LoadMenuByParent(long CAM_SMU_ID, int CAM_APP_ID, int? COM_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dstTemp = new DataSet();
                        _dataAdapter = new MySqlDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_DBP_LOAD_MENU_BY_PARENT";

                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID.HasValue ? (object)COM_ID.Value : DBNull.Value;


                        // process the connection according the the web.config
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dstTemp);
                        _conConnection.Close();
                        return dstTemp;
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

        #region "MENU MODULE/FORM CODE EXISTS"
        /// <summary>
        /// Asks the module-exists procedure how many entries match a module code under a parent
        /// menu, within an application and company, and returns P_COUNT as an int. A null or empty
        /// module code is sent as DBNull. The result comes from the procedure's count, with no
        /// check here against zero or one.
        /// </summary>
        public int MenuModuleExists(int iParentID, int ApplicationID, string moduleCode, int COM_ID)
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
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_MENU_MODULE_EXISTS";

                        // These locals are typed as the base DbParameter. Parameters.Add returns a
                        // MySqlParameter, which derives from DbParameter, so Direction and Value
                        // can be set through the base type.
                        DbParameter iCode = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", MySqlDbType.VarChar);
                        iCode.Direction = ParameterDirection.Input;
                        iCode.Value = string.IsNullOrEmpty(moduleCode) ? DBNull.Value : (object)moduleCode;

                        DbParameter iParent = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        iParent.Direction = ParameterDirection.Input;
                        iParent.Value = iParentID;


                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = ApplicationID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        // P_COUNT is an output, and its value exists only after ExecuteNonQuery
                        // returns. Reading it earlier would give the null placeholder set here.
                        DbParameter pCount = _cmdCommand.Parameters.Add("P_COUNT", MySqlDbType.Int32);
                        pCount.Direction = ParameterDirection.Output;
                        pCount.Value = null;
                        pCount.Size = 4000;

                        // process the connection according the the web.config
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();
                        // int.Parse needs digits. A NULL count arrives as DBNull, turns into ""
                        // and makes int.Parse throw FormatException, which the catch block logs
                        // and rewraps. There is no explicit Close before this return, so the using
                        // block alone closes the connection.
                        return int.Parse(pCount.Value.ToString());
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
        /// Form-code counterpart of MenuModuleExists. It counts the entries with a form code under
        /// a parent menu within an application and company, and returns P_COUNT parsed as an int. A
        /// null or empty form code is sent as DBNull, and a NULL count makes int.Parse throw
        /// FormatException through the catch block.
        /// </summary>
        public int MenuFromExists(int iParentID, int ApplicationID, string formCode, int COM_ID)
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
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_MENU_FORM_EXISTS";

                        DbParameter fCode = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", MySqlDbType.VarChar);
                        fCode.Direction = ParameterDirection.Input;
                        fCode.Value = string.IsNullOrEmpty(formCode) ? DBNull.Value : (object)formCode;

                        DbParameter iParent = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        iParent.Direction = ParameterDirection.Input;
                        iParent.Value = iParentID;


                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = ApplicationID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        DbParameter pCount = _cmdCommand.Parameters.Add("P_COUNT", MySqlDbType.Int32);
                        pCount.Direction = ParameterDirection.Output;

                        // process the connection according the the web.config
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();

                        // The count is parsed before the connection is closed. Once the value is
                        // copied into a local, closing the connection cannot change it.
                        int iCount = int.Parse(pCount.Value.ToString());
                        _conConnection.Close();
                        return iCount;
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

        #region "LOAD MENUS"
        /// <summary>
        /// Loads into a DataTable the authorized menus below an optional parent menu and
        /// application for a user, a language and a company. Here SHOW_IN_MENU uses -1 to mean no
        /// filter, and -1 becomes DBNull. Example: -1 sends NULL, 0 sends 0 and 1 sends 1. The
        /// first overload of Load_Authorized_Menu differs: it turns -1 into 1.
        /// </summary>
        public DataTable Load_ALL_Authorized_Menu(int? intParentMenuID, int? intParentApplicationID, string strUserName, int Lang_Id, int CompanyID, int SHOW_IN_MENU)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using( _cmdCommand)
                    {
                        DataTable dstTemp = new DataTable();
                        _dataAdapter = new MySqlDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_DBP_LOAD_ALL_AUTHORIZED_MENU";

                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        // Unlike Load_Authorized_Menu, a parent id of 0 or below is sent as given.
                        // Only a missing value becomes DBNull.
                        _CAM_SMU_ID.Value = intParentMenuID.HasValue ? (object)intParentMenuID.Value : DBNull.Value;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = intParentApplicationID.HasValue ? (object)intParentApplicationID.Value : DBNull.Value;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERSNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = strUserName;

                        _Lang_ID = _cmdCommand.Parameters.Add("P_LANG_ID", MySqlDbType.Int32);
                        _Lang_ID.Direction = ParameterDirection.Input;
                        _Lang_ID.Value = Lang_Id;


                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CompanyID;

                        _SHOW_IN_MENU = _cmdCommand.Parameters.Add("P_SHOW_IN_MENU", MySqlDbType.Int32);
                        _SHOW_IN_MENU.Direction = ParameterDirection.Input;
                        _SHOW_IN_MENU.Value = (SHOW_IN_MENU != -1) ? (object)SHOW_IN_MENU : DBNull.Value;


                        // process the connection according the the web.config
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Filling a DataTable directly loads only the first result set the
                        // procedure returns.
                        _dataAdapter.Fill(dstTemp);
                        _conConnection.Close();
                        return dstTemp;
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
        /// Reads the authorized menus of one application for a user, a language and a company, and
        /// builds one BLL.SYSTEMS_MENUS per row. NULL columns are replaced with defaults before
        /// construction. A null user name is sent as DBNull. The reader is closed both on the
        /// normal path and again in the finally block.
        /// </summary>
        public List<BLL.SYSTEMS_MENUS> LoadAutorizedMenuByApplicationID(int CAM_APP_ID_PAR, string strUserName, int Lang_Id, int CompanyID)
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

                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_DBP_LOAD_AUTH_MENU_BY_APP";

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID_PAR;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERSNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = (strUserName != null) ? strUserName : (object)DBNull.Value;

                        _Lang_ID = _cmdCommand.Parameters.Add("P_LANG_ID", MySqlDbType.Int32);
                        _Lang_ID.Direction = ParameterDirection.Input;
                        _Lang_ID.Value = Lang_Id;


                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CompanyID;


                        // process the connection according the the web.config
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // With CommandBehavior.CloseConnection, closing the reader also closes the
                        // connection, so the reader decides how long the connection stays open.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        List<BLL.SYSTEMS_MENUS> lstTemp = new List<BLL.SYSTEMS_MENUS>();
                        // These locals are declared once and overwritten on every row. Each row's
                        // values are handed to a new object before the next Read replaces them.
                        int eID; string eNAME; string eNAME2; int eMENU_ORDER; int eMENU_TYPE; string eURL; int? kCAM_SMU_ID; int kCAM_APP_ID; string kCAM_SYS_CODE; string kCAM_MOD_CODE; string kCAM_FRM_CODE; int? lCAM_FRM_CL_ID; string lHELP_PAGE_URL;

                        while (_dtrDataReader.Read())
                        {
                            // ID is converted without a DBNull check. A NULL ID makes
                            // Convert.ToInt32 throw InvalidCastException, and the call ends
                            // through the catch block.
                            eID = Convert.ToInt32(_dtrDataReader["ID"]);
                            eNAME = (_dtrDataReader["NAME"] != DBNull.Value) ? _dtrDataReader["NAME"].ToString() : string.Empty;
                            eNAME2 = (_dtrDataReader["NAME2"] != DBNull.Value) ? _dtrDataReader["NAME2"].ToString() : string.Empty;
                            // NULL defaults for the row: MENU_ORDER, MENU_TYPE and CAM_APP_ID
                            // become 0, the text columns become "", and CAM_SMU_ID and
                            // CAM_FRM_CL_ID stay null. Example: a row with MENU_ORDER NULL and
                            // CAM_SMU_ID NULL produces MENU_ORDER 0 and a null parent id.
                            eMENU_ORDER = (_dtrDataReader["MENU_ORDER"] != DBNull.Value) ? Convert.ToInt32(_dtrDataReader["MENU_ORDER"]) : 0;
                            eMENU_TYPE = (_dtrDataReader["MENU_TYPE"] != DBNull.Value) ? Convert.ToInt32(_dtrDataReader["MENU_TYPE"]) : 0;
                            eURL = (_dtrDataReader["URL"] != DBNull.Value) ? _dtrDataReader["URL"].ToString() : string.Empty;
                            kCAM_SMU_ID = (_dtrDataReader["CAM_SMU_ID"] != DBNull.Value) ? (int?)(Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"])) : null;
                            kCAM_APP_ID = (_dtrDataReader["CAM_APP_ID"] != DBNull.Value) ? Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]) : 0;
                            kCAM_SYS_CODE = (_dtrDataReader["CAM_SYS_CODE"] != DBNull.Value) ? _dtrDataReader["CAM_SYS_CODE"].ToString() : string.Empty;
                            kCAM_MOD_CODE = (_dtrDataReader["CAM_MOD_CODE"] != DBNull.Value) ? _dtrDataReader["CAM_MOD_CODE"].ToString() : string.Empty;
                            kCAM_FRM_CODE = (_dtrDataReader["CAM_FRM_CODE"] != DBNull.Value) ? _dtrDataReader["CAM_FRM_CODE"].ToString() : string.Empty;
                            lCAM_FRM_CL_ID = (_dtrDataReader["CAM_FRM_CL_ID"] != DBNull.Value) ? (int?)(Convert.ToInt32(_dtrDataReader["CAM_FRM_CL_ID"])) : null;
                            lHELP_PAGE_URL = (_dtrDataReader["HELP_PAGE_URL"] != DBNull.Value) ? _dtrDataReader["HELP_PAGE_URL"].ToString() : string.Empty;

                            // The arguments are positional, so their order must match the
                            // BLL.SYSTEMS_MENUS constructor exactly. Swapping NAME and NAME2, or
                            // the two URLs, would compile and silently exchange the values.
                            lstTemp.Add(new BLL.SYSTEMS_MENUS(eID, eNAME, eNAME2, eMENU_ORDER, eMENU_TYPE, eURL, kCAM_SMU_ID, kCAM_APP_ID, kCAM_SYS_CODE, kCAM_MOD_CODE, kCAM_FRM_CODE, lCAM_FRM_CL_ID, lHELP_PAGE_URL));

                        }
                        // close the datareader
                        _dtrDataReader.Close();
                        // The explicit cleanup runs before the return, and the finally block then
                        // closes and disposes the same objects a second time as the method exits.
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                        return lstTemp;
                    }
                }

            }
            catch (Exception ex)
            {
                // The connection and the command are disposed only when the connection is still
                // open. The reader is closed whenever the field holds one.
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
                //                  // throw the exception
                throw new Exception(ex.Message, ex.InnerException);
            }
            finally
            {
                // The finally block runs after both the return and the catch, and repeats the
                // reader, connection and command cleanup.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                _conConnection.Close();
                _conConnection.Dispose();
                _cmdCommand.Dispose();
            }


        }
        #endregion

        #region "HAS ACCESS TO URL"
        /// <summary>
        /// Returns the P_COUNT the URL-count procedure reports for an application, a module menu
        /// id, a user, a URL and a company. The value is passed on as the procedure computed it,
        /// without being turned into a yes or no here. A NULL count makes int.Parse throw
        /// FormatException, which the catch block logs and rewraps.
        /// </summary>
        public int HasAccessToURL(int ApplicationID, int ModuleID, string USERNAME, string MenuURL, int CompanyID)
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
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_SYSTEMS_MENUS_URL_COUNT";

                        DbParameter pApplicationID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        pApplicationID.Direction = ParameterDirection.Input;
                        pApplicationID.Value = ApplicationID;

                        DbParameter pModuleID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        pModuleID.Direction = ParameterDirection.Input;
                        pModuleID.Value = ModuleID;

                        DbParameter pUserName = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        pUserName.Direction = ParameterDirection.Input;
                        pUserName.Value = USERNAME;

                        DbParameter pMenuURL = _cmdCommand.Parameters.Add("P_URL", MySqlDbType.VarChar);
                        pMenuURL.Direction = ParameterDirection.Input;
                        pMenuURL.Value = MenuURL;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CompanyID;

                        DbParameter pCount = _cmdCommand.Parameters.Add("P_COUNT", MySqlDbType.Int32);
                        pCount.Direction = ParameterDirection.Output;

                        // process the connection according the the web.config
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // This is the one method here that attaches the connection to the command
                        // after UtilitiesDAL.ProcessConnection rather than before. The connection
                        // only has to be attached before ExecuteNonQuery runs.
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.ExecuteNonQuery();

                        int iCount = int.Parse(pCount.Value.ToString());
                        _conConnection.Close();
                        return iCount;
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

        #region "LOAD MENU METHODS"
        /// <summary>
        /// Reads one application menu row into the ref arguments. Only CAM_APP_ID and COM_ID are
        /// sent, and COM_ID is never written back. When the procedure returns no rows, every ref
        /// argument keeps the value the caller passed in. When it returns several rows, only the
        /// first is read.
        /// </summary>
        public void Load_APP_MENU(ref int ID, ref string NAME, ref string NAME2, ref int MENU_ORDER, ref int MENU_TYPE, ref string URL, ref int? CAM_SMU_ID, ref int CAM_APP_ID, ref string CAM_SYS_CODE, ref string CAM_MOD_CODE, ref string CAM_FRM_CODE, ref string HELP_PAGE_URL, ref int? COM_ID)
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
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_MENUS_LOAD_APP";

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID.HasValue ? (object)COM_ID.Value : DBNull.Value;


                        // process the connection according the the web.config
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // With CommandBehavior.CloseConnection, closing the reader below also
                        // closes the connection.
                        _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                        if (_dtrDataReader.HasRows)
                        {
                            // The HasRows check guards this single Read, so the column reads that
                            // follow always have a current row.
                            _dtrDataReader.Read();
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            // Convert.ToString turns a NULL column into "", so NAME, URL,
                            // CAM_SYS_CODE and HELP_PAGE_URL never become null. The (string) casts
                            // below are guarded by DBNull checks instead, and need the column to
                            // come back as text.
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            NAME2 = (_dtrDataReader["NAME2"] != DBNull.Value) ? (string)_dtrDataReader["NAME2"] : "";
                            // Convert.ToInt32 of a NULL column throws InvalidCastException, so a
                            // NULL MENU_ORDER, MENU_TYPE, ID or CAM_APP_ID ends the call through
                            // the catch block. Ref arguments assigned before the failing column
                            // keep their new values.
                            MENU_ORDER = Convert.ToInt32(_dtrDataReader["MENU_ORDER"]);
                            MENU_TYPE = Convert.ToInt32(_dtrDataReader["MENU_TYPE"]);
                            URL = Convert.ToString(_dtrDataReader["URL"]);
                            if (_dtrDataReader["CAM_SMU_ID"] != DBNull.Value)
                            {
                                CAM_SMU_ID = Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]);
                            }
                            else
                            {
                                CAM_SMU_ID = null;
                            }

                            // CAM_APP_ID is overwritten with the row's value, which is normally
                            // the same id that was sent.
                            CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                            CAM_SYS_CODE = Convert.ToString(_dtrDataReader["CAM_SYS_CODE"]);
                            CAM_MOD_CODE = (_dtrDataReader["CAM_MOD_CODE"] != DBNull.Value) ? (string)_dtrDataReader["CAM_MOD_CODE"] : "";
                            CAM_FRM_CODE = (_dtrDataReader["CAM_FRM_CODE"] != DBNull.Value) ? (string)_dtrDataReader["CAM_FRM_CODE"] : "";
                            HELP_PAGE_URL = Convert.ToString(_dtrDataReader["HELP_PAGE_URL"]);

                        }
                        // close the datareader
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
                _conConnection.Dispose();
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                _cmdCommand.Dispose();
                // Same logging and rethrow as the other catch blocks. The reader is closed only if
                // the field holds one.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        #endregion

        #region "LOAD SYSTEMS MENUS CONNECTED BY"
        /// <summary>
        /// Returns, as a DataSet, the menus the connected-by procedure yields for a menu id within
        /// an application, a user and a company. Every menu field is a ref parameter, but the
        /// method only reads ID, CAM_APP_ID, USERNAME and CRG_COM_ID to build the call and writes
        /// none of them back. Callers take the results from the returned DataSet.
        /// </summary>
        public DataSet LOAD_SYSTEMS_MENUS_CONNECTED_BY(ref int ID, ref string NAME, ref string NAME2, ref int MENU_ORDER, ref int MENU_TYPE, ref string URL, ref int? CAM_SMU_ID, ref int CAM_APP_ID, ref string CAM_SYS_CODE, ref string CAM_MOD_CODE, ref string CAM_FRM_CODE, ref string HELP_PAGE_URL, ref string USERNAME, ref int? CRG_COM_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _dataAdapter = new MySqlDataAdapter();
                        DataSet dstTemp = new DataSet();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_SYSTEMS_MENUS_CONNECTED_BY";

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // The int? is assigned as it is, without the DBNull mapping used in most
                        // methods here, so a null company id reaches the provider as a plain null
                        // value.
                        _CRG_COM_ID.Value = CRG_COM_ID;


                        // process the connection according the the web.config
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dstTemp);
                        _conConnection.Close();
                        return dstTemp;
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
        /// Parent-direction version of LOAD_SYSTEMS_MENUS_CONNECTED_BY. It reads ID, CAM_APP_ID,
        /// CRG_COM_ID and MENU_TYPE from the ref arguments, sends no user name, and leaves every
        /// ref argument unchanged. The rows come back in the returned DataSet with default table
        /// names.
        /// </summary>
        public DataSet LOAD_SYSTEMS_MENUS_CONNECTED_BY_PARENTS(ref int ID, ref string NAME, ref string NAME2, ref int MENU_ORDER, ref int MENU_TYPE, ref string URL, ref int? CAM_SMU_ID, ref int CAM_APP_ID, ref string CAM_SYS_CODE, ref string CAM_MOD_CODE, ref string CAM_FRM_CODE, ref string HELP_PAGE_URL, ref int? CRG_COM_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _dataAdapter = new MySqlDataAdapter();
                        DataSet dstTemp = new DataSet();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_SYSTEMS_MENUS_CONN_BY_PAR";

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // As in LOAD_SYSTEMS_MENUS_CONNECTED_BY, the nullable company id is passed
                        // without a DBNull mapping.
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _MENU_TYPE = _cmdCommand.Parameters.Add("P_MENU_TYPE", MySqlDbType.Int32);
                        _MENU_TYPE.Direction = ParameterDirection.Input;
                        _MENU_TYPE.Value = MENU_TYPE;


                        // process the connection according the the web.config
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dstTemp);
                        _conConnection.Close();
                        return dstTemp;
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

        #region "CONTROL EXISTS"
        /// <summary>
        /// Returns the P_COUNT the control-exists procedure reports for a control id under a parent
        /// menu, within an application and company. P_ERROR_CODE and P_ERROR_MSG are declared
        /// outputs that this method does not inspect.
        /// </summary>
        public int ControlExists(int ApplicationID, int ParentID, int ControlID, int COM_ID)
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
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_MENU_CONTROL_EXISTS";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        _CAM_FRM_CL_ID = _cmdCommand.Parameters.Add("P_CAM_FRM_CL_ID", MySqlDbType.Int32);
                        _CAM_FRM_CL_ID.Direction = ParameterDirection.Input;
                        _CAM_FRM_CL_ID.Value = ControlID;

                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = ParentID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = ApplicationID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        _Count = _cmdCommand.Parameters.Add("P_COUNT", MySqlDbType.Int32);
                        _Count.Direction = ParameterDirection.Output;
                        _Count.Value = null;

                        // process the connection according the the web.config
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();

                        // Convert.ToInt32 on a string returns 0 for null but throws
                        // FormatException for "". A NULL count arrives as DBNull, turns into ""
                        // and so throws, and the catch block logs and rewraps the exception.
                        int iCount = Convert.ToInt32(_cmdCommand.Parameters["P_COUNT"].Value.ToString());
                        _conConnection.Close();
                        return iCount;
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

        #region "LOAD UNAUTHORIZED FORMS"
        /// <summary>
        /// Loads into a DataTable the forms the procedure returns for a system menu, a group, an
        /// application and a company. This is the one method here that skips
        /// UtilitiesDAL.ProcessConnection. The connection carries only its connection string, and
        /// Fill opens it and closes it again on its own.
        /// </summary>
        public DataTable LoadUnAuthorizedForms(int SysMenuID, int GroupID, int AppID, int Com_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataTable dstTemp = new DataTable();

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_DBP_LOAD_UNAUTORIZED_FORMS1";


                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = SysMenuID;

                        _GroupID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                        _GroupID.Direction = ParameterDirection.Input;
                        _GroupID.Value = GroupID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = AppID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = Com_ID;

                        // The adapter is created after the parameters are built. The order makes
                        // no difference, because the command, parameters included, is only run by
                        // Fill.
                        _dataAdapter = new MySqlDataAdapter();
                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dstTemp);
                        _conConnection.Close();
                        return dstTemp;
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
        /// Loads into a DataTable the forms the procedure returns for a system menu, a template and
        /// an application, without a company id. All three ids are required and sent as given.
        /// </summary>
        public DataTable LoadUnAuthorizedCloudForms(int SysMenuID, int templateID, int AppID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataTable dstTemp = new DataTable();
                        _dataAdapter = new MySqlDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_DBP_LOAD_UNAUTORIZED_FORMS";


                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = SysMenuID;

                        // The local named GroupID holds the template id parameter
                        // P_CAM_TEMPLATE_ID. No group id is sent by this method.
                        DbParameter GroupID = _cmdCommand.Parameters.Add("P_CAM_TEMPLATE_ID", MySqlDbType.Int32);
                        GroupID.Direction = ParameterDirection.Input;
                        GroupID.Value = templateID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = AppID;


                        // process the connection according the the web.config
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dstTemp);
                        _conConnection.Close();
                        return dstTemp;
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

        #region "GET MAX ORDER MENU"
        /// <summary>
        /// Returns the MAX_ORDER that the procedure computes for a parent menu, an application and
        /// a company, reusing the CAM_SMU_ID argument as the result variable. A NULL MAX_ORDER
        /// gives 0. When the procedure returns no rows at all, the argument keeps its input value
        /// and that is returned. Example: called with CAM_SMU_ID 7, a MAX_ORDER of 12 returns 12,
        /// NULL returns 0 and an empty result returns 7.
        /// </summary>
        public int GetMaxMenuOrder(int CAM_SMU_ID, int CAM_APP_ID, int? COM_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // This adapter is created and stored in the field, but the method reads
                        // its result through a data reader.
                        _dataAdapter = new MySqlDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_DBP_GET_MAX_ORDER_MENU";

                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // The nullable company id is assigned without a DBNull mapping.
                        _CRG_COM_ID.Value = COM_ID;

                        // process the connection according the the web.config
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();

                            if (_dtrDataReader["MAX_ORDER"] != DBNull.Value)
                            {
                                CAM_SMU_ID = Convert.ToInt32(_dtrDataReader["MAX_ORDER"]);
                            }
                            else
                            {
                                CAM_SMU_ID = 0;
                            }
                        }
                        // close the datareader
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                        return CAM_SMU_ID;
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

        #region "PRINT_CONTROLS_MENU SEARCH"
        /// <summary>
        /// Runs the print-control search for an application and its application-level menu. The
        /// system, module, page and control menu ids are optional and each is sent as DBNull when
        /// it has no value. The rows come back in a DataSet with default table names.
        /// </summary>
        public DataSet PrintControlsMenuSearch(int ApplicationID, int ApplicationMenuID, int? SystemMenuID, int? ModuleMenuID, int? PageMenuID, int? ControlMenuID, int COM_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {

                using (_conConnection)
                {
                    using (_cmdCommand)
                    {

                        DataSet dstTemp = new DataSet();
                        _dataAdapter = new MySqlDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_PRINT_CONTROL_SEARCH";


                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = ApplicationID;

                        _APP_SMU_ID = _cmdCommand.Parameters.Add("P_APP_SMU_ID", MySqlDbType.Int32);
                        _APP_SMU_ID.Direction = ParameterDirection.Input;
                        _APP_SMU_ID.Value = ApplicationMenuID;


                        _SYS_SMU_ID = _cmdCommand.Parameters.Add("P_SYS_SMU_ID", MySqlDbType.Int32);
                        _SYS_SMU_ID.Direction = ParameterDirection.Input;
                        _SYS_SMU_ID.Value = (SystemMenuID.HasValue) ? (object)SystemMenuID.Value : DBNull.Value;


                        _MOD_SMU_ID = _cmdCommand.Parameters.Add("P_MOD_SMU_ID", MySqlDbType.Int32);
                        _MOD_SMU_ID.Direction = ParameterDirection.Input;
                        _MOD_SMU_ID.Value = (ModuleMenuID.HasValue) ? (object)ModuleMenuID.Value : DBNull.Value;


                        _PAGE_SMU_ID = _cmdCommand.Parameters.Add("P_PAGE_SMU_ID", MySqlDbType.Int32);
                        _PAGE_SMU_ID.Direction = ParameterDirection.Input;
                        _PAGE_SMU_ID.Value = (PageMenuID.HasValue) ? (object)PageMenuID.Value : DBNull.Value;

                        _CTRL_SMU_ID = _cmdCommand.Parameters.Add("P_CTRL_SMU_ID", MySqlDbType.Int32);
                        _CTRL_SMU_ID.Direction = ParameterDirection.Input;
                        _CTRL_SMU_ID.Value = (ControlMenuID.HasValue) ? (object)ControlMenuID.Value : DBNull.Value;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        // process the connection according the the web.config
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dstTemp);
                        _conConnection.Close();
                        return dstTemp;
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

        #region "GET MENU NAV DATA"

        /// <summary>
        /// Runs the navigation procedure for a user, an application and a menu id, and returns
        /// through out parameters the system, module and form menu ids plus the page URL, with
        /// surrounding whitespace trimmed from the URL. The out values are assigned only on
        /// success. When the procedure reports an error, or a conversion fails, the method ends
        /// with an exception and no out value is set.
        /// </summary>
        public void GetMenuNavData(string UserName, int ApplicationID, int MenuID, out int SystemMenuID, out int ModuleMenuID, out int FormMenuID, out string PageURL)
        {
            try
            {
                // The field is assigned inside the using header, so the catch block below still
                // reaches the same connection through _conConnection.
                using (_conConnection = new MySqlConnection())
                {
                    using (_cmdCommand = new MySqlCommand())
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_GET_MENU_NAV_DATA";

                        // This procedure names its error outputs P_ERR_CODE and P_ERR_MSG, not the
                        // P_ERROR_CODE and P_ERROR_MSG used by most others here, and the check
                        // below reads P_ERR_MSG to match.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = UserName;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = ApplicationID;

                        _ID = _cmdCommand.Parameters.Add("P_MENU_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = MenuID;

                        _SYS_SMU_ID = _cmdCommand.Parameters.Add("P_MENU_SYS_ID", MySqlDbType.Int32);
                        _SYS_SMU_ID.Direction = ParameterDirection.Output;
                        // The 0 values are only placeholders for output parameters. The
                        // procedure's results replace them after ExecuteNonQuery.
                        _SYS_SMU_ID.Value = 0;

                        _MOD_SMU_ID = _cmdCommand.Parameters.Add("P_MENU_MOD_ID", MySqlDbType.Int32);
                        _MOD_SMU_ID.Direction = ParameterDirection.Output;
                        _MOD_SMU_ID.Value = 0;

                        _PAGE_SMU_ID = _cmdCommand.Parameters.Add("P_MENU_FRM_ID", MySqlDbType.Int32);
                        _PAGE_SMU_ID.Direction = ParameterDirection.Output;
                        _PAGE_SMU_ID.Value = 0;

                        _URL = _cmdCommand.Parameters.Add("P_URL", MySqlDbType.VarChar);
                        _URL.Direction = ParameterDirection.Output;
                        // P_URL can return up to 500 characters.
                        _URL.Size = 500;
                        _URL.Value = 0;


                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();
                        string ErrorMsg = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        // Same success rule as Delete: a NULL output, "" or the literal "null"
                        // counts as success, and any other text is thrown, then logged and
                        // rewrapped by the catch block.
                        if (ErrorMsg != null && ErrorMsg != "null" && ErrorMsg != "")
                        {
                            throw new Exception(ErrorMsg.ToString());
                        }

                        // Each id is read as a string and converted. A NULL output becomes "", and
                        // Convert.ToInt32("") throws FormatException, so every one of the three
                        // ids must come back non-NULL.
                        SystemMenuID = Convert.ToInt32(_cmdCommand.Parameters["P_MENU_SYS_ID"].Value.ToString());
                        ModuleMenuID = Convert.ToInt32(_cmdCommand.Parameters["P_MENU_MOD_ID"].Value.ToString());
                        FormMenuID = Convert.ToInt32(_cmdCommand.Parameters["P_MENU_FRM_ID"].Value.ToString());
                        PageURL = _cmdCommand.Parameters["P_URL"].Value.ToString();

                        // Trimming happens only for a non-empty URL. A NULL URL is returned as "",
                        // not as null. Example: " /page " becomes "/page".
                        if (!string.IsNullOrEmpty(PageURL))
                        {
                            PageURL = PageURL.Trim();
                        }
                    }
                    // These calls run after the inner using has already disposed the command. The
                    // outer using then disposes the connection once more.
                    _conConnection.Close();
                    _cmdCommand.Dispose();
                    _conConnection.Dispose();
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

        #region"LOAD AUTHORIZED MENU"
        /// <summary>
        /// Loads the authorized menus for a user, filtered by optional application, company, menu
        /// type and system menu ids plus a language id. The rows come back in a DataSet with
        /// default table names. The adapter, connection and command are disposed explicitly before
        /// the return, and the using blocks dispose the last two again on exit.
        /// </summary>
        public DataSet LoadAuthorizedMenu(string strUserName, int? ApplicationID, int? intComID, int? intMenuType, int? intSystemMenuID, int Lang_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dstTemp = new DataSet();
                        _dataAdapter = new MySqlDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_LOAD_AUTHORIZED_MENU";

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = strUserName;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        // ApplicationID is an int? assigned as it is, so a null application id is
                        // sent as a plain null value rather than DBNull, unlike the company, menu
                        // type and system menu filters below.
                        _CAM_APP_ID.Value = ApplicationID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = (intComID.HasValue) ? (object)intComID.Value : DBNull.Value;

                        _MENU_TYPE = _cmdCommand.Parameters.Add("P_MENU_TYPE", MySqlDbType.Int32);
                        _MENU_TYPE.Direction = ParameterDirection.Input;
                        _MENU_TYPE.Value = (intMenuType.HasValue) ? (object)intMenuType.Value : DBNull.Value;

                        _SYS_SMU_ID = _cmdCommand.Parameters.Add("P_SYS_SMU_ID", MySqlDbType.Int32);
                        _SYS_SMU_ID.Direction = ParameterDirection.Input;
                        _SYS_SMU_ID.Value = (intSystemMenuID.HasValue) ? (object)intSystemMenuID.Value : DBNull.Value;

                        // This procedure's language parameter is named P_LANG, not the P_LANG_ID
                        // used by the other authorized-menu methods.
                        _Lang_ID = _cmdCommand.Parameters.Add("P_LANG", MySqlDbType.Int32);
                        _Lang_ID.Direction = ParameterDirection.Input;
                        _Lang_ID.Value = Lang_ID;

                        // process the connection according the the web.config
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dstTemp);
                        _conConnection.Close();
                        _dataAdapter.Dispose();
                        _conConnection.Dispose();
                        _cmdCommand.Dispose();
                        return dstTemp;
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
        /// Loads into a DataTable the authorized menus below a parent menu and application for a
        /// user, a language and a company. A parent id that is missing, 0 or negative is sent as
        /// DBNull. A SHOW_IN_MENU of -1 is sent as 1. Example: (0, 3, "u", 1, 10, -1) sends
        /// P_CAM_SMU_ID NULL, P_CAM_APP_ID 3 and P_SHOW_IN_MENU 1, whereas Load_ALL_Authorized_Menu
        /// sends NULL for the same -1.
        /// </summary>
        public DataTable Load_Authorized_Menu(int? intParentMenuID, int? intParentApplicationID, string strUserName, int Lang_Id, int CompanyID, int SHOW_IN_MENU)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using(_dataAdapter)
                        {
                            DataTable dstTemp = new DataTable();
                            _dataAdapter = new MySqlDataAdapter();
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;

                            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_DBP_LOAD_AUTHORIZED_MENU";

                            _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                            _CAM_SMU_ID.Direction = ParameterDirection.Input;
                            // The > 0 test makes 0 and negative ids behave like a missing parent.
                            // Example: 0 sends NULL and 4 sends 4.
                            _CAM_SMU_ID.Value = (intParentMenuID.HasValue && intParentMenuID.Value > 0) ? (object)intParentMenuID.Value : DBNull.Value;

                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            _CAM_APP_ID.Value = intParentApplicationID.HasValue ? (object)intParentApplicationID.Value : DBNull.Value;

                            // The user parameter is spelled P_USERSNAME, matching the other
                            // procedures that take that name.
                            _USERNAME = _cmdCommand.Parameters.Add("P_USERSNAME", MySqlDbType.VarChar);
                            _USERNAME.Direction = ParameterDirection.Input;
                            _USERNAME.Value = strUserName;

                            _Lang_ID = _cmdCommand.Parameters.Add("P_LANG_ID", MySqlDbType.Int32);
                            _Lang_ID.Direction = ParameterDirection.Input;
                            _Lang_ID.Value = Lang_Id;


                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CompanyID;

                            _SHOW_IN_MENU = _cmdCommand.Parameters.Add("P_SHOW_IN_MENU", MySqlDbType.Int32);
                            _SHOW_IN_MENU.Direction = ParameterDirection.Input;
                            // Both branches are ints, so no cast to object is needed. -1 becomes
                            // 1, and every other value, 0 included, is sent unchanged.
                            _SHOW_IN_MENU.Value = SHOW_IN_MENU != -1 ? SHOW_IN_MENU : 1;

                            // process the connection according the the web.config
                            UtilitiesDAL.ProcessConnection(_conConnection);

                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(dstTemp);
                            _conConnection.Close();
                            return dstTemp;
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                _conConnection.Close();
                _conConnection.Dispose();
                _cmdCommand.Dispose();
                // The catch disposes the connection as well as closing it, then logs and rethrows
                // like the other methods.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Loads into a DataTable the global landing menu for a user and a company from a separate
        /// procedure. The P_ERR_CODE and P_ERR_MSG outputs are declared but not read back. A call
        /// with exactly a string and an int binds to this overload, because no other overload takes
        /// that pair.
        /// </summary>
        public DataTable Load_Authorized_Menu(string strUserName, int CompanyID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using(_dataAdapter)
                        {
                            DataTable dstTemp = new DataTable();
                            _dataAdapter = new MySqlDataAdapter();
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;

                            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_LOAD_GLOBAL_LANDING_MENU";

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERR_CODE", MySqlDbType.VarChar);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Value = null;
                            _ERR_CODE.Size = 4000;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.VarChar);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Value = null;
                            _ERR_MSG.Size = 4000;

                            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                            _USERNAME.Direction = ParameterDirection.Input;
                            _USERNAME.Value = strUserName;

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CompanyID;

                            // process the connection according the the web.config
                            UtilitiesDAL.ProcessConnection(_conConnection);

                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(dstTemp);
                            _conConnection.Close();
                            return dstTemp;
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                _conConnection.Close();
                _conConnection.Dispose();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Same procedure and parameter mapping as the six-argument overload, except that
        /// SHOW_IN_MENU is sent unchanged, so -1 reaches the procedure as -1. Under C#'s tie-break
        /// rule a call with six arguments binds to the overload that needs no default value, so
        /// this one is chosen only when a seventh argument is supplied. The value of that argument
        /// is not used in building the call.
        /// </summary>
        public DataTable Load_Authorized_Menu(int? intParentMenuID, int? intParentApplicationID, string strUserName, int Lang_Id, int CompanyID, int SHOW_IN_MENU,int x=0)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using(_dataAdapter)
                        {
                            DataTable dstTemp = new DataTable();
                            _dataAdapter = new MySqlDataAdapter();
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;

                            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_DBP_LOAD_AUTHORIZED_MENU";

                            _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                            _CAM_SMU_ID.Direction = ParameterDirection.Input;
                            _CAM_SMU_ID.Value = (intParentMenuID.HasValue && intParentMenuID.Value > 0) ? (object)intParentMenuID.Value : DBNull.Value;

                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            _CAM_APP_ID.Value = intParentApplicationID.HasValue ? (object)intParentApplicationID.Value : DBNull.Value;

                            _USERNAME = _cmdCommand.Parameters.Add("P_USERSNAME", MySqlDbType.VarChar);
                            _USERNAME.Direction = ParameterDirection.Input;
                            _USERNAME.Value = strUserName;

                            _Lang_ID = _cmdCommand.Parameters.Add("P_LANG_ID", MySqlDbType.Int32);
                            _Lang_ID.Direction = ParameterDirection.Input;
                            _Lang_ID.Value = Lang_Id;


                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CompanyID;

                            _SHOW_IN_MENU = _cmdCommand.Parameters.Add("P_SHOW_IN_MENU", MySqlDbType.Int32);
                            _SHOW_IN_MENU.Direction = ParameterDirection.Input;
                            // No -1 mapping here: whatever the caller passes becomes
                            // P_SHOW_IN_MENU.
                            _SHOW_IN_MENU.Value = SHOW_IN_MENU;

                            // process the connection according the the web.config
                            UtilitiesDAL.ProcessConnection(_conConnection);

                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(dstTemp);
                            _conConnection.Close();
                            return dstTemp;
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                _conConnection.Close();
                _conConnection.Dispose();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        #endregion

        #region "CRUD METHODS"
        /// <summary>
        /// Starts the load-all procedure and hands back the open data reader, optionally limited to
        /// a company. There are no using blocks, because the reader must outlive this method. The
        /// caller owns the reader and must close it, and with CommandBehavior.CloseConnection that
        /// also closes the connection. A later call on the same instance replaces the reader field,
        /// but not the caller's reference.
        /// </summary>
        public MySqlDataReader LoadAll(int? COM_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                // This adapter is created and stored in the field, but the method returns a reader
                // and never uses it.
                _dataAdapter = new MySqlDataAdapter();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;

                _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_SYSTEMS_MENUS_Load_All";


                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = (COM_ID.HasValue) ? (object)COM_ID : DBNull.Value;

                // process the connection according the the web.config
                UtilitiesDAL.ProcessConnection(_conConnection);

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Cleanup on failure runs only when the connection is still open. The rethrow does
                // not go through LogLibrary.WriteErrorLog and keeps only the message and inner
                // exception.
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
                //                  // throw the exception
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
        /// <summary>
        /// Inserts one menu record and returns the new id that the procedure writes to P_ID. NAME
        /// and URL are sent as given, while null text fields, a missing parent, a missing control
        /// id and a missing company id become DBNull. The ID argument is assigned to P_ID, but the
        /// parameter is declared Output and the returned value is read back from it.
        /// </summary>
        public int Insert(int ID, string NAME, string NAME2, int MENU_ORDER, int MENU_TYPE, string URL, int? CAM_SMU_ID, int CAM_APP_ID, string CAM_SYS_CODE, string CAM_MOD_CODE, string CAM_FRM_CODE, int? CAM_FRM_CL_ID, string HELP_PAGE_URL, int? CRG_COM_ID, string CREATED_BY)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            string ErrorMsg = null;
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_SYSTEMS_MENUS_INSERT";


                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        // P_ID is an output, so after ExecuteNonQuery its Value holds what the
                        // procedure wrote, which becomes the return value.
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = (NAME2 == null) ? DBNull.Value : (object)NAME2;

                        _MENU_ORDER = _cmdCommand.Parameters.Add("P_MENU_ORDER", MySqlDbType.Int32);
                        _MENU_ORDER.Direction = ParameterDirection.Input;
                        _MENU_ORDER.Value = MENU_ORDER;

                        _MENU_TYPE = _cmdCommand.Parameters.Add("P_MENU_TYPE", MySqlDbType.Int32);
                        _MENU_TYPE.Direction = ParameterDirection.Input;
                        _MENU_TYPE.Value = MENU_TYPE;

                        _URL = _cmdCommand.Parameters.Add("P_URL", MySqlDbType.VarChar);
                        _URL.Direction = ParameterDirection.Input;
                        _URL.Value = URL;

                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = (CAM_SMU_ID.HasValue) ? (object)CAM_SMU_ID.Value : DBNull.Value;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        _CAM_SYS_CODE.Value = (CAM_SYS_CODE == null) ? DBNull.Value : (object)CAM_SYS_CODE;

                        _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", MySqlDbType.VarChar);
                        _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                        _CAM_MOD_CODE.Value = (CAM_MOD_CODE == null) ? DBNull.Value : (object)CAM_MOD_CODE;

                        _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", MySqlDbType.VarChar);
                        _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                        _CAM_FRM_CODE.Value = (CAM_FRM_CODE == null) ? DBNull.Value : (object)CAM_FRM_CODE;

                        _CAM_FRM_CL_ID = _cmdCommand.Parameters.Add("P_CAM_FRM_CL_ID", MySqlDbType.Int32);
                        _CAM_FRM_CL_ID.Direction = ParameterDirection.Input;
                        _CAM_FRM_CL_ID.Value = CAM_FRM_CL_ID.HasValue ? (object)CAM_FRM_CL_ID.Value : DBNull.Value;

                        _HELP_PAGE_URL = _cmdCommand.Parameters.Add("P_HELP_PAGE_URL", MySqlDbType.VarChar);
                        _HELP_PAGE_URL.Direction = ParameterDirection.Input;
                        _HELP_PAGE_URL.Value = (HELP_PAGE_URL == null) ? DBNull.Value : (object)HELP_PAGE_URL;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = (CRG_COM_ID.HasValue) ? (object)CRG_COM_ID : DBNull.Value;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarChar);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = (CREATED_BY == null) ? DBNull.Value : (object)CREATED_BY;


                        // process the connection according the the web.config
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();
                        // The id is converted before P_ERROR_MSG is examined. If the procedure
                        // leaves P_ID NULL, Convert.ToInt32("") throws FormatException first, and
                        // the procedure's own error text is not the message that gets logged.
                        int lastIndex = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        // The procedure reports failures through P_ERROR_MSG rather than by
                        // raising a MySQL error. This method treats only a null or empty value or
                        // the literal text "null" as success.
                        ErrorMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (ErrorMsg != null && ErrorMsg != "null" && ErrorMsg != "")
                        {
                            // The connection is closed before the throw. The catch block then
                            // closes it again, logs the failure and throws the new Exception.
                            _conConnection.Close();
                            throw new Exception(ErrorMsg.ToString());
                        }
                        // close the db connection
                        _conConnection.Close();
                        return lastIndex;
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
        /// Reads one menu record, selected by ID and CAM_APP_ID, into the ref arguments. Only those
        /// two values are sent. SHOW_IN_MENU is never assigned. CRG_COM_ID is filled from the row
        /// but not sent. With no rows, every ref argument keeps its input value. There is no try,
        /// catch or using, so any failure reaches the caller unlogged and unwrapped, and the
        /// closing steps at the end do not run.
        /// </summary>
        public void Load(ref int ID, ref string NAME, ref string NAME2, ref int MENU_ORDER, ref int MENU_TYPE, ref string URL, ref int? CAM_SMU_ID, ref int CAM_APP_ID, ref string CAM_SYS_CODE, ref string CAM_MOD_CODE, ref string CAM_FRM_CODE, ref int? CAM_FRM_CL_ID, ref string HELP_PAGE_URL, ref int? CRG_COM_ID, ref bool SHOW_IN_MENU)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_SYSTEMS_MENUS_Load_OVER";

            _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            // process the connection according the the web.config
            UtilitiesDAL.ProcessConnection(_conConnection);

            // This reader is opened without CommandBehavior.CloseConnection, so the explicit Close
            // calls at the end are what release the connection.
            _dtrDataReader = _cmdCommand.ExecuteReader();
            if (_dtrDataReader.HasRows)
            {
                _dtrDataReader.Read();
                // Same conversion rules as Load_APP_MENU: Convert.ToInt32 throws on a NULL ID,
                // MENU_ORDER, MENU_TYPE or CAM_APP_ID, and Convert.ToString turns NULL into "".
                ID = Convert.ToInt32(_dtrDataReader["ID"]);
                NAME = Convert.ToString(_dtrDataReader["NAME"]);
                NAME2 = (_dtrDataReader["NAME2"] != DBNull.Value) ? (string)_dtrDataReader["NAME2"] : "";
                MENU_ORDER = Convert.ToInt32(_dtrDataReader["MENU_ORDER"]);
                MENU_TYPE = Convert.ToInt32(_dtrDataReader["MENU_TYPE"]);
                URL = Convert.ToString(_dtrDataReader["URL"]);
                if (_dtrDataReader["CAM_SMU_ID"] != DBNull.Value)
                {
                    CAM_SMU_ID = Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]);
                }
                else
                {
                    CAM_SMU_ID = null;
                }

                CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                CAM_SYS_CODE = Convert.ToString(_dtrDataReader["CAM_SYS_CODE"]);
                CAM_MOD_CODE = (_dtrDataReader["CAM_MOD_CODE"] != DBNull.Value) ? (string)_dtrDataReader["CAM_MOD_CODE"] : "";
                CAM_FRM_CODE = (_dtrDataReader["CAM_FRM_CODE"] != DBNull.Value) ? (string)_dtrDataReader["CAM_FRM_CODE"] : "";
                // Nullable ids stay null when the column is NULL. Example: CAM_FRM_CL_ID NULL
                // gives null, and 15 gives 15.
                if (_dtrDataReader["CAM_FRM_CL_ID"] != DBNull.Value)
                {
                    CAM_FRM_CL_ID = Convert.ToInt32(_dtrDataReader["CAM_FRM_CL_ID"]);
                }
                else
                {
                    CAM_FRM_CL_ID = null;
                }

                // Unlike Load_APP_MENU, HELP_PAGE_URL goes through a guarded (string) cast, so a
                // NULL value gives "" and a non-text column would throw InvalidCastException.
                HELP_PAGE_URL = (_dtrDataReader["HELP_PAGE_URL"] != DBNull.Value) ? (string)_dtrDataReader["HELP_PAGE_URL"] : "";
                if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
                {
                    CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                }
                else
                {
                    CRG_COM_ID = null;
                }

            }
            // close the datareader
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
            _conConnection.Close();
            _conConnection.Dispose();
        }
        /// <summary>
        /// Updates one menu record, with the same parameter mapping as Insert. P_ID is an input
        /// here, and OLD_APP_ID is sent as P_OLD_APP_ID, or DBNull when it is null. Nothing is
        /// returned, and a failure reported by the procedure surfaces as an exception.
        /// </summary>
        public void Update(int ID, string NAME, string NAME2, int MENU_ORDER, int MENU_TYPE, string URL, int? CAM_SMU_ID, int CAM_APP_ID, string CAM_SYS_CODE, string CAM_MOD_CODE, string CAM_FRM_CODE, int? CAM_FRM_CL_ID, string HELP_PAGE_URL, int? CRG_COM_ID, int? OLD_APP_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            string ErrorMsg = null;
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_SYSTEMS_MENUS_Update";


                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = (NAME2 == null) ? DBNull.Value : (object)NAME2;

                        _MENU_ORDER = _cmdCommand.Parameters.Add("P_MENU_ORDER", MySqlDbType.Int32);
                        _MENU_ORDER.Direction = ParameterDirection.Input;
                        _MENU_ORDER.Value = MENU_ORDER;

                        _MENU_TYPE = _cmdCommand.Parameters.Add("P_MENU_TYPE", MySqlDbType.Int32);
                        _MENU_TYPE.Direction = ParameterDirection.Input;
                        _MENU_TYPE.Value = MENU_TYPE;

                        _URL = _cmdCommand.Parameters.Add("P_URL", MySqlDbType.VarChar);
                        _URL.Direction = ParameterDirection.Input;
                        _URL.Value = URL;

                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = (CAM_SMU_ID.HasValue) ? (object)CAM_SMU_ID.Value : DBNull.Value;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        _CAM_SYS_CODE.Value = (CAM_SYS_CODE == null) ? DBNull.Value : (object)CAM_SYS_CODE;

                        _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", MySqlDbType.VarChar);
                        _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                        _CAM_MOD_CODE.Value = (CAM_MOD_CODE == null) ? DBNull.Value : (object)CAM_MOD_CODE;

                        _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", MySqlDbType.VarChar);
                        _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                        _CAM_FRM_CODE.Value = (CAM_FRM_CODE == null) ? DBNull.Value : (object)CAM_FRM_CODE;

                        _CAM_FRM_CL_ID = _cmdCommand.Parameters.Add("P_CAM_FRM_CL_ID", MySqlDbType.Int32);
                        _CAM_FRM_CL_ID.Direction = ParameterDirection.Input;
                        _CAM_FRM_CL_ID.Value = CAM_FRM_CL_ID.HasValue ? (object)CAM_FRM_CL_ID.Value : DBNull.Value;

                        _HELP_PAGE_URL = _cmdCommand.Parameters.Add("P_HELP_PAGE_URL", MySqlDbType.VarChar);
                        _HELP_PAGE_URL.Direction = ParameterDirection.Input;
                        _HELP_PAGE_URL.Value = (HELP_PAGE_URL == null) ? DBNull.Value : (object)HELP_PAGE_URL;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = (CRG_COM_ID.HasValue) ? (object)CRG_COM_ID : DBNull.Value;

                        // The application id the record had before the update. It is passed in
                        // alongside the new P_CAM_APP_ID.
                        _OLD_CAM_APP_ID = _cmdCommand.Parameters.Add("P_OLD_APP_ID", MySqlDbType.Int32);
                        _OLD_CAM_APP_ID.Direction = ParameterDirection.Input;
                        _OLD_CAM_APP_ID.Value = (OLD_APP_ID.HasValue) ? (object)OLD_APP_ID.Value : DBNull.Value;


                        // process the connection according the the web.config
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();
                        // Same rule as Insert: only a null or empty value or the literal text
                        // "null" in P_ERROR_MSG counts as success.
                        ErrorMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (ErrorMsg != null && ErrorMsg != "null" && ErrorMsg != "")
                        {
                            // As in Insert, the connection is closed before the throw, and the
                            // catch block closes it again and logs the failure.
                            _conConnection.Close();
                            throw new Exception(ErrorMsg.ToString());
                        }
                        // close the db connection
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
        /// Starts the procedure that returns the authorized modules and forms for a user, a
        /// company, a system id and an application, and hands back the open reader. The caller must
        /// close the reader, and CommandBehavior.CloseConnection then closes the connection. The
        /// systemId argument is sent as P_ID.
        /// </summary>
        public MySqlDataReader LoadAuthModulesAndForms(string userName, int companyId, int systemId, int CAM_APP_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;

                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_GET_AUTHORI_MODULES_AND_FORMS";


                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = userName;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = companyId;

                _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = systemId;

                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = CAM_APP_ID;

                // These error outputs have no Size set, unlike the ones in the other methods, and
                // this method does not read them back.
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;

                // process the connection according the the web.config
                UtilitiesDAL.ProcessConnection(_conConnection);

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Failure cleanup matches LoadAll: close and dispose only when the connection is
                // open, close the reader if the field holds one, and rethrow without logging.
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
                //                  // throw the exception
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
        #endregion CRUD METHODS
    }
}
