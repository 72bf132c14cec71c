/*
 * Wraps the city stored procedures in one class. Each public method builds a fresh SqlConnection
 * and a stored-procedure SqlCommand from the shared connection string, binds its arguments as
 * typed input parameters and runs the procedure. Most methods close the connection before
 * returning, but LoadAll and LoadByCountry hand back an open SqlDataReader made with
 * CloseConnection, so the connection lives until the caller closes that reader. Load and LoadByID
 * copy one row into ref arguments, Insert returns the new ID through an out argument, and Delete
 * turns a foreign-key error into a returned message. The connection, command, reader and parameter
 * fields are reassigned by every call, so two overlapping calls on one instance would replace each
 * other's objects in those fields.
 */
namespace Organizations.DAL.DataBase
{
    using JalvoTro.DAL;
    using System;
    using System.Data;
    using System.Data.SqlClient;

    /// <summary>
    /// Holds no city data itself; its fields only point at the ADO.NET objects of the latest call.
    /// </summary>
    internal class CITIES_DAL_SQL
    {
        public CITIES_DAL_SQL()
        {
        }

        private SqlConnection _conConnection;
        private SqlCommand _cmdCommand;
        /// <summary>
        /// After LoadAll or LoadByCountry, this refers to the same reader the caller is still
        /// reading from.
        /// </summary>
        private SqlDataReader _dtrDataReader;
        private SqlDataAdapter _dataAdapter;

        /// <summary>
        /// Each points at the matching parameter of the most recent command that added it, and is
        /// replaced by the next such call.
        /// </summary>
        private SqlParameter _CODE;
        private SqlParameter _CRG_CNT_CODE;
        private SqlParameter _NAME;
        private SqlParameter _NAME2;
        private SqlParameter _PHONE_CODE;
        private SqlParameter _ID;
        private SqlParameter _CITY_TYPE;
        private SqlParameter _CRG_CTY_CODE;

        /// <summary>
        /// Copied from UtilitiesDAL when the instance is created, so a later change to
        /// UtilitiesDAL.SQLConnectionString does not reach an existing instance.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.SQLConnectionString;

        /// <summary>
        /// Returns an open reader over CRG_CITIES_LOAD_BY_COUNTRY for strCountryCode; the caller
        /// owns it and must close it, which also closes the connection.
        /// </summary>
        public SqlDataReader LoadByCountry(string strCountryCode)
        {
            try
            {
                this._conConnection = new SqlConnection();
                this._cmdCommand = new SqlCommand();
                this._dataAdapter = new SqlDataAdapter();

                this._conConnection.ConnectionString = this._ConnectionString;
                this._cmdCommand.Connection = this._conConnection;

                this._cmdCommand.CommandType = CommandType.StoredProcedure;
                this._cmdCommand.CommandText = "CRG_CITIES_LOAD_BY_COUNTRY";

                // NVarChar with no size lets SqlClient size the parameter from the value passed.
                this._CRG_CNT_CODE = this._cmdCommand.Parameters.Add("@CRG_CNT_CODE", SqlDbType.NVarChar);
                this._CRG_CNT_CODE.Direction = ParameterDirection.Input;
                this._CRG_CNT_CODE.Value = strCountryCode;

                this._conConnection.Open();

                // CloseConnection ties the connection's lifetime to the reader, because this
                // method returns before any row is read and cannot close the connection itself.
                this._dtrDataReader = this._cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return this._dtrDataReader;
            }
            catch (Exception ex)
            {
                // On failure the open connection and command are released here, since no reader
                // reached the caller.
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
                // Rethrows as a plain Exception carrying the original message and the original's
                // InnerException, so a caller catching SqlException will not catch this one.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Returns an empty string on success, or a message when the delete hits the foreign-key
        /// error number; other failures propagate.
        /// </summary>
        public string Delete(int CODE,string CRG_CNT_CODE)
        {
            string errMsg = string.Empty;

            try
            {
                this._conConnection = new SqlConnection();
                this._cmdCommand = new SqlCommand();

                this._conConnection.ConnectionString = this._ConnectionString;
                this._cmdCommand.Connection = this._conConnection;

                this._cmdCommand.CommandType = CommandType.StoredProcedure;
                this._cmdCommand.CommandText = "CRG_CITIES_Delete";

                this._CODE = this._cmdCommand.Parameters.Add("@CODE", SqlDbType.Int);
                this._CODE.Direction = ParameterDirection.Input;
                this._CODE.Value = CODE;

                // The delete is keyed on both CODE and CRG_CNT_CODE.
                this._CRG_CNT_CODE = this._cmdCommand.Parameters.Add("@CRG_CNT_CODE", SqlDbType.NVarChar);
                this._CRG_CNT_CODE.Direction = ParameterDirection.Input;
                this._CRG_CNT_CODE.Value = CRG_CNT_CODE;

                this._conConnection.Open();

                this._cmdCommand.ExecuteNonQuery();

                this._conConnection.Close();
            }

            catch (SqlException ex)
            {
                // Only a SqlException whose Number equals UtilitiesDAL.ForeignKeyErrorNumber
                // becomes a returned message; any other number is rethrown, and non-SQL exceptions
                // are not caught here at all.
                if (ex.Number == UtilitiesDAL.ForeignKeyErrorNumber)
                {
                    // The message is the fixed prefix followed directly by the text of
                    // UtilitiesDAL.TableName.CRG_CITIES.ToString().
                    errMsg = "ErrMsgCannotDeleteFromTable" + UtilitiesDAL.TableName.CRG_CITIES.ToString();
                }
                else
                {
                    throw ex;
                }
            }
            finally
            {
                // Also runs after the Close inside the try; closing an already closed
                // SqlConnection has no effect, so the second call changes nothing.
                this._conConnection.Close();
            }

            return errMsg;
        }

        /// <summary>
        /// Runs CRG_CITIES_INSERT and reads the new ID from the first column of the first result
        /// row via ExecuteScalar; the returned string is always empty.
        /// </summary>
        public string Insert(Int32 CODE,String CRG_CNT_CODE,String NAME,String NAME2,Int32 PHONE_CODE,out Int32? ID,Int32? CITY_TYPE,Int32? CRG_CTY_CODE)
        {
            string strErrorMessage = string.Empty;

            this._conConnection = new SqlConnection();
            this._cmdCommand = new SqlCommand();

            this._conConnection.ConnectionString = this._ConnectionString;
            this._cmdCommand.Connection = this._conConnection;

            this._cmdCommand.CommandType = CommandType.StoredProcedure;
            this._cmdCommand.CommandText = "CRG_CITIES_INSERT";

            this._CODE = this._cmdCommand.Parameters.Add("@CODE", SqlDbType.Int);
            this._CODE.Direction = ParameterDirection.Input;
            this._CODE.Value = CODE;

            // CRG_CNT_CODE and NAME are passed unchanged, so a C# null in either is not turned
            // into DBNull as NAME2 is.
            this._CRG_CNT_CODE = this._cmdCommand.Parameters.Add("@CRG_CNT_CODE", SqlDbType.NVarChar);
            this._CRG_CNT_CODE.Direction = ParameterDirection.Input;
            this._CRG_CNT_CODE.Value = CRG_CNT_CODE;

            this._NAME = this._cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            this._NAME.Direction = ParameterDirection.Input;
            this._NAME.Value = NAME;

            this._NAME2 = this._cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            this._NAME2.Direction = ParameterDirection.Input;
            this._NAME2.Value = NAME2 == null? DBNull.Value : (object)NAME2;

            this._PHONE_CODE = this._cmdCommand.Parameters.Add("@PHONE_CODE", SqlDbType.Int);
            this._PHONE_CODE.Direction = ParameterDirection.Input;
            this._PHONE_CODE.Value = PHONE_CODE;

            this._CITY_TYPE = this._cmdCommand.Parameters.Add("@CITY_TYPE", SqlDbType.Int);
            this._CITY_TYPE.Direction = ParameterDirection.Input;
            this._CITY_TYPE.Value = CITY_TYPE == null? DBNull.Value : (object)CITY_TYPE;

            this._CRG_CTY_CODE = this._cmdCommand.Parameters.Add("@CRG_CTY_CODE", SqlDbType.Int);
            this._CRG_CTY_CODE.Direction = ParameterDirection.Input;
            // A null CITY_TYPE or CRG_CTY_CODE is mapped to DBNull, as NAME2 is, so SqlClient
            // sends NULL for the parameter.
            this._CRG_CTY_CODE.Value = CRG_CTY_CODE == null? DBNull.Value : (object)CRG_CTY_CODE;

            // The connection is opened before the try, so only the execute step is covered by the
            // finally that closes it.
            this._conConnection.Open();

            try
            {
                // ExecuteScalar gives null when the procedure returns no rows, which
                // Convert.ToInt32 turns into 0; a DBNull first column instead makes Convert throw
                // InvalidCastException.
                ID = Convert.ToInt32(this._cmdCommand.ExecuteScalar());
            }
            finally
            {
                this._conConnection.Close();
            }

            return strErrorMessage;
        }

        /// <summary>
        /// Looks a city up by CODE and overwrites every ref argument from the returned row; if no
        /// row comes back, all arguments keep the values the caller passed in.
        /// </summary>
        public void Load(ref Int32 CODE,ref String CRG_CNT_CODE,ref String NAME,ref String NAME2,ref Int32 PHONE_CODE,ref Int32? ID,ref Int32? CITY_TYPE,ref Int32? CRG_CTY_CODE)
        {
            this._conConnection = new SqlConnection();
            this._cmdCommand = new SqlCommand();

            this._conConnection.ConnectionString = this._ConnectionString;
            this._cmdCommand.Connection = this._conConnection;

            this._cmdCommand.CommandType = CommandType.StoredProcedure;
            this._cmdCommand.CommandText = "CRG_CITIES_Load";

            this._CODE = this._cmdCommand.Parameters.Add("@CODE", SqlDbType.Int);
            this._CODE.Direction = ParameterDirection.Input;
            this._CODE.Value = CODE;

            this._conConnection.Open();

            // With CloseConnection, closing the reader below also closes the connection, so the
            // later connection Close has no further effect.
            this._dtrDataReader = this._cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

            if (this._dtrDataReader.HasRows)
            {
                // Only the first row is read; any further rows are ignored.
                this._dtrDataReader.Read();
                // Convert.ToInt32 throws on DBNull, so CODE and PHONE_CODE must be non-null, while
                // Convert.ToString turns a DBNull CRG_CNT_CODE or NAME into an empty string.
                CODE = Convert.ToInt32(this._dtrDataReader["CODE"]);
                CRG_CNT_CODE = Convert.ToString(this._dtrDataReader["CRG_CNT_CODE"]);
                NAME = Convert.ToString(this._dtrDataReader["NAME"]);
                // A NULL NAME2 comes back as an empty string, not null, so a city inserted with
                // NAME2 null loads with NAME2 "".
                NAME2 = this._dtrDataReader["NAME2"] == DBNull.Value ? "" : (String)this._dtrDataReader["NAME2"];
                PHONE_CODE = Convert.ToInt32(this._dtrDataReader["PHONE_CODE"]);
                // The nullable columns map DBNull to null instead of throwing.
                if (this._dtrDataReader["ID"] != DBNull.Value) { ID = Convert.ToInt32(this._dtrDataReader["ID"]); } else { ID = null; }    
                if (this._dtrDataReader["CITY_TYPE"] != DBNull.Value) { CITY_TYPE = Convert.ToInt32(this._dtrDataReader["CITY_TYPE"]); } else { CITY_TYPE = null; }    
                if (this._dtrDataReader["CRG_CTY_CODE"] != DBNull.Value) { CRG_CTY_CODE = Convert.ToInt32(this._dtrDataReader["CRG_CTY_CODE"]); } else { CRG_CTY_CODE = null; }    
            }

            this._dtrDataReader.Close();
            this._conConnection.Close();
        }

        /// <summary>
        /// Same row copy as Load, but keyed on ID; ID must have a value on entry, since ID.Value
        /// throws InvalidOperationException when it is null.
        /// </summary>
        public void LoadByID(ref Int32 CODE,ref String CRG_CNT_CODE,ref String NAME,ref String NAME2,ref Int32 PHONE_CODE,ref Int32? ID,ref Int32? CITY_TYPE,ref Int32? CRG_CTY_CODE)
        {
            this._conConnection = new SqlConnection();
            this._cmdCommand = new SqlCommand();

            this._conConnection.ConnectionString = this._ConnectionString;
            this._cmdCommand.Connection = this._conConnection;

            this._cmdCommand.CommandType = CommandType.StoredProcedure;
            this._cmdCommand.CommandText = "CRG_CITIES_LOAD_BY_ID";

            this._ID = this._cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            this._ID.Direction = ParameterDirection.Input;
            // Only ID is sent; the other ref arguments are outputs only, and their incoming values
            // are ignored.
            this._ID.Value = ID.Value;

            this._conConnection.Open();

            this._dtrDataReader = this._cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

            if (this._dtrDataReader.HasRows)
            {
                this._dtrDataReader.Read();
                CODE = Convert.ToInt32(this._dtrDataReader["CODE"]);
                CRG_CNT_CODE = Convert.ToString(this._dtrDataReader["CRG_CNT_CODE"]);
                NAME = Convert.ToString(this._dtrDataReader["NAME"]);
                NAME2 = this._dtrDataReader["NAME2"] == DBNull.Value ? "" : (String)this._dtrDataReader["NAME2"];
                PHONE_CODE = Convert.ToInt32(this._dtrDataReader["PHONE_CODE"]);
                if (this._dtrDataReader["ID"] != DBNull.Value) { ID = Convert.ToInt32(this._dtrDataReader["ID"]); } else { ID = null; }    
                if (this._dtrDataReader["CITY_TYPE"] != DBNull.Value) { CITY_TYPE = Convert.ToInt32(this._dtrDataReader["CITY_TYPE"]); } else { CITY_TYPE = null; }    
                if (this._dtrDataReader["CRG_CTY_CODE"] != DBNull.Value) { CRG_CTY_CODE = Convert.ToInt32(this._dtrDataReader["CRG_CTY_CODE"]); } else { CRG_CTY_CODE = null; }    
            }

            this._dtrDataReader.Close();
            this._conConnection.Close();
        }

        /// <summary>
        /// Same reader hand-off as LoadByCountry but with no parameters; the caller must close the
        /// returned reader to release the connection.
        /// </summary>
        public SqlDataReader LoadAll()
        {
            try
            {
                this._conConnection = new SqlConnection();
                this._cmdCommand = new SqlCommand();
                this._dataAdapter = new SqlDataAdapter();

                this._conConnection.ConnectionString = this._ConnectionString;
                this._cmdCommand.Connection = this._conConnection;

                this._cmdCommand.CommandType = CommandType.StoredProcedure;
                this._cmdCommand.CommandText = "CRG_CITIES_Load_All";

                this._conConnection.Open();

                this._dtrDataReader = this._cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return this._dtrDataReader;
            }
            catch (Exception ex)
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
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Updates the row identified by CODE through CRG_CITIES_Update; it has no ID parameter,
        /// and null CITY_TYPE, CRG_CTY_CODE or NAME2 are sent as NULL.
        /// </summary>
        public void Update(Int32 CODE,String CRG_CNT_CODE,String NAME,String NAME2,Int32 PHONE_CODE,Int32? CITY_TYPE,Int32? CRG_CTY_CODE)
        {
            this._conConnection = new SqlConnection();
            this._cmdCommand = new SqlCommand();

            this._conConnection.ConnectionString = this._ConnectionString;
            this._cmdCommand.Connection = this._conConnection;

            this._cmdCommand.CommandType = CommandType.StoredProcedure;
            this._cmdCommand.CommandText = "CRG_CITIES_Update";

            this._CODE = this._cmdCommand.Parameters.Add("@CODE", SqlDbType.Int);
            this._CODE.Direction = ParameterDirection.Input;
            this._CODE.Value = CODE;

            this._CRG_CNT_CODE = this._cmdCommand.Parameters.Add("@CRG_CNT_CODE", SqlDbType.NVarChar);
            this._CRG_CNT_CODE.Direction = ParameterDirection.Input;
            this._CRG_CNT_CODE.Value = CRG_CNT_CODE;

            this._NAME = this._cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            this._NAME.Direction = ParameterDirection.Input;
            this._NAME.Value = NAME;

            this._NAME2 = this._cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            this._NAME2.Direction = ParameterDirection.Input;
            this._NAME2.Value = NAME2 == null? DBNull.Value : (object)NAME2;

            this._PHONE_CODE = this._cmdCommand.Parameters.Add("@PHONE_CODE", SqlDbType.Int);
            this._PHONE_CODE.Direction = ParameterDirection.Input;
            this._PHONE_CODE.Value = PHONE_CODE;

            this._CITY_TYPE = this._cmdCommand.Parameters.Add("@CITY_TYPE", SqlDbType.Int);
            this._CITY_TYPE.Direction = ParameterDirection.Input;
            this._CITY_TYPE.Value = CITY_TYPE == null? DBNull.Value : (object)CITY_TYPE;

            this._CRG_CTY_CODE = this._cmdCommand.Parameters.Add("@CRG_CTY_CODE", SqlDbType.Int);
            this._CRG_CTY_CODE.Direction = ParameterDirection.Input;
            this._CRG_CTY_CODE.Value = CRG_CTY_CODE == null? DBNull.Value : (object)CRG_CTY_CODE;

            this._conConnection.Open();

            // The affected-row count is not checked, so this method itself raises nothing when
            // CODE matches no row.
            this._cmdCommand.ExecuteNonQuery();

            this._conConnection.Close();
        }

        public void UpdateByID(Int32 CODE,String CRG_CNT_CODE,String NAME,String NAME2,Int32 PHONE_CODE,Int32? ID,Int32? CITY_TYPE,Int32? CRG_CTY_CODE)
        {
            this._conConnection = new SqlConnection();
            this._cmdCommand = new SqlCommand();

            this._conConnection.ConnectionString = this._ConnectionString;
            this._cmdCommand.Connection = this._conConnection;

            this._cmdCommand.CommandType = CommandType.StoredProcedure;
            this._cmdCommand.CommandText = "CRG_CITIES_UPDATE_BY_ID";

            this._CODE = this._cmdCommand.Parameters.Add("@CODE", SqlDbType.Int);
            this._CODE.Direction = ParameterDirection.Input;
            this._CODE.Value = CODE;

            this._ID = this._cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            this._ID.Direction = ParameterDirection.Input;
            this._ID.Value = ID.Value;

            this._CRG_CNT_CODE = this._cmdCommand.Parameters.Add("@CRG_CNT_CODE", SqlDbType.NVarChar);
            this._CRG_CNT_CODE.Direction = ParameterDirection.Input;
            this._CRG_CNT_CODE.Value = CRG_CNT_CODE;

            this._NAME = this._cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            this._NAME.Direction = ParameterDirection.Input;
            this._NAME.Value = NAME;

            this._NAME2 = this._cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            this._NAME2.Direction = ParameterDirection.Input;
            this._NAME2.Value = NAME2 == null? DBNull.Value : (object)NAME2;

            this._PHONE_CODE = this._cmdCommand.Parameters.Add("@PHONE_CODE", SqlDbType.Int);
            this._PHONE_CODE.Direction = ParameterDirection.Input;
            this._PHONE_CODE.Value = PHONE_CODE;

            this._CITY_TYPE = this._cmdCommand.Parameters.Add("@CITY_TYPE", SqlDbType.Int);
            this._CITY_TYPE.Direction = ParameterDirection.Input;
            this._CITY_TYPE.Value = CITY_TYPE == null? DBNull.Value : (object)CITY_TYPE;

            this._CRG_CTY_CODE = this._cmdCommand.Parameters.Add("@CRG_CTY_CODE", SqlDbType.Int);
            this._CRG_CTY_CODE.Direction = ParameterDirection.Input;
            this._CRG_CTY_CODE.Value = CRG_CTY_CODE == null? DBNull.Value : (object)CRG_CTY_CODE;

            this._conConnection.Open();

            // As in Update, the returned row count is discarded.
            this._cmdCommand.ExecuteNonQuery();

            this._conConnection.Close();
        }
    }

}
