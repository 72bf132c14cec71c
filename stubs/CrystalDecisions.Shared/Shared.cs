// Stand-in for SAP Crystal Reports' CrystalDecisions.Shared assembly, not the product.
// Holds only the types that OBRITIX.Framework.Reporting.ReportViewer uses from this namespace.
namespace CrystalDecisions.Shared
{
    /// <summary>
    /// A parameter of a report. ReportName is empty for a parameter of the main report,
    /// otherwise it is the name of the subreport the parameter belongs to.
    /// </summary>
    public class ParameterField
    {
        public ParameterField()
        {
            Name = string.Empty;
            ReportName = string.Empty;
        }

        public string Name { get; set; }

        public string ReportName { get; set; }
    }

    public enum ExportFormatType
    {
        PortableDocFormat,
        Excel,
        WordForWindows,
        ExcelRecord,
        RichText
    }
}
