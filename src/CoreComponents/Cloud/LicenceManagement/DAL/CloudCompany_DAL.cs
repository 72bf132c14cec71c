/*
 * Wraps calls to stored procedures in the DBPK_CLOUD_CORE Oracle package that insert, load one,
 * load all, update and delete a parameter row keyed by ID. Each public method follows the same
 * steps: it builds a fresh connection and command and stores them in the instance fields. It then
 * binds named parameters, passes the connection to UtilitiesDAL.ProcessConnection, executes, and
 * closes the connection in a finally block. Insert returns the key read back from P_ID, Load
 * copies the first cursor row into its ref arguments, and LoadAll hands an open reader to the
 * caller. Update and Delete return the P_ERR_MSG output through UtilitiesDAL.GetOutputParameter,
 * and every call replaces the connection, command and reader left in the fields by the previous
 * call.
 */
#region --Namespaces--
using System;
using System.Data;
using System.Data.Common;
using Oracle.DataAccess.Client;
using Oracle.DataAccess.Types;
using JalvoTro.DAL;
#endregion

namespace CoreComponents.Cloud.LicenceManagement.DAL

{
    /// <summary>
    /// Internal, so it is visible only inside its own assembly; apart from the connection string,
    /// its fields are reassigned on each call rather than carried between calls.
    /// </summary>
    internal class CloudCompany_DAL
    {

        /// <summary>
        /// Read once when the instance is constructed, so a later change to
        /// UtilitiesDAL.OracleConnectionString does not reach an existing instance.
        /// </summary>
        string _ConnectionString = UtilitiesDAL.OracleConnectionString;
        private OracleParameter _ERR_MSG;
        private OracleParameter _P_EXISTS;

        /// <summary>
        /// Reassigned by every method; LoadAll leaves _dtrDataReader open for its caller, and a
        /// later call on the same instance replaces the reference without closing that reader.
        /// </summary>
        OracleConnection _conConnection;
        OracleCommand _cmdCommand;
        OracleDataReader _dtrDataReader;
        OracleDataAdapter _dataAdapter;
        OracleParameter _RefCursor;
        OracleParameter _ID;
        OracleParameter _CRG_COM_ID;
        OracleParameter _CAM_APP_ID;
        OracleParameter _CAM_SYSTEM_CODE;
        OracleParameter _CAM_MODULE_CODE;
        OracleParameter _PARAMETER_VALUE;
        OracleParameter _CAM_FORM_CODE;
        OracleParameter _PARAMETER_TYPE;
        OracleParameter _PARAMETER_VALUE_TYPE;
        OracleParameter _DESCRIPTION;
        OracleParameter _CREATION_DATE;
        OracleParameter _CREATED_BY;
        OracleParameter _MODIFICATION_DATE;
        OracleParameter _MODIFIED_BY;

        /// <summary>
        /// Runs the insert procedure and returns the key the procedure writes to P_ID; the method
        /// reads back only that value.
        /// </summary>
        public int Insert(int ID, int CRG_COM_ID, int CAM_APP_ID, string CAM_SYSTEM_CODE, string CAM_MODULE_CODE, string PARAMETER_VALUE, string CAM_FORM_CODE, int PARAMETER_TYPE, int PARAMETER_VALUE_TYPE, string DESCRIPTION, DateTime CREATION_DATE, string CREATED_BY, DateTime MODIFICATION_DATE, string MODIFIED_BY)
        {

            // A new connection and command are created per call and replace whatever the previous
            // call left in these fields.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPK_CLOUD_CORE.CRG_COM_PARAMERTERS_INSERT";

            _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
            // Because the direction is Output, the procedure supplies P_ID; the ID argument
            // assigned below is not what the method returns.
            _ID.Direction = ParameterDirection.Output;
            _ID.Value = ID;

            // The caller's CRG_COM_ID is bound under the name P__TEMPLATE_ID; with BindByName set,
            // this name has to match the procedure's argument name exactly.
            _CRG_COM_ID = _cmdCommand.Parameters.Add("P__TEMPLATE_ID", OracleDbType.Int32);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            _CAM_SYSTEM_CODE = _cmdCommand.Parameters.Add("P_CAM_SYSTEM_CODE", OracleDbType.Varchar2);
            _CAM_SYSTEM_CODE.Direction = ParameterDirection.Input;
            _CAM_SYSTEM_CODE.Value = CAM_SYSTEM_CODE;

            _CAM_MODULE_CODE = _cmdCommand.Parameters.Add("P_CAM_MODULE_CODE", OracleDbType.Varchar2);
            _CAM_MODULE_CODE.Direction = ParameterDirection.Input;
            // Module code, form code and both user names go out as NULL when null, while system
            // code, parameter value and description are assigned exactly as passed.
            _CAM_MODULE_CODE.Value = CAM_MODULE_CODE != null ? (object)CAM_MODULE_CODE : System.DBNull.Value;

            _PARAMETER_VALUE = _cmdCommand.Parameters.Add("P_PARAMETER_VALUE", OracleDbType.Varchar2);
            _PARAMETER_VALUE.Direction = ParameterDirection.Input;
            _PARAMETER_VALUE.Value = PARAMETER_VALUE;

            _CAM_FORM_CODE = _cmdCommand.Parameters.Add("P_CAM_FORM_CODE", OracleDbType.Varchar2);
            _CAM_FORM_CODE.Direction = ParameterDirection.Input;
            _CAM_FORM_CODE.Value = CAM_FORM_CODE != null ? (object)CAM_FORM_CODE : System.DBNull.Value;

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
            // Year 1900 is the marker for no date. For example, new DateTime(1900, 1, 1) is sent
            // as NULL, while any other year, including the year-1 default that Load returns for a
            // NULL column, is sent as a real date.
            _CREATION_DATE.Value = (CREATION_DATE.Year != 1900) ? (object)CREATION_DATE : System.DBNull.Value;

            _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
            _CREATED_BY.Direction = ParameterDirection.Input;
            _CREATED_BY.Value = CREATED_BY != null ? (object)CREATED_BY : System.DBNull.Value;

            _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", OracleDbType.Date);
            _MODIFICATION_DATE.Direction = ParameterDirection.Input;
            _MODIFICATION_DATE.Value = (MODIFICATION_DATE.Year != 1900) ? (object)MODIFICATION_DATE : System.DBNull.Value;

            _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", OracleDbType.Varchar2);
            _MODIFIED_BY.Direction = ParameterDirection.Input;
            _MODIFIED_BY.Value = MODIFIED_BY != null ? (object)MODIFIED_BY : System.DBNull.Value;

            try
            {
                UtilitiesDAL.ProcessConnection(_conConnection);
                // BindByName makes ODP.NET match parameters by name instead of by the order they
                // were added, so the Add calls above need not follow the procedure's argument
                // order.
                _cmdCommand.BindByName = true;

                _cmdCommand.ExecuteNonQuery();

                int IDValue;
                // ODP.NET returns output numbers as a provider type rather than int, so the value
                // is converted through its string form before Convert.ToInt32.
                IDValue = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());

                return IDValue;
            }
            finally
            {
                // Closes the connection whether or not the procedure threw; on success it runs
                // after the return value has been computed.
                _conConnection.Close();
            }
        }
        /// <summary>
        /// Reads one record by ID through a ref cursor and writes its columns into the ref
        /// arguments; if the cursor has no rows, every argument keeps the value the caller passed
        /// in.
        /// </summary>
        public void Load(
                        ref int ID,
                        ref int CRG_COM_ID,
                        ref int CAM_APP_ID,
                        ref string CAM_SYSTEM_CODE,
                        ref string CAM_MODULE_CODE,
                        ref string PARAMETER_VALUE,
                        ref string CAM_FORM_CODE,
                        ref int PARAMETER_TYPE,
                        ref int PARAMETER_VALUE_TYPE,
                        ref string DESCRIPTION,
                        ref DateTime? CREATION_DATE,
                        ref string CREATED_BY,
                        ref DateTime? MODIFICATION_DATE,
                        ref string MODIFIED_BY)
        {

            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            // Load, LoadAll, Update and Delete call CLOUD_TEMPLATE_USERS procedures while Insert
            // calls a differently named one; each procedure must accept the parameter names bound
            // in its method.
            _cmdCommand.CommandText = "DBPK_CLOUD_CORE.CLOUD_TEMPLATE_USERS_LOAD";

            _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            // The procedure opens this cursor, and ExecuteReader returns a reader over it.
            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
            _RefCursor.Direction = ParameterDirection.Output;
            _RefCursor.Value = null;

            try
            {
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;

                // CloseConnection ties the connection to the reader, so closing the reader also
                // closes the connection; the finally block closes it again in case reading throws.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                if (_dtrDataReader.HasRows)
                {
                    // Only the first row is read, and any further rows are ignored.
                    _dtrDataReader.Read();
                    // NULL columns become 0, an empty string, or new DateTime() (year 1, not the
                    // 1900 marker that Insert and Update use). ID is read without a NULL check, so
                    // a NULL ID makes Convert.ToInt32 throw.
                    ID = Convert.ToInt32(_dtrDataReader["ID"]);
                    CRG_COM_ID = _dtrDataReader["CRG_COM_ID"] != System.DBNull.Value ? Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]) : 0;
                    CAM_APP_ID = _dtrDataReader["CAM_APP_ID"] != System.DBNull.Value ? Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]) : 0;
                    CAM_SYSTEM_CODE = _dtrDataReader["CAM_SYSTEM_CODE"] != System.DBNull.Value ? (string)_dtrDataReader["CAM_SYSTEM_CODE"] : "";
                    CAM_MODULE_CODE = _dtrDataReader["CAM_MODULE_CODE"] != System.DBNull.Value ? (string)_dtrDataReader["CAM_MODULE_CODE"] : "";
                    PARAMETER_VALUE = _dtrDataReader["PARAMETER_VALUE"] != System.DBNull.Value ? (string)_dtrDataReader["PARAMETER_VALUE"] : "";
                    CAM_FORM_CODE = _dtrDataReader["CAM_FORM_CODE"] != System.DBNull.Value ? (string)_dtrDataReader["CAM_FORM_CODE"] : "";
                    PARAMETER_TYPE = _dtrDataReader["PARAMETER_TYPE"] != System.DBNull.Value ? Convert.ToInt32(_dtrDataReader["PARAMETER_TYPE"]) : 0;
                    PARAMETER_VALUE_TYPE = _dtrDataReader["PARAMETER_VALUE_TYPE"] != System.DBNull.Value ? Convert.ToInt32(_dtrDataReader["PARAMETER_VALUE_TYPE"]) : 0;
                    DESCRIPTION = _dtrDataReader["DESCRIPTION"] != System.DBNull.Value ? (string)_dtrDataReader["DESCRIPTION"] : "";
                    CREATION_DATE = _dtrDataReader["CREATION_DATE"] != System.DBNull.Value ? Convert.ToDateTime(_dtrDataReader["CREATION_DATE"]) : new DateTime();
                    CREATED_BY = _dtrDataReader["CREATED_BY"] != System.DBNull.Value ? (string)_dtrDataReader["CREATED_BY"] : "";
                    MODIFICATION_DATE = _dtrDataReader["MODIFICATION_DATE"] != System.DBNull.Value ? Convert.ToDateTime(_dtrDataReader["MODIFICATION_DATE"]) : new DateTime();
                    MODIFIED_BY = _dtrDataReader["MODIFIED_BY"] != System.DBNull.Value ? (string)_dtrDataReader["MODIFIED_BY"] : "";
                }

                _dtrDataReader.Close();
                _dtrDataReader.Dispose();
            }
            finally
            {
                _conConnection.Close();
            }
            // Disposes the connection once the finally block has closed it.
            _conConnection.Dispose();
        }

        /// <summary>
        /// Returns a reader over every row from the load-all procedure while its connection is
        /// still open. The caller owns the reader and has to close it, which also closes the
        /// connection because of CommandBehavior.CloseConnection.
        /// </summary>
        public OracleDataReader LoadAll()
        {
            try
            {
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

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // On failure, the connection and command are released only if the connection
                // reached the Open state, and the reader only if the field holds one.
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

                // Rethrows as a plain Exception carrying the original message and the original's
                // inner exception, so the original exception's type and stack trace are not
                // carried along.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Runs the update procedure for the row with the given ID and returns the procedure's
        /// message through strMsg. The same null and year-1900 rules as Insert apply to the bound
        /// values.
        /// </summary>
        public void Update(int ID,
                            int CRG_COM_ID,
                            int CAM_APP_ID,
                            string CAM_SYSTEM_CODE,
                            string CAM_MODULE_CODE,
                            string PARAMETER_VALUE,
                            string CAM_FORM_CODE,
                            int PARAMETER_TYPE,
                            int PARAMETER_VALUE_TYPE,
                            string DESCRIPTION,
                            DateTime CREATION_DATE,
                            string CREATED_BY,
                            DateTime MODIFICATION_DATE,
                            string MODIFIED_BY,
                            ref string strMsg)
        {

            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPK_CLOUD_CORE.CLOUD_TEMPLATE_USERS_UPDATE";

            // P_ID is sent as input so the procedure can find the row being updated.
            _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("P__TEMPLATE_ID", OracleDbType.Int32);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            _CAM_SYSTEM_CODE = _cmdCommand.Parameters.Add("P_CAM_SYSTEM_CODE", OracleDbType.Varchar2);
            _CAM_SYSTEM_CODE.Direction = ParameterDirection.Input;
            _CAM_SYSTEM_CODE.Value = CAM_SYSTEM_CODE;
            // P_CAM_MODULE_CODE
            _CAM_MODULE_CODE = _cmdCommand.Parameters.Add("P_CAM_MODULE_CODE", OracleDbType.Varchar2);
            _CAM_MODULE_CODE.Direction = ParameterDirection.Input;
            _CAM_MODULE_CODE.Value = CAM_MODULE_CODE != null ? (object)CAM_MODULE_CODE : System.DBNull.Value;

            _PARAMETER_VALUE = _cmdCommand.Parameters.Add("P_PARAMETER_VALUE", OracleDbType.Varchar2);
            _PARAMETER_VALUE.Direction = ParameterDirection.Input;
            _PARAMETER_VALUE.Value = PARAMETER_VALUE;

            _CAM_FORM_CODE = _cmdCommand.Parameters.Add("P_CAM_FORM_CODE", OracleDbType.Varchar2);
            _CAM_FORM_CODE.Direction = ParameterDirection.Input;
            _CAM_FORM_CODE.Value = CAM_FORM_CODE != null ? (object)CAM_FORM_CODE : System.DBNull.Value;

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
            _CREATION_DATE.Value = (CREATION_DATE.Year != 1900) ? (object)CREATION_DATE : System.DBNull.Value;

            _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
            _CREATED_BY.Direction = ParameterDirection.Input;
            _CREATED_BY.Value = CREATED_BY != null ? (object)CREATED_BY : System.DBNull.Value;

            _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", OracleDbType.Date);
            _MODIFICATION_DATE.Direction = ParameterDirection.Input;
            _MODIFICATION_DATE.Value = (MODIFICATION_DATE.Year != 1900) ? (object)MODIFICATION_DATE : System.DBNull.Value;

            _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", OracleDbType.Varchar2);
            _MODIFIED_BY.Direction = ParameterDirection.Input;
            _MODIFIED_BY.Value = MODIFIED_BY != null ? (object)MODIFIED_BY : System.DBNull.Value;

            // A fixed-length Char output; Size gives the provider room for up to 200 characters
            // coming back from the procedure.
            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Char);
            _ERR_MSG.Direction = ParameterDirection.Output;
            _ERR_MSG.Size = 200;
            _ERR_MSG.Value = null;

            try
            {
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;

                _cmdCommand.ExecuteNonQuery();
            }
            finally
            {
                // Output parameter values stay readable after the connection is closed, which is
                // why strMsg is read only after this finally block.
                _conConnection.Close();
            }
            // P_ERR_MSG is the output parameter bound above.
            strMsg = UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERR_MSG"].Value);
        }

        /// <summary>
        /// Runs the delete procedure for ID and returns the P_ERR_MSG output. An exception from the
        /// procedure propagates to the caller, because only a finally block follows.
        /// </summary>
        public string Delete(int ID)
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

            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Char);
            _ERR_MSG.Direction = ParameterDirection.Output;
            _ERR_MSG.Size = 200;
            _ERR_MSG.Value = null;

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

            // Read after the connection is closed, as in Update.
            return UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERR_MSG"].Value);

        }
    }
}
