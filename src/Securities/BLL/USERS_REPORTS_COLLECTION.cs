/*
 * Offers a search over users' report settings by user name, report code, an authorisation flag and
 * company ID, and returns the result as a DataSet. The Oracle data-access class is used when
 * UtilitiesBLL.CurrentDBType is Oracle, and the MySQL class otherwise.
 */
using System.Collections.Generic;
using System.Data;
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
	#region USERS_REPORTS_COLLECTION

	/// <summary>
	/// Although it derives from List, ActionSearchBy neither reads nor fills the list.
	/// </summary>
	public class USERS_REPORTS_COLLECTION : List<USERS_REPORTS>
	{
		/// <summary>
		/// Search the users' report rights that match certain Criteria
		/// </summary>
		/// <param name="Username">Username</param>
		/// <param name="ReportCode">ReportCode</param>
		/// <param name="IS_AUTHORISED">IS_AUTHORISED</param>
		/// <param name="COM_ID">COM_ID</param>
		/// <returns>DataSet</returns>
		public DataSet ActionSearchBy(string Username, string ReportCode, bool IS_AUTHORISED, int COM_ID)
		{
			// A new data-access object is created on each call and its DataSet is returned as is.
			if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				USERS_REPORTS_DAL dal = new USERS_REPORTS_DAL();
				return dal.ActionSearchBy(Username, ReportCode, IS_AUTHORISED, COM_ID);
			}
			else
			{
				USERS_REPORTS_DAL_MySQL dal = new USERS_REPORTS_DAL_MySQL();
				return dal.ActionSearchBy(Username, ReportCode, IS_AUTHORISED, COM_ID);
			}
		}
	}

	#endregion USERS_REPORTS_COLLECTION
}
