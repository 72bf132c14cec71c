/*
 * Wraps the stored procedures of one Oracle package to search, read, insert, update and delete
 * external user records and to list external party values. Every public method follows one
 * pattern. It builds a fresh connection and stored-procedure command in the instance fields and
 * adds named parameters, including the P_ERROR_CODE and P_ERROR_MSG outputs. It then runs the
 * command and treats any P_ERROR_MSG text other than "null" as a failure. Every caught exception
 * is passed to LogLibrary.WriteErrorLog and rethrown as a new Exception whose message is that
 * call's result. Each call overwrites the shared fields, so overlapping calls on one instance
 * would share the same connection and command objects.
 */
using System;
using System.Data;
using Oracle.DataAccess.Client;
using OBRITIX.Framework.Common;
using JalvoTro.DAL;


namespace CoreComponents.Securities.DAL
{
    /// <summary>
    /// Data access for external users. Callers get back a DataSet, an open reader, ref values or
    /// nothing, depending on the method.
    /// </summary>
    public class EXTRA_USER_DAL
    {
        /// <summary>
        /// Read once, when the instance is constructed, from UtilitiesDAL. Every connection this
        /// class creates uses this string.
        /// </summary>
        private String _ConnectionString = JalvoTro.DAL.UtilitiesDAL.OracleConnectionString;
        /// <summary>
        /// Connection, command, reader and adapter are replaced at the start of each method, so
        /// they only ever describe the most recent call.
        /// </summary>
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        private OracleDataReader _dtrDataReader;
        private OracleDataAdapter _dataAdapter;
        private OracleParameter _RefCursor;
        /// <summary>
        /// These parameter fields only keep references to the parameters of the latest call.
        /// Results are read back through the command's Parameters collection by name, not through
        /// these fields.
        /// </summary>
        private OracleParameter _USERNAME;
        private OracleParameter _NAME;
        private OracleParameter _ID;
        private OracleParameter _PASSWORD;
        private OracleParameter _EXTRAPARTY;
        private OracleParameter _CREATIONDATE;
        private OracleParameter _GROUPNAME;
        private OracleParameter _LOGEDINUSER;
        private OracleParameter _OPERATORID;
        private OracleParameter _ERR_MSG;
        private OracleParameter _ERR_CODE;
        private OracleParameter _EXTRA_USER_NAME;
        private OracleParameter _MODIFIED_BY;
        private OracleParameter _MODIFICATION_DATE;
        private OracleParameter _CAM_APP_ID;
        private OracleParameter _EXTRA_PARTY_NAME;
        private OracleParameter _EXTRA_PARTY_VALUE;
        private OracleParameter _CRG_COM_ID;
        /// <summary>
        /// Runs the user search procedure and returns its ref cursor rows as a DataSet. LoginUser,
        /// UserName and Name are optional filters; Com_ID is always sent.
        /// </summary>
        public DataSet LoadBySearch(string LoginUser, string UserName, string Name, int Com_ID)
        {
            try
            {
                string ErrMsg = null;
                DataSet ds = new DataSet();
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _dataAdapter = new OracleDataAdapter();
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_EXTERNAL_USERS.GET_USERS";
                // Output buffers for the procedure's error code and message. The size of 300 caps
                // how much text the procedure can hand back through each one.
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 300;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 300;
                // The ref cursor output is what the data adapter reads to produce the rows of the
                // result table.
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                _LOGEDINUSER = _cmdCommand.Parameters.Add("P_CSR_USERNAME", OracleDbType.NVarchar2);
                _LOGEDINUSER.Direction = ParameterDirection.Input;
                // A null or empty filter is sent as SQL NULL rather than an empty string. For
                // example, UserName "" binds DBNull, while UserName "ab" binds 'ab'.
                _LOGEDINUSER.Value = string.IsNullOrEmpty(LoginUser) ? (object)DBNull.Value : LoginUser;
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME_SEARCH", OracleDbType.NVarchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = string.IsNullOrEmpty(UserName) ? (object)DBNull.Value : UserName;
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // Sent as given, so 0 or a negative value reaches the procedure unchanged.
                _CRG_COM_ID.Value = Com_ID;
                _NAME = _cmdCommand.Parameters.Add("P_NAME_SEARCH", OracleDbType.NVarchar2);
                _NAME.Direction = ParameterDirection.Input;
                _NAME.Value = string.IsNullOrEmpty(Name) ? (object)DBNull.Value : Name;


                UtilitiesDAL.ProcessConnection(_conConnection);
                // ODP.NET binds by position by default. Binding by name lets the parameters be
                // added here in an order that differs from the procedure's signature.
                _cmdCommand.BindByName = true;
                _dataAdapter.SelectCommand = _cmdCommand;
                // The rows land in a table named "GROUPS", which is the name callers must use to
                // find them in the DataSet.
                _dataAdapter.Fill(ds, "GROUPS");

                // Success is recognized only when the message's string form is exactly "null". Any
                // other text, such as "User exists", stops the method and becomes the exception
                // message.
                ErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                if (ErrMsg != null && ErrMsg != "null")
                {
                    // Closed before throwing. The catch below closes again, which ADO.NET allows
                    // on an already closed connection.
                    _conConnection.Close();
                    throw new Exception(ErrMsg.ToString());
                }
                _conConnection.Close();
                return ds;
            }
            catch (Exception ex)
            {
                // Runs for driver errors and for the P_ERROR_MSG exception thrown above alike, so
                // a procedure-reported error is logged and wrapped the same way as any other
                // failure.
                _conConnection.Close();
                // Writing Error log while execption happens.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);

            }
        }
        /// <summary>
        /// Looks up external users for a username and returns a live data reader over the
        /// procedure's ref cursor instead of a filled DataSet.
        /// </summary>
        public IDataReader getExtaUserById(string USERNAME)
        { 
            try
            {
                string ErrMsg = null;
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_EXTERNAL_USERS.GET_EXTERNAL_USERS";
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                // Output buffers here allow up to 4000 characters, larger than the search method's
                // 300.
                _ERR_CODE.Size = 4000;
                _ERR_CODE.Value = null;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 4000;
                _ERR_MSG.Value = null;
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                // Passed as is, without the empty-to-NULL mapping used by the search method.
                _USERNAME.Value = USERNAME;
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;

                // With CloseConnection, closing the returned reader also closes the connection. On
                // success nothing else closes it, so the caller owns that cleanup.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // Checked only after the reader is open. If the procedure reports an error, the
                // catch closes the connection and the reader is never returned.
                ErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                if (ErrMsg != null && ErrMsg != "null")
                {
                    throw new Exception(ErrMsg.ToString());
                }

                // The connection stays open until the caller closes this reader.
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                // Writing Error log while execption happens.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);

            }
        }


        /// <summary>
        /// Inserts one external user record through the insert procedure. It throws if the
        /// procedure fills P_ERROR_MSG, and otherwise returns the checked message.
        /// </summary>
        public string Insert(string ERR_CODE, string ERR_MSG, string EXTRUSERNAME, string PASSWORD, int EXTRAPARTY, string USERNAME, string LOGEDINUSER, DateTime CREATIONDATE, string GROUPNAME, string OPERATORID, int Com_ID)
        {
            try
            {
                string ErrMsg = null;
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_EXTERNAL_USERS.INS_CSR_EXTERNAL_USERS";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Size = 4000;
                // The caller's ERR_CODE and ERR_MSG strings are only assigned as initial values of
                // output parameters. The procedure's results are read back from the parameter
                // collection afterwards.
                _ERR_CODE.Value = ERR_CODE;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 4000;
                _ERR_MSG.Value = ERR_MSG;
                _EXTRA_USER_NAME = _cmdCommand.Parameters.Add("P_USERNAME_EXTERNAL", OracleDbType.Varchar2);
                _EXTRA_USER_NAME.Direction = ParameterDirection.Input;
                _EXTRA_USER_NAME.Value = EXTRUSERNAME;
                _PASSWORD = _cmdCommand.Parameters.Add("P_PASSWORD", OracleDbType.Varchar2);
                _PASSWORD.Direction = ParameterDirection.Input;
                _PASSWORD.Value = PASSWORD;
                _EXTRAPARTY = _cmdCommand.Parameters.Add("P_EXTERAL_PARTY", OracleDbType.Int32);
                _EXTRAPARTY.Direction = ParameterDirection.Input;
                _EXTRAPARTY.Value = EXTRAPARTY;
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = USERNAME;
                _LOGEDINUSER = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                _LOGEDINUSER.Direction = ParameterDirection.Input;
                _LOGEDINUSER.Value = LOGEDINUSER;
                // The creation date comes from the caller and is bound as an Oracle DATE; this
                // method does not take it from the clock.
                _CREATIONDATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                _CREATIONDATE.Direction = ParameterDirection.Input;
                _CREATIONDATE.Value = CREATIONDATE;
                _GROUPNAME = _cmdCommand.Parameters.Add("P_GROUP_NAME", OracleDbType.Varchar2);
                _GROUPNAME.Direction = ParameterDirection.Input;
                _GROUPNAME.Value = GROUPNAME;
                _OPERATORID = _cmdCommand.Parameters.Add("P_OPERATOR_ID", OracleDbType.Varchar2);
                _OPERATORID.Direction = ParameterDirection.Input;
                _OPERATORID.Value = OPERATORID;
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // Company id is bound for inserts, but the update method below sends no such
                // parameter.
                _CRG_COM_ID.Value = Com_ID;
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;

                // No rows are expected back; only the output parameters matter.
                _cmdCommand.ExecuteNonQuery();
                ErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                if (ErrMsg != null && ErrMsg != "null")
                {
                    throw new Exception(ErrMsg.ToString());
                }
                _conConnection.Close();
                // This line is reached only when ErrMsg equals "null", so a successful insert
                // always returns that exact text.
                return ErrMsg;
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                // Writing Error log while execption happens.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }

        }

        /// <summary>
        /// Reads one external user by id and copies its columns into the ref arguments. ID is both
        /// the lookup key and, after a match, overwritten with the row's ID column.
        /// </summary>
        public void getExtaUserDetailsById(string ERR_CODE, string ERR_MSG, ref int ID,
         ref string USERNAME, ref string PASSWORD, ref int EXTRAPARTY, ref string LOGEDINUSER, 
         ref string PARENTNAME, ref string EXTERNAL_PARTY_NAME, 
            ref DateTime CREATIONDATE, ref string GROUPNAME, ref string OPERATORID)
        {
            try
            {
                string ErrMsg = null;
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_EXTERNAL_USERS.GET_EXTERNAL_USERS_DET";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                // Output parameters start with the caller's ERR_CODE and ERR_MSG values, as in
                // Insert.
                _ERR_CODE.Value = ERR_CODE;
                _ERR_CODE.Size = 4000;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = ERR_MSG;
                _ERR_MSG.Size = 4000;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                _ID.Direction = ParameterDirection.Input;
                // The incoming ref ID is the only filter sent to the procedure.
                _ID.Value = ID;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // When the cursor has no rows, every ref argument keeps the value the caller
                // passed in, and no error is raised here.
                if (_dtrDataReader.HasRows)
                {
                    // Only the first row is read; any further rows are ignored.
                    _dtrDataReader.Read();

                    // Convert.ToInt32 and Convert.ToDateTime throw on a database NULL, while
                    // Convert.ToString turns NULL into an empty string. A NULL ID, EXTERAL_PARTY
                    // or CREATION_DATE therefore ends in the catch block.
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

                // The error check follows the copying, so a call that throws may already have
                // overwritten some ref arguments.
                ErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                if (ErrMsg != null && ErrMsg != "null")
                {
                    throw new Exception(ErrMsg.ToString());
                }

                // Reader and connection are disposed only on success. The error path just closes
                // the connection.
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();
                _conConnection.Close();
                _conConnection.Dispose();
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                // Writing Error log while execption happens.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);

            }
        }
        /// <summary>
        /// Updates an existing external user identified by ID with the supplied values and returns
        /// nothing. Failures surface only as exceptions.
        /// </summary>
        public void Update(string ERR_CODE, string ERR_MSG, int ID, string EXTERNAL_USER_NAME, int EXTRAPARTY, string USERNAME, string MODIFIED_BY, DateTime MODIFICATION_DATE, string GROUPNAME, string OPERATORID)
        {
            try
            {
                string ErrMsg = null;
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_EXTERNAL_USERS.UPD_CSR_EXTERNAL_USERS";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Size = 4000;
                _ERR_CODE.Value = ERR_CODE;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 4000;
                _ERR_MSG.Value = ERR_MSG;
                _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                _ID.Direction = ParameterDirection.Input;
                // ID selects the row to update; it is bound as Int32.
                _ID.Value = ID;
                _EXTRA_USER_NAME = _cmdCommand.Parameters.Add("P_USERNAME_EXTERNAL", OracleDbType.Varchar2);
                _EXTRA_USER_NAME.Direction = ParameterDirection.Input;
                _EXTRA_USER_NAME.Value = EXTERNAL_USER_NAME;
                _EXTRAPARTY = _cmdCommand.Parameters.Add("P_EXTERAL_PARTY", OracleDbType.Int32);
                _EXTRAPARTY.Direction = ParameterDirection.Input;
                _EXTRAPARTY.Value = EXTRAPARTY;
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = USERNAME;
                _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", OracleDbType.Varchar2);
                _MODIFIED_BY.Direction = ParameterDirection.Input;
                _MODIFIED_BY.Value = MODIFIED_BY;
                _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", OracleDbType.Date);
                _MODIFICATION_DATE.Direction = ParameterDirection.Input;
                // Modification date is taken from the caller, like the creation date in Insert.
                _MODIFICATION_DATE.Value = MODIFICATION_DATE;
                _GROUPNAME = _cmdCommand.Parameters.Add("P_GROUP_NAME", OracleDbType.Varchar2);
                _GROUPNAME.Direction = ParameterDirection.Input;
                _GROUPNAME.Value = GROUPNAME;
                _OPERATORID = _cmdCommand.Parameters.Add("P_OPERATOR_ID", OracleDbType.Varchar2);
                _OPERATORID.Direction = ParameterDirection.Input;
                _OPERATORID.Value = OPERATORID;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;

                // Any rows affected count is ignored; success is judged solely by P_ERROR_MSG.
                _cmdCommand.ExecuteNonQuery();
                ErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                if (ErrMsg != null && ErrMsg != "null")
                {
                    throw new Exception(ErrMsg.ToString());
                }
                _conConnection.Close();
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                // Writing Error log while execption happens.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);

            }
        }
        /// <summary>
        /// Deletes external users by id, one procedure call and one connection per list element, in
        /// list order. An empty list makes no calls.
        /// </summary>
        public void Delete(System.Collections.ArrayList arr)
        {
            try
            {
                string ErrMsg = null;
                // Stops at the first failing id. Deletes already run for earlier elements are not
                // undone by this method.
                for (int i = 0; i < arr.Count; ++i)
                {
                    // Each element goes through Convert.ToInt32, so both the string "15" and the
                    // integer 15 yield id 15. A non-numeric element throws and ends the loop.
                    int ID = Convert.ToInt32(arr[i]);
                    _conConnection = new OracleConnection();
                    _cmdCommand = new OracleCommand();
                    _conConnection.ConnectionString = _ConnectionString;
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    _cmdCommand.CommandText = "IDPKG_EXTERNAL_USERS.DEL_CSR_EXTERNAL_USERS";

                    // Unlike the other methods, these outputs are NVarchar2 with room for 200
                    // characters.
                    _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NVarchar2);
                    _ERR_CODE.Direction = ParameterDirection.Output;
                    _ERR_CODE.Value = null;
                    _ERR_CODE.Size = 200;
                    _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NVarchar2);
                    _ERR_MSG.Direction = ParameterDirection.Output;
                    _ERR_MSG.Value = null;
                    _ERR_MSG.Size = 200;

                    _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                    _ID.Direction = ParameterDirection.Input;
                    _ID.Value = ID;
                    // A new connection is set up for each id inside the loop rather than shared
                    // across the whole list.
                    UtilitiesDAL.ProcessConnection(_conConnection);
                    _cmdCommand.BindByName = true;

                    // Each id is deleted in its own command, so deletes in this loop are not
                    // grouped into one unit.
                    _cmdCommand.ExecuteNonQuery();
                    ErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                    if (ErrMsg != null && ErrMsg != "null")
                    {
                        // Closes this iteration's connection before raising the procedure's
                        // message. The catch then logs and wraps it.
                        _conConnection.Close();
                        throw new Exception(ErrMsg.ToString());
                    }
                    // Closed at the end of every successful iteration, before the next id creates
                    // its own connection.
                    _conConnection.Close();
                }

            }
            catch (Exception ex)
            {
                _conConnection.Close();
                // Writing Error log while execption happens.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Fetches external party values for the given party, username, id and company, and returns
        /// them as a DataSet.
        /// </summary>
        public DataSet LoadExtarnalParty(int EXTRAID, string USERNAME,int ID, int Com_ID)
        {  
            try
            {
                string ErrMsg = null;
                DataSet ds = new DataSet();
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _dataAdapter = new OracleDataAdapter();
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "IDPKG_EXTERNAL_USERS.GET_EXTERNAL_PARTY_VAL";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Size = 4000;
                _ERR_CODE.Value = null;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 4000;
                _ERR_MSG.Value = null;
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                _EXTRAPARTY = _cmdCommand.Parameters.Add("P_EXTERNAL_PARTY_VAL", OracleDbType.Int32);
                _EXTRAPARTY.Direction = ParameterDirection.Input;
                // EXTRAID is bound to P_EXTERNAL_PARTY_VAL, while ID goes to a separate P_ID
                // parameter below.
                _EXTRAPARTY.Value = EXTRAID;
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                // USERNAME is sent as given; null or empty values are not mapped to DBNull here.
                _USERNAME.Value = USERNAME;
                _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = ID;
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = Com_ID;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dataAdapter.SelectCommand = _cmdCommand;
                // Results are stored in a table named "USERS".
                _dataAdapter.Fill(ds, "USERS");

                ErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                if (ErrMsg != null && ErrMsg != "null")
                {
                    // Thrown without closing first; the catch below closes the connection before
                    // logging.
                    throw new Exception(ErrMsg.ToString());
                }
                _conConnection.Close();
                return ds;

            }
            catch (Exception ex)
            {
                _conConnection.Close();
                // Writing Error log while execption happens.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);

            }
        }

      
    }
}
