/*
 * Reads report parameter value rows (VALUE, NAME, NAME2, VALUE_ORDER, CAM_RPM_ID, CAM_RPT_CODE)
 * from the database. LoadParamValues returns a DataSet directly and leaves the list untouched. The
 * FilterType and report-code constructors instead fill the list itself through FillList. In every
 * case the data-access class is chosen at each call from UtilitiesBLL.CurrentDBType:
 * REP_PARAMS_VALUES_DAL for Oracle, REP_PARAMS_VALUES_DAL_My_SQL for MySql, and
 * REP_PARAMS_VALUES_DAL_SQL for any other value.
 */
using System;
using System.Data;
using Modules.DAL.DataBase;

namespace Modules.BLL
{
	public class REP_PARAMS_VALUES_Collection: System.Collections.Generic.List<REP_PARAMS_VALUES>
	{
        /// <summary>
        /// Reads no instance state, and the DataSet comes straight from the selected class,
        /// filtered by both ReportCode and ParamID.
        /// </summary>
        public DataSet LoadParamValues(string ReportCode, int ParamID)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.REP_PARAMS_VALUES_DAL objAction = new Modules.DAL.DataBase.REP_PARAMS_VALUES_DAL();
                return objAction.LoadParamValues(ReportCode, ParamID);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.REP_PARAMS_VALUES_DAL_My_SQL objAction = new Modules.DAL.DataBase.REP_PARAMS_VALUES_DAL_My_SQL();
                return objAction.LoadParamValues(ReportCode, ParamID);
            }
            else
            {
                Modules.DAL.DataBase.REP_PARAMS_VALUES_DAL_SQL objAction = new Modules.DAL.DataBase.REP_PARAMS_VALUES_DAL_SQL();
                return objAction.LoadParamValues(ReportCode, ParamID);
            }
        }
        
		public REP_PARAMS_VALUES_Collection()
		{
		}

        /// <summary>
        /// Loads every row only for FilterType.Full, and any other value leaves the list empty.
        /// </summary>
        public REP_PARAMS_VALUES_Collection(JalvoTro.BLL.UtilitiesBLL.FilterType full)
        {
            if (full == JalvoTro.BLL.UtilitiesBLL.FilterType.Full)
            {
                if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
                {
                    Modules.DAL.DataBase.REP_PARAMS_VALUES_DAL objAction = new Modules.DAL.DataBase.REP_PARAMS_VALUES_DAL();
                    FillList(objAction.LoadAll());
                }
                else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
                {
                    Modules.DAL.DataBase.REP_PARAMS_VALUES_DAL_My_SQL objAction = new Modules.DAL.DataBase.REP_PARAMS_VALUES_DAL_My_SQL();
                    FillList(objAction.LoadAll());
                }
                else
                {
                    Modules.DAL.DataBase.REP_PARAMS_VALUES_DAL_SQL objAction = new Modules.DAL.DataBase.REP_PARAMS_VALUES_DAL_SQL();
                    FillList(objAction.LoadAll());
                }
            }
        }

        /// <summary>
        /// Loads the rows for one report code. All three Load_By_Report_Code methods must return
        /// the columns that FillList reads by name, or the indexer fails on the missing column.
        /// </summary>
        public REP_PARAMS_VALUES_Collection(string CAM_RPT_CODE)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.REP_PARAMS_VALUES_DAL objAction = new Modules.DAL.DataBase.REP_PARAMS_VALUES_DAL();
                FillList(objAction.Load_By_Report_Code(CAM_RPT_CODE));
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.REP_PARAMS_VALUES_DAL_My_SQL objAction = new Modules.DAL.DataBase.REP_PARAMS_VALUES_DAL_My_SQL();
                FillList(objAction.Load_By_Report_Code(CAM_RPT_CODE));
            }
            else
            {
                Modules.DAL.DataBase.REP_PARAMS_VALUES_DAL_SQL objAction = new Modules.DAL.DataBase.REP_PARAMS_VALUES_DAL_SQL();
                FillList(objAction.Load_By_Report_Code(CAM_RPT_CODE));
            }
        }
        private void FillList(IDataReader _dtrDataReader)
        {
            // Clear runs before the loop, so after FillList the list holds exactly the rows of the
            // given reader.
            this.Clear();
            while (_dtrDataReader.Read())
            {
                string strVALUE = _dtrDataReader["VALUE"].ToString();
                string strNAME = _dtrDataReader["NAME"].ToString();
                // NAME2 is the one column in this loop with a NULL check, and it becomes
                // String.Empty. VALUE_ORDER and CAM_RPM_ID go through Convert.ToInt32, which
                // throws on NULL.
                string strNAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? _dtrDataReader["NAME2"].ToString() : String.Empty;
                int intVALUE_ORDER = Convert.ToInt32(_dtrDataReader["VALUE_ORDER"]);
                int intCAM_RPM_ID = Convert.ToInt32(_dtrDataReader["CAM_RPM_ID"]);
                string strCAM_RPT_CODE = _dtrDataReader["CAM_RPT_CODE"].ToString();
                // Entries are added in the order the reader returns them. Nothing here sorts by
                // VALUE_ORDER.
                this.Add(new REP_PARAMS_VALUES(strVALUE, strNAME, strNAME2, intVALUE_ORDER, intCAM_RPM_ID, strCAM_RPT_CODE));
            }
            // FillList closes and disposes the reader after the last row.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }
    }
}
