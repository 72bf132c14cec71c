/*
 * Wraps Oracle stored procedures that read and change which form controls are excluded for a
 * security group or a user, and gives plain insert, load, load-all, update and delete calls for
 * single excluded-control records. Each method creates a fresh connection and command in the
 * instance fields and takes the connection string from UtilitiesDAL. It then adds named
 * parameters, calls UtilitiesDAL.ProcessConnection, turns on name binding and executes. The list
 * methods fill a DataSet from a ref cursor output, and the write methods use ExecuteNonQuery and
 * read back an ID or message output. Load copies one row into ref arguments, and LoadAll hands an
 * open reader to its caller. Every method except LoadAll reports a failure through
 * LogLibrary.WriteErrorLog and throws a new Exception.
 */
using System;
using Oracle.DataAccess.Client;
using System.Data;
using JalvoTro.DAL;
using OBRITIX.Framework.Common;
using System.Data.Common;

namespace Securities.DAL.DataBase
{
    /// <summary>
    /// Each public method is one stored-procedure round trip; the only things that outlive a call
    /// are the connection string and the ADO.NET objects left in the fields.
    /// </summary>
    class GRP_EXCLUDED_CONTROLS_DAL
    {
        /// <summary>
        /// Evaluated once when the instance is constructed and then copied into every new
        /// connection, so a later change to UtilitiesDAL.OracleConnectionString reaches only
        /// instances created after it.
        /// </summary>
        string _ConnectionString = UtilitiesDAL.OracleConnectionString;
        /// <summary>
        /// Every method assigns a new connection and command to these fields at its start, so they
        /// hold only the objects of the most recent call on this instance; the catch blocks close
        /// and dispose whatever the fields hold.
        /// </summary>
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        private OracleDataReader _dtrDataReader;
        private OracleDataAdapter _dataAdapter;
        /// <summary>
        /// The cursor and error-output handles are reassigned on each call and kept only so
        /// direction, value and size can be set after Parameters.Add.
        /// </summary>
        private OracleParameter _RefCursor;
        private OracleParameter _ERR_MSG;
        private OracleParameter _ERR_CODE;
        //Table Fields
        private OracleParameter _ID;
        /// <summary>
        /// These handles are reused for whatever parameter a method needs in that slot, for example
        /// _CSR_GRP_ID also carries P_USERNAME and _CAM_SMU_ID carries P_ACTION_ID; only the name
        /// string passed to Add decides what the procedure receives.
        /// </summary>
        private OracleParameter _CSR_GRP_ID;
        private OracleParameter _CAM_SMU_ID;
        private OracleParameter _CONTROL_ID;
        private OracleParameter _CAM_APP_ID;
        private OracleParameter _CRG_COM_ID;
        private OracleParameter _CREATED_BY;
        //End Table Fields
        public DataSet ListGroupExcludedControlsForForm(int GroupID, int FormMenuID, int ApplicationID, int? CRG_COM_ID)
        {
            // Runs DBP_GROUP_EXCLUDED_CTRLS for one group, form menu and application and returns
            // the ref cursor rows as the table CSR_GRP_EXCLUDED_CONTROLS; the connection and
            // command are created before the try so the catch block can reach them.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                // The using blocks dispose the command and connection when the return leaves them
                // or when an exception passes out of them toward the catch.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet _dsDataSet = new DataSet();
                        _dataAdapter = new OracleDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        // With CommandType.StoredProcedure, CommandText is the package-qualified
                        // procedure name instead of SQL text.
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.DBP_GROUP_EXCLUDED_CTRLS";
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = FormMenuID;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = ApplicationID;
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = GroupID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // A missing company ID is sent as DBNull.Value, and the cast to object
                        // gives both branches of the conditional one type; for example, 3 sends 3
                        // and null sends SQL NULL.
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? (object)CRG_COM_ID : DBNull.Value;
                        // The adapter reads its rows from this output ref cursor, which the
                        // procedure opens, so no input value is supplied.
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // With BindByName set, ODP.NET matches parameters to the procedure by
                        // name, so the order of the Add calls above does not have to follow the
                        // procedure's signature; it only has to be set before execution.
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Fill opens and closes the connection itself if it is closed and leaves
                        // it open if ProcessConnection already opened it, so the explicit Close
                        // below covers both cases.
                        _dataAdapter.Fill(_dsDataSet, "CSR_GRP_EXCLUDED_CONTROLS");
                        _conConnection.Close();
                        return _dsDataSet;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The new exception's message is whatever LogLibrary.WriteErrorLog returns for ex,
                // and its inner exception is ex.InnerException, which can be null.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        /// <summary>
        /// Same inputs and flow as ListGroupExcludedControlsForForm but runs DBP_GROUP_CTRLS; the
        /// result is still filled under the table name CSR_GRP_EXCLUDED_CONTROLS, so callers look
        /// it up by that name.
        /// </summary>
        public DataSet ListGroupControlsForForm(int GroupID, int FormMenuID, int ApplicationID, int? CRG_COM_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet _dsDataSet = new DataSet();
                        _dataAdapter = new OracleDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.DBP_GROUP_CTRLS";
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = FormMenuID;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = ApplicationID;
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = GroupID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? (object)CRG_COM_ID : DBNull.Value;
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(_dsDataSet, "CSR_GRP_EXCLUDED_CONTROLS");
                        _conConnection.Close();
                        return _dsDataSet;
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
        /// Runs DBP_USER_EXCLUDED_CTRLS keyed by user name instead of group; the company ID is a
        /// plain int here and is always sent as a value, never as NULL.
        /// </summary>
        public DataSet ListUserExcludedControlsForForm(string USERNAME, int FormMenuID, int ApplicationID, int COM_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet _dsDataSet = new DataSet();
                        _dataAdapter = new OracleDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.DBP_USER_EXCLUDED_CTRLS";
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = FormMenuID;
                        // Bound as NVarchar2 under the name P_USERNAME, even though the handle
                        // holding it is _CSR_GRP_ID.
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = USERNAME;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = ApplicationID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // No table name is given, so Fill names the result table "Table"; callers
                        // read it by that default name or by index 0.
                        _dataAdapter.Fill(_dsDataSet);
                        _conConnection.Close();
                        return _dsDataSet;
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
        /// Calls EXCLUDED_CTRLS_INSERT with group, action, application, apply-to-all flag, company,
        /// control and creator, and returns the ID that comes back in P_ID, or 0 when none does.
        /// </summary>
        public int InsertByAllGroups(int GroupID, int ActionID, int ApplicationID, int ApplyToAll, int COM_ID, int ControlID, string CREATED_BY)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        int ID = 0;
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.EXCLUDED_CTRLS_INSERT";
                        // Variable-length output parameters need a Size so ODP.NET reserves a
                        // return buffer; 200 characters is the most each error output can carry,
                        // and neither error output is read after execution.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 200;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 200;
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = null;
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = GroupID;
                        // The action ID is bound as P_ACTION_ID through the _CAM_SMU_ID handle.
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_ACTION_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = ActionID;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = ApplicationID;
                        var _APPLY_TO_ALL = _cmdCommand.Parameters.Add("P_APPLY_TO_ALL", OracleDbType.Int32);
                        _APPLY_TO_ALL.Direction = ParameterDirection.Input;
                        _APPLY_TO_ALL.Value = ApplyToAll;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;
                        _CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", OracleDbType.Int32);
                        _CONTROL_ID.Direction = ParameterDirection.Input;
                        _CONTROL_ID.Value = ControlID;
                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.NVarchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        // A null creator is sent as SQL NULL; any other string, including an empty
                        // one, is passed unchanged.
                        _CREATED_BY.Value = CREATED_BY == null ? DBNull.Value : (object)CREATED_BY;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // ID stays 0 when UtilitiesDAL.GetOutputParameter gives null or empty for
                        // P_ID; otherwise the value is parsed from its string form, so an output
                        // of 57 returns 57.
                        if (!string.IsNullOrEmpty(UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ID"].Value)))
                            ID = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        _conConnection.Close();
                        return ID;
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
        /// Calls EXCLUDED_CTRLS_DELETE with the row ID and the same scope arguments as
        /// InsertByAllGroups except the control ID, and returns the P_ERR_MSG output as text.
        /// </summary>
        public String Delete(int ID, int GroupID, int ActionID, int ApplicationID, int ApplyToAll, int COM_ID, string CREATED_BY)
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
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.EXCLUDED_CTRLS_DELETE";
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = GroupID;
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_ACTION_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = ActionID;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = ApplicationID;
                        var _APPLY_TO_ALL = _cmdCommand.Parameters.Add("P_APPLY_TO_ALL", OracleDbType.Int32);
                        _APPLY_TO_ALL.Direction = ParameterDirection.Input;
                        _APPLY_TO_ALL.Value = ApplyToAll;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;
                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.NVarchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CREATED_BY == null ? DBNull.Value : (object)CREATED_BY;
                        // The message output is bound as fixed-length Char with room for 200
                        // characters, and the caller receives its ToString result without any
                        // trimming.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Char);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 200;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The output is read by name from the command's parameter collection after
                        // ExecuteNonQuery and before the connection closes.
                        var _MessageResult = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        _conConnection.Close();
                        return _MessageResult;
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
        /// Overload that deletes one record by ID through the DBPKG_CORE_SECURITY package instead
        /// of the business package, and returns its P_ERR_MSG text the same way.
        /// </summary>
        public String Delete(int ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_GRP_EXCLUDED_CTRLS_DELETE";
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Char);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 200;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        var _MessageResult = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        _conConnection.Close();
                        return _MessageResult;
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
        /// Inserts one record through CSR_GRP_EXCLUDED_CTRLS_INSERT and returns the ID the
        /// procedure writes into P_ID.
        /// </summary>
        public int Insert(int ID, int CSR_GRP_ID, int CAM_SMU_ID, int CAM_APP_ID, int? CRG_COM_ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_GRP_EXCLUDED_CTRLS_INSERT";
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        // P_ID is output-only, so the ID argument assigned to it below is not sent
                        // to the procedure; only the value the procedure writes back is used.
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = CSR_GRP_ID;
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? (object)CRG_COM_ID : DBNull.Value;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The output is converted through its string form; a value that does not
                        // parse as an integer throws here and ends in the catch block.
                        var _NewRecordId = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        _conConnection.Close();
                        return _NewRecordId;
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
        /// Looks up one record by ID and copies its columns into the ref arguments; when no row
        /// matches, every argument keeps the value the caller passed in.
        /// </summary>
        public void Load(ref int ID, ref int CSR_GRP_ID, ref int CAM_SMU_ID, ref int CAM_APP_ID, ref int? CRG_COM_ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_GRP_EXCLUDED_CTRLS_LOAD";
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // CommandBehavior.CloseConnection closes the connection when the reader
                        // closes, and the explicit Close and Dispose calls below, along with the
                        // using blocks, repeat that cleanup.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        if (_dtrDataReader.HasRows)
                        {
                            // Only the first row is read; any further rows the cursor returns are
                            // ignored.
                            _dtrDataReader.Read();
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            CSR_GRP_ID = Convert.ToInt32(_dtrDataReader["CSR_GRP_ID"]);
                            CAM_SMU_ID = Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]);
                            CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                            // A NULL company column becomes null in the nullable argument instead
                            // of 0; any other value is converted with Convert.ToInt32.
                            if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value) CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]); else CRG_COM_ID = null;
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
        /// Opens a reader over the records for one company and returns it still open; the caller
        /// owns the reader, and closing it also closes the connection through
        /// CommandBehavior.CloseConnection.
        /// </summary>
        public OracleDataReader LoadAll(int CRG_COM_ID)
        {
            // No using blocks here, because disposing the connection before returning would leave
            // the returned reader unable to read.
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_GRP_EXCLUDED_CTRLS_LOADALL";
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;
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
                // On failure the connection and command are disposed only if the connection is
                // open, and any reader held in _dtrDataReader is closed.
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
                // Unlike the other methods, nothing is logged here; the new exception keeps
                // ex.Message and ex.InnerException.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
        /// <summary>
        /// Sends new group, menu, application and company values for the record with the given ID
        /// to CSR_GRP_EXCLUDED_CTRLS_UPDATE; it returns nothing, so the caller is not told whether
        /// a row matched.
        /// </summary>
        public void Update(int ID, int CSR_GRP_ID, int CAM_SMU_ID, int CAM_APP_ID, int? CRG_COM_ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_GRP_EXCLUDED_CTRLS_UPDATE";
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = CSR_GRP_ID;
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // A null company ID is sent as SQL NULL rather than left out of the call.
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? (object)CRG_COM_ID : DBNull.Value;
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
    }
}
