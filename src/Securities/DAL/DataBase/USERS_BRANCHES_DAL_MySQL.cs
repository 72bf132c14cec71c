/*
 * Reads and changes the records that tie a user name to company branches through MySQL stored
 * procedures, and when Active Directory integration is switched on keeps the user's AD Department
 * attribute in step as a comma-separated list of branch abbreviations. Each public method builds a
 * fresh connection and command in the shared fields, binds its parameters, calls
 * UtilitiesDAL.ProcessConnection and then executes. Insert writes to AD before the database and
 * skips the insert when that step fails, while the branch-level Delete removes the database row
 * first and the AD entry after. Procedure errors returned in P_ERROR_MSG are turned into
 * exceptions, and most catch blocks log through LogLibrary and rethrow.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;

using JalvoTro.DAL;

namespace Securities.DAL.DataBase {
	/// <summary>
	/// Keeps its ADO.NET objects in instance fields rather than locals, so an instance holds the
	/// connection, command and reader of its most recent call, and two overlapping calls on one
	/// instance would overwrite each other's objects.
	/// </summary>
	public class USERS_BRANCHES_DAL_MySQL {
		
		/// <summary>
		/// Reassigned by every public method; the catch blocks close and dispose whatever these
		/// fields hold when the failure happens.
		/// </summary>
		MySqlConnection _conConnection;
		MySqlCommand _cmdCommand;
		MySqlDataReader _dtrDataReader;
		MySqlDataAdapter _dataAdapter;
		/// <summary>
		/// Each parameter field keeps only the last parameter assigned to it; the branch-level
		/// Delete puts both the user name and the branch into _ID, so afterwards _ID refers to
		/// P_CRG_BRN_ID.
		/// </summary>
		MySqlParameter _CRG_COM_ID;
		MySqlParameter _USERNAME;
		MySqlParameter _ID;
		MySqlParameter _CRG_BRN_ID;
		MySqlParameter _ERR_CODE;
		MySqlParameter _ERR_MSG;
		MySqlParameter _MODIFY_BY;
		MySqlParameter _IDs;
		MySqlParameter _CREATED_BY;

		/// <summary>
		/// Field initializer, so the connection string is read from UtilitiesDAL each time an
		/// instance is created.
		/// </summary>
		private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.MySQLConnectionString;

		//2022032500c1  - START
		private void AddUserToADBranch(string strUsername, int intComID, int CRG_BRN_ID, ref string strMSG)
		{
			// Adds the branch abbreviation to the AD user's Department list; a user not found in
			// AD is skipped with strMSG unchanged. Any exception, including one from GetBranchAbb
			// or Update, is reported only by setting strMSG to ErrAddUserToADBranch, and Insert
			// tests that text to skip its database insert.
			try
			{
				//BUGFIX : 2023062004c1
				if (JalvoTro.DAL.ActiveDirectory.ADManager.UserExists(strUsername))
				{
					//BUGFIX : 2023062903cA
					JalvoTro.DAL.ActiveDirectory.ADUser objADUser = JalvoTro.DAL.ActiveDirectory.ADManager.LoadUser(strUsername);
					// Looked up only after the user is confirmed in AD, so an unknown user costs
					// no branch query.
					string BranchABB = GetBranchAbb(CRG_BRN_ID);
					// A null, empty or blank Department becomes just the abbreviation, otherwise
					// it is appended after a comma. Example: null with "AB" gives "AB", "XY" gives
					// "XY,AB", and adding "AB" again to "XY,AB" gives "XY,AB,AB".
					if (objADUser.Department == null)
					{
						objADUser.Department = BranchABB;
					}
					else
					{
						if (string.IsNullOrEmpty(objADUser.Department.Trim()))
							objADUser.Department = BranchABB;
						else
							objADUser.Department = objADUser.Department + "," + BranchABB;
					}

					// Saves the changed attribute back to AD; nothing is written for a user who
					// does not exist there.
					objADUser.Update();
				}
			}
			catch (Exception)
			{
				strMSG = "ErrAddUserToADBranch";
			}
		}
		//2022032500c1  - END
		public int InsertAD(int ID, string USERNAME, int CRG_COM_ID, int CRG_BRN_ID, ref string strMSG) {
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand();
			try {
				// The using blocks dispose the connection and command on every exit, including the
				// return of iResult.
				using (_conConnection) {
					using (_cmdCommand) {
						_conConnection.ConnectionString = _ConnectionString;
						_cmdCommand.Connection = _conConnection;
						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_BRANCHES_INSERT";

						_ID = _cmdCommand.Parameters.Add("P_ID",MySqlDbType.Int32 );
						_ID.Direction = ParameterDirection.Input;
						_ID.Value = ID;

						_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME",MySqlDbType.VarChar );
						_USERNAME.Direction = ParameterDirection.Input;
						_USERNAME.Value = USERNAME;

						_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID",MySqlDbType.Int32 );
						_CRG_COM_ID.Direction = ParameterDirection.Input;
						_CRG_COM_ID.Value = CRG_COM_ID;

						_CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID",MySqlDbType.Int32 );
						_CRG_BRN_ID.Direction = ParameterDirection.Input;
						_CRG_BRN_ID.Value = CRG_BRN_ID;


						
						// Called after every parameter is bound and right before execution, in the
						// same place in each method of this class.
						JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
						_cmdCommand.ExecuteNonQuery();
						
						// A DBNull P_ID reads as an empty string, which Convert.ToInt32 rejects
						// with a FormatException that the catch logs and rewraps.
						int iResult = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
						_conConnection.Close();
						return iResult;
					}
				}
			} catch (Exception ex) {
				_conConnection.Close();
				_cmdCommand.Dispose();
				// The new exception carries the text returned by LogLibrary.WriteErrorLog and the
				// caught exception's InnerException, not the caught exception itself.
				throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
			}
		}

		/// <summary>
		/// Loads the branch through Organizations' BRANCHES_DAL_My_SQL and returns the ABBREVIATION
		/// column of the first row. An ID with no row makes Rows[0] throw; both AD helpers call
		/// this inside their try blocks, so that failure becomes their error code.
		/// </summary>
		private string GetBranchAbb(int intBrnID)
		{
			Organizations.DAL.DataBase.BRANCHES_DAL_My_SQL objBRANCHES_DAL = new Organizations.DAL.DataBase.BRANCHES_DAL_My_SQL();
			System.Data.DataTable objBranch = new System.Data.DataTable();

			// Only the first row is used; any further rows for the same ID are ignored.
			objBranch.Load(objBRANCHES_DAL.LoadByCompanyIDandBranchID(intBrnID));
			return objBranch.Rows[0]["ABBREVIATION"].ToString();
		}
		/// <summary>
		/// Removes the branch abbreviation from the AD user's Department list and saves it. Unlike
		/// the add path, the abbreviation is looked up before the user check, so a missing branch
		/// row reports ErrRemoveUserFromADBranch even for a user absent from AD. A null Department
		/// is saved unchanged.
		/// </summary>
		private void RemoveUserFromADBranch(string strUsername, int BrnID, ref string strMSG)
		{
			try
			{
				string BranchABB = GetBranchAbb(BrnID);
				//BUGFIX : 2023062004c2
				if (JalvoTro.DAL.ActiveDirectory.ADManager.UserExists(strUsername))
				{
					//BUGFIX : 2023062903c1
					JalvoTro.DAL.ActiveDirectory.ADUser objADUser = JalvoTro.DAL.ActiveDirectory.ADManager.LoadUser(strUsername);
					if (objADUser.Department != null)
					{
						// Removes only the first entry equal to the abbreviation; IndexOf returns
						// -1 when it is absent, and Remove then throws, which the catch turns into
						// "ErrRemoveUserFromADBranch". Example: "AB,CD,EF" minus "CD" gives
						// "AB,,EF", tidied below to "AB,EF".
						int intDeptIndex = ("," + objADUser.Department + ",").IndexOf("," + BranchABB + ",");
						objADUser.Department = objADUser.Department.Remove(intDeptIndex, BranchABB.Length);

						// Drops a trailing comma left when the last entry was removed: "AB,CD"
						// minus "CD" gives "AB," and then "AB".
						if (objADUser.Department.Length > 0 && objADUser.Department[objADUser.Department.Length - 1] == ',')
						{
							objADUser.Department = objADUser.Department.Substring(0, objADUser.Department.Length - 1);
						}
						
						// Collapses the doubled comma left by removing a middle entry, as in the
						// "AB,,EF" example above.
						objADUser.Department = objADUser.Department.Replace(",,", ",");

						// Drops a leading comma left when the first entry was removed: "AB,CD"
						// minus "AB" gives ",CD" and then "CD". Removing the only entry leaves an
						// empty string.
						if (objADUser.Department.Length > 0 && objADUser.Department[0] == ',')
						{
							objADUser.Department = objADUser.Department.Substring(1);
						}
					}
					// Runs even when Department was null and nothing changed.
					objADUser.Update();
				}
			}
			catch (Exception)
			{
				strMSG = "ErrRemoveUserFromADBranch";
			}
		}

		/// <summary>
		/// Returns a DataSet whose CSR_USERS_BRANCHES table holds the rows of the _Auth procedure.
		/// A null or empty user name and a null company are both sent as DBNull, so any filtering
		/// on them is left to the procedure.
		/// </summary>
		public DataSet LoadAuthorizedBranchesBYSearch(int? intCompanyID, string strUserName)
		{
			try
			{
				// Here the using statements assign the fields themselves, so the catch works on
				// the same objects the using blocks dispose.
				using (_conConnection = new MySqlConnection())
				{
					using (_cmdCommand = new MySqlCommand())
					{
						DataSet dsDataSet = new DataSet();
						_dataAdapter = new MySqlDataAdapter();
						_conConnection.ConnectionString = _ConnectionString;
						_cmdCommand.Connection = _conConnection;
						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_BRANCHES_Auth";

						_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
						_USERNAME.Direction = ParameterDirection.Input;
						_USERNAME.Value = (string.IsNullOrEmpty(strUserName)) ? (object)DBNull.Value : strUserName;

						_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
						_CRG_COM_ID.Direction = ParameterDirection.Input;
						_CRG_COM_ID.Value = (intCompanyID == null) ? DBNull.Value : (object)intCompanyID;

						JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
						_dataAdapter.SelectCommand = _cmdCommand;
						// Both search methods name the table CSR_USERS_BRANCHES, so callers read
						// Tables["CSR_USERS_BRANCHES"] from either result.
						_dataAdapter.Fill(dsDataSet, "CSR_USERS_BRANCHES");
						_conConnection.Close();
						return dsDataSet;
					}
				}
			}
			catch (Exception ex)
			{
				_conConnection.Close();
				_cmdCommand.Dispose();
				throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
			}
		}
		/// <summary>
		/// Same parameters, DBNull handling and result shape as LoadAuthorizedBranchesBYSearch;
		/// only the procedure changes to the _NOTAuth one.
		/// </summary>
		public DataSet LoadNOTAuthorizedBranchesBYSearch(int? intCompanyID, string strUserName)
		{
			try
			{
				using (_conConnection = new MySqlConnection())
				{
					using (_cmdCommand = new MySqlCommand())
					{
						DataSet dsDataSet = new DataSet();
						_dataAdapter = new MySqlDataAdapter();
						_conConnection.ConnectionString = _ConnectionString;
						_cmdCommand.Connection = _conConnection;
						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_BRANCHES_NOTAuth";

						_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
						_USERNAME.Direction = ParameterDirection.Input;
						_USERNAME.Value = (string.IsNullOrEmpty(strUserName)) ? (object)DBNull.Value : strUserName;

						_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
						_CRG_COM_ID.Direction = ParameterDirection.Input;
						_CRG_COM_ID.Value = (intCompanyID == null) ? DBNull.Value : (object)intCompanyID;

						JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
						_dataAdapter.SelectCommand = _cmdCommand;
						_dataAdapter.Fill(dsDataSet, "CSR_USERS_BRANCHES");
						_conConnection.Close();
						return dsDataSet;
					}
				}
			}
			catch (Exception ex)
			{
				_conConnection.Close();
				_cmdCommand.Dispose();
				throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
			}
		}
		/// <summary>
		/// delete specific user branch
		/// </summary>
		/// <param name="USERNAME"></param>
		/// <param name="BranchID"></param>
		/// <param name="strMSG"></param>
		public void Delete(string USERNAME, int BranchID, string MODIFY_BY, int CRG_COM_ID, ref string strMSG)
		{
			// Deletes one user-branch link and records the modifier (a null MODIFY_BY goes as
			// DBNull), then removes the branch from the AD Department list when ADIntegration is
			// "On". The database row goes first, and an AD failure afterwards is reported only
			// through strMSG, so the row stays deleted.
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand();

			try
			{
				using (_conConnection)
				{
					using (_cmdCommand)
					{
						string _SQLErrorMessage = null;

						_conConnection.ConnectionString = _ConnectionString;
						_cmdCommand.Connection = _conConnection;
						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_BRANCHES_DELETE_BY";

						// Size 4000 sets how much text each VarChar output parameter can carry
						// back.
						_ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
						_ERR_CODE.Direction = ParameterDirection.Output;
						_ERR_CODE.Value = null;
						_ERR_CODE.Size = 4000;

						_ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
						_ERR_MSG.Direction = ParameterDirection.Output;
						_ERR_MSG.Value = null;
						_ERR_MSG.Size = 4000;

						// _ID takes the user name here and is then reassigned to the branch
						// parameter; execution uses only the command's parameter collection.
						_ID = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
						_ID.Direction = ParameterDirection.Input;
						_ID.Value = USERNAME;

						_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", MySqlDbType.Int32);
						_ID.Direction = ParameterDirection.Input;
						_ID.Value = BranchID;

						_MODIFY_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", MySqlDbType.VarChar);
						_MODIFY_BY.Direction = ParameterDirection.Input;
						_MODIFY_BY.Value = (MODIFY_BY == null) ? DBNull.Value : (object)MODIFY_BY;

						_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
						_CRG_COM_ID.Direction = ParameterDirection.Input;
						_CRG_COM_ID.Value = CRG_COM_ID;

						JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
						_cmdCommand.ExecuteNonQuery();
						// Any message other than the literal text "null" counts as failure; a
						// DBNull output reads as an empty string here and is thrown as well.
						_SQLErrorMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

						if (_SQLErrorMessage != null && _SQLErrorMessage != "null")
						{
							_conConnection.Close();
							// Thrown inside the try, so it reaches the caller rewrapped with the
							// logged message, and the AD step below is skipped.
							throw new Exception(_SQLErrorMessage.ToString());
						}

						_conConnection.Close();

						//2022032500c1 - START Remove User from AD Branch
						if (JalvoTro.DAL.ActiveDirectory.ADUtility.ADIntegration == "On")
						{
							RemoveUserFromADBranch(USERNAME, BranchID, ref strMSG);
						}
						//2022032500c1 - END
					}
				}
			}
			catch (Exception ex)
			{
				_conConnection.Close();
				_cmdCommand.Dispose();
				throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
			}
		}

		/// <summary>
		/// Removes every branch link of the user in one procedure call. No error output is read, no
		/// AD change is made and strMSG is left untouched.
		/// </summary>
		public void Delete(string USERNAME, ref string strMSG)
		{
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand();
			try
			{
				using (_conConnection)
				{
					using (_cmdCommand)
					{
						_conConnection.ConnectionString = _ConnectionString;
						_cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_BRANCHES_DELETE_ALL";

						_ID = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
						_ID.Direction = ParameterDirection.Input;
						_ID.Value = USERNAME;

						JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
						_cmdCommand.ExecuteNonQuery();
						_conConnection.Close();
					}
				}
			}
			catch (Exception ex)
			{
				_conConnection.Close();
				_cmdCommand.Dispose();
				throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
			}
		}

		/// <summary>
		/// Deletes one link by its ID with the same procedure as Delete(int). There is no try
		/// block, so provider errors and the P_ERROR_MSG exception reach the caller without the
		/// LogLibrary wrapping.
		/// </summary>
		public void DeleteAD(int ID)
		{
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand();
			_conConnection.ConnectionString = _ConnectionString;
			_cmdCommand.Connection = _conConnection;
			_cmdCommand.CommandType = CommandType.StoredProcedure;
			_cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_BRANCHES_Delete";


			_ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
			_ERR_CODE.Direction = ParameterDirection.Output;
			_ERR_CODE.Value = null;
			_ERR_CODE.Size = 4000;

			_ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
			_ERR_MSG.Direction = ParameterDirection.Output;
			_ERR_MSG.Value = null;
			_ERR_MSG.Size = 4000;

			_ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
			_ID.Direction = ParameterDirection.Input;
			_ID.Value = ID;

			JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
			_cmdCommand.ExecuteNonQuery();
			string _SQLErrorMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

			if (_SQLErrorMessage != null && _SQLErrorMessage != "null")
			{
				throw new Exception(_SQLErrorMessage.ToString());
			}

			_conConnection.Close();
		}
		/// <summary>
		/// Delete Multi Branches
		/// </summary>
		/// <param name="BranchesIDs"></param>
		public void DeleteMultiBranches(string BranchesIDs)
		{
			// Deletes several links by ID over one connection and one command, changing only the
			// P_ID value on each pass. Rows deleted before a failing ID stay deleted, since
			// nothing here groups the calls in a transaction. An empty string splits to one empty
			// entry, which Convert.ToInt32 rejects with a FormatException.
			try
			{
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_BRANCHES_Delete";


                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;

                // Bound without a value; the loop sets it before each execution.
                _IDs = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                _IDs.Direction = ParameterDirection.Input;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                // A list such as "1,2" is split, and each ID is deleted with its own call.
                foreach (string strBranchID in BranchesIDs.Split(','))
                {
                    // Trim lets "1, 2" work as well as "1,2"; a non-numeric entry throws and ends
                    // the loop at that point.
                    _IDs.Value = Convert.ToInt32(strBranchID.Trim());
                    _cmdCommand.ExecuteNonQuery();
                    // Read after each execution, so a failure is caught at the ID that caused it
                    // and no later IDs are sent.
                    string _SQLErrorMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                    if (_SQLErrorMessage != null && _SQLErrorMessage != "null")
                    {
                        _conConnection.Close();
                        throw new Exception(_SQLErrorMessage.ToString());
                    }
                }

                _conConnection.Close();
            }
			catch (Exception ex)
			{
				_conConnection.Close();
				_cmdCommand.Dispose();
				throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
			}
			
		}
		/// <summary>
		/// Deletes one link by its ID and returns the P_ERROR_MSG text. On the path that returns,
		/// that text is the literal "null", because any other text is thrown.
		/// </summary>
		public string Delete(int ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_BRANCHES_Delete";


                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // Closed before the output is read; the value comes from the command's
                        // parameter collection.
                        _conConnection.Close();
                        string _SQLErrorMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (_SQLErrorMessage != null && _SQLErrorMessage != "null")
                        {
                            _conConnection.Close();
                            throw new Exception(_SQLErrorMessage.ToString());
                        }


                        return _SQLErrorMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Sends the whole ID list as one VarChar in P_IDs, with the user name, to a single
        /// multi-delete procedure, so the list is split by the database rather than here as in
        /// DeleteMultiBranches. Returns "null" on success, as Delete(int) does.
        /// </summary>
        public string DeleteBranchesIDS(string IDs, string Username)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_MULTI__BRANCHES_DELETE";


                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        _IDs = _cmdCommand.Parameters.Add("P_IDs", MySqlDbType.VarChar);
                        _IDs.Direction = ParameterDirection.Input;
                        _IDs.Value = IDs;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = Username;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        string _SQLErrorMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (_SQLErrorMessage != null && _SQLErrorMessage != "null")
                        {
                            _conConnection.Close();
                            throw new Exception(_SQLErrorMessage.ToString());
                        }

                        _conConnection.Close();

                        return _SQLErrorMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        /// <summary>
        /// Inserts a user-branch link and returns the key the procedure writes to P_ID. When
        /// ADIntegration is "On" and TrustedRoot equals the literal tested below, the AD Department
        /// is updated first; if that sets strMSG, the method returns 0 and inserts nothing. In that
        /// mode a caller passing a non-empty strMSG also gets 0, so strMSG must start null or
        /// empty.
        /// </summary>
        public int Insert(int ID, string USERNAME, int CRG_COM_ID, int CRG_BRN_ID, string CreatedBy, ref string strMSG) {
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand();
			try {
				using (_conConnection) {
					using (_cmdCommand) {
						//2022032500c2 - START Add User To AD Branch
						if (JalvoTro.DAL.ActiveDirectory.ADUtility.ADIntegration == "On" && JalvoTro.DAL.ActiveDirectory.ADUtility.TrustedRoot == "Mibera")
						{
							// Runs before the connection string is set; the early return of 0
							// leaves through the using blocks, which dispose the unused connection
							// and command.
							AddUserToADBranch(USERNAME, CRG_COM_ID, CRG_BRN_ID, ref strMSG);
							if (!string.IsNullOrEmpty(strMSG))
							{
								return 0;
							}
						}
						//2022032500c2 - END

                        _conConnection.ConnectionString = _ConnectionString;
						_cmdCommand.Connection = _conConnection;
						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_BRANCHES_INSERT";

						_ID = _cmdCommand.Parameters.Add("P_ID",MySqlDbType.Int32);
						// Bound as output, so the key assigned by the procedure is read back from
						// it after execution.
						_ID.Direction = ParameterDirection.Output;
						_ID.Value = ID;

						_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME",MySqlDbType.VarChar);
						_USERNAME.Direction = ParameterDirection.Input;
						_USERNAME.Value = USERNAME;

						_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID",MySqlDbType.Int32);
						_CRG_COM_ID.Direction = ParameterDirection.Input;
						_CRG_COM_ID.Value = CRG_COM_ID;

						_CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID",MySqlDbType.Int32);
						_CRG_BRN_ID.Direction = ParameterDirection.Input;
						_CRG_BRN_ID.Value = CRG_BRN_ID;
						_CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY",MySqlDbType.VarChar);
						_CREATED_BY.Direction = ParameterDirection.Input;
						_CREATED_BY.Value = CreatedBy;

						JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
						_cmdCommand.ExecuteNonQuery();
						// A DBNull P_ID reads as an empty string, which Convert.ToInt32 rejects;
						// the catch logs and rewraps it.
						int iResult = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
						_conConnection.Close();
						return iResult;
					}
				}
			} catch (Exception ex) {
				_conConnection.Close();
				_cmdCommand.Dispose();
				throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
			}
		}

		/// <summary>
		/// Fills the ref arguments from the first row returned for ID. When no row comes back, all
		/// three keep the values the caller passed, so a miss looks the same as a row that matches
		/// those values.
		/// </summary>
		public void Load(ref int ID, ref string USERNAME, ref int CRG_BRN_ID) {
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand();
			try {
				using (_conConnection) {
					using (_cmdCommand) {
						_conConnection.ConnectionString = _ConnectionString;
						_cmdCommand.Connection = _conConnection;
						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_BRANCHES_Load";

						_ID = _cmdCommand.Parameters.Add("P_ID",MySqlDbType.Int32 );
						_ID.Direction = ParameterDirection.Input;
						_ID.Value = ID;

						JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
						// CloseConnection makes closing the reader close the connection as well;
						// only the first row is read, even if more are returned.
						_dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
	
						if (_dtrDataReader.HasRows) {
							_dtrDataReader.Read();
							ID = Convert.ToInt32(_dtrDataReader["ID"]);
							USERNAME = Convert.ToString(_dtrDataReader["USERNAME"]);
							CRG_BRN_ID = Convert.ToInt32(_dtrDataReader["CRG_BRN_ID"]);
						}
						_dtrDataReader.Close();
						_dtrDataReader.Dispose();
						_conConnection.Close();
						_conConnection.Dispose();
					}
				}
			} catch (Exception ex) {
				_conConnection.Close();
				_cmdCommand.Dispose();
				throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
			}
		}

		/// <summary>
		/// Returns an open reader over the links of the company. The caller owns it and must close
		/// it, which with CloseConnection also closes the connection; the command and connection
		/// stay referenced by the fields until the next call.
		/// </summary>
		public MySqlDataReader LoadAll(int COM_ID) {
			try {
				_conConnection = new MySqlConnection();
				_cmdCommand = new MySqlCommand();
				_conConnection.ConnectionString = _ConnectionString;
				_cmdCommand.Connection = _conConnection;
				_cmdCommand.CommandType = CommandType.StoredProcedure;
				_cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_BRANCHES_Load_All";

				_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID",MySqlDbType.Int32 );
				_CRG_COM_ID.Direction = ParameterDirection.Input;
				_CRG_COM_ID.Value = COM_ID;

				JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
				_dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
				return _dtrDataReader;
			} catch (Exception ex) {
				// Cleanup runs only when the connection had reached the Open state. The error is
				// rethrown with its message and inner exception but without the LogLibrary call
				// the other methods make.
				if (_conConnection.State == System.Data.ConnectionState.Open)
				{
					_conConnection.Close();
					_conConnection.Dispose();
					_cmdCommand.Dispose();
				}

				if (_dtrDataReader != null) {
					_dtrDataReader.Close();
					_dtrDataReader.Dispose();
				}
				throw new Exception(ex.Message, ex.InnerException);
			}
		}
		/// <summary>
		/// Same reader contract and error handling as LoadAll, for one user name and one branch;
		/// HasRows on the result shows whether the procedure returned a row for that pair.
		/// </summary>
		public MySqlDataReader LoadSpecificBranch(string UserName, int CRG_BRN_ID) {
			try {
				_conConnection = new MySqlConnection();
				_cmdCommand = new MySqlCommand();
				_conConnection.ConnectionString = _ConnectionString;
				_cmdCommand.Connection = _conConnection;
				_cmdCommand.CommandType = CommandType.StoredProcedure;
				_cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_BRANCHES_SPEC_Load";

				_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME",MySqlDbType.VarChar );
				_USERNAME.Direction = ParameterDirection.Input;
				_USERNAME.Value = UserName;

				_CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID",MySqlDbType.Int32 );
				_CRG_BRN_ID.Direction = ParameterDirection.Input;
				_CRG_BRN_ID.Value = CRG_BRN_ID;

				JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
				_dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
				return _dtrDataReader;
			} catch (Exception ex) {
				if (_conConnection.State == System.Data.ConnectionState.Open)
				{
					_conConnection.Close();
					_conConnection.Dispose();
					_cmdCommand.Dispose();
				}

				if (_dtrDataReader != null) {
					_dtrDataReader.Close();
					_dtrDataReader.Dispose();
				}
				throw new Exception(ex.Message, ex.InnerException);
			}
		}
		/// <summary>
		/// Rewrites one link by its ID. Unlike Insert and the branch-level Delete it makes no AD
		/// change, so moving a user to another branch here leaves the Department list as it was.
		/// </summary>
		public void Update(int ID, string USERNAME, int CRG_COM_ID, int CRG_BRN_ID) {
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand();
			try {
				using (_conConnection) {
					using (_cmdCommand) {
						_conConnection.ConnectionString = _ConnectionString;
						_cmdCommand.Connection = _conConnection;
						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_BRANCHES_Update";

						_ID = _cmdCommand.Parameters.Add("P_ID",MySqlDbType.Int32 );
						_ID.Direction = ParameterDirection.Input;
						_ID.Value = ID;

						_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME",MySqlDbType.VarChar );
						_USERNAME.Direction = ParameterDirection.Input;
						_USERNAME.Value = USERNAME;

						_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID",MySqlDbType.Int32 );
						_CRG_COM_ID.Direction = ParameterDirection.Input;
						_CRG_COM_ID.Value = CRG_COM_ID;

						_CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID",MySqlDbType.Int32 );
						_CRG_BRN_ID.Direction = ParameterDirection.Input;
						_CRG_BRN_ID.Value = CRG_BRN_ID;

						JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
						_cmdCommand.ExecuteNonQuery();
						_conConnection.Close();
					}
				}
			} catch (Exception ex) {
				_conConnection.Close();
				_cmdCommand.Dispose();
				throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
			}
		}
	}
}
