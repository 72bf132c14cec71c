/*
 * Holds one SYSTEMS record keyed by CODE and moves it to and from the database. Every data method
 * reads UtilitiesBLL.CurrentDBType and uses SYSTEMS_DAL for Oracle, SYSTEMS_DAL_My_SQL for MySql,
 * or SYSTEMS_DAL_SQL for any other value, creating a new instance per call. The Oracle and MySql
 * paths also exchange the Order and audit fields, while the fallback path handles only the six
 * core fields. Load and Insert write back into this object's fields, so CODE must be set before
 * Load or Delete.
 */
using System;
using System.Web;

using JalvoTro.BLL;
using Modules.DAL.DataBase;

namespace Modules.BLL
{
    public class SYSTEMS
    {
        /// <summary>
        /// Keyed only by _CODE. Returns the DAL's string as is, and the initial "" is replaced on
        /// every branch.
        /// </summary>
        public string Delete()
        {
            string res = "";
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                SYSTEMS_DAL dal = new SYSTEMS_DAL();
                res = dal.Delete(_CODE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                SYSTEMS_DAL_My_SQL dalx = new SYSTEMS_DAL_My_SQL();
                res = dalx.Delete(_CODE);
            }
            else
            {
                SYSTEMS_DAL_SQL dal = new SYSTEMS_DAL_SQL();
                res = dal.Delete(_CODE);
            }
            return res;
        }
        private string _CODE;
        private string _NAME;
        private string _NAME2;
        private string _SHORT_NAME;
        private string _DESTINATION;
        private int _CAM_APP_ID;
        private int? _Order;
        private string _ModifyBy;
        /// <summary>
        /// DateTime fields that are never assigned hold DateTime.MinValue, and Insert and Update
        /// still send them on the Oracle and MySql paths.
        /// </summary>
        private DateTime _ModificationDate;
        private string _CreatedBy;
        private DateTime _CreationDate;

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
        public string SHORT_NAME
        {
            get { return _SHORT_NAME; }
            set { _SHORT_NAME = value; }
        }
        public string DESTINATION
        {
            get { return _DESTINATION; }
            set { _DESTINATION = value; }
        }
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
        /// <summary>
        /// Backed by _ModifyBy, the field that Update sends.
        /// </summary>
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
        #region Constructors
        public SYSTEMS()
        {
        }
        /// <summary>
        /// Sets the key and then calls Load. The order matters because Load hands _CODE to the DAL
        /// by ref together with the fields to fill.
        /// </summary>
        public void getSystemsByCode(string CODE)
        {
            _CODE = CODE;
            Load();
        }
        public SYSTEMS(string CODE, string NAME, string NAME2, string SHORT_NAME, string DESTINATION, int CAM_APP_ID)
        {
            _CODE = CODE;
            _NAME = NAME;
            _NAME2 = NAME2;
            _SHORT_NAME = SHORT_NAME;
            _DESTINATION = DESTINATION;
            _CAM_APP_ID = CAM_APP_ID;
        }
        /// <summary>
        /// Leaves DESTINATION null and CAM_APP_ID at 0, and those values are what Insert or Update
        /// would send.
        /// </summary>
        public SYSTEMS(string CODE, string NAME, string NAME2, string SHORT_NAME)
        {
            _CODE = CODE;
            _NAME = NAME;
            _NAME2 = NAME2;
            _SHORT_NAME = SHORT_NAME;
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// _CODE is replaced by the code the DAL returns, and that value is also the method's
        /// result. CreatedBy and CreationDate are sent only on the Oracle and MySql paths, so on
        /// the fallback path they have no effect.
        /// </summary>
        public string Insert()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                SYSTEMS_DAL dal = new SYSTEMS_DAL();
                _CODE = dal.Insert(_CODE, _NAME, _NAME2, _SHORT_NAME, _DESTINATION, _CAM_APP_ID, _Order, _CreatedBy, _CreationDate);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                SYSTEMS_DAL_My_SQL dalx = new SYSTEMS_DAL_My_SQL();
                _CODE = dalx.Insert(_CODE, _NAME, _NAME2, _SHORT_NAME, _DESTINATION, _CAM_APP_ID, _Order, _CreatedBy, _CreationDate);
            }
            else
            {
                SYSTEMS_DAL_SQL dal = new SYSTEMS_DAL_SQL();
                _CODE = dal.Insert(_CODE, _NAME, _NAME2, _SHORT_NAME, _DESTINATION, _CAM_APP_ID);
            }
            return _CODE;
        }

        /// <summary>
        /// The Oracle and MySql paths also send Order, ModifiedBy and modificationDate. The
        /// fallback sends six fields. No result is kept.
        /// </summary>
        public void Update()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                SYSTEMS_DAL dal = new SYSTEMS_DAL();
                dal.Update(_CODE, _NAME, _NAME2, _SHORT_NAME, _DESTINATION, _CAM_APP_ID, _Order, _ModifyBy, _ModificationDate);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                SYSTEMS_DAL_My_SQL dalx = new SYSTEMS_DAL_My_SQL();
                dalx.Update(_CODE, _NAME, _NAME2, _SHORT_NAME, _DESTINATION, _CAM_APP_ID, _Order, _ModifyBy, _ModificationDate);
            }
            else
            {
                SYSTEMS_DAL_SQL dal = new SYSTEMS_DAL_SQL();
                dal.Update(_CODE, _NAME, _NAME2, _SHORT_NAME, _DESTINATION, _CAM_APP_ID);
            }
        }

        /// <summary>
        /// Audit fields are not passed here, so CreatedBy, ModifiedBy and both dates keep their
        /// in-memory values after a load.
        /// </summary>
        public void Load()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                SYSTEMS_DAL dal = new SYSTEMS_DAL();
                dal.Load(ref _CODE, ref _NAME, ref _NAME2, ref _SHORT_NAME, ref _DESTINATION, ref _CAM_APP_ID, ref _Order);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                SYSTEMS_DAL_My_SQL dalx = new SYSTEMS_DAL_My_SQL();
                dalx.Load(ref _CODE, ref _NAME, ref _NAME2, ref _SHORT_NAME, ref _DESTINATION, ref _CAM_APP_ID, ref _Order);
            }
            else
            {
                SYSTEMS_DAL_SQL dal = new SYSTEMS_DAL_SQL();
                // The fallback Load has no Order parameter, so _Order keeps its previous value,
                // which is null on a new instance.
                dal.Load(ref _CODE, ref _NAME, ref _NAME2, ref _SHORT_NAME, ref _DESTINATION, ref _CAM_APP_ID);
            }
        }

        #endregion
    }
}
