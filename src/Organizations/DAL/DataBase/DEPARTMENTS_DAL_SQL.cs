/*
 * Wraps department stored procedures behind one method per operation: list queries return live
 * readers, one record is loaded into ref arguments, and inserts, updates and deletes run straight
 * through. Every method builds a fresh SqlConnection and SqlCommand from the stored connection
 * string, adds typed input parameters by name, opens the connection and executes. The connection,
 * command, reader and parameter objects live in instance fields that each call overwrites, so an
 * instance should serve one call at a time. Optional strings and nullable ints are sent as DBNull
 * so the procedures receive SQL NULL.
 */
using System.Data.SqlClient;
using System;
using JalvoTro.DAL;
using System.Data;
namespace Organizations.DAL.DataBase
{
	internal class DEPARTMENTS_DAL_SQL
	{
		/// <summary>
		/// Read once when the instance is constructed, so a later change to
		/// UtilitiesDAL.SQLConnectionString does not reach an instance that already exists.
		/// </summary>
		private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.SQLConnectionString;
		/// <summary>
		/// These three fields are shared by every method and replaced on each call, so after a call
		/// they point at that call's objects and no longer at any earlier one.
		/// </summary>
		private SqlConnection _conConnection;
		private SqlCommand _cmdCommand;
		private SqlDataReader _dtrDataReader;
		/// <summary>
		/// Each parameter field holds the last SqlParameter of that name added by whichever method
		/// ran most recently, and is only used while that method sets the parameter up.
		/// </summary>
		private SqlParameter _ID;
		private SqlParameter _CODE;
		private SqlParameter _NAME;
		private SqlParameter _NAME2;
		private SqlParameter _ADDRESS;
		private SqlParameter _ADDRESS2;
		private SqlParameter _PHONE;
		private SqlParameter _FAX;
		private SqlParameter _MOBILE;
		private SqlParameter _EMAIL;
		private SqlParameter _CONTACT_PERSON;
		private SqlParameter _CRG_DPT_ID;
		private SqlParameter _CRG_CNT_CODE;
		private SqlParameter _CRG_CTY_CODE;
		private SqlParameter _CRG_ARA_CODE;
		private SqlParameter _CRG_COM_ID;
		private SqlParameter _CRG_BRN_ID;
		private SqlParameter _DEPT_TYPE;

		/// <summary>
		/// Returns an open reader over DBP_LOAD_DEPARTMENTS for one company and branch; the caller
		/// must close it, and closing it also closes the connection.
		/// </summary>
		public SqlDataReader LoadDepartments(int CRG_BRN_ID, int CRG_COM_ID)
		{
			try {
				_conConnection = new SqlConnection();
				_cmdCommand = new SqlCommand();
				_conConnection.ConnectionString = _ConnectionString;
				_cmdCommand.Connection = _conConnection;
				_cmdCommand.CommandType = CommandType.StoredProcedure;
				_cmdCommand.CommandText = "DBP_LOAD_DEPARTMENTS";
				// With CommandType.StoredProcedure, SqlClient binds parameters by name, so these
				// names must match the procedure's declared parameters exactly.
				_CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
				_CRG_COM_ID.Direction = ParameterDirection.Input;
				_CRG_COM_ID.Value = CRG_COM_ID;
				_CRG_BRN_ID = _cmdCommand.Parameters.Add("@CRG_BRN_ID", SqlDbType.Int);
				_CRG_BRN_ID.Direction = ParameterDirection.Input;
				_CRG_BRN_ID.Value = CRG_BRN_ID;
				_conConnection.Open();
				// CloseConnection ties the connection's lifetime to the reader, which is why the
				// success path returns without closing anything.
				_dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
				return _dtrDataReader;
			} catch (Exception e) {
				// The state check keeps cleanup to failures after Open succeeded, such as
				// ExecuteReader throwing; if Open itself fails the connection is still closed and
				// nothing is disposed.
				if (_conConnection.State == ConnectionState.Open) {
					_conConnection.Close();
					_conConnection.Dispose();
					_cmdCommand.Dispose();
				}
				// The field stays null until some call on this instance has produced a reader,
				// hence the null check.
				if ((_dtrDataReader != null)) {
					_dtrDataReader.Close();
					_dtrDataReader.Dispose();
				}
				// The caller gets a plain Exception with the original message and the original's
				// InnerException, not the original exception, so a catch for SqlException above
				// this call will not match.
				throw new Exception(e.Message, e.InnerException);
			}
		}

		public SqlDataReader LoadRootDepartments(int nBranchID, int CRG_COM_ID)
		{
			try {
				_conConnection = new SqlConnection();
				_cmdCommand = new SqlCommand();
				_conConnection.ConnectionString = _ConnectionString;
				_cmdCommand.Connection = _conConnection;
				_cmdCommand.CommandType = CommandType.StoredProcedure;
				_cmdCommand.CommandText = "CRG_DEPARTMENTS_LOAD_ROOT";
				_CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
				_CRG_COM_ID.Direction = ParameterDirection.Input;
				_CRG_COM_ID.Value = CRG_COM_ID;
				_CRG_BRN_ID = _cmdCommand.Parameters.Add("@CRG_BRN_ID", SqlDbType.Int);
				_CRG_BRN_ID.Direction = ParameterDirection.Input;
				_CRG_BRN_ID.Value = nBranchID;
				_conConnection.Open();
				_dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
				return _dtrDataReader;
			} catch (Exception e) {
				if (_conConnection.State == ConnectionState.Open) {
					_conConnection.Close();
					_conConnection.Dispose();
					_cmdCommand.Dispose();
				}
				if ((_dtrDataReader != null)) {
					_dtrDataReader.Close();
					_dtrDataReader.Dispose();
				}
				throw new Exception(e.Message, e.InnerException);
			}
		}

		public SqlDataReader LoadChildDepartments(int? nParentID, int nBranchID, int CRG_COM_ID)
		{
			try {
				_conConnection = new SqlConnection();
				_cmdCommand = new SqlCommand();
				_conConnection.ConnectionString = _ConnectionString;
				_cmdCommand.Connection = _conConnection;
				_cmdCommand.CommandType = CommandType.StoredProcedure;
				_cmdCommand.CommandText = "CRG_DEPARTMENTS_LOAD_CHILDS";
				_ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
				_ID.Direction = ParameterDirection.Input;
				// A null int? is mapped to DBNull so that the procedure receives a SQL NULL.
				_ID.Value = nParentID.HasValue ? ((object) nParentID.Value) : ((object) DBNull.Value);
				_CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
				_CRG_COM_ID.Direction = ParameterDirection.Input;
				_CRG_COM_ID.Value = CRG_COM_ID;
				_CRG_BRN_ID = _cmdCommand.Parameters.Add("@CRG_BRN_ID", SqlDbType.Int);
				_CRG_BRN_ID.Direction = ParameterDirection.Input;
				_CRG_BRN_ID.Value = nBranchID;
				_conConnection.Open();
				_dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
				return _dtrDataReader;
			} catch (Exception e) {
				if (_conConnection.State == ConnectionState.Open) {
					_conConnection.Close();
					_conConnection.Dispose();
					_cmdCommand.Dispose();
				}
				if ((_dtrDataReader != null)) {
					_dtrDataReader.Close();
					_dtrDataReader.Dispose();
				}
				throw new Exception(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Returns an empty string on success, or a message key when the delete fails with the
		/// error number in UtilitiesDAL.ForeignKeyErrorNumber; every other SqlException propagates.
		/// </summary>
		public string Delete(int ID)
		{
            string str = string.Empty;
            try
            {
                this._conConnection = new SqlConnection();
                this._cmdCommand = new SqlCommand();
                this._conConnection.ConnectionString = this._ConnectionString;
                this._cmdCommand.Connection = this._conConnection;
                this._cmdCommand.CommandType = CommandType.StoredProcedure;
                this._cmdCommand.CommandText = "CRG_DEPARTMENTS_Delete";
                this._ID = this._cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
                this._ID.Direction = ParameterDirection.Input;
                this._ID.Value = ID;
                this._conConnection.Open();
                this._cmdCommand.ExecuteNonQuery();
                // Closing here and again in finally does no harm, since SqlConnection.Close may be
                // called on an already closed connection.
                this._conConnection.Close();
            }
            catch (SqlException exception)
            {
                // Only the one error number is turned into a return value; other SqlExceptions are
                // rethrown, and non-SQL exceptions pass through untouched because only
                // SqlException is caught.
                if (exception.Number != UtilitiesDAL.ForeignKeyErrorNumber)
                {
                    throw exception;
                }
                // The key is "ErrMsgCannotDeleteFromTable" followed directly by the text of
                // UtilitiesDAL.TableName.CRG_DEPARTMENTS, with no separator.
                str = "ErrMsgCannotDeleteFromTable" + UtilitiesDAL.TableName.CRG_DEPARTMENTS.ToString();
            }
            finally
            {
                this._conConnection.Close();
            }
            return str;
        }

        /// <summary>
        /// Sends every column to CRG_DEPARTMENTS_INSERT and returns the first column of the first
        /// row the procedure selects, converted to int.
        /// </summary>
        public int Insert(int ID, string CODE, string NAME, string NAME2, string ADDRESS, string ADDRESS2, string PHONE, string FAX, string MOBILE, string EMAIL, string CONTACT_PERSON, int? CRG_DPT_ID, string CRG_CNT_CODE, int CRG_CTY_CODE, int CRG_ARA_CODE, int CRG_COM_ID, int CRG_BRN_ID, int DEPT_TYPE)
        {
            this._conConnection = new SqlConnection();
            this._cmdCommand = new SqlCommand();
            this._conConnection.ConnectionString = this._ConnectionString;
            this._cmdCommand.Connection = this._conConnection;
            this._cmdCommand.CommandType = CommandType.StoredProcedure;
            this._cmdCommand.CommandText = "CRG_DEPARTMENTS_INSERT";
            // NVarChar is declared with no size, so SqlClient takes the size from each value it
            // sends.
            this._CODE = this._cmdCommand.Parameters.Add("@CODE", SqlDbType.NVarChar);
            this._CODE.Direction = ParameterDirection.Input;
            // CODE, NAME, ADDRESS, PHONE and CRG_CNT_CODE go through as given; a null there is not
            // turned into DBNull, and SqlClient sends a parameter whose Value is null as a default
            // rather than as NULL.
            this._CODE.Value = CODE;
            this._NAME = this._cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            this._NAME.Direction = ParameterDirection.Input;
            this._NAME.Value = NAME;
            this._NAME2 = this._cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            this._NAME2.Direction = ParameterDirection.Input;
            // Optional strings map null to DBNull; an empty string is still sent as an empty
            // string, not as NULL.
            this._NAME2.Value = (NAME2 == null) ? ((object) DBNull.Value) : ((object) NAME2);
            this._ADDRESS = this._cmdCommand.Parameters.Add("@ADDRESS", SqlDbType.NVarChar);
            this._ADDRESS.Direction = ParameterDirection.Input;
            this._ADDRESS.Value = ADDRESS;
            this._ADDRESS2 = this._cmdCommand.Parameters.Add("@ADDRESS2", SqlDbType.NVarChar);
            this._ADDRESS2.Direction = ParameterDirection.Input;
            this._ADDRESS2.Value = (ADDRESS2 == null) ? ((object) DBNull.Value) : ((object) ADDRESS2);
            this._PHONE = this._cmdCommand.Parameters.Add("@PHONE", SqlDbType.NVarChar);
            this._PHONE.Direction = ParameterDirection.Input;
            this._PHONE.Value = PHONE;
            this._FAX = this._cmdCommand.Parameters.Add("@FAX", SqlDbType.NVarChar);
            this._FAX.Direction = ParameterDirection.Input;
            this._FAX.Value = (FAX == null) ? ((object) DBNull.Value) : ((object) FAX);
            this._MOBILE = this._cmdCommand.Parameters.Add("@MOBILE", SqlDbType.NVarChar);
            this._MOBILE.Direction = ParameterDirection.Input;
            this._MOBILE.Value = (MOBILE == null) ? ((object) DBNull.Value) : ((object) MOBILE);
            this._EMAIL = this._cmdCommand.Parameters.Add("@EMAIL", SqlDbType.NVarChar);
            this._EMAIL.Direction = ParameterDirection.Input;
            this._EMAIL.Value = (EMAIL == null) ? ((object) DBNull.Value) : ((object) EMAIL);
            this._CONTACT_PERSON = this._cmdCommand.Parameters.Add("@CONTACT_PERSON", SqlDbType.NVarChar);
            this._CONTACT_PERSON.Direction = ParameterDirection.Input;
            this._CONTACT_PERSON.Value = (CONTACT_PERSON == null) ? ((object) DBNull.Value) : ((object) CONTACT_PERSON);
            this._CRG_DPT_ID = this._cmdCommand.Parameters.Add("@CRG_DPT_ID", SqlDbType.Int);
            this._CRG_DPT_ID.Direction = ParameterDirection.Input;
            // A null int? becomes DBNull; any value, including 0, is sent as that number.
            this._CRG_DPT_ID.Value = CRG_DPT_ID.HasValue ? ((object) CRG_DPT_ID.Value) : ((object) DBNull.Value);
            this._CRG_CNT_CODE = this._cmdCommand.Parameters.Add("@CRG_CNT_CODE", SqlDbType.NVarChar);
            this._CRG_CNT_CODE.Direction = ParameterDirection.Input;
            this._CRG_CNT_CODE.Value = CRG_CNT_CODE;
            this._CRG_CTY_CODE = this._cmdCommand.Parameters.Add("@CRG_CTY_CODE", SqlDbType.Int);
            this._CRG_CTY_CODE.Direction = ParameterDirection.Input;
            this._CRG_CTY_CODE.Value = CRG_CTY_CODE;
            this._CRG_ARA_CODE = this._cmdCommand.Parameters.Add("@CRG_ARA_CODE", SqlDbType.Int);
            this._CRG_ARA_CODE.Direction = ParameterDirection.Input;
            this._CRG_ARA_CODE.Value = CRG_ARA_CODE;
            this._CRG_COM_ID = this._cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            this._CRG_COM_ID.Direction = ParameterDirection.Input;
            this._CRG_COM_ID.Value = CRG_COM_ID;
            this._CRG_BRN_ID = this._cmdCommand.Parameters.Add("@CRG_BRN_ID", SqlDbType.Int);
            this._CRG_BRN_ID.Direction = ParameterDirection.Input;
            this._CRG_BRN_ID.Value = CRG_BRN_ID;
            this._DEPT_TYPE = this._cmdCommand.Parameters.Add("@DEPT_TYPE", SqlDbType.Int);
            this._DEPT_TYPE.Direction = ParameterDirection.Input;
            this._DEPT_TYPE.Value = DEPT_TYPE;
            // Open sits outside the try, so if it throws there is no open connection for the
            // finally block to close.
            this._conConnection.Open();
            int num;
            try
            {
                // Convert.ToInt32 turns a null scalar (no rows returned) into 0 but throws if the
                // first column holds DBNull.
                num = Convert.ToInt32(this._cmdCommand.ExecuteScalar());
            }
            finally
            {
                // The connection is closed even when ExecuteScalar throws.
                this._conConnection.Close();
            }
            return num;
        }

        /// <summary>
        /// Loads the row whose ID matches the ID passed in and overwrites each ref argument with
        /// its column; when no row comes back every argument keeps the value the caller passed.
        /// </summary>
        public void Load(ref int ID, ref string CODE, ref string NAME, ref string NAME2, ref string ADDRESS, ref string ADDRESS2, ref string PHONE, ref string FAX, ref string MOBILE, ref string EMAIL, ref string CONTACT_PERSON, ref int? CRG_DPT_ID, ref string CRG_CNT_CODE, ref int CRG_CTY_CODE, ref int CRG_ARA_CODE, ref int CRG_COM_ID, ref int CRG_BRN_ID, ref int DEPT_TYPE)
        {
            this._conConnection = new SqlConnection();
            this._cmdCommand = new SqlCommand();
            this._conConnection.ConnectionString = this._ConnectionString;
            this._cmdCommand.Connection = this._conConnection;
            this._cmdCommand.CommandType = CommandType.StoredProcedure;
            this._cmdCommand.CommandText = "CRG_DEPARTMENTS_Load";
            this._ID = this._cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            this._ID.Direction = ParameterDirection.Input;
            this._ID.Value = ID;
            this._conConnection.Open();
            this._dtrDataReader = this._cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            // Only the first row is read; any further rows the procedure returns are ignored.
            if (this._dtrDataReader.HasRows)
            {
                this._dtrDataReader.Read();
                ID = Convert.ToInt32(this._dtrDataReader["ID"]);
                // Convert.ToString turns a DBNull column into an empty string, while
                // Convert.ToInt32 on a DBNull column throws.
                CODE = Convert.ToString(this._dtrDataReader["CODE"]);
                NAME = Convert.ToString(this._dtrDataReader["NAME"]);
                // The direct string cast needs the column to hold a string, and DBNull becomes ""
                // instead of null. So a NAME2 stored as NULL comes back as "", and passing that to
                // Update stores an empty string rather than NULL.
                NAME2 = (this._dtrDataReader["NAME2"] != DBNull.Value) ? ((string) this._dtrDataReader["NAME2"]) : "";
                ADDRESS = Convert.ToString(this._dtrDataReader["ADDRESS"]);
                ADDRESS2 = (this._dtrDataReader["ADDRESS2"] != DBNull.Value) ? ((string) this._dtrDataReader["ADDRESS2"]) : "";
                PHONE = Convert.ToString(this._dtrDataReader["PHONE"]);
                FAX = (this._dtrDataReader["FAX"] != DBNull.Value) ? ((string) this._dtrDataReader["FAX"]) : "";
                MOBILE = (this._dtrDataReader["MOBILE"] != DBNull.Value) ? ((string) this._dtrDataReader["MOBILE"]) : "";
                EMAIL = (this._dtrDataReader["EMAIL"] != DBNull.Value) ? ((string) this._dtrDataReader["EMAIL"]) : "";
                CONTACT_PERSON = (this._dtrDataReader["CONTACT_PERSON"] != DBNull.Value) ? ((string) this._dtrDataReader["CONTACT_PERSON"]) : "";
                // CRG_DPT_ID alone keeps NULL as null, which Insert and Update then send back as
                // DBNull.
                if (this._dtrDataReader["CRG_DPT_ID"] != DBNull.Value)
                {
                    CRG_DPT_ID = new int?(Convert.ToInt32(this._dtrDataReader["CRG_DPT_ID"]));
                }
                else
                {
                    CRG_DPT_ID = null;
                }
                CRG_CNT_CODE = Convert.ToString(this._dtrDataReader["CRG_CNT_CODE"]);
                CRG_CTY_CODE = Convert.ToInt32(this._dtrDataReader["CRG_CTY_CODE"]);
                CRG_ARA_CODE = Convert.ToInt32(this._dtrDataReader["CRG_ARA_CODE"]);
                CRG_COM_ID = Convert.ToInt32(this._dtrDataReader["CRG_COM_ID"]);
                CRG_BRN_ID = Convert.ToInt32(this._dtrDataReader["CRG_BRN_ID"]);
                DEPT_TYPE = Convert.ToInt32(this._dtrDataReader["DEPT_TYPE"]);
            }
            // Because of CloseConnection, closing the reader already closes the connection; the
            // later Close on the connection finds it closed and does nothing.
            this._dtrDataReader.Close();
            this._dtrDataReader.Dispose();
            this._conConnection.Close();
            this._conConnection.Dispose();
        }

        /// <summary>
        /// Runs CRG_DEPARTMENTS_Load_All with no parameters and returns an open reader under the
        /// same ownership and error rules as LoadDepartments.
        /// </summary>
        public SqlDataReader LoadAll()
        {
            try
            {
                this._conConnection = new SqlConnection();
                this._cmdCommand = new SqlCommand();
                this._conConnection.ConnectionString = this._ConnectionString;
                this._cmdCommand.Connection = this._conConnection;
                this._cmdCommand.CommandType = CommandType.StoredProcedure;
                this._cmdCommand.CommandText = "CRG_DEPARTMENTS_Load_All";
                this._conConnection.Open();
                this._dtrDataReader = this._cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return this._dtrDataReader;
            }
            catch (Exception exception)
            {
                if (this._conConnection.State == ConnectionState.Open)
                {
                    this._conConnection.Close();
                    this._conConnection.Dispose();
                    this._cmdCommand.Dispose();
                }
                if (this._dtrDataReader != null)
                {
                    this._dtrDataReader.Close();
                    this._dtrDataReader.Dispose();
                }
                throw new Exception(exception.Message, exception.InnerException);
            }
        }

        public void Update(int ID, string CODE, string NAME, string NAME2, string ADDRESS, string ADDRESS2, string PHONE, string FAX, string MOBILE, string EMAIL, string CONTACT_PERSON, int? CRG_DPT_ID, string CRG_CNT_CODE, int CRG_CTY_CODE, int CRG_ARA_CODE, int CRG_COM_ID, int CRG_BRN_ID, int DEPT_TYPE)
        {
            this._conConnection = new SqlConnection();
            this._cmdCommand = new SqlCommand();
            this._conConnection.ConnectionString = this._ConnectionString;
            this._cmdCommand.Connection = this._conConnection;
            this._cmdCommand.CommandType = CommandType.StoredProcedure;
            this._cmdCommand.CommandText = "CRG_DEPARTMENTS_Update";
            this._ID = this._cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            this._ID.Direction = ParameterDirection.Input;
            this._ID.Value = ID;
            this._CODE = this._cmdCommand.Parameters.Add("@CODE", SqlDbType.NVarChar);
            this._CODE.Direction = ParameterDirection.Input;
            this._CODE.Value = CODE;
            this._NAME = this._cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            this._NAME.Direction = ParameterDirection.Input;
            this._NAME.Value = NAME;
            this._NAME2 = this._cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            this._NAME2.Direction = ParameterDirection.Input;
            this._NAME2.Value = (NAME2 == null) ? ((object) DBNull.Value) : ((object) NAME2);
            this._ADDRESS = this._cmdCommand.Parameters.Add("@ADDRESS", SqlDbType.NVarChar);
            this._ADDRESS.Direction = ParameterDirection.Input;
            this._ADDRESS.Value = ADDRESS;
            this._ADDRESS2 = this._cmdCommand.Parameters.Add("@ADDRESS2", SqlDbType.NVarChar);
            this._ADDRESS2.Direction = ParameterDirection.Input;
            this._ADDRESS2.Value = (ADDRESS2 == null) ? ((object) DBNull.Value) : ((object) ADDRESS2);
            this._PHONE = this._cmdCommand.Parameters.Add("@PHONE", SqlDbType.NVarChar);
            this._PHONE.Direction = ParameterDirection.Input;
            this._PHONE.Value = PHONE;
            this._FAX = this._cmdCommand.Parameters.Add("@FAX", SqlDbType.NVarChar);
            this._FAX.Direction = ParameterDirection.Input;
            this._FAX.Value = (FAX == null) ? ((object) DBNull.Value) : ((object) FAX);
            this._MOBILE = this._cmdCommand.Parameters.Add("@MOBILE", SqlDbType.NVarChar);
            this._MOBILE.Direction = ParameterDirection.Input;
            this._MOBILE.Value = (MOBILE == null) ? ((object) DBNull.Value) : ((object) MOBILE);
            this._EMAIL = this._cmdCommand.Parameters.Add("@EMAIL", SqlDbType.NVarChar);
            this._EMAIL.Direction = ParameterDirection.Input;
            this._EMAIL.Value = (EMAIL == null) ? ((object) DBNull.Value) : ((object) EMAIL);
            this._CONTACT_PERSON = this._cmdCommand.Parameters.Add("@CONTACT_PERSON", SqlDbType.NVarChar);
            this._CONTACT_PERSON.Direction = ParameterDirection.Input;
            this._CONTACT_PERSON.Value = (CONTACT_PERSON == null) ? ((object) DBNull.Value) : ((object) CONTACT_PERSON);
            this._CRG_DPT_ID = this._cmdCommand.Parameters.Add("@CRG_DPT_ID", SqlDbType.Int);
            this._CRG_DPT_ID.Direction = ParameterDirection.Input;
            this._CRG_DPT_ID.Value = CRG_DPT_ID.HasValue ? ((object) CRG_DPT_ID.Value) : ((object) DBNull.Value);
            this._CRG_CNT_CODE = this._cmdCommand.Parameters.Add("@CRG_CNT_CODE", SqlDbType.NVarChar);
            this._CRG_CNT_CODE.Direction = ParameterDirection.Input;
            this._CRG_CNT_CODE.Value = CRG_CNT_CODE;
            this._CRG_CTY_CODE = this._cmdCommand.Parameters.Add("@CRG_CTY_CODE", SqlDbType.Int);
            this._CRG_CTY_CODE.Direction = ParameterDirection.Input;
            this._CRG_CTY_CODE.Value = CRG_CTY_CODE;
            this._CRG_ARA_CODE = this._cmdCommand.Parameters.Add("@CRG_ARA_CODE", SqlDbType.Int);
            this._CRG_ARA_CODE.Direction = ParameterDirection.Input;
            this._CRG_ARA_CODE.Value = CRG_ARA_CODE;
            this._CRG_COM_ID = this._cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            this._CRG_COM_ID.Direction = ParameterDirection.Input;
            this._CRG_COM_ID.Value = CRG_COM_ID;
            this._CRG_BRN_ID = this._cmdCommand.Parameters.Add("@CRG_BRN_ID", SqlDbType.Int);
            this._CRG_BRN_ID.Direction = ParameterDirection.Input;
            this._CRG_BRN_ID.Value = CRG_BRN_ID;
            this._DEPT_TYPE = this._cmdCommand.Parameters.Add("@DEPT_TYPE", SqlDbType.Int);
            this._DEPT_TYPE.Direction = ParameterDirection.Input;
            this._DEPT_TYPE.Value = DEPT_TYPE;
            // Open comes before the try, so a failed Open leaves nothing for finally to close.
            this._conConnection.Open();
            try
            {
                // The affected-row count from ExecuteNonQuery is not returned, so an ID that
                // matches no row completes without error unless the procedure raises one.
                this._cmdCommand.ExecuteNonQuery();
            }
            finally
            {
                // The connection is closed whether ExecuteNonQuery succeeds or throws, and any
                // exception still reaches the caller.
                this._conConnection.Close();
            }
        }
    }
}
