/*
 * Loads area rows into a typed list of AREAS objects from whichever database back end
 * UtilitiesBLL.CurrentDBType names. Each constructor or loader picks one of three data-access
 * classes (Oracle, MySql, or the _SQL class for any other value), gets an IDataReader from it and
 * hands that reader to FillList. FillList empties the list, converts every row, then closes the
 * reader. Because the list is cleared first, calling getAreaCollection on a collection that is
 * already filled replaces its contents instead of appending to them.
 */
using System;
using System.Data;
using System.Collections.Generic;
using JalvoTro.BLL;
using coreComponents_DAL = Organizations.DAL.DataBase;
namespace Organizations.BLL
{
    public class AREAS_Collection : List<AREAS>
    {
        /// <summary>
        /// Reloads the list with the areas that match both a city code and a country code, and
        /// discards any rows a constructor loaded. CurrentDBType is read on every call, so a change
        /// to it between calls applies to the next load.
        /// </summary>
        public void getAreaCollection(int iCityID, string strCountryCode)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Organizations.DAL.DataBase.AREAS_DAL areaBedal = new coreComponents_DAL.AREAS_DAL();
                this.FillList(areaBedal.LoadByCityCodeANDCountryCode(iCityID, strCountryCode));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Organizations.DAL.DataBase.AREAS_DAL_My_SQL areaBedal = new coreComponents_DAL.AREAS_DAL_My_SQL();
                this.FillList(areaBedal.LoadByCityCodeANDCountryCode(iCityID, strCountryCode));
            }
            else
            {
                Organizations.DAL.DataBase.AREAS_DAL_SQL areaBedal = new coreComponents_DAL.AREAS_DAL_SQL();
                this.FillList(areaBedal.LoadByCityCodeANDCountryCode(iCityID, strCountryCode));
            }
        }
        /// <summary>
        /// Loads only the areas of the given city by its CODE. A null oCITIES throws before any
        /// query runs.
        /// </summary>
        public AREAS_Collection(CITIES oCITIES)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Organizations.DAL.DataBase.AREAS_DAL areaBedal = new coreComponents_DAL.AREAS_DAL();
                this.FillList(areaBedal.LoadByCityCode(oCITIES.CODE));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Organizations.DAL.DataBase.AREAS_DAL_My_SQL areaBedal = new coreComponents_DAL.AREAS_DAL_My_SQL();
                this.FillList(areaBedal.LoadByCityCode(oCITIES.CODE));
            }
            else
            {
                Organizations.DAL.DataBase.AREAS_DAL_SQL areaBedal = new coreComponents_DAL.AREAS_DAL_SQL();
                this.FillList(areaBedal.LoadByCityCode(oCITIES.CODE));
            }
        }
        /// <summary>
        /// Loads every area row at construction, so new AREAS_Collection() always queries the
        /// database.
        /// </summary>
        public AREAS_Collection()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Organizations.DAL.DataBase.AREAS_DAL areaBedal = new coreComponents_DAL.AREAS_DAL();
                this.FillList(areaBedal.LoadAll());
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Organizations.DAL.DataBase.AREAS_DAL_My_SQL areaBedal = new coreComponents_DAL.AREAS_DAL_My_SQL();
                this.FillList(areaBedal.LoadAll());
            }
            else
            {
                Organizations.DAL.DataBase.AREAS_DAL_SQL areaBedal = new coreComponents_DAL.AREAS_DAL_SQL();
                this.FillList(areaBedal.LoadAll());
            }
        }
        /// <summary>
        /// Takes ownership of the reader: it reads every row, then closes and disposes it, so
        /// callers must not reuse it. CODE and CRG_CTY_CODE are required, because Convert.ToInt32
        /// throws on DBNull. NAME and CRG_CNT_CODE become an empty string on DBNull, since
        /// DBNull.ToString returns an empty string. NAME2 falls back to string.Empty and ID falls
        /// back to null.
        /// </summary>
        private void FillList(IDataReader _dtrDataReader)
        {
            this.Clear();
            while (_dtrDataReader.Read())
            {
                int CODE = Convert.ToInt32(_dtrDataReader["CODE"]);
                string CRG_CNT_CODE = _dtrDataReader["CRG_CNT_CODE"].ToString();
                int CRG_CTY_CODE = Convert.ToInt32(_dtrDataReader["CRG_CTY_CODE"]);
                string NAME = _dtrDataReader["NAME"].ToString();
                string NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? _dtrDataReader["NAME2"].ToString() : string.Empty;
                int? ID = (_dtrDataReader["ID"] == DBNull.Value) ? (int?)null : Convert.ToInt32(_dtrDataReader["ID"]);
                this.Add(new AREAS(CODE, CRG_CNT_CODE, CRG_CTY_CODE, NAME, NAME2, ID));
            }
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }
    }
}
