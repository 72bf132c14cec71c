/*
 * Holds one template-report record and forwards Insert, Delete, Load and Update to a data-access
 * class chosen from UtilitiesBLL.CurrentDBType. Oracle and MySql each have their own class, and
 * any other value uses the SQL Server class. The choice is made again on every call, and each call
 * creates a new data-access object and passes it the current field values. Insert and Load write
 * results back into the fields, while Delete and Update only read them.
 */
using System;
using CoreComponents.Modules;
using OBRITIX.Framework.Common;
using System.Data.SqlClient;

namespace CoreComponents.Modules
{
    public class TEMPLATE_REPORTS
    {
        /// <summary>
        /// Serves as the key that Delete, Load and Update send, and is the field Insert overwrites
        /// with the returned id.
        /// </summary>
        private Int32 _ID;
        private Int32 _CAM_TEMPLATE_ID;
        private String _CAM_RPT_CODE;

        // 
        // Default constructor
        // 
        public TEMPLATE_REPORTS()
        { }

        // 
        // Create new object by defined parameters
        // 
        public TEMPLATE_REPORTS(Int32 ID)
        {
            // The id must be set before Load, since Load sends _ID to select the row. On the SQL
            // Server path a missing row leaves _ID as given and the other fields at 0 and null.
            _ID = ID;
            Load();
        }


        // 
        // Create new object by defined parameters
        // 
        public TEMPLATE_REPORTS(Int32 ID, Int32 CAM_TEMPLATE_ID, String CAM_RPT_CODE)
        {
            // Only fills the fields; nothing reaches the database until Insert or Update is
            // called.
            _ID = ID;
            _CAM_TEMPLATE_ID = CAM_TEMPLATE_ID;
            _CAM_RPT_CODE = CAM_RPT_CODE;
        }


        // 
        // Returns record id
        // 
        public Int32 ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        // 
        // Returns template id
        // 
        public Int32 CAM_TEMPLATE_ID
        {
            get { return _CAM_TEMPLATE_ID; }
            set { _CAM_TEMPLATE_ID = value; }
        }

        // 
        // Returns report code
        // 
        public String CAM_RPT_CODE
        {
            get { return _CAM_RPT_CODE; }
            set { _CAM_RPT_CODE = value; }
        }
        
        /// <summary>
        /// Replaces _ID with the id the data-access Insert returns. On the SQL Server path that is
        /// the first value the procedure selects, or 0 if it selects none.
        /// </summary>
        public Int32 Insert()
        {
            // Any DBType other than Oracle and MySql falls through to the SQL Server branch.
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                CoreComponents.Modules.DAL.TEMPLATE_REPORTS_DAL oDAL = new CoreComponents.Modules.DAL.TEMPLATE_REPORTS_DAL();
                _ID = oDAL.Insert(_ID, _CAM_TEMPLATE_ID, _CAM_RPT_CODE);
                return _ID;
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                CoreComponents.Modules.DAL_MySQL.TEMPLATE_REPORTS_DAL_My_SQL oDAL = new CoreComponents.Modules.DAL_MySQL.TEMPLATE_REPORTS_DAL_My_SQL();
                _ID = oDAL.Insert(_ID, _CAM_TEMPLATE_ID, _CAM_RPT_CODE);
                return _ID;
            }
            else
            {
                CoreComponents.Modules.DAL_SQL.TEMPLATE_REPORTS_DAL_SQL oDAL = new CoreComponents.Modules.DAL_SQL.TEMPLATE_REPORTS_DAL_SQL();
                _ID = oDAL.Insert(_ID, _CAM_TEMPLATE_ID, _CAM_RPT_CODE);
                return _ID;
            }
        }

        /// <summary>
        /// Deletes by _ID only; the other fields are not sent.
        /// </summary>
        public void Delete()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                CoreComponents.Modules.DAL.TEMPLATE_REPORTS_DAL oDAL = new CoreComponents.Modules.DAL.TEMPLATE_REPORTS_DAL();
                oDAL.Delete(_ID);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                CoreComponents.Modules.DAL_MySQL.TEMPLATE_REPORTS_DAL_My_SQL oDAL = new CoreComponents.Modules.DAL_MySQL.TEMPLATE_REPORTS_DAL_My_SQL();
                oDAL.Delete(_ID);
            }
            else
            {
                CoreComponents.Modules.DAL_SQL.TEMPLATE_REPORTS_DAL_SQL oDAL = new CoreComponents.Modules.DAL_SQL.TEMPLATE_REPORTS_DAL_SQL();
                oDAL.Delete(_ID);
            }
        }

        /// <summary>
        /// Passes the fields by ref so the data-access class writes the loaded values straight into
        /// them.
        /// </summary>
        public void Load()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                CoreComponents.Modules.DAL.TEMPLATE_REPORTS_DAL oDAL = new CoreComponents.Modules.DAL.TEMPLATE_REPORTS_DAL();
                oDAL.Load(ref _ID, ref _CAM_TEMPLATE_ID, ref _CAM_RPT_CODE);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                CoreComponents.Modules.DAL_MySQL.TEMPLATE_REPORTS_DAL_My_SQL oDAL = new CoreComponents.Modules.DAL_MySQL.TEMPLATE_REPORTS_DAL_My_SQL();
                oDAL.Load(ref _ID, ref _CAM_TEMPLATE_ID, ref _CAM_RPT_CODE);
            }
            else
            {
                CoreComponents.Modules.DAL_SQL.TEMPLATE_REPORTS_DAL_SQL oDAL = new CoreComponents.Modules.DAL_SQL.TEMPLATE_REPORTS_DAL_SQL();
                oDAL.Load(ref _ID, ref _CAM_TEMPLATE_ID, ref _CAM_RPT_CODE);
            }
        }

        /// <summary>
        /// Sends every field, with _ID selecting the row to change, so it must already hold a
        /// stored id, for example one set by Insert or by the loading constructor.
        /// </summary>
        public void Update()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                CoreComponents.Modules.DAL.TEMPLATE_REPORTS_DAL oDAL = new CoreComponents.Modules.DAL.TEMPLATE_REPORTS_DAL();
                oDAL.Update(_ID, _CAM_TEMPLATE_ID, _CAM_RPT_CODE);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                CoreComponents.Modules.DAL_MySQL.TEMPLATE_REPORTS_DAL_My_SQL oDAL = new CoreComponents.Modules.DAL_MySQL.TEMPLATE_REPORTS_DAL_My_SQL();
                oDAL.Update(_ID, _CAM_TEMPLATE_ID, _CAM_RPT_CODE);
            }
            else
            {
                CoreComponents.Modules.DAL_SQL.TEMPLATE_REPORTS_DAL_SQL oDAL = new CoreComponents.Modules.DAL_SQL.TEMPLATE_REPORTS_DAL_SQL();
                oDAL.Update(_ID, _CAM_TEMPLATE_ID, _CAM_RPT_CODE);
            }
        }

    }
}
