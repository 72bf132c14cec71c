/*
 * Returns user login-history and role-history results as DataSets. Each method sends its arguments
 * straight to USERS_LOG_HISTORY_DAL when UtilitiesBLL.CurrentDBType is Oracle and to the MySQL
 * class for any other type. The class holds no state, so one instance can serve any number of
 * calls in any order.
 */
namespace CoreComponents.Securities.BLL
{
    using CoreComponents.Securities.BLL.Collections;
    using CoreComponents.Securities.DAL;
    using CoreComponents.Securities.DAL_MySQL;
    using CoreComponents.Securities.DAL_SQL;
    using global::Securities.DAL.DataBase;
    using System.Data;
    using JalvoTro.BLL;
    public class USERS_LOG_HISTORY
    {
        // Methods
        public DataSet GetUsersSearch(string Username, string LoginUserName, string Name, int? CompanyID, int PageSize, int PageNo, out int TotalCount)
        {
            // CompanyID may be null and is passed on unchanged. PageSize and PageNo select one
            // page of results, and TotalCount is assigned by whichever data-access call runs.
            if (UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                USERS_LOG_HISTORY_DAL users_log_historyDal = new USERS_LOG_HISTORY_DAL();
                return users_log_historyDal.LoadBySearch(Username, LoginUserName, Name, CompanyID, PageSize, PageNo, out TotalCount);
            }
            USERS_LOG_HISTORY_DAL_MySQL users_log_historyDalMySql = new USERS_LOG_HISTORY_DAL_MySQL();
            return users_log_historyDalMySql.LoadBySearch(Username, LoginUserName, Name, CompanyID, PageSize, PageNo, out TotalCount);
        }
        public DataSet GetUsersHistory(string Username)
        {
            if (UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                USERS_LOG_HISTORY_DAL users_log_historyDal = new USERS_LOG_HISTORY_DAL();
                return users_log_historyDal.LoadByUserName(Username);
            }
            USERS_LOG_HISTORY_DAL_MySQL users_log_historyDalMySql = new USERS_LOG_HISTORY_DAL_MySQL();
            return users_log_historyDalMySql.LoadByUserName(Username);
        }
        /// <summary>
        /// Unlike GetUsersHistory, this passes CompanyID as well as Username to the data-access
        /// call.
        /// </summary>
        public DataSet GetRoleHistory(string Username, int CompanyID)
        {
            if (UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                USERS_LOG_HISTORY_DAL users_log_historyDal = new USERS_LOG_HISTORY_DAL();
                return users_log_historyDal.LoadHistoryRole(Username, CompanyID);
            }
            USERS_LOG_HISTORY_DAL_MySQL users_log_historyDalMySql = new USERS_LOG_HISTORY_DAL_MySQL();
            return users_log_historyDalMySql.LoadHistoryRole(Username, CompanyID);
        }
    }
}
