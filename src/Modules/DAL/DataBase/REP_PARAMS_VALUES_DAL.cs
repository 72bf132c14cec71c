/*
 * Calls Oracle stored procedures for report parameter values: loading them into a DataSet, a
 * reader or ref arguments, plus insert, update, delete and a duplicate check. Each public method
 * builds a fresh connection and command in the shared instance fields, sets the connection string,
 * binds parameters by name, passes the connection to UtilitiesDAL.ProcessConnection and then
 * executes. Methods that return an OracleDataReader leave the connection open for the caller.
 * Closing that reader closes the connection. Because every call reassigns the same fields, one
 * instance carries the state of only its most recent call.
 */
using OBRITIX.Framework.Common;
using System;
using System.Data;
using System.Data.Common;
using Oracle.DataAccess.Client;

using OBRITIX.Framework.Common;
using JalvoTro.DAL;

namespace Modules.DAL.DataBase
{
    /// <summary>
    /// Every method reads its connection string from _ConnectionString and stores its connection,
    /// command, reader and parameters in the fields at the end of the class, replacing whatever the
    /// previous call left there.
    /// </summary>
    class REP_PARAMS_VALUES_DAL
    {

        /// <summary>
        /// Runs the procedure for one report code and one parameter id and copies the result of its
        /// output ref cursor into a new DataSet. The adapter's Fill adds the rows as a table in
        /// that DataSet.
        /// </summary>
        public DataSet LoadParamValues(string strRepCode, int ParamID)
        {

            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                // The nested using blocks dispose the connection and command when control leaves
                // them, including through the return statement. The explicit Close before the
                // return is therefore followed by a dispose.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet dtsDataSet = new DataSet();
                        _dataAdapter = new OracleDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.PARAMS_VALUES_BY_CODE_RPM_ID";

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = strRepCode;

                        _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", OracleDbType.Int32);
                        _CAM_RPM_ID.Direction = ParameterDirection.Input;
                        _CAM_RPM_ID.Value = ParamID;

                        // The output ref cursor is what the adapter reads. Its Value starts as
                        // null and is filled by the provider when the procedure runs.
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // With BindByName set, parameters are matched to the procedure's arguments
                        // by name, so the order of the Add calls above does not have to follow the
                        // procedure's signature.
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dtsDataSet);
                        _conConnection.Close();
                        return dtsDataSet;
                    }
                }
            }
            catch (Exception ex)
            {
                // The rethrown exception takes its message from LogLibrary.WriteErrorLog and keeps
                // only the original exception's InnerException, not the original exception itself.
                // Callers therefore see the logged message without the original stack trace.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);

            }
        }
        /// <summary>
        /// Removes values for a parameter id and report code through the business package procedure
        /// and returns the procedure's P_ERR_MSG output after converting it with
        /// UtilitiesDAL.GetOutputParameter. Database failures are thrown, not returned.
        /// </summary>
        public string Delete(int CAM_RPM_ID, string CAM_RPT_CODE)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.REP_PARAMS_VALUES_DELETE_BY";


                        _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", OracleDbType.Int32);
                        _CAM_RPM_ID.Direction = ParameterDirection.Input;
                        _CAM_RPM_ID.Value = CAM_RPM_ID;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;


                        // An output string parameter needs a Size so the provider can reserve a
                        // buffer. Here the buffer holds up to 200 characters of the procedure's
                        // message.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Char);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 200;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The output is read back by name from the command's parameter collection
                        // after ExecuteNonQuery. Its value exists only once the procedure has run.
                        string strErrorMsg = UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERR_MSG"].Value);
                        _conConnection.Close();
                        return strErrorMsg;
                    }
                }

            }
            catch (Exception ex)
            {
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Removes one value, identified by value, parameter id and report code, through the core
        /// package procedure. It returns the converted P_ERR_MSG output in the same way as the
        /// two-argument overload.
        /// </summary>
        public string Delete(string VALUE, int CAM_RPM_ID, string CAM_RPT_CODE)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REP_PARAMS_VALUES_DELETE";

                        _VALUE = _cmdCommand.Parameters.Add("P_VALUE", OracleDbType.Varchar2);
                        _VALUE.Direction = ParameterDirection.Input;
                        _VALUE.Value = VALUE;

                        _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", OracleDbType.Int32);
                        _CAM_RPM_ID.Direction = ParameterDirection.Input;
                        _CAM_RPM_ID.Value = CAM_RPM_ID;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;


                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Char);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 200;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The raw output value is converted through
                        // UtilitiesDAL.GetOutputParameter, as in the other overload, so how a null
                        // message is handled depends on that helper.
                        string strErrorMsg = UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERR_MSG"].Value);
                        _conConnection.Close();
                        return strErrorMsg;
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
        /// Adds one parameter value row through the core package insert procedure. It returns
        /// nothing, so the only sign of failure is an exception.
        /// </summary>
        public void Insert(string VALUE, string NAME, string NAME2, int VALUE_ORDER, int CAM_RPM_ID, string CAM_RPT_CODE)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REP_PARAMS_VALUES_INSERT";

                        _VALUE = _cmdCommand.Parameters.Add("P_VALUE", OracleDbType.Varchar2);
                        _VALUE.Direction = ParameterDirection.Input;
                        _VALUE.Value = VALUE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        // A null or empty NAME2 is sent as DBNull, so the column is stored as a
                        // database null rather than an empty string. Load maps that null back to
                        // "".
                        _NAME2.Value = string.IsNullOrEmpty(NAME2) ? (object)DBNull.Value : NAME2;

                        _VALUE_ORDER = _cmdCommand.Parameters.Add("P_VALUE_ORDER", OracleDbType.Int32);
                        _VALUE_ORDER.Direction = ParameterDirection.Input;
                        _VALUE_ORDER.Value = VALUE_ORDER;

                        _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", OracleDbType.Int32);
                        _CAM_RPM_ID.Direction = ParameterDirection.Input;
                        _CAM_RPM_ID.Value = CAM_RPM_ID;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        //insert;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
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
        /// <summary>
        /// Looks up one row by VALUE, CAM_RPM_ID and CAM_RPT_CODE and writes its columns back
        /// through the ref arguments. Only the first row of the cursor is read. When the cursor is
        /// empty, every argument keeps the value the caller passed in.
        /// </summary>
        public void Load(ref string VALUE, ref string NAME, ref string NAME2, ref int VALUE_ORDER, ref int CAM_RPM_ID, ref string CAM_RPT_CODE)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REP_PARAMS_VALUES_LOAD";


                        _VALUE = _cmdCommand.Parameters.Add("P_VALUE", OracleDbType.Varchar2);
                        _VALUE.Direction = ParameterDirection.Input;
                        _VALUE.Value = VALUE;

                        _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", OracleDbType.Int32);
                        _CAM_RPM_ID.Direction = ParameterDirection.Input;
                        _CAM_RPM_ID.Value = CAM_RPM_ID;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // CommandBehavior.CloseConnection ties the connection's lifetime to the
                        // reader, so closing the reader below also closes the connection.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            // Convert.ToString turns a database null into "". For VALUE, NAME and
                            // CAM_RPT_CODE, a null column therefore arrives as an empty string.
                            VALUE = Convert.ToString(_dtrDataReader["VALUE"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            // NAME2 is tested for DBNull explicitly and set to "" in that case. A
                            // non-null value is cast directly to string.
                            NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                            // Convert.ToInt32 cannot convert DBNull. A null VALUE_ORDER or
                            // CAM_RPM_ID raises an exception that the catch block below logs and
                            // rethrows.
                            VALUE_ORDER = Convert.ToInt32(_dtrDataReader["VALUE_ORDER"]);
                            CAM_RPM_ID = Convert.ToInt32(_dtrDataReader["CAM_RPM_ID"]);
                            CAM_RPT_CODE = Convert.ToString(_dtrDataReader["CAM_RPT_CODE"]);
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
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);

            }
        }

        /// <summary>
        /// Returns an open reader over every parameter value row produced by the core package's ALL
        /// procedure. The caller owns the reader and must close it. Because of
        /// CommandBehavior.CloseConnection, closing it also releases the connection.
        /// </summary>
        public OracleDataReader LoadAll()
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;

                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REP_PARAMS_VALUES_ALL";


                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                // Neither the connection nor the command sits in a using block here, since
                // disposing either one would invalidate the reader being returned.
                return _dtrDataReader;

            }
            catch (Exception ex)
            {
                // Cleanup on failure runs only when the connection actually reached the Open
                // state. A failure before opening skips the Close and Dispose calls.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();

                }
                // _dtrDataReader is a shared field, so this check can find a reader left by an
                // earlier call on the same instance, not only one created in this call.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // Unlike the write methods, this path does not go through LogLibrary. The new
                // exception carries only the original message and the original's InnerException.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Changes one parameter value row through the core package update procedure. It sends the
        /// same six arguments as Insert and applies the same NAME2 null mapping.
        /// </summary>
        public void Update(string VALUE, string NAME, string NAME2, int VALUE_ORDER, int CAM_RPM_ID, string CAM_RPT_CODE)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REP_PARAMS_VALUES_UPDATE";

                        _VALUE = _cmdCommand.Parameters.Add("P_VALUE", OracleDbType.Varchar2);
                        _VALUE.Direction = ParameterDirection.Input;
                        _VALUE.Value = VALUE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = string.IsNullOrEmpty(NAME2) ? (object)DBNull.Value : NAME2;

                        _VALUE_ORDER = _cmdCommand.Parameters.Add("P_VALUE_ORDER", OracleDbType.Int32);
                        _VALUE_ORDER.Direction = ParameterDirection.Input;
                        _VALUE_ORDER.Value = VALUE_ORDER;

                        _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", OracleDbType.Int32);
                        _CAM_RPM_ID.Direction = ParameterDirection.Input;
                        _CAM_RPM_ID.Value = CAM_RPM_ID;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;
                        //Update;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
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


        /// <summary>
        /// Asks the CHECK_DUPLICATE procedure how many rows match VALUE, CAM_RPM_ID and
        /// CAM_RPT_CODE and returns true when that count is above zero. The command and parameters
        /// are built before the try block, so exceptions raised there reach the caller without
        /// being wrapped.
        /// </summary>
        public bool ChickDuplication(string VALUE, int CAM_RPM_ID, string CAM_RPT_CODE)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CHECK_DUPLICATE";

            _VALUE = _cmdCommand.Parameters.Add("P_VALUE", OracleDbType.Varchar2);
            _VALUE.Direction = ParameterDirection.Input;
            _VALUE.Value = VALUE;

            _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", OracleDbType.Int32);
            _CAM_RPM_ID.Direction = ParameterDirection.Input;
            _CAM_RPM_ID.Value = CAM_RPM_ID;

            _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
            _CAM_RPT_CODE.Direction = ParameterDirection.Input;
            _CAM_RPT_CODE.Value = CAM_RPT_CODE;

            // P_COUNT is the only parameter field that is read after execution, so it must be kept
            // in _P_COUNT for the parsing below.
            _P_COUNT = _cmdCommand.Parameters.Add("P_COUNT", OracleDbType.Int32);
            _P_COUNT.Direction = ParameterDirection.Output;
            _P_COUNT.Value = null;
            try
            {
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _cmdCommand.ExecuteNonQuery();
                _conConnection.Close();
            }
            catch (Exception ex)
            {
                if (_conConnection.State != ConnectionState.Closed)
                    _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(ex.Message, ex.InnerException);

            }
            int intCount = 0;

            bool blnIsDuplicate=false;
            // The count is parsed only when the parameter's IsNullable flag is false. If that flag
            // is true, intCount stays 0 and the method returns false whatever the procedure
            // produced.
            if (!_P_COUNT.IsNullable)
            {
                // The output value is converted through its string form. For example, a returned
                // count of 2 becomes the string "2", then the integer 2, which makes the method
                // return true. A count of 0 makes it return false.
                intCount = int.Parse(_P_COUNT.Value.ToString());
               
            }
            if (intCount > 0)
            {
                blnIsDuplicate = true;
            }
            return blnIsDuplicate;
        }


        /// <summary>
        /// Returns an open reader over the parameter values of one report code. The connection
        /// ownership and error cleanup are the same as in LoadAll: the caller must close the reader
        /// to release the connection.
        /// </summary>
        public OracleDataReader Load_By_Report_Code(System.String CAM_RPT_CODE)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;

                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES.PARAMS_VALUES_BY_REPORT_CODE";

                _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                _CAM_RPT_CODE.Value = CAM_RPT_CODE;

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

        #region commen class member

        ////Create datafields  
        OracleDataAdapter _dataAdapter;
        /// <summary>
        /// Replaced at the start of every call. Methods that return a reader leave this connection
        /// open until the caller closes that reader.
        /// </summary>
        OracleConnection _conConnection;
        OracleCommand _cmdCommand;
        /// <summary>
        /// Holds the reader from the most recent reader call. LoadAll and Load_By_Report_Code hand
        /// it to their callers, while Load closes it before returning.
        /// </summary>
        OracleDataReader _dtrDataReader;
        /// <summary>
        /// Each field keeps the last parameter of that name added by any method. Apart from
        /// _P_COUNT, the fields are only written, because the error message is read back through
        /// the command's parameter collection.
        /// </summary>
        OracleParameter _RefCursor, _ERR_MSG, _VALUE, _NAME, _NAME2, _VALUE_ORDER, _CAM_RPM_ID, _CAM_RPT_CODE, _P_COUNT;
        /// <summary>
        /// Read from UtilitiesDAL once, when the instance is created, and reused by every method of
        /// that instance.
        /// </summary>
        string _ConnectionString = UtilitiesDAL.OracleConnectionString;

        #endregion


    }

}
