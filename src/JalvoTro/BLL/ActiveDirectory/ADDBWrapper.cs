/*
 * Connects Active Directory synchronization to the application's own security and organization
 * tables: users, user-branch links, branches, business groups and user-group memberships. Nearly
 * every method first reads UtilitiesBLL.ADIntegration. When sync is off, it returns at once with
 * an empty table or data set, false, 0, or the "ErrADIntegrationNotActive" code, and touches no
 * database. Otherwise it picks a data-access class by UtilitiesBLL.CurrentDBType, creates a new
 * instance and forwards its arguments; the Oracle and MySQL classes often take extra audit or
 * filter arguments that the SQL variants lack. Read methods load the returned data reader into a
 * DataTable, and the group status methods read a row and write it back with a new status. The
 * class keeps no state of its own, so its methods can be called in any order.
 */
using System;
using System.Linq;
using System.Data;
using JalvoTro.BLL;
using Securities.BLL;
using Securities.DAL.DataBase;
using CoreComponents;
using Organizations.BLL;
using Organizations.DAL.DataBase;

namespace JalvoTro.BLL.ActiveDirectory
{
    /// <summary>
    /// A static class with no fields. Each call builds a fresh data-access object inside the chosen
    /// branch, so nothing is cached or shared between calls. The only inputs besides the arguments
    /// are the two static settings read from UtilitiesBLL.
    /// </summary>
    public static class ADDBWrapper
    {
        /// <summary>
        /// Add User from AD
        /// </summary>
        public static string AddUser(string _USERNAME,
        string _NAME,
        string _NAME2,
        string _SHORT_NAME,
        DateTime _EFFECTIVE_DATE,
        DateTime _EXPIRY_DATE,
        int _STATUS,
        DateTime _STATUS_DATE,
        string _IP_ADDRESS,
        string _PASSWORD,
        string _PATH,
        string _DEFAULT_IP_ADDRESS,
        int _CRG_COM_ID,
        string _EMAIL,
        int _FAILED_LOGIN_ATTEMPTS,
        DateTime? _BIRTH_DATE,
        string _PICTURE,
        int _UI_THEME,
        string _DESCRIPTION,
        int _CRG_BRN_ID,
        string _MOBILE,
        int? _USER_TYPE,
        int? CHANNEL,
        int CSR_PROF_ID,
        int IS_EXTERENAL_USER,
        int? CREDIT_USER_LIMIT,
        int? DEBIT_USER_LIMIT,
        int SIGNATURE,
        string CREATED_BY,
        DateTime CREATION_DATE,
        ref string strMsg,
        int Is_PORTAL,
        int? CAM_APP_ID
        )
        {
            // Only the exact string "Off" stops the call, because C# string equality is ordinal
            // and case-sensitive. A null, empty or differently cased value falls through and the
            // database is written.
            if (UtilitiesBLL.ADIntegration == "Off")
            {
                // The code is stored in the ref parameter and also returned, so a caller that
                // reads either one sees the same value.
                strMsg = "ErrADIntegrationNotActive";
                return strMsg;
            }

            // Only Oracle and MySql have branches here. For any other database type, neither block
            // runs and the method returns strMsg exactly as the caller passed it in.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {

                USERS_DAL OUSERS_DAL = new USERS_DAL();

                // The existence check makes repeated syncs of the same account harmless. An
                // existing username is left untouched, so this method never overwrites a user's
                // data; UpdateUser is the path for changes.
                if (!OUSERS_DAL.UserExist(_USERNAME))
                {
                    // strMsg is handed to CreateNewUser by ref, so whatever message the data layer
                    // writes is what this method returns at the end.
                    _USERNAME = OUSERS_DAL.CreateNewUser(_USERNAME,
                                                     _NAME,
                                                     _NAME2,
                                                     _SHORT_NAME,
                                                     _EFFECTIVE_DATE,
                                                     _EXPIRY_DATE,
                                                     _STATUS,
                                                     _STATUS_DATE,
                                                     _IP_ADDRESS,
                                                     _PASSWORD,
                                                     _PATH,
                                                     _DEFAULT_IP_ADDRESS,
                                                     _CRG_COM_ID,
                                                     _EMAIL,
                                                     _FAILED_LOGIN_ATTEMPTS,
                                                     _BIRTH_DATE,
                                                     _PICTURE,
                                                     _UI_THEME,
                                                     _DESCRIPTION,
                                                     _CRG_BRN_ID,
                                                     _MOBILE,
                                                     _USER_TYPE,
                                                     CHANNEL,
                                                     CSR_PROF_ID,
                                                     IS_EXTERENAL_USER,
                                                     CREDIT_USER_LIMIT,
                                                     DEBIT_USER_LIMIT,
                                                     SIGNATURE,
                                                     CREATED_BY,
                                                     CREATION_DATE,
                                                     ref strMsg,
                                                     Is_PORTAL,
                                                     CAM_APP_ID);
                }
            }

            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                // Same flow as the Oracle branch with the MySQL class. The argument list is
                // positional and many neighbouring parameters share a type (string, int,
                // DateTime), so two swapped arguments would still compile and write into the wrong
                // columns. Keep this list in the same order as the Oracle call.
                USERS_DAL_MySQL OUSERS_DAL = new USERS_DAL_MySQL();
                if (!OUSERS_DAL.UserExist(_USERNAME))
                {
                    _USERNAME = OUSERS_DAL.CreateNewUser(_USERNAME,
                                                     _NAME,
                                                     _NAME2,
                                                     _SHORT_NAME,
                                                     _EFFECTIVE_DATE,
                                                     _EXPIRY_DATE,
                                                     _STATUS,
                                                     _STATUS_DATE,
                                                     _IP_ADDRESS,
                                                     _PASSWORD,
                                                     _PATH,
                                                     _DEFAULT_IP_ADDRESS,
                                                     _CRG_COM_ID,
                                                     _EMAIL,
                                                     _FAILED_LOGIN_ATTEMPTS,
                                                     _BIRTH_DATE,
                                                     _PICTURE,
                                                     _UI_THEME,
                                                     _DESCRIPTION,
                                                     _CRG_BRN_ID,
                                                     _MOBILE,
                                                     _USER_TYPE,
                                                     CHANNEL,
                                                     CSR_PROF_ID,
                                                     IS_EXTERENAL_USER,
                                                     CREDIT_USER_LIMIT,
                                                     DEBIT_USER_LIMIT,
                                                     SIGNATURE,
                                                     CREATED_BY,
                                                     CREATION_DATE,
                                                     ref strMsg,
                                                     Is_PORTAL,
                                                     CAM_APP_ID);
                }
            }
            // Both the return value and the ref parameter hold the same string here, whichever
            // path ran.
            return strMsg;
        }
        /// <summary>
        /// Update User from AD
        /// </summary>
        public static string UpdateUser
        (
        string _USERNAME,
        string _NAME,
        string _NAME2,
        string _SHORT_NAME,
        int _STATUS,
        DateTime _STATUS_DATE,
        string _EMAIL,
        string _MOBILE,
        string _MODIFY_BY,
        DateTime _MODIFICATION_DATE
        )
        {
            // Starts empty, so string.Empty comes back in two cases: the username does not exist,
            // or the database type is neither Oracle nor MySql. Only UpdateAD's result replaces
            // this value.
            string strMSG = string.Empty;

            // Unlike AddUser, this method has no ref message, so the error code reaches the caller
            // only through the return value.
            if (UtilitiesBLL.ADIntegration == "Off")
            {
                strMSG = "ErrADIntegrationNotActive";
                return strMSG;
            }

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL OUSERS_DAL = new USERS_DAL();

                // Mirrors AddUser in reverse: the update runs only when the user already exists,
                // and a missing user is not created here.
                if (OUSERS_DAL.UserExist(_USERNAME))
                {
                    // Only the names, status with its date, email, mobile and the modifier stamp
                    // are passed, so other columns such as company, branch or password cannot
                    // change through this path.
                    strMSG = OUSERS_DAL.UpdateAD(_USERNAME,
                                                 _NAME,
                                                 _NAME2,
                                                 _SHORT_NAME,
                                                 _STATUS,
                                                 _STATUS_DATE,
                                                 _EMAIL,
                                                 _MOBILE,
                                                 _MODIFY_BY,
                                                 _MODIFICATION_DATE);
                }
            }

            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_DAL_MySQL OUSERS_DAL = new USERS_DAL_MySQL();

                if (OUSERS_DAL.UserExist(_USERNAME))
                {
                    strMSG = OUSERS_DAL.UpdateAD(_USERNAME,
                                                 _NAME,
                                                 _NAME2,
                                                 _SHORT_NAME,
                                                 _STATUS,
                                                 _STATUS_DATE,
                                                 _EMAIL,
                                                 _MOBILE,
                                                 _MODIFY_BY,
                                                 _MODIFICATION_DATE);
                }
            }
            return strMSG;
        }
        /// <summary>
        /// Delete User from AD
        /// </summary>

        public static void DeleteUser(string USERNAME, string LogedinUser)
        {
            // The method returns void, so when sync is off the caller gets no sign that nothing
            // was done.
            if (UtilitiesBLL.ADIntegration == "Off")
            {
                return;
            }

            try
            {
                // This is not a delete call: the user's status is set to the literal 2, stamped
                // with the local DateTime.Now and, on Oracle and MySQL, with the acting user.
                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                {
                    USERS_DAL Super = new USERS_DAL();
                    Super.UpdateUserStatus(USERNAME, 2, DateTime.Now, LogedinUser);
                }
                else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
                {
                    USERS_DAL_MySQL Super = new USERS_DAL_MySQL();
                    Super.UpdateUserStatus(USERNAME, 2, DateTime.Now, LogedinUser);
                }
                else
                {
                    // Unlike the other branches, the SQL class's UpdateUserStatus overload takes
                    // no acting-user argument, so LogedinUser is not recorded on this path.
                    USERS_DAL_SQL Super = new USERS_DAL_SQL();
                    Super.UpdateUserStatus(USERNAME, 2, DateTime.Now);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Add User Company Branch
        /// </summary>

        public static bool AddUserToCompanyBranch(string USERNAME, int CRG_COM_ID, int CRG_BRN_ID)
        {
            int ID = 0;// NEW ROW

            if (UtilitiesBLL.ADIntegration == "Off")
            {
                return false;
            }

            try
            {
                // This buffer is passed by ref to the Oracle and MySQL Insert calls.
                string strMsg = string.Empty;

                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                {
                    USERS_BRANCHES_DAL OUSERS_BRANCHES_DAL = new USERS_BRANCHES_DAL();
                    // The literal "AD" is sent as the creating user on Oracle and MySQL, so links
                    // made here can be told apart from links made by a person. The SQL overload
                    // has no such argument.
                    ID = OUSERS_BRANCHES_DAL.Insert(ID, USERNAME, CRG_COM_ID, CRG_BRN_ID, "AD", ref strMsg);
                }
                else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
                {
                    USERS_BRANCHES_DAL_MySQL OUSERS_BRANCHES_DAL = new USERS_BRANCHES_DAL_MySQL();
                    ID = OUSERS_BRANCHES_DAL.Insert(ID, USERNAME, CRG_COM_ID, CRG_BRN_ID, "AD", ref strMsg);
                }
                else
                {
                    USERS_BRANCHES_DAL_SQL OUSERS_BRANCHES_DAL = new USERS_BRANCHES_DAL_SQL();
                    ID = OUSERS_BRANCHES_DAL.Insert(ID, USERNAME, CRG_COM_ID, CRG_BRN_ID);
                }

                // true means only that the chosen Insert returned without throwing. Any exception
                // from any branch is caught below and turned into false, so the caller cannot see
                // its cause.
                return true;
            }
            catch (Exception)
            {

                return false;
            }
        }

        /// <summary>
        /// Removes one user-branch link by its row ID. Oracle and MySQL call DeleteAD, while SQL
        /// calls the plain Delete. strMSG is written only when sync is off; otherwise it keeps the
        /// caller's value.
        /// </summary>
        public static void RemoveUserFromCompanyBranch(int ID, ref string strMSG)
        {
            if (UtilitiesBLL.ADIntegration == "Off")
            {
                strMSG = "ErrADIntegrationNotActive";
                return;
            }

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_BRANCHES_DAL OUSERS_BRANCHES_DAL = new USERS_BRANCHES_DAL();
                OUSERS_BRANCHES_DAL.DeleteAD(ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_BRANCHES_DAL_MySQL OUSERS_BRANCHES_DAL = new USERS_BRANCHES_DAL_MySQL();
                OUSERS_BRANCHES_DAL.DeleteAD(ID);
            }
            else
            {
                USERS_BRANCHES_DAL_SQL OUSERS_BRANCHES_DAL = new USERS_BRANCHES_DAL_SQL();
                OUSERS_BRANCHES_DAL.Delete(ID);
            }
        }

        /// <summary>
        /// Removes every branch link of one username, with strMSG filled by the data layer. This
        /// method does not read ADIntegration. Oracle gets its own class, and every other database
        /// type, SQL included, goes to the MySQL class.
        /// </summary>
        public static void RemoveUserBranches(string Username, ref string strMSG)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_BRANCHES_DAL OUSERS_BRANCHES_DAL = new USERS_BRANCHES_DAL();
                OUSERS_BRANCHES_DAL.Delete(Username, ref strMSG);
            }
            else
            {
                USERS_BRANCHES_DAL_MySQL OUSERS_BRANCHES_DAL = new USERS_BRANCHES_DAL_MySQL();
                OUSERS_BRANCHES_DAL.Delete(Username, ref strMSG);
            }

        }

        /// <summary>
        /// Get All Users
        /// </summary>
        public static DataTable GetAllUsers()
        {
            // A new empty table is returned rather than null, so callers can always loop over Rows
            // or read Columns without a null check.
            if (UtilitiesBLL.ADIntegration == "Off")
            {
                return new DataTable();
            }

            DataTable Users = new DataTable();

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL Super = new USERS_DAL();
                // DataTable.Load reads the reader and builds the columns from its schema, so the
                // table's shape comes from each database's LoadAll query, not from this class.
                Users.Load(Super.LoadAll());
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_DAL_MySQL Super = new USERS_DAL_MySQL();
                Users.Load(Super.LoadAll());
            }
            else
            {
                USERS_DAL_SQL Super = new USERS_DAL_SQL();
                Users.Load(Super.LoadAll());
            }

            return Users;
        }

        /// <summary>
        /// Get All Groups
        /// </summary>
        public static DataTable GetAllGroups(int COM_ID)
        {
            // The same empty-table rule as GetAllUsers. COM_ID is ignored on this path.
            if (UtilitiesBLL.ADIntegration == "Off")
            {
                return new DataTable();
            }

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {

                // On Oracle and MySQL, the groups are filtered by COM_ID inside LoadAll.
                GROUPS_DAL OGROUPS_DAL = new GROUPS_DAL();
                var reader = OGROUPS_DAL.LoadAll(COM_ID);
                var dt = new DataTable();
                dt.Load(reader);
                return dt;
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {

                GROUPS_DAL_MySQL OGROUPS_DAL = new GROUPS_DAL_MySQL();
                var reader = OGROUPS_DAL.LoadAll(COM_ID);
                var dt = new DataTable();
                dt.Load(reader);
                return dt;
            }
            else
            {
                // The SQL class's LoadAll takes no company argument, so on SQL, COM_ID has no
                // effect and the result is not narrowed by company here.
                GROUPS_DAL_SQL OGROUPS_DAL = new GROUPS_DAL_SQL();
                var reader = OGROUPS_DAL.LoadAll();
                var dt = new DataTable();
                dt.Load(reader);
                return dt;
            }

        }
        /// <summary>
        /// Get All User_Group Relationship
        /// </summary>
        public static DataTable GetAllUserGroups()
        {
            if (UtilitiesBLL.ADIntegration == "Off")
            {
                return new DataTable();
            }

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                // The fixed arguments 0 and 1 go to LoadAll on Oracle and MySQL alike. Change them
                // together so both databases return the same set.
                int ID = 0;
                USERS_GROUPS_DAL OUSERS_GROUPS_DAL = new USERS_GROUPS_DAL();

                var reader = OUSERS_GROUPS_DAL.LoadAll(ID, 1);
                var dt = new DataTable();
                dt.Load(reader);
                return dt;
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                int ID = 0;
                USERS_GROUPS_DAL_MySQL OUSERS_GROUPS_DAL = new USERS_GROUPS_DAL_MySQL();

                var reader = OUSERS_GROUPS_DAL.LoadAll(ID, 1);
                var dt = new DataTable();
                dt.Load(reader);
                return dt;
            }
            else
            {
                // The SQL overload takes no arguments, so this branch has no counterpart to the
                // fixed values used above.
                USERS_GROUPS_DAL_SQL OUSERS_GROUPS_DAL = new USERS_GROUPS_DAL_SQL();
                DataTable Users = new DataTable();
                var reader = OUSERS_GROUPS_DAL.LoadAll();
                Users.Load(reader);

                return Users;
            }

        }
        /// <summary>
        /// Add User to Specific Group
        /// </summary>

        public static int AddUserToUserGroup(int ID, string USERNAME, int CSR_GRP_ID, int CRG_COM_ID, string CREATED_BY, ref string ErrMsg)
        {
            // 0 is returned together with the error code. A caller should check ErrMsg rather than
            // rely on 0 alone, because the insert's own return value is passed through unchanged.
            if (UtilitiesBLL.ADIntegration == "Off")
            {
                ErrMsg = "ErrADIntegrationNotActive";
                return 0;
            }

            // Only Oracle has its own branch. Every other database type, SQL included, uses the
            // MySQL class. The insert's result and its ErrMsg, passed by ref, go straight back to
            // the caller.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_GROUPS_DAL OUSERS_GROUPS_DGAL = new USERS_GROUPS_DAL();

                return OUSERS_GROUPS_DGAL.InsertToUserHasAccessOnGroupCom(ID, USERNAME, CSR_GRP_ID, CRG_COM_ID, CREATED_BY, ref ErrMsg);
            }
            else
            {
                USERS_GROUPS_DAL_MySQL OUSERS_GROUPS_DGAL = new USERS_GROUPS_DAL_MySQL();

                return OUSERS_GROUPS_DGAL.InsertToUserHasAccessOnGroupCom(ID, USERNAME, CSR_GRP_ID, CRG_COM_ID, CREATED_BY, ref ErrMsg);
            }

        }
        /// <summary>
        /// Remove User from Specific Group
        /// </summary>
        public static void RemoveUserFromUserGroup(string Username, int? COM_ID, int GrpID)
        {
            // Holds the membership row ID found below. When no row matches GrpID, the loop never
            // runs and the delete call receives this starting value of 0.
            int UGRP_ID = 0;
            if (UtilitiesBLL.ADIntegration == "Off")
            {
                return;
            }

            // The outer test groups Oracle and MySQL, and the inner tests pick between them.
            // Everything else falls to the SQL branch, which looks up and deletes in the same way.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle || UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                {
                    USERS_GROUPS_DAL OUSERS_GROUPS_DAL = new USERS_GROUPS_DAL();

                    // Field<Decimal> needs both columns to arrive as decimal, or it throws
                    // InvalidCastException. The MySQL and SQL branches use Convert.ToInt32
                    // instead, which accepts any convertible numeric type. GrpID is widened to
                    // decimal for the comparison.
                    var selectedRows = from rows in OUSERS_GROUPS_DAL.LoadUserGroups(Username, COM_ID).Tables[0].AsEnumerable()
                                       where rows.Field<Decimal>("CSR_GRP_ID") == GrpID
                                       select rows.Field<Decimal>("ID"); // Here I am extracting a list of custom values

                    // Only the first match is used. If the user holds the same group twice under
                    // one company, one call removes one link and a second call is needed for the
                    // other.
                    foreach (var row in selectedRows)
                    {
                        // The explicit decimal-to-int cast drops any fractional part and throws
                        // OverflowException for values outside the int range.
                        UGRP_ID = (int)row;
                        break;
                    }
                    OUSERS_GROUPS_DAL.DeleteAD(UGRP_ID);
                }
                else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
                {
                    USERS_GROUPS_DAL_MySQL OUSERS_GROUPS_DAL = new USERS_GROUPS_DAL_MySQL();
                    // Only the first table of the returned set is read. COM_ID may be null and is
                    // passed through to LoadUserGroups as given.
                    var selectedRows = from rows in OUSERS_GROUPS_DAL.LoadUserGroups(Username, COM_ID).Tables[0].AsEnumerable()
                                       where Convert.ToInt32(rows["CSR_GRP_ID"]) == GrpID
                                       select Convert.ToInt32(rows["ID"]); // Here I am extracting a list of custom values

                    foreach (var row in selectedRows)
                    {
                        UGRP_ID = (int)row;
                        break;
                    }
                        // MySQL deletes through DeleteAD, like Oracle. The SQL branch below calls
                        // Delete instead.
                        OUSERS_GROUPS_DAL.DeleteAD(UGRP_ID);
                
                }
            }
            else
            {
                USERS_GROUPS_DAL_SQL OUSERS_GROUPS_DAL = new USERS_GROUPS_DAL_SQL();
                // The lookup matches the MySQL branch. The found ID goes to the SQL class's
                // Delete.
                var selectedRows = from rows in OUSERS_GROUPS_DAL.LoadUserGroups(Username, COM_ID).Tables[0].AsEnumerable()
                                   where Convert.ToInt32(rows["CSR_GRP_ID"]) == GrpID
                                   select Convert.ToInt32(rows["ID"]);

                foreach (var row in selectedRows)
                {
                    UGRP_ID = row;
                    break;
                }
                OUSERS_GROUPS_DAL.Delete(UGRP_ID);
            }

        }
        /// <summary>
        /// Get Users Belong to Group and has access on COM
        /// </summary>
        public static DataSet GetGroupUsers(int iGroupID, int? COM_ID, string userName)
        {
            if (UtilitiesBLL.ADIntegration == "Off")
            {
                return new DataSet();
            }

            // Needed only to satisfy the out parameter of LoadGroupUsers. The count is discarded.
            int Rows = 0;

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_GROUPS_DAL OUSERS_GROUPS_DAL = new USERS_GROUPS_DAL();

                // The same fixed values 1000000 and 1 are passed on every branch. On Oracle and
                // MySQL, userName and COM_ID go through as filters; the second argument is null.
                return OUSERS_GROUPS_DAL.LoadGroupUsers(iGroupID, null, 1000000, 1, out Rows, userName, COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_GROUPS_DAL_MySQL OUSERS_GROUPS_DAL = new USERS_GROUPS_DAL_MySQL();

                return OUSERS_GROUPS_DAL.LoadGroupUsers(iGroupID, null, 1000000, 1, out Rows, userName, COM_ID);

            }
            else
            {
                USERS_GROUPS_DAL_SQL OUSERS_GROUPS_DAL = new USERS_GROUPS_DAL_SQL();
                // The SQL overload has no userName parameter, so that filter applies only on
                // Oracle and MySQL.
                return OUSERS_GROUPS_DAL.LoadGroupUsers(iGroupID, 1000000, 1, out Rows, COM_ID);
            }

        }
        /// <summary>
        /// Returns the branches of one company that are linked to the given username. Each database
        /// branch loads its reader into a new table, and an empty table comes back when sync is
        /// off.
        /// </summary>
        public static DataTable GetAllUserBranches(int iCompanyID, string USERNAME)
        {
            if (UtilitiesBLL.ADIntegration == "Off")
            {
                return new DataTable(); 
            }

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                var OBRANCHES_DAL = new BRANCHES_DAL();
                var reader = OBRANCHES_DAL.LoadByCompanyIDAndUserName(iCompanyID,USERNAME);
                var tbl = new DataTable();
                tbl.Load(reader);
                return tbl;
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                var OBRANCHES_DAL_My_SQL = new BRANCHES_DAL_My_SQL();
                var reader = OBRANCHES_DAL_My_SQL.LoadByCompanyIDAndUserName(iCompanyID, USERNAME);
                var tbl = new DataTable();
                tbl.Load(reader);
                return tbl;
            }
            else
            {
                var OBRANCHES_DAL_SQL = new BRANCHES_DAL_SQL();
                var reader = OBRANCHES_DAL_SQL.LoadByCompanyIDAndUserName(iCompanyID,USERNAME);
                var tbl = new DataTable();
                tbl.Load(reader);
                return tbl;
            }

        }

        /// <summary>
        /// Get All Company Branches
        /// </summary>
        public static DataTable GetAllBranchesForCompany(COMPANIES OCOMPANIES)
        {
            if (UtilitiesBLL.ADIntegration == "Off")
            {
                return new DataTable();
            }

            // MySQL and SQL Server both use the SQL Server class here.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                var OBRANCHES_DAL = new BRANCHES_DAL();
                // OCOMPANIES is dereferenced with no check, so a null argument throws
                // NullReferenceException. Only its ID is read.
                var reader = OBRANCHES_DAL.LoadByCompanyID(OCOMPANIES.ID);
                var tbl = new DataTable();
                tbl.Load(reader);
                return tbl;
            }
            else
            {
                // The SQL class is used for every non-Oracle type, MySQL included, unlike
                // GetAllBranches below, which has a separate MySQL branch.
                var OBRANCHES_DAL_SQL = new BRANCHES_DAL_SQL();
                var reader = OBRANCHES_DAL_SQL.LoadByCompanyID(OCOMPANIES.ID);
                var tbl = new DataTable();
                tbl.Load(reader);
                return tbl;
            }

        }
        /// <summary>
        /// Get All Branches
        /// </summary>
        public static DataTable GetAllBranches(int COM_ID)
        {
            if (UtilitiesBLL.ADIntegration == "Off")
            {
                return new DataTable();
            }

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                var OBRANCHES_DAL = new BRANCHES_DAL();
                // COM_ID narrows the branches on Oracle and MySQL.
                var reader = OBRANCHES_DAL.LoadAll(COM_ID);
                var tbl = new DataTable();
                tbl.Load(reader);
                return tbl;
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                var OBRANCHES_DAL_My_SQL = new BRANCHES_DAL_My_SQL();
                var reader = OBRANCHES_DAL_My_SQL.LoadAll(COM_ID);
                var tbl = new DataTable();
                tbl.Load(reader);
                return tbl;
            }
            else
            {
                var OBRANCHES_DAL_SQL = new BRANCHES_DAL_SQL();
                // The SQL class's LoadAll takes no company ID, so on SQL every branch is returned
                // regardless of COM_ID.
                var reader = OBRANCHES_DAL_SQL.LoadAll();
                var tbl = new DataTable();
                tbl.Load(reader);
                return tbl;
            }

        }



        /// <summary>
        /// Add Branch To Company
        /// </summary>

        public static void AddBranch
        (
        int _ID,
        string _NAME,
        string _NAME2,
        string _PHONE,
        string _FAX,
        string _EMAIL,
        string _ADDRESS,
        string _ADDRESS2,
        int _CRG_COM_ID,
        int _CRG_ARA_CODE,
        int _CRG_CTY_CODE,
        string _CRG_CNT_CODE,
        string _APPREVIATION,
        int? _CRG_BRN_ID,
        string _CRG_CUR_CODE
        )
        {
            // The method returns void, so when sync is off the caller gets no sign that the branch
            // was not added.
            if (UtilitiesBLL.ADIntegration == "Off")
            {
                return;
            }

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                var OBRANCHES_DAL = new BRANCHES_DAL();
                // All three database classes take the same fifteen arguments in the same order.
                // Adding a column means changing the three calls together.
                _ID = OBRANCHES_DAL.Insert(_ID, _NAME,
                                                 _NAME2,
                                                 _PHONE,
                                                 _FAX,
                                                 _EMAIL,
                                                 _ADDRESS,
                                                 _ADDRESS2,
                                                 _CRG_COM_ID,
                                                 _CRG_ARA_CODE,
                                                 _CRG_CTY_CODE,
                                                 _CRG_CNT_CODE,
                                                 _APPREVIATION,
                                                 _CRG_BRN_ID,
                                                 _CRG_CUR_CODE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                var OBRANCHES_DAL = new BRANCHES_DAL_My_SQL();
                _ID = OBRANCHES_DAL.Insert(_ID, _NAME,
                                                 _NAME2,
                                                 _PHONE,
                                                 _FAX,
                                                 _EMAIL,
                                                 _ADDRESS,
                                                 _ADDRESS2,
                                                 _CRG_COM_ID,
                                                 _CRG_ARA_CODE,
                                                 _CRG_CTY_CODE,
                                                 _CRG_CNT_CODE,
                                                 _APPREVIATION,
                                                 _CRG_BRN_ID,
                                                 _CRG_CUR_CODE);
            }
            else
            {
                var OBRANCHES_DAL = new BRANCHES_DAL_SQL();
                _ID = OBRANCHES_DAL.Insert(_ID, _NAME,
                                                 _NAME2,
                                                 _PHONE,
                                                 _FAX,
                                                 _EMAIL,
                                                 _ADDRESS,
                                                 _ADDRESS2,
                                                 _CRG_COM_ID,
                                                 _CRG_ARA_CODE,
                                                 _CRG_CTY_CODE,
                                                 _CRG_CNT_CODE,
                                                 _APPREVIATION,
                                                 _CRG_BRN_ID,
                                                 _CRG_CUR_CODE);
            }

        }
        /// <summary>
        /// Remove Branch From Company
        /// </summary>
        public static string RemoveBranch(int ID, int CRG_COM_ID)
        {
            // Here the error code is returned directly rather than through a ref parameter.
            if (UtilitiesBLL.ADIntegration == "Off")
            {
                return "ErrADIntegrationNotActive";
            }

            // Only Oracle has its own class. MySQL and every other type use BRANCHES_DAL_SQL. The
            // string from Delete is passed back unchanged.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                var OBRANCHES_DAL = new BRANCHES_DAL();
                return OBRANCHES_DAL.Delete(ID, CRG_COM_ID);
            }
            else
            {
                var OBRANCHES_DAL = new BRANCHES_DAL_SQL();
                return OBRANCHES_DAL.Delete(ID, CRG_COM_ID);
            }

        }

        /// <summary>
        /// Add Group from AD
        /// </summary>
        public static int AddBusinessGroup(string strGroup, int intComID)
        {
            // 0 is returned when sync is off. The same 0 is passed below as the row ID for the
            // insert.
            if (UtilitiesBLL.ADIntegration == "Off")
            {
                return 0;
            }
            int NEW_ROW = 0;
            string ERR_MSG = "";

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                GROUPS_DAL OGROUPS_DAL = new GROUPS_DAL();

                // strGroup fills all three name fields, and DateTime.Now both timestamps. The
                // Oracle and MySQL calls use identical literal arguments; keep them in step.
                NEW_ROW = OGROUPS_DAL.Insert(NEW_ROW, strGroup, strGroup, strGroup, 1, DateTime.Now, 1, intComID,
                    1, 1, 1, 1, 1, 1, "", 1, 1, 1,
                    ref ERR_MSG, "", DateTime.Now, -1);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                GROUPS_DAL_MySQL OGROUPS_DAL = new GROUPS_DAL_MySQL();

                NEW_ROW = OGROUPS_DAL.Insert(NEW_ROW, strGroup, strGroup, strGroup, 1, DateTime.Now, 1, intComID,
                    1, 1, 1, 1, 1, 1, "", 1, 1, 1,
                    ref ERR_MSG, "", DateTime.Now, -1);
            }
            else
            {
                GROUPS_DAL_SQL OGROUPS_DAL = new GROUPS_DAL_SQL();

                // The SQL Insert overload ends after the description argument, so it has no error
                // buffer, modifier or trailing value. ERR_MSG stays empty on this path.
                NEW_ROW = OGROUPS_DAL.Insert(NEW_ROW, strGroup, strGroup, strGroup, 1, DateTime.Now, 1, intComID, 1, 1, 1, 1, 1, 1, "");
            }

            return NEW_ROW;
        }

        /// <summary>
        /// Delete Group from AD
        /// </summary>
        public static void RemoveBusinessGroup(string strGroup, int intComID)
        {
            // The inverse test is used here: only the exact string "On" enables the work, so null
            // or any other value skips it silently. Only Oracle has its own class; every other
            // type, SQL included, goes to the MySQL class.
            if (UtilitiesBLL.ADIntegration == "On")
            {
                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                {
                    GROUPS_DAL OGROUPS_DAL = new GROUPS_DAL();

                    // The lookup is by group name together with company ID. If several rows come
                    // back, only the first is changed.
                    DataTable dataTable = OGROUPS_DAL.LoadByName(strGroup, intComID).Tables[0];

                    if (dataTable.Rows.Count > 0)
                    {
                        DataRow drow = dataTable.Rows[0];
                        // Each numeric column is read through ToString and int.Parse. A DBNull
                        // value becomes "" and int.Parse("") throws FormatException, so every
                        // integer column read here must hold a value.
                        int ID = int.Parse(drow["ID"].ToString());
                        string NewNAME = drow["NAME"].ToString();
                        string NewNAME2 = (drow["NAME2"]) != null ? drow["NAME2"].ToString() : "";
                        string NewSHORT_NAME = (drow["SHORT_NAME"]) != null ? drow["SHORT_NAME"].ToString() : "";
                        int GROUP_TYPE = int.Parse(drow["GROUP_TYPE"].ToString());
                        int PRINT_PDF = int.Parse(drow["PRINT_PDF"].ToString());
                        int PRINT_WORD = int.Parse(drow["PRINT_WORD"].ToString());
                        int PRINT_RTF = int.Parse(drow["PRINT_RTF"].ToString());
                        int PRINT_EXCEL = int.Parse(drow["PRINT_EXCEL"].ToString());
                        int PRINT_EXCEL_RECORD = int.Parse(drow["PRINT_EXCEL_RECORD"].ToString());
                        int CHANGE_LABEL = int.Parse(drow["CHANGE_LABEL"].ToString());
                        string NewDESCRIPTION = (drow["DESCRIPTION"]) != null ? drow["DESCRIPTION"].ToString() : "";
                        int VIEW_REPORT = int.Parse(drow["VIEW_REPORT"].ToString());
                        int DOWNLOAD_REPORT = int.Parse(drow["DOWNLOAD_REPORT"].ToString());
                        int PRINT_REPORT = int.Parse(drow["PRINT_REPORT"].ToString());

                        // A read-modify-write: every column read above is sent back unchanged
                        // except the status, set to the literal 2, the status date and the
                        // modification date, both DateTime.Now, and the "AD" modifier. The group
                        // row is updated, not removed.
                        OGROUPS_DAL.Update(ID, NewNAME, NewNAME2, NewSHORT_NAME, 2, DateTime.Now, GROUP_TYPE, intComID,
                            PRINT_PDF, PRINT_WORD, PRINT_RTF, PRINT_EXCEL,
                            PRINT_EXCEL_RECORD, CHANGE_LABEL, NewDESCRIPTION,
                            VIEW_REPORT, DOWNLOAD_REPORT, PRINT_REPORT,
                            "AD", DateTime.Now);
                    }
                }
                else
                {
                    GROUPS_DAL_MySQL OGROUPS_DAL = new GROUPS_DAL_MySQL();

                    DataTable dataTable = OGROUPS_DAL.LoadByName(strGroup, intComID).Tables[0];

                    if (dataTable.Rows.Count > 0)
                    {
                        DataRow drow = dataTable.Rows[0];
                        int ID = int.Parse(drow["ID"].ToString());
                        string NewNAME = drow["NAME"].ToString();
                        string NewNAME2 = (drow["NAME2"]) != null ? drow["NAME2"].ToString() : "";
                        string NewSHORT_NAME = (drow["SHORT_NAME"]) != null ? drow["SHORT_NAME"].ToString() : "";
                        int GROUP_TYPE = int.Parse(drow["GROUP_TYPE"].ToString());
                        int PRINT_PDF = int.Parse(drow["PRINT_PDF"].ToString());
                        int PRINT_WORD = int.Parse(drow["PRINT_WORD"].ToString());
                        int PRINT_RTF = int.Parse(drow["PRINT_RTF"].ToString());
                        int PRINT_EXCEL = int.Parse(drow["PRINT_EXCEL"].ToString());
                        int PRINT_EXCEL_RECORD = int.Parse(drow["PRINT_EXCEL_RECORD"].ToString());
                        int CHANGE_LABEL = int.Parse(drow["CHANGE_LABEL"].ToString());
                        string NewDESCRIPTION = (drow["DESCRIPTION"]) != null ? drow["DESCRIPTION"].ToString() : "";
                        int VIEW_REPORT = int.Parse(drow["VIEW_REPORT"].ToString());
                        int DOWNLOAD_REPORT = int.Parse(drow["DOWNLOAD_REPORT"].ToString());
                        int PRINT_REPORT = int.Parse(drow["PRINT_REPORT"].ToString());

                        // The same write as the Oracle branch through the MySQL class. The
                        // argument lists must stay aligned with the Oracle call.
                        OGROUPS_DAL.Update(ID, NewNAME, NewNAME2, NewSHORT_NAME, 2, DateTime.Now, GROUP_TYPE, intComID,
                            PRINT_PDF, PRINT_WORD, PRINT_RTF, PRINT_EXCEL,
                            PRINT_EXCEL_RECORD, CHANGE_LABEL, NewDESCRIPTION,
                            VIEW_REPORT, DOWNLOAD_REPORT, PRINT_REPORT,
                            "AD", DateTime.Now);
                    }
                }
            }
        }

        /// <summary>
        /// Update Group form AD to Active   
        /// </summary> 
        public static void UpdateGroupStatusToActive(string strGroup, int intComID)
        {
            // Same gate as RemoveBusinessGroup: only the exact value "On" lets the update run.
            if (UtilitiesBLL.ADIntegration == "On")
            {
                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                {
                    GROUPS_DAL OGROUPS_DAL = new GROUPS_DAL();

                    // When no group of that name exists for the company, nothing is written and
                    // the caller is not told.
                    DataTable dataTable = OGROUPS_DAL.LoadByName(strGroup, intComID).Tables[0];

                    if (dataTable.Rows.Count > 0)
                    {
                        DataRow drow = dataTable.Rows[0];
                        int ID = int.Parse(drow["ID"].ToString());
                        string NewNAME = drow["NAME"].ToString();
                        string NewNAME2 = (drow["NAME2"]) != null ? drow["NAME2"].ToString() : "";
                        string NewSHORT_NAME = (drow["SHORT_NAME"]) != null ? drow["SHORT_NAME"].ToString() : "";
                        int GROUP_TYPE = int.Parse(drow["GROUP_TYPE"].ToString());
                        int PRINT_PDF = int.Parse(drow["PRINT_PDF"].ToString());
                        int PRINT_WORD = int.Parse(drow["PRINT_WORD"].ToString());
                        int PRINT_RTF = int.Parse(drow["PRINT_RTF"].ToString());
                        int PRINT_EXCEL = int.Parse(drow["PRINT_EXCEL"].ToString());
                        int PRINT_EXCEL_RECORD = int.Parse(drow["PRINT_EXCEL_RECORD"].ToString());
                        int CHANGE_LABEL = int.Parse(drow["CHANGE_LABEL"].ToString());
                        string NewDESCRIPTION = (drow["DESCRIPTION"]) != null ? drow["DESCRIPTION"].ToString() : "";
                        int VIEW_REPORT = int.Parse(drow["VIEW_REPORT"].ToString());
                        int DOWNLOAD_REPORT = int.Parse(drow["DOWNLOAD_REPORT"].ToString());
                        int PRINT_REPORT = int.Parse(drow["PRINT_REPORT"].ToString());

                        // The only change from RemoveBusinessGroup is the status argument 1 in
                        // place of 2, so the two methods switch the same row between these two
                        // values.
                        OGROUPS_DAL.Update(ID, NewNAME, NewNAME2, NewSHORT_NAME, 1, DateTime.Now, GROUP_TYPE, intComID,
                            PRINT_PDF, PRINT_WORD, PRINT_RTF, PRINT_EXCEL,
                            PRINT_EXCEL_RECORD, CHANGE_LABEL, NewDESCRIPTION,
                            VIEW_REPORT, DOWNLOAD_REPORT, PRINT_REPORT,
                            "AD", DateTime.Now);
                    }
                }
                else
                {
                    GROUPS_DAL_MySQL OGROUPS_DAL = new GROUPS_DAL_MySQL();

                    DataTable dataTable = OGROUPS_DAL.LoadByName(strGroup, intComID).Tables[0];

                    if (dataTable.Rows.Count > 0)
                    {
                        DataRow drow = dataTable.Rows[0];
                        int ID = int.Parse(drow["ID"].ToString());
                        string NewNAME = drow["NAME"].ToString();
                        string NewNAME2 = (drow["NAME2"]) != null ? drow["NAME2"].ToString() : "";
                        string NewSHORT_NAME = (drow["SHORT_NAME"]) != null ? drow["SHORT_NAME"].ToString() : "";
                        int GROUP_TYPE = int.Parse(drow["GROUP_TYPE"].ToString());
                        int PRINT_PDF = int.Parse(drow["PRINT_PDF"].ToString());
                        int PRINT_WORD = int.Parse(drow["PRINT_WORD"].ToString());
                        int PRINT_RTF = int.Parse(drow["PRINT_RTF"].ToString());
                        int PRINT_EXCEL = int.Parse(drow["PRINT_EXCEL"].ToString());
                        int PRINT_EXCEL_RECORD = int.Parse(drow["PRINT_EXCEL_RECORD"].ToString());
                        int CHANGE_LABEL = int.Parse(drow["CHANGE_LABEL"].ToString());
                        string NewDESCRIPTION = (drow["DESCRIPTION"]) != null ? drow["DESCRIPTION"].ToString() : "";
                        int VIEW_REPORT = int.Parse(drow["VIEW_REPORT"].ToString());
                        int DOWNLOAD_REPORT = int.Parse(drow["DOWNLOAD_REPORT"].ToString());
                        int PRINT_REPORT = int.Parse(drow["PRINT_REPORT"].ToString());

                        // The same status-1 write through the MySQL class. It is used for every
                        // non-Oracle database type.
                        OGROUPS_DAL.Update(ID, NewNAME, NewNAME2, NewSHORT_NAME, 1, DateTime.Now, GROUP_TYPE, intComID,
                            PRINT_PDF, PRINT_WORD, PRINT_RTF, PRINT_EXCEL,
                            PRINT_EXCEL_RECORD, CHANGE_LABEL, NewDESCRIPTION,
                            VIEW_REPORT, DOWNLOAD_REPORT, PRINT_REPORT,
                            "AD", DateTime.Now);
                    }
                }
            }
        }


        /// <summary>
        /// This method does not check ADIntegration. It creates a USERS_PROFILE and returns
        /// getUserProfileByID's result, while ProfID is filled by that call's out parameter.
        /// </summary>
        public static int getProfiles(out int ProfID, int CRG_COM_ID)
        {
            CoreComponents.Securities.BLL.USERS_PROFILE OUSERS_PROFILE= new CoreComponents.Securities.BLL.USERS_PROFILE();
            return OUSERS_PROFILE.getUserProfileByID(out ProfID, CRG_COM_ID);
        }
    }
}
