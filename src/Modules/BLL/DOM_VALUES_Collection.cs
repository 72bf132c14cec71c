/*
 * Loads domain values into a list, either all of them or those of one domain and application, and
 * builds each item from a reader row in FillList. The provider is picked on each call from
 * UtilitiesBLL.CurrentDBType, except in the table-and-column constructor, which uses the Oracle
 * data class in every case. The parameterless constructor loads nothing, so callers create the
 * list and then call GetDomainsValues or getDomainsValues, each of which clears and refills it.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Modules.DAL.DataBase;
using Organizations.DAL.DataBase;
using JalvoTro.BLL;
using JalvoTro.DAL;

namespace Modules.BLL
{
    public class DOM_VALUES_Collection : List<DOM_VALUES>
    {
        #region Constructors

		public DOM_VALUES_Collection()
		{
		}

        /// <summary>
        /// Replaces the list's contents with the values for DomainID under CAM_APP_ID. The same two
        /// arguments go to every provider.
        /// </summary>
        public void GetDomainsValues(int DomainID, int CAM_APP_ID)
        {
            // Creating An Instance Of Business Object According To Database Provider
             if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                DOM_VALUES_DAL DataAccess = new DOM_VALUES_DAL();
                this.FillList(DataAccess.LoadByDomainID(DomainID,CAM_APP_ID));
            }
            else if(UtilitiesBLL.CurrentDBType==UtilitiesBLL.DBType.MySql)
            {
                DOM_VALUES_DAL_My_SQL DataAccess = new DOM_VALUES_DAL_My_SQL();
                this.FillList(DataAccess.LoadByDomainID(DomainID, CAM_APP_ID));
            }
            else
            {
                DOM_VALUES_DAL_SQL DataAccess = new DOM_VALUES_DAL_SQL();
                this.FillList(DataAccess.LoadByDomainID(DomainID, CAM_APP_ID));
            }
		}
         /// <summary>
         /// Uses DOM_VALUES_DAL whatever CurrentDBType is, passing Lang_ID along with the table and
         /// column names.
         /// </summary>
         public DOM_VALUES_Collection(string Table_Name, string Col_Name,int Lang_ID)
        {
                DOM_VALUES_DAL DataAccess = new DOM_VALUES_DAL();
                this.FillList(DataAccess.LoadBy_TableName_ColName(Table_Name, Col_Name, Lang_ID));
            
                 }
		/// <summary>
		/// Replaces the list's contents with every domain value the chosen DAL's LoadAll returns.
		/// </summary>
		public void getDomainsValues()
		{
                 // Creating An Instance Of Business Object According To Database Provider
             if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                DOM_VALUES_DAL DataAccess = new DOM_VALUES_DAL();
                this.FillList(DataAccess.LoadAll());
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                DOM_VALUES_DAL_My_SQL DataAccess = new DOM_VALUES_DAL_My_SQL();
                this.FillList(DataAccess.LoadAll());
            }
            else
            {
                DOM_VALUES_DAL_SQL DataAccess = new DOM_VALUES_DAL_SQL();
                this.FillList(DataAccess.LoadAll());
            }
         }
        #endregion

        #region Utlility Methods

        private void FillList(IDataReader _dtrDataReader)
		{
			// Clear List
			this.Clear();
           
			// Fill List
			while (_dtrDataReader.Read())
			{
				// VALUE, DOMAIN_ORDER, CAM_DOM_ID and CAM_APP_ID are converted without DBNull
				// checks, so a null in any of them throws. NAME2, SHORT_NAME and CRG_COM_ID are
				// checked explicitly.
				int value = Convert.ToInt32(_dtrDataReader["VALUE"]);
                String name = _dtrDataReader["NAME"].ToString();
                String name2 = _dtrDataReader["NAME2"] != DBNull.Value ? _dtrDataReader["NAME2"].ToString() : string.Empty;
                int Domain_Order = Convert.ToInt32(_dtrDataReader["DOMAIN_ORDER"]);
                int Cam_Dom_ID = Convert.ToInt32(_dtrDataReader["CAM_DOM_ID"]);
                int Cam_App_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                String ShortName = _dtrDataReader["SHORT_NAME"] != DBNull.Value ? _dtrDataReader["SHORT_NAME"].ToString() : string.Empty;
                int? Crg_com_ID;
                // CRG_COM_ID becomes null when missing. For example, a row with 12 gives 12 and an
                // empty one gives null.
                if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
                    Crg_com_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                else
                    Crg_com_ID = null;
                this.Add(new DOM_VALUES(value, name, name2, Domain_Order, Cam_Dom_ID, Cam_App_ID, ShortName, Crg_com_ID));
			}
			// Closing DataReader And Release Resources

			_dtrDataReader.Close();
            // Closing and disposing here means the reader cannot be read again by the code that
            // supplied it.
            _dtrDataReader.Dispose();
		}
		#endregion
    }
}
