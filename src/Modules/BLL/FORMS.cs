/*
 * Persists one form record through a data-access class chosen from
 * JalvoTro.BLL.UtilitiesBLL.CurrentDBType. Oracle uses FORMS_DAL, MySql uses FORMS_DAL_My_SQL, and
 * any other value falls through to FORMS_DAL_SQL. The record is located by CODE and CAM_SYS_CODE,
 * except that the default Delete uses CODE alone. The Oracle and MySql branches carry the
 * descriptive, ordering, URL and audit fields. The default branch passes only six core fields:
 * CODE, PAGE_NAME, PAGE_NAME2, PAGE_HEADER, CAM_SYS_CODE and CAM_MOD_CODE. Insert and Update read
 * the private fields, Load lets the DAL write them by ref, and each call creates a new DAL object.
 */
using System;
using Modules.DAL.DataBase;



namespace Modules.BLL
{
    public class FORMS
    {
        private string _CODE;
        private string _PAGE_NAME;
        private string _PAGE_NAME2;
        private string _PAGE_HEADER;
        private string _CAM_SYS_CODE;
        private string _CAM_MOD_CODE;
        private string _Description;
        private string _Description_2;
        private string _ResourcePath;
        private string _URL;
        private Nullable<int> _Order;
        /// <summary>
        /// SystemComponent is a plain int, so an unset form sends 0 to the Oracle and MySql Insert
        /// and Update calls. Order is Nullable&lt;int&gt; and can be sent as null.
        /// </summary>
        private int _SystemComponent;
        private string _ModifyBy;
        /// <summary>
        /// An unassigned DateTime field holds DateTime.MinValue. Insert sends _CreatedBy and
        /// _CreationDate as they stand, and Update does the same with _ModifyBy and
        /// _ModificationDate; neither fills in the current time.
        /// </summary>
        private DateTime _ModificationDate;
        private string _CreatedBy;
        private DateTime _CreationDate;

        /// <summary>
        /// Returns the DAL's string result unchanged. The Oracle and MySql DALs receive CODE and
        /// CAM_SYS_CODE, but the default DAL receives CODE alone, so the system code does not reach
        /// that call.
        /// </summary>
        public string Delete()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.FORMS_DAL theFORMS_DAL;
                theFORMS_DAL = new Modules.DAL.DataBase.FORMS_DAL();
                return theFORMS_DAL.Delete(this._CODE, this._CAM_SYS_CODE);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.FORMS_DAL_My_SQL theFORMS_DAL;
                theFORMS_DAL = new Modules.DAL.DataBase.FORMS_DAL_My_SQL();
                return theFORMS_DAL.Delete(this._CODE, this._CAM_SYS_CODE);
            }
            else { 
                
                Modules.DAL.DataBase.FORMS_DAL_SQL theFORMS_DAL;
                theFORMS_DAL = new Modules.DAL.DataBase.FORMS_DAL_SQL();
                return theFORMS_DAL.Delete(this._CODE);
            }
        }
        public string CODE { get { return _CODE; } set { _CODE = value; } }
        public string PAGE_NAME { get { return _PAGE_NAME; } set { _PAGE_NAME = value; } }
        public string PAGE_NAME2 { get { return _PAGE_NAME2; } set { _PAGE_NAME2 = value; } }
        public string PAGE_HEADER { get { return _PAGE_HEADER; } set { _PAGE_HEADER = value; } }
        public string CAM_SYS_CODE { get { return _CAM_SYS_CODE; } set { _CAM_SYS_CODE = value; } }

        public string CAM_MOD_CODE { get { return _CAM_MOD_CODE; } set { _CAM_MOD_CODE = value; } }
        public string Description {get { return _Description; } set { _Description = value; } }
        public string Description_2 { get { return _Description_2; } set { _Description_2 = value; } }
        public int SystemComponent {get { return _SystemComponent; } set { _SystemComponent = value; }    }
        public Nullable<int> Order { get { return _Order; } set { _Order = value; }}
        public string ResourcePath { get { return _ResourcePath; } set { _ResourcePath = value; }}
        public string URL { get { return _URL; } set { _URL = value; }}
        public string CreatedBy { get { return _CreatedBy; } set { _CreatedBy = value; } }
        /// <summary>
        /// ModifiedBy reads and writes _ModifyBy, and modificationDate reads and writes
        /// _ModificationDate; Update sends these two values.
        /// </summary>
        public string ModifiedBy { get { return _ModifyBy; } set { _ModifyBy = value; } }
        public DateTime modificationDate { get { return _ModificationDate; } set { _ModificationDate = value; } }
        public DateTime CreationDate { get { return _CreationDate; } set { _CreationDate = value; } }
        public FORMS()
        {
        }
        /// <summary>
        /// Sets the two values Load starts from and loads immediately, so the new object already
        /// holds whatever the DAL writes back. For example, new FORMS("F1", "S1") runs Load with
        /// CODE "F1" and CAM_SYS_CODE "S1".
        /// </summary>
        public FORMS(string CODE, string SYS_CODE)
        {
            this._CAM_SYS_CODE = SYS_CODE;
            this._CODE = CODE;
            this.Load();
        }
        /// <summary>
        /// Builds an unsaved form from the six core fields. The descriptive, ordering and audit
        /// fields stay null, 0 or DateTime.MinValue until they are set through properties.
        /// </summary>
        public FORMS(string CODE, string PAGE_NAME, string PAGE_NAME2, string PAGE_HEADER, string CAM_SYS_CODE, string CAM_MOD_CODE)
        {
            this._CODE = CODE;
            this._PAGE_NAME = PAGE_NAME;
            this._PAGE_NAME2 = PAGE_NAME2;
            this._PAGE_HEADER = PAGE_HEADER;
            this._CAM_SYS_CODE = CAM_SYS_CODE;
            this._CAM_MOD_CODE = CAM_MOD_CODE;
        }

        /// <summary>
        /// Replaces _CODE with the string the DAL returns and also returns it. After Insert, the
        /// object carries the code the data layer reports, which need not equal the one the caller
        /// set.
        /// </summary>
        public string Insert()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.FORMS_DAL theFORMS_DAL;
                theFORMS_DAL = new Modules.DAL.DataBase.FORMS_DAL();
                // This argument list has Order before ResourcePath, while Load passes ResourcePath
                // before Order. Keep each list in its own order when editing either call.
                this._CODE = theFORMS_DAL.Insert(this._CODE, this._PAGE_NAME, this._PAGE_NAME2, this._PAGE_HEADER, this._CAM_SYS_CODE, this._CAM_MOD_CODE, this._Description, this._Description_2,this._Order,this._ResourcePath,this._SystemComponent,this._CreatedBy,this._CreationDate,this._URL);
                return this._CODE;
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.FORMS_DAL_My_SQL theFORMS_DAL;
                theFORMS_DAL = new Modules.DAL.DataBase.FORMS_DAL_My_SQL();
                this._CODE = theFORMS_DAL.Insert(this._CODE, this._PAGE_NAME, this._PAGE_NAME2, this._PAGE_HEADER, this._CAM_SYS_CODE, this._CAM_MOD_CODE, this._Description, this._Description_2, this._Order, this._ResourcePath, this._SystemComponent, this._CreatedBy, this._CreationDate, this._URL);
                return this._CODE;
            }
            else
            {
                Modules.DAL.DataBase.FORMS_DAL_SQL theFORMS_DAL;
                theFORMS_DAL = new Modules.DAL.DataBase.FORMS_DAL_SQL();
                // The default DAL gets only the six core fields. Description, Description_2,
                // Order, ResourcePath, SystemComponent, URL and the creation audit values are not
                // stored on this path.
                this._CODE = theFORMS_DAL.Insert(this._CODE, this._PAGE_NAME, this._PAGE_NAME2, this._PAGE_HEADER, this._CAM_SYS_CODE, this._CAM_MOD_CODE);
                return this._CODE;
            }
        }
        public void Update()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.FORMS_DAL theFORMS_DAL;
                theFORMS_DAL = new Modules.DAL.DataBase.FORMS_DAL();
                theFORMS_DAL.Update(this._CODE, this._PAGE_NAME, this._PAGE_NAME2, this._PAGE_HEADER, this._CAM_SYS_CODE, this._CAM_MOD_CODE, this._Description, this._Description_2, this._Order, this._ResourcePath, this._SystemComponent, this._ModifyBy, this._ModificationDate, this._URL);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.FORMS_DAL_My_SQL theFORMS_DAL;
                theFORMS_DAL = new Modules.DAL.DataBase.FORMS_DAL_My_SQL();
                theFORMS_DAL.Update(this._CODE, this._PAGE_NAME, this._PAGE_NAME2, this._PAGE_HEADER, this._CAM_SYS_CODE, this._CAM_MOD_CODE, this._Description, this._Description_2, this._Order, this._ResourcePath, this._SystemComponent, this._ModifyBy, this._ModificationDate, this._URL);
            }
            else
            {
                Modules.DAL.DataBase.FORMS_DAL_SQL theFORMS_DAL;
                theFORMS_DAL = new Modules.DAL.DataBase.FORMS_DAL_SQL();
                // The same six-field limit applies as for Insert, so ModifiedBy and
                // modificationDate are not sent to the default DAL.
                theFORMS_DAL.Update(this._CODE, this._PAGE_NAME, this._PAGE_NAME2, this._PAGE_HEADER, this._CAM_SYS_CODE, this._CAM_MOD_CODE);
            }
        }
        /// <summary>
        /// On the Oracle and MySql paths, Load fills twelve fields by ref but never the four audit
        /// fields. CreatedBy, CreationDate, ModifiedBy and modificationDate therefore keep their
        /// prior values after a load.
        /// </summary>
        public void Load()
        {
        if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.FORMS_DAL theFORMS_DAL;
                theFORMS_DAL = new Modules.DAL.DataBase.FORMS_DAL();
                theFORMS_DAL.Load(ref this._CODE, ref this._PAGE_NAME, ref this._PAGE_NAME2, ref this._PAGE_HEADER, ref this._CAM_SYS_CODE, ref this._CAM_MOD_CODE, ref this._Description, ref this._Description_2, ref this._ResourcePath, ref this._Order, ref this._SystemComponent,ref this._URL);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                
                    Modules.DAL.DataBase.FORMS_DAL_My_SQL theFORMS_DAL;
                    theFORMS_DAL = new Modules.DAL.DataBase.FORMS_DAL_My_SQL();
                    theFORMS_DAL.Load(ref this._CODE, ref this._PAGE_NAME, ref this._PAGE_NAME2, ref this._PAGE_HEADER, ref this._CAM_SYS_CODE, ref this._CAM_MOD_CODE, ref this._Description, ref this._Description_2, ref this._ResourcePath, ref this._Order, ref this._SystemComponent, ref this._URL);
                     
            }
            else
            {
                
                    Modules.DAL.DataBase.FORMS_DAL_SQL theFORMS_DAL;
                    theFORMS_DAL = new Modules.DAL.DataBase.FORMS_DAL_SQL();
                    // Only six fields are refreshed here. The descriptive, ordering,
                    // SystemComponent and URL fields keep whatever the object held before Load.
                    theFORMS_DAL.Load(ref this._CODE, ref this._PAGE_NAME, ref this._PAGE_NAME2, ref this._PAGE_HEADER, ref this._CAM_SYS_CODE, ref this._CAM_MOD_CODE);
                  
            }
        }

    }

}
