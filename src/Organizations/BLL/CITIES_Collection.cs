/*
 * Fills a typed list of CITIES from the back end named by UtilitiesBLL.CurrentDBType, with either
 * all cities or the cities of one country. Each member picks the Oracle, MySql or _SQL data-access
 * class, gets an IDataReader from it and passes it to FillList, which clears the list and converts
 * each row. The MySql class is written with its full name, CoreComponents.Organizations.DAL_MySQL,
 * because it comes from a namespace other than the imported Organizations.DAL.DataBase. Because
 * the list is cleared first, getCitiesCollection replaces whatever a constructor loaded.
 */
using System;
using System.Data;
using System.Collections.Generic;
using JalvoTro.BLL;
using Organizations.DAL.DataBase;

namespace Organizations.BLL
{
    /// <summary>
    /// Holds CITIES rows.
    /// </summary>
    public class CITIES_Collection : List<CITIES>
    {
        /// <summary>
        /// Reloads the list with the cities of one country code. Every city the constructor loaded
        /// is discarded.
        /// </summary>
        public void getCitiesCollection(string strCountryCode)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                CITIES_DAL citiesDAL = new CITIES_DAL();
                this.FillList(citiesDAL.LoadByCountry(strCountryCode));

            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                CoreComponents.Organizations.DAL_MySQL.CITIES_DAL_My_SQL CitiesDAL = new CoreComponents.Organizations.DAL_MySQL.CITIES_DAL_My_SQL();
                this.FillList(CitiesDAL.LoadByCountry(strCountryCode));
            }
            else
            {
                CITIES_DAL_SQL citiesDAL = new CITIES_DAL_SQL();
                this.FillList(citiesDAL.LoadByCountry(strCountryCode));
            }
        }
        /// <summary>
        /// Loads the cities of the given country by its CODE. A null argument throws before any
        /// query runs.
        /// </summary>
        public CITIES_Collection(COUNTRIES oCountryCode)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                CITIES_DAL citiesDAL = new CITIES_DAL();
                this.FillList(citiesDAL.LoadByCountry(oCountryCode.CODE));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                CoreComponents.Organizations.DAL_MySQL.CITIES_DAL_My_SQL CitiesDAL = new CoreComponents.Organizations.DAL_MySQL.CITIES_DAL_My_SQL();
                this.FillList(CitiesDAL.LoadByCountry(oCountryCode.CODE));
            }
            else
            {
                CITIES_DAL_SQL citiesDAL = new CITIES_DAL_SQL();
                this.FillList(citiesDAL.LoadByCountry(oCountryCode.CODE));

            }

        }
        /// <summary>
        /// Loads every city at construction, so creating an instance always queries the database.
        /// </summary>
        public CITIES_Collection()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                CITIES_DAL citiesDAL = new CITIES_DAL();
                this.FillList(citiesDAL.LoadAll());
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                CoreComponents.Organizations.DAL_MySQL.CITIES_DAL_My_SQL CitiesDAL = new CoreComponents.Organizations.DAL_MySQL.CITIES_DAL_My_SQL();
                this.FillList(CitiesDAL.LoadAll());
            }
            else
            {
                CITIES_DAL_SQL citiesDAL = new CITIES_DAL_SQL();
                this.FillList(citiesDAL.LoadAll());
            }

        }
        /// <summary>
        /// Reads all rows, then closes and disposes the reader it was given, so the caller must not
        /// reuse it. CODE and PHONE_CODE must be non-null, because Convert.ToInt32 throws on
        /// DBNull. ID, CITY_TYPE and CRG_CTY_CODE become null on DBNull, and NAME2 becomes
        /// string.Empty. NAME and CRG_CNT_CODE become empty strings through DBNull.ToString.
        /// </summary>
        private void FillList(IDataReader _dtrDataReader)
        {
            this.Clear();
            while (_dtrDataReader.Read())
            {
                int CODE = Convert.ToInt32(_dtrDataReader["CODE"]);
                string NAME = _dtrDataReader["NAME"].ToString();
                string NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? _dtrDataReader["NAME2"].ToString() : string.Empty;
                string CRG_CNT_CODE = _dtrDataReader["CRG_CNT_CODE"].ToString();
                int PHONE_CODE = Convert.ToInt32(_dtrDataReader["PHONE_CODE"]);
                int? ID = _dtrDataReader["ID"] == DBNull.Value ? (int?)null : Convert.ToInt32(_dtrDataReader["ID"]);
                int? CITY_TYPE = _dtrDataReader["CITY_TYPE"] == DBNull.Value ? (int?)null : Convert.ToInt32(_dtrDataReader["CITY_TYPE"]);
                int? CRG_CTY_CODE = _dtrDataReader["CRG_CTY_CODE"] == DBNull.Value ? (int?)null : Convert.ToInt32(_dtrDataReader["CRG_CTY_CODE"]);
                this.Add(new CITIES(CODE, CRG_CNT_CODE, NAME, NAME2, PHONE_CODE, ID, CITY_TYPE, CRG_CTY_CODE));
            }
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }
    }
}
