/*
 * Holds one error-log record, with exception details, user, application and host fields, and moves
 * it to and from storage. A record can be built empty or with the long constructor and then saved
 * with Insert. It can also be built from an ID, in which case the constructor runs Load to pull
 * the stored row into the fields. Insert and Load each create a new data-access object per call:
 * the Oracle class when that database type is set, and the MySQL class for any other.
 */
using System;
using JalvoTro.BLL;

namespace CoreComponents.Securities.BLL
{
    public class LOGS
    {
        #region attributes

        private int _ID;
        private string _USERNAME;
        /// <summary>
        /// Nullable, so a record can be saved with no application ID; the value is passed to the
        /// data classes as int?.
        /// </summary>
        private int? _CAM_APP_ID;
        private int _TYPE;
        private DateTime _CREATION_DATE;
        private string _NAME;
        private string _MESSAGE;
        private string _STACK_TRACE;
        private string _HELP_LINK;
        private string _HRESULT;
        private string _INNER_EXCEPTION;
        private string _SOURCE;
        private string _TARGET_SITE;
        private int _CRG_COM_ID;
        private string _VERSION;
        private string _APPLICATION_NAME;
        private string _MACHINE_NAME;
        private string _PROCEDURE_NAME;
        private string _BASE_DIRECTORY;
        #endregion


        #region Properties

        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }


        public string USERNAME
        {
            get { return _USERNAME; }
            set { _USERNAME = value; }
        }


        public int? CAM_APP_ID
        {
            get { return _CAM_APP_ID; }
            set { _CAM_APP_ID = value; }
        }

        public string APPLICATION_NAME
        {
            get { return _APPLICATION_NAME; }
            set { _APPLICATION_NAME = value; }
        }

        public int TYPE
        {
            get { return _TYPE; }
            set { _TYPE = value; }
        }


        /// <summary>
        /// Reads and writes the _CREATION_DATE field.
        /// </summary>
        public DateTime CREATEION_DATE
        {
            get { return _CREATION_DATE; }
            set { _CREATION_DATE = value; }
        }


        public string NAME
        {
            get { return _NAME; }
            set { _NAME = value; }
        }


        public string MESSAGE
        {
            get { return _MESSAGE; }
            set { _MESSAGE = value; }
        }


        public string STACK_TRACE
        {
            get { return _STACK_TRACE; }
            set { _STACK_TRACE = value; }
        }


        public string HELP_LINK
        {
            get { return _HELP_LINK; }
            set { _HELP_LINK = value; }
        }


        public string HRESULT
        {
            get { return _HRESULT; }
            set { _HRESULT = value; }
        }


        public string INNER_EXCEPTION
        {
            get { return _INNER_EXCEPTION; }
            set { _INNER_EXCEPTION = value; }
        }


        public string SOURCE
        {
            get { return _SOURCE; }
            set { _SOURCE = value; }
        }


        public string TARGET_SITE
        {
            get { return _TARGET_SITE; }
            set { _TARGET_SITE = value; }
        }


        public int CRG_COM_ID
        {
            get { return _CRG_COM_ID; }
            set { _CRG_COM_ID = value; }
        }


        public string VERSION
        {
            get { return _VERSION; }
            set { _VERSION = value; }
        }


        public string MACHINE_NAME
        {
            get { return _MACHINE_NAME; }
            set { _MACHINE_NAME = value; }
        }

        public string PROCEDURE_NAME
        {
            get { return _PROCEDURE_NAME; }
            set { _PROCEDURE_NAME = value; }
        }

        public string BASE_DIRECTORY
        {
            get { return _BASE_DIRECTORY; }
            set { _BASE_DIRECTORY = value; }
        }
        #endregion

        #region Constructor


        /// <summary>
        /// Leaves every field at its default: ID 0, strings null, CAM_APP_ID null and the date
        /// DateTime.MinValue. Insert sends those defaults for any field not set through the
        /// properties first.
        /// </summary>
        public LOGS()
        {
        }

        /// <summary>
        /// The ID is stored before Load runs because Load hands _ID to the data class to identify
        /// the row; the remaining fields are then filled by ref.
        /// </summary>
        public LOGS(int ID)
        {
            this._ID = ID;
            Load();
        }

        /// <summary>
        /// Sets all fields except MACHINE_NAME, PROCEDURE_NAME and BASE_DIRECTORY. Those stay null
        /// unless set through their properties before Insert.
        /// </summary>
        public LOGS(int ID, string USERNAME, int? CAM_APP_ID, int TYPE, DateTime CREATION_DATE, string NAME, string MESSAGE, string STACK_TRACE, string HELP_LINK, string HRESULT, string INNER_EXCEPTION, string SOURCE, string TARGET_SITE, int CRG_COM_ID, string VERSION, string APPLICATION_NAME)
        {
            this._ID = ID;
            this._USERNAME = USERNAME;
            this._CAM_APP_ID = CAM_APP_ID;
            this._TYPE = TYPE;
            this._CREATION_DATE = CREATION_DATE;
            this._NAME = NAME;
            this._MESSAGE = MESSAGE;
            this._STACK_TRACE = STACK_TRACE;
            this._HELP_LINK = HELP_LINK;
            this._HRESULT = HRESULT;
            this._INNER_EXCEPTION = INNER_EXCEPTION;
            this._SOURCE = SOURCE;
            this._TARGET_SITE = TARGET_SITE;
            this._CRG_COM_ID = CRG_COM_ID;
            this._VERSION = VERSION;
            this._APPLICATION_NAME = APPLICATION_NAME;
        }

        #endregion

        #region Methods

        //To Add New Log
        public int Insert()
        {
            // The value from the data layer is stored in _ID as well as returned, so afterwards
            // the ID property holds it and a later Load on this object looks up that row.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                CoreComponents.Securities.DAL.LOGS_DAL _DAL = new CoreComponents.Securities.DAL.LOGS_DAL();
                this._ID = _DAL.Insert(_ID, _USERNAME, _CAM_APP_ID, _TYPE, _CREATION_DATE, _NAME, _MESSAGE, _STACK_TRACE, _HELP_LINK, _HRESULT, _INNER_EXCEPTION, _SOURCE, _TARGET_SITE, _CRG_COM_ID, _VERSION, _MACHINE_NAME, _PROCEDURE_NAME, _BASE_DIRECTORY);
                return this._ID;
            }
            else
            {
                global::Securities.DAL.DataBase.LOGS_DAL_MySQL _DAL = new global::Securities.DAL.DataBase.LOGS_DAL_MySQL();
                this._ID = _DAL.Insert(_ID, _USERNAME, _CAM_APP_ID, _TYPE, _CREATION_DATE, _NAME, _MESSAGE, _STACK_TRACE, _HELP_LINK, _HRESULT, _INNER_EXCEPTION, _SOURCE, _TARGET_SITE, _CRG_COM_ID, _VERSION, _MACHINE_NAME, _PROCEDURE_NAME, _BASE_DIRECTORY);
                return this._ID;
            }
        }
        public void Load()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                CoreComponents.Securities.DAL.LOGS_DAL _DAL = new CoreComponents.Securities.DAL.LOGS_DAL();
                // Every field goes by ref, so the data class may overwrite any of them, _ID
                // included. The argument order differs from Insert's, with _APPLICATION_NAME in
                // third place.
                _DAL.Load(ref _ID, ref _USERNAME, ref _APPLICATION_NAME, ref _CAM_APP_ID, ref _TYPE, ref _CREATION_DATE, ref _NAME, ref _MESSAGE, ref _STACK_TRACE, ref _HELP_LINK, ref _HRESULT, ref _INNER_EXCEPTION, ref _SOURCE, ref _TARGET_SITE, ref _CRG_COM_ID, ref _VERSION, ref _MACHINE_NAME, ref _PROCEDURE_NAME, ref _BASE_DIRECTORY);
            }
            else
            {
                global::Securities.DAL.DataBase.LOGS_DAL_MySQL _DAL = new global::Securities.DAL.DataBase.LOGS_DAL_MySQL();
                _DAL.Load(ref _ID, ref _USERNAME, ref _APPLICATION_NAME, ref _CAM_APP_ID, ref _TYPE, ref _CREATION_DATE, ref _NAME, ref _MESSAGE, ref _STACK_TRACE, ref _HELP_LINK, ref _HRESULT, ref _INNER_EXCEPTION, ref _SOURCE, ref _TARGET_SITE, ref _CRG_COM_ID, ref _VERSION, ref _MACHINE_NAME, ref _PROCEDURE_NAME, ref _BASE_DIRECTORY);
            }
        }

        #endregion
    }
}
