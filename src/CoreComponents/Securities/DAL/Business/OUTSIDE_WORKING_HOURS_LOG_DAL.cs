/*
 * Writes one log row for a login through an Oracle stored procedure. Each call builds a fresh
 * connection and command and binds parameters by name. Failures are passed to LogLibrary and
 * rethrown as a new exception.
 */
using System;
using System.Data;
using Oracle.DataAccess.Client;
using JalvoTro.DAL;
using OBRITIX.Framework.Common;

namespace CoreComponents.Securities.DAL.Business
{
    public class OUTSIDE_WORKING_HOURS_LOG_DAL
    {
        /// <summary>
        /// These fields are replaced on every Insert call and carry nothing between calls, so one
        /// instance must serve only one call at a time.
        /// </summary>
        private OracleConnection _conConnection = null;
        private OracleCommand _cmdCommand = null;
        private OracleDataAdapter _dataAdapter = null;
        private OracleDataReader _dtrDataReader = null;
        private OracleParameter _RefCursor = null;
        private OracleParameter _ERR_CODE = null;
        private OracleParameter _ERR_MSG = null;
        private OracleParameter _USERNAME = null;
        private OracleParameter _LOGIN_DATE = null;
        private OracleParameter _CREATED_BY = null;
        /// <summary>
        /// Read once when the instance is constructed, so a later change to
        /// UtilitiesDAL.OracleConnectionString does not reach an existing instance.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.OracleConnectionString;

        public void Insert(string USERNAME, DateTime LOGIN_DATE, string CREATED_BY)
        {
            _conConnection = new OracleConnection ();
            _cmdCommand = new OracleCommand ();
            try
                {
                    using (_conConnection)
                    {
                        using (_cmdCommand)
                        {
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.INS_CSR_OUTSIDE_WORK_HRS_LOG";
                            // Both error outputs get a 400-character size because a
                            // variable-length output parameter needs a size for the provider to
                            // allocate its buffer.
                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Value = null;
                            _ERR_CODE.Size = 400;
                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Value = null;
                            _ERR_MSG.Size = 400;
                            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                            _USERNAME.Direction = ParameterDirection.Input;
                            _USERNAME.Value = USERNAME;
                            _LOGIN_DATE = _cmdCommand.Parameters.Add("P_LOGIN_DATE", OracleDbType.Date);
                            _LOGIN_DATE.Direction = ParameterDirection.Input;
                            _LOGIN_DATE.Value = LOGIN_DATE;
                            _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                            _CREATED_BY.Direction = ParameterDirection.Input;
                            _CREATED_BY.Value = CREATED_BY; 
                            // The connection is opened only after every parameter is in place.
                            // BindByName lets the procedure match parameters by name, so the order
                            // of the Add calls need not follow the procedure's signature.
                            _conConnection.Open();
                            _cmdCommand.BindByName = true;
                            _cmdCommand.ExecuteNonQuery();
                            _conConnection.Close();
                        }
                    }
                }
                catch (Exception _Err)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                    // The new exception's message is the text returned by
                    // LogLibrary.WriteErrorLog, and its inner exception is the caught error's
                    // InnerException, not the caught error itself.
                    throw new Exception(LogLibrary.WriteErrorLog(_Err), _Err.InnerException);
                }
        }
    }
}
