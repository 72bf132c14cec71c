/*
 * Runs the stored procedures of the DBPKG_CORE_ORGANIZATIONS package that insert, update, delete,
 * load, list and search company image rows. Each method creates a new OracleConnection and
 * OracleCommand, stores them in instance fields, adds named parameters, passes the connection to
 * UtilitiesDAL.ProcessConnection and then executes. Insert, Update, Delete and the two single-row
 * loads dispose their objects before returning. LoadAll and Search instead hand an open reader to
 * the caller. Because every method reassigns the same fields, calls on one instance must not
 * overlap, and a later call replaces the references an earlier one stored.
 */
using System;
using System.Linq;
using JalvoTro.DAL;
using Oracle.DataAccess.Client;
using OBRITIX.Framework.Common;
using System.Data.Common;

namespace CoreComponents.Organizations.DAL
{
    /// <summary>
    /// Holds no data between calls beyond the connection string; every other field is overwritten
    /// by the next method that runs.
    /// </summary>
    internal class COMPANIES_IMAGES_DAL
    {
        /// <summary>
        /// Read once per instance, when the object is created, and used by every method to set up
        /// its new connection.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.OracleConnectionString;

        /// <summary>
        /// The connection, command and reader fields refer only to the objects of the most recent
        /// call; methods that return a reader leave it here and also give it to the caller.
        /// </summary>
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        private OracleDataReader _dtrDataReader;
        private OracleDataAdapter _dataAdapter;
        /// <summary>
        /// Output parameter that receives the cursor opened by the procedure; the load, list and
        /// search methods read their rows through it.
        /// </summary>
        private OracleParameter _RefCursor;
        /// <summary>
        /// Each parameter field is reassigned whenever a method adds a parameter to its new
        /// command, so it points into whichever command ran last.
        /// </summary>
        private OracleParameter _ID;
        private OracleParameter _NAME;
        private OracleParameter _CODE;
        private OracleParameter _TYPE;
        private OracleParameter _URL;
        private OracleParameter _CRG_COM_ID;
        private OracleParameter _CAM_APP_ID;
        private OracleParameter _WIDTH;
        private OracleParameter _HEIGHT;
        private OracleParameter _BACKGROUND_COLOR;
        private OracleParameter _ERR_MSG;

        #region public methods
        //GeneratorContextDescription : INSERT
        /// <summary>
        /// Used to insert into CRG_COMPANIES_IMAGES table
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="NAME"></param>
        /// <param name="CODE"></param>
        /// <param name="TYPE"></param>
        /// <param name="URL"></param>
        /// <param name="CRG_COM_ID"></param>
        /// <param name="WIDTH"></param>
        /// <param name="HEIGHT"></param>
        /// <param name="BACKGROUND_COLOR"></param>
        /// <param name="CAM_APP_ID"></param>
        public int Insert(
                int ID
                , string NAME
                , string CODE
                , int TYPE
                , string URL
                , int CRG_COM_ID
                , string WIDTH
                , string HEIGHT
                , string BACKGROUND_COLOR
                , int? CAM_APP_ID
                , ref string strMSG)
        {
            // New objects on every call, so no parameters carry over from an earlier call on this
            // instance.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            try
            {
                // The using blocks capture the objects just created and dispose them when the
                // block ends, even if an exception is thrown.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_COMPANIES_IMAGES_INSERT";

                        // InputOutput, because the procedure may write back the row's id; the
                        // value passed in is sent, and the value returned is read after execution.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.InputOutput;
                        _ID.Value = ID;

                        _TYPE = _cmdCommand.Parameters.Add("P_TYPE", OracleDbType.Int32);
                        _TYPE.Direction = System.Data.ParameterDirection.Input;
                        _TYPE.Value = TYPE;

                        _URL = _cmdCommand.Parameters.Add("P_URL", OracleDbType.Varchar2);
                        _URL.Direction = System.Data.ParameterDirection.Input;
                        _URL.Value = URL;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = System.Data.ParameterDirection.Input;
                        // A null nullable int becomes DBNull, so the procedure receives SQL NULL
                        // rather than a boxed null.
                        _CAM_APP_ID.Value = (CAM_APP_ID == null ? (object)System.DBNull.Value : CAM_APP_ID);

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = System.Data.ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                        _CODE.Direction = System.Data.ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _WIDTH = _cmdCommand.Parameters.Add("P_WIDTH", OracleDbType.Varchar2);
                        _WIDTH.Direction = System.Data.ParameterDirection.Input;
                        _WIDTH.Value = WIDTH;

                        _HEIGHT = _cmdCommand.Parameters.Add("P_HEIGHT", OracleDbType.Varchar2);
                        _HEIGHT.Direction = System.Data.ParameterDirection.Input;
                        _HEIGHT.Value = HEIGHT;

                        _BACKGROUND_COLOR = _cmdCommand.Parameters.Add("P_BACKGROUND_COLOR", OracleDbType.Varchar2);
                        _BACKGROUND_COLOR.Direction = System.Data.ParameterDirection.Input;
                        _BACKGROUND_COLOR.Value = BACKGROUND_COLOR;

                        // Output-only; Size reserves room for up to 200 characters of message text
                        // from the procedure.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Char);
                        _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;
                        // Nothing in this method calls Open, so the connection has to be in
                        // whatever state the command needs after this call returns.
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // With BindByName, ODP.NET matches parameters by name, so the order of the
                        // Add calls above does not have to follow the procedure's parameter list.
                        _cmdCommand.BindByName = true;

                        _cmdCommand.ExecuteNonQuery();

                        // The output value is turned into text and then parsed. For example, if
                        // the procedure returns 57, the text is "57" and the method returns 57.
                        var Result = System.Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        // strMSG is assigned only after a successful execution; if anything before
                        // this throws, the caller's value stays as it was.
                        strMSG = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();

                        _conConnection.Close();
                        return Result;
                    }
                }
            }
            catch (Exception exc)
            {
                // The new exception's message is the text returned by LogLibrary.WriteErrorLog.
                // Only exc.InnerException is kept as the inner exception, not exc itself.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(exc) , exc.InnerException);
            }
        }

        //GeneratorContextDescription : UPDATE
        /// <summary>
        /// Used to update CRG_COMPANIES_IMAGES table
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="NAME"></param>
        /// <param name="CODE"></param>
        /// <param name="TYPE"></param>
        /// <param name="URL"></param>
        /// <param name="CRG_COM_ID"></param>
        /// <param name="WIDTH"></param>
        /// <param name="HEIGHT"></param>
        /// <param name="BACKGROUND_COLOR"></param>
        /// <param name="CAM_APP_ID"></param>
        public void Update(
                int ID
                , string NAME
                , string CODE
                , int TYPE
                , string URL
                , int CRG_COM_ID
                , string WIDTH
                , string HEIGHT
                , string BACKGROUND_COLOR
                , int? CAM_APP_ID)
        {
            // Same pattern as Insert, but it has no output parameters and returns nothing.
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
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_COMPANIES_IMAGES_UPDATE";

                        // Input-only here, unlike Insert; the id selects which row the procedure
                        // updates.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Input;
                        _ID.Value = ID;

                        _TYPE = _cmdCommand.Parameters.Add("P_TYPE", OracleDbType.Int32);
                        _TYPE.Direction = System.Data.ParameterDirection.Input;
                        _TYPE.Value = TYPE;

                        _URL = _cmdCommand.Parameters.Add("P_URL", OracleDbType.Varchar2);
                        _URL.Direction = System.Data.ParameterDirection.Input;
                        _URL.Value = URL;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = System.Data.ParameterDirection.Input;
                        _CAM_APP_ID.Value = (CAM_APP_ID == null ? (object)System.DBNull.Value : CAM_APP_ID);

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = System.Data.ParameterDirection.Input;
                        // NAME and CODE are turned into DBNull when null. WIDTH, HEIGHT and
                        // BACKGROUND_COLOR are passed exactly as given.
                        _NAME.Value = ((object)NAME == null ? System.DBNull.Value : (object)NAME);

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                        _CODE.Direction = System.Data.ParameterDirection.Input;
                        _CODE.Value = ((object)CODE == null ? System.DBNull.Value : (object)CODE);

                        _WIDTH = _cmdCommand.Parameters.Add("P_WIDTH", OracleDbType.Varchar2);
                        _WIDTH.Direction = System.Data.ParameterDirection.Input;
                        _WIDTH.Value = WIDTH;

                        _HEIGHT = _cmdCommand.Parameters.Add("P_HEIGHT", OracleDbType.Varchar2);
                        _HEIGHT.Direction = System.Data.ParameterDirection.Input;
                        _HEIGHT.Value = HEIGHT;

                        _BACKGROUND_COLOR = _cmdCommand.Parameters.Add("P_BACKGROUND_COLOR", OracleDbType.Varchar2);
                        _BACKGROUND_COLOR.Direction = System.Data.ParameterDirection.Input;
                        _BACKGROUND_COLOR.Value = BACKGROUND_COLOR;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        // The affected-row count is discarded, so an ID that matches no row raises
                        // nothing here unless the procedure itself raises an error.
                        _cmdCommand.ExecuteNonQuery();

                        _conConnection.Close();
                    }
                }
            }
            catch (Exception exc)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(exc) , exc.InnerException);
            }
        }

        //GeneratorContextDescription : DELETE
        /// <summary>
        /// Used to delete from CRG_COMPANIES_IMAGES table
        /// </summary>
        /// <param name="ID"></param>
        public void Delete(
                int ID)
        {
            // Only P_ID is bound; the procedure decides what is deleted for that id.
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
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_COMPANIES_IMAGES_DELETE";

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Input;
                        _ID.Value = ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        // As in Update, the returned row count is ignored.
                        _cmdCommand.ExecuteNonQuery();

                        _conConnection.Close();
                    }
                }
            }
            catch (Exception exc)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(exc) , exc.InnerException);
            }
        }

        //GeneratorContextDescription : LOAD PROCEDURE
        /// <summary>
        /// Used to load from CRG_COMPANIES_IMAGES table
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="NAME"></param>
        /// <param name="CODE"></param>
        /// <param name="TYPE"></param>
        /// <param name="URL"></param>
        /// <param name="CRG_COM_ID"></param>
        /// <param name="WIDTH"></param>
        /// <param name="HEIGHT"></param>
        /// <param name="BACKGROUND_COLOR"></param>
        /// <param name="CAM_APP_ID"></param>
        public void Load(
                ref int ID
                , ref string NAME
                , ref string CODE
                , ref int TYPE
                , ref int CRG_COM_ID
                , ref string URL
                , ref string WIDTH
                , ref string HEIGHT
                , ref string BACKGROUND_COLOR
                , ref int? CAM_APP_ID)
        {
            // Every argument is passed by ref. ID is sent as the key, and all of them are
            // overwritten from the first row found.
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
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_COMPANIES_IMAGES_LOAD";

                        // The caller's ID is sent as input only; the value written back comes from
                        // the returned row, not from this parameter.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Input;
                        _ID.Value = ID;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = System.Data.ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // CloseConnection ties the connection's lifetime to the reader, so closing
                        // the reader also closes the connection.
                        _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                        // With no rows, none of the ref arguments change; for example, an ID of 42
                        // with no match comes back as 42, with the other values unchanged.
                        if (_dtrDataReader.HasRows)
                        {
                            // Only the first row is read; any further rows the cursor returns are
                            // ignored.
                            _dtrDataReader.Read();

                            // Convert.ToInt32 throws InvalidCastException on DBNull, so a NULL in
                            // ID, TYPE or CRG_COM_ID makes the call fail through the catch block.
                            ID = System.Convert.ToInt32(_dtrDataReader["ID"]);
                            // NULL names and codes become an empty string, never null.
                            NAME = (_dtrDataReader["NAME"] != System.DBNull.Value ? _dtrDataReader["NAME"].ToString() : "");
                            CODE = (_dtrDataReader["CODE"] != System.DBNull.Value ? _dtrDataReader["CODE"].ToString() : "");
                            TYPE = System.Convert.ToInt32(_dtrDataReader["TYPE"]);
                            CRG_COM_ID = System.Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            // DBNull.ToString() returns an empty string, so a NULL in URL, WIDTH,
                            // HEIGHT or BACKGROUND_COLOR also comes back as "".
                            URL = _dtrDataReader["URL"].ToString();
                            // Unlike the text columns, a NULL here stays null rather than becoming
                            // a default number.
                            CAM_APP_ID = (_dtrDataReader["CAM_APP_ID"] != System.DBNull.Value ? Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]) : (int?)null);
                            WIDTH = _dtrDataReader["WIDTH"].ToString();
                            HEIGHT = _dtrDataReader["HEIGHT"].ToString();
                            BACKGROUND_COLOR = _dtrDataReader["BACKGROUND_COLOR"].ToString();
                        }

                        // The reader is closed first, which also closes the connection because of
                        // CloseConnection; the using blocks then dispose the objects again.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception exc)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(exc) , exc.InnerException);
            }
        }
        //GeneratorContextDescription : LOAD ALL
        /// <summary>
        /// Used to Load All 
        /// </summary>
        public OracleDataReader LoadAll(int COM_ID)
        {
            // No using blocks, because the returned reader must stay open after the method
            // returns. The caller owns it and must close it, which also closes the connection.
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_COMPANIES_IMAGES_LOAD_ALL";
                // P_REF_CURSOR is added before P_CRG_COM_ID; binding by name makes this order
                // harmless.
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = System.Data.ParameterDirection.Output;
                _RefCursor.Value = null;
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                // The COM_ID argument is what the procedure receives as P_CRG_COM_ID.
                _CRG_COM_ID.Value = COM_ID;
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception exc)
            {
                // Cleanup only runs when the connection reports Open; a failure before it opens
                // leaves the new objects to be collected.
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
                // Unlike the write and single-load methods, this error is not written through
                // LogLibrary; only the message and the inner exception are passed on.
                throw new Exception(exc.Message , exc.InnerException);
            }
        }
        //GeneratorContextDescription : SEARCH
        /// <summary>
        /// Used to Search CRG_COMPANIES_IMAGES table
        /// </summary>
        /// <param name="NAME"></param>
        /// <param name="CODE"></param>
        /// <param name="TYPE"></param>
        /// <param name="CRG_COM_ID"></param>
        /// <param name="CAM_APP_ID"></param>
        public OracleDataReader Search(

                string NAME
                , string CODE
                , int TYPE
                , int CRG_COM_ID
                , int? CAM_APP_ID)
        {
            // Everything up to the try block runs unguarded, so an exception here reaches the
            // caller without being wrapped.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_COMPANIES_IMAGES_SEARCH";

            // TYPE and CRG_COM_ID are always sent as values; only CAM_APP_ID, NAME and CODE can
            // become SQL NULL.
            _TYPE = _cmdCommand.Parameters.Add("P_TYPE", OracleDbType.Int32);
            _TYPE.Direction = System.Data.ParameterDirection.Input;
            _TYPE.Value = TYPE;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
            _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
            _CAM_APP_ID.Direction = System.Data.ParameterDirection.Input;
            // A null CAM_APP_ID, NAME or CODE is sent as DBNull; how the procedure treats NULL
            // filters depends on its own logic.
            _CAM_APP_ID.Value = (CAM_APP_ID == null ? System.DBNull.Value : (object)CAM_APP_ID);

            _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
            _NAME.Direction = System.Data.ParameterDirection.Input;
            _NAME.Value = ((object)NAME == null ? System.DBNull.Value : (object)NAME);

            _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
            _CODE.Direction = System.Data.ParameterDirection.Input;
            _CODE.Value = ((object)CODE == null ? System.DBNull.Value : (object)CODE);

            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
            _RefCursor.Direction = System.Data.ParameterDirection.Output;
            _RefCursor.Value = null;
            try
            {
                UtilitiesDAL.ProcessConnection(_conConnection);
                
                _cmdCommand.BindByName = true;
                // As in LoadAll, the caller receives an open reader and must close it, which also
                // closes the connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception exc)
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
                throw new Exception(exc.Message , exc.InnerException);
            }
        }
        //GeneratorContextDescription : LOAD_COMPANIES_IMAGES_BYCODE PROCEDURE
        /// <summary>
        /// Used to load from the query  LOAD_COMPANIES_IMAGES_BYCODE.
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="NAME"></param>
        /// <param name="CODE"></param>
        /// <param name="TYPE"></param>
        /// <param name="URL"></param>
        /// <param name="CRG_COM_ID"></param>
        /// <param name="COM_ID"></param>
        /// <param name="WIDTH"></param>
        /// <param name="HEIGHT"></param>
        /// <param name="BACKGROUND_COLOR"></param>
        /// <param name="CAM_APP_ID"></param>
        public void LOAD_COMPANIES_IMAGES_BYCODE(
                ref int ID
                , ref string NAME
                , ref string CODE
                , ref int TYPE
                , ref int CRG_COM_ID
                , ref string URL
                , ref int COM_ID
                , ref string WIDTH
                , ref string HEIGHT
                , ref string BACKGROUND_COLOR
                , ref int? CAM_APP_ID)
        {
            // Looks up a single row by CODE and COM_ID and writes its columns into the ref
            // arguments, like Load.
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
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_COMPANIES_IMAGES_BYCODE";

                        // Only CODE and COM_ID are sent; the incoming values of the other ref
                        // arguments are not passed to the procedure.
                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                        _CODE.Direction = System.Data.ParameterDirection.Input;
                        _CODE.Value = ((object)CODE == null ? System.DBNull.Value : (object)CODE);

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                        // COM_ID is the company key sent to the procedure. The CRG_COM_ID argument
                        // is output only and is replaced from the row, so the two can differ.
                        _CRG_COM_ID.Value = COM_ID;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = System.Data.ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection); ;

                        // If nothing matches, every ref argument, including CODE, keeps the
                        // caller's value.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();

                            // The same column mapping as Load: numeric NULLs in ID, TYPE or
                            // CRG_COM_ID throw, NULL NAME or CODE becomes "", and a NULL
                            // CAM_APP_ID stays null.
                            ID = System.Convert.ToInt32(_dtrDataReader["ID"]);
                            NAME = (_dtrDataReader["NAME"] != System.DBNull.Value ? _dtrDataReader["NAME"].ToString() : "");
                            CODE = (_dtrDataReader["CODE"] != System.DBNull.Value ? _dtrDataReader["CODE"].ToString() : "");
                            TYPE = System.Convert.ToInt32(_dtrDataReader["TYPE"]);
                            CRG_COM_ID = System.Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            URL = _dtrDataReader["URL"].ToString();
                            CAM_APP_ID = (_dtrDataReader["CAM_APP_ID"] != System.DBNull.Value ? Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]) : (int?)null);
                            WIDTH = _dtrDataReader["WIDTH"].ToString();
                            HEIGHT = _dtrDataReader["HEIGHT"].ToString();
                            BACKGROUND_COLOR = _dtrDataReader["BACKGROUND_COLOR"].ToString();
                        }

                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception exc)
            {
                // Unlike the catch blocks of Insert, Update, Delete and Load, this one also
                // disposes the connection before wrapping and rethrowing the logged error.
                _conConnection.Close();
                _conConnection.Dispose();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(exc) , exc.InnerException);
            }
        }


        #endregion
    }
}
