 /*
  * Holds one group-menu record (ID, CSR_GRP_ID, CAM_SMU_ID, CAM_APP_ID and a nullable CRG_COM_ID)
  * and passes it to a data class chosen on every call from
  * JalvoTro.BLL.UtilitiesBLL.CurrentDBType. Oracle uses Securities GROUPS_MENU_DAL, MySql uses
  * GROUPS_MENU_DAL_MySQL from the Organizations namespace, and any other type uses
  * GROUPS_MENU_DAL_SQL. Two constructors load at once: one by ID through Load, and one by the
  * group, menu, application and company values through LoadByGroup. Both write the result back
  * into the fields by reference. IsUserMenuAuthorized works only from its arguments, not from the
  * object's state.
  */
 using System;

namespace Securities.BLL
{
    public class GROUPS_MENU
    {
        #region Properties
        /// <summary>
        /// Key of the record. Load, Update and Delete read it, and Insert and LoadByGroup overwrite
        /// it with the value from the data class.
        /// </summary>
        private Int32 _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        private Int32 _CSR_GRP_ID;
        public int CSR_GRP_ID
        {
            get { return _CSR_GRP_ID; }
            set { _CSR_GRP_ID = value; }
        }
        /// <summary>
        /// No method in this class reads it. IsUserMenuAuthorized takes its own Username argument
        /// instead.
        /// </summary>
        private string _Username;
        public string Username
        {
            get { return _Username; }
            set { _Username = value; }
        }
        private Int32 _CAM_SMU_ID;
        public int CAM_SMU_ID
        {
            get { return _CAM_SMU_ID; }
            set { _CAM_SMU_ID = value; }
        }
        private Int32 _CAM_APP_ID;
        public int CAM_APP_ID
        {
            get { return _CAM_APP_ID; }
            set { _CAM_APP_ID = value; }
        }
        /// <summary>
        /// Nullable, and passed as int? to the load, insert and update calls and to the Oracle and
        /// MySQL deletes, so a null value is handed on to the data class.
        /// </summary>
        private Int32? _CRG_COM_ID;
        public int? CRG_COM_ID
        {
            get { return _CRG_COM_ID; }
            set { _CRG_COM_ID = value; }
        }
        /// <summary>
        /// CREATIONDATE and Created_By are set by no constructor and by no load. They reach only
        /// the Oracle and MySQL Insert and Delete calls, so assign them before those calls.
        /// </summary>
        private DateTime _CREATIONDATE;
        public DateTime CREATIONDATE
        {
            get { return _CREATIONDATE; }
            set { _CREATIONDATE = value; }
        }
        private string _Created_By;
        public string Created_By
        {
            get { return _Created_By; }
            set { _Created_By = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Stores the four lookup values and then calls LoadByGroup, so the object leaves the
        /// constructor already filled with the matching record's ID.
        /// </summary>
        public GROUPS_MENU(Int32 CSR_GRP_ID, Int32 CAM_SMU_ID, Int32 CAM_APP_ID, Int32? CRG_COM_ID)
        {
            this._CSR_GRP_ID = CSR_GRP_ID;
            this._CAM_SMU_ID = CAM_SMU_ID;
            this._CAM_APP_ID = CAM_APP_ID;
            this._CRG_COM_ID = CRG_COM_ID;
            this.LoadByGroup();
        }
        /// <summary>
        /// Unlike Load, this starts from the group, menu, application and company values rather
        /// than the ID. All five fields go by reference, so the data class can set _ID and replace
        /// the other four.
        /// </summary>
        public void LoadByGroup()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Securities.DAL.DataBase.GROUPS_MENU_DAL objGROUPS_MENU = new Securities.DAL.DataBase.GROUPS_MENU_DAL();
                objGROUPS_MENU.LoadByGroup(ref this._ID, ref this._CSR_GRP_ID, ref this._CAM_SMU_ID, ref this._CAM_APP_ID, ref this._CRG_COM_ID);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Organizations.DAL.DataBase.GROUPS_MENU_DAL_MySQL objGROUPS_MENU = new Organizations.DAL.DataBase.GROUPS_MENU_DAL_MySQL();
                objGROUPS_MENU.LoadByGroup(ref this._ID, ref this._CSR_GRP_ID, ref this._CAM_SMU_ID, ref this._CAM_APP_ID, ref this._CRG_COM_ID);
            }
            else
            {
                Securities.DAL.DataBase.GROUPS_MENU_DAL_SQL objGROUPS_MENU = new Securities.DAL.DataBase.GROUPS_MENU_DAL_SQL();
                objGROUPS_MENU.LoadByGroup(ref this._ID, ref this._CSR_GRP_ID, ref this._CAM_SMU_ID, ref this._CAM_APP_ID, ref this._CRG_COM_ID);
            }
        }

        /// <summary>
        /// Creates an empty record with ID 0, a null CRG_COM_ID and no storage access.
        /// </summary>
        public GROUPS_MENU() { }
        /// <summary>
        /// Sets the key and loads at once. The other four fields come from whatever the data class
        /// writes back.
        /// </summary>
        public GROUPS_MENU(Int32 ID)
        {
            this._ID = ID;
            this.Load();
        }
        /// <summary>
        /// Only assigns the fields and never touches storage, which makes it the constructor to use
        /// before Insert or Update.
        /// </summary>
        public GROUPS_MENU(Int32 ID, Int32 CSR_GRP_ID, Int32 CAM_SMU_ID, Int32 CAM_APP_ID, Int32? CRG_COM_ID)
        {
            this._ID = ID;
            this._CSR_GRP_ID = CSR_GRP_ID;
            this._CAM_SMU_ID = CAM_SMU_ID;
            this._CAM_APP_ID = CAM_APP_ID;
            this._CRG_COM_ID = CRG_COM_ID;
        }

        /// <summary>
        /// Stores the key returned by the data class in _ID, replacing the value passed in.
        /// </summary>
        public void Insert()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Securities.DAL.DataBase.GROUPS_MENU_DAL objGROUPS_MENU = new Securities.DAL.DataBase.GROUPS_MENU_DAL();
                this._ID = objGROUPS_MENU.Insert(this._ID, this._CSR_GRP_ID, this._CAM_SMU_ID, this._CAM_APP_ID, this._CRG_COM_ID, this._CREATIONDATE, this._Created_By);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Organizations.DAL.DataBase.GROUPS_MENU_DAL_MySQL objGROUPS_MENU = new Organizations.DAL.DataBase.GROUPS_MENU_DAL_MySQL();
                this._ID = objGROUPS_MENU.Insert(this._ID, this._CSR_GRP_ID, this._CAM_SMU_ID, this._CAM_APP_ID, this._CRG_COM_ID, this._CREATIONDATE, this._Created_By);
            }
            else
            {
                Securities.DAL.DataBase.GROUPS_MENU_DAL_SQL objGROUPS_MENU = new Securities.DAL.DataBase.GROUPS_MENU_DAL_SQL();
                // This insert takes only the five record fields, so CREATIONDATE and Created_By
                // are not sent on this path.
                this._ID = objGROUPS_MENU.Insert(this._ID, this._CSR_GRP_ID, this._CAM_SMU_ID, this._CAM_APP_ID, this._CRG_COM_ID);
            }
        }

        /// <summary>
        /// Writes the four non-key fields to the record whose key is _ID. The audit values are not
        /// part of any update call.
        /// </summary>
        public void Update()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Securities.DAL.DataBase.GROUPS_MENU_DAL objGROUPS_MENU = new Securities.DAL.DataBase.GROUPS_MENU_DAL();
                objGROUPS_MENU.Update(this._ID, this._CSR_GRP_ID, this._CAM_SMU_ID, this._CAM_APP_ID, this._CRG_COM_ID);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Organizations.DAL.DataBase.GROUPS_MENU_DAL_MySQL objGROUPS_MENU = new Organizations.DAL.DataBase.GROUPS_MENU_DAL_MySQL();
                objGROUPS_MENU.Update(this._ID, this._CSR_GRP_ID, this._CAM_SMU_ID, this._CAM_APP_ID, this._CRG_COM_ID);
            }
            else
            {
                Securities.DAL.DataBase.GROUPS_MENU_DAL_SQL objGROUPS_MENU = new Securities.DAL.DataBase.GROUPS_MENU_DAL_SQL();
                objGROUPS_MENU.Update(this._ID, this._CSR_GRP_ID, this._CAM_SMU_ID, this._CAM_APP_ID, this._CRG_COM_ID);
            }
        }

        /// <summary>
        /// The Oracle and MySQL deletes also receive the company, the application and the audit
        /// values alongside the key.
        /// </summary>
        public void Delete()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Securities.DAL.DataBase.GROUPS_MENU_DAL objGROUPS_MENU = new Securities.DAL.DataBase.GROUPS_MENU_DAL();
                objGROUPS_MENU.Delete(this._ID, this._CRG_COM_ID, this._CAM_APP_ID, this._CREATIONDATE, this._Created_By);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Organizations.DAL.DataBase.GROUPS_MENU_DAL_MySQL objGROUPS_MENU = new Organizations.DAL.DataBase.GROUPS_MENU_DAL_MySQL();
                objGROUPS_MENU.Delete(this._ID, this._CRG_COM_ID, this._CAM_APP_ID, this._CREATIONDATE, this._Created_By);
            }
            else
            {
                Securities.DAL.DataBase.GROUPS_MENU_DAL_SQL objGROUPS_MENU = new Securities.DAL.DataBase.GROUPS_MENU_DAL_SQL();
                // This delete takes the key alone.
                objGROUPS_MENU.Delete(this._ID);
            }
        }

        /// <summary>
        /// Loads by _ID, so the key must be set before the call. The data class writes all five
        /// fields back by reference.
        /// </summary>
        public void Load()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Securities.DAL.DataBase.GROUPS_MENU_DAL objGROUPS_MENU = new Securities.DAL.DataBase.GROUPS_MENU_DAL();
                objGROUPS_MENU.Load(ref this._ID, ref this._CSR_GRP_ID, ref this._CAM_SMU_ID, ref this._CAM_APP_ID, ref this._CRG_COM_ID);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Organizations.DAL.DataBase.GROUPS_MENU_DAL_MySQL objGROUPS_MENU = new Organizations.DAL.DataBase.GROUPS_MENU_DAL_MySQL();
                objGROUPS_MENU.Load(ref this._ID, ref this._CSR_GRP_ID, ref this._CAM_SMU_ID, ref this._CAM_APP_ID, ref this._CRG_COM_ID);
            }
            else
            {
                Securities.DAL.DataBase.GROUPS_MENU_DAL_SQL objGROUPS_MENU = new Securities.DAL.DataBase.GROUPS_MENU_DAL_SQL();
                objGROUPS_MENU.Load(ref this._ID, ref this._CSR_GRP_ID, ref this._CAM_SMU_ID, ref this._CAM_APP_ID, ref this._CRG_COM_ID);
            }
        }

        /// <summary>
        /// Returns the data class's answer for the given menu, company, application and user. It
        /// reads no instance fields, so it can be called on any instance, including one built with
        /// the parameterless constructor.
        /// </summary>
        public bool IsUserMenuAuthorized(Int32 CAM_SMU_ID, Int32? CRG_COM_ID, Int32 CAM_APP_ID, string Username)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Securities.DAL.DataBase.GROUPS_MENU_DAL objGROUPS_MENU = new Securities.DAL.DataBase.GROUPS_MENU_DAL();
                return objGROUPS_MENU.CheckUserMenuPrivilege(CAM_SMU_ID, CRG_COM_ID, CAM_APP_ID, Username);
            }
            else
            {
                Organizations.DAL.DataBase.GROUPS_MENU_DAL_MySQL objGROUPS_MENU = new Organizations.DAL.DataBase.GROUPS_MENU_DAL_MySQL();
                return objGROUPS_MENU.CheckUserMenuPrivilege(CAM_SMU_ID, CRG_COM_ID, CAM_APP_ID, Username);
            }
        }

        #endregion
    }
}
