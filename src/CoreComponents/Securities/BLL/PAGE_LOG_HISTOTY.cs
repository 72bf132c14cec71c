/*
 * Passes page and control history queries to the data layer and returns the resulting DataSets
 * unchanged. Each method builds a new data-access object per call: the CoreComponents class when
 * the database type is Oracle, and the MySQL class otherwise. Nothing is stored between calls, so
 * the methods can be called in any order.
 */
using System;
using System.Data;
using JalvoTro.BLL;
using CoreComponents.Securities.DAL;



namespace CoreComponents.Securities.BLL
{
    public class PAGE_LOG_HISTOTY
    {

        #region Service Methods
        public DataSet GetPageSearch(String Form_ID, int CompanyID, string Sys_Code, int CAM_APP_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                PAGE_LOG_HISTORY_DAL _DAL = new PAGE_LOG_HISTORY_DAL();
                return (_DAL.LoadPageHistory(Form_ID, CompanyID, Sys_Code, CAM_APP_ID));
            }
            else
            {
                global::Securities.DAL.DataBase.PAGE_LOG_HISTORY_DAL_MySQL _DAL = new global::Securities.DAL.DataBase.PAGE_LOG_HISTORY_DAL_MySQL();
                return (_DAL.LoadPageHistory(Form_ID, CompanyID, Sys_Code, CAM_APP_ID));
            }
        }
        /// <summary>
        /// The argument order differs from GetPageSearch: the group ID comes first and the company
        /// ID third, and they are passed to LoadPageByRole in that order.
        /// </summary>
        public DataSet GetPageByRole(int GroupID, string Sys_Code, int CompanyID, int CAM_APP_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                PAGE_LOG_HISTORY_DAL _DAL = new PAGE_LOG_HISTORY_DAL();
                return _DAL.LoadPageByRole(GroupID, Sys_Code, CompanyID, CAM_APP_ID);
            }
            else
            {
                global::Securities.DAL.DataBase.PAGE_LOG_HISTORY_DAL_MySQL _DAL = new global::Securities.DAL.DataBase.PAGE_LOG_HISTORY_DAL_MySQL();
                return _DAL.LoadPageByRole(GroupID, Sys_Code, CompanyID, CAM_APP_ID);
            }
        }

        //Select All Pages On The History Table
        public DataSet GetPageHistory(String PageID,int CompanyID,int GROUP_ID)
        {
            // Looks up the history of one page ID, scoped by company and group.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                PAGE_LOG_HISTORY_DAL _DAL = new PAGE_LOG_HISTORY_DAL();
                return (_DAL.LoadHistoryPage(PageID,CompanyID,GROUP_ID));
            }
            else
            {
                global::Securities.DAL.DataBase.PAGE_LOG_HISTORY_DAL_MySQL _DAL = new global::Securities.DAL.DataBase.PAGE_LOG_HISTORY_DAL_MySQL();
                return (_DAL.LoadHistoryPage(PageID, CompanyID, GROUP_ID));
            }
        }

        //Select All Controls On The Page
        public DataSet GetPageControl(String FormCode, string UserName, int? Group_ID)
        {

            // Group_ID is nullable and is handed on unchanged, including when it is null.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                PAGE_LOG_HISTORY_DAL _DAL = new PAGE_LOG_HISTORY_DAL();
                return (_DAL.LoadControlsPage(FormCode, UserName, Group_ID));
            }
            else
            {
                global::Securities.DAL.DataBase.PAGE_LOG_HISTORY_DAL_MySQL _DAL = new global::Securities.DAL.DataBase.PAGE_LOG_HISTORY_DAL_MySQL();
                return (_DAL.LoadControlsPage(FormCode, UserName, Group_ID));
            }
        }

        //Select All Controls on Control History Table
        public DataSet GetHistoryControl(String CONTROL_ID, int com_id,int? Group_ID)
        {
            // Mirrors GetPageHistory at control level: a control ID and a company ID, with an
            // optional group passed on unchanged, even when null.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                PAGE_LOG_HISTORY_DAL _DAL = new PAGE_LOG_HISTORY_DAL();
                return (_DAL.LoadControlsHistory(CONTROL_ID, com_id, Group_ID));
            }
            else
            {
                global::Securities.DAL.DataBase.PAGE_LOG_HISTORY_DAL_MySQL _DAL = new global::Securities.DAL.DataBase.PAGE_LOG_HISTORY_DAL_MySQL();
                return (_DAL.LoadControlsHistory(CONTROL_ID, com_id, Group_ID));
            }
        }
        #endregion
    }
}
