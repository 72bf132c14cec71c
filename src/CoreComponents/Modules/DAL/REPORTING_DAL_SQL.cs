/*
 * Runs a report's stored procedure on SQL Server and returns its rows in a DataSet. The connection
 * string is chosen by the report's application. Each report parameter adds a from value and, when
 * named, a to value, typed through MapType and set from its default text or NULL. @LANG is always
 * added last. Only when a report code is set does the procedure DBPK_REPORTS.<code> run, filling a
 * table named "command". On failure, the ShowReportErrors setting decides between writing the
 * message to the response and rethrowing, or returning an empty "command" table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Configuration;
using OBRITIX.Framework.Reporting;
using OBRITIX.Framework.Common;

namespace CoreComponents.Modules.DAL
{
    public static class REPORTING_DAL_SQL
    {
        public static DataSet GetReportInformation(ReportData rptData, HttpResponse Response)
        {
            DataSet ds = new DataSet("command");
            SqlConnection con = new SqlConnection();

            // An application not listed leaves the connection string empty; for a listed one, a
            // name missing from configuration makes the indexer return null, and reading
            // ConnectionString then throws.
            switch (rptData.Application)
            {
                case ApplicationsEnum.GeneralInsurance:
                    con.ConnectionString = ConfigurationManager.ConnectionStrings["GeneralInsurance"].ConnectionString;
                    break;
                case ApplicationsEnum.IslamicInsurance:
                    con.ConnectionString = ConfigurationManager.ConnectionStrings["IslamicInsurance"].ConnectionString;
                    break;
                case ApplicationsEnum.LifeInsurance:
                    con.ConnectionString = ConfigurationManager.ConnectionStrings["LifeInsurance"].ConnectionString;
                    break;
                case ApplicationsEnum.MedicalInsurance:
                    con.ConnectionString = ConfigurationManager.ConnectionStrings["MedicalInsurance"].ConnectionString;
                    break;
                case ApplicationsEnum.ERP:
                    con.ConnectionString = ConfigurationManager.ConnectionStrings["ERP"].ConnectionString;
                    break;
                case ApplicationsEnum.InsuranceCustomerPortal:
                    con.ConnectionString = ConfigurationManager.ConnectionStrings["InsuranceCustomerPortal"].ConnectionString;
                    break;
                case ApplicationsEnum.InsuranceSharedSetup:
                    con.ConnectionString = ConfigurationManager.ConnectionStrings["InsuranceSharedSetup"].ConnectionString;
                    break;
                case ApplicationsEnum.SharedReinsurance:
                    con.ConnectionString = ConfigurationManager.ConnectionStrings["SharedReinsurance"].ConnectionString;
                    break;
                case ApplicationsEnum.CreditInsurance:
                    con.ConnectionString = ConfigurationManager.ConnectionStrings["CreditInsurance"].ConnectionString;
                    break;
            }

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = con;

            if (rptData.ReportParams != null)
            {
                // Each entry always yields a from parameter; a to parameter is added only when
                // PARAM_TO is non-empty.
                for (int i = 0; i < rptData.ReportParams.Count; i++)
                {
                    SqlParameter paramFrom = new SqlParameter();
                    paramFrom.ParameterName = rptData.ReportParams[i].PARAM_FROM;
                    paramFrom.SqlDbType = MapType(rptData.ReportParams[i].COLUMN_TYPE);

                    if (!string.IsNullOrEmpty(rptData.ReportParams[i].DEFAULT_FROM))
                    {
                        if (paramFrom.SqlDbType == SqlDbType.DateTime)
                        {
                            // Date defaults are read as day-month-year split on '-', so parts 0, 1
                            // and 2 become day, month and year; a string with fewer than three
                            // parts throws IndexOutOfRangeException.
                            string[] arrDate = rptData.ReportParams[i].DEFAULT_FROM.Split('-');
                            DateTime date = new DateTime(Convert.ToInt32(arrDate[2]), Convert.ToInt32(arrDate[1]), Convert.ToInt32(arrDate[0]));
                            paramFrom.Value = date;
                        }
                        else
                        {
                            // Non-date defaults are passed as text, and SQL Server converts them
                            // to the parameter's type.
                            paramFrom.Value = rptData.ReportParams[i].DEFAULT_FROM;
                        }
                    }
                    else
                    {
                        // An empty or null default sends NULL to the procedure.
                        paramFrom.Value = DBNull.Value;
                    }

                    cmd.Parameters.Add(paramFrom);

                    if (!string.IsNullOrEmpty(rptData.ReportParams[i].PARAM_TO))
                    {
                        SqlParameter paramTo = new SqlParameter();
                        paramTo.ParameterName = rptData.ReportParams[i].PARAM_TO;
                        paramTo.SqlDbType = MapType(rptData.ReportParams[i].COLUMN_TYPE);

                        if (!string.IsNullOrEmpty(rptData.ReportParams[i].DEFAULT_TO))
                        {
                            // Testing paramFrom's type works here because both parameters take
                            // their type from the same COLUMN_TYPE.
                            if (paramFrom.SqlDbType == SqlDbType.DateTime)
                            {
                                string[] arrDate = rptData.ReportParams[i].DEFAULT_TO.Split('-');
                                DateTime date = new DateTime(Convert.ToInt32(arrDate[2]), Convert.ToInt32(arrDate[1]), Convert.ToInt32(arrDate[0]));
                                paramTo.Value = date;
                            }
                            else
                            {
                                paramTo.Value = rptData.ReportParams[i].DEFAULT_TO;
                            }
                        }
                        else
                        {
                            paramTo.Value = DBNull.Value;
                        }

                        cmd.Parameters.Add(paramTo);
                    }
                }
            }

            // @LANG is added for every call, even when there are no report parameters.
            SqlParameter param = new SqlParameter();
            param.ParameterName = "@LANG";
            param.SqlDbType = SqlDbType.Int;
            param.Value = (int)rptData.ReportLanguage;
            cmd.Parameters.Add(param);

            if (!string.IsNullOrEmpty(rptData.ReportCode))
            {
                cmd.CommandType = CommandType.StoredProcedure;
                // The procedure name is the fixed prefix plus the trimmed code, so a code of "
                // RPT1 " runs DBPK_REPORTS.RPT1.
                cmd.CommandText = "DBPK_REPORTS." + rptData.ReportCode.Trim();
                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = cmd;
                con.Open();
                try
                {
                    da.Fill(ds, "command");
                }
                catch (Exception ex)
                {
                    // The setting is compared case-sensitively to "true"; a missing key gives null
                    // and takes the empty-table path.
                    if (ConfigurationManager.AppSettings["ShowReportErrors"] == "true")
                    {
                        con.Close();
                        if (Response != null)
                        {
                            Response.Clear();
                            Response.Write(ex.Message);
                            // On ASP.NET, Response.End normally ends the request by raising
                            // ThreadAbortException, so the rethrow below is reached when Response
                            // is null.
                            Response.End();
                        }
                        throw ex;
                    }
                    else
                    {
                        // Adding an empty "command" table lets callers read ds.Tables["command"]
                        // even after a failed fill.
                        ds.Tables.Add(new DataTable("command"));
                    }
                }
                con.Close();
            }
            // With no report code, the connection is never opened and the DataSet has no tables.
            return ds;
        }

        /// <summary>
        /// Maps a report column type code to a SqlDbType: 1 gives Int, 2 gives DateTime, and 3 or
        /// any other value gives NVarChar.
        /// </summary>
        public static SqlDbType MapType(int nType)
        {
            switch (nType)
            {
                case 1:
                    return SqlDbType.Int;
                case 2:
                    return SqlDbType.DateTime;
                case 3:
                    return SqlDbType.NVarChar;
                default:
                    return SqlDbType.NVarChar;
            }
        }
    }
}
