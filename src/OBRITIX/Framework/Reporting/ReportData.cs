using Modules.BLL;
using OBRITIX.Framework.Common;

namespace OBRITIX.Framework.Reporting
{
    /// <summary>
    /// What a page asks a report viewer to run: the report, for whom, in which language and
    /// format, and the values of its parameters.
    /// </summary>
    public class ReportData
    {
        public ApplicationsEnum Application { get; set; }
        public int CompanyID { get; set; }
        public int IsWritableReport { get; set; }
        public string ReportCode { get; set; }
        public ReportExportTypesEnum ReportExportType { get; set; }
        public ReportGenerationEnum ReportGenerationType { get; set; }
        public LangugesEnum ReportLanguage { get; set; }
        public REP_PARAMS_Collection ReportParams { get; set; }
        public string UserID { get; set; }
    }
}
