/*
 * Runs the stored procedures that search, insert, update, delete and load report print-history
 * rows in Oracle. Each public method creates a new connection and command, stores them in the
 * instance fields, adds its parameters, opens the connection through
 * UtilitiesDAL.ProcessConnection and executes. SEARCH_REPORTS_HISTORY and LoadAll return an open
 * reader and leave the connection open. The caller must close that reader, and closing it releases
 * the connection. Insert, Update, Delete and Load finish inside using blocks. Every call on an
 * instance overwrites the same connection, command, reader and parameter fields, so calls on one
 * instance must not overlap.
 */
using System;
using JalvoTro.DAL;
using System.Data;
using Oracle.DataAccess.Client;
using OBRITIX.Framework.Common;

namespace Modules.DAL.DataBase
{
    /// <summary>
    /// Data access for the report history table. Each method targets one package procedure, and the
    /// instance fields hold only the objects of the most recent call.
    /// </summary>
    class REPORTS_HISTORY_DAL
    {

        /// <summary>
        /// Report menu filter, which only the search method uses.
        /// </summary>
        private OracleParameter _CAM_RMU_ID;

        /// <summary>
        /// Lower bound of the printing-date range, which only the search method binds.
        /// </summary>
        private OracleParameter _From_PRINTING_DATE;

        /// <summary>
        /// Upper bound of the printing-date range, which only the search method binds.
        /// </summary>
        private OracleParameter _To_PRINTING_DATE;

        /// <summary>
        /// The connection, command and reader are replaced at the start of each method. A reader
        /// returned earlier keeps its own connection, but these fields no longer point to it.
        /// </summary>
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        private OracleDataReader _dtrDataReader;
        private OracleParameter _RefCursor;
        private OracleParameter _ID;
        private OracleParameter _PRINTING_DATE;
        private OracleParameter _REP_PRINT_LANG;
        private OracleParameter _REP_FORMAT;
        private OracleParameter _USERNAME;
        private OracleParameter _CAM_RPT_CODE;
        private OracleParameter _CRG_COM_ID;
        /// <summary>
        /// Read once, when the instance is constructed, so a later change to
        /// UtilitiesDAL.OracleConnectionString does not affect an existing instance.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.OracleConnectionString;

        /// <summary>
        /// Filters the history and returns the rows from the procedure's ref cursor as a live
        /// reader. A date whose year is 1900, or a null code, user or company, is sent as a
        /// database null. The caller owns the reader and must close it to free the connection.
        /// </summary>
        public OracleDataReader SEARCH_REPORTS_HISTORY(int ReportMenueID, string ReportCode, string PrintedBy, DateTime FromPrintDate, DateTime ToPrintDate, int? CRG_COM_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_REP_HISTORY_SEARCH";

          

                // The menu id is always sent as a value and has no null form. With the ID, company
                // and report code, this makes six filters in all.
                _CAM_RMU_ID = _cmdCommand.Parameters.Add("P_CAM_RMU_ID", OracleDbType.Int64);
                _CAM_RMU_ID.Direction = ParameterDirection.Input;
                _CAM_RMU_ID.Value = (ReportMenueID);

            _From_PRINTING_DATE = _cmdCommand.Parameters.Add("P_From_PRINTING_DATE", OracleDbType.Date);
            _From_PRINTING_DATE.Direction = ParameterDirection.Input;
            // Year 1900 marks "no lower bound". For example, new DateTime(1900, 1, 1) becomes
            // DBNull, while 2024-03-01 is bound as that date. Any other year, including year 1, is
            // sent unchanged.
            _From_PRINTING_DATE.Value = (FromPrintDate.Year != 1900 ? (object)FromPrintDate : DBNull.Value);

            _To_PRINTING_DATE = _cmdCommand.Parameters.Add("P_To_PRINTING_DATE", OracleDbType.Date);
            _To_PRINTING_DATE.Direction = ParameterDirection.Input;
            // The same year-1900 rule applies to the upper bound, so either end of the range can
            // be left open on its own.
            _To_PRINTING_DATE.Value = (ToPrintDate.Year != 1900 ? (object)ToPrintDate : DBNull.Value);

            _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
            _CAM_RPT_CODE.Direction = ParameterDirection.Input;
            // A null code becomes DBNull. An empty string is passed through as it is.
            _CAM_RPT_CODE.Value =(ReportCode ??((Object) DBNull.Value));

            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = (PrintedBy ??((Object) DBNull.Value));

            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int64);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            // When the nullable has a value, the boxed int is sent. Otherwise the procedure
            // receives a database null.
            _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID : (object)DBNull.Value;


            // The result rows come back through this output cursor. ExecuteReader then reads from
            // it.
            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
            _RefCursor.Direction = ParameterDirection.Output;
            _RefCursor.Value = null;
            
            try
            {

                UtilitiesDAL.ProcessConnection(_conConnection);
                // With BindByName set, parameters are matched to the procedure's arguments by
                // name. The order they were added here does not need to follow the procedure
                // signature.
                _cmdCommand.BindByName = true;
                // With CommandBehavior.CloseConnection, closing the returned reader also closes
                // the connection, so no separate close is made on the success path.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);


                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // The connection is closed, and the command disposed, only if the failure happened
                // after the connection was opened.
                if (_conConnection.State == System.Data.ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();

                }
                // Closes whatever reader the field holds before the exception propagates.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // Rethrows without logging. The new exception keeps the original message and
                // passes on the original's inner exception.
                throw new Exception(ex.Message, ex.InnerException);
            }


        }


        #region Functions

        /// <summary>
        /// Adds a history row and returns the id the procedure assigns through P_ID. The ID
        /// argument is placed on an output parameter, so the database value replaces it.
        /// </summary>
        public int Insert(

         int ID , DateTime PRINTING_DATE , int REP_PRINT_LANG , int REP_FORMAT , string USERNAME , string CAM_RPT_CODE , int? CRG_COM_ID
        )


        {

            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                // The using blocks dispose the connection and command when control leaves, whether
                // by the return or by an exception.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REP_HISTORY_INSERT";


                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int64);
                        // P_ID is an output parameter, so after ExecuteNonQuery its Value holds
                        // the new key.
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = (ID);

                        _PRINTING_DATE = _cmdCommand.Parameters.Add("P_PRINTING_DATE", OracleDbType.Date);
                        _PRINTING_DATE.Direction = ParameterDirection.Input;
                        _PRINTING_DATE.Value = (PRINTING_DATE);

                        _REP_PRINT_LANG = _cmdCommand.Parameters.Add("P_REP_PRINT_LANG", OracleDbType.Int64);
                        _REP_PRINT_LANG.Direction = ParameterDirection.Input;
                        _REP_PRINT_LANG.Value = (REP_PRINT_LANG);

                        _REP_FORMAT = _cmdCommand.Parameters.Add("P_REP_FORMAT", OracleDbType.Int64);
                        _REP_FORMAT.Direction = ParameterDirection.Input;
                        _REP_FORMAT.Value = (REP_FORMAT);

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = (USERNAME);

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = (CAM_RPT_CODE);
		
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int64);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // A null company id is stored as a database null rather than zero.
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID : (object)DBNull.Value;


                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();

                       // The output value is converted through its string form. For example, a
                       // returned 42 gives "42" and then 42. A key above int.MaxValue throws
                       // OverflowException, which the catch logs and rethrows.
                       int NewID = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
		

                        _conConnection.Close();
		return NewID;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The message of the thrown exception is whatever LogLibrary.WriteErrorLog returns
                // for the caught exception.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }

        }

        /// <summary>
        /// Overwrites the row identified by ID with the given values. Unlike Insert, P_ID is an
        /// input here, so the key is not changed and nothing is returned.
        /// </summary>
        public void Update( int ID , DateTime PRINTING_DATE , int REP_PRINT_LANG , int REP_FORMAT , string USERNAME , string CAM_RPT_CODE , int? CRG_COM_ID)

        {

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
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REP_HISTORY_UPDATE";

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int64);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = (ID);

                        _PRINTING_DATE = _cmdCommand.Parameters.Add("P_PRINTING_DATE", OracleDbType.Date);
                        _PRINTING_DATE.Direction = ParameterDirection.Input;
                        _PRINTING_DATE.Value = (PRINTING_DATE);

                        _REP_PRINT_LANG = _cmdCommand.Parameters.Add("P_REP_PRINT_LANG", OracleDbType.Int64);
                        _REP_PRINT_LANG.Direction = ParameterDirection.Input;
                        _REP_PRINT_LANG.Value = (REP_PRINT_LANG);

                        _REP_FORMAT = _cmdCommand.Parameters.Add("P_REP_FORMAT", OracleDbType.Int64);
                        _REP_FORMAT.Direction = ParameterDirection.Input;
                        _REP_FORMAT.Value = (REP_FORMAT);

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = (USERNAME);

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = (CAM_RPT_CODE);
		
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int64);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // A null company id is sent as a database null, the same as in Insert.
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID : (object)DBNull.Value;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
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
        /// Deletes the row with the given ID and returns the text the procedure places in
        /// P_ERR_MSG. The caller decides from that text whether the delete took effect.
        /// </summary>
        public string Delete(int ID)
        {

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
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REP_HISTORY_DELETE";

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int64);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = (ID);
                        _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Varchar2).Direction = ParameterDirection.Output;
                        // A Varchar2 output parameter needs a size to reserve its buffer. This one
                        // holds up to 200 characters of message.
                        _cmdCommand.Parameters["P_ERR_MSG"].Size = 200;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();              


                        // The raw Oracle output value is turned into the returned string by
                        // UtilitiesDAL.GetOutputParameter, and only after the procedure has run.
                        string errMessage = UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERR_MSG"].Value);
                        _conConnection.Close();
                        return errMessage;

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
        /// Fills the ref arguments from the row that matches ID and company. If the cursor has no
        /// rows, every ref argument keeps the value it was passed with.
        /// </summary>
        public void Load(ref int ID, ref DateTime PRINTING_DATE, ref int REP_PRINT_LANG, ref int REP_FORMAT, ref string USERNAME, ref string CAM_RPT_CODE, ref int? CRG_COM_ID)


        {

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
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REP_HISTORY_LOAD";


                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int64);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = (ID);


                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int64);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // The nullable is assigned directly, without the DBNull mapping used by
                        // Insert and Update.
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        // Only the first row is read, even if the cursor returns more than one.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            // Every column except CRG_COM_ID is converted without a null check. A
                            // database null in one of them throws, and the catch logs and rethrows
                            // it.
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            PRINTING_DATE = Convert.ToDateTime(_dtrDataReader["PRINTING_DATE"]);
                            REP_PRINT_LANG = Convert.ToInt32(_dtrDataReader["REP_PRINT_LANG"]);
                            REP_FORMAT = Convert.ToInt32(_dtrDataReader["REP_FORMAT"]);
                            USERNAME = Convert.ToString(_dtrDataReader["USERNAME"]);
                            CAM_RPT_CODE = _dtrDataReader["CAM_RPT_CODE"].ToString();
                            // A null company column becomes a null int? instead of throwing.
                            if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
                            CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            else CRG_COM_ID = null;
                        }

                        // Because the reader was opened with CloseConnection, closing it already
                        // closes the connection. The calls after it run on a closed connection.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                        return;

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
        /// Returns a live reader over all history rows for the given company id. The caller must
        /// close the reader, which also closes the connection.
        /// </summary>
        public OracleDataReader LoadAll(int COM_ID)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_REP_HISTORY_LOAD_ALL";
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;


                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int64);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // The company id here is a plain int, so it is always sent as a value and never as
                // a database null.
                _CRG_COM_ID.Value = COM_ID;

                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // The reader is returned open. Closing it is the only thing that releases the
                // connection on this path.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Cleanup runs only if the connection reached the open state. The command is
                // disposed only inside this branch.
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

                // Like the search method, this path rethrows without writing to the error log.
                throw new Exception(ex.Message, ex.InnerException);
            }

        }

        #endregion


    }
}
