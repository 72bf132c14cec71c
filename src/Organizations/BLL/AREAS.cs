/*
 * Holds one area record and moves it to and from the database through the data-access class that
 * matches UtilitiesBLL.CurrentDBType: AREAS_DAL for Oracle, AREAS_DAL_My_SQL for MySql, and
 * AREAS_DAL_SQL for any other value. A record is identified in two ways, by the nullable ID or by
 * the triple CODE, CRG_CNT_CODE and CRG_CTY_CODE. Load and Update use the ID only when it is
 * greater than zero and otherwise use the triple, while Delete always uses the triple. Load fills
 * the fields through ref arguments, so callers set the identifying fields first and read the
 * properties afterwards.
 */
using JalvoTro.BLL;
using System.Data.SqlClient;

namespace Organizations.BLL
{
    public class AREAS
    {
        private int _CODE;
        private string _CRG_CNT_CODE;
        private int _CRG_CTY_CODE;
        private string _NAME;
        private string _NAME2;
        /// <summary>
        /// Null and zero both count as having no ID, because the &gt; 0 checks in Load and Update
        /// are false for them. For example, ID = null or 0 sends Load to the triple-based call,
        /// while ID = 12 sends it to LoadByID.
        /// </summary>
        private int? _ID;

        public int CODE
        {
            get
            {
                return _CODE;
            }
            set
            {
                _CODE = value;
            }
        }

        public string CRG_CNT_CODE
        {
            get
            {
                return _CRG_CNT_CODE;
            }
            set
            {
                _CRG_CNT_CODE = value;
            }
        }

        public int CRG_CTY_CODE
        {
            get
            {
                return _CRG_CTY_CODE;
            }
            set
            {
                _CRG_CTY_CODE = value;
            }
        }

        public string NAME
        {
            get
            {
                return _NAME;
            }
            set
            {
                _NAME = value;
            }
        }

        public string NAME2
        {
            get
            {
                return _NAME2;
            }
            set
            {
                _NAME2 = value;
            }
        }

        public int? ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
            }
        }


        public AREAS()
        {
        }

        /// <summary>
        /// Sets the three key fields and loads the rest, but leaves ID as it is. If ID already
        /// holds a positive value, Load reads by that ID instead of by the triple just given.
        /// </summary>
        public void getAreas(int CODE, string CRG_CNT_CODE, int CRG_CTY_CODE)
        {

            _CODE = CODE;
            _CRG_CNT_CODE = CRG_CNT_CODE;
            _CRG_CTY_CODE = CRG_CTY_CODE;
            Load();
        }
        /// <summary>
        /// Sets only the ID and loads at once. With an ID of zero or below, Load falls back to the
        /// triple, which in a fresh object still holds its defaults of 0, null and 0.
        /// </summary>
        public AREAS(int ID)
        {
            _ID = ID;
            Load();
        }

        /// <summary>
        /// Only copies values and does no database work. Use it before Insert, or before Update or
        /// Delete when the key fields are already known.
        /// </summary>
        public AREAS(int CODE, string CRG_CNT_CODE, int CRG_CTY_CODE, string NAME, string NAME2, int? ID)
        {
            _CODE = CODE;
            _CRG_CNT_CODE = CRG_CNT_CODE;
            _CRG_CTY_CODE = CRG_CTY_CODE;
            _NAME = NAME;
            _NAME2 = NAME2;
            _ID = ID;
        }

        // Insert
        public void Insert()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                DAL.DataBase.AREAS_DAL myAREAS = new DAL.DataBase.AREAS_DAL();
                // Both CODE and ID are overwritten here: CODE from the return value, and ID
                // through the out argument, which the callee must assign.
                _CODE = myAREAS.Insert(_CODE, _CRG_CNT_CODE, _CRG_CTY_CODE, _NAME, _NAME2, out _ID);
            }

            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                DAL.DataBase.AREAS_DAL_My_SQL myAREAS_My_SQL = new DAL.DataBase.AREAS_DAL_My_SQL();
                _CODE = myAREAS_My_SQL.Insert(_CODE, _CRG_CNT_CODE, _CRG_CTY_CODE, _NAME, _NAME2, out _ID);
            }
            else
            {
                DAL.DataBase.AREAS_DAL_SQL myAREAS = new DAL.DataBase.AREAS_DAL_SQL();
                _CODE = myAREAS.Insert(_CODE, _CRG_CNT_CODE, _CRG_CTY_CODE, _NAME, _NAME2, out _ID);
            }
        }

        // Update 
        public void Update()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                DAL.DataBase.AREAS_DAL myAREAS = new DAL.DataBase.AREAS_DAL();
                // A positive ID sends all five values plus the ID to UpdateByID. A null, zero or
                // negative ID uses Update, which receives no ID and so relies on the triple alone.
                if (_ID > 0)
                    myAREAS.UpdateByID(_CODE, _CRG_CNT_CODE, _CRG_CTY_CODE, _NAME, _NAME2, _ID);
                else
                    myAREAS.Update(_CODE, _CRG_CNT_CODE, _CRG_CTY_CODE, _NAME, _NAME2);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                DAL.DataBase.AREAS_DAL_My_SQL myAREAS_My_SQL = new DAL.DataBase.AREAS_DAL_My_SQL();
                if (_ID > 0)
                    myAREAS_My_SQL.UpdateByID(_CODE, _CRG_CNT_CODE, _CRG_CTY_CODE, _NAME, _NAME2, _ID);
                else
                    myAREAS_My_SQL.Update(_CODE, _CRG_CNT_CODE, _CRG_CTY_CODE, _NAME, _NAME2);
            }
            else
            {
                DAL.DataBase.AREAS_DAL_SQL myAREAS = new DAL.DataBase.AREAS_DAL_SQL();
                if (_ID > 0)
                    myAREAS.UpdateByID(_CODE, _CRG_CNT_CODE, _CRG_CTY_CODE, _NAME, _NAME2, _ID);
                else
                    myAREAS.Update(_CODE, _CRG_CNT_CODE, _CRG_CTY_CODE, _NAME, _NAME2);
            }
        }


        public void Load()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                DAL.DataBase.AREAS_DAL myAREAS = new DAL.DataBase.AREAS_DAL();
                // Every field goes in by ref, so whichever call runs can overwrite any of them,
                // including ID on the triple path.
                if (_ID > 0)
                    myAREAS.LoadByID(ref _CODE, ref _CRG_CNT_CODE, ref _CRG_CTY_CODE, ref _NAME, ref _NAME2, ref _ID);
                else
                    myAREAS.Load(ref _CODE, ref _CRG_CNT_CODE, ref _CRG_CTY_CODE, ref _NAME, ref _NAME2, ref _ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                DAL.DataBase.AREAS_DAL_My_SQL myAREAS_My_SQL = new DAL.DataBase.AREAS_DAL_My_SQL();
                if (_ID > 0)
                    myAREAS_My_SQL.LoadByID(ref _CODE, ref _CRG_CNT_CODE, ref _CRG_CTY_CODE, ref _NAME, ref _NAME2, ref _ID);
                else
                    myAREAS_My_SQL.Load(ref _CODE, ref _CRG_CNT_CODE, ref _CRG_CTY_CODE, ref _NAME, ref _NAME2, ref _ID);
            }
            else
            {
                DAL.DataBase.AREAS_DAL_SQL myAREAS = new DAL.DataBase.AREAS_DAL_SQL();
                if (_ID > 0)
                    myAREAS.LoadByID(ref _CODE, ref _CRG_CNT_CODE, ref _CRG_CTY_CODE, ref _NAME, ref _NAME2, ref _ID);
                else
                    myAREAS.Load(ref _CODE, ref _CRG_CNT_CODE, ref _CRG_CTY_CODE, ref _NAME, ref _NAME2, ref _ID);
            }

        }

        // Delete
        public string Delete()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                DAL.DataBase.AREAS_DAL myAREAS = new DAL.DataBase.AREAS_DAL();
                // Deletion is keyed on the triple even when ID is set, so an object loaded by ID
                // needs its triple filled by Load first. The DAL's string result is returned
                // unchanged.
                return myAREAS.Delete(_CODE, _CRG_CNT_CODE, _CRG_CTY_CODE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                DAL.DataBase.AREAS_DAL_My_SQL myAREAS_My_SQL = new DAL.DataBase.AREAS_DAL_My_SQL();
                return myAREAS_My_SQL.Delete(_CODE, _CRG_CNT_CODE, _CRG_CTY_CODE);
            }
            else
            {
                DAL.DataBase.AREAS_DAL_SQL myAREAS = new DAL.DataBase.AREAS_DAL_SQL();
                return myAREAS.Delete(_CODE, _CRG_CNT_CODE, _CRG_CTY_CODE);
            }


        }


    }
}
