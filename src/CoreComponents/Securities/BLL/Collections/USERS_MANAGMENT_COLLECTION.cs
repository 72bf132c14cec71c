/*
 * Runs a user search and returns the result as a DataSet from the data-access class chosen by
 * UtilitiesBLL.CurrentDBType. The class derives from List<EXTRAUSERS>, but GetUsersSearch neither
 * reads nor fills that list.
 */
namespace CoreComponents.Securities.BLL.Collections
{
    using CoreComponents.Securities.BLL;
    using CoreComponents.Securities.DAL;
    using CoreComponents.Securities.DAL_MySQL;
    using CoreComponents.Securities.DAL_SQL;
    using System.Collections.Generic;
    using System.Data;
    using JalvoTro.BLL;
    public class USERS_MANAGMENT_COLLECTION : List<EXTRAUSERS>
    {
        // Methods
        public DataSet GetUsersSearch(string LoginUserName, string Username, string Name, int Com_ID)
        {
            if (UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                EXTRA_USER_DAL extraUserDal = new EXTRA_USER_DAL();
                return extraUserDal.LoadBySearch(LoginUserName, Username, Name, Com_ID);
            }
            if (UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                EXTRA_USERS_MySQL extraUsersMySql = new EXTRA_USERS_MySQL();
                return extraUsersMySql.LoadBySearch(LoginUserName, Username, Name, Com_ID);
            }
            // Any type other than Oracle or MySql lands here. This overload takes only the first
            // three arguments, so Com_ID plays no part in this search.
            EXTRA_USERS_SQL extraUsersSql = new EXTRA_USERS_SQL();
            return extraUsersSql.LoadBySearch(LoginUserName, Username, Name);
        }
    }
}
