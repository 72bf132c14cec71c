/*
 * Manages system records through stored procedures, each record identified by a CODE and tied to
 * an application ID. Every method rebuilds the shared connection and command fields, adds
 * "@"-prefixed input parameters, and runs one procedure. LoadByApplicationID and LoadAll return
 * open readers whose connection closes when the caller closes the reader. Load copies one row into
 * ref arguments, and Insert, Update and Delete run non-query procedures. Delete reports a
 * foreign-key violation as an error-key string instead of throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Modules.DAL.DataBase
{
    internal class SYSTEMS_DAL_SQL
    {
        /// <summary>
        /// Read from the shared DAL utilities once per instance; every call copies it onto a new
        /// connection.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.SQLConnectionString;
        private SqlConnection _conConnection;
        private SqlCommand _cmdCommand;
        private SqlDataReader _dtrDataReader;
        private SqlParameter _CODE;
        private SqlParameter _NAME;
        private SqlParameter _NAME2;
        private SqlParameter _SHORT_NAME;
        private SqlParameter _DESTINATION;
        private SqlParameter _CAM_APP_ID;
        /// <summary>
        /// Returns a live reader over the systems of one application. The caller must close the
        /// reader to release the connection, because CommandBehavior.CloseConnection ties the two
        /// together.
        /// </summary>
        public SqlDataReader LoadByApplicationID(int iAppID)
        {

            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CAM_SYSTEMS_LOAD_BYAppID";

                _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = iAppID;
                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (System.Exception err)
            {

                // Cleanup on failure disposes the connection and command only when the connection
                // was open. The error is then rethrown as a plain Exception carrying the failure's
                // inner exception.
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
        }
        /// <summary>
        /// Deletes the system with the given code. It returns an empty string on success, or an
        /// error-message key when the database refuses the delete with the configured foreign-key
        /// error number.
        /// </summary>
        public string Delete(string CODE)
        {

            string str_Error = string.Empty;
            try
            {


                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CAM_SYSTEMS_Delete";

                _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.NVarChar);
                _CODE.Direction = ParameterDirection.Input;
                _CODE.Value = CODE;

                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
                _conConnection.Close();


            }
            catch (SqlException sqlErr)
            {
                //If error is due to violation in foreign key constraint
                if (sqlErr.Number == JalvoTro.DAL.UtilitiesDAL.ForeignKeyErrorNumber)
                {
                    // The text of TableName.CAM_SYSTEMS is appended with no separator. If that
                    // text is CAM_SYSTEMS, for example, the key reads
                    // "ErrMsgCannotDeleteFromTableCAM_SYSTEMS".
                    str_Error = "ErrMsgCannotDeleteFromTable" + JalvoTro.DAL.UtilitiesDAL.TableName.CAM_SYSTEMS.ToString();
                }
                else
                {
                    // SQL errors with any other number propagate to the caller. Exceptions that
                    // are not SqlException are never caught here at all.
                    throw sqlErr;
                }

            }
            finally
            {
                // Runs on every path, so the connection is also closed after a foreign-key error
                // has been caught.
                _conConnection.Close();
            }
            return str_Error;
        }
        public string Insert(string CODE, string NAME, string NAME2, string SHORT_NAME, string DESTINATION, int CAM_APP_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_SYSTEMS_INSERT";

            _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.NVarChar);
            _CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE;

            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;

            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            // Only null becomes DBNull for these three optional fields; an empty string is sent as
            // an empty string.
            _NAME2.Value = (NAME2 == null) ? (object)DBNull.Value : NAME2;

            _SHORT_NAME = _cmdCommand.Parameters.Add("@SHORT_NAME", SqlDbType.NVarChar);
            _SHORT_NAME.Direction = ParameterDirection.Input;
            _SHORT_NAME.Value = (SHORT_NAME == null) ? (object)DBNull.Value : SHORT_NAME;

            _DESTINATION = _cmdCommand.Parameters.Add("@DESTINATION", SqlDbType.NVarChar);
            _DESTINATION.Direction = ParameterDirection.Input;
            _DESTINATION.Value = (DESTINATION == null) ? (object)DBNull.Value : DESTINATION;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            string _code = _cmdCommand.Parameters["@CODE"].Value.ToString();

            _conConnection.Close();
            return _code;
        }
        /// <summary>
        /// Loads one system by code into the ref arguments. When no row matches, every argument
        /// keeps its incoming value.
        /// </summary>
        public void Load(ref string CODE, ref string NAME, ref string NAME2, ref string SHORT_NAME, ref string DESTINATION, ref int CAM_APP_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_SYSTEMS_Load";


            _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.NVarChar);
            _CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE;

            _conConnection.Open();
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

            if (_dtrDataReader.HasRows)
            {
                // Only the first row is read. CODE and NAME turn a NULL into "" through
                // Convert.ToString, while Convert.ToInt32 throws if CAM_APP_ID is NULL.
                _dtrDataReader.Read();

                CODE = Convert.ToString(_dtrDataReader["CODE"]);
                NAME = Convert.ToString(_dtrDataReader["NAME"]);
                // Checking for DBNull before the (string) cast avoids an invalid cast on a NULL
                // column and yields "" instead.
                NAME2 = (_dtrDataReader["NAME2"] != DBNull.Value) ? (string)(_dtrDataReader["NAME2"]) : "";
                SHORT_NAME = (_dtrDataReader["SHORT_NAME"] != DBNull.Value) ? (string)(_dtrDataReader["SHORT_NAME"]) : "";
                DESTINATION = (_dtrDataReader["DESTINATION"] != DBNull.Value) ? (string)(_dtrDataReader["DESTINATION"]) : "";
                CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);

            }

            _dtrDataReader.Close();
            _conConnection.Close();
        }
        /// <summary>
        /// Returns a live reader over all systems with no filter, and follows the same
        /// close-on-reader and failure-cleanup rules as LoadByApplicationID.
        /// </summary>
        public SqlDataReader LoadAll()
        {

            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CAM_SYSTEMS_Load_All";
                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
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
        }
        /// <summary>
        /// Updates the system identified by CODE with the given fields, returning nothing. It
        /// converts null optional fields to DBNull exactly as Insert does.
        /// </summary>
        public void Update(string CODE, string NAME, string NAME2, string SHORT_NAME, string DESTINATION, int CAM_APP_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_SYSTEMS_Update";

            _CODE = _cmdCommand.Parameters.Add("@CODE", SqlDbType.NVarChar);
            _CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE;

            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;

            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            _NAME2.Value = (NAME2 == null) ? (object)DBNull.Value : NAME2;

            _SHORT_NAME = _cmdCommand.Parameters.Add("@SHORT_NAME", SqlDbType.NVarChar);
            _SHORT_NAME.Direction = ParameterDirection.Input;
            _SHORT_NAME.Value = (SHORT_NAME == null) ? (object)DBNull.Value : SHORT_NAME;

            _DESTINATION = _cmdCommand.Parameters.Add("@DESTINATION", SqlDbType.NVarChar);
            _DESTINATION.Direction = ParameterDirection.Input;
            _DESTINATION.Value = (DESTINATION == null) ? (object)DBNull.Value : DESTINATION;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();
        }
    }
}
