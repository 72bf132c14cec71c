/*
 * Creates employee user accounts and emails each new user their credentials. Both
 * AddEmployeeAccount overloads first ask USERS.CheckUserByEmail whether the username is taken. If
 * it is free, they store the user, then a USERS_BRANCHES row linking the user to a company and
 * branch, then send the email using the folder given by EmailsPath. The full overload fills every
 * field itself, including a six-character password from SetPasswordRandomly encrypted with CRYPTO.
 * The short overload passes only the username and company to CreateUser; a taken username returns
 * false with ErrMsg set, and storage errors surface as exceptions.
 */
using System;
using System.Text;
using CoreComponents.MiberaSecurityIntegration;
using OBRITIX.Framework.Common;
using Securities.BLL;
using System.Configuration;
using System.Data;
using Securities.DAL;
using System.Security.Cryptography;
using System.Net.Mail;
using System.Dynamic;
using System.Web;



namespace CoreComponents.Cloud.Security.Manager
{
    public class UserManager
    {

        public string EmailsPath
        {
            get
            {
                // MapPath("~") resolves the application root on disk through HttpContext.Current,
                // so this property works only while an HTTP request is being handled.
                return HttpContext.Current.Server.MapPath("~") + "\\Emails\\";
            }
        }

        public bool AddEmployeeAccount(string EmployeeName, string EmployeeUserName, string CompanyName, int companyID, int BranchID, int AppID, string PhoneNumber, string CompanyEmail, int PROF_ID, string CREATED_BY, DateTime CREATION_DATE, DateTime BIRTH_DATE, int IS_PORTAL, out string ErrMsg)
        {
            ErrMsg = string.Empty;
            USERS user = new USERS();
            bool addResult = false;



            // addResult is both passed by ref and overwritten by the return value; true means an
            // account with this email already exists.
            addResult = USERS.CheckUserByEmail(EmployeeUserName, ref addResult);

            if (!addResult)
            {
                user.USERNAME = EmployeeUserName;
                user.NAME = EmployeeName;
                user.PASSWORD = CRYPTO.Encrypt(SetPasswordRandomly());
                user.EFFECTIVE_DATE = DateTime.Now;
                user.EXPIRY_DATE = DateTime.Now.AddDays(365);
                user.CRG_COM_ID = companyID;
                user.STATUS = 1;
                user.MOBILE = PhoneNumber;
                user.STATUS_DATE = DateTime.Now;

                user.PATH = null;
                user.EMAIL = EmployeeUserName;
                user.FAILED_LOGIN_ATTEMPTS = 0;
                user.IP_ADDRESS = "::1";
                user.UI_THEME = 1;
                user.DESCRIPTION = string.Empty;
                user.CRG_BRN_ID = BranchID;
                user.PICTURE = null;
                user.CAM_APP_ID = AppID;
                user.PROF_ID = PROF_ID;
                user.CREATION_DATE = CREATION_DATE;
                user.CREATED_BY = CREATED_BY;
                user.BIRTH_DATE = BIRTH_DATE;
                user.ResetPassword = false;
                user.IS_PORTAL = IS_PORTAL;




                var _err = string.Empty;
                // Only the years are compared, so the month and day of birth are ignored: someone
                // born in year Y gives 16 on any day of year Y+16 and passes. The check runs
                // before InsertUsers, so nothing is stored when it throws.
                if (DateTime.Now.Year - BIRTH_DATE.Year < 16)
                {
                    throw new Exception("Cannot Add user less than 16 years old");
                }


                user.InsertUsers(ref _err);
                // InsertUsers reports failure through _err; both an empty string and the literal
                // text "null" count as success.
                if (_err != "" && _err != "null")
                {
                    throw new Exception(_err);
                }
                USERS_BRANCHES ubs = new USERS_BRANCHES();
                ubs.CRG_COM_ID = user.CRG_COM_ID;
                ubs.CRG_BRN_ID = user.CRG_BRN_ID;
                ubs.USERNAME = user.USERNAME;
                ubs.CREATED_BY = user.USERNAME;
                // The branch link is written only after the user row exists, and its outcome is
                // not checked.
                ubs.InsertUserBranches();



                if (!string.IsNullOrEmpty(EmployeeUserName))
                {
                    // The stored password is decrypted back to plain text so the email can include
                    // it.
                    UsersInfo.SendEmailToUser(true, user.NAME, EmployeeUserName, user.USERNAME, CRYPTO.Decrypt(user.PASSWORD.Trim()), EmailsPath);
                }

                return true;
            }
            ErrMsg = "Email Already Exisist";

            // addResult is true on this path, so the method returns false.
            return !addResult;
        }



        public bool AddEmployeeAccount(string EmployeeUserName, int CRG_COM_ID, out string ErrMsg)
        {
            ErrMsg = string.Empty;
            USERS user = new USERS();
            bool addResult = false;



            addResult = USERS.CheckUserByEmail(EmployeeUserName, ref addResult);

            if (!addResult)
            {


                user.USERNAME = EmployeeUserName;
                user.CRG_COM_ID = CRG_COM_ID;



                var _err = string.Empty;




                // Only USERNAME and CRG_COM_ID are set here; NAME, CRG_BRN_ID and PASSWORD, read
                // below for the branch row and email, hold whatever USERS and CreateUser leave in
                // them.
                user.CreateUser(ref _err);
                if (_err != "" && _err != "null")
                {
                    throw new Exception(_err);
                }
                USERS_BRANCHES ubs = new USERS_BRANCHES();
                ubs.CRG_COM_ID = user.CRG_COM_ID;
                ubs.CRG_BRN_ID = user.CRG_BRN_ID;
                ubs.USERNAME = user.USERNAME;
                ubs.CREATED_BY = user.USERNAME;
                ubs.InsertUserBranches();



                if (!string.IsNullOrEmpty(EmployeeUserName))
                {
                    UsersInfo.SendEmailToUser(true, user.NAME, EmployeeUserName, user.USERNAME, CRYPTO.Decrypt(user.PASSWORD.Trim()), EmailsPath);
                }

                return true;
            }
            ErrMsg = "Email Already Exist";

            return !addResult;
        }

        /// <summary>
        /// Method for Setting 6 Random Password
        /// </summary>
        /// <returns>The generated password</returns>
        public string SetPasswordRandomly()
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890";
            char[] result = new char[6];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                byte[] buffer = new byte[4];
                for (int i = 0; i < result.Length; i++)
                {
                    rng.GetBytes(buffer);
                    uint value = BitConverter.ToUInt32(buffer, 0);
                    // Each character uses a fresh 4-byte random value reduced modulo the 36
                    // symbols; for example, a value of 100 gives index 28, the character '3'.
                    result[i] = chars[(int)(value % (uint)chars.Length)];
                }
            }
            return new string(result);
        }

    }
}
