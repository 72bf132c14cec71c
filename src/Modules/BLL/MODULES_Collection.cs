/*
 * Provides module records either as a list filled from a reader or as DataSets looked up by
 * application ID or by system code. The data class is chosen from UtilitiesBLL.CurrentDBType on
 * each call: Oracle, MySQL, or the SQL Server class for anything else. Only the constructor, and
 * only with the Full filter type, fills the list, through FillList.
 */
using System;
using System.Data;
using System.Collections.Generic;
using JalvoTro.BLL;
using JalvoTro.DAL;
using Modules.DAL.DataBase;
using Organizations.DAL.DataBase;

namespace Modules.BLL
{
    public class MODULES_Collection : List<MODULES>
    {
        /// <summary>
        /// CAM_APP_ID is passed to the Oracle and MySQL calls. The SQL Server class receives only
        /// strSysCods.
        /// </summary>
        public System.Data.DataSet GetModulesBySystemCode(int CAM_APP_ID, string strSysCods)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                MODULES_DAL DataAccess = new MODULES_DAL();
                return DataAccess.LoadModulesBySystemCode(CAM_APP_ID, strSysCods);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                MODULES_DAL_My_SQL DataAccess = new MODULES_DAL_My_SQL();
                return DataAccess.LoadModulesBySystemCode(CAM_APP_ID, strSysCods);
            }
            else
            {
                MODULES_DAL_SQL DataAccess = new MODULES_DAL_SQL();
                return DataAccess.LoadModulesBySystemCode(strSysCods);
            }
        }

        /// <summary>
        /// Makes the same lookup on all three providers and returns the DAL's DataSet without
        /// altering the list.
        /// </summary>
        public System.Data.DataSet GetModulesByAppID(int iAppID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                MODULES_DAL DataAccess = new MODULES_DAL();
                return DataAccess.LoadModulesByAppID(iAppID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                MODULES_DAL_My_SQL DataAccess = new MODULES_DAL_My_SQL();
                return DataAccess.LoadModulesByAppID(iAppID);
            }
            else
            {
                MODULES_DAL_SQL DataAccess = new MODULES_DAL_SQL();
                return DataAccess.LoadModulesByAppID(iAppID);
            }
        }

        #region Constructors

        /// <summary>
        /// Only FilterType.Full triggers LoadAll; any other value leaves the list empty.
        /// </summary>
        public MODULES_Collection(JalvoTro.BLL.UtilitiesBLL.FilterType oFilterType)
            : base()
        {
            if (oFilterType == UtilitiesBLL.FilterType.Full)
            {
                // Creating An Instance Of Business Object According To Database Provider
                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                {
                    MODULES_DAL DataAccess = new MODULES_DAL();
                    this.FillList(DataAccess.LoadAll());
                }
                else if(UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
                {
                    MODULES_DAL_My_SQL DataAccess = new MODULES_DAL_My_SQL();
                    this.FillList(DataAccess.LoadAll());
                }
                else
                {
                    MODULES_DAL_SQL DataAccess = new MODULES_DAL_SQL();
                    this.FillList(DataAccess.LoadAll());
                }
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
                string code = _dtrDataReader["CODE"].ToString();
                String name = _dtrDataReader["NAME"].ToString();
                // None of these columns is checked for DBNull, but ToString turns a null into an
                // empty string, so a module with no NAME2 gets "" rather than an error.
                String name2 = _dtrDataReader["NAME2"].ToString();
                String camSysCode = _dtrDataReader["CAM_SYS_CODE"].ToString();
                this.Add(new MODULES(code, name, name2, camSysCode));
            }
            // Closing DataReader And Release Resources
            _dtrDataReader.Close();
            // The reader is closed and disposed after the last row, so its supplier must not read
            // it again.
            _dtrDataReader.Dispose();
        }
        #endregion
    }
}
