/*
 * Holds one link between a report code and two integer ids, CAM_SMU_ID and CAM_APP_ID, and writes
 * or removes that link in the database. Insert and Delete each read UtilitiesBLL.CurrentDBType
 * when they are called. Oracle goes to CONTROL_REPORTS_DAL, MySql goes to
 * CONTROL_REPORTS_DAL_My_SQL, and any other value goes to CONTROL_REPORTS_DAL_SQL. Set all three
 * fields, by the three-argument constructor or the properties, before calling either method,
 * because they are passed on as they stand.
 */
using Modules.DAL.DataBase;

namespace Modules.BLL
{
	public class CONTROL_REPORTS
	{
		#region local variables

		private string _CAM_RPT_CODE;
		private int _CAM_SMU_ID;
		private int _CAM_APP_ID;


		#endregion
		#region public properties

		public string CAM_RPT_CODE
		{
			set
			{ _CAM_RPT_CODE = value; }
			get { return _CAM_RPT_CODE; }
		}
		public int CAM_SMU_ID
		{
			set
			{ _CAM_SMU_ID = value; }
			get { return _CAM_SMU_ID; }
		}
		public int CAM_APP_ID
		{
			set
			{ _CAM_APP_ID = value; }
			get { return _CAM_APP_ID; }
		}


		#endregion
		#region constructors

		public CONTROL_REPORTS()
		{
		}
        /// <summary>
        /// Sets all three fields at once. CONTROL_REPORTS_Collection uses it to build one object
        /// for each row it reads.
        /// </summary>
        public CONTROL_REPORTS(string CAM_RPT_CODE, int CAM_SMU_ID, int CAM_APP_ID)
		{
			this._CAM_RPT_CODE = CAM_RPT_CODE;
			this._CAM_SMU_ID = CAM_SMU_ID;
			this._CAM_APP_ID = CAM_APP_ID;
		}

		#endregion

		#region public Functions
        /// <summary>
        /// Returns nothing, so any failure reaches the caller only as an exception from the
        /// data-access call.
        /// </summary>
        public void Insert(ref string strMsg)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.CONTROL_REPORTS_DAL objAction = new Modules.DAL.DataBase.CONTROL_REPORTS_DAL();
                objAction.Insert(this._CAM_RPT_CODE, this._CAM_SMU_ID, this._CAM_APP_ID);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                CONTROL_REPORTS_DAL_My_SQL objAction = new CONTROL_REPORTS_DAL_My_SQL();
                objAction.Insert(this._CAM_RPT_CODE, this._CAM_SMU_ID, this._CAM_APP_ID);
            }
            else
            {
                Modules.DAL.DataBase.CONTROL_REPORTS_DAL_SQL objAction = new Modules.DAL.DataBase.CONTROL_REPORTS_DAL_SQL();
                objAction.Insert(this._CAM_RPT_CODE, this._CAM_SMU_ID, this._CAM_APP_ID);
            }
        }
        
        /// <summary>
        /// Returns the string that the selected data-access class's Delete gives back, without
        /// changing it.
        /// </summary>
        public string Delete()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.CONTROL_REPORTS_DAL objAction = new Modules.DAL.DataBase.CONTROL_REPORTS_DAL();
                return (objAction.Delete(this._CAM_RPT_CODE, this._CAM_SMU_ID, this._CAM_APP_ID));
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                CONTROL_REPORTS_DAL_My_SQL objAction = new CONTROL_REPORTS_DAL_My_SQL();
                return (objAction.Delete(this._CAM_RPT_CODE, this._CAM_SMU_ID, this._CAM_APP_ID));
            }
            else
            {
                Modules.DAL.DataBase.CONTROL_REPORTS_DAL_SQL objAction = new Modules.DAL.DataBase.CONTROL_REPORTS_DAL_SQL();
                return (objAction.Delete(this._CAM_RPT_CODE, this._CAM_SMU_ID, this._CAM_APP_ID));
            }
        }
        #endregion
	}
}
