/*
 * Loads the stored parameter rows of one report-history record into a list of
 * REPORTS_HISTORY_PARAMS. getReportHistoryParam uses REPORTS_HISTORY_PARAMS_DAL under Oracle and
 * REPORTS_HISTORY_PARAMS_DAL_My_SQL for any other database type. FillList then replaces the list's
 * contents with one entry per returned row.
 */
using System;
using System.Data;
using JalvoTro.BLL;
using Modules.DAL.DataBase;

namespace Modules.BLL
{
	public class REPORTS_HISTORY_Collection_PARAMS: System.Collections.Generic.List<REPORTS_HISTORY_PARAMS>
	{
        /// <summary>
        /// Calling this again on the same instance discards the earlier rows, because FillList
        /// clears the list first.
        /// </summary>
        public void getReportHistoryParam(int REPORT_HISTORY_ID, int COM_ID)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.REPORTS_HISTORY_PARAMS_DAL objAction = new Modules.DAL.DataBase.REPORTS_HISTORY_PARAMS_DAL();
                FillList(objAction.LOAD_REPORTS_HISTORY_PARAMS_BYRPTHIST(REPORT_HISTORY_ID, COM_ID));
            }
            else
            {
                Modules.DAL.DataBase.REPORTS_HISTORY_PARAMS_DAL_My_SQL objAction = new Modules.DAL.DataBase.REPORTS_HISTORY_PARAMS_DAL_My_SQL();
                FillList(objAction.LOAD_REPORTS_HISTORY_PARAMS_BYRPTHIST(REPORT_HISTORY_ID, COM_ID));
            }
        }
        
        public REPORTS_HISTORY_Collection_PARAMS()
        {
        }

        // Private utility method for populating this collection 
        // from an open DataReader
        private void FillList(IDataReader _dtrDataReader)
        {
            this.Clear();
            while (_dtrDataReader.Read())
            {
                int intID = Convert.ToInt32(_dtrDataReader["ID"]);
                string strVALUE = _dtrDataReader["VALUE"].ToString();
                string strCAM_RPT_CODE = _dtrDataReader["CAM_RPT_CODE"].ToString();
                int intCAM_RPM_ID = Convert.ToInt32(_dtrDataReader["CAM_RPM_ID"]);
                int intCAM_RHS_ID = Convert.ToInt32(_dtrDataReader["CAM_RHS_ID"]);
                // CRG_COM_ID and PARAM_TYPE keep a database NULL as null. A NULL ID, CAM_RPM_ID or
                // CAM_RHS_ID instead makes Convert.ToInt32 throw.
                int? intCRG_COM_ID = (_dtrDataReader["CRG_COM_ID"] == DBNull.Value) ? null : (int?)Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                string strPARAMS = _dtrDataReader["PARAMS"].ToString();
                // VALUE, CAM_RPT_CODE, PARAMS and VALUE_TEXT are read with ToString, so a NULL in
                // any of them arrives as an empty string.
                string strVALUE_TEXT = _dtrDataReader["VALUE_TEXT"].ToString();

                int? intPARAM_TYPE = null;
                if (_dtrDataReader["PARAM_TYPE"] != DBNull.Value)
                    intPARAM_TYPE = Convert.ToInt32(_dtrDataReader["PARAM_TYPE"]);
                
                this.Add(new REPORTS_HISTORY_PARAMS(intID, strVALUE, strCAM_RPT_CODE, intCAM_RPM_ID, intCAM_RHS_ID, intCRG_COM_ID, strPARAMS, strVALUE_TEXT, intPARAM_TYPE));
            }
            // The reader is closed and disposed once every row has been read.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }
    }
}
