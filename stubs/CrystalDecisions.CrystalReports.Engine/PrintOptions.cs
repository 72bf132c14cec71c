// Stand-in for SAP Crystal Reports' PrintOptions (CrystalDecisions.CrystalReports.Engine), not the product.
namespace CrystalDecisions.CrystalReports.Engine
{
    public class PrintOptions
    {
        public PrintOptions()
        {
            PrinterName = string.Empty;
        }

        public string PrinterName { get; set; }
    }
}
