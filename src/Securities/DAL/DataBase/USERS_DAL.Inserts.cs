/*
 * Creates user records through Oracle stored procedures, either with the full set of profile
 * fields or, on a cloud path, from only a username and company id. Both methods follow one
 * pattern. They build a fresh connection and command in the class's shared instance fields, add
 * two 200-character output parameters for an error code and message, bind the inputs by name,
 * execute, and read back the message. A returned message other than the text "null" becomes an
 * exception. Every exception goes to the error log and is rethrown as a new exception whose
 * message is the log call's result.
 */
#region "UserDefined Namespaces "

using JalvoTro.DAL.ActiveDirectory;
using Oracle.DataAccess.Client;
using System;
using System.Data;
using System.Data.Common;


#endregion
namespace Securities.DAL.DataBase
{
	/// <summary>
	/// Class Name	: USERS_DAL
	/// Responsibilities -
	///		Insert/Update/Delete data to the database
	/// </summary>

	public partial class USERS_DAL {
		/// <summary>
		/// Adds one user, optionally first in the directory and then in the database. On success it
		/// returns the literal text "null" read from P_ERROR_MSG. Any other message, and any
		/// failure while connecting or executing, reaches the caller as an exception instead of a
		/// return value. If the directory step reports a problem, that message is returned as is
		/// and no exception is raised.
		/// </summary>
		public string Insert(string USERNAME, string NAME, string NAME2, string SHORT_NAME, System.DateTime EFFECTIVE_DATE, System.DateTime EXPIRY_DATE, int STATUS, System.DateTime STATUS_DATE, string IP_ADDRESS, string PASSWORD, string PATH, string DEFAULT_IP_ADDRESS, int CRG_COM_ID, string EMAIL, int FAILED_LOGIN_ATTEMPTS, System.DateTime? BIRTH_DATE, string PICTURE, int UI_THEME, string DESCRIPTION, int CRG_BRN_ID, string MOBILE, int? UserType, int? CHANNEL, int CSR_PROF_ID, int IS_EXTERNAL_USER, int? CREDIT_USER_LIMIT, int? DEBIT_USER_LIMIT, int SIGNATURE, string CREATED_BY, System.DateTime CREATION_DATE, ref string strMSG, int Is_PORTAL, int? CAM_APP_ID) {
			string _strError = null;
			// The directory step runs only when the integration setting is exactly "On", and case
			// matters. It runs first, and the database insert follows only when it leaves strMSG
			// null or empty. This method does not reverse the directory step if the insert later
			// throws.
			if (ADUtility.ADIntegration == "On") {
				InsertUserToAD(USERNAME, SHORT_NAME, PASSWORD, EMAIL, CRG_BRN_ID, ref strMSG);
				if (!string.IsNullOrEmpty(strMSG)) {
					return strMSG;
				}
			}
			// The connection and command live in instance fields that CreateUser also reassigns.
			// Each call therefore starts from new objects and never reuses parameters from an
			// earlier call.
			_conConnection = new OracleConnection();
			_cmdCommand = new OracleCommand();
			try {
				_conConnection.ConnectionString = _ConnectionString;
				_cmdCommand.Connection = _conConnection;
				_cmdCommand.CommandType = CommandType.StoredProcedure;
				_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USERS_INSERT";
				// The two outputs carry the procedure's result, and Size 200 is the room reserved
				// for each returned string.
				_ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NVarchar2);
				_ERR_CODE.Direction = ParameterDirection.Output;
				_ERR_CODE.Size = 200;
				_ERR_CODE.Value = null;
				_ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NVarchar2);
				_ERR_MSG.Direction = ParameterDirection.Output;
				_ERR_MSG.Size = 200;
				_ERR_MSG.Value = null;
				_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
				_USERNAME.Direction = ParameterDirection.Input;
				_USERNAME.Value = USERNAME;
				_NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
				_NAME.Direction = ParameterDirection.Input;
				_NAME.Value = NAME;
				_NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
				_NAME2.Direction = ParameterDirection.Input;
				// Optional text inputs turn null into DBNull so the procedure receives a database
				// NULL. An empty string is passed through unchanged here, unlike PICTURE and
				// DESCRIPTION below.
				_NAME2.Value = (NAME2 == null ? DBNull.Value : (object)NAME2);
				_SHORT_NAME = _cmdCommand.Parameters.Add("P_SHORT_NAME", OracleDbType.Varchar2);
				_SHORT_NAME.Direction = ParameterDirection.Input;
				_SHORT_NAME.Value = (SHORT_NAME == null ? DBNull.Value : (object)SHORT_NAME);
				_EFFECTIVE_DATE = _cmdCommand.Parameters.Add("P_EFFECTIVE_DATE", OracleDbType.Date);
				_EFFECTIVE_DATE.Direction = ParameterDirection.Input;
				_EFFECTIVE_DATE.Value = EFFECTIVE_DATE;
				_EXPIRY_DATE = _cmdCommand.Parameters.Add("P_EXPIRY_DATE", OracleDbType.Date);
				_EXPIRY_DATE.Direction = ParameterDirection.Input;
				_EXPIRY_DATE.Value = EXPIRY_DATE;
				_STATUS = _cmdCommand.Parameters.Add("P_STATUS", OracleDbType.Int32);
				_STATUS.Direction = ParameterDirection.Input;
				_STATUS.Value = STATUS;
				_STATUS_DATE = _cmdCommand.Parameters.Add("P_STATUS_DATE", OracleDbType.Date);
				_STATUS_DATE.Direction = ParameterDirection.Input;
				_STATUS_DATE.Value = STATUS_DATE;
				_IP_ADDRESS = _cmdCommand.Parameters.Add("P_IP_ADDRESS", OracleDbType.Varchar2);
				_IP_ADDRESS.Direction = ParameterDirection.Input;
				_IP_ADDRESS.Value = IP_ADDRESS;
				_PASSWORD = _cmdCommand.Parameters.Add("P_PASSWORD", OracleDbType.Varchar2);
				_PASSWORD.Direction = ParameterDirection.Input;
				_PASSWORD.Value = PASSWORD;
				_PATH = _cmdCommand.Parameters.Add("P_PATH", OracleDbType.Varchar2);
				_PATH.Direction = ParameterDirection.Input;
				_PATH.Value = (PATH == null ? DBNull.Value : (object)PATH);
				_DEFAULT_IP_ADDRESS = _cmdCommand.Parameters.Add("P_DEFAULT_IP_ADDRESS", OracleDbType.Varchar2);
				_DEFAULT_IP_ADDRESS.Direction = ParameterDirection.Input;
				_DEFAULT_IP_ADDRESS.Value = (DEFAULT_IP_ADDRESS == null ? DBNull.Value : (object)DEFAULT_IP_ADDRESS);
				_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
				_CRG_COM_ID.Direction = ParameterDirection.Input;
				_CRG_COM_ID.Value = CRG_COM_ID;
				_CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", OracleDbType.Int32);
				_CRG_BRN_ID.Direction = ParameterDirection.Input;
				_CRG_BRN_ID.Value = CRG_BRN_ID;
				_EMAIL = _cmdCommand.Parameters.Add("P_EMAIL", OracleDbType.Varchar2);
				_EMAIL.Direction = ParameterDirection.Input;
				_EMAIL.Value = (EMAIL == null ? DBNull.Value : (object)EMAIL);
				_FAILED_LOGIN_ATTEMPTS = _cmdCommand.Parameters.Add("P_FAILED_LOGIN_ATTEMPTS", OracleDbType.Int32);
				_FAILED_LOGIN_ATTEMPTS.Direction = ParameterDirection.Input;
				_FAILED_LOGIN_ATTEMPTS.Value = FAILED_LOGIN_ATTEMPTS;
				_BIRTH_DATE = _cmdCommand.Parameters.Add("P_BIRTH_DATE", OracleDbType.Date);
				_BIRTH_DATE.Direction = ParameterDirection.Input;
				// Nullable dates and numbers map a missing value to DBNull. For example, a
				// BIRTH_DATE of null stores NULL, while a set date is sent as its DateTime value.
				_BIRTH_DATE.Value = (BIRTH_DATE.HasValue ? (object)(BIRTH_DATE.Value) : (DBNull.Value));
				_PICTURE = _cmdCommand.Parameters.Add("P_PICTURE", OracleDbType.NVarchar2);
				_PICTURE.Direction = ParameterDirection.Input;
				// Here both null and empty count as missing, so "" is also sent as NULL.
				_PICTURE.Value = (string.IsNullOrEmpty(PICTURE) ? DBNull.Value : (object)PICTURE);
				_UI_THEME = _cmdCommand.Parameters.Add("P_UI_THEME", OracleDbType.Int32);
				_UI_THEME.Direction = ParameterDirection.Input;
				_UI_THEME.Value = UI_THEME;
				_DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", OracleDbType.NVarchar2);
				_DESCRIPTION.Direction = ParameterDirection.Input;
				_DESCRIPTION.Value = (string.IsNullOrEmpty(DESCRIPTION) ? DBNull.Value : (object)DESCRIPTION);
				// The sync source is fixed to "DB" for every insert made through this method, and
				// callers cannot choose it.
				_SYNC_SOURCE = _cmdCommand.Parameters.Add("P_SYNC_SOURCE", OracleDbType.NVarchar2);
				_SYNC_SOURCE.Direction = ParameterDirection.Input;
				_SYNC_SOURCE.Value = "DB";
				_MOBILE = _cmdCommand.Parameters.Add("P_MOBILE", OracleDbType.NVarchar2);
				_MOBILE.Direction = ParameterDirection.Input;
				_MOBILE.Value = (MOBILE == null ? DBNull.Value : (object)MOBILE);
				_USER_TYPE = _cmdCommand.Parameters.Add("P_USER_TYPE", OracleDbType.Int32);
				_USER_TYPE.Direction = ParameterDirection.Input;
				_USER_TYPE.Value = (UserType.HasValue ? (object)(UserType) : (DBNull.Value));
				_CHANNEL = _cmdCommand.Parameters.Add("P_CHANNEL", OracleDbType.Int32);
				_CHANNEL.Direction = ParameterDirection.Input;
				_CHANNEL.Value = (CHANNEL.HasValue ? (object)(CHANNEL) : (DBNull.Value));
				_CSR_PROF_ID = _cmdCommand.Parameters.Add("P_CSR_PROF_ID", OracleDbType.Int32);
				_CSR_PROF_ID.Direction = ParameterDirection.Input;
				_CSR_PROF_ID.Value = CSR_PROF_ID;
				_IS_EXTERNAL_USER = _cmdCommand.Parameters.Add("P_IS_EXTERNAL_USER", OracleDbType.Int32);
				_IS_EXTERNAL_USER.Direction = ParameterDirection.Input;
				_IS_EXTERNAL_USER.Value = IS_EXTERNAL_USER;
				_CREDIT_USER_LIMIT = _cmdCommand.Parameters.Add("P_CREDIT_USER_LIMIT", OracleDbType.Int32);
				_CREDIT_USER_LIMIT.Direction = ParameterDirection.Input;
				_CREDIT_USER_LIMIT.Value = (CREDIT_USER_LIMIT.HasValue ? (object)(CREDIT_USER_LIMIT.Value) : (DBNull.Value));
				_DEBIT_USER_LIMIT = _cmdCommand.Parameters.Add("P_DEBIT_USER_LIMIT", OracleDbType.Int32);
				_DEBIT_USER_LIMIT.Direction = ParameterDirection.Input;
				_DEBIT_USER_LIMIT.Value = (DEBIT_USER_LIMIT.HasValue ? (object)(DEBIT_USER_LIMIT.Value) : (DBNull.Value));
				// Whatever SIGNATURE holds, the blob parameter is always sent as NULL.
				_SIGNATURE = _cmdCommand.Parameters.Add("P_SIGNATURE", OracleDbType.Blob);
				_SIGNATURE.Direction = ParameterDirection.Input;
				_SIGNATURE.Value = System.DBNull.Value;
				_CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.NVarchar2);
				_CREATED_BY.Direction = ParameterDirection.Input;
				_CREATED_BY.Value = (CREATED_BY == null ? DBNull.Value : (object)CREATED_BY);
				_CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
				_CREATION_DATE.Direction = ParameterDirection.Input;
				_CREATION_DATE.Value = CREATION_DATE;
				_IS_PORTAL = _cmdCommand.Parameters.Add("P_IS_PORTAL", OracleDbType.Int32);
				_IS_PORTAL.Direction = ParameterDirection.Input;
				_IS_PORTAL.Value = Is_PORTAL;
				_CAM_APP_ID = _cmdCommand.Parameters.Add("P_APPLICATION_ID", OracleDbType.Int32);
				_CAM_APP_ID.Direction = ParameterDirection.Input;
				_CAM_APP_ID.Value = (CAM_APP_ID.HasValue ? (object)(CAM_APP_ID) : (DBNull.Value));
				_conConnection.Open();
				// Binding by name matches each parameter to the procedure's argument with the same
				// P_ name. The order of the Add calls above therefore does not have to follow the
				// procedure's declared argument order.
				_cmdCommand.BindByName = true;
				_cmdCommand.ExecuteNonQuery();
				// The message is read after execution, and only this output decides the outcome.
				_strError = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
				// Close also runs in the finally block, so the connection is released even if
				// ExecuteNonQuery throws.
				_conConnection.Close();
				// Only the exact text "null" counts as success. Any other value, for example "User
				// exists", is thrown here and caught by the catch below, so callers receive the
				// exception built there rather than this one.
				if (((_strError != null) && _strError != "null")) {
					throw new Exception(_strError.ToString());
				}
				// This line is reached only when the message equals "null", so a successful insert
				// returns that string.
				return _strError;
			} catch (Exception ex) {
				// Every exception, including the one thrown above, is handed to WriteErrorLog and
				// replaced by a new exception whose message is that call's return value. The
				// original exception is not attached as the inner exception.
				throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex));
			} finally {
				_conConnection.Close();
			}
		}

		/// <summary>
		/// Inserts a user through the cloud procedure with only the username and company id,
		/// leaving all other user fields to the procedure. There is no directory step here. Success
		/// and failure are reported exactly as in Insert: the text "null" is returned on success,
		/// and anything else becomes an exception wrapped through the error log.
		/// </summary>
		public string CreateUser(string USERNAME, int CRG_COM_ID, ref string strMSG) {
			string _strError = null;
			_conConnection = new OracleConnection();
			_cmdCommand = new OracleCommand();
			try {
				_conConnection.ConnectionString = _ConnectionString;
				_cmdCommand.Connection = _conConnection;
				_cmdCommand.CommandType = CommandType.StoredProcedure;
				_cmdCommand.CommandText = "IDPKG_CORE_CLOUD_APIS.CSR_USERS_INSERT_CLOUD";
				_ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NVarchar2);
				_ERR_CODE.Direction = ParameterDirection.Output;
				_ERR_CODE.Size = 200;
				_ERR_CODE.Value = null;
				_ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NVarchar2);
				_ERR_MSG.Direction = ParameterDirection.Output;
				_ERR_MSG.Size = 200;
				_ERR_MSG.Value = null;
				_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
				_USERNAME.Direction = ParameterDirection.Input;
				_USERNAME.Value = USERNAME;
				_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
				_CRG_COM_ID.Direction = ParameterDirection.Input;
				_CRG_COM_ID.Value = CRG_COM_ID;
				_conConnection.Open();
				_cmdCommand.BindByName = true;
				_cmdCommand.ExecuteNonQuery();
				_strError = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
				_conConnection.Close();
				// Insert's success rule applies here too: the exact text "null" is returned, and
				// any other message is thrown and then rewrapped by the catch.
				if (((_strError != null) && _strError != "null")) {
					throw new Exception(_strError.ToString());
				}
				return _strError;
			} catch (Exception ex) {
				throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex));
			} finally {
				// The finally block releases the connection on every exit path, whether the
				// message check returned or threw.
				_conConnection.Close();
			}
		}
	}
}
