/*
 * Builds lists of USERS objects and exposes user search queries that return DataSets, some of them
 * with paging totals. Each member chooses a data-access class from UtilitiesBLL.CurrentDBType.
 * Several members only tell Oracle apart from everything else and send every other type to the
 * MySQL class. getUsersCollection(String) has no branch for other types at all. The loading
 * constructors and methods hand a reader to FillList, which looks up a full USERS object for each
 * returned username instead of mapping the columns directly.
 */
using System.Collections.Generic;
using Securities.DAL.DataBase;
using System.Web.UI;
using System.Web.UI.WebControls;
using System;
using System.Web;
using System.Data;
using JalvoTro.BLL;
using CoreComponents.MiberaSecurityIntegration;
namespace Securities.BLL
{
    public class USERS_Collection : List<USERS>
    {
        #region "Overloaded Constructors"
        /// <summary>
        /// EXPIRY_USERNAME and EXPIRY_USERDATE are plain storage that no other member of this class
        /// reads or writes.
        /// </summary>
        private string _EXPIRY_USERNAME;
        public string EXPIRY_USERNAME
        {
            get
            {
                return this._EXPIRY_USERNAME;
            }
            set
            {
                this._EXPIRY_USERNAME = value;
            }
        }
        /// <summary>
        /// Held as a string rather than a DateTime, so the date format is whatever the setter
        /// supplies.
        /// </summary>
        private string _EXPIRY_USERDATE;
        public string EXPIRY_USERDATE
        {
            get
            {
                return this._EXPIRY_USERDATE;
            }
            set
            {
                this._EXPIRY_USERDATE = value;
            }
        }
        /// <summary>
        /// The DAL produces the four totals through the out parameters, and they are passed
        /// straight back. On the SQL Server branch UserType and LoggedUser are not forwarded,
        /// because the overload called there takes neither.
        /// </summary>
        public System.Data.DataSet GetUserBySearch(int? iCompanyID, int? iStatus, string strUserName, string strName, int PageSize, int PageNo, int? UserType, out int TotalCount, out int TotalActive, out int TotalInactive, out int Locked, string LoggedUser)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL oUSERS_DAL = new USERS_DAL();
                return oUSERS_DAL.LoadUsersBYsearch(iCompanyID, iStatus, strUserName, strName, PageSize, PageNo, UserType, out TotalCount, out TotalActive, out TotalInactive, out Locked, LoggedUser);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_DAL_MySQL oUSERS_DAL = new USERS_DAL_MySQL();
                return oUSERS_DAL.LoadUsersBYsearch(iCompanyID, iStatus, strUserName, strName, PageSize, PageNo, UserType, out TotalCount, out TotalActive, out TotalInactive, out Locked, LoggedUser);
            }
            else
            {
                USERS_DAL_SQL oUSERS_DAL = new USERS_DAL_SQL();
                return oUSERS_DAL.LoadUsersBYsearch(iCompanyID, iStatus, strUserName, strName, PageSize, PageNo, out TotalCount, out TotalActive, out TotalInactive, out Locked);
            }

        }
        /// <summary>
        /// Uses ref rather than out, so the caller must initialise the four counters before the
        /// call; the DAL fills them alongside the reader it returns. Any database type other than
        /// Oracle goes to the MySQL class.
        /// </summary>
        public USERS_Collection(int? iCompanyID, int? iStatus, string strUserName, string strName, int PageSize, int PageNo, ref int TotalCount, ref int TotalActive, ref int TotalInactive, ref int Locked)
        {

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL _oUSERS_DAL = new USERS_DAL();
                FillList(_oUSERS_DAL.LoadUsersBYsearchAPI(iCompanyID, iStatus, strUserName, strName, PageSize, PageNo, ref TotalCount, ref TotalActive, ref TotalInactive, ref Locked));
            }

            else
            {
                USERS_DAL_MySQL _oUSERS_DAL = new USERS_DAL_MySQL();
                FillList(_oUSERS_DAL.LoadUsersBYsearchAPI(iCompanyID, iStatus, strUserName, strName, PageSize, PageNo, ref TotalCount, ref TotalActive, ref TotalInactive, ref Locked));
            }
        }
        /// <summary>
        /// Overload that filters by group. CompanyID and GroupID may be null and are passed through
        /// unchanged, with Oracle handled by its own class and every other type by the MySQL class.
        /// </summary>
        public System.Data.DataSet GetUserBySearch(int? CompanyID, int? GroupID, string Username)
        {

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL _oUSERS_DAL = new USERS_DAL();
                return _oUSERS_DAL.LoadUsersBYsearch(CompanyID, GroupID, Username);
            }
            else
            {
                USERS_DAL_MySQL _oUSERS_DAL = new USERS_DAL_MySQL();
                return _oUSERS_DAL.LoadUsersBYsearch(CompanyID, GroupID, Username);
            }
        }


        /// <summary>
        /// Applies the same filters as GetUserBySearch(int?, int?, string), but through the API
        /// variant that returns a reader, so the result becomes USERS objects instead of a DataSet.
        /// </summary>
        public USERS_Collection(int? CompanyID, int? GroupID, string Username)
        {

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL _oUSERS_DAL = new USERS_DAL();
                FillList(_oUSERS_DAL.LoadUsersBYsearchAPI(CompanyID, GroupID, Username));
            }

            else
            {
                USERS_DAL_MySQL _oUSERS_DAL = new USERS_DAL_MySQL();
                FillList(_oUSERS_DAL.LoadUsersBYsearchAPI(CompanyID, GroupID, Username));
            }
        }

        /// <summary>
        /// Returns the DAL's DataSet for the company unchanged. Nothing from it is copied into
        /// EXPIRY_USERNAME or EXPIRY_USERDATE.
        /// </summary>
        public DataSet GetUserExpiryDate(int? CompanyID)
        {

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL _oUSERS_DAL = new USERS_DAL();
                return _oUSERS_DAL.LoadLatestExpiryDate(CompanyID);
            }
            else
            {
                USERS_DAL_MySQL _oUSERS_DAL = new USERS_DAL_MySQL();
                return _oUSERS_DAL.LoadLatestExpiryDate(CompanyID);
            }
        }

        public USERS_Collection()
        {
        }

        /// <summary>
        /// Only FilterType.Full loads anything, and any other filter leaves the list as it was.
        /// Because FillList clears first, a Full call replaces the earlier contents.
        /// </summary>
        public void getUsersCollection(UtilitiesBLL.FilterType oFilterType)
        {
            if (oFilterType == UtilitiesBLL.FilterType.Full)
            {
                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                {

                    USERS_DAL _oUSERS_DAL = new USERS_DAL();
                    FillList(_oUSERS_DAL.LoadAll());

                }
                else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
                {
                    USERS_DAL_MySQL _oUSERS_DAL = new USERS_DAL_MySQL();
                    FillList(_oUSERS_DAL.LoadAll());
                }
                else
                {
                    USERS_DAL_SQL _oUSERS_DAL = new USERS_DAL_SQL();
                    FillList(_oUSERS_DAL.LoadAll());
                }

            }
        }
        /// <summary>
        /// For a database type other than Oracle or MySql no branch runs, and the list keeps its
        /// previous contents.
        /// </summary>
        public void getUsersCollection(String UserName)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {

                USERS_DAL _oUSERS_DAL = new USERS_DAL();
                FillList(_oUSERS_DAL.LoadAll(UserName));

            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_DAL_MySQL _oUSERS_DAL = new USERS_DAL_MySQL();
                FillList(_oUSERS_DAL.LoadAll(UserName));
            }
        }

        /// <summary>
        /// Searches by name. The Oracle class handles Oracle, and the MySQL class handles every
        /// other type.
        /// </summary>
        public USERS_Collection(string name)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_DAL _oUSERS_DAL = new USERS_DAL();
                FillList(_oUSERS_DAL.Search_By_Name(name));
            }
            else
            {
                USERS_DAL_MySQL _oUSERS_DAL = new USERS_DAL_MySQL();
                FillList(_oUSERS_DAL.Search_By_Name(name));
            }
        }

        #endregion

        #region "FillList()"
        /// <summary>
        /// Only USERNAME shapes the result. Each row's username is passed to UsersInfo.GetUserInfo
        /// and the object it returns is added, so each element's data comes from that lookup rather
        /// than from the reader. The reader is closed and disposed once all rows have been read.
        /// </summary>
        private void FillList(System.Data.IDataReader _dtrDataReader)
        {
            Clear();
            while (_dtrDataReader.Read())
            {
                String _sUSERNAME = _dtrDataReader["USERNAME"].ToString();
                int.Parse(_dtrDataReader["CRG_COM_ID"].ToString());

                USERS _oSUSERS = CoreComponents.MiberaSecurityIntegration.UsersInfo.GetUserInfo(_sUSERNAME);

                this.Add(_oSUSERS);

            }
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }
        #endregion

    }
}
