/*
 * Reads and writes city records in MySQL, with each public method wrapping a single stored
 * procedure. Every method builds a fresh connection and command and binds typed parameters, with
 * null optional values becoming DBNull. It then calls UtilitiesDAL.ProcessConnection before
 * executing. The Load methods copy one row back through ref parameters, and LoadAll and
 * LoadByCountry return an open reader for the caller to consume. Insert, Delete and the writes
 * share an output error-message parameter convention. Failures in most methods are logged through
 * LogLibrary and rethrown.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MySql.Data.MySqlClient;
namespace CoreComponents.Organizations.DAL_MySQL
{
    internal class CITIES_DAL_My_SQL
    {
        #region Variables

        /// <summary>
        /// These connection, command, reader and parameter fields are reassigned at the start of
        /// every method, so they only hold the objects of the latest call on this instance.
        /// </summary>
        private MySqlConnection _conConnection;
        private MySqlCommand _cmdCommand;
        private MySqlDataReader _dtrDataReader;
        private MySqlDataAdapter _dataAdapter;
        private MySqlParameter _CODE;
        private MySqlParameter _CRG_CNT_CODE;
        private MySqlParameter _NAME;
        private MySqlParameter _NAME2;
        private MySqlParameter _PHONE_CODE;
        private MySqlParameter _ID;
        private MySqlParameter _CITY_TYPE;
        private MySqlParameter _CRG_CTY_CODE;

        /// <summary>
        /// Output parameter through which the Insert and Delete procedures report an error text,
        /// sized to 200 characters where it is added.
        /// </summary>
        private MySqlParameter _ERR_MSG;

        /// <summary>
        /// Read once when the instance is created, so every method of one instance uses the same
        /// MySQL connection string.
        /// </summary>
        string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.MySQLConnectionString;

        #endregion

        #region Insert and Update

        /// <summary>
        /// Adds a city and returns the procedure's P_ERR_MSG text. CODE and CRG_CNT_CODE are bound
        /// as given, while NAME2, CITY_TYPE and CRG_CTY_CODE may be null and are then sent as
        /// database NULL. The method returns normally only when the procedure reports the literal
        /// text "null"; any other message is turned into an exception.
        /// </summary>
        public string Insert(int CODE, string CRG_CNT_CODE, string NAME, string NAME2, int PHONE_CODE, int? CITY_TYPE, int? CRG_CTY_CODE)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                // The using blocks dispose the connection and command on leaving, including after
                // the early throw below, so the explicit Close calls only end the connection
                // sooner.
                using (_conConnection)
                using (_cmdCommand)
                {
                    string errMSG = string.Empty;
                    _conConnection.ConnectionString = _ConnectionString;

                    _cmdCommand.Connection = _conConnection;

                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_CITIES_INSERT";

                    _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.Int32);
                    _CODE.Direction = ParameterDirection.Input;
                    _CODE.Value = CODE;

                    _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", MySqlDbType.VarChar);
                    _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                    _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                    _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                    _NAME.Direction = ParameterDirection.Input;
                    _NAME.Value = NAME;

                    _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                    _NAME2.Direction = ParameterDirection.Input;
                    // Casting to object lets the null-coalescing operator fall back to
                    // DBNull.Value, because a plain null parameter value is not sent as SQL NULL
                    // the same way.
                    _NAME2.Value = (object)NAME2 ?? DBNull.Value;

                    _PHONE_CODE = _cmdCommand.Parameters.Add("P_PHONE_CODE", MySqlDbType.Int32);
                    _PHONE_CODE.Direction = ParameterDirection.Input;
                    _PHONE_CODE.Value = PHONE_CODE;

                    _CITY_TYPE = _cmdCommand.Parameters.Add("P_CITY_TYPE", MySqlDbType.Int32);
                    _CITY_TYPE.Direction = ParameterDirection.Input;
                    // For example, CITY_TYPE = 3 binds the boxed 3, while CITY_TYPE = null binds
                    // DBNull.Value.
                    _CITY_TYPE.Value = CITY_TYPE.HasValue ? (object)CITY_TYPE.Value : DBNull.Value;

                    _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", MySqlDbType.Int32);
                    _CRG_CTY_CODE.Direction = ParameterDirection.Input;
                    _CRG_CTY_CODE.Value = CRG_CTY_CODE.HasValue ? (object)CRG_CTY_CODE.Value : DBNull.Value;

                    
                    // Output direction with a fixed size of 200 lets the procedure write back an
                    // error text of up to 200 characters.
                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.VarChar);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    _ERR_MSG.Value = null;
                    _ERR_MSG.Size = 200;
                    // Every method here hands its connection to ProcessConnection right before
                    // executing the command.
                    JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                    _cmdCommand.ExecuteNonQuery();
                    // The output value is converted to text and compared with the literal string
                    // "null". For example, if the procedure writes "null", the method returns
                    // "null"; if it writes a duplicate-code message, that message is thrown and
                    // then caught below.
                    errMSG = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                    if (errMSG != null && errMSG != "null")
                    {
                        throw new Exception(errMSG.ToString());
                    }
                    _conConnection.Close();
                    return errMSG;
                }
            }
            catch (Exception ex)
            {
                // All failures, including the error text raised above, are logged through
                // WriteErrorLog. They are rethrown as a new Exception whose message is the value
                // that call returns and whose inner exception is the original's InnerException.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Looks up one city by CODE and country code and writes its columns back into the ref
        /// arguments. When no row matches, none of the ref arguments are changed, so callers see
        /// their own input values.
        /// </summary>
        public void Load(ref int CODE, ref string CRG_CNT_CODE, ref string NAME, ref string NAME2, ref int PHONE_CODE, ref int? ID, ref int? CITY_TYPE, ref int? CRG_CTY_CODE)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                using (_cmdCommand)
                {
                    _conConnection.ConnectionString = _ConnectionString;

                    _cmdCommand.Connection = _conConnection;

                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_CITIES_Load";

                    _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.Int32);
                    _CODE.Direction = ParameterDirection.Input;
                    _CODE.Value = CODE;

                    _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", MySqlDbType.VarChar);
                    _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                    _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                    JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                    // CloseConnection makes closing the reader also close the connection it was
                    // opened on.
                    _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                    // Only the first row is read; if the procedure returned more than one, the
                    // rest are ignored.
                    if (_dtrDataReader.HasRows)
                    {
                        _dtrDataReader.Read();
                        CODE = Convert.ToInt32(_dtrDataReader["CODE"]);
                        CRG_CNT_CODE = Convert.ToString(_dtrDataReader["CRG_CNT_CODE"]);
                        NAME = Convert.ToString(_dtrDataReader["NAME"]);
                        // The direct string cast needs the column to be text when it is not NULL,
                        // and a NULL second name comes back as "" rather than null.
                        NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                        PHONE_CODE = Convert.ToInt32(_dtrDataReader["PHONE_CODE"]);

                        // ID, CITY_TYPE and CRG_CTY_CODE are nullable, so a NULL column becomes
                        // null instead of reaching Convert.ToInt32.
                        if (_dtrDataReader["ID"] != DBNull.Value)
                        {
                            ID =  Convert.ToInt32(_dtrDataReader["ID"]);
                        } else {
                            ID = null;
                        }
                        if(_dtrDataReader["CITY_TYPE"] != DBNull.Value)
                        {
                            CITY_TYPE = Convert.ToInt32(_dtrDataReader["CITY_TYPE"]);
                        } else {
                            CITY_TYPE = null;
                        }

                        if (_dtrDataReader["CRG_CTY_CODE"] != DBNull.Value)
                        {
                           CRG_CTY_CODE =  Convert.ToInt32(_dtrDataReader["CRG_CTY_CODE"]);
                        }
                        else
                        {
                            CRG_CTY_CODE = null;
                        }
                        
                    }
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                    _conConnection.Close();
                    _conConnection.Dispose();
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Same row mapping as Load, but the city is found by its ID. On a hit, the ref arguments,
        /// including ID itself, are overwritten from the row; on a miss they keep their input
        /// values.
        /// </summary>
        public void LoadByID(ref int CODE, ref string CRG_CNT_CODE, ref string NAME, ref string NAME2, ref int PHONE_CODE,ref int? ID ,ref int? CITY_TYPE, ref int? CRG_CTY_CODE)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                using (_cmdCommand)
                {
                    _conConnection.ConnectionString = _ConnectionString;

                    _cmdCommand.Connection = _conConnection;

                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_CITIES_LOAD_BY_ID";

                    _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                    _ID.Direction = ParameterDirection.Input;
                    // ID must have a value on entry, since reading .Value of an empty Int32?
                    // throws InvalidOperationException before the query runs.
                    _ID.Value = ID.Value;
                    JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                    _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                    if (_dtrDataReader.HasRows)
                    {
                        _dtrDataReader.Read();
                        CODE = Convert.ToInt32(_dtrDataReader["CODE"]);
                        CRG_CNT_CODE = Convert.ToString(_dtrDataReader["CRG_CNT_CODE"]);
                        NAME = Convert.ToString(_dtrDataReader["NAME"]);
                        NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                        PHONE_CODE = Convert.ToInt32(_dtrDataReader["PHONE_CODE"]);

                        if (_dtrDataReader["ID"] != DBNull.Value)
                        {
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                        }
                        else
                        {
                            ID = null;
                        }
                        if (_dtrDataReader["CITY_TYPE"] != DBNull.Value)
                        {
                            CITY_TYPE = Convert.ToInt32(_dtrDataReader["CITY_TYPE"]);
                        }
                        else
                        {
                            CITY_TYPE = null;
                        }

                        if (_dtrDataReader["CRG_CTY_CODE"] != DBNull.Value)
                        {
                            CRG_CTY_CODE = Convert.ToInt32(_dtrDataReader["CRG_CTY_CODE"]);
                        }
                        else
                        {
                            CRG_CTY_CODE = null;
                        }
                    }
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                    _conConnection.Close();
                    _conConnection.Dispose();
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Returns an open reader over all cities without disposing anything, so the caller owns
        /// the reader. Closing it also closes the connection because of CloseConnection.
        /// </summary>
        public MySqlDataReader LoadAll()
        {
            try
            {

                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();
                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;

                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_CITIES_Load_All";

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Cleanup here checks the connection state and whether a reader exists. The
                // exception is rethrown with only the message and the original's InnerException,
                // and it is not passed to LogLibrary as the other methods do.
                if (_conConnection.State == ConnectionState.Open)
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
                throw new Exception(ex.Message, ex.InnerException);
            }
        }


        /// <summary>
        /// Writes new values for a city identified by the same fields as Insert. It uses the same
        /// null-to-DBNull rules, but has no error-message output and returns nothing.
        /// </summary>
        public void Update(int CODE, string CRG_CNT_CODE, string NAME, string NAME2, int PHONE_CODE, int? CITY_TYPE, int? CRG_CTY_CODE)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                using (_cmdCommand)
                {
                    _conConnection.ConnectionString = _ConnectionString;

                    _cmdCommand.Connection = _conConnection;

                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_CITIES_Update";

                    _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.Int32);
                    _CODE.Direction = ParameterDirection.Input;
                    _CODE.Value = CODE;

                    _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", MySqlDbType.VarChar);
                    _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                    _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                    _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                    _NAME.Direction = ParameterDirection.Input;
                    _NAME.Value = NAME;

                    _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                    _NAME2.Direction = ParameterDirection.Input;
                    _NAME2.Value = (object)NAME2 ?? DBNull.Value; 

                    _PHONE_CODE = _cmdCommand.Parameters.Add("P_PHONE_CODE", MySqlDbType.Int32);
                    _PHONE_CODE.Direction = ParameterDirection.Input;
                    _PHONE_CODE.Value = PHONE_CODE;

                    _CITY_TYPE = _cmdCommand.Parameters.Add("P_CITY_TYPE", MySqlDbType.Int32);
                    _CITY_TYPE.Direction = ParameterDirection.Input;
                    _CITY_TYPE.Value = CITY_TYPE.HasValue ? (object)CITY_TYPE.Value : DBNull.Value;

                    _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", MySqlDbType.Int32);
                    _CRG_CTY_CODE.Direction = ParameterDirection.Input;
                    _CRG_CTY_CODE.Value = CRG_CTY_CODE.HasValue ? (object)CRG_CTY_CODE.Value : DBNull.Value;
                    
                    JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                    _cmdCommand.ExecuteNonQuery();
                    _conConnection.Close();
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        #endregion

        /// <summary>
        /// Returns an open reader over the cities whose country code matches strCountryCode. The
        /// caller must close the reader, which also closes the connection.
        /// </summary>
        public MySql.Data.MySqlClient.MySqlDataReader LoadByCountry(String strCountryCode) 
        { 
            try
            { 

              _conConnection = new MySql.Data.MySqlClient.MySqlConnection(); 
              _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand(); 
              _dataAdapter = new MySql.Data.MySqlClient.MySqlDataAdapter(); 

              _conConnection.ConnectionString = _ConnectionString; 

              _cmdCommand.Connection = _conConnection; 
              _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure; 
              _cmdCommand.CommandText =  "DBPKG_ORGANIZATIONS_BUSINESS_CRG_CITIES_LOAD_BY_COUNTRY"; 

              _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar); 
              _CRG_CNT_CODE.Direction = System.Data.ParameterDirection.Input; 
              _CRG_CNT_CODE.Value = strCountryCode;

              JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection); 
              
              _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection); 
              return _dtrDataReader; 
            } 
            catch (Exception e )
            { 

              if (_conConnection.State == System.Data.ConnectionState.Open )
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
              // Failures are not logged here; only the message and the original's InnerException
              // travel upward.
              throw new Exception(e.Message, e.InnerException); 
            }
        }


        /// <summary>
        /// Removes a city by CODE and country code and returns whatever text the procedure places
        /// in P_ERR_MSG. Unlike Insert, it does not turn that text into an exception, so the caller
        /// must inspect the returned string.
        /// </summary>
        public String Delete(Int32 CODE, String CRG_CNT_CODE) 
        {
            _conConnection = new  MySql.Data.MySqlClient.MySqlConnection(); 
            _cmdCommand = new  MySql.Data.MySqlClient.MySqlCommand(); 
        
            try
		    { 
                using (_conConnection)
                { 
                  using (_cmdCommand)
                  { 

                    _conConnection.ConnectionString = _ConnectionString; 
              
                    _cmdCommand.Connection = _conConnection; 
                    _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure; 
                    _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS_CRG_CITIES_Delete"; 
              
                    _CODE = _cmdCommand.Parameters.Add("P_CODE", MySql.Data.MySqlClient.MySqlDbType.Int32); 
                    _CODE.Direction = System.Data.ParameterDirection.Input; 
                    _CODE.Value = CODE;

                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySql.Data.MySqlClient.MySqlDbType.VarChar); 
                    _ERR_MSG.Direction = System.Data.ParameterDirection.Output; 
                    _ERR_MSG.Size = 200;
                    _ERR_MSG.Value = null;

                    _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar); 
                    _CRG_CNT_CODE.Direction = System.Data.ParameterDirection.Input; 
                    _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                    JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection); 
                    _cmdCommand.ExecuteNonQuery(); 

                    // Value.ToString() works on a DBNull output too and gives "" in that case, so
                    // strResult is never null once this line completes.
                    String strResult = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString(); 

                    _conConnection.Close(); 

                    return strResult;
                  } 
                } //using
		    } 
            catch (Exception e) 
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }



        /// <summary>
        /// Updates the city selected by ID, sending every other field as its new value. ID must be
        /// non-null for the same reason as in LoadByID.
        /// </summary>
        public void UpdateByID(Int32 CODE, String CRG_CNT_CODE, String NAME, String NAME2, Int32 PHONE_CODE, Nullable<Int32> ID, Nullable<Int32> CITY_TYPE, Nullable<Int32> CRG_CTY_CODE) 
        {
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection(); 
            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand(); 
        
            try
		    {
                using (_conConnection)
                { 
                  using (_cmdCommand)
                  { 

                    _conConnection.ConnectionString = _ConnectionString; 
              
                    _cmdCommand.Connection = _conConnection; 
                    _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure; 
                    _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_CITIES_UPDATE_BY_ID"; 
              
                    _CODE = _cmdCommand.Parameters.Add("P_CODE", MySql.Data.MySqlClient.MySqlDbType.Int32); 
                    _CODE.Direction = System.Data.ParameterDirection.Input; 
                    _CODE.Value = CODE;

                    _ID = _cmdCommand.Parameters.Add("P_ID", MySql.Data.MySqlClient.MySqlDbType.Int32); 
                    _ID.Direction = System.Data.ParameterDirection.Input; 
                    _ID.Value = ID.Value;

                    _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar); 
                    _CRG_CNT_CODE.Direction = System.Data.ParameterDirection.Input;
                    _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                    _NAME = _cmdCommand.Parameters.Add("P_NAME", MySql.Data.MySqlClient.MySqlDbType.VarChar); 
                    _NAME.Direction = System.Data.ParameterDirection.Input; 
                    _NAME.Value = NAME;

                    _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySql.Data.MySqlClient.MySqlDbType.VarChar); 
                    _NAME2.Direction = System.Data.ParameterDirection.Input; 
                    // Same null-to-DBNull rule as Insert and Update, written as a conditional
                    // instead of the null-coalescing operator.
                    _NAME2.Value = (NAME2 == null) ? System.DBNull.Value : (Object)NAME2;

                    _PHONE_CODE = _cmdCommand.Parameters.Add("P_PHONE_CODE", MySql.Data.MySqlClient.MySqlDbType.Int32); 
                    _PHONE_CODE.Direction = System.Data.ParameterDirection.Input; 
                    _PHONE_CODE.Value = PHONE_CODE;

                    _CITY_TYPE = _cmdCommand.Parameters.Add("P_CITY_TYPE", MySql.Data.MySqlClient.MySqlDbType.Int32); 
                    _CITY_TYPE.Direction = System.Data.ParameterDirection.Input; 
                    // CITY_TYPE and CRG_CTY_CODE are assigned as the nullable values themselves,
                    // without the DBNull conversion used in Insert and Update.
                    _CITY_TYPE.Value = CITY_TYPE;

                    _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", MySql.Data.MySqlClient.MySqlDbType.Int32); 
                    _CRG_CTY_CODE.Direction = System.Data.ParameterDirection.Input; 
                    _CRG_CTY_CODE.Value = CRG_CTY_CODE;

                    JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection); 
                    _cmdCommand.ExecuteNonQuery(); 
                   
                    _conConnection.Close(); 
                  }
                }
            } 
            catch (Exception e) 
            {
                // Wraps and logs the failure exactly as Insert and Update do.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }
    }
}
