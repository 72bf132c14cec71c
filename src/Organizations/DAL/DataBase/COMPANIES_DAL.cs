/*
 * Calls Oracle stored procedures in several packages to search, load, insert, update and delete
 * company rows, read and delete a company image, read company preferences and password policies,
 * and find a user's first page. Every public method builds a fresh connection and command, adds
 * named parameters, prepares the connection through UtilitiesDAL.ProcessConnection, sets
 * BindByName and then executes, so parameters may be added in any order. Results leave by one of
 * four paths: a filled DataSet or DataTable, ref arguments copied from the first reader row or
 * from output parameters, a returned scalar, or an open OracleDataReader that the caller must
 * close. The connection, command, reader, adapter and parameter fields are shared instance state
 * that each call overwrites. Most methods log failures through LogLibrary and rethrow them as a
 * new Exception.
 */
using System;
using System.Web;
using Oracle.DataAccess.Client;
using System.Data;
using System.Data.Common;
using Organizations.DAL.DataBase;
using JalvoTro.DAL;
using OBRITIX.Framework.Common;

namespace Organizations.DAL.DataBase
{
    /// <summary>
    /// Data-access class for company records. Each method assigns new objects to the shared
    /// connection, command and parameter fields before using them, so nothing one call leaves in
    /// those fields is needed by the next. Because the fields are shared, one instance should run
    /// one call at a time: a second call started before the first returns would replace the command
    /// and connection the first is still using.
    /// </summary>
    class COMPANIES_DAL
    {
        #region Private variables
        /// <summary>
        /// Read from UtilitiesDAL once, when the instance is constructed, so a later change to
        /// UtilitiesDAL.OracleConnectionString only reaches instances created after it.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.OracleConnectionString;
        /// <summary>
        /// Output parameter for the error text that Delete and Update read back after execution;
        /// LoadCompanyImage also binds it to P_ERROR_MSG but does not read it.
        /// </summary>
        private OracleParameter _ERR_MSG;
        /// <summary>
        /// Receives the existence flag in CmpanyParentExist; only the exact text "1" counts as true
        /// there.
        /// </summary>
        private OracleParameter _P_EXISTS;
        /// <summary>
        /// Bound to P_ERROR_CODE by LoadCompanyImage and GetCompanyPreferences; LoadPasswordPolicy
        /// and LoadUrlByUserName use _ERROR_CODE for the same parameter name instead.
        /// </summary>
        private OracleParameter _ERR_CODE;
        /// <summary>
        /// Replaced with a new OracleConnection at the start of every method, so it only refers to
        /// the connection of the most recent call.
        /// </summary>
        private OracleConnection _conConnection;
        /// <summary>
        /// Replaced at the start of every method; its Parameters collection therefore starts empty
        /// for each call, which is why the same parameter names can be added again without
        /// clashing.
        /// </summary>
        private OracleCommand _cmdCommand;
        /// <summary>
        /// For LoadCompaniesCanUserAccess and LoadAll this holds the reader handed to the caller,
        /// which stays open until the caller closes it; GetCompanyPreferences and Load close theirs
        /// before returning.
        /// </summary>
        private OracleDataReader _dtrDataReader;
        /// <summary>
        /// Created only by the methods that fill a DataSet or DataTable; its SelectCommand is set
        /// to the current command just before Fill.
        /// </summary>
        private OracleDataAdapter _dataAdapter;
        /// <summary>
        /// Output parameter through which a procedure returns its rows as a ref cursor; Fill or
        /// ExecuteReader reads the rows from it, so its initial value is only a placeholder.
        /// </summary>
        private OracleParameter _RefCursor;
        /// <summary>
        /// This and the following parameter fields are reassigned by every method that binds the
        /// matching procedure argument; after a call, each refers to the parameter object of the
        /// latest call that set it.
        /// </summary>
        private OracleParameter _ID;
        private OracleParameter _NAME;
        private OracleParameter _NAME2;
        private OracleParameter _PHONE;
        private OracleParameter _MOBILE;
        private OracleParameter _FAX;
        private OracleParameter _EMAIL;
        private OracleParameter _WEBSITE;
        private OracleParameter _ADDRESS;
        private OracleParameter _ADDRESS2;
        private OracleParameter _CONTACT_PERSON;
        private OracleParameter _DATE_FORMAT;
        private OracleParameter _ACCOUNT_NO;
        private OracleParameter _TAX_NO;
        private OracleParameter _SOCIAL_SECURITY;
        private OracleParameter _SYMBOL;
        private OracleParameter _CRG_CUR_CODE;
        private OracleParameter _CRG_COM_ID;
        private OracleParameter _CRG_CNT_CODE;
        private OracleParameter _CRG_CTY_CODE;
        private OracleParameter _CRG_ARA_CODE;
        private OracleParameter _PASSWORD_MIN_LENGHT;
        private OracleParameter _PASSWORD_MIN_UPPER;
        private OracleParameter _PASSWORD_MIN_LOWER;
        private OracleParameter _PASSWORD_MIN_DIGITS;
        private OracleParameter _PASSWORD_MIN_SPECIAL;
        private OracleParameter _PASSWORD_EXPIRY_PERIOD;
        private OracleParameter _PASSWORD_LOGIN_ATTEMPTS;
        private OracleParameter _PASSWORD_REPEAT;
        private OracleParameter _MAX_NUM_USERS;
        private OracleParameter _IMS_CUSTOMER_ID;
        private OracleParameter _FORGOT_EMAIL_SENDER;
        private OracleParameter _FORGOT_EMAIL_SUBJECT;
        private OracleParameter _CSR_POLICY_ID;
        private OracleParameter _DNS_ACTIVATION;
        private OracleParameter _IS_DEFAULT_LANDING;
        private OracleParameter _CREATED_BY;
        private OracleParameter _CREATION_DATE;
        private OracleParameter _MODIFIED_BY;
        private OracleParameter _MODIFICATION_DATE;
        /// <summary>
        /// Paired with _ERROR_MSG for LoadPasswordPolicy, LoadUrlByUserName and
        /// GetCompanyPreferences, which bind P_ERROR_CODE and P_ERROR_MSG rather than the P_ERR_MSG
        /// used by Delete and Update.
        /// </summary>
        private OracleParameter _ERROR_CODE;
        private OracleParameter _ERROR_MSG;
        private OracleParameter _CAM_FRM_CODE;
        private OracleParameter _URL;
        /// <summary>
        /// Bound by Load and LoadUrlByUserName; LoadCompaniesCanUserAccess declares its own local
        /// parameter for P_USER_NAME instead.
        /// </summary>
        private OracleParameter _USERNAME;
        /// <summary>
        /// Used as an Int32 input in LoadCompanyImage but as an NVarchar2 output in
        /// LoadUrlByUserName, where its text is parsed into an int afterwards.
        /// </summary>
        private OracleParameter _CAM_APP_ID;
        /// <summary>
        /// Bound under the procedure argument name P_SMU_ID, not a name matching the field.
        /// </summary>
        private OracleParameter _MENU_ID;
        #endregion


        #region consturctor
        /// <summary>
        /// Nothing is set up here; all connection and parameter work happens inside each method
        /// call.
        /// </summary>
        public COMPANIES_DAL()
        {

        }
        #endregion

        #region Public methods
        /// <summary>
        /// Searches companies by optional filters and returns the rows in a DataSet table named
        /// "CRG_COMPANIES". A null iID and a null or empty string for any text filter are sent as
        /// database NULL; for example LoadBySearch(null, "", "555", null) sends a value only in
        /// P_PHONE and NULL in the other three inputs.
        /// </summary>
        public DataSet LoadBySearch(int? iID, string strName, string strPhone, string strCountryCode)
        {
            // New objects for this call; they overwrite whatever an earlier call on this instance
            // left in the fields.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                // The using statement captures the connection object created above and disposes it
                // when the block exits, including on the return below and when an exception leaves
                // the block.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dsDataSet = new DataSet();
                        _dataAdapter = new OracleDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.CRG_COMPANIES_BY_SEARCH";
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        // A nullable with a value is boxed and sent as the int; null becomes
                        // DBNull so the procedure receives NULL rather than 0.
                        _ID.Value = (iID != null) ? iID : Convert.DBNull;
                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.NVarchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        // IsNullOrEmpty here means an empty filter string is sent as NULL, unlike
                        // Insert and Update, which map only null strings.
                        _NAME.Value = (String.IsNullOrEmpty(strName)) ? DBNull.Value : (object)strName;
                        _PHONE = _cmdCommand.Parameters.Add("P_PHONE", OracleDbType.NVarchar2);
                        _PHONE.Direction = ParameterDirection.Input;
                        _PHONE.Value = (String.IsNullOrEmpty(strPhone)) ? DBNull.Value : (object)strPhone;
                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", OracleDbType.NVarchar2);
                        _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = (String.IsNullOrEmpty(strCountryCode)) ? DBNull.Value : (object)strCountryCode;
                        // The ref cursor output carries the result rows; the adapter reads them
                        // from it during Fill.
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        // Prepares the connection through UtilitiesDAL before BindByName is set
                        // and the command runs; every method here keeps this same order.
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // ODP.NET binds parameters by position unless BindByName is true; with it
                        // set, the names decide, so the order of the Add calls above need not
                        // match the procedure's argument order.
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // The rows land in a table named "CRG_COMPANIES" inside the DataSet;
                        // callers look the table up by that name.
                        _dataAdapter.Fill(dsDataSet, "CRG_COMPANIES");
                        _conConnection.Close();
                        return dsDataSet;
                    }
                }
            }
            catch (Exception e)
            {
                // Cleans up, then logs the failure and rethrows. The new exception's message is
                // the text LogLibrary.WriteErrorLog returns, and its inner exception is
                // e.InnerException rather than e itself.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
            finally
            {

            }
        }
        /// <summary>
        /// Deletes one company by ID. An error text reported by the procedure is turned into an
        /// exception, so the method returns normally only when P_ERR_MSG comes back as null or as
        /// the text "null".
        /// </summary>
        public string Delete(int ID)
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
                        _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.CRG_COMPANIES_Delete";
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        // Variable-length output parameters need a Size; 200 characters is the
                        // room given to the message.
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // ToString on the output value gives the text compared below; the text
                        // "null" is what the check treats as no error.
                        var _varError = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        _conConnection.Close();
                        // Any other text is an error: a message "x" makes this throw
                        // Exception("x"), which the catch below logs and wraps, so the caller sees
                        // the logged text with no inner exception.
                        if (_varError != null && _varError != "null")
                        {
                            throw new Exception(_varError.ToString());
                        }
                        // Reached only when no error was reported, so the returned string is the
                        // no-error text, not a message.
                        return _varError;

                    }
                }
            }
            catch (Exception e)
            {
                // Runs for database failures and for the exception thrown above alike; both are
                // logged and rethrown as a new Exception.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
            finally
            {

            }
        }
        /// <summary>
        /// Asks the procedure whether a parent company exists for the given company id and name. It
        /// returns true only when P_EXISTS reads exactly "1": a value of 0, 2 or NULL all give
        /// false.
        /// </summary>
        public bool CmpanyParentExist(int P_COM_ID, string P_NAME)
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
                        _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.CMPANY_PARENT_EXIST";

                        //Input
                        _ID = _cmdCommand.Parameters.Add("P_COM_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = P_COM_ID;

                        //Input
                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        // The name is sent as given, without the null-or-empty to DBNull mapping
                        // that LoadBySearch applies.
                        _NAME.Value = P_NAME;

                        //Output,PARENT COMPANY EXIST
                        _P_EXISTS = _cmdCommand.Parameters.Add("P_EXISTS", OracleDbType.Int32);
                        _P_EXISTS.Direction = ParameterDirection.Output;
                        _P_EXISTS.Value = null;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();

                        // The connection is closed before the flag is read; the result is taken
                        // from the output parameter object, not from the connection.
                        _conConnection.Close();

                        // Equals("1") already yields the bool; Convert.ToBoolean passes it through
                        // unchanged.
                        return Convert.ToBoolean(_cmdCommand.Parameters["P_EXISTS"].Value.ToString().Equals("1"));
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
            finally
            {

            }
        }
        /// <summary>
        /// Returns an open reader over the companies the named user can access, optionally limited
        /// to one company. There are no using blocks because disposing the command or connection
        /// here would end the reader before the caller reads it; the caller must close the reader,
        /// and CommandBehavior.CloseConnection then closes the connection too.
        /// </summary>
        public OracleDataReader LoadCompaniesCanUserAccess(string strName, int? COM_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.GETCompaniesCanUserAccess";
            DbParameter _USER_NAME = _cmdCommand.Parameters.Add("P_USER_NAME", OracleDbType.NVarchar2);
            _USER_NAME.Direction = ParameterDirection.Input;
            // An empty or null user name is sent as NULL; a null COM_ID below is sent as NULL as
            // well.
            _USER_NAME.Value = (String.IsNullOrEmpty(strName)) ? DBNull.Value : (object)strName;
            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = (COM_ID.HasValue) ? COM_ID.Value : Convert.DBNull;
            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
            _RefCursor.Direction = ParameterDirection.Output;
            _RefCursor.Value = null;

            // Only the steps from here on are inside try; an exception while building the
            // parameters above leaves the method unwrapped and without the cleanup below.
            try
            {
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // CloseConnection ties the connection's lifetime to the returned reader.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Cleanup happens only when the connection reached the open state; if the failure
                // came before that, nothing is closed or disposed here.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }
                if ((_dtrDataReader != null))
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // Rethrown without logging: the message of ex is kept and the inner exception is
                // ex.InnerException, not ex.
                throw new Exception(ex.Message, ex.InnerException);
            }
            finally
            {

            }
        }
        /// <summary>
        /// Deletes a company's image through a procedure in the core organizations package. There
        /// are no output parameters to inspect, so only an exception from the database signals
        /// failure.
        /// </summary>
        public void DeleteCompanyImage(int ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_COMPANIES_IMAGE_DELETE";
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
            finally
            {

            }
        }
        /// <summary>
        /// Returns the image rows for one company and application as a DataTable. Both error
        /// outputs are bound with room for 200 characters, but neither is read after Fill, so a
        /// failure is only signalled by an exception.
        /// </summary>
        public DataTable LoadCompanyImage(int Com_ID, int CAM_APP_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataTable dsDataSet = new DataTable();
                        _dataAdapter = new OracleDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.GET_CRG_COMPANIES_IMAGE_BY_ID";
                        // Output parameters are added before the inputs; this works because
                        // BindByName is set before execution.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NVarchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NVarchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = Com_ID;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Fill without a table name writes the ref cursor rows straight into the
                        // DataTable.
                        _dataAdapter.Fill(dsDataSet);
                        _conConnection.Close();
                        return dsDataSet;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
            finally
            {

            }
        }
        /// <summary>
        /// Reads the IGNORE_SINGLE_LEAF preference for one company. CRG_COM_ID is passed by ref but
        /// only read, never written back. If the procedure returns no rows, IGNORE_SINGLE_LEAF
        /// keeps the value the caller passed in.
        /// </summary>
        public void GetCompanyPreferences(ref int? CRG_COM_ID, ref Boolean IGNORE_SINGLE_LEAF)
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
                        _cmdCommand.CommandText = "DBPKG_MULTI_FACTOR_AUTH.GET_COMPANY_PREFERENCES";
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NVarchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        // Room for up to 4000 characters in each error output; neither is read
                        // after execution.
                        _ERR_CODE.Size = 4000;
                        _ERROR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NVarchar2);
                        _ERROR_MSG.Direction = ParameterDirection.Output;
                        _ERROR_MSG.Value = null;
                        _ERROR_MSG.Size = 4000;
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // The nullable is assigned as it is, without the DBNull mapping used for
                        // nullable inputs in other methods.
                        _CRG_COM_ID.Value = CRG_COM_ID;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // CloseConnection makes closing the reader below also close the
                        // connection.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        if ((_dtrDataReader.HasRows))
                        {
                            //Read the value for IGNORE_SINGLE_LEAF to be returned
                            _dtrDataReader.Read();
                            // Only the exact text "0" gives false: a value of 1 gives true, and a
                            // NULL column gives true as well, because DBNull.ToString returns an
                            // empty string, which is not "0". Only the first row is read.
                            IGNORE_SINGLE_LEAF = (_dtrDataReader["IGNORE_SINGLE_LEAF"].ToString() == "0") ? false : true;
                        }
                        // The reader is closed inside the using blocks, so the connection is
                        // released even though the caller never sees the reader.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Unlike most other methods, the wrapping exception here has no inner exception at
                // all; only the text returned by the log call survives.
                throw new Exception(LogLibrary.WriteErrorLog(e));
            }
            finally
            {

            }
        }
        /// <summary>
        /// Inserts a company and returns the new ID that the procedure writes to P_ID. Null
        /// optional strings and nullable ints go as NULL, and a DATE_FORMAT whose year is 1900 goes
        /// as NULL; the other arguments are sent as given.
        /// </summary>
        public int Insert(int ID, string NAME, string NAME2, string PHONE, string MOBILE, string FAX, string EMAIL, string WEBSITE, string ADDRESS, string ADDRESS2, string CONTACT_PERSON, DateTime DATE_FORMAT, string ACCOUNT_NO, string TAX_NO, string SOCIAL_SECURITY, string SYMBOL, string CRG_CUR_CODE, int? CRG_COM_ID, string CRG_CNT_CODE, int CRG_CTY_CODE, int CRG_ARA_CODE, int? MAX_NUM_USERS, int? IMS_CUSTOMER_ID, string FORGOT_EMAIL_SENDER, string fORGET_EMAIL_SUBJECT, int CSR_POLICY_ID, int DNS_ACTIVATION, int IS_DEFAULT_LANDING, string CREATED_BY, DateTime CREATION_DATE)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_COMPANIES_INSERT";
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        // P_ID is output-only, so the ID argument assigned next is not sent as
                        // input; the value read back after execution is the procedure's.
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;
                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.NVarchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;
                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.NVarchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        // Only null maps to NULL for the optional text fields; an empty string is
                        // passed through unchanged, unlike the IsNullOrEmpty check in
                        // LoadBySearch.
                        _NAME2.Value = (NAME2 == null) ? DBNull.Value : (object)NAME2;
                        _PHONE = _cmdCommand.Parameters.Add("P_PHONE", OracleDbType.NVarchar2);
                        _PHONE.Direction = ParameterDirection.Input;
                        // NAME, PHONE, CRG_CUR_CODE, CRG_CNT_CODE, the forgot-email fields and
                        // CREATED_BY are assigned without any null mapping.
                        _PHONE.Value = PHONE;
                        _MOBILE = _cmdCommand.Parameters.Add("P_MOBILE", OracleDbType.NVarchar2);
                        _MOBILE.Direction = ParameterDirection.Input;
                        _MOBILE.Value = (MOBILE == null) ? DBNull.Value : (object)MOBILE;
                        _FAX = _cmdCommand.Parameters.Add("P_FAX", OracleDbType.NVarchar2);
                        _FAX.Direction = ParameterDirection.Input;
                        _FAX.Value = (FAX == null) ? DBNull.Value : (object)FAX;
                        _EMAIL = _cmdCommand.Parameters.Add("P_EMAIL", OracleDbType.NVarchar2);
                        _EMAIL.Direction = ParameterDirection.Input;
                        _EMAIL.Value = (EMAIL == null) ? DBNull.Value : (object)EMAIL;
                        _WEBSITE = _cmdCommand.Parameters.Add("P_WEBSITE", OracleDbType.NVarchar2);
                        _WEBSITE.Direction = ParameterDirection.Input;
                        _WEBSITE.Value = (WEBSITE == null) ? DBNull.Value : (object)WEBSITE;
                        _ADDRESS = _cmdCommand.Parameters.Add("P_ADDRESS", OracleDbType.NVarchar2);
                        _ADDRESS.Direction = ParameterDirection.Input;
                        _ADDRESS.Value = (ADDRESS == null) ? DBNull.Value : (object)ADDRESS;
                        _ADDRESS2 = _cmdCommand.Parameters.Add("P_ADDRESS2", OracleDbType.NVarchar2);
                        _ADDRESS2.Direction = ParameterDirection.Input;
                        _ADDRESS2.Value = (ADDRESS2 == null) ? DBNull.Value : (object)ADDRESS2;
                        _CONTACT_PERSON = _cmdCommand.Parameters.Add("P_CONTACT_PERSON", OracleDbType.NVarchar2);
                        _CONTACT_PERSON.Direction = ParameterDirection.Input;
                        _CONTACT_PERSON.Value = (CONTACT_PERSON == null) ? DBNull.Value : (object)CONTACT_PERSON;
                        _DATE_FORMAT = _cmdCommand.Parameters.Add("P_DATE_FORMAT", OracleDbType.Date);
                        _DATE_FORMAT.Direction = ParameterDirection.Input;
                        // Only the year is tested: any DateTime in year 1900, not just one day of
                        // it, is stored as NULL, while a date in 1901 is sent as given. Load turns
                        // NULL back into the marker date.
                        _DATE_FORMAT.Value = (DATE_FORMAT.Year == 1900) ? Convert.DBNull : (object)DATE_FORMAT;
                        _ACCOUNT_NO = _cmdCommand.Parameters.Add("P_ACCOUNT_NO", OracleDbType.NVarchar2);
                        _ACCOUNT_NO.Direction = ParameterDirection.Input;
                        _ACCOUNT_NO.Value = (ACCOUNT_NO == null) ? DBNull.Value : (object)ACCOUNT_NO;
                        _TAX_NO = _cmdCommand.Parameters.Add("P_TAX_NO", OracleDbType.NVarchar2);
                        _TAX_NO.Direction = ParameterDirection.Input;
                        _TAX_NO.Value = (TAX_NO == null) ? DBNull.Value : (object)TAX_NO;
                        _SOCIAL_SECURITY = _cmdCommand.Parameters.Add("P_SOCIAL_SECURITY", OracleDbType.NVarchar2);
                        _SOCIAL_SECURITY.Direction = ParameterDirection.Input;
                        _SOCIAL_SECURITY.Value = (SOCIAL_SECURITY == null) ? DBNull.Value : (object)SOCIAL_SECURITY;
                        _SYMBOL = _cmdCommand.Parameters.Add("P_SYMBOL", OracleDbType.NVarchar2);
                        _SYMBOL.Direction = ParameterDirection.Input;
                        _SYMBOL.Value = (SYMBOL == null) ? DBNull.Value : (object)SYMBOL;
                        _CRG_CUR_CODE = _cmdCommand.Parameters.Add("P_CRG_CUR_CODE", OracleDbType.NVarchar2);
                        _CRG_CUR_CODE.Direction = ParameterDirection.Input;
                        _CRG_CUR_CODE.Value = CRG_CUR_CODE;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // A null CRG_COM_ID is stored as NULL; any value is sent as a plain int.
                        _CRG_COM_ID.Value = (CRG_COM_ID.HasValue) ? CRG_COM_ID.Value : Convert.DBNull;
                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", OracleDbType.NVarchar2);
                        _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = CRG_CNT_CODE;
                        _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", OracleDbType.Int32);
                        _CRG_CTY_CODE.Direction = ParameterDirection.Input;
                        _CRG_CTY_CODE.Value = CRG_CTY_CODE;
                        _CRG_ARA_CODE = _cmdCommand.Parameters.Add("P_CRG_ARA_CODE", OracleDbType.Int32);
                        _CRG_ARA_CODE.Direction = ParameterDirection.Input;
                        _CRG_ARA_CODE.Value = CRG_ARA_CODE;
                        _MAX_NUM_USERS = _cmdCommand.Parameters.Add("P_MAX_NUM_USERS", OracleDbType.Int32);
                        _MAX_NUM_USERS.Direction = ParameterDirection.Input;
                        // Same nullable mapping as CRG_COM_ID: null becomes NULL.
                        _MAX_NUM_USERS.Value = (MAX_NUM_USERS != null) ? MAX_NUM_USERS.Value : Convert.DBNull;
                        _IMS_CUSTOMER_ID = _cmdCommand.Parameters.Add("P_IMS_CUSTOMER_ID", OracleDbType.Int32);
                        _IMS_CUSTOMER_ID.Direction = ParameterDirection.Input;
                        // Assigned as the nullable itself, without the explicit DBNull mapping
                        // applied to MAX_NUM_USERS just above.
                        _IMS_CUSTOMER_ID.Value = IMS_CUSTOMER_ID;
                        _FORGOT_EMAIL_SENDER = _cmdCommand.Parameters.Add("P_FORGOT_EMAIL_SENDER", OracleDbType.NVarchar2);
                        _FORGOT_EMAIL_SENDER.Direction = ParameterDirection.Input;
                        _FORGOT_EMAIL_SENDER.Value = FORGOT_EMAIL_SENDER;
                        _FORGOT_EMAIL_SUBJECT = _cmdCommand.Parameters.Add("P_FORGOT_EMAIL_SUBJECT", OracleDbType.NVarchar2);
                        _FORGOT_EMAIL_SUBJECT.Direction = ParameterDirection.Input;
                        // The argument named fORGET_EMAIL_SUBJECT feeds the P_FORGOT_EMAIL_SUBJECT
                        // parameter.
                        _FORGOT_EMAIL_SUBJECT.Value = fORGET_EMAIL_SUBJECT;
                        _CSR_POLICY_ID = _cmdCommand.Parameters.Add("P_CSR_POLICY_ID", OracleDbType.Int32);
                        _CSR_POLICY_ID.Direction = ParameterDirection.Input;
                        _CSR_POLICY_ID.Value = CSR_POLICY_ID;
                        _DNS_ACTIVATION = _cmdCommand.Parameters.Add("P_DNS_ACTIVATION", OracleDbType.Int32);
                        _DNS_ACTIVATION.Direction = ParameterDirection.Input;
                        _DNS_ACTIVATION.Value = DNS_ACTIVATION;
                        _IS_DEFAULT_LANDING = _cmdCommand.Parameters.Add("P_IS_DEFAULT_LANDING", OracleDbType.Int32);
                        _IS_DEFAULT_LANDING.Direction = ParameterDirection.Input;
                        _IS_DEFAULT_LANDING.Value = IS_DEFAULT_LANDING;
                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.NVarchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CREATED_BY;
                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        // CREATION_DATE is sent as given, with no year-1900 check.
                        _CREATION_DATE.Value = CREATION_DATE;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The output is turned into text and parsed; text that is not an integer
                        // makes Convert.ToInt32 throw, and the catch below logs and wraps that
                        // failure.
                        var _value = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        _conConnection.Close();
                        return _value;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
            finally
            {

            }
        }
        /// <summary>
        /// Loads one company, chosen by ID and an optional user name, into the ref arguments from
        /// the first row of the ref cursor. If no row comes back, every ref argument keeps the
        /// value the caller passed. NULL handling differs by column: text columns become "",
        /// nullable ints become null, some ints become 0, and ID, CRG_CTY_CODE and CRG_ARA_CODE
        /// must not be NULL.
        /// </summary>
        public void Load(ref string UserName, ref int ID, ref string NAME, ref string NAME2, ref string PHONE, ref string MOBILE, ref string FAX, ref string EMAIL, ref string WEBSITE, ref string ADDRESS, ref string ADDRESS2, ref string CONTACT_PERSON, ref DateTime DATE_FORMAT, ref string ACCOUNT_NO, ref string TAX_NO, ref string SOCIAL_SECURITY, ref string SYMBOL, ref string CRG_CUR_CODE, ref int? CRG_COM_ID, ref string CRG_CNT_CODE, ref int CRG_CTY_CODE, ref int CRG_ARA_CODE, ref int? MAX_NUM_USERS, ref int? IMS_CUSTOMER_ID, ref string FORGOT_EMAIL_SENDER, ref string FORGOT_EMAIL_SUBJECT, ref int CSR_POLICY_ID, ref int DNS_ACTIVATION, ref int IS_DEFAULT_LANDING, ref int SAVE_USER_LOG, ref int PASSWORD_EXPIRY_PERIOD, ref int? PASSWORD_MIN_DIGITS, ref int? PASSWORD_MIN_LENGHT, ref int? PASSWORD_MIN_LOWER, ref int? PASSWORD_MIN_SPECIAL, ref int? PASSWORD_MIN_UPPER, ref int? PASSWORD_REPEAT, ref int? PASSWORD_LOGIN_ATTEMPTS, ref int DETAILED_MENU, ref DateTime? EXPIRY_DATE)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_COMPANIES_Load";
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        // A user name that is null or empty is sent as NULL; otherwise the text is
                        // sent.
                        _USERNAME.Value = (!String.IsNullOrEmpty(UserName)) ? (object)UserName : DBNull.Value;
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // CloseConnection makes the reader's Close below release the connection as
                        // well.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        // Only the first row is read; any further rows are ignored.
                        if ((_dtrDataReader.HasRows))
                        {
                            _dtrDataReader.Read();
                            // The ID argument is overwritten with the value from the row, which is
                            // the same id that was passed unless the procedure returns a different
                            // row.
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            // The direct (string) cast requires the column to be text; NULL is
                            // caught first and becomes "". The same pattern is used for the other
                            // optional text columns.
                            NAME2 = (_dtrDataReader["NAME2"] != DBNull.Value) ? (string)_dtrDataReader["NAME2"] : "";
                            // Convert.ToString turns a NULL into "", so PHONE ends up "" for NULL
                            // just like the cast-based columns.
                            PHONE = Convert.ToString(_dtrDataReader["PHONE"]);
                            MOBILE = (_dtrDataReader["MOBILE"] != DBNull.Value) ? (string)_dtrDataReader["MOBILE"] : "";
                            FAX = (_dtrDataReader["FAX"] != DBNull.Value) ? (string)_dtrDataReader["FAX"] : "";
                            EMAIL = (_dtrDataReader["EMAIL"] != DBNull.Value) ? (string)_dtrDataReader["EMAIL"] : "";
                            WEBSITE = (_dtrDataReader["WEBSITE"] != DBNull.Value) ? (string)_dtrDataReader["WEBSITE"] : "";
                            ADDRESS = (_dtrDataReader["ADDRESS"] != DBNull.Value) ? (string)_dtrDataReader["ADDRESS"] : "";
                            ADDRESS2 = (_dtrDataReader["ADDRESS2"] != DBNull.Value) ? (string)_dtrDataReader["ADDRESS2"] : "";
                            CONTACT_PERSON = (_dtrDataReader["CONTACT_PERSON"] != DBNull.Value) ? (string)_dtrDataReader["CONTACT_PERSON"] : "";
                            // A NULL DATE_FORMAT comes back as the year-1900 "no value" marker
                            // that Insert and Update store as NULL.
                            DATE_FORMAT = (_dtrDataReader["DATE_FORMAT"] == DBNull.Value) ? UtilitiesDAL.SqlBaseDate : Convert.ToDateTime(_dtrDataReader["DATE_FORMAT"]);
                            ACCOUNT_NO = (_dtrDataReader["ACCOUNT_NO"] != DBNull.Value) ? (string)_dtrDataReader["ACCOUNT_NO"] : "";
                            TAX_NO = (_dtrDataReader["TAX_NO"] != DBNull.Value) ? (string)_dtrDataReader["TAX_NO"] : "";
                            SOCIAL_SECURITY = (_dtrDataReader["SOCIAL_SECURITY"] != DBNull.Value) ? (string)_dtrDataReader["SOCIAL_SECURITY"] : "";
                            SYMBOL = (_dtrDataReader["SYMBOL"] != DBNull.Value) ? (string)_dtrDataReader["SYMBOL"] : "";
                            CRG_CUR_CODE = Convert.ToString(_dtrDataReader["CRG_CUR_CODE"]);
                            // NULL is kept distinct here: the ref argument becomes null rather
                            // than 0.
                            if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
                            {
                                CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            }
                            else
                            {
                                CRG_COM_ID = ((int?)null);
                            }
                            // Convert.ToInt32 on a NULL column throws InvalidCastException, so a
                            // NULL CRG_CTY_CODE or CRG_ARA_CODE ends in the catch below, where it
                            // is logged and wrapped.
                            CRG_CNT_CODE = Convert.ToString(_dtrDataReader["CRG_CNT_CODE"]);
                            CRG_CTY_CODE = Convert.ToInt32(_dtrDataReader["CRG_CTY_CODE"]);
                            CRG_ARA_CODE = Convert.ToInt32(_dtrDataReader["CRG_ARA_CODE"]);
                            FORGOT_EMAIL_SENDER = Convert.ToString(_dtrDataReader["FORGOT_EMAIL_SENDER"]);
                            FORGOT_EMAIL_SUBJECT = Convert.ToString(_dtrDataReader["FORGOT_EMAIL_SUBJECT"]);
                            // A NULL becomes (int?)null, and Convert.ToInt32 of a null object
                            // returns 0; a stored 5 gives 5. So for these three settings 0 also
                            // means not set.
                            CSR_POLICY_ID = Convert.ToInt32((_dtrDataReader["CSR_POLICY_ID"] == DBNull.Value) ? (int?)null : Convert.ToInt32(_dtrDataReader["CSR_POLICY_ID"]));
                            DNS_ACTIVATION = Convert.ToInt32((_dtrDataReader["DNS_ACTIVATION"] == DBNull.Value) ? (int?)null : Convert.ToInt32(_dtrDataReader["DNS_ACTIVATION"]));
                            IS_DEFAULT_LANDING = Convert.ToInt32((_dtrDataReader["IS_DEFAULT_LANDING"] == DBNull.Value) ? (int?)null : Convert.ToInt32(_dtrDataReader["IS_DEFAULT_LANDING"]));
                            // These nullable reads keep NULL as null, so 0 and not set stay
                            // distinct, unlike CSR_POLICY_ID above.
                            MAX_NUM_USERS = (_dtrDataReader["MAX_NUM_USERS"] == DBNull.Value) ? (int?)null : Convert.ToInt32(_dtrDataReader["MAX_NUM_USERS"]);
                            IMS_CUSTOMER_ID = (_dtrDataReader["IMS_CUSTOMER_ID"] == DBNull.Value) ? (int?)null : Convert.ToInt32(_dtrDataReader["IMS_CUSTOMER_ID"]);
                            // A NULL becomes the int 0 before conversion, so SAVE_USER_LOG and
                            // PASSWORD_EXPIRY_PERIOD read 0 when unset.
                            SAVE_USER_LOG = Convert.ToInt32((_dtrDataReader["SAVE_USER_LOG"] == DBNull.Value) ? 0 : _dtrDataReader["SAVE_USER_LOG"]);
                            PASSWORD_EXPIRY_PERIOD = Convert.ToInt32((_dtrDataReader["PASSWORD_EXPIRY_PERIOD"] == DBNull.Value) ? 0 : _dtrDataReader["PASSWORD_EXPIRY_PERIOD"]);
                            PASSWORD_MIN_DIGITS = (_dtrDataReader["PASSWORD_MIN_DIGITS"] == DBNull.Value) ? (int?)null : Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_DIGITS"]);
                            PASSWORD_MIN_LENGHT = (_dtrDataReader["PASSWORD_MIN_LENGHT"] == DBNull.Value) ? (int?)null : Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_LENGHT"]);
                            PASSWORD_MIN_LOWER = (_dtrDataReader["PASSWORD_MIN_LOWER"] == DBNull.Value) ? (int?)null : Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_LOWER"]);
                            PASSWORD_MIN_SPECIAL = (_dtrDataReader["PASSWORD_MIN_SPECIAL"] == DBNull.Value) ? (int?)null : Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_SPECIAL"]);
                            PASSWORD_MIN_UPPER = (_dtrDataReader["PASSWORD_MIN_UPPER"] == DBNull.Value) ? (int?)null : Convert.ToInt32(_dtrDataReader["PASSWORD_MIN_UPPER"]);
                            PASSWORD_REPEAT = (_dtrDataReader["PASSWORD_REPEAT"] == DBNull.Value) ? (int?)null : Convert.ToInt32(_dtrDataReader["PASSWORD_REPEAT"]);
                            PASSWORD_LOGIN_ATTEMPTS = (_dtrDataReader["PASSWORD_LOGIN_ATTEMPTS"] == DBNull.Value) ? (int?)null : Convert.ToInt32(_dtrDataReader["PASSWORD_LOGIN_ATTEMPTS"]);
                            // DETAILED_MENU is read from the column IS_DETAILED_MENU and is 0 when
                            // NULL.
                            DETAILED_MENU = Convert.ToInt32((_dtrDataReader["IS_DETAILED_MENU"] == DBNull.Value) ? 0 : _dtrDataReader["IS_DETAILED_MENU"]);
                            // EXPIRY_DATE keeps NULL as null, unlike DATE_FORMAT, which gets the
                            // marker date.
                            EXPIRY_DATE = (_dtrDataReader["EXPIRY_DATE"] == DBNull.Value) ? (DateTime?)null : Convert.ToDateTime(_dtrDataReader["EXPIRY_DATE"]);
                        }
                        // Closing the reader also closes the connection because of
                        // CommandBehavior.CloseConnection.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
            finally
            {

            }
        }
        /// <summary>
        /// Returns an open reader over all companies; the caller must close it, which closes the
        /// connection too. All setup sits inside try, so any failure goes through the cleanup
        /// below.
        /// </summary>
        public OracleDataReader LoadAll()
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_COMPANIES_Load_All";
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // CloseConnection hands the connection's lifetime to the caller through the
                // returned reader.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Closes and disposes only when the connection reached the open state.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }
                if ((_dtrDataReader != null))
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // Rethrown without logging, keeping ex's message and its inner exception.
                throw new Exception(ex.Message, ex.InnerException);
            }
            finally
            {

            }
        }
        /// <summary>
        /// Updates a company using the same null mapping as Insert, plus the modifying user and
        /// time. The procedure's P_ERR_MSG is copied into strMsg before any check, so the caller's
        /// variable holds the message even when the method then throws.
        /// </summary>
        public void Update(int ID, string NAME, string NAME2, string PHONE, string MOBILE, string FAX, string EMAIL, string WEBSITE, string ADDRESS, string ADDRESS2, string CONTACT_PERSON, DateTime DATE_FORMAT, string ACCOUNT_NO, string TAX_NO, string SOCIAL_SECURITY, string SYMBOL, string CRG_CUR_CODE, int? CRG_COM_ID, string CRG_CNT_CODE, int CRG_CTY_CODE, int CRG_ARA_CODE, int? MAX_NUM_USERS, int? IMS_CUSTOMER_ID, string FORGOT_EMAIL_SENDER, string FORGOT_EMAIL_SUBJECT, int CSR_POLICY_ID, int DNS_ACTIVATION, int IS_DEFAULT_LANDING, string MODIFIED_BY, DateTime MODIFICATION_DATE, ref string strMsg)
        {
            // This method uses no using blocks; the connection is closed explicitly on each path
            // instead.
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_COMPANIES_Update";
                _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = ID;
                _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.NVarchar2);
                _NAME.Direction = ParameterDirection.Input;
                _NAME.Value = NAME;
                _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.NVarchar2);
                _NAME2.Direction = ParameterDirection.Input;
                _NAME2.Value = (NAME2 == null) ? DBNull.Value : (object)NAME2;
                _PHONE = _cmdCommand.Parameters.Add("P_PHONE", OracleDbType.NVarchar2);
                _PHONE.Direction = ParameterDirection.Input;
                _PHONE.Value = PHONE;
                _MOBILE = _cmdCommand.Parameters.Add("P_MOBILE", OracleDbType.NVarchar2);
                _MOBILE.Direction = ParameterDirection.Input;
                _MOBILE.Value = (MOBILE == null) ? DBNull.Value : (object)MOBILE;
                _FAX = _cmdCommand.Parameters.Add("P_FAX", OracleDbType.NVarchar2);
                _FAX.Direction = ParameterDirection.Input;
                _FAX.Value = (FAX == null) ? DBNull.Value : (object)FAX;
                _EMAIL = _cmdCommand.Parameters.Add("P_EMAIL", OracleDbType.NVarchar2);
                _EMAIL.Direction = ParameterDirection.Input;
                _EMAIL.Value = (EMAIL == null) ? DBNull.Value : (object)EMAIL;
                _WEBSITE = _cmdCommand.Parameters.Add("P_WEBSITE", OracleDbType.NVarchar2);
                _WEBSITE.Direction = ParameterDirection.Input;
                _WEBSITE.Value = (WEBSITE == null) ? DBNull.Value : (object)WEBSITE;
                _ADDRESS = _cmdCommand.Parameters.Add("P_ADDRESS", OracleDbType.NVarchar2);
                _ADDRESS.Direction = ParameterDirection.Input;
                _ADDRESS.Value = (ADDRESS == null) ? DBNull.Value : (object)ADDRESS;
                _ADDRESS2 = _cmdCommand.Parameters.Add("P_ADDRESS2", OracleDbType.NVarchar2);
                _ADDRESS2.Direction = ParameterDirection.Input;
                _ADDRESS2.Value = (ADDRESS2 == null) ? DBNull.Value : (object)ADDRESS2;
                _CONTACT_PERSON = _cmdCommand.Parameters.Add("P_CONTACT_PERSON", OracleDbType.NVarchar2);
                _CONTACT_PERSON.Direction = ParameterDirection.Input;
                _CONTACT_PERSON.Value = (CONTACT_PERSON == null) ? DBNull.Value : (object)CONTACT_PERSON;
                _DATE_FORMAT = _cmdCommand.Parameters.Add("P_DATE_FORMAT", OracleDbType.Date);
                _DATE_FORMAT.Direction = ParameterDirection.Input;
                // Same rule as Insert: any date in year 1900 is stored as NULL.
                _DATE_FORMAT.Value = (DATE_FORMAT.Year == 1900) ? Convert.DBNull : (object)DATE_FORMAT;
                _ACCOUNT_NO = _cmdCommand.Parameters.Add("P_ACCOUNT_NO", OracleDbType.NVarchar2);
                _ACCOUNT_NO.Direction = ParameterDirection.Input;
                _ACCOUNT_NO.Value = (ACCOUNT_NO == null) ? DBNull.Value : (object)ACCOUNT_NO;
                _TAX_NO = _cmdCommand.Parameters.Add("P_TAX_NO", OracleDbType.NVarchar2);
                _TAX_NO.Direction = ParameterDirection.Input;
                _TAX_NO.Value = (TAX_NO == null) ? DBNull.Value : (object)TAX_NO;
                _SOCIAL_SECURITY = _cmdCommand.Parameters.Add("P_SOCIAL_SECURITY", OracleDbType.NVarchar2);
                _SOCIAL_SECURITY.Direction = ParameterDirection.Input;
                _SOCIAL_SECURITY.Value = (SOCIAL_SECURITY == null) ? DBNull.Value : (object)SOCIAL_SECURITY;
                _SYMBOL = _cmdCommand.Parameters.Add("P_SYMBOL", OracleDbType.NVarchar2);
                _SYMBOL.Direction = ParameterDirection.Input;
                _SYMBOL.Value = (SYMBOL == null) ? DBNull.Value : (object)SYMBOL;
                _CRG_CUR_CODE = _cmdCommand.Parameters.Add("P_CRG_CUR_CODE", OracleDbType.NVarchar2);
                _CRG_CUR_CODE.Direction = ParameterDirection.Input;
                _CRG_CUR_CODE.Value = CRG_CUR_CODE;
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = (CRG_COM_ID.HasValue) ? CRG_COM_ID.Value : Convert.DBNull;
                _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", OracleDbType.NVarchar2);
                _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                _CRG_CNT_CODE.Value = CRG_CNT_CODE;
                _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", OracleDbType.Int32);
                _CRG_CTY_CODE.Direction = ParameterDirection.Input;
                _CRG_CTY_CODE.Value = CRG_CTY_CODE;
                _CRG_ARA_CODE = _cmdCommand.Parameters.Add("P_CRG_ARA_CODE", OracleDbType.Int32);
                _CRG_ARA_CODE.Direction = ParameterDirection.Input;
                _CRG_ARA_CODE.Value = CRG_ARA_CODE;
                _MAX_NUM_USERS = _cmdCommand.Parameters.Add("P_MAX_NUM_USERS", OracleDbType.Int32);
                _MAX_NUM_USERS.Direction = ParameterDirection.Input;
                _MAX_NUM_USERS.Value = (MAX_NUM_USERS != null) ? MAX_NUM_USERS.Value : Convert.DBNull;
                _IMS_CUSTOMER_ID = _cmdCommand.Parameters.Add("P_IMS_CUSTOMER_ID", OracleDbType.Int32);
                _IMS_CUSTOMER_ID.Direction = ParameterDirection.Input;
                _IMS_CUSTOMER_ID.Value = IMS_CUSTOMER_ID;
                _FORGOT_EMAIL_SENDER = _cmdCommand.Parameters.Add("P_FORGOT_EMAIL_SENDER", OracleDbType.NVarchar2);
                _FORGOT_EMAIL_SENDER.Direction = ParameterDirection.Input;
                _FORGOT_EMAIL_SENDER.Value = FORGOT_EMAIL_SENDER;
                _FORGOT_EMAIL_SUBJECT = _cmdCommand.Parameters.Add("P_FORGOT_EMAIL_SUBJECT", OracleDbType.NVarchar2);
                _FORGOT_EMAIL_SUBJECT.Direction = ParameterDirection.Input;
                _FORGOT_EMAIL_SUBJECT.Value = FORGOT_EMAIL_SUBJECT;
                _CSR_POLICY_ID = _cmdCommand.Parameters.Add("P_CSR_POLICY_ID", OracleDbType.Int32);
                _CSR_POLICY_ID.Direction = ParameterDirection.Input;
                _CSR_POLICY_ID.Value = CSR_POLICY_ID;
                _DNS_ACTIVATION = _cmdCommand.Parameters.Add("P_DNS_ACTIVATION", OracleDbType.Int32);
                _DNS_ACTIVATION.Direction = ParameterDirection.Input;
                _DNS_ACTIVATION.Value = DNS_ACTIVATION;
                _IS_DEFAULT_LANDING = _cmdCommand.Parameters.Add("P_IS_DEFAULT_LANDING", OracleDbType.Int32);
                _IS_DEFAULT_LANDING.Direction = ParameterDirection.Input;
                _IS_DEFAULT_LANDING.Value = IS_DEFAULT_LANDING;
                _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", OracleDbType.NVarchar2);
                _MODIFIED_BY.Direction = ParameterDirection.Input;
                _MODIFIED_BY.Value = MODIFIED_BY;
                _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", OracleDbType.Date);
                _MODIFICATION_DATE.Direction = ParameterDirection.Input;
                // MODIFICATION_DATE is sent as given, with no year-1900 check.
                _MODIFICATION_DATE.Value = MODIFICATION_DATE;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                // Room for up to 200 characters of error text.
                _ERR_MSG.Size = 200;
                _ERR_MSG.Value = null;
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _cmdCommand.ExecuteNonQuery();
                _conConnection.Close();
                // Read after Close from the output parameter object.
                strMsg = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                // Text other than "null" is a reported error: a message "x" sets strMsg to "x" and
                // throws, and the catch below logs it and rethrows with no inner exception.
                if (strMsg != null && strMsg != "null")
                {
                    _conConnection.Close();
                    throw new Exception(strMsg.ToString());
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                // Both database failures and the reported error are logged and rethrown as a new
                // Exception.
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
            finally
            {

            }
        }
        /// <summary>
        /// Returns all password policies in a DataSet table named "PASSWORD". After Fill the
        /// procedure's P_ERROR_MSG is checked, and any text other than "null" becomes an exception
        /// rethrown with the same message, without logging.
        /// </summary>
        public DataSet LoadPasswordPolicy()
        {
            try
            {
                DataSet dsDataSet = new DataSet();
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        string strErrorMsg = "";
                        //Initializing the connection string
                        _conConnection.ConnectionString = _ConnectionString;
                        //Initializing data adapter
                        _dataAdapter = new OracleDataAdapter();

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_SECURITY_POLICIES.GET_ALL_PSWRD_POLICIES";
                        _ERROR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NVarchar2);
                        _ERROR_CODE.Direction = ParameterDirection.Output;
                        _ERROR_CODE.Value = null;
                        _ERROR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NVarchar2);
                        _ERROR_MSG.Direction = ParameterDirection.Output;
                        _ERROR_MSG.Value = null;
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Rows are filled first and the error output checked afterwards; if an
                        // error is reported the filled DataSet is discarded, because the method
                        // throws instead of returning it.
                        _dataAdapter.Fill(dsDataSet, "PASSWORD");
                        strErrorMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (strErrorMsg != null && strErrorMsg != "null")
                        {
                            // Caught by this method's own catch, which rethrows with the same
                            // message.
                            throw new Exception(strErrorMsg.ToString());
                        }
                        _conConnection.Close();
                        return dsDataSet;
                    }
                }
            }
            catch (Exception e)
            {
                _conConnection.Close();
                // Not logged; the message passes through unchanged, with e.InnerException as the
                // inner exception.
                throw new Exception(e.Message, e.InnerException);
            }
            finally
            {

            }
        }
        /// <summary>
        /// Asks the procedure for a user's first page within a company and copies the results into
        /// the ref arguments. UserName and COM_ID are only read. MenuID and AppID change only when
        /// the procedure returns a value for them; CamFrmCode and URL are always overwritten.
        /// </summary>
        public void LoadUrlByUserName(ref string UserName, ref string CamFrmCode, ref string URL, ref int MenuID, ref int AppID, ref int COM_ID)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.GET_FIRST_PAGE";
                        _ERROR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NVarchar2);
                        _ERROR_CODE.Direction = ParameterDirection.Output;
                        _ERROR_CODE.Value = null;
                        // Room for up to 4000 characters in each text output.
                        _ERROR_CODE.Size = 4000;
                        _ERROR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NVarchar2);
                        _ERROR_MSG.Direction = ParameterDirection.Output;
                        _ERROR_MSG.Value = null;
                        _ERROR_MSG.Size = 4000;
                        _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", OracleDbType.NVarchar2);
                        _CAM_FRM_CODE.Direction = ParameterDirection.Output;
                        _CAM_FRM_CODE.Value = null;
                        _CAM_FRM_CODE.Size = 4000;
                        _URL = _cmdCommand.Parameters.Add("P_URL", OracleDbType.NVarchar2);
                        _URL.Direction = ParameterDirection.Output;
                        _URL.Value = null;
                        _URL.Size = 4000;
                        // The menu id comes back as text under P_SMU_ID and is parsed into an int
                        // below; P_CAM_APP_ID is handled the same way.
                        _MENU_ID = _cmdCommand.Parameters.Add("P_SMU_ID", OracleDbType.NVarchar2);
                        _MENU_ID.Direction = ParameterDirection.Output;
                        _MENU_ID.Value = null;
                        _MENU_ID.Size = 4000;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.NVarchar2);
                        _CAM_APP_ID.Direction = ParameterDirection.Output;
                        _CAM_APP_ID.Value = null;
                        _CAM_APP_ID.Size = 4000;
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = UserName;
                        _USERNAME.Size = 4000;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // These two are not checked against the "null" text, so they receive
                        // whatever ToString gives for the output value.
                        CamFrmCode = _cmdCommand.Parameters["P_CAM_FRM_CODE"].Value.ToString();
                        URL = _cmdCommand.Parameters["P_URL"].Value.ToString();
                        var menuId = _cmdCommand.Parameters["P_SMU_ID"].Value.ToString();
                        var appId = _cmdCommand.Parameters["P_CAM_APP_ID"].Value.ToString();
                        // A returned "12" sets MenuID to 12; the text "null" leaves MenuID as the
                        // caller passed it; text that is not an integer makes Convert.ToInt32
                        // throw into the catch below.
                        if (menuId != null && menuId != "null")
                        {
                            MenuID = Convert.ToInt32(_cmdCommand.Parameters["P_SMU_ID"].Value.ToString());
                        }
                        // Same rule as MenuID: AppID changes only when a value came back.
                        if (appId != null && appId != "null")
                        {
                            AppID = Convert.ToInt32(_cmdCommand.Parameters["P_CAM_APP_ID"].Value.ToString());
                        }
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                // Not logged; the message and inner exception of ex are passed on.
                throw new Exception(ex.Message, ex.InnerException);
            }
            finally
            {

            }
        }
        #endregion
    }
}
