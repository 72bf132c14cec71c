/*
 * Holds one company image record and moves it to and from storage through one of three data-access
 * classes. Every persistence method reads JalvoTro.BLL.UtilitiesBLL.CurrentDBType at call time and
 * builds a fresh DAL object for that call: the Oracle class, the MySQL class, or the DAL_SQL class
 * for any other value. Loads pass the private fields by ref, so the DAL overwrites this instance
 * in place. Insert stores the returned key back in ID, and Update and Delete send the current
 * values. A caller sets ID, or CODE and the company id, before loading, because those values go
 * into the ref calls as their starting values.
 */
using System;
using System.Configuration;

namespace CoreComponents.Organizations
{
    public class COMPANIES_IMAGES
    {
        #region Attributes
        /// <summary>
        /// Record key. Insert sets it from the DAL's return value, and Load, Update and Delete send
        /// it as the row to act on.
        /// </summary>
        private Int32 _ID;
        private String _NAME;
        private String _CODE;
        private Int32 _TYPE;
        private String _URL;
        private Int32 _CRG_COM_ID;
        /// <summary>
        /// Nullable, so a record can carry no value here; it is handed unchanged to every DAL call.
        /// </summary>
        private Int32?  _CAM_APP_ID;
        /// <summary>
        /// Set only by the eight-argument constructor and the property. No persistence call in this
        /// class reads or writes it, and the same holds for APP_ID.
        /// </summary>
        private String _APPLICATION_NAME;
        private Int32 _APP_ID;
        /// <summary>
        /// Width, height and background color are kept as strings. Only the Oracle and MySQL
        /// data-access calls carry them; the DAL_SQL calls take none of the three.
        /// </summary>
        private String _WIDTH;
        private String _HEIGHT;
        private String _BACKGROUND_COLOR;


        #endregion
        #region Properites

        #region ID
        public Int32 ID
        {
            get { return this._ID; }
            set { this._ID = value; }
        }
        #endregion
        #region NAME
        public String NAME
        {
            get { return this._NAME; }
            set { this._NAME = value; }
        }
        #endregion
        #region CODE
        public String CODE
        {
            get { return this._CODE; }
            set { this._CODE = value; }
        }
        #endregion
        #region TYPE
        public Int32 TYPE
        {
            get { return this._TYPE; }
            set { this._TYPE = value; }
        }
        #endregion
        #region URL
        public String URL
        {
            get { return this._URL; }
            set { this._URL = value; }
        }
        #endregion
        #region CRG_COM_ID
        public Int32 CRG_COM_ID
        {
            get { return this._CRG_COM_ID; }
            set { this._CRG_COM_ID = value; }
        }
        #endregion
        #region CAM_APP_ID
        public Int32? CAM_APP_ID
        {
            get { return this._CAM_APP_ID; }
            set { this._CAM_APP_ID = value; }
        }
        #endregion
        #region APPLICATION_NAME
        public String APPLICATION_NAME
        {
            get { return this._APPLICATION_NAME; }
            set { this._APPLICATION_NAME = value; }
        }
        #endregion
        #region APP_ID
        public Int32 APP_ID
        {
            get { return this._APP_ID; }
            set { this._APP_ID = value; }
        }

        public String WIDTH
        {
            get { return this._WIDTH; }
            set { this._WIDTH = value; }
        }

        public String HEIGHT
        {
            get { return this._HEIGHT; }
            set { this._HEIGHT = value; }
        }

        public String BACKGROUND_COLOR
        {
            get { return this._BACKGROUND_COLOR; }
            set { this._BACKGROUND_COLOR = value; }
        }
        #endregion
        #endregion
        #region Constructors
        #region Deafult Constructor
        public COMPANIES_IMAGES()
        {
        }
        #endregion

        #region By ID Constructor
        /// <summary>
        /// Loading runs inside the constructor, so building an instance with an ID reads from
        /// storage at once. The fields then hold whatever the selected DAL wrote back.
        /// </summary>
        public COMPANIES_IMAGES(Int32 ID)
        {
            this._ID = ID;
            this.Load();
        }
        /// <summary>
        /// Sets the code and company id first because LoadImageByCode hands those fields to the DAL
        /// by ref, so they are the values the DAL starts from. The URL string that LoadImageByCode
        /// returns is discarded here.
        /// </summary>
        public void LoadCompanyImageByCode(String CODE, Int32 COM_ID)
        {
            this._CODE = CODE;
            this._CRG_COM_ID = COM_ID;
            this.LoadImageByCode();
        }
        #endregion

        #region Full Constructor
        /// <summary>
        /// Fills the core columns only. Width, height, background color, application name and
        /// APP_ID keep their defaults (null or 0) until they are set through properties or a load.
        /// </summary>
        public COMPANIES_IMAGES(Int32 ID, String NAME, String CODE, Int32 TYPE, String URL, Int32 CRG_COM_ID, Int32? CAM_APP_ID)
        {
            this._ID = ID;
            this._NAME = NAME;
            this._CODE = CODE;
            this._TYPE = TYPE;
            this._URL = URL;
            this._CRG_COM_ID = CRG_COM_ID;
            this._CAM_APP_ID = CAM_APP_ID;
        }
        #endregion
        #region Full Constructor with application NAme
        public COMPANIES_IMAGES(Int32 ID, String NAME, String CODE, Int32 TYPE, String URL, Int32 CRG_COM_ID, Int32? CAM_APP_ID, String APPLICATION_NAME)
        {
            this._ID = ID;
            this._NAME = NAME;
            this._CODE = CODE;
            this._TYPE = TYPE;
            this._URL = URL;
            this._CRG_COM_ID = CRG_COM_ID;
            this._CAM_APP_ID = CAM_APP_ID;
            this._APPLICATION_NAME = APPLICATION_NAME;
        }
        #endregion
        #endregion
        #region Methods

        #region Insert
        /// <summary>
        /// Returns the key the DAL reports and also stores it in ID, so a later Update or Delete on
        /// the same object targets that row. strMsg is passed only to the Oracle and MySQL classes;
        /// on the DAL_SQL branch it comes back unchanged.
        /// </summary>
        public Int32 Insert(ref String strMsg)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                DAL.COMPANIES_IMAGES_DAL _COMPANIES_IMAGES_DAL = new DAL.COMPANIES_IMAGES_DAL();
                this._ID = _COMPANIES_IMAGES_DAL.Insert(this._ID, this._NAME, this._CODE, this._TYPE, this._URL, this._CRG_COM_ID, this._WIDTH, this._HEIGHT, this._BACKGROUND_COLOR, this._CAM_APP_ID, ref strMsg);
                return this._ID;
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                DAL_MySQL.COMPANIES_IMAGES_DAL_My_SQL _COMPANIES_IMAGES_DAL = new DAL_MySQL.COMPANIES_IMAGES_DAL_My_SQL();
                this._ID = _COMPANIES_IMAGES_DAL.Insert(this._ID, this._NAME, this._CODE, this._TYPE, this._URL, this._CRG_COM_ID, this._WIDTH, this._HEIGHT, this._BACKGROUND_COLOR, this._CAM_APP_ID, ref strMsg);
                return this._ID;
            }
            else
            {
                DAL_SQL.COMPANIES_IMAGES_DAL_SQL _COMPANIES_IMAGES_DAL = new DAL_SQL.COMPANIES_IMAGES_DAL_SQL();
                this._ID = _COMPANIES_IMAGES_DAL.Insert(this._ID, this._NAME, this._CODE, this._TYPE, this._URL, this._CRG_COM_ID, this._CAM_APP_ID);
                return this._ID;
            }
        }
        #endregion

        #region Delete
       /// <summary>
       /// Acts on the row whose key is the current ID. Nothing in the object is cleared, so its
       /// fields still hold the same values after the call.
       /// </summary>
       public void Delete()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                DAL.COMPANIES_IMAGES_DAL _COMPANIES_IMAGES_DAL = new DAL.COMPANIES_IMAGES_DAL();
                _COMPANIES_IMAGES_DAL.Delete(this._ID);
            }
            else if(JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                DAL_MySQL.COMPANIES_IMAGES_DAL_My_SQL _COMPANIES_IMAGES_DAL = new DAL_MySQL.COMPANIES_IMAGES_DAL_My_SQL();
                _COMPANIES_IMAGES_DAL.Delete(this._ID);
            }
            else
           {
            DAL_SQL.COMPANIES_IMAGES_DAL_SQL _COMPANIES_IMAGES_DAL = new DAL_SQL.COMPANIES_IMAGES_DAL_SQL();
            _COMPANIES_IMAGES_DAL.Delete(this._ID);
           }
        }
        #endregion

        #region Load
        /// <summary>
        /// Refreshes this object in place from the row for ID. On the DAL_SQL branch, URL, width,
        /// height and background color are not among the ref arguments, so they keep whatever they
        /// held before the call.
        /// </summary>
        public void Load()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                DAL.COMPANIES_IMAGES_DAL _COMPANIES_IMAGES_DAL = new DAL.COMPANIES_IMAGES_DAL();
                _COMPANIES_IMAGES_DAL.Load(ref this._ID, ref this._NAME, ref this._CODE, ref this._TYPE, ref this._CRG_COM_ID, ref this._URL,ref this._WIDTH,ref this._HEIGHT, ref this._BACKGROUND_COLOR,  ref this._CAM_APP_ID);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                DAL_MySQL.COMPANIES_IMAGES_DAL_My_SQL _COMPANIES_IMAGES_DAL = new DAL_MySQL.COMPANIES_IMAGES_DAL_My_SQL();
                _COMPANIES_IMAGES_DAL.Load(ref this._ID, ref this._NAME, ref this._CODE, ref this._TYPE, ref this._CRG_COM_ID, ref this._URL, ref this._WIDTH, ref this._HEIGHT, ref this._BACKGROUND_COLOR, ref this._CAM_APP_ID);
            }
            else
            {
                DAL_SQL.COMPANIES_IMAGES_DAL_SQL _COMPANIES_IMAGES_DAL = new DAL_SQL.COMPANIES_IMAGES_DAL_SQL();
                _COMPANIES_IMAGES_DAL.Load(ref this._ID, ref this._NAME, ref this._CODE, ref this._TYPE, ref this._CRG_COM_ID,ref this._CAM_APP_ID);
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Writes the fields to the row identified by ID. As with Insert, the DAL_SQL call leaves
        /// out width, height and background color.
        /// </summary>
        public void Update()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                DAL.COMPANIES_IMAGES_DAL _COMPANIES_IMAGES_DAL = new DAL.COMPANIES_IMAGES_DAL();
                _COMPANIES_IMAGES_DAL.Update(this._ID, this._NAME, this._CODE, this._TYPE, this._URL, this._CRG_COM_ID, this._WIDTH, this._HEIGHT, this._BACKGROUND_COLOR, this._CAM_APP_ID);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                DAL_MySQL.COMPANIES_IMAGES_DAL_My_SQL _COMPANIES_IMAGES_DAL = new DAL_MySQL.COMPANIES_IMAGES_DAL_My_SQL();
                _COMPANIES_IMAGES_DAL.Update(this._ID, this._NAME, this._CODE, this._TYPE, this._URL, this._CRG_COM_ID, this._WIDTH, this._HEIGHT, this._BACKGROUND_COLOR, this._CAM_APP_ID);
            }
            else
            {
                DAL_SQL.COMPANIES_IMAGES_DAL_SQL _COMPANIES_IMAGES_DAL = new DAL_SQL.COMPANIES_IMAGES_DAL_SQL();
                _COMPANIES_IMAGES_DAL.Update(this._ID, this._NAME, this._CODE, this._TYPE, this._URL, this._CRG_COM_ID, this._CAM_APP_ID);
            }
        }
        #endregion
        #region Load By Company ID And Default Image
        /// <summary>
        /// Unlike the other methods, this one has only two branches: Oracle, and otherwise the
        /// MySQL class. Any DBType other than Oracle, including the value that sends other methods
        /// to DAL_SQL, is therefore read through the MySQL class. The company id field is bound to
        /// two of the ref parameters.
        /// </summary>
        public string LoadImageByCode()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                DAL.COMPANIES_IMAGES_DAL _COMPANIES_IMAGES_DAL = new DAL.COMPANIES_IMAGES_DAL();
                _COMPANIES_IMAGES_DAL.LOAD_COMPANIES_IMAGES_BYCODE(ref this._ID, ref this._NAME, ref this._CODE, ref this._TYPE, ref this._CRG_COM_ID, ref this._URL, ref this._CRG_COM_ID,ref this._WIDTH, ref this._HEIGHT, ref this._BACKGROUND_COLOR, ref this._CAM_APP_ID);
            }
            else
            {
                DAL_MySQL.COMPANIES_IMAGES_DAL_My_SQL _COMPANIES_IMAGES_DAL = new DAL_MySQL.COMPANIES_IMAGES_DAL_My_SQL();
                _COMPANIES_IMAGES_DAL.LOAD_COMPANIES_IMAGES_BYCODE(ref this._ID, ref this._NAME, ref this._CODE, ref this._TYPE, ref this._CRG_COM_ID, ref this._URL, ref this._CRG_COM_ID, ref this._WIDTH, ref this._HEIGHT, ref this._BACKGROUND_COLOR, ref this._CAM_APP_ID);
             
            }
            // String concatenation treats a null operand as empty. With an ImageLogoURL setting of
            // "img/" and a URL of "logo.png", the result is "img/logo.png". A missing setting
            // yields just the URL, and a null URL yields just the setting.
            return ConfigurationManager.AppSettings["ImageLogoURL"] + this.URL;
        }
        #endregion
        #endregion
    }
}
