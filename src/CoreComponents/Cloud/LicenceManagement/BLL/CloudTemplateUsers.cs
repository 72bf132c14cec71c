/*
 * Holds one template-user record as mutable fields and moves it to and from the database through
 * CloudTemplateUsers_DAL. Insert, Update and Load reach the data layer only when
 * UtilitiesBLL.CurrentDBType is Oracle; otherwise they return 0, do nothing, or return an empty
 * DataSet. LoadAll and Delete call the data layer regardless of database type. Load writes the
 * row's columns back into the private fields by reference, and the ID constructor relies on that
 * to fill a new instance. Insert stores the key the data layer returns in ID, which Update and
 * Delete then use to target the same row.
 */
using System;

using OBRITIX.Framework.DataAccess;
using System.Data;
using CoreComponents.Cloud.LicenceManagement.DAL;
using JalvoTro.BLL;
namespace CoreComponents.Cloud.LicenceManagement.BLL
{
    public class CloudTemplateUsers
    {
        /// <summary>
        /// Row key passed to the data layer by Load, Update and Delete; Insert overwrites it with
        /// the value the data layer returns.
        /// </summary>
        private int _ID;
        private int? _TEMPLATE_ID;
        private int? _CAM_APP_ID;
        private string _CAM_SYSTEM_CODE;
        private string _CAM_MODULE_CODE;
        private string _PARAMETER_VALUE;
        private string _CAM_FORM_CODE;
        private int? _PARAMETER_TYPE;
        private int? _PARAMETER_VALUE_TYPE;
        private string _DESCRIPTION;
        private DateTime _CREATION_DATE;
        private string _CREATED_BY;
        private DateTime _MODIFICATION_DATE;
        private string _MODIFIED_BY;

        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        public int? TEMPLATE_ID
        {
            get { return _TEMPLATE_ID; }
            set { _TEMPLATE_ID = value; }
        }
        public int? CAM_APP_ID
        {
            get { return _CAM_APP_ID; }
            set { _CAM_APP_ID = value; }
        }
        public string CAM_SYSTEM_CODE
        {
            get { return _CAM_SYSTEM_CODE; }
            set { _CAM_SYSTEM_CODE = value; }
        }
        public string CAM_MODULE_CODE
        {
            get { return _CAM_MODULE_CODE; }
            set { _CAM_MODULE_CODE = value; }
        }
        public string PARAMETER_VALUE
        {
            get { return _PARAMETER_VALUE; }
            set { _PARAMETER_VALUE = value; }
        }
        public string CAM_FORM_CODE
        {
            get { return _CAM_FORM_CODE; }
            set { _CAM_FORM_CODE = value; }
        }
        public int? PARAMETER_TYPE
        {
            get { return _PARAMETER_TYPE; }
            set { _PARAMETER_TYPE = value; }
        }
        public int? PARAMETER_VALUE_TYPE
        {
            get { return _PARAMETER_VALUE_TYPE; }
            set { _PARAMETER_VALUE_TYPE = value; }
        }
        public string DESCRIPTION
        {
            get { return _DESCRIPTION; }
            set { _DESCRIPTION = value; }
        }
        public string CREATED_BY
        {
            get { return _CREATED_BY; }
            set { _CREATED_BY = value; }
        }
        public string MODIFIED_BY
        {
            get { return _MODIFIED_BY; }
            set { _MODIFIED_BY = value; }
        }

        public DateTime CREATION_DATE { get => _CREATION_DATE; set => _CREATION_DATE = value; }
        public DateTime MODIFICATION_DATE { get => _MODIFICATION_DATE; set => _MODIFICATION_DATE = value; }
                
        public CloudTemplateUsers() { }
        /// <summary>
        /// _ID is set before Load because Load reads the key from this field and fills the other
        /// fields by reference; the DataSet it returns is discarded here. On non-Oracle databases
        /// the object ends up holding only the ID.
        /// </summary>
        public CloudTemplateUsers(int ID)
        {
            _ID = ID;
            this.Load(ID);
        }

        /// <summary>
        /// The int arguments convert implicitly to the int? fields, so an instance built this way
        /// never has null in them, unlike one from the parameterless constructor.
        /// </summary>
        public CloudTemplateUsers(int ID, int TEMPLATE_ID, int CAM_APP_ID, string CAM_SYSTEM_CODE, string CAM_MODULE_CODE, string PARAMETER_VALUE, string CAM_FORM_CODE, int PARAMETER_TYPE, int PARAMETER_VALUE_TYPE, string DESCRIPTION, DateTime CREATION_DATE, string CREATED_BY, DateTime MODIFICATION_DATE, string MODIFIED_BY)
        {
            this._ID = ID;
            this._TEMPLATE_ID = TEMPLATE_ID;
            this._CAM_APP_ID = CAM_APP_ID;
            this._CAM_SYSTEM_CODE = CAM_SYSTEM_CODE;
            this._CAM_MODULE_CODE = CAM_MODULE_CODE;
            this._PARAMETER_VALUE = PARAMETER_VALUE;
            this._CAM_FORM_CODE = CAM_FORM_CODE;
            this._PARAMETER_TYPE = PARAMETER_TYPE;
            this._PARAMETER_VALUE_TYPE = PARAMETER_VALUE_TYPE;
            this._DESCRIPTION = DESCRIPTION;
            this._CREATION_DATE = CREATION_DATE;
            this._CREATED_BY = CREATED_BY;
            this._MODIFICATION_DATE = MODIFICATION_DATE;
            this._MODIFIED_BY = MODIFIED_BY;
        }
      
        //Insert method        
        public int Insert()
        {

            // Only the Oracle path persists; on any other database type nothing is written, _ID
            // keeps its value and 0 is returned.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                CloudTemplateUsers_DAL oCloudTemplateUsers_DAL = new CloudTemplateUsers_DAL();
                // The assignment stores the returned key in _ID and also makes it the method's
                // result, e.g. a returned 42 leaves ID at 42 for later Update or Delete calls.
                return this._ID = oCloudTemplateUsers_DAL.Insert(_ID, _TEMPLATE_ID, _CAM_APP_ID, _CAM_SYSTEM_CODE, _CAM_MODULE_CODE,
                    _PARAMETER_VALUE, _CAM_FORM_CODE, _PARAMETER_TYPE, _PARAMETER_VALUE_TYPE, _DESCRIPTION, _CREATION_DATE, _CREATED_BY, _MODIFICATION_DATE, _MODIFIED_BY);
            }


            return 0;
        }
                
        //Update method            
        public void Update(ref string strMsg)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                CloudTemplateUsers_DAL oCloudTemplateUsers_DAL = new CloudTemplateUsers_DAL();
                // strMsg is passed by reference so the data layer can hand a message back to the
                // caller; on non-Oracle databases it stays as the caller passed it.
                oCloudTemplateUsers_DAL.Update(this._ID, _TEMPLATE_ID, _CAM_APP_ID, _CAM_SYSTEM_CODE, _CAM_MODULE_CODE, _PARAMETER_VALUE, _CAM_FORM_CODE, _PARAMETER_TYPE,
                    _PARAMETER_VALUE_TYPE, _DESCRIPTION, _CREATION_DATE, _CREATED_BY, _MODIFICATION_DATE, _MODIFIED_BY, ref strMsg);
            }

            return;
        }
        //Load by primary key
        public DataSet Load(int intProductPackageParamID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                CloudTemplateUsers_DAL oCloudTemplateUsers_DAL = new CloudTemplateUsers_DAL();
                // Each column value is written straight into its backing field through ref, so
                // after this call the properties reflect the loaded row as well as the returned
                // DataSet.
                return oCloudTemplateUsers_DAL.Load(this._ID, ref _TEMPLATE_ID, ref _CAM_APP_ID, ref _CAM_SYSTEM_CODE,
                    ref _CAM_MODULE_CODE, ref _PARAMETER_VALUE, ref _CAM_FORM_CODE, ref _PARAMETER_TYPE, ref _PARAMETER_VALUE_TYPE, ref _DESCRIPTION, ref _CREATION_DATE, ref _CREATED_BY, ref _MODIFICATION_DATE, ref _MODIFIED_BY);
            }

            // Non-Oracle databases get an empty DataSet and the fields are left untouched.
            return new DataSet();
        }
        public DataSet LoadAll()
        {
            // Unlike Insert, Update and Load, this calls the data layer without checking the
            // database type.
            CloudTemplateUsers_DAL oCloudTemplateUsers_DAL = new CloudTemplateUsers_DAL();
            return oCloudTemplateUsers_DAL.LoadAll();
        }
        public string Delete()
        {
            UtilitiesBLL.DBType dbtCurrentDBType = UtilitiesBLL.CurrentDBType;
            CloudTemplateUsers_DAL oCloudTemplateUsers_DAL = new CloudTemplateUsers_DAL();
            // Deletes by the current _ID and returns the data layer's string result; the database
            // type is not checked here either.
            return oCloudTemplateUsers_DAL.Delete(this._ID);
        }
    }
}
