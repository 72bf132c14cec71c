/*
 * Holds one module record keyed by CODE together with CAM_SYS_CODE, and moves it to and from the
 * database through a data-access class chosen on each call from UtilitiesBLL.CurrentDBType.
 * MODULES_DAL serves Oracle, MODULES_DAL_My_SQL serves MySql, and MODULES_DAL_SQL serves every
 * other type. Callers either fill properties and call Insert, Update or Delete, or use the two-key
 * constructor, which loads the record at once. The SQL path passes fewer values than the Oracle
 * and MySQL paths, so Order, CAM_APP_ID and the audit fields travel only through those two.
 */
using System;
using JalvoTro.BLL;

namespace Modules.BLL
{
    public class MODULES
    {
        private string _CODE;
        private string _NAME;
        private string _NAME2;
        private string _CAM_SYS_CODE;
        /// <summary>
        /// Nullable so a module can have no order; the value is passed as it stands to the Oracle
        /// and MySQL DAL calls.
        /// </summary>
        private int? _Order;
        private string _ModifyBy;
        /// <summary>
        /// Set only through modificationDate. Update sends it as it is, so if a caller never sets
        /// it the DAL receives default(DateTime), which is DateTime.MinValue.
        /// </summary>
        private DateTime _ModificationDate;

        private string _CreatedBy;

        /// <summary>
        /// Like the modification date, this stays DateTime.MinValue unless CreationDate is set
        /// before Insert.
        /// </summary>
        private DateTime _CreationDate;
     

        #region Delete Method
        /// <summary>
        /// Deletes by the pair CODE and CAM_SYS_CODE and returns the DAL's string result unchanged.
        /// The Oracle test returns early, so the second test runs only for non-Oracle types, and
        /// any type that is neither Oracle nor MySql falls to the SQL class.
        /// </summary>
        public string Delete()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.MODULES_DAL DAL = new Modules.DAL.DataBase.MODULES_DAL();
                return DAL.Delete(this._CODE,this._CAM_SYS_CODE);
            }
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.MODULES_DAL_My_SQL DAL = new Modules.DAL.DataBase.MODULES_DAL_My_SQL();
                return DAL.Delete(this._CODE,this._CAM_SYS_CODE);
            }
            else
            {
                Modules.DAL.DataBase.MODULES_DAL_SQL DAL = new Modules.DAL.DataBase.MODULES_DAL_SQL();
                return DAL.Delete(this._CODE,this._CAM_SYS_CODE);

            }
        }
        #endregion Delete Method



        #region Operational Properties
        public string CODE
        {
            get { return _CODE; }
            set { _CODE = value; }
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
        public string CAM_SYS_CODE
        {
            get { return _CAM_SYS_CODE; }
            set { _CAM_SYS_CODE = value; }
        }
        /// <summary>
        /// Backed by _CAM_APP_ID, which is declared further down. Only Load on the Oracle and MySQL
        /// paths fills it, and neither Insert nor Update sends it.
        /// </summary>
        public int CAM_APP_ID
        {
            get { return _CAM_APP_ID; }
            set { _CAM_APP_ID = value; }
        }
        public int? Order
        {
            get { return _Order; }
            set { _Order = value; }
        }
        public string CreatedBy
        {
            get { return _CreatedBy; }
            set { _CreatedBy = value; }
        }
        public string ModifiedBy
        {
            get { return _ModifyBy; }
            set { _ModifyBy = value; }
        }
        public DateTime modificationDate
        {
            get { return _ModificationDate; }
            set { _ModificationDate = value; }
        }
        public DateTime CreationDate
        {
            get { return _CreationDate; }
            set { _CreationDate = value; }
        }

        private int _CAM_APP_ID;
        #endregion Operational Properties
        public MODULES()
        {
        }
        #region Public Load Method
        /// <summary>
        /// Sets the key pair and calls Load at once, so this overload queries the database. On the
        /// SQL path Order and CAM_APP_ID are not loaded and stay null and 0.
        /// </summary>
        public MODULES(string CODE,string CAM_SYS_CODE)
        {
            _CODE = CODE;
            _CAM_SYS_CODE = CAM_SYS_CODE;
            Load();
        }
        #endregion Public Load Method
        #region Parameterized Constructors

        /// <summary>
        /// Builds a record in memory for Insert or Update. Order, CAM_APP_ID and the audit fields
        /// stay at their defaults until they are set through properties.
        /// </summary>
        public MODULES(string CODE, string NAME, string NAME2, string CAM_SYS_CODE) 
        {
            this._CODE = CODE;
            this._NAME = NAME;
            this._NAME2 = NAME2;
            this._CAM_SYS_CODE = CAM_SYS_CODE;
        }
        #endregion Parameterized Constructors
        #region Private Insert Functions
        /// <summary>
        /// Sends the current state to the DAL, replaces CODE with the string the DAL returns, and
        /// returns that string. Oracle and MySQL also receive Order, CreatedBy and CreationDate,
        /// while the SQL path sends only CODE, NAME, NAME2 and CAM_SYS_CODE.
        /// </summary>
        public string Insert()
        {
           
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.MODULES_DAL DAL = new Modules.DAL.DataBase.MODULES_DAL();
                _CODE = DAL.Insert(this._CODE, this._NAME, this._NAME2, this._CAM_SYS_CODE, this._Order, this._CreatedBy, this._CreationDate);
                return _CODE;
            }
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.MODULES_DAL_My_SQL DAL = new Modules.DAL.DataBase.MODULES_DAL_My_SQL();
                _CODE = DAL.Insert(this._CODE, this._NAME, this._NAME2, this._CAM_SYS_CODE, this._Order, this._CreatedBy, this._CreationDate);
                return _CODE;
            }
            else
            {
                Modules.DAL.DataBase.MODULES_DAL_SQL DAL = new Modules.DAL.DataBase.MODULES_DAL_SQL();
                _CODE = DAL.Insert(this._CODE, this._NAME, this._NAME2, this._CAM_SYS_CODE);
                return _CODE;
            }
        }
        #endregion Private Insert Functions
        #region Private Update Functions
        /// <summary>
        /// Writes the current fields back with CODE and CAM_SYS_CODE among the arguments. Nothing
        /// is returned and no field changes here. ModifiedBy and modificationDate go only to Oracle
        /// and MySQL.
        /// </summary>
        public void Update()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.MODULES_DAL DAL = new Modules.DAL.DataBase.MODULES_DAL();
                DAL.Update(this._CODE,this._NAME,this._NAME2,this._CAM_SYS_CODE,_Order,this._ModifyBy,this._ModificationDate);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.MODULES_DAL_My_SQL DAL = new Modules.DAL.DataBase.MODULES_DAL_My_SQL();
                DAL.Update(this._CODE, this._NAME, this._NAME2, this._CAM_SYS_CODE, _Order, this._ModifyBy, this._ModificationDate);
            }
            else
            {
                Modules.DAL.DataBase.MODULES_DAL_SQL DAL = new Modules.DAL.DataBase.MODULES_DAL_SQL();
                DAL.Update(this._CODE,this._NAME,this._NAME2,this._CAM_SYS_CODE);
            }
        }
        #endregion Private Update Functions
        #region Load Method
        /// <summary>
        /// Passes fields by ref, so the DAL writes loaded values straight into this object, CODE
        /// and CAM_SYS_CODE included. Their current values are what the DAL receives. On the SQL
        /// path Order and CAM_APP_ID are not passed and keep their previous values.
        /// </summary>
        public void Load()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.MODULES_DAL DAL = new Modules.DAL.DataBase.MODULES_DAL();
                DAL.Load(ref _CODE,ref _NAME,ref _NAME2,ref _CAM_SYS_CODE, ref _Order,ref _CAM_APP_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.MODULES_DAL_My_SQL DAL = new Modules.DAL.DataBase.MODULES_DAL_My_SQL();
                DAL.Load(ref _CODE, ref _NAME, ref _NAME2, ref _CAM_SYS_CODE, ref _Order, ref _CAM_APP_ID);
            }
            else
            {
                Modules.DAL.DataBase.MODULES_DAL_SQL DAL = new Modules.DAL.DataBase.MODULES_DAL_SQL();
                DAL.Load(ref _CODE, ref _NAME, ref _NAME2, ref _CAM_SYS_CODE);
            }
        }
        #endregion Load Method
    }
}
