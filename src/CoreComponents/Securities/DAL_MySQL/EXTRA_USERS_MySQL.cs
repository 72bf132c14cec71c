/*
 * Runs MySQL stored procedures that search, read, insert, update and delete external user records,
 * and loads external party values for a company. Each method builds a new connection and a
 * stored-procedure command from the connection string captured when the instance was created. It
 * adds P_ERROR_CODE and P_ERROR_MSG output parameters and its own inputs, then runs the command.
 * The connection, command, reader, adapter and parameter fields are shared instance state, and
 * every call replaces them, so they only ever hold the most recent call's objects. getExtaUserById
 * is the one method that hands back an open reader: the caller must close it to release the
 * connection.
 */
using JalvoTro.DAL;
using System;
using MySql.Data.MySqlClient;
using System.Data;

namespace CoreComponents.Securities.DAL_MySQL
{
    /// <summary>
    /// Description : database access functions related to EXTRA_USERS
    /// </summary>
    public class EXTRA_USERS_MySQL
    {
        #region private members

        /// <summary>
        /// Read once when the instance is constructed, so every method on this instance uses that
        /// value even if UtilitiesDAL.MySQLConnectionString changes later.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.MySQLConnectionString;
        private MySqlConnection _conConnection; // The data connection to the database
        private MySqlCommand _cmdCommand; // The command we will be using during this
        private MySqlDataReader _dtrDataReader; // This will hold our data reader
        private MySqlDataAdapter _dataAdapter; // The data adapter we will fill
        private MySqlParameter _RefCursor; // recordset
        /// <summary>
        /// The parameter fields below are reassigned by whichever method builds a command. After a
        /// call they point at that call's parameters and carry no meaning between calls.
        /// </summary>
        private MySqlParameter _USERNAME; // USERNAME
        private MySqlParameter _NAME;// NAME
        private MySqlParameter _ID;//ID
        private MySqlParameter _CRG_COM_ID;//Company id
        private MySqlParameter _PASSWORD;//PASSWORD
        private MySqlParameter _EXTRAPARTY;//EXTRAPARTY
        private MySqlParameter _CREATIONDATE;//CREATIONDATE
        private MySqlParameter _GROUPNAME;//GROUPNAME
        private MySqlParameter _LOGEDINUSER;//LOGEDINUSER
        private MySqlParameter _OPERATORID;//OPERATORID
        private MySqlParameter _ERR_MSG; // error message
        private MySqlParameter _ERR_CODE; // error code
        private MySqlParameter _EXTRA_USER_NAME;//IE USERNAME
        private MySqlParameter _MODIFIED_BY;// MODIFIED_BY
        private MySqlParameter _MODIFICATION_DATE;// MODIFICATION_DATE
        private MySqlParameter _CAM_APP_ID;// CAM_APP_ID       
        private MySqlParameter _EXTRA_PARTY_NAME;
        private MySqlParameter _EXTRA_PARTY_VALUE;
        #endregion

        #region public methods
        /// <summary>
        /// Function name: LoadBySearch
        /// Description  : Generic Load By Criteria
        /// </summary>
        public DataSet LoadBySearch(string LoginUser, string UserName, string Name, int Com_ID)
        {
            // Returns a DataSet with one table named GROUPS, filled from
            // IDPKG_EXTERNAL_USERS_GET_USERS. On any failure the connection is closed and a plain
            // Exception carrying the original message and inner exception is thrown.
            try
            {
                DataSet dsDataSet = new DataSet();
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_EXTERNAL_USERS_GET_USERS";
                // The error code and message are declared as outputs so the procedure's signature
                // is matched, but this method never reads them after the fill.
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = System.Data.ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _LOGEDINUSER = _cmdCommand.Parameters.Add("P_CSR_USERNAME", MySqlDbType.VarChar);
                _LOGEDINUSER.Direction = System.Data.ParameterDirection.Input;
                // Null or empty criteria are sent as SQL NULL rather than as an empty string. For
                // example, LoginUser "" or null becomes DBNull.Value, while "jdoe" is passed
                // through unchanged. The same rule applies to UserName and Name below.
                _LOGEDINUSER.Value = string.IsNullOrEmpty(LoginUser) ? (object)DBNull.Value : LoginUser;
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME_SEARCH", MySqlDbType.VarChar);
                _USERNAME.Direction = System.Data.ParameterDirection.Input;
                _USERNAME.Value = string.IsNullOrEmpty(UserName) ? (object)DBNull.Value : UserName;
                _NAME = _cmdCommand.Parameters.Add("P_NAME_SEARCH", MySqlDbType.VarChar);
                _NAME.Direction = System.Data.ParameterDirection.Input;
                _NAME.Value = string.IsNullOrEmpty(Name) ? (object)DBNull.Value : Name;
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                // The company id is always sent as given, including 0, since an int cannot be null
                // here.
                _CRG_COM_ID.Value = Com_ID;

                // The connection is opened before Fill, and DbDataAdapter.Fill leaves an
                // already-open connection open. That is why the explicit Close after the fill is
                // needed.
                _conConnection.Open();
                _dataAdapter.SelectCommand = _cmdCommand;
                // The table name GROUPS is what callers will find in dsDataSet.Tables, whatever
                // rows the procedure returns.
                _dataAdapter.Fill(dsDataSet, "GROUPS");
                _conConnection.Close();

                return dsDataSet;
            }
            catch (Exception _err)
            {
                // The connection is closed before rethrowing so a failed fill does not keep it
                // open. The new Exception keeps only the original message and its inner exception,
                // not the original exception object or type.
                _conConnection.Close();
                throw new Exception(_err.Message, _err.InnerException);
            }
        }

        /// <summary>
        /// Function name : getExtaUserById
        /// To provide the User details for the selected the user.
        /// </summary>
        /// <param name="USERNAME"></param>
        public IDataReader getExtaUserById(string USERNAME)
        {
            // Looks up external users by USERNAME through IDPKG_EXTERNAL_USERS_GET_EXTERNAL_USERS
            // and returns the live data reader rather than a copied result. The connection stays
            // open after this method returns, and the caller owns the reader.
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_EXTERNAL_USERS_GET_EXTERNAL_USERS";
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = System.Data.ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                _USERNAME.Direction = System.Data.ParameterDirection.Input;
                // USERNAME is passed as-is, unlike LoadBySearch, so an empty string is sent as an
                // empty string and not converted to NULL.
                _USERNAME.Value = USERNAME;
               

                _conConnection.Open();
                // CommandBehavior.CloseConnection ties the connection's lifetime to the reader:
                // closing or disposing the returned reader also closes the connection. The caller
                // must do so, for example with a using block.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;

            }
            catch (Exception _err)
            {
                // Cleanup on failure: if the connection was opened, it and the command are closed
                // and disposed. Any reader held in the field is closed too before a plain
                // Exception with the original message and inner exception is thrown.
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
                throw new Exception(_err.Message, _err.InnerException);
            }
        }

        /// <summary>
        /// Function name: Insert
        /// Description  : used to save the external user
        /// </summary>
        public string Insert(string ERR_CODE, string ERR_MSG, string EXTRUSERNAME, string PASSWORD, int EXTRAPARTY, string USERNAME,
           string LOGEDINUSER, DateTime CREATIONDATE, string GROUPNAME, string OPERATORID, int Com_ID)
        {
            // Saves a new external user via IDPKG_EXTERNAL_USERS_INS_CSR_EXTERNAL_USERS and
            // returns the text the procedure places in P_ERROR_MSG. The caller inspects that
            // returned string to learn the outcome, since a procedure-level error reported through
            // the output does not throw here.
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_EXTERNAL_USERS_INS_CSR_EXTERNAL_USERS";
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = System.Data.ParameterDirection.Output;
                // ERR_CODE and ERR_MSG are assigned to output-direction parameters. The result
                // this method returns is the message value read after execution, and the error
                // code output is never read.
                _ERR_CODE.Value = ERR_CODE;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                _ERR_MSG.Value = ERR_MSG;
                _EXTRA_USER_NAME = _cmdCommand.Parameters.Add("P_USERNAME_EXTERNAL", MySqlDbType.VarChar);
                _EXTRA_USER_NAME.Direction = System.Data.ParameterDirection.Input;
                _EXTRA_USER_NAME.Value = EXTRUSERNAME;
                _PASSWORD = _cmdCommand.Parameters.Add("P_PASSWORD", MySqlDbType.VarChar);
                _PASSWORD.Direction = System.Data.ParameterDirection.Input;
                _PASSWORD.Value = PASSWORD;
                // The parameter name P_EXTERAL_PARTY must match the stored procedure's declared
                // parameter name exactly as spelled, here and in Update.
                _EXTRAPARTY = _cmdCommand.Parameters.Add("P_EXTERAL_PARTY", MySqlDbType.Int32);
                _EXTRAPARTY.Direction = System.Data.ParameterDirection.Input;
                _EXTRAPARTY.Value = EXTRAPARTY;
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                _USERNAME.Direction = System.Data.ParameterDirection.Input;
                _USERNAME.Value = USERNAME;
                _LOGEDINUSER = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarChar);
                _LOGEDINUSER.Direction = System.Data.ParameterDirection.Input;
                _LOGEDINUSER.Value = LOGEDINUSER;
                _CREATIONDATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", MySqlDbType.DateTime);
                _CREATIONDATE.Direction = System.Data.ParameterDirection.Input;
                _CREATIONDATE.Value = CREATIONDATE;
                _GROUPNAME = _cmdCommand.Parameters.Add("P_GROUP_NAME", MySqlDbType.VarChar);
                _GROUPNAME.Direction = System.Data.ParameterDirection.Input;
                _GROUPNAME.Value = GROUPNAME;
                _OPERATORID = _cmdCommand.Parameters.Add("P_OPERATOR_ID", MySqlDbType.VarChar);
                _OPERATORID.Direction = System.Data.ParameterDirection.Input;
                _OPERATORID.Value = OPERATORID;
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                _CRG_COM_ID.Value = Com_ID;
                             
                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
                // Read after ExecuteNonQuery, because output values are only populated once the
                // procedure has run. If the procedure leaves the message as SQL NULL,
                // DBNull.Value.ToString() yields an empty string, so "" is returned.
                string strErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                _conConnection.Close();
                return strErrMsg;
            }
            catch (Exception _err)
            {
                _conConnection.Close();
                throw new Exception(_err.Message, _err.InnerException);
            }
        }

        /// <summary>
        /// Function name: getExtaUserDetailsById.
        /// Description  : Used to get the user details to be assigned to Group.
        /// </summary>
        public void getExtaUserDetailsById(string ERR_CODE, string ERR_MSG, ref int ID, ref string USERNAME, ref string PASSWORD,
            ref int EXTRAPARTY,  ref string LOGEDINUSER,ref string PARENTNAME,ref string EXTERNAL_PARTY_NAME, ref DateTime CREATIONDATE, ref string GROUPNAME, ref string OPERATORID)
        {
            // Loads one external user's details by ID from
            // IDPKG_EXTERNAL_USERS_GET_EXTERNAL_USERS_DET and writes them back through the ref
            // arguments instead of returning a value. ERR_CODE and ERR_MSG are only passed in and
            // nothing is reported back through them.
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_EXTERNAL_USERS_GET_EXTERNAL_USERS_DET";
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = System.Data.ParameterDirection.Output;
                _ERR_CODE.Value = ERR_CODE;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                _ERR_MSG.Value = ERR_MSG;
                _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                _ID.Direction = System.Data.ParameterDirection.Input;
                // ID serves as both the lookup key sent here and an output overwritten from the
                // row's ID column below.
                _ID.Value = ID;              
                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // When no row matches, every ref argument keeps the value the caller passed in, so
                // callers cannot tell "not found" from unchanged input by the values alone.
                if (_dtrDataReader.HasRows)
                {
                    // Only the first row is read. Any further rows the procedure returns are
                    // ignored.
                    _dtrDataReader.Read();

                    // Convert.ToString turns a DBNull column into an empty string, but
                    // Convert.ToInt32 and Convert.ToDateTime throw on DBNull. A NULL ID,
                    // EXTERAL_PARTY or CREATION_DATE therefore ends in the catch block. Note that
                    // LOGEDINUSER is filled from the USERNAME column, not from a created-by
                    // column.
                    ID = Convert.ToInt32(_dtrDataReader["ID"]);
                    USERNAME = Convert.ToString(_dtrDataReader["USERNAME_EXTERNAL"]);
                    PASSWORD = Convert.ToString(_dtrDataReader["PASSWORD"]);
                    EXTRAPARTY = Convert.ToInt32(_dtrDataReader["EXTERAL_PARTY"]);
                    LOGEDINUSER = Convert.ToString(_dtrDataReader["USERNAME"]);
                    PARENTNAME = Convert.ToString(_dtrDataReader["PARENTNAME"]);
                    EXTERNAL_PARTY_NAME = Convert.ToString(_dtrDataReader["EXTERNAL_PARTY_NAME"]);
                    CREATIONDATE = Convert.ToDateTime(_dtrDataReader["CREATION_DATE"]);
                    GROUPNAME = Convert.ToString(_dtrDataReader["GROUP_NAME"]);
                    OPERATORID = Convert.ToString(_dtrDataReader["OPERATOR_ID"]);
               }

                // The reader is closed before the connection. With CloseConnection, closing the
                // reader already closes the connection, so the second Close is harmless.
                _dtrDataReader.Close();
                _conConnection.Close();
            }
            catch (Exception _err)
            {
                // The same cleanup as in getExtaUserById: the open connection and the command are
                // disposed, then the reader, before a plain Exception with the original message
                // and inner exception is rethrown.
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
                throw new Exception(_err.Message, _err.InnerException);
            }
        }

        /// <summary>
        /// Function name: Update
        /// Description  : Used to update the external user information
        /// </summary>
        public void Update(string ERR_CODE, string ERR_MSG, int ID, string EXTERNAL_USER_NAME, int EXTRAPARTY, 
            string USERNAME, string MODIFIED_BY, DateTime MODIFICATION_DATE, string GROUPNAME, string OPERATORID)
        {
            // Updates an external user identified by ID through
            // IDPKG_EXTERNAL_USERS_UPD_CSR_EXTERNAL_USERS. It returns nothing, so the procedure's
            // error code and message outputs are discarded and only a thrown exception signals
            // failure.
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_EXTERNAL_USERS_UPD_CSR_EXTERNAL_USERS";
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = System.Data.ParameterDirection.Output;
                _ERR_CODE.Value = ERR_CODE;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                _ERR_MSG.Value = ERR_MSG;
                _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                _ID.Direction = System.Data.ParameterDirection.Input;
                _ID.Value = ID;
                _EXTRA_USER_NAME = _cmdCommand.Parameters.Add("P_USERNAME_EXTERNAL", MySqlDbType.VarChar);
                _EXTRA_USER_NAME.Direction = System.Data.ParameterDirection.Input;
                _EXTRA_USER_NAME.Value = EXTERNAL_USER_NAME;
                _EXTRAPARTY = _cmdCommand.Parameters.Add("P_EXTERAL_PARTY", MySqlDbType.Int32);
                _EXTRAPARTY.Direction = System.Data.ParameterDirection.Input;
                _EXTRAPARTY.Value = EXTRAPARTY;
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                _USERNAME.Direction = System.Data.ParameterDirection.Input;
                _USERNAME.Value = USERNAME;
                _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", MySqlDbType.VarChar);
                _MODIFIED_BY.Direction = System.Data.ParameterDirection.Input;
                _MODIFIED_BY.Value = MODIFIED_BY;
                _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", MySqlDbType.DateTime);
                _MODIFICATION_DATE.Direction = System.Data.ParameterDirection.Input;
                _MODIFICATION_DATE.Value = MODIFICATION_DATE;
                _GROUPNAME = _cmdCommand.Parameters.Add("P_GROUP_NAME", MySqlDbType.VarChar);
                _GROUPNAME.Direction = System.Data.ParameterDirection.Input;
                _GROUPNAME.Value = GROUPNAME;
                _OPERATORID = _cmdCommand.Parameters.Add("P_OPERATOR_ID", MySqlDbType.VarChar);
                _OPERATORID.Direction = System.Data.ParameterDirection.Input;
                _OPERATORID.Value = OPERATORID;

                _conConnection.Open();
                // ExecuteNonQuery is used because no result set is expected. The rows-affected
                // count it returns is not checked, so an ID that matches nothing completes
                // silently.
                _cmdCommand.ExecuteNonQuery();
                _conConnection.Close();
            }
            catch (Exception _err)
            {
                _conConnection.Close();
                throw new Exception(_err.Message, _err.InnerException);
            }
        }

        /// <summary>
        /// Function name: Delete
        /// Description  : used to delete the external users
        /// </summary>
        public string Delete(System.Collections.ArrayList arr)
        {
            // Deletes each ID in arr with its own connection and command, one procedure call per
            // element, in list order. A failure partway stops the loop, and the IDs already
            // processed stay deleted, as each call runs on its own.
            for (int i = 0; i < arr.Count; i++)
            {
                // Each element is converted with Convert.ToInt32, so boxed ints and numeric
                // strings both work, e.g. "42" or 42 gives 42. A non-numeric string throws a
                // FormatException before that item's command is built.
                int ID = Convert.ToInt32(arr[i]);

                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_EXTERNAL_USERS_DEL_CSR_EXTERNAL_USERS";
                // Unlike the other methods, the error code here is declared as Int32, matching
                // this procedure's output type.
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.Int32);
                _ERR_CODE.Direction = System.Data.ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                // The output message is given an explicit Size of 200, which bounds how much of
                // the procedure's message text can come back through the parameter.
                _ERR_MSG.Size = 200;
                _ERR_MSG.Value = null;
                _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                _ID.Direction = System.Data.ParameterDirection.Input;
                _ID.Value = ID;

                // try/finally without catch: the connection is always closed, but exceptions
                // propagate to the caller unwrapped. This differs from the other methods, which
                // rethrow a new Exception.
                try
                {
                    _conConnection.Open();
                    _cmdCommand.ExecuteNonQuery();                
                }
                finally
                {
                    _conConnection.Close();
                }
            }
            // Only the message from the last ID's command is returned, because _cmdCommand is
            // replaced on every iteration. Messages produced for earlier IDs are lost.
            return UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERROR_MSG"].Value);
        }

        ///Funtion Name : LoadExtarnalParty
        ///Description : Used to load the data in the drop down based on the external id
        public DataSet LoadExtarnalParty(int EXTRAID, string USERNAME, int ID, int Com_ID)
        {
            // Fills a DataSet table named USERS with external party values from
            // IDPKG_EXTERNAL_USERS_GET_EXTERNAL_PARTY_VAL, filtered by party, user name, user ID
            // and company. It returns that DataSet for binding to a drop-down.
            try
            {
                DataSet dsDataSet = new DataSet();
                 _conConnection = new MySqlConnection();
                 _cmdCommand = new MySqlCommand();
                 _conConnection.ConnectionString = _ConnectionString;
                _dataAdapter = new MySqlDataAdapter();
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_EXTERNAL_USERS_GET_EXTERNAL_PARTY_VAL";
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = System.Data.ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _EXTRAPARTY = _cmdCommand.Parameters.Add("P_EXTERNAL_PARTY_VAL", MySqlDbType.Int32);
                _EXTRAPARTY.Direction = System.Data.ParameterDirection.Input;
                // The EXTRAID argument is sent as P_EXTERNAL_PARTY_VAL, while Insert and Update
                // send their party value as P_EXTERAL_PARTY.
                _EXTRAPARTY.Value = EXTRAID;
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                _USERNAME.Direction = System.Data.ParameterDirection.Input;
                _USERNAME.Value = USERNAME;
                _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                _ID.Direction = System.Data.ParameterDirection.Input;
                _ID.Value = ID;                
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                _CRG_COM_ID.Value = Com_ID;

                 _conConnection.Open();
                _dataAdapter.SelectCommand = _cmdCommand;
                // The connection is already open, so Fill leaves it open. The explicit Close on
                // the next line releases it before the DataSet is returned.
                _dataAdapter.Fill(dsDataSet, "USERS");           
                _conConnection.Close();
                return dsDataSet;
            }
            catch (Exception _err)
            {
                // On failure the connection is closed, then a plain Exception carrying only the
                // original message and inner exception is thrown.
                _conConnection.Close();
                throw new Exception(_err.Message, _err.InnerException);
            }
        }
        #endregion
    }
}
