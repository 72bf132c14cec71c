/*
 * Runs stored procedures for a group table in SQL Server. Each public method builds its own
 * SqlConnection and SqlCommand, binds typed input or output parameters, opens the connection, runs
 * the procedure and closes the connection. Reads come back in three shapes: LoadBySearch returns a
 * filled DataSet, LoadAll and LoadByCompany return an open SqlDataReader for the caller to close,
 * and Load and FillPrintOptions fill ref or out arguments. Insert, Update and Delete write data,
 * and Delete returns a message text instead of throwing when a foreign key blocks the delete.
 * Every call overwrites the shared connection, command, reader and parameter fields, so the
 * methods can be called in any order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using JalvoTro.DAL;

namespace Securities.DAL.DataBase
{
    /// <summary>
    /// Keeps nothing between calls except the connection string read at construction and whatever
    /// objects the latest call left in the fields.
    /// </summary>
    public class GROUPS_DAL_SQL
    {
        #region Fields ...
        /// <summary>
        /// Working objects of the most recent call. Each method assigns new ones before using them,
        /// so after a call they describe only that call. A reader handed to a caller also stays
        /// referenced here until the next call replaces it.
        /// </summary>
        SqlParameter _USERNAME;
        SqlConnection _conConnection;
        SqlCommand _cmdCommand;
        SqlDataReader _dtrDataReader;
        SqlDataAdapter _dataAdapter;

        /// <summary>
        /// One field per procedure parameter. The same field can be an input in Insert and Update
        /// or an output in FillPrintOptions, depending on which method assigned it last.
        /// </summary>
        SqlParameter _ID;
        SqlParameter _NAME;
        SqlParameter _NAME2;
        SqlParameter _SHORT_NAME;
        SqlParameter _STATUS;
        SqlParameter _STATUS_DATE;
        SqlParameter _GROUP_TYPE;
        SqlParameter _CRG_COM_ID;
        SqlParameter _DOM_GROUP_TYPE_ID;        
        SqlParameter _PRINT_PDF;
        SqlParameter _PRINT_WORD;
        SqlParameter _PRINT_RTF;
        SqlParameter _PRINT_EXCEL;
        SqlParameter _PRINT_EXCEL_RECORD;
        SqlParameter _CHANGE_LABEL;
        SqlParameter _DESCRIPTION;

        #endregion

        #region Methods ...

        /// <summary>
        /// Returns an empty string when the procedure completes, or a message text when the
        /// database rejects the delete with the foreign-key error number. Any other SqlException
        /// reaches the caller.
        /// </summary>
        public string Delete(int ID)
        {
            string result = string.Empty ;
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure ;
                _cmdCommand.CommandText = "CSR_GROUPS_DELETE_SUBLEVEL";

                _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = ID;

                // A SqlException thrown by Open or by ExecuteNonQuery lands in the catch below.
                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
                _conConnection.Close();
            }
            catch (SqlException SQLException)
            {
                // On a match the result is the fixed prefix followed by the value of
                // UtilitiesDAL.TableName.CSR_GROUPS. A non-empty result therefore means the row is
                // still referenced and was kept.
                if (SQLException.Number == UtilitiesDAL.ForeignKeyErrorNumber) //FK constraints
                {
                    result = "ErrMsgCannotDeleteFromTable" +  UtilitiesDAL.TableName.CSR_GROUPS;
                }
                else
                {
                    throw SQLException;
                }
            }
            finally
            {
                // Runs on success, in the handled foreign-key case and before a rethrow. Calling
                // Close on a connection that is already closed has no effect, so closing again
                // after the Close in the try block is harmless.
                if (_conConnection != null)
                {
                    _conConnection.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Absent filters reach the procedure as SQL NULL rather than 0 or an empty string, while
        /// GroupTypeDomain is always sent. Example: LoadBySearch("", null, 3, 7) sends NAME NULL,
        /// CRG_COM_ID NULL, GROUP_TYPE 3 and GROUP_TYPE_DOM_ID 7.
        /// </summary>
        public DataSet LoadBySearch(string strName, int? intCompanyID, int? intGroupType, int GroupTypeDomain)
        {
            DataSet result = new DataSet();
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_GROUPS_LOAD_BySearch";
            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            // HasValue keeps a missing company apart from company 0: null is sent as DBNull, while
            // 0 is sent as the integer 0.
            _CRG_COM_ID.Value = intCompanyID.HasValue ? intCompanyID.Value : (object)DBNull.Value;
            
            _GROUP_TYPE = _cmdCommand.Parameters.Add("@GROUP_TYPE", SqlDbType.Int);
            _GROUP_TYPE.Direction = ParameterDirection.Input;
            _GROUP_TYPE.Value = intGroupType.HasValue ? intGroupType.Value : (object)DBNull.Value;

            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            // Unlike in Insert and Update, an empty name also becomes NULL here, so "" and null
            // search the same way.
            _NAME.Value = string.IsNullOrEmpty(strName) ? (object)DBNull.Value : strName;

            _DOM_GROUP_TYPE_ID = _cmdCommand.Parameters.Add("@GROUP_TYPE_DOM_ID",SqlDbType.Int);
            _DOM_GROUP_TYPE_ID.Direction = ParameterDirection.Input;
            _DOM_GROUP_TYPE_ID.Value = GroupTypeDomain;

            // The connection is opened before Fill. A data adapter leaves a connection it finds
            // open still open, which is why it is closed explicitly afterwards.
            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            // The rows go into a table named CSR_GROUPS inside the returned DataSet.
            _dataAdapter.Fill(result, "CSR_GROUPS");
            _conConnection.Close();

            return result;
        }

        /// <summary>
        /// Returns an open reader. Because of CommandBehavior.CloseConnection, the connection
        /// closes when the caller closes or disposes that reader, so the caller owns it. A null
        /// CompanyID is sent as SQL NULL.
        /// </summary>
        public SqlDataReader LoadByCompany(int? CompanyID)
        {
                try
                {
                    _conConnection = new SqlConnection();
                    _cmdCommand = new SqlCommand();
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    _cmdCommand.CommandText = "CSR_GROUPS_BY_COMPANY";
                    _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
                    _CRG_COM_ID.Direction = ParameterDirection.Input;
                    _CRG_COM_ID.Value = CompanyID.HasValue ? CompanyID.Value : (object)DBNull.Value;
                    _conConnection.Open();
                    _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                    return _dtrDataReader;
                }
                catch (Exception Ex)
                {
                    // Cleanup only happens when the connection is already open. A failure during
                    // Open leaves the connection closed and skips the disposals in this branch.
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
                    // The new exception carries the original message and the original's inner
                    // exception, not the original exception itself. Callers catching SqlException
                    // therefore do not receive that type from this method.
                    throw new Exception(Ex.Message, Ex.InnerException);
                }
        }

        /// <summary>
        /// Asks the procedure for the print rights of USERNAME through five integer output
        /// parameters and reports each one to the caller as a bool.
        /// </summary>
        public void FillPrintOptions(string USERNAME
                                    , out bool CanPrintPdf
                                    , out bool CanPrintWord
                                    , out bool CanPrintRtf
                                    , out bool CanPrintExcel
                                    , out bool CanPrintExcelRecords)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "FILL_PRINT_OPTIONS";

            _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", SqlDbType.NVarChar);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = USERNAME;

            _PRINT_PDF = _cmdCommand.Parameters.Add("@PRINT_PDF", SqlDbType.Int);
            _PRINT_PDF.Direction = ParameterDirection.Output;
            _PRINT_PDF.Size = 200;
            _PRINT_PDF.Value = 0;

            _PRINT_WORD = _cmdCommand.Parameters.Add("@PRINT_WORD", SqlDbType.Int);
            _PRINT_WORD.Direction = ParameterDirection.Output;
            _PRINT_WORD.Size = 200;
            _PRINT_WORD.Value = 0;

            _PRINT_RTF = _cmdCommand.Parameters.Add("@PRINT_RTF", SqlDbType.Int);
            _PRINT_RTF.Direction = ParameterDirection.Output;
            _PRINT_RTF.Size = 200;
            _PRINT_RTF.Value = 0;

            _PRINT_EXCEL = _cmdCommand.Parameters.Add("@PRINT_EXCEL", SqlDbType.Int);
            _PRINT_EXCEL.Direction = ParameterDirection.Output;
            _PRINT_EXCEL.Size = 200;
            _PRINT_EXCEL.Value = 0;

            _PRINT_EXCEL_RECORD = _cmdCommand.Parameters.Add("@PRINT_EXCEL_RECORD", SqlDbType.Int);
            _PRINT_EXCEL_RECORD.Direction = ParameterDirection.Output;
            _PRINT_EXCEL_RECORD.Size = 200;
            _PRINT_EXCEL_RECORD.Value = 0;            

            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            // Output parameter values remain readable on the command after ExecuteNonQuery, so
            // closing the connection first does not lose them.
            _conConnection.Close();

            // Any positive value grants the right: 1 or 5 gives true, while 0 or -1 gives false.
            // An output left NULL arrives as DBNull.Value, which Convert.ToInt32 cannot convert,
            // so the procedure must assign every output.
            CanPrintPdf = Convert.ToInt32(_cmdCommand.Parameters["@PRINT_PDF"].Value) > 0;
            CanPrintWord = Convert.ToInt32(_cmdCommand.Parameters["@PRINT_WORD"].Value) > 0;
            CanPrintRtf = Convert.ToInt32(_cmdCommand.Parameters["@PRINT_RTF"].Value) > 0;
            CanPrintExcel = Convert.ToInt32(_cmdCommand.Parameters["@PRINT_EXCEL"].Value) > 0;
            CanPrintExcelRecords = Convert.ToInt32(_cmdCommand.Parameters["@PRINT_EXCEL_RECORD"].Value) > 0;

        }
        
        /// <summary>
        /// Runs the insert procedure and returns the first column of the first row it selects,
        /// converted to int. If no row comes back, ExecuteScalar yields null and Convert.ToInt32
        /// turns that into 0.
        /// </summary>
        public int Insert(int ID
            , string NAME
            , string NAME2
            , string SHORT_NAME
            , int STATUS
            , DateTime STATUS_DATE
            , int GROUP_TYPE
            , int CRG_COM_ID
            , int PRINT_PDF
            , int PRINT_WORD
            , int PRINT_RTF
            , int PRINT_EXCEL
            , int PRINT_EXCEL_RECORD
            , int CHANGE_LABEL
            , string DESCRIPTION)
        {
             // Dates earlier than UtilitiesDAL.SqlBaseDate are raised to it before they reach the
             // DateTime parameter. For example, an unset DateTime.MinValue is sent as SqlBaseDate.
             if (STATUS_DATE < UtilitiesDAL.SqlBaseDate) STATUS_DATE = UtilitiesDAL.SqlBaseDate;

            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_GROUPS_INSERT";
            
            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            // NAME is sent as given, while NAME2, SHORT_NAME and DESCRIPTION map null to SQL NULL.
            // An empty string stays an empty string in all four.
            _NAME.Value = NAME;
            
            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            _NAME2.Value = (NAME2 == null) ? DBNull.Value : (object)NAME2;
            
            _SHORT_NAME = _cmdCommand.Parameters.Add("@SHORT_NAME", SqlDbType.NVarChar);
            _SHORT_NAME.Direction = ParameterDirection.Input;
            _SHORT_NAME.Value = (SHORT_NAME == null) ? DBNull.Value : (object)SHORT_NAME;
            
            _STATUS = _cmdCommand.Parameters.Add("@STATUS", SqlDbType.Int);
            _STATUS.Direction = ParameterDirection.Input;
            _STATUS.Value = STATUS;
            
            _STATUS_DATE = _cmdCommand.Parameters.Add("@STATUS_DATE", SqlDbType.DateTime);
            _STATUS_DATE.Direction = ParameterDirection.Input;
            _STATUS_DATE.Value = STATUS_DATE;
            
            _GROUP_TYPE = _cmdCommand.Parameters.Add("@GROUP_TYPE", SqlDbType.Int);
            _GROUP_TYPE.Direction = ParameterDirection.Input;
            _GROUP_TYPE.Value = GROUP_TYPE;
            
            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID;
            
            _PRINT_PDF = _cmdCommand.Parameters.Add("@PRINT_PDF", SqlDbType.Int);
            _PRINT_PDF.Direction = ParameterDirection.Input;
            _PRINT_PDF.Value = PRINT_PDF;
            
            _PRINT_WORD = _cmdCommand.Parameters.Add("@PRINT_WORD", SqlDbType.Int);
            _PRINT_WORD.Direction = ParameterDirection.Input;
            _PRINT_WORD.Value = PRINT_WORD;
            
            _PRINT_RTF = _cmdCommand.Parameters.Add("@PRINT_RTF", SqlDbType.Int);
            _PRINT_RTF.Direction = ParameterDirection.Input;
            _PRINT_RTF.Value = PRINT_RTF;
            
            _PRINT_EXCEL = _cmdCommand.Parameters.Add("@PRINT_EXCEL", SqlDbType.Int);
            _PRINT_EXCEL.Direction = ParameterDirection.Input;
            _PRINT_EXCEL.Value = PRINT_EXCEL;
            
            _PRINT_EXCEL_RECORD = _cmdCommand.Parameters.Add("@PRINT_EXCEL_RECORD", SqlDbType.Int);
            _PRINT_EXCEL_RECORD.Direction = ParameterDirection.Input;
            _PRINT_EXCEL_RECORD.Value = PRINT_EXCEL_RECORD;
            
            _CHANGE_LABEL = _cmdCommand.Parameters.Add("@CHANGE_LABEL", SqlDbType.Int);
            _CHANGE_LABEL.Direction = ParameterDirection.Input;
            // CHANGE_LABEL is bound only here; Update and Load neither send nor read it.
            _CHANGE_LABEL.Value = CHANGE_LABEL;
            
            _DESCRIPTION = _cmdCommand.Parameters.Add("@DESCRIPTION", SqlDbType.NVarChar);
            _DESCRIPTION.Direction = ParameterDirection.Input;
            _DESCRIPTION.Value = (DESCRIPTION == null) ? DBNull.Value : (object)DESCRIPTION;

            _conConnection.Open();
            // ExecuteScalar reads only the first cell of the result, and any further rows or
            // columns are ignored.
            int result = Convert.ToInt32(_cmdCommand.ExecuteScalar());
            _conConnection.Close();
            
            return result;
        }

        /// <summary>
        /// Fills the ref arguments from the first row returned for ID. If no row comes back, every
        /// argument keeps the value the caller passed in; for example, NAME stays as it was.
        /// </summary>
        public void Load(ref int ID
            , ref string NAME
            , ref string NAME2
            , ref string SHORT_NAME
            , ref int STATUS
            , ref DateTime STATUS_DATE
            , ref int GROUP_TYPE
            , ref int CRG_COM_ID
            , ref int PRINT_PDF
            , ref int PRINT_WORD
            , ref int PRINT_RTF
            , ref int PRINT_EXCEL
            , ref int PRINT_EXCEL_RECORD
            , ref string DESCRIPTION)
        {

            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_GROUPS_Load";
            
            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;
            
            
            _conConnection.Open();
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

            if (_dtrDataReader.HasRows)
            {
                _dtrDataReader.Read();
                ID = Convert.ToInt32(_dtrDataReader["ID"]);
                // Convert.ToString turns a NULL NAME into an empty string. NAME2, SHORT_NAME and
                // DESCRIPTION do the same through explicit DBNull checks. A NULL in STATUS_DATE or
                // in any int column makes Convert throw, so those columns must hold values.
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
                DESCRIPTION = _dtrDataReader["DESCRIPTION"] != DBNull.Value ? (string)_dtrDataReader["DESCRIPTION"] : "";
            }

            // Closing the reader also closes the connection because of
            // CommandBehavior.CloseConnection, so the Close that follows has no further effect.
            _dtrDataReader.Close();
            _conConnection.Close();

        }

        /// <summary>
        /// Same pattern as LoadByCompany but without a filter: the caller receives an open reader,
        /// and closing it closes the connection.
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
                    _cmdCommand.CommandText = "CSR_GROUPS_Load_All";
                    _conConnection.Open();
                    _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                    return _dtrDataReader;
                }
                catch (Exception Ex)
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
                    throw new Exception(Ex.Message, Ex.InnerException);
                }
        }

        /// <summary>
        /// Sends the fields of Insert plus ID, without CHANGE_LABEL, through ExecuteNonQuery.
        /// Nothing is returned, so the number of affected rows, including zero for an unknown ID,
        /// is not passed back to the caller.
        /// </summary>
        public void Update(int ID
            , string NAME
            , string NAME2
            , string SHORT_NAME
            , int STATUS
            , DateTime STATUS_DATE
            , int GROUP_TYPE
            , int CRG_COM_ID
            , int PRINT_PDF
            , int PRINT_WORD
            , int PRINT_RTF
            , int PRINT_EXCEL
            , int PRINT_EXCEL_RECORD
            , string DESCRIPTION)
        {
             // Applies the same lower bound on STATUS_DATE as Insert.
             if (STATUS_DATE < UtilitiesDAL.SqlBaseDate) STATUS_DATE = UtilitiesDAL.SqlBaseDate;

            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_GROUPS_Update";
            
            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;
            
            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;
            
            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            // As in Insert, a null NAME2, SHORT_NAME or DESCRIPTION becomes SQL NULL, while NAME
            // is passed unchanged.
            _NAME2.Value = (NAME2 == null) ? DBNull.Value : (object)NAME2;
            
            _SHORT_NAME = _cmdCommand.Parameters.Add("@SHORT_NAME", SqlDbType.NVarChar);
            _SHORT_NAME.Direction = ParameterDirection.Input;
            _SHORT_NAME.Value = (SHORT_NAME == null) ? DBNull.Value : (object)SHORT_NAME;
            
            _STATUS = _cmdCommand.Parameters.Add("@STATUS", SqlDbType.Int);
            _STATUS.Direction = ParameterDirection.Input;
            _STATUS.Value = STATUS;
            
            _STATUS_DATE = _cmdCommand.Parameters.Add("@STATUS_DATE", SqlDbType.DateTime);
            _STATUS_DATE.Direction = ParameterDirection.Input;
            _STATUS_DATE.Value = STATUS_DATE;
            
            _GROUP_TYPE = _cmdCommand.Parameters.Add("@GROUP_TYPE", SqlDbType.Int);
            _GROUP_TYPE.Direction = ParameterDirection.Input;
            _GROUP_TYPE.Value = GROUP_TYPE;
            
            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID;
            
            _PRINT_PDF = _cmdCommand.Parameters.Add("@PRINT_PDF", SqlDbType.Int);
            _PRINT_PDF.Direction = ParameterDirection.Input;
            _PRINT_PDF.Value = PRINT_PDF;
            
            _PRINT_WORD = _cmdCommand.Parameters.Add("@PRINT_WORD", SqlDbType.Int);
            _PRINT_WORD.Direction = ParameterDirection.Input;
            _PRINT_WORD.Value = PRINT_WORD;
            
            _PRINT_RTF = _cmdCommand.Parameters.Add("@PRINT_RTF", SqlDbType.Int);
            _PRINT_RTF.Direction = ParameterDirection.Input;
            _PRINT_RTF.Value = PRINT_RTF;
            
            _PRINT_EXCEL = _cmdCommand.Parameters.Add("@PRINT_EXCEL", SqlDbType.Int);
            _PRINT_EXCEL.Direction = ParameterDirection.Input;
            _PRINT_EXCEL.Value = PRINT_EXCEL;
            
            _PRINT_EXCEL_RECORD = _cmdCommand.Parameters.Add("@PRINT_EXCEL_RECORD", SqlDbType.Int);
            _PRINT_EXCEL_RECORD.Direction = ParameterDirection.Input;
            _PRINT_EXCEL_RECORD.Value = PRINT_EXCEL_RECORD;
            
            _DESCRIPTION = _cmdCommand.Parameters.Add("@DESCRIPTION", SqlDbType.NVarChar);
            _DESCRIPTION.Direction = ParameterDirection.Input;
            _DESCRIPTION.Value = (DESCRIPTION == null) ? DBNull.Value : (object)DESCRIPTION;

            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();

        }
        #endregion

        /// <summary>
        /// Field initializers run when the object is constructed, so each instance reads
        /// UtilitiesDAL.SQLConnectionString once and uses that value for every call.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.SQLConnectionString;
    }
}
