/*
 * Wraps Oracle stored procedures that read, check, insert, update and delete system menu rows and
 * their authorization views, with one procedure call per public method. Each method puts a new
 * OracleConnection and OracleCommand into instance fields, adds parameters that are bound by name,
 * usually turns empty nullable inputs into DBNull, and runs the procedure. It returns a filled
 * DataSet or DataTable, a number read from an output parameter, a list of SYSTEMS_MENUS, or values
 * written back through ref or out arguments. The connection, command, adapter, reader and
 * parameter objects all live in fields that every call overwrites, so an instance should carry out
 * one call at a time. Most failures are closed down in a catch block and rethrown as a plain
 * Exception; LoadAll and LoadAuthModulesAndForms instead return an open OracleDataReader that the
 * caller must close.
 */
#region Using Directives

using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;

using Oracle.DataAccess.Client;

using JalvoTro.DAL;
using OBRITIX.Framework.Common;
using Modules.BLL;

#endregion

namespace Modules.DAL.DataBase
{
    #region SYSTEMS_MENUS
    /// <summary>
    /// SYSTEMS_MENUS
    /// </summary>
    internal class SYSTEMS_MENUS_DAL
    {
        #region CAM_SYSTEMS_MENUS_BY_Seacrh

        /// <summary>
        /// CAM_SYSTEMS_MENUS_BY_Seacrh
        /// </summary>
        public DataSet GetMenus(int iMenuType,
    Nullable<int> iAppID,
    string strSystemCode,
    string ModuleCode,
    string strFromCode,
    Nullable<int> ParentID,
    Nullable<int> CRG_COM_ID,
    string userName
    )
        {
            // The connection and command go into the shared instance fields, not locals, so the
            // catch block below can still reach them. Each call replaces whatever the previous
            // call left in these fields, so two overlapping calls on one instance would work on
            // each other's objects.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                // The using blocks take the objects already stored in the fields. They are
                // disposed on every exit from the block, the return below included, so the
                // explicit Close before returning and the disposal act on the same connection.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // A new DataSet is created for each call and handed to the caller, so
                        // results from earlier calls are never mixed into it.
                        DataSet _dstDataSet = new DataSet();
                        _dataAdapter = new OracleDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        // The command text names a package member in the database. Because
                        // CommandType is StoredProcedure, only the name is sent here, and any
                        // change to it must match the procedure as it exists in the package.
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_SYSTEMS_MENUS_BY_Seacrh";
                        // Menu type is a required int and is always sent as given. The filters
                        // below are optional and collapse to SQL NULL when absent.
                        _MENU_TYPE = _cmdCommand.Parameters.Add("P_MENU_TYPE", OracleDbType.Int32);
                        _MENU_TYPE.Direction = ParameterDirection.Input;
                        _MENU_TYPE.Value = iMenuType;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        // An empty nullable becomes DBNull so the procedure receives NULL. For
                        // example, iAppID = null sends NULL and iAppID = 7 sends 7, because boxing
                        // a Nullable<int> that has a value boxes its inner int.
                        _CAM_APP_ID.Value = iAppID.HasValue ? iAppID : (object)System.DBNull.Value;
                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        // IsNullOrEmpty folds both null and "" into NULL, so an empty system code
                        // reaches the procedure exactly like a missing one. Any other text is
                        // passed through unchanged. The module and form codes below follow the
                        // same rule.
                        _CAM_SYS_CODE.Value = String.IsNullOrEmpty(strSystemCode) ? DBNull.Value : (object)strSystemCode;
                        _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", OracleDbType.Varchar2);
                        _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                        _CAM_MOD_CODE.Value = String.IsNullOrEmpty(ModuleCode) ? DBNull.Value : (object)ModuleCode;
                        _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", OracleDbType.Varchar2);
                        _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                        _CAM_FRM_CODE.Value = String.IsNullOrEmpty(strFromCode) ? DBNull.Value : (object)strFromCode;
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        // ParentID selects the parent menu row through P_CAM_SMU_ID. Leaving it
                        // null sends NULL rather than 0, so the procedure can tell "no parent
                        // given" apart from a parent id of 0.
                        _CAM_SMU_ID.Value = ParentID.HasValue ? (object)ParentID : System.DBNull.Value;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? (object)CRG_COM_ID : System.DBNull.Value;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        // userName is assigned as given, with none of the empty-string folding
                        // used for the code filters above.
                        _USERNAME.Value = userName;



                        // The output REF CURSOR carries the result rows. The adapter's Fill reads
                        // them from this parameter, so it must be declared with Output direction;
                        // its starting value is irrelevant.
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // BindByName makes ODP.NET match each parameter to the procedure's formal
                        // parameter by name instead of by position. This is why the order of Add
                        // calls does not have to follow the procedure's signature, and why every
                        // name here must match it exactly.
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Rows are loaded into a table named CAM_SYSTEMS_MENUS inside the returned
                        // DataSet, so callers can look the table up by that name. Methods here
                        // that call Fill without a name get the adapter's default table name
                        // "Table" instead.
                        _dataAdapter.Fill(_dstDataSet, "CAM_SYSTEMS_MENUS");

                        _conConnection.Close();

                        return _dstDataSet;
                    }
                }
            }
            catch (Exception e)
            {
                // On failure the connection is closed and the command disposed before rethrowing.
                // The new exception takes its message from LogLibrary.WriteErrorLog(e) and uses
                // e.InnerException as its inner exception, so the original exception object
                // itself, with its type, is not attached; callers can only catch System.Exception.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// LoadUnauthorizedMenus
        /// </summary>
        public DataSet LoadUnauthorizedMenus(int GroupID, Nullable<int> CRG_COM_ID, Nullable<int> CAM_APP_ID)
        {
            // Lists menus for a security group that lie outside what that group is authorized for.
            // It follows the same connection, parameter and fill pattern as GetMenus, against a
            // procedure in a different package.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet _dstDataSet = new DataSet();
                        _dataAdapter = new OracleDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.GET_UNAUTHORIZED_MENUS";
                        // Varchar2 output parameters need a Size so the provider can reserve a
                        // buffer for the returned text. 4000 matches the largest VARCHAR2 length
                        // in Oracle SQL. The same two error outputs recur in several methods below
                        // with the same sizes.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;
                        // The group id is required and is always sent, even when it is 0. The
                        // company and application ids below are optional and become NULL when
                        // absent.
                        _GroupID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        _GroupID.Direction = ParameterDirection.Input;
                        _GroupID.Value = GroupID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? (object)CRG_COM_ID : System.DBNull.Value;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID.HasValue ? (object)CAM_APP_ID : System.DBNull.Value;



                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // The table name is the same one GetMenus uses, so code that reads either
                        // result can look it up under one name.
                        _dataAdapter.Fill(_dstDataSet, "CAM_SYSTEMS_MENUS");

                        _conConnection.Close();

                        return _dstDataSet;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }
        /// <summary>
        /// GetMenusforTemplates
        /// </summary>
        public DataSet GetMenusforTemplates(int iMenuType,
   Nullable<int> iAppID,
   string strSystemCode,
   string ModuleCode,
   string strFromCode,
   Nullable<int> ParentID,
    int COM_ID
   )
        {
            // Same filters as GetMenus, but it calls the template procedure, sends no user name,
            // and requires a company id.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet _dstDataSet = new DataSet();
                        _dataAdapter = new OracleDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_SYSTEMS_MENUS_FOR_TEMP";
                        _MENU_TYPE = _cmdCommand.Parameters.Add("P_MENU_TYPE", OracleDbType.Int32);
                        _MENU_TYPE.Direction = ParameterDirection.Input;
                        _MENU_TYPE.Value = iMenuType;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = iAppID.HasValue ? iAppID : (object)System.DBNull.Value;
                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        _CAM_SYS_CODE.Value = String.IsNullOrEmpty(strSystemCode) ? DBNull.Value : (object)strSystemCode;
                        _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", OracleDbType.Varchar2);
                        _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                        _CAM_MOD_CODE.Value = String.IsNullOrEmpty(ModuleCode) ? DBNull.Value : (object)ModuleCode;
                        _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", OracleDbType.Varchar2);
                        _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                        _CAM_FRM_CODE.Value = String.IsNullOrEmpty(strFromCode) ? DBNull.Value : (object)strFromCode;
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = ParentID.HasValue ? (object)ParentID : System.DBNull.Value;


                        // The cursor is declared before P_CRG_COM_ID here, unlike most other
                        // methods. Name binding, set below, keeps the order of Add calls from
                        // mattering.
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;

                        // COM_ID is a plain int, so a company is always sent; a value of 0 is
                        // passed as 0, not as NULL.
                        _CRG_COM_ID.Value = COM_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(_dstDataSet, "CAM_SYSTEMS_MENUS");

                        _conConnection.Close();

                        return _dstDataSet;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }


        #endregion

        /// <summary>
        /// CAM_SYSTEMS_MENUS_DELSUBLEVEL
        /// </summary>
        public String Delete(
        int ID,
        int CAM_APP_ID,
        Nullable<int> COM_ID
        )
        {
            // Removes a menu row through the procedure named below. Success or failure is judged
            // from the error message output, not from a row count.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_SYSTEMS_MENUS_DELSUBLEVEL";
                        // Only P_ERROR_MSG is read back after execution. P_ERROR_CODE is declared
                        // because it is a parameter of the procedure.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // COM_ID.Value unwraps the nullable before boxing, so an int is bound. A
                        // missing company id is sent as NULL.
                        _CRG_COM_ID.Value = COM_ID.HasValue ? (object)COM_ID.Value : System.DBNull.Value;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // ExecuteNonQuery is used because this procedure returns no cursor; its
                        // outcome comes back only through the output parameters.
                        _cmdCommand.ExecuteNonQuery();
                        String strModelMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        // The message text decides the outcome. If the text is "null" the call
                        // counts as successful and the method carries on. Any other text, even an
                        // empty string, is thrown as an Exception. The catch below then rewraps it
                        // with the text from LogLibrary.WriteErrorLog, so the procedure's message
                        // reaches the caller only through that logging call.
                        if (strModelMessage != null && strModelMessage != "null")
                            throw new Exception(strModelMessage.ToString());
                        _conConnection.Close();
                        // When this line is reached, the returned string is the same text that
                        // passed the check above.
                        return strModelMessage;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// LoadMainMenu
        /// </summary>
        public DataSet LoadMainMenu(
int iMenuType,
         int iCAM_APP_ID,
         string sCAM_SYS_CODE,
         string sCAM_MOD_CODE,
         Nullable<int> ParentID,
         string sUserName, int COM_ID)
        {
            // Loads the menu rows for one application and system, optionally under a parent menu,
            // for a named user and company.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet _dstDataSet = new DataSet();
                        _dataAdapter = new OracleDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.DBP_LOAD_MENU";
                        _MENU_TYPE = _cmdCommand.Parameters.Add("P_MENU_TYPE", OracleDbType.Int32);
                        _MENU_TYPE.Direction = ParameterDirection.Input;
                        _MENU_TYPE.Value = iMenuType;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        // Application id is a plain int here, so it is always sent; GetMenus
                        // allows it to be absent.
                        _CAM_APP_ID.Value = iCAM_APP_ID;
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = ParentID.HasValue ? (object)ParentID : System.DBNull.Value;
                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        // The system code is passed as given, without the IsNullOrEmpty folding
                        // applied to the module code just below. An empty string is sent as an
                        // empty string, not as DBNull.
                        _CAM_SYS_CODE.Value = sCAM_SYS_CODE;
                        _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", OracleDbType.Varchar2);
                        _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                        _CAM_MOD_CODE.Value = String.IsNullOrEmpty(sCAM_MOD_CODE) ? DBNull.Value : (object)sCAM_MOD_CODE;
                        // The parameter is named P_USERSNAME, not P_USERNAME. Because binding is
                        // by name, it must stay exactly as the procedure declares it.
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERSNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = sUserName;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;

                        _CRG_COM_ID.Value = COM_ID;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Fill is called without a table name, so the rows land in the DataSet's
                        // default table named "Table".
                        _dataAdapter.Fill(_dstDataSet);

                        _conConnection.Close();

                        return _dstDataSet;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// LoadApplicationMenu
        /// </summary>
        public DataSet LoadApplicationMenu(int COM_ID, string MenuName, string UserName)
        {
            // There are two overloads of LoadApplicationMenu with the same procedure. A call with
            // an int literal or int variable such as LoadApplicationMenu(5, name, user) binds to
            // this overload, because an exact int match beats the conversion to Nullable<int>.
            // Passing a Nullable<int> variable picks the overload below.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet _dstDataSet = new DataSet();
                        _dataAdapter = new OracleDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.DBP_LOAD_APPLICATION_MENU";
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;
                        // This overload binds menu name and user name as NVarchar2 and passes the
                        // name as given, so a null name is not turned into DBNull here.
                        _MenuName = _cmdCommand.Parameters.Add("P_MNU_NAME", OracleDbType.NVarchar2);
                        _MenuName.Direction = ParameterDirection.Input;
                        _MenuName.Value = MenuName;
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = UserName;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(_dstDataSet);

                        _conConnection.Close();

                        return _dstDataSet;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// LoadApplicationMenu
        /// </summary>
        public DataSet LoadApplicationMenu(Nullable<int> CRG_COM_ID, string NAME, string strUserName)
        {
            // Nullable overload of the application menu load. An absent company id becomes NULL,
            // and a null menu name is sent as DBNull rather than as an unset value.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet _dstDataSet = new DataSet();
                        _dataAdapter = new OracleDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.DBP_LOAD_APPLICATION_MENU";
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? (object)CRG_COM_ID : System.DBNull.Value;
                        // Unlike the int overload, name and user are bound as Varchar2, not
                        // NVarchar2.
                        _NAME = _cmdCommand.Parameters.Add("P_MNU_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        // Only null is folded to DBNull here; an empty string is passed on as an
                        // empty string.
                        _NAME.Value = NAME == null ? DBNull.Value : (object)NAME;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = strUserName;


                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(_dstDataSet);

                        _conConnection.Close();

                        return _dstDataSet;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }


        /// <summary>
        /// CAM_APPLICATION_MENU_BY_APP_ID
        /// </summary>
        public DataSet LoadApplicationMenuByID(Nullable<int> CRG_COM_ID, Nullable<int> CAM_APP_ID)
        {
            // Loads the application menu for an optional company and application through the
            // procedure named below, filling the default "Table" of a new DataSet.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet _dstDataSet = new DataSet();
                        _dataAdapter = new OracleDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_APPLICATION_MENU_BY_APP_ID";
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // .Value is unboxed before assignment, so an int is bound. Absent company
                        // or application ids become NULL.
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? (object)CRG_COM_ID.Value : System.DBNull.Value;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID.HasValue ? (object)CAM_APP_ID.Value : System.DBNull.Value;


                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(_dstDataSet);
                        _conConnection.Close();

                        return _dstDataSet;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// LoadMenuByParent
        /// </summary>
        public DataSet LoadMenuByParent(
            long CAM_SMU_ID,
            int CAM_APP_ID,
            Nullable<int> COM_ID)
        {
            // Loads the child menus of one parent menu within an application, optionally scoped to
            // a company.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet _dstDataSet = new DataSet();
                        _dataAdapter = new OracleDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.DBP_LOAD_MENU_BY_PARENT";
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        // CAM_SMU_ID comes in as a long but is bound as Int32, so callers must
                        // pass a value inside the Int32 range.
                        _CAM_SMU_ID.Value = CAM_SMU_ID;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID.HasValue ? (object)COM_ID.Value : System.DBNull.Value;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(_dstDataSet);

                        _conConnection.Close();

                        return _dstDataSet;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// MenuModuleExists
        /// </summary>
        public int MenuModuleExists(
            int iParentID,
            int ApplicationID,
            string moduleCode,
        int COM_ID

            )
        {
            // Asks the database how many menu rows use a given module code under a parent within
            // an application and company, and returns that count.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.MENU_MODULE_EXISTS";

                        // One DbParameter variable is reused for several parameters. After its
                        // last reassignment it refers to P_COUNT, which is the one the return
                        // statement reads.
                        DbParameter nextPrameter =
_cmdCommand.Parameters.Add("P_CAM_MOD_CODE", OracleDbType.Varchar2);
                        nextPrameter.Direction = ParameterDirection.Input;
                        // An empty or null module code becomes NULL, so the procedure receives no
                        // code rather than an empty string.
                        nextPrameter.Value = String.IsNullOrEmpty(moduleCode) ? DBNull.Value : (object)moduleCode;

                        nextPrameter = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        nextPrameter.Direction = ParameterDirection.Input;
                        nextPrameter.Value = iParentID;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = ApplicationID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        nextPrameter = _cmdCommand.Parameters.Add("P_COUNT", OracleDbType.Int32);
                        nextPrameter.Direction = ParameterDirection.Output;
                        nextPrameter.Value = null;
                        // The Size of 4000 on this Int32 output is carried over from the text
                        // parameters. The number itself is read back through Value.
                        nextPrameter.Size = 4000;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The count is read as text and parsed. For example, an output of 2
                        // becomes the text "2" and then the int 2. If the text is not a whole
                        // number, int.Parse throws, and the catch block wraps that exception. The
                        // connection is not closed explicitly on this path; leaving the using
                        // block disposes it.
                        return int.Parse(nextPrameter.Value.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// MenuFromExists
        /// </summary>
        public int MenuFromExists(
            int iParentID,
            int ApplicationID,
            string formCode,
        int COM_ID

            )
        {
            // Counts menu rows that use a given form code under a parent within an application and
            // company. It has the same shape as MenuModuleExists but calls the form procedure.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.MENU_FORM_EXISTS";

                        DbParameter nextPrameter =
                            _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", OracleDbType.Varchar2);
                        nextPrameter.Direction = ParameterDirection.Input;
                        // Null or empty form codes become NULL before binding.
                        nextPrameter.Value = String.IsNullOrEmpty(formCode) ? DBNull.Value : (object)formCode;

                        nextPrameter = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        nextPrameter.Direction = ParameterDirection.Input;
                        nextPrameter.Value = iParentID;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = ApplicationID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                     
                        _CRG_COM_ID.Value = COM_ID;

                        // The count output is declared with no Size and no starting value; only
                        // its direction matters for an Int32 result.
                        nextPrameter = _cmdCommand.Parameters.Add("P_COUNT", OracleDbType.Int32);
                        nextPrameter.Direction = ParameterDirection.Output;


                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The count is parsed from the output's text before the connection is
                        // closed, so the value is captured while the command's parameters are
                        // still filled.
                        int ret = int.Parse(nextPrameter.Value.ToString());

                        _conConnection.Close();

                        return ret;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// Load_Authorized_Menu
        /// </summary>
        public DataTable Load_Authorized_Menu(Nullable<int> intParentMenuID,
            Nullable<int> intParentApplicationID, string strUserName,
            int Lang_Id, int CompanyID, int SHOW_IN_MENU)
        {
            // Returns the menu rows a user may see under an optional parent menu and application,
            // in a given language and company, as a single DataTable.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // This using takes the value _dataAdapter holds on entry, which is the
                        // adapter left by an earlier call or null. The adapter assigned on the
                        // next line is a different object.
                        using (_dataAdapter)
                        {
                            DataTable _MenuTable = new DataTable();
                            _dataAdapter = new OracleDataAdapter();

                            _conConnection.ConnectionString = _ConnectionString;

                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            // The procedure lives in the security package, not in the modules
                            // business package that most methods here call.
                            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.DBP_LOAD_AUTHORIZED_MENU";

                            _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                            _CAM_SMU_ID.Direction = ParameterDirection.Input;
                            // A parent menu id counts only when it is positive. For example, null,
                            // 0 or -3 all send NULL, while 12 sends 12. Load_ALL_Authorized_Menu
                            // below sends any present value, 0 included.
                            _CAM_SMU_ID.Value = intParentMenuID.HasValue && intParentMenuID.Value > 0 ? (object)intParentMenuID.Value : System.DBNull.Value;
                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            _CAM_APP_ID.Value = intParentApplicationID.HasValue ? (object)intParentApplicationID.Value : System.DBNull.Value;
                            // The user parameter is named P_USERSNAME, as in LoadMainMenu, and
                            // must keep that spelling for name binding to find it.
                            _USERNAME = _cmdCommand.Parameters.Add("P_USERSNAME", OracleDbType.Varchar2);
                            _USERNAME.Direction = ParameterDirection.Input;
                            _USERNAME.Value = strUserName;
                            _Lang_ID = _cmdCommand.Parameters.Add("P_LANG_ID", OracleDbType.Int32);
                            _Lang_ID.Direction = ParameterDirection.Input;
                            _Lang_ID.Value = Lang_Id;
                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CompanyID;
                            _SHOW_IN_MENU = _cmdCommand.Parameters.Add("P_SHOW_IN_MENU", OracleDbType.Int32);
                            _SHOW_IN_MENU.Direction = ParameterDirection.Input;
                            // -1 is treated as a request for the default, and the default sent is
                            // 1. For example, SHOW_IN_MENU = -1 sends 1, 0 sends 0 and 1 sends 1.
                            // Load_ALL_Authorized_Menu maps -1 to NULL instead.
                            _SHOW_IN_MENU.Value = SHOW_IN_MENU != -1 ? SHOW_IN_MENU : 1;

                            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                            _RefCursor.Direction = ParameterDirection.Output;
                            _RefCursor.Value = null;
                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // Filling a bare DataTable gives the caller the rows directly, with no
                            // DataSet wrapper.
                            _dataAdapter.Fill(_MenuTable);
                            _conConnection.Close();

                            return _MenuTable;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                // This catch also disposes the connection, in addition to closing it, before
                // wrapping the exception in the usual way.
                _conConnection.Dispose();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// Load_Authorized_Menu
        /// </summary>
        public DataTable Load_Authorized_Menu(string strUserName,int CompanyID)
        {
            // Second overload: it takes only a user name and company and loads the global landing
            // menu instead of a parent-scoped menu.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using (_dataAdapter)
                        {
                            DataTable _MenuTable = new DataTable();
                            _dataAdapter = new OracleDataAdapter();

                            _conConnection.ConnectionString = _ConnectionString;

                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.LOAD_GLOBAL_LANDING_MENU";

                            // This procedure names its error outputs P_ERR_CODE and P_ERR_MSG, not
                            // the P_ERROR_CODE and P_ERROR_MSG used by the modules package. Name
                            // binding needs these exact spellings.
                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERR_CODE", OracleDbType.Varchar2);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 4000;
                            _ERR_CODE.Value = null;
                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Varchar2);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 4000;
                            _ERR_MSG.Value = null;
                            // The cursor is declared among the first parameters here. Order is
                            // irrelevant because binding is by name.
                            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                            _RefCursor.Direction = ParameterDirection.Output;
                            _RefCursor.Value = null;
                            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                            _USERNAME.Direction = ParameterDirection.Input;
                            _USERNAME.Value = strUserName;
                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CompanyID;

                           


                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(_MenuTable);
                            _conConnection.Close();

                            return _MenuTable;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _conConnection.Dispose();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// Load_ALL_Authorized_Menu
        /// </summary>
        public DataTable Load_ALL_Authorized_Menu(Nullable<int> intParentMenuID,
            Nullable<int> intParentApplicationID, string strUserName,
            int Lang_Id, int CompanyID, int SHOW_IN_MENU)
        {
            // Same inputs as Load_Authorized_Menu, but it calls the procedure that loads every
            // authorized menu and treats the parent id and the show-in-menu flag differently.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        {
                            DataTable _MenuTable = new DataTable();
                            _dataAdapter = new OracleDataAdapter();

                            _conConnection.ConnectionString = _ConnectionString;

                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.DBP_LOAD_ALL_AUTHORIZED_MENU";

                            _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                            _CAM_SMU_ID.Direction = ParameterDirection.Input;
                            // Any present parent id is sent, including 0 and negative values; only
                            // an absent id becomes NULL.
                            _CAM_SMU_ID.Value = intParentMenuID.HasValue ? (object)intParentMenuID.Value : System.DBNull.Value;
                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            _CAM_APP_ID.Value = intParentApplicationID.HasValue ? (object)intParentApplicationID.Value : System.DBNull.Value;
                            _USERNAME = _cmdCommand.Parameters.Add("P_USERSNAME", OracleDbType.Varchar2);
                            _USERNAME.Direction = ParameterDirection.Input;
                            _USERNAME.Value = strUserName;
                            _Lang_ID = _cmdCommand.Parameters.Add("P_LANG_ID", OracleDbType.Int32);
                            _Lang_ID.Direction = ParameterDirection.Input;
                            _Lang_ID.Value = Lang_Id;
                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CompanyID;
                            _SHOW_IN_MENU = _cmdCommand.Parameters.Add("P_SHOW_IN_MENU", OracleDbType.Int32);
                            _SHOW_IN_MENU.Direction = ParameterDirection.Input;
                            // -1 here means "no filter": it is sent as NULL, so the procedure gets
                            // no show-in-menu value. Any other number, such as 0 or 1, is passed
                            // through.
                            _SHOW_IN_MENU.Value = SHOW_IN_MENU != -1 ? SHOW_IN_MENU : (object)System.DBNull.Value;


                            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                            _RefCursor.Direction = ParameterDirection.Output;
                            _RefCursor.Value = null;
                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(_MenuTable);
                            _conConnection.Close();

                            return _MenuTable;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }
        /// <summary>
        /// LoadAutorizedMenuByApplicationID
        /// </summary>
        public List<SYSTEMS_MENUS> LoadAutorizedMenuByApplicationID(int CAM_APP_ID_PAR,
            string strUserName,
            int Lang_Id, int CompanyID)
        {
            
            // Builds a typed list of SYSTEMS_MENUS from a data reader instead of filling a
            // DataTable. It has both a catch and a finally block, and this one does not log
            // through LogLibrary.
            try
            {
                // The using statements assign the fields and dispose those same objects on exit.
                // The finally block below also closes and disposes them, so they may be disposed
                // more than once.
                using (_conConnection = new OracleConnection())
                {
                    using (_cmdCommand = new OracleCommand())
                    {
                        using (_dataAdapter = new OracleDataAdapter())
                        {
                            _conConnection.ConnectionString = _ConnectionString;

                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.DBP_LOAD_AUTH_MENU_BY_APP";
                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            _CAM_APP_ID.Value = CAM_APP_ID_PAR;
                            _USERNAME = _cmdCommand.Parameters.Add("P_USERSNAME", OracleDbType.Varchar2);
                            _USERNAME.Direction = ParameterDirection.Input;
                            // A null user name is sent as DBNull; an empty string is passed as
                            // given.
                            _USERNAME.Value = strUserName == null ? (object)System.DBNull.Value : strUserName;
                            _Lang_ID = _cmdCommand.Parameters.Add("P_LANG_ID", OracleDbType.Int32);
                            _Lang_ID.Direction = ParameterDirection.Input;
                            _Lang_ID.Value = Lang_Id;
                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CompanyID;
                            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                            _RefCursor.Direction = ParameterDirection.Output;
                            _RefCursor.Value = null;
                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _cmdCommand.BindByName = true;

                            
                            // CommandBehavior.CloseConnection ties the connection's lifetime to
                            // the reader: closing the reader also closes the connection.
                            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                            List<SYSTEMS_MENUS> retVal = new List<SYSTEMS_MENUS>();

                            // Each row becomes one SYSTEMS_MENUS object. If the cursor is empty
                            // the loop does not run and an empty list is returned.
                            while (_dtrDataReader.Read())
                            {
                                // ID is converted with no DBNull check, so a row with a NULL ID
                                // makes Convert.ToInt32 throw InvalidCastException, and the catch
                                // block rethrows it.
                                int _ID = Convert.ToInt32(_dtrDataReader["ID"]);
                                string _NAME = _dtrDataReader["NAME"] != System.DBNull.Value ? _dtrDataReader["NAME"].ToString() : string.Empty;
                                string _NAME2 = _dtrDataReader["NAME2"] != System.DBNull.Value ? _dtrDataReader["NAME2"].ToString() : string.Empty;
                                // Missing numeric columns default to 0 and missing text columns to
                                // string.Empty. For example, a NULL MENU_ORDER gives 0 and a NULL
                                // URL gives "".
                                int _MENU_ORDER = _dtrDataReader["MENU_ORDER"] != System.DBNull.Value ?   Convert.ToInt32(_dtrDataReader["MENU_ORDER"]) : 0;
                                int _MENU_TYPE =  _dtrDataReader["MENU_TYPE"] != System.DBNull.Value ?Convert.ToInt32(_dtrDataReader["MENU_TYPE"]) : 0;
                                string _URL =   _dtrDataReader["URL"] != System.DBNull.Value ? _dtrDataReader["URL"].ToString() : string.Empty;
                                // The parent menu id and control id stay nullable, so a NULL in
                                // the cursor becomes a Nullable<int> with no value rather than 0.
                                Nullable<int> _CAM_SMU_ID = (_dtrDataReader["CAM_SMU_ID"] == System.DBNull.Value ? new Nullable<int>() : Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]));
                                int _CAM_APP_ID =   _dtrDataReader["CAM_APP_ID"] != System.DBNull.Value ? Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]): 0;
                                string _CAM_SYS_CODE =  _dtrDataReader["CAM_SYS_CODE"] != System.DBNull.Value ?  _dtrDataReader["CAM_SYS_CODE"].ToString() : string.Empty;
                                string _CAM_MOD_CODE =  _dtrDataReader["CAM_MOD_CODE"] != System.DBNull.Value ? _dtrDataReader["CAM_MOD_CODE"].ToString() : string.Empty;
                                string _CAM_FRM_CODE =  _dtrDataReader["CAM_FRM_CODE"] != System.DBNull.Value ? _dtrDataReader["CAM_FRM_CODE"].ToString() : string.Empty;
                                Nullable<int> _CAM_FRM_CL_ID = (_dtrDataReader["CAM_FRM_CL_ID"] == System.DBNull.Value ? new Nullable<int>() : Convert.ToInt32(_dtrDataReader["CAM_FRM_CL_ID"]));
                                string _HELP_URL =   _dtrDataReader["HELP_PAGE_URL"] != System.DBNull.Value ? _dtrDataReader["HELP_PAGE_URL"].ToString() : string.Empty;
                                // The constructor arguments are positional and must stay in this
                                // order; the column HELP_PAGE_URL becomes the last argument.
                                retVal.Add(new SYSTEMS_MENUS(_ID, _NAME, _NAME2, _MENU_ORDER, _MENU_TYPE, _URL, _CAM_SMU_ID, _CAM_APP_ID, _CAM_SYS_CODE, _CAM_MOD_CODE, _CAM_FRM_CODE, _CAM_FRM_CL_ID, _HELP_URL));
                            }

                            // The reader and connection are closed before returning. The finally
                            // block repeats this, which ADO.NET allows on objects that are already
                            // closed.
                            _dtrDataReader.Close();
                            _dtrDataReader.Dispose();
                            _conConnection.Close();
                            _conConnection.Dispose();

                            return retVal;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Cleanup of the connection and command runs only if the connection is still open.
                // The reader is closed separately when it exists.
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

                // The rethrown exception keeps only the message and the inner exception of the
                // original; nothing is logged on this path.
                throw new Exception(ex.Message, ex.InnerException);
            }
            finally
            {
                // The finally block runs after a normal return as well as after the catch, so the
                // reader, connection and command are always closed and disposed before control
                // leaves the method. The reader check uses the field, which may still hold a
                // reader from an earlier call.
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

        /// <summary>
        /// HasAccessToURL
        /// </summary>
        public int HasAccessToURL(
            int ApplicationID,
            int ModuleID,
            string USERNAME,
            string MenuURL,
            int CompanyID
            )
        {
            // Returns how many menu entries match a URL for a user within an application, a parent
            // menu and a company. The count comes back through an output parameter.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.SYSTEMS_MENUS_URL_COUNT";

                        // These parameters are held in local DbParameter variables that share
                        // names with the fields. Only P_CRG_COM_ID below is written to the field.
                        DbParameter _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = ApplicationID;
                        DbParameter _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = ModuleID;
                        // User name and URL are bound as NVarchar2 and passed as given, with no
                        // null or empty folding.
                        DbParameter _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;
                        DbParameter _URL = _cmdCommand.Parameters.Add("P_URL", OracleDbType.NVarchar2);
                        _URL.Direction = ParameterDirection.Input;
                        _URL.Value = MenuURL;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CompanyID;

                        // The count output needs no Size because it is a number.
                        DbParameter _COUNT = _cmdCommand.Parameters.Add("P_COUNT", OracleDbType.Int32);
                        _COUNT.Direction = ParameterDirection.Output;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // The command is linked to the connection only after ProcessConnection has
                        // been called. It just needs the link before ExecuteNonQuery runs.
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The count is parsed from the output's text, for example "1" becomes 1.
                        // Text that is not a whole number makes int.Parse throw, and the catch
                        // wraps that exception.
                        int intReturn = int.Parse(_COUNT.Value.ToString());
                        _conConnection.Close();

                        return intReturn;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// Load_APP_MENU
        /// </summary>
        public void Load_APP_MENU(
            ref int ID,
            ref string NAME,
            ref string NAME2,
            ref int MENU_ORDER,
            ref int MENU_TYPE,
            ref string URL,
            ref Nullable<int> CAM_SMU_ID,
            ref int CAM_APP_ID,
            ref string CAM_SYS_CODE,
            ref string CAM_MOD_CODE,
            ref string CAM_FRM_CODE,
            ref string HELP_PAGE_URL,
            ref Nullable<int> COM_ID
            )
        {
            // Fills the caller's ref arguments from the first row of the application menu
            // procedure. Only CAM_APP_ID and COM_ID are read as inputs; the other ref arguments
            // are used only as outputs.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_MENUS_LOAD_APP";
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID.HasValue ? (object)COM_ID.Value : System.DBNull.Value;


                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // The reader closes its connection when it is closed, through
                        // CloseConnection.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        // Every ref argument is overwritten only when the cursor has at least one
                        // row. Otherwise all of them keep the values the caller passed in.
                        if (_dtrDataReader.HasRows)
                        {
                            // Only the first row is read; any further rows are ignored.
                            _dtrDataReader.Read();

                            // Int columns are converted with no DBNull check, so a NULL in ID,
                            // MENU_ORDER, MENU_TYPE or CAM_APP_ID makes Convert.ToInt32 throw
                            // InvalidCastException.
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            // NAME2 and the code columns are cast after a DBNull check, so NULL
                            // becomes "". NAME, URL and CAM_SYS_CODE use Convert.ToString, which
                            // also gives "" for DBNull.
                            NAME2 = _dtrDataReader["NAME2"] != System.DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                            MENU_ORDER = Convert.ToInt32(_dtrDataReader["MENU_ORDER"]);
                            MENU_TYPE = Convert.ToInt32(_dtrDataReader["MENU_TYPE"]);
                            URL = Convert.ToString(_dtrDataReader["URL"]);
                            if (_dtrDataReader["CAM_SMU_ID"] != System.DBNull.Value)
                                CAM_SMU_ID = Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]);
                            else
                                CAM_SMU_ID = null;

                            CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                            CAM_SYS_CODE = Convert.ToString(_dtrDataReader["CAM_SYS_CODE"]);
                            CAM_MOD_CODE = _dtrDataReader["CAM_MOD_CODE"] != System.DBNull.Value ? (string)_dtrDataReader["CAM_MOD_CODE"] : "";
                            CAM_FRM_CODE = _dtrDataReader["CAM_FRM_CODE"] != System.DBNull.Value ? (string)_dtrDataReader["CAM_FRM_CODE"] : "";

                            // Convert.ToString turns a NULL help page URL into an empty string,
                            // not null.
                            HELP_PAGE_URL = Convert.ToString(_dtrDataReader["HELP_PAGE_URL"]);

                        }

                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                // The reader field is checked for null before closing, because the failure may
                // have happened before ExecuteReader assigned a new reader.
                _conConnection.Close();
                _conConnection.Dispose();
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }

        }

        /// <summary>
        /// LOAD_SYSTEMS_MENUS_CONNECTED_BY
        /// </summary>
        public DataSet LOAD_SYSTEMS_MENUS_CONNECTED_BY(
            ref int ID,
            ref string NAME,
            ref string NAME2,
            ref int MENU_ORDER,
            ref int MENU_TYPE,
            ref string URL,
            ref Nullable<int> CAM_SMU_ID,
            ref int CAM_APP_ID,
            ref string CAM_SYS_CODE,
            ref string CAM_MOD_CODE,
            ref string CAM_FRM_CODE,
            ref string HELP_PAGE_URL,
            ref string USERNAME,
            ref Nullable<int> CRG_COM_ID
            )
        {
            // Loads a menu row together with the rows connected to it through the CONNECTED_BY
            // procedure. Of the ref arguments, only ID, CAM_APP_ID, USERNAME and CRG_COM_ID are
            // read, and none are written back.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _dataAdapter = new OracleDataAdapter();
                        DataSet _dstDataSet = new DataSet();
                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_SYSTEMS_MENUS_CONNECTED_BY";
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // The nullable company id is assigned directly instead of being converted
                        // with HasValue as in most other methods.
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Rows land in the default table "Table" of the returned DataSet.
                        _dataAdapter.Fill(_dstDataSet);





                        _conConnection.Close();

                        return _dstDataSet;


                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }

        }

        /// <summary>
        /// LOAD_SYSTEMS_MENUS_CONNECTED_BY_PARENTS
        /// </summary>
        public DataSet LOAD_SYSTEMS_MENUS_CONNECTED_BY_PARENTS(
            ref int ID,
            ref string NAME,
            ref string NAME2,
            ref int MENU_ORDER,
            ref int MENU_TYPE,
            ref string URL,
            ref Nullable<int> CAM_SMU_ID,
            ref int CAM_APP_ID,
            ref string CAM_SYS_CODE,
            ref string CAM_MOD_CODE,
            ref string CAM_FRM_CODE,
            ref string HELP_PAGE_URL,
            ref Nullable<int> CRG_COM_ID
            )
        {
            // Loads the connected rows through the parent-oriented procedure. Its inputs are ID,
            // CAM_APP_ID, CRG_COM_ID and MENU_TYPE taken from the ref arguments, and no ref
            // argument is written back.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _dataAdapter = new OracleDataAdapter();
                        DataSet _dstDataSet = new DataSet();
                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_SYSTEMS_MENUS_CONN_BY_PAR";
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;
                        _MENU_TYPE = _cmdCommand.Parameters.Add("P_MENU_TYPE", OracleDbType.Int32);
                        _MENU_TYPE.Direction = ParameterDirection.Input;
                        // Menu type is read from its ref argument and sent as a filter.
                        // LOAD_SYSTEMS_MENUS_CONNECTED_BY above does not send it.
                        _MENU_TYPE.Value = MENU_TYPE;
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(_dstDataSet);
                        _conConnection.Close();

                        return _dstDataSet;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }

        }

        /// <summary>
        /// ControlExists
        /// </summary>
        public int ControlExists(
            int ApplicationID,
            int ParentID,
            int ControlID,
        int COM_ID
            )
        {
            // Returns how many menu rows reference a control id under a parent within an
            // application and company.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.MENU_CONTROL_EXISTS";
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;
                        // The control id is bound to P_CAM_FRM_CL_ID, the same column name that
                        // Insert and Update write from CAM_FRM_CL_ID.
                        _CAM_FRM_CL_ID = _cmdCommand.Parameters.Add("P_CAM_FRM_CL_ID", OracleDbType.Int32);
                        _CAM_FRM_CL_ID.Direction = ParameterDirection.Input;
                        _CAM_FRM_CL_ID.Value = ControlID;
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = ParentID;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = ApplicationID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;
                        _Count = _cmdCommand.Parameters.Add("P_COUNT", OracleDbType.Int32);
                        _Count.Direction = ParameterDirection.Output;
                        _Count.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The count is read back by its parameter name through the command's
                        // collection rather than through the _Count field. Both refer to the same
                        // output parameter.
                        int retCount = Convert.ToInt32(_cmdCommand.Parameters["P_COUNT"].Value.ToString());
                        _conConnection.Close();

                        return retCount;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// LoadUnAuthorizedForms
        /// </summary>
        public DataTable LoadUnAuthorizedForms(
            int SysMenuID,
            int GroupID,
            int AppID,
        int Com_ID
            )
        {
            // Returns the forms under a system menu that a security group is not authorized for,
            // as a DataTable.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataTable _dt = new DataTable();
                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.DBP_LOAD_UNAUTORIZED_FORMS1";
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = SysMenuID;
                        _GroupID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        _GroupID.Direction = ParameterDirection.Input;
                        _GroupID.Value = GroupID;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = AppID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = Com_ID;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        
                        _dataAdapter = new OracleDataAdapter();
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Fill opens a closed connection itself and closes it again once the rows
                        // are loaded, as DbDataAdapter does for a connection it found closed.
                        _dataAdapter.Fill(_dt);
                        _conConnection.Close();

                        return _dt;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }
        /// <summary>
        /// LoadUnAuthorizedCloudForms
        /// </summary>
        public DataTable LoadUnAuthorizedCloudForms(
            int SysMenuID,
            int templateID,
            int AppID
            )
        {
            // Like LoadUnAuthorizedForms but keyed by a template id instead of a group id and
            // company. It calls the procedure without the trailing 1.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataTable _dt = new DataTable();
                        _dataAdapter = new OracleDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.DBP_LOAD_UNAUTORIZED_FORMS";
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = SysMenuID;
                        // The template id goes to P_CAM_TEMPLATE_ID through a local parameter
                        // variable; no field holds it.
                        DbParameter _test = _cmdCommand.Parameters.Add("P_CAM_TEMPLATE_ID", OracleDbType.Int32);
                        _test.Direction = ParameterDirection.Input;
                        _test.Value = templateID;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = AppID;
                      
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(_dt);
                        _conConnection.Close();

                        return _dt;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// GetMaxMenuOrder
        /// </summary>
        public int GetMaxMenuOrder(int CAM_SMU_ID, int CAM_APP_ID, Nullable<int> COM_ID)
        {
            // Returns the highest menu order under a parent within an application and company,
            // read from the MAX_ORDER column of the first cursor row.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _dataAdapter = new OracleDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.DBP_GET_MAX_ORDER_MENU";
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        // The reader is tied to the connection through CloseConnection, so closing
                        // it below also closes the connection.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            // The CAM_SMU_ID argument is reused to hold the result. A non-null
                            // MAX_ORDER replaces it, for example 8 gives 8, and a NULL MAX_ORDER
                            // gives 0. When the cursor has no rows at all, the argument's incoming
                            // value is what gets returned.
                            if (_dtrDataReader["MAX_ORDER"] != System.DBNull.Value)
                                CAM_SMU_ID = Convert.ToInt32(_dtrDataReader["MAX_ORDER"]);
                            else
                                CAM_SMU_ID = 0;
                        }
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                        return CAM_SMU_ID;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }

        }

        /// <summary>
        /// PrintControlsMenuSearch
        /// </summary>
        public DataSet PrintControlsMenuSearch(int ApplicationID,int ApplicationMenuID, Nullable<int> SystemMenuID,
            Nullable<int> ModuleMenuID, Nullable<int> PageMenuID, Nullable<int> ControlMenuID, int COM_ID)
        {
            // Searches print controls from the application level down to the control level. Each
            // deeper level is optional and narrows the search when given.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet _dstDataSet = new DataSet();
                        _dataAdapter = new OracleDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.PRINT_CONTROL_SEARCH";
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = ApplicationID;
                        _APP_SMU_ID = _cmdCommand.Parameters.Add("P_APP_SMU_ID", OracleDbType.Int32);
                        _APP_SMU_ID.Direction = ParameterDirection.Input;
                        // The application menu id is always sent; the system, module, page and
                        // control menu ids below become NULL when absent.
                        _APP_SMU_ID.Value = ApplicationMenuID;
                        _SYS_SMU_ID = _cmdCommand.Parameters.Add("P_SYS_SMU_ID", OracleDbType.Int32);
                        _SYS_SMU_ID.Direction = ParameterDirection.Input;
                        _SYS_SMU_ID.Value = SystemMenuID.HasValue ? (object)SystemMenuID.Value : System.DBNull.Value;
                        _MOD_SMU_ID = _cmdCommand.Parameters.Add("P_MOD_SMU_ID", OracleDbType.Int32);
                        _MOD_SMU_ID.Direction = ParameterDirection.Input;
                        
                        _MOD_SMU_ID.Value = ModuleMenuID.HasValue ? (object)ModuleMenuID.Value : System.DBNull.Value;
                        _PAGE_SMU_ID = _cmdCommand.Parameters.Add("P_PAGE_SMU_ID", OracleDbType.Int32);
                        _PAGE_SMU_ID.Direction = ParameterDirection.Input;

                        _PAGE_SMU_ID.Value = PageMenuID.HasValue ? (object)PageMenuID.Value : System.DBNull.Value;
                        _CTRL_SMU_ID = _cmdCommand.Parameters.Add("P_CTRL_SMU_ID", OracleDbType.Int32);
                        _CTRL_SMU_ID.Direction = ParameterDirection.Input;
                        _CTRL_SMU_ID.Value = ControlMenuID.HasValue ? (object)ControlMenuID.Value : System.DBNull.Value;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;

                        // The company id is a plain int and is always sent.
                        _CRG_COM_ID.Value = COM_ID;
                       
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(_dstDataSet);

                        _conConnection.Close();

                        return _dstDataSet;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// GetMenuNavData
        /// </summary>
        public void GetMenuNavData(
            string UserName,
            int ApplicationID,
            int MenuID,
            out int SystemMenuID,
            out int ModuleMenuID,
            out int FormMenuID,
            out string PageURL)
        {
            // Resolves a menu id into the system, module and form menu ids above it plus the page
            // URL, returned through out arguments. Every out argument is set before a normal
            // return, as C# requires; failures leave through an exception.
            try
            {
                // The using statements assign the fields as they open, so the catch block below
                // sees the same objects.
                using (_conConnection = new OracleConnection())
                {
                    using (_cmdCommand = new OracleCommand())
                    {
                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.GET_MENU_NAV_DATA";
                        // This procedure uses the P_ERR_CODE and P_ERR_MSG spellings of the
                        // security package.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = UserName;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = ApplicationID;
                        // The menu id is bound to P_MENU_ID through the shared _ID field, which
                        // other methods use for P_ID.
                        _ID = _cmdCommand.Parameters.Add("P_MENU_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = MenuID;
                        // The three id outputs start at 0, but the values read afterwards are
                        // whatever the procedure writes back.
                        _SYS_SMU_ID = _cmdCommand.Parameters.Add("P_MENU_SYS_ID", OracleDbType.Int32);
                        _SYS_SMU_ID.Direction = ParameterDirection.Output;
                        _SYS_SMU_ID.Value = 0;
                        _MOD_SMU_ID = _cmdCommand.Parameters.Add("P_MENU_MOD_ID", OracleDbType.Int32);
                        _MOD_SMU_ID.Direction = ParameterDirection.Output;
                        _MOD_SMU_ID.Value = 0;
                        _PAGE_SMU_ID = _cmdCommand.Parameters.Add("P_MENU_FRM_ID", OracleDbType.Int32);
                        _PAGE_SMU_ID.Direction = ParameterDirection.Output;
                        _PAGE_SMU_ID.Value = 0;


                        // A Size of 500 bounds the URL text that can come back. Its starting value
                        // of 0 is ignored because the direction is Output.
                        _URL = _cmdCommand.Parameters.Add("P_URL", OracleDbType.Varchar2);
                        _URL.Direction = ParameterDirection.Output;
                        _URL.Size = 500;
                        _URL.Value = 0;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        String strError = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        // As in Delete, the error text "null" means no error and any other text is
                        // thrown. The out values are read only after this check passes.
                        if (strError != null && strError != "null")
                            throw new Exception(strError.ToString());

                        // Each id output is converted from its text form, for example "41" becomes
                        // 41. Text that is not a whole number makes Convert.ToInt32 throw
                        // FormatException, and the catch wraps it.
                        SystemMenuID = Convert.ToInt32(_cmdCommand.Parameters["P_MENU_SYS_ID"].Value.ToString());
                        ModuleMenuID = Convert.ToInt32(_cmdCommand.Parameters["P_MENU_MOD_ID"].Value.ToString());
                        FormMenuID = Convert.ToInt32(_cmdCommand.Parameters["P_MENU_FRM_ID"].Value.ToString());
                        PageURL = _cmdCommand.Parameters["P_URL"].Value.ToString();
                        // The URL is trimmed only when it is non-empty, so surrounding spaces from
                        // the database column are removed before callers compare or navigate with
                        // it.
                        if (!String.IsNullOrEmpty(PageURL))
                            PageURL = PageURL.Trim();
                    }

                    // These explicit close and dispose calls run inside the outer using, after the
                    // inner using has already disposed the command.
                    _conConnection.Close();
                    _cmdCommand.Dispose();
                    _conConnection.Dispose();
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// LoadAuthorizedMenu
        /// </summary>
        public DataSet LoadAuthorizedMenu(
            String strUserName,
            Nullable<int> ApplicationID,
            Nullable<int> intComID,
            Nullable<int> intMenuType,
            Nullable<int> intSystemMenuID,
            int Lang_ID
            )
        {
            // Loads the authorized menu for a user, with optional application, company, menu type
            // and system menu filters, in a given language.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet _dstDataSet = new DataSet();
                        _dataAdapter = new OracleDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.LOAD_AUTHORIZED_MENU";
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = strUserName;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        // The nullable application id is assigned directly, while the filters
                        // below are converted with HasValue into an int or DBNull.
                        _CAM_APP_ID.Value = ApplicationID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = intComID.HasValue ? (object)intComID.Value : System.DBNull.Value;

                        _MENU_TYPE = _cmdCommand.Parameters.Add("P_MENU_TYPE", OracleDbType.Int32);
                        _MENU_TYPE.Direction = ParameterDirection.Input;
                        _MENU_TYPE.Value = intMenuType.HasValue ? (object)intMenuType.Value : System.DBNull.Value;
                        _SYS_SMU_ID = _cmdCommand.Parameters.Add("P_SYS_SMU_ID", OracleDbType.Int32);
                        _SYS_SMU_ID.Direction = ParameterDirection.Input;
                        _SYS_SMU_ID.Value = intSystemMenuID.HasValue ? (object)intSystemMenuID.Value : System.DBNull.Value;

                        // The language parameter of this procedure is named P_LANG, not P_LANG_ID
                        // as in the security package methods.
                        _Lang_ID = _cmdCommand.Parameters.Add("P_LANG", OracleDbType.Int32);
                        _Lang_ID.Direction = ParameterDirection.Input;

                        _Lang_ID.Value = Lang_ID;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(_dstDataSet);
                        _conConnection.Close();
                        // The adapter, connection and command are disposed explicitly before
                        // returning; the using blocks dispose the connection and command again on
                        // exit.
                        _dataAdapter.Dispose();
                        _conConnection.Dispose();
                        _cmdCommand.Dispose();

                        return _dstDataSet;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }

        }
        
        /// <summary>
        /// Insert
        /// </summary>
        public int Insert(
            int ID,
            string NAME,
            string NAME2,
            int MENU_ORDER,
            int MENU_TYPE,
            string URL,
            Nullable<int> CAM_SMU_ID,
            int CAM_APP_ID,
            string CAM_SYS_CODE,
            string CAM_MOD_CODE,
            string CAM_FRM_CODE,
            Nullable<int> CAM_FRM_CL_ID,
            string HELP_PAGE_URL,
            Nullable<int> CRG_COM_ID,
            string CREATED_BY
            )
        {
            // Inserts a menu row and returns the id the procedure assigns through P_ID.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            // The message is declared outside the try so it is in scope for the whole method.
            String strModelMessage = null;
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        // Insert and Update call the core modules package, not the business
                        // package used by the loading methods.
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_SYSTEMS_MENUS_INSERT";
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;
                        // P_ID is an output, so the ID argument assigned below does not reach the
                        // procedure as input; the value read back after execution is the
                        // procedure's.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;

                        _ID.Value = ID;
                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;
                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        // Optional text columns send DBNull for null. NAME and URL are passed as
                        // given, so a null there is not converted.
                        _NAME2.Value = NAME2 == null ? System.DBNull.Value : (object)NAME2;
                        _MENU_ORDER = _cmdCommand.Parameters.Add("P_MENU_ORDER", OracleDbType.Int32);
                        _MENU_ORDER.Direction = ParameterDirection.Input;
                        _MENU_ORDER.Value = MENU_ORDER;
                        _MENU_TYPE = _cmdCommand.Parameters.Add("P_MENU_TYPE", OracleDbType.Int32);
                        _MENU_TYPE.Direction = ParameterDirection.Input;
                        _MENU_TYPE.Value = MENU_TYPE;
                        _URL = _cmdCommand.Parameters.Add("P_URL", OracleDbType.Varchar2);
                        _URL.Direction = ParameterDirection.Input;
                        _URL.Value = URL;
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID.HasValue ? (object)CAM_SMU_ID.Value : System.DBNull.Value;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;
                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        _CAM_SYS_CODE.Value = CAM_SYS_CODE == null ? System.DBNull.Value : (object)CAM_SYS_CODE;
                        _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", OracleDbType.Varchar2);
                        _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                        _CAM_MOD_CODE.Value = CAM_MOD_CODE == null ? System.DBNull.Value : (object)CAM_MOD_CODE;
                        _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", OracleDbType.Varchar2);
                        _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                        _CAM_FRM_CODE.Value = CAM_FRM_CODE == null ? System.DBNull.Value : (object)CAM_FRM_CODE;
                        _CAM_FRM_CL_ID = _cmdCommand.Parameters.Add("P_CAM_FRM_CL_ID", OracleDbType.Int32);
                        _CAM_FRM_CL_ID.Direction = ParameterDirection.Input;
                        // A missing control id becomes DBNull. When present, its int value is
                        // bound.
                        _CAM_FRM_CL_ID.Value = CAM_FRM_CL_ID.HasValue ? CAM_FRM_CL_ID.Value : (object)System.DBNull.Value;
                        _HELP_PAGE_URL = _cmdCommand.Parameters.Add("P_HELP_PAGE_URL", OracleDbType.Varchar2);
                        _HELP_PAGE_URL.Direction = ParameterDirection.Input;
                        _HELP_PAGE_URL.Value = HELP_PAGE_URL == null ? System.DBNull.Value : (object)HELP_PAGE_URL;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? (object)CRG_COM_ID : System.DBNull.Value;
                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CREATED_BY == null ? System.DBNull.Value : (object)CREATED_BY;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The new id is parsed from P_ID's text form before the error message is
                        // checked.
                        int retVal = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        strModelMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        // As in Delete, the text "null" means success. Any other message closes
                        // the connection and is thrown, and the catch below wraps it through
                        // LogLibrary.WriteErrorLog.
                        if (strModelMessage != null && strModelMessage != "null")
                        {
                            _conConnection.Close();
                            throw new Exception(strModelMessage.ToString());
                        }


                        _conConnection.Close();
                        return retVal;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// Load
        /// </summary>
        public void Load(
            ref int ID,
            ref string NAME,
            ref string NAME2,
            ref int MENU_ORDER,
            ref int MENU_TYPE,
            ref string URL,
            ref Nullable<int> CAM_SMU_ID,
            ref int CAM_APP_ID,
            ref string CAM_SYS_CODE,
            ref string CAM_MOD_CODE,
            ref string CAM_FRM_CODE,
            ref Nullable<int> CAM_FRM_CL_ID,
            ref string HELP_PAGE_URL,
            ref Nullable<int> CRG_COM_ID,
            ref Boolean SHOW_IN_MENU
            )
        {
            // Fills the ref arguments from the first row of the menu load procedure, keyed by ID
            // and CAM_APP_ID. There is no try block, so any exception reaches the caller unchanged
            // and unlogged.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_SYSTEMS_MENUS_Load";
            _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;
            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;


            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
            _RefCursor.Direction = ParameterDirection.Output;
            _RefCursor.Value = null;
            UtilitiesDAL.ProcessConnection(_conConnection);
            _cmdCommand.BindByName = true;
            // CloseConnection makes the reader's Close below also close the connection.
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            // The ref arguments are overwritten only when a row exists; with an empty cursor every
            // argument keeps its incoming value.
            if (_dtrDataReader.HasRows)
            {
                _dtrDataReader.Read();

                ID = Convert.ToInt32(_dtrDataReader["ID"]);
                NAME = Convert.ToString(_dtrDataReader["NAME"]);
                NAME2 = _dtrDataReader["NAME2"] != System.DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                MENU_ORDER = Convert.ToInt32(_dtrDataReader["MENU_ORDER"]);
                MENU_TYPE = Convert.ToInt32(_dtrDataReader["MENU_TYPE"]);
                URL = Convert.ToString(_dtrDataReader["URL"]);
                if (_dtrDataReader["CAM_SMU_ID"] != System.DBNull.Value)
                    CAM_SMU_ID = Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]);
                else
                    CAM_SMU_ID = null;

                CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                CAM_SYS_CODE = Convert.ToString(_dtrDataReader["CAM_SYS_CODE"]);
                CAM_MOD_CODE = _dtrDataReader["CAM_MOD_CODE"] != System.DBNull.Value ? (string)_dtrDataReader["CAM_MOD_CODE"] : "";
                CAM_FRM_CODE = _dtrDataReader["CAM_FRM_CODE"] != System.DBNull.Value ? (string)_dtrDataReader["CAM_FRM_CODE"] : "";
                // CAM_FRM_CL_ID and CRG_COM_ID become nullable values: a NULL column gives a
                // Nullable<int> with no value rather than 0.
                if (_dtrDataReader["CAM_FRM_CL_ID"] != System.DBNull.Value)
                    CAM_FRM_CL_ID = Convert.ToInt32(_dtrDataReader["CAM_FRM_CL_ID"]);
                else
                    CAM_FRM_CL_ID = null;

                // A NULL help page URL becomes "", so callers never receive null for it from a
                // found row.
                HELP_PAGE_URL = _dtrDataReader["HELP_PAGE_URL"] != System.DBNull.Value ? (string)_dtrDataReader["HELP_PAGE_URL"] : "";
                if (_dtrDataReader["CRG_COM_ID"] != System.DBNull.Value)
                    CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                else
                    CRG_COM_ID = null;
            }

            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
            _conConnection.Close();
            _conConnection.Dispose();
        }

        /// <summary>
        /// LoadAll
        /// </summary>
        public OracleDataReader LoadAll(Nullable<int> COM_ID)
        {
            // Returns an open OracleDataReader over every menu row for an optional company instead
            // of materializing the rows.
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_SYSTEMS_MENUS_Load_All";

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // An absent company id becomes NULL, so the procedure receives no company filter
                // value.
                _CRG_COM_ID.Value = COM_ID.HasValue ? (object)COM_ID : System.DBNull.Value;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // The reader owns the open connection through CloseConnection. Nothing in this
                // method closes it on success.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
               
                // The caller must close or dispose the returned reader; that also closes the
                // connection. A later call on this instance replaces the _dtrDataReader field but
                // leaves the caller's reader object alone.
                return _dtrDataReader;
            }
            catch (Exception e)
            {
                // On failure the connection and command are released only if the connection is
                // open, and the message and inner exception are rethrown without logging.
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

                throw new Exception(e.Message, e.InnerException);
            }
        }

        /// <summary>
        /// Update
        /// </summary>
        public void Update(
            int ID,
            string NAME,
            string NAME2,
            int MENU_ORDER,
            int MENU_TYPE,
            string URL,
            Nullable<int> CAM_SMU_ID,
            int CAM_APP_ID,
            string CAM_SYS_CODE,
            string CAM_MOD_CODE,
            string CAM_FRM_CODE,
            Nullable<int> CAM_FRM_CL_ID,
            string HELP_PAGE_URL,
            Nullable<int> CRG_COM_ID,
            Nullable<int> OLD_APP_ID
            )
        {
            // Updates a menu row by ID and passes the previous application id so the procedure can
            // match rows still keyed by it.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            String strModelMessage = null;

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_SYSTEMS_MENUS_Update";
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        // ID is an input here, unlike Insert where P_ID is an output.
                        _ID.Value = ID;
                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;
                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2 == null ? System.DBNull.Value : (object)NAME2;
                        _MENU_ORDER = _cmdCommand.Parameters.Add("P_MENU_ORDER", OracleDbType.Int32);
                        _MENU_ORDER.Direction = ParameterDirection.Input;
                        _MENU_ORDER.Value = MENU_ORDER;
                        _MENU_TYPE = _cmdCommand.Parameters.Add("P_MENU_TYPE", OracleDbType.Int32);
                        _MENU_TYPE.Direction = ParameterDirection.Input;
                        _MENU_TYPE.Value = MENU_TYPE;
                        _URL = _cmdCommand.Parameters.Add("P_URL", OracleDbType.Varchar2);
                        _URL.Direction = ParameterDirection.Input;
                        _URL.Value = URL;
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID.HasValue ? (object)CAM_SMU_ID.Value : System.DBNull.Value;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;
                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        _CAM_SYS_CODE.Value = CAM_SYS_CODE == null ? System.DBNull.Value : (object)CAM_SYS_CODE;
                        _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", OracleDbType.Varchar2);
                        _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                        _CAM_MOD_CODE.Value = CAM_MOD_CODE == null ? System.DBNull.Value : (object)CAM_MOD_CODE;
                        _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", OracleDbType.Varchar2);
                        _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                        _CAM_FRM_CODE.Value = CAM_FRM_CODE == null ? System.DBNull.Value : (object)CAM_FRM_CODE;
                        _CAM_FRM_CL_ID = _cmdCommand.Parameters.Add("P_CAM_FRM_CL_ID", OracleDbType.Int32);
                        _CAM_FRM_CL_ID.Direction = ParameterDirection.Input;
                        _CAM_FRM_CL_ID.Value = CAM_FRM_CL_ID.HasValue ? CAM_FRM_CL_ID.Value : (object)System.DBNull.Value;
                        _HELP_PAGE_URL = _cmdCommand.Parameters.Add("P_HELP_PAGE_URL", OracleDbType.Varchar2);
                        _HELP_PAGE_URL.Direction = ParameterDirection.Input;
                        _HELP_PAGE_URL.Value = HELP_PAGE_URL == null ? System.DBNull.Value : (object)HELP_PAGE_URL;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? (object)CRG_COM_ID : System.DBNull.Value;
                        _OLD_CAM_APP_ID = _cmdCommand.Parameters.Add("P_OLD_APP_ID", OracleDbType.Int32);
                        _OLD_CAM_APP_ID.Direction = ParameterDirection.Input;
                        // OLD_APP_ID becomes NULL when absent. Insert has no such parameter.
                        _OLD_CAM_APP_ID.Value = OLD_APP_ID.HasValue ? (object)OLD_APP_ID.Value : System.DBNull.Value;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        strModelMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        // The same check as Insert: "null" means success, and other text closes
                        // the connection and is thrown, then wrapped by the catch.
                        if (strModelMessage != null && strModelMessage != "null")
                        {
                            _conConnection.Close();
                            throw new Exception(strModelMessage.ToString());
                        }


                        _conConnection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// LoadAuthModulesAndForms
        /// </summary>
        public OracleDataReader LoadAuthModulesAndForms(
            string userName,
            int companyId,
            int systemId,
            int CAM_APP_ID)
        {
            // Returns an open reader over the modules and forms a user is authorized for within a
            // company, a system and an application.
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.GET_AUTHORI_MODULES_AND_FORMS";
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = userName;
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = companyId;
                _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                _ID.Direction = ParameterDirection.Input;
                // systemId is sent through the P_ID parameter held in the shared _ID field.
                _ID.Value = systemId;
                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = CAM_APP_ID;


                // The _RefCursor field is reused for the two error outputs and then the cursor.
                // After the last assignment it refers to P_REF_CURSOR, and the error outputs are
                // reachable only through the command's parameter collection.
                _RefCursor = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                _RefCursor.Size = 4000;


                _RefCursor = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                _RefCursor.Size = 4000;


                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // CloseConnection makes the caller's Close on the returned reader also close the
                // connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // As with LoadAll, the caller owns the returned reader and must close it to
                // release the connection.
                return _dtrDataReader;
            }
            catch (Exception e)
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

                throw new Exception(e.Message, e.InnerException);
            }
        }

        #region Declaration Section

        #region "Oracle Parameter Declaration"
        /// <summary>
        /// Parameter fields shared by every method. Each call overwrites the ones it uses, so their
        /// values only describe the most recent call.
        /// </summary>
        OracleParameter _ERR_MSG;
        OracleParameter _Lang_ID;
        OracleParameter _APP_SMU_ID;
        OracleParameter _SYS_SMU_ID;
        OracleParameter _MOD_SMU_ID;
        OracleParameter _PAGE_SMU_ID;
        OracleParameter _CTRL_SMU_ID;
        OracleParameter _ERR_CODE;
        OracleParameter _SHOW_IN_MENU;
        OracleParameter _USERNAME;
        OracleParameter _MenuName;
        #endregion

        #region "Oracle Connection & Command Object"
        /// <summary>
        /// The connection and command of the call in progress. Catch blocks close and dispose
        /// whatever these fields hold at the moment of failure.
        /// </summary>
        OracleConnection _conConnection;
        OracleCommand _cmdCommand;
        #endregion

        #region "Oracle DataReader Declaration"
        /// <summary>
        /// The reader of the most recent reader-based call. LoadAll and LoadAuthModulesAndForms
        /// hand it to the caller; other methods close it themselves.
        /// </summary>
        OracleDataReader _dtrDataReader;
        #endregion

        #region "Oracle DataAdapter Declaration"
        /// <summary>
        /// The adapter of the most recent fill. Most methods create a new one per call and point
        /// its SelectCommand at the command.
        /// </summary>
        OracleDataAdapter _dataAdapter;
        #endregion

        #region "Oracle Parameter Declaration"
        /// <summary>
        /// Output cursor parameter reused by every cursor-returning method. LoadAuthModulesAndForms
        /// also uses it for its error outputs before its cursor.
        /// </summary>
        OracleParameter _RefCursor;
        OracleParameter _ID;
        OracleParameter _NAME;
        OracleParameter _NAME2;
        OracleParameter _MENU_ORDER;
        OracleParameter _MENU_TYPE;
        OracleParameter _URL;
        OracleParameter _CAM_SMU_ID;
        OracleParameter _CAM_APP_ID;
        OracleParameter _CAM_SYS_CODE;
        OracleParameter _CAM_MOD_CODE;
        OracleParameter _CAM_FRM_CODE;
        OracleParameter _CAM_FRM_CL_ID;
        OracleParameter _HELP_PAGE_URL;
        OracleParameter _CRG_COM_ID;
        OracleParameter _CREATED_BY;
        OracleParameter _OLD_CAM_APP_ID;
        OracleParameter _GroupID;
        OracleParameter _ERROR_CODE;
        OracleParameter _ERROR_MSG;
        OracleParameter _Count;
        #endregion

        #region "Connection String"
        /// <summary>
        /// The connection string is read from UtilitiesDAL.OracleConnectionString once, when the
        /// instance is constructed. A later change to that value is not seen by an existing
        /// instance.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.OracleConnectionString;
        #endregion
        #endregion
    }
    #endregion
}
