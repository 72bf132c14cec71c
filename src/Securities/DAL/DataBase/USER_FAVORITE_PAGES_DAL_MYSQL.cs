/*
 * Wraps MySQL stored procedures that add, remove, rename, list and check a user's favorite pages.
 * Each public method creates its own connection and command, binds parameters by name, runs the
 * procedure and then reads output parameters or a result set. The connection, command, adapter and
 * parameter fields are shared instance state that every call overwrites, so they hold only the
 * objects of the most recent call. Delete, Insert and RENAMEPAGE treat a non-empty P_ERROR_MSG
 * output as failure and rethrow it through LogLibrary.WriteErrorLog. LoadFavoritePages returns
 * rows as a DataTable, and CheckIsFavoritePage turns an integer output into a bool.
 */
using System;
using System.Data;
using OBRITIX.Framework.Common;
using MySql.Data.MySqlClient;
using JalvoTro.DAL;


namespace Securities.DAL.DataBase
{
    public class USER_FAVORITE_PAGES_DAL_MYSQL
    {
        /// <summary>
        /// Read once from UtilitiesDAL.MySQLConnectionString when the instance is constructed, and
        /// reused by every method.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.MySQLConnectionString;
        MySqlConnection _conConnection;
        MySqlCommand _cmdCommand;
        MySqlDataReader _dtrDataReader;
        MySqlDataAdapter _dataAdapter;
        /// <summary>
        /// Parameter handles are reassigned on each call; methods read outputs back through
        /// Parameters["name"] rather than through these fields.
        /// </summary>
        MySqlParameter _RefCursor, _ERR_CODE, _ERR_MSG, _USERNAME, _CAM_SMU_ID, _CAM_APP_ID, _IsFavorite, _LANGAUGE_ID, _CRG_COM_ID, _CUSTOM_NAME;
        /// <summary>
        /// Runs the delete procedure for the given user and the two ids. It returns the error
        /// message text only when that text is empty or the literal "null"; any other text becomes
        /// an exception.
        /// </summary>
        public string Delete(string USERNAME, int CAM_SMU_ID, int CAM_APP_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                // Disposing through using means the connection created just above is released when
                // the block exits, whether by return or by throw.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USER_FAVORITE_PAGES_DELETE";

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;

                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        // Both error outputs are declared as 200-character VarChar values for the
                        // procedure to fill.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        // The connection goes to UtilitiesDAL.ProcessConnection before execution
                        // instead of being opened here with Open as Insert does.
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        string strResult = string.Empty;
                        // A DBNull output turns into an empty string through ToString, so the
                        // check below treats it as success.
                        strResult = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        _conConnection.Close();
                        // For example, if the procedure sets P_ERROR_MSG to "not found", an
                        // exception with that text is thrown. The catch below receives it and
                        // rethrows whatever text WriteErrorLog returns.
                        if (strResult != "" && strResult != "null")
                        {
                            throw new Exception(strResult.ToString());
                        }
                        else
                            return strResult;
                    }

                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The new exception's inner exception is the caught exception's own inner
                // exception, not the caught exception. For an error thrown above, that inner
                // exception is null.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        /// <summary>
        /// Uses the same error-message protocol as Delete, but always sends an empty custom name
        /// and opens the connection directly. With no using block, the objects are released only by
        /// the explicit Close and Dispose calls.
        /// </summary>
        public string Insert(string USERNAME, int CAM_SMU_ID, int CAM_APP_ID)
        {
            string strResult = null;
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USER_FAVORITE_PAGES_INSERT";


                // Output parameters are added before the inputs here, and the procedure receives
                // them by name, so this order differs from Delete without effect.
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Size = 200;
                _ERR_CODE.Value = null;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 200;
                _ERR_MSG.Value = null;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = USERNAME;

                _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                _CAM_SMU_ID.Direction = ParameterDirection.Input;
                _CAM_SMU_ID.Value = CAM_SMU_ID;

                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = CAM_APP_ID;

                _CUSTOM_NAME = _cmdCommand.Parameters.Add("P_CUSTOM_NAME", MySqlDbType.VarChar);
                _CUSTOM_NAME.Direction = ParameterDirection.Input;
                // A new favorite starts with an empty custom name; RENAMEPAGE is the method that
                // sets a real one.
                _CUSTOM_NAME.Value = "";

                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
                strResult = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                _conConnection.Close();
                if (strResult != "" && strResult != "null")
                {
                    throw new Exception(strResult.ToString());
                }
                else
                    return strResult;
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // This rethrow passes no inner exception at all, unlike Delete and
                // LoadFavoritePages.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }
        #region "Functions"


        /// <summary>
        /// Returns the rows that the load procedure produces for the user, language id and
        /// CRG_COM_ID. The error outputs are bound but never read, so a message set by the
        /// procedure does not cause an exception here; only a failure in execution or Fill does.
        /// </summary>
        public DataTable LoadFavoritePages(string USERNAME, int LANGAUGE_ID, int CRG_COM_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // The table is created before the adapter so that it can be returned from
                        // inside the nested using blocks.
                        DataTable objDT = new DataTable();
                        using (_dataAdapter)
                        {
                            _dataAdapter = new MySqlDataAdapter();
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USER_FAVORITE_PAGES_LOAD";

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;

                            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                            _USERNAME.Direction = ParameterDirection.Input;
                            _USERNAME.Value = USERNAME;

                            _LANGAUGE_ID = _cmdCommand.Parameters.Add("P_LANG_ID", MySqlDbType.Int32);
                            _LANGAUGE_ID.Direction = ParameterDirection.Input;
                            _LANGAUGE_ID.Value = LANGAUGE_ID;


                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID;
                            UtilitiesDAL.ProcessConnection(_conConnection);
                            // The adapter runs the already configured stored-procedure command,
                            // and Fill builds columns from the result set. An empty result gives a
                            // table with its columns and zero rows.
                            _dataAdapter.SelectCommand = _cmdCommand;
                            _dataAdapter.Fill(objDT);
                            _conConnection.Close();
                            return objDT;


                        }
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
        /// Reports whether the page pair is a favorite of the user. The same value goes to the out
        /// parameter and to the return value, so callers can use either.
        /// </summary>
        public bool CheckIsFavoritePage(string Username, int CAM_SMU_ID, int CAM_APP_ID, out bool isFavorite)
        {
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        string strResult = string.Empty;
                        // A new connection and command are created inside the using blocks; these
                        // objects are the ones closed and disposed explicitly after execution.
                        _conConnection = new MySqlConnection();
                        _cmdCommand = new MySqlCommand();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_IS_USER_FAVORITE_PAGE";

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = Username;


                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        // The flag comes back as an Int32 output parameter; the declared Size does
                        // not affect how the value is read below.
                        _IsFavorite = _cmdCommand.Parameters.Add("P_IS_FAVORITE", MySqlDbType.Int32);
                        _IsFavorite.Direction = ParameterDirection.Output;
                        _IsFavorite.Value = null;
                        _IsFavorite.Size = 4000;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // Any output whose text is not "0" counts as a favorite. For example, 1
                        // gives true, 0 gives false, and a DBNull, which becomes "", gives true.
                        isFavorite = _cmdCommand.Parameters["P_IS_FAVORITE"].Value.ToString() != "0" ? true : false;
                        _conConnection.Close();
                        _conConnection.Dispose();
                        return isFavorite;
                    }

                }
            }
            catch (Exception ex)
            {
                // The cleanup runs only when the connection is still open at the time of failure.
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
                // Unlike the other methods, this path does not log through LogLibrary. It rethrows
                // with the original message and with the caught exception's inner exception.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
        /// <summary>
        /// Sets the custom name of an existing favorite through the update procedure. It follows
        /// the same pattern as Insert: it opens the connection directly, reads P_ERROR_MSG, and
        /// throws on any text other than empty or "null".
        /// </summary>
        public string RENAMEPAGE(string USERNAME, int CAM_SMU_ID, int CAM_APP_ID, string Custome_Name)
        {
            string strResult = null;
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_UPDATE_FAV_PAGE_CUSTOM_NAME";


                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Size = 200;
                _ERR_CODE.Value = null;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 200;
                _ERR_MSG.Value = null;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = USERNAME;

                _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                _CAM_SMU_ID.Direction = ParameterDirection.Input;
                _CAM_SMU_ID.Value = CAM_SMU_ID;

                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = CAM_APP_ID;

                _CUSTOM_NAME = _cmdCommand.Parameters.Add("P_CUSTOM_NAME", MySqlDbType.VarChar);
                _CUSTOM_NAME.Direction = ParameterDirection.Input;
                // The caller's name is passed unchanged, so an empty string or null reaches the
                // procedure as given.
                _CUSTOM_NAME.Value = Custome_Name;

                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
                strResult = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                _conConnection.Close();
                if (strResult != "" && strResult != "null")
                {
                    throw new Exception(strResult.ToString());
                }
                else
                    return strResult;
            }
            catch (Exception ex)
            {
                // This catch also receives the exception thrown for a non-empty error message. The
                // caller therefore always sees the text returned by WriteErrorLog rather than the
                // raw procedure message.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }
        #endregion
    }
}
