/*
 * Runs a report's stored procedure against MySQL and returns the rows in a DataSet.
 * GetReportInformation picks a configured connection string from the report's application.
 * GetConnectionString is used for entries whose password is stored encrypted and
 * GetUn_EncryptedConnectionString for plain ones, and both prefer a "_RPT" entry for read-only
 * reports. It then turns each report parameter into one or two MySqlParameters typed by MapType
 * and appends the language parameter. Finally it builds the procedure name from the company symbol
 * and report code, and if that call fails it retries under a shared name without the symbol.
 */
using System;
using OBRITIX.Framework.Reporting;
using MySql.Data.MySqlClient;
using System.Data;
using System.Configuration;
using OBRITIX.Framework.Common;
using System.Web;



namespace CoreComponents.Modules.DAL
{
    public static class REPORTING_DAL_My_SQL
    {
        /// <summary>
        /// Gets the report data for the given report, passing the report parameters, and returns it as a DataSet
        /// </summary>
        /// <param name="rptData">Report information with its parameters</param>
        /// <returns></returns>
        public static DataSet GetReportInformation(global::OBRITIX.Framework.Reporting.ReportData rptData, string CompanySymbol, HttpResponse Response)
        {

            // The DataSet and the table Fill creates are both named "command"; when ReportCode is
            // empty no query runs and the set comes back with no tables at all.
            DataSet tempResult = new DataSet("command");
            // 0 means read-only, so the connection helpers use the "<key>_RPT" entry when one
            // exists; any other value always uses the plain key.
            int IS_WRITABLE_REPORT = rptData.IsWritableReport;
            // The using block disposes the connection when the method returns, whether normally,
            // through the rethrow below or through an earlier exception.
            using (MySqlConnection conn = new MySqlConnection())
            {
                // Each application maps to a configuration key, and the helper chosen per case
                // decides whether the password inside that entry is decrypted first. Key and enum
                // name do not always match: iCore3 reads "Core", ServicesBilling reads "Invoice",
                // Sales reads "SalesOrder", and both ProjectManagement and PM read "PM".
                switch (rptData.Application)
                {
                    case ApplicationsEnum.GeneralInsurance:
                        conn.ConnectionString = GetConnectionString("GeneralInsurance", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.IslamicInsurance:
                        conn.ConnectionString = GetConnectionString("IslamicInsurance", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.LifeInsurance:
                        conn.ConnectionString = GetConnectionString("LifeInsurance", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.MedicalInsurance:
                        conn.ConnectionString = GetConnectionString("MedicalInsurance", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.ERP:
                        conn.ConnectionString = GetUn_EncryptedConnectionString("ERP", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Financial:
                        conn.ConnectionString = GetConnectionString("Financial", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Fleet:
                        conn.ConnectionString = GetUn_EncryptedConnectionString("Fleet", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.TravelInsurance:
                        conn.ConnectionString = GetConnectionString("TravelInsurance", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.HR_Payroll:
                        conn.ConnectionString = GetConnectionString("HR_Payroll", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.LawFirm:
                        conn.ConnectionString = GetUn_EncryptedConnectionString("LawFirm", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.AuditTrail:
                        conn.ConnectionString = GetUn_EncryptedConnectionString("AuditTrail", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.CareNet:
                        conn.ConnectionString = GetConnectionString("CareNet", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.eInsurance:
                        conn.ConnectionString = GetConnectionString("eInsurance", IS_WRITABLE_REPORT);
                        break;

                    case ApplicationsEnum.iCore3:
                        conn.ConnectionString = GetConnectionString("Core", IS_WRITABLE_REPORT);
                        break;

                    case ApplicationsEnum.HRServices:
                        conn.ConnectionString = GetConnectionString("HRServices", IS_WRITABLE_REPORT);
                        break;

                    case ApplicationsEnum.Bancassurance:
                        conn.ConnectionString = GetConnectionString("Bancassurance", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Manufacturing:
                        conn.ConnectionString = GetConnectionString("Manufacturing", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.ProjectManagement:
                        conn.ConnectionString = GetUn_EncryptedConnectionString("PM", IS_WRITABLE_REPORT);
                        break;

                    case ApplicationsEnum.Production:
                        conn.ConnectionString = GetConnectionString("Production", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.LifeBancassurance:
                        conn.ConnectionString = GetConnectionString("LifeBanc", IS_WRITABLE_REPORT);
                        break;

                    case ApplicationsEnum.CRM:
                        conn.ConnectionString = GetUn_EncryptedConnectionString("CRM", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.PM:
                        conn.ConnectionString = GetUn_EncryptedConnectionString("PM", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.IMS:
                        conn.ConnectionString = GetConnectionString("IMS", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.ServicesBilling:
                        conn.ConnectionString = GetUn_EncryptedConnectionString("Invoice", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Communication:
                        conn.ConnectionString = GetConnectionString("Communication", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Logging:
                        conn.ConnectionString = GetConnectionString("Logging", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Sales:
                        conn.ConnectionString = GetUn_EncryptedConnectionString("SalesOrder", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.POS:
                        conn.ConnectionString = GetUn_EncryptedConnectionString("POS", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Loans:
                        conn.ConnectionString = GetUn_EncryptedConnectionString("LOANS", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.MailDelivery:
                        conn.ConnectionString = GetUn_EncryptedConnectionString("MailDelivery", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.SchoolManagement:
                        conn.ConnectionString = GetUn_EncryptedConnectionString("SchoolManagement", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.AcademiaAdmin:
                        conn.ConnectionString = GetUn_EncryptedConnectionString("AcademiaAdmin", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.InsuranceCustomerPortal:
                        conn.ConnectionString = GetUn_EncryptedConnectionString("InsuranceCustomerPortal", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.InsuranceSharedSetup:
                        conn.ConnectionString = GetUn_EncryptedConnectionString("InsuranceSharedSetup", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.SharedReinsurance:
                        conn.ConnectionString = GetUn_EncryptedConnectionString("SharedReinsurance", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.CreditInsurance:
                        conn.ConnectionString = GetUn_EncryptedConnectionString("CreditInsurance", IS_WRITABLE_REPORT);
                        break;
                    // Applications without their own case are looked up by their numeric enum
                    // value, and the record's trimmed NAME becomes the key, always through the
                    // decrypting helper.
                    default:
                        global::Modules.BLL.APPLICATIONS apps = CoreComponents.MiberaSecurityIntegration.ApplicationBuilder.getApplications((int)rptData.Application);
                        conn.ConnectionString = GetConnectionString(apps.NAME.Trim(), IS_WRITABLE_REPORT);
                        break;
                }


                // All parameters go onto this one command in report order, with P_LANG appended
                // after them.
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = conn;

                if (rptData.ReportParams != null)
                {
                    // Each report parameter yields a "from" parameter and, when PARAM_TO is set, a
                    // second "to" parameter of the same mapped type, so range reports receive both
                    // bounds.
                    for (int i = 0; i < rptData.ReportParams.Count; i++)
                    {
                        MySqlParameter temp = new MySqlParameter();
                        temp.ParameterName = rptData.ReportParams[i].PARAM_FROM;
                        temp.MySqlDbType = MapType(rptData.ReportParams[i].COLUMN_TYPE);
                        // A null or empty default is sent as DBNull, so the procedure receives SQL
                        // NULL rather than an empty string.
                        if (!string.IsNullOrEmpty(rptData.ReportParams[i].DEFAULT_FROM))
                        {
                            if (temp.MySqlDbType == MySqlDbType.Date)
                            {
                                // Date defaults are read as day-month-year separated by '-': part
                                // 2 becomes the year, part 1 the month and part 0 the day. Text
                                // with fewer than three parts or non-numeric parts throws here and
                                // aborts the whole report.
                                string[] date = rptData.ReportParams[i].DEFAULT_FROM.Split(new char[] { '-' });
                                DateTime dt = new DateTime(Convert.ToInt32(date[2]), Convert.ToInt32(date[1]), Convert.ToInt32(date[0]));
                                temp.Value = dt;
                            }
                            else
                            {
                                // Non-date defaults are passed as the raw string, even when
                                // MapType gave Int32.
                                temp.Value = rptData.ReportParams[i].DEFAULT_FROM;
                            }

                        }
                        else
                            temp.Value = DBNull.Value;
                        cmd.Parameters.Add(temp);

                        // An empty PARAM_TO means the parameter is a single value and no second
                        // parameter is added.
                        if (!string.IsNullOrEmpty(rptData.ReportParams[i].PARAM_TO))
                        {
                            MySqlParameter temp2 = new MySqlParameter();
                            temp2.ParameterName = rptData.ReportParams[i].PARAM_TO;
                            temp2.MySqlDbType = MapType(rptData.ReportParams[i].COLUMN_TYPE);
                            if (!string.IsNullOrEmpty(rptData.ReportParams[i].DEFAULT_TO))
                            {
                                // This reads the "from" parameter's type, which comes from the
                                // same COLUMN_TYPE and therefore equals temp2's, so "to" dates are
                                // parsed the same way.
                                if (temp.MySqlDbType == MySqlDbType.Date)
                                {
                                    string[] date = rptData.ReportParams[i].DEFAULT_TO.Split(new char[] { '-' });
                                    DateTime dt = new DateTime(Convert.ToInt32(date[2]), Convert.ToInt32(date[1]), Convert.ToInt32(date[0]));
                                    temp2.Value = dt;
                                }
                                else
                                {
                                    temp2.Value = rptData.ReportParams[i].DEFAULT_TO;
                                }

                            }
                            else
                                temp2.Value = DBNull.Value;
                            cmd.Parameters.Add(temp2);
                        }
                    }
                }
                // P_LANG is added on every call, holding the integer value of ReportLanguage.
                MySqlParameter P_LANG_Param = new MySqlParameter();
                P_LANG_Param.ParameterName = "P_LANG";
                P_LANG_Param.MySqlDbType = MySqlDbType.Int32;
                P_LANG_Param.Value = (int)rptData.ReportLanguage;
                cmd.Parameters.Add(P_LANG_Param);

                // Without a report code no command is executed and the connection is never opened.
                if (!string.IsNullOrEmpty(rptData.ReportCode))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    string DataProviderPackageName;
                    string ReportCode;
                    // The name depends on the configured database type. For Oracle the report is a
                    // member of the company package ("DBPK_" + symbol + "_REPORTS." + code);
                    // otherwise it is one flat name joined with '_'. For symbol "ABC" and code "
                    // R1 " the second form gives "DBPK_ABC_REPORTS_R1", since the code is trimmed.
                    if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
                    {
                        DataProviderPackageName = "DBPK_" + CompanySymbol + "_REPORTS."; // form he old ReportingDataProvider package until it is replaced
                        ReportCode = rptData.ReportCode.Trim();
                        cmd.CommandText = DataProviderPackageName + ReportCode;
                    }
                    else
                    {
                        DataProviderPackageName = "DBPK_" + CompanySymbol + "_REPORTS"; // form he old ReportingDataProvider package until it is replaced
                        ReportCode = rptData.ReportCode.Trim();
                        cmd.CommandText = DataProviderPackageName + "_" + ReportCode;
                    }
                    MySqlDataAdapter da = new MySqlDataAdapter();
                    da.SelectCommand = cmd;

                    // Opening before Fill means the adapter leaves the connection open afterwards,
                    // so the retry below can reuse it.
                    conn.Open();
                    try
                    {
                        da.Fill(tempResult, "command");

                    }
                    catch (Exception ex)
                    {
                        // If the company-specific procedure fails, the same parameters are tried
                        // against the shared name without the company symbol, e.g.
                        // "DBPK_REPORTS_R1"; the first exception is kept only for the error text.
                        if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
                        {
                            DataProviderPackageName = "DBPK_REPORTS.";
                            cmd.CommandText = DataProviderPackageName + ReportCode; // form he old ReportingDataProvider package until it is replaced
                        }
                        else
                        {
                            DataProviderPackageName = "DBPK_REPORTS"; // form he old ReportingDataProvider package until it is replaced
                            cmd.CommandText = DataProviderPackageName + "_" + ReportCode;
                        }
                        // The connection is reopened only if it is no longer open, since calling
                        // Open on an open connection throws.
                        if (conn.State != ConnectionState.Open)
                            conn.Open();
                        try
                        {
                            da.Fill(tempResult, "command");
                        }
                        catch (Exception ex2)
                        {
                            bool val = false;
                            // A missing or unparsable ShowReportErrors setting leaves val false,
                            // so failures are hidden.
                            bool.TryParse(ConfigurationManager.AppSettings["ShowReportErrors"], out val);
                            if (val == true)
                            {
                                conn.Close();
                                // With a live HTTP response, both messages (company-specific
                                // first, then shared) are written as the whole page body and the
                                // response is ended; without one, the second error is thrown to
                                // the caller.
                                if (Response != null)
                                {
                                    Response.Clear();
                                    Response.Write(ex.Message + "<br/><br/>" + ex2.Message);
                                    Response.End();
                                }
                                else
                                    throw ex2;
                            }
                            // When errors are hidden, the result still gets an empty table named
                            // "command", so callers find a table instead of an error.
                            tempResult.Tables.Add(new DataTable("command"));

                        }
                    }

                    conn.Close();


                }
            }
            return tempResult;

        }

        /// <summary>
        /// Convert to MySql.Data.MySqlDbType
        /// </summary>
        /// <param name="nType"></param>
        /// <returns></returns>
        public static MySqlDbType MapType(int nType)
        {

            // Codes 1, 2 and 3 map to Int32, Date and VarChar; any other code, including 0 or
            // negative values, also becomes VarChar.
            switch (nType)
            {
                case 1: //Number
                    return MySqlDbType.Int32;
                case 2: //Date
                    return MySqlDbType.Date;
                case 3: //String
                    return MySqlDbType.VarChar;
                default:
                    return MySqlDbType.VarChar;
            }
        }

        /// <summary>
        /// Dycrypts the needed connection string
        /// </summary>
        /// <param name="ConnectionKey">key to the connection string in the web config file</param>
        /// <returns></returns>
        private static string GetConnectionString(string ConnectionKey, int IS_WRITABLE_REPORT)
        {
            // Read-only reports use "<key>_RPT" when that entry exists, e.g. key "Financial" with
            // IS_WRITABLE_REPORT 0 reads "Financial_RPT". Writable reports, or a missing _RPT
            // entry, fall back to the plain key, which must exist or reading its ConnectionString
            // throws on null.
            string READ_ONLY_PHRASE = "_RPT";
            ConnectionStringSettings temp = ConfigurationManager.ConnectionStrings[ConnectionKey + READ_ONLY_PHRASE];
            string conn;
            if (temp != null && IS_WRITABLE_REPORT == 0) // reading only
            {
                conn = temp.ConnectionString;
            }
            else //writable mode
            {
                conn = ConfigurationManager.ConnectionStrings[ConnectionKey].ConnectionString;
            }

            // The password is taken from after "password=" up to the next ';'. The key is matched
            // in any case, and the value ends at the next ';' or at the end of the string.
            int passwordStart = conn.ToLower().IndexOf("password=") + 9;
            int nextIndex = conn.IndexOf(";", passwordStart);
            if (nextIndex < 0)
                nextIndex = conn.Length;
            // For "server=h;password=XYZ;" the start lands just after "password=" and the end at
            // the following ';', giving "XYZ".
            string pass = conn.Substring(passwordStart, nextIndex - passwordStart);
            string decryptedPass = CRYPTO.Decrypt(pass);
            // String.Replace swaps every occurrence of the encrypted text in the string for the
            // decrypted password, not only the one after "password=".
            return conn.Replace(pass, decryptedPass);
        }

        /// <summary>
        /// Uses the same key selection as GetConnectionString, but returns the entry as stored,
        /// without touching the password.
        /// </summary>
        private static string GetUn_EncryptedConnectionString(string ConnectionKey, int IS_WRITABLE_REPORT)
        {
            string conn;
            string READ_ONLY_PHRASE = "_RPT";
            ConnectionStringSettings temp = ConfigurationManager.ConnectionStrings[ConnectionKey + READ_ONLY_PHRASE];
            if (temp != null && IS_WRITABLE_REPORT == 0) // reading only
            {
                conn = temp.ConnectionString;
            }
            else //writable mode
            {
                conn = ConfigurationManager.ConnectionStrings[ConnectionKey].ConnectionString;
            }
            return conn;
        }
    }
}
