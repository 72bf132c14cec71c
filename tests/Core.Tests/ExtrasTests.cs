/*
 * Tests the library's user-side features against the shared database: to-do items, theme settings,
 * start pages, shortcuts, external users, the error log, user and page history, password policies,
 * profiles and employee account creation. ExtrasData supplies a per-run suffix that most tests
 * append to their user, form and policy names, and it makes a company where a test needs one. Each
 * test builds its rows through the library's own calls, or by direct SQL where history has no
 * writer, then reads them back through the library's lookups. WebSession supplies the user,
 * company and application for code run inside its using block, and SmtpSink collects the mail
 * sent.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using CoreComponents.Cloud.Security.Manager;
using CoreComponents.MiberaSecurityIntegration;
using CoreComponents.Securities.BLL;
using CoreComponents.Securities.BLL.Collections;
using Modules.BLL;
using OBRITIX.Framework.Common;
using Organizations.BLL;
using Securities.BLL;
using Xunit;

namespace Core.Tests
{
    /// <summary>Names unique to one run of the extras tests.</summary>
    internal static class ExtrasData
    {
        /// <summary>
        /// First eight hex digits of a fresh GUID, fixed for the whole run because it is static
        /// readonly. For example, a GUID starting 3f2a9c1e gives "3f2a9c1e", so the to-do user
        /// becomes EXT_TODO_3f2a9c1e.
        /// </summary>
        internal static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>A company with a mail sender.</summary>
        internal static int NewCompany()
        {
            // Returns the value Insert gives back, which the callers use as the company ID for
            // users, menu entries and sessions.
            return new COMPANIES { NAME = "Extras " + Run, FORGOT_EMAIL_SENDER = "noreply@extras.test", DATE_FORMAT = DateTime.Now }.Insert();
        }
    }

    public class ExtrasToDoListTests
    {
        [Fact]
        public void ToDoItemIsAddedChangedListedAndDeleted()
        {
            string user = "EXT_TODO_" + ExtrasData.Run, msg = null;
            // The insert returns the new item's ID and reports through the ref message.
            // GetToDoList is read with the same user and 32, so the per-run user name keeps the
            // list to this one item.
            int id = UsersInfo.InsertToDoList(user, 32, "Call the broker", "before noon", 2, null, 1, null, DateTime.Today, null, null, ref msg);
            Assert.True(id > 0);

            // The new description, notes, priority 3 and status 2 are each checked in the tuple
            // below, along with MODIFIED_BY being the user passed in.
            UsersInfo.UpdateToDoList(id, user, 32, "Call the broker again", "after lunch", 3, 2, DateTime.Today, 1, null, DateTime.Today, null, null);
            TO_DO_LIST item = Assert.Single(UsersInfo.GetToDoList(user, 32));
            Assert.Equal(id, item.ID);
            Assert.Equal(("Call the broker again", "after lunch", 3, 2, user), (item.DESCRIPTION, item.NOTES, item.PRIORITY, item.STATUS, item.MODIFIED_BY));

            // After the delete, the same lookup must come back empty.
            UsersInfo.DeleteToDoList(id, ref msg);
            Assert.Empty(UsersInfo.GetToDoList(user, 32));
        }
    }

    public class ExtrasThemeTests
    {
        [Fact]
        public void ThemeSettingIsStoredOverDefaultsAndSkinsAreListed()
        {
            // The same code is written twice, so the colours read back must show the later #123456
            // rather than the first value.
            UsersInfo.ThemeSettingsUpdate("EXT_THEME", "TOP_MENU_COLOR", "#111111");
            UsersInfo.ThemeSettingsUpdate("EXT_THEME", "TOP_MENU_COLOR", "#123456");

            LAYOUT_COLORS colors = UsersInfo.GetLayoutColors("EXT_THEME");
            // SIDE_MENU_COLOR was never set for this user, so #364150 is what comes back for a
            // missing setting, while the stored TOP_MENU_COLOR overrides its default.
            Assert.Equal(("#123456", "#364150"), (colors.TOP_MENU_COLOR, colors.SIDE_MENU_COLOR));
            Assert.Contains(UsersInfo.GetLayoutSettings("EXT_THEME"), s => s.CODE == "TOP_MENU_COLOR" && s.VALUE == "#123456");
            // The skins list must include a DEFAULT skin with top menu colour #2b3643, whatever
            // the user's own setting.
            Assert.Contains(UsersInfo.GetLayoutSkins("EXT_THEME"), s => s.CODE == "DEFAULT" && s.TOP_MENU_COLOR == "#2b3643");
        }
    }

    public class ExtrasDefaultPageTests
    {
        [Fact]
        public void StartPageIsSetAndCleared()
        {
            // The user is made through USERS.InsertUsers; the start page is kept on its row.
            string user = "EXT_START_" + ExtrasData.Run, msg = "";
            // Made first because the user row, the menu entry and the start-page lookup all carry
            // this company's ID.
            int company = ExtrasData.NewCompany();
            new USERS { USERNAME = user, NAME = "Start page user", EFFECTIVE_DATE = DateTime.Today, EXPIRY_DATE = DateTime.Today.AddDays(30), STATUS = 1, STATUS_DATE = DateTime.Now, CRG_COM_ID = company, CREATED_BY = "EXT_ADMIN", CREATION_DATE = DateTime.Now }.InsertUsers(ref msg);
            // The page is a menu entry of the modules part (FORMS, SYSTEMS_MENUS); its URL is its form's.
            new FORMS("EXT_FRM_" + ExtrasData.Run, "Start", "Start", "Start", "EXTSYS", "EXTMOD") { URL = "~/Extras/Start.aspx", CreationDate = DateTime.Now }.Insert();
            // Insert returns the menu entry's ID, which the start page then stores as
            // DEFAULT_PAGE_SMU_ID.
            int menu = new SYSTEMS_MENUS { NAME = "Start", NAME2 = "Start", MENU_TYPE = 3, CAM_APP_ID = 32, CAM_FRM_CODE = "EXT_FRM_" + ExtrasData.Run, CRG_COM_ID = company, CREATED_BY = "EXT_ADMIN" }.Insert();

            // Writes the menu entry and application onto the user's row, so GetUserInfo reads both
            // back.
            new DefaultPage { USERNAME = user, DEFAULT_PAGE_SMU_ID = menu, DEFAULT_PAGE_APP_ID = 32 }.Update();
            USERS loaded = UsersInfo.GetUserInfo(user);
            Assert.Equal((menu, 32), (loaded.DEFAULT_PAGE_SMU_ID, loaded.DEFAULT_PAGE_APP_ID));
            // getDefulatPage resolves the menu entry to its form's URL and sets Path_Page on the
            // object it is called on.
            loaded.getDefulatPage(32, menu, user, company, null);
            Assert.Equal("~/Extras/Start.aspx", loaded.Path_Page);

            // Delete is given only the user name; afterwards the stored menu ID reads back as 0.
            new DefaultPage { USERNAME = user }.Delete();
            Assert.Equal(0, UsersInfo.GetUserInfo(user).DEFAULT_PAGE_SMU_ID);
            // With null menu and application, Path_Page is expected to be an empty string rather
            // than the old URL.
            loaded.getDefulatPage(null, null, user, company, null);
            Assert.Equal("", loaded.Path_Page);
        }
    }

    public class ExtrasShortcutTests
    {
        [Fact]
        public void ShortcutIsStoredWithItsUrl()
        {
            string user = "EXT_SHORTCUT_" + ExtrasData.Run;
            // Insert returns a message, which is empty when the shortcut is stored.
            string msg = new EVENT_SHORTCUT { USERNAME = user, CAM_SMU_ID = 7, CAM_APP_ID = 32, URL = "~/Claims/New.aspx" }.Insert();

            Assert.Equal("", msg);
            // Reads the SHORTCUT_URL column straight from CSR_EVENT_SHORTCUTS, with the user bound
            // as @p0.
            Assert.Equal("~/Claims/New.aspx", TestDb.Sql("SELECT SHORTCUT_URL FROM CSR_EVENT_SHORTCUTS WHERE USERNAME = @p0 AND CAM_APP_ID = 32", user));
        }
    }

    public class ExtrasExternalUsersTests
    {
        [Fact]
        public void ExternalUserIsAddedListedLoadedChangedAndDeleted()
        {
            string owner = "EXT_EU_" + ExtrasData.Run;
            // The record ties an external login to its owning user; the collection below is
            // queried by that owner.
            new EXTRAUSERS { USERNAME = owner, USERNAME_EXTERNAL = "ext.broker", PASSWORD = "secret", EXTRAPARTY = 4, GROUPNAME = "Brokers", OPERATORID = "OP1", LOGEDINUSER = "EXT_ADMIN", CREATIONDATE = DateTime.Now, CRG_COM_ID = 1 }.Insert();
            EXTRAUSERS listed = Assert.Single(new USERS_EXTRA_COLLECTION(owner));
            // In the listing, USERNAME holds the external name and the party comes back as
            // EXTERAL_PARTY. The load by ID instead maps these to USERNAME_EXTERNAL and USERNAME,
            // with USERNAME as the owner.
            Assert.Equal(("ext.broker", "Brokers", 4), (listed.USERNAME, listed.GROUPNAME, listed.EXTERAL_PARTY));

            EXTRAUSERS loaded = new EXTRAUSERS(listed.ID);
            Assert.Equal(("ext.broker", "secret", owner), (loaded.USERNAME_EXTERNAL, loaded.PASSWORD, loaded.USERNAME));
            loaded.GROUPNAME = "Agents";
            loaded.MODIFIED_BY = "EXT_ADMIN";
            loaded.MODIFICATION_DATE = DateTime.Now;
            // Update is given a modifier and a time along with the new group, and a fresh load by
            // ID must show Agents.
            loaded.Update();
            Assert.Equal("Agents", new EXTRAUSERS(listed.ID).GROUPNAME);

            // Delete takes a list of IDs; here the list holds just this record's ID.
            loaded.Delete(new ArrayList { listed.ID });
            Assert.Empty(new USERS_EXTRA_COLLECTION(owner));
        }
    }

    public class ExtrasErrorLogTests
    {
        [Fact]
        public void ErrorIsLoggedFromTheSessionAndFoundInTheLog()
        {
            // A GUID in the message keeps this error's text distinct from any earlier run's.
            string text = "extras log test " + Guid.NewGuid();
            Exception error;
            // The exception is thrown and caught rather than just constructed, so it carries a
            // stack trace as a raised error does.
            try { throw new InvalidOperationException(text); } catch (Exception e) { error = e; }

            string shown;
            // The row written here takes its user, company and application from the session:
            // EXT_LOG_USER, 0 and 32, as the tuple below checks.
            using (new WebSession("EXT_LOG_USER", 0, 32))
                shown = LogLibrary.WriteErrorLog(error);

            // The returned display text contains "with ID n " followed by a space. The digits are
            // parsed to find the row; for example, "... with ID 57 ..." gives 57.
            int id = int.Parse(Regex.Match(shown, @"with ID (\d+) ").Groups[1].Value);
            // The unfiltered collection must hold exactly one row with that ID.
            LOGS row = Assert.Single(new LOGS_COLLECTION(), l => l.ID == id);
            Assert.Equal(("EXT_LOG_USER", text, 32, 0), (row.USERNAME, row.MESSAGE, row.CAM_APP_ID, row.CRG_COM_ID));
            Assert.Equal(text, new LOGS(id).MESSAGE);
            // Searched by user from today on; 1900-01-01 as the end date means no end.
            Assert.Contains(new LOGS_COLLECTION("EXT_LOG_USER", 0, DateTime.Today, new DateTime(1900, 1, 1), 0, null, null, 0), l => l.ID == id);
        }
    }

    public class ExtrasHistoryTests
    {
        [Fact]
        public void UserAndPageHistoryAreBrowsed()
        {
            // Nothing in the code writes history rows (the Oracle database kept them), so they are made here.
            string user = "EXT_HIST_" + ExtrasData.Run, form = "EXT_FORM_" + ExtrasData.Run;
            // Company 5 and group 9 match the filters the lookups below pass, and NOW() stamps the
            // action date.
            TestDb.Sql("INSERT INTO CSR_USERS_HISTORY (USERNAME, NAME, STATUS, CRG_COM_ID, ACTION, ACTION_BY, ACTION_DATE) VALUES (@p0, 'History user', 1, 5, 'UPDATE', 'EXT_ADMIN', NOW())", user);
            TestDb.Sql("INSERT INTO CSR_GROUPS_MENU_HISTORY (CSR_GRP_ID, CAM_FRM_CODE, CAM_SYS_CODE, CAM_APP_ID, CRG_COM_ID, ACTION, ACTION_BY, ACTION_DATE) VALUES (9, @p0, 'SYS', 32, 5, 'INSERT', 'EXT_ADMIN', NOW())", form);

            USERS_LOG_HISTORY users = new USERS_LOG_HISTORY();
            // The total comes back through the out parameter. Only the row inserted above has this
            // per-run user name, so the total is 1, and the grid is read from the table named
            // USERS.
            DataTable grid = users.GetUsersSearch(user, null, null, 5, 10, 1, out int total).Tables["USERS"];
            Assert.Equal(1, total);
            Assert.Equal("History user", grid.Rows[0]["NAME"]);
            // The user's history must hold just the UPDATE action inserted above.
            Assert.Equal("UPDATE", Assert.Single(users.GetUsersHistory(user).Tables["USERS"].Rows.Cast<DataRow>())["ACTION"]);

            // Looked up by form code, company 5 and group 9; this result also comes back in a
            // table named USERS.
            DataTable pages = new PAGE_LOG_HISTOTY().GetPageHistory(form, 5, 9).Tables["USERS"];
            Assert.Equal("INSERT", Assert.Single(pages.Rows.Cast<DataRow>())["ACTION"]);
        }
    }

    public class ExtrasPasswordPolicyTests
    {
        [Fact]
        public void PolicyIsStoredWithItsRulesAndReadBack()
        {
            string name = "EXT_POLICY_" + ExtrasData.Run;
            // The header carries only names and audit fields. The rules go in by a separate
            // INSERTD_ETAILS call keyed by the header's ID.
            new PasswordPolicy { NAME = name, NAME2 = "Extras policy", CREATIONDATE = DateTime.Today, Created_By = "EXT_ADMIN" }.INSERT();
            // The header's ID is found by listing policies with the per-run name, which must match
            // exactly one.
            PasswordPolicy header = Assert.Single(new PASSWORD_POLICY(name, null, "EXT_ADMIN"));
            Assert.Equal("Extras policy", header.NAME2);

            new PasswordPolicy { Policy_ID = header.ID, PASSWORD_MIN_LENGHT = 8, PASSWORD_MIN_DIGITS = 2, PASSWORD_MIN_UPPER = 1, PASSWORD_MIN_SPECIAL = 1, PASSWORD_REPEAT = 3, PASSWORD_EXPIRY_PERIOD = 90, SAVE_USER_LOG = 1, CREATIONDATE = DateTime.Today, Created_By = "EXT_ADMIN" }.INSERTD_ETAILS();

            // Loaded with the header ID and 0, the policy carries the rules saved by the details
            // insert; the collection with the same arguments returns them too.
            PasswordPolicy rules = new PasswordPolicy(header.ID, 0);
            Assert.Equal((8, 2, 1, 1, 3, 90, 1), (rules.PASSWORD_MIN_LENGHT, rules.PASSWORD_MIN_DIGITS, rules.PASSWORD_MIN_UPPER, rules.PASSWORD_MIN_SPECIAL, rules.PASSWORD_REPEAT, rules.PASSWORD_EXPIRY_PERIOD, rules.SAVE_USER_LOG));
            Assert.Equal(8, Assert.Single(new PASSWORD_POLICY(header.ID, 0)).PASSWORD_MIN_LENGHT);
            // The lookup by name, 0 and owner, and the constructor taking only the ID, both lead
            // back to the same header.
            Assert.Equal(header.ID, new PasswordPolicy(name, 0, "EXT_ADMIN").ID);
            Assert.Equal(name, new PasswordPolicy(header.ID).NAME);
        }
    }

    public class ExtrasProfileTests
    {
        [Fact]
        public void ProfileIsStoredWithItsRulesAndDeletedWithThem()
        {
            string name = "EXT_PROFILE_" + ExtrasData.Run;
            // The same two steps as the password policy: a header with names for company 6, then a
            // details insert keyed by CSR_PROF_ID.
            new PROFILES { NAME = name, NAME2 = "Extras profile", COMPANY_ID = 6, CREATIONDATE = DateTime.Today, Created_By = "EXT_ADMIN" }.INSERT();
            PROFILES header = Assert.Single(new USERS_PROFILE(name, 6));

            new PROFILES { CSR_PROF_ID = header.ID, CRG_COM_ID = 6, PASSWORD_LOGIN_ATTEMPTS = 3, MAX_NO_OF_SESSION = 2, LOCKOUT_DURATION = 15, RESET_LOCKOUT = 30, DEFAULT_LANGUAGE = 1, CREATIONDATE = DateTime.Today, Created_By = "EXT_ADMIN" }.INSERT_PROFILE_DETAILS();
            PROFILES rules = new PROFILES(header.ID, 6);
            Assert.Equal((3, 2, 15, 30, 1), (rules.PASSWORD_LOGIN_ATTEMPTS, rules.MAX_NO_OF_SESSION, rules.LOCKOUT_DURATION, rules.RESET_LOCKOUT, rules.DEFAULT_LANGUAGE));
            // Language 1 is expected to read back as English in the listing by profile ID.
            Assert.Equal("English", Assert.Single(new USERS_PROFILE(header.ID)).LANGUAGE);

            // Deleting by ID and company 6 removes the header and its rules, so both the name
            // lookup and the ID listing come back empty.
            new PROFILES().delete(header.ID, 6);
            Assert.Empty(new USERS_PROFILE(name, 6));
            Assert.Empty(new USERS_PROFILE(header.ID));
        }
    }

    public class ExtrasCloudAccountTests
    {
        [Fact]
        public void EmployeeAccountIsCreatedAndItsPasswordMailed()
        {
            // Started before the account is made so that the mail sent during AddEmployeeAccount
            // is collected.
            SmtpSink.Start();
            int company = ExtrasData.NewCompany();
            string email = "ext" + ExtrasData.Run + "@extras.test", err, again;
            bool added, addedAgain;
            // Both calls run under a session for EXT_ADMIN in the new company with 305, the same
            // values the calls themselves pass.
            using (new WebSession("EXT_ADMIN", company, 305))
            {
                added = new UserManager().AddEmployeeAccount("Extras Employee", email, "Extras", company, 1, 305, "0500000000", email, 0, "EXT_ADMIN", DateTime.Now, new DateTime(1990, 1, 1), 0, out err);
                // The same email a second time must be refused. The first call gives true with an
                // empty error, and the second gives false with "Email Already Exisist".
                addedAgain = new UserManager().AddEmployeeAccount("Extras Employee", email, "Extras", company, 1, 305, "0500000000", email, 0, "EXT_ADMIN", DateTime.Now, new DateTime(1990, 1, 1), 0, out again);
            }

            Assert.Equal(("", "Email Already Exisist"), (err, again));
            Assert.Equal((true, false), (added, addedAgain));
            // The account is found by the email, so the email is what the account is stored under
            // as its user name.
            USERS account = UsersInfo.GetUserInfo(email);
            Assert.Equal(("Extras Employee", company), (account.NAME, account.CRG_COM_ID));
            // The stored password is decrypted, and that text must appear in the mail sent to the
            // address.
            Assert.Contains(CRYPTO.Decrypt(account.PASSWORD), SmtpSink.WaitFor(email));
        }
    }
}
