/*
 * Holds country and currency lists loaded from the database, picking the Oracle, MySQL or
 * remaining data-access class from the current database type. Loaders pass a data reader to each
 * class's private FillList. FillList clears the list, maps every row to an entity, and then closes
 * the reader. The search methods instead return a DataSet straight from the data layer and leave
 * the list untouched. COUNTRIES_Collection fills itself when constructed, while
 * CURRENCIES_Collection starts empty until a getCurrencies overload is called.
 */
using Organizations.DAL.DataBase;
using JalvoTro.BLL;
using System;
using System.Data;

namespace Organizations.BLL
{
    /// <summary>
    /// The Class  is used to Filter Countries
    /// </summary>
    public class COUNTRIES_Collection : System.Collections.Generic.List<COUNTRIES>
    {
        /// <summary>
        /// The Method getCountries( bool LoadAllData) is used to Filter Countries
        /// </summary>
        public void getCountries(bool LoadAllData)
        {
            // When LoadAllData is false the list is left exactly as it is.
            if (LoadAllData)
            {
                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                {
                    var countriesDal = new COUNTRIES_DAL();
                    this.FillList(countriesDal.LoadAll());
                    return;
                }
                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
                {
                    var countriesDal = new COUNTRIES_DAL_My_SQL();
                    this.FillList(countriesDal.LoadAll());
                    return;
                }
                // Any database type other than Oracle and MySQL is handled by this class.
                var countriesDalSql = new COUNTRIES_DAL_SQL();
                this.FillList(countriesDalSql.LoadAll());
            }
        }


        /// <summary>
        /// The Method, GetBySearch(string strCode ,string strName ,Nullable(Of Integer) iCountryNo) is used to Filter Countries
        /// </summary>
        public DataSet GetBySearch(string strCode, string strName, int? iCountryNo)
        {
            // The search result goes back to the caller as a DataSet and is not added to this
            // list.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                var countriesDal = new COUNTRIES_DAL();
                return countriesDal.LoadBySearch(strCode, strName, iCountryNo);
            }
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                var countriesDal = new COUNTRIES_DAL_My_SQL();
                return countriesDal.LoadBySearch(strCode, strName, iCountryNo);
            }
            var countriesDalSql = new COUNTRIES_DAL_SQL();
            return countriesDalSql.LoadBySearch(strCode, strName, iCountryNo);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public COUNTRIES_Collection()
        {
            // Construction already loads all countries, so a later getCountries(true) call queries
            // again and replaces the list with the same rows.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                var countriesDal = new COUNTRIES_DAL();
                this.FillList(countriesDal.LoadAll());
                return;
            }
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                var countriesDal = new COUNTRIES_DAL_My_SQL();
                this.FillList(countriesDal.LoadAll());
                return;
            }
            var countriesDalSql = new COUNTRIES_DAL_SQL();
            this.FillList(countriesDalSql.LoadAll());
        }

        /// <summary>
        /// Method FillList is used to Fill Countries Collection
        /// </summary>
        private void FillList(IDataReader _dtrDataReader)
        {
            // Clearing first keeps repeated loads from duplicating country entries.
            this.Clear();
            while (_dtrDataReader.Read())
            {
                // COUNTRY_NO and ID become null when NULL. PHONE_CODE goes through Convert.ToInt32
                // and throws InvalidCastException if NULL. NAME2 and NATIONALITY2 map NULL to an
                // empty string. The arguments are positional and must match the COUNTRIES
                // constructor's order.
                this.Add(new COUNTRIES(_dtrDataReader["COUNTRY_NO"] == DBNull.Value ? (int?)null : Convert.ToInt32(_dtrDataReader["COUNTRY_NO"]), _dtrDataReader["CODE"].ToString(), _dtrDataReader["NAME"].ToString(), _dtrDataReader["NAME2"] != DBNull.Value ? _dtrDataReader["NAME2"].ToString() : string.Empty, _dtrDataReader["NATIONALITY"].ToString(), _dtrDataReader["NATIONALITY2"] != DBNull.Value ? _dtrDataReader["NATIONALITY2"].ToString() : string.Empty, Convert.ToInt32(_dtrDataReader["PHONE_CODE"]), _dtrDataReader["CRG_CUR_CODE"].ToString(), _dtrDataReader["ID"] == DBNull.Value ? (int?)null : Convert.ToInt32(_dtrDataReader["ID"])));
            }
            // The reader is closed once every row has been read.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }
    }
    /// <summary>
    /// The Class CURRENCIES_Collection is used to Filter Currencies
    /// </summary>
    public class CURRENCIES_Collection : System.Collections.Generic.List<CURRENCIES>
    {
        /// <summary>
        /// The Method, GetBySeacrh(ByVal strCurrName As String, ByVal strFractionName As String, ByVal strSign As String) is used to Filter Currencies
        /// </summary>
        public DataSet GetBySeacrh(string strCurrName, string strFractionName, string strSign)
        {
            // Returns the data layer's DataSet directly, so the collection's contents do not
            // change.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                var currenciesDal = new CURRENCIES_DAL();
                return currenciesDal.LoadBySearch(strCurrName, strFractionName, strSign);
            }
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                var currenciesDal = new CURRENCIES_DAL_My_SQL();
                return currenciesDal.LoadBySearch(strCurrName, strFractionName, strSign);
            }
            var currenciesDalSql = new CURRENCIES_DAL_SQL();
            return currenciesDalSql.LoadBySearch(strCurrName, strFractionName, strSign);
        }
        /// <summary>
        /// Loads every currency unconditionally, replacing any current contents.
        /// </summary>
        public void getCurrencies()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                var currenciesDal = new CURRENCIES_DAL();
                this.FillList(currenciesDal.LoadAll());
                return;
            }
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                var currenciesDal = new CURRENCIES_DAL_My_SQL();
                this.FillList(currenciesDal.LoadAll());
                return;
            }
            var currenciesDalSql = new CURRENCIES_DAL_SQL();
            this.FillList(currenciesDalSql.LoadAll());
        }
        public void getCurrencies(UtilitiesBLL.FilterType oFilterType)
        {
            // Only FilterType.Full triggers a load; any other filter value leaves the list
            // unchanged.
            if (oFilterType == UtilitiesBLL.FilterType.Full)
            {
                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                {
                    var currenciesDal = new CURRENCIES_DAL();
                    this.FillList(currenciesDal.LoadAll());
                    return;
                }
                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
                {
                    var currenciesDal = new CURRENCIES_DAL_My_SQL();
                    this.FillList(currenciesDal.LoadAll());
                    return;
                }
                var currenciesDalSql = new CURRENCIES_DAL_SQL();
                this.FillList(currenciesDalSql.LoadAll());
            }
        }
        /// <summary>
        /// Method FillList is used to Fill Currency Collection
        /// </summary>
        private void FillList(IDataReader _dtrDataReader)
        {
            this.Clear();
            while (_dtrDataReader.Read())
            {
                // FRACTION_RATE becomes a nullable decimal, and DECIMAL_PLACES and ID become
                // nullable integers, so NULL in these columns maps to null rather than 0. NULL
                // text columns map to empty strings. The argument order must match the CURRENCIES
                // constructor's order.
                this.Add(new CURRENCIES(_dtrDataReader["CODE"].ToString(), _dtrDataReader["NAME"].ToString(), _dtrDataReader["NAME2"] != DBNull.Value ? _dtrDataReader["NAME2"].ToString() : string.Empty, _dtrDataReader["SIGN"] != DBNull.Value ? _dtrDataReader["SIGN"].ToString() : string.Empty, _dtrDataReader["FRACTION_NAME"] != DBNull.Value ? _dtrDataReader["FRACTION_NAME"].ToString() : string.Empty, _dtrDataReader["FRACTION_NAME2"] != DBNull.Value ? _dtrDataReader["FRACTION_NAME2"].ToString() : string.Empty, _dtrDataReader["FRACTION_SIGN"] != DBNull.Value ? _dtrDataReader["FRACTION_SIGN"].ToString() : string.Empty, _dtrDataReader["FRACTION_RATE"] == DBNull.Value ? (decimal?)null : Convert.ToDecimal(_dtrDataReader["FRACTION_RATE"]), _dtrDataReader["DECIMAL_PLACES"] == DBNull.Value ? (int?)null : Convert.ToInt32(_dtrDataReader["DECIMAL_PLACES"]), _dtrDataReader["FORMAT_MASK"] != DBNull.Value ? _dtrDataReader["FORMAT_MASK"].ToString() : string.Empty, _dtrDataReader["FORMAT_MASK_NG"] != DBNull.Value ? _dtrDataReader["FORMAT_MASK_NG"].ToString() : string.Empty, _dtrDataReader["ID"] == DBNull.Value ? (int?)null : Convert.ToInt32(_dtrDataReader["ID"])));
            }
            // The reader is closed and disposed only after the loop has read every currency row.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }
    }
}
