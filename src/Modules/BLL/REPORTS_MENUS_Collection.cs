/*
 * Builds lists of REPORTS_MENUS from database rows, choosing REPORTS_MENUS_DAL,
 * REPORTS_MENUS_DAL_My_SQL or REPORTS_MENUS_DAL_SQL from UtilitiesBLL.CurrentDBType. Menu rows
 * (ID, NAME, CAM_APP_ID, CAM_SYS_CODE) pass through FillList into the five-argument menu
 * constructor. Report rows (CODE, REPORT_NAME, REPORT_ORDER, CRG_COM_ID) pass through
 * FillReportList or FillAuthReportList into a different REPORTS_MENUS constructor, so one element
 * type holds either shape. Every fill method clears the list first, so each load replaces the
 * previous contents.
 */
using System;
using System.Collections.Generic;
using Modules.DAL.DataBase;
using JalvoTro.BLL;
using System.Data;

namespace Modules.BLL
{
    public class REPORTS_MENUS_Collection : List<REPORTS_MENUS>
    {
        /// <summary>
        /// Only FilterType.Full loads anything; any other value gives an empty collection.
        /// </summary>
        public REPORTS_MENUS_Collection(UtilitiesBLL.FilterType oFilterType)
        {
            // The database type is checked only after the filter check, so a non-Full filter never
            // creates a DAL object.
            if (oFilterType == UtilitiesBLL.FilterType.Full)
            {
                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                {
                    REPORTS_MENUS_DAL oREPORTS_MENUS_DAL = new REPORTS_MENUS_DAL();
                    FillList(oREPORTS_MENUS_DAL.LoadAll());
                }
                else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
                {
                    REPORTS_MENUS_DAL_My_SQL oREPORTS_MENUS_DAL = new REPORTS_MENUS_DAL_My_SQL();
                    FillList(oREPORTS_MENUS_DAL.LoadAll());
                }
                else
                {
                    REPORTS_MENUS_DAL_SQL oREPORTS_MENUS_DAL = new REPORTS_MENUS_DAL_SQL();
                    FillList(oREPORTS_MENUS_DAL.LoadAll());
                }
            }
        }
        /// <summary>
        /// Refills an existing instance. iApplicationID is nullable and is passed through
        /// unchanged, and the REPORTS_MENUS_DAL_SQL branch does not pass Com_ID.
        /// </summary>
        public void GetReportsMenus(int? iApplicationID,int Com_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REPORTS_MENUS_DAL oREPORTS_MENUS_DAL = new REPORTS_MENUS_DAL();
                FillList(oREPORTS_MENUS_DAL.LoadBYAppID(iApplicationID,Com_ID));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                REPORTS_MENUS_DAL_My_SQL oREPORTS_MENUS_DAL = new REPORTS_MENUS_DAL_My_SQL();
                FillList(oREPORTS_MENUS_DAL.LoadBYAppID(iApplicationID,Com_ID));
            }
            else
            {
                REPORTS_MENUS_DAL_SQL oREPORTS_MENUS_DAL = new REPORTS_MENUS_DAL_SQL();
                FillList(oREPORTS_MENUS_DAL.LoadBYAppID(iApplicationID));
            }
        }
        /// <summary>
        /// Loads the menus for one application and system code; the REPORTS_MENUS_DAL_SQL branch
        /// does not pass COM_ID.
        /// </summary>
        public void GetReportMenusBySystemCode(int ApplicationID,string SystemCode,int COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REPORTS_MENUS_DAL oREPORTS_MENUS_DAL = new REPORTS_MENUS_DAL();
                FillList(oREPORTS_MENUS_DAL.LoadBy_APP_AND_SYS(ApplicationID, SystemCode, COM_ID));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                REPORTS_MENUS_DAL_My_SQL oREPORTS_MENUS_DAL = new REPORTS_MENUS_DAL_My_SQL();
                FillList(oREPORTS_MENUS_DAL.LoadBy_APP_AND_SYS(ApplicationID, SystemCode, COM_ID));
            }   
            else
            {
                REPORTS_MENUS_DAL_SQL oREPORTS_MENUS_DAL = new REPORTS_MENUS_DAL_SQL();
                FillList(oREPORTS_MENUS_DAL.LoadBy_APP_AND_SYS(ApplicationID, SystemCode));
            }
        }

        /// <summary>
        /// This constructor has just two branches, so every type other than Oracle uses
        /// REPORTS_MENUS_DAL_My_SQL. That includes the type the other loaders send to
        /// REPORTS_MENUS_DAL_SQL. It differs from the next constructor in the order and types of
        /// its parameters: (int, int?, string, string, string) here, (int, string, int?, int?)
        /// there.
        /// </summary>
        public REPORTS_MENUS_Collection(int Com_ID, int? ApplicationID, string SystemCode, string Rep_Name, string UserName)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REPORTS_MENUS_DAL oREPORTS_MENUS_DAL = new REPORTS_MENUS_DAL();
                FillReportList(oREPORTS_MENUS_DAL.LoadBy_APP_AND_SYS_AND_COM(Com_ID, ApplicationID, SystemCode, Rep_Name, UserName));
            }
            else
            {
                REPORTS_MENUS_DAL_My_SQL oREPORTS_MENUS_DAL = new REPORTS_MENUS_DAL_My_SQL();
                FillReportList(oREPORTS_MENUS_DAL.LoadBy_APP_AND_SYS_AND_COM(Com_ID, ApplicationID, SystemCode, Rep_Name, UserName));
            }



        }
        /// <summary>
        /// Same two-way split as the constructor above; any non-Oracle type uses
        /// REPORTS_MENUS_DAL_My_SQL, and the rows go to FillAuthReportList.
        /// </summary>
        public REPORTS_MENUS_Collection(int Com_ID, string SystemCode, int? ApplicationID, int? GRP_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                REPORTS_MENUS_DAL oREPORTS_MENUS_DAL = new REPORTS_MENUS_DAL();
                FillAuthReportList(oREPORTS_MENUS_DAL.LoadBy_Auth_Report(Com_ID, SystemCode, ApplicationID, GRP_ID));
            }
            else
            {
                REPORTS_MENUS_DAL_My_SQL oREPORTS_MENUS_DAL = new REPORTS_MENUS_DAL_My_SQL();
                FillAuthReportList(oREPORTS_MENUS_DAL.LoadBy_Auth_Report(Com_ID, SystemCode, ApplicationID, GRP_ID));
            }
        }

       


        /// <summary>
        /// Gives an empty instance to fill with GetReportsMenus or GetReportMenusBySystemCode.
        /// </summary>
        public REPORTS_MENUS_Collection()
        {

        }
        /// <summary>
        /// ID and CAM_APP_ID go through Convert.ToInt32 and must be non-null. NAME uses ToString,
        /// so a NULL becomes an empty string, and NAME2 and CAM_SYS_CODE map NULL to string.Empty.
        /// </summary>
        void FillList(IDataReader _dtrDataReader)
        {
            this.Clear();
            while (_dtrDataReader.Read())
            {
                Int32 intID = Convert.ToInt32(_dtrDataReader["ID"]);
                String strName = _dtrDataReader["NAME"].ToString();
                String strName2 = _dtrDataReader["NAME2"] != DBNull.Value ? _dtrDataReader["NAME2"].ToString() : string.Empty;
                Int32 intAppID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                String strSystemCode = _dtrDataReader["CAM_SYS_CODE"] != DBNull.Value ? _dtrDataReader["CAM_SYS_CODE"].ToString() : string.Empty;
                this.Add(new REPORTS_MENUS(intID, strName, strName2, intAppID, strSystemCode));
            }
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }

        /// <summary>
        /// Every text column is guarded against NULL, but REPORT_ORDER must be non-null or
        /// Convert.ToInt32 throws. If any read or conversion fails, the catch block closes the
        /// reader and throws a new Exception. That exception has the original message and the
        /// original's InnerException, so callers see a plain Exception type.
        /// </summary>
        void FillReportList(IDataReader _dtrDataReader)
        {
            this.Clear();

            try
            {
                while (_dtrDataReader.Read())
                {

                    String strCode = _dtrDataReader["CODE"] != DBNull.Value ? _dtrDataReader["CODE"].ToString() : string.Empty;
                    String strName = _dtrDataReader["REPORT_NAME"] != DBNull.Value ? _dtrDataReader["REPORT_NAME"].ToString() : string.Empty;
                    String strName2 = _dtrDataReader["REPORT_NAME2"] != DBNull.Value ? _dtrDataReader["REPORT_NAME2"].ToString() : string.Empty;
                    Int32 intReportOrd = Convert.ToInt32(_dtrDataReader["REPORT_ORDER"]);
                    // A NULL CRG_COM_ID is read as 0.
                    Int32 intComID = _dtrDataReader["CRG_COM_ID"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]) : 0;
                    this.Add(new REPORTS_MENUS(strCode, strName, strName2, intReportOrd, intComID));
                }
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();
            }
            catch (Exception ex)
            {
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Uses the same column mapping and constructor as FillReportList; a NULL CRG_COM_ID
        /// likewise becomes 0.
        /// </summary>
        void FillAuthReportList(IDataReader _dtrDataReader)
        {
            this.Clear();

            while (_dtrDataReader.Read())
            {
                String strCode = _dtrDataReader["CODE"] != DBNull.Value ? _dtrDataReader["CODE"].ToString() : string.Empty;
                String strName = _dtrDataReader["REPORT_NAME"] != DBNull.Value ? _dtrDataReader["REPORT_NAME"].ToString() : string.Empty;
                String strName2 = _dtrDataReader["REPORT_NAME2"] != DBNull.Value ? _dtrDataReader["REPORT_NAME2"].ToString() : string.Empty;
                Int32 intReportOrd = Convert.ToInt32(_dtrDataReader["REPORT_ORDER"]);
                // A NULL CRG_COM_ID is read as 0.
                Int32 intComID = _dtrDataReader["CRG_COM_ID"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]) : 0;
                this.Add(new REPORTS_MENUS(strCode, strName, strName2, intReportOrd, intComID));
            }

            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }

    }
}
