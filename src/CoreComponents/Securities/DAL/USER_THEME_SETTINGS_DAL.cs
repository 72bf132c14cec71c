/*
 * Saves and loads a user's theme settings by calling DBPKG_CORE_SECURITY_APIS_* stored procedures
 * through the Oracle client. Update runs a non-query with three input values. The three loaders
 * pass only the user name and read rows with a data reader opened with
 * CommandBehavior.CloseConnection. LoadLayoutColors copies the first row into the caller's ref
 * strings; the other two loaders append one object per row to lists the caller provides. Every
 * method creates a fresh connection and command in the shared fields, closes and disposes them on
 * success, and on failure cleans up what is open before throwing a new Exception with the original
 * message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Oracle.DataAccess.Client;
using JalvoTro.DAL;
using CoreComponents.Securities.BLL;

namespace CoreComponents.Securities.DAL
{

    internal class USER_THEME_SETTINGS_DAL
    {

        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        /// <summary>
        /// Unlike the connection and command, this field is not reset at the start of each method,
        /// so it keeps the reader from the most recent loader call until another loader replaces
        /// it.
        /// </summary>
        private OracleDataReader _dtrDataReader;
        private OracleDataAdapter _dataAdapter;
        private OracleParameter _USERNAME;
        private OracleParameter _CAM_THEME_SETTING_CODE;
        private OracleParameter _VALUE;

        /// <summary>
        /// Read once per instance when it is constructed and handed to each new OracleConnection.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.MySQLConnectionString;

        /// <summary>
        /// Stores VALUE for one theme setting code of a user. All three inputs are sent as Char
        /// parameters, and the method returns nothing from the procedure.
        /// </summary>
        public void Update(string USERNAME, string CAM_THEME_SETTING_CODE, string VALUE)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_APIS_UPD_USER_THEME_SETTINGS";

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Char);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = USERNAME;

                _CAM_THEME_SETTING_CODE = _cmdCommand.Parameters.Add("P_CAM_THEME_SETTING_CODE", OracleDbType.Char);
                _CAM_THEME_SETTING_CODE.Direction = ParameterDirection.Input;
                _CAM_THEME_SETTING_CODE.Value = CAM_THEME_SETTING_CODE;

                _VALUE = _cmdCommand.Parameters.Add("P_VALUE", OracleDbType.Char);
                _VALUE.Direction = ParameterDirection.Input;
                _VALUE.Value = VALUE;

                UtilitiesDAL.ProcessConnection(_conConnection);
                // The procedure's result is not read; only an exception signals failure.
                _cmdCommand.ExecuteNonQuery();
                // This cleanup runs only when the call succeeds; a failure jumps to the catch,
                // which repeats it only if the connection is still open.
                _conConnection.Close(); _conConnection.Dispose(); _cmdCommand.Dispose();
            }
            catch (Exception ex)
            {
                // If the failure happened before the connection opened, its state is not Open. The
                // command is then not disposed either, because its disposal sits inside this
                // branch.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close(); _conConnection.Dispose(); _cmdCommand.Dispose();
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
        /// Fills the three colour strings from the first row returned for USERNAME. When the
        /// procedure returns no rows, the caller's values stay exactly as they were passed in. When
        /// a column is NULL, its string becomes "".
        /// </summary>
        public void LoadLayoutColors(string USERNAME, ref string TOP_MENU_COLOR, ref string SIDE_MENU_COLOR, ref string BACKGROUND_COLOR)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_APIS_GET_USER_THEME_LAYOUT_COLORS";

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Char);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = USERNAME;

                UtilitiesDAL.ProcessConnection(_conConnection);
                // With CloseConnection, closing the reader also closes its connection, so the
                // reader and the connection are tied together.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                if (_dtrDataReader.HasRows)
                {
                    // Only the first row is read; any further rows are ignored.
                    _dtrDataReader.Read();
                    // ToString turns a DBNull column into an empty string, as in the skins and
                    // settings loaders.
                    TOP_MENU_COLOR = _dtrDataReader["TOP_MENU_COLOR"].ToString();
                    SIDE_MENU_COLOR = _dtrDataReader["SIDE_MENU_COLOR"].ToString();
                    BACKGROUND_COLOR = _dtrDataReader["BACKGROUND_COLOR"].ToString();
                }


                // All the needed column values are already copied out, so closing the connection
                // before the reader loses no data.
                _conConnection.Close();
                _conConnection.Dispose();
                _cmdCommand.Dispose();
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();
            }
            catch (Exception ex)
            {
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close(); _conConnection.Dispose(); _cmdCommand.Dispose();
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
        /// Appends one LAYOUT_SKINS per returned row to the caller's list, in reader order, without
        /// clearing it. A list holding 2 items plus 3 rows ends with 5. A null list throws on the
        /// first Add, which the catch turns into a new Exception; with no rows the list is left
        /// untouched.
        /// </summary>
        public void LoadLayoutSkins(string USERNAME, ref List<LAYOUT_SKINS> list)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_APIS_GET_USER_THEME_LAYOUT_SKINS";

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Char);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = USERNAME;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                while (_dtrDataReader.Read())
                {
                    // Each column goes through ToString, so a NULL in the database becomes ""
                    // rather than null on the object.
                    list.Add(new LAYOUT_SKINS
                    {
                        CODE = _dtrDataReader["CODE"].ToString(),
                        NAME = _dtrDataReader["NAME"].ToString(),
                        TOP_MENU_COLOR = _dtrDataReader["TOP_MENU_COLOR"].ToString(),
                        SIDE_MENU_COLOR = _dtrDataReader["SIDE_MENU_COLOR"].ToString(),
                        BACKGROUND_COLOR = _dtrDataReader["BACKGROUND_COLOR"].ToString()
                    });
                }

                _conConnection.Close();
                _conConnection.Dispose();
                _cmdCommand.Dispose();
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();
            }
            catch (Exception ex)
            {
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close(); _conConnection.Dispose(); _cmdCommand.Dispose();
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
        /// Same pattern as LoadLayoutSkins, appending NAME, CODE and VALUE for each returned row to
        /// the caller's list, which is never cleared.
        /// </summary>
        public void LoadLayoutSettings(string USERNAME, ref List<LAYOUT_SETTINGS> list)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_APIS_GET_USER_THEME_LAYOUT_SETTINGS";

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Char);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = USERNAME;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                // Read returns false straight away for an empty result, so no item is added.
                while (_dtrDataReader.Read())
                {
                    list.Add(new LAYOUT_SETTINGS
                    {
                        NAME = _dtrDataReader["NAME"].ToString(),
                        CODE = _dtrDataReader["CODE"].ToString(),
                        VALUE = _dtrDataReader["VALUE"].ToString()
                    });
                }

                _conConnection.Close();
                _conConnection.Dispose();
                _cmdCommand.Dispose();
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();
            }
            catch (Exception ex)
            {
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close(); _conConnection.Dispose(); _cmdCommand.Dispose();
                }
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }

                // A reader left open by the failed call is closed above; a new Exception with the
                // original message and inner exception is then thrown to the caller.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
    }
}
