/*
 * Loads a user's earlier password records into the list, looked up by user name, COM_ID and
 * BRN_ID. The Oracle data-access class is used when UtilitiesBLL.CurrentDBType is Oracle, and the
 * MySQL one for every other value. The data layer returns a reader, which the matching FillList
 * overload drains into USERS_PREV_PASSWORD_HISTORY objects and then closes. GetPasswordHistory
 * queries the same data layer but returns a DataSet and leaves the list untouched.
 */
using CoreComponents.Securities.BLL;
using JalvoTro.BLL;
using System;
using System.Collections.Generic;
namespace Securities.BLL
{
	#region USERS_PREV_PASSWORD_HISTORY_COLLECTION

	/// <summary>
	/// Being a List, the loaded records are reached by index or enumeration; the parameterless
	/// constructor leaves it empty.
	/// </summary>
	public class USERS_PREV_PASSWORD_HISTORY_COLLECTION : List<USERS_PREV_PASSWORD_HISTORY>
	{
		public USERS_PREV_PASSWORD_HISTORY_COLLECTION() {}

		public USERS_PREV_PASSWORD_HISTORY_COLLECTION(string USERNAME, int COM_ID, int BRN_ID)
		{
			if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				CoreComponents.Securities.DAL.USERS_PREV_PASSWORD_HISTORY_DAL dal = new CoreComponents.Securities.DAL.USERS_PREV_PASSWORD_HISTORY_DAL();
				// The compiler picks a FillList overload from the reader type that Load_By
				// returns, so each data layer gets the matching reader overload.
				FillList(dal.Load_By(USERNAME, COM_ID, BRN_ID));
			}
			else
			{
				CoreComponents.Securities.DAL.USERS_PREV_PASSWORD_HISTORY_DAL_MySQL dal = new CoreComponents.Securities.DAL.USERS_PREV_PASSWORD_HISTORY_DAL_MySQL();
				FillList(dal.Load_By(USERNAME, COM_ID, BRN_ID));
			}
		}

		// Private Fill function

		private void FillList(Oracle.DataAccess.Client.OracleDataReader _dtrDataReader)
		{
			// Clearing first means a refill replaces earlier rows rather than appending to them.
			this.Clear();
			while (_dtrDataReader.Read())
			{
				// NULL text columns become "", so USERNAME, PASSWORD and CREATED_BY are never null
				// in the resulting objects.
				string uSERNAME = _dtrDataReader["USERNAME"] != DBNull.Value ? (string)_dtrDataReader["USERNAME"] : "";
				// ID and CREATION_DATE have no NULL check, so a NULL in either makes Convert throw
				// an InvalidCastException.
				int iD = Convert.ToInt32(_dtrDataReader["ID"]);
				string pAssWORD = _dtrDataReader["PASSWORD"] != DBNull.Value ? (string)_dtrDataReader["PASSWORD"] : "";
				string cREATED_BY = _dtrDataReader["CREATED_BY"] != DBNull.Value ? (string)_dtrDataReader["CREATED_BY"] : "";
				DateTime cREATION_DATE = Convert.ToDateTime(_dtrDataReader["CREATION_DATE"]);
				Add(new USERS_PREV_PASSWORD_HISTORY(iD, uSERNAME, pAssWORD, cREATED_BY, cREATION_DATE));
			}
			// The reader is closed only after every row has been read.
			_dtrDataReader.Close();
			_dtrDataReader.Dispose();
		}
		/// <summary>
		/// Reads the same columns with the same NULL rules as the Oracle overload.
		/// </summary>
		private void FillList(MySql.Data.MySqlClient.MySqlDataReader _dtrDataReader)
		{
			this.Clear();
			while (_dtrDataReader.Read())
			{
				string uSERNAME = _dtrDataReader["USERNAME"] != DBNull.Value ? (string)_dtrDataReader["USERNAME"] : "";
				int iD = Convert.ToInt32(_dtrDataReader["ID"]);
				string pAssWORD = _dtrDataReader["PASSWORD"] != DBNull.Value ? (string)_dtrDataReader["PASSWORD"] : "";
				string cREATED_BY = _dtrDataReader["CREATED_BY"] != DBNull.Value ? (string)_dtrDataReader["CREATED_BY"] : "";
				DateTime cREATION_DATE = Convert.ToDateTime(_dtrDataReader["CREATION_DATE"]);
				Add(new USERS_PREV_PASSWORD_HISTORY(iD, uSERNAME, pAssWORD, cREATED_BY, cREATION_DATE));
			}
			_dtrDataReader.Close();
			_dtrDataReader.Dispose();
		}

		/// <summary>
		/// Get password History For a User
		/// </summary>
		/// <param name="USERNAME"></param>
		/// <param name="Com_ID"></param>
		/// <param name="BRN_ID"></param>
		/// <returns></returns>
		public System.Data.DataSet GetPasswordHistory(string USERNAME, int Com_ID, int BRN_ID)
		{
			// Goes straight to the data layer each time, so the result does not depend on what the
			// list holds.
			if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
			{
				CoreComponents.Securities.DAL.USERS_PREV_PASSWORD_HISTORY_DAL dal = new CoreComponents.Securities.DAL.USERS_PREV_PASSWORD_HISTORY_DAL();
				return dal.GetPasswordHistory(USERNAME, Com_ID, BRN_ID);
			}
			else
			{
				CoreComponents.Securities.DAL.USERS_PREV_PASSWORD_HISTORY_DAL_MySQL dal = new CoreComponents.Securities.DAL.USERS_PREV_PASSWORD_HISTORY_DAL_MySQL();
				return dal.GetPasswordHistory(USERNAME, Com_ID, BRN_ID);
			}
		}
	}

	#endregion USERS_PREV_PASSWORD_HISTORY_COLLECTION
}
