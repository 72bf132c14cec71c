/*
 * Runs the users and security library through sign-in, verification codes, passwords, account
 * upkeep, search, rights, working-time windows and the sign-in log, against the tests' database.
 * UsersTestData builds each test's company, user and group through the library's own inserts. It
 * writes by plain SQL only the company settings and preferences that no call writes, and it gives
 * every object a fresh random name. Mail is checked through SmtpSink, which is started before the
 * sending call and then waited on by recipient address. The library reports success as true, as
 * the text "null" or as an empty string, depending on the call, and each test asserts the form its
 * call uses.
 */
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using CoreComponents.MiberaSecurityIntegration;
using CoreComponents.Securities.BLL;
using JalvoTro.BLL;
using OBRITIX.Framework.Common;
using Organizations.BLL;
using Securities.BLL;
using Xunit;

namespace Core.Tests
{
    /// <summary>What the users part's tests make through the library's own calls.</summary>
    internal static class UsersTestData
    {
        /// <summary>The e-mail folder as a site builds it: MapPath("~") + "\Emails\".</summary>
        public static readonly string EmailsPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + "\\Emails\\";

        public static string NewName()
        {
            // "usr" plus ten hex digits of a new Guid, 13 characters in all; the "usr" prefix is
            // the text the search test matches on.
            return "usr" + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        /// <summary>A company made through COMPANIES.Insert; its allowed failed sign-ins and password rules
        /// have no library call that writes them, so they are set in its row.</summary>
        public static int NewCompany(int? loginAttempts = null)
        {
            // FORGOT_EMAIL_SENDER is the sender address that the password mail later carries.
            COMPANIES company = new COMPANIES { NAME = NewName(), FORGOT_EMAIL_SENDER = "noreply@users.test", DATE_FORMAT = DateTime.Now };
            int id = company.Insert();
            // Written only when asked for: the sign-in test sets 2 allowed failures, and other
            // companies keep whatever Insert left.
            if (loginAttempts.HasValue)
                TestDb.Sql("UPDATE CRG_COMPANIES SET PASSWORD_LOGIN_ATTEMPTS = @p0 WHERE ID = @p1", loginAttempts, id);
            return id;
        }

        /// <summary>A user made through USERS.InsertUsers, active from yesterday, its password valid for 30 days.</summary>
        public static USERS NewUser(int company, string password, int? userType = null)
        {
            string name = NewName();
            // The password is stored as CRYPTO.Encrypt output. The tests compare the stored text
            // with a fresh Encrypt of the same password, so they rely on Encrypt giving the same
            // output for the same input. Effective since yesterday and Active, so a sign-in today
            // passes the date and status checks.
            USERS user = new USERS
            {
                USERNAME = name, NAME = "Users test " + name, EMAIL = name + "@users.test", PASSWORD = CRYPTO.Encrypt(password),
                EFFECTIVE_DATE = DateTime.Today.AddDays(-1), EXPIRY_DATE = DateTime.Today.AddDays(30),
                STATUS = (int)UtilitiesBLL.UserStatus.Active, STATUS_DATE = DateTime.Now, CRG_COM_ID = company, CRG_BRN_ID = 1,
                USER_TYPE = userType, CREATED_BY = "usr-tests", CREATION_DATE = DateTime.Now
            };
            string message = string.Empty;
            // The message from InsertUsers is not read; a failed insert shows up later as a failed
            // lookup or sign-in.
            user.InsertUsers(ref message);
            return user;
        }

        /// <summary>A group of the company with the user in it and branch 1 granted.</summary>
        public static int JoinGroupAndBranch(string username, int company, int changeLabel = 0)
        {
            // CHANGE_LABEL on the group decides CanChangeLabel for its members in the rights test;
            // the default 0 gives no such right.
            GROUPS group = new GROUPS { NAME = NewName(), CRG_COM_ID = company, STATUS = 1, STATUS_DATE = DateTime.Now, CHANGE_LABEL = changeLabel, CREATED_BY = "usr-tests", CREATION_DATE = DateTime.Now };
            int groupId = group.Insert();
            new USERS_GROUPS(0, username, groupId, company).InsertUserGroup();
            // Only branch 1 is granted, so a sign-in that names branch 2 is refused.
            new USERS_BRANCHES(0, username, company, 1) { CREATED_BY = "usr-tests" }.InsertUserBranches();
            return groupId;
        }
    }

    public class UsersSignInTests
    {
        [Fact]
        public void UserSignsInIsRefusedAWrongPasswordAndIsLockedAfterTheAllowedFailures()
        {
            int company = UsersTestData.NewCompany(loginAttempts: 2);
            USERS user = UsersTestData.NewUser(company, "Right#123");
            UsersTestData.JoinGroupAndBranch(user.USERNAME, company);
            string error = null;

            // The five-argument overload also checks the group and the branch; on success it sets
            // error to an empty string.
            Assert.True(UsersInfo.IsUserAuthorized(user.USERNAME, "Right#123", company, 1, ref error));
            Assert.Equal(string.Empty, error);

            // The stored (encrypted) password text is not itself a password.
            string stored = UsersInfo.GetUserInfo(user.USERNAME).PASSWORD;
            Assert.False(UsersInfo.IsUserAuthorized(user.USERNAME, stored, ref error));
            Assert.Equal("ErrMsgIncorrectLogin", error);
            // The encrypted text is refused by the overload that takes a company and branch as
            // well as by the shorter one.
            Assert.False(UsersInfo.IsUserAuthorized(user.USERNAME, stored, company, 1, ref error));
            Assert.Equal("ErrMsgIncorrectLogin", error);
            // A right password here resets the failure count, so the loop's counts start at 1
            // despite the two refusals above.
            Assert.True(UsersInfo.IsUserAuthorized(user.USERNAME, "Right#123", company, 1, ref error));

            // With the limit at 2, each failure, the third included, still answers IncorrectLogin
            // while the count goes 1, 2, 3; the lock only shows on the next attempt.
            for (int attempt = 1; attempt <= 3; attempt++)
            {
                Assert.False(UsersInfo.IsUserAuthorized(user.USERNAME, "Wrong#123", company, 1, ref error));
                Assert.Equal("ErrMsgIncorrectLogin", error);
                Assert.Equal(attempt, UsersInfo.GetUserInfo(user.USERNAME).FAILED_LOGIN_ATTEMPTS);
            }

            // Even the right password is now refused as locked, with status Locked and
            // LOCKED_UNTIL still ahead.
            Assert.False(UsersInfo.IsUserAuthorized(user.USERNAME, "Right#123", company, 1, ref error));
            Assert.Equal("ErrMsgUserLocked", error);
            USERS locked = UsersInfo.GetUserInfo(user.USERNAME);
            Assert.Equal((int)UtilitiesBLL.UserStatus.Locked, locked.STATUS);
            Assert.True(locked.LOCKED_UNTIL > DateTime.Now);
        }

        [Fact]
        public void SignInNeedsAGroupInTheCompanyAndTheBranch()
        {
            int company = UsersTestData.NewCompany();
            USERS user = UsersTestData.NewUser(company, "Right#123");
            string error = null;

            // With no group at all, the right password is still refused, with the group error.
            Assert.False(UsersInfo.IsUserAuthorized(user.USERNAME, "Right#123", company, 1, ref error));
            Assert.Equal("ErrMsgUserNotBelongsToAnyGroup", error);

            UsersTestData.JoinGroupAndBranch(user.USERNAME, company);
            // Branch 2 was never granted; the refusal reads as an incorrect login and counts as
            // one failed attempt.
            Assert.False(UsersInfo.IsUserAuthorized(user.USERNAME, "Right#123", company, 2, ref error));
            Assert.Equal("ErrMsgIncorrectLogin", error);
            Assert.Equal(1, UsersInfo.GetUserInfo(user.USERNAME).FAILED_LOGIN_ATTEMPTS);

            // A success brings the failure count back to 0.
            Assert.True(UsersInfo.IsUserAuthorized(user.USERNAME, "Right#123", company, 1, ref error));
            Assert.Equal(0, UsersInfo.GetUserInfo(user.USERNAME).FAILED_LOGIN_ATTEMPTS);
        }

        [Fact]
        public void SignInRefusesInactiveNotYetEffectiveAndExpiredAccounts()
        {
            int company = UsersTestData.NewCompany();
            USERS user = UsersTestData.NewUser(company, "Right#123");
            string error = null;
            // The three-argument overload takes no company or branch and succeeds here although
            // the user is in no group.
            Assert.True(UsersInfo.IsUserAuthorized(user.USERNAME, "Right#123", ref error));

            // Each refusal is undone before the next case, so only one check fails at a time.
            UsersInfo.UpdateUserStatus(user.USERNAME, (int)UtilitiesBLL.UserStatus.Inactive, DateTime.Now, "usr-tests");
            Assert.False(UsersInfo.IsUserAuthorized(user.USERNAME, "Right#123", ref error));
            Assert.Equal("ErrMsgUserInactive", error);
            UsersInfo.UpdateUserStatus(user.USERNAME, (int)UtilitiesBLL.UserStatus.Active, DateTime.Now, "usr-tests");

            USERS loaded = UsersInfo.GetUserInfo(user.USERNAME);
            // An effective date of tomorrow is refused; setting it back to today allows the
            // sign-in again, so today counts as effective.
            loaded.EFFECTIVE_DATE = DateTime.Today.AddDays(1);
            loaded.UpdateUsers();
            Assert.False(UsersInfo.IsUserAuthorized(user.USERNAME, "Right#123", ref error));
            Assert.Equal("ErrMsgUserNotEffective", error);
            loaded.EFFECTIVE_DATE = DateTime.Today;
            loaded.UpdateUsers();

            // A new account has not done its first sign-in tour: an expired password asks for a first change.
            UsersInfo.UpdateExpiryDate(user.USERNAME, DateTime.Today, "usr-tests");
            // An expiry date of today already counts as expired.
            Assert.False(UsersInfo.IsUserAuthorized(user.USERNAME, "Right#123", ref error));
            Assert.Equal("ErrMsgChangePasswordFirstLogin", error);
            // After ResetDoSystemTour the same expired password gives PasswordExpired instead of
            // the first-change message.
            new USERS().ResetDoSystemTour(user.USERNAME);
            Assert.False(UsersInfo.IsUserAuthorized(user.USERNAME, "Right#123", ref error));
            Assert.Equal("ErrMsgUserPasswordExpired", error);
        }
    }

    public class UsersVerificationCodeTests
    {
        [Fact]
        public void CodeMailedByAuthenticationVerifiesTheUser()
        {
            SmtpSink.Start();
            int company = UsersTestData.NewCompany();
            // Multi-factor sign-in is a company preference that no library call writes.
            TestDb.Sql("INSERT INTO CSR_COMPANY_PREFERENCES (CRG_COM_ID, IS_MULTI_AUTHENTICATION, IS_SSO_UNIFIED_MULTI_AUTH) VALUES (@p0, 1, 1)", company);
            USERS user = UsersTestData.NewUser(company, "Right#123");

            // Authentication mails a six-digit code to the given address, and the regex below
            // takes it from the mail body.
            UsersInfo.Authentication(user.EMAIL, user.USERNAME, company, UsersTestData.EmailsPath);

            string mail = SmtpSink.WaitFor(user.EMAIL);
            Assert.Contains("Subject: Verfication Code", mail);
            Assert.Contains("Dear " + user.USERNAME, mail);
            string code = Regex.Match(mail, @"verification code is: (\d{6})").Groups[1].Value;
            string message = null;
            // verfiyUser answers the text "null" for the right code and throws for a wrong one.
            // The wrong code is chosen to differ from the mailed one: 111111 if the mailed code is
            // 000000, otherwise 000000.
            Assert.Equal("null", UsersInfo.verfiyUser(user.USERNAME, company, code, ref message));
            Assert.ThrowsAny<Exception>(() => UsersInfo.verfiyUser(user.USERNAME, company, code == "000000" ? "111111" : "000000", ref message));
        }

        [Fact]
        public void OnlyTheLastCodeVerifiesAndNoPreferenceMeansNoCode()
        {
            int company = UsersTestData.NewCompany();
            USERS user = UsersTestData.NewUser(company, "Right#123");
            bool allUsers, outsideHours;
            // With no preference row for the company, GetCompanyPreferences returns false.
            Assert.False(new MULTIFACTORAUTH().GetCompanyPreferences(company, out allUsers, out outsideHours));

            // Each request makes a new code; two codes can match by chance, hence the guard below.
            string first = UsersInfo.GetVerficationCode(user.USERNAME, company);
            string second = UsersInfo.GetVerficationCode(user.USERNAME, company);
            Assert.Matches(@"^\d{6}$", second);
            string message = null;
            // Only when the codes differ can the first be checked; once the second exists, the
            // first no longer verifies.
            if (first != second)
                Assert.ThrowsAny<Exception>(() => UsersInfo.verfiyUser(user.USERNAME, company, first, ref message));
            Assert.Equal("null", UsersInfo.verfiyUser(user.USERNAME, company, second, ref message));
        }
    }

    public class UsersPasswordTests
    {
        [Fact]
        public void ChangedPasswordSignsInKeepsTheOldOneInHistoryAndIsMailed()
        {
            SmtpSink.Start();
            int company = UsersTestData.NewCompany();
            USERS user = UsersTestData.NewUser(company, "Old#12345");
            string error = null;

            // ChangeUserPassword takes the password already encrypted, together with the new
            // expiry date, and answers "null" on success.
            Assert.Equal("null", UsersInfo.ChangeUserPassword(user.USERNAME, CRYPTO.Encrypt("New#12345"), DateTime.Today.AddDays(90), company, DateTime.Now, "usr-tests"));
            Assert.True(UsersInfo.IsUserAuthorized(user.USERNAME, "New#12345", ref error));
            Assert.False(UsersInfo.IsUserAuthorized(user.USERNAME, "Old#12345", ref error));
            Assert.Equal(DateTime.Today.AddDays(90), UsersInfo.GetUserInfo(user.USERNAME).EXPIRY_DATE);

            USERS_PREV_PASSWORD_HISTORY_COLLECTION history = new USERS_PREV_PASSWORD_HISTORY_COLLECTION(user.USERNAME, company, 1);
            // The history holds the old password in its encrypted form.
            Assert.Equal(CRYPTO.Encrypt("Old#12345"), Assert.Single(history).PASSWORD);

            // false selects the password-change mail; true, as in the creation test, selects the
            // user-creation mail.
            UsersInfo.SendEmailToUser(false, user.NAME, user.EMAIL, user.USERNAME, "New#12345", UsersTestData.EmailsPath);
            string mail = SmtpSink.WaitFor(user.EMAIL);
            Assert.Contains("Subject: Change User Password", mail);
            // The sender is the company's FORGOT_EMAIL_SENDER, set in NewCompany.
            Assert.Contains("noreply@users.test", mail);
            Assert.Contains("Dear " + user.NAME, mail);
            Assert.Contains("New password: New#12345", mail);
        }

        [Fact]
        public void ChangeOfAnUnknownUserAnswersTheMessage()
        {
            // An unknown user gets a readable message instead of "null".
            Assert.Equal("The user does not exist", UsersInfo.ChangeUserPassword(UsersTestData.NewName(), "x", DateTime.Today, 1, DateTime.Now, "usr-tests"));
        }

        [Fact]
        public void ResetPasswordAndForgotPasswordLookUps()
        {
            int company = UsersTestData.NewCompany();
            USERS user = UsersTestData.NewUser(company, "Old#12345");
            user.PASSWORD = CRYPTO.Encrypt("Reset#123");
            user.MODIFY_BY = "usr-tests";
            // ResetUserPassword takes the new encrypted password and MODIFY_BY from the object's
            // fields and answers "null".
            Assert.Equal("null", user.ResetUserPassword());
            string error = null;
            Assert.True(UsersInfo.IsUserAuthorized(user.USERNAME, "Reset#123", ref error));

            bool exists = false;
            // CheckUserByEmail returns true for a stored address and false for a fresh one.
            Assert.True(USERS.CheckUserByEmail(user.EMAIL, ref exists));
            Assert.False(USERS.CheckUserByEmail(UsersTestData.NewName() + "@users.test", ref exists));

            // This constructor builds the forgot-password mail text in Body, including the user
            // name and the client address.
            USERS forgot = new USERS(user.USERNAME, user.NAME, "10.1.2.3", company, null);
            Assert.Contains(user.USERNAME, forgot.Body);
            Assert.Contains("10.1.2.3", forgot.Body);
        }

        [Fact]
        public void StrengthFollowsTheCompanyRules()
        {
            int company = UsersTestData.NewCompany();
            // Rules for this company only: at least 8 characters, with at least 1 upper case
            // letter, 1 digit and 1 special character.
            TestDb.Sql("UPDATE CRG_COMPANIES SET PASSWORD_MIN_LENGHT = 8, PASSWORD_MIN_UPPER = 1, PASSWORD_MIN_DIGITS = 1, PASSWORD_MIN_SPECIAL = 1 WHERE ID = @p0", company);
            USERS users = new USERS();
            string message;
            // Each failing sample breaks exactly one rule, so the message prefix shows which check
            // caught it. "Ab#1" is 4 long, "abcdefg#1" has no upper case, "Abcdefgh#" has no digit
            // and "Abcdefgh1" has no special character, while "Abcdefg#1" meets all four with 9
            // characters.
            Assert.False(users.CheckPasswordStrength("Ab#1", company, out message));
            Assert.StartsWith("Min Length", message);
            Assert.False(users.CheckPasswordStrength("abcdefg#1", company, out message));
            Assert.StartsWith("Upper Case", message);
            Assert.False(users.CheckPasswordStrength("Abcdefgh#", company, out message));
            Assert.StartsWith("Digits", message);
            Assert.False(users.CheckPasswordStrength("Abcdefgh1", company, out message));
            Assert.StartsWith("Special", message);
            Assert.True(users.CheckPasswordStrength("Abcdefg#1", company, out message));
        }
    }

    public class UsersAccountTests
    {
        [Fact]
        public void AccountIsCreatedUpdatedCountedAndDeleted()
        {
            SmtpSink.Start();
            int company = UsersTestData.NewCompany();
            USERS user = UsersTestData.NewUser(company, "Right#123");

            USERS loaded = UsersInfo.GetUserInfo(user.USERNAME);
            Assert.Equal(user.NAME, loaded.NAME);
            Assert.Equal(company, loaded.CRG_COM_ID);
            // The stored password equals a fresh encryption of the same text.
            Assert.Equal(CRYPTO.Encrypt("Right#123"), loaded.PASSWORD);
            Assert.Equal((int)UtilitiesBLL.UserStatus.Active, loaded.STATUS);

            loaded.NAME = "Renamed " + user.USERNAME;
            loaded.MOBILE = "0790000000";
            // UpdateUsers writes the loaded object's changed fields and answers "null".
            Assert.Equal("null", loaded.UpdateUsers());
            USERS inCompany = UsersInfo.GetUserInfoByCompany(user.USERNAME, company);
            Assert.Equal("Renamed " + user.USERNAME, inCompany.NAME);
            Assert.Equal("0790000000", inCompany.MOBILE);
            // A lookup under another company returns an object with no NAME rather than null.
            Assert.Null(UsersInfo.GetUserInfoByCompany(user.USERNAME, company + 1).NAME);

            // Sets the failure count directly; ResetFailedLoginAttempts brings it back to 0.
            UsersInfo.UpdateUserFailedLoginAttempts(user.USERNAME, 2, "usr-tests");
            Assert.Equal(2, UsersInfo.GetUserInfo(user.USERNAME).FAILED_LOGIN_ATTEMPTS);
            UsersInfo.ResetFailedLoginAttempts(user.USERNAME);
            Assert.Equal(0, UsersInfo.GetUserInfo(user.USERNAME).FAILED_LOGIN_ATTEMPTS);

            UsersInfo.UpdateUserStatus(user.USERNAME, (int)UtilitiesBLL.UserStatus.Inactive, DateTime.Now, "usr-tests");
            Assert.Equal((int)UtilitiesBLL.UserStatus.Inactive, UsersInfo.GetUserInfo(user.USERNAME).STATUS);
            // The status mail carries the status text that is passed in.
            UsersInfo.SendEmailToUser(user.USERNAME, user.EMAIL, "Inactive", UsersTestData.EmailsPath);
            Assert.Contains("The status of your account is now: Inactive", SmtpSink.WaitFor(user.EMAIL));

            // DeleteUsers answers an empty string on success, unlike UpdateUsers; afterwards
            // GetUserInfo returns an object with a null NAME.
            Assert.Equal("", new USERS { USERNAME = user.USERNAME, CREATED_BY = "usr-tests" }.DeleteUsers());
            Assert.Null(UsersInfo.GetUserInfo(user.USERNAME).NAME);
        }

        [Fact]
        public void NewUserMailCarriesItsNameAndPassword()
        {
            SmtpSink.Start();
            int company = UsersTestData.NewCompany();
            USERS user = UsersTestData.NewUser(company, "Right#123");
            UsersInfo.SendEmailToUser(true, user.NAME, user.EMAIL, user.USERNAME, "Right#123", UsersTestData.EmailsPath);
            string mail = SmtpSink.WaitFor(user.EMAIL);
            Assert.Contains("Subject: User Creation", mail);
            // The creation mail carries the user name and the plain password on one line.
            Assert.Contains("User name: " + user.USERNAME + " Password: Right#123", mail);
        }
    }

    public class UsersSearchTests
    {
        [Fact]
        public void UsersAreFoundByCompanyNameAndList()
        {
            int company = UsersTestData.NewCompany();
            USERS first = UsersTestData.NewUser(company, "Right#123");
            USERS second = UsersTestData.NewUser(company, "Right#123");
            // Locking the second user splits the counts below into 1 active and 1 locked.
            UsersInfo.UpdateUserStatus(second.USERNAME, (int)UtilitiesBLL.UserStatus.Locked, DateTime.Now, "usr-tests");

            // The fresh company holds exactly these two users; "usr" matches both names, and the
            // rows come sorted by user name.
            DataSet found = UsersInfo.GetUserBySearch(company, null, "usr");
            Assert.Equal(new[] { first.USERNAME, second.USERNAME }.OrderBy(n => n), found.Tables["CSR_USERS"].Rows.Cast<DataRow>().Select(r => (string)r["USERNAME"]));

            int total, active, inactive, locked;
            // With 1 and 2 as the paging arguments the page holds one row, the later user name in
            // sort order, while the counts cover the whole company: 2 total, 1 active, 0 inactive,
            // 1 locked.
            DataSet page = UsersInfo.GetUserBySearch(company, null, null, null, 1, 2, null, out total, out active, out inactive, out locked, "usr-tests");
            Assert.Equal(new[] { 2, 1, 0, 1 }, new[] { total, active, inactive, locked });
            Assert.Equal(new[] { first.USERNAME, second.USERNAME }.Max(), Assert.Single(page.Tables["CSR_USERS"].Rows.Cast<DataRow>())["USERNAME"]);

            total = active = inactive = locked = 0;
            // The collection overload fills the same counts through ref arguments, which are
            // zeroed first so the values come only from this call.
            USERS_Collection paged = new USERS_Collection(company, null, null, null, 1, 2, ref total, ref active, ref inactive, ref locked);
            Assert.Equal(new[] { 2, 1, 0, 1 }, new[] { total, active, inactive, locked });
            Assert.Equal(new[] { first.USERNAME, second.USERNAME }.Max(), Assert.Single(paged).USERNAME);

            Assert.Contains(UsersInfo.getUsersCollection(UtilitiesBLL.FilterType.Full), u => u.USERNAME == first.USERNAME);
            // A comma-separated list of names returns those users, sorted by user name.
            Assert.Equal(new[] { first.USERNAME, second.USERNAME }.OrderBy(n => n), UsersInfo.getUsersCollection(first.USERNAME + "," + second.USERNAME).Select(u => u.USERNAME));
            Assert.Equal(second.NAME, Assert.Single(new USERS_Collection(second.USERNAME)).NAME);
        }
    }

    public class UsersRightsTests
    {
        [Fact]
        public void LabelReportAndAdminRightsFollowTheUsersGroupsAndType()
        {
            int company = UsersTestData.NewCompany();
            // userType 1 makes the editor a company admin; the reader has no type.
            USERS editor = UsersTestData.NewUser(company, "Right#123", userType: 1);
            USERS reader = UsersTestData.NewUser(company, "Right#123");
            // The editor's group has CHANGE_LABEL 1 and the USR_RPT grant, and the reader's group
            // has neither, so each right splits the two users.
            int editors = UsersTestData.JoinGroupAndBranch(editor.USERNAME, company, changeLabel: 1);
            UsersTestData.JoinGroupAndBranch(reader.USERNAME, company);
            new GROUP_REPORTS(0, editors, "USR_RPT", company) { CREATED_BY = "usr-tests" }.Insert();

            Assert.True(UsersInfo.CanChangeLabel(editor.USERNAME, company));
            Assert.False(UsersInfo.CanChangeLabel(reader.USERNAME, company));
            Assert.True(UsersInfo.HasUserReportAccsess(editor.USERNAME, "USR_RPT", company));
            Assert.False(UsersInfo.HasUserReportAccsess(reader.USERNAME, "USR_RPT", company));
            Assert.True(USERS.IsUserCompanyAdmin(editor.USERNAME));
            Assert.False(USERS.IsUserCompanyAdmin(reader.USERNAME));
        }
    }

    public class UsersWorkTimeTests
    {
        [Fact]
        public void WindowOfTodayAllowsNowAndAnotherDayDoesNot()
        {
            int company = UsersTestData.NewCompany();
            USERS user = UsersTestData.NewUser(company, "Right#123");
            // DayOfWeek runs from 0 for Sunday to 6 for Saturday; adding 1 gives the 1 to 7 day
            // numbers the window uses, so Tuesday is 3.
            int today = (int)DateTime.Today.DayOfWeek + 1;
            // The window covers all of today, from midnight to 23:59:59, so the check passes at
            // any hour.
            USERS_WORK_TIME window = new USERS_WORK_TIME(0, user.USERNAME, DateTime.Today, DateTime.Today.AddDays(1).AddSeconds(-1), today, company);
            window.Insert();
            // Insert writes the new id back into window.ID.
            Assert.True(window.ID > 0);

            USERS_WORK_TIME check = new USERS_WORK_TIME();
            check.CHECK_TIME_VALIDITY(user.USERNAME, company);
            Assert.True(check.IS_VALIDATE);
            Assert.Equal(today, Assert.Single(new USERS_WORK_TIME_COLLECTION(user.USERNAME, company)).DAY);
            Assert.Contains(new USERS_WORK_TIME_COLLECTION(UtilitiesBLL.FilterType.Full, company), w => w.ID == window.ID);

            // Moves the window to the next day's number, wrapping Saturday to Sunday: 3 becomes 4,
            // and 7 becomes 7 % 7 + 1 = 1.
            window.DAY = today % 7 + 1;
            window.Update();
            Assert.Equal(today % 7 + 1, new USERS_WORK_TIME(window.ID).DAY);
            check.CHECK_TIME_VALIDITY(user.USERNAME, company);
            Assert.False(check.IS_VALIDATE);
            string error = null;
            // Group and branch are added here so the sign-in gets past membership and reaches the
            // time check.
            UsersTestData.JoinGroupAndBranch(user.USERNAME, company);
            Assert.False(UsersInfo.IsUserAuthorized(user.USERNAME, "Right#123", company, 1, ref error));
            Assert.Equal("ErrMsgUserNotAuthorizedTime", error);

            // Delete answers "null"; with no window left, the sign-in is allowed again.
            Assert.Equal("null", window.Delete());
            Assert.Empty(new USERS_WORK_TIME_COLLECTION(user.USERNAME, company));
            Assert.True(UsersInfo.IsUserAuthorized(user.USERNAME, "Right#123", company, 1, ref error));

            // A window without a day gets its id back too.
            USERS_WORK_TIME everyDay = new USERS_WORK_TIME(0, user.USERNAME, DateTime.Today, DateTime.Today.AddDays(1).AddSeconds(-1), null, company);
            // A window with a null day also gets its id written back by Insert.
            everyDay.Insert();
            Assert.Equal(Assert.Single(new USERS_WORK_TIME_COLLECTION(user.USERNAME, company)).ID, everyDay.ID);
        }
    }

    public class UsersLogTests
    {
        [Fact]
        public void SignInsAreLoggedSearchedAndListedAsTransactions()
        {
            int company = UsersTestData.NewCompany();
            USERS user = UsersTestData.NewUser(company, "Right#123");
            DateTime now = DateTime.Now;
            // Cuts now to a whole second, so 10:30:15.734 becomes 10:30:15.000 and times read back
            // from the database compare at second precision.
            now = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond));
            DateTime failed = now.AddMinutes(-10), succeeded = now.AddMinutes(-5);
            // Status 0 is logged ten minutes ago and status 1 five minutes ago; the lookups read
            // them as Failed and Succeeded.
            new USERS_LOG(user.USERNAME, failed, 0, "10.0.0.1", "00-11", "pc-1", null, company).Insert();
            new USERS_LOG(user.USERNAME, succeeded, 1, "10.0.0.1", "00-11", "pc-1", null, company).Insert();

            USERS_LOG_COLLECTION log = new USERS_LOG_COLLECTION(user.USERNAME, null, DateTime.Now.AddHours(-1), null, company);
            // Entries from the last hour come newest first, with STATUS_NAME giving the status
            // text.
            Assert.Equal(new[] { "Succeeded", "Failed" }, log.Select(l => l.STATUS_NAME));
            // Filtering on status 0 leaves one of the two entries.
            Assert.Equal(1, new USERS_LOG_COLLECTION().GetUsersLogs(user.USERNAME, 0, null, null, company).Tables["CSR_USERS_LOG"].Rows.Count);

            // LOG_TRANSACTION with 1 lists only the succeeded sign-in within an hour either side
            // of now.
            LOG_TRANSACTION transactions = new LOG_TRANSACTION(user.USERNAME, 1, DateTime.Now.AddHours(-1), DateTime.Now.AddHours(1), company);
            USERS_LOG transaction = Assert.Single(transactions);
            Assert.Equal("Succeeded", transaction.LOGIN_TYPE);
            Assert.Equal("pc-1", transaction.MACHIN_NAME);

            USERS loginInfo = new USERS();
            loginInfo.GetLoginUserInfo(user.USERNAME);
            // LAST_LOGIN_SUCC and LAST_LOGIN_FAIL are strings; parsing them and formatting to
            // seconds compares them with the logged times.
            Assert.Equal(succeeded.ToString("yyyy-MM-dd HH:mm:ss"), DateTime.Parse(loginInfo.LAST_LOGIN_SUCC).ToString("yyyy-MM-dd HH:mm:ss"));
            Assert.Equal(failed.ToString("yyyy-MM-dd HH:mm:ss"), DateTime.Parse(loginInfo.LAST_LOGIN_FAIL).ToString("yyyy-MM-dd HH:mm:ss"));
        }
    }
}
