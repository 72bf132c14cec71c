/*
 * Wraps Oracle stored procedures in two packages to read, create, update and delete security
 * groups, and to fetch a user's print and report permissions. Each public method builds a new
 * connection and command, binds parameters by name, calls UtilitiesDAL.ProcessConnection,
 * executes, and then hands back output parameters, an open reader or a filled DataSet. All methods
 * write to the same instance fields for the connection, command, reader and parameters, so calls
 * on one instance must not overlap. Most failures are logged through LogLibrary.WriteErrorLog and
 * rethrown as a new Exception. Insert may first create a directory group of the same name when the
 * AD settings call for it.
 */
using System;
using System.Data;
using System.Data.OleDb;
using Oracle.DataAccess;
using Oracle.DataAccess.Client;

namespace Securities.DAL.DataBase
{
    /// <summary>
    /// Carries no state between calls beyond the most recent connection, command, reader, adapter
    /// and parameter objects. Each public method replaces these at its start, so what a field holds
    /// after a call belongs to that call only.
    /// </summary>
    public class GROUPS_DAL
    {
        /// <summary>
        /// The connection string is copied from UtilitiesDAL once, when the instance is
        /// constructed, and every new connection gets this copy. A later change to that setting is
        /// not seen by an existing instance.
        /// </summary>
        string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.OracleConnectionString;

        /// <summary>
        /// The parameter fields are assigned from Parameters.Add on the current command. Output
        /// values are read back through the command's collection by parameter name, not through
        /// these fields.
        /// </summary>
        private OracleParameter _ERR_MSG;
        private OracleParameter _ERR_CODE;
        /// <summary>
        /// The catch blocks close and dispose whatever these two fields hold when the exception
        /// reaches them.
        /// </summary>
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        /// <summary>
        /// Holds the reader returned by LoadByCompany or LoadAll, or the reader from which Load
        /// takes one row.
        /// </summary>
        private OracleDataReader _dtrDataReader;
        /// <summary>
        /// Only LoadBySearch and LoadByName create and use the adapter, to fill a DataSet from the
        /// ref cursor.
        /// </summary>
        private OracleDataAdapter _dataAdapter;
        private OracleParameter _RefCursor;
        private OracleParameter _ID;
        private OracleParameter _NAME;
        private OracleParameter _NAME2;
        private OracleParameter _SHORT_NAME;
        private OracleParameter _STATUS;
        private OracleParameter _STATUS_DATE;
        private OracleParameter _GROUP_TYPE;
        private OracleParameter _CRG_COM_ID;
        private OracleParameter _DOM_GROUP_TYPE_ID;
        private OracleParameter _PRINT_PDF;
        private OracleParameter _PRINT_WORD;
        private OracleParameter _PRINT_RTF;
        private OracleParameter _PRINT_EXCEL;
        private OracleParameter _PRINT_EXCEL_RECORD;
        private OracleParameter _CHANGE_LABEL;
        private OracleParameter _DESCRIPTION;
        private OracleParameter _SYNC_SOURCE;
        private OracleParameter _VIEW_REPORT;
        private OracleParameter _DOWNLOAD_REPORT;
        private OracleParameter _PRINT_REPORT;
        private OracleParameter _IS_SUPER;
        private OracleParameter _CREATED_BY;
        private OracleParameter _CREATION_DATE;
        private OracleParameter _GROUPS_ID;
        private OracleParameter _MODIFY_BY;
        private OracleParameter _MODIFICATION_DATE;
        private OracleParameter _CRG_ID;
        private OracleParameter _USERNAME;

        /// <summary>
        /// Calls CSR_GROUPS_DELETE_SUBLEVEL for the given id and treats any message from the
        /// procedure as a failure. The method returns only when P_ERROR_MSG comes back as an empty
        /// string or the literal text "null", so a caller gets either that text back or an
        /// exception.
        /// </summary>
        public string Delete(Int32? ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            try
            {
                // The using blocks dispose the connection and command on every way out, including
                // the throw on an error message. The catch then calls Close and Dispose on those
                // same objects.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_GROUPS_DELETE_SUBLEVEL";

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Varchar2);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        // Both error values are output-only. Their Size values, 200 for the code
                        // and 4000 for the message, set how much text the driver returns for each.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Char);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Char);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = null;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        // Binding by name matches each parameter to the procedure argument of the
                        // same name. Without it, ODP.NET binds by position, and the order of the
                        // Add calls would have to match the procedure's argument list.
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // For example, a returned "Group in use" becomes an exception with that
                        // text, while a returned "null" is passed back as the result.
                        string strRETURN = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        _conConnection.Close();
                        if (strRETURN != "" && strRETURN != "null")
                        {
                            throw new Exception(strRETURN);
                        }
                        return strRETURN;
                    }
                }
            }
            catch (Exception exc)
            {
                // WriteErrorLog receives the original exception, and the string it returns becomes
                // the new message. Only exc.InnerException is attached, so the new exception does
                // not carry exc itself.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exc), exc.InnerException);
            } 
        }

        /// <summary>
        /// Runs CSR_GROUPS_LOAD_BySearch and copies the cursor's rows into a table named "GROUPS"
        /// in a new DataSet. Company, group type and name are optional filters that are sent as
        /// database null when they are absent. The group type domain and the user name are always
        /// sent as given.
        /// </summary>
        public DataSet LoadBySearch(string strName, Int32? intCompanyID, Int32? intGroupType, Int32 GroupTypeDomain, string userName)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dstReader = new DataSet();
                        _conConnection.ConnectionString = _ConnectionString;
                        _dataAdapter = new OracleDataAdapter();
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_GROUPS_LOAD_BySearch";

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // For example, intCompanyID = 5 sends 5, while null sends DBNull.Value, so
                        // the procedure receives SQL NULL for that filter.
                        _CRG_COM_ID.Value = (intCompanyID != null) ? intCompanyID : Convert.DBNull;

                        _GROUP_TYPE = _cmdCommand.Parameters.Add("P_GROUP_TYPE", OracleDbType.Int32);
                        _GROUP_TYPE.Direction = ParameterDirection.Input;
                        _GROUP_TYPE.Value = (intGroupType != null) ? intGroupType : Convert.DBNull;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        // Both null and "" become database null, so an empty name and no name at
                        // all filter the same way.
                        _NAME.Value = (string.IsNullOrEmpty(strName) ? Convert.DBNull : strName);

                        _DOM_GROUP_TYPE_ID = _cmdCommand.Parameters.Add("P_GROUP_TYPE_DOM_ID", OracleDbType.Varchar2);
                        _DOM_GROUP_TYPE_ID.Direction = ParameterDirection.Input;
                        // GroupTypeDomain is a non-nullable int, so this parameter always carries
                        // a value even though it is declared as Varchar2.
                        _DOM_GROUP_TYPE_ID.Value = GroupTypeDomain;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = userName;

                        // The procedure returns its result rows through this ref cursor output,
                        // and Fill reads them from it.
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // The table name passed here is how the rows are found afterwards, as
                        // dstReader.Tables["GROUPS"].
                        _dataAdapter.Fill(dstReader, "GROUPS");
                        _conConnection.Close();
                        return dstReader;
                    }
                }
            }
            catch (Exception exc)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // This is the same logging wrap as in Delete. The query's own exception is not
                // attached directly.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exc), exc.InnerException);
            }        
        }

        /// <summary>
        /// Returns an open OracleDataReader over the cursor of CSR_GROUPS_BY_COMPANY for a user and
        /// an optional company; a null company is sent as database null. A using block here would
        /// close the connection before the caller could read. Instead, the reader is opened with
        /// CloseConnection, so the connection stays open until the caller closes or disposes the
        /// reader.
        /// </summary>
        public OracleDataReader LoadByCompany(int? CompanyID, string userName)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_GROUPS_BY_COMPANY";

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = userName;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = (CompanyID != null) ? CompanyID : Convert.DBNull;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // With CommandBehavior.CloseConnection, closing the reader also closes the
                // connection. Ownership of both passes to the caller.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception exc)
            {
                // The connection and command are disposed only if the connection had reached the
                // Open state. The reader field is closed if it is set. Unlike most catches in this
                // class, the new exception keeps exc.Message and is not logged.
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
        /// Follows the same pattern as LoadBySearch but takes only the company and name filters. It
        /// calls CSR_GROUPS_LOAD_ByName and returns a DataSet whose rows are in the table "GROUPS".
        /// </summary>
        public DataSet LoadByName(string strName, Int32? intCompanyID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dstReader = new DataSet();
                        _conConnection.ConnectionString = _ConnectionString;
                        _dataAdapter = new OracleDataAdapter();
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_GROUPS_LOAD_ByName";

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = (intCompanyID != null) ? intCompanyID : Convert.DBNull;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        // As in LoadBySearch, null and "" both send database null for the name.
                        _NAME.Value = string.IsNullOrEmpty(strName) ? Convert.DBNull : strName;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dstReader, "GROUPS");
                        _conConnection.Close();
                        return dstReader;
                    }
                }
            }
            catch (Exception exc)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exc), exc.InnerException);
            }        
        }

        /// <summary>
        /// Calls FILL_PRINT_OPTIONS for a user and turns its five integer outputs into booleans.
        /// The parameters are built outside the try. Execution errors close the connection and are
        /// rethrown unchanged with throw;, without logging.
        /// </summary>
        public void FillPrintOptions(string USERNAME, out bool CanPrintPdf, out bool CanPrintWord, out bool CanPrintRtf, out bool CanPrintExcel, out bool CanPrintExcelRecords)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.FILL_PRINT_OPTIONS";

            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = USERNAME;

            // Each output starts at 0. After execution, a flag is true only when the text of the
            // returned value is exactly "1".
            _PRINT_PDF = _cmdCommand.Parameters.Add("P_PRINT_PDF", OracleDbType.Int32);
            _PRINT_PDF.Direction = ParameterDirection.Output;
            _PRINT_PDF.Size = 200;
            _PRINT_PDF.Value = 0;

            _PRINT_WORD = _cmdCommand.Parameters.Add("P_PRINT_WORD", OracleDbType.Int32);
            _PRINT_WORD.Direction = ParameterDirection.Output;
            _PRINT_WORD.Size = 200;
            _PRINT_WORD.Value = 0;

            _PRINT_RTF = _cmdCommand.Parameters.Add("P_PRINT_RTF", OracleDbType.Int32);
            _PRINT_RTF.Direction = ParameterDirection.Output;
            _PRINT_RTF.Size = 200;
            _PRINT_RTF.Value = 0;

            _PRINT_EXCEL = _cmdCommand.Parameters.Add("P_PRINT_EXCEL", OracleDbType.Int32);
            _PRINT_EXCEL.Direction = ParameterDirection.Output;
            _PRINT_EXCEL.Size = 200;
            _PRINT_EXCEL.Value = 0;

            _PRINT_EXCEL_RECORD = _cmdCommand.Parameters.Add("P_PRINT_EXCEL_RECORD", OracleDbType.Int32);
            _PRINT_EXCEL_RECORD.Direction = ParameterDirection.Output;
            _PRINT_EXCEL_RECORD.Size = 200;
            _PRINT_EXCEL_RECORD.Value = 0;

            try
            {
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _cmdCommand.ExecuteNonQuery();
            }
            catch
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw;
            }
            // The connection is closed before the outputs are read. ExecuteNonQuery has already
            // stored the output values in the command's parameters, so they stay readable after
            // the close.
            _conConnection.Close();

            // For example, P_PRINT_PDF returning 1 gives "1" and so true. Returning 0 or 2 gives
            // false.
            CanPrintPdf = _cmdCommand.Parameters["P_PRINT_PDF"].Value.ToString().Equals("1");
            CanPrintWord = _cmdCommand.Parameters["P_PRINT_WORD"].Value.ToString().Equals("1");
            CanPrintRtf = _cmdCommand.Parameters["P_PRINT_RTF"].Value.ToString().Equals("1");
            CanPrintExcel = _cmdCommand.Parameters["P_PRINT_EXCEL"].Value.ToString().Equals("1");
            CanPrintExcelRecords = _cmdCommand.Parameters["P_PRINT_EXCEL_RECORD"].Value.ToString().Equals("1");
        }

        /// <summary>
        /// Calls the same FILL_PRINT_OPTIONS name with a report code added. Besides the five print
        /// flags, it reads three more for viewing, downloading and printing that report. The whole
        /// body sits in the try, so failures while building parameters are also logged and wrapped.
        /// </summary>
        public void FillPrintOptions(string USERNAME, string ReportCode, out bool CanPrintPdf, out bool CanPrintWord, out bool CanPrintRtf, out bool CanPrintExcel, out bool CanPrintExcelRecords, out bool CanViewReport, out bool CanDownloadReport, out bool CanPrintReport)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.FILL_PRINT_OPTIONS";

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = USERNAME;

                // The report code is bound through the _CRG_ID field to P_CAM_RPT_CODE. A null or
                // empty code is sent as database null.
                _CRG_ID = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                _CRG_ID.Direction = ParameterDirection.Input;
                _CRG_ID.Value = string.IsNullOrEmpty(ReportCode) ? Convert.DBNull : ReportCode;

                _PRINT_PDF = _cmdCommand.Parameters.Add("P_PRINT_PDF", OracleDbType.Int32);
                _PRINT_PDF.Direction = ParameterDirection.Output;
                _PRINT_PDF.Size = 200;
                _PRINT_PDF.Value = 0;

                _PRINT_WORD = _cmdCommand.Parameters.Add("P_PRINT_WORD", OracleDbType.Int32);
                _PRINT_WORD.Direction = ParameterDirection.Output;
                _PRINT_WORD.Size = 200;
                _PRINT_WORD.Value = 0;

                _PRINT_RTF = _cmdCommand.Parameters.Add("P_PRINT_RTF", OracleDbType.Int32);
                _PRINT_RTF.Direction = ParameterDirection.Output;
                _PRINT_RTF.Size = 200;
                _PRINT_RTF.Value = 0;

                _PRINT_EXCEL = _cmdCommand.Parameters.Add("P_PRINT_EXCEL", OracleDbType.Int32);
                _PRINT_EXCEL.Direction = ParameterDirection.Output;
                _PRINT_EXCEL.Size = 200;
                _PRINT_EXCEL.Value = 0;

                _PRINT_EXCEL_RECORD = _cmdCommand.Parameters.Add("P_PRINT_EXCEL_RECORD", OracleDbType.Int32);
                _PRINT_EXCEL_RECORD.Direction = ParameterDirection.Output;
                _PRINT_EXCEL_RECORD.Size = 200;
                _PRINT_EXCEL_RECORD.Value = 0;

                _VIEW_REPORT = _cmdCommand.Parameters.Add("P_VIEW_REPORT", OracleDbType.Int32);
                _VIEW_REPORT.Direction = ParameterDirection.Output;
                _VIEW_REPORT.Size = 200;
                _VIEW_REPORT.Value = 0;

                _DOWNLOAD_REPORT = _cmdCommand.Parameters.Add("P_DOWNLOAD_REPORT", OracleDbType.Int32);
                _DOWNLOAD_REPORT.Direction = ParameterDirection.Output;
                _DOWNLOAD_REPORT.Size = 200;
                _DOWNLOAD_REPORT.Value = 0;

                _PRINT_REPORT = _cmdCommand.Parameters.Add("P_PRINT_REPORT", OracleDbType.Int32);
                _PRINT_REPORT.Direction = ParameterDirection.Output;
                _PRINT_REPORT.Size = 200;
                _PRINT_REPORT.Value = 0;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _cmdCommand.ExecuteNonQuery();
                // The outputs are read after the close for the same reason as in the other
                // overload.
                _conConnection.Close();

                // Every flag uses the same exact "1" test. The out values are assigned only after
                // a successful execute; any exception before that goes to the catch and rethrows.
                CanPrintPdf = _cmdCommand.Parameters["P_PRINT_PDF"].Value.ToString().Equals("1");
                CanPrintWord = _cmdCommand.Parameters["P_PRINT_WORD"].Value.ToString().Equals("1");
                CanPrintRtf = _cmdCommand.Parameters["P_PRINT_RTF"].Value.ToString().Equals("1");
                CanPrintExcel = _cmdCommand.Parameters["P_PRINT_EXCEL"].Value.ToString().Equals("1");
                CanPrintExcelRecords = _cmdCommand.Parameters["P_PRINT_EXCEL_RECORD"].Value.ToString().Equals("1");
                CanViewReport = _cmdCommand.Parameters["P_VIEW_REPORT"].Value.ToString().Equals("1");
                CanDownloadReport = _cmdCommand.Parameters["P_DOWNLOAD_REPORT"].Value.ToString().Equals("1");
                CanPrintReport = _cmdCommand.Parameters["P_PRINT_REPORT"].Value.ToString().Equals("1");
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// Creates a directory group through ADManager when GroupExists reports none, putting NAME
        /// into the description, display name, distinguished name and name. The method never
        /// throws. Any failure, in the existence check or in the creation, sets strMSG to
        /// "ErrInsertGroupToAD". On success strMSG is left as it was.
        /// </summary>
        private void InsertGroupToAD(string NAME, ref string strMSG)
        {
            try
            {
                if (!JalvoTro.DAL.ActiveDirectory.ADManager.GroupExists(NAME))
                {
                    // When the group already exists, nothing is created and no message is set, so
                    // an existing group counts as success for Insert.
                    JalvoTro.DAL.ActiveDirectory.ADManager.CreateADGroup(new JalvoTro.DAL.ActiveDirectory.ADGroup
                    {
                        Description = NAME,
                        DisplayName = NAME,
                        DistinguishedName = NAME,
                        Name = NAME
                    });
                }
            }
            catch (Exception)
            {
                strMSG = "ErrInsertGroupToAD";
            }
        }

        /// <summary>
        /// Inserts a group row through CSR_GROUPS_INSERT with sync source "AD" and returns the new
        /// id from P_ID. Unlike Insert, it never calls the directory and sends no change-label,
        /// creator, creation date or parent group values. Database errors close the connection and
        /// are rethrown unchanged.
        /// </summary>
        public int InsertAD(int ID,
                            string NAME,
                            string NAME2,
                            string SHORT_NAME,
                            int STATUS,
                            DateTime STATUS_DATE,
                            int GROUP_TYPE,
                            int CRG_COM_ID,
                            int PRINT_PDF,
                            int PRINT_WORD,
                            int PRINT_RTF,
                            int PRINT_EXCEL,
                            int PRINT_EXCEL_RECORD,
                            string DESCRIPTION,
                            int VIEW_REPORT,
                            int DOWNLOAD_REPORT,
                            int PRINT_REPORT,
                            ref string strMSG)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_GROUPS_INSERT";

            // P_ID is an output. The new id is parsed from its text, so "42" becomes 42, and text
            // that is not a whole number makes Convert.ToInt32 throw a FormatException inside the
            // try.
            _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
            _ID.Direction = ParameterDirection.Output;
            _ID.Value = ID;

            _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;

            _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
            _NAME2.Direction = ParameterDirection.Input;
            _NAME2.Value = ((NAME2 == null) ? Convert.DBNull : NAME2);

            _SHORT_NAME = _cmdCommand.Parameters.Add("P_SHORT_NAME", OracleDbType.Varchar2);
            _SHORT_NAME.Direction = ParameterDirection.Input;
            _SHORT_NAME.Value = ((SHORT_NAME == null) ? Convert.DBNull : SHORT_NAME);

            _STATUS = _cmdCommand.Parameters.Add("P_STATUS", OracleDbType.Int32);
            _STATUS.Direction = ParameterDirection.Input;
            _STATUS.Value = STATUS;

            _STATUS_DATE = _cmdCommand.Parameters.Add("P_STATUS_DATE", OracleDbType.Date);
            _STATUS_DATE.Direction = ParameterDirection.Input;
            _STATUS_DATE.Value = STATUS_DATE;

            _GROUP_TYPE = _cmdCommand.Parameters.Add("P_GROUP_TYPE", OracleDbType.Int32);
            _GROUP_TYPE.Direction = ParameterDirection.Input;
            _GROUP_TYPE.Value = GROUP_TYPE;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID;

            _PRINT_PDF = _cmdCommand.Parameters.Add("P_PRINT_PDF", OracleDbType.Int32);
            _PRINT_PDF.Direction = ParameterDirection.Input;
            _PRINT_PDF.Value = PRINT_PDF;

            _PRINT_WORD = _cmdCommand.Parameters.Add("P_PRINT_WORD", OracleDbType.Int32);
            _PRINT_WORD.Direction = ParameterDirection.Input;
            _PRINT_WORD.Value = PRINT_WORD;

            _PRINT_RTF = _cmdCommand.Parameters.Add("P_PRINT_RTF", OracleDbType.Int32);
            _PRINT_RTF.Direction = ParameterDirection.Input;
            _PRINT_RTF.Value = PRINT_RTF;

            _PRINT_EXCEL = _cmdCommand.Parameters.Add("P_PRINT_EXCEL", OracleDbType.Int32);
            _PRINT_EXCEL.Direction = ParameterDirection.Input;
            _PRINT_EXCEL.Value = PRINT_EXCEL;

            _PRINT_EXCEL_RECORD = _cmdCommand.Parameters.Add("P_PRINT_EXCEL_RECORD", OracleDbType.Int32);
            _PRINT_EXCEL_RECORD.Direction = ParameterDirection.Input;
            _PRINT_EXCEL_RECORD.Value = PRINT_EXCEL_RECORD;

            _DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", OracleDbType.Varchar2);
            _DESCRIPTION.Direction = ParameterDirection.Input;
            _DESCRIPTION.Value = ((DESCRIPTION == null) ? Convert.DBNull : DESCRIPTION);

            _SYNC_SOURCE = _cmdCommand.Parameters.Add("P_SYNC_SOURCE", OracleDbType.NVarchar2);
            _SYNC_SOURCE.Direction = ParameterDirection.Input;
            // Records where this row came from. Insert sends "DB" in the same parameter.
            _SYNC_SOURCE.Value = "AD";

            _VIEW_REPORT = _cmdCommand.Parameters.Add("P_VIEW_REPORT", OracleDbType.Int32);
            _VIEW_REPORT.Direction = ParameterDirection.Input;
            _VIEW_REPORT.Value = VIEW_REPORT;

            _DOWNLOAD_REPORT = _cmdCommand.Parameters.Add("P_DOWNLOAD_REPORT", OracleDbType.Int32);
            _DOWNLOAD_REPORT.Direction = ParameterDirection.Input;
            _DOWNLOAD_REPORT.Value = DOWNLOAD_REPORT;

            _PRINT_REPORT = _cmdCommand.Parameters.Add("P_PRINT_REPORT", OracleDbType.Int32);
            _PRINT_REPORT.Direction = ParameterDirection.Input;
            _PRINT_REPORT.Value = PRINT_REPORT;

            try
            {
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _cmdCommand.ExecuteNonQuery();

                int Id = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                _conConnection.Close();
                return Id;
            }
            catch
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw;
            }
        }

        /// <summary>
        /// When ADIntegration is "On" and TrustedRoot equals the fixed root name, Insert first
        /// makes sure a directory group of the same name exists. If that step fills strMSG, the
        /// method returns 0 and the database is never called. Otherwise it calls CSR_GROUPS_INSERT
        /// with sync source "DB", the audit fields and an optional parent group id, and returns the
        /// new id from P_ID.
        /// </summary>
        public int Insert(int ID,
                          string NAME,
                          string NAME2,
                          string SHORT_NAME,
                          int STATUS,
                          DateTime STATUS_DATE,
                          int GROUP_TYPE,
                          int CRG_COM_ID,
                          int PRINT_PDF,
                          int PRINT_WORD,
                          int PRINT_RTF,
                          int PRINT_EXCEL,
                          int PRINT_EXCEL_RECORD,
                          int CHANGE_LABEL,
                          string DESCRIPTION,
                          int VIEW_REPORT,
                          int DOWNLOAD_REPORT,
                          int PRINT_REPORT,
                          ref string strMSG,
                          string CREATED_BY,
                          DateTime CREATION_DATE,
                          Int32 GROUPS_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // The check is !IsNullOrEmpty(strMSG), so a caller must pass strMSG as
                        // null or empty: text already in it also makes the method return 0, even
                        // when the directory step succeeds. Both settings are compared
                        // case-sensitively with ==, so an ADIntegration of "on" skips the
                        // directory step.
                        if (JalvoTro.DAL.ActiveDirectory.ADUtility.ADIntegration == "On" && JalvoTro.DAL.ActiveDirectory.ADUtility.TrustedRoot == "Mibera")
                        {
                            InsertGroupToAD(NAME, ref strMSG);
                            if (!string.IsNullOrEmpty(strMSG))
                                return 0;
                        }
                        // Connection setup starts only after the directory step, so returning 0
                        // there does no database work. The using blocks still dispose the unused
                        // connection and command.
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_GROUPS_INSERT";

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = ((NAME2 == null) ? Convert.DBNull : NAME2);

                        _SHORT_NAME = _cmdCommand.Parameters.Add("P_SHORT_NAME", OracleDbType.Varchar2);
                        _SHORT_NAME.Direction = ParameterDirection.Input;
                        _SHORT_NAME.Value = ((SHORT_NAME == null) ? Convert.DBNull : SHORT_NAME);

                        _STATUS = _cmdCommand.Parameters.Add("P_STATUS", OracleDbType.Int32);
                        _STATUS.Direction = ParameterDirection.Input;
                        _STATUS.Value = STATUS;

                        _STATUS_DATE = _cmdCommand.Parameters.Add("P_STATUS_DATE", OracleDbType.Date);
                        _STATUS_DATE.Direction = ParameterDirection.Input;
                        _STATUS_DATE.Value = STATUS_DATE;

                        _GROUP_TYPE = _cmdCommand.Parameters.Add("P_GROUP_TYPE", OracleDbType.Int32);
                        _GROUP_TYPE.Direction = ParameterDirection.Input;
                        _GROUP_TYPE.Value = GROUP_TYPE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _PRINT_PDF = _cmdCommand.Parameters.Add("P_PRINT_PDF", OracleDbType.Int32);
                        _PRINT_PDF.Direction = ParameterDirection.Input;
                        _PRINT_PDF.Value = PRINT_PDF;

                        _PRINT_WORD = _cmdCommand.Parameters.Add("P_PRINT_WORD", OracleDbType.Int32);
                        _PRINT_WORD.Direction = ParameterDirection.Input;
                        _PRINT_WORD.Value = PRINT_WORD;

                        _PRINT_RTF = _cmdCommand.Parameters.Add("P_PRINT_RTF", OracleDbType.Int32);
                        _PRINT_RTF.Direction = ParameterDirection.Input;
                        _PRINT_RTF.Value = PRINT_RTF;

                        _PRINT_EXCEL = _cmdCommand.Parameters.Add("P_PRINT_EXCEL", OracleDbType.Int32);
                        _PRINT_EXCEL.Direction = ParameterDirection.Input;
                        _PRINT_EXCEL.Value = PRINT_EXCEL;

                        _PRINT_EXCEL_RECORD = _cmdCommand.Parameters.Add("P_PRINT_EXCEL_RECORD", OracleDbType.Int32);
                        _PRINT_EXCEL_RECORD.Direction = ParameterDirection.Input;
                        _PRINT_EXCEL_RECORD.Value = PRINT_EXCEL_RECORD;

                        _CHANGE_LABEL = _cmdCommand.Parameters.Add("P_CHANGE_LABEL", OracleDbType.Int32);
                        _CHANGE_LABEL.Direction = ParameterDirection.Input;
                        _CHANGE_LABEL.Value = CHANGE_LABEL;

                        _DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", OracleDbType.Varchar2);
                        _DESCRIPTION.Direction = ParameterDirection.Input;
                        _DESCRIPTION.Value = ((DESCRIPTION == null) ? Convert.DBNull : DESCRIPTION);

                        _SYNC_SOURCE = _cmdCommand.Parameters.Add("P_SYNC_SOURCE", OracleDbType.NVarchar2);
                        _SYNC_SOURCE.Direction = ParameterDirection.Input;
                        _SYNC_SOURCE.Value = "DB";

                        _VIEW_REPORT = _cmdCommand.Parameters.Add("P_VIEW_REPORT", OracleDbType.Int32);
                        _VIEW_REPORT.Direction = ParameterDirection.Input;
                        _VIEW_REPORT.Value = VIEW_REPORT;

                        _DOWNLOAD_REPORT = _cmdCommand.Parameters.Add("P_DOWNLOAD_REPORT", OracleDbType.Int32);
                        _DOWNLOAD_REPORT.Direction = ParameterDirection.Input;
                        _DOWNLOAD_REPORT.Value = DOWNLOAD_REPORT;

                        _PRINT_REPORT = _cmdCommand.Parameters.Add("P_PRINT_REPORT", OracleDbType.Int32);
                        _PRINT_REPORT.Direction = ParameterDirection.Input;
                        _PRINT_REPORT.Value = PRINT_REPORT;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.NVarchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CREATED_BY;

                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = CREATION_DATE;

                        _GROUPS_ID = _cmdCommand.Parameters.Add("P_GROUPS_ID", OracleDbType.Int32);
                        _GROUPS_ID.Direction = ParameterDirection.Input;
                        // A GROUPS_ID of -1 means no parent group and is sent as database null.
                        // Any other value, such as 7, is sent as is.
                        _GROUPS_ID.Value = (GROUPS_ID == -1 ? Convert.DBNull : GROUPS_ID);

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();

                        // The id is parsed the same way as in InsertAD. Here, though, a parse
                        // failure goes through the logging catch.
                        int Id = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        _conConnection.Close();
                        return Id;
                    }
                }
            }
            catch (Exception exc)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The caller sees WriteErrorLog's returned string as the message. A failure in the
                // directory step never reaches here, because InsertGroupToAD handles its own
                // errors.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exc), exc.InnerException);
            }
        }

        /// <summary>
        /// Reads one group by ID through CSR_GROUPS_Load and writes its columns back through the
        /// ref arguments. Only the first row of the cursor is read. If there are no rows, every ref
        /// argument keeps the value the caller passed in, so a missing group can only be detected
        /// by comparing against those initial values.
        /// </summary>
        public void Load(
            ref int ID,
            ref string NAME,
            ref string NAME2,
            ref string SHORT_NAME,
            ref int STATUS,
            ref DateTime STATUS_DATE,
            ref int GROUP_TYPE,
            ref int CRG_COM_ID,
            ref int PRINT_PDF,
            ref int PRINT_WORD,
            ref int PRINT_RTF,
            ref int PRINT_EXCEL,
            ref int PRINT_EXCEL_RECORD,
            ref int CHANGE_LABEL,
            ref string DESCRIPTION,
            ref int VIEW_REPORT,
            ref int DOWNLOAD_REPORT,
            ref int PRINT_REPORT)
        {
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
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_GROUPS_Load";

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        // ID is the lookup key and, when a row is found, is overwritten with that
                        // row's ID column.
                        _ID.Value = ID;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        // HasRows guards a single Read with no loop, so any further rows are
                        // ignored.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            // NAME2, SHORT_NAME and DESCRIPTION map a database null to "", and
                            // NAME does the same through Convert.ToString. The numeric and date
                            // columns use Convert.ToInt32 and Convert.ToDateTime, which throw
                            // InvalidCastException on DBNull, so a null in any of them ends in the
                            // logging catch.
                            NAME2 = (_dtrDataReader["NAME2"] != DBNull.Value) ? (string)_dtrDataReader["NAME2"] : "";
                            SHORT_NAME = (_dtrDataReader["SHORT_NAME"] != DBNull.Value) ? (string)_dtrDataReader["SHORT_NAME"] : "";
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
                            DESCRIPTION = (_dtrDataReader["DESCRIPTION"] != DBNull.Value) ? (string)_dtrDataReader["DESCRIPTION"] : "";
                            VIEW_REPORT = Convert.ToInt32(_dtrDataReader["VIEW_REPORT"]);
                            DOWNLOAD_REPORT = Convert.ToInt32(_dtrDataReader["DOWNLOAD_REPORT"]);
                            PRINT_REPORT = Convert.ToInt32(_dtrDataReader["PRINT_REPORT"]);
                        }
                        // Closing the reader also closes the connection, because it was opened
                        // with CloseConnection. The using blocks then dispose the command and the
                        // connection on exit.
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
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exc), exc.InnerException);
            }
        }

        /// <summary>
        /// Works like LoadByCompany but calls CSR_GROUPS_Load_All with no user name and only an
        /// optional company id; null sends database null. It returns an open reader that owns the
        /// connection, so the caller must close or dispose it.
        /// </summary>
        public OracleDataReader LoadAll(Int32? Com_ID)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_GROUPS_Load_All";

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = (Com_ID != null) ? Com_ID : Convert.DBNull;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception exc)
            {
                // Cleanup here works as in LoadByCompany: it depends on the connection state, and
                // the rethrown exception carries exc.Message and the inner exception, without
                // logging.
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
        /// Calls CSR_GROUPS_Update with every editable column plus the modifier and modification
        /// time. On success it returns nothing. Success is signalled only through P_ERROR_MSG: any
        /// text other than the literal "null", including an empty string, becomes an exception,
        /// which the catch logs and wraps again.
        /// </summary>
        public void Update(int ID,
                           string NAME,
                           string NAME2,
                           string SHORT_NAME,
                           int STATUS,
                           DateTime STATUS_DATE,
                           int GROUP_TYPE,
                           int CRG_COM_ID,
                           int PRINT_PDF,
                           int PRINT_WORD,
                           int PRINT_RTF,
                           int PRINT_EXCEL,
                           int PRINT_EXCEL_RECORD,
                           int CHANGE_LABEL,
                           string DESCRIPTION,
                           int VIEW_REPORT,
                           int DOWNLOAD_REPORT,
                           int PRINT_REPORT,
                           string MODIFY_BY,
                           DateTime MODIFICATION_DATE)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            // strERROR starts as "", but the value read after execution always replaces it before
            // the test.
            String strERROR = "";

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_GROUPS_Update";

                        // Here both error outputs are Varchar2 with Size 4000. In Delete, the same
                        // parameter names are Char, with a Size of 200 for the code.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 4000;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = null;

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = ((NAME2 == null) ? Convert.DBNull : NAME2);

                        _SHORT_NAME = _cmdCommand.Parameters.Add("P_SHORT_NAME", OracleDbType.Varchar2);
                        _SHORT_NAME.Direction = ParameterDirection.Input;
                        _SHORT_NAME.Value = ((SHORT_NAME == null) ? Convert.DBNull : SHORT_NAME);

                        _STATUS = _cmdCommand.Parameters.Add("P_STATUS", OracleDbType.Int32);
                        _STATUS.Direction = ParameterDirection.Input;
                        _STATUS.Value = STATUS;

                        _STATUS_DATE = _cmdCommand.Parameters.Add("P_STATUS_DATE", OracleDbType.Date);
                        _STATUS_DATE.Direction = ParameterDirection.Input;
                        _STATUS_DATE.Value = STATUS_DATE;

                        _GROUP_TYPE = _cmdCommand.Parameters.Add("P_GROUP_TYPE", OracleDbType.Int32);
                        _GROUP_TYPE.Direction = ParameterDirection.Input;
                        _GROUP_TYPE.Value = GROUP_TYPE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _PRINT_PDF = _cmdCommand.Parameters.Add("P_PRINT_PDF", OracleDbType.Int32);
                        _PRINT_PDF.Direction = ParameterDirection.Input;
                        _PRINT_PDF.Value = PRINT_PDF;

                        _PRINT_WORD = _cmdCommand.Parameters.Add("P_PRINT_WORD", OracleDbType.Int32);
                        _PRINT_WORD.Direction = ParameterDirection.Input;
                        _PRINT_WORD.Value = PRINT_WORD;

                        _PRINT_RTF = _cmdCommand.Parameters.Add("P_PRINT_RTF", OracleDbType.Int32);
                        _PRINT_RTF.Direction = ParameterDirection.Input;
                        _PRINT_RTF.Value = PRINT_RTF;

                        _PRINT_EXCEL = _cmdCommand.Parameters.Add("P_PRINT_EXCEL", OracleDbType.Int32);
                        _PRINT_EXCEL.Direction = ParameterDirection.Input;
                        _PRINT_EXCEL.Value = PRINT_EXCEL;

                        _PRINT_EXCEL_RECORD = _cmdCommand.Parameters.Add("P_PRINT_EXCEL_RECORD", OracleDbType.Int32);
                        _PRINT_EXCEL_RECORD.Direction = ParameterDirection.Input;
                        _PRINT_EXCEL_RECORD.Value = PRINT_EXCEL_RECORD;

                        _CHANGE_LABEL = _cmdCommand.Parameters.Add("P_CHANGE_LABEL", OracleDbType.Int32);
                        _CHANGE_LABEL.Direction = ParameterDirection.Input;
                        _CHANGE_LABEL.Value = CHANGE_LABEL;

                        _DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", OracleDbType.Varchar2);
                        _DESCRIPTION.Direction = ParameterDirection.Input;
                        _DESCRIPTION.Value = ((DESCRIPTION == null) ? Convert.DBNull : DESCRIPTION);

                        _VIEW_REPORT = _cmdCommand.Parameters.Add("P_VIEW_REPORT", OracleDbType.Int32);
                        _VIEW_REPORT.Direction = ParameterDirection.Input;
                        _VIEW_REPORT.Value = VIEW_REPORT;

                        _DOWNLOAD_REPORT = _cmdCommand.Parameters.Add("P_DOWNLOAD_REPORT", OracleDbType.Int32);
                        _DOWNLOAD_REPORT.Direction = ParameterDirection.Input;
                        _DOWNLOAD_REPORT.Value = DOWNLOAD_REPORT;

                        _PRINT_REPORT = _cmdCommand.Parameters.Add("P_PRINT_REPORT", OracleDbType.Int32);
                        _PRINT_REPORT.Direction = ParameterDirection.Input;
                        _PRINT_REPORT.Value = PRINT_REPORT;

                        // The field is named _MODIFY_BY, but the bound name is P_MODIFIED_BY. With
                        // BindByName, only this string has to match the procedure's argument.
                        _MODIFY_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", OracleDbType.Varchar2);
                        _MODIFY_BY.Direction = ParameterDirection.Input;
                        _MODIFY_BY.Value = MODIFY_BY;

                        _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", OracleDbType.Date);
                        _MODIFICATION_DATE.Direction = ParameterDirection.Input;
                        _MODIFICATION_DATE.Value = MODIFICATION_DATE;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        strERROR = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        _conConnection.Close();
                        // For example, "null" lets the method finish normally, while "Duplicate
                        // name" throws. That exception has no inner exception, so the wrapper made
                        // in the catch also has a null InnerException.
                        if (strERROR != null && strERROR != "null") { throw new Exception(strERROR.ToString()); }
                    }
                }
            }
            catch (Exception exc)
            {
                // Unlike the other catches, this one does not close or dispose anything. The using
                // blocks inside the try have already disposed the connection and command by the
                // time it runs.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exc), exc.InnerException);
            }        
        }
    }
}
