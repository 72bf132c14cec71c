/// <summary>
/// Data Access Class for REP_PARAMS  
/// </summary>
using System;
using System.Data;
using System.Data.SqlClient;
using JalvoTro.DAL;
namespace Modules.DAL.DataBase
{
    /// <summary>
    /// Reads and writes report parameter rows through SQL Server stored procedures. Every method
    /// builds a new connection and command, binds input parameters and runs one procedure, storing
    /// these objects in instance fields so that each call replaces the references left by the
    /// previous one. LoadAllByReportCode, LoadChildParams and LoadAll return a reader opened with
    /// CommandBehavior.CloseConnection, so the connection stays open until the caller closes that
    /// reader. LoadByRepCode returns a filled DataSet, and Load copies one row into ref arguments.
    /// Insert returns the scalar the procedure yields, Update returns nothing, and Delete reports a
    /// foreign-key refusal as a message-key string instead of throwing.
    /// </summary>
    internal class REP_PARAMS_DAL_SQL
    {
        /// <summary>
        /// Read once, when the instance is created, from UtilitiesDAL.SQLConnectionString, and then
        /// used as the connection string for every call on this instance.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.SQLConnectionString;
        /// <summary>
        /// Connection, command, reader and adapter are recreated at the start of each method and
        /// kept in these fields, so they refer to the most recent call's objects.
        /// </summary>
        private SqlConnection _conConnection;
        private SqlCommand _cmdCommand;
        private SqlDataReader _dtrDataReader;
        private SqlDataAdapter _dataAdapter;
        /// <summary>
        /// Each parameter field is reassigned while a method binds its command, and holds the
        /// parameter added to that command for that call.
        /// </summary>
        private SqlParameter _ID;
        private SqlParameter _COLUMN_NAME;
        private SqlParameter _COLUMN_TYPE;
        private SqlParameter _PARAM_ORDER;
        private SqlParameter _PARAM_FROM;
        private SqlParameter _PARAM_TO;
        private SqlParameter _LABEL1;
        private SqlParameter _LABEL2;
        private SqlParameter _P1_QUERY;
        private SqlParameter _P2_QUERY;
        private SqlParameter _DEFAULT_FROM;
        private SqlParameter _DEFAULT_TO;
        private SqlParameter _P1_MANDATORY;
        private SqlParameter _P2_MANDATORY;
        private SqlParameter _CAM_RPM_ID;
        private SqlParameter _CAM_RPT_CODE;

        /// <summary>
        /// Opens the connection itself, fills a disconnected DataSet from the report-code
        /// procedure, then closes. The caller gets data that needs no open connection, unlike
        /// LoadAllByReportCode, which runs the same procedure and returns a live reader.
        /// </summary>
        public DataSet LoadByRepCode(string strRepCode)
        {
            DataSet ds=new DataSet();
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_REP_PARAMS_LOAD_By_RepCode";
            _CAM_RPT_CODE = _cmdCommand.Parameters.Add("@CAM_RPT_CODE", SqlDbType.NVarChar);
            _CAM_RPT_CODE.Direction = ParameterDirection.Input;
            // Null and empty both become DBNull, so a "" code reaches the procedure as NULL rather
            // than as an empty string. Insert and Update do not apply this rule to the code.
            _CAM_RPT_CODE.Value = string.IsNullOrEmpty(strRepCode) ? (object) DBNull.Value : strRepCode;
            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            // The rows land in a table named "CAM_REP_PARAMS", so callers can read them as
            // ds.Tables["CAM_REP_PARAMS"].
            _dataAdapter.Fill(ds,"CAM_REP_PARAMS");
            _conConnection.Close();
            return ds;
        }
        /// <summary>
        /// Runs the same procedure and applies the same null-or-empty rule as LoadByRepCode, but
        /// returns an open reader. The caller owns it and must close it to release the connection.
        /// </summary>
        public SqlDataReader LoadAllByReportCode(string strRepCode)
        {
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CAM_REP_PARAMS_LOAD_By_RepCode";
                _CAM_RPT_CODE = _cmdCommand.Parameters.Add("@CAM_RPT_CODE", SqlDbType.NVarChar);
                _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                _CAM_RPT_CODE.Value = string.IsNullOrEmpty(strRepCode) ? (object)DBNull.Value : strRepCode;
                _conConnection.Open();
                // With CloseConnection, closing the returned reader also closes _conConnection.
                // The method returns while the connection is still open.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception e)
            {
                // Only an open connection is closed and disposed here, so a failure inside Open()
                // reaches the rethrow without this cleanup.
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
                // Wraps the failure in a plain Exception carrying the caught message and the
                // caught exception's own InnerException. Callers therefore cannot catch
                // SqlException by type from this method.
                throw new Exception(e.Message, e.InnerException);
            }
        }
        /// <summary>
        /// Returns a reader over rows whose parent id equals ParentParamID within the given report
        /// code. Its lifetime follows the same rules as LoadAllByReportCode.
        /// </summary>
        public SqlDataReader LoadChildParams(int ParentParamID,string CAM_RPT_CODE)
        {
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CAM_REP_PARAMS_BY_CAM_RPM_ID";
               
                _CAM_RPM_ID = _cmdCommand.Parameters.Add("@CAM_RPM_ID", SqlDbType.Int);
                _CAM_RPM_ID.Direction = ParameterDirection.Input;
                _CAM_RPM_ID.Value = ParentParamID;

                // Bound as VarChar and without the null-to-DBNull mapping that LoadByRepCode
                // applies, so the code string is passed exactly as given.
                _CAM_RPT_CODE = _cmdCommand.Parameters.Add("@CAM_RPT_CODE", SqlDbType.VarChar);
                _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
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
        /// <summary>
        /// Returns string.Empty when the delete succeeds and a message key when the database
        /// refuses it because of a foreign-key reference. Other SQL errors propagate.
        /// </summary>
        public string Delete(int ID, string CAM_RPT_CODE)
        {
            string sReturnValue = string.Empty;
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CAM_REP_PARAMS_DELETE";
                
                _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = ID;
              
                _CAM_RPT_CODE = _cmdCommand.Parameters.Add("@CAM_RPT_CODE", SqlDbType.VarChar);
                _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
                _conConnection.Close();
            }
            catch (SqlException sqlException)
            {
                // UtilitiesDAL.ForeignKeyErrorNumber is compared against the SQL error number, so
                // only that one error turns into a return value instead of an exception.
                if (sqlException.Number == UtilitiesDAL.ForeignKeyErrorNumber)
                {
                    // The enum member's name is appended, giving
                    // "ErrMsgCannotDeleteFromTableCAM_REP_PARAMS" as the returned key.
                    sReturnValue = "ErrMsgCannotDeleteFromTable" + UtilitiesDAL.TableName.CAM_REP_PARAMS.ToString();
                }
                else
                {
                    // Rethrows any other SqlException to the caller after the finally block has
                    // closed the connection. Exceptions that are not SqlException are not caught
                    // here and also pass through the finally.
                    throw sqlException;
                }
            }
            finally
            {
                // Runs on every path, including success, where the connection was already closed
                // in the try block. SqlConnection.Close may be called again without error.
                _conConnection.Close();
            }
            
            return sReturnValue;
        }
        /// <summary>
        /// Sends a full parameter row to the insert procedure and returns its scalar result as an
        /// int. Convert.ToInt32 turns a null scalar into 0 and throws InvalidCastException on
        /// DBNull.
        /// </summary>
        public int Insert(int ID, string COLUMN_NAME, int COLUMN_TYPE, int PARAM_ORDER, string PARAM_FROM, string PARAM_TO, string LABEL1, string LABEL2, string P1_QUERY, string P2_QUERY, string DEFAULT_FROM, string DEFAULT_TO, int P1_MANDATORY, int P2_MANDATORY,int? CAM_RPM_ID,string CAM_RPT_CODE)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_REP_PARAMS_INSERT";
            
            _COLUMN_NAME = _cmdCommand.Parameters.Add("@COLUMN_NAME", SqlDbType.NVarChar);
            _COLUMN_NAME.Direction = ParameterDirection.Input;
            // COLUMN_NAME, LABEL1 and CAM_RPT_CODE are bound without null mapping. The optional
            // text fields below turn null into DBNull.
            _COLUMN_NAME.Value = COLUMN_NAME;
           
            _COLUMN_TYPE = _cmdCommand.Parameters.Add("@COLUMN_TYPE", SqlDbType.Int);
            _COLUMN_TYPE.Direction = ParameterDirection.Input;
            _COLUMN_TYPE.Value = COLUMN_TYPE;
           
            _PARAM_ORDER = _cmdCommand.Parameters.Add("@PARAM_ORDER", SqlDbType.Int);
            _PARAM_ORDER.Direction = ParameterDirection.Input;
            _PARAM_ORDER.Value = PARAM_ORDER;
           
            _PARAM_FROM = _cmdCommand.Parameters.Add("@PARAM_FROM", SqlDbType.NVarChar);
            _PARAM_FROM.Direction = ParameterDirection.Input;
            // Only null becomes DBNull here, so "" is stored as an empty string. This differs from
            // the null-or-empty rule on the report code in the load methods.
            _PARAM_FROM.Value = (PARAM_FROM == null) ? (object)DBNull.Value : PARAM_FROM;
           
            _PARAM_TO = _cmdCommand.Parameters.Add("@PARAM_TO", SqlDbType.NVarChar);
            _PARAM_TO.Direction = ParameterDirection.Input;
            _PARAM_TO.Value = (PARAM_TO == null) ? (object)DBNull.Value : PARAM_TO;
           
            _LABEL1 = _cmdCommand.Parameters.Add("@LABEL1", SqlDbType.NVarChar);
            _LABEL1.Direction = ParameterDirection.Input;
            _LABEL1.Value = LABEL1;
           
            _LABEL2 = _cmdCommand.Parameters.Add("@LABEL2", SqlDbType.NVarChar);
            _LABEL2.Direction = ParameterDirection.Input;
            _LABEL2.Value = (LABEL2 == null) ? (object)DBNull.Value : LABEL2;
           
            _P1_QUERY = _cmdCommand.Parameters.Add("@P1_QUERY", SqlDbType.NVarChar);
            _P1_QUERY.Direction = ParameterDirection.Input;
            _P1_QUERY.Value = (P1_QUERY == null) ? (object)DBNull.Value : P1_QUERY;
           
            _P2_QUERY = _cmdCommand.Parameters.Add("@P2_QUERY", SqlDbType.NVarChar);
            _P2_QUERY.Direction = ParameterDirection.Input;
            _P2_QUERY.Value = (P2_QUERY == null) ? (object)DBNull.Value : P2_QUERY;
          
            _DEFAULT_FROM = _cmdCommand.Parameters.Add("@DEFAULT_FROM", SqlDbType.NVarChar);
            _DEFAULT_FROM.Direction = ParameterDirection.Input;
            _DEFAULT_FROM.Value = (DEFAULT_FROM == null) ? (object)DBNull.Value : DEFAULT_FROM;
          
            _DEFAULT_TO = _cmdCommand.Parameters.Add("@DEFAULT_TO", SqlDbType.NVarChar);
            _DEFAULT_TO.Direction = ParameterDirection.Input;
            _DEFAULT_TO.Value = (DEFAULT_TO == null) ? (object)DBNull.Value : DEFAULT_TO;
          
            _P1_MANDATORY = _cmdCommand.Parameters.Add("@P1_MANDATORY", SqlDbType.Int);
            _P1_MANDATORY.Direction = ParameterDirection.Input;
            // Both mandatory flags are plain ints passed unchanged. Nothing in this class limits
            // them to particular values.
            _P1_MANDATORY.Value = P1_MANDATORY;
           
            _P2_MANDATORY = _cmdCommand.Parameters.Add("@P2_MANDATORY", SqlDbType.Int);
            _P2_MANDATORY.Direction = ParameterDirection.Input;
            _P2_MANDATORY.Value = P2_MANDATORY;

            _CAM_RPM_ID = _cmdCommand.Parameters.Add("@CAM_RPM_ID", SqlDbType.Int);
            _CAM_RPM_ID.Direction = ParameterDirection.Input;
            // A null parent id becomes DBNull, so a top-level parameter is stored with no parent.
            // Otherwise the boxed int is sent, e.g. 7 becomes @CAM_RPM_ID = 7.
            _CAM_RPM_ID.Value = (CAM_RPM_ID == null)? (object)DBNull.Value : CAM_RPM_ID; 

            _CAM_RPT_CODE = _cmdCommand.Parameters.Add("@CAM_RPT_CODE", SqlDbType.NVarChar);
            _CAM_RPT_CODE.Direction = ParameterDirection.Input;
            _CAM_RPT_CODE.Value = CAM_RPT_CODE;

            _conConnection.Open();
            // ExecuteScalar takes the first column of the first row the procedure returns.
            // Whatever the procedure selects there becomes the method's return value.
            int result = Convert.ToInt32(_cmdCommand.ExecuteScalar());
            _conConnection.Close();
            return result;
        }
        /// <summary>
        /// Uses the incoming ID and CAM_RPT_CODE as the lookup key, then overwrites every ref
        /// argument from the first returned row. If no row comes back, all arguments keep the
        /// values the caller passed in.
        /// </summary>
        public void Load(ref int ID, ref string COLUMN_NAME, ref int COLUMN_TYPE, ref int PARAM_ORDER, ref string PARAM_FROM, ref string PARAM_TO, ref string LABEL1, ref string LABEL2, ref string P1_QUERY, ref string P2_QUERY, ref string DEFAULT_FROM, ref string DEFAULT_TO, ref int P1_MANDATORY, ref int P2_MANDATORY, ref int? CAM_RPM_ID, ref string CAM_RPT_CODE)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_REP_PARAMS_LOAD";
            
            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            _CAM_RPT_CODE = _cmdCommand.Parameters.Add("@CAM_RPT_CODE", SqlDbType.VarChar);
            _CAM_RPT_CODE.Direction = ParameterDirection.Input;
            _CAM_RPT_CODE.Value = CAM_RPT_CODE;
           
            _conConnection.Open();
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            // With an empty result this block is skipped, so callers can't tell "not found" from a
            // row equal to their inputs except by checking the values themselves.
            if ((_dtrDataReader.HasRows))
            {
                _dtrDataReader.Read();
                // Convert.ToInt32 throws InvalidCastException on DBNull, so a NULL in ID,
                // COLUMN_TYPE, PARAM_ORDER or either mandatory column surfaces as an exception.
                ID = Convert.ToInt32(_dtrDataReader["ID"]);
                // Convert.ToString maps DBNull to "", so a NULL COLUMN_NAME or LABEL1 reads back
                // as an empty string.
                COLUMN_NAME = Convert.ToString(_dtrDataReader["COLUMN_NAME"]);
                COLUMN_TYPE = Convert.ToInt32(_dtrDataReader["COLUMN_TYPE"]);
                PARAM_ORDER = Convert.ToInt32(_dtrDataReader["PARAM_ORDER"]);
                // NULL becomes "" rather than null. Saving such a value back through Update
                // therefore sends "" instead of DBNull, and the column changes from NULL to an
                // empty string. The direct (string) cast requires the column to come back as text.
                PARAM_FROM = (_dtrDataReader["PARAM_FROM"] !=  DBNull.Value) ? (string) _dtrDataReader["PARAM_FROM"] : "";
                PARAM_TO = (_dtrDataReader["PARAM_TO"] != DBNull.Value) ? (string)_dtrDataReader["PARAM_TO"] : "";
                LABEL1 = Convert.ToString(_dtrDataReader["LABEL1"]);
                LABEL2 = (_dtrDataReader["LABEL2"] != DBNull.Value) ? (string)_dtrDataReader["LABEL2"] : "";
                P1_QUERY =(_dtrDataReader["P1_QUERY"] != DBNull.Value) ? (string)_dtrDataReader["P1_QUERY"] : "";
                P2_QUERY=(_dtrDataReader["P2_QUERY"] != DBNull.Value) ? (string)_dtrDataReader["P2_QUERY"] : "";
                DEFAULT_FROM=(_dtrDataReader["DEFAULT_FROM"] != DBNull.Value)? (string)_dtrDataReader["DEFAULT_FROM"] : "";
                DEFAULT_TO = (_dtrDataReader["DEFAULT_TO"] != DBNull.Value) ? (string)_dtrDataReader["DEFAULT_TO"] : "";
                P1_MANDATORY = Convert.ToInt32(_dtrDataReader["P1_MANDATORY"]);
                P2_MANDATORY = Convert.ToInt32(_dtrDataReader["P2_MANDATORY"]);
                // Kept nullable so that a row with no parent reads back as null, which Insert and
                // Update turn into DBNull again.
                if (_dtrDataReader["CAM_RPM_ID"] != DBNull.Value)
                    CAM_RPM_ID = Convert.ToInt32(_dtrDataReader["CAM_RPM_ID"]);
                else
                    CAM_RPM_ID = null;
                CAM_RPT_CODE = Convert.ToString(_dtrDataReader["CAM_RPT_CODE"]);
            }
            // Closing the reader closes the connection through CloseConnection. The explicit Close
            // that follows has no further effect.
            _dtrDataReader.Close();
            _conConnection.Close();
        }
        /// <summary>
        /// Returns a reader over every row the all-rows procedure yields, with no parameters bound.
        /// The caller must close it, as with the other reader-returning methods.
        /// </summary>
        public SqlDataReader LoadAll()
        {
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CAM_REP_PARAMS_LOAD_All";
                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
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
        public void Update(int ID, string COLUMN_NAME, int COLUMN_TYPE, int PARAM_ORDER, string PARAM_FROM, string PARAM_TO, string LABEL1, string LABEL2, string P1_QUERY, string P2_QUERY, string DEFAULT_FROM, string DEFAULT_TO, int P1_MANDATORY, int P2_MANDATORY,int? CAM_RPM_ID,string CAM_RPT_CODE)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_REP_PARAMS_UPDATE";
           
            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            _COLUMN_NAME = _cmdCommand.Parameters.Add("@COLUMN_NAME", SqlDbType.NVarChar);
            _COLUMN_NAME.Direction = ParameterDirection.Input;
            _COLUMN_NAME.Value = COLUMN_NAME;
           
            _COLUMN_TYPE = _cmdCommand.Parameters.Add("@COLUMN_TYPE", SqlDbType.Int);
            _COLUMN_TYPE.Direction = ParameterDirection.Input;
            _COLUMN_TYPE.Value = COLUMN_TYPE;
           
            _PARAM_ORDER = _cmdCommand.Parameters.Add("@PARAM_ORDER", SqlDbType.Int);
            _PARAM_ORDER.Direction = ParameterDirection.Input;
            _PARAM_ORDER.Value = PARAM_ORDER;
           
            _PARAM_FROM = _cmdCommand.Parameters.Add("@PARAM_FROM", SqlDbType.NVarChar);
            _PARAM_FROM.Direction = ParameterDirection.Input;
            _PARAM_FROM.Value = (PARAM_FROM == null) ? (object)DBNull.Value : PARAM_FROM;
           
            _PARAM_TO = _cmdCommand.Parameters.Add("@PARAM_TO", SqlDbType.NVarChar);
            _PARAM_TO.Direction = ParameterDirection.Input;
            _PARAM_TO.Value = (PARAM_TO == null) ? (object)DBNull.Value : PARAM_TO; 
            _LABEL1 = _cmdCommand.Parameters.Add("@LABEL1", SqlDbType.NVarChar);
            _LABEL1.Direction = ParameterDirection.Input;
            _LABEL1.Value = LABEL1;
           
            _LABEL2 = _cmdCommand.Parameters.Add("@LABEL2", SqlDbType.NVarChar);
            _LABEL2.Direction = ParameterDirection.Input;
            _LABEL2.Value = (LABEL2 == null) ? (object)DBNull.Value : LABEL2;
           
            _P1_QUERY = _cmdCommand.Parameters.Add("@P1_QUERY", SqlDbType.NVarChar);
            _P1_QUERY.Direction = ParameterDirection.Input;
            _P1_QUERY.Value = (P1_QUERY == null) ? (object)DBNull.Value : P1_QUERY; 
            _P2_QUERY = _cmdCommand.Parameters.Add("@P2_QUERY", SqlDbType.NVarChar);
            _P2_QUERY.Direction = ParameterDirection.Input;
            _P2_QUERY.Value = (P2_QUERY == null) ? (object)DBNull.Value : P2_QUERY; 
            _DEFAULT_FROM = _cmdCommand.Parameters.Add("@DEFAULT_FROM", SqlDbType.NVarChar);
            _DEFAULT_FROM.Direction = ParameterDirection.Input;
            _DEFAULT_FROM.Value = (DEFAULT_FROM == null) ? (object)DBNull.Value : DEFAULT_FROM; 
            _DEFAULT_TO = _cmdCommand.Parameters.Add("@DEFAULT_TO", SqlDbType.NVarChar);
            _DEFAULT_TO.Direction = ParameterDirection.Input;
            _DEFAULT_TO.Value = (DEFAULT_TO == null) ? (object)DBNull.Value : DEFAULT_TO; 
            _P1_MANDATORY = _cmdCommand.Parameters.Add("@P1_MANDATORY", SqlDbType.Int);
            _P1_MANDATORY.Direction = ParameterDirection.Input;
            _P1_MANDATORY.Value = P1_MANDATORY;
           
            _P2_MANDATORY = _cmdCommand.Parameters.Add("@P2_MANDATORY", SqlDbType.Int);
            _P2_MANDATORY.Direction = ParameterDirection.Input;
            _P2_MANDATORY.Value = P2_MANDATORY;
           
            _CAM_RPM_ID = _cmdCommand.Parameters.Add("@CAM_RPM_ID", SqlDbType.Int);
            _CAM_RPM_ID.Direction = ParameterDirection.Input;
            // HasValue gives the same result as Insert's null check: an empty nullable becomes
            // DBNull, otherwise the int is sent.
            _CAM_RPM_ID.Value = CAM_RPM_ID.HasValue ? (object)CAM_RPM_ID.Value : DBNull.Value;
            _CAM_RPT_CODE = _cmdCommand.Parameters.Add("@CAM_RPT_CODE", SqlDbType.NVarChar);
            _CAM_RPT_CODE.Direction = ParameterDirection.Input;
            _CAM_RPT_CODE.Value = CAM_RPT_CODE;
            _conConnection.Open();
            // The affected-row count from ExecuteNonQuery is discarded, so an ID that matches no
            // row passes without any signal to the caller.
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();
        }
    }
}
