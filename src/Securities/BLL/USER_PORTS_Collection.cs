using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Securities.DAL.DataBase;
using System.Web;
using System.Web.UI.WebControls;

namespace Securities.BLL
{
	#region USER_PORTS_Collection

	/// <summary>
	/// Port assignments per user, read only through the SQL Server data layer whatever the
	/// configured DB type.
	/// </summary>
	public class USER_PORTS_Collection : List<USER_PORTS>
	{
		#region Private Vars

		/// <summary>
		/// A reader is kept between the load call and FillList; FillList closes it, so each fill
		/// needs a new reader.
		/// </summary>
		private SqlDataReader _dtrDataReader;

		#endregion Private Vars

		public USER_PORTS_Collection() { }

		public USER_PORTS_Collection(USERS oUser) {
			USER_PORTS_DAL_SQL objUSER_PORTS_DAL = new USER_PORTS_DAL_SQL();
			_dtrDataReader = objUSER_PORTS_DAL.Get_By_USERNAME(oUser.USERNAME); 
			FillList();
		}

		public void LoadAll() {
			USER_PORTS_DAL_SQL objUSER_PORTS_DAL = new USER_PORTS_DAL_SQL();
			_dtrDataReader = objUSER_PORTS_DAL.LoadAll(); 
			FillList();
		}

		#region Private Fill function

		private void FillList()
		{
			Clear();
			// Convert maps a NULL USERNAME to an empty string, and a NULL company becomes null.
			while (_dtrDataReader.Read())
			{
				Add(new USER_PORTS(
					Convert.ToInt32(_dtrDataReader["ID"]),
					Convert.ToString(_dtrDataReader["USERNAME"]),
					Convert.ToInt32(_dtrDataReader["PortID"]),
					_dtrDataReader["CRG_COM_ID"] == DBNull.Value ? (int?)null : Convert.ToInt32(_dtrDataReader["CRG_COM_ID"])
				));
			}
			_dtrDataReader.Close();
			_dtrDataReader.Dispose();
		}
		#endregion

		public void Get_By_USERNAME(string USERNAME)
		{
			USER_PORTS_DAL_SQL objUSER_PORTS_DAL = new USER_PORTS_DAL_SQL();
			_dtrDataReader = objUSER_PORTS_DAL.Get_By_USERNAME(USERNAME);
			// FillList runs even with no rows, so the list is cleared and the reader is closed.
			FillList();
		}
	}
}

#endregion USER_PORTS_BLL
