/*
 * Wraps the Oracle stored procedures that read and write domain value rows. LoadByDomainID,
 * LoadBy_TableName_ColName and LoadAll return a live OracleDataReader that the caller reads and
 * closes. Load copies a single row into its ref arguments, and Insert, Update and Delete run
 * procedures that return no rows. Each method builds a fresh connection and command into the
 * shared instance fields, adds typed parameters, passes the connection to
 * JalvoTro.DAL.UtilitiesDAL.ProcessConnection, turns on name binding and then executes. The fields
 * are reassigned on every call, so at any moment they describe only the latest operation.
 */
using System;
using System.Data;
using Oracle.DataAccess.Client;

namespace Modules.DAL.DataBase
{
    internal class DOM_VALUES_DAL
    {
        /// <summary>
        /// Read once when the instance is created, so every call on this instance uses the
        /// connection string that UtilitiesDAL held at that moment.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.OracleConnectionString;

        /// <summary>
        /// These four objects are replaced by each method call, and a catch block acts on whichever
        /// objects its own call last assigned.
        /// </summary>
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        private OracleDataReader _dtrDataReader;
        private OracleDataAdapter _dataAdapter;

        /// <summary>
        /// Parameter handles are kept as fields only while a call fills them, and each call
        /// reassigns the ones it uses.
        /// </summary>
        private OracleParameter _RefCursor;
        private OracleParameter _VALUE;
        private OracleParameter _NAME;
        private OracleParameter _NAME2;
        private OracleParameter _DOMAIN_ORDER;
        private OracleParameter _CAM_DOM_ID;
        private OracleParameter _CAM_APP_ID;
        private OracleParameter _SHORT_NAME;
        private OracleParameter _CRG_COM_ID;
        private OracleParameter _ERR_MSG;
        private OracleParameter _ERR_CODE;
        private OracleParameter _TABLE_NAME;
        private OracleParameter _COL_NAME;
        private OracleParameter _LANG_ID;

        #region Functions

        /// <summary>
        /// Returns a reader over the rows of the P_REF_CURSOR output for one domain and application
        /// ID. Parameters are bound by name, so the order of the Add calls does not need to match
        /// the procedure signature.
        /// </summary>
        public OracleDataReader LoadByDomainID(int DomainID, int CAM_APP_ID)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

                //Configure Connection
                _conConnection.ConnectionString = _ConnectionString;
                //Configure Command
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                // Binding is by name, so the names P_CAM_DOM_ID, P_CAM_APP_ID and P_REF_CURSOR
                // must match this procedure's parameter names exactly.
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_DOM_VALUES_LOAD_BY_DOM_ID";

                //Set Parameters
                _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", OracleDbType.Int32);
                _CAM_DOM_ID.Direction = ParameterDirection.Input;
                _CAM_DOM_ID.Value = DomainID;

                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = CAM_APP_ID;

                // The RefCursor output is not sent to the server. ExecuteReader on this command
                // yields a reader over the cursor that the procedure opens.
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                //Execute Connection
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                //Assign binding to paramters by name
                _cmdCommand.BindByName = true;

                //Execute Command
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);


                // The reader stays open on the database after this method returns. Because of
                // CommandBehavior.CloseConnection, the caller's Close on the reader also closes
                // _conConnection, and nothing here closes it otherwise.
                return (_dtrDataReader);
            }
            catch (Exception exception)
            {
                // close any connection to the DB
                if (_conConnection.State == ConnectionState.Open)
                {
                    // This runs only when the connection reached the Open state. If the failure
                    // came earlier, for example inside ProcessConnection before opening, the
                    // connection and command are left for the collector.
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();

                }
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }

                // The new exception gets the original's message and the original's own
                // InnerException, not the caught exception object, so the original stack trace is
                // not carried forward.
                throw new Exception(exception.Message, exception.InnerException);
            }

        }

        /// <summary>
        /// Returns a live reader over the P_REF_CURSOR rows for a table name, column name and
        /// language ID. A null or empty name is sent to the procedure as a database NULL.
        /// </summary>
        public OracleDataReader LoadBy_TableName_ColName(string Table_Name, string Col_Name, int Lang_ID)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

                //Configure Connection
                _conConnection.ConnectionString = _ConnectionString;
                //Configure Command
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                // With name binding, the six parameters added below are matched to this procedure
                // by name, so their Add order does not matter.
                _cmdCommand.CommandText = "IDPKG_SECURITY_LOG.GET_USERS_HISTORY";

                //Set Parameters
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                // Output Varchar2 parameters need a Size so the provider reserves a buffer. Here
                // 400 characters is reserved for the returned error code and for the message.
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

                _TABLE_NAME = _cmdCommand.Parameters.Add("P_TABLE_NAME", OracleDbType.NVarchar2);
                _TABLE_NAME.Direction = ParameterDirection.Input;
                // Example: passing "" or null sends DBNull.Value, while passing "CAM_DOM" sends
                // that string. The (object) cast lets both branches of the conditional share a
                // type.
                _TABLE_NAME.Value = (string.IsNullOrEmpty(Table_Name) ? DBNull.Value : (object)Table_Name);

                _COL_NAME = _cmdCommand.Parameters.Add("P_COLUMN_NAME", OracleDbType.NVarchar2);
                _COL_NAME.Direction = ParameterDirection.Input;
                _COL_NAME.Value = (string.IsNullOrEmpty(Col_Name) ? DBNull.Value : (object)Col_Name);

                _LANG_ID = _cmdCommand.Parameters.Add("P_LANG_ID", OracleDbType.Int32);
                _LANG_ID.Direction = ParameterDirection.Input;
                _LANG_ID.Value = Lang_ID;

                //Execute Connection
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                //Assign binding to paramters by name
                _cmdCommand.BindByName = true;

                //Execute Command
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);


                // As with LoadByDomainID, the caller owns the returned reader, and closing it
                // closes the connection.
                return (_dtrDataReader);
            }
            catch (Exception exception)
            {
                //The connection has been cancell because DataReader was no created
                _conConnection.Close();
                // The connection is closed without checking its state first.
                // OracleConnection.Close on a connection that is not open does not throw.
                throw new Exception(exception.Message, exception.InnerException);
            }
        }

        /// <summary>
        /// Deletes through a procedure that takes three Int32 keys. P_VALUE, P_CAM_DOM_ID and
        /// P_CAM_APP_ID are all passed as given, with no null handling needed.
        /// </summary>
        public void Delete(Int32 VALUE, Int32 CAM_DOM_ID, Int32 CAM_APP_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                // The using blocks dispose the command and then the connection, whether the body
                // finishes or throws. The explicit Close inside only ends the session before that
                // disposal.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        //Configure Connection
                        _conConnection.ConnectionString = _ConnectionString;

                        //Configure Command
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_DOM_VALUES_Delete";

                        //Set Parameters
                        _VALUE = _cmdCommand.Parameters.Add("P_VALUE", OracleDbType.Int32);
                        _VALUE.Direction = ParameterDirection.Input;
                        _VALUE.Value = VALUE;

                        _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", OracleDbType.Int32);
                        _CAM_DOM_ID.Direction = ParameterDirection.Input;
                        _CAM_DOM_ID.Value = CAM_DOM_ID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        //Execute Connection
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        //Assign binding to paramters by name
                        _cmdCommand.BindByName = true;

                        //Execute Command
                        _cmdCommand.ExecuteNonQuery();

                        //Close Connection
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception exception)
            {
                // When this runs, the using blocks have already disposed both objects, because the
                // exception left those blocks before reaching the catch.
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The string that WriteErrorLog returns becomes the message of the rethrown
                // exception. Only the original's InnerException is attached, not the original
                // itself.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exception), exception.InnerException);
            }

        }

        /// <summary>
        /// Inserts one domain value row. NAME2, SHORT_NAME and CRG_COM_ID may be null and are then
        /// stored as database NULL, while NAME is passed exactly as given.
        /// </summary>
        public void Insert(Int32 VALUE, String NAME, String NAME2, Int32 DOMAIN_ORDER, Int32 CAM_DOM_ID, Int32 CAM_APP_ID, String SHORT_NAME, Nullable<Int32> CRG_COM_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        //Configure Connection
                        _conConnection.ConnectionString = _ConnectionString;

                        //Configure Command
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_DOM_VALUES_INSERT";

                        //Set Parameters
                        _VALUE = _cmdCommand.Parameters.Add("P_VALUE", OracleDbType.Int32);
                        _VALUE.Direction = ParameterDirection.Input;
                        _VALUE.Value = VALUE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        // NAME gets no null check, unlike NAME2 and SHORT_NAME below.
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        // Only null becomes DBNull.Value here; an empty string "" is passed
                        // through as a string.
                        _NAME2.Value = NAME2 == null ? DBNull.Value : (object)NAME2;

                        _DOMAIN_ORDER = _cmdCommand.Parameters.Add("P_DOMAIN_ORDER", OracleDbType.Int32);
                        _DOMAIN_ORDER.Direction = ParameterDirection.Input;
                        _DOMAIN_ORDER.Value = DOMAIN_ORDER;

                        _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", OracleDbType.Int32);
                        _CAM_DOM_ID.Direction = ParameterDirection.Input;
                        _CAM_DOM_ID.Value = CAM_DOM_ID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // Example: CRG_COM_ID = null sends DBNull.Value, and CRG_COM_ID = 7 boxes
                        // to the int 7. Boxing a Nullable<Int32> that has a value boxes its
                        // underlying int.
                        _CRG_COM_ID.Value = (CRG_COM_ID.HasValue ? (object)CRG_COM_ID : System.DBNull.Value);

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _SHORT_NAME = _cmdCommand.Parameters.Add("P_SHORT_NAME", OracleDbType.Varchar2);
                        _SHORT_NAME.Direction = ParameterDirection.Input;
                        _SHORT_NAME.Value = SHORT_NAME == null ? DBNull.Value : (object)SHORT_NAME;

                        //Execute Connection
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        //Assign binding to paramters by name
                        _cmdCommand.BindByName = true;

                        //Execute Command
                        _cmdCommand.ExecuteNonQuery();

                        //Close Connection
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception exception)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exception), exception.InnerException);
            }

        }

        /// <summary>
        /// Looks up one row by VALUE, CAM_DOM_ID and CAM_APP_ID, then writes every column of that
        /// row back into the ref arguments. When no row is found, all eight arguments keep the
        /// values the caller passed in.
        /// </summary>
        public void Load(ref Int32 VALUE, ref String NAME, ref String NAME2, ref Int32 DOMAIN_ORDER, ref Int32 CAM_DOM_ID, ref Int32 CAM_APP_ID, ref String SHORT_NAME, ref Nullable<Int32> CRG_COM_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        //Configure Connection
                        _conConnection.ConnectionString = _ConnectionString;

                        //Configure Command
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_DOM_VALUES_LOAD";

                        //Set Parameters
                        _VALUE = _cmdCommand.Parameters.Add("P_VALUE", OracleDbType.Int32);
                        _VALUE.Direction = ParameterDirection.Input;
                        // VALUE, CAM_DOM_ID and CAM_APP_ID serve as lookup keys going in and are
                        // overwritten from the row coming out. The other five ref arguments are
                        // only written to.
                        _VALUE.Value = VALUE;

                        _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", OracleDbType.Int32);
                        _CAM_DOM_ID.Direction = ParameterDirection.Input;
                        _CAM_DOM_ID.Value = CAM_DOM_ID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        //Execute Connection
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        //Assign binding to paramters by name
                        _cmdCommand.BindByName = true;

                        //Execute Command
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        // Asign data to information
                        if (_dtrDataReader.HasRows)
                        {
                            // Only the first row is read, even if the cursor returns several rows
                            // for these keys.
                            _dtrDataReader.Read();
                            // AssignData
                            VALUE = Convert.ToInt32(_dtrDataReader["VALUE"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            // A NULL NAME2 or SHORT_NAME comes back as "" rather than null, while
                            // a NULL CRG_COM_ID comes back as null. A non-null value is cast
                            // directly to String, so the column must hold text.
                            NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (String)_dtrDataReader["NAME2"] : "";
                            DOMAIN_ORDER = Convert.ToInt32(_dtrDataReader["DOMAIN_ORDER"]);
                            CAM_DOM_ID = Convert.ToInt32(_dtrDataReader["CAM_DOM_ID"]);
                            CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                            SHORT_NAME = _dtrDataReader["SHORT_NAME"] != DBNull.Value ? (String)_dtrDataReader["SHORT_NAME"] : "";
                            if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
                                CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            else
                                CRG_COM_ID = null;
                        }

                        // Close DataReader
                        _dtrDataReader.Close();
                        // Closing the reader already closes the connection because of
                        // CommandBehavior.CloseConnection. The Close and Dispose calls that
                        // follow, and the using blocks, repeat the cleanup on the same objects.
                        _dtrDataReader.Dispose();

                        //Close Connection
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception exception)
            {
                _conConnection.Close();
                // Unlike the other write paths, this rethrow passes no inner exception, so only
                // the logged message reaches the caller.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exception));
            }

        }

        /// <summary>
        /// Returns a live reader over every row that the all-rows procedure places in P_REF_CURSOR.
        /// The procedure takes no inputs, and the caller must close the reader to release the
        /// connection.
        /// </summary>
        public OracleDataReader LoadAll()
        {

            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

                //Configure Connection
                _conConnection.ConnectionString = _ConnectionString;
                //Configure Command
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_DOM_VALUES_Load_All";

                //Set Parameters
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                //Execute Connection
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                //Assign binding to paramters by name
                _cmdCommand.BindByName = true;

                //Execute Command
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);


                // As with LoadByDomainID, the returned reader holds the open connection until the
                // caller closes it.
                return (_dtrDataReader);
            }
            catch (Exception exception)
            {
                // close any connection to the DB
                if (_conConnection.State == ConnectionState.Open)
                {
                    // As in LoadByDomainID, the connection and command are released only when the
                    // connection was already open.
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();

                }
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }

                // The caught exception's message and InnerException are rethrown here without a
                // call to WriteErrorLog.
                throw new Exception(exception.Message, exception.InnerException);
            }

        }

        /// <summary>
        /// Updates the row identified by VALUE, CAM_DOM_ID and CAM_APP_ID with the remaining
        /// arguments. Null handling matches Insert: NAME2, SHORT_NAME and CRG_COM_ID map null to
        /// database NULL.
        /// </summary>
        public void Update(Int32 VALUE, String NAME, String NAME2, Int32 DOMAIN_ORDER, Int32 CAM_DOM_ID, Int32 CAM_APP_ID, String SHORT_NAME, Nullable<Int32> CRG_COM_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        //Configure Connection
                        _conConnection.ConnectionString = _ConnectionString;

                        //Configure Command
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_DOM_VALUES_Update";

                        //Set Parameters
                        _VALUE = _cmdCommand.Parameters.Add("P_VALUE", OracleDbType.Int32);
                        _VALUE.Direction = ParameterDirection.Input;
                        _VALUE.Value = VALUE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2 == null ? DBNull.Value : (object)NAME2;

                        _DOMAIN_ORDER = _cmdCommand.Parameters.Add("P_DOMAIN_ORDER", OracleDbType.Int32);
                        _DOMAIN_ORDER.Direction = ParameterDirection.Input;
                        _DOMAIN_ORDER.Value = DOMAIN_ORDER;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _SHORT_NAME = _cmdCommand.Parameters.Add("P_SHORT_NAME", OracleDbType.Varchar2);
                        _SHORT_NAME.Direction = ParameterDirection.Input;
                        _SHORT_NAME.Value = SHORT_NAME == null ? DBNull.Value : (object)SHORT_NAME;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // Example: CRG_COM_ID = null sends DBNull.Value, which clears the stored
                        // value. Passing 12 sends the int 12.
                        _CRG_COM_ID.Value = (CRG_COM_ID.HasValue ? (object)CRG_COM_ID : System.DBNull.Value);

                        _CAM_DOM_ID = _cmdCommand.Parameters.Add("P_CAM_DOM_ID", OracleDbType.Int32);
                        _CAM_DOM_ID.Direction = ParameterDirection.Input;
                        // P_CAM_DOM_ID is added last here, while Insert adds it earlier. This is
                        // harmless only because BindByName is set to true before execution.
                        _CAM_DOM_ID.Value = CAM_DOM_ID;

                        //Execute Connection
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        //Assign binding to paramters by name
                        _cmdCommand.BindByName = true;

                        //Execute Command
                        _cmdCommand.ExecuteNonQuery();

                        //Close Connection
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception exception)
            {
                // As in Insert and Delete, the using blocks have already disposed these objects
                // before this catch runs.
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The rethrown exception takes its message from WriteErrorLog and keeps the
                // original's InnerException, which matches Insert and Delete.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exception), exception.InnerException);
            }

        }
        #endregion
    }
}
