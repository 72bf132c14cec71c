/*
 * Reads and writes report-history parameter rows through Oracle stored procedures, creating a new
 * connection and command for each call. Each method builds a stored-procedure command on the
 * shared fields, binds its parameters by name, hands the connection to
 * UtilitiesDAL.ProcessConnection and then executes. The two list methods return an open reader,
 * and closing that reader also closes the connection, so the caller owns it. Insert, Update,
 * Delete and Load finish their work and release the connection before they return. Failures are
 * rethrown as a plain Exception, and the single-row methods also pass them through LogLibrary.
 */
using OBRITIX.Framework.Common;
using System;
using Oracle.DataAccess.Client;
using System.Data;

namespace Modules.DAL.DataBase
{
    internal class REPORTS_HISTORY_PARAMS_DAL
    {
        /// <summary>
        /// Connection, command and reader are replaced at the start of each call, so these fields
        /// only refer to the most recent call's objects. A reader handed out earlier stops being
        /// tracked here once another method runs.
        /// </summary>
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        private OracleDataReader _dtrDataReader;

        private OracleParameter _RefCursor;

        /// <summary>
        /// These parameter fields are reassigned every time a command is built and matter only
        /// between creating and executing that command.
        /// </summary>
        private OracleParameter _ID;
        private OracleParameter _VALUE;
        private OracleParameter _CAM_RPT_CODE;
        private OracleParameter _CAM_RPM_ID;
        private OracleParameter _CAM_RHS_ID;
        private OracleParameter _CRG_COM_ID;
        private OracleParameter _VALUE_TEXT;
        private OracleParameter _PARAM_TYPE;
        /// <summary>
        /// The initializer runs once per instance, when the instance is created, so a later change
        /// to UtilitiesDAL.OracleConnectionString does not reach an existing instance.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.OracleConnectionString;

        /// <summary>
        /// Returns the parameter rows of one report history for one COM_ID through the P_REF_CURSOR
        /// output. The connection stays open for the returned reader, and because of
        /// CommandBehavior.CloseConnection, closing the reader is what closes it.
        /// </summary>
        public System.Data.Common.DbDataReader LOAD_REPORTS_HISTORY_PARAMS_BYRPTHIST(int REPORT_HISTORY_ID, int COM_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();


            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            // StoredProcedure makes CommandText the name of a package procedure rather than SQL
            // text.
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_REP_HISTORY_BY_PARAMS";

            _CAM_RHS_ID = _cmdCommand.Parameters.Add("P_CAM_RHS_ID", OracleDbType.Decimal);
            _CAM_RHS_ID.Direction = ParameterDirection.Input;
            _CAM_RHS_ID.Value = REPORT_HISTORY_ID;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Decimal);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = COM_ID;


            // The cursor parameter receives the result set, so its value starts as null and the
            // procedure supplies it.
            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
            _RefCursor.Direction = ParameterDirection.Output;
            _RefCursor.Value = null;

            try
            {
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                // ODP.NET binds by position unless BindByName is set. Binding by name makes the
                // order of the Add calls irrelevant to the procedure's signature.
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception exp)
            {

                // The reader is checked for null because the failure can occur before
                // ExecuteReader returns.
                if (_dtrDataReader != null && _dtrDataReader.IsClosed == false)
                {
                    _dtrDataReader.Close();
                }
                _conConnection.Close();
                _conConnection.Dispose();
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Dispose();
                }
                _cmdCommand.Dispose();

                // Only the message and the inner exception are carried over, and nothing is logged
                // here, unlike the single-row methods below.
                throw new Exception(exp.Message, exp.InnerException);
            }
        }
        /// <summary>
        /// Adds one parameter row and returns the ID the procedure reports through P_ID. The ID
        /// argument is placed on an Output parameter, so the returned number comes from the
        /// database.
        /// </summary>
        public int Insert(int ID, string VALUE, string CAM_RPT_CODE, int CAM_RPM_ID, int CAM_RHS_ID, int? CRG_COM_ID, string VALUE_TEXT, int? PARAM_TYPE)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            try
            {
                // The using blocks dispose the connection and the command when the body ends,
                // including on the return path.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_RHS_PARAMS_INSERT";


                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Decimal);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;


                        _VALUE = _cmdCommand.Parameters.Add("P_VALUE", OracleDbType.NVarchar2);
                        _VALUE.Direction = ParameterDirection.Input;
                        // A null string becomes DBNull.Value so that the provider sends SQL NULL.
                        // The (object) cast gives both branches of the conditional one type.
                        _VALUE.Value = (VALUE == null) ? System.DBNull.Value : (object)(VALUE);


                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.NVarchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;


                        _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", OracleDbType.Decimal);
                        _CAM_RPM_ID.Direction = ParameterDirection.Input;
                        _CAM_RPM_ID.Value = CAM_RPM_ID;


                        _CAM_RHS_ID = _cmdCommand.Parameters.Add("P_CAM_RHS_ID", OracleDbType.Decimal);
                        _CAM_RHS_ID.Direction = ParameterDirection.Input;
                        _CAM_RHS_ID.Value = CAM_RHS_ID;


                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Decimal);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // Nullable numbers follow the same rule: null is sent as DBNull, and for
                        // example 5 is sent as a boxed 5.
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? (object)(CRG_COM_ID) : System.DBNull.Value;


                        _VALUE_TEXT = _cmdCommand.Parameters.Add("P_VALUE_TEXT", OracleDbType.NVarchar2);
                        _VALUE_TEXT.Direction = ParameterDirection.Input;
                        _VALUE_TEXT.Value = (VALUE_TEXT == null) ? System.DBNull.Value : (object)(VALUE_TEXT);


                        _PARAM_TYPE = _cmdCommand.Parameters.Add("P_PARAM_TYPE", OracleDbType.Decimal);
                        _PARAM_TYPE.Direction = ParameterDirection.Input;
                        _PARAM_TYPE.Value = PARAM_TYPE.HasValue ? (object)(PARAM_TYPE) : System.DBNull.Value;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();

                        // The output value is converted through its string form, so a returned 42
                        // becomes "42" and then 42. A non-numeric or out-of-range value makes
                        // Convert.ToInt32 throw, which lands in the catch below.
                        int OutputID = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());

                        _conConnection.Close();

                        return OutputID;
                    }
                }
            }
            catch (Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // WriteErrorLog's return value becomes the new message. The new exception's inner
                // exception is exp.InnerException, not exp itself, so callers see a plain
                // Exception.
                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }
        /// <summary>
        /// Sends every column for row ID to the update procedure. Here P_ID is an input that
        /// selects the row, and nothing is read back.
        /// </summary>
        public void Update(int ID, string VALUE, string CAM_RPT_CODE, int CAM_RPM_ID, int CAM_RHS_ID, int? CRG_COM_ID, string VALUE_TEXT, int? PARAM_TYPE)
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
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_RHS_PARAMS_Update";


                        // Unlike Insert, P_ID has Input direction here, so the caller's ID decides
                        // which row changes.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Decimal);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;


                        _VALUE = _cmdCommand.Parameters.Add("P_VALUE", OracleDbType.NVarchar2);
                        _VALUE.Direction = ParameterDirection.Input;
                        _VALUE.Value = (VALUE == null) ? System.DBNull.Value : (object)(VALUE);


                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.NVarchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;


                        _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", OracleDbType.Decimal);
                        _CAM_RPM_ID.Direction = ParameterDirection.Input;
                        _CAM_RPM_ID.Value = CAM_RPM_ID;


                        _CAM_RHS_ID = _cmdCommand.Parameters.Add("P_CAM_RHS_ID", OracleDbType.Decimal);
                        _CAM_RHS_ID.Direction = ParameterDirection.Input;
                        _CAM_RHS_ID.Value = CAM_RHS_ID;


                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Decimal);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? (object)(CRG_COM_ID) : System.DBNull.Value;


                        _VALUE_TEXT = _cmdCommand.Parameters.Add("P_VALUE_TEXT", OracleDbType.NVarchar2);
                        _VALUE_TEXT.Direction = ParameterDirection.Input;
                        _VALUE_TEXT.Value = (VALUE_TEXT == null) ? System.DBNull.Value : (object)(VALUE_TEXT);


                        _PARAM_TYPE = _cmdCommand.Parameters.Add("P_PARAM_TYPE", OracleDbType.Decimal);
                        _PARAM_TYPE.Direction = ParameterDirection.Input;
                        _PARAM_TYPE.Value = PARAM_TYPE.HasValue ? (object)(PARAM_TYPE) : System.DBNull.Value;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();

                        _conConnection.Close();
                    }
                }
            }
            catch (Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }

        /// <summary>
        /// Deletes row ID and returns the message the procedure writes to P_ERR_MSG, as converted
        /// by UtilitiesDAL.GetOutputParameter.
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
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_RHS_PARAMS_DELETE";


                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Decimal);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        // A string output parameter needs a buffer Size, and 200 caps the length
                        // of the message the procedure can return through it.
                        _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Varchar2).Direction = ParameterDirection.Output;
                        _cmdCommand.Parameters["P_ERR_MSG"].Size = 200;


                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The output is read after ExecuteNonQuery because output values are set
                        // only once the call completes.
                        string ERR_MSG = JalvoTro.DAL.UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERR_MSG"].Value);

                        _conConnection.Close();

                        return ERR_MSG;
                    }
                }
            }
            catch (Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }


        /// <summary>
        /// Fills the ref arguments from the first row the procedure returns for ID. If the cursor
        /// has no rows, every argument keeps the value the caller passed in.
        /// </summary>
        public void Load(ref int ID, ref string VALUE, ref string CAM_RPT_CODE, ref int CAM_RPM_ID, ref int CAM_RHS_ID, ref int? CRG_COM_ID, ref string VALUE_TEXT, ref int? PARAM_TYPE)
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
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_RHS_PARAMS_Load";


                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Decimal);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;


                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        if (_dtrDataReader.HasRows)
                        {
                            // Only one Read is done, so any further rows are ignored.
                            _dtrDataReader.Read();

                            // Convert.ToInt32 throws on DBNull, so ID, CAM_RPM_ID and CAM_RHS_ID
                            // must be non-null in the row. Convert.ToString turns DBNull into an
                            // empty string, so VALUE, CAM_RPT_CODE and VALUE_TEXT come back as ""
                            // rather than null.
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            VALUE = Convert.ToString(_dtrDataReader["VALUE"]);
                            CAM_RPT_CODE = Convert.ToString(_dtrDataReader["CAM_RPT_CODE"]);
                            CAM_RPM_ID = Convert.ToInt32(_dtrDataReader["CAM_RPM_ID"]);
                            CAM_RHS_ID = Convert.ToInt32(_dtrDataReader["CAM_RHS_ID"]);
                            // Nullable columns are tested against DBNull first, so a NULL column
                            // yields null instead of an exception.
                            CRG_COM_ID = (_dtrDataReader["CRG_COM_ID"] == System.DBNull.Value) ? (int?)null : Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            VALUE_TEXT = Convert.ToString(_dtrDataReader["VALUE_TEXT"]);
                            PARAM_TYPE = (_dtrDataReader["PARAM_TYPE"] != System.DBNull.Value) ? (int?)Convert.ToInt32(_dtrDataReader["PARAM_TYPE"]) : null;
                        }

                        // Because of CloseConnection, closing the reader also closes the
                        // connection, and the connection calls that follow run on an already
                        // closed connection.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();

                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }

        /// <summary>
        /// Returns every parameter row for COM_ID as an open OracleDataReader. The caller must
        /// close it, which also closes the connection.
        /// </summary>
        public OracleDataReader LoadAll(int COM_ID)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();


                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_RHS_PARAMS_Load_All";


                // The cursor is added before P_CRG_COM_ID, and the by-name binding below keeps
                // that order from mattering.
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Decimal);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;


                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception exp)
            {
                // Connection and command are released here only when the connection reached the
                // Open state, while the reader field is closed whenever it is non-null.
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

                // As in the first loader, the error is rethrown with its message and inner
                // exception, without going through LogLibrary.
                throw new Exception(exp.Message, exp.InnerException);
            }
        }

    }
}
