using System;

namespace CoreComponents.Organizations.BLL
{
    /// <summary>
    /// Summary description for COMPANIES_IMAGES.
    /// </summary>
    /// <guid generation="12-02-12" delimeter="_">bb44-9e0c-17c0062f6</guid>
    public class COMPANIES_IMAGES
    {
        private int _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        private string _NAME;
        public string NAME
        {
            get { return _NAME; }
            set { _NAME = value; }
        }
        private string _CODE;
        public string CODE
        {
            get { return _CODE; }
            set { _CODE = value; }
        }
        private int _TYPE;
        public int TYPE
        {
            get { return _TYPE; }
            set { _TYPE = value; }
        }
        private string _URL;
        public string URL
        {
            get { return _URL; }
            set { _URL = value; }
        }
        private int _CRG_COM_ID;
        public int CRG_COM_ID
        {
            get { return _CRG_COM_ID; }
            set { _CRG_COM_ID = value; }
        }
        private Nullable<int> _CAM_APP_ID;
        public Nullable<int> CAM_APP_ID
        {
            get { return _CAM_APP_ID; }
            set { _CAM_APP_ID = value; }
        }

        private string _APPLICATION_NAME;
        public string APPLICATION_NAME
        {
            get { return _APPLICATION_NAME; }
            set { _APPLICATION_NAME = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public COMPANIES_IMAGES()
        {

        }

        /// <summary>
        /// Contructor with parameters
        /// </summary>
        /// <param name="ID">Parameter type of int</param>
        public COMPANIES_IMAGES(int ID)
        {
            _ID = ID;
            // Load runs inside the constructor, so building an instance by ID opens a database
            // call, and any failure surfaces as a constructor exception.
            Load();
        }

        /// <summary>
        /// Contructor with parameters
        /// </summary>
        /// <param name="ID">Parameter type of int</param>
        /// <param name="NAME">Parameter type of string</param>
        /// <param name="CODE">Parameter type of string</param>
        /// <param name="TYPE">Parameter type of int</param>
        /// <param name="URL">Parameter type of string</param>
        /// <param name="CRG_COM_ID">Parameter type of int</param>
        /// <param name="CAM_APP_ID">Parameter type of int</param>
        public COMPANIES_IMAGES(int ID, string NAME, string CODE, int TYPE,
            string URL, int CRG_COM_ID, Nullable<int> CAM_APP_ID)
        {
            _ID = ID;
            _NAME = NAME;
            _CODE = CODE;
            _TYPE = TYPE;
            _URL = URL;
            _CRG_COM_ID = CRG_COM_ID;
            _CAM_APP_ID = CAM_APP_ID;
        }

        /// <summary>
        /// Contructor with parameters
        /// </summary>
        /// <param name="ID">Parameter type of int</param>
        /// <param name="NAME">Parameter type of string</param>
        /// <param name="CODE">Parameter type of string</param>
        /// <param name="TYPE">Parameter type of int</param>
        /// <param name="URL">Parameter type of string</param>
        /// <param name="CRG_COM_ID">Parameter type of int</param>
        /// <param name="CAM_APP_ID">Parameter type of int</param>
        /// <param name="APPLICATION_NAME">Parameter type of string</param>
        public COMPANIES_IMAGES(int ID, string NAME, string CODE, int TYPE,
            string URL, int CRG_COM_ID, Nullable<int> CAM_APP_ID, string APPLICATION_NAME)
        {
            _ID = ID;
            _NAME = NAME;
            _CODE = CODE;
            _TYPE = TYPE;
            _URL = URL;
            _CRG_COM_ID = CRG_COM_ID;
            _CAM_APP_ID = CAM_APP_ID;
            _APPLICATION_NAME = APPLICATION_NAME;
        }

        /// <summary>
        /// Function to Insert
        /// </summary>
        /// <param name="strMsg">Parameter type of string</param>
        /// <returns>Return type of int</returns>
        public int Insert(ref string strMsg)
        {

            // Only Oracle is tested for; any other configured database type falls through to the
            // SQL Server data layer.
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                DAL.COMPANIES_IMAGES_DAL clsCOMPANIES_IMAGES_DAL = new DAL.COMPANIES_IMAGES_DAL();

                // Only the Oracle path passes strMsg, so on SQL Server the caller's message string
                // is left as it was. The returned value replaces _ID, so after a successful call
                // this object holds the identifier the database reports.
                _ID = clsCOMPANIES_IMAGES_DAL.Insert(_ID, _NAME, _CODE, _TYPE, _URL, _CRG_COM_ID, _CAM_APP_ID, ref strMsg);

                return _ID;
            }

            DAL_SQL.COMPANIES_IMAGES_DAL_SQL clsCOMPANIES_IMAGES_DAL_SQL = new DAL_SQL.COMPANIES_IMAGES_DAL_SQL();

            // The SQL Server call takes no message argument, so any text the caller expects in
            // strMsg comes only from the Oracle branch.
            _ID = clsCOMPANIES_IMAGES_DAL_SQL.Insert(_ID, _NAME, _CODE, _TYPE, _URL, _CRG_COM_ID, _CAM_APP_ID);

            return _ID;

        }

        /// <summary>
        /// Function to Delete
        /// </summary>
        public void Delete()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                DAL.COMPANIES_IMAGES_DAL clsCOMPANIES_IMAGES_DAL = new DAL.COMPANIES_IMAGES_DAL();

                // Delete relies only on _ID; the other fields are not sent.
                clsCOMPANIES_IMAGES_DAL.Delete(_ID);

                return;
            }

            DAL_SQL.COMPANIES_IMAGES_DAL_SQL clsCOMPANIES_IMAGES_DAL_SQL = new DAL_SQL.COMPANIES_IMAGES_DAL_SQL();

            clsCOMPANIES_IMAGES_DAL_SQL.Delete(_ID);

        }

        /// <summary>
        /// Function to Load
        /// </summary>
        public void Load()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                DAL.COMPANIES_IMAGES_DAL clsCOMPANIES_IMAGES_DAL = new DAL.COMPANIES_IMAGES_DAL();

                // The Oracle load fills URL as well, while the SQL Server load below does not; on
                // SQL Server, URL keeps whatever value it had before Load was called. Neither
                // branch sets APPLICATION_NAME.
                clsCOMPANIES_IMAGES_DAL.Load(ref _ID, ref _NAME, ref _CODE, ref _TYPE, ref _CRG_COM_ID, ref _CAM_APP_ID, ref _URL);
                return;
            }

            DAL_SQL.COMPANIES_IMAGES_DAL_SQL clsCOMPANIES_IMAGES_DAL_SQL = new DAL_SQL.COMPANIES_IMAGES_DAL_SQL();
            // The argument order here differs from Insert and Update: CRG_COM_ID and CAM_APP_ID
            // come before URL, matching the data layer's Load signature.
            clsCOMPANIES_IMAGES_DAL_SQL.Load(ref _ID, ref _NAME, ref _CODE, ref _TYPE, ref _CRG_COM_ID, ref _CAM_APP_ID);

        }

        /// <summary>
        /// Function to Update
        /// </summary>
        public void Update()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                DAL.COMPANIES_IMAGES_DAL clsCOMPANIES_IMAGES_DAL = new DAL.COMPANIES_IMAGES_DAL();

                // Every field is written back, so unset properties overwrite stored values with
                // their defaults (null strings, zero integers).
                clsCOMPANIES_IMAGES_DAL.Update(_ID, _NAME, _CODE, _TYPE, _URL, _CRG_COM_ID, _CAM_APP_ID);
                return;
            }

            DAL_SQL.COMPANIES_IMAGES_DAL_SQL clsCOMPANIES_IMAGES_DAL_SQL = new DAL_SQL.COMPANIES_IMAGES_DAL_SQL();

            clsCOMPANIES_IMAGES_DAL_SQL.Update(_ID, _NAME, _CODE, _TYPE, _URL, _CRG_COM_ID, _CAM_APP_ID);

        }
    }
}
