/*
 * Persists one domain value entry through a data-access class chosen from
 * JalvoTro.BLL.UtilitiesBLL.CurrentDBType. Oracle uses DOM_VALUES_DAL, MySql uses
 * DOM_VALUES_DAL_My_SQL, and every other value uses DOM_VALUES_DAL_SQL. Unlike DOMAINS and FORMS,
 * all three branches pass identical argument lists, so the same eight fields are stored and read
 * on every database type. Delete and getDomainValues both work from VALUE, CAM_DOM_ID and
 * CAM_APP_ID. The private fields are the shared state: Insert, Update and Delete read them, and
 * Load lets the DAL write them by ref. A new DAL object is created per call.
 */
using System;


namespace Modules.BLL
{
    public class DOM_VALUES
    {

        private int _VALUE;
        private string _NAME;
        private string _NAME2;
        private int _DOMAIN_ORDER;
        private int _CAM_DOM_ID;
        private int _CAM_APP_ID;
        /// <summary>
        /// With no access modifier, this field is private, like the others.
        /// </summary>
        Nullable<int> _CRG_COM_ID;
        private string _SHORT_NAME;
        private string _TABLE_NAME;
        private string _COL_NAME;
        private int _LANG_ID;

        public int VALUE { get { return _VALUE; } set { _VALUE = value; } }
        public string NAME { get { return _NAME; } set { _NAME = value; } }
        public string NAME2 { get { return _NAME2; } set { _NAME2 = value; } }
        public int DOMAIN_ORDER { get { return _DOMAIN_ORDER; } set { _DOMAIN_ORDER = value; } }
        public int CAM_DOM_ID { get { return _CAM_DOM_ID; } set { _CAM_DOM_ID = value; } }
        public int CAM_APP_ID { get { return _CAM_APP_ID; } set { _CAM_APP_ID = value; } }
        public Nullable<int> CRG_COM_ID { get { return _CRG_COM_ID; } set { _CRG_COM_ID = value; } }
        public string SHORT_NAME { get { return _SHORT_NAME; } set { _SHORT_NAME = value; } }
        public string TABLE_NAME { get { return _TABLE_NAME; } set { _TABLE_NAME = value; } }
        public string COL_NAME { get { return _COL_NAME; } set { _COL_NAME = value; } }
        public int LANG_ID { get { return _LANG_ID; } set { _LANG_ID = value; } }

        public DOM_VALUES() { }
        /// <summary>
        /// Sets the three values Delete also uses, then calls Load, whose ref parameters let the
        /// DAL overwrite these and the other five stored fields. For example, getDomainValues(4, 1,
        /// 2) stores CAM_DOM_ID 4, VALUE 1 and CAM_APP_ID 2 before the DAL call. The parameters
        /// take CAM_DOM_ID first and VALUE second.
        /// </summary>
        public void getDomainValues(int CAM_DOM_ID, int VALUE, int CAM_APP_ID)
        {
            this._VALUE = VALUE;
            this._CAM_DOM_ID = CAM_DOM_ID;
            this._CAM_APP_ID = CAM_APP_ID;
            this.Load();
        }

        public DOM_VALUES(string TableName, string ColName, int Lang_ID)
        {
            this._TABLE_NAME = TableName;
            this._COL_NAME = ColName;
            this._LANG_ID = Lang_ID;
            this.Load();
        }
        /// <summary>
        /// Builds an unsaved entry; TABLE_NAME, COL_NAME and LANG_ID stay null or 0. Nothing
        /// reaches the database until Insert or Update is called.
        /// </summary>
        public DOM_VALUES(int VALUE, string NAME, string NAME2, int DOMAIN_ORDER, int CAM_DOM_ID, int CAM_APP_ID, string SHORT_NAME, Nullable<int> CRG_COM_ID)
        {
            this._VALUE = VALUE;
            this._NAME = NAME;
            this._NAME2 = NAME2;
            this._DOMAIN_ORDER = DOMAIN_ORDER;
            this._CAM_DOM_ID = CAM_DOM_ID;
            this._CAM_APP_ID = CAM_APP_ID;
            this._SHORT_NAME = SHORT_NAME;
            this._CRG_COM_ID = CRG_COM_ID;
        }

        /// <summary>
        /// Insert returns nothing, so unlike DOMAINS.Insert no identifier comes back. VALUE is sent
        /// exactly as the caller set it.
        /// </summary>
        public void Insert()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.DOM_VALUES_DAL theDOM_VALUES_DAL;
                theDOM_VALUES_DAL = new Modules.DAL.DataBase.DOM_VALUES_DAL();
                theDOM_VALUES_DAL.Insert(this._VALUE, this._NAME, this._NAME2, this._DOMAIN_ORDER,
                            this._CAM_DOM_ID, this._CAM_APP_ID, this._SHORT_NAME, this._CRG_COM_ID);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.DOM_VALUES_DAL_My_SQL theDOM_VALUES_DAL;
                theDOM_VALUES_DAL = new Modules.DAL.DataBase.DOM_VALUES_DAL_My_SQL();
                theDOM_VALUES_DAL.Insert(this._VALUE, this._NAME, this._NAME2, this._DOMAIN_ORDER,
                            this._CAM_DOM_ID, this._CAM_APP_ID, this._SHORT_NAME, this._CRG_COM_ID);
            }
            else
            {
                Modules.DAL.DataBase.DOM_VALUES_DAL_SQL theDOM_VALUES_DAL;
                theDOM_VALUES_DAL = new Modules.DAL.DataBase.DOM_VALUES_DAL_SQL();
                theDOM_VALUES_DAL.Insert(this._VALUE, this._NAME, this._NAME2, this._DOMAIN_ORDER,
                            this._CAM_DOM_ID, this._CAM_APP_ID, this._SHORT_NAME, this._CRG_COM_ID);
            }
        }

        /// <summary>
        /// Sends all eight stored fields to the selected DAL's Update, in the same order as Insert,
        /// and returns nothing.
        /// </summary>
        public void Update()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.DOM_VALUES_DAL theDOM_VALUES_DAL;
                theDOM_VALUES_DAL = new Modules.DAL.DataBase.DOM_VALUES_DAL();
                theDOM_VALUES_DAL.Update(this._VALUE, this._NAME, this._NAME2, this._DOMAIN_ORDER,
                    this._CAM_DOM_ID, this._CAM_APP_ID, this._SHORT_NAME, this._CRG_COM_ID);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.DOM_VALUES_DAL_My_SQL theDOM_VALUES_DAL;
                theDOM_VALUES_DAL = new Modules.DAL.DataBase.DOM_VALUES_DAL_My_SQL();
                theDOM_VALUES_DAL.Update(this._VALUE, this._NAME, this._NAME2, this._DOMAIN_ORDER,
                    this._CAM_DOM_ID, this._CAM_APP_ID, this._SHORT_NAME, this._CRG_COM_ID);
            }
            else
            {
                Modules.DAL.DataBase.DOM_VALUES_DAL_SQL theDOM_VALUES_DAL;
                theDOM_VALUES_DAL = new Modules.DAL.DataBase.DOM_VALUES_DAL_SQL();
                theDOM_VALUES_DAL.Update(this._VALUE, this._NAME, this._NAME2, this._DOMAIN_ORDER,
                    this._CAM_DOM_ID, this._CAM_APP_ID, this._SHORT_NAME, this._CRG_COM_ID);
            }
        }
        /// <summary>
        /// Passes VALUE, CAM_DOM_ID and CAM_APP_ID in that order, which differs from the order of
        /// getDomainValues (CAM_DOM_ID, VALUE, CAM_APP_ID). Swapping the two ints would still
        /// compile.
        /// </summary>
        public void Delete()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.DOM_VALUES_DAL theDOM_VALUES_DAL;
                theDOM_VALUES_DAL = new Modules.DAL.DataBase.DOM_VALUES_DAL();
                theDOM_VALUES_DAL.Delete(this._VALUE, this._CAM_DOM_ID, this._CAM_APP_ID);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.DOM_VALUES_DAL_My_SQL theDOM_VALUES_DAL;
                theDOM_VALUES_DAL = new Modules.DAL.DataBase.DOM_VALUES_DAL_My_SQL();
                theDOM_VALUES_DAL.Delete(this._VALUE, this._CAM_DOM_ID, this._CAM_APP_ID);
            }
            else
            {
                Modules.DAL.DataBase.DOM_VALUES_DAL_SQL theDOM_VALUES_DAL;
                theDOM_VALUES_DAL = new Modules.DAL.DataBase.DOM_VALUES_DAL_SQL();
                theDOM_VALUES_DAL.Delete(this._VALUE, this._CAM_DOM_ID, this._CAM_APP_ID);
            }
        }
        /// <summary>
        /// Every argument is passed by ref, so the DAL can replace VALUE, CAM_DOM_ID and CAM_APP_ID
        /// as well as NAME, NAME2, DOMAIN_ORDER, SHORT_NAME and CRG_COM_ID. Anything the DAL does
        /// not assign keeps its previous value.
        /// </summary>
        public void Load()
        {

            // Any CurrentDBType other than Oracle or MySql lands in the final else, so
            // DOM_VALUES_DAL_SQL is also the fallback.
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.DOM_VALUES_DAL theDOM_VALUES_DAL;
                theDOM_VALUES_DAL = new Modules.DAL.DataBase.DOM_VALUES_DAL();
                theDOM_VALUES_DAL.Load(ref this._VALUE, ref this._NAME, ref this._NAME2, ref this._DOMAIN_ORDER,
                    ref this._CAM_DOM_ID, ref this._CAM_APP_ID, ref this._SHORT_NAME, ref this._CRG_COM_ID);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.DOM_VALUES_DAL_My_SQL theDOM_VALUES_DAL;
                theDOM_VALUES_DAL = new Modules.DAL.DataBase.DOM_VALUES_DAL_My_SQL();
                theDOM_VALUES_DAL.Load(ref this._VALUE, ref this._NAME, ref this._NAME2, ref this._DOMAIN_ORDER,
                    ref this._CAM_DOM_ID, ref this._CAM_APP_ID, ref this._SHORT_NAME, ref this._CRG_COM_ID);
            }
            else {

                Modules.DAL.DataBase.DOM_VALUES_DAL_SQL theDOM_VALUES_DAL;

                theDOM_VALUES_DAL = new Modules.DAL.DataBase.DOM_VALUES_DAL_SQL();
                theDOM_VALUES_DAL.Load(ref this._VALUE, ref this._NAME, ref this._NAME2, ref this._DOMAIN_ORDER,
                    ref this._CAM_DOM_ID, ref this._CAM_APP_ID, ref this._SHORT_NAME, ref this._CRG_COM_ID);
            }
        }

    }
}
