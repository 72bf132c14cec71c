/*
 * Wraps the CSR_USERS_REPORTS stored procedures of the DBPKG_CORE_SECURITY package, plus one
 * search procedure in DBPKG_SECURITY_BUSINESS, as methods that insert, update, delete, load one
 * row, load a list and search. Every method puts a new OracleConnection and OracleCommand into the
 * instance fields and sets the command up as a stored procedure call. It then adds named
 * parameters, passes the connection to UtilitiesDAL.ProcessConnection and executes the command
 * with BindByName on. Results come back as an int output, a message string, ref arguments, a live
 * OracleDataReader or a filled DataSet. On failure, every method except LoadAll passes the
 * exception through LogLibrary.WriteErrorLog and rethrows; LoadAll rethrows with only the message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Oracle.DataAccess.Client;
 

namespace Securities.DAL.DataBase
{
    /// <summary>
    /// This Class Contains all the functions related to CSR_USERS_REPORTS Table
    /// </summary>
    public class USERS_REPORTS_DAL
    {
        #region Private Member Variables

        /// <summary>
        /// Read once when the instance is created, so a later change to the shared setting does not
        /// reach an instance that already exists.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.OracleConnectionString;
        /// <summary>
        /// Connection and command are replaced at the start of every call, so each call works on
        /// its own objects; give each thread its own instance, since two calls running at once
        /// would overwrite each other's fields.
        /// </summary>
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;

        /// <summary>
        /// Set by LoadAll and Load; the reader LoadAll stores here is the same object it hands to
        /// the caller, who then owns it.
        /// </summary>
        private OracleDataReader _dtrDataReader;

        /// <summary>
        /// Output parameter of type RefCursor through which the load and search procedures hand
        /// back their rows.
        /// </summary>
        private OracleParameter _RefCursor;

        /// <summary>
        /// Handles to the parameters of the command being built; each method reassigns only the
        /// ones it uses, and none is read after a call returns, since output values are read
        /// through the command's Parameters collection by name.
        /// </summary>
        private OracleParameter _ERR_MSG;
		private OracleParameter _ID;
		private OracleParameter _USERNAME;
		private OracleParameter _CAM_RPT_CODE;
		private OracleParameter _PRINT_PDF;
		private OracleParameter _PRINT_WORD;
		private OracleParameter _PRINT_RTF;
		private OracleParameter _PRINT_EXCEL;
		private OracleParameter _PRINT_EXCEL_RECORD;
		private OracleParameter _CHANGE_LABEL;
		private OracleParameter _VIEW_REPORT;
		private OracleParameter _DOWNLOAD_REPORT;
		private OracleParameter _PRINT_REPORT;
		private OracleParameter _CRG_COM_ID;

        /// <summary>
        /// Used only by ActionSearchBy, to copy the ref cursor's rows into a DataSet.
        /// </summary>
        private OracleDataAdapter _dataAdapter;
        #endregion

        public USERS_REPORTS_DAL()
	    {
	    }

        #region Action Methods

        /// <summary>
        /// Calls CSR_USERS_REPORTS_INSERT with the user name, report code, nine int settings and an
        /// optional company id, and returns the int that the procedure writes to P_ID.
        /// </summary>
        public int Insert(int ID,
                          string USERNAME,
                          string CAM_RPT_CODE,
                          int PRINT_PDF,
                          int PRINT_WORD,
                          int PRINT_RTF,
                          int PRINT_EXCEL,
                          int PRINT_EXCEL_RECORD,
                          int CHANGE_LABEL,
                          int VIEW_REPORT,
                          int DOWNLOAD_REPORT,
                          int PRINT_REPORT,
                          int? CRG_COM_ID)
        {
            int returnValue;

            // Created outside the try so the catch below can still reach both objects when setup
            // or execution fails.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            try
            {
                // The using blocks dispose connection and command on every exit, the return and a
                // thrown exception alike; the explicit Close before return only ends the
                // connection a little earlier.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_REPORTS_INSERT";

                        // P_ID is output only here, so its value comes from the procedure; because
                        // BindByName is set below, parameters are matched to the procedure by name
                        // and the order of these Add calls does not matter.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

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

                        _VIEW_REPORT = _cmdCommand.Parameters.Add("P_VIEW_REPORT", OracleDbType.Int32);
                        _VIEW_REPORT.Direction = ParameterDirection.Input;
                        _VIEW_REPORT.Value = VIEW_REPORT;

                        _DOWNLOAD_REPORT = _cmdCommand.Parameters.Add("P_DOWNLOAD_REPORT", OracleDbType.Int32);
                        _DOWNLOAD_REPORT.Direction = ParameterDirection.Input;
                        _DOWNLOAD_REPORT.Value = DOWNLOAD_REPORT;

                        _PRINT_REPORT = _cmdCommand.Parameters.Add("P_PRINT_REPORT", OracleDbType.Int32);
                        _PRINT_REPORT.Direction = ParameterDirection.Input;
                        _PRINT_REPORT.Value = PRINT_REPORT;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // A missing company id is sent as DBNull.Value, which the provider passes
                        // as SQL NULL; for example CRG_COM_ID = 7 sends 7, while CRG_COM_ID = null
                        // sends NULL.
                        _CRG_COM_ID.Value = (CRG_COM_ID.HasValue) ? CRG_COM_ID : (object)DBNull.Value;

                        // Called after the connection string is set and before the command runs,
                        // with the same connection the command uses.
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        // Must be set before execution: ODP.NET binds by position by default,
                        // which would pair these parameters with the procedure's arguments in Add
                        // order.
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();

                        // Read after ExecuteNonQuery, once the provider has filled in the output,
                        // and converted to int by UtilitiesDAL.GetOutputIntParameter.
                        returnValue = JalvoTro.DAL.UtilitiesDAL.GetOutputIntParameter(_cmdCommand.Parameters["P_ID"].Value);

                        _conConnection.Close();

                        return returnValue;
                    }
                }
            }
            catch (Exception exp)
            {
                // Any exception is replaced by a new one whose message is the text returned by
                // WriteErrorLog(exp) and whose inner exception is exp.InnerException, so callers
                // receive that text rather than the provider's exception type.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }

        /// <summary>
        /// Sends the same parameter set as Insert, but here P_ID is an input carrying ID to pick
        /// the row, and CSR_USERS_REPORTS_UPDATE returns nothing that is read back.
        /// </summary>
        public void Update(int ID,
                           string USERNAME,
                           string CAM_RPT_CODE,
                           int PRINT_PDF,
                           int PRINT_WORD,
                           int PRINT_RTF,
                           int PRINT_EXCEL,
                           int PRINT_EXCEL_RECORD,
                           int CHANGE_LABEL,
                           int VIEW_REPORT,
                           int DOWNLOAD_REPORT,
                           int PRINT_REPORT,
                           int? CRG_COM_ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_REPORTS_UPDATE";

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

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

                        _VIEW_REPORT = _cmdCommand.Parameters.Add("P_VIEW_REPORT", OracleDbType.Int32);
                        _VIEW_REPORT.Direction = ParameterDirection.Input;
                        _VIEW_REPORT.Value = VIEW_REPORT;

                        _DOWNLOAD_REPORT = _cmdCommand.Parameters.Add("P_DOWNLOAD_REPORT", OracleDbType.Int32);
                        _DOWNLOAD_REPORT.Direction = ParameterDirection.Input;
                        _DOWNLOAD_REPORT.Value = DOWNLOAD_REPORT;

                        _PRINT_REPORT = _cmdCommand.Parameters.Add("P_PRINT_REPORT", OracleDbType.Int32);
                        _PRINT_REPORT.Direction = ParameterDirection.Input;
                        _PRINT_REPORT.Value = PRINT_REPORT;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // A null company id becomes DBNull.Value, the same mapping as in Insert.
                        _CRG_COM_ID.Value = (CRG_COM_ID.HasValue) ? CRG_COM_ID : (object)DBNull.Value;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();

                        _conConnection.Close();
                    }
                }
            }
            catch (Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }

        /// <summary>
        /// Calls CSR_USERS_REPORTS_DELETE for one ID and returns, as a string, whatever text the
        /// procedure places in P_ERR_MSG.
        /// </summary>
        public string Delete(int ID)
        {
            string M_MESSAGE;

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
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_REPORTS_DELETE";

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        // An output string parameter needs a Size so the provider can reserve a
                        // buffer; the text the procedure returns has to fit in 200 characters.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Char);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 200;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();

                        // Value holds the provider's own string object after execution; ToString
                        // turns it into a plain string for the caller.
                        M_MESSAGE = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();

                        _conConnection.Close();

                        return M_MESSAGE;
                    }
                }
            }
            catch (Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }

        /// <summary>
        /// Returns an open OracleDataReader over the rows CSR_USERS_REPORTS_LOAD_All yields for one
        /// company id. Nothing is disposed here on success: the caller must read the reader and
        /// then close it, which also releases the connection.
        /// </summary>
        public OracleDataReader LoadAll(int COM_ID)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_REPORTS_LOAD_All";

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // CommandBehavior.CloseConnection ties the connection's life to the reader,
                // because this method has no using block to release the connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception exp)
            {
                // On failure the connection is closed and disposed and the reader field is closed
                // if it is set; the new exception carries only exp.Message, without going through
                // WriteErrorLog as the other methods do.
                _conConnection.Close();
                _conConnection.Dispose();

                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }

                throw new Exception(exp.Message);
            }
        }

        /// <summary>
        /// Looks up one row by user name, report code and company id and writes its columns back
        /// into the ref arguments. USERNAME, CAM_RPT_CODE and CRG_COM_ID are sent as inputs and
        /// then overwritten; the others are only written. If the cursor has no rows, every argument
        /// keeps the value the caller passed in.
        /// </summary>
        public void Load(ref int ID,
                         ref string USERNAME,
                         ref string CAM_RPT_CODE,
                         ref int PRINT_PDF,
                         ref int PRINT_WORD,
                         ref int PRINT_RTF,
                         ref int PRINT_EXCEL,
                         ref int PRINT_EXCEL_RECORD,
                         ref int CHANGE_LABEL,
                         ref int VIEW_REPORT,
                         ref int DOWNLOAD_REPORT,
                         ref int PRINT_REPORT,
                         ref int? CRG_COM_ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_REPORTS_LOAD";

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        // The row comes back through this ref cursor, which ExecuteReader below
                        // exposes as the data reader.
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Varchar2);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        // Only the first row is read; any further rows the cursor returns are
                        // ignored.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            // Convert.ToInt32 throws on DBNull, so a NULL in any of these int
                            // columns ends in the catch below, while Convert.ToString turns a NULL
                            // USERNAME or CAM_RPT_CODE into an empty string.
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            USERNAME = Convert.ToString(_dtrDataReader["USERNAME"]);
                            CAM_RPT_CODE = Convert.ToString(_dtrDataReader["CAM_RPT_CODE"]);
                            PRINT_PDF = Convert.ToInt32(_dtrDataReader["PRINT_PDF"]);
                            PRINT_WORD = Convert.ToInt32(_dtrDataReader["PRINT_WORD"]);
                            PRINT_RTF = Convert.ToInt32(_dtrDataReader["PRINT_RTF"]);
                            PRINT_EXCEL = Convert.ToInt32(_dtrDataReader["PRINT_EXCEL"]);
                            PRINT_EXCEL_RECORD = Convert.ToInt32(_dtrDataReader["PRINT_EXCEL_RECORD"]);
                            CHANGE_LABEL = Convert.ToInt32(_dtrDataReader["CHANGE_LABEL"]);
                            VIEW_REPORT = Convert.ToInt32(_dtrDataReader["VIEW_REPORT"]);
                            DOWNLOAD_REPORT = Convert.ToInt32(_dtrDataReader["DOWNLOAD_REPORT"]);
                            PRINT_REPORT = Convert.ToInt32(_dtrDataReader["PRINT_REPORT"]);

                            // Only CRG_COM_ID is checked for DBNull, so a NULL there gives a null
                            // argument instead of an exception.
                            if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
                                CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            else
                                CRG_COM_ID = null;
                        }

                        // Because of CloseConnection, closing the reader also closes the
                        // connection; the later Close and Dispose calls and the using blocks only
                        // repeat the release.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();

                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }

        /// <summary>
        /// Runs CSR_USERS_REPORTS_BY_SEARCH in the DBPKG_SECURITY_BUSINESS package and returns its
        /// rows in a DataSet, in a table named CSR_USERS. Unlike LoadAll, the rows are copied into
        /// memory, so the result stays usable after the connection is disposed.
        /// </summary>
        public DataSet ActionSearchBy(string USERNAME, string CAM_RPT_CODE, bool IS_AUTHORISED, int COM_ID)
        {
            DataSet ldstDs;

            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        ldstDs = new DataSet();
                        _dataAdapter = new OracleDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USERS_REPORTS_BY_SEARCH";

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        OracleParameter P_IS_AUTHORISED = _cmdCommand.Parameters.Add("P_IS_AUTHORISED", OracleDbType.Int32);
                        P_IS_AUTHORISED.Direction = ParameterDirection.Input;
                        // Convert.ToInt32 maps true to 1 and false to 0, because the procedure
                        // takes this flag as a number.
                        P_IS_AUTHORISED.Value = Convert.ToInt32(IS_AUTHORISED);

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;


                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // Fill runs the command and copies the ref cursor's rows into the table;
                        // if the connection is still closed at this point, Fill opens it and
                        // closes it again afterward.
                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(ldstDs, "CSR_USERS");

                        _conConnection.Close();

                        return ldstDs;
                    }
                }
            }
            catch (Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }

        #endregion
    }
}
