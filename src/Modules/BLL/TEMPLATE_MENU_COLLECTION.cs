/*
 * Loads TEMPLATE_MENU rows, each holding ID, CAM_TEMPLATE_ID, CAM_APP_ID and CAM_SMU_ID, into a
 * list. The one-int constructor filters by template id. The two-int constructor loads all rows
 * through LoadAll and passes COM_ID only to the Oracle and MySql classes. Both hand the returned
 * IDataReader to FillList, which rebuilds the list and closes the reader.
 */
using System;
using System.Data;
using JalvoTro.BLL;
using Modules.DAL;
using Modules.DAL.DataBase;

namespace Modules.BLL
{
    public class TEMPLATE_MENU_COLLECTION : System.Collections.Generic.List<TEMPLATE_MENU>
    {
        

        /// <summary>
        /// There are only two paths here. Oracle uses Modules.DAL.TEMPLATE_MENU_DAL, and every
        /// other database type uses TEMPLATE_MENU_DAL_My_SQL.
        /// </summary>
        public TEMPLATE_MENU_COLLECTION(int TEMPLATE_ID)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.TEMPLATE_MENU_DAL objAction = new Modules.DAL.TEMPLATE_MENU_DAL();
                FillList(objAction.getTemplateMenusByTemplateId(TEMPLATE_ID));
            }
            else
            {
                Modules.DAL.DataBase.TEMPLATE_MENU_DAL_My_SQL objAction = new Modules.DAL.DataBase.TEMPLATE_MENU_DAL_My_SQL();
                FillList(objAction.getTemplateMenusByTemplateId(TEMPLATE_ID));
            }
        }
        public TEMPLATE_MENU_COLLECTION(int COM_ID,int key)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.TEMPLATE_MENU_DAL objAction = new Modules.DAL.TEMPLATE_MENU_DAL();
                FillList(objAction.LoadAll(COM_ID));
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.TEMPLATE_MENU_DAL_My_SQL objAction = new Modules.DAL.DataBase.TEMPLATE_MENU_DAL_My_SQL();
                FillList(objAction.LoadAll(COM_ID));
            }
            else
            {
                // This path uses the class from CoreComponents.Modules.DAL_SQL, whose LoadAll
                // takes no COM_ID, so the rows are not filtered by it here.
                CoreComponents.Modules.DAL_SQL.TEMPLATE_MENU_DAL_SQL objAction = new CoreComponents.Modules.DAL_SQL.TEMPLATE_MENU_DAL_SQL();
                FillList(objAction.LoadAll());
            }
        }

        // Private utility method for populating this collection 
        // from an open DataReader
        private void FillList(IDataReader _dtrDataReader)
        {
            this.Clear();
            while (_dtrDataReader.Read())
            {
                // All four columns go through Convert.ToInt32, so a NULL in any of them throws.
                // None of them is treated as optional.
                int intID  = Convert.ToInt32(_dtrDataReader["ID"]);
                int intCAM_TEMPLATE_ID = Convert.ToInt32(_dtrDataReader["CAM_TEMPLATE_ID"]);
                int intCAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                int intCAM_SMU_ID =  Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]);
                
                this.Add(new TEMPLATE_MENU(intID, intCAM_TEMPLATE_ID, intCAM_APP_ID, intCAM_SMU_ID));
            }

            // The reader from the data-access call is closed and disposed here, after the loop.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }
    }
}
