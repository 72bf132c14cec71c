/*
 * Reads user log history from Oracle through stored procedures in the IDPKG_SECURITY_LOG package
 * and returns each result as a DataSet with one table named "USERS". Each of the three methods
 * follows the same order. It builds a new connection, command and adapter, adds the output
 * parameters for error code, error message and ref cursor, and then adds its input filters. It
 * passes the connection to UtilitiesDAL.ProcessConnection, turns on name binding and fills the
 * DataSet from the cursor. The shared private fields are reassigned on every call, so they only
 * ever hold the objects of the latest call. On any failure the connection is closed and a new
 * Exception carrying the original message is thrown.
 */
using System;
using System.Data;
using Oracle.DataAccess.Client;
using JalvoTro.DAL;

namespace CoreComponents.Securities.DAL
{

    public class USERS_LOG_HISTORY_DAL
    {


		/// <summary>
		/// Replaced with a new OracleConnection at the start of every method; the catch blocks
		/// close whichever connection the current call created.
		/// </summary>
		private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        private OracleDataReader _dtrDataReader;
        private OracleDataAdapter _dataAdapter;
        private OracleParameter _RefCursor;
        private OracleParameter _USERNAME;
        private OracleParameter _NAME;
        private OracleParameter _ID;
        private OracleParameter _EXTRAPARTY;
        private OracleParameter _CREATIONDATE;
        private OracleParameter _LOGEDINUSER;
        private OracleParameter _ERR_MSG;
        private OracleParameter _ERR_CODE;
        private OracleParameter _MODIFIED_BY;
        private OracleParameter _MODIFICATION_DATE;
        private OracleParameter _CRG_COM_ID;
        /// <summary>
        /// Read once when the instance is constructed and copied into every new connection.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.OracleConnectionString;

        /// <summary>
        /// Returns one page of the user grid and sets TotalCount from the procedure's P_TOTAL_ROWS
        /// output. Null or empty text filters and a null CompanyID are sent as database NULL.
        /// PageSize and PageNo go through unchanged, with no range check here.
        /// </summary>
        public DataSet LoadBySearch(string UserName, string LoginUser, string Name, int? CompanyID, int PageSize, int PageNo, out int TotalCount)
        {
            try
            {
                DataSet dsResults = new DataSet();
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _dataAdapter = new OracleDataAdapter();

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_SECURITY_LOG.GET_USERS_GRID";


                // Varchar2 output parameters need a Size to receive a value; 400 caps the error
                // code and the error message at that many characters.
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 400;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 400;

                // The adapter reads the result rows from this ref cursor output.
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                // An empty string is treated like null. UserName "" is sent as DBNull, not as an
                // empty filter.
                _USERNAME.Value = string.IsNullOrEmpty(UserName) ? DBNull.Value : (Object)UserName;

                _LOGEDINUSER = _cmdCommand.Parameters.Add("P_CSR_USERNAME", OracleDbType.NVarchar2);
                _LOGEDINUSER.Direction = ParameterDirection.Input;
                _LOGEDINUSER.Value = string.IsNullOrEmpty(LoginUser) ? DBNull.Value : (Object)LoginUser;

                _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.NVarchar2);
                _NAME.Direction = ParameterDirection.Input;
                _NAME.Value = string.IsNullOrEmpty(Name) ? DBNull.Value : (Object)Name;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // A nullable company id maps to NULL when it has no value. For example, null goes
                // in as DBNull and 5 goes in as 5.
                _CRG_COM_ID.Value = CompanyID.HasValue ? (Object)CompanyID : DBNull.Value;

                OracleParameter oPageSize = _cmdCommand.Parameters.Add("P_PAGE_SIZE", OracleDbType.Int32);
                oPageSize.Direction = ParameterDirection.Input;
                oPageSize.Value = PageSize;

                OracleParameter oPageNo = _cmdCommand.Parameters.Add("P_PAGE_NO", OracleDbType.Int32);
                oPageNo.Direction = ParameterDirection.Input;
                oPageNo.Value = PageNo;

                OracleParameter oTotalCount = _cmdCommand.Parameters.Add("P_TOTAL_ROWS", OracleDbType.Int32);
                oTotalCount.Direction = ParameterDirection.Output;
                oTotalCount.Value = null;
                // Execute
                UtilitiesDAL.ProcessConnection(_conConnection);
                // With BindByName false, the Oracle client would bind by the order of addition,
                // which here puts the outputs first. Name binding matches each parameter to the
                // procedure argument of the same name, whatever its position.
                _cmdCommand.BindByName = true;
                _dataAdapter.SelectCommand = _cmdCommand;
                // DataAdapter.Fill opens the connection itself if it is closed and closes it
                // afterwards; it leaves an already open connection open, so the explicit Close
                // below still matters.
                _dataAdapter.Fill(dsResults, "USERS");
                // Output values are only readable after the command has run, so this has to follow
                // Fill. The value is converted through its string form: 37 becomes "37" and then
                // 37.
                TotalCount = Convert.ToInt32(((OracleParameter)_cmdCommand.Parameters["P_TOTAL_ROWS"]).Value.ToString());

                _conConnection.Close();
                return dsResults;

            }
            catch (Exception ex)
            {
                // The new exception keeps only ex.Message and ex.InnerException; the caught
                // exception itself, with its type and stack trace, is not attached.
                _conConnection.Close();
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
        /// <summary>
        /// Runs GET_USERS_HISTORY with the user name as its only filter; null or empty is sent as
        /// NULL. It uses the same error and cursor outputs and the same "USERS" table name as
        /// LoadBySearch.
        /// </summary>
        public DataSet LoadByUserName(string UserName)
        {
            try
            {
                DataSet dsResults = new DataSet();
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _dataAdapter = new OracleDataAdapter();

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_SECURITY_LOG.GET_USERS_HISTORY";


                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 400;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 400;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = string.IsNullOrEmpty(UserName) ? DBNull.Value : (Object)UserName;


                // Execute
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dataAdapter.SelectCommand = _cmdCommand;
                // The result table is named "USERS" here too, so callers read every method's rows
                // the same way.
                _dataAdapter.Fill(dsResults, "USERS");
                _conConnection.Close();
                return dsResults;

            }
            catch (Exception ex)
            {
                _conConnection.Close();
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
        /// <summary>
        /// Runs GET_USERS_ROLES_HISTORY for one user and company. Unlike LoadBySearch, CompanyID is
        /// a plain int, so a value is always sent and 0 goes in as 0, not NULL.
        /// </summary>
        public DataSet LoadHistoryRole(string UserName,int CompanyID )
        {
            try
            {
                DataSet dsResults = new DataSet();
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _dataAdapter = new OracleDataAdapter();

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_SECURITY_LOG.GET_USERS_ROLES_HISTORY";


                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 400;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 400;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = string.IsNullOrEmpty(UserName) ? DBNull.Value : (Object)UserName;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // Sent unchanged; no null mapping is possible for a non-nullable int.
                _CRG_COM_ID.Value = CompanyID;

                // Execute
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dataAdapter.SelectCommand = _cmdCommand;
                // Rows come from P_REF_CURSOR. The error outputs are filled by the procedure but
                // not read back into the DataSet.
                _dataAdapter.Fill(dsResults, "USERS");
                _conConnection.Close();
                return dsResults;

            }
            catch (Exception ex)
            {
                _conConnection.Close();
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

    }
}
