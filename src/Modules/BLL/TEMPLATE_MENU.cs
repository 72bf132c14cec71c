/*
 * Holds one row of four integers, an id plus template, application and CAM_SMU_ID values. It moves
 * that row through one of three data-access classes, picked on each call from
 * UtilitiesBLL.CurrentDBType: one for Oracle, one for MySql, and one for any other value. Every
 * branch passes the same arguments, so the row has the same shape on each database. The id-only
 * constructor loads immediately, Insert replaces _ID with the value the data layer returns, and
 * Delete, Load and Update all send the current _ID.
 */
using Modules.DAL;
using Modules.DAL.DataBase;
using JalvoTro.BLL;
/// <summary>
/// Summary description for TEMPLATE_MENU
/// </summary>
namespace Modules.BLL
{
    public class TEMPLATE_MENU
    {
        /// <summary>
        /// Starts at 0 under the empty constructor; Insert passes it in and then replaces it with
        /// the data layer's return.
        /// </summary>
        private int _ID;
        private int _CAM_TEMPLATE_ID;
        private int _CAM_APP_ID;
        private int _CAM_SMU_ID;
        //------------------
        //Properties
        //------------------
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        public int CAM_TEMPLATE_ID
        {
            get { return _CAM_TEMPLATE_ID; }
            set { _CAM_TEMPLATE_ID = value; }
        }
        public int CAM_APP_ID
        {
            get { return _CAM_APP_ID; }
            set { _CAM_APP_ID = value; }
        }
        public int CAM_SMU_ID
        {
            get { return _CAM_SMU_ID; }
            set { _CAM_SMU_ID = value; }
        }
        //------------------
        //Empty Constructor
        //------------------
        public TEMPLATE_MENU()
        { }
        /// <summary>
        /// Sets _ID before Load because Load hands _ID by ref to the data layer; e.g. new
        /// TEMPLATE_MENU(8) enters Load with ID 8 and the other three fields at 0.
        /// </summary>
        public TEMPLATE_MENU(int ID)
        {
            this._ID = ID;
            this.Load();
        }
        //-----------------------
        //Fill-Parameter Constructors
        //-----------------------
        public TEMPLATE_MENU(int ID, int CAM_TEMPLATE_ID, int CAM_APP_ID, int CAM_SMU_ID)
        {
            // Copies values only; no data access happens until a method is called.
            this._ID = ID;
            this._CAM_TEMPLATE_ID = CAM_TEMPLATE_ID;
            this._CAM_APP_ID = CAM_APP_ID;
            this._CAM_SMU_ID = CAM_SMU_ID;
        }
        /// <summary>
        /// Insert
        /// </summary>
        public int Insert()
        {
            // Returns the stored id and keeps it, so a following Update or Delete on this object
            // uses it; if the data layer returns 31, _ID becomes 31.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.TEMPLATE_MENU_DAL obj = new Modules.DAL.TEMPLATE_MENU_DAL();
                _ID = obj.Insert(_ID,_CAM_TEMPLATE_ID, _CAM_APP_ID, _CAM_SMU_ID);

                return _ID;
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                TEMPLATE_MENU_DAL_My_SQL obj = new TEMPLATE_MENU_DAL_My_SQL();
                _ID = obj.Insert(_ID, _CAM_TEMPLATE_ID, _CAM_APP_ID, _CAM_SMU_ID);

                return _ID;
            }
            else
            {
                // The full name is required because no using directive imports
                // CoreComponents.Modules.DAL_SQL.
                CoreComponents.Modules.DAL_SQL.TEMPLATE_MENU_DAL_SQL obj = new CoreComponents.Modules.DAL_SQL.TEMPLATE_MENU_DAL_SQL();
                _ID = obj.Insert(_ID, _CAM_TEMPLATE_ID, _CAM_APP_ID, _CAM_SMU_ID);

                return _ID;
            }
        }
        /// <summary>
        /// Delete
        /// </summary>
        public void Delete()
        {
            // Deletes by _ID alone and returns nothing, unlike the string-returning Delete of the
            // report-history classes.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.TEMPLATE_MENU_DAL obj = new Modules.DAL.TEMPLATE_MENU_DAL();
                obj.Delete(_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                TEMPLATE_MENU_DAL_My_SQL obj = new TEMPLATE_MENU_DAL_My_SQL();
                obj.Delete(_ID);
            }
            else
            {
                CoreComponents.Modules.DAL_SQL.TEMPLATE_MENU_DAL_SQL obj = new CoreComponents.Modules.DAL_SQL.TEMPLATE_MENU_DAL_SQL();
                obj.Delete(_ID);
            }
        }
        /// <summary>
        /// Load
        /// </summary>
        public void Load()
        {
            // Ref arguments let the chosen data layer overwrite all four fields, _ID included.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.TEMPLATE_MENU_DAL obj = new Modules.DAL.TEMPLATE_MENU_DAL();
                obj.Load(ref _ID, ref _CAM_TEMPLATE_ID, ref _CAM_APP_ID, ref _CAM_SMU_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                TEMPLATE_MENU_DAL_My_SQL obj = new TEMPLATE_MENU_DAL_My_SQL();
                obj.Load(ref _ID, ref _CAM_TEMPLATE_ID, ref _CAM_APP_ID, ref _CAM_SMU_ID);
            }
            else
            {
                CoreComponents.Modules.DAL_SQL.TEMPLATE_MENU_DAL_SQL obj = new CoreComponents.Modules.DAL_SQL.TEMPLATE_MENU_DAL_SQL();
                obj.Load(ref _ID, ref _CAM_TEMPLATE_ID, ref _CAM_APP_ID, ref _CAM_SMU_ID);
            }
        }
        /// <summary>
        /// Update
        /// </summary>
        public void Update()
        {
            // Sends all four fields; CurrentDBType is read again here, so its value at call time
            // decides the branch.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.TEMPLATE_MENU_DAL obj = new Modules.DAL.TEMPLATE_MENU_DAL();
                obj.Update(_ID , _CAM_TEMPLATE_ID, _CAM_APP_ID, _CAM_SMU_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                TEMPLATE_MENU_DAL_My_SQL obj = new TEMPLATE_MENU_DAL_My_SQL();
                obj.Update(_ID, _CAM_TEMPLATE_ID, _CAM_APP_ID, _CAM_SMU_ID);
            }
            else
            {
                CoreComponents.Modules.DAL_SQL.TEMPLATE_MENU_DAL_SQL obj = new CoreComponents.Modules.DAL_SQL.TEMPLATE_MENU_DAL_SQL();
                obj.Update(_ID, _CAM_TEMPLATE_ID, _CAM_APP_ID, _CAM_SMU_ID);
            }
        }
    }
}
