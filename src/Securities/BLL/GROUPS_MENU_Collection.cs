/*
 * Links user groups to menus and applications: it loads GROUPS_MENU rows into the list, and
 * returns search results, a user's menu and access-menu tables straight from the data layer as a
 * DataSet or DataTable. Every method picks the Oracle, MySQL or fallback data-access class from
 * UtilitiesBLL.CurrentDBType at call time. The MySQL class comes from the
 * Organizations.DAL.DataBase namespace, not the imported Securities one. Only GetAllGroupMenu and
 * the company constructor change the list, both through FillList, which clears it, builds one
 * GROUPS_MENU per row and closes the reader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Securities.DAL.DataBase;

using JalvoTro.BLL;

namespace Securities.BLL
{
    /// <summary>
    /// Summary description for GROUPS_MENU_Collection
    /// </summary>
    public class GROUPS_MENU_Collection : List<GROUPS_MENU>
    {
        /// <summary>
        /// this Method is used for loading all App. for a specific user in the menubar
        /// </summary>
        public void GetAllGroupMenu(bool LoadAllData, int COM_ID)
        {
            // With LoadAllData false the method returns without clearing, so earlier contents
            // remain.
            if (LoadAllData)
            {


                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                {
                    GROUPS_MENU_DAL GroupFormDAL = new GROUPS_MENU_DAL();
                    FillList(GroupFormDAL.LoadAll(COM_ID));
                }
                else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
                {
                    // Written with its full namespace because this MySQL data class is in
                    // Organizations.DAL.DataBase, which has no using directive here.
                    Organizations.DAL.DataBase.GROUPS_MENU_DAL_MySQL GroupFormDAL = new Organizations.DAL.DataBase.GROUPS_MENU_DAL_MySQL();
                    FillList(GroupFormDAL.LoadAll(COM_ID));
                }
                else
                {
                    GROUPS_MENU_DAL_SQL GroupFormDAL = new GROUPS_MENU_DAL_SQL();
                    // The fallback LoadAll takes no company, so COM_ID does not reach this path.
                    FillList(GroupFormDAL.LoadAll());
                }

            }

        }

        /// <summary>
        /// Loading dataset based on some criteria
        /// </summary>
        /// <param name="intAppID"></param>
        /// <param name="intMenuID"></param>
        /// <param name="intGroupID"></param>
        /// <param name="CRG_COM_ID"></param>
        /// <returns></returns>
        public DataSet GetBySearch(int? intAppID, int? intMenuID, int? intGroupID, int? CRG_COM_ID)
        {
            // Any of the four criteria may be null; all three paths pass them to LoadBySearch in
            // the same order.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                GROUPS_MENU_DAL GroupMenuDAL = new GROUPS_MENU_DAL();
                return GroupMenuDAL.LoadBySearch(intAppID, intMenuID, intGroupID, CRG_COM_ID);

            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Organizations.DAL.DataBase.GROUPS_MENU_DAL_MySQL GroupMenuDAL = new Organizations.DAL.DataBase.GROUPS_MENU_DAL_MySQL();
                return GroupMenuDAL.LoadBySearch(intAppID, intMenuID, intGroupID, CRG_COM_ID);
            }
            else
            {
                GROUPS_MENU_DAL_SQL GroupMenuDAL = new GROUPS_MENU_DAL_SQL();
                return GroupMenuDAL.LoadBySearch(intAppID, intMenuID, intGroupID, CRG_COM_ID);
            }
        }

        /// <summary>
        /// Loading dataset for a specifict user based on some criterias(menu type)
        /// </summary>
        /// <param name="strUserName"></param>
        /// <param name="MenuType"></param>
        /// <returns></returns>
        public DataSet GetUserMenu(string strUserName, int? MenuType, int? iAppID, int COM_ID)
        {
            // MenuType and iAppID may be null, while COM_ID is required. All four reach
            // LoadUserMenu on every path, so here the fallback path does get the company.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                GROUPS_MENU_DAL GroupMenuDAL = new GROUPS_MENU_DAL();
                return GroupMenuDAL.LoadUserMenu(strUserName, MenuType, iAppID, COM_ID);

            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Organizations.DAL.DataBase.GROUPS_MENU_DAL_MySQL GroupMenuDAL = new Organizations.DAL.DataBase.GROUPS_MENU_DAL_MySQL();
                return GroupMenuDAL.LoadUserMenu(strUserName, MenuType, iAppID, COM_ID);
            }
            else
            {
                GROUPS_MENU_DAL_SQL GroupMenuDAL = new GROUPS_MENU_DAL_SQL();
                return GroupMenuDAL.LoadUserMenu(strUserName, MenuType, iAppID, COM_ID);
            }
            
        }

        /// <summary>
        /// Passes the required group id and menu type, with optional application, menu and company
        /// ids, to LOAD_ACCESS_MENU and returns its DataTable without changing the list.
        /// </summary>
        public DataTable LoadAllAccessMenu(int? CAM_APP_ID, int? CAM_SMU_ID, int CSR_GRP_ID, int MENU_TYPE, int? CRG_COM_ID, string UserName)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                GROUPS_MENU_DAL GroupAccessMenuDAL = new GROUPS_MENU_DAL();
                return GroupAccessMenuDAL.LOAD_ACCESS_MENU(CAM_APP_ID, CAM_SMU_ID, CSR_GRP_ID, MENU_TYPE, CRG_COM_ID, UserName);

            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Organizations.DAL.DataBase.GROUPS_MENU_DAL_MySQL GroupAccessMenuDAL = new Organizations.DAL.DataBase.GROUPS_MENU_DAL_MySQL();
                return GroupAccessMenuDAL.LOAD_ACCESS_MENU(CAM_APP_ID, CAM_SMU_ID, CSR_GRP_ID, MENU_TYPE, CRG_COM_ID, UserName);
            }
            else
            {
                GROUPS_MENU_DAL_SQL GroupAccessMenuDAL = new GROUPS_MENU_DAL_SQL();
                // UserName is dropped here; the fallback LOAD_ACCESS_MENU receives only the first
                // five arguments.
                return GroupAccessMenuDAL.LOAD_ACCESS_MENU(CAM_APP_ID, CAM_SMU_ID, CSR_GRP_ID, MENU_TYPE, CRG_COM_ID);
            }

        }

        /// <summary>
        /// Takes a template id instead of a group or company and has no user name; the same four
        /// arguments go to LOAD_ACCESS_CLOUD_MENU on every path.
        /// </summary>
        public DataTable LOAD_ACCESS_MENU_CLOUD(int? CAM_APP_ID, int? CAM_SMU_ID, int CAM_TEMPLATE_ID, int MENU_TYPE)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                GROUPS_MENU_DAL GroupAccessMenuDAL = new GROUPS_MENU_DAL();
                return GroupAccessMenuDAL.LOAD_ACCESS_CLOUD_MENU(CAM_APP_ID, CAM_SMU_ID, CAM_TEMPLATE_ID, MENU_TYPE);

            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Organizations.DAL.DataBase.GROUPS_MENU_DAL_MySQL GroupAccessMenuDAL = new Organizations.DAL.DataBase.GROUPS_MENU_DAL_MySQL();
                return GroupAccessMenuDAL.LOAD_ACCESS_CLOUD_MENU(CAM_APP_ID, CAM_SMU_ID, CAM_TEMPLATE_ID, MENU_TYPE);
            }
            else
            {
                GROUPS_MENU_DAL_SQL GroupAccessMenuDAL = new GROUPS_MENU_DAL_SQL();
                return GroupAccessMenuDAL.LOAD_ACCESS_CLOUD_MENU(CAM_APP_ID, CAM_SMU_ID, CAM_TEMPLATE_ID, MENU_TYPE);
            }

        }

        #region Constructors

        /// <summary>
        ///loading all records,calling the FillCollection method
        /// </summary>
        public GROUPS_MENU_Collection(int COM_ID) : base()
        {
            // Does the same loading as GetAllGroupMenu with LoadAllData true, but runs it during
            // construction.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                GROUPS_MENU_DAL GroupFormDAL = new GROUPS_MENU_DAL();
                FillList(GroupFormDAL.LoadAll(COM_ID));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Organizations.DAL.DataBase.GROUPS_MENU_DAL_MySQL GroupFormDAL = new Organizations.DAL.DataBase.GROUPS_MENU_DAL_MySQL();
                FillList(GroupFormDAL.LoadAll(COM_ID));
            }
            else
            {
                GROUPS_MENU_DAL_SQL GroupFormDAL = new GROUPS_MENU_DAL_SQL();
                // COM_ID is not used on this path, since this LoadAll takes no arguments.
                FillList(GroupFormDAL.LoadAll());
            }
        }

        /// <summary>
        /// Constructor Method
        /// </summary>
        public GROUPS_MENU_Collection()
            : base()
        { 
        
        }

        #endregion

        /// <summary>
        /// This method is used to filling the collectins with data
        /// </summary>
        private void FillList(IDataReader _dtrDataReader)
        {
            // Clear before reading so that this load replaces the list instead of extending it.
            Clear();
            while (_dtrDataReader.Read())
            {
                // The first four columns are read as non-null integers; a DBNull in any of them
                // throws from Convert.ToInt32. A NULL company becomes null.
                int _ID_Menu = Convert.ToInt32(_dtrDataReader["ID"]);
                int _CSR_GRP_ID = Convert.ToInt32(_dtrDataReader["CSR_GRP_ID"]);
                int _CAM_SMU_ID = Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]);
                int _CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                // A NULL company is kept as null instead of becoming 0, so a missing company stays
                // distinct from id 0.
                int? _CRG_COM_ID = (_dtrDataReader["CRG_COM_ID"] == DBNull.Value ? (int?)null : Convert.ToInt32(_dtrDataReader["CRG_COM_ID"])); 

                // Values are passed in the order ID, CSR_GRP_ID, CAM_SMU_ID, CAM_APP_ID,
                // CRG_COM_ID; keep this order to match the GROUPS_MENU constructor.
                Add(new GROUPS_MENU(_ID_Menu, _CSR_GRP_ID, _CAM_SMU_ID, _CAM_APP_ID, _CRG_COM_ID));

            }
            // Closing and disposing here uses up the reader, so each load needs a fresh one from
            // the data layer.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }
    }///End Class
}
