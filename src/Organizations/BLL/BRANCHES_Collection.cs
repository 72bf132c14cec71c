/*
 * Loads branch rows into a typed list of BRANCHES objects from the back end named by
 * UtilitiesBLL.CurrentDBType. Rows can be selected by company, by company and user name, or
 * through LoadAll. Each public member builds one of the Oracle, MySql or _SQL data-access objects,
 * calls a loader that returns an IDataReader, and passes it to FillList, which clears the list
 * before adding rows. The parameterless constructor loads nothing, so the usual pattern is to
 * create an empty collection and then call one of the get methods. Each later call replaces the
 * previous contents.
 */
using System;
using System.Data;
using System.Collections.Generic;
using JalvoTro.BLL;
using Organizations.DAL.DataBase;

namespace Organizations.BLL
{
    public class BRANCHES_Collection : List<BRANCHES>
    {
        /// <summary>
        /// Replaces the contents with every branch whose company ID is iCompanyID.
        /// </summary>
        public void GetBranchByCompanyID(int iCompanyID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                BRANCHES_DAL objDAL = new BRANCHES_DAL();
                this.FillList(objDAL.LoadByCompanyID(iCompanyID));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                BRANCHES_DAL_My_SQL objDAL = new BRANCHES_DAL_My_SQL();
                this.FillList(objDAL.LoadByCompanyID(iCompanyID));
            }
            else
            {
                BRANCHES_DAL_SQL objDAL = new BRANCHES_DAL_SQL();
                this.FillList(objDAL.LoadByCompanyID(iCompanyID));
            }
        }
        /// <summary>
        /// Replaces the contents with the rows that LoadByCompanyIDAndUserName returns for this
        /// company ID and user name.
        /// </summary>
        public void getBranches(int iCompanyID, string USERNAME)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                BRANCHES_DAL objDAL = new BRANCHES_DAL();
                this.FillList(objDAL.LoadByCompanyIDAndUserName(iCompanyID, USERNAME));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                BRANCHES_DAL_My_SQL objDAL = new BRANCHES_DAL_My_SQL();
                this.FillList(objDAL.LoadByCompanyIDAndUserName(iCompanyID, USERNAME));
            }
            else
            {
                BRANCHES_DAL_SQL objDAL = new BRANCHES_DAL_SQL();
                this.FillList(objDAL.LoadByCompanyIDAndUserName(iCompanyID, USERNAME));
            }
        }
        /// <summary>
        /// Replaces the contents with the rows from the data-access LoadAuthBranches query for this
        /// company and user name.
        /// </summary>
        public void getAuthBranches(int iCompanyID, string USERNAME)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                BRANCHES_DAL objDAL = new BRANCHES_DAL();
                this.FillList(objDAL.LoadAuthBranches(iCompanyID, USERNAME));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                BRANCHES_DAL_My_SQL objDAL = new BRANCHES_DAL_My_SQL();
                this.FillList(objDAL.LoadAuthBranches(iCompanyID, USERNAME));
            }            
        }
        /// <summary>
        /// Language-aware overload of getBranches. Lang is handed to the Oracle and MySql loaders
        /// together with the company ID and the user name.
        /// </summary>
        public void getBranches(int iCompanyID, string USERNAME, int Lang)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                BRANCHES_DAL objDAL = new BRANCHES_DAL();
                this.FillList(objDAL.LoadByCompanyIDAndUserName(iCompanyID, USERNAME, Lang));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                BRANCHES_DAL_My_SQL objDAL = new BRANCHES_DAL_My_SQL();
                this.FillList(objDAL.LoadByCompanyIDAndUserName(iCompanyID, USERNAME, Lang));
            }
            else
            {
                BRANCHES_DAL_SQL objDAL = new BRANCHES_DAL_SQL();
                this.FillList(objDAL.LoadByCompanyIDAndUserName(iCompanyID, USERNAME));
            }
        }
        /// <summary>
        /// Runs the same query as GetBranchByCompanyID, but takes the ID from an existing COMPANIES
        /// object. A null OCOMPANIES throws before any query runs.
        /// </summary>
        public void getCompanyBranchCollection(COMPANIES OCOMPANIES)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                BRANCHES_DAL objDAL = new BRANCHES_DAL();
                this.FillList(objDAL.LoadByCompanyID(OCOMPANIES.ID));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                BRANCHES_DAL_My_SQL objDAL = new BRANCHES_DAL_My_SQL();
                this.FillList(objDAL.LoadByCompanyID(OCOMPANIES.ID));
            }
            else
            {
                BRANCHES_DAL_SQL objDAL = new BRANCHES_DAL_SQL();
                this.FillList(objDAL.LoadByCompanyID(OCOMPANIES.ID));
            }
        }
        /// <summary>
        /// When LoadAllData is false, this returns an empty collection without touching the
        /// database. When it is true, the list is filled through LoadAll for the selected back end.
        /// </summary>
        public BRANCHES_Collection(bool LoadAllData, int COM_ID)
        {
            if (LoadAllData)
            {
                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                {
                    BRANCHES_DAL objDAL = new BRANCHES_DAL();
                    this.FillList(objDAL.LoadAll(COM_ID));
                }
                else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
                {
                    BRANCHES_DAL_My_SQL objDAL = new BRANCHES_DAL_My_SQL();
                    this.FillList(objDAL.LoadAll(COM_ID));
                }
                else
                {
                    BRANCHES_DAL_SQL objDAL = new BRANCHES_DAL_SQL();
                    this.FillList(objDAL.LoadAll());
                }
            }
        }
        /// <summary>
        /// Creates an empty collection with no database call. Fill it afterwards with one of the
        /// get methods.
        /// </summary>
        public BRANCHES_Collection()
        {

        }
        /// <summary>
        /// Loads at construction through LoadAll and passes COM_ID, which may be null, to the
        /// Oracle and MySql loaders.
        /// </summary>
        public BRANCHES_Collection(int? COM_ID, int KEY)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                BRANCHES_DAL objDAL = new BRANCHES_DAL();
                this.FillList(objDAL.LoadAll(COM_ID));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                BRANCHES_DAL_My_SQL objDAL = new BRANCHES_DAL_My_SQL();
                this.FillList(objDAL.LoadAll(COM_ID));

            }
            else
            {
                BRANCHES_DAL_SQL objDAL = new BRANCHES_DAL_SQL();
                this.FillList(objDAL.LoadAll());
            }

        }

        /// <summary>
        /// Reads the reader to the end, then closes and disposes it, so the caller must not use it
        /// afterwards. Clearing first makes every loader replace the contents rather than append.
        /// ID, CRG_COM_ID, CRG_ARA_CODE and CRG_CTY_CODE are required, because Convert.ToInt32
        /// throws on DBNull. NAME, PHONE, CRG_CNT_CODE and CRG_CUR_CODE turn DBNull into an empty
        /// string through DBNull.ToString. The other text columns fall back to string.Empty
        /// explicitly.
        /// </summary>
        private void FillList(IDataReader _dtrDataReader)
        {
            this.Clear();
            while (_dtrDataReader.Read())
            {
                int ID = Convert.ToInt32(_dtrDataReader["ID"]);               
                string NAME = _dtrDataReader["NAME"].ToString();
                string NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? _dtrDataReader["NAME2"].ToString() : string.Empty;
                string ADDRESS = _dtrDataReader["ADDRESS"] != DBNull.Value ? _dtrDataReader["ADDRESS"].ToString() : string.Empty;
                string ADDRESS2 = _dtrDataReader["ADDRESS2"] != DBNull.Value ? _dtrDataReader["ADDRESS2"].ToString() : string.Empty;
                string PHONE = _dtrDataReader["PHONE"].ToString();
                string FAX = _dtrDataReader["FAX"] != DBNull.Value ? _dtrDataReader["FAX"].ToString() : string.Empty;
                string EMAIL = _dtrDataReader["EMAIL"] != DBNull.Value ? _dtrDataReader["EMAIL"].ToString() : string.Empty;
                int CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                int CRG_ARA_CODE = Convert.ToInt32(_dtrDataReader["CRG_ARA_CODE"]);
                int CRG_CTY_CODE = Convert.ToInt32(_dtrDataReader["CRG_CTY_CODE"]);
                string CRG_CNT_CODE = _dtrDataReader["CRG_CNT_CODE"].ToString();
                string ABBREVIATION = _dtrDataReader["ABBREVIATION"] != DBNull.Value ? _dtrDataReader["ABBREVIATION"].ToString() : string.Empty;
                // The value comes from the CRG_BRN_ID column and is passed on as the CRG_BRN_ID
                // constructor argument. It is null when that column is DBNull.
                int? CRG_BRN_ID = (_dtrDataReader["CRG_BRN_ID"] == DBNull.Value) ? (int?)null : Convert.ToInt32(_dtrDataReader["CRG_BRN_ID"]);
                string CRG_CUR_CODE = _dtrDataReader["CRG_CUR_CODE"].ToString();
                // The argument order differs from the read order: PHONE, FAX and EMAIL come before
                // ADDRESS and ADDRESS2. Most of these are strings, so a swapped position still
                // compiles but stores data in the wrong field. Keep this list aligned with the
                // BRANCHES constructor when adding a column.
                this.Add(new BRANCHES(ID, NAME, NAME2, PHONE, FAX, EMAIL, ADDRESS, ADDRESS2, CRG_COM_ID, CRG_ARA_CODE, CRG_CTY_CODE, CRG_CNT_CODE, ABBREVIATION, CRG_BRN_ID,CRG_CUR_CODE));
            }
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }
    }
}
