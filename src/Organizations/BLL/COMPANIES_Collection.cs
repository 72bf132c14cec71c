/*
 * Loads company rows into a typed list of COMPANIES from the back end named by
 * UtilitiesBLL.CurrentDBType. It also offers a search that returns a DataSet without touching the
 * list. The list loaders pick the Oracle, MySql or _SQL data-access class, take the IDataReader it
 * returns and pass it to FillList. FillList clears the list first, so each call replaces the
 * earlier contents. The parameterless constructor already loads every company, so the other
 * loaders run on a full list and overwrite it.
 */
using System;
using System.Data;
using System.Collections.Generic;
using JalvoTro.BLL;
using Organizations.DAL.DataBase;

namespace Organizations.BLL
{
    public class COMPANIES_Collection : List<COMPANIES>
    {
        /// <summary>
        /// Returns the search result from LoadBySearch directly as a DataSet and leaves the
        /// collection unchanged, so it can be called on any instance. iID is nullable and is passed
        /// through as given.
        /// </summary>
        public DataSet GetBySearch(int? iID, string strName, string strPhone, string strCountryCode)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                COMPANIES_DAL objDAL = new COMPANIES_DAL();
                return objDAL.LoadBySearch(iID, strName, strPhone, strCountryCode);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                COMPANIES_DAL_My_SQL objDAL = new COMPANIES_DAL_My_SQL();
                return objDAL.LoadBySearch(iID, strName, strPhone, strCountryCode);
            }
            else
            {
                COMPANIES_DAL_SQL objDAL = new COMPANIES_DAL_SQL();
                return objDAL.LoadBySearch(iID, strName, strPhone, strCountryCode);
            }
        }
        /// <summary>
        /// Loads every company at construction, so creating an instance always queries the
        /// database.
        /// </summary>
        public COMPANIES_Collection()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                COMPANIES_DAL objDAL = new COMPANIES_DAL();
                this.FillList(objDAL.LoadAll());
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                COMPANIES_DAL_My_SQL objDAL = new COMPANIES_DAL_My_SQL();
                this.FillList(objDAL.LoadAll());
            }
            else
            {
                COMPANIES_DAL_SQL objDAL = new COMPANIES_DAL_SQL();
                this.FillList(objDAL.LoadAll());
            }
        }
        /// <summary>
        /// Reloads all companies only when oFilterType is Full. For any other filter value the
        /// method does nothing, and the list keeps what the constructor loaded.
        /// </summary>
        public void GetCompanies(UtilitiesBLL.FilterType oFilterType)
        {
            if (oFilterType == UtilitiesBLL.FilterType.Full)
            {
                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                {
                    COMPANIES_DAL objDAL = new COMPANIES_DAL();
                    this.FillList(objDAL.LoadAll());
                }
                else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
                {
                    COMPANIES_DAL_My_SQL objDAL = new COMPANIES_DAL_My_SQL();
                    this.FillList(objDAL.LoadAll());
                }
                else
                {
                    COMPANIES_DAL_SQL objDAL = new COMPANIES_DAL_SQL();
                    this.FillList(objDAL.LoadAll());
                }

            }
        }
        /// <summary>
        /// Replaces the list with the companies that LoadCompaniesCanUserAccess returns for the
        /// user name. COM_ID, which may be null, goes to the Oracle and MySql loaders, while the
        /// _SQL loader takes the user name only.
        /// </summary>
        public void GetUserAccsessCompanies(string UserName, int? COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                COMPANIES_DAL objDAL = new COMPANIES_DAL();
                this.FillList(objDAL.LoadCompaniesCanUserAccess(UserName, COM_ID));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                COMPANIES_DAL_My_SQL objDAL = new COMPANIES_DAL_My_SQL();
                this.FillList(objDAL.LoadCompaniesCanUserAccess(UserName, COM_ID));
            }
            else
            {
                COMPANIES_DAL_SQL objDAL = new COMPANIES_DAL_SQL();
                this.FillList(objDAL.LoadCompaniesCanUserAccess(UserName));
            }
        }
        /// <summary>
        /// Loads the companies that LoadCompaniesCanUserAccess returns for the user name, passing
        /// null as the company ID on the Oracle and MySql paths.
        /// </summary>
        public void GetCompanyByusername(string UserName, int? COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                COMPANIES_DAL objDAL = new COMPANIES_DAL();
                this.FillList(objDAL.LoadCompaniesCanUserAccess(UserName, null));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                COMPANIES_DAL_My_SQL objDAL = new COMPANIES_DAL_My_SQL();
                this.FillList(objDAL.LoadCompaniesCanUserAccess(UserName, null));
            }
            else
            {
                COMPANIES_DAL_SQL objDAL = new COMPANIES_DAL_SQL();
                this.FillList(objDAL.LoadCompaniesCanUserAccess(UserName));

            }
        }
        /// <summary>
        /// Reads every row, then closes and disposes the reader. ID, CRG_CTY_CODE and CRG_ARA_CODE
        /// must be non-null, because Convert.ToInt32 throws on DBNull. CRG_COM_ID and MAX_NUM_USERS
        /// become null on DBNull. Most text columns fall back to string.Empty. NAME, CRG_CUR_CODE
        /// and CRG_CNT_CODE become empty strings through DBNull.ToString.
        /// </summary>
        private void FillList(IDataReader _dtrDataReader)
        {
            this.Clear();
            while (_dtrDataReader.Read())
            {
                int ID = Convert.ToInt32(_dtrDataReader["ID"]);
                string NAME = _dtrDataReader["NAME"].ToString();
                string NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? _dtrDataReader["NAME2"].ToString() : string.Empty;
                string PHONE = _dtrDataReader["PHONE"] != DBNull.Value ? _dtrDataReader["PHONE"].ToString() : string.Empty;
                string MOBILE = _dtrDataReader["MOBILE"] != DBNull.Value ? _dtrDataReader["MOBILE"].ToString() : string.Empty;
                string FAX = _dtrDataReader["FAX"] != DBNull.Value ? _dtrDataReader["FAX"].ToString() : string.Empty;
                string EMAIL = _dtrDataReader["EMAIL"] != DBNull.Value ? _dtrDataReader["EMAIL"].ToString() : string.Empty;
                string WEBSITE = _dtrDataReader["WEBSITE"] != DBNull.Value ? _dtrDataReader["WEBSITE"].ToString() : string.Empty;
                string ADDRESS = _dtrDataReader["ADDRESS"] != DBNull.Value ? _dtrDataReader["ADDRESS"].ToString() : string.Empty;
                string ADDRESS2 = _dtrDataReader["ADDRESS2"] != DBNull.Value ? _dtrDataReader["ADDRESS2"].ToString() : string.Empty;
                string CONTACT_PERSON = _dtrDataReader["CONTACT_PERSON"] != DBNull.Value ? _dtrDataReader["CONTACT_PERSON"].ToString() : string.Empty;
                // DATE_FORMAT is cast directly, so a non-null value must already be a DateTime or
                // the cast throws. A DBNull becomes 1 January 1900 as a fixed fallback.
                DateTime DATE_FORMAT = _dtrDataReader["DATE_FORMAT"] != DBNull.Value ? (DateTime)_dtrDataReader["DATE_FORMAT"] : DateTime.Parse("1900-01-01");
                string ACCOUNT_NO = _dtrDataReader["ACCOUNT_NO"] != DBNull.Value ? _dtrDataReader["ACCOUNT_NO"].ToString() : string.Empty;
                string TAX_NO = _dtrDataReader["TAX_NO"] != DBNull.Value ? _dtrDataReader["TAX_NO"].ToString() : string.Empty;
                string SOCIAL_SECURITY = _dtrDataReader["SOCIAL_SECURITY"] != DBNull.Value ? _dtrDataReader["SOCIAL_SECURITY"].ToString() : string.Empty;
                string SYMBOL = _dtrDataReader["SYMBOL"] != DBNull.Value ? _dtrDataReader["SYMBOL"].ToString() : string.Empty;
                string CRG_CUR_CODE = _dtrDataReader["CRG_CUR_CODE"].ToString();
                int? CRG_COM_ID = (_dtrDataReader["CRG_COM_ID"] == DBNull.Value) ? (int?)null : Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                string CRG_CNT_CODE = _dtrDataReader["CRG_CNT_CODE"].ToString();
                int CRG_CTY_CODE = Convert.ToInt32(_dtrDataReader["CRG_CTY_CODE"]);
                int CRG_ARA_CODE = Convert.ToInt32(_dtrDataReader["CRG_ARA_CODE"]);
                int? MAX_NUM_USERS = (_dtrDataReader["MAX_NUM_USERS"] ==DBNull.Value)? (int?)null:Convert.ToInt32(_dtrDataReader["MAX_NUM_USERS"]);

                // The last constructor argument is always null here. The positional order must
                // match the COMPANIES constructor, because most arguments are strings and a
                // swapped position would still compile but store data in the wrong field.
                this.Add(new COMPANIES(ID, NAME, NAME2, PHONE, MOBILE, FAX, EMAIL, WEBSITE, ADDRESS, ADDRESS2, CONTACT_PERSON
                                      , DATE_FORMAT, ACCOUNT_NO, TAX_NO, SOCIAL_SECURITY, SYMBOL, CRG_CUR_CODE, CRG_COM_ID,
                                       CRG_CNT_CODE, CRG_CTY_CODE, CRG_ARA_CODE, MAX_NUM_USERS, null));
            }
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }
    }
}
