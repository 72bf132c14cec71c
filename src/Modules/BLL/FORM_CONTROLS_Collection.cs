/*
 * Loads FORM_CONTROLS rows into a list, for one form code, by control name, or for the whole
 * table. Each constructor or method reads UtilitiesBLL.CurrentDBType and asks FORM_CONTROLS_DAL,
 * FORM_CONTROLS_DAL_My_SQL or FORM_CONTROLS_DAL_SQL for an IDataReader. It passes the reader to
 * FillList, which rebuilds the list from the rows and closes the reader. The loading constructors
 * leave a filled instance as soon as it is created, while the parameterless one leaves it empty.
 */
using System;
using System.Data;
using JalvoTro.BLL;
using Modules.DAL.DataBase;

namespace Modules.BLL
{
	public class FORM_CONTROLS_Collection: System.Collections.Generic.List<FORM_CONTROLS>
	{
        public FORM_CONTROLS_Collection(string FormCode)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.FORM_CONTROLS_DAL objAction = new Modules.DAL.DataBase.FORM_CONTROLS_DAL();
                FillList(objAction.Search(FormCode));
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.FORM_CONTROLS_DAL_My_SQL objAction = new Modules.DAL.DataBase.FORM_CONTROLS_DAL_My_SQL();
                FillList(objAction.Search(FormCode));
            }
            else
            {
                Modules.DAL.DataBase.FORM_CONTROLS_DAL_SQL objAction = new Modules.DAL.DataBase.FORM_CONTROLS_DAL_SQL();
                FillList(objAction.Search(FormCode));
            }
        }
        
        /// <summary>
        /// Only Oracle and MySql have branches here. For any other database type no query runs, and
        /// the list keeps whatever it already held.
        /// </summary>
        public void SearchByControlName(string strControlName)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.FORM_CONTROLS_DAL objAction = new Modules.DAL.DataBase.FORM_CONTROLS_DAL();
                FillList(objAction.SearchByName(strControlName));
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {                
                FORM_CONTROLS_DAL_My_SQL objAction = new FORM_CONTROLS_DAL_My_SQL();
                FillList(objAction.SearchByName(strControlName));
            }
        }
        
		public FORM_CONTROLS_Collection()
		{
		}

	    /// <summary>
	    /// Only FilterType.Full loads anything. Any other value gives an empty list, the same as
	    /// the parameterless constructor.
	    /// </summary>
	    public FORM_CONTROLS_Collection(UtilitiesBLL.FilterType full)
	    {
            if (full == UtilitiesBLL.FilterType.Full)
            {
                if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
                {
                    Modules.DAL.DataBase.FORM_CONTROLS_DAL objAction = new Modules.DAL.DataBase.FORM_CONTROLS_DAL();
                    FillList(objAction.LoadAll());
                }
                else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
                {
                    Modules.DAL.DataBase.FORM_CONTROLS_DAL_My_SQL objAction = new Modules.DAL.DataBase.FORM_CONTROLS_DAL_My_SQL();
                    FillList(objAction.LoadAll());
                }
                else 
                {
                    Modules.DAL.DataBase.FORM_CONTROLS_DAL_SQL objAction = new Modules.DAL.DataBase.FORM_CONTROLS_DAL_SQL();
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
                string strCONTROL_ID = _dtrDataReader["CONTROL_ID"].ToString();
                string strName = _dtrDataReader["NAME"].ToString();
                // A NULL NAME2 becomes an empty string, so entries built here never get a null
                // NAME2.
                string strName2 = _dtrDataReader["NAME2"] != DBNull.Value ? _dtrDataReader["NAME2"].ToString() : String.Empty;
                string strCAM_FRM_CODE = _dtrDataReader["CAM_FRM_CODE"].ToString();
                // A NULL IS_PRINT_CONTROL is read as 0, and any other value is converted, so a
                // stored 1 stays 1. ID has no NULL check, and Convert.ToInt32 throws if it is
                // NULL.
                int intIS_PRINT_CONTROL = Convert.ToInt32(_dtrDataReader["IS_PRINT_CONTROL"] == DBNull.Value ? 0 : _dtrDataReader["IS_PRINT_CONTROL"]);
                // LIST_ITEM_VALUE follows the same rule as NAME2: NULL becomes String.Empty.
                string strLIST_ITEM_VALUE = _dtrDataReader["LIST_ITEM_VALUE"] != DBNull.Value ? _dtrDataReader["LIST_ITEM_VALUE"].ToString() : String.Empty;       
                this.Add(new FORM_CONTROLS(intID, strCONTROL_ID, strName, strName2, strCAM_FRM_CODE, intIS_PRINT_CONTROL, strLIST_ITEM_VALUE));
            }
            // The reader is closed and disposed here, after every row has been copied into the
            // list.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }
    }
}
