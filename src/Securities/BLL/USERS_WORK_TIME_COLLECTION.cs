/*
 * Builds a list of USERS_WORK_TIME objects, either for a whole company or for one user and an
 * optional company. The Oracle data-access class is used when UtilitiesBLL.CurrentDBType is Oracle
 * and the MySQL class otherwise. Both constructors hand the returned reader to FillList, which
 * creates one object per row from its ID and then closes the reader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using JalvoTro.BLL;
using Securities.DAL.DataBase;
using System.Web;

namespace Securities.BLL
{
	#region USERS_WORK_TIME_COLLECTION

	public class USERS_WORK_TIME_COLLECTION : List<USERS_WORK_TIME>
	{
		public USERS_WORK_TIME_COLLECTION() { }

		public USERS_WORK_TIME_COLLECTION(UtilitiesBLL.FilterType oFilterType, int COM_ID)
		{
			// The list is filled only for FilterType.Full; any other filter leaves it empty and
			// raises no error.
			if (oFilterType == UtilitiesBLL.FilterType.Full)
				if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
				{
					USERS_WORK_TIME_DAL _USERS_WORK_TIME_DAL = new USERS_WORK_TIME_DAL();
					FillList(_USERS_WORK_TIME_DAL.LoadAll(COM_ID));
				}
				else
				{
					USERS_WORK_TIME_DAL_MySQL _USERS_WORK_TIME_DAL = new USERS_WORK_TIME_DAL_MySQL();
					FillList(_USERS_WORK_TIME_DAL.LoadAll(COM_ID));
				}
		}

		/// <summary>
		/// The nullable company ID is passed to LoadBy as given, null included.
		/// </summary>
		public USERS_WORK_TIME_COLLECTION(string UserName, int? CRG_COM_ID)
		{
			if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				USERS_WORK_TIME_DAL _USERS_WORK_TIME_DAL = new USERS_WORK_TIME_DAL();
				FillList(_USERS_WORK_TIME_DAL.LoadBy(UserName, CRG_COM_ID));
			}
			else
			{
				USERS_WORK_TIME_DAL_MySQL _USERS_WORK_TIME_DAL = new USERS_WORK_TIME_DAL_MySQL();
				FillList(_USERS_WORK_TIME_DAL.LoadBy(UserName, CRG_COM_ID));
			}
		}
		#region Private Fill function

		/// <summary>
		/// Taking IDataReader lets one method accept the reader from either data layer.
		/// </summary>
		private void FillList(IDataReader _dtrDataReader)
		{
			Clear();

			while (_dtrDataReader.Read())
			{
				// The ID goes through ToString before conversion, so a NULL ID becomes "" and
				// Convert.ToInt32 throws a FormatException.
				USERS_WORK_TIME obj = new USERS_WORK_TIME(Convert.ToInt32(_dtrDataReader["ID"].ToString()));
				Add(obj);
			}
			// The reader is closed once all rows are read; an empty result still clears the list
			// and closes it.
			_dtrDataReader.Close();
			_dtrDataReader.Dispose();

		}
		#endregion
	}

	#endregion USERS_WORK_TIME_COLLECTION

}
