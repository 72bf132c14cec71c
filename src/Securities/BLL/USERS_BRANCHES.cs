/*
 * Wraps one user-to-branch link (user name, company and branch identifiers, creator) and forwards
 * each insert, update, delete and load to one of three data-layer classes. The class is picked on
 * every call from UtilitiesBLL.CurrentDBType: Oracle and MySql each have their own class, and any
 * other value falls through to the SQL class. The instance fields are the shared state.
 * Constructors or setters fill them, InsertUserBranches writes back the new _ID, and Load
 * overwrites fields in place through ref arguments. The two string-returning delete methods take
 * their keys as parameters instead of fields, so they work on an empty instance.
 */
using JalvoTro.BLL;

namespace Securities.BLL
{
    /// <summary>
    /// Class مسئول حفظ السجلات الخاصة بالمستخدمين والفروع المرتبطة بهم 
    /// </summary>
    public class USERS_BRANCHES
    {
        #region "Attributes"

        /// <summary>
        /// Key of the link: the ID constructor and InsertUserBranches set it, and Update,
        /// DeletetUserBranches and Load read it as the row to act on.
        /// </summary>
        private int _ID;

        /// <summary>
        /// Gets or sets Unique Identifier for each User-Branches relation
        /// </summary>
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private string _USERNAME;

        public string USERNAME
        {
            get { return _USERNAME; }
            set { _USERNAME = value; }
        }

        private int _CRG_COM_ID;

        public int CRG_COM_ID
        {
            get { return _CRG_COM_ID; }
            set { _CRG_COM_ID = value; }
        }

        private int _CRG_BRN_ID;

        public int CRG_BRN_ID
        {
            get { return _CRG_BRN_ID; }
            set { _CRG_BRN_ID = value; }
        }

        private string _CREATED_BY;

        public string CREATED_BY
        {
            get { return _CREATED_BY; }
            set { _CREATED_BY = value; }
        }

        #endregion

        #region "Methods"

        /// <summary>
        ///  Method To Delete Users Branches
        /// </summary>
        public string Delete(string USERNAME, int CompanyID, int BranchID,string MODIFY_BY)
        {
            // Only the Oracle and MySql calls receive ErrMsg by ref, so with any other database
            // type this method returns an empty string whatever the delete did.
            string ErrMsg = string.Empty;

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Securities.DAL.DataBase.USERS_BRANCHES_DAL _dalUsersBranches = new Securities.DAL.DataBase.USERS_BRANCHES_DAL();
                // These data-layer calls take BranchID before MODIFY_BY and CompanyID last, while
                // the call in the final branch takes USERNAME, CompanyID, BranchID and no
                // modifier; keep each order when editing.
                _dalUsersBranches.Delete(USERNAME, BranchID,MODIFY_BY, CompanyID, ref ErrMsg);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Securities.DAL.DataBase.USERS_BRANCHES_DAL_MySQL _dalUsersBranches = new Securities.DAL.DataBase.USERS_BRANCHES_DAL_MySQL();
                _dalUsersBranches.Delete(USERNAME, BranchID, MODIFY_BY, CompanyID, ref ErrMsg);
            }
            else
            {
                Securities.DAL.DataBase.USERS_BRANCHES_DAL_SQL _dalUsersBranches = new Securities.DAL.DataBase.USERS_BRANCHES_DAL_SQL();
                _dalUsersBranches.Delete(USERNAME, CompanyID, BranchID);
            }

            return ErrMsg;
        }
     


        /// <summary>
        /// Method To Delete Users Branches
        /// </summary>
        public string DeleteMultiBranches(string BranchesIDs, string Username)
        {
            // ErrMsg is never assigned in this method, so every path returns an empty string;
            // BranchesIDs is handed unchanged to the data layer, which defines its format.
            string ErrMsg = string.Empty;

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Securities.DAL.DataBase.USERS_BRANCHES_DAL _dalUsersBranches = new Securities.DAL.DataBase.USERS_BRANCHES_DAL();
                _dalUsersBranches.DeleteBranchesIDS(BranchesIDs, Username);
                return ErrMsg;
            }

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Securities.DAL.DataBase.USERS_BRANCHES_DAL_MySQL _dalUsersBranches = new Securities.DAL.DataBase.USERS_BRANCHES_DAL_MySQL();
                _dalUsersBranches.DeleteBranchesIDS(BranchesIDs, Username);
                return ErrMsg;
            }

            // Reached for any database type other than Oracle or MySql; this class spells the
            // method DeleteBranchesIDs, unlike the other two.
            Securities.DAL.DataBase.USERS_BRANCHES_DAL_SQL _dalUsersBranchesSQL = new Securities.DAL.DataBase.USERS_BRANCHES_DAL_SQL();
            _dalUsersBranchesSQL.DeleteBranchesIDs(BranchesIDs, Username);

            return ErrMsg;
        }
#endregion


        #region Constructors

        public USERS_BRANCHES()
        {
        }
        
        /// <summary>
        /// Loads on construction: _ID is set first because Load passes it by ref as the lookup key,
        /// and the other fields come back from the data layer.
        /// </summary>
        public USERS_BRANCHES(int ID)
        {
            this._ID = ID;
            Load();
        }

        /// <summary>
        /// Builds an instance without touching the database; _CREATED_BY stays null until set
        /// through its property, and only the Oracle and MySql inserts send it.
        /// </summary>
        public USERS_BRANCHES(int ID, string USERNAME, int CRG_COM_ID,int CRG_BRN_ID)
        {
            this._ID = ID;
            this._USERNAME = USERNAME;
            this._CRG_COM_ID = CRG_COM_ID;
            this._CRG_BRN_ID = CRG_BRN_ID;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Method To Insert a new Branch To User
        /// </summary>
        public void InsertUserBranches()
        {
            string ErrMsg = string.Empty;
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Securities.DAL.DataBase.USERS_BRANCHES_DAL _dalUsersBranches = new Securities.DAL.DataBase.USERS_BRANCHES_DAL();
                // The data layer's return value replaces _ID, so whatever ID was set before the
                // insert is only passed as input. ErrMsg is filled here, and a non-empty message
                // is raised to the caller as an exception once the insert returns.
                this._ID = _dalUsersBranches.Insert(this._ID, this._USERNAME, this._CRG_COM_ID, this._CRG_BRN_ID,this._CREATED_BY,ref ErrMsg);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Securities.DAL.DataBase.USERS_BRANCHES_DAL_MySQL _dalUsersBranches = new Securities.DAL.DataBase.USERS_BRANCHES_DAL_MySQL();
                this._ID = _dalUsersBranches.Insert(this._ID, this._USERNAME, this._CRG_COM_ID, this._CRG_BRN_ID, this._CREATED_BY, ref ErrMsg);
            }
            else
            {
                // The SQL insert takes no ErrMsg, so on this path the check below never throws.
                Securities.DAL.DataBase.USERS_BRANCHES_DAL_SQL _dalUsersBranches = new Securities.DAL.DataBase.USERS_BRANCHES_DAL_SQL();
                this._ID = _dalUsersBranches.Insert(this._ID, this._USERNAME, this._CRG_COM_ID, this._CRG_BRN_ID);
            }
            // Example: if the Oracle data layer fills ErrMsg, _ID has already been replaced by the
            // returned value, and the message is then thrown as a plain Exception.
            if (!string.IsNullOrEmpty(ErrMsg))
                throw new System.Exception(ErrMsg);
        }

        /// <summary>
        /// Method To Update a new Branch To User
        /// </summary>
        public void Update()
        {
            // Unlike the insert, no error message is collected here; the fields, including _ID as
            // the key, are sent as they stand.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Securities.DAL.DataBase.USERS_BRANCHES_DAL _dalUsersBranches = new Securities.DAL.DataBase.USERS_BRANCHES_DAL();
                _dalUsersBranches.Update(this._ID, this._USERNAME, this._CRG_COM_ID, this._CRG_BRN_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Securities.DAL.DataBase.USERS_BRANCHES_DAL_MySQL _dalUsersBranches = new Securities.DAL.DataBase.USERS_BRANCHES_DAL_MySQL();
                _dalUsersBranches.Update(this._ID, this._USERNAME, this._CRG_COM_ID, this._CRG_BRN_ID);
            }
            else
            {
                Securities.DAL.DataBase.USERS_BRANCHES_DAL_SQL _dalUsersBranches = new Securities.DAL.DataBase.USERS_BRANCHES_DAL_SQL();
                _dalUsersBranches.Update(this._ID, this._USERNAME, this._CRG_COM_ID, this._CRG_BRN_ID);
            }
        }
        /// <summary>
        ///  Method To Delete User Branches
        /// </summary>
        public string DeletetUserBranches()
        {
            // Returns whatever string the chosen data layer returns for the row keyed by _ID; the
            // instance fields are left unchanged.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Securities.DAL.DataBase.USERS_BRANCHES_DAL _dalUsersBranches = new Securities.DAL.DataBase.USERS_BRANCHES_DAL();
                return _dalUsersBranches.Delete(this._ID);
            }
            else
                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
                {
                    Securities.DAL.DataBase.USERS_BRANCHES_DAL_MySQL _dalUsersBranches = new Securities.DAL.DataBase.USERS_BRANCHES_DAL_MySQL();
                    return _dalUsersBranches.Delete(this._ID);
                }
                else
                {
                    Securities.DAL.DataBase.USERS_BRANCHES_DAL_SQL _dalUsersBranches = new Securities.DAL.DataBase.USERS_BRANCHES_DAL_SQL();
                    return _dalUsersBranches.Delete(this._ID);
                }
        }

        public void Load()
        {
            // The Oracle and MySql loads fill _ID, _USERNAME and _CRG_BRN_ID only, so _CRG_COM_ID
            // keeps its earlier value (0 on a fresh instance); only the SQL load in the last
            // branch also fills the company.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Securities.DAL.DataBase.USERS_BRANCHES_DAL _dalUsersBranches = new Securities.DAL.DataBase.USERS_BRANCHES_DAL();
                _dalUsersBranches.Load(ref this._ID, ref this._USERNAME,ref this._CRG_BRN_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Securities.DAL.DataBase.USERS_BRANCHES_DAL_MySQL _dalUsersBranches = new Securities.DAL.DataBase.USERS_BRANCHES_DAL_MySQL();
                _dalUsersBranches.Load(ref this._ID, ref this._USERNAME, ref this._CRG_BRN_ID);
            }
            else
            {
                Securities.DAL.DataBase.USERS_BRANCHES_DAL_SQL _dalUsersBranches = new Securities.DAL.DataBase.USERS_BRANCHES_DAL_SQL();
                _dalUsersBranches.Load(ref this._ID, ref this._USERNAME, ref this._CRG_COM_ID, ref this._CRG_BRN_ID);
            }
        }

        #endregion
    }
}
