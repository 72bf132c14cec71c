using System;
using System.Data;
using System.Data.SqlClient;
using JalvoTro.DAL;

namespace Organizations.DAL.DataBase
{
	/// <summary>
	/// This class is intended to manage all functions related to CRG_COUNTRIES table using Microsoft SQL.
	/// </summary>
	internal class COUNTRIES_DAL_SQL
	{
        #region Data Member
        /// <summary>
        /// The connection string is read once when the instance is created. Every method builds a
        /// new SqlConnection from it.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.SQLConnectionString;
        private SqlConnection _conConnection;
        private SqlCommand _cmdCommand;
        private SqlDataReader _dtrDataReader;
        /// <summary>
        /// The command, reader and connection fields are replaced on every call. One instance must
        /// not be used by two callers at once, or one call's objects overwrite the other's.
        /// </summary>
        private SqlDataAdapter _dataAdapter;

        //---------------------------- Start the variables to determine the parameters needed for stored procedures -------------
        // These variables represent the parameters that are needed in stored procedure
        private SqlParameter _COUNTRY_NO;    
        private SqlParameter _CODE;    
        private SqlParameter _NAME;    
        private SqlParameter _NAME2;    
        private SqlParameter _NATIONALITY;    
        private SqlParameter _NATIONALITY2;    
        private SqlParameter _PHONE_CODE;    
        private SqlParameter _CRG_CUR_CODE;    
        private SqlParameter _ID;    
        //---------------------------- ENDs the variables to determine the parameters needed for stored procedures -------------- 

        #endregion

        #region  LoadBySearch
        /// <summary>
		/// LoadBySearch
		/// Functionality: By this Method you can Fill the DataSet from the Stored Procedure.
		/// </summary>
		/// <Param name="?">strCode</Param>
		/// <Param name="?">strName</Param>
		/// <Param name="?">iCountryNo</Param>
		public DataSet LoadBySearch(string strCode, string strName, int? iCountryNo)
		{
			// The adapter would open and close the connection by itself. Opening it here first
			// means the adapter leaves it open, so the explicit Close below is the one that ends
			// it. If Fill throws, the connection stays open.
			DataSet myDS = new DataSet();
			_conConnection = new SqlConnection();
			_cmdCommand = new SqlCommand();
			_dataAdapter = new SqlDataAdapter();
			_conConnection.ConnectionString = _ConnectionString;
			_cmdCommand.Connection = _conConnection;
			_cmdCommand.CommandType = CommandType.StoredProcedure;
			// The procedure is named for companies although the DataSet table is CRG_COUNTRIES.
			// The columns returned depend entirely on this procedure.
			_cmdCommand.CommandText = "GetCompanyBySearch";
			_CODE = _cmdCommand.Parameters.Add("@CODE",SqlDbType.NVarChar);
			_CODE.Direction = ParameterDirection.Input;
            // An empty or null search value is sent as DBNull. This presumably lets the procedure
            // treat that criterion as absent, so an empty string and null behave the same here.
            _CODE.Value = String.IsNullOrEmpty(strCode) ? Convert.DBNull : strCode;
			_NAME = _cmdCommand.Parameters.Add("@NAME",SqlDbType.NVarChar);
			_NAME.Direction = ParameterDirection.Input;
            _NAME.Value = String.IsNullOrEmpty(strName) ? Convert.DBNull : strName;
			_COUNTRY_NO = _cmdCommand.Parameters.Add("@COUNTRY_NO",SqlDbType.Int);
			_COUNTRY_NO.Direction = ParameterDirection.Input;
            // The nullable int is boxed only when it has a value. Otherwise DBNull is sent so the
            // procedure receives SQL NULL.
            _COUNTRY_NO.Value = iCountryNo.HasValue ? (object)iCountryNo : Convert.DBNull;
			_conConnection.Open();
			_dataAdapter.SelectCommand = _cmdCommand;
			// The result is placed in a DataTable named CRG_COUNTRIES inside the returned DataSet.
			// Callers read the rows by that table name.
			_dataAdapter.Fill(myDS,"CRG_COUNTRIES");
			_conConnection.Close();
			return myDS;
		}
		#endregion
		#region (Delete)
		/// <summary>
		/// Delete
		/// Functionality : This Method Accpt [CODE] as Parameter
		/// delete the Record from Table CRG_COUNTRIES that Match With 
		/// [CODE].
		/// </summary>
		/// <Param name="?">CODE</Param>
		public string Delete(string CODE)
		{
            string ResultMessage = string.Empty;
			try
			{
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
				_cmdCommand.CommandText = "CRG_COUNTRIES_Delete";
				_CODE = _cmdCommand.Parameters.Add("@CODE",SqlDbType.NVarChar);
				_CODE.Direction = ParameterDirection.Input;
				_CODE.Value = CODE;
				_conConnection.Open();
				// Unlike Insert, nothing is read back, so the number of rows affected (possibly
				// zero when the code is unknown) is not checked.
				_cmdCommand.ExecuteNonQuery();
				_conConnection.Close();
			}

			catch(SqlException err)
			{
				// SQL Server error 547 is a constraint conflict, such as a foreign key from
				// another table still pointing at this country. Only that case is turned into a
				// message key for the caller; any other SqlException is rethrown.
				if ((err.Number == UtilitiesDAL.ForeignKeyErrorNumber))
                    ResultMessage = "ErrMsgCannotDeleteFromTable" + UtilitiesDAL.TableName.CRG_COUNTRIES.ToString();
				else
					throw err;
			}
			finally
			{
				_conConnection.Close();
			}
            // An empty string means the delete ran without a constraint conflict. A non-empty
            // value is a resource key built from a fixed prefix plus the table name, not text
            // ready to show.
            return ResultMessage;
		}
		#endregion
		#region (Insert)
		/// <summary>
		/// Insert
		/// Functionality : 
		/// This Method Accpt all Fields in Table CRG_COUNTRIES as Parameters 
		/// Except the Field that Marked as [Identity] to insert this 
		/// record into CRG_COUNTRIES Table. After Insert Record 
		/// this Method return new ID.
		/// </summary>
		/// <Param name="?">COUNTRY_NO</Param>
		/// <Param name="?">CODE</Param>
		/// <Param name="?">NAME</Param>
		/// <Param name="?">NAME2</Param>
		/// <Param name="?">NATIONALITY</Param>
		/// <Param name="?">NATIONALITY2</Param>
		/// <Param name="?">PHONE_CODE</Param>
		/// <Param name="?">CRG_CUR_CODE</Param>
		/// <Param name="?">ID</Param>
		public string Insert(int? COUNTRY_NO ,string CODE ,string NAME ,string NAME2 ,string NATIONALITY ,string NATIONALITY2 ,int PHONE_CODE ,string CRG_CUR_CODE ,out int? ID )
		{
			_conConnection = new SqlConnection();
			_cmdCommand = new SqlCommand();
			_conConnection.ConnectionString = _ConnectionString;
			_cmdCommand.Connection = _conConnection;
			_cmdCommand.CommandType = CommandType.StoredProcedure;
			_cmdCommand.CommandText = "CRG_COUNTRIES_INSERT";
			_COUNTRY_NO = _cmdCommand.Parameters.Add("@COUNTRY_NO",SqlDbType.Int);
			_COUNTRY_NO.Direction = ParameterDirection.Input;
            // A null COUNTRY_NO is sent as SQL NULL. Whether the procedure accepts that is decided
            // in the database.
            _COUNTRY_NO.Value = COUNTRY_NO.HasValue ? (object)(COUNTRY_NO.Value) : System.DBNull.Value;
			_CODE = _cmdCommand.Parameters.Add("@CODE",SqlDbType.NVarChar);
			_CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE;
			_NAME = _cmdCommand.Parameters.Add("@NAME",SqlDbType.NVarChar);
			_NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;
			_NAME2 = _cmdCommand.Parameters.Add("@NAME2",SqlDbType.NVarChar);
			_NAME2.Direction = ParameterDirection.Input;
            // Only null becomes SQL NULL. An empty string is sent as an empty string, so "" and
            // null are stored differently.
            _NAME2.Value = (NAME2 == null) ? System.DBNull.Value : (object)(NAME2);
			_NATIONALITY = _cmdCommand.Parameters.Add("@NATIONALITY",SqlDbType.NVarChar);
			_NATIONALITY.Direction = ParameterDirection.Input;
            _NATIONALITY.Value = NATIONALITY;
			_NATIONALITY2 = _cmdCommand.Parameters.Add("@NATIONALITY2",SqlDbType.NVarChar);
			_NATIONALITY2.Direction = ParameterDirection.Input;
            _NATIONALITY2.Value = (NATIONALITY2 == null) ? System.DBNull.Value : (object)(NATIONALITY2);
			_PHONE_CODE = _cmdCommand.Parameters.Add("@PHONE_CODE",SqlDbType.Int);
			_PHONE_CODE.Direction = ParameterDirection.Input;
            _PHONE_CODE.Value = PHONE_CODE;
			_CRG_CUR_CODE = _cmdCommand.Parameters.Add("@CRG_CUR_CODE",SqlDbType.NVarChar);
			_CRG_CUR_CODE.Direction = ParameterDirection.Input;
            _CRG_CUR_CODE.Value = CRG_CUR_CODE;

			_conConnection.Open();
			// ExecuteScalar returns the first column of the first row the procedure selects, which
			// is taken as the new record's ID. A DBNull result converts to 0 through
			// Convert.ToInt32, and a null result (no rows selected) also gives 0, not a null ID.
			ID = Convert.ToInt32( _cmdCommand.ExecuteScalar());
			_conConnection.Close();

            // @CODE is an input parameter, so this returns the CODE value that was passed in,
            // converted to a string. A null CODE would throw here.
            return _cmdCommand.Parameters["@CODE"].Value.ToString();
		}
		#endregion
		#region (Load)
		/// <summary>
		/// Load
		/// Functionality :  Load Record of Stored procedure CRG_COUNTRIES_Load.
		/// </summary>
		/// <Param name="?">CODE</Param>
		/// <Param name="?">COUNTRY_NO</Param>
		/// <Param name="?">NAME</Param>
		/// <Param name="?">NAME2</Param>
		/// <Param name="?">NATIONALITY</Param>
		/// <Param name="?">NATIONALITY2</Param>
		/// <Param name="?">PHONE_CODE</Param>
		/// <Param name="?">CRG_CUR_CODE</Param>
		/// <Param name="?">ID</Param>
		public void Load(ref int? COUNTRY_NO,ref string CODE,ref string NAME,ref string NAME2,ref string NATIONALITY,ref string NATIONALITY2,ref int PHONE_CODE,ref string CRG_CUR_CODE,ref int? ID)
		{

			_conConnection = new SqlConnection();
			_cmdCommand = new SqlCommand();
			_conConnection.ConnectionString = _ConnectionString;
			_cmdCommand.Connection = _conConnection;
			_cmdCommand.CommandType = CommandType.StoredProcedure;
			_cmdCommand.CommandText = "CRG_COUNTRIES_Load";
			_CODE = _cmdCommand.Parameters.Add("@CODE",SqlDbType.NVarChar);
			_CODE.Direction = ParameterDirection.Input;
			_CODE.Value = CODE;
			_conConnection.Open();  
			_dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
			// If no row matches, the ref arguments are left exactly as the caller passed them. The
			// caller cannot tell "not found" from a match by looking at the outputs alone.
			if (_dtrDataReader.HasRows)
			{
				_dtrDataReader.Read();
                COUNTRY_NO = (_dtrDataReader["COUNTRY_NO"] != System.DBNull.Value) ? (int?)Convert.ToInt32(_dtrDataReader["COUNTRY_NO"]) : (int?)null;
                CODE = Convert.ToString(_dtrDataReader["CODE"]);
                NAME = Convert.ToString(_dtrDataReader["NAME"]);
                // A NULL NAME2 comes back as an empty string, not null. Passing that value back
                // into Insert or Update would store an empty string instead of NULL, because only
                // null becomes DBNull there.
                NAME2 = (_dtrDataReader["NAME2"] != System.DBNull.Value) ? (_dtrDataReader["NAME2"]).ToString() : "";
                NATIONALITY = Convert.ToString(_dtrDataReader["NATIONALITY"]);
                NATIONALITY2 = (_dtrDataReader["NATIONALITY2"] != System.DBNull.Value) ? (_dtrDataReader["NATIONALITY2"]).ToString() : "";
                // Convert.ToInt32 throws on DBNull, so a row with a NULL PHONE_CODE makes Load
                // fail.
                PHONE_CODE = Convert.ToInt32(_dtrDataReader["PHONE_CODE"]);
                CRG_CUR_CODE = Convert.ToString(_dtrDataReader["CRG_CUR_CODE"]);
                ID = (_dtrDataReader["ID"] != System.DBNull.Value) ? (int?)Convert.ToInt32(_dtrDataReader["ID"]) : (int?)null;
			}
			// Closing the reader also closes the connection, because of CloseConnection. The extra
			// Close is harmless. Neither line runs if reading throws, so the connection is left
			// open in that case.
			_dtrDataReader.Close();
			_conConnection.Close();
		}
		#endregion
		#region (Load By ID)
		/// <summary>
		/// Load By ID
		/// Functionality :  Load Record of Stored procedure CRG_COUNTRIES_Load By ID.
		/// </summary>
		/// <Param name="?">COUNTRY_NO</Param>
		/// <Param name="?">CODE</Param>
		/// <Param name="?">NAME</Param>
		/// <Param name="?">NAME2</Param>
		/// <Param name="?">NATIONALITY</Param>
		/// <Param name="?">NATIONALITY2</Param>
		/// <Param name="?">PHONE_CODE</Param>
		/// <Param name="?">CRG_CUR_CODE</Param>
		/// <Param name="?">ID</Param>
		public void LoadByID(ref int? COUNTRY_NO,ref string CODE,ref string NAME,ref string NAME2,ref string NATIONALITY,ref string NATIONALITY2,ref int PHONE_CODE,ref string CRG_CUR_CODE,ref int? ID)
		{

			_conConnection = new SqlConnection();
			_cmdCommand = new SqlCommand();
			_conConnection.ConnectionString = _ConnectionString;
			_cmdCommand.Connection = _conConnection;
			_cmdCommand.CommandType = CommandType.StoredProcedure;
			_cmdCommand.CommandText = "CRG_COUNTRIES_LOAD_BY_ID";
			// The @ID parameter is stored in the _CODE field, which only holds a reference to it.
			// Within this method _CODE refers to the integer ID parameter, not to a code.
			_CODE = _cmdCommand.Parameters.Add("@ID",SqlDbType.Int);
			_CODE.Direction = ParameterDirection.Input;
			// ID must have a value. ID.Value throws InvalidOperationException when it is null,
			// before any database work is done.
			_CODE.Value = ID.Value;
			_conConnection.Open();  
			_dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
			if (_dtrDataReader.HasRows)
			{
				_dtrDataReader.Read();
                COUNTRY_NO = (_dtrDataReader["COUNTRY_NO"] != System.DBNull.Value) ? (int?)Convert.ToInt32(_dtrDataReader["COUNTRY_NO"]) : (int?)null;
                CODE = Convert.ToString(_dtrDataReader["CODE"]);
                NAME = Convert.ToString(_dtrDataReader["NAME"]);
                NAME2 = (_dtrDataReader["NAME2"] != System.DBNull.Value) ? (_dtrDataReader["NAME2"]).ToString() : "";
                NATIONALITY = Convert.ToString(_dtrDataReader["NATIONALITY"]);
                NATIONALITY2 = (_dtrDataReader["NATIONALITY2"] != System.DBNull.Value) ? (_dtrDataReader["NATIONALITY2"]).ToString() : "";
                PHONE_CODE = Convert.ToInt32(_dtrDataReader["PHONE_CODE"]);
                CRG_CUR_CODE = Convert.ToString(_dtrDataReader["CRG_CUR_CODE"]);
                // ID is both the lookup key and an output. When a row matches, it is overwritten
                // with the ID read from that row.
                ID = (_dtrDataReader["ID"] != System.DBNull.Value) ? (int?)Convert.ToInt32(_dtrDataReader["ID"]) : (int?)null;
			}
			_dtrDataReader.Close();
			_conConnection.Close();
		}
		#endregion
		#region LoadAll
		/// <summary>
		/// LoadAll
		/// Functionality : 
		/// Load all records in table [CRG_COUNTRIES] in stored procedure[CRG_COUNTRIES_Load_All]
		/// You can modify the [CRG_COUNTRIES_Load_All] to filter or sort any all records.
		/// </summary>
		public SqlDataReader LoadAll()
		{
			try
			{
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
				_cmdCommand.CommandText = "CRG_COUNTRIES_Load_All";

				_conConnection.Open();
				// CommandBehavior.CloseConnection ties the connection's lifetime to the returned
				// reader. The caller owns the reader and must close or dispose it, or the
				// connection stays open.
				_dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
			}
			catch(System.Exception err)
			{
				// This cleanup runs only when opening or executing fails. On success nothing here
				// is closed, because the open connection is still needed by the reader handed
				// back.
				if ((_conConnection.State == ConnectionState.Open))
				{
					_conConnection.Close();
					_conConnection.Dispose();
					_cmdCommand.Dispose();
				}
				if (_dtrDataReader!= null )
				{					
					_dtrDataReader.Close();
					_dtrDataReader.Dispose();
				}
				// The new exception keeps the message and the inner exception of the original
				// error, but it is a plain System.Exception. Callers can no longer catch
				// SqlException or read its error number from this method.
				throw(new System.Exception(err.Message,err.InnerException));
			}
		}
        #endregion
		#region (Update)
		/// <summary>
		/// Update
		/// Functionality : 
		/// Accept all Fields in Table CRG_COUNTRIES as Parameters to update record that 
		/// Match the parameters that you can send to this Method 
		/// in Stored Procedure [CRG_COUNTRIES_Update].
		/// </summary>
		/// <Param name="?">COUNTRY_NO</Param>
		/// <Param name="?">CODE</Param>
		/// <Param name="?">NAME</Param>
		/// <Param name="?">NAME2</Param>
		/// <Param name="?">NATIONALITY</Param>
		/// <Param name="?">NATIONALITY2</Param>
		/// <Param name="?">PHONE_CODE</Param>
		/// <Param name="?">CRG_CUR_CODE</Param>
		public void Update(int? COUNTRY_NO ,string CODE ,string NAME ,string NAME2 ,string NATIONALITY ,string NATIONALITY2 ,int PHONE_CODE ,string CRG_CUR_CODE)
		{

			_conConnection = new SqlConnection();
			_cmdCommand = new SqlCommand();
			_conConnection.ConnectionString = _ConnectionString;
			_cmdCommand.Connection = _conConnection;
			_cmdCommand.CommandType = CommandType.StoredProcedure;
			_cmdCommand.CommandText = "CRG_COUNTRIES_Update";
			_COUNTRY_NO = _cmdCommand.Parameters.Add("@COUNTRY_NO",SqlDbType.Int);
			_COUNTRY_NO.Direction = ParameterDirection.Input;
            _COUNTRY_NO.Value = COUNTRY_NO.HasValue ? (object)(COUNTRY_NO.Value) : System.DBNull.Value;
			_CODE = _cmdCommand.Parameters.Add("@CODE",SqlDbType.NVarChar);
			_CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE;
			_NAME = _cmdCommand.Parameters.Add("@NAME",SqlDbType.NVarChar);
			_NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;
			_NAME2 = _cmdCommand.Parameters.Add("@NAME2",SqlDbType.NVarChar);
			_NAME2.Direction = ParameterDirection.Input;
            _NAME2.Value = (NAME2 == null) ? System.DBNull.Value : (object)(NAME2);
			_NATIONALITY = _cmdCommand.Parameters.Add("@NATIONALITY",SqlDbType.NVarChar);
			_NATIONALITY.Direction = ParameterDirection.Input;
            _NATIONALITY.Value = NATIONALITY;
			_NATIONALITY2 = _cmdCommand.Parameters.Add("@NATIONALITY2",SqlDbType.NVarChar);
			_NATIONALITY2.Direction = ParameterDirection.Input;
            _NATIONALITY2.Value = (NATIONALITY2 == null) ? System.DBNull.Value : (object)(NATIONALITY2);
			_PHONE_CODE = _cmdCommand.Parameters.Add("@PHONE_CODE",SqlDbType.Int);
			_PHONE_CODE.Direction = ParameterDirection.Input;
            _PHONE_CODE.Value = PHONE_CODE;
			_CRG_CUR_CODE = _cmdCommand.Parameters.Add("@CRG_CUR_CODE",SqlDbType.NVarChar);
			_CRG_CUR_CODE.Direction = ParameterDirection.Input;
            _CRG_CUR_CODE.Value = CRG_CUR_CODE;
			_conConnection.Open();
			// The number of rows affected is ignored. An update that matches no record succeeds
			// silently.
			_cmdCommand.ExecuteNonQuery();
			_conConnection.Close();
		}
		#endregion
		#region (Update By ID)
		/// <summary>
		/// Update By ID
		/// Functionality : 
		/// Accept all Fields in Table CRG_COUNTRIES as Parameters to update record that 
		/// Match the parameters that you can send to this Method 
		/// in Stored Procedure [CRG_COUNTRIES_Update By ID ].
		/// </summary>
		/// <Param name="?">COUNTRY_NO</Param>
		/// <Param name="?">CODE</Param>
		/// <Param name="?">NAME</Param>
		/// <Param name="?">NAME2</Param>
		/// <Param name="?">NATIONALITY</Param>
		/// <Param name="?">NATIONALITY2</Param>
		/// <Param name="?">PHONE_CODE</Param>
		/// <Param name="?">CRG_CUR_CODE</Param>
		/// <Param name="?">ID</Param>
		public void UpdateByID(int? COUNTRY_NO ,string CODE ,string NAME ,string NAME2 ,string NATIONALITY ,string NATIONALITY2 ,int PHONE_CODE ,string CRG_CUR_CODE ,int? ID )
		{

			_conConnection = new SqlConnection();
			_cmdCommand = new SqlCommand();
			_conConnection.ConnectionString = _ConnectionString;
			_cmdCommand.Connection = _conConnection;
			_cmdCommand.CommandType = CommandType.StoredProcedure;
			_cmdCommand.CommandText = "CRG_COUNTRIES_UPDATE_BY_ID";
			_COUNTRY_NO = _cmdCommand.Parameters.Add("@COUNTRY_NO",SqlDbType.Int);
			_COUNTRY_NO.Direction = ParameterDirection.Input;
            _COUNTRY_NO.Value = COUNTRY_NO.HasValue ? (object)(COUNTRY_NO.Value) : System.DBNull.Value;
			_CODE = _cmdCommand.Parameters.Add("@CODE",SqlDbType.NVarChar);
			_CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE;
			_NAME = _cmdCommand.Parameters.Add("@NAME",SqlDbType.NVarChar);
			_NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;
			_NAME2 = _cmdCommand.Parameters.Add("@NAME2",SqlDbType.NVarChar);
			_NAME2.Direction = ParameterDirection.Input;
            _NAME2.Value = (NAME2 == null) ? System.DBNull.Value : (object)(NAME2);
			_NATIONALITY = _cmdCommand.Parameters.Add("@NATIONALITY",SqlDbType.NVarChar);
			_NATIONALITY.Direction = ParameterDirection.Input;
            _NATIONALITY.Value = NATIONALITY;
			_NATIONALITY2 = _cmdCommand.Parameters.Add("@NATIONALITY2",SqlDbType.NVarChar);
			_NATIONALITY2.Direction = ParameterDirection.Input;
            _NATIONALITY2.Value = (NATIONALITY2 == null) ? System.DBNull.Value : (object)(NATIONALITY2);
			_PHONE_CODE = _cmdCommand.Parameters.Add("@PHONE_CODE",SqlDbType.Int);
			_PHONE_CODE.Direction = ParameterDirection.Input;
            _PHONE_CODE.Value = PHONE_CODE;
			_CRG_CUR_CODE = _cmdCommand.Parameters.Add("@CRG_CUR_CODE",SqlDbType.NVarChar);
			_CRG_CUR_CODE.Direction = ParameterDirection.Input;
            _CRG_CUR_CODE.Value = CRG_CUR_CODE;
			_ID = _cmdCommand.Parameters.Add("@ID",SqlDbType.Int);
			_ID.Direction = ParameterDirection.Input;
			// ID must not be null. ID.Value throws before the connection is opened.
			_ID.Value = ID.Value;
			_conConnection.Open();
			// As in Update, matching no row does not raise an error.
			_cmdCommand.ExecuteNonQuery();
			_conConnection.Close();
		}
		#endregion
    }
}
