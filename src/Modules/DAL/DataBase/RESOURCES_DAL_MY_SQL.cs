/*
 * Reads and writes localized resource entries in a MySQL database by calling stored procedures.
 * Each entry is keyed by resource object, name, culture, an application id and a company id. Every
 * public method follows the same path: create a fresh connection and command, point the command at
 * a stored procedure, add typed input parameters, pass the connection to
 * UtilitiesDAL.ProcessConnection, then execute. The connection, command, reader and parameter
 * objects are instance fields shared by all methods, and each call overwrites them with its own.
 * Get, GetResourceSets and Load read rows and release the connection before returning, Search
 * hands an open reader to the caller, and Insert, Update and Delete run non-query procedures.
 */
using System;
using OBRITIX.Framework.Common;
using System.Collections.Specialized;
using JalvoTro.DAL;
using System.Collections.Generic;
using MySql.Data.MySqlClient;

namespace Modules.DAL.DataBase
{
    /// <summary>
    /// All methods reassign the same connection, command, reader and parameter fields. Two calls
    /// running at once on one instance would therefore overwrite each other's objects, so an
    /// instance can serve only one call at a time.
    /// </summary>
    class RESOURCES_DAL_My_SQL
    {
        ///<summary>
        ///Instance of type <cref="MySqlConnection"> used to specify proccess to manipulate database</cref>.
        ///</summary>
        private MySqlConnection _conConnection;

        ///<summary>
        ///Instance of type <cref="MySqlCommand"> used to specify proccess to manipulate database</cref>.
        ///</summary>
        private MySqlCommand _cmdCommand;

        ///<summary>
        ///Instance of type <cref="MySqlDataReader"> used to specify proccess to manipulate database</cref>.
        ///</summary>
        private MySqlDataReader _dtrDataReader;

        ///<summary>
        ///Instance of type <cref="MySqlParameter"> used to get the parameter from database. 
        ///Represent a parameter to a <see cref="MySqlCommand"> and optionally, its mapping to <see cref="System.Data.DataColumn"> 
        ///</summary>
        private MySqlParameter _RESOURCE_OBJECT, _RESOURCE_NAME, _RESOURCE_VALUE, _CULTURE_NAME,_CAM_APP_ID,_CRG_COM_ID;

        ///<summary>
        ///Instance of type <cref="string"> used to store ConnectionString to database.
        ///Represent a sequence of characters that form a connection string definition
        ///</summary>
        private String _ConnectionString = UtilitiesDAL.MySQLConnectionString;

        ///<summary>
        ///method to Get the specified <see cref="string">RESOURCE_OBJECT</see> and <see cref="string">CULTURE_NAME</see> from the database. 
        ///</summary>
        ///<returns>
        ///representing a specified <see cref="ListDictionary">RESOURCE_OBJECT</see> and <see cref="string">CULTURE_NAME</see> .
        ///</returns>
        public ListDictionary Get(String RESOURCE_OBJECT, String CULTURE_NAME,int CAM_APP_ID,int COM_ID)
        {
            // ListDictionary holding the resource names and values returned from the database.
            ListDictionary Collection = new ListDictionary();

            // A new connection and command are created on every call, replacing whatever the
            // fields held from the previous call on this instance.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            // With CommandType set to StoredProcedure, CommandText is the procedure name rather
            // than SQL text. The parameter names added below must match the procedure's own
            // parameter names.
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_RESOURCES_GET";

            // Unlike Search, these values are passed through unchanged, with no conversion of
            // empty strings to DBNull. An empty culture name is therefore sent as an empty string.
            _RESOURCE_OBJECT = _cmdCommand.Parameters.Add("P_RESOURCE_OBJECT", MySqlDbType.VarChar);
            _RESOURCE_OBJECT.Direction = System.Data.ParameterDirection.Input;
            _RESOURCE_OBJECT.Value = RESOURCE_OBJECT;

            _CULTURE_NAME = _cmdCommand.Parameters.Add("P_CULTURE_NAME", MySqlDbType.VarChar);
            _CULTURE_NAME.Direction = System.Data.ParameterDirection.Input;
            _CULTURE_NAME.Value = CULTURE_NAME;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
            _CAM_APP_ID.Direction = System.Data.ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;


            // The COM_ID argument is sent as the procedure parameter P_CRG_COM_ID, and the same
            // pairing is used by every method in this class.
            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
            _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
            _CRG_COM_ID.Value = COM_ID;

            try
            {
                UtilitiesDAL.ProcessConnection(_conConnection);
                // CommandBehavior.CloseConnection ties the connection to the reader: closing the
                // reader also closes the connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                while (_dtrDataReader.Read())
                {
                    String myname = _dtrDataReader.GetString(_dtrDataReader.GetOrdinal("RESOURCE_NAME"));
                    String myvalue = _dtrDataReader.GetString(_dtrDataReader.GetOrdinal("RESOURCE_VALUE"));
                    
                    // ListDictionary.Add throws ArgumentException on a key already present. For
                    // example, rows (Title, A) then (Title, B) fail on the second Add, so the
                    // whole call ends in the catch block instead of returning either value.
                    Collection.Add(myname, myvalue);
                }

                // Closing the reader here already closes the connection because of
                // CloseConnection. The following Close and Dispose calls on the connection then
                // release it.
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();

                _conConnection.Close();
                _conConnection.Dispose();

                // When the procedure returns no rows, the loop never runs and an empty dictionary
                // is returned.
                return Collection;
            }
            catch (Exception ex)
            {
                _conConnection.Close(); 
                _conConnection.Dispose();

                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // The new exception keeps the original message and carries the original exception
                // as InnerException, so its type and stack trace stay reachable.
                throw new Exception(ex.Message, ex);

            }
            finally
            {
                // The finally block also runs after the return inside try, closing the connection
                // if either path left it open.
                if (_conConnection.State == System.Data.ConnectionState.Open)
                    _conConnection.Close();
            }

        }

        /// <summary>
        /// Returns the reader itself, still open, with the connection bound to it through
        /// CloseConnection. The caller must close or dispose the returned reader, which then closes
        /// the connection. A query with no matches yields a reader whose first Read returns false.
        /// </summary>
        public MySqlDataReader Search(String RESOURCE_OBJECT, String RESOURCE_NAME, String RESOURCE_VALUE, String CULTURE_NAME,int CAM_APP_ID, int COM_ID)
        {
            // Declare a instance of database connection and command/or statement object
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            // Database connection parameter
            _conConnection.ConnectionString = _ConnectionString;

            // System parameter assignment
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_RESOURCES_SEARCH";

            // Stored procedure's parameter assignment
            _RESOURCE_OBJECT = _cmdCommand.Parameters.Add("P_RESOURCE_OBJECT", MySqlDbType.VarChar);
            _RESOURCE_OBJECT.Direction = System.Data.ParameterDirection.Input;
            // A null or empty text filter is sent as DBNull, so the procedure receives SQL NULL
            // for it. For example, Search("", "Title", null, "en-US", 1, 2) sends NULL, 'Title',
            // NULL, 'en-US', 1, 2. The two integer ids are always sent as given, including 0.
            _RESOURCE_OBJECT.Value = string.IsNullOrEmpty(RESOURCE_OBJECT) ? (object)DBNull.Value : RESOURCE_OBJECT;

            _RESOURCE_NAME = _cmdCommand.Parameters.Add("P_RESOURCE_NAME", MySqlDbType.VarChar);
            _RESOURCE_NAME.Direction = System.Data.ParameterDirection.Input;
            _RESOURCE_NAME.Value = string.IsNullOrEmpty(RESOURCE_NAME) ? (object)DBNull.Value : RESOURCE_NAME;

            _RESOURCE_VALUE = _cmdCommand.Parameters.Add("P_RESOURCE_VALUE", MySqlDbType.VarChar);
            _RESOURCE_VALUE.Direction = System.Data.ParameterDirection.Input;
            _RESOURCE_VALUE.Value = string.IsNullOrEmpty(RESOURCE_VALUE) ? (object)DBNull.Value : RESOURCE_VALUE;

            _CULTURE_NAME = _cmdCommand.Parameters.Add("P_CULTURE_NAME", MySqlDbType.VarChar);
            _CULTURE_NAME.Direction = System.Data.ParameterDirection.Input;
            _CULTURE_NAME.Value = string.IsNullOrEmpty(CULTURE_NAME) ? (object)DBNull.Value : CULTURE_NAME;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
            _CAM_APP_ID.Direction = System.Data.ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
            _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
            _CRG_COM_ID.Value = COM_ID;

            try
            {
                UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                // There is no finally block here, because closing the connection before returning
                // would leave the caller with an unusable reader.
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // The connection and command are closed and disposed only when the connection is
                // Open. If the failure happened before it opened, they are left as they are.
                if (_conConnection.State == System.Data.ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }


                // The reader is closed only when the field holds one, which covers a failure after
                // ExecuteReader assigned it.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }

                // The rethrown exception keeps the message but attaches ex.InnerException rather
                // than ex. If the failure had no inner exception, the new one has none either.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Builds a list of the RESOURCE_OBJECT value of each row the procedure returns for one
        /// application and company, in the order the rows arrive. Repeated values are kept as they
        /// come, and no rows gives an empty list.
        /// </summary>
        public List<String> GetResourceSets(int CAM_APP_ID, int COM_ID)
        {

            List<String> strCollection = new List<string>();

            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_RESOURCES_GET_RES_OBJ";

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
            _CAM_APP_ID.Direction = System.Data.ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
            _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
            _CRG_COM_ID.Value = COM_ID;

            try
            {
                UtilitiesDAL.ProcessConnection(_conConnection);
                // The reader is opened with CloseConnection, so the Close below also shuts the
                // connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                while (_dtrDataReader.Read())
                {
                    // Convert.ToString turns a DBNull column into an empty string instead of
                    // throwing, so a NULL RESOURCE_OBJECT appears in the list as "".
                    strCollection.Add(Convert.ToString(_dtrDataReader["RESOURCE_OBJECT"]));
                }

                _dtrDataReader.Close();
                _dtrDataReader.Dispose();


                _conConnection.Close();
                _conConnection.Dispose();

            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _conConnection.Dispose();
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                _cmdCommand.Dispose();
                // Only the message of the failure is kept. The original exception is not attached
                // as InnerException.
                throw new Exception(ex.Message);
            }

            // This return is reached only when the try block completed, since the catch always
            // throws.
            return strCollection;
        }

        /// <summary>
        /// Adds one resource through the insert procedure. All six values are sent unchanged, so
        /// empty strings are stored as empty strings, not NULL.
        /// </summary>
        public void Insert(string RESOURCE_OBJECT, string RESOURCE_NAME, string RESOURCE_VALUE,string CULTURE_NAME,int CAM_APP_ID, int COM_ID)
        {
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                // The using blocks dispose the connection and command whenever they exit, normally
                // or by exception. By the time the catch block runs, both have already been
                // disposed.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_RESOURCES_INSERT";

                        _RESOURCE_OBJECT = _cmdCommand.Parameters.Add("P_RESOURCE_OBJECT", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _RESOURCE_OBJECT.Direction = System.Data.ParameterDirection.Input;
                        _RESOURCE_OBJECT.Value = RESOURCE_OBJECT;

                        _RESOURCE_NAME = _cmdCommand.Parameters.Add("P_RESOURCE_NAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _RESOURCE_NAME.Direction = System.Data.ParameterDirection.Input;
                        _RESOURCE_NAME.Value = RESOURCE_NAME;

                        _RESOURCE_VALUE = _cmdCommand.Parameters.Add("P_RESOURCE_VALUE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _RESOURCE_VALUE.Direction = System.Data.ParameterDirection.Input;
                        _RESOURCE_VALUE.Value = RESOURCE_VALUE;

                        _CULTURE_NAME = _cmdCommand.Parameters.Add("P_CULTURE_NAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _CULTURE_NAME.Direction = System.Data.ParameterDirection.Input;
                        _CULTURE_NAME.Value = CULTURE_NAME;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = System.Data.ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        // ProcessConnection is called only after every parameter is set, directly
                        // before execution.
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // The affected-row count from ExecuteNonQuery is discarded, so this method
                        // reports nothing about how many rows the procedure changed.
                        _conConnection.Close();

                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The new exception's message is the string LogLibrary.WriteErrorLog returns for
                // the failure. Its inner exception is the failure's own InnerException, not the
                // failure itself.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        /// <summary>
        /// Although every argument is taken by ref, only RESOURCE_VALUE is ever written back. The
        /// other five are sent as inputs and left unchanged. RESOURCE_VALUE is not sent to the
        /// procedure at all.
        /// </summary>
        public void Load(ref string RESOURCE_OBJECT, ref string RESOURCE_NAME, ref string RESOURCE_VALUE,ref string CULTURE_NAME,ref int CAM_APP_ID, ref int COM_ID)
        {
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_RESOURCES_LOAD";

                        _RESOURCE_OBJECT = _cmdCommand.Parameters.Add("P_RESOURCE_OBJECT", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _RESOURCE_OBJECT.Direction = System.Data.ParameterDirection.Input;
                        _RESOURCE_OBJECT.Value = RESOURCE_OBJECT;

                        _RESOURCE_NAME = _cmdCommand.Parameters.Add("P_RESOURCE_NAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _RESOURCE_NAME.Direction = System.Data.ParameterDirection.Input;
                        _RESOURCE_NAME.Value = RESOURCE_NAME;

                        _CULTURE_NAME = _cmdCommand.Parameters.Add("P_CULTURE_NAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _CULTURE_NAME.Direction = System.Data.ParameterDirection.Input;
                        _CULTURE_NAME.Value = CULTURE_NAME;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = System.Data.ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                        // Only the first row is read, and any further rows are ignored. With no
                        // rows, RESOURCE_VALUE keeps what the caller passed in: a caller passing
                        // "" for a missing entry gets "" back, the same as for a stored empty
                        // value.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            // Convert.ToString maps a NULL column to an empty string, so a stored
                            // NULL also comes back as "".
                            RESOURCE_VALUE = Convert.ToString(_dtrDataReader["RESOURCE_VALUE"]);
                        }

                        // Closing the reader closes the connection through CloseConnection. The
                        // explicit disposals run before the surrounding using blocks end.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }

        }

        /// <summary>
        /// Sends all six values to the update procedure unchanged. Which row is changed, and
        /// whether one must exist, is decided by the procedure, not here.
        /// </summary>
        public void Update(string RESOURCE_OBJECT, string RESOURCE_NAME, string RESOURCE_VALUE, string CULTURE_NAME, int CAM_APP_ID, int CRG_COM_ID)
        {
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_RESOURCES_UPDATE";

                        _RESOURCE_OBJECT = _cmdCommand.Parameters.Add("P_RESOURCE_OBJECT", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _RESOURCE_OBJECT.Direction = System.Data.ParameterDirection.Input;
                        _RESOURCE_OBJECT.Value = RESOURCE_OBJECT;

                        _RESOURCE_NAME = _cmdCommand.Parameters.Add("P_RESOURCE_NAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _RESOURCE_NAME.Direction = System.Data.ParameterDirection.Input;
                        _RESOURCE_NAME.Value = RESOURCE_NAME;

                        _RESOURCE_VALUE = _cmdCommand.Parameters.Add("P_RESOURCE_VALUE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _RESOURCE_VALUE.Direction = System.Data.ParameterDirection.Input;
                        _RESOURCE_VALUE.Value = RESOURCE_VALUE;

                        _CULTURE_NAME = _cmdCommand.Parameters.Add("P_CULTURE_NAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _CULTURE_NAME.Direction = System.Data.ParameterDirection.Input;
                        _CULTURE_NAME.Value = CULTURE_NAME;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = System.Data.ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // As in Insert, the affected-row count is discarded, so an update that
                        // matches no row returns normally.
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Same wrapping as in Insert: the logged message becomes the message, and the
                // failure's InnerException is attached.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }

        }

        /// <summary>
        /// Deletes the resource of one company: object, name, culture, application id and company id
        /// are passed.
        /// </summary>
        public void Delete(String RESOURCE_OBJECT, String RESOURCE_NAME, String CULTURE_NAME,int CAM_APP_ID, int COM_ID)
        {
            // Follows the same shape as Insert and Update, but sends no value parameter: object,
            // name, culture, application id and company id identify what the procedure deletes.
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_RESOURCES_DELETE";

                        _RESOURCE_OBJECT = _cmdCommand.Parameters.Add("P_RESOURCE_OBJECT", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _RESOURCE_OBJECT.Direction = System.Data.ParameterDirection.Input;
                        _RESOURCE_OBJECT.Value = RESOURCE_OBJECT;

                        _RESOURCE_NAME = _cmdCommand.Parameters.Add("P_RESOURCE_NAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _RESOURCE_NAME.Direction = System.Data.ParameterDirection.Input;
                        _RESOURCE_NAME.Value = RESOURCE_NAME;

                        _CULTURE_NAME = _cmdCommand.Parameters.Add("P_CULTURE_NAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _CULTURE_NAME.Direction = System.Data.ParameterDirection.Input;
                        _CULTURE_NAME.Value = CULTURE_NAME;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = System.Data.ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // ExecuteNonQuery's result is ignored, so deleting an entry that does not
                        // exist raises no error in this method.
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The failure is logged through LogLibrary.WriteErrorLog, whose returned string
                // becomes the message of the rethrown exception.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
    }
}
