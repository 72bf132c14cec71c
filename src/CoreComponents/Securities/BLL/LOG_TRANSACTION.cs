/*
 * Builds a login-history list of USERS_LOG entries for one company, filtered by user name, login
 * status and a date range. The constructor picks the Oracle or MySQL log data class by the
 * configured database type. filllist then turns each returned row into a USERS_LOG and adds it to
 * this list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CoreComponents.Securities.BLL;
using JalvoTro.BLL;
using CoreComponents.Securities.DAL;

namespace CoreComponents.Securities.BLL
{
    public class LOG_TRANSACTION: List<global::Securities.BLL.USERS_LOG>
    {
        //To Log on History
        public LOG_TRANSACTION(string UserName, int LoginStatus, DateTime Date_From,DateTime Date_To,int Com_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                global::Securities.DAL.DataBase.USERS_LOG_DAL _DAL = new global::Securities.DAL.DataBase.USERS_LOG_DAL();
                filllist(_DAL.LoadLogTransaction(UserName, LoginStatus, Date_From, Date_To, Com_ID));
            }
            else
            {
                global::Securities.DAL.DataBase.USERS_LOG_DAL_MySQL _DAL = new global::Securities.DAL.DataBase.USERS_LOG_DAL_MySQL();
                filllist(_DAL.LoadLogTransaction(UserName, LoginStatus, Date_From, Date_To, Com_ID));
            }
        }

        /// <summary>
        /// There is no finally block: on success the reader is closed and disposed at the end of
        /// the try, and on failure in the catch block, which then rethrows a plain Exception with
        /// the caught message and inner exception.
        /// </summary>
        private void filllist(IDataReader _dtrDataReader)
        {

            try
            {
                while (_dtrDataReader.Read())
                {
                    // Text columns become an empty string on DBNull.
                    String _UserName = _dtrDataReader["USERNAME"] != DBNull.Value ? _dtrDataReader["USERNAME"].ToString() : string.Empty;
                    String _MAC_ADDRESS = _dtrDataReader["MAC_ADDRESS"] != DBNull.Value ? _dtrDataReader["MAC_ADDRESS"].ToString() : string.Empty;
                    String _MACHIN_NAME = _dtrDataReader["MACHIN_NAME"] != DBNull.Value ? _dtrDataReader["MACHIN_NAME"].ToString() : string.Empty;
                    // A DBNull date becomes a null string, and Convert.ToDateTime of a null string
                    // returns DateTime.MinValue instead of throwing. Any other value is parsed
                    // from its ToString text under the current culture.
                    DateTime _LOGIN_DATE =Convert.ToDateTime( _dtrDataReader["LOGIN_DATE"] != DBNull.Value ? _dtrDataReader["LOGIN_DATE"].ToString() :null);
                    String _LOGGING_TYPE_DESC = _dtrDataReader["LOGGING_TYPE_DESC"] != DBNull.Value ? _dtrDataReader["LOGGING_TYPE_DESC"].ToString() : string.Empty;
                    base.Add(new global::Securities.BLL.USERS_LOG(_UserName, _MAC_ADDRESS, _MACHIN_NAME, _LOGIN_DATE, _LOGGING_TYPE_DESC));
                }

                _dtrDataReader.Close();
                _dtrDataReader.Dispose();

            }

            catch (Exception ex)
            {
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                throw new Exception(ex.Message, ex.InnerException);

            }

        }
    }
}
