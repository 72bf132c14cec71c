/*
 * Manages which menu items are assigned to a company, by routing every call to an Oracle or MySQL
 * data-access class chosen from UtilitiesBLL.CurrentDBType at call time. A menu item is keyed by
 * company, application, system code, module code, form code and an optional form control id. The
 * instance fields carry those keys for Insert, Delete and ChangeOrder, so they must be filled
 * beforehand. The Get methods come in Available/Assigned pairs that move down the same hierarchy:
 * each level adds one more key, from applications to systems, modules, forms and controls. An
 * unknown database type makes every method return "", 0 or an empty DataSet without touching a
 * database.
 */
using System;
using System.Data;
using JalvoTro.BLL; // for Utilities namespace


namespace Organizations.BLL
{
	/// <summary>
	/// A serializable holder for one company menu entry. Both provider branches use data-access
	/// classes from the Organizations.DAL.DataBase namespace.
	/// </summary>
	[Serializable] 	
	public class Companies_Menu
	{		
		#region Member Variables
		private int _ID;
		/// <summary>
		/// Nullable, so an entry can leave the application id unset. A null value is passed to the
		/// data layer as is.
		/// </summary>
		private Nullable<int> _CAM_APP_ID;
		private string _CAM_SYS_CODE;
		private string _CAM_MOD_CODE;
		private string _CAM_FRM_CODE;
		/// <summary>
		/// Also nullable. Only Delete and Insert send it; ChangeOrder does not.
		/// </summary>
		private Nullable<int> _CAM_FRM_CL_ID;
		private int _CRG_COM_ID;
		private string _CREATED_BY;
		private DateTime _CREATION_DATE;
		/// <summary>
		/// Read only by ChangeOrder. Its meaning is defined by the data layer's ChangeOrder, not
		/// here.
		/// </summary>
		private int _DIRECTION;
		#endregion

		/// <summary>
		/// Deletes the entry that matches all six key fields, including any null nullable ones, and
		/// returns the data layer's string unchanged.
		/// </summary>
		public string Delete()
		{
			if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				Organizations.DAL.DataBase.COMPANIES_Menu_DAL COMPANIES_Menu_DAL = new Organizations.DAL.DataBase.COMPANIES_Menu_DAL();
				return COMPANIES_Menu_DAL.Delete(this._CRG_COM_ID, this._CAM_APP_ID,this._CAM_SYS_CODE,this._CAM_MOD_CODE,this._CAM_FRM_CODE,this._CAM_FRM_CL_ID);
			}
			else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
			{
				Organizations.DAL.DataBase.COMPANIES_Menu_DAL_My_SQL COMPANIES_Menu_DAL_MySQL = new Organizations.DAL.DataBase.COMPANIES_Menu_DAL_My_SQL();
				return COMPANIES_Menu_DAL_MySQL.Delete(this._CRG_COM_ID, this._CAM_APP_ID, this._CAM_SYS_CODE, this._CAM_MOD_CODE, this._CAM_FRM_CODE, this._CAM_FRM_CL_ID); ;
			}
            // Only for an unrecognized database type; no delete happens.
            return "";
		}
		
	
		#region Public Properties		
		public int ID
		{
			get {return _ID;}
			set {_ID = value;}
		}
		public int CRG_COM_ID
		{
			get {return _CRG_COM_ID;}
			set {_CRG_COM_ID = value;}
		}
        
        public int DIRECTION
        {
            get { return _DIRECTION; }
            set { _DIRECTION = value; }
        }
        public string CREATED_BY
		{
			get
			{
				return _CREATED_BY;
			}
			set
			{
				_CREATED_BY = value;
			}
		}

		public DateTime CREATION_DATE
		{
			get
			{
				return _CREATION_DATE;
			}
			set
			{
				_CREATION_DATE = value;
			}
		}

		public string CAM_SYS_CODE
		{
			get
			{
				return _CAM_SYS_CODE;
			}
			set
			{
				_CAM_SYS_CODE = value;
			}
		}

		public string CAM_MOD_CODE
		{
			get
			{
				return _CAM_MOD_CODE;
			}
			set
			{
				_CAM_MOD_CODE = value;
			}
		}

        public Nullable<int> CAM_APP_ID
        {
            get
            {
                return _CAM_APP_ID;
            }
            set
            {
                _CAM_APP_ID = value;
            }
        }

		public string CAM_FRM_CODE
		{
			get
			{
				return _CAM_FRM_CODE;
			}
			set
			{
				_CAM_FRM_CODE = value;
			}
		}
        public Nullable<int> CAM_FRM_CL_ID
        {
            get
            {
                return _CAM_FRM_CL_ID;
            }
            set
            {
                _CAM_FRM_CL_ID = value;
            }
        }
		#endregion

		#region Constructors
		public Companies_Menu()
		{}
  
		#endregion

		#region Public Methods
		/// <summary>
		/// Inserts the entry and keeps the returned id. The current _ID is passed in as well, then
		/// overwritten: if _ID is 0 and the data layer returns 57, both ID and the return value
		/// become 57.
		/// </summary>
		public int Insert()
		{
			if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				Organizations.DAL.DataBase.COMPANIES_Menu_DAL COMPANIES_Menu_DAL = new Organizations.DAL.DataBase.COMPANIES_Menu_DAL();
				return _ID = COMPANIES_Menu_DAL.Insert(this._ID,this._CRG_COM_ID, this._CAM_APP_ID,this._CAM_SYS_CODE,this._CAM_MOD_CODE,this._CAM_FRM_CODE,this._CAM_FRM_CL_ID, this._CREATED_BY, this._CREATION_DATE);
			}
			else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
			{
				Organizations.DAL.DataBase.COMPANIES_Menu_DAL_My_SQL COMPANIES_Menu_DAL_MySQL = new Organizations.DAL.DataBase.COMPANIES_Menu_DAL_My_SQL();
				return _ID = COMPANIES_Menu_DAL_MySQL.Insert(this._ID, this._CRG_COM_ID, this._CAM_APP_ID, this._CAM_SYS_CODE, this._CAM_MOD_CODE, this._CAM_FRM_CODE, this._CAM_FRM_CL_ID, this._CREATED_BY, this._CREATION_DATE); 
			}
			// In the fallback path _ID keeps its previous value, and the 0 returned does not come
			// from any database.
			return 0;
		}

		/// <summary>
		/// Reorders the entry keyed by company, application and system/module/form codes, using
		/// DIRECTION. The form control id is not part of this key.
		/// </summary>
		public string ChangeOrder()
		{
			if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				Organizations.DAL.DataBase.COMPANIES_Menu_DAL COMPANIES_Menu_DAL = new Organizations.DAL.DataBase.COMPANIES_Menu_DAL();
				return COMPANIES_Menu_DAL.ChangeOrder(this._CRG_COM_ID, this._CAM_APP_ID,this._CAM_SYS_CODE,this._CAM_MOD_CODE,this._CAM_FRM_CODE,this._DIRECTION);
			}
			else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
			{
				Organizations.DAL.DataBase.COMPANIES_Menu_DAL_My_SQL COMPANIES_Menu_DAL_MySQL = new Organizations.DAL.DataBase.COMPANIES_Menu_DAL_My_SQL();
				return COMPANIES_Menu_DAL_MySQL.ChangeOrder(this._CRG_COM_ID, this._CAM_APP_ID, this._CAM_SYS_CODE, this._CAM_MOD_CODE, this._CAM_FRM_CODE, this._DIRECTION); ;
			}
            return "";
		}

		/// <summary>
		/// First level of the Available/Assigned pairs. Reads no instance fields, so only CompanyID
		/// matters.
		/// </summary>
		public DataSet GetAvailableApplications(int CompanyID)
		{
			if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				Organizations.DAL.DataBase.COMPANIES_Menu_DAL COMPANIES_Menu_DAL = new Organizations.DAL.DataBase.COMPANIES_Menu_DAL();
				return COMPANIES_Menu_DAL.GetAvailableApplications(CompanyID);
			}
			else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
			{
				Organizations.DAL.DataBase.COMPANIES_Menu_DAL_My_SQL COMPANIES_Menu_DAL_MySQL = new Organizations.DAL.DataBase.COMPANIES_Menu_DAL_My_SQL();
				return COMPANIES_Menu_DAL_MySQL.GetAvailableApplications(CompanyID); ;
			}
			// Empty DataSet with no tables, returned only when no provider matched.
			return new DataSet();			
		}

		/// <summary>
		/// Assigned counterpart of GetAvailableApplications, with the same single key.
		/// </summary>
		public DataSet GetAssignedApplications(int CompanyID)
		{
			if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				Organizations.DAL.DataBase.COMPANIES_Menu_DAL COMPANIES_Menu_DAL = new Organizations.DAL.DataBase.COMPANIES_Menu_DAL();
				return COMPANIES_Menu_DAL.GetAssignedApplications(CompanyID);
			}
			else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
			{
				Organizations.DAL.DataBase.COMPANIES_Menu_DAL_My_SQL COMPANIES_Menu_DAL_MySQL = new Organizations.DAL.DataBase.COMPANIES_Menu_DAL_My_SQL();
				return COMPANIES_Menu_DAL_MySQL.GetAssignedApplications(CompanyID); ;
			}
			return new DataSet();		
		}

		/// <summary>
		/// Second level: narrows to one application of the company.
		/// </summary>
		public DataSet GetAvailableSystems(int CompanyID,int ApplicationID)
		{
			if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				Organizations.DAL.DataBase.COMPANIES_Menu_DAL COMPANIES_Menu_DAL = new Organizations.DAL.DataBase.COMPANIES_Menu_DAL();
				return COMPANIES_Menu_DAL.GetAvailableSystems(CompanyID, ApplicationID);
			}
			else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
			{
				Organizations.DAL.DataBase.COMPANIES_Menu_DAL_My_SQL COMPANIES_Menu_DAL_MySQL = new Organizations.DAL.DataBase.COMPANIES_Menu_DAL_My_SQL();
				return COMPANIES_Menu_DAL_MySQL.GetAvailableSystems(CompanyID, ApplicationID); ;
			}
			return new DataSet();		
		}

		/// <summary>
		/// Assigned counterpart of GetAvailableSystems, with the same company and application keys.
		/// </summary>
		public DataSet GetAssignedSystems(int CompanyID, int ApplicationID)
		{
			if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				Organizations.DAL.DataBase.COMPANIES_Menu_DAL COMPANIES_Menu_DAL = new Organizations.DAL.DataBase.COMPANIES_Menu_DAL();
				return COMPANIES_Menu_DAL.GetAssignedSystems(CompanyID, ApplicationID);
			}
			else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
			{
				Organizations.DAL.DataBase.COMPANIES_Menu_DAL_My_SQL COMPANIES_Menu_DAL_MySQL = new Organizations.DAL.DataBase.COMPANIES_Menu_DAL_My_SQL();
				return COMPANIES_Menu_DAL_MySQL.GetAssignedSystems(CompanyID, ApplicationID); ;
			}
			return new DataSet();		
		}
		

		/// <summary>
		/// Third level: adds the system code to the company and application.
		/// </summary>
		public DataSet GetAvailableModules(int CompanyID,int ApplicationID,string SysCode)
		{
			if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				Organizations.DAL.DataBase.COMPANIES_Menu_DAL COMPANIES_Menu_DAL = new Organizations.DAL.DataBase.COMPANIES_Menu_DAL();
				return COMPANIES_Menu_DAL.GetAvailableModules(CompanyID,ApplicationID, SysCode);
			}
			else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
			{
				Organizations.DAL.DataBase.COMPANIES_Menu_DAL_My_SQL COMPANIES_Menu_DAL_MySQL = new Organizations.DAL.DataBase.COMPANIES_Menu_DAL_My_SQL();
				return COMPANIES_Menu_DAL_MySQL.GetAvailableModules(CompanyID, ApplicationID, SysCode); ;
			}
			return new DataSet();	
		}

		/// <summary>
		/// Assigned counterpart of GetAvailableModules, with the same three keys.
		/// </summary>
		public DataSet GetAssignedModules(int CompanyID, int ApplicationID, string SysCode)
		{
			if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				Organizations.DAL.DataBase.COMPANIES_Menu_DAL COMPANIES_Menu_DAL = new Organizations.DAL.DataBase.COMPANIES_Menu_DAL();
				return COMPANIES_Menu_DAL.GetAssignedModules(CompanyID, ApplicationID, SysCode);
			}
			else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
			{
				Organizations.DAL.DataBase.COMPANIES_Menu_DAL_My_SQL COMPANIES_Menu_DAL_MySQL = new Organizations.DAL.DataBase.COMPANIES_Menu_DAL_My_SQL();
				return COMPANIES_Menu_DAL_MySQL.GetAssignedModules(CompanyID, ApplicationID, SysCode); ;
			}
			return new DataSet();
		}
		
		/// <summary>
		/// Fourth level: adds the module code beneath the chosen system.
		/// </summary>
		public DataSet GetAvailableForms(int CompanyID, int ApplicationID, string SysCode,string ModCode)
		{
			if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				Organizations.DAL.DataBase.COMPANIES_Menu_DAL COMPANIES_Menu_DAL = new Organizations.DAL.DataBase.COMPANIES_Menu_DAL();
				return COMPANIES_Menu_DAL.GetAvailableForms(CompanyID, ApplicationID, SysCode, ModCode);
			}
			else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
			{
				Organizations.DAL.DataBase.COMPANIES_Menu_DAL_My_SQL COMPANIES_Menu_DAL_MySQL = new Organizations.DAL.DataBase.COMPANIES_Menu_DAL_My_SQL();
				return COMPANIES_Menu_DAL_MySQL.GetAvailableForms(CompanyID, ApplicationID, SysCode, ModCode); ;
			}
			return new DataSet();
		}

		/// <summary>
		/// Assigned counterpart of GetAvailableForms, with the same four keys.
		/// </summary>
		public DataSet GetAssignedForms(int CompanyID, int ApplicationID, string SysCode, string ModCode)
		{
			if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				Organizations.DAL.DataBase.COMPANIES_Menu_DAL COMPANIES_Menu_DAL = new Organizations.DAL.DataBase.COMPANIES_Menu_DAL();
				return COMPANIES_Menu_DAL.GetAssignedForms(CompanyID, ApplicationID, SysCode, ModCode);
			}
			else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
			{
				Organizations.DAL.DataBase.COMPANIES_Menu_DAL_My_SQL COMPANIES_Menu_DAL_MySQL = new Organizations.DAL.DataBase.COMPANIES_Menu_DAL_My_SQL();
				return COMPANIES_Menu_DAL_MySQL.GetAssignedForms(CompanyID, ApplicationID, SysCode, ModCode); ;
			}
			return new DataSet();
		}
		

      /// <summary>
      /// Deepest level: adds a form code, so all five keys must be filled to list a form's
      /// available controls.
      /// </summary>
      public DataSet GetAvailableControl(int CompanyID, int ApplicationID, string SysCode, string ModCode, string FrmCode)
      {
          if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
          {
              Organizations.DAL.DataBase.COMPANIES_Menu_DAL COMPANIES_Menu_DAL = new Organizations.DAL.DataBase.COMPANIES_Menu_DAL();
              return COMPANIES_Menu_DAL.GetAvailableControl(CompanyID, ApplicationID, SysCode, ModCode,FrmCode);
          }
          else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
          {
              Organizations.DAL.DataBase.COMPANIES_Menu_DAL_My_SQL COMPANIES_Menu_DAL_MySQL = new Organizations.DAL.DataBase.COMPANIES_Menu_DAL_My_SQL();
              return COMPANIES_Menu_DAL_MySQL.GetAvailableControl(CompanyID, ApplicationID, SysCode, ModCode, FrmCode); ;
          }
          return new DataSet();
      }

      /// <summary>
      /// Assigned counterpart of GetAvailableControl, with the same five keys in the same order.
      /// </summary>
      public DataSet GetAssignedControl(int CompanyID, int ApplicationID, string SysCode, string ModCode, string FrmCode)
      {
          if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
          {
              Organizations.DAL.DataBase.COMPANIES_Menu_DAL COMPANIES_Menu_DAL = new Organizations.DAL.DataBase.COMPANIES_Menu_DAL();
              return COMPANIES_Menu_DAL.GetAssignedControl(CompanyID, ApplicationID, SysCode, ModCode, FrmCode);
          }
          else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
          {
              Organizations.DAL.DataBase.COMPANIES_Menu_DAL_My_SQL COMPANIES_Menu_DAL_MySQL = new Organizations.DAL.DataBase.COMPANIES_Menu_DAL_My_SQL();
              return COMPANIES_Menu_DAL_MySQL.GetAssignedControl(CompanyID, ApplicationID, SysCode, ModCode, FrmCode); ;
          }
          return new DataSet();
      }
		#endregion

	}
}
