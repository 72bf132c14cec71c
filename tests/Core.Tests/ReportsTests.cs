/*
 * Checks the reporting library against the tests' database. Each test builds its own rows through
 * the library's Insert calls, using company and application numbers of its own (7101 and 9701,
 * 7102 and 9702, and so on), and reads them back through the library's lookups and collections.
 * The tests cover report menus and their reports, the group grants that decide which reports a
 * user or group sees, parameters with their values and images, and print history. They also cover
 * reports tied to screen buttons, and running a report through ReportViewer to a file or a
 * printer.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using CoreComponents.MiberaSecurityIntegration;
using CoreComponents.OBRITIX.Framework.Reporting;
using CrystalDecisions.CrystalReports.Engine;
using JalvoTro.BLL;
using Modules.BLL;
using OBRITIX.Framework.Common;
using OBRITIX.Framework.Reporting;
using Organizations.BLL;
using Securities.BLL;
using Xunit;

namespace Core.Tests
{
    // Reports and report menus; the reports a user or group may run.
    public class ReportsCatalogueTests
    {
        [Fact]
        public void ReportsDefinedUnderAMenuAreLoadedAndListed()
        {
            // Every insert and lookup below passes these numbers, so rows that other tests add
            // under other numbers stay out of the listings.
            const int com = 7101, app = 9701;
            REPORTS_MENUS menu = new REPORTS_MENUS(0, "Reports R1 menu", "R1 menu", app, "R1SYS");
            menu.CRG_COM_ID = com;
            // Insert returns the new menu's id; the reports take it as their menu, and the lookups
            // below filter on it.
            int menuId = menu.Insert();
            REPORTS sales = new REPORTS("REPORTS_R1_SALES", "Sales by month", "Sales", 2, menuId, "Monthly sales");
            sales.COM_ID = com;
            sales.CAM_APP_ID = app;
            // IS_WRITABLE_REPORT and REP_ID are set after construction, and the lookups below show
            // that both are stored.
            sales.IS_WRITABLE_REPORT = 1;
            // REP_ID reads back as REPORT_TYPE on the listed report, 3 here.
            sales.REP_ID = 3;
            sales.Insert();
            REPORTS stock = new REPORTS("REPORTS_R1_STOCK", "Stock", null, 1, menuId, null);
            stock.COM_ID = com;
            stock.CAM_APP_ID = app;
            stock.Insert();

            // Looks a report up by code within the company and returns its stored fields, with the
            // menu id in CAM_RMU_ID.
            REPORTS loaded = ApplicationBuilder.getReports("REPORTS_R1_SALES", com);
            Assert.Equal("Sales by month", loaded.REPORT_NAME);
            Assert.Equal(menuId, loaded.CAM_RMU_ID);
            Assert.Equal(app, loaded.CAM_APP_ID);
            Assert.Equal(1, loaded.IS_WRITABLE_REPORT);

            // Only the application, the menu and the company are given, and the null filters stay
            // open. The expected order puts the stock report before the sales report, so the
            // listing does not follow insertion order, and listed[1] is the sales report.
            REPORTS_Collection listed = ApplicationBuilder.getReportsCollection(app, null, menuId, null, null, null, com);
            Assert.Equal(new[] { "REPORTS_R1_STOCK", "REPORTS_R1_SALES" }, listed.Select(r => r.CODE));
            Assert.Equal(3, listed[1].REPORT_TYPE);

            // GetReportsMenus(app, com) lists the application's menus for the company, while the
            // one-argument overload loads a single menu by id together with its system code.
            Assert.Contains(MenuBuilder.GetReportsMenus(app, com), m => m.ID == menuId && m.NAME == "Reports R1 menu");
            // The Full-filter collection holds the new menu among the stored menus; Contains is
            // used because other tests add menus too.
            Assert.Contains(new REPORTS_MENUS_Collection(UtilitiesBLL.FilterType.Full), m => m.ID == menuId);
            Assert.Equal("R1SYS", MenuBuilder.GetReportsMenus(menuId).CAM_SYS_CODE);
        }

        // Reads the groups part's CSR_GROUP_REPORTS and CSR_USERS_GROUPS.
        [Fact]
        public void UserAndGroupSeeOnlyTheReportsGrantedToTheGroup()
        {
            // grp is used as a group id directly: no GROUPS row is inserted for it, and the grant
            // and the membership below both refer to it.
            const int com = 7102, app = 9702, grp = 7102;
            REPORTS_MENUS menu = new REPORTS_MENUS(0, "Reports R1 grants", null, app, null);
            menu.CRG_COM_ID = com;
            int menuId = menu.Insert();
            // Both reports sit under the same menu and only the first is granted, so every
            // grant-filtered lookup must drop the second.
            foreach (string code in new[] { "REPORTS_R1_GRANTED", "REPORTS_R1_WITHHELD" })
            {
                REPORTS report = new REPORTS(code, code, null, 1, menuId, null);
                report.COM_ID = com;
                report.CAM_APP_ID = app;
                report.Insert();
            }
            // Grants the report code to the group; the user gets it only through membership in
            // that group.
            new GROUP_REPORTS(0, grp, "REPORTS_R1_GRANTED", com).Insert();
            new USERS_GROUPS(0, "reports_r1_user", grp, com).InsertUserGroup();

            // Filtering by user name goes through the user's groups and keeps only the reports
            // granted to them.
            Assert.Equal(new[] { "REPORTS_R1_GRANTED" }, ApplicationBuilder.getReportsCollection(app, null, null, null, null, "reports_r1_user", com).Select(r => r.CODE));
            Assert.Equal(new[] { "REPORTS_R1_GRANTED" }, new REPORTS_MENUS_Collection(com, app, null, null, "reports_r1_user").Select(r => r.CODE));
            // Filtering by group id instead of by user gives the same single report.
            Assert.Equal(new[] { "REPORTS_R1_GRANTED" }, new REPORTS_MENUS_Collection(com, null, app, grp).Select(r => r.CODE));
            // A group and a menu given to REPORTS_Collection return the menu's reports that the
            // group has not been granted, the opposite of the lookups above.
            Assert.Equal(new[] { "REPORTS_R1_WITHHELD" }, new REPORTS_Collection(grp, menuId, null, com).Select(r => r.CODE));
        }
    }

    // Report parameters, parameter values and images.
    public class ReportsParametersTests
    {
        [Fact]
        public void ParametersValuesAndImagesOfAReportAreStoredAndRead()
        {
            const int com = 7201;
            const string code = "REPORTS_R2_REPORT";
            // BRANCH is a single parameter: only P_BRANCH, default B1, no parent. PRINTING_DATE
            // below is a from/to pair with a default for each end and branch.ID as its parent.
            REP_PARAMS branch = new REP_PARAMS(0, "BRANCH", 3, 1, "P_BRANCH", null, "Branch", null, null, null, "B1", null, 1, 0, null, code, com);
            // Insert fills branch.ID, which the period parameter takes as its parent, so branch
            // has to be inserted first.
            branch.Insert();
            REP_PARAMS period = new REP_PARAMS(0, "PRINTING_DATE", 2, 2, "P_FROM_DATE", "P_TO_DATE", "From", "To", null, null, "01-01-2024", "31-01-2024", 0, 0, branch.ID, code, com);
            period.Insert();

            // Lists the report's parameters by their PARAM_FROM names: the branch first, then the
            // period.
            Assert.Equal(new[] { "P_BRANCH", "P_FROM_DATE" }, ApplicationBuilder.getReportsParams(code, com).Select(p => p.PARAM_FROM));
            // Loads one parameter by id, code and company, giving both ends of the range and their
            // defaults.
            REP_PARAMS loaded = ApplicationBuilder.LoadReportParameters(period.ID, code, com);
            Assert.Equal("P_TO_DATE", loaded.PARAM_TO);
            Assert.Equal("31-01-2024", loaded.DEFAULT_TO);
            // A collection keyed by a parent id returns that parameter's children, here only the
            // period.
            Assert.Equal(period.ID, Assert.Single(new REP_PARAMS_Collection(branch.ID, code, com)).ID);

            // Insert answers an empty string on success. A second value with the same code B1 for
            // the same parameter answers an error key and is not stored, so the collection below
            // still holds one value.
            Assert.Equal("", new REP_PARAMS_VALUES("B1", "Main branch", null, 1, branch.ID, code).Insert());
            Assert.Equal("ErrParameterAlradyExsits", new REP_PARAMS_VALUES("B1", "Again", null, 2, branch.ID, code).Insert());
            Assert.Equal("Main branch", Assert.Single(new REP_PARAMS_VALUES_Collection(code)).NAME);

            new REP_IMAGES(0, "logo.jpg", 120, null, "", "LOGO", code, com).Insert();
            REP_IMAGES image = Assert.Single(new REP_IMAGES_Collection(code));
            Assert.Equal("LOGO", image.REPORT_FIELD);
            // The null passed just after 120 reads back as a null HIGHT.
            Assert.Null(image.HIGHT);

            // The shipped procedure DBPK_R2CO_REPORTS_RPT_BRANCH_PRINTS (db/mysql/60_reports.sql, created as root).
            Hashtable derived = new REPORTS().GetReportParameter((int)ApplicationsEnum.iCore3, "r2co", "RPT_BRANCH_PRINTS");
            // GetReportParameter returns a Hashtable keyed 0, 1, 2 whose values are "name$type"
            // strings; reading by index in Range order checks both the names and their order.
            Assert.Equal(new object[] { "P_BRANCH$Int32", "P_FROM$Date", "P_TO$Date" }, Enumerable.Range(0, derived.Count).Select(i => derived[i]));
        }
    }

    // Report print history.
    public class ReportsHistoryTests
    {
        [Fact]
        public void PrintIsRecordedWithItsParametersSearchedAndDeleted()
        {
            const int com = 7301;
            const string code = "REPORTS_R3_REPORT";
            REPORTS_HISTORY print = new REPORTS_HISTORY(0, new DateTime(2024, 3, 5, 10, 30, 0), 1, 0, "reports_r3_user", code, com);
            // Insert returns the new history id, which the parameter row and the lookups below key
            // on.
            int id = print.Insert();
            // Update writes the same values back, and the reload shows the printing date is kept.
            print.Update();
            Assert.Equal(new DateTime(2024, 3, 5, 10, 30, 0), new REPORTS_HISTORY(id, com).PRINTING_DATE);
            // A history parameter tied to print id, carrying the value code B1 and its display
            // text.
            REPORTS_HISTORY_PARAMS value = new REPORTS_HISTORY_PARAMS(0, "B1", code, 0, id, com, null, "Main branch", 3);
            value.InsertHistoryParams();

            Assert.Equal("Main branch", Assert.Single(ApplicationBuilder.getReportHistoryParameter(id, com)).VALUE_TEXT);
            // A search by report code, user and a March window finds the 5 March print.
            Assert.Equal(id, Assert.Single(new REPORTS_HISTORY_Collection(0, code, "reports_r3_user", new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), com)).ID);
            // A search starting 1 April finds nothing for the same code.
            Assert.Empty(new REPORTS_HISTORY_Collection(0, code, null, new DateTime(2024, 4, 1), new DateTime(1900, 1, 1), com));

            // Delete answers an empty string on success; the parameter row is removed before the
            // print it belongs to.
            Assert.Equal("", value.Delete());
            Assert.Empty(ApplicationBuilder.getReportHistoryParameter(id, com));
            Assert.Equal("", print.Delete());
            Assert.Empty(new REPORTS_HISTORY_Collection(0, code, null, new DateTime(1900, 1, 1), new DateTime(1900, 1, 1), com));
        }
    }

    // Reports attached to screen controls. Uses the modules part's system menus and form controls.
    public class ReportsControlsTests
    {
        [Fact]
        public void ReportAttachedToAPrintButtonIsFoundForThatButtonOnly()
        {
            const int com = 7401, app = 9704;
            REPORTS invoice = new REPORTS("REPORTS_R4_INVOICE", "Invoice", null, 1, 0, null);
            invoice.COM_ID = com;
            invoice.CAM_APP_ID = app;
            invoice.Insert();
            FORM_CONTROLS button = new FORM_CONTROLS(0, "btnReportsR4Print", "Print", "Print", "R4FRM", 1, null);
            // Registers the button as a control of form R4FRM; Insert fills button.ID, which the
            // control's menu entry points to.
            button.Insert();
            int pageId = new SYSTEMS_MENUS(0, "Invoices", "Invoices", 1, 3, "Invoices.aspx", null, app, "R4SYS", "R4MOD", "R4FRM", null, null).Insert();
            // A control entry under the page entry (parent pageId) that refers to the button;
            // CONTROL_REPORTS links the report to this entry's returned id.
            int controlId = new SYSTEMS_MENUS(0, "Print", "Print", 1, 4, null, pageId, app, "R4SYS", "R4MOD", "R4FRM", button.ID, null).Insert();
            string message = null;
            // message is passed by ref for the library to report into, and the test does not read
            // it.
            new CONTROL_REPORTS("REPORTS_R4_INVOICE", controlId, app).Insert(ref message);

            // The lookup goes from the page id and the control's name to the attached report
            // codes, so another control name on the same page finds none.
            Assert.Equal("REPORTS_R4_INVOICE", Assert.Single(MenuBuilder.getReportControlCollection(app, pageId, "btnReportsR4Print", com)).CAM_RPT_CODE);
            Assert.Empty(MenuBuilder.getReportControlCollection(app, pageId, "btnReportsR4Other", com));
            // Delete answers an empty string, and the lookup is empty afterwards.
            Assert.Equal("", new CONTROL_REPORTS("REPORTS_R4_INVOICE", controlId, app).Delete());
            Assert.Empty(MenuBuilder.getReportControlCollection(app, pageId, "btnReportsR4Print", com));
        }
    }

    // Run a report with Crystal Reports (its stand-in): the shipped report RPT_PRINT_HISTORY
    // (reports/Reports/Common/English/iCore3/RPT_PRINT_HISTORY.rpt, data procedure DBPK_REPORTS_RPT_PRINT_HISTORY).
    public class ReportsViewerTests
    {
        private const int Com = 7501;
        /// <summary>
        /// Every viewer call gets this company. Its SYMBOL R5CO fills the image path placeholder
        /// and the company folder searched for report files.
        /// </summary>
        private static readonly COMPANIES Company = new COMPANIES { ID = Com, SYMBOL = "R5CO", NAME = "Reports R5 company" };

        [Fact]
        public void SavedReportHoldsTheRowsItsDataProcedureReturnsAndPrintingIsRecorded()
        {
            const string printed = "REPORTS_R5_PRINTED";
            REPORTS report = new REPORTS("RPT_PRINT_HISTORY", "Print history", null, 1, 0, null);
            report.COM_ID = Com;
            report.CAM_APP_ID = (int)ApplicationsEnum.iCore3;
            report.Insert();
            // The report's two parameters, a single report code and a from/to printing-date range;
            // their insert order is the order of values[0] and values[1] below.
            new REP_PARAMS(0, "CAM_RPT_CODE", 3, 1, "P_CAM_RPT_CODE", null, "Report", null, null, null, null, null, 1, 0, null, "RPT_PRINT_HISTORY", Com).Insert();
            new REP_PARAMS(0, "PRINTING_DATE", 2, 2, "P_FROM_DATE", "P_TO_DATE", "From", "To", null, null, null, null, 0, 0, null, "RPT_PRINT_HISTORY", Com).Insert();
            // Three prints of one report code by three users; only the two in February fall inside
            // the range set below.
            new REPORTS_HISTORY(0, new DateTime(2024, 2, 10), 1, 0, "reports_r5_anna", printed, Com).Insert();
            new REPORTS_HISTORY(0, new DateTime(2024, 2, 20), 1, 0, "reports_r5_omar", printed, Com).Insert();
            new REPORTS_HISTORY(0, new DateTime(2024, 3, 1), 1, 0, "reports_r5_late", printed, Com).Insert();
            // The company's logo and a stamp from the same file, found through the image's path formula; ReportViewer re-encodes them in <ReportManagerPath>/TempImages.
            new Bitmap(40, 20).Save(Path.Combine(Path.GetTempPath(), "R5CO_logo.png"), ImageFormat.Png);
            Directory.CreateDirectory(Path.Combine("reports", "TempImages"));
            // The ||COMPANY_SYMBOL|| placeholder becomes R5CO with Company, giving R5CO_logo.png
            // in the temp folder, the bitmap just saved; the LOGO and STAMP fields both use it.
            new REP_IMAGES(0, Path.Combine(Path.GetTempPath(), "||COMPANY_SYMBOL||_logo.png"), null, null, "", "LOGO", "RPT_PRINT_HISTORY", Com).Insert();
            new REP_IMAGES(0, Path.Combine(Path.GetTempPath(), "||COMPANY_SYMBOL||_logo.png"), null, null, "", "STAMP", "RPT_PRINT_HISTORY", Com).Insert();

            REP_PARAMS_Collection values = ApplicationBuilder.getReportsParams("RPT_PRINT_HISTORY", Com);
            // DEFAULT_FROM and DEFAULT_TO carry this run's values: the printed code for the single
            // parameter, and 1 to 29 February 2024 for the range, which keeps the 10 and 20
            // February prints and drops 1 March.
            values[0].DEFAULT_FROM = printed;
            values[1].DEFAULT_FROM = "01-02-2024";
            values[1].DEFAULT_TO = "29-02-2024";
            foreach (ApplicationsEnum pm in new[] { ApplicationsEnum.ProjectManagement, ApplicationsEnum.PM })
                Assert.Equal(2, CoreComponents.Modules.DAL.REPORTING_DAL_My_SQL.GetReportInformation(new ReportData { ReportCode = "RPT_PRINT_HISTORY", Application = pm, ReportLanguage = LangugesEnum.English, ReportParams = values }, Company.SYMBOL, null).Tables["command"].Rows.Count);
            ReportData data = new ReportData { ReportCode = "RPT_PRINT_HISTORY", CompanyID = Com, ReportLanguage = LangugesEnum.English, ReportParams = values, UserID = "reports_r5_viewer" };
            IReportViewer viewer = new ReportViewer();
            // A fresh Guid name in the temp folder keeps runs apart; the file is deleted once
            // read.
            string file = Path.Combine(Path.GetTempPath(), "reports_r5_" + Guid.NewGuid().ToString("N") + ".pdf");

            viewer.SaveReport(data, Company, null, file);
            string text = File.ReadAllText(file);
            File.Delete(file);
            // The saved text lists the parameter with its value, followed by tab-separated data
            // rows; the March print must be absent.
            Assert.Contains("P_CAM_RPT_CODE = " + printed, text);
            Assert.Contains("\treports_r5_anna\t", text);
            Assert.Contains("\treports_r5_omar\t", text);
            Assert.DoesNotContain("reports_r5_late", text);
            // On the first user's row both image columns show a byte count above zero, so LOGO and
            // STAMP both resolved through the placeholder path.
            Assert.Matches(@"\treports_r5_anna\t.*\t\[[1-9][0-9]* bytes\]\t\[[1-9][0-9]* bytes\]\r?\n", text);

            viewer.PrintReport(data, Company, null, "Reports R5 printer");
            // PrintedJobs holds each job as "Printer: " plus the printer name and a tab, followed
            // by text naming the report file.
            Assert.Contains(ReportDocument.PrintedJobs, job => job.StartsWith("Printer: Reports R5 printer\t") && job.Contains("RPT_PRINT_HISTORY.rpt"));

            // An attachment report is its stored file, saved as it stands.
            REPORTS attached = new REPORTS("REPORTS_R5_ATTACHED", "Attached form", null, 1, 0, null) { COM_ID = Com, CAM_APP_ID = (int)ApplicationsEnum.iCore3, IS_ATTACHMENT = 1, ATTACHMENT_NAME = "reports_r5_form.txt" };
            // With IS_ATTACHMENT 1 and ATTACHMENT_NAME, SaveReport writes the named file from the
            // Common English iCore3 folder unchanged instead of running a report.
            attached.Insert();
            File.WriteAllText(Path.Combine("reports", "Reports", "Common", "English", "iCore3", "reports_r5_form.txt"), "Reports R5 form");
            viewer.SaveReport(new ReportData { ReportCode = "REPORTS_R5_ATTACHED", CompanyID = Com, ReportLanguage = LangugesEnum.English }, Company, null, file);
            Assert.Equal("Reports R5 form", File.ReadAllText(file));
            File.Delete(file);
        }

        [Fact]
        public void MissingReportFileIsReportedWithThePathsTried()
        {
            // Arabic and a code with no .rpt file in any folder, so every path the viewer tries
            // fails.
            ReportData data = new ReportData { ReportCode = "REPORTS_R5_NO_FILE", CompanyID = Com, Application = ApplicationsEnum.iCore3, ReportLanguage = LangugesEnum.Arabic };
            FileNotFoundException error = Assert.Throws<FileNotFoundException>(() => new ReportViewer().SaveReport(data, Company, Path.GetTempFileName()));
            // The message names both the company's Arabic folder and the Common English folder, so
            // both were tried.
            Assert.Contains("R5CO\\Arabic\\iCore3\\REPORTS_R5_NO_FILE.rpt", error.Message);
            Assert.Contains("Common\\English\\iCore3\\REPORTS_R5_NO_FILE.rpt", error.Message);
        }
    }
}
