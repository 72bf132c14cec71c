/*
 * Loads the extra-user rows for one username into this list of EXTRAUSERS. The constructor picks a
 * data-access class from UtilitiesBLL.CurrentDBType, asks it for an IDataReader, and hands that
 * reader to filllist. filllist builds one EXTRAUSERS per row and closes the reader. The list is
 * complete when construction returns, and no later call is needed.
 */
namespace CoreComponents.Securities.BLL.Collections
{
    using CoreComponents.Securities.BLL;
    using CoreComponents.Securities.DAL;
    using CoreComponents.Securities.DAL_MySQL;
    using CoreComponents.Securities.DAL_SQL;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using JalvoTro.BLL;
    public class USERS_EXTRA_COLLECTION : List<EXTRAUSERS>
    {
        // Constructors
        public USERS_EXTRA_COLLECTION(string USERNAME)
        {
            // Oracle and MySql each have their own branch, and every other CurrentDBType value
            // falls through to the SQL branch below.
            if (UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                EXTRA_USER_DAL extraUserDal = new EXTRA_USER_DAL();
                this.filllist(extraUserDal.getExtaUserById(USERNAME));
            }
            else if (UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                EXTRA_USERS_MySQL extraUsersMySql = new EXTRA_USERS_MySQL();
                this.filllist(extraUsersMySql.getExtaUserById(USERNAME));
            }
            else
            {
                EXTRA_USERS_SQL extraUsersSql = new EXTRA_USERS_SQL();
                this.filllist(extraUsersSql.getExtaUserById(USERNAME));
            }
        }
        // Methods
        private void filllist(IDataReader _dtrDataReader)
        {
            try
            {
                while (_dtrDataReader.Read())
                {
                    // Convert.ToInt32 throws on a DBNull value, so a NULL in ID or EXTERAL_PARTY
                    // stops the whole fill and goes through the catch below.
                    int id = Convert.ToInt32(_dtrDataReader["ID"]);
                    string usernameExternal = _dtrDataReader["USERNAME_EXTERNAL"].ToString();
                    string externalPartyName = _dtrDataReader["EXTERNAL_PARTY_NAME"].ToString();
                    string parentName = _dtrDataReader["PARENTNAME"].ToString();
                    string groupName = _dtrDataReader["GROUP_NAME"].ToString();
                    string operatorId = _dtrDataReader["OPERATOR_ID"].ToString();
                    int externalPartyId = Convert.ToInt32(_dtrDataReader["EXTERAL_PARTY"]);
                    // The fifth argument is the time this row was read, not a column from the row.
                    EXTRAUSERS extrausers = new EXTRAUSERS(id, usernameExternal, externalPartyName, parentName, DateTime.Now, groupName, operatorId, externalPartyId);
                    this.Add(extrausers);
                }
                // Reached only after Read returns false, so the reader is released once every row
                // has been added.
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
                // Callers receive a base Exception carrying the original message and inner
                // exception, so a catch on a more specific exception type does not match it.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
    }
}
