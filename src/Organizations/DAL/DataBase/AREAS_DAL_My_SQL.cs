/*
 * Runs MySQL stored procedures that insert, read, update and delete area rows keyed by a code, a
 * country code and a city code, plus an ID column. Every method follows the same sequence: it
 * builds a fresh connection and command into the instance fields, sets the procedure name, adds
 * named parameters, calls UtilitiesDAL.ProcessConnection and then executes. Write methods run a
 * non-query and read results back through output parameters. Load and LoadByID copy one row into
 * ref arguments, while LoadAll and the city lookups hand the open reader to the caller. Because
 * each call reassigns the connection, command, reader and parameter fields, overlapping calls on
 * one instance overwrite each other's fields.
 */
using System;
using MySql.Data;
using MySql.Data.MySqlClient;
using System.Data;
using JalvoTro;
using OBRITIX.Framework.Common;
using System.Data.Common;

namespace Organizations.DAL.DataBase
{
    /// <summary>
    /// Callers create an instance and call one method per operation; each method replaces the
    /// connection and command that the previous call left in the fields.
    /// </summary>
    class AREAS_DAL_My_SQL
    {
        #region Variables
        /// <summary>
        /// Read once from UtilitiesDAL when the instance is created, so a later change to that
        /// setting reaches only instances created afterward.
        /// </summary>
        string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.MySQLConnectionString;
        /// <summary>
        /// Replaced at the start of every method; the catch blocks use these fields to close
        /// whatever the failing call opened.
        /// </summary>
        MySqlConnection _conConnection;
        MySqlCommand _cmdCommand;
        MySqlDataReader _dtrDataReader;
        MySqlDataAdapter _dataAdapter;

        /// <summary>
        /// Each field is pointed at the parameter just added to the current command, but results
        /// are read back from the command's Parameters collection by name, not through these
        /// fields.
        /// </summary>
        MySqlParameter _CODE;
        MySqlParameter _CRG_CNT_CODE;
        MySqlParameter _CRG_CTY_CODE;
        MySqlParameter _NAME;
        MySqlParameter _NAME2;
        MySqlParameter _ID;
        MySqlParameter _ERR_MSG;
#endregion

        /// <summary>
        /// Sends country code, city code and both names as inputs. It returns the new code from
        /// output P_CODE and passes P_ID out through ID. P_CODE is bound as output only, so the
        /// CODE argument does not reach the procedure.
        /// </summary>
        public int Insert(int CODE, string CRG_CNT_CODE, int CRG_CTY_CODE, string NAME, string NAME2, out Nullable<int> ID)
        {
            // Created before the try so the catch block can reach them; the using blocks below
            // dispose both when the try exits.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {

                    using (_cmdCommand)
                    {
                        // The connection string is applied on every call because the connection
                        // object is new each time.
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_AREAS_INSERT";

                        // Output parameters are seeded with 0; the values the procedure sets
                        // replace them after ExecuteNonQuery.
                        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.Int32);
                        _CODE.Direction = System.Data.ParameterDirection.Output;
                        _CODE.Value = 0;

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Output;
                        _ID.Value = 0;

                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", MySqlDbType.VarChar);
                        _CRG_CNT_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                        _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", MySqlDbType.Int32);
                        _CRG_CTY_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CRG_CTY_CODE.Value = CRG_CTY_CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = System.Data.ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                        _NAME2.Direction = System.Data.ParameterDirection.Input;
                        // A null NAME2 is sent as DBNull so the column receives SQL NULL, while an
                        // empty string is sent as an empty string.
                        _NAME2.Value = NAME2 == null ? DBNull.Value : (object)(NAME2);

                        // Called on the configured connection before any execute call; every
                        // method here calls it at this same point.
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();

                        // Output values go through ToString before conversion: if the procedure
                        // leaves P_CODE NULL, DBNull gives "", Convert.ToInt32("") throws
                        // FormatException and control passes to the catch.
                        Int32 _CRG_AREA_CODE = Convert.ToInt32(_cmdCommand.Parameters["P_CODE"].Value.ToString());


                        // ID is only assigned after the code converts successfully; if either
                        // conversion throws, the method leaves through the catch instead of
                        // returning.
                        ID = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());

                        _conConnection.Close();

                        return _CRG_AREA_CODE;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();

                // The string returned by the logger becomes the new exception's message and the
                // original's inner exception is attached, so the original exception object itself
                // is not carried upward.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Looks up a row by code, country code and city code and overwrites all six ref arguments
        /// from the first row returned. When nothing matches, every argument keeps the value the
        /// caller passed in. NAME, NAME2 and ID are only written back, never sent.
        /// </summary>
        public void Load(ref int CODE, ref string CRG_CNT_CODE, ref int CRG_CTY_CODE, ref string NAME, ref string NAME2, ref Nullable<int> ID)
        {
            _conConnection = new MySqlConnection();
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
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATION_CRG_AREAS_Load";

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                        _CODE.Direction = System.Data.ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", MySqlDbType.VarChar);
                        _CRG_CNT_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                        _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", MySqlDbType.VarChar);
                        _CRG_CTY_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CRG_CTY_CODE.Value = CRG_CTY_CODE;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        // CloseConnection ties the connection to the reader, so closing the reader
                        // also closes the connection.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        // With no rows, the ref arguments are left untouched and the method still
                        // returns normally, so callers cannot tell "not found" from "found with
                        // the same values" by the result alone.
                        if (_dtrDataReader.HasRows == true)
                        {
                            // Only the first row is read; any further rows the procedure returns
                            // are ignored.
                            _dtrDataReader.Read();

                            CODE = Convert.ToInt32(_dtrDataReader["CODE"]);
                            CRG_CNT_CODE = Convert.ToString(_dtrDataReader["CRG_CNT_CODE"]);
                            CRG_CTY_CODE = Convert.ToInt32(_dtrDataReader["CRG_CTY_CODE"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            // A NULL NAME2 comes back as an empty string, not null: a row inserted
                            // with NAME2 = null is stored as SQL NULL and reads back here as "".
                            NAME2 = _dtrDataReader["NAME2"] == DBNull.Value ? "" : (string)(_dtrDataReader["NAME2"]);
                            // ID stays nullable, so a NULL column sets the ref argument to null
                            // rather than to zero.
                            if (_dtrDataReader["ID"] != DBNull.Value)
                            {
                                ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            }
                            else
                            {
                                ID = null;
                            }
                        }

                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();

                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the connection is closed and the command disposed before the wrapped
                // exception is thrown.
                _conConnection.Close();
                _cmdCommand.Dispose();

                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Maps the row into the ref arguments exactly as Load does, but the lookup key is ID
        /// alone. The other five arguments are only written back. There are no using blocks, so
        /// cleanup happens through the explicit Close and Dispose calls at the end of the try.
        /// </summary>
        public void LoadByID(ref int CODE, ref string CRG_CNT_CODE, ref int CRG_CTY_CODE, ref string NAME, ref string NAME2, ref Nullable<int> ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_AREAS_LOAD_BY_ID";

                _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.VarChar);
                _ID.Direction = System.Data.ParameterDirection.Input;
                // ID is both the key sent to the procedure and, on a match, the value written back
                // from the row.
                _ID.Value = ID;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                if (_dtrDataReader.HasRows == true)
                {
                    _dtrDataReader.Read();

                    CODE = Convert.ToInt32(_dtrDataReader["CODE"]);
                    CRG_CNT_CODE = Convert.ToString(_dtrDataReader["CRG_CNT_CODE"]);
                    CRG_CTY_CODE = Convert.ToInt32(_dtrDataReader["CRG_CTY_CODE"]);
                    NAME = Convert.ToString(_dtrDataReader["NAME"]);
                    NAME2 = _dtrDataReader["NAME2"] == DBNull.Value ? "" : (string)(_dtrDataReader["NAME2"]);

                    if (_dtrDataReader["ID"] != DBNull.Value)
                    {
                        ID = Convert.ToInt32(_dtrDataReader["ID"]);
                    }
                    else
                    {
                        ID = null;
                    }
                }

                _dtrDataReader.Close();
                _dtrDataReader.Dispose();

                _conConnection.Close();
                _conConnection.Dispose();
            }
            catch (Exception ex)
            {
                _conConnection.Close();

                // Rethrows with the message text only; unlike the other write and load methods,
                // nothing is logged and no inner exception is attached.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns an open reader over every row the procedure yields. Because of
        /// CommandBehavior.CloseConnection, closing the reader is what closes the connection.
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
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_AREAS_Load_All";

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // Not closed or disposed here, because the reader and its connection pass to the
                // caller.
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // The connection and command are closed and disposed only when the connection is
                // open at the moment of failure.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }

                // If a reader is set, it is closed as well; with CloseConnection behavior that
                // also closes its connection.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }

                // Errors are rethrown with the original message and inner exception but are not
                // passed through LogLibrary.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Sends code, country code, city code and both names as inputs, with a null NAME2 becoming
        /// SQL NULL as in Insert. No output parameter is read back.
        /// </summary>
        public void Update(int CODE, string CRG_CNT_CODE, int CRG_CTY_CODE, string NAME, string NAME2)
        {
            _conConnection = new MySqlConnection();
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
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_AREAS_Update";

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.Int32);
                        _CODE.Direction = System.Data.ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", MySqlDbType.VarChar);
                        _CRG_CNT_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                        _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", MySqlDbType.Int32);
                        _CRG_CTY_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CRG_CTY_CODE.Value = CRG_CTY_CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = System.Data.ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                        _NAME2.Direction = System.Data.ParameterDirection.Input;
                        _NAME2.Value = NAME2 == null ? DBNull.Value : (object)(NAME2);

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        // Success means only that no exception was thrown; nothing here checks how
                        // many rows were affected.
                        _cmdCommand.ExecuteNonQuery();


                        _conConnection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // The same cleanup and logged rethrow as Insert, so callers receive the logger's
                // message in place of the database error text.
                _conConnection.Close();
                _cmdCommand.Dispose();

                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Works like Update but also sends ID as an input ahead of the other values. A null
        /// Nullable&lt;int&gt; boxes to a null parameter value rather than DBNull.
        /// </summary>
        public void UpdateByID(int CODE, string CRG_CNT_CODE, int CRG_CTY_CODE, string NAME, string NAME2, Nullable<int> ID)
        {
            _conConnection = new MySqlConnection();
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
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_AREAS_UPDATE_BY_ID";

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Input;
                        // ID is the only value here that is not found in Update's parameter list;
                        // the other five are bound the same way.
                        _ID.Value = ID;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.Int32);
                        _CODE.Direction = System.Data.ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", MySqlDbType.VarChar);
                        _CRG_CNT_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                        _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", MySqlDbType.Int32);
                        _CRG_CTY_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CRG_CTY_CODE.Value = CRG_CTY_CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = System.Data.ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                        _NAME2.Direction = System.Data.ParameterDirection.Input;
                        _NAME2.Value = NAME2 == null ? DBNull.Value : (object)(NAME2);

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();


                        _conConnection.Close();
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

        #region Bussiness Methods 
        /// <summary>
        /// This Method returns the Region Data as per countrycode and cityid
        /// </summary>
        /// <returns>MySqlDataReader</returns>
        public MySqlDataReader LoadByCityCodeANDCountryCode(int iCityID, string strCountryCode)
        {
            // Returns an open reader filtered by city and country code, with the same ownership as
            // LoadAll: the caller closes it to release the connection.
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();


                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS_CRG_AREAS_LOAD_By_CITIES";

                _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", MySqlDbType.Int32);
                _CRG_CTY_CODE.Direction = System.Data.ParameterDirection.Input;
                // The integer city ID is bound to P_CRG_CTY_CODE, the same parameter the write
                // methods fill from CRG_CTY_CODE.
                _CRG_CTY_CODE.Value = iCityID;

                _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", MySqlDbType.VarChar);
                _CRG_CNT_CODE.Direction = System.Data.ParameterDirection.Input;
                _CRG_CNT_CODE.Value = strCountryCode;


                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // The failure cleanup and unlogged rethrow match LoadAll, so no reader or open
                // connection is returned to the caller when this throws.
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
        /// This Method Delete a perticular CRG_AREAS Data 
        /// </summary>
        /// <returns>String</returns>
        public string Delete(Int32 CODE, String CRG_CNT_CODE, Int32 CRG_CTY_CODE)
        {
            // Reports its outcome as a string instead of an exception: whatever the procedure puts
            // in P_ERR_MSG is returned as is.
            _conConnection = new MySqlConnection();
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
                        _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS_CRG_AREAS_Delete";

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.Int32);
                        _CODE.Direction = System.Data.ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", MySqlDbType.VarChar);
                        _CRG_CNT_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = CRG_CNT_CODE;


                        _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", MySqlDbType.Int32);
                        _CRG_CTY_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CRG_CTY_CODE.Value = CRG_CTY_CODE;


                        // The output message parameter is sized at 200 and starts as null; only
                        // the procedure sets its final value.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();

                        // If the procedure leaves P_ERR_MSG NULL, DBNull.ToString() yields "", so
                        // the caller receives an empty string rather than null.
                        string _strErrMessage = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();

                        _conConnection.Close();

                        return _strErrMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();

                // Database errors still arrive as exceptions wrapped with the logger's message;
                // only the procedure's own message travels through the return value.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// This Method returns the Region Data as per cityid
        /// </summary>
        /// <returns>MySqlDataReader</returns>
        public MySqlDataReader LoadByCityCode(int iCityID)
        {
            // Returns an open reader filtered by city alone. As with LoadAll, closing the reader
            // closes the connection, and errors are rethrown with message and inner exception but
            // are not logged.
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();


                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS_CRG_AREAS_LOAD_BY_CITY";

                _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", MySqlDbType.Int32);
                _CRG_CTY_CODE.Direction = System.Data.ParameterDirection.Input;
                // Only the city is sent, so the rows can span more than one country code, unlike
                // LoadByCityCodeANDCountryCode.
                _CRG_CTY_CODE.Value = iCityID;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Cleanup runs only when the connection is open at the moment of failure, matching
                // the other reader-returning methods.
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

        #endregion
    }
}
