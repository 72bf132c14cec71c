 /*
  * Holds one group record in memory and moves it to and from storage through one of three data
  * classes, picked on every call from JalvoTro.BLL.UtilitiesBLL.CurrentDBType: GROUPS_DAL for
  * Oracle, GROUPS_DAL_MySQL for MySql, and GROUPS_DAL_SQL for any other value. The private fields
  * are the shared state. Insert, Update and Delete read them, while Load writes them back through
  * ref arguments; getGroupByID also reaches Load. The GROUPS_DAL_SQL calls carry fewer fields than
  * the other two, so some flags and all audit values do not travel on that path.
  * FillPrintDataOptions reads no fields and answers per user name and report code.
  */
 using System;

namespace Securities.BLL
{
    public class GROUPS
    {
        #region Properties
        /// <summary>
        /// Key of the record. Load, Update and Delete use its current value, and Insert replaces it
        /// with whatever the chosen data class returns.
        /// </summary>
        private Int32 _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        private String _NAME;
        public string NAME
        {
            get { return _NAME; }
            set { _NAME = value; }
        }
        private String _NAME2;
        public string NAME2
        {
            get { return _NAME2; }
            set { _NAME2 = value; }
        }
        private String _SHORT_NAME;
        public string SHORT_NAME
        {
            get { return _SHORT_NAME; }
            set { _SHORT_NAME = value; }
        }
        private Int32 _STATUS;
        public int STATUS
        {
            get { return _STATUS; }
            set { _STATUS = value; }
        }
        private System.DateTime _STATUS_DATE;
        public System.DateTime STATUS_DATE
        {
            get { return _STATUS_DATE; }
            set { _STATUS_DATE = value; }
        }
        private Int32 _GROUP_TYPE;
        public int GROUP_TYPE
        {
            get { return _GROUP_TYPE; }
            set { _GROUP_TYPE = value; }
        }
        private Int32 _CRG_COM_ID;
        public int CRG_COM_ID
        {
            get { return _CRG_COM_ID; }
            set { _CRG_COM_ID = value; }
        }

        /// <summary>
        /// Starts at 1, while every other int flag here starts at 0. A group built with the
        /// parameterless constructor and inserted without setting PRINT_PDF is therefore sent with
        /// 1.
        /// </summary>
        private Int32 _PRINT_PDF = 1;
        public int PRINT_PDF
        {
            get { return _PRINT_PDF; }
            set { _PRINT_PDF = value; }
        }

        private Int32 _PRINT_WORD;
        public int PRINT_WORD
        {
            get { return _PRINT_WORD; }
            set { _PRINT_WORD = value; }
        }
        private Int32 _PRINT_RTF;
        public int PRINT_RTF
        {
            get { return _PRINT_RTF; }
            set { _PRINT_RTF = value; }
        }
        private Int32 _PRINT_EXCEL;
        public int PRINT_EXCEL
        {
            get { return _PRINT_EXCEL; }
            set { _PRINT_EXCEL = value; }
        }
        private Int32 _PRINT_EXCEL_RECORD;
        public int PRINT_EXCEL_RECORD
        {
            get { return _PRINT_EXCEL_RECORD; }
            set { _PRINT_EXCEL_RECORD = value; }
        }
        /// <summary>
        /// GROUPS_DAL_SQL.Update does not receive this value and GROUPS_DAL_SQL.Load does not fill
        /// it. On that path it keeps whatever the object already held.
        /// </summary>
        private Int32 _CHANGE_LABEL;
        public int CHANGE_LABEL
        {
            get { return _CHANGE_LABEL; }
            set { _CHANGE_LABEL = value; }
        }
        private String _DESCRIPTION;
        public string DESCRIPTION
        {
            get { return _DESCRIPTION; }
            set { _DESCRIPTION = value; }
        }
        
        /// <summary>
        /// VIEW_REPORT, DOWNLOAD_REPORT and PRINT_REPORT travel only through the Oracle and MySQL
        /// data classes. The GROUPS_DAL_SQL insert, update and load calls leave them out.
        /// </summary>
        private Int32 _VIEW_REPORT;
        public int VIEW_REPORT
        {
            get { return _VIEW_REPORT; }
            set { _VIEW_REPORT = value; }
        }
        private Int32 _DOWNLOAD_REPORT;
        public int DOWNLOAD_REPORT
        {
            get { return _DOWNLOAD_REPORT; }
            set { _DOWNLOAD_REPORT = value; }
        }
        private Int32 _PRINT_REPORT;
        public int PRINT_REPORT
        {
            get { return _PRINT_REPORT; }
            set { _PRINT_REPORT = value; }
        }
        /// <summary>
        /// Sent only by the Oracle and MySQL Insert calls. No Load or Update call in this class
        /// reads or fills it, and the long constructor does not set it.
        /// </summary>
        private Int32 _GROUPS_ID;
        public int GROUPS_ID
        {
            get { return _GROUPS_ID; }
            set { _GROUPS_ID = value; }
        }
        private Int32 _IS_SUPER;
        public int IS_SUPER
        {
            get { return _IS_SUPER; }
            set { _IS_SUPER = value; }
        }
        /// <summary>
        /// CREATED_BY and CREATION_DATE go out only on the Oracle and MySQL inserts, and MODIFY_BY
        /// and MODIFICATION_DATE only on those updates. No constructor or Load sets any of them, so
        /// callers assign them through the properties before Insert or Update.
        /// </summary>
        private String _CREATED_BY;
        public string CREATED_BY
        {
            get { return _CREATED_BY; }
            set { _CREATED_BY = value; }
        }
        private System.DateTime _CREATION_DATE;
        public System.DateTime CREATION_DATE
        {
            get { return _CREATION_DATE; }
            set { _CREATION_DATE = value; }
        }
        private String _MODIFY_BY;
        public string MODIFY_BY
        {
            get { return _MODIFY_BY; }
            set { _MODIFY_BY = value; }
        }
        private System.DateTime _MODIFICATION_DATE;
        public System.DateTime MODIFICATION_DATE
        {
            get { return _MODIFICATION_DATE; }
            set { _MODIFICATION_DATE = value; }
        }

        /// <summary>
        /// Builds a new COMPANIES object on every read and fills it through GetCompanies with the
        /// current CRG_COM_ID and a null second argument. Nothing is cached, so two reads make two
        /// lookups, and a changed CRG_COM_ID shows on the next read.
        /// </summary>
        public Organizations.BLL.COMPANIES Companies
        {
            get
            {
                Organizations.BLL.COMPANIES compnaies = new Organizations.BLL.COMPANIES();
                compnaies.GetCompanies(this.CRG_COM_ID, null);
                return compnaies;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Leaves every field at its default (0, null or DateTime.MinValue) except PRINT_PDF, which
        /// is 1.
        /// </summary>
        public GROUPS() { }

        /// <summary>
        /// Sets the key first because Load passes _ID by reference to the data class, which uses it
        /// to find the record and may overwrite it along with the other fields.
        /// </summary>
        public void getGroupByID(int ID)
        {
            _ID = ID;
            Load();
        }

        /// <summary>
        /// Fills the fields from the arguments without touching storage. GROUPS_ID, IS_SUPER and
        /// the four audit fields are not among the arguments, so they keep their defaults until set
        /// through properties.
        /// </summary>
        public GROUPS(Int32 ID, String NAME, String NAME2, String SHORT_NAME, Int32 STATUS, System.DateTime STATUS_DATE, Int32 GROUP_TYPE, Int32 CRG_COM_ID, Int32 PRINT_PDF, Int32 PRINT_WORD, Int32 PRINT_RTF, Int32 PRINT_EXCEL, Int32 PRINT_EXCEL_RECORD, Int32 CHANGE_LABEL, String DESCRIPTION, Int32 VIEW_REPORT, Int32 DOWNLOAD_REPORT, Int32 PRINT_REPORT)
        {
            this._ID = ID;
            this._NAME = NAME;
            this._NAME2 = NAME2;
            this._SHORT_NAME = SHORT_NAME;
            this._STATUS = STATUS;
            this._STATUS_DATE = STATUS_DATE;
            this._GROUP_TYPE = GROUP_TYPE;
            this._CRG_COM_ID = CRG_COM_ID;
            this._PRINT_PDF = PRINT_PDF;
            this._PRINT_WORD = PRINT_WORD;
            this._PRINT_RTF = PRINT_RTF;
            this._PRINT_EXCEL = PRINT_EXCEL;
            this._PRINT_EXCEL_RECORD = PRINT_EXCEL_RECORD;
            this._CHANGE_LABEL = CHANGE_LABEL;
            this._DESCRIPTION = DESCRIPTION;
            this._VIEW_REPORT = VIEW_REPORT;
            this._DOWNLOAD_REPORT = DOWNLOAD_REPORT;
            this._PRINT_REPORT = PRINT_REPORT;
        }

        /// <summary>
        /// Returns the key the data class hands back and also stores it in _ID, so a later Update
        /// or Delete on the same object targets the new record.
        /// </summary>
        public int Insert()
        {
            string returnResult = string.Empty;
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Securities.DAL.DataBase.GROUPS_DAL objGROUPS = new Securities.DAL.DataBase.GROUPS_DAL();
                // The Oracle and MySQL inserts take all eighteen record fields plus a result
                // string by reference, the creator values and GROUPS_ID, in that order.
                this._ID = objGROUPS.Insert(this._ID, this._NAME, this._NAME2, this._SHORT_NAME, this._STATUS, this._STATUS_DATE, this._GROUP_TYPE, this._CRG_COM_ID, this._PRINT_PDF, this._PRINT_WORD, this._PRINT_RTF, this._PRINT_EXCEL, this._PRINT_EXCEL_RECORD, this._CHANGE_LABEL, this._DESCRIPTION, this._VIEW_REPORT, this._DOWNLOAD_REPORT, this._PRINT_REPORT, ref returnResult, _CREATED_BY, _CREATION_DATE, this._GROUPS_ID);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Securities.DAL.DataBase.GROUPS_DAL_MySQL objGROUPS = new Securities.DAL.DataBase.GROUPS_DAL_MySQL();
                this._ID = objGROUPS.Insert(this._ID, this._NAME, this._NAME2, this._SHORT_NAME, this._STATUS, this._STATUS_DATE, this._GROUP_TYPE, this._CRG_COM_ID, this._PRINT_PDF, this._PRINT_WORD, this._PRINT_RTF, this._PRINT_EXCEL, this._PRINT_EXCEL_RECORD, this._CHANGE_LABEL, this._DESCRIPTION, this._VIEW_REPORT, this._DOWNLOAD_REPORT, this._PRINT_REPORT, ref returnResult, _CREATED_BY, _CREATION_DATE, this._GROUPS_ID);
            }
            else
            {
                Securities.DAL.DataBase.GROUPS_DAL_SQL objGROUPS = new Securities.DAL.DataBase.GROUPS_DAL_SQL();
                // This insert takes only the first fifteen fields, ending at DESCRIPTION. The
                // three report flags, the creator values and GROUPS_ID are not sent.
                this._ID = objGROUPS.Insert(this._ID, this._NAME, this._NAME2, this._SHORT_NAME, this._STATUS, this._STATUS_DATE, this._GROUP_TYPE, this._CRG_COM_ID, this._PRINT_PDF, this._PRINT_WORD, this._PRINT_RTF, this._PRINT_EXCEL, this._PRINT_EXCEL_RECORD, this._CHANGE_LABEL, this._DESCRIPTION);
            }
            return this._ID;
        }

        /// <summary>
        /// Writes the current field values to the record whose key is _ID. Nothing is returned, so
        /// any failure can only surface from the data class itself.
        /// </summary>
        public void Update()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Securities.DAL.DataBase.GROUPS_DAL objGROUPS = new Securities.DAL.DataBase.GROUPS_DAL();
                objGROUPS.Update(this._ID, this._NAME, this._NAME2, this._SHORT_NAME, this._STATUS, this._STATUS_DATE, this._GROUP_TYPE, this._CRG_COM_ID, this._PRINT_PDF, this._PRINT_WORD, this._PRINT_RTF, this._PRINT_EXCEL, this._PRINT_EXCEL_RECORD, this._CHANGE_LABEL, this._DESCRIPTION, this._VIEW_REPORT, this._DOWNLOAD_REPORT, this._PRINT_REPORT, this._MODIFY_BY, this._MODIFICATION_DATE);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Securities.DAL.DataBase.GROUPS_DAL_MySQL objGROUPS = new Securities.DAL.DataBase.GROUPS_DAL_MySQL();
                objGROUPS.Update(this._ID, this._NAME, this._NAME2, this._SHORT_NAME, this._STATUS, this._STATUS_DATE, this._GROUP_TYPE, this._CRG_COM_ID, this._PRINT_PDF, this._PRINT_WORD, this._PRINT_RTF, this._PRINT_EXCEL, this._PRINT_EXCEL_RECORD, this._CHANGE_LABEL, this._DESCRIPTION, this._VIEW_REPORT, this._DOWNLOAD_REPORT, this._PRINT_REPORT, this._MODIFY_BY, this._MODIFICATION_DATE);
            }
            else
            {
                Securities.DAL.DataBase.GROUPS_DAL_SQL objGROUPS = new Securities.DAL.DataBase.GROUPS_DAL_SQL();
                // This update sends fourteen values. It omits CHANGE_LABEL, the three report flags
                // and the modifier values that the other two branches pass.
                objGROUPS.Update(this._ID, this._NAME, this._NAME2, this._SHORT_NAME, this._STATUS, this._STATUS_DATE, this._GROUP_TYPE, this._CRG_COM_ID, this._PRINT_PDF, this._PRINT_WORD, this._PRINT_RTF, this._PRINT_EXCEL, this._PRINT_EXCEL_RECORD, this._DESCRIPTION);
            }
        }

        /// <summary>
        /// Every field is passed by reference, so the data class writes the stored values straight
        /// into this object's state. _ID must hold the wanted key before the call.
        /// </summary>
        public void Load()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Securities.DAL.DataBase.GROUPS_DAL objGROUPS = new Securities.DAL.DataBase.GROUPS_DAL();
                objGROUPS.Load(ref this._ID, ref this._NAME, ref this._NAME2, ref this._SHORT_NAME, ref this._STATUS, ref this._STATUS_DATE, ref this._GROUP_TYPE, ref this._CRG_COM_ID, ref this._PRINT_PDF, ref this._PRINT_WORD, ref this._PRINT_RTF, ref this._PRINT_EXCEL, ref this._PRINT_EXCEL_RECORD, ref this._CHANGE_LABEL, ref this._DESCRIPTION, ref this._VIEW_REPORT, ref this._DOWNLOAD_REPORT, ref this._PRINT_REPORT);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Securities.DAL.DataBase.GROUPS_DAL_MySQL objGROUPS = new Securities.DAL.DataBase.GROUPS_DAL_MySQL();
                objGROUPS.Load(ref this._ID, ref this._NAME, ref this._NAME2, ref this._SHORT_NAME, ref this._STATUS, ref this._STATUS_DATE, ref this._GROUP_TYPE, ref this._CRG_COM_ID, ref this._PRINT_PDF, ref this._PRINT_WORD, ref this._PRINT_RTF, ref this._PRINT_EXCEL, ref this._PRINT_EXCEL_RECORD, ref this._CHANGE_LABEL, ref this._DESCRIPTION, ref this._VIEW_REPORT, ref this._DOWNLOAD_REPORT, ref this._PRINT_REPORT);
            }
            else
            {
                Securities.DAL.DataBase.GROUPS_DAL_SQL objGROUPS = new Securities.DAL.DataBase.GROUPS_DAL_SQL();
                // Fills fourteen fields only. CHANGE_LABEL, VIEW_REPORT, DOWNLOAD_REPORT and
                // PRINT_REPORT keep the values they had before the call.
                objGROUPS.Load(ref this._ID, ref this._NAME, ref this._NAME2, ref this._SHORT_NAME, ref this._STATUS, ref this._STATUS_DATE, ref this._GROUP_TYPE, ref this._CRG_COM_ID, ref this._PRINT_PDF, ref this._PRINT_WORD, ref this._PRINT_RTF, ref this._PRINT_EXCEL, ref this._PRINT_EXCEL_RECORD, ref this._DESCRIPTION);
            }
        }
        /// <summary>
        /// Deletes by _ID alone and passes back the string that the chosen data class returns. No
        /// other field affects the call.
        /// </summary>
        public string Delete()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Securities.DAL.DataBase.GROUPS_DAL objGROUPS = new Securities.DAL.DataBase.GROUPS_DAL();
                return objGROUPS.Delete(this._ID);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Securities.DAL.DataBase.GROUPS_DAL_MySQL objGROUPS = new Securities.DAL.DataBase.GROUPS_DAL_MySQL();
                return objGROUPS.Delete(this._ID);
            }
            else
            {
                Securities.DAL.DataBase.GROUPS_DAL_SQL objGROUPS = new Securities.DAL.DataBase.GROUPS_DAL_SQL();
                return objGROUPS.Delete(this._ID);
            }
        }

        /// <summary>
        /// Needs no loaded group: it passes the user name and report code through and returns eight
        /// permission flags as out parameters, which the data class must assign.
        /// </summary>
        public void FillPrintDataOptions(string USERNAME, string ReportCode, out bool CanPrintPdf, out bool CanPrintWord, out bool CanPrintRtf, out bool CanPrintExcel, out bool CanPrintExcelRecords, out bool CanViewReport, out bool CanDownloadReport, out bool CanPrintReport)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Securities.DAL.DataBase.GROUPS_DAL objGROUPS = new Securities.DAL.DataBase.GROUPS_DAL();
                objGROUPS.FillPrintOptions(USERNAME, ReportCode, out CanPrintPdf, out CanPrintWord, out CanPrintRtf, out CanPrintExcel, out CanPrintExcelRecords, out CanViewReport, out CanDownloadReport, out CanPrintReport);
            }
            else
            {
                Securities.DAL.DataBase.GROUPS_DAL_MySQL objGROUPS = new Securities.DAL.DataBase.GROUPS_DAL_MySQL();
                objGROUPS.FillPrintOptions(USERNAME, ReportCode, out CanPrintPdf, out CanPrintWord, out CanPrintRtf, out CanPrintExcel, out CanPrintExcelRecords, out CanViewReport, out CanDownloadReport, out CanPrintReport);
            }
        }
        #endregion
    }
}
