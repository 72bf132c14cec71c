/*
 * Wraps Oracle stored procedures that read and change form records. Each public method creates a
 * new OracleConnection and OracleCommand in the instance fields, binds named parameters, and
 * prepares the connection through UtilitiesDAL.ProcessConnection before executing. Insert and
 * Update turn a non-NULL P_ERROR_MSG output into an exception, and Delete returns that message as
 * a string. LoadDataBySearch copies its rows into a DataSet and Load copies one row into ref
 * arguments, while LoadAll and GetSystemComponents return an open reader that the caller must
 * close. Connection, command, reader and parameter references sit in fields that every call
 * overwrites, so one instance should not run two calls at the same time.
 */
using System;
using System.Data;
using JalvoTro.DAL;
using OBRITIX.Framework.Common;
using Oracle.DataAccess.Client;

namespace Modules.DAL.DataBase
{
    internal class FORMS_DAL
    {
        #region Constructor

        public FORMS_DAL()
        {
            //default constructor for FORMS_DAL
        }

        #endregion

        #region Variables

        /// <summary>
        /// Read once, when the instance is built, from UtilitiesDAL.OracleConnectionString, so a
        /// change to that value made later does not reach an existing instance.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.OracleConnectionString;

        #endregion

        #region OracleVariables
        /// <summary>
        /// Delete keeps its message parameter in _ERROR_MSG, while Insert and Update use _ERR_MSG.
        /// Outputs are always read back by name from the command's Parameters collection, so which
        /// field holds the reference does not change any result.
        /// </summary>
        private OracleParameter _ERR_MSG;
        private OracleParameter _ERR_CODE;

        /// <summary>
        /// Every public method replaces these before use. After a call they point at that call's
        /// objects, which may already be closed or disposed.
        /// </summary>
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        private OracleDataReader _dtrDataReader;

        private OracleDataAdapter _dataAdapter;

        /// <summary>
        /// These parameter fields only keep a reference to the most recent command's parameters. No
        /// method reads a value through them after execution.
        /// </summary>
        private OracleParameter _RefCursor;
        private OracleParameter _CODE;
        private OracleParameter _PAGE_NAME;
        private OracleParameter _PAGE_NAME2;
        private OracleParameter _PAGE_HEADER;
        private OracleParameter _CAM_SYS_CODE;
        private OracleParameter _CAM_MOD_CODE;
        private OracleParameter _Desc;
        private OracleParameter _Desc2;
        private OracleParameter _ORDER;
        private OracleParameter _RESOURCE_PATH;
        private OracleParameter _CREATED_BY;
        private OracleParameter _CREATION_DATE;
        private OracleParameter _MODIFIED_BY;
        private OracleParameter _MODIFICATION_DATE;
        private OracleParameter _SYSTEM_COMPONENT;
        private OracleParameter _ERROR_CODE;
        private OracleParameter _ERROR_MSG;
        private OracleParameter _URL;

        #endregion

        #region Delete Functions

        /// <summary>
        /// Calls the delete procedure with P_CODE as the only input, then returns the procedure's
        /// P_ERROR_MSG text as converted by UtilitiesDAL.GetOutputParameter. The caller decides
        /// whether that text means success or failure.
        /// </summary>
        public string Delete(string CODE, string CAM_SYS_CODE)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                // The nested using blocks dispose the connection and the command both when the
                // method returns and when an exception leaves the block, before the catch below
                // runs.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.DEL_CAM_FORMS";

                        // ODP.NET needs a Size on string output parameters to reserve a buffer for
                        // the returned value. Here the error code and message can each carry at
                        // most 200 characters back.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Char);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        _ERROR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Char);
                        _ERROR_MSG.Direction = ParameterDirection.Output;
                        _ERROR_MSG.Size = 200;
                        _ERROR_MSG.Value = null;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // With BindByName set, parameters are matched to the procedure's arguments
                        // by name rather than by the order of the Add calls. This is why the
                        // methods below can add parameters in different orders for the same
                        // procedure signature. If this line is removed, binding becomes positional
                        // and the order of Add calls must match the procedure exactly.
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();

                        // Output values are filled in by ExecuteNonQuery, so the message must be
                        // read here, before the connection is closed and disposed.
                        var returnMsg = UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERROR_MSG"].Value);
                        _conConnection.Close();

                        return returnMsg;
                    }
                }
            }
            catch (Exception ex)
            {
                // The new exception's message is whatever LogLibrary.WriteErrorLog returns. Its
                // inner exception is ex.InnerException, not ex itself, so callers see the caught
                // exception only through that message.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        #endregion

        #region LoadDataBySearch

        /// <summary>
        /// Returns the forms matching a system code and module code as a DataSet whose table is
        /// named "CAM_FORMS". The rows come from the ref cursor that the procedure opens on
        /// P_REF_CURSOR.
        /// </summary>
        public DataSet LoadDataBySearch(string strSysCode, string strModuleCode)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        var dsSearched = new DataSet();
                        _dataAdapter = new OracleDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_FORMS_LOAD_BySearch";

                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        _CAM_SYS_CODE.Value = strSysCode;

                        _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", OracleDbType.Varchar2);
                        _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                        _CAM_MOD_CODE.Value = strModuleCode;

                        // A RefCursor output parameter receives the result set the procedure
                        // opens. The data adapter below reads its rows the same way it would read
                        // a plain query's rows.
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Fill runs the stored procedure through SelectCommand and loads every row
                        // from the cursor into dsSearched under the table name "CAM_FORMS".
                        // Callers look the table up by that name.
                        _dataAdapter.Fill(dsSearched, "CAM_FORMS");

                        _conConnection.Close();

                        return dsSearched;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        #endregion

        #region Insert

        /// <summary>
        /// Inserts a form record and returns P_CODE as a string. P_CODE is bound as an input, so
        /// the value returned is the CODE passed in. A null CODE makes the ToString call on that
        /// value throw, and the catch below handles it.
        /// </summary>
        public string Insert(string CODE, string PAGE_NAME, string PAGE_NAME2, string PAGE_HEADER, string CAM_SYS_CODE, string CAM_MOD_CODE, string DESCRIPTION, string DESCRIPTION2, int? Order, string ResourcePath, int SystemComponent, string CreatedBy, DateTime CreationDate, string URL)
        {
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        string returnMsg = "";
                        _conConnection = new OracleConnection();
                        _cmdCommand = new OracleCommand();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_FORMS_INSERT";

                        // Unlike Delete, the error outputs here are Varchar2 with room for 4000
                        // characters.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 4000;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = null;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _PAGE_NAME = _cmdCommand.Parameters.Add("P_PAGE_NAME", OracleDbType.Varchar2);
                        _PAGE_NAME.Direction = ParameterDirection.Input;
                        _PAGE_NAME.Value = PAGE_NAME;

                        _PAGE_NAME2 = _cmdCommand.Parameters.Add("P_PAGE_NAME2", OracleDbType.Varchar2);
                        _PAGE_NAME2.Direction = ParameterDirection.Input;
                        // A null PAGE_NAME2 or PAGE_HEADER is replaced by DBNull.Value so the
                        // provider sends SQL NULL. The other string arguments are passed exactly
                        // as given.
                        _PAGE_NAME2.Value = (PAGE_NAME2 != null ? PAGE_NAME2 : (object)DBNull.Value);

                        _PAGE_HEADER = _cmdCommand.Parameters.Add("P_PAGE_HEADER", OracleDbType.Varchar2);
                        _PAGE_HEADER.Direction = ParameterDirection.Input;
                        _PAGE_HEADER.Value = (PAGE_HEADER != null ? PAGE_HEADER : (object)DBNull.Value);

                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        _CAM_SYS_CODE.Value = CAM_SYS_CODE;

                        _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", OracleDbType.Varchar2);
                        _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                        _CAM_MOD_CODE.Value = CAM_MOD_CODE;

                        _Desc = _cmdCommand.Parameters.Add("P_DESCRIPTION", OracleDbType.Varchar2);
                        _Desc.Direction = ParameterDirection.Input;
                        _Desc.Value = DESCRIPTION;

                        _URL = _cmdCommand.Parameters.Add("P_URL", OracleDbType.Varchar2);
                        _URL.Direction = ParameterDirection.Input;
                        _URL.Value = URL;

                        _Desc2 = _cmdCommand.Parameters.Add("P_DESCRIPTION_2", OracleDbType.Varchar2);
                        _Desc2.Direction = ParameterDirection.Input;
                        _Desc2.Value = DESCRIPTION2;

                        _ORDER = _cmdCommand.Parameters.Add("P_FORM_ORDER", OracleDbType.Int32);
                        _ORDER.Direction = ParameterDirection.Input;
                        // A missing order becomes SQL NULL. For example, Order = 5 binds 5, and
                        // Order = null binds NULL to P_FORM_ORDER.
                        _ORDER.Value = (Order.HasValue ? Order.Value : (object)DBNull.Value);

                        _RESOURCE_PATH = _cmdCommand.Parameters.Add("P_RESOURCE_PATH", OracleDbType.Varchar2);
                        _RESOURCE_PATH.Direction = ParameterDirection.Input;
                        _RESOURCE_PATH.Value = ResourcePath;

                        // SystemComponent is an int in the signature but is bound as Int16 for the
                        // insert.
                        _SYSTEM_COMPONENT = _cmdCommand.Parameters.Add("P_SYSTEM_COMPONENT", OracleDbType.Int16);
                        _SYSTEM_COMPONENT.Direction = ParameterDirection.Input;
                        _SYSTEM_COMPONENT.Value = SystemComponent;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CreatedBy;

                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = CreationDate;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();

                        // Both values are read after ExecuteNonQuery, while the command and its
                        // output parameters are still available.
                        string result = _cmdCommand.Parameters["P_CODE"].Value.ToString();
                        returnMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        _conConnection.Close();
                        // A Varchar2 output comes back as an OracleString, and a NULL OracleString
                        // prints as the text "null". The procedure therefore signals success by
                        // leaving P_ERROR_MSG NULL. Any other text, for example 'duplicate code',
                        // is thrown here, logged in the catch, and rethrown.
                        if (returnMsg != null && returnMsg != "null") throw new Exception(returnMsg.ToString());
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Only the logger's returned message travels on. Unlike Delete and Load, no inner
                // exception is attached.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }

        #endregion

        #region Load Functions

        /// <summary>
        /// Uses CODE and CAM_SYS_CODE as lookup keys and writes the first returned row back into
        /// the ref arguments. If the cursor has no rows, every ref argument keeps the value the
        /// caller passed in, so callers cannot tell "not found" from unchanged input.
        /// </summary>
        public void Load(ref string CODE, ref string PAGE_NAME, ref string PAGE_NAME2, ref string PAGE_HEADER, ref string CAM_SYS_CODE, ref string CAM_MOD_CODE, ref string Description, ref string Description2, ref string ResourcePath, ref int? Order, ref int SystemComponent, ref string URL)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_FORMS_Load";

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        _CAM_SYS_CODE.Value = CAM_SYS_CODE;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // CommandBehavior.CloseConnection makes closing the reader also close the
                        // connection.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        if (_dtrDataReader.HasRows)
                        {
                            // Only the first row is read; any further rows from the cursor are
                            // ignored.
                            _dtrDataReader.Read();
                            CODE = Convert.ToString(_dtrDataReader["CODE"]);
                            PAGE_NAME = Convert.ToString(_dtrDataReader["PAGE_NAME"]);
                            // These two columns map NULL to an empty string and are otherwise cast
                            // directly, so they must come back as strings. The Convert.ToString
                            // calls around them also turn DBNull into an empty string.
                            PAGE_NAME2 = (_dtrDataReader["PAGE_NAME2"] != DBNull.Value ? (string)_dtrDataReader["PAGE_NAME2"] : "");
                            PAGE_HEADER = (_dtrDataReader["PAGE_HEADER"] != DBNull.Value ? (string)_dtrDataReader["PAGE_HEADER"] : "");
                            CAM_SYS_CODE = Convert.ToString(_dtrDataReader["CAM_SYS_CODE"]);
                            CAM_MOD_CODE = Convert.ToString(_dtrDataReader["CAM_MOD_CODE"]);
                            Description = Convert.ToString(_dtrDataReader["DESCRIPTION"]);
                            URL = Convert.ToString(_dtrDataReader["URL"]);
                            Description2 = Convert.ToString(_dtrDataReader["DESCRIPTION_2"]);
                            ResourcePath = Convert.ToString(_dtrDataReader["RESOURCE_PATH"]);
                            // DBNull prints as an empty string, so a NULL column gives 0.
                            // Otherwise the text is parsed, so a stored 1 gives 1, while a
                            // non-integer value such as 1.5 makes int.Parse throw a
                            // FormatException.
                            SystemComponent = (_dtrDataReader["SYSTEM_COMPONENT"].ToString() == string.Empty) ? 0 : int.Parse(_dtrDataReader["SYSTEM_COMPONENT"].ToString());
                            // A NULL FORM_ORDER sets Order to null. A stored 3 goes through its
                            // string form "3" and becomes 3.
                            if (_dtrDataReader["FORM_ORDER"] != DBNull.Value)
                            {
                                Order = Convert.ToInt32(_dtrDataReader["FORM_ORDER"].ToString());
                            }
                            else
                            {
                                Order = null;
                            }
                        }

                        // Closing the reader also closes the connection because of
                        // CloseConnection. The Close and Dispose calls that follow, and the using
                        // blocks, then act on an already closed connection.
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
                // As in Delete, the logger's message and ex.InnerException form the new exception.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Returns an open reader over every form record. No using block is used because the
        /// connection must stay open for as long as the caller reads. The caller owns the reader,
        /// and closing it also closes the connection through CloseConnection.
        /// </summary>
        public OracleDataReader LoadAll()
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_FORMS_Load_All";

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
                // Cleanup runs only when the connection was actually opened before the failure.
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
                // Unlike the other methods, this error is not passed to LogLibrary. Only the
                // message and the inner exception are carried into the new exception.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        #endregion

        #region Update

        /// <summary>
        /// Updates a form record with the same fields as Insert, but records who modified it and
        /// when instead of who created it. It returns nothing: success means P_ERROR_MSG came back
        /// NULL, and any other message is raised as an exception.
        /// </summary>
        public void Update(string CODE, string PAGE_NAME, string PAGE_NAME2, string PAGE_HEADER, string CAM_SYS_CODE, string CAM_MOD_CODE, string DESCRIPTION, string DESCRIPTION2, int? Order, string ResourcePath, int SystemComponent, string ModifiedBy, DateTime ModificationDate, string URL)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        string returnMsg = "";
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_FORMS_Update";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 4000;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = null;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _PAGE_NAME = _cmdCommand.Parameters.Add("P_PAGE_NAME", OracleDbType.Varchar2);
                        _PAGE_NAME.Direction = ParameterDirection.Input;
                        _PAGE_NAME.Value = PAGE_NAME;

                        _PAGE_NAME2 = _cmdCommand.Parameters.Add("P_PAGE_NAME2", OracleDbType.Varchar2);
                        _PAGE_NAME2.Direction = ParameterDirection.Input;
                        _PAGE_NAME2.Value = (PAGE_NAME2 != null ? PAGE_NAME2 : (object)DBNull.Value);

                        _PAGE_HEADER = _cmdCommand.Parameters.Add("P_PAGE_HEADER", OracleDbType.Varchar2);
                        _PAGE_HEADER.Direction = ParameterDirection.Input;
                        _PAGE_HEADER.Value = (PAGE_HEADER != null ? PAGE_HEADER : (object)DBNull.Value);

                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        _CAM_SYS_CODE.Value = CAM_SYS_CODE;

                        _CAM_MOD_CODE = _cmdCommand.Parameters.Add("P_CAM_MOD_CODE", OracleDbType.Varchar2);
                        _CAM_MOD_CODE.Direction = ParameterDirection.Input;
                        _CAM_MOD_CODE.Value = CAM_MOD_CODE;

                        _Desc = _cmdCommand.Parameters.Add("P_DESCRIPTION", OracleDbType.Varchar2);
                        _Desc.Direction = ParameterDirection.Input;
                        _Desc.Value = DESCRIPTION;

                        _URL = _cmdCommand.Parameters.Add("P_URL", OracleDbType.Varchar2);
                        _URL.Direction = ParameterDirection.Input;
                        _URL.Value = URL;

                        _Desc2 = _cmdCommand.Parameters.Add("P_DESCRIPTION_2", OracleDbType.Varchar2);
                        _Desc2.Direction = ParameterDirection.Input;
                        _Desc2.Value = DESCRIPTION2;

                        _RESOURCE_PATH = _cmdCommand.Parameters.Add("P_RESOURCE_PATH", OracleDbType.Varchar2);
                        _RESOURCE_PATH.Direction = ParameterDirection.Input;
                        _RESOURCE_PATH.Value = ResourcePath;

                        _SYSTEM_COMPONENT = _cmdCommand.Parameters.Add("P_SYSTEM_COMPONENT", OracleDbType.Int16);
                        _SYSTEM_COMPONENT.Direction = ParameterDirection.Input;
                        _SYSTEM_COMPONENT.Value = SystemComponent;

                        // P_FORM_ORDER is added after P_SYSTEM_COMPONENT here, the reverse of
                        // Insert. This works because BindByName matches parameters by name.
                        _ORDER = _cmdCommand.Parameters.Add("P_FORM_ORDER", OracleDbType.Int32);
                        _ORDER.Direction = ParameterDirection.Input;
                        _ORDER.Value = (Order.HasValue ? Order.Value : (object)DBNull.Value);

                        _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", OracleDbType.Varchar2);
                        _MODIFIED_BY.Direction = ParameterDirection.Input;
                        _MODIFIED_BY.Value = ModifiedBy;

                        _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", OracleDbType.Date);
                        _MODIFICATION_DATE.Direction = ParameterDirection.Input;
                        _MODIFICATION_DATE.Value = ModificationDate;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();

                        // As in Insert, a NULL message prints as the text "null", and the check
                        // below treats only that text as success.
                        returnMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        _conConnection.Close();

                        if (returnMsg != null && returnMsg != "null") throw new Exception(returnMsg.ToString());

                    }
                }

            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }
        }

        #endregion

        /// <summary>
        /// Returns an open reader over the forms whose system-component value matches
        /// isSystemComponent. As with LoadAll, the caller must close the reader to release its
        /// connection.
        /// </summary>
        public OracleDataReader GetSystemComponents(int isSystemComponent)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_ORA_DYNAMIC_VIEW_GENERAL.GET_FORMS_BY_SYSTEM_COMPONENT";

                // Bound here as Int32, while Insert and Update bind the same parameter name as
                // Int16.
                _SYSTEM_COMPONENT = _cmdCommand.Parameters.Add("P_SYSTEM_COMPONENT", OracleDbType.Int32);
                _SYSTEM_COMPONENT.Direction = ParameterDirection.Input;
                _SYSTEM_COMPONENT.Value = isSystemComponent;

                // The error code and message outputs are bound but never read. The caller receives
                // only the cursor's rows.
                _ERROR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERROR_CODE.Direction = ParameterDirection.Output;
                _ERROR_CODE.Value = null;

                _ERROR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERROR_MSG.Direction = ParameterDirection.Output;
                _ERROR_MSG.Value = null;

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
                // Same cleanup as LoadAll: the connection is released only if it was opened, and
                // the error is rethrown without logging.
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
