/*
 * Runs stored procedures for form-control rows over ODP.NET, one new connection and command per
 * call. Search, SearchByName and LoadAll return an open data reader that the caller must close.
 * CheckDuplication, Delete, Insert, Load and Update run inside using blocks and return a flag, a
 * message, a new key or ref values. Every method overwrites the same instance fields for
 * connection, command, reader and parameters, so one instance must not serve overlapping calls.
 * Every call reads the connection string once per instance and passes the connection to
 * UtilitiesDAL.ProcessConnection before executing.
 */
using System;
using System.ComponentModel;
using Oracle.DataAccess.Client;
using System.Data;
using OBRITIX.Framework.Common;

namespace Modules.DAL.DataBase
{
    ///<summary>
    /// This object represents the properties and methods of a FORM_CONTROLS.
    ///</summary>
    ///
    [Serializable(), 
        DataObject(true), 
        DesignerCategory("Code")]
    internal class FORM_CONTROLS_DAL
    {
        #region Local Variables
        /// <summary>
        /// Read once when the instance is created; every method copies it onto its own new
        /// connection.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.OracleConnectionString;
        /// <summary>
        /// Replaced by each call. A call made while an earlier returned reader is still open points
        /// this field at a new connection, but the earlier reader keeps its own.
        /// </summary>
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        /// <summary>
        /// Holds the reader from the last reader-returning call, so a catch block can close a
        /// reader left from an earlier call on this instance.
        /// </summary>
        private OracleDataReader _dtrDataReader;
        /// <summary>
        /// Output REF CURSOR parameter of the last query; ODP.NET exposes it through ExecuteReader
        /// as the returned rows.
        /// </summary>
        private OracleParameter _RefCursor;
        private OracleParameter _ERR_MSG;
        private OracleParameter _ERR_CODE;
        private OracleParameter _ID;
        private OracleParameter _CONTROL_ID;
        private OracleParameter _NAME;
        private OracleParameter _NAME2;
        private OracleParameter _CAM_FRM_CODE;
        private OracleParameter _IS_PRINT_CONTROL;
        private OracleParameter _LIST_ITEM_VALUE;
        private OracleParameter _PARENT_CONTROL;
        private OracleParameter _CONTROL_TYPE;
        #endregion
        #region Constructors

        public FORM_CONTROLS_DAL()
        {
        }
        #endregion

        #region CAM_FORM_CONTROLS_SEARCH
        /// <summary>
        /// Returns the control rows for one form code as an open reader. Because of
        /// CommandBehavior.CloseConnection, the caller closes the connection by closing or
        /// disposing the reader. Nothing here closes it on success.
        /// </summary>
        public OracleDataReader Search(string FormCode)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_FORM_CONTROLS_SEARCH";
                // The form code goes in as given; a null FormCode is passed as a null parameter
                // value, not converted to DBNull.
                _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", OracleDbType.Varchar2);
                _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                _CAM_FRM_CODE.Value = FormCode;
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                // The connection is handed over before execution and is not opened in this method.
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                // BindByName makes ODP.NET match parameters by their P_ names instead of by the
                // order they were added. Without it the order of the Add calls would have to match
                // the procedure signature.
                _cmdCommand.BindByName = true;
                // The reader's rows come from the P_REF_CURSOR output; closing this reader also
                // closes _conConnection.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception exp)
            {
                // Cleanup runs only when the connection reached the Open state. If the failure
                // happened before that, the command is not disposed here.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }
                // This field may still hold a reader from an earlier call on the same instance. In
                // that case that reader is closed too.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // The new exception copies the message and inner exception of the caught one, not
                // the caught exception itself, so its own stack trace is not kept.
                throw new Exception(exp.Message, exp.InnerException);
            }

        }
        #endregion
        #region CAM_FORM_CONTROLS_BY_NAME
        /// <summary>
        /// Same flow as Search but filtered by control name through P_NAME; the returned reader
        /// likewise owns and closes the connection.
        /// </summary>
        public OracleDataReader SearchByName(string ControlName)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_FORM_CONTROLS_BY_NAME";
                _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                _NAME.Direction = ParameterDirection.Input;
                _NAME.Value = ControlName;
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception exp)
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
                throw new Exception(exp.Message, exp.InnerException);
            }
        }
        #endregion
        #region CHECKFORM_CONTROLS_DUPLICATE

        /// <summary>
        /// Returns true when the procedure reports at least one matching row for the control id,
        /// form code and list item value. ID is passed so an existing row can be told apart: a null
        /// ID is sent as DBNull, as on a new record.
        /// </summary>
        public bool CheckDuplication(string CONTROL_ID, string CAM_FRM_CODE, string LIST_ITEM_VALUE, int? ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                // The using blocks dispose the connection and command when the method returns or
                // throws, so the catch below only logs and wraps.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_FORM_CONTROLS_DUPLICATE";
                        _CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", OracleDbType.Varchar2);
                        _CONTROL_ID.Direction = ParameterDirection.Input;
                        _CONTROL_ID.Value = CONTROL_ID;
                        _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", OracleDbType.Varchar2);
                        _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                        _CAM_FRM_CODE.Value = CAM_FRM_CODE;
                        _LIST_ITEM_VALUE = _cmdCommand.Parameters.Add("P_LIST_ITEM_VALUE", OracleDbType.Varchar2);
                        _LIST_ITEM_VALUE.Direction = ParameterDirection.Input;
                        // Null and empty strings both become DBNull. For example, "" and null give
                        // the same check, while " " is sent as a space.
                        _LIST_ITEM_VALUE.Value = string.IsNullOrEmpty(LIST_ITEM_VALUE) == true ? System.DBNull.Value : (object)LIST_ITEM_VALUE;
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        // For example, ID = 5 sends 5 and ID = null sends DBNull.
                        _ID.Value = ID.HasValue ? (object)ID.Value : System.DBNull.Value;
                        // This count is read back by name after execution, not through a field.
                        var countParam = _cmdCommand.Parameters.Add("P_RECORDS_COUNT", OracleDbType.Int32);
                        countParam.Direction = ParameterDirection.Output;
                        countParam.Value = null;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The output value is turned into text and parsed as an integer. A value
                        // whose text is not numeric makes Convert throw, and the catch wraps that.
                        int count = Convert.ToInt32(_cmdCommand.Parameters["P_RECORDS_COUNT"].Value.ToString());
                        _conConnection.Close();
                        // For example, a count of 0 returns false and a count of 1 or 3 returns
                        // true.
                        return count > 0;
                    }
                }
            }
            catch (Exception exp)
            {
                // The message of the thrown exception is the return value of
                // LogLibrary.WriteErrorLog for the caught exception. Only the caught exception's
                // inner exception is attached.
                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }
        #endregion
        #region CAM_FORM_CONTROLS_DELETE
        /// <summary>
        /// Deletes one row by key and returns the procedure's P_ERR_MSG text, so the caller decides
        /// what a non-empty message means. The method itself throws only when execution or
        /// conversion fails.
        /// </summary>
        public string Delete(int ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_FORM_CONTROLS_DELETE";
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.NVarchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        // The output buffer is capped at 200 characters for the NVarchar2 message.
                        _ERR_MSG.Size = 200;
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        _cmdCommand.ExecuteNonQuery();
                        // The returned string is whatever ToString gives for the output value. The
                        // method does not check it.
                        string errMSG = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        _conConnection.Close();
                        return errMSG;
                    }
                }
            }
            catch (Exception exp)
            {
                // Runs after the using blocks have already disposed both objects. Close and
                // Dispose are called again here before the exception is logged and wrapped.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }
        #endregion
        #region CAM_FORM_CONTROLS_INSERT
        /// <summary>
        /// Inserts one control row and returns the key from P_ID. P_PARENT_CONTROL is always sent
        /// as null and P_CONTROL_TYPE as 1, unlike Update, which takes the control type from its
        /// caller.
        /// </summary>
        public int Insert(int ID, string CONTROL_ID, string NAME, string NAME2, string CAM_FRM_CODE, int IS_PRINT_CONTROL, string LIST_ITEM_VALUE)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            string pagemessage = "";
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_FORM_CONTROLS_INSERT";
                        // P_ERROR_CODE is bound as a 4000-character output so the procedure
                        // signature is satisfied; only P_ERROR_MSG is inspected afterwards.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 4000;
                        _ERR_CODE.Value = null;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = null;
                        // P_ID is an output, so the ID argument set as its value is not sent in.
                        // The procedure's value replaces it and is returned.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;
                        _CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", OracleDbType.Varchar2);
                        _CONTROL_ID.Direction = ParameterDirection.Input;
                        _CONTROL_ID.Value = CONTROL_ID;
                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;
                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        // Only null becomes DBNull here, so an empty NAME2 is sent as an empty
                        // string. LIST_ITEM_VALUE below treats empty the same as null.
                        _NAME2.Value = NAME2 == null ? System.DBNull.Value : (object)NAME2;
                        _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", OracleDbType.Varchar2);
                        _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                        _CAM_FRM_CODE.Value = CAM_FRM_CODE;
                        _IS_PRINT_CONTROL = _cmdCommand.Parameters.Add("P_IS_PRINT_CONTROL", OracleDbType.Int32);
                        _IS_PRINT_CONTROL.Direction = ParameterDirection.Input;
                        _IS_PRINT_CONTROL.Value = IS_PRINT_CONTROL;
                        _PARENT_CONTROL = _cmdCommand.Parameters.Add("P_PARENT_CONTROL", OracleDbType.Int32);
                        _PARENT_CONTROL.Direction = ParameterDirection.Input;
                        // Left null on every insert.
                        _PARENT_CONTROL.Value = null;
                        _CONTROL_TYPE = _cmdCommand.Parameters.Add("P_CONTROL_TYPE", OracleDbType.Int32);
                        _CONTROL_TYPE.Direction = ParameterDirection.Input;
                        // Every insert gets control type 1.
                        _CONTROL_TYPE.Value = 1;
                        _LIST_ITEM_VALUE = _cmdCommand.Parameters.Add("P_LIST_ITEM_VALUE", OracleDbType.Varchar2);
                        _LIST_ITEM_VALUE.Direction = ParameterDirection.Input;
                        _LIST_ITEM_VALUE.Value = string.IsNullOrEmpty(LIST_ITEM_VALUE) == true ? System.DBNull.Value : (object)LIST_ITEM_VALUE;
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The message output is read before the key, so a failed insert throws
                        // instead of returning an id.
                        pagemessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        // Success is recognised only when the message text equals the literal
                        // "null". Any other text, including an empty string, is thrown as an
                        // exception carrying that text.
                        if (pagemessage != null && pagemessage != "null")
                        {
                            throw new Exception(pagemessage.ToString());
                        }
                        // Parsed from the text of the output value. For example, an output of 42
                        // returns 42.
                        int id = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        _conConnection.Close();
                        return id;
                    }
                }
            }
            catch (Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Unlike most other catch blocks here, no inner exception is attached. The wrapped
                // exception carries only the logged message, so a procedure error message reaches
                // the caller through WriteErrorLog.
                throw new Exception(LogLibrary.WriteErrorLog(exp));
            }
        }
        #endregion
        #region CAM_FORM_CONTROLS_LOAD
        /// <summary>
        /// Looks up one row by ID and writes its columns back into the ref arguments. When the
        /// cursor has no rows, every ref argument keeps the value the caller passed in, so callers
        /// can't tell a missing row from a row with those values without checking.
        /// </summary>
        public void Load(ref int ID, ref string CONTROL_ID, ref string NAME, ref string NAME2, ref string CAM_FRM_CODE, ref int IS_PRINT_CONTROL, ref string LIST_ITEM_VALUE)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_FORM_CONTROLS_LOAD";
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // CloseConnection ties the connection to this reader, and both are
                        // explicitly closed below before the using blocks end.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        // Only the first row is read; any further rows are ignored.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            CONTROL_ID = Convert.ToString(_dtrDataReader["CONTROL_ID"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            // A database null in NAME2 becomes "", not null. The direct cast
                            // expects a string column value.
                            NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                            // No DBNull check here: a null CAM_FRM_CODE fails the string cast and
                            // surfaces through the catch as a wrapped exception.
                            CAM_FRM_CODE = (string)_dtrDataReader["CAM_FRM_CODE"];
                            // A null flag becomes 0. For example, a stored 1 gives 1 and a missing
                            // value gives 0.
                            IS_PRINT_CONTROL = _dtrDataReader["IS_PRINT_CONTROL"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["IS_PRINT_CONTROL"]) : 0; ;
                            LIST_ITEM_VALUE = _dtrDataReader["LIST_ITEM_VALUE"] != DBNull.Value ? (string)_dtrDataReader["LIST_ITEM_VALUE"] : "";

                        }
                        // Closing the reader also closes the connection. The explicit Close and
                        // Dispose calls that follow repeat what the using blocks do.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Like Search, the wrapped exception keeps only the caught exception's inner
                // exception, with the message taken from the error log call.
                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }
        #endregion
        #region CAM_FORM_CONTROLS_LOAD_All
        /// <summary>
        /// Returns every control row as an open reader, with the same ownership rule as Search: the
        /// caller must close the reader to release the connection.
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
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_FORM_CONTROLS_LOAD_All";
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // If this throws after the connection opened, the catch closes it. On success the
                // connection stays open until the reader is closed.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception exp)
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
                // Same wrapping as Search: original message and inner exception, without logging.
                throw new Exception(exp.Message, exp.InnerException);
            }

        }
        #endregion
        #region CAM_FORM_CONTROLS_UPDATE
        /// <summary>
        /// Updates one row by key. It uses the same error-message rule as Insert, but takes
        /// CONTROL_TYPE from the caller instead of fixing it at 1, and returns nothing on success.
        /// </summary>
        public void Update(int ID, string CONTROL_ID, string NAME, string NAME2, string CAM_FRM_CODE, int IS_PRINT_CONTROL, int CONTROL_TYPE, string LIST_ITEM_VALUE)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            string pagemessage = "";
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_FORM_CONTROLS_UPDATE";
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 4000;
                        _ERR_CODE.Value = null;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = null;
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", OracleDbType.Varchar2);
                        _CONTROL_ID.Direction = ParameterDirection.Input;
                        _CONTROL_ID.Value = CONTROL_ID;
                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;
                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2 == null ? System.DBNull.Value : (object)NAME2;
                        _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", OracleDbType.Varchar2);
                        _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                        _CAM_FRM_CODE.Value = CAM_FRM_CODE;
                        _IS_PRINT_CONTROL = _cmdCommand.Parameters.Add("P_IS_PRINT_CONTROL", OracleDbType.Int32);
                        _IS_PRINT_CONTROL.Direction = ParameterDirection.Input;
                        _IS_PRINT_CONTROL.Value = IS_PRINT_CONTROL;
                        _PARENT_CONTROL = _cmdCommand.Parameters.Add("P_PARENT_CONTROL", OracleDbType.Int32);
                        _PARENT_CONTROL.Direction = ParameterDirection.Input;
                        _PARENT_CONTROL.Value = null;
                        _CONTROL_TYPE = _cmdCommand.Parameters.Add("P_CONTROL_TYPE", OracleDbType.Int32);
                        _CONTROL_TYPE.Direction = ParameterDirection.Input;
                        // The caller's value is sent unchanged; no range is checked here.
                        _CONTROL_TYPE.Value = CONTROL_TYPE;
                        _LIST_ITEM_VALUE = _cmdCommand.Parameters.Add("P_LIST_ITEM_VALUE", OracleDbType.Varchar2);
                        _LIST_ITEM_VALUE.Direction = ParameterDirection.Input;
                        _LIST_ITEM_VALUE.Value = string.IsNullOrEmpty(LIST_ITEM_VALUE) == true ? System.DBNull.Value : (object)LIST_ITEM_VALUE;
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();

                        // As in Insert, only the literal text "null" counts as success; any other
                        // message is thrown and then wrapped by the catch.
                        pagemessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (pagemessage != null && pagemessage != "null")
                        {
                            throw new Exception(pagemessage.ToString());
                        }
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The caller receives only the text returned by WriteErrorLog, with no inner
                // exception, whether the failure came from the database or from the message check
                // above.
                throw new Exception(LogLibrary.WriteErrorLog(exp));
            }
        }
        #endregion
    }
}
