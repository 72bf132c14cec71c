// Stand-in for Microsoft ReportViewer's ReportDataSource (Microsoft.Reporting.WebForms), not the product.
using System.Data;

namespace Microsoft.Reporting.WebForms
{
    public class ReportDataSource
    {
        public ReportDataSource(string name, DataTable value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public DataTable Value { get; set; }
    }
}
