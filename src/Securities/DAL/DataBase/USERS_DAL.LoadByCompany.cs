/*
 * Reads one user record from Oracle through stored procedures in the DBPKG_CORE_SECURITY package
 * and copies its columns into the caller's ref arguments. LoadByCompany looks the user up by
 * username and company id. Load looks the user up by username alone and fills a smaller set of
 * fields. Both methods put a new connection and command into the class's instance fields, bind
 * parameters by name, open a reader over the returned ref cursor and map only its first row; when
 * the cursor is empty, every ref argument keeps the value the caller passed in. Database NULLs
 * become empty strings, null, zero or -1 depending on the field, and any failure is logged and
 * rethrown as a new exception.
 */
using System;
using System.Web;
using System.Data;
using JalvoTro;
using JalvoTro.DAL;
using Oracle.DataAccess.Client;

namespace Securities.DAL.DataBase
{
    public partial class USERS_DAL
    {
         /// <summary>
         /// Finds the user matching both USERNAME and CRG_COM_ID. These two ref arguments are read
         /// as inputs and then overwritten from the row, so callers must fill them in before the
         /// call and read every result from the ref arguments afterwards.
         /// </summary>
         public void LoadByCompany(ref string USERNAME, ref string NAME, ref string NAME2, ref string SHORT_NAME, ref DateTime EFFECTIVE_DATE, ref DateTime EXPIRY_DATE, ref int STATUS, ref DateTime STATUS_DATE, ref string IP_ADDRESS, ref string PASSWORD, ref string PATH, ref string DEFAULT_IP_ADDRESS, ref int CRG_COM_ID, ref string EMAIL, ref int FAILED_LOGIN_ATTEMPTS, ref DateTime? BIRTH_DATE, ref string PICTURE,
 ref int UI_THEME, ref int DEFAULT_LANGUAGE, ref string DESCRIPTION, ref int CRG_BRN_ID, ref string MOBILE, ref int? MAX_NO_OF_SESSION,  ref  int? USER_TYPE, ref int IS_DEFAULT_LANDING, ref string FORGOT_EMAIL_BODY,ref  string FORGOT_EMAIL_SENDER, ref string FORGOT_EMAIL_SUBJECT, ref int Prof_ID, ref int? RESET_LOCKOUT, ref int? CHANNEL, ref int CSR_PROF_ID, ref DateTime? LOCKED_UNTIL, ref int IS_EXTERNAL_USER, ref int? CREDIT_USER_LIMIT, ref int? DEBIT_USER_LIMIT, ref int GROUP_TYPE,
 ref int? IS_ADMIN_CLOUD, ref int? IS_CLOUD_USER, ref int IS_PORTAL, ref int DO_SYSTEM_TOUR, ref int? DEFAULT_PAGE_SMU_ID, ref int? DEFAULT_PAGE_APP_ID)
        {
            // Each call creates its own connection and command in these instance fields. The using
            // blocks below dispose them when the call ends, whether it succeeds or throws.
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
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_LOAD_OVER";

                        // ODP.NET needs a Size on an output VARCHAR2 so it can allocate the buffer
                        // the procedure writes into. 4000 is the usual SQL limit for that type.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        // The procedure returns its result set through this ref cursor.
                        // ExecuteReader below exposes the cursor's rows as the reader's rows.
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;

                        // The company id is sent as an Int32 alongside the username; the procedure
                        // receives both as lookup keys.
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;



                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // With BindByName, ODP.NET matches these parameters to the procedure's
                        // arguments by name. Without it they would bind by position, and the order
                        // of the Add calls above would have to match the procedure's signature.
                        _cmdCommand.BindByName = true;
                        // CommandBehavior.CloseConnection ties the connection to the reader, so
                        // closing the reader also closes the connection.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        // When no user matches, this block is skipped and all ref arguments come
                        // back exactly as passed. A miss can only be detected by checking values
                        // the caller set beforehand.
                        if (_dtrDataReader.HasRows)
                        {
                            // Only the first row is read; any further rows in the cursor are
                            // ignored.
                            _dtrDataReader.Read();

                            // Convert.ToString turns DBNull into an empty string, so USERNAME,
                            // NAME, IP_ADDRESS and PASSWORD never come back null.
                            USERNAME = Convert.ToString(_dtrDataReader["USERNAME"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            // The DBNull check runs before the (string) cast, because casting
                            // DBNull to string would throw. A NULL NAME2 therefore becomes "".
                            NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                            SHORT_NAME = _dtrDataReader["SHORT_NAME"] != DBNull.Value ? (string)_dtrDataReader["SHORT_NAME"] : "";
                            // Convert.ToDateTime and Convert.ToInt32 throw on DBNull. Columns read
                            // this way without a DBNull check must be non-null in the row, or the
                            // whole load fails and goes to the catch block.
                            EFFECTIVE_DATE = Convert.ToDateTime(_dtrDataReader["EFFECTIVE_DATE"]);
                            EXPIRY_DATE = Convert.ToDateTime(_dtrDataReader["EXPIRY_DATE"]);
                            STATUS = Convert.ToInt32(_dtrDataReader["STATUS"]);
                            STATUS_DATE = Convert.ToDateTime(_dtrDataReader["STATUS_DATE"]);
                            IP_ADDRESS = Convert.ToString(_dtrDataReader["IP_ADDRESS"]);
                            PASSWORD = Convert.ToString(_dtrDataReader["PASSWORD"]);
                            PATH = _dtrDataReader["PATH"] != DBNull.Value ? (string)_dtrDataReader["PATH"] : "";
                            DEFAULT_IP_ADDRESS = _dtrDataReader["DEFAULT_IP_ADDRESS"] != DBNull.Value ? (string)_dtrDataReader["DEFAULT_IP_ADDRESS"] : "";
                            CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            EMAIL = _dtrDataReader["EMAIL"] != DBNull.Value ? (string)_dtrDataReader["EMAIL"] : "";
                            FAILED_LOGIN_ATTEMPTS = Convert.ToInt32(_dtrDataReader["FAILED_LOGIN_ATTEMPTS"]);
                            // Nullable columns such as BIRTH_DATE map NULL to C# null rather than
                            // to a default value.
                            BIRTH_DATE = _dtrDataReader["BIRTH_DATE"] == DBNull.Value ? null : (DateTime?)Convert.ToDateTime(_dtrDataReader["BIRTH_DATE"]);
                            PICTURE = _dtrDataReader["PICTURE"] != DBNull.Value ? (string)_dtrDataReader["PICTURE"] : "";
                            UI_THEME = Convert.ToInt32(_dtrDataReader["UI_THEME"]);
                            DEFAULT_LANGUAGE = Convert.ToInt32(_dtrDataReader["DEFAULT_LANGUAGE"]);
                            DESCRIPTION = _dtrDataReader["DESCRIPTION"] != DBNull.Value ? (string)_dtrDataReader["DESCRIPTION"] : "";
                            CRG_BRN_ID = Convert.ToInt32(_dtrDataReader["CRG_BRN_ID"]);
                            MOBILE = _dtrDataReader["MOBILE"] != DBNull.Value ? (string)_dtrDataReader["MOBILE"] : "";
                            // CHANNEL uses -1, not null, for a NULL column. Otherwise the value is
                            // parsed from its string form, so a stored 3 becomes 3.
                            CHANNEL = _dtrDataReader["CHANNEL"] != DBNull.Value ? int.Parse(_dtrDataReader["CHANNEL"].ToString()) : -1;
                            MAX_NO_OF_SESSION = _dtrDataReader["MAX_NO_OF_SESSION"] == DBNull.Value ? null : (int?)Convert.ToInt32(_dtrDataReader["MAX_NO_OF_SESSION"]);
                            USER_TYPE = _dtrDataReader["USER_TYPE"] == DBNull.Value ? null : (int?)Convert.ToInt32(_dtrDataReader["USER_TYPE"]);
                            IS_DEFAULT_LANDING = Convert.ToInt32(_dtrDataReader["IS_DEFAULT_LANDING"]);
                            FORGOT_EMAIL_SENDER = Convert.ToString(_dtrDataReader["FORGOT_EMAIL_SENDER"]);
                            FORGOT_EMAIL_SUBJECT = Convert.ToString(_dtrDataReader["FORGOT_EMAIL_SUBJECT"]);
                            // The PROFILE_ID column fills the Prof_ID argument.
                            Prof_ID = Convert.ToInt32(_dtrDataReader["PROFILE_ID"]);
                            RESET_LOCKOUT = _dtrDataReader["RESET_LOCKOUT"] == DBNull.Value ? null : (int?)Convert.ToInt32(_dtrDataReader["RESET_LOCKOUT"]);
                            LOCKED_UNTIL = _dtrDataReader["LOCKED_UNTIL"] == DBNull.Value ? null : (DateTime?)Convert.ToDateTime(_dtrDataReader["LOCKED_UNTIL"]);
                            IS_EXTERNAL_USER = Convert.ToInt32(_dtrDataReader["IS_EXTERNAL_USER"]);
                            CREDIT_USER_LIMIT = _dtrDataReader["CREDIT_USER_LIMIT"] == DBNull.Value ? null : (int?)Convert.ToInt32(_dtrDataReader["CREDIT_USER_LIMIT"]);
                            DEBIT_USER_LIMIT = _dtrDataReader["DEBIT_USER_LIMIT"] == DBNull.Value ? null : (int?)Convert.ToInt32(_dtrDataReader["DEBIT_USER_LIMIT"]);
                            // GROUP_TYPE, IS_PORTAL and DO_SYSTEM_TOUR fall back to 0 on NULL. A
                            // plain Convert.ToInt32 would throw instead.
                            GROUP_TYPE = _dtrDataReader["GROUP_TYPE"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["GROUP_TYPE"]) : 0;
                            // The IS_CLOUD_ADMIN column fills the IS_ADMIN_CLOUD argument; the two
                            // names put the words in different orders.
                            IS_ADMIN_CLOUD = _dtrDataReader["IS_CLOUD_ADMIN"] == DBNull.Value ? null : (int?)Convert.ToInt32(_dtrDataReader["IS_CLOUD_ADMIN"]);
                            IS_CLOUD_USER = _dtrDataReader["IS_CLOUD_USER"] == DBNull.Value ? null : (int?)Convert.ToInt32(_dtrDataReader["IS_CLOUD_USER"]);
                            IS_PORTAL = _dtrDataReader["IS_PORTAL"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["IS_PORTAL"]) : 0;
                            DO_SYSTEM_TOUR = _dtrDataReader["DO_SYSTEM_TOUR"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["DO_SYSTEM_TOUR"]) : 0;
                            // Although DEFAULT_PAGE_SMU_ID and DEFAULT_PAGE_APP_ID are nullable, a
                            // NULL column gives 0 here, not null. Callers see 0 when no default
                            // page is stored.
                            DEFAULT_PAGE_SMU_ID = _dtrDataReader["DEFAULT_PAGE_SMU_ID"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["DEFAULT_PAGE_SMU_ID"]) : 0;
                            DEFAULT_PAGE_APP_ID = _dtrDataReader["DEFAULT_PAGE_APP_ID"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["DEFAULT_PAGE_APP_ID"]) : 0;
                        }

                        // The reader is closed before the connection. Because of CloseConnection,
                        // this step alone already closes the connection.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();

                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();

                // The message of the new exception is whatever WriteErrorLog returns for ex. Its
                // inner exception is ex.InnerException, not ex itself, and may be null when ex
                // wrapped nothing.
                throw (new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException));
            }
        }

         /// <summary>
         /// Maps the user row the same way as LoadByCompany, but finds the user by USERNAME alone
         /// through CSR_USERS_Load and binds no error-code outputs. CRG_COM_ID is only an output
         /// here, filled from the row. IS_CLOUD_USER and the default-page fields are not part of
         /// this result.
         /// </summary>
         public void Load(ref string USERNAME, ref string NAME, ref string NAME2, ref string SHORT_NAME, ref DateTime EFFECTIVE_DATE, ref DateTime EXPIRY_DATE, ref int STATUS, ref DateTime STATUS_DATE, ref string IP_ADDRESS, ref string PASSWORD, ref string PATH, ref string DEFAULT_IP_ADDRESS, ref int CRG_COM_ID, ref string EMAIL, ref int FAILED_LOGIN_ATTEMPTS, ref DateTime? BIRTH_DATE,
        ref string PICTURE, ref int UI_THEME, ref int DEFAULT_LANGUAGE, ref string DESCRIPTION, ref int CRG_BRN_ID, ref string MOBILE, ref int? MAX_NO_OF_SESSION, ref int? USER_TYPE, ref int IS_DEFAULT_LANDING, ref string FORGOT_EMAIL_BODY,
         ref string FORGOT_EMAIL_SENDER,  ref string FORGOT_EMAIL_SUBJECT, ref int Prof_ID, ref int? RESET_LOCKOUT, ref int? CHANNEL, ref int CSR_PROF_ID, ref DateTime? LOCKED_UNTIL, ref int IS_EXTERNAL_USER, ref int? CREDIT_USER_LIMIT, ref int? DEBIT_USER_LIMIT, ref int GROUP_TYPE, ref int? IS_ADMIN_CLOUD, ref int IS_PORTAL, ref int DO_SYSTEM_TOUR)
        {
            // As in LoadByCompany, each call creates its own connection and command, and the using
            // blocks dispose them when the call ends.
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
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_Load";

                        // Only the username and the ref cursor are bound. Because BindByName is
                        // set below, the order of these two Add calls does not matter.
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;
                        
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                      
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // CloseConnection makes closing the reader also close the connection.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        // An unknown username skips this block and leaves every ref argument as
                        // the caller passed it.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();

                            // As above, Convert.ToString yields "" for NULL, while Convert.ToInt32
                            // and Convert.ToDateTime without a DBNull check throw on NULL and
                            // abort the load.
                            USERNAME = Convert.ToString(_dtrDataReader["USERNAME"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                            SHORT_NAME = _dtrDataReader["SHORT_NAME"] != DBNull.Value ? (string)_dtrDataReader["SHORT_NAME"] : "";
                            EFFECTIVE_DATE = Convert.ToDateTime(_dtrDataReader["EFFECTIVE_DATE"]);
                            EXPIRY_DATE = Convert.ToDateTime(_dtrDataReader["EXPIRY_DATE"]);
                            STATUS = Convert.ToInt32(_dtrDataReader["STATUS"]);
                            STATUS_DATE = Convert.ToDateTime(_dtrDataReader["STATUS_DATE"]);
                            IP_ADDRESS = Convert.ToString(_dtrDataReader["IP_ADDRESS"]);
                            PASSWORD = Convert.ToString(_dtrDataReader["PASSWORD"]);
                            PATH = _dtrDataReader["PATH"] != DBNull.Value ? (string)_dtrDataReader["PATH"] : "";
                            DEFAULT_IP_ADDRESS = _dtrDataReader["DEFAULT_IP_ADDRESS"] != DBNull.Value ? (string)_dtrDataReader["DEFAULT_IP_ADDRESS"] : "";
                            CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            EMAIL = _dtrDataReader["EMAIL"] != DBNull.Value ? (string)_dtrDataReader["EMAIL"] : "";
                            FAILED_LOGIN_ATTEMPTS = Convert.ToInt32(_dtrDataReader["FAILED_LOGIN_ATTEMPTS"]);
                            BIRTH_DATE = _dtrDataReader["BIRTH_DATE"] == DBNull.Value ? null : (DateTime?)Convert.ToDateTime(_dtrDataReader["BIRTH_DATE"]);
                            PICTURE = _dtrDataReader["PICTURE"] != DBNull.Value ? (string)_dtrDataReader["PICTURE"] : "";
                            UI_THEME = Convert.ToInt32(_dtrDataReader["UI_THEME"]);
                            DEFAULT_LANGUAGE = Convert.ToInt32(_dtrDataReader["DEFAULT_LANGUAGE"]);
                            DESCRIPTION = _dtrDataReader["DESCRIPTION"] != DBNull.Value ? (string)_dtrDataReader["DESCRIPTION"] : "";
                            CRG_BRN_ID = Convert.ToInt32(_dtrDataReader["CRG_BRN_ID"]);
                            MOBILE = _dtrDataReader["MOBILE"] != DBNull.Value ? (string)_dtrDataReader["MOBILE"] : "";
                            // CHANNEL again falls back to -1 when the column is NULL.
                            CHANNEL = _dtrDataReader["CHANNEL"] != DBNull.Value ? int.Parse(_dtrDataReader["CHANNEL"].ToString()) : -1;
                            MAX_NO_OF_SESSION = _dtrDataReader["MAX_NO_OF_SESSION"] == DBNull.Value ? null : (int?)Convert.ToInt32(_dtrDataReader["MAX_NO_OF_SESSION"]);
                            USER_TYPE = _dtrDataReader["USER_TYPE"] == DBNull.Value ? null : (int?)Convert.ToInt32(_dtrDataReader["USER_TYPE"]);
                            IS_DEFAULT_LANDING = Convert.ToInt32(_dtrDataReader["IS_DEFAULT_LANDING"]);
                            FORGOT_EMAIL_SENDER = Convert.ToString(_dtrDataReader["FORGOT_EMAIL_SENDER"]);
                            FORGOT_EMAIL_SUBJECT = Convert.ToString(_dtrDataReader["FORGOT_EMAIL_SUBJECT"]);
                            Prof_ID = Convert.ToInt32(_dtrDataReader["PROFILE_ID"]);
                            RESET_LOCKOUT = _dtrDataReader["RESET_LOCKOUT"] == DBNull.Value ? null : (int?)Convert.ToInt32(_dtrDataReader["RESET_LOCKOUT"]);
                            LOCKED_UNTIL = _dtrDataReader["LOCKED_UNTIL"] == DBNull.Value ? null : (DateTime?)Convert.ToDateTime(_dtrDataReader["LOCKED_UNTIL"]);
                            IS_EXTERNAL_USER = Convert.ToInt32(_dtrDataReader["IS_EXTERNAL_USER"]);
                            CREDIT_USER_LIMIT = _dtrDataReader["CREDIT_USER_LIMIT"] == DBNull.Value ? null : (int?)Convert.ToInt32(_dtrDataReader["CREDIT_USER_LIMIT"]);
                            DEBIT_USER_LIMIT = _dtrDataReader["DEBIT_USER_LIMIT"] == DBNull.Value ? null : (int?)Convert.ToInt32(_dtrDataReader["DEBIT_USER_LIMIT"]);
                            GROUP_TYPE = _dtrDataReader["GROUP_TYPE"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["GROUP_TYPE"]) : 0;
                            // The IS_CLOUD_ADMIN column feeds the IS_ADMIN_CLOUD argument, as in
                            // LoadByCompany.
                            IS_ADMIN_CLOUD = _dtrDataReader["IS_CLOUD_ADMIN"] == DBNull.Value ? null : (int?)Convert.ToInt32(_dtrDataReader["IS_CLOUD_ADMIN"]);
                            // A NULL IS_PORTAL or DO_SYSTEM_TOUR becomes 0 rather than throwing.
                            IS_PORTAL = _dtrDataReader["IS_PORTAL"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["IS_PORTAL"]) : 0;
                            DO_SYSTEM_TOUR = _dtrDataReader["DO_SYSTEM_TOUR"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["DO_SYSTEM_TOUR"]) : 0;

                        }

                        // The reader is closed first, which through CloseConnection also closes
                        // the connection.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();

                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();

                // As in LoadByCompany, the rethrown exception carries the logged message and
                // ex.InnerException, not ex itself.
                throw (new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException));
            }
        }
    }
}
