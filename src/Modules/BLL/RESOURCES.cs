/*
 * Wraps localized resource entries and routes each read or write to one of three data-access
 * classes according to UtilitiesBLL.CurrentDBType: RESOURCES_DAL for Oracle, RESOURCES_DAL_My_SQL
 * for MySql, and RESOURCES_DAL_SQL for anything else. The Oracle and MySQL paths pass the company
 * id, while the third path leaves it out of every call. Get and GetResourceDataSets return
 * collections instead of filling fields. getResources stores its keys and then calls Load, which
 * writes results back into the fields by reference. The fields are the shared state: each method
 * sends whatever the properties or earlier calls left in them.
 */
using System.Collections.Generic;
using Modules.DAL.DataBase;
using JalvoTro.BLL;
using System.Collections.Specialized;
/// <summary>
/// Summary description for RESOURCES
/// </summary>
namespace Modules.BLL
{
    public class RESOURCES
    {

        /// <summary>
        /// Of the resource fields, this is the only one Get sends; it goes along with culture,
        /// application and, on two paths, company.
        /// </summary>
        private string _RESOURCE_OBJECT;
        private string _RESOURCE_NAME;
        private string _RESOURCE_VALUE;
        private string _CULTURE_NAME;
        private int _CAM_APP_ID;
        /// <summary>
        /// A plain int, so it is 0 unless set through the property or getResources; the
        /// five-argument constructor does not set it.
        /// </summary>
        private int _CRG_COM_ID;

        /// <summary>
        /// Builds the ListDictionary from the object, culture, application and, for Oracle and
        /// MySQL, company fields; RESOURCE_NAME and RESOURCE_VALUE are not sent, so only those four
        /// need setting before the call.
        /// </summary>
        public ListDictionary Get()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                RESOURCES_DAL obj = new RESOURCES_DAL();
                return obj.Get(_RESOURCE_OBJECT, _CULTURE_NAME,_CAM_APP_ID,_CRG_COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                RESOURCES_DAL_My_SQL obj = new RESOURCES_DAL_My_SQL();
                return obj.Get(_RESOURCE_OBJECT, _CULTURE_NAME, _CAM_APP_ID, _CRG_COM_ID);
            }
            else
            {
                RESOURCES_DAL_SQL obj = new RESOURCES_DAL_SQL();
                return obj.Get(_RESOURCE_OBJECT, _CULTURE_NAME,_CAM_APP_ID);
            }
        }
        /// <summary>
        /// Takes its keys as arguments instead of reading the fields, so it works on an instance
        /// with no prior setup; the company argument is dropped on the third path.
        /// </summary>
        public List<string> GetResourceDataSets(int CAM_APP_ID, int COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                RESOURCES_DAL obj = new RESOURCES_DAL();
                return obj.GetResourceSets(CAM_APP_ID, COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                RESOURCES_DAL_My_SQL obj = new RESOURCES_DAL_My_SQL();
                return obj.GetResourceSets(CAM_APP_ID, COM_ID);
            }
            else
            {
                RESOURCES_DAL_SQL obj = new RESOURCES_DAL_SQL();
                return obj.GetResourceSets(CAM_APP_ID);
            }
        }
        //------------------
        //Properties
        //------------------
        public string RESOURCE_OBJECT
        {
            get { return _RESOURCE_OBJECT; }
            set { _RESOURCE_OBJECT = value; }
        }
        public string RESOURCE_NAME
        {
            get { return _RESOURCE_NAME; }

            set { _RESOURCE_NAME = value; }

        }
        public string RESOURCE_VALUE
        {
            get { return _RESOURCE_VALUE; }

            set { _RESOURCE_VALUE = value; }

        }
        public string CULTURE_NAME
        {
            get { return _CULTURE_NAME; }

            set { _CULTURE_NAME = value; }

        }
        public int CAM_APP_ID
        {
          get { return _CAM_APP_ID; }

          set { _CAM_APP_ID = value; }

        }
         
        public int CRG_COM_ID
        {
          get { return _CRG_COM_ID; }

          set { _CRG_COM_ID = value; }

        }
        //------------------
        //Empty Constructor
        //------------------
        public RESOURCES()
        {
        }

        /// <summary>
        /// Overwrites five fields, leaving RESOURCE_VALUE as it was, and then calls Load, so
        /// whatever the data layer writes back through Load's ref arguments replaces them.
        /// </summary>
        public void getResources(string RESOURCE_OBJECT, string RESOURCE_NAME, string CULTURE_NAME,int CAM_APP_ID,int CRG_COM_ID)
        {
            this._RESOURCE_OBJECT = RESOURCE_OBJECT;
            this._RESOURCE_NAME = RESOURCE_NAME;
            this._CULTURE_NAME = CULTURE_NAME;
            this._CAM_APP_ID = CAM_APP_ID;
            this._CRG_COM_ID = CRG_COM_ID;

            // Must follow the assignments, since Load passes these fields in as its inputs.
            this.Load();
        }


        //-----------------------
        //Fill-Parameter Constructors
        //-----------------------
        public RESOURCES(string RESOURCE_OBJECT, string RESOURCE_NAME, string RESOURCE_VALUE, string CULTURE_NAME,int CAM_APP_ID)
        {

            // Sets five fields but not _CRG_COM_ID, which stays 0 unless CRG_COM_ID is assigned
            // before Insert, Update or Delete run on the Oracle or MySQL path.
            this._RESOURCE_OBJECT = RESOURCE_OBJECT;
            this._RESOURCE_NAME = RESOURCE_NAME;
            this._CULTURE_NAME = CULTURE_NAME;
            this._RESOURCE_VALUE = RESOURCE_VALUE;
            this._CAM_APP_ID =CAM_APP_ID;



        }
        //-----------
        //Insert Method
        //-----------
        /// <summary>
        /// Insert
        /// </summary>
        public void Insert()
        {
            // Oracle and MySQL receive six values, the company id among them; the third branch
            // sends five.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                RESOURCES_DAL obj = new RESOURCES_DAL();
                obj.Insert(_RESOURCE_OBJECT, _RESOURCE_NAME, _RESOURCE_VALUE, _CULTURE_NAME,_CAM_APP_ID,_CRG_COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                RESOURCES_DAL_My_SQL obj = new RESOURCES_DAL_My_SQL();
                obj.Insert(_RESOURCE_OBJECT, _RESOURCE_NAME, _RESOURCE_VALUE, _CULTURE_NAME, _CAM_APP_ID, _CRG_COM_ID);
            }
            else
            {
                RESOURCES_DAL_SQL obj = new RESOURCES_DAL_SQL();
                obj.Insert(_RESOURCE_OBJECT, _RESOURCE_NAME, _RESOURCE_VALUE, _CULTURE_NAME,_CAM_APP_ID);
            }
        }



        //------------
        //Update Method
        //------------
        /// <summary>
        /// Update
        /// </summary>
        public void Update()
        {
            // Same three-way routing as Insert, sending RESOURCE_VALUE together with the key
            // fields.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                RESOURCES_DAL obj = new RESOURCES_DAL();
                obj.Update(_RESOURCE_OBJECT, _RESOURCE_NAME, _RESOURCE_VALUE, _CULTURE_NAME,_CAM_APP_ID,_CRG_COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                RESOURCES_DAL_My_SQL obj = new RESOURCES_DAL_My_SQL();
                obj.Update(_RESOURCE_OBJECT, _RESOURCE_NAME, _RESOURCE_VALUE, _CULTURE_NAME, _CAM_APP_ID, _CRG_COM_ID);
            }
            else
            {
                RESOURCES_DAL_SQL obj = new RESOURCES_DAL_SQL();
                obj.Update(_RESOURCE_OBJECT, _RESOURCE_NAME, _RESOURCE_VALUE, _CULTURE_NAME,_CAM_APP_ID);
            }
        }



        //------------
        //Delete Method
        //------------
        /// <summary>
        /// Delete
        /// </summary>
        public void Delete()
        {
            // Sends the key fields but not RESOURCE_VALUE.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                RESOURCES_DAL obj = new RESOURCES_DAL();
                obj.Delete(_RESOURCE_OBJECT, _RESOURCE_NAME, _CULTURE_NAME, _CAM_APP_ID, _CRG_COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                RESOURCES_DAL_My_SQL obj = new RESOURCES_DAL_My_SQL();
                obj.Delete(_RESOURCE_OBJECT, _RESOURCE_NAME, _CULTURE_NAME, _CAM_APP_ID, _CRG_COM_ID);
                
            }
            else
            {
                RESOURCES_DAL_SQL obj = new RESOURCES_DAL_SQL();
                obj.Delete(_RESOURCE_OBJECT, _RESOURCE_NAME, _CULTURE_NAME,_CAM_APP_ID);
            }
        }



        /// <summary>
        /// All arguments are ref, so the chosen data layer can overwrite each passed field in
        /// place; on the third path _CRG_COM_ID is not passed and keeps its current value.
        /// </summary>
        public void Load()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                RESOURCES_DAL obj = new RESOURCES_DAL();
                obj.Load(ref _RESOURCE_OBJECT, ref _RESOURCE_NAME, ref _RESOURCE_VALUE, ref _CULTURE_NAME, ref _CAM_APP_ID, ref _CRG_COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                RESOURCES_DAL_My_SQL obj = new RESOURCES_DAL_My_SQL();
                obj.Load(ref _RESOURCE_OBJECT, ref _RESOURCE_NAME, ref _RESOURCE_VALUE, ref _CULTURE_NAME, ref _CAM_APP_ID, ref _CRG_COM_ID);
            }
            else
            {
                RESOURCES_DAL_SQL obj = new RESOURCES_DAL_SQL();
                obj.Load(ref _RESOURCE_OBJECT, ref _RESOURCE_NAME, ref _RESOURCE_VALUE, ref _CULTURE_NAME, ref _CAM_APP_ID);
            }
        }









    }//end of class
}//end of namespace
