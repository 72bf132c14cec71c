/*
 * Passes multi-factor sign-in calls through to a database-specific data class chosen from
 * UtilitiesBLL.CurrentDBType. Oracle uses MultiFactorAuthintication_DAL, and every other type, SQL
 * Server included, uses the MySQL class. A new data object is built per call, and results, out
 * values and ref messages come straight from it. The calls read company preferences, obtain a
 * verification code, store it for a user and company, and verify a code entered back.
 */
using System.Data.SqlClient; 
using Securities.DAL.DataBase;
using JalvoTro.BLL;

namespace Securities.BLL
{
    public class MULTIFACTORAUTH
    {

        /// <summary>
        /// Both out flags are assigned by the data class, and the returned bool is its result
        /// unchanged.
        /// </summary>
        public bool GetCompanyPreferences(int CRG_COM_ID, out bool _IsSSoMultiAuth, out bool _IsOutWorkHour)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                MultiFactorAuthintication_DAL DAL = new MultiFactorAuthintication_DAL();

                return DAL.GetCompanyPreferences(CRG_COM_ID, out _IsSSoMultiAuth, out _IsOutWorkHour);
            }
            else
            {
                MultiFactorAuthintication_DAL_MySQL DAL = new MultiFactorAuthintication_DAL_MySQL();

                return DAL.GetCompanyPreferences(CRG_COM_ID, out _IsSSoMultiAuth, out _IsOutWorkHour);
            }

        }
        /// <summary>
        /// Takes no user or company input; the code comes entirely from the data class.
        /// </summary>
        public string GetVerficationCode()
        {
            string VerficationCode = string.Empty;
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                MultiFactorAuthintication_DAL DAL = new MultiFactorAuthintication_DAL();

                return DAL.GetVerficationCode();
            }
            else{

               MultiFactorAuthintication_DAL_MySQL DAL = new MultiFactorAuthintication_DAL_MySQL();

                return DAL.GetVerficationCode();
            }



        }
        /// <summary>
        /// Stores the given code against the user and company; a later VerfiyUser call is made with
        /// the same username and company id.
        /// </summary>
        public void INSERT_CSR_USER_AUTHS(string Username, int CRG_COM_ID, string VerficationCode)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                MultiFactorAuthintication_DAL DAL = new MultiFactorAuthintication_DAL();

                DAL.INSERT_CSR_USER_AUTHS(Username, CRG_COM_ID, VerficationCode);
            }
            else
            {
                MultiFactorAuthintication_DAL_MySQL DAL = new MultiFactorAuthintication_DAL_MySQL();

                DAL.INSERT_CSR_USER_AUTHS(Username, CRG_COM_ID, VerficationCode);
            }



        }
        /// <summary>
        /// Returns the data class's string result; strMsg may be set through the ref parameter.
        /// </summary>
        public string VerfiyUser(string Username, int CRG_COM_ID, string VerficationCode, ref string strMsg)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                MultiFactorAuthintication_DAL DAL = new MultiFactorAuthintication_DAL();

                return DAL.VERIFY_USER(Username, CRG_COM_ID, VerficationCode, ref strMsg);
            }
            else
            {
                MultiFactorAuthintication_DAL_MySQL DAL = new MultiFactorAuthintication_DAL_MySQL();

                return DAL.VERIFY_USER(Username, CRG_COM_ID, VerficationCode, ref strMsg);
            }



        }
    }
}
