/*
 * Builds a list of all template-menu rows as soon as it is constructed. The constructor picks the
 * Oracle or SQL data layer from the shared current database type and takes an open reader over
 * every row from that layer's LoadAll. FillList then turns each row into a TEMPLATE_MENU.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace CoreComponents.Modules.BLL.Collections
{
    /// <summary>
    /// Summary description for TEMPLATE_MENU_COLLECTION.
    /// </summary>
    /// <guid generation="19-06-12" delimeter="_">bb44-9e0c-17c0062f6</guid>
    public class TEMPLATE_MENU_COLLECTION : List<TEMPLATE_MENU>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TEMPLATE_MENU_COLLECTION()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                DAL.TEMPLATE_MENU_DAL clsTEMPLATE_MENU_DAL = new DAL.TEMPLATE_MENU_DAL();

                FillList(clsTEMPLATE_MENU_DAL.LoadAll());
                return;
            }

            DAL_SQL.TEMPLATE_MENU_DAL_SQL clsTEMPLATE_MENU_DAL_SQL = new DAL_SQL.TEMPLATE_MENU_DAL_SQL();
            FillList(clsTEMPLATE_MENU_DAL_SQL.LoadAll());

        }

        /// <summary>
        /// FillList
        /// </summary>
        /// <param name="_dtrDataReader">Parameter type of IDataReader</param>
        private void FillList(IDataReader _dtrDataReader)
        {
            // Clearing first makes the list hold exactly the reader's rows, and an empty reader
            // leaves it empty.
            Clear();

            while (_dtrDataReader.Read())
            {
				int ID = Convert.ToInt32(_dtrDataReader["ID"]);
				int CAM_TEMPLATE_ID = Convert.ToInt32(_dtrDataReader["CAM_TEMPLATE_ID"]);
				int CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
				int CAM_SMU_ID = Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]);
 
                // Add a new Business class in the List
                this.Add(new TEMPLATE_MENU(ID, CAM_TEMPLATE_ID, CAM_APP_ID, CAM_SMU_ID));
            }

            // The Oracle reader was opened with CloseConnection, so closing it here also closes
            // its connection.
            _dtrDataReader.Close();
        }
    }
}
