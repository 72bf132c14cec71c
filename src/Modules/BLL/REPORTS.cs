/*
 * Represents one report record and its bill-report variant, and reads and writes it through a DAL
 * class picked on each call from UtilitiesBLL.CurrentDBType. REPORTS_DAL serves Oracle,
 * REPORTS_DAL_My_SQL serves MySql, and for Insert, Update, Load and Delete any other type uses
 * REPORTS_DAL_SQL. Callers either fill properties and call a write method, or set CODE and COM_ID
 * through getReportByCode to load. Attachment, printer, application, system, country and company
 * values travel only on the Oracle and MySQL paths. GetReportParameter sends every non-Oracle type
 * to the MySQL class, and the three bill-report methods act only for Oracle or MySql.
 */
using System;
using System.Collections;
using JalvoTro.BLL;

namespace Modules.BLL
{
    public class REPORTS
    {
        private bool _REPORT_BUILDER_SOURCE;
        private string _REPORT_BUILDER_FILE_NAME;

        private string _CODE;
        private string _REPORT_NAME;
        private string _REPORT_NAME2;
        private int _REPORT_ORDER;
        private int _CAM_RMU_ID;
        private string _DESCRIPTION;
        /// <summary>
        /// Nullable, like _CAM_APP_ID, so a missing value can be loaded and sent on as null.
        /// </summary>
        private int? _IS_ATTACHMENT;
        private string _ATTACHMENT_NAME;
        private string _DEFAULT_PRINTER;
        private int _IS_WRITABLE_REPORT;
        private int? _CAM_APP_ID;
        private DateTime _CREATIONDATE;
        /// <summary>
        /// These audit fields are used only by the bill-report methods. InsertBillReports sends
        /// Created_By and CREATIONDATE, and UpdateBillReports sends Modify_By and
        /// Modification_Date.
        /// </summary>
        private string _Created_By;
        private DateTime _Modification_Date;
        private string _Modify_By;
        /// <summary>
        /// _APP_ID and _SYS_ID feed only the bill-report methods. Insert, Update and Load use
        /// _CAM_APP_ID and _CAM_SYS_ID instead.
        /// </summary>
        private int _APP_ID;
        private int _COM_ID;
        private string _SYS_ID;
        private string _CAM_SYS_ID;
        private int _REP_ID;
        private string _Countries;
        /// <summary>
        /// Exposed as OLD_COM_ID and sent only by UpdateBillReports, next to the current COM_ID.
        /// </summary>
        private int _OLD_CRG_COM_ID;
        private int _REPORT_TYPE;
        private string _REPORT_TYPE_DESC;

         
       

        #region Delete Method
        /// <summary>
        /// Deletes by CODE and COM_ID on Oracle and MySQL but by CODE alone on the SQL path, so
        /// COM_ID matters only for the first two. Returns the DAL's string result.
        /// </summary>
        public string Delete()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.REPORTS_DAL DAL = new Modules.DAL.DataBase.REPORTS_DAL();
                return DAL.Delete(this._CODE,this._COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.REPORTS_DAL_My_SQL DAL = new Modules.DAL.DataBase.REPORTS_DAL_My_SQL();
                return DAL.Delete(this._CODE, this._COM_ID);
            }
            else
            {
                Modules.DAL.DataBase.REPORTS_DAL_SQL DAL = new Modules.DAL.DataBase.REPORTS_DAL_SQL();
                return DAL.Delete(this._CODE);
                
            }
        }
        #endregion Delete Method
public bool REPORT_BUILDER_SOURCE
{
    get {
        return _REPORT_BUILDER_SOURCE;
    }
    set {
        _REPORT_BUILDER_SOURCE = value;
    }
}

public string REPORT_BUILDER_FILE_NAME
{
    get {
        return _REPORT_BUILDER_FILE_NAME;
    }
    set {
        _REPORT_BUILDER_FILE_NAME = value;
    }
}
        /// <summary>
        /// Reads none of this object's fields; it forwards its three arguments and returns the
        /// DAL's Hashtable. Only Oracle is tested, so MySql, SQL Server and any other type all go
        /// to REPORTS_DAL_My_SQL.
        /// </summary>
        public Hashtable GetReportParameter(int ConnectionType,string Company_Symbol,string ReportName)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.REPORTS_DAL DAL = new Modules.DAL.DataBase.REPORTS_DAL();
                return DAL.GetReportParameter(ConnectionType,Company_Symbol,ReportName);
            }
            else 
            {
                Modules.DAL.DataBase.REPORTS_DAL_My_SQL DAL = new Modules.DAL.DataBase.REPORTS_DAL_My_SQL();
                return DAL.GetReportParameter(ConnectionType, Company_Symbol, ReportName); 
            }
        }

        #region Operational Properties
        public string CODE
        {
            get { return _CODE; }
            set { _CODE = value; }
        }
        public string REPORT_NAME
        {
            get { return _REPORT_NAME; }
            set { _REPORT_NAME = value; }
        }
        public string REPORT_NAME2
        {
            get { return _REPORT_NAME2; }
            set { _REPORT_NAME2 = value; }
        }
        public int REPORT_ORDER
        {
            get { return _REPORT_ORDER; }
            set { _REPORT_ORDER = value; }
        }
        public int CAM_RMU_ID
        {
            get { return _CAM_RMU_ID; }
            set { _CAM_RMU_ID = value; }
        }
        public string DESCRIPTION
        {
            get { return _DESCRIPTION; }
            set { _DESCRIPTION = value; }
        }
        public int? IS_ATTACHMENT
        {
            get { return _IS_ATTACHMENT; }
            set { _IS_ATTACHMENT =value; }
        }
        public string ATTACHMENT_NAME
        {
            get { return _ATTACHMENT_NAME; }
            set { _ATTACHMENT_NAME = value; }
        }
        public string DEFAULT_PRINTER
        {
            get { return _DEFAULT_PRINTER; }
            set { _DEFAULT_PRINTER = value; }
        }
        public int IS_WRITABLE_REPORT
        {
            get { return _IS_WRITABLE_REPORT; }
            set { _IS_WRITABLE_REPORT = value; }
        }
        public int? CAM_APP_ID
        {
            get { return _CAM_APP_ID; }
            set { _CAM_APP_ID = value; }
        }
        public DateTime CREATIONDATE
        {
            get { return _CREATIONDATE; }
            set { _CREATIONDATE = value; }
        }
        public string Created_By
        {
            get { return _Created_By; }
            set { _Created_By = value; }
        }
        public DateTime Modification_Date
        {
            get { return _Modification_Date; }
            set { _Modification_Date = value; }
        }
        public string Modify_By
        {
            get { return _Modify_By; }
            set { _Modify_By = value; }
        }
        public int APP_ID
        {
            get { return _APP_ID; }
            set { _APP_ID = value; }
        }

        public int COM_ID
        {
            get { return _COM_ID; }
            set { _COM_ID = value; }
        }
        /// <summary>
        /// The property name differs from its field _OLD_CRG_COM_ID. The value reaches the database
        /// only through UpdateBillReports.
        /// </summary>
        public int OLD_COM_ID
        {
            get { return _OLD_CRG_COM_ID; }
            set { _OLD_CRG_COM_ID = value; }
        }
        

        public string SYS_ID
        {
            get { return _SYS_ID; }
            set { _SYS_ID  = value; }
        }

        public string CAM_SYS_ID
        {
            get { return _CAM_SYS_ID; }
            set { _CAM_SYS_ID = value; }
        }
        public int REP_ID
        {
            get { return _REP_ID; }
            set { _REP_ID = value; }
        }

        public string Countries
        {
            get { return _Countries; }
            set { _Countries = value; }
        }

        public int REPORT_TYPE
        {
            get { return _REPORT_TYPE; }
            set { _REPORT_TYPE = value; }
        }
        public string REPORT_TYPE_DESC
        {
            get { return _REPORT_TYPE_DESC; }
            set { _REPORT_TYPE_DESC = value; }
        }
        #endregion Operational Properties

        public REPORTS()
        {
        }
        #region Public Load Method
        /// <summary>
        /// Loads into this instance rather than constructing a new one. It sets CODE and COM_ID,
        /// then Load overwrites every field it passes by ref. On the SQL path COM_ID is stored but
        /// not sent to the DAL.
        /// </summary>
        public void  getReportByCode(string CODE,int COM_ID)
        {
            _CODE = CODE;
            _COM_ID = COM_ID;
            Load();
        }
        #endregion Public Load Method
        #region Parameterized Constructors

        /// <summary>
        /// Sets the eight given values and leaves every other field at its default. For example,
        /// IS_ATTACHMENT and CAM_APP_ID stay null and COM_ID stays 0, and Insert or Update would
        /// send those defaults unless they are set first.
        /// </summary>
        public REPORTS(string CODE, string REPORT_NAME, string REPORT_NAME2, int REPORT_ORDER, int CAM_RMU_ID, string DESCRIPTION, int REPORT_TYPE, string REPORT_TYPE_DESC) 
        {
            this._CODE = CODE;
            this._REPORT_NAME = REPORT_NAME;
            this._REPORT_NAME2 = REPORT_NAME2;
            this._REPORT_ORDER = REPORT_ORDER;
            this._CAM_RMU_ID = CAM_RMU_ID;
            this._DESCRIPTION = DESCRIPTION;
            this._REPORT_TYPE = REPORT_TYPE;
            this._REPORT_TYPE_DESC = REPORT_TYPE_DESC;
        }
        /// <summary>
        /// Same as the eight-argument overload, but REPORT_TYPE and REPORT_TYPE_DESC stay 0 and
        /// null.
        /// </summary>
        public REPORTS(string CODE, string REPORT_NAME, string REPORT_NAME2, int REPORT_ORDER, int CAM_RMU_ID, string DESCRIPTION)
        {
            this._CODE = CODE;
            this._REPORT_NAME = REPORT_NAME;
            this._REPORT_NAME2 = REPORT_NAME2;
            this._REPORT_ORDER = REPORT_ORDER;
            this._CAM_RMU_ID = CAM_RMU_ID;
            this._DESCRIPTION = DESCRIPTION;
        }

        #endregion Parameterized Constructors
        #region Private Insert Functions
        /// <summary>
        /// Sends the current state to the DAL and replaces CODE with the string it returns. Nothing
        /// is returned, so callers read CODE afterwards. The property getters used alongside the
        /// fields return those same fields, so this.IS_ATTACHMENT and _IS_ATTACHMENT hold the same
        /// value. COM_ID and CAM_SYS_ID should be set before the Oracle and MySQL calls, or 0 and
        /// null are sent.
        /// </summary>
        public void Insert()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.REPORTS_DAL DAL = new Modules.DAL.DataBase.REPORTS_DAL();
                _CODE = DAL.Insert(this._CODE, this._REPORT_NAME, this._REPORT_NAME2, this._REPORT_ORDER, this._CAM_RMU_ID, this._DESCRIPTION, this.IS_ATTACHMENT, this.ATTACHMENT_NAME, this.DEFAULT_PRINTER, this.IS_WRITABLE_REPORT, this.CAM_APP_ID, this._REP_ID, this.CAM_SYS_ID, this._Countries,this._COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.REPORTS_DAL_My_SQL DAL = new Modules.DAL.DataBase.REPORTS_DAL_My_SQL();
                _CODE = DAL.Insert(this._CODE, this._REPORT_NAME, this._REPORT_NAME2, this._REPORT_ORDER, this._CAM_RMU_ID, this._DESCRIPTION, this.IS_ATTACHMENT, this.ATTACHMENT_NAME, this.DEFAULT_PRINTER, this.IS_WRITABLE_REPORT, this.CAM_APP_ID, this._REP_ID, this.CAM_SYS_ID, this._Countries, this._COM_ID);
            }
            else
            {
                Modules.DAL.DataBase.REPORTS_DAL_SQL DAL = new Modules.DAL.DataBase.REPORTS_DAL_SQL();
                _CODE = DAL.Insert(this._CODE, this._REPORT_NAME, this._REPORT_NAME2, this._REPORT_ORDER, this._CAM_RMU_ID, this._DESCRIPTION);
                
            }
        }
        #endregion Private Insert Functions
        #region Private Update Functions
        /// <summary>
        /// Writes the fields back and reads nothing back. The Oracle and MySQL calls take the same
        /// fifteen values in the same order as Insert, and the SQL call takes the six core values.
        /// </summary>
        public void Update()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.REPORTS_DAL DAL = new Modules.DAL.DataBase.REPORTS_DAL();
                DAL.Update(this._CODE,this._REPORT_NAME,this._REPORT_NAME2,this._REPORT_ORDER,this._CAM_RMU_ID,this._DESCRIPTION,this._IS_ATTACHMENT,this._ATTACHMENT_NAME,this.DEFAULT_PRINTER,this.IS_WRITABLE_REPORT,this.CAM_APP_ID,this._REP_ID,this._CAM_SYS_ID,this._Countries,this._COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.REPORTS_DAL_My_SQL DAL = new Modules.DAL.DataBase.REPORTS_DAL_My_SQL();
                DAL.Update(this._CODE, this._REPORT_NAME, this._REPORT_NAME2, this._REPORT_ORDER, this._CAM_RMU_ID, this._DESCRIPTION, this._IS_ATTACHMENT, this._ATTACHMENT_NAME, this.DEFAULT_PRINTER, this.IS_WRITABLE_REPORT, this.CAM_APP_ID, this._REP_ID, this._CAM_SYS_ID, this._Countries, this._COM_ID);
            }
            else
            {
                Modules.DAL.DataBase.REPORTS_DAL_SQL DAL = new Modules.DAL.DataBase.REPORTS_DAL_SQL();
                DAL.Update(this._CODE, this._REPORT_NAME, this._REPORT_NAME2, this._REPORT_ORDER, this._CAM_RMU_ID,this._DESCRIPTION);
                
            }
        }
        #endregion Private Update Functions
        #region Load Method
        /// <summary>
        /// Passes fields by ref so the DAL fills this object directly. CODE and COM_ID are among
        /// them, so whatever was set beforehand, as getReportByCode does, is what the DAL receives.
        /// The argument order differs from Insert: CAM_APP_ID, CAM_SYS_ID, COM_ID, REP_ID,
        /// Countries. A change to the DAL signature must keep this order. REPORT_TYPE, its
        /// description and the audit fields are not loaded.
        /// </summary>
        public void Load()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.REPORTS_DAL DAL = new Modules.DAL.DataBase.REPORTS_DAL();
                DAL.Load(ref _CODE, ref _REPORT_NAME, ref _REPORT_NAME2, ref _REPORT_ORDER, ref _CAM_RMU_ID, ref _DESCRIPTION, ref _IS_ATTACHMENT, ref _ATTACHMENT_NAME, ref _DEFAULT_PRINTER, ref _IS_WRITABLE_REPORT, ref _CAM_APP_ID, ref _CAM_SYS_ID, ref _COM_ID, ref _REP_ID, ref _Countries);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.REPORTS_DAL_My_SQL DAL = new Modules.DAL.DataBase.REPORTS_DAL_My_SQL();
                DAL.Load(ref _CODE, ref _REPORT_NAME, ref _REPORT_NAME2, ref _REPORT_ORDER, ref _CAM_RMU_ID, ref _DESCRIPTION, ref _IS_ATTACHMENT, ref _ATTACHMENT_NAME, ref _DEFAULT_PRINTER, ref _IS_WRITABLE_REPORT, ref _CAM_APP_ID, ref _CAM_SYS_ID, ref _COM_ID, ref _REP_ID, ref _Countries);
            }
            else
            {
                Modules.DAL.DataBase.REPORTS_DAL_SQL DAL = new Modules.DAL.DataBase.REPORTS_DAL_SQL();
                DAL.Load(ref _CODE, ref _REPORT_NAME, ref _REPORT_NAME2, ref _REPORT_ORDER, ref _CAM_RMU_ID, ref _DESCRIPTION);
                
            }
        }
        #endregion Load Method
        #region CRG_BIL_REPORTS
        /// <summary>
        /// Inserts through the bill-report DAL call, sending APP_ID and SYS_ID rather than
        /// CAM_APP_ID and CAM_SYS_ID, plus Created_By and CREATIONDATE. CODE is then replaced with
        /// the returned string. For a type other than Oracle or MySql no branch matches, nothing is
        /// written and CODE is unchanged.
        /// </summary>
        public void InsertBillReports()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.REPORTS_DAL DAL = new Modules.DAL.DataBase.REPORTS_DAL();
                _CODE = DAL.InsertBillReport(this._CODE, this._REPORT_NAME, this._REPORT_NAME2, this._REPORT_ORDER, this._Created_By, this._CREATIONDATE, this._COM_ID, this._SYS_ID, this._APP_ID, this._REP_ID, this._Countries);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.REPORTS_DAL_My_SQL DAL = new Modules.DAL.DataBase.REPORTS_DAL_My_SQL();
                _CODE = DAL.InsertBillReport(this._CODE, this._REPORT_NAME, this._REPORT_NAME2, this._REPORT_ORDER, this._Created_By, this._CREATIONDATE, this._COM_ID, this._SYS_ID, this._APP_ID, this._REP_ID, this._Countries);
            }
        }

        /// <summary>
        /// Writes the bill-report row with Modify_By and Modification_Date. The argument order
        /// differs from InsertBillReports: APP_ID, then SYS_ID, then COM_ID. OLD_COM_ID is passed
        /// last, after the current COM_ID. Nothing is returned or read back, and only Oracle or
        /// MySql get a branch.
        /// </summary>
        public void UpdateBillReports()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.REPORTS_DAL DAL = new Modules.DAL.DataBase.REPORTS_DAL();
                DAL.UpdateBillReport(this._CODE, this._REPORT_NAME, this._REPORT_NAME2, this._REPORT_ORDER, this._Modify_By, this._Modification_Date,this._APP_ID,this._SYS_ID,this._COM_ID,this._REP_ID,this._Countries,this._OLD_CRG_COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.REPORTS_DAL_My_SQL DAL = new Modules.DAL.DataBase.REPORTS_DAL_My_SQL();
                DAL.UpdateBillReport(this._CODE, this._REPORT_NAME, this._REPORT_NAME2, this._REPORT_ORDER, this._Modify_By, this._Modification_Date, this._APP_ID, this._SYS_ID, this._COM_ID, this._REP_ID, this._Countries, this._OLD_CRG_COM_ID);
            }
        }
        /// <summary>
        /// Takes CODE and the company id as arguments instead of reading fields, so the instance's
        /// own state plays no part. It calls the DAL's DeleteReport, returns nothing unlike Delete,
        /// and does nothing outside Oracle and MySql.
        /// </summary>
        public void DeleteBillReports(string CODE,int Com_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.REPORTS_DAL DAL = new Modules.DAL.DataBase.REPORTS_DAL();
                DAL.DeleteReport(CODE,Com_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.REPORTS_DAL_My_SQL DAL = new Modules.DAL.DataBase.REPORTS_DAL_My_SQL();
                DAL.DeleteReport(CODE, Com_ID);
            }
        }
        #endregion 
    }
}
