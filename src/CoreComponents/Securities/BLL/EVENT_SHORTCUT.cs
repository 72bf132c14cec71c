/*
 * Stores a URL shortcut for a user together with two ids through the Oracle or MySQL data layer
 * chosen by the configured database type. It returns whatever string that layer gives back.
 */
using JalvoTro.BLL;
using CoreComponents.Securities.DAL;
using CoreComponents.Securities.DAL_MySQL;
using OBRITIX.Framework.Common;

namespace CoreComponents.Securities.BLL
{
    public class EVENT_SHORTCUT
    {
        private string _USERNAME;
        private int _CAM_SMU_ID;
        private int _CAM_APP_ID;
        private string _URL;
        public string USERNAME { get { return this._USERNAME; } set { this._USERNAME = value; } }
        public int CAM_SMU_ID { get { return this._CAM_SMU_ID; } set { this._CAM_SMU_ID = value; } }
        public int CAM_APP_ID { get { return this._CAM_APP_ID; } set { this._CAM_APP_ID = value; } }
        public string URL { get { return this._URL; } set { this._URL = value; } }
        /// <summary>
        /// The fields are passed in the order username, URL, then the two ids. For any database
        /// type other than Oracle or MySQL nothing is written and an empty string is returned.
        /// </summary>
        public string Insert()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                EVENT_SHORTCUT_DAL data = new EVENT_SHORTCUT_DAL();

                return data.Insert(this._USERNAME, this._URL, this._CAM_SMU_ID, this._CAM_APP_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                EVENT_SHORTCUT_DAL_My_SQL data = new EVENT_SHORTCUT_DAL_My_SQL();

                return data.Insert(this._USERNAME, this._URL, this._CAM_SMU_ID, this._CAM_APP_ID);
            }

            return string.Empty;
        }
    }
}
