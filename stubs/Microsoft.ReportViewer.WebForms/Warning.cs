// Stand-in for Microsoft ReportViewer's Warning (Microsoft.Reporting.WebForms), not the product.
namespace Microsoft.Reporting.WebForms
{
    public class Warning
    {
        public string Message { get; set; }
    }
}
