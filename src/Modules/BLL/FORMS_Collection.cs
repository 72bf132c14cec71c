/*
 * Lists screen records, either filling the list from a reader or returning a DataSet for a search
 * by system and module code. Each constructor or method picks the Oracle, MySQL or SQL Server data
 * class from UtilitiesBLL.CurrentDBType at the moment it runs. Filling goes through FillList,
 * which clears the list, adds one FORMS per row and then closes the reader.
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
    /// <summary>
    /// List of screens; each item is built from a reader row holding CODE, PAGE_NAME, PAGE_NAME2,
    /// PAGE_HEADER, CAM_SYS_CODE and CAM_MOD_CODE.
    /// </summary>
    public class FORMS_Collection : List<FORMS>
    {
        /// <summary>
        /// Returns the DAL's DataSet for strSysCode and strModuleCode without changing the list.
        /// The same two arguments go to all three providers.
        /// </summary>
        public System.Data.DataSet GetFromsBySearch(string strSysCode, string strModuleCode)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                FORMS_DAL DataAccess = new FORMS_DAL();
                return DataAccess.LoadDataBySearch(strSysCode, strModuleCode);
            }
            else if(UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                FORMS_DAL_My_SQL DataAccess = new FORMS_DAL_My_SQL();
                return DataAccess.LoadDataBySearch(strSysCode, strModuleCode);
            }
            else
            {
                FORMS_DAL_SQL DataAccess = new FORMS_DAL_SQL();
                return DataAccess.LoadDataBySearch(strSysCode, strModuleCode);
            }
        }
        
/// <summary>
/// Loads every screen at construction, so creating an instance always costs a full read through
/// LoadAll.
/// </summary>
public FORMS_Collection()
		{
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                FORMS_DAL DataAccess = new FORMS_DAL();
                this.FillList(DataAccess.LoadAll());
            }
            else if(UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                FORMS_DAL_My_SQL DataAccess = new FORMS_DAL_My_SQL();
                this.FillList(DataAccess.LoadAll());
            }
            else
            {
                FORMS_DAL_SQL DataAccess = new FORMS_DAL_SQL();
                this.FillList(DataAccess.LoadAll());
            }
		}
        /// <summary>
        /// Passing false gives an empty list and makes no database call. Passing true behaves like
        /// the parameterless constructor.
        /// </summary>
        public FORMS_Collection(bool boLoadAllData)
		{
            if (boLoadAllData)
            {

                // Creating An Instance Of Business Object According To Database Provider
                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                {
                    FORMS_DAL DataAccess = new FORMS_DAL();
                    this.FillList(DataAccess.LoadAll());
                }
                else if(UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
                {
                    FORMS_DAL_My_SQL DataAccess = new FORMS_DAL_My_SQL();
                    this.FillList(DataAccess.LoadAll());
                }
                else
                {
                    FORMS_DAL_SQL DataAccess = new FORMS_DAL_SQL();
                    this.FillList(DataAccess.LoadAll());
                }
            }
		}

        /// <summary>
        /// Fills from the DAL's system-components query only on Oracle and MySQL. With any other
        /// provider no branch runs and the list stays empty.
        /// </summary>
        public FORMS_Collection(int isSystemComponent)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                FORMS_DAL DataAccess = new FORMS_DAL();
                this.FillList(DataAccess.GetSystemComponents(isSystemComponent));
            }
            else if(UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                FORMS_DAL_My_SQL DataAccess = new FORMS_DAL_My_SQL();
                this.FillList(DataAccess.GetSystemComponents(isSystemComponent));
            }
        }

        private void FillList(IDataReader _dtrDataReader)
        {
            // Clear List
            this.Clear();
            // Fill List
            while (_dtrDataReader.Read())
            {
                // CODE, PAGE_NAME, CAM_SYS_CODE and CAM_MOD_CODE use plain ToString, so a DBNull
                // there becomes an empty string. PAGE_NAME2 and PAGE_HEADER reach the same result
                // through an explicit check.
                String code = _dtrDataReader["CODE"].ToString();
                String name = _dtrDataReader["PAGE_NAME"].ToString();
                String name2 = _dtrDataReader["PAGE_NAME2"] != DBNull.Value ? _dtrDataReader["PAGE_NAME2"].ToString() : string.Empty;
                String header = _dtrDataReader["PAGE_HEADER"] != DBNull.Value ? _dtrDataReader["PAGE_HEADER"].ToString() : string.Empty;
                String camSysCode = _dtrDataReader["CAM_SYS_CODE"].ToString();
                String camModCode = _dtrDataReader["CAM_MOD_CODE"].ToString();
                this.Add(new FORMS(code, name, name2, header, camSysCode, camModCode));
            }
            // Closing DataReader And Release Resources
            _dtrDataReader.Close();
            // The method disposes the reader after the last row, so it cannot be read again
            // afterward.
            _dtrDataReader.Dispose();
        }
    }
}
