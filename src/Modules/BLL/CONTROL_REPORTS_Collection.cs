/*
 * A list of CONTROL_REPORTS objects with two queries against the report-control data. Search is
 * static and returns a DataSet straight from the data-access layer without touching any list.
 * getReportControls replaces this list's contents by streaming an IDataReader through FillList.
 * Both choose their data-access class from UtilitiesBLL.CurrentDBType at the moment they run.
 */
using System;
using System.Data;
namespace Modules.BLL
{
	public class CONTROL_REPORTS_Collection : System.Collections.Generic.List<CONTROL_REPORTS>
	{
        /// <summary>
        /// The branches take different arguments: the Oracle and MySql calls receive COM_ID, but
        /// the CONTROL_REPORTS_DAL_SQL call takes only the seven search values. The nullable menu
        /// ids are forwarded as given, null included.
        /// </summary>
        public static DataSet Search(int ApplicationID, int? SystemMenuID, int? ModuleMenuID, int? PageMenuID, int? ControlMenuID, int? ReportMenuID, string ReportCode, int COM_ID)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.CONTROL_REPORTS_DAL objAction = new Modules.DAL.DataBase.CONTROL_REPORTS_DAL();
                return objAction.Search(ApplicationID, SystemMenuID, ModuleMenuID, PageMenuID, ControlMenuID, ReportMenuID, ReportCode, COM_ID);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.CONTROL_REPORTS_DAL_My_SQL objAction = new Modules.DAL.DataBase.CONTROL_REPORTS_DAL_My_SQL();
                return objAction.Search(ApplicationID, SystemMenuID, ModuleMenuID, PageMenuID, ControlMenuID, ReportMenuID, ReportCode, COM_ID);
            }
            else
            {
                Modules.DAL.DataBase.CONTROL_REPORTS_DAL_SQL objAction = new Modules.DAL.DataBase.CONTROL_REPORTS_DAL_SQL();
                return objAction.Search(ApplicationID, SystemMenuID, ModuleMenuID, PageMenuID, ControlMenuID, ReportMenuID, ReportCode);
            }
        }
        
        /// <summary>
        /// There are only two paths here. Oracle uses CONTROL_REPORTS_DAL, and every other database
        /// type uses CONTROL_REPORTS_DAL_My_SQL.
        /// </summary>
        public void getReportControls(int ApplicationID, int PageMenuID, string ServerControlID, int COM_ID)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.CONTROL_REPORTS_DAL objAction = new Modules.DAL.DataBase.CONTROL_REPORTS_DAL();
                FillList(objAction.GetServerControlReports(ApplicationID, PageMenuID, ServerControlID, COM_ID));
            }
            else
            {
                Modules.DAL.DataBase.CONTROL_REPORTS_DAL_My_SQL objAction = new Modules.DAL.DataBase.CONTROL_REPORTS_DAL_My_SQL();
                FillList(objAction.GetServerControlReports(ApplicationID, PageMenuID, ServerControlID, COM_ID));
            }
        }
        
        public CONTROL_REPORTS_Collection()
        {
        }

        // Private utility method for populating this collection 
        // from an open DataReader
        private void FillList(IDataReader _dtrDataReader)
        {
            // Clearing first makes each fill replace earlier results instead of adding to them.
            this.Clear();
            while (_dtrDataReader.Read())
            {
                string strCAM_RPT_CODE = _dtrDataReader["CAM_RPT_CODE"].ToString();
                // Convert.ToInt32 throws on DBNull, so CAM_SMU_ID and CAM_APP_ID must be non-null
                // in every row.
                int intCAM_SMU_ID = Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]);
                int intCAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                this.Add(new CONTROL_REPORTS(strCAM_RPT_CODE, intCAM_SMU_ID, intCAM_APP_ID));
            }
            // FillList takes over the reader and closes and disposes it after the last row, so
            // callers must not read from it afterwards.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }
	}
}
