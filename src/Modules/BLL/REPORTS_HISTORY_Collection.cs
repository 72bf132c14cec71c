/*
 * Builds a list of REPORTS_HISTORY entries from a filtered search of print history. The filtering
 * constructor sends its arguments to REPORTS_HISTORY_DAL under Oracle and to
 * REPORTS_HISTORY_DAL_My_SQL under any other database type. FillList then turns each returned row
 * into one entry.
 */
using System;
using System.Data;
using Modules.DAL.DataBase;

namespace Modules.BLL
{
	public class REPORTS_HISTORY_Collection: System.Collections.Generic.List<REPORTS_HISTORY>
	{
		/// <summary>
		/// CRG_COM_ID is nullable and is forwarded as given. The date range and the other filters
		/// are passed through without checks here.
		/// </summary>
		public REPORTS_HISTORY_Collection(int ReportMenueID, string ReportCode, string PrintedBy, DateTime FromPrintDate, DateTime ToPrintDate, int? CRG_COM_ID)
		{
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.REPORTS_HISTORY_DAL objAction = new Modules.DAL.DataBase.REPORTS_HISTORY_DAL();
                FillList(objAction.SEARCH_REPORTS_HISTORY(ReportMenueID, ReportCode, PrintedBy, FromPrintDate, ToPrintDate, CRG_COM_ID));
            }
            else
            {
                Modules.DAL.DataBase.REPORTS_HISTORY_DAL_My_SQL objAction = new Modules.DAL.DataBase.REPORTS_HISTORY_DAL_My_SQL();
                FillList(objAction.SEARCH_REPORTS_HISTORY(ReportMenueID, ReportCode, PrintedBy, FromPrintDate, ToPrintDate, CRG_COM_ID));
            }
		}
        
        public REPORTS_HISTORY_Collection()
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
                // Convert.ToDateTime and Convert.ToInt32 throw on DBNull, so ID, PRINTING_DATE,
                // REP_PRINT_LANG and REP_FORMAT must be present in every row.
                DateTime datPRINTING_DATE = Convert.ToDateTime(_dtrDataReader["PRINTING_DATE"]);
                int intREP_PRINT_LANG = Convert.ToInt32(_dtrDataReader["REP_PRINT_LANG"]);
                int intREP_FORMAT = Convert.ToInt32(_dtrDataReader["REP_FORMAT"]);
                // USERNAME goes through Convert.ToString, which returns an empty string for a
                // database NULL.
                string strPRINTING_USERNAME = Convert.ToString(_dtrDataReader["USERNAME"]);
                string strCAM_RPT_CODE = _dtrDataReader["CAM_RPT_CODE"].ToString();
                // A NULL in CRG_COM_ID stays null instead of being converted, so an entry's
                // CRG_COM_ID can be null.
                int? intCRG_COM_ID = (_dtrDataReader["CRG_COM_ID"] == DBNull.Value) ? null : (int?)Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                this.Add(new REPORTS_HISTORY(intID, datPRINTING_DATE, intREP_PRINT_LANG, intREP_FORMAT, strPRINTING_USERNAME, strCAM_RPT_CODE, intCRG_COM_ID));
            }
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }
    }
}
