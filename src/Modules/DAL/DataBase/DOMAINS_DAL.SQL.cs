/*
 * Provides data access for domain records through stored procedures: a filtered lookup returned as
 * a DataSet, loading one record into ref arguments, an open reader over all records, and insert,
 * update and delete. Every method creates a new connection and command in the shared fields, binds
 * typed input parameters, maps absent optional values to DBNull and runs one procedure.
 * Connections are closed before returning except in LoadAll, which hands back a reader whose
 * closing also closes its connection. Delete reports a foreign-key violation as a message key,
 * while other database errors reach the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Modules.DAL.DataBase
{
    /// <summary>
    /// Each method overwrites the connection, command, reader and parameter fields, so they only
    /// describe the latest call made on this instance.
    /// </summary>
    internal class DOMAINS_DAL_SQL
    {
        SqlConnection _conConnection;
        SqlCommand _cmdCommand;
        /// <summary>
        /// Holds the reader opened by Load or LoadAll; LoadAll returns this same object to its
        /// caller.
        /// </summary>
        SqlDataReader _dtrDataReader;
        SqlDataAdapter _dataAdapter;
        /// <summary>
        /// Parameter handles reused across methods; each call rebinds them to its own command.
        /// </summary>
        SqlParameter _ID, _NAME, _NAME2, _DESCRIPTION, _DEFAULT_VALUE, _CAM_SYS_CODE, _CAM_APP_ID, _CRG_COM_ID;
        /// <summary>
        /// Evaluated when the instance is constructed, not on each call.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.SQLConnectionString;
        public DataSet LOAD_DOMAINS(Nullable<int> CAM_APP_ID, string CAM_SYS_CODE, string DomainName)
        {
            DataSet rds = new DataSet();
            //Instantiate connection and command        
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();
            //Define Connection String
            _conConnection.ConnectionString = _ConnectionString;
            //Define connection         
            _cmdCommand.Connection = _conConnection;
            //Define command type
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            //Define stored procedure name
            _cmdCommand.CommandText = "DBP_LOAD_DOMAINS";
            //Define Parameters     
            _CAM_SYS_CODE = _cmdCommand.Parameters.Add("@CAM_SYS_CODE", SqlDbType.NVarChar);
            _CAM_SYS_CODE.Direction = ParameterDirection.Input;
            _CAM_SYS_CODE.Value = CAM_SYS_CODE != string.Empty ? CAM_SYS_CODE : (object)DBNull.Value;

            // Bound under the name @APP_ID here, while the other procedures in this class take
            // @CAM_APP_ID.
            _CAM_APP_ID = _cmdCommand.Parameters.Add("@APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID == null ? (object)DBNull.Value : CAM_APP_ID;

            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = DomainName != string.Empty ? DomainName : (object)DBNull.Value;
            //Open connection and execute stored procedure
            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            // Fill adds one table per result set; the connection was opened above, so Fill leaves
            // it open for the Close that follows.
            _dataAdapter.Fill(rds);
            //Close Connection
            _conConnection.Close();

            return rds;
        }

        /// <summary>
        /// Returns an empty string on success, or a message key naming CAM_DOMAINS when the
        /// SqlException number equals the foreign-key error number from UtilitiesDAL. Any other
        /// SqlException is rethrown once the connection has been closed.
        /// </summary>
        public string Delete(int ID, int CAM_APP_ID)
        {
            string RValue = string.Empty;
            try
            {
                //Instantiate connection and command        
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                //Define Connection String
                _conConnection.ConnectionString = _ConnectionString;
                //Define connection         
                _cmdCommand.Connection = _conConnection;
                //Define command type
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                //Define stored procedure name
                _cmdCommand.CommandText = "CAM_DOMAINS_DELETE";
                //Define Parameters           
                _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = ID;

                _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = CAM_APP_ID;
                //Open connection and execute stored procedure
                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
                //Close Connection
                _conConnection.Close();
            }
            catch (SqlException SQLException)
            {
                // This method has no finally block, so the connection is closed here before it
                // either returns the key or rethrows.
                _conConnection.Close();
                if (SQLException.Number == JalvoTro.DAL.UtilitiesDAL.ForeignKeyErrorNumber)
                {
                    RValue = "ErrMsgCannotDeleteFromTable" + JalvoTro.DAL.UtilitiesDAL.TableName.CAM_DOMAINS.ToString();
                }
                else
                    throw SQLException;
            }
            return RValue;
        }
        /// <summary>
        /// NAME and CAM_SYS_CODE are bound as given, while NAME2, DESCRIPTION, DEFAULT_VALUE and
        /// CRG_COM_ID become DBNull when null. The int returned comes from the procedure's result.
        /// </summary>
        public int Insert(int ID, string NAME, string NAME2, string DESCRIPTION, Nullable<int> DEFAULT_VALUE, string CAM_SYS_CODE, int CAM_APP_ID, Nullable<int> CRG_COM_ID)
        {
            //Instantiate connection and command        
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            //Define Connection String
            _conConnection.ConnectionString = _ConnectionString;
            //Define connection         
            _cmdCommand.Connection = _conConnection;
            //Define command type
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            //Define stored procedure name
            _cmdCommand.CommandText = "CAM_DOMAINS_INSERT";
            //Define Parameters           
            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;

            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            _NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;

            _DESCRIPTION = _cmdCommand.Parameters.Add("@DESCRIPTION", SqlDbType.NVarChar);
            _DESCRIPTION.Direction = ParameterDirection.Input;
            _DESCRIPTION.Value = DESCRIPTION == null ? (object)DBNull.Value : DESCRIPTION;

            _DEFAULT_VALUE = _cmdCommand.Parameters.Add("@DEFAULT_VALUE", SqlDbType.Int);
            _DEFAULT_VALUE.Direction = ParameterDirection.Input;
            // Value unwraps the nullable so the parameter holds a plain int.
            _DEFAULT_VALUE.Value = DEFAULT_VALUE == null ? (object)DBNull.Value : DEFAULT_VALUE.Value;

            _CAM_SYS_CODE = _cmdCommand.Parameters.Add("@CAM_SYS_CODE", SqlDbType.NVarChar);
            _CAM_SYS_CODE.Direction = ParameterDirection.Input;
            _CAM_SYS_CODE.Value = CAM_SYS_CODE;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;
            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID == null ? (object)DBNull.Value : CRG_COM_ID.Value;

            //Open connection and execute stored procedure
            try
            {
                _conConnection.Open();
                // The first column of the first row is converted to int. If the procedure returns
                // no rows, ExecuteScalar gives null and Convert.ToInt32 turns that into 0, whereas
                // a DBNull cell makes the conversion throw InvalidCastException. The finally block
                // closes the connection in every case.
                return Convert.ToInt32(_cmdCommand.ExecuteScalar());
            }
            finally
            {
                //Close Connection
                _conConnection.Close();
            }
        }
        /// <summary>
        /// Looks the record up by ID and CAM_APP_ID. When a row exists, every ref argument is
        /// overwritten from it; when none exists, all the arguments keep the values the caller
        /// passed in.
        /// </summary>
        public void Load(ref int ID, ref string NAME, ref string NAME2, ref string DESCRIPTION, ref Nullable<int> DEFAULT_VALUE, ref string CAM_SYS_CODE, ref int CAM_APP_ID, ref Nullable<int> CRG_COM_ID)
        {
            //Instantiate connection and command        
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            //Define Connection String
            _conConnection.ConnectionString = _ConnectionString;
            //Define connection         
            _cmdCommand.Connection = _conConnection;
            //Define command type
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            //Define stored procedure name
            _cmdCommand.CommandText = "CAM_DOMAINS_Load";
            //Define Parameters           
            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;
            //Open connection and execute stored procedure
            _conConnection.Open();
            // CloseConnection ties the connection to the reader, so closing the reader below also
            // closes the connection; the explicit Close after it then has nothing left to do.
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            //Retrieve data from recordind set
            if (_dtrDataReader.HasRows)
            {
                _dtrDataReader.Read();

                // Only the first row is read; any further rows are ignored.
                ID = Convert.ToInt32(_dtrDataReader["ID"]);
                NAME = Convert.ToString(_dtrDataReader["NAME"]);
                // NULL text columns such as NAME2 and DESCRIPTION become empty strings, while the
                // NULL int columns below become null.
                NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (String)(_dtrDataReader["NAME2"]) : "";
                DESCRIPTION = _dtrDataReader["DESCRIPTION"] != DBNull.Value ? (String)(_dtrDataReader["DESCRIPTION"]) : "";
                if (_dtrDataReader["DEFAULT_VALUE"] != DBNull.Value)
                {
                    DEFAULT_VALUE = Convert.ToInt32(_dtrDataReader["DEFAULT_VALUE"]);
                }
                else
                {
                    DEFAULT_VALUE = null;
                }
                CAM_SYS_CODE = Convert.ToString(_dtrDataReader["CAM_SYS_CODE"]);
                CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
                {
                    CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                }
                else
                {
                    CRG_COM_ID = null;
                }
            }
            //Close Reader and Connection
            _dtrDataReader.Close();
            _conConnection.Close();
        }
        /// <summary>
        /// Returns an open reader, and the connection stays open until the caller closes it, which
        /// closes the connection through CloseConnection. The same reader is also stored in
        /// _dtrDataReader.
        /// </summary>
        public SqlDataReader LoadAll()
        {
            try
            {
                //Instantiate connection and command        
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                //Define Connection String
                _conConnection.ConnectionString = _ConnectionString;
                //Define connection         
                _cmdCommand.Connection = _conConnection;
                //Define command type
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                //Define stored procedure name
                _cmdCommand.CommandText = "CAM_DOMAINS_Load_All";

                //Open connection and execute stored procedure
                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // The connection and command are closed and disposed only if the connection
                // reached the Open state; the reader is closed if the field holds one.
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
                // Callers receive a System.Exception rather than the original exception type. The
                // message is copied, and the original's own inner exception becomes the new inner
                // exception.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
        public void Update(int ID, string NAME, string NAME2, string DESCRIPTION, Nullable<int> DEFAULT_VALUE, string CAM_SYS_CODE, int CAM_APP_ID, Nullable<int> CRG_COM_ID)
        {
            //Instantiate connection and command        
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            //Define Connection String
            _conConnection.ConnectionString = _ConnectionString;
            //Define connection         
            _cmdCommand.Connection = _conConnection;
            //Define command type
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            //Define stored procedure name
            _cmdCommand.CommandText = "CAM_DOMAINS_Update";
            //Define Parameters           
            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;

            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            _NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;

            _DESCRIPTION = _cmdCommand.Parameters.Add("@DESCRIPTION", SqlDbType.NVarChar);
            _DESCRIPTION.Direction = ParameterDirection.Input;
            _DESCRIPTION.Value = DESCRIPTION == null ? (object)DBNull.Value : DESCRIPTION;

            _DEFAULT_VALUE = _cmdCommand.Parameters.Add("@DEFAULT_VALUE", SqlDbType.Int);
            _DEFAULT_VALUE.Direction = ParameterDirection.Input;
            _DEFAULT_VALUE.Value = DEFAULT_VALUE == null ? (object)DBNull.Value : DEFAULT_VALUE.Value;

            _CAM_SYS_CODE = _cmdCommand.Parameters.Add("@CAM_SYS_CODE", SqlDbType.NVarChar);
            _CAM_SYS_CODE.Direction = ParameterDirection.Input;
            _CAM_SYS_CODE.Value = CAM_SYS_CODE;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;
            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID == null ? (object)DBNull.Value : CRG_COM_ID.Value;

            try
            {
                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
            }
            finally
            {
                _conConnection.Close();
            }
        }
    }
}
