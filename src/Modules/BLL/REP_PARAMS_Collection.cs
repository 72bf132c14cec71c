/*
 * REP_PARAMS_Collection is a list of REP_PARAMS report-parameter records that it loads through one
 * of three data-access classes, chosen from the current database type: Oracle, MySQL, or any other
 * type. The loading constructors and getReportsParams pass each query result to FillList, while
 * LoadParameter returns a DataSet and leaves the list untouched. FillList has two overloads. The
 * data-reader overload clears the list and builds one item per row, and the list overload appends
 * the given items. Which overload runs depends on what the data-access call returns. The scalar
 * properties on the collection mirror a single parameter's columns, but none of the loading code
 * reads or writes them.
 */
using System;
using System.Collections.Generic;
using OBRITIX.Framework.Common;
using System.Data;

namespace Modules.BLL
{
    /// <summary>
    /// Summary description for REP_PARAMS_Collection
    /// </summary>
    [Serializable()]
    public class REP_PARAMS_Collection : System.Collections.Generic.List<REP_PARAMS>
    {
        #region Variable Declaration

        /// <summary>
        /// Backing fields for the public properties. They are separate from the REP_PARAMS items
        /// held in the list, and FillList never assigns them.
        /// </summary>
        private int _ID;
        private string _COLUMN_NAME;
        private int _COLUMN_TYPE;
        private int _PARAM_ORDER;
        private string _PARAM_FROM;
        private string _PARAM_TO;
        private string _LABEL1;
        private string _LABEL2;
        private string _P1_QUERY;
        private string _P2_QUERY;
        private string _DEFAULT_FROM;
        private string _DEFAULT_TO;
        private int _P1_MANDATORY;
        private int _P2_MANDATORY;
        /// <summary>
        /// Nullable so that a missing row id can be held as null rather than as 0, the same way
        /// FillList treats the CAM_RPM_ID column.
        /// </summary>
        private int? _CAM_RPM_ID;
        private string _CAM_RPT_CODE;
        private int _COM_ID;
        #endregion

        #region constructor methodes


        /// <summary>
        /// Get the reports params of a report code.
        /// </summary>
        public System.Data.DataSet LoadParameter(string RepportCode, int COM_ID)

        {

            // The database type is checked on every call, and each branch creates a fresh
            // data-access object. Only the Oracle and MySQL queries receive COM_ID.
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {

                Modules.DAL.DataBase.REP_PARAMS_DAL _RP_PARAMS_DAL = new Modules.DAL.DataBase.REP_PARAMS_DAL();

                return _RP_PARAMS_DAL.LoadByRepCode(RepportCode, COM_ID);

            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {


                // The MySQL data-access class exposes the same LoadByRepCode signature as the
                // Oracle one, so both branches pass the report code and company id.
                Modules.DAL.DataBase.REP_PARAMS_DAL_My_SQL _RP_PARAMS_DAL_MySqL = new Modules.DAL.DataBase.REP_PARAMS_DAL_My_SQL();

                return _RP_PARAMS_DAL_MySqL.LoadByRepCode(RepportCode, COM_ID);


            }
            else
            {
                // Every database type other than Oracle and MySQL falls through to this branch,
                // whose LoadByRepCode takes the report code alone.
                Modules.DAL.DataBase.REP_PARAMS_DAL_SQL _RP_PARAMS_DAL_SQL = new Modules.DAL.DataBase.REP_PARAMS_DAL_SQL();

                return _RP_PARAMS_DAL_SQL.LoadByRepCode(RepportCode);

            }
        }
        /// <summary>
        /// Loads every parameter of the given report into this collection, picking the data-access
        /// class the same way LoadParameter does. Existing items are removed only when the
        /// data-reader overload of FillList runs.
        /// </summary>
        public void getReportsParams(String ReportCode, int COM_ID)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.REP_PARAMS_DAL _RP_PARAMS_DAL = new Modules.DAL.DataBase.REP_PARAMS_DAL();
                FillList(_RP_PARAMS_DAL.LoadAllByReportCode(ReportCode, COM_ID));
            }
            else
            {
                if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
                {
                    Modules.DAL.DataBase.REP_PARAMS_DAL_My_SQL _RP_PARAMS_DAL_MYSQL = new Modules.DAL.DataBase.REP_PARAMS_DAL_My_SQL();
                    FillList(_RP_PARAMS_DAL_MYSQL.LoadAllByReportCode(ReportCode, COM_ID));

                }
                else
                {
                    Modules.DAL.DataBase.REP_PARAMS_DAL_SQL _RP_PARAMS_DAL_SQL = new Modules.DAL.DataBase.REP_PARAMS_DAL_SQL();
                    FillList(_RP_PARAMS_DAL_SQL.LoadAllByReportCode(ReportCode));
                }
            }
        }

        /// <summary>
        /// Builds a collection of the parameters that belong under ParentParamID for the report
        /// CAM_RPT_CODE, with the query chosen by database type in the same three-way split as the
        /// other loaders.
        /// </summary>
        public REP_PARAMS_Collection(int ParentParamID, string CAM_RPT_CODE, int COM_ID)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.REP_PARAMS_DAL _RP_PARAMS_DAL = new Modules.DAL.DataBase.REP_PARAMS_DAL();
                FillList(_RP_PARAMS_DAL.LoadChildParams(ParentParamID, CAM_RPT_CODE, COM_ID));
            }
            else
            {
                if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
                {
                    Modules.DAL.DataBase.REP_PARAMS_DAL_My_SQL _RP_PARAMS_DAL_My_SQL = new Modules.DAL.DataBase.REP_PARAMS_DAL_My_SQL();
                    FillList(_RP_PARAMS_DAL_My_SQL.LoadChildParams(ParentParamID, CAM_RPT_CODE, COM_ID));

                }
                else
                {
                    Modules.DAL.DataBase.REP_PARAMS_DAL_SQL _RP_PARAMS_DAL_SQL = new Modules.DAL.DataBase.REP_PARAMS_DAL_SQL();
                    FillList(_RP_PARAMS_DAL_SQL.LoadChildParams(ParentParamID, CAM_RPT_CODE));

                }
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The properties below hold one parameter's values on the collection object itself.
        /// Setting them does not change any item in the list.
        /// </summary>
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        public string COLUMN_NAME
        {
            get { return _COLUMN_NAME; }
            set { _COLUMN_NAME = value; }
        }
        public int COLUMN_TYPE
        {
            get { return _COLUMN_TYPE; }
            set { _COLUMN_TYPE = value; }
        }
        public int PARAM_ORDER
        {
            get { return _PARAM_ORDER; }
            set { _PARAM_ORDER = value; }
        }
        public string PARAM_FROM
        {
            get { return _PARAM_FROM; }
            set { _PARAM_FROM = value; }
        }
        public string PARAM_TO
        {
            get { return _PARAM_TO; }
            set { _PARAM_TO = value; }
        }
        public string LABEL1
        {
            get { return _LABEL1; }
            set { _LABEL1 = value; }
        }
        public string LABEL2
        {
            get { return _LABEL2; }
            set { _LABEL2 = value; }
        }
        public string P1_QUERY
        {
            get { return _P1_QUERY; }
            set { _P1_QUERY = value; }
        }
        public string P2_QUERY
        {
            get { return _P2_QUERY; }
            set { _P2_QUERY = value; }
        }
        public string DEFAULT_FROM
        {
            get { return _DEFAULT_FROM; }
            set { _DEFAULT_FROM = value; }
        }
        public string DEFAULT_TO
        {
            get { return _DEFAULT_TO; }
            set { _DEFAULT_TO = value; }
        }
        /// <summary>
        /// Mandatory flags are plain integers here, matching how FillList converts the P1_MANDATORY
        /// and P2_MANDATORY columns with Convert.ToInt32.
        /// </summary>
        public int P1_MANDATORY
        {
            get { return _P1_MANDATORY; }
            set { _P1_MANDATORY = value; }
        }
        public int P2_MANDATORY
        {
            get { return _P2_MANDATORY; }
            set { _P2_MANDATORY = value; }
        }
        /// <summary>
        /// Null means the parameter has no CAM_RPM_ID value.
        /// </summary>
        public int? CAM_RPM_ID
        {
            get { return _CAM_RPM_ID; }
            set { _CAM_RPM_ID = value; }
        }
        public string CAM_RPT_CODE
        {
            get { return _CAM_RPT_CODE; }
            set { _CAM_RPT_CODE = value; }
        }
        public int COM_ID
        {
            get { return _COM_ID; }
            set { _COM_ID = value; }
        }
        #endregion


        # region Constructor Methodes

        /// <summary>
        /// Create a new instance of REP_PARAMS_Collection class.
        /// </summary>
        public REP_PARAMS_Collection()
        {
        }

        /// <summary>
        /// Get all reports params 
        /// </summary>
        public REP_PARAMS_Collection(JalvoTro.BLL.UtilitiesBLL.FilterType full,int COM_ID)
        {
            // Only FilterType.Full triggers a load. Any other filter value returns an empty
            // collection without touching the database.
            if (full == JalvoTro.BLL.UtilitiesBLL.FilterType.Full)
            {
                if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
                {
                    Modules.DAL.DataBase.REP_PARAMS_DAL _RP_PARAMS_DAL = new Modules.DAL.DataBase.REP_PARAMS_DAL();
                    FillList(_RP_PARAMS_DAL.LoadAll(COM_ID));
                }
                else
                {
                    if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
                    {
                         Modules.DAL.DataBase.REP_PARAMS_DAL_My_SQL _RP_PARAMS_DAL_My_SQL = new  Modules.DAL.DataBase.REP_PARAMS_DAL_My_SQL();
                         FillList(_RP_PARAMS_DAL_My_SQL.LoadAll(COM_ID));

                    }
                    else
                    {
                        Modules.DAL.DataBase.REP_PARAMS_DAL_SQL _RP_PARAMS_DAL_SQL = new Modules.DAL.DataBase.REP_PARAMS_DAL_SQL();
                        FillList(_RP_PARAMS_DAL_SQL.LoadAll());

                    }
                }
            }
        }
        /// <summary>
        /// Fill Reports Parameters  List after it Passed.
        /// </summary>
        private void FillList(IDataReader _dtrDataReader)
        {
            // An exception while reading rows is logged and not rethrown. Callers therefore get
            // whatever items were added before the failure instead of an error, and the finally
            // block closes and disposes the reader in every case.
            try
            {
                // The list is cleared first so that reloading replaces earlier items rather than
                // appending to them.
                this.Clear();

                while (_dtrDataReader.Read())
                {
                    // ID, COLUMN_TYPE, PARAM_ORDER, the two mandatory flags and CRG_COM_ID go
                    // through Convert.ToInt32, which throws on DBNull. A NULL in any of them ends
                    // the loop at that row through the catch block.
                    Int32 iID = Convert.ToInt32(_dtrDataReader["ID"]);
                    String strCOLUMN_NAME = _dtrDataReader["COLUMN_NAME"].ToString();
                    Int32 iCOLUMN_TYPE = Convert.ToInt32(_dtrDataReader["COLUMN_TYPE"]);
                    Int32 iPARAM_ORDER = Convert.ToInt32(_dtrDataReader["PARAM_ORDER"]);
                    // Optional text columns are mapped to String.Empty when NULL. COLUMN_NAME,
                    // LABEL1 and CAM_RPT_CODE call ToString directly, and DBNull.Value.ToString()
                    // also yields an empty string.
                    String strPARAM_FROM = _dtrDataReader["PARAM_FROM"] != DBNull.Value ? _dtrDataReader["PARAM_FROM"].ToString() : String.Empty;
                    String strPARAM_TO = _dtrDataReader["PARAM_TO"] != DBNull.Value ? _dtrDataReader["PARAM_TO"].ToString() : String.Empty;
                    String strLABEL1 = _dtrDataReader["LABEL1"].ToString();
                    String strLABEL2 = _dtrDataReader["LABEL2"] != DBNull.Value ? _dtrDataReader["LABEL2"].ToString() : String.Empty;
                    String strP1_QUERY = _dtrDataReader["P1_QUERY"] != DBNull.Value ? _dtrDataReader["P1_QUERY"].ToString() : String.Empty;
                    String strP2_QUERY = _dtrDataReader["P2_QUERY"] != DBNull.Value ? _dtrDataReader["P2_QUERY"].ToString() : String.Empty;
                    String strDEFAULT_FROM = _dtrDataReader["DEFAULT_FROM"] != DBNull.Value ? _dtrDataReader["DEFAULT_FROM"].ToString() : String.Empty;
                    String strDEFAULT_TO = _dtrDataReader["DEFAULT_TO"] != DBNull.Value ? _dtrDataReader["DEFAULT_TO"].ToString() : String.Empty;
                    Int32 iP1_MANDATORY = Convert.ToInt32(_dtrDataReader["P1_MANDATORY"]);
                    Int32 iP2_MANDATORY = Convert.ToInt32(_dtrDataReader["P2_MANDATORY"]);
                    // A NULL here stays null instead of becoming 0. For example, a stored 7
                    // becomes 7, and a missing value becomes null.
                    int? iCAM_RPM_ID = _dtrDataReader["CAM_RPM_ID"] == DBNull.Value ? null : (int?)Convert.ToInt32(_dtrDataReader["CAM_RPM_ID"]);
                    String strCAM_RPT_CODE = _dtrDataReader["CAM_RPT_CODE"].ToString();
                    // The item's company id comes from the CRG_COM_ID column, not from a column
                    // named COM_ID.
                    Int32 iCOM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);

                    // All seventeen arguments are positional, so their order must match the
                    // REP_PARAMS constructor exactly. Several are strings or ints next to each
                    // other, and a swap would still compile.
                    REP_PARAMS REP_PARAMSItem = new REP_PARAMS(iID
                                                            , strCOLUMN_NAME
                                                            , iCOLUMN_TYPE
                                                            , iPARAM_ORDER
                                                            , strPARAM_FROM
                                                            , strPARAM_TO
                                                            , strLABEL1
                                                            , strLABEL2
                                                            , strP1_QUERY
                                                            , strP2_QUERY
                                                            , strDEFAULT_FROM
                                                            , strDEFAULT_TO
                                                            , iP1_MANDATORY
                                                            , iP2_MANDATORY
                                                            , iCAM_RPM_ID
                                                            , strCAM_RPT_CODE
                                                            , iCOM_ID);
                    this.Add(REP_PARAMSItem);
                }
            }
            catch (Exception ex)
            {
                LogLibrary.WriteErrorLog("Error in getting the parameters of reports");
                LogLibrary.WriteErrorLog(ex);
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();

            }
            finally
            {
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();
                // Forces a full garbage collection after every load, whether or not reading
                // succeeded.
                GC.Collect();
            }
        }
        /// <summary>
        /// Appends the given items without clearing, so any items already in the collection are
        /// kept ahead of them.
        /// </summary>
        private void FillList(List<REP_PARAMS> lParams)
        {
            foreach (var item in lParams)
            {
                Add(item);
            }
        }
        #endregion
    }
}
