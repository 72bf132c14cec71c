/*
 * Wraps Oracle stored procedures that list, load, insert, update and delete system records, and
 * each method builds its own connection and command with parameters bound by name. The listing
 * methods run with CommandBehavior.CloseConnection and hand the open OracleDataReader to the
 * caller, who must close it to release the connection. If they fail, they close what is open and
 * rethrow a new Exception. The write and single-record methods run inside using blocks and read
 * output parameters. Their failures go through LogLibrary.WriteErrorLog before being rethrown. The
 * connection, command, reader and every parameter live in instance fields that each call
 * reassigns.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using Oracle.DataAccess.Client;
using JalvoTro.DAL;

namespace Modules.DAL.DataBase
{
    /// <summary>
    ///		DataAccess class SystemsDAL.	
    /// </summary>
    /// 
    internal class SYSTEMS_DAL
    {
        #region  Connection String

        /// <summary>
        /// Captured once when the instance is constructed. A later change to
        /// UtilitiesDAL.OracleConnectionString therefore does not reach an instance that already
        /// exists.
        /// </summary>
        readonly string _ConnectionString = UtilitiesDAL.OracleConnectionString;
       
        #region  Public Methods

        /// <summary>
        ///		Executes a single SQL statement that returns database records if any , and loads
        /// </summary>
        /// <returns>Returns <see cref="OracleDataReader"/> containing the results of the command.</returns>
        /// <seealso cref="System.Data.IDataReader">DataReader</seealso>

        public OracleDataReader LoadByApplicationID(int iAppID)
        {
            // The reader is returned open and the caller owns it. Closing it also closes the
            // connection set up here, because of the CommandBehavior used below.
            try
            {

                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                // Only the application ID goes in. The rows come back through the P_REF_CURSOR
                // output, which ExecuteReader exposes as the reader's result set.
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_SYSTEMS_LOAD_BYAppID";
                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = iAppID;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                // Nothing else in this method opens the connection before the command runs, so
                // executing the command depends on this call having done so.
                UtilitiesDAL.ProcessConnection(_conConnection);

                // Set before execution so parameters are matched to the procedure by name rather
                // than by the order in which they were added.
                _cmdCommand.BindByName = true;

                // CloseConnection ties the connection's lifetime to the reader, which is why the
                // method can return without closing anything itself.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;

            }
            catch (Exception ex)
            {

                // Cleanup of the connection and command runs only when the connection is open. A
                // failure before it opened goes straight to the reader check and the rethrow.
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

                // The new exception keeps the original message and the original's own inner
                // exception, not the original exception object itself.
                throw new Exception(ex.Message, ex.InnerException);

            }

        }

        /// <summary>
        /// Follows the same reader-returning pattern as LoadByApplicationID. It adds a system code,
        /// an optional company ID and an action number as inputs. The error code and message
        /// outputs are bound but never read by this method.
        /// </summary>
        public OracleDataReader GET_AVAILABLE_SYSTEMS(int iAppID, string SysCode, int? COM_ID, int ACTION_TYPE)
        {
            try
            {

                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES.GET_AVAILABLE_SYSTEMS";

                // A Size is given so the provider has a buffer for the returned text. Both error
                // outputs here allow 4000.
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Size = 4000;
                _ERR_CODE.Value = null;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 4000;
                _ERR_MSG.Value = null;

                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = iAppID;

                _CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.NVarchar2);
                _CODE.Direction = ParameterDirection.Input;
                // A null code is sent as DBNull.Value. The cast to object lets the conditional
                // combine DBNull and string.
                _CODE.Value = SysCode == null ? (object)DBNull.Value : SysCode;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // COM_ID is assigned as it is, so a null int? skips the DBNull mapping applied to
                // SysCode just above.
                _CRG_COM_ID.Value = COM_ID;

                _ACTION_TYPE = _cmdCommand.Parameters.Add("P_ACTION", OracleDbType.Int32);
                _ACTION_TYPE.Direction = ParameterDirection.Input;
                _ACTION_TYPE.Value = ACTION_TYPE;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                UtilitiesDAL.ProcessConnection(_conConnection);

                _cmdCommand.BindByName = true;

                // As in LoadByApplicationID, the open reader belongs to the caller, and closing it
                // closes the connection.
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
		///	Executes the SQL for deleting the  records.
		/// </summary>
		/// <param name="CODE">CODE - Primary Key</param>
		/// <returns>The error message returned by the procedure.</returns>
        public string Delete(string CODE)
        {
            // Created outside the try so the catch can still reach them. On the success path, the
            // using blocks below dispose both.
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

                        _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.DEL_CAM_SYSTEMS";

                        // These error outputs use Char with Size 200, unlike the Varchar2 outputs
                        // of Size 4000 in the other methods.
                        _ERROR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Char);
                        _ERROR_CODE.Direction = ParameterDirection.Output;
                        _ERROR_CODE.Size = 200;
                        _ERROR_CODE.Value = null;

                        _ERROR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Char);
                        _ERROR_MSG.Direction = ParameterDirection.Output;
                        _ERROR_MSG.Size = 200;
                        _ERROR_MSG.Value = null;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.NVarchar2);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;

                        _cmdCommand.ExecuteNonQuery();

                        // Only P_ERROR_MSG is returned, converted by
                        // UtilitiesDAL.GetOutputParameter. P_ERROR_CODE is bound but not read. An
                        // error reported by the procedure therefore reaches the caller as the
                        // return string, not as an exception.
                        var strMessage = UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERROR_MSG"].Value);

                        _conConnection.Close();

                        return strMessage;
                    }

                }

            }
            catch (Exception ex)
            {

                _conConnection.Close();

                _cmdCommand.Dispose();

                // The rethrown message is whatever WriteErrorLog returns for ex, and the inner
                // exception is ex's own inner exception.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }

        }

        

        /// <summary>
        /// Lists systems through IDPKG_MENU_BUILDERS.GET_SYSTEMS with no inputs. The error outputs
        /// are bound but not read, and the reader is returned open for the caller to close.
        /// </summary>
        public OracleDataReader LoadSystem()
        {
            try
            {

                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.GET_SYSTEMS";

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

        /// <summary>
        ///		Executes a single SQL statement that is a insert statement and saves.		 
        /// </summary>
        
		 public string Insert(string CODE, string NAME, string NAME2, string SHORT_NAME, string DESTINATION, int CAM_APP_ID, int? ORDER, string CREATEDBY, DateTime CREATIONDATE)
        {

            // Created before the try so the catch below can close and dispose them even when setup
            // fails.
            _conConnection = new OracleConnection();

            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        var strResult = "";

                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        // The caller supplies the audit values. CREATEDBY and CREATIONDATE are
                        // sent as given, with no null mapping.
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_SYSTEMS_INSERT";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 4000;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = null;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.NVarchar2);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.NVarchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.NVarchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;

                        _SHORT_NAME = _cmdCommand.Parameters.Add("P_SHORT_NAME", OracleDbType.NVarchar2);
                        _SHORT_NAME.Direction = ParameterDirection.Input;
                        _SHORT_NAME.Value = SHORT_NAME == null ? (object)DBNull.Value : SHORT_NAME;

                        _DESTINATION = _cmdCommand.Parameters.Add("P_DESTINATION", OracleDbType.NVarchar2);
                        _DESTINATION.Direction = ParameterDirection.Input;
                        _DESTINATION.Value = DESTINATION == null ? (object)DBNull.Value : DESTINATION;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _ORDER = _cmdCommand.Parameters.Add("P_SYSTEM_ORDER", OracleDbType.Int32);
                        _ORDER.Direction = ParameterDirection.Input;
                        // A missing order is sent as a database NULL. For example, ORDER = 5 sends
                        // 5, and ORDER = null sends DBNull.Value.
                        _ORDER.Value = ORDER.HasValue ? (object)ORDER.Value : DBNull.Value;
                        
                        _CreatedBy = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        _CreatedBy.Direction = ParameterDirection.Input;
                        _CreatedBy.Value = CREATEDBY;

                        _CreationDate = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                        _CreationDate.Direction = ParameterDirection.Input;
                        _CreationDate.Value = CREATIONDATE;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;

                        _cmdCommand.ExecuteNonQuery();

                        // P_CODE was bound as an input above, so this returns the string form of
                        // the value set from CODE. For example, passing "A1" returns "A1".
                        var strNewCode = _cmdCommand.Parameters["P_CODE"].Value.ToString();

                        // The error message is read after the statement has run, and the
                        // connection is closed before the result is judged.
                        strResult = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        _conConnection.Close();

                        // Any P_ERROR_MSG text other than "null" is treated as an error reported
                        // by the procedure and thrown. That throw is caught by the catch below,
                        // which logs it and wraps it again.
                        if (strResult != null && strResult != "null")
                        {
                            throw new Exception(strResult.ToString());
                        }

                        return strNewCode;

                    }

                }
            }
            catch (Exception ex)
            {

                _conConnection.Close();

                _cmdCommand.Dispose();

                // Unlike Delete, no inner exception is attached. The message is the string
                // returned by WriteErrorLog.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex));
            }

        }

        /// <summary>
        ///	Loads a system record by its code.
        /// </summary>
        
		 public void Load(ref string CODE, ref string NAME, ref string NAME2, ref string SHORT_NAME, ref string DESTINATION, ref int CAM_APP_ID, ref int? ORDER)
        {


            // CODE is both the lookup key and an output. When a row matches, every ref argument is
            // overwritten from that row. When there are no rows, all of them keep the values the
            // caller passed in.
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

                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_SYSTEMS_Load";

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.NVarchar2);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;

                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        // Only the first row is read, even if the cursor holds more.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();

                            // Convert.ToString turns DBNull into an empty string, which matches
                            // the explicit "" fallback used for the nullable text columns below.
                            CODE = Convert.ToString(_dtrDataReader["CODE"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            NAME2 =  _dtrDataReader["NAME2"] != DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                            SHORT_NAME = _dtrDataReader["SHORT_NAME"] != DBNull.Value ? (string)_dtrDataReader["SHORT_NAME"] : "";
                            DESTINATION = _dtrDataReader["DESTINATION"] != DBNull.Value ? (string)_dtrDataReader["DESTINATION"] : "";
                            // There is no DBNull check here, so a NULL CAM_APP_ID makes
                            // Convert.ToInt32 throw. The catch then logs the exception and
                            // rethrows it.
                            CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                            // A NULL SYSTEM_ORDER becomes an empty int?. A stored 7 becomes 7
                            // through Convert.ToInt32, which accepts whichever numeric type the
                            // provider returns.
                            ORDER = _dtrDataReader["SYSTEM_ORDER"] != DBNull.Value ? (int?)Convert.ToInt32(_dtrDataReader["SYSTEM_ORDER"]) : new int?();
                        }

                        // Closed here explicitly because, unlike the listing methods, no reader is
                        // handed to a caller to close.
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

                // As in Insert, the message is the string WriteErrorLog returns, and no inner
                // exception is attached.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex));
            }

        }

        /// <summary> 
        ///		Executes a single SQL statement that returns database records if any , and loads
        /// </summary>
        /// <returns>Returns <see cref="OracleDataReader"/> containing the results of the command.</returns>
        /// <seealso cref="System.Data.IDataReader">DataReader</seealso>


        public OracleDataReader LoadAll()
        {
            // Returns the cursor from CAM_SYSTEMS_Load_All with no inputs and no error outputs.
            // The caller closes the reader, which closes the connection.
            try
            {

                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_SYSTEMS_Load_All";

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

                // This follows the same cleanup order as the other listing methods: the connection
                // and command first, then any reader still referenced by the field.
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
        ///	Updates a system record.
        /// </summary>
        
		 public void Update(string CODE, string NAME, string NAME2, string SHORT_NAME, string DESTINATION, int CAM_APP_ID, int? ORDER, string MODIFIEDBY, DateTime MODIFICATIONDATE)
        {


            // Binds the same parameters as Insert except for the audit pair, P_MODIFIED_BY and
            // P_MODIFICATION_DATE. It returns nothing, so success is simply the absence of an
            // exception.
            _conConnection = new OracleConnection();

            _cmdCommand = new OracleCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {

                        var strResult = "";

                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_SYSTEMS_Update";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 4000;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = null;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.NVarchar2);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.NVarchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.NVarchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;

                        _SHORT_NAME = _cmdCommand.Parameters.Add("P_SHORT_NAME", OracleDbType.NVarchar2);
                        _SHORT_NAME.Direction = ParameterDirection.Input;
                        _SHORT_NAME.Value = SHORT_NAME == null ? (object)DBNull.Value : SHORT_NAME;

                        _DESTINATION = _cmdCommand.Parameters.Add("P_DESTINATION", OracleDbType.NVarchar2);
                        _DESTINATION.Direction = ParameterDirection.Input;
                        _DESTINATION.Value = DESTINATION == null ? (object)DBNull.Value : DESTINATION;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _ORDER = _cmdCommand.Parameters.Add("P_SYSTEM_ORDER", OracleDbType.Int32);
                        _ORDER.Direction = ParameterDirection.Input;
                        // As in Insert, ORDER = null clears the stored order by sending
                        // DBNull.Value, while a value such as 2 is sent as 2.
                        _ORDER.Value = ORDER.HasValue ? (object)ORDER.Value : DBNull.Value;

                        _ModifyBy = _cmdCommand.Parameters.Add("P_MODIFIED_BY", OracleDbType.Varchar2);
                        _ModifyBy.Direction = ParameterDirection.Input;
                        _ModifyBy.Value = MODIFIEDBY;

                        _ModificationDate = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", OracleDbType.Date);
                        _ModificationDate.Direction = ParameterDirection.Input;
                        _ModificationDate.Value = MODIFICATIONDATE;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;

                        _cmdCommand.ExecuteNonQuery();

                        // P_ERROR_MSG is the only output checked. P_ERROR_CODE is bound but not
                        // read.
                        strResult = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        _conConnection.Close();

                        // The same "null" text check as Insert. Any other message is thrown, then
                        // logged and wrapped by the catch.
                        if (strResult != null && strResult != "null")
                        {
                            throw new Exception(strResult.ToString());
                        }

                    }

                }
            }
            catch (Exception ex)
            {

                _conConnection.Close();

                _cmdCommand.Dispose();

                // The caller receives only the string returned by WriteErrorLog as the message of
                // the new exception.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex));
            }

        }


        
        /// <summary>
        /// Asks the security package for the systems a user is authorized for within one company
        /// and application. companyId is a plain int here, so a company value is always sent.
        /// </summary>
        public OracleDataReader LoadSystemsByAppID(string userName, int companyId, int applicationId)
        {
            try
            {

                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.GET_AUTHORIZED_SYSTEMS_BY_APP";

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = userName;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = companyId;

                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = applicationId;

                // Only the ref cursor is read by this method.
                _ERROR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERROR_CODE.Direction = ParameterDirection.Output;
                _ERROR_CODE.Value = null;
                _ERROR_CODE.Size = 4000;

                _ERROR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERROR_MSG.Direction = ParameterDirection.Output;
                _ERROR_MSG.Value = null;
                _ERROR_MSG.Size = 4000;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                UtilitiesDAL.ProcessConnection(_conConnection);

                _cmdCommand.BindByName = true;

                // The reader is handed back open. Closing it closes the connection because of
                // CommandBehavior.CloseConnection.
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

                // The rethrow follows the same pattern as the other listing methods, keeping the
                // message and the original's inner exception.
                throw new Exception(ex.Message, ex.InnerException);

            }


        }
        #endregion

        #region   Private Variables


        /// <summary>
        /// Used by GET_AVAILABLE_SYSTEMS, LoadSystem, Insert and Update. Delete and
        /// LoadSystemsByAppID bind their error outputs through _ERROR_CODE and _ERROR_MSG below.
        /// </summary>
        private OracleParameter		_ERR_MSG;
		private OracleParameter		_ERR_CODE;
		

		/// <summary>
		/// Reassigned by every public method. After a listing method returns, these fields refer to
		/// the reader and connection that the caller now owns.
		/// </summary>
		private OracleConnection	_conConnection;
		private OracleCommand		_cmdCommand;
		private OracleDataReader	_dtrDataReader;
        private OracleDataAdapter   _dataAdapter;
        /// <summary>
        /// The P_REF_CURSOR output bound by every method that returns or reads a reader.
        /// </summary>
        private OracleParameter _RefCursor;

		
		/// <summary>
		/// Each parameter field keeps only the last parameter added under that role. Output values
		/// are read back through _cmdCommand.Parameters by name, not through these fields.
		/// </summary>
		private OracleParameter	_CODE; 
		private OracleParameter	_NAME; 
		private OracleParameter	_NAME2; 
		private OracleParameter	_SHORT_NAME; 
		private OracleParameter	_DESTINATION; 
		private OracleParameter	_CAM_APP_ID;
        private OracleParameter _ORDER;		
		private OracleParameter	_USERNAME; 
		private OracleParameter	_CRG_COM_ID; 
		private OracleParameter	_ACTION_TYPE;
		private OracleParameter	_ERROR_CODE; 
		private OracleParameter	_ERROR_MSG; 		
		private OracleParameter	_CreatedBy; 
		private OracleParameter	_CreationDate; 
		private OracleParameter	_ModifyBy;
		private OracleParameter	_ModificationDate;

		#endregion  

        #endregion
    }

}
