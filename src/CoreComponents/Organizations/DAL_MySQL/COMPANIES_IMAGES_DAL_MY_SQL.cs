/*
 * Wraps seven MySQL stored procedures for company image records: search, insert, load one record
 * by ID or by code, load all images of a company, update and delete. Every method builds a fresh
 * connection and stored-procedure command in shared instance fields, binds its arguments as named
 * P_ parameters, and passes the connection to UtilitiesDAL.ProcessConnection before executing.
 * Search and LoadAll return a live reader opened with CommandBehavior.CloseConnection, so the
 * caller owns it, and closing it releases the connection. The other methods finish inside using
 * blocks and hand back results through a return value or ref parameters.
 */
using System;
using MySql.Data.MySqlClient;
using System.Data;
using System.Security;

using System.Data.Common;



using JalvoTro.DAL;

namespace CoreComponents.Organizations.DAL_MySQL
{
    /// <summary>
    /// Instances keep the objects of the latest call in fields, so each call overwrites what the
    /// previous one left. A reader already returned to a caller still holds its own connection and
    /// command.
    /// </summary>
    internal class COMPANIES_IMAGES_DAL_My_SQL
    {
        #region ">> FIELDS"

        MySqlConnection _conConnection;

        MySqlCommand _cmdCommand;

        /// <summary>
        /// Holds the reader from the latest Search, LoadAll, Load or load-by-code call.
        /// </summary>
        MySqlDataReader _dtrDataReader;

        MySqlDataAdapter _dataAdapter;

        /// <summary>
        /// These parameter handles are reassigned by whichever method binds them. Results are read
        /// back through the command's Parameters collection, not through these fields.
        /// </summary>
        MySqlParameter _ID;

        MySqlParameter _NAME;

        MySqlParameter _CODE;

        MySqlParameter _TYPE;

        MySqlParameter _URL;

        MySqlParameter _CRG_COM_ID;

        MySqlParameter _CAM_APP_ID;

        MySqlParameter _WIDTH;

        MySqlParameter _HEIGHT;

        MySqlParameter _BACKGROUND_COLOR;

        /// <summary>
        /// Used only by Insert, as an output parameter that receives the procedure's message.
        /// </summary>
        MySqlParameter _ERR_MSG;

        /// <summary>
        /// Read from UtilitiesDAL once, when the instance is constructed; each method copies it
        /// into its new connection.
        /// </summary>
        string _ConnectionString = UtilitiesDAL.MySQLConnectionString;
        #endregion

        #region ">> FUNCTIONS"

        #region ">> COMPANIES_IMAGES_SEARCH"

        /// <summary>
        /// COMPANIES_IMAGES_SEARCH
        /// </summary>
        public MySqlDataReader Search(string NAME, string CODE, int TYPE, int CRG_COM_ID, int? CAM_APP_ID)
        {
    
                // No using block here: disposing the connection on return would invalidate the
                // reader handed to the caller.
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = this._ConnectionString;
                _cmdCommand.Connection = _conConnection;

                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_COMPANIES_IMAGES_SEARCH";

                _TYPE = _cmdCommand.Parameters.Add("P_TYPE", MySqlDbType.Int32);
                _TYPE.Direction = ParameterDirection.Input;
                _TYPE.Value = TYPE;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;

                _CAM_APP_ID =_cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                // A null CAM_APP_ID is sent as DBNull. For example, null becomes SQL NULL while 5
                // is sent as 5. Insert and Update use the same mapping.
                _CAM_APP_ID.Value = CAM_APP_ID.HasValue ? CAM_APP_ID.Value : (object)DBNull.Value;

                _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                _NAME.Direction = ParameterDirection.Input;
                // A null NAME or CODE becomes DBNull, so the procedure receives an explicit SQL
                // NULL instead of an unset value.
                _NAME.Value = NAME ?? (object)DBNull.Value;

                _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                _CODE.Direction = ParameterDirection.Input;
                _CODE.Value = CODE ?? (object)DBNull.Value;

                #region ">> EXECUTE"
                try
                {
                    // ExecuteReader below needs an open connection, so this helper must run first.
                    UtilitiesDAL.ProcessConnection(_conConnection);
                    // CloseConnection ties the connection's lifetime to the reader. The method
                    // returns with the connection still open, and it closes only when the caller
                    // closes or disposes the returned reader.
                    _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                    return _dtrDataReader;
                }
                catch (Exception e)
                {
                    // On failure the connection and command are closed and disposed only when the
                    // connection is open.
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
                    // The rethrown exception keeps the message and the original's inner exception,
                    // but not the original exception or its type. Nothing is logged on this path.
                    throw new Exception(e.Message, e.InnerException);
                }
                #endregion

        }//FN COMPANIES_IMAGES_SEARCH
        #endregion

        #region ">> COMPANIES_IMAGES_INSERT"

        /// <summary>
        /// COMPANIES_IMAGES_INSERT
        /// </summary>
        /// <returns>P_ID(NUMBER)</returns>
        public int Insert(int ID, string NAME, string CODE, int TYPE, string URL, int CRG_COM_ID, string WIDTH, string HEIGHT, string BACKGROUND_COLOR, int? CAM_APP_ID, ref string strMSG)
        {
            // Created before the try so the catch block can reach them. The using statements below
            // dispose them whether the block exits normally or by exception.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                _conConnection.ConnectionString = this._ConnectionString;
                _cmdCommand.Connection = _conConnection;

                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_COMPANIES_IMAGES_INSERT";

                _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                // InputOutput: the caller's ID goes in, and whatever the procedure leaves in P_ID
                // is read back after execution as the return value.
                _ID.Direction = ParameterDirection.InputOutput;
                _ID.Value = ID;

                _TYPE = _cmdCommand.Parameters.Add("P_TYPE", MySqlDbType.Int32);
                _TYPE.Direction = ParameterDirection.Input;
                _TYPE.Value = TYPE;

                _URL = _cmdCommand.Parameters.Add("P_URL", MySqlDbType.VarChar);
                _URL.Direction = ParameterDirection.Input;
                _URL.Value = URL;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;

                _CAM_APP_ID =_cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = CAM_APP_ID.HasValue ? CAM_APP_ID.Value : (object)DBNull.Value;

                _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                _NAME.Direction = ParameterDirection.Input;
                // Unlike Search and Update, NAME and CODE are bound as given, with no
                // null-to-DBNull mapping.
                _NAME.Value = NAME;

                _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                _CODE.Direction = ParameterDirection.Input;
                _CODE.Value = CODE;

                _WIDTH = _cmdCommand.Parameters.Add("P_WIDTH", MySqlDbType.VarChar);
                _WIDTH.Direction = ParameterDirection.Input;
                _WIDTH.Value = WIDTH;

                _HEIGHT = _cmdCommand.Parameters.Add("P_HEIGHT", MySqlDbType.VarChar);
                _HEIGHT.Direction = ParameterDirection.Input;
                _HEIGHT.Value = HEIGHT;

                _BACKGROUND_COLOR = _cmdCommand.Parameters.Add("P_BACKGROUND_COLOR", MySqlDbType.VarChar);
                _BACKGROUND_COLOR.Direction = ParameterDirection.Input;
                _BACKGROUND_COLOR.Value = BACKGROUND_COLOR;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                // A variable-length output string needs a Size. This one caps the returned message
                // at 200 characters.
                _ERR_MSG.Size = 200;
                _ERR_MSG.Value = null;

                #region ">> EXECUTE"

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.ExecuteNonQuery();

                // strMSG is a ref argument, so the caller sees the message even when the next
                // check throws.
                strMSG = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();

                // Any non-empty message counts as failure. The exception thrown here is caught
                // below, logged and rethrown, so no ID is returned.
                if (strMSG != null && strMSG != string.Empty)
                    throw new Exception(strMSG.ToString());


                // The value goes through ToString before conversion. For example, an output of 42
                // becomes "42" and then 42. A DBNull output becomes an empty string, which
                // Convert.ToInt32 rejects with a FormatException that lands in the catch.
                int returnValue = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                _conConnection.Close();
                return returnValue;

                #endregion
                    }
                }
            }
            catch (Exception exc)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The log writer's return value becomes the new exception's message. Its inner
                // exception is the original's inner exception, so callers do not receive the
                // original exception or its type.
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exc), exc.InnerException);
            }
        }//FN COMPANIES_IMAGES_INSERT
        #endregion

        #region ">> COMPANIES_IMAGES_LOAD"

        /// <summary>
        /// COMPANIES_IMAGES_LOAD
        /// </summary>
        public void Load(ref int ID, ref string NAME, ref string CODE, ref int TYPE, ref int CRG_COM_ID, ref string URL, ref string WIDTH, ref string HEIGHT, ref string BACKGROUND_COLOR, ref int? CAM_APP_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = this._ConnectionString;
                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_COMPANIES_IMAGES_LOAD";

                        // Only P_ID is bound; it alone selects the row.
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        #region ">> EXECUTE"

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // With CloseConnection, closing the reader below also closes the
                        // connection.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        // When no row matches, every ref argument is left as the caller passed it.
                        // Only the first row is read, even if the procedure returns several.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();

                            // ID, TYPE and CRG_COM_ID go through Convert.ToInt32, which throws an
                            // InvalidCastException on a DBNull column. That exception reaches the
                            // catch and is logged.
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);

                            // NAME and CODE turn SQL NULL into an empty string.
                            NAME = _dtrDataReader["NAME"] != DBNull.Value ? _dtrDataReader["NAME"].ToString() : "";

                            CODE = _dtrDataReader["CODE"] != DBNull.Value ? _dtrDataReader["CODE"].ToString() : "";

                            TYPE = Convert.ToInt32(_dtrDataReader["TYPE"]);

                            CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);

                            // URL, WIDTH, HEIGHT and BACKGROUND_COLOR call ToString directly,
                            // which also gives an empty string for DBNull.
                            URL = _dtrDataReader["URL"].ToString();

                            // CAM_APP_ID is the only nullable result. SQL NULL maps to null, and a
                            // column value of 3 gives 3.
                            if (_dtrDataReader["CAM_APP_ID"] != DBNull.Value)
                            {
                                CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                            }
                            else
                            {
                                CAM_APP_ID = null;
                            }


                            WIDTH = _dtrDataReader["WIDTH"].ToString();

                            HEIGHT = _dtrDataReader["HEIGHT"].ToString();

                            BACKGROUND_COLOR = _dtrDataReader["BACKGROUND_COLOR"].ToString();
                         }

                          // Explicit cleanup on the normal path. The using blocks then dispose the
                          // connection and command again on exit.
                          _dtrDataReader.Close();
                          _dtrDataReader.Dispose();
                          _conConnection.Close();
                         _conConnection.Dispose();

                        #endregion

                    }
                }
            }
            catch (Exception exc)
            {
                 _conConnection.Close();
                 _cmdCommand.Dispose();
                 // Errors are logged and rethrown the same way as in Insert.
                 throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exc), exc.InnerException);
            }
        }//FN COMPANIES_IMAGES_LOAD
        #endregion

        #region ">> COMPANIES_IMAGES_LOADALL"

        /// <summary>
        /// COMPANIES_IMAGES_LOADALL
        /// </summary>
        public MySqlDataReader LoadAll(int COM_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();

                _conConnection.ConnectionString = this._ConnectionString;
                _cmdCommand.Connection = _conConnection;

                _cmdCommand.CommandType = CommandType.StoredProcedure;
                // This procedure is filtered only by the company ID, which is passed in as COM_ID.
                _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_APIS_GET_COMPANIES_IMAGES";

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID",MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                #region ">> EXECUTE"

                UtilitiesDAL.ProcessConnection(_conConnection);
                // As with Search, the caller must close the returned reader to close the
                // connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;

                #endregion

            }
            catch (Exception exc)
            {
                // Failure cleanup follows the same rules as Search.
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
                throw new Exception(exc.Message, exc.InnerException);
            }
        }//FN COMPANIES_IMAGES_LOADALL
        #endregion

        #region ">> COMPANIES_IMAGES_UPDATE"

        /// <summary>
        /// COMPANIES_IMAGES_UPDATE
        /// </summary>
        public void Update(int ID,string NAME,string CODE,int TYPE,string URL,int CRG_COM_ID,string WIDTH,string HEIGHT,string BACKGROUND_COLOR, int? CAM_APP_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = this._ConnectionString;
                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_COMPANIES_IMAGES_UPDATE";

                        // P_ID is input-only here, unlike in Insert, so no ID is read back.
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _TYPE = _cmdCommand.Parameters.Add("P_TYPE", MySqlDbType.Int32);
                        _TYPE.Direction = ParameterDirection.Input;
                        _TYPE.Value = TYPE;

                        _URL = _cmdCommand.Parameters.Add("P_URL", MySqlDbType.VarChar);
                        _URL.Direction = ParameterDirection.Input;
                        _URL.Value = URL;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _CAM_APP_ID =_cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID.HasValue ? CAM_APP_ID.Value : (object)DBNull.Value;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        // NAME and CODE get the null-to-DBNull mapping, while URL, WIDTH, HEIGHT
                        // and BACKGROUND_COLOR are bound as given.
                        _NAME.Value = NAME ?? (object)DBNull.Value;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE ?? (object)DBNull.Value;

                        _WIDTH = _cmdCommand.Parameters.Add("P_WIDTH", MySqlDbType.VarChar);
                        _WIDTH.Direction = ParameterDirection.Input;
                        _WIDTH.Value = WIDTH;

                        _HEIGHT = _cmdCommand.Parameters.Add("P_HEIGHT", MySqlDbType.VarChar);
                        _HEIGHT.Direction = ParameterDirection.Input;
                        _HEIGHT.Value = HEIGHT;

                        _BACKGROUND_COLOR = _cmdCommand.Parameters.Add("P_BACKGROUND_COLOR", MySqlDbType.VarChar);
                        _BACKGROUND_COLOR.Direction = ParameterDirection.Input;
                        _BACKGROUND_COLOR.Value = BACKGROUND_COLOR;

                        #region ">> EXECUTE"

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // The rows-affected count returned by ExecuteNonQuery is discarded, and no
                        // output parameter is checked.
                        _cmdCommand.ExecuteNonQuery();

                         _conConnection.Close();


                        #endregion
                    }
                }
            }
            catch (Exception exc)
            {
                 _conConnection.Close();
                 _cmdCommand.Dispose();
                 // Logged and rethrown the same way as in Insert.
                 throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exc), exc.InnerException);
            }
        }//FN COMPANIES_IMAGES_UPDATE
        #endregion

        #region ">> COMPANIES_IMAGES_DELETE"

        /// <summary>
        /// COMPANIES_IMAGES_DELETE
        /// </summary>
        public void Delete(int ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = this._ConnectionString;
                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_COMPANIES_IMAGES_DELETE";

                        // Only the ID identifies the row to remove.
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        #region ">> EXECUTE"

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // As in Update, the result count is ignored and nothing is returned to the
                        // caller.
                        _cmdCommand.ExecuteNonQuery();

                         _conConnection.Close();

                        #endregion
                    }
                }
            }
            catch (Exception exc)
            {
                 _conConnection.Close();
                 _cmdCommand.Dispose();
                 throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exc), exc.InnerException);
            }
        }//FN COMPANIES_IMAGES_DELETE
        #endregion

        #region ">> COMPANIES_IMAGES_LOAD_BYCODE"

        /// <summary>
        /// COMPANIES_IMAGES_LOAD_BYCODE
        /// </summary>
        public void LOAD_COMPANIES_IMAGES_BYCODE(ref int ID, ref string NAME, ref string CODE, ref int TYPE, ref int CRG_COM_ID, ref string URL, ref int COM_ID, ref string WIDTH, ref string HEIGHT, ref string BACKGROUND_COLOR,ref int? CAM_APP_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = this._ConnectionString;
                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_COMPANIES_IMAGES_BYCODE";

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                        _CODE.Direction = ParameterDirection.Input;
                        // The lookup uses CODE plus a company ID. A null CODE is sent as DBNull.
                        _CODE.Value = CODE ?? (object)DBNull.Value;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // The company filter comes from the COM_ID argument. The CRG_COM_ID
                        // argument is never sent; it is only written from the result row.
                        _CRG_COM_ID.Value = COM_ID;

                        #region ">> EXECUTE"
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        // Row handling matches Load: only the first row is read, and the ref
                        // arguments stay untouched when nothing matches.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();

                            ID = Convert.ToInt32(_dtrDataReader["ID"]);

                            NAME = _dtrDataReader["NAME"] != DBNull.Value ? _dtrDataReader["NAME"].ToString() : "";

                            CODE = _dtrDataReader["CODE"] != DBNull.Value ? _dtrDataReader["CODE"].ToString() : "";

                            TYPE = Convert.ToInt32(_dtrDataReader["TYPE"]);

                            CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);

                            URL = _dtrDataReader["URL"].ToString();

                            if (_dtrDataReader["CAM_APP_ID"] != DBNull.Value)
                            {
                                // Same conversion as in Load: SQL NULL gives null, any other value
                                // is converted to an int.
                                CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                            }
                            else
                            {
                                CAM_APP_ID = null;
                            }

                            WIDTH = _dtrDataReader["WIDTH"].ToString();

                            HEIGHT = _dtrDataReader["HEIGHT"].ToString();

                            BACKGROUND_COLOR = _dtrDataReader["BACKGROUND_COLOR"].ToString();
                        }

                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();

                        #endregion

                    }
                }
            }
            catch (Exception exc)
            {
                // Unlike the catch blocks of Insert, Load, Update and Delete, this one also
                // disposes the connection before logging and rethrowing.
                _conConnection.Close();
                _conConnection.Dispose();
                _cmdCommand.Dispose();
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exc), exc.InnerException);
            }
        }//FN COMPANIES_IMAGES_LOAD_BYCODE
        #endregion

        #endregion

    }
}
