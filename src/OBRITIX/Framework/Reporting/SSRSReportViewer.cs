/*
 * Finds a report definition or attachment file on disk and delivers it as an HTTP download, a
 * saved file or a print job. ViewReport, SaveReport and the ReportData overload of PrintReport all
 * call the private ViewReport, where a non-empty FileName takes precedence over PrinterName and,
 * if both are empty, output goes to the Response. Both path resolvers try the company folder, then
 * Common, then those two folders again in the other language, and collect HTML error text for each
 * miss. Definitions are rendered with the local ReportViewer engine, and SaveReportOnDisk writes
 * the rendered bytes under the SSRSReportPath setting. When Response is null, errors are thrown
 * instead of written to the page.
 */
using System;
using System.Collections.Generic;
using Microsoft.Reporting.WebForms;
using System.Web;
using System.IO;
using Organizations.BLL;
using CoreComponents.Modules.DAL;
using OBRITIX.Framework.Common;
using System.Data;
using Modules.BLL;
using System.Configuration;
using JalvoTro.BLL;

namespace OBRITIX.Framework.Reporting
{
    /// <summary>
    /// Implements the shared IReportViewer contract on top of local RDL processing, with no report
    /// server.
    /// </summary>
    public class SSRSReportViewer : CoreComponents.OBRITIX.Framework.Reporting.IReportViewer
    {
        /// <summary>
        /// Device info XML passed to both LocalReport.Render calls in this class, in DownloadReport
        /// and SaveReportOnDisk.
        /// </summary>
        private string _deviceInfo = @"<DeviceInfo>
                <OutputFormat>EMF</OutputFormat>

            </DeviceInfo>";
        /// <summary>
        /// Interactive entry point: with an empty FileName and PrinterName, an attachment is
        /// streamed as-is and a definition is rendered and sent through PreviewReport.
        /// </summary>
        public void ViewReport(ReportData oReportData, COMPANIES Company, HttpResponse Response)
        {
            ViewReport(oReportData, Company, Response, string.Empty, string.Empty);
        }

        /// <summary>
        /// Core routine. The report record decides whether a stored attachment is served or an RDL
        /// definition is rendered, and FileName, PrinterName and Response then decide where the
        /// rendered output goes.
        /// </summary>
        private void ViewReport(ReportData oReportData, COMPANIES Company, HttpResponse Response, string FileName, string PrinterName)
        {
            try
            {
                string ReportPathError = string.Empty;
                // Looks up the report by code within the company; the result supplies the
                // attachment flag and name, the writable flag and the application id used below.
                REPORTS oReport = CoreComponents.MiberaSecurityIntegration.ApplicationBuilder.getReports(oReportData.ReportCode, Company.ID);
                oReportData.IsWritableReport = oReport.IS_WRITABLE_REPORT;
                // The record's application replaces the caller's value only when it is positive;
                // otherwise oReportData.Application is kept. Either way, that value picks the
                // application folder for the path lookup.
                if (oReport.CAM_APP_ID.HasValue)
                {
                    if (oReport.CAM_APP_ID.Value > 0)
                    {
                        oReportData.Application = (ApplicationsEnum)oReport.CAM_APP_ID.Value;
                    }
                }

                string reportFullPath = string.Empty;
                // Attachment reports are sent byte for byte and are never rendered or bound to
                // data.
                if (oReport.IS_ATTACHMENT.HasValue && oReport.IS_ATTACHMENT.Value > 0)
                {
                    reportFullPath = GetAttachmentPath(oReport.ATTACHMENT_NAME, Company.SYMBOL, oReportData.Application, oReportData.ReportLanguage, out ReportPathError);
                    // A non-empty error means all four candidate locations were missing; the text
                    // lists every path that was tried.
                    if (!string.IsNullOrEmpty(ReportPathError))
                    {
                        if (Response != null)
                        {
                            // Replaces any buffered output with the HTML list of paths that were
                            // tried, then ends the response.
                            Response.Clear();
                            Response.Write(ReportPathError);
                            Response.End();
                        }
                        else
                        {
                            // Callers with no Response, such as save or print, get the
                            // missing-file text as an exception; the outer catch rethrows it
                            // because Response is null.
                            throw new FileNotFoundException(ReportPathError);
                        }
                    }
                    else
                    {
                        // With a null Response the attachment path is resolved but nothing is
                        // written.
                        if (Response != null)
                        {
                            CreateFileResponse(reportFullPath, Response, oReport);
                        }
                    }
                }
                else
                {
                    // Same four-step lookup as for attachments, but for a file named ReportCode
                    // plus ".rdl".
                    reportFullPath = GetReportPhysicalPath(oReportData.ReportCode, Company.SYMBOL, oReportData.Application, oReportData.ReportLanguage, out ReportPathError);
                    if (!string.IsNullOrEmpty(ReportPathError))
                    {
                        if (Response != null)
                        {
                            Response.Clear();
                            Response.Write(ReportPathError);
                            Response.End();
                        }
                        else
                        {
                            throw new FileNotFoundException(ReportPathError);
                        }
                    }
                    else
                    {
                        // Local processing loads the definition from reportFullPath and takes its
                        // data only from the DataSources added below.
                        Microsoft.Reporting.WebForms.ReportViewer oReportViewer = new Microsoft.Reporting.WebForms.ReportViewer();
                        oReportViewer.ProcessingMode = ProcessingMode.Local;
                        oReportViewer.LocalReport.ReportPath = reportFullPath;
                        oReportViewer.SizeToReportContent = true;
                        // Starts from an empty collection so each data source name gets exactly
                        // one entry.
                        oReportViewer.LocalReport.DataSources.Clear();
                        // The names come from the definition in its declared order; that order
                        // matters for the Oracle suffix numbering below.
                        IList<string> PrimaryDataSource = oReportViewer.LocalReport.GetDataSourceNames();
                        int index = 0;
                        foreach (string ReportDataSourceName in PrimaryDataSource)
                        {
                            DataSet oDataSet;
                            // On Oracle, each data source gets its own query key: for code "R100"
                            // with three sources, the keys are "R100", "R100_1" and "R100_2". On
                            // other databases, every source is bound to the result of the same
                            // GetReportInformation call.
                            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                            {
                                if (index == 0)
                                {
                                    oDataSet = REPORTING_DAL.GetReportInformation(oReportData.ReportCode, oReportData, Company.SYMBOL, Response);
                                }
                                else
                                {
                                    oDataSet = REPORTING_DAL.GetReportInformation(oReportData.ReportCode + "_" + index.ToString(), oReportData, Company.SYMBOL, Response);
                                }
                                index++;
                            }
                            else
                            {
                                oDataSet = REPORTING_DAL_SQL.GetReportInformation(oReportData, Response);
                            }
                            // Only the first table of each DataSet is bound, so a DataSet with no
                            // tables throws here and ends in the catch block.
                            oReportViewer.LocalReport.DataSources.Add(new ReportDataSource(ReportDataSourceName, oDataSet.Tables[0]));
                        }
                        // Makes the viewer pick up the data sources added above before rendering.
                        oReportViewer.LocalReport.Refresh();

                        // Maps the requested export type to a LocalReport render format:
                        // ExcelRecords renders as excel, RichText as word and WebPage as pdf. An
                        // unlisted value leaves formatType empty.
                        string formatType = string.Empty;
                        switch (oReportData.ReportExportType)
                        {
                            case ReportExportTypesEnum.Excel:
                                formatType = "excel";
                                break;
                            case ReportExportTypesEnum.PDF:
                                formatType = "pdf";
                                break;
                            case ReportExportTypesEnum.Word:
                                formatType = "word";
                                break;
                            case ReportExportTypesEnum.ExcelRecords:
                                formatType = "excel";
                                break;
                            case ReportExportTypesEnum.RichText:
                                formatType = "word";
                                break;
                            case ReportExportTypesEnum.WebPage:
                                formatType = "pdf";
                                break;
                        }
                        // A target file name wins over a printer name. The report is first written
                        // under SSRSReportPath and then copied, overwriting any existing file at
                        // FileName.
                        if (!string.IsNullOrEmpty(FileName))
                        {
                            string savedPath = SaveReportOnDisk(oReportViewer, oReportData, Response, formatType);
                            // SaveReportOnDisk returns an empty path when rendering produced no
                            // bytes, and in that case nothing is copied.
                            if (!string.IsNullOrEmpty(savedPath))
                            {
                                File.Copy(savedPath, FileName, true);
                            }
                        }
                        else if (!string.IsNullOrEmpty(PrinterName))
                        {
                            // Printing works from the file on disk, so the report is rendered and
                            // saved before the shell print command runs.
                            string fullPath = SaveReportOnDisk(oReportViewer, oReportData, Response, formatType);
                            PrintReport(oReportViewer, fullPath, PrinterName, Response);
                        }
                        else if (Response != null)
                        {
                            // Neither a file nor a printer was given, so the rendered report goes
                            // back to the browser.
                            this.PreviewReport(oReportViewer, oReportData, Response, formatType);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Without a response there is no page to report to, so the original exception is
                // rethrown with its stack intact. Otherwise the message and inner exception are
                // appended to the page output.
                if (Response == null)
                {
                    throw;
                }
                Response.Write(ex.Message + "<br/>");
                Response.Write(ex.InnerException + "<br/>");
            }
        }

        /// <summary>
        /// Writes the rendered report to FileName. A Response, when supplied, still receives
        /// warnings and error messages.
        /// </summary>
        public void SaveReport(ReportData oReportData, COMPANIES Company, HttpResponse Response, string FileName)
        {
            ViewReport(oReportData, Company, Response, FileName, string.Empty);
        }

        /// <summary>
        /// Renders the report, saves it under SSRSReportPath and sends that file to PrinterName
        /// through the shell.
        /// </summary>
        public void PrintReport(ReportData oReportData, COMPANIES Company, HttpResponse Response, string PrinterName)
        {
            ViewReport(oReportData, Company, Response, string.Empty, PrinterName);
        }

        /// <summary>
        /// Chooses between inline display and attachment download. Only WebPage export with
        /// ViewReport generation is sent inline; every other combination goes to DownloadReport.
        /// </summary>
        private void PreviewReport(Microsoft.Reporting.WebForms.ReportViewer report, ReportData oReportData, HttpResponse oResponse, string formatType)
        {
            try
            {
                switch (oReportData.ReportExportType)
                {
                    case ReportExportTypesEnum.WebPage:
                        // WebPage export with any other generation type falls through to the same
                        // attachment download as the file formats.
                        if (oReportData.ReportGenerationType == ReportGenerationEnum.ViewReport)
                        {
                            // The inline path renders to disk first and then reads the saved file
                            // back as bytes.
                            string filePath = SaveReportOnDisk(report, oReportData, oResponse, formatType);
                            if (!string.IsNullOrEmpty(filePath))
                            {
                                System.Net.WebClient client = new System.Net.WebClient();
                                byte[] fileBytes = client.DownloadData(filePath);
                                if (fileBytes != null)
                                {
                                    // formatType is always "pdf" here because WebPage maps to pdf,
                                    // so the content type becomes "application/pdf".
                                    oResponse.ContentType = "application/" + formatType;
                                    oResponse.AddHeader("Content-Dispositoin", "inline;filename:" + oReportData.ReportCode + formatType);
                                    oResponse.AddHeader("content-length", fileBytes.Length.ToString());
                                    oResponse.BinaryWrite(fileBytes);
                                }
                                else
                                {
                                    oResponse.Write("There Is An Error During Downloading");
                                }
                            }
                        }
                        else
                        {
                            DownloadReport(report, oReportData, oResponse, formatType);
                        }
                        break;

                    case ReportExportTypesEnum.Excel:
                    case ReportExportTypesEnum.PDF:
                    case ReportExportTypesEnum.Word:
                    case ReportExportTypesEnum.ExcelRecords:
                    case ReportExportTypesEnum.RichText:
                    // Any export type not listed above is also downloaded as an attachment in the
                    // already-mapped format.
                    default:
                        DownloadReport(report, oReportData, oResponse, formatType);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors are written into the page rather than thrown, so oResponse must be
                // non-null here; ViewReport only calls this method when it is.
                oResponse.Write(ex.Message + "<br/>");
                oResponse.Write(ex.InnerException + "<br/>");
            }
        }

        /// <summary>
        /// Renders the report in memory and streams it to the browser as an attachment, using the
        /// MIME type and file extension reported by the renderer.
        /// </summary>
        private void DownloadReport(Microsoft.Reporting.WebForms.ReportViewer report, ReportData oReportData, HttpResponse oResponse, string formatType)
        {
            try
            {
                string mimeType = string.Empty;
                string encoding = string.Empty;
                string filenameExtension = string.Empty;
                string filePath = string.Empty;
                string[] streams;
                Warning[] warnings;
                // Render fills mimeType and filenameExtension to match formatType; both are reused
                // for the Content-Type header and the download name.
                byte[] renderedBytes = report.LocalReport.Render(formatType, _deviceInfo, out mimeType, out encoding, out filenameExtension, out streams, out warnings);

                // An empty byte array counts as a failed render, and the renderer warnings are
                // written instead of a file.
                if (renderedBytes.Length != 0)
                {
                    switch (oReportData.ReportExportType)
                    {
                        case ReportExportTypesEnum.Excel:
                        case ReportExportTypesEnum.PDF:
                        case ReportExportTypesEnum.Word:
                        case ReportExportTypesEnum.ExcelRecords:
                        case ReportExportTypesEnum.RichText:
                        default:
                            // Buffering on and clearing earlier output keep any HTML already
                            // written from being mixed into the binary file.
                            oResponse.Buffer = true;
                            oResponse.Clear();
                            oResponse.ContentType = mimeType;
                            // Download name is the report code, a space-hyphen-space, the current
                            // short date and the renderer's extension, for example "R100 -
                            // <date>.<ext>".
                            if (oReportData.ReportExportType == ReportExportTypesEnum.ExcelRecords)
                            {
                                oResponse.AddHeader("content-disposition", "attachment;filename=" + oReportData.ReportCode + " - " + DateTime.Now.ToShortDateString() + "." + filenameExtension);
                            }
                            else if (oReportData.ReportExportType == ReportExportTypesEnum.RichText)
                            {
                                // RichText is rendered with the word renderer, but the download
                                // name is forced to the ".rtf" extension instead of the one Render
                                // reported.
                                oResponse.AddHeader("content-disposition", "attachment;filename=" + oReportData.ReportCode + " - " + DateTime.Now.ToShortDateString() + ".rtf");
                            }
                            else
                            {
                                oResponse.AddHeader("content-disposition", "attachment;filename=" + oReportData.ReportCode + " - " + DateTime.Now.ToShortDateString() + "." + filenameExtension);
                            }

                            // Writes the raw bytes straight to the output stream and flushes them
                            // so the client starts receiving the file.
                            oResponse.OutputStream.Write(renderedBytes, 0, renderedBytes.Length);
                            oResponse.Flush();
                            break;
                    }
                }
                else
                {
                    oResponse.Write("The Following Errors Are : ");
                    foreach (Warning warning in warnings)
                    {
                        oResponse.Write(warning.Message + "<br/>");
                    }
                }
            }
            catch (Exception ex)
            {
                oResponse.Write(ex.Message + "<br/>");
                oResponse.Write(ex.InnerException + "<br/>");
            }
        }

        /// <summary>
        /// Renders the report and writes it to
        /// &lt;SSRSReportPath&gt;&lt;Application&gt;//&lt;ReportCode&gt;//&lt;ReportCode&gt;.&lt;ext&gt;,
        /// returning that path. It returns an empty string when the render produced no bytes.
        /// </summary>
        private string SaveReportOnDisk(Microsoft.Reporting.WebForms.ReportViewer report, ReportData oReportData, HttpResponse oResponse, string formatType)
        {
            string mimeType = string.Empty;
            string encoding = string.Empty;
            string filenameExtension = string.Empty;
            string filePath = string.Empty;
            string[] streams;
            Warning[] warnings;
            string fullPath = string.Empty;
            byte[] renderedBytes = report.LocalReport.Render(formatType, _deviceInfo, out mimeType, out encoding, out filenameExtension, out streams, out warnings);
            if (renderedBytes.Length != 0)
            {
                // The root folder is read from the SSRSReportPath app setting and created if it
                // does not exist.
                string searchPath = ConfigurationManager.AppSettings["SSRSReportPath"];

                if (!Directory.Exists(searchPath))
                {
                    Directory.CreateDirectory(searchPath);
                }

                // The application name is appended with no separator, so the setting must end in
                // one for nesting: "D:\Out\" plus ERP gives "D:\Out\ERP".
                string appDir = searchPath + oReportData.Application;
                if (!Directory.Exists(appDir))
                {
                    Directory.CreateDirectory(appDir);
                }

                // Doubled separators in these paths are collapsed by Path.GetFullPath when
                // IsWithinFolder checks them.
                string reportDIr = appDir + "//" + oReportData.ReportCode;
                fullPath = reportDIr + "//" + oReportData.ReportCode + "." + filenameExtension;
                // Rejects any report code whose resolved folder or file lands outside its parent,
                // for example a code containing "..\". The check runs before the report folder is
                // created.
                if (!IsWithinFolder(reportDIr, appDir) || !IsWithinFolder(fullPath, reportDIr))
                {
                    throw new ArgumentException("Invalid report code.");
                }

                if (!Directory.Exists(reportDIr))
                {
                    Directory.CreateDirectory(reportDIr);
                }

                if (!Directory.Exists(fullPath))
                {
                    // FileMode.Create overwrites an earlier render of the same report code and
                    // extension.
                    using (FileStream stream = new FileStream(fullPath, FileMode.Create, FileAccess.Write))
                    {
                        stream.Write(renderedBytes, 0, renderedBytes.Length);
                        stream.Close();
                    }
                }
            }

            else
            {
                // No bytes were rendered: the renderer warnings go to the response, and the method
                // returns an empty path.
                oResponse.Write("The Following Errors Are : ");
                foreach (Warning warning in warnings)
                {
                    oResponse.Write(warning.Message + "<br/>");
                }
            }
            return fullPath;
        }

        /// <summary>
        /// Checks containment by comparing absolute paths. The trailing separator stops folder
        /// "C:\Out\ERP" from also matching "C:\Out\ERP2\x", and the comparison ignores case.
        /// </summary>
        private static bool IsWithinFolder(string path, string folder)
        {
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Prints the saved file through the shell's "PrintTo" verb on the file's associated
        /// program, passing the quoted printer name. The process is started and not waited on.
        /// </summary>
        public void PrintReport(Microsoft.Reporting.WebForms.ReportViewer report, string fullPath, string printerName, HttpResponse oResponce)
        {
            try
            {
                System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo();
                info.UseShellExecute = true;
                info.Verb = "PrintTo";
                // The printer name is quoted so that a name containing spaces reaches the program
                // as a single argument.
                info.Arguments = "\"" + printerName + "\"";
                info.CreateNoWindow = false;
                info.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                info.FileName = fullPath;

                System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.StartInfo = info;
                process.Start();
            }
            catch (Exception ex)
            {
                // Same error rule as ViewReport: rethrow when there is no response, otherwise
                // write the message to the page.
                if (oResponce == null)
                {
                    throw;
                }
                oResponce.Write(ex.Message + "<br/>");
                oResponce.Write(ex.InnerException + "<br/>");
            }
        }

        /// <summary>
        /// Tries, in order, Reports\&lt;company&gt;\&lt;lang&gt;\&lt;app&gt;,
        /// Reports\Common\&lt;lang&gt;\&lt;app&gt;, and both again in the other language, all under
        /// the ReportManagerPath setting. Example for company "ABC", English and ERP:
        /// ABC\English\ERP, Common\English\ERP, ABC\Arabic\ERP, Common\Arabic\ERP.
        /// </summary>
        private string GetAttachmentPath(string AttachmenName, string CompanySymbol, ApplicationsEnum Application, LangugesEnum ReportLang, out string ReportPathError)
        {
            ReportPathError = string.Empty;
            string ReportFullPath = ConfigurationManager.AppSettings["ReportManagerPath"] + @"\Reports\" + CompanySymbol + @"\" + GetLanguageFolderName(ReportLang) + @"\" + GetApplicationFolderName(Application) + @"\" + AttachmenName;
            if (!File.Exists(ReportFullPath))
            {
                // The error text grows with each missed location and is cleared as soon as one
                // file is found. If every attempt fails, the last candidate path is returned along
                // with the full error.
                ReportPathError = "<b>Report file was not found in path:</b> <br/>" + ReportFullPath + "<br/><br/>";
                ReportFullPath = ConfigurationManager.AppSettings["ReportManagerPath"] + @"\Reports\Common\" + GetLanguageFolderName(ReportLang) + @"\" + GetApplicationFolderName(Application) + @"\" + AttachmenName;

                if (!File.Exists(ReportFullPath))
                {
                    ReportPathError += "<b>Report file was not found in common reports path:</b> <br/>" + ReportFullPath + "<br/><br/>";
                    // English switches to Arabic, and every other language switches to English.
                    if (ReportLang == LangugesEnum.English)
                        ReportLang = LangugesEnum.Arabic;
                    else
                        ReportLang = LangugesEnum.English;

                    ReportFullPath = ConfigurationManager.AppSettings["ReportManagerPath"] + @"\Reports\" + CompanySymbol + @"\" + GetLanguageFolderName(ReportLang) + @"\" + GetApplicationFolderName(Application) + @"\" + AttachmenName;
                    if (!File.Exists(ReportFullPath))
                    {
                        ReportPathError += "<b>Report file was not found in path:</b> <br/>" + ReportFullPath + "<br/><br/>";
                        ReportFullPath = ConfigurationManager.AppSettings["ReportManagerPath"] + @"\Reports\Common\" + GetLanguageFolderName(ReportLang) + @"\" + GetApplicationFolderName(Application) + @"\" + AttachmenName;
                        if (!File.Exists(ReportFullPath))
                        {
                            ReportPathError += "<b>Report file was not found in common reports path:</b> <br/>" + ReportFullPath + "<br/><br/>";
                        }
                        else
                            ReportPathError = string.Empty;
                    }
                    else
                        ReportPathError = string.Empty;
                }
                else
                    ReportPathError = string.Empty;
            }
            return ReportFullPath;
        }

        /// <summary>
        /// Same four-step company, Common and other-language search as GetAttachmentPath, but for a
        /// definition file named ReportCode plus ".rdl".
        /// </summary>
        private string GetReportPhysicalPath(string ReportCode, string CompanySymbol, ApplicationsEnum Application, LangugesEnum ReportLang, out string ReportPathError)
        {
            ReportPathError = string.Empty;
            string ReportFullPath = ConfigurationManager.AppSettings["ReportManagerPath"] + @"\Reports\" + CompanySymbol + @"\" + GetLanguageFolderName(ReportLang) + @"\" + GetApplicationFolderName(Application) + @"\" + ReportCode + ".rdl";
            if (!File.Exists(ReportFullPath))
            {
                ReportPathError = "<b>Report file was not found in path:</b> <br/>" + ReportFullPath + "<br/><br/>";
                ReportFullPath = ConfigurationManager.AppSettings["ReportManagerPath"] + @"\Reports\Common\" + GetLanguageFolderName(ReportLang) + @"\" + GetApplicationFolderName(Application) + @"\" + ReportCode + ".rdl";

                if (!File.Exists(ReportFullPath))
                {
                    ReportPathError += "<b>Report file was not found in common reports path:</b> <br/>" + ReportFullPath + "<br/><br/>";
                    // Fallback language: English becomes Arabic, and any other value becomes
                    // English.
                    if (ReportLang == LangugesEnum.English)
                        ReportLang = LangugesEnum.Arabic;
                    else
                        ReportLang = LangugesEnum.English;

                    ReportFullPath = ConfigurationManager.AppSettings["ReportManagerPath"] + @"\Reports\" + CompanySymbol + @"\" + GetLanguageFolderName(ReportLang) + @"\" + GetApplicationFolderName(Application) + @"\" + ReportCode + ".rdl";
                    if (!File.Exists(ReportFullPath))
                    {
                        ReportPathError += "<b>Report file was not found in path:</b> <br/>" + ReportFullPath + "<br/><br/>";
                        ReportFullPath = ConfigurationManager.AppSettings["ReportManagerPath"] + @"\Reports\Common\" + GetLanguageFolderName(ReportLang) + @"\" + GetApplicationFolderName(Application) + @"\" + ReportCode + ".rdl";
                        if (!File.Exists(ReportFullPath))
                        {
                            // All four locations are missing; the caller sees this non-empty error
                            // and reports it instead of rendering.
                            ReportPathError += "<b>Report file was not found in common reports path:</b> <br/>" + ReportFullPath + "<br/><br/>";
                        }
                        else
                            ReportPathError = string.Empty;
                    }
                    else
                        ReportPathError = string.Empty;
                }
                else
                    ReportPathError = string.Empty;
            }
            return ReportFullPath;
        }

        /// <summary>
        /// Maps an application to its folder name. Some names differ from the enum:
        /// ProjectManagement and PM both map to "PM", ServicesBilling to "Invoice" and
        /// LifeBancassurance to "LifeBanc".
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
                    // Applications without a fixed name are looked up by numeric id, and the
                    // record's trimmed NAME is used as the folder.
                    APPLICATIONS oApp = new APPLICATIONS();
                    oApp.getApplicationByID((int)Application);
                    FolderName = oApp.NAME.Trim();
                    break;
            }

            return FolderName;
        }

        /// <summary>
        /// Arabic maps to "Arabic"; English and every other value map to "English".
        /// </summary>
        private string GetLanguageFolderName(LangugesEnum ReportLang)
        {
            string FolderName;
            switch (ReportLang)
            {
                case LangugesEnum.Arabic:
                    FolderName = "Arabic";
                    break;

                case LangugesEnum.English:
                    FolderName = "English";
                    break;

                default:
                    FolderName = "English";
                    break;
            }
            return FolderName;
        }

        /// <summary>
        /// Sends a stored attachment as a generic binary download named after the report's
        /// ATTACHMENT_NAME.
        /// </summary>
        private void CreateFileResponse(string strFileName, HttpResponse Response, REPORTS oReport)
        {
            // Clears earlier content and headers before adding new ones, because the headers must
            // be set before WriteFile and Flush send output.
            Response.Clear();
            Response.ClearContent();
            Response.ClearHeaders();
            Response.AddHeader("Content-Disposition", "attachment; filename=" + oReport.ATTACHMENT_NAME);
            Response.ContentType = "application/octet-stream";
            Response.WriteFile(strFileName);
            Response.Flush();
            // Close and End finish the request after the file is flushed, so nothing written later
            // reaches the client.
            Response.Close();
            Response.End();
        }
    }
}
