/*
 * Gives the application access to branch records through SQL Server stored procedures: insert,
 * update and delete, single-row loads that fill ref arguments, and list queries that return a live
 * SqlDataReader. Each public method builds a new SqlConnection and SqlCommand into the shared
 * instance fields, binds its arguments as typed input parameters, opens the connection and then
 * either executes or hands back a reader. Because the fields are reassigned on every call, a later
 * call on the same instance replaces the connection, command and reader references stored by an
 * earlier one. Readers are opened with CommandBehavior.CloseConnection, so closing a reader also
 * closes its connection; for the list methods that reader, and the connection behind it, belong to
 * the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using JalvoTro.DAL;

namespace Organizations.DAL.DataBase
{
    /// <summary>
    /// Holds no state between calls beyond the last connection, command, reader and parameters it
    /// created; every method starts by building fresh ADO.NET objects.
    /// </summary>
    internal class BRANCHES_DAL_SQL
    {
        private SqlConnection _conConnection;
        private SqlCommand _cmdCommand;
        /// <summary>
        /// Read once from UtilitiesDAL when the instance is constructed, so every method on one
        /// instance uses the same connection string.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.SQLConnectionString;
        /// <summary>
        /// Shared by the load and list methods; the list methods return this same object to their
        /// callers instead of closing it.
        /// </summary>
        private SqlDataReader _dtrDataReader;
        /// <summary>
        /// The parameter fields only keep a reference to the parameter most recently added under
        /// that name; each method assigns them again before use, so none carries a value from one
        /// call into the next.
        /// </summary>
        private SqlParameter _ID;
        private SqlParameter _NAME;
        private SqlParameter _NAME2;
        private SqlParameter _PHONE;
        private SqlParameter _FAX;
        private SqlParameter _EMAIL;
        private SqlParameter _ADDRESS;
        private SqlParameter _ADDRESS2;
        private SqlParameter _CRG_COM_ID;
        private SqlParameter _CRG_ARA_CODE;
        private SqlParameter _CRG_CTY_CODE;
        private SqlParameter _CRG_CNT_CODE;
        private SqlParameter _CRG_BRN_ID;
        private SqlParameter _APPREVIATION;
        private SqlParameter _CRG_CUR_CODE;
        private SqlParameter _USERNAME;

        /// <summary>
        /// Sends every branch field except the key to CRG_BRANCHES_INSERT and returns the first
        /// column of the first row the procedure selects, converted to int.
        /// </summary>
        public int Insert(int ID,string NAME,string NAME2, string PHONE, string FAX
	            ,string EMAIL,string ADDRESS,string ADDRESS2, int CRG_COM_ID, int CRG_ARA_CODE, int CRG_CTY_CODE
	            ,string CRG_CNT_CODE, string APPREVIATION, int? CRG_BRN_ID , string CRG_CUR_CODE)
        {
		
            _conConnection = new System.Data.SqlClient.SqlConnection();
            _cmdCommand = new System.Data.SqlClient.SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CRG_BRANCHES_INSERT";
            _NAME = _cmdCommand.Parameters.Add("@NAME", System.Data.SqlDbType.NVarChar);
            _NAME.Direction = System.Data.ParameterDirection.Input;
            // NAME, PHONE, CRG_CNT_CODE, APPREVIATION and CRG_CUR_CODE are bound as given, while
            // the optional text fields below swap a C# null for DBNull.Value so the procedure
            // receives SQL NULL.
            _NAME.Value =NAME;
            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", System.Data.SqlDbType.NVarChar);
            _NAME2.Direction = System.Data.ParameterDirection.Input;
            _NAME2.Value = NAME2 == null? (object) DBNull.Value: NAME2;
            _PHONE = _cmdCommand.Parameters.Add("@PHONE", System.Data.SqlDbType.NVarChar);
            _PHONE.Direction = System.Data.ParameterDirection.Input;
            _PHONE.Value =PHONE;
            _FAX = _cmdCommand.Parameters.Add("@FAX", System.Data.SqlDbType.NVarChar);
            _FAX.Direction = System.Data.ParameterDirection.Input;
            _FAX.Value = FAX == null ? (object)DBNull.Value : FAX;
            _EMAIL = _cmdCommand.Parameters.Add("@EMAIL", System.Data.SqlDbType.NVarChar);
            _EMAIL.Direction = System.Data.ParameterDirection.Input;
            _EMAIL.Value = EMAIL == null ? (object)DBNull.Value : EMAIL;
            _ADDRESS = _cmdCommand.Parameters.Add("@ADDRESS", System.Data.SqlDbType.NVarChar);
            _ADDRESS.Direction = System.Data.ParameterDirection.Input;
            _ADDRESS.Value = ADDRESS == null ? (object)DBNull.Value : ADDRESS;
            _ADDRESS2 = _cmdCommand.Parameters.Add("@ADDRESS2", System.Data.SqlDbType.NVarChar);
            _ADDRESS2.Direction = System.Data.ParameterDirection.Input;
            _ADDRESS2.Value = ADDRESS2 == null ? (object)DBNull.Value : ADDRESS2;
            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", System.Data.SqlDbType.Int);
            _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
            _CRG_COM_ID.Value =CRG_COM_ID;
            _CRG_ARA_CODE = _cmdCommand.Parameters.Add("@CRG_ARA_CODE", System.Data.SqlDbType.Int);
            _CRG_ARA_CODE.Direction = System.Data.ParameterDirection.Input;
            _CRG_ARA_CODE.Value =CRG_ARA_CODE;
            _CRG_CTY_CODE = _cmdCommand.Parameters.Add("@CRG_CTY_CODE", System.Data.SqlDbType.Int);
            _CRG_CTY_CODE.Direction = System.Data.ParameterDirection.Input;
            _CRG_CTY_CODE.Value =CRG_CTY_CODE;
            _CRG_CNT_CODE = _cmdCommand.Parameters.Add("@CRG_CNT_CODE", System.Data.SqlDbType.NVarChar);
            _CRG_CNT_CODE.Direction = System.Data.ParameterDirection.Input;
            _CRG_CNT_CODE.Value =CRG_CNT_CODE;
            // The SQL parameter is spelled @ABBREVIATION while the C# names use APPREVIATION; a
            // rename on either side must keep the procedure's spelling.
            _APPREVIATION = _cmdCommand.Parameters.Add("@ABBREVIATION", System.Data.SqlDbType.NVarChar);
            _APPREVIATION.Direction = System.Data.ParameterDirection.Input;
            _APPREVIATION.Value = APPREVIATION;
            _CRG_BRN_ID = _cmdCommand.Parameters.Add("@CRG_BRN_ID", System.Data.SqlDbType.Int);
            _CRG_BRN_ID.Direction = System.Data.ParameterDirection.Input;
            // A null branch reference becomes SQL NULL; for example CRG_BRN_ID = 7 sends 7 and
            // CRG_BRN_ID = null sends NULL.
            _CRG_BRN_ID.Value = CRG_BRN_ID.HasValue ? (object)CRG_BRN_ID.Value : DBNull.Value;
            _CRG_CUR_CODE = _cmdCommand.Parameters.Add("@CRG_CUR_CODE", System.Data.SqlDbType.NVarChar);
            _CRG_CUR_CODE.Direction = System.Data.ParameterDirection.Input;
            _CRG_CUR_CODE.Value = CRG_CUR_CODE;
            _conConnection.Open();
            // ExecuteScalar yields null when the procedure returns no rows, and
            // Convert.ToInt32(null) gives 0; a first cell of 42 gives 42.
            int returnValue = Convert.ToInt32(_cmdCommand.ExecuteScalar());
            _conConnection.Close();
            return returnValue;
        }
        /// <summary>
        /// Looks up one branch by ID and company and writes the columns back into the ref
        /// arguments; if no row comes back, every argument keeps the value the caller passed in.
        /// </summary>
        public void Load(ref int ID,ref string NAME,ref string NAME2,ref string PHONE,ref string FAX
	            ,ref string EMAIL,ref string ADDRESS,ref string ADDRESS2, ref int CRG_COM_ID, ref int CRG_ARA_CODE, ref int CRG_CTY_CODE
	            ,ref string CRG_CNT_CODE,ref string APPREVIATION,ref int? CRG_BRN_ID ,ref string CRG_CUR_CODE)
        {
		
           _conConnection = new SqlConnection();
          _cmdCommand = new SqlCommand();
          _conConnection.ConnectionString = _ConnectionString;
          _cmdCommand.Connection = _conConnection;
          _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
          _cmdCommand.CommandText = "CRG_BRANCHES_Load";
          _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
          _ID.Direction = System.Data.ParameterDirection.Input;
          _ID.Value = ID;           
          _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
          _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
          _CRG_COM_ID.Value = CRG_COM_ID;           
          _conConnection.Open();
    // CloseConnection ties the connection's lifetime to the reader, so closing the reader below is
    // enough to release the connection.
    _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
    // Only the first row is read; further rows returned by the procedure are ignored.
    if(_dtrDataReader.HasRows )
            {
    	_dtrDataReader.Read();
        ID = Convert.ToInt32(_dtrDataReader["ID"]);
        NAME = Convert.ToString(_dtrDataReader["NAME"]);
        // Nullable text columns come back as empty strings rather than null, so callers cannot
        // tell a stored NULL from a stored empty string.
        NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
        PHONE = Convert.ToString(_dtrDataReader["PHONE"]);
        FAX = _dtrDataReader["FAX"] != DBNull.Value ? (string)_dtrDataReader["FAX"] : "";
        EMAIL = _dtrDataReader["EMAIL"] != DBNull.Value ? (string)_dtrDataReader["EMAIL"] : "";
        ADDRESS = _dtrDataReader["ADDRESS"] != DBNull.Value ? (string)_dtrDataReader["ADDRESS"] : "";
        ADDRESS2 = _dtrDataReader["ADDRESS2"] != DBNull.Value ? (string)_dtrDataReader["ADDRESS2"] : "";
        CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
        CRG_ARA_CODE =Convert.ToInt32(_dtrDataReader["CRG_ARA_CODE"]);
        CRG_CTY_CODE = Convert.ToInt32(_dtrDataReader["CRG_CTY_CODE"]);
        CRG_CNT_CODE = Convert.ToString(_dtrDataReader["CRG_CNT_CODE"]);
        APPREVIATION = Convert.ToString(_dtrDataReader["ABBREVIATION"]);
        // A NULL parent branch is returned as 0, not null: DBNull gives 0, a stored 12 gives 12.
        // Passing that 0 back into Update therefore sends 0 rather than NULL.
        CRG_BRN_ID = (int?)(_dtrDataReader["CRG_BRN_ID"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["CRG_BRN_ID"]) : 0);
        CRG_CUR_CODE = Convert.ToString(_dtrDataReader["CRG_CUR_CODE"]);
            }
            // The reader is closed first, which also closes the connection through
            // CloseConnection; the explicit close and dispose that follow then act on an already
            // closed connection.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
            _conConnection.Close();
            _conConnection.Dispose();
        }
        /// <summary>
        /// Returns an open reader over every branch; the caller must close it, and doing so also
        /// closes the connection opened here.
        /// </summary>
        public SqlDataReader LoadAll()
        {
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CRG_BRANCHES_Load_All";            
                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {

                // Cleanup on failure runs only for objects that were actually opened or created,
                // so an exception raised before Open does not attempt to close anything.
                if (_conConnection.State ==  System.Data.ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }

                // Closes whatever reader the field holds before the exception is passed on.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }

                // Callers receive a plain System.Exception carrying the original message and the
                // original's inner exception, so code that catches SqlException or reads its
                // Number will not see it from here.
                throw new Exception (ex.Message ,ex.InnerException);
            }


        }
        /// <summary>
        /// Writes every field of the branch identified by ID through CRG_BRANCHES_Update, using the
        /// same null rules as Insert, and returns nothing, so callers get no row count.
        /// </summary>
        public void Update(int ID ,string NAME,string NAME2,string PHONE,string FAX
	            ,string EMAIL,string ADDRESS,string ADDRESS2, int CRG_COM_ID, int CRG_ARA_CODE, int CRG_CTY_CODE
	            ,string CRG_CNT_CODE, string APPREVIATION, int? CRG_BRN_ID , string CRG_CUR_CODE)
        {
		
          _conConnection = new SqlConnection();
          _cmdCommand = new SqlCommand();
          _conConnection.ConnectionString = _ConnectionString;
          _cmdCommand.Connection = _conConnection;
          _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
          _cmdCommand.CommandText = "CRG_BRANCHES_Update";
          _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
          _ID.Direction = System.Data.ParameterDirection.Input;
          _ID.Value = ID;
          _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
          _NAME.Direction = System.Data.ParameterDirection.Input;
          _NAME.Value = NAME;
          _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
          _NAME2.Direction = System.Data.ParameterDirection.Input;
          _NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;
          _PHONE = _cmdCommand.Parameters.Add("@PHONE", SqlDbType.NVarChar);
          _PHONE.Direction = System.Data.ParameterDirection.Input;
          _PHONE.Value = PHONE;
          _FAX = _cmdCommand.Parameters.Add("@FAX", SqlDbType.NVarChar);
          _FAX.Direction = System.Data.ParameterDirection.Input;
          _FAX.Value = FAX == null ? (object)DBNull.Value : FAX;
          _EMAIL = _cmdCommand.Parameters.Add("@EMAIL", SqlDbType.NVarChar);
          _EMAIL.Direction = System.Data.ParameterDirection.Input;
          _EMAIL.Value = EMAIL == null ? (object)DBNull.Value : EMAIL;
          _ADDRESS = _cmdCommand.Parameters.Add("@ADDRESS", SqlDbType.NVarChar);
          _ADDRESS.Direction = System.Data.ParameterDirection.Input;
          _ADDRESS.Value = ADDRESS == null ? (object)DBNull.Value : ADDRESS;
          _ADDRESS2 = _cmdCommand.Parameters.Add("@ADDRESS2", SqlDbType.NVarChar);
          _ADDRESS2.Direction = System.Data.ParameterDirection.Input;
          _ADDRESS2.Value = ADDRESS2 == null ? (object)DBNull.Value : ADDRESS2;
          _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
          _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
          _CRG_COM_ID.Value = CRG_COM_ID;           
          _CRG_ARA_CODE = _cmdCommand.Parameters.Add("@CRG_ARA_CODE", SqlDbType.Int);
          _CRG_ARA_CODE.Direction = System.Data.ParameterDirection.Input;
          _CRG_ARA_CODE.Value = CRG_ARA_CODE;           
          _CRG_CTY_CODE = _cmdCommand.Parameters.Add("@CRG_CTY_CODE", SqlDbType.Int);
          _CRG_CTY_CODE.Direction = System.Data.ParameterDirection.Input;
          _CRG_CTY_CODE.Value = CRG_CTY_CODE;           
          _CRG_CNT_CODE = _cmdCommand.Parameters.Add("@CRG_CNT_CODE", SqlDbType.NVarChar);
          _CRG_CNT_CODE.Direction = System.Data.ParameterDirection.Input;
          _CRG_CNT_CODE.Value = CRG_CNT_CODE;
          _APPREVIATION = _cmdCommand.Parameters.Add("@ABBREVIATION", SqlDbType.NVarChar);
          _APPREVIATION.Direction = System.Data.ParameterDirection.Input;
          _APPREVIATION.Value = APPREVIATION;
          _CRG_BRN_ID = _cmdCommand.Parameters.Add("@CRG_BRN_ID", SqlDbType.Int);
          _CRG_BRN_ID.Direction = System.Data.ParameterDirection.Input;
          _CRG_BRN_ID.Value = CRG_BRN_ID.HasValue ? (object)CRG_BRN_ID.Value : DBNull.Value;
          _CRG_CUR_CODE = _cmdCommand.Parameters.Add("@CRG_CUR_CODE", SqlDbType.NVarChar);
          _CRG_CUR_CODE.Direction = System.Data.ParameterDirection.Input;
          _CRG_CUR_CODE.Value = CRG_CUR_CODE;
          _conConnection.Open();
          _cmdCommand.ExecuteNonQuery();
          _conConnection.Close();
      }
      
      /// <summary>
      /// Returns an open reader over the company's branches, optionally narrowed by user name; as
      /// with LoadAll, the caller must close the reader to release the connection.
      /// </summary>
      public SqlDataReader LoadByCompanyIDAndUserName(int CRG_COM_ID, string USERNAME)
      {
          try
          {
              _conConnection = new SqlConnection();
              _cmdCommand = new SqlCommand();
              _conConnection.ConnectionString = _ConnectionString;
              _cmdCommand.Connection = _conConnection;
              _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
              _cmdCommand.CommandText = "CRG_BRANCHES_LOAD_ByCompany";
              _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
              _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
              _CRG_COM_ID.Value = CRG_COM_ID;
              _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", SqlDbType.NVarChar);
              _USERNAME.Direction = System.Data.ParameterDirection.Input;
              // Both null and an empty string become SQL NULL, so "" and null produce the same
              // query.
              _USERNAME.Value = string.IsNullOrEmpty(USERNAME) ? (object)DBNull.Value : USERNAME;
              _conConnection.Open();
              _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
              return _dtrDataReader;

          }
          catch (Exception ex)
          {

              if (_conConnection.State == System.Data.ConnectionState.Open)
              {
                  _conConnection.Close();
                  _conConnection.Dispose();
                  _cmdCommand.Dispose();
              }

              if (_dtrDataReader != null)
              {
                  _dtrDataReader.Close();
                  _dtrDataReader.Dispose();
              }

              throw new Exception ( ex.Message, ex.InnerException );
          }
      }
      /// <summary>
      /// Returns string.Empty when the delete succeeds, or a message key when the database refuses
      /// it because of a foreign-key reference; any other SqlException is rethrown and other
      /// exception types pass through untouched.
      /// </summary>
      public string Delete(int ID,int CRG_COM_ID)
        {
            string ReturnValue =string.Empty;
            try
            {

                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CRG_BRANCHES_Delete";
                _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
                _ID.Direction = System.Data.ParameterDirection.Input;
                _ID.Value = ID;
                _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
                _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;
                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
                _conConnection.Close();

            }
            catch (SqlException ex)
            {
                // ForeignKeyErrorNumber is compared against the SQL Server error number, so only
                // that one error is turned into a return value instead of an exception.
                if (ex.Number == UtilitiesDAL.ForeignKeyErrorNumber)
                    {
                    // The key is built from the enum member's name; with TableName.CRG_BRANCHES
                    // the result is "ErrMsgCannotDeleteFromTableCRG_BRANCHES", which callers
                    // presumably look up as a localized message.
                    ReturnValue = "ErrMsgCannotDeleteFromTable" + UtilitiesDAL.TableName.CRG_BRANCHES.ToString();
                }

                else
                {
                    throw ex;
                }


            }
            finally
            {
                // Runs on every path, including success, the foreign-key case and a rethrow, so
                // the connection is released however the delete ends.
                _conConnection.Dispose();
            }

            return ReturnValue;
        }
        /// <summary>
        /// Looks up a branch by ID alone through a different procedure than Load and fills fewer
        /// fields: the abbreviation and parent branch are not returned.
        /// </summary>
        public void LoadByID(ref int ID,ref string NAME,ref string NAME2,ref string PHONE,ref string FAX
	            ,ref string EMAIL,ref string ADDRESS,ref string ADDRESS2, ref int CRG_COM_ID, ref int CRG_ARA_CODE, ref int CRG_CTY_CODE
	            ,ref string CRG_CNT_CODE,ref string CRG_CUR_CODE)
        {
		
          _conConnection = new SqlConnection();
          _cmdCommand = new SqlCommand();
          _conConnection.ConnectionString = _ConnectionString;
          _cmdCommand.Connection = _conConnection;
          _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
          _cmdCommand.CommandText = "CRG_BRANCHES_LOAD_BY_ID";
          _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
          _ID.Direction = System.Data.ParameterDirection.Input;
          _ID.Value = ID;
          // ID is cleared only after it has been bound, so the lookup still uses the caller's
          // value; when no row is found, ID comes back as 0 while the other arguments keep their
          // incoming values. For example, asking for 15 with no match returns ID = 0.
          ID = 0;
          _conConnection.Open();
    _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
    if(_dtrDataReader.HasRows )
            {
    	_dtrDataReader.Read();
        ID = Convert.ToInt32(_dtrDataReader["ID"]);
        NAME = Convert.ToString(_dtrDataReader["NAME"]);
        NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
        PHONE = Convert.ToString(_dtrDataReader["PHONE"]);
        FAX = _dtrDataReader["FAX"] != DBNull.Value ? (string)_dtrDataReader["FAX"] : "";
        EMAIL = _dtrDataReader["EMAIL"] != DBNull.Value ? (string)_dtrDataReader["EMAIL"] : "";
        ADDRESS = _dtrDataReader["ADDRESS"] != DBNull.Value ? (string)_dtrDataReader["ADDRESS"] : "";
        ADDRESS2 = _dtrDataReader["ADDRESS2"] != DBNull.Value ? (string)_dtrDataReader["ADDRESS2"] : "";
        CRG_COM_ID =Convert.ToInt32( _dtrDataReader["CRG_COM_ID"]);
        CRG_ARA_CODE =Convert.ToInt32( _dtrDataReader["CRG_ARA_CODE"]);
        CRG_CTY_CODE =Convert.ToInt32( _dtrDataReader["CRG_CTY_CODE"]);
        CRG_CNT_CODE = Convert.ToString(_dtrDataReader["CRG_CNT_CODE"]);
        CRG_CUR_CODE = Convert.ToString(_dtrDataReader["CRG_CUR_CODE"]);
    }
    // Closing the reader also closes the connection through CloseConnection; this method does not
    // dispose the reader or the connection.
    _dtrDataReader.Close();
    _conConnection.Close();
        }
        /// <summary>
        /// Returns an open reader over one company's branches from CRG_BRANCHES_BY_COMPANY, which
        /// is a different procedure from the one LoadByCompanyIDAndUserName calls; the caller must
        /// close the reader.
        /// </summary>
        public SqlDataReader LoadByCompanyID(int CRG_COM_ID)
        {
            try
            {

                _conConnection = new SqlConnection();               
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CRG_BRANCHES_BY_COMPANY";
                _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
                _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;
                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                return _dtrDataReader;

            }
            catch (Exception ex)
            {

                // Same failure cleanup as LoadAll: the connection and command are released only if
                // the connection got as far as opening.
                if (_conConnection.State == System.Data.ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }

                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }

                // The original exception type is replaced by System.Exception here as well, so
                // callers cannot tell a SQL error from any other failure by type.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

    }
}
