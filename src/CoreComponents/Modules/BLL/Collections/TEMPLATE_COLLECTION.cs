/*
 * Loads TEMPLATE rows into a list at construction time. Each constructor picks a data-access class
 * from UtilitiesBLL.CurrentDBType, takes a data reader from it (all rows, or a search by name,
 * description, business unit, status and code), and passes it to FillList. FillList turns each row
 * into a TEMPLATE, then closes the reader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalvoTro.BLL;
using Modules.DAL.DataBase;
using Modules.BLL;
using CoreComponents.Modules.DAL;
using CoreComponents.Modules.DAL_MySQL;
using CoreComponents.Modules.DAL_SQL;

namespace CoreComponents.Modules.BLL.Collections
{
    public class TEMPLATE_COLLECTION: List<TEMPLATE>
    {
        public TEMPLATE_COLLECTION()
        {
            // Any database type other than Oracle or MySql falls through to the SQL Server
            // data-access class.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                TEMPLATE_DAL objDatabase = new TEMPLATE_DAL();

                FillList(objDatabase.LoadAll());
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                TEMPLATE_DAL_My_SQL objDatabase = new TEMPLATE_DAL_My_SQL();

                FillList(objDatabase.LoadAll());
            }
            else
            {
                Template_DAL_SQL objDatabase = new Template_DAL_SQL();
                FillList(objDatabase.LoadAll());
            }
        }

        /// <summary>
        /// The search values reach each data-access class's Search in the same order: Name, Name2,
        /// Description, BusinessUnit, Status, Code.
        /// </summary>
        public TEMPLATE_COLLECTION(string Name, string Name2, string Description, int BusinessUnit, int Status, string Code)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                TEMPLATE_DAL objDatabase = new TEMPLATE_DAL();

                FillList(objDatabase.Search(Name, Name2, Description, BusinessUnit, Status, Code));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                TEMPLATE_DAL_My_SQL objDatabase = new TEMPLATE_DAL_My_SQL();

                FillList(objDatabase.Search(Name, Name2, Description, BusinessUnit, Status, Code));
            }
            else
            {
                Template_DAL_SQL objDatabase = new Template_DAL_SQL();
                FillList(objDatabase.Search(Name, Name2, Description, BusinessUnit, Status, Code));
            }
        }

        private void FillList(IDataReader _dtrDataReader)
        {
            // Clearing first means the list holds only the rows of this reader.
            this.Clear();

            while (_dtrDataReader.Read())
            {
                // Convert.ToInt32 throws on DBNull, so ID, STATUS and BUSINESS_UNIT must be
                // non-null in every row.
                int ID = Convert.ToInt32(_dtrDataReader["ID"]);
                string NAME = _dtrDataReader["NAME"].ToString();
                // A NULL column comes back as DBNull.Value, not null, and its ToString is an empty
                // string, so a missing NAME2 or DESCRIPTION ends up as empty either way.
                string NAME2 = _dtrDataReader["NAME2"] != null ? _dtrDataReader["NAME2"].ToString() : string.Empty;
                string DESCRIPTION = _dtrDataReader["DESCRIPTION"] != null ? _dtrDataReader["DESCRIPTION"].ToString() : string.Empty;
                int STATUS = Convert.ToInt32(_dtrDataReader["STATUS"]);
                int BUSINESS_UNIT = Convert.ToInt32(_dtrDataReader["BUSINESS_UNIT"]);
                string CODE = _dtrDataReader["CODE"].ToString();

                // The TEMPLATE constructor takes STATUS before BUSINESS_UNIT, the reverse of the
                // Search argument order.
                this.Add(new TEMPLATE(ID, NAME, NAME2, DESCRIPTION, STATUS, BUSINESS_UNIT, CODE));
            }

            //Close the reader
            _dtrDataReader.Close();
            // The reader is closed and disposed here, so callers must not use it after FillList
            // returns.
            _dtrDataReader.Dispose();
        }
    }
}
