/*
 * Carries a set of independent yes/no flags describing which report outputs are allowed: viewing,
 * downloading, printing, and the PDF, Word, RTF and Excel formats. It has no logic, and the
 * constructor sets nothing, so every flag starts false.
 */
using System.Data.SqlTypes;
using System.Web.Security;
using System.Security;
using System.DirectoryServices;
using System.Web;
using CoreComponents.Securities.DAL;
using CoreComponents.Securities.DAL_SQL;
using CoreComponents.Securities.DAL_MySQL;
using JalvoTro.BLL;

namespace CoreComponents.Securities.BLL
{
    public class REPORT_OUTPUT
    {
        /// <summary>
        /// Leaves every flag false; a caller has to switch on each permitted output explicitly.
        /// </summary>
        public REPORT_OUTPUT() { }

        private bool _CanPrintPdf;
        public bool CanPrintPdf
        {
            get
            {
                return _CanPrintPdf;
            }
            set
            {
                _CanPrintPdf = value;
            }
        }

        private bool _CanPrintWord;
        public bool CanPrintWord
        {
            get
            {
                return _CanPrintWord;
            }
            set
            {
                _CanPrintWord = value;
            }
        }

        private bool _CanPrintRtf;
        public bool CanPrintRtf
        {
            get
            {
                return _CanPrintRtf;
            }
            set
            {
                _CanPrintRtf = value;
            }
        }

        /// <summary>
        /// CanPrintExcel and CanPrintExcelRecords are two separate flags; setting one does not
        /// change the other.
        /// </summary>
        private bool _CanPrintExcel;
        public bool CanPrintExcel
        {
            get
            {
                return _CanPrintExcel;
            }
            set
            {
                _CanPrintExcel = value;
            }
        }

        private bool _CanPrintExcelRecords;
        public bool CanPrintExcelRecords
        {
            get
            {
                return _CanPrintExcelRecords;
            }
            set
            {
                _CanPrintExcelRecords = value;
            }
        }

        /// <summary>
        /// Viewing, downloading and printing are held apart from the format flags, and none of them
        /// implies another, so each check must read the flag it needs.
        /// </summary>
        private bool _CanViewReport;
        public bool CanViewReport
        {
            get
            {
                return _CanViewReport;
            }
            set
            {
                _CanViewReport = value;
            }
        }

        private bool _CanDownloadReport;
        public bool CanDownloadReport
        {
            get
            {
                return _CanDownloadReport;
            }
            set
            {
                _CanDownloadReport = value;
            }
        }
        /// <summary>
        /// Setting CanPrintReport does not change any of the per-format flags above.
        /// </summary>
        private bool _CanPrintReport;
        public bool CanPrintReport
        {
            get
            {
                return _CanPrintReport;
            }
            set
            {
                _CanPrintReport = value;
            }
        }
    }
}
