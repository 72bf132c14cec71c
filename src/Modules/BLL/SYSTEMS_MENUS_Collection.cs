/*
 * Loads menu records through database-specific data-access classes, choosing the Oracle, MySql or
 * fallback SQL class by reading UtilitiesBLL.CurrentDBType afresh on every call. Most methods
 * forward their arguments to the chosen class and return its DataSet, DataTable, count test or
 * mapped list unchanged. The GetSystemMenus overloads and the COM_ID constructor fill this list
 * itself, through a FillList that maps each reader row to a SYSTEMS_MENUS. The authorized-menu
 * overload stores its result in the ASP.NET runtime cache. Each such entry depends on one master
 * entry, so removing the master entry evicts every cached menu list at once.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.Data;
using Modules.DAL;
using System.Configuration;
using System.Linq;
using System.Collections.Generic;
using Modules.DAL.DataBase;
using JalvoTro.BLL;
using System.Web;
using System.Web.Caching;

#endregion

namespace Modules.BLL
{
    #region SYSTEMS_MENUS List

    /// <summary>
    /// A List of SYSTEMS_MENUS that can fill itself from the data layer. An instance filled by the
    /// cached GetSystemMenus overload is itself what goes into the cache, and later calls with the
    /// same key copy their items from it.
    /// </summary>
    public class SYSTEMS_MENUS_Collection : List<SYSTEMS_MENUS>
    {
        /// <summary>   
        /// Array of keys that will be used in a cache dependency   
        /// </summary>   
        private readonly string[] MasterCacheKeyArray = { "Menu" };

        /// <summary>   
        /// Gets a unique cache key   
        /// </summary>   
        private string GetCacheKey(string cacheKey)
        {
            // Prefixes the raw key with the master key and a dash, so the raw key "X" becomes
            // "Menu-X". This keeps each menu entry apart from the bare "Menu" master entry that
            // the dependency watches.
            return MasterCacheKeyArray[0] + "-" + cacheKey;
        }

        /// <summary>   
        /// Gets an item from the cache   
        /// </summary>   
        /// <param name="rawKey">The unique part of the cache key</param>   
        /// <returns>Returns the item from the cache</returns>   
        private object GetCacheItem(string rawKey)
        {
            // Reads the shared, application-wide runtime cache, so an entry written by one request
            // is visible to all later requests until it is evicted. Returns null when the entry is
            // absent or already evicted.
            return HttpRuntime.Cache[GetCacheKey(rawKey)];
        }

        /// <summary>   
        /// Adds an item to the cache using the master key as a cache dependency   
        /// </summary>    
        private void AddCacheItem(string rawKey, object value)
        {
            // Takes the runtime cache once into a local and uses it for the master check, the
            // dependency and the insert.
            Cache cCache = HttpRuntime.Cache;

            // The master entry has to exist before a dependency on it is created. A
            // CacheDependency on a key that is not in the cache counts as already changed, so the
            // new item would be dropped at once. The timestamp stored here is only a marker, and
            // nothing reads its value.
            if (cCache[MasterCacheKeyArray[0]] == null)
                cCache[MasterCacheKeyArray[0]] = DateTime.Now;

            // No file paths are watched, only the cache key in MasterCacheKeyArray. Removing or
            // replacing the "Menu" entry therefore invalidates every item inserted with this
            // dependency.
            CacheDependency dependency = new CacheDependency(null, MasterCacheKeyArray);

            // Insert replaces any entry already stored under the same key. Absolute expiry at
            // DateTime.MaxValue with no sliding expiry means the entry leaves the cache only
            // through the dependency or through the cache trimming itself under memory pressure.
            cCache.Insert(GetCacheKey(rawKey), value, dependency, System.DateTime.MaxValue, Cache.NoSlidingExpiration);
        }

        #region Methods

        /// <summary>
        /// Only FilterType.Full loads anything, and any other filter value leaves the list exactly
        /// as it was. Because FillList clears first, a Full call replaces whatever the list held
        /// before.
        /// </summary>
        public void GetSystemMenus(UtilitiesBLL.FilterType oFilterType, int COM_ID)
        {
            if (oFilterType == UtilitiesBLL.FilterType.Full)
            {
                // The Oracle and MySql classes are given the company id. The fallback SQL class
                // loads with no argument, so COM_ID has no effect on that path.
                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                {
                    SYSTEMS_MENUS_DAL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL();
                    // FillList takes over the reader returned by LoadAll and closes it when done.
                    FillList(SYSTEMS_MENUS_LIST.LoadAll(COM_ID));
                }
                else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
                {
                    SYSTEMS_MENUS_DAL_My_SQL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL_My_SQL();
                    FillList(SYSTEMS_MENUS_LIST.LoadAll(COM_ID));
                }
                else
                {
                    SYSTEMS_MENUS_DAL_SQL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL_SQL();
                    FillList(SYSTEMS_MENUS_LIST.LoadAll());
                }
            }
        }

        /// <summary>   
        /// Loads the authorized menus of an application, cached unless the menu cache is disabled   
        /// </summary>   
        public void GetSystemMenus(int CAM_APP_ID, string strUserName, int Lang_Id, int CompanyID)
        {
            // This flag holds the parsed value of MenuCacheDisabled. It stays
            // false when the setting is missing or does not parse as a boolean, so the cache is
            // used unless the setting reads "true".
            bool cacheDisabled = false;

            if (ConfigurationManager.AppSettings["MenuCacheDisabled"] != null)
            {
                // bool.TryParse ignores case and surrounding white space, so "TRUE" or " true "
                // also disables the cache, while "1" or "yes" do not parse and leave caching on.
                bool.TryParse(ConfigurationManager.AppSettings["MenuCacheDisabled"], out cacheDisabled);
            }

            if (!cacheDisabled)
            {
                // For example, application 5, user "u1", company 3 and language 1 give
                // "LoadAutorizedMenuApplication(5)Username(u1)3-1". Company and language are
                // separated by a dash.
                string rawKey = string.Format("LoadAutorizedMenuApplication({0})Username({1}){2}-{3}", CAM_APP_ID, strUserName, CompanyID, Lang_Id);
                // The as cast gives null both for a missing entry and for an entry holding some
                // other type, and either case is treated as a miss.
                SYSTEMS_MENUS_Collection oCache = this.GetCacheItem(rawKey) as SYSTEMS_MENUS_Collection;

                // On a miss the list is filled from the database and then stored. The key covers
                // application, user, company and language, so two users never share an entry.
                if (oCache == null)
                {
                    // Only the Oracle and MySql branches load and store. With any other database
                    // type a miss leaves the list unchanged and writes nothing to the cache.
                    if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                    {
                        SYSTEMS_MENUS_DAL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL();
                        this.FillList(SYSTEMS_MENUS_LIST.LoadAutorizedMenuByApplicationID(CAM_APP_ID, strUserName, Lang_Id, CompanyID));

                        // The value stored is this collection object itself, and AddCacheItem also
                        // creates the master entry if it is missing.
                        this.AddCacheItem(rawKey, this);
                    }
                    else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
                    {
                        SYSTEMS_MENUS_DAL_My_SQL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL_My_SQL();
                        this.FillList(SYSTEMS_MENUS_LIST.LoadAutorizedMenuByApplicationID(CAM_APP_ID, strUserName, Lang_Id, CompanyID));

                        this.AddCacheItem(rawKey, this);
                    }
                }
                else
                {
                    // A hit appends the cached items to whatever this instance already holds and
                    // does not clear first, unlike FillList. On a freshly constructed collection
                    // the result is a copy of the cached items.
                    this.AddRange(oCache);
                }
            }
            else
            {
                // With caching off, every non-Oracle database type, the fallback SQL type
                // included, goes to the MySql class. No cache entry is read or written on this
                // path.
                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                {
                    SYSTEMS_MENUS_DAL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL();
                    FillList(SYSTEMS_MENUS_LIST.LoadAutorizedMenuByApplicationID(CAM_APP_ID, strUserName, Lang_Id, CompanyID));
                }
                else
                {
                    SYSTEMS_MENUS_DAL_My_SQL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL_My_SQL();
                    FillList(SYSTEMS_MENUS_LIST.LoadAutorizedMenuByApplicationID(CAM_APP_ID, strUserName, Lang_Id, CompanyID));
                }
            }

        }

        /// <summary>
        /// Returns the data layer's DataSet as is. The Oracle and MySql classes receive the company
        /// id and userName. The fallback SQL class is called without userName.
        /// </summary>
        public DataSet GetSystemMenus(int iMenuType, int? iAppID, string strSystemCode, string ModuleCode, string strFromCode, int? ParentID, int? CRG_COM_ID, string userName)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL();
                return SYSTEMS_MENUS_LIST.GetMenus(iMenuType, iAppID, strSystemCode, ModuleCode, strFromCode, ParentID, CRG_COM_ID, userName);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL();
                return SYSTEMS_MENUS_LIST.GetMenus(iMenuType, iAppID, strSystemCode, ModuleCode, strFromCode, ParentID, CRG_COM_ID, userName);
            }
            else
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL();
                return SYSTEMS_MENUS_LIST.GetMenus(iMenuType, iAppID, strSystemCode, ModuleCode, strFromCode, ParentID, CRG_COM_ID);
            }

        }

        /// <summary>
        /// Returns null for any database type other than Oracle and MySql, so callers must check
        /// the result before reading tables from it.
        /// </summary>
        public DataSet LoadUnauthorizedMenus(int GroupID, int? CRG_COM_ID, int? CAM_APP_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL();
                return SYSTEMS_MENUS_LIST.LoadUnauthorizedMenus(GroupID, CRG_COM_ID, CAM_APP_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL();
                return SYSTEMS_MENUS_LIST.LoadUnauthorizedMenus(GroupID, CRG_COM_ID, CAM_APP_ID);
            }
            else
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL();
                return null;
            }

        }
        /// <summary>
        /// Oracle goes to the Oracle class and every other type, the fallback SQL type included,
        /// goes to the MySql class. COM_ID is passed to both.
        /// </summary>
        public DataSet GetMenusforTemplates(int iMenuType, int? iAppID, string strSystemCode, string ModuleCode, string strFromCode, int? ParentID, int COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL();
                return SYSTEMS_MENUS_LIST.GetMenusforTemplates(iMenuType, iAppID, strSystemCode, ModuleCode, strFromCode, ParentID, COM_ID);
            }
            else 
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL();
                return SYSTEMS_MENUS_LIST.GetMenusforTemplates(iMenuType, iAppID, strSystemCode, ModuleCode, strFromCode, ParentID, COM_ID);
            }
        }

        /// <summary>
        /// Same query as the eight-argument GetSystemMenus, except that null is always passed for
        /// the company id. The fallback SQL class again receives no userName.
        /// </summary>
        public DataSet GetMenus(int iMenuType, int? iAppID, string strSystemCode, string ModuleCode, string strFromCode, int? ParentID, string userName)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL();
                return SYSTEMS_MENUS_LIST.GetMenus(iMenuType, iAppID, strSystemCode, ModuleCode, strFromCode, ParentID, null, userName);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL();
                return SYSTEMS_MENUS_LIST.GetMenus(iMenuType, iAppID, strSystemCode, ModuleCode, strFromCode, ParentID, null, userName);
            }
            else
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL();
                return SYSTEMS_MENUS_LIST.GetMenus(iMenuType, iAppID, strSystemCode, ModuleCode, strFromCode, ParentID, null);
            }
        }

        /// <summary>
        /// Static, so it needs no collection instance. The fallback SQL class is called without
        /// COM_ID.
        /// </summary>
        public static System.Data.DataSet dsLoadMenuForMenus(int iMenuType, int iAppID, string sSYS_CODE, string sMOD_CODE, int? ParentID, string sUserName, int COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL();
                return SYSTEMS_MENUS_LIST.LoadMainMenu(iMenuType, iAppID, sSYS_CODE, sMOD_CODE, ParentID, sUserName, COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL();
                return SYSTEMS_MENUS_LIST.LoadMainMenu(iMenuType, iAppID, sSYS_CODE, sMOD_CODE, ParentID, sUserName, COM_ID);
            }
            else
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL();
                return SYSTEMS_MENUS_LIST.LoadMainMenu(iMenuType, iAppID, sSYS_CODE, sMOD_CODE, ParentID, sUserName);
            }
        }

        /// <summary>
        /// Returns the DataTable from the chosen class. The fallback SQL class receives no company
        /// id.
        /// </summary>
        public DataTable LoadUnAutorizedForms(int SystemMenuID, int GroupID, int AppID, int Com_ID)
        {

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                SYSTEMS_MENUS_DAL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL();
                return SYSTEMS_MENUS_LIST.LoadUnAuthorizedForms(SystemMenuID, GroupID, AppID, Com_ID);

            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                SYSTEMS_MENUS_DAL_My_SQL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL_My_SQL();
                return SYSTEMS_MENUS_LIST.LoadUnAuthorizedForms(SystemMenuID, GroupID, AppID, Com_ID);

            }
            else 
            {
                SYSTEMS_MENUS_DAL_SQL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL_SQL();
                return SYSTEMS_MENUS_LIST.LoadUnAuthorizedForms(SystemMenuID, GroupID, AppID);
            }
        }

        /// <summary>
        /// All three classes take the same three arguments, so the template id reaches every
        /// database type.
        /// </summary>
        public DataTable LoadUnAuthorizedCloudForms(int SystemMenuID, int templateID, int AppID)
        {

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                SYSTEMS_MENUS_DAL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL();
                return SYSTEMS_MENUS_LIST.LoadUnAuthorizedCloudForms(SystemMenuID, templateID, AppID);

            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                SYSTEMS_MENUS_DAL_My_SQL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL_My_SQL();
                return SYSTEMS_MENUS_LIST.LoadUnAuthorizedCloudForms(SystemMenuID, templateID, AppID);

            }
            else
            {
                SYSTEMS_MENUS_DAL_SQL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL_SQL();
                return SYSTEMS_MENUS_LIST.LoadUnAuthorizedCloudForms(SystemMenuID, templateID, AppID);
            }
        }

        /// <summary>
        /// A call whose first argument is an int binds to this overload, and one whose first
        /// argument is an int? binds to the next. The fallback SQL class here takes no arguments,
        /// so all three filters are ignored on that path.
        /// </summary>
        public DataSet LoadApplicationMenu(int COM_ID,string MenuName, string UserName)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL();
                return SYSTEMS_MENUS_LIST.LoadApplicationMenu(COM_ID,MenuName, UserName);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL();
                return SYSTEMS_MENUS_LIST.LoadApplicationMenu(COM_ID,MenuName, UserName);
            }
            else
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL();
                return SYSTEMS_MENUS_LIST.LoadApplicationMenu();
            }
        }

        /// <summary>
        /// Like the int overload, but the company id may be null. The fallback SQL class receives
        /// only CRG_COM_ID, so NAME and strUserName are not passed there.
        /// </summary>
        public DataSet LoadApplicationMenu(int? CRG_COM_ID, string NAME, string strUserName)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL();
                return SYSTEMS_MENUS_LIST.LoadApplicationMenu(CRG_COM_ID, NAME, strUserName);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL();
                return SYSTEMS_MENUS_LIST.LoadApplicationMenu(CRG_COM_ID, NAME, strUserName);
            }
            else
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL();
                return SYSTEMS_MENUS_LIST.LoadApplicationMenu(CRG_COM_ID);
            }
        }

        /// <summary>
        /// Oracle and MySql look the menu up by company and application id. The fallback SQL path
        /// calls the parameterless LoadApplicationMenu and ignores both ids.
        /// </summary>
        public DataSet getApplicationMenuByID(int? COM_ID, int? CAM_APP_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL();
                return SYSTEMS_MENUS_LIST.LoadApplicationMenuByID(COM_ID, CAM_APP_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL();
                return SYSTEMS_MENUS_LIST.LoadApplicationMenuByID(COM_ID, CAM_APP_ID);
            }
            else
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL();
                return SYSTEMS_MENUS_LIST.LoadApplicationMenu();
            }
        }

        /// <summary>
        /// Takes the parent menu id as a long. The fallback SQL class is called without the company
        /// id.
        /// </summary>
        public DataSet LoadMenuByParent(long CAM_SMU_ID, int CAM_APP_ID, int? COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL();
                return SYSTEMS_MENUS_LIST.LoadMenuByParent(CAM_SMU_ID, CAM_APP_ID, COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL();
                return SYSTEMS_MENUS_LIST.LoadMenuByParent(CAM_SMU_ID, CAM_APP_ID, COM_ID);
            }
            else
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL();
                return SYSTEMS_MENUS_LIST.LoadMenuByParent(CAM_SMU_ID, CAM_APP_ID);
            }
        }

        /// <summary>
        /// Runs the same query as the eight-argument GetSystemMenus and reports only whether
        /// anything came back.
        /// </summary>
        public static bool MenusExist(int iMenuType, int? iAppID, string strSystemCode, string ModuleCode, string strFromCode, int? ParentID, int? CRG_COM_ID, string userName)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL();
                DataSet dMenus = SYSTEMS_MENUS_LIST.GetMenus(iMenuType, iAppID, strSystemCode, ModuleCode, strFromCode, ParentID, CRG_COM_ID, userName);

                // True only when there is at least one table and the first table has at least one
                // row. Later tables are not checked: an empty first table followed by a filled
                // second table gives false.
                if (dMenus.Tables.Count > 0 && dMenus.Tables[0].Rows.Count > 0)
                    return true;
                else
                    return false;
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL();
                DataSet dMenus = SYSTEMS_MENUS_LIST.GetMenus(iMenuType, iAppID, strSystemCode, ModuleCode, strFromCode, ParentID, CRG_COM_ID, userName);

                if (dMenus.Tables.Count > 0 && dMenus.Tables[0].Rows.Count > 0)
                    return true;
                else
                    return false;
            }
            else
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL();
                DataSet dMenus = SYSTEMS_MENUS_LIST.GetMenus(iMenuType, iAppID, strSystemCode, ModuleCode, strFromCode, ParentID, CRG_COM_ID);

                if (dMenus.Tables.Count > 0 && dMenus.Tables[0].Rows.Count > 0)
                    return true;
                else
                    return false;
            }

        }

        /// <summary>
        /// True when the count returned by the data layer is above zero, so a count of 0 or any
        /// negative value reads as false. The fallback SQL class is called without COM_ID.
        /// </summary>
        public static bool ControlExists(int ApplicationID, int ParentID, int ControlID, int COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL();
                return SYSTEMS_MENUS_LIST.ControlExists(ApplicationID, ParentID, ControlID, COM_ID) > 0;
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL();
                return SYSTEMS_MENUS_LIST.ControlExists(ApplicationID, ParentID, ControlID, COM_ID) > 0;
            }
            else
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL();
                return SYSTEMS_MENUS_LIST.ControlExists(ApplicationID, ParentID, ControlID) > 0;
            }
            
        }

        /// <summary>
        /// A null moduleCode selects the form check on formCode. Any non-null moduleCode, the empty
        /// string included, selects the module check, and formCode is then not used.
        /// </summary>
        public static bool MenuExists(int parentID, int ApplicationID, string moduleCode, string formCode, int COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL();
                // Same null test in every branch, so the choice between form and module check does
                // not depend on the database type.
                if (moduleCode == null)
                {
                    if (SYSTEMS_MENUS_LIST.MenuFromExists(parentID, ApplicationID, formCode, COM_ID) > 0)
                        return true;
                    else
                        return false;
                }
                else
                {
                    if (SYSTEMS_MENUS_LIST.MenuModuleExists(parentID, ApplicationID, moduleCode, COM_ID) > 0)
                        return true;
                    else
                        return false;
                }
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL();
                if (moduleCode == null)
                {
                    if (SYSTEMS_MENUS_LIST.MenuFromExists(parentID, ApplicationID, formCode, COM_ID) > 0)
                        return true;
                    else
                        return false;
                }
                else
                {
                    if (SYSTEMS_MENUS_LIST.MenuModuleExists(parentID, ApplicationID, moduleCode, COM_ID) > 0)
                        return true;
                    else
                        return false;
                }
            }
            else
            {
                // The fallback SQL class takes no company id for either check.
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL SYSTEMS_MENUS_LIST = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL();
                if (moduleCode == null)
                {
                    if (SYSTEMS_MENUS_LIST.MenuFromExists(parentID, ApplicationID, formCode) > 0)
                        return true;
                    else
                        return false;
                }
                else
                {
                    if (SYSTEMS_MENUS_LIST.MenuModuleExists(parentID, ApplicationID, moduleCode) > 0)
                        return true;
                    else
                        return false;
                }
            }
        }
        
        /// <summary>
        /// Forwards to Load_Authorized_Menu with the parent menu, parent application, user,
        /// language and company. The fallback SQL class is not given SHOW_IN_MENU. The
        /// dtApplicationsNode table created in each branch is not part of the result.
        /// </summary>
        public DataTable getAuthorizedMenu(int? intParentMenuID, int? intParentApplicationID, string strUserName, int Lang_ID, int CompanyID,int SHOW_IN_MENU)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                DataTable dtApplicationsNode = new DataTable();
                SYSTEMS_MENUS_DAL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL();
                return SYSTEMS_MENUS_LIST.Load_Authorized_Menu(intParentMenuID, intParentApplicationID, strUserName, Lang_ID, CompanyID,SHOW_IN_MENU);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                DataTable dtApplicationsNode = new DataTable();
                SYSTEMS_MENUS_DAL_My_SQL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL_My_SQL();
                return SYSTEMS_MENUS_LIST.Load_Authorized_Menu(intParentMenuID, intParentApplicationID, strUserName, Lang_ID, CompanyID,SHOW_IN_MENU);
            }
            else
            {
                DataTable dtApplicationsNode = new DataTable();
                SYSTEMS_MENUS_DAL_SQL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL_SQL();
                return SYSTEMS_MENUS_LIST.Load_Authorized_Menu(intParentMenuID, intParentApplicationID, strUserName, Lang_ID, CompanyID);
            }
        }
        /// <summary>
        /// Two-argument form that passes only user and company. It returns null for any database
        /// type other than Oracle and MySql.
        /// </summary>
        public DataTable getAuthorizedMenu(string strUserName, int CompanyID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                DataTable dtApplicationsNode = new DataTable();
                SYSTEMS_MENUS_DAL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL();
                return SYSTEMS_MENUS_LIST.Load_Authorized_Menu( strUserName, CompanyID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                DataTable dtApplicationsNode = new DataTable();
                SYSTEMS_MENUS_DAL_My_SQL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL_My_SQL();
                return SYSTEMS_MENUS_LIST.Load_Authorized_Menu(strUserName, CompanyID);
            }
            else
            {
               
                return null;
            }
        }

        /// <summary>
        /// Same arguments as getAuthorizedMenu but calls Load_ALL_Authorized_Menu. The fallback SQL
        /// class again does not receive SHOW_IN_MENU.
        /// </summary>
        public DataTable getAllAuthorizedMenus(int? intParentMenuID, int? intParentApplicationID, string strUserName, int Lang_ID, int CompanyID,int SHOW_IN_MENU)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                DataTable dtApplicationsNode = new DataTable();
                SYSTEMS_MENUS_DAL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL();
                return SYSTEMS_MENUS_LIST.Load_ALL_Authorized_Menu(intParentMenuID, intParentApplicationID, strUserName, Lang_ID, CompanyID, SHOW_IN_MENU);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                DataTable dtApplicationsNode = new DataTable();
                SYSTEMS_MENUS_DAL_My_SQL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL_My_SQL();
                return SYSTEMS_MENUS_LIST.Load_ALL_Authorized_Menu(intParentMenuID, intParentApplicationID, strUserName, Lang_ID, CompanyID, SHOW_IN_MENU);
            }
            else
            {
                DataTable dtApplicationsNode = new DataTable();
                SYSTEMS_MENUS_DAL_SQL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL_SQL();
                return SYSTEMS_MENUS_LIST.Load_ALL_Authorized_Menu(intParentMenuID, intParentApplicationID, strUserName, Lang_ID, CompanyID);
            }
        }

        /// <summary>
        /// Access is granted only when HasAccessToURL returns a count above zero. All three classes
        /// receive the same five arguments, so the company id applies on every database type.
        /// </summary>
        public bool HasAuthorizationToAccessToURL(int ApplicationID, int ModuleID, string USERNAME, string MenuURL, int CompanyID)
        {

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                SYSTEMS_MENUS_DAL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL();
                return SYSTEMS_MENUS_LIST.HasAccessToURL(ApplicationID, ModuleID, USERNAME, MenuURL, CompanyID) > 0;
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                SYSTEMS_MENUS_DAL_My_SQL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL_My_SQL();
                return SYSTEMS_MENUS_LIST.HasAccessToURL(ApplicationID, ModuleID, USERNAME, MenuURL, CompanyID) > 0;
            }
            else
            {
                SYSTEMS_MENUS_DAL_SQL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL_SQL();
                return SYSTEMS_MENUS_LIST.HasAccessToURL(ApplicationID, ModuleID, USERNAME, MenuURL, CompanyID) > 0;
            }
        }
        /// <summary>
        /// Static, and passes the nullable system, module, page and control menu ids through
        /// unchanged. The fallback SQL class is called without COM_ID.
        /// </summary>
        public static DataSet PrintControlsMenuSearch(int ApplicationID, int ApplicationMenuID, int? SystemMenuID, int? ModuleMenuID, int? PageMenuID, int? ControlMenuID,int COM_ID)
        {
           
                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                {
                    SYSTEMS_MENUS_DAL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL();
                    return SYSTEMS_MENUS_LIST.PrintControlsMenuSearch(ApplicationID, ApplicationMenuID, SystemMenuID, ModuleMenuID, PageMenuID, ControlMenuID, COM_ID);

                }
                else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
                {
                    SYSTEMS_MENUS_DAL_My_SQL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL_My_SQL();
                    return SYSTEMS_MENUS_LIST.PrintControlsMenuSearch(ApplicationID, ApplicationMenuID, SystemMenuID, ModuleMenuID, PageMenuID, ControlMenuID, COM_ID);

                }
                else 
                {
                    SYSTEMS_MENUS_DAL_SQL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL_SQL();
                    return SYSTEMS_MENUS_LIST.PrintControlsMenuSearch(ApplicationID, ApplicationMenuID, SystemMenuID, ModuleMenuID, PageMenuID, ControlMenuID);
                }
            
        }
        /// <summary>
        /// Static. Oracle goes to the Oracle class and every other type, the fallback SQL type
        /// included, goes to the MySql class, with all six arguments.
        /// </summary>
        public static DataSet LoadAuthorizedMenu(string strUserName, int? ApplicationID, int? intComID, int? MenuType, int? SystemMenuID, int intLang)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                SYSTEMS_MENUS_DAL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL();
                return SYSTEMS_MENUS_LIST.LoadAuthorizedMenu(strUserName, ApplicationID, intComID, MenuType, SystemMenuID, intLang);
            }
            else
            {
                SYSTEMS_MENUS_DAL_My_SQL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL_My_SQL();
                return SYSTEMS_MENUS_LIST.LoadAuthorizedMenu(strUserName, ApplicationID, intComID, MenuType, SystemMenuID, intLang);
            }

        }
        #endregion

        #region New Functions

        /// <summary>
        /// Creates an empty list for the instance GetSystemMenus overloads to fill.
        /// </summary>
        public SYSTEMS_MENUS_Collection()
        {
        }

        /// <summary>
        /// Loads every menu row during construction, replacing nothing because the list starts
        /// empty. A null COM_ID is passed on unchanged to the Oracle and MySql classes, while the
        /// fallback SQL class ignores it.
        /// </summary>
        public SYSTEMS_MENUS_Collection(int? COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                SYSTEMS_MENUS_DAL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL();
                FillList(SYSTEMS_MENUS_LIST.LoadAll(COM_ID));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                SYSTEMS_MENUS_DAL_My_SQL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL_My_SQL();
                FillList(SYSTEMS_MENUS_LIST.LoadAll(COM_ID));
            }
            else
            {
                SYSTEMS_MENUS_DAL_SQL SYSTEMS_MENUS_LIST = new SYSTEMS_MENUS_DAL_SQL();
                FillList(SYSTEMS_MENUS_LIST.LoadAll());
            }
        }

        #endregion

        #region New functions for Cloud Integration

        /// <summary>
        /// Uses the systems data-access classes rather than the menu ones and maps their rows with
        /// GetList, leaving this collection unchanged. Database types other than Oracle and MySql
        /// get an empty list rather than null.
        /// </summary>
        public List<SYSTEMS_MENUS> GetAuthSystemsByAppID(string userName, int companyId, int appId)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                SYSTEMS_DAL dal = new SYSTEMS_DAL();
                return GetList(dal.LoadSystemsByAppID(userName, companyId, appId));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SYSTEMS_DAL_My_SQL dbSystem = new Modules.DAL.DataBase.SYSTEMS_DAL_My_SQL();
                return GetList(dbSystem.LoadSystemsByAppID(userName, companyId, appId));
            }

            return new List<SYSTEMS_MENUS>();
        }

        /// <summary>
        /// Maps the authorized modules and forms under one system menu into a new list, leaving
        /// this collection unchanged. Database types other than Oracle and MySql get an empty list.
        /// </summary>
        public List<SYSTEMS_MENUS> GetAuthFormsBySystem(string userName, int companyId, int systemMenuId, int CAM_APP_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL dal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL();
                return GetList(dal.LoadAuthModulesAndForms(userName, companyId, systemMenuId, CAM_APP_ID));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL dbSystem = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL();
                return GetList(dbSystem.LoadAuthModulesAndForms(userName, companyId, systemMenuId, CAM_APP_ID));
            }
            return new List<SYSTEMS_MENUS>();
        }

        #endregion

        /// <summary>
        /// Clears first, so every fill replaces the list's contents rather than adding to them. The
        /// caller hands over the reader, and this method closes and disposes it.
        /// </summary>
        private void FillList(IDataReader _dtrDataReader)
        {
            Clear();
            // Read advances one row at a time. An empty result leaves the list cleared and empty.
            while (_dtrDataReader.Read())
            {
                // ID is the only column read without a DBNull check, so a row with a null ID makes
                // Convert.ToInt32 throw. Every column named in this loop must be present in the
                // result set.
                int iID = Convert.ToInt32(_dtrDataReader["ID"]);
                string strName = _dtrDataReader["NAME"] != DBNull.Value ? _dtrDataReader["NAME"].ToString() : string.Empty;
                string strName2 = _dtrDataReader["NAME2"] != DBNull.Value ? _dtrDataReader["NAME2"].ToString() : string.Empty;
                // A null MENU_ORDER or MENU_TYPE becomes 0, which cannot be told apart from a
                // stored 0 afterwards.
                int imenu_order = _dtrDataReader["MENU_ORDER"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["MENU_ORDER"]) : 0;
                int iMenu_Type = _dtrDataReader["MENU_TYPE"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["MENU_TYPE"]) : 0;
                string strURL = _dtrDataReader["URL"] != DBNull.Value ? _dtrDataReader["URL"].ToString() : string.Empty;
                // CAM_SMU_ID and CAM_FRM_CL_ID keep a database null as a null int? rather than 0.
                // A missing value therefore stays distinct from a stored 0, unlike CAM_APP_ID,
                // which maps a null to 0.
                int? iCAM_SMU_ID;
                if (_dtrDataReader["CAM_SMU_ID"] == DBNull.Value)
                    iCAM_SMU_ID = null;
                else
                    iCAM_SMU_ID = Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]);
                int iCAM_APP_ID = _dtrDataReader["CAM_APP_ID"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]) : 0;
                // The code columns become empty strings when null, so SYSTEMS_MENUS never receives
                // a null string from this mapping.
                string iCAM_SYS_CODE = _dtrDataReader["CAM_SYS_CODE"] != DBNull.Value ? _dtrDataReader["CAM_SYS_CODE"].ToString() : string.Empty;
                string iCAM_MOD_CODE = _dtrDataReader["CAM_MOD_CODE"] != DBNull.Value ? _dtrDataReader["CAM_MOD_CODE"].ToString() : string.Empty;
                string iCAM_FRM_CODE = _dtrDataReader["CAM_FRM_CODE"] != DBNull.Value ? _dtrDataReader["CAM_FRM_CODE"].ToString() : string.Empty;
                int? iCAM_FRM_CL_ID;
                if (_dtrDataReader["CAM_FRM_CL_ID"] == DBNull.Value)
                    iCAM_FRM_CL_ID = null;
                else
                    iCAM_FRM_CL_ID = Convert.ToInt32(_dtrDataReader["CAM_FRM_CL_ID"]);
                string iHelp_Page_URL = _dtrDataReader["HELP_PAGE_URL"] != DBNull.Value ? _dtrDataReader["HELP_PAGE_URL"].ToString() : string.Empty;

                // Arguments follow the SYSTEMS_MENUS constructor order: id, the two names, order,
                // type, URL, parent id, application id, the system, module and form codes, the
                // form id and the help URL.
                Add(new SYSTEMS_MENUS(iID, strName, strName2, imenu_order, iMenu_Type, strURL, iCAM_SMU_ID,
                                           iCAM_APP_ID, iCAM_SYS_CODE, iCAM_MOD_CODE, iCAM_FRM_CODE, iCAM_FRM_CL_ID, iHelp_Page_URL));
            }

            // Closing and disposing the reader here means callers must not read from it again
            // after FillList returns.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }

        /// <summary>
        /// Applies the same column mapping as FillList, but builds a new list that it returns,
        /// leaving this collection as it was. It also closes and disposes the reader it is given.
        /// </summary>
        private List<SYSTEMS_MENUS> GetList(IDataReader _dtrDataReader)
        {
            List<SYSTEMS_MENUS> systemMenus = new List<SYSTEMS_MENUS>();
            while (_dtrDataReader.Read())
            {
                // As in FillList, a null ID makes Convert.ToInt32 throw, and every column named
                // here must be in the result set.
                int iID = Convert.ToInt32(_dtrDataReader["ID"]);
                string strName = _dtrDataReader["NAME"] != DBNull.Value ? _dtrDataReader["NAME"].ToString() : string.Empty;
                string strName2 = _dtrDataReader["NAME2"] != DBNull.Value ? _dtrDataReader["NAME2"].ToString() : string.Empty;
                int imenu_order = _dtrDataReader["MENU_ORDER"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["MENU_ORDER"]) : 0;
                int iMenu_Type = _dtrDataReader["MENU_TYPE"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["MENU_TYPE"]) : 0;
                string strURL = _dtrDataReader["URL"] != DBNull.Value ? _dtrDataReader["URL"].ToString() : string.Empty;
                int? iCAM_SMU_ID;
                if (_dtrDataReader["CAM_SMU_ID"] == DBNull.Value)
                    iCAM_SMU_ID = null;
                else
                    iCAM_SMU_ID = Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]);
                int iCAM_APP_ID = _dtrDataReader["CAM_APP_ID"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]) : 0;
                string iCAM_SYS_CODE = _dtrDataReader["CAM_SYS_CODE"] != DBNull.Value ? _dtrDataReader["CAM_SYS_CODE"].ToString() : string.Empty;
                string iCAM_MOD_CODE = _dtrDataReader["CAM_MOD_CODE"] != DBNull.Value ? _dtrDataReader["CAM_MOD_CODE"].ToString() : string.Empty;
                string iCAM_FRM_CODE = _dtrDataReader["CAM_FRM_CODE"] != DBNull.Value ? _dtrDataReader["CAM_FRM_CODE"].ToString() : string.Empty;
                int? iCAM_FRM_CL_ID;
                if (_dtrDataReader["CAM_FRM_CL_ID"] == DBNull.Value)
                    iCAM_FRM_CL_ID = null;
                else
                    iCAM_FRM_CL_ID = Convert.ToInt32(_dtrDataReader["CAM_FRM_CL_ID"]);
                string iHelp_Page_URL = _dtrDataReader["HELP_PAGE_URL"] != DBNull.Value ? _dtrDataReader["HELP_PAGE_URL"].ToString() : string.Empty;

                systemMenus.Add(new SYSTEMS_MENUS(iID, strName, strName2, imenu_order, iMenu_Type, strURL, iCAM_SMU_ID,
                                           iCAM_APP_ID, iCAM_SYS_CODE, iCAM_MOD_CODE, iCAM_FRM_CODE, iCAM_FRM_CL_ID, iHelp_Page_URL));
            }
            // The reader is closed before the list is returned, so the returned objects hold only
            // copied field values and no open reader.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
            return systemMenus;
        }

        /// <summary>
        /// Appends the given items without clearing, unlike the reader overload of the same name.
        /// C# picks the overload by the static type of the argument.
        /// </summary>
        private void FillList(List<SYSTEMS_MENUS> lMenus)
        {
            foreach (SYSTEMS_MENUS sm in lMenus) this.Add(sm);
        }
    }
    #endregion
}
