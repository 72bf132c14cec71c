/*
 * Runs MySQL stored procedures that return page, role, control and history data as DataSets. Every
 * public method follows the same steps: it builds a fresh connection, command and data adapter,
 * adds the P_ERROR_CODE and P_ERROR_MSG output parameters and then the inputs, and passes the
 * connection to UtilitiesDAL.ProcessConnection. It then fills a DataSet and checks the returned
 * error message. The instance fields hold these ADO.NET objects between steps, and each call
 * overwrites them, so afterwards they hold only the objects of the most recent call.
 */
using System;
using System.Data;
using OBRITIX.Framework.Common;
using JalvoTro.DAL;
using MySql.Data.MySqlClient;


namespace Securities.DAL.DataBase
{
    /// <summary>
    /// Each method is independent of the others and sets all its own objects and parameters, so
    /// callers may use them in any order.
    /// </summary>
    public class PAGE_LOG_HISTORY_DAL_MySQL
    {
        #region Class Scope Variables
        /// <summary>
        /// These four fields are reassigned at the start of every method, so nothing built by one
        /// call is reused by the next.
        /// </summary>
        private MySqlConnection _conConnection;
        private MySqlCommand _cmdCommand;
        private MySqlDataReader _dtrDataReader;
        private MySqlDataAdapter _dataAdapter;

        /// <summary>
        /// Each parameter field holds whichever parameter of that name the latest call added; the
        /// methods read the error message back through the command's Parameters collection rather
        /// than through these fields.
        /// </summary>
        private MySqlParameter _RefCursor;
        private MySqlParameter _USERNAME;
        private MySqlParameter _NAME;
        private MySqlParameter _ID;
        private MySqlParameter _COM_ID;
        private MySqlParameter _CAM_APP_ID;
        private MySqlParameter _FORM_ID;
        private MySqlParameter _EXTRAPARTY;
        private MySqlParameter _GROUP_ID;
        private MySqlParameter _CREATIONDATE;
        private MySqlParameter _LOGEDINUSER;
        private MySqlParameter _ERR_MSG;
        private MySqlParameter _ERR_CODE;
        private MySqlParameter _SYS_CODE;
        private MySqlParameter _FORM_CODE;
        private MySqlParameter _CONTROL_ID;
        /// <summary>
        /// This is read once, when the object is created, so every later call on the same instance
        /// uses that connection string.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.MySQLConnectionString;
        #endregion

        #region Public Methods
        /// <summary>
        /// Calls IDPKG_SECURITY_LOG_GET_FORMS_BY_FORM_CODE with a form code, system code and
        /// application id, and returns the result in a table named USERS. CompanyID is accepted
        /// here but is not added to the command.
        /// </summary>
        public DataSet LoadPageHistory(string FORM_ID, int CompanyID, string Sys_Code,int CAM_APP_ID)
        {
            try
            {
                string strErrMsg = null;
                DataSet dstUsers = new DataSet();

                // A new connection and command are created for each call, so parameters from an
                // earlier call never pile up on this command.
                this._conConnection = new MySqlConnection();
                this._cmdCommand = new MySqlCommand();
                this._conConnection.ConnectionString = this._ConnectionString;
                this._dataAdapter = new MySqlDataAdapter();
                this._cmdCommand.Connection = this._conConnection;

                this._cmdCommand.CommandType = CommandType.StoredProcedure;
                // With CommandType.StoredProcedure, CommandText is only the procedure name, and
                // the arguments travel solely as the parameters added below.
                this._cmdCommand.CommandText = "IDPKG_SECURITY_LOG_GET_FORMS_BY_FORM_CODE";

                // The output parameters are added first, but the order does not matter here,
                // because the parameters are matched to the procedure by name. Size 4000 sets how
                // many characters of each output string the command will accept.
                this._ERR_CODE = this._cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.String);
                this._ERR_CODE.Direction = ParameterDirection.Output;
                this._ERR_CODE.Value = null;
                this._ERR_CODE.Size = 4000;

                this._ERR_MSG = this._cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.String);
                this._ERR_MSG.Direction = ParameterDirection.Output;
                this._ERR_MSG.Value = null;
                this._ERR_MSG.Size = 4000;

                // The field is named _FORM_ID, but the parameter it adds is P_FORM_CODE, and it
                // carries the FORM_ID argument.
                this._FORM_ID = this._cmdCommand.Parameters.Add("P_FORM_CODE", MySqlDbType.String);
                this._FORM_ID.Direction = ParameterDirection.Input;
                this._FORM_ID.Value = FORM_ID;

                // The parameter is named P_CAM_SYS_CODE here, while LoadPageByRole sends its
                // system code as P_SYS_CODE, so each name has to match its own procedure's
                // declaration.
                this._SYS_CODE = this._cmdCommand.Parameters.Add("P_CAM_SYS_CODE", MySqlDbType.String);
                this._SYS_CODE.Direction = ParameterDirection.Input;
                this._SYS_CODE.Value = Sys_Code;

                this._CAM_APP_ID = this._cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                this._CAM_APP_ID.Direction = ParameterDirection.Input;
                this._CAM_APP_ID.Value = CAM_APP_ID;

                // The connection goes through the shared helper before the adapter runs, so the
                // helper's handling of the connection comes before the query.
                UtilitiesDAL.ProcessConnection(this._conConnection);
                _dataAdapter.SelectCommand = _cmdCommand;
                // Fill names the first result table USERS. If the procedure returns more result
                // sets, the adapter names them USERS1, USERS2 and so on.
                _dataAdapter.Fill(dstUsers, "USERS");
                // Output parameter values are read after Fill has consumed the results, because
                // the values are available only once the procedure's results are done.
                strErrMsg = this._cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                // The procedure signals success by returning the literal text "null" in
                // P_ERROR_MSG. Any other text becomes the message of the thrown exception, and the
                // catch block below then handles it.
                if (strErrMsg != null && strErrMsg != "null")
                {
                    throw new Exception(strErrMsg);
                }
                this._conConnection.Close();
                return dstUsers;
            }
            catch (Exception errExc)
            {
                // The connection is closed on every failure path too, including the error thrown
                // from the message check above.
                this._conConnection.Close();
                // Unlike the other methods, this one does not log the error; it rethrows a new
                // exception with the same message and the caught exception's inner exception.
                throw new Exception((errExc.Message), errExc.InnerException);
            }
        }

        /// <summary>
        /// Calls IDPKG_SECURITY_LOG_GET_FORMS_BY_GROUP_ID for a group, system code, company and
        /// application. This is the only method here that sends all of group, company and
        /// application id.
        /// </summary>
        public DataSet LoadPageByRole(int GROUP_ID, string SYS_CODE ,int CompanyID, int CAM_APP_ID)
        {
            try
            {
                string strErrMsg = null;
                DataSet dstUsers = new DataSet();

                this._conConnection = new MySqlConnection();
                this._cmdCommand = new MySqlCommand();
                this._conConnection.ConnectionString = this._ConnectionString;
                this._dataAdapter = new MySqlDataAdapter();
                this._cmdCommand.Connection = this._conConnection;

                this._cmdCommand.CommandType = CommandType.StoredProcedure;
                this._cmdCommand.CommandText = "IDPKG_SECURITY_LOG_GET_FORMS_BY_GROUP_ID";

                this._ERR_CODE = this._cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.String);
                this._ERR_CODE.Direction = ParameterDirection.Output;
                this._ERR_CODE.Value = null;
                this._ERR_CODE.Size = 4000;

                this._ERR_MSG = this._cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.String);
                this._ERR_MSG.Direction = ParameterDirection.Output;
                this._ERR_MSG.Value = null;
                this._ERR_MSG.Size = 4000;

                this._GROUP_ID = this._cmdCommand.Parameters.Add("P_GROUP_ID", MySqlDbType.Int32);
                this._GROUP_ID.Direction = ParameterDirection.Input;
                this._GROUP_ID.Value = GROUP_ID;

                this._SYS_CODE = this._cmdCommand.Parameters.Add("P_SYS_CODE", MySqlDbType.String);
                this._SYS_CODE.Direction = ParameterDirection.Input;
                this._SYS_CODE.Value = SYS_CODE;

                // The company id is sent as P_CRG_COM_ID, the same name used by the history
                // methods below.
                this._COM_ID = this._cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                this._COM_ID.Direction = ParameterDirection.Input;
                this._COM_ID.Value = CompanyID;

                this._CAM_APP_ID = this._cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                this._CAM_APP_ID.Direction = ParameterDirection.Input;
                this._CAM_APP_ID.Value = CAM_APP_ID;

                UtilitiesDAL.ProcessConnection(this._conConnection);
                _dataAdapter.SelectCommand = _cmdCommand;
                _dataAdapter.Fill(dstUsers, "USERS");
                // The connection is closed here before the output parameters are read. Those
                // values live on the command's parameter objects, so reading them does not need an
                // open connection.
                this._conConnection.Close();
                strErrMsg = this._cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                if (strErrMsg != null && strErrMsg != "null")
                {
                    throw new Exception(strErrMsg);
                }
                // Close on a connection that is already closed does nothing, so closing a second
                // time here has no effect.
                this._conConnection.Close();
                return dstUsers;

            }
            catch (Exception errExc)
            {
                this._conConnection.Close();
                // The error is passed to LogLibrary.WriteErrorLog, and the string it returns
                // becomes the message of the rethrown exception, along with the caught exception's
                // inner exception.
                string logMessage = LogLibrary.WriteErrorLog(errExc);
                throw new Exception(logMessage, errExc.InnerException);
            }
        }

        /// <summary>
        /// Calls IDPKG_SECURITY_LOG_GET_FORMS_GROUPS_HISTORY with a form code, company and group.
        /// The result table is named USERS, just as in the other methods.
        /// </summary>
        public DataSet LoadHistoryPage(string FORM_CODE, int CompanyID, int Group_ID)
        {
            try
            {
                string strErrMsg = null;
                DataSet dstUsers = new DataSet();

                this._conConnection = new MySqlConnection();
                this._cmdCommand = new MySqlCommand();
                this._conConnection.ConnectionString = this._ConnectionString;
                this._dataAdapter = new MySqlDataAdapter();
                this._cmdCommand.Connection = this._conConnection;

                this._cmdCommand.CommandType = CommandType.StoredProcedure;
                this._cmdCommand.CommandText = "IDPKG_SECURITY_LOG_GET_FORMS_GROUPS_HISTORY";

                this._ERR_CODE = this._cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.String);
                this._ERR_CODE.Direction = ParameterDirection.Output;
                this._ERR_CODE.Value = null;
                this._ERR_CODE.Size = 4000;

                this._ERR_MSG = this._cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.String);
                this._ERR_MSG.Direction = ParameterDirection.Output;
                this._ERR_MSG.Value = null;
                this._ERR_MSG.Size = 4000;

                this._FORM_CODE = this._cmdCommand.Parameters.Add("P_FORM_CODE", MySqlDbType.String);
                this._FORM_CODE.Direction = ParameterDirection.Input;
                this._FORM_CODE.Value = FORM_CODE;

                this._COM_ID = this._cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                this._COM_ID.Direction = ParameterDirection.Input;
                this._COM_ID.Value = CompanyID;

                // Group_ID is a plain int here, so a group value is always sent; the two control
                // methods below accept null instead.
                this._GROUP_ID = this._cmdCommand.Parameters.Add("P_GROUP_ID", MySqlDbType.Int32);
                this._GROUP_ID.Direction = ParameterDirection.Input;
                this._GROUP_ID.Value = Group_ID;

                UtilitiesDAL.ProcessConnection(this._conConnection);
                _dataAdapter.SelectCommand = _cmdCommand;
                _dataAdapter.Fill(dstUsers, "USERS");
                strErrMsg = this._cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                if (strErrMsg != null && strErrMsg != "null")
                {
                    throw new Exception(strErrMsg);
                }
                this._conConnection.Close();
                return dstUsers;
            }
            catch (Exception errExc)
            {
                this._conConnection.Close();
                string logMessage = LogLibrary.WriteErrorLog(errExc);
                throw new Exception(logMessage, errExc.InnerException);
            }
        }

        /// <summary>
        /// Calls IDPKG_SECURITY_LOG_GET_CONTROLS_IN_PAGES for a form code and user name, with an
        /// optional group.
        /// </summary>
        public DataSet LoadControlsPage(string FORM_CODE, string UserName, int? Group_ID)
        {
            try
            {
                string strErrMsg = null;
                DataSet dstUsers = new DataSet();

                this._conConnection = new MySqlConnection();
                this._cmdCommand = new MySqlCommand();
                this._conConnection.ConnectionString = this._ConnectionString;
                this._dataAdapter = new MySqlDataAdapter();
                this._cmdCommand.Connection = this._conConnection;

                this._cmdCommand.CommandType = CommandType.StoredProcedure;
                this._cmdCommand.CommandText = "IDPKG_SECURITY_LOG_GET_CONTROLS_IN_PAGES";

                this._ERR_CODE = this._cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.String);
                this._ERR_CODE.Direction = ParameterDirection.Output;
                this._ERR_CODE.Value = null;
                this._ERR_CODE.Size = 4000;

                this._ERR_MSG = this._cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.String);
                this._ERR_MSG.Direction = ParameterDirection.Output;
                this._ERR_MSG.Value = null;
                this._ERR_MSG.Size = 4000;

                this._FORM_CODE = this._cmdCommand.Parameters.Add("P_FORM_CODE", MySqlDbType.String);
                this._FORM_CODE.Direction = ParameterDirection.Input;
                this._FORM_CODE.Value = FORM_CODE;

                this._USERNAME = this._cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.String);
                this._USERNAME.Direction = ParameterDirection.Input;
                this._USERNAME.Value = UserName;

                this._GROUP_ID = this._cmdCommand.Parameters.Add("P_GROUP_ID", MySqlDbType.Int32);
                this._GROUP_ID.Direction = ParameterDirection.Input;
                // A missing group is sent as DBNull.Value, so the procedure receives SQL NULL. For
                // example, Group_ID = null sends NULL, and Group_ID = 7 sends 7. The cast to
                // object lets both branches of the conditional share one type.
                this._GROUP_ID.Value = Group_ID.HasValue ? Group_ID.Value : (object)DBNull.Value;

                UtilitiesDAL.ProcessConnection(this._conConnection);
                _dataAdapter.SelectCommand = _cmdCommand;
                _dataAdapter.Fill(dstUsers, "USERS");
                strErrMsg = this._cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                if (strErrMsg != null && strErrMsg != "null")
                {
                    throw new Exception(strErrMsg);
                }
                this._conConnection.Close();
                return dstUsers;
            }
            catch (Exception errExc)
            {
                this._conConnection.Close();
                string logMessage = LogLibrary.WriteErrorLog(errExc);
                throw new Exception(logMessage, errExc.InnerException);
            }
        }

        /// <summary>
        /// Calls IDPKG_SECURITY_LOG_GET_CONTROLS_HISTORY for a control id and company, with an
        /// optional group. It is the only method that sends P_CONTROL_ID.
        /// </summary>
        public DataSet LoadControlsHistory(string CONTROL_ID,int Com_ID, int? Group_ID)
        {
            try
            {
                string strErrMsg = null;
                DataSet dstUsers = new DataSet();

                this._conConnection = new MySqlConnection();
                this._cmdCommand = new MySqlCommand();
                this._conConnection.ConnectionString = this._ConnectionString;
                this._dataAdapter = new MySqlDataAdapter();
                this._cmdCommand.Connection = this._conConnection;

                this._cmdCommand.CommandType = CommandType.StoredProcedure;
                this._cmdCommand.CommandText = "IDPKG_SECURITY_LOG_GET_CONTROLS_HISTORY";

                this._ERR_CODE = this._cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.String);
                this._ERR_CODE.Direction = ParameterDirection.Output;
                this._ERR_CODE.Value = null;
                this._ERR_CODE.Size = 4000;

                this._ERR_MSG = this._cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.String);
                this._ERR_MSG.Direction = ParameterDirection.Output;
                this._ERR_MSG.Value = null;
                this._ERR_MSG.Size = 4000;

                // The control id is bound as a string parameter, so the value is sent as the text
                // passed in, with no conversion.
                this._CONTROL_ID = this._cmdCommand.Parameters.Add("P_CONTROL_ID", MySqlDbType.String);
                this._CONTROL_ID.Direction = ParameterDirection.Input;
                this._CONTROL_ID.Value = CONTROL_ID;

                this._COM_ID = this._cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                this._COM_ID.Direction = ParameterDirection.Input;
                this._COM_ID.Value = Com_ID;

                this._GROUP_ID = this._cmdCommand.Parameters.Add("P_GROUP_ID", MySqlDbType.Int32);
                this._GROUP_ID.Direction = ParameterDirection.Input;
                // As in LoadControlsPage, Group_ID = null becomes SQL NULL and any other value is
                // sent as that integer.
                this._GROUP_ID.Value = Group_ID.HasValue ? Group_ID.Value : (object)DBNull.Value;

                UtilitiesDAL.ProcessConnection(this._conConnection);
                _dataAdapter.SelectCommand = _cmdCommand;
                _dataAdapter.Fill(dstUsers, "USERS");
                strErrMsg = this._cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                if (strErrMsg != null && strErrMsg != "null")
                {
                    throw new Exception(strErrMsg);
                }
                this._conConnection.Close();
                return dstUsers;
            }
            catch (Exception errExc)
            {
                this._conConnection.Close();
                string logMessage = LogLibrary.WriteErrorLog(errExc);
                // The caller receives the text returned by the logger, not errExc itself, so code
                // above must read the message or the inner exception for details.
                throw new Exception(logMessage, errExc.InnerException);
            }
        }
        #endregion
    }
}
