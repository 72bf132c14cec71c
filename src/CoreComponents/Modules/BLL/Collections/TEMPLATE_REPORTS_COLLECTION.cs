/*
 * Loads the template-to-report links for a company into a list at construction time. The
 * constructor picks a data-access class from UtilitiesBLL.CurrentDBType and passes its reader to
 * FillList, which builds one TEMPLATE_REPORTS per row and then closes the reader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using JalvoTro.BLL;
using CoreComponents.Modules.DAL;
using CoreComponents.Modules.DAL_SQL;
using CoreComponents.Modules.DAL_MySQL;

namespace CoreComponents.Modules.BLL.Collections
{
    public class TEMPLATE_REPORTS_COLLECTION : List<TEMPLATE_REPORTS>
    {
        public TEMPLATE_REPORTS_COLLECTION(int COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                TEMPLATE_REPORTS_DAL objDatabase = new TEMPLATE_REPORTS_DAL();

                FillList(objDatabase.LoadAll(COM_ID));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                TEMPLATE_REPORTS_DAL_My_SQL objDatabase = new TEMPLATE_REPORTS_DAL_My_SQL();

                FillList(objDatabase.LoadAll(COM_ID));
            }
            else
            {
                // The SQL Server branch calls LoadAll with no arguments, so COM_ID is not passed
                // on this path.
                TEMPLATE_REPORTS_DAL_SQL objDatabase = new TEMPLATE_REPORTS_DAL_SQL();

                FillList(objDatabase.LoadAll());
            }           
        }

        private void FillList(IDataReader _dtrDataReader)
        {
            this.Clear();

            while (_dtrDataReader.Read())
            {
                int ID = Convert.ToInt32(_dtrDataReader["ID"]);
                // Reads the template ID from the CAM_TEMPLATE_ID column; it must be non-null, or
                // Convert.ToInt32 throws.
                int TEMPLATE_ID = Convert.ToInt32(_dtrDataReader["CAM_TEMPLATE_ID"]);
                // Convert.ToString turns a DBNull report code into an empty string rather than
                // failing.
                string RPT_CODE = System.Convert.ToString(_dtrDataReader["CAM_RPT_CODE"]);

                this.Add(new TEMPLATE_REPORTS(ID, TEMPLATE_ID, RPT_CODE));
            }

            //Close the reader
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }
    }
}
