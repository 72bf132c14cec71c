/*
 * Runs user-security operations against Oracle stored procedures in the DBPKG_SECURITY_BUSINESS
 * package: report-access and existence checks, failed-login counters, the system-tour flag,
 * password change, status and expiry updates. It also has private helpers that create, enable or
 * disable Active Directory accounts through ADManager. Each database method repeats one sequence:
 * assign a fresh connection and command to the shared fields, set the connection string and
 * procedure name, add named parameters, pass the connection to UtilitiesDAL.ProcessConnection,
 * turn on BindByName, execute, then read output parameters. Several procedures report failure
 * through P_ERROR_MSG, where the literal text "null" means success.
 */
using System;
using System.Data;
using Oracle.DataAccess.Client;
using OBRITIX.Framework.Common;
using JalvoTro.DAL;
using Securities.DAL.DataBase;

namespace Securities.DAL.DataBase
{

	public partial class USERS_DAL
	{
		#region User Management

		#region Active directory

		/// <summary>
		/// Makes sure USERNAME has an active AD account. An existing account is re-enabled through
		/// EnableUserFromAD; otherwise a new active account is created with FirstName taken from
		/// SHORT_NAME and both account name and principal name set to USERNAME. Nothing is thrown:
		/// a failure shows up only as a code in strMSG, and on success strMSG keeps whatever the
		/// caller put there, so callers should initialise it before the call.
		/// </summary>
		private static void InsertUserToAD(string USERNAME, string SHORT_NAME, string PASSWORD, string EMAIL, int CRG_BRN_ID, ref string strMSG)
		{
			try
			{
				// The existence check picks the branch, so a name already present in AD is enabled
				// rather than created a second time.
				if (JalvoTro.DAL.ActiveDirectory.ADManager.UserExists(USERNAME) == true)
				{
					EnableUserFromAD(USERNAME, ref strMSG);
				}
				else
				{
					// Every field not taken from the arguments is an empty string, and Groups is
					// an empty list, so no group membership is set here.
					JalvoTro.DAL.ActiveDirectory.ADManager.CreateADUser(new JalvoTro.DAL.ActiveDirectory.ADUser {
						Department = "",
						DistinguishedName = "",
						Email = EMAIL,
						Fax = "",
						FirstName = SHORT_NAME,
						Groups = new System.Collections.ArrayList(),
						HomePhone = "",
						IsAccountActive = true,
						LastName = "",
						MailingAddress = "",
						MiddleInitial = "",
						Mobile = "",
						OfficePhone = "",
						Password = PASSWORD,
						PostalAddress = "",
						ResidentialAddress = "",
						Title = "",
						Url = "",
						UserName = USERNAME,
						UserPrincipalName = USERNAME
					});
				}
			}
			catch (Exception ex)
			{
				// Any exception from the existence check or the create call ends here; ex itself
				// is dropped and only this fixed code reaches the caller.
				strMSG = "ErrInsertUserToAD";
			}
		}

		/// <summary>
		/// Disables the account only when it exists; a missing name is a silent no-op that leaves
		/// strMSG unchanged.
		/// </summary>
		private static void DisableUserFromAD(string USERNAME, ref string strMSG)
		{
			try
			{
				if (JalvoTro.DAL.ActiveDirectory.ADManager.UserExists(USERNAME) == true)
				{
					JalvoTro.DAL.ActiveDirectory.ADManager.DisableUserAccount(USERNAME);
				}
			}
			catch (Exception ex)
			{
				strMSG = "ErrDisableUserFromAD";
			}
		}

		/// <summary>
		/// Mirror of DisableUserFromAD; it is also the path InsertUserToAD takes for names that
		/// already exist, and it sets its own error code there.
		/// </summary>
		private static void EnableUserFromAD(string USERNAME, ref string strMSG)
		{
			try
			{
				if (JalvoTro.DAL.ActiveDirectory.ADManager.UserExists(USERNAME) == true)
				{
					JalvoTro.DAL.ActiveDirectory.ADManager.EnableUserAccount(USERNAME);
				}
			}
			catch (Exception ex)
			{
				strMSG = "ErrEnableUserFromAD";
			}
		}

		#endregion

		/// <summary> Has report access   </summary>
		/// <param name="USERNAME">     Username</param>
		/// <param name="ReportCode">   Report code</param>
		/// <param name="CompanyID">    IDentifier for the company</param>	
		public bool HasReportAccess(string USERNAME, string ReportCode, int CompanyID)
		{
			// Each call stores a new connection and command in the shared fields, replacing
			// whatever an earlier call left there. The using blocks below dispose these same
			// objects on exit, including the early return.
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

						// Parameter names added below must match the procedure's signature,
						// because binding is by name.
						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_HAS_REPORT_ACCESS";

						_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
						_USERNAME.Direction = ParameterDirection.Input;
						_USERNAME.Value = USERNAME;

						_REPORT_CODE = _cmdCommand.Parameters.Add("P_REPORT_CODE", OracleDbType.Varchar2);
						_REPORT_CODE.Direction = ParameterDirection.Input;
						_REPORT_CODE.Value = ReportCode;

						_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
						_CRG_COM_ID.Direction = ParameterDirection.Input;
						_CRG_COM_ID.Value = CompanyID;

						// Output flag, preset to 0 before the call and filled in by the procedure.
						_HAS_ACCESS = _cmdCommand.Parameters.Add("P_HAS_ACCESS", OracleDbType.Int32);
						_HAS_ACCESS.Direction = ParameterDirection.Output;
						_HAS_ACCESS.Size = 200;
						_HAS_ACCESS.Value = 0;

						// ProcessConnection receives the connection only after its connection
						// string and the command are configured, just before execution.
						UtilitiesDAL.ProcessConnection(_conConnection);

						// With BindByName, ODP.NET matches parameters by name instead of by the
						// order they were added. This is why other methods can add output
						// parameters first.
						_cmdCommand.BindByName = true;
						_cmdCommand.ExecuteNonQuery();
						_conConnection.Close();

						// The output value is still readable on the parameter after the connection
						// is closed. Any positive value grants access: 1 gives true, while 0 or a
						// negative gives false.
						return Convert.ToInt32(_cmdCommand.Parameters["P_HAS_ACCESS"].Value.ToString()) > 0;
					}
				}
			}
			catch (Exception ex)
			{
				_conConnection.Close();
				_cmdCommand.Dispose();
				// The new exception's message is the string returned by LogLibrary.WriteErrorLog
				// for ex, and its inner exception is ex.InnerException, not ex.
				throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
			}
		}

		/// <summary> Users exist  </summary>
		/// <param name="Username">  Username</param>		
		public bool UserExist(string Username)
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
						_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USERS_EXIST";

						_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
						_USERNAME.Direction = ParameterDirection.Input;
						_USERNAME.Value = Username;

						// Output count starts as null and is set by the procedure.
						OracleParameter COUNT = _cmdCommand.Parameters.Add("P_COUNT", OracleDbType.Int32);
						COUNT.Direction = ParameterDirection.Output;
						COUNT.Value = null;

						UtilitiesDAL.ProcessConnection(_conConnection);

						_cmdCommand.BindByName = true;
						_cmdCommand.ExecuteNonQuery();
						_conConnection.Close();

						// The name exists when the returned count is above zero. For example, a
						// count of 1 gives true and 0 gives false.
						if (int.Parse(_cmdCommand.Parameters["P_COUNT"].Value.ToString()) > 0)
						{
							return true;
						}
						else
						{
							return false;
						}
					}
				}
			}
			catch (Exception ex)
			{
				_conConnection.Close();
				_cmdCommand.Dispose();
				throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
			}
		}

		/// <summary> Email exist   </summary>
		/// <param name="strEmail">  Email</param>
		/// <param name="EmailExsist">  Email Exist</param>		
		public bool EmailExist(string strEmail, ref bool EmailExsist)
		{
			// Unlike its neighbours this method uses no using blocks; the finally clause below
			// closes the connection on every path.
			try
			{
				_conConnection = new OracleConnection();
				_cmdCommand = new OracleCommand();

				_conConnection.ConnectionString = _ConnectionString;
				_cmdCommand.Connection = _conConnection;

				_cmdCommand.CommandType = CommandType.StoredProcedure;
				_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_EMAIL_EXIST";

				// P_USERNAME is an output here: the procedure looks up the email and writes back a
				// user name, or text reading "null".
				_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
				_USERNAME.Direction = ParameterDirection.Output;
				_USERNAME.Size = 200;

				_EMAIL = _cmdCommand.Parameters.Add("P_EMAIL", OracleDbType.Varchar2);
				_EMAIL.Direction = ParameterDirection.Input;
				_EMAIL.Value = strEmail;

				UtilitiesDAL.ProcessConnection(_conConnection);

				_cmdCommand.BindByName = true;
				// The reader returned here is discarded; the result is read from the output
				// parameter instead.
				_cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

				// Upper-casing makes "null" and "NULL" both mean no match. Any other text,
				// including an empty string, sets EmailExsist to true.
				if (_cmdCommand.Parameters["P_USERNAME"].Value.ToString().ToUpper() != "NULL")
				{
					EmailExsist = true;
				}
				else
				{
					EmailExsist = false;
				}

				// The same value goes to the ref argument and the return value.
				return EmailExsist;
			}
			catch (Exception ex)
			{
				// Rethrown without logging; the finally clause still closes the connection.
				throw ex;
			}
			finally
			{
				_conConnection.Close();
			}
		}


		/// <summary> Custom csr user update </summary>
		/// <param name="USERNAME">       Username</param>
		/// <param name="ExpiryDate">     Date of expiry</param>		
		/// <param name="Status">         Status of user</param>
		/// <param name="Type">           type </param>
		/// <param name="P_ERR_MSG">      message</param>		        		 
		public string CUSTOME_CSR_USERS_UPDATE(string USERNAME, DateTime ExpiryDate, int Status, int Type, string P_ERR_MSG)
		{
			// There is no try block here, so connection or procedure errors reach the caller
			// unwrapped and are not passed to LogLibrary.
			_conConnection = new OracleConnection();
			_cmdCommand = new OracleCommand();

			_conConnection.ConnectionString = _ConnectionString;
			_cmdCommand.Connection = _conConnection;

			_cmdCommand.CommandType = CommandType.StoredProcedure;
			_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CUSTOME_CSR_USERS_UPDATE";

			// The procedure's message comes back in this output, and its text is the method's
			// return value.
			_ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Char);
			_ERR_MSG.Direction = ParameterDirection.Output;
			_ERR_MSG.Size = 200;
			_ERR_MSG.Value = null;

			_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
			_USERNAME.Direction = ParameterDirection.Input;
			_USERNAME.Value = USERNAME;

			_EXPIRY_DATE = _cmdCommand.Parameters.Add("P_EXPIRY_DATE", OracleDbType.Date);
			_EXPIRY_DATE.Direction = ParameterDirection.Input;
			_EXPIRY_DATE.Value = ExpiryDate;

			_STATUS = _cmdCommand.Parameters.Add("P_STATUS", OracleDbType.Int32);
			_STATUS.Direction = ParameterDirection.Input;
			_STATUS.Value = Status;

			OracleParameter TYPE = _cmdCommand.Parameters.Add("P_TYPE", OracleDbType.Int32);
			TYPE.Direction = ParameterDirection.Input;
			TYPE.Value = Type;

			UtilitiesDAL.ProcessConnection(_conConnection);

			_cmdCommand.BindByName = true;
			_cmdCommand.ExecuteNonQuery();
			_conConnection.Close();

			return _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
		}

		/// <summary> User failed login attempts  </summary>
		/// <param name="Username">      Username</param>		
		/// <param name="NewFailedLoginAttempts">      New failed login atempt</param>	
		/// <param name="LogedinUser">   CREATED BY. Session login user</param>		
		public void UpdateUserFailedLoginAttempts(string Username, int NewFailedLoginAttempts, string LogedinUser)
		{
			// Sends the given attempt count and the session user (as P_CREATED_BY) to the
			// procedure; nothing is returned.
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
						_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USERS_UPDATE_ATTEMPTS";

						_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
						_USERNAME.Direction = ParameterDirection.Input;
						_USERNAME.Value = Username;

						_FAILED_LOGIN_ATTEMPTS = _cmdCommand.Parameters.Add("P_FAILED_LOGIN_ATTEMPTS", OracleDbType.Int32);
						_FAILED_LOGIN_ATTEMPTS.Direction = ParameterDirection.Input;
						_FAILED_LOGIN_ATTEMPTS.Value = NewFailedLoginAttempts;

						_CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
						_CREATED_BY.Direction = ParameterDirection.Input;
						_CREATED_BY.Value = LogedinUser;

						UtilitiesDAL.ProcessConnection(_conConnection);

						_cmdCommand.BindByName = true;
						_cmdCommand.ExecuteNonQuery();
						_conConnection.Close();
					}
				}
			}
			catch (Exception ex)
			{
				// Unlike HasReportAccess, no inner exception is attached; the caller gets only the
				// text returned by WriteErrorLog.
				throw new Exception(LogLibrary.WriteErrorLog(ex));
			}
		}

		/// <summary> Reset failed login attempts</summary>
		/// <param name="Username">  Username</param>		
		public void ResetFailedLoginAttempts(string Username)
		{
			// Passes only the user name; the procedure decides what the reset writes.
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
						_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.RESET_FAILED_LOGIN_ATTEMPTS";

						_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
						_USERNAME.Direction = ParameterDirection.Input;
						_USERNAME.Value = Username;

						UtilitiesDAL.ProcessConnection(_conConnection);

						_cmdCommand.BindByName = true;
						_cmdCommand.ExecuteNonQuery();
						_conConnection.Close();
					}
				}
			}
			catch (Exception ex)
			{
				throw new Exception(LogLibrary.WriteErrorLog(ex));
			}
		}

		/// <summary>
		/// Returns nothing, so the caller knows it succeeded only because no exception was thrown.
		/// </summary>
		public void ResetDoSystemTour(string Username)
		{
			string strMesg = null;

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
						_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.RESET_DO_SYSTEM_TOUR";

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
						_USERNAME.Value = Username;

						UtilitiesDAL.ProcessConnection(_conConnection);

						_cmdCommand.BindByName = true;
						_cmdCommand.ExecuteNonQuery();

						// The procedure reports failure through P_ERROR_MSG, and the literal text
						// "null" means success.
						strMesg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

						// Any other text, such as an empty string, is thrown as an Exception. The
						// catch below then passes it to LogLibrary.WriteErrorLog and wraps it
						// again.
						if ((strMesg != null) && (strMesg != "null"))
						{
							throw new Exception(strMesg.ToString());
						}

						// Reached only on success; on the error path the using disposal releases
						// the connection.
						_conConnection.Close();
					}
				}

			}
			catch (Exception ex)
			{
				throw new Exception(LogLibrary.WriteErrorLog(ex));
			}
		}



		/// <summary>
		/// Changes the password and expiry for a user within company CRG_COM_ID. Returns the string
		/// "null" on success, or part of the procedure's error message on failure.
		/// </summary>
		public string ChangePassword(string Username, DateTime ExpiryDate, string Password, int CRG_COM_ID, DateTime MODIFICATION_DATE, string ModifyBy)
		{
			string strMesg = null;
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
						_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CHANGE_PASSWORD";

						// Both outputs are sized 4000 so a long procedure message fits.
						_ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
						_ERR_MSG.Direction = ParameterDirection.Output;
						_ERR_MSG.Value = null;
						_ERR_MSG.Size = 4000;

						_ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
						_ERR_CODE.Direction = ParameterDirection.Output;
						_ERR_CODE.Value = null;
						_ERR_CODE.Size = 4000;

						_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
						_USERNAME.Direction = ParameterDirection.Input;
						_USERNAME.Value = Username;

						_PASSWORD = _cmdCommand.Parameters.Add("P_PASSWORD", OracleDbType.Varchar2);
						_PASSWORD.Direction = ParameterDirection.Input;
						_PASSWORD.Value = Password;

						_EXPIRY_DATE = _cmdCommand.Parameters.Add("P_EXPIRY_DATE", OracleDbType.Date);
						_EXPIRY_DATE.Direction = ParameterDirection.Input;
						_EXPIRY_DATE.Value = ExpiryDate;

						_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
						_CRG_COM_ID.Direction = ParameterDirection.Input;
						_CRG_COM_ID.Value = CRG_COM_ID;

						_MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", OracleDbType.Date);
						_MODIFICATION_DATE.Direction = ParameterDirection.Input;
						_MODIFICATION_DATE.Value = MODIFICATION_DATE;

						_MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", OracleDbType.Varchar2);
						_MODIFIED_BY.Direction = ParameterDirection.Input;
						_MODIFIED_BY.Value = ModifyBy;

						UtilitiesDAL.ProcessConnection(_conConnection);

						_cmdCommand.BindByName = true;
						_cmdCommand.ExecuteNonQuery();
						strMesg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

						if ((strMesg != null) && (strMesg != "null"))
						{
							// Split on '-' keeps only the second segment. For example,
							// "E01-Password reused" returns "Password reused", and "A-B-C" returns
							// "B". A message with no '-' has no index 1, so Split's result throws
							// IndexOutOfRangeException, which the catch logs and wraps.
							return strMesg.Split('-')[1];
						}
						else
						{
							// This is the four-letter string "null", not a null reference; callers
							// must compare against that text.
							return "null";
						}
					}
				}
			}
			catch (Exception ex)
			{
				throw new Exception(LogLibrary.WriteErrorLog(ex));
			}
		}

		/// <summary>
		/// There is no explicit Close here; leaving the using blocks disposes the connection on
		/// both the success and error paths.
		/// </summary>
		public void UpdateUserStatus(string Username, int NewStatus, DateTime NewStatusDate, string LogedinUser)
		{
			string strMesg = null;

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
						_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USERS_UPDATE_STATUS";

						_ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
						_ERR_MSG.Direction = ParameterDirection.Output;
						_ERR_MSG.Value = null;
						_ERR_MSG.Size = 4000;

						_ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
						_ERR_CODE.Direction = ParameterDirection.Output;
						_ERR_CODE.Value = null;
						_ERR_CODE.Size = 4000;

						_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
						_USERNAME.Direction = ParameterDirection.Input;
						_USERNAME.Value = Username;

						_STATUS = _cmdCommand.Parameters.Add("P_STATUS", OracleDbType.Int32);
						_STATUS.Direction = ParameterDirection.Input;
						_STATUS.Value = NewStatus;

						_STATUS_DATE = _cmdCommand.Parameters.Add("P_STATUS_DATE", OracleDbType.Date);
						_STATUS_DATE.Direction = ParameterDirection.Input;
						_STATUS_DATE.Value = NewStatusDate;

						_CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
						_CREATED_BY.Direction = ParameterDirection.Input;
						_CREATED_BY.Value = LogedinUser;

						UtilitiesDAL.ProcessConnection(_conConnection);

						_cmdCommand.BindByName = true;
						_cmdCommand.ExecuteNonQuery();

						strMesg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

						// Same rule as the other procedures: any message other than "null" becomes
						// an exception, which is logged and rewrapped below.
						if ((strMesg != null) && (strMesg != "null"))
						{
							throw new Exception(strMesg.ToString());
						}
					}
				}

			}
			catch (Exception ex)
			{
				throw new Exception(LogLibrary.WriteErrorLog(ex));
			}
		}

		/// <summary> Update user expiry date for password </summary>
		/// <param name="Username">  Username</param>		
		public void UpdateExpiryDate(string Username, DateTime NewExpiryDate, string LogedinUser)
		{
			// strMesg starts empty and is overwritten by the procedure's message after execution.
			_conConnection = new OracleConnection();
			_cmdCommand = new OracleCommand();
			string strMesg = "";

			try
			{
				using (_conConnection)
				{
					using (_cmdCommand)
					{
						_conConnection.ConnectionString = _ConnectionString;
						_cmdCommand.Connection = _conConnection;

						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USERS_UPDATE_EXPIRY_DATE";

						_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
						_USERNAME.Direction = ParameterDirection.Input;
						_USERNAME.Value = Username;

						// The new expiry is sent as an Oracle Date; the session user goes in
						// P_CREATED_BY below.
						_EXPIRY_DATE = _cmdCommand.Parameters.Add("P_EXPIRY_DATE", OracleDbType.Date);
						_EXPIRY_DATE.Direction = ParameterDirection.Input;
						_EXPIRY_DATE.Value = NewExpiryDate;

						_ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
						_ERR_CODE.Direction = ParameterDirection.Output;
						_ERR_CODE.Value = null;
						_ERR_CODE.Size = 4000;

						_ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
						_ERR_MSG.Direction = ParameterDirection.Output;
						_ERR_MSG.Value = null;
						_ERR_MSG.Size = 4000;

						_CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
						_CREATED_BY.Direction = ParameterDirection.Input;
						_CREATED_BY.Value = LogedinUser;

						UtilitiesDAL.ProcessConnection(_conConnection);

						_cmdCommand.BindByName = true;
						_cmdCommand.ExecuteNonQuery();
						strMesg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

						// The connection is closed before throwing, so the close happens whether
						// or not the procedure reported an error.
						if ((strMesg != null) && (strMesg != "null"))
						{
							_conConnection.Close();
							throw new Exception(strMesg.ToString());
						}

						_conConnection.Close();
					}
				}
			}
			catch (Exception ex)
			{
				// Wraps with only the logged text, as in the other update methods, so callers see
				// WriteErrorLog's string rather than the procedure's raw message.
				throw new Exception(LogLibrary.WriteErrorLog(ex));
			}
		}

		#endregion

	}
}
