/*
 * Wraps Oracle stored procedures for report menu rows: insert, update, delete, loading one row
 * into ref arguments, and several filtered queries that hand back open data readers. Each public
 * method creates a new connection and command in the shared fields, adds its parameters, opens the
 * connection through UtilitiesDAL.ProcessConnection and runs one procedure. Write and single-row
 * methods close everything before they return. The reader methods use
 * CommandBehavior.CloseConnection, so the connection stays open until the caller closes the
 * returned reader. Errors are rethrown as new exceptions, some after going through WriteErrorLog.
 */
using System;
using System.Data;
using Oracle.DataAccess.Client;
using JalvoTro.DAL;

namespace Modules.DAL.DataBase
{
    /// <summary>
    ///
    ///REPORTS_MENUS_DAL is a generated class implementing
    ///functions that access the Table REPORTS_MENUS in Oracle   database.
    /// </summary>
    class REPORTS_MENUS_DAL
    {
        /// <summary>
        /// Read once, when the instance is created, so every call on this instance uses the same
        /// connection string.
        /// </summary>
        string _ConnectionString = UtilitiesDAL.OracleConnectionString;
        /// <summary>
        /// Parameter fields only keep the last parameter a method created; each method reassigns
        /// the ones it needs, so nothing useful carries over between calls.
        /// </summary>
        OracleParameter _ID;
        OracleParameter _NAME;
        OracleParameter _NAME2;
        OracleParameter _CAM_APP_ID;
        OracleParameter _CAM_SYS_CODE;
        OracleParameter _CRG_COM_ID;

        // Parameters used for the stored procedures
        OracleParameter _ERR_MSG;
        /// <summary>
        /// Filled only by the report-manager queries, which bind company, error code, group, report
        /// name and user name through these.
        /// </summary>
        OracleParameter _COM_ID;
        OracleParameter _ERR_CODE;
        OracleParameter _CSR_GRP_ID;
        OracleParameter _REP_NAME;
        OracleParameter _USER_NAME;

        /// <summary>
        /// Shared by every method and replaced at the start of each call, so a second call on the
        /// same instance takes over these references, including the reader a caller may still be
        /// using from the first call.
        /// </summary>
        OracleConnection _conConnection;
        OracleCommand _cmdCommand;
        OracleDataReader _dtrDataReader;
        OracleParameter _RefCursor;
        OracleParameter _P_RPT_CODE;

        /// <summary>
        /// Runs the delete procedure for one ID and returns the message text the procedure writes
        /// to P_ERR_MSG; the using blocks dispose the connection and command on the way out.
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REPORTS_MENUS_Delete";

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        // A Char output needs a buffer size; 200 characters are reserved for the
                        // procedure's message.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Char);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;


                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // Binding by name lets parameters match the procedure's arguments by name
                        // instead of by the order they were added.
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();

                        _conConnection.Close();
                        // Reads the output value after execution and before leaving the using
                        // blocks. An empty message comes back as "".
                        string sReturned = UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERR_MSG"].Value);
                        _conConnection.Close();
                        return sReturned;

                    }
                }
            }
            catch (Exception x)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The new exception's message is whatever WriteErrorLog returns for x, and its
                // inner exception is x's own inner exception.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(x), x.InnerException);
            }
        }

        /// <summary>
        /// Returns an open reader of menu rows for one application within one company; a null
        /// iAppID is sent as database NULL. The caller must close the reader to release the
        /// connection.
        /// </summary>
        public OracleDataReader LoadBYAppID(int? iAppID, int Com_ID)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                // BindByName is left at its default here, so parameters bind by position and the
                // Add calls must stay in the order of the procedure's arguments.
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_REPORTS_MENUS_LOAD_BYAPPID";

                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = (iAppID == null) ? (object)DBNull.Value : iAppID;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = Com_ID;


                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;


                UtilitiesDAL.ProcessConnection(_conConnection);
                // With CloseConnection, closing the reader closes the connection; on success this
                // method never closes it itself.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;

            }
            catch (Exception x)
            {
                // Cleanup runs only if the connection got as far as Open; a failure before opening
                // leaves the new connection and command as they are.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }

                // _dtrDataReader is not reset when the method starts, so a reader left by an
                // earlier call on this instance is also closed here.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }

                // Unlike Delete, this path does not go through WriteErrorLog; the new exception
                // keeps x's message and x's inner exception.
                throw new Exception(x.Message, x.InnerException);
            }
        }

        /// <summary>
        /// Returns an open reader filtered by application, system code and company; the application
        /// ID is required, and a null system code is sent as NULL.
        /// </summary>
        public OracleDataReader LoadBy_APP_AND_SYS(int ApplicationID, string SystemCode, int COM_ID)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.LOAD_APP_SYS";

                // Positional binding again: the order of these Add calls must match the
                // procedure's argument list.
                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = ApplicationID;

                _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                _CAM_SYS_CODE.Value = (SystemCode == null) ? (object)DBNull.Value : SystemCode;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;


                UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception x)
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
                throw new Exception(x.Message, x.InnerException);
            }
        }

        /// <summary>
        /// Returns an open reader from the report manager's report list for a company, optionally
        /// narrowed by application, system code, report name and user. Before returning, it checks
        /// the procedure's error message and throws if one was set.
        /// </summary>
        public OracleDataReader LoadBy_APP_AND_SYS_AND_COM(int Com_ID, int? ApplicationID, string SystemCode, string Rep_Name, string User_Name)
        {
            try
            {
                string sErrMsg = null;

                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;

                // No BindByName here either, so the outputs added first and the inputs after them
                // must follow the procedure's argument order exactly.
                _cmdCommand.CommandText = "IDPKG_REPORTS_MANAGER.GET_REPORTS";

                // Both outputs are Varchar2 with a 400-character buffer for the procedure's code
                // and message.
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 400;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 400;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                _COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _COM_ID.Direction = ParameterDirection.Input;
                _COM_ID.Value = Com_ID;

                _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.NVarchar2);
                _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                // Only Rep_Name below is mapped to DBNull when null; SystemCode, ApplicationID and
                // User_Name are assigned exactly as passed.
                _CAM_SYS_CODE.Value = SystemCode;

                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = ApplicationID;

                _REP_NAME = _cmdCommand.Parameters.Add("P_REP_NAME", OracleDbType.NVarchar2);
                _REP_NAME.Direction = ParameterDirection.Input;
                _REP_NAME.Value = (Rep_Name == null) ? (object)DBNull.Value : Rep_Name;

                _USER_NAME = _cmdCommand.Parameters.Add("P_USERSNAME", OracleDbType.NVarchar2);
                _USER_NAME.Direction = ParameterDirection.Input;
                _USER_NAME.Value = User_Name;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // The message is read after ExecuteReader has run. Its text is compared with the
                // literal "null": a procedure that reports "X" makes the method throw "X", while
                // the text "null" lets the reader through.
                sErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                if (sErrMsg != null && sErrMsg != "null")
                {
                    // The connection is closed before throwing, so the reader it feeds cannot be
                    // used after this point.
                    _conConnection.Close();
                    throw new Exception(sErrMsg.ToString());

                }

                return _dtrDataReader;
            }
            catch (Exception x)
            {
                // The exception thrown above also ends up here, so the procedure's message is
                // passed to WriteErrorLog and thrown again wrapped in a new exception.
                _conConnection.Close();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(x), x.InnerException);
            }

        }

        /// <summary>
        /// Returns an open reader of the reports a company, system, application and optional group
        /// are authorized for, after the same error-message check as LoadBy_APP_AND_SYS_AND_COM.
        /// </summary>
        public OracleDataReader LoadBy_Auth_Report(int Com_ID, string SystemCode, int? ApplicationID, int? GRP_ID)
        {
            try
            {
                string sErrMsg = null;
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;

                _cmdCommand.CommandText = "IDPKG_REPORTS_MANAGER.GET_AUTHORIZED_REPORTS";

                // These outputs get 4000-character buffers, compared with 400 in
                // LoadBy_APP_AND_SYS_AND_COM.
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;


                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                _COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _COM_ID.Direction = ParameterDirection.Input;
                _COM_ID.Value = Com_ID;


                _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.NVarchar2);
                _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                _CAM_SYS_CODE.Value = (SystemCode == null) ? (object)DBNull.Value : SystemCode;

                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = ApplicationID;

                _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                _CSR_GRP_ID.Direction = ParameterDirection.Input;
                // A null group ID is sent as NULL; ApplicationID above is assigned as passed.
                _CSR_GRP_ID.Value = (GRP_ID == null) ? (object)DBNull.Value : GRP_ID;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // Same literal "null" test as before, but here the throw happens without closing
                // first; the catch below closes and disposes the connection, command and reader if
                // the connection is open.
                sErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                if (sErrMsg != null && sErrMsg != "null")
                {
                    throw new Exception(sErrMsg.ToString());

                }

                return _dtrDataReader;
            }
            catch (Exception x)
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

                throw new Exception(x.Message, x.InnerException);
            }

        }

        /// <summary>
        /// Inserts one menu row and returns the ID the procedure writes back to P_ID; the ID
        /// argument is only placed in the output parameter's Value and is not what gets returned.
        /// </summary>
        public int Insert(int ID, string NAME, string NAME2, int CAM_APP_ID, string CAM_SYS_CODE, int? CRG_COM_ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REPORTS_MENUS_INSERT";

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        // Null NAME2, CAM_SYS_CODE and CRG_COM_ID are sent as NULL; NAME and
                        // CAM_APP_ID are passed as given.
                        _NAME2.Value = (NAME2 == null) ? (object)DBNull.Value : NAME2;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        _CAM_SYS_CODE.Value = (CAM_SYS_CODE == null) ? (object)DBNull.Value : CAM_SYS_CODE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = (CRG_COM_ID == null) ? (object)DBNull.Value : CRG_COM_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The output is converted through its text form, and it must be read
                        // before the using blocks dispose the command.
                        int iReturned = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        _conConnection.Close();
                        return iReturned;
                    }
                }
            }
            catch (Exception x)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(x), x.InnerException);
            }
        }

        /// <summary>
        /// Looks up one row by ID and copies its columns into the ref arguments. If the procedure
        /// returns no rows, every argument keeps the value the caller passed in.
        /// </summary>
        public void Load(ref int ID, ref string NAME, ref string NAME2, ref int CAM_APP_ID, ref string CAM_SYS_CODE, ref int? CRG_COM_ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REPORTS_MENUS_Load";

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        // Only the first row is read; any further rows are ignored.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            // Convert.ToString turns a DBNull NAME into "", NULL NAME2 and
                            // CAM_SYS_CODE also become "", but a NULL CRG_COM_ID becomes null
                            // instead of a default number.
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            NAME2 = (_dtrDataReader["NAME2"] != DBNull.Value) ? (string)_dtrDataReader["NAME2"] : "";
                            CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                            CAM_SYS_CODE = (_dtrDataReader["CAM_SYS_CODE"] != DBNull.Value) ? (string)_dtrDataReader["CAM_SYS_CODE"] : "";
                            if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
                                CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            else
                                CRG_COM_ID = (int?)null;
                        }
                        // Closing the reader also closes the connection because of
                        // CloseConnection; the using blocks then dispose the connection and
                        // command again on exit.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception x)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(x), x.InnerException);
            }
        }

        /// <summary>
        /// Same as Load, but looks up the row by report code and company instead of by ID; the ID
        /// argument is only written, never sent.
        /// </summary>
        public void LoadByRptCode(ref int ID, ref string NAME, ref string NAME2, ref int CAM_APP_ID, ref string CAM_SYS_CODE, string sRPT_CODE, ref int? CRG_COM_ID)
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
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.REPORTS_MENUS_LOAD_BY_RPT_CODE";

                        _P_RPT_CODE = _cmdCommand.Parameters.Add("P_RPT_CODE", OracleDbType.Varchar2);
                        _P_RPT_CODE.Direction = ParameterDirection.Input;
                        _P_RPT_CODE.Value = sRPT_CODE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // CRG_COM_ID works both ways: its incoming value filters the query, and it
                        // is then overwritten by the row's own company ID, or set to null if the
                        // column is NULL.
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        // Without a match the ref arguments, CRG_COM_ID included, keep their
                        // incoming values.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            NAME2 = (_dtrDataReader["NAME2"] != DBNull.Value) ? (string)_dtrDataReader["NAME2"] : "";
                            CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                            CAM_SYS_CODE = (_dtrDataReader["CAM_SYS_CODE"] != DBNull.Value) ? (string)_dtrDataReader["CAM_SYS_CODE"] : "";
                            if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
                                CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            else
                                CRG_COM_ID = (int?)null;
                        }
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception x)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(x), x.InnerException);
            }
        }

        /// <summary>
        /// Returns an open reader over every menu row the load-all procedure yields; the caller
        /// closes it to release the connection.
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
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REPORTS_MENUS_Load_All";

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception x)
            {
                // Same cleanup as the other reader methods: everything is released only if the
                // connection was open, and the new exception keeps x's message.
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

                throw new Exception(x.Message, x.InnerException);
            }
        }

        /// <summary>
        /// Overwrites the row with the given ID with all the passed column values; nothing is
        /// returned and the number of affected rows is not checked.
        /// </summary>
        public void Update(int ID, string NAME, string NAME2, int CAM_APP_ID, string CAM_SYS_CODE, int? CRG_COM_ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REPORTS_MENUS_Update";

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = (NAME2 == null) ? (object)DBNull.Value : NAME2;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        _CAM_SYS_CODE.Value = (CAM_SYS_CODE == null) ? (object)DBNull.Value : CAM_SYS_CODE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // Both null and -1 are sent as NULL, so Update(…, 5) stores company 5
                        // while Update(…, -1) clears it; Insert maps only null this way and would
                        // send -1 as a number.
                        _CRG_COM_ID.Value = (CRG_COM_ID == null || CRG_COM_ID.Value == -1) ? (object)DBNull.Value : CRG_COM_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // No output is read, so an ID that matches no row completes without any
                        // error from this method.
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception x)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(x), x.InnerException);
            }
        }
    }
}
