/*
 * Wraps one user-to-group link with an optional company and forwards each operation to an Oracle,
 * MySql or SQL data-layer class, chosen on every call from UtilitiesBLL.CurrentDBType. Fields set
 * by constructors or setters are the shared state. InsertUserGroup writes back the new _ID, Load
 * overwrites fields through ref arguments, and the Groups property resolves _CSR_GRP_ID to a
 * GROUPS object on each read. The company-access insert and the group lookup have only two
 * branches, and CheckUserGroup always goes to the Oracle class regardless of the setting.
 */
using System.Linq;
using Securities.DAL.DataBase;
using JalvoTro.BLL;

namespace Securities.BLL
{
    //Class to handling USERS_GROUPS method
    public class USERS_GROUPS
    {
        #region "Attributes"

        private int _ID;
        /// <summary>
        /// Gets or sets Unique Identifier for each User-Group relation
        /// </summary>
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// Gets or sets User name that assigned to specific group
        /// </summary>
        private string _USERNAME;

        public string USERNAME
        {
            get { return _USERNAME; }
            set { _USERNAME = value; }
        }

        /// <summary>
        /// Gets or sets Group Identifier 
        /// Values from CSR_GROUP Table
        /// </summary>
        private int _CSR_GRP_ID;

        public int CSR_GRP_ID
        {
            get { return _CSR_GRP_ID; }
            set { _CSR_GRP_ID = value; }
        }

        /// <summary>
        /// Nothing is cached: each read calls the group lookup again with the current _CSR_GRP_ID,
        /// so changing that ID changes what the next read returns.
        /// </summary>
        public GROUPS Groups
        {
            get
            {
                return CoreComponents.MiberaSecurityIntegration.ApplicationBuilder.getGroupByID(_CSR_GRP_ID);
            }
        }

        /// <summary>
        /// Nullable so a link can exist without a company; a null is passed on as is to the data
        /// layer.
        /// </summary>
        private int? _CRG_COM_ID;

        public int? CRG_COM_ID
        {
            get { return _CRG_COM_ID; }
            set { _CRG_COM_ID = value; }
        }

        private string _CREATED_BY;

        public string CREATED_BY
        {
            get { return _CREATED_BY; }
            set { _CREATED_BY = value; }
        }
        /// <summary>
        /// الخاصية لاضافة صلاحية المستخدم على مجموعة الشركة
        /// </summary>
        public int InsertToUserHasAccessOnGroupCom(ref string ErrMsg)
        {
            // Two-way choice: Oracle uses its own class, and every other CurrentDBType value goes
            // to the MySql class. ErrMsg is the caller's variable, filled by the data layer and
            // not raised here, so the caller must check it.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_GROUPS_DAL _dalUsersGroup = new USERS_GROUPS_DAL();
                return _dalUsersGroup.InsertToUserHasAccessOnGroupCom(this._ID, this._USERNAME, this._CSR_GRP_ID, this._CRG_COM_ID, this._CREATED_BY, ref ErrMsg);
            }
            else
            {
                USERS_GROUPS_DAL_MySQL _dalUsersGroup = new USERS_GROUPS_DAL_MySQL();
                return _dalUsersGroup.InsertToUserHasAccessOnGroupCom(this._ID, this._USERNAME, this._CSR_GRP_ID, this._CRG_COM_ID, this._CREATED_BY, ref ErrMsg);
            }
        }
         /// <summary>
        /// الخاصية لتحميل رقم المجموعة باستخدام اسم المستخدم والشركة
        /// </summary>
        public int LoadGroupIDByNameAndComID(string UserName, int CompanyID)
        {
            // Same two-way choice as above; returns the data layer's group number for the given
            // user name and company without using or changing any field.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_GROUPS_DAL _dalUsersGroup = new USERS_GROUPS_DAL();
                return _dalUsersGroup.LoadGroupByUsersCompany(UserName, CompanyID);
            }
            else
            {
                USERS_GROUPS_DAL_MySQL _dalUsersGroup = new USERS_GROUPS_DAL_MySQL();
                return _dalUsersGroup.LoadGroupByUsersCompany(UserName, CompanyID);
            }
        }
        #endregion


        #region Constructors

        public USERS_GROUPS()
        {
        }
        /// <summary>
        /// _ID is set before Load because Load passes it by ref as the lookup key.
        /// </summary>
        public USERS_GROUPS(int ID)
        {
            this._ID = ID;
            Load();
        }
        public USERS_GROUPS(int ID, string USERNAME, int CSR_GRP_ID,int? CRG_COM_ID)
        {
            this._ID = ID;
            this._USERNAME = USERNAME;
            this._CSR_GRP_ID = CSR_GRP_ID;
            this._CRG_COM_ID = CRG_COM_ID;
        }
        #endregion

        #region Methods

        public void InsertUserGroup()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_GROUPS_DAL _dalUsersGroup = new USERS_GROUPS_DAL();
                // The returned value replaces _ID, so any ID given beforehand is only input to the
                // insert.
                this._ID = _dalUsersGroup.Insert(this._ID, this._USERNAME, this._CSR_GRP_ID,this._CRG_COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_GROUPS_DAL_MySQL _dalUsersGroup = new USERS_GROUPS_DAL_MySQL();
                this._ID = _dalUsersGroup.Insert(this._ID, this._USERNAME, this._CSR_GRP_ID, this._CRG_COM_ID);
            }
            else
            {
                USERS_GROUPS_DAL_SQL _dalUsersGroup = new USERS_GROUPS_DAL_SQL();
                this._ID = _dalUsersGroup.Insert(this._ID, this._USERNAME, this._CSR_GRP_ID, this._CRG_COM_ID);
            }
        }

        public void Update()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_GROUPS_DAL _dalUsersGroup = new USERS_GROUPS_DAL();
                _dalUsersGroup.Update(this._ID, this._USERNAME, this._CSR_GRP_ID, this._CRG_COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_GROUPS_DAL_MySQL _dalUsersGroup = new USERS_GROUPS_DAL_MySQL();
                _dalUsersGroup.Update(this._ID, this._USERNAME, this._CSR_GRP_ID, this._CRG_COM_ID);
            }
            else
            {
                USERS_GROUPS_DAL_SQL _dalUsersGroup = new USERS_GROUPS_DAL_SQL();
                _dalUsersGroup.Update(this._ID, this._USERNAME, this._CSR_GRP_ID, this._CRG_COM_ID);
            }
        }

        /// <summary>
        /// Only the Oracle and MySql deletes can fill ErrMsg, and here a non-empty message becomes
        /// an InvalidOperationException rather than the plain Exception used by the branch insert.
        /// </summary>
        public void DeleteUserGroup()
        {
            string ErrMsg = string.Empty;
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_GROUPS_DAL _dalUsersGroup = new USERS_GROUPS_DAL();
                // Oracle and MySQL get the company, user name and CREATED_BY as well, and ErrMsg
                // is filled there; a non-empty message is raised to the caller below.
                _dalUsersGroup.Delete(this._ID, this._CRG_COM_ID, this._USERNAME, ref ErrMsg, this._CREATED_BY);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_GROUPS_DAL_MySQL _dalUsersGroup = new USERS_GROUPS_DAL_MySQL();
                _dalUsersGroup.Delete(this._ID, this._CRG_COM_ID, this._USERNAME, ref ErrMsg, this._CREATED_BY);
            }
            else
            {
                USERS_GROUPS_DAL_SQL _dalUsersGroup = new USERS_GROUPS_DAL_SQL();
                // The SQL delete gets only _ID and no ErrMsg, so on this path the check below
                // never throws.
                _dalUsersGroup.Delete(this._ID);
            }
            if (!string.IsNullOrEmpty(ErrMsg))
                throw new System.InvalidOperationException(ErrMsg);
        }

        public void Load()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USERS_GROUPS_DAL _dalUsersGroup = new USERS_GROUPS_DAL();
                // Oracle and MySql fill _ID, _USERNAME and _CSR_GRP_ID only; _CRG_COM_ID keeps its
                // prior value (null on a fresh instance) unless the SQL load in the last branch
                // runs.
                _dalUsersGroup.Load(ref this._ID, ref this._USERNAME, ref this._CSR_GRP_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USERS_GROUPS_DAL_MySQL _dalUsersGroup = new USERS_GROUPS_DAL_MySQL();
                _dalUsersGroup.Load(ref this._ID, ref this._USERNAME, ref this._CSR_GRP_ID);
            }
            else
            {
                USERS_GROUPS_DAL_SQL _dalUsersGroup = new USERS_GROUPS_DAL_SQL();
                _dalUsersGroup.Load(ref this._ID, ref this._USERNAME, ref this._CSR_GRP_ID, ref this._CRG_COM_ID);
            }
        }
        /// <summary>
        /// Method To Check If User(ID) Access Company Service(LangID)
        /// </summary>
        public string CheckUserGroup(int ID, int LangID)
        {
            // Uses the Oracle data class whatever CurrentDBType says and returns the result as
            // text via ToString; ID and LangID come from the arguments, not the fields.
            USERS_GROUPS_DAL _dalUsersGroup = new USERS_GROUPS_DAL();
            return _dalUsersGroup.CheckUserGroup(ID, LangID).ToString();
        }
        #endregion
    }
}
