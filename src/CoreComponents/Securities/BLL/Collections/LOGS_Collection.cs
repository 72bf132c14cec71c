/*
 * Loads log entries into a list, either all of them or those matching search filters. Each
 * constructor checks the configured database type and takes a reader from the Oracle or MySQL
 * data-access class. It then hands that reader to FillList, which turns each row into a LOGS
 * object and closes the reader.
 */
using System;
using System.Data;
using System.Collections.Generic;
using CoreComponents.Securities.BLL;
using CoreComponents.Securities.DAL;
using JalvoTro.BLL;
using JalvoTro.DAL;

namespace CoreComponents.Securities.BLL.Collections
{
    public class LOGS_COLLECTION : List<LOGS>
    {
        public LOGS_COLLECTION()
        {
            // Oracle uses LOGS_DAL, and every other database type falls through to the MySQL
            // class.
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                LOGS_DAL objLogsDAL = new LOGS_DAL();
                this.FillList(objLogsDAL.LoadAll());
            }
            else
            {
                global::Securities.DAL.DataBase.LOGS_DAL_MySQL objLogsDALMySql = new global::Securities.DAL.DataBase.LOGS_DAL_MySQL();
                this.FillList(objLogsDALMySql.LoadAll());
            }
        }

        /// <summary>
        /// The search filters go unchanged to whichever data-access class matches the configured
        /// database.
        /// </summary>
        public LOGS_COLLECTION(string USERNAME, int CAM_APP_ID, DateTime DATE_FROM, DateTime DATE_TO, int TYPE, string NAME, string STACK_TRACE, int CRG_COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                LOGS_DAL objLogsDAL = new LOGS_DAL();
                this.FillList(objLogsDAL.Search(USERNAME, CAM_APP_ID, DATE_FROM, DATE_TO, TYPE, NAME, STACK_TRACE, CRG_COM_ID));
            }
            else
            {
                global::Securities.DAL.DataBase.LOGS_DAL_MySQL objLogsDALMySql = new global::Securities.DAL.DataBase.LOGS_DAL_MySQL();
                this.FillList(objLogsDALMySql.Search(USERNAME, CAM_APP_ID, DATE_FROM, DATE_TO, TYPE, NAME, STACK_TRACE, CRG_COM_ID));
            }
        }

        private void FillList(IDataReader _dtrDataReader)
        {
            // Clearing first means the list holds only the rows from this reader.
            this.Clear();
            while (_dtrDataReader.Read())
            {
                // ID, CAM_APP_ID, TYPE, CRG_COM_ID and CREATEION_DATE are converted without null
                // checks, so a NULL in any of them throws an InvalidCastException.
                int _intID = Convert.ToInt32(_dtrDataReader["ID"]);
                string _strUserName = Convert.ToString(_dtrDataReader["USERNAME"]);
                int _intCamAppID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                // A database NULL arrives as DBNull.Value, not null, so these checks pass and
                // DBNull's ToString gives an empty string.
                string _strApplicationName = _dtrDataReader["APPLICATION_NAME"] != null ? _dtrDataReader["APPLICATION_NAME"].ToString(): string.Empty;
                int _intType = Convert.ToInt32(_dtrDataReader["TYPE"]);
                DateTime _dtmCreationDate = Convert.ToDateTime(_dtrDataReader["CREATEION_DATE"]);
                string _strName = _dtrDataReader["NAME"] != null ? _dtrDataReader["NAME"].ToString() : string.Empty;
                string _strMessage = _dtrDataReader["MESSAGE"] != null ? _dtrDataReader["MESSAGE"].ToString() : string.Empty;
                string _strStackTrace = _dtrDataReader["STACK_TRACE"] != null ? _dtrDataReader["STACK_TRACE"].ToString() : string.Empty;
                string _strHelpLink = _dtrDataReader["HELP_LINK"] != null ? _dtrDataReader["HELP_LINK"].ToString() : string.Empty;
                string _strHResult = _dtrDataReader["HRESULT"] != null ? _dtrDataReader["HRESULT"].ToString() : string.Empty;
                string _strInnerException = _dtrDataReader["INNER_EXCEPTION"] != DBNull.Value ? _dtrDataReader["INNER_EXCEPTION"].ToString() : string.Empty;
                string _strSource = _dtrDataReader["SOURCE"] != null ? _dtrDataReader["SOURCE"].ToString() : string.Empty;
                string _strTargetSite = _dtrDataReader["TARGET_SITE"] != null ? _dtrDataReader["TARGET_SITE"].ToString() : string.Empty;
                int _intCrgComId = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                string _strVersion = _dtrDataReader["VERSION"] != null ? _dtrDataReader["VERSION"].ToString() : string.Empty;


                // The application name is read second but passed last, following the argument
                // order of the LOGS constructor.
                this.Add(new LOGS(_intID, _strUserName, _intCamAppID, _intType, _dtmCreationDate, _strName, _strMessage, _strStackTrace, _strHelpLink, _strHResult, _strInnerException, _strSource, _strTargetSite, _intCrgComId, _strVersion, _strApplicationName));
            }

            // The reader is closed only after every row has been read.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }
    }
}
