/*
 * Holds one template record in memory and moves it to and from the database through a data-access
 * class chosen on every call from UtilitiesBLL.CurrentDBType. Insert, Update, Delete and Load pick
 * among three classes: the Oracle one, the MySQL one, or Template_DAL_SQL for any other type. The
 * three menu methods choose only between the Oracle class and the MySQL class, so every non-Oracle
 * type goes to the MySQL class there. Each call sends the private fields as they stand, and the
 * menu methods use _ID as the template id, so ID should come from Load or Insert first.
 */
using JalvoTro.BLL;

namespace Modules.BLL
{
    /// <summary>
    /// A field-per-column holder whose properties read and write the fields with no checks, so null
    /// strings and any int values pass straight through to the data layer.
    /// </summary>
    public class TEMPLATE
    {
        /// <summary>
        /// The persistence methods use these backing fields directly, passing them by value for
        /// writes and by ref for Load.
        /// </summary>
        private int _ID;
        private string _NAME;
        private string _NAME2;
        private string _DESCRIPTION;
        private int _BUSINESS_UNIT;
        private int _STATUS;
        private string _CODE;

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

        public string DESCRIPTION
        {
            get { return _DESCRIPTION; }
            set { _DESCRIPTION = value; }
        }

        public int BUSINESS_UNIT
        {
            get { return _BUSINESS_UNIT; }
            set { _BUSINESS_UNIT = value; }
        }

        public int STATUS
        {
            get { return _STATUS; }
            set { _STATUS = value; }
        }

        public string CODE
        {
            get { return _CODE; }
            set { _CODE = value; }
        }

        public TEMPLATE() { }

        /// <summary>
        /// Sets only the key and then calls Load, so building an object this way reads the database
        /// at once and lets any exception from the data layer escape the constructor.
        /// </summary>
        public TEMPLATE(int ID)
        {
            _ID = ID;

            Load();
        }

        /// <summary>
        /// Takes STATUS before BUSINESS_UNIT, while every data-layer call passes _BUSINESS_UNIT
        /// before _STATUS, so line arguments up by name when calling either. Nothing is loaded or
        /// saved here.
        /// </summary>
        public TEMPLATE(int ID, string NAME, string NAME2, string DESCRIPTION, int STATUS, int BUSINESS_UNIT, string CODE)
        {
            _ID = ID;
            _NAME = NAME;
            _NAME2 = NAME2;
            _DESCRIPTION = DESCRIPTION;
            _BUSINESS_UNIT = BUSINESS_UNIT;
            _STATUS = STATUS;
            _CODE = CODE;
        }

        /// <summary>
        /// Sends all fields, including the current _ID, and stores the id returned by the data
        /// layer in _ID before returning it, so a later Update, Delete or menu call works on the
        /// inserted row.
        /// </summary>
        public int Insert()
        {
            // CurrentDBType is read on each call, so changing it between calls switches the target
            // database for the same object.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                DAL.DataBase.TEMPLATE_DAL objTEMPLATE_DAL = new DAL.DataBase.TEMPLATE_DAL();

                _ID = objTEMPLATE_DAL.Insert(_ID, _NAME, _NAME2, _DESCRIPTION, _BUSINESS_UNIT, _STATUS, _CODE);

                return _ID;
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                CoreComponents.Modules.DAL_MySQL.TEMPLATE_DAL_My_SQL objTEMPLATE_DAL = new CoreComponents.Modules.DAL_MySQL.TEMPLATE_DAL_My_SQL();

                _ID = objTEMPLATE_DAL.Insert(_ID, _NAME, _NAME2, _DESCRIPTION, _BUSINESS_UNIT, _STATUS, _CODE);

                return _ID;
            }
            else
            {
                // Reached for any database type other than Oracle and MySql.
                DAL.DataBase.Template_DAL_SQL objTEMPLATE_DAL = new DAL.DataBase.Template_DAL_SQL();

                _ID = objTEMPLATE_DAL.Insert(_ID, _NAME, _NAME2, _DESCRIPTION, _BUSINESS_UNIT, _STATUS, _CODE);

                return _ID;
            }
        }

        /// <summary>
        /// Removes the row keyed by _ID and leaves the in-memory fields as they were.
        /// </summary>
        public void Delete()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                DAL.DataBase.TEMPLATE_DAL objTEMPLATE_DAL = new DAL.DataBase.TEMPLATE_DAL();

                objTEMPLATE_DAL.Delete(_ID);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                CoreComponents.Modules.DAL_MySQL.TEMPLATE_DAL_My_SQL objTEMPLATE_DAL = new CoreComponents.Modules.DAL_MySQL.TEMPLATE_DAL_My_SQL();

                objTEMPLATE_DAL.Delete(_ID);
            }
            else
            {
                DAL.DataBase.Template_DAL_SQL objTEMPLATE_DAL = new DAL.DataBase.Template_DAL_SQL();

                objTEMPLATE_DAL.Delete(_ID);
            }
        }

        public void Load()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                DAL.DataBase.TEMPLATE_DAL objTEMPLATE_DAL = new DAL.DataBase.TEMPLATE_DAL();

                // The fields go by ref, so whatever the data layer assigns to them becomes this
                // object's state, and ID is passed the same way and can be rewritten too.
                objTEMPLATE_DAL.Load(ref _ID, ref _NAME, ref _NAME2, ref _DESCRIPTION, ref _BUSINESS_UNIT, ref _STATUS, ref _CODE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                CoreComponents.Modules.DAL_MySQL.TEMPLATE_DAL_My_SQL objTEMPLATE_DAL = new CoreComponents.Modules.DAL_MySQL.TEMPLATE_DAL_My_SQL();

                objTEMPLATE_DAL.Load(ref _ID, ref _NAME, ref _NAME2, ref _DESCRIPTION, ref _BUSINESS_UNIT, ref _STATUS, ref _CODE);
            }
            else
            {
                DAL.DataBase.Template_DAL_SQL objTEMPLATE_DAL = new DAL.DataBase.Template_DAL_SQL();

                objTEMPLATE_DAL.Load(ref _ID, ref _NAME, ref _NAME2, ref _DESCRIPTION, ref _BUSINESS_UNIT, ref _STATUS, ref _CODE);
            }
        }

        /// <summary>
        /// Writes every field over the row keyed by _ID, so a field never set on this object is
        /// sent as null for strings or zero for ints.
        /// </summary>
        public void Update()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                DAL.DataBase.TEMPLATE_DAL objTEMPLATE_DAL = new DAL.DataBase.TEMPLATE_DAL();

                objTEMPLATE_DAL.Update(_ID, _NAME, _NAME2, _DESCRIPTION, _BUSINESS_UNIT, _STATUS, _CODE);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                CoreComponents.Modules.DAL_MySQL.TEMPLATE_DAL_My_SQL objTEMPLATE_DAL = new CoreComponents.Modules.DAL_MySQL.TEMPLATE_DAL_My_SQL();

                objTEMPLATE_DAL.Update(_ID, _NAME, _NAME2, _DESCRIPTION, _BUSINESS_UNIT, _STATUS, _CODE);
            }
            else
            {
                DAL.DataBase.Template_DAL_SQL objTEMPLATE_DAL = new DAL.DataBase.Template_DAL_SQL();

                objTEMPLATE_DAL.Update(_ID, _NAME, _NAME2, _DESCRIPTION, _BUSINESS_UNIT, _STATUS, _CODE);
            }
        }


        /// <summary>
        /// Passes _ID as the template id between groupId and companyId, and errorMsg goes by ref so
        /// the data layer can write a message back into the caller's variable.
        /// </summary>
        public void CreateCloudMenu(string username, int groupId, int companyId, ref string errorMsg)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                DAL.DataBase.TEMPLATE_DAL objTEMPLATE_DAL = new DAL.DataBase.TEMPLATE_DAL();

                objTEMPLATE_DAL.CreateCloudMenu(username, groupId, _ID, companyId, ref errorMsg);
            }
            else
            {
                CoreComponents.Modules.DAL_MySQL.TEMPLATE_DAL_My_SQL objTEMPLATE_DAL = new CoreComponents.Modules.DAL_MySQL.TEMPLATE_DAL_My_SQL();

                objTEMPLATE_DAL.CreateCloudMenu(username, groupId, _ID, companyId, ref errorMsg);
            }
        }

        /// <summary>
        /// Same dispatch as CreateCloudMenu, adding systemMenusSelected and reportsXml, which are
        /// forwarded unchanged in that order after companyId.
        /// </summary>
        public void CreateCloudSysmtemMenu(string username, int groupId, int companyId, string systemMenusSelected, string reportsXml, ref string errorMsg)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                DAL.DataBase.TEMPLATE_DAL objTEMPLATE_DAL = new DAL.DataBase.TEMPLATE_DAL();

                objTEMPLATE_DAL.CreateCloudSysmtemMenu(username, groupId, _ID, companyId, systemMenusSelected, reportsXml, ref errorMsg);
            }
            else
            {
                CoreComponents.Modules.DAL_MySQL.TEMPLATE_DAL_My_SQL objTEMPLATE_DAL = new CoreComponents.Modules.DAL_MySQL.TEMPLATE_DAL_My_SQL();

                objTEMPLATE_DAL.CreateCloudSysmtemMenu(username, groupId, _ID, companyId, systemMenusSelected, reportsXml, ref errorMsg);
            }
        }

        /// <summary>
        /// Takes the same arguments as CreateCloudSysmtemMenu but calls the data layer's
        /// UpdateSysmtemMenu, with the same order of values.
        /// </summary>
        public void UpdateSysmtemMenu(string username, int groupId, int companyId, string systemMenusSelected, string reportsXml, ref string errorMsg)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                DAL.DataBase.TEMPLATE_DAL objTEMPLATE_DAL = new DAL.DataBase.TEMPLATE_DAL();

                objTEMPLATE_DAL.UpdateSysmtemMenu(username, groupId, _ID, companyId, systemMenusSelected, reportsXml, ref errorMsg);
            }
            else
            {
                CoreComponents.Modules.DAL_MySQL.TEMPLATE_DAL_My_SQL objTEMPLATE_DAL = new CoreComponents.Modules.DAL_MySQL.TEMPLATE_DAL_My_SQL();

                objTEMPLATE_DAL.UpdateSysmtemMenu(username, groupId, _ID, companyId, systemMenusSelected, reportsXml, ref errorMsg);
            }
        }
    }
}
