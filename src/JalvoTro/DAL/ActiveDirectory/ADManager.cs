using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.DirectoryServices;
using System.Reflection;
using System.Text;

namespace JalvoTro.DAL.ActiveDirectory
{
    /// <summary>
    /// Users and groups in the directory, over System.DirectoryServices with plain LDAP attribute
    /// reads and writes (no ADSI-only calls such as NativeObject or Invoke, which Mono lacks).
    /// Users and groups are found by sAMAccountName anywhere under the domain (appSetting "DC");
    /// they are listed and created under ADUtility.OUPath. Every path is the appSetting
    /// "ActiveDirectoryPath" (the server part, e.g. "LDAP://dc1.corp.local/") followed by a DN, as
    /// in Securities.BLL.ActiveDirectory. Entries and searchers are closed with Close (see there)
    /// rather than with using.
    /// </summary>
    public static class ADManager
    {
        #region Users

        /// <summary>
        /// True when a user with this sAMAccountName exists under the domain.
        /// </summary>
        public static bool UserExists(string userName)
        {
            return FindUser(userName) != null;
        }

        /// <summary>
        /// The user with this sAMAccountName, or null when there is none.
        /// </summary>
        public static ADUser LoadUser(string userName)
        {
            SearchResult result = FindUser(userName);
            if (result == null)
            {
                return null;
            }
            return ADUser.FromResult(result);
        }

        /// <summary>
        /// Every user under ADUtility.OUPath (the whole domain when it is empty), as ADUser objects.
        /// </summary>
        public static ArrayList LoadAllUsersByPath()
        {
            ArrayList users = new ArrayList();
            foreach (SearchResult result in FindAll(ContainerDN, "(objectClass=user)", ADUser.PropertyNames, SearchScope.Subtree))
            {
                ADUser user = ADUser.FromResult(result);
                // Computer accounts are users too in Active Directory; their names end with "$".
                if (user.UserName.Length > 0 && !user.UserName.EndsWith("$"))
                {
                    users.Add(user);
                }
            }
            return users;
        }

        /// <summary>
        /// Creates the user in ADUtility.OUPath as CN=UserName, writes its attributes, its password
        /// (when given) and its enabled state, then adds it to the groups named in user.Groups.
        /// user.DistinguishedName is set to the new entry's DN.
        /// </summary>
        public static void CreateADUser(ADUser user)
        {
            string rdn = "CN=" + EscapeRdn(user.UserName);
            DirectoryEntry container = GetEntry(ContainerDN);
            DirectoryEntry entry = null;
            try
            {
                entry = container.Children.Add(rdn, "user");
                user.WriteAttributes(entry, true);
                entry.CommitChanges();

                // Read the new entry back, so the next commit sends only what changes now (Mono
                // would otherwise send every attribute of the creation again).
                entry.RefreshCache();
                if (!string.IsNullOrEmpty(user.Password))
                {
                    ADUser.WritePassword(entry, user.Password);
                }
                ADUser.WriteAccountActive(entry, user.IsAccountActive);
                entry.CommitChanges();
            }
            finally
            {
                Close(entry);
                Close(container);
            }
            user.DistinguishedName = rdn + "," + ContainerDN;

            if (user.Groups != null)
            {
                foreach (object group in user.Groups)
                {
                    AddUserToGroupByNames(user.UserName, group.ToString());
                }
            }
        }

        /// <summary>
        /// Sets the "account disabled" flag (2) of userAccountControl.
        /// </summary>
        public static void DisableUserAccount(string userName)
        {
            DirectoryEntry entry = GetUserEntry(userName);
            try
            {
                ADUser.WriteAccountActive(entry, false);
                entry.CommitChanges();
            }
            finally
            {
                Close(entry);
            }
        }

        /// <summary>
        /// Clears the "account disabled" flag (2) of userAccountControl.
        /// </summary>
        public static void EnableUserAccount(string userName)
        {
            DirectoryEntry entry = GetUserEntry(userName);
            try
            {
                ADUser.WriteAccountActive(entry, true);
                entry.CommitChanges();
            }
            finally
            {
                Close(entry);
            }
        }

        /// <summary>
        /// Checks a user's password: finds the user's DN by sAMAccountName, then binds as that DN
        /// with the password (a simple bind, in clear text unless ActiveDirectoryPath is LDAPS) and
        /// reads the user's own entry to force the bind.
        /// False for an unknown user, an empty password or a refused bind. A failure of the first
        /// lookup (server down, bad settings) is thrown, not reported as a wrong password.
        /// </summary>
        public static bool IsUserValid(string userName, string password)
        {
            // An empty password would make an "unauthenticated bind", which some servers accept
            // without checking anything.
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password))
            {
                return false;
            }

            SearchResult user = FindUser(userName);
            if (user == null)
            {
                return false;
            }
            string userDN = GetDN(user);

            DirectoryEntry entry = new DirectoryEntry(ServerPath + userDN, userDN, password, AuthenticationTypes.None);
            DirectorySearcher searcher = new DirectorySearcher(entry, "(objectClass=*)", new string[] { "cn" }, SearchScope.Base);
            try
            {
                searcher.FindOne();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                Close(searcher);
                Close(entry);
            }
        }

        #endregion

        #region Groups

        /// <summary>
        /// True when a group with this sAMAccountName exists under the domain.
        /// </summary>
        public static bool GroupExists(string groupName)
        {
            return FindGroup(groupName) != null;
        }

        /// <summary>
        /// The sAMAccountName of every group under ADUtility.OUPath (the whole domain when it is
        /// empty).
        /// </summary>
        public static IEnumerable<string> GetGroupsNamesByPath()
        {
            List<string> names = new List<string>();
            foreach (SearchResult result in FindAll(ContainerDN, "(objectClass=group)", new string[] { "sAMAccountName" }, SearchScope.Subtree))
            {
                string name = GetString(result, "sAMAccountName");
                if (name.Length > 0)
                {
                    names.Add(name);
                }
            }
            return names;
        }

        /// <summary>
        /// Creates the group in ADUtility.OUPath as CN=Name with sAMAccountName Name, displayName
        /// and description. group.DistinguishedName is set to the new entry's DN (what the callers
        /// put there is not used).
        /// </summary>
        public static void CreateADGroup(ADGroup group)
        {
            string rdn = "CN=" + EscapeRdn(group.Name);
            DirectoryEntry container = GetEntry(ContainerDN);
            DirectoryEntry entry = null;
            try
            {
                entry = container.Children.Add(rdn, "group");
                // objectClass and cn are written out because Mono's Children.Add leaves them out
                // (Active Directory would fill them in itself).
                entry.Properties["objectClass"].Value = "group";
                entry.Properties["cn"].Value = group.Name;
                entry.Properties["sAMAccountName"].Value = group.Name;
                if (!string.IsNullOrEmpty(group.DisplayName))
                {
                    entry.Properties["displayName"].Value = group.DisplayName;
                }
                if (!string.IsNullOrEmpty(group.Description))
                {
                    entry.Properties["description"].Value = group.Description;
                }
                entry.CommitChanges();
            }
            finally
            {
                Close(entry);
                Close(container);
            }
            group.DistinguishedName = rdn + "," + ContainerDN;
        }

        /// <summary>
        /// Deletes the group with this sAMAccountName. Nothing happens when there is none.
        /// </summary>
        public static void DeleteGroupAccount(string groupName)
        {
            SearchResult result = FindGroup(groupName);
            if (result == null)
            {
                return;
            }
            DirectoryEntry entry = GetEntry(GetDN(result));
            try
            {
                // DeleteTree rather than Parent.Children.Remove: Mono's Remove rebuilds the DN from
                // the unescaped name and fails for names with a comma. A group has no children, but
                // on Active Directory DeleteTree needs the "Delete Subtree" right.
                entry.DeleteTree();
            }
            finally
            {
                Close(entry);
            }
        }

        /// <summary>
        /// Adds the user's DN to the group's member attribute, unless it is there already. Throws
        /// when the user or the group does not exist.
        /// </summary>
        public static void AddUserToGroupByNames(string userName, string groupName)
        {
            string userDN = GetDN(FindRequired(FindUser(userName), "user", userName));
            string groupDN = GetDN(FindRequired(FindGroup(groupName), "group", groupName));

            DirectoryEntry entry = GetEntry(groupDN);
            try
            {
                PropertyValueCollection members = entry.Properties["member"];
                if (FindValue(members, userDN) == null)
                {
                    members.Add(userDN);
                    entry.CommitChanges();
                }
            }
            finally
            {
                Close(entry);
            }
        }

        /// <summary>
        /// Removes the user's DN from the group's member attribute, if it is there. Throws when the
        /// user or the group does not exist.
        /// </summary>
        public static void RemoveUserFromGroupByNames(string userName, string groupName)
        {
            string userDN = GetDN(FindRequired(FindUser(userName), "user", userName));
            string groupDN = GetDN(FindRequired(FindGroup(groupName), "group", groupName));

            DirectoryEntry entry = GetEntry(groupDN);
            try
            {
                PropertyValueCollection members = entry.Properties["member"];
                object member = FindValue(members, userDN);
                if (member != null)
                {
                    members.Remove(member);
                    entry.CommitChanges();
                }
            }
            finally
            {
                Close(entry);
            }
        }

        #endregion

        #region Settings and helpers

        /// <summary>
        /// The server part of every path, e.g. "LDAP://dc1.corp.local/" or
        /// "LDAP://127.0.0.1:3890/" (appSetting "ActiveDirectoryPath"); a DN is appended to it.
        /// </summary>
        private static string ServerPath
        {
            get { return ConfigurationManager.AppSettings["ActiveDirectoryPath"] ?? string.Empty; }
        }

        /// <summary>
        /// The domain's DN, e.g. "DC=corp,DC=local" (appSetting "DC"). Lookups by name search all
        /// of it.
        /// </summary>
        private static string DomainDN
        {
            get { return ConfigurationManager.AppSettings["DC"] ?? string.Empty; }
        }

        /// <summary>
        /// Where users and groups are listed and created: ADUtility.OUPath, or the domain when it is
        /// empty.
        /// </summary>
        private static string ContainerDN
        {
            get { return string.IsNullOrEmpty(ADUtility.OUPath) ? DomainDN : ADUtility.OUPath; }
        }

        /// <summary>
        /// Password of the account the layer binds with (appSetting "ADPassword"). When it is
        /// missing or empty the layer binds as Securities.BLL.ActiveDirectory does, with no
        /// credentials: the process's own account on Windows, an anonymous bind under Mono.
        /// </summary>
        internal static string BindPassword
        {
            get
            {
                string password = ConfigurationManager.AppSettings["ADPassword"];
                return string.IsNullOrEmpty(password) ? null : password;
            }
        }

        /// <summary>
        /// The account the layer binds with (appSetting "ADUser"), null when there is no
        /// BindPassword. A bare name becomes DOMAIN\name (appSetting "Domain"), as
        /// Securities.BLL.ActiveDirectory.AuthenticateUser builds it; a DN, DOMAIN\name or
        /// name@domain is used as written. Under Mono the bind is a simple bind, so an LDAP server
        /// other than Active Directory needs a DN here.
        /// </summary>
        internal static string BindUser
        {
            get
            {
                if (BindPassword == null)
                {
                    return null;
                }
                string user = ConfigurationManager.AppSettings["ADUser"] ?? string.Empty;
                string domain = ConfigurationManager.AppSettings["Domain"];
                if (user.IndexOf('=') == -1 && user.IndexOf('\\') == -1 && user.IndexOf('@') == -1 && !string.IsNullOrEmpty(domain))
                {
                    return domain + "\\" + user;
                }
                return user;
            }
        }

        /// <summary>
        /// The entry with this DN, opened with the layer's account.
        /// </summary>
        internal static DirectoryEntry GetEntry(string dn)
        {
            return new DirectoryEntry(ServerPath + dn, BindUser, BindPassword, AuthenticationTypes.Secure);
        }

        /// <summary>
        /// The entry of the user with this sAMAccountName. Throws when there is none.
        /// </summary>
        internal static DirectoryEntry GetUserEntry(string userName)
        {
            return GetEntry(GetDN(FindRequired(FindUser(userName), "user", userName)));
        }

        internal static SearchResult FindUser(string userName)
        {
            return FindOne("(&(objectClass=user)(sAMAccountName=" + global::Securities.BLL.ActiveDirectory.EscapeLdapFilter(userName) + "))", ADUser.PropertyNames);
        }

        internal static SearchResult FindGroup(string groupName)
        {
            return FindOne("(&(objectClass=group)(sAMAccountName=" + global::Securities.BLL.ActiveDirectory.EscapeLdapFilter(groupName) + "))", new string[] { "sAMAccountName", "member", "distinguishedName", "entryDN" });
        }

        private static SearchResult FindRequired(SearchResult result, string kind, string name)
        {
            if (result == null)
            {
                throw new ArgumentException("No " + kind + " named '" + name + "' in the directory.");
            }
            return result;
        }

        /// <summary>
        /// The first entry under the domain that matches the filter, or null.
        /// </summary>
        private static SearchResult FindOne(string filter, string[] properties)
        {
            DirectoryEntry root = GetEntry(DomainDN);
            DirectorySearcher searcher = new DirectorySearcher(root, filter, properties, SearchScope.Subtree);
            try
            {
                return searcher.FindOne();
            }
            finally
            {
                Close(searcher);
                Close(root);
            }
        }

        /// <summary>
        /// Every entry under baseDN that matches the filter.
        /// </summary>
        internal static List<SearchResult> FindAll(string baseDN, string filter, string[] properties, SearchScope scope)
        {
            List<SearchResult> results = new List<SearchResult>();
            DirectoryEntry root = GetEntry(baseDN);
            DirectorySearcher searcher = new DirectorySearcher(root, filter, properties, scope);
            try
            {
                // Paged, so that Active Directory returns more than its 1000-entry limit.
                searcher.PageSize = 1000;
                SearchResultCollection found = searcher.FindAll();
                foreach (SearchResult result in found)
                {
                    results.Add(result);
                }
                Close(found);
            }
            finally
            {
                Close(searcher);
                Close(root);
            }
            return results;
        }

        /// <summary>
        /// The first value of a search result's attribute as text; empty when it has none.
        /// </summary>
        internal static string GetString(SearchResult result, string name)
        {
            foreach (object value in GetValues(result, name))
            {
                return Convert.ToString(value);
            }
            return string.Empty;
        }

        /// <summary>
        /// The values of a search result's attribute; none when it has none (Mono gives null then).
        /// </summary>
        internal static IEnumerable GetValues(SearchResult result, string name)
        {
            ResultPropertyValueCollection values = result.Properties[name];
            if (values == null)
            {
                return new object[0];
            }
            return values;
        }

        /// <summary>
        /// A search result's DN: Active Directory returns it as distinguishedName, OpenLDAP as the
        /// operational attribute entryDN (both are asked for in every search here).
        /// </summary>
        internal static string GetDN(SearchResult result)
        {
            string dn = GetString(result, "distinguishedName");
            if (dn.Length == 0)
            {
                dn = GetString(result, "entryDN");
            }
            return dn;
        }

        /// <summary>
        /// Disposes an entry, searcher or result collection (null is allowed). Mono's LDAP library
        /// sometimes throws NullReferenceException while it disconnects (its Connection.shutdown
        /// races with its own reader thread), after the work is done; that error is ignored.
        /// </summary>
        internal static void Close(IDisposable item)
        {
            try
            {
                if (item != null)
                {
                    UnbindMonoConnection(item);
                    item.Dispose();
                }
            }
            catch (NullReferenceException)
            {
            }
        }

        /// <summary>
        /// Under Mono, an entry or searcher holds its own connection (Novell.Directory.Ldap's
        /// LdapConnection, in the private field _conn). Disconnecting a connection that is bound
        /// with a password sends an unbind and closes the socket while the connection's reader
        /// thread is still reading, then aborts that thread: now and then (about once in a few
        /// thousand disconnects) the reader thread dies of an unhandled ObjectDisposedException or
        /// the abort fails inside the runtime, and either ends the process. A connection bound
        /// anonymously is closed without that unbind, and its disconnect has not failed in tens
        /// of thousands of tries. So the connection is bound anonymously again (its work is done)
        /// before it is disposed. On .NET (ADSI) there is no such field and nothing is done.
        /// </summary>
        private static void UnbindMonoConnection(object item)
        {
            FieldInfo field = item.GetType().GetField("_conn", BindingFlags.Instance | BindingFlags.NonPublic);
            object connection = field == null ? null : field.GetValue(item);
            if (connection == null || !(bool)connection.GetType().GetProperty("Connected").GetValue(connection, null))
            {
                return;
            }
            try
            {
                connection.GetType().GetMethod("Bind", new Type[] { typeof(string), typeof(string) }).Invoke(connection, new object[] { null, null });
            }
            catch (TargetInvocationException)
            {
                // The server refused or the connection broke: it is disconnected as it is.
            }
        }

        /// <summary>
        /// The value in the list equal to dn, ignoring case (DNs are compared without case), or null.
        /// </summary>
        private static object FindValue(IEnumerable values, string dn)
        {
            foreach (object value in values)
            {
                if (string.Equals(Convert.ToString(value), dn, StringComparison.OrdinalIgnoreCase))
                {
                    return value;
                }
            }
            return null;
        }

        /// <summary>
        /// Escapes a value for use in a DN, e.g. "Smith, John" becomes "Smith\, John" (RFC 4514).
        /// </summary>
        private static string EscapeRdn(string value)
        {
            StringBuilder escaped = new StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                if ("\\,+\"<>;=".IndexOf(c) >= 0 || (c == '#' && i == 0) || (c == ' ' && (i == 0 || i == value.Length - 1)))
                {
                    escaped.Append('\\');
                }
                escaped.Append(c);
            }
            return escaped.ToString();
        }

        #endregion
    }
}
