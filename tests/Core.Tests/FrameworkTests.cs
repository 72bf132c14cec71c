/*
 * Runs end-to-end checks of the security and resource layers, partly through a real ASP.NET site
 * hosted in a second AppDomain. FrameworkSiteHost builds that site once in a temporary folder and
 * serves page requests as HTML strings. The page tests seed groups, menus, domains and control
 * rules in the shared database through the library's own insert calls, then request a page as
 * different users and inspect the markup. FrameworkOnSpotSecurityTests call the same
 * SecurityManager methods directly, without the site. Each class writes its rows under its own
 * company id.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using CoreComponents.MiberaSecurityIntegration;
using Modules.BLL;
using OBRITIX.Framework.Common;
using Organizations.BLL;
using Securities.BLL;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// ASP.NET hosted in-process, in the test site's own AppDomain: runs a page of the site and
    /// returns the HTML it writes.
    /// </summary>
    public class FrameworkSiteHost : MarshalByRefObject
    {
        /// <summary>
        /// A worker request that sets the given event once ASP.NET ends the request, so Get does
        /// not read the output before the runtime has finished writing it.
        /// </summary>
        private class Request : SimpleWorkerRequest
        {
            private readonly ManualResetEvent _done;
            public Request(string page, string query, TextWriter output, ManualResetEvent done) : base(page, query, output) { _done = done; }
            public override void EndOfRequest() { base.EndOfRequest(); _done.Set(); }
        }

        /// <summary>
        /// Runs one request for a page path relative to the site root with the given query string,
        /// and returns all the HTML it wrote. The wait is capped at two minutes; if the request has
        /// not ended by then, whatever has been written so far is returned.
        /// </summary>
        public string Get(string page, string query)
        {
            StringWriter output = new StringWriter();
            ManualResetEvent done = new ManualResetEvent(false);
            HttpRuntime.ProcessRequest(new Request(page, query, output, done));
            done.WaitOne(TimeSpan.FromMinutes(2));
            return output.ToString();
        }

        /// <summary>
        /// A null lease keeps this object alive for as long as its AppDomain lives, so the proxy
        /// held for Site stays usable across every test instead of expiring after the default
        /// remoting lease.
        /// </summary>
        public override object InitializeLifetimeService() { return null; }

        /// <summary>
        /// Lazy runs Start only on the first read of Site; later reads get the same proxy.
        /// </summary>
        private static readonly Lazy<FrameworkSiteHost> _site = new Lazy<FrameworkSiteHost>(Start);

        /// <summary>The test site (Site/), started once: a copy with bin/ filled and the tests' database.</summary>
        public static FrameworkSiteHost Site { get { return _site.Value; } }

        /// <summary>
        /// Builds the site in a new, uniquely named temp folder. The top-level files of the test
        /// output's Site folder go to its root, and every DLL in the test output folder goes to
        /// bin, so the new AppDomain can load this assembly and the libraries under test.
        /// Subfolders of Site are not copied.
        /// </summary>
        private static FrameworkSiteHost Start()
        {
            string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Site");
            string dir = Path.Combine(Path.GetTempPath(), "core-fw-site-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "bin"));
            foreach (string file in Directory.GetFiles(source))
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                File.Copy(file, Path.Combine(dir, "bin", Path.GetFileName(file)));
            // The copied web.config holds the placeholder CORE_CONNECTION_STRING. Replacing it
            // with the tests' "Core" connection string makes the site's pages use the same
            // database the tests seed.
            string config = Path.Combine(dir, "web.config");
            File.WriteAllText(config, File.ReadAllText(config).Replace("CORE_CONNECTION_STRING",
                ConfigurationManager.ConnectionStrings["Core"].ConnectionString));
            // Creates the ASP.NET AppDomain rooted at the temp folder under virtual path "/" and
            // returns a proxy to the FrameworkSiteHost created inside it; Get calls on that proxy
            // run there.
            return (FrameworkSiteHost)ApplicationHost.CreateApplicationHost(typeof(FrameworkSiteHost), "/", dir);
        }
    }

    /// <summary>
    /// The tests that run pages: they run after the others, one at a time, because Mono can crash
    /// when the site's AppDomain starts while other threads load assemblies.
    /// </summary>
    [CollectionDefinition("Framework site", DisableParallelization = true)]
    public class FrameworkSiteCollection
    {
    }

    /// <summary>
    /// Shares the "Framework site" collection with FrameworkResourceTests, so the tests that
    /// request pages never run alongside each other.
    /// </summary>
    [Collection("Framework site")]
    public class FrameworkPageSecurityTests
    {
        /// <summary>
        /// The company and application ids used in every row this class writes and in the user
        /// query strings, as in "fw_alice|8101".
        /// </summary>
        private const int Company = 8101, App = 8101;

        /// <summary>
        /// Inserts a group named name for Company and returns the id Insert gives back; the other
        /// positional values are the same for every group made here.
        /// </summary>
        private static int Group(string name)
        {
            return new GROUPS(0, name, name, name, 1, DateTime.Now, 1, Company, 1, 1, 1, 1, 1, 0, null, 1, 1, 1).Insert();
        }

        /// <summary>
        /// Stores one control rule: group, control id, action type and domain (0 where none
        /// applies), under App and Company.
        /// </summary>
        private static void Rule(int group, int control, int action, int domain)
        {
            new SecurityManager { CSR_GRP_ID = group, CONTROL_ID = control, ACTION_TYPE = action, CAM_DOM_ID = domain, CAM_APP_ID = App,
                CRG_COM_ID = Company, CREATED_BY = "fw_admin", CREATION_DATE = DateTime.Now }.OnSpotSecurityInsertControlAction();
        }

        /// <summary>
        /// Returns the first tag whose text contains id, or an empty string when none does, so a
        /// check on one control's attributes looks only at that tag.
        /// </summary>
        private static string Tag(string html, string id)
        {
            return Regex.Match(html, "<[^>]*" + id + "[^>]*>").Value;
        }

        [Fact]
        public void PageHidesDisablesAndRefillsTheControlsOfTheUsersGroupRules()
        {
            FrameworkSiteHost site = FrameworkSiteHost.Site;
            // This first request, with register=1 and the admin user, comes before the form's
            // controls are read back. The test relies on it leaving one control row for each
            // control of the Staff page, keyed below by control name with its id as the value.
            // ToDictionary throws if two rows share a name.
            site.Get("Staff.aspx", "register=1&user=fw_admin|8101");
            Dictionary<string, int> controls = SecurityManager.OnSpotSecurityGetFormControlsByFormCode(FrameworkStaffPage.FormCode)
                .ToDictionary(c => c.Control_ID, c => c.ID);

            // Both groups get the Staff.aspx menu, so both users may open the page, but only
            // fw_ruled gets rules. fw_carol is in neither group, and the last assertion expects
            // that to give "NO ACCESS".
            int ruled = Group("fw_ruled"), plain = Group("fw_plain");
            new USERS_GROUPS(0, "fw_alice", ruled, Company).InsertUserGroup();
            new USERS_GROUPS(0, "fw_bob", plain, Company).InsertUserGroup();
            int menu = new SYSTEMS_MENUS { NAME = "fw staff", NAME2 = "fw staff", MENU_TYPE = 3, URL = "Staff.aspx", CAM_APP_ID = App,
                CAM_FRM_CODE = FrameworkStaffPage.FormCode, CRG_COM_ID = Company, CREATED_BY = "fw_admin" }.Insert();
            new GROUPS_MENU(0, ruled, menu, App, Company).Insert();
            new GROUPS_MENU(0, plain, menu, App, Company).Insert();

            // The colours domain holds the values 1 Red, 2 Green and 3 Blue. Barring value 2 for
            // the ruled group below should leave only Red and Blue in ddlColour.
            int colours = new DOMAINS(0, "fw colours", "fw colours", null, null, null, App, null).Insert();
            new DOM_VALUES(1, "Red", "Red", 1, colours, App, "R", null).Insert();
            new DOM_VALUES(2, "Green", "Green", 2, colours, App, "G", null).Insert();
            new DOM_VALUES(3, "Blue", "Blue", 3, colours, App, "B", null).Insert();

            // The assertions read the action types this way. For alice, txtSalary and the Salary
            // and Unit Price grid columns (type 1) must be absent, and txtNotes (type 2) must
            // carry disabled. ddlColour (type 3 with the colours domain) must be refilled from the
            // domain, minus the barred value. txtName's type-3 rule has no domain, and no
            // assertion checks it.
            Rule(ruled, controls["txtName"], 3, 0);
            Rule(ruled, controls["txtSalary"], 1, 0);
            Rule(ruled, controls["txtNotes"], 2, 0);
            Rule(ruled, controls["ddlColour"], 3, colours);
            Rule(ruled, controls["Column_gvStaff_Salary"], 1, 0);
            Rule(ruled, controls["Column_gvStaff_Unit Price"], 1, 0);
            SecurityManager.OnSpotSecurityInsertDomainSecurity(new ControlsAction { CSR_GRP_ID = ruled, CONTROL_ID = controls["ddlColour"],
                CAM_DOM_ID = colours, CAM_APP_ID = App, NOT_ALLOWED_VALUE = 2, CREATED_BY = "fw_admin", CREATION_DATE = DateTime.Now });

            // For alice, the refilled list must start with "-- choose --" in place of the page's
            // "Any colour" entry, and neither the Salary header nor the 12.50 cell may appear.
            // Bob's group has no rules, so he is expected to see each part that alice loses.
            string alice = site.Get("Staff.aspx", "user=fw_alice|8101");
            Assert.DoesNotContain("txtSalary", alice);
            Assert.Contains("disabled", Tag(alice, "txtNotes"));
            Assert.Contains(">-- choose --<", alice);
            Assert.Contains(">Red<", alice);
            Assert.Contains(">Blue<", alice);
            Assert.DoesNotContain(">Green<", alice);
            Assert.DoesNotContain("Any colour", alice);
            Assert.DoesNotContain(">Salary<", alice);
            Assert.DoesNotContain(">12.50<", alice);

            string bob = site.Get("Staff.aspx", "user=fw_bob|8101");
            Assert.Contains("txtSalary", bob);
            Assert.DoesNotContain("disabled", Tag(bob, "txtNotes"));
            Assert.Contains("Any colour", bob);
            Assert.DoesNotContain(">Red<", bob);
            Assert.Contains(">Salary<", bob);
            Assert.Contains(">Unit Price<", bob);
            Assert.Contains(">12.50<", bob);

            Assert.Contains("NO ACCESS", site.Get("Staff.aspx", "user=fw_carol|8101"));
        }

        [Fact]
        public void SitePreferencesAreRead()
        {
            // Writes a preference row straight into CSR_PREFERENCES, then checks that
            // GeSitePreferences returns it with its name and value.
            TestDb.Sql("INSERT INTO CSR_PREFERENCES (NAME, VALUE) VALUES (@p0, 'on')", "fw_preference");
            DataTable preferences = UsersInfo.GeSitePreferences();
            Assert.Contains(preferences.Rows.Cast<DataRow>(), r => r["NAME"].ToString() == "fw_preference" && r["VALUE"].ToString() == "on");
        }
    }

    /// <summary>
    /// Runs without the site and calls SecurityManager directly, under its own Company and App,
    /// both 8102.
    /// </summary>
    public class FrameworkOnSpotSecurityTests
    {
        private const int Company = 8102, App = 8102;

        [Fact]
        public void ControlActionIsAddedListedChangedAndRemoved()
        {
            // The group list items carry the id as text in Value and the name in Text.
            int group = new GROUPS(0, "fw_spot", "fw_spot", "fw_spot", 1, DateTime.Now, 1, Company, 1, 1, 1, 1, 1, 0, null, 1, 1, 1).Insert();
            Assert.Contains(SecurityManager.OnSpotSecurityGetAllGroups(Company), g => g.Value == group.ToString() && g.Text == "fw_spot");

            SecurityManager manager = new SecurityManager();
            // Registers the control btnSpotSave on form code FW_SPOT, then reads back the id the
            // store gave it; the action and domain rows below refer to that id.
            manager.OnSpotSecurityInsertControls("btnSpotSave", "FW_SPOT");
            int control = SecurityManager.OnSpotSecurityGetFormControlsByFormCode("FW_SPOT").Single(c => c.Control_ID == "btnSpotSave").ID;

            manager.CSR_GRP_ID = group; manager.CONTROL_ID = control; manager.ACTION_TYPE = 1; manager.CAM_APP_ID = App;
            manager.CRG_COM_ID = Company; manager.OVERRIDE_BUSINESS_VISIBILTY = 1; manager.CREATED_BY = "fw_admin"; manager.CREATION_DATE = DateTime.Now;
            // One manager object carries the fields for the insert, the update and the delete.
            // Single, right after the insert, expects exactly one action for this group and form.
            manager.OnSpotSecurityInsertControlAction();
            ControlActionData action = SecurityManager.OnSpotSecurityGetControlActionsByFrmCode(Company, group, "FW_SPOT").Single();
            Assert.Equal("btnSpotSave", action.NAME);
            Assert.Equal(1, action.ACTION_TYPE);
            Assert.Equal(1, action.OVERRIDE_BUSINESS_VISIBILTY);

            // Update and delete find the row through manager.ID, so it is set from the read-back
            // action first; the other fields keep their values from the insert.
            manager.ID = action.ID; manager.ACTION_TYPE = 2; manager.MODIFIED_BY = "fw_admin"; manager.MODIFICATION_DATE = DateTime.Now;
            manager.OnSpotSecurityUpdateControlAction();
            Assert.Equal(2, SecurityManager.OnSpotSecurityGetControlActionsByFrmCode(Company, group, "FW_SPOT").Single().ACTION_TYPE);
            Assert.Contains(SecurityManager.OnSpotSecurityGetActionByID(control), a => a.GROUP_ID == group && a.ACTION_TYPE == 2);

            // The delete uses the same ID, after which the form's action list for the group must
            // be empty.
            manager.OnSpotSecurityDeleteControlAction();
            Assert.Empty(SecurityManager.OnSpotSecurityGetControlActionsByFrmCode(Company, group, "FW_SPOT"));

            int sizes = new DOMAINS(0, "fw sizes", "fw sizes", null, null, null, App, null).Insert();
            new DOM_VALUES(1, "Small", "Small", 1, sizes, App, "S", null).Insert();
            new DOM_VALUES(2, "Medium", "Medium", 2, sizes, App, "M", null).Insert();
            new DOM_VALUES(3, "Large", "Large", 3, sizes, App, "L", null).Insert();
            // Worked case: with 1 Small, 2 Medium and 3 Large, and value 2 barred, the not-allowed
            // list is just "2 Medium" and the allowed list is "1 Small" then "3 Large", in that
            // order.
            SecurityManager.OnSpotSecurityInsertDomainSecurity(new ControlsAction { CSR_GRP_ID = group, CONTROL_ID = control, CAM_DOM_ID = sizes,
                CAM_APP_ID = App, NOT_ALLOWED_VALUE = 2, CREATED_BY = "fw_admin", CREATION_DATE = DateTime.Now });
            Assert.Equal(new[] { "2 Medium" }, SecurityManager.OnSpotSecurityGetNotAllowedDomainValues(control, group, sizes).Select(v => v.Value + " " + v.Text));
            Assert.Equal(new[] { "1 Small", "3 Large" }, SecurityManager.OnSpotSecurityGetAllowedDomainValues(control, group, sizes).Select(v => v.Value + " " + v.Text));
        }

        [Fact]
        public void ControlOrderIsSavedChangedAndReset()
        {
            // A control order is keyed by form, container and company, and SORTING_ORDER is stored
            // as given.
            SecurityManager manager = new SecurityManager { Form = "FW_SPOT", CONTAINER_CODE = "pnlSpot", SORTING_ORDER = "a,b", CRG_COM_ID = Company,
                CREATED_BY = "fw_admin", CREATION_DATE = DateTime.Now };
            manager.OnSpotSecurityInsertControlOrder();
            Assert.Equal("a,b", SecurityManager.OnSpotSecurityGetControlsOrder("FW_SPOT", Company).Single(o => o.CONTAINER_CODE == "pnlSpot").SORTING_ORDER);

            manager.SORTING_ORDER = "b,a"; manager.MODIFIED_BY = "fw_admin"; manager.MODIFICATION_DATE = DateTime.Now;
            manager.OnSpotSecurityUpdateControlOrder();
            Assert.Equal("b,a", SecurityManager.OnSpotSecurityGetControlsOrder("FW_SPOT", Company).Single(o => o.CONTAINER_CODE == "pnlSpot").SORTING_ORDER);

            // Reset removes the saved order row for FW_SPOT and Company, not just its value, so
            // the list becomes empty.
            manager.OnSpotSecurityResetControlOrder();
            Assert.Empty(SecurityManager.OnSpotSecurityGetControlsOrder("FW_SPOT", Company));
        }
    }
    [Collection("Framework site")]
    public class FrameworkResourceTests
    {
        /// <summary>
        /// App 8101 is the same application id the page tests use, while Company 8103 belongs to
        /// this class alone; the page request below passes 8103 in its user query.
        /// </summary>
        private const int Company = 8103, App = 8101;

        /// <summary>
        /// Stores one resource under the "en" culture for App and Company.
        /// </summary>
        private static void Store(string set, string name, string value)
        {
            new RESOURCES(set, name, value, "en", App) { CRG_COM_ID = Company }.Insert();
        }

        [Fact]
        public void PageGetsStoredResourcesThroughTheProviderAndMissingOnesAreAdded()
        {
            // Mono's ASP.NET hands the factory a global class key as "Resources." + key (Microsoft's
            // hands it the key alone), and a local one as the page's path; the factory keys the
            // local one by that path relative to the application.
            Store("Resources.FwStrings", "Greeting", "Hello from the database");
            Store("Resources.aspx", "Title", "Local title");
            Store("Resources.FwStrings", "Farewell", "Goodbye");

            // Greeting and Title must come straight from the stored rows, and Farewell must appear
            // as "[Goodbye]". The last check asks for Farewell under the culture "ar", which the
            // test never stores, and still expects "Goodbye".
            string html = FrameworkSiteHost.Site.Get("Resources.aspx", "user=fw_res|8103");
            Assert.Contains("Hello from the database", html);
            Assert.Contains("Local title", html);
            Assert.Contains("[Goodbye]", html);
            Assert.Equal("Goodbye", ApplicationBuilder.getResources("Resources.FwStrings", "Farewell", "ar", App, Company).RESOURCE_VALUE);
        }
    }
}
