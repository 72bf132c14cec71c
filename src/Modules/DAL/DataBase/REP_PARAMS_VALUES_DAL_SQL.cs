/*
 * Reads, inserts, updates and deletes parameter values through stored procedures, keyed by a
 * report code and a parameter id. Each method builds its own SqlConnection and a StoredProcedure
 * SqlCommand from the connection string captured when the object is created. Connection, command,
 * reader and parameter objects live in instance fields that every call reassigns, so after a call
 * they refer to that call's objects. LoadParamValues fills a DataSet, Load copies one row back
 * through ref arguments, and LoadAll and Load_By_Report_Code hand an open reader to the caller.
 * Both Delete overloads turn a foreign-key SqlException into a message string and rethrow any
 * other.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using JalvoTro.DAL;


namespace Modules.DAL.DataBase
{
    class REP_PARAMS_VALUES_DAL_SQL
    {
        public REP_PARAMS_VALUES_DAL_SQL(){}




        #region " Member Varibles"

        /// <summary>
        /// Plumbing shared by all methods; each method replaces these with fresh instances, so
        /// their values only describe the most recent call.
        /// </summary>
        private System.Data.SqlClient.SqlDataAdapter _dataAdapter;
        private System.Data.SqlClient.SqlConnection _conConnection;
        private System.Data.SqlClient.SqlCommand _cmdCommand;
        private System.Data.SqlClient.SqlDataReader _dtrDataReader;

        /// <summary>
        /// Handles to the parameters of the last command built; a method assigns only the ones its
        /// procedure takes, so others may still point at an earlier command's parameters.
        /// </summary>
        private System.Data.SqlClient.SqlParameter _VALUE;
        private System.Data.SqlClient.SqlParameter _NAME;
        private System.Data.SqlClient.SqlParameter _NAME2;
        private System.Data.SqlClient.SqlParameter _VALUE_ORDER;
        private System.Data.SqlClient.SqlParameter _CAM_RPM_ID;
        private System.Data.SqlClient.SqlParameter _CAM_RPT_CODE;



        /// <summary>
        /// Output parameter read back by ChickDuplication after the procedure runs.
        /// </summary>
        private System.Data.SqlClient.SqlParameter _P_COUNT;

        #endregion

        #region " Data Access Methods "

        /// <summary>
        /// Read once by the field initializer when the object is constructed, so a later change to
        /// UtilitiesDAL.SQLConnectionString does not reach an existing instance.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.SQLConnectionString;
        /// <summary>
        /// Load
        /// </summary>
        public System.Data.DataSet LoadParamValues(string strRepCode, int ParamID)
        {
            // Fill adds one table per result set the procedure returns; if it returns none, the
            // caller gets an empty DataSet rather than null.
            DataSet ParamValues_Set = new DataSet();

            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "PARAMS_VALUES_BY_CODE_RPM_ID";

            // The report code and parameter id together select which values are returned.
            _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", SqlDbType.VarChar);
            _CAM_RPT_CODE.Direction = ParameterDirection.Input;
            _CAM_RPT_CODE.Value = strRepCode;

            _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", SqlDbType.Int);
            _CAM_RPM_ID.Direction = ParameterDirection.Input;
            _CAM_RPM_ID.Value = ParamID;

            // Opened here and closed explicitly after Fill; Fill leaves a connection open when it
            // finds it already open.
            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            _dataAdapter.Fill(ParamValues_Set);

            _conConnection.Close();

            return ParamValues_Set;
        }


        /// <summary>
        /// Delete
        /// </summary>
        public string Delete(Int32 CAM_RPM_ID, String CAM_RPT_CODE)
        {
            // Stays empty on success, so callers can test for an empty string to know the delete
            // went through.
            String Result = String.Empty;

            try
            {

                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "REP_PARAMS_VALUES_DELETE_BY";

                // Removes by parameter id and report code only, with no value, so this overload
                // targets every value of that parameter rather than a single one.
                _CAM_RPM_ID = _cmdCommand.Parameters.Add("@CAM_RPM_ID", SqlDbType.Int);
                _CAM_RPM_ID.Direction = ParameterDirection.Input;
                _CAM_RPM_ID.Value = CAM_RPM_ID;

                _CAM_RPT_CODE = _cmdCommand.Parameters.Add("@CAM_RPT_CODE", SqlDbType.VarChar);
                _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
                _conConnection.Close();
            }
            catch (SqlException ex)
            {
                // A foreign-key violation means other rows still reference these values; it is
                // reported as a message key plus the table name instead of an exception, so the
                // caller must check the returned string.
                if (ex.Number == UtilitiesDAL.ForeignKeyErrorNumber)
                {
                    //There is Reference To this Table.
                    Result = "ErrMsgCannotDeleteFromTable" + UtilitiesDAL.TableName.CAM_REP_PARAMS_VALUES.ToString();
                }
                else
                {
                    throw ex;
                }
            }
            finally
            {
                // Runs on every path, including the foreign-key one; closing an already closed
                // SqlConnection does nothing, so the earlier Close in the try block is harmless.
                _conConnection.Close();
            }
            return Result;
        }


        /// <summary>
        /// Delete
        /// </summary>
        public string Delete(string VALUE, Int32 CAM_RPM_ID, String CAM_RPT_CODE)
        {
            // Empty on success, otherwise the same foreign-key message as the other overload.
            String Result = String.Empty;

            try
            {

                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CAM_REP_PARAMS_VALUES_DELETE";


                // Adding VALUE narrows the delete to one value of the given parameter and report,
                // unlike the two-key overload.
                _VALUE = _cmdCommand.Parameters.Add("@VALUE", SqlDbType.VarChar);
                _VALUE.Direction = ParameterDirection.Input;
                _VALUE.Value = VALUE;

                _CAM_RPM_ID = _cmdCommand.Parameters.Add("@CAM_RPM_ID", SqlDbType.Int);
                _CAM_RPM_ID.Direction = ParameterDirection.Input;
                _CAM_RPM_ID.Value = CAM_RPM_ID;

                _CAM_RPT_CODE = _cmdCommand.Parameters.Add("@CAM_RPT_CODE", SqlDbType.VarChar);
                _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
                _conConnection.Close();
            }
            catch (SqlException ex)
            {
                if (ex.Number == UtilitiesDAL.ForeignKeyErrorNumber)
                {
                    //There is Reference To this Table.
                    Result = "ErrMsgCannotDeleteFromTable" + UtilitiesDAL.TableName.CAM_REP_PARAMS_VALUES.ToString();
                }
                else
                {
                    throw ex;
                }
            }
            finally
            {
                _conConnection.Close();
            }
            return Result;
        }


        /// <summary>
        /// Insert
        /// </summary>
        public void Insert(string VALUE, string NAME, string NAME2, int VALUE_ORDER, int CAM_RPM_ID, string CAM_RPT_CODE)
        {
            // Returns nothing; any failure, including a duplicate key raised by the procedure,
            // reaches the caller as an exception, so ChickDuplication can be called first to check
            // for a clash.
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;

            _cmdCommand.CommandText = "CAM_REP_PARAMS_VALUES_INSERT";

            _VALUE = _cmdCommand.Parameters.Add("P_VALUE", SqlDbType.VarChar);
            _VALUE.Direction = ParameterDirection.Input;
            _VALUE.Value = VALUE;

            _NAME = _cmdCommand.Parameters.Add("P_NAME", SqlDbType.VarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;

            _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", SqlDbType.VarChar);
            _NAME2.Direction = ParameterDirection.Input;
            // Null and empty NAME2 are both stored as database NULL, e.g. "" and null produce the
            // same row; Load maps that NULL back to "".
            _NAME2.Value = string.IsNullOrEmpty(NAME2) ? (object)DBNull.Value : NAME2;

            _VALUE_ORDER = _cmdCommand.Parameters.Add("P_VALUE_ORDER", SqlDbType.Int);
            _VALUE_ORDER.Direction = ParameterDirection.Input;
            _VALUE_ORDER.Value = VALUE_ORDER;

            _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", SqlDbType.Int);
            _CAM_RPM_ID.Direction = ParameterDirection.Input;
            _CAM_RPM_ID.Value = CAM_RPM_ID;

            _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", SqlDbType.VarChar);
            _CAM_RPT_CODE.Direction = ParameterDirection.Input;
            _CAM_RPT_CODE.Value = CAM_RPT_CODE;

            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();
        }


        /// <summary>
        /// Load
        /// </summary>
        public void Load(ref string VALUE, ref string NAME, ref string NAME2, ref int VALUE_ORDER, ref int CAM_RPM_ID, ref string CAM_RPT_CODE)
        {
            // VALUE, CAM_RPM_ID and CAM_RPT_CODE go in as the lookup key; NAME, NAME2 and
            // VALUE_ORDER are not sent and only serve as outputs.
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;

            _cmdCommand.CommandText = "CAM_REP_PARAMS_VALUES_LOAD";

            _VALUE = _cmdCommand.Parameters.Add("P_VALUE", SqlDbType.VarChar);
            _VALUE.Direction = ParameterDirection.Input;
            _VALUE.Value = VALUE;

            _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", SqlDbType.Int);
            _CAM_RPM_ID.Direction = ParameterDirection.Input;
            _CAM_RPM_ID.Value = CAM_RPM_ID;

            _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", SqlDbType.VarChar);
            _CAM_RPT_CODE.Direction = ParameterDirection.Input;
            _CAM_RPT_CODE.Value = CAM_RPT_CODE;

            _conConnection.Open();
            // CloseConnection ties the connection's lifetime to the reader, so closing the reader
            // below also closes the connection.
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

            // With no matching row every ref argument keeps the value the caller passed in, so the
            // caller cannot tell a miss from a hit without checking a field it expected to change.
            if (_dtrDataReader.HasRows)
            {
                // Only the first row is copied; any further rows are ignored.
                _dtrDataReader.Read();
                VALUE = Convert.ToString(_dtrDataReader["VALUE"]);
                NAME = Convert.ToString(_dtrDataReader["NAME"]);
                // A NULL NAME2 becomes "" instead of null, matching how Insert and Update write an
                // empty NAME2.
                NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                VALUE_ORDER = Convert.ToInt32(_dtrDataReader["VALUE_ORDER"]);
                CAM_RPM_ID = Convert.ToInt32(_dtrDataReader["CAM_RPM_ID"]);
                CAM_RPT_CODE = Convert.ToString(_dtrDataReader["CAM_RPT_CODE"]);
            }
            _dtrDataReader.Close();
            _conConnection.Close();
        }


        /// <summary>
        /// LoadAll
        /// </summary>
        public SqlDataReader LoadAll()
        {
            // The returned reader owns the open connection via CloseConnection; the caller must
            // close or dispose the reader, or the connection stays open.
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CAM_REP_PARAMS_VALUES_ALL";

                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;

            }
            catch (Exception ex)
            {
                // Cleanup runs only when the failure happened after Open; if Open itself threw,
                // the connection was never opened and there is nothing to close.
                if (_conConnection.State == ConnectionState.Open)
                {
                    this._conConnection.Close();
                    this._conConnection.Dispose();
                    this._cmdCommand.Dispose();
                }

                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }

                // The caller receives a new Exception carrying the message and inner exception,
                // not the original SqlException type.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }


        /// <summary>
        /// Update
        /// </summary>
        public void Update(string VALUE, string NAME, string NAME2, int VALUE_ORDER, int CAM_RPM_ID, string CAM_RPT_CODE)
        {
            // Same parameter set as Insert; the rows the procedure changes are decided on the
            // database side from these values.
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_REP_PARAMS_VALUES_UPDATE";

            _VALUE = _cmdCommand.Parameters.Add("P_VALUE", SqlDbType.VarChar);
            _VALUE.Direction = ParameterDirection.Input;
            _VALUE.Value = VALUE;

            _NAME = _cmdCommand.Parameters.Add("P_NAME", SqlDbType.VarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;

            _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", SqlDbType.VarChar);
            _NAME2.Direction = ParameterDirection.Input;
            // As in Insert, an empty NAME2 is written as NULL, so an update can clear NAME2 by
            // passing "" or null.
            _NAME2.Value = string.IsNullOrEmpty(NAME2) ? (object)DBNull.Value : NAME2;

            _VALUE_ORDER = _cmdCommand.Parameters.Add("P_VALUE_ORDER", SqlDbType.Int);
            _VALUE_ORDER.Direction = ParameterDirection.Input;
            _VALUE_ORDER.Value = VALUE_ORDER;

            _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", SqlDbType.Int);
            _CAM_RPM_ID.Direction = ParameterDirection.Input;
            _CAM_RPM_ID.Value = CAM_RPM_ID;

            _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", SqlDbType.VarChar);
            _CAM_RPT_CODE.Direction = ParameterDirection.Input;
            _CAM_RPT_CODE.Value = CAM_RPT_CODE;

            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();
        }


        /// <summary>
        /// Returns true when the procedure's P_COUNT output is above zero; e.g. an output of 3
        /// gives true and 0 gives false.
        /// </summary>
        public bool ChickDuplication(string VALUE, Int32 CAM_RPM_ID, String CAM_RPT_CODE)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            _cmdCommand.CommandText = "";


            // The three key values sent here match the ones Insert writes, so a true result means
            // that value already exists for the parameter and report.
            _VALUE = _cmdCommand.Parameters.Add("P_VALUE", SqlDbType.VarChar);
            _VALUE.Direction = ParameterDirection.Input;
            _VALUE.Value = VALUE;

            _CAM_RPM_ID = _cmdCommand.Parameters.Add("P_CAM_RPM_ID", SqlDbType.Int);
            _CAM_RPM_ID.Direction = ParameterDirection.Input;
            _CAM_RPM_ID.Value = CAM_RPM_ID;

            _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", SqlDbType.VarChar);
            _CAM_RPT_CODE.Direction = ParameterDirection.Input;
            _CAM_RPT_CODE.Value = CAM_RPT_CODE;


            // Direction Output makes the procedure fill this parameter; its value is only
            // available after ExecuteNonQuery completes.
            _P_COUNT = _cmdCommand.Parameters.Add("P_COUNT", SqlDbType.Int);
            _P_COUNT.Direction = ParameterDirection.Output;
            _P_COUNT.Value = null;



            try
            {
                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
                _conConnection.Close();
            }
            catch (Exception ex)
            {
                // The connection is closed on failure before rethrowing, so a failed check does
                // not leave a connection open.
                if (this._conConnection.State != ConnectionState.Closed)
                {
                    this._conConnection.Close();
                }

                throw new Exception(ex.Message, ex.InnerException);
            }

            // Starts at zero, so Result stays false unless a positive count is parsed from the
            // output.
            int? Count = 0;

            bool Result = false;

            if (!_P_COUNT.IsNullable)
                Count = int.Parse(_P_COUNT.Value.ToString());

            if (Count > 0)
            {
                Result = true;
            }

            return Result;

        }


        /// <summary>
        /// Load BY REPORT Code
        /// </summary>
        public SqlDataReader Load_By_Report_Code(string CAM_RPT_CODE)
        {
            // Like LoadAll, the caller owns the returned reader and must close it to release the
            // connection.
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "";

                // Sent as NVarChar here, whereas the other methods send the report code as
                // VarChar.
                _CAM_RPT_CODE = _cmdCommand.Parameters.Add("@CAM_RPT_CODE", SqlDbType.NVarChar);
                _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                _conConnection.Open();

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                if (_conConnection.State == ConnectionState.Open)
                {
                    this._conConnection.Close();
                    this._conConnection.Dispose();
                    this._cmdCommand.Dispose();
                }

                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        #endregion
    }
}
