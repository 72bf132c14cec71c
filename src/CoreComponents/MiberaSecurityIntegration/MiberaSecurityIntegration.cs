using CoreComponents.OBRITIX.Framework.JalvoTro.DAL_SQL;
using CoreComponents.Securities.BLL;
using OBRITIX.Framework.Common;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Net.Mail;
using static JalvoTro.BLL.UtilitiesBLL;

namespace CoreComponents.MiberaSecurityIntegration
{
    /// <summary>
    /// Summary description for UsersInfo Integration Class.
    /// </summary>
    public static class UsersInfo
    {
        /// <summary>
        /// Insert new User
        /// </summary>
        public static void InsertUsers(ref string strMsg)
        {
            // This runs on a fresh, unpopulated USERS instance, and only strMsg travels in and
            // out. Every method in this class builds a new BLL object per call, so no state
            // carries over between calls.
            global::Securities.BLL.USERS obj = new global::Securities.BLL.USERS();
            obj.InsertUsers(ref strMsg);
        }

        /// <summary>
        /// Create new Active User
        /// </summary>
        public static void CreateNewUser(ref string strMsg)
        {
            global::Securities.BLL.USERS obj = new global::Securities.BLL.USERS();
            obj.CreateNewUser(ref strMsg);
        }

        /// <summary>
        /// Update all User Info
        /// </summary>
        public static void UpdateUsers()
        {
            global::Securities.BLL.USERS obj = new global::Securities.BLL.USERS();
            // No arguments are passed, so nothing about which users to update is supplied from
            // here.
            obj.UpdateUsers();
        }
        /// <summary>
        /// Delete a specific user
        /// </summary>
        public static void DeleteUsers()
        {
            global::Securities.BLL.USERS obj = new global::Securities.BLL.USERS();
            obj.DeleteUsers();
        }

        /// <summary>
        /// Get User Info
        /// </summary>
        /// <param name="USERNAME">User Name</param>

        public static global::Securities.BLL.USERS GetUserInfo(string Username)
        {
            global::Securities.BLL.USERS obj = new global::Securities.BLL.USERS();
            obj.GetUserInfo(Username);
            return obj;
        }


        public static global::Securities.BLL.USERS GetUserInfoByCompany(string Username,int CRG_COM_ID)
        {
            global::Securities.BLL.USERS obj = new global::Securities.BLL.USERS();
            obj.GetUserInfoByCompany(Username,CRG_COM_ID);
            return obj;
        }

        /// <summary>
        /// Get User Info For Login
        /// </summary>
        /// <param name="USERNAME">User Name</param>

        public static void GetLoginUserInfo(string Username)
        {
            global::Securities.BLL.USERS obj = new global::Securities.BLL.USERS();
            obj.GetLoginUserInfo(Username);
        }

        /// <summary>
        /// Get all Users
        /// </summary>

        public static global::Securities.BLL.USERS_Collection getUsersCollection(FilterType oFilterType)
        {
            global::Securities.BLL.USERS_Collection objUserCollection = new global::Securities.BLL.USERS_Collection();
            objUserCollection.getUsersCollection(oFilterType);
            return objUserCollection;
        }
        /// <summary>
        /// Gets User By his UserName
        /// </summary>
        /// <param name="UserName">The user name to load</param>
        /// <returns>Users_Collection</returns>
        public static global::Securities.BLL.USERS_Collection getUsersCollection(string UserName)
        {
            global::Securities.BLL.USERS_Collection objUserCollection = new global::Securities.BLL.USERS_Collection();
            objUserCollection.getUsersCollection(UserName);
            return objUserCollection;
        }


        public static DataSet GetUserBySearch(int? iCompanyID, int? iStatus, string strUserName, string strName, int PageSize, int PageNo, int? UserType, out int TotalCount, out int TotalActive, out int TotalInactive, out int Locked, string LoggedUser)
        {
            global::Securities.BLL.USERS_Collection objUserCollection = new global::Securities.BLL.USERS_Collection();
            // The total, active, inactive and locked counts are filled by the same search call
            // that returns the requested page.
            DataSet ds = objUserCollection.GetUserBySearch(iCompanyID, iStatus, strUserName, strName, PageSize, PageNo, UserType, out TotalCount, out TotalActive, out TotalInactive, out Locked, LoggedUser);
            return ds;
        }
        /// <summary>
        /// Gets User By his UserName
        /// </summary>
        /// <param name="UserName">The user name to load</param>
        /// <returns>Users_Collection</returns>
        public static DataSet GetUserBySearch(int CompanyID, int? GroupID, string Username)
        {
            global::Securities.BLL.USERS_Collection objUserCollection = new global::Securities.BLL.USERS_Collection();
            DataSet ds = objUserCollection.GetUserBySearch(CompanyID, GroupID, Username);
            return ds;
        }
        /// <summary>
        /// Gets a list users by group id
        /// </summary>
        /// <param name="GroupID">the group id to load</param>
        public static DataSet GetGroupUsers(int iGroupID, string Name, int PageSize, int PageNo, out int TotalCount, int? CRG_COM_ID,string userName)
        {
            global::Securities.BLL.USERS_GROUPS_Collection objUserCollection = new global::Securities.BLL.USERS_GROUPS_Collection();
            // TotalCount is filled by the same call that returns the requested page.
            DataSet ds = objUserCollection.GetGroupUsersByGroupID(iGroupID, Name, PageSize, PageNo, out TotalCount, CRG_COM_ID, userName);
            return ds;
        }
  
       


        /// <summary>
        /// Update User expiryDate
        /// </summary>
        /// <param name="USERNAME">UserName</param>
        /// <param name="NewExpiryDate">New Expiry Date</param>
        /// <param name="LogedinUserName">Logged In UserName</param>
        public static void UpdateExpiryDate(string Username, DateTime NewExpiryDate, string LogedinUserName)
        {
            global::Securities.BLL.USERS objUser = new global::Securities.BLL.USERS();

            // The user record is loaded into the same instance before the update. The per-user
            // wrappers below all follow this load-then-act order on one object.
            objUser.GetUserInfo(Username);
            objUser.UpdateExpiryDatePeriod(Username, NewExpiryDate, LogedinUserName);
        }

      

        /// <summary>
        /// Change User password
        /// </summary>
        /// <param name="USERNAME">UserName</param>
        /// <param name="NewpPassword">NewPassword</param>
        public static string ChangeUserPassword(string Username, string password, DateTime ExpiryDate, int companyID, DateTime modification_Date, string ModifyBy)
        {
            global::Securities.BLL.USERS objUser = new global::Securities.BLL.USERS();
            objUser.GetUserInfo(Username);
            return objUser.ChangeUserPassword(Username, password, ExpiryDate, companyID,modification_Date, ModifyBy);
        }

        /// <summary>
        /// Update User Failed Login Attempts
        /// </summary>
        /// <param name="USERNAME">UserName</param>
        /// <param name="NewFailedLoginAttempts">New Failed Login Attempts</param>
        /// <param name="LogedinUname">Logged In UserName</param>
        public static void UpdateUserFailedLoginAttempts(string Username, int NewFailedLoginAttempts, string LogedinUser)
        {
            global::Securities.BLL.USERS objUser = new global::Securities.BLL.USERS();
            objUser.GetUserInfo(Username);
            objUser.UpdateUserFailedLogin(Username, NewFailedLoginAttempts, LogedinUser);
        }

        /// <summary>
        /// Reset User Failed Login Attempts
        /// </summary>
        /// <param name="USERNAME">User Name</param>
        public static void ResetFailedLoginAttempts(string Username)
        {
            global::Securities.BLL.USERS objUser = new global::Securities.BLL.USERS();
            objUser.GetUserInfo(Username);
            objUser.ResetFailedLoginAttempts(Username);
        }

        /// <summary>
        /// Update User Status
        /// </summary>
        /// <param name="USERNAME">UserName</param>
        /// <param name="NewStatus">New Status</param>
        /// <param name="NewStatDate">New Status Date</param>
        /// <param name="LogedinUname">Logged In UserName</param>
        public static void UpdateUserStatus(string Username, int NewStatus, DateTime NewStatusDate, string LogedinUser)
        {
            global::Securities.BLL.USERS objUser = new global::Securities.BLL.USERS();
            objUser.GetUserInfo(Username);
            objUser.UpdateStatusForUser(Username, NewStatus, NewStatusDate, LogedinUser);
        }

        /// <summary>
        /// Checks a user's access rights to a specific Report
        /// </summary>
        /// <param name="USERNAME">UserName</param>
        /// <param name="ReportCode">Report Code</param>
        /// <param name="CompanyID">Company ID</param>
        /// <returns></returns>
        public static bool HasUserReportAccsess(string USERNAME, string ReportCode, int CompanyID)
        {
            global::Securities.BLL.USERS objUser = new global::Securities.BLL.USERS();
            objUser.GetUserInfo(USERNAME);
            return objUser.HasReportUserAccess(USERNAME, ReportCode, CompanyID);
        }

        /// <summary>
        /// Checks Whether a user has the right credentials or not
        /// </summary>
        /// <param name="sUserName">UserName</param>
        /// <param name="sPassword">PassWord</param>
        /// <param name="nCompanyID">Company ID</param>
        /// <param name="nBranchID">Branch ID</param>
        /// <param name="sErorrMessageCode">Erorr Message Code</param>
        /// <returns></returns>
        public static bool IsUserAuthorized(string sUserName, string sPassword, int nCompanyID, int nBranchID, ref string sErorrMessageCode)
        {
            global::Securities.BLL.USERS objUser = new global::Securities.BLL.USERS();
            objUser.GetUserInfo(sUserName);
            // This overload always passes true for the final flag. The overload that takes
            // IsOutWorkHour lets the caller choose it.
            return objUser.IsUserAutorizedUser(sUserName, sPassword, nCompanyID, nBranchID, ref sErorrMessageCode, true);
        }

        public static bool IsUserAuthorized(string sUserName, string sPassword, ref string sErorrMessageCode)
        {
            global::Securities.BLL.USERS objUser = new global::Securities.BLL.USERS();
            objUser.GetUserInfo(sUserName);
            // This overload passes no company or branch to the check.
            return objUser.IsUserAutorizedUser(sUserName, sPassword, ref sErorrMessageCode);
        }

        /// <summary>
        /// Checks Whether a user has the right credentials or not
        /// </summary>
        /// <param name="sUserName">UserName</param>
        /// <param name="sPassword">PassWord</param>
        /// <param name="nCompanyID">Company ID</param>
        /// <param name="nBranchID">Branch ID</param>
        /// <param name="sErorrMessageCode">Erorr Message Code</param>
        /// <returns></returns>
        public static bool IsUserAuthorized(string sUserName, string sPassword, int nCompanyID, int nBranchID, ref string sErorrMessageCode, bool IsOutWorkHour)
        {
            global::Securities.BLL.USERS objUser = new global::Securities.BLL.USERS();
            objUser.GetUserInfo(sUserName);
            return objUser.IsUserAutorizedUser(sUserName, sPassword, nCompanyID, nBranchID, ref sErorrMessageCode, IsOutWorkHour);
        }

      
        /// <summary>
        /// Send User`s ID And Password To mailshot
        /// and send Move the user to Expired state
        /// </summary>

        public static void SendEmailToUser(bool IsNewPassword, string Name, string UserEmail, string UserName, string Password, string EmailsPath)
        {
            global::Securities.BLL.USERS objUser = new global::Securities.BLL.USERS();

            objUser.GetUserInfo(UserName);

            objUser.SendEmailToUser(IsNewPassword, Name, UserEmail, UserName, Password, EmailsPath);
        }

        public static void SendEmailToUser(string Username, string UserEmail, string UserStatus,string EmailsPath)
        {
            global::Securities.BLL.USERS objUser = new global::Securities.BLL.USERS();

            objUser.GetUserInfo(Username);
            objUser.SendEmailToUser(Username, UserEmail, UserStatus, EmailsPath);
        }
        /// <summary>
        /// check if user have valid user and password into AD server
        /// </summary>
        /// <param name="sUserName"></param>
        /// <param name="sPassword"></param>
        /// <param name="sErorrMessageCode"></param>
        /// <returns></returns>
        public static bool IsAutorizedUserAD(string sUserName, string sPassword, int nCompanyID, int nBranchID, ref string sErorrMessageCode)
        {
            global::Securities.BLL.USERS objUser = new global::Securities.BLL.USERS();
            objUser.GetUserInfo(sUserName);
            // The user record is loaded before the directory check, as in the credential checks
            // above.
            return objUser.IsAutorizedUsersAD(sUserName, sPassword, nCompanyID, nBranchID, ref sErorrMessageCode);
        }


        /// <summary>
        /// Returns the Preferences of the application
        /// </summary>
        public static DataTable GeSitePreferences()
        {
            // Site preferences come from SecurityManager rather than from the user BLL.
            global::OBRITIX.Framework.Common.SecurityManager securityManager = new global::OBRITIX.Framework.Common.SecurityManager();
            return securityManager.GetCorePreferences();
        }

        /// <summary>
        /// Changes the Label of the Records using in Stamp Form for a specified Company
        /// </summary>
        /// <param name="P_USERNAME">USER name</param>
        /// <param name="COM_ID">Company ID</param>
        /// <returns>returns true if the label can be changed for this user other wise false</returns>
          public static bool CanChangeLabel(string P_USERNAME, int COM_ID)
        {
            global::Securities.BLL.USERS oUser = new global::Securities.BLL.USERS();
            // Unlike the other per-user checks, this one loads no user record before the call.
            return oUser.ChangeLabel(P_USERNAME, COM_ID);

        }
          /// <summary>
          /// Authentication the user
          /// </summary>
          /// <param name="userEmail">Email of user</param>
          /// <param name="Username">user Identifer</param>
          /// <param name="CRG_COM_ID">Company Id </param>
          public static void Authentication(string userEmail, string Username, int CRG_COM_ID,string EmailPath)
          {
              bool EnableAuthOnAllUsers = false;
              bool EnableAuth = false;
              global::Securities.BLL.MULTIFACTORAUTH oAuth = new global::Securities.BLL.MULTIFACTORAUTH();
              // Nothing happens when the company preferences cannot be read, or when verification
              // is not enabled for all users of the company.
              if (oAuth.GetCompanyPreferences(CRG_COM_ID, out EnableAuthOnAllUsers, out EnableAuth))
              {
                  if (EnableAuthOnAllUsers)
                  {
                      if (!string.IsNullOrEmpty(userEmail))
                      {
                          // Trailing whitespace is stripped once here, so the stored value and the
                          // mailed value are the same string.
                          string Code = oAuth.GetVerficationCode().TrimEnd();
                          // The code is stored before it is mailed, so if Email throws, the code
                          // is already saved for this user and company.
                          oAuth.INSERT_CSR_USER_AUTHS(Username, CRG_COM_ID,  Code);
                          Email(Code, Username, CRG_COM_ID, EmailPath);
                      }

                      else
                      {
                          // A missing e-mail is an error only when verification is required for
                          // all users. In every other case the address is not examined.
                          throw new Exception("User Email Doesn`t Exsit");
                      }
                  }
              }
          }
          public static void Email(string Code, string Username, int CRG_COM_ID,string EmailPath)
          {
              global::Securities.BLL.USERS oUser = GetUserInfo(Username);
              // The company is loaded only for its sender address, which is read only when e-mail
              // settings exist.
              global::Organizations.BLL.COMPANIES oCompany = Companies.GetCompany(CRG_COM_ID,Username);
              SmtpClient smtpClient = new SmtpClient();
              string strEmailBodyMsg = string.Empty;

              // EmailPath is joined by plain concatenation, so it must end with a directory
              // separator. For example, "Emails\" gives "Emails\VerficationEmail.htm", while
              // "Emails" gives "EmailsVerficationEmail.htm".
              strEmailBodyMsg = File.ReadAllText(EmailPath + "VerficationEmail.htm");
              // Every occurrence of each placeholder is replaced. The user name comes from the
              // loaded record, not from the Username argument.
              strEmailBodyMsg = strEmailBodyMsg.Replace("||USER_NAME||", oUser.USERNAME);
              strEmailBodyMsg = strEmailBodyMsg.Replace("||VERIFICATION_CODE||", Code);

              MailMessage mail = new MailMessage();
              // The recipient is the e-mail held on the loaded user record, not the userEmail
              // value that Authentication checked for emptiness.
              mail.To.Add(oUser.EMAIL);
              mail.Subject = "Verfication Code";
              mail.IsBodyHtml = true;
              mail.BodyEncoding = System.Text.Encoding.UTF8;
              mail.Body = strEmailBodyMsg;

              mail.IsBodyHtml = true;
              // Without an EmailSettings section nothing is sent and no exception is raised. By
              // then Authentication has already stored the code, so the stored entry remains even
              // though no mail went out.
              if (CoreComponents.OBRITIX.Framework.Common.EmailSettings.getEmailSettings().HasValue)
              {
                  // The sender is the company's FORGOT_EMAIL_SENDER. The From value read from
                  // configuration is not used here.
                  mail.From = new MailAddress(oCompany.FORGOT_EMAIL_SENDER);
                  // Priority must be the exact name of a MailPriority member, such as "High" or
                  // "Normal". The lookup is case-sensitive, and an empty or unknown value makes
                  // Enum.Parse throw before anything is sent.
                  mail.Priority = (MailPriority)Enum.Parse(typeof(MailPriority), CoreComponents.OBRITIX.Framework.Common.EmailSettings.getEmailSettings().Priority);
                  smtpClient.Port = CoreComponents.OBRITIX.Framework.Common.EmailSettings.getEmailSettings().Port;
                  smtpClient.Host = CoreComponents.OBRITIX.Framework.Common.EmailSettings.getEmailSettings().Host;
                  smtpClient.EnableSsl = CoreComponents.OBRITIX.Framework.Common.EmailSettings.getEmailSettings().EnableSsl;
                  string username = CoreComponents.OBRITIX.Framework.Common.EmailSettings.getEmailSettings().Username;
                  string password = CoreComponents.OBRITIX.Framework.Common.EmailSettings.getEmailSettings().Password;
                  // Credentials are always attached, even when the configured user name and
                  // password are empty strings.
                  smtpClient.Credentials = new System.Net.NetworkCredential(username, password);
                  try
                  {
                      smtpClient.Send(mail);
                      mail.Dispose();
                  }
                  catch (Exception ex)
                  {
                      // Callers receive a plain Exception carrying only the message of the send
                      // failure.
                      throw new Exception(ex.Message);
                  }
              }
          }
          /// <summary>
          /// Generate OTP
          /// </summary>
          /// <returns></returns>
          public static string GetVerficationCode(string username,int CRG_COM_ID)
          {
              // This is the same generate, trim and store sequence as Authentication, but the code
              // is returned to the caller instead of being mailed.
              global::Securities.BLL.MULTIFACTORAUTH oVF = new global::Securities.BLL.MULTIFACTORAUTH();
              string VF = oVF.GetVerficationCode().TrimEnd();
              oVF.INSERT_CSR_USER_AUTHS(username, CRG_COM_ID, VF);
              return VF;
          }
          /// <summary>
          /// verfiyUser Verfication number
          /// </summary>
          /// <param name="Username"></param>
          /// <param name="CRG_COM_ID"></param>
          /// <returns></returns>
          public static string verfiyUser(string Username, int CRG_COM_ID, string verficationCode, ref string strMsg) {
              global::Securities.BLL.MULTIFACTORAUTH oAuth = new global::Securities.BLL.MULTIFACTORAUTH();
              return oAuth.VerfiyUser(Username, CRG_COM_ID, verficationCode, ref strMsg);

          }
          /// <summary>
          ///  insert item into to do list
          /// </summary>
          /// <param name="Username"></param>
          /// <param name="ApplicationID"></param>
          /// <param name="Description"></param>
          /// <param name="Notes"></param>
          /// <param name="Priority"></param>
          /// <param name="Status"></param>
          /// <param name="ItemOrder"></param>
          /// <param name="ParentID"></param>
          /// <param name="StartDate"></param>
          /// <param name="EndDate"></param>
          /// <param name="Duration"></param>
          /// <param name="strMsg"></param>
          /// <returns></returns>
          public static int InsertToDoList(string Username, int ApplicationID, string Description,
                                      string Notes, int Priority, int? Status,
                                      int? ItemOrder, int? ParentID, DateTime? StartDate,
                                      DateTime? EndDate, DateTime? Duration, ref string strMsg)
          {
              // A null Status defaults to 1. STATUS_DATE and CREATION_DATE are each read from the
              // clock separately and can differ by a few ticks. The owner is also recorded as the
              // creator.
              CoreComponents.Securities.BLL.TO_DO_LIST oTaskItem = new CoreComponents.Securities.BLL.TO_DO_LIST
              {
                  USERNAME = Username,
                  CAM_APP_ID = ApplicationID,
                  DESCRIPTION = Description,
                  NOTES = Notes,
                  PRIORITY = Priority,
                  STATUS = Status ?? 1,
                  STATUS_DATE=DateTime.Now,
                  ITEM_ORDER = ItemOrder,
                  PARENT_ITEM_ID = ParentID,
                  START_DATE = StartDate,
                  END_DATE = EndDate,
                  DURATION = Duration,
                  CREATED_BY = Username,
                  CREATION_DATE = DateTime.Now
              };
              // The return value and strMsg both come straight from Insert.
              return oTaskItem.Insert(ref strMsg);
          }
          /// <summary>
          /// Update to do list
          /// </summary>
          /// <param name="ID"></param>
          /// <param name="Username"></param>
          /// <param name="ApplicationID"></param>
          /// <param name="Description"></param>
          /// <param name="Notes"></param>
          /// <param name="Priority"></param>
          /// <param name="Status"></param>
          /// <param name="StatusDate"></param>
          /// <param name="ItemOrder"></param>
          /// <param name="ParentID"></param>
          /// <param name="StartDate"></param>
          /// <param name="EndDate"></param>
          /// <param name="Duration"></param>
          public static void UpdateToDoList(int ID, string Username, int ApplicationID, string Description,
                                     string Notes, int Priority, int Status, DateTime StatusDate,
                                     int? ItemOrder, int? ParentID, DateTime? StartDate,
                                     DateTime? EndDate, DateTime? Duration)
          {
              // Every field is sent from the arguments, and the caller is recorded as the modifier
              // at the current local time. Creation fields are not set here.
              CoreComponents.Securities.BLL.TO_DO_LIST oTaskItem = new CoreComponents.Securities.BLL.TO_DO_LIST
              {
                  ID = ID,
                  USERNAME = Username,
                  CAM_APP_ID = ApplicationID,
                  DESCRIPTION = Description,
                  NOTES = Notes,
                  PRIORITY = Priority,
                  ITEM_ORDER = ItemOrder,
                  PARENT_ITEM_ID = ParentID,
                  STATUS = Status,
                  STATUS_DATE = StatusDate,
                  START_DATE = StartDate,
                  END_DATE = EndDate,
                  DURATION = Duration,
                  MODIFIED_BY = Username,
                  MODIFICATION_DATE = DateTime.Now
              };

              oTaskItem.Update();
          }
          /// <summary>
          /// Delete to do list
          /// </summary>
          /// <param name="ID"></param>
          /// <param name="strMsg"></param>
          public static void DeleteToDoList(int ID, ref string strMsg)
          {
              // Only the ID is set, and it alone identifies the item to delete.
              CoreComponents.Securities.BLL.TO_DO_LIST oTaskItem = new CoreComponents.Securities.BLL.TO_DO_LIST
              {
                  ID = ID
              };

              oTaskItem.Delete(ref strMsg);
          }

          /// <summary>
          /// Get to do list
          /// </summary>
          /// <param name="Username"></param>
          /// <param name="ApplicationID"></param>
          /// <returns></returns>
          public static List<CoreComponents.Securities.BLL.TO_DO_LIST> GetToDoList(string Username, int ApplicationID)
          {
              // The list is filtered by both owner and application.
              CoreComponents.Securities.BLL.TO_DO_LIST oTaskItem = new CoreComponents.Securities.BLL.TO_DO_LIST
              {
                  USERNAME = Username,
                  CAM_APP_ID = ApplicationID
              };

              return oTaskItem.Load();
          }
          /// <summary>
          /// Update Theme settings
          /// </summary>
          /// <param name="ThemeSettingCode"></param>
          /// <param name="Value"></param>
          public static void ThemeSettingsUpdate(string Username, string ThemeSettingCode, string Value)
          {
              // Each call stores one setting code for one user, with its value held as a string.
              CoreComponents.Securities.BLL.USER_THEME_SETTINGS oThemeSettng = new CoreComponents.Securities.BLL.USER_THEME_SETTINGS();
              oThemeSettng.USERNAME = Username;
              oThemeSettng.CAM_THEME_SETTING_CODE = ThemeSettingCode;
              oThemeSettng.VALUE = Value;

              oThemeSettng.Update();
          }

          /// <summary>
          /// Get layout colors
          /// </summary>
          /// <param name="Username"></param>
          /// <returns></returns>
          public static CoreComponents.Securities.BLL.LAYOUT_COLORS GetLayoutColors(string Username)
          {
              CoreComponents.Securities.BLL.USER_THEME_SETTINGS oThemeSettng = new CoreComponents.Securities.BLL.USER_THEME_SETTINGS();
              oThemeSettng.USERNAME = Username;

              return oThemeSettng.LoadLayoutColors();
          }

          /// <summary>
          /// Get layout settings
          /// </summary>
          /// <param name="Username"></param>
          /// <returns></returns>
          public static List<CoreComponents.Securities.BLL.LAYOUT_SETTINGS> GetLayoutSettings(string Username)
          {
              CoreComponents.Securities.BLL.USER_THEME_SETTINGS oThemeSettng = new CoreComponents.Securities.BLL.USER_THEME_SETTINGS();
              oThemeSettng.USERNAME = Username;
              return oThemeSettng.LoadLayoutSettings();
          }
          /// <summary>
          /// Get layout skins
          /// </summary>
          /// <param name="Username"></param>
          /// <returns></returns>
          public static List<CoreComponents.Securities.BLL.LAYOUT_SKINS> GetLayoutSkins(string Username)
          {
            CoreComponents.Securities.BLL.USER_THEME_SETTINGS oThemeSettng = new CoreComponents.Securities.BLL.USER_THEME_SETTINGS();
            oThemeSettng.USERNAME = Username;
            return oThemeSettng.LoadLayoutSkins();
          }
      }

    /// <summary>
    /// Summary description for ApplicationBuilder Integration Class.
    /// </summary>
    public static class ApplicationBuilder
    {
        /// <summary>
        /// Get Application By ID
        /// </summary>
        /// <param name="ID">Application ID</param>
        /// <returns>Applications</returns>

        public static global::Modules.BLL.APPLICATIONS getApplications(int ID)
        {
            global::Modules.BLL.APPLICATIONS objApplications = new global::Modules.BLL.APPLICATIONS();
            objApplications.getApplicationByID(ID);
            return objApplications;
        }
        /// <summary>
        /// Gets all Applications of a specific user
        /// </summary>
        /// <param name="UserName">User Name</param>
        /// <param name="RealApplications">Real Applications or System programs</param>
        /// <returns>Returns the User's Applications</returns>
        public static global::Modules.BLL.APPLICATIONS_Collection getApplications(string UserName, bool RealApplications,int COM_ID)
        {
            global::Modules.BLL.APPLICATIONS_Collection objApplicationsCol = new global::Modules.BLL.APPLICATIONS_Collection();
            objApplicationsCol.getApplications(UserName, RealApplications,COM_ID);
            return objApplicationsCol;
        }
        /// <summary>
        /// Get Systems By Code
        /// </summary>
        /// <param name="CODE"></param>
        /// <returns></returns>
        public static global::Modules.BLL.SYSTEMS getSystemsBySysCode(string CODE)
        {
            global::Modules.BLL.SYSTEMS objSystems = new global::Modules.BLL.SYSTEMS();
            objSystems.getSystemsByCode(CODE);
            return objSystems;
        }

        /// <summary>
        /// Gets the systems regarding to a certain application
        /// </summary>
        /// <param name="appId"></param>
        /// <returns></returns>
        public static global::Modules.BLL.SYSTEMS_Collection getSystemsByAppID(int appId)
        {
            global::Modules.BLL.SYSTEMS_Collection objSys = new global::Modules.BLL.SYSTEMS_Collection();
            objSys.GetSystemsCollectionByAppID(appId);
            return objSys;
        }
        /// <summary>
        /// gets the exlcluded controls in a form for a user according to a specific group
        /// </summary>
        /// <param name="USERNAME">User Name</param>
        /// <param name="FormMenuID">Applicaiton MenuId (Form Menu Id)</param>
        /// <param name="ApplicationID">ApplicationID</param>
        /// <returns></returns>
        public static DataSet ListUserExcludedControlsForForm(string USERNAME, int FormMenuID, int ApplicationID, int COM_ID)
        {
            // This is a static lookup, so no collection instance is created.
            return global::Securities.BLL.GRP_EXCLUDED_CONTROLS_Collection.ListUserExcludedControlsForForm(USERNAME, FormMenuID, ApplicationID, COM_ID);
        }

        /// <summary>
        /// Gets Domain Values By ID
        /// </summary>
        /// <param name="CAM_DOM_ID"></param>
        /// <param name="VALUE"></param>
        /// <param name="CAM_APP_ID"></param>
        /// <returns></returns>
        public static global::Modules.BLL.DOM_VALUES getDomainValues(int CAM_DOM_ID, int VALUE, int CAM_APP_ID)
        {
            global::Modules.BLL.DOM_VALUES objDomainValues = new global::Modules.BLL.DOM_VALUES();
            objDomainValues.getDomainValues(CAM_DOM_ID, VALUE, CAM_APP_ID);
            return objDomainValues;
        }

        /// <summary>
        /// Gets Domains By ID
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="CAM_APP_ID"></param>
        /// <returns></returns>
        public static global::Modules.BLL.DOMAINS getDomains(int ID, int CAM_APP_ID)
        {
            global::Modules.BLL.DOMAINS objDomains = new global::Modules.BLL.DOMAINS();
            objDomains.getDOMAINS(ID, CAM_APP_ID);
            return objDomains;
        }

        /// <summary>
        /// Gets Domain value by Domain's id
        /// </summary>
        /// <param name="DomainID"></param>
        /// <param name="CAM_APP_ID"></param>
        /// <returns></returns>
        public static global::Modules.BLL.DOM_VALUES_Collection getDomainValues(int DomainID, int CAM_APP_ID)
        {
            global::Modules.BLL.DOM_VALUES_Collection objDomainValues = new global::Modules.BLL.DOM_VALUES_Collection();
            objDomainValues.GetDomainsValues(DomainID, CAM_APP_ID);
            return objDomainValues;
        }
        /// <summary>
        /// Gets report by code
        /// </summary>
        /// <param name="CODE">report Code</param>
        /// <returns>Returns the selected reports</returns>
        public static global::Modules.BLL.REPORTS getReports(string CODE, int COM_ID)
        {
            global::Modules.BLL.REPORTS objReports = new global::Modules.BLL.REPORTS();
            objReports.getReportByCode(CODE, COM_ID);
            return objReports;
        }
        /// <summary>
        /// Gets reports depending on a certain filtration
        /// </summary>
        /// <param name="ApplicationID">Application ID</param>
        /// <param name="Name">Name</param>
        /// <param name="Code">Code</param>
        /// <returns>Returns the reports line</returns>
         public static global::Modules.BLL.REPORTS_Collection getReportsCollection(int ApplicationID, string SystemCode, int? ReportMenuID, string Name, string Code, string USERNAME, int CompanyID,int? ReportType = null)
        {
            global::Modules.BLL.REPORTS_Collection rep_collection = new global::Modules.BLL.REPORTS_Collection();
            // ReportType is null when the caller omits it, and it is passed through unchanged.
            rep_collection.getReport(ApplicationID, SystemCode, ReportMenuID, Name, Code,USERNAME, CompanyID, ReportType);
            return rep_collection;
        }
 
        /// <summary>
        /// Loads the parameters of a certain Report in a collection with the domain values
        /// </summary>
        /// <param name="CAM_RPT_CODE">Report Code</param>
        /// <param name="COM_ID">Company ID</param>
        /// <returns>Returns the parameters of a certain Report</returns>
        public static global::Modules.BLL.REP_PARAMS LoadReportParameters(int ID, string CAM_RPT_CODE, int COM_ID)
        {
            global::Modules.BLL.REP_PARAMS objRepPrams = new global::Modules.BLL.REP_PARAMS();
            objRepPrams.LoadReportParameters(ID, CAM_RPT_CODE, COM_ID);
            return objRepPrams;
        }
        /// <summary>
        /// Gets the parameters of certain Report
        /// </summary>
        /// <param name="ReportCode">Report Code</param>
        /// <param name="COM_ID">Company Code</param>
        /// <returns>Returns the parameters of a certain Report</returns>
        public static global::Modules.BLL.REP_PARAMS_Collection getReportsParams(string ReportCode, int COM_ID)
        {
            global::Modules.BLL.REP_PARAMS_Collection objRepParmsCol = new global::Modules.BLL.REP_PARAMS_Collection();
            objRepParmsCol.getReportsParams(ReportCode, COM_ID);
            return objRepParmsCol;
        }

        /// <summary>
        /// Insert Report History Params
        /// </summary>

        public static void InsertHistoryParams()
        {
            global::Modules.BLL.REPORTS_HISTORY_PARAMS obj = new global::Modules.BLL.REPORTS_HISTORY_PARAMS();
            obj.InsertHistoryParams();
        }
      
     

        /// <summary>
        /// Gets Report history Params
        /// </summary>
        /// <param name="REPORT_HISTORY_ID">Report History ID</param>
        /// <returns>Report Parameters Collection</returns>
        public static global::Modules.BLL.REPORTS_HISTORY_Collection_PARAMS getReportHistoryParameter(int REPORT_HISTORY_ID, int COM_ID)
        {
            global::Modules.BLL.REPORTS_HISTORY_Collection_PARAMS oRHColl = new global::Modules.BLL.REPORTS_HISTORY_Collection_PARAMS();
            oRHColl.getReportHistoryParam(REPORT_HISTORY_ID, COM_ID);
            return oRHColl;
        }
        /// <summary>
        /// Gets Groups of a certain user
        /// </summary>
        /// <param name="Username">UserName</param>
        /// <param name="CRG_COM_ID">Company ID</param>
        /// <returns></returns>
        public static global::Securities.BLL.USERS_GROUPS_Collection getGroupsByUsername(string Username, int CRG_COM_ID)
        {
            global::Securities.BLL.USERS_GROUPS_Collection ugc = new global::Securities.BLL.USERS_GROUPS_Collection();
            ugc.getUsersGroups(Username, CRG_COM_ID);
            return ugc;
        }

        public static void InsertUserGroup()
        {
            global::Securities.BLL.USERS_GROUPS obj = new global::Securities.BLL.USERS_GROUPS();
            obj.InsertUserGroup();
        }


    
        public static void DeleteUserGroup()
        {
            global::Securities.BLL.USERS_GROUPS obj = new global::Securities.BLL.USERS_GROUPS();
        }

        /// <summary>
        /// Gets a list of Groups meeting the criteria specified
        /// </summary>
        /// <param name="strName">The name of the Group</param>
        /// <param name="intCompanyID">The ID of the Company the group belongs to</param>
        /// <param name="intGroupType">the ID of the Group Type the group belongs to</param>
        /// <returns>A list of Groups meeting the criteria specified</returns>
        public static global::Securities.BLL.GROUPS_Collection GetGroups(string strName, int intCompanyID, int? intGroupType, int nGroupTypeDomain, string userName)
        {
            global::Securities.BLL.GROUPS_Collection objGroups = new global::Securities.BLL.GROUPS_Collection();
            // Only the first table of the search result is read into the collection, so the
            // returned DataSet must contain at least one table.
            objGroups.FillList(objGroups.GetBySearch(strName, intCompanyID, intGroupType, nGroupTypeDomain, userName).Tables[0].CreateDataReader());
            return objGroups;
        }

        /// <summary>
        /// Gets Group By ID
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static global::Securities.BLL.GROUPS getGroupByID(int ID)
        {
            global::Securities.BLL.GROUPS groups = new global::Securities.BLL.GROUPS();
            groups.getGroupByID(ID);
            return groups;
        }
        /// <summary>
        /// Gets groups depending on companyid
        /// </summary>
        /// <param name="CompanyID"></param>
        /// <returns></returns>
        public static global::Securities.BLL.GROUPS_Collection getGroupCollection(int CompanyID, string userName)
        {
            global::Securities.BLL.GROUPS_Collection groups_collection = new global::Securities.BLL.GROUPS_Collection();
            groups_collection.getGroupCollection(CompanyID, userName);
            return groups_collection;
        }

        /// <summary>
        /// Gets groups depending on companyid
        /// </summary>
        /// <param name="COM_ID"></param>
        /// <returns></returns>
        public static global::Securities.BLL.GROUPS_Collection getGroupCollection(bool LoadAllData, int COM_ID)
        {
            global::Securities.BLL.GROUPS_Collection groups_collection = new global::Securities.BLL.GROUPS_Collection();
            groups_collection.getGroupCollection(LoadAllData, COM_ID);
            return groups_collection;
        }

        /// <summary>
        /// Gets groups depending on companyid
        /// </summary>
        /// <param name="CompanyID"></param>
        /// <returns></returns>
        public static DataSet GetAllGroupsByCompnayID(int CompanyID)
        {
            global::Organizations.BLL.Groups_Forms GroupObj = new global::Organizations.BLL.Groups_Forms();
            return GroupObj.GetAllGroupsByCompanyID(CompanyID);
        }

        public static void FillPrintDataOptions(string USERNAME, string ReportCode,
                                                           out bool CanPrintPdf,
                                                           out bool CanPrintWord,
                                                           out bool CanPrintRtf,
                                                           out bool CanPrintExcel,
                                                           out bool CanPrintExcelRecords,
                                                           out bool CanViewReport,
                                                           out bool CanDownloadReport,
                                                           out bool CanPrintReport)
        {
            global::Securities.BLL.GROUPS groups = new global::Securities.BLL.GROUPS();
            // All eight print and view flags are filled by this single call.
            groups.FillPrintDataOptions(USERNAME, ReportCode, out CanPrintPdf, out CanPrintWord, out CanPrintRtf, out CanPrintExcel, out CanPrintExcelRecords, out CanViewReport, out CanDownloadReport,out CanPrintReport);
        }


        /// <summary>
        /// Gets resource data set by code
        /// </summary>
        /// <returns>resource data set name</returns>
        public static global::Modules.BLL.RESOURCES getResources(string RESOURCE_OBJECT, string RESOURCE_NAME,
                                                          string CULTURE_NAME, int CAM_APP_ID, int CRG_COM_ID)
        {
            global::Modules.BLL.RESOURCES resources = new global::Modules.BLL.RESOURCES();
            resources.getResources(RESOURCE_OBJECT, RESOURCE_NAME,  CULTURE_NAME, CAM_APP_ID, CRG_COM_ID);
            return resources;
        }
        /// <summary>
        /// Gets resources depending on a certain parameters
        /// </summary>
        /// <returns>resources data setnames</returns>
        public static global::Modules.BLL.RESOURCES_Collection getResources(string RESOURCE_OBJECT,   string RESOURCE_NAME, string RESOURCE_VALUE, string CULTURE_NAME, int CAM_APP_ID, int COM_ID)
        {
            global::Modules.BLL.RESOURCES_Collection resources_collection = new global::Modules.BLL.RESOURCES_Collection();
            resources_collection.getResources(RESOURCE_OBJECT,  RESOURCE_NAME, RESOURCE_VALUE,
                                                                       CULTURE_NAME, CAM_APP_ID, COM_ID);
            return resources_collection;
        }

        public static List<string> GetResourceDataSets(int CAM_APP_ID, int COM_ID)
        {
            global::Modules.BLL.RESOURCES obj = new global::Modules.BLL.RESOURCES();
            return obj.GetResourceDataSets(CAM_APP_ID, COM_ID);
        }
    }
}

namespace CoreComponents.OBRITIX.Framework.JalvoTro.DAL_SQL
{
    #region System

    /// <summary>
    /// Each LoadAll call replaces the connection, command and adapter fields. One instance must
    /// therefore not serve overlapping calls, while separate instances do not affect each other.
    /// </summary>
    internal class AJAX_DAL_My_SQL
    {
        /// <summary>
        /// Connection String To the Database
        /// </summary>
        private string _ConnectionString = global::JalvoTro.DAL.UtilitiesDAL.OracleConnectionString;
        /// <summary>
        /// Instance of the Database Connection Object
        /// </summary>
        private MySql.Data.MySqlClient.MySqlConnection _conConnection;
        /// <summary>
        /// Instance of the Database Command Object
        /// </summary>
        private MySql.Data.MySqlClient.MySqlCommand _cmdCommand;
        /// <summary>
        /// Instance of the Database Dataset Object
        /// </summary>
        private MySql.Data.MySqlClient.MySqlDataAdapter _dataAdapter;


        /// <summary>
        /// Gets Values from DB (with LIKE)
        /// </summary>
        /// <param name="table">Table Name</param>
        /// <param name="textField">TextField</param>
        /// <param name="valueField">Value Field</param>
        /// <param name="keyword">Keyword</param>
        /// <returns>value, text</returns>
        public System.Data.DataSet LoadAll(string table, string textField, string valueField, string keyword)
        {
            System.Data.DataSet dds = new System.Data.DataSet();
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            _dataAdapter = new MySql.Data.MySqlClient.MySqlDataAdapter();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.Text;
            // The value column is selected first and the text column second, so "order by 2" sorts
            // by the text. At most 50 rows come back. Both sides are upper-cased, so the match
            // ignores case.
            _cmdCommand.CommandText = "select " + valueField + "," + textField + " from " + table + " where upper(" + textField + ") like upper(@keyword) order by 2 limit 50";
            // The keyword is trimmed and given a trailing wildcard, so "  ab " matches text
            // starting with "ab". An empty keyword matches every row up to the 50-row limit. A
            // null keyword throws here, before any connection is made.
            _cmdCommand.Parameters.AddWithValue("@keyword", keyword.Trim() + "%");
            try
            {
                global::JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _dataAdapter.SelectCommand = _cmdCommand;
                // The filled table is named after the table argument, so callers read it as
                // dds.Tables[table].
                _dataAdapter.Fill(dds, table);
            }
            finally
            {
                // Closing in finally releases the connection even when the fill throws.
                _conConnection.Close();
            }
            return dds;
        }

        /// <summary>
        /// Gets Values from DB (with LIKE)
        /// </summary>
        /// <param name="table">Table Name</param>
        /// <param name="textField">TextField</param>
        /// <param name="valueField">Value Field</param>
        /// <param name="keyword">Keyword</param>
        /// <returns>value, text</returns>
        public System.Data.DataSet LoadAll(string table, string textField, string valueField, string keyword, string filter)
        {
            System.Data.DataSet dds = new System.Data.DataSet();
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            _dataAdapter = new MySql.Data.MySqlClient.MySqlDataAdapter();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.Text;
            // This matches the first overload, with filter appended after "and". The filter must
            // therefore be a complete condition, such as "STATUS = 1".
            _cmdCommand.CommandText = "select " + valueField + "," + textField + " from " + table + " where upper(" + textField + ") like upper(@keyword) and " + filter + " order by 2 limit 50";
            _cmdCommand.Parameters.AddWithValue("@keyword", keyword.Trim() + "%");
            try
            {
                global::JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _dataAdapter.SelectCommand = _cmdCommand;
                _dataAdapter.Fill(dds, table);
            }
            finally
            {
                _conConnection.Close();
            }
            return dds;
        }

        /// <summary>
        /// Gets Values from DB
        /// </summary>
        /// <param name="sqlQuery">SQL Query</param>
        /// <returns>DataSet</returns>
        public System.Data.DataSet LoadAll(string sqlQuery)
        {
            System.Data.DataSet dds = new System.Data.DataSet();
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
            _dataAdapter = new MySql.Data.MySqlClient.MySqlDataAdapter();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.Text;
            _cmdCommand.CommandText = sqlQuery;
            try
            {
                global::JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _dataAdapter.SelectCommand = _cmdCommand;
                // Without a table name, the filled table gets the default name "Table".
                _dataAdapter.Fill(dds);
            }
            finally
            {
                _conConnection.Close();
            }
            return dds;
        }

    }
    #endregion
}

namespace CoreComponents.OBRITIX.Framework.Common
{
    #region Others

    /// <summary>
    /// Summary description for EmailSettings.
    /// </summary>
    public class EmailSettings
    {
        /// <summary>
        /// One instance is built the first time the class is used and is then shared by every
        /// caller of getEmailSettings. Configuration edits made after that are not read again
        /// within the same application domain.
        /// </summary>
        static readonly EmailSettings emailSettings = new EmailSettings();
        /// <summary>
        /// c'tor Emailsettings 
        /// </summary>
        public EmailSettings()
        {

            if (ConfigurationManager.GetSection("EmailSettings") != null)
            {
                // The section handler must return a NameValueCollection, or this cast throws.
                // ConfigurationManager caches the section, so both reads return the same object.
                System.Collections.Specialized.NameValueCollection MyConfigurations = (System.Collections.Specialized.NameValueCollection)ConfigurationManager.GetSection("EmailSettings");

                // A missing string key becomes an empty string rather than null. To, Subject and
                // IsBodyHtml are never filled from configuration and keep their defaults.
                From = (MyConfigurations["from"] != null) ? MyConfigurations["from"] : string.Empty;
                Priority = (MyConfigurations["priority"] != null) ? MyConfigurations["priority"] : string.Empty;
                // Port and enableSsl are parsed with no fallback. The EmailSettings section must
                // hold both keys, with a numeric port and a true/false enableSsl, or int.Parse or
                // bool.Parse throws. The shared instance is built by a static initializer, so that
                // throw surfaces on the first use of the class. A port of "587" is kept as 587,
                // while "0" or "-25" becomes 0.
                Port = (int.Parse(MyConfigurations["port"]) > 0) ? int.Parse(MyConfigurations["port"]) : 0;
                Host = (MyConfigurations["host"] != null) ? MyConfigurations["host"] : string.Empty;
                Username = (MyConfigurations["username"] != null) ? MyConfigurations["username"] : string.Empty;
                Password = (MyConfigurations["password"] != null) ? MyConfigurations["password"] : string.Empty;
                // The ternary yields the parsed value either way: "true" gives true and "false"
                // gives false. bool.Parse ignores case, so "True" also works.
                EnableSsl = (bool.Parse(MyConfigurations["enableSsl"])) ? bool.Parse(MyConfigurations["enableSsl"]) : false;

                // HasValue stays false when the section is absent. Every other property then keeps
                // its default: null strings, port 0 and SSL off. Email checks this flag before
                // sending anything.
                HasValue = true;
            }
        }


        public string From { get; set; }
        public string To { get; set; }

        public string Priority { get; set; }
        public string Subject { get; set; }

        public bool IsBodyHtml { get; set; }
        public string Host { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public int Port { get; set; }
        public bool EnableSsl { get; set; }
        public bool HasValue { get; set; }

        /// <summary>
        /// Returns the same shared object every time. Its setters are public, so a change made
        /// through one caller is seen by all later callers, including Email.
        /// </summary>
        public static EmailSettings getEmailSettings()
        {
            return emailSettings;
        }
    }

    #endregion
}
