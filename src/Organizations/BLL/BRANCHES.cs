/*
 * Holds one branch record in memory and moves it to and from storage through the data-access class
 * that matches UtilitiesBLL.CurrentDBType: BRANCHES_DAL for Oracle, BRANCHES_DAL_My_SQL for MySql,
 * and BRANCHES_DAL_SQL for any other value. Callers fill the fields through the constructors or
 * properties, then call Insert, Update or Delete. Load and LoadByID pull a row back into the same
 * fields by passing them by ref. Insert replaces the ID with the value the data layer returns. The
 * related company, parent branch and currency are fetched on every property read rather than
 * stored.
 */
using System;
using System.Data;
using Organizations.DAL.DataBase;
using Organizations.DAL;

using JalvoTro.BLL;
using Organizations.BLL;
using CoreComponents;

namespace Organizations.BLL
{
    public  class BRANCHES
    {
        private int _ID;
        private string _NAME;
        private string _NAME2;
        private string _PHONE;
        private string _FAX;
        private string _EMAIL;
        private string _ADDRESS;
        private string _ADDRESS2;
        private int _CRG_COM_ID;
        private int _CRG_ARA_CODE;
        private int _CRG_CTY_CODE;
        private string _CRG_CNT_CODE;
        /// <summary>
        /// Starts as an empty string, so a branch filled only by LoadByID, which never sets this
        /// field, holds "" rather than null.
        /// </summary>
        private string _APPREVIATION = "";
        /// <summary>
        /// Nullable; null means the branch has no parent, and ParentBranch then returns null
        /// without looking anything up.
        /// </summary>
        private int? _CRG_BRN_ID;
        /// <summary>
        /// When this is null or empty, Currency returns null without calling the lookup.
        /// </summary>
        private string _CRG_CUR_CODE;

        public int ID
        {
            set { _ID = value; }
            get { return _ID; }
        }
        public string NAME
        {
            set { _NAME = value; }
            get { return _NAME; }
        }
        public string NAME2
        {
            set { _NAME2 = value; }
            get { return _NAME2; }
        }
        public string PHONE
        {
            set { _PHONE = value; }
            get { return _PHONE; }
        }
        public string FAX
        {
            set { _FAX = value; }
            get { return _FAX; }
        }
        public string EMAIL
        {
            set { _EMAIL = value; }
            get { return _EMAIL; }
        }
        public string ADDRESS
        {
            set { _ADDRESS = value; }
            get { return _ADDRESS; }
        }
        public string ADDRESS2
        {
            set { _ADDRESS2 = value; }
            get { return _ADDRESS2; }
        }
        public int CRG_COM_ID
        {
            set { _CRG_COM_ID = value; }
            get { return _CRG_COM_ID; }
        }
        public int CRG_ARA_CODE
        {
            set { _CRG_ARA_CODE = value; }
            get { return _CRG_ARA_CODE; }
        }
        public int CRG_CTY_CODE
        {
            set { _CRG_CTY_CODE = value; }
            get { return _CRG_CTY_CODE; }
        }
        public string CRG_CNT_CODE
        {
            set { _CRG_CNT_CODE = value; }
            get { return _CRG_CNT_CODE; }
        }
        public string APPREVIATION
        {
            set { _APPREVIATION = value; }
            get { return _APPREVIATION; }
        }
        public int? CRG_BRN_ID
        {
            set { _CRG_BRN_ID = value; }
            get { return _CRG_BRN_ID; }
        }
        public string CRG_CUR_CODE
        {
            set { _CRG_CUR_CODE = value; }
            get { return _CRG_CUR_CODE; }
        }

        /// <summary>
        /// Leaves every field at its default for the caller to fill before Insert: ID and codes are
        /// 0, strings are null, APPREVIATION is "" and CRG_BRN_ID is null.
        /// </summary>
        public BRANCHES()
        {
        }

        /// <summary>
        /// Sets the two key fields before calling Load, because Load hands every field to the data
        /// layer by ref and the keys must already be in place. All other fields are then
        /// overwritten by what Load brings back.
        /// </summary>
        public void getBranches(int ID, int CRG_COM_ID)
        {
            _ID = ID;
            _CRG_COM_ID = CRG_COM_ID;
            Load();
        }

        /// <summary>
        /// Copies each argument into its field without any checks; nothing is written to storage
        /// until Insert or Update is called.
        /// </summary>
        public BRANCHES(int ID, string NAME, string NAME2, string PHONE, string FAX, string EMAIL, string ADDRESS, string ADDRESS2, int CRG_COM_ID, int CRG_ARA_CODE, int CRG_CTY_CODE, string CRG_CNT_CODE, string APPREVIATION, int? CRG_BRN_ID, string CRG_CUR_CODE)
        {
            this._ID = ID;
            this._NAME = NAME;
            this._NAME2 = NAME2;
            this._PHONE = PHONE;
            this._FAX = FAX;
            this._EMAIL = EMAIL;
            this._ADDRESS = ADDRESS;
            this._ADDRESS2 = ADDRESS2;
            this._CRG_COM_ID = CRG_COM_ID;
            this._CRG_ARA_CODE = CRG_ARA_CODE;
            this._CRG_CTY_CODE = CRG_CTY_CODE;
            this._CRG_CNT_CODE = CRG_CNT_CODE;
            this._APPREVIATION = APPREVIATION;
            this._CRG_BRN_ID = CRG_BRN_ID;
            this._CRG_CUR_CODE = CRG_CUR_CODE;
        }
        /// <summary>
        /// Each call builds a fresh data-access object for the current database type and sends all
        /// fifteen fields. The ID in memory is then overwritten with the value the data layer
        /// returns, so after Insert the object carries whatever ID the store reports.
        /// </summary>
        public void Insert()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                BRANCHES_DAL objBRANCHES_DAL = new BRANCHES_DAL();
                _ID = objBRANCHES_DAL.Insert(_ID, _NAME, _NAME2, _PHONE, _FAX, _EMAIL, _ADDRESS, _ADDRESS2, _CRG_COM_ID, _CRG_ARA_CODE, _CRG_CTY_CODE, _CRG_CNT_CODE, _APPREVIATION, _CRG_BRN_ID, _CRG_CUR_CODE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                BRANCHES_DAL_My_SQL objBRANCHES_DAL_My_SQL = new BRANCHES_DAL_My_SQL();
                _ID = objBRANCHES_DAL_My_SQL.Insert(_ID, _NAME, _NAME2, _PHONE, _FAX, _EMAIL, _ADDRESS, _ADDRESS2, _CRG_COM_ID, _CRG_ARA_CODE, _CRG_CTY_CODE, _CRG_CNT_CODE, _APPREVIATION, _CRG_BRN_ID, _CRG_CUR_CODE);
            }
            else
            {
                BRANCHES_DAL_SQL objBRANCHES_DAL = new BRANCHES_DAL_SQL();
                _ID = objBRANCHES_DAL.Insert(_ID, _NAME, _NAME2, _PHONE, _FAX, _EMAIL, _ADDRESS, _ADDRESS2, _CRG_COM_ID, _CRG_ARA_CODE, _CRG_CTY_CODE, _CRG_CNT_CODE, _APPREVIATION, _CRG_BRN_ID, _CRG_CUR_CODE);
            }
        }
        /// <summary>
        /// Writes every field back under the current ID through the data class for the active
        /// database type; unlike Insert, the ID in memory is not changed afterwards.
        /// </summary>
        public void Update()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                BRANCHES_DAL objBRANCHES_DAL = new BRANCHES_DAL();
                objBRANCHES_DAL.Update(_ID, _NAME, _NAME2, _PHONE, _FAX, _EMAIL, _ADDRESS, _ADDRESS2, _CRG_ARA_CODE, _CRG_CTY_CODE, _CRG_CNT_CODE, _APPREVIATION, _CRG_BRN_ID, _CRG_CUR_CODE, _CRG_COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                BRANCHES_DAL_My_SQL objBRANCHES_DAL_My_SQL = new BRANCHES_DAL_My_SQL();
                objBRANCHES_DAL_My_SQL.Update(_ID, _NAME, _NAME2, _PHONE, _FAX, _EMAIL, _ADDRESS, _ADDRESS2, _CRG_ARA_CODE, _CRG_CTY_CODE, _CRG_CNT_CODE, _APPREVIATION, _CRG_BRN_ID, _CRG_CUR_CODE, _CRG_COM_ID);
            }
            else
            {
                BRANCHES_DAL_SQL objBRANCHES_DAL = new BRANCHES_DAL_SQL();
                objBRANCHES_DAL.Update(_ID, _NAME, _NAME2, _PHONE, _FAX, _EMAIL, _ADDRESS, _ADDRESS2, _CRG_COM_ID, _CRG_ARA_CODE, _CRG_CTY_CODE, _CRG_CNT_CODE, _APPREVIATION, _CRG_BRN_ID, _CRG_CUR_CODE);
            }
        }
        /// <summary>
        /// Passes every field by ref, so the data layer can read the keys set beforehand (as
        /// getBranches does with ID and company) and write the loaded values back. Any field the
        /// data layer leaves untouched keeps its previous value.
        /// </summary>
        public void Load()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                BRANCHES_DAL objBRANCHES_DAL = new BRANCHES_DAL();
                objBRANCHES_DAL.Load(ref _ID, ref _NAME, ref _NAME2, ref _PHONE, ref _FAX, ref _EMAIL, ref _ADDRESS, ref _ADDRESS2, ref _CRG_COM_ID, ref _CRG_ARA_CODE, ref _CRG_CTY_CODE, ref _CRG_CNT_CODE, ref _APPREVIATION, ref _CRG_BRN_ID, ref _CRG_CUR_CODE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                BRANCHES_DAL_My_SQL objBRANCHES_DAL_My_SQL = new BRANCHES_DAL_My_SQL();
                objBRANCHES_DAL_My_SQL.Load(ref _ID, ref _NAME, ref _NAME2, ref _PHONE, ref _FAX, ref _EMAIL, ref _ADDRESS, ref _ADDRESS2, ref _CRG_COM_ID, ref _CRG_ARA_CODE, ref _CRG_CTY_CODE, ref _CRG_CNT_CODE, ref _APPREVIATION, ref _CRG_BRN_ID, ref _CRG_CUR_CODE);
            }
            else
            {
                BRANCHES_DAL_SQL objBRANCHES_DAL = new BRANCHES_DAL_SQL();
                objBRANCHES_DAL.Load(ref _ID, ref _NAME, ref _NAME2, ref _PHONE, ref _FAX, ref _EMAIL, ref _ADDRESS, ref _ADDRESS2, ref _CRG_COM_ID, ref _CRG_ARA_CODE, ref _CRG_CTY_CODE, ref _CRG_CNT_CODE, ref _APPREVIATION, ref _CRG_BRN_ID, ref _CRG_CUR_CODE);
            }
        }

        /// <summary>
        /// Acts only when the database type is Oracle, and then sends only NAME and CRG_BRN_ID; for
        /// MySql and any other type the call returns without doing anything.
        /// </summary>
        public void UpdateDefualtBranche()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                BRANCHES_DAL objBRANCHES_DAL = new BRANCHES_DAL();
                objBRANCHES_DAL.UpdatDefualtBranche(_NAME,_CRG_BRN_ID);
            }
        }

        /// <summary>
        /// Fetches the owning company from the security integration layer on every read, keyed by
        /// CRG_COM_ID, with the second argument passed as null. This is the same lookup that
        /// Company makes.
        /// </summary>
        public COMPANIES Compaines
        {
            get
            {
                return CoreComponents.MiberaSecurityIntegration.Companies.GetCompany(this._CRG_COM_ID, null);
            }
        }

        /// <summary>
        /// Makes the same lookup as Compaines; each read triggers a fresh call rather than using a
        /// cached value.
        /// </summary>
        public COMPANIES Company
        {
            get
            {
                return CoreComponents.MiberaSecurityIntegration.Companies.GetCompany(this._CRG_COM_ID, null);
            }
        }

        /// <summary>
        /// Looks up the parent with the parent's ID and this branch's own company ID, so the parent
        /// is sought in the same company. For example, CRG_BRN_ID 7 and CRG_COM_ID 2 give
        /// getBranches(7, 2), while a null CRG_BRN_ID returns null with no lookup.
        /// </summary>
        public BRANCHES ParentBranch
        {
            get
            {
                if (this._CRG_BRN_ID.HasValue)
                {
                    return CoreComponents.MiberaSecurityIntegration.Companies.getBranches(this._CRG_BRN_ID.Value, this._CRG_COM_ID);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns null when the currency code is null or empty; otherwise the currency is fetched
        /// by its code on every read.
        /// </summary>
        public CURRENCIES Currency
        {
            get
            {
                if (!string.IsNullOrEmpty(this._CRG_CUR_CODE))
                {
                    return CoreComponents.MiberaSecurityIntegration.Companies.getCurrenciessByCode(this._CRG_CUR_CODE);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Builds the object straight from storage through LoadByID, so only the fields LoadByID
        /// fills are set; APPREVIATION stays "" and CRG_BRN_ID stays null.
        /// </summary>
        public BRANCHES(int ID)
        {
            LoadByID(ID);
        }

        /// <summary>
        /// Deletes by ID and company ID together and passes back the data layer's string result
        /// unchanged; the object in memory keeps its field values afterwards.
        /// </summary>
        public string Delete()
        {

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                BRANCHES_DAL objBRANCHES_DAL = new BRANCHES_DAL();
                return objBRANCHES_DAL.Delete(this._ID, this._CRG_COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                BRANCHES_DAL_My_SQL objBRANCHES_DAL_My_SQL = new BRANCHES_DAL_My_SQL();
                return objBRANCHES_DAL_My_SQL.Delete(this._ID, this._CRG_COM_ID);
            }
            else
            {
                BRANCHES_DAL_SQL objBRANCHES_DAL = new BRANCHES_DAL_SQL();
                return objBRANCHES_DAL.Delete(this._ID, this._CRG_COM_ID);
            }
        }
        /// <summary>
        /// Stores the given ID first, because it travels to the data layer by ref as the lookup
        /// key. Unlike Load, this passes thirteen fields: APPREVIATION and CRG_BRN_ID are not sent
        /// and keep whatever they held before the call.
        /// </summary>
        public void LoadByID(int ID)
        {
            _ID = ID;

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                BRANCHES_DAL objBRANCHES_DAL = new BRANCHES_DAL();
                objBRANCHES_DAL.LoadByID(ref _ID, ref _NAME, ref _NAME2, ref _PHONE, ref _FAX, ref _EMAIL, ref _ADDRESS, ref _ADDRESS2, ref _CRG_COM_ID, ref _CRG_ARA_CODE, ref _CRG_CTY_CODE, ref _CRG_CNT_CODE, ref _CRG_CUR_CODE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                BRANCHES_DAL_My_SQL objBRANCHES_DAL_My_SQL = new BRANCHES_DAL_My_SQL();
                objBRANCHES_DAL_My_SQL.LoadByID(ref _ID, ref _NAME, ref _NAME2, ref _PHONE, ref _FAX, ref _EMAIL, ref _ADDRESS, ref _ADDRESS2, ref _CRG_COM_ID, ref _CRG_ARA_CODE, ref _CRG_CTY_CODE, ref _CRG_CNT_CODE, ref _CRG_CUR_CODE);

            }
            else
            {
                BRANCHES_DAL_SQL objBRANCHES_DAL = new BRANCHES_DAL_SQL();
                objBRANCHES_DAL.LoadByID(ref _ID, ref _NAME, ref _NAME2, ref _PHONE, ref _FAX, ref _EMAIL, ref _ADDRESS, ref _ADDRESS2, ref _CRG_COM_ID, ref _CRG_ARA_CODE, ref _CRG_CTY_CODE, ref _CRG_CNT_CODE, ref _CRG_CUR_CODE);
            }
        }

        /// <summary>
        /// Static, so no branch object is needed; it forwards the company ID, the new and old
        /// branch IDs and the creator name to the data layer and returns its string result. Only
        /// Oracle and MySql have a path here; for any other database type nothing is sent and an
        /// empty string comes back.
        /// </summary>
        public static string CopyBranch(int CompanyID, int NewBranchID, int OldBranchID, string CreatedBy)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                BRANCHES_DAL objBRANCHES_DAL = new BRANCHES_DAL();
                return objBRANCHES_DAL.CopyBranch(CompanyID, NewBranchID, OldBranchID, CreatedBy);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                BRANCHES_DAL_My_SQL objBRANCHES_DAL_My_SQL = new BRANCHES_DAL_My_SQL();
                return objBRANCHES_DAL_My_SQL.CopyBranch(CompanyID, NewBranchID, OldBranchID, CreatedBy);
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Reads every row of the reader into the single branch passed in, so with several rows the
        /// last row's values win, and with no rows the branch is left untouched. The reader is
        /// closed and disposed after the loop in both cases, so the caller must not use it
        /// afterwards.
        /// </summary>
        private void FillList(IDataReader _dtrDataReader, ref BRANCHES branch)
        {
            while (_dtrDataReader.Read())
            {
                // Convert.ToInt32 on a DBNull value throws InvalidCastException, so ID,
                // CRG_COM_ID, CRG_ARA_CODE and CRG_CTY_CODE must not be NULL in the row.
                branch.ID = Convert.ToInt32(_dtrDataReader["ID"]);
                // NAME, PHONE, CRG_CNT_CODE and CRG_CUR_CODE are read with plain ToString; a NULL
                // in any of these columns gives an empty string, because DBNull.ToString returns
                // String.Empty.
                branch.NAME = _dtrDataReader["NAME"].ToString();
                // Optional text columns turn NULL into an empty string instead of leaving the
                // property null.
                branch.NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? _dtrDataReader["NAME2"].ToString() : string.Empty;
                branch.ADDRESS = _dtrDataReader["ADDRESS"] != DBNull.Value ? _dtrDataReader["ADDRESS"].ToString() : string.Empty;
                branch.ADDRESS2 = _dtrDataReader["ADDRESS2"] != DBNull.Value ? _dtrDataReader["ADDRESS2"].ToString() : string.Empty;
                branch.PHONE = _dtrDataReader["PHONE"].ToString();
                branch.FAX = _dtrDataReader["FAX"] != DBNull.Value ? _dtrDataReader["FAX"].ToString() : string.Empty;
                branch.EMAIL = _dtrDataReader["EMAIL"] != DBNull.Value ? _dtrDataReader["EMAIL"].ToString() : string.Empty;
                branch.CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                branch.CRG_ARA_CODE = Convert.ToInt32(_dtrDataReader["CRG_ARA_CODE"]);
                branch.CRG_CTY_CODE = Convert.ToInt32(_dtrDataReader["CRG_CTY_CODE"]);
                branch.CRG_CNT_CODE = _dtrDataReader["CRG_CNT_CODE"].ToString();
                // The column is named ABBREVIATION while the property keeps the APPREVIATION
                // spelling, so renaming either side breaks this mapping.
                branch.APPREVIATION = _dtrDataReader["ABBREVIATION"] != DBNull.Value ? _dtrDataReader["ABBREVIATION"].ToString() : string.Empty;

                // A NULL parent column becomes a null CRG_BRN_ID, which ParentBranch reads as "no
                // parent"; any other value is converted to an int, so 12 becomes 12.
                branch.CRG_BRN_ID =  _dtrDataReader["CRG_BRN_ID"] == DBNull.Value ? null : new int?(Convert.ToInt32(_dtrDataReader["CRG_BRN_ID"]));
                branch.CRG_CUR_CODE = _dtrDataReader["CRG_CUR_CODE"].ToString();
            }
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }
    }
}
