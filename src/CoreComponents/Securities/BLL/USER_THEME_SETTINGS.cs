/*
 * Reads and saves one user's theme settings, always keyed by USERNAME. Each call chooses
 * USER_THEME_SETTINGS_DAL for Oracle, and the MySQL data class for any other database type. Update
 * writes a single code and value pair. The three load methods read through ref parameters into
 * local variables or new lists, then return them as the small holder classes declared at the end
 * of the file. USERNAME must be set before any method is called, since every call passes it.
 */
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Web.Security;
using System.Security;
using System.DirectoryServices;
using System.Web;
using CoreComponents.Securities.DAL;
using CoreComponents.Securities.DAL_SQL;
using CoreComponents.Securities.DAL_MySQL;
using JalvoTro.BLL;

namespace CoreComponents.Securities.BLL
{
    public class USER_THEME_SETTINGS
    {
        public string USERNAME { get; set; }
        public string CAM_THEME_SETTING_CODE { get; set; }
        public string VALUE { get; set; }

        /// <summary>
        /// Sends one setting, CAM_THEME_SETTING_CODE with VALUE, for USERNAME; the other settings
        /// are untouched by this call.
        /// </summary>
        public void Update()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USER_THEME_SETTINGS_DAL theDAL = new USER_THEME_SETTINGS_DAL();
                theDAL.Update(USERNAME, CAM_THEME_SETTING_CODE, VALUE);
            }
            else
            {
                USER_THEME_SETTINGS_DAL_MySQL theDAL = new USER_THEME_SETTINGS_DAL_MySQL();
                theDAL.Update(USERNAME, CAM_THEME_SETTING_CODE, VALUE);
            }
        }

        /// <summary>
        /// The three colours start as empty strings, so any colour the data class leaves unset
        /// comes back empty in the result. After the branch, the ref results are copied into a new
        /// LAYOUT_COLORS.
        /// </summary>
        public LAYOUT_COLORS LoadLayoutColors()
        {
            string TOP_MENU_COLOR = "";
            string SIDE_MENU_COLOR = "";
            string BACKGROUND_COLOR = "";
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USER_THEME_SETTINGS_DAL theDAL = new USER_THEME_SETTINGS_DAL();
                theDAL.LoadLayoutColors(USERNAME, ref TOP_MENU_COLOR, ref SIDE_MENU_COLOR, ref BACKGROUND_COLOR);
            }
            else
            {
                USER_THEME_SETTINGS_DAL_MySQL theDAL = new USER_THEME_SETTINGS_DAL_MySQL();
                theDAL.LoadLayoutColors(USERNAME, ref TOP_MENU_COLOR, ref SIDE_MENU_COLOR, ref BACKGROUND_COLOR);
            }

            LAYOUT_COLORS theLAYOUT_COLORS = new LAYOUT_COLORS()
            {
                TOP_MENU_COLOR = TOP_MENU_COLOR,
                SIDE_MENU_COLOR = SIDE_MENU_COLOR,
                BACKGROUND_COLOR = BACKGROUND_COLOR
            };

            return theLAYOUT_COLORS;
        }

        /// <summary>
        /// Creates a new list on each call and returns whatever the data class leaves in the ref
        /// parameter.
        /// </summary>
        public List<LAYOUT_SETTINGS> LoadLayoutSettings()
        {
            List<LAYOUT_SETTINGS> theLayoutSettingsList = new List<LAYOUT_SETTINGS>();
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USER_THEME_SETTINGS_DAL theDAL = new USER_THEME_SETTINGS_DAL();

                theDAL.LoadLayoutSettings(USERNAME, ref theLayoutSettingsList);
            }
            else
            {
                USER_THEME_SETTINGS_DAL_MySQL theDAL = new USER_THEME_SETTINGS_DAL_MySQL();

                theDAL.LoadLayoutSettings(USERNAME, ref theLayoutSettingsList);
            }

            return theLayoutSettingsList;
        }

        /// <summary>
        /// Fills a new list on each call. Each skin carries the same three colour fields as
        /// LAYOUT_COLORS, plus its own CODE and NAME.
        /// </summary>
        public List<LAYOUT_SKINS> LoadLayoutSkins()
        {
            List<LAYOUT_SKINS> theLayoutSkinsList = new List<LAYOUT_SKINS>();
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USER_THEME_SETTINGS_DAL theDAL = new USER_THEME_SETTINGS_DAL();
                theDAL.LoadLayoutSkins(USERNAME, ref theLayoutSkinsList);
            }
            else
            {
                USER_THEME_SETTINGS_DAL_MySQL theDAL = new USER_THEME_SETTINGS_DAL_MySQL();
                theDAL.LoadLayoutSkins(USERNAME, ref theLayoutSkinsList);
            }

            return theLayoutSkinsList;
        }
    }

    /// <summary>
    /// Plain holder returned by LoadLayoutColors, with no behaviour of its own.
    /// </summary>
    public class LAYOUT_COLORS
    {
        public string TOP_MENU_COLOR { get; set; }
        public string SIDE_MENU_COLOR { get; set; }
        public string BACKGROUND_COLOR { get; set; }
    }

    /// <summary>
    /// One entry in the list returned by LoadLayoutSettings.
    /// </summary>
    public class LAYOUT_SETTINGS
    {
        public string NAME { get; set; }
        public string CODE { get; set; }
        public string VALUE { get; set; }
    }
    
    /// <summary>
    /// One entry in the list returned by LoadLayoutSkins.
    /// </summary>
    public class LAYOUT_SKINS
    {
        public string CODE { get; set; }
        public string NAME { get; set; }
        public string TOP_MENU_COLOR { get; set; }
        public string SIDE_MENU_COLOR { get; set; }
        public string BACKGROUND_COLOR { get; set; }
    }
}
