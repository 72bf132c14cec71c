/*
 * Builds a list of DOMAINS records and fetches domain data as a DataSet, choosing the Oracle,
 * MySQL or SQL Server data class from UtilitiesBLL.CurrentDBType on each call. The constructor
 * fills the list only for the Full filter type, reading rows through FillList, which closes the
 * reader afterward. LOAD_DOMAINS returns the DAL's DataSet and leaves the list unchanged.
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
    public class DOMAINS_Collection : List<DOMAINS>
    {
        /// <summary>
        /// Returns the DataSet straight from the DAL. Username is passed on Oracle and MySQL but
        /// not on SQL Server, which receives only the other three values.
        /// </summary>
        public DataSet LOAD_DOMAINS(int? CAM_APP_ID, string CAM_SYS_CODE, string DomainName,string Username)
        {
            // Creating An Instance Of Business Object According To Database Provider
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                DOMAINS_DAL DataAccess = new DOMAINS_DAL();
                return DataAccess.LOAD_DOMAINS(CAM_APP_ID, CAM_SYS_CODE, DomainName,Username);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                DOMAINS_DAL_My_SQL DataAccess = new DOMAINS_DAL_My_SQL();
                return DataAccess.LOAD_DOMAINS(CAM_APP_ID, CAM_SYS_CODE, DomainName,Username);
            }
            else
            {
                DOMAINS_DAL_SQL DataAccess = new DOMAINS_DAL_SQL();
                return DataAccess.LOAD_DOMAINS(CAM_APP_ID, CAM_SYS_CODE, DomainName);
            }
        }
        /// <summary>
        /// Any filter type other than Full leaves the list empty. base() runs List's default
        /// constructor, so the list starts empty before any fill.
        /// </summary>
        public DOMAINS_Collection(UtilitiesBLL.FilterType oFilterType)
            : base()
        {
            if (oFilterType == UtilitiesBLL.FilterType.Full)
            {
                // Creating An Instance Of Business Object According To Database Provider
                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                {
                    DOMAINS_DAL DataAccess = new DOMAINS_DAL();
                    this.FillList(DataAccess.LoadAll());
                }
                else if(UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
                {
                    DOMAINS_DAL_My_SQL DataAccess = new DOMAINS_DAL_My_SQL();
                    this.FillList(DataAccess.LoadAll());
                }
                else
                {
                    DOMAINS_DAL_SQL DataAccess = new DOMAINS_DAL_SQL();
                    this.FillList(DataAccess.LoadAll());
                }
            }
        }

        /// <summary>
        /// DEFAULT_VALUE and CRG_COM_ID may be null and become a null int; CAM_APP_ID is
        /// converted without a null check and throws if it is DBNull.
        /// </summary>
        private void FillList(IDataReader _dtrDataReader)
        {
            // Clear List
            this.Clear();
            // Fill List
            while (_dtrDataReader.Read())
            {
                int id = Convert.ToInt32(_dtrDataReader["ID"]);
                String name = _dtrDataReader["NAME"].ToString();
                String name2 = _dtrDataReader["NAME2"] != DBNull.Value ? _dtrDataReader["NAME2"].ToString() : string.Empty;
                String description = _dtrDataReader["DESCRIPTION"] != DBNull.Value ? _dtrDataReader["DESCRIPTION"].ToString() : string.Empty;
                int? defaultValue;
                // The DBNull test comes before conversion because Convert.ToInt32 would throw. For
                // example, a row with 3 yields 3 and an empty one yields null.
                if (_dtrDataReader["DEFAULT_VALUE"] == DBNull.Value)
                    defaultValue = null;
                else
                    defaultValue = Convert.ToInt32(_dtrDataReader["DEFAULT_VALUE"]);
                // CAM_SYS_CODE has no null check, but ToString on DBNull gives an empty string, so
                // a missing code becomes "" rather than an error.
                String camSysCode = _dtrDataReader["CAM_SYS_CODE"].ToString();
                int CamApplicationID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                int? companyId = (_dtrDataReader["CRG_COM_ID"] == DBNull.Value) ? null : (int?)Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                this.Add(new DOMAINS(id, name, name2, description, defaultValue, camSysCode, CamApplicationID,companyId));

            }
            // The reader is closed and disposed here, so whoever supplied it must not read it
            // again.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }




    }
}
