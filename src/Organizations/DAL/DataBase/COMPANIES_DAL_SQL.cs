/*
 * Wraps stored procedures that search, load, insert, update and delete company rows, check for an
 * existing company name, and list the companies a user may access. Each public method follows the
 * same path: it builds a new connection and a stored-procedure command, adds typed parameters,
 * opens the connection, runs the call and reads back a DataSet, a reader, a scalar, an output
 * parameter or the ref arguments. Connection, command, reader, adapter and parameter objects are
 * kept in instance fields that every call overwrites, so overlapping calls on one instance would
 * share them. Methods that return a SqlDataReader leave the connection open, and the caller must
 * close the reader.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Organizations.DAL.DataBase {

    /// <summary>
    /// SQL Server data access for CRG_COMPANIES
    /// </summary>
    internal class COMPANIES_DAL_SQL {

        #region OraParameters
        /// <summary>
        /// privateOraParameter
        /// </summary>
        private SqlParameter _P_EXISTS;
        #endregion;

        #region Class_Members

        /// <summary>
        /// This is connection variable
        /// </summary>
        private SqlConnection _conConnection;

        /// <summary>
        /// This is command variable
        /// </summary>
        private SqlCommand _cmdCommand;

        /// <summary>
        /// This is dter variable
        /// </summary>
        private SqlDataReader _dtrDataReader;

        /// <summary>
        /// this data adaptor
        /// </summary>
        private SqlDataAdapter _dataAdapter;


        /// <summary>
        /// private field to hold value of _ID
        /// </summary>
        private SqlParameter _ID;

        /// <summary>
        /// private field to hold value of _NAME
        /// </summary>
        private SqlParameter _NAME;

        /// <summary>
        /// private field to hold value of _NAME2
        /// </summary>
        private SqlParameter _NAME2;

        /// <summary>
        /// private field to hold value of _PHONE
        /// </summary>
        private SqlParameter _PHONE;

        /// <summary>
        /// private field to hold value of _MOBILE
        /// </summary>
        private SqlParameter _MOBILE;

        /// <summary>
        /// private field to hold value of _FAX
        /// </summary>
        private SqlParameter _FAX;

        /// <summary>
        /// private field to hold value of _EMAIL
        /// </summary>
        private SqlParameter _EMAIL;

        /// <summary>
        /// private field to hold value of _WEBSITE
        /// </summary>
        private SqlParameter _WEBSITE;

        /// <summary>
        /// private field to hold value of _ADDRESS
        /// </summary>
        private SqlParameter _ADDRESS;

        /// <summary>
        /// private field to hold value of _ADDRESS2
        /// </summary>
        private SqlParameter _ADDRESS2;

        /// <summary>
        /// private field to hold value of _CONTACT_PERSON
        /// </summary>
        private SqlParameter _CONTACT_PERSON;

        /// <summary>
        /// private field to hold value of _DATE_FORMAT
        /// </summary>
        private SqlParameter _DATE_FORMAT;

        /// <summary>
        /// private field to hold value of _ACCOUNT_NO
        /// </summary>
        private SqlParameter _ACCOUNT_NO;

        /// <summary>
        /// private field to hold value of _TAX_NO
        /// </summary>
        private SqlParameter _TAX_NO;

        /// <summary>
        /// private field to hold value of _SOCIAL_SECURITY
        /// </summary>
        private SqlParameter _SOCIAL_SECURITY;

        /// <summary>
        /// private field to hold value of _SYMBOL
        /// </summary>
        private SqlParameter _SYMBOL;

        /// <summary>
        /// private field to hold value of _CRG_CUR_CODE
        /// </summary>
        private SqlParameter _CRG_CUR_CODE;

        /// <summary>
        /// private field to hold value of _CRG_COM_ID
        /// </summary>
        private SqlParameter _CRG_COM_ID;

        /// <summary>
        /// private field to hold value of _CRG_CNT_CODE
        /// </summary>
        private SqlParameter _CRG_CNT_CODE;

        /// <summary>
        /// private field to hold value of _CRG_CTY_CODE
        /// </summary>
        private SqlParameter _CRG_CTY_CODE;

        /// <summary>
        /// private field to hold value of _CRG_ARA_CODE
        /// </summary>
        private SqlParameter _CRG_ARA_CODE;

        /// <summary>
        /// private field to hold value of _PASSWORD_MIN_LENGHT
        /// </summary>
        private SqlParameter _PASSWORD_MIN_LENGHT;

        /// <summary>
        /// private field to hold value of _PASSWORD_MIN_UPPER
        /// </summary>
        private SqlParameter _PASSWORD_MIN_UPPER;

        /// <summary>
        /// private field to hold value of _PASSWORD_MIN_LOWER
        /// </summary>
        private SqlParameter _PASSWORD_MIN_LOWER;

        /// <summary>
        /// private field to hold value of _PASSWORD_MIN_DIGITS
        /// </summary>
        private SqlParameter _PASSWORD_MIN_DIGITS;

        /// <summary>
        /// private field to hold value of _PASSWORD_MIN_SPECIAL
        /// </summary>
        private SqlParameter _PASSWORD_MIN_SPECIAL;

        /// <summary>
        /// private field to hold value of _PASSWORD_EXPIRY_PERIOD
        /// </summary>
        private SqlParameter _PASSWORD_EXPIRY_PERIOD;

        /// <summary>
        /// private field to hold value of _PASSWORD_LOGIN_ATTEMPTS
        /// </summary>
        private SqlParameter _PASSWORD_LOGIN_ATTEMPTS;

    
        /// <summary>
        /// private field to hold value of _MAX_NUM_USERS
        /// </summary>
        private SqlParameter _MAX_NUM_USERS;

        /// <summary>
        /// private field to hold value of _IMS_CUSTOMER_ID
        /// </summary>
        private SqlParameter _IMS_CUSTOMER_ID;

        /// <summary>
        /// private field to hold value of _ERR_MSG
        /// </summary>
        private SqlParameter _ERR_MSG;

        /// <summary>
        /// variable of connection path to database
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.SQLConnectionString;
        #endregion

        #region Class_Methods

        /// <summary>
        /// Load CRT_COMPANIES's dataset by search
        /// </summary>
        /// <param name="iID"></param>
        /// <param name="strName"></param>
        /// <param name="strPhone"></param>
        /// <param name="strCountryCode"></param>
        /// <returns>CRT_COMPANIES's dataset</returns>
        public DataSet LoadBySearch(int? iID, string strName, string strPhone, string strCountryCode)
        {
            // The DataSet is filled under the table name CRG_COMPANIES and returned to the caller,
            // who owns it after the connection is closed.
            DataSet ds = new DataSet();

            // Fresh connection, command and adapter objects replace whatever an earlier call left
            // in the shared fields.
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;

            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CRG_COMPANIES_BY_SEARCH";

            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            // A null ID is sent as DBNull. For example, iID = null with strName = "" sends NULL
            // for both @ID and @NAME, so only @PHONE and @CRG_CNT_CODE carry values.
            _ID.Value = (iID != null) ? (object)iID : DBNull.Value;

            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            // Null and empty strings are treated alike here and both become DBNull; Insert and
            // Update only turn null into DBNull.
            _NAME.Value = (string.IsNullOrEmpty(strName)) ? (object)DBNull.Value : strName; ;

            _PHONE = _cmdCommand.Parameters.Add("@PHONE", SqlDbType.NVarChar);
            _PHONE.Direction = ParameterDirection.Input;
            _PHONE.Value = (string.IsNullOrEmpty(strPhone)) ? (object)DBNull.Value : strPhone; ;

            _CRG_CNT_CODE = _cmdCommand.Parameters.Add("@CRG_CNT_CODE", SqlDbType.NVarChar);
            _CRG_CNT_CODE.Direction = ParameterDirection.Input;
            // The country code follows the same rule as name and phone: an empty string is sent as
            // NULL.
            _CRG_CNT_CODE.Value = (string.IsNullOrEmpty(strCountryCode)) ? (object)DBNull.Value : strCountryCode;


            // SqlDataAdapter.Fill would open a closed connection by itself. Because it is opened
            // here, Fill leaves it open, and the explicit Close below is what releases it.
            _conConnection.Open();

            _dataAdapter.SelectCommand = _cmdCommand;
            // Fill adds rows to a table named CRG_COMPANIES in the new DataSet. Callers look the
            // table up by that name.
            _dataAdapter.Fill(ds, "CRG_COMPANIES");

            // This Close runs only when Fill succeeds. An exception from Open or Fill leaves this
            // method before it is reached.
            _conConnection.Close();

            return ds;
        }

        /// <summary>
        /// Delete a row from CRG_COMPANIES
        /// </summary>
        /// <returns>Message</returns>
        public string Delete(int ID)
        {
            // The empty string is the success result. Only a foreign-key SqlException replaces it
            // with a message key.
            string strMessage = string.Empty;
            // Only SqlException is caught. Any other exception goes to the caller without the
            // connection being disposed here.
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;

                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CRG_COMPANIES_Delete";

                _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
                _ID.Direction = ParameterDirection.Input;
                // The ID goes straight to the procedure with no null handling, since the parameter
                // is a non-nullable int.
                _ID.Value = ID;

                _conConnection.Open();

                // The procedure's row count is not checked, so deleting an ID that does not exist
                // still returns an empty string.
                _cmdCommand.ExecuteNonQuery();

                _conConnection.Close();
            }
            catch (SqlException objSQLException)
            {
                // The connection is disposed before the error number is checked, so both branches
                // below run with it already released.
                _conConnection.Dispose();

                // The error number is compared with the value held in
                // UtilitiesDAL.ForeignKeyErrorNumber. A match means other rows still refer to this
                // company, and it becomes a returned message instead of an exception.
                if (objSQLException.Number == JalvoTro.DAL.UtilitiesDAL.ForeignKeyErrorNumber)
                {
                    // The message is a key string made by appending the enum member name
                    // CRG_COMPANIES to a fixed prefix. Callers receive the key, not display text.
                    strMessage = "ErrMsgCannotDeleteFromTable" + JalvoTro.DAL.UtilitiesDAL.TableName.CRG_COMPANIES.ToString();
                }
                else
                {
                    // Any other SQL error is thrown again to the caller, so a non-empty return
                    // value always means the foreign-key case.
                    throw objSQLException;
                }
            }
            // An empty string means the procedure ran without a SqlException. A non-empty string
            // is the foreign-key message key.
            return strMessage;

        }

        /// <summary>
        /// Check if company Name  already exist
        /// </summary>
        /// <returns>boolean </returns>
        public bool CmpanyParentExist(int P_COM_ID, string P_NAME)
        {

            // The shared _ID and _NAME fields are reused for this procedure's inputs, replacing
            // any parameters an earlier call stored there.
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;

            _cmdCommand.CommandType = CommandType.StoredProcedure;
            // The command text is a two-part name, so SQL Server resolves it as schema
            // DBPKG_ORGANIZATIONS_BUSINESS and procedure CMPANY_PARENT_EXIST.
            _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.CMPANY_PARENT_EXIST";

            // The parameter names here have no @ prefix, unlike the other methods. They are passed
            // as written, and the name used at the end to read P_EXISTS must match this spelling.
            _ID = _cmdCommand.Parameters.Add("P_COM_ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = P_COM_ID;

            _NAME = _cmdCommand.Parameters.Add("P_NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = P_NAME;

            // P_EXISTS is an output parameter. Its value is read from the command's parameter
            // collection after the call.
            _P_EXISTS = _cmdCommand.Parameters.Add("P_EXISTS", SqlDbType.Int);
            _P_EXISTS.Direction = ParameterDirection.Output;
            // The value is set to null before execution. The procedure's output then replaces it
            // once ExecuteNonQuery returns.
            _P_EXISTS.Value=null;


            _conConnection.Open();
           // The output value is available once ExecuteNonQuery has returned, so closing the
           // connection on the next line does not lose it.
           _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();

            // The result is true only when the output's string form is exactly "1". An output of 1
            // gives "1" and true, 0 gives "0" and false, and a DBNull output gives "" and false. A
            // null Value would throw on ToString.
            return Convert.ToBoolean(_cmdCommand.Parameters["P_EXISTS"].Value.ToString().Equals("1"));
        }
        #region user privilage methods

        /// <summary>
        /// Load all companies can user aceess 
        /// </summary>
        /// <returns>Data Reader</returns>
        public SqlDataReader LoadCompaniesCanUserAccess(string strName)
        {
            // The reader returned by this method keeps this connection open until the caller
            // closes it.
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;

            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "GETCompaniesCanUserAccess";
            _NAME = _cmdCommand.Parameters.Add("@P_USER_NAME",SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            // A null or empty user name is sent as DBNull, and the procedure decides what that
            // returns.
            _NAME.Value = (string.IsNullOrEmpty(strName)) ? (object)DBNull.Value : strName;
            
            // The try covers only Open and ExecuteReader. Errors while building the command above
            // it are not wrapped.
            try
            {
                _conConnection.Open();
                // CloseConnection ties the connection's lifetime to the reader, so closing the
                // reader also closes the connection this method opened.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                // The caller owns the open reader and must close it; until then the pooled
                // connection stays in use.
                return _dtrDataReader;
            }
            catch (Exception exp)
            {
                // Cleanup runs only when the connection reached the Open state. A failure inside
                // Open itself skips to the reader check.
                if (_conConnection.State == System.Data.ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }

                // The reader field is checked separately because ExecuteReader may have failed
                // after the connection opened, leaving the field as it was before this call.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // The caller receives a plain Exception carrying the original message and the
                // original's InnerException, not the caught exception itself, so its specific type
                // (such as SqlException) is not visible through this wrapper.
                throw (new Exception(exp.Message, exp.InnerException));
            }
        }
        #endregion

        /// <summary>
        /// Insert a new record in CRG_COMPANIES
        /// </summary>
        /// <returns>Last inserted Key if inserted successfully</returns>
        public int Insert(int ID, string NAME, string NAME2, string PHONE, string MOBILE, string FAX, string EMAIL, string WEBSITE, string ADDRESS, string ADDRESS2, string CONTACT_PERSON, DateTime DATE_FORMAT, string ACCOUNT_NO, string TAX_NO, string SOCIAL_SECURITY, string SYMBOL, string CRG_CUR_CODE, int? CRG_COM_ID, string CRG_CNT_CODE, int CRG_CTY_CODE, int CRG_ARA_CODE, int? PASSWORD_MIN_LENGHT, int? PASSWORD_MIN_UPPER, int? PASSWORD_MIN_LOWER, int? PASSWORD_MIN_DIGITS, int? PASSWORD_MIN_SPECIAL, int PASSWORD_EXPIRY_PERIOD, int? PASSWORD_LOGIN_ATTEMPTS,int? MAX_NUM_USERS, int? IMS_CUSTOMER_ID)
        {
            // Every parameter below is stored in its own shared field and also added to this
            // command. After the call, those fields refer to this command's parameters.
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;

            _cmdCommand.CommandType = CommandType.StoredProcedure;
            // The new key is read from the procedure's single-value result. No output parameter is
            // used.
            _cmdCommand.CommandText = "CRG_COMPANIES_INSERT";


            // NAME is assigned as given with no DBNull substitution, as are PHONE, CRG_CUR_CODE
            // and CRG_CNT_CODE below. A null for any of these reaches the parameter unchanged.
            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;


            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            // Optional text columns turn only null into DBNull. An empty string is sent as an
            // empty string, not as NULL.
            _NAME2.Value = (NAME2 == null) ? (object)DBNull.Value : NAME2;


            _PHONE = _cmdCommand.Parameters.Add("@PHONE", SqlDbType.NVarChar);
            _PHONE.Direction = ParameterDirection.Input;
            _PHONE.Value = PHONE;


            _MOBILE = _cmdCommand.Parameters.Add("@MOBILE", SqlDbType.NVarChar);
            _MOBILE.Direction = ParameterDirection.Input;
            _MOBILE.Value = (MOBILE == null) ? (object)DBNull.Value : MOBILE;


            _FAX = _cmdCommand.Parameters.Add("@FAX", SqlDbType.NVarChar);
            _FAX.Direction = ParameterDirection.Input;
            _FAX.Value = (FAX == null) ? (object)DBNull.Value : FAX;


            _EMAIL = _cmdCommand.Parameters.Add("@EMAIL", SqlDbType.NVarChar);
            _EMAIL.Direction = ParameterDirection.Input;
            _EMAIL.Value = (EMAIL == null) ? (object)DBNull.Value : EMAIL;


            _WEBSITE = _cmdCommand.Parameters.Add("@WEBSITE", SqlDbType.NVarChar);
            _WEBSITE.Direction = ParameterDirection.Input;
            _WEBSITE.Value = (WEBSITE == null) ? (object)DBNull.Value : WEBSITE;


            _ADDRESS = _cmdCommand.Parameters.Add("@ADDRESS", SqlDbType.NVarChar);
            _ADDRESS.Direction = ParameterDirection.Input;
            _ADDRESS.Value = (ADDRESS == null) ? (object)DBNull.Value : ADDRESS;


            _ADDRESS2 = _cmdCommand.Parameters.Add("@ADDRESS2", SqlDbType.NVarChar);
            _ADDRESS2.Direction = ParameterDirection.Input;
            _ADDRESS2.Value = (ADDRESS2 == null) ? (object)DBNull.Value : ADDRESS2;


            _CONTACT_PERSON = _cmdCommand.Parameters.Add("@CONTACT_PERSON", SqlDbType.NVarChar);
            _CONTACT_PERSON.Direction = ParameterDirection.Input;
            _CONTACT_PERSON.Value = (CONTACT_PERSON == null) ? (object)DBNull.Value : CONTACT_PERSON;


            _DATE_FORMAT = _cmdCommand.Parameters.Add("@DATE_FORMAT", SqlDbType.DateTime);
            _DATE_FORMAT.Direction = ParameterDirection.Input;
            // A DATE_FORMAT value whose Year is 1900, at any day or time, is sent as NULL. Every
            // other value, including DateTime.MinValue, goes to the procedure as it is.
            _DATE_FORMAT.Value = (DATE_FORMAT.Year != 1900) ? DATE_FORMAT : (object)DBNull.Value;


            _ACCOUNT_NO = _cmdCommand.Parameters.Add("@ACCOUNT_NO", SqlDbType.NVarChar);
            _ACCOUNT_NO.Direction = ParameterDirection.Input;
            _ACCOUNT_NO.Value = (ACCOUNT_NO == null) ? (object)DBNull.Value : ACCOUNT_NO;


            _TAX_NO = _cmdCommand.Parameters.Add("@TAX_NO", SqlDbType.NVarChar);
            _TAX_NO.Direction = ParameterDirection.Input;
            _TAX_NO.Value = (TAX_NO == null) ? (object)DBNull.Value : TAX_NO;


            _SOCIAL_SECURITY = _cmdCommand.Parameters.Add("@SOCIAL_SECURITY", SqlDbType.NVarChar);
            _SOCIAL_SECURITY.Direction = ParameterDirection.Input;
            _SOCIAL_SECURITY.Value = (SOCIAL_SECURITY == null) ? (object)DBNull.Value : SOCIAL_SECURITY;


            _SYMBOL = _cmdCommand.Parameters.Add("@SYMBOL", SqlDbType.NVarChar);
            _SYMBOL.Direction = ParameterDirection.Input;
            _SYMBOL.Value = (SYMBOL == null) ? (object)DBNull.Value : SYMBOL;


            _CRG_CUR_CODE = _cmdCommand.Parameters.Add("@CRG_CUR_CODE", SqlDbType.NVarChar);
            _CRG_CUR_CODE.Direction = ParameterDirection.Input;
            // The currency code is required here: it gets no null check, unlike the optional text
            // fields above.
            _CRG_CUR_CODE.Value = CRG_CUR_CODE;


            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            // Nullable ints without a value are sent as DBNull, and ints with a value send that
            // value. For example, CRG_COM_ID = null stores no parent company, and CRG_COM_ID = 5
            // stores 5.
            _CRG_COM_ID.Value = (CRG_COM_ID != null) ? CRG_COM_ID.Value : (object)DBNull.Value;


            _CRG_CNT_CODE = _cmdCommand.Parameters.Add("@CRG_CNT_CODE", SqlDbType.NVarChar);
            _CRG_CNT_CODE.Direction = ParameterDirection.Input;
            _CRG_CNT_CODE.Value = CRG_CNT_CODE;


            _CRG_CTY_CODE = _cmdCommand.Parameters.Add("@CRG_CTY_CODE", SqlDbType.Int);
            _CRG_CTY_CODE.Direction = ParameterDirection.Input;
            // City and area codes are non-nullable ints, so some value is always sent; 0 is sent
            // as 0, not as NULL.
            _CRG_CTY_CODE.Value = CRG_CTY_CODE;


            _CRG_ARA_CODE = _cmdCommand.Parameters.Add("@CRG_ARA_CODE", SqlDbType.Int);
            _CRG_ARA_CODE.Direction = ParameterDirection.Input;
            _CRG_ARA_CODE.Value = CRG_ARA_CODE;


            _PASSWORD_MIN_LENGHT = _cmdCommand.Parameters.Add("@PASSWORD_MIN_LENGHT", SqlDbType.Int);
            _PASSWORD_MIN_LENGHT.Direction = ParameterDirection.Input;
            // The password policy fields other than the expiry period are nullable, so each can be
            // left unset with null.
            _PASSWORD_MIN_LENGHT.Value = (PASSWORD_MIN_LENGHT != null) ? PASSWORD_MIN_LENGHT.Value : (object)DBNull.Value;


            _PASSWORD_MIN_UPPER = _cmdCommand.Parameters.Add("@PASSWORD_MIN_UPPER", SqlDbType.Int);
            _PASSWORD_MIN_UPPER.Direction = ParameterDirection.Input;
            _PASSWORD_MIN_UPPER.Value = (PASSWORD_MIN_UPPER != null) ? PASSWORD_MIN_UPPER.Value : (object)DBNull.Value;


            _PASSWORD_MIN_LOWER = _cmdCommand.Parameters.Add("@PASSWORD_MIN_LOWER", SqlDbType.Int);
            _PASSWORD_MIN_LOWER.Direction = ParameterDirection.Input;
            _PASSWORD_MIN_LOWER.Value = (PASSWORD_MIN_LOWER != null) ? PASSWORD_MIN_LOWER.Value : (object)DBNull.Value;


            _PASSWORD_MIN_DIGITS = _cmdCommand.Parameters.Add("@PASSWORD_MIN_DIGITS", SqlDbType.Int);
            _PASSWORD_MIN_DIGITS.Direction = ParameterDirection.Input;
            _PASSWORD_MIN_DIGITS.Value = (PASSWORD_MIN_DIGITS != null) ? PASSWORD_MIN_DIGITS.Value : (object)DBNull.Value;


            _PASSWORD_MIN_SPECIAL = _cmdCommand.Parameters.Add("@PASSWORD_MIN_SPECIAL", SqlDbType.Int);
            _PASSWORD_MIN_SPECIAL.Direction = ParameterDirection.Input;
            _PASSWORD_MIN_SPECIAL.Value = (PASSWORD_MIN_SPECIAL != null) ? PASSWORD_MIN_SPECIAL.Value : (object)DBNull.Value;


            _PASSWORD_EXPIRY_PERIOD = _cmdCommand.Parameters.Add("@PASSWORD_EXPIRY_PERIOD", SqlDbType.Int);
            _PASSWORD_EXPIRY_PERIOD.Direction = ParameterDirection.Input;
            // The expiry period is a plain int, so it is always sent as a number and can never be
            // NULL from this method.
            _PASSWORD_EXPIRY_PERIOD.Value = PASSWORD_EXPIRY_PERIOD;


            _PASSWORD_LOGIN_ATTEMPTS = _cmdCommand.Parameters.Add("@PASSWORD_LOGIN_ATTEMPTS", SqlDbType.Int);
            _PASSWORD_LOGIN_ATTEMPTS.Direction = ParameterDirection.Input;
            _PASSWORD_LOGIN_ATTEMPTS.Value = (PASSWORD_LOGIN_ATTEMPTS != null) ? PASSWORD_LOGIN_ATTEMPTS.Value : (object)DBNull.Value;

            _MAX_NUM_USERS = _cmdCommand.Parameters.Add("@MAX_NUM_USERS", SqlDbType.Int);
            _MAX_NUM_USERS.Direction = ParameterDirection.Input;
            _MAX_NUM_USERS.Value = (MAX_NUM_USERS != null) ? MAX_NUM_USERS.Value : (object)DBNull.Value;


            _IMS_CUSTOMER_ID = _cmdCommand.Parameters.Add("@IMS_CUSTOMER_ID", SqlDbType.Int);
            _IMS_CUSTOMER_ID.Direction = ParameterDirection.Input;
            _IMS_CUSTOMER_ID.Value = (IMS_CUSTOMER_ID != null) ? IMS_CUSTOMER_ID.Value : (object)DBNull.Value;

            // The ID argument is never added as a parameter. The procedure assigns the key and
            // sends it back as its result.
            _conConnection.Open();


            // ExecuteScalar returns the first column of the first row. If the procedure returns no
            // row, the null result converts to 0; a DBNull result would make Convert.ToInt32
            // throw.
            int NewID = Convert.ToInt32(_cmdCommand.ExecuteScalar());

            // The connection is closed only on success. The key is held in a local variable so it
            // can be returned after the close.
            _conConnection.Close();

            return NewID;
        }

        /// <summary>
        /// Load a record from CRG_COMPANIES
        /// </summary>
        /// <returns>Void</returns>
        public void Load(ref int ID, ref string NAME, ref string NAME2, ref string PHONE, ref string MOBILE, ref string FAX, ref string EMAIL, ref string WEBSITE, ref string ADDRESS, ref string ADDRESS2, ref string CONTACT_PERSON, ref DateTime DATE_FORMAT, ref string ACCOUNT_NO, ref string TAX_NO, ref string SOCIAL_SECURITY, ref string SYMBOL, ref string CRG_CUR_CODE, ref int? CRG_COM_ID, ref string CRG_CNT_CODE, ref int CRG_CTY_CODE, ref int CRG_ARA_CODE, ref int? PASSWORD_MIN_LENGHT, ref int? PASSWORD_MIN_UPPER, ref int? PASSWORD_MIN_LOWER, ref int? PASSWORD_MIN_DIGITS, ref int? PASSWORD_MIN_SPECIAL, ref int PASSWORD_EXPIRY_PERIOD, ref int? PASSWORD_LOGIN_ATTEMPTS,  ref int? MAX_NUM_USERS, ref int? IMS_CUSTOMER_ID)
        {

            // Results are written back through the ref arguments. Only the procedure's first row
            // is read.
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;

            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CRG_COMPANIES_Load";

            // The ref ID is both the lookup key and, after a hit, overwritten with the ID column
            // of the row found.
            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            _conConnection.Open();
            // CloseConnection lets the reader's Close below release the connection as well. The
            // explicit connection Close afterwards then has nothing left to do.
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            // When no row matches, none of the ref arguments are assigned, so each keeps the value
            // the caller passed in. Callers must not take unchanged values as a loaded row.
            if (_dtrDataReader.HasRows)
            {
                // The return value of Read is not checked; HasRows already guarantees a first row.
                // Any further rows are ignored.
                _dtrDataReader.Read();
                // ID, CRG_CTY_CODE, CRG_ARA_CODE and PASSWORD_EXPIRY_PERIOD use Convert.ToInt32
                // with no DBNull check, so a NULL in any of these columns throws instead of
                // loading.
                ID = Convert.ToInt32(_dtrDataReader["ID"]);
                // Convert.ToString turns a DBNull column into an empty string, so NAME, PHONE,
                // CRG_CUR_CODE and CRG_CNT_CODE come back as "" when the column is NULL.
                NAME = Convert.ToString(_dtrDataReader["NAME"]);
                // Optional text columns are checked for DBNull and become "". Otherwise they are
                // cast directly to string, which throws if the column is not a string type.
                NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? ((string)(_dtrDataReader["NAME2"])) : "";
                PHONE = Convert.ToString(_dtrDataReader["PHONE"]);
                MOBILE = _dtrDataReader["MOBILE"] != DBNull.Value ? ((string)(_dtrDataReader["MOBILE"])) : "";
                FAX = _dtrDataReader["FAX"] != DBNull.Value ? ((string)(_dtrDataReader["FAX"])) : "";
                EMAIL = _dtrDataReader["EMAIL"] != DBNull.Value ? ((string)(_dtrDataReader["EMAIL"])) : "";
                WEBSITE = _dtrDataReader["WEBSITE"] != DBNull.Value ? ((string)(_dtrDataReader["WEBSITE"])) : "";
                ADDRESS = _dtrDataReader["ADDRESS"] != DBNull.Value ? ((string)(_dtrDataReader["ADDRESS"])) : "";
                ADDRESS2 = _dtrDataReader["ADDRESS2"] != DBNull.Value ? ((string)(_dtrDataReader["ADDRESS2"])) : "";
                CONTACT_PERSON = _dtrDataReader["CONTACT_PERSON"] != DBNull.Value ? ((string)(_dtrDataReader["CONTACT_PERSON"])) : "";
                // A NULL DATE_FORMAT comes back as the year-1900 "no value" marker that Insert and
                // Update store as NULL. The Int32 reads of CRG_CTY_CODE, CRG_ARA_CODE and
                // PASSWORD_EXPIRY_PERIOD expect non-NULL values.
                DATE_FORMAT = _dtrDataReader["DATE_FORMAT"] != DBNull.Value ? Convert.ToDateTime(_dtrDataReader["DATE_FORMAT"]) : JalvoTro.DAL.UtilitiesDAL.SqlBaseDate;
                ACCOUNT_NO = _dtrDataReader["ACCOUNT_NO"] != DBNull.Value ? ((string)(_dtrDataReader["ACCOUNT_NO"])) : "";
                TAX_NO = _dtrDataReader["TAX_NO"] != DBNull.Value ? ((string)(_dtrDataReader["TAX_NO"])) : "";
                SOCIAL_SECURITY = _dtrDataReader["SOCIAL_SECURITY"] != DBNull.Value ? ((string)(_dtrDataReader["SOCIAL_SECURITY"])) : "";
                SYMBOL = _dtrDataReader["SYMBOL"] != DBNull.Value ? ((string)(_dtrDataReader["SYMBOL"])) : "";
                CRG_CUR_CODE = Convert.ToString(_dtrDataReader["CRG_CUR_CODE"]);
                // The parent company ID keeps NULL as a null int?, the reverse of how Insert and
                // Update send a null CRG_COM_ID.
                if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
                { CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]); }
                else
                { CRG_COM_ID = null; }
                CRG_CNT_CODE = Convert.ToString(_dtrDataReader["CRG_CNT_CODE"]);
                CRG_CTY_CODE = Convert.ToInt32(_dtrDataReader["CRG_CTY_CODE"]);
                CRG_ARA_CODE = Convert.ToInt32(_dtrDataReader["CRG_ARA_CODE"]);
                // Nullable policy columns map DBNull to null, so a value saved as null by Insert
                // or Update comes back as null rather than 0.
                PASSWORD_MIN_LENGHT = _dtrDataReader["PASSWORD_MIN_LENGHT"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_LENGHT"]) : (int?)null;
                PASSWORD_MIN_UPPER = _dtrDataReader["PASSWORD_MIN_UPPER"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_UPPER"]) : (int?)null;
                PASSWORD_MIN_LOWER = _dtrDataReader["PASSWORD_MIN_LOWER"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_LOWER"]) : (int?)null;
                PASSWORD_MIN_DIGITS = _dtrDataReader["PASSWORD_MIN_DIGITS"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_DIGITS"]) : (int?)null;
                PASSWORD_MIN_SPECIAL = _dtrDataReader["PASSWORD_MIN_SPECIAL"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_SPECIAL"]) : (int?)null;
                PASSWORD_EXPIRY_PERIOD = Convert.ToInt32(_dtrDataReader["PASSWORD_EXPIRY_PERIOD"]);
                PASSWORD_LOGIN_ATTEMPTS = _dtrDataReader["PASSWORD_LOGIN_ATTEMPTS"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["PASSWORD_LOGIN_ATTEMPTS"]) : (int?)null;
                MAX_NUM_USERS = _dtrDataReader["MAX_NUM_USERS"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["MAX_NUM_USERS"]) : (int?)null;
                IMS_CUSTOMER_ID = _dtrDataReader["IMS_CUSTOMER_ID"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["IMS_CUSTOMER_ID"]) : (int?)null;
            }
            // The reader is closed and disposed only on the normal path. An exception while
            // reading the row leaves it for garbage collection.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();

            // The connection was already closed through the reader's CloseConnection behaviour;
            // this Close and Dispose act on the same object.
            _conConnection.Close();
            _conConnection.Dispose();
        }




        /// <summary>
        /// Load a DataReader of all rows from CRG_COMPANIES
        /// </summary>
        /// <returns>SqlDataReader</returns>
        public SqlDataReader LoadAll()
        {
            // On success the connection stays open inside the returned reader. Only the failure
            // path closes it here.
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _dataAdapter = new SqlDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;

                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CRG_COMPANIES_Load_All";

                _conConnection.Open();

                // With CloseConnection, the caller closing the returned reader also closes this
                // connection. The caller must close the reader when it is done.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                
                return _dtrDataReader;

            }
            catch (Exception exp)
            {
                // Cleanup follows the same pattern as LoadCompaniesCanUserAccess. The connection
                // is closed and disposed only if it reached Open, and the command is disposed only
                // in that case.
                if (_conConnection.State == System.Data.ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }

                // The shared reader field is closed if it is set, then the error is rethrown.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // As in LoadCompaniesCanUserAccess, the rethrow is a new plain Exception carrying
                // the message and the original's InnerException.
                throw (new Exception(exp.Message, exp.InnerException));
            }
        }

        /// <summary>
        /// Update a record in CRG_COMPANIES
        /// </summary>
        /// <returns>Void</returns>
        public void Update(int ID, string NAME, string NAME2, string PHONE, string MOBILE, string FAX, string EMAIL, string WEBSITE, string ADDRESS, string ADDRESS2, string CONTACT_PERSON, DateTime DATE_FORMAT, string ACCOUNT_NO, string TAX_NO, string SOCIAL_SECURITY, string SYMBOL, string CRG_CUR_CODE, int? CRG_COM_ID, string CRG_CNT_CODE, int CRG_CTY_CODE, int CRG_ARA_CODE, int? PASSWORD_MIN_LENGHT, int? PASSWORD_MIN_UPPER, int? PASSWORD_MIN_LOWER, int? PASSWORD_MIN_DIGITS, int? PASSWORD_MIN_SPECIAL, int PASSWORD_EXPIRY_PERIOD, int? PASSWORD_LOGIN_ATTEMPTS,  int? MAX_NUM_USERS, int? IMS_CUSTOMER_ID, ref string strMSG)
        {
            // Update sends the same field set as Insert, with the same DBNull rules, plus the ID
            // of the row and an output error message.
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;

            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CRG_COMPANIES_Update";

            // P_ERR_MSG is a fixed-length Char output of size 200. Its name has no @ prefix, and
            // the same spelling is used to read it back after execution.
            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", System.Data.SqlDbType.Char);
            _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
            _ERR_MSG.Size = 200;
            // Size must be set for a character output parameter, or the provider cannot tell how
            // much of the returned text to accept.
            _ERR_MSG.Value = null;


            // Here the ID is a required input that selects the row to change. Insert, by contrast,
            // never sends its ID.
            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;


            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            // NAME and PHONE are sent as given, as in Insert; only the optional text fields turn
            // null into DBNull.
            _NAME.Value = NAME;


            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            _NAME2.Value = (NAME2 == null) ? (object)DBNull.Value : NAME2;


            _PHONE = _cmdCommand.Parameters.Add("@PHONE", SqlDbType.NVarChar);
            _PHONE.Direction = ParameterDirection.Input;
            _PHONE.Value = PHONE;


            _MOBILE = _cmdCommand.Parameters.Add("@MOBILE", SqlDbType.NVarChar);
            _MOBILE.Direction = ParameterDirection.Input;
            _MOBILE.Value = (MOBILE == null) ? (object)DBNull.Value : MOBILE;


            _FAX = _cmdCommand.Parameters.Add("@FAX", SqlDbType.NVarChar);
            _FAX.Direction = ParameterDirection.Input;
            _FAX.Value = (FAX == null) ? (object)DBNull.Value : FAX;


            _EMAIL = _cmdCommand.Parameters.Add("@EMAIL", SqlDbType.NVarChar);
            _EMAIL.Direction = ParameterDirection.Input;
            _EMAIL.Value = (EMAIL == null) ? (object)DBNull.Value : EMAIL;


            _WEBSITE = _cmdCommand.Parameters.Add("@WEBSITE", SqlDbType.NVarChar);
            _WEBSITE.Direction = ParameterDirection.Input;
            _WEBSITE.Value = (WEBSITE == null) ? (object)DBNull.Value : WEBSITE;


            _ADDRESS = _cmdCommand.Parameters.Add("@ADDRESS", SqlDbType.NVarChar);
            _ADDRESS.Direction = ParameterDirection.Input;
            _ADDRESS.Value = (ADDRESS == null) ? (object)DBNull.Value : ADDRESS;


            _ADDRESS2 = _cmdCommand.Parameters.Add("@ADDRESS2", SqlDbType.NVarChar);
            _ADDRESS2.Direction = ParameterDirection.Input;
            _ADDRESS2.Value = (ADDRESS2 == null) ? (object)DBNull.Value : ADDRESS2;


            _CONTACT_PERSON = _cmdCommand.Parameters.Add("@CONTACT_PERSON", SqlDbType.NVarChar);
            _CONTACT_PERSON.Direction = ParameterDirection.Input;
            _CONTACT_PERSON.Value = (CONTACT_PERSON == null) ? (object)DBNull.Value : CONTACT_PERSON;


            _DATE_FORMAT = _cmdCommand.Parameters.Add("@DATE_FORMAT", SqlDbType.DateTime);
            _DATE_FORMAT.Direction = ParameterDirection.Input;
            // The same year-1900 rule as Insert applies: a DATE_FORMAT with Year 1900 clears the
            // column to NULL.
            _DATE_FORMAT.Value = (DATE_FORMAT.Year != 1900) ? DATE_FORMAT : (object)DBNull.Value;


            _ACCOUNT_NO = _cmdCommand.Parameters.Add("@ACCOUNT_NO", SqlDbType.NVarChar);
            _ACCOUNT_NO.Direction = ParameterDirection.Input;
            _ACCOUNT_NO.Value = (ACCOUNT_NO == null) ? (object)DBNull.Value : ACCOUNT_NO;


            _TAX_NO = _cmdCommand.Parameters.Add("@TAX_NO", SqlDbType.NVarChar);
            _TAX_NO.Direction = ParameterDirection.Input;
            _TAX_NO.Value = (TAX_NO == null) ? (object)DBNull.Value : TAX_NO;


            _SOCIAL_SECURITY = _cmdCommand.Parameters.Add("@SOCIAL_SECURITY", SqlDbType.NVarChar);
            _SOCIAL_SECURITY.Direction = ParameterDirection.Input;
            _SOCIAL_SECURITY.Value = (SOCIAL_SECURITY == null) ? (object)DBNull.Value : SOCIAL_SECURITY;


            _SYMBOL = _cmdCommand.Parameters.Add("@SYMBOL", SqlDbType.NVarChar);
            _SYMBOL.Direction = ParameterDirection.Input;
            _SYMBOL.Value = (SYMBOL == null) ? (object)DBNull.Value : SYMBOL;


            _CRG_CUR_CODE = _cmdCommand.Parameters.Add("@CRG_CUR_CODE", SqlDbType.NVarChar);
            _CRG_CUR_CODE.Direction = ParameterDirection.Input;
            _CRG_CUR_CODE.Value = CRG_CUR_CODE;


            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            // Passing null for CRG_COM_ID writes NULL, which removes any parent company rather
            // than keeping the current one.
            _CRG_COM_ID.Value = (CRG_COM_ID != null) ? CRG_COM_ID.Value : (object)DBNull.Value;


            _CRG_CNT_CODE = _cmdCommand.Parameters.Add("@CRG_CNT_CODE", SqlDbType.NVarChar);
            _CRG_CNT_CODE.Direction = ParameterDirection.Input;
            _CRG_CNT_CODE.Value = CRG_CNT_CODE;


            _CRG_CTY_CODE = _cmdCommand.Parameters.Add("@CRG_CTY_CODE", SqlDbType.Int);
            _CRG_CTY_CODE.Direction = ParameterDirection.Input;
            _CRG_CTY_CODE.Value = CRG_CTY_CODE;


            _CRG_ARA_CODE = _cmdCommand.Parameters.Add("@CRG_ARA_CODE", SqlDbType.Int);
            _CRG_ARA_CODE.Direction = ParameterDirection.Input;
            _CRG_ARA_CODE.Value = CRG_ARA_CODE;


            _PASSWORD_MIN_LENGHT = _cmdCommand.Parameters.Add("@PASSWORD_MIN_LENGHT", SqlDbType.Int);
            _PASSWORD_MIN_LENGHT.Direction = ParameterDirection.Input;
            _PASSWORD_MIN_LENGHT.Value = (PASSWORD_MIN_LENGHT != null) ? PASSWORD_MIN_LENGHT.Value : (object)DBNull.Value;


            _PASSWORD_MIN_UPPER = _cmdCommand.Parameters.Add("@PASSWORD_MIN_UPPER", SqlDbType.Int);
            _PASSWORD_MIN_UPPER.Direction = ParameterDirection.Input;
            _PASSWORD_MIN_UPPER.Value = (PASSWORD_MIN_UPPER != null) ? PASSWORD_MIN_UPPER.Value : (object)DBNull.Value;


            _PASSWORD_MIN_LOWER = _cmdCommand.Parameters.Add("@PASSWORD_MIN_LOWER", SqlDbType.Int);
            _PASSWORD_MIN_LOWER.Direction = ParameterDirection.Input;
            _PASSWORD_MIN_LOWER.Value = (PASSWORD_MIN_LOWER != null) ? PASSWORD_MIN_LOWER.Value : (object)DBNull.Value;


            _PASSWORD_MIN_DIGITS = _cmdCommand.Parameters.Add("@PASSWORD_MIN_DIGITS", SqlDbType.Int);
            _PASSWORD_MIN_DIGITS.Direction = ParameterDirection.Input;
            _PASSWORD_MIN_DIGITS.Value = (PASSWORD_MIN_DIGITS != null) ? PASSWORD_MIN_DIGITS.Value : (object)DBNull.Value;


            _PASSWORD_MIN_SPECIAL = _cmdCommand.Parameters.Add("@PASSWORD_MIN_SPECIAL", SqlDbType.Int);
            _PASSWORD_MIN_SPECIAL.Direction = ParameterDirection.Input;
            _PASSWORD_MIN_SPECIAL.Value = (PASSWORD_MIN_SPECIAL != null) ? PASSWORD_MIN_SPECIAL.Value : (object)DBNull.Value;


            _PASSWORD_EXPIRY_PERIOD = _cmdCommand.Parameters.Add("@PASSWORD_EXPIRY_PERIOD", SqlDbType.Int);
            _PASSWORD_EXPIRY_PERIOD.Direction = ParameterDirection.Input;
            _PASSWORD_EXPIRY_PERIOD.Value = PASSWORD_EXPIRY_PERIOD;


            _PASSWORD_LOGIN_ATTEMPTS = _cmdCommand.Parameters.Add("@PASSWORD_LOGIN_ATTEMPTS", SqlDbType.Int);
            _PASSWORD_LOGIN_ATTEMPTS.Direction = ParameterDirection.Input;
            _PASSWORD_LOGIN_ATTEMPTS.Value = (PASSWORD_LOGIN_ATTEMPTS != null) ? PASSWORD_LOGIN_ATTEMPTS.Value : (object)DBNull.Value;

            _MAX_NUM_USERS = _cmdCommand.Parameters.Add("@MAX_NUM_USERS", SqlDbType.Int);
            _MAX_NUM_USERS.Direction = ParameterDirection.Input;
            _MAX_NUM_USERS.Value = (MAX_NUM_USERS != null) ? MAX_NUM_USERS.Value : (object)DBNull.Value;


            _IMS_CUSTOMER_ID = _cmdCommand.Parameters.Add("@IMS_CUSTOMER_ID", SqlDbType.Int);
            _IMS_CUSTOMER_ID.Direction = ParameterDirection.Input;
            _IMS_CUSTOMER_ID.Value = (IMS_CUSTOMER_ID != null) ? IMS_CUSTOMER_ID.Value : (object)DBNull.Value;



            // The connection is opened only after every parameter has been added, so a failure
            // while building parameters never leaves a connection open.
            _conConnection.Open();

            // The row count is ignored. Any outcome the procedure reports comes back through
            // P_ERR_MSG, and errors raised by SQL propagate as exceptions.
            _cmdCommand.ExecuteNonQuery();

            _conConnection.Close();


            // The output value is read after the connection is closed; ADO.NET has already copied
            // it into the parameter. UtilitiesDAL.GetOutputParameter turns it into the string
            // given back through strMSG.
            strMSG = JalvoTro.DAL.UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERR_MSG"].Value);
        }
        #endregion
    }
}
