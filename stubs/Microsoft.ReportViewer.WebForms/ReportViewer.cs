// Stand-in for Microsoft ReportViewer for Web Forms (Microsoft.Reporting.WebForms.ReportViewer), not the product.
// A plain class, not a web control: it only carries the local report to be rendered.
namespace Microsoft.Reporting.WebForms
{
    public enum ProcessingMode
    {
        Local
    }

    public class ReportViewer
    {
        public ReportViewer()
        {
            ProcessingMode = ProcessingMode.Local;
            LocalReport = new LocalReport();
        }

        public ProcessingMode ProcessingMode { get; set; }

        public LocalReport LocalReport { get; private set; }

        public bool SizeToReportContent { get; set; }
    }
}
