/*
 * Declares shared enums for application identifiers, languages, report export formats, report
 * delivery modes, UI themes and exception kinds. Every member has an explicit value, so the
 * numbers, not the declaration order, carry meaning.
 */
namespace OBRITIX.Framework.Common
{
    /// <summary>
    /// Values are neither contiguous nor sorted, so a new member needs a number checked against all
    /// existing ones; C# accepts duplicate enum values silently, which would make two names compare
    /// equal.
    /// </summary>
    public enum ApplicationsEnum
    {
        Fleet = 6,
        GeneralInsurance = 8,
        MedicalInsurance = 10,
        RuleEngine = 22,
        LifeInsurance = 27,
        TravelInsurance = 30,
        iCore3 = 32,
        ERP = 53,
        ReportManager = 73,
        HR_Payroll = 93,
        GlobalLanding = 94,
        ApprovalProcess = 100,
        CRM = 111,
        eInsurance = 114,
        ERP_Internet = 117,
        WF = 193,
        DMS = 194,
        Financial = 200,
        Bancassurance = 201,
        CareNet = 203,
        LifeBancassurance = 204,
        IslamicInsurance = 206,
        ProjectManagement = 220,
        Production = 221,
        Manufacturing = 222,
        HRServices = 250,
        IMS = 252,
        PM = 253,
        ServicesBilling = 254,
        ReportsBuilder = 255,
        Sales = 256,
        POS = 257,
        LawFirm = 258,
        LicenseManagement = 259,
        Logging = 260,
        AuditTrail = 300,
        BrokerageSystem = 301,
        Communication = 99,
        SchoolManagement = 267,
        AcademiaAdmin = 269,
        DataStoryBoard = 303, 
        BCRM = 304,
        MiberaCloud = 305,
        NotificationScheduler=306,
        Academy=307,
        HRPortalAPP=308,
        Loans = 309,
        SmartCard=310,
        Tourism=311,
        Transportation=312,
        FinancialCould=313,
        MailDelivery=314,
        TimeTracking=315,
        Recruitment=316,
        CollectionAndDunning=317,
        InsuranceCustomerPortal=318,
        InsuranceSharedSetup=319,
        SharedReinsurance=320,
        CreditInsurance=321,
        MiberaCMS=322,
        MiberaCommerce=323,
        /// <summary>
        /// Declared last but numbered 224, between ManagementProject-range values, so the highest
        /// value is not the last member.
        /// </summary>
        AngularApprovalandNotification = 224
    }

    /// <summary>
    /// Numbering starts at 0, so an uninitialized LangugesEnum equals Arabic.
    /// </summary>
    public enum LangugesEnum
    {
        Arabic = 0,
        English = 1,
        French = 2
    }

    

    /// <summary>
    /// Starts at 0, so an uninitialized value means PDF.
    /// </summary>
    public enum ReportExportTypesEnum
    {
        PDF = 0,
        Excel = 1,
        Word = 2,
        ExcelRecords = 3,
        RichText = 4,
        WebPage = 5,
    }
    /// <summary>
    /// Starts at 1, so an uninitialized value of 0 matches no named member.
    /// </summary>
    public enum ReportGenerationEnum
    {
        ViewReport = 1,
        DownloadReportFile = 2,
        PrintReportToPrinter = 3,
        SendReportEmail = 4
    }

    public enum UIThemesEnum
    {
        DefaultTheme = 1
    }
    public enum ExceptionType
    {
        MiberaCommand = 1
    }
}
