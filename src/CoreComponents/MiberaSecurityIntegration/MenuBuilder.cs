/*
 * Gives callers one static entry point to menu data: report menus, report controls, system menus,
 * group menus and URL access checks. Some methods build a business object or collection, call one
 * load method on it and return it. The others hand back the DataSet, DataTable, bool or out values
 * that a SYSTEMS_MENUS_Collection or GROUPS_MENU_Collection method produces, without wrapping
 * them. No state is shared between calls, and every argument, including optional ones, is passed
 * through unchanged.
 */
using Modules.BLL;
using Securities.BLL;
using System.Data;

namespace CoreComponents.MiberaSecurityIntegration
{
    public static class MenuBuilder
    {
        /// <summary>
        /// A null CAM_APP_ID is passed through as null to the collection's load.
        /// </summary>
        public static REPORTS_MENUS_Collection GetReportsMenus(int? CAM_APP_ID, int CRG_COM_ID)
        {
            REPORTS_MENUS_Collection reportsMenus = new REPORTS_MENUS_Collection();
            reportsMenus.GetReportsMenus(CAM_APP_ID, CRG_COM_ID);

            return reportsMenus;
        }

        /// <summary>
        /// Narrows the report menus by a system code as well as by application and company.
        /// </summary>
        public static REPORTS_MENUS_Collection GetReportsMenus(int CAM_APP_ID, string SystemCode,int CRG_COM_ID)
        {
            REPORTS_MENUS_Collection reportsMenus = new REPORTS_MENUS_Collection();
            reportsMenus.GetReportMenusBySystemCode(CAM_APP_ID, SystemCode, CRG_COM_ID);

            return reportsMenus;
        }

        /// <summary>
        /// Returns a single REPORTS_MENUS loaded by its own ID, not a collection.
        /// </summary>
        public static REPORTS_MENUS GetReportsMenus(int ID)
        {
            REPORTS_MENUS reportsMenus = new REPORTS_MENUS();
            reportsMenus.getReportMenusByID(ID);

            return reportsMenus;
        }

        /// <summary>
        /// Loads the reports tied to one server control on one page menu of an application, scoped
        /// to a company.
        /// </summary>
        public static CONTROL_REPORTS_Collection getReportControlCollection(int ApplicationID, int PageMenuID, string ServerControlID, int COM_ID)
        {
            CONTROL_REPORTS_Collection coll = new CONTROL_REPORTS_Collection();
            coll.getReportControls(ApplicationID, PageMenuID, ServerControlID, COM_ID);

            return coll;
        }

        /// <summary>
        /// Gets the system menu of the application.
        /// </summary>
        public static SYSTEMS_MENUS GetSystemMenus(int CAM_APP_ID, bool IsApplicationMenu, int COM_ID)
        {
            // The flag choosing an application menu is forwarded to SYSTEMS_MENUS.GetSystemMenus.
            SYSTEMS_MENUS oSYSTEMS_MENUS = new SYSTEMS_MENUS();
            oSYSTEMS_MENUS.GetSystemMenus(CAM_APP_ID, IsApplicationMenu, COM_ID);

            return oSYSTEMS_MENUS;
        }

        /// <summary>
        /// Same method name on SYSTEMS_MENUS, but with a menu ID in place of the flag, so the
        /// overload chosen depends on the argument types.
        /// </summary>
        public static SYSTEMS_MENUS GetSystemMenus(int ID, int CAM_APP_ID, int COM_ID)
        {
            SYSTEMS_MENUS oSYSTEMS_MENUS = new SYSTEMS_MENUS();
            oSYSTEMS_MENUS.GetSystemMenus(ID, CAM_APP_ID, COM_ID);

            return oSYSTEMS_MENUS;
        }

        public static SYSTEMS_MENUS GetSystemMenus(int iMenuType, int? iAppID, string strSystemCode, string strModuleCode, string strFromCode,
            int? ParentID, int CRG_COM_ID, string userName)
        {
            SYSTEMS_MENUS menu = new SYSTEMS_MENUS();
            // All eight arguments go to getSystemsMenu in the same order they are received.
            menu.getSystemsMenu(iMenuType, iAppID, strSystemCode, strModuleCode, strFromCode, ParentID, CRG_COM_ID, userName);

            return menu;
        }


        public static void GetSystemMenusNavData(
            string UserName, int ApplicationID, int MenuID, out int SystemMenuID, out int ModuleMenuID, out int FormMenuID, out string PageURL)
        {
            SYSTEMS_MENUS menu = new SYSTEMS_MENUS();
            // The four out values are assigned directly by GetMenusNavData, so the caller gets the
            // system, module and form menu IDs and the page URL from a single call.
            menu.GetMenusNavData(UserName, ApplicationID, MenuID, out SystemMenuID, out ModuleMenuID, out FormMenuID, out PageURL);
        }


        /// <summary>
        /// Gets all System Menus
        /// </summary>
        public static SYSTEMS_MENUS_Collection GetSystemMenus(JalvoTro.BLL.UtilitiesBLL.FilterType oFilterType, int COM_ID)
        {
            SYSTEMS_MENUS_Collection coll = new SYSTEMS_MENUS_Collection();
            // Loads every system menu that passes the filter for the given company into the
            // returned collection.
            coll.GetSystemMenus(oFilterType, COM_ID);

            return coll;
        }

        /// <summary>
        /// Gets the details of the menu
        /// </summary>
        /// <returns>Menu Details</returns>
        public static SYSTEMS_MENUS_Collection GetSystemMenus(int CAM_APP_ID, string strUserName, int Lang_Id,int CompanyID)
        {
            SYSTEMS_MENUS_Collection oSYSTEMS_MENUS_Collection = new SYSTEMS_MENUS_Collection();
            oSYSTEMS_MENUS_Collection.GetSystemMenus(CAM_APP_ID, strUserName, Lang_Id, CompanyID);

            return oSYSTEMS_MENUS_Collection;
        }


        /// <summary>
        /// Gets the details of the system menus according to the passed application id
        /// </summary>
        /// <returns>Application Menu Details</returns>
        public static DataSet GetSystemMenuByApplicationID(int COM_ID, int? CAM_APP_ID)
        {
            SYSTEMS_MENUS_Collection oSYSTEMS_MENUS_Collection = new SYSTEMS_MENUS_Collection();
            // Returns the DataSet from getApplicationMenuByID directly; the collection object is
            // discarded.
            return oSYSTEMS_MENUS_Collection.getApplicationMenuByID(COM_ID, CAM_APP_ID);
        }

        /// <summary>
        /// Gets the details of the menu
        /// </summary>
        /// <returns>Menu Details</returns>
        public static DataSet GetSystemMenusCollection(int iMenuType, int? iAppID, string strSystemCode, string ModuleCode, string strFromCode,
           int? ParentID, int CRG_COM_ID, string userName)
        {
            SYSTEMS_MENUS_Collection oMenu = new SYSTEMS_MENUS_Collection();
            // Uses the same argument list as the single-menu GetSystemMenus above, but returns a
            // raw DataSet from the collection instead of a populated object.
            return oMenu.GetSystemMenus(iMenuType, iAppID, strSystemCode, ModuleCode, strFromCode, ParentID, CRG_COM_ID, userName);
        }


        /// <summary>
        /// Gets the details of the sub systems 
        /// </summary>
        public static DataSet GetMenuByParent(long CAM_SMU_ID, int CAM_APP_ID, int COM_ID)
        {
            SYSTEMS_MENUS_Collection oMenu = new SYSTEMS_MENUS_Collection();
            // The parent menu ID is a long here, while other menu IDs in this class are int.
            return oMenu.LoadMenuByParent(CAM_SMU_ID, CAM_APP_ID, COM_ID);
        }

        public static System.Data.DataTable getAllAuthorizedMenus(int? intParentMenuID, int? intParentApplicationID, string strUserName, int Lang_ID, int CompanyID, int SHOW_IN_MENU = -1)
        {
            SYSTEMS_MENUS_Collection oSYSTEMS_MENUS_Collection = new SYSTEMS_MENUS_Collection();

            // When a caller omits SHOW_IN_MENU, the default of -1 is what reaches
            // getAllAuthorizedMenus.
            return oSYSTEMS_MENUS_Collection.getAllAuthorizedMenus(intParentMenuID, intParentApplicationID, strUserName, Lang_ID, CompanyID, SHOW_IN_MENU);
        }

        public static System.Data.DataTable getAuthorizedMenus(string strUserName, int CompanyID)
        {
            SYSTEMS_MENUS_Collection oSYSTEMS_MENUS_Collection = new SYSTEMS_MENUS_Collection();

            // The two-argument overload needs only a username and a company, with no parent menu
            // or language.
            return oSYSTEMS_MENUS_Collection.getAuthorizedMenu(strUserName, CompanyID);
        }

        public static System.Data.DataTable getAuthorizedMenus(int? intParentMenuID, int? intParentApplicationID, string strUserName, int Lang_ID, int CompanyID, int SHOW_IN_MENU = -1)
        {
            SYSTEMS_MENUS_Collection oSYSTEMS_MENUS_Collection = new SYSTEMS_MENUS_Collection();

            // Also forwards the SHOW_IN_MENU default of -1 when it is omitted.
            return oSYSTEMS_MENUS_Collection.getAuthorizedMenu(intParentMenuID, intParentApplicationID, strUserName, Lang_ID, CompanyID, SHOW_IN_MENU);
        }

        public static DataTable LoadAllAccessMenu(int? CAM_APP_ID, int? CAM_SMU_ID, int CSR_GRP_ID, int MENU_TYPE, int CRG_COM_ID, string UserName)
        {
            GROUPS_MENU_Collection GroupsMenu = new GROUPS_MENU_Collection();
            // Group access comes from GROUPS_MENU_Collection rather than SYSTEMS_MENUS_Collection,
            // filtered by group ID and menu type.
            return GroupsMenu.LoadAllAccessMenu(CAM_APP_ID, CAM_SMU_ID, CSR_GRP_ID, MENU_TYPE, CRG_COM_ID, UserName);
        }

        public static GROUPS_MENU_Collection GetAllGroupMenus(bool LoadAllData, int COM_ID)
        {
            GROUPS_MENU_Collection oGroupsMenus = new GROUPS_MENU_Collection();
            oGroupsMenus.GetAllGroupMenu(LoadAllData, COM_ID);
            return oGroupsMenus;
        }

        public static bool HasAuthorizationToAccessToURL(int ApplicationID, int ModuleID, string USERNAME, string MenuURL, int CompanyID)
        {
            SYSTEMS_MENUS_Collection oSYSTEMS_MENUS_Collection = new SYSTEMS_MENUS_Collection();
            // The returned bool is whatever the collection's check yields for that user, URL,
            // module and company.
            return oSYSTEMS_MENUS_Collection.HasAuthorizationToAccessToURL(ApplicationID, ModuleID, USERNAME, MenuURL,CompanyID);
        }
    }
}
