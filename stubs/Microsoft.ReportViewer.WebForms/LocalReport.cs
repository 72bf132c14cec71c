// Stand-in for Microsoft ReportViewer's LocalReport (Microsoft.Reporting.WebForms), not the product.
// There is no report processor here. The .rdl file at ReportPath is read only for the names of its
// data sets. Render returns UTF-8 plain text, whatever the format, that shows what the caller handed
// over: the report path, the format, and each data source with its column names and rows (one row
// a line, values separated by tabs). The MIME type and file extension follow the format name.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Reporting.WebForms
{
    public class LocalReport
    {
        public LocalReport()
        {
            DataSources = new List<ReportDataSource>();
        }

        public string ReportPath { get; set; }

        public List<ReportDataSource> DataSources { get; private set; }

        /// <summary>The Name attribute of each DataSet element under DataSets in the .rdl file.</summary>
        public IList<string> GetDataSourceNames()
        {
            List<string> names = new List<string>();
            XDocument document = XDocument.Load(ReportPath);
            foreach (XElement dataSets in document.Descendants())
            {
                if (dataSets.Name.LocalName != "DataSets")
                    continue;

                foreach (XElement dataSet in dataSets.Elements())
                {
                    if (dataSet.Name.LocalName == "DataSet" && dataSet.Attribute("Name") != null)
                        names.Add(dataSet.Attribute("Name").Value);
                }
            }
            return names;
        }

        public void Refresh()
        {
        }

        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding, out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            switch ((format ?? string.Empty).ToUpperInvariant())
            {
                case "PDF":
                    mimeType = "application/pdf";
                    fileNameExtension = "pdf";
                    break;
                case "EXCEL":
                    mimeType = "application/vnd.ms-excel";
                    fileNameExtension = "xls";
                    break;
                case "WORD":
                    mimeType = "application/msword";
                    fileNameExtension = "doc";
                    break;
                case "IMAGE":
                    mimeType = "image/tiff";
                    fileNameExtension = "tif";
                    break;
                default:
                    mimeType = "text/plain";
                    fileNameExtension = "txt";
                    break;
            }
            encoding = "utf-8";
            streams = new string[0];
            warnings = new Warning[0];

            StringBuilder text = new StringBuilder();
            text.AppendLine("Report: " + ReportPath);
            text.AppendLine("Format: " + format);

            foreach (ReportDataSource source in DataSources)
            {
                text.AppendLine();
                text.AppendLine("Table: " + source.Name);
                if (source.Value == null)
                    continue;

                List<string> names = new List<string>();
                foreach (DataColumn column in source.Value.Columns)
                    names.Add(column.ColumnName);
                text.AppendLine(string.Join("\t", names.ToArray()));

                foreach (DataRow row in source.Value.Rows)
                {
                    List<string> values = new List<string>();
                    foreach (object value in row.ItemArray)
                        values.Add(FormatValue(value));
                    text.AppendLine(string.Join("\t", values.ToArray()));
                }
            }

            return new UTF8Encoding(false).GetBytes(text.ToString());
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
    }
}
