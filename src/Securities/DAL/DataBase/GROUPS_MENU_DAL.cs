/*
 * Reads and changes the records that link security groups to menus by calling Oracle stored
 * procedures through ODP.NET. Every public method follows one pattern: it builds a new connection
 * and command, adds named parameters and turns null optional values into DBNull, calls
 * UtilitiesDAL.ProcessConnection, and then runs the procedure. The procedure's results come back
 * in one of four ways: filled into a DataSet or DataTable from a REF CURSOR, copied from the first
 * row into ref arguments, read from output parameters, or handed back as an open reader. The
 * connection, command, reader, adapter and parameters are instance fields that every call
 * reassigns, so two calls running at once on one instance would overwrite each other's objects.
 * Most failures are rethrown as a new Exception whose message is the value returned by
 * LogLibrary.WriteErrorLog.
 */
using System;
using System.Data;
using System.Data.Common;

using Oracle.DataAccess.Client;

using OBRITIX.Framework.Common;



namespace Securities.DAL.DataBase
{
    /// <summary>
    /// Each method opens its own connection and closes it before returning, except LoadAll, which
    /// returns a reader whose connection stays open until the caller closes that reader.
    /// </summary>
    class GROUPS_MENU_DAL
    {

        #region "Field"



        /// <summary>
        /// Every parameter field holds the parameter most recently added to the current command;
        /// its value has no meaning once that call returns.
        /// </summary>
        private OracleParameter _USERNAME;



        private OracleParameter _MENU_TYPE;


        /// <summary>
        /// A method assigns a new connection here at its start, and the catch blocks close whatever
        /// this field holds at that moment.
        /// </summary>
        private OracleConnection _conConnection;

        /// <summary>
        /// Reassigned on every call, so parameters added in one call never carry over into the
        /// next.
        /// </summary>
        private OracleCommand _cmdCommand;

        /// <summary>
        /// Read once, when the instance is created; a later change to
        /// UtilitiesDAL.OracleConnectionString does not reach an instance that already exists.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.OracleConnectionString;


        /// <summary>
        /// Set by Load, LoadByGroup and LoadAll; the reader that LoadAll returns is the same object
        /// stored here.
        /// </summary>
        private OracleDataReader _dtrDataReader;

        private OracleDataAdapter _dataAdapter;

        /// <summary>
        /// Output REF CURSOR that the row-returning procedures fill; the adapter or reader takes
        /// its rows from this parameter.
        /// </summary>
        private OracleParameter _RefCursor;

        private OracleParameter _ID;

        private OracleParameter _CAM_TEMPLATE_ID;


        private OracleParameter _CSR_GRP_ID;

        private OracleParameter _CAM_SMU_ID;

        private OracleParameter _CAM_APP_ID;

        private OracleParameter _IS_AUTHORIZED_MENU;

        private OracleParameter _CRG_COM_ID;

        private OracleParameter _ERR_MSG;

        private OracleParameter _ERR_CODE;

        private OracleParameter _CREATED_BY;

        private OracleParameter _CREATION_DATE;



        /// <summary>
        /// Runs the search procedure with four optional filters and returns a new DataSet holding
        /// one table named "CSR_GROUPS_MENU", so callers must look the table up by that name. Each
        /// null argument is sent as DBNull; this code does not show how the procedure treats a null
        /// filter.
        /// </summary>
        public DataSet LoadBySearch(int? intAppID, int? intMenuID, int? intGroupID, int? CRG_COM_ID)
        {
            {
                _conConnection = new OracleConnection();

                _cmdCommand = new OracleCommand();



                try
                {
                    // The using blocks dispose the connection and the command on a normal return;
                    // the catch block still calls Close and Dispose for the failure path.
                    using (_conConnection)
                    {
                        using (_cmdCommand)
                        {

                            DataSet dstCSR_GROUPS_MENU = new DataSet();


                            _dataAdapter = new OracleDataAdapter();

                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;

                            _cmdCommand.CommandType = CommandType.StoredProcedure;

                            _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_GROUPS_MENU_BySearch";



                            // The parameters are added in a different order from the method's
                            // arguments; this works only because BindByName is set to true further
                            // down.
                            _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                            _CAM_SMU_ID.Direction = ParameterDirection.Input;
                            _CAM_SMU_ID.Value = intMenuID == null ? DBNull.Value : (object)intMenuID;

                            _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                            _CSR_GRP_ID.Direction = ParameterDirection.Input;
                            _CSR_GRP_ID.Value = intGroupID == null ? DBNull.Value : (object)intGroupID;

                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            _CAM_APP_ID.Value = intAppID == null ? DBNull.Value : (object)intAppID;


                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = CRG_COM_ID == null ? DBNull.Value : (object)CRG_COM_ID;


                            // An output parameter of type RefCursor, whose value is left null; the
                            // adapter's Fill reads the returned rows through it.
                            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                            _RefCursor.Direction = ParameterDirection.Output;
                            _RefCursor.Value = null;

                            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                            // ODP.NET binds by position unless BindByName is true, so without this
                            // line the values would be matched to the procedure's arguments by the
                            // order of the Add calls.
                            _cmdCommand.BindByName = true;

                            _dataAdapter.SelectCommand = _cmdCommand;
                            // Fill opens the connection if it is closed and then restores that
                            // state; the explicit Close that follows makes sure the connection is
                            // closed before the DataSet is returned.
                            _dataAdapter.Fill(dstCSR_GROUPS_MENU, "CSR_GROUPS_MENU");

                            _conConnection.Close();



                            return dstCSR_GROUPS_MENU;
                        }
                    }
                }
                catch (Exception ex)
                {
                    _conConnection.Close();
                    _cmdCommand.Dispose();

                    // The new exception gets the text returned by WriteErrorLog as its message and
                    // carries ex.InnerException as its inner exception, not ex itself.
                    throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);

                }


            }
        }


        /// <summary>
        /// Returns the menu rows for one user as a DataSet table named "CSR_GROUPS_MENU". The user
        /// name, menu type and application id are optional, while the company id is always sent as
        /// a value.
        /// </summary>
        public DataSet LoadUserMenu(string strUserName, int? iMenuType, int? iAppID, int COM_ID)
        {
            _conConnection = new OracleConnection();

            _cmdCommand = new OracleCommand();



            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    { 
                        DataSet dstCSR_GROUPS_MENU = new DataSet();


                        _dataAdapter = new OracleDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.GetUserMenu";



                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        // Both a null and an empty user name are sent as DBNull, so the procedure
                        // cannot tell them apart.
                        _USERNAME.Value = string.IsNullOrEmpty(strUserName) ? System.DBNull.Value : (object)strUserName;

                        _MENU_TYPE = _cmdCommand.Parameters.Add("P_MENU_TYPE", OracleDbType.Int32);
                        _MENU_TYPE.Direction = ParameterDirection.Input;
                        _MENU_TYPE.Value = iMenuType == null ? DBNull.Value : (object)iMenuType;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = iAppID == null ? DBNull.Value : (object)iAppID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // COM_ID is a non-nullable int, so this parameter always carries a number
                        // and never DBNull.
                        _CRG_COM_ID.Value = COM_ID;


                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dstCSR_GROUPS_MENU, "CSR_GROUPS_MENU");

                        _conConnection.Close();



                        return dstCSR_GROUPS_MENU;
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
        /// Runs DBP_LOAD_ACCESS_MENU2 and returns a bare DataTable instead of a named table in a
        /// DataSet. Group id and menu type are required; the menu id, application id and company id
        /// are optional.
        /// </summary>
        public DataTable LOAD_ACCESS_MENU
            (int? CAM_APP_ID, int? CAM_SMU_ID, int CSR_GRP_ID, int MENU_TYPE, int? CRG_COM_ID, string USERNAME)
        {
            _conConnection = new OracleConnection();

            _cmdCommand = new OracleCommand();



            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataTable dstCSR_GROUPS_MENU = new DataTable();
                        _dataAdapter = new OracleDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.DBP_LOAD_ACCESS_MENU2";


                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        // The user name is assigned as given, without the empty-to-DBNull mapping
                        // that LoadUserMenu uses.
                        _USERNAME.Value = USERNAME;

                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        // The HasValue form sends the same values as the "== null" form used in
                        // the methods above: null becomes DBNull and anything else is sent boxed.
                        _CAM_SMU_ID.Value = CAM_SMU_ID.HasValue ? CAM_SMU_ID.Value : (object)DBNull.Value;

                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = CSR_GRP_ID;

                        _MENU_TYPE = _cmdCommand.Parameters.Add("P_MENU_TYPE", OracleDbType.Int32);
                        _MENU_TYPE.Direction = ParameterDirection.Input;
                        _MENU_TYPE.Value = MENU_TYPE;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID.HasValue ? CAM_APP_ID.Value : (object)DBNull.Value;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID.Value : (object)DBNull.Value;


                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Fill(DataTable) gives the table the default name and columns taken from
                        // the cursor's result.
                        _dataAdapter.Fill(dstCSR_GROUPS_MENU);

                        _conConnection.Close();



                        return dstCSR_GROUPS_MENU;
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
        /// Runs DBP_LOAD_ACCESS_MENU, not the "2" procedure used by LOAD_ACCESS_MENU. Menu access
        /// is keyed by a template id here, where the other method uses a group id, and no user name
        /// or company id is sent.
        /// </summary>
        public DataTable LOAD_ACCESS_CLOUD_MENU
          (int? CAM_APP_ID, int? CAM_SMU_ID, int CAM_TEMPLATE_ID, int MENU_TYPE)
        {
            _conConnection = new OracleConnection();

            _cmdCommand = new OracleCommand();



            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataTable dstCSR_GROUPS_MENU = new DataTable();
                        _dataAdapter = new OracleDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.DBP_LOAD_ACCESS_MENU";



                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID.HasValue ? CAM_SMU_ID.Value : (object)DBNull.Value;

                        _CAM_TEMPLATE_ID = _cmdCommand.Parameters.Add("P_CAM_TEMPLATE_ID", OracleDbType.Int32);
                        _CAM_TEMPLATE_ID.Direction = ParameterDirection.Input;
                        // The template id is a required int and is always sent as a number.
                        _CAM_TEMPLATE_ID.Value = CAM_TEMPLATE_ID;

                        _MENU_TYPE = _cmdCommand.Parameters.Add("P_MENU_TYPE", OracleDbType.Int32);
                        _MENU_TYPE.Direction = ParameterDirection.Input;
                        _MENU_TYPE.Value = MENU_TYPE;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID.HasValue ? CAM_APP_ID.Value : (object)DBNull.Value;


                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dstCSR_GROUPS_MENU);

                        _conConnection.Close();



                        return dstCSR_GROUPS_MENU;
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
        /// Looks up a record by group, menu and application, and writes the first row it finds back
        /// into the ref arguments. The incoming ID and CRG_COM_ID are not sent to the procedure;
        /// they are only overwritten. When no row comes back, all five ref arguments keep the
        /// values the caller passed in.
        /// </summary>
        public void LoadByGroup(ref int ID, ref int CSR_GRP_ID, ref int CAM_SMU_ID, ref int CAM_APP_ID, ref int? CRG_COM_ID)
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

                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_GROUPS_MENU_LOAD_BY_GROUP";



                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", OracleDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = CSR_GRP_ID;

                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;


                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        // With CommandBehavior.CloseConnection, closing the reader also closes the
                        // connection.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        if (_dtrDataReader.HasRows)
                        {

                            // Only the first row is read; any further rows are ignored.
                            _dtrDataReader.Read();


                            // These four columns go to Convert.ToInt32 with no DBNull check, so a
                            // null in any of them makes the conversion throw, and the exception is
                            // rethrown through the catch block.
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            CSR_GRP_ID = Convert.ToInt32(_dtrDataReader["CSR_GRP_ID"]);
                            CAM_SMU_ID = Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]);
                            CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                            // A DBNull company id becomes a null int?; any other value is
                            // converted to int.
                            if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
                                CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            else
                                CRG_COM_ID = null;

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
        /// Deletes one record by id. Failures come back from the procedure in the P_ERROR_MSG
        /// output parameter, and this method turns that message into an exception. The company id,
        /// application id, creation date and creator are sent alongside the id.
        /// </summary>
        public void Delete(long ID, int? CRG_COM_ID, int CAM_APP_ID, DateTime Creation_Date, string Created_By)
        {
            // Holds the text of P_ERROR_MSG once the procedure has run.
            string Error;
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

                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_GROUPS_MENU_Delete";



                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        // ID is a long but the parameter is declared Int32, so the value is
                        // converted when the command runs.
                        _ID.Value = ID;


                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = (CRG_COM_ID == null) ? DBNull.Value : (object)CRG_COM_ID;


                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;


                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        // An output Varchar2 parameter needs a Size so the provider can set aside
                        // a buffer; 4000 lets a message of up to 4000 characters come back.
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = Creation_Date;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = Created_By;


                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();




                        // An Oracle null output is rendered as the text "null" by ToString, which
                        // is why the check below compares against that string. Any other text,
                        // even an empty string, is thrown as an error.
                        Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (Error != null)
                        {
                            if (Error != "null")
                            {
                                throw new Exception(Error.ToString());
                            }
                        }
                    }
                }
            }

            catch (Exception ex)
            {

                // This single catch wraps both driver errors and the procedure's own error
                // message. The message passes through WriteErrorLog, and no inner exception is
                // attached.
                throw new Exception(LogLibrary.WriteErrorLog(ex));

            }
            finally
            {
                // Runs on both success and failure; by this point the using block has already
                // disposed the connection on the normal path.
                _conConnection.Close();
            }
        }


        /// <summary>
        /// Inserts a record and returns the id that the procedure writes into P_ID. The ID argument
        /// goes only into the value of an output parameter before the call.
        /// </summary>
        public int Insert(int ID, int CSR_GRP_ID, int CAM_SMU_ID, int CAM_APP_ID, int? CRG_COM_ID, DateTime Creation_Date, string Created_By)
        {
            string Error;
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

                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_GROUPS_MENU_INSERT";



                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        // P_ID is declared Output, so the procedure supplies the new id and it is
                        // read back after ExecuteNonQuery.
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
                        _CRG_COM_ID.Value = (CRG_COM_ID == null) ? DBNull.Value : (object)CRG_COM_ID;


                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = Creation_Date;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = Created_By;


                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();


                        // The returned id is parsed from the parameter's text before the error
                        // message is checked. If the procedure sets an error, the method throws
                        // and this id is never returned.
                        int ID1 = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());


                        Error = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (Error != null)
                        {
                            if (Error != "null")
                            {
                                throw new Exception(Error.ToString());
                            }
                        }


                        // This point is reached only when P_ERROR_MSG came back as the text
                        // "null".
                        return ID1;


                    }
                }
            }

            catch (Exception ex)
            {

                throw new Exception(LogLibrary.WriteErrorLog(ex));

            }
            finally
            {
                _conConnection.Close();
            }
        }


        /// <summary>
        /// Loads a single record by its id, using the same first-row copy into ref arguments as
        /// LoadByGroup. Only ID is sent, and a missing row leaves every ref argument unchanged.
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

                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_GROUPS_MENU_Load";



                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;


                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        // Closing this reader below also closes the connection, because of
                        // CommandBehavior.CloseConnection.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        if (_dtrDataReader.HasRows)
                        {

                            _dtrDataReader.Read();


                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            CSR_GRP_ID = Convert.ToInt32(_dtrDataReader["CSR_GRP_ID"]);
                            CAM_SMU_ID = Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]);
                            CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                            // Company id is the only column checked for DBNull before conversion.
                            if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
                                CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            else
                                CRG_COM_ID = null;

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
        /// Returns an open OracleDataReader over all records for one company. The connection stays
        /// open after this method returns and closes only when the caller closes the reader,
        /// because of CommandBehavior.CloseConnection.
        /// </summary>
        public OracleDataReader LoadAll(int COM_ID)
        {
            try
            {
                // These objects are created outside any using block, since the reader has to
                // outlive this method.
                _conConnection = new OracleConnection();

                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;

                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;

                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_GROUPS_MENU_Load_All";



                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                // ExecuteReader runs on the line after ProcessConnection, so the connection must
                // be open once ProcessConnection returns.
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);


                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Cleanup of the connection and command happens only when the connection is open
                // at the time of the failure.
                if (_conConnection.State == System.Data.ConnectionState.Open)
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

                // Unlike the other methods, this one rethrows with the original message and does
                // not call WriteErrorLog.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Updates a record's group, menu, application and company by id. The procedure has no
        /// error output parameters, so a failure shows up only as an exception from
        /// ExecuteNonQuery.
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

                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_GROUPS_MENU_Update";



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
                        _CRG_COM_ID.Value = (CRG_COM_ID == null) ? DBNull.Value : (object)CRG_COM_ID;


                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();




                        // Closed explicitly before the using block disposes it.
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
        /// Asks IS_AUTHORIZED_MENU whether a user may open a menu in an application and company,
        /// and turns the numeric output parameter into a bool.
        /// </summary>
        public bool CheckUserMenuPrivilege(int CAM_SMU_ID, int? CRG_COM_ID, int CAM_APP_ID, string Username)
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

                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.IS_AUTHORIZED_MENU";


                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // The nullable company id is assigned directly, without the DBNull mapping
                        // the other methods use.
                        _CRG_COM_ID.Value = CRG_COM_ID;
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = Username;



                        // An Int32 output parameter; its value is read back as text after the call
                        // so that both an Oracle null and a number can be handled.
                        _IS_AUTHORIZED_MENU = _cmdCommand.Parameters.Add("P_IS_AUTHORIZED_MENU", OracleDbType.Int32);
                        _IS_AUTHORIZED_MENU.Direction = ParameterDirection.Output;
                        _IS_AUTHORIZED_MENU.Value = null;
                        _IS_AUTHORIZED_MENU.Size = 4000;
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();

                        // Any text other than "0", "null" or empty counts as authorized. For
                        // example, "1" and "2" both give true, while "0" and a null give false.
                        string authorizedText = Convert.ToString(_cmdCommand.Parameters["P_IS_AUTHORIZED_MENU"].Value);
                        int isAuthrized = (authorizedText != "0" && authorizedText != "null" && authorizedText != "") ? 1 : 0;


                        _conConnection.Close();
                        // The connection is disposed here, before the using block ends, so the
                        // return value is computed from text read earlier.
                        _conConnection.Dispose();

                        return isAuthrized != 0 ? true : false;


                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are rethrown through WriteErrorLog, in the same way as the load
                // methods.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);


            }
        }




        #endregion

    }

}
