  /*
   * Calls MySQL stored procedures that read and change company records, company images, company
   * preferences, the first page shown after login and password policies. Every public method
   * builds a new connection and command in the shared fields and binds named parameters. Nulls
   * become DBNull, and for some strings so does empty text. The method then hands the connection
   * to UtilitiesDAL.ProcessConnection and executes. Results come back as an open reader the caller
   * must close, a filled DataSet or DataTable, values written into ref arguments, or a single
   * value such as a new key or an existence flag. Most failures are re-thrown with a message
   * produced by LogLibrary.WriteErrorLog; the reader-returning methods, LoadUrlByUserName and
   * LoadPasswordPolicy re-throw the original message without logging.
   */
  using System;
using System.Collections.Generic;
using System.Linq;
using JalvoTro.DAL;
using MySql.Data.MySqlClient;
using System.Data;
using OBRITIX.Framework.Common;


namespace Organizations.DAL.DataBase
{
    /// <summary>
    /// Each method reassigns the shared connection, command, reader, adapter and parameter fields
    /// at its start. After a call, those fields therefore hold that call's objects.
    /// </summary>
    internal class COMPANIES_DAL_My_SQL
    {        
        #region MySql Variable
        
        /// <summary>
        /// The connection, command, reader and adapter of the current call. The catch blocks close
        /// or dispose whatever these fields hold at the moment the exception is handled.
        /// </summary>
        MySqlConnection _conConnection;
        MySqlCommand _cmdCommand;
        MySqlDataReader _dtrDataReader;
        MySqlDataAdapter _dataAdapter;
        
        /// <summary>
        /// Each field stores the MySqlParameter returned by Parameters.Add so the method can then
        /// set its direction, size and value. Field names do not always match the procedure
        /// parameter they bind. For example, _ID binds P_COM_ID in CmpanyParentExist, and _ERR_CODE
        /// and _ERR_MSG bind P_ERROR_CODE and P_ERROR_MSG in LoadCompanyImage.
        /// </summary>
        MySqlParameter  _CRG_COM_ID;
        MySqlParameter _CAM_APP_ID;
        MySqlParameter _ERR_MSG;
        MySqlParameter _P_EXISTS;
        MySqlParameter _ERR_CODE;
        MySqlParameter _ID;
        MySqlParameter _NAME;
        MySqlParameter _NAME2;
        MySqlParameter _PHONE;
        MySqlParameter _MOBILE;
        MySqlParameter _FAX;
        MySqlParameter _EMAIL;
        MySqlParameter _WEBSITE;
        MySqlParameter _ADDRESS;
        MySqlParameter _ADDRESS2;
        MySqlParameter _CONTACT_PERSON;
        MySqlParameter _DATE_FORMAT;
        MySqlParameter _ACCOUNT_NO;
        MySqlParameter _TAX_NO;
        MySqlParameter _SOCIAL_SECURITY;
        MySqlParameter _SYMBOL;
        MySqlParameter _CRG_CUR_CODE;
        MySqlParameter _CRG_CNT_CODE;
        MySqlParameter _CRG_CTY_CODE;
        MySqlParameter _CRG_ARA_CODE;
        MySqlParameter _PASSWORD_MIN_LENGHT;
        MySqlParameter _PASSWORD_MIN_UPPER;
        MySqlParameter _PASSWORD_MIN_LOWER;
        MySqlParameter _PASSWORD_MIN_DIGITS;
        MySqlParameter _PASSWORD_MIN_SPECIAL;
        MySqlParameter _PASSWORD_EXPIRY_PERIOD;
        MySqlParameter _PASSWORD_LOGIN_ATTEMPTS;
        MySqlParameter _PASSWORD_REPEAT;
        MySqlParameter _MAX_NUM_USERS;
        MySqlParameter _IMS_CUSTOMER_ID;
        MySqlParameter _FORGOT_EMAIL_SENDER;
        MySqlParameter _FORGOT_EMAIL_SUBJECT;
        MySqlParameter _CSR_POLICY_ID;
        MySqlParameter _DNS_ACTIVATION;
        MySqlParameter _IS_DEFAULT_LANDING;
        MySqlParameter _CREATED_BY;
        MySqlParameter _CREATION_DATE;
        MySqlParameter _MODIFIED_BY;
        MySqlParameter _MODIFICATION_DATE;
        MySqlParameter _ERROR_CODE;
        MySqlParameter _ERROR_MSG;
        MySqlParameter _CAM_FRM_CODE;
        MySqlParameter _URL;
        MySqlParameter _USERNAME;
        MySqlParameter _MENU_ID;
        #endregion
        
        //Procedure Name: DBPKG_ORGANIZATIONS_BUSINESS_GETCompaniesCanUserAccess
        //Procdure Parameters List:
        //               P_USER_NAME IN VARCHAR2,  -- User Name
        //               P_CRG_COM_ID IN NUMBER    -- Company ID
        public MySqlDataReader LoadCompaniesCanUserAccess(string strName, int? COM_ID)
        {
            //--[1]-Open Connection
            _conConnection = new MySqlConnection();
            //--[2]-Creating Command object
            _cmdCommand = new MySqlCommand();
            //---set command elements
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS_GETCompaniesCanUserAccess";
            _cmdCommand.Parameters.Add("P_USER_NAME", MySqlDbType.VarChar).Direction = ParameterDirection.Input;
            // Null and empty user names are both sent as NULL, so the procedure cannot tell them
            // apart.
            _cmdCommand.Parameters["P_USER_NAME"].Value = (string.IsNullOrEmpty(strName)) ? DBNull.Value : (object)strName;
            //--
            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            // A missing company ID is sent as DBNull. A present one is unwrapped and boxed as a
            // plain int.
            _CRG_COM_ID.Value = COM_ID.HasValue ? (object)COM_ID.Value : DBNull.Value;
            try
            {
                UtilitiesDAL.ProcessConnection(_conConnection);
                // CommandBehavior.CloseConnection ties the connection to the reader. The
                // connection stays open after this method returns and closes only when the caller
                // closes or disposes the returned reader. Every caller must close the reader, for
                // example with a using block, or the connection stays open.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception err)
            {
                // The connection and command are closed and disposed only when the connection was
                // found open at the time of the failure.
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
                // This path does not log. The new exception keeps only the original message and
                // the original's inner exception, so the original exception type and stack trace
                // do not reach the caller.
                throw new Exception(err.Message, err.InnerException);
            }
        }//End of LoadCompaniesCanUserAccess     
       
        //Procedure Name:DBPKG_ORGANIZATIONS_BUSINESS_CRG_COMPANIES_BY_SEARCH
        //Procdure Parameters List:
        //      P_ID IN  NUMBER,
        //      P_NAME   IN VARCHAR2,
        //      P_PHONE IN VARCHAR2,
        //       P_CRG_CNT_CODE IN VARCHAR2
        public DataSet LoadBySearch(int? iID, string strName, string strPhone, string strCountryCode)
        {
            //--[1]-Open Connection
            _conConnection = new MySqlConnection();
            //--[2]-Creating Command object
            _cmdCommand = new MySqlCommand();
            try
            {
                // The using blocks dispose the connection and command on every exit from them. The
                // catch sits outside both blocks, so when it runs they have already been disposed.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet ds = new DataSet();
                        _dataAdapter = new MySqlDataAdapter();
                        //---set command elements
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS_CRG_COMPANIES_BY_SEARCH";
                        //--
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        // Here the nullable itself is assigned rather than its Value. A set int?
                        // boxes to its underlying int, so the procedure receives the same number
                        // either way.
                        _ID.Value = iID.HasValue ? (object)iID : DBNull.Value;
                        //--
                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        // Blank search text, empty or null, is sent as NULL rather than as an
                        // empty string. The same rule applies to the phone and country code below.
                        _NAME.Value = (string.IsNullOrEmpty(strName)) ? DBNull.Value : (object)strName;
                        //--
                        _PHONE = _cmdCommand.Parameters.Add("P_PHONE", MySqlDbType.VarChar);
                        _PHONE.Direction = ParameterDirection.Input;
                        _PHONE.Value = (string.IsNullOrEmpty(strPhone)) ? DBNull.Value : (object)strPhone;
                        //--
                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", MySqlDbType.VarChar);
                        _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = (string.IsNullOrEmpty(strCountryCode)) ? DBNull.Value : (object)strCountryCode;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // The rows land in a DataSet table named CRG_COMPANIES. If the procedure
                        // returns further result sets, the adapter adds them as CRG_COMPANIES1,
                        // CRG_COMPANIES2 and so on.
                        _dataAdapter.Fill(ds, "CRG_COMPANIES");
                        _conConnection.Close();                      
                        return ds;
                    }
                }
            }
            catch (Exception err)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The value returned by LogLibrary.WriteErrorLog becomes the new message. Only
                // err.InnerException is attached, not err itself, so the caught exception object
                // is not passed on.
                throw new Exception(LogLibrary.WriteErrorLog(err), err.InnerException);
            }
        }//End of LoadBySearch       
        
        //Procedure Name: DBPKG_ORGANIZATIONS_BUSINESS_CRG_COMPANIES_Delete
        //Procdure Parameters List:(
        //              P_ID IN NUMBER,
        //              P_ERR_MSG OUT VARCHAR2 
        public string Delete(int ID)
        {
            //--[1]-Open Connection
            _conConnection = new MySqlConnection();
            //--[2]-Creating Command object
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        //---set command elements
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS_CRG_COMPANIES_Delete";
                        //--
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        // The ID is sent as given. This method does not check it for zero or
                        // negative values.
                        _ID.Value = ID;                      
                        //--
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        // Size 200 caps how much text the driver reads back from P_ERR_MSG.
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        //--Execute the stored procedure
                        _cmdCommand.ExecuteNonQuery();
                        // The output is converted to text before the check. If the procedure
                        // leaves it NULL, DBNull.ToString yields an empty string.
                        string strMsg = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        _conConnection.Close();
                        // Only the exact text "null" counts as success. Any other value, including
                        // the empty string a NULL output produces, is thrown here, and the catch
                        // below then logs it and re-throws it.
                        if (strMsg != null && strMsg != "null")
                        {                          
                            throw new Exception(strMsg.ToString());
                        }
                        // Because of the check above, a successful call always returns the
                        // four-letter text "null".
                        return strMsg;
                    }
                }
            }
            catch (Exception err)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(err), err.InnerException);
            }
        }//End of Delete       
        
        //Procedure Name: DBPKG_ORGANIZATIONS_BUSINESS_CMPANY_PARENT_EXIST
        //Procdure Parameters List:(
        //              P_COM_ID IN NUMBER,
        //              P_NAME IN VARCHAR2,
        //              P_EXISTS OUT NUMBER 
        public bool CmpanyParentExist(int P_COM_ID, string P_NAME)
        {
            //--[1]-Open Connection
            _conConnection = new MySqlConnection();
            //--[2]-Creating Command object
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        //---set command elements
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS_CMPANY_PARENT_EXIST";
                        //--
                        _ID = _cmdCommand.Parameters.Add("P_COM_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = P_COM_ID;                        
                        //--
                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        // The name is bound as given, without the empty-to-NULL conversion
                        // LoadBySearch applies.
                        _NAME.Value = P_NAME;
                        //--
                        _P_EXISTS = _cmdCommand.Parameters.Add("P_EXISTS",MySqlDbType.Int32);
                        _P_EXISTS.Direction = ParameterDirection.Output;
                        _P_EXISTS.Value = null;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        //--Execute the stored procedure
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                        // The result is true only when P_EXISTS reads back as the text "1".
                        // Example: an output of 1 gives "1" and true. An output of 0 or 2 gives
                        // false, and a NULL output reads as an empty string and also gives false.
                        return Convert.ToBoolean(_cmdCommand.Parameters["P_EXISTS"].Value.ToString().Equals("1")) ;
                    }
                }
            }
            catch (Exception err)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(err), err.InnerException);
            }
        }//End of  DBPKG_ORGANIZATIONS_BUSINESS_CMPANY_PARENT_EXIST       
        
        #region Company Image Region
        /// <summary>
        /// Object name: DBPKG_CORE_ORGANIZATIONS_CRG_COMPANIES_IMAGE_DELETE<br></br> 
        /// </summary>
        public void DeleteCompanyImage(int ID)
        {
            //--[1]-Open Connection
            _conConnection = new MySqlConnection();

            //--[2]-Creating Command object
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        //---set command elements
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        // The procedure is called with the company ID only.
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_COMPANIES_IMAGE_DELETE";

                        //--Input Parameters
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        // No output parameter is bound, so nothing reports whether any image row
                        // was removed. The only failure signal is an exception from the call
                        // itself.
                        _ID.Value = ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        //--Execute the stored procedure
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception err)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(err), err.InnerException);
            }
        }// End of  DeleteCompanyImage


        /// <summary>
        /// Get the company image
        /// </summary>
        /// <returns> datatable</returns>
        public DataTable LoadCompanyImage(int Com_ID, int CAM_APP_ID)
        {
            //--[1]-Open Connection
            _conConnection = new MySqlConnection();

            //--[2]-Creating Command object
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        //----
                        DataTable dt = new DataTable();
                        //---set Data Adapter1 elements
                        _dataAdapter = new MySqlDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_GET_CRG_COMPANIES_IMAGE_BY_ID";

                        //--Result Parameters
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        //--Input Parameters
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = Com_ID;



                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        // The image is selected by both the company and the application ID, so the
                        // same company can return different rows for different applications.
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Filling a bare DataTable takes the first result set only. Columns are
                        // created from whatever the procedure returns.
                        _dataAdapter.Fill(dt);
                        _conConnection.Close();
                        return dt;
                    }
                }
            }
            catch (Exception err)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(err), err.InnerException);
            }
        }// End of  LoadCompanyImage 

        /// <summary>
        /// Get the company preferences
        /// </summary>
        public void GetCompanyPreferences(ref int? CRG_COM_ID, ref bool IGNORE_SINGLE_LEAF)
        {
            //--[1]-Open Connection
            _conConnection = new MySqlConnection();

            //--[2]-Creating Command object
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        //---set command elements
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MULTI_FACTOR_AUTH_GET_COMPANY_PREFERENCES";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        // These error outputs allow 4000 characters instead of the 200 used
                        // elsewhere. Neither output is read after execution.
                        _ERR_CODE.Size = 4000;

                        _ERROR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERROR_MSG.Direction = ParameterDirection.Output;
                        _ERROR_MSG.Value = null;
                        _ERROR_MSG.Size = 4000;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // The nullable is assigned directly, so a null CRG_COM_ID becomes a plain
                        // null value rather than DBNull. The ref argument is read but never
                        // written back.
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // CommandBehavior.CloseConnection means closing the reader below also
                        // closes the connection. The explicit Close and Dispose calls after it
                        // repeat that release.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        //--if record(s) found
                        if (_dtrDataReader.HasRows)
                        {
                            // Only the first row is read. Any further rows are ignored.
                            _dtrDataReader.Read();
                           
                            // Any value other than the text "0" gives true. Example: 1 gives true
                            // and 0 gives false; a NULL column reads as an empty string and so
                            // gives true. When no row comes back, the caller's IGNORE_SINGLE_LEAF
                            // keeps its value.
                            IGNORE_SINGLE_LEAF = _dtrDataReader["IGNORE_SINGLE_LEAF"].ToString() != "0";
                        }
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception err)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(err), err.InnerException);
            }
        }// End of GetCompanyPreferences
        /// <summary>
        /// Object name: DBPKG_CORE_ORGANIZATIONS_CRG_COMPANIES_Load<br></br> 
        /// Loads the company of the given ID, filtered by the given user name when one is supplied.
        /// </summary>
        public void Load(ref string UserName, ref int ID, ref string NAME, ref string NAME2, ref string PHONE, ref string MOBILE, ref string FAX, ref string EMAIL, ref string WEBSITE, ref string ADDRESS, ref string ADDRESS2, ref string CONTACT_PERSON, ref DateTime DATE_FORMAT, ref string ACCOUNT_NO, ref string TAX_NO, ref string SOCIAL_SECURITY, ref string SYMBOL, ref string CRG_CUR_CODE, ref int? CRG_COM_ID, ref string CRG_CNT_CODE, ref int CRG_CTY_CODE, ref int CRG_ARA_CODE, ref int? MAX_NUM_USERS, ref int? IMS_CUSTOMER_ID, ref string FORGOT_EMAIL_SENDER, ref string FORGOT_EMAIL_SUBJECT, ref int CSR_POLICY_ID, ref int DNS_ACTIVATION, ref int IS_DEFAULT_LANDING, ref int SAVE_USER_LOG, ref int PASSWORD_EXPIRY_PERIOD, ref int? PASSWORD_MIN_DIGITS, ref int? PASSWORD_MIN_LENGHT, ref int? PASSWORD_MIN_LOWER, ref int? PASSWORD_MIN_SPECIAL, ref int? PASSWORD_MIN_UPPER, ref int? PASSWORD_REPEAT, ref int? PASSWORD_LOGIN_ATTEMPTS, ref int DETAILED_MENU, ref DateTime? EXPIRY_DATE)
        {
            //--[1]-Open Connection
            _conConnection = new MySqlConnection();

            //--[2]-Creating Command object
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        //---set command elements
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_COMPANIES_Load";

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        // A blank user name is sent as NULL. P_ID is always sent as the caller's
                        // number.
                        _USERNAME.Value = (!string.IsNullOrEmpty(UserName)) ? (object)UserName : DBNull.Value;


                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        //--if record(s) found
                        if (_dtrDataReader.HasRows)
                        {
                            // Only the first row fills the ref arguments. When no row matches,
                            // every ref argument keeps the caller's value, so the caller's own
                            // starting values are what show that nothing was found.
                            _dtrDataReader.Read();

                            // ID is overwritten with the stored value, so the ref argument carries
                            // back the key as the database holds it.
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            // Convert.ToString turns NULL into an empty string. The optional text
                            // columns below reach the same empty-string result through an explicit
                            // DBNull check before the string cast.
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                            PHONE = Convert.ToString(_dtrDataReader["PHONE"]);
                            MOBILE = _dtrDataReader["MOBILE"] != DBNull.Value ? (string)_dtrDataReader["MOBILE"] : "";
                            FAX = _dtrDataReader["FAX"] != DBNull.Value ? (string)_dtrDataReader["FAX"] : "";
                            EMAIL = _dtrDataReader["EMAIL"] != DBNull.Value ? (string)_dtrDataReader["EMAIL"] : "";
                            WEBSITE = _dtrDataReader["WEBSITE"] != DBNull.Value ? (string)_dtrDataReader["WEBSITE"] : "";

                            ADDRESS = _dtrDataReader["ADDRESS"] != DBNull.Value ? (string)_dtrDataReader["ADDRESS"] : "";
                            ADDRESS2 = _dtrDataReader["ADDRESS2"] != DBNull.Value ? (string)_dtrDataReader["ADDRESS2"] : "";
                            CONTACT_PERSON = _dtrDataReader["CONTACT_PERSON"] != DBNull.Value ? (string)_dtrDataReader["CONTACT_PERSON"] : "";
                            // A NULL DATE_FORMAT comes back as the year-1900 "no value" marker
                            // that Insert and Update store as NULL.
                            DATE_FORMAT = _dtrDataReader["DATE_FORMAT"] == DBNull.Value ? UtilitiesDAL.SqlBaseDate : Convert.ToDateTime(_dtrDataReader["DATE_FORMAT"]);

                            ACCOUNT_NO = _dtrDataReader["ACCOUNT_NO"] != DBNull.Value ? (string)_dtrDataReader["ACCOUNT_NO"] : "";
                            TAX_NO = _dtrDataReader["TAX_NO"] != DBNull.Value ? (string)_dtrDataReader["TAX_NO"] : "";
                            SOCIAL_SECURITY = _dtrDataReader["SOCIAL_SECURITY"] != DBNull.Value ? (string)_dtrDataReader["SOCIAL_SECURITY"] : "";
                            SYMBOL = _dtrDataReader["SYMBOL"] != DBNull.Value ? (string)_dtrDataReader["SYMBOL"] : "";
                            // The currency code, country code and the two FORGOT_EMAIL columns
                            // also go through Convert.ToString, so a NULL in any of them reads as
                            // empty text.
                            CRG_CUR_CODE = Convert.ToString(_dtrDataReader["CRG_CUR_CODE"]);
                            // A NULL parent company becomes null. Update and Insert send that back
                            // as DBNull, so the value round-trips.
                            if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
                            {
                                CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            }
                            else
                            {
                                CRG_COM_ID = null;
                            }
                            CRG_CNT_CODE = Convert.ToString(_dtrDataReader["CRG_CNT_CODE"]);
                            // The city and area codes are converted directly, with no DBNull check
                            // in front.
                            CRG_CTY_CODE = Convert.ToInt32(_dtrDataReader["CRG_CTY_CODE"]);
                            CRG_ARA_CODE = Convert.ToInt32(_dtrDataReader["CRG_ARA_CODE"]);
                            FORGOT_EMAIL_SENDER = Convert.ToString(_dtrDataReader["FORGOT_EMAIL_SENDER"]);
                            FORGOT_EMAIL_SUBJECT = Convert.ToString(_dtrDataReader["FORGOT_EMAIL_SUBJECT"]);
                            // A NULL is replaced by a plain null object, and Convert.ToInt32 of
                            // null returns 0. As a result, NULL CSR_POLICY_ID, DNS_ACTIVATION and
                            // IS_DEFAULT_LANDING columns all read as 0.
                            CSR_POLICY_ID = Convert.ToInt32(_dtrDataReader["CSR_POLICY_ID"] == DBNull.Value ? null : _dtrDataReader["CSR_POLICY_ID"]);
                            DNS_ACTIVATION = Convert.ToInt32(_dtrDataReader["DNS_ACTIVATION"] == DBNull.Value ? null : _dtrDataReader["DNS_ACTIVATION"]);
                            IS_DEFAULT_LANDING = Convert.ToInt32(_dtrDataReader["IS_DEFAULT_LANDING"] == DBNull.Value ? null : _dtrDataReader["IS_DEFAULT_LANDING"]);
                            // These columns map NULL to null and everything else to an int, so a
                            // NULL and a stored 0 stay distinct for the caller.
                            MAX_NUM_USERS = _dtrDataReader["MAX_NUM_USERS"] == DBNull.Value ? null : (int?)Convert.ToInt32(_dtrDataReader["MAX_NUM_USERS"]);
                            IMS_CUSTOMER_ID = _dtrDataReader["IMS_CUSTOMER_ID"] == DBNull.Value ? null : (int?)Convert.ToInt32(_dtrDataReader["IMS_CUSTOMER_ID"]);
                            // Here NULL is replaced by a boxed 0 before conversion. This gives the
                            // same 0 as the null-object form used a few lines above.
                            SAVE_USER_LOG = Convert.ToInt32(_dtrDataReader["SAVE_USER_LOG"] == DBNull.Value ? 0 : _dtrDataReader["SAVE_USER_LOG"]);
                            PASSWORD_EXPIRY_PERIOD = Convert.ToInt32(_dtrDataReader["PASSWORD_EXPIRY_PERIOD"] == DBNull.Value ? 0 : _dtrDataReader["PASSWORD_EXPIRY_PERIOD"]);
                            // The password rule columns keep NULL as null, so a missing rule is
                            // not confused with a rule whose value is 0.
                            PASSWORD_MIN_DIGITS = _dtrDataReader["PASSWORD_MIN_DIGITS"] == DBNull.Value ? null : (int?)Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_DIGITS"]);
                            PASSWORD_MIN_LENGHT = _dtrDataReader["PASSWORD_MIN_LENGHT"] == DBNull.Value ? null : (int?)Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_LENGHT"]);
                            PASSWORD_MIN_LOWER = _dtrDataReader["PASSWORD_MIN_LOWER"] == DBNull.Value ? null : (int?)Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_LOWER"]);
                            PASSWORD_MIN_SPECIAL = _dtrDataReader["PASSWORD_MIN_SPECIAL"] == DBNull.Value ? null : (int?)Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_SPECIAL"]);
                            PASSWORD_MIN_UPPER = _dtrDataReader["PASSWORD_MIN_UPPER"] == DBNull.Value ? null : (int?)Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_UPPER"]);
                            PASSWORD_REPEAT = _dtrDataReader["PASSWORD_REPEAT"] == DBNull.Value ? null : (int?)Convert.ToInt32(_dtrDataReader["PASSWORD_REPEAT"]);
                            PASSWORD_LOGIN_ATTEMPTS = _dtrDataReader["PASSWORD_LOGIN_ATTEMPTS"] == DBNull.Value ? null : (int?)Convert.ToInt32(_dtrDataReader["PASSWORD_LOGIN_ATTEMPTS"]);
                            // The value comes from the IS_DETAILED_MENU column but is stored in
                            // the DETAILED_MENU argument. NULL reads as 0.
                            DETAILED_MENU = Convert.ToInt32(_dtrDataReader["IS_DETAILED_MENU"] == DBNull.Value ? 0 : _dtrDataReader["IS_DETAILED_MENU"]);
                            // A NULL EXPIRY_DATE becomes null instead of throwing.
                            EXPIRY_DATE = _dtrDataReader["EXPIRY_DATE"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(_dtrDataReader["EXPIRY_DATE"]);
                        }
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception err)
            {
                // If the failure happened inside the using blocks, the connection and command were
                // already disposed before this catch runs.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(err), err.InnerException);
            }
        }// End of  LOAD

        /// <summary>
        /// object name: DBPKG_CORE_ORGANIZATIONS_GET_FIRST_PAGE<br></br> 
        /// parameter description[input]: PUserName,PCompanyID<br></br> 
        /// parameter description[Output]: PCamFrmCode,PUrl,PMenuID,PAppID<br></br> 
        /// </summary>
        public void LoadUrlByUserName(ref string UserName, ref string CamFrmCode, ref string URL, ref int MenuID, ref int AppID, ref int COM_ID)
        {

            try
            {
                // Unlike the other methods, the connection and command are created inside the try.
                _conConnection = new MySqlConnection();
                // command--------------------------------------------------
                _cmdCommand = new MySqlCommand();

                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        //-------------------------conn-----------------------------------------
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_GET_FIRST_PAGE";

                        //Error
                        _ERROR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        // The error code and message outputs are bound but never read afterwards.
                        // A failure the procedure reports only through them returns without
                        // raising.
                        _ERROR_CODE.Direction = ParameterDirection.Output;
                        _ERROR_CODE.Value = null;
                        _ERROR_CODE.Size = 4000;
                        _ERROR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERROR_MSG.Direction = ParameterDirection.Output;
                        _ERROR_MSG.Value = null;
                        _ERROR_MSG.Size = 4000;

                        _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", MySqlDbType.VarChar);
                        _CAM_FRM_CODE.Direction = ParameterDirection.Output;
                        _CAM_FRM_CODE.Value = null;
                        _CAM_FRM_CODE.Size = 4000;
                        _URL = _cmdCommand.Parameters.Add("P_URL", MySqlDbType.VarChar);
                        _URL.Direction = ParameterDirection.Output;
                        _URL.Value = null;
                        _URL.Size = 4000;
                        // The menu and application IDs come back as VarChar outputs and are parsed
                        // into integers below.
                        _MENU_ID = _cmdCommand.Parameters.Add("P_SMU_ID", MySqlDbType.VarChar);
                        _MENU_ID.Direction = ParameterDirection.Output;
                        _MENU_ID.Value = null;
                        _MENU_ID.Size = 4000;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.VarChar);
                        _CAM_APP_ID.Direction = ParameterDirection.Output;
                        _CAM_APP_ID.Value = null;
                        _CAM_APP_ID.Size = 4000;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        // The user name is bound as given. Unlike Load and
                        // LoadCompaniesCanUserAccess, an empty string is sent as empty text rather
                        // than NULL.
                        _USERNAME.Value = UserName;
                        _USERNAME.Size = 4000;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // COM_ID is only read. The ref argument is never written back.
                        _CRG_COM_ID.Value = COM_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // A NULL form code or URL reads back as an empty string through
                        // DBNull.ToString.
                        CamFrmCode = _cmdCommand.Parameters["P_CAM_FRM_CODE"].Value.ToString();
                        URL = _cmdCommand.Parameters["P_URL"].Value.ToString();
                        string strMenuID = _cmdCommand.Parameters["P_SMU_ID"].Value.ToString();
                        string strAppID = _cmdCommand.Parameters["P_CAM_APP_ID"].Value.ToString();
                        // MenuID and AppID change only when their text is not "null". Otherwise
                        // the caller's values stay as they were. Example: an output text of "42"
                        // gives MenuID 42.
                        if (strMenuID != null && strMenuID != "null")
                        {
                            MenuID = Convert.ToInt32(_cmdCommand.Parameters["P_SMU_ID"].Value.ToString());
                        }
                        if (strAppID != null && strAppID != "null")
                        {
                            AppID = Convert.ToInt32(_cmdCommand.Parameters["P_CAM_APP_ID"].Value.ToString());
                        }
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception err)
            {
                _conConnection.Close();
                // This catch does not log. Only the message and the original inner exception reach
                // the caller.
                throw new Exception(err.Message, err.InnerException);
            }
        }// End of LoadUrlByUserName
        /// <summary>
        /// Object name: DBPKG_CORE_ORGANIZATIONS_CRG_COMPANIES_Load_ALL<br></br> 
        /// Return Multi-ser read-only forward-only multi-row Database Server-side Cursor <br></br> 
        /// </summary>
        public MySqlDataReader LoadAll()
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();
                //---set command elements
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_COMPANIES_Load_All";

                //--Execute the stored procedure
                //THE CLOSE CONNECTION WILL CLOSE READER PARAMETERS AUTOMATICALLY
                UtilitiesDAL.ProcessConnection(_conConnection);
                // The reader is handed back still open, as in LoadCompaniesCanUserAccess. The
                // caller owns it and must close it; closing it also closes the connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                    //close after read of DB
                return _dtrDataReader;
            }
            catch (Exception err)
            {
                //--close the reader in case of error and destroy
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
                throw new Exception(err.Message, err.InnerException);
            }
        }// End of  LoadAll 
        /// <summary>
        /// Object name: DBPKG_CORE_ORGANIZATIONS_CRG_COMPANIES_Update<br></br> 
        /// Throws when the procedure returns an error message in P_ERR_MSG.
        /// </summary> 
        public void Update(int ID, string NAME, string NAME2, string PHONE, string MOBILE, string FAX, string EMAIL, string WEBSITE, string ADDRESS, string ADDRESS2, string CONTACT_PERSON, DateTime DATE_FORMAT, string ACCOUNT_NO, string TAX_NO, string SOCIAL_SECURITY, string SYMBOL, string CRG_CUR_CODE, int? CRG_COM_ID, string CRG_CNT_CODE, int CRG_CTY_CODE, int CRG_ARA_CODE, int? MAX_NUM_USERS, int? IMS_CUSTOMER_ID, string FORGOT_EMAIL_SENDER, string FORGOT_EMAIL_SUBJECT, int CSR_POLICY_ID, int DNS_ACTIVATION, int IS_DEFAULT_LANDING, string MODIFIED_BY, DateTime MODIFICATION_DATE, ref string strMsg)
        {
            // No using blocks wrap this method. The connection is closed explicitly on the success
            // path and again in the catch.
            try
            {
                //--Open Connection
                _conConnection = new MySqlConnection();

                //--Creating Command object
                _cmdCommand = new MySqlCommand();
                //---set command elements
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_COMPANIES_Update";

                _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = ID;

                _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                _NAME.Direction = ParameterDirection.Input;
                _NAME.Value = NAME;

                _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                _NAME2.Direction = ParameterDirection.Input;
                // Optional text fields send DBNull only when the argument is null, so an empty
                // string is stored as empty text. NAME, PHONE, the currency and country codes, the
                // FORGOT_EMAIL values and MODIFIED_BY are bound without even that conversion.
                _NAME2.Value = ((NAME2 == null) ? DBNull.Value : (object)NAME2);

                _PHONE = _cmdCommand.Parameters.Add("P_PHONE", MySqlDbType.VarChar);
                _PHONE.Direction = ParameterDirection.Input;
                _PHONE.Value = PHONE;

                _MOBILE = _cmdCommand.Parameters.Add("P_MOBILE", MySqlDbType.VarChar);
                _MOBILE.Direction = ParameterDirection.Input;
                _MOBILE.Value = ((MOBILE == null) ? DBNull.Value : (object)MOBILE);

                _FAX = _cmdCommand.Parameters.Add("P_FAX", MySqlDbType.VarChar);
                _FAX.Direction = ParameterDirection.Input;
                _FAX.Value = ((FAX == null) ? DBNull.Value : (object)FAX);

                _EMAIL = _cmdCommand.Parameters.Add("P_EMAIL", MySqlDbType.VarChar);
                _EMAIL.Direction = ParameterDirection.Input;
                _EMAIL.Value = ((EMAIL == null) ? DBNull.Value : (object)EMAIL);

                _WEBSITE = _cmdCommand.Parameters.Add("P_WEBSITE", MySqlDbType.VarChar);
                _WEBSITE.Direction = ParameterDirection.Input;
                _WEBSITE.Value = ((WEBSITE == null) ? DBNull.Value : (object)WEBSITE);

                _ADDRESS = _cmdCommand.Parameters.Add("P_ADDRESS", MySqlDbType.VarChar);
                _ADDRESS.Direction = ParameterDirection.Input;
                _ADDRESS.Value = ((ADDRESS == null) ? DBNull.Value : (object)ADDRESS);

                _ADDRESS2 = _cmdCommand.Parameters.Add("P_ADDRESS2", MySqlDbType.VarChar);
                _ADDRESS2.Direction = ParameterDirection.Input;
                _ADDRESS2.Value = ((ADDRESS2 == null) ? DBNull.Value : (object)ADDRESS2);

                _CONTACT_PERSON = _cmdCommand.Parameters.Add("P_CONTACT_PERSON", MySqlDbType.VarChar);
                _CONTACT_PERSON.Direction = ParameterDirection.Input;
                _CONTACT_PERSON.Value = ((CONTACT_PERSON == null) ? DBNull.Value : (object)CONTACT_PERSON);

                _DATE_FORMAT = _cmdCommand.Parameters.Add("P_DATE_FORMAT", MySqlDbType.DateTime);
                _DATE_FORMAT.Direction = ParameterDirection.Input;
                // Only the year is tested, so any value falling in year 1900 is written as NULL. A
                // value in every other year is stored exactly as passed.
                _DATE_FORMAT.Value = (DATE_FORMAT.Year != 1900 ? (object)DATE_FORMAT : DBNull.Value);

                _ACCOUNT_NO = _cmdCommand.Parameters.Add("P_ACCOUNT_NO", MySqlDbType.VarChar);
                _ACCOUNT_NO.Direction = ParameterDirection.Input;
                _ACCOUNT_NO.Value = ((ACCOUNT_NO == null) ? DBNull.Value : (object)ACCOUNT_NO);

                _TAX_NO = _cmdCommand.Parameters.Add("P_TAX_NO", MySqlDbType.VarChar);
                _TAX_NO.Direction = ParameterDirection.Input;
                _TAX_NO.Value = ((TAX_NO == null) ? DBNull.Value : (object)TAX_NO);

                _SOCIAL_SECURITY = _cmdCommand.Parameters.Add("P_SOCIAL_SECURITY", MySqlDbType.VarChar);
                _SOCIAL_SECURITY.Direction = ParameterDirection.Input;
                _SOCIAL_SECURITY.Value = ((SOCIAL_SECURITY == null) ? DBNull.Value : (object)SOCIAL_SECURITY);

                _SYMBOL = _cmdCommand.Parameters.Add("P_SYMBOL", MySqlDbType.VarChar);
                _SYMBOL.Direction = ParameterDirection.Input;
                _SYMBOL.Value = ((SYMBOL == null) ? DBNull.Value : (object)SYMBOL);

                _CRG_CUR_CODE = _cmdCommand.Parameters.Add("P_CRG_CUR_CODE", MySqlDbType.VarChar);
                _CRG_CUR_CODE.Direction = ParameterDirection.Input;
                _CRG_CUR_CODE.Value = CRG_CUR_CODE;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // The parent company ID maps null to DBNull, so clearing it in the caller clears
                // the stored reference.
                _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? (object)CRG_COM_ID.Value : DBNull.Value;

                _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", MySqlDbType.VarChar);
                _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", MySqlDbType.Int32);
                _CRG_CTY_CODE.Direction = ParameterDirection.Input;
                _CRG_CTY_CODE.Value = CRG_CTY_CODE;

                _CRG_ARA_CODE = _cmdCommand.Parameters.Add("P_CRG_ARA_CODE", MySqlDbType.Int32);
                _CRG_ARA_CODE.Direction = ParameterDirection.Input;
                _CRG_ARA_CODE.Value = CRG_ARA_CODE;

                _MAX_NUM_USERS = _cmdCommand.Parameters.Add("P_MAX_NUM_USERS", MySqlDbType.Int32);
                _MAX_NUM_USERS.Direction = ParameterDirection.Input;
                _MAX_NUM_USERS.Value = MAX_NUM_USERS.HasValue ? (object)MAX_NUM_USERS.Value : DBNull.Value;

                _IMS_CUSTOMER_ID = _cmdCommand.Parameters.Add("P_IMS_CUSTOMER_ID", MySqlDbType.Int32);
                _IMS_CUSTOMER_ID.Direction = ParameterDirection.Input;
                // IMS_CUSTOMER_ID is assigned as the nullable itself. MAX_NUM_USERS just above
                // maps null to DBNull explicitly instead.
                _IMS_CUSTOMER_ID.Value = IMS_CUSTOMER_ID;

                _FORGOT_EMAIL_SENDER = _cmdCommand.Parameters.Add("P_FORGOT_EMAIL_SENDER", MySqlDbType.VarChar);
                _FORGOT_EMAIL_SENDER.Direction = ParameterDirection.Input;
                _FORGOT_EMAIL_SENDER.Value = FORGOT_EMAIL_SENDER;

                _FORGOT_EMAIL_SUBJECT = _cmdCommand.Parameters.Add("P_FORGOT_EMAIL_SUBJECT", MySqlDbType.VarChar);
                _FORGOT_EMAIL_SUBJECT.Direction = ParameterDirection.Input;
                _FORGOT_EMAIL_SUBJECT.Value = FORGOT_EMAIL_SUBJECT;

                _CSR_POLICY_ID = _cmdCommand.Parameters.Add("P_CSR_POLICY_ID", MySqlDbType.Int32);
                _CSR_POLICY_ID.Direction = ParameterDirection.Input;
                _CSR_POLICY_ID.Value = CSR_POLICY_ID;

                _DNS_ACTIVATION = _cmdCommand.Parameters.Add("P_DNS_ACTIVATION", MySqlDbType.Int32);
                _DNS_ACTIVATION.Direction = ParameterDirection.Input;
                _DNS_ACTIVATION.Value = DNS_ACTIVATION;

                _IS_DEFAULT_LANDING = _cmdCommand.Parameters.Add("P_IS_DEFAULT_LANDING", MySqlDbType.Int32);
                _IS_DEFAULT_LANDING.Direction = ParameterDirection.Input;
                _IS_DEFAULT_LANDING.Value = IS_DEFAULT_LANDING;

                _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", MySqlDbType.VarChar);
                _MODIFIED_BY.Direction = ParameterDirection.Input;
                _MODIFIED_BY.Value = MODIFIED_BY;

                _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", MySqlDbType.DateTime);
                _MODIFICATION_DATE.Direction = ParameterDirection.Input;
                // The modification time is taken from the caller rather than generated here.
                _MODIFICATION_DATE.Value = MODIFICATION_DATE;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                // At most 200 characters of the procedure's error text are read back.
                _ERR_MSG.Size = 200;
                _ERR_MSG.Value = null;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.ExecuteNonQuery();
                // The connection is closed before the error output is examined. No further
                // database work happens after execution.
                _conConnection.Close();
                //Error Handling
                strMsg = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                // strMsg is a ref argument, so the caller's variable already holds the procedure's
                // text before this check, even when the exception below is thrown. On success that
                // text is "null".
                if (strMsg != null && strMsg != "null")
                {
                    _conConnection.Close();
                    // This throw is inside the try, so the catch below logs it and re-throws with
                    // the logged message. The inner exception passed on is null because this
                    // exception has none.
                    throw new Exception(strMsg.ToString());
                }
            }
            catch (Exception err)
            {
                _conConnection.Close();
                throw new Exception(LogLibrary.WriteErrorLog(err), err.InnerException);
            }
        }// End of Update

        public DataSet LoadPasswordPolicy()
        {
            try
            {
                DataSet dt = new DataSet();

                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        string strMsg = "";
                        //---set command elements
                        _conConnection.ConnectionString = _ConnectionString;
                        //--Setting the SELECT command for Adapter1
                        _dataAdapter = new MySqlDataAdapter();
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        // The procedure takes no inputs. It returns the full set of password
                        // policies, not those of a single company.
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES_GET_ALL_PSWRD_POLICIES";

                        _ERROR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERROR_CODE.Direction = ParameterDirection.Output;
                        // No Size is set on either error output, unlike the 200 and 4000 limits
                        // used in the other methods.
                        _ERROR_CODE.Value = null;

                        _ERROR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERROR_MSG.Direction = ParameterDirection.Output;
                        _ERROR_MSG.Value = null;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // The rows land in a DataSet table named PASSWORD.
                        _dataAdapter.Fill(dt, "PASSWORD");
                        // The error text is checked after Fill, so when the procedure reports an
                        // error the filled data is discarded. As elsewhere, any text other than
                        // "null", including an empty string from a NULL output, is thrown.
                        strMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        //Error handling
                        if (strMsg != null && strMsg != "null")
                        {
                            throw new Exception(strMsg.ToString());
                        }
                        _conConnection.Close();
                        return dt;
                    }
                }
            }
            catch (Exception err)
            {
                _conConnection.Close();
                // The exception is re-thrown with its message and inner exception, without
                // logging.
                throw new Exception(err.Message, err.InnerException);
            }
        }// End of LoadPasswordPolicy

        /// <summary>
        /// Object name: DBPKG_CORE_ORGANIZATIONS_CRG_COMPANIES_INSERT<br></br> 
        /// Inserts a new company and returns the generated ID from P_ID.
        /// </summary>
        public int Insert(int ID, string NAME, string NAME2, string PHONE, string MOBILE, string FAX, string EMAIL, string WEBSITE, string ADDRESS, string ADDRESS2, string CONTACT_PERSON, DateTime DATE_FORMAT, string ACCOUNT_NO, string TAX_NO, string SOCIAL_SECURITY, string SYMBOL, string CRG_CUR_CODE, int? CRG_COM_ID, string CRG_CNT_CODE, int CRG_CTY_CODE, int CRG_ARA_CODE, int? MAX_NUM_USERS, int? IMS_CUSTOMER_ID, string FORGOT_EMAIL_SENDER, string fORGET_EMAIL_SUBJECT, int CSR_POLICY_ID, int DNS_ACTIVATION, int IS_DEFAULT_LANDING, string CREATED_BY, DateTime CREATION_DATE)
        {
            //--[1]-Open Connection
            _conConnection = new MySqlConnection();

            //--[2]-Creating Command object
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        //---set command elements
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_COMPANIES_INSERT";

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        // P_ID is an output only. The generated key comes back through it, and
                        // that key, not the ID argument assigned on the next line, is what the
                        // method returns.
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                        _NAME2.Direction = ParameterDirection.Input; ;
                        // As in Update, the optional text fields map only null to DBNull, while
                        // NAME, PHONE and the code fields are bound as given.
                        _NAME2.Value = (NAME2 == null ? DBNull.Value : (object)NAME2);

                        _PHONE = _cmdCommand.Parameters.Add("P_PHONE", MySqlDbType.VarChar);
                        _PHONE.Direction = ParameterDirection.Input;
                        _PHONE.Value = PHONE;

                        _MOBILE = _cmdCommand.Parameters.Add("P_MOBILE", MySqlDbType.VarChar);
                        _MOBILE.Direction = ParameterDirection.Input;
                        _MOBILE.Value = (MOBILE == null ? DBNull.Value : (object)MOBILE);


                        _FAX = _cmdCommand.Parameters.Add("P_FAX", MySqlDbType.VarChar);
                        _FAX.Direction = ParameterDirection.Input;
                        _FAX.Value = (FAX == null ? DBNull.Value : (object)FAX);

                        _EMAIL = _cmdCommand.Parameters.Add("P_EMAIL", MySqlDbType.VarChar);
                        _EMAIL.Direction = ParameterDirection.Input;
                        _EMAIL.Value = (EMAIL == null ? DBNull.Value : (object)EMAIL);

                        _WEBSITE = _cmdCommand.Parameters.Add("P_WEBSITE", MySqlDbType.VarChar);
                        _WEBSITE.Direction = ParameterDirection.Input;
                        _WEBSITE.Value = (WEBSITE == null ? DBNull.Value : (object)WEBSITE);


                        _ADDRESS = _cmdCommand.Parameters.Add("P_ADDRESS", MySqlDbType.VarChar);
                        _ADDRESS.Direction = ParameterDirection.Input;
                        _ADDRESS.Value = (ADDRESS == null ? DBNull.Value : (object)ADDRESS);

                        _ADDRESS2 = _cmdCommand.Parameters.Add("P_ADDRESS2", MySqlDbType.VarChar);
                        _ADDRESS2.Direction = ParameterDirection.Input;
                        _ADDRESS2.Value = (ADDRESS2 == null ? DBNull.Value : (object)ADDRESS2);

                        _CONTACT_PERSON = _cmdCommand.Parameters.Add("P_CONTACT_PERSON", MySqlDbType.VarChar);
                        _CONTACT_PERSON.Direction = ParameterDirection.Input;
                        _CONTACT_PERSON.Value = (CONTACT_PERSON == null ? DBNull.Value : (object)CONTACT_PERSON);


                        _DATE_FORMAT = _cmdCommand.Parameters.Add("P_DATE_FORMAT", MySqlDbType.DateTime);
                        _DATE_FORMAT.Direction = ParameterDirection.Input;
                        // As in Update, a DATE_FORMAT in year 1900 is stored as NULL, and any
                        // other year is stored as passed.
                        _DATE_FORMAT.Value = (DATE_FORMAT.Year != 1900 ? (object)DATE_FORMAT : DBNull.Value);

                        _ACCOUNT_NO = _cmdCommand.Parameters.Add("P_ACCOUNT_NO", MySqlDbType.VarChar);
                        _ACCOUNT_NO.Direction = ParameterDirection.Input;
                        _ACCOUNT_NO.Value = (ACCOUNT_NO == null ? DBNull.Value : (object)ACCOUNT_NO);

                        _TAX_NO = _cmdCommand.Parameters.Add("P_TAX_NO", MySqlDbType.VarChar);
                        _TAX_NO.Direction = ParameterDirection.Input;
                        _TAX_NO.Value = (TAX_NO == null ? DBNull.Value : (object)TAX_NO);


                        _SOCIAL_SECURITY = _cmdCommand.Parameters.Add("P_SOCIAL_SECURITY", MySqlDbType.VarChar);
                        _SOCIAL_SECURITY.Direction = ParameterDirection.Input;
                        _SOCIAL_SECURITY.Value = (SOCIAL_SECURITY == null ? DBNull.Value : (object)SOCIAL_SECURITY);


                        _SYMBOL = _cmdCommand.Parameters.Add("P_SYMBOL", MySqlDbType.VarChar);
                        _SYMBOL.Direction = ParameterDirection.Input;
                        _SYMBOL.Value = (SYMBOL == null ? DBNull.Value : (object)SYMBOL);

                        _CRG_CUR_CODE = _cmdCommand.Parameters.Add("P_CRG_CUR_CODE", MySqlDbType.VarChar);
                        _CRG_CUR_CODE.Direction = ParameterDirection.Input;
                        _CRG_CUR_CODE.Value = CRG_CUR_CODE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // A null parent company is stored as NULL, which Load later returns as a
                        // null CRG_COM_ID.
                        _CRG_COM_ID.Value = (CRG_COM_ID.HasValue?(object)CRG_COM_ID.Value:DBNull.Value);
                      
                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", MySqlDbType.VarChar);
                        _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = CRG_CNT_CODE;
                      
                        _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", MySqlDbType.Int32);
                        _CRG_CTY_CODE.Direction = ParameterDirection.Input;
                        _CRG_CTY_CODE.Value = CRG_CTY_CODE;
                      
                        _CRG_ARA_CODE = _cmdCommand.Parameters.Add("P_CRG_ARA_CODE", MySqlDbType.Int32);
                        _CRG_ARA_CODE.Direction = ParameterDirection.Input;
                        _CRG_ARA_CODE.Value = CRG_ARA_CODE;
                      
                        _MAX_NUM_USERS = _cmdCommand.Parameters.Add("P_MAX_NUM_USERS", MySqlDbType.Int32);
                        _MAX_NUM_USERS.Direction = ParameterDirection.Input;
                        _MAX_NUM_USERS.Value = (MAX_NUM_USERS.HasValue?(object)MAX_NUM_USERS.Value:DBNull.Value);
                      
                        _IMS_CUSTOMER_ID = _cmdCommand.Parameters.Add("P_IMS_CUSTOMER_ID", MySqlDbType.Int32);
                        _IMS_CUSTOMER_ID.Direction = ParameterDirection.Input;
                        // The nullable is assigned as it stands, without the explicit DBNull
                        // mapping used for MAX_NUM_USERS.
                        _IMS_CUSTOMER_ID.Value = IMS_CUSTOMER_ID;
                      
                        _FORGOT_EMAIL_SENDER = _cmdCommand.Parameters.Add("P_FORGOT_EMAIL_SENDER", MySqlDbType.VarChar);
                        _FORGOT_EMAIL_SENDER.Direction = ParameterDirection.Input;
                        _FORGOT_EMAIL_SENDER.Value = FORGOT_EMAIL_SENDER;
                      
                        _FORGOT_EMAIL_SUBJECT = _cmdCommand.Parameters.Add("P_FORGOT_EMAIL_SUBJECT", MySqlDbType.VarChar);
                        _FORGOT_EMAIL_SUBJECT.Direction = ParameterDirection.Input;
                        // The argument fORGET_EMAIL_SUBJECT feeds the P_FORGOT_EMAIL_SUBJECT
                        // parameter.
                        _FORGOT_EMAIL_SUBJECT.Value = fORGET_EMAIL_SUBJECT;
                      
                        _CSR_POLICY_ID = _cmdCommand.Parameters.Add("P_CSR_POLICY_ID", MySqlDbType.Int32);
                        _CSR_POLICY_ID.Direction = ParameterDirection.Input;
                        _CSR_POLICY_ID.Value = CSR_POLICY_ID;
                      
                        _DNS_ACTIVATION = _cmdCommand.Parameters.Add("P_DNS_ACTIVATION", MySqlDbType.Int32);
                        _DNS_ACTIVATION.Direction = ParameterDirection.Input;
                        _DNS_ACTIVATION.Value = DNS_ACTIVATION;
                      
                        _IS_DEFAULT_LANDING = _cmdCommand.Parameters.Add("P_IS_DEFAULT_LANDING", MySqlDbType.Int32);
                        _IS_DEFAULT_LANDING.Direction = ParameterDirection.Input;
                        _IS_DEFAULT_LANDING.Value = IS_DEFAULT_LANDING;
                      
                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarChar);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CREATED_BY;
                      
                       _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySqlDbType.DateTime);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        // The creation time is supplied by the caller, not generated here.
                        _CREATION_DATE.Value = CREATION_DATE;


                        UtilitiesDAL.ProcessConnection(_conConnection);
                        //--Execute the stored procedure
                        _cmdCommand.ExecuteNonQuery();
                        //--Returning Generated Identity
                        int iReturn = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        // The new key was parsed from P_ID's text just before this close. If P_ID
                        // came back NULL, its text would be empty and Convert.ToInt32 would throw
                        // a FormatException, which reaches the caller through the logging catch.
                        _conConnection.Close();
                        return iReturn;
                    }
                }
            }
            catch (Exception err)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(err), err.InnerException);
            }
        }// End of Insert
        #endregion

        /// <summary>
        /// Set once for each instance when it is constructed. A later change to
        /// UtilitiesDAL.MySQLConnectionString affects only instances created afterwards, and every
        /// method of one instance uses the same value.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.MySQLConnectionString;
    }
}
