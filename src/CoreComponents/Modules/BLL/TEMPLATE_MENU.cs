/*
 * Holds one template-menu row as four integer keys and saves or reads it through the Oracle or SQL
 * data layer. The layer is chosen on every call from the shared current database type. Insert
 * stores the key the data layer returns back into ID, Delete sends only ID, Load refreshes the
 * fields from the row with the current ID, and Update writes all four. ID must be set by a
 * constructor or the setter before Delete, Load or Update.
 */
namespace CoreComponents.Modules.BLL
{
    /// <summary>
    /// Summary description for TEMPLATE_MENU.
    /// </summary>
    /// <guid generation="19-06-12" delimeter="_">bb44-9e0c-17c0062f6</guid>
    public class TEMPLATE_MENU
    {
        ///////////////////////////////////////////////////////////
        // Attributes
        ///////////////////////////////////////////////////////////
        private int _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        private int _CAM_TEMPLATE_ID;
        public int CAM_TEMPLATE_ID
        {
            get { return _CAM_TEMPLATE_ID; }
            set { _CAM_TEMPLATE_ID = value; }
        }
        private int _CAM_APP_ID;
        public int CAM_APP_ID
        {
            get { return _CAM_APP_ID; }
            set { _CAM_APP_ID = value; }
        }
        private int _CAM_SMU_ID;
        public int CAM_SMU_ID
        {
            get { return _CAM_SMU_ID; }
            set { _CAM_SMU_ID = value; }
        }
 
        /// <summary>
        /// Constructor
        /// </summary>
        public TEMPLATE_MENU()
        {
             
        }

        /// <summary>
        /// Contructor with parameters
        /// </summary>
        /// <param name="ID">Parameter type of int</param>
        public TEMPLATE_MENU(int ID)
        {
            // ID is set before Load because Load reads the row whose key is the current _ID.
            _ID = ID;
            Load();
        }

        /// <summary>
        /// Contructor with parameters
        /// </summary>
        /// <param name="ID">Parameter type of int</param>
        /// <param name="CAM_TEMPLATE_ID">Parameter type of int</param>
        /// <param name="CAM_APP_ID">Parameter type of int</param>
        /// <param name="CAM_SMU_ID">Parameter type of int</param>
        public TEMPLATE_MENU(int ID, int CAM_TEMPLATE_ID, int CAM_APP_ID, int CAM_SMU_ID)
        {
            // Sets fields only and makes no database call; the collection builds its rows this way
            // from reader values.
            _ID = ID;
            _CAM_TEMPLATE_ID = CAM_TEMPLATE_ID;
            _CAM_APP_ID = CAM_APP_ID;
            _CAM_SMU_ID = CAM_SMU_ID;
        }

        /// <summary>
        /// Function to Insert
        /// </summary>
        /// <returns>Return type of int</returns>
        public int Insert()
        {

            // Any database type other than Oracle goes to the SQL data layer.
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                DAL.TEMPLATE_MENU_DAL clsTEMPLATE_MENU_DAL = new DAL.TEMPLATE_MENU_DAL();

                // The returned key replaces _ID, so after Insert this object refers to the new
                // row. For example, if the layer returns 42, ID becomes 42 and a later Update or
                // Delete targets row 42.
                _ID = clsTEMPLATE_MENU_DAL.Insert(_ID, _CAM_TEMPLATE_ID, _CAM_APP_ID, _CAM_SMU_ID);
                return _ID;
            }

            DAL_SQL.TEMPLATE_MENU_DAL_SQL clsTEMPLATE_MENU_DAL_SQL = new DAL_SQL.TEMPLATE_MENU_DAL_SQL();
            _ID = clsTEMPLATE_MENU_DAL_SQL.Insert(_ID, _CAM_TEMPLATE_ID, _CAM_APP_ID, _CAM_SMU_ID);

            return _ID;

        }

        /// <summary>
        /// Function to Delete
        /// </summary>
        public void Delete()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                DAL.TEMPLATE_MENU_DAL clsTEMPLATE_MENU_DAL = new DAL.TEMPLATE_MENU_DAL();

                clsTEMPLATE_MENU_DAL.Delete(_ID);
                return;
            }

            DAL_SQL.TEMPLATE_MENU_DAL_SQL clsTEMPLATE_MENU_DAL_SQL = new DAL_SQL.TEMPLATE_MENU_DAL_SQL();
            clsTEMPLATE_MENU_DAL_SQL.Delete(_ID);

        }

        /// <summary>
        /// Function to Load
        /// </summary>
        public void Load()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                DAL.TEMPLATE_MENU_DAL clsTEMPLATE_MENU_DAL = new DAL.TEMPLATE_MENU_DAL();

                // The fields are passed by ref so the data layer writes the loaded values straight
                // into this object. On the Oracle path, if no row matches, all four keep their
                // previous values.
                clsTEMPLATE_MENU_DAL.Load(ref _ID, ref _CAM_TEMPLATE_ID, ref _CAM_APP_ID, ref _CAM_SMU_ID);
                return;
            }

            DAL_SQL.TEMPLATE_MENU_DAL_SQL clsTEMPLATE_MENU_DAL_SQL = new DAL_SQL.TEMPLATE_MENU_DAL_SQL();
            clsTEMPLATE_MENU_DAL_SQL.Load(ref _ID, ref _CAM_TEMPLATE_ID, ref _CAM_APP_ID, ref _CAM_SMU_ID);

        }

        /// <summary>
        /// Function to Update
        /// </summary>
        public void Update()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                DAL.TEMPLATE_MENU_DAL clsTEMPLATE_MENU_DAL = new DAL.TEMPLATE_MENU_DAL();

                // All four fields are sent, so a field that was never loaded or set goes to the
                // database as 0.
                clsTEMPLATE_MENU_DAL.Update(_ID, _CAM_TEMPLATE_ID, _CAM_APP_ID, _CAM_SMU_ID);
                return;
            }

            DAL_SQL.TEMPLATE_MENU_DAL_SQL clsTEMPLATE_MENU_DAL_SQL = new DAL_SQL.TEMPLATE_MENU_DAL_SQL();
            clsTEMPLATE_MENU_DAL_SQL.Update(_ID, _CAM_TEMPLATE_ID, _CAM_APP_ID, _CAM_SMU_ID);

        }

    }// End of TEMPLATE_MENU
}
