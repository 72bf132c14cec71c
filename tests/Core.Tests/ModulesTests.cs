/*
 * Checks the Modules.BLL registration classes and the ApplicationBuilder and MenuBuilder queries
 * over them. These cover applications, systems and modules, forms and their controls, menu trees,
 * menu authorisation through groups, templates, look-up domains and resources. ModulesData makes
 * applications and menus through the library's own inserts, and the tests feed the ids those
 * inserts return into later rows. Each test keys its rows by values that no other test here uses.
 */
using System;
using System.Data;
using System.Linq;
using CoreComponents.MiberaSecurityIntegration;
using Modules.BLL;
using Securities.BLL;
using Xunit;

namespace Core.Tests
{
    /// <summary>Shared set-up of the modules tests: an application and menus made through the library's own calls.</summary>
    internal static class ModulesData
    {
        /// <summary>
        /// Inserts an application with the given name and returns the id Insert gives back; the
        /// second name adds " 2" to the first.
        /// </summary>
        public static int NewApplication(string name)
        {
            APPLICATIONS app = new APPLICATIONS(0, name, name + " 2", "MOD");
            app.CreatedBy = "modules-test";
            app.CreationDate = DateTime.Now;
            return app.Insert();
        }

        public static SYSTEMS_MENUS NewMenu(string name, int appId, int? parentId, string url, int companyId)
        {
            // The fifth argument is 1 for a root menu and 4 for a child, and
            // MenuBuilder.GetSystemMenus is later asked for type 4 under the root to find the
            // child. Insert fills menu.ID, which callers use as the parent of later menus.
            SYSTEMS_MENUS menu = new SYSTEMS_MENUS(0, name, name + " 2", 1, parentId == null ? 1 : 4, url, parentId, appId, null, null, null, null, null);
            menu.CRG_COM_ID = companyId;
            menu.CREATED_BY = "modules-test";
            menu.Insert();
            return menu;
        }
    }

    public class ModulesApplicationsTests
    {
        [Fact]
        public void AddedApplicationAndSystemAreListedThroughApplicationBuilder()
        {
            int appId = ModulesData.NewApplication("MOD Ledger");
            // The system points at the application through appId, and the module points at the
            // system through the code "MODSYS1".
            SYSTEMS system = new SYSTEMS("MODSYS1", "MOD Ledger system", "MOD Ledger system 2", "MLS", "~/ledger", appId);
            system.CreationDate = DateTime.Now;
            system.Insert();
            MODULES module = new MODULES("MODMOD1", "MOD Ledger module", "MOD Ledger module 2", "MODSYS1");
            module.CreationDate = DateTime.Now;
            module.Insert();

            Assert.Equal("MOD Ledger", ApplicationBuilder.getApplications(appId).NAME);
            Assert.Equal(appId, ApplicationBuilder.getSystemsBySysCode("MODSYS1").CAM_APP_ID);
            Assert.Equal(new[] { "MODSYS1" }, ApplicationBuilder.getSystemsByAppID(appId).Select(s => s.CODE));
            // The module is loaded by module code and system code only, and its CAM_APP_ID is
            // expected to be the application reached through its system.
            Assert.Equal(appId, new MODULES("MODMOD1", "MODSYS1").CAM_APP_ID);
        }
    }

    public class ModulesFormsTests
    {
        [Fact]
        public void AddedFormAndControlAreReadBackAndDuplicatesFound()
        {
            FORMS form = new FORMS("MODFRM1", "MOD page", "MOD page 2", "MOD header", "MODSYSF", "MODMODF");
            form.URL = "~/mod/page.aspx";
            form.CreationDate = DateTime.Now;
            form.Insert();
            FORM_CONTROLS control = new FORM_CONTROLS(0, "btnModSave", "Save", "Save 2", "MODFRM1", 1, null);
            control.Insert();

            FORMS loaded = new FORMS("MODFRM1", "MODSYSF");
            Assert.Equal("MOD page", loaded.PAGE_NAME);
            Assert.Equal("~/mod/page.aspx", loaded.URL);
            Assert.Equal(new[] { "btnModSave" }, new FORM_CONTROLS_Collection("MODFRM1").Select(c => c.CONTROL_ID));
            // CheckDuplication returns true when a control with that id already exists on the
            // form. Passing the control's own id as the last argument leaves it out, so the only
            // match no longer counts and the result is false.
            Assert.True(FORM_CONTROLS.CheckDuplication("btnModSave", "MODFRM1", null, null));
            Assert.False(FORM_CONTROLS.CheckDuplication("btnModSave", "MODFRM1", null, control.ID));
            // The full forms list must carry the system and module codes given at construction.
            FORMS listed = new FORMS_Collection().Single(f => f.CODE == "MODFRM1");
            Assert.Equal(new[] { "MODSYSF", "MODMODF" }, new[] { listed.CAM_SYS_CODE, listed.CAM_MOD_CODE });
        }
    }

    public class ModulesMenuTreeTests
    {
        [Fact]
        public void MenuTreeIsBuiltReadByParentAndDeletedWithItsChildren()
        {
            const int company = 6301;
            int appId = ModulesData.NewApplication("MOD Tree");
            SYSTEMS_MENUS root = ModulesData.NewMenu("MOD Tree root", appId, null, null, company);
            SYSTEMS_MENUS page = ModulesData.NewMenu("MOD Tree page", appId, root.ID, "~/tree/page.aspx", company);

            // Three lookups into one tree: the root by application, the page by its id, and the
            // type-4 child under root.ID; the last overload also takes a user name.
            Assert.Equal(root.ID, MenuBuilder.GetSystemMenus(appId, true, company).ID);
            Assert.Equal("~/tree/page.aspx", MenuBuilder.GetSystemMenus(page.ID, appId, company).URL);
            Assert.Equal(page.ID, MenuBuilder.GetSystemMenus(4, appId, null, null, null, root.ID, company, "mod.admin").ID);
            DataTable children = MenuBuilder.GetMenuByParent(root.ID, appId, company).Tables[0];
            Assert.Equal(new[] { page.ID }, children.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["ID"])));

            // Deleting the root removes its child too. The parent query then returns no rows, and
            // looking the page up by id gives an object whose NAME is null, not a null object.
            root.Delete();
            Assert.Equal(0, MenuBuilder.GetMenuByParent(root.ID, appId, company).Tables[0].Rows.Count);
            Assert.Null(MenuBuilder.GetSystemMenus(page.ID, appId, company).NAME);
        }
    }

    public class ModulesAuthorizedMenuTests
    {
        [Fact]
        public void MenuGivenThroughAGroupIsAuthorisedAndItsUrlOnly()
        {
            const int company = 6401;
            const string user = "mod.menu.user";
            int appId = ModulesData.NewApplication("MOD Auth");
            SYSTEMS_MENUS root = ModulesData.NewMenu("MOD Auth root", appId, null, null, company);
            SYSTEMS_MENUS page = ModulesData.NewMenu("MOD Auth page", appId, root.ID, "~/auth/page.aspx", company);
            // A sibling page that the group is not granted, used to show that authorisation is
            // given menu by menu.
            ModulesData.NewMenu("MOD Auth other", appId, root.ID, "~/auth/other.aspx", company);

            GROUPS group = new GROUPS(0, "MOD group", "MOD group 2", "MODG", 1, DateTime.Now, 1, company, 0, 0, 0, 0, 0, 0, null, 0, 0, 0);
            group.Insert();
            new USERS_GROUPS(0, user, group.ID, company).InsertUserGroup();
            new GROUPS_MENU(0, group.ID, page.ID, appId, company) { CREATIONDATE = DateTime.Now, Created_By = "modules-test" }.Insert();

            // Only the granted page is listed; the root is never granted and does not appear. The
            // same URL is refused under company + 1 (6402), where the user belongs to no group.
            DataTable menus = MenuBuilder.getAuthorizedMenus(user, company);
            Assert.Equal(new[] { "~/auth/page.aspx" }, menus.Rows.Cast<DataRow>().Select(r => r["URL"].ToString()));
            Assert.True(MenuBuilder.HasAuthorizationToAccessToURL(appId, 0, user, "~/auth/page.aspx", company));
            Assert.False(MenuBuilder.HasAuthorizationToAccessToURL(appId, 0, user, "~/auth/other.aspx", company));
            Assert.False(MenuBuilder.HasAuthorizationToAccessToURL(appId, 0, user, "~/auth/page.aspx", company + 1));
            // The user's application list must include the new application.
            Assert.Contains(ApplicationBuilder.getApplications(user, false, company), a => a.ID == appId);
        }

        [Fact]
        public void ApplicationMenuIsReadAgainWhenTheMenuCacheIsDisabled()
        {
            // The tests' App.config sets MenuCacheDisabled to true.
            const int company = 6411;
            const string user = "mod.cache.user";
            int appId = ModulesData.NewApplication("MOD Cache");
            SYSTEMS_MENUS root = ModulesData.NewMenu("MOD Cache root", appId, null, null, company);
            SYSTEMS_MENUS page = ModulesData.NewMenu("MOD Cache page", appId, root.ID, "~/cache/page.aspx", company);
            GROUPS group = new GROUPS(0, "MOD cache group", null, "MODC", 1, DateTime.Now, 1, company, 0, 0, 0, 0, 0, 0, null, 0, 0, 0);
            group.Insert();
            new USERS_GROUPS(0, user, group.ID, company).InsertUserGroup();
            // Only the root is granted at first, so the first read lists only the root.
            new GROUPS_MENU(0, group.ID, root.ID, appId, company) { CREATIONDATE = DateTime.Now }.Insert();
            Assert.Equal(new[] { root.ID }, MenuBuilder.GetSystemMenus(appId, user, 1, company).Select(m => m.ID));

            // The second read must show the page that was granted after the first read, so this
            // check relies on the menu list being read again rather than reused.
            new GROUPS_MENU(0, group.ID, page.ID, appId, company) { CREATIONDATE = DateTime.Now }.Insert();
            Assert.Equal(new[] { root.ID, page.ID }, MenuBuilder.GetSystemMenus(appId, user, 1, company).Select(m => m.ID));
        }
    }

    public class ModulesTemplatesTests
    {
        [Fact]
        public void TemplateMenuIsAddedMovedAndListedByTemplate()
        {
            TEMPLATE template = new TEMPLATE(0, "MOD template", "MOD template 2", "menus for tests", 1, 1, "MODTPL1");
            template.Insert();
            // The entry starts as application 6501, menu 11, and the update moves it to 6502, menu
            // 12. The template's only entry must then show the new values with its id unchanged.
            TEMPLATE_MENU entry = new TEMPLATE_MENU(0, template.ID, 6501, 11);
            entry.Insert();

            entry.CAM_APP_ID = 6502;
            entry.CAM_SMU_ID = 12;
            entry.Update();

            TEMPLATE_MENU listed = new TEMPLATE_MENU_COLLECTION(template.ID).Single();
            Assert.Equal(new[] { entry.ID, 6502, 12 }, new[] { listed.ID, listed.CAM_APP_ID, listed.CAM_SMU_ID });
            Assert.Contains(new CoreComponents.Modules.BLL.Collections.TEMPLATE_COLLECTION(), t => t.ID == template.ID && t.CODE == "MODTPL1");
        }
    }

    public class ModulesDomainsTests
    {
        [Fact]
        public void DomainAndItsValuesAreReadBackInOrder()
        {
            const int appId = 6601;
            DOMAINS domain = new DOMAINS(0, "MOD colours", "MOD colours 2", "test look-up", null, "MODSYSD", appId, 6602);
            int domainId = domain.Insert();
            // The values go in as Blue (value 2, order 2) and then Red (value 1, order 1), yet are
            // read back as Red, Blue, so the list follows value or order rather than insert order.
            // The lookup by value 2 gives Blue.
            new DOM_VALUES(2, "Blue", "Blue 2", 2, domainId, appId, "B", null).Insert();
            new DOM_VALUES(1, "Red", "Red 2", 1, domainId, appId, "R", null).Insert();

            Assert.Equal("MOD colours", ApplicationBuilder.getDomains(domainId, appId).NAME);
            Assert.Equal(new[] { "Red", "Blue" }, ApplicationBuilder.getDomainValues(domainId, appId).Select(v => v.NAME));
            Assert.Equal("Blue", ApplicationBuilder.getDomainValues(domainId, 2, appId).NAME);
            DOM_VALUES_Collection all = new DOM_VALUES_Collection();
            // getDomainsValues loads the values of every domain, so the count is filtered to this
            // domain and application.
            all.getDomainsValues();
            Assert.Equal(2, all.Count(v => v.CAM_DOM_ID == domainId && v.CAM_APP_ID == appId));
            // A second domain is added with null as the last argument. The full list must show it
            // with a null CRG_COM_ID and its own system code, and must show the first domain with
            // "MODSYSD".
            int bareId = new DOMAINS(0, "MOD sizes", "MOD sizes 2", null, null, "MODSYSE", appId, null).Insert();
            DOMAINS_Collection domains = new DOMAINS_Collection(JalvoTro.BLL.UtilitiesBLL.FilterType.Full);
            Assert.Equal("MODSYSD", domains.Single(d => d.ID == domainId && d.CAM_APP_ID == appId).CAM_SYS_CODE);
            Assert.Null(domains.Single(d => d.ID == bareId && d.CAM_APP_ID == appId).CRG_COM_ID);
            Assert.Equal("MODSYSE", domains.Single(d => d.ID == bareId && d.CAM_APP_ID == appId).CAM_SYS_CODE);
        }
    }

    public class ModulesResourcesTests
    {
        [Fact]
        public void ResourceIsReadBackByKeyAndItsSetListed()
        {
            // A resource is keyed by set, name, culture, application and company; this row is
            // company 6702's copy.
            RESOURCES resource = new RESOURCES("MODRes.Page", "lblTitle", "Titre", "fr-FR", 6701) { CRG_COM_ID = 6702 };
            resource.Insert();

            Assert.Equal("Titre", ApplicationBuilder.getResources("MODRes.Page", "lblTitle", "fr-FR", 6701, 6702).RESOURCE_VALUE);
            Assert.Equal(new[] { "MODRes.Page" }, ApplicationBuilder.GetResourceDataSets(6701, 6702));
            // Get returns the set's values for that culture, application and company as a lookup
            // by resource name.
            Assert.Equal("Titre", new RESOURCES { RESOURCE_OBJECT = "MODRes.Page", CULTURE_NAME = "fr-FR", CAM_APP_ID = 6701, CRG_COM_ID = 6702 }.Get()["lblTitle"]);

            // Deleting another company's copy of the resource leaves this company's.
            new RESOURCES("MODRes.Page", "lblTitle", "Title", "fr-FR", 6701) { CRG_COM_ID = 6703 }.Insert();
            new RESOURCES("MODRes.Page", "lblTitle", "Title", "fr-FR", 6701) { CRG_COM_ID = 6703 }.Delete();
            Assert.Equal("Titre", ApplicationBuilder.getResources("MODRes.Page", "lblTitle", "fr-FR", 6701, 6702).RESOURCE_VALUE);

            // An item taken from the company's search updates that company's resource.
            RESOURCES_Collection found = new RESOURCES_Collection();
            // The search is filtered by set, name, culture "fr-FR", application 6701 and company
            // 6702, with null as the third argument. The test edits the first item found and
            // expects Update to change that company's row.
            found.getResources("MODRes.Page", "lblTitle", null, "fr-FR", 6701, 6702);
            found[0].RESOURCE_VALUE = "Intitule";
            found[0].Update();
            Assert.Equal("Intitule", ApplicationBuilder.getResources("MODRes.Page", "lblTitle", "fr-FR", 6701, 6702).RESOURCE_VALUE);
        }
    }
}
