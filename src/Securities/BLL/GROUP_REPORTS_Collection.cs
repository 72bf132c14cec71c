/*
 * Works with rows that pair a group (CSR_GRP_ID) with a report code (CAM_RPT_CODE). It loads them
 * into the list as GROUP_REPORTS objects and returns search and per-user results as DataSets. Each
 * method reads UtilitiesBLL.CurrentDBType when called and creates an Oracle, MySQL or fallback
 * data-access object for that one call. GetRPTBuilderBysearch and SearchBy have only two branches,
 * so every type except Oracle goes to the MySQL class there. Loading goes through FillList, which
 * clears the list, adds one object per row and closes the reader; the DataSet methods never change
 * the list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Securities.DAL.DataBase;
using JalvoTro.BLL;

namespace Securities.BLL
{
    /// <summary>
    /// Summary description for GROUP_REPORTS_Collection
    /// </summary>
    public class GROUP_REPORTS_Collection : List<GROUP_REPORTS>
    {
         #region GetMethods


        #region GetMethods
        /// <summary>
        /// Loading dataset based on some criteria
        /// </summary>
        /// <param name="intGroupID"></param>
        /// <param name="strReportCode"></param>
        /// <param name="intReportMenuID"></param>
        /// <param name="CRG_COM_ID"></param>
        /// <returns></returns>
        public DataSet GetBysearch(int? intGroupID, string strReportCode, int? intReportMenuID, int? CRG_COM_ID)
        {
            // All four criteria, including the company, reach LoadBySearch on every path.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                GROUP_REPORTS_DAL GroupReportsDAL = new GROUP_REPORTS_DAL();
                return GroupReportsDAL.LoadBySearch(intGroupID, strReportCode, intReportMenuID, CRG_COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                GROUP_REPORTS_DAL_MySQL GroupReportsDAL = new GROUP_REPORTS_DAL_MySQL();
                return GroupReportsDAL.LoadBySearch(intGroupID, strReportCode, intReportMenuID, CRG_COM_ID);
            }
            else
            {
                GROUP_REPORTS_DAL_SQL GroupReportsDAL = new GROUP_REPORTS_DAL_SQL();
                return GroupReportsDAL.LoadBySearch(intGroupID, strReportCode, intReportMenuID, CRG_COM_ID);
            }
        }

        /// <summary>
        /// Overloads are chosen by argument count: three arguments select this template-based
        /// search and four select the group-and-company one above. Because the counts differ,
        /// passing null as the first argument is not ambiguous.
        /// </summary>
        public DataSet GetBysearch(int? intTemplateID, string strReportCode, int? intReportMenuID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                GROUP_REPORTS_DAL GroupReportsDAL = new GROUP_REPORTS_DAL();
                return GroupReportsDAL.LoadBySearch(intTemplateID, strReportCode, intReportMenuID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                GROUP_REPORTS_DAL_MySQL GroupReportsDAL = new GROUP_REPORTS_DAL_MySQL();
                return GroupReportsDAL.LoadBySearch(intTemplateID, strReportCode, intReportMenuID);
            }
            else
            {
                GROUP_REPORTS_DAL_SQL GroupReportsDAL = new GROUP_REPORTS_DAL_SQL();
                return GroupReportsDAL.LoadBySearch(intTemplateID, strReportCode, intReportMenuID);
            }
        }

        /// <summary>
        /// Loading dataset based on some criteria
        /// </summary>
        /// <param name="intGroupID"></param>
        /// <param name="strReportCode"></param>
        /// <param name="nAppID"></param>
        /// <returns></returns>
        public DataSet GetRPTBuilderBysearch(int? intGroupID, string strReportCode, int nAppID)
        {
            // nAppID is a required int here, unlike the nullable application filters elsewhere.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                GROUP_REPORTS_DAL GroupReportsDAL = new GROUP_REPORTS_DAL();
                return GroupReportsDAL.LoadRPTBuilderBySearch(intGroupID, strReportCode, nAppID);

            }
            else
            {
                // Any database type other than Oracle comes here, so the fallback type that the
                // other methods send to the _SQL classes is handled by the MySQL class for this
                // search.
                GROUP_REPORTS_DAL_MySQL GroupReportsDAL = new GROUP_REPORTS_DAL_MySQL();
                return GroupReportsDAL.LoadRPTBuilderBySearch(intGroupID, strReportCode, nAppID);

            }
            
        }

        /// <summary>
        /// Loading dataset based on UserName
        /// </summary>
        /// <param name="strUserName"></param>
        /// <returns></returns>

        public DataSet GetUserReports(string strUserName, int? COM_ID)
        {
            // COM_ID may be null and is forwarded on the Oracle and MySQL paths.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                GROUP_REPORTS_DAL GroupReportsDAL = new GROUP_REPORTS_DAL();
                return GroupReportsDAL.LoadUserReports(strUserName, COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                GROUP_REPORTS_DAL_MySQL GroupReportsDAL = new GROUP_REPORTS_DAL_MySQL();
                return GroupReportsDAL.LoadUserReports(strUserName, COM_ID);
            }
            else
            {
                GROUP_REPORTS_DAL_SQL GroupReportsDAL = new GROUP_REPORTS_DAL_SQL();
                // The fallback LoadUserReports takes only the user name, so COM_ID is dropped.
                return GroupReportsDAL.LoadUserReports(strUserName);
            }
        }


        #endregion

        #region SearchBy
        /// <summary>
        /// Loading dataset based on some criteria
        /// </summary>
        /// <param name="Username"></param>
        /// <param name="ReportCode"></param>
        /// <param name="ApplicationID"></param>
        /// <param name="COM_ID"></param>
        /// <param name="intGroupID"></param>
        /// <returns></returns>
        public DataSet SearchBy(string Username, string ReportCode, int? ApplicationID, int? COM_ID, int? intGroupID)
        {
            // Uses the same two-way dispatch as GetRPTBuilderBysearch: Oracle, or else MySQL.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                GROUP_REPORTS_DAL GroupReportsDAL = new GROUP_REPORTS_DAL();
                // LoadBySearch takes ApplicationID before ReportCode, so its argument order
                // differs from this method's parameter list.
                return GroupReportsDAL.LoadBySearch(Username, ApplicationID, ReportCode, COM_ID, intGroupID);
            }
            else
            {
                GROUP_REPORTS_DAL_MySQL GroupReportsDAL = new GROUP_REPORTS_DAL_MySQL();
                return GroupReportsDAL.LoadBySearch(Username, ApplicationID, ReportCode, COM_ID, intGroupID);
            }
        }
        #endregion

        #endregion

        #region Constructors
        /// <summary>
        ///loading all records,calling the FillCollection method
        /// </summary>
        public GROUP_REPORTS_Collection(bool LoadAllData, int COM_ID)
            : base()
        {
            // If LoadAllData is false the new collection stays empty, just as with the
            // parameterless constructor.
            if (LoadAllData)
            {

                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                {
                    GROUP_REPORTS_DAL GroupReportsDAL = new GROUP_REPORTS_DAL();
                    FillList(GroupReportsDAL.LoadAll(COM_ID));
                }
                else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
                {
                    GROUP_REPORTS_DAL_MySQL GroupReportsDAL = new GROUP_REPORTS_DAL_MySQL();
                    FillList(GroupReportsDAL.LoadAll(COM_ID));
                }
                else
                {
                    GROUP_REPORTS_DAL_SQL GroupReportsDAL = new GROUP_REPORTS_DAL_SQL();
                    // No company value reaches the fallback LoadAll.
                    FillList(GroupReportsDAL.LoadAll());

                }
            }
        }

        /// <summary>
        /// Constructor Method
        /// </summary>
        public GROUP_REPORTS_Collection()
            : base()
        { 
        
        }

        /// <summary>
        ///loading all records,calling the FillCollection method
        /// </summary>
        public GROUP_REPORTS_Collection(int COM_ID)
            : base()
        {
            // Loads without any flag, unlike the constructor above that takes LoadAllData.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                GROUP_REPORTS_DAL GroupReportsDAL = new GROUP_REPORTS_DAL();
                FillList(GroupReportsDAL.LoadAll(COM_ID));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                GROUP_REPORTS_DAL_MySQL GroupReportsDAL = new GROUP_REPORTS_DAL_MySQL();
                FillList(GroupReportsDAL.LoadAll(COM_ID));
            }
            else
            {
                GROUP_REPORTS_DAL_SQL GroupReportsDAL = new GROUP_REPORTS_DAL_SQL();
                FillList(GroupReportsDAL.LoadAll());

            }
        
        }
        #endregion

        #region Fill Collection

        /// <summary>
        /// This method is used to filling the collectins with data
        /// </summary>
        private void FillList(IDataReader _dtrDataReader)
        {
            // Clearing first makes each FillList call replace the contents instead of adding to
            // them.
            Clear();
            while (_dtrDataReader.Read())
            {
                // ID and CSR_GRP_ID must be non-NULL, because Convert.ToInt32 throws
                // InvalidCastException on DBNull.
                int _ID = Convert.ToInt32(_dtrDataReader["ID"]);
                int _CSR_GRP_ID = Convert.ToInt32(_dtrDataReader["CSR_GRP_ID"]);
                // A NULL report code becomes an empty string, since DBNull.ToString returns
                // String.Empty.
                string _CAM_RPT_CODE = _dtrDataReader["CAM_RPT_CODE"].ToString();
                // A NULL company is kept as null instead of being forced to 0.
                int? _CRG_COM_ID = (_dtrDataReader["CRG_COM_ID"] == DBNull.Value ? (int?)null : Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]));
                
                // Values go in the order ID, CSR_GRP_ID, CAM_RPT_CODE, CRG_COM_ID to match the
                // GROUP_REPORTS constructor.
                Add(new GROUP_REPORTS(_ID, _CSR_GRP_ID, _CAM_RPT_CODE, _CRG_COM_ID));
            }
            // The reader is closed and disposed here, so callers hand in a fresh reader for each
            // load.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();

        }
        #endregion

    }///End Class
}
