/*
 * Records failures for the web application. The WriteErrorLog overloads gather details from the
 * exception, the current HTTP session, configuration and the machine, insert them as one LOGS
 * record, and return a message carrying the value Insert returned. Exceptions whose message
 * contains "ERR-" are not logged; the text after the first hyphen is returned instead. The
 * overloads read the session keys "UserSettings" and "ApplicationID", so they need a live
 * HttpContext with session state. WriteErrorLogFile instead appends a timestamped line to
 * LogFile.txt under the application base directory and ignores its own failures.
 */
using System;
using System.Web;
using System.IO;   
using OBRITIX.Framework.DataAccess;
using System.Reflection;
using System.Configuration;
using System.Data;
using System.Data.OleDb;

namespace OBRITIX.Framework.Common
{
    public static class LogLibrary
    {
        /// <summary>
        /// Convert Object To string.
        /// </summary>
        public static string ConvertObjectToString(object obj)
        {
            // Builds "Name:value," for each public property, in the order GetProperties returns
            // them, then trims the final comma. For example, A=1 and B="x" give "A:1,B:x". A null
            // property value leaves nothing after its colon, and an object with no public
            // properties gives "". obj itself must not be null, because GetType is called on it.
            string objData = "";
            PropertyInfo[] fields = obj.GetType().GetProperties();
            for (int index = 0; index < fields.Length; index++)
            {
                objData += fields[index].Name + ":" + fields[index].GetValue(obj) + ",";
            }
            // TrimEnd strips every trailing comma, including any that end the last property's own
            // value.
            return objData.TrimEnd(',');
        }
        /// <summary>
        /// Logs an exception together with a dump of a parameter object. The dump is appended to
        /// the procedure name, so the stored record shows the inputs of the failed call.
        /// </summary>
        public static string WriteErrorLog(Exception ex, object Parameters)
        {

            string strMeaasge;
          

            // Everything up to the else runs only for exceptions whose message does not contain
            // "ERR-".
            if (!ex.Message.Contains("ERR-"))
            {
                int intApplicationsEnum = 0;


                // local user name
                string clsUsername = string.Empty;
                // local company id
                string intCompCode = string.Empty;
                string strVersion = string.Empty;

                // Machine name and base directory go straight into the record. The session's
                // UserSettings object is the source of the user name and the company ID.
                string strMachineName = Environment.MachineName.Trim();
                string strProcedureName = string.Empty;
                string strBaseDirectory = AppDomain.CurrentDomain.BaseDirectory.ToString().Trim();
                object objLocalsess = HttpContext.Current.Session["UserSettings"];
                try
                {
                    MiberaCommand objCommand = new MiberaCommand();
                    // For Oracle exceptions, PROCEDURE_NAME starts with the failing procedure's
                    // name; for other exceptions it starts empty.
                    if (ex is Oracle.DataAccess.Client.OracleException)
                    {
                        strProcedureName = ((Oracle.DataAccess.Client.OracleException)ex).Procedure.ToString().Trim();
                    }

                    // For example, procedure "PKG.SAVE" with parameters {ID=5} becomes "PKG.SAVE
                    // Parameters ID:5"; for non-Oracle exceptions the value starts with the space.
                    strProcedureName += " Parameters " + ConvertObjectToString(Parameters);
                    // User name and company ID stay empty when the session holds no UserSettings.
                    // Each lookup runs twice, once for the null test and once for ToString.
                    if (HttpContext.Current.Session["UserSettings"] != null)
                    {
                        clsUsername = (objCommand.GetPropertyValue(objCommand.GetPropertyValue(objLocalsess, "User"), "USERNAME") != null ? objCommand.GetPropertyValue(objCommand.GetPropertyValue(objLocalsess, "User"), "USERNAME").ToString() : string.Empty);
                        intCompCode = (objCommand.GetPropertyValue(objCommand.GetPropertyValue(objLocalsess, "UserCompany"), "ID") != null ? objCommand.GetPropertyValue(objCommand.GetPropertyValue(objLocalsess, "UserCompany"), "ID").ToString() : string.Empty);


                    }
                    // Without an ApplicationID in session, this overload logs CAM_APP_ID as 0,
                    // unlike the single-argument exception overload.
                    if (HttpContext.Current.Session["ApplicationID"] != null)
                    {
                        intApplicationsEnum = Convert.ToInt32(HttpContext.Current.Session["ApplicationID"]);
                    }
                    // Version comes from the Version appSetting and stays empty when that key is
                    // absent.
                    if (System.Configuration.ConfigurationManager.AppSettings != null && System.Configuration.ConfigurationManager.AppSettings["Version"] != null)
                    {
                        strVersion = System.Configuration.ConfigurationManager.AppSettings["Version"];
                    }

                    // Every record written by this class is typed as ExceptionType.MiberaCommand,
                    // whatever the actual exception class.
                    int intExceptionType = ExceptionType.MiberaCommand.GetHashCode();
                    // NAME receives the full ToString text, while MESSAGE, STACK_TRACE and
                    // HELP_LINK hold the separate parts, with null replaced by empty.
                    string strType = ex.ToString();
                    string strSourceType = ex.Message == null ? string.Empty : ex.Message;
                    string strStackTrace = ex.StackTrace == null ? string.Empty : ex.StackTrace;
                    string strHelpLink = ex.HelpLink == null ? string.Empty : ex.HelpLink;
                    // HRESULT is filled with the current request URL, not the exception's HResult.
                    string strHRESULT = HttpContext.Current.Request.Url.ToString();
                    string strInnerException = string.Empty;
                    if (ex.InnerException != null && ex.InnerException.Message != null)
                    {
                        strInnerException = ex.InnerException.Message;
                    }
                    // TargetSite can be null, for example for an exception that was created but
                    // never thrown. ToString then throws, and the catch below returns that error's
                    // message instead.
                    string targetsite = ex.TargetSite.ToString();
                    // Insert stores the record, and its integer result is shown to the user as the
                    // error ID. The company ID becomes 0 when empty; "12" gives 12, and
                    // non-numeric text makes int.Parse throw into the catch.
                    int CAM_APP_ID = new CoreComponents.Securities.BLL.LOGS()
                    {
                        USERNAME = clsUsername,
                        CAM_APP_ID = intApplicationsEnum,
                        TYPE = intExceptionType,
                        CREATEION_DATE = System.DateTime.Now,
                        NAME = strType,
                        MESSAGE = strSourceType,
                        STACK_TRACE = strStackTrace,
                        HELP_LINK = strHelpLink,
                        HRESULT = strHRESULT,
                        INNER_EXCEPTION = strInnerException,
                        SOURCE = ex.Source,
                        TARGET_SITE = targetsite,
                        CRG_COM_ID = intCompCode != string.Empty ? int.Parse(intCompCode) : 0,
                        VERSION = strVersion,
                        MACHINE_NAME = strMachineName,
                        PROCEDURE_NAME = strProcedureName,
                        BASE_DIRECTORY = strBaseDirectory
                    }.Insert();

                    // Callers get this text rather than the exception, with the stored ID embedded
                    // to quote to an administrator.
                    strMeaasge = "Technical Error Has Occured with ID " + CAM_APP_ID + "  Please Contact your administrator";
                }
                catch (Exception exLG)
                {
                    // If gathering or inserting fails, the logging error's message is returned and
                    // the original exception is not recorded.
                    strMeaasge = exLG.Message;
                }
            }
            else
            {
                // A ready-made user message is returned without logging. "ERR-Invalid date"
                // returns "Invalid date", while "ERR-a-b" returns only "a".
                return ex.Message.Split('-')[1];
            }
            return strMeaasge;

        }
        /// <summary>
        /// Same flow as the overload above, minus the parameter dump, so PROCEDURE_NAME holds only
        /// the Oracle procedure name or stays empty.
        /// </summary>
        public static string WriteErrorLog(Exception ex)
        {


            string strMeaasge;


            if (!ex.Message.Contains("ERR-"))
            {
                int intApplicationsEnum = 0;


                // local user name
                string clsUsername = string.Empty;
                // local company id
                string intCompCode = string.Empty;
                string strVersion = string.Empty;

                string strMachineName = Environment.MachineName.Trim();
                string strProcedureName = string.Empty;
                string strBaseDirectory = AppDomain.CurrentDomain.BaseDirectory.ToString().Trim();
                object objLocalsess = HttpContext.Current.Session["UserSettings"];
                try
                {
                    MiberaCommand objCommand = new MiberaCommand();
                    if (ex is Oracle.DataAccess.Client.OracleException)
                    {
                        strProcedureName = ((Oracle.DataAccess.Client.OracleException)ex).Procedure.ToString().Trim();
                    }

                    if (HttpContext.Current.Session["UserSettings"] != null)
                    {
                        clsUsername = (objCommand.GetPropertyValue(objCommand.GetPropertyValue(objLocalsess, "User"), "USERNAME") != null ? objCommand.GetPropertyValue(objCommand.GetPropertyValue(objLocalsess, "User"), "USERNAME").ToString() : string.Empty);
                        intCompCode = (objCommand.GetPropertyValue(objCommand.GetPropertyValue(objLocalsess, "UserCompany"), "ID") != null ? objCommand.GetPropertyValue(objCommand.GetPropertyValue(objLocalsess, "UserCompany"), "ID").ToString() : string.Empty);


                    }
                    // When the session has no ApplicationID, this overload falls back to the value
                    // of ApplicationsEnum.iCore3 rather than 0.
                    if (HttpContext.Current.Session["ApplicationID"] != null)
                    {
                        intApplicationsEnum = Convert.ToInt32(HttpContext.Current.Session["ApplicationID"]);
                    }
                    else
                    { intApplicationsEnum = ApplicationsEnum.iCore3.GetHashCode(); }

                    if (System.Configuration.ConfigurationManager.AppSettings != null && System.Configuration.ConfigurationManager.AppSettings["Version"] != null)
                    {
                        strVersion = System.Configuration.ConfigurationManager.AppSettings["Version"];
                    }

                    int intExceptionType = ExceptionType.MiberaCommand.GetHashCode();
                    string strType = ex.ToString();
                    string strSourceType = ex.Message == null ? string.Empty : ex.Message;
                    string strStackTrace = ex.StackTrace == null ? string.Empty : ex.StackTrace;
                    string strHelpLink = ex.HelpLink == null ? string.Empty : ex.HelpLink;
                    string strHRESULT = HttpContext.Current.Request.Url.ToString();
                    string strInnerException = string.Empty;
                    if (ex.InnerException != null && ex.InnerException.Message != null)
                    {
                        strInnerException = ex.InnerException.Message;
                    }
                    string targetsite = ex.TargetSite.ToString();
                    int CAM_APP_ID = new CoreComponents.Securities.BLL.LOGS()
                    {
                        USERNAME = clsUsername,
                        CAM_APP_ID = intApplicationsEnum,
                        TYPE = intExceptionType,
                        CREATEION_DATE = System.DateTime.Now,
                        NAME = strType,
                        MESSAGE = strSourceType,
                        STACK_TRACE = strStackTrace,
                        HELP_LINK = strHelpLink,
                        HRESULT = strHRESULT,
                        INNER_EXCEPTION = strInnerException,
                        SOURCE = ex.Source,
                        TARGET_SITE = targetsite,
                        CRG_COM_ID = intCompCode != string.Empty ? int.Parse(intCompCode) : 0,
                        VERSION = strVersion,
                        MACHINE_NAME = strMachineName,
                        PROCEDURE_NAME = strProcedureName,
                        BASE_DIRECTORY = strBaseDirectory
                    }.Insert();

                    strMeaasge = "Technical Error Has Occured with ID " + CAM_APP_ID + "  Please Contact your administrator";
                }
                catch (Exception exLG)
                {
                    strMeaasge = exLG.Message;
                }
            }
            else
            {
                return ex.Message.Split('-')[1];
            }
            return strMeaasge;

        }
        /// <summary>
        /// Logs a plain message with no exception. NAME and MESSAGE both get the text and the
        /// exception-specific columns stay empty. There is no "ERR-" check, so every call attempts
        /// an insert.
        /// </summary>
        public static string WriteErrorLog(String Message)
        {

            object objLocalsess = HttpContext.Current.Session["UserSettings"];


            // local user name
            int intApplicationsEnum = 0;

            string strCreatedBy = string.Empty;
            string strErrorDetails = String.Empty;
            string strVersion = string.Empty;
           
            string strMachineName = Environment.MachineName.Trim();
            string strProcedureName = "";
            string strBaseDirectory = AppDomain.CurrentDomain.BaseDirectory.ToString().Trim();
            MiberaCommand objCommand = new MiberaCommand();
            try
            {
                // Only the user name is guarded by the UserSettings check; the company ID lookup
                // that follows runs even when the session holds no UserSettings.
                if (HttpContext.Current.Session["UserSettings"] != null)
                {
                    strCreatedBy = (objCommand.GetPropertyValue(objCommand.GetPropertyValue(objLocalsess, "User"), "USERNAME") != null ? objCommand.GetPropertyValue(objCommand.GetPropertyValue(objLocalsess, "User"), "USERNAME").ToString() : string.Empty);

                }
                // local company id
                string intCompCode = (objCommand.GetPropertyValue(objCommand.GetPropertyValue(objLocalsess, "UserCompany"), "ID") != null ? objCommand.GetPropertyValue(objCommand.GetPropertyValue(objLocalsess, "UserCompany"), "ID").ToString() : string.Empty);

                // As in the overload that takes parameters, a missing ApplicationID leaves
                // CAM_APP_ID at 0.
                if (HttpContext.Current.Session["ApplicationID"] != null)
                {
                    intApplicationsEnum = Convert.ToInt32(HttpContext.Current.Session["ApplicationID"]);
                }
                if (System.Configuration.ConfigurationManager.AppSettings != null && System.Configuration.ConfigurationManager.AppSettings["Version"] != null)
                {
                    strVersion = System.Configuration.ConfigurationManager.AppSettings["Version"];
                }

                int intExceptionType = ExceptionType.MiberaCommand.GetHashCode();
               
                string strInnerException = string.Empty;
                 
                
            // The insert result becomes the ID in the returned message; any failure in this try
            // returns that failure's message instead.
            int CAM_APP_ID = new CoreComponents.Securities.BLL.LOGS()
            {
                USERNAME = strCreatedBy,
                CAM_APP_ID = intApplicationsEnum,
                TYPE = intExceptionType,
                CREATEION_DATE = System.DateTime.Now,
                NAME = Message,
                MESSAGE = Message,
                STACK_TRACE = "",
                HELP_LINK = "",
                HRESULT = "",
                INNER_EXCEPTION = strInnerException,
                SOURCE = "",
                TARGET_SITE = "",
                CRG_COM_ID = intCompCode != string.Empty ? int.Parse(intCompCode) : 0,
                VERSION = strVersion,
                MACHINE_NAME = strMachineName,
                PROCEDURE_NAME = strProcedureName,
                BASE_DIRECTORY = strBaseDirectory
            }.Insert();

                return ("Technical Error Has Occured with ID " + CAM_APP_ID + "  Please Contact your administrator");
            }
            catch (Exception exLG) {
                return exLG.Message;
            }

          
            
        }
        /// <summary>
        /// Writes the exception's source and message as one line to LogFile.txt. Any error while
        /// writing is swallowed, so the caller never learns whether the line was saved.
        /// </summary>
        public static void WriteErrorLogFile(Exception ex)
        {
            StreamWriter objSTRWRTE = null;
            try
            {
                // The second argument, true, opens the file for appending and creates it if
                // absent, so earlier lines are kept.
                objSTRWRTE = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\LogFile.txt", true);                
                // Line format is "<local time>: <source>; <message>", with source and message
                // trimmed.
                objSTRWRTE.WriteLine(DateTime.Now.ToString() + ": " + ex.Source.ToString().Trim() + "; " + ex.Message.ToString().Trim());
                objSTRWRTE.Flush();
                objSTRWRTE.Close();
                    
            }
            catch(Exception)
            {
            }
        }
        /// <summary>
        /// String variant of the file log: it appends "&lt;local time&gt;: &lt;message&gt;" to the
        /// same file and ignores errors.
        /// </summary>
        public static void WriteErrorLogFile(String Message)
        {
            try
            {
                StreamWriter objSTRWRTE = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\LogFile.txt", true);
                objSTRWRTE.WriteLine(DateTime.Now.ToString() + ": " + Message);
                objSTRWRTE.Flush();
                objSTRWRTE.Close();

            }
            catch (Exception)
            {
            }
        }
        
    }
}
