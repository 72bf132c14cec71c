/*
 * Reads and writes localized resource strings through stored procedures, keyed by resource object,
 * resource name, culture name and application ID. Every public method builds a fresh connection
 * and command into the shared instance fields, adds input parameters, then runs one procedure, so
 * one instance should not serve overlapping calls. Get and GetResourceSets copy their results into
 * in-memory collections before returning. Search instead hands back a live data reader whose
 * connection closes only when the caller closes that reader. Insert, Update and Delete run
 * non-query procedures, opening and closing their own connection around the call.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.SqlClient;

namespace Modules.DAL.DataBase
{
    internal class RESOURCES_DAL_SQL
    {
        /// <summary>
        /// Read from the shared DAL utilities once, when the instance is created; every method
        /// copies it onto a brand-new connection.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.SQLConnectionString;
        /// <summary>
        /// The connection, command and reader fields are overwritten at the start of each call, so
        /// they only ever reflect the most recent method run on this instance.
        /// </summary>
        private SqlConnection _conConnection;
        private SqlCommand _cmdCommand;
        private SqlDataReader _dtrDataReader;
        /// <summary>
        /// These parameter fields point at parameters of the current command; each call reassigns
        /// them, and they carry no value from one call to the next.
        /// </summary>
        private SqlParameter _RESOURCE_OBJECT;
        private SqlParameter _RESOURCE_NAME;
        private SqlParameter _RESOURCE_VALUE;
        private SqlParameter _CULTURE_NAME;
        private SqlParameter _CAM_APP_ID;

        /// <summary>
        /// Returns every name/value pair for one resource object, culture and application as a
        /// ListDictionary keyed by resource name. For example, rows (Title, "Home") and (Save,
        /// "OK") become two entries, looked up by "Title" and "Save".
        /// </summary>
        public ListDictionary Get(string RESOURCE_OBJECT, string CULTURE_NAME, int CAM_APP_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_RESOURCES_GET";

            // Arguments are passed exactly as given here, unlike in Search, so a null argument
            // leaves the parameter value null rather than DBNull.
            _RESOURCE_OBJECT = _cmdCommand.Parameters.Add("P_RESOURCE_OBJECT", SqlDbType.NVarChar);
            _RESOURCE_OBJECT.Direction = ParameterDirection.Input;
            _RESOURCE_OBJECT.Value = RESOURCE_OBJECT;

            _CULTURE_NAME = _cmdCommand.Parameters.Add("P_CULTURE_NAME", SqlDbType.NVarChar);
            _CULTURE_NAME.Direction = ParameterDirection.Input;
            _CULTURE_NAME.Value = CULTURE_NAME;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            // ListDictionary keeps entries in a linked list with linear lookup, which suits the
            // small per-object resource sets read here.
            ListDictionary sql_RESOURCES_DAL_SQLList = new ListDictionary();

            try
            {
                _conConnection.Open();
                // CloseConnection ties the connection's lifetime to the reader, so closing the
                // reader also closes the connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                while (_dtrDataReader.Read())
                {
                    // GetString throws on a database NULL, so both columns must be non-null for a
                    // row to load.
                    string strRESOURCE_NAME = _dtrDataReader.GetString(_dtrDataReader.GetOrdinal("RESOURCE_NAME"));
                    string strRESOURCE_VALUE = _dtrDataReader.GetString(_dtrDataReader.GetOrdinal("RESOURCE_VALUE"));
                    // Add throws ArgumentException when a resource name repeats, so the procedure
                    // must return each name at most once; the catch below rewraps that error like
                    // any other.
                    sql_RESOURCES_DAL_SQLList.Add(strRESOURCE_NAME, strRESOURCE_VALUE);
                }
            }
            catch (System.Exception err)
            {
                // Any failure is rethrown as a plain Exception that carries the original message,
                // with the original exception attached as its inner exception.
                throw new System.Exception(err.Message, err);
            }
            finally
            {
                // Closes the connection even when reading stops partway through.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                }
            }
            _dtrDataReader.Close();
            _conConnection.Close();

            return sql_RESOURCES_DAL_SQLList;

        }
        /// <summary>
        /// Runs a filtered search and returns an open reader over the matching rows. Each text
        /// argument that is null or empty is sent as DBNull, while the application ID is always
        /// sent as given.
        /// </summary>
        public SqlDataReader Search(string RESOURCE_OBJECT, string RESOURCE_NAME, string RESOURCE_VALUE, string CULTURE_NAME, int CAM_APP_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_RESOURCES_SEARCH";

            _RESOURCE_OBJECT = _cmdCommand.Parameters.Add("P_RESOURCE_OBJECT", SqlDbType.NVarChar);
            _RESOURCE_OBJECT.Direction = ParameterDirection.Input;
            // string.IsNullOrEmpty treats null and "" the same, so an empty string can never reach
            // the procedure as a value. The cast to object lets the conditional mix DBNull and
            // string.
            _RESOURCE_OBJECT.Value = string.IsNullOrEmpty(RESOURCE_OBJECT) ? (object)DBNull.Value : RESOURCE_OBJECT;

            _RESOURCE_NAME = _cmdCommand.Parameters.Add("P_RESOURCE_NAME", SqlDbType.NVarChar);
            _RESOURCE_NAME.Direction = ParameterDirection.Input;
            _RESOURCE_NAME.Value = string.IsNullOrEmpty(RESOURCE_NAME) ? (object)DBNull.Value : RESOURCE_NAME;

            _RESOURCE_VALUE = _cmdCommand.Parameters.Add("P_RESOURCE_VALUE", SqlDbType.NVarChar);
            _RESOURCE_VALUE.Direction = ParameterDirection.Input;
            _RESOURCE_VALUE.Value = string.IsNullOrEmpty(RESOURCE_VALUE) ? (object)DBNull.Value : RESOURCE_VALUE;

            _CULTURE_NAME = _cmdCommand.Parameters.Add("P_CULTURE_NAME", SqlDbType.NVarChar);
            _CULTURE_NAME.Direction = ParameterDirection.Input;
            _CULTURE_NAME.Value = string.IsNullOrEmpty(CULTURE_NAME) ? (object)DBNull.Value : CULTURE_NAME;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            try
            {
                _conConnection.Open();
                // The reader is returned still open. Because of CloseConnection, it is the
                // caller's Close or Dispose of the reader that finally closes the connection.
                return _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (System.Exception err)
            {
                // On failure, the connection and command are disposed only if the connection had
                // already reached the open state.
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
                // Rethrows as a plain Exception with the failure's message. The failure's own
                // inner exception, which is null when it had none, becomes the new inner
                // exception.
                throw new System.Exception(err.Message, err.InnerException);
            }
        }
        /// <summary>
        /// Lists the resource object values that the procedure returns for one application, one
        /// string per row in reader order. Duplicate values are kept exactly as returned.
        /// </summary>
        public List<string> GetResourceSets(int CAM_APP_ID)
        {

            List<string> sqlList_strings = new List<string>();

            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_RESOURCES_GET_RES_OBJ";

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            try
            {
                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                while (_dtrDataReader.Read())
                {
                    // Convert.ToString turns a DBNull column into an empty string instead of
                    // throwing, so a NULL resource object shows up as "".
                    sqlList_strings.Add(Convert.ToString(_dtrDataReader["RESOURCE_OBJECT"]));

                }
                // With CloseConnection, closing the reader also closes the connection;
                // SqlConnection.Close may be called again on a closed connection without error.
                _dtrDataReader.Close();
            }
            catch (System.Exception err)
            {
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
                throw new System.Exception(err.Message, err.InnerException);
            }
            finally
            {
                // Runs on both the success and the error path, so the connection is closed either
                // way.
                _conConnection.Close();
            }
            return sqlList_strings;
        }
        /// <summary>
        /// Adds one resource row. All five values are passed as given, with no DBNull conversion,
        /// and nothing comes back.
        /// </summary>
        public void Insert(string RESOURCE_OBJECT, string RESOURCE_NAME, string RESOURCE_VALUE, string CULTURE_NAME, int CAM_APP_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_RESOURCES_INSERT";

            _RESOURCE_OBJECT = _cmdCommand.Parameters.Add("P_RESOURCE_OBJECT", SqlDbType.NVarChar);
            _RESOURCE_OBJECT.Direction = ParameterDirection.Input;
            _RESOURCE_OBJECT.Value = RESOURCE_OBJECT;

            _RESOURCE_NAME = _cmdCommand.Parameters.Add("P_RESOURCE_NAME", SqlDbType.NVarChar);
            _RESOURCE_NAME.Direction = ParameterDirection.Input;
            _RESOURCE_NAME.Value = RESOURCE_NAME;

            _RESOURCE_VALUE = _cmdCommand.Parameters.Add("P_RESOURCE_VALUE", SqlDbType.NVarChar);
            _RESOURCE_VALUE.Direction = ParameterDirection.Input;
            _RESOURCE_VALUE.Value = RESOURCE_VALUE;

            _CULTURE_NAME = _cmdCommand.Parameters.Add("P_CULTURE_NAME", SqlDbType.NVarChar);
            _CULTURE_NAME.Direction = ParameterDirection.Input;
            _CULTURE_NAME.Value = CULTURE_NAME;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            // The connection stays open only for the single procedure call.
            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();
        }
        /// <summary>
        /// Looks up one resource's value by object, name, culture and application. Only
        /// RESOURCE_VALUE is written back through its ref parameter, and it keeps its incoming
        /// value when no row matches.
        /// </summary>
        public void Load(ref string RESOURCE_OBJECT, ref string RESOURCE_NAME, ref string RESOURCE_VALUE, ref string CULTURE_NAME, ref int CAM_APP_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_RESOURCES_LOAD";

            _RESOURCE_OBJECT = _cmdCommand.Parameters.Add("P_RESOURCE_OBJECT", SqlDbType.NVarChar);
            _RESOURCE_OBJECT.Direction = ParameterDirection.Input;
            _RESOURCE_OBJECT.Value = RESOURCE_OBJECT;

            _RESOURCE_NAME = _cmdCommand.Parameters.Add("P_RESOURCE_NAME", SqlDbType.NVarChar);
            _RESOURCE_NAME.Direction = ParameterDirection.Input;
            _RESOURCE_NAME.Value = RESOURCE_NAME;

            _CULTURE_NAME = _cmdCommand.Parameters.Add("P_CULTURE_NAME", SqlDbType.NVarChar);
            _CULTURE_NAME.Direction = ParameterDirection.Input;
            _CULTURE_NAME.Value = CULTURE_NAME;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            _conConnection.Open();
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

            if (_dtrDataReader.HasRows)
            {
                // Only the first row is read and any others are ignored. A NULL value comes back
                // as "" through Convert.ToString.
                _dtrDataReader.Read();
                RESOURCE_VALUE = Convert.ToString(_dtrDataReader["RESOURCE_VALUE"]);
            }

            _dtrDataReader.Close();
            _conConnection.Close();
        }
        /// <summary>
        /// Replaces the value of one resource row, using the same parameters as Insert. Unlike the
        /// other procedures in this class, its name carries the DBPKG_CORE_MODULES prefix.
        /// </summary>
        public void Update(string RESOURCE_OBJECT, string RESOURCE_NAME, string RESOURCE_VALUE, string CULTURE_NAME, int CAM_APP_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_RESOURCES_UPDATE";

            _RESOURCE_OBJECT = _cmdCommand.Parameters.Add("P_RESOURCE_OBJECT", SqlDbType.NVarChar);
            _RESOURCE_OBJECT.Direction = ParameterDirection.Input;
            _RESOURCE_OBJECT.Value = RESOURCE_OBJECT;

            _RESOURCE_NAME = _cmdCommand.Parameters.Add("P_RESOURCE_NAME", SqlDbType.NVarChar);
            _RESOURCE_NAME.Direction = ParameterDirection.Input;
            _RESOURCE_NAME.Value = RESOURCE_NAME;

            _RESOURCE_VALUE = _cmdCommand.Parameters.Add("P_RESOURCE_VALUE", SqlDbType.NVarChar);
            _RESOURCE_VALUE.Direction = ParameterDirection.Input;
            _RESOURCE_VALUE.Value = RESOURCE_VALUE;

            _CULTURE_NAME = _cmdCommand.Parameters.Add("P_CULTURE_NAME", SqlDbType.NVarChar);
            _CULTURE_NAME.Direction = ParameterDirection.Input;
            _CULTURE_NAME.Value = CULTURE_NAME;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();
        }
        /// <summary>
        /// Removes one resource row identified by object, name, culture and application; no value
        /// argument is needed.
        /// </summary>
        public void Delete(string RESOURCE_OBJECT, string RESOURCE_NAME, string CULTURE_NAME, int CAM_APP_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_RESOURCES_DELETE";

            _RESOURCE_OBJECT = _cmdCommand.Parameters.Add("P_RESOURCE_OBJECT", SqlDbType.NVarChar);
            _RESOURCE_OBJECT.Direction = ParameterDirection.Input;
            _RESOURCE_OBJECT.Value = RESOURCE_OBJECT;

            _RESOURCE_NAME = _cmdCommand.Parameters.Add("P_RESOURCE_NAME", SqlDbType.NVarChar);
            _RESOURCE_NAME.Direction = ParameterDirection.Input;
            _RESOURCE_NAME.Value = RESOURCE_NAME;

            _CULTURE_NAME = _cmdCommand.Parameters.Add("P_CULTURE_NAME", SqlDbType.NVarChar);
            _CULTURE_NAME.Direction = ParameterDirection.Input;
            _CULTURE_NAME.Value = CULTURE_NAME;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();
        }
    }
}
