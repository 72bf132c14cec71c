/*
 * Wraps one application record, and lists of them, over a data layer chosen on each call from
 * UtilitiesBLL.CurrentDBType: Oracle, MySQL, or otherwise the SQL Server classes. APPLICATIONS
 * keeps the record's values in private fields. Insert, Update, Delete and Load each build a fresh
 * DAL object and pass those fields through, and Load writes results back by ref.
 * APPLICATIONS_Collection fills itself from an IDataReader returned by the DAL, turning each row
 * into an APPLICATIONS instance and closing the reader afterward. The SQL Server branches often
 * pass fewer values than the Oracle and MySQL ones, so some fields are neither saved nor loaded on
 * that provider.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Modules.DAL.DataBase;
using Organizations.DAL.DataBase;
using JalvoTro.BLL;
using JalvoTro.DAL;


namespace Modules.BLL
{
    public class APPLICATIONS
    {
        private int _ID;
        private string _NAME;
        private string _NAME2;
        private string _SHORT_NAME;
        /// <summary>
        /// Nullable so that a missing CAM_APP_ID in a reader row can be kept as null rather than 0
        /// when the collection builds items.
        /// </summary>
        private int?  _CAM_APP_ID;
        private int?  _Order;
        /// <summary>
        /// Set through the ModifiedBy property and sent only by Update; Insert sends _CreatedBy
        /// instead.
        /// </summary>
        private string _ModifyBy;
        private DateTime _ModificationDate;
        private string _CreatedBy;
        private DateTime _CreationDate;
        private int _Com_ID;
        /// <summary>
        /// Deletes by _ID alone, so ID must be set first. The method returns whatever string the
        /// chosen DAL's Delete produces and does not interpret it.
        /// </summary>
        public string Delete()
        {
            // Creating An Instance Of Business Object According To Database Provider
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                APPLICATIONS_DAL DataAccess = new APPLICATIONS_DAL();
                return DataAccess.Delete(_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                APPLICATIONS_DAL_My_SQL DataAccess = new APPLICATIONS_DAL_My_SQL();
                return DataAccess.Delete(_ID);
            }
            else
            {
                APPLICATIONS_DAL_SQL DataAccess = new APPLICATIONS_DAL_SQL();
                return DataAccess.Delete(_ID);
            }
        }
        #region Public Properties

        public int ID
        {
            set { _ID = value; }
            get { return _ID; }
        }
        public string NAME
        {
            set { _NAME = value; }
            get { return _NAME; }
        }
        public string NAME2
        {
            set { _NAME2 = value; }
            get { return _NAME2; }
        }
        public string SHORT_NAME
        {
            set { _SHORT_NAME = value; }
            get { return _SHORT_NAME; }
        }
        public int? CAM_APP_ID
        {
            set { _CAM_APP_ID = value; }
            get { return _CAM_APP_ID; }
        }

        public int? Order
        {
            set { _Order = value; }
            get { return _Order; }
        }
        public string CreatedBy
        {
            set { _CreatedBy = value; }
            get { return _CreatedBy; }
        }
        public string ModifiedBy
        {
            set { _ModifyBy = value; }
            get { return _ModifyBy; }
        }
        /// <summary>
        /// The lower-case name stays as it is; it sets the _ModificationDate value that Update
        /// sends on Oracle and MySQL.
        /// </summary>
        public DateTime modificationDate
        {
            set { _ModificationDate = value; }
            get { return _ModificationDate; }
        }
        public DateTime CreationDate
        {
            set { _CreationDate = value; }
            get { return _CreationDate; }
        }
        public int Com_ID
        {
            set { _Com_ID = value; }
            get { return _Com_ID; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every field at its default: ID 0, dates DateTime.MinValue, nullables null. Set
        /// the properties or call getApplicationByID before saving.
        /// </summary>
        public APPLICATIONS()
		{
		}
        /// <summary>
        /// Sits among the constructors but is an instance method. It stores the ID and then calls
        /// Load, which fills the other fields from the database through ref parameters.
        /// </summary>
        public void getApplicationByID(int ID)
        {		
            // Initialize Values
            _ID=ID;

            // Get Application Data
            Load();
        }

        /// <summary>
        /// Used by FillListGetAvailable. CAM_APP_ID and Order stay null, and both dates stay at
        /// DateTime.MinValue.
        /// </summary>
        public APPLICATIONS(int ID, string NAME, string NAME2, string SHORT_NAME)  
        {		
            // Initialize Values
            _ID=ID;
            _NAME=NAME;
            _NAME2=NAME2;
            _SHORT_NAME=SHORT_NAME;
        }
        /// <summary>
        /// Used by FillList for each reader row. Order stays null because FillList reads no order
        /// value.
        /// </summary>
        public APPLICATIONS(int ID, string NAME, string NAME2, string SHORT_NAME,int? CAM_APP_ID)
        {
            // Initialize Values
            _ID = ID;
            _NAME = NAME;
            _NAME2 = NAME2;
            _SHORT_NAME = SHORT_NAME;
            _CAM_APP_ID = CAM_APP_ID;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Stores the ID the DAL returns in _ID as well as returning it, so a later Update or
        /// Delete on the same object uses that ID.
        /// </summary>
        public int Insert()
        {
            // Creating An Instance Of Business Object According To Database Provider
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                APPLICATIONS_DAL DataAccess = new APPLICATIONS_DAL();
                    // Oracle and MySQL also receive Order, CreatedBy, CreationDate and Com_ID. If
                    // those are unset, the date goes as DateTime.MinValue and Com_ID as 0.
                    _ID = DataAccess.Insert(_ID, _NAME, _NAME2, _SHORT_NAME, _CAM_APP_ID, _Order, _CreatedBy, _CreationDate,_Com_ID);
                    return _ID;
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                APPLICATIONS_DAL_My_SQL DataAccess = new APPLICATIONS_DAL_My_SQL();
                _ID = DataAccess.Insert(_ID, _NAME, _NAME2, _SHORT_NAME, _CAM_APP_ID, _Order, _CreatedBy, _CreationDate, _Com_ID);
                return _ID;
            }
            else
            {
                APPLICATIONS_DAL_SQL DataAccess = new APPLICATIONS_DAL_SQL();
                // The SQL Server call takes only ID, the three names and CAM_APP_ID, so Order,
                // CreatedBy, CreationDate and Com_ID are not sent on this provider.
                _ID = DataAccess.Insert(_ID, _NAME, _NAME2, _SHORT_NAME, _CAM_APP_ID);
                return _ID;
            }
               
        }

        /// <summary>
        /// Sends the current field values for the row identified by _ID. Nothing is returned to the
        /// caller.
        /// </summary>
        public void Update()
        {
            // Creating An Instance Of Business Object According To Database Provider
           if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                APPLICATIONS_DAL DataAccess = new APPLICATIONS_DAL();
                    DataAccess.Update(_ID, _NAME, _NAME2, _SHORT_NAME, _CAM_APP_ID, _Order, _ModifyBy, _ModificationDate, _Com_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                APPLICATIONS_DAL_My_SQL DataAccess = new APPLICATIONS_DAL_My_SQL();
                DataAccess.Update(_ID, _NAME, _NAME2, _SHORT_NAME, _CAM_APP_ID, _Order, _ModifyBy, _ModificationDate, _Com_ID);
            }
            else
            {
                APPLICATIONS_DAL_SQL DataAccess = new APPLICATIONS_DAL_SQL();
                // As with Insert, the SQL Server Update omits Order, ModifiedBy, ModificationDate
                // and Com_ID.
                DataAccess.Update(_ID, _NAME, _NAME2, _SHORT_NAME, _CAM_APP_ID);
            }
	    }
        //---------------------------------------------------------------
        public void Load()
        {
            // Creating An Instance Of Business Object According To Database Provider
             if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                // Load passes the current fields by ref, so the DAL receives _ID and may overwrite
                // each passed field in place. getApplicationByID depends on this to populate the
                // object.
                APPLICATIONS_DAL DataAccess = new APPLICATIONS_DAL();
                DataAccess.Load(ref _ID, ref _NAME, ref _NAME2, ref _SHORT_NAME, ref _CAM_APP_ID, ref _Order);
            }
            else if(UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                APPLICATIONS_DAL_My_SQL DataAccess = new APPLICATIONS_DAL_My_SQL();
                DataAccess.Load(ref _ID, ref _NAME, ref _NAME2, ref _SHORT_NAME, ref _CAM_APP_ID, ref _Order);
            }
            else
            {
                APPLICATIONS_DAL_SQL DataAccess = new APPLICATIONS_DAL_SQL();
                  // The SQL Server Load has no _Order argument, so Order keeps its earlier value
                  // on this provider.
                  DataAccess.Load(ref _ID, ref _NAME, ref _NAME2, ref _SHORT_NAME, ref _CAM_APP_ID);
            }
        }
        #endregion
    }

    /// <summary>
    /// A List of APPLICATIONS whose constructors query the database at once. Every fill path clears
    /// the list first, so a later getApplications call replaces the contents rather than appending
    /// to them.
    /// </summary>
    public class APPLICATIONS_Collection : List<APPLICATIONS>
    {
        /// <summary>
        /// RealApplications chooses between the DAL's real-application query and its
        /// authorized-application query for UserName. COM_ID is passed on Oracle and MySQL but not
        /// on SQL Server.
        /// </summary>
        public void getApplications(string UserName,bool RealApplications,int COM_ID)
        {
            // Creating An Instance Of Business Object According To Database Provider
             if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                APPLICATIONS_DAL DataAccess = new APPLICATIONS_DAL();
                if (RealApplications)
                {
                    this.FillList(DataAccess.LOAD_AUTHORIZED_REAL_APPL(UserName, COM_ID));
                }
                else
                {
                    this.FillList(DataAccess.LOAD_AUTHORIZED_APPL(UserName,COM_ID));
                }
            }
            else if(UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                APPLICATIONS_DAL_My_SQL DataAccess = new APPLICATIONS_DAL_My_SQL();
                if (RealApplications)
                {
                    this.FillList(DataAccess.LOAD_AUTHORIZED_REAL_APPL(UserName,COM_ID));
                }
                else
                {
                    this.FillList(DataAccess.LOAD_AUTHORIZED_APPL(UserName,COM_ID));
                }
            }
            else
            {
                APPLICATIONS_DAL_SQL DataAccess = new APPLICATIONS_DAL_SQL();
                if (RealApplications)
                {
                            this.FillList(DataAccess.LOAD_AUTHORIZED_REAL_APPL(UserName));
                }
                else
                {
                            this.FillList(DataAccess.LOAD_AUTHORIZED_APPL(UserName));
             }
            }
        }
        /// <summary>
        /// Fills at construction with the authorized applications for UserName. Unlike
        /// getApplications, it passes the nullable CRG_COM_ID to all three providers.
        /// </summary>
        public APPLICATIONS_Collection(string UserName, int? CRG_COM_ID)
        {

            // Creating An Instance Of Business Object According To Database Provider
             if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                APPLICATIONS_DAL DataAccess = new APPLICATIONS_DAL();
                               this.FillList(DataAccess.LOAD_AUTHORIZED_APPL(UserName, CRG_COM_ID));
            }
                   
            else if( UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                APPLICATIONS_DAL_My_SQL DataAccess = new APPLICATIONS_DAL_My_SQL();
                this.FillList(DataAccess.LOAD_AUTHORIZED_APPL(UserName, CRG_COM_ID));
            }
            else
            {
                APPLICATIONS_DAL_SQL DataAccess = new APPLICATIONS_DAL_SQL();
                              this.FillList(DataAccess.LOAD_AUTHORIZED_APPL(UserName, CRG_COM_ID));
            }
        }
        
        /// <summary>
        /// Loads every application at construction. An instance created only to call
        /// getApplications therefore first runs LoadAll, and those rows are then cleared.
        /// </summary>
        public APPLICATIONS_Collection()
		{                 // Creating An Instance Of Business Object According To Database Provider
             if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                APPLICATIONS_DAL DataAccess = new APPLICATIONS_DAL();
                this.FillList(DataAccess.LoadAll());
            }
            else if(UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                APPLICATIONS_DAL_My_SQL DataAccess = new APPLICATIONS_DAL_My_SQL();
                this.FillList(DataAccess.LoadAll());
            }
            else
            {
                APPLICATIONS_DAL_SQL DataAccess = new APPLICATIONS_DAL_SQL();
                this.FillList(DataAccess.LoadAll());
            }
		}

        /// <summary>
        /// On Oracle and MySQL, asks the DAL for available applications using all five arguments
        /// and fills through FillListGetAvailable, which leaves CAM_APP_ID null on each item. On
        /// SQL Server the arguments are not used and all applications load through FillList.
        /// </summary>
        public APPLICATIONS_Collection(int? ID, int? CAM_APP_ID, int? COM_ID, int ACTION_TYPE, int? ORG_APP_ID)
		{                 // Creating An Instance Of Business Object According To Database Provider
             if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                APPLICATIONS_DAL DataAccess = new APPLICATIONS_DAL();
                this.FillListGetAvailable(DataAccess.LOAD_AVAILABLE_APPLICATIONS(ID,CAM_APP_ID,COM_ID,ACTION_TYPE,ORG_APP_ID));
            }
            else if(UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                APPLICATIONS_DAL_My_SQL DataAccess = new APPLICATIONS_DAL_My_SQL();
                this.FillListGetAvailable(DataAccess.LOAD_AVAILABLE_APPLICATIONS(ID,CAM_APP_ID,COM_ID,ACTION_TYPE,ORG_APP_ID));
            }
            else
            {
                APPLICATIONS_DAL_SQL DataAccess = new APPLICATIONS_DAL_SQL();
                this.FillList(DataAccess.LoadAll());
            }
		}

        /// <summary>
        /// Builds each item with the five-argument constructor. ID must be non-null because
        /// Convert.ToInt32 throws on DBNull, while a null NAME becomes an empty string through
        /// DBNull's ToString.
        /// </summary>
        private void FillList(IDataReader _dtrDataReader)
		{
			// Clear List
			this.Clear();
            // Fill List
			while (_dtrDataReader.Read())
			{
                int id = Convert.ToInt32(_dtrDataReader["ID"]);
                String name = _dtrDataReader["NAME"].ToString();
                String name2 = _dtrDataReader["NAME2"] != DBNull.Value ?_dtrDataReader["NAME2"].ToString(): string.Empty;
                String shortName = _dtrDataReader["SHORT_NAME"] != DBNull.Value ? _dtrDataReader["SHORT_NAME"].ToString() : string.Empty;
                int? app_gen_ID;
                 // CAM_APP_ID is checked for DBNull before conversion, so a missing value becomes
                 // null instead of throwing. For example, a row with 7 yields 7 and an empty one
                 // yields null.
                 if (_dtrDataReader["CAM_APP_ID"] != DBNull.Value)
                    app_gen_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                else
                    app_gen_ID =null;
                this.Add(new APPLICATIONS(id, name, name2, shortName, app_gen_ID));
            }
            // The method closes and disposes the reader after the last row, so callers must not
            // use it afterward.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
		}

        /// <summary>
        /// Reads the same columns as FillList except CAM_APP_ID and builds items through the
        /// four-argument constructor.
        /// </summary>
        private void FillListGetAvailable(IDataReader _dtrDataReader)
        {
            // Clear List
            this.Clear();
            // Fill List
            while (_dtrDataReader.Read())
            {
                int id = Convert.ToInt32(_dtrDataReader["ID"]);
                String name = _dtrDataReader["NAME"].ToString();
                String name2 = _dtrDataReader["NAME2"] != DBNull.Value ? _dtrDataReader["NAME2"].ToString() : string.Empty;
                String shortName = _dtrDataReader["SHORT_NAME"] != DBNull.Value ? _dtrDataReader["SHORT_NAME"].ToString() : string.Empty;
                this.Add(new APPLICATIONS(id, name, name2, shortName));
            }
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }

    }


}
