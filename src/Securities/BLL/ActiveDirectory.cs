/*
 * Checks domain credentials against Active Directory and creates groups, users and group
 * memberships there, with a database-backed user existence check alongside. Directory paths are
 * built from the appSettings keys ActiveDirectoryPath, DC and Domain, which are read fresh on each
 * access. AuthenticateUser runs a fixed sequence: SerachDE confirms the account exists, then
 * IsAccountLocked rules out a current lockout, and only then is a bind with the supplied password
 * tried. IsAccountLocked itself calls SerachDE and GetDomainProperties. Searches bind with null
 * credentials, so they run as the running process, while the login check binds as the user.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Runtime.InteropServices;
using System.DirectoryServices;
using Securities.BLL;
using Securities.DAL;
using Securities.DAL.DataBase;
using JalvoTro.BLL;




namespace Securities.BLL
{
    public class ActiveDirectory
    {


        /// <summary>
        /// Yields an empty string rather than null when the key is missing, so the concatenations
        /// below never see null; DC on the next line behaves the same way.
        /// </summary>
        private string Domain { get { return string.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["Domain"]) == false ? System.Configuration.ConfigurationManager.AppSettings["Domain"] : string.Empty; } }
        private string DC { get { return string.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["DC"]) == false ? System.Configuration.ConfigurationManager.AppSettings["DC"] : string.Empty; } }
        /// <summary>
        /// Joins the ActiveDirectoryPath setting and the DC setting with no separator, so the first
        /// must end exactly where the naming context can follow.
        /// </summary>
        private string ADPath { get { return (string.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["ActiveDirectoryPath"]) == false ? System.Configuration.ConfigurationManager.AppSettings["ActiveDirectoryPath"] : string.Empty) + DC; } }



        /// <summary>
        /// Validating if the network domain account is valid one or invalid.
        /// </summary>
        /// <param name="username">Domain User to be validated</param>
        /// <param name="password">Password for the user to be validated</param>
        /// <param name="ErrorMsg">Error message when the account is not valid</param>
        /// <returns>true if valid domain account otherwise false</returns>
        public bool AuthenticateUser(string username, string password, ref string ErrorMsg)
        {
            // Only COMException is caught below; an ArgumentException from GetDomainProperties, or
            // any other failure, reaches the caller.
            try
            {
                // The existence check must come first because IsAccountLocked also returns false
                // for an unknown account. Reversed, a missing account would fall through to the
                // bind and report the bind error instead of "Account Doesn't Exist".
                if (SerachDE(username, "user") != null)
                {
                    if (IsAccountLocked(username) == false)
                    {
                        // The bind uses the down-level form: the Domain setting, a backslash, then
                        // the account name.
                        username = Domain + "\\" + username;

                        DirectoryEntry user = new DirectoryEntry(ADPath, username, password, AuthenticationTypes.Secure);
                        using (user)
                        {
                            // Constructing a DirectoryEntry does not contact the server; reading
                            // NativeObject forces the bind, and wrong credentials surface there as
                            // a COMException handled below.
                            object s = user.NativeObject;

                            ErrorMsg = String.Empty;
                            return true;
                        }
                    }
                    else
                    {

                        ErrorMsg = "Error:Account Is locked .. ";
                        return false;
                    }
                }
                else
                {
                    ErrorMsg = "Error:Account Doesn't Exist .. ";
                    return false;
                }
            }
            catch (COMException exception)
            {

                // The message comes straight from the directory error, for example on a bad
                // password.
                ErrorMsg = exception.Message;
                return false;
            }

        }

        /// <summary>
        /// Asks the application database, not the directory, whether the user is known. Oracle and
        /// MySql each have their own data class, and every other database type falls through to the
        /// SQL Server one.
        /// </summary>
        public bool UserExist(string username)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL DAL = new USERS_DAL();

                return DAL.UserExist(username);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_DAL_MySQL DAL = new USERS_DAL_MySQL();

                return DAL.UserExist(username);
            }
            else
            {
                USERS_DAL_SQL DAL = new USERS_DAL_SQL();

                return DAL.UserExist(username);
            }
        }

        #region properties
        /// <summary>
        /// Searches the whole subtree under ADPath for an entry whose objectCategory and
        /// sAMAccountName match. It returns a new entry bound to the hit's path, or null when
        /// nothing matches; with several matches FindOne returns only the first.
        /// </summary>
        private DirectoryEntry SerachDE(string Name, string Catagory)
        {

            DirectorySearcher directorySearcher = new DirectorySearcher(new DirectoryEntry(ADPath, null, null, AuthenticationTypes.Secure));
            directorySearcher.SearchScope = SearchScope.Subtree;
            // Both values are escaped, so a name such as a*b produces
            // (&(objectCategory=user)(sAMAccountName=a\2ab)) and matches only that literal name,
            // not a wildcard.
            directorySearcher.Filter = "(&(objectCategory=" + EscapeLdapFilter(Catagory) + ")(sAMAccountName=" + EscapeLdapFilter(Name) + "))";
            SearchResult result = directorySearcher.FindOne();

            if (result != null)
            {
                return new DirectoryEntry(result.Path, null, null, AuthenticationTypes.Secure);
            }
            else
            {

                return null;
            }
        }

        /// <summary>
        /// Escapes the five characters that are special in LDAP search filters as a backslash plus
        /// two hex digits; null or empty input is returned unchanged. For example x(y) becomes
        /// x\28y\29. Each input character is visited once, so backslashes added here are never
        /// escaped a second time.
        /// </summary>
        internal static string EscapeLdapFilter(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            StringBuilder escaped = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': escaped.Append("\\5c"); break;
                    case '*': escaped.Append("\\2a"); break;
                    case '(': escaped.Append("\\28"); break;
                    case ')': escaped.Append("\\29"); break;
                    case '\0': escaped.Append("\\00"); break;
                    default: escaped.Append(c); break;
                }
            }
            return escaped.ToString();
        }

        /// <summary>
        /// Builds a property collection of all properties of the domain
        /// </summary>
        /// <returns>A property collection of the domain</returns>
        private ResultPropertyCollection GetDomainProperties()
        {
            // Only these attributes are requested; IsAccountLocked reads just lockoutDuration from
            // them.
            string[] attributes = new string[] { "maxPwdAge", "minPwdAge", "minPwdLength", "lockoutDuration", "lockOutObservationWindow", "lockoutThreshold", "pwdProperties", "pwdHistoryLength", "objectClass", "distinguishedName" };
            // Base scope tests only the object at ADPath itself, so the search finds something
            // only when ADPath points at the domain root.
            DirectorySearcher ds = new DirectorySearcher(new DirectoryEntry(ADPath, null, null, AuthenticationTypes.Secure), "(objectClass=domainDNS)", attributes, SearchScope.Base);
            SearchResult result = ds.FindOne();
            if (result == null)
            {
                // Thrown when ADPath names anything other than a domainDNS object;
                // AuthenticateUser does not catch this type.
                throw new ArgumentException("domainRoot is not a domainDNS object.");
            }

            return result.Properties;
        }

        /// <summary>
        /// Check if the network account is locked or not.
        /// </summary>
        /// <param name="Username">user name for the account which to be checked .</param>
        /// <returns>true if its locked. false if its unlocked.</returns>
        public bool IsAccountLocked(string Username)
        {
            // When no user entry is found the method returns false at the end, so the result alone
            // does not separate an unlocked account from an absent one.
            DirectoryEntry de = SerachDE(Username, "user");

            if (de != null)
            {
                // Default filter for a lockout that never expires: any nonzero lockoutTime counts
                // as locked.
                string searchFilter = "(lockoutTime>=1)";

                //get the password lock out duration from the domain properties 
                ResultPropertyCollection p = GetDomainProperties();

                const string lockoutDurationProperty = "lockoutDuration";
                TimeSpan lockoutDuration;
                if (p.Contains(lockoutDurationProperty))
                {
                    // The domain stores lockoutDuration as a negative interval in 100-nanosecond
                    // ticks, so Math.Abs turns it into a positive length.
                    long lockoutTicks = Math.Abs((long)p[lockoutDurationProperty][0]);
                    // A zero duration means accounts stay locked until an administrator unlocks
                    // them; it maps to MaxValue so the open-ended filter stays. Example: 30
                    // minutes is stored as -18,000,000,000 and becomes 18,000,000,000 ticks.
                    lockoutDuration = lockoutTicks > 0 ? TimeSpan.FromTicks(lockoutTicks) : TimeSpan.MaxValue;
                }
                else
                {
                    lockoutDuration = TimeSpan.MaxValue;
                }

                //if the lockout duration is not max verlue, calculate a minimum duration for the lock out ...

                if (lockoutDuration != TimeSpan.MaxValue)
                {
                    //calculate the time 
                    DateTime minimumLockoutTime = DateTime.Now.Subtract(lockoutDuration);

                    // A lockout is still active only if it began within the last lockoutDuration.
                    // With 30 minutes, a lockout at 10:00 checked at 10:20 gives a threshold of
                    // 9:50, so it matches and counts as locked; checked at 10:40 the threshold is
                    // 10:10 and it no longer matches. ToFileTime gives the same 100-nanosecond
                    // file-time scale lockoutTime uses.
                    searchFilter = string.Format("(lockoutTime>={0})", minimumLockoutTime.ToFileTime());
                }

                // Base scope on the user's own entry turns the search into a yes/no test of the
                // filter against that one account.
                DirectorySearcher ds = new DirectorySearcher(de, searchFilter, null, SearchScope.Base);
                return ds.FindOne() != null;
            }
            else
            {

                return false;
            }
        }
        #endregion



        /// <summary>
        /// Create new  group (Depending on the appSettings)
        /// </summary>
        /// <param name="name"></param>
        public void CreateGroup(string name)
        {

            // Groups go into OU=Groups directly under the DC naming context; this method builds
            // its paths from the raw ActiveDirectoryPath setting rather than ADPath.
            string ouOU = "OU=Groups," + DC;
            // Checking before the add makes an existing group end in the exception below instead
            // of a directory error.
            if (DirectoryEntry.Exists(System.Configuration.ConfigurationManager.AppSettings["ActiveDirectoryPath"] + "CN=" + name + "," + ouOU) == false)
            {

                DirectoryEntry dirEntry = new DirectoryEntry(System.Configuration.ConfigurationManager.AppSettings["ActiveDirectoryPath"] + ouOU, null, null, AuthenticationTypes.Secure);
                // Children.Add only stages the object; nothing is written until CommitChanges.
                DirectoryEntry group = dirEntry.Children.Add("CN=" + name, "group");
                // The pre-Windows 2000 logon name is set to the same value as the CN.
                group.Properties["sAmAccountName"].Value = name;
                group.CommitChanges();
            }

            else
            {

                throw new System.Exception("Group already exist..");

            }

        }
        /// <summary>
        /// Appends the user's distinguished name to the group's member attribute. groupDn is
        /// appended to the ActiveDirectoryPath setting, and the entry binds with default
        /// credentials.
        /// </summary>
        public void AddToGroup(string userDn, string groupDn)
        {

            DirectoryEntry dirEntry = new DirectoryEntry(System.Configuration.ConfigurationManager.AppSettings["ActiveDirectoryPath"] + groupDn);
            dirEntry.Properties["member"].Add(userDn);
            dirEntry.CommitChanges();
            dirEntry.Close();

        }
        /// <summary>
        /// Returns an empty string on success and a message string when SerachDE already finds the
        /// account; failures while creating the account are thrown instead.
        /// </summary>
        public string CreateUserAccount(string userName, string userPassword)
        {
            string strRetVal = string.Empty;


            if (SerachDE(userName, "user") == null)
            {
                // Get the Organization Unit

                string ouOU = "OU=Enterprise," + System.Configuration.ConfigurationManager.AppSettings["DC"];
                // New users are placed in OU=Enterprise under the DC setting.
                string OU = System.Configuration.ConfigurationManager.AppSettings["ActiveDirectoryPath"] + ouOU;
                DirectoryEntry dirEntry = new DirectoryEntry(OU);

                DirectoryEntry newUser = null;
                try
                {
                    // Add the new user
                    newUser = dirEntry.Children.Add("CN=" + userName, "user");
                    newUser.Properties["samAccountName"].Value = userName;
                    // The account is committed before the password is set, because SetPassword
                    // works on an object that already exists in the directory.
                    newUser.CommitChanges();

                    try
                    {
                        // Set the default password
                        newUser.Invoke("SetPassword", new object[] { userPassword });
                        newUser.CommitChanges();
                    }
                    catch
                    {
                        // Remove the account created without a password so a retry can create it again.
                        dirEntry.Children.Remove(newUser);
                        // Rethrows the original error after the cleanup, so callers still see why
                        // the password step failed.
                        throw;
                    }
                }
                finally
                {
                    // Runs on success and failure alike, releasing both entries.
                    dirEntry.Close();
                    if (newUser != null)
                    {
                        newUser.Close();
                    }
                }

                return strRetVal;
            }
            else
            {
                return "User ALreadey Exist..";
            }


        }
    }
}
