// Stand-in for SAP Crystal Reports' ReportDocument (CrystalDecisions.CrystalReports.Engine), not the product.
// There is no Crystal engine here. A report definition is a plain text file whose non-blank lines
// are the names of the report's parameter fields (a blank file is a report with no parameters).
// Such a report has no subreports. Exporting writes plain text that shows what the caller handed
// over: the report file, the export format, the parameter values set, and every table of the data
// source with its column names and rows (one row a line, values separated by tabs). Printing
// sends nothing to a printer; each job is recorded in PrintedJobs and written with Trace.
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument : IDisposable
    {
        /// <summary>One line per PrintToPrinter call: printer name, report file and copies.</summary>
        public static readonly List<string> PrintedJobs = new List<string>();

        private readonly List<string> _parameterValues = new List<string>();
        private string _fileName = string.Empty;
        private DataSet _dataSource;

        public ReportDocument()
        {
            Name = string.Empty;
            Subreports = new List<ReportDocument>();
            ParameterFields = new List<ParameterField>();
            PrintOptions = new PrintOptions();
        }

        public string Name { get; set; }

        public List<ReportDocument> Subreports { get; private set; }

        public List<ParameterField> ParameterFields { get; private set; }

        public PrintOptions PrintOptions { get; private set; }

        public void Load(string filename)
        {
            if (!File.Exists(filename))
                throw new FileNotFoundException("Report file was not found.", filename);

            _fileName = filename;
            ParameterFields.Clear();
            foreach (string line in File.ReadAllLines(filename))
            {
                if (line.Trim().Length == 0)
                    continue;

                ParameterField field = new ParameterField();
                field.Name = line.Trim();
                ParameterFields.Add(field);
            }
        }

        public void SetDataSource(DataSet dataSet)
        {
            _dataSource = dataSet;
        }

        public void SetParameterValue(string name, object val)
        {
            _parameterValues.Add(name + " = " + FormatValue(val));
        }

        public void SetParameterValue(string name, object val, string subreport)
        {
            _parameterValues.Add(name + " (" + subreport + ") = " + FormatValue(val));
        }

        public void ExportToDisk(ExportFormatType formatType, string fileName)
        {
            File.WriteAllText(fileName, BuildText(formatType));
        }

        public void ExportToHttpResponse(ExportFormatType formatType, HttpResponse response, bool asAttachment, string attachmentName)
        {
            string disposition = asAttachment ? "attachment" : "inline";

            response.Clear();
            response.ContentType = GetContentType(formatType);
            response.AddHeader("Content-Disposition", disposition + "; filename=\"" + attachmentName + GetExtension(formatType) + "\"");
            response.Write(BuildText(formatType));
        }

        public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
        {
            string job = "Printer: " + PrintOptions.PrinterName + "\tReport: " + _fileName + "\tCopies: " + nCopies;
            PrintedJobs.Add(job);
            Trace.WriteLine(job);
        }

        public void Dispose()
        {
        }

        private string BuildText(ExportFormatType formatType)
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine("Report: " + _fileName);
            text.AppendLine("Format: " + formatType);
            text.AppendLine();

            text.AppendLine("Parameters:");
            foreach (string parameter in _parameterValues)
                text.AppendLine(parameter);

            if (_dataSource != null)
            {
                foreach (DataTable table in _dataSource.Tables)
                {
                    text.AppendLine();
                    text.AppendLine("Table: " + table.TableName);

                    List<string> names = new List<string>();
                    foreach (DataColumn column in table.Columns)
                        names.Add(column.ColumnName);
                    text.AppendLine(string.Join("\t", names.ToArray()));

                    foreach (DataRow row in table.Rows)
                    {
                        List<string> values = new List<string>();
                        foreach (object value in row.ItemArray)
                            values.Add(FormatValue(value));
                        text.AppendLine(string.Join("\t", values.ToArray()));
                    }
                }
            }

            return text.ToString();
        }

        // Tabs and line breaks inside a value become spaces so that one row stays one line.
        private static string FormatValue(object value)
        {
            if (value == null || value == DBNull.Value)
                return string.Empty;

            byte[] bytes = value as byte[];
            if (bytes != null)
                return "[" + bytes.Length + " bytes]";

            return Convert.ToString(value, CultureInfo.InvariantCulture)
                .Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ').Replace('\t', ' ');
        }

        private static string GetContentType(ExportFormatType formatType)
        {
            switch (formatType)
            {
                case ExportFormatType.Excel:
                case ExportFormatType.ExcelRecord:
                    return "application/vnd.ms-excel";
                case ExportFormatType.WordForWindows:
                    return "application/msword";
                case ExportFormatType.RichText:
                    return "application/rtf";
                default:
                    return "application/pdf";
            }
        }

        private static string GetExtension(ExportFormatType formatType)
        {
            switch (formatType)
            {
                case ExportFormatType.Excel:
                case ExportFormatType.ExcelRecord:
                    return ".xls";
                case ExportFormatType.WordForWindows:
                    return ".doc";
                case ExportFormatType.RichText:
                    return ".rtf";
                default:
                    return ".pdf";
            }
        }
    }
}
