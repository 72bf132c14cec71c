/*
 * Holds one user's settings for one report: an ID, a user name, a report code, nine integer
 * settings (PDF, Word, RTF, Excel, Excel record, label change, view, download, print) and an
 * optional company ID. It saves them through the Oracle data-access class when
 * UtilitiesBLL.CurrentDBType is Oracle, and through the MySQL class for any other value. Insert,
 * Update and Load each send all thirteen fields in the same order, while Delete sends only _ID.
 * The (Username, ReportCode, CRG_COM_ID) constructor sets those three fields and then loads, and
 * Insert replaces _ID with the value the data layer returns.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.DirectoryServices;
using JalvoTro.BLL;
using Securities.DAL.DataBase;

namespace Securities.BLL
{
	#region USERS_REPORTS
	/// <summary>
	/// There are only two branches: every non-Oracle database type goes to the MySQL data-access
	/// class.
	/// </summary>
	public class USERS_REPORTS
	{
		#region Private Vars
		private int _ID;
		private string _USERNAME;
		private string _CAM_RPT_CODE;
		/// <summary>
		/// The integer settings are stored as given; nothing here checks their range.
		/// </summary>
		private int _PRINT_PDF;
		private int _PRINT_WORD;
		private int _PRINT_RTF;
		private int _PRINT_EXCEL;
		private int _PRINT_EXCEL_RECORD;
		private int _CHANGE_LABEL;
		private int _VIEW_REPORT;
		private int _DOWNLOAD_REPORT;
		private int _PRINT_REPORT;
		/// <summary>
		/// Nullable; the (Username, ReportCode, CRG_COM_ID) constructor always sets it to a value,
		/// and only the full constructor or the property can leave it null.
		/// </summary>
		private int? _CRG_COM_ID;

		#endregion
		#region Public Properties

		public int ID
		{
			get { return _ID; }
			set { _ID = value; }
		}
		public string USERNAME
		{
			get { return _USERNAME; }
			set { _USERNAME = value; }
		}
		public string CAM_RPT_CODE
		{
			get { return _CAM_RPT_CODE; }
			set { _CAM_RPT_CODE = value; }
		}
		public int PRINT_PDF
		{
			get { return _PRINT_PDF; }
			set { _PRINT_PDF = value; }
		}
		public int PRINT_WORD
		{
			get { return _PRINT_WORD; }
			set { _PRINT_WORD = value; }
		}
		public int PRINT_RTF
		{
			get { return _PRINT_RTF; }
			set { _PRINT_RTF = value; }
		}
		public int PRINT_EXCEL
		{
			get { return _PRINT_EXCEL; }
			set { _PRINT_EXCEL = value; }
		}
		public int PRINT_EXCEL_RECORD
		{
			get { return _PRINT_EXCEL_RECORD; }
			set { _PRINT_EXCEL_RECORD = value; }
		}
		public int CHANGE_LABEL
		{
			get { return _CHANGE_LABEL; }
			set { _CHANGE_LABEL = value; }
		}
		public int VIEW_REPORT
		{
			get { return _VIEW_REPORT; }
			set { _VIEW_REPORT = value; }
		}
		public int DOWNLOAD_REPORT
		{
			get { return _DOWNLOAD_REPORT; }
			set { _DOWNLOAD_REPORT = value; }
		}
		public int PRINT_REPORT
		{
			get { return _PRINT_REPORT; }
			set { _PRINT_REPORT = value; }
		}
		public int? CRG_COM_ID
		{
			get { return _CRG_COM_ID; }
			set { _CRG_COM_ID = value; }
		}
		#endregion
		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public USERS_REPORTS()
		{ }

		/// <summary>
		/// Argumented contructor By Username and ReportCode
		/// </summary>
		/// <param name="Username"></param>
		/// <param name="ReportCode"></param>
		/// <param name="CRG_COM_ID"></param>
		public USERS_REPORTS(string Username, string ReportCode, int CRG_COM_ID)
		{
			_USERNAME = Username;
			_CAM_RPT_CODE = ReportCode;
			_CRG_COM_ID = CRG_COM_ID;
			// Runs after the three key fields are set, because Load hands every field to the data
			// layer by ref; _ID is still 0 at this point.
			Load();
		}


		/// <summary>
		/// Argumented contructor
		/// </summary>
		/// <param name="ID"></param>
		public USERS_REPORTS(int ID,
						string USERNAME,
						string CAM_RPT_CODE,
						int PRINT_PDF,
						int PRINT_WORD,
						int PRINT_RTF,
						int PRINT_EXCEL,
						int PRINT_EXCEL_RECORD,
						int CHANGE_LABEL,
						int VIEW_REPORT,
						int DOWNLOAD_REPORT,
						int PRINT_REPORT,
						int? CRG_COM_ID)
		{
			// Only copies values; nothing is read from or written to the database.
			_ID = ID;
			_USERNAME = USERNAME;
			_CAM_RPT_CODE = CAM_RPT_CODE;
			_PRINT_PDF = PRINT_PDF;
			_PRINT_WORD = PRINT_WORD;
			_PRINT_RTF = PRINT_RTF;
			_PRINT_EXCEL = PRINT_EXCEL;
			_PRINT_EXCEL_RECORD = PRINT_EXCEL_RECORD;
			_CHANGE_LABEL = CHANGE_LABEL;
			_VIEW_REPORT = VIEW_REPORT;
			_DOWNLOAD_REPORT = DOWNLOAD_REPORT;
			_PRINT_REPORT = PRINT_REPORT;
			_CRG_COM_ID = CRG_COM_ID;
		}

		#endregion Constructors
		#region Public Methods
		public void Insert()
		{
			if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				USERS_REPORTS_DAL _USERS_REPORTS_DAL = new USERS_REPORTS_DAL();
				// The returned value replaces _ID, so the ID passed in is not necessarily the one
				// kept.
				_ID = _USERS_REPORTS_DAL.Insert(
					_ID,
					_USERNAME,
					_CAM_RPT_CODE,
					_PRINT_PDF,
					_PRINT_WORD,
					_PRINT_RTF,
					_PRINT_EXCEL,
					_PRINT_EXCEL_RECORD,
					_CHANGE_LABEL,
					_VIEW_REPORT,
					_DOWNLOAD_REPORT,
					_PRINT_REPORT,
					_CRG_COM_ID);
			}
			else
			{
				// Uses the same argument order as the Oracle call; keep the two lists matching
				// when a field is added.
				USERS_REPORTS_DAL_MySQL _USERS_REPORTS_DAL = new USERS_REPORTS_DAL_MySQL();
				_ID = _USERS_REPORTS_DAL.Insert(
					_ID,
					_USERNAME,
					_CAM_RPT_CODE,
					_PRINT_PDF,
					_PRINT_WORD,
					_PRINT_RTF,
					_PRINT_EXCEL,
					_PRINT_EXCEL_RECORD,
					_CHANGE_LABEL,
					_VIEW_REPORT,
					_DOWNLOAD_REPORT,
					_PRINT_REPORT,
					_CRG_COM_ID);
			}
		}

		/// <summary>
		/// Writes all thirteen current values; any field left at its default (0 or null) is sent as
		/// that default.
		/// </summary>
		public void Update()
		{
			if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				USERS_REPORTS_DAL _USERS_REPORTS_DAL = new USERS_REPORTS_DAL();
				_USERS_REPORTS_DAL.Update(
					_ID,
					_USERNAME,
					_CAM_RPT_CODE,
					_PRINT_PDF,
					_PRINT_WORD,
					_PRINT_RTF,
					_PRINT_EXCEL,
					_PRINT_EXCEL_RECORD,
					_CHANGE_LABEL,
					_VIEW_REPORT,
					_DOWNLOAD_REPORT,
					_PRINT_REPORT,
					_CRG_COM_ID);
			}
			else
			{
				USERS_REPORTS_DAL_MySQL _USERS_REPORTS_DAL = new USERS_REPORTS_DAL_MySQL();
				_USERS_REPORTS_DAL.Update(
					_ID,
					_USERNAME,
					_CAM_RPT_CODE,
					_PRINT_PDF,
					_PRINT_WORD,
					_PRINT_RTF,
					_PRINT_EXCEL,
					_PRINT_EXCEL_RECORD,
					_CHANGE_LABEL,
					_VIEW_REPORT,
					_DOWNLOAD_REPORT,
					_PRINT_REPORT,
					_CRG_COM_ID);
			}
		}

		/// <summary>
		/// Returns the data layer's string unchanged; only _ID is sent.
		/// </summary>
		public string Delete()
		{
			if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				USERS_REPORTS_DAL _USERS_REPORTS_DAL = new USERS_REPORTS_DAL();
				return _USERS_REPORTS_DAL.Delete(_ID);
			}
			else
			{
				USERS_REPORTS_DAL_MySQL _USERS_REPORTS_DAL = new USERS_REPORTS_DAL_MySQL();
				return _USERS_REPORTS_DAL.Delete(_ID);
			}
		}

		public void Load()
		{
			if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				USERS_REPORTS_DAL _USERS_REPORTS_DAL = new USERS_REPORTS_DAL();
				// Arguments go by ref in declaration order, so after the call each field holds
				// whatever the data layer assigned to that position.
				_USERS_REPORTS_DAL.Load(ref _ID
					, ref _USERNAME
					, ref _CAM_RPT_CODE
					, ref _PRINT_PDF
					, ref _PRINT_WORD
					, ref _PRINT_RTF
					, ref _PRINT_EXCEL
					, ref _PRINT_EXCEL_RECORD
					, ref _CHANGE_LABEL
					, ref _VIEW_REPORT
					, ref _DOWNLOAD_REPORT
					, ref _PRINT_REPORT
					, ref _CRG_COM_ID);
			}
			else
			{
				USERS_REPORTS_DAL_MySQL _USERS_REPORTS_DAL = new USERS_REPORTS_DAL_MySQL();
				_USERS_REPORTS_DAL.Load(ref _ID
					, ref _USERNAME
					, ref _CAM_RPT_CODE
					, ref _PRINT_PDF
					, ref _PRINT_WORD
					, ref _PRINT_RTF
					, ref _PRINT_EXCEL
					, ref _PRINT_EXCEL_RECORD
					, ref _CHANGE_LABEL
					, ref _VIEW_REPORT
					, ref _DOWNLOAD_REPORT
					, ref _PRINT_REPORT
					, ref _CRG_COM_ID);
			}
		}
		#endregion
	}
	#endregion
}
