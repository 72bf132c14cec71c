/*
 * Wraps MySQL stored procedures that read and change system records linked to an application:
 * listing them, loading one by code, inserting, updating, deleting, and listing available or
 * authorized systems. Every method creates a new connection and command in shared instance fields,
 * adds its parameters, passes the connection to UtilitiesDAL.ProcessConnection and then executes.
 * Methods that return a MySqlDataReader execute with CommandBehavior.CloseConnection, so the
 * caller owns the reader and closing it closes the connection. Write methods run ExecuteNonQuery
 * inside using blocks and turn failures, or non-empty procedure messages, into exceptions. Because
 * connection, command and reader live in fields, each call replaces the references left by the
 * previous call on the same instance.
 */
using OBRITIX.Framework.Common;
using MySql.Data.MySqlClient;
using System;
using System.Data;

namespace Modules.DAL.DataBase
{
    internal class SYSTEMS_DAL_My_SQL
    {

        /// <summary>
        /// The field initializer runs when the instance is constructed, so each instance keeps the
        /// connection string that UtilitiesDAL.MySQLConnectionString held at that moment.
        /// </summary>
        string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.MySQLConnectionString;
        /// <summary>
        /// The parameter fields are reassigned by each method as it builds its command. Output
        /// values are read back by parameter name from the command's collection, not through these
        /// fields.
        /// </summary>
        MySqlParameter _ERR_MSG;
        MySqlParameter _Lang_ID;
        MySqlParameter _APP_SMU_ID;
        MySqlParameter _SYS_SMU_ID;
        MySqlParameter _MOD_SMU_ID;
        MySqlParameter _PAGE_SMU_ID;
        MySqlParameter _CTRL_SMU_ID;
        MySqlParameter _ERR_CODE;
        /// <summary>
        /// Connection, command and reader are set by each method and read again by that method's
        /// catch block for cleanup.
        /// </summary>
        MySqlConnection _conConnection;
        MySqlCommand _cmdCommand;
        MySqlDataReader _dtrDataReader;
        MySqlDataAdapter _dataAdapter;
        MySqlParameter _CODE;
        MySqlParameter _NAME;
        MySqlParameter _NAME2;
        MySqlParameter _SHORT_NAME;
        MySqlParameter _DESTINATION;
        MySqlParameter _CAM_APP_ID;
        MySqlParameter _ORDER;
        MySqlParameter _USERNAME;
        MySqlParameter _CRG_COM_ID;
        MySqlParameter _ACTION_TYPE;
        MySqlParameter _ERROR_CODE;
        MySqlParameter _ERROR_MSG;
        MySqlParameter _CreatedBy;
        MySqlParameter _CreationDate;
        MySqlParameter _ModifyBy;
        MySqlParameter _ModificationDate;

        /// <summary>
        /// Returns an open reader over the rows the load-by-application procedure yields for
        /// iAppID. The only parameter is P_CAM_APP_ID; no output parameters are declared, unlike
        /// most other methods here.
        /// </summary>
        public MySqlDataReader LoadByApplicationID(int iAppID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_SYSTEMS_LOAD_BYAppID";
                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = iAppID;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                // CloseConnection ties the connection's lifetime to the reader, so the method can
                // return with the connection still open and the caller's Close on the reader ends
                // it.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);


                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // On failure, connection and command are closed and disposed only if the
                // connection reached the Open state. The exception is then rethrown as a new
                // Exception with the original message and the original's InnerException.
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

        /// <summary>
        /// Returns a reader over the systems the availability procedure reports for an application,
        /// an optional system code, a company id and an action value, which is sent as P_ACTION.
        /// The two output parameters are declared first, then the four inputs.
        /// </summary>
        public MySqlDataReader GET_AVAILABLE_SYSTEMS(int iAppID, string SysCode, int? COM_ID, int ACTION_TYPE)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES_GET_AVAILABLE_SYSTEMS";
                // The output parameters get a buffer length of 4000. Only the reader is handed
                // back, so their values are not read by this method.
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Size = 4000;
                _ERR_CODE.Value = null;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 4000;
                _ERR_MSG.Value = null;
                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = iAppID;

                _CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.VarChar);
                _CODE.Direction = ParameterDirection.Input;
                // A null SysCode is sent as DBNull.Value, so the procedure receives NULL, while an
                // empty string is sent as "".
                _CODE.Value = (object)SysCode ?? System.DBNull.Value;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // COM_ID is assigned as is, with no conversion to DBNull.Value like the one
                // applied to SysCode.
                _CRG_COM_ID.Value = COM_ID;

                _ACTION_TYPE = _cmdCommand.Parameters.Add("P_ACTION", MySqlDbType.Int32);
                _ACTION_TYPE.Direction = ParameterDirection.Input;
                _ACTION_TYPE.Value = ACTION_TYPE;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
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

        /// <summary>
        /// Runs the delete procedure for CODE and returns the P_ERROR_MSG output after it passes
        /// through UtilitiesDAL.GetOutputParameter. P_ERROR_CODE is declared but never read. The
        /// using blocks dispose the connection and command when the block is left, both on return
        /// and on exception.
        /// </summary>
        public string Delete(String CODE)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                using (_conConnection)
                using (_cmdCommand)
                {
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_DEL_CAM_SYSTEMS";
                    _ERROR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                    _ERROR_CODE.Direction = ParameterDirection.Output;
                    // These output parameters use a buffer length of 200, against 4000 in the
                    // other methods of this class.
                    _ERROR_CODE.Size = 200;
                    _ERROR_CODE.Value = null;
                    _ERROR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                    _ERROR_MSG.Direction = ParameterDirection.Output;
                    _ERROR_MSG.Size = 200;
                    _ERROR_MSG.Value = null;
                    _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                    _CODE.Direction = ParameterDirection.Input;
                    _CODE.Value = CODE;
                    JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                    _cmdCommand.ExecuteNonQuery();
                    // Output values are read only after ExecuteNonQuery has run, looking the
                    // parameter up by name in the command's collection.
                    string result = JalvoTro.DAL.UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERROR_MSG"].Value);
                    _conConnection.Close();

                    return result;
                }
            }
            catch (Exception ex)
            {
                // The exception goes to LogLibrary.WriteErrorLog, and the string that call returns
                // becomes the message of the new exception, which keeps the original
                // InnerException.
                _conConnection.Close();
                _cmdCommand.Dispose();

                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Returns a reader over the systems list procedure. It takes no inputs, only the two
        /// output parameters, whose values this method never reads.
        /// </summary>
        public MySqlDataReader LoadSystem()
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS_GET_SYSTEMS";
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Same cleanup as the other reader methods: close and dispose only if the
                // connection was opened, then rethrow with the original message.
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

        /// <summary>
        /// Inserts a system record through the insert procedure and returns the code. It adds
        /// eleven parameters: two outputs and nine inputs. NAME2, SHORT_NAME, DESTINATION and ORDER
        /// map null to DBNull.Value; CODE, NAME and CREATEDBY are passed as given.
        /// </summary>
        public string Insert(String CODE, String NAME, String NAME2, String SHORT_NAME, String DESTINATION, int CAM_APP_ID, int? ORDER, String CREATEDBY, DateTime CREATIONDATE)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                using (_conConnection)
                using (_cmdCommand)
                {
                    // sError is filled from P_ERROR_MSG after execution and decides whether the
                    // method throws.
                    String sError = "";
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_SYSTEMS_INSERT";
                    //Add Sp Parameters
                    _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                    _ERR_CODE.Direction = ParameterDirection.Output;
                    _ERR_CODE.Size = 4000;
                    _ERR_CODE.Value = null;
                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    _ERR_MSG.Size = 4000;
                    _ERR_MSG.Value = null;
                    _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                    _CODE.Direction = ParameterDirection.Input;
                    _CODE.Value = CODE;
                    _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                    _NAME.Direction = ParameterDirection.Input;
                    _NAME.Value = NAME;
                    _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                    _NAME2.Direction = ParameterDirection.Input;
                    _NAME2.Value = (object)NAME2 ?? System.DBNull.Value ;
                    _SHORT_NAME = _cmdCommand.Parameters.Add("P_SHORT_NAME", MySqlDbType.VarChar);
                    _SHORT_NAME.Direction = ParameterDirection.Input;
                    _SHORT_NAME.Value = (object)SHORT_NAME ?? System.DBNull.Value;
                    _DESTINATION = _cmdCommand.Parameters.Add("P_DESTINATION", MySqlDbType.VarChar);
                    _DESTINATION.Direction = ParameterDirection.Input;
                    _DESTINATION.Value = (object)DESTINATION ?? System.DBNull.Value;
                    _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                    _CAM_APP_ID.Direction = ParameterDirection.Input;
                    _CAM_APP_ID.Value = CAM_APP_ID;
                    _ORDER = _cmdCommand.Parameters.Add("P_SYSTEM_ORDER", MySqlDbType.Int32);
                    _ORDER.Direction = ParameterDirection.Input;
                    // The cast to object gives both operands of ?? a common type. For example,
                    // ORDER null sends DBNull.Value and ORDER 3 sends a boxed 3.
                    _ORDER.Value = ORDER ?? (object)System.DBNull.Value;
                    _CreatedBy = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarChar);
                    _CreatedBy.Direction = ParameterDirection.Input;
                    _CreatedBy.Value = CREATEDBY;
                    // The creation date parameter is declared with MySqlDbType.Date, not DateTime.
                    _CreationDate = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySqlDbType.Date);
                    _CreationDate.Direction = ParameterDirection.Input;
                    _CreationDate.Value = CREATIONDATE;

                    JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                    _cmdCommand.ExecuteNonQuery();
                    // P_CODE is an input parameter, so the value read back is the CODE passed to
                    // the method, and it becomes the return value.
                    string result = _cmdCommand.Parameters["P_CODE"].Value.ToString();
                    // If the procedure leaves P_ERROR_MSG as NULL, Value is DBNull.Value, whose
                    // ToString is "", and the check below does not throw.
                    sError = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                    _conConnection.Close();

                    // The procedure's message is compared against "" and the literal text
                    // "null". Any other text is raised as an exception and then goes through the
                    // logging catch below.
                    if (sError != null && sError != "null" && sError != "")
                    {
                        throw new Exception(sError.ToString());
                    }

                    return result;
                }
            }
            catch (Exception ex)
            {
                // This catch also receives the exception raised for a procedure message; by then
                // the using blocks have disposed the connection and command. The new exception's
                // message is the string WriteErrorLog returns, and it carries no inner exception.
                _conConnection.Close();
                _cmdCommand.Dispose();

                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }//End Public String Insert() 

        /// <summary>
        /// Fills the ref arguments from the first row the load procedure returns for CODE. If the
        /// procedure returns no rows, every ref argument keeps the value the caller passed in.
        /// Extra rows are ignored because Read is called once.
        /// </summary>
        public void Load(ref String CODE, ref String NAME, ref String NAME2, ref String SHORT_NAME, ref String DESTINATION, ref int CAM_APP_ID, ref int? ORDER)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                using (_conConnection)
                using (_cmdCommand)
                {
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_SYSTEMS_Load";
                    _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                    _CODE.Direction = ParameterDirection.Input;
                    _CODE.Value = CODE;

                    JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                    // Closing the reader below also closes the connection because of
                    // CloseConnection. The explicit connection Close and Dispose after it run on a
                    // connection that is already closed.
                    _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                    if (_dtrDataReader.HasRows)
                    {
                        _dtrDataReader.Read();
                        // Convert.ToString turns DBNull into "", so a NULL CODE or NAME becomes
                        // "", the same result the explicit checks give NAME2, SHORT_NAME and
                        // DESTINATION. Those three are cast directly to string, so any non-NULL
                        // value must already be a string.
                        CODE = System.Convert.ToString(_dtrDataReader["CODE"]);
                        NAME = System.Convert.ToString(_dtrDataReader["NAME"]);
                        NAME2 = (_dtrDataReader["NAME2"] == System.DBNull.Value) ? "" : (string)_dtrDataReader["NAME2"];
                        SHORT_NAME = (_dtrDataReader["SHORT_NAME"] == System.DBNull.Value) ? "" : (string)_dtrDataReader["SHORT_NAME"];
                        DESTINATION = (_dtrDataReader["DESTINATION"] == System.DBNull.Value) ? "" : (string)_dtrDataReader["DESTINATION"];
                        // Convert.ToInt32 throws on DBNull, so CAM_APP_ID must be non-NULL in the
                        // row. SYSTEM_ORDER is checked first: NULL sets ORDER to null, and 5 sets
                        // ORDER to 5.
                        CAM_APP_ID = System.Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                        if (_dtrDataReader["SYSTEM_ORDER"] != System.DBNull.Value) ORDER = System.Convert.ToInt32(_dtrDataReader["SYSTEM_ORDER"]); else ORDER = null;
                    }

                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                    _conConnection.Close();
                    _conConnection.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from the cast or conversion above, is logged through
                // WriteErrorLog and rethrown with the logged text as its message.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }//End Catch
        }

        /// <summary>
        /// Returns a reader over every row of the load-all procedure. The command has no
        /// parameters, and the caller must close the reader to release the connection.
        /// </summary>
        public MySqlDataReader LoadAll()
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_SYSTEMS_Load_All";

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Cleanup runs only for a connection that reached the Open state, then the
                // original message is rethrown.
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

        /// <summary>
        /// Updates a system record with the same inputs as Insert, except that P_MODIFIED_BY and
        /// P_MODIFICATION_DATE replace the creation pair. It returns nothing, so success shows only
        /// as the absence of an exception.
        /// </summary>
        public void Update(String CODE, String NAME, String NAME2, String SHORT_NAME, String DESTINATION, int CAM_APP_ID, int? ORDER, String MODIFIEDBY, DateTime MODIFICATIONDATE)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                using (_conConnection)
                using (_cmdCommand)
                {
                    String sError = "";
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_SYSTEMS_Update";
                    //Add Sp Parameters
                    _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                    _ERR_CODE.Direction = ParameterDirection.Output;
                    _ERR_CODE.Size = 4000;
                    _ERR_CODE.Value = null;
                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    _ERR_MSG.Size = 4000;
                    _ERR_MSG.Value = null;
                    _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                    _CODE.Direction = ParameterDirection.Input;
                    _CODE.Value = CODE;
                    _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                    _NAME.Direction = ParameterDirection.Input;
                    _NAME.Value = NAME;
                    _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                    _NAME2.Direction = ParameterDirection.Input;
                    _NAME2.Value = (object)NAME2 ?? System.DBNull.Value;
                    _SHORT_NAME = _cmdCommand.Parameters.Add("P_SHORT_NAME", MySqlDbType.VarChar);
                    _SHORT_NAME.Direction = ParameterDirection.Input;
                    _SHORT_NAME.Value = (object)SHORT_NAME ?? System.DBNull.Value;
                    _DESTINATION = _cmdCommand.Parameters.Add("P_DESTINATION", MySqlDbType.VarChar);
                    _DESTINATION.Direction = ParameterDirection.Input;
                    _DESTINATION.Value = (object)DESTINATION ?? System.DBNull.Value;
                    _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                    _CAM_APP_ID.Direction = ParameterDirection.Input;
                    _CAM_APP_ID.Value = CAM_APP_ID;
                    _ORDER = _cmdCommand.Parameters.Add("P_SYSTEM_ORDER", MySqlDbType.Int32);
                    _ORDER.Direction = ParameterDirection.Input;
                    // The same null mapping as in Insert: a missing order is sent as DBNull.Value
                    // and a value is sent boxed.
                    _ORDER.Value = ORDER ?? (object)System.DBNull.Value;
                    _ModifyBy = _cmdCommand.Parameters.Add("P_MODIFIED_BY", MySqlDbType.VarChar);
                    _ModifyBy.Direction = ParameterDirection.Input;
                    _ModifyBy.Value = MODIFIEDBY;
                    _ModificationDate = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", MySqlDbType.Date);
                    _ModificationDate.Direction = ParameterDirection.Input;
                    _ModificationDate.Value = MODIFICATIONDATE;

                    JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                    _cmdCommand.ExecuteNonQuery();
                    // A NULL message again becomes "" through DBNull.ToString, so only real
                    // message text triggers the throw below.
                    sError = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                    _conConnection.Close();

                    // The check against "" and the text "null" works as in Insert. Any other
                    // message text ends as an exception through the catch below.
                    if (sError != null && sError != "null" && sError != "")
                    {
                        throw new Exception(sError.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Procedure messages and execution failures both end here, are written through
                // WriteErrorLog, and are rethrown with the returned text and no inner exception.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }//End Catch
        }//End public void Update

        /// <summary>
        /// Returns a reader over the systems the authorization procedure grants to userName for the
        /// given company and application. In this method the three inputs are declared before the
        /// two outputs, and the outputs get no Size.
        /// </summary>
        public MySqlDataReader LoadSystemsByAppID(string userName, int companyId, int applicationId)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_GET_AUTHORIZED_SYSTEMS_BY_APP";
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = userName;
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = companyId;
                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = applicationId;
                _ERROR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERROR_CODE.Direction = ParameterDirection.Output;
                _ERROR_CODE.Value = null;
                _ERROR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERROR_MSG.Direction = ParameterDirection.Output;
                _ERROR_MSG.Value = null;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                // As in the other reader methods, the returned reader owns the connection through
                // CloseConnection.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Cleanup mirrors the other reader methods: close and dispose the connection and
                // command only if the connection was opened, close the reader if the field holds
                // one, then rethrow with the original message and InnerException.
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
    }
}
