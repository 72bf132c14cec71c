/*
 * Produces a report for a company by report code and sends it to a file, a printer or an HTTP
 * response. The report row from ApplicationBuilder decides between two paths. An attachment report
 * is found on disk and sent as it is. Any other report is a Crystal Reports file: its data comes
 * from the data-access class for the current database type, standard company and user columns and
 * image columns are added, subreports get their own data, parameters are set, and the result is
 * exported. Both paths find their file by searching four folders under the ReportManagerPath app
 * setting. The public methods all call the private ViewReport, and the FileName and PrinterName
 * arguments choose where the output goes.
 */
using System;
using System.Data;
using System.Web;
using System.IO;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using System.Configuration;
using CoreComponents.Modules.BLL;
using Modules.BLL;
using System.Drawing;
using CoreComponents.MiberaSecurityIntegration;
using CoreComponents.Modules.DAL;
using OBRITIX.Framework.Common;
using JalvoTro.BLL;
using CoreComponents.OBRITIX.Framework.Reporting;
using Organizations.BLL;

namespace OBRITIX.Framework.Reporting
{
    /// <summary>
    /// Stateless apart from the app settings and database it reads, so one instance can serve any
    /// number of calls.
    /// </summary>
    public class ReportViewer : IReportViewer
    {
        /// <summary>
        /// Sends the report only to Response, because FileName and PrinterName are empty and the
        /// private overload falls through to the response branch.
        /// </summary>
        public void ViewReport(ReportData oReportData, COMPANIES Company, HttpResponse Response)
        {
            this.ViewReport(oReportData, Company, Response, string.Empty, string.Empty);
        }

        /// <summary>
        /// Output goes to FileName when it is set, else to PrinterName, else to Response. A missing
        /// file is reported as HTML on Response when there is one, or as a FileNotFoundException
        /// when Response is null. Company must not be null, because its SYMBOL is read on both
        /// paths.
        /// </summary>
        private void ViewReport(ReportData oReportData, COMPANIES Company, HttpResponse Response, string FileName, string PrinterName)
        {
            string strPathError = string.Empty;
            // The report row read here supplies the writable flag, the application id, the
            // attachment flag and name, and the REPORT_NAME and CODE used in the download name.
            REPORTS oReport = ApplicationBuilder.getReports(oReportData.ReportCode, oReportData.CompanyID);
            oReportData.IsWritableReport = oReport.IS_WRITABLE_REPORT;

            // Only a positive CAM_APP_ID replaces the caller's Application. Otherwise the caller's
            // value chooses the application folder.
            if (oReport.CAM_APP_ID != null && oReport.CAM_APP_ID > 0)
                oReportData.Application = (ApplicationsEnum)oReport.CAM_APP_ID;
            string strPath = string.Empty;
            if (oReport.IS_ATTACHMENT != null && oReport.IS_ATTACHMENT > 0)
            {
                // Attachment reports are sent as stored files, with no data or images filled in: copied
                // to FileName when one is given, else written to Response. A printer is not used.
                strPath = GetAttachmentPath(oReport.ATTACHMENT_NAME, Company.SYMBOL, oReportData.Application, oReportData.ReportLanguage, out strPathError);

                // A non-empty error means none of the four candidate locations held the
                // attachment. GetAttachmentPath clears the error as soon as one location matches.
                if (!String.IsNullOrEmpty(strPathError))
                {
                    if (Response != null)
                    {
                        // Clear discards any buffered output, so the browser receives only the
                        // HTML list of paths that were tried. In classic ASP.NET, End then stops
                        // the request.
                        Response.Clear();
                        Response.Write(strPathError);
                        Response.End();
                    }
                    else
                        throw new FileNotFoundException(strPathError);
                }
                else if (!String.IsNullOrEmpty(FileName))
                    File.Copy(strPath, FileName, true);
                else if (Response != null)
                    CreateFileResponse(strPath, Response, oReport);
            }
            else
            {
                // Uses the same four-folder search as attachments, but looks for ReportCode plus
                // the .rpt extension.
                strPath = GetReportPhysicalPath(oReportData.ReportCode, Company.SYMBOL, oReportData.Application, oReportData.ReportLanguage, out strPathError);

                if (!String.IsNullOrEmpty(strPathError))
                {
                    if (Response != null)
                    {
                        Response.Clear();
                        Response.Write(strPathError);
                        Response.End();
                    }
                    else
                        throw new FileNotFoundException(strPathError);
                }
                else
                {
                    // The using block disposes the ReportDocument on every exit, including an
                    // export or print that throws.
                    using (ReportDocument crystalReport = new ReportDocument())
                    {
                        crystalReport.Load(strPath);

                        DataSet dsReportData;

                        // The DAL is chosen by UtilitiesBLL.CurrentDBType. Any type other than
                        // Oracle or MySql goes to the SQL variant, which is the only one that
                        // takes no company symbol.
                        if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                        {
                            dsReportData = REPORTING_DAL.GetReportInformation(oReportData, Company.SYMBOL, Response);
                        }
                        else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
                        {
                            dsReportData = REPORTING_DAL_My_SQL.GetReportInformation(oReportData, Company.SYMBOL, Response);
                        }
                        else
                        {
                            dsReportData = REPORTING_DAL_SQL.GetReportInformation(oReportData, Response);
                        }

                        // Each of these holds the upper-cased column name once the loop finds that
                        // column, and stays empty when the column is absent. The checks below use
                        // them to decide whether to add the column.
                        string strUserName = "";
                        string strCompanyName = "";
                        string strReportCode = "";
                        string strAddress = "";
                        string strPhone = "";
                        string strFax = "";
                        string strCompNameEn = "";


                        // Only the first table is scanned. Names are compared upper-cased, so a
                        // column named "username" also counts as USERNAME.
                        for (int iColCount = 0; iColCount < dsReportData.Tables[0].Columns.Count; iColCount++)
                        {
                            if (dsReportData.Tables[0].Columns[iColCount].ColumnName.ToUpper() == "USERNAME")
                            {
                                strUserName = dsReportData.Tables[0].Columns[iColCount].ColumnName.ToUpper();
                            }
                            if (dsReportData.Tables[0].Columns[iColCount].ColumnName.ToUpper() == "COMPANY_NAME")
                            {
                                strCompanyName = dsReportData.Tables[0].Columns[iColCount].ColumnName.ToUpper();
                            }
                            if (dsReportData.Tables[0].Columns[iColCount].ColumnName.ToUpper() == "REPORT_CODE")
                            {
                                strReportCode = dsReportData.Tables[0].Columns[iColCount].ColumnName.ToUpper();
                            }
                            if (dsReportData.Tables[0].Columns[iColCount].ColumnName.ToUpper() == "COMPANY_ADDRESS")
                            {
                                strAddress = dsReportData.Tables[0].Columns[iColCount].ColumnName.ToUpper();
                            }
                            if (dsReportData.Tables[0].Columns[iColCount].ColumnName.ToUpper() == "COMPANY_PHONE")
                            {
                                strPhone = dsReportData.Tables[0].Columns[iColCount].ColumnName.ToUpper();
                            }
                            if (dsReportData.Tables[0].Columns[iColCount].ColumnName.ToUpper() == "COMPANY_FAX")
                            {
                                strFax = dsReportData.Tables[0].Columns[iColCount].ColumnName.ToUpper();
                            }
                            if (dsReportData.Tables[0].Columns[iColCount].ColumnName.ToUpper() == "COMPANY_NAME2")
                            {
                                strCompNameEn = dsReportData.Tables[0].Columns[iColCount].ColumnName.ToUpper();
                            }
                        }

                        // Each standard column the query did not return is added as an empty
                        // string column, so report fields bound to these names still find a
                        // column. The existing rows hold DBNull in a new column, and no values are
                        // written into the main table here.
                        if (strUserName.ToUpper() != "USERNAME")
                        {
                            dsReportData.Tables[0].Columns.Add(new DataColumn("USERNAME", typeof(string)));
                        }
                        if (strCompanyName.ToUpper() != "COMPANY_NAME")
                        {
                            dsReportData.Tables[0].Columns.Add(new DataColumn("COMPANY_NAME", typeof(string)));
                        }
                        if (strReportCode.ToUpper() != "REPORT_CODE")
                        {
                            dsReportData.Tables[0].Columns.Add(new DataColumn("REPORT_CODE", typeof(string)));
                        }
                        if (strAddress.ToUpper() != "COMPANY_ADDRESS")
                        {
                            dsReportData.Tables[0].Columns.Add(new DataColumn("COMPANY_ADDRESS", typeof(string)));
                        }
                        if (strPhone.ToUpper() != "COMPANY_PHONE")
                        {
                            dsReportData.Tables[0].Columns.Add(new DataColumn("COMPANY_PHONE", typeof(string)));
                        }
                        if (strFax.ToUpper() != "COMPANY_FAX")
                        {
                            dsReportData.Tables[0].Columns.Add(new DataColumn("COMPANY_FAX", typeof(string)));
                        }
                        if (strCompNameEn.ToUpper() != "COMPANY_NAME2")
                        {
                            dsReportData.Tables[0].Columns.Add(new DataColumn("COMPANY_NAME2", typeof(string)));
                        }
                        // The image definitions for this report code are loaded once. They are
                        // used here for the main table and again inside the subreport loop.
                        REP_IMAGES_Collection RepImages = new REP_IMAGES_Collection(oReportData.ReportCode);
                        foreach (REP_IMAGES oRepImage in RepImages)
                        {
                            // Each image field gets its column once, so two images may share a field.
                            if (!dsReportData.Tables[0].Columns.Contains(oRepImage.REPORT_FIELD))
                            {
                                // A byte[] column holds the image bytes read by FillImages. A row
                                // whose image file is missing keeps DBNull.
                                dsReportData.Tables[0].Columns.Add(new DataColumn(oRepImage.REPORT_FIELD, typeof(byte[])));
                            }

                            // update column of report images
                            if (oRepImage.SUB_REPORT == string.Empty)
                            {
                                FillImages(dsReportData, oRepImage, oReportData.UserID, Company.SYMBOL);
                            }

                        }

                        // The data source is set after all columns and images are in place, so the
                        // report binds to the complete table.
                        crystalReport.SetDataSource(dsReportData);

                        // The counter numbers subreports in the order the Subreports collection
                        // yields them. With ReportCode R01, the first subreport fetches data for
                        // code R01_1 and the second for R01_2.
                        int iMainReportsCount = 0;

                        foreach (ReportDocument oSubCrRpt in crystalReport.Subreports)
                        {

                            // Only Application, ReportParams, ReportLanguage and ReportCode are
                            // set. Every other member keeps the value the ReportData constructor
                            // gives it.
                            ReportData oSubReportData = new ReportData();
                            oSubReportData.Application = oReportData.Application;
                            oSubReportData.ReportParams = oReportData.ReportParams;
                            oSubReportData.ReportLanguage = oReportData.ReportLanguage;
                            oSubReportData.ReportCode = oReportData.ReportCode + "_" + (++iMainReportsCount);
                            DataSet dsSubReport;

                            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                            {
                                dsSubReport = REPORTING_DAL.GetReportInformation(oSubReportData, Company.SYMBOL, Response);
                            }
                            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
                            {
                                dsSubReport = REPORTING_DAL_My_SQL.GetReportInformation(oSubReportData, Company.SYMBOL, Response);
                            }
                            else
                            {
                                dsSubReport = REPORTING_DAL_SQL.GetReportInformation(oSubReportData, Response);
                            }

                            // An empty result gets one blank row, so the standard columns filled
                            // below are set on at least one row.
                            if (dsSubReport.Tables[0].Rows.Count < 1)
                            {
                                dsSubReport.Tables[0].Rows.Add(dsSubReport.Tables[0].NewRow());
                            }

                            // Images are matched to this subreport by comparing SUB_REPORT with
                            // the subreport's Name. A matching column is added once, and then its
                            // rows are filled.
                            foreach (REP_IMAGES oRepImage in RepImages)
                            {
                                if (oRepImage.SUB_REPORT == oSubCrRpt.Name)
                                {
                                    if (!dsSubReport.Tables[0].Columns.Contains(oRepImage.REPORT_FIELD))
                                    {
                                        dsSubReport.Tables[0].Columns.Add(new DataColumn(oRepImage.REPORT_FIELD, typeof(byte[])));
                                    }
                                    FillImages(dsSubReport, oRepImage, oReportData.UserID, Company.SYMBOL);
                                }
                            }
                            // These columns are added without checking whether they exist. The
                            // subreport query must not already return any of these names, because
                            // DataColumnCollection.Add throws on a duplicate.
                            dsSubReport.Tables[0].Columns.Add(new DataColumn("USERNAME", typeof(string)));
                            dsSubReport.Tables[0].Columns.Add(new DataColumn("REPORT_CODE", typeof(string)));
                            dsSubReport.Tables[0].Columns.Add(new DataColumn("COMPANY_ADDRESS", typeof(string)));
                            dsSubReport.Tables[0].Columns.Add(new DataColumn("COMPANY_PHONE", typeof(string)));
                            dsSubReport.Tables[0].Columns.Add(new DataColumn("COMPANY_FAX", typeof(string)));
                            dsSubReport.Tables[0].Columns.Add(new DataColumn("COMPANY_NAME", typeof(string)));
                            dsSubReport.Tables[0].Columns.Add(new DataColumn("COMPANY_NAME2", typeof(string)));

                            // Every row, including the blank row added above, gets the same
                            // values. USERNAME is filled from UserID, not from a name.
                            foreach (DataRow drReportRow in dsSubReport.Tables[0].Rows)
                            {
                                drReportRow["USERNAME"] = oReportData.UserID;
                                drReportRow["REPORT_CODE"] = oReportData.ReportCode;
                                drReportRow["COMPANY_ADDRESS"] = Company.ADDRESS;
                                drReportRow["COMPANY_PHONE"] = Company.PHONE;
                                drReportRow["COMPANY_FAX"] = Company.FAX;
                                drReportRow["COMPANY_NAME"] = Company.NAME;
                                drReportRow["COMPANY_NAME2"] = Company.NAME2;
                            }

                            oSubCrRpt.SetDataSource(dsSubReport);
                        }

                        // A parameter with no matching entry in ReportParams is left unset. A
                        // non-empty ReportName means the parameter belongs to a subreport, so the
                        // overload that takes the subreport name is used.
                        foreach (ParameterField prmReportParam in crystalReport.ParameterFields)
                        {
                            object objParamValue = GetParameterValue(oReportData.ReportParams, prmReportParam.Name);

                            if (objParamValue != null)
                            {
                                if (String.IsNullOrEmpty(prmReportParam.ReportName))
                                {
                                    crystalReport.SetParameterValue(prmReportParam.Name, objParamValue);
                                }
                                else {
                                    crystalReport.SetParameterValue(prmReportParam.Name, objParamValue, prmReportParam.ReportName);
                                }

                            }

                        }

                        // PDF is the default, so any export type not listed in the switch produces
                        // a PDF.
                        ExportFormatType exportFormat = ExportFormatType.PortableDocFormat;

                        switch (oReportData.ReportExportType)
                        {
                            case ReportExportTypesEnum.Excel:
                                exportFormat = ExportFormatType.Excel;
                                break;
                            case ReportExportTypesEnum.PDF:
                                exportFormat = ExportFormatType.PortableDocFormat;
                                break;
                            case ReportExportTypesEnum.Word:
                                exportFormat = ExportFormatType.WordForWindows;
                                break;
                            case ReportExportTypesEnum.ExcelRecords:
                                exportFormat = ExportFormatType.ExcelRecord;
                                break;
                            case ReportExportTypesEnum.RichText:
                                exportFormat = ExportFormatType.RichText;
                                break;
                            default:
                                break;
                        }

                        // When FileName, PrinterName and Response are all empty or null, the
                        // report is loaded and filled but never output.
                        if (!String.IsNullOrEmpty(FileName))
                        {
                            crystalReport.ExportToDisk(exportFormat, FileName);
                        }
                        else if (!String.IsNullOrEmpty(PrinterName))
                        {
                            crystalReport.PrintOptions.PrinterName = PrinterName;
                            // The arguments are one copy, not collated, and 0 for both the start
                            // and end page, which prints every page.
                            crystalReport.PrintToPrinter(1, false, 0, 0);
                        }
                        else if (Response != null)
                        {
                            // Passing true sends the export as a download attachment instead of
                            // inline. A report named Invoice with CODE INV1 is sent under the name
                            // Invoice[INV1].
                            crystalReport.ExportToHttpResponse(exportFormat, Response, oReportData.ReportGenerationType == ReportGenerationEnum.DownloadReportFile, oReport.REPORT_NAME + "[" + oReport.CODE + "]");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With no Response, a missing report file surfaces as a FileNotFoundException thrown to
        /// the caller.
        /// </summary>
        public void SaveReport(ReportData oReportData, COMPANIES Company, string FileName)
        {
            this.ViewReport(oReportData, Company, null, FileName, string.Empty);
        }

        /// <summary>
        /// FileName takes priority, so Response is used only to report a missing file, or for
        /// output when FileName is empty.
        /// </summary>
        public void SaveReport(ReportData oReportData, COMPANIES Company, HttpResponse Response, string FileName)
        {
            this.ViewReport(oReportData, Company, Response, FileName, string.Empty);
        }

        /// <summary>
        /// The printer is used only for non-attachment reports. An attachment report, or an empty
        /// PrinterName, falls back to sending the output to Response.
        /// </summary>
        public void PrintReport(ReportData oReportData, COMPANIES Company, HttpResponse Response, string PrinterName)
        {
            this.ViewReport(oReportData, Company, Response, string.Empty, PrinterName);
        }

        /// <summary>
        /// Tries four paths in order: the company folder in the requested language, the Common
        /// folder in that language, then the company folder and the Common folder in the other
        /// language. An English ERP report R01 is first looked for at
        /// ReportManagerPath\Reports\{symbol}\English\ERP\R01.rpt. Each miss appends an HTML line
        /// to the error, and the first hit clears it. If all four miss, the method returns the last
        /// path tried and all four messages.
        /// </summary>
        private string GetReportPhysicalPath(string ReportCode, string CompanySymbol, ApplicationsEnum Application, LangugesEnum ReportLang, out string ReportPathError)
        {
            ReportPathError = string.Empty;
            string strPath = ConfigurationManager.AppSettings["ReportManagerPath"] + "\\Reports\\" + CompanySymbol + "\\" + GetLanguageFolderName(ReportLang) + "\\" + GetApplicationFolderName(Application) + "\\" + ReportCode + ".rpt";
            if (!File.Exists(strPath))
            {
                ReportPathError = "<b>Report file was not found in path:</b> <br/>" + strPath + "<br/><br/>";
                strPath = ConfigurationManager.AppSettings["ReportManagerPath"] + "\\Reports\\Common\\" + GetLanguageFolderName(ReportLang) + "\\" + GetApplicationFolderName(Application) + "\\" + ReportCode + ".rpt";
                if (!File.Exists(strPath))
                {
                    ReportPathError = ReportPathError + "<b>Report file was not found in common reports path:</b> <br/>" + strPath + "<br/><br/>";

                    // English switches to Arabic, and any other value switches to English. A
                    // language that is neither Arabic nor English already used the English folder
                    // above, so for it the retry repeats the same two paths.
                    if (ReportLang == LangugesEnum.English)
                    {
                        ReportLang = LangugesEnum.Arabic;
                    }
                    else
                    {
                        ReportLang = LangugesEnum.English;
                    }

                    strPath = ConfigurationManager.AppSettings["ReportManagerPath"] + "\\Reports\\" + CompanySymbol + "\\" + GetLanguageFolderName(ReportLang) + "\\" + GetApplicationFolderName(Application) + "\\" + ReportCode + ".rpt";
                    if (!File.Exists(strPath))
                    {
                        ReportPathError = ReportPathError + "<b>Report file was not found in path:</b> <br/>" + strPath + "<br/><br/>";
                        strPath = ConfigurationManager.AppSettings["ReportManagerPath"] + "\\Reports\\Common\\" + GetLanguageFolderName(ReportLang) + "\\" + GetApplicationFolderName(Application) + "\\" + ReportCode + ".rpt";
                        if (!File.Exists(strPath))
                        {
                            ReportPathError = ReportPathError + "<b>Report file was not found in common reports path:</b> <br/>" + strPath + "<br/><br/>";
                        }
                        else
                        {
                            ReportPathError = string.Empty;
                        }
                    }
                    else
                    {
                        ReportPathError = string.Empty;
                    }

                }
                else
                {
                    ReportPathError = string.Empty;
                }

            }

            return strPath;
        }

        /// <summary>
        /// Works the same way as GetReportPhysicalPath, but appends AttachmenName unchanged,
        /// extension included, in place of ReportCode plus .rpt.
        /// </summary>
        private string GetAttachmentPath(string AttachmenName, string CompanySymbol, ApplicationsEnum Application, LangugesEnum ReportLang, out string ReportPathError)
        {
            ReportPathError = string.Empty;
            string strPath = ConfigurationManager.AppSettings["ReportManagerPath"] + "\\Reports\\" + CompanySymbol + "\\" + GetLanguageFolderName(ReportLang) + "\\" + GetApplicationFolderName(Application) + "\\" + AttachmenName;
            if (!File.Exists(strPath))
            {
                ReportPathError = "<b>Report file was not found in path:</b> <br/>" + strPath + "<br/><br/>";
                strPath = ConfigurationManager.AppSettings["ReportManagerPath"] + "\\Reports\\Common\\" + GetLanguageFolderName(ReportLang) + "\\" + GetApplicationFolderName(Application) + "\\" + AttachmenName;
                if (!File.Exists(strPath))
                {
                    ReportPathError = ReportPathError + "<b>Report file was not found in common reports path:</b> <br/>" + strPath + "<br/><br/>";

                    if (ReportLang == LangugesEnum.English)
                    {
                        ReportLang = LangugesEnum.Arabic;
                    }
                    else
                    {
                        ReportLang = LangugesEnum.English;
                    }

                    strPath = ConfigurationManager.AppSettings["ReportManagerPath"] + "\\Reports\\" + CompanySymbol + "\\" + GetLanguageFolderName(ReportLang) + "\\" + GetApplicationFolderName(Application) + "\\" + AttachmenName;
                    if (!File.Exists(strPath))
                    {
                        ReportPathError = ReportPathError + "<b>Report file was not found in path:</b> <br/>" + strPath + "<br/><br/>";
                        strPath = ConfigurationManager.AppSettings["ReportManagerPath"] + "\\Reports\\Common\\" + GetLanguageFolderName(ReportLang) + "\\" + GetApplicationFolderName(Application) + "\\" + AttachmenName;
                        if (!File.Exists(strPath))
                        {
                            ReportPathError = ReportPathError + "<b>Report file was not found in common reports path:</b> <br/>" + strPath + "<br/><br/>";
                        }
                        else
                        {
                            ReportPathError = string.Empty;
                        }
                    }
                    else
                    {
                        ReportPathError = string.Empty;
                    }

                }
                else
                {
                    ReportPathError = string.Empty;
                }
            }

            return strPath;
        }

        /// <summary>
        /// Returns the default of the first REP_PARAMS whose PARAM_FROM or PARAM_TO equals
        /// ParamName, checking FROM before TO within each item. It returns null when no item
        /// matches or when the matched default is null. The caller then skips that parameter.
        /// </summary>
        private object GetParameterValue(REP_PARAMS_Collection colParams, string ParamName)
        {
            object objValue = null;
            foreach (REP_PARAMS oReportParam in colParams)
            {
                if (oReportParam.PARAM_FROM == ParamName)
                {
                    objValue = oReportParam.DEFAULT_FROM;
                    break;
                }
                else if (oReportParam.PARAM_TO == ParamName)
                {
                    objValue = oReportParam.DEFAULT_TO;
                    break;
                }
            }

            return objValue;
        }

        /// <summary>
        /// Replaces each $(key) token with the app setting of that name. With a setting ImgRoot of
        /// D:\img, the formula $(ImgRoot)\logo.jpg becomes D:\img\logo.jpg. End is the first ')'
        /// anywhere in the string, so it must come after the first '$(', or Substring throws. A
        /// missing key gives null, and String.Replace with a null value removes the token. The
        /// method recurses until no '$(' remains, and it returns the result and also writes it
        /// through the ref argument.
        /// </summary>
        private string ResolveConfigData(ref string PathFomula)
        {
            int Start = PathFomula.IndexOf("$(");
            int End = PathFomula.IndexOf(")");

            if (Start > -1)
            {
                Start = Start + 2;

                string strConfigKey = PathFomula.Substring(Start, End - Start);
                PathFomula = PathFomula.Replace("$(" + strConfigKey + ")", ConfigurationManager.AppSettings[strConfigKey]);

                Start = PathFomula.IndexOf("$(");

                if (Start > -1)
                {
                    ResolveConfigData(ref PathFomula);
                }
            }

            return PathFomula;
        }

        /// <summary>
        /// Replaces each [column] token with that column's value in the row. With EMP_ID 15, the
        /// formula C:\photos\[EMP_ID].jpg becomes C:\photos\15.jpg. DBNull becomes an empty string.
        /// A column the row lacks makes the indexer throw. As in ResolveConfigData, the first ']'
        /// must follow the first '['.
        /// </summary>
        private string ResolveRowData(ref string PathFomula, DataRow drReportRow)
        {
            int Start = PathFomula.IndexOf("[");
            int End = PathFomula.IndexOf("]");

            if (Start > -1)
            {
                Start = Start + 1;

                string strConfigKey = PathFomula.Substring(Start, End - Start);
                PathFomula = PathFomula.Replace("[" + strConfigKey + "]", drReportRow[strConfigKey].ToString());

                Start = PathFomula.IndexOf("[");

                if (Start > -1)
                {
                    ResolveRowData(ref PathFomula, drReportRow);
                }
            }

            return PathFomula;
        }

        /// <summary>
        /// Config tokens are resolved once and written back into oRepImage.REPORT_IMAGE, so a later
        /// call with the same object starts from the resolved formula. Row tokens are then resolved
        /// for each row, followed by the ||COMPANY_SYMBOL|| and ||USERNAME|| markers. Rows whose
        /// resulting path is not an existing file are left unchanged.
        /// </summary>
        private void FillImages(DataSet dsReportData, REP_IMAGES oRepImage, string UserName, string CompanySymbol)
        {
            string strImagePathFomula = oRepImage.REPORT_IMAGE;

            oRepImage.REPORT_IMAGE = ResolveConfigData(ref strImagePathFomula);

            foreach (DataRow drReportRow in dsReportData.Tables[0].Rows)
            {
                string strREPORT_IMAGE = oRepImage.REPORT_IMAGE;
                strREPORT_IMAGE = ResolveRowData(ref strREPORT_IMAGE, drReportRow);
                strREPORT_IMAGE = strREPORT_IMAGE.Replace("||COMPANY_SYMBOL||", CompanySymbol).Replace("||USERNAME||", UserName);
                if (File.Exists(strREPORT_IMAGE))
                {
                    byte[] bytImage = ReadImageAsBytes(strREPORT_IMAGE, oRepImage);
                    drReportRow[oRepImage.REPORT_FIELD] = bytImage;
                }
            }
        }

        /// <summary>
        /// Reading Image From File to byte Array
        /// </summary>
        /// <param name="ImagePath">the full path of the image to read</param>
        /// <returns>Array of bytes representing the image</returns>
        private byte[] ReadImageAsBytes(string ImagePath, REP_IMAGES oRepImage)
        {
            // Scales the image to WIDTH and HIGHT when they are positive, and otherwise keeps the
            // source size. Each dimension is chosen separately, so a 400x200 source with WIDTH 100
            // and no HIGHT becomes 100x200. The result is re-encoded as JPEG through a temporary
            // file, which is read back and deleted.
            byte[] data;
            Bitmap bitMapOld = new Bitmap(ImagePath);
            int width = (oRepImage.WIDTH != null && oRepImage.WIDTH > 0 ? oRepImage.WIDTH.Value : bitMapOld.Width);

            int height = (oRepImage.HIGHT != null && oRepImage.HIGHT > 0 ? oRepImage.HIGHT.Value :
                bitMapOld.Height);

            Bitmap objNewBitmap = new Bitmap(width, height);

            Graphics g = Graphics.FromImage(objNewBitmap);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.DrawImage(bitMapOld, 0, 0, width, height);
            g.Dispose();
            bitMapOld.Dispose();


            // The temporary file takes only the source file name, inside a TempImages folder under
            // ReportManagerPath.
            string imgTemp = Path.Combine(ConfigurationManager.AppSettings["ReportManagerPath"], "TempImages", Path.GetFileName(ImagePath));

            SaveTempImage(imgTemp, objNewBitmap);
            objNewBitmap.Dispose();

            // SaveTempImage writes nothing when no JPEG encoder exists. In that case the file is
            // absent and an empty array is returned instead of image bytes.
            if (File.Exists(imgTemp))
            {
                FileStream fs = new FileStream(imgTemp, FileMode.Open, FileAccess.Read);
                data = new Byte[fs.Length];
                // Reads the whole file in a single Read call. Convert.ToInt32 throws
                // OverflowException for a length above the int range.
                fs.Read(data, 0, Convert.ToInt32(fs.Length));
                fs.Close();
                fs = null;
                File.Delete(imgTemp);
            }
            else
            {
                data = new Byte[0];
            }

            return data;
        }

        private void SaveTempImage(string path, System.Drawing.Bitmap img)
        {
            // Create an Encoder object based on the GUID
            // for the Quality parameter category.
            System.Drawing.Imaging.Encoder myEncoder =
                System.Drawing.Imaging.Encoder.Quality;

            // Create an EncoderParameters object.
            // An EncoderParameters object has an array of EncoderParameter
            // objects. In this case, there is only one
            // EncoderParameter object in the array.
            System.Drawing.Imaging.EncoderParameters myEncoderParameters =
                new System.Drawing.Imaging.EncoderParameters(1);

            System.Drawing.Imaging.EncoderParameter myEncoderParameter =
                new System.Drawing.Imaging.EncoderParameter(myEncoder, 100L);
            myEncoderParameters.Param[0] = myEncoderParameter;
            // JPEG is encoded at quality 100, the top of the 0 to 100 scale.
            System.Drawing.Imaging.ImageCodecInfo jgpEncoder = getEncoderInfo("image/jpeg");
            if (jgpEncoder == null)
            {
                return;
            }
            img.Save(path, jgpEncoder, myEncoderParameters);
        }

        /// <summary>
        /// Searches the installed encoders in order and returns the first whose MimeType exactly
        /// equals mimeType, or null when none does.
        /// </summary>
        private System.Drawing.Imaging.ImageCodecInfo getEncoderInfo(String mimeType)
        {
            System.Drawing.Imaging.ImageCodecInfo[] encoders =
                System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();

            for (int i = 0; i < encoders.Length; i++)
            {
                if (encoders[i].MimeType == mimeType)
                    return encoders[i];
            }

            return null;
        }

        /// <summary>
        /// Maps the application to its folder under the language folder. ProjectManagement and PM
        /// both map to PM, and ServicesBilling maps to Invoice. Any other value falls back to the
        /// trimmed application NAME from ApplicationBuilder.getApplications.
        /// </summary>
        private string GetApplicationFolderName(ApplicationsEnum Application)
        {
            string FolderName;

            switch (Application)
            {
                case ApplicationsEnum.ERP:
                    FolderName = "ERP";
                    break;
                case ApplicationsEnum.GeneralInsurance:
                    FolderName = "General Insurance";
                    break;
                case ApplicationsEnum.IslamicInsurance:
                    FolderName = "Islamic Insurance";
                    break;
                case ApplicationsEnum.LifeInsurance:
                    FolderName = "Life Insurance";
                    break;
                case ApplicationsEnum.MedicalInsurance:
                    FolderName = "Medical Insurance";
                    break;
                case ApplicationsEnum.Fleet:
                    FolderName = "Fleet";
                    break;
                case ApplicationsEnum.Financial:
                    FolderName = "Financial";
                    break;
                case ApplicationsEnum.iCore3:
                    FolderName = "iCore3";
                    break;
                case ApplicationsEnum.TravelInsurance:
                    FolderName = "Travel Insurance";
                    break;
                case ApplicationsEnum.HR_Payroll:
                    FolderName = "HR_Payroll";
                    break;
                case ApplicationsEnum.LawFirm:
                    FolderName = "LawFirm";
                    break;
                case ApplicationsEnum.AuditTrail:
                    FolderName = "AuditTrail";
                    break;
                case ApplicationsEnum.CareNet:
                    FolderName = "CareNet";
                    break;
                case ApplicationsEnum.eInsurance:
                    FolderName = "eInsurance";
                    break;
                case ApplicationsEnum.HRServices:
                    FolderName = "HRServices";
                    break;
                case ApplicationsEnum.Bancassurance:
                    FolderName = "Bancassurance";
                    break;
                case ApplicationsEnum.Manufacturing:
                    FolderName = "Manufacturing";
                    break;
                case ApplicationsEnum.ProjectManagement:
                    FolderName = "PM";
                    break;
                case ApplicationsEnum.Production:
                    FolderName = "Production";
                    break;
                case ApplicationsEnum.LifeBancassurance:
                    FolderName = "LifeBanc";
                    break;
                case ApplicationsEnum.CRM:
                    FolderName = "CRM";
                    break;
                case ApplicationsEnum.PM:
                    FolderName = "PM";
                    break;
                case ApplicationsEnum.IMS:
                    FolderName = "IMS";
                    break;
                case ApplicationsEnum.ServicesBilling:
                    FolderName = "Invoice";
                    break;
                case ApplicationsEnum.Sales:
                    FolderName = "Sales";
                    break;
                case ApplicationsEnum.POS:
                    FolderName = "POS";
                    break;
                case ApplicationsEnum.Communication:
                    FolderName = "Communication";
                    break;
                case ApplicationsEnum.Logging:
                    FolderName = "Logging";
                    break;
                case ApplicationsEnum.InsuranceCustomerPortal:
                    FolderName = "InsuranceCustomerPortal";
                    break;
                case ApplicationsEnum.InsuranceSharedSetup:
                    FolderName = "InsuranceSharedSetup";
                    break;
                case ApplicationsEnum.SharedReinsurance:
                    FolderName = "SharedReinsurance";
                    break;
                case ApplicationsEnum.CreditInsurance:
                    FolderName = "CreditInsurance";
                    break;
                default:
                    FolderName = ApplicationBuilder.getApplications((int)Application).NAME.Trim();
                    break;
            }

            return FolderName;
        }

        /// <summary>
        /// Only Arabic has its own folder. Every other value, including unlisted ones, maps to the
        /// English folder.
        /// </summary>
        private string GetLanguageFolderName(LangugesEnum ReportLang)
        {
            string strLangFolder;

            switch (ReportLang)
            {
                case LangugesEnum.Arabic:
                    strLangFolder = "Arabic";
                    break;

                case LangugesEnum.English:
                    strLangFolder = "English";
                    break;

                default:
                    strLangFolder = "English";
                    break;
            }

            return strLangFolder;
        }


        /// <summary>
        /// Clears buffered content and headers, then sends the stored file as an octet-stream
        /// download named after ATTACHMENT_NAME. Flush sends the file before Close and End finish
        /// the response.
        /// </summary>
        private void CreateFileResponse(string strFileName, HttpResponse Response, REPORTS oReport)
        {
            Response.Clear();
            Response.ClearContent();
            Response.ClearHeaders();
            Response.AddHeader("Content-Disposition", "attachment; filename=" + oReport.ATTACHMENT_NAME);
            Response.ContentType = "application/octet-stream";
            Response.WriteFile(strFileName);
            Response.Flush();
            Response.Close();
            Response.End();
        }
    }
}
