/*
 * Moves menu rows between the application and SQL Server by calling stored procedures, one per
 * public method. Every method follows the same path: build a new connection from the shared
 * connection string, build a stored-procedure command, add typed input parameters (turning absent
 * values into DBNull), open, execute, close. Results come back in one of four ways: a filled
 * DataSet or DataTable, an integer read from an @COUNT output parameter, values copied into ref or
 * out arguments from the first row, or an open SqlDataReader. The connection, command, adapter,
 * reader and parameter fields are shared by every method and replaced on each call, so one
 * instance must not run two calls at once.
 */
namespace Modules.DAL.DataBase
{
    using System;
    using System.Data;
    using System.Data.SqlClient;

    /// <summary>
    /// data transfer to, and from, the 'CAM_SYSTEMS_MENUS' and the database.
    /// </summary>
    internal class SYSTEMS_MENUS_DAL_SQL
    {
        /// <summary>
        /// Read once when the instance is created, so a later change to
        /// UtilitiesDAL.SQLConnectionString does not reach an instance that already exists.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.SQLConnectionString;

        //Start Declaration;
        private SqlParameter _Lang_ID;
        /// <summary>
        /// These parameter fields only keep a handle to the parameter most recently added under
        /// that name. No method reads them back after its own call ends, so their values between
        /// calls mean nothing.
        /// </summary>
        private SqlParameter _APP_SMU_ID;
        private SqlParameter _SYS_SMU_ID;
        private SqlParameter _MOD_SMU_ID;
        private SqlParameter _PAGE_SMU_ID;
        private SqlParameter _CTRL_SMU_ID;
        private SqlParameter _USERNAME;

        /// <summary>
        /// Shared by every method and replaced at the start of each call. Whichever call ran last
        /// owns the live connection, command, reader and adapter.
        /// </summary>
        private SqlConnection _conConnection;
        private SqlCommand _cmdCommand;
        /// <summary>
        /// Set only by Load_APP_MENU, GetMaxMenuOrder, Load and LoadAll. Those commands run with
        /// CommandBehavior.CloseConnection, so closing this reader also closes _conConnection.
        /// </summary>
        private SqlDataReader _dtrDataReader;
        /// <summary>
        /// Given a fresh SelectCommand before each Fill. It never keeps a command from one call to
        /// the next.
        /// </summary>
        private SqlDataAdapter _dataAdapter;
        private SqlParameter _ID;
        private SqlParameter _NAME;
        private SqlParameter _NAME2;
        private SqlParameter _MENU_ORDER;
        private SqlParameter _MENU_TYPE;
        private SqlParameter _URL;
        private SqlParameter _CAM_SMU_ID;
        private SqlParameter _CAM_APP_ID;
        private SqlParameter _CAM_SYS_CODE;
        private SqlParameter _CAM_MOD_CODE;
        private SqlParameter _CAM_FRM_CODE;
        private SqlParameter _CAM_FRM_CL_ID;
        private SqlParameter _HELP_PAGE_URL;
        private SqlParameter _CRG_COM_ID;
        //End Declaration;

        public DataSet GetMenus(int iMenuType, int? iAppID, String strSystemCode, String ModuleCode, String strFromCode, int? ParentID, int? CRG_COM_ID)
        {
            // Search with optional filters. Nullable ints with no value, and strings that are null
            // or empty, are all sent as DBNull. For example, strSystemCode "" and ParentID null
            // reach the procedure as NULL for @CAM_SYS_CODE and @CAM_SMU_ID.
            DataSet dsMenus = new DataSet();

            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "CAM_SYSTEMS_MENUS_BY_Seacrh";

            // @MENU_TYPE is the only filter that is always sent with a concrete value. The other
            // six can each be NULL.
            _MENU_TYPE = _cmdCommand.Parameters.Add("@MENU_TYPE", SqlDbType.Int);
            _MENU_TYPE.Direction = ParameterDirection.Input;
            _MENU_TYPE.Value = iMenuType;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = iAppID.HasValue ? iAppID : (object)DBNull.Value;

            _CAM_SYS_CODE = _cmdCommand.Parameters.Add("@CAM_SYS_CODE", SqlDbType.NVarChar);
            _CAM_SYS_CODE.Direction = ParameterDirection.Input;
            _CAM_SYS_CODE.Value = string.IsNullOrEmpty(strSystemCode) ? (object)DBNull.Value : strSystemCode;

            _CAM_MOD_CODE = _cmdCommand.Parameters.Add("@CAM_MOD_CODE", SqlDbType.NVarChar);
            _CAM_MOD_CODE.Direction = ParameterDirection.Input;
            _CAM_MOD_CODE.Value = string.IsNullOrEmpty(ModuleCode) ? (object)DBNull.Value : ModuleCode;

            _CAM_FRM_CODE = _cmdCommand.Parameters.Add("@CAM_FRM_CODE", SqlDbType.NVarChar);
            _CAM_FRM_CODE.Direction = ParameterDirection.Input;
            _CAM_FRM_CODE.Value = string.IsNullOrEmpty(strFromCode) ? (object)DBNull.Value : strFromCode;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID : (object)DBNull.Value;

            _CAM_SMU_ID = _cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
            _CAM_SMU_ID.Direction = ParameterDirection.Input;
            // ParentID is sent under the name @CAM_SMU_ID. This is the same parameter name that
            // other methods use for a menu's parent.
            _CAM_SMU_ID.Value = ParentID.HasValue ? ParentID : (object)DBNull.Value;

            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            // The table name passed to Fill names the first result table "CAM_SYSTEMS_MENUS". Any
            // further result sets become "CAM_SYSTEMS_MENUS1", "CAM_SYSTEMS_MENUS2" and so on, so
            // callers can look the table up by that name.
            _dataAdapter.Fill(dsMenus, "CAM_SYSTEMS_MENUS");
            _conConnection.Close();

            return dsMenus;
        }

        /// <summary>
        /// Deletes menu ID, within application CAM_APP_ID, through the procedure
        /// CAM_SYSTEMS_MENUS_DELETE_SUBLEVEL. Returns String.Empty on success. If the database
        /// refuses because of a foreign key, it returns a message key instead of throwing. Any
        /// other SqlException leaves the method.
        /// </summary>
        public string Delete(int ID, int CAM_APP_ID)
        {
            // Stays empty unless the foreign-key branch below sets it, so an empty result means
            // the delete went through.
            string toReturn = String.Empty;
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;

                _cmdCommand.CommandText = "CAM_SYSTEMS_MENUS_DELETE_SUBLEVEL";

                _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = ID;

                _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = CAM_APP_ID;

                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
                _conConnection.Close();
            }
            catch (SqlException Ex)
            {
                // Only the error number configured as UtilitiesDAL.ForeignKeyErrorNumber becomes a
                // return value. Other SqlExceptions, and exceptions of other types, are not caught
                // here.
                if (Ex.Number == JalvoTro.DAL.UtilitiesDAL.ForeignKeyErrorNumber)
                {
                    // An enum's ToString gives its member name, so the result is
                    // "ErrMsgCannotDeleteFromTable" followed by "CAM_SYSTEMS_MENUS", that is
                    // "ErrMsgCannotDeleteFromTableCAM_SYSTEMS_MENUS". Callers compare it as a key.
                    toReturn = "ErrMsgCannotDeleteFromTable" + JalvoTro.DAL.UtilitiesDAL.TableName.CAM_SYSTEMS_MENUS.ToString();
                }
                else
                {
                    throw Ex;
                }
            }
            finally
            {
                // Runs on success, on the foreign-key case and on rethrow. Close on a connection
                // that is already closed does nothing, so closing it a second time after the try
                // block is harmless.
                if (_conConnection != null)
                {
                    _conConnection.Close();
                }
            }

            return toReturn;
        }

        /// <summary>
        /// Loads the main menu for one user and application through DBP_LOAD_MENU. All result sets
        /// go into one DataSet.
        /// </summary>
        public DataSet LoadMainMenu(int iMenuType, int iCAM_APP_ID, String sCAM_SYS_CODE, String sCAM_MOD_CODE, int? ParentID, String sUserName)
        {
            DataSet dsMenus = new DataSet();

            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "DBP_LOAD_MENU";

            _MENU_TYPE = _cmdCommand.Parameters.Add("@MENU_TYPE", SqlDbType.Int);
            _MENU_TYPE.Direction = ParameterDirection.Input;
            _MENU_TYPE.Value = iMenuType;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = iCAM_APP_ID;

            _CAM_SMU_ID = _cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
            _CAM_SMU_ID.Direction = ParameterDirection.Input;
            // A parent of null sends NULL for @CAM_SMU_ID, so the procedure sees no parent filter.
            _CAM_SMU_ID.Value = ParentID.HasValue ? ParentID : (object)DBNull.Value;

            _CAM_SYS_CODE = _cmdCommand.Parameters.Add("@CAM_SYS_CODE", SqlDbType.NVarChar);
            _CAM_SYS_CODE.Direction = ParameterDirection.Input;
            // The system code is assigned as given, without the DBNull mapping used for the module
            // code below. A null here means the parameter value is a CLR null rather than DBNull,
            // and an empty string is sent as an empty string.
            _CAM_SYS_CODE.Value = sCAM_SYS_CODE;

            _CAM_MOD_CODE = _cmdCommand.Parameters.Add("@CAM_MOD_CODE", SqlDbType.NVarChar);
            _CAM_MOD_CODE.Direction = ParameterDirection.Input;
            // An empty module code is treated the same as a null one and sent as DBNull.
            _CAM_MOD_CODE.Value = string.IsNullOrEmpty(sCAM_MOD_CODE) ? (object)DBNull.Value : sCAM_MOD_CODE;

            _USERNAME = _cmdCommand.Parameters.Add("@USERSNAME", SqlDbType.NVarChar);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = sUserName;

            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            // No table name is given, so the result tables take the default names "Table",
            // "Table1" and so on, in the order the procedure returns them.
            _dataAdapter.Fill(dsMenus);
            _conConnection.Close();

            return dsMenus;
        }

        /// <summary>
        /// Runs DBP_LOAD_APPLICATION_MENU with no parameters at all. The procedure then uses
        /// whatever defaults it declares for its inputs.
        /// </summary>
        public DataSet LoadApplicationMenu()
        {
            DataSet dsMenus = new DataSet();

            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "DBP_LOAD_APPLICATION_MENU";

            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            _dataAdapter.Fill(dsMenus);
            _conConnection.Close();

            return dsMenus;
        }

        public DataSet LoadApplicationMenu(int? CRG_COM_ID)
        {
            DataSet dsMenus = new DataSet();

            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "DBP_LOAD_APPLICATION_MENU";

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID : (object)DBNull.Value;

            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            _dataAdapter.Fill(dsMenus);
            _conConnection.Close();

            return dsMenus;
        }

        /// <summary>
        /// Loads the child menus of one parent within one application through
        /// DBP_LOAD_MENU_BY_PARENT.
        /// </summary>
        public DataSet LoadMenuByParent(long CAM_SMU_ID, int CAM_APP_ID)
        {
            DataSet dsMenus = new DataSet();

            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "DBP_LOAD_MENU_BY_PARENT";

            _CAM_SMU_ID = _cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
            _CAM_SMU_ID.Direction = ParameterDirection.Input;
            // CAM_SMU_ID is a long but is bound to an Int parameter. A value outside the 32-bit
            // range fails when the command runs, not here.
            _CAM_SMU_ID.Value = CAM_SMU_ID;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            _dataAdapter.Fill(dsMenus);
            _conConnection.Close();

            return dsMenus;
        }

        public int MenuModuleExists(int iParentID, int ApplicationID, string moduleCode)
        {
            SqlConnection conConnection = new SqlConnection();
            // CreateCommand ties the command to this local connection. That is why no Connection
            // assignment follows, and why the connection string can still be set afterwards before
            // Open.
            SqlCommand cmdCommand = conConnection.CreateCommand();

            conConnection.ConnectionString = _ConnectionString;

            cmdCommand.CommandType = CommandType.StoredProcedure;

            cmdCommand.CommandText = "MENU_MODULE_EXISTS";

            SqlParameter ParModuleCode = cmdCommand.Parameters.Add("@CAM_MOD_CODE", SqlDbType.NVarChar);
            ParModuleCode.Direction = ParameterDirection.Input;
            // A null or empty module code is sent as DBNull.
            ParModuleCode.Value = string.IsNullOrEmpty(moduleCode) ? (object)DBNull.Value : moduleCode;

            SqlParameter ParParent = cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
            ParParent.Direction = ParameterDirection.Input;
            ParParent.Value = iParentID;

            // Reuses the shared _CAM_APP_ID field, while the other parameters here are locals. The
            // field ends up pointing at this command's parameter.
            _CAM_APP_ID = cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = ApplicationID;

            SqlParameter ParCOUNT = cmdCommand.Parameters.Add("@COUNT", SqlDbType.Int);
            ParCOUNT.Direction = ParameterDirection.Output;

            conConnection.Open();
            cmdCommand.ExecuteNonQuery();
            // The output value is only filled in after ExecuteNonQuery. If the procedure leaves
            // @COUNT as NULL, the (int) cast throws InvalidCastException.
            int Found = (int)ParCOUNT.Value;
            conConnection.Close();

            return Found;
        }

        public int MenuFromExists(int iParentID, int ApplicationID, string formCode)
        {
            SqlConnection conConnection = new SqlConnection();
            SqlCommand cmdCommand = conConnection.CreateCommand();

            conConnection.ConnectionString = _ConnectionString;

            cmdCommand.CommandType = CommandType.StoredProcedure;

            cmdCommand.CommandText = "MENU_FORM_EXISTS";

            SqlParameter ParScreenCode = cmdCommand.Parameters.Add("@CAM_FRM_CODE", SqlDbType.NVarChar);
            ParScreenCode.Direction = ParameterDirection.Input;
            // A null or empty form code is sent as DBNull.
            ParScreenCode.Value = string.IsNullOrEmpty(formCode) ? (object)DBNull.Value : formCode;

            SqlParameter ParParent = cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
            ParParent.Direction = ParameterDirection.Input;
            ParParent.Value = iParentID;

            _CAM_APP_ID = cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = ApplicationID;

            SqlParameter ParCOUNT = cmdCommand.Parameters.Add("@COUNT", SqlDbType.Int);
            ParCOUNT.Direction = ParameterDirection.Output;

            conConnection.Open();
            cmdCommand.ExecuteNonQuery();
            // Cast after execution, so a NULL @COUNT from the procedure throws
            // InvalidCastException.
            int Found = (int)ParCOUNT.Value;
            conConnection.Close();

            return Found;
        }

        /// <summary>
        /// Returns the menu items under a parent that the named user is authorised to see, for one
        /// language and one company, from DBP_LOAD_AUTHORIZED_MENU.
        /// </summary>
        public DataTable Load_Authorized_Menu(int? intParentMenuID, int? intParentApplicationID,
                                            string strUserName, int Lang_Id, int CompanyID)
        {
            DataTable DT = new DataTable();

            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "DBP_LOAD_AUTHORIZED_MENU";

            _CAM_SMU_ID = _cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
            _CAM_SMU_ID.Direction = ParameterDirection.Input;
            // A missing parent menu or application id becomes NULL. The procedure then receives no
            // filter at that level.
            _CAM_SMU_ID.Value = intParentMenuID.HasValue ? intParentMenuID.Value : (object)DBNull.Value;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = intParentApplicationID.HasValue ? intParentApplicationID.Value : (object)DBNull.Value;

            _USERNAME = _cmdCommand.Parameters.Add("@USERSNAME", SqlDbType.NVarChar);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = strUserName;

            _Lang_ID = _cmdCommand.Parameters.Add("@LANG_ID", SqlDbType.Int);
            _Lang_ID.Direction = ParameterDirection.Input;
            // Lang_Id is already an int, so Convert.ToInt32 returns it unchanged.
            _Lang_ID.Value = Convert.ToInt32(Lang_Id);

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            // CompanyID is always sent as a concrete value here, unlike the nullable @CRG_COM_ID
            // in GetMenus and LoadApplicationMenu.
            _CRG_COM_ID.Value = CompanyID;

            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            // Filling a DataTable keeps only the first result set the procedure returns.
            _dataAdapter.Fill(DT);
            _conConnection.Close();

            return DT;
        }

        /// <summary>
        /// Takes the same inputs and follows the same steps as Load_Authorized_Menu, but calls
        /// DBP_LOAD_ALL_AUTHORIZED_MENU. Only the procedure decides which rows differ.
        /// </summary>
        public DataTable Load_ALL_Authorized_Menu(int? intParentMenuID, int? intParentApplicationID,
                                             string strUserName, int Lang_Id, int CompanyID)
        {
            DataTable DT = new DataTable();

            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "DBP_LOAD_ALL_AUTHORIZED_MENU";

            _CAM_SMU_ID = _cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
            _CAM_SMU_ID.Direction = ParameterDirection.Input;
            _CAM_SMU_ID.Value = intParentMenuID.HasValue ? intParentMenuID.Value : (object)DBNull.Value;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = intParentApplicationID.HasValue ? intParentApplicationID.Value : (object)DBNull.Value;

            _USERNAME = _cmdCommand.Parameters.Add("@USERSNAME", SqlDbType.NVarChar);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = strUserName;

            _Lang_ID = _cmdCommand.Parameters.Add("@LANG_ID", SqlDbType.Int);
            _Lang_ID.Direction = ParameterDirection.Input;
            _Lang_ID.Value = Convert.ToInt32(Lang_Id);

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CompanyID;

            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            // Only the first result set reaches the returned DataTable.
            _dataAdapter.Fill(DT);
            _conConnection.Close();

            return DT;
        }

        public int HasAccessToURL(int ApplicationID, int ModuleID, string USERNAME, string MenuURL, int CompanyID)
        {
            SqlConnection conConnection = new SqlConnection();
            SqlCommand cmdCommand = conConnection.CreateCommand();

            conConnection.ConnectionString = _ConnectionString;

            cmdCommand.CommandType = CommandType.StoredProcedure;

            cmdCommand.CommandText = "SYSTEMS_MENUS_URL_COUNT";

            SqlParameter ParAppID = cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            ParAppID.Direction = ParameterDirection.Input;
            ParAppID.Value = ApplicationID;

            SqlParameter ParModuleID = cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
            ParModuleID.Direction = ParameterDirection.Input;
            // ModuleID is sent as @CAM_SMU_ID, the same parameter name that carries a parent menu
            // id elsewhere in this class.
            ParModuleID.Value = ModuleID;

            SqlParameter ParUSERNAME = cmdCommand.Parameters.Add("@USERNAME", SqlDbType.NVarChar);
            ParUSERNAME.Direction = ParameterDirection.Input;
            ParUSERNAME.Value = USERNAME;

            SqlParameter ParURL = cmdCommand.Parameters.Add("@URL", SqlDbType.NVarChar);
            ParURL.Direction = ParameterDirection.Input;
            // The URL is passed through as given. Any matching rules, such as case or trailing
            // parts, belong to the procedure.
            ParURL.Value = MenuURL;

            _CRG_COM_ID = cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CompanyID;

            SqlParameter parCOUNT = cmdCommand.Parameters.Add("@COUNT", SqlDbType.Int);
            parCOUNT.Direction = ParameterDirection.Output;

            conConnection.Open();
            cmdCommand.ExecuteNonQuery();
            // A NULL @COUNT from the procedure makes this cast throw InvalidCastException.
            int Found = (int)parCOUNT.Value;
            conConnection.Close();

            return Found;
        }

        /// <summary>
        /// Loads the menu row that CAM_MENUS_LOAD_APP returns for an application and copies its
        /// columns into the ref arguments. Only CAM_APP_ID is sent; the incoming values of the
        /// other arguments are ignored.
        /// </summary>
        public void Load_APP_MENU(ref int ID, ref string NAME, ref string NAME2, ref int MENU_ORDER, ref int MENU_TYPE,
                                                ref string URL, ref int? CAM_SMU_ID, ref int CAM_APP_ID, ref string CAM_SYS_CODE, ref string CAM_MOD_CODE,
                                                ref string CAM_FRM_CODE, ref string HELP_PAGE_URL)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "CAM_MENUS_LOAD_APP";

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            _conConnection.Open();
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            // When no row comes back, every ref argument keeps the value the caller passed in.
            // Callers can test for that to spot the "not found" case.
            if (_dtrDataReader.HasRows)
            {
                // Only the first row is read. Any further rows the procedure returns are
                // discarded.
                _dtrDataReader.Read();
                ID = Convert.ToInt32(_dtrDataReader["ID"]);
                // Convert.ToString turns a NULL column into an empty string, and the explicit
                // DBNull checks below do the same for NAME2 and the code columns. So callers get
                // "" rather than null for these strings.
                NAME = Convert.ToString(_dtrDataReader["NAME"]);
                NAME2 = (_dtrDataReader["NAME2"] != DBNull.Value) ? (string)_dtrDataReader["NAME2"] : "";
                MENU_ORDER = Convert.ToInt32(_dtrDataReader["MENU_ORDER"]);
                MENU_TYPE = Convert.ToInt32(_dtrDataReader["MENU_TYPE"]);
                URL = Convert.ToString(_dtrDataReader["URL"]);
                // The parent id is the one value allowed to stay null: a NULL column becomes a
                // null CAM_SMU_ID.
                if (_dtrDataReader["CAM_SMU_ID"] != DBNull.Value)
                {
                    CAM_SMU_ID = Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]);
                }
                else
                {
                    CAM_SMU_ID = null;
                }
                CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);

                CAM_SYS_CODE = Convert.ToString(_dtrDataReader["CAM_SYS_CODE"]);
                CAM_MOD_CODE = (_dtrDataReader["CAM_MOD_CODE"] != DBNull.Value) ? (string)_dtrDataReader["CAM_MOD_CODE"] : ""; ;
                CAM_FRM_CODE = (_dtrDataReader["CAM_FRM_CODE"] != DBNull.Value) ? (string)_dtrDataReader["CAM_FRM_CODE"] : ""; ;
                HELP_PAGE_URL = Convert.ToString(_dtrDataReader["HELP_PAGE_URL"]);
            }
            // The reader was opened with CommandBehavior.CloseConnection, so closing it also
            // closes the connection. The Close and Dispose calls that follow find it already
            // closed.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
            _conConnection.Close();
            _conConnection.Dispose();
        }

        public int ControlExists(int ApplicationID, int ParentID, int ControlID)
        {
            SqlConnection conConnection = new SqlConnection();
            SqlCommand cmdCommand = conConnection.CreateCommand();

            conConnection.ConnectionString = _ConnectionString;

            cmdCommand.CommandType = CommandType.StoredProcedure;

            cmdCommand.CommandText = "MENU_CONTROL_EXISTS";

            _CAM_APP_ID = cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = ApplicationID;

            _CAM_FRM_CL_ID = cmdCommand.Parameters.Add("@CAM_FRM_CL_ID", SqlDbType.Int);
            _CAM_FRM_CL_ID.Direction = ParameterDirection.Input;
            // ControlID is sent as @CAM_FRM_CL_ID, the same parameter name that Insert and Update
            // use for the control column.
            _CAM_FRM_CL_ID.Value = ControlID;

            _CAM_SMU_ID = cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
            _CAM_SMU_ID.Direction = ParameterDirection.Input;
            _CAM_SMU_ID.Value = ParentID;

            SqlParameter parCOUNT = cmdCommand.Parameters.Add("@COUNT", SqlDbType.Int);
            parCOUNT.Direction = ParameterDirection.Output;

            conConnection.Open();
            cmdCommand.ExecuteNonQuery();
            // The procedure must set @COUNT; a NULL value makes this cast throw
            // InvalidCastException.
            int Found = (int)parCOUNT.Value;
            conConnection.Close();

            return Found;
        }

        /// <summary>
        /// Loads the forms under a menu that a group is not authorised to use, from
        /// DBP_LOAD_UNAUTORIZED_FORMS. The first result set is returned as a DataTable.
        /// </summary>
        public DataTable LoadUnAuthorizedForms(int SysMenuID, int GroupID, int AppID)
        {
            DataTable DT = new DataTable();

            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "DBP_LOAD_UNAUTORIZED_FORMS";

            // These parameter names start with "P_" and have no "@" prefix. The procedure's own
            // parameters must carry exactly these names for the call to bind.
            _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", SqlDbType.Int);
            _CAM_SMU_ID.Direction = ParameterDirection.Input;
            _CAM_SMU_ID.Value = SysMenuID;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = AppID;

            SqlParameter parameterGroupID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", SqlDbType.Int);
            parameterGroupID.Direction = ParameterDirection.Input;
            parameterGroupID.Value = GroupID;

            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            _dataAdapter.Fill(DT);
            _conConnection.Close();

            return DT;
        }

        /// <summary>
        /// Calls the same procedure as LoadUnAuthorizedForms. The only difference is the third
        /// parameter: it sends a template id as P_CAM_TEMPLATE_ID instead of a group id as
        /// P_CSR_GRP_ID.
        /// </summary>
        public DataTable LoadUnAuthorizedCloudForms(int SysMenuID, int TemplateID, int AppID)
        {
            DataTable DT = new DataTable();

            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "DBP_LOAD_UNAUTORIZED_FORMS";

            _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", SqlDbType.Int);
            _CAM_SMU_ID.Direction = ParameterDirection.Input;
            _CAM_SMU_ID.Value = SysMenuID;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = AppID;

            // The local is named parameterGroupID, but it holds TemplateID and binds to
            // P_CAM_TEMPLATE_ID.
            SqlParameter parameterGroupID = _cmdCommand.Parameters.Add("P_CAM_TEMPLATE_ID", SqlDbType.Int);
            parameterGroupID.Direction = ParameterDirection.Input;
            parameterGroupID.Value = TemplateID;

            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            _dataAdapter.Fill(DT);
            _conConnection.Close();

            return DT;
        }

        /// <summary>
        /// Reads the MAX_ORDER value from DBP_GET_MAX_ORDER_MENU for one parent menu in one
        /// application. The CAM_SMU_ID argument variable is reused to carry the result.
        /// </summary>
        public int GetMaxMenuOrder(int CAM_SMU_ID, int CAM_APP_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "DBP_GET_MAX_ORDER_MENU";

            _CAM_SMU_ID = _cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
            _CAM_SMU_ID.Direction = ParameterDirection.Input;
            _CAM_SMU_ID.Value = CAM_SMU_ID;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            _conConnection.Open();
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            if (_dtrDataReader.HasRows)
            {
                _dtrDataReader.Read();
                // A NULL MAX_ORDER, which a parent with no children can produce, is returned as 0.
                // Otherwise the column value is returned; for example, MAX_ORDER 7 gives 7.
                if (_dtrDataReader["MAX_ORDER"] != DBNull.Value)
                {
                    CAM_SMU_ID = Convert.ToInt32(_dtrDataReader["MAX_ORDER"]);
                }
                else
                {
                    CAM_SMU_ID = 0;
                }
            }
            // Closing the reader also closes the connection, because of
            // CommandBehavior.CloseConnection.
            _dtrDataReader.Close();
            _conConnection.Close();
            return CAM_SMU_ID;
        }

        /// <summary>
        /// Search behind the print-controls screen. The application id and application menu id are
        /// always sent. The system, module, page and control menu levels are optional and go as
        /// NULL when absent.
        /// </summary>
        public DataSet PrintControlsMenuSearch(int ApplicationID, int ApplicationMenuID, int? SystemMenuID,
                                             int? ModuleMenuID, int? PageMenuID, int? ControlMenuID)
        {
            DataSet dsMenus = new DataSet();

            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "PRINT_CONTROL_SEARCH";

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = ApplicationID;

            _APP_SMU_ID = _cmdCommand.Parameters.Add("@APP_SMU_ID", SqlDbType.Int);
            _APP_SMU_ID.Direction = ParameterDirection.Input;
            _APP_SMU_ID.Value = ApplicationMenuID;

            _SYS_SMU_ID = _cmdCommand.Parameters.Add("@SYS_SMU_ID", SqlDbType.Int);
            _SYS_SMU_ID.Direction = ParameterDirection.Input;
            // Each optional level uses .Value when present, so the parameter gets a plain int.
            // Absent levels get DBNull.
            _SYS_SMU_ID.Value = SystemMenuID.HasValue ? SystemMenuID.Value : (object)DBNull.Value;

            _MOD_SMU_ID = _cmdCommand.Parameters.Add("@MOD_SMU_ID", SqlDbType.Int);
            _MOD_SMU_ID.Direction = ParameterDirection.Input;
            _MOD_SMU_ID.Value = ModuleMenuID.HasValue ? ModuleMenuID.Value : (object)DBNull.Value;

            _PAGE_SMU_ID = _cmdCommand.Parameters.Add("@PAGE_SMU_ID", SqlDbType.Int);
            _PAGE_SMU_ID.Direction = ParameterDirection.Input;
            _PAGE_SMU_ID.Value = PageMenuID.HasValue ? PageMenuID.Value : (object)DBNull.Value;

            _CTRL_SMU_ID = _cmdCommand.Parameters.Add("@CTRL_SMU_ID", SqlDbType.Int);
            _CTRL_SMU_ID.Direction = ParameterDirection.Input;
            _CTRL_SMU_ID.Value = ControlMenuID.HasValue ? ControlMenuID.Value : (object)DBNull.Value;

            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            // Results go into default-named tables "Table", "Table1" and so on.
            _dataAdapter.Fill(dsMenus);
            _conConnection.Close();

            return dsMenus;
        }

        /// <summary>
        /// Asks GET_MENU_NAV_DATA where one menu sits for a user in an application. The results
        /// come back as output parameters: the system, module and form menu ids and the page URL.
        /// All four are copied into the out arguments.
        /// </summary>
        public void GetMenuNavData(string UserName, int ApplicationID, int MenuID,
                                            out int SystemMenuID, out int ModuleMenuID, out int FormMenuID, out string PageURL)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "GET_MENU_NAV_DATA";

            _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", SqlDbType.NVarChar);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = UserName;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = ApplicationID;

            // The menu id is bound to @MENU_ID through the shared _ID field. Delete uses the same
            // field for @ID.
            _ID = _cmdCommand.Parameters.Add("@MENU_ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = MenuID;

            _SYS_SMU_ID = _cmdCommand.Parameters.Add("@MENU_SYS_ID", SqlDbType.Int);
            _SYS_SMU_ID.Direction = ParameterDirection.Output;
            // Output parameters are seeded with 0. Their real values are only there after
            // ExecuteNonQuery returns.
            _SYS_SMU_ID.Value = 0;

            _MOD_SMU_ID = _cmdCommand.Parameters.Add("@MENU_MOD_ID", SqlDbType.Int);
            _MOD_SMU_ID.Direction = ParameterDirection.Output;
            _MOD_SMU_ID.Value = 0;

            _PAGE_SMU_ID = _cmdCommand.Parameters.Add("@MENU_FRM_ID", SqlDbType.Int);
            _PAGE_SMU_ID.Direction = ParameterDirection.Output;
            _PAGE_SMU_ID.Value = 0;

            _URL = _cmdCommand.Parameters.Add("@URL", SqlDbType.NVarChar);
            _URL.Direction = ParameterDirection.Output;
            // An NVarChar output needs an explicit size to receive data. A URL longer than 500
            // characters comes back cut to 500.
            _URL.Size = 500;
            _URL.Value = 0;

            _conConnection.Open();



            _cmdCommand.ExecuteNonQuery();
            // The out values are read back by parameter name from the command, not through the
            // fields. This gives the same parameter objects the procedure filled in.
            SystemMenuID = Convert.ToInt32(_cmdCommand.Parameters["@MENU_SYS_ID"].Value);
            ModuleMenuID = Convert.ToInt32(_cmdCommand.Parameters["@MENU_MOD_ID"].Value);
            FormMenuID = Convert.ToInt32(_cmdCommand.Parameters["@MENU_FRM_ID"].Value);
            // ToString on a DBNull output gives an empty string, so PageURL is "" when the
            // procedure returns no URL.
            PageURL = _cmdCommand.Parameters["@URL"].Value.ToString();

            _conConnection.Close();
        }

        /// <summary>
        /// Inserts a menu row through CAM_SYSTEMS_MENUS_INSERT and returns the first column of the
        /// first row it selects, converted to int. Callers use this as the new id.
        /// </summary>
        public int Insert(int ID, string NAME, string NAME2, int MENU_ORDER, int MENU_TYPE,
                                            string URL, int? CAM_SMU_ID, int CAM_APP_ID, string CAM_SYS_CODE, string CAM_MOD_CODE,
                                            string CAM_FRM_CODE, int? CAM_FRM_CL_ID, string HELP_PAGE_URL, int? CRG_COM_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;

            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_SYSTEMS_MENUS_INSERT";

            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;

            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            // Here only null strings become DBNull. An empty string is stored as an empty string,
            // unlike GetMenus, where "" is sent as NULL.
            _NAME2.Value = (NAME2 == null) ? (object)DBNull.Value : NAME2;

            _MENU_ORDER = _cmdCommand.Parameters.Add("@MENU_ORDER", SqlDbType.Int);
            _MENU_ORDER.Direction = ParameterDirection.Input;
            _MENU_ORDER.Value = MENU_ORDER;

            _MENU_TYPE = _cmdCommand.Parameters.Add("@MENU_TYPE", SqlDbType.Int);
            _MENU_TYPE.Direction = ParameterDirection.Input;
            _MENU_TYPE.Value = MENU_TYPE;

            _URL = _cmdCommand.Parameters.Add("@URL", SqlDbType.NVarChar);
            _URL.Direction = ParameterDirection.Input;
            // URL is assigned without a null check, unlike NAME2 and the code columns.
            _URL.Value = URL;

            _CAM_SMU_ID = _cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
            _CAM_SMU_ID.Direction = ParameterDirection.Input;
            _CAM_SMU_ID.Value = (CAM_SMU_ID.HasValue) ? CAM_SMU_ID.Value : (object)DBNull.Value;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            _CAM_SYS_CODE = _cmdCommand.Parameters.Add("@CAM_SYS_CODE", SqlDbType.NVarChar);
            _CAM_SYS_CODE.Direction = ParameterDirection.Input;
            _CAM_SYS_CODE.Value = (CAM_SYS_CODE == null) ? (object)DBNull.Value : CAM_SYS_CODE;

            _CAM_MOD_CODE = _cmdCommand.Parameters.Add("@CAM_MOD_CODE", SqlDbType.NVarChar);
            _CAM_MOD_CODE.Direction = ParameterDirection.Input;
            _CAM_MOD_CODE.Value = (CAM_MOD_CODE == null) ? (object)DBNull.Value : CAM_MOD_CODE;

            _CAM_FRM_CODE = _cmdCommand.Parameters.Add("@CAM_FRM_CODE", SqlDbType.NVarChar);
            _CAM_FRM_CODE.Direction = ParameterDirection.Input;
            _CAM_FRM_CODE.Value = (CAM_FRM_CODE == null) ? (object)DBNull.Value : CAM_FRM_CODE;

            _CAM_FRM_CL_ID = _cmdCommand.Parameters.Add("@CAM_FRM_CL_ID", SqlDbType.Int);
            _CAM_FRM_CL_ID.Direction = ParameterDirection.Input;
            _CAM_FRM_CL_ID.Value = (CAM_FRM_CL_ID.HasValue) ? CAM_FRM_CL_ID.Value : (object)DBNull.Value;

            // HELP_PAGE_URL is bound as VarChar, not NVarChar, so it is sent as non-Unicode text.
            _HELP_PAGE_URL = _cmdCommand.Parameters.Add("@HELP_PAGE_URL", SqlDbType.VarChar);
            _HELP_PAGE_URL.Direction = ParameterDirection.Input;
            _HELP_PAGE_URL.Value = (HELP_PAGE_URL == null) ? (object)DBNull.Value : HELP_PAGE_URL;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = (CRG_COM_ID.HasValue) ? CRG_COM_ID.Value : (object)DBNull.Value;

            _conConnection.Open();
            // ExecuteScalar returns null when the procedure selects no rows, and
            // Convert.ToInt32(null) gives 0. So 0 means no id came back.
            int InsertedID = Convert.ToInt32(_cmdCommand.ExecuteScalar());
            _conConnection.Close();

            return InsertedID;
        }

        /// <summary>
        /// Loads one menu row by id through CAM_SYSTEMS_MENUS_Load and copies every column into the
        /// matching ref argument. Nullable ints come back as null for NULL columns, and the
        /// optional strings come back as "".
        /// </summary>
        public void Load(ref int ID, ref string NAME, ref string NAME2, ref int MENU_ORDER, ref int MENU_TYPE,
                                            ref string URL, ref int? CAM_SMU_ID, ref int CAM_APP_ID, ref string CAM_SYS_CODE, ref string CAM_MOD_CODE,
                                            ref string CAM_FRM_CODE, ref int? CAM_FRM_CL_ID, ref string HELP_PAGE_URL, ref int? CRG_COM_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "CAM_SYSTEMS_MENUS_Load";

            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            _conConnection.Open();
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            // If the id matches no row, every ref argument, including ID, keeps the caller's
            // value.
            if (_dtrDataReader.HasRows)
            {
                _dtrDataReader.Read();
                ID = Convert.ToInt32(_dtrDataReader["ID"]);
                NAME = Convert.ToString(_dtrDataReader["NAME"]);
                // The (string) cast needs the column to hold text. A NULL becomes "" before the
                // cast is reached.
                NAME2 = (_dtrDataReader["NAME2"] != DBNull.Value) ? (string)_dtrDataReader["NAME2"] : "";
                MENU_ORDER = Convert.ToInt32(_dtrDataReader["MENU_ORDER"]);
                MENU_TYPE = Convert.ToInt32(_dtrDataReader["MENU_TYPE"]);
                URL = Convert.ToString(_dtrDataReader["URL"]);
                if (_dtrDataReader["CAM_SMU_ID"] != DBNull.Value)
                {
                    CAM_SMU_ID = Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]);
                }
                else
                {
                    CAM_SMU_ID = null;
                }
                CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);

                CAM_SYS_CODE = Convert.ToString(_dtrDataReader["CAM_SYS_CODE"]);
                CAM_MOD_CODE = (_dtrDataReader["CAM_MOD_CODE"] != DBNull.Value) ? (string)_dtrDataReader["CAM_MOD_CODE"] : "";
                CAM_FRM_CODE = (_dtrDataReader["CAM_FRM_CODE"] != DBNull.Value) ? (string)_dtrDataReader["CAM_FRM_CODE"] : "";

                // The control id, parent id and CRG_COM_ID keep NULL as null, so a caller can tell
                // "not set" apart from 0.
                if (_dtrDataReader["CAM_FRM_CL_ID"] != DBNull.Value)
                {
                    CAM_FRM_CL_ID = Convert.ToInt32(_dtrDataReader["CAM_FRM_CL_ID"]);
                }
                else
                {
                    CAM_FRM_CL_ID = null;
                }

                HELP_PAGE_URL = (_dtrDataReader["HELP_PAGE_URL"] != DBNull.Value) ? (string)_dtrDataReader["HELP_PAGE_URL"] : "";

                if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
                {
                    CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                }
                else
                {
                    CRG_COM_ID = null;
                }
            }
            // Closing the reader closes the connection as well, because of
            // CommandBehavior.CloseConnection. The next Close finds it already closed.
            _dtrDataReader.Close();
            _conConnection.Close();
        }

        /// <summary>
        /// Returns an open SqlDataReader over CAM_SYSTEMS_MENUS_Load_All. The caller owns the
        /// reader and must close or dispose it; because of CommandBehavior.CloseConnection, doing
        /// so also releases the connection.
        /// </summary>
        public SqlDataReader LoadAll()
        {
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;

                _cmdCommand.CommandText = "CAM_SYSTEMS_MENUS_Load_All";

                _conConnection.Open();
                // The connection stays open after return. It is tied to the reader and is closed
                // only when the reader is closed.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // If anything fails after opening, the open connection and command are released
                // before rethrowing. The reader is closed too if one was created.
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
                // Callers receive a new plain Exception carrying the original message and the
                // original's inner exception.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Updates the menu row with id ID through CAM_SYSTEMS_MENUS_Update, sending all columns.
        /// Null strings and nullable ints without a value are sent as DBNull. It returns nothing,
        /// so callers cannot see how many rows changed.
        /// </summary>
        public void Update(int ID, string NAME, string NAME2, int MENU_ORDER, int MENU_TYPE,
                                            string URL, int? CAM_SMU_ID, int CAM_APP_ID, string CAM_SYS_CODE, string CAM_MOD_CODE,
                                            string CAM_FRM_CODE, int? CAM_FRM_CL_ID, string HELP_PAGE_URL, int? CRG_COM_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "CAM_SYSTEMS_MENUS_Update";

            // This parameter name has no "@" prefix, unlike every other parameter in this method.
            _ID = _cmdCommand.Parameters.Add("ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;

            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            // Only null becomes DBNull here. An empty NAME2 overwrites the column with an empty
            // string.
            _NAME2.Value = (NAME2 == null) ? (object)DBNull.Value : NAME2;

            _MENU_ORDER = _cmdCommand.Parameters.Add("@MENU_ORDER", SqlDbType.Int);
            _MENU_ORDER.Direction = ParameterDirection.Input;
            _MENU_ORDER.Value = MENU_ORDER;

            _MENU_TYPE = _cmdCommand.Parameters.Add("@MENU_TYPE", SqlDbType.Int);
            _MENU_TYPE.Direction = ParameterDirection.Input;
            _MENU_TYPE.Value = MENU_TYPE;

            _URL = _cmdCommand.Parameters.Add("@URL", SqlDbType.NVarChar);
            _URL.Direction = ParameterDirection.Input;
            _URL.Value = URL;

            _CAM_SMU_ID = _cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
            _CAM_SMU_ID.Direction = ParameterDirection.Input;
            _CAM_SMU_ID.Value = (CAM_SMU_ID.HasValue) ? CAM_SMU_ID.Value : (object)DBNull.Value;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            _CAM_SYS_CODE = _cmdCommand.Parameters.Add("@CAM_SYS_CODE", SqlDbType.NVarChar);
            _CAM_SYS_CODE.Direction = ParameterDirection.Input;
            _CAM_SYS_CODE.Value = (CAM_SYS_CODE == null) ? (object)DBNull.Value : CAM_SYS_CODE;

            _CAM_MOD_CODE = _cmdCommand.Parameters.Add("@CAM_MOD_CODE", SqlDbType.NVarChar);
            _CAM_MOD_CODE.Direction = ParameterDirection.Input;
            _CAM_MOD_CODE.Value = (CAM_MOD_CODE == null) ? (object)DBNull.Value : CAM_MOD_CODE;

            _CAM_FRM_CODE = _cmdCommand.Parameters.Add("@CAM_FRM_CODE", SqlDbType.NVarChar);
            _CAM_FRM_CODE.Direction = ParameterDirection.Input;
            _CAM_FRM_CODE.Value = (CAM_FRM_CODE == null) ? (object)DBNull.Value : CAM_FRM_CODE;

            _CAM_FRM_CL_ID = _cmdCommand.Parameters.Add("@CAM_FRM_CL_ID", SqlDbType.Int);
            _CAM_FRM_CL_ID.Direction = ParameterDirection.Input;
            _CAM_FRM_CL_ID.Value = (CAM_FRM_CL_ID.HasValue) ? CAM_FRM_CL_ID.Value : (object)DBNull.Value;

            _HELP_PAGE_URL = _cmdCommand.Parameters.Add("@HELP_PAGE_URL", SqlDbType.VarChar);
            _HELP_PAGE_URL.Direction = ParameterDirection.Input;
            // Sent as VarChar like in Insert, and null becomes DBNull.
            _HELP_PAGE_URL.Value = (HELP_PAGE_URL == null) ? (object)DBNull.Value : HELP_PAGE_URL;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = (CRG_COM_ID.HasValue) ? CRG_COM_ID.Value : (object)DBNull.Value;

            _conConnection.Open();
            // Runs as a non-query. Any row count or result set the procedure produces is
            // discarded.
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();
        }

    }

}
