/*
 * Runs five read-only stored procedures in the Oracle package IDPKG_SECURITY_LOG and returns each
 * result set as a DataSet holding one table named "USERS". Every method follows the same sequence.
 * It builds a new connection and command from the stored connection string, binds three output
 * parameters (error code, error message, ref cursor) plus its own inputs by name, and lets
 * OracleDataAdapter.Fill run the procedure. It then turns any error message other than the text
 * "null" into an exception. The connection, command, adapter and parameter objects are instance
 * fields that each call reassigns, so overlapping calls on one instance would overwrite each
 * other's objects.
 */
using System;
using Oracle.DataAccess.Client;
using System.Data;
using JalvoTro.DAL;
using OBRITIX.Framework.Common;


namespace CoreComponents.Securities.DAL
{
    public class PAGE_LOG_HISTORY_DAL
    {
        /// <summary>
        /// Read once, when the instance is constructed; every method copies this value into the new
        /// connection it creates.
        /// </summary>
        string _ConnectionString = UtilitiesDAL.OracleConnectionString;
        /// <summary>
        /// Replaced at the start of every method; each catch block closes whichever connection the
        /// latest call assigned here.
        /// </summary>
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        private OracleDataReader _dtrDataReader;
        private OracleDataAdapter _dataAdapter;
        /// <summary>
        /// Bound to P_REF_CURSOR in every method; Fill reads the cursor the procedure opens into
        /// that method's table.
        /// </summary>
        private OracleParameter _RefCursor;
        private OracleParameter _USERNAME;
        private OracleParameter _NAME;
        private OracleParameter _ID;
        private OracleParameter _COM_ID;
        private OracleParameter _CAM_APP_ID;
        private OracleParameter _FORM_ID;
        private OracleParameter _EXTRAPARTY;
        private OracleParameter _GROUP_ID;
        private OracleParameter _CREATIONDATE;
        private OracleParameter _LOGEDINUSER;
        /// <summary>
        /// Output text the procedures set; each method reads it back by its name after Fill and
        /// decides from it whether to throw.
        /// </summary>
        private OracleParameter _ERR_MSG;
        private OracleParameter _ERR_CODE;
        private OracleParameter _SYS_CODE;
        private OracleParameter _FORM_CODE;
        private OracleParameter _CONTROL_ID;
        /// <summary>
        /// Calls GET_FORMS_BY_FORM_CODE with a form code, a system code and an application id, and
        /// returns the cursor rows.
        /// </summary>
        public DataSet LoadPageHistory(string FORM_ID, int CompanyID, string Sys_Code, int CAM_APP_ID)
        {
            

            try
            {
                string strErrorMessage = null;
                DataSet objDataSet = new DataSet();
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _dataAdapter = new OracleDataAdapter();
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_SECURITY_LOG.GET_FORMS_BY_FORM_CODE";
                // Output Varchar2 parameters need a buffer size for ODP.NET to return text into;
                // 4000 is set on both the code and the message.
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;
                // No value is sent in; after execution the parameter holds the cursor the
                // procedure opened, and Fill reads its rows.
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                // The procedure sees only the name string P_FORM_CODE; the C# field name plays no
                // part in binding.
                _FORM_ID = _cmdCommand.Parameters.Add("P_FORM_CODE", OracleDbType.NVarchar2);
                _FORM_ID.Direction = ParameterDirection.Input;
                _FORM_ID.Value = FORM_ID;

                // The system code goes to P_CAM_SYS_CODE as Varchar2 here, while LoadPageByRole
                // uses P_SYS_CODE as NVarchar2.
                _SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                _SYS_CODE.Direction = ParameterDirection.Input;
                _SYS_CODE.Value = Sys_Code;

                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = CAM_APP_ID;

                UtilitiesDAL.ProcessConnection(this._conConnection);
                 // With BindByName, parameters match the procedure by name. Without it, ODP.NET
                 // would bind them by position in the order added (error code, message, cursor,
                 // then inputs), and that order need not match the procedure's declaration.
                 _cmdCommand.BindByName = true;
                _dataAdapter.SelectCommand = _cmdCommand;
                // Fill executes the command and loads the cursor rows into a table named "USERS";
                // the other methods use the same table name whatever their procedure returns.
                _dataAdapter.Fill(objDataSet, "USERS");
                // Only text other than "null" is raised. For example, a message "Form not found"
                // is thrown with that text, while "null" lets the filled DataSet be returned.
                strErrorMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();            
                if (strErrorMessage != null && strErrorMessage!= "null")
                {
                    throw new Exception(strErrorMessage);
                }
                // Closed here on the success path; the catch below closes it when Fill or the
                // error check throws.
                _conConnection.Close();           
                return objDataSet;
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                // This method passes the caught message through unchanged; the other four replace
                // it with the text LogLibrary.WriteErrorLog returns.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }       
        /// <summary>
        /// Calls GET_FORMS_BY_GROUP_ID, filtering by group, system code, company and application.
        /// It is the only method that sends P_SYS_CODE.
        /// </summary>
        public DataSet LoadPageByRole(int GROUP_ID, string SYS_CODE, int CompanyID, int CAM_APP_ID)
        {            
            try
            {
                string strErrorMessage = null;
                DataSet objDataSet = new DataSet();
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _dataAdapter = new OracleDataAdapter();
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_SECURITY_LOG.GET_FORMS_BY_GROUP_ID";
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
                _GROUP_ID = _cmdCommand.Parameters.Add("P_GROUP_ID", OracleDbType.Int32);
                _GROUP_ID.Direction = ParameterDirection.Input;
                _GROUP_ID.Value = GROUP_ID;

                _SYS_CODE = _cmdCommand.Parameters.Add("P_SYS_CODE", OracleDbType.NVarchar2);
                _SYS_CODE.Direction = ParameterDirection.Input;
                _SYS_CODE.Value = SYS_CODE;

                // Company and application ids are plain ints here, so both always go to the
                // procedure as values, never as NULL.
                _COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _COM_ID.Direction = ParameterDirection.Input;
                _COM_ID.Value = CompanyID;

                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = CAM_APP_ID;

                UtilitiesDAL.ProcessConnection(this._conConnection);
                 _cmdCommand.BindByName = true;
                _dataAdapter.SelectCommand = _cmdCommand;
                _dataAdapter.Fill(objDataSet, "USERS");
                // The connection closes before the error check. P_ERROR_MSG was already filled
                // during Fill, so it can still be read, and the Close further down runs a second
                // time.
                _conConnection.Close();          
                strErrorMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();            
                if (strErrorMessage != null && strErrorMessage != "null")
                {
                    throw new Exception(strErrorMessage);
                }
                _conConnection.Close();
                return objDataSet;
            }
            catch (Exception ex)
            {
                _conConnection.Close();

                // The new exception's message is whatever LogLibrary.WriteErrorLog returns for the
                // caught exception, so callers see that text rather than the database message.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
          
        /// <summary>
        /// Calls GET_FORMS_GROUPS_HISTORY for one form code within a company and group, all three
        /// required.
        /// </summary>
        public DataSet LoadHistoryPage(string FORM_CODE, int CompanyID, int Group_ID)
        {
            

            try
            {
                string strErrorMessage = null;
                DataSet objDataSet = new DataSet();
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _dataAdapter = new OracleDataAdapter();
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_SECURITY_LOG.GET_FORMS_GROUPS_HISTORY";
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
      

                // P_FORM_CODE is bound as Varchar2 here but as NVarchar2 in LoadPageHistory and
                // LoadControlsPage.
                _FORM_CODE = _cmdCommand.Parameters.Add("P_FORM_CODE", OracleDbType.Varchar2);
                _FORM_CODE.Direction = ParameterDirection.Input;
                _FORM_CODE.Value = FORM_CODE;

                _COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _COM_ID.Direction = ParameterDirection.Input;
                _COM_ID.Value = CompanyID;

                // Group_ID is a non-nullable int in this method, unlike the nullable group in the
                // two control methods below.
                _GROUP_ID = _cmdCommand.Parameters.Add("P_GROUP_ID", OracleDbType.Int32);
                _GROUP_ID.Direction = ParameterDirection.Input;
                _GROUP_ID.Value = Group_ID;


                UtilitiesDAL.ProcessConnection(this._conConnection);
                 _cmdCommand.BindByName = true;
                _dataAdapter.SelectCommand = _cmdCommand;
                _dataAdapter.Fill(objDataSet, "USERS");                
                // Same rule as the other methods: the literal "null" means success, and any other
                // message is thrown and then caught below.
                strErrorMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();            
                if (strErrorMessage != null && strErrorMessage != "null")
                {
                    throw new Exception(strErrorMessage);
                }
                _conConnection.Close();
                return objDataSet;
            }
            catch (Exception ex)
            {
                // Closes the connection assigned at the start of this call before the exception
                // leaves the method.
                _conConnection.Close();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        /// <summary>
        /// Calls GET_CONTROLS_IN_PAGES for a form code and user name, with an optional group.
        /// </summary>
        public DataSet LoadControlsPage(string FORM_CODE, string UserName, int? Group_ID)
        {
           

            try
            {
                string strErrorMessage = null;
                DataSet objDataSet = new DataSet();
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _dataAdapter = new OracleDataAdapter();
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_SECURITY_LOG.GET_CONTROLS_IN_PAGES";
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

                _FORM_CODE = _cmdCommand.Parameters.Add("P_FORM_CODE", OracleDbType.NVarchar2);
                _FORM_CODE.Direction = ParameterDirection.Input;
                _FORM_CODE.Value = FORM_CODE;

                // The user name is bound as NVarchar2 and sent as given; this method performs no
                // lookup of the user.
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = UserName;

                _GROUP_ID = _cmdCommand.Parameters.Add("P_GROUP_ID", OracleDbType.Int32);
                _GROUP_ID.Direction = ParameterDirection.Input;
                // A missing group is sent as DBNull.Value so the procedure receives SQL NULL. For
                // example, Group_ID = 7 binds 7, and Group_ID = null binds NULL.
                _GROUP_ID.Value = Group_ID ?? (object)DBNull.Value;

                    UtilitiesDAL.ProcessConnection(this._conConnection);
                _cmdCommand.BindByName = true;
                    _dataAdapter.SelectCommand = _cmdCommand;
                    _dataAdapter.Fill(objDataSet, "USERS");            
                // Read after Fill because the output value is only set once the procedure has run.
                strErrorMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();            
                if (strErrorMessage != null && strErrorMessage != "null")
                    {
                        throw new Exception(strErrorMessage);
                    }
                _conConnection.Close();
                return objDataSet;
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                // Logs through LogLibrary.WriteErrorLog and rethrows with the text it returns.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        /// <summary>
        /// Calls GET_CONTROLS_HISTORY for one control within a company, with an optional group.
        /// </summary>
        public DataSet LoadControlsHistory(string CONTROL_ID, int Com_ID,int? Group_ID)
        {
         

            try
            {
                string strErrorMessage = null;
                DataSet objDataSet = new DataSet();
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _dataAdapter = new OracleDataAdapter();
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_SECURITY_LOG.GET_CONTROLS_HISTORY";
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

                // The control id arrives as a string and is bound as NVarchar2, not as a number.
                _CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", OracleDbType.NVarchar2);
                _CONTROL_ID.Direction = ParameterDirection.Input;
                _CONTROL_ID.Value = CONTROL_ID;

                _COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _COM_ID.Direction = ParameterDirection.Input;
                _COM_ID.Value = Com_ID;

                _GROUP_ID = _cmdCommand.Parameters.Add("P_GROUP_ID", OracleDbType.Int32);
                _GROUP_ID.Direction = ParameterDirection.Input;
                // As in LoadControlsPage, a null group becomes DBNull.Value so the procedure gets
                // SQL NULL instead of a number.
                _GROUP_ID.Value = Group_ID ?? (object)DBNull.Value;

                UtilitiesDAL.ProcessConnection(this._conConnection);
                 _cmdCommand.BindByName = true;
                _dataAdapter.SelectCommand = _cmdCommand;
                // The result table is again named "USERS", the same name every method in this
                // class uses.
                _dataAdapter.Fill(objDataSet, "USERS");
                strErrorMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();            
                if (strErrorMessage != null && strErrorMessage != "null")
                {
                    throw new Exception(strErrorMessage);
                }
                _conConnection.Close();
                return objDataSet;
            }
            catch (Exception ex)
            {
                // Closes the connection this call created before rethrowing with the WriteErrorLog
                // text.
                _conConnection.Close();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
    }
}
