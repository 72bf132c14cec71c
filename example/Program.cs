/*
 * Runs one demo pass through the business layer and prints each result to the console. It adds a
 * currency and a company, adds a user in that company and checks its password right and wrong,
 * then puts the user in a group and a branch. It then creates the same user in the directory and
 * tries a directory sign-in, registers an application with one system, and saves a report on print
 * history. Last, it adds and lists a to-do item and counts the site preferences. Later steps need
 * IDs made by earlier inserts (company, group, branch, application), so the order of the steps
 * matters.
 */
using System;
using System.Data;
using System.IO;
using CoreComponents.MiberaSecurityIntegration;
using JalvoTro.BLL;
using Modules.BLL;
using OBRITIX.Framework.Common;
using OBRITIX.Framework.Reporting;
using Organizations.BLL;
using Securities.BLL;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            CURRENCIES currency = new CURRENCIES("EUR", "Euro", "Euro", "€", "cent", "cent", "c", 100, 2, "#,##0.00", "#,##0.00", null);
            currency.Insert();
            Console.WriteLine("Added currency " + currency.CODE + " with id " + currency.ID);
            // The listing covers every currency returned, so it can show currencies beyond the one
            // just inserted.
            foreach (CURRENCIES item in Companies.getCurrencies())
            {
                Console.WriteLine("Currency: " + item.CODE + " " + item.NAME + " " + item.SIGN);
            }

            COMPANIES company = new COMPANIES { NAME = "Example Trading", PHONE = "555-0100", DATE_FORMAT = DateTime.Now };
            company.Insert();
            Console.WriteLine("Added company " + company.NAME + " with id " + company.ID);
            foreach (COMPANIES item in Companies.getCompanies(UtilitiesBLL.FilterType.Full))
            {
                Console.WriteLine("Company: " + item.ID + " " + item.NAME + " " + item.PHONE);
            }

            // The stored password is the encrypted form, while the sign-in checks below pass the
            // plain text. The account is Active (1 in UtilitiesBLL.UserStatus) and expires 90 days
            // after today.
            USERS user = new USERS
            {
                USERNAME = "demo.user", NAME = "Demo User", EMAIL = "demo.user@example.com", PASSWORD = CRYPTO.Encrypt("Demo#2024"),
                EFFECTIVE_DATE = DateTime.Today, EXPIRY_DATE = DateTime.Today.AddDays(90), STATUS = (int)UtilitiesBLL.UserStatus.Active,
                STATUS_DATE = DateTime.Now, CRG_COM_ID = company.ID, CRG_BRN_ID = 1, CREATED_BY = "example", CREATION_DATE = DateTime.Now
            };
            string message = string.Empty;
            user.InsertUsers(ref message);
            string error = string.Empty;
            // The same error string goes by ref to both calls, and only the second call's text is
            // printed.
            bool signedIn = UsersInfo.IsUserAuthorized(user.USERNAME, "Demo#2024", ref error);
            Console.WriteLine("User " + user.USERNAME + " signed in: " + signedIn);
            signedIn = UsersInfo.IsUserAuthorized(user.USERNAME, "wrong password", ref error);
            Console.WriteLine("With a wrong password: " + signedIn + " (" + error + ")");

            GROUPS group = new GROUPS { NAME = "Accountants", CRG_COM_ID = company.ID, STATUS = 1, STATUS_DATE = DateTime.Today };
            group.Insert();
            new USERS_GROUPS(0, user.USERNAME, group.ID, company.ID).InsertUserGroup();
            foreach (USERS_GROUPS membership in ApplicationBuilder.getGroupsByUsername(user.USERNAME, company.ID))
            {
                Console.WriteLine("Group of " + user.USERNAME + ": " + membership.CSR_GRP_ID + " " + membership.Groups.NAME);
            }

            // Sign in against the directory (slapd from stubs/ldap/start-slapd.sh stands in for Active Directory).
            BRANCHES branch = new BRANCHES(0, "Head office", null, null, null, null, null, null, company.ID, 0, 0, null, "HO", null, null);
            branch.Insert();
            new USERS_BRANCHES(0, user.USERNAME, company.ID, branch.ID).InsertUserBranches();
            // CreateADUser adds CN=demo.user under ADUtility.OUPath, or under the domain when that
            // is empty. It writes givenName, sn and userPassword and leaves userAccountControl at
            // 512, since clearing flag 2 from 512 gives 512. Groups is empty, so no memberships
            // are added.
            JalvoTro.DAL.ActiveDirectory.ADManager.CreateADUser(new JalvoTro.DAL.ActiveDirectory.ADUser { UserName = user.USERNAME, FirstName = "Demo", LastName = "User", Password = "Directory#1" });
            string code = string.Empty;
            // The directory password differs from the database one, so this call uses the password
            // given to CreateADUser.
            Console.WriteLine("Directory sign-in of " + user.USERNAME + ": " + UsersInfo.IsAutorizedUserAD(user.USERNAME, "Directory#1", company.ID, branch.ID, ref code));
            // This tries the database password against the directory account.
            Console.WriteLine("With another password: " + UsersInfo.IsAutorizedUserAD(user.USERNAME, "Demo#2024", company.ID, branch.ID, ref code) + " (" + code + ")");

            APPLICATIONS application = new APPLICATIONS(0, "Ledger", "Ledger", "LDG");
            application.CreationDate = DateTime.Now;
            // The id that Insert returns is the one the system below is tied to and the one read
            // back by getApplications.
            int applicationId = application.Insert();
            SYSTEMS system = new SYSTEMS("LDGSYS", "General ledger", "General ledger", "GL", "~/ledger", applicationId);
            system.CreationDate = DateTime.Now;
            system.Insert();
            Console.WriteLine("Application: " + ApplicationBuilder.getApplications(applicationId).NAME);
            foreach (SYSTEMS item in ApplicationBuilder.getSystemsByAppID(applicationId))
            {
                Console.WriteLine("System: " + item.CODE + " " + item.NAME + " of application " + item.CAM_APP_ID);
            }

            // The fixed printing time on this row lies inside the PRINTING_DATE range added below.
            // That range is written day-month-year.
            new REPORTS_HISTORY(0, new DateTime(2024, 2, 10, 9, 30, 0), 1, 0, "example_user", "EXAMPLE_REPORT", company.ID).Insert();
            REP_PARAMS_Collection reportParams = new REP_PARAMS_Collection();
            // Its value carries the same report code as the history row above.
            reportParams.Add(new REP_PARAMS(0, "CAM_RPT_CODE", 3, 1, "P_CAM_RPT_CODE", null, "Report", null, null, null, "EXAMPLE_REPORT", null, 1, 0, null, "RPT_PRINT_HISTORY", 1));
            reportParams.Add(new REP_PARAMS(0, "PRINTING_DATE", 2, 2, "P_FROM_DATE", "P_TO_DATE", "From", "To", null, null, "01-02-2024", "29-02-2024", 0, 0, null, "RPT_PRINT_HISTORY", 1));
            ReportData reportData = new ReportData { ReportCode = "RPT_PRINT_HISTORY", CompanyID = company.ID, Application = ApplicationsEnum.iCore3, ReportLanguage = LangugesEnum.English, ReportParams = reportParams };
            // The file sits in the temp folder under a fixed name, so each run overwrites it.
            string reportFile = Path.Combine(Path.GetTempPath(), "RPT_PRINT_HISTORY.pdf");
            // The COMPANIES object passed here is a new one carrying only the ID and a symbol, not
            // the company inserted above.
            new ReportViewer().SaveReport(reportData, new COMPANIES { ID = company.ID, SYMBOL = "EX" }, null, reportFile);
            Console.WriteLine(File.ReadAllText(reportFile));

            string toDoMessage = string.Empty;
            // The item runs from today to three days later, with priority 1.
            int toDoId = UsersInfo.InsertToDoList(user.USERNAME, (int)ApplicationsEnum.iCore3, "Close the month", "ledger and payroll", 1, null, 1, null, DateTime.Today, DateTime.Today.AddDays(3), null, ref toDoMessage);
            Console.WriteLine("Added to-do item " + toDoId);
            foreach (CoreComponents.Securities.BLL.TO_DO_LIST item in UsersInfo.GetToDoList(user.USERNAME, (int)ApplicationsEnum.iCore3))
            {
                Console.WriteLine("To-do " + item.ID + ": " + item.DESCRIPTION + " (priority " + item.PRIORITY + ", due " + item.END_DATE + ")");
            }

            DataTable preferences = UsersInfo.GeSitePreferences();
            Console.WriteLine("Site preferences: " + preferences.Rows.Count);
        }
    }
}
