/*
 * Runs MySQL stored procedures that the procedure names tie to excluded controls for groups and
 * users. The work covers listing them for a form, inserting, deleting, loading one, loading all
 * and updating. Each data method builds a fresh connection and command and stores them in the
 * instance fields. It binds its input and output parameters by name, passes the connection to
 * UtilitiesDAL.ProcessConnection, and then runs the procedure through a data adapter,
 * ExecuteNonQuery or a data reader. The list methods return DataSets, the writes return a new id
 * or the procedure's message text, Load fills its ref arguments, and LoadAll hands back a
 * still-open reader. Failures are logged through LogLibrary.WriteErrorLog and rethrown as a new
 * Exception, except in LoadAll, which rethrows without logging.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;
using OBRITIX.Framework.Common;
using JalvoTro.DAL;
namespace Securities.DAL.DataBase
{
    public class GRP_EXCLUDED_CONTROLS_DAL_MySQL
    {
        #region 'Member Variables'
        /// <summary>
        /// Connection, command, reader and adapter are replaced at the start of every call, so
        /// after a call they refer to that call's objects; the catch blocks reach the connection
        /// and command through these fields to close and dispose them.
        /// </summary>
        MySqlConnection _conConnection;
        MySqlCommand _cmdCommand;
        /// <summary>
        /// Filled only by Load and LoadAll; LoadAll also returns the same reader object to its
        /// caller.
        /// </summary>
        MySqlDataReader _dtrDataReader;
        MySqlDataAdapter _dataAdapter;
        /// <summary>
        /// Read once when the instance is created and copied onto each new connection, so every
        /// method talks to the same database.
        /// </summary>
        string _ConnectionString = UtilitiesDAL.MySQLConnectionString;
        MySqlParameter _RefCursor;
        MySqlParameter _ERR_MSG;
        MySqlParameter _ERR_CODE;
        /// <summary>
        /// The parameter fields hold the parameter objects of the latest call and are reused for
        /// different procedure parameters: _CSR_GRP_ID also carries P_USERNAME, and _CAM_SMU_ID
        /// also carries P_ACTION_ID.
        /// </summary>
        MySqlParameter _ID;
        MySqlParameter _CSR_GRP_ID;
        MySqlParameter _CAM_SMU_ID;
        MySqlParameter _CONTROL_ID;
        MySqlParameter _CAM_APP_ID;
        MySqlParameter _CRG_COM_ID;
        MySqlParameter _CREATED_BY;
        #endregion
        #region 'Constructors'
        /// <summary>
        /// Does nothing; the only setup is the connection string field initializer, and each method
        /// creates its own connection and command.
        /// </summary>
        public GRP_EXCLUDED_CONTROLS_DAL_MySQL()
        {
        }
        #endregion

        #region 'Public Methods'
        /// <summary>
        /// This method lists the group's excluded controls for selected form
        /// </summary>
        /// <param name="GroupID">Group ID</param>
        /// <param name="FormMenuID">Form ID</param>
        /// <param name="ApplicationID">Application ID</param>
        /// <param name="CRG_COM_ID">Company ID</param>
        /// <returns>DataSet</returns>
        public DataSet ListGroupExcludedControlsForForm(int GroupID, int FormMenuID, int ApplicationID, int? CRG_COM_ID)
        {
            // Created before the try so the catch block can still close and dispose them; on the
            // normal path the using blocks below dispose these same objects.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // The adapter creates the tables inside this DataSet, and the filled
                        // DataSet is what the caller receives.
                        DataSet _DataSet = new DataSet();
                        _dataAdapter = new MySqlDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_DBP_GROUP_EXCLUDED_CTRLS_OVER";

                        // Parameter names must match the stored procedure's parameter names; here
                        // the form id goes to P_CAM_SMU_ID, the application id to P_CAM_APP_ID and
                        // the group id to P_CSR_GRP_ID.
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = FormMenuID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = ApplicationID;

                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = GroupID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // A null company id is sent as DBNull.Value, so the procedure receives SQL
                        // NULL; for example, 3 is sent as 3 and null as NULL. The object cast is
                        // needed so both branches of the conditional share one type.
                        _CRG_COM_ID.Value = (CRG_COM_ID == null) ? (object)DBNull.Value : CRG_COM_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Fill runs the procedure through SelectCommand and loads each returned
                        // result set; the first lands in a table named CSR_GRP_EXCLUDED_CONTROLS,
                        // which callers use to find it.
                        _dataAdapter.Fill(_DataSet, "CSR_GRP_EXCLUDED_CONTROLS");
                        // Closed before returning; the enclosing using blocks dispose the
                        // connection and command afterwards as well.
                        _conConnection.Close();
                        return _DataSet;
                    }
                }
            }
            catch (Exception errorMsg)
            {
                // Cleanup uses the fields because the local using scope is already gone here.
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The new exception's message is whatever WriteErrorLog returns, and its inner
                // exception is the caught exception's InnerException rather than the caught
                // exception itself, so a caught exception with no inner one yields a new exception
                // with none either.
                throw new Exception(LogLibrary.WriteErrorLog(errorMsg), errorMsg.InnerException);
            }
        }

        /// <summary>
        /// This method for listing group's controls and excluded group's controls
        /// for a selected form together along with the check status
        /// </summary>
        /// <param name="GroupID">Group ID</param>
        /// <param name="FormMenuID">Form ID</param>
        /// <param name="ApplicationID">Application ID</param>
        /// <param name="CRG_COM_ID">Company ID</param>
        /// <returns>DataSet</returns>
        public DataSet ListGroupControlsForForm(int GroupID, int FormMenuID, int ApplicationID, int? CRG_COM_ID)
        {
            // Same shape as ListGroupExcludedControlsForForm; only the procedure differs, and its
            // rows can also carry a check status per control.
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet _DataSet = new DataSet();
                        _dataAdapter = new MySqlDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_DBP_GROUP_CTRLS_OVER";

                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = FormMenuID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = ApplicationID;

                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = GroupID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // A null company id becomes SQL NULL, as in the excluded-controls list.
                        _CRG_COM_ID.Value = (CRG_COM_ID == null) ? (object)DBNull.Value : CRG_COM_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // The result uses the same table name as ListGroupExcludedControlsForForm,
                        // so both DataSets are read by the same table name.
                        _dataAdapter.Fill(_DataSet, "CSR_GRP_EXCLUDED_CONTROLS");
                        _conConnection.Close();
                        return _DataSet;
                    }
                }
            }
            catch (Exception errorMsg)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(errorMsg), errorMsg.InnerException);
            }
        }

        /// <summary>
        /// This method lists user excluded controls for selected form
        /// </summary>
        /// <param name="USERNAME">User Name</param>
        /// <param name="FormMenuID">Form ID</param>
        /// <param name="ApplicationID">Application ID</param>
        /// <param name="COM_ID">Company ID</param>
        /// <returns>DataSet</returns>
        public DataSet ListUserExcludedControlsForForm(string USERNAME, int FormMenuID, int ApplicationID, int COM_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet _DataSet = new DataSet();
                        _dataAdapter = new MySqlDataAdapter();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_DBP_USER_EXCLUDED_CTRLS";

                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = FormMenuID;

                        // The user name is a VarChar parameter held in the _CSR_GRP_ID field. It
                        // is assigned as given, without the DBNull.Value mapping used for the
                        // nullable ids.
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = USERNAME;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = ApplicationID;


                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // The company id here is a plain int, so a number is always sent and never
                        // NULL.
                        _CRG_COM_ID.Value = COM_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // No table name is passed, so the first result table gets the adapter's
                        // default name "Table". Callers must read it by that name or by index 0,
                        // not by CSR_GRP_EXCLUDED_CONTROLS.
                        _dataAdapter.Fill(_DataSet);
                        _conConnection.Close();
                        return _DataSet;
                    }
                }
            }
            catch (Exception errorMsg)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(errorMsg), errorMsg.InnerException);
            }
        }
        /// <summary>
        /// This method InsertByAllGroups
        /// </summary>
        /// <param name="GroupID">GroupID</param>
        /// <param name="ActionID">ActionID</param>
        /// <param name="ApplicationID">ApplicationID</param>
        /// <param name="ApplyToAll">ApplyToAll</param>
        /// <param name="COM_ID">COM_ID</param>
        /// <param name="ControlID">ControlID</param>
        /// <param name="CREATED_BY">Created By</param>
        /// <returns>int</returns>
        public int InsertByAllGroups(int GroupID, int ActionID, int ApplicationID, int ApplyToAll, int COM_ID, int ControlID, string CREATED_BY)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // Stays 0 unless the procedure writes a usable value into P_ID.
                        int _isSaved = 0;
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_EXCLUDED_CTRLS_INSERT";

                        // The three output parameters are declared first. The two text outputs get
                        // a size of 200 so the connector can hold the returned text.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = null;

                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = GroupID;

                        // ActionID is sent as P_ACTION_ID, held in the _CAM_SMU_ID field.
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_ACTION_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = ActionID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = ApplicationID;

                        // Held in a local rather than a field; the int is passed through
                        // unchanged.
                        var _ApplyToAll = _cmdCommand.Parameters.Add("P_APPLY_TO_ALL", MySqlDbType.Int32);
                        _ApplyToAll.Direction = ParameterDirection.Input;
                        _ApplyToAll.Value = ApplyToAll;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        _CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", MySqlDbType.Int32);
                        _CONTROL_ID.Direction = ParameterDirection.Input;
                        _CONTROL_ID.Value = ControlID;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarChar);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        // A null CREATED_BY is sent as SQL NULL.
                        _CREATED_BY.Value = (CREATED_BY == null) ? (object)DBNull.Value : CREATED_BY;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // Output parameter values can be read only after this call returns.
                        _cmdCommand.ExecuteNonQuery();

                        // P_ID is turned into text through UtilitiesDAL.GetOutputParameter. If
                        // that text is null or empty the method returns 0; if the procedure writes
                        // 42, the text is "42" and the method returns 42.
                        if (!string.IsNullOrEmpty(UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ID"].Value)))
                        {
                            // Re-reads the raw P_ID value and converts its text. Text that is not
                            // an integer throws FormatException, which the catch logs and wraps.
                            _isSaved = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        }
                        _conConnection.Close();
                        return _isSaved;
                    }
                }
            }
            catch (Exception errorMsg)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(errorMsg), errorMsg.InnerException);
            }
        }
        /// <summary>
        /// This method Delete
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="GroupID">GroupID</param>
        /// <param name="ActionID">ActionID</param>
        /// <param name="ApplicationID">Application ID</param>
        /// <param name="ApplyToAll">ApplyToAll</param>
        /// <param name="COM_ID">Company ID</param>
        /// <param name="CREATED_BY">Created By</param>
        /// <returns>string</returns>
        public string Delete(int ID, int GroupID, int ActionID, int ApplicationID, int ApplyToAll, int COM_ID, string CREATED_BY)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_EXCLUDED_CTRLS_DELETE";

                        // Here P_ID is an input naming the row to delete, while the insert
                        // procedures declare it as an output.
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = GroupID;

                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_ACTION_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = ActionID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = ApplicationID;

                        var _ApplyToAll = _cmdCommand.Parameters.Add("P_APPLY_TO_ALL", MySqlDbType.Int32);
                        _ApplyToAll.Direction = ParameterDirection.Input;
                        _ApplyToAll.Value = ApplyToAll;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = COM_ID;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarChar);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = (CREATED_BY == null) ? (object)DBNull.Value : CREATED_BY;

                        // Declared after the inputs with a size of 200 so the procedure's message
                        // text fits on return.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 200;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // The message is the return value. If the procedure leaves it NULL, the
                        // value is DBNull, and DBNull.ToString() gives an empty string, so the
                        // caller receives "".
                        string SErrMsg = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        _conConnection.Close();
                        return SErrMsg;
                    }
                }
            }
            catch (Exception errorMsg)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(errorMsg), errorMsg.InnerException);
            }
        }
        /// <summary>
        /// This method Delete
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns>string</returns>
        public string Delete(int ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        // This uses a different procedure from the overload above and sends only
                        // the row id, with no group, action, application, company or creator.
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_GRP_EXCLUDED_CTRLS_DELETE";

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 200;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // A NULL message comes back as an empty string, as in the other Delete.
                        string SErrMsg = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        _conConnection.Close();
                        return SErrMsg;
                    }
                }
            }
            catch (Exception errorMsg)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(errorMsg), errorMsg.InnerException);
            }
        }
        /// <summary>
        /// This method Insert
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="CSR_GRP_ID">CSR_GRP_ID</param>
        /// <param name="CAM_SMU_ID">CAM_SMU_ID</param>
        /// <param name="CAM_APP_ID">CAM_APP_ID</param>
        /// <param name="CRG_COM_ID">CRG_COM_ID</param>
        /// <returns>int</returns>
        public int Insert(int ID, int CSR_GRP_ID, int CAM_SMU_ID, int CAM_APP_ID, Nullable<int> CRG_COM_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_GRP_EXCLUDED_CTRLS_INSERT";

                        // Direction is Output, so the number read back after execution is the one
                        // the procedure writes; the ID argument assigned here does not determine
                        // the result.
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;

                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = CSR_GRP_ID;

                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // A null company id becomes SQL NULL.
                        _CRG_COM_ID.Value = (CRG_COM_ID == null) ? (object)DBNull.Value : CRG_COM_ID;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // The new id is parsed from the output's text. If the procedure leaves
                        // P_ID NULL, the text is "" and Convert.ToInt32 throws FormatException,
                        // which is logged and wrapped; InsertByAllGroups returns 0 in that case
                        // instead.
                        int SNewId = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        _conConnection.Close();
                        return SNewId;
                    }
                }
            }
            catch (Exception errorMsg)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(errorMsg), errorMsg.InnerException);
            }
        }
        /// <summary>
        /// This method Load
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="CSR_GRP_ID">CSR_GRP_ID</param>
        /// <param name="CAM_SMU_ID">CAM_SMU_ID</param>
        /// <param name="CAM_APP_ID">CAM_APP_ID</param>
        /// <param name="CRG_COM_ID">CRG_COM_ID</param>
        public void Load(ref int ID, ref int CSR_GRP_ID, ref int CAM_SMU_ID, ref int CAM_APP_ID, ref Nullable<int> CRG_COM_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_GRP_EXCLUDED_CTRLS_LOAD";

                        // Only the id is sent; the other ref arguments serve purely as outputs.
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // With CloseConnection, closing the reader also closes the connection.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        // When no row matches, none of the ref arguments change, so the caller
                        // keeps the values it passed in.
                        if (_dtrDataReader.HasRows)
                        {
                            // Only the first row is read; any further rows are ignored.
                            _dtrDataReader.Read();
                            // Convert.ToInt32 throws InvalidCastException if one of these four
                            // columns is NULL, and the catch then logs and wraps that exception.
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            CSR_GRP_ID = Convert.ToInt32(_dtrDataReader["CSR_GRP_ID"]);
                            CAM_SMU_ID = Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]);
                            CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                            // CRG_COM_ID is the only column mapped from NULL to a null int; for
                            // example, a stored 5 gives 5 and NULL gives null.
                            if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
                                CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            else CRG_COM_ID = null;
                        }
                        // The reader is released before the connection, and the using blocks
                        // dispose the connection and command once more on exit.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception errorMsg)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(errorMsg), errorMsg.InnerException);
            }
        }
        /// <summary>
        /// This method LoadAll
        /// </summary>
        /// <param name="CRG_COM_ID">CRG_COM_ID</param>
        /// <returns>MySqlDataReader</returns>
        public MySqlDataReader LoadAll(int CRG_COM_ID)
        {
            // No using blocks here, because the returned reader needs the connection to stay open
            // after the method returns.
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_GRP_EXCLUDED_CTRLS_LOADALL";

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;
                UtilitiesDAL.ProcessConnection(_conConnection);
                // Because of CloseConnection, the caller must close or dispose the returned reader
                // to release the connection; until then it stays open.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // The connection and command are cleaned up only when the connection reached the
                // Open state.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }
                // Any reader held in the field is closed before rethrowing.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // Unlike the other methods, this path does not call WriteErrorLog. The new
                // exception copies only the message, and its inner exception is the caught
                // exception's InnerException.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
        /// <summary>
        /// This method Update
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="CSR_GRP_ID">CSR_GRP_ID</param>
        /// <param name="CAM_SMU_ID">CAM_SMU_ID</param>
        /// <param name="CAM_APP_ID">CAM_APP_ID</param>
        /// <param name="CRG_COM_ID">CRG_COM_ID</param>
        public void Update(int ID, int CSR_GRP_ID, int CAM_SMU_ID, int CAM_APP_ID, Nullable<int> CRG_COM_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_GRP_EXCLUDED_CTRLS_UPDATE";

                        // All five values are inputs and nothing is read back, so the only signal
                        // of success is that no exception is thrown.
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = CSR_GRP_ID;

                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // A null company id becomes SQL NULL, matching Insert and the list
                        // methods.
                        _CRG_COM_ID.Value = (CRG_COM_ID == null) ? (object)DBNull.Value : CRG_COM_ID;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // Closed explicitly; the using blocks then dispose the connection and
                        // command.
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception errorMsg)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(errorMsg), errorMsg.InnerException);
            }
        }
        #endregion
    }
}
