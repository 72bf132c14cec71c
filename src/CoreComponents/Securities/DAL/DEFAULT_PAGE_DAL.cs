/*
 * Runs three Oracle stored procedures in the DBPKG_SECURITY_BUSINESS package that update, delete
 * and read a user's default page record, keyed by user name. Each public method builds a new
 * connection and command in the instance fields, adds named parameters, and hands the connection
 * to UtilitiesDAL.ProcessConnection before executing. Text in the P_ERROR_MSG output is then
 * turned into an exception. Because every call replaces the fields, one instance must not serve
 * two calls at the same time. Failures are logged through LogLibrary.WriteErrorLog and rethrown
 * with the logged text as the message.
 */
using JalvoTro.DAL;
using OBRITIX.Framework.Common;
using Oracle.DataAccess.Client;
using System;
using System.Data;

namespace CoreComponents.Securities.DAL
{
    /// <summary>
    /// It has no access modifier, so it is internal to its assembly. Its fields are working slots
    /// that each method overwrites, not configuration.
    /// </summary>
    class DEFAULT_PAGE_DAL
    {
        /// <summary>
        /// This is read once, when the instance is constructed, so the field keeps the value
        /// UtilitiesDAL.OracleConnectionString had at that moment.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.OracleConnectionString;

        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        private OracleParameter _USERNAME;
        private OracleParameter _USER_DEFAULT_PAGE_SMU_ID;
        private OracleParameter _USER_DEFAULT_PAGE_APP_ID;
        private OracleParameter _ERR_CODE;
        private OracleParameter _ERR_MSG;
        private OracleDataAdapter _dataAdapter;
        private OracleParameter _RefCursor;

        /// <summary>
        /// Stores the default page for USERNAME as a pair of ids. A null id is sent as a database
        /// NULL rather than left out, so the procedure always receives all three inputs.
        /// </summary>
        public void Update(string USERNAME, int? USER_DEFAULT_PAGE_SMU_ID, int? USER_DEFAULT_PAGE_APP_ID)
        {
            _conConnection = new Oracle.DataAccess.Client.OracleConnection();
            _cmdCommand = new Oracle.DataAccess.Client.OracleCommand();

            try
            {
                // The using blocks dispose the connection and command on every exit path. That
                // includes the throw for a procedure error, and the disposal happens before
                // control reaches the catch.
                using (this._conConnection)
                {
                    using (this._cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.UPDATE_DEFAULT_PAGES";

                        this._ERR_CODE = this._cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        this._ERR_CODE.Direction = ParameterDirection.Output;
                        this._ERR_CODE.Value = null;

                        this._ERR_MSG = this._cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        this._ERR_MSG.Direction = ParameterDirection.Output;
                        this._ERR_MSG.Value = null;

                        this._USERNAME = this._cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        this._USERNAME.Direction = ParameterDirection.Input;
                        // DBNull.Value is how ADO.NET sends SQL NULL, so a null user name is
                        // mapped to it.
                        this._USERNAME.Value = ((USERNAME) == null) ? System.DBNull.Value : (object)(USERNAME);

                        this._USER_DEFAULT_PAGE_SMU_ID = this._cmdCommand.Parameters.Add("P_USER_DEFAULT_PAGE_SMU_ID", OracleDbType.Int32);
                        this._USER_DEFAULT_PAGE_SMU_ID.Direction = ParameterDirection.Input;
                        // Boxing an int? that has a value yields a boxed int, so 12 goes in as 12
                        // and null goes in as NULL.
                        this._USER_DEFAULT_PAGE_SMU_ID.Value = USER_DEFAULT_PAGE_SMU_ID.HasValue ? (object)USER_DEFAULT_PAGE_SMU_ID : System.DBNull.Value;

                        // The app id is bound as Int16, so its value must fit in -32768 to 32767.
                        // The SMU id above is bound as Int32.
                        this._USER_DEFAULT_PAGE_APP_ID = this._cmdCommand.Parameters.Add("P_USER_DEFAULT_PAGE_APP_ID", OracleDbType.Int16);
                        this._USER_DEFAULT_PAGE_APP_ID.Direction = ParameterDirection.Input;
                        this._USER_DEFAULT_PAGE_APP_ID.Value = USER_DEFAULT_PAGE_APP_ID.HasValue ? (object)USER_DEFAULT_PAGE_APP_ID : System.DBNull.Value;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // BindByName makes ODP.NET match parameters to the procedure by name.
                        // Without it they bind by position, and the order added here, with the
                        // error outputs first, would have to match the procedure's signature.
                        this._cmdCommand.BindByName = true;
                        this._cmdCommand.ExecuteNonQuery();

                        // Only the text "null" counts as no error. Any other message, for example
                        // "User not found", is thrown here and then logged and rethrown by the
                        // catch.
                        string error = this._cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (error != null && error != "null")
                        {
                            throw new Exception(error.ToString());
                        }

                        _conConnection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The new exception takes the string returned by LogLibrary.WriteErrorLog as its
                // message. Its inner exception is ex.InnerException, not ex itself.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Removes the default page record for USERNAME through DELETE_DEFAULT_PAGES. It follows
        /// the same steps as Update, with only the user name as input.
        /// </summary>
        public void Delete(string USERNAME)
        {
            _conConnection = new Oracle.DataAccess.Client.OracleConnection();
            _cmdCommand = new Oracle.DataAccess.Client.OracleCommand();

            try
            {
                using (this._conConnection)
                {
                    using (this._cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.DELETE_DEFAULT_PAGES";

                        this._ERR_CODE = this._cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        this._ERR_CODE.Direction = ParameterDirection.Output;
                        this._ERR_CODE.Value = null;

                        this._ERR_MSG = this._cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        this._ERR_MSG.Direction = ParameterDirection.Output;
                        this._ERR_MSG.Value = null;

                        this._USERNAME = this._cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        this._USERNAME.Direction = ParameterDirection.Input;
                        this._USERNAME.Value = ((USERNAME) == null) ? System.DBNull.Value : (object)(USERNAME);
                        
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        this._cmdCommand.BindByName = true;
                        this._cmdCommand.ExecuteNonQuery();

                        string error = this._cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (error != null && error != "null")
                        {
                            throw new Exception(error.ToString());
                        }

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

        /// <summary>
        /// Returns the rows of the P_REF_CURSOR output as a DataTable. Fill reads the cursor
        /// completely, so the table is full before the connection is closed.
        /// </summary>
        public DataTable LoadDefualtPage(string USERNAME)
        {
            _conConnection = new Oracle.DataAccess.Client.OracleConnection();
            _cmdCommand = new Oracle.DataAccess.Client.OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataTable _Table = new DataTable();
                        _dataAdapter = new Oracle.DataAccess.Client.OracleDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.GET_DEFAULT_PAGES";

                        this._ERR_CODE = this._cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        this._ERR_CODE.Direction = ParameterDirection.Output;
                        // Size sets the longest text this output can return, here 200 characters.
                        this._ERR_CODE.Size = 200;
                        this._ERR_CODE.Value = null;

                        this._ERR_MSG = this._cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        this._ERR_MSG.Direction = ParameterDirection.Output;
                        this._ERR_MSG.Size = 200;
                        this._ERR_MSG.Value = null;

                        // Fill turns this ref cursor output into the table's columns and rows.
                        this._RefCursor = this._cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        this._RefCursor.Direction = ParameterDirection.Output;
                        this._RefCursor.Value = null;

                        this._USERNAME = this._cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        this._USERNAME.Direction = ParameterDirection.Input;
                        this._USERNAME.Value = ((USERNAME) == null) ? System.DBNull.Value : (object)(USERNAME);

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        this._cmdCommand.BindByName = true;
                        this._dataAdapter.SelectCommand = this._cmdCommand;
                        this._dataAdapter.Fill(_Table);
                        // The connection is closed before P_ERROR_MSG is read, because output
                        // values were already set during execution. If the message is an error,
                        // the filled table is discarded and the exception is thrown.
                        _conConnection.Close();

                        string error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (error != null && error != "null")
                        {
                            throw new Exception(error.ToString());
                        }

                        return _Table;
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
    }
}
