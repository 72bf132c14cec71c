/*
 * Stores one user's default-page choice as a username plus two optional ids. Update and Delete
 * read the private fields, so the properties must be set before either is called. Each call picks
 * the Oracle or MySQL data class from UtilitiesBLL.CurrentDBType. GetCompanyImage is static and
 * reads through the Oracle data class directly.
 */
using System.Data;
using JalvoTro.BLL;
using CoreComponents.Securities.DAL;
using CoreComponents.Securities.DAL_MySQL;
using CoreComponents.Securities.DAL_SQL;
using OBRITIX.Framework.Common;

namespace CoreComponents.Securities.BLL
{
    public class DefaultPage
    {
        private string _USERNAME;
        /// <summary>
        /// Nullable, so a default page can be saved with either id unset; the null is handed to the
        /// data class unchanged.
        /// </summary>
        private int? _DEFAULT_PAGE_SMU_ID;
        private int? _DEFAULT_PAGE_APP_ID;
        
        public string USERNAME 
        { 
            get { return this._USERNAME; } 
            set { this._USERNAME = value; } 
        }

        public int? DEFAULT_PAGE_SMU_ID
        {
            get { return this._DEFAULT_PAGE_SMU_ID; }
            set { this._DEFAULT_PAGE_SMU_ID = value; }
        }
        public int? DEFAULT_PAGE_APP_ID
        {
            get { return this._DEFAULT_PAGE_APP_ID; }
            set { this._DEFAULT_PAGE_APP_ID = value; }
        }

        /// <summary>
        /// All three fields go to the data class for the configured database type. The type is read
        /// on every call, so changing it between calls changes where the row is written.
        /// </summary>
        public void Update()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                DEFAULT_PAGE_DAL data = new DEFAULT_PAGE_DAL();
                data.Update(_USERNAME, _DEFAULT_PAGE_SMU_ID, _DEFAULT_PAGE_APP_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                DEFAULT_PAGE_DAL_MySQL data=new DEFAULT_PAGE_DAL_MySQL ();
                data.Update (_USERNAME, _DEFAULT_PAGE_SMU_ID, _DEFAULT_PAGE_APP_ID);
            }
            else
            {
                EXTRA_USERS_SQL data = new EXTRA_USERS_SQL(); 
            }
        }

        /// <summary>
        /// Only the username is passed, so the delete is keyed by user alone and the two page ids
        /// play no part.
        /// </summary>
        public void Delete()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                DEFAULT_PAGE_DAL data = new DEFAULT_PAGE_DAL();
                data.Delete(_USERNAME);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                DEFAULT_PAGE_DAL_MySQL data = new DEFAULT_PAGE_DAL_MySQL();
                data.Delete(_USERNAME);
            }
            else
            {
                EXTRA_USERS_SQL data = new EXTRA_USERS_SQL();
            }
        }

        /// <summary>
        /// Does not consult CurrentDBType, so it goes through the Oracle data class whatever
        /// database is configured.
        /// </summary>
        public static DataTable GetCompanyImage(string USERNAME)
        {
            DEFAULT_PAGE_DAL data = new DEFAULT_PAGE_DAL();
            return data.LoadDefualtPage(USERNAME);
        }
    }
}
