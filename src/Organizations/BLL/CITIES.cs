/*
 * Holds one city record and passes it to the data-access class for the current database type:
 * CITIES_DAL for Oracle, CITIES_DAL_My_SQL for MySql and CITIES_DAL_SQL for any other value. A
 * city can be addressed in two ways, by its nullable ID or by its CODE together with CRG_CNT_CODE.
 * Load and Update use the ID-based call when the ID is positive and the code-based call otherwise.
 * Fields are filled through the constructors or properties before a call, and Load writes its
 * results back into the same fields by ref.
 */
using Organizations.DAL.DataBase;
using Organizations.DAL;

using JalvoTro.BLL;
using Organizations.BLL;
using CoreComponents;

namespace Organizations.BLL
{
    public class CITIES
    {
        /// <summary>
        /// Together with _CRG_CNT_CODE, this forms the key used by Delete, and by Load and Update
        /// when no positive ID is set.
        /// </summary>
        private int _CODE;
        private string _CRG_CNT_CODE;
        private string _NAME;
        private string _NAME2;
        private int _PHONE_CODE;
        /// <summary>
        /// Nullable; a positive value switches Load and Update to their ID-based calls. Of the
        /// three Insert paths, only the fallback path assigns it.
        /// </summary>
        private int? _ID;
        private int? _CITY_TYPE;
        private int? _CRG_CTY_CODE;
        /// <summary>
        /// Deletes by CODE and country code rather than by ID, even when an ID is set, and returns
        /// the data layer's string result as is.
        /// </summary>
        public string Delete()
        {

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                CITIES_DAL objCITIES_DAL = new CITIES_DAL();
                return objCITIES_DAL.Delete(this._CODE, this._CRG_CNT_CODE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                CoreComponents.Organizations.DAL_MySQL.CITIES_DAL_My_SQL objCITIES_DAL_My_SQL = new CoreComponents.Organizations.DAL_MySQL.CITIES_DAL_My_SQL();
                return objCITIES_DAL_My_SQL.Delete(this._CODE, this._CRG_CNT_CODE);
            }
            else
            {
                CITIES_DAL_SQL objCITIES_DAL = new CITIES_DAL_SQL();
                return objCITIES_DAL.Delete(this._CODE, this._CRG_CNT_CODE);
            }
        }
        public int CODE
        {
            set { _CODE = value; }
            get { return _CODE; }
        }
        public string CRG_CNT_CODE
        {
            set { _CRG_CNT_CODE = value; }
            get { return _CRG_CNT_CODE; }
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
        public int PHONE_CODE
        {
            set { _PHONE_CODE = value; }
            get { return _PHONE_CODE; }
        }
        public int? ID
        {
            set { _ID = value; }
            get { return _ID; }
        }
        public int? CITY_TYPE
        {
            get { return _CITY_TYPE; }
            set { _CITY_TYPE = value; }
        }

        public int? CRG_CTY_CODE
        {
            get { return _CRG_CTY_CODE; }
            set { _CRG_CTY_CODE = value; }
        }

        public CITIES()
        {
        }

        /// <summary>
        /// Sets CODE and country code, then calls Load. With no positive ID, Load takes the
        /// code-based path; if the object already holds a positive ID, Load goes by ID instead and
        /// these two values are only passed along by ref.
        /// </summary>
        public void getCites(int CODE, string CRG_CNT_CODE)
        {
            _CODE = CODE;
            _CRG_CNT_CODE = CRG_CNT_CODE;
            Load();
        }


        /// <summary>
        /// Sets the ID and loads at once. A positive ID loads by ID; for 0 or a negative number,
        /// Load falls back to the code-based call with CODE 0 and a null country code.
        /// </summary>
        public CITIES(int ID)
        {
            _ID = ID;
            Load();
        }

        /// <summary>
        /// Copies the arguments into the fields with no checks and touches no storage.
        /// </summary>
        public CITIES(int CODE, string CRG_CNT_CODE, string NAME, string NAME2, int PHONE_CODE, int? ID, int? CITY_TYPE, int? CRG_CTY_CODE)
        {
            this._CODE = CODE;
            this._CRG_CNT_CODE = CRG_CNT_CODE;
            this._NAME = NAME;
            this._NAME2 = NAME2;
            this._PHONE_CODE = PHONE_CODE;
            this._ID = ID;
            this._CITY_TYPE = CITY_TYPE;
            this._CRG_CTY_CODE = CRG_CTY_CODE;
        }
        /// <summary>
        /// Sends CODE, country code, names, phone code, type and CRG_CTY_CODE, and returns the data
        /// layer's string result; the ID is not sent. The Oracle and MySql paths leave _ID as it
        /// was, and only the fallback path receives a new value through the out parameter.
        /// </summary>
        public string Insert()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                CITIES_DAL objCITIES_DAL = new CITIES_DAL();
                return objCITIES_DAL.Insert(_CODE, _CRG_CNT_CODE, _NAME, _NAME2, _PHONE_CODE, _CITY_TYPE, _CRG_CTY_CODE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                CoreComponents.Organizations.DAL_MySQL.CITIES_DAL_My_SQL objCITIES_DAL_My_SQL = new CoreComponents.Organizations.DAL_MySQL.CITIES_DAL_My_SQL();
                return objCITIES_DAL_My_SQL.Insert(_CODE, _CRG_CNT_CODE, _NAME, _NAME2, _PHONE_CODE, _CITY_TYPE, _CRG_CTY_CODE);
            }
            else
            {
                CITIES_DAL_SQL objCITIES_DAL = new CITIES_DAL_SQL();
                return objCITIES_DAL.Insert(_CODE, _CRG_CNT_CODE, _NAME, _NAME2, _PHONE_CODE, out _ID, _CITY_TYPE, _CRG_CTY_CODE);
            }
        }
        /// <summary>
        /// Chooses the call by ID: for example, _ID 5 goes through UpdateByID, while a null or 0
        /// _ID goes through Update, where CODE and country code identify the row. In C#, null &gt;
        /// 0 is false, so a null ID never reaches UpdateByID.
        /// </summary>
        public void Update()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                CITIES_DAL objCITIES_DAL = new CITIES_DAL();
                if (_ID > 0 && _ID != null)
                    objCITIES_DAL.UpdateByID(_CODE, _CRG_CNT_CODE, _NAME, _NAME2, _PHONE_CODE, _ID, _CITY_TYPE, _CRG_CTY_CODE);
                else
                    objCITIES_DAL.Update(_CODE, _CRG_CNT_CODE, _NAME, _NAME2, _PHONE_CODE, _CITY_TYPE, _CRG_CTY_CODE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                if (_ID > 0 && _ID != null)
                {
                    CoreComponents.Organizations.DAL_MySQL.CITIES_DAL_My_SQL objCITIES_DAL_My_SQL = new CoreComponents.Organizations.DAL_MySQL.CITIES_DAL_My_SQL();
                    objCITIES_DAL_My_SQL.UpdateByID(_CODE, _CRG_CNT_CODE, _NAME, _NAME2, _PHONE_CODE, _ID, _CITY_TYPE, _CRG_CTY_CODE);
                }
                else
                {
                    CoreComponents.Organizations.DAL_MySQL.CITIES_DAL_My_SQL objCITIES_DAL_My_SQL = new CoreComponents.Organizations.DAL_MySQL.CITIES_DAL_My_SQL();
                    objCITIES_DAL_My_SQL.Update(_CODE, _CRG_CNT_CODE, _NAME, _NAME2, _PHONE_CODE, _CITY_TYPE, _CRG_CTY_CODE);
                }
            }
            else
            {
                CITIES_DAL_SQL objCITIES_DAL = new CITIES_DAL_SQL();
                if (_ID > 0 && _ID != null)
                    objCITIES_DAL.UpdateByID(_CODE, _CRG_CNT_CODE, _NAME, _NAME2, _PHONE_CODE, _ID, _CITY_TYPE, _CRG_CTY_CODE);
                else
                    objCITIES_DAL.Update(_CODE, _CRG_CNT_CODE, _NAME, _NAME2, _PHONE_CODE, _CITY_TYPE, _CRG_CTY_CODE);
            }
        }
        /// <summary>
        /// Follows the same rule as Update: _ID 5 calls LoadByID, while a null or 0 _ID calls Load.
        /// Every field goes by ref, so the key fields must be set before the call, and any field
        /// may be overwritten, including the ID.
        /// </summary>
        public void Load()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                CITIES_DAL objCITIES_DAL = new CITIES_DAL();
                if (_ID > 0 && _ID != null)
                    objCITIES_DAL.LoadByID(ref _CODE, ref _CRG_CNT_CODE, ref _NAME, ref _NAME2, ref _PHONE_CODE, ref _ID, ref _CITY_TYPE, ref _CRG_CTY_CODE);
                else
                    objCITIES_DAL.Load(ref _CODE, ref _CRG_CNT_CODE, ref _NAME, ref _NAME2, ref _PHONE_CODE, ref _ID, ref _CITY_TYPE, ref _CRG_CTY_CODE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                if (_ID > 0 && _ID != null)
                {
                    CoreComponents.Organizations.DAL_MySQL.CITIES_DAL_My_SQL objCITIES_DAL_My_SQL = new CoreComponents.Organizations.DAL_MySQL.CITIES_DAL_My_SQL();
                    objCITIES_DAL_My_SQL.LoadByID(ref _CODE, ref _CRG_CNT_CODE, ref _NAME, ref _NAME2, ref _PHONE_CODE, ref _ID, ref _CITY_TYPE, ref _CRG_CTY_CODE);
                }
                else
                {
                    CoreComponents.Organizations.DAL_MySQL.CITIES_DAL_My_SQL objCITIES_DAL_My_SQL = new CoreComponents.Organizations.DAL_MySQL.CITIES_DAL_My_SQL();
                    objCITIES_DAL_My_SQL.Load(ref _CODE, ref _CRG_CNT_CODE, ref _NAME, ref _NAME2, ref _PHONE_CODE, ref _ID, ref _CITY_TYPE, ref _CRG_CTY_CODE);
                }
            }
            else
            {
                CITIES_DAL_SQL objCITIES_DAL = new CITIES_DAL_SQL();
                if (_ID > 0 && _ID != null)
                    objCITIES_DAL.LoadByID(ref _CODE, ref _CRG_CNT_CODE, ref _NAME, ref _NAME2, ref _PHONE_CODE, ref _ID, ref _CITY_TYPE, ref _CRG_CTY_CODE);
                else
                    objCITIES_DAL.Load(ref _CODE, ref _CRG_CNT_CODE, ref _NAME, ref _NAME2, ref _PHONE_CODE, ref _ID, ref _CITY_TYPE, ref _CRG_CTY_CODE);
            }
        }
    }
}
