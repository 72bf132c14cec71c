/*
 * Loads user-to-branch assignment rows into a list of USERS_BRANCHES objects, or returns DataSets
 * of the branches a user is or is not assigned to. Every member picks a data-access class from
 * UtilitiesBLL.CurrentDBType. Oracle and MySql each get their own class, and any other value falls
 * through to the SQL Server class. The loading constructors pass the reader from the chosen class
 * to FillList, which clears the list, maps each row and then closes the reader.
 */
using System.Collections.Generic;
using Securities.DAL.DataBase;
using System.Web.UI;
using System.Web.UI.WebControls;
using System;
using System.Web;
using JalvoTro.BLL;
using System.Data;

namespace Securities.BLL
{
    /// <summary>
    /// Each element is one row that FillList builds from the ID, USERNAME, CRG_COM_ID and
    /// CRG_BRN_ID columns.
    /// </summary>
    public class USERS_BRANCHES_Collection : List<USERS_BRANCHES>
    {
        /// <summary>
        /// When loadAllData is false nothing is queried and the list stays empty, the same as with
        /// the parameterless constructor. The SQL Server branch calls LoadAll with no arguments, so
        /// COM_ID does not narrow its result.
        /// </summary>
        public USERS_BRANCHES_Collection(Boolean loadAllData, int COM_ID)
        {
            if (loadAllData)
            {
                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                {
                    USERS_BRANCHES_DAL _oUSERS_BRANCHES_DAL = new USERS_BRANCHES_DAL();
                    FillList(_oUSERS_BRANCHES_DAL.LoadAll(COM_ID));
                }
                else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
                {
                    USERS_BRANCHES_DAL_MySQL _oUSERS_BRANCHES_DAL = new USERS_BRANCHES_DAL_MySQL();
                    FillList(_oUSERS_BRANCHES_DAL.LoadAll(COM_ID));
                }
                else
                {
                    USERS_BRANCHES_DAL_SQL _oUSERS_BRANCHES_DAL = new USERS_BRANCHES_DAL_SQL();
                    FillList(_oUSERS_BRANCHES_DAL.LoadAll());
                }

            }
        }
        /// <summary>
        /// Returns the DAL's DataSet unchanged. intCompanyID may be null and is passed as is to
        /// whichever of the three classes matches the current database type.
        /// </summary>
        public System.Data.DataSet GetNotAuthorizedBranchesBYSearch(int? intCompanyID, string strUserName)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_BRANCHES_DAL _oUSERS_BRANCHES_DAL = new USERS_BRANCHES_DAL();
                return _oUSERS_BRANCHES_DAL.LoadNOTAuthorizedBranchesBYSearch(intCompanyID, strUserName);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_BRANCHES_DAL_MySQL _oUSERS_BRANCHES_DAL = new USERS_BRANCHES_DAL_MySQL();
                return _oUSERS_BRANCHES_DAL.LoadNOTAuthorizedBranchesBYSearch(intCompanyID, strUserName);
            }
            else
            {
                USERS_BRANCHES_DAL_SQL _oUSERS_BRANCHES_DAL = new USERS_BRANCHES_DAL_SQL();
                return _oUSERS_BRANCHES_DAL.LoadNOTAuthorizedBranchesBYSearch(intCompanyID, strUserName);
            }
        }
        /// <summary>
        /// Uses the same three-way dispatch as GetNotAuthorizedBranchesBYSearch but calls the
        /// authorized-branch query instead.
        /// </summary>
        public System.Data.DataSet GetAuthorizedBranchesBYSearch(int? intCompanyID, string strUserName)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_BRANCHES_DAL _oUSERS_BRANCHES_DAL = new USERS_BRANCHES_DAL();
                return _oUSERS_BRANCHES_DAL.LoadAuthorizedBranchesBYSearch(intCompanyID, strUserName);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_BRANCHES_DAL_MySQL _oUSERS_BRANCHES_DAL = new USERS_BRANCHES_DAL_MySQL();
                return _oUSERS_BRANCHES_DAL.LoadAuthorizedBranchesBYSearch(intCompanyID, strUserName);
            }
            else
            {
                USERS_BRANCHES_DAL_SQL _oUSERS_BRANCHES_DAL = new USERS_BRANCHES_DAL_SQL();
                return _oUSERS_BRANCHES_DAL.LoadAuthorizedBranchesBYSearch(intCompanyID, strUserName);
            }
        }
        public USERS_BRANCHES_Collection() { }

        /// <summary>
        /// Loads without a flag, so it behaves like the two-argument constructor with loadAllData
        /// set to true.
        /// </summary>
        public USERS_BRANCHES_Collection(int COM_ID)
        {

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_BRANCHES_DAL _oUSERS_BRANCHES_DAL = new USERS_BRANCHES_DAL();
                FillList(_oUSERS_BRANCHES_DAL.LoadAll(COM_ID));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_BRANCHES_DAL_MySQL _oUSERS_BRANCHES_DAL = new USERS_BRANCHES_DAL_MySQL();
                FillList(_oUSERS_BRANCHES_DAL.LoadAll(COM_ID));
            }
            else
            {
                USERS_BRANCHES_DAL_SQL _oUSERS_BRANCHES_DAL = new USERS_BRANCHES_DAL_SQL();
                FillList(_oUSERS_BRANCHES_DAL.LoadAll());
            }
        }

        /// <summary>
        /// The Oracle and MySql classes receive only the user name and branch ID, while the SQL
        /// Server class also receives CRG_COM_ID, so whether the company filters the result depends
        /// on the database type.
        /// </summary>
        public USERS_BRANCHES_Collection(string UserName, int CRG_COM_ID, int CRG_BRN_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_BRANCHES_DAL _oUSERS_BRANCHES_DAL = new USERS_BRANCHES_DAL();
                FillList(_oUSERS_BRANCHES_DAL.LoadSpecificBranch(UserName, CRG_BRN_ID));
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_BRANCHES_DAL_MySQL _oUSERS_BRANCHES_DAL = new USERS_BRANCHES_DAL_MySQL();
                FillList(_oUSERS_BRANCHES_DAL.LoadSpecificBranch(UserName, CRG_BRN_ID));
            }
            else
            {
                USERS_BRANCHES_DAL_SQL _oUSERS_BRANCHES_DAL = new USERS_BRANCHES_DAL_SQL();
                FillList(_oUSERS_BRANCHES_DAL.LoadSpecificBranch(UserName, CRG_COM_ID, CRG_BRN_ID));
            }
        }

        #region "FillList()"
        /// <summary>
        /// Clear runs first, so a second call replaces the contents instead of appending to them.
        /// Convert.ToInt32 throws on a DBNull in ID, CRG_COM_ID or CRG_BRN_ID, whereas a DBNull
        /// USERNAME becomes an empty string through ToString. The method is internal, so other
        /// classes in the assembly can refill an existing collection.
        /// </summary>
        internal void FillList(System.Data.IDataReader _dtrDataReader)
        {
            Clear();
            while (_dtrDataReader.Read())
            {
                Int32 _iID = Convert.ToInt32(_dtrDataReader["ID"]);
                String _sUSERNAME = _dtrDataReader["USERNAME"].ToString();
                Int32 _sCRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                Int32 _sCRG_BRN_ID = Convert.ToInt32(_dtrDataReader["CRG_BRN_ID"]);
                USERS_BRANCHES _oUSERS_BRANCHES = new USERS_BRANCHES(_iID, _sUSERNAME, _sCRG_COM_ID, _sCRG_BRN_ID);
                this.Add(_oUSERS_BRANCHES);
            }
            // The reader is closed and disposed here, so callers must not use it after handing it
            // in.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }
        #endregion

    }
}
