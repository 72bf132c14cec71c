/*
 * Reconciles groups, users, user branches and group memberships between Active Directory and the
 * application database, in the direction set by ADUtility.TrustedRoot. With "AD" the database is
 * changed to match the directory; with "Mibera" the directory is changed to match the database.
 * Sync is the entry point: it runs SyncGroups, SyncUsersAndBranches and SyncUsersGroups in that
 * order and reports a message key through its ref parameter. Each step loads names from both sides
 * into DataTables, upper-cases them, and uses LINQ Except and Intersect to split them into
 * one-side-only and common sets. A failure on one item is logged through ADService.LogError and
 * does not stop the remaining items.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using JalvoTro.DAL.ActiveDirectory;
using Securities.BLL;
using Securities.DAL.DataBase;

namespace JalvoTro.BLL.ActiveDirectory
{
	public static class ADSync
	{
		/// <summary>
		/// Defaults passed to ADDBWrapper.AddUser for users created from the directory. The code
		/// reassigns only strPassword and strEmail, once per added user, and being static they keep
		/// the last values between calls.
		/// </summary>
		private static int intDefaultLanguage = 1;
		private static int intUITheme = 1;
		private static string strDefaultIP = "::1";
		private static string strDesc = "";
		private static string strEmail = "";
		private static string strIPAddress = "::1";
		private static string strPassword = ADUtility.DefaultPwd;
		private static string strPath = "";
		private static string strMobile = "";
		private static string strSignt = "";

		/// <summary>
		/// The result is the key left in strMSG. It is ErrADIntegrationNotActive or ErrADRoot when
		/// a precondition fails, ADSyncDone after all three steps finish, or the exception message
		/// when an exception escapes a step.
		/// </summary>
		public static void Sync(ref string strMSG)
		{
			try
			{
				if (UtilitiesBLL.ADIntegration == "Off")
				{
					strMSG = "ErrADIntegrationNotActive";
					return;
				}

				// The configured OU path must contain an OU= component. A null path throws here
				// and lands in the outer catch.
				if (ADUtility.OUPath.IndexOf("OU=") == -1)
				{
					strMSG = "ErrADRoot";
					return;
				}

				var intCompID = 0;
				var userName = string.Empty;
				// A missing DefaultCompanyID converts to 0. A non-numeric one throws, and the
				// exception is swallowed, so the company ID stays 0 and userName stays empty
				// because the ADUser read is never reached.
				try
				{
					intCompID = Convert.ToInt32(ConfigurationManager.AppSettings["DefaultCompanyID"]);
					userName = ConfigurationManager.AppSettings["ADUser"];
				}
				catch (Exception)
				{
				}

				// Groups go first so that SyncUsersGroups can find each group's database row by
				// name. Users are created before their group membership is reconciled.
				SyncGroups(intCompID);
				SyncUsersAndBranches(intCompID);
				SyncUsersGroups(intCompID, userName);
				strMSG = "ADSyncDone";
			}
			catch (Exception e)
			{
				ADService.LogError(e);
				strMSG = e.Message;
			}
		}

		/// <summary>
		/// Reconciles the members of each group. userName comes from the ADUser setting and is
		/// passed to GetGroupUsers together with the group and company.
		/// </summary>
		private static void SyncUsersGroups(int intComID, string userName)
		{
			DataTable DTArrayADUsers = new DataTable();
			DataTable DTDump = new DataTable();
			DataTable DTUsersToDelete = new DataTable();
			DataTable DTUsersToAdd = new DataTable();
			DataTable DTArrayDBGroups = new DataTable();
			DataTable DTGroupCurrent = new DataTable();

			// AD trusted: walks the groups found under the configured path and changes database
			// membership to match.
			if (ADUtility.TrustedRoot == "AD")
			{
				foreach (var group in ADManager.GetGroupsNamesByPath())
				{
					try
					{
						// DTGroupCurrent is replaced on each pass with the group's directory
						// members, so nothing carries over from the previous group.
						FillDataTableFromArray(ADUser.GetUsersByGroup(group), ref DTGroupCurrent);

						// The DAL class is chosen by database type; both return the group rows in
						// Tables[0].
						if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
						{
							var groupsDAL = new GROUPS_DAL();
							DTArrayDBGroups = groupsDAL.LoadByName(group, intComID).Tables[0];
						}
						else
						{
							var groupsDAL = new GROUPS_DAL_MySQL();
							DTArrayDBGroups = groupsDAL.LoadByName(group, intComID).Tables[0];
						}

						// Takes the first matching row. If the group has no database row, Rows[0]
						// throws and the catch below skips this group.
						var intGroupID = int.Parse(DTArrayDBGroups.Rows[0]["ID"].ToString());
						var DTArrayDBGUsers = ADDBWrapper.GetGroupUsers(intGroupID, intComID, userName).Tables[0];

						// Names are upper-cased on both sides, so the Except and Intersect sets
						// compare case-insensitively; the queries are deferred and run when the
						// fill calls enumerate them. Example: directory {ann, Bob} and database
						// {BOB, carl} give directory-only {ANN}, database-only {CARL} and common
						// {BOB}.
						var adUsers = DTGroupCurrent.AsEnumerable().Select(row => row["Username"].ToString().ToUpper());
						var dbGUsers = DTArrayDBGUsers.AsEnumerable().Select(row => row["Username"].ToString().ToUpper());

						var arrayUsersToDelete = dbGUsers.Except(adUsers);
						var arrayUsersToAdd = adUsers.Except(dbGUsers);
						var arrayUsersIds = dbGUsers.Intersect(adUsers);

						// The tables end up holding these sets: DTUsersToAdd gets the
						// database-only names, DTUsersToDelete the directory-only names, and
						// DTDump the common ones.
						FillDataTableFromIEnumerable(arrayUsersToDelete, ref DTUsersToAdd);
						FillDataTableFromIEnumerable(arrayUsersToAdd, ref DTUsersToDelete);
						FillDataTableFromIEnumerable(arrayUsersIds, ref DTDump);

						// Each directory-only member is added to the group in the database, with
						// the group ID and the user name each passed twice. A failure is logged
						// and the next user is tried.
						foreach (DataRow UserRow in DTUsersToDelete.Rows)
						{
							try
							{
								var errorMessage = "";
								var strUserName = UserRow["NAME"].ToString();
								ADDBWrapper.AddUserToUserGroup(intGroupID, strUserName, intGroupID, intComID,
									strUserName, ref errorMessage);
								var strUserID = Convert.ToString(intGroupID);
							}
							catch (Exception e)
							{
								ADService.LogError(e);
							}
						}

						foreach (DataRow UserRow in DTUsersToAdd.Rows)
						{
							try
							{
								var strUserName = UserRow["NAME"].ToString();
							}
							catch (Exception e)
							{
								ADService.LogError(e);
							}
						}
					}
					catch (Exception e)
					{
						ADService.LogError(e);
					}
				}
			}

			// Mibera trusted: walks the company's database groups and changes directory membership
			// to match.
			if (ADUtility.TrustedRoot == "Mibera")
			{
				var dtGroups = ADDBWrapper.GetAllGroups(intComID);

				foreach (DataRow GroupRow in dtGroups.Rows)
				{
					try
					{
						var strGroupName = GroupRow["NAME"].ToString();
						FillDataTableFromArray(ADUser.GetUsersByGroup(strGroupName), ref DTGroupCurrent);

						var DTArrayDBGUsers =
							ADDBWrapper.GetGroupUsers(int.Parse(GroupRow["ID"].ToString()), intComID, userName).Tables[0];

						var adUsers = DTGroupCurrent.AsEnumerable().Select(row => row["Username"].ToString().ToUpper());
						var dbGUsers = DTArrayDBGUsers.AsEnumerable().Select(row => row["Username"].ToString().ToUpper());

						var arrayUsersToDelete = dbGUsers.Except(adUsers);
						var arrayUsersToAdd = adUsers.Except(dbGUsers);
						var arrayUsersIds = dbGUsers.Intersect(adUsers);

						FillDataTableFromIEnumerable(arrayUsersToDelete, ref DTUsersToAdd);
						FillDataTableFromIEnumerable(arrayUsersToAdd, ref DTUsersToDelete);
						FillDataTableFromIEnumerable(arrayUsersIds, ref DTDump);

						// Database-only members are added to the directory group, but only when
						// the account exists in the directory; otherwise the name is skipped
						// without logging.
						foreach (DataRow UserRow in DTUsersToAdd.Rows)
						{
							try
							{
								var strUserName = UserRow["NAME"].ToString();
								if (ADManager.UserExists(strUserName))
								{
									ADManager.AddUserToGroupByNames(strUserName, strGroupName);
								}
							}
							catch (Exception e)
							{
								ADService.LogError(e);
							}
						}

						// Directory-only members are removed from the directory group, with the
						// same existence check.
						foreach (DataRow UserRow in DTUsersToDelete.Rows)
						{
							try
							{
								var strUserName = UserRow["NAME"].ToString();

								if (ADManager.UserExists(strUserName))
								{
									ADManager.RemoveUserFromGroupByNames(strUserName, strGroupName);
								}
							}
							catch (Exception e)
							{
								ADService.LogError(e);
							}
						}
					}
					catch (Exception e)
					{
						ADService.LogError(e);
					}
				}
			}
		}

		/// <summary>
		/// Replaces Dest with a new table that has a single NAME column, one row per source string
		/// in enumeration order. AcceptChanges leaves the rows Unchanged. An empty source gives an
		/// empty table that still has the column.
		/// </summary>
		private static void FillDataTableFromIEnumerable(IEnumerable<string> Source, ref DataTable Dest)
		{
			Dest = new DataTable();
			Dest.Columns.Add("NAME", typeof(string));

			foreach (var strName in Source)
			{
				var dr = Dest.NewRow();
				dr["NAME"] = strName;
				Dest.Rows.Add(dr);
			}

			Dest.AcceptChanges();
		}

		/// <summary>
		/// Copies the listed properties of each element into a new Dest table, one row per user.
		/// Each element must be an ADUser, or the cast throws.
		/// </summary>
		private static void FillDataTableFromArrayObjUser(System.Collections.ArrayList Source, ref DataTable Dest)
		{
			Dest = new DataTable();
			Dest.Columns.Add("Username", typeof(string));
			Dest.Columns.Add("FirstName", typeof(string));
			Dest.Columns.Add("LastName", typeof(string));
			Dest.Columns.Add("DisplayName", typeof(string));
			Dest.Columns.Add("Mobile", typeof(string));
			Dest.Columns.Add("Email", typeof(string));
			Dest.Columns.Add("UserPrincipalName", typeof(string));
			Dest.Columns.Add("IsAccountActive", typeof(bool));

			for (var i = 0; i < Source.Count; i++)
			{
				var dr = Dest.NewRow();
				dr["Username"] = ((ADUser)Source[i]).UserName;
				dr["FirstName"] = ((ADUser)Source[i]).FirstName;
				dr["LastName"] = ((ADUser)Source[i]).LastName;
				dr["DisplayName"] = ((ADUser)Source[i]).DisplayName;
				dr["Mobile"] = ((ADUser)Source[i]).Mobile;
				dr["Email"] = ((ADUser)Source[i]).Email;
				dr["UserPrincipalName"] = ((ADUser)Source[i]).UserPrincipalName;
				dr["IsAccountActive"] = ((ADUser)Source[i]).IsAccountActive;
				Dest.Rows.Add(dr);
			}

			Dest.AcceptChanges();
		}

		/// <summary>
		/// Reconciles group names under the configured directory path with the company's database
		/// groups.
		/// </summary>
		private static void SyncGroups(int intComID)
		{
			var DTArrayDBGroups = new DataTable();
			var DTArrayGroups = new DataTable();
			var DTGHelper = new DataTable();
			var DTDump = new DataTable();
			var DTGroupsToAdd = new DataTable();
			var DTGroupsToDelete = new DataTable();

			FillDataTableFromIEnumerable(ADManager.GetGroupsNamesByPath(), ref DTArrayGroups);
			DTArrayDBGroups = ADDBWrapper.GetAllGroups(intComID);

			var adGroups = DTArrayGroups.AsEnumerable().Select(row => row["NAME"].ToString().ToUpper());
			var dbGroups = DTArrayDBGroups.AsEnumerable().Select(row => row["NAME"].ToString().ToUpper());

			var arrayStringToDelete = dbGroups.Except(adGroups);
			var arrayStringToAdd = adGroups.Except(dbGroups);
			var arrayStringIds = dbGroups.Intersect(adGroups);

			// The tables end up holding these sets: DTGroupsToAdd the database-only names,
			// DTGroupsToDelete the directory-only names, and DTDump the names on both sides.
			FillDataTableFromIEnumerable(arrayStringToDelete, ref DTGroupsToAdd);
			FillDataTableFromIEnumerable(arrayStringToAdd, ref DTGroupsToDelete);
			FillDataTableFromIEnumerable(arrayStringIds, ref DTDump);

			if (ADUtility.TrustedRoot == "AD")
			{
				// Directory-only groups are created in the database.
				foreach (DataRow dataRow in DTGroupsToDelete.Rows)
				{
					try
					{
						ADDBWrapper.AddBusinessGroup(dataRow[0].ToString(), intComID);
					}
					catch (Exception e)
					{
						ADService.LogError(e);
					}
				}

				// A group on both sides is reactivated when any database row for its name has
				// STATUS Inactive.
				foreach (DataRow dataRow in DTDump.Rows)
				{
					try
					{
						var strGroupName = dataRow[0].ToString();
						var tbGroup = new DataTable();
						if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
						{
							var groupsDAL = new GROUPS_DAL();
							tbGroup = groupsDAL.LoadByName(strGroupName, intComID).Tables[0];
						}
						else
						{
							var groupsDAL = new GROUPS_DAL_MySQL();
							tbGroup = groupsDAL.LoadByName(strGroupName, intComID).Tables[0];
						}
						var bIsGroupInactive = false;
						for (var i = 0; i < tbGroup.Rows.Count; i++)
						{
							if (tbGroup.Rows[i]["STATUS"].ToString() == "Inactive")
							{
								bIsGroupInactive = true;
							}
						}

						if (bIsGroupInactive)
						{
							ADDBWrapper.UpdateGroupStatusToActive(strGroupName, intComID);
						}
					}
					catch (Exception e)
					{
						ADService.LogError(e);
					}
				}

				// A database-only group is removed when any of its rows is Active; one with no
				// Active row is left alone.
				foreach (DataRow dataRow in DTGroupsToAdd.Rows)
				{
					try
					{
						var strGroupName = dataRow[0].ToString();
						var tbGroup = new DataTable();
						tbGroup.Clear();
						if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
						{
							var groupsDAL = new GROUPS_DAL();
							tbGroup = groupsDAL.LoadByName(strGroupName, intComID).Tables[0];
						}
						else
						{
							var groupsDAL = new GROUPS_DAL_MySQL();
							tbGroup = groupsDAL.LoadByName(strGroupName, intComID).Tables[0];
						}
						var bIsGroupActive = false;
						for (var i = 0; i < tbGroup.Rows.Count; i++)
						{
							if (tbGroup.Rows[i]["STATUS"].ToString() == "Active")
							{
								bIsGroupActive = true;
							}
						}

						if (bIsGroupActive)
						{
							ADDBWrapper.RemoveBusinessGroup(strGroupName, intComID);
						}
					}
					catch (Exception e)
					{
						ADService.LogError(e);
					}
				}
			}

			if (ADUtility.TrustedRoot == "Mibera")
			{
				// Database-only groups are created in the directory if absent.
				foreach (DataRow GroupRow in DTGroupsToAdd.Rows)
				{
					try
					{
						AddADGroup(GroupRow[0].ToString());
					}
					catch (Exception e)
					{
						ADService.LogError(e);
					}
				}


				// Directory-only groups are deleted from the directory.
				foreach (DataRow GroupRow in DTGroupsToDelete.Rows)
				{
					try
					{
						ADManager.DeleteGroupAccount(GroupRow[0].ToString());
					}
					catch (Exception e)
					{
						ADService.LogError(e);
					}
				}
			}
		}

		/// <summary>
		/// Creates a directory group whose name, display name, description and distinguished name
		/// all equal strGroupName, and only when no group with that name exists.
		/// </summary>
		private static void AddADGroup(string strGroupName)
		{
			if (!ADManager.GroupExists(strGroupName))
			{
				var group = new ADGroup {Description = strGroupName, DisplayName = strGroupName, DistinguishedName = strGroupName, Name = strGroupName};
				ADManager.CreateADGroup(group);
			}
		}

		/// <summary>
		/// Reads the directory user's Department as a comma-separated list of branch IDs, the
		/// format GetAllUserBranchesCode writes, and links the user to each branch. Example: "3,7"
		/// becomes "3" and "7", while "3," stops after "3" because the remainder is empty. An empty
		/// part, as in "3,,7", makes int.Parse throw after earlier branches are linked; a null
		/// Department throws on Trim.
		/// </summary>
		private static void AddUserToADBraches(string strUsername, int intCompID)
		{
			var userInfo = ADManager.LoadUser(strUsername);
			var strBranches = userInfo.Department;
			var tbBranches = new System.Collections.Generic.List<string>();
			while (strBranches.Trim() != "")
			{
				if (strBranches.IndexOf(",") == -1)
				{
					tbBranches.Add(strBranches);
					strBranches = "";
				}
				else
				{
					tbBranches.Add(strBranches.Substring(0, strBranches.IndexOf(",")));
					strBranches = strBranches.Remove(0, strBranches.IndexOf(",") + 1);
				}
			}

			foreach (var strBranche in tbBranches)
			{
				ADDBWrapper.AddUserToCompanyBranch(strUsername, intCompID, int.Parse(strBranche));
			}
		}

		/// <summary>
		/// Reconciles all users under the configured path with all database users. When the
		/// directory is trusted, it also copies their details and branches.
		/// </summary>
		private static void SyncUsersAndBranches(int intComID)
		{
			// The same user list feeds a name-only table for the set comparison and a detail table
			// used to look up names, status and contacts.
			var arrADUsers = ADManager.LoadAllUsersByPath();
			var DTArrayADUsers = new DataTable();
			FillDataTableFromArray(arrADUsers, ref DTArrayADUsers);

			var DTArrayADUsersInfo = new DataTable();
			FillDataTableFromArrayObjUser(arrADUsers, ref DTArrayADUsersInfo);

			var DTArrayDBUsers = ADDBWrapper.GetAllUsers();

			var adUsers = DTArrayADUsers.AsEnumerable().Select(row => row["Username"].ToString().ToUpper());
			var dbUsers = DTArrayDBUsers.AsEnumerable().Select(row => row["Username"].ToString().ToUpper());

			var arrayStringToDelete = dbUsers.Except(adUsers);
			var arrayStringToAdd = adUsers.Except(dbUsers);
			var arrayStringIds = dbUsers.Intersect(adUsers);

			var DTDump = new DataTable();
			var DTUsersToAdd = new DataTable();
			var DTUsersToDelete = new DataTable();

			// Here the table names match their contents: DTUsersToDelete holds the database-only
			// names, DTUsersToAdd the directory-only ones, and DTDump the names on both sides.
			FillDataTableFromIEnumerable(arrayStringToDelete, ref DTUsersToDelete);
			FillDataTableFromIEnumerable(arrayStringToAdd, ref DTUsersToAdd);
			FillDataTableFromIEnumerable(arrayStringIds, ref DTDump);

			if (ADUtility.TrustedRoot == "AD")
			{
				// These are declared outside the loops, so each user's values overwrite the
				// previous user's.
				var strErrorDump = string.Empty;
				var strADFirstName = string.Empty;
				var strADLastName = string.Empty;
				var strADDN = string.Empty;
				var strADMobile = string.Empty;
				var strADMail = string.Empty;
				var strADPN = string.Empty;
				var dADIsAccountActive = false;

				foreach (DataRow adUserRow in DTUsersToAdd.Rows)
				{
					try
					{
						// Linear search for the user's details. Every name here came from
						// arrADUsers, the list the detail table was built from, so a matching row
						// is found.
						for (var j = 0; j < DTArrayADUsersInfo.Rows.Count; j++)
						{
							if (DTArrayADUsersInfo.Rows[j]["Username"].ToString().ToUpper() ==
								adUserRow["Name"].ToString().ToUpper())
							{
								strADDN = DTArrayADUsersInfo.Rows[j]["DisplayName"].ToString();
								strADFirstName = DTArrayADUsersInfo.Rows[j]["FirstName"].ToString();
								strADLastName = DTArrayADUsersInfo.Rows[j]["LastName"].ToString();
								strADMobile = DTArrayADUsersInfo.Rows[j]["Mobile"].ToString();
								strADMail = DTArrayADUsersInfo.Rows[j]["Email"].ToString();
								strADPN = DTArrayADUsersInfo.Rows[j]["UserPrincipalName"].ToString();
								dADIsAccountActive = Convert.ToBoolean(DTArrayADUsersInfo.Rows[j]["IsAccountActive"]);
							}
						}

						var intPro = 0;
						var strBrancheList = "";
						var strADUsername = adUserRow["Name"].ToString();

						var adUserInfo = ADManager.LoadUser(strADUsername);
						ADDBWrapper.RemoveUserBranches(strADUsername, ref strBrancheList);

						intPro = ADDBWrapper.getProfiles(out intPro, intComID);
						// The new user's branch argument is the first branch returned for the
						// company. An empty list throws, and the user is skipped after logging.
						var companies = CoreComponents.MiberaSecurityIntegration.Companies.getBranches(intComID, null, 1);

						var dn = ConfigurationManager.AppSettings["Domain"];
						// The stored password is DefaultPwd from configuration or, when that is
						// empty, a random one. It is encrypted before it is passed to AddUser.
						strPassword = string.IsNullOrEmpty(ConfigurationManager.AppSettings["DefaultPwd"])
							? GenerateRandomPassword()
							: ConfigurationManager.AppSettings["DefaultPwd"];
						strPassword = OBRITIX.Framework.Common.CRYPTO.Encrypt(strPassword);
						// The fallback e-mail username@Domain is used only when the directory has
						// no address.
						strEmail = strADUsername + "@" + dn;
						// Directory status maps to database status: an active account gives 1, any
						// other gives 2.
						var intUStatus = 1;
						if (dADIsAccountActive)
						{
							intUStatus = 1;
						}
						else
						{
							intUStatus = 2;
						}

						// The user name is upper-cased, and "First Last" fills three name fields.
						// The dates passed are now, one year ahead and eighteen years back, and
						// the mobile falls back to strMobile.
						ADDBWrapper.AddUser(strADUsername.ToUpper(), strADFirstName + " " + strADLastName,
							strADFirstName + " " + strADLastName, strADFirstName + " " + strADLastName, DateTime.Now,
							DateTime.Now.AddYears(1), intUStatus, DateTime.Now, strIPAddress, strPassword, strPath,
							strDefaultIP, intComID, string.IsNullOrEmpty(strADMail) ? strEmail : strADMail, 0,
							DateTime.Now.AddYears(-18), "", intUITheme, strDesc, companies[0].ID,
							string.IsNullOrEmpty(strADMobile) ? strMobile : strADMobile, null, null, intPro, 0, 0, 0, 0, "AD",
							DateTime.Now, ref strBrancheList, 0, null);

						// Branch links come from the directory Department field and are added once
						// the user row exists.
						AddUserToADBraches(adUserRow["Name"].ToString().ToUpper(), intComID);
					}
					catch (Exception e)
					{
						ADService.LogError(e);
					}
				}

				// A user on both sides is updated only when the name, mobile, e-mail or status
				// differs from the directory. The e-mail is compared against the directory mail
				// or, when that is empty, the user principal name.
				foreach (DataRow adUserRow in DTDump.Rows)
				{
					try
					{
						var dbUser = CoreComponents.MiberaSecurityIntegration.UsersInfo.GetUserInfo(adUserRow["Name"].ToString());
						var bDiff = false;
						for (var j = 0; j < DTArrayADUsersInfo.Rows.Count; j++)
						{
							if (DTArrayADUsersInfo.Rows[j]["Username"].ToString().ToUpper() ==
								adUserRow["Name"].ToString().ToUpper())
							{
								strADDN = DTArrayADUsersInfo.Rows[j]["DisplayName"].ToString();
								strADFirstName = DTArrayADUsersInfo.Rows[j]["FirstName"].ToString();
								strADLastName = DTArrayADUsersInfo.Rows[j]["LastName"].ToString();
								strADMobile = DTArrayADUsersInfo.Rows[j]["Mobile"].ToString();
								strADMail = DTArrayADUsersInfo.Rows[j]["Email"].ToString();
								strADPN = DTArrayADUsersInfo.Rows[j]["UserPrincipalName"].ToString();
								dADIsAccountActive = Convert.ToBoolean(DTArrayADUsersInfo.Rows[j]["IsAccountActive"]);
							}
						}

						int intUStatus = 1;
						if (dADIsAccountActive)
						{
							intUStatus = 1;
						}
						else
						{
							intUStatus = 2;
						}

						if (dbUser.NAME.ToUpper() != (strADFirstName + " " + strADLastName).ToUpper()
						    || dbUser.MOBILE.ToUpper() != strADMobile
						    || dbUser.EMAIL.ToUpper() != (string.IsNullOrEmpty(strADMail) ? strADPN : strADMail).ToUpper()
						    || dbUser.STATUS != intUStatus)
						{
							bDiff = true;
						}

						var strADUsername = adUserRow["Name"].ToString();
						if (bDiff)
						{
							ADDBWrapper.UpdateUser(strADUsername.ToUpper(), strADFirstName + " " + strADLastName,
								strADFirstName + " " + strADLastName, strADFirstName + " " + strADLastName, intUStatus,
								DateTime.Now, string.IsNullOrEmpty(strADMail) ? strADPN : strADMail, strADMobile, "AD",
								DateTime.Now);
						}
					}
					catch (Exception e)
					{
						ADService.LogError(e);
					}
				}

				// Database-only users are deleted, with the user name passed as both arguments.
				foreach (DataRow aDUserRow in DTUsersToDelete.Rows)
				{
					try
					{
						var strUsername = aDUserRow["NAME"].ToString();
						ADDBWrapper.DeleteUser(strUsername, strUsername);
					}
					catch (Exception e)
					{
						ADService.LogError(e);
					}
				}
			}

			if (ADUtility.TrustedRoot == "Mibera")
			{
				// Mibera trusted: each database-only user gets a directory account when none
				// exists. The account has blank contact fields, a random password, active status,
				// and Department set to the user's branch IDs.
				foreach (DataRow aDUserRow in DTUsersToDelete.Rows)
				{
					try
					{
						var strUsername = aDUserRow["NAME"].ToString();
						var ADAddUsername = strUsername;
						if (!ADManager.UserExists(ADAddUsername))
						{
							var objUser = new ADUser();
							objUser.Department = GetAllUserBranchesCode(ADAddUsername, intComID);
							objUser.DistinguishedName = "";
							objUser.Email = "";
							objUser.Fax = "";
							objUser.FirstName = "";
							objUser.Groups = new System.Collections.ArrayList();
							objUser.HomePhone = "";
							objUser.IsAccountActive = true;
							objUser.LastName = "";
							objUser.MailingAddress = "";
							objUser.MiddleInitial = "";
							objUser.Mobile = "";
							objUser.OfficePhone = "";
							objUser.Password = GenerateRandomPassword();
							objUser.PostalAddress = "";
							objUser.ResidentialAddress = "";
							objUser.Title = "";
							objUser.Url = "";
							objUser.UserName = ADAddUsername;
							objUser.UserPrincipalName = ADAddUsername;

							ADManager.CreateADUser(objUser);
						}
					}
					catch (Exception e)
					{
						ADService.LogError(e);
					}
				}


				// Directory-only users are disabled in the directory, not deleted.
				foreach (DataRow aDUserRow in DTUsersToAdd.Rows)
				{
					try
					{
						ADManager.DisableUserAccount(aDUserRow["NAME"].ToString());
					}
					catch (Exception e)
					{
						ADService.LogError(e);
					}
				}
			}
		}

		/// <summary>
		/// Joins the user's branch IDs with commas, so IDs 3 and 7 give "3,7" and no branches give
		/// an empty string. The trailing comma is cut only when at least one row was added.
		/// </summary>
		private static string GetAllUserBranchesCode(string strUsername, int ComID)
		{
			var tbBranches = ADDBWrapper.GetAllUserBranches(ComID, strUsername);
			var strBranches = "";
			if (tbBranches.Rows.Count > 0)
			{
				foreach (DataRow dRow in tbBranches.Rows)
				{
					strBranches += dRow["ID"].ToString();
					strBranches += ",";
				}

				strBranches = strBranches.Substring(0, strBranches.Length - 1);
			}

			return strBranches;
		}

		/// <summary>
		/// Replaces Dest with a one-column Username table built from a list of ADUser objects; any
		/// other element type makes the cast throw.
		/// </summary>
		private static void FillDataTableFromArray(System.Collections.ArrayList Source, ref DataTable Dest)
		{
			Dest = new DataTable();
			Dest.Columns.Add("Username", typeof(string));

			for (var i = 0; i < Source.Count; i++)
			{
				var dr = Dest.NewRow();
				dr["Username"] = ((ADUser)Source[i]).UserName;
				Dest.Rows.Add(dr);
			}

			Dest.AcceptChanges();
		}

		/// <summary>
		/// 18 random bytes encode to 24 Base64 characters with no padding, so the result has 28
		/// characters. The fixed prefix contains an upper-case letter, a lower-case letter, a digit
		/// and a symbol whatever the random part is.
		/// </summary>
		private static string GenerateRandomPassword()
		{
			var bytes = new byte[18];
			using (var rng = new RNGCryptoServiceProvider())
			{
				rng.GetBytes(bytes);
			}

			return "Aa1!" + Convert.ToBase64String(bytes);
		}

		/// <summary>
		/// Sets the directory password through a new ADUser that holds only the name. strMSG is
		/// changed only on failure, to ErrChangePasswordAD.
		/// </summary>
		public static void ResetPassword(string Username, string NewPassword, ref string strMSG)
		{
			try
			{
				var adUser = new ADUser();
				adUser.UserName = Username;
				adUser.SetPassword(NewPassword);
			}
			catch (Exception e)
			{
				ADService.LogError(e);
				strMSG = "ErrChangePasswordAD";
			}
		}
		/// <summary>
		/// Delegates the credential check to ADManager.
		/// </summary>
		public static bool IsUserValid(string Username, string Password)
		{
			return (ADManager.IsUserValid(Username, Password));
		}
	}
}
