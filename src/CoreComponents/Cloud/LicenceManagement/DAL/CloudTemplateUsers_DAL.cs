/*
 * Wraps the DBPK_CLOUD_CORE stored procedures for CLOUD_TEMPLATE_USERS rows: insert, load one by
 * ID, load all, update and delete. Each public method builds a new OracleConnection and
 * OracleCommand in the shared instance fields, binds its parameters by name, lets
 * UtilitiesDAL.ProcessConnection prepare the connection, runs the procedure and closes the
 * connection before it returns. Insert returns the key the procedure writes to P_ID. Load and
 * LoadAll return a DataSet holding a CLOUD_TEMPLATE_USERS table, and Load also copies the first
 * row into its ref arguments. Update and Delete return the text the procedure writes to P_ERR_MSG.
 * Because the connection, command and reader live in fields, two overlapping calls on one instance
 * replace each other's objects.
 */
#region

using System;
using System.Data;
using Oracle.DataAccess.Client;
using JalvoTro.DAL;

#endregion

namespace CoreComponents.Cloud.LicenceManagement.DAL
{
    internal class CloudTemplateUsers_DAL
    {
        /// <summary>
        /// Read once, when the instance is created, so later changes to
        /// UtilitiesDAL.OracleConnectionString do not reach an existing instance.
        /// </summary>
        private readonly String _ConnectionString = UtilitiesDAL.OracleConnectionString;
        /// <summary>
        /// Output parameter for the message that the update and delete procedures return; Update
        /// binds it as Varchar2 and Delete as Char, both with a size of 200.
        /// </summary>
        private OracleParameter _ERR_MSG;
        private OracleParameter _P_EXISTS;
        /// <summary>
        /// The connection, command, reader and adapter fields are replaced at the start of every
        /// call, so they describe only the most recent call.
        /// </summary>
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        private OracleDataReader _dtrDataReader;
        private OracleDataAdapter _dataAdapter;
        private OracleParameter _RefCursor;
        /// <summary>
        /// The fields from here down are handles used while the command is built; results are read
        /// back through Parameters by name, not through these fields.
        /// </summary>
        private OracleParameter _ID;
        private OracleParameter _TEMPLATE_ID;
        private OracleParameter _CAM_APP_ID;
        private OracleParameter _CAM_SYSTEM_CODE;
        private OracleParameter _CAM_MODULE_CODE;
        private OracleParameter _PARAMETER_VALUE;
        private OracleParameter _CAM_FORM_CODE;
        private OracleParameter _PARAMETER_TYPE;
        private OracleParameter _PARAMETER_VALUE_TYPE;
        private OracleParameter _DESCRIPTION;
        private OracleParameter _CREATION_DATE;
        private OracleParameter _CREATED_BY;
        private OracleParameter _MODIFICATION_DATE;
        private OracleParameter _MODIFIED_BY;

        /// <summary>
        /// Returns the ID produced by the insert procedure; the ID argument is assigned to P_ID but
        /// is not what gets returned.
        /// </summary>
        public Int32 Insert(Int32 ID, Int32? TEMPLATE_ID, Int32? CAM_APP_ID, String CAM_SYSTEM_CODE, String CAM_MODULE_CODE,
                            String PARAMETER_VALUE, String CAM_FORM_CODE, Int32? PARAMETER_TYPE,
                            Int32? PARAMETER_VALUE_TYPE, String DESCRIPTION, DateTime CREATION_DATE, String CREATED_BY,
                            DateTime MODIFICATION_DATE, String MODIFIED_BY)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPK_CLOUD_CORE.CLOUD_TEMPLATE_USERS_INSERT";

            // P_ID is an output parameter here, so the procedure supplies the key that is read
            // back after execution.
            _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
            _ID.Direction = ParameterDirection.Output;
            _ID.Value = ID;

            _TEMPLATE_ID = _cmdCommand.Parameters.Add("P_TEMPLATE_ID", OracleDbType.Int32);
            _TEMPLATE_ID.Direction = ParameterDirection.Input;
            // Nullable ints are assigned as they are, without mapping null to DBNull, unlike the
            // module, form and user strings below.
            _TEMPLATE_ID.Value = TEMPLATE_ID;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            _CAM_SYSTEM_CODE = _cmdCommand.Parameters.Add("P_CAM_SYSTEM_CODE", OracleDbType.Varchar2);
            _CAM_SYSTEM_CODE.Direction = ParameterDirection.Input;
            // CAM_SYSTEM_CODE, PARAMETER_VALUE and DESCRIPTION are assigned directly, while
            // CAM_MODULE_CODE, CAM_FORM_CODE, CREATED_BY and MODIFIED_BY turn null into
            // DBNull.Value.
            _CAM_SYSTEM_CODE.Value = CAM_SYSTEM_CODE;

            _CAM_MODULE_CODE = _cmdCommand.Parameters.Add("P_CAM_MODULE_CODE", OracleDbType.Varchar2);
            _CAM_MODULE_CODE.Direction = ParameterDirection.Input;
            _CAM_MODULE_CODE.Value = (CAM_MODULE_CODE == null) ? (object)DBNull.Value : CAM_MODULE_CODE;

            _CAM_FORM_CODE = _cmdCommand.Parameters.Add("P_CAM_FORM_CODE", OracleDbType.Varchar2);
            _CAM_FORM_CODE.Direction = ParameterDirection.Input;
            _CAM_FORM_CODE.Value = (CAM_FORM_CODE == null) ? (object)DBNull.Value : CAM_FORM_CODE;

            _PARAMETER_VALUE = _cmdCommand.Parameters.Add("P_PARAMETER_VALUE", OracleDbType.Varchar2);
            _PARAMETER_VALUE.Direction = ParameterDirection.Input;
            _PARAMETER_VALUE.Value = PARAMETER_VALUE;

            _PARAMETER_TYPE = _cmdCommand.Parameters.Add("P_PARAMETER_TYPE", OracleDbType.Int32);
            _PARAMETER_TYPE.Direction = ParameterDirection.Input;
            _PARAMETER_TYPE.Value = PARAMETER_TYPE;

            _PARAMETER_VALUE_TYPE = _cmdCommand.Parameters.Add("P_PARAMETER_VALUE_TYPE", OracleDbType.Int32);
            _PARAMETER_VALUE_TYPE.Direction = ParameterDirection.Input;
            _PARAMETER_VALUE_TYPE.Value = PARAMETER_VALUE_TYPE;

            _DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", OracleDbType.Varchar2);
            _DESCRIPTION.Direction = ParameterDirection.Input;
            _DESCRIPTION.Value = DESCRIPTION;

            _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
            _CREATION_DATE.Direction = ParameterDirection.Input;
            // Any date in year 1900 is sent as NULL; for example 1900-06-15 becomes DBNull, while
            // a default DateTime (year 1) is sent as a real date.
            _CREATION_DATE.Value = (CREATION_DATE.Year == 1900) ? (object)DBNull.Value : CREATION_DATE;

            _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
            _CREATED_BY.Direction = ParameterDirection.Input;
            _CREATED_BY.Value = (CREATED_BY == null) ? (object)DBNull.Value : CREATED_BY;

            _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", OracleDbType.Date);
            _MODIFICATION_DATE.Direction = ParameterDirection.Input;
            _MODIFICATION_DATE.Value = (MODIFICATION_DATE.Year == 1900) ? (object)DBNull.Value : MODIFICATION_DATE;

            _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", OracleDbType.Varchar2);
            _MODIFIED_BY.Direction = ParameterDirection.Input;
            _MODIFIED_BY.Value = (MODIFIED_BY == null) ? (object)DBNull.Value : MODIFIED_BY;

            // This runs outside the try, so a failure here propagates without the Close in the
            // catch below.
            UtilitiesDAL.ProcessConnection(_conConnection);
            // ODP.NET binds by position unless BindByName is set; with it, parameters match the
            // procedure by name, so the order of the Add calls above does not need to follow the
            // procedure's signature.
            _cmdCommand.BindByName = true;

            try
            {
                // Any provider error is rethrown as a plain Exception carrying only the message,
                // so the original type, stack and inner exception are lost.
                _cmdCommand.ExecuteNonQuery();
            }
            catch (Exception ex )
            {
                // The connection is closed before the new exception is thrown, so a failed insert
                // does not leave it open.
                _conConnection.Close();
                throw new Exception(ex.Message);
            }

            // The output value is turned into text and parsed, so the conversion throws if the
            // procedure leaves P_ID empty or non-numeric.
            Int32 intSKey = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
            _conConnection.Close();
            return intSKey;
        }

        /// <summary>
        /// Only the first returned row fills the ref arguments; the whole result also comes back in
        /// the DataSet. Assigning ID inside the method does not reach the caller, because ID is not
        /// passed by ref.
        /// </summary>
        public DataSet Load(Int32 ID, ref Int32? TEMPLATE_ID, ref Int32? CAM_APP_ID, ref String CAM_SYSTEM_CODE,
                            ref String CAM_MODULE_CODE, ref String PARAMETER_VALUE, ref String CAM_FORM_CODE,
                            ref Int32? PARAMETER_TYPE, ref Int32? PARAMETER_VALUE_TYPE, ref String DESCRIPTION,
                            ref DateTime CREATION_DATE, ref String CREATED_BY, ref DateTime MODIFICATION_DATE,
                            ref String MODIFIED_BY)
        {
            var ds = new DataSet();

            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _dataAdapter = new OracleDataAdapter();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPK_CLOUD_CORE.CLOUD_TEMPLATE_USERS_LOAD";

            _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            // The procedure returns its rows through this ref cursor, which both the reader and
            // the adapter consume.
            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
            _RefCursor.Direction = ParameterDirection.Output;
            _RefCursor.Value = null;

            try
            {
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dataAdapter.SelectCommand = _cmdCommand;
                // The reader runs the procedure once, and Fill below runs the adapter's
                // SelectCommand, the same command, again to fill the DataSet, so the procedure
                // executes twice.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                _dataAdapter.Fill(ds, "CLOUD_TEMPLATE_USERS");

                // When no row matches, the ref arguments keep their incoming values.
                if (_dtrDataReader.HasRows)
                {
                    _dtrDataReader.Read();

                    ID = Convert.ToInt32(_dtrDataReader["ID"]);
                    // NULL numbers become 0 and NULL strings become "", so callers cannot tell a
                    // stored zero or empty string from a NULL.
                    TEMPLATE_ID = (_dtrDataReader["TEMPLATE_ID"] != DBNull.Value) ? Convert.ToInt32(_dtrDataReader["TEMPLATE_ID"]) : 0;
                    CAM_APP_ID = (_dtrDataReader["CAM_APP_ID"] != DBNull.Value) ? Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]) : 0;
                    CAM_SYSTEM_CODE = (_dtrDataReader["CAM_SYSTEM_CODE"] != DBNull.Value) ? (String)_dtrDataReader["CAM_SYSTEM_CODE"] : "";
                    CAM_MODULE_CODE = (_dtrDataReader["CAM_MODULE_CODE"] != DBNull.Value) ? (String)_dtrDataReader["CAM_MODULE_CODE"] : "";
                    PARAMETER_VALUE = (_dtrDataReader["PARAMETER_VALUE"] != DBNull.Value) ? (String)_dtrDataReader["PARAMETER_VALUE"] : "";
                    CAM_FORM_CODE = (_dtrDataReader["CAM_FORM_CODE"] != DBNull.Value) ? (String)_dtrDataReader["CAM_FORM_CODE"] : "";
                    PARAMETER_TYPE = (_dtrDataReader["PARAMETER_TYPE"] != DBNull.Value) ? Convert.ToInt32(_dtrDataReader["PARAMETER_TYPE"]) : 0;
                    PARAMETER_VALUE_TYPE = (_dtrDataReader["PARAMETER_VALUE_TYPE"] != DBNull.Value) ? Convert.ToInt32(_dtrDataReader["PARAMETER_VALUE_TYPE"]) : 0;
                    DESCRIPTION = (_dtrDataReader["DESCRIPTION"] != DBNull.Value) ? (String)_dtrDataReader["DESCRIPTION"] : "";
                    // A NULL date comes back as new DateTime(), year 1, which is not the year-1900
                    // value that Insert and Update turn into DBNull.
                    CREATION_DATE = (_dtrDataReader["CREATION_DATE"] != DBNull.Value) ? Convert.ToDateTime(_dtrDataReader["CREATION_DATE"]) : new DateTime();
                    CREATED_BY = (_dtrDataReader["CREATED_BY"] != DBNull.Value) ? (String)_dtrDataReader["CREATED_BY"] : "";
                    MODIFICATION_DATE = (_dtrDataReader["MODIFICATION_DATE"] != DBNull.Value) ? Convert.ToDateTime(_dtrDataReader["MODIFICATION_DATE"]) : new DateTime();
                    MODIFIED_BY = (_dtrDataReader["MODIFIED_BY"] != DBNull.Value) ? (String)_dtrDataReader["MODIFIED_BY"] : "";

                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
            }
            finally
            {
                // The finally closes and disposes the connection whether or not a row was found or
                // the read failed; the reader is closed explicitly only when rows exist.
                _conConnection.Close();
                _conConnection.Dispose();
            }

            return ds;
        }

        /// <summary>
        /// Returns every row from the load-all procedure in a DataSet table named
        /// CLOUD_TEMPLATE_USERS; the reader opened here is not read, and the adapter's Fill
        /// supplies the rows.
        /// </summary>
        public DataSet LoadAll()
        {
            try
            {
                var ds = new DataSet();

                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPK_CLOUD_CORE.CLOUD_TEMPLATE_USERS_LOAD_ALL";

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dataAdapter.SelectCommand = _cmdCommand;
                // CommandBehavior.CloseConnection ties the connection's lifetime to this reader,
                // and the connection is also closed explicitly after Fill.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                _dataAdapter.Fill(ds, "CLOUD_TEMPLATE_USERS");

                _conConnection.Close();
                return ds;
            }
            catch (Exception Ex)
            {
                // Cleanup of the connection and command runs only if the connection is still open;
                // a failure before it opened skips straight to the reader check.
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

                // Unlike Insert and Update, this rethrow keeps the original inner exception,
                // though not the original exception itself.
                throw new Exception(Ex.Message, Ex.InnerException);
            }
        }

        /// <summary>
        /// Same parameter mapping as Insert, except that P_ID is an input identifying the row, and
        /// P_ERR_MSG is added for the procedure's message, which is both stored in strMsg and
        /// returned.
        /// </summary>
        public String Update(Int32? ID, Int32? TEMPLATE_ID, Int32? CAM_APP_ID, String CAM_SYSTEM_CODE, String CAM_MODULE_CODE,
                            String PARAMETER_VALUE, String CAM_FORM_CODE, Int32? PARAMETER_TYPE,
                            Int32? PARAMETER_VALUE_TYPE, String DESCRIPTION, DateTime CREATION_DATE, String CREATED_BY,
                            DateTime MODIFICATION_DATE, String MODIFIED_BY, ref string strMsg)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPK_CLOUD_CORE.CLOUD_TEMPLATE_USERS_UPDATE";

            _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            _TEMPLATE_ID = _cmdCommand.Parameters.Add("P_TEMPLATE_ID", OracleDbType.Int32);
            _TEMPLATE_ID.Direction = ParameterDirection.Input;
            _TEMPLATE_ID.Value = TEMPLATE_ID;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            _CAM_SYSTEM_CODE = _cmdCommand.Parameters.Add("P_CAM_SYSTEM_CODE", OracleDbType.Varchar2);
            _CAM_SYSTEM_CODE.Direction = ParameterDirection.Input;
            _CAM_SYSTEM_CODE.Value = CAM_SYSTEM_CODE;

            _CAM_MODULE_CODE = _cmdCommand.Parameters.Add("P_CAM_MODULE_CODE", OracleDbType.Varchar2);
            _CAM_MODULE_CODE.Direction = ParameterDirection.Input;
            _CAM_MODULE_CODE.Value = (CAM_MODULE_CODE == null) ? (object)DBNull.Value : CAM_MODULE_CODE;

            _CAM_FORM_CODE = _cmdCommand.Parameters.Add("P_CAM_FORM_CODE", OracleDbType.Varchar2);
            _CAM_FORM_CODE.Direction = ParameterDirection.Input;
            _CAM_FORM_CODE.Value = (CAM_FORM_CODE == null) ? (object)DBNull.Value : CAM_FORM_CODE;

            _PARAMETER_VALUE = _cmdCommand.Parameters.Add("P_PARAMETER_VALUE", OracleDbType.Varchar2);
            _PARAMETER_VALUE.Direction = ParameterDirection.Input;
            _PARAMETER_VALUE.Value = PARAMETER_VALUE;

            _PARAMETER_TYPE = _cmdCommand.Parameters.Add("P_PARAMETER_TYPE", OracleDbType.Int32);
            _PARAMETER_TYPE.Direction = ParameterDirection.Input;
            _PARAMETER_TYPE.Value = PARAMETER_TYPE;

            _PARAMETER_VALUE_TYPE = _cmdCommand.Parameters.Add("P_PARAMETER_VALUE_TYPE", OracleDbType.Int32);
            _PARAMETER_VALUE_TYPE.Direction = ParameterDirection.Input;
            _PARAMETER_VALUE_TYPE.Value = PARAMETER_VALUE_TYPE;

            _DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", OracleDbType.Varchar2);
            _DESCRIPTION.Direction = ParameterDirection.Input;
            _DESCRIPTION.Value = DESCRIPTION;

            _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
            _CREATION_DATE.Direction = ParameterDirection.Input;
            _CREATION_DATE.Value = (CREATION_DATE.Year == 1900) ? (object)DBNull.Value : CREATION_DATE;

            _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
            _CREATED_BY.Direction = ParameterDirection.Input;
            _CREATED_BY.Value = (CREATED_BY == null) ? (object)DBNull.Value : CREATED_BY;

            _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", OracleDbType.Date);
            _MODIFICATION_DATE.Direction = ParameterDirection.Input;
            _MODIFICATION_DATE.Value = (MODIFICATION_DATE.Year == 1900) ? (object)DBNull.Value : MODIFICATION_DATE;

            _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", OracleDbType.Varchar2);
            _MODIFIED_BY.Direction = ParameterDirection.Input;
            _MODIFIED_BY.Value = (MODIFIED_BY == null) ? (object)DBNull.Value : MODIFIED_BY;

            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Varchar2);
            _ERR_MSG.Direction = ParameterDirection.Output;
            // The size must be set on an output Varchar2 so the provider reserves room; a longer
            // message from the procedure will not fit in 200 characters.
            _ERR_MSG.Size = 200;
            _ERR_MSG.Value = null;

            // As in Insert, this runs outside the try, so its failures skip the Close in the
            // catch.
            UtilitiesDAL.ProcessConnection(_conConnection);
            _cmdCommand.BindByName = true;

            try
            {
                _cmdCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                throw new Exception(ex.Message);
            }

            // The output is read after ExecuteNonQuery and converted by
            // UtilitiesDAL.GetOutputParameter; the connection is closed only after this read.
            strMsg = UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERR_MSG"].Value);
            _conConnection.Close();
            return strMsg;
        }

        /// <summary>
        /// Deletes the row with the given ID and returns the procedure's P_ERR_MSG text as
        /// converted by UtilitiesDAL.GetOutputParameter.
        /// </summary>
        public String Delete(Int32 ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPK_CLOUD_CORE.CLOUD_TEMPLATE_USERS_DELETE";

            _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            // Bound as Char rather than Varchar2, unlike Update's P_ERR_MSG.
            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Char);
            _ERR_MSG.Direction = ParameterDirection.Output;
            _ERR_MSG.Size = 200;
            _ERR_MSG.Value = null;

            // There is no catch here, so provider exceptions reach the caller unwrapped, with
            // their original type; the finally only closes the connection.
            try
            {
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _cmdCommand.ExecuteNonQuery();
            }
            finally
            {
                _conConnection.Close();
            }
            // The output parameter keeps its value after the connection closes, which is why it
            // can be read after the finally.
            return UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERR_MSG"].Value);
        }
    }
}
