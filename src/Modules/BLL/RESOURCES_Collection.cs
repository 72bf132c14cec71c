/*
 * Searches resource entries by object, name, value, culture name and application id, and holds the
 * results as a list of RESOURCES. getResources chooses RESOURCES_DAL, RESOURCES_DAL_My_SQL or
 * RESOURCES_DAL_SQL from UtilitiesBLL.CurrentDBType. FillList copies each row into a RESOURCES
 * object and sets its CRG_COM_ID from its own argument.
 */
using System;
using System.Data;
using JalvoTro.BLL;
using Modules.DAL.DataBase;
 
namespace Modules.BLL
{
	public class RESOURCES_Collection: System.Collections.Generic.List<RESOURCES>
	{
        public void getResources(string RESOURCE_OBJECT, string RESOURCE_NAME, string RESOURCE_VALUE, string CULTURE_NAME, int CAM_APP_ID, int COM_ID)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.RESOURCES_DAL objAction = new Modules.DAL.DataBase.RESOURCES_DAL();
                FillList(objAction.Search(RESOURCE_OBJECT, RESOURCE_NAME, RESOURCE_VALUE, CULTURE_NAME, CAM_APP_ID, COM_ID), COM_ID);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.RESOURCES_DAL_My_SQL objAction = new Modules.DAL.DataBase.RESOURCES_DAL_My_SQL();
                FillList(objAction.Search(RESOURCE_OBJECT, RESOURCE_NAME, RESOURCE_VALUE, CULTURE_NAME, CAM_APP_ID, COM_ID), COM_ID);
            }
            else
            {
                Modules.DAL.DataBase.RESOURCES_DAL_SQL objAction = new Modules.DAL.DataBase.RESOURCES_DAL_SQL();
                // This call passes no COM_ID to Search or to FillList, so FillList uses its
                // default of 0. For COM_ID 7, the Oracle and MySql results get CRG_COM_ID 7, while
                // results from this path get 0.
                FillList(objAction.Search(RESOURCE_OBJECT, RESOURCE_NAME, RESOURCE_VALUE, CULTURE_NAME, CAM_APP_ID));
            }
        }
        
		public RESOURCES_Collection()
		{
		}

        // Private utility method for populating this collection 
        // from an open DataReader
        private void FillList(IDataReader _dtrDataReader, int COM_ID = 0)
        {
            this.Clear();
            while (_dtrDataReader.Read())
            {
                // Convert.ToString turns a NULL in any of these four columns into an empty string.
                // CAM_APP_ID has no such guard, and Convert.ToInt32 throws on NULL.
                string strRESOURCE_OBJECT = Convert.ToString(_dtrDataReader["RESOURCE_OBJECT"]);
                string strRESOURCE_NAME = Convert.ToString(_dtrDataReader["RESOURCE_NAME"]);
                string strRESOURCE_VALUE = Convert.ToString(_dtrDataReader["RESOURCE_VALUE"]);
                string strCULTURE_NAME = Convert.ToString(_dtrDataReader["CULTURE_NAME"]);
                int intCAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                // CRG_COM_ID comes from FillList's argument, not from the row, so every entry from
                // one call shares the same value.
                this.Add(new RESOURCES(strRESOURCE_OBJECT, strRESOURCE_NAME, strRESOURCE_VALUE, strCULTURE_NAME, intCAM_APP_ID) { CRG_COM_ID = COM_ID });
            }

            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }
    }
}
