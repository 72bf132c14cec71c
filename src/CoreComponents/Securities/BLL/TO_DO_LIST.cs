/*
 * Represents one to-do item, with its dates, priority, order, status, notes and parent link. It
 * saves, changes, removes and lists items through a data class chosen from
 * UtilitiesBLL.CurrentDBType on each call: TO_DO_LIST_DAL for Oracle, and TO_DO_LIST_DAL_MySQL for
 * every other database type. Insert stores the id it gets back in ID, so the same instance can
 * then be passed to Update or Delete, which both send _ID. Load uses only USERNAME and CAM_APP_ID
 * from the instance and returns a fresh list of items.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Web.Security;
using System.Security;
using System.DirectoryServices;
using System.Web;
using CoreComponents.Securities.DAL;
using CoreComponents.Securities.DAL_SQL;
using CoreComponents.Securities.DAL_MySQL;
using JalvoTro.BLL;
namespace CoreComponents.Securities.BLL
{
    public class TO_DO_LIST
    {
        public TO_DO_LIST() { }

        private int _ID;
        public int ID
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

        private string _USERNAME;
        public string USERNAME
        {
            get
            {
                return _USERNAME;
            }
            set
            {
                _USERNAME = value;
            }
        }

        private string _DESCRIPTION;
        public string DESCRIPTION
        {
            get
            {
                return _DESCRIPTION;
            }
            set
            {
                _DESCRIPTION = value;
            }
        }
        /// <summary>
        /// Nullable, like END_DATE, so an item can be saved with no start or end date.
        /// </summary>
        private DateTime? _START_DATE;
        public DateTime? START_DATE
        {
            get
            {
                return _START_DATE;
            }
            set
            {
                _START_DATE = value;
            }
        }
        private DateTime? _END_DATE;
        public DateTime? END_DATE
        {
            get
            {
                return _END_DATE;
            }
            set
            {
                _END_DATE = value;
            }
        }
        private int _PRIORITY;
        public int PRIORITY
        {
            get
            {
                return _PRIORITY;
            }
            set
            {
                _PRIORITY = value;
            }
        }
        /// <summary>
        /// Held as a nullable DateTime rather than a TimeSpan and passed to the data class
        /// unchanged.
        /// </summary>
        private DateTime? _DURATION;
        public DateTime? DURATION
        {
            get
            {
                return _DURATION;
            }
            set
            {
                _DURATION = value;
            }
        }

        /// <summary>
        /// Nullable so an item can be sent without a position.
        /// </summary>
        private int? _ITEM_ORDER;
        public int? ITEM_ORDER
        {
            get
            {
                return _ITEM_ORDER;
            }
            set
            {
                _ITEM_ORDER = value;
            }
        }
        private int _STATUS;
        public int STATUS
        {
            get
            {
                return _STATUS;
            }
            set
            {
                _STATUS = value;
            }
        }
        /// <summary>
        /// Not nullable, so if it is never set, Insert and Update send DateTime.MinValue.
        /// </summary>
        private DateTime _STATUS_DATE;
        public DateTime STATUS_DATE
        {
            get
            {
                return _STATUS_DATE;
            }
            set
            {
                _STATUS_DATE = value;
            }
        }

        private string _NOTES;
        public string NOTES
        {
            get
            {
                return _NOTES;
            }
            set
            {
                _NOTES = value;
            }
        }

        /// <summary>
        /// Load uses this field, together with USERNAME, to choose which items to return.
        /// </summary>
        private int _CAM_APP_ID;
        public int CAM_APP_ID
        {
            get
            {
                return _CAM_APP_ID;
            }
            set
            {
                _CAM_APP_ID = value;
            }
        }

        /// <summary>
        /// Nullable, so an item can be sent with no parent id.
        /// </summary>
        private int? _PARENT_ITEM_ID;
        public int? PARENT_ITEM_ID
        {
            get
            {
                return _PARENT_ITEM_ID;
            }
            set
            {
                _PARENT_ITEM_ID = value;
            }
        }

        /// <summary>
        /// Sent by Insert only; Update sends _MODIFIED_BY and _MODIFICATION_DATE instead.
        /// </summary>
        private string _CREATED_BY;
        public string CREATED_BY
        {
            get
            {
                return _CREATED_BY;
            }
            set
            {
                _CREATED_BY = value;
            }
        }
        /// <summary>
        /// No method in this class sends this field to the data class.
        /// </summary>
        private DateTime _CREATION_DATE;
        public DateTime CREATION_DATE
        {
            get
            {
                return _CREATION_DATE;
            }
            set
            {
                _CREATION_DATE = value;
            }
        }
        private string _MODIFIED_BY;
        public string MODIFIED_BY
        {
            get
            {
                return _MODIFIED_BY;
            }
            set
            {
                _MODIFIED_BY = value;
            }
        }
        private DateTime? _MODIFICATION_DATE;
        public DateTime? MODIFICATION_DATE
        {
            get
            {
                return _MODIFICATION_DATE;
            }
            set
            {
                _MODIFICATION_DATE = value;
            }
        }


        /// <summary>
        /// Returns the id from the data class and also keeps it in _ID for a later Update or
        /// Delete. strMsg is passed by ref so that any message from the data class reaches the
        /// caller.
        /// </summary>
        public int Insert(ref string strMsg)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                TO_DO_LIST_DAL theDAL = new TO_DO_LIST_DAL();
                _ID = theDAL.ToDoInsert(_USERNAME, _DESCRIPTION, _START_DATE, _END_DATE, _PRIORITY, _DURATION, _ITEM_ORDER, _STATUS, _STATUS_DATE, _NOTES,
                    _CAM_APP_ID, _PARENT_ITEM_ID, _CREATED_BY, ref strMsg);
                return _ID;
            }
            else
            {
                TO_DO_LIST_DAL_MySQL theDAL = new TO_DO_LIST_DAL_MySQL();
                _ID = theDAL.ToDoInsert(_USERNAME, _DESCRIPTION, _START_DATE, _END_DATE, _PRIORITY, _DURATION, _ITEM_ORDER, _STATUS, _STATUS_DATE, _NOTES,
                    _CAM_APP_ID, _PARENT_ITEM_ID, _CREATED_BY, ref strMsg);
                return _ID;
            }
        }

        /// <summary>
        /// Removes the item whose id is in _ID, so set ID or call Insert first. strMsg returns any
        /// message from the data class.
        /// </summary>
        public void Delete(ref string strMsg)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                TO_DO_LIST_DAL theDAL = new TO_DO_LIST_DAL();
                theDAL.Delete(_ID, ref strMsg);
                return;
            }
            else
            {
                TO_DO_LIST_DAL_MySQL theDAL = new TO_DO_LIST_DAL_MySQL();
                theDAL.Delete(_ID, ref strMsg);
                return;
            }
        }

        /// <summary>
        /// Sends every item field plus the modification fields, keyed by _ID. Unlike Insert and
        /// Delete, it has no message parameter, so no result reaches the caller.
        /// </summary>
        public void Update()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                TO_DO_LIST_DAL theDAL = new TO_DO_LIST_DAL();
                theDAL.Update(_ID, _USERNAME, _DESCRIPTION, _START_DATE, _END_DATE, _PRIORITY, _DURATION, _ITEM_ORDER, _STATUS, _STATUS_DATE, _NOTES,
                        _CAM_APP_ID, _PARENT_ITEM_ID, _MODIFIED_BY, _MODIFICATION_DATE);

            }
            else
            {
                TO_DO_LIST_DAL_MySQL theDAL = new TO_DO_LIST_DAL_MySQL();
                theDAL.Update(_ID, _USERNAME, _DESCRIPTION, _START_DATE, _END_DATE, _PRIORITY, _DURATION, _ITEM_ORDER, _STATUS, _STATUS_DATE, _NOTES,
                        _CAM_APP_ID, _PARENT_ITEM_ID, _MODIFIED_BY, _MODIFICATION_DATE);
            }
        }


        /// <summary>
        /// Starts from a new empty list on each call and lets the data class fill it through ref.
        /// It then returns whatever that reference holds afterwards. Only USERNAME and CAM_APP_ID
        /// are sent, so the other fields of this instance do not affect the result.
        /// </summary>
        public List<TO_DO_LIST> Load()
        {
            List<TO_DO_LIST> theTO_DO_LIST_List = new List<TO_DO_LIST>();
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                TO_DO_LIST_DAL theDAL = new TO_DO_LIST_DAL();
                theDAL.LoadAll(_USERNAME, _CAM_APP_ID, ref theTO_DO_LIST_List);
            }
            else
            {
                TO_DO_LIST_DAL_MySQL theDAL = new TO_DO_LIST_DAL_MySQL();
                theDAL.LoadAll(_USERNAME, _CAM_APP_ID, ref theTO_DO_LIST_List);
            }

            return theTO_DO_LIST_List;
        }
    }
}
