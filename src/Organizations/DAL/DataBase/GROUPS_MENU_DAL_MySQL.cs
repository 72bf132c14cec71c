/*
 * Runs MySQL stored procedures that search, load, insert, update and delete group-menu rows, and
 * that check whether a user may open a menu. Every method creates a fresh connection and command
 * in the shared instance fields, binds named parameters, calls UtilitiesDAL.ProcessConnection, and
 * then runs the command through a data adapter, a data reader or ExecuteNonQuery. Search methods
 * return a DataSet or DataTable, the single-row loads copy columns back into ref arguments, and
 * LoadAll hands its open reader to the caller. Insert and Delete treat any error-message output
 * other than the literal "null" as a failure. Failures are logged through LogLibrary.WriteErrorLog
 * and rethrown as plain Exception, except in LoadAll, which rethrows without logging.
 */
#pragma warning disable 108

using System;
using System.Data;
using MySql.Data.MySqlClient;
using OBRITIX.Framework.Common;
using JalvoTro.DAL;


namespace Organizations.DAL.DataBase
{
    public class GROUPS_MENU_DAL_MySQL
    {
        /// <summary>
        /// Read once, when the instance is constructed, from UtilitiesDAL.MySQLConnectionString. If
        /// that value changes later, an existing instance keeps using the string it captured.
        /// </summary>
        private readonly String _ConnectionString = UtilitiesDAL.MySQLConnectionString;

        /// <summary>
        /// The parameter fields hold only the parameter objects created by whichever method ran
        /// last. Output values are read back by name from _cmdCommand.Parameters, not through these
        /// fields, so nothing depends on their values between calls.
        /// </summary>
        private MySqlParameter _USERNAME;
        private MySqlParameter _MENU_TYPE;

        /// <summary>
        /// Every method replaces these objects on entry, so they always belong to the most recent
        /// call. Two calls running at the same time on one instance would each overwrite the
        /// other's connection, command and reader.
        /// </summary>
        private MySqlConnection _conConnection;
        private MySqlCommand _cmdCommand;
        private MySqlDataReader _dtrDataReader;
        private MySqlDataAdapter _dataAdapter;
        private MySqlParameter _RefCursor;
        private MySqlParameter _ID;
        private MySqlParameter _CAM_TEMPLATE_ID;
        private MySqlParameter _CSR_GRP_ID;
        private MySqlParameter _CAM_SMU_ID;
        private MySqlParameter _CAM_APP_ID;
        private MySqlParameter _IS_AUTHORIZED_MENU;
        private MySqlParameter _CRG_COM_ID;
        private MySqlParameter _ERR_MSG;
        private MySqlParameter _ERR_CODE;
        private MySqlParameter _CREATED_BY;
        private MySqlParameter _CREATION_DATE;

        /// <summary>
        /// Runs the BySearch procedure with four optional filters and returns a DataSet holding one
        /// table named "CSR_GROUPS_MENU". Any filter left null is sent as SQL NULL. For example,
        /// LoadBySearch(3, null, 7, null) sends P_CAM_APP_ID=3, P_CAM_SMU_ID=NULL, P_CSR_GRP_ID=7
        /// and P_CRG_COM_ID=NULL, and the procedure's filtering decides what those NULLs match.
        /// </summary>
        public DataSet LoadBySearch(int? intAppID, int? intMenuID, int? intGroupID, int? CRG_COM_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                // The using statements capture the objects just created in the fields. On a return
                // or a throw, both are disposed as control leaves, before the catch block below
                // runs.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {

                        DataSet dsCSR_GROUPS_MENU = new DataSet();

                        // The adapter opens no connection of its own. It runs _cmdCommand through
                        // SelectCommand, which is set just before Fill.
                        _dataAdapter = new MySqlDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_GROUPS_MENU_BySearch";

                        // CAM_SMU_ID Parameter
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        // The cast to object lets the conditional expression pick between a boxed
                        // int and DBNull.Value. A null filter therefore reaches the procedure as
                        // SQL NULL rather than as 0.
                        _CAM_SMU_ID.Value = (intMenuID != null ? intMenuID : (object)System.DBNull.Value);

                        // CSR_GRP_ID Parameter
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = (intGroupID != null ? intGroupID : (object)System.DBNull.Value);

                        // CAM_APP_ID Parameter
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = (intAppID != null ? intAppID : (object)System.DBNull.Value);

                        // CRG_COM_ID Parameter
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = (CRG_COM_ID != null ? CRG_COM_ID : (object)System.DBNull.Value);

                        // Called after every parameter is attached and before the adapter
                        // executes. Each method in this class makes this call at the same point.
                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // Get Dataset
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Callers find the result through the table name "CSR_GROUPS_MENU".
                        // Renaming it here breaks any code that looks the table up by that string.
                        _dataAdapter.Fill(dsCSR_GROUPS_MENU, "CSR_GROUPS_MENU");
                        // The connection is closed before the return. The enclosing using blocks
                        // then dispose the connection and the command on the way out.
                        _conConnection.Close();

                        return dsCSR_GROUPS_MENU;
                    }
                }
            }

            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The new exception takes its message from whatever LogLibrary.WriteErrorLog
                // returns for ex. It carries ex.InnerException as its inner exception, not ex, so
                // callers see a plain Exception whose inner exception is the original's inner one.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Returns the menu rows for one user from the GetUserMenu procedure, in a table named
        /// "CSR_GROUPS_MENU". COM_ID cannot be null, so a company id is always sent, while the user
        /// name, menu type and application id may each go as NULL.
        /// </summary>
        public DataSet LoadUserMenu(string strUserName, int? iMenuType, int? iAppID, int COM_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {

                        DataSet dsCSR_GROUPS_MENU = new DataSet();

                        _dataAdapter = new MySqlDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_GetUserMenu";

                        // USERNAME Parameter
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        // A null user name and an empty one are treated alike: both reach the
                        // procedure as SQL NULL.
                        _USERNAME.Value = String.IsNullOrEmpty(strUserName) ? (object)System.DBNull.Value : strUserName;

                        // MENU_TYPE Parameter
                        _MENU_TYPE = _cmdCommand.Parameters.Add("P_MENU_TYPE", MySqlDbType.Int32);
                        _MENU_TYPE.Direction = ParameterDirection.Input;
                        _MENU_TYPE.Value = (iMenuType != null ? iMenuType : (object)System.DBNull.Value);

                        // CAM_APP_ID Parameter
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = (iAppID != null ? iAppID : (object)System.DBNull.Value);

                        // CRG_COM_ID Parameter
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // COM_ID is a non-nullable int and is sent unchanged. A caller without a
                        // company id has to pass some integer, and 0 reaches the procedure as 0,
                        // not as NULL.
                        _CRG_COM_ID.Value = COM_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // Get Dataset
                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dsCSR_GROUPS_MENU, "CSR_GROUPS_MENU");
                        _conConnection.Close();

                        return dsCSR_GROUPS_MENU;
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
        /// Calls the LOAD_ACCESS_MENU2 procedure and returns the rows as an unnamed DataTable. The
        /// group id and menu type are required ints. The application id, menu id and company id are
        /// optional and go as NULL when absent.
        /// </summary>
        public DataTable LOAD_ACCESS_MENU(int? CAM_APP_ID, int? CAM_SMU_ID, int CSR_GRP_ID, int MENU_TYPE, int? CRG_COM_ID, string USERNAME)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        System.Data.DataTable SETUP_TABLES = new System.Data.DataTable();

                        _dataAdapter = new MySqlDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_DBP_LOAD_ACCESS_MENU2";


                        // USERNAME Parameter
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        // The user name is bound exactly as given. Unlike LoadUserMenu, this
                        // method does not map an empty string to NULL.
                        _USERNAME.Value = USERNAME;

                        // CAM_SMU_ID Parameter
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        // The null check comes first, so .Value is read only when the nullable
                        // actually holds a number.
                        _CAM_SMU_ID.Value = (CAM_SMU_ID == null) ? (object)System.DBNull.Value : CAM_SMU_ID.Value;

                        // CSR_GRP_ID Parameter
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = CSR_GRP_ID;

                        // MENU_TYPE Parameter
                        _MENU_TYPE = _cmdCommand.Parameters.Add("P_MENU_TYPE", MySqlDbType.Int32);
                        _MENU_TYPE.Direction = ParameterDirection.Input;
                        _MENU_TYPE.Value = MENU_TYPE;

                        // CAM_APP_ID Parameter
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = (CAM_APP_ID == null) ? (object)System.DBNull.Value : CAM_APP_ID.Value;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = (CRG_COM_ID == null) ? (object)System.DBNull.Value : CRG_COM_ID.Value;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Fill(DataTable) loads the first result set straight into SETUP_TABLES
                        // without naming it, unlike the DataSet overload used above.
                        _dataAdapter.Fill(SETUP_TABLES);
                        _conConnection.Close();

                        return SETUP_TABLES;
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
        /// Same flow as LOAD_ACCESS_MENU, but it calls the LOAD_ACCESS_MENU procedure (without the
        /// 2) and sends a template id in place of the group id. No user name or company id is sent.
        /// </summary>
        public DataTable LOAD_ACCESS_CLOUD_MENU(int? CAM_APP_ID, int? CAM_SMU_ID, int CAM_TEMPLATE_ID, int MENU_TYPE)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        System.Data.DataTable SETUP_TABLES = new System.Data.DataTable();

                        _dataAdapter = new MySqlDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_DBP_LOAD_ACCESS_MENU";

                        // CAM_SMU_ID Parameter
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = (CAM_SMU_ID == null) ? (object)System.DBNull.Value : CAM_SMU_ID.Value;

                        // CAM_TEMPLATE_ID Parameter
                        _CAM_TEMPLATE_ID = _cmdCommand.Parameters.Add("P_CAM_TEMPLATE_ID", MySqlDbType.Int32);
                        _CAM_TEMPLATE_ID.Direction = ParameterDirection.Input;
                        // CAM_TEMPLATE_ID and MENU_TYPE are plain ints and are always sent as
                        // numbers, never as NULL.
                        _CAM_TEMPLATE_ID.Value = CAM_TEMPLATE_ID;

                        // MENU_TYPE Parameter
                        _MENU_TYPE = _cmdCommand.Parameters.Add("P_MENU_TYPE", MySqlDbType.Int32);
                        _MENU_TYPE.Direction = ParameterDirection.Input;
                        _MENU_TYPE.Value = MENU_TYPE;

                        // CAM_APP_ID Parameter
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = (CAM_APP_ID == null) ? (object)System.DBNull.Value : CAM_APP_ID.Value;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(SETUP_TABLES);
                        _conConnection.Close();

                        return SETUP_TABLES;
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
        /// Looks up one row by group, menu and application id, then writes that row's five columns
        /// back through the ref arguments. CRG_COM_ID is only written, never sent. If the procedure
        /// returns no rows, every ref argument keeps the value the caller passed in.
        /// </summary>
        public void LoadByGroup(ref int ID, ref int CSR_GRP_ID, ref int CAM_SMU_ID, ref int CAM_APP_ID, ref int? CRG_COM_ID)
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
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_GROUPS_MENU_LOAD_BY_GROUP";

                        // CSR_GRP_ID Parameter
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = CSR_GRP_ID;

                        // CAM_SMU_ID Parameter
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;

                        // CAM_APP_ID Parameter
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // Execute DataReader
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        // Read one row
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            // Convert.ToInt32 on a DBNull column throws InvalidCastException. A
                            // NULL in any of these four columns would therefore end up in the
                            // catch block and be rethrown as a logged Exception.
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            CSR_GRP_ID = Convert.ToInt32(_dtrDataReader["CSR_GRP_ID"]);
                            CAM_SMU_ID = Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]);
                            CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);

                            // The column is tested against DBNull.Value before conversion because
                            // Convert.ToInt32(DBNull.Value) would throw. This makes a missing
                            // company id come back as a null int?.
                            if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value) CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            else CRG_COM_ID = null;
                        }


                        // Close dataReader, data Connection and dispose the dataReader and the connection			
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
                // Same wrapping as the other catch blocks: the logged message plus
                // ex.InnerException.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Deletes one row by ID through the Delete procedure and fails when the procedure reports
        /// an error message. The creation date and creator are passed through as plain inputs, and
        /// nothing is returned on success.
        /// </summary>
        public void Delete(long ID, int? CRG_COM_ID, int CAM_APP_ID, DateTime Creation_Date, string Created_By)
        {
            string strError = null;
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
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_GROUPS_MENU_Delete";

                        // ID Parameter
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        // ID is a long but is bound to an Int32 parameter. The value is handed to
                        // the driver as it is.
                        _ID.Value = ID;

                        // CRG_COM_ID Parameter
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = (CRG_COM_ID != null ? CRG_COM_ID : (object)System.DBNull.Value);

                        // CAM_APP_ID Parameter
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        // ERROR_CODE Parameter
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        // Output parameter. Its value is filled in by the procedure and ignored by
                        // this method, which only inspects P_ERROR_MSG.
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;

                        // ERROR_MSG Parameter
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;


                        // CREATION_DATE Parameter
                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySqlDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = Creation_Date;

                        // CREATED_BY Parameter
                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarChar);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = Created_By;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();


                        // The message is read by name from the command's collection after
                        // execution. Success is recognized only when it reads exactly "null". Any
                        // other text, including an empty string, is thrown as an exception
                        // carrying that text.
                        strError = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (strError != null && strError != "null")
                        {
                            // This throw happens inside the try, so it is caught by the catch
                            // below. The text is logged, and the caller receives a new Exception
                            // whose message is the logger's return value.
                            throw (new Exception(strError.ToString()));
                        }
                    }
                }
            }



            catch (Exception ex)
            {

                // Unlike the reader methods, no inner exception is attached here. The caller gets
                // only the message that LogLibrary.WriteErrorLog produced.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
            }

            finally
            {
                // Runs on success and on failure. By this point the using block has already
                // disposed the connection, so this Close comes after disposal.
                _conConnection.Close();
            }
        }

        /// <summary>
        /// Inserts a row through the INSERT procedure and returns the key the procedure writes into
        /// P_ID. For example, if the procedure sets P_ID to 15 and P_ERROR_MSG to "null", Insert
        /// returns 15. If it sets P_ERROR_MSG to any other text, that text is thrown and logged,
        /// and nothing is returned.
        /// </summary>
        public int Insert(int ID, int CSR_GRP_ID, int CAM_SMU_ID, int CAM_APP_ID, int? CRG_COM_ID, DateTime Creation_Date, string Created_By)
        {
            string strError = null;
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
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_GROUPS_MENU_INSERT";

                        // ID Parameter
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        // P_ID is output-only. The ID argument is never bound to it, and the 0 set
                        // here is only a starting value.
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = 0;

                        // CSR_GRP_ID Parameter
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = CSR_GRP_ID;


                        // CAM_SMU_ID Parameter
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;

                        // CAM_APP_ID Parameter
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        // CRG_COM_ID Parameter
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // A null company id is stored as SQL NULL, matching how LoadByGroup and
                        // Load turn a NULL column back into null.
                        _CRG_COM_ID.Value = CRG_COM_ID != null ? CRG_COM_ID : (object)System.DBNull.Value;

                        // ERROR_CODE Parameter
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;

                        // ERROR_MSG Parameter
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;

                        // CREATION_DATE Parameter
                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySqlDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = Creation_Date;

                        // CREATED_BY Parameter
                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarChar);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = Created_By;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();

                        // P_ID is converted through its string form before the error message is
                        // checked. A value that is not numeric text would fail conversion here,
                        // before the error text is examined.
                        int Po_Id = System.Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        strError = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (strError != null && strError != "null")
                        {
                            throw (new Exception(strError.ToString()));
                        }

                        // Reached only when the error message was exactly "null". The finally
                        // block then closes the connection after the return value has been
                        // computed.
                        return Po_Id;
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
        /// Loads one row by its ID and copies its columns into the ref arguments. Only ID is sent.
        /// If no row matches, all five arguments keep the caller's values, and ID comes back
        /// unchanged rather than zeroed.
        /// </summary>
        public void Load(ref int ID, ref int CSR_GRP_ID, ref int CAM_SMU_ID, ref int CAM_APP_ID, ref int? CRG_COM_ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_GROUPS_MENU_Load";

                        // ID Parameter
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // Execute DataReader
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        // Read one row
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            CSR_GRP_ID = Convert.ToInt32(_dtrDataReader["CSR_GRP_ID"]);
                            CAM_SMU_ID = Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]);
                            CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);

                            // Same DBNull guard as in LoadByGroup, so a stored NULL company id
                            // becomes a null int? rather than a conversion error.
                            if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value) CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            else CRG_COM_ID = null;
                        }


                        // Close dataReader, data Connection and dispose the dataReader and the connection			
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
        /// Returns an open reader over every row for one company id. The reader is opened with
        /// CloseConnection, so the caller owns it and must close it to release the connection.
        /// There is no using block here, because disposing the connection before returning would
        /// leave the reader unusable.
        /// </summary>
        public MySqlDataReader LoadAll(int COM_ID)
        {

            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_GROUPS_MENU_Load_All";

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                UtilitiesDAL.ProcessConnection(_conConnection);

                // Execute DataReader
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // The same reader is also kept in _dtrDataReader. A later call on this instance
                // replaces the field but does not close the reader the caller is still holding.
                return _dtrDataReader;

            }



            catch (Exception ex)
            {
                // Cleanup of the connection and command runs only if the connection reached the
                // Open state. A failure before opening skips straight to the reader check.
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
                // Unlike the other methods, this rethrow does not go through LogLibrary. It keeps
                // the original message text and carries the original's inner exception.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Overwrites the group, menu, application and company ids of the row with the given ID. No
        /// error parameters are bound, and the affected-row count that ExecuteNonQuery returns is
        /// not read, so the caller learns nothing about whether a row matched.
        /// </summary>
        public void Update(int ID, int CSR_GRP_ID, int CAM_SMU_ID, int CAM_APP_ID, int? CRG_COM_ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_GROUPS_MENU_Update";

                        // ID Parameter
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        // CSR_GRP_ID Parameter
                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = CSR_GRP_ID;

                        // CAM_SMU_ID Parameter
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;

                        // CAM_APP_ID Parameter
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        // CRG_COM_ID Parameter
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // A null company id is written as SQL NULL, which clears any value the row
                        // held before.
                        _CRG_COM_ID.Value = CRG_COM_ID != null ? CRG_COM_ID : (object)System.DBNull.Value;


                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // Execute Query
                        _cmdCommand.ExecuteNonQuery();

                        // Close Connection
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
        /// Asks the IS_AUTHORIZED_MENU procedure whether a user may use a menu in an application
        /// and company. The procedure's numeric answer is turned into a bool. Errors raised by the
        /// driver or the procedure are logged and rethrown. The error-code and error-message
        /// outputs are bound but never read here.
        /// </summary>
        public Boolean CheckUserMenuPrivilege(int CAM_SMU_ID, int? CRG_COM_ID, int CAM_APP_ID, String Username)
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
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_IS_AUTHORIZED_MENU";



                        // ERROR_CODE Parameter
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        // Size gives the driver a maximum length of 4000 for the text this output
                        // parameter can return.
                        _ERR_CODE.Size = 4000;
                        // ERROR_MSG Parameter
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        // CRG_COM_ID Parameter
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // The nullable is assigned as-is rather than mapped to DBNull.Value as in
                        // the other methods. A null company id goes to the driver as a null
                        // reference.
                        _CRG_COM_ID.Value = CRG_COM_ID;


                        // CAM_SMU_ID Parameter
                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", MySqlDbType.Int32);
                        _CAM_SMU_ID.Direction = ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;

                        // CAM_APP_ID Parameter
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        // USERNAME Parameter
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = Username;

                        // IS_AUTHORIZED_MENU Parameter
                        _IS_AUTHORIZED_MENU = _cmdCommand.Parameters.Add("P_IS_AUTHORIZED_MENU", MySqlDbType.Int32);
                        _IS_AUTHORIZED_MENU.Direction = ParameterDirection.Output;
                        _IS_AUTHORIZED_MENU.Value = null;
                        // The result is read back by name after ExecuteNonQuery rather than
                        // through this field.
                        _IS_AUTHORIZED_MENU.Size = 4000;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();

                        // Any value other than "0", "null" or empty counts as authorized. A NULL
                        // output, which ToString renders as an empty string, denies access as an
                        // explicit 0 does.
                        string authorizedText = Convert.ToString(_cmdCommand.Parameters["P_IS_AUTHORIZED_MENU"].Value);
                        Int32 result = (authorizedText != "0" && authorizedText != "null" && authorizedText != "") ? 1 : 0;

                        // The connection is closed and disposed before the bool is returned. The
                        // using blocks dispose it again on exit.
                        _conConnection.Close();
                        _conConnection.Dispose();

                        // Equivalent to testing result != 0. With this mapping, true means the
                        // procedure returned something other than "0", "null" or empty.
                        return result == 0 ? false : true;

                    }
                }
            }

            catch (Exception ex)
            {
                // If the driver or the procedure fails, the boolean is never produced, and the
                // caller gets an exception instead of false.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

    }
}
