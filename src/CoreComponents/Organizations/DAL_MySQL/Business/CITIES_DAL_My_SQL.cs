using System;
namespace CoreComponents.Organizations.DAL_MySQL.Business
{
    /// <summary>
    /// Calls MySQL stored procedures for city records. Each method replaces the shared connection,
    /// command and parameter fields, so one instance must not run two calls at once.
    /// </summary>
    internal class CITIES_DAL_My_SQL
    {
        MySql.Data.MySqlClient.MySqlConnection _conConnection;
        MySql.Data.MySqlClient.MySqlCommand _cmdCommand;
        MySql.Data.MySqlClient.MySqlDataReader _dtrDataReader;
        MySql.Data.MySqlClient.MySqlDataAdapter _dataAdapter;
        MySql.Data.MySqlClient.MySqlParameter _RefCursor;
        MySql.Data.MySqlClient.MySqlParameter _CODE;
        MySql.Data.MySqlClient.MySqlParameter _CRG_CNT_CODE;
        MySql.Data.MySqlClient.MySqlParameter _NAME;
        MySql.Data.MySqlClient.MySqlParameter _NAME2;
        MySql.Data.MySqlClient.MySqlParameter _PHONE_CODE;
        MySql.Data.MySqlClient.MySqlParameter _ID;
        MySql.Data.MySqlClient.MySqlParameter _CITY_TYPE;
        MySql.Data.MySqlClient.MySqlParameter _CRG_CTY_CODE;
        MySql.Data.MySqlClient.MySqlParameter _ERR_MSG;


        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.MySQLConnectionString;

        /// <summary>
        /// Returns an open reader over the cities of one country. The caller owns the reader and
        /// must close it, which also closes the connection because of CloseConnection.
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

              // The connection is opened by ProcessConnection, so nothing here calls Open before
              // the reader is executed.
              JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection); 
              
              // CloseConnection ties the connection's lifetime to the reader, which lets the
              // method return without closing anything itself.
              _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection); 
              return _dtrDataReader; 
            } 
            catch (Exception e )
            { 

              // On failure the connection is closed only if it had reached the Open state; a
              // failure before opening leaves nothing to close.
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
              // The rethrow keeps the message and the inner exception of the caught exception, but
              // not its stack trace or its type.
              throw new Exception(e.Message, e.InnerException); 
            }
        }


        /// <summary>
        /// Deletes one city and returns the text the procedure writes to P_ERR_MSG, converted with
        /// ToString.
        /// </summary>
        public String Delete(Int32 CODE, String CRG_CNT_CODE) 
        {
            _conConnection = new  MySql.Data.MySqlClient.MySqlConnection(); 
            _cmdCommand = new  MySql.Data.MySqlClient.MySqlCommand(); 
        
            try
		    { 
                // The using blocks dispose the connection and command on success; the catch block
                // closes them again on failure.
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
                    // The output buffer is 200 characters, so a longer message from the procedure
                    // would not fit.
                    _ERR_MSG.Size = 200;
                    _ERR_MSG.Value = null;

                    _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar); 
                    _CRG_CNT_CODE.Direction = System.Data.ParameterDirection.Input; 
                    _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                    JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection); 
                    _cmdCommand.ExecuteNonQuery(); 

                    // The parameter is read by name, so the name must match the one added above
                    // exactly.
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
                // The error is logged first, and the text returned by WriteErrorLog becomes the
                // message of the new exception.
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }



        /// <summary>
        /// Updates a city by code. ID must have a value, because ID.Value throws
        /// InvalidOperationException when it is null.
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
                    // A null ID fails here, before the connection is opened.
                    _ID.Value = ID.Value;

                    _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar); 
                    _CRG_CNT_CODE.Direction = System.Data.ParameterDirection.Input;
                    _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                    _NAME = _cmdCommand.Parameters.Add("P_NAME", MySql.Data.MySqlClient.MySqlDbType.VarChar); 
                    _NAME.Direction = System.Data.ParameterDirection.Input; 
                    _NAME.Value = NAME;

                    _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySql.Data.MySqlClient.MySqlDbType.VarChar); 
                    _NAME2.Direction = System.Data.ParameterDirection.Input; 
                    // A null NAME2 is sent as DBNull. The other reference arguments are passed as
                    // they are.
                    _NAME2.Value = (NAME2 == null) ? System.DBNull.Value : (Object)NAME2;

                    _PHONE_CODE = _cmdCommand.Parameters.Add("P_PHONE_CODE", MySql.Data.MySqlClient.MySqlDbType.Int32); 
                    _PHONE_CODE.Direction = System.Data.ParameterDirection.Input; 
                    _PHONE_CODE.Value = PHONE_CODE;

                    _CITY_TYPE = _cmdCommand.Parameters.Add("P_CITY_TYPE", MySql.Data.MySqlClient.MySqlDbType.Int32); 
                    _CITY_TYPE.Direction = System.Data.ParameterDirection.Input; 
                    // CITY_TYPE and CRG_CTY_CODE are assigned as nullable values. A null boxes to
                    // a null reference rather than DBNull.
                    _CITY_TYPE.Value = CITY_TYPE;

                    _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", MySql.Data.MySqlClient.MySqlDbType.Int32); 
                    _CRG_CTY_CODE.Direction = System.Data.ParameterDirection.Input; 
                    _CRG_CTY_CODE.Value = CRG_CTY_CODE;

                    JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection); 
                    _cmdCommand.ExecuteNonQuery(); 
                   
                    // Explicit close before the using blocks dispose the connection; the dispose
                    // that follows then has nothing left to close.
                    _conConnection.Close(); 
                  }
                }
            } 
            catch (Exception e) 
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }



    }
}
