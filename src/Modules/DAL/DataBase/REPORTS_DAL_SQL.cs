/*
 * Runs SQL Server stored procedures for report records. Each public method builds a new connection
 * and command from the connection string field and binds its arguments as input parameters. It
 * then does one of four things: returns an open data reader, fills a DataSet, copies one row into
 * ref arguments, or runs a non-query. The connection, command, reader and adapter fields are
 * overwritten on every call, so they only ever point at the latest call's objects. Readers are
 * opened with CommandBehavior.CloseConnection, so closing the returned reader is what closes its
 * connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace Modules.DAL.DataBase
{
    internal class REPORTS_DAL_SQL
    {
        #region " SQL Server DAL "

        /// <summary>
        /// Parameter fields hold references into whichever command last bound them; each method
        /// reassigns the ones it uses, so their values after a call describe only that call.
        /// </summary>
        private SqlParameter _CAM_APP_ID;
        private SqlParameter _CAM_SYS_CODE;
        private SqlParameter _CRG_COM_ID;
        /// <summary>
        /// Shared by every method and replaced at the start of each call rather than reused.
        /// </summary>
        SqlConnection _conConnection = null;
        SqlCommand _cmdCommand = null;
        SqlDataReader _dtrDataReader = null;
        SqlDataAdapter _dataAdapter = null;

        /// <summary>
        /// A field initializer, so the connection string is copied once when the instance is built;
        /// later changes to the source value are not seen by an existing instance.
        /// </summary>
        string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.SQLConnectionString;

        SqlParameter _CODE;
        SqlParameter _REPORT_NAME;
        SqlParameter _REPORT_NAME2;
        SqlParameter _REPORT_ORDER;
        SqlParameter _CAM_RMU_ID;
        SqlParameter _DESCRIPTION;

        /// <summary>
        /// Load CAM_REPORTS by RepMenueID
        /// </summary>
        /// <param name="intRepMenueID">Integer containing RepMenueID</param>
        /// <returns>SQL Data Reader Object</returns>
        public SqlDataReader LoadByRepMenueID(int? intRepMenueID)
        {
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CAM_REPORTS_LOAD_By_RepMenue";
                _CAM_RMU_ID = _cmdCommand.Parameters.Add("@CAM_RMU_ID",SqlDbType.Int);
                _CAM_RMU_ID.Direction = ParameterDirection.Input;
                // The (object) cast lets both branches share a type. For example, null sends
                // DBNull.Value, while 5 sends a boxed 5.
                _CAM_RMU_ID.Value = intRepMenueID.HasValue ? intRepMenueID : (object)DBNull.Value;
                _conConnection.Open();
                // The reader is returned still open, and the caller owns it; the connection stays
                // open until the caller closes the reader.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Clean-up runs only when the failure happened after Open succeeded; if Open
                // itself threw, the connection and command are left for the garbage collector.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }
                // This field may still refer to a reader from an earlier call on the same
                // instance, because it is not reset at the start of this method.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // Callers receive a plain Exception with the original message and the original's
                // InnerException, so the SqlException type is not visible to them by type.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }


        /// <summary>
        /// Runs DBP_LOAD_BY_CRITERIA with six filters; ApplicationID and CompanyID are always sent
        /// as values, while the menu id, system code, code and name may be sent as DBNull.
        /// </summary>
        public SqlDataReader LOAD_BY_CRITERIA(Int32 ApplicationID, string SystemCode,Int32? ReportMenuID, string Name, string  Code,Int32 CompanyID)
        {
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBP_LOAD_BY_CRITERIA";

                _CAM_RMU_ID = _cmdCommand.Parameters.Add("@CAM_RMU_ID", SqlDbType.Int);
                _CAM_RMU_ID.Direction = ParameterDirection.Input;
                // A missing menu id becomes DBNull; a present one is boxed as its int value.
                _CAM_RMU_ID.Value = ReportMenuID.HasValue ? ReportMenuID : (object)DBNull.Value;

                _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                // Not nullable here, so 0 is sent as the value 0 rather than as DBNull.
                _CAM_APP_ID.Value = ApplicationID;
                _CAM_SYS_CODE = _cmdCommand.Parameters.Add("@CAM_SYS_CODE", SqlDbType.NVarChar);
                _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                // Only null maps to DBNull; an empty string is sent as an empty NVarChar value.
                _CAM_SYS_CODE.Value = SystemCode == null ? (object)DBNull.Value : SystemCode;

                _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.NVarChar);
                _CODE.Direction = ParameterDirection.Input;
                _CODE.Value = Code == null ? (object)DBNull.Value : Code;

                _REPORT_NAME = _cmdCommand.Parameters.Add("@REPORT_NAME", SqlDbType.NVarChar);
                _REPORT_NAME.Direction = ParameterDirection.Input;
                _REPORT_NAME.Value = Name == null ? (object)DBNull.Value : Name;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // The company id is sent as-is; no other method in this class binds @CRG_COM_ID.
                _CRG_COM_ID.Value = CompanyID;
                

                _conConnection.Open();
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

        /// <summary>
        /// Runs LOAD_REPORTS_BY_CODE; every argument is optional and is sent as DBNull when null.
        /// </summary>
        public SqlDataReader LOAD_BY_CODE( string Name,string Name2,string Code,int? App_ID,string Sys_CODE,int? Menu_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "LOAD_REPORTS_BY_CODE";

            // Strings are bound as VarChar here, whereas LOAD_BY_CRITERIA binds the same names as
            // NVarChar.
            _CODE = _cmdCommand.Parameters.Add("@CODE",SqlDbType.VarChar);
            _CODE.Direction = ParameterDirection.Input;
            _CODE.Value = Code == null ? (object)DBNull.Value : Code;
            
            _REPORT_NAME = _cmdCommand.Parameters.Add("@REPORT_NAME",SqlDbType.VarChar);
            _REPORT_NAME.Direction= ParameterDirection.Input;
            _REPORT_NAME.Value = Name == null ? (object)DBNull.Value : Name; 
            
            _REPORT_NAME2 = _cmdCommand.Parameters.Add("@REPORT_NAME2",SqlDbType.VarChar);
            _REPORT_NAME2.Direction = ParameterDirection.Input;
            _REPORT_NAME2.Value = Name2 == null ? (object) DBNull.Value: Name2 ; 

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID",SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            // The nullable is unwrapped to its int before boxing. For example, App_ID = 3 sends 3,
            // and null sends DBNull.
            _CAM_APP_ID.Value = App_ID==null?(object)DBNull.Value: (object)App_ID.Value;

            _CAM_RMU_ID = _cmdCommand.Parameters.Add("@CAM_RMU_ID",SqlDbType.Int);
            _CAM_RMU_ID.Direction = ParameterDirection.Input;
            _CAM_RMU_ID.Value = Menu_ID == null?(object)DBNull.Value:(object)Menu_ID.Value;

            _CAM_SYS_CODE = _cmdCommand.Parameters.Add("@CAM_SYS_CODE",SqlDbType.VarChar);
            _CAM_SYS_CODE.Direction = ParameterDirection.Input;
            _CAM_SYS_CODE.Value = Sys_CODE == null ? (object)DBNull.Value:(object)Sys_CODE;
            // Only Open and ExecuteReader are inside the try; failures while building parameters
            // above propagate unchanged, without the wrapping done below.
            try
            {
                this._conConnection.Open();

                this._dtrDataReader = this._cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return this._dtrDataReader;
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
        /// <summary>
        /// Returns an empty string on success, or a status-message key when the row is still
        /// referenced; any other SqlException is rethrown after the finally block runs.
        /// </summary>
        public string Delete(string CODE)
        {
            string strStatusMessage = string.Empty;
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CAM_REPORTS_Delete";

                _CODE = _cmdCommand.Parameters.Add("@CODE",SqlDbType.NVarChar);
                _CODE.Direction = ParameterDirection.Input;
                // CODE is sent as given, without the null-to-DBNull mapping used in the load
                // methods.
                _CODE.Value = CODE;
                _conConnection.Open();
                // The connection is closed here on success and again in the finally block below
                // when the call fails.
                _cmdCommand.ExecuteNonQuery();
                _conConnection.Close();
            }
            catch (SqlException ex)
            {

                // The error number is compared with a constant from the shared utilities class;
                // only that one error is turned into a message instead of an exception.
                if (ex.Number == JalvoTro.DAL.UtilitiesDAL.ForeignKeyErrorNumber)
                {
                    // The enum member's name is appended to the key. For example, the result is
                    // "ErrMsgCannotDeleteFromTable" followed by "CAM_REPORTS", giving
                    // "ErrMsgCannotDeleteFromTableCAM_REPORTS".
                    strStatusMessage = "ErrMsgCannotDeleteFromTable" + JalvoTro.DAL.UtilitiesDAL.TableName.CAM_REPORTS.ToString();
                }
                else
                    throw ex;
            }
            finally
            {
                // Runs on success, on the handled foreign-key case and before a rethrow;
                // SqlConnection.Close on a connection that is already closed has no effect.
                _conConnection.Close();
            }
            return strStatusMessage;
        }
        /// <summary>
        /// Load the unauthorized Reports for the given ReportMenu and group id.
        /// </summary>
        /// <param name="GroupID">Unauthorized Reports for this group id will be loaded</param>
        /// <param name="ReportMenuID">Unauthorized Reports for this Report menu id will be loaded</param>
        ///<returns>SQL Data Reader Object</returns>
        public SqlDataReader LoadUnAuthorizedReports(int GroupID, int ReportMenuID)
        {
            
            _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "LOAD_UNAUTHORIZED_REPORTS";

                // These parameter names have no @ prefix, unlike the names bound in the other
                // methods of this class.
                _CAM_RMU_ID = _cmdCommand.Parameters.Add("P_REP_MENU_ID", SqlDbType.Int);
                _CAM_RMU_ID.Direction = ParameterDirection.Input;
                _CAM_RMU_ID.Value = ReportMenuID;

                SqlParameter GroupIDNew = _cmdCommand.Parameters.Add("P_GROUP_ID", SqlDbType.Int);
                GroupIDNew.Direction = ParameterDirection.Input;
                GroupIDNew.Value = GroupID;

                
                //Execute the reader and return it.
                try
                {
                    _conConnection.Open();
                    _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                    // The caller must close the returned reader to release the connection.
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
        /// <summary>
        /// Load the unauthorized Reports for the given ReportMenu, report code and group id.
        /// </summary>
        /// <param name="GroupID">Unauthorized Reports for this group id will be loaded</param>
        /// <param name="ReportMenuID">Unauthorized Reports for this Report menu id will be loaded</param>
        /// <param name="ReportCode">Unauthorized Reports for this Report code will be loaded</param>
        ///<returns>SQL Data Reader Object</returns>
        public SqlDataReader LoadUnAuthorizedReports(int GroupID, int ReportMenuID, string ReportCode)
        {
          
           _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "LOAD_UNAUTHORIZED_REPORTS";

                _CAM_RMU_ID = _cmdCommand.Parameters.Add("P_REP_MENU_ID", SqlDbType.Int);
                _CAM_RMU_ID.Direction = ParameterDirection.Input;
                _CAM_RMU_ID.Value = ReportMenuID;

                SqlParameter GroupIDNew = _cmdCommand.Parameters.Add("P_GROUP_ID", SqlDbType.Int);
                GroupIDNew.Direction = ParameterDirection.Input;
                GroupIDNew.Value = GroupID;

                _CODE = _cmdCommand.Parameters.Add("P_RPT_CODE", SqlDbType.VarChar);
                _CODE.Direction = ParameterDirection.Input;
                // A null report code is sent as DBNull; any other value, including an empty
                // string, is sent as given.
                _CODE.Value = ReportCode == null ? (object)DBNull.Value : ReportCode;
                
                //Execute the reader and return it.
                try
                {
                    _conConnection.Open();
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
        /// <summary>
        /// Searches the Reports
        /// </summary>
        /// <param name="ApplicationID">Integer containing ApplicationID</param>
        /// <param name="ReportMenuID">Integer containing ReportMenuID</param>
        /// <param name="ReportCode">String containing ReportCode</param>
        /// <returns>DataSet Object</returns>
        public DataSet SearchReports(Int32 ApplicationID, int? ReportMenuID, string ReportCode)
        {
            DataSet dstDataSet = new DataSet();
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_REPORTS_SEARCH";
            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = ApplicationID;
            _CAM_RMU_ID = _cmdCommand.Parameters.Add("@CAM_RMU_ID",SqlDbType.Int);
            _CAM_RMU_ID.Direction = ParameterDirection.Input;
            // Same mapping as in the reader methods: null becomes DBNull, and a value is boxed.
            _CAM_RMU_ID.Value = ReportMenuID.HasValue?ReportMenuID:(object)DBNull.Value;
            _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.VarChar);
            _CODE.Direction = ParameterDirection.Input;
            // Unlike most string filters in this class, an empty code is also sent as DBNull. For
            // example, "" and null both send DBNull, while "R01" sends "R01".
            _CODE.Value = string.IsNullOrEmpty(ReportCode)?(object)DBNull.Value:ReportCode;
            // The connection is opened before Fill, so the adapter leaves it open afterwards; the
            // explicit Close below is what releases it.
            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            // Fill adds one DataTable per result set that the procedure returns.
            _dataAdapter.Fill(dstDataSet);
            _conConnection.Close();
            return dstDataSet;
        }
        /// <summary>
        /// Runs CAM_REPORTS_INSERT with all six columns; only REPORT_NAME2 and DESCRIPTION are
        /// mapped from null to DBNull.
        /// </summary>
        public string Insert(string CODE, string REPORT_NAME, string REPORT_NAME2, int REPORT_ORDER, int CAM_RMU_ID, string DESCRIPTION)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_REPORTS_INSERT";

            _CODE = _cmdCommand.Parameters.Add("@CODE",SqlDbType.NVarChar);
            _CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE;

            _REPORT_NAME = _cmdCommand.Parameters.Add("@REPORT_NAME",SqlDbType.NVarChar);
            _REPORT_NAME.Direction = ParameterDirection.Input;
            _REPORT_NAME.Value = REPORT_NAME;

            _REPORT_NAME2 = _cmdCommand.Parameters.Add("@REPORT_NAME2",SqlDbType.NVarChar);
            _REPORT_NAME2.Direction = ParameterDirection.Input;
            _REPORT_NAME2.Value = REPORT_NAME2 == null ? (object)DBNull.Value : REPORT_NAME2;

            _REPORT_ORDER = _cmdCommand.Parameters.Add("@REPORT_ORDER",SqlDbType.Int);
            _REPORT_ORDER.Direction = ParameterDirection.Input;
            _REPORT_ORDER.Value = REPORT_ORDER;

            _CAM_RMU_ID = _cmdCommand.Parameters.Add("@CAM_RMU_ID",SqlDbType.Int);
            _CAM_RMU_ID.Direction = ParameterDirection.Input;
            _CAM_RMU_ID.Value = CAM_RMU_ID;

            _DESCRIPTION = _cmdCommand.Parameters.Add("@DESCRIPTION",SqlDbType.NVarChar);
            _DESCRIPTION.Direction = ParameterDirection.Input;
            _DESCRIPTION.Value = DESCRIPTION == null ? (object)DBNull.Value : DESCRIPTION;

            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            // Reads @CODE after execution; because the parameter is input-only, this gives back
            // the CODE argument as a string.
            string StrCODE = _cmdCommand.Parameters["@CODE"].Value.ToString();
            _conConnection.Close();
            return StrCODE;
        }
        /// <summary>
        /// The ref arguments serve as both input and output: CODE selects the row, and all six
        /// arguments are overwritten from the first row returned.
        /// </summary>
        public void Load(ref string CODE, ref string REPORT_NAME, ref string REPORT_NAME2, ref int REPORT_ORDER, ref int CAM_RMU_ID, ref string DESCRIPTION)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_REPORTS_Load";
            _CODE = _cmdCommand.Parameters.Add("@CODE",SqlDbType.NVarChar);
            _CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE;
            _conConnection.Open();
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            // If no row matches, every ref argument keeps the value the caller passed in.
            if (_dtrDataReader.HasRows)
            {
                // Only the first row is read; any further rows are ignored.
                _dtrDataReader.Read();
                // Convert.ToString turns DBNull into an empty string, so a null CODE or
                // REPORT_NAME column comes back as "".
                CODE = Convert.ToString(_dtrDataReader["CODE"]);
                REPORT_NAME = Convert.ToString(_dtrDataReader["REPORT_NAME"]);
                // The explicit DBNull check maps a null column to "". A non-null value must be a
                // string, or the cast throws.
                REPORT_NAME2 = _dtrDataReader["REPORT_NAME2"] != DBNull.Value ? (string)_dtrDataReader["REPORT_NAME2"] : "";
                // Convert.ToInt32 throws on DBNull, so null REPORT_ORDER or CAM_RMU_ID columns
                // raise an exception here.
                REPORT_ORDER = Convert.ToInt32(_dtrDataReader["REPORT_ORDER"]);
                CAM_RMU_ID = Convert.ToInt32(_dtrDataReader["CAM_RMU_ID"]);
                DESCRIPTION = _dtrDataReader["DESCRIPTION"] != DBNull.Value ? (string)_dtrDataReader["DESCRIPTION"] : "";
            }
            // Closing the reader also closes the connection because of
            // CommandBehavior.CloseConnection; the Close that follows then has no effect.
            _dtrDataReader.Close();
            _conConnection.Close();
        }
        /// <summary>
        /// Runs CAM_REPORTS_Load_All with no parameters and returns its open reader; the caller
        /// must close it.
        /// </summary>
        public SqlDataReader LoadAll()
        {
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CAM_REPORTS_Load_All";
                _conConnection.Open();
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
        /// <summary>
        /// Binds the same parameters in the same way as Insert, but returns nothing; the
        /// affected-row count from ExecuteNonQuery is discarded.
        /// </summary>
        public void Update(string CODE, string REPORT_NAME, string REPORT_NAME2, int REPORT_ORDER, int CAM_RMU_ID, string DESCRIPTION)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_REPORTS_Update";
            
            _CODE = _cmdCommand.Parameters.Add("@CODE",SqlDbType.NVarChar);
            _CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE;

            _REPORT_NAME = _cmdCommand.Parameters.Add("@REPORT_NAME",SqlDbType.NVarChar);
            _REPORT_NAME.Direction = ParameterDirection.Input;
            _REPORT_NAME.Value = REPORT_NAME;

            _REPORT_NAME2 = _cmdCommand.Parameters.Add("@REPORT_NAME2",SqlDbType.NVarChar);
            _REPORT_NAME2.Direction = ParameterDirection.Input;
            // As in Insert, only REPORT_NAME2 and DESCRIPTION are mapped from null to DBNull; CODE
            // and REPORT_NAME are sent as given.
            _REPORT_NAME2.Value = REPORT_NAME2 == null ? (object)DBNull.Value : REPORT_NAME2;

            _REPORT_ORDER = _cmdCommand.Parameters.Add("@REPORT_ORDER",SqlDbType.Int);
            _REPORT_ORDER.Direction = ParameterDirection.Input;
            _REPORT_ORDER.Value = REPORT_ORDER;

            _CAM_RMU_ID = _cmdCommand.Parameters.Add("@CAM_RMU_ID",SqlDbType.Int);
            _CAM_RMU_ID.Direction = ParameterDirection.Input;
            _CAM_RMU_ID.Value = CAM_RMU_ID;

            _DESCRIPTION = _cmdCommand.Parameters.Add("@DESCRIPTION",SqlDbType.NVarChar);
            _DESCRIPTION.Direction = ParameterDirection.Input;
            _DESCRIPTION.Value = DESCRIPTION == null ? (object)DBNull.Value : DESCRIPTION;

            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            // Reached only when ExecuteNonQuery succeeds; no try block surrounds this method.
            _conConnection.Close();
        }

        #endregion
    }
}
