using System;
using System.Collections;
using System.DirectoryServices;

namespace JalvoTro.DAL.ActiveDirectory
{
    /// <summary>
    /// A directory user. Each text property is one LDAP attribute (named in its comment); a
    /// missing attribute reads as an empty string, never null.
    /// </summary>
    public class ADUser
    {
        /// <summary>
        /// The attributes every user search asks for.
        /// </summary>
        internal static readonly string[] PropertyNames = new string[]
        {
            "sAMAccountName", "givenName", "sn", "displayName", "initials", "mobile", "mail",
            "userPrincipalName", "department", "facsimileTelephoneNumber", "homePhone",
            "telephoneNumber", "streetAddress", "postalAddress", "homePostalAddress", "title",
            "wWWHomePage", "userAccountControl", "distinguishedName", "entryDN"
        };

        public ADUser()
        {
            Groups = new ArrayList();
            IsAccountActive = true;
        }

        /// <summary>sAMAccountName; also the CN of a user this layer creates.</summary>
        public string UserName { get; set; }

        /// <summary>givenName.</summary>
        public string FirstName { get; set; }

        /// <summary>sn.</summary>
        public string LastName { get; set; }

        /// <summary>displayName.</summary>
        public string DisplayName { get; set; }

        /// <summary>initials.</summary>
        public string MiddleInitial { get; set; }

        /// <summary>mobile.</summary>
        public string Mobile { get; set; }

        /// <summary>mail.</summary>
        public string Email { get; set; }

        /// <summary>userPrincipalName.</summary>
        public string UserPrincipalName { get; set; }

        /// <summary>department; the callers keep the user's branch codes here, comma-separated.</summary>
        public string Department { get; set; }

        /// <summary>The entry's DN (read, never written).</summary>
        public string DistinguishedName { get; set; }

        /// <summary>facsimileTelephoneNumber.</summary>
        public string Fax { get; set; }

        /// <summary>homePhone.</summary>
        public string HomePhone { get; set; }

        /// <summary>telephoneNumber.</summary>
        public string OfficePhone { get; set; }

        /// <summary>streetAddress.</summary>
        public string MailingAddress { get; set; }

        /// <summary>postalAddress.</summary>
        public string PostalAddress { get; set; }

        /// <summary>homePostalAddress.</summary>
        public string ResidentialAddress { get; set; }

        /// <summary>title.</summary>
        public string Title { get; set; }

        /// <summary>wWWHomePage.</summary>
        public string Url { get; set; }

        /// <summary>
        /// The password given to a new user by ADManager.CreateADUser. Never read from the
        /// directory.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// False when flag 2 (account disabled) of userAccountControl is set. A user without
        /// userAccountControl counts as active.
        /// </summary>
        public bool IsAccountActive { get; set; }

        /// <summary>
        /// Names of groups to add a new user to (ADManager.CreateADUser). Not read back from the
        /// directory, where membership lives in each group's member attribute (see
        /// GetUsersByGroup).
        /// </summary>
        public ArrayList Groups { get; set; }

        /// <summary>
        /// Writes every text property and IsAccountActive back to the user's entry (found by
        /// UserName); attributes whose value did not change are not sent, and an empty property
        /// removes its attribute. So load the user (ADManager.LoadUser) before changing and
        /// updating it. UserName, Password and Groups are not written.
        /// </summary>
        public void Update()
        {
            DirectoryEntry entry = ADManager.GetUserEntry(UserName);
            try
            {
                WriteAttributes(entry, false);
                WriteAccountActive(entry, IsAccountActive);
                entry.CommitChanges();
            }
            finally
            {
                ADManager.Close(entry);
            }
        }

        /// <summary>
        /// Sets the password of the user named UserName.
        /// </summary>
        public void SetPassword(string password)
        {
            DirectoryEntry entry = ADManager.GetUserEntry(UserName);
            try
            {
                WritePassword(entry, password);
                entry.CommitChanges();
            }
            finally
            {
                ADManager.Close(entry);
            }
        }

        /// <summary>
        /// The users in the member attribute of the group with this sAMAccountName (members that
        /// are not users, such as nested groups, are left out). Throws when there is no such group.
        /// </summary>
        public static ArrayList GetUsersByGroup(string groupName)
        {
            SearchResult group = ADManager.FindGroup(groupName);
            if (group == null)
            {
                throw new ArgumentException("No group named '" + groupName + "' in the directory.");
            }

            ArrayList users = new ArrayList();
            foreach (object member in ADManager.GetValues(group, "member"))
            {
                foreach (SearchResult result in ADManager.FindAll(Convert.ToString(member), "(objectClass=user)", PropertyNames, SearchScope.Base))
                {
                    users.Add(FromResult(result));
                }
            }
            return users;
        }

        /// <summary>
        /// A user filled from a search that asked for PropertyNames.
        /// </summary>
        internal static ADUser FromResult(SearchResult result)
        {
            ADUser user = new ADUser();
            user.UserName = ADManager.GetString(result, "sAMAccountName");
            user.FirstName = ADManager.GetString(result, "givenName");
            user.LastName = ADManager.GetString(result, "sn");
            user.DisplayName = ADManager.GetString(result, "displayName");
            user.MiddleInitial = ADManager.GetString(result, "initials");
            user.Mobile = ADManager.GetString(result, "mobile");
            user.Email = ADManager.GetString(result, "mail");
            user.UserPrincipalName = ADManager.GetString(result, "userPrincipalName");
            user.Department = ADManager.GetString(result, "department");
            user.Fax = ADManager.GetString(result, "facsimileTelephoneNumber");
            user.HomePhone = ADManager.GetString(result, "homePhone");
            user.OfficePhone = ADManager.GetString(result, "telephoneNumber");
            user.MailingAddress = ADManager.GetString(result, "streetAddress");
            user.PostalAddress = ADManager.GetString(result, "postalAddress");
            user.ResidentialAddress = ADManager.GetString(result, "homePostalAddress");
            user.Title = ADManager.GetString(result, "title");
            user.Url = ADManager.GetString(result, "wWWHomePage");
            user.DistinguishedName = ADManager.GetDN(result);

            string control = ADManager.GetString(result, "userAccountControl");
            user.IsAccountActive = control.Length == 0 || (Convert.ToInt32(control) & 2) == 0;
            return user;
        }

        /// <summary>
        /// Puts the text properties on the entry. A new entry (isNew) also gets objectClass, cn and
        /// sAMAccountName.
        /// </summary>
        internal void WriteAttributes(DirectoryEntry entry, bool isNew)
        {
            if (isNew)
            {
                // Written out because Mono's Children.Add leaves them out (Active Directory would
                // fill them in itself).
                entry.Properties["objectClass"].Value = "user";
                entry.Properties["cn"].Value = UserName;
                entry.Properties["sAMAccountName"].Value = UserName;
            }
            WriteValue(entry, "givenName", FirstName, isNew);
            WriteValue(entry, "sn", LastName, isNew);
            WriteValue(entry, "displayName", DisplayName, isNew);
            WriteValue(entry, "initials", MiddleInitial, isNew);
            WriteValue(entry, "mobile", Mobile, isNew);
            WriteValue(entry, "mail", Email, isNew);
            WriteValue(entry, "userPrincipalName", UserPrincipalName, isNew);
            WriteValue(entry, "department", Department, isNew);
            WriteValue(entry, "facsimileTelephoneNumber", Fax, isNew);
            WriteValue(entry, "homePhone", HomePhone, isNew);
            WriteValue(entry, "telephoneNumber", OfficePhone, isNew);
            WriteValue(entry, "streetAddress", MailingAddress, isNew);
            WriteValue(entry, "postalAddress", PostalAddress, isNew);
            WriteValue(entry, "homePostalAddress", ResidentialAddress, isNew);
            WriteValue(entry, "title", Title, isNew);
            WriteValue(entry, "wWWHomePage", Url, isNew);
        }

        /// <summary>
        /// Puts one text attribute on the entry, if it changes.
        /// </summary>
        private static void WriteValue(DirectoryEntry entry, string name, string value, bool isNew)
        {
            if (isNew)
            {
                // A new entry gets only the attributes that have a value: Mono cannot add an entry
                // that holds an empty attribute, and LDAP has no empty values.
                if (!string.IsNullOrEmpty(value))
                {
                    entry.Properties[name].Value = value;
                }
                return;
            }

            PropertyValueCollection current = entry.Properties[name];
            if (string.IsNullOrEmpty(value))
            {
                if (current.Count > 0)
                {
                    // Setting null removes the attribute.
                    current.Value = null;
                }
            }
            else if (current.Count != 1 || Convert.ToString(current.Value) != value)
            {
                current.Value = value;
            }
        }

        /// <summary>
        /// Puts the password in userPassword, the attribute an LDAP server such as OpenLDAP checks a
        /// simple bind against. Active Directory keeps its password in unicodePwd instead, which
        /// can only be written over an encrypted connection as the password in double quotes
        /// encoded as UTF-16LE (or through ADSI's SetPassword on Windows); there userPassword is
        /// an ordinary attribute unless dSHeuristics says otherwise.
        /// </summary>
        internal static void WritePassword(DirectoryEntry entry, string password)
        {
            entry.Properties["userPassword"].Value = password;
        }

        /// <summary>
        /// Clears (active) or sets (inactive) flag 2, "account disabled", of userAccountControl,
        /// if that changes it. An entry without userAccountControl starts from 512, a normal
        /// account.
        /// </summary>
        internal static void WriteAccountActive(DirectoryEntry entry, bool active)
        {
            PropertyValueCollection control = entry.Properties["userAccountControl"];
            object current = control.Value;
            int flags = current == null ? 512 : Convert.ToInt32(current);
            int wanted = active ? (flags & ~2) : (flags | 2);
            if (current != null && wanted == flags)
            {
                return;
            }

            // Written back as it was read: an int under .NET (ADSI), text under Mono, whose
            // CommitChanges takes only strings.
            if (current is int)
            {
                control.Value = wanted;
            }
            else
            {
                control.Value = wanted.ToString();
            }
        }
    }
}
