/*
 * Wraps Oracle stored procedures that read and write application records. Each method builds a
 * stored-procedure command, binds its parameters by name, hands the connection to
 * UtilitiesDAL.ProcessConnection and then executes it. Update and Insert raise the procedure's
 * P_ERROR_MSG text as an exception, Delete returns that text to the caller, and Load copies one
 * row into its ref arguments. LoadAll and the LOAD_ methods return a live OracleDataReader opened
 * with CommandBehavior.CloseConnection, so the caller owns that reader and closing it closes the
 * connection. Connection, command, reader and parameters live in instance fields that each call
 * reassigns, so one instance should not run two calls at the same time.
 */
using System;
using System.Linq;
using System.Data;
using Oracle.DataAccess.Client;

namespace Modules.DAL.DataBase
{
    /// <summary>
    /// Declared without an access modifier, so it is internal and only code in the same assembly
    /// can create it; each method builds its own connection and command, so one instance can serve
    /// calls made one after another.
    /// </summary>
    class APPLICATIONS_DAL
    {
        /// <summary>
        /// Read once when the instance is constructed; every method copies it into the fresh
        /// connection it creates.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.OracleConnectionString;
        /// <summary>
        /// Parameter handles are reassigned by whichever method ran last; no value in them carries
        /// over from one call to the next.
        /// </summary>
        OracleParameter _ERR_MSG;
        OracleParameter _ERR_CODE;
        OracleParameter _USERNAME;
        OracleParameter _CRG_COM_ID;
        OracleParameter _ACTION_TYPE;
        /// <summary>
        /// Each method assigns new objects to these fields at its start, so after a call they refer
        /// only to that call's connection, command and reader.
        /// </summary>
        OracleConnection _conConnection;
        OracleCommand _cmdCommand;
        OracleDataReader _dtrDataReader;
        OracleDataAdapter _dataAdapter;
        OracleParameter _RefCursor;
        OracleParameter _ID;
        OracleParameter _NAME;
        OracleParameter _NAME2;
        OracleParameter _SHORT_NAME;
        OracleParameter _CAM_APP_ID;
        OracleParameter _ORG_APP_ID;
        OracleParameter _ORDER;
        OracleParameter _CreatedBy;
        OracleParameter _CreationDate;
        OracleParameter _ModifyBy;
        OracleParameter _ModificationDate;

        //********************************************************************************
        /// <summary>
        /// this function updates a record in APPLICATIONS Table
        /// </summary>        
        public void Update(int ID, string NAME, string NAME2, string SHORT_NAME, int? CAM_APP_ID, int? ORDER, string MODIFIEDBY, DateTime MODIFICATIONDATE, int Company_ID)
            {
                string ErrMsg = "";
                ///open connection
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                try
                {
                    // The using blocks dispose connection and command on exit, including when the
                    // error check below throws; the catch still refers to the same field objects.
                    using (_conConnection)
                    {
                        using (_cmdCommand)
                        {
                            // The connection string must be in place before ProcessConnection
                            // receives the connection, which happens only after every parameter is
                            // added.
                            _conConnection.ConnectionString = _ConnectionString;

                            ///specify connection type
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_APPLICATIONS_UPDATE";

                            ///prepare parameters
                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 4000;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 4000;
                            _ERR_MSG.Value = null;

                            _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                            _ID.Direction = ParameterDirection.Input;
                            _ID.Value = ID;

                            _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                            _NAME.Direction = ParameterDirection.Input;
                            _NAME.Value = NAME;

                            _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                            _NAME2.Direction = ParameterDirection.Input;
                            // A null C# string is sent as DBNull so the column receives SQL NULL;
                            // NAME and MODIFIEDBY are passed exactly as given.
                            _NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;

                            _SHORT_NAME = _cmdCommand.Parameters.Add("P_SHORT_NAME", OracleDbType.Varchar2);
                            _SHORT_NAME.Direction = ParameterDirection.Input;
                            _SHORT_NAME.Value = SHORT_NAME == null ? (object)DBNull.Value : SHORT_NAME;


                            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                            _CAM_APP_ID.Direction = ParameterDirection.Input;
                            // A nullable int without a value is sent as DBNull, otherwise its
                            // unwrapped int: CAM_APP_ID = 7 sends 7, null sends NULL.
                            _CAM_APP_ID.Value = CAM_APP_ID == null ? (object)DBNull.Value : CAM_APP_ID.Value;

                            _ORDER = _cmdCommand.Parameters.Add("P_APP_ORDER", OracleDbType.Int32);
                            _ORDER.Direction = ParameterDirection.Input;
                            _ORDER.Value = ORDER == null ? (object)DBNull.Value : ORDER.Value;

                            _ModifyBy = _cmdCommand.Parameters.Add("P_MODIFIED_BY", OracleDbType.Varchar2);
                            _ModifyBy.Direction = ParameterDirection.Input;
                            _ModifyBy.Value = MODIFIEDBY;

                            // OracleDbType.Date holds date and time only down to whole seconds, so
                            // any fraction of a second in MODIFICATIONDATE is not stored.
                            _ModificationDate = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", OracleDbType.Date);
                            _ModificationDate.Direction = ParameterDirection.Input;
                            _ModificationDate.Value = MODIFICATIONDATE;

                            // Called after all parameters are bound and just before execution,
                            // matching the order every method here follows.
                            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                            // ODP.NET binds parameters by position unless BindByName is true; with
                            // it set, the order of the Add calls above does not have to match the
                            // procedure's declared parameter order.
                            _cmdCommand.BindByName = true;
                            ///Execute the update command
                            _cmdCommand.ExecuteNonQuery();

                            // The procedure's error text is read only after execution, and its
                            // ToString result alone decides below whether the update counts as
                            // failed.
                            ErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();


                            ///close db connection
                            _conConnection.Close();

                            // Only a message other than the literal text null raises; that
                            // exception is caught by the catch below, so callers receive a new
                            // Exception whose message is whatever WriteErrorLog returns.
                            if (ErrMsg != null)
                                if (ErrMsg != "null")
                                    throw new Exception(ErrMsg.ToString());

                        }//_cmdCommand   
                    }//_conConnection
                }

                catch (Exception E)
                {
                    // Every failure ends here, including the procedure's own error message:
                    // WriteErrorLog receives the original exception, and its return value becomes
                    // the message of the exception passed up.
                    _conConnection.Close();
                    _cmdCommand.Dispose();
                    throw (new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(E)));
                }
            }

        //*****************************************************************************
        /// <summary>
        /// this function returns a certai record in the APPLICATIONS Table
        /// </summary>
        public void Load(ref int ID, ref string NAME, ref string NAME2, ref string SHORT_NAME,  ref  int? CAM_APP_ID, ref int? ORDER)
        {
            //open connection
            _conConnection = new OracleConnection();
            // Load fills its ref arguments from the first row of the cursor for P_ID; when the
            // cursor has no rows, every ref argument keeps the value the caller passed in.
            _cmdCommand = new OracleCommand();


            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;



                        //initialize command object
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_APPLICATIONS_LOAD";



                        //prepare parameters


                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        // With a RefCursor output and ExecuteReader, ODP.NET exposes the
                        // procedure's cursor as the rows of the returned reader.
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        //run execute reader
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        // HasRows guards the single Read; only the first row is copied, even if
                        // the cursor returns more than one.
                        if (_dtrDataReader.HasRows)
                        {
                            //populate data fields
                            _dtrDataReader.Read();
                            // ID is overwritten with the stored value; Convert.ToInt32 throws on
                            // DBNull, while Convert.ToString turns a NULL NAME into an empty
                            // string.
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            // NULL in NAME2 or SHORT_NAME becomes an empty string rather than
                            // null, so the caller sees "" for a missing value.
                            NAME2 = _dtrDataReader["NAME2"] != System.DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                            SHORT_NAME = _dtrDataReader["SHORT_NAME"] != System.DBNull.Value ? (string)_dtrDataReader["SHORT_NAME"] : "";
                            // APP_ORDER and CAM_APP_ID map NULL to a null int?; for example,
                            // APP_ORDER 3 yields ORDER 3 and NULL yields null.
                            if (_dtrDataReader["APP_ORDER"] != DBNull.Value)
                                ORDER = Convert.ToInt32(_dtrDataReader["APP_ORDER"]);
                            else
                                ORDER = null;

                            if (_dtrDataReader["CAM_APP_ID"] != DBNull.Value)
                                CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                            else
                                CAM_APP_ID = null;


                        }

                        ///close data reader
                        _dtrDataReader.Close();
                        // The reader was opened with CommandBehavior.CloseConnection, so closing
                        // it already closes the connection it used.
                        _dtrDataReader.Dispose();

                        ///closing db connection
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }//cmdCommand
                }//_conConnection
            }
            catch (Exception E)
            {
                // Because the arguments are ref, a conversion that throws partway leaves the
                // earlier ones changed; if APP_ORDER fails, ID, NAME, NAME2 and SHORT_NAME already
                // hold the row's values.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw (new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(E)));
            }
        }


        //************************************************************************************
        /// <summary>
        /// this function loads all records from APPLICATIONS Table
        /// </summary>
        public OracleDataReader LoadAll ()
        {

            // LoadAll hands back an open reader; the caller must read and close it, and closing it
            // closes the connection because of CommandBehavior.CloseConnection.
            try
            {

                ///open connections
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

              
                    // There is no using block here, because the objects must outlive this method
                    // for the returned reader to work.
                    _conConnection.ConnectionString = _ConnectionString;

                    ///initialize command object
                    _cmdCommand.Connection = _conConnection;
                    _cmdCommand.CommandType = CommandType.StoredProcedure;
                    // This procedure lives in a different package from the one used by Load,
                    // Insert and Update.
                    _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_APPLICATIONS_LOAD_ALL";

                    //prepare parameters
                    _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                    _RefCursor.Direction = ParameterDirection.Output;
                    _RefCursor.Value = null;

                    JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                    _cmdCommand.BindByName = true;
                    ///run execute reader
                    _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                    // Returning from inside try passes ownership of the reader, and through it the
                    // connection, to the caller.
                    return _dtrDataReader;
                

            }
            catch (Exception E)
            {
                // Connection and command are disposed only when the connection reports the Open
                // state at the moment of failure.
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



                // Unlike Update, Insert, Load and Delete, this path does not call WriteErrorLog;
                // the new exception keeps the original message and inner exception but not its
                // type or stack trace.
                throw (new Exception(E.Message, E.InnerException));
                

            }
        }


        //************************************************************************************
        /// <summary>
        /// this function deletes a certain record from APPLICATIONS Table
        /// </summary>
        public string Delete (int ID)
            {
                //open connection
                _conConnection = new OracleConnection();
                // Delete reports a procedure failure through its return value: the P_ERROR_MSG
                // text is returned rather than thrown, so callers must inspect it.
                _cmdCommand = new OracleCommand();
                try
                {
                    using (_conConnection)
                    {
                        using (_cmdCommand)
                        {
                            _conConnection.ConnectionString = _ConnectionString;




                            //initialize command object
                            _cmdCommand.Connection = _conConnection;
                            _cmdCommand.CommandType = CommandType.StoredProcedure;
                            _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.DEL_CAM_APPLICATIONS";



                            //prepare parameters
                            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Char);
                            _ERR_CODE.Direction = ParameterDirection.Output;
                            _ERR_CODE.Size = 200;
                            _ERR_CODE.Value = null;

                            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Char);
                            _ERR_MSG.Direction = ParameterDirection.Output;
                            _ERR_MSG.Size = 200;
                            _ERR_MSG.Value = null;

                            _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                            _ID.Direction = ParameterDirection.Input;
                            _ID.Value = ID;

                            //run execute nonquery
                            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                            _cmdCommand.BindByName = true;
                            _cmdCommand.ExecuteNonQuery();
                            // GetOutputParameter turns the raw output value into the returned
                            // string; the connection is closed before returning, and the using
                            // blocks then dispose both objects.
                            string ErrMsg = JalvoTro.DAL.UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERROR_MSG"].Value);
                            _conConnection.Close();
                            return ErrMsg;

                        }//_cmdCommand
                    }//cconConnection
                }
                catch (Exception E)
                {
                    // Only exceptions raised by the call itself arrive here; the procedure's own
                    // error message does not, since Delete returns it.
                    throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(E));
                }
            }

        //********************************************************************************
        /// <summary>
        /// this function inserts a new record in APPLIACTIONS Table
        /// </summary>
        public int Insert(int ID, string NAME, string NAME2, string SHORT_NAME, int? CAM_APP_ID, int? ORDER, string CREATEDBY, DateTime CREATIONDATE, int Company_ID)
        {
            // Stays 0 when the procedure leaves P_ID NULL or empty, so a result of 0 means no id
            // was read.
            Int32 INS_ID = 0;
         
                            //open connection
                            _conConnection = new OracleConnection();
                            _cmdCommand = new OracleCommand();


            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        string ErrMsg = "";
                        _conConnection.ConnectionString = _ConnectionString;

                        //initialize command object
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_APPLICATIONS_INSERT";


                        //prepare parameters
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 4000;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = null;

                        // P_ID is an output that the procedure fills with the new id; the ID
                        // argument put into Value is not sent as input.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;

                        _SHORT_NAME = _cmdCommand.Parameters.Add("P_SHORT_NAME", OracleDbType.Varchar2);
                        _SHORT_NAME.Direction = ParameterDirection.Input;
                        _SHORT_NAME.Value = SHORT_NAME == null ? (object)DBNull.Value : SHORT_NAME;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID == null ? (object)DBNull.Value : CAM_APP_ID.Value;

                        _ORDER = _cmdCommand.Parameters.Add("P_APP_ORDER", OracleDbType.Int32);
                        _ORDER.Direction = ParameterDirection.Input;
                        _ORDER.Value = ORDER == null ? (object)DBNull.Value : ORDER.Value;

                        _CreatedBy = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        _CreatedBy.Direction = ParameterDirection.Input;
                        _CreatedBy.Value = CREATEDBY;

                        _CreationDate = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                        _CreationDate.Direction = ParameterDirection.Input;
                        _CreationDate.Value = CREATIONDATE;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();

                        // The text test treats both the literal null and an empty string as having
                        // no id; an output of "57" converts to 57.
                        if (_cmdCommand.Parameters["P_ID"].Value.ToString() != "null" && _cmdCommand.Parameters["P_ID"].Value.ToString() != "")
                        {
                            INS_ID = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        }

                        // The id is read before the error check, but a message other than null
                        // still throws, so the caller receives either the new id or an exception,
                        // never both.
                        ErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        _conConnection.Close();

                        if (ErrMsg != null)
                            if (ErrMsg != "null")
                                throw new Exception(ErrMsg.ToString());

                        return INS_ID;

                    }//_cmdCommand
                }//cconConnection


            }
            catch (Exception E)
            {
                // Both procedure errors and execution errors are logged through WriteErrorLog, and
                // the caller gets a new Exception carrying the returned text.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(E));
            }
        }


        

        /// <summary>
        /// Returns an open reader over the applications that DBP_LOAD_AUTHORIZED_APPL yields for
        /// sUserName and COM_ID; the caller must close it, which also closes the connection. In
        /// this overload COM_ID is always sent as a number.
        /// </summary>
        public OracleDataReader LOAD_AUTHORIZED_APPL
            (string sUserName, int COM_ID)
        {

            try
            {

                ///open connections
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();


                _conConnection.ConnectionString = _ConnectionString;

                ///initialize command object
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;

                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.DBP_LOAD_AUTHORIZED_APPL";


                //prepare parameters


                _USERNAME = _cmdCommand.Parameters.Add("P_USERSNAME", OracleDbType.Varchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = sUserName;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;


                //run execute reader
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // The connection closes only when the caller closes the returned reader, so a
                // reader left open keeps its connection busy.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;

            }
            catch (Exception E)
            {
                // The same cleanup runs as in LoadAll: the connection and command are disposed
                // only when the connection reports Open, and a non-null reader field is closed.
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



                throw (new Exception(E.Message, E.InnerException));


            }
        }

        /// <summary>
        /// Overload taking int?: a null CRG_COM_ID is sent as DBNull so the procedure receives
        /// NULL; a caller passing a plain int binds to the previous overload instead.
        /// </summary>
        public OracleDataReader LOAD_AUTHORIZED_APPL(string sUserName, int? CRG_COM_ID)
        {

            try
            {

                ///open connections
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();


                _conConnection.ConnectionString = _ConnectionString;

                ///initialize command object
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;

                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.DBP_LOAD_AUTHORIZED_APPL";


                //prepare parameters


                _USERNAME = _cmdCommand.Parameters.Add("P_USERSNAME", OracleDbType.Varchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = sUserName;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // The ternary boxes the int? itself when it has a value, which becomes its int
                // value in the parameter.
                _CRG_COM_ID.Value = CRG_COM_ID == null ? (object)DBNull.Value : CRG_COM_ID; 

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;


                //run execute reader
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;

            }
            catch (Exception E)
            {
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



                // Rethrows with the original message and inner exception, without logging, as the
                // other reader-returning methods do.
                throw (new Exception(E.Message, E.InnerException));


            }
        }


        /// <summary>
        /// Same parameter layout and reader handover as the int overload of LOAD_AUTHORIZED_APPL,
        /// but it runs DBP_LOAD_AUTHORIZED_REAL_APPL.
        /// </summary>
        public OracleDataReader LOAD_AUTHORIZED_REAL_APPL
            (string sUserName, int COM_ID)
        {

            try
            {

                ///open connections
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();


                _conConnection.ConnectionString = _ConnectionString;

                ///initialize command object
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;

                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.DBP_LOAD_AUTHORIZED_REAL_APPL";


                //prepare parameters


                _USERNAME = _cmdCommand.Parameters.Add("P_USERSNAME", OracleDbType.Varchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = sUserName;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;


                //run execute reader
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                // The caller owns this reader and must close it to release the connection.
                return _dtrDataReader;

            }
            catch (Exception E)
            {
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



                throw (new Exception(E.Message, E.InnerException));


            }
        }

        /// <summary>
        /// Returns an open reader from GET_AVAILABLE_APPLICATIONS, filtered by the given ids and
        /// ACTION_TYPE; the caller owns and must close it.
        /// </summary>
        public OracleDataReader LOAD_AVAILABLE_APPLICATIONS(int? ID, int? CAM_APP_ID, int? COM_ID, int ACTION_TYPE , int? ORG_APP_ID)
        {

            try
            {

                ///open connections
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();


                _conConnection.ConnectionString = _ConnectionString;

                ///initialize command object
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;

                _cmdCommand.CommandText = "DBPKG_CORE_MODULES.GET_AVAILABLE_APPLICATIONS";


                
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Size = 4000;
                _ERR_CODE.Value = null;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 4000;
                _ERR_MSG.Value = null;
                
                _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = ID;

                _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                // CAM_APP_ID and ORG_APP_ID below are sent as DBNull when null, so the procedure
                // receives NULL for either.
                _CAM_APP_ID.Value = CAM_APP_ID == null ? (object)DBNull.Value : CAM_APP_ID.Value;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;


                // ACTION_TYPE is the only non-nullable argument and is always bound to P_ACTION as
                // a number.
                _ACTION_TYPE = _cmdCommand.Parameters.Add("P_ACTION", OracleDbType.Int32);
                _ACTION_TYPE.Direction = ParameterDirection.Input;
                _ACTION_TYPE.Value = ACTION_TYPE;

                _ORG_APP_ID = _cmdCommand.Parameters.Add("P_ORG_APP_ID", OracleDbType.Int32);
                _ORG_APP_ID.Direction = ParameterDirection.Input;
                _ORG_APP_ID.Value = ORG_APP_ID == null ? (object)DBNull.Value : ORG_APP_ID.Value;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;


                //run execute reader
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                // Returning here means the procedure's outputs are not examined before the reader
                // goes back to the caller.
                return _dtrDataReader;

            }
            catch (Exception E)
            {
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



                // Failures are rethrown with the original message and inner exception and are not
                // passed to WriteErrorLog.
                throw (new Exception(E.Message, E.InnerException));


            }
        }
    }
}
