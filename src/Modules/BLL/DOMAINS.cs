/*
 * Persists one domain record through whichever data-access class matches
 * JalvoTro.BLL.UtilitiesBLL.CurrentDBType. Oracle selects DOMAINS_DAL, MySql selects
 * DOMAINS_DAL_My_SQL, and any other value falls through to DOMAINS_DAL_SQL. The private fields are
 * the only shared state: Insert, Update and Delete read them, while Load passes them by ref so the
 * chosen DAL writes straight into them. To read a record, set ID and CAM_APP_ID first, or call
 * getDOMAINS, because those are the values in the fields when the DAL runs. Each call creates a
 * new DAL instance, so nothing is kept between calls.
 */
using System;

namespace Modules.BLL
{
    public class DOMAINS
    {

        private int _ID;
        private string _NAME;
        private string _NAME2;
        private string _DESCRIPTION;
        private Nullable<int> _DEFAULT_VALUE;
        private string _CAM_SYS_CODE;
        private int _CAM_APP_ID;
        private Nullable<int> _CRG_COM_ID;

        /// <summary>
        /// Neither constructor sets IS_EDITABLE or ENABLE_DATA_SECURITY. They are sent to storage
        /// only on the Oracle and MySql branches. The default branch neither writes nor reads them,
        /// so on that path they keep whatever the object already held, which is 0 for a new
        /// instance.
        /// </summary>
        private int _IS_EDITABLE;
        private int _ENABLE_DATA_SECURITY;

        public int ID { get { return _ID; } set { _ID = value; } }
        public string NAME { get { return _NAME; } set { _NAME = value; } }
        public string NAME2 { get { return _NAME2; } set { _NAME2 = value; } }
        public string DESCRIPTION { get { return _DESCRIPTION; } set { _DESCRIPTION = value; } }
        public int? DEFAULT_VALUE { get { return _DEFAULT_VALUE; } set { _DEFAULT_VALUE = value; } }
        public string CAM_SYS_CODE { get { return _CAM_SYS_CODE; } set { _CAM_SYS_CODE = value; } }
        public int CAM_APP_ID { get { return _CAM_APP_ID; } set { _CAM_APP_ID = value; } }
        public Nullable<int> CRG_COM_ID { get { return _CRG_COM_ID; } set { _CRG_COM_ID = value; } }
        public int IS_EDITABLE { get { return _IS_EDITABLE; } set { _IS_EDITABLE = value; } }
        public int ENABLE_DATA_SECURITY { get { return _ENABLE_DATA_SECURITY; } set { _ENABLE_DATA_SECURITY = value; } }

        public DOMAINS() { }
        /// <summary>
        /// Sets the two values Load starts from and then calls Load. On the Oracle or MySql path,
        /// all ten fields are then open to being overwritten by ref. For example, getDOMAINS(7, 2)
        /// puts 7 in _ID and 2 in _CAM_APP_ID before the DAL call.
        /// </summary>
        public void getDOMAINS(int ID, int CAM_APP_ID)
        {
            this._ID = ID;
            this._CAM_APP_ID = CAM_APP_ID;
            this.Load();
        }
        /// <summary>
        /// Builds an unsaved instance from eight values. IS_EDITABLE and ENABLE_DATA_SECURITY stay
        /// 0 until they are set through their properties. Nothing reaches the database until Insert
        /// or Update is called.
        /// </summary>
        public DOMAINS(int ID, string NAME, string NAME2, string DESCRIPTION, Nullable<int> DEFAULT_VALUE,
                            string CAM_SYS_CODE, int CAM_APP_ID, Nullable<int> CRG_COM_ID)
        {
            this._ID = ID;
            this._NAME = NAME;
            this._NAME2 = NAME2;
            this._DESCRIPTION = DESCRIPTION;
            this._DEFAULT_VALUE = DEFAULT_VALUE;
            this._CAM_SYS_CODE = CAM_SYS_CODE;
            this._CAM_APP_ID = CAM_APP_ID;
            this._CRG_COM_ID = CRG_COM_ID;
        }

        /// <summary>
        /// Sends the current field values to the DAL and replaces _ID with the DAL's return value.
        /// The object then carries the identifier the data layer reports. For example, if ID was 0
        /// and the DAL returns 15, both ID and the method's result become 15.
        /// </summary>
        public int Insert()
        {
            // Only Oracle and MySql are tested by name; every other CurrentDBType value takes the
            // DOMAINS_DAL_SQL path.
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.DOMAINS_DAL theDOMAINS_DAL;
                theDOMAINS_DAL = new Modules.DAL.DataBase.DOMAINS_DAL();
                this._ID = theDOMAINS_DAL.Insert(this._ID, this._NAME, this._NAME2, this._DESCRIPTION,
                            this._DEFAULT_VALUE, this._CAM_SYS_CODE, this._CAM_APP_ID, this._CRG_COM_ID, this._IS_EDITABLE, this._ENABLE_DATA_SECURITY);
                return this._ID;
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.DOMAINS_DAL_My_SQL theDOMAINS_DAL;
                theDOMAINS_DAL = new Modules.DAL.DataBase.DOMAINS_DAL_My_SQL();
                this._ID = theDOMAINS_DAL.Insert(this._ID, this._NAME, this._NAME2, this._DESCRIPTION,
                            this._DEFAULT_VALUE, this._CAM_SYS_CODE, this._CAM_APP_ID, this._CRG_COM_ID, this._IS_EDITABLE, this._ENABLE_DATA_SECURITY);
                return this._ID;
            }
            else
            {
                Modules.DAL.DataBase.DOMAINS_DAL_SQL theDOMAINS_DAL;
                theDOMAINS_DAL = new Modules.DAL.DataBase.DOMAINS_DAL_SQL();
                // This overload takes eight values and leaves out IS_EDITABLE and
                // ENABLE_DATA_SECURITY.
                this._ID = theDOMAINS_DAL.Insert(this._ID, this._NAME, this._NAME2, this._DESCRIPTION,
                            this._DEFAULT_VALUE, this._CAM_SYS_CODE, this._CAM_APP_ID, this._CRG_COM_ID);
                return this._ID;
            }
        }

        /// <summary>
        /// Writes the full field set through the selected DAL and returns nothing. _ID must already
        /// hold the identifier the DAL expects, and nothing here checks that.
        /// </summary>
        public void Update()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.DOMAINS_DAL theDOMAINS_DAL;
                theDOMAINS_DAL = new Modules.DAL.DataBase.DOMAINS_DAL();
                theDOMAINS_DAL.Update(this._ID, this._NAME, this._NAME2, this._DESCRIPTION,
                    this._DEFAULT_VALUE, this._CAM_SYS_CODE, this._CAM_APP_ID, this._CRG_COM_ID, this._IS_EDITABLE, this._ENABLE_DATA_SECURITY);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.DOMAINS_DAL_My_SQL theDOMAINS_DAL;
                theDOMAINS_DAL = new Modules.DAL.DataBase.DOMAINS_DAL_My_SQL();
                theDOMAINS_DAL.Update(this._ID, this._NAME, this._NAME2, this._DESCRIPTION,
                    this._DEFAULT_VALUE, this._CAM_SYS_CODE, this._CAM_APP_ID, this._CRG_COM_ID, this._IS_EDITABLE, this._ENABLE_DATA_SECURITY);
            }
            else
            {
                Modules.DAL.DataBase.DOMAINS_DAL_SQL theDOMAINS_DAL;
                theDOMAINS_DAL = new Modules.DAL.DataBase.DOMAINS_DAL_SQL();
                theDOMAINS_DAL.Update(this._ID, this._NAME, this._NAME2, this._DESCRIPTION,
                    this._DEFAULT_VALUE, this._CAM_SYS_CODE, this._CAM_APP_ID, this._CRG_COM_ID);
            }
        }
        /// <summary>
        /// Deletes by ID together with CAM_APP_ID, the same pair getDOMAINS takes. The DAL's string
        /// result is returned to the caller unchanged.
        /// </summary>
        public string Delete()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.DOMAINS_DAL theDOMAINS_DAL;
                theDOMAINS_DAL = new Modules.DAL.DataBase.DOMAINS_DAL();
                return theDOMAINS_DAL.Delete(this._ID, this._CAM_APP_ID);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.DOMAINS_DAL_My_SQL theDOMAINS_DAL;
                theDOMAINS_DAL = new Modules.DAL.DataBase.DOMAINS_DAL_My_SQL();
                return theDOMAINS_DAL.Delete(this._ID, this._CAM_APP_ID);
            }
            else
            {
                Modules.DAL.DataBase.DOMAINS_DAL_SQL theDOMAINS_DAL;
                theDOMAINS_DAL = new Modules.DAL.DataBase.DOMAINS_DAL_SQL();
                return theDOMAINS_DAL.Delete(this._ID, this._CAM_APP_ID);
            }
        }
        /// <summary>
        /// Every field is passed by ref, so the DAL can overwrite ID and CAM_APP_ID as well as the
        /// descriptive fields. Any field the DAL does not assign keeps its earlier value.
        /// </summary>
        public void Load()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.DOMAINS_DAL theDOMAINS_DAL;
                theDOMAINS_DAL = new Modules.DAL.DataBase.DOMAINS_DAL();
                theDOMAINS_DAL.Load(ref this._ID, ref this._NAME, ref this._NAME2, ref this._DESCRIPTION,
                        ref this._DEFAULT_VALUE, ref this._CAM_SYS_CODE, ref this._CAM_APP_ID, ref this._CRG_COM_ID
                        , ref this._IS_EDITABLE, ref this._ENABLE_DATA_SECURITY);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.DOMAINS_DAL_My_SQL theDOMAINS_DAL;
                theDOMAINS_DAL = new Modules.DAL.DataBase.DOMAINS_DAL_My_SQL();
                theDOMAINS_DAL.Load(ref this._ID, ref this._NAME, ref this._NAME2, ref this._DESCRIPTION,
                        ref this._DEFAULT_VALUE, ref this._CAM_SYS_CODE, ref this._CAM_APP_ID, ref this._CRG_COM_ID
                        , ref this._IS_EDITABLE, ref this._ENABLE_DATA_SECURITY);
            }
            else
            {
                Modules.DAL.DataBase.DOMAINS_DAL_SQL theDOMAINS_DAL;
                theDOMAINS_DAL = new Modules.DAL.DataBase.DOMAINS_DAL_SQL();
                // Only eight fields are passed here, so IS_EDITABLE and ENABLE_DATA_SECURITY are
                // not refreshed on this path.
                theDOMAINS_DAL.Load(ref this._ID, ref this._NAME, ref this._NAME2, ref this._DESCRIPTION,
                        ref this._DEFAULT_VALUE, ref this._CAM_SYS_CODE, ref this._CAM_APP_ID, ref this._CRG_COM_ID);
            }
        }


    }
}
