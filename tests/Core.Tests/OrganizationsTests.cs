/*
 * Tests the organisation library against the shared database. Its subjects are companies,
 * preferences, logos, branches and user branch access, department trees and branch copies, and
 * countries, cities and areas. It also covers application menus, group access and domain-value
 * security. OrganizationsData makes companies, branches and departments through the library's own
 * inserts and returns the objects, whose ID the insert fills, so each test can chain those IDs
 * into the next row. Most tests make a fresh company and then check that lookups in Companies and
 * the related collections return exactly its rows.
 */
using System;
using System.Data;
using System.Linq;
using CoreComponents.MiberaSecurityIntegration;
using Modules.BLL;
using Organizations.BLL;
using Securities.BLL;
using Xunit;

namespace Core.Tests
{
    /// <summary>Shared set-up of the organisations tests: companies and branches made through the library's own calls.</summary>
    internal static class OrganizationsData
    {
        public static COMPANIES NewCompany(string name)
        {
            // Country code ORG and a phone are set along with DATE_FORMAT. The object is returned
            // after Insert so callers read its new ID from it.
            COMPANIES company = new COMPANIES { NAME = name, PHONE = "555-0100", CRG_CNT_CODE = "ORG", DATE_FORMAT = new DateTime(2020, 1, 1), CREATION_DATE = DateTime.Now };
            company.Insert();
            return company;
        }

        public static BRANCHES NewBranch(int companyId, string name)
        {
            // 0 goes in as the ID, and the tests read branch.ID after the insert; the name and
            // name + " 2" fill the two name fields.
            BRANCHES branch = new BRANCHES(0, name, name + " 2", "555-0101", null, null, "Street 1", null, companyId, 0, 0, "ORG", "ORGB", null, null);
            branch.Insert();
            return branch;
        }

        public static DEPARTMENTS NewDepartment(int companyId, int branchId, string code, int? parentId)
        {
            // A null parentId makes a top-level department, while another department's ID places
            // this one beneath it, which the tree tests rely on.
            DEPARTMENTS department = new DEPARTMENTS(0, code, "Department " + code, null, "Street 1", null, "555-0102", null, null, null, null, parentId, "ORG", 0, 0, companyId, branchId, 1);
            department.Insert();
            return department;
        }
    }

    public class OrganizationsCompaniesTests
    {
        [Fact]
        public void AddedCompanyIsLoadedListedSearchedUpdatedAndDeleted()
        {
            COMPANIES company = OrganizationsData.NewCompany("ORG Holding");
            // Insert fills the ID on the object itself.
            Assert.True(company.ID > 0);

            Assert.Equal("ORG Holding", Companies.GetCompany(company.ID, null).NAME);
            Assert.Contains(Companies.getCompanies(JalvoTro.BLL.UtilitiesBLL.FilterType.Full), c => c.ID == company.ID);
            // The partial name "ORG Hold" must find the company in the CRG_COMPANIES table of the
            // result.
            DataTable found = new COMPANIES_Collection().GetBySearch(null, "ORG Hold", null, null).Tables["CRG_COMPANIES"];
            Assert.Contains(found.Rows.Cast<DataRow>(), r => Convert.ToInt32(r["ID"]) == company.ID);

            COMPANIES loaded = Companies.GetCompany(company.ID, null);
            loaded.NAME = "ORG Holding (new)";
            loaded.IMS_CUSTOMER_ID = 7;
            loaded.DATE_FORMAT = new DateTime(1900, 1, 1);
            string message = "";
            // Update reports through the ref message; the reloads check both the new name and
            // IMS_CUSTOMER_ID 7.
            loaded.Update(ref message);
            Assert.Equal("ORG Holding (new)", Companies.GetCompany(company.ID, null).NAME);
            Assert.Equal(7, Companies.GetCompany(company.ID, null).IMS_CUSTOMER_ID);

            // After Delete, GetCompany still returns an object but with no NAME, so the check is
            // on the name, not on a null result.
            loaded.Delete();
            Assert.Null(Companies.GetCompany(company.ID, null).NAME);
        }

        [Fact]
        public void ParentExistsOnlyForAChildOfThatName()
        {
            COMPANIES parent = OrganizationsData.NewCompany("ORG Parent");
            // The child points at the parent through CRG_COM_ID.
            COMPANIES child = new COMPANIES { NAME = "ORG Child", CRG_COM_ID = parent.ID, DATE_FORMAT = DateTime.Now };
            child.Insert();

            // CmpanyParentExist is true only when a child of that exact name sits under the given
            // parent; "ORG Other" gives false.
            Assert.True(new COMPANIES().CmpanyParentExist(parent.ID, "ORG Child"));
            Assert.False(new COMPANIES().CmpanyParentExist(parent.ID, "ORG Other"));
        }
    }

    public class OrganizationsLoginSettingsTests
    {
        [Fact]
        public void CompanyPreferencesAreReadFromTheCompanysRow()
        {
            COMPANIES flat = OrganizationsData.NewCompany("ORG Flat menu");
            COMPANIES plain = OrganizationsData.NewCompany("ORG Plain menu");
            // Preferences live in their own table and are written here by SQL; the company without
            // a row reads back IGNORE_SINGLE_LEAF as false.
            TestDb.Sql("INSERT INTO CSR_COMPANY_PREFERENCES (CRG_COM_ID, IGNORE_SINGLE_LEAF) VALUES (@p0, 1)", flat.ID);

            Assert.True(Companies.GetCompanyPreferences(flat.ID).IGNORE_SINGLE_LEAF);
            Assert.False(Companies.GetCompanyPreferences(plain.ID).IGNORE_SINGLE_LEAF);
        }
    }

    public class OrganizationsImagesTests
    {
        [Fact]
        public void AddedLogoIsFoundByCodeWithTheLogoAddressSetting()
        {
            COMPANIES company = OrganizationsData.NewCompany("ORG Images");
            CoreComponents.Organizations.COMPANIES_IMAGES image = new CoreComponents.Organizations.COMPANIES_IMAGES(0, "Logo", "ORGLOGO", 1, "org-logo.png", company.ID, null);
            image.WIDTH = "120";
            string message = "";
            // Insert returns a positive ID and also sets image.ID, which the lookup by code must
            // return.
            Assert.True(image.Insert(ref message) > 0);

            CoreComponents.Organizations.COMPANIES_IMAGES found = Companies.GetCompanyImageByCode("ORGLOGO", company.ID);
            Assert.Equal(image.ID, found.ID);
            Assert.Equal("org-logo.png", found.URL);
            Assert.Equal("120", found.WIDTH);
            // LoadImageByCode joins the logo address setting with the file name, so "org-logo.png"
            // becomes "/images/logos/org-logo.png".
            Assert.Equal("/images/logos/org-logo.png", found.LoadImageByCode());
            Assert.Equal("ORGLOGO", new CoreComponents.Organizations.COMPANIES_IMAGES(image.ID).CODE);
        }
    }

    public class OrganizationsBranchesTests
    {
        [Fact]
        public void CompanysTwoBranchesComeBackThroughGetBranches()
        {
            COMPANIES company = OrganizationsData.NewCompany("ORG Branches");
            BRANCHES north = OrganizationsData.NewBranch(company.ID, "ORG North");
            BRANCHES south = OrganizationsData.NewBranch(company.ID, "ORG South");

            // Assert.Equal compares the sequences in order, so North must come before South.
            Assert.Equal(new[] { "ORG North", "ORG South" }, Companies.getBranches(company.ID).Select(b => b.NAME));
            // The two-argument overload takes a branch ID and a company and returns that one
            // branch.
            Assert.Equal("ORG South", Companies.getBranches(south.ID, company.ID).NAME);
            Assert.Equal(company.ID, new BRANCHES(north.ID).CRG_COM_ID);

            BRANCHES west = OrganizationsData.NewBranch(company.ID, "ORG West");
            string user = "ORG_BRN_" + company.ID;
            // The user gets North and West. getAuthBranches must return just those two and leave
            // out South, which is in the company but not assigned.
            new USERS_BRANCHES(0, user, company.ID, north.ID).InsertUserBranches();
            new USERS_BRANCHES(0, user, company.ID, west.ID).InsertUserBranches();
            Assert.Equal(new[] { "ORG North", "ORG West" }, Companies.getAuthBranches(company.ID, user).Select(b => b.NAME));
        }

        [Fact]
        public void CopyBranchCopiesTheDepartmentTree()
        {
            COMPANIES company = OrganizationsData.NewCompany("ORG Copy");
            BRANCHES oldBranch = OrganizationsData.NewBranch(company.ID, "ORG Old");
            BRANCHES newBranch = OrganizationsData.NewBranch(company.ID, "ORG New");
            // A two-level tree on the old branch, with ORGCR at the top and ORGCC beneath it.
            DEPARTMENTS root = OrganizationsData.NewDepartment(company.ID, oldBranch.ID, "ORGCR", null);
            OrganizationsData.NewDepartment(company.ID, oldBranch.ID, "ORGCC", root.ID);

            // Returns an empty string on success; the new branch is passed before the old one.
            Assert.Equal("", BRANCHES.CopyBranch(company.ID, newBranch.ID, oldBranch.ID, "org-test"));

            // The copy must have one top-level department, and the copied child must sit under the
            // copied root's new ID, not the old one.
            DEPARTMENTS copiedRoot = Companies.getDepartments(company.ID, newBranch.ID, null).Single();
            Assert.Equal("ORGCR", copiedRoot.CODE);
            Assert.Equal("ORGCC", Companies.getDepartments(company.ID, newBranch.ID, copiedRoot.ID).Single().CODE);
        }
    }

    public class OrganizationsDepartmentsTests
    {
        [Fact]
        public void ChildDepartmentIsFoundThroughItsParent()
        {
            COMPANIES company = OrganizationsData.NewCompany("ORG Departments");
            BRANCHES branch = OrganizationsData.NewBranch(company.ID, "ORG Main");
            DEPARTMENTS parent = OrganizationsData.NewDepartment(company.ID, branch.ID, "ORGP", null);
            DEPARTMENTS child = OrganizationsData.NewDepartment(company.ID, branch.ID, "ORGC", parent.ID);

            // getDepartmentByParentID lists direct children, getDepartments with a null parent
            // lists the top level, and getParentDepartments for the child gives its parent.
            Assert.Equal(new[] { child.ID }, Companies.getDepartmentByParentID(parent.ID, company.ID).Select(d => d.ID));
            Assert.Equal(new[] { parent.ID }, Companies.getDepartments(company.ID, branch.ID, null).Select(d => d.ID));
            Assert.Equal(new[] { parent.ID }, Companies.getParentDepartments(company.ID, branch.ID, child.ID).Select(d => d.ID));
            Assert.Equal("ORGC", Companies.getDepartmentByID(child.ID).CODE);
        }
    }

    public class OrganizationsGeographyTests
    {
        [Fact]
        public void CountryCityAndAreaAreAddedAndLookedUp()
        {
            // Country ORGX; its cities and areas are tied to it by that code.
            COUNTRIES country = new COUNTRIES(7, "ORGX", "Orgland", null, "Orgish", null, 970, null, null);
            country.Insert();
            new CITIES(1, "ORGX", "Org City", null, 2, null, null, null).Insert();
            AREAS area = new AREAS(0, "ORGX", 1, "Old Town", null, null);
            area.Insert();

            // Insert fills a nullable ID, so .Value unwraps it for the lookup.
            Assert.Equal("Orgland", Companies.GetCountriesByID(country.ID.Value).NAME);
            Assert.Equal(new[] { "Org City" }, Companies.getCitiesByCode("ORGX").Select(c => c.NAME));
            // The city is found by code 1 within ORGX; the 2 read back as PHONE_CODE is the fifth
            // constructor argument.
            Assert.Equal(2, Companies.getCitiesByCode(1, "ORGX").PHONE_CODE);
            Assert.Equal("Old Town", Companies.getAreas(area.CODE, "ORGX", 1).NAME);
            Assert.Equal(new[] { area.ID }, Companies.getAreas(1, "ORGX").Select(a => a.ID));
        }

        [Fact]
        public void AreaInsertGivesTheRowsIdNotItsCode()
        {
            AREAS first = new AREAS(0, "ORGY", 1, "First", null, null);
            first.Insert();
            AREAS second = new AREAS(0, "ORGY", 2, "Second", null, null);
            second.Insert();

            // The two areas sit under 1 and 2, and each is the first there, so both get CODE 1.
            // The ID tells them apart and is what the one-argument constructor loads by.
            Assert.Equal(1, second.CODE);
            Assert.NotEqual(first.ID, second.ID);
            Assert.Equal("Second", new AREAS(second.ID.Value).NAME);
        }

        [Fact]
        public void UpdatesByIdReachTheRow()
        {
            COUNTRIES country = new COUNTRIES(null, "ORGZ", "Orgzia", null, "Orgzian", null, 971, null, null);
            country.Insert();
            country.CODE = "ORGW";
            // The code is changed before Update, so finding the row under ORGW with the old name
            // shows the update located the row by its ID.
            country.Update();
            Assert.Equal("Orgzia", Companies.getCountriesByCode("ORGW").NAME);

            new CITIES(5, "ORGW", "Org Port", null, 3, null, null, null).Insert();
            CITIES city = Companies.getCitiesByCode(5, "ORGW");
            city.NAME = "Org Harbour";
            // Update after a name change reaches the city's row, and Delete returns an empty
            // string when it succeeds.
            city.Update();
            Assert.Equal("Org Harbour", new CITIES(city.ID.Value).NAME);
            Assert.Equal("", city.Delete());
            Assert.Empty(Companies.getCitiesByCode("ORGW"));
        }
    }

    /// <summary>Needs the modules part's CAM_APPLICATIONS and CAM_SYSTEMS_MENUS and its application insert.</summary>
    public class OrganizationsMenuBuilderTests
    {
        [Fact]
        public void ApplicationAssignedToACompanyMovesFromAvailableToAssigned()
        {
            COMPANIES company = OrganizationsData.NewCompany("ORG Menu");
            APPLICATIONS application = new APPLICATIONS(0, "ORG Ledger", "ORG Ledger 2", "ORGL") { CreatedBy = "org-test", CreationDate = DateTime.Now };
            // Insert returns the new application's ID.
            int appId = application.Insert();
            Companies_Menu menu = new Companies_Menu { CRG_COM_ID = company.ID, CAM_APP_ID = appId, CREATED_BY = "org-test", CREATION_DATE = DateTime.Now };
            // Reads the ID column of the first table of a result into an array.
            Func<DataSet, int[]> ids = ds => ds.Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["ID"])).ToArray();

            // Before the menu row exists, the application is among the company's available ones;
            // Insert moves it to assigned, and Delete clears the assigned list.
            Assert.Contains(appId, ids(menu.GetAvailableApplications(company.ID)));
            menu.Insert();
            Assert.DoesNotContain(appId, ids(menu.GetAvailableApplications(company.ID)));
            Assert.Equal(new[] { appId }, ids(menu.GetAssignedApplications(company.ID)));

            menu.Delete();
            Assert.Empty(ids(menu.GetAssignedApplications(company.ID)));
        }
    }

    /// <summary>Needs the modules part's application insert and menu table and the groups part's group insert and tables.</summary>
    public class OrganizationsGroupAccessTests
    {
        [Fact]
        public void GroupGivenAnApplicationNodeIsAuthorizedForIt()
        {
            COMPANIES company = OrganizationsData.NewCompany("ORG Access");
            int appId = new APPLICATIONS(0, "ORG Payroll", null, "ORGP") { CreatedBy = "org-test", CreationDate = DateTime.Now }.Insert();
            new Companies_Menu { CRG_COM_ID = company.ID, CAM_APP_ID = appId, CREATED_BY = "org-test", CREATION_DATE = DateTime.Now }.Insert();
            GROUPS group = new GROUPS(0, "ORG clerks", null, "ORGG", 1, DateTime.Now, 1, company.ID, 0, 0, 0, 0, 0, 0, null, 0, 0, 0);
            // Insert fills group.ID, which the access rows and lookups below use.
            group.Insert();
            Groups_Forms access = new Groups_Forms { CRG_COM_ID = company.ID, CSR_GRP_ID = group.ID, CAM_APP_ID = appId, CREATED_BY = "org-test", CREATION_DATE = DateTime.Now };
            Func<DataSet, int[]> apps = ds => ds.Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["CAM_APP_ID"])).ToArray();

            Assert.Contains(ApplicationBuilder.GetAllGroupsByCompnayID(company.ID).Tables[0].Rows.Cast<DataRow>(), r => Convert.ToInt32(r["ID"]) == group.ID);
            // With the application given to the company but not yet to the group, exactly one
            // unauthorized node is expected, and its ID becomes Node before Insert.
            DataRow node = access.GetUnauthorizedApplications(company.ID, group.ID).Tables[0].Rows.Cast<DataRow>().Single();
            access.Node = Convert.ToInt32(node["ID"]);
            access.Insert();
            // After the insert, the application is listed as authorized by CAM_APP_ID and drops
            // out of the unauthorized list.
            Assert.Equal(new[] { appId }, apps(access.GetAuthorizedApplications(company.ID, group.ID)));
            Assert.Empty(apps(access.GetUnauthorizedApplications(company.ID, group.ID)));

            // Delete on the same object removes the grant.
            access.Delete();
            Assert.Empty(apps(access.GetAuthorizedApplications(company.ID, group.ID)));
        }
    }

    /// <summary>Needs the modules part's application, domain and domain value inserts and tables.</summary>
    public class OrganizationsControlActionsTests
    {
        [Fact]
        public void DeniedDomainValueLeavesTheAllowedOnesAndIsRemoved()
        {
            int appId = new APPLICATIONS(0, "ORG Sales", null, "ORGS") { CreatedBy = "org-test", CreationDate = DateTime.Now }.Insert();
            // Insert returns the domain's ID, which both values point to.
            int domainId = new DOMAINS(0, "ORG regions", null, null, null, null, appId, null).Insert();
            new DOM_VALUES(1, "North", null, 1, domainId, appId, "N", null).Insert();
            new DOM_VALUES(2, "South", null, 2, domainId, appId, "S", null).Insert();
            // Group 9001 and control 9002 are plain numbers used again in the lookups;
            // NOT_ALLOWED_VALUE 2 matches South, the value made with 2.
            ControlsAction denial = new ControlsAction { CSR_GRP_ID = 9001, CONTROL_ID = 9002, CAM_DOM_ID = domainId, CAM_APP_ID = appId, NOT_ALLOWED_VALUE = 2, CREATED_BY = "org-test", CREATION_DATE = DateTime.Now };
            Func<DataSet, string[]> names = ds => ds.Tables[0].Rows.Cast<DataRow>().Select(r => r["NAME"].ToString()).ToArray();

            denial.InsertDomainSecurity();
            // Denying value 2 splits the domain: South alone is not allowed and North alone is
            // allowed.
            Assert.Equal(new[] { "South" }, names(denial.GetNotAllowedDomainValues(9002, 9001, domainId)));
            Assert.Equal(new[] { "North" }, names(denial.GetAllowedDomainValues(9002, 9001, domainId)));

            // Removing the denial leaves the not-allowed list empty.
            denial.DeleteDomainSecurity();
            Assert.Empty(names(denial.GetNotAllowedDomainValues(9002, 9001, domainId)));
        }
    }
}
