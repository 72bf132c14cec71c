/*
 * Represents one report menu keyed by the integer ID. It persists the menu through
 * REPORTS_MENUS_DAL for Oracle, REPORTS_MENUS_DAL_My_SQL for MySql, or REPORTS_MENUS_DAL_SQL for
 * any other UtilitiesBLL.CurrentDBType, chosen again on each call. Unlike the report and module
 * classes, all three paths pass the same values, so the only difference is the DAL class used. A
 * menu is loaded either by ID through getReportMenusByID or by report code through Load(string),
 * and both fill the fields in place by ref. SystemName resolves a display name from CAM_SYS_CODE
 * each time it is read.
 */
using JalvoTro.BLL;
namespace Modules.BLL
{
    public class REPORTS_MENUS
    {
        private int _ID;
        private string _NAME;
        private string _NAME2;
        private int _CAM_APP_ID;
        /// <summary>
        /// Nullable so a menu may carry no company. Insert, Update and both Load overloads pass it
        /// through as it stands.
        /// </summary>
        private int? _CRG_COM_ID;
        private string _CAM_SYS_CODE;

        private string _CODE;
        private int _ORDER;


        #region Delete Method
        /// <summary>
        /// Deletes by ID alone and returns the DAL's string result. The other fields play no part.
        /// </summary>
        public string Delete()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.REPORTS_MENUS_DAL DAL = new Modules.DAL.DataBase.REPORTS_MENUS_DAL();
                return DAL.Delete(this._ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.REPORTS_MENUS_DAL_My_SQL DAL = new Modules.DAL.DataBase.REPORTS_MENUS_DAL_My_SQL();
                return DAL.Delete(this._ID);
            }
            else
            {
                Modules.DAL.DataBase.REPORTS_MENUS_DAL_SQL DAL = new Modules.DAL.DataBase.REPORTS_MENUS_DAL_SQL();
                return DAL.Delete(this._ID);
               
            }
        }
        #endregion Delete Method

        /// <summary>
        /// Read-only and computed on every access. When CAM_SYS_CODE is null or empty it returns an
        /// empty string without calling ApplicationBuilder. Otherwise it returns the NAME of the
        /// record that getSystemsBySysCode looks up.
        /// </summary>
        public string SystemName
        {
            get 
            {
                if (!string.IsNullOrEmpty(this._CAM_SYS_CODE))
                {
                    return CoreComponents.MiberaSecurityIntegration.ApplicationBuilder.getSystemsBySysCode(this._CAM_SYS_CODE).NAME;
                }
                else
                    return string.Empty;
            }
        }


        #region Operational Properties
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        public string NAME
        {
            get { return _NAME; }
            set { _NAME = value; }
        }
        public string NAME2
        {
            get { return _NAME2; }
            set { _NAME2 = value; }
        }
        public int CAM_APP_ID
        {
            get { return _CAM_APP_ID; }
            set { _CAM_APP_ID = value; }
        }
        public int? CRG_COM_ID
        {
            get { return _CRG_COM_ID; }
            set { _CRG_COM_ID = value; }
        }
        public string CAM_SYS_CODE
        {
            get { return _CAM_SYS_CODE; }
            set { _CAM_SYS_CODE = value; }
        }

        public string CODE
        {
            get { return _CODE; }
            set { _CODE = value; }
        }
        public int ORDER
        {
            get { return _ORDER; }
            set { _ORDER = value; }
        }

        #endregion Operational Properties
        public REPORTS_MENUS()
        {
        }

        #region Public Load Method
        /// <summary>
        /// Loads into this instance instead of constructing a new one. It stores ID as the key,
        /// then Load may overwrite ID, NAME, NAME2, CAM_APP_ID, CAM_SYS_CODE and CRG_COM_ID by ref.
        /// </summary>
        public void getReportMenusByID(int ID)
        {
            this._ID = ID;
            Load();
        }
        #endregion Public Load Method
        #region Parameterized Constructors
        /// <summary>
        /// The int COM_ID goes into the nullable CRG_COM_ID, so this overload always sets a
        /// company. ID and CAM_APP_ID stay 0 and CAM_SYS_CODE stays null until they are set.
        /// </summary>
        public REPORTS_MENUS(string CODE, string NAME, string NAME2, int ORDER, int COM_ID)
        {           
            this._CODE = CODE;
            this._NAME = NAME;
            this._NAME2 = NAME2;
            this._ORDER = ORDER;
            this._CRG_COM_ID = COM_ID;
        }
        /// <summary>
        /// Sets every field that Insert and Update send except CRG_COM_ID, which stays null unless
        /// it is set through its property.
        /// </summary>
        public REPORTS_MENUS(int ID, string NAME, string NAME2, int CAM_APP_ID, string CAM_SYS_CODE)
        {
            this._ID = ID;
            this._NAME = NAME;
            this._NAME2 = NAME2;
            this._CAM_APP_ID = CAM_APP_ID;
            this._CAM_SYS_CODE = CAM_SYS_CODE;
        }

        #endregion Parameterized Constructors
        #region Private Insert Functions
        /// <summary>
        /// Passes the current ID with the other values, stores the int the DAL returns as ID, and
        /// returns it. After the call, ID holds what the DAL handed back rather than what the
        /// caller set.
        /// </summary>
        public int Insert()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.REPORTS_MENUS_DAL DAL = new Modules.DAL.DataBase.REPORTS_MENUS_DAL();
                _ID = DAL.Insert(this._ID, this._NAME, this._NAME2, this._CAM_APP_ID, this._CAM_SYS_CODE, this._CRG_COM_ID);
                return _ID;
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.REPORTS_MENUS_DAL_My_SQL DAL = new Modules.DAL.DataBase.REPORTS_MENUS_DAL_My_SQL();
                _ID = DAL.Insert(this._ID, this._NAME, this._NAME2, this._CAM_APP_ID, this._CAM_SYS_CODE, this._CRG_COM_ID);
                return _ID;
            }
            else
            {
                Modules.DAL.DataBase.REPORTS_MENUS_DAL_SQL DAL = new Modules.DAL.DataBase.REPORTS_MENUS_DAL_SQL();
                _ID = DAL.Insert(this._ID, this._NAME, this._NAME2, this._CAM_APP_ID, this._CAM_SYS_CODE, this._CRG_COM_ID);
                return _ID;

            }
        }
        #endregion Private Insert Functions
        #region Private Update Functions
        /// <summary>
        /// Writes all six fields, ID first, with the same argument order on every path. Nothing is
        /// returned or read back.
        /// </summary>
        public void Update()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.REPORTS_MENUS_DAL DAL = new Modules.DAL.DataBase.REPORTS_MENUS_DAL();
                DAL.Update(this._ID, this._NAME, this._NAME2, this._CAM_APP_ID, this._CAM_SYS_CODE, this._CRG_COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.REPORTS_MENUS_DAL_My_SQL DAL = new Modules.DAL.DataBase.REPORTS_MENUS_DAL_My_SQL();
                DAL.Update(this._ID, this._NAME, this._NAME2, this._CAM_APP_ID, this._CAM_SYS_CODE, this._CRG_COM_ID);
            }
            else
            {
                Modules.DAL.DataBase.REPORTS_MENUS_DAL_SQL DAL = new Modules.DAL.DataBase.REPORTS_MENUS_DAL_SQL();
                DAL.Update(this._ID, this._NAME, this._NAME2, this._CAM_APP_ID, this._CAM_SYS_CODE, this._CRG_COM_ID);

            }
        }
        #endregion Private Update Functions
        #region Load Method
        /// <summary>
        /// Passes every field by ref, ID first, so the ID already set is what the DAL receives, and
        /// each field may be overwritten with loaded values.
        /// </summary>
        public void Load()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.REPORTS_MENUS_DAL DAL = new Modules.DAL.DataBase.REPORTS_MENUS_DAL();
                DAL.Load(ref _ID, ref _NAME, ref _NAME2, ref _CAM_APP_ID, ref _CAM_SYS_CODE, ref _CRG_COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.REPORTS_MENUS_DAL_My_SQL DAL = new Modules.DAL.DataBase.REPORTS_MENUS_DAL_My_SQL();
                DAL.Load(ref _ID, ref _NAME, ref _NAME2, ref _CAM_APP_ID, ref _CAM_SYS_CODE, ref _CRG_COM_ID);
            }
            else
            {
                Modules.DAL.DataBase.REPORTS_MENUS_DAL_SQL DAL = new Modules.DAL.DataBase.REPORTS_MENUS_DAL_SQL();
                DAL.Load(ref _ID, ref _NAME, ref _NAME2, ref _CAM_APP_ID, ref _CAM_SYS_CODE, ref _CRG_COM_ID);

            }
        }
        #endregion Load Method

        /// <summary>
        /// Looks up the menu by report code instead of by ID. The code is passed by value between
        /// CAM_SYS_CODE and CRG_COM_ID. ID comes back by ref, so later Update or Delete calls use
        /// the loaded ID.
        /// </summary>
        public void Load(string sRPT_CODE)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.REPORTS_MENUS_DAL DAL = new Modules.DAL.DataBase.REPORTS_MENUS_DAL();
                DAL.LoadByRptCode(ref _ID, ref _NAME, ref _NAME2, ref _CAM_APP_ID, ref _CAM_SYS_CODE, sRPT_CODE, ref _CRG_COM_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.REPORTS_MENUS_DAL_My_SQL DAL = new Modules.DAL.DataBase.REPORTS_MENUS_DAL_My_SQL();
                DAL.LoadByRptCode(ref _ID, ref _NAME, ref _NAME2, ref _CAM_APP_ID, ref _CAM_SYS_CODE, sRPT_CODE, ref _CRG_COM_ID);
            }
            else
            {
                Modules.DAL.DataBase.REPORTS_MENUS_DAL_SQL DAL = new Modules.DAL.DataBase.REPORTS_MENUS_DAL_SQL();
                DAL.LoadByRptCode(ref _ID, ref _NAME, ref _NAME2, ref _CAM_APP_ID, ref _CAM_SYS_CODE, sRPT_CODE, ref _CRG_COM_ID);
               
            }
        }
    }
}
