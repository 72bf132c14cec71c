/*
 * Loads report data from Oracle into a DataSet for the many applications the platform supports.
 * Each GetReportInformation overload first picks a configuration connection-string key from the
 * report's application, preferring a "_RPT" variant when the report is not writable. It then binds
 * the report's filter parameters, a language code and an output ref cursor by name, and runs a
 * stored procedure. The procedure is tried first in the company-specific package and then in the
 * shared DBPK_REPORTS package. MapType converts stored column-type codes to Oracle types, and the
 * two private helpers build the connection string, decrypting the password for most keys.
 */
using System;
using System.Web;
using System.Data;

using OBRITIX.Framework.Common;
using OBRITIX.Framework.Reporting;
using System.Configuration;
using Oracle.DataAccess.Client;
using Oracle.DataAccess.Types;

namespace CoreComponents.Modules.DAL
{
    /// <summary>
    /// Stateless helpers. Each call opens and disposes its own OracleConnection, so calls share no
    /// state beyond the configuration they read.
    /// </summary>
    public static class REPORTING_DAL
    {
        /// <summary>
        /// Runs the procedure named by rptData.ReportCode and returns its rows in a table named
        /// "command". If ReportCode is null or empty, no database call is made and the DataSet
        /// comes back with no tables.
        /// </summary>
        public static DataSet GetReportInformation(ReportData rptData, string CompanySymbol, HttpResponse Response)
        {

            // The DataSet and the table filled below share the name "command", which callers can
            // use to find the result table.
            DataSet ds = new DataSet("command");
            // A value of 0 lets the connection helpers choose the "<key>_RPT" connection string
            // when one is configured. Any other value forces the base key.
            int IS_WRITABLE_REPORT = rptData.IsWritableReport;
            using (OracleConnection con = new Oracle.DataAccess.Client.OracleConnection())
            {
                // Maps the application to a configuration key. Keys sent to
                // GetUn_EncryptedConnectionString are used as stored; the others have their
                // password decrypted. Some keys differ from the enum name, for example iCore3 uses
                // "Core" and LifeBancassurance uses "LifeBanc". Both ProjectManagement and PM use
                // "PM".
                switch (rptData.Application)
                {
                    case ApplicationsEnum.GeneralInsurance:
                        con.ConnectionString = GetConnectionString("GeneralInsurance", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.IslamicInsurance:
                        con.ConnectionString = GetConnectionString("IslamicInsurance", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.LifeInsurance:
                        con.ConnectionString = GetConnectionString("LifeInsurance", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.MedicalInsurance:
                        con.ConnectionString = GetConnectionString("MedicalInsurance", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.ERP:
                        con.ConnectionString = GetUn_EncryptedConnectionString("ERP", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Financial:
                        con.ConnectionString = GetConnectionString("Financial", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Fleet:
                        con.ConnectionString = GetUn_EncryptedConnectionString("Fleet", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.TravelInsurance:
                        con.ConnectionString = GetConnectionString("TravelInsurance", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.HR_Payroll:
                        con.ConnectionString = GetConnectionString("HR_Payroll", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.LawFirm:
                        con.ConnectionString = GetUn_EncryptedConnectionString("LawFirm", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.AuditTrail:
                        con.ConnectionString = GetUn_EncryptedConnectionString("AuditTrail", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.CareNet:
                        con.ConnectionString = GetConnectionString("CareNet", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.eInsurance:
                        con.ConnectionString = GetConnectionString("eInsurance", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.iCore3:
                        con.ConnectionString = GetConnectionString("Core", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.HRServices:
                        con.ConnectionString = GetConnectionString("HRServices", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Bancassurance:
                        con.ConnectionString = GetConnectionString("Bancassurance", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Manufacturing:
                        con.ConnectionString = GetConnectionString("Manufacturing", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.ProjectManagement:
                        con.ConnectionString = GetUn_EncryptedConnectionString("PM", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Production:
                        con.ConnectionString = GetConnectionString("Production", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.LifeBancassurance:
                        con.ConnectionString = GetConnectionString("LifeBanc", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.CRM:
                        con.ConnectionString = GetUn_EncryptedConnectionString("CRM", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.PM:
                        con.ConnectionString = GetUn_EncryptedConnectionString("PM", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.IMS:
                        con.ConnectionString = GetConnectionString("IMS", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.ServicesBilling:
                        con.ConnectionString = GetUn_EncryptedConnectionString("Invoice", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Communication:
                        con.ConnectionString = GetConnectionString("Communication", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Logging:
                        con.ConnectionString = GetConnectionString("Logging", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Sales:
                        con.ConnectionString = GetUn_EncryptedConnectionString("SalesOrder", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.POS:
                        con.ConnectionString = GetUn_EncryptedConnectionString("POS", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Loans:
                        con.ConnectionString = GetUn_EncryptedConnectionString("LOANS", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.SmartCard:
                        con.ConnectionString = GetConnectionString("SmartCard", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Tourism:
                        con.ConnectionString = GetConnectionString("Tourism", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Transportation:
                        con.ConnectionString = GetConnectionString("Transportation", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.MailDelivery:
                        con.ConnectionString = GetConnectionString("MailDelivery", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Recruitment:
                        con.ConnectionString = GetConnectionString("Recruitment", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.CollectionAndDunning:
                        con.ConnectionString = GetConnectionString("CollectionAndDunning", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.SchoolManagement:
                        con.ConnectionString = GetConnectionString("SchoolManagement", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.AcademiaAdmin:
                        con.ConnectionString = GetConnectionString("AcademiaAdmin", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.InsuranceCustomerPortal:
                        con.ConnectionString = GetConnectionString("InsuranceCustomerPortal", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.InsuranceSharedSetup:
                        con.ConnectionString = GetConnectionString("InsuranceSharedSetup", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.SharedReinsurance:
                        con.ConnectionString = GetConnectionString("SharedReinsurance", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.CreditInsurance:
                        con.ConnectionString = GetConnectionString("CreditInsurance", IS_WRITABLE_REPORT);
                        break;
                    default:
                        // For any application without a case, the integer value of the enum is
                        // passed to getApplications. The trimmed NAME of the returned record
                        // becomes the connection key, so that name must match a connectionStrings
                        // entry.
                        global::Modules.BLL.APPLICATIONS APP = CoreComponents.MiberaSecurityIntegration.ApplicationBuilder.getApplications(Convert.ToInt32(rptData.Application));
                        con.ConnectionString = GetConnectionString(APP.NAME.Trim(), IS_WRITABLE_REPORT);
                        break;
                }

                // Parameters are added in this order: each report filter, then P_LANG, then
                // P_REF_CURSOR. BindByName, set before execution, makes that order irrelevant to
                // the procedure's signature.
                OracleCommand cmd = new OracleCommand();

                cmd.Connection = con;
                // When ReportParams is null, the procedure receives only P_LANG and P_REF_CURSOR.
                if (rptData.ReportParams != null)
                {
                    // Each report parameter always yields a "from" bind variable. It yields a
                    // second "to" bind variable only when PARAM_TO is non-empty, so a range filter
                    // gives two binds and a single-value filter gives one.
                    for (int j = 0; j < rptData.ReportParams.Count; j++)
                    {
                        var _FromParam = new OracleParameter();
                        _FromParam.ParameterName = rptData.ReportParams[j].PARAM_FROM;
                        // COLUMN_TYPE decides both the Oracle type and whether the default text is
                        // parsed as a date below.
                        _FromParam.OracleDbType = MapType(rptData.ReportParams[j].COLUMN_TYPE);

                        if (!String.IsNullOrEmpty(rptData.ReportParams[j].DEFAULT_FROM))
                        {
                            if (_FromParam.OracleDbType == OracleDbType.Date)
                            {

                                // Date defaults are read as day-month-year separated by '-'. Part
                                // 2 is the year, part 1 the month and part 0 the day. Fewer than
                                // three parts, non-numeric parts or an out-of-range day or month
                                // make this throw before any database call.
                                string[] DateParts = rptData.ReportParams[j].DEFAULT_FROM.Split('-');
                                DateTime dt = new DateTime(Convert.ToInt32(DateParts[2]), Convert.ToInt32(DateParts[1]), Convert.ToInt32(DateParts[0]));
                                _FromParam.Value = dt;
                            }
                            else
                            {
                                // Non-date defaults are passed as text, and the provider converts
                                // them to the parameter's OracleDbType.
                                _FromParam.Value = rptData.ReportParams[j].DEFAULT_FROM;
                            }
                        }
                        else
                        {
                            // An empty or null default is sent as SQL NULL, which leaves the
                            // procedure to treat that filter as unset.
                            _FromParam.Value = DBNull.Value;
                        }
                        cmd.Parameters.Add(_FromParam);

                        if (!String.IsNullOrEmpty(rptData.ReportParams[j].PARAM_TO))
                        {
                            OracleParameter _ToParam = new OracleParameter();
                            _ToParam.ParameterName = rptData.ReportParams[j].PARAM_TO;
                            _ToParam.OracleDbType = MapType(rptData.ReportParams[j].COLUMN_TYPE);

                            if (!String.IsNullOrEmpty(rptData.ReportParams[j].DEFAULT_TO))
                            {
                                // This tests the "from" parameter's type. Both parameters are
                                // mapped from the same COLUMN_TYPE, so it matches the "to"
                                // parameter's type.
                                if (_FromParam.OracleDbType == OracleDbType.Date)
                                {

                                    string[] DateParts = rptData.ReportParams[j].DEFAULT_TO.Split('-');
                                    DateTime dt = new DateTime(Convert.ToInt32(DateParts[2]), Convert.ToInt32(DateParts[1]), Convert.ToInt32(DateParts[0]));
                                    _ToParam.Value = dt;
                                }
                                else
                                {
                                    _ToParam.Value = rptData.ReportParams[j].DEFAULT_TO;
                                }

                            }
                            else
                            {
                                _ToParam.Value = DBNull.Value;
                            }
                            cmd.Parameters.Add(_ToParam);
                        }
                    }
                }
                // The report language enum is sent as its integer value under the fixed name
                // P_LANG, so every report procedure must accept that parameter.
                var _LanguageParam = new OracleParameter();
                _LanguageParam.ParameterName = "P_LANG";
                _LanguageParam.OracleDbType = OracleDbType.Int32;
                _LanguageParam.Value = (int)rptData.ReportLanguage;

                cmd.Parameters.Add(_LanguageParam);
                // The procedure returns its rows through this output ref cursor, and
                // OracleDataAdapter.Fill reads the cursor into the DataSet.
                var ParmRes = new OracleParameter();
                ParmRes.ParameterName = "P_REF_CURSOR";
                ParmRes.OracleDbType = OracleDbType.RefCursor;
                ParmRes.Direction = ParameterDirection.Output;
                ParmRes.Value = null;

                cmd.Parameters.Add(ParmRes);
                if (!String.IsNullOrEmpty(rptData.ReportCode))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    // The company-specific package is tried first. For example, CompanySymbol "XY"
                    // and ReportCode " R1 " give "DBPK_XY_REPORTS.R1", because the code is trimmed
                    // first.
                    string nameSpace = "DBPK_" + CompanySymbol + "_REPORTS.";
                    string ReportCode = rptData.ReportCode.Trim();
                    cmd.CommandText = nameSpace + ReportCode;
                    OracleDataAdapter da = new OracleDataAdapter();
                    da.SelectCommand = cmd;
                    con.Open();
                    // Binding by name lets the parameters above be added in any order, as long as
                    // each name matches a procedure argument.
                    cmd.BindByName = true;
                    try
                    {
                        da.Fill(ds, "command");
                    }
                    catch (Exception ex)
                    {
                        // Any failure of the first call, including a missing company package,
                        // leads to a retry of the same procedure name in the shared DBPK_REPORTS
                        // package. Rows already added by the first Fill, if any, stay in the
                        // DataSet.
                        nameSpace = "DBPK_REPORTS.";
                        cmd.CommandText = nameSpace + ReportCode;

                        // The connection is reopened only if it was closed after the first
                        // failure, since opening an already open connection would throw.
                        if (con.State != ConnectionState.Open)
                            con.Open();
                        try
                        {
                            da.Fill(ds, "command");
                        }
                        catch (Exception ex2)
                        {
                            bool showErrors = false;
                            // A missing or unparsable ShowReportErrors setting leaves showErrors
                            // false, so errors stay hidden by default.
                            bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["ShowReportErrors"], out showErrors);
                            //If Show Errors is false then skip this error and display blank report
                            if (showErrors)
                            {
                                // Both failure messages, from the company and shared package
                                // attempts, are written to the HTTP response and the request is
                                // ended. Without a response object, the second exception is
                                // rethrown to the caller.
                                con.Close();
                                if (Response != null)
                                {
                                    Response.Clear();
                                    Response.Write(ex.Message + "<br/><br/>" + ex2.Message);
                                    Response.End();
                                }
                                else { throw ex2; }
                            }
                            // When errors are hidden, an empty "command" table is added so callers
                            // that expect that table still find one and show a blank report.
                            ds.Tables.Add(new DataTable("command"));
                        }
                    }
                    // The explicit Close runs only on the normal path; the using block disposes
                    // the connection in every case.
                    con.Close();
                }
            }
            return ds;
        }

        /// <summary>
        /// Same flow as the other overload, but the procedure name comes from the ReportCode
        /// argument. The guard below still checks rptData.ReportCode, so that field must be
        /// non-empty for anything to run. MailDelivery has no case in this switch and goes through
        /// the default lookup.
        /// </summary>
        public static DataSet GetReportInformation(string ReportCode, ReportData rptData, string CompanySymbol, HttpResponse Response)
        {
            DataSet ds = new DataSet("command");
            int IS_WRITABLE_REPORT = rptData.IsWritableReport;
            using (OracleConnection con = new Oracle.DataAccess.Client.OracleConnection())
            {
                switch (rptData.Application)
                {
                    case ApplicationsEnum.GeneralInsurance:
                        con.ConnectionString = GetConnectionString("GeneralInsurance", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.IslamicInsurance:
                        con.ConnectionString = GetConnectionString("IslamicInsurance", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.LifeInsurance:
                        con.ConnectionString = GetConnectionString("LifeInsurance", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.MedicalInsurance:
                        con.ConnectionString = GetConnectionString("MedicalInsurance", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.ERP:
                        con.ConnectionString = GetUn_EncryptedConnectionString("ERP", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Financial:
                        con.ConnectionString = GetConnectionString("Financial", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Fleet:
                        con.ConnectionString = GetUn_EncryptedConnectionString("Fleet", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.TravelInsurance:
                        con.ConnectionString = GetConnectionString("TravelInsurance", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.HR_Payroll:
                        con.ConnectionString = GetConnectionString("HR_Payroll", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.LawFirm:
                        con.ConnectionString = GetUn_EncryptedConnectionString("LawFirm", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.AuditTrail:
                        con.ConnectionString = GetUn_EncryptedConnectionString("AuditTrail", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.CareNet:
                        con.ConnectionString = GetConnectionString("CareNet", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.eInsurance:
                        con.ConnectionString = GetConnectionString("eInsurance", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.iCore3:
                        con.ConnectionString = GetConnectionString("Core", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.HRServices:
                        con.ConnectionString = GetConnectionString("HRServices", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Bancassurance:
                        con.ConnectionString = GetConnectionString("Bancassurance", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Manufacturing:
                        con.ConnectionString = GetConnectionString("Manufacturing", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.ProjectManagement:
                        con.ConnectionString = GetUn_EncryptedConnectionString("PM", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Production:
                        con.ConnectionString = GetConnectionString("Production", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.LifeBancassurance:
                        con.ConnectionString = GetConnectionString("LifeBanc", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.CRM:
                        con.ConnectionString = GetUn_EncryptedConnectionString("CRM", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.PM:
                        con.ConnectionString = GetUn_EncryptedConnectionString("PM", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.IMS:
                        con.ConnectionString = GetConnectionString("IMS", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.ServicesBilling:
                        con.ConnectionString = GetUn_EncryptedConnectionString("Invoice", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Communication:
                        con.ConnectionString = GetConnectionString("Communication", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Logging:
                        con.ConnectionString = GetConnectionString("Logging", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Sales:
                        con.ConnectionString = GetUn_EncryptedConnectionString("SalesOrder", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.POS:
                        con.ConnectionString = GetUn_EncryptedConnectionString("POS", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Loans:
                        con.ConnectionString = GetUn_EncryptedConnectionString("LOANS", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.SmartCard:
                        con.ConnectionString = GetConnectionString("SmartCard", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Tourism:
                        con.ConnectionString = GetConnectionString("Tourism", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Transportation:
                        con.ConnectionString = GetConnectionString("Transportation", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.Recruitment:
                        con.ConnectionString = GetConnectionString("Recruitment", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.CollectionAndDunning:
                        con.ConnectionString = GetConnectionString("CollectionAndDunning", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.SchoolManagement:
                        con.ConnectionString = GetConnectionString("SchoolManagement", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.AcademiaAdmin:
                        con.ConnectionString = GetConnectionString("AcademiaAdmin", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.InsuranceCustomerPortal:
                        con.ConnectionString = GetConnectionString("InsuranceCustomerPortal", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.InsuranceSharedSetup:
                        con.ConnectionString = GetConnectionString("InsuranceSharedSetup", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.SharedReinsurance:
                        con.ConnectionString = GetConnectionString("SharedReinsurance", IS_WRITABLE_REPORT);
                        break;
                    case ApplicationsEnum.CreditInsurance:
                        con.ConnectionString = GetConnectionString("CreditInsurance", IS_WRITABLE_REPORT);
                        break;
                    default:
                        global::Modules.BLL.APPLICATIONS APP = CoreComponents.MiberaSecurityIntegration.ApplicationBuilder.getApplications(Convert.ToInt32(rptData.Application));
                        con.ConnectionString = GetConnectionString(APP.NAME.Trim(), IS_WRITABLE_REPORT);
                        break;
                }

                OracleCommand cmd = new OracleCommand();
                cmd.Connection = con;
                if (rptData.ReportParams != null)
                {
                    for (int j = 0; j < rptData.ReportParams.Count; j++)
                    {
                        var _FromParam = new OracleParameter();
                        _FromParam.ParameterName = rptData.ReportParams[j].PARAM_FROM;
                        _FromParam.OracleDbType = MapType(rptData.ReportParams[j].COLUMN_TYPE);

                        if (!String.IsNullOrEmpty(rptData.ReportParams[j].DEFAULT_FROM))
                        {
                            if (_FromParam.OracleDbType == OracleDbType.Date)
                            {

                                string[] DateParts = rptData.ReportParams[j].DEFAULT_FROM.Split('-');
                                DateTime dt = new DateTime(Convert.ToInt32(DateParts[2]), Convert.ToInt32(DateParts[1]), Convert.ToInt32(DateParts[0]));
                                _FromParam.Value = dt;
                            }
                            else
                            {
                                _FromParam.Value = rptData.ReportParams[j].DEFAULT_FROM;
                            }
                        }
                        else
                        {
                            _FromParam.Value = DBNull.Value;
                        }
                        cmd.Parameters.Add(_FromParam);

                        if (!String.IsNullOrEmpty(rptData.ReportParams[j].PARAM_TO))
                        {
                            OracleParameter _ToParam = new OracleParameter();
                            _ToParam.ParameterName = rptData.ReportParams[j].PARAM_TO;
                            _ToParam.OracleDbType = MapType(rptData.ReportParams[j].COLUMN_TYPE);

                            if (!String.IsNullOrEmpty(rptData.ReportParams[j].DEFAULT_TO))
                            {
                                if (_FromParam.OracleDbType == OracleDbType.Date)
                                {

                                    string[] DateParts = rptData.ReportParams[j].DEFAULT_TO.Split('-');
                                    DateTime dt = new DateTime(Convert.ToInt32(DateParts[2]), Convert.ToInt32(DateParts[1]), Convert.ToInt32(DateParts[0]));
                                    _ToParam.Value = dt;
                                }
                                else
                                {
                                    _ToParam.Value = rptData.ReportParams[j].DEFAULT_TO;
                                }

                            }
                            else
                            {
                                _ToParam.Value = DBNull.Value;
                            }
                            cmd.Parameters.Add(_ToParam);
                        }
                    }
                }
                var _LanguageParam = new OracleParameter();
                _LanguageParam.ParameterName = "P_LANG";
                _LanguageParam.OracleDbType = OracleDbType.Int32;
                _LanguageParam.Value = (int)rptData.ReportLanguage;

                cmd.Parameters.Add(_LanguageParam);
                var ParmRes = new OracleParameter();
                ParmRes.ParameterName = "P_REF_CURSOR";
                ParmRes.OracleDbType = OracleDbType.RefCursor;
                ParmRes.Direction = ParameterDirection.Output;
                ParmRes.Value = null;

                cmd.Parameters.Add(ParmRes);
                // The guard tests rptData.ReportCode, not the ReportCode argument used to build
                // the command text.
                if (!String.IsNullOrEmpty(rptData.ReportCode))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    string nameSpace = "DBPK_" + CompanySymbol + "_REPORTS.";
                    // The argument is used as given, without trimming, unlike the other overload.
                    cmd.CommandText = nameSpace + ReportCode;
                    OracleDataAdapter da = new OracleDataAdapter();
                    da.SelectCommand = cmd;
                    con.Open();
                    cmd.BindByName = true;
                    try
                    {
                        da.Fill(ds, "command");
                    }
                    catch (Exception ex)
                    {
                        // The shared package retry uses the same argument name and the same bound
                        // parameters.
                        nameSpace = "DBPK_REPORTS.";
                        cmd.CommandText = nameSpace + ReportCode;

                        if (con.State != ConnectionState.Open)
                            con.Open();
                        try
                        {
                            da.Fill(ds, "command");
                        }
                        catch (Exception ex2)
                        {
                            bool showErrors = false;
                            // As in the other overload, errors stay hidden unless ShowReportErrors
                            // parses as true.
                            bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["ShowReportErrors"], out showErrors);
                            //If Show Errors is false then skip this error and display blank report
                            if (showErrors)
                            {
                                con.Close();
                                if (Response != null)
                                {
                                    Response.Clear();
                                    Response.Write(ex.Message + "<br/><br/>" + ex2.Message);
                                    Response.End();
                                }
                                else { throw ex2; }
                            }
                            // An empty "command" table keeps the result shape the same when the
                            // procedure fails and errors are hidden.
                            ds.Tables.Add(new DataTable("command"));
                        }
                    }
                    con.Close();
                }
            }
            return ds;
        }

        /// <summary>
        /// Converts a stored column-type code to an Oracle type: 1 gives Int32, 2 gives Date, and 3
        /// or any other value gives NVarchar2. Only 2 triggers the day-month-year parsing above.
        /// </summary>
        public static Oracle.DataAccess.Client.OracleDbType MapType(int nType)
        {
            switch (nType)
            {
                case 1:
                    return Oracle.DataAccess.Client.OracleDbType.Int32;
                case 2:
                    return Oracle.DataAccess.Client.OracleDbType.Date;
                case 3:
                    return Oracle.DataAccess.Client.OracleDbType.NVarchar2;
                default:
                    return Oracle.DataAccess.Client.OracleDbType.NVarchar2;
            }
        }

        /// <summary>
        /// Returns the configured connection string with its password decrypted. It takes the
        /// "&lt;key&gt;_RPT" entry when that exists and IS_WRITABLE_REPORT is 0, and otherwise the
        /// base "&lt;key&gt;" entry, which must exist or the property access throws.
        /// </summary>
        private static string GetConnectionString(string ConnectionKey, int IS_WRITABLE_REPORT)
        {
            string READ_ONLY_PHRASE = "_RPT";

            ConnectionStringSettings css = System.Configuration.ConfigurationManager.ConnectionStrings[ConnectionKey + READ_ONLY_PHRASE];

            // For example, "Financial" with IS_WRITABLE_REPORT 0 and a "Financial_RPT" entry uses
            // that entry. With IS_WRITABLE_REPORT 1, or with no such entry, it uses "Financial".
            string ConnString = (css != null && IS_WRITABLE_REPORT == 0) ? css.ConnectionString : System.Configuration.ConfigurationManager.ConnectionStrings[ConnectionKey].ConnectionString;


            // The password is taken as the text after the first "password=" (matched in any case)
            // up to the next ';' or the end of the string. For example, in "Password=abc;User
            // Id=u", firstIndex is 0 + 9 = 9, secondIndex is 12, and the encrypted text is the 3
            // characters "abc".
            int firstIndex = ConnString.ToLower().IndexOf("password=") + 9;
            int secondIndex = ConnString.IndexOf(";", firstIndex);
            if (secondIndex < 0)
                secondIndex = ConnString.Length;
            string EncryptedPass = ConnString.Substring(firstIndex, secondIndex - firstIndex);
            // CRYPTO.Decrypt turns the stored password text into the plain password the Oracle
            // client needs.
            string decryptedPass = CRYPTO.Decrypt(EncryptedPass);
            // Replace swaps every occurrence of the encrypted text in the string, not only the one
            // after "password=".
            return ConnString.Replace(EncryptedPass, decryptedPass);
        }
        /// <summary>
        /// Makes the same "_RPT" or base choice as GetConnectionString but returns the string
        /// unchanged, so these entries must hold a plain password.
        /// </summary>
        private static string GetUn_EncryptedConnectionString(string ConnectionKey, int IS_WRITABLE_REPORT)
        {
            ConnectionStringSettings css = System.Configuration.ConfigurationManager.ConnectionStrings[ConnectionKey + "_RPT"];

            // As above, a missing base entry throws when neither the "_RPT" entry nor the
            // read-only path applies.
            string ConnString = (css != null && IS_WRITABLE_REPORT == 0) ? css.ConnectionString : System.Configuration.ConfigurationManager.ConnectionStrings[ConnectionKey].ConnectionString;
            return ConnString;
        }
    }
}
