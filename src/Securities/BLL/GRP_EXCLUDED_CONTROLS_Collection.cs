/*
 * Handles form controls linked to user groups. Three static methods return per-form DataSets for a
 * group or for a user name, and the constructor given FilterType.Full loads GRP_EXCLUDED_CONTROLS
 * rows into the list. Every call picks an Oracle, MySQL or fallback data class from
 * UtilitiesBLL.CurrentDBType and creates it for that call only. Rows reach the list only through
 * FillList, which clears it, maps each row and closes the reader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Securities.DAL.DataBase;
using JalvoTro.BLL;


namespace Securities.BLL
{
    /// <summary>
    /// Summary description for GRP_EXCLUDED_CONTROLS_Collection
    /// </summary>
    public class GRP_EXCLUDED_CONTROLS_Collection : List<GRP_EXCLUDED_CONTROLS>
    {
        /// <summary>
        /// Static because it needs no list state, so it is called on the type. All four arguments
        /// reach every path, including a null company.
        /// </summary>
        public static DataSet ListGroupExcludedControlsForForm(int GroupID, int FormMenuID, int ApplicationID, int? CRG_COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                GRP_EXCLUDED_CONTROLS_DAL GroupControlsDAL = new GRP_EXCLUDED_CONTROLS_DAL();
                return GroupControlsDAL.ListGroupExcludedControlsForForm(GroupID, FormMenuID, ApplicationID, CRG_COM_ID);
            }
                else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                GRP_EXCLUDED_CONTROLS_DAL_MySQL GroupControlsDAL = new GRP_EXCLUDED_CONTROLS_DAL_MySQL();
                return GroupControlsDAL.ListGroupExcludedControlsForForm(GroupID, FormMenuID, ApplicationID, CRG_COM_ID);
            }
            else
            {
                GRP_EXCLUDED_CONTROLS_DAL_SQL GroupControlsDAL = new GRP_EXCLUDED_CONTROLS_DAL_SQL();
                return GroupControlsDAL.ListGroupExcludedControlsForForm(GroupID, FormMenuID, ApplicationID, CRG_COM_ID);
            }
        }

        /// <summary>
        /// Takes the same arguments and dispatch as the method above, but calls
        /// ListGroupControlsForForm.
        /// </summary>
        public static DataSet ListGroupControlsForForm(int GroupID, int FormMenuID, int ApplicationID, int? CRG_COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                GRP_EXCLUDED_CONTROLS_DAL GroupControlsDAL = new GRP_EXCLUDED_CONTROLS_DAL();
                return GroupControlsDAL.ListGroupControlsForForm(GroupID, FormMenuID, ApplicationID, CRG_COM_ID);
                
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                GRP_EXCLUDED_CONTROLS_DAL_MySQL GroupControlsDAL = new GRP_EXCLUDED_CONTROLS_DAL_MySQL();
                return GroupControlsDAL.ListGroupControlsForForm(GroupID, FormMenuID, ApplicationID, CRG_COM_ID);

            }
            else
            {
                GRP_EXCLUDED_CONTROLS_DAL_SQL GroupControlsDAL = new GRP_EXCLUDED_CONTROLS_DAL_SQL();
                return GroupControlsDAL.ListGroupControlsForForm(GroupID, FormMenuID, ApplicationID, CRG_COM_ID);
            
            }
        }

        /// <summary>
        /// Selects by user name instead of group id; here COM_ID is a required int.
        /// </summary>
        public static DataSet ListUserExcludedControlsForForm(string USERNAME, int FormMenuID, int ApplicationID, int COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                GRP_EXCLUDED_CONTROLS_DAL GroupControlsDAL = new GRP_EXCLUDED_CONTROLS_DAL();
                return GroupControlsDAL.ListUserExcludedControlsForForm(USERNAME,FormMenuID,ApplicationID,COM_ID);

            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                GRP_EXCLUDED_CONTROLS_DAL_MySQL GroupControlsDAL = new GRP_EXCLUDED_CONTROLS_DAL_MySQL();
                return GroupControlsDAL.ListUserExcludedControlsForForm(USERNAME, FormMenuID, ApplicationID,COM_ID);

            }
            else
            {
                GRP_EXCLUDED_CONTROLS_DAL_SQL GroupControlsDAL = new GRP_EXCLUDED_CONTROLS_DAL_SQL();
                // COM_ID is not passed on the fallback path.
                return GroupControlsDAL.ListUserExcludedControlsForForm(USERNAME, FormMenuID, ApplicationID);
            }
        }

        #region Constructors
        /// <summary>
        /// Constructor Method
        /// </summary>
        public GRP_EXCLUDED_CONTROLS_Collection()
            : base()
        { 
        
        }

        /// <summary>
        ///loading all records,calling the FillCollection method
        /// </summary>
        public GRP_EXCLUDED_CONTROLS_Collection(UtilitiesBLL.FilterType full, int COM_ID)
            : base()
        {

            // Any FilterType other than Full leaves the new collection empty.
            if (full == UtilitiesBLL.FilterType.Full)
            {
                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                {
                    GRP_EXCLUDED_CONTROLS_DAL GroupControlsDAL = new GRP_EXCLUDED_CONTROLS_DAL();
                    FillList(GroupControlsDAL.LoadAll(COM_ID));
                }
                else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
                {
                    GRP_EXCLUDED_CONTROLS_DAL_MySQL GroupControlsDAL = new GRP_EXCLUDED_CONTROLS_DAL_MySQL();
                    FillList(GroupControlsDAL.LoadAll(COM_ID));
                }
                else
                {
                    GRP_EXCLUDED_CONTROLS_DAL_SQL GroupControlsDAL = new GRP_EXCLUDED_CONTROLS_DAL_SQL();
                    // The fallback LoadAll takes no arguments, so COM_ID is not used on this path.
                    FillList(GroupControlsDAL.LoadAll());
                }
            }
        }
        #endregion

        #region Fill Collection

        /// <summary>
        /// This method is used to filling the collectins with data
        /// </summary>
        private void FillList(IDataReader _dtrDataReader)
        {
            // Clear first so that the load replaces any earlier contents.
            Clear();
            while (_dtrDataReader.Read())
            {
                // CSR_GRP_ID is read before ID, but the constructor call below takes ID first;
                // match the values by name, not by the order they are read.
                int _GRP_ID = Convert.ToInt32(_dtrDataReader["CSR_GRP_ID"]);
                int _ID = Convert.ToInt32(_dtrDataReader["ID"]);
                int _CAM_SMU_ID = Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]);
                int _CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                // Only the company may be NULL and becomes null; DBNull in any of the other four
                // columns makes Convert.ToInt32 throw InvalidCastException.
                int? _CRG_COM_ID = (_dtrDataReader["CRG_COM_ID"] == DBNull.Value ? (int?)null : Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]));
              
                // Values are passed in the order ID, CSR_GRP_ID, CAM_SMU_ID, CAM_APP_ID,
                // CRG_COM_ID.
                Add(new GRP_EXCLUDED_CONTROLS(_ID, _GRP_ID, _CAM_SMU_ID, _CAM_APP_ID, _CRG_COM_ID));
            }
            // The reader is closed and disposed once the last row has been read.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();

        }
        #endregion

    }///End Class
}
