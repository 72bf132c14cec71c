/*
 * Holds one record's fields in memory and sends each database call to one of three data-access
 * classes, chosen from UtilitiesBLL.CurrentDBType each time a method runs: the Oracle class, the
 * MySQL class, or the _SQL class for any other value. Insert writes the fields and replaces _ID
 * with the value the data layer returns. Load passes the fields by ref so the data layer can
 * overwrite them, and the ID constructor sets _ID just before calling it. The Insert and Delete
 * overloads that take arguments ignore the instance fields and pass their parameters straight
 * through.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.DirectoryServices;
using Securities.DAL.DataBase;
using JalvoTro.BLL;

namespace Securities.BLL
{
	#region GRP_EXCLUDED_CONTROLS

	/// <summary>
	/// Each instance maps to one record and opens a new data-access object on every call, so no
	/// connection state is kept between calls.
	/// </summary>
	public class GRP_EXCLUDED_CONTROLS
	{
		#region Private Vars
		private int _ID;
		private int _CSR_GRP_ID;
		private int _CAM_SMU_ID;
		private int _CAM_APP_ID;
		/// <summary>
		/// Nullable, so a record can carry no company; the null is passed to the data layer as it
		/// stands.
		/// </summary>
		private int? _CRG_COM_ID;
		/// <summary>
		/// ControlID and Created_BY are not among the values that Insert, Update or Load pass to
		/// the data layer.
		/// </summary>
		private int _ControlID;
		private string _Created_BY;

		#endregion

		#region Public Properties
		public int ID
		{
			get { return _ID; }
			set { _ID = value; }
		}
		public int CSR_GRP_ID
		{
			get { return _CSR_GRP_ID; }
			set { _CSR_GRP_ID = value; }
		}
		public int CAM_SMU_ID
		{
			get { return _CAM_SMU_ID; }
			set { _CAM_SMU_ID = value; }
		}
		public int CAM_APP_ID
		{
			get { return _CAM_APP_ID; }
			set { _CAM_APP_ID = value; }
		}
		public int? CRG_COM_ID
		{
			get { return _CRG_COM_ID; }
			set { _CRG_COM_ID = value; }
		}
		public int ControlID
		{
			get { return _ControlID; }
			set { _ControlID = value; }
		}

		public string Created_BY
		{
			get { return _Created_BY; }
			set { _Created_BY = value; }
		}
		#endregion

		#region Constructors

		#region Default Constructor
		/// <summary>
		/// All fields keep their defaults (zero, null) until they are set through the properties.
		/// </summary>
		public GRP_EXCLUDED_CONTROLS()
		{ }
		#endregion

		#region Argumented Constructor
		/// <summary>
		/// _ID must be assigned before Load runs, because Load hands _ID to the data layer by ref
		/// along with the other fields.
		/// </summary>
		public GRP_EXCLUDED_CONTROLS(int ID)
		{
			_ID = ID;
			Load();
		}
		/// <summary>
		/// Fills the fields without touching the database; ControlID and Created_BY stay at their
		/// defaults.
		/// </summary>
		public GRP_EXCLUDED_CONTROLS(int ID, int CSR_GRP_ID, int CAM_SMU_ID, int CAM_APP_ID, int? CRG_COM_ID)
		{
			_ID = ID;
			_CSR_GRP_ID = CSR_GRP_ID;
			_CAM_SMU_ID = CAM_SMU_ID;
			_CAM_APP_ID = CAM_APP_ID;
			_CRG_COM_ID = CRG_COM_ID;
		}
		#endregion

		#endregion

		#region Public Methods
		/// <summary>
		/// _ID is passed in and then overwritten with the data layer's return value, so read ID
		/// after this call to get the stored key.
		/// </summary>
		public void Insert()
		{
			switch (UtilitiesBLL.CurrentDBType)
			{
				case UtilitiesBLL.DBType.Oracle:
					GRP_EXCLUDED_CONTROLS_DAL _GRP_EXCLUDED_CONTROLS_DAL = new GRP_EXCLUDED_CONTROLS_DAL();
					_ID = _GRP_EXCLUDED_CONTROLS_DAL.Insert(_ID, _CSR_GRP_ID, _CAM_SMU_ID, _CAM_APP_ID, _CRG_COM_ID);
					break;
				case UtilitiesBLL.DBType.MySql:
					GRP_EXCLUDED_CONTROLS_DAL_MySQL _GRP_EXCLUDED_CONTROLS_DAL_MySQL = new GRP_EXCLUDED_CONTROLS_DAL_MySQL();
					_ID = _GRP_EXCLUDED_CONTROLS_DAL_MySQL.Insert(_ID, _CSR_GRP_ID, _CAM_SMU_ID, _CAM_APP_ID, _CRG_COM_ID);
					break;
				// Any DBType other than Oracle or MySql lands here, including values added later.
				default:
					GRP_EXCLUDED_CONTROLS_DAL_SQL _GRP_EXCLUDED_CONTROLS_DAL_SQL = new GRP_EXCLUDED_CONTROLS_DAL_SQL();
					_ID = _GRP_EXCLUDED_CONTROLS_DAL_SQL.Insert(_ID, _CSR_GRP_ID, _CAM_SMU_ID, _CAM_APP_ID, _CRG_COM_ID);
					break;
			}
		}

		/// <summary>
		/// Sends the current field values, with _ID among them, and uses the same three-way choice
		/// of data layer as Insert.
		/// </summary>
		public void Update()
		{
			if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				GRP_EXCLUDED_CONTROLS_DAL _GRP_EXCLUDED_CONTROLS_DAL = new GRP_EXCLUDED_CONTROLS_DAL();
				_GRP_EXCLUDED_CONTROLS_DAL.Update(_ID, _CSR_GRP_ID, _CAM_SMU_ID, _CAM_APP_ID, _CRG_COM_ID);
			}
			else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
			{
				GRP_EXCLUDED_CONTROLS_DAL_MySQL _GRP_EXCLUDED_CONTROLS_DAL_MySQL = new GRP_EXCLUDED_CONTROLS_DAL_MySQL();
				_GRP_EXCLUDED_CONTROLS_DAL_MySQL.Update(_ID, _CSR_GRP_ID, _CAM_SMU_ID, _CAM_APP_ID, _CRG_COM_ID);
			}
			else
			{
				GRP_EXCLUDED_CONTROLS_DAL_SQL _GRP_EXCLUDED_CONTROLS_DAL_SQL = new GRP_EXCLUDED_CONTROLS_DAL_SQL();
				_GRP_EXCLUDED_CONTROLS_DAL_SQL.Update(_ID, _CSR_GRP_ID, _CAM_SMU_ID, _CAM_APP_ID, _CRG_COM_ID);
			}
		}

		/// <summary>
		/// Sends only _ID and returns the data layer's string unchanged, so other fields have no
		/// effect on which record is removed.
		/// </summary>
		public string Delete()
		{
			if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				GRP_EXCLUDED_CONTROLS_DAL _GRP_EXCLUDED_CONTROLS_DAL = new GRP_EXCLUDED_CONTROLS_DAL();
				return _GRP_EXCLUDED_CONTROLS_DAL.Delete(_ID);
			}
			else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
			{
				GRP_EXCLUDED_CONTROLS_DAL_MySQL _GRP_EXCLUDED_CONTROLS_DAL_MySQL = new GRP_EXCLUDED_CONTROLS_DAL_MySQL();
				return _GRP_EXCLUDED_CONTROLS_DAL_MySQL.Delete(_ID);
			}
			else
			{
				GRP_EXCLUDED_CONTROLS_DAL_SQL _GRP_EXCLUDED_CONTROLS_DAL_SQL = new GRP_EXCLUDED_CONTROLS_DAL_SQL();
				return _GRP_EXCLUDED_CONTROLS_DAL_SQL.Delete(_ID);
			}
		}

		/// <summary>
		/// Each field is passed by ref, so any value the data layer writes back replaces what the
		/// instance held before.
		/// </summary>
		public void Load()
		{
			if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				GRP_EXCLUDED_CONTROLS_DAL _GRP_EXCLUDED_CONTROLS_DAL = new GRP_EXCLUDED_CONTROLS_DAL();
				_GRP_EXCLUDED_CONTROLS_DAL.Load(ref _ID, ref _CSR_GRP_ID, ref _CAM_SMU_ID, ref _CAM_APP_ID, ref _CRG_COM_ID);
			}
			else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
			{
				GRP_EXCLUDED_CONTROLS_DAL_MySQL _GRP_EXCLUDED_CONTROLS_DAL_MySQL = new GRP_EXCLUDED_CONTROLS_DAL_MySQL();
				_GRP_EXCLUDED_CONTROLS_DAL_MySQL.Load(ref _ID, ref _CSR_GRP_ID, ref _CAM_SMU_ID, ref _CAM_APP_ID, ref _CRG_COM_ID);
			}
			else
			{
				GRP_EXCLUDED_CONTROLS_DAL_SQL _GRP_EXCLUDED_CONTROLS_DAL_SQL = new GRP_EXCLUDED_CONTROLS_DAL_SQL();
				_GRP_EXCLUDED_CONTROLS_DAL_SQL.Load(ref _ID, ref _CSR_GRP_ID, ref _CAM_SMU_ID, ref _CAM_APP_ID, ref _CRG_COM_ID);
			}
		}

		/// <summary>
		///  Insert data into the database
		/// </summary>
		///<param name="GroupID">GroupID</param>
		///<param name="ActionID">ActionID</param>
		///<param name="ApplicationID">ApplicationID</param>
		///<param name="ApplyToAll">ApplyToAll</param>
		///<param name="COM_ID">COM_ID</param>
		///<param name="ControlID">ControlID</param>
		///<param name="CreatedBy">CreatedBy</param>
		public int Insert(int GroupID, int ActionID, int ApplicationID, int ApplyToAll,
							int COM_ID, int ControlID, string CreatedBy)
		{
			// Returns the data layer's integer result and leaves this instance's fields unchanged.
			if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
                Securities.DAL.DataBase.GRP_EXCLUDED_CONTROLS_DAL objDAL = new Securities.DAL.DataBase.GRP_EXCLUDED_CONTROLS_DAL();
				return objDAL.InsertByAllGroups(GroupID, ActionID, ApplicationID, ApplyToAll,
							COM_ID, ControlID, CreatedBy);
			}
			else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
			{
                Securities.DAL.DataBase.GRP_EXCLUDED_CONTROLS_DAL_MySQL objMySQLDAL = new Securities.DAL.DataBase.GRP_EXCLUDED_CONTROLS_DAL_MySQL();
				return objMySQLDAL.InsertByAllGroups(GroupID, ActionID, ApplicationID, ApplyToAll,
							COM_ID, ControlID, CreatedBy);
			}
			else
			{
                Securities.DAL.DataBase.GRP_EXCLUDED_CONTROLS_DAL_SQL objSQLDAL = new Securities.DAL.DataBase.GRP_EXCLUDED_CONTROLS_DAL_SQL();
				// In this branch only GroupID, ActionID, ApplicationID and ApplyToAll are passed,
				// so COM_ID, ControlID and CreatedBy have no effect here.
				return objSQLDAL.InsertByAllGroups(GroupID, ActionID, ApplicationID, ApplyToAll);
			}
		}

		/// <summary>
		/// The ID and Created_By parameters are used in place of the instance's own _ID and
		/// _Created_BY.
		/// </summary>
		public string Delete(int ID, int GroupID, int ActionID, int ApplicationID, int ApplyToAll, int COM_ID, string Created_By)
		{
			if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				GRP_EXCLUDED_CONTROLS_DAL _GRP_EXCLUDED_CONTROLS_DAL = new GRP_EXCLUDED_CONTROLS_DAL();
				return _GRP_EXCLUDED_CONTROLS_DAL.Delete(ID, GroupID, ActionID, ApplicationID, ApplyToAll, COM_ID, Created_By);
			}
			else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
			{
				GRP_EXCLUDED_CONTROLS_DAL_MySQL _GRP_EXCLUDED_CONTROLS_DAL = new GRP_EXCLUDED_CONTROLS_DAL_MySQL();
				return _GRP_EXCLUDED_CONTROLS_DAL.Delete(ID, GroupID, ActionID, ApplicationID, ApplyToAll, COM_ID, Created_By);
			}
			else
			{
				GRP_EXCLUDED_CONTROLS_DAL_SQL _GRP_EXCLUDED_CONTROLS_DAL = new GRP_EXCLUDED_CONTROLS_DAL_SQL();
				// As in Insert, this branch passes only the first five values, leaving out COM_ID
				// and Created_By.
				return _GRP_EXCLUDED_CONTROLS_DAL.Delete(ID, GroupID, ActionID, ApplicationID, ApplyToAll);
			}
		}
		#endregion
	}

	#endregion GRP_EXCLUDED_CONTROLS
}
