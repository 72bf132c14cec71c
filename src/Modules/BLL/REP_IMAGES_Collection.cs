/*
 * Loads report image settings into a list of REP_IMAGES, for one report code or for all rows. Each
 * constructor chooses REP_IMAGES_DAL, REP_IMAGES_DAL_My_SQL or REP_IMAGES_DAL_SQL from
 * UtilitiesBLL.CurrentDBType and gets an IDataReader from it. FillList then clears the list, adds
 * one entry per row and closes the reader.
 */
using System;
using System.Data;
using JalvoTro.BLL;
using Modules.DAL.DataBase;

namespace Modules.BLL
{
	public class REP_IMAGES_Collection: System.Collections.Generic.List<REP_IMAGES>
	{
        public REP_IMAGES_Collection(string ReportCode)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.REP_IMAGES_DAL objAction = new Modules.DAL.DataBase.REP_IMAGES_DAL();
                FillList(objAction.LoadByReportCode(ReportCode));
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.REP_IMAGES_DAL_My_SQL objAction = new Modules.DAL.DataBase.REP_IMAGES_DAL_My_SQL();
                FillList(objAction.LoadByReportCode(ReportCode));
            }
            else
            {
                Modules.DAL.DataBase.REP_IMAGES_DAL_SQL objAction = new Modules.DAL.DataBase.REP_IMAGES_DAL_SQL();
                FillList(objAction.LoadByReportCode(ReportCode));
            }
        }
        
		public REP_IMAGES_Collection()
		{
 		}

        /// <summary>
        /// Only FilterType.Full triggers a load, and other values leave the list empty. COM_ID
        /// reaches LoadAll under Oracle and MySql, but the REP_IMAGES_DAL_SQL call takes no
        /// arguments, so that path never receives it.
        /// </summary>
        public REP_IMAGES_Collection(UtilitiesBLL.FilterType full, int COM_ID)
        {
            if (full == UtilitiesBLL.FilterType.Full)
            {
                if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
                {
                    Modules.DAL.DataBase.REP_IMAGES_DAL objAction = new Modules.DAL.DataBase.REP_IMAGES_DAL();
                    FillList(objAction.LoadAll(COM_ID));
                }
                else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
                {
                    Modules.DAL.DataBase.REP_IMAGES_DAL_My_SQL objAction = new Modules.DAL.DataBase.REP_IMAGES_DAL_My_SQL();
                    FillList(objAction.LoadAll(COM_ID));
                }
                else
                {
                    Modules.DAL.DataBase.REP_IMAGES_DAL_SQL objAction = new Modules.DAL.DataBase.REP_IMAGES_DAL_SQL();
                    FillList(objAction.LoadAll());
                }
            }
		}
        // Private utility method for populating this collection 
        // from an open DataReader
        private void FillList(IDataReader _dtrDataReader)
        {
            this.Clear();
            while (_dtrDataReader.Read())
            {
                int intID = Convert.ToInt32(_dtrDataReader["ID"]);
                string strREPORT_IMAGE = _dtrDataReader["REPORT_IMAGE"].ToString();
                // WIDTH and HIGHT are nullable, so a NULL in either column stays null instead of
                // becoming 0.
                int? intWIDTH = _dtrDataReader["WIDTH"] == DBNull.Value ? (int?)null : Convert.ToInt32(_dtrDataReader["WIDTH"]);
                int? intHIGHT = _dtrDataReader["HIGHT"] == DBNull.Value ? (int?)null : Convert.ToInt32(_dtrDataReader["HIGHT"]);
                // SUB_REPORT and REPORT_FIELD turn NULL into String.Empty, so callers get an empty
                // string rather than null when nothing is stored.
                string strSUB_REPORT = _dtrDataReader["SUB_REPORT"] != DBNull.Value ? _dtrDataReader["SUB_REPORT"].ToString() : String.Empty;
                string strREPORT_FIELD = _dtrDataReader["REPORT_FIELD"] != DBNull.Value ? _dtrDataReader["REPORT_FIELD"].ToString() : String.Empty;
                string strCAM_RPT_CODE = _dtrDataReader["CAM_RPT_CODE"].ToString();
                // A NULL CRG_COM_ID stays null, as with WIDTH and HIGHT. ID has no such check and
                // must be non-null, or Convert.ToInt32 throws.
                int? intCRG_COM_ID = _dtrDataReader["CRG_COM_ID"] == DBNull.Value ? (int?)null : Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                this.Add(new REP_IMAGES(intID, strREPORT_IMAGE, intWIDTH, intHIGHT, strSUB_REPORT, strREPORT_FIELD, strCAM_RPT_CODE, intCRG_COM_ID));
            }
            // Once FillList returns, the reader from the data-access call is closed and disposed,
            // so it cannot be read again.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }
    }
}
