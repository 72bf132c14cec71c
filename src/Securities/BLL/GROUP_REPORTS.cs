/*
 * Holds one link between a group and a report code, with an optional company id, and hands it to a
 * data class chosen for the current database. Insert, Update, Delete and Load read
 * UtilitiesBLL.CurrentDBType on every call and build a new data object each time. The Oracle and
 * MySQL types get their own branches, and every other type uses the SQL Server class. Load fills
 * the four private fields through ref arguments, and Insert replaces _ID with the id the data
 * class returns, so the properties show stored values after either call. Remove works only from
 * its arguments and has just two branches.
 */
using System;
 using JalvoTro.BLL;
 using Securities.DAL.DataBase;

namespace Securities.BLL
{
	public class GROUP_REPORTS
	{

		#region Fields
       

		private int _ID;
        /// <summary>
        /// Creator name sent to the Oracle and MySQL inserts; the SQL Server insert has no
        /// parameter for it.
        /// </summary>
        public string CREATED_BY { get; set; }

		private int _CSR_GRP_ID;

		private string _CAM_RPT_CODE;

		/// <summary>
		/// Load maps both a stored NULL and a stored 0 to null, so after a read null and zero look
		/// the same here.
		/// </summary>
		private System.Nullable<int> _CRG_COM_ID;
        private int _COM_ID;
         private int _RepMenu;
        
        #endregion
        #region FromUI
        private string _UserName;
        #endregion

        #region Properties 
        
       
        #region WHERE_PROPERTIES

			public int ID
			{
				get{return _ID;}
				set{_ID = value;}
			}
			public int CSR_GRP_ID
			{
				get{return _CSR_GRP_ID;}
				set{_CSR_GRP_ID = value;}
			}
			public string CAM_RPT_CODE
			{
				get{return _CAM_RPT_CODE;}
				set{_CAM_RPT_CODE = value;}
			}
			public System.Nullable<int> CRG_COM_ID
			{
				get{return _CRG_COM_ID;}
				set{_CRG_COM_ID = value;}
			}
            public int RepMenu
            {
                get { return _RepMenu; }
                set { _RepMenu = value; }
            }
			
			/// <summary>
			/// add new property for reports screen
			/// </summary>
			public int COM_ID
			{
				get{return _COM_ID;}
				set{_COM_ID = value;}
			}

        #endregion

        #region FromUI

            public string UserName
            {
                get { return _UserName; }
                set { _UserName = value; }
            }

            #endregion

		#endregion	

		#region Methods
			#region Constructors

				public GROUP_REPORTS()
				{
				}

                /// <summary>
                /// this constructor is for reports screen
                /// </summary>
                /// <param name="ID"></param>
                /// <param name="COM_ID"></param>
                public GROUP_REPORTS(int ID, int COM_ID)
                {
                    // The company id is seeded before Load, so it survives when no row has this
                    // ID; e.g. new GROUP_REPORTS(5, 3) with no row 5 leaves CRG_COM_ID at 3,
                    // CSR_GRP_ID at 0 and CAM_RPT_CODE at null.
                    _CRG_COM_ID = COM_ID;
                    _ID = ID;
                    _COM_ID = COM_ID;
                    // _ID must already be set here, because Load selects the row by that value.
                    Load();
                }

                /// <summary>
                /// Only fills the fields and does not touch the database; call Insert or Update
                /// afterwards to store them.
                /// </summary>
                public GROUP_REPORTS(int ID, int CSR_GRP_ID, string CAM_RPT_CODE, System.Nullable<int> CRG_COM_ID)
				{
					_ID = ID;
					_CSR_GRP_ID = CSR_GRP_ID;
					_CAM_RPT_CODE = CAM_RPT_CODE;
					_CRG_COM_ID = CRG_COM_ID;
				}

			#endregion

			#region Public Methods

				/// <summary>
				/// The Oracle and SQL Server data classes generate the key themselves rather than
				/// using the _ID they receive. The value they return overwrites _ID, so a later
				/// Update or Delete targets the new row.
				/// </summary>
				public void Insert()
				{
                   

                    if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                    {
                        GROUP_REPORTS_DAL dalOraSec = new GROUP_REPORTS_DAL();
                        _ID = dalOraSec.Insert(_ID, _CSR_GRP_ID, _CAM_RPT_CODE, _CRG_COM_ID,this.CREATED_BY);
                    }
                    else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
                    {
                        GROUP_REPORTS_DAL_MySQL dalMySecGrpRep = new GROUP_REPORTS_DAL_MySQL();
                        _ID = dalMySecGrpRep.Insert(_ID, _CSR_GRP_ID, _CAM_RPT_CODE, _CRG_COM_ID,this.CREATED_BY);
                    }
                    else
                    {
                        GROUP_REPORTS_DAL_SQL dalMsSql = new GROUP_REPORTS_DAL_SQL();
                        // No creator name is passed on this branch, so CREATED_BY is not written
                        // for SQL Server.
                        _ID = dalMsSql.Insert(_ID, _CSR_GRP_ID, _CAM_RPT_CODE, _CRG_COM_ID);
                    }
				}

				/// <summary>
				/// Writes the group, report code and company id to the row whose id is _ID, so _ID
				/// must come from Insert, Load or a constructor first.
				/// </summary>
				public void Update()
				{
				
					if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
					{
						GROUP_REPORTS_DAL dalOraSec = new GROUP_REPORTS_DAL();
						dalOraSec.Update(_ID, _CSR_GRP_ID, _CAM_RPT_CODE, _CRG_COM_ID);
					}
					else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
					{
                        GROUP_REPORTS_DAL_MySQL dalMySecGpReport = new GROUP_REPORTS_DAL_MySQL();
                        dalMySecGpReport.Update(_ID, _CSR_GRP_ID, _CAM_RPT_CODE, _CRG_COM_ID);
					}
					else
					{
                        GROUP_REPORTS_DAL_SQL dalMsSql = new GROUP_REPORTS_DAL_SQL();
                        dalMsSql.Update(_ID, _CSR_GRP_ID, _CAM_RPT_CODE, _CRG_COM_ID);
					}
				}

				/// <summary>
				/// Deletes by _ID alone, so the other fields do not need to be loaded first.
				/// </summary>
				public void Delete()
				{

					if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
					{
						GROUP_REPORTS_DAL dalOraSec = new GROUP_REPORTS_DAL();
						dalOraSec.Delete(_ID);
					}
					else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
					{
                        GROUP_REPORTS_DAL_MySQL dalMySgReport = new GROUP_REPORTS_DAL_MySQL();
                        dalMySgReport.Delete(_ID);
					}
					else
					{
                        GROUP_REPORTS_DAL_SQL dalMsSql = new GROUP_REPORTS_DAL_SQL();
                        dalMsSql.Delete(_ID);

                    }
				}

                /// <summary>
                /// add this function for Reports Screen
                /// </summary>
                /// <param name="GRP_ID"></param>
                /// <param name="Code"></param>
                public void Remove(int GRP_ID, string Code)
                {
                    // Uses only the group id and code arguments, not the instance fields. Every
                    // database type other than Oracle, SQL Server included, is routed to the MySQL
                    // class.
                    if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                    {
                        CoreComponents.Securities.DAL.GROUPS_REPORT_DAL dalOraSec = new CoreComponents.Securities.DAL.GROUPS_REPORT_DAL();
                        dalOraSec.Remove(GRP_ID, Code);
                    }
                    else
                    {
                        GROUPS_REPORT_DAL_MySQL dalMySgReport = new GROUPS_REPORT_DAL_MySQL();
                        dalMySgReport.Remove(GRP_ID, Code);
                    }
                }

                /// <summary>
                /// The fields are passed by ref so the data class can overwrite them in place; if
                /// no row matches _ID, they keep their current values.
                /// </summary>
                public void Load()
				{

					if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
					{
						GROUP_REPORTS_DAL dalOraSec = new GROUP_REPORTS_DAL();
						dalOraSec.Load(ref _ID, ref _CSR_GRP_ID, ref _CAM_RPT_CODE, ref _CRG_COM_ID);
					}
					else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
					{
                        GROUP_REPORTS_DAL_MySQL dalMySgReport = new GROUP_REPORTS_DAL_MySQL();
                        dalMySgReport.Load(ref _ID, ref _CSR_GRP_ID, ref _CAM_RPT_CODE, ref _CRG_COM_ID);
					}
					else
					{
                        GROUP_REPORTS_DAL_SQL dalMsSql = new GROUP_REPORTS_DAL_SQL();
                        dalMsSql.Load(ref _ID, ref _CSR_GRP_ID, ref _CAM_RPT_CODE, ref _CRG_COM_ID);

                    }
				}
			#endregion
		#endregion

	}
}
