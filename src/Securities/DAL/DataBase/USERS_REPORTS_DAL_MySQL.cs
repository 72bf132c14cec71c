/*
 * Wraps the USERS_REPORTS stored procedures in MySQL. Each public method builds a fresh connection
 * and stored-procedure command, binds its arguments as named P_ parameters, passes the connection
 * to UtilitiesDAL.ProcessConnection, then executes. Insert and Delete read back an output
 * parameter, Update returns nothing, Load copies the first matching row into its ref arguments,
 * ActionSearchBy fills a DataSet, and LoadAll hands back an open reader. The private fields are
 * overwritten by every call, so they only ever hold the objects of the latest call. Most methods
 * log failures through LogLibrary.WriteErrorLog and rethrow, while LoadAll rethrows with only the
 * message.
 */
using System;
using System.Data;
using System.Linq;
using MySql.Data.MySqlClient;
using JalvoTro.DAL;
using OBRITIX.Framework.Common;

#region - USERS_REPORTS_DALMySQL.cs Created 16/11/2016 2:52:51 PM -

namespace Securities.DAL.DataBase
{
 public class USERS_REPORTS_DAL_MySQL
 {
  /// <summary>
  /// Connection, command and reader are replaced at the start of each method, so one instance's
  /// fields describe only the call in progress or the last one made.
  /// </summary>
  private MySqlConnection _conConnection = null;
	private MySqlCommand _cmdCommand = null;
	private MySqlDataReader _dtrDataReader = null;
	/// <summary>
	/// Field initialiser, so the connection string is read from UtilitiesDAL once per instance, not
	/// once per call.
	/// </summary>
	string _ConnectionString = UtilitiesDAL.MySQLConnectionString;
	
	private MySqlParameter _RefCursor=null;
	private MySqlParameter _ERR_MSG = null;
	/// <summary>
	/// Parameter handles are kept as fields but re-created on each call's own command, so they
	/// never carry values between calls.
	/// </summary>
	private MySqlParameter _ID = null;
	private MySqlParameter _USERNAME = null;
	private MySqlParameter _CAM_RPT_CODE = null;
	private MySqlParameter _PRINT_PDF = null;
	private MySqlParameter _PRINT_WORD = null;
	private MySqlParameter _PRINT_RTF = null;
	private MySqlParameter _PRINT_EXCEL = null;
	private MySqlParameter _PRINT_EXCEL_RECORD = null;
	private MySqlParameter _CHANGE_LABEL = null;
	private MySqlParameter _VIEW_REPORT = null;
	private MySqlParameter _DOWNLOAD_REPORT = null;
	private MySqlParameter _PRINT_REPORT = null;
	private MySqlParameter _CRG_COM_ID = null;
	
	/// <summary>
	/// Only ActionSearchBy assigns this adapter, and it is replaced on every call.
	/// </summary>
	MySqlDataAdapter _dataAdapter = null;

	#region "INSERT"
  /// <summary>
	/// Use this when you want to set-in the value to the DataBase.
	/// </summary>
	public int Insert(
		int ID,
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
		// Both objects are created before the try so the catch block can always reach a non-null
		// connection and command.
		_conConnection = new MySqlConnection();
		_cmdCommand = new MySqlCommand();
		try
		{
			// The using blocks dispose the command and connection when the method leaves them,
			// including on the early return.
			using(_conConnection)
			{
				using(_cmdCommand)
				{
					_conConnection.ConnectionString = _ConnectionString;
					_cmdCommand.Connection = _conConnection;
					_cmdCommand.CommandType = CommandType.StoredProcedure;
					_cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_REPORTS_INSERT";
					
					// P_ID is marked Output so the procedure can hand the new row's ID back, and
					// the value is read by name after execution.
					_ID = _cmdCommand.Parameters.Add("P_ID",MySqlDbType.Int32);
					_ID.Direction = ParameterDirection.Output;
					_ID.Value= ID;
					_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME",MySqlDbType.VarChar);
					_USERNAME.Direction = ParameterDirection.Input;
					_USERNAME.Value= USERNAME;
					_CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE",MySqlDbType.VarChar);
					_CAM_RPT_CODE.Direction = ParameterDirection.Input;
					_CAM_RPT_CODE.Value= CAM_RPT_CODE;
					_PRINT_PDF = _cmdCommand.Parameters.Add("P_PRINT_PDF",MySqlDbType.Int32);
					_PRINT_PDF.Direction = ParameterDirection.Input;
					_PRINT_PDF.Value= PRINT_PDF;
					_PRINT_WORD = _cmdCommand.Parameters.Add("P_PRINT_WORD",MySqlDbType.Int32);
					_PRINT_WORD.Direction = ParameterDirection.Input;
					_PRINT_WORD.Value= PRINT_WORD;
					_PRINT_RTF = _cmdCommand.Parameters.Add("P_PRINT_RTF",MySqlDbType.Int32);
					_PRINT_RTF.Direction = ParameterDirection.Input;
					_PRINT_RTF.Value= PRINT_RTF;
					_PRINT_EXCEL = _cmdCommand.Parameters.Add("P_PRINT_EXCEL",MySqlDbType.Int32);
					_PRINT_EXCEL.Direction = ParameterDirection.Input;
					_PRINT_EXCEL.Value= PRINT_EXCEL;
					_PRINT_EXCEL_RECORD = _cmdCommand.Parameters.Add("P_PRINT_EXCEL_RECORD",MySqlDbType.Int32);
					_PRINT_EXCEL_RECORD.Direction = ParameterDirection.Input;
					_PRINT_EXCEL_RECORD.Value= PRINT_EXCEL_RECORD;
					_CHANGE_LABEL = _cmdCommand.Parameters.Add("P_CHANGE_LABEL",MySqlDbType.Int32);
					_CHANGE_LABEL.Direction = ParameterDirection.Input;
					_CHANGE_LABEL.Value= CHANGE_LABEL;
					_VIEW_REPORT = _cmdCommand.Parameters.Add("P_VIEW_REPORT",MySqlDbType.Int32);
					_VIEW_REPORT.Direction = ParameterDirection.Input;
					_VIEW_REPORT.Value= VIEW_REPORT;
					_DOWNLOAD_REPORT = _cmdCommand.Parameters.Add("P_DOWNLOAD_REPORT",MySqlDbType.Int32);
					_DOWNLOAD_REPORT.Direction = ParameterDirection.Input;
					_DOWNLOAD_REPORT.Value= DOWNLOAD_REPORT;
					_PRINT_REPORT = _cmdCommand.Parameters.Add("P_PRINT_REPORT",MySqlDbType.Int32);
					_PRINT_REPORT.Direction = ParameterDirection.Input;
					_PRINT_REPORT.Value= PRINT_REPORT;
					_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID",MySqlDbType.Int32);
					_CRG_COM_ID.Direction = ParameterDirection.Input;

					// A null company ID becomes DBNull.Value so the procedure gets SQL NULL; for
					// example, null sends NULL and 5 sends 5. The cast to object lets both
					// branches of the conditional share one type.
					_CRG_COM_ID.Value= CRG_COM_ID.HasValue ? (object)CRG_COM_ID : DBNull.Value;
					
					UtilitiesDAL.ProcessConnection(_conConnection);
					_cmdCommand.ExecuteNonQuery();
					// Output parameter values are filled in only after ExecuteNonQuery, so this
					// read must come after it. UtilitiesDAL.GetOutputIntParameter turns the raw
					// value into the int that Insert returns.
					int varControlId = UtilitiesDAL.GetOutputIntParameter(_cmdCommand.Parameters["P_ID"].Value);
					_conConnection.Close();
					return varControlId;
				}
			}
		}
		catch(Exception Ex)
		{
			_conConnection.Close();
			_cmdCommand.Dispose();
			// The new exception's message is the string returned by WriteErrorLog, and its inner
			// exception is Ex.InnerException rather than Ex itself, so callers see the logged
			// message.
			throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(Ex),Ex.InnerException);
		}
	}
	#endregion

	#region "UPDATE"	
	/// <summary>
	/// Use this when you want to upadate the value to the DataBase.
	/// </summary>
	public void Update( 
		int ID,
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
		_conConnection = new MySqlConnection();
		_cmdCommand = new MySqlCommand();
		try
		{
			using(_conConnection)
			{
				using(_cmdCommand)
				{
					_conConnection.ConnectionString = _ConnectionString;
					_cmdCommand.Connection = _conConnection;
					_cmdCommand.CommandType = CommandType.StoredProcedure;
					
					_cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_REPORTS_UPDATE";
					
					// Unlike Insert, P_ID is an input here and tells the procedure which row to
					// change.
					_ID = _cmdCommand.Parameters.Add("P_ID",MySqlDbType.Int32);
					_ID.Direction = ParameterDirection.Input;
					_ID.Value= ID;
					_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME",MySqlDbType.VarChar);
					_USERNAME.Direction = ParameterDirection.Input;
					_USERNAME.Value= USERNAME;
					_CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE",MySqlDbType.VarChar);
					_CAM_RPT_CODE.Direction = ParameterDirection.Input;
					_CAM_RPT_CODE.Value= CAM_RPT_CODE;
					_PRINT_PDF = _cmdCommand.Parameters.Add("P_PRINT_PDF",MySqlDbType.Int32);
					_PRINT_PDF.Direction = ParameterDirection.Input;
					_PRINT_PDF.Value= PRINT_PDF;
					_PRINT_WORD = _cmdCommand.Parameters.Add("P_PRINT_WORD",MySqlDbType.Int32);
					_PRINT_WORD.Direction = ParameterDirection.Input;
					_PRINT_WORD.Value= PRINT_WORD;
					_PRINT_RTF = _cmdCommand.Parameters.Add("P_PRINT_RTF",MySqlDbType.Int32);
					_PRINT_RTF.Direction = ParameterDirection.Input;
					_PRINT_RTF.Value= PRINT_RTF;
					_PRINT_EXCEL = _cmdCommand.Parameters.Add("P_PRINT_EXCEL",MySqlDbType.Int32);
					_PRINT_EXCEL.Direction = ParameterDirection.Input;
					_PRINT_EXCEL.Value= PRINT_EXCEL;
					_PRINT_EXCEL_RECORD = _cmdCommand.Parameters.Add("P_PRINT_EXCEL_RECORD",MySqlDbType.Int32);
					_PRINT_EXCEL_RECORD.Direction = ParameterDirection.Input;
					_PRINT_EXCEL_RECORD.Value= PRINT_EXCEL_RECORD;
					_CHANGE_LABEL = _cmdCommand.Parameters.Add("P_CHANGE_LABEL",MySqlDbType.Int32);
					_CHANGE_LABEL.Direction = ParameterDirection.Input;
					_CHANGE_LABEL.Value= CHANGE_LABEL;
					_VIEW_REPORT = _cmdCommand.Parameters.Add("P_VIEW_REPORT",MySqlDbType.Int32);
					_VIEW_REPORT.Direction = ParameterDirection.Input;
					_VIEW_REPORT.Value= VIEW_REPORT;
					_DOWNLOAD_REPORT = _cmdCommand.Parameters.Add("P_DOWNLOAD_REPORT",MySqlDbType.Int32);
					_DOWNLOAD_REPORT.Direction = ParameterDirection.Input;
					_DOWNLOAD_REPORT.Value= DOWNLOAD_REPORT;
					_PRINT_REPORT = _cmdCommand.Parameters.Add("P_PRINT_REPORT",MySqlDbType.Int32);
					_PRINT_REPORT.Direction = ParameterDirection.Input;
					_PRINT_REPORT.Value= PRINT_REPORT;
					_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID",MySqlDbType.Int32);
					_CRG_COM_ID.Direction = ParameterDirection.Input;

					// Same null-to-DBNull mapping as Insert, so an update can set the company ID
					// to SQL NULL.
					_CRG_COM_ID.Value= CRG_COM_ID.HasValue ? (object)CRG_COM_ID : DBNull.Value;
					
					UtilitiesDAL.ProcessConnection(_conConnection);
					// No output parameter or row count is read, so a call that matches no row
					// returns just like one that succeeds.
					_cmdCommand.ExecuteNonQuery();
					
					_conConnection.Close();
				}
			}
		}
		catch(Exception Ex)
		{
			_conConnection.Close();
			_cmdCommand.Dispose();
			throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(Ex),Ex.InnerException);
		}
	}
	#endregion

	#region "DELETE"
  /// <summary>
	/// Use this when you want to delete a row from the Table USERS_REPORTS
	/// </summary>
	public string Delete(int ID)
	{
		_conConnection = new MySqlConnection();
		_cmdCommand = new MySqlCommand();
		try
		{
			using(_conConnection)
			{
				using(_cmdCommand)
				{
					_conConnection.ConnectionString = _ConnectionString;
					_cmdCommand.Connection = _conConnection;
					_cmdCommand.CommandType = CommandType.StoredProcedure;
					_cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_REPORTS_DELETE";
					
					_ID = _cmdCommand.Parameters.Add("P_ID",MySqlDbType.Int32);
					_ID.Direction = ParameterDirection.Input;
					_ID.Value= ID;
					
					// The procedure reports its outcome through P_ERR_MSG, and Delete returns that
					// text to the caller instead of a flag.
					_ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG",MySqlDbType.VarChar);
					_ERR_MSG.Direction = ParameterDirection.Output;
					_ERR_MSG.Value = null;
					// Size sets the buffer for the output string to 200 characters.
					_ERR_MSG.Size = 200;
					
					UtilitiesDAL.ProcessConnection(_conConnection);
					_cmdCommand.ExecuteNonQuery();
					// Read after execution, because output values are only available once the
					// procedure has run.
					string varResponse = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
					_conConnection.Close();
					return varResponse;
				}
			}
		}
		catch(Exception Ex)
		{
			_conConnection.Close();
			_cmdCommand.Dispose();
			throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(Ex),Ex.InnerException);
		}
	}
	#endregion

	#region "LOADALL"
	/// <summary>
	/// Use this method when you want to get all the values from the Table.
	/// </summary>
   public MySqlDataReader LoadAll(int COM_ID)
	{
		try 
		{
			// No using blocks here, because the connection must stay open after return for the
			// caller to read from the reader.
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand();
			_conConnection.ConnectionString = _ConnectionString;
			_cmdCommand.Connection = _conConnection;
			_cmdCommand.CommandType = CommandType.StoredProcedure;
			_cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_REPORTS_LOAD_All";
			
			_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID",MySqlDbType.Int32);
			_CRG_COM_ID.Direction = ParameterDirection.Input;
			_CRG_COM_ID.Value = COM_ID;
			
			UtilitiesDAL.ProcessConnection(_conConnection);
			// CloseConnection ties the connection's lifetime to the reader. The caller owns the
			// returned reader, and closing it is what closes the connection.
			_dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
			return _dtrDataReader;
		}
		catch(Exception Ex)
		{
			_conConnection.Close();
			_conConnection.Dispose();
			if (_dtrDataReader != null)
			{
				_dtrDataReader.Close();
				_dtrDataReader.Dispose();
			}
			// Unlike the other methods, this path does not call WriteErrorLog and keeps only the
			// message, dropping the original exception and its inner one.
			throw new Exception(Ex.Message);
		}
	}
	#endregion
	
	#region "LOAD"
  /// <summary>
	/// Use this method when you want to get only one value from the Table.
	/// </summary>
	public void Load(
		ref int ID,
		ref string USERNAME,
		ref string CAM_RPT_CODE,
		ref int PRINT_PDF,
		ref int PRINT_WORD,
		ref int PRINT_RTF,
		ref int PRINT_EXCEL,
		ref int PRINT_EXCEL_RECORD,
		ref int CHANGE_LABEL,
		ref int VIEW_REPORT,
		ref int DOWNLOAD_REPORT,
		ref int PRINT_REPORT,
		ref int? CRG_COM_ID)
	{
		_conConnection = new MySqlConnection();
		_cmdCommand = new MySqlCommand();
		try
		{
			using(_conConnection)
			{
				using(_cmdCommand)
				{
					_conConnection.ConnectionString = _ConnectionString;
					_cmdCommand.Connection = _conConnection;
					_cmdCommand.CommandType = CommandType.StoredProcedure;
					_cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_REPORTS_LOAD";
					
					// The lookup key is USERNAME, CAM_RPT_CODE and CRG_COM_ID taken from the ref
					// arguments; ID is not sent and is only written back.
					_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME",MySqlDbType.VarChar);
					_USERNAME.Direction = ParameterDirection.Input;
					_USERNAME.Value= USERNAME;
					_CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE",MySqlDbType.VarChar);
					_CAM_RPT_CODE.Direction = ParameterDirection.Input;
					_CAM_RPT_CODE.Value= CAM_RPT_CODE;
					_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID",MySqlDbType.VarChar);
					_CRG_COM_ID.Direction = ParameterDirection.Input;
					_CRG_COM_ID.Value= CRG_COM_ID;

					UtilitiesDAL.ProcessConnection(_conConnection);
					_dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
					// When no row matches, every ref argument keeps the value the caller passed
					// in. When several rows match, only the first is copied.
					if(_dtrDataReader.HasRows)
					{
						_dtrDataReader.Read();
						// Convert.ToInt32 throws on a DBNull value, so these integer columns must
						// come back non-null or the catch block rethrows.
						ID = Convert.ToInt32(_dtrDataReader["ID"]);
						USERNAME = Convert.ToString(_dtrDataReader["USERNAME"]);
						CAM_RPT_CODE = Convert.ToString(_dtrDataReader["CAM_RPT_CODE"]);
						PRINT_PDF = Convert.ToInt32(_dtrDataReader["PRINT_PDF"]);
						PRINT_WORD = Convert.ToInt32(_dtrDataReader["PRINT_WORD"]);
						PRINT_RTF = Convert.ToInt32(_dtrDataReader["PRINT_RTF"]);
						PRINT_EXCEL = Convert.ToInt32(_dtrDataReader["PRINT_EXCEL"]);
						PRINT_EXCEL_RECORD = Convert.ToInt32(_dtrDataReader["PRINT_EXCEL_RECORD"]);
						CHANGE_LABEL = Convert.ToInt32(_dtrDataReader["CHANGE_LABEL"]);
						VIEW_REPORT = Convert.ToInt32(_dtrDataReader["VIEW_REPORT"]);
						DOWNLOAD_REPORT = Convert.ToInt32(_dtrDataReader["DOWNLOAD_REPORT"]);
						PRINT_REPORT = Convert.ToInt32(_dtrDataReader["PRINT_REPORT"]);
						// Only the company ID is checked for DBNull, which maps a NULL column to a
						// null int? instead of throwing.
						if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
						{
							CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
						}
						else
						{
							CRG_COM_ID = null;
						}
						
					}

					// Closing the reader also closes the connection because of
					// CommandBehavior.CloseConnection, so the following Close and Dispose calls
					// find it already closed.
					_dtrDataReader.Close();
					_dtrDataReader.Dispose();
					_conConnection.Close();
					_conConnection.Dispose();
				}
			}
		}
		catch(Exception Ex)
		{
			_conConnection.Close();
			_cmdCommand.Dispose();
			throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(Ex),Ex.InnerException);
		}
	}
	#endregion
	
	#region "FILL"

  ///<summary>
	///This method can be used when you want to fill a combobox or a listbox.
	///</summary>
	public DataSet ActionSearchBy(string USERNAME,string CAM_RPT_CODE,bool IS_AUTHORISED,int COM_ID)
	{
		_conConnection = new MySqlConnection();
		_cmdCommand = new MySqlCommand();
		try
		{
			using(_conConnection)
			{
				using(_cmdCommand)
				{
					DataSet dstData = new DataSet();
					_dataAdapter = new MySqlDataAdapter();
					_conConnection.ConnectionString = _ConnectionString;
					_cmdCommand.Connection = _conConnection;
					_cmdCommand.CommandType = CommandType.StoredProcedure;
					
					_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_REPORTS_BY_SEARCH";
					_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME",MySqlDbType.VarChar);
					_USERNAME.Direction = ParameterDirection.Input;
					_USERNAME.Value = USERNAME;

					_CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE",MySqlDbType.VarChar);
					_CAM_RPT_CODE.Direction = ParameterDirection.Input;
					_CAM_RPT_CODE.Value = CAM_RPT_CODE;
					MySqlParameter _IS_AUTHORISED = _cmdCommand.Parameters.Add("P_IS_AUTHORISED",MySqlDbType.Int32);
					_IS_AUTHORISED.Direction = ParameterDirection.Input;
					// The bool is sent as an Int32, so true becomes 1 and false becomes 0.
					_IS_AUTHORISED.Value = Convert.ToInt32(IS_AUTHORISED);
					
					_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID",MySqlDbType.Int32);
					_CRG_COM_ID.Direction = ParameterDirection.Input;
					_CRG_COM_ID.Value = COM_ID;
					UtilitiesDAL.ProcessConnection(_conConnection);
					_dataAdapter.SelectCommand = _cmdCommand;
					// Fill runs the select command and stores the rows in a table named
					// "CSR_USERS", which callers reach through dstData.Tables["CSR_USERS"]. The
					// DataSet stays usable after the connection is closed and disposed.
					_dataAdapter.Fill(dstData,"CSR_USERS");
					_conConnection.Close();
					return dstData;
				}
			}
		}
		catch(Exception Ex)
		{
			_conConnection.Close();
			_cmdCommand.Dispose();
			throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(Ex),Ex.InnerException);
		}
	}
	#endregion

 }
}

#endregion - USERS_REPORTS_DALMySQL.cs Created 16/11/2016 2:52:51 PM -END:USERS_REPORTS_DALMySQL.cs
