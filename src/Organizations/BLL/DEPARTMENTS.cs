/*
 * Represents one department row: its code, names, addresses, phone, fax, mobile, email and contact
 * person, plus the CRG_ reference codes and ids and a DEPT_TYPE value. Insert, Update, Load and
 * Delete each read JalvoTro.BLL.UtilitiesBLL.CurrentDBType on every call and create a new DAL
 * object: DEPARTMENTS_DAL for Oracle, DEPARTMENTS_DAL_My_SQL for MySql, and DEPARTMENTS_DAL_SQL
 * for any other value. Load and getDepartmentByID overwrite the fields through ref arguments, and
 * Insert writes the new key into ID. Update and Delete act on the row named by ID. The Compaines
 * and Branches properties build related objects on demand from the stored company and branch ids.
 */
using System;

namespace Organizations.BLL
{
    public class DEPARTMENTS
    {
        #region Attributes
        /// <summary>
        /// Key used by Update, Load and Delete. Insert sets it from the DAL result.
        /// </summary>
        private Int32 _ID;
        private String _CODE;
        private String _NAME;
        private String _NAME2;
        private String _ADDRESS;
        private String _ADDRESS2;
        private String _PHONE;
        private String _FAX;
        private String _MOBILE;
        private String _EMAIL;
        private String _CONTACT_PERSON;
        /// <summary>
        /// The only nullable reference in the record, so a department can be stored with no value
        /// here. Every DAL call receives it as Int32?.
        /// </summary>
        private Int32? _CRG_DPT_ID;
        /// <summary>
        /// Held as a string, while the neighbouring city and area codes are Int32 values that stay
        /// 0 when never set.
        /// </summary>
        private String _CRG_CNT_CODE;
        private Int32 _CRG_CTY_CODE;
        private Int32 _CRG_ARA_CODE;
        /// <summary>
        /// Besides being persisted, this id is the input to both the Compaines and Branches
        /// lookups.
        /// </summary>
        private Int32 _CRG_COM_ID;
        private Int32 _CRG_BRN_ID;
        private Int32 _DEPT_TYPE;
        /// <summary>
        /// Each read creates a new COMPANIES and calls GetCompanies with the current company id and
        /// null. Two reads therefore return separate objects, each filled by its own call, and
        /// changing CRG_COM_ID changes what the next read returns.
        /// </summary>
        public COMPANIES Compaines
        {
            get
            {
                COMPANIES COM = new COMPANIES();
                COM.GetCompanies(this._CRG_COM_ID, null);
                return COM;
            }
        }
        /// <summary>
        /// Looked up on every read through Companies.getBranches, with the branch id first and the
        /// company id second. Nothing is cached, so the result follows the current field values.
        /// </summary>
        public BRANCHES Branches
        {
            get
            {
                return CoreComponents.MiberaSecurityIntegration.Companies.getBranches(this._CRG_BRN_ID, this._CRG_COM_ID);
            }
        }
        #endregion
        #region Methods

        #region Delete
        /// <summary>
        /// Passes the selected DAL's string result straight back to the caller. The object's fields
        /// are left as they were, so ID still holds the same key afterwards.
        /// </summary>
        public string Delete()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Organizations.DAL.DataBase.DEPARTMENTS_DAL instance = new Organizations.DAL.DataBase.DEPARTMENTS_DAL();
                return instance.Delete(this._ID);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Organizations.DAL.DataBase.DEPARTMENTS_DAL_My_SQL instance = new Organizations.DAL.DataBase.DEPARTMENTS_DAL_My_SQL();
                return instance.Delete(this._ID);
            }
            else
            {
                Organizations.DAL.DataBase.DEPARTMENTS_DAL_SQL instance = new Organizations.DAL.DataBase.DEPARTMENTS_DAL_SQL();
                return instance.Delete(this._ID);
            }

        }
        #endregion

        #endregion
        #region Properites

        #region ID
        public Int32 ID
        {
            get { return this._ID; }
            set { this._ID = value; }
        }
        #endregion
        #region CODE
        public String CODE
        {
            get { return this._CODE; }
            set { this._CODE = value; }
        }
        #endregion
        #region NAME
        public String NAME
        {
            get { return this._NAME; }
            set { this._NAME = value; }
        }
        #endregion
        #region NAME2
        public String NAME2
        {
            get { return this._NAME2; }
            set { this._NAME2 = value; }
        }
        #endregion
        #region ADDRESS
        public String ADDRESS
        {
            get { return this._ADDRESS; }
            set { this._ADDRESS = value; }
        }
        #endregion
        #region ADDRESS2
        public String ADDRESS2
        {
            get { return this._ADDRESS2; }
            set { this._ADDRESS2 = value; }
        }
        #endregion
        #region PHONE
        public String PHONE
        {
            get { return this._PHONE; }
            set { this._PHONE = value; }
        }
        #endregion
        #region FAX
        public String FAX
        {
            get { return this._FAX; }
            set { this._FAX = value; }
        }
        #endregion
        #region MOBILE
        public String MOBILE
        {
            get { return this._MOBILE; }
            set { this._MOBILE = value; }
        }
        #endregion
        #region EMAIL
        public String EMAIL
        {
            get { return this._EMAIL; }
            set { this._EMAIL = value; }
        }
        #endregion
        #region CONTACT_PERSON
        public String CONTACT_PERSON
        {
            get { return this._CONTACT_PERSON; }
            set { this._CONTACT_PERSON = value; }
        }
        #endregion
        #region CRG_DPT_ID
        public Int32? CRG_DPT_ID
        {
            get { return this._CRG_DPT_ID; }
            set { this._CRG_DPT_ID = value; }
        }
        #endregion
        #region CRG_CNT_CODE
        public String CRG_CNT_CODE
        {
            get { return this._CRG_CNT_CODE; }
            set { this._CRG_CNT_CODE = value; }
        }
        #endregion
        #region CRG_CTY_CODE
        public Int32 CRG_CTY_CODE
        {
            get { return this._CRG_CTY_CODE; }
            set { this._CRG_CTY_CODE = value; }
        }
        #endregion
        #region CRG_ARA_CODE
        public Int32 CRG_ARA_CODE
        {
            get { return this._CRG_ARA_CODE; }
            set { this._CRG_ARA_CODE = value; }
        }
        #endregion
        #region CRG_COM_ID
        public Int32 CRG_COM_ID
        {
            get { return this._CRG_COM_ID; }
            set { this._CRG_COM_ID = value; }
        }
        #endregion
        #region CRG_BRN_ID
        public Int32 CRG_BRN_ID
        {
            get { return this._CRG_BRN_ID; }
            set { this._CRG_BRN_ID = value; }
        }
        public Int32 DEPT_TYPE
        {
            get { return this._DEPT_TYPE; }
            set { this._DEPT_TYPE = value; }
        }
        #endregion
        #endregion
        #region Constructors
        #region Deafult Constructor
        /// <summary>
        /// Leaves every field at its default: ID and the Int32 codes 0, strings null, CRG_DPT_ID
        /// null. Fill it through getDepartmentByID or the properties before persisting.
        /// </summary>
        public DEPARTMENTS()
        {
        }
        /// <summary>
        /// Although it sits among the constructors, this is an instance method. ID must be set
        /// before Load runs, because Load sends it to the DAL as the first ref argument and so
        /// determines which row is read.
        /// </summary>
        public void getDepartmentByID(int ID)
        {
            this._ID = ID;
            this.Load();
        }

        #endregion

        #region Full Constructor
        /// <summary>
        /// Fills every field from the arguments and touches no storage. Call Insert or Update
        /// afterwards to persist the values.
        /// </summary>
        public DEPARTMENTS(Int32 ID, String CODE, String NAME, String NAME2, String ADDRESS, String ADDRESS2, String PHONE, String FAX, String MOBILE, String EMAIL, String CONTACT_PERSON, Int32? CRG_DPT_ID, String CRG_CNT_CODE, Int32 CRG_CTY_CODE, Int32 CRG_ARA_CODE, Int32 CRG_COM_ID, Int32 CRG_BRN_ID, Int32 DEPT_TYPE)
        {
            this._ID = ID;
            this._CODE = CODE;
            this._NAME = NAME;
            this._NAME2 = NAME2;
            this._ADDRESS = ADDRESS;
            this._ADDRESS2 = ADDRESS2;
            this._PHONE = PHONE;
            this._FAX = FAX;
            this._MOBILE = MOBILE;
            this._EMAIL = EMAIL;
            this._CONTACT_PERSON = CONTACT_PERSON;
            this._CRG_DPT_ID = CRG_DPT_ID;
            this._CRG_CNT_CODE = CRG_CNT_CODE;
            this._CRG_CTY_CODE = CRG_CTY_CODE;
            this._CRG_ARA_CODE = CRG_ARA_CODE;
            this._CRG_COM_ID = CRG_COM_ID;
            this._CRG_BRN_ID = CRG_BRN_ID;
            this._DEPT_TYPE = DEPT_TYPE;
        }
        #endregion
        #region Methods

        #region Insert
        /// <summary>
        /// The Oracle and MySQL classes receive the fields without the key, and their return value
        /// becomes ID. The DAL_SQL class is also given the current ID as its first argument. In
        /// every branch ID is overwritten by the return value; for example, an object built with ID
        /// 0 ends up holding whatever key the DAL reports.
        /// </summary>
        public void Insert()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Organizations.DAL.DataBase.DEPARTMENTS_DAL instance = new Organizations.DAL.DataBase.DEPARTMENTS_DAL();
                this._ID = instance.Insert(this._CODE, this._NAME, this._NAME2, this._ADDRESS, this._ADDRESS2, this._PHONE, this._FAX, this._MOBILE, this._EMAIL, this._CONTACT_PERSON, this._CRG_DPT_ID, this._CRG_CNT_CODE, this._CRG_CTY_CODE, this._CRG_ARA_CODE, this._CRG_COM_ID, this._CRG_BRN_ID, this._DEPT_TYPE);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Organizations.DAL.DataBase.DEPARTMENTS_DAL_My_SQL instance = new Organizations.DAL.DataBase.DEPARTMENTS_DAL_My_SQL();
                this._ID = instance.Insert(this._CODE, this._NAME, this._NAME2, this._ADDRESS, this._ADDRESS2, this._PHONE, this._FAX, this._MOBILE, this._EMAIL, this._CONTACT_PERSON, this._CRG_DPT_ID, this._CRG_CNT_CODE, this._CRG_CTY_CODE, this._CRG_ARA_CODE, this._CRG_COM_ID, this._CRG_BRN_ID, this._DEPT_TYPE);
            }
            else
            {
                Organizations.DAL.DataBase.DEPARTMENTS_DAL_SQL instance = new Organizations.DAL.DataBase.DEPARTMENTS_DAL_SQL();
                this._ID = instance.Insert(this._ID, this._CODE, this._NAME, this._NAME2, this._ADDRESS, this._ADDRESS2, this._PHONE, this._FAX, this._MOBILE, this._EMAIL, this._CONTACT_PERSON, this._CRG_DPT_ID, this._CRG_CNT_CODE, this._CRG_CTY_CODE, this._CRG_ARA_CODE, this._CRG_COM_ID, this._CRG_BRN_ID, this._DEPT_TYPE);
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Sends all eighteen fields, ID included, in the same order to Update in each of the three
        /// classes. A field added to the record has to be added to all three calls here and to the
        /// three in Load.
        /// </summary>
        public void Update()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Organizations.DAL.DataBase.DEPARTMENTS_DAL instance = new Organizations.DAL.DataBase.DEPARTMENTS_DAL();
                instance.Update(this._ID, this._CODE, this._NAME, this._NAME2, this._ADDRESS, this._ADDRESS2, this._PHONE, this._FAX, this._MOBILE, this._EMAIL, this._CONTACT_PERSON, this._CRG_DPT_ID, this._CRG_CNT_CODE, this._CRG_CTY_CODE, this._CRG_ARA_CODE, this._CRG_COM_ID, this._CRG_BRN_ID, this._DEPT_TYPE);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Organizations.DAL.DataBase.DEPARTMENTS_DAL_My_SQL instance = new Organizations.DAL.DataBase.DEPARTMENTS_DAL_My_SQL();
                instance.Update(this._ID, this._CODE, this._NAME, this._NAME2, this._ADDRESS, this._ADDRESS2, this._PHONE, this._FAX, this._MOBILE, this._EMAIL, this._CONTACT_PERSON, this._CRG_DPT_ID, this._CRG_CNT_CODE, this._CRG_CTY_CODE, this._CRG_ARA_CODE, this._CRG_COM_ID, this._CRG_BRN_ID, this._DEPT_TYPE);
            }
            else
            {
                Organizations.DAL.DataBase.DEPARTMENTS_DAL_SQL instance = new Organizations.DAL.DataBase.DEPARTMENTS_DAL_SQL();
                instance.Update(this._ID, this._CODE, this._NAME, this._NAME2, this._ADDRESS, this._ADDRESS2, this._PHONE, this._FAX, this._MOBILE, this._EMAIL, this._CONTACT_PERSON, this._CRG_DPT_ID, this._CRG_CNT_CODE, this._CRG_CTY_CODE, this._CRG_ARA_CODE, this._CRG_COM_ID, this._CRG_BRN_ID, this._DEPT_TYPE);
            }
        }
        #endregion
        #region Load
        /// <summary>
        /// Every field, the key included, is passed by ref in the same order to all three classes,
        /// so after the call the object holds what the DAL wrote back. A field the DAL does not
        /// assign keeps its previous value, as ref arguments do.
        /// </summary>
        public void Load()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Organizations.DAL.DataBase.DEPARTMENTS_DAL instance = new Organizations.DAL.DataBase.DEPARTMENTS_DAL();
                instance.Load(ref this._ID, ref this._CODE, ref this._NAME, ref this._NAME2, ref this._ADDRESS, ref this._ADDRESS2, ref this._PHONE, ref this._FAX, ref this._MOBILE, ref this._EMAIL, ref this._CONTACT_PERSON, ref this._CRG_DPT_ID, ref this._CRG_CNT_CODE, ref this._CRG_CTY_CODE, ref this._CRG_ARA_CODE, ref this._CRG_COM_ID, ref this._CRG_BRN_ID, ref this._DEPT_TYPE);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Organizations.DAL.DataBase.DEPARTMENTS_DAL_My_SQL instance = new Organizations.DAL.DataBase.DEPARTMENTS_DAL_My_SQL();
                instance.Load(ref this._ID, ref this._CODE, ref this._NAME, ref this._NAME2, ref this._ADDRESS, ref this._ADDRESS2, ref this._PHONE, ref this._FAX, ref this._MOBILE, ref this._EMAIL, ref this._CONTACT_PERSON, ref this._CRG_DPT_ID, ref this._CRG_CNT_CODE, ref this._CRG_CTY_CODE, ref this._CRG_ARA_CODE, ref this._CRG_COM_ID, ref this._CRG_BRN_ID, ref this._DEPT_TYPE);
            }
            else
            {
                Organizations.DAL.DataBase.DEPARTMENTS_DAL_SQL instance = new Organizations.DAL.DataBase.DEPARTMENTS_DAL_SQL();
                instance.Load(ref this._ID, ref this._CODE, ref this._NAME, ref this._NAME2, ref this._ADDRESS, ref this._ADDRESS2, ref this._PHONE, ref this._FAX, ref this._MOBILE, ref this._EMAIL, ref this._CONTACT_PERSON, ref this._CRG_DPT_ID, ref this._CRG_CNT_CODE, ref this._CRG_CTY_CODE, ref this._CRG_ARA_CODE, ref this._CRG_COM_ID, ref this._CRG_BRN_ID, ref this._DEPT_TYPE);
            }
        }
        #endregion

        #endregion
        #endregion
    }
}
