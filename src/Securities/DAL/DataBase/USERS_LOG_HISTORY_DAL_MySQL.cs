/*
 * Reads user audit history from MySQL as DataSets: a paged, filtered grid of users, one user's
 * history, and one user's role history within a company. Each method builds a new connection and
 * stored-procedure command in the shared fields, adds error outputs and its inputs, has a
 * MySqlDataAdapter fill a new DataSet, and returns it with the rows in a table named USERS. Null
 * or empty string filters, and a missing company id, are sent as DBNull. Errors are rethrown with
 * the same message and the original's inner exception. P_ERROR_CODE and P_ERROR_MSG are bound but
 * never read.
 */
using System; 
using System.Data; 
using System.Data.Common;
using MySql.Data.MySqlClient;
using JalvoTro.DAL;

namespace Securities.DAL.DataBase
{
    public class USERS_LOG_HISTORY_DAL_MySQL
    {
        private string _ConnectionString = UtilitiesDAL.MySQLConnectionString;
        /// <summary>
        /// Connection, command and adapter fields are replaced on every call, so they refer only to
        /// the latest call's objects.
        /// </summary>
        MySqlConnection _conConnection;
        MySqlCommand _cmdCommand;
        MySqlDataReader _dtrDataReader;
        MySqlDataAdapter _dataAdapter;
        private MySqlParameter _RefCursor;
        MySqlParameter _USERNAME;
        MySqlParameter _NAME;
        MySqlParameter _ID;
        MySqlParameter _EXTRAPARTY;
        MySqlParameter _CREATIONDATE;
        MySqlParameter _LOGEDINUSER;
        MySqlParameter _ERR_MSG;
        MySqlParameter _ERR_CODE;
        MySqlParameter _MODIFIED_BY;
        MySqlParameter _MODIFICATION_DATE;

        MySqlParameter _CRG_COM_ID;

        /// <summary>
        /// Returns one page of users that match the optional filters, and sets TotalCount from the
        /// procedure's P_TOTAL_ROWS output. PageSize and PageNo are passed through unchanged, with
        /// no range check, so page numbering follows the procedure.
        /// </summary>
        public System.Data.DataSet LoadBySearch(string UserName, string LoginUser, string Name, int? CompanyID, int PageSize, int PageNo, out int TotalCount)
        {
            try
            {
                DataSet _dtsDataSet = new DataSet();
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _dataAdapter = new MySqlDataAdapter();
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_SECURITY_LOG_GET_USERS_GRID";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE",MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 400;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG",MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 400;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME",MySqlDbType.VarChar);
                _USERNAME.Direction = ParameterDirection.Input;
             
                    // string.IsNullOrEmpty maps both null and "" to DBNull, so an empty filter is
                    // sent exactly like a missing one.
                    _USERNAME.Value = string.IsNullOrEmpty(UserName) ? (object)DBNull.Value : UserName;
                
                
                _LOGEDINUSER = _cmdCommand.Parameters.Add("P_CSR_USERNAME",MySqlDbType.VarChar);
                _LOGEDINUSER.Direction = ParameterDirection.Input;
               
                    _LOGEDINUSER.Value = string.IsNullOrEmpty(LoginUser) ? (object)DBNull.Value : LoginUser;
                
                _NAME = _cmdCommand.Parameters.Add("P_NAME",MySqlDbType.VarChar);
                _NAME.Direction = ParameterDirection.Input;
               
                    _NAME.Value = string.IsNullOrEmpty(Name) ? (object)DBNull.Value : Name;
              

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID",MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // The cast to object gives both branches of the conditional a common type; a null
                // CompanyID sends DBNull.
                _CRG_COM_ID.Value = CompanyID.HasValue ?(object) CompanyID : DBNull.Value;

                // The paging parameters are locals rather than fields; of these, only P_TOTAL_ROWS
                // is read back, by name.
                DbParameter _Page_Size = _cmdCommand.Parameters.Add("P_PAGE_SIZE",MySqlDbType.Int32);
                _Page_Size.Direction = ParameterDirection.Input;
                _Page_Size.Value = PageSize;

                DbParameter _Page_No = _cmdCommand.Parameters.Add("P_PAGE_NO",MySqlDbType.Int32);
                _Page_No.Direction = ParameterDirection.Input;
                _Page_No.Value = PageNo;

                DbParameter _TotalRecords = _cmdCommand.Parameters.Add("P_TOTAL_ROWS",MySqlDbType.Int32);
                _TotalRecords.Direction = ParameterDirection.Output;
                _TotalRecords.Value = null;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _dataAdapter.SelectCommand = _cmdCommand;
                // The first result set becomes table USERS; any further result sets get the
                // adapter's default names USERS1, USERS2 and so on.
                _dataAdapter.Fill(_dtsDataSet, "USERS");

                // Read only after Fill, once the procedure's output value is available. A DBNull
                // total has empty text, which makes Convert.ToInt32 throw, and the catch then
                // rethrows that error.
                TotalCount = Convert.ToInt32(_cmdCommand.Parameters["P_TOTAL_ROWS"].Value.ToString());
                _conConnection.Close();

                return _dtsDataSet;
            }

            catch (Exception _ex)
            {
                _conConnection.Close();
                // TotalCount is left unassigned on this path, which the throw allows for an out
                // parameter.
                throw new Exception(_ex.Message, _ex.InnerException);
            }
        }
        /// <summary>
        /// Returns the history for one user in table USERS. Unlike the grid, it takes no company or
        /// paging inputs and reports no total.
        /// </summary>
        public System.Data.DataSet LoadByUserName( String UserName)
        {
            try
            {
                DataSet _dtsDataSet = new DataSet();
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _dataAdapter = new MySqlDataAdapter();
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_SECURITY_LOG_GET_USERS_HISTORY";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 400;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 400;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                _USERNAME.Direction = ParameterDirection.Input;
                // A null or empty UserName goes to the procedure as DBNull, not as an empty
                // string.
                _USERNAME.Value = string.IsNullOrEmpty(UserName) ? (object)DBNull.Value : UserName;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _dataAdapter.SelectCommand = _cmdCommand;
                _dataAdapter.Fill(_dtsDataSet, "USERS");

                _conConnection.Close();

                return _dtsDataSet;
            }

            catch (Exception _ex)
            {
                _conConnection.Close();
                throw new Exception(_ex.Message, _ex.InnerException);
            }
        }
        
        /// <summary>
        /// Returns the role history of one user within company CompanyID. CompanyID is a plain int
        /// here, so it is always sent as a value and never as DBNull.
        /// </summary>
        public System.Data.DataSet LoadHistoryRole(String UserName, int CompanyID)
        {
            try
            {
                DataSet _dtsDataSet = new DataSet();
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _dataAdapter = new MySqlDataAdapter();
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_SECURITY_LOG_GET_USERS_ROLES_HISTORY";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 400;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 400;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = string.IsNullOrEmpty(UserName) ? (object)DBNull.Value : UserName;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value =  CompanyID;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _dataAdapter.SelectCommand = _cmdCommand;
                // The role history also lands in a table named USERS, so callers must look it up
                // by that name.
                _dataAdapter.Fill(_dtsDataSet, "USERS");

                _conConnection.Close();

                return _dtsDataSet;
            }

            catch (Exception _ex)
            {
                // Same recovery as the other loaders: close the connection and rethrow, keeping
                // the original message.
                _conConnection.Close();
                throw new Exception(_ex.Message, _ex.InnerException);
            }
        }  
    }
}
