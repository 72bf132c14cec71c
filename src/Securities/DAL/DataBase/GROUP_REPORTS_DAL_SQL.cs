/*
 * Runs stored procedures on SQL Server to search, list, load, insert, update and delete rows that
 * tie a group to a report code. Every public method follows the same path: it builds a new
 * connection and command, stores them in the instance fields, binds input parameters, opens the
 * connection, runs the procedure and then closes it. Each call replaces the connection, command,
 * reader, adapter and parameter objects held in the fields, so those fields only reflect the most
 * recent call. Nullable integers, and in the search methods empty report codes, are sent as
 * DBNull.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
 namespace Securities.DAL.DataBase {
#region  GROUP_REPORTS_DAL_SQL Class
 public class GROUP_REPORTS_DAL_SQL {
#region  Fields 
 /// <summary>
 /// Each parameter field holds the parameter most recently added by whichever method ran last; no
 /// method reads a parameter field set by another method.
 /// </summary>
 private System.Data.SqlClient.SqlParameter _CAM_RMU_ID;
 private System.Data.SqlClient.SqlParameter _USERNAME;
 private System.Data.SqlClient.SqlConnection _conConnection;
 private System.Data.SqlClient.SqlCommand _cmdCommand;
 private System.Data.SqlClient.SqlDataReader _dtrDataReader;
 private System.Data.SqlClient.SqlDataAdapter _dataAdapter;
 private System.Data.SqlClient.SqlParameter _ID;
 private System.Data.SqlClient.SqlParameter _CSR_GRP_ID;
 private System.Data.SqlClient.SqlParameter _CAM_TEMPLATE_ID;
 private System.Data.SqlClient.SqlParameter _CAM_RPT_CODE;
 private System.Data.SqlClient.SqlParameter _CRG_COM_ID;
#endregion
 /// <summary>
 /// Read once, when the instance is created, from the shared utilities setting; every method
 /// assigns this string to its new connection.
 /// </summary>
 private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.SQLConnectionString;

#region  Constructors & Destructors 
 public GROUP_REPORTS_DAL_SQL() {
}
#endregion

#region  Methods 
 
	/// <summary>
	/// With four arguments this overload is chosen. Any null integer, or a null or empty report
	/// code, is sent as DBNull. The returned DataSet holds one table named "GROUP_REPORTS".
	/// </summary>
	public DataSet LoadBySearch(int? intGroupID, string strReportCode, int? intReportMenuID, int? CRG_COM_ID) {
		DataSet dsDataSet = new DataSet();
		_conConnection= new System.Data.SqlClient.SqlConnection();
		_cmdCommand= new System.Data.SqlClient.SqlCommand();
		_dataAdapter = new  System.Data.SqlClient.SqlDataAdapter();
		_conConnection.ConnectionString = _ConnectionString;
		_cmdCommand.Connection = _conConnection;
		_cmdCommand.CommandType = CommandType.StoredProcedure;
		_cmdCommand.CommandText = "CSR_GROUP_REPORTS_BySearch";
		_CSR_GRP_ID = _cmdCommand.Parameters.Add("@CSR_GRP_ID", SqlDbType.Int);
		_CSR_GRP_ID.Direction = ParameterDirection.Input;
		if (intGroupID != null) {
			_CSR_GRP_ID.Value = intGroupID;
		}
		else {
			_CSR_GRP_ID.Value = System.DBNull.Value;
		}
		_CAM_RPT_CODE = _cmdCommand.Parameters.Add("@CAM_RPT_CODE", SqlDbType.NVarChar);
		_CAM_RPT_CODE.Direction = ParameterDirection.Input;
		// Both branches are cast to object so the conditional has one result type; for example, ""
		// and null both become DBNull.
		_CAM_RPT_CODE.Value = string.IsNullOrEmpty(strReportCode) ? (object)System.DBNull.Value : (object)strReportCode;
		_CAM_RMU_ID = _cmdCommand.Parameters.Add("@CAM_RMU_ID", SqlDbType.Int);
		_CAM_RMU_ID.Direction = ParameterDirection.Input;
		if (intReportMenuID != null) {
			_CAM_RMU_ID.Value = intReportMenuID;
		}
		else {
			_CAM_RMU_ID.Value = System.DBNull.Value;
		}
		_CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
		_CRG_COM_ID.Direction = ParameterDirection.Input;
		if (CRG_COM_ID != null) {
			_CRG_COM_ID.Value = CRG_COM_ID;
		}
		else {
			_CRG_COM_ID.Value = System.DBNull.Value;
		}
        // The connection is opened before Fill, and Fill leaves it in the state it found it, so
        // the explicit Close below is what releases it.
        _conConnection.Open();
        _dataAdapter.SelectCommand = _cmdCommand;
        _dataAdapter.Fill(dsDataSet, "GROUP_REPORTS");
		_conConnection.Close();
		return dsDataSet;
	}

    public DataSet LoadBySearch(int? intTemplateID, string strReportCode, int? intReportMenuID)
    {
        DataSet dsDataSet = new DataSet();
        _conConnection = new System.Data.SqlClient.SqlConnection();
        _cmdCommand = new System.Data.SqlClient.SqlCommand();
        _dataAdapter = new System.Data.SqlClient.SqlDataAdapter();
        _conConnection.ConnectionString = _ConnectionString;
        _cmdCommand.Connection = _conConnection;
        _cmdCommand.CommandType = CommandType.StoredProcedure;
        _cmdCommand.CommandText = "CSR_GROUP_REPORTS_BySearch";
        _CAM_TEMPLATE_ID = _cmdCommand.Parameters.Add("@CAM_TEMPLATE_ID", SqlDbType.Int);
        _CAM_TEMPLATE_ID.Direction = ParameterDirection.Input;
        if (intTemplateID != null)
        {
            _CAM_TEMPLATE_ID.Value = intTemplateID;
        }
        else
        {
            _CAM_TEMPLATE_ID.Value = System.DBNull.Value;
        }
        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("@CAM_RPT_CODE", SqlDbType.VarChar);
        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
        _CAM_RPT_CODE.Value = string.IsNullOrEmpty(strReportCode) ? (object)System.DBNull.Value : (object)strReportCode;
        _CAM_RMU_ID = _cmdCommand.Parameters.Add("@CAM_RMU_ID", SqlDbType.Int);
        _CAM_RMU_ID.Direction = ParameterDirection.Input;
        if (intReportMenuID != null)
        {
            _CAM_RMU_ID.Value = intReportMenuID;
        }
        else
        {
            _CAM_RMU_ID.Value = System.DBNull.Value;
        }
        _conConnection.Open();
        _dataAdapter.SelectCommand = _cmdCommand;
        _dataAdapter.Fill(dsDataSet, "GROUP_REPORTS");
        _conConnection.Close();
        return dsDataSet;
    }
	/// <summary>
	/// Runs GetUserReports with one user name; a null or empty name is sent as DBNull. The result
	/// table is also named "GROUP_REPORTS", so callers read it the same way as the search results.
	/// </summary>
	public DataSet LoadUserReports(string strUserName) {
		DataSet dsDataSet = new DataSet();
		_conConnection= new System.Data.SqlClient.SqlConnection();
		_cmdCommand= new System.Data.SqlClient.SqlCommand();
		_dataAdapter = new  System.Data.SqlClient.SqlDataAdapter();
		_conConnection.ConnectionString = _ConnectionString;
		_cmdCommand.Connection = _conConnection;
		_cmdCommand.CommandType = CommandType.StoredProcedure;
		_cmdCommand.CommandText = "GetUserReports";
        _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", SqlDbType.NVarChar);
		_USERNAME.Direction = ParameterDirection.Input;
		_USERNAME.Value = string.IsNullOrEmpty(strUserName) ? (object)System.DBNull.Value : (object)strUserName;
        _conConnection.Open();
        _dataAdapter.SelectCommand = _cmdCommand;
        _dataAdapter.Fill(dsDataSet, "GROUP_REPORTS");
		_conConnection.Close();
		return dsDataSet;
	}
	
	/// <summary>
	/// Removes the row with the given ID; the affected row count returned by ExecuteNonQuery is
	/// discarded.
	/// </summary>
	public void Delete(int ID) {
		_conConnection= new System.Data.SqlClient.SqlConnection();
		_cmdCommand= new System.Data.SqlClient.SqlCommand();
		_conConnection.ConnectionString = _ConnectionString;
		_cmdCommand.Connection = _conConnection;
		_cmdCommand.CommandType = CommandType.StoredProcedure;
		_cmdCommand.CommandText = "CSR_GROUP_REPORTS_Delete";
		_ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
		_ID.Direction = ParameterDirection.Input;
		_ID.Value = ID;
		_conConnection.Open();
		_cmdCommand.ExecuteNonQuery();
		_conConnection.Close();
	}
	
	/// <summary>
	/// The result is the first column of the first row the procedure returns, converted with
	/// Convert.ToInt32; if no row comes back, ExecuteScalar yields null, which converts to 0.
	/// </summary>
	public int Insert(int ID, int CSR_GRP_ID, string CAM_RPT_CODE, int? CRG_COM_ID) {
		_conConnection= new System.Data.SqlClient.SqlConnection();
		_cmdCommand= new System.Data.SqlClient.SqlCommand();
		_conConnection.ConnectionString = _ConnectionString;
		_cmdCommand.Connection = _conConnection;
		_cmdCommand.CommandType = CommandType.StoredProcedure;
		_cmdCommand.CommandText = "CSR_GROUP_REPORTS_INSERT";
		_CSR_GRP_ID = _cmdCommand.Parameters.Add("@CSR_GRP_ID", SqlDbType.Int);
		_CSR_GRP_ID.Direction = ParameterDirection.Input;
		_CSR_GRP_ID.Value = CSR_GRP_ID;
        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("@CAM_RPT_CODE", SqlDbType.NVarChar);
		_CAM_RPT_CODE.Direction = ParameterDirection.Input;
		// The report code is bound exactly as given; unlike the search methods, an empty string is
		// not turned into DBNull.
		_CAM_RPT_CODE.Value = CAM_RPT_CODE;
		_CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
		_CRG_COM_ID.Direction = ParameterDirection.Input;
		if (CRG_COM_ID != null) {
			_CRG_COM_ID.Value = CRG_COM_ID;
		}
		else {
			_CRG_COM_ID.Value = System.DBNull.Value;
		}
		_conConnection.Open();
		int functionReturnValue = Convert.ToInt32(_cmdCommand.ExecuteScalar());
		_conConnection.Close();
		return functionReturnValue;
	}
	
	/// <summary>
	/// Fills the ref arguments from the first row returned for the given ID. If no row comes back,
	/// every argument keeps the value it was passed in with.
	/// </summary>
	public void Load(ref int ID, ref int CSR_GRP_ID, ref string CAM_RPT_CODE, ref int? CRG_COM_ID) {
		_conConnection= new System.Data.SqlClient.SqlConnection();
		_cmdCommand= new System.Data.SqlClient.SqlCommand();
		_conConnection.ConnectionString = _ConnectionString;
		_cmdCommand.Connection = _conConnection;
		_cmdCommand.CommandType = CommandType.StoredProcedure;
		_cmdCommand.CommandText = "CSR_GROUP_REPORTS_Load";
		_ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
		_ID.Direction = ParameterDirection.Input;
		_ID.Value = ID;
		_conConnection.Open();
		// CloseConnection makes closing the reader also close the connection, so the later Close
		// on the connection finds it already closed.
		_dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
		if (_dtrDataReader.HasRows) {
			_dtrDataReader.Read();
			// Convert.ToInt32 throws on DBNull, so ID and CSR_GRP_ID must be non-null in the
			// result; Convert.ToString turns a DBNull code into an empty string.
			ID = Convert.ToInt32(_dtrDataReader["ID"]);
			CSR_GRP_ID = Convert.ToInt32(_dtrDataReader["CSR_GRP_ID"]);
			CAM_RPT_CODE = Convert.ToString(_dtrDataReader["CAM_RPT_CODE"]);
			// Only CRG_COM_ID is checked for DBNull, which maps to a null int? rather than
			// throwing.
			if (_dtrDataReader["CRG_COM_ID"] != System.DBNull.Value) {
				 CRG_COM_ID = (System.Int32?) Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
			}
			else {
			CRG_COM_ID = null;
			}
		}
		_dtrDataReader.Close();
		_conConnection.Close();
	}
	
	/// <summary>
	/// Returns an open reader over all rows. The caller owns it and must close it; because of
	/// CloseConnection, that also closes the connection this method opened.
	/// </summary>
	public SqlDataReader LoadAll() {
	try {
		_conConnection= new System.Data.SqlClient.SqlConnection();
		_cmdCommand= new System.Data.SqlClient.SqlCommand();
		_conConnection.ConnectionString = _ConnectionString;
		_cmdCommand.Connection = _conConnection;
		_cmdCommand.CommandType = CommandType.StoredProcedure;
		_cmdCommand.CommandText = "CSR_GROUP_REPORTS_Load_All";
		_conConnection.Open();
		_dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
		return (_dtrDataReader);
	}
	catch (Exception exc) {
		// The connection and command are disposed only when the connection got as far as opening.
		if (_conConnection.State == ConnectionState.Open) {
			_conConnection.Close();
			_conConnection.Dispose();
			_cmdCommand.Dispose();
		}
		if (_dtrDataReader != null) {
			_dtrDataReader.Close();
			_dtrDataReader.Dispose();
		}
		// The caller receives a plain Exception carrying the original message and the original's
		// inner exception.
		throw new Exception(exc.Message, exc.InnerException);
	}
	}
	
	/// <summary>
	/// Overwrites the group, report code and CRG_COM_ID of the row matching ID; a null CRG_COM_ID
	/// is stored as DBNull.
	/// </summary>
	public void Update(int ID, int CSR_GRP_ID, string CAM_RPT_CODE, int? CRG_COM_ID) {
		_conConnection= new System.Data.SqlClient.SqlConnection();
		_cmdCommand= new System.Data.SqlClient.SqlCommand();
		_conConnection.ConnectionString = _ConnectionString;
		_cmdCommand.Connection = _conConnection;
		_cmdCommand.CommandType = CommandType.StoredProcedure;
		_cmdCommand.CommandText = "CSR_GROUP_REPORTS_Update";
		_ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
		_ID.Direction = ParameterDirection.Input;
		_ID.Value = ID;
		_CSR_GRP_ID = _cmdCommand.Parameters.Add("@CSR_GRP_ID", SqlDbType.Int);
		_CSR_GRP_ID.Direction = ParameterDirection.Input;
		_CSR_GRP_ID.Value = CSR_GRP_ID;
        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("@CAM_RPT_CODE", SqlDbType.NVarChar);
		_CAM_RPT_CODE.Direction = ParameterDirection.Input;
		_CAM_RPT_CODE.Value = CAM_RPT_CODE;
		_CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
		_CRG_COM_ID.Direction = ParameterDirection.Input;
		if (CRG_COM_ID != null) {
			_CRG_COM_ID.Value = CRG_COM_ID;
		}
		else {
			_CRG_COM_ID.Value = System.DBNull.Value;
		}
		_conConnection.Open();
		_cmdCommand.ExecuteNonQuery();
		_conConnection.Close();
	}
#endregion
}
#endregion
 }
