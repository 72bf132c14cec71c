/*
 * Integration tests that run the directory sync, password reset and sign-in against a live
 * directory and the database. One fixture is shared by the three test classes through the
 * ActiveDirectory collection. It creates a company, branch and profile, then switches
 * ADIntegration on and points DefaultCompanyID at that company; disposing it switches both back.
 * Most tests add directory users or groups whose names end in the fixture's Token, run ADSync, and
 * check database rows, directory entries or both. Tests that change TrustedRoot or OUPath restore
 * the value in a finally block, so a failing call does not leave the setting changed for later
 * tests.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Linq;
using System.Reflection;
using CoreComponents.MiberaSecurityIntegration;
using JalvoTro.BLL.ActiveDirectory;
using JalvoTro.DAL.ActiveDirectory;
using Organizations.BLL;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// The directory tests need the slapd that stubs/ldap/start-slapd.sh starts, and ADIntegration
    /// "On", which every user, group and branch write of the other tests would then pass through
    /// to the directory. So they run alone, after the other tests (DisableParallelization).
    /// </summary>
    [CollectionDefinition("ActiveDirectory", DisableParallelization = true)]
    public class ActiveDirectoryCollection : ICollectionFixture<ActiveDirectoryFixture>
    {
    }

    /// <summary>
    /// A company with one branch and a profile, made as the organisation and profile pages make
    /// them, which the sync uses as DefaultCompanyID; ADIntegration is switched on while the
    /// collection runs.
    /// </summary>
    public class ActiveDirectoryFixture : IDisposable
    {
        /// <summary>
        /// Ticks count 100 ns steps, so dividing by 10,000,000 gives seconds and % 100000 keeps the
        /// last five digits: 63,850,012,345 seconds gives "12345". Names built from it differ
        /// between runs unless runs fall exactly 100,000 seconds apart.
        /// </summary>
        public readonly string Token = (DateTime.Now.Ticks / 10000000 % 100000).ToString();
        public readonly int CompanyID;
        public readonly int BranchID;

        /// <summary>
        /// The order matters: the branch and the profile both need the CompanyID that the company
        /// insert returns. The settings are switched last, so these inserts run before integration
        /// is on.
        /// </summary>
        public ActiveDirectoryFixture()
        {
            CompanyID = new COMPANIES(0, "AD company " + Token, null, null, null, null, null, null, null, null, null, DateTime.Today,
                null, null, null, "AD" + Token, null, null, null, 0, 0, null, null).Insert();
            BRANCHES branch = new BRANCHES(0, "AD branch " + Token, null, null, null, null, null, null, CompanyID, 0, 0, null, "ADB", null, null);
            branch.Insert();
            // The ID is read only after Insert has run.
            BranchID = branch.ID;
            // The sync gives the users it adds the company's first profile.
            new CoreComponents.Securities.BLL.PROFILES(0, "AD profile " + Token, null, null, DateTime.Today, "AD", CompanyID).INSERT();
            SetAppSettings("ADIntegration", "On", "DefaultCompanyID", CompanyID.ToString());
        }

        /// <summary>
        /// Only the two settings are reset; the company, branch and profile rows stay in the
        /// database.
        /// </summary>
        public void Dispose()
        {
            SetAppSettings("ADIntegration", "Off", "DefaultCompanyID", "0");
        }

        /// <summary>
        /// The code reads its settings from ConfigurationManager.AppSettings at each use. Under Mono
        /// that collection is read-only and built anew on every read from the configuration the
        /// process loaded once (ConfigurationManager.RefreshSection does nothing there), so the
        /// setting is changed in that loaded configuration, in memory.
        /// </summary>
        public static void SetAppSettings(params string[] namesAndValues)
        {
            // Both lookups are by name through reflection. If the field or property is not there,
            // GetField or GetProperty returns null, and the next call on that null result throws.
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Configuration config = (Configuration)system.GetType().GetProperty("Configuration", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(system, null);
            // The arguments must come as name-value pairs; with an odd count, the i + 1 index runs
            // past the array's end.
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                // Each name is removed, then added again with its new value.
                config.AppSettings.Settings.Remove(namesAndValues[i]);
                config.AppSettings.Settings.Add(namesAndValues[i], namesAndValues[i + 1]);
            }
        }

        /// <summary>
        /// A directory user in a new directory group, in the OU the sync reads, whose department
        /// holds the branch (the sync gives the user the branches listed there).
        /// </summary>
        public void AddDirectoryUser(string userName, string password, string groupName, bool active = true)
        {
            // The group is created before the user, so it already exists when the user that lists
            // it in Groups is created.
            ADManager.CreateADGroup(new ADGroup { Name = groupName, DisplayName = groupName, Description = groupName });
            ADManager.CreateADUser(new ADUser
            {
                UserName = userName, FirstName = "Ada", LastName = "Lovelace", Email = userName + "@mibera.local",
                Password = password, Department = BranchID.ToString(), Groups = new ArrayList { groupName }, IsAccountActive = active
            });
        }
    }

    /// <summary>
    /// xUnit builds the collection fixture once and hands the same instance to every class in the
    /// collection, so all classes share one company, branch and Token.
    /// </summary>
    [Collection("ActiveDirectory")]
    public class ActiveDirectorySyncTests
    {
        private readonly ActiveDirectoryFixture _ad;

        public ActiveDirectorySyncTests(ActiveDirectoryFixture ad)
        {
            _ad = ad;
        }

        [Fact]
        public void SyncCopiesDirectoryUserGroupAndMembershipIntoTheDatabase()
        {
            // The user name is lower case and the group name upper case. Both carry the Token, so
            // they are new to the directory on each run.
            string user = "adf6u" + _ad.Token, group = "ADF6G" + _ad.Token;
            _ad.AddDirectoryUser(user, "Secret-f6", group);

            string message = null;
            // Sync reports through the ref string; "ADSyncDone" is the value checked for a
            // completed run.
            ADSync.Sync(ref message);
            Assert.Equal("ADSyncDone", message);

            global::Securities.BLL.USERS dbUser = UsersInfo.GetUserInfo(user);
            // The expected name is the first and last name from AddDirectoryUser, joined by a
            // space.
            Assert.Equal("Ada Lovelace", dbUser.NAME);
            Assert.Equal(1, dbUser.STATUS);
            // The user lands in the company that the fixture set as DefaultCompanyID.
            Assert.Equal(_ad.CompanyID, dbUser.CRG_COM_ID);
            Assert.Contains(ApplicationBuilder.getGroupsByUsername(user, _ad.CompanyID).Cast<global::Securities.BLL.USERS_GROUPS>(),
                g => g.Groups.NAME == group);
        }
    }

    [Collection("ActiveDirectory")]
    public class ActiveDirectorySyncRuleTests
    {
        private readonly ActiveDirectoryFixture _ad;

        public ActiveDirectorySyncRuleTests(ActiveDirectoryFixture ad)
        {
            _ad = ad;
        }

        [Fact]
        public void DisabledDirectoryAccountBecomesAnInactiveUserAndStaysDisabled()
        {
            string user = "adoffu" + _ad.Token;
            // The last argument, false, creates the directory account disabled.
            _ad.AddDirectoryUser(user, "Secret-off", "ADOFFG" + _ad.Token, false);

            string message = null;
            ADSync.Sync(ref message);

            Assert.Equal((int)JalvoTro.BLL.UtilitiesBLL.UserStatus.Inactive, UsersInfo.GetUserInfo(user).STATUS);
            // After the sync, the account is read back from the directory, and it must still be
            // disabled there.
            Assert.False(ADManager.LoadUser(user).IsAccountActive);
        }

        [Fact]
        public void GroupGoneFromTheDirectoryBecomesInactive()
        {
            string group = "ADGONEG" + _ad.Token, message = null;
            // With integration on, creating the business group in the database also creates it in
            // the directory, as the next assert checks. Only the directory copy is then deleted.
            int groupID = ADDBWrapper.AddBusinessGroup(group, _ad.CompanyID);
            Assert.True(ADManager.GroupExists(group));
            ADManager.DeleteGroupAccount(group);

            ADSync.Sync(ref message);

            // The test takes STATUS 2 as the inactive state for the database group.
            Assert.Equal(2, ApplicationBuilder.getGroupByID(groupID).STATUS);
        }

        [Fact]
        public void SyncFromTheDatabaseCreatesTheDirectoryUserWithBranchesAndMembership()
        {
            string user = "ADDBU" + _ad.Token, group = "ADDBG" + _ad.Token, message = null;
            // The user exists only in the database at first; the company and the fixture's branch
            // are passed among the positional arguments.
            ADDBWrapper.AddUser(user, "Grace Hopper", null, null, DateTime.Today, DateTime.Today.AddYears(1), 1, DateTime.Today,
                "::1", "x", null, "::1", _ad.CompanyID, user + "@mibera.local", 0, null, null, 1, null, _ad.BranchID, null,
                null, null, 1, 0, null, null, 0, "AD", DateTime.Today, ref message, 0, null);
            ADDBWrapper.AddUserToCompanyBranch(user, _ad.CompanyID, _ad.BranchID);
            int groupID = ADDBWrapper.AddBusinessGroup(group, _ad.CompanyID);
            ADDBWrapper.AddUserToUserGroup(0, user, groupID, _ad.CompanyID, "AD", ref message);

            // The test name says this sync copies from the database into the directory.
            // TrustedRoot is "Mibera" only for the call and goes back to "AD" afterwards.
            ActiveDirectoryFixture.SetAppSettings("TrustedRoot", "Mibera");
            try
            {
                ADSync.Sync(ref message);
            }
            finally
            {
                ActiveDirectoryFixture.SetAppSettings("TrustedRoot", "AD");
            }

            Assert.Equal("ADSyncDone", message);
            // The directory department holds the branch as its ID string.
            Assert.Equal(_ad.BranchID.ToString(), ADManager.LoadUser(user).Department);
            Assert.Contains(ADUser.GetUsersByGroup(group).Cast<ADUser>(), u => u.UserName == user);
            // Exactly one membership row exists before removal, and none after it.
            Assert.Single(new global::Securities.BLL.USERS_GROUPS_Collection(groupID));
            ADDBWrapper.RemoveUserFromUserGroup(user, _ad.CompanyID, groupID);
            Assert.Empty(new global::Securities.BLL.USERS_GROUPS_Collection(groupID));

            // A branch granted and withdrawn with the directory on: the row and the department follow.
            BRANCHES second = new BRANCHES(0, "AD second " + _ad.Token, null, null, null, null, null, null, _ad.CompanyID, 0, 0, null, "ADS", null, null);
            second.Insert();
            ActiveDirectoryFixture.SetAppSettings("TrustedRoot", "Mibera");
            try { new global::Securities.BLL.USERS_BRANCHES(0, user, _ad.CompanyID, second.ID).InsertUserBranches(); }
            finally { ActiveDirectoryFixture.SetAppSettings("TrustedRoot", "AD"); }
            Assert.Single(new global::Securities.BLL.USERS_BRANCHES_Collection(user, _ad.CompanyID, second.ID));
            // The department lists entries separated by commas, and the new branch is appended by
            // its abbreviation. With BranchID 7, the value is "7,ADS".
            Assert.Equal(_ad.BranchID + ",ADS", ADManager.LoadUser(user).Department);
            // Withdrawing a branch whose abbreviation is part of another entry leaves that entry whole.
            BRANCHES third = new BRANCHES(0, "AD third " + _ad.Token, null, null, null, null, null, null, _ad.CompanyID, 0, 0, null, "AD", null, null);
            third.Insert();
            ActiveDirectoryFixture.SetAppSettings("TrustedRoot", "Mibera");
            try { new global::Securities.BLL.USERS_BRANCHES(0, user, _ad.CompanyID, third.ID).InsertUserBranches(); }
            finally { ActiveDirectoryFixture.SetAppSettings("TrustedRoot", "AD"); }
            // With BranchID 7, the value is now "7,ADS,AD".
            Assert.Equal(_ad.BranchID + ",ADS,AD", ADManager.LoadUser(user).Department);
            // Delete returns an empty string when it succeeds. Removing "AD" must leave "ADS"
            // intact: "7,ADS,AD" becomes "7,ADS".
            Assert.Equal("", new global::Securities.BLL.USERS_BRANCHES().Delete(user, _ad.CompanyID, third.ID, "AD"));
            Assert.Equal(_ad.BranchID + ",ADS", ADManager.LoadUser(user).Department);
            Assert.Equal("", new global::Securities.BLL.USERS_BRANCHES().Delete(user, _ad.CompanyID, second.ID, "AD"));
            Assert.Empty(new global::Securities.BLL.USERS_BRANCHES_Collection(user, _ad.CompanyID, second.ID));
            // Withdrawing the second branch leaves only the ID entry, for example "7".
            Assert.Equal(_ad.BranchID.ToString(), ADManager.LoadUser(user).Department);
        }

        [Fact]
        public void SyncRefusesAnOUPathWithoutAnOU()
        {
            // The path has DC parts but no OU part, and the sync must reject it with "ErrADRoot".
            ActiveDirectoryFixture.SetAppSettings("OUPath", "DC=mibera,DC=local");
            try
            {
                string message = null;
                ADSync.Sync(ref message);
                Assert.Equal("ErrADRoot", message);
            }
            finally
            {
                // OUPath is set back to a path with an OU, so the other tests sync normally.
                ActiveDirectoryFixture.SetAppSettings("OUPath", "OU=Mibera,DC=mibera,DC=local");
            }
        }

        [Fact]
        public void ResetPasswordChangesThePasswordTheDirectoryChecks()
        {
            string user = "adpwu" + _ad.Token;
            _ad.AddDirectoryUser(user, "Secret-old", "ADPWG" + _ad.Token);

            string message = null;
            ADSync.ResetPassword(user, "Secret-new", ref message);

            // A null message means the reset succeeded.
            Assert.Null(message);
            Assert.True(ADSync.IsUserValid(user, "Secret-new"));
            Assert.False(ADSync.IsUserValid(user, "Secret-old"));
        }
    }

    [Collection("ActiveDirectory")]
    public class ActiveDirectorySignInTests
    {
        private readonly ActiveDirectoryFixture _ad;

        public ActiveDirectorySignInTests(ActiveDirectoryFixture ad)
        {
            _ad = ad;
        }

        [Fact]
        public void SignInTakesThePasswordTheDirectoryHolds()
        {
            string user = "ads2u" + _ad.Token;
            _ad.AddDirectoryUser(user, "Secret-s2", "ADS2G" + _ad.Token);
            string message = null;
            ADSync.Sync(ref message);

            string code = null;
            // The code is passed as the assertion message, so a failed check shows the reason
            // returned by the sign-in.
            Assert.True(UsersInfo.IsAutorizedUserAD(user, "Secret-s2", _ad.CompanyID, _ad.BranchID, ref code), code);
            // The synced user is effective from today; the check without a password takes it too.
            Assert.True(new global::Securities.BLL.USERS().IsAutorizedUserAD(user, _ad.CompanyID, _ad.BranchID, ref code), code);
            // "Secret-f6" belongs to another test's user, so the sign-in must fail and set the
            // code to ErrMsgIncorrectLogin.
            Assert.False(UsersInfo.IsAutorizedUserAD(user, "Secret-f6", _ad.CompanyID, _ad.BranchID, ref code));
            Assert.Equal("ErrMsgIncorrectLogin", code);
        }
    }
}
