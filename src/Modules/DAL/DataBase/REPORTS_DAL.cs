/*
 * Wraps Oracle stored procedures that load, search, insert, update and delete report definitions,
 * and one that lists a report procedure's input parameters. Each public method puts a new
 * OracleConnection and OracleCommand into the shared instance fields, adds parameters, sets
 * BindByName, passes the connection to UtilitiesDAL.ProcessConnection and then executes. Methods
 * returning an OracleDataReader hand the open reader to the caller, whose Close also closes the
 * connection. Write methods read an error-message output; all except Delete throw when that text
 * is anything other than "null". GetReportParameter alone takes its connection string from
 * configuration per application rather than from _ConnectionString.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using System.Collections;
using Oracle.DataAccess.Client;
using System.Configuration;
using JalvoTro.DAL;
using OBRITIX.Framework.Common;

namespace Modules.DAL.DataBase
{
    /// <summary>
    /// Holds no state between calls beyond the fields below. Every method overwrites them, so after
    /// a call they refer to the objects of the most recent call only.
    /// </summary>
    internal class REPORTS_DAL
    {
        #region 'Properties and Parameters'

        /// <summary>
        /// Set once, when the instance is created, from UtilitiesDAL.OracleConnectionString. Every
        /// method uses it except GetReportParameter, which builds its connection string from
        /// configuration.
        /// </summary>
        string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.OracleConnectionString;
        /// <summary>
        /// Each OracleParameter field keeps the parameter object from the latest call that added
        /// it. Methods set Direction, Size and Value through the field right after adding it. The
        /// field name does not fix the procedure parameter name: the name comes from the
        /// Parameters.Add call.
        /// </summary>
        OracleParameter _ERR_MSG;
        OracleParameter _CAM_APP_ID;
        OracleParameter _CAM_SYS_CODE;
        OracleParameter _USERNAME;
        OracleParameter _CRG_COM_ID;
        /// <summary>
        /// Used only by UpdateBillReport, where it is bound to P_CRG_COM_ID_OLD next to the new
        /// company id in P_CRG_COM_ID.
        /// </summary>
        OracleParameter _OLD_CRG_COM_ID;
        /// <summary>
        /// Bound to P_REPORT_TYPE only in LOAD_BY_CRITERIA. The write methods bind the same
        /// procedure name through _REP_ID instead.
        /// </summary>
        OracleParameter _Report_Type;

        /// <summary>
        /// Replaced at the start of every method. A reader returned to a caller stays referenced by
        /// _dtrDataReader until the next call that sets it.
        /// </summary>
        OracleConnection _conConnection;
        OracleCommand _cmdCommand;
        OracleDataReader _dtrDataReader;
        /// <summary>
        /// Used only by SearchReports, which fills a DataSet instead of returning a reader.
        /// </summary>
        OracleDataAdapter _dataAdapter;
        OracleParameter _RefCursor;
        OracleParameter _CODE;
        OracleParameter _REPORT_NAME;
        OracleParameter _REPORT_NAME2;
        OracleParameter _REPORT_ORDER;
        /// <summary>
        /// Bound as P_CAM_RMU_ID in most methods, and as P_REP_MENU_ID in the two
        /// LoadUnAuthorizedReports methods.
        /// </summary>
        OracleParameter _CAM_RMU_ID;
        OracleParameter _DESCRIPTION;
        OracleParameter _IS_ATTACHMENT;
        OracleParameter _ATTACHMENT_NAME;
        OracleParameter _DEFAULT_PRINTER;
        OracleParameter _IS_WRITABLE_REPORT;
        /// <summary>
        /// Output parameter P_ERROR_CODE in the four write methods that also use P_ERROR_MSG. Its
        /// Size gives the buffer for the returned text.
        /// </summary>
        OracleParameter _ERR_CODE;
        OracleParameter _CREATION_DATE;
        OracleParameter _CREATED_BY;
        OracleParameter _MODIFIED_BY;
        OracleParameter _MODIFICATION_DATE;
        /// <summary>
        /// Despite its name, this field is always bound to P_REPORT_TYPE, in Insert, Update,
        /// InsertBillReport and UpdateBillReport.
        /// </summary>
        OracleParameter _REP_ID;
        OracleParameter _CRG_CNT_CODE;



        #endregion

        #region 'Methods'
        //'Loads Reports By Report Menu ID'
        public OracleDataReader LoadByRepMenueID(int? intRepMenueID, string REP_NAME, string CODE, int? CAM_APP, string CAM_SYS, int COM_ID)
        {

            // Runs CAM_REPORTS_LOAD_By_RepMenue and returns its P_REF_CURSOR rows as an open
            // reader. The caller owns that reader and must close it; the connection closes with
            // it.
            try
            {


                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_REPORTS_LOAD_By_RepMenue";


                // The ref cursor is added first here, while most other methods add it last.
                // Because BindByName is set before execution, the position in Parameters does not
                // need to match the procedure's declared order.
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;


                _CAM_RMU_ID = _cmdCommand.Parameters.Add("P_CAM_RMU_ID", OracleDbType.Int32);
                _CAM_RMU_ID.Direction = ParameterDirection.Input;
                // A null menu id is sent as DBNull.Value, and a value is sent as its int. For
                // example, null gives SQL NULL and 12 gives 12.
                _CAM_RMU_ID.Value = (intRepMenueID == null) ? System.DBNull.Value : (object)intRepMenueID.Value;

                _REPORT_NAME = _cmdCommand.Parameters.Add("P_REPORT_NAME", OracleDbType.NVarchar2);
                _REPORT_NAME.Direction = ParameterDirection.Input;
                // REP_NAME, CODE and CAM_SYS are assigned exactly as passed, with no DBNull
                // substitution. They are typed NVarchar2 here, while LOAD_BY_CODE binds the same
                // names as Varchar2.
                _REPORT_NAME.Value = REP_NAME;

                _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.NVarchar2);
                _CODE.Direction = ParameterDirection.Input;
                _CODE.Value = CODE;


                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = (CAM_APP == null) ? System.DBNull.Value : (object)CAM_APP.Value;

                _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.NVarchar2);
                _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                _CAM_SYS_CODE.Value = CAM_SYS;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // COM_ID is a plain int, so a company id is always sent.
                _CRG_COM_ID.Value = COM_ID;

                // Every execution in this class is preceded by handing the connection to
                // UtilitiesDAL.ProcessConnection. What that call does to the connection is defined
                // in UtilitiesDAL.
                UtilitiesDAL.ProcessConnection(_conConnection);
                // ODP.NET binds parameters by position unless BindByName is true. With it set,
                // each value reaches the procedure argument of the same name.
                _cmdCommand.BindByName = true;
                // With CommandBehavior.CloseConnection, closing the returned reader also closes
                // _conConnection. The reader is deliberately left open here so the caller can
                // iterate it.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // On failure, the connection and command are closed and disposed only if the
                // connection reached the Open state. After that, the reader field is closed if it
                // holds a reader.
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
                // Callers receive a plain Exception with the original message and the original's
                // InnerException, not the original exception object itself.
                throw new Exception(ex.Message, ex.InnerException);
            }

        }

        public OracleDataReader LOAD_BY_CODE(string Name, string Name2, string Code, int? App_ID, string Sys_CODE, int? Menu_ID, int COM_ID)
        {
            // The connection, command and parameters are built before the try. An error while
            // adding parameters therefore propagates unchanged; only opening and executing fall
            // under the cleanup below.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.DBP_LOAD_BY_CODE";

            // Every nullable input in this method, strings and ints alike, becomes DBNull.Value
            // when null. For example, Code=null and Name="Sales" bind P_CODE=NULL and
            // P_REPORT_NAME='Sales'.
            _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
            _CODE.Direction = ParameterDirection.Input;
            _CODE.Value = Code == null ? (object)System.DBNull.Value : Code;

            _REPORT_NAME = _cmdCommand.Parameters.Add("P_REPORT_NAME", OracleDbType.Varchar2);
            _REPORT_NAME.Direction = ParameterDirection.Input;
            _REPORT_NAME.Value = Name == null ? (object)System.DBNull.Value : Name;

            // The second name is bound as its own parameter, P_REPORT_NAME2, with the same
            // null-to-DBNull rule.
            _REPORT_NAME2 = _cmdCommand.Parameters.Add("P_REPORT_NAME2", OracleDbType.Varchar2);
            _REPORT_NAME2.Direction = ParameterDirection.Input;
            _REPORT_NAME2.Value = Name2 == null ? (object)System.DBNull.Value : Name2;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = (App_ID == null) ? System.DBNull.Value : (object)App_ID.Value;

            _CAM_RMU_ID = _cmdCommand.Parameters.Add("P_CAM_RMU_ID", OracleDbType.Int32);
            _CAM_RMU_ID.Direction = ParameterDirection.Input;
            _CAM_RMU_ID.Value = (Menu_ID == null) ? System.DBNull.Value : (object)Menu_ID.Value;

            _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
            _CAM_SYS_CODE.Direction = ParameterDirection.Input;
            _CAM_SYS_CODE.Value = Sys_CODE == null ? (object)System.DBNull.Value : Sys_CODE;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = COM_ID;


            // The ref cursor is added last here; with BindByName set, its position in Parameters
            // does not matter.
            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
            _RefCursor.Direction = ParameterDirection.Output;
            _RefCursor.Value = null;

            try
            {
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // The reader is stored in the field and returned after the try. A failure reaches
                // the catch and never returns a reader.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception ex)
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
                throw new Exception(ex.Message, ex.InnerException);
            }
            // Reached only when ExecuteReader succeeded. The caller must close the reader, which
            // also closes the connection.
            return _dtrDataReader;

        }

        public OracleDataReader LOAD_BY_CRITERIA(int ApplicationID, string SystemCode, int? ReportMenuID, string Name, string Code, string USERNAME, int CompanyID, int? ReportType)
        {
            // Runs DBP_LOAD_BY_CRITERIA. ApplicationID and CompanyID are required ints, while menu
            // id, name, code, user and report type may be missing.
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.DBP_LOAD_BY_CRITERIA";


                // Input Parameters
                _CAM_RMU_ID = _cmdCommand.Parameters.Add("P_CAM_RMU_ID", OracleDbType.Int32);
                _CAM_RMU_ID.Direction = ParameterDirection.Input;
                // A null ReportMenuID becomes DBNull.Value; otherwise the int is bound.
                _CAM_RMU_ID.Value = (ReportMenuID == null) ? System.DBNull.Value : (object)ReportMenuID.Value;

                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = ApplicationID;

                _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                // A null SystemCode is sent as string.Empty, not DBNull. Code below follows the
                // same rule, while Name uses DBNull.
                _CAM_SYS_CODE.Value = SystemCode != null ? SystemCode : string.Empty;

                _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                _CODE.Direction = ParameterDirection.Input;
                _CODE.Value = Code != null ? Code : string.Empty;

                _REPORT_NAME = _cmdCommand.Parameters.Add("P_REPORT_NAME", OracleDbType.Varchar2);
                _REPORT_NAME.Direction = ParameterDirection.Input;
                _REPORT_NAME.Value = Name == null ? (object)System.DBNull.Value : Name;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                // IsNullOrEmpty sends both null and "" as DBNull.Value. For example, USERNAME=""
                // gives SQL NULL and USERNAME="u1" gives 'u1'.
                _USERNAME.Value = (string.IsNullOrEmpty(USERNAME)) ? System.DBNull.Value : (object)USERNAME;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CompanyID;

                _Report_Type = _cmdCommand.Parameters.Add("P_REPORT_TYPE", OracleDbType.Int32);
                _Report_Type.Direction = ParameterDirection.Input;
                // Among the reader-returning methods, only this one sends P_REPORT_TYPE. A null
                // ReportType becomes DBNull.Value.
                _Report_Type.Value = (ReportType == null) ? System.DBNull.Value : (object)ReportType.Value;

                // Out Paramters
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // The open reader goes to the caller; closing it closes the connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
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
                throw new Exception(ex.Message, ex.InnerException);
            }

        }

        public OracleDataReader LOAD_REPORTS(int ApplicationID, string SystemCode, int? ReportMenuID, string Name, string Code, string USERNAME, int CompanyID)
        {
            // Runs DBP_LOAD_REPORTS. Its parameters are those of LOAD_BY_CRITERIA without the
            // report type.
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.DBP_LOAD_REPORTS";

                // Input Parameters
                _CAM_RMU_ID = _cmdCommand.Parameters.Add("P_CAM_RMU_ID", OracleDbType.Int32);
                _CAM_RMU_ID.Direction = ParameterDirection.Input;
                _CAM_RMU_ID.Value = (ReportMenuID == null) ? System.DBNull.Value : (object)ReportMenuID.Value;

                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = ApplicationID;

                _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                // Here a null SystemCode, and a null Code below, become DBNull.Value rather than
                // string.Empty as in LOAD_BY_CRITERIA. The two methods map nulls independently.
                _CAM_SYS_CODE.Value = SystemCode == null ? (object)System.DBNull.Value : SystemCode;

                _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                _CODE.Direction = ParameterDirection.Input;
                _CODE.Value = Code == null ? (object)System.DBNull.Value : Code;

                _REPORT_NAME = _cmdCommand.Parameters.Add("P_REPORT_NAME", OracleDbType.Varchar2);
                _REPORT_NAME.Direction = ParameterDirection.Input;
                _REPORT_NAME.Value = Name == null ? (object)System.DBNull.Value : Name;


                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                // Both null and empty USERNAME are sent as SQL NULL.
                _USERNAME.Value = (string.IsNullOrEmpty(USERNAME)) ? System.DBNull.Value : (object)USERNAME;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CompanyID;

                // Out Paramters
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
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
                throw new Exception(ex.Message, ex.InnerException);
            }

        }

        public OracleDataReader LoadUnAuthorizedReports(int GroupId, int ReportMenuID, string ReportCode, int COM_ID)
        {
            // Runs LOAD_UNAUTHORIZED_REPORTS for a group, a menu and an optional report code.
            // Setup happens before the try, so only opening and executing reach the cleanup below.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.LOAD_UNAUTHORIZED_REPORTS";

            // P_GROUP_ID is not kept in a field. Its Value is set through the collection indexer
            // by name, which finds the parameter just added.
            _cmdCommand.Parameters.Add("P_GROUP_ID", OracleDbType.Int32).Direction = ParameterDirection.Input;
            _cmdCommand.Parameters["P_GROUP_ID"].Value = GroupId;

            // The field _CAM_RMU_ID is reused here under the procedure name P_REP_MENU_ID.
            // ReportMenuID is a plain int, so it is always sent.
            _CAM_RMU_ID = _cmdCommand.Parameters.Add("P_REP_MENU_ID", OracleDbType.Int32);
            _CAM_RMU_ID.Direction = ParameterDirection.Input;
            _CAM_RMU_ID.Value = ReportMenuID;

            _CODE = _cmdCommand.Parameters.Add("P_RPT_CODE", OracleDbType.Varchar2);
            _CODE.Direction = ParameterDirection.Input;
            // Bound as P_RPT_CODE. Both null and empty codes become DBNull.Value.
            _CODE.Value = string.IsNullOrEmpty(ReportCode) ? (object)System.DBNull.Value : ReportCode;


            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = COM_ID;

            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
            _RefCursor.Direction = ParameterDirection.Output;
            _RefCursor.Value = null;

            try
            {
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // The open reader goes to the caller; closing it also closes the connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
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
                throw new Exception(ex.Message, ex.InnerException);
            }

        }

        public OracleDataReader LoadUnAuthorizedReportsCloud(int TemplateID, int ReportMenuID, int COM_ID)
        {
            // Takes a template id instead of a group id and sends no report code. Otherwise it
            // follows LoadUnAuthorizedReports: same parameter pattern, reader ownership and
            // cleanup.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.LOAD_UNAUTHORIZED_REPORTSCLOUD";

            // The template id is set through the collection indexer by name, like P_GROUP_ID in
            // LoadUnAuthorizedReports.
            _cmdCommand.Parameters.Add("P_TEMPLATE_ID", OracleDbType.Int32).Direction = ParameterDirection.Input;
            _cmdCommand.Parameters["P_TEMPLATE_ID"].Value = TemplateID;

            _CAM_RMU_ID = _cmdCommand.Parameters.Add("P_REP_MENU_ID", OracleDbType.Int32);
            _CAM_RMU_ID.Direction = ParameterDirection.Input;
            _CAM_RMU_ID.Value = ReportMenuID;


            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = COM_ID;

            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
            _RefCursor.Direction = ParameterDirection.Output;
            _RefCursor.Value = null;

            try
            {
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // The open reader goes to the caller; closing it also closes the connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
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
                throw new Exception(ex.Message, ex.InnerException);
            }

        } 

        public string Delete(string CODE, int COM_ID)
        {
            // Calls DBPKG_CORE_MODULES.CAM_REPORTS_Delete and returns the procedure's message text
            // instead of throwing on it. DeleteReport calls a procedure of the same name in
            // DBPKG_MODULES_BUSINESS and throws instead.
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REPORTS_Delete";


                _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                _CODE.Direction = ParameterDirection.Input;
                _CODE.Value = CODE;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;


                // The message comes back as a fixed-length Char output whose buffer Size is 200
                // characters.
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Char);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 200;
                _ERR_MSG.Value = null;
                

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _cmdCommand.ExecuteNonQuery();
                 // The raw output Value is turned into the returned string by
                 // UtilitiesDAL.GetOutputParameter. How a NULL message is represented depends on
                 // that method.
                 string errMsg = JalvoTro.DAL.UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERR_MSG"].Value);
                // ExecuteNonQuery leaves the connection open, so it is closed here before
                // returning.
                _conConnection.Close();
                return errMsg;

               
            }
            catch (Exception ex)
            {


                // The new exception's message is whatever LogLibrary.WriteErrorLog returns for ex.
                // The original's InnerException is kept as the inner exception.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);

            }
        }

        public Hashtable GetReportParameter(int ConnectionType, string CompanySymbol, string ReportName)
        {
            // Returns the input parameters of a report procedure, looked up by company symbol and
            // report name, keyed 0, 1, 2 and so on. The table is empty when either name is missing
            // or fails IsValidIdentifier.
            Hashtable hashtablParameter = new Hashtable();

            //Connection String
            _conConnection = new OracleConnection();
            // The int is cast to ApplicationsEnum without a range check. A value that matches no
            // case leaves the connection with its default ConnectionString.
            switch ((ApplicationsEnum)ConnectionType)
            {
                // Cases routed through GetConnectionString get their password decrypted. Cases
                // routed through GetUn_EncryptedConnectionString use the configured text as
                // stored.
                case ApplicationsEnum.GeneralInsurance:

                    _conConnection.ConnectionString = GetConnectionString("GeneralInsurance");
                    break;
                case ApplicationsEnum.IslamicInsurance:

                    _conConnection.ConnectionString = GetConnectionString("IslamicInsurance");
                    break;
                case ApplicationsEnum.LifeInsurance:

                    _conConnection.ConnectionString = GetConnectionString("LifeInsurance");
                    break;
                case ApplicationsEnum.MedicalInsurance:

                    _conConnection.ConnectionString = GetConnectionString("MedicalInsurance");
                    break;
                case ApplicationsEnum.ERP:

                    _conConnection.ConnectionString = GetConnectionString("ERP");
                    break;
                case ApplicationsEnum.Financial:

                    _conConnection.ConnectionString = GetConnectionString("Financial");
                    break;
                case ApplicationsEnum.Fleet:

                    _conConnection.ConnectionString = GetConnectionString("Fleet");
                    break;
                case ApplicationsEnum.TravelInsurance:

                    _conConnection.ConnectionString = GetConnectionString("TravelInsurance");
                    break;


                // HR_Payroll, LawFirm, AuditTrail, CRM, PM, ServicesBilling, Sales/POS and the
                // later cases read their strings unchanged, with no decryption.
                case ApplicationsEnum.HR_Payroll:

                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("HR_Payroll");
                    break;

                case ApplicationsEnum.LawFirm:

                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("LawFirm");
                    break;

                case ApplicationsEnum.AuditTrail:

                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("AuditTrail");
                    break;

                case ApplicationsEnum.CareNet:

                    _conConnection.ConnectionString = GetConnectionString("CareNet");
                    break;

                case ApplicationsEnum.eInsurance:

                    _conConnection.ConnectionString = GetConnectionString("eInsurance");
                    break;
                // The configuration key does not always match the enum name: iCore3 reads "Core"
                // (or "Core_RPT").
                case ApplicationsEnum.iCore3:

                    _conConnection.ConnectionString = GetConnectionString("Core");
                    break;

                case ApplicationsEnum.CRM:

                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("CRM");
                    break;

                case ApplicationsEnum.PM:

                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("PM");
                    break;

                case ApplicationsEnum.IMS:

                    _conConnection.ConnectionString = GetConnectionString("IMS");
                    break;
                // ServicesBilling reads the "Invoice" key.
                case ApplicationsEnum.ServicesBilling:

                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("Invoice");
                    break;
                case ApplicationsEnum.Communication:

                    _conConnection.ConnectionString = GetConnectionString("Communication");
                    break;
                case ApplicationsEnum.Logging:

                    _conConnection.ConnectionString = GetConnectionString("Logging");
                    break;
                // Sales falls through to POS, so both use the "SalesOrder" key.
                case ApplicationsEnum.Sales:
                case ApplicationsEnum.POS:

                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("SalesOrder");
                    break;
                case ApplicationsEnum.MailDelivery:

                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("MailDelivery");
                    break;
                case ApplicationsEnum.SchoolManagement:

                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("SchoolManagement");
                    break;

                case ApplicationsEnum.AcademiaAdmin:

                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("AcademiaAdmin");
                    break;

                case ApplicationsEnum.InsuranceCustomerPortal:

                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("InsuranceCustomerPortal");
                    break;

                case ApplicationsEnum.InsuranceSharedSetup:

                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("InsuranceSharedSetup");
                    break;

                case ApplicationsEnum.SharedReinsurance:

                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("SharedReinsurance");
                    break;
                case ApplicationsEnum.CreditInsurance:

                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("CreditInsurance");
                    break;

            }

            // The command is created after the switch, so it always uses the connection configured
            // above.
            _cmdCommand = new OracleCommand();
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;

           
            // Both names must be non-empty and match IsValidIdentifier. CompanySymbol is checked
            // as given, while ReportName is checked after Trim. So " RPT1 " passes as a report
            // name, but " ABC" fails as a company symbol.
            if (!string.IsNullOrEmpty(CompanySymbol) && !string.IsNullOrEmpty(ReportName)
                && IsValidIdentifier(CompanySymbol) && IsValidIdentifier(ReportName.Trim()))
            {
                // The procedure name is built from the two checked pieces. For example,
                // CompanySymbol "abc" and ReportName " RPT_SALES " give
                // "DBPK_ABC_REPORTS.RPT_SALES".
                _cmdCommand.CommandText = "DBPK_" + CompanySymbol.ToUpper() + "_REPORTS." + ReportName.Trim();
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // DeriveParameters fills the command's Parameters with the procedure's declared
                // arguments, read from the database. It needs the connection opened by the call
                // above.
                OracleCommandBuilder.DeriveParameters(_cmdCommand);
                // The procedure itself is never executed, so the connection is closed as soon as
                // the parameter list is known.
                _conConnection.Close();

                // intIndex counts only the parameters that are kept. The keys therefore run from 0
                // to Count-1 with no gaps, even when skipped parameters sit between them.
                int intIndex = 0;
                foreach (OracleParameter parameter in _cmdCommand.Parameters)
                {
                    // Only IN and IN OUT arguments are listed; OUT and return values are left out.
                    if (parameter.Direction == ParameterDirection.Input || parameter.Direction == ParameterDirection.InputOutput)
                    {
                        // P_LANG and P_REF_CURSOR are skipped whatever their case. ToUpper means
                        // "p_lang" is skipped too.
                        if (parameter.ParameterName.ToUpper() != "P_LANG" && parameter.ParameterName.ToUpper() != "P_REF_CURSOR")
                        {
                            // Each entry stores the name and type joined by "$". For example,
                            // P_LANG, P_FROM_DATE as a Date input and an output P_REF_CURSOR give
                            // {0: "P_FROM_DATE$Date"}.
                            hashtablParameter.Add(intIndex, parameter.ParameterName + "$" + parameter.OracleDbType);
                            intIndex = intIndex + 1;
                        }
                    }
                }

            }
            // The table is empty when validation failed and no database call was made, and also
            // when every argument was filtered out.
            return hashtablParameter;
        }

        private bool IsValidIdentifier(string name)
        {
            // The name must start with an ASCII letter and may then contain only letters, digits,
            // '_', '$' and '#'. "RPT_1" passes; "1RPT", "A.B" and "A B" fail, so neither piece can
            // add a dot, space or quote to the built procedure name.
            return System.Text.RegularExpressions.Regex.IsMatch(name, "^[A-Za-z][A-Za-z0-9_$#]*$");
        }

        private string GetConnectionString(string ConnectionKey)
        {
            string sCon;
            // A report-specific entry named key + "_RPT" takes precedence. For example, "ERP_RPT"
            // is used when configured, and otherwise "ERP".
            ConnectionStringSettings SettingReport = ConfigurationManager.ConnectionStrings[ConnectionKey + "_RPT"];

            if (SettingReport != null)
            {
                sCon = SettingReport.ConnectionString;
            }
            else
            {
                // If neither entry exists, the indexer yields null and reading ConnectionString
                // throws a NullReferenceException to the caller.
                sCon = ConfigurationManager.ConnectionStrings[ConnectionKey].ConnectionString;
            }            
            // The search runs on a lower-cased copy, so "Password=" and "PASSWORD=" both match.
            // The index is then used on the original text, and 9 is the length of "password=". For
            // example, "User Id=u;Password=XYZ;" gives a start just after "Password=".
            int intStrat = sCon.ToLower().IndexOf("password=") + 9;
            // The password runs up to the next ';', or to the end of the string if none follows.
            int intEnd = sCon.IndexOf(";", intStrat);            
            if (intEnd < 0)
                intEnd = sCon.Length;
            // The substring between start and end is the stored password text. With the example
            // above, that is "XYZ".
            string decText = sCon.Substring(intStrat, intEnd - intStrat);
            // CRYPTO.Decrypt turns the stored text into the value placed in the returned string.
            decText=CRYPTO.Decrypt(decText);
            // The stored password text in sCon is replaced by the decrypted value. The rest of the
            // connection string is returned as configured.
            return sCon.Replace(sCon.Substring(intStrat, intEnd - intStrat), decText);
        }

        private string GetUn_EncryptedConnectionString(string ConnectionKey)
        {
            // Uses the same "_RPT"-first lookup as GetConnectionString, but returns the configured
            // text without touching the password. A missing key throws in the same way.
            string sCon;
            ConnectionStringSettings SettingReport = ConfigurationManager.ConnectionStrings[ConnectionKey + "_RPT"];

            if (SettingReport != null)
            {
                sCon = SettingReport.ConnectionString;
            }
            else
            {
                sCon = ConfigurationManager.ConnectionStrings[ConnectionKey].ConnectionString;
            }            
            return sCon;
        }

              
        //'Searches in Reports based on criteria'
        public DataSet SearchReports(int ApplicationID, int? ReportMenuID, string ReportCode, int COM_ID)
        {
            // The objects are created into the fields before the try. The using blocks below
            // dispose those same objects on every exit from them, including the return.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dataReports = new DataSet();
                        // A new adapter per call, stored in the shared field.
                        _dataAdapter = new OracleDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_REPORTS_SEARCH";


                        // Input Parameters

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = ApplicationID;

                        _CAM_RMU_ID = _cmdCommand.Parameters.Add("P_CAM_RMU_ID", OracleDbType.Int32);
                        _CAM_RMU_ID.Direction = ParameterDirection.Input;
                        // Boxing a nullable that has a value boxes the underlying int, so the
                        // parameter receives a plain int or DBNull.Value.
                        _CAM_RMU_ID.Value = ReportMenuID.HasValue ? (object)ReportMenuID : System.DBNull.Value;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                        _CODE.Direction = ParameterDirection.Input;
                        // Both null and empty codes are sent as SQL NULL.
                        _CODE.Value = (string.IsNullOrEmpty(ReportCode)) ? System.DBNull.Value : (object)ReportCode;


                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        // Out Paramters
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Fill reads the rows of the ref cursor output into a table of
                        // dataReports. An empty result gives a table with no rows rather than an
                        // error.
                        _dataAdapter.Fill(dataReports);

                        _conConnection.Close();
                        // Returning from inside the using blocks still disposes the command and
                        // then the connection.
                        return dataReports;
                    }
                }
            }
            catch (Exception ex)
            {
                // The new exception carries the text returned by LogLibrary.WriteErrorLog and the
                // original's InnerException.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        //'Inserts a record in Report Table'
        public string Insert(string CODE, string REPORT_NAME, string REPORT_NAME2, int REPORT_ORDER, int CAM_RMU_ID, string DESCRIPTION, int? IS_ATTACHMENT, string ATTACHMENT_NAME, string DEFAULT_PRINTER, int IS_WRITABLE_REPORT, int? CAM_APP_ID, int REP_ID, string SYS_CODE, string Countries, int COM_ID)
        {
            // Runs DBPKG_CORE_MODULES.CAM_REPORTS_INSERT and returns the value of P_CODE after
            // execution. Any error message from the procedure becomes an exception.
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REPORTS_INSERT";

                        // Two output buffers of 400 characters: P_ERROR_CODE and P_ERROR_MSG. Only
                        // P_ERROR_MSG is examined after execution.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 400;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 400;

                        // Input Parameters
                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _REPORT_NAME = _cmdCommand.Parameters.Add("P_REPORT_NAME", OracleDbType.Varchar2);
                        _REPORT_NAME.Direction = ParameterDirection.Input;
                        _REPORT_NAME.Value = REPORT_NAME;

                        _REPORT_NAME2 = _cmdCommand.Parameters.Add("P_REPORT_NAME2", OracleDbType.Varchar2);
                        _REPORT_NAME2.Direction = ParameterDirection.Input;
                        // REPORT_NAME2 and DESCRIPTION become DBNull only when null.
                        // ATTACHMENT_NAME and DEFAULT_PRINTER below also treat "" as NULL, so ""
                        // is sent as "" for the first two but as NULL for the last two.
                        _REPORT_NAME2.Value = REPORT_NAME2 == null ? (object)System.DBNull.Value : REPORT_NAME2;

                        _REPORT_ORDER = _cmdCommand.Parameters.Add("P_REPORT_ORDER", OracleDbType.Int32);
                        _REPORT_ORDER.Direction = ParameterDirection.Input;
                        _REPORT_ORDER.Value = REPORT_ORDER;

                        _CAM_RMU_ID = _cmdCommand.Parameters.Add("P_CAM_RMU_ID", OracleDbType.Int32);
                        _CAM_RMU_ID.Direction = ParameterDirection.Input;
                        _CAM_RMU_ID.Value = CAM_RMU_ID;

                        _DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", OracleDbType.Varchar2);
                        _DESCRIPTION.Direction = ParameterDirection.Input;
                        _DESCRIPTION.Value = DESCRIPTION == null ? (object)System.DBNull.Value : DESCRIPTION;

                        _IS_ATTACHMENT = _cmdCommand.Parameters.Add("P_IS_ATTACHMENT", OracleDbType.Int32);
                        _IS_ATTACHMENT.Direction = ParameterDirection.Input;
                        // A null IS_ATTACHMENT is sent as DBNull.Value; otherwise its int is sent.
                        _IS_ATTACHMENT.Value = (IS_ATTACHMENT == null) ? System.DBNull.Value : (object)IS_ATTACHMENT.Value;

                        _ATTACHMENT_NAME = _cmdCommand.Parameters.Add("P_ATTACHMENT_NAME", OracleDbType.Varchar2);
                        _ATTACHMENT_NAME.Direction = ParameterDirection.Input;
                        _ATTACHMENT_NAME.Value = (string.IsNullOrEmpty(ATTACHMENT_NAME)) ? System.DBNull.Value : (object)ATTACHMENT_NAME;

                        _DEFAULT_PRINTER = _cmdCommand.Parameters.Add("P_DEFAULT_PRINTER", OracleDbType.Varchar2);
                        _DEFAULT_PRINTER.Direction = ParameterDirection.Input;
                        _DEFAULT_PRINTER.Value = (string.IsNullOrEmpty(DEFAULT_PRINTER)) ? System.DBNull.Value : (object)DEFAULT_PRINTER;

                        _IS_WRITABLE_REPORT = _cmdCommand.Parameters.Add("P_IS_WRITABLE_REPORT", OracleDbType.Int32);
                        _IS_WRITABLE_REPORT.Direction = ParameterDirection.Input;
                        _IS_WRITABLE_REPORT.Value = IS_WRITABLE_REPORT;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        // CAM_APP_ID is assigned as the nullable itself, without the explicit
                        // DBNull mapping used for IS_ATTACHMENT.
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _REP_ID = _cmdCommand.Parameters.Add("P_REPORT_TYPE", OracleDbType.Int32);
                        _REP_ID.Direction = ParameterDirection.Input;
                        // REP_ID is sent to the procedure as P_REPORT_TYPE.
                        _REP_ID.Value = REP_ID;

                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        _CAM_SYS_CODE.Value = SYS_CODE;

                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", OracleDbType.NVarchar2);
                        _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                        // Countries is sent as a single NVarchar2 value in P_CRG_CNT_CODE.
                        _CRG_CNT_CODE.Value = Countries;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The returned code is read back from the P_CODE parameter once the
                        // procedure has run.
                        string reportCode = _cmdCommand.Parameters["P_CODE"].Value.ToString();
                        // An ODP.NET string output holding SQL NULL prints as the text "null".
                        // That text is what marks success here.
                        var errMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        // Any other text, even an empty one, counts as a failure message. For
                        // example, "null" returns reportCode, while "Duplicate code" throws with
                        // that message.
                        if (errMsg != null && errMsg != "null")
                        {
                            _conConnection.Close();
                            // This exception is caught by the catch below and rewrapped. The final
                            // exception's InnerException is null because this one has none.
                            throw new Exception(errMsg.ToString());
                        }
                        _conConnection.Close();
                        return reportCode;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, including the procedure's own message, passes through
                // LogLibrary.WriteErrorLog, whose return value becomes the message.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        //'Loads a specific record in Report Table'
        public void Load(ref string CODE, ref string REPORT_NAME, ref string REPORT_NAME2, ref int REPORT_ORDER, ref int CAM_RMU_ID, ref string DESCRIPTION, ref int? IS_ATTACHMENT, ref string ATTACHMENT_NAME, ref string DEFAULT_PRINTER, ref int IS_WRITABLE_REPORT, ref int? CAM_APP_ID, ref string CAM_SYS, ref int COM_ID, ref int REP_ID, ref string Countries)
        {
            // Fills the ref arguments from the first row returned by CAM_REPORTS_Load for CODE and
            // COM_ID. When no row matches, the arguments keep the values the caller passed.
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REPORTS_Load";

                // Input Parameters

                _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                _CODE.Direction = ParameterDirection.Input;
                // CODE and COM_ID serve both as the lookup key going in and as fields overwritten
                // from the row coming out.
                _CODE.Value = CODE;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;
                
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // CloseConnection ties the connection's lifetime to this reader, which is closed
                // before the method returns.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                if (_dtrDataReader.HasRows)
                {
                    // Only the first row is read; any further rows are ignored.
                    _dtrDataReader.Read();

                    // Convert.ToString turns a NULL CODE into "" rather than null.
                    CODE = Convert.ToString(_dtrDataReader["CODE"]);
                    REPORT_NAME = Convert.ToString(_dtrDataReader["REPORT_NAME"]);
                    // The optional text columns (REPORT_NAME2, DESCRIPTION, ATTACHMENT_NAME,
                    // DEFAULT_PRINTER, CAM_SYS_CODE, CRG_CNT_CODE) become "" when NULL. A non-NULL
                    // value must be a string for the cast to succeed.
                    REPORT_NAME2 = (_dtrDataReader["REPORT_NAME2"] != DBNull.Value) ? (string)_dtrDataReader["REPORT_NAME2"] : "";
                    // REPORT_ORDER, CAM_RMU_ID and CRG_COM_ID are converted without a NULL check.
                    // Convert.ToInt32 on DBNull throws InvalidCastException, which the catch below
                    // rewraps.
                    REPORT_ORDER = Convert.ToInt32(_dtrDataReader["REPORT_ORDER"]);
                    CAM_RMU_ID = Convert.ToInt32(_dtrDataReader["CAM_RMU_ID"]);
                    DESCRIPTION = (_dtrDataReader["DESCRIPTION"] != DBNull.Value) ? (string)_dtrDataReader["DESCRIPTION"] : "";
                    // A NULL IS_ATTACHMENT becomes 0, not null, even though the argument is
                    // nullable.
                    IS_ATTACHMENT = (_dtrDataReader["IS_ATTACHMENT"] != DBNull.Value) ? Convert.ToInt32(_dtrDataReader["IS_ATTACHMENT"]) : (int?)0;
                    ATTACHMENT_NAME = (_dtrDataReader["ATTACHMENT_NAME"] != DBNull.Value) ? (string)_dtrDataReader["ATTACHMENT_NAME"] : "";
                    DEFAULT_PRINTER = (_dtrDataReader["DEFAULT_PRINTER"] != DBNull.Value) ? (string)_dtrDataReader["DEFAULT_PRINTER"] : "";
                    IS_WRITABLE_REPORT = (_dtrDataReader["IS_WRITABLE_REPORT"] != DBNull.Value) ? Convert.ToInt32(_dtrDataReader["IS_WRITABLE_REPORT"]) : 0;
                    // CAM_APP_ID is the one numeric field that comes back as null when the column
                    // is NULL.
                    CAM_APP_ID = (_dtrDataReader["CAM_APP_ID"] == DBNull.Value) ? (int?)null : Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                    CAM_SYS = (_dtrDataReader["CAM_SYS_CODE"] != DBNull.Value) ? (string)_dtrDataReader["CAM_SYS_CODE"] : "";
                    COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                    // A NULL REPORT_TYPE becomes -1. For example, NULL gives REP_ID=-1 and 3 gives
                    // REP_ID=3.
                    REP_ID = Convert.ToInt32(_dtrDataReader["REPORT_TYPE"] == DBNull.Value ? -1 : Convert.ToInt32(_dtrDataReader["REPORT_TYPE"]));
                    Countries = (_dtrDataReader["CRG_CNT_CODE"] != DBNull.Value) ? (string)_dtrDataReader["CRG_CNT_CODE"] : "";

                }
                // Closing the reader also closes the connection because of CloseConnection. The
                // explicit connection Close and Dispose follow.
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();
                _conConnection.Close();
                _conConnection.Dispose();
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
            
        }
        //'Loads all records in Report Table'
        public OracleDataReader LoadAll()
        {
            // Runs CAM_REPORTS_Load_All with no filters and returns the open reader. The caller
            // must close it, which also closes the connection.
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REPORTS_Load_All";

                // Out Paramters
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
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
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
       
       
        
        //'Updates a record in Report Table'
        public void Update(string CODE, string REPORT_NAME, string REPORT_NAME2, int REPORT_ORDER, int CAM_RMU_ID, string DESCRIPTION, int? IS_ATTACHMENT, string ATTACHMENT_NAME, string DEFAULT_PRINTER, int IS_WRITABLE_REPORT, int? CAM_APP_ID, int REP_ID,
                            string CAM_SYS_CODE, string Countries, int COM_ID)
        {
            // Runs DBPKG_CORE_MODULES.CAM_REPORTS_Update with the same parameter set and null
            // rules as Insert. It returns nothing and throws when the procedure reports a message.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            // Declared outside the try, but only read inside it.
            string errMsg = null;

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REPORTS_Update";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 400;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 400;

                        // Input Parameters
                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _REPORT_NAME = _cmdCommand.Parameters.Add("P_REPORT_NAME", OracleDbType.Varchar2);
                        _REPORT_NAME.Direction = ParameterDirection.Input;
                        _REPORT_NAME.Value = REPORT_NAME;

                        _REPORT_NAME2 = _cmdCommand.Parameters.Add("P_REPORT_NAME2", OracleDbType.Varchar2);
                        _REPORT_NAME2.Direction = ParameterDirection.Input;
                        // As in Insert, only a null REPORT_NAME2 becomes DBNull.Value, while an
                        // empty one is sent as "".
                        _REPORT_NAME2.Value =REPORT_NAME2 == null ? (object)System.DBNull.Value : REPORT_NAME2;

                        _REPORT_ORDER = _cmdCommand.Parameters.Add("P_REPORT_ORDER", OracleDbType.Int32);
                        _REPORT_ORDER.Direction = ParameterDirection.Input;
                        _REPORT_ORDER.Value = REPORT_ORDER;

                        _CAM_RMU_ID = _cmdCommand.Parameters.Add("P_CAM_RMU_ID", OracleDbType.Int32);
                        _CAM_RMU_ID.Direction = ParameterDirection.Input;
                        _CAM_RMU_ID.Value = CAM_RMU_ID;

                        _DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", OracleDbType.Varchar2);
                        _DESCRIPTION.Direction = ParameterDirection.Input;
                        _DESCRIPTION.Value = DESCRIPTION == null ? (object)System.DBNull.Value : DESCRIPTION;

                        _IS_ATTACHMENT = _cmdCommand.Parameters.Add("P_IS_ATTACHMENT", OracleDbType.Int32);
                        _IS_ATTACHMENT.Direction = ParameterDirection.Input;
                        _IS_ATTACHMENT.Value = (IS_ATTACHMENT == null) ? System.DBNull.Value : (object)IS_ATTACHMENT.Value;

                        _ATTACHMENT_NAME = _cmdCommand.Parameters.Add("P_ATTACHMENT_NAME", OracleDbType.Varchar2);
                        _ATTACHMENT_NAME.Direction = ParameterDirection.Input;
                        // Both null and "" are sent as SQL NULL for ATTACHMENT_NAME and
                        // DEFAULT_PRINTER.
                        _ATTACHMENT_NAME.Value = (string.IsNullOrEmpty(ATTACHMENT_NAME)) ? System.DBNull.Value : (object)ATTACHMENT_NAME;

                        _DEFAULT_PRINTER = _cmdCommand.Parameters.Add("P_DEFAULT_PRINTER", OracleDbType.Varchar2);
                        _DEFAULT_PRINTER.Direction = ParameterDirection.Input;
                        _DEFAULT_PRINTER.Value = (string.IsNullOrEmpty(DEFAULT_PRINTER)) ? System.DBNull.Value : (object)DEFAULT_PRINTER;

                        _IS_WRITABLE_REPORT = _cmdCommand.Parameters.Add("P_IS_WRITABLE_REPORT", OracleDbType.Int32);
                        _IS_WRITABLE_REPORT.Direction = ParameterDirection.Input;
                        _IS_WRITABLE_REPORT.Value = IS_WRITABLE_REPORT;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _REP_ID = _cmdCommand.Parameters.Add("P_REPORT_TYPE", OracleDbType.Int32);
                        _REP_ID.Direction = ParameterDirection.Input;
                        // REP_ID is sent as P_REPORT_TYPE.
                        _REP_ID.Value = REP_ID;

                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        _CAM_SYS_CODE.Value = CAM_SYS_CODE;

                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", OracleDbType.NVarchar2);
                        _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = Countries;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The text "null" means the procedure left P_ERROR_MSG as SQL NULL.
                        errMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        // Any other text is thrown as a failure message and then rewrapped by the
                        // catch below, whose message comes from LogLibrary.WriteErrorLog.
                        if (errMsg != null && errMsg != "null")
                        {
                            _conConnection.Close();
                            throw new Exception(errMsg.ToString());
                        }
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
        
       

        public string InsertBillReport(string CODE, string REPORT_NAME, string REPORT_NAME2, int REPORT_ORDER, string Created_by, DateTime Creation_Date, int COM_ID,
                                        string SYS_ID, int APP_ID,int REP_ID,string Countries)
        {
            // Runs IDPKG_REPORTS_MANAGER.INS_CAM_REPORTS, which also takes creator, creation date,
            // application, system, report type and countries. It returns the message text, which
            // on success is always "null".
            try
            {
                string errMsg = null;
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_REPORTS_MANAGER.INS_CAM_REPORTS";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 400;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 400;

                // Input Parameters
                _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                _CODE.Direction = ParameterDirection.Input;
                _CODE.Value = CODE;

                _REPORT_NAME = _cmdCommand.Parameters.Add("P_REPORT_NAME", OracleDbType.Varchar2);
                _REPORT_NAME.Direction = ParameterDirection.Input;
                _REPORT_NAME.Value = REPORT_NAME;

                _REPORT_NAME2 = _cmdCommand.Parameters.Add("P_REPORT_NAME2", OracleDbType.Varchar2);
                _REPORT_NAME2.Direction = ParameterDirection.Input;
                _REPORT_NAME2.Value = REPORT_NAME2 == null ? (object)System.DBNull.Value : REPORT_NAME2;

                _REPORT_ORDER = _cmdCommand.Parameters.Add("P_REPORT_ORDER", OracleDbType.Int32);
                _REPORT_ORDER.Direction = ParameterDirection.Input;
                _REPORT_ORDER.Value = REPORT_ORDER;

                _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                _CREATED_BY.Direction = ParameterDirection.Input;
                _CREATED_BY.Value = Created_by;

                // Typed OracleDbType.Date, so the DateTime is sent as an Oracle DATE.
                _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                _CREATION_DATE.Direction = ParameterDirection.Input;
                _CREATION_DATE.Value = Creation_Date;

                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                // APP_ID is a plain int here, so it is always sent, unlike the nullable CAM_APP_ID
                // in Insert.
                _CAM_APP_ID.Value = APP_ID;

                _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.NVarchar2);
                _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                _CAM_SYS_CODE.Value = SYS_ID;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                _REP_ID = _cmdCommand.Parameters.Add("P_REPORT_TYPE", OracleDbType.Int32);
                _REP_ID.Direction = ParameterDirection.Input;
                _REP_ID.Value = REP_ID;

                _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", OracleDbType.NVarchar2);
                _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                _CRG_CNT_CODE.Value = Countries;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _cmdCommand.ExecuteNonQuery();
                // The text "null" marks success, exactly as in Insert.
                errMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                if (errMsg != null && errMsg != "null")
                {
                    _conConnection.Close();
                    throw new Exception(errMsg.ToString());
                }
                _conConnection.Close();
                // Reached only when errMsg equals "null", so that is the value returned.
                return errMsg;
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog( ex), ex.InnerException);
            }
        }

        public void UpdateBillReport(string CODE, string REPORT_NAME, string REPORT_NAME2, int REPORT_ORDER, string Modify_BY, DateTime Modification_Date, int APP_ID,
                                            string SYS_ID, int COM_ID,int REP_ID,string Countries,int OLD_COM_ID)
        {
            // Runs IDPKG_REPORTS_MANAGER.UPD_CAM_REPORTS with modifier, modification date and both
            // the new and the previous company id. It throws when the procedure reports a message.
            try
            {
                string errMsg = null;
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_REPORTS_MANAGER.UPD_CAM_REPORTS";


                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                // The output buffers here are 500 characters, against 400 in the other write
                // methods.
                _ERR_CODE.Size = 500;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 500;

                // Input Parameters
                _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                _CODE.Direction = ParameterDirection.Input;
                _CODE.Value = CODE;

                _REPORT_NAME = _cmdCommand.Parameters.Add("P_REPORT_NAME", OracleDbType.Varchar2);
                _REPORT_NAME.Direction = ParameterDirection.Input;
                _REPORT_NAME.Value = REPORT_NAME;

                _REPORT_NAME2 = _cmdCommand.Parameters.Add("P_REPORT_NAME2", OracleDbType.Varchar2);
                _REPORT_NAME2.Direction = ParameterDirection.Input;
                _REPORT_NAME2.Value = REPORT_NAME2 == null ? (object)System.DBNull.Value : REPORT_NAME2;

                _REPORT_ORDER = _cmdCommand.Parameters.Add("P_REPORT_ORDER", OracleDbType.Int32);
                _REPORT_ORDER.Direction = ParameterDirection.Input;
                _REPORT_ORDER.Value = REPORT_ORDER;

               
                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = APP_ID;

                _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.NVarchar2);
                _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                _CAM_SYS_CODE.Value = SYS_ID;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", OracleDbType.Varchar2);
                _MODIFIED_BY.Direction = ParameterDirection.Input;
                _MODIFIED_BY.Value = Modify_BY;

                _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", OracleDbType.Date);
                _MODIFICATION_DATE.Direction = ParameterDirection.Input;
                _MODIFICATION_DATE.Value = Modification_Date;

                _REP_ID = _cmdCommand.Parameters.Add("P_REPORT_TYPE", OracleDbType.Int32);
                _REP_ID.Direction = ParameterDirection.Input;
                _REP_ID.Value = REP_ID;

                _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", OracleDbType.NVarchar2);
                _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                _CRG_CNT_CODE.Value = Countries;

                _OLD_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID_OLD", OracleDbType.Int32);
                _OLD_CRG_COM_ID.Direction = ParameterDirection.Input;
                // The previous company id goes to P_CRG_COM_ID_OLD, next to the new one in
                // P_CRG_COM_ID.
                _OLD_CRG_COM_ID.Value = OLD_COM_ID;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _cmdCommand.ExecuteNonQuery();
                // The text "null" marks success; any other text is thrown and then rewrapped by
                // the catch.
                errMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                if (errMsg != null && errMsg != "null")
                {
                    _conConnection.Close();
                    throw new Exception(errMsg);
                }
                _conConnection.Close();
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        public void DeleteReport(string CODE, int COM_ID)
        {
            // Runs DBPKG_MODULES_BUSINESS.CAM_REPORTS_DELETE and throws when the procedure returns
            // a message. Delete instead returns the message from its own procedure.
            string errMsg = "";

            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            try
            {
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_REPORTS_DELETE";

                // The message buffer is NVarchar2 with a Size of 200 characters, where Delete uses
                // Char.
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.NVarchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 200;
                _ERR_MSG.Value = null;
                

                _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.NVarchar2);
                _CODE.Direction = ParameterDirection.Input;
                _CODE.Value = CODE;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _cmdCommand.ExecuteNonQuery();

                // An output left as SQL NULL prints as "null". Any other text is treated as a
                // failure.
                errMsg = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                if (errMsg != null && errMsg != "null")
                {
                    // The connection is not closed before this throw; the catch below closes it.
                    throw new Exception(errMsg.ToString());
                }
                _conConnection.Close();
            }
            catch (Exception ex)
            {
                // Closes the connection and disposes the command, then rethrows with the text from
                // LogLibrary.WriteErrorLog.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        #endregion
    }
}
