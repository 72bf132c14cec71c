/*
 * Loads company user groups into a list of GROUPS objects, or returns group search results as a
 * DataSet. Each call picks an Oracle, MySQL or fallback data-access class from
 * UtilitiesBLL.CurrentDBType and creates it for that call only, so the list's own contents are the
 * only state kept between calls. The loading methods and the company constructor pass the
 * IDataReader they get to FillList, which empties the list, turns each row into a GROUPS object
 * and then closes the reader. On the fallback path the company and user arguments are not passed
 * to the data-access call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Securities.DAL.DataBase;
using JalvoTro.BLL;

namespace Securities.BLL
{
    /// <summary>
    /// Summary description for GROUPS_Collection
    /// </summary>


    public class GROUPS_Collection : List<GROUPS>
    {
         /// <summary>
        ///loading all records,calling the FillCollection method
        /// </summary>
        public void getGroupCollection(bool LoadAllData, int COM_ID)
        {
            // When LoadAllData is false nothing is loaded and the list keeps whatever it already
            // held, because FillList, which does the clearing, is never reached.
            if (LoadAllData)
            {
                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                {
                    GROUPS_DAL Gdal = new GROUPS_DAL();
                    FillList(Gdal.LoadAll(COM_ID));

                }
                else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
                {
                    GROUPS_DAL_MySQL Gdal = new GROUPS_DAL_MySQL();
                    FillList(Gdal.LoadAll(COM_ID));

                }
                else
                {
                    GROUPS_DAL_SQL Gdal = new GROUPS_DAL_SQL();
                    // The fallback LoadAll takes no arguments, so COM_ID is not used on this path.
                    FillList(Gdal.LoadAll());

                }
            }
        }

        /// <summary>
        /// Loading  groups by CompanyID
        /// </summary>
        /// <param name="CompanyID"></param>
        public void getGroupCollection(int? CompanyID, string userName)
        {

            // Unlike the overload above, this one has no flag and always reloads the list;
            // CompanyID may be null and is forwarded as is to the Oracle and MySQL classes.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                GROUPS_DAL Gdal = new GROUPS_DAL();
                FillList(Gdal.LoadByCompany(CompanyID, userName));

            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                GROUPS_DAL_MySQL Gdal = new GROUPS_DAL_MySQL();
                FillList(Gdal.LoadByCompany(CompanyID, userName));

            }
            else
            {
                GROUPS_DAL_SQL Gdal = new GROUPS_DAL_SQL();
                // userName is not passed on this path; only the company id reaches LoadByCompany.
                FillList(Gdal.LoadByCompany(CompanyID));
            }
        }

        /// <summary>
        /// Loading dataset based on some criteria
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="intCompanyID"></param>
        /// <param name="intGroupType"></param>
        /// <param name="nGroupTypeDomain"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        public DataSet GetBySearch(string strName, int? intCompanyID, int? intGroupType, int nGroupTypeDomain, string userName)
        {
            // Returns the data layer's DataSet directly and never touches this list, so it works
            // on an empty collection.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                GROUPS_DAL GroupDAL = new GROUPS_DAL();
                return GroupDAL.LoadBySearch(strName, intCompanyID, intGroupType, nGroupTypeDomain, userName);

            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                GROUPS_DAL_MySQL GroupDAL = new GROUPS_DAL_MySQL();
                return GroupDAL.LoadBySearch(strName, intCompanyID, intGroupType, nGroupTypeDomain, userName);

            }
            else
            {
                GROUPS_DAL_SQL GroupDAL = new GROUPS_DAL_SQL();
                // userName is not forwarded here; the other four criteria are.
                return GroupDAL.LoadBySearch(strName, intCompanyID, intGroupType, nGroupTypeDomain);
            }
        }

        /// <summary>
        /// Constructor Method
        /// </summary>
        public GROUPS_Collection() : base() { }

        /// <summary>
        ///loading all records,calling the FillCollection method
        /// </summary>
        public GROUPS_Collection(int? Com_ID) : base()
        {
            // Loads during construction, so new GROUPS_Collection(id) is already filled; use the
            // parameterless constructor to start empty.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                GROUPS_DAL GroupsDAL = new GROUPS_DAL();
                FillList(GroupsDAL.LoadAll(Com_ID));

            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                GROUPS_DAL_MySQL GroupsDAL = new GROUPS_DAL_MySQL();
                FillList(GroupsDAL.LoadAll(Com_ID));

            }
            else
            {
                GROUPS_DAL_SQL GroupsDAL = new GROUPS_DAL_SQL();
                // Com_ID is not used on this path, since this LoadAll takes no arguments.
                FillList(GroupsDAL.LoadAll());
            }
        }

        /// <summary>
        /// This method is used to filling the collectins with data
        /// </summary>
        internal void FillList(IDataReader _dtrDataReader)
        {
            // Clearing first means a repeated load replaces the earlier rows instead of appending
            // to them.
            Clear();
            while (_dtrDataReader.Read())
            {
                int _GRP_ID = Convert.ToInt32(_dtrDataReader["ID"]);
                // NAME has no DBNull check, but DBNull.ToString returns an empty string, so a NULL
                // name also ends up empty.
                string _GRP_NAME = _dtrDataReader["NAME"].ToString();
                // NAME2, SHORT_NAME and DESCRIPTION are the only columns given an explicit NULL
                // check; DBNull becomes an empty string.
                string _GRP_NAME2 = (_dtrDataReader["NAME2"] != DBNull.Value ? _dtrDataReader["NAME2"].ToString() : string.Empty);
                string _GRP_S_NAME = (_dtrDataReader["SHORT_NAME"] != DBNull.Value ? _dtrDataReader["SHORT_NAME"].ToString() : string.Empty);
                // The integer and date columns must be non-NULL: Convert.ToInt32 and
                // Convert.ToDateTime throw InvalidCastException on DBNull, and a number outside
                // the int range throws OverflowException.
                int _GRP_STATUS = Convert.ToInt32(_dtrDataReader["STATUS"]);
                // A DateTime value is returned unchanged; a string value would be parsed with the
                // current culture.
                DateTime _GRP_STATUS_DATE = Convert.ToDateTime(_dtrDataReader["STATUS_DATE"]);
                int _GRP_TYPE = Convert.ToInt32(_dtrDataReader["GROUP_TYPE"]);
                int _GRP_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                int _GRP_PRINT_PDF = Convert.ToInt32(_dtrDataReader["PRINT_PDF"]);
                int _GRP_PRINT_WORD = Convert.ToInt32(_dtrDataReader["PRINT_WORD"]);
                int _GRP_PRINT_RTF = Convert.ToInt32(_dtrDataReader["PRINT_RTF"]);
                int _GRP_PRINT_EXCEL = Convert.ToInt32(_dtrDataReader["PRINT_EXCEL"]);
                int _GRP_PRINT_EXCEL_RECORD = Convert.ToInt32(_dtrDataReader["PRINT_EXCEL_RECORD"]);
                int _GRP_CHANGE_LABEL = Convert.ToInt32(_dtrDataReader["CHANGE_LABEL"]);
                string _GRP_DESCRIPTION = (_dtrDataReader["DESCRIPTION"] != DBNull.Value ? _dtrDataReader["DESCRIPTION"].ToString() : string.Empty);

                int _GRP_VIEW_REPORT = Convert.ToInt32(_dtrDataReader["VIEW_REPORT"]);
                int _GRP_DOWNLOAD_REPORT = Convert.ToInt32(_dtrDataReader["DOWNLOAD_REPORT"]);
                int _GRP_PRINT_REPORT = Convert.ToInt32(_dtrDataReader["PRINT_REPORT"]);


                // The values must stay in the order the GROUPS constructor takes them; a new
                // column has to be read above and inserted at its matching position here.
                Add(new GROUPS(_GRP_ID, _GRP_NAME, _GRP_NAME2, _GRP_S_NAME, _GRP_STATUS, _GRP_STATUS_DATE,
                    _GRP_TYPE, _GRP_COM_ID, _GRP_PRINT_PDF, _GRP_PRINT_WORD, _GRP_PRINT_RTF, _GRP_PRINT_EXCEL,
                    _GRP_PRINT_EXCEL_RECORD, _GRP_CHANGE_LABEL, _GRP_DESCRIPTION, _GRP_VIEW_REPORT, _GRP_DOWNLOAD_REPORT, _GRP_PRINT_REPORT));
            }
            // The reader is closed and disposed here, so the caller cannot use it again after
            // handing it in.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();

        }
    }///end GROUPS_Collection
}
