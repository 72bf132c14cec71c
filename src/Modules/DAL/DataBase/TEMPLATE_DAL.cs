/*
 * Calls Oracle stored procedures for a template record: insert, update, delete, load by ID, a full
 * list, and a filtered search, plus procedures that build or update cloud and system menus for a
 * username, CSR_GRP_ID and companyId. Every public method follows the same path: put a fresh
 * connection and command in the instance fields, set the connection string, add named parameters,
 * call UtilitiesDAL.ProcessConnection, turn on binding by name, then execute. Results come back as
 * a return value, through ref arguments, or from an output message parameter read after execution.
 * Most methods log failures through LogLibrary.WriteErrorLog and rethrow a new Exception; LoadAll
 * and Search rethrow with the original message and do not log. Connection, command, reader and
 * parameters are instance fields, so each call overwrites them and they only ever describe the
 * latest call.
 */
using System;
using System.Data;
using Oracle.DataAccess.Client;
using OBRITIX.Framework.Common;
using JalvoTro.DAL;
namespace Modules.DAL.DataBase
{
    /// <summary>
    /// Each method builds its own connection and command, so no method needs another to have run
    /// first.
    /// </summary>
    internal class TEMPLATE_DAL
    {
        #region Private Variables

        /// <summary>
        /// The field initializer copies the value when the instance is created, so a later change
        /// to UtilitiesDAL.OracleConnectionString does not reach an existing instance.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.OracleConnectionString;
        /// <summary>
        /// The catch blocks close and dispose the connection and command through these fields, so
        /// each method assigns them before the work that can fail.
        /// </summary>
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        /// <summary>
        /// Holds the reader from Load, LoadAll or Search; after LoadAll or Search the caller owns
        /// that same reader and is responsible for closing it.
        /// </summary>
        private OracleDataReader _dtrDataReader;
        private OracleDataAdapter _dataAdapter; 
        /// <summary>
        /// The parameter fields are handles for setting Direction and Value only. Results are read
        /// back by name through Parameters, so reusing a field for another parameter (as the menu
        /// methods do with _ID) does not change which value is read.
        /// </summary>
        private OracleParameter _RefCursor;
        private OracleParameter _ID;
        private OracleParameter _NAME;
        private OracleParameter _NAME2;
        private OracleParameter _DESCRIPTION;
        private OracleParameter _REPORTS_CODES;
        private OracleParameter _BUSINESS_UNIT;
        private OracleParameter _STATUS;
        private OracleParameter _CODE;
        private OracleParameter _CRG_COM_ID;
        private OracleParameter _CSR_GRP_ID;
        private OracleParameter _USERNAME;
        private OracleParameter _ERR_MSG;
        #endregion



        #region OracleDB Methods
        /// <summary>
        /// Adds a template through TEMPLATE_INSERT and returns the key the procedure writes into
        /// P_ID. NAME2 and DESCRIPTION may be null and are sent as SQL NULL.
        /// </summary>
        public int Insert(int ID, string NAME, string NAME2, string DESCRIPTION, int BUSINESS_UNIT, int STATUS, string CODE)
        {
            // Both objects are created before the try so the catch always has them to close; the
            // using blocks dispose them when the block is left.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // See if Database Connection is there ...
                        _conConnection.ConnectionString = _ConnectionString;

                        // Get the command ready ...
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.TEMPLATE_INSERT";
                        // P_ID is output only, so the ID argument is not sent to the procedure.
                        // Parameters may be added in any order because BindByName, set before
                        // execution, matches them to the procedure by name rather than by
                        // position.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;

                        // NAME and CODE are assigned directly, without the null to DBNull mapping
                        // used for NAME2 and DESCRIPTION.
                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        // DBNull.Value is how ADO.NET sends SQL NULL. The cast to object gives
                        // both branches of the conditional the same type.
                        _NAME2.Value = NAME2 == null ? System.DBNull.Value : (object)NAME2; 

                        _DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", OracleDbType.Varchar2);
                        _DESCRIPTION.Direction = ParameterDirection.Input;
                        _DESCRIPTION.Value = DESCRIPTION == null ? System.DBNull.Value : (object)DESCRIPTION; 

                        _BUSINESS_UNIT = _cmdCommand.Parameters.Add("P_BUSINESS_UNIT", OracleDbType.Int32);
                        _BUSINESS_UNIT.Direction = ParameterDirection.Input;
                        _BUSINESS_UNIT.Value = BUSINESS_UNIT;

                        _STATUS = _cmdCommand.Parameters.Add("P_STATUS", OracleDbType.Int32);
                        _STATUS.Direction = ParameterDirection.Input;
                        _STATUS.Value = STATUS;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        // Process the DB ...
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // Specifically set all commands as "binding by name"..
                        _cmdCommand.BindByName = true;

                        // Fire off the DB procedure command ...
                        _cmdCommand.ExecuteNonQuery();
                        // The output value goes through its string form and is then converted, so
                        // whatever numeric type the provider puts in Value becomes an int. For
                        // example, a returned key of 42 becomes "42" and then 42. A NULL P_ID
                        // gives text that Convert.ToInt32 cannot parse, and the catch logs and
                        // rethrows that failure.
                        int MaxID = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        // See if there Database Connection is closed ...
                        _conConnection.Close();

                        // Returning from inside the using blocks still disposes the command and
                        // the connection on the way out.
                        return MaxID;
                    }
                }
            }

            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();

                // The message of the new exception is whatever LogLibrary.WriteErrorLog returns.
                // Its inner exception is the inner exception of the caught error, not the caught
                // error itself.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }



        /// <summary>
        /// Removes a template by ID through TEMPLATE_DELETE. It returns nothing, so the caller
        /// learns of a failure only through the exception from the catch.
        /// </summary>
        public void Delete(int ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // See if Database Connection is there ...
                        _conConnection.ConnectionString = _ConnectionString;

                        // Get the command ready ...
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.TEMPLATE_DELETE";
                        // Here P_ID is input only and selects the row, unlike Insert, where the
                        // same name is an output.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        // Process the DB ...
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // Specifically set all commands as "binding by name"..
                        _cmdCommand.BindByName = true;

                        // Fire off the DB procedure command ...
                        _cmdCommand.ExecuteNonQuery();

                        // See if there Database Connection is closed ...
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
        /// Loads one template by ID through TEMPLATE_LOAD and writes its columns back into the ref
        /// arguments. If the cursor has no rows, every ref argument keeps the value the caller
        /// passed in, so the arguments alone cannot show whether a row was found.
        /// </summary>
        public void Load(ref int ID, ref string NAME, ref string NAME2, ref string DESCRIPTION, ref int BUSINESS_UNIT, ref int STATUS, ref string CODE)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // See if Database Connection is there ...
                        _conConnection.ConnectionString = _ConnectionString;

                        // Get the command ready ...
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.TEMPLATE_LOAD";
                        // The ID argument selects the row; the value read from the ID column then
                        // overwrites it.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        //Output Parameter ...
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        // The procedure opens the ref cursor, and it comes back as the reader's
                        // result set. Value starts as null because the procedure fills it.
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        // Process the DB ...
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // Specifically set all commands as "binding by name"..
                        _cmdCommand.BindByName = true;

                        // Fire off the DB procedure command ...
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        // We need to read in one object so check for any existing record 
                        // (There could be no object so nullify the object) ...
                        if (_dtrDataReader.HasRows)
                        {
                            // Only the first row is read; any further rows in the cursor are
                            // ignored.
                            _dtrDataReader.Read();
                            // Columns are read by name, so the cursor must expose ID, NAME, NAME2,
                            // DESCRIPTION, BUSINESS_UNIT, STATUS and CODE. Convert.ToInt32 throws
                            // on a NULL in ID, BUSINESS_UNIT or STATUS.
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            // A NULL in NAME2 or DESCRIPTION becomes an empty string, so a value
                            // that Insert stored as NULL comes back as "". A non-NULL value must
                            // be a string for the cast to succeed.
                            NAME2 = _dtrDataReader["NAME2"] != (object)DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                            DESCRIPTION = _dtrDataReader["DESCRIPTION"] != (object)DBNull.Value ? (string)_dtrDataReader["DESCRIPTION"] : "";
                            BUSINESS_UNIT = Convert.ToInt32(_dtrDataReader["BUSINESS_UNIT"]);
                            STATUS = Convert.ToInt32(_dtrDataReader["STATUS"]);
                            CODE = Convert.ToString(_dtrDataReader["CODE"]);
                        }

                        // See if there Database objects are closed and inactive ...
                        _dtrDataReader.Close();
                        // The reader was opened with CloseConnection, so closing it already closed
                        // the connection. The calls that follow repeat that before the using
                        // blocks dispose again.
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
        /// Returns an open reader over every row from TEMPLATE_LOAD_ALL. There is no using block
        /// because the connection must stay open while the caller reads. Since the reader uses
        /// CloseConnection, closing it also closes the connection.
        /// </summary>
        public OracleDataReader LoadAll()
        {
            try
            {
                // Initialize the local variables ...
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

                // See if Database Connection is there ...
                _conConnection.ConnectionString = _ConnectionString;

                // Get the command ready ...
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                // No input parameters are bound; the only parameter is the output cursor.
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES.TEMPLATE_LOAD_ALL";

                //Output Parameter ...
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                // The cursor starts empty and is filled by the procedure; the returned reader
                // iterates its rows.
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                // Process the DB ...
                UtilitiesDAL.ProcessConnection(_conConnection);

                // Specifically set all commands as "binding by name"..
                _cmdCommand.BindByName = true;

                // Fire off the DB procedure command ...
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }

            catch (Exception ex)
            {
                // On failure the connection is cleaned up only if it reached the Open state, and a
                // reader is closed if the field holds one. The error is not passed to LogLibrary,
                // and the new exception keeps the original message and inner exception.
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
        /// Writes every given field over the template identified by ID through TEMPLATE_UPDATE. A
        /// null NAME2 or DESCRIPTION is written as NULL, the same mapping Insert uses.
        /// </summary>
        public void Update(int ID, string NAME, string NAME2, string DESCRIPTION, int BUSINESS_UNIT, int STATUS, string CODE)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // See if Database Connection is there ...
                        _conConnection.ConnectionString = _ConnectionString;

                        // Get the command ready ...
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.TEMPLATE_UPDATE";
                        // P_ID is input here and selects the row to update; it is not read back.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2 == null ? System.DBNull.Value : (object)NAME2;


                        _DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", OracleDbType.Varchar2);
                        _DESCRIPTION.Direction = ParameterDirection.Input;
                        _DESCRIPTION.Value = DESCRIPTION == null ? System.DBNull.Value : (object)DESCRIPTION; 

                        _BUSINESS_UNIT = _cmdCommand.Parameters.Add("P_BUSINESS_UNIT", OracleDbType.Int32);
                        _BUSINESS_UNIT.Direction = ParameterDirection.Input;
                        _BUSINESS_UNIT.Value = BUSINESS_UNIT;

                        _STATUS = _cmdCommand.Parameters.Add("P_STATUS", OracleDbType.Int32);
                        _STATUS.Direction = ParameterDirection.Input;
                        _STATUS.Value = STATUS;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        // Process the DB ...
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // Specifically set all commands as "binding by name"..
                        _cmdCommand.BindByName = true;

                        // Fire off the DB procedure command ...
                        _cmdCommand.ExecuteNonQuery();

                        // See if there Database Connection is closed ...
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
        /// Runs TEMPLATE_SEARCH with six filters and returns an open reader that the caller must
        /// close, which also closes the connection. The procedure decides how empty strings or zero
        /// values act as filters; this method passes them through unchanged.
        /// </summary>
        public OracleDataReader Search(string NAME,string NAME2,string DESCRIPTION,int BUSINESS_UNIT,int STATUS,string CODE)

        {
            // Initialize the local variables ...
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            // See if Database Connection is there ...
            _conConnection.ConnectionString = _ConnectionString;

            // Get the command ready ...
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_CORE_MODULES.TEMPLATE_SEARCH";
            // Strings are bound as NVarchar2 here, not Varchar2 as in Insert and Update. A null
            // argument is assigned to Value directly instead of being turned into DBNull.Value.
            _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.NVarchar2);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;

            _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.NVarchar2);
            _NAME2.Direction = ParameterDirection.Input;
            _NAME2.Value = NAME2;

            // CODE and STATUS are added before DESCRIPTION and BUSINESS_UNIT; with binding by
            // name, this order has no effect.
            _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.NVarchar2);
            _CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE;

            _STATUS = _cmdCommand.Parameters.Add("P_STATUS", OracleDbType.Int32);
            _STATUS.Direction = ParameterDirection.Input;
            _STATUS.Value = STATUS;

            _DESCRIPTION = _cmdCommand.Parameters.Add("P_DESCRIPTION", OracleDbType.NVarchar2);
            _DESCRIPTION.Direction = ParameterDirection.Input;
            _DESCRIPTION.Value = DESCRIPTION;

            _BUSINESS_UNIT = _cmdCommand.Parameters.Add("P_BUSINESS_UNIT", OracleDbType.Int32);
            _BUSINESS_UNIT.Direction = ParameterDirection.Input;
            _BUSINESS_UNIT.Value = BUSINESS_UNIT;

            //Output Parameter ...
            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
            _RefCursor.Direction = ParameterDirection.Output;
            _RefCursor.Value = null;

            // The parameters are built outside the try, so an exception there escapes without the
            // cleanup and rewrap below.
            try
            {
                // Process the DB ...
                UtilitiesDAL.ProcessConnection(_conConnection);

                // Specifically set all commands as "binding by name"..
                _cmdCommand.BindByName = true;

                // Fire off the DB procedure command ...
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }

            catch (Exception ex)
            {
                // This is the same cleanup as LoadAll: the original message is kept and nothing is
                // logged.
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
        /// Asks CREATE_CLOUD_MENU_BY_TEMP_ID to build a cloud menu from template ID for the
        /// username, CSR_GRP_ID and companyId. The procedure's text in P_ERR_MSG is returned
        /// through ErrMsg without being checked here, so the caller decides what it means.
        /// </summary>
        public void CreateCloudMenu(string username, int CSR_GRP_ID, int ID, int companyId, ref string ErrMsg)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // See if Database Connection is there ...
                        _conConnection.ConnectionString = _ConnectionString;

                        // Get the command ready ...
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CREATE_CLOUD_MENU_BY_TEMP_ID";

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = username;

                        // The ID argument travels as P_CAM_TEMPLATE_ID and companyId as
                        // P_CRG_COM_ID, so argument and parameter names differ.
                        _ID = _cmdCommand.Parameters.Add("P_CAM_TEMPLATE_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = CSR_GRP_ID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = companyId;

                        // An output string parameter needs Size so the provider can reserve space
                        // for it. Here that is 200 characters of fixed-width Char.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Char);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        // Process the DB ...
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // Specifically set all commands as "binding by name"..
                        _cmdCommand.BindByName = true;

                        // Fire off the DB procedure command ...
                        _cmdCommand.ExecuteNonQuery();
                        // Read after execution and before the connection closes. The caller gets
                        // the ToString of whatever the procedure left in the parameter.
                        ErrMsg = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        // See if there Database Connection is closed ...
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
        /// Builds a system menu through CREATE_CLOUD_SYS_MENU_BY_IDs from the selected menu list
        /// and the reports text, for the username, CSR_GRP_ID and companyId. Unlike
        /// CreateCloudMenu, it turns a message in P_ERR_MSG into an exception.
        /// </summary>
        public void CreateCloudSysmtemMenu(string username, int CSR_GRP_ID, int ID, int companyId, string systemMenusSelected, string reportsXml, ref string ErrMsg)
        {
            var systemMenus = systemMenusSelected;
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            // There is no using block in this method, so the connection is closed explicitly on
            // the success path and again in the catch.
            _conConnection.ConnectionString = _ConnectionString;

            try
            {
                // Get the command ready ...
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPK_CLOUD_CORE.CREATE_CLOUD_SYS_MENU_BY_IDs";

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = username;

                // The _ID field is reused here for the P_SYSTEM_MENUS string parameter.
                _ID = _cmdCommand.Parameters.Add("P_SYSTEM_MENUS", OracleDbType.NVarchar2);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = systemMenus;

                _REPORTS_CODES = _cmdCommand.Parameters.Add("P_REPORTS_CODES", OracleDbType.NVarchar2);
                _REPORTS_CODES.Direction = ParameterDirection.Input;
                // reportsXml is passed to P_REPORTS_CODES as NVarchar2 text in the form given.
                _REPORTS_CODES.Value =  reportsXml;

                _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                _CSR_GRP_ID.Direction = ParameterDirection.Input;
                _CSR_GRP_ID.Value = CSR_GRP_ID;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = companyId;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Char);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 200;
                _ERR_MSG.Value = null;

                // Process the DB ...
                UtilitiesDAL.ProcessConnection(_conConnection);

                // Specifically set all commands as "binding by name"..
                _cmdCommand.BindByName = true;

                // Fire off the DB procedure command ...
                _cmdCommand.ExecuteNonQuery();
                ErrMsg = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();

                // Any ErrMsg other than the literal text "null" counts as failure, including an
                // empty string. ErrMsg has already been written through the ref argument, and the
                // exception raised here is caught below, logged and rewrapped, so the caller sees
                // the logged message.
                if (ErrMsg != null && ErrMsg != "null")
                {
                    throw new Exception(ErrMsg.ToString());
                }

                // See if there Database Connection is closed ...
                _conConnection.Close();
            }

            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The inner exception of an error thrown from the message check above is null, so
                // only the logged message describes it.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Unlike CreateCloudSysmtemMenu, this method does not raise on a non-empty P_ERR_MSG;
        /// execution errors are logged and rethrown, otherwise ErrMsg carries the result.
        /// </summary>
        public void UpdateSysmtemMenu(string username, int CSR_GRP_ID, int ID, int companyId, string systemMenusSelected, string reportsXml, ref string ErrMsg)
        {
            var systemMenus = systemMenusSelected;

            // Connection and command are created inside the try here, unlike the other menu
            // method, where they are created before it.
            try
            {
                // Initialize the local variables ...
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                // See if Database Connection is there ...
                _conConnection.ConnectionString = _ConnectionString;

                // Get the command ready ...
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                // Binds the same parameter names as CreateCloudSysmtemMenu, so both procedures
                // must accept those names when bound by name.
                _cmdCommand.CommandText = "DBPK_CLOUD_CORE.UPDATE_CLOUD_SYS_MENU_BY_IDs";

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = username;

                _ID = _cmdCommand.Parameters.Add("P_SYSTEM_MENUS", OracleDbType.NVarchar2);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = systemMenus;

                _REPORTS_CODES = _cmdCommand.Parameters.Add("P_REPORTS_CODES", OracleDbType.NVarchar2);
                _REPORTS_CODES.Direction = ParameterDirection.Input;
                _REPORTS_CODES.Value = reportsXml;


                _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                _CSR_GRP_ID.Direction = ParameterDirection.Input;
                _CSR_GRP_ID.Value = CSR_GRP_ID;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = companyId;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Char);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 200;
                _ERR_MSG.Value = null;

                // Process the DB ...
                UtilitiesDAL.ProcessConnection(_conConnection);

                // Specifically set all commands as "binding by name"..
                _cmdCommand.BindByName = true;

                // Fire off the DB procedure command ...
                _cmdCommand.ExecuteNonQuery();
            }

            catch (Exception ex)
            {
                // This is the same close, dispose, log and rewrap as the other menu methods. On
                // success the connection stays open until the message below has been read.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
            // This read runs only after a successful execution; the caller learns of the
            // outcome through ErrMsg.
            ErrMsg = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
            // Closing comes last, after ErrMsg has been copied out of the output parameter.
            _conConnection.Close();
        }

        #endregion

    }
}
