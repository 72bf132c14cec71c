/*
 * Wraps the stored procedures of two Oracle packages that list, read, insert, update and delete
 * image rows keyed by an id and a report code and tied to a company id. Each method builds a new
 * OracleConnection and stored-procedure OracleCommand, binds parameters by name, runs the call and
 * converts the outcome. The two list methods hand back an open OracleDataReader that the caller
 * must close, Load copies one row into its ref arguments, Insert returns the new id, Delete
 * returns the database's message text and Update returns nothing. Connection, command, reader and
 * parameter objects live in instance fields that each call replaces, so they describe only the
 * latest call. Failures are rethrown as plain System.Exception.
 */
#region .NET BASE LIBRARY NAME SPACES

using System;
using System.Linq;
using System.Web;
using System.Data;
using Oracle.DataAccess.Client;
using System.Resources;
using System.DirectoryServices;

#endregion

#region SYSTEM NAME SPACES
using JalvoTro.DAL;

#endregion

#region MIBERA NAME SPACES
using OBRITIX.Framework.Common;

#endregion

namespace Modules.DAL.DataBase
{
    /// <summary>
    /// Data access for REP_IMAGES operations
    /// </summary>	
    internal class REP_IMAGES_DAL
    {

        #region CONNECTION CLASS DECLERATION
        /// <summary>
        /// Shared by all methods. Each public method assigns a new connection and command here at
        /// its start, so one instance should not serve overlapping calls.
        /// </summary>
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        /// <summary>
        /// Holds the reader from the latest LoadByReportCode, Load or LoadAll call. The catch
        /// blocks in the two list methods close it if it is set.
        /// </summary>
        private OracleDataReader _dtrDataReader;
        /// <summary>
        /// These parameter handles are reassigned by each call that binds them. Values needed after
        /// execution are read back by name through the command's Parameters collection, not through
        /// these fields.
        /// </summary>
        private OracleParameter _RefCursor;
        private OracleParameter _ERR_MSG;
        private OracleParameter _ID;
        private OracleParameter _REPORT_IMAGE;
        private OracleParameter _WIDTH;
        private OracleParameter _HIGHT;
        private OracleParameter _SUB_REPORT;
        private OracleParameter _REPORT_FIELD;
        private OracleParameter _CAM_RPT_CODE;
        private OracleParameter _CRG_COM_ID;
        private string _ConnectionString;
        #endregion

        #region Constructor
        public REP_IMAGES_DAL()
        {
            // Read once at construction, so every call on this instance uses this same string even
            // if UtilitiesDAL later yields a different one.
            _ConnectionString = UtilitiesDAL.OracleConnectionString;
        }
        #endregion
        #region LoadByReportCode
        ///<summary>
        /// Load the rows of a report in Mibera.REP_IMAGES
        /// </summary> 
        /// <param name="ReportCode">ReportCode Parameter</param>
        /// <returns>If the Process sucussed the datareader will returned</returns>
        public OracleDataReader LoadByReportCode(string ReportCode)
        {
            // There is no using block here because the connection must stay open after return, so
            // the caller can read from the returned reader.
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = this._ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                // This is the business package; every other method calls the core modules package.
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_REP_IMAGES_BY_REPORT";

                _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                _CAM_RPT_CODE.Value = ReportCode;

                // The procedure fills this ref cursor output, and ExecuteReader exposes the
                // cursor's rows as the returned reader.
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                // Called after the command is fully built and before execution; every method keeps
                // this order.
                UtilitiesDAL.ProcessConnection(_conConnection);
                // Binding by name matches parameters to the procedure's argument names instead of
                // their Add order. LoadAll depends on this because it adds the cursor before the
                // company id.
                _cmdCommand.BindByName = true;
                // CloseConnection ties the connection's lifetime to the reader: when the caller
                // closes or disposes the reader, the connection closes too. On this success path
                // the command object is left undisposed.
                _dtrDataReader = _cmdCommand.ExecuteReader
                        (CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (System.Exception exc)
            {
                // Cleanup of connection and command runs only while the connection is open. If the
                // failure came before it opened, both are left as they are.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }
                // Closes whatever reader the field holds at this point; a failed ExecuteReader
                // does not assign the field.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // Rethrows with the original message. The new exception's InnerException is the
                // original's inner exception, so the original type and stack trace are not
                // carried. Unlike the other methods, no error log is written here.
                throw new System.Exception(exc.Message, exc.InnerException);
            }
        }
        #endregion

        #region Delete
        /// <summary>
        /// dete a row in Mibera.REP_IMAGES
        /// </summary>
        /// <param name="ID">ID Parameter</param>
        /// <param name="CAM_RPT_CODE">CAM_RPT_CODE Parameter</param>
        ///<returns>The error message returned by the database</returns>
        /// <exception cref="System.Exception"> If the Process did not sucussed the error message will be returned as exception</exception>
        public string Delete(int ID, string CAM_RPT_CODE)
        {
            // Created outside the try so the catch block can still reach them.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            try
            {

                // The nested using blocks dispose the command and connection on every exit,
                // including the return below and any exception.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = this._ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REP_IMAGES_DELETE";

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        // The procedure reports its outcome as text in this output slot rather
                        // than as a return value.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        // Output strings need a buffer size, and 200 characters is the most this
                        // message can carry back.
                        _ERR_MSG.Size = 200;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // Reads the output back by name and passes it through
                        // UtilitiesDAL.GetOutputParameter. This string, not an exception, is how
                        // the procedure's own error text reaches the caller.
                        string strErrMsg = UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERR_MSG"].Value);
                        _conConnection.Close();
                        return strErrMsg;
                    }

                }
            }
            catch (System.Exception exc)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The message of the new exception is whatever LogLibrary.WriteErrorLog returns
                // for the failure. As elsewhere, only the original's inner exception is passed on.
                throw new System.Exception(LogLibrary.WriteErrorLog(exc), exc.InnerException);
            }

        }
        #endregion

        #region Insert
        /// <summary>
        /// insert a row into Mibera.REP_IMAGES
        /// </summary>
        /// <param name="ID">ID Parameter</param>
        /// <param name="REPORT_IMAGE">REPORT_IMAGE Parameter</param>
        /// <param name="WIDTH">WIDTH Parameter</param>
        /// <param name="HIGHT">HIGHT Parameter</param>
        /// <param name="SUB_REPORT">SUB_REPORT Parameter</param>
        /// <param name="REPORT_FIELD">REPORT_FIELD Parameter</param>
        /// <param name="CAM_RPT_CODE">CAM_RPT_CODE Parameter</param>
        /// <param name="CRG_COM_ID">CRG_COM_ID Parameter</param>
        /// <exception cref="System.Exception"> If the Process did not sucussed the error message will be returned as exception</exception>
        public int Insert(int ID, string REPORT_IMAGE, Int32? WIDTH, Int32? HIGHT, string SUB_REPORT, string REPORT_FIELD, string CAM_RPT_CODE, Int32? CRG_COM_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            try
            {

                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = this._ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REP_IMAGES_INSERT";

                        // P_ID is an output: the procedure supplies the new row's id here, and
                        // that id becomes the method's return value.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;

                        _REPORT_IMAGE = _cmdCommand.Parameters.Add("P_REPORT_IMAGE", OracleDbType.Varchar2);
                        _REPORT_IMAGE.Direction = ParameterDirection.Input;
                        _REPORT_IMAGE.Value = REPORT_IMAGE;

                        _WIDTH = _cmdCommand.Parameters.Add("P_WIDTH", OracleDbType.Int32);
                        _WIDTH.Direction = ParameterDirection.Input;
                        // A null nullable int becomes DBNull.Value so the column receives SQL
                        // NULL. The cast to object gives both branches a common type. For example,
                        // WIDTH null binds NULL and WIDTH 120 binds 120.
                        _WIDTH.Value = (WIDTH == null) ? DBNull.Value : (object)WIDTH;

                        _HIGHT = _cmdCommand.Parameters.Add("P_HIGHT", OracleDbType.Int32);
                        _HIGHT.Direction = ParameterDirection.Input;
                        _HIGHT.Value = (HIGHT == null) ? DBNull.Value : (object)HIGHT;

                        _SUB_REPORT = _cmdCommand.Parameters.Add("P_SUB_REPORT", OracleDbType.Varchar2);
                        _SUB_REPORT.Direction = ParameterDirection.Input;
                        // Null strings are sent as DBNull. An empty string is passed as it is, and
                        // Oracle treats an empty VARCHAR2 as NULL.
                        _SUB_REPORT.Value = SUB_REPORT == null ? DBNull.Value : (object)SUB_REPORT;

                        _REPORT_FIELD = _cmdCommand.Parameters.Add("P_REPORT_FIELD", OracleDbType.Varchar2);
                        _REPORT_FIELD.Direction = ParameterDirection.Input;
                        _REPORT_FIELD.Value = REPORT_FIELD == null ? DBNull.Value : (object)REPORT_FIELD;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        // The report code is bound with no null check, unlike the optional text
                        // fields above.
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = (CRG_COM_ID == null) ? DBNull.Value : (object)CRG_COM_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // Reads the output value as text and parses it; a returned id of 42
                        // becomes "42" and then 42. A missing or non-numeric value throws here and
                        // is handled by the catch below.
                        int intID = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        _conConnection.Close();
                        return intID;
                    }

                }
            }
            catch (System.Exception exc)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Logged and rethrown the same way as Delete.
                throw new System.Exception(LogLibrary.WriteErrorLog(exc), exc.InnerException);
            }
        }
        #endregion

        #region Load
        /// <summary>
        /// load a row from Mibera.REP_IMAGES
        /// </summary>
        /// <param name="ID">(ref) ID Parameter</param>
        /// <param name="REPORT_IMAGE">(ref) REPORT_IMAGE Parameter</param>
        /// <param name="WIDTH">(ref) WIDTH Parameter</param>
        /// <param name="HIGHT">(ref) HIGHT Parameter</param>
        /// <param name="SUB_REPORT">(ref) SUB_REPORT Parameter</param>
        /// <param name="REPORT_FIELD">(ref) REPORT_FIELD Parameter</param>
        /// <param name="CAM_RPT_CODE">(ref) CAM_RPT_CODE Parameter</param>
        /// <param name="CRG_COM_ID">(ref) CRG_COM_ID Parameter</param>
        /// <exception cref="System.Exception"> If the Process did not sucussed the error message will be returned as exception</exception>
        public void Load(ref int ID, ref string REPORT_IMAGE, ref Int32? WIDTH, ref Int32? HIGHT, ref string SUB_REPORT, ref string REPORT_FIELD, ref string CAM_RPT_CODE, ref Int32? CRG_COM_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            try
            {

                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = this._ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REP_IMAGES_LOAD";

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        // ID and CAM_RPT_CODE are the lookup keys sent in. The other ref arguments
                        // only receive values.
                        _ID.Value = ID;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // CloseConnection is set here too, but because nothing is handed to the
                        // caller, the method closes the reader and connection itself below.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        // With no matching row, every ref argument keeps the value the caller
                        // passed in. A caller that must detect a miss has to preset them to values
                        // it can recognise.
                        if (_dtrDataReader.HasRows)
                        {
                            // Only the first row is read; any further rows from the cursor are
                            // ignored.
                            _dtrDataReader.Read();
                            // Convert.ToInt32 throws on a NULL ID, while Convert.ToString turns a
                            // NULL report image or report code into an empty string.
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            REPORT_IMAGE = Convert.ToString(_dtrDataReader["REPORT_IMAGE"]);
                            // Nullable number columns map NULL to null. A WIDTH of NULL gives
                            // null, and 300 gives 300.
                            WIDTH = _dtrDataReader["WIDTH"] == DBNull.Value ? (Int32?)null : Convert.ToInt32(_dtrDataReader["WIDTH"]);
                            HIGHT = _dtrDataReader["HIGHT"] == DBNull.Value ? (Int32?)null : Convert.ToInt32(_dtrDataReader["HIGHT"]);
                            // These text columns map NULL to an empty string, not null. So a null
                            // SUB_REPORT passed to Insert is stored as NULL and comes back here as
                            // "".
                            SUB_REPORT = _dtrDataReader["SUB_REPORT"] == DBNull.Value ? "" : (string)_dtrDataReader["SUB_REPORT"];
                            REPORT_FIELD = _dtrDataReader["REPORT_FIELD"] == DBNull.Value ? "" : (string)_dtrDataReader["REPORT_FIELD"];
                            CAM_RPT_CODE = Convert.ToString(_dtrDataReader["CAM_RPT_CODE"]);
                            CRG_COM_ID = _dtrDataReader["CRG_COM_ID"] == DBNull.Value ? (Int32?)null : Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);

                        }
                        // The explicit closes run before the using blocks dispose the same
                        // objects. The reader is closed first because it holds the connection.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();

                    }

                }
            }
            catch (System.Exception exc)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Logged and rethrown like Insert and Delete.
                throw new System.Exception(LogLibrary.WriteErrorLog(exc), exc.InnerException);
            }
        }
        #endregion

        #region LoadAll
        ///<summary>
        /// Load the rows of a company in Mibera.REP_IMAGES
        /// </summary> 
        /// <param name="COM_ID">COM_ID Parameter</param>
        /// <returns>If the Process sucussed the datareader will returned</returns>
        public OracleDataReader LoadAll(int COM_ID)
        {
            // Same shape as LoadByReportCode: the returned reader stays bound to an open
            // connection, and the caller must close it to release that connection.
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = this._ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REP_IMAGES_LOAD_All";

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // The company id is always sent as a value, with no null option, unlike CRG_COM_ID
                // in Insert and Update.
                _CRG_COM_ID.Value = COM_ID;


                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader
                        (CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (System.Exception exc)
            {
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
                // Rethrows without logging, as LoadByReportCode does.
                throw new System.Exception(exc.Message, exc.InnerException);
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Update a row in Mibera.REP_IMAGES
        /// </summary>
        /// <param name="ID">ID Parameter</param>
        /// <param name="REPORT_IMAGE">REPORT_IMAGE Parameter</param>
        /// <param name="WIDTH">WIDTH Parameter</param>
        /// <param name="HIGHT">HIGHT Parameter</param>
        /// <param name="SUB_REPORT">SUB_REPORT Parameter</param>
        /// <param name="REPORT_FIELD">REPORT_FIELD Parameter</param>
        /// <param name="CAM_RPT_CODE">CAM_RPT_CODE Parameter</param>
        /// <param name="CRG_COM_ID">CRG_COM_ID Parameter</param>
        /// <exception cref="System.Exception"> If the Process did not sucussed the error message will be returned as exception</exception>
        public void Update(int ID, string REPORT_IMAGE, Int32? WIDTH, Int32? HIGHT, string SUB_REPORT, string REPORT_FIELD, string CAM_RPT_CODE, Int32? CRG_COM_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            try
            {

                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = this._ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REP_IMAGES_UPDATE";

                        // ID is an input key here, whereas Insert receives it as an output.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        // Text parameters are bound as NVarchar2 here, while Insert binds the same
                        // names as Varchar2.
                        _REPORT_IMAGE = _cmdCommand.Parameters.Add("P_REPORT_IMAGE", OracleDbType.NVarchar2);
                        _REPORT_IMAGE.Direction = ParameterDirection.Input;
                        _REPORT_IMAGE.Value = REPORT_IMAGE;

                        _WIDTH = _cmdCommand.Parameters.Add("P_WIDTH", OracleDbType.Int32);
                        _WIDTH.Direction = ParameterDirection.Input;
                        _WIDTH.Value = (WIDTH == null) ? DBNull.Value : (object)WIDTH;

                        _HIGHT = _cmdCommand.Parameters.Add("P_HIGHT", OracleDbType.Int32);
                        _HIGHT.Direction = ParameterDirection.Input;
                        _HIGHT.Value = (HIGHT == null) ? DBNull.Value : (object)HIGHT;

                        _SUB_REPORT = _cmdCommand.Parameters.Add("P_SUB_REPORT", OracleDbType.NVarchar2);
                        _SUB_REPORT.Direction = ParameterDirection.Input;
                        _SUB_REPORT.Value = SUB_REPORT == null ? DBNull.Value : (object)SUB_REPORT;

                        _REPORT_FIELD = _cmdCommand.Parameters.Add("P_REPORT_FIELD", OracleDbType.NVarchar2);
                        _REPORT_FIELD.Direction = ParameterDirection.Input;
                        _REPORT_FIELD.Value = REPORT_FIELD == null ? DBNull.Value : (object)REPORT_FIELD;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.NVarchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = (CRG_COM_ID == null) ? DBNull.Value : (object)CRG_COM_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // No output parameter is bound, so nothing about the outcome is returned;
                        // only an exception signals failure.
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                    }
                }
            }
            catch (System.Exception exc)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Logged and rethrown like Insert and Delete.
                throw new System.Exception(LogLibrary.WriteErrorLog(exc), exc.InnerException);
            }
        }
        #endregion
    }
}
