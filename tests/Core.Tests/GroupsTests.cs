/*
 * Checks the Securities.BLL group classes against the shared database: groups, user memberships,
 * branch grants, menu and report rights, per-user report rights, excluded controls and favourite
 * pages. Each test adds rows through the library's insert calls and reads them back through one or
 * more of the library's query paths. Where a test removes its rows, it checks that those paths no
 * longer return them. Every test that takes a company id uses one that no other test here uses.
 */
using System;
using System.Data;
using System.Linq;
using CoreComponents.MiberaSecurityIntegration;
using Securities.BLL;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// Inserts a minimal group with status 1, dated today, and returns the id Insert gives back;
    /// all other fields are left unset.
    /// </summary>
    static class GroupsData
    {
        public static int NewGroup(string name, int companyId)
        {
            return new GROUPS { NAME = name, CRG_COM_ID = companyId, STATUS = 1, STATUS_DATE = DateTime.Today }.Insert();
        }
    }

    // Manage groups.
    public class GroupsManageTests
    {
        [Fact]
        public void AddedGroupIsReadBackFoundUpdatedAndDeleted()
        {
            // PRINT_PDF is not set here, yet the read-back below expects 1 for it, while
            // PRINT_WORD is set and is expected back as given.
            GROUPS group = new GROUPS { NAME = "GRP_Admins", CRG_COM_ID = 4401, STATUS = 1, STATUS_DATE = DateTime.Today, PRINT_WORD = 1 };
            int id = group.Insert();
            Assert.True(id > 0);

            GROUPS loaded = ApplicationBuilder.getGroupByID(id);
            Assert.Equal("GRP_Admins", loaded.NAME);
            Assert.Equal(1, loaded.PRINT_PDF);
            Assert.Equal(1, loaded.PRINT_WORD);

            loaded.DESCRIPTION = "changed";
            loaded.Update();
            // Both searches must find the changed row: one by company, the other by the name
            // fragment "GRP_Adm" of "GRP_Admins".
            Assert.Contains(ApplicationBuilder.getGroupCollection(4401, "GRP_ADMIN"), g => g.ID == id && g.DESCRIPTION == "changed");
            Assert.Contains(ApplicationBuilder.GetGroups("GRP_Adm", 4401, null, 0, "GRP_ADMIN"), g => g.ID == id);

            loaded.Delete();
            // After Delete, the group must be gone from the company's collection.
            Assert.DoesNotContain(ApplicationBuilder.getGroupCollection(true, 4401), g => g.ID == id);
        }
    }

    // Users in groups.
    public class GroupsUsersTests
    {
        [Fact]
        public void UserAddedToGroupFindsTheGroupUntilRemoved()
        {
            int groupId = GroupsData.NewGroup("GRP_Members", 4402);
            USERS_GROUPS membership = new USERS_GROUPS(0, "GRP_USER_A", groupId, 4402);
            membership.InsertUserGroup();

            // The membership is read several ways: the user's groups, the group id by user and
            // company, the group's users as objects, and the DataSet forms of group users and user
            // groups. Assert.Single also checks that each way returns exactly one row.
            USERS_GROUPS_Collection groups = ApplicationBuilder.getGroupsByUsername("GRP_USER_A", 4402);
            Assert.Equal("GRP_Members", Assert.Single(groups).Groups.NAME);
            Assert.Equal(groupId, new USERS_GROUPS().LoadGroupIDByNameAndComID("GRP_USER_A", 4402));
            Assert.Equal("GRP_USER_A", Assert.Single(new USERS_GROUPS_Collection(groupId)).USERNAME);
            Assert.Equal("GRP_USER_A", Assert.Single(new USERS_GROUPS_Collection().GetGroupUsers(groupId, 4402).Tables[0].Rows.Cast<DataRow>())["USERNAME"]);
            Assert.Equal("GRP_Members", Assert.Single(new USERS_GROUPS_Collection().GetUserGroups("GRP_USER_A").Tables[0].Rows.Cast<DataRow>())["NAME"]);

            membership.DeleteUserGroup();
            Assert.Empty(ApplicationBuilder.getGroupsByUsername("GRP_USER_A", 4402));

            // The directory layer's insert: the row is written and its id returned.
            string message = null;
            // The delete above left the group with no members, so the single member found next is
            // the row InsertAD wrote, and its id must equal the one InsertAD returned.
            int directoryId = new Securities.DAL.DataBase.USERS_GROUPS_DAL_MySQL().InsertAD(0, "GRP_USER_A", groupId, 4402, "GRP_ADMIN", ref message);
            Assert.Equal(directoryId, Assert.Single(new USERS_GROUPS_Collection(groupId)).ID);
        }

        [Fact]
        public void GroupUsersArePagedWithTheTotalOfAllPages()
        {
            int groupId = GroupsData.NewGroup("GRP_Paged", 4412);
            foreach (string user in new[] { "GRP_PAGE_1", "GRP_PAGE_2", "GRP_PAGE_3" })
            {
                new USERS_GROUPS(0, user, groupId, 4412).InsertUserGroup();
            }

            int total;
            // Three users in pages of two: page 2 holds only the third user, while total still
            // counts all three.
            DataSet page = UsersInfo.GetGroupUsers(groupId, null, 2, 2, out total, 4412, "GRP_ADMIN");
            Assert.Equal(3, total);
            Assert.Equal("GRP_PAGE_3", Assert.Single(page.Tables[0].Rows.Cast<DataRow>())["USERNAME"]);
        }
    }

    // Users in branches.
    public class GroupsBranchesTests
    {
        [Fact]
        public void BranchesGrantedToAUserAreListedAndRemoved()
        {
            // InsertUserBranches fills ID on the object, and the by-key lookup below must return
            // that same id.
            USERS_BRANCHES first = new USERS_BRANCHES(0, "GRP_USER_B", 4403, 71);
            first.InsertUserBranches();
            Assert.True(first.ID > 0);
            new USERS_BRANCHES(0, "GRP_USER_B", 4403, 72).InsertUserBranches();

            // The branches are sorted before the comparison, so the check does not depend on the
            // order they are returned in.
            Assert.Equal(new[] { 71, 72 }, Companies.getUsersAuthorizedBranchCollection(4403, "GRP_USER_B").Select(b => b.CRG_BRN_ID).OrderBy(b => b));
            Assert.Equal(first.ID, Assert.Single(new USERS_BRANCHES_Collection("GRP_USER_B", 4403, 71)).ID);

            // One branch is removed through the keyed Delete and the other through the instance's
            // own delete; the list is empty only once both have run.
            new USERS_BRANCHES().Delete("GRP_USER_B", 4403, 72, "GRP_ADMIN");
            first.DeletetUserBranches();
            Assert.Empty(Companies.getUsersAuthorizedBranchCollection(4403, "GRP_USER_B"));
        }
    }

    // Group menu rights and the menu-authorisation check.
    public class GroupsMenuTests
    {
        [Fact]
        public void MenuGrantedToAGroupIsAllowedToItsMembersOnly()
        {
            int groupId = GroupsData.NewGroup("GRP_MenuGroup", 4404);
            new USERS_GROUPS(0, "GRP_USER_M", groupId, 4404).InsertUserGroup();
            // Grants menu 501 of application 50 to the group. The check takes menu, company,
            // application and user name, in that order.
            GROUPS_MENU grant = new GROUPS_MENU(0, groupId, 501, 50, 4404);
            grant.Insert();

            GROUPS_MENU check = new GROUPS_MENU();
            Assert.True(check.IsUserMenuAuthorized(501, 4404, 50, "GRP_USER_M"));
            // A user outside the group is refused the same menu, and once the grant is deleted the
            // member is refused too.
            Assert.False(check.IsUserMenuAuthorized(501, 4404, 50, "GRP_USER_OUT"));
            Assert.Contains(MenuBuilder.GetAllGroupMenus(true, 4404), m => m.ID == grant.ID && m.CSR_GRP_ID == groupId && m.CAM_SMU_ID == 501);

            grant.Delete();
            Assert.False(check.IsUserMenuAuthorized(501, 4404, 50, "GRP_USER_M"));
        }
    }

    // Group report rights and print options.
    public class GroupsReportRightsTests
    {
        [Fact]
        public void PrintOptionsComeFromTheGroupsHoldingTheReport()
        {
            // Only PRINT_EXCEL and VIEW_REPORT are 1 for this group, and PRINT_PDF is set to 0.
            GROUPS group = new GROUPS { NAME = "GRP_Printers", CRG_COM_ID = 4405, STATUS = 1, STATUS_DATE = DateTime.Today, PRINT_PDF = 0, PRINT_EXCEL = 1, VIEW_REPORT = 1 };
            group.Insert();
            new USERS_GROUPS(0, "GRP_USER_P", group.ID, 4405).InsertUserGroup();
            GROUP_REPORTS grant = new GROUP_REPORTS(0, group.ID, "GRP_RPT1", 4405);
            grant.Insert();
            Assert.True(grant.ID > 0);

            bool pdf, word, rtf, excel, records, view, download, print;
            // The options come from the groups that hold the report for this user. Excel and view
            // follow this group's flags, and pdf, word and print are expected to be false.
            ApplicationBuilder.FillPrintDataOptions("GRP_USER_P", "GRP_RPT1", out pdf, out word, out rtf, out excel, out records, out view, out download, out print);
            Assert.True(excel && view);
            Assert.False(pdf || word || print);

            // Once the group no longer holds the report, excel and view turn false, even though
            // the group's own flags are unchanged.
            grant.Remove(group.ID, "GRP_RPT1");
            ApplicationBuilder.FillPrintDataOptions("GRP_USER_P", "GRP_RPT1", out pdf, out word, out rtf, out excel, out records, out view, out download, out print);
            Assert.False(excel || view);
        }
    }

    // Browsing a group's reports by application (reads the modules and reports parts' tables).
    public class GroupsReportBrowseTests
    {
        [Fact]
        public void GroupWithoutReportsHasNoGrantedApplications()
        {
            int groupId = GroupsData.NewGroup("GRP_NoReports", 4415);
            // A new group with no report grants gives an empty collection.
            Assert.Empty(new CoreComponents.Securities.BLL.GROUPS_REPORT(4415, groupId, 0, string.Empty));
        }
    }

    // Per-user report rights.
    public class GroupsUserReportsTests
    {
        [Fact]
        public void UserReportRightsAreSavedLoadedUpdatedAndDeleted()
        {
            USERS_REPORTS rights = new USERS_REPORTS(0, "GRP_USER_R", "GRP_RPT6", 1, 0, 0, 1, 0, 0, 1, 0, 0, 4406);
            rights.Insert();
            Assert.True(rights.ID > 0);

            // Loads by user, report and company and expects the row just inserted; after Delete,
            // the same load leaves ID at 0.
            USERS_REPORTS loaded = new USERS_REPORTS("GRP_USER_R", "GRP_RPT6", 4406);
            Assert.Equal(rights.ID, loaded.ID);
            Assert.Equal(1, loaded.PRINT_EXCEL);

            loaded.PRINT_WORD = 1;
            loaded.Update();
            // The search must return one row with PRINT_WORD now 1, which shows that Update wrote
            // the change.
            DataRow found = Assert.Single(new USERS_REPORTS_COLLECTION().ActionSearchBy("GRP_USER_R", null, true, 4406).Tables[0].Rows.Cast<DataRow>());
            Assert.Equal(1, Convert.ToInt32(found["PRINT_WORD"]));

            loaded.Delete();
            Assert.Equal(0, new USERS_REPORTS("GRP_USER_R", "GRP_RPT6", 4406).ID);
        }
    }

    // Controls excluded for a group.
    public class GroupsExcludedControlsTests
    {
        [Fact]
        public void ControlExcludedForAGroupIsHiddenFromItsMembersOnly()
        {
            int groupId = GroupsData.NewGroup("GRP_Restricted", 4407);
            new USERS_GROUPS(0, "GRP_USER_X", groupId, 4407).InsertUserGroup();
            GRP_EXCLUDED_CONTROLS exclusions = new GRP_EXCLUDED_CONTROLS();
            // Excludes control 77 on form 601 of application 60 for the group. Insert returns the
            // new id, and the by-id constructor reads it back.
            int exclusionId = exclusions.Insert(groupId, 601, 60, 0, 4407, 77, "GRP_ADMIN");
            Assert.True(exclusionId > 0);
            Assert.Equal(groupId, new GRP_EXCLUDED_CONTROLS(exclusionId).CSR_GRP_ID);

            DataRow excluded = Assert.Single(ApplicationBuilder.ListUserExcludedControlsForForm("GRP_USER_X", 601, 60, 4407).Tables[0].Rows.Cast<DataRow>());
            Assert.Equal(77, Convert.ToInt32(excluded["CONTROL_ID"]));
            // An outsider gets no rows for the same form, and after Delete with the same key,
            // neither does the member.
            Assert.Empty(ApplicationBuilder.ListUserExcludedControlsForForm("GRP_USER_OUT", 601, 60, 4407).Tables[0].Rows);

            exclusions.Delete(0, groupId, 601, 60, 0, 4407, "GRP_ADMIN");
            Assert.Empty(ApplicationBuilder.ListUserExcludedControlsForForm("GRP_USER_X", 601, 60, 4407).Tables[0].Rows);
        }
    }

    // Favourite pages.
    public class GroupsFavoritePagesTests
    {
        [Fact]
        public void PageMarkedFavouriteIsReportedUntilRemoved()
        {
            USER_FAVORITE_PAGES page = new USER_FAVORITE_PAGES { USERNAME = "GRP_USER_F", CAM_SMU_ID = 701, CAM_APP_ID = 70 };
            string message = string.Empty;
            // The test checks the return value of CheckIsFavoritePage and never asserts the
            // isFavorite out value. Page 702 was never marked, and page 701 stops being reported
            // after DeleteFavoritPages.
            page.InsertFavoritePages(ref message);

            bool isFavorite;
            Assert.True(page.CheckIsFavoritePage("GRP_USER_F", 701, 70, out isFavorite));
            Assert.False(page.CheckIsFavoritePage("GRP_USER_F", 702, 70, out isFavorite));

            page.DeleteFavoritPages();
            Assert.False(page.CheckIsFavoritePage("GRP_USER_F", 701, 70, out isFavorite));
        }
    }
}
