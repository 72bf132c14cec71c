/*
 * Records a login made outside working hours by passing the username, login date and creator to
 * the Oracle data-access class. When any other database type is configured, Insert does nothing.
 */
using System;
using CoreComponents.Securities;
using CoreComponents.Securities.BLL;
using CoreComponents.Securities.DAL;
using CoreComponents;
using JalvoTro.BLL;
using JalvoTro.DAL;

namespace CoreComponents.Securities.BLL.Business
{
    public class OUTSIDE_WORKING_HOURS_LOG
    {
        public void Insert(string USERNAME, DateTime LOGIN_DATE, string CREATED_BY)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                CoreComponents.Securities.DAL.Business.OUTSIDE_WORKING_HOURS_LOG_DAL objOutsideWorkingHoursLog = new CoreComponents.Securities.DAL.Business.OUTSIDE_WORKING_HOURS_LOG_DAL();
                objOutsideWorkingHoursLog.Insert(USERNAME, LOGIN_DATE, CREATED_BY);
            }
        }
    }
}
