/*
 * Calls the MySQL stored procedures behind report definitions and hands back their results as open
 * readers, a filled DataSet, output messages, ref arguments or a parameter map. Every public
 * method builds a new connection and command, stores them in the shared instance fields, binds its
 * inputs as typed parameters, runs the procedure after UtilitiesDAL.ProcessConnection, and then
 * reads the result. Each method except GetReportParameter connects through _ConnectionString,
 * which is read from UtilitiesDAL when the object is created. GetReportParameter instead picks a
 * per-application connection string from configuration, derives a named procedure's inputs from
 * the server and returns them as numbered "name$type" entries. Because all calls write the same
 * fields, calls on one instance must not overlap. A reader that a method returns keeps its
 * connection open until the caller closes it.
 */
using System;
using System.Collections;
using System.Data;
using MySql.Data.MySqlClient;
using JalvoTro.DAL;

namespace Modules.DAL.DataBase
{
    /// <summary>
    /// All state lives in instance fields that each public call overwrites, so an instance only
    /// describes the call that ran most recently.
    /// </summary>
    internal class REPORTS_DAL_My_SQL
    {
        /// <summary>
        /// Output parameter for the procedure's error text. Delete and DeleteReport bind it as
        /// P_ERR_MSG; Insert, Update and the bill methods bind it as P_ERROR_MSG.
        /// </summary>
        private MySqlParameter _ERR_MSG;
        /// <summary>
        /// Sent as P_CAM_APP_ID. Some methods send DBNull for a missing value and others always
        /// send a number, depending on whether their argument is nullable.
        /// </summary>
        private MySqlParameter _CAM_APP_ID;
        private MySqlParameter _CAM_SYS_CODE;
        /// <summary>
        /// Bound only by LOAD_BY_CRITERIA and LOAD_REPORTS. In both, a null or empty user name is
        /// sent as DBNull.
        /// </summary>
        private MySqlParameter _USERNAME;
        /// <summary>
        /// Company id. Every procedure call except LoadAll and GetReportParameter's derived command
        /// sends it as P_CRG_COM_ID.
        /// </summary>
        private MySqlParameter _CRG_COM_ID;
        /// <summary>
        /// Bound as P_REPORT_TYPE only by LOAD_BY_CRITERIA. The write methods send their report
        /// type through _REP_ID instead.
        /// </summary>
        private MySqlParameter _Report_Type;

        /// <summary>
        /// Replaced by a new instance at the start of every public method. A second call therefore
        /// drops the reference to the first call's connection, even if a reader returned earlier
        /// still holds it open.
        /// </summary>
        private MySqlConnection _conConnection;
        /// <summary>
        /// Recreated for each call, so parameters never carry over from one procedure to the next.
        /// </summary>
        private MySqlCommand _cmdCommand;
        /// <summary>
        /// The same object is returned to callers by the reader methods. Its CloseConnection
        /// behaviour means the caller's Close also closes the connection.
        /// </summary>
        private MySqlDataReader _dtrDataReader;
        /// <summary>
        /// Used only by SearchReports, which makes a new adapter on each call.
        /// </summary>
        private MySqlDataAdapter _dataAdapter;

        //Application Parameters 
        private MySqlParameter _CODE;
        /// <summary>
        /// The parameter fields from here down only keep references to the parameters last added to
        /// _cmdCommand. Values are read back through _cmdCommand.Parameters by name, not through
        /// these fields.
        /// </summary>
        private MySqlParameter _REPORT_NAME;
        private MySqlParameter _REPORT_NAME2;
        private MySqlParameter _REPORT_ORDER;
        private MySqlParameter _CAM_RMU_ID;
        private MySqlParameter _DESCRIPTION;
        private MySqlParameter _IS_ATTACHMENT;
        private MySqlParameter _ATTACHMENT_NAME;
        private MySqlParameter _DEFAULT_PRINTER;
        private MySqlParameter _IS_WRITABLE_REPORT;
        /// <summary>
        /// Output P_ERROR_CODE, bound by Insert, Update and the two bill methods with no value read
        /// back.
        /// </summary>
        private MySqlParameter _ERR_CODE;
        /// <summary>
        /// The creation fields are bound only by InsertBillReport, and the modification fields only
        /// by UpdateBillReport.
        /// </summary>
        private MySqlParameter _CREATION_DATE;
        private MySqlParameter _CREATED_BY;
        private MySqlParameter _MODIFIED_BY;
        private MySqlParameter _MODIFICATION_DATE;
        /// <summary>
        /// Holds the report type argument, sent under the name P_REPORT_TYPE by Insert, Update,
        /// InsertBillReport and UpdateBillReport.
        /// </summary>
        private MySqlParameter _REP_ID;
        /// <summary>
        /// Country code text sent as P_CRG_CNT_CODE, and read back by Load from the CRG_CNT_CODE
        /// column.
        /// </summary>
        private MySqlParameter _CRG_CNT_CODE;
        /// <summary>
        /// Bound only by UpdateBillReport, as P_CRG_COM_ID_OLD, next to the new company id.
        /// </summary>
        private MySqlParameter _OLD_CRG_COM_ID;

        //Connection String configuration
        private string _ConnectionString = UtilitiesDAL.MySQLConnectionString;
        /// <summary>
        /// Returns an open reader over the rows that the menu-based load procedure finds for the
        /// six filters. The caller must close the reader, and closing it also closes the
        /// connection.
        /// </summary>
        public MySqlDataReader LoadByRepMenueID(int? intRepMenueID, string REP_NAME, string CODE, int? CAM_APP, string CAM_SYS, int COM_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_REPORTS_LOAD_By_RepMenue";

                _CAM_RMU_ID = _cmdCommand.Parameters.Add("P_CAM_RMU_ID", MySqlDbType.Int32);
                _CAM_RMU_ID.Direction = ParameterDirection.Input;
                // A missing menu id is sent as DBNull rather than as 0. For example, null gives
                // DBNull and 7 gives 7.
                _CAM_RMU_ID.Value = intRepMenueID.HasValue ? intRepMenueID.Value : (object)DBNull.Value;

                _REPORT_NAME = _cmdCommand.Parameters.Add("P_REPORT_NAME", MySqlDbType.VarChar);
                _REPORT_NAME.Direction = ParameterDirection.Input;
                // The three string arguments are assigned as given, with no null-to-DBNull step,
                // unlike LOAD_BY_CODE.
                _REPORT_NAME.Value = REP_NAME;

                _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                _CODE.Direction = ParameterDirection.Input;
                _CODE.Value = CODE;

                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = CAM_APP.HasValue ? CAM_APP.Value : (object)DBNull.Value;

                _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                _CAM_SYS_CODE.Value = CAM_SYS;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // COM_ID is a non-nullable int, so a company id is always sent.
                _CRG_COM_ID.Value = COM_ID;

                // The connection must be ready before ExecuteReader. ProcessConnection is the step
                // every method in this class runs just before execution.
                UtilitiesDAL.ProcessConnection(_conConnection);
                // With CommandBehavior.CloseConnection, the reader owns the connection from here
                // on and closes it when it is closed.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return (_dtrDataReader);
            }
            catch (Exception Exp)
            {
                // Cleanup happens only when the connection reached the Open state. If the failure
                // came before it opened, the connection and command are left for the garbage
                // collector.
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

                // Callers receive a plain Exception built from the original's message and inner
                // exception, not the original object. A catch for MySqlException in a caller
                // therefore will not match. Nothing is logged on this path.
                throw new Exception(Exp.Message, Exp.InnerException);
            }
        }

        /// <summary>
        /// Returns an open reader for the code-based load. Any null string or null nullable is sent
        /// as DBNull, and only COM_ID is required. Parameter setup sits outside the try block, so
        /// only the connection and execute steps get the cleanup below.
        /// </summary>
        public MySqlDataReader LOAD_BY_CODE(string Name, string Name2, string Code, int? App_ID, string Sys_CODE, int? Menu_ID, int COM_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_DBP_LOAD_BY_CODE";

            _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
            _CODE.Direction = ParameterDirection.Input;
            // Only null becomes DBNull. An empty string "" is sent as an empty string, which
            // differs from the IsNullOrEmpty checks used elsewhere in this class.
            _CODE.Value = Code == null ? DBNull.Value : (object)Code;

            _REPORT_NAME = _cmdCommand.Parameters.Add("P_REPORT_NAME", MySqlDbType.VarChar);
            _REPORT_NAME.Direction = ParameterDirection.Input;
            _REPORT_NAME.Value = Name == null ? DBNull.Value : (object)Name;

            _REPORT_NAME2 = _cmdCommand.Parameters.Add("P_REPORT_NAME2", MySqlDbType.VarChar);
            _REPORT_NAME2.Direction = ParameterDirection.Input;
            _REPORT_NAME2.Value = Name2 == null ? DBNull.Value : (object)Name2;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            // For example, App_ID = null gives DBNull and App_ID = 3 gives 3. Menu_ID below works
            // the same way.
            _CAM_APP_ID.Value = App_ID.HasValue ? App_ID.Value : (object)DBNull.Value;

            _CAM_RMU_ID = _cmdCommand.Parameters.Add("P_CAM_RMU_ID", MySqlDbType.Int32);
            _CAM_RMU_ID.Direction = ParameterDirection.Input;
            _CAM_RMU_ID.Value = Menu_ID.HasValue ? Menu_ID.Value : (object)DBNull.Value;

            _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
            _CAM_SYS_CODE.Direction = ParameterDirection.Input;
            _CAM_SYS_CODE.Value = Sys_CODE == null ? DBNull.Value : (object)Sys_CODE;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = COM_ID;
            try
            {
                UtilitiesDAL.ProcessConnection(_conConnection);
                // On success the reader is returned after the try block. The connection stays open
                // until the caller closes the reader.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception e)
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

                // The failure is rewrapped as a plain Exception with the same message and inner
                // exception, and is not logged.
                throw new Exception(e.Message, e.InnerException);
            }

            return _dtrDataReader;
        }

        /// <summary>
        /// Returns an open reader for the criteria search. ApplicationID and CompanyID are always
        /// sent. The report menu and report type are optional, and a missing one is sent as DBNull.
        /// </summary>
        public MySqlDataReader LOAD_BY_CRITERIA(int ApplicationID, string SystemCode, int? ReportMenuID, string Name, string Code, string USERNAME, int CompanyID, int? ReportType)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_DBP_LOAD_BY_CRITERIA";

                _CAM_RMU_ID = _cmdCommand.Parameters.Add("P_CAM_RMU_ID", MySqlDbType.Int32);
                _CAM_RMU_ID.Direction = ParameterDirection.Input;
                // A null ReportMenuID becomes DBNull, so the procedure receives no menu filter
                // value.
                _CAM_RMU_ID.Value = ReportMenuID.HasValue ? ReportMenuID.Value : (object)DBNull.Value;

                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = ApplicationID;

                _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                // Here a null SystemCode is sent as "" and not as DBNull. LOAD_REPORTS sends
                // DBNull for the same null input, so the two procedures see different values.
                _CAM_SYS_CODE.Value = SystemCode != null ? SystemCode : string.Empty;

                _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                _CODE.Direction = ParameterDirection.Input;
                // Code follows the same rule as SystemCode: null becomes "". Name, just below,
                // instead sends DBNull for null.
                _CODE.Value = Code != null ? Code : string.Empty;

                _REPORT_NAME = _cmdCommand.Parameters.Add("P_REPORT_NAME", MySqlDbType.VarChar);
                _REPORT_NAME.Direction = ParameterDirection.Input;
                _REPORT_NAME.Value = Name == null ? DBNull.Value : (object)Name;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                _USERNAME.Direction = ParameterDirection.Input;
                // Both null and "" become DBNull. For example, "" gives DBNull and "u1" gives
                // "u1".
                _USERNAME.Value = string.IsNullOrEmpty(USERNAME) ? DBNull.Value : (object)USERNAME;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CompanyID;

                _Report_Type = _cmdCommand.Parameters.Add("P_REPORT_TYPE", MySqlDbType.Int32);
                _Report_Type.Direction = ParameterDirection.Input;
                // P_REPORT_TYPE is bound in this method and in no other reader method. A null
                // value sends DBNull.
                _Report_Type.Value = ReportType.HasValue ? ReportType.Value : (object)DBNull.Value;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return (_dtrDataReader);
            }
            catch (Exception Exp)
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

                // Rewraps with the same message and inner exception and returns nothing, as the
                // other reader methods do.
                throw new Exception(Exp.Message, Exp.InnerException);
            }
        }
        /// <summary>
        /// Takes the same arguments as LOAD_BY_CRITERIA minus the report type, and calls a
        /// different procedure. Here SystemCode and Code are sent as DBNull when null, rather than
        /// as "".
        /// </summary>
        public MySqlDataReader LOAD_REPORTS(int ApplicationID, string SystemCode, int? ReportMenuID, string Name, string Code, string USERNAME, int CompanyID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_DBP_LOAD_REPORTS";

                _CAM_RMU_ID = _cmdCommand.Parameters.Add("P_CAM_RMU_ID", MySqlDbType.Int32);
                _CAM_RMU_ID.Direction = ParameterDirection.Input;
                _CAM_RMU_ID.Value = ReportMenuID.HasValue ? ReportMenuID.Value : (object)DBNull.Value;

                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = ApplicationID;

                _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                // A null value becomes DBNull, and an empty string is sent as it is.
                _CAM_SYS_CODE.Value = SystemCode == null ? DBNull.Value : (object)SystemCode;

                _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                _CODE.Direction = ParameterDirection.Input;
                _CODE.Value = Code == null ? DBNull.Value : (object)Code;

                _REPORT_NAME = _cmdCommand.Parameters.Add("P_REPORT_NAME", MySqlDbType.VarChar);
                _REPORT_NAME.Direction = ParameterDirection.Input;
                _REPORT_NAME.Value = Name == null ? DBNull.Value : (object)Name;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                _USERNAME.Direction = ParameterDirection.Input;
                // As in LOAD_BY_CRITERIA, both null and empty user names send DBNull.
                _USERNAME.Value = string.IsNullOrEmpty(USERNAME) ? DBNull.Value : (object)USERNAME;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CompanyID;

                UtilitiesDAL.ProcessConnection(_conConnection);
                // The caller takes over the reader and, through it, the connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return (_dtrDataReader);
            }
            catch (Exception Exp)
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

                throw new Exception(Exp.Message, Exp.InnerException);
            }
        }

        /// <summary>
        /// Returns an open reader over the procedure that lists unauthorized reports for a group
        /// and menu. The report code is optional.
        /// </summary>
        public MySqlDataReader LoadUnAuthorizedReports(int GroupId, int ReportMenuID, string ReportCode, int COM_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_LOAD_UNAUTHORIZED_REPORTS";

            // The group id goes into a local parameter and not into a field, so no field keeps it
            // after the call.
            var _GROUP_ID = _cmdCommand.Parameters.Add("P_GROUP_ID", MySqlDbType.Int32);
            _GROUP_ID.Direction = ParameterDirection.Input;
            _GROUP_ID.Value = GroupId;

            // The procedure's name for this value is P_REP_MENU_ID, not the P_CAM_RMU_ID used by
            // the load methods, even though the same field holds it.
            _CAM_RMU_ID = _cmdCommand.Parameters.Add("P_REP_MENU_ID", MySqlDbType.Int32);
            _CAM_RMU_ID.Direction = ParameterDirection.Input;
            _CAM_RMU_ID.Value = ReportMenuID;

            _CODE = _cmdCommand.Parameters.Add("P_RPT_CODE", MySqlDbType.VarChar);
            _CODE.Direction = ParameterDirection.Input;
            // The code is sent as P_RPT_CODE. Null or empty becomes DBNull, so both mean that no
            // code is given.
            _CODE.Value = string.IsNullOrEmpty(ReportCode) ? DBNull.Value : (object)ReportCode;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = COM_ID;

            try
            {
                UtilitiesDAL.ProcessConnection(_conConnection);
                // Parameter setup ran before the try block, so a failure there escapes without
                // being rewrapped.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return (_dtrDataReader);
            }
            catch (Exception Exp)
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

                throw new Exception(Exp.Message, Exp.InnerException);
            }
        }

        /// <summary>
        /// Works like LoadUnAuthorizedReports, but keys on a template id instead of a group id and
        /// takes no report code.
        /// </summary>
        public MySqlDataReader LoadUnAuthorizedReportsCloud(int TemplateID, int ReportMenuID, int COM_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_LOAD_UNAUTHORIZED_REPORTSCLOUD";

            // Like the group id in the method above, the template id lives only in this local
            // parameter.
            var _Template_ID = _cmdCommand.Parameters.Add("P_TEMPLATE_ID", MySqlDbType.Int32);
            _Template_ID.Direction = ParameterDirection.Input;
            _Template_ID.Value = TemplateID;

            _CAM_RMU_ID = _cmdCommand.Parameters.Add("P_REP_MENU_ID", MySqlDbType.Int32);
            _CAM_RMU_ID.Direction = ParameterDirection.Input;
            // Menu and company ids are non-nullable ints here, so both are always sent as numbers.
            _CAM_RMU_ID.Value = ReportMenuID;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = COM_ID;

            try
            {
                UtilitiesDAL.ProcessConnection(_conConnection);
                // The returned reader holds the connection open until the caller closes it.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return (_dtrDataReader);
            }
            catch (Exception Exp)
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

                throw new Exception(Exp.Message, Exp.InnerException);
            }
        }


        /// <summary>
        /// Runs the core delete procedure and returns the text it reports in P_ERR_MSG instead of
        /// throwing on it. DeleteReport calls a different procedure and throws on a message.
        /// </summary>
        public string Delete(string CODE, int COM_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REPORTS_Delete";

                // CODE is sent as given, with no DBNull conversion.
                _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                _CODE.Direction = ParameterDirection.Input;
                _CODE.Value = CODE;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                // Size 200 sets how much text the output parameter can bring back.
                _ERR_MSG.Size = 200;
                _ERR_MSG.Value = null;

                UtilitiesDAL.ProcessConnection(_conConnection);
                // Output values are filled in only after ExecuteNonQuery returns, so the read
                // below has to follow it.
                _cmdCommand.ExecuteNonQuery();

                // UtilitiesDAL.GetOutputParameter turns the raw output value into the string the
                // caller gets.
                String returnValue = UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERR_MSG"].Value);
                // The connection is closed here on success. The catch block below does not close
                // it.
                _conConnection.Close();

                return (returnValue);
            }
            catch (Exception Exp)
            {
                // The exception goes to the shared error log writer, and the text it returns
                // becomes the new exception's message. The original's inner exception is kept.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(Exp), Exp.InnerException);
            }
        }

        /// <summary>
        /// Returns the input parameters of a report procedure, named from the company symbol and
        /// report name, as a Hashtable of "name$type" strings keyed 0, 1, 2 and so on. The
        /// ConnectionType value picks which application's database to ask. The procedure is only
        /// described, never executed.
        /// </summary>
        public Hashtable GetReportParameter(int ConnectionType, string CompanySymbol, string ReportName)
        {
            // A call that skips the lookup returns this empty table, for example when
            // CompanySymbol or ReportName is empty.
            Hashtable hs = new Hashtable();
            _conConnection = new MySqlConnection();

            // The int is cast to the enum. A value with no case below leaves the connection string
            // unset.
            switch ((OBRITIX.Framework.Common.ApplicationsEnum)ConnectionType)
            {
                // GetConnectionString decrypts the password in the configured string. The cases
                // that call GetUn_EncryptedConnectionString use the configured string as it is.
                case OBRITIX.Framework.Common.ApplicationsEnum.GeneralInsurance:
                    _conConnection.ConnectionString = GetConnectionString("GeneralInsurance");
                    break;
                case OBRITIX.Framework.Common.ApplicationsEnum.IslamicInsurance:
                    _conConnection.ConnectionString = GetConnectionString("IslamicInsurance");
                    break;
                case OBRITIX.Framework.Common.ApplicationsEnum.LifeInsurance:
                    _conConnection.ConnectionString = GetConnectionString("LifeInsurance");
                    break;
                case OBRITIX.Framework.Common.ApplicationsEnum.MedicalInsurance:
                    _conConnection.ConnectionString = GetConnectionString("MedicalInsurance");
                    break;
                case OBRITIX.Framework.Common.ApplicationsEnum.ERP:
                    _conConnection.ConnectionString = GetConnectionString("ERP");
                    break;
                case OBRITIX.Framework.Common.ApplicationsEnum.Financial:
                    _conConnection.ConnectionString = GetConnectionString("Financial");
                    break;
                case OBRITIX.Framework.Common.ApplicationsEnum.Fleet:
                    _conConnection.ConnectionString = GetConnectionString("Fleet");
                    break;
                case OBRITIX.Framework.Common.ApplicationsEnum.TravelInsurance:
                    _conConnection.ConnectionString = GetConnectionString("TravelInsurance");
                    break;
                case OBRITIX.Framework.Common.ApplicationsEnum.HR_Payroll:
                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("HR_Payroll");
                    break;
                case OBRITIX.Framework.Common.ApplicationsEnum.LawFirm:
                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("LawFirm");
                    break;
                case OBRITIX.Framework.Common.ApplicationsEnum.AuditTrail:
                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("AuditTrail");
                    break;
                case OBRITIX.Framework.Common.ApplicationsEnum.CareNet:
                    _conConnection.ConnectionString = GetConnectionString("CareNet");
                    break;
                case OBRITIX.Framework.Common.ApplicationsEnum.eInsurance:
                    _conConnection.ConnectionString = GetConnectionString("eInsurance");
                    break;
                // The iCore3 member reads the configuration key "Core", so the key does not follow
                // the enum name.
                case OBRITIX.Framework.Common.ApplicationsEnum.iCore3:
                    _conConnection.ConnectionString = GetConnectionString("Core");
                    break;
                case OBRITIX.Framework.Common.ApplicationsEnum.CRM:
                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("CRM");
                    break;
                case OBRITIX.Framework.Common.ApplicationsEnum.PM:
                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("PM");
                    break;
                case OBRITIX.Framework.Common.ApplicationsEnum.IMS:
                    _conConnection.ConnectionString = GetConnectionString("IMS");
                    break;
                // ServicesBilling reads the key "Invoice".
                case OBRITIX.Framework.Common.ApplicationsEnum.ServicesBilling:
                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("Invoice");
                    break;
                case OBRITIX.Framework.Common.ApplicationsEnum.Communication:
                    _conConnection.ConnectionString = GetConnectionString("Communication");
                    break;
                case OBRITIX.Framework.Common.ApplicationsEnum.Logging:
                    _conConnection.ConnectionString = GetConnectionString("Logging");
                    break;
                // Sales and POS both use the "SalesOrder" key, so they resolve to the same
                // database.
                case OBRITIX.Framework.Common.ApplicationsEnum.Sales:
                case OBRITIX.Framework.Common.ApplicationsEnum.POS:
                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("SalesOrder");
                    break;
                case OBRITIX.Framework.Common.ApplicationsEnum.MailDelivery:
                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("MailDelivery");
                    break;
                case OBRITIX.Framework.Common.ApplicationsEnum.SchoolManagement:
                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("SchoolManagement");
                    break;
                case OBRITIX.Framework.Common.ApplicationsEnum.AcademiaAdmin:
                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("AcademiaAdmin");
                    break;
                case OBRITIX.Framework.Common.ApplicationsEnum.InsuranceCustomerPortal:
                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("InsuranceCustomerPortal");
                    break;
                case OBRITIX.Framework.Common.ApplicationsEnum.InsuranceSharedSetup:
                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("InsuranceSharedSetup");
                    break;
                case OBRITIX.Framework.Common.ApplicationsEnum.SharedReinsurance:
                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("SharedReinsurance");
                    break;
                case OBRITIX.Framework.Common.ApplicationsEnum.CreditInsurance:
                    _conConnection.ConnectionString = GetUn_EncryptedConnectionString("CreditInsurance");
                    break;
            }

            // The command is built only after the switch, and no CommandText is set until both
            // names are known.
            _cmdCommand = new MySqlCommand();

            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;

            // Both the symbol and the report name must be non-empty. Otherwise no connection is
            // opened and the empty Hashtable is returned.
            if (!(string.IsNullOrEmpty(CompanySymbol) || string.IsNullOrEmpty(ReportName)))
            {
                // Example: symbol "ab" with report name " RPT_SALES " gives the command text
                // "DBPK_AB_REPORTS_RPT_SALES". The symbol is upper-cased, and the name is trimmed
                // but keeps its case.
                string SchemaName = "DBPK_" + CompanySymbol.ToUpper() + "_REPORTS_";
                string PackageName = ReportName.Trim();
                // The text is used as the procedure name, so it has to match a procedure on the
                // chosen server exactly.
                _cmdCommand.CommandText = SchemaName + PackageName;

                // DeriveParameters queries the server, so it has to come after the connection is
                // prepared here and before the Close below.
                UtilitiesDAL.ProcessConnection(_conConnection);

                // Fills _cmdCommand.Parameters with the procedure's declared parameters, including
                // their direction and MySqlDbType.
                MySqlCommandBuilder.DeriveParameters(_cmdCommand);
                // The connection is needed only for the description. The loop below works on the
                // filled parameter list alone.
                _conConnection.Close();

                // Count grows only when an entry is added, so the keys stay contiguous even when
                // parameters are skipped.
                int Count = 0;
                foreach (MySqlParameter Parameter in _cmdCommand.Parameters)
                {
                    // Only values a caller must supply are kept. Output and return-value
                    // parameters are left out.
                    if (Parameter.Direction == ParameterDirection.Input || Parameter.Direction == ParameterDirection.InputOutput)
                    {
                        // The "@" prefix is removed and the name upper-cased before the compare,
                        // so "@p_lang" and "P_LANG" are both left out.
                        if (Parameter.ParameterName.TrimStart('@').ToUpper() != "P_LANG")
                        {
                            // For example, derived parameters @P_LANG, @P_FROM (Date) and @P_TO
                            // (Date) give {0: "P_FROM$Date", 1: "P_TO$Date"}. Adding a key that
                            // already exists would throw, but Count never repeats.
                            hs.Add(Count, Parameter.ParameterName.TrimStart('@') + "$" + Parameter.MySqlDbType);
                            Count++;
                        }
                    }
                }
            }
            return hs;
        }

        /// <summary>
        /// Returns the configured connection string for a key with its password value decrypted. A
        /// key with the "_RPT" suffix takes priority over the plain key.
        /// </summary>
        private string GetConnectionString(string ConnectionKey)
        {
            string strConnectionString;

            // For example, the key "ERP" first looks for "ERP_RPT" and falls back to "ERP".
            System.Configuration.ConnectionStringSettings ConnectionSetting = System.Configuration.ConfigurationManager.ConnectionStrings[ConnectionKey + "_RPT"];
            if (ConnectionSetting != null)
                strConnectionString = ConnectionSetting.ConnectionString;
            else
                strConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings[ConnectionKey].ConnectionString;

            // The search runs on a lower-cased copy, so "Password=" and "PASSWORD=" both match,
            // and the index is then used on the original string. For example, in
            // "Server=db;Password=abc;" the key starts at 10, so passIndex is 19.
            int passIndex = strConnectionString.ToLower().IndexOf("password=") + "password=".Length;
            // The password runs up to the next semicolon. In the example that semicolon is at
            // index 21, so the value read is the 3 characters "XYZ". If no semicolon follows, the
            // password runs to the end of the string.
            int semicolonIndex = strConnectionString.IndexOf(";", passIndex);
            if (semicolonIndex < 0)
                semicolonIndex = strConnectionString.Length;
            // Continuing the example, the semicolon is at 22, so Substring(19, 22 - 19) gives
            // "abc".
            string passValue = strConnectionString.Substring(passIndex, semicolonIndex - passIndex);

            // CRYPTO.Decrypt receives only the extracted password text, not the whole connection
            // string.
            string passDecValue = OBRITIX.Framework.Common.CRYPTO.Decrypt(passValue);

            // Replace swaps the encrypted text for the decrypted text wherever that text appears
            // in the string.
            return strConnectionString.Replace(passValue, passDecValue);
        }


        /// <summary>
        /// Resolves the same "_RPT"-first lookup as GetConnectionString but returns the string
        /// unchanged, with no password decryption.
        /// </summary>
        private string GetUn_EncryptedConnectionString(string ConnectionKey)
        {
            string strConnectionString;
            System.Configuration.ConnectionStringSettings ConnectionSetting = System.Configuration.ConfigurationManager.ConnectionStrings[ConnectionKey + "_RPT"];
            if (ConnectionSetting != null)
                strConnectionString = ConnectionSetting.ConnectionString;
            else
                strConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings[ConnectionKey].ConnectionString;

            return strConnectionString;
        }

        /// <summary>
        /// Returns a DataSet filled by the report search procedure. Unlike the reader methods, all
        /// rows are loaded before returning and the connection is released inside the method.
        /// </summary>
        public DataSet SearchReports(int ApplicationID, int? ReportMenuID, string ReportCode, int COM_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                // The using blocks take the objects created before the try. They dispose the
                // connection and command when the block exits, whether by return or by throw.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dsDataSet = new DataSet();
                        // A new adapter is made on each call and kept in the field after the call
                        // ends.
                        _dataAdapter = new MySqlDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_REPORTS_SEARCH";

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = ApplicationID;

                        _CAM_RMU_ID = _cmdCommand.Parameters.Add("P_CAM_RMU_ID", MySqlDbType.Int32);
                        _CAM_RMU_ID.Direction = ParameterDirection.Input;
                        // The nullable is boxed directly, so a value such as 5 arrives as a boxed
                        // int and null becomes DBNull.
                        _CAM_RMU_ID.Value = ReportMenuID.HasValue ? ReportMenuID : (object)DBNull.Value;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                        _CODE.Direction = ParameterDirection.Input;
                        // Null or empty codes send DBNull, so a search with "" does not filter by
                        // an empty code.
                        _CODE.Value = string.IsNullOrEmpty(ReportCode) ? DBNull.Value : (object)ReportCode;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Fill adds one DataTable for each result set the procedure returns, named
                        // Table, Table1 and so on.
                        _dataAdapter.Fill(dsDataSet);
                        _conConnection.Close();

                        return dsDataSet;
                    }
                }
            }
            catch (Exception Exp)
            {
                // Failures are logged through the shared error log writer. The thrown exception
                // carries the logged text and the original's inner exception.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(Exp), Exp.InnerException);
            }
        }

        /// <summary>
        /// Inserts a report definition through the core insert procedure and returns the code as
        /// text. A non-empty P_ERROR_MSG other than "null" is raised as an exception, and every
        /// failure is logged before the exception leaves this method.
        /// </summary>
        public string Insert(string CODE, string REPORT_NAME, string REPORT_NAME2, int REPORT_ORDER, int CAM_RMU_ID, string DESCRIPTION, int? IS_ATTACHMENT, string ATTACHMENT_NAME, string DEFAULT_PRINTER, int IS_WRITABLE_REPORT, int? CAM_APP_ID, int REP_ID, string SYS_CODE, string Countries, int COM_ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REPORTS_INSERT";

                        // P_ERROR_CODE is bound as an output, but nothing reads it after
                        // execution.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 400;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        // Size 400 sets how much message text can come back.
                        _ERR_MSG.Size = 400;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                        _CODE.Direction = ParameterDirection.Input;
                        // CODE and REPORT_NAME are sent as given. Only the optional fields below
                        // get DBNull handling.
                        _CODE.Value = CODE;

                        _REPORT_NAME = _cmdCommand.Parameters.Add("P_REPORT_NAME", MySqlDbType.VarChar);
                        _REPORT_NAME.Direction = ParameterDirection.Input;
                        _REPORT_NAME.Value = REPORT_NAME;

                        _REPORT_NAME2 = _cmdCommand.Parameters.Add("P_REPORT_NAME2", MySqlDbType.VarChar);
                        _REPORT_NAME2.Direction = ParameterDirection.Input;
                        // Only null becomes DBNull here. An empty string is sent as "".
                        _REPORT_NAME2.Value = REPORT_NAME2 == null ? DBNull.Value : (object)REPORT_NAME2;

                        _REPORT_ORDER = _cmdCommand.Parameters.Add("P_REPORT_ORDER", MySqlDbType.Int32);
                        _REPORT_ORDER.Direction = ParameterDirection.Input;
                        _REPORT_ORDER.Value = REPORT_ORDER;

                        _CAM_RMU_ID = _cmdCommand.Parameters.Add("P_CAM_RMU_ID", MySqlDbType.Int32);
                        _CAM_RMU_ID.Direction = ParameterDirection.Input;
                        _CAM_RMU_ID.Value = CAM_RMU_ID;

                        _DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", MySqlDbType.VarChar);
                        _DESCRIPTION.Direction = ParameterDirection.Input;
                        _DESCRIPTION.Value = DESCRIPTION == null ? DBNull.Value : (object)DESCRIPTION;

                        _IS_ATTACHMENT = _cmdCommand.Parameters.Add("P_IS_ATTACHMENT", MySqlDbType.Int32);
                        _IS_ATTACHMENT.Direction = ParameterDirection.Input;
                        // A null flag becomes DBNull. For example, null gives DBNull and 1 gives
                        // 1.
                        _IS_ATTACHMENT.Value = IS_ATTACHMENT.HasValue ? IS_ATTACHMENT.Value : (object)DBNull.Value;

                        _ATTACHMENT_NAME = _cmdCommand.Parameters.Add("P_ATTACHMENT_NAME", MySqlDbType.VarChar);
                        _ATTACHMENT_NAME.Direction = ParameterDirection.Input;
                        // Attachment name and default printer send DBNull for both null and "".
                        _ATTACHMENT_NAME.Value = string.IsNullOrEmpty(ATTACHMENT_NAME) ? DBNull.Value : (object)ATTACHMENT_NAME;

                        _DEFAULT_PRINTER = _cmdCommand.Parameters.Add("P_DEFAULT_PRINTER", MySqlDbType.VarChar);
                        _DEFAULT_PRINTER.Direction = ParameterDirection.Input;
                        _DEFAULT_PRINTER.Value = string.IsNullOrEmpty(DEFAULT_PRINTER) ? DBNull.Value : (object)DEFAULT_PRINTER;

                        _IS_WRITABLE_REPORT = _cmdCommand.Parameters.Add("P_IS_WRITABLE_REPORT", MySqlDbType.Int32);
                        _IS_WRITABLE_REPORT.Direction = ParameterDirection.Input;
                        _IS_WRITABLE_REPORT.Value = IS_WRITABLE_REPORT;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        // The nullable is assigned without converting a null to DBNull, unlike
                        // IS_ATTACHMENT above.
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _REP_ID = _cmdCommand.Parameters.Add("P_REPORT_TYPE", MySqlDbType.Int32);
                        _REP_ID.Direction = ParameterDirection.Input;
                        // The report type argument goes through _REP_ID under the name
                        // P_REPORT_TYPE.
                        _REP_ID.Value = REP_ID;

                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        _CAM_SYS_CODE.Value = SYS_CODE;

                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", MySqlDbType.VarChar);
                        _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                        // Countries is sent as given. Update, by contrast, sends DBNull when it is
                        // empty.
                        _CRG_CNT_CODE.Value = Countries;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();

                        // P_CODE is an input parameter, so the value read back is the CODE passed
                        // in, turned into text.
                        String code = _cmdCommand.Parameters["P_CODE"].Value.ToString();
                        // A DBNull output turns into "" through ToString, and counts as success in
                        // the check below.
                        string ErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        // The procedure signals success with an empty message or the literal text
                        // "null". Any other message text is treated as a failure and raised.
                        if (ErrMsg != null && ErrMsg != "null" && ErrMsg != "")
                        {
                            _conConnection.Close();
                            // This throw is caught by this method's own catch, which logs it and
                            // throws again with the logged text. Because the message exception has
                            // no inner exception, the rethrown one has none either.
                            throw new Exception(ErrMsg.ToString());
                        }

                        _conConnection.Close();

                        return code;
                    }
                }
            }
            catch (Exception Exp)
            {
                // This catch also runs after the using blocks have already disposed the connection
                // and command.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(Exp), Exp.InnerException);
            }
        }

        /// <summary>
        /// Loads one report definition by CODE and COM_ID and writes its columns back into the ref
        /// arguments. CODE and COM_ID are both inputs and outputs. When no row is found, every ref
        /// argument keeps the value it was passed.
        /// </summary>
        public void Load(ref string CODE, ref string REPORT_NAME, ref string REPORT_NAME2, ref int REPORT_ORDER, ref int CAM_RMU_ID, ref string DESCRIPTION, ref int? IS_ATTACHMENT, ref string ATTACHMENT_NAME, ref string DEFAULT_PRINTER, ref int IS_WRITABLE_REPORT, ref int? CAM_APP_ID, ref string CAM_SYS, ref int COM_ID, ref int REP_ID, ref string Countries)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REPORTS_Load";

                _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                _CODE.Direction = ParameterDirection.Input;
                // CODE is sent as given, with no DBNull conversion.
                _CODE.Value = CODE;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                UtilitiesDAL.ProcessConnection(_conConnection);
                // CloseConnection means closing the reader below also closes the connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // HasRows guards the single Read, so an empty result skips every assignment.
                if (_dtrDataReader.HasRows)
                {
                    // Only the first row is read. Any further rows are left unread and are
                    // discarded when the reader is closed.
                    _dtrDataReader.Read();

                    // Convert.ToString turns DBNull into "", so a null CODE column comes back as
                    // an empty string.
                    CODE = Convert.ToString(_dtrDataReader["CODE"]);
                    REPORT_NAME = Convert.ToString(_dtrDataReader["REPORT_NAME"]);
                    // Nullable text columns come back as "" when null. The (string) casts expect
                    // the column to hold a string.
                    REPORT_NAME2 = _dtrDataReader["REPORT_NAME2"] != DBNull.Value ? (string)_dtrDataReader["REPORT_NAME2"] : "";
                    // Order, menu id and company id use Convert.ToInt32 with no null check, so a
                    // DBNull in those columns throws and the call fails.
                    REPORT_ORDER = Convert.ToInt32(_dtrDataReader["REPORT_ORDER"]);
                    CAM_RMU_ID = Convert.ToInt32(_dtrDataReader["CAM_RMU_ID"]);
                    DESCRIPTION = _dtrDataReader["DESCRIPTION"] != DBNull.Value ? (string)_dtrDataReader["DESCRIPTION"] : "";
                    // A null attachment flag becomes 0, not null, even though the ref type allows
                    // null.
                    IS_ATTACHMENT = _dtrDataReader["IS_ATTACHMENT"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["IS_ATTACHMENT"]) : (int?)0;
                    ATTACHMENT_NAME = _dtrDataReader["ATTACHMENT_NAME"] != DBNull.Value ? (string)_dtrDataReader["ATTACHMENT_NAME"] : "";
                    DEFAULT_PRINTER = _dtrDataReader["DEFAULT_PRINTER"] != DBNull.Value ? (string)_dtrDataReader["DEFAULT_PRINTER"] : "";
                    IS_WRITABLE_REPORT = _dtrDataReader["IS_WRITABLE_REPORT"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["IS_WRITABLE_REPORT"]) : 0;
                    // CAM_APP_ID is the one nullable numeric value that stays null when the column
                    // is null.
                    CAM_APP_ID = (_dtrDataReader["CAM_APP_ID"] == DBNull.Value) ? (int?)null : Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                    CAM_SYS = _dtrDataReader["CAM_SYS_CODE"] != DBNull.Value ? (string)_dtrDataReader["CAM_SYS_CODE"] : "";
                    COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                    // A null REPORT_TYPE comes back as -1. A stored 2 comes back as 2.
                    REP_ID = Convert.ToInt32(_dtrDataReader["REPORT_TYPE"] == DBNull.Value ? -1 : Convert.ToInt32(_dtrDataReader["REPORT_TYPE"]));
                    Countries = _dtrDataReader["CRG_CNT_CODE"] != DBNull.Value ? (string)_dtrDataReader["CRG_CNT_CODE"] : "";
                }

                // Closing the reader also closes the connection through CloseConnection. The
                // explicit Close and Dispose that follow release the connection object.
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();
                _conConnection.Close();
                _conConnection.Dispose();

            }
            catch (Exception Exp)
            {
                // The connection is closed and the command disposed. The reader, if one was
                // opened, is not closed here.
                _conConnection.Close();
                _cmdCommand.Dispose();

                // The failure is logged and rethrown with the logged text and the original's inner
                // exception.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(Exp), Exp.InnerException);
            }
        }

        /// <summary>
        /// Returns an open reader over every row that the load-all procedure yields. It takes no
        /// filters and binds no parameters, not even a company id.
        /// </summary>
        public MySqlDataReader LoadAll()
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REPORTS_Load_All";

                UtilitiesDAL.ProcessConnection(_conConnection);
                // As with the other reader methods, the caller must close the reader to release
                // the connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return (_dtrDataReader);
            }
            catch (Exception Exp)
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

                // Rewraps with the same message and inner exception and logs nothing.
                throw new Exception(Exp.Message, Exp.InnerException);
            }
        }

        /// <summary>
        /// Changes an existing report entry identified by code and company. It throws with the
        /// logged text when the procedure returns a message other than "" or "null".
        /// </summary>
        public void Update(string CODE, string REPORT_NAME, string REPORT_NAME2, int REPORT_ORDER, int CAM_RMU_ID, string DESCRIPTION, int? IS_ATTACHMENT, string ATTACHMENT_NAME, string DEFAULT_PRINTER, int IS_WRITABLE_REPORT, int? CAM_APP_ID, int REP_ID, string CAM_SYS_CODE, string Countries, int COM_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            // Declared outside the try block, but it is read only inside it.
            string ErrMsg = null;
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_REPORTS_Update";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 400;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 400;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                        _CODE.Direction = ParameterDirection.Input;
                        // CODE and REPORT_NAME are sent as given. REPORT_NAME2 and DESCRIPTION
                        // convert null to DBNull.
                        _CODE.Value = CODE;

                        _REPORT_NAME = _cmdCommand.Parameters.Add("P_REPORT_NAME", MySqlDbType.VarChar);
                        _REPORT_NAME.Direction = ParameterDirection.Input;
                        _REPORT_NAME.Value = REPORT_NAME;

                        _REPORT_NAME2 = _cmdCommand.Parameters.Add("P_REPORT_NAME2", MySqlDbType.VarChar);
                        _REPORT_NAME2.Direction = ParameterDirection.Input;
                        _REPORT_NAME2.Value = REPORT_NAME2 == null ? DBNull.Value : (object)REPORT_NAME2;

                        _REPORT_ORDER = _cmdCommand.Parameters.Add("P_REPORT_ORDER", MySqlDbType.Int32);
                        _REPORT_ORDER.Direction = ParameterDirection.Input;
                        _REPORT_ORDER.Value = REPORT_ORDER;

                        _CAM_RMU_ID = _cmdCommand.Parameters.Add("P_CAM_RMU_ID", MySqlDbType.Int32);
                        _CAM_RMU_ID.Direction = ParameterDirection.Input;
                        _CAM_RMU_ID.Value = CAM_RMU_ID;

                        _DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", MySqlDbType.VarChar);
                        _DESCRIPTION.Direction = ParameterDirection.Input;
                        _DESCRIPTION.Value = DESCRIPTION == null ? DBNull.Value : (object)DESCRIPTION;

                        _IS_ATTACHMENT = _cmdCommand.Parameters.Add("P_IS_ATTACHMENT", MySqlDbType.Int32);
                        _IS_ATTACHMENT.Direction = ParameterDirection.Input;
                        // For example, null gives DBNull and 0 gives 0.
                        _IS_ATTACHMENT.Value = IS_ATTACHMENT.HasValue ? IS_ATTACHMENT.Value : (object)DBNull.Value;

                        _ATTACHMENT_NAME = _cmdCommand.Parameters.Add("P_ATTACHMENT_NAME", MySqlDbType.VarChar);
                        _ATTACHMENT_NAME.Direction = ParameterDirection.Input;
                        // Null or "" sends DBNull for the attachment name, and likewise for the
                        // default printer below.
                        _ATTACHMENT_NAME.Value = string.IsNullOrEmpty(ATTACHMENT_NAME) ? DBNull.Value : (object)ATTACHMENT_NAME;

                        _DEFAULT_PRINTER = _cmdCommand.Parameters.Add("P_DEFAULT_PRINTER", MySqlDbType.VarChar);
                        _DEFAULT_PRINTER.Direction = ParameterDirection.Input;
                        _DEFAULT_PRINTER.Value = string.IsNullOrEmpty(DEFAULT_PRINTER) ? DBNull.Value : (object)DEFAULT_PRINTER;

                        _IS_WRITABLE_REPORT = _cmdCommand.Parameters.Add("P_IS_WRITABLE_REPORT", MySqlDbType.Int32);
                        _IS_WRITABLE_REPORT.Direction = ParameterDirection.Input;
                        _IS_WRITABLE_REPORT.Value = IS_WRITABLE_REPORT;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        // The nullable is assigned directly, without a DBNull conversion.
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _REP_ID = _cmdCommand.Parameters.Add("P_REPORT_TYPE", MySqlDbType.Int32);
                        _REP_ID.Direction = ParameterDirection.Input;
                        // The report type argument is sent under the name P_REPORT_TYPE.
                        _REP_ID.Value = REP_ID;

                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        _CAM_SYS_CODE.Value = CAM_SYS_CODE;

                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", MySqlDbType.VarChar);
                        _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                        // Here an empty Countries string sends DBNull, while Insert sends it as
                        // given.
                        _CRG_CNT_CODE.Value = string.IsNullOrEmpty(Countries) ? DBNull.Value : (object)Countries;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // The procedure fills its output parameters during this call. The message
                        // is read right after.
                        _cmdCommand.ExecuteNonQuery();

                        // Read after execution. A message other than "" or "null" leaves the
                        // method through the exception below.
                        ErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (ErrMsg != null && ErrMsg != "null" && ErrMsg != "")
                        {
                            _conConnection.Close();
                            // Caught by this method's own catch, so callers see the logged text
                            // with no inner exception.
                            throw (new Exception(ErrMsg.ToString()));
                        }

                        _conConnection.Close();
                    }
                }
            }
            catch (Exception Exp)
            {
                // Runs after the using blocks have disposed the connection and command, including
                // when the throw above was taken.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(Exp), Exp.InnerException);
            }
        }


        /// <summary>
        /// Adds a report through the reports-manager procedure, with creator and creation date. On
        /// success it returns the message text, which is then "" or the literal "null".
        /// </summary>
        public string InsertBillReport(string CODE, string REPORT_NAME, string REPORT_NAME2, int REPORT_ORDER, string Created_by, DateTime Creation_Date, int COM_ID, string SYS_ID, int APP_ID, int REP_ID, string Countries)
        {
            try
            {
                // Declared inside the try block, so it exists only for the success path.
                string ErrMsg = null;
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                // The procedure comes from the reports-manager package, not the core package that
                // Insert uses.
                _cmdCommand.CommandText = "IDPKG_REPORTS_MANAGER_INS_CAM_REPORTS";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 400;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 400;

                _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                _CODE.Direction = ParameterDirection.Input;
                // CODE, REPORT_NAME, Created_by and Countries are sent as given. Only REPORT_NAME2
                // converts null to DBNull.
                _CODE.Value = CODE;

                _REPORT_NAME = _cmdCommand.Parameters.Add("P_REPORT_NAME", MySqlDbType.VarChar);
                _REPORT_NAME.Direction = ParameterDirection.Input;
                _REPORT_NAME.Value = REPORT_NAME;

                _REPORT_NAME2 = _cmdCommand.Parameters.Add("P_REPORT_NAME2", MySqlDbType.VarChar);
                _REPORT_NAME2.Direction = ParameterDirection.Input;
                _REPORT_NAME2.Value = REPORT_NAME2 == null ? DBNull.Value : (object)REPORT_NAME2; ;

                _REPORT_ORDER = _cmdCommand.Parameters.Add("P_REPORT_ORDER", MySqlDbType.Int32);
                _REPORT_ORDER.Direction = ParameterDirection.Input;
                _REPORT_ORDER.Value = REPORT_ORDER;

                _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarChar);
                _CREATED_BY.Direction = ParameterDirection.Input;
                _CREATED_BY.Value = Created_by;

                // Typed as Date rather than DateTime, so the parameter carries a date column type.
                _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySqlDbType.Date);
                _CREATION_DATE.Direction = ParameterDirection.Input;
                _CREATION_DATE.Value = Creation_Date;

                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                // APP_ID is a non-nullable int, so an application id is always sent.
                _CAM_APP_ID.Value = APP_ID;

                _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                _CAM_SYS_CODE.Value = SYS_ID;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                _REP_ID = _cmdCommand.Parameters.Add("P_REPORT_TYPE", MySqlDbType.Int32);
                _REP_ID.Direction = ParameterDirection.Input;
                // The report type argument is sent under the name P_REPORT_TYPE.
                _REP_ID.Value = REP_ID;

                _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", MySqlDbType.VarChar);
                _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                _CRG_CNT_CODE.Value = Countries;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.ExecuteNonQuery();

                // A DBNull output becomes "" through ToString and passes the check below.
                ErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                if (ErrMsg != null && ErrMsg != "null" && ErrMsg != "")
                {
                    _conConnection.Close();
                    // Caught by this method's catch, logged, and rethrown with the logged text.
                    throw (new Exception(ErrMsg.ToString()));
                }

                _conConnection.Close();

                return ErrMsg;
            }
            catch (Exception Exp)
            {
                // Closes the connection and disposes the command, then throws the logged
                // exception.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(Exp), Exp.InnerException);
            }
        }

        /// <summary>
        /// Updates a report definition through the reports-manager procedure, recording who
        /// modified it and when. OLD_COM_ID is sent next to COM_ID, so the procedure receives both
        /// the new and the previous company id. A returned message other than "" or "null" is
        /// raised.
        /// </summary>
        public void UpdateBillReport(string CODE, string REPORT_NAME, string REPORT_NAME2, int REPORT_ORDER, string Modify_BY, DateTime Modification_Date, int APP_ID, string SYS_ID, int COM_ID, int REP_ID, string Countries, int OLD_COM_ID)
        {
            try
            {
                string ErrMsg = null;
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_REPORTS_MANAGER_UPD_CAM_REPORTS";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                // Sizes here are 500, while InsertBillReport uses 400 for the same outputs.
                _ERR_CODE.Size = 500;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 500;

                _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                _CODE.Direction = ParameterDirection.Input;
                // CODE, REPORT_NAME, Modify_BY, SYS_ID and Countries are sent as given. Only
                // REPORT_NAME2 converts null to DBNull.
                _CODE.Value = CODE;

                _REPORT_NAME = _cmdCommand.Parameters.Add("P_REPORT_NAME", MySqlDbType.VarChar);
                _REPORT_NAME.Direction = ParameterDirection.Input;
                _REPORT_NAME.Value = REPORT_NAME;

                _REPORT_NAME2 = _cmdCommand.Parameters.Add("P_REPORT_NAME2", MySqlDbType.VarChar);
                _REPORT_NAME2.Direction = ParameterDirection.Input;
                _REPORT_NAME2.Value = REPORT_NAME2 == null ? DBNull.Value : (object)REPORT_NAME2;

                _REPORT_ORDER = _cmdCommand.Parameters.Add("P_REPORT_ORDER", MySqlDbType.Int32);
                _REPORT_ORDER.Direction = ParameterDirection.Input;
                _REPORT_ORDER.Value = REPORT_ORDER;


                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = APP_ID;

                _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                _CAM_SYS_CODE.Value = SYS_ID;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;


                _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", MySqlDbType.VarChar);
                _MODIFIED_BY.Direction = ParameterDirection.Input;
                _MODIFIED_BY.Value = Modify_BY;

                _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", MySqlDbType.Date);
                _MODIFICATION_DATE.Direction = ParameterDirection.Input;
                // Typed as Date, as the creation date is in InsertBillReport.
                _MODIFICATION_DATE.Value = Modification_Date;

                _REP_ID = _cmdCommand.Parameters.Add("P_REPORT_TYPE", MySqlDbType.Int32);
                _REP_ID.Direction = ParameterDirection.Input;
                _REP_ID.Value = REP_ID;

                _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", MySqlDbType.VarChar);
                _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                _CRG_CNT_CODE.Value = Countries;

                _OLD_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID_OLD", MySqlDbType.Int32);
                _OLD_CRG_COM_ID.Direction = ParameterDirection.Input;
                // For example, moving a report from company 1 to company 2 sends COM_ID = 2 and
                // OLD_COM_ID = 1. The procedure decides how to use them.
                _OLD_CRG_COM_ID.Value = OLD_COM_ID;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.ExecuteNonQuery();

                // The message is read after execution. DBNull becomes "" and counts as success.
                ErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                if (ErrMsg != null && ErrMsg != "null" && ErrMsg != "")
                {
                    _conConnection.Close();
                    // Thrown inside the try block, so the catch below logs it and throws it again
                    // with the logged text.
                    throw (new Exception(ErrMsg));
                }

                _conConnection.Close();

            }
            catch (Exception Exp)
            {
                // Closes the connection and disposes the command before the logged exception
                // leaves the method.
                _conConnection.Close();
                _cmdCommand.Dispose();

                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(Exp), Exp.InnerException);
            }
        }


        /// <summary>
        /// Deletes a report through the business-module procedure and throws when a message other
        /// than "" or "null" comes back. Delete instead returns the message.
        /// </summary>
        public void DeleteReport(string CODE, int COM_ID)
        {
            // Starts as "", so the check below tests only what the procedure returns.
            string ErrMsg = "";
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_REPORTS_DELETE";

                // The output parameter is added first, but the procedure receives the inputs by
                // name.
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 200;
                // Size 200 matches Delete, which binds the same output name.
                _ERR_MSG.Value = null;

                _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                _CODE.Direction = ParameterDirection.Input;
                _CODE.Value = CODE;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                UtilitiesDAL.ProcessConnection(_conConnection);
                // The procedure fills P_ERR_MSG during this call, so it must run before the read
                // below.
                _cmdCommand.ExecuteNonQuery();

                // A DBNull output becomes "" and counts as success.
                ErrMsg = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                if (ErrMsg != null && ErrMsg != "null" && ErrMsg != "")
                {
                    // Unlike Insert and Update, the connection is not closed before this throw.
                    // The catch below closes it.
                    throw new Exception(ErrMsg.ToString());
                }

                // Reached only when the message was "" or "null".
                _conConnection.Close();
            }
            catch (Exception Exp)
            {
                // Closes the connection and disposes the command for both database failures and
                // the message exception above.
                _conConnection.Close();
                _cmdCommand.Dispose();

                // The failure is logged and rethrown with the logged text. A message failure
                // carries no inner exception.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(Exp), Exp.InnerException);
            }
        }
    }
}
