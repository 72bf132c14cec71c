/*
 * Builds lists of REPORTS objects from database rows, choosing the data-access class from
 * UtilitiesBLL.CurrentDBType: REPORTS_DAL for Oracle, REPORTS_DAL_My_SQL for MySql, and
 * REPORTS_DAL_SQL for any other value where an else branch exists. Each constructor or loader runs
 * one DAL query and passes the returned IDataReader to FillList or FillListReportType. Those
 * methods clear the list, turn each row into a REPORTS, then close and dispose the reader. On the
 * REPORTS_DAL_SQL branch fewer arguments reach the query, and the company id is always among those
 * left out. SearchReports returns a DataSet and builds no collection.
 */
using System;
using System.Collections.Generic;
using JalvoTro.BLL;
using Modules.DAL.DataBase;
using System.Data;
using JalvoTro.DAL;

namespace Modules.BLL
{
    /// <summary>
    /// The collection is itself the result, since it derives from List&lt;REPORTS&gt;; callers read
    /// the items directly after construction or after calling getReport.
    /// </summary>
    public class REPORTS_Collection : List<REPORTS>
    {
        /// <summary>
        /// Loads the reports under one report menu. On the REPORTS_DAL_SQL branch only
        /// intReportMenueID reaches the query, so REP_NAME, CODE, CAM_APP_ID, CAM_SYS_CODE and
        /// COM_ID have no effect there.
        /// </summary>
        public REPORTS_Collection(int? intReportMenueID, string REP_NAME, string CODE, int? CAM_APP_ID, string CAM_SYS_CODE, int COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REPORTS_DAL oREPORTS_DAL = new REPORTS_DAL();
                FillList(oREPORTS_DAL.LoadByRepMenueID(intReportMenueID, REP_NAME, CODE, CAM_APP_ID, CAM_SYS_CODE, COM_ID));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                REPORTS_DAL_My_SQL oREPORTS_DAL = new REPORTS_DAL_My_SQL();
                FillList(oREPORTS_DAL.LoadByRepMenueID(intReportMenueID, REP_NAME, CODE, CAM_APP_ID, CAM_SYS_CODE, COM_ID));
            }
            else
            {
                REPORTS_DAL_SQL oREPORTS_DAL = new REPORTS_DAL_SQL();
                FillList(oREPORTS_DAL.LoadByRepMenueID(intReportMenueID));
            }
        }


        /// <summary>
        /// Refills this instance, and the fill method clears it first, so earlier contents are
        /// replaced. The Oracle and MySql branches use FillListReportType, so their rows must
        /// include REPORT_TYPE and REPORT_TYPE_DESC. The remaining branch uses FillList and passes
        /// neither USERNAME, CompanyID nor ReportType, so its items carry no type fields.
        /// </summary>
        public void getReport(int ApplicationID, string SystemCode, int? ReportMenuID, string Name, string Code, string USERNAME, int CompanyID, int? ReportType=null)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REPORTS_DAL oREPORTS_DAL = new REPORTS_DAL();
                FillListReportType(oREPORTS_DAL.LOAD_BY_CRITERIA(ApplicationID, SystemCode, ReportMenuID, Name, Code, USERNAME, CompanyID, ReportType));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                REPORTS_DAL_My_SQL oREPORTS_DAL = new REPORTS_DAL_My_SQL();
                FillListReportType(oREPORTS_DAL.LOAD_BY_CRITERIA(ApplicationID, SystemCode, ReportMenuID, Name, Code, USERNAME, CompanyID, ReportType));
            }
            else
            {
                REPORTS_DAL_SQL oREPORTS_DAL = new REPORTS_DAL_SQL();
                FillList(oREPORTS_DAL.LOAD_BY_CRITERIA(ApplicationID, SystemCode, ReportMenuID, Name, Code, CompanyID));
            }
        }

        /// <summary>
        /// Only the Oracle and MySql types run a query; for any other CurrentDBType no branch
        /// matches and the collection stays empty. LoadAllReports is not read in this body.
        /// </summary>
        public REPORTS_Collection(int ApplicationID, string SystemCode, int? ReportMenuID, string Name, string Code, string USERNAME, int CompanyID,bool LoadAllReports)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REPORTS_DAL oREPORTS_DAL = new REPORTS_DAL();
                FillList(oREPORTS_DAL.LOAD_REPORTS(ApplicationID, SystemCode, ReportMenuID, Name, Code, USERNAME, CompanyID));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                REPORTS_DAL_My_SQL oREPORTS_DAL = new REPORTS_DAL_My_SQL();
                FillList(oREPORTS_DAL.LOAD_REPORTS(ApplicationID, SystemCode, ReportMenuID, Name, Code, USERNAME, CompanyID));
            }
            
        }

        /// <summary>
        /// Looks reports up by name, second name and code within an application, system and menu;
        /// the REPORTS_DAL_SQL branch does not pass COM_ID.
        /// </summary>
        public REPORTS_Collection(string Name,string Name2, string Code, int? App_ID, string Sys_CODE, int? Menu_ID, int COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REPORTS_DAL oREPORTS_DAL = new REPORTS_DAL();
                FillList(oREPORTS_DAL.LOAD_BY_CODE(Name, Name2, Code, App_ID, Sys_CODE, Menu_ID, COM_ID));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                REPORTS_DAL_My_SQL oREPORTS_DAL = new REPORTS_DAL_My_SQL();
                FillList(oREPORTS_DAL.LOAD_BY_CODE(Name, Name2, Code, App_ID, Sys_CODE, Menu_ID, COM_ID));
            }
            else
            {
                REPORTS_DAL_SQL oREPORTS_DAL = new REPORTS_DAL_SQL();
                FillList(oREPORTS_DAL.LOAD_BY_CODE(Name, Name2, Code, App_ID, Sys_CODE, Menu_ID));
            }
        }
        /// <summary>
        /// The parameter types (int, int, string, int) separate this overload from the three-int
        /// one below, so the string ReportCode selects it. The REPORTS_DAL_SQL branch does not pass
        /// COM_ID.
        /// </summary>
        public REPORTS_Collection(int GroupID, int ReportMenuID, string ReportCode, int COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REPORTS_DAL oREPORTS_DAL = new REPORTS_DAL();
                FillList(oREPORTS_DAL.LoadUnAuthorizedReports(GroupID, ReportMenuID, ReportCode, COM_ID));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                REPORTS_DAL_My_SQL oREPORTS_DAL = new REPORTS_DAL_My_SQL();
                FillList(oREPORTS_DAL.LoadUnAuthorizedReports(GroupID, ReportMenuID, ReportCode, COM_ID));
            }
            else
            {
                REPORTS_DAL_SQL oREPORTS_DAL = new REPORTS_DAL_SQL();
                FillList(oREPORTS_DAL.LoadUnAuthorizedReports(GroupID, ReportMenuID, ReportCode));
            }
        }
        /// <summary>
        /// A call with three int arguments resolves to this overload. As in the LoadAllReports
        /// constructor, only the Oracle and MySql types are handled, and any other type leaves the
        /// list empty.
        /// </summary>
        public REPORTS_Collection(int TemplateID, int ReportMenuID, int COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REPORTS_DAL oREPORTS_DAL = new REPORTS_DAL();
                FillList(oREPORTS_DAL.LoadUnAuthorizedReportsCloud(TemplateID, ReportMenuID, COM_ID));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                REPORTS_DAL_My_SQL oREPORTS_DAL = new REPORTS_DAL_My_SQL();
                FillList(oREPORTS_DAL.LoadUnAuthorizedReportsCloud(TemplateID, ReportMenuID, COM_ID));
            }
        }
        /// <summary>
        /// Static, so no collection is needed. It returns the DAL's DataSet unchanged, without
        /// mapping rows to REPORTS, and the REPORTS_DAL_SQL branch does not pass COM_ID.
        /// </summary>
        public static DataSet SearchReports(int ApplicationID, int? ReportMenuID, string ReportCode, int COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REPORTS_DAL oREPORTS_DAL = new REPORTS_DAL();
                return oREPORTS_DAL.SearchReports(ApplicationID, ReportMenuID, ReportCode, COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                REPORTS_DAL_My_SQL oREPORTS_DAL = new REPORTS_DAL_My_SQL();
                return oREPORTS_DAL.SearchReports(ApplicationID, ReportMenuID, ReportCode, COM_ID);
            }
            else
            {
                REPORTS_DAL_SQL oREPORTS_DAL = new REPORTS_DAL_SQL();
                return oREPORTS_DAL.SearchReports(ApplicationID, ReportMenuID, ReportCode);
            }
        }
        /// <summary>
        /// Gives an empty instance on which getReport can then be called.
        /// </summary>
        public REPORTS_Collection()
        {

        }
        /// <summary>
        /// Clears the list, then reads the reader forward once. CODE and REPORT_NAME use ToString,
        /// so a NULL becomes an empty string. REPORT_ORDER and CAM_RMU_ID go through
        /// Convert.ToInt32, which throws on DBNull, so those columns must be non-null.
        /// </summary>
        void FillList(IDataReader _dtrDataReader)
        {
            this.Clear();
            while (_dtrDataReader.Read())
            {
                String strCode = _dtrDataReader["CODE"].ToString();
                String strReportName = _dtrDataReader["REPORT_NAME"].ToString();
                // A NULL second name or description becomes string.Empty rather than null.
                String strReportName2 = _dtrDataReader["REPORT_NAME2"] != DBNull.Value ? _dtrDataReader["REPORT_NAME2"].ToString() : string.Empty;
                Int32 intReportOrder = Convert.ToInt32(_dtrDataReader["REPORT_ORDER"]);
                Int32 intReportMenueID = Convert.ToInt32(_dtrDataReader["CAM_RMU_ID"]);
                string Description = _dtrDataReader["DESCRIPTION"] != System.DBNull.Value ? _dtrDataReader["DESCRIPTION"].ToString() : string.Empty;
                this.Add(new REPORTS(strCode, strReportName, strReportName2, intReportOrder, intReportMenueID, Description));
            }
            // The reader is closed and disposed here; the caller must not use it afterwards.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }
        /// <summary>
        /// Maps the same columns as FillList, and the rules for NULLs are the same. It also reads
        /// REPORT_TYPE, which must be non-null, and REPORT_TYPE_DESC, where a NULL gives an empty
        /// string. It uses the eight-argument REPORTS constructor.
        /// </summary>
        void FillListReportType(IDataReader _dtrDataReader)
        {
            this.Clear();
            while (_dtrDataReader.Read())
            {
                String strCode = _dtrDataReader["CODE"].ToString();
                String strReportName = _dtrDataReader["REPORT_NAME"].ToString();
                String strReportName2 = _dtrDataReader["REPORT_NAME2"] != DBNull.Value ? _dtrDataReader["REPORT_NAME2"].ToString() : string.Empty;
                Int32 intReportOrder = Convert.ToInt32(_dtrDataReader["REPORT_ORDER"]);
                Int32 intReportMenueID = Convert.ToInt32(_dtrDataReader["CAM_RMU_ID"]);
                string Description = _dtrDataReader["DESCRIPTION"] != System.DBNull.Value ? _dtrDataReader["DESCRIPTION"].ToString() : string.Empty;

                Int32 ReportType = Convert.ToInt32(_dtrDataReader["REPORT_TYPE"]);
                string ReportTypeDesc = _dtrDataReader["REPORT_TYPE_DESC"] != System.DBNull.Value ? _dtrDataReader["REPORT_TYPE_DESC"].ToString() : string.Empty;
                this.Add(new REPORTS(strCode, strReportName, strReportName2, intReportOrder, intReportMenueID, Description,ReportType,ReportTypeDesc));
            }
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }
    }
}
