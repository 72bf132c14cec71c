/*
 * Holds one external-party user account as a set of fields and moves it to and from the database
 * through a data-access class chosen from UtilitiesBLL.CurrentDBType on every call. Insert, Update
 * and Delete pass the current field values, or a given list of ids, to that class. Load, and the
 * constructor taking an id, pass the fields by ref so the data class writes the stored values back
 * into them. A new data-access object is created inside each method, so this object holds no
 * connection state between calls. ID must be set before Load or Update, since both hand _ID to the
 * data class.
 */
using System;
using System.Collections;
using System.Data;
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
    public class EXTRAUSERS
    {
        private string _USERNAME;
        private string _NAME;
        private DateTime _CREATIONDATE;
        private DateTime _MODIFICATION_DATE;
        /// <summary>
        /// Backs the STATUS property; none of the database methods below read or write it.
        /// </summary>
        private string _SATAUS = null;
        /// <summary>
        /// These nullable totals have no value until a caller sets them; no method in this class
        /// fills them.
        /// </summary>
        private int? _iTotalRecords;
        private int? _iTotalDisplayRecords;


        /// <summary>
        /// The value Load and Update send to the data class; Load also receives it back by ref.
        /// </summary>
        private int _ID;
        private string _PASSWORD;
        /// <summary>
        /// Set only by the eight-argument constructor; no database call sends it.
        /// </summary>
        private string _EXTARNALPARTY;
        private System.Collections.ArrayList _IDs;
        private string _GROUPNAME;
        private string _OPERATOR;
        /// <summary>
        /// The party value that Insert and Update send and Load fills. _EXTERAL_PARTY below is a
        /// separate field that only the eight-argument constructor sets, so setting EXTERAL_PARTY
        /// has no effect on what gets saved.
        /// </summary>
        private int _EXTRAPARTY;
        private int _EXTERAL_PARTY;
        /// <summary>
        /// Sent by Insert only.
        /// </summary>
        private string _LOGEDINUSER;
        /// <summary>
        /// The operator value the data classes read and write. _OPERATOR, which the eight-argument
        /// constructor sets, and _OPERATOR_ID are separate fields that no database call sends.
        /// </summary>
        private string _OPERATORID;


        /// <summary>
        /// Sent only by Update, together with _MODIFICATION_DATE; Insert sends _CREATIONDATE
        /// instead.
        /// </summary>
        private string _MODIFIED_BY;
        private string _USERNAME_EXTERNAL;
        /// <summary>
        /// _PARENTNAME and _EXTERNAL_PARTY_NAME are filled only by Load and never sent back to the
        /// database.
        /// </summary>
        private string _PARENTNAME;
        private string _EXTERNAL_PARTY_NAME;
        private string _GROUP_NAME;
        private string _OPERATOR_ID;
        /// <summary>
        /// Receives the string Insert gets back from the data class. _ERR_Code and _ERR_MSG are
        /// passed by value to every call, so Load and Update can never change them.
        /// </summary>
        private string _ERR_MSG;
        private string _ERR_Code;

        /// <summary>
        /// Sent by Insert only on the Oracle and MySQL branches; the SQL Server insert takes no
        /// company id.
        /// </summary>
        private int _CRG_COM_ID;
        /// <summary>
        /// Not read by any method in this class.
        /// </summary>
        private ArrayList _Com_IDs;


        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        public System.Collections.ArrayList IDs
        {
            get { return _IDs; }
            set { _IDs = value; }
        }
        public int? iTotalRecords
        {
            get
            {
                return _iTotalRecords;
            }
            set
            {
                _iTotalRecords = value;
            }
        }
        public int? iTotalDisplayRecords
        {
            get
            {
                return _iTotalDisplayRecords;
            }
            set
            {
                _iTotalDisplayRecords = value;
            }
        }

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
        public DateTime CREATIONDATE
        {
            get
            {
                return _CREATIONDATE;
            }
            set
            {
                _CREATIONDATE = value;
            }
        }
        public DateTime MODIFICATION_DATE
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
        public string STATUS
        {
            get
            {
                return _SATAUS;
            }
            set
            {
                _SATAUS = value;
            }
        }
        public string PASSWORD
        {
            get
            {
                return _PASSWORD;
            }
            set
            {
                _PASSWORD = value;
            }
        }
        public string EXTARNALPARTY
        {
            get
            {
                return _EXTARNALPARTY;
            }
            set
            {
                _EXTARNALPARTY = value;
            }
        }

        public string GROUPNAME
        {
            get
            {
                return _GROUPNAME;
            }
            set
            {
                _GROUPNAME = value;
            }
        }
        public string OPERATOR
        {
            get
            {
                return _OPERATOR;
            }
            set
            {
                _OPERATOR = value;
            }
        }
        public int EXTRAPARTY
        {
            get
            {
                return _EXTRAPARTY;
            }
            set
            {
                _EXTRAPARTY = value;
            }
        }
        public int EXTERAL_PARTY
        {
            get
            {
                return _EXTERAL_PARTY;
            }
            set
            {
                _EXTERAL_PARTY = value;
            }
        }
        public string LOGEDINUSER
        {
            get
            {
                return _LOGEDINUSER;
            }
            set
            {
                _LOGEDINUSER = value;
            }
        }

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
        public string OPERATORID
        {
            get
            {
                return _OPERATORID;
            }
            set
            {
                _OPERATORID = value;
            }
        }
        public string USERNAME_EXTERNAL
        {
            get
            {
                return _USERNAME_EXTERNAL;
            }
            set
            {
                _USERNAME_EXTERNAL = value;
            }
        }
        public string PARENTNAME
        {
            get
            {
                return _PARENTNAME;
            }
            set
            {
                _PARENTNAME = value;
            }
        }
        public string EXTERNAL_PARTY_NAME
        {
            get
            {
                return _EXTERNAL_PARTY_NAME;
            }
            set
            {
                _EXTERNAL_PARTY_NAME = value;
            }
        }
        public string GROUP_NAME
        {
            get
            {
                return _GROUP_NAME;
            }
            set
            {
                _GROUP_NAME = value;
            }
        }

        public string OPERATOR_ID
        {
            get
            {
                return _OPERATOR_ID;
            }
            set
            {
                _OPERATOR_ID = value;
            }
        }

        public string ERR_MSG
        {
            get
            {
                return _ERR_MSG;
            }
            set
            {
                _ERR_MSG = value;
            }
        }
        public string ERR_Code
        {
            get
            {
                return _ERR_Code;
            }
            set
            {
                _ERR_Code = value;
            }
        }

        public int CRG_COM_ID
        {
            get
            {
                return _CRG_COM_ID;
            }
            set
            {
                _CRG_COM_ID = value;
            }
        }

        public ArrayList Com_IDs
        {
            get
            {
                return _Com_IDs;
            }
            set
            {
                _Com_IDs = value;
            }
        }

        //constructors
        public EXTRAUSERS() { }
        /// <summary>
        /// Only sets the two fields; unlike the id constructor, it does not touch the database.
        /// </summary>
        public EXTRAUSERS(string USERNAME, string NAME)
        {
            _USERNAME = USERNAME;
            _NAME = NAME;
        }

        /// <summary>
        /// Builds an instance from values already in hand without any database access. It fills
        /// _OPERATOR and _EXTERAL_PARTY, not the _OPERATORID and _EXTRAPARTY fields that Insert and
        /// Update send, so an object built this way and then saved sends zero and null for those.
        /// </summary>
        public EXTRAUSERS(int ID, string UserName, string ExtarnalParty, string Name, DateTime CreationDate, string GroupName, string Operator,int ExtarnalPartyID)
        {
            _ID = ID;
            _USERNAME = UserName;
            _EXTARNALPARTY = ExtarnalParty;
            _NAME = Name;
            _GROUPNAME = GroupName;
            _OPERATOR = Operator;
            _EXTERAL_PARTY = ExtarnalPartyID;
        }
        /// <summary>
        /// _ID is set first because Load passes it to the data class. The stored row then
        /// overwrites the other account fields through the ref parameters.
        /// </summary>
        public EXTRAUSERS(int ID)
        {
            _ID = ID;
            this.Load();
        }

        /// <summary>
        /// Returns the message string from the data class and also keeps it in _ERR_MSG for later
        /// reads. A _CREATIONDATE the caller never set goes out as DateTime.MinValue. The SQL
        /// Server branch takes one argument fewer and drops _CRG_COM_ID.
        /// </summary>
        public string Insert()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                EXTRA_USER_DAL theDAL = new EXTRA_USER_DAL();
                _ERR_MSG = theDAL.Insert(_ERR_Code, _ERR_MSG, _USERNAME_EXTERNAL, _PASSWORD, _EXTRAPARTY, _USERNAME, _LOGEDINUSER, _CREATIONDATE, _GROUPNAME, _OPERATORID, _CRG_COM_ID);
                return _ERR_MSG;
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                EXTRA_USERS_MySQL theDAL = new EXTRA_USERS_MySQL();
                _ERR_MSG = theDAL.Insert(_ERR_Code, _ERR_MSG, _USERNAME_EXTERNAL, _PASSWORD, _EXTRAPARTY, _USERNAME, _LOGEDINUSER, _CREATIONDATE, _GROUPNAME, _OPERATORID, _CRG_COM_ID);
                return _ERR_MSG;
            }
            else
            {
                EXTRA_USERS_SQL theDAL = new EXTRA_USERS_SQL();
                _ERR_MSG = theDAL.Insert(_ERR_Code, _ERR_MSG, _USERNAME_EXTERNAL, _PASSWORD, _EXTRAPARTY, _USERNAME, _LOGEDINUSER, _CREATIONDATE, _GROUPNAME, _OPERATORID);
                return _ERR_MSG;
            }
        }

        /// <summary>
        /// Every ref field, _ID included, may be overwritten by the data class. Fields outside the
        /// argument list, such as _LOGEDINUSER, _MODIFIED_BY and _CRG_COM_ID, keep whatever values
        /// they held before.
        /// </summary>
        public void Load()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                EXTRA_USER_DAL theDAL = new EXTRA_USER_DAL();
                theDAL.getExtaUserDetailsById(_ERR_Code, _ERR_MSG, ref _ID, ref _USERNAME_EXTERNAL, ref _PASSWORD, ref _EXTRAPARTY, ref _USERNAME, ref _PARENTNAME, ref _EXTERNAL_PARTY_NAME, ref _CREATIONDATE, ref _GROUPNAME, ref _OPERATORID);
            }
            else
            {
                EXTRA_USERS_MySQL theDAL = new EXTRA_USERS_MySQL();
                theDAL.getExtaUserDetailsById(_ERR_Code, _ERR_MSG, ref _ID, ref _USERNAME_EXTERNAL, ref _PASSWORD, ref _EXTRAPARTY, ref _USERNAME, ref _PARENTNAME, ref _EXTERNAL_PARTY_NAME, ref _CREATIONDATE, ref _GROUPNAME, ref _OPERATORID);
            }
        } 

        /// <summary>
        /// Sends the modification fields in place of the creation fields and leaves out _PASSWORD
        /// and _CRG_COM_ID, so those cannot be changed through this method. Nothing is returned;
        /// any message from the data class is not captured here.
        /// </summary>
        public void Update()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                EXTRA_USER_DAL theDAL = new EXTRA_USER_DAL();
                theDAL.Update(_ERR_Code, _ERR_MSG, _ID, _USERNAME_EXTERNAL, _EXTRAPARTY, _USERNAME, _MODIFIED_BY, _MODIFICATION_DATE, _GROUPNAME, _OPERATORID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                EXTRA_USERS_MySQL theDAL = new EXTRA_USERS_MySQL();
                theDAL.Update(_ERR_Code, _ERR_MSG, _ID, _USERNAME_EXTERNAL, _EXTRAPARTY, _USERNAME, _MODIFIED_BY, _MODIFICATION_DATE, _GROUPNAME, _OPERATORID);
            }
            else
            {
                EXTRA_USERS_SQL theDAL = new EXTRA_USERS_SQL();
                theDAL.Update(_ERR_Code, _ERR_MSG, _ID, _USERNAME_EXTERNAL, _EXTRAPARTY, _USERNAME, _MODIFIED_BY, _MODIFICATION_DATE, _GROUPNAME, _OPERATORID);
            }
        }

        /// <summary>
        /// Deletes by the list passed in, not by the IDs property. The list goes to the data class
        /// unchanged, so how an empty or null list is handled depends on that class.
        /// </summary>
        public void Delete(ArrayList IDs)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                EXTRA_USER_DAL theDAL = new EXTRA_USER_DAL();
                theDAL.Delete(IDs);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                EXTRA_USERS_MySQL theDAL = new EXTRA_USERS_MySQL();
                theDAL.Delete(IDs);
            }
            else
            {
                EXTRA_USERS_SQL theDAL = new EXTRA_USERS_SQL();
                theDAL.Delete(IDs);
            }
        }


        /// <summary>
        /// Reads no fields of this instance, so it can be called on an otherwise empty object. It
        /// returns the DataSet straight from the data class. The SQL Server branch does not pass
        /// Com_ID.
        /// </summary>
        public DataSet GetExtarnalParty(int EXTANAL_PARTY, string UserName, int ID,int Com_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                EXTRA_USER_DAL theDAL = new EXTRA_USER_DAL();
                return theDAL.LoadExtarnalParty(EXTANAL_PARTY, UserName,ID,Com_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                EXTRA_USERS_MySQL theDAL = new EXTRA_USERS_MySQL();
                return theDAL.LoadExtarnalParty(EXTANAL_PARTY, UserName, ID, Com_ID);
            }
            else
            {
                EXTRA_USERS_SQL theDAL = new EXTRA_USERS_SQL();
                return theDAL.LoadExtarnalParty(EXTANAL_PARTY, UserName, ID);
            }
        }


        

    }
}
