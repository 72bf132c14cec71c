/*
 * Reads user-related data through Oracle stored procedures in several database packages and hands
 * it back as an open OracleDataReader, as output strings, or as a filled DataSet. Every method
 * follows the same path: build a new connection and command in the shared instance fields, bind
 * parameters by name, pass the connection to UtilitiesDAL.ProcessConnection, then execute.
 * Reader-returning methods use CommandBehavior.CloseConnection, so the caller owns the returned
 * reader, and closing it also closes the connection. Each call overwrites the shared connection,
 * command and reader fields, so a caller should finish with one result before starting another
 * call on the same instance. On failure each method closes what is open and rethrows a new
 * Exception with the original message.
 */
using System;
using System.Data;
using Oracle.DataAccess.Client;
using JalvoTro.DAL;

namespace Securities.DAL.DataBase
{
    public partial class USERS_DAL
    {
        /// <summary>
        /// Read from UtilitiesDAL once, when the instance is created, and copied onto each new
        /// connection below. A later change to UtilitiesDAL.OracleConnectionString does not reach
        /// an instance that already exists.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.OracleConnectionString;

        /// <summary>
        /// Returns every row that CSR_USERS_Load_All yields through its ref cursor, with no filter
        /// and no error-message check. The reader comes back open, and the caller must close it to
        /// release the connection.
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
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_Load_All";
                // With ODP.NET, a RefCursor output parameter lets ExecuteReader return the
                // cursor's rows as the reader's result set.
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                UtilitiesDAL.ProcessConnection(_conConnection);
                // Parameters are matched to the procedure's arguments by name, so the order in
                // which they are added above does not matter. Only their names must match.
                _cmdCommand.BindByName = true;
                // CloseConnection ties the connection to the reader: the connection stays open
                // after return and closes when the caller closes the reader.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception e)
            {
                // Connection and command are released only when the connection is Open. A failure
                // before that point reaches the rethrow with only the reader check in between.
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
                // Rethrows a plain Exception with the same message and the original's
                // InnerException. The original exception object, its type and its stack trace are
                // not carried along, so callers can tell errors apart only by message.
                throw new System.Exception(e.Message, e.InnerException);
            }

        }

        /// <summary>
        /// Unlike the parameterless overload, this passes UserName as the P_USERS_LIST input to
        /// GET_USERS_BY_LIST and checks the procedure's error message after execution. P_ERROR_CODE
        /// is bound but not read here.
        /// </summary>
        public OracleDataReader LoadAll(string UserName)
        {
            try
            {
                string ErrorMsgVar = "";
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.GET_USERS_BY_LIST";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                // Output Varchar2 parameters need an explicit Size so the provider can allocate
                // room for the returned text. Every string output in this file uses 4000.
                _ERR_CODE.Size = 4000;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value =null;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERS_LIST", OracleDbType.Varchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = UserName;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                // Read after ExecuteReader because output values are filled in only once the
                // procedure has run.
                ErrorMsgVar = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                // An empty message and the literal text "null" both mean success. For example, ""
                // or "null" returns the reader, while any other text throws. The catch below then
                // closes the open connection and reader before rethrowing with that same message.
                if (!String.IsNullOrEmpty(ErrorMsgVar) && ErrorMsgVar != "null")
                {
                    throw new System.Exception(ErrorMsgVar);
                }
                return _dtrDataReader;
            }
            catch (Exception e)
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
                throw new System.Exception(e.Message, e.InnerException);
            }

        }
        /// <summary>
        /// Passes name as NVarchar2, Oracle's national (Unicode) character type, and returns the
        /// matching rows from the ref cursor. No error parameters are bound, so failures surface
        /// only as provider exceptions.
        /// </summary>
        public OracleDataReader Search_By_Name(string name)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_SEARCH_BY_NAME";

                _NAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
                _NAME.Direction = ParameterDirection.Input;
                _NAME.Value = name;
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }

            catch (Exception e)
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
                throw new System.Exception(e.Message, e.InnerException);
            }
        }
        /// <summary>
        /// Asks GENERATE_FORGOT_PASS_EMAILS to build a forgot-password message body from the user
        /// name, name, IP address and company id, then writes the P_STRING output into Body. Only
        /// Body is assigned; the other ref parameters are used as inputs and come back unchanged.
        /// The error outputs are not checked.
        /// </summary>
        public void LoadForgetBody(ref string username, ref string name, ref string IP_address, ref int Com_ID, ref string Body)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.GENERATE_FORGOT_PASS_EMAILS";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;

                _STRING = _cmdCommand.Parameters.Add("P_STRING", OracleDbType.Varchar2);
                _STRING.Direction = ParameterDirection.Output;
                _STRING.Value = null;
                _STRING.Size = 4000;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = username;

                _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                _NAME.Direction = ParameterDirection.Input;
                _NAME.Value = name;

                _IP_ADDRESS = _cmdCommand.Parameters.Add("P_IP_ADDRESS", OracleDbType.Varchar2);
                _IP_ADDRESS.Direction = ParameterDirection.Input;
                _IP_ADDRESS.Value = IP_address;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = Com_ID;


                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // ExecuteReader here only runs the procedure. The reader's rows are not used, and
                // the reader is closed right after Body is read.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                Body = _cmdCommand.Parameters["P_STRING"].Value.ToString();
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();
                // Closed explicitly because no reader is handed back to close the connection
                // through CloseConnection.
                _conConnection.Close();
                _conConnection.Dispose();

            }

            catch (Exception e)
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
                throw new System.Exception(e.Message, e.InnerException);
            }
        }

        /// <summary>
        /// Looks up the form path a user lands on for a given company, optionally narrowed by
        /// Smu_ID and APP_ID. The path comes back through Path_Page, and the method also returns an
        /// open reader that the caller must close to release the connection.
        /// </summary>
        public OracleDataReader load_Defualt_page(string UserName, int com_ID, ref string Path_Page, int? Smu_ID , int? APP_ID)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.GET_FORM_PATH";


                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;

                _PATH = _cmdCommand.Parameters.Add("P_FORM_PATH", OracleDbType.NVarchar2);
                _PATH.Direction = ParameterDirection.Output;
                _PATH.Value = null;
                _PATH.Size = 4000;

                _USER_DEFAULT_PAGE_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                _USER_DEFAULT_PAGE_SMU_ID.Direction = ParameterDirection.Input;
                // A null Smu_ID is sent as DBNull.Value so the procedure receives SQL NULL. For
                // example, Smu_ID = null binds NULL and Smu_ID = 7 binds 7. APP_ID below follows
                // the same rule.
                _USER_DEFAULT_PAGE_SMU_ID.Value = Smu_ID.HasValue ? Smu_ID : (object)DBNull.Value;

                _USER_DEFAULT_PAGE_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                _USER_DEFAULT_PAGE_APP_ID.Direction = ParameterDirection.Input;
                _USER_DEFAULT_PAGE_APP_ID.Value = APP_ID.HasValue ? APP_ID : (object)DBNull.Value;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = com_ID;

                _NAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
                _NAME.Direction = ParameterDirection.Input;
                _NAME.Value = UserName;

          
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                // Path_Page is assigned only on success. If execution throws, the caller's
                // variable keeps its previous value.
                Path_Page  = _cmdCommand.Parameters["P_FORM_PATH"].Value.ToString();
                return _dtrDataReader;

            }
            catch (Exception e)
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
                throw new System.Exception(e.Message, e.InnerException);
            }
        }

        /// <summary>
        /// Fills a DataSet from the LATEST_EXPIRED_USERS cursor, sending a null iCompanyID as SQL
        /// NULL. Unlike the reader methods, the rows are fully buffered, so the caller needs no
        /// open connection after return.
        /// </summary>
        public DataSet LoadLatestExpiryDate(int? iCompanyID)
        {
            try
            {
                DataSet objDataSet = new DataSet();
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();
                // The nested using blocks dispose the connection, command and adapter when control
                // leaves them, whether by return or by exception.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        using (_dataAdapter)
                        {
                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.LATEST_EXPIRED_USERS";

                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Value = null;
                            _ERR_CODE.Size = 4000;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Value = null;
                            _ERR_MSG.Size = 4000;

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = iCompanyID.HasValue ? iCompanyID : (object)DBNull.Value;

                            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                            _RefCursor.Direction = ParameterDirection.Output;
                            _RefCursor.Value = null;

                            UtilitiesDAL.ProcessConnection(_conConnection);
                            _cmdCommand.BindByName = true;
                            _dataAdapter.SelectCommand = _cmdCommand;
                            // Fill reads the ref cursor's rows into a new table named
                            // EXPIRY_DATE_USERS, and callers look the table up by that name.
                            _dataAdapter.Fill(objDataSet, "EXPIRY_DATE_USERS");
                            _conConnection.Close();
                            // The error output parameters are bound but never read, so a
                            // procedure-reported error reaches the caller only if the provider
                            // itself raises an exception.
                            return objDataSet;

                        }
                    }
                }

            }
            catch (Exception e)
            {
                // By the time this catch runs, the using blocks have already disposed the
                // connection, command and adapter on the way out.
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
                throw new System.Exception(e.Message, e.InnerException);
            }

        }
    }
}
