/*
 * Holds one menu entry as private fields and moves it to and from the database through a data
 * access class chosen on every call from UtilitiesBLL.CurrentDBType. Oracle and MySQL each have
 * their own class, and most methods send any other type to the SQL class. Load, Load_APP_MENU and
 * the two hierarchy queries pass the fields by reference, so keys set beforehand go in and the
 * data access call may overwrite any field it receives. Insert, Update and Delete send the current
 * field values, so callers set or load them first. The SQL branch passes fewer arguments in
 * several methods, so some fields are neither sent nor filled there.
 */
using System;
using System.Data;
using System.Web;
using System.Security.Cryptography;
using JalvoTro.BLL;
using Modules.BLL;


namespace Modules.BLL
{
    //	Class principal : Systeme
    
    public class SYSTEMS_MENUS
    {
        #region Variables privees
        /// <summary>
        /// Key that Load, Update and Delete send to the data access layer. Insert replaces it with
        /// the value the data access layer returns, and getSystemsMenu sets it from the single row
        /// it finds.
        /// </summary>
        private int _ID;
        private string _NAME;
        private string  _NAME2;
        private int  _MENU_ORDER;
        private int _MENU_TYPE;
        private string _URL;
        private int ? _CAM_SMU_ID;
        private int  _CAM_APP_ID;
        private string _CAM_SYS_CODE;
        private string _CAM_MOD_CODE;
        private string _CAM_FRM_CODE;
        /// <summary>
        /// Filled only by Load and the full constructor. Load_APP_MENU and the hierarchy queries do
        /// not pass it, so after those calls it keeps whatever value it had before.
        /// </summary>
        private int ?  _CAM_FRM_CL_ID;
        private string _HELP_PAGE_URL;
        /// <summary>
        /// Set from the company argument of the loaders and sent by Delete, Load, Insert and
        /// Update. Several SQL branches leave it out.
        /// </summary>
        private int ? _CRG_COM_ID;
        /// <summary>
        /// Filled only by Load on the Oracle and MySQL branches. Anywhere else it stays false on a
        /// new object or keeps its earlier value.
        /// </summary>
        private bool _SHOW_IN_MENU;
        /// <summary>
        /// Nothing in this class fills it from the database. Callers set it through the property,
        /// and only Update on the Oracle and MySQL branches sends it.
        /// </summary>
        private int ? _OLD_APP_ID;
         /// <summary>
         /// Assigned only by LOAD_SYSTEMS_MENUS_CONNECTED_BY, which passes it by reference, so the
         /// value may be replaced after that call.
         /// </summary>
         private string   _USERNAME ;
         /// <summary>
         /// Sent only by Insert on the Oracle and MySQL branches. The SQL branch does not pass it.
         /// </summary>
         private string  _CREATED_BY;
        #endregion

        #region Proprietes publiques

        public int ID { get { return _ID; } set { _ID = value; } }
        public string NAME { get { return _NAME; } set { _NAME = value; } }
        public string NAME2 { get { return _NAME2; } set { _NAME2 = value; } }
        public int MENU_ORDER { get { return _MENU_ORDER; } set { _MENU_ORDER = value; } }
        public int MENU_TYPE { get { return _MENU_TYPE; } set { _MENU_TYPE = value; } }
        public string URL { get { return _URL; } set { _URL = value; } }
        public int  ?  CAM_SMU_ID { get { return _CAM_SMU_ID; } set { _CAM_SMU_ID = value; } }
        public int CAM_APP_ID { get { return _CAM_APP_ID; } set { _CAM_APP_ID = value; } }
        public string CAM_SYS_CODE { get { return _CAM_SYS_CODE; } set { _CAM_SYS_CODE = value; } }
        public string CAM_MOD_CODE { get { return _CAM_MOD_CODE; } set { _CAM_MOD_CODE = value; } }
        public string CAM_FRM_CODE { get { return _CAM_FRM_CODE; } set { _CAM_FRM_CODE = value; } }
        public int ?  CAM_FRM_CL_ID { get { return _CAM_FRM_CL_ID; } set { _CAM_FRM_CL_ID = value; } }
        public string HELP_PAGE_URL { get { return _HELP_PAGE_URL; } set { _HELP_PAGE_URL = value; } }
        public int ?  CRG_COM_ID { get { return _CRG_COM_ID; } set { _CRG_COM_ID = value; } }
        public int? OLD_APP_ID { get { return _OLD_APP_ID; } set { _OLD_APP_ID = value; } }
        public string USERNAME
        {
            get { return _USERNAME; }
            set { _USERNAME = value; }
        }
        public string CREATED_BY
        {
            get { return _CREATED_BY; }
            set { _CREATED_BY = value; }
        }

        
        public bool SHOW_IN_MENU { get { return _SHOW_IN_MENU; } set { _SHOW_IN_MENU = value; } }
        #endregion

        #region Constructeur et destructeur

        /// <summary>
        /// Leaves every field at its default (0, null or false). Use the loaders or the properties
        /// before calling Insert, Update or Delete.
        /// </summary>
        public SYSTEMS_MENUS()
        { }


        /// <summary>
        /// Stores the application and company and then fills the fields through Load_APP_MENU. _ID
        /// is not set here, so whatever ID the object already holds goes in by reference.
        /// </summary>
        public void GetSystemMenus(int CAM_APP_ID, bool IsApplicationMenu, int COM_ID)
        {
            _CRG_COM_ID = COM_ID;
            _CAM_APP_ID = CAM_APP_ID;
            Load_APP_MENU();
        }
        /// <summary>
        /// The three keys are stored before Load because Load hands the fields to the data access
        /// layer by reference. Calling Load without them would send the previous or default values.
        /// </summary>
        public void GetSystemMenus(int ID,  int CAM_APP_ID, int? CompanyID)
        {
            _ID = ID;
            _CAM_APP_ID = CAM_APP_ID;
            _CRG_COM_ID = CompanyID;
            Load();
        }
        /// <summary>
        /// Queries menus matching the given type, codes and parent, then loads a full record only
        /// when exactly one row comes back. The iAppID and CRG_COM_ID arguments go to the query but
        /// are not stored in fields.
        /// </summary>
        public void getSystemsMenu(int iMenuType, int? iAppID, string strSystemCode, string strModuleCode, string strFromCode, int? ParentID,
                                    int? CRG_COM_ID, string userName)
        {
            DataSet objData = new DataSet();

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL();
                objData = objSysmenuDal.GetMenus(iMenuType, iAppID, strSystemCode, strModuleCode, strFromCode, ParentID, CRG_COM_ID, userName);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL();
                objData = objSysmenuDal.GetMenus(iMenuType, iAppID, strSystemCode, strModuleCode, strFromCode,
                                                 ParentID, CRG_COM_ID, userName);
            }
            else
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL();
                objData = objSysmenuDal.GetMenus(iMenuType, iAppID, strSystemCode, strModuleCode, strFromCode, ParentID, CRG_COM_ID);    
            }
            // Accepts only a row count of exactly 1. With 0 rows or with 2 or more rows, no field
            // changes, so callers cannot tell "no match" from "ambiguous" by looking at the
            // object.
            if (objData.Tables[0].Rows.Count > 0 && objData.Tables[0].Rows.Count < 2)
            {
                // Reads the first column of the first row as text, trims it and parses it. For
                // example, " 42 " becomes 42. Text that is not an integer makes Convert.ToInt32
                // throw a FormatException.
                _ID = Convert.ToInt32(objData.Tables[0].Rows[0][0].ToString().Trim());
                // Load runs with the new _ID but with whatever _CAM_APP_ID and _CRG_COM_ID the
                // object already held, because this method does not copy its own application and
                // company arguments into those fields.
                Load();
            }
            

        }

        /// <summary>
        /// Deletes using the current _ID, _CAM_APP_ID and _CRG_COM_ID and returns the data access
        /// layer's string unchanged. The SQL branch sends only the ID and the application.
        /// </summary>
        public string Delete()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL();
                return objSysmenuDal.Delete(_ID, _CAM_APP_ID, _CRG_COM_ID);               
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL();
                return objSysmenuDal.Delete(_ID, _CAM_APP_ID, _CRG_COM_ID);                
            }
            else
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL();
                return objSysmenuDal.Delete(_ID,_CAM_APP_ID);
            }
        }



        /// <summary>
        /// Fills the fields from the application menu query, with all fields passed by reference.
        /// _CAM_FRM_CL_ID and _SHOW_IN_MENU are not passed, so they keep their earlier values. The
        /// SQL branch also leaves out _CRG_COM_ID.
        /// </summary>
        public void Load_APP_MENU()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL();
                objSysmenuDal.Load_APP_MENU(ref _ID, ref _NAME, ref _NAME2, ref _MENU_ORDER, ref _MENU_TYPE, ref _URL, ref _CAM_SMU_ID, ref _CAM_APP_ID, ref _CAM_SYS_CODE, ref _CAM_MOD_CODE, ref _CAM_FRM_CODE, ref _HELP_PAGE_URL, ref _CRG_COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL();
                objSysmenuDal.Load_APP_MENU(ref _ID, ref _NAME, ref _NAME2, ref _MENU_ORDER, ref _MENU_TYPE, ref _URL,
                                            ref _CAM_SMU_ID, ref _CAM_APP_ID, ref _CAM_SYS_CODE, ref _CAM_MOD_CODE,
                                            ref _CAM_FRM_CODE, ref _HELP_PAGE_URL, ref _CRG_COM_ID);                
            }
            else
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL();
                objSysmenuDal.Load_APP_MENU(ref _ID, ref _NAME, ref _NAME2, ref _MENU_ORDER, ref _MENU_TYPE, ref _URL, ref _CAM_SMU_ID, ref _CAM_APP_ID, ref _CAM_SYS_CODE, ref _CAM_MOD_CODE, ref _CAM_FRM_CODE, ref _HELP_PAGE_URL);
            }
        }

        /// <summary>
        /// Reads and writes no fields and only forwards its arguments, so it can run on a fresh
        /// object. The SQL branch ignores COM_ID, so it receives only the two remaining keys.
        /// </summary>
        public int GetMaxOrder(int CAM_SMU_ID, int CAM_APP_ID, int? COM_ID)
        {
            // Each branch assigns this value, which is why it needs no initial value before the
            // return.
            int returnValue;
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL();
                returnValue = objSysmenuDal.GetMaxMenuOrder(CAM_SMU_ID, CAM_APP_ID, COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL();
                returnValue = objSysmenuDal.GetMaxMenuOrder(CAM_SMU_ID, CAM_APP_ID, COM_ID);
            }
            else
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL();
                returnValue = objSysmenuDal.GetMaxMenuOrder(CAM_SMU_ID, CAM_APP_ID);
            }
            return returnValue;            
        }

        /// <summary>
        /// Pure pass-through. Every branch hands all four out parameters to the data access call,
        /// which must assign them, and no field of this object is read or changed.
        /// </summary>
        public void GetMenusNavData(string UserName, int ApplicationID, int MenuID, out int SystemMenuID, out int ModuleMenuID, out int FormMenuID, out string PageURL)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            { 
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL();
                objSysmenuDal.GetMenuNavData(UserName, ApplicationID, MenuID, out SystemMenuID, out ModuleMenuID, out FormMenuID, out PageURL);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL();
                objSysmenuDal.GetMenuNavData(UserName, ApplicationID, MenuID, out SystemMenuID, out ModuleMenuID, out FormMenuID, out PageURL);                
            }
            else
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL();
                objSysmenuDal.GetMenuNavData(UserName, ApplicationID, MenuID, out SystemMenuID, out ModuleMenuID, out FormMenuID, out PageURL);
            }
        }

      // This fucnction returns the systems menus that are terminals from the reception to the parent menus 

        public DataSet LOAD_SYSTEMS_MENUS_CONNECTED_BY(int ID, int intAppID, int? intCRG_COM_ID, string userName)
        {

            // The keys are stored in fields first because the query takes the fields by reference.
            // The call both returns a DataSet and may overwrite this object's fields, _USERNAME
            // included.
            _ID = ID;
            _CAM_APP_ID = intAppID;
            _CRG_COM_ID = intCRG_COM_ID;
            _USERNAME = userName; 
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL();
                return objSysmenuDal.LOAD_SYSTEMS_MENUS_CONNECTED_BY(ref _ID, ref _NAME, ref _NAME2, ref _MENU_ORDER, ref _MENU_TYPE, ref _URL, ref _CAM_SMU_ID, ref _CAM_APP_ID, ref _CAM_SYS_CODE, ref _CAM_MOD_CODE, ref _CAM_FRM_CODE, ref _HELP_PAGE_URL, ref _USERNAME, ref _CRG_COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL();
                return objSysmenuDal.LOAD_SYSTEMS_MENUS_CONNECTED_BY(ref _ID, ref _NAME, ref _NAME2, ref _MENU_ORDER, ref _MENU_TYPE, ref _URL, ref _CAM_SMU_ID, ref _CAM_APP_ID, ref _CAM_SYS_CODE, ref _CAM_MOD_CODE, ref _CAM_FRM_CODE, ref _HELP_PAGE_URL, ref _USERNAME, ref _CRG_COM_ID);                
            }
            else
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL();
                return objSysmenuDal.LOAD_SYSTEMS_MENUS_CONNECTED_BY(ref _ID, ref _NAME, ref _NAME2, ref _MENU_ORDER, ref _MENU_TYPE,
                ref _URL, ref _CAM_SMU_ID, ref _CAM_APP_ID, ref _CAM_SYS_CODE, ref _CAM_MOD_CODE, ref _CAM_FRM_CODE, ref _HELP_PAGE_URL, ref _USERNAME, ref _CRG_COM_ID);
            }
           
        }

        // This fucnction returns the systems menus that are NOT terminal site from the reception to the parent menus 

        public DataSet LOAD_SYSTEMS_MENUS_CONNECTED_BY_PARENTS(int ID, int appID, int? companyId, int menuType)
        {

            // Stores the keys and the menu type in fields before the call, since they go in by
            // reference. _MENU_TYPE may therefore come back changed along with the other fields.
            _ID = ID;
            _CAM_APP_ID = appID;
            _CRG_COM_ID = companyId;
            _MENU_TYPE = menuType;
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {

                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL();
                // Unlike LOAD_SYSTEMS_MENUS_CONNECTED_BY, this query gets no user name. The same
                // DataSet return and by-reference fill apply.
                return objSysmenuDal.LOAD_SYSTEMS_MENUS_CONNECTED_BY_PARENTS(ref _ID, ref _NAME, ref _NAME2, ref _MENU_ORDER, ref _MENU_TYPE, ref _URL, ref _CAM_SMU_ID, ref _CAM_APP_ID, ref _CAM_SYS_CODE, ref _CAM_MOD_CODE, ref _CAM_FRM_CODE, ref _HELP_PAGE_URL, ref _CRG_COM_ID);
            }
            else
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL();
                return objSysmenuDal.LOAD_SYSTEMS_MENUS_CONNECTED_BY_PARENTS( ref _ID, ref _NAME, ref _NAME2, ref _MENU_ORDER, ref _MENU_TYPE, ref _URL, ref _CAM_SMU_ID, ref _CAM_APP_ID, ref _CAM_SYS_CODE, ref _CAM_MOD_CODE, ref _CAM_FRM_CODE, ref _HELP_PAGE_URL, ref _CRG_COM_ID);
            }
        }



        #endregion
        #region fonctions privees

        #endregion

        #region Constructeurs

        /// <summary>
        /// Sets only the thirteen given fields. _CRG_COM_ID, _CREATED_BY, _OLD_APP_ID and _USERNAME
        /// stay null and _SHOW_IN_MENU stays false, so set them through the properties before
        /// Insert or Update if they matter.
        /// </summary>
        public SYSTEMS_MENUS(int ID, string NAME, string NAME2, int MENU_ORDER, int MENU_TYPE, string URL, int ? CAM_SMU_ID, int CAM_APP_ID, string CAM_SYS_CODE, string CAM_MOD_CODE, string CAM_FRM_CODE, int ?  CAM_FRM_CL_ID, string HELP_PAGE_URL)
        {
            _ID = ID;
            _NAME = NAME;
            _NAME2 = NAME2;
            _MENU_ORDER = MENU_ORDER;
            _MENU_TYPE = MENU_TYPE;
            _URL = URL;
            _CAM_SMU_ID = CAM_SMU_ID;
            _CAM_APP_ID = CAM_APP_ID;
            _CAM_SYS_CODE = CAM_SYS_CODE;
            _CAM_MOD_CODE = CAM_MOD_CODE;
            _CAM_FRM_CODE = CAM_FRM_CODE;
            _CAM_FRM_CL_ID = CAM_FRM_CL_ID;
            _HELP_PAGE_URL = HELP_PAGE_URL;
        }

        #endregion

        #region fonctions publiques

        /// <summary>
        /// Sends every field to the data access layer and stores the returned ID in _ID. A later
        /// Update or Delete on the same object then uses the new ID. The SQL branch does not send
        /// _CREATED_BY.
        /// </summary>
        public int Insert()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL();
                _ID = objSysmenuDal.Insert(_ID, _NAME, _NAME2, _MENU_ORDER, _MENU_TYPE, _URL, _CAM_SMU_ID, _CAM_APP_ID, _CAM_SYS_CODE, _CAM_MOD_CODE, _CAM_FRM_CODE, _CAM_FRM_CL_ID, _HELP_PAGE_URL, _CRG_COM_ID, _CREATED_BY);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL();
                _ID = objSysmenuDal.Insert(_ID, _NAME, _NAME2, _MENU_ORDER, _MENU_TYPE, _URL, _CAM_SMU_ID, _CAM_APP_ID,
                                           _CAM_SYS_CODE, _CAM_MOD_CODE, _CAM_FRM_CODE, _CAM_FRM_CL_ID, _HELP_PAGE_URL,
                                           _CRG_COM_ID, _CREATED_BY);                
            }
            else
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL();
                _ID = objSysmenuDal.Insert(_ID, _NAME, _NAME2, _MENU_ORDER, _MENU_TYPE, _URL, _CAM_SMU_ID, _CAM_APP_ID, _CAM_SYS_CODE, _CAM_MOD_CODE, _CAM_FRM_CODE, _CAM_FRM_CL_ID, _HELP_PAGE_URL, _CRG_COM_ID);
            }

                // Returns the same value now held in _ID, which is whatever the chosen data access
                // class returned.
                return _ID;            

        }

        
        /// <summary>
        /// Sends the current field values, including _ID, and returns nothing, so failures surface
        /// only as exceptions from the data access layer. Only the Oracle and MySQL branches also
        /// send _OLD_APP_ID.
        /// </summary>
        public void Update()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL();
                objSysmenuDal.Update(_ID, _NAME, _NAME2, _MENU_ORDER, _MENU_TYPE, _URL, _CAM_SMU_ID, _CAM_APP_ID, _CAM_SYS_CODE, _CAM_MOD_CODE, _CAM_FRM_CODE, _CAM_FRM_CL_ID, _HELP_PAGE_URL, _CRG_COM_ID,_OLD_APP_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL();
                objSysmenuDal.Update(_ID, _NAME, _NAME2, _MENU_ORDER, _MENU_TYPE, _URL, _CAM_SMU_ID, _CAM_APP_ID,
                                     _CAM_SYS_CODE, _CAM_MOD_CODE, _CAM_FRM_CODE, _CAM_FRM_CL_ID, _HELP_PAGE_URL,
                                     _CRG_COM_ID, _OLD_APP_ID);                
            }
            else
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL();
                objSysmenuDal.Update(_ID, _NAME, _NAME2, _MENU_ORDER, _MENU_TYPE, _URL, _CAM_SMU_ID, _CAM_APP_ID, _CAM_SYS_CODE, _CAM_MOD_CODE, _CAM_FRM_CODE, _CAM_FRM_CL_ID, _HELP_PAGE_URL, _CRG_COM_ID);
            }
        }

        /// <summary>
        /// Requires _ID, _CAM_APP_ID and _CRG_COM_ID to be set first, since all fields go in by
        /// reference and may be overwritten. The SQL branch passes neither _SHOW_IN_MENU nor,
        /// therefore, a way to refresh it.
        /// </summary>
        public void Load()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL();
                objSysmenuDal.Load(ref _ID, ref _NAME, ref _NAME2, ref _MENU_ORDER, ref _MENU_TYPE, ref _URL, ref _CAM_SMU_ID, ref _CAM_APP_ID, ref _CAM_SYS_CODE, ref _CAM_MOD_CODE, ref _CAM_FRM_CODE, ref _CAM_FRM_CL_ID, ref _HELP_PAGE_URL, ref _CRG_COM_ID,ref _SHOW_IN_MENU);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_My_SQL();
                objSysmenuDal.Load(ref _ID, ref _NAME, ref _NAME2, ref _MENU_ORDER, ref _MENU_TYPE, ref _URL,
                                   ref _CAM_SMU_ID, ref _CAM_APP_ID, ref _CAM_SYS_CODE, ref _CAM_MOD_CODE,
                                   ref _CAM_FRM_CODE, ref _CAM_FRM_CL_ID, ref _HELP_PAGE_URL, ref _CRG_COM_ID,
                                   ref _SHOW_IN_MENU);                
            }
            else
            {
                Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL objSysmenuDal = new Modules.DAL.DataBase.SYSTEMS_MENUS_DAL_SQL();
                objSysmenuDal.Load(ref _ID, ref _NAME, ref _NAME2, ref _MENU_ORDER, ref _MENU_TYPE, ref _URL, ref _CAM_SMU_ID, ref _CAM_APP_ID, ref _CAM_SYS_CODE, ref _CAM_MOD_CODE, ref _CAM_FRM_CODE, ref _CAM_FRM_CL_ID, ref _HELP_PAGE_URL, ref _CRG_COM_ID);
            }
        }
        #endregion
    }
}
