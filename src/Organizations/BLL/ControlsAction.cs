/*
 * Routes every create, update, delete and lookup for control actions and domain-security entries
 * to a database-specific data-access class. Each method reads UtilitiesBLL.CurrentDBType and
 * builds a fresh Oracle or MySQL data-access object for that one call. The write methods send this
 * instance's private fields, so the matching properties must be set before the call. The Get
 * methods use only their parameters. When the database type is neither Oracle nor MySql, no
 * data-access object is created and a neutral value ("", 0 or an empty DataSet) comes back.
 */
using System;
using System.Data;
using JalvoTro.BLL; // for Utilities namespace

namespace Organizations.BLL
{
	/// <summary>
	/// A serializable holder for one control-action row. The attribute lets the runtime serialize
	/// every private field below; the public methods then pass chosen subsets of those fields to
	/// the data layer.
	/// </summary>
	[Serializable] 	
	public class ControlsAction
	{		
		#region Member Variables
		/// <summary>
		/// Only UpdateControlAction reads this key. Neither insert method writes the returned
		/// number back here, so a caller that inserts and then updates must set ID itself.
		/// </summary>
		private int _ID;
		private int _CONTROL_ID;
		private int _ACTION_TYPE;
		private int _CAM_DOM_ID;
		private int _CAM_APP_ID;
		private int _CAM_SMU_ID;
		/// <summary>
		/// Only DeleteDomainSecurity and InsertDomainSecurity send this value; the control-action
		/// methods ignore it.
		/// </summary>
		private int _NOT_ALLOWED_VALUE;
		private int _CRG_COM_ID;
		/// <summary>
		/// Any of these fields never set stay at the language defaults: 0 for int, null for string,
		/// DateTime.MinValue for DateTime. Those defaults go to the data layer unchanged.
		/// </summary>
		private string _CREATED_BY;
		private DateTime _CREATION_DATE;
		/// <summary>
		/// Only UpdateControlAction reads the modified-by pair. The insert methods and
		/// DeleteControlAction send the created-by pair instead.
		/// </summary>
		private string _MODIFIED_BY;
		private DateTime  _MODIFICATION_DATE;
		private int _CSR_GRP_ID;
		#endregion

        /// <summary>
        /// Removes a domain-security entry identified by domain, control, group and not-allowed
        /// value. The data layer's string result is returned as is.
        /// </summary>
        public string DeleteDomainSecurity()
        {
            // This check is repeated in every method, so the provider in force when each method is
            // called picks the data-access class. There is no cached choice.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Organizations.DAL.DataBase.ControlsAction_DAL ControlsAction_DAL = new Organizations.DAL.DataBase.ControlsAction_DAL();
                return ControlsAction_DAL.DeleteDomainSecurity(this._CAM_DOM_ID,this._CONTROL_ID,this._CSR_GRP_ID,this._NOT_ALLOWED_VALUE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                // The MySQL class for control actions is in the Securities.DAL.DataBase namespace,
                // not Organizations.DAL.DataBase. Signature changes have to be made in both
                // namespaces.
                Securities.DAL.DataBase.ControlsAction_DAL_MySQL ControlsAction_DAL_MySQL = new Securities.DAL.DataBase.ControlsAction_DAL_MySQL();
                return ControlsAction_DAL_MySQL.DeleteDomainSecurity(this._CAM_DOM_ID, this._CONTROL_ID, this._CSR_GRP_ID, this._NOT_ALLOWED_VALUE); ;
            }
            // Reached only for a database type other than Oracle or MySql; nothing is deleted.
            return "";
        }

        /// <summary>
        /// Deletes control actions keyed by company, control and group. Creator name and creation
        /// date are also passed, so both must hold the values the data layer expects.
        /// </summary>
        public string DeleteControlAction()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Organizations.DAL.DataBase.ControlsAction_DAL ControlsAction_DAL = new Organizations.DAL.DataBase.ControlsAction_DAL();
                // CREATION_DATE is read through its property here rather than the field, but the
                // getter returns _CREATION_DATE, so the value is the same.
                return ControlsAction_DAL.DeleteControlAction(this._CRG_COM_ID,this._CONTROL_ID,this._CSR_GRP_ID,this._CREATED_BY,this.CREATION_DATE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Securities.DAL.DataBase.ControlsAction_DAL_MySQL ControlsAction_DAL_MySQL = new Securities.DAL.DataBase.ControlsAction_DAL_MySQL();
                return ControlsAction_DAL_MySQL.DeleteControlAction(this._CRG_COM_ID, this._CONTROL_ID, this._CSR_GRP_ID, this._CREATED_BY, this.CREATION_DATE); 
            }
            return "";
        }
		#region Public Properties

		public string MODIFIED_BY
		{
			get
			{
				return _MODIFIED_BY;
			}
			set
			{
				_MODIFIED_BY = value;
			}
		}

		public DateTime MODIFICATION_DATE
		{
			get
			{
				return _MODIFICATION_DATE;
			}
			set
			{
				_MODIFICATION_DATE = value;
			}
		}
		public int ID
		{
			get {return _ID;}
			set {_ID = value;}
		}
		public int NOT_ALLOWED_VALUE
		{
			get {return _NOT_ALLOWED_VALUE;}
			set {_NOT_ALLOWED_VALUE = value;}
		}
		public int CAM_SMU_ID
		{
			get {return _CAM_SMU_ID;}
			set {_CAM_SMU_ID = value;}
		}
		public int CAM_APP_ID
		{
			get {return _CAM_APP_ID;}
			set {_CAM_APP_ID = value;}
		}
		public int CAM_DOM_ID
		{
			get {return _CAM_DOM_ID;}
			set {_CAM_DOM_ID = value;}
		}
		public int ACTION_TYPE
		{
			get {return _ACTION_TYPE;}
			set {_ACTION_TYPE = value;}
		}
		public int CONTROL_ID
		{
			get {return _CONTROL_ID;}
			set {_CONTROL_ID = value;}
		}
		public int CRG_COM_ID
		{
			get {return _CRG_COM_ID;}
			set {_CRG_COM_ID = value;}
		}
		public int CSR_GRP_ID
		{
			get {return _CSR_GRP_ID;}
			set {_CSR_GRP_ID = value;}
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
		#endregion

		#region Constructors
		/// <summary>
		/// All fields start at their defaults. Callers fill the needed properties before calling
		/// any instance method.
		/// </summary>
		public ControlsAction()
		{}
  
		#endregion

		#region Public Methods
        /// <summary>
        /// Inserts a domain-security entry from group, control, domain, application, not-allowed
        /// value and creator fields. ACTION_TYPE, CAM_SMU_ID and CRG_COM_ID are not sent. The
        /// integer from the data layer is returned without being stored.
        /// </summary>
        public int InsertDomainSecurity()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Organizations.DAL.DataBase.ControlsAction_DAL ControlsAction_DAL = new Organizations.DAL.DataBase.ControlsAction_DAL();
                return ControlsAction_DAL.InsertDomainSecurity(this._CSR_GRP_ID,this._CONTROL_ID,this._CAM_DOM_ID, this._CAM_APP_ID,this._NOT_ALLOWED_VALUE,this._CREATED_BY, this._CREATION_DATE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Securities.DAL.DataBase.ControlsAction_DAL_MySQL ControlsAction_DAL_MySQL = new Securities.DAL.DataBase.ControlsAction_DAL_MySQL();
                return ControlsAction_DAL_MySQL.InsertDomainSecurity(this._CSR_GRP_ID, this._CONTROL_ID, this._CAM_DOM_ID, this._CAM_APP_ID, this._NOT_ALLOWED_VALUE, this._CREATED_BY, this._CREATION_DATE); 
            }
            // A zero return here means no provider matched, not a database result.
            return 0;
        }

        /// <summary>
        /// Inserts a control action with every identifying field except ID and NOT_ALLOWED_VALUE,
        /// plus creator name and date.
        /// </summary>
        public int InsertControlAction()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Organizations.DAL.DataBase.ControlsAction_DAL ControlsAction_DAL = new Organizations.DAL.DataBase.ControlsAction_DAL();
                return ControlsAction_DAL.InsertControlAction(this._CSR_GRP_ID,this._CONTROL_ID,this._ACTION_TYPE,this._CAM_DOM_ID, this._CAM_APP_ID,this._CAM_SMU_ID,this._CRG_COM_ID,this._CREATED_BY, this._CREATION_DATE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Securities.DAL.DataBase.ControlsAction_DAL_MySQL ControlsAction_DAL_MySQL = new Securities.DAL.DataBase.ControlsAction_DAL_MySQL();
                return ControlsAction_DAL_MySQL.InsertControlAction(this._CSR_GRP_ID, this._CONTROL_ID, this._ACTION_TYPE, this._CAM_DOM_ID, this._CAM_APP_ID, this._CAM_SMU_ID, this._CRG_COM_ID, this._CREATED_BY, this._CREATION_DATE);
            }
            return 0;
        }

        /// <summary>
        /// Updates the row keyed by ID with the same field set as InsertControlAction, but sends
        /// MODIFIED_BY and MODIFICATION_DATE in place of the creator pair.
        /// </summary>
        public int UpdateControlAction()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Organizations.DAL.DataBase.ControlsAction_DAL ControlsAction_DAL = new Organizations.DAL.DataBase.ControlsAction_DAL();
                return ControlsAction_DAL.UpdateControlAction(this._ID,this._CSR_GRP_ID,this._CONTROL_ID,this._ACTION_TYPE,this._CAM_DOM_ID, this._CAM_APP_ID,this._CAM_SMU_ID,this._CRG_COM_ID, this._MODIFIED_BY,this._MODIFICATION_DATE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Securities.DAL.DataBase.ControlsAction_DAL_MySQL ControlsAction_DAL_MySQL = new Securities.DAL.DataBase.ControlsAction_DAL_MySQL();
                return ControlsAction_DAL_MySQL.UpdateControlAction(this._ID, this._CSR_GRP_ID, this._CONTROL_ID, this._ACTION_TYPE, this._CAM_DOM_ID, this._CAM_APP_ID, this._CAM_SMU_ID, this._CRG_COM_ID, this._MODIFIED_BY, this._MODIFICATION_DATE); 
            }
            return 0;
        }
				
		/// <summary>
		/// Reads no instance state, so any ControlsAction instance can serve the lookup. The
		/// application id is passed straight through.
		/// </summary>
		public DataSet GetSecurityDomains(int CAM_APP_ID)
		{
			if(UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				Organizations.DAL.DataBase.ControlsAction_DAL ControlsAction_DAL = new Organizations.DAL.DataBase.ControlsAction_DAL();
				return ControlsAction_DAL.GetSecurityDomains(CAM_APP_ID);
			}
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Securities.DAL.DataBase.ControlsAction_DAL_MySQL ControlsAction_DAL_MySQL = new Securities.DAL.DataBase.ControlsAction_DAL_MySQL();
                return ControlsAction_DAL_MySQL.GetSecurityDomains(CAM_APP_ID);
            }
			// This fallback DataSet contains no tables, unlike a query result.
			return new DataSet();
		}

        /// <summary>
        /// Looks up control actions for a company, group and form code. Arguments are forwarded in
        /// the same order to whichever provider is active.
        /// </summary>
        public DataSet GetControlActionsByFrmCode(int CRG_COM_ID, int CSR_GRP_ID, string FrmCode)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Organizations.DAL.DataBase.ControlsAction_DAL ControlsAction_DAL = new Organizations.DAL.DataBase.ControlsAction_DAL();
                return ControlsAction_DAL.GetControlActionsByFrmCode( CRG_COM_ID,  CSR_GRP_ID,  FrmCode);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Securities.DAL.DataBase.ControlsAction_DAL_MySQL ControlsAction_DAL_MySQL = new Securities.DAL.DataBase.ControlsAction_DAL_MySQL();
                return ControlsAction_DAL_MySQL.GetControlActionsByFrmCode( CRG_COM_ID,  CSR_GRP_ID,  FrmCode);
            }
            return new DataSet();
        }
		
		/// <summary>
		/// Same three keys as GetControlActionsByFrmCode, sent to a different data-layer query.
		/// Only the data layer decides how the two results differ.
		/// </summary>
		public DataSet GetControlsInForm(int CRG_COM_ID, int CSR_GRP_ID,string FrmCode)
		{
			if(UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				Organizations.DAL.DataBase.ControlsAction_DAL ControlsAction_DAL = new Organizations.DAL.DataBase.ControlsAction_DAL();
				return ControlsAction_DAL.GetControlsInForm(CRG_COM_ID,CSR_GRP_ID,FrmCode);
			}
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Securities.DAL.DataBase.ControlsAction_DAL_MySQL ControlsAction_DAL_MySQL = new Securities.DAL.DataBase.ControlsAction_DAL_MySQL();
                return ControlsAction_DAL_MySQL.GetControlsInForm(CRG_COM_ID, CSR_GRP_ID, FrmCode);
            }
			return new DataSet();
		}
		
		/// <summary>
		/// Takes a control id, group and domain. The control id is a parameter here, not the
		/// CONTROL_ID field.
		/// </summary>
		public DataSet GetNotAllowedDomainValues( int CSR_CONTROL_ID, int CSR_GRP_ID, int CAM_DOM_ID)
		{
			if(UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				Organizations.DAL.DataBase.ControlsAction_DAL ControlsAction_DAL = new Organizations.DAL.DataBase.ControlsAction_DAL();
				return ControlsAction_DAL.GetNotAllowedDomainValues(CSR_CONTROL_ID,CSR_GRP_ID,CAM_DOM_ID);
			}
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Securities.DAL.DataBase.ControlsAction_DAL_MySQL ControlsAction_DAL_MySQL = new Securities.DAL.DataBase.ControlsAction_DAL_MySQL();
                return ControlsAction_DAL_MySQL.GetNotAllowedDomainValues(CSR_CONTROL_ID, CSR_GRP_ID, CAM_DOM_ID);
            }
			return new DataSet();
		}
		
		/// <summary>
		/// Mirrors GetNotAllowedDomainValues with identical arguments, calling the data layer's
		/// allowed-values query instead.
		/// </summary>
		public DataSet GetAllowedDomainValues( int CSR_CONTROL_ID, int CSR_GRP_ID, int CAM_DOM_ID) 
		{
			if(UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				Organizations.DAL.DataBase.ControlsAction_DAL ControlsAction_DAL = new Organizations.DAL.DataBase.ControlsAction_DAL();
				return ControlsAction_DAL.GetAllowedDomainValues(CSR_CONTROL_ID,CSR_GRP_ID,CAM_DOM_ID);
			}
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Securities.DAL.DataBase.ControlsAction_DAL_MySQL ControlsAction_DAL_MySQL = new Securities.DAL.DataBase.ControlsAction_DAL_MySQL();
                return ControlsAction_DAL_MySQL.GetAllowedDomainValues(CSR_CONTROL_ID, CSR_GRP_ID, CAM_DOM_ID);
            }
			return new DataSet();
		}
		
		#endregion
	 }
}
