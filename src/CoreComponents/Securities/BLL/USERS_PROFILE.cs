/*
 * Fills a list of PROFILES from the database in one of three shapes, chosen by constructor
 * overload: profiles matching a name and an optional company, the detail settings for a profile
 * ID, or the profiles of a company. Each constructor asks PROFILE_DAL when
 * UtilitiesBLL.CurrentDBType is Oracle, or PROFILE_DAL_MySQL otherwise, for an IDataReader. It
 * then passes the reader to a matching Fill method that adds one PROFILES per row and closes the
 * reader. getUserProfileByID is separate: it returns a value straight from the data-access class
 * and leaves the list alone.
 */
namespace CoreComponents.Securities.BLL
{
    using CoreComponents.Securities.DAL;
    using global::Securities.DAL.DataBase;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using JalvoTro.BLL;
    public class USERS_PROFILE : List<PROFILES>
    {
        // Methods
        public USERS_PROFILE()
        {
        }
        /// <summary>
        /// Com_ID may be null and is passed to LoadProfileByName unchanged.
        /// </summary>
        public USERS_PROFILE(string User_Profile, int? Com_ID)
        {
            if (UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                PROFILE_DAL profileDal = new PROFILE_DAL();
                this.FillList(profileDal.LoadProfileByName(User_Profile, Com_ID));
            }
            else
            {
                PROFILE_DAL_MySQL profileDalMySql = new PROFILE_DAL_MySQL();
                this.FillList(profileDalMySql.LoadProfileByName(User_Profile, Com_ID));
            }
        }
        /// <summary>
        /// Rows come from LoadProfileDetailsByName, looked up by the numeric ID, and go through
        /// FillDetailsList.
        /// </summary>
        public USERS_PROFILE(int Profile_ID)
        {
            if (UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                PROFILE_DAL profileDal = new PROFILE_DAL();
                this.FillDetailsList(profileDal.LoadProfileDetailsByName(Profile_ID));
            }
            else
            {
                PROFILE_DAL_MySQL profileDalMySql = new PROFILE_DAL_MySQL();
                this.FillDetailsList(profileDalMySql.LoadProfileDetailsByName(Profile_ID));
            }
        }
        /// <summary>
        /// The int result is whatever LoadProfileDetailsByID returns, and it is separate from the
        /// out value.
        /// </summary>
        public int getUserProfileByID(out int Profile_ID, int CRG_COM_ID)
        {
            // Profile_ID comes back through the out parameter.
            if (UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                return new PROFILE_DAL().LoadProfileDetailsByID(out Profile_ID, CRG_COM_ID);
            }
            return new PROFILE_DAL_MySQL().LoadProfileDetailsByID(out Profile_ID, CRG_COM_ID);
        }
        /// <summary>
        /// Each row becomes a PROFILES that holds only a name and a number, built by
        /// FillprofByCOMID.
        /// </summary>
        public USERS_PROFILE(int Com_ID, int key, int key2)
        {
            if (UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                PROFILE_DAL profileDal = new PROFILE_DAL();
                this.FillprofByCOMID(profileDal.LoadProfByCom(Com_ID));
            }
            else
            {
                PROFILE_DAL_MySQL profileDalMySql = new PROFILE_DAL_MySQL();
                this.FillprofByCOMID(profileDalMySql.LoadProfByCom(Com_ID));
            }
        }

        /// <summary>
        /// The reader is closed here, both on success and when an exception is thrown.
        /// </summary>
        private void FillList(IDataReader _dtrDataReader)
        {
            try
            {
                while (_dtrDataReader.Read())
                {
                    int id = Convert.ToInt32(_dtrDataReader["ID"]);
                    // NULL text columns here become empty strings rather than causing an error.
                    string name = _dtrDataReader["Name"] != DBNull.Value ? _dtrDataReader["Name"].ToString() : string.Empty;
                    string name2 = _dtrDataReader["NAME_2"] != DBNull.Value ? _dtrDataReader["NAME_2"].ToString() : string.Empty;
                    string companyName = _dtrDataReader["COMPANY_NAME"] != DBNull.Value ? _dtrDataReader["COMPANY_NAME"].ToString() : string.Empty;
                    // Both branches are strings, so a NULL date reaches Convert.ToDateTime as a
                    // null string and yields DateTime.MinValue instead of throwing.
                    DateTime creationDate = Convert.ToDateTime((_dtrDataReader["CREATION_DATE"] != DBNull.Value ? _dtrDataReader["CREATION_DATE"].ToString() : null));
                    string createdBy = _dtrDataReader["CREATED_BY"] != DBNull.Value ? _dtrDataReader["CREATED_BY"].ToString() : string.Empty;
                    // A NULL company becomes a boxed 0, which converts to 0.
                    int crgComID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"] != DBNull.Value ? _dtrDataReader["CRG_COM_ID"] : 0);
                    this.Add(new PROFILES(id, name, name2, companyName, creationDate, createdBy, crgComID));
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
        private void FillDetailsList(IDataReader _dtrDataReader)
        {
            try
            {
                while (_dtrDataReader.Read())
                {
                    // Only LANGUAGE is checked for NULL. A NULL in any numeric column makes
                    // Convert.ToInt32 throw, and the catch below closes the reader and rethrows.
                    int id = Convert.ToInt32(_dtrDataReader["ID"]);
                    int passwordLoginAttempts = Convert.ToInt32(_dtrDataReader["PASSWORD_LOGIN_ATTEMPTS"]);
                    int maxNoOfSession = Convert.ToInt32(_dtrDataReader["MAX_NO_OF_SESSION"]);
                    int lockoutDuration = Convert.ToInt32(_dtrDataReader["LOCKOUT_DURATION"]);
                    int resetLockout = Convert.ToInt32(_dtrDataReader["RESET_LOCKOUT"]);
                    string language = _dtrDataReader["LANGUAGE"] == DBNull.Value ? string.Empty : _dtrDataReader["LANGUAGE"].ToString();
                    int csrProfId = Convert.ToInt32(_dtrDataReader["CSR_PROF_ID"]);
                    this.Add(new PROFILES(id, passwordLoginAttempts, maxNoOfSession, lockoutDuration, resetLockout, language, csrProfId));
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
        private void FillprofByCOMID(IDataReader _dtrDataReader)
        {
            try
            {
                while (_dtrDataReader.Read())
                {
                    string name = _dtrDataReader["NAME"] != DBNull.Value ? _dtrDataReader["NAME"].ToString() : string.Empty;
                    int id = Convert.ToInt32(_dtrDataReader["ID"]);
                    // Through the PROFILES(string, int) constructor, NAME ends up in COMPANY_NAME
                    // and the row ID in CRG_COM_ID, so code reading this list must look there
                    // rather than at NAME and ID.
                    this.Add(new PROFILES(name, id));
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
