/*
 * Wraps the MySQL stored procedures behind the CRG_COUNTRIES records. Each public method builds a
 * fresh connection and command, binds its arguments as procedure parameters and runs the call. It
 * then hands the result back as a DataSet, a string, ref arguments or an open reader. Every method
 * keeps its connection, command, reader and parameter objects in the shared instance fields and
 * overwrites what the previous call left there, so one instance should serve one call at a time.
 * Setup always runs in the same order: set the connection string, attach the command, name the
 * procedure, add parameters, pass the connection to UtilitiesDAL.ProcessConnection, then execute.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Organizations.DAL.DataBase
{
    /// <summary>
    /// This Class handles the CRUD operation for the Table [CRG_COUNTRIES],{Countries}.
    /// </summary>
    internal class COUNTRIES_DAL_My_SQL
    {
        #region Fields
        /// <summary>
        /// Read from UtilitiesDAL.MySQLConnectionString once, when the instance is constructed, so
        /// a later change to that setting reaches only instances created afterwards.
        /// </summary>
        string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.MySQLConnectionString;
        /// <summary>
        /// Output parameter bound only by Delete; its value after execution becomes Delete's return
        /// string.
        /// </summary>
        private MySql.Data.MySqlClient.MySqlParameter _ERR_MSG;
               //Declares the CRG_COUNTRIES connection.
        private MySql.Data.MySqlClient.MySqlConnection _conConnection;
               //Declares the CRG_COUNTRIES command.
        private MySql.Data.MySqlClient.MySqlCommand _cmdCommand;
               //Declares the CRG_COUNTRIES's reader.
        private MySql.Data.MySqlClient.MySqlDataReader _dtrDataReader;
               //Declares the CRG_COUNTRIES's Data Adapter.
        private MySql.Data.MySqlClient.MySqlDataAdapter _dataAdapter;
               //Declares the CRG_COUNTRIES's Parameters.
        private MySql.Data.MySqlClient.MySqlParameter _COUNTRY_NO;
        /// <summary>
        /// These parameter fields are reassigned by each method that binds them, so after a call
        /// they refer to that call's parameter objects; LoadByID keeps its P_ID parameter in _CODE
        /// rather than in _ID.
        /// </summary>
        private MySql.Data.MySqlClient.MySqlParameter _CODE;
        private MySql.Data.MySqlClient.MySqlParameter _NAME;
        private MySql.Data.MySqlClient.MySqlParameter _NAME2;
        private MySql.Data.MySqlClient.MySqlParameter _NATIONALITY;
        private MySql.Data.MySqlClient.MySqlParameter _NATIONALITY2;
        private MySql.Data.MySqlClient.MySqlParameter _PHONE_CODE;
        private MySql.Data.MySqlClient.MySqlParameter _CRG_CUR_CODE;
        private MySql.Data.MySqlClient.MySqlParameter _ID;
        #endregion

        #region Methods

        /// <summary>
        /// Loads a record from CRG_COUNTRIES based on the fileds passed as in parameter List.
        /// </summary>
        public System.Data.DataSet LoadBySearch(string strCode, string strName, int? iCountryNo)
        {
            // A new connection and command are created per call and stored in the shared fields,
            // replacing whatever an earlier call left there.
            _conConnection = new MySql.Data.MySqlClient.MySqlConnection();

            _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();

            try
            {
                // The using statement captures the object the field refers to at this point and
                // disposes that object when the block ends, whether the method returns or throws.
                using (_conConnection)
                {

                    using (_cmdCommand)
                    {
                        DataSet ds = new DataSet();

                        _dataAdapter = new MySql.Data.MySqlClient.MySqlDataAdapter();
                        
                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS_GetCompanyBySearch";

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _CODE.Direction = ParameterDirection.Input;
                        // Null and empty strings both become DBNull, so "" and null produce the
                        // same search; the procedure receives NULL for an unused filter.
                        _CODE.Value = String.IsNullOrEmpty(strCode) ? (object)DBNull.Value : strCode;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = String.IsNullOrEmpty(strName) ? (object)DBNull.Value : strName;

                        _COUNTRY_NO = _cmdCommand.Parameters.Add("P_COUNTRY_NO", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _COUNTRY_NO.Direction = ParameterDirection.Input;
                        // A null country number is also sent as DBNull; any other value, such as
                        // 5, is sent as the Int32 5.
                        _COUNTRY_NO.Value = (iCountryNo == null) ? (object)DBNull.Value : iCountryNo;
                        
                        // Called only after the connection string is set and the command attached,
                        // and before the adapter runs, so the connection it receives is fully
                        // configured.
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _dataAdapter.SelectCommand = _cmdCommand;

                        // Fill puts the rows the procedure returns into a table named
                        // CRG_COUNTRIES inside ds, so callers read them from
                        // ds.Tables["CRG_COUNTRIES"].
                        _dataAdapter.Fill(ds, "CRG_COUNTRIES");

                        _conConnection.Close();
                        // Returning from inside the using blocks still disposes the command and
                        // connection; the DataSet holds its rows in memory, so it stays usable
                        // after that.
                        return ds;
                    }
                }
            }
            catch (System.Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The new exception's message is the string returned by WriteErrorLog, and its
                // inner exception is the original's InnerException, so the original exception
                // object itself is not attached to what the caller catches.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }

        }
        
        /// <summary>
        /// Delete a record from [CRG_COUNTRIES].
        /// </summary>
        public string Delete(string CODE)
        {
            // Same per-call setup as LoadBySearch; CODE selects the record and is sent exactly as
            // given, without turning null into DBNull.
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
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS_CRG_COUNTRIES_Delete";

                        // Output parameter through which the procedure hands back a message; it is
                        // added before P_CODE, and values are matched by parameter name.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        // Reserves room for up to 200 characters of returned text.
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        // ExecuteNonQuery is enough here because only the output parameter
                        // matters, and its value can be read only after this call has completed.
                        _cmdCommand.ExecuteNonQuery();

                        // Read back by name; if the procedure leaves the message NULL the value is
                        // DBNull, whose ToString gives an empty string, so callers get "" rather
                        // than null in that case.
                        string _strErr = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        _conConnection.Close();
                        return _strErr;
                    }
                }
            }
            catch (System.Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Failures are logged and rethrown as in LoadBySearch, so the caller receives an
                // exception instead of a message string.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }
        
        /// <summary>
        /// Inserts a record/s into CRG_COUNTRIES.
        /// </summary>
        public string Insert(int? COUNTRY_NO, string CODE, string NAME, string NAME2, string NATIONALITY, string NATIONALITY2, int PHONE_CODE, string CRG_CUR_CODE, out int? ID)
        {
            // Insert sends the new record's fields and passes the procedure's P_ID output back to
            // the caller through the out argument ID.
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
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_COUNTRIES_INSERT";

                        // A null COUNTRY_NO becomes DBNull, and NAME2 and NATIONALITY2 get the
                        // same treatment below, while CODE, NAME, NATIONALITY and CRG_CUR_CODE are
                        // bound exactly as passed.
                        _COUNTRY_NO = _cmdCommand.Parameters.Add("P_COUNTRY_NO", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _COUNTRY_NO.Direction = ParameterDirection.Input;
                        _COUNTRY_NO.Value = (COUNTRY_NO == null) ? (object)DBNull.Value : COUNTRY_NO;

                        // Output parameter; the starting 0 is replaced by what the procedure
                        // writes to P_ID, which is read back after execution.
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = 0;
                        
                        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _NAME2.Direction = ParameterDirection.Input;
                        // Only null is mapped to DBNull here; an empty string is sent as an empty
                        // string, unlike the search filters in LoadBySearch.
                        _NAME2.Value = (NAME2 == null) ? (object)DBNull.Value : NAME2;

                        _NATIONALITY = _cmdCommand.Parameters.Add("P_NATIONALITY", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _NATIONALITY.Direction = ParameterDirection.Input;
                        _NATIONALITY.Value = NATIONALITY;

                        _NATIONALITY2 = _cmdCommand.Parameters.Add("P_NATIONALITY2", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _NATIONALITY2.Direction = ParameterDirection.Input;
                        _NATIONALITY2.Value = (NATIONALITY2 == null) ? (object)DBNull.Value : NATIONALITY2;

                        _PHONE_CODE = _cmdCommand.Parameters.Add("P_PHONE_CODE", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _PHONE_CODE.Direction = ParameterDirection.Input;
                        // PHONE_CODE is a non-nullable int, so a phone code is always sent and
                        // this method has no way to pass NULL for it.
                        _PHONE_CODE.Value = PHONE_CODE;

                        _CRG_CUR_CODE = _cmdCommand.Parameters.Add("P_CRG_CUR_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _CRG_CUR_CODE.Direction = ParameterDirection.Input;
                        _CRG_CUR_CODE.Value = CRG_CUR_CODE;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        // Output parameters are populated only once this call returns, so both
                        // reads below must come after it.
                        _cmdCommand.ExecuteNonQuery();

                        // The returned string is taken from the P_CODE parameter after execution
                        // and converted with ToString.
                        string _strRetrunedCode = _cmdCommand.Parameters["P_CODE"].Value.ToString();

                        // The output passes through a string before conversion: an output of 42
                        // becomes "42" and then 42, while a NULL output is DBNull, whose empty
                        // string makes Convert.ToInt32 throw FormatException.
                        ID = Convert.ToInt32(_ID.Value.ToString());

                        _conConnection.Close();

                        return _strRetrunedCode;
                    }
                }
            }
            catch (System.Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Any failure, including that conversion, is logged and rethrown as in
                // LoadBySearch, and the caller never observes ID because the method does not
                // return.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }

        /// <summary>
        /// Loads a record from CRG_COUNTRIES based on the fields passed as out parameter List.
        /// </summary>
        public void Load( ref int? COUNTRY_NO, ref string CODE, ref string NAME, ref string NAME2, ref string NATIONALITY, ref string NATIONALITY2, ref int PHONE_CODE, ref string CRG_CUR_CODE, ref int? ID)
        {
            // Load looks a record up by CODE and writes its columns into the ref arguments; only
            // CODE is read on input, and the other arguments are overwritten only when a row is
            // found.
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

                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_COUNTRIES_Load";

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        // CloseConnection ties the connection to the reader, so closing the reader
                        // also closes the connection.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        // With no matching row this block is skipped and every ref argument keeps
                        // the value the caller passed in, so a miss leaves the caller's values
                        // untouched rather than clearing them.
                        if (_dtrDataReader.HasRows)
                        {
                            // Only the first row is read; any further rows from the procedure are
                            // ignored.
                            _dtrDataReader.Read();
                            // Nullable key columns map DBNull to null: a stored COUNTRY_NO of 7
                            // gives 7, and a NULL gives null; ID below follows the same rule.
                            COUNTRY_NO = (_dtrDataReader["COUNTRY_NO"] == DBNull.Value) ? COUNTRY_NO = null : Convert.ToInt32(_dtrDataReader["COUNTRY_NO"]);
                            // Convert.ToString turns a NULL column into an empty string, so CODE,
                            // NAME, NATIONALITY and CRG_CUR_CODE come back as "" rather than null.
                            CODE = Convert.ToString(_dtrDataReader["CODE"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            // NAME2 and NATIONALITY2 turn NULL into an empty string, and the
                            // direct string cast expects any other value in these columns to be
                            // text.
                            NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                            NATIONALITY = Convert.ToString(_dtrDataReader["NATIONALITY"]);
                            NATIONALITY2 = _dtrDataReader["NATIONALITY2"] != DBNull.Value ? (string)_dtrDataReader["NATIONALITY2"] : "";
                            // PHONE_CODE has no DBNull check; Convert.ToInt32 on a NULL column
                            // throws InvalidCastException, which the catch below logs and
                            // rethrows.
                            PHONE_CODE = Convert.ToInt32(_dtrDataReader["PHONE_CODE"]);
                            CRG_CUR_CODE = Convert.ToString(_dtrDataReader["CRG_CUR_CODE"]);
                            ID = (_dtrDataReader["ID"] == DBNull.Value) ? ID = null : Convert.ToInt32(_dtrDataReader["ID"]);

                        }
                        // Closing the reader releases the connection through CloseConnection
                        // before the using blocks end.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (System.Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }
        
        /// <summary>
        /// Loads all records from CRG_COUNTRIES.
        /// </summary>
        public MySql.Data.MySqlClient.MySqlDataReader LoadAll()
        {
            try
            {
                // Unlike the other methods, LoadAll uses no using blocks, because the connection
                // has to stay open while the caller reads the returned reader.
                _conConnection = new MySql.Data.MySqlClient.MySqlConnection();
                _cmdCommand = new MySql.Data.MySqlClient.MySqlCommand();
                _dataAdapter = new MySql.Data.MySqlClient.MySqlDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_COUNTRIES_Load_All";

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                // Because of CloseConnection, closing or disposing the returned reader is what
                // closes the connection; a reader that is never closed keeps it open.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // The same reader is also kept in _dtrDataReader, and the next call on this
                // instance that reads data replaces that field.
                return _dtrDataReader;
            }
            catch (System.Exception exp)
            {
                // Cleanup runs only if the connection reached the open state; a failure before
                // that leaves nothing to close here.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }
                // The reader is closed only when the field holds one.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // Unlike the other methods, this path does not call WriteErrorLog: the new
                // exception carries only the original message and that exception's InnerException.
                throw new Exception(exp.Message, exp.InnerException);
            }
        }
        
        /// <summary>
        /// Loads a record from CRG_COUNTRIES based on the fields passed as out parameter List.
        /// </summary>
        public void LoadByID( ref int? COUNTRY_NO, ref string CODE, ref string NAME, ref string NAME2, ref string NATIONALITY, ref string NATIONALITY2, ref int PHONE_CODE, ref string CRG_CUR_CODE, ref int? ID)
        {
            // Reads one record by ID into the ref arguments; ID is the only input, and the row
            // mapping and no-row behaviour match Load.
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

                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_COUNTRIES_LOAD_BY_ID";

                        // The parameter object is held in the _CODE field, but the name sent to
                        // the procedure is P_ID and its type is Int32.
                        _CODE = _cmdCommand.Parameters.Add("P_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _CODE.Direction = ParameterDirection.Input;
                        // ID.Value throws InvalidOperationException when ID is null; that is
                        // caught, logged and rethrown below, so callers must pass an ID that has a
                        // value.
                        _CODE.Value = ID.Value;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        // On a miss every ref argument keeps the caller's value, including ID, so
                        // an ID that matched nothing looks unchanged after the call.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            COUNTRY_NO = (_dtrDataReader["COUNTRY_NO"] == DBNull.Value) ? COUNTRY_NO = null : Convert.ToInt32(_dtrDataReader["COUNTRY_NO"]);
                            CODE = Convert.ToString(_dtrDataReader["CODE"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                            NATIONALITY = Convert.ToString(_dtrDataReader["NATIONALITY"]);
                            NATIONALITY2 = _dtrDataReader["NATIONALITY2"] != DBNull.Value ? (string)_dtrDataReader["NATIONALITY2"] : "";
                            PHONE_CODE = Convert.ToInt32(_dtrDataReader["PHONE_CODE"]);
                            CRG_CUR_CODE = Convert.ToString(_dtrDataReader["CRG_CUR_CODE"]);
                            ID = (_dtrDataReader["ID"] == DBNull.Value) ? ID = null : Convert.ToInt32(_dtrDataReader["ID"]);

                        }
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (System.Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }
        
        /// <summary>
        /// Updates a record in CRG_COUNTRIES using the fields passed.
        /// </summary>
        public void Update(int? COUNTRY_NO, string CODE, string NAME, string NAME2, string NATIONALITY, string NATIONALITY2, int PHONE_CODE, string CRG_CUR_CODE)
        {
            // Update sends every field to the update procedure and returns nothing to the caller.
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
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_COUNTRIES_Update";

                        // Nullable values follow Insert's rule: COUNTRY_NO, NAME2 and NATIONALITY2
                        // map null to DBNull, and the rest are bound as passed.
                        _COUNTRY_NO = _cmdCommand.Parameters.Add("P_COUNTRY_NO", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _COUNTRY_NO.Direction = ParameterDirection.Input;
                        _COUNTRY_NO.Value = (COUNTRY_NO == null) ? (object)DBNull.Value : COUNTRY_NO;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = (NAME2 == null) ? (object)DBNull.Value : NAME2;

                        _NATIONALITY = _cmdCommand.Parameters.Add("P_NATIONALITY", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _NATIONALITY.Direction = ParameterDirection.Input;
                        _NATIONALITY.Value = NATIONALITY;

                        _NATIONALITY2 = _cmdCommand.Parameters.Add("P_NATIONALITY2", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _NATIONALITY2.Direction = ParameterDirection.Input;
                        _NATIONALITY2.Value = (NATIONALITY2 == null) ? (object)DBNull.Value : NATIONALITY2;

                        _PHONE_CODE = _cmdCommand.Parameters.Add("P_PHONE_CODE", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _PHONE_CODE.Direction = ParameterDirection.Input;
                        _PHONE_CODE.Value = PHONE_CODE;

                        _CRG_CUR_CODE = _cmdCommand.Parameters.Add("P_CRG_CUR_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _CRG_CUR_CODE.Direction = ParameterDirection.Input;
                        _CRG_CUR_CODE.Value = CRG_CUR_CODE;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        // The affected-row count returned by ExecuteNonQuery is discarded, so the
                        // caller does not learn whether any record matched.
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                    }
                }
            }
            catch (System.Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }
        
        /// <summary>
        /// Updates a record in CRG_COUNTRIES using the fields passed.
        /// </summary>
        public void UpdateByID(int? COUNTRY_NO, string CODE, string NAME, string NAME2, string NATIONALITY, string NATIONALITY2, int PHONE_CODE, string CRG_CUR_CODE, int? ID)
        {
            // Same binding as Update plus an input P_ID that identifies the record.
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
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_COUNTRIES_UPDATE_BY_ID";

                        _COUNTRY_NO = _cmdCommand.Parameters.Add("P_COUNTRY_NO", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _COUNTRY_NO.Direction = ParameterDirection.Input;
                        _COUNTRY_NO.Value = (COUNTRY_NO == null) ? (object)DBNull.Value : COUNTRY_NO;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = (NAME2 == null) ? (object)DBNull.Value : NAME2;

                        _NATIONALITY = _cmdCommand.Parameters.Add("P_NATIONALITY", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _NATIONALITY.Direction = ParameterDirection.Input;
                        _NATIONALITY.Value = NATIONALITY;

                        _NATIONALITY2 = _cmdCommand.Parameters.Add("P_NATIONALITY2", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _NATIONALITY2.Direction = ParameterDirection.Input;
                        _NATIONALITY2.Value = (NATIONALITY2 == null) ? (object)DBNull.Value : NATIONALITY2;

                        _PHONE_CODE = _cmdCommand.Parameters.Add("P_PHONE_CODE", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _PHONE_CODE.Direction = ParameterDirection.Input;
                        _PHONE_CODE.Value = PHONE_CODE;

                        _CRG_CUR_CODE = _cmdCommand.Parameters.Add("P_CRG_CUR_CODE", MySql.Data.MySqlClient.MySqlDbType.VarChar);
                        _CRG_CUR_CODE.Direction = ParameterDirection.Input;
                        _CRG_CUR_CODE.Value = CRG_CUR_CODE;

                        // ID is bound as the nullable value itself, not through the DBNull mapping
                        // used above for COUNTRY_NO.
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySql.Data.MySqlClient.MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        // As in Update, the row count from ExecuteNonQuery is not returned.
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                    }
                }
            }
            catch (System.Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Failures are logged and rethrown as in the other methods.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }
        #endregion
    }
}
