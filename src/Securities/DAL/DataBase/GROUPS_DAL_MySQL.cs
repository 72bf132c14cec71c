/*
 * Wraps MySQL stored procedures that read and write group records and a user's print and report
 * permissions, with an optional directory-group creation step before an insert. Every public
 * method follows the same path: a new connection and command stored in instance fields, parameters
 * added by name, UtilitiesDAL.ProcessConnection, then execution, with results and outputs read
 * back by name from the command's Parameters collection. Each call overwrites the shared
 * connection, command, reader and parameter fields, so an instance holds only its latest call's
 * state. Most failures are logged through LogLibrary.WriteErrorLog and rethrown; the two
 * reader-returning methods leave the connection open for the caller.
 */
using JalvoTro.DAL;
using System;
using System.Data;
using Oracle.DataAccess.Client;
using MySql.Data.MySqlClient;
using MySql.Data.Types;
using System.Data.Common;
using OBRITIX.Framework.Common;

namespace Securities.DAL.DataBase
{
    public class GROUPS_DAL_MySQL
    {

        /// <summary>
        /// Read once when the instance is constructed, so every call made through one instance uses
        /// the value UtilitiesDAL.MySQLConnectionString had at that moment.
        /// </summary>
        string _ConnectionString = UtilitiesDAL.MySQLConnectionString;

        /// <summary>
        /// Hold the error outputs of Delete and Update; the message is read back through Parameters
        /// by name, not through these fields.
        /// </summary>
        MySqlParameter _ERR_MSG;
        MySqlParameter _ERR_CODE;
        /// <summary>
        /// Replaced at the start of each call; the catch blocks refer to these fields, so they act
        /// on the objects created by the call that failed.
        /// </summary>
        MySqlConnection _conConnection;
        MySqlCommand _cmdCommand;
        MySqlDataReader _dtrDataReader;
        MySqlDataAdapter _dataAdapter;

        /// <summary>
        /// Each field is reassigned to the parameter added in the current call and is null until
        /// some method has added that parameter.
        /// </summary>
        MySqlParameter _ID;
        MySqlParameter _NAME;
        MySqlParameter _NAME2;
        MySqlParameter _SHORT_NAME;
        MySqlParameter _STATUS;
        MySqlParameter _STATUS_DATE;
        MySqlParameter _GROUP_TYPE;
        MySqlParameter _CRG_COM_ID;
        MySqlParameter _DOM_GROUP_TYPE_ID;
        MySqlParameter _PRINT_PDF;
        MySqlParameter _PRINT_WORD;
        MySqlParameter _PRINT_RTF;
        MySqlParameter _PRINT_EXCEL;
        MySqlParameter _PRINT_EXCEL_RECORD;
        MySqlParameter _CHANGE_LABEL;
        MySqlParameter _DESCRIPTION;
        MySqlParameter _SYNC_SOURCE;

        /// <summary>
        /// Report permission parameters: outputs in the ReportCode overload of FillPrintOptions,
        /// inputs in InsertAD, Insert and Update.
        /// </summary>
        MySqlParameter _VIEW_REPORT;
        MySqlParameter _DOWNLOAD_REPORT;
        MySqlParameter _PRINT_REPORT;

        MySqlParameter _IS_SUPER;
        MySqlParameter _CREATED_BY;
        MySqlParameter _CREATION_DATE;
        MySqlParameter _GROUPS_ID;
        MySqlParameter _MODIFY_BY;
        MySqlParameter _MODIFICATION_DATE;
        MySqlParameter _CRG_ID;
        MySqlParameter _USERNAME;

        /*------------------------------ DELETE ----------------------------------*/
        public string Delete(int? ID)
        {

            // Delete runs the sublevel delete procedure for one group id and turns a reported
            // error message into an exception. Connection and command are created before the try
            // so the catch block can reach them, and the using blocks dispose both on every exit.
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
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_GROUPS_DELETE_SUBLEVEL";

                        // P_ID is typed as a string here, while the insert, load and update
                        // procedures receive it as a decimal.
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.String);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.String);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        // Success or failure is judged from this message output alone.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.String);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = null;

                        // UtilitiesDAL.ProcessConnection receives the configured connection just
                        // before execution, on every execution path in this class.
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();

                        // A DBNull output turns into an empty string through ToString, so an empty
                        // result and the literal text null both count as success, and one of those
                        // two texts is what the method returns. Example: a message such as "in
                        // use" throws here, is caught below, logged, and rethrown with a null
                        // inner exception, because the exception thrown here has none.
                        string Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        _conConnection.Close();
                        if (Error != "" && Error != "null") { throw new Exception(Error.ToString()); }
                        return Error;

                    }
                }
            }
            catch (Exception ex)
            {
                // The rethrown exception takes the text returned by LogLibrary.WriteErrorLog as
                // its message and keeps ex.InnerException, not ex itself, as its inner exception,
                // so callers see the logged text rather than the original exception type.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }

        }
        /*------------------------------ LOAD BY SEARCH ----------------------------------*/
        public DataSet LoadBySearch(string strName, int? intCompanyID
                                         , int? intGroupType, int GroupTypeDomain, string userName)
        {

            // LoadBySearch fills a new DataSet from the search procedure through a data adapter
            // and returns it after closing the connection, so the caller receives disconnected
            // rows in a table named GROUPS.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dsReturnSet = new DataSet();
                        _conConnection.ConnectionString = _ConnectionString;
                        _dataAdapter = new MySqlDataAdapter();
                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_GROUPS_LOAD_BySearch";

                        // A null company id or group type is sent as DBNull, and so is a null or
                        // empty name. Example: strName "" with intCompanyID null sends NULL for
                        // both, while intGroupType 3 is sent as 3.
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Decimal);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = intCompanyID != null ? intCompanyID.Value : (object)DBNull.Value;

                        _GROUP_TYPE = _cmdCommand.Parameters.Add("P_GROUP_TYPE", MySqlDbType.Decimal);
                        _GROUP_TYPE.Direction = ParameterDirection.Input;
                        _GROUP_TYPE.Value = intGroupType != null ? intGroupType.Value : (object)DBNull.Value;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.String);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = string.IsNullOrEmpty(strName) ? (object)DBNull.Value : strName;


                        // GroupTypeDomain and userName are sent as given, with no null mapping;
                        // the domain integer goes through a string-typed parameter.
                        _DOM_GROUP_TYPE_ID = _cmdCommand.Parameters.Add("P_GROUP_TYPE_DOM_ID", MySqlDbType.String);
                        _DOM_GROUP_TYPE_ID.Direction = ParameterDirection.Input;
                        _DOM_GROUP_TYPE_ID.Value = GroupTypeDomain;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.String);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = userName;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dsReturnSet, "GROUPS");
                        _conConnection.Close();
                        return dsReturnSet;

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
        /*------------------------------ LOAD BY Company ----------------------------------*/
        public MySqlDataReader LoadByCompany(int? CompanyID, string userName)
        {
            // Returns an open reader. CommandBehavior.CloseConnection ties the connection to it,
            // so the caller must close or dispose the reader to release the connection. There is
            // no using block here because disposing the connection on return would leave the
            // reader unusable.
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();


                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;

                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_GROUPS_BY_COMPANY";

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.String);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = userName;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Decimal);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // A present CompanyID is sent as the nullable value itself; a null id becomes
                // DBNull.
                _CRG_COM_ID.Value = CompanyID != null ? CompanyID : (object)DBNull.Value;

                UtilitiesDAL.ProcessConnection(_conConnection);
                // Nothing in this method closes the connection on success; closing the returned
                // reader does.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception exc)
            {
                // Cleanup runs only when the connection reached the Open state. The error is
                // rethrown with its message and inner exception only, without logging, which
                // differs from the DataSet methods.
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
        /*------------------------------ LOAD BY NAME ----------------------------------*/
        public DataSet LoadByName(string strName, int? intCompanyID)
        {

            // Same flow as LoadBySearch, filtered only by company and name with the same
            // null-to-DBNull rules; the rows land in a table named GROUPS.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dsReturnSet = new DataSet();
                        _conConnection.ConnectionString = _ConnectionString;
                        _dataAdapter = new MySqlDataAdapter();
                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_GROUPS_LOAD_ByName";

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Decimal);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = intCompanyID != null ? intCompanyID.Value : (object)DBNull.Value;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.String);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = string.IsNullOrEmpty(strName) ? (object)DBNull.Value : strName;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dsReturnSet, "GROUPS");
                        _conConnection.Close();
                        return dsReturnSet;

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
        /*------------------------------ FILL PRINT OPTIONS ----------------------------------*/
        public void FillPrintOptions(string USERNAME, out bool CanPrintPdf, out bool CanPrintWord, out bool CanPrintRtf, out bool CanPrintExcel, out bool CanPrintExcelRecords)
        {
            // Only execution sits inside the try. Its failures close the connection and are
            // rethrown unchanged with throw, keeping the original exception and stack, without
            // logging.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;

            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_FILL_PRINT_OPTIONS";

            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.String);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = USERNAME;

            // Each permission comes back as a decimal output that is seeded with 0 before
            // execution.
            _PRINT_PDF = _cmdCommand.Parameters.Add("P_PRINT_PDF", MySqlDbType.Decimal);
            _PRINT_PDF.Direction = ParameterDirection.Output;
            _PRINT_PDF.Size = 200;
            _PRINT_PDF.Value = 0;

            _PRINT_WORD = _cmdCommand.Parameters.Add("P_PRINT_WORD", MySqlDbType.Decimal);
            _PRINT_WORD.Direction = ParameterDirection.Output;
            _PRINT_WORD.Size = 200;
            _PRINT_WORD.Value = 0;

            _PRINT_RTF = _cmdCommand.Parameters.Add("P_PRINT_RTF", MySqlDbType.Decimal);
            _PRINT_RTF.Direction = ParameterDirection.Output;
            _PRINT_RTF.Size = 200;
            _PRINT_RTF.Value = 0;

            _PRINT_EXCEL = _cmdCommand.Parameters.Add("P_PRINT_EXCEL", MySqlDbType.Decimal);
            _PRINT_EXCEL.Direction = ParameterDirection.Output;
            _PRINT_EXCEL.Size = 200;
            _PRINT_EXCEL.Value = 0;

            _PRINT_EXCEL_RECORD = _cmdCommand.Parameters.Add("P_PRINT_EXCEL_RECORD", MySqlDbType.Decimal);
            _PRINT_EXCEL_RECORD.Direction = ParameterDirection.Output;
            _PRINT_EXCEL_RECORD.Size = 200;
            _PRINT_EXCEL_RECORD.Value = 0;

            try
            {
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.ExecuteNonQuery();
            }
            catch
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw;
            }

            _conConnection.Close();
            // A flag is true only when its output's text is exactly 1. Example: P_PRINT_PDF
            // returning 1 sets CanPrintPdf true; 0, or DBNull whose text is empty, sets it false.
            // The outputs are read from the command's parameters after the connection is closed.
            CanPrintPdf = _cmdCommand.Parameters["P_PRINT_PDF"].Value.ToString().Equals("1");
            CanPrintWord = _cmdCommand.Parameters["P_PRINT_WORD"].Value.ToString().Equals("1");
            CanPrintRtf = _cmdCommand.Parameters["P_PRINT_RTF"].Value.ToString().Equals("1");
            CanPrintExcel = _cmdCommand.Parameters["P_PRINT_EXCEL"].Value.ToString().Equals("1");
            CanPrintExcelRecords = _cmdCommand.Parameters["P_PRINT_EXCEL_RECORD"].Value.ToString().Equals("1");
        }
        /// <summary>
        /// Calls the same procedure name as the first overload but adds P_CAM_RPT_CODE and three
        /// report outputs, so the two overloads send different parameter sets. Here parameter setup
        /// is inside the try as well, so any failure is logged and wrapped.
        /// </summary>
        public void FillPrintOptions(string USERNAME, string ReportCode, out bool CanPrintPdf, out bool CanPrintWord, out bool CanPrintRtf, out bool CanPrintExcel, out bool CanPrintExcelRecords,
                                                                                                                                                                         out bool CanViewReport, out bool CanDownloadReport, out bool CanPrintReport)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;

                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_FILL_PRINT_OPTIONS";

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.String);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = USERNAME;

                // The report code parameter is stored in the _USERNAME field; the username
                // parameter added just before stays in the collection, so both are sent. An empty
                // or null ReportCode is sent as DBNull.
                _USERNAME = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.String);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = string.IsNullOrEmpty(ReportCode) ? (object)DBNull.Value : ReportCode;

                _PRINT_PDF = _cmdCommand.Parameters.Add("P_PRINT_PDF", MySqlDbType.Decimal);
                _PRINT_PDF.Direction = ParameterDirection.Output;
                _PRINT_PDF.Size = 200;
                _PRINT_PDF.Value = 0;

                _PRINT_WORD = _cmdCommand.Parameters.Add("P_PRINT_WORD", MySqlDbType.Decimal);
                _PRINT_WORD.Direction = ParameterDirection.Output;
                _PRINT_WORD.Size = 200;
                _PRINT_WORD.Value = 0;

                _PRINT_RTF = _cmdCommand.Parameters.Add("P_PRINT_RTF", MySqlDbType.Decimal);
                _PRINT_RTF.Direction = ParameterDirection.Output;
                _PRINT_RTF.Size = 200;
                _PRINT_RTF.Value = 0;

                _PRINT_EXCEL = _cmdCommand.Parameters.Add("P_PRINT_EXCEL", MySqlDbType.Decimal);
                _PRINT_EXCEL.Direction = ParameterDirection.Output;
                _PRINT_EXCEL.Size = 200;
                _PRINT_EXCEL.Value = 0;

                _PRINT_EXCEL_RECORD = _cmdCommand.Parameters.Add("P_PRINT_EXCEL_RECORD", MySqlDbType.Decimal);
                _PRINT_EXCEL_RECORD.Direction = ParameterDirection.Output;
                _PRINT_EXCEL_RECORD.Size = 200;
                _PRINT_EXCEL_RECORD.Value = 0;

                _VIEW_REPORT = _cmdCommand.Parameters.Add("P_VIEW_REPORT", MySqlDbType.Decimal);
                _VIEW_REPORT.Direction = ParameterDirection.Output;
                _VIEW_REPORT.Size = 200;
                _VIEW_REPORT.Value = 0;

                _DOWNLOAD_REPORT = _cmdCommand.Parameters.Add("P_DOWNLOAD_REPORT", MySqlDbType.Decimal);
                _DOWNLOAD_REPORT.Direction = ParameterDirection.Output;
                _DOWNLOAD_REPORT.Size = 200;
                _DOWNLOAD_REPORT.Value = 0;

                _PRINT_REPORT = _cmdCommand.Parameters.Add("P_PRINT_REPORT", MySqlDbType.Decimal);
                _PRINT_REPORT.Direction = ParameterDirection.Output;
                _PRINT_REPORT.Size = 200;
                _PRINT_REPORT.Value = 0;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.ExecuteNonQuery();

                _conConnection.Close();
                CanPrintPdf = _cmdCommand.Parameters["P_PRINT_PDF"].Value.ToString().Equals("1");
                CanPrintWord = _cmdCommand.Parameters["P_PRINT_WORD"].Value.ToString().Equals("1");
                CanPrintRtf = _cmdCommand.Parameters["P_PRINT_RTF"].Value.ToString().Equals("1");
                CanPrintExcel = _cmdCommand.Parameters["P_PRINT_EXCEL"].Value.ToString().Equals("1");
                CanPrintExcelRecords = _cmdCommand.Parameters["P_PRINT_EXCEL_RECORD"].Value.ToString().Equals("1");
                // The three report flags follow the same exact-1 rule as the print flags.
                CanViewReport = _cmdCommand.Parameters["P_VIEW_REPORT"].Value.ToString().Equals("1");
                CanDownloadReport = _cmdCommand.Parameters["P_DOWNLOAD_REPORT"].Value.ToString().Equals("1");
                CanPrintReport = _cmdCommand.Parameters["P_PRINT_REPORT"].Value.ToString().Equals("1");
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);

            }
        }
        /// <summary>
        /// Creates a directory group through ADManager only when GroupExists reports none for NAME,
        /// and uses NAME for the description, display name, distinguished name and name. When the
        /// group already exists, strMSG is left untouched.
        /// </summary>
        private void InsertGroupToAD(string NAME, ref string strMSG)
        {
            try
            {
                if (!JalvoTro.DAL.ActiveDirectory.ADManager.GroupExists(NAME))
                {
                    JalvoTro.DAL.ActiveDirectory.ADManager.CreateADGroup(
                        new JalvoTro.DAL.ActiveDirectory.ADGroup
                        {
                            Description = NAME,
                            DisplayName = NAME,
                            DistinguishedName = NAME,
                            Name = NAME,

                        });
                }
            }
            catch (Exception)
            {
                // Any exception, from the existence check or from the creation, is swallowed and
                // reported only through this fixed text, which Insert tests to stop before the
                // database step.
                strMSG = "ErrInsertGroupToAD";
            }
        }
        /// <summary>
        /// InsertAD calls the same insert procedure as Insert but tags the row with sync source AD.
        /// It sends no change label, creator, creation date or GROUPS_ID parameters, and it neither
        /// calls the directory nor changes strMSG. Execution failures are rethrown unchanged
        /// without logging.
        /// </summary>
        public int InsertAD(int ID, string NAME, string NAME2, string SHORT_NAME, int STATUS, DateTime STATUS_DATE, int GROUP_TYPE, int CRG_COM_ID, int PRINT_PDF, int PRINT_WORD, int PRINT_RTF, int PRINT_EXCEL, int PRINT_EXCEL_RECORD, string DESCRIPTION
                                                                                                                                                                          , int VIEW_REPORT, int DOWNLOAD_REPORT, int PRINT_REPORT, ref string strMSG)
        {

            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;

            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_GROUPS_INSERT";

            // P_ID is an output: the ID argument seeds it before execution, and the new key is
            // read back from it afterwards.
            _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Decimal);
            _ID.Direction = ParameterDirection.Output;
            _ID.Value = ID;

            _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.String);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;

            _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.String);
            _NAME2.Direction = ParameterDirection.Input;
            _NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;

            _SHORT_NAME = _cmdCommand.Parameters.Add("P_SHORT_NAME", MySqlDbType.String);
            _SHORT_NAME.Direction = ParameterDirection.Input;
            _SHORT_NAME.Value = SHORT_NAME == null ? (object)DBNull.Value : SHORT_NAME;

            _STATUS = _cmdCommand.Parameters.Add("P_STATUS", MySqlDbType.Decimal);
            _STATUS.Direction = ParameterDirection.Input;
            _STATUS.Value = STATUS;

            _STATUS_DATE = _cmdCommand.Parameters.Add("P_STATUS_DATE", MySqlDbType.DateTime);
            _STATUS_DATE.Direction = ParameterDirection.Input;
            _STATUS_DATE.Value = STATUS_DATE;

            _GROUP_TYPE = _cmdCommand.Parameters.Add("P_GROUP_TYPE", MySqlDbType.Decimal);
            _GROUP_TYPE.Direction = ParameterDirection.Input;
            _GROUP_TYPE.Value = GROUP_TYPE;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Decimal);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID;

            _PRINT_PDF = _cmdCommand.Parameters.Add("P_PRINT_PDF", MySqlDbType.Decimal);
            _PRINT_PDF.Direction = ParameterDirection.Input;
            _PRINT_PDF.Value = PRINT_PDF;

            _PRINT_WORD = _cmdCommand.Parameters.Add("P_PRINT_WORD", MySqlDbType.Decimal);
            _PRINT_WORD.Direction = ParameterDirection.Input;
            _PRINT_WORD.Value = PRINT_WORD;

            _PRINT_RTF = _cmdCommand.Parameters.Add("P_PRINT_RTF", MySqlDbType.Decimal);
            _PRINT_RTF.Direction = ParameterDirection.Input;
            _PRINT_RTF.Value = PRINT_RTF;

            _PRINT_EXCEL = _cmdCommand.Parameters.Add("P_PRINT_EXCEL", MySqlDbType.Decimal);
            _PRINT_EXCEL.Direction = ParameterDirection.Input;
            _PRINT_EXCEL.Value = PRINT_EXCEL;

            _PRINT_EXCEL_RECORD = _cmdCommand.Parameters.Add("P_PRINT_EXCEL_RECORD", MySqlDbType.Decimal);
            _PRINT_EXCEL_RECORD.Direction = ParameterDirection.Input;
            _PRINT_EXCEL_RECORD.Value = PRINT_EXCEL_RECORD;

            _DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", MySqlDbType.String);
            _DESCRIPTION.Direction = ParameterDirection.Input;
            _DESCRIPTION.Value = DESCRIPTION == null ? (object)DBNull.Value : DESCRIPTION;

            _SYNC_SOURCE = _cmdCommand.Parameters.Add("P_SYNC_SOURCE", MySqlDbType.String);
            _SYNC_SOURCE.Direction = ParameterDirection.Input;
            // The literal AD marks rows inserted through this method; Insert sends DB instead.
            _SYNC_SOURCE.Value = "AD";

            _VIEW_REPORT = _cmdCommand.Parameters.Add("P_VIEW_REPORT", MySqlDbType.Decimal);
            _VIEW_REPORT.Direction = ParameterDirection.Input;
            _VIEW_REPORT.Value = VIEW_REPORT;

            _DOWNLOAD_REPORT = _cmdCommand.Parameters.Add("P_DOWNLOAD_REPORT", MySqlDbType.Decimal);
            _DOWNLOAD_REPORT.Direction = ParameterDirection.Input;
            _DOWNLOAD_REPORT.Value = DOWNLOAD_REPORT;

            _PRINT_REPORT = _cmdCommand.Parameters.Add("P_PRINT_REPORT", MySqlDbType.Decimal);
            _PRINT_REPORT.Direction = ParameterDirection.Input;
            _PRINT_REPORT.Value = PRINT_REPORT;

            try
            {
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.ExecuteNonQuery();

                // The output is converted through its text. Example: an output of 42 becomes "42"
                // and 42 is returned; a DBNull output becomes an empty string, which
                // Convert.ToInt32 rejects with a FormatException.
                int Insert_ID = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());

                _conConnection.Close();
                return Insert_ID;
            }
            catch
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw;
            }
        }
        /*------------------------------ LOAD ----------------------------------*/
        public void Load(ref int ID, ref string NAME, ref string NAME2, ref string SHORT_NAME, ref int STATUS, ref DateTime STATUS_DATE, ref int GROUP_TYPE, ref int CRG_COM_ID, ref int PRINT_PDF,
                                                                                ref int PRINT_WORD, ref int PRINT_RTF, ref int PRINT_EXCEL, ref int PRINT_EXCEL_RECORD, ref int CHANGE_LABEL, ref string DESCRIPTION,
                                                                                                       ref int VIEW_REPORT, ref int DOWNLOAD_REPORT, ref int PRINT_REPORT)
        {
            // Load reads one group by id into the ref arguments. When the procedure returns no
            // rows, every argument keeps the value the caller passed. Example: ID 7 with no match
            // leaves ID at 7 and NAME as it was.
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
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_GROUPS_Load";

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Decimal);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // With CloseConnection, closing the reader also closes the connection; the
                        // reader is closed explicitly below, before the using blocks end.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        if (_dtrDataReader.HasRows)
                        {
                            // Only the first row is read. NAME2, SHORT_NAME and DESCRIPTION turn
                            // DBNull into an empty string, and NAME does the same through
                            // Convert.ToString. The numeric and date columns go through Convert,
                            // which throws on DBNull and sends the method into the catch.
                            _dtrDataReader.Read();
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                            SHORT_NAME = _dtrDataReader["SHORT_NAME"] != DBNull.Value ? (string)_dtrDataReader["SHORT_NAME"] : "";
                            STATUS = Convert.ToInt32(_dtrDataReader["STATUS"]);
                            STATUS_DATE = Convert.ToDateTime(_dtrDataReader["STATUS_DATE"]);
                            GROUP_TYPE = Convert.ToInt32(_dtrDataReader["GROUP_TYPE"]);
                            CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            PRINT_PDF = Convert.ToInt32(_dtrDataReader["PRINT_PDF"]);
                            PRINT_WORD = Convert.ToInt32(_dtrDataReader["PRINT_WORD"]);
                            PRINT_RTF = Convert.ToInt32(_dtrDataReader["PRINT_RTF"]);
                            PRINT_EXCEL = Convert.ToInt32(_dtrDataReader["PRINT_EXCEL"]);
                            PRINT_EXCEL_RECORD = Convert.ToInt32(_dtrDataReader["PRINT_EXCEL_RECORD"]);
                            CHANGE_LABEL = Convert.ToInt32(_dtrDataReader["CHANGE_LABEL"]);
                            DESCRIPTION = _dtrDataReader["DESCRIPTION"] != DBNull.Value ? (string)_dtrDataReader["DESCRIPTION"] : "";
                            VIEW_REPORT = Convert.ToInt32(_dtrDataReader["VIEW_REPORT"]);
                            DOWNLOAD_REPORT = Convert.ToInt32(_dtrDataReader["DOWNLOAD_REPORT"]);
                            PRINT_REPORT = Convert.ToInt32(_dtrDataReader["PRINT_REPORT"]);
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
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);

            }
        }
        /*------------------------------ INSERT ----------------------------------*/
        public int Insert(int ID, string NAME, string NAME2, string SHORT_NAME, int STATUS, DateTime STATUS_DATE, int GROUP_TYPE, int CRG_COM_ID, int PRINT_PDF, int PRINT_WORD, int PRINT_RTF,
                                                                                                             int PRINT_EXCEL, int PRINT_EXCEL_RECORD, int CHANGE_LABEL, string DESCRIPTION, int VIEW_REPORT, int DOWNLOAD_REPORT
                                                                                                           , int PRINT_REPORT, ref string strMSG, string CREATED_BY, DateTime CREATION_DATE, int GROUPS_ID)
        {

            // Insert optionally creates the directory group first, then inserts the row with sync
            // source DB and returns the new id taken from P_ID.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // The directory step runs only when ADIntegration equals On exactly, case
                        // included. A non-empty strMSG afterwards returns 0 with no database call.
                        // A value the caller passed in also counts, so strMSG must arrive null or
                        // empty for the insert to run. If the database insert later fails, the
                        // directory group already created remains.
                        if (JalvoTro.DAL.ActiveDirectory.ADUtility.ADIntegration == "On")
                        {
                            InsertGroupToAD(NAME, ref strMSG);
                            if (!string.IsNullOrEmpty(strMSG)) return 0;
                        }

                        // The connection is configured only after the directory step, so the early
                        // return of 0 never uses it; the using blocks still dispose both objects.
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_GROUPS_INSERT";

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Decimal);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.String);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.String);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;

                        _SHORT_NAME = _cmdCommand.Parameters.Add("P_SHORT_NAME", MySqlDbType.String);
                        _SHORT_NAME.Direction = ParameterDirection.Input;
                        _SHORT_NAME.Value = SHORT_NAME == null ? (object)DBNull.Value : SHORT_NAME;

                        _STATUS = _cmdCommand.Parameters.Add("P_STATUS", MySqlDbType.Decimal);
                        _STATUS.Direction = ParameterDirection.Input;
                        _STATUS.Value = STATUS;

                        _STATUS_DATE = _cmdCommand.Parameters.Add("P_STATUS_DATE", MySqlDbType.DateTime);
                        _STATUS_DATE.Direction = ParameterDirection.Input;
                        _STATUS_DATE.Value = STATUS_DATE;

                        _GROUP_TYPE = _cmdCommand.Parameters.Add("P_GROUP_TYPE", MySqlDbType.Decimal);
                        _GROUP_TYPE.Direction = ParameterDirection.Input;
                        _GROUP_TYPE.Value = GROUP_TYPE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Decimal);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _PRINT_PDF = _cmdCommand.Parameters.Add("P_PRINT_PDF", MySqlDbType.Decimal);
                        _PRINT_PDF.Direction = ParameterDirection.Input;
                        _PRINT_PDF.Value = PRINT_PDF;

                        _PRINT_WORD = _cmdCommand.Parameters.Add("P_PRINT_WORD", MySqlDbType.Decimal);
                        _PRINT_WORD.Direction = ParameterDirection.Input;
                        _PRINT_WORD.Value = PRINT_WORD;

                        _PRINT_RTF = _cmdCommand.Parameters.Add("P_PRINT_RTF", MySqlDbType.Decimal);
                        _PRINT_RTF.Direction = ParameterDirection.Input;
                        _PRINT_RTF.Value = PRINT_RTF;

                        _PRINT_EXCEL = _cmdCommand.Parameters.Add("P_PRINT_EXCEL", MySqlDbType.Decimal);
                        _PRINT_EXCEL.Direction = ParameterDirection.Input;
                        _PRINT_EXCEL.Value = PRINT_EXCEL;

                        _PRINT_EXCEL_RECORD = _cmdCommand.Parameters.Add("P_PRINT_EXCEL_RECORD", MySqlDbType.Decimal);
                        _PRINT_EXCEL_RECORD.Direction = ParameterDirection.Input;
                        _PRINT_EXCEL_RECORD.Value = PRINT_EXCEL_RECORD;

                        _CHANGE_LABEL = _cmdCommand.Parameters.Add("P_CHANGE_LABEL", MySqlDbType.Decimal);
                        _CHANGE_LABEL.Direction = ParameterDirection.Input;
                        _CHANGE_LABEL.Value = CHANGE_LABEL;

                        _DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", MySqlDbType.String);
                        _DESCRIPTION.Direction = ParameterDirection.Input;
                        _DESCRIPTION.Value = DESCRIPTION == null ? (object)DBNull.Value : DESCRIPTION;

                        _SYNC_SOURCE = _cmdCommand.Parameters.Add("P_SYNC_SOURCE", MySqlDbType.String);
                        _SYNC_SOURCE.Direction = ParameterDirection.Input;
                        _SYNC_SOURCE.Value = "DB";

                        _VIEW_REPORT = _cmdCommand.Parameters.Add("P_VIEW_REPORT", MySqlDbType.Decimal);
                        _VIEW_REPORT.Direction = ParameterDirection.Input;
                        _VIEW_REPORT.Value = VIEW_REPORT;

                        _DOWNLOAD_REPORT = _cmdCommand.Parameters.Add("P_DOWNLOAD_REPORT", MySqlDbType.Decimal);
                        _DOWNLOAD_REPORT.Direction = ParameterDirection.Input;
                        _DOWNLOAD_REPORT.Value = DOWNLOAD_REPORT;

                        _PRINT_REPORT = _cmdCommand.Parameters.Add("P_PRINT_REPORT", MySqlDbType.Decimal);
                        _PRINT_REPORT.Direction = ParameterDirection.Input;
                        _PRINT_REPORT.Value = PRINT_REPORT;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.String);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CREATED_BY;

                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySqlDbType.DateTime);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = CREATION_DATE;

                        _GROUPS_ID = _cmdCommand.Parameters.Add("P_GROUPS_ID", MySqlDbType.Decimal);
                        _GROUPS_ID.Direction = ParameterDirection.Input;
                        // -1 is the value sent as NULL; any other value, including 0, is sent as
                        // is. Example: GROUPS_ID -1 sends NULL, and 5 sends 5.
                        _GROUPS_ID.Value = GROUPS_ID == -1 ? DBNull.Value : (object)GROUPS_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();

                        // Same text-based conversion as in InsertAD: an output of 42 returns 42.
                        int Insert_ID = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        _conConnection.Close();

                        return Insert_ID;
                    }
                }
            }
            catch (Exception ex)
            {
                // Directory errors never reach this block because InsertGroupToAD swallows them;
                // database failures are logged and wrapped here.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);

            }

        }
        /*------------------------------ LOAD ALL ----------------------------------*/
        public MySqlDataReader LoadAll(int? Com_ID)
        {
            // Returns an open reader over the load-all procedure's rows for Com_ID, sending NULL
            // when Com_ID is absent. Ownership and error rules match LoadByCompany: the caller
            // must close the reader to release the connection.
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;

                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_GROUPS_Load_All";

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Decimal);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = Com_ID != null ? Com_ID : (object)DBNull.Value;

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
        /*------------------------------ UPDATE ----------------------------------*/
        public void Update(int ID, string NAME, string NAME2, string SHORT_NAME, int STATUS, DateTime STATUS_DATE, int GROUP_TYPE, int CRG_COM_ID, int PRINT_PDF, int PRINT_WORD, int PRINT_RTF,
                                                                                               int PRINT_EXCEL, int PRINT_EXCEL_RECORD, int CHANGE_LABEL, string DESCRIPTION, int VIEW_REPORT, int DOWNLOAD_REPORT,
                                                                                               int PRINT_REPORT, string MODIFY_BY, DateTime MODIFICATION_DATE)
        {

            // Update sends every group field plus the modifier and modification date, returns
            // nothing on success, and throws when the procedure reports an error message.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            string Error = "";
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_GROUPS_Update";

                        // The error code and message outputs are added before the inputs; only the
                        // message is read after execution.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.String);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 4000;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.String);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = null;

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Decimal);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.String);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.String);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;

                        _SHORT_NAME = _cmdCommand.Parameters.Add("P_SHORT_NAME", MySqlDbType.String);
                        _SHORT_NAME.Direction = ParameterDirection.Input;
                        _SHORT_NAME.Value = SHORT_NAME == null ? (object)DBNull.Value : SHORT_NAME;

                        _STATUS = _cmdCommand.Parameters.Add("P_STATUS", MySqlDbType.Decimal);
                        _STATUS.Direction = ParameterDirection.Input;
                        _STATUS.Value = STATUS;

                        _STATUS_DATE = _cmdCommand.Parameters.Add("P_STATUS_DATE", MySqlDbType.DateTime);
                        _STATUS_DATE.Direction = ParameterDirection.Input;
                        _STATUS_DATE.Value = STATUS_DATE;

                        _GROUP_TYPE = _cmdCommand.Parameters.Add("P_GROUP_TYPE", MySqlDbType.Decimal);
                        _GROUP_TYPE.Direction = ParameterDirection.Input;
                        _GROUP_TYPE.Value = GROUP_TYPE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Decimal);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _PRINT_PDF = _cmdCommand.Parameters.Add("P_PRINT_PDF", MySqlDbType.Decimal);
                        _PRINT_PDF.Direction = ParameterDirection.Input;
                        _PRINT_PDF.Value = PRINT_PDF;

                        _PRINT_WORD = _cmdCommand.Parameters.Add("P_PRINT_WORD", MySqlDbType.Decimal);
                        _PRINT_WORD.Direction = ParameterDirection.Input;
                        _PRINT_WORD.Value = PRINT_WORD;

                        _PRINT_RTF = _cmdCommand.Parameters.Add("P_PRINT_RTF", MySqlDbType.Decimal);
                        _PRINT_RTF.Direction = ParameterDirection.Input;
                        _PRINT_RTF.Value = PRINT_RTF;

                        _PRINT_EXCEL = _cmdCommand.Parameters.Add("P_PRINT_EXCEL", MySqlDbType.Decimal);
                        _PRINT_EXCEL.Direction = ParameterDirection.Input;
                        _PRINT_EXCEL.Value = PRINT_EXCEL;

                        _PRINT_EXCEL_RECORD = _cmdCommand.Parameters.Add("P_PRINT_EXCEL_RECORD", MySqlDbType.Decimal);
                        _PRINT_EXCEL_RECORD.Direction = ParameterDirection.Input;
                        _PRINT_EXCEL_RECORD.Value = PRINT_EXCEL_RECORD;

                        _CHANGE_LABEL = _cmdCommand.Parameters.Add("P_CHANGE_LABEL", MySqlDbType.Decimal);
                        _CHANGE_LABEL.Direction = ParameterDirection.Input;
                        _CHANGE_LABEL.Value = CHANGE_LABEL;

                        _DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", MySqlDbType.String);
                        _DESCRIPTION.Direction = ParameterDirection.Input;
                        _DESCRIPTION.Value = DESCRIPTION == null ? (object)DBNull.Value : DESCRIPTION;

                        _VIEW_REPORT = _cmdCommand.Parameters.Add("P_VIEW_REPORT", MySqlDbType.Decimal);
                        _VIEW_REPORT.Direction = ParameterDirection.Input;
                        _VIEW_REPORT.Value = VIEW_REPORT;

                        _DOWNLOAD_REPORT = _cmdCommand.Parameters.Add("P_DOWNLOAD_REPORT", MySqlDbType.Decimal);
                        _DOWNLOAD_REPORT.Direction = ParameterDirection.Input;
                        _DOWNLOAD_REPORT.Value = DOWNLOAD_REPORT;

                        _PRINT_REPORT = _cmdCommand.Parameters.Add("P_PRINT_REPORT", MySqlDbType.Decimal);
                        _PRINT_REPORT.Direction = ParameterDirection.Input;
                        _PRINT_REPORT.Value = PRINT_REPORT;

                        _MODIFY_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", MySqlDbType.String);
                        _MODIFY_BY.Direction = ParameterDirection.Input;
                        _MODIFY_BY.Value = MODIFY_BY;

                        _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", MySqlDbType.DateTime);
                        _MODIFICATION_DATE.Direction = ParameterDirection.Input;
                        _MODIFICATION_DATE.Value = MODIFICATION_DATE;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();

                        // Example: a DBNull P_ERROR_MSG gives "" and the method returns normally;
                        // any message text throws inside the try, is caught below, logged, and
                        // rethrown with a null inner exception.
                        Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        _conConnection.Close();

                        if (!string.IsNullOrEmpty(Error) && Error != "null") { throw new Exception(Error.ToString()); }

                    }
                }
            }
            catch (Exception ex)
            {
                // By the time control reaches this block, the using blocks have already disposed
                // the connection and command, so only logging and wrapping happen here.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
    }
}
