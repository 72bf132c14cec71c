/*
 * Declares the contract a report viewer implements to show, save or print ReportData for a
 * company, writing its output through the given HTTP response.
 */
using OBRITIX.Framework.Reporting;
using System.Web;
using Organizations.BLL;

namespace CoreComponents.OBRITIX.Framework.Reporting
{
    public interface IReportViewer
    {
        
        void ViewReport(ReportData oReportData, COMPANIES Company, HttpResponse Response);
        void SaveReport(ReportData oReportData, COMPANIES Company, HttpResponse Response, string FileName);
        void PrintReport(ReportData oReportData, COMPANIES Company, HttpResponse Response, string PrinterName);
    }
}
