/*
 * Reads and writes a user's theme settings in MySQL through four stored procedures: one update,
 * plus loads for layout colours, the layout skin list and the layout setting list. Each method
 * creates a new connection and command in the shared instance fields and binds the user name. It
 * hands the connection to UtilitiesDAL.ProcessConnection and runs the procedure through a reader
 * opened with CommandBehavior.CloseConnection. Results come back through ref arguments, and lists
 * are appended to in place. On failure, each method releases what is open and rethrows a new
 * exception with the original message, without the logging the Oracle classes do.
 */
using JalvoTro.DAL;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace CoreComponents.Securities.DAL_MySQL
{
    /// <summary>
    /// It has no access modifier, so it is internal. Its fields, declared at the end, are
    /// overwritten by every call, so an instance serves one call at a time.
    /// </summary>
    class USER_THEME_SETTINGS_DAL_MySQL
    {
        /// <summary>
        /// Writes VALUE for one theme setting code of USERNAME. Nothing is returned, so a failure
        /// shows only as an exception.
        /// </summary>
        public void Update(string USERNAME, string CAM_THEME_SETTING_CODE, string VALUE)
        {
            try
            {
                _conConnection      = new MySqlConnection();
                _cmdCommand         = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection          = _conConnection;
                _cmdCommand.CommandType         = CommandType.StoredProcedure;
                _cmdCommand.CommandText         = "DBPKG_CORE_SECURITY_CSR_USER_THEME_SETTINGS_UPDATE";

                this._USERNAME                  = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                this._USERNAME.Direction        = ParameterDirection.Input;
                this._USERNAME.Value            = USERNAME;

                this._CAM_THEME_SETTING_CODE            = _cmdCommand.Parameters.Add("P_CAM_THEME_SETTING_CODE", MySqlDbType.VarChar);
                this._CAM_THEME_SETTING_CODE.Direction  = ParameterDirection.Input;
                this._CAM_THEME_SETTING_CODE.Value      = CAM_THEME_SETTING_CODE;

                this._VALUE                     = _cmdCommand.Parameters.Add("P_VALUE", MySqlDbType.VarChar);
                this._VALUE.Direction           = ParameterDirection.Input;
                this._VALUE.Value               = VALUE;

                UtilitiesDAL.ProcessConnection(_conConnection);

                // CommandBehavior.CloseConnection ties the connection to the reader, so closing
                // the reader also closes the connection. The reader here only runs the procedure;
                // nothing is read from it.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                _conConnection.Close();
                _conConnection.Dispose();
                _cmdCommand.Dispose();
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();
            }
            catch (Exception ex)
            {
                // Cleanup depends on the connection state. An open connection is closed and
                // disposed together with the command; otherwise both are left as they are.
                if (_conConnection.State == System.Data.ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }

                // _dtrDataReader is an instance field, so it is non-null here if any earlier call
                // on this instance opened a reader, not only this call.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }

                // Only the original message and inner exception are kept. The original exception's
                // type and stack trace do not carry into the new one.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Fills the three colour arguments from the first returned row. When there are no rows,
        /// the arguments keep the values the caller passed in, so defaults set by the caller
        /// survive.
        /// </summary>
        public void LoadLayoutColors(string USERNAME, ref string TOP_MENU_COLOR, ref string SIDE_MENU_COLOR, ref string BACKGROUND_COLOR)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USER_THEME_SETTINGS_LOAD_LAYOUT_COLORS";

                this._USERNAME                      = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                this._USERNAME.Direction            = ParameterDirection.Input;
                this._USERNAME.Value                = USERNAME;

                UtilitiesDAL.ProcessConnection(_conConnection);

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // HasRows guards the single Read, so an empty result leaves the ref values
                // untouched. Rows after the first are ignored.
                if (_dtrDataReader.HasRows)
                {
                    _dtrDataReader.Read();

                    // ToString turns a DBNull colour column into an empty string, as in the
                    // skins loader.
                    TOP_MENU_COLOR      = _dtrDataReader["TOP_MENU_COLOR"].ToString();
                    SIDE_MENU_COLOR     = _dtrDataReader["SIDE_MENU_COLOR"].ToString();
                    BACKGROUND_COLOR    = _dtrDataReader["BACKGROUND_COLOR"].ToString();
                }

                _conConnection.Close();
                _conConnection.Dispose();
                _cmdCommand.Dispose();
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();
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

                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Appends one LAYOUT_SKINS per returned row to the caller's list, in the procedure's row
        /// order. The list must already exist and its entries are kept, so two calls on the same
        /// list produce duplicates.
        /// </summary>
        public void LoadLayoutSkins(string USERNAME, ref List<CoreComponents.Securities.BLL.LAYOUT_SKINS> list)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USER_THEME_SETTINGS_LOAD_LAYOUT_SKINS";

                this._USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                this._USERNAME.Direction = ParameterDirection.Input;
                this._USERNAME.Value = USERNAME;

                UtilitiesDAL.ProcessConnection(_conConnection);

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // Read returns false once the rows run out, so an empty result leaves the list as
                // it was.
                while (_dtrDataReader.Read())
                {
                    // ToString() turns DBNull into an empty string, so null columns come through
                    // as "" here instead of throwing.
                    BLL.LAYOUT_SKINS layout = new Securities.BLL.LAYOUT_SKINS()
                    {
                        CODE                = _dtrDataReader["CODE"].ToString(),
                        NAME                = _dtrDataReader["NAME"].ToString(),
                        TOP_MENU_COLOR      = _dtrDataReader["TOP_MENU_COLOR"].ToString(),
                        SIDE_MENU_COLOR     = _dtrDataReader["SIDE_MENU_COLOR"].ToString(),
                        BACKGROUND_COLOR    = _dtrDataReader["BACKGROUND_COLOR"].ToString()
                    };

                    list.Add(layout);
                }

                _conConnection.Close();
                _conConnection.Dispose();
                _cmdCommand.Dispose();
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();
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

                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Works like LoadLayoutSkins but maps each row to a LAYOUT_SETTINGS with NAME, CODE and
        /// VALUE. It appends to the list rather than replacing it.
        /// </summary>
        public void LoadLayoutSettings(string USERNAME, ref List<CoreComponents.Securities.BLL.LAYOUT_SETTINGS> list)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USER_THEME_SETTINGS_LOAD_LAYOUT_SETTINGS";

                this._USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                this._USERNAME.Direction = ParameterDirection.Input;
                this._USERNAME.Value = USERNAME;

                UtilitiesDAL.ProcessConnection(_conConnection);

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                while (_dtrDataReader.Read())
                {
                    // ToString maps DBNull columns to empty strings here too, so a setting with no
                    // stored value arrives with VALUE set to "" rather than null.
                    BLL.LAYOUT_SETTINGS settings = new Securities.BLL.LAYOUT_SETTINGS()
                    {
                        NAME                = _dtrDataReader["NAME"].ToString(),
                        CODE                = _dtrDataReader["CODE"].ToString(),
                        VALUE               = _dtrDataReader["VALUE"].ToString()
                    };

                    list.Add(settings);
                }

                _conConnection.Close();
                _conConnection.Dispose();
                _cmdCommand.Dispose();
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();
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

                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// These working fields are shared by all four methods. Each call assigns new objects to
        /// the connection and command before using them.
        /// </summary>
        MySqlConnection _conConnection;
        MySqlCommand _cmdCommand;
        MySqlDataReader _dtrDataReader;
        MySqlDataAdapter _dataAdapter;

        MySqlParameter _USERNAME;
        MySqlParameter _CAM_THEME_SETTING_CODE;
        MySqlParameter _VALUE;

        /// <summary>
        /// Field initializers run when the instance is constructed, before any method, so this
        /// string is in place even though it is declared last. It is read from
        /// UtilitiesDAL.MySQLConnectionString once per instance.
        /// </summary>
        string _ConnectionString = UtilitiesDAL.MySQLConnectionString;
    }
}
