/*
 * Looks up a form's resource path and supplies lookup tables for picking applications, systems,
 * modules and forms. LOCALIZATION stores the form code it is built with and at once asks the data
 * layer to fill in the resource path. LOCALIZATION_L returns each level's rows as a DataTable,
 * narrowed by the application ID or codes passed in.
 */
using System.Collections.Generic;
using System.Data;
using JalvoTro.BLL;

namespace CoreComponents.Securities.BLL
{
    public class LOCALIZATION : List<LOCALIZATION_L>
    {
       private string _Form_Code;
        private string _Resource_Path;

        public string Form_Code
        {
            get { return _Form_Code; }
            set { _Form_Code = value; }
        }

        public string Resource_Path
        {
            get { return _Resource_Path; }
            set { _Resource_Path = value; }
        }

        //Get Resource Path By Form_Code
        public LOCALIZATION(string Form_Code)
        {
            this._Form_Code = Form_Code;
            Load();
        }

        public void Load()
        {
            LOCALIZATION_DAL _DAL = new LOCALIZATION_DAL();
            // Both fields go by ref, so the data class can overwrite Form_Code as well as set
            // Resource_Path. This call uses LOCALIZATION_DAL whatever the configured database
            // type.
            _DAL.Gett_Recours_Path(ref _Form_Code, ref _Resource_Path);
        }
    }

    public class LOCALIZATION_L
    {
        private string _NAME;

        public string NAME
        {
            get { return _NAME; }
            set { _NAME = value; }
        }

        public LOCALIZATION_L()
        {
        }

        /// <summary>
        /// Only this method switches on the database type; LOAD_SYS, LOAD_Modules and LOAD_FORMS
        /// always build LOCALIZATION_DAL.
        /// </summary>
        public DataTable LOAD_APP()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                LOCALIZATION_DAL _DAL = new LOCALIZATION_DAL();
                return _DAL.Load_APP();
            }
            else
            {
                global::Securities.DAL.DataBase.LOCALIZATION_DAL_MySQL _DAL = new global::Securities.DAL.DataBase.LOCALIZATION_DAL_MySQL();
                return _DAL.Load_APP();
            }
        }

        public DataTable LOAD_SYS(int App_ID)
        {
            LOCALIZATION_DAL _DAL = new LOCALIZATION_DAL();
            return _DAL.Load_SYSTEMS(App_ID);
        }

        public DataTable LOAD_Modules(string sys_code)
        {
            LOCALIZATION_DAL _DAL = new LOCALIZATION_DAL();
            return _DAL.Load_MODULES(sys_code);
        }

        public DataTable LOAD_FORMS(string sys_code, string Mod_CODE)
        {
            LOCALIZATION_DAL _DAL = new LOCALIZATION_DAL();
            return _DAL.Load_Forms(sys_code, Mod_CODE);
        }
    }

}
