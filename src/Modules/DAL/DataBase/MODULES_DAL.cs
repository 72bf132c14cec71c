/*
 * Wraps Oracle stored procedures that delete, insert, update and read module records through
 * ODP.NET. Each public method builds a new connection and command in the instance fields, binds
 * its parameters, passes the connection to UtilitiesDAL.ProcessConnection and then runs the
 * procedure. The parameter fields are overwritten on every call, so between calls they hold only
 * the objects from the most recent call. Insert and Update read P_ERROR_MSG and throw when it
 * carries text. Delete returns that message instead of throwing. Most failures are logged through
 * LogLibrary.WriteErrorLog and rethrown as a new Exception, while LoadAll hands an open reader
 * back to its caller.
 */
using JalvoTro.DAL;
using System;
using System.Data;
using Oracle.DataAccess.Client;
using System.IO;
using OBRITIX.Framework.Common;
using OBRITIX.Framework;

namespace Modules.DAL.DataBase
{
    class MODULES_DAL
    {
        #region Global Variable
        /// <summary>
        /// Read once when the instance is created; every method copies this value into the new
        /// connection it builds.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.OracleConnectionString;
        /// <summary>
        /// Output parameter handles for the procedure's error message and code. Each write method
        /// reassigns them, and they are not read between calls.
        /// </summary>
        private OracleParameter _ERR_MSG;
        private OracleParameter _ERR_CODE;
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        /// <summary>
        /// Holds the reader opened by Load or LoadAll. LoadAll returns it without closing it, so
        /// the caller owns it from then on.
        /// </summary>
        private OracleDataReader _dtrDataReader;
        private OracleDataAdapter _dataAdapter;

        /// <summary>
        /// Ref cursor output parameter through which the load procedures return their rows.
        /// </summary>
        private OracleParameter _RefCursor;
        private OracleParameter _CODE;
        private OracleParameter _NAME;
        private OracleParameter _NAME2;
        private OracleParameter _CAM_SYS_CODE;
        private OracleParameter _ORDER;
        private OracleParameter _CAM_APP_ID;
        private OracleParameter _CREATED_BY;
        private OracleParameter _CREATION_DATE;
        private OracleParameter _MODIFIED_BY;
        private OracleParameter _MODIFICATION_DATE;

        #endregion

        // PURPOSE : CALL Procedure for Deleting Modules
        // PARAMETERS : CODE
        // RETURNS : ERROR CODE / MSG DEPENDS ON THE TEST RESULT


        #region Delete

        public string Delete(string CODE, string CAM_SYS_CODE)
        {
            // A fresh connection and command are created per call; the using blocks below dispose
            // both when the method leaves, whether by return or by exception.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        //Declare the connection string.
                        _conConnection.ConnectionString = _ConnectionString;

                        //Set the connection in command.
                        _cmdCommand.Connection = _conConnection;
                        //Set the command type for Stored procedure for command to be performed.
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "IDPKG_MENU_BUILDERS.DEL_CAM_MODULES";

                        // Output string parameters need a Size so the provider can allocate a
                        // buffer for the returned text; 200 characters is the limit here.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Char);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Char);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;
                        //Add Parameters to the the table.

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        

                        // The connection is handed to UtilitiesDAL.ProcessConnection before any
                        // execution, and every method in this class keeps that order.
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // BindByName makes ODP.NET match parameters by name, so the error outputs
                        // can be added before P_CODE regardless of the procedure's declared order.
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // Only the message is returned, after passing through
                        // UtilitiesDAL.GetOutputParameter; the caller decides from this string
                        // whether the delete succeeded.
                        string GetResult = UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERROR_MSG"].Value);
                        _conConnection.Close();

                        return GetResult;

                        
                    }
                }
            }
            catch (Exception e)
            {
                // The string returned by LogLibrary.WriteErrorLog becomes the new exception's
                // message. The new exception's inner exception is the original exception's inner
                // exception, not the original itself.
                _conConnection.Close();
                throw new Exception(LogLibrary.WriteErrorLog(e),e.InnerException);
            }
        }
        #endregion
        #region Load
        // PURPOSE : CALL Procedure for Finding Record
        // PARAMETERS : CODE
        // RETURNS : DATA SET
        public DataSet LoadModulesBySystemCode(int CAM_APP_ID, string strSysCods)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {

                        // A new DataSet per call; Fill adds the procedure's rows to it as a table
                        // named "CAM_MODULES".
                        DataSet dsResponse = new DataSet();
                        _dataAdapter = new OracleDataAdapter();

                        //Declare the connection string.
                        _conConnection.ConnectionString = _ConnectionString;

                        //Set the connection in command.
                        _cmdCommand.Connection = _conConnection;

                        //Set the command type for Stored procedure for command to be performed.
                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        //Set the command text (stored procedure name).
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_MODULES_LOAD_BySystemCode";

                        //Add Parameters to the the table.
                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                        // BindByName is left at its default here, so binding is positional:
                        // P_CAM_SYS_CODE, P_CAM_APP_ID and P_REF_CURSOR must be added in the
                        // procedure's parameter order.
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        // A null system-code string is sent as DBNull.Value so the procedure
                        // receives SQL NULL rather than a .NET null.
                        _CAM_SYS_CODE.Value = (strSysCods == null) ? DBNull.Value : (object)strSysCods;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        // Fill reads the rows returned through this ref cursor output into the
                        // DataSet.
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        //Execute and process connection.
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // The adapter reuses the fully bound command as its select command, so no
                        // extra SQL is generated.
                        _dataAdapter.SelectCommand = _cmdCommand;

                        _dataAdapter.Fill(dsResponse, "CAM_MODULES");
                        _conConnection.Close();

                        return dsResponse;
                    }
                }

            }
            catch (Exception e)
            {
                // The connection is closed before logging, and the logged message is rethrown the
                // same way as in Delete.
                _conConnection.Close();

                //Log the Exception in File
                throw new Exception(LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }

        /// <summary>
        /// PURPOSE : CALL Procedure for getting Moudles By APP ID
        /// PARAMETERS :  iAppID application Id
        /// RETURNS : Data Set
        /// </summary>
        /// <param name="iAppID"></param>
        /// <returns></returns>
        public DataSet LoadModulesByAppID(int iAppID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {

                        DataSet dsResponse = new DataSet();
                        _dataAdapter = new OracleDataAdapter();

                        //Declare the connection string.
                        _conConnection.ConnectionString = _ConnectionString;

                        //Set the connection in command.
                        _cmdCommand.Connection = _conConnection;

                        //Set the command type for Stored procedure for command to be performed.
                        _cmdCommand.CommandType = CommandType.StoredProcedure;


                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_MODULES_LOAD_ByAPP_ID";

                        //Add Parameters to the the table.
                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = ParameterDirection.Input;
                        _CAM_APP_ID.Value = iAppID;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;


                        //Execute and Process connections.
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _dataAdapter.SelectCommand = _cmdCommand;

                        // An empty cursor still produces a "CAM_MODULES" table, with zero rows. In
                        // the catch below, the inner exception is passed to WriteErrorLog and the
                        // new exception carries no inner exception.
                        _dataAdapter.Fill(dsResponse, "CAM_MODULES");
                        _conConnection.Close();

                        return dsResponse;
                    }
                }

            }
            catch (Exception e)
            {
                //Log the Exceptions in Files.
                throw new Exception(LogLibrary.WriteErrorLog(e,e.InnerException));
            }
        }
        #endregion

        #region Insert
        // PURPOSE : CALL Procedure for Inserting new Record
        // PARAMETERS : CODE, NAME, USER ID, IP ADDRESS, CREATED BY , CREATION DATE
        // RETURNS : ERROR CODE / MSG DEPENDS ON THE TEST RESULT

        public string Insert(string CODE, string NAME, string NAME2, string CAM_SYS_CODE, Nullable<int> Order, string CreatedBy, DateTime CreationDate)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // Starts empty and is replaced by the procedure's P_ERROR_MSG after
                        // execution.
                        string sError = "";
                        //Set Connection String.
                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_MODULES_INSERT";

                        // Unlike Delete, the error outputs are Varchar2 here, still limited to 200
                        // characters.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;


                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2;

                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        _CAM_SYS_CODE.Value = CAM_SYS_CODE;

                        _ORDER = _cmdCommand.Parameters.Add("P_MOD_ORDER", OracleDbType.Int32);
                        _ORDER.Direction = ParameterDirection.Input;
                        // A missing order is sent as SQL NULL. For example, Order = 5 binds 5, and
                        // Order = null binds DBNull.Value.
                        _ORDER.Value = Order.HasValue ? Order.Value : (object)DBNull.Value;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CreatedBy;

                        _CREATION_DATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", OracleDbType.Date);
                        _CREATION_DATE.Direction = ParameterDirection.Input;
                        _CREATION_DATE.Value = CreationDate;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();

                        // An OracleString holding NULL renders as the text "null", so that text
                        // means the procedure reported no error. Any other text is treated as a
                        // failure message.
                        sError = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        if (sError != null && sError != "null")
                        {
                            // This throw is caught by the method's own catch below, which logs it
                            // and rethrows with the logged message.
                            throw new Exception(sError.ToString());
                        }

                        
                        // P_CODE is an input-only parameter, so this returns the code the caller
                        // passed in rather than a value produced by the procedure.
                        string GetResult = _cmdCommand.Parameters["P_CODE"].Value.ToString();
                        _conConnection.Close();

                        return GetResult;
                    }
                }



            }
            catch (Exception e)
            {
                // The command is disposed explicitly here as well as by the using block, and the
                // rethrown exception carries only the logged message, with no inner exception.
                _conConnection.Close();
                _cmdCommand.Dispose();
                string result = LogLibrary.WriteErrorLog(e);
                throw new Exception(result);


            }
        }

        #endregion

        #region Load
        // PURPOSE:  CALL Procedure for Finding Record
        // PARAMETERS : CODE
        // RETURNS :  CODE, NAME, ERROR CODE / MSG DEPENDS ON THE TEST RESULT

        public void Load(ref string CODE, ref string NAME, ref string NAME2, ref string CAM_SYS_CODE, ref Nullable<int> Order, ref int CAM_APP_CODE)
        {
            // Load has no try/catch, so any provider exception reaches the caller directly and
            // unlogged.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            //Declare the connection string.
            _conConnection.ConnectionString = _ConnectionString;

            //Set Connection.
            _cmdCommand.Connection = _conConnection;

            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_MODULES_Load";

            // On entry, CODE is the lookup key; on return, it and the other ref arguments hold the
            // fetched row's values.
            _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
            _CODE.Direction = ParameterDirection.Input;
            _CODE.Value = CODE;


            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
            _RefCursor.Direction = ParameterDirection.Output;
            _RefCursor.Value = null;

            UtilitiesDAL.ProcessConnection(_conConnection);
            _cmdCommand.BindByName = true;
            // CommandBehavior.CloseConnection ties the connection's lifetime to the reader, so
            // closing the reader also closes the connection.
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);


            // Only the first row is read. When the cursor is empty, every ref argument keeps the
            // value it had on entry, including CODE and CAM_APP_CODE.
            if (_dtrDataReader.HasRows)
            {
                _dtrDataReader.Read();

                // Convert.ToString turns a DBNull column into an empty string, so NULL names come
                // back as "" rather than null.
                CODE = Convert.ToString(_dtrDataReader["CODE"]);
                NAME = Convert.ToString(_dtrDataReader["NAME"]);
                NAME2 = Convert.ToString(_dtrDataReader["NAME2"]);
                CAM_SYS_CODE = Convert.ToString(_dtrDataReader["CAM_SYS_CODE"]);

                // MOD_ORDER maps to a nullable int, so a NULL column keeps its meaning instead of
                // becoming 0.
                if (_dtrDataReader["MOD_ORDER"] != DBNull.Value)
                {
                    Order = Convert.ToInt32(_dtrDataReader["MOD_ORDER"]);
                }
                else
                {
                    Order = null;
                }
                // A NULL CAM_APP_ID is reported as -1. A stored value of 12 is turned into a
                // string and parsed, giving 12.
                CAM_APP_CODE = _dtrDataReader["CAM_APP_ID"] != DBNull.Value ? int.Parse(_dtrDataReader["CAM_APP_ID"].ToString()) : -1;


            }

            // The reader is closed before the connection; with CloseConnection, that already
            // closes the connection, and the later Close and Dispose finish the cleanup.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
            _conConnection.Close();
            _conConnection.Dispose();
        }


        // PURPOSE: CALL Procedure for Finding Record
        // PARAMETERS :
        // RETURNS : Data Reader
        public OracleDataReader LoadAll()
        {
            // Returns an open reader over every row from the cursor. The caller must read and
            // close it, and closing it also closes the connection because of CloseConnection.
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();
                //Declare the connection string.
                _conConnection.ConnectionString = _ConnectionString;

                //Set Connection.
                _cmdCommand.Connection = _conConnection;

                _cmdCommand.CommandType = CommandType.StoredProcedure;

                _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_MODULES_Load_All";


                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;



                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;

                // Nothing is disposed on success, because the returned reader still needs the live
                // connection and command.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception e)
            {

                // The connection and command are disposed only when the connection was found open.
                // A connection that never opened is left to the garbage collector.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }


                // The reader field is closed when set, which also covers a reader created before
                // the failure.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }


                // Unlike the other methods, this rethrow does not log and keeps the original
                // message with its inner exception.
                throw new Exception(e.Message,e.InnerException);
            }


        }
        #endregion

        #region ForUpdate
        // PURPOSE : CALL Procedure for Updating Record
        // PARAMETERS : CODE, NAME
        // RETURNS : ERROR CODE / MSG DEPENDS ON THE TEST RESULT

        public void Update(string CODE, string NAME, string NAME2, string CAM_SYS_CODE, Nullable<int> Order, string ModifiedBy, DateTime ModificationDate)
        {
            // Same flow as Insert, but it returns nothing; success is signalled only by the
            // absence of an exception.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        string sError = "";

                        //Declare the connection string.
                        _conConnection.ConnectionString = _ConnectionString;

                        //Set Connection.
                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_MODULES_Update";


                        // Update allows up to 4000 characters for each error output, larger than
                        // the 200 used by Insert and Delete.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 4000;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = null;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2;

                        _CAM_SYS_CODE = _cmdCommand.Parameters.Add("P_CAM_SYS_CODE", OracleDbType.Varchar2);
                        _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                        _CAM_SYS_CODE.Value = CAM_SYS_CODE;

                        _ORDER = _cmdCommand.Parameters.Add("P_MOD_ORDER", OracleDbType.Int32);
                        _ORDER.Direction = ParameterDirection.Input;
                        // As in Insert, a null Order becomes SQL NULL in P_MOD_ORDER.
                        _ORDER.Value = Order.HasValue ? Order.Value : (object)DBNull.Value;

                        _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", OracleDbType.Varchar2);
                        _MODIFIED_BY.Direction = ParameterDirection.Input;
                        _MODIFIED_BY.Value = ModifiedBy;

                        _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", OracleDbType.Date);
                        _MODIFICATION_DATE.Direction = ParameterDirection.Input;
                        _MODIFICATION_DATE.Value = ModificationDate;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();

                        // The message is read before the connection is closed; only the string is
                        // needed afterwards.
                        sError = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        _conConnection.Close();

                        // The same "null" text test as Insert applies, so any real message aborts
                        // the update with an exception.
                        if (sError != null && sError != "null")
                        {
                            throw new Exception(sError.ToString());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions from the procedure and from the error check both end here, are
                // logged, and are rethrown carrying only the logged text.
                _conConnection.Close();
                _cmdCommand.Dispose();

                string result = LogLibrary.WriteErrorLog(e);
                throw new Exception(result);
            }
        }
        #endregion
    }
}
