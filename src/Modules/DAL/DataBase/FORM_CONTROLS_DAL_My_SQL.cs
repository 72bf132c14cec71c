/*
 * Wraps stored procedures that search, check, delete, insert, load and update form control records
 * in a MySQL database. Each method builds a new connection and stored-procedure command from the
 * shared connection string. Search, SearchByName and LoadAll return an open data reader, and the
 * caller must close it to release the connection because it is opened with
 * CommandBehavior.CloseConnection. The other methods run inside using blocks, read output
 * parameters or one row, and turn any failure into a new Exception. That exception's message comes
 * from LogLibrary.WriteErrorLog. Each method stores its connection, command, reader and parameters
 * in instance fields, so every call replaces what the previous call left there.
 */
using System;
using System.Data;
using System.Data.Common;
using JalvoTro;
using JalvoTro.DAL;
using OBRITIX.Framework.Common;
using MySql.Data.MySqlClient;

namespace Modules.DAL.DataBase
{
    /// <summary>
    /// The only state held between calls is the fields below, and each method reassigns the ones it
    /// uses before touching them. The parameter fields let a method set direction and value on the
    /// parameter it has just added.
    /// </summary>
    internal class FORM_CONTROLS_DAL_My_SQL
    {
        /// <summary>
        /// Read once when the instance is created, so a later change to
        /// UtilitiesDAL.MySQLConnectionString does not reach an existing instance.
        /// </summary>
        private String _ConnectionString = JalvoTro.DAL.UtilitiesDAL.MySQLConnectionString;

        MySqlConnection _conConnection;
        MySqlCommand _cmdCommand;
        /// <summary>
        /// After Search, SearchByName or LoadAll, this field still refers to the reader handed to
        /// the caller until another call on the same instance replaces it.
        /// </summary>
        MySqlDataReader _dtrDataReader;
        MySqlParameter _ERR_MSG;
        MySqlParameter _ERR_CODE;
        MySqlParameter _ID;
        MySqlParameter _CONTROL_ID;
        MySqlParameter _NAME;
        MySqlParameter _NAME2;
        MySqlParameter _CAM_FRM_CODE;
        MySqlParameter _IS_PRINT_CONTROL;
        MySqlParameter _LIST_ITEM_VALUE;
        MySqlParameter _PARENT_CONTROL;
        MySqlParameter _CONTROL_TYPE;

        /// <summary>
        /// Runs the form-controls search procedure for one form code and returns the rows as a live
        /// reader. The connection stays open until the caller closes that reader. Leaving the
        /// reader open keeps the connection in use.
        /// </summary>
        public MySqlDataReader Search(string FormCode)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_FORM_CONTROLS_SEARCH";

                _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", MySqlDbType.VarChar);
                _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                _CAM_FRM_CODE.Value = FormCode;

                // Called only after the command and all its parameters are complete and just
                // before execution, the same order every method here follows.
                UtilitiesDAL.ProcessConnection(_conConnection);

                // With CloseConnection, closing the reader also closes the connection; the command
                // object is not disposed on this success path.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                #region Catch Block

                // The connection and command are closed and disposed only when the connection
                // reached the Open state. A failure before that leaves both as they are.
                if (this._conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }

                // Closes the reader held in the field, if one is set.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }

                // The new exception keeps the original message and the original's inner exception,
                // but not the original exception itself or its stack trace. Unlike the non-reader
                // methods, nothing is passed to LogLibrary here.
                throw new Exception(ex.Message, ex.InnerException);

                #endregion Catch Block
            }
        }

        /// <summary>
        /// Same flow as Search, but filters on control name through P_NAME. The caller must
        /// likewise close the returned reader to free the connection.
        /// </summary>
        public MySqlDataReader SearchByName(string ControlName)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_FORM_CONTROLS_BY_NAME";

                _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                _NAME.Direction = ParameterDirection.Input;
                _NAME.Value = ControlName;

                UtilitiesDAL.ProcessConnection(_conConnection);

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                #region Catch Block

                if (this._conConnection.State == ConnectionState.Open)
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

                throw new Exception(ex.Message, ex.InnerException);

                #endregion Catch Block
            }
        }

        /// <summary>
        /// Asks the duplicate-check procedure how many matching records exist and returns true when
        /// that count is above zero. A null or empty list item value and a null ID are both sent as
        /// SQL NULL, so the procedure decides how NULL compares. For example, a reported count of 0
        /// returns false and a count of 2 returns true.
        /// </summary>
        public bool CheckDuplication(string CONTROL_ID, string CAM_FRM_CODE, string LIST_ITEM_VALUE, int? ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                // The using blocks dispose the connection and command before control reaches the
                // catch block, whether the method returns or throws.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_FORM_CONTROLS_DUPLICATE";

                        _CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", MySqlDbType.VarChar);
                        _CONTROL_ID.Direction = ParameterDirection.Input;
                        _CONTROL_ID.Value = CONTROL_ID;

                        _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", MySqlDbType.VarChar);
                        _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                        _CAM_FRM_CODE.Value = CAM_FRM_CODE;

                        _LIST_ITEM_VALUE = _cmdCommand.Parameters.Add("P_LIST_ITEM_VALUE", MySqlDbType.VarChar);
                        _LIST_ITEM_VALUE.Direction = ParameterDirection.Input;
                        // IsNullOrEmpty maps both null and "" to DBNull, so an empty list item
                        // value is treated as absent rather than as an empty string.
                        _LIST_ITEM_VALUE.Value = string.IsNullOrEmpty(LIST_ITEM_VALUE) ? DBNull.Value : (object)LIST_ITEM_VALUE;

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID.HasValue ? (object)ID.Value : DBNull.Value;


                        // The procedure hands the count back through this output parameter, which
                        // is read after execution.
                        DbParameter oParamCount = _cmdCommand.Parameters.Add("P_RECORDS_COUNT", MySqlDbType.Int32);
                        oParamCount.Direction = ParameterDirection.Output;
                        oParamCount.Value = null;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();

                        // The value is read back by name and converted through its string form. If
                        // the procedure leaves it NULL, DBNull.ToString gives "" and
                        // Convert.ToInt32 throws a FormatException, which the catch below wraps.
                        int iCount = Convert.ToInt32(this._cmdCommand.Parameters["P_RECORDS_COUNT"].Value.ToString());

                        _conConnection.Close();

                        return iCount > 0;
                    }
                }
            }
            catch (Exception ex)
            {
                #region Catch Block

                // The message of the thrown exception is whatever string LogLibrary.WriteErrorLog
                // returns for the original error; the original's inner exception is passed on.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);

                #endregion Catch Block
            }
        }

        /// <summary>
        /// Deletes one record by ID and returns the procedure's P_ERR_MSG text instead of throwing.
        /// Any message the procedure reports reaches the caller only as this string.
        /// </summary>
        public string Delete(int ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_FORM_CONTROLS_DELETE";

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        // The output message is declared with a size of 200, smaller than the 4000
                        // used by Insert and Update.
                        _ERR_MSG.Size = 200;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();

                        // A NULL message becomes "" because DBNull.ToString returns an empty
                        // string, so "" is what the caller receives when the procedure reports
                        // nothing.
                        string sERR_MSG = this._cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();

                        _conConnection.Close();

                        return sERR_MSG;
                    }
                }
            }
            catch (Exception ex)
            {
                #region Catch Block

                // By the time this runs, the using blocks have already disposed the connection and
                // command. The error is then logged through LogLibrary and rethrown.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);

                #endregion Catch Block
            }
        }

        /// <summary>
        /// Inserts a control and returns the ID the procedure writes to P_ID. The control type is
        /// always sent as 1 and the parent control as null, so callers cannot choose either here;
        /// Update, by contrast, takes a control type. A null NAME2 goes as DBNull, but an empty
        /// NAME2 is sent as "", whereas an empty list item value is sent as DBNull.
        /// </summary>
        public int Insert(int ID, string CONTROL_ID, string NAME, string NAME2, string CAM_FRM_CODE,
                                    int IS_PRINT_CONTROL, string LIST_ITEM_VALUE)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            string err_msg = "";

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_FORM_CONTROLS_INSERT";


                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 4000;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = null;

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        // P_ID is an output parameter, so the returned ID comes from what the
                        // procedure writes back, not from the ID argument assigned here.
                        _ID.Value = ID;

                        _CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", MySqlDbType.VarChar);
                        _CONTROL_ID.Direction = ParameterDirection.Input;
                        _CONTROL_ID.Value = CONTROL_ID;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = (NAME2 == null) ? DBNull.Value : (object)NAME2;

                        _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", MySqlDbType.VarChar);
                        _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                        _CAM_FRM_CODE.Value = CAM_FRM_CODE;

                        _IS_PRINT_CONTROL = _cmdCommand.Parameters.Add("P_IS_PRINT_CONTROL", MySqlDbType.Int32);
                        _IS_PRINT_CONTROL.Direction = ParameterDirection.Input;
                        _IS_PRINT_CONTROL.Value = IS_PRINT_CONTROL;

                        _PARENT_CONTROL = _cmdCommand.Parameters.Add("P_PARENT_CONTROL", MySqlDbType.Int32);
                        _PARENT_CONTROL.Direction = ParameterDirection.Input;
                        _PARENT_CONTROL.Value = null;

                        _CONTROL_TYPE = _cmdCommand.Parameters.Add("P_CONTROL_TYPE", MySqlDbType.Int32);
                        _CONTROL_TYPE.Direction = ParameterDirection.Input;
                        // Fixed at 1 for every insert.
                        _CONTROL_TYPE.Value = 1;


                        _LIST_ITEM_VALUE = _cmdCommand.Parameters.Add("P_LIST_ITEM_VALUE", MySqlDbType.VarChar);
                        _LIST_ITEM_VALUE.Direction = ParameterDirection.Input;
                        _LIST_ITEM_VALUE.Value = string.IsNullOrEmpty(LIST_ITEM_VALUE) ? DBNull.Value : (object)LIST_ITEM_VALUE;


                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();

                        // DBNull becomes null here, so a procedure that leaves the message unset
                        // passes the check below.
                        err_msg = Convert.IsDBNull(this._cmdCommand.Parameters["P_ERROR_MSG"].Value) ? null : this._cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        // Only null or the literal text "null" counts as success. Any other text
                        // is thrown, and the catch block below logs it and rethrows it.
                        if (err_msg != null && err_msg != "null")
                        {
                            throw new System.Exception(err_msg.ToString());
                        }

                        // Read only after the error check, so a failed insert never returns an ID.
                        // A NULL P_ID would reach Convert.ToInt32 as "" and throw.
                        int iReturnID = Convert.ToInt32(this._cmdCommand.Parameters["P_ID"].Value.ToString());

                        _conConnection.Close();

                        return iReturnID;
                    }
                }
            }
            catch (Exception ex)
            {
                #region Catch Block

                _conConnection.Close();
                _cmdCommand.Dispose();
                // Unlike most catch blocks here, no inner exception is passed on, so the new
                // exception carries only the logged message. This also rewraps the exception
                // raised above for the procedure's error text.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
                #endregion Catch Block
            }
        }

        /// <summary>
        /// Loads one record by ID into the ref arguments. If no row comes back, every argument
        /// keeps the value the caller passed in; if several rows come back, only the first is read.
        /// NULL columns give these results: NAME2 and LIST_ITEM_VALUE become "", IS_PRINT_CONTROL
        /// becomes 0, and NAME becomes "" through Convert.ToString. A NULL CAM_FRM_CODE fails the
        /// direct string cast and ends in the catch block.
        /// </summary>
        public void Load(ref int ID, ref string CONTROL_ID, ref string NAME, ref string NAME2, ref string CAM_FRM_CODE,
                                ref int IS_PRINT_CONTROL, ref string LIST_ITEM_VALUE)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_FORM_CONTROLS_LOAD";

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        // On the success path, CloseConnection and the explicit closes below
                        // release the connection before the using blocks dispose it.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        // HasRows guards the single Read, so an empty result leaves every ref
                        // argument unchanged. For example, a caller passing ID 42 with no matching
                        // row still holds 42 and its own CONTROL_ID afterwards.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();

                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            CONTROL_ID = Convert.ToString(_dtrDataReader["CONTROL_ID"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                            CAM_FRM_CODE = (string)_dtrDataReader["CAM_FRM_CODE"];
                            // The fallback 0 is chosen before conversion, so a NULL flag yields 0
                            // and a stored 1 yields 1.
                            IS_PRINT_CONTROL = Convert.ToInt32(_dtrDataReader["IS_PRINT_CONTROL"] != DBNull.Value ? _dtrDataReader["IS_PRINT_CONTROL"] : 0);
                            LIST_ITEM_VALUE = _dtrDataReader["LIST_ITEM_VALUE"] != DBNull.Value ? (string)_dtrDataReader["LIST_ITEM_VALUE"] : "";
                        }

                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                #region Catch Block

                // The connection and command have already been disposed by the using blocks when
                // this runs. The rethrown exception wraps the logged message together with the
                // original's inner exception.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);

                #endregion Catch Block
            }

        }

        /// <summary>
        /// Returns every form control row through a reader, with no filter parameters. As with
        /// Search, the caller owns the reader, and closing it closes the connection.
        /// </summary>
        public MySqlDataReader LoadAll()
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;

                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_FORM_CONTROLS_LOAD_All";
                UtilitiesDAL.ProcessConnection(_conConnection);

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                #region Catch Block

                if (this._conConnection.State == ConnectionState.Open)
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

                throw new Exception(ex.Message, ex.InnerException);

                #endregion Catch Block
            }

        }

        /// <summary>
        /// Updates the record identified by ID with the given values. Unlike Insert, P_ID is an
        /// input, the control type comes from the caller instead of being fixed at 1, and nothing
        /// is returned. A procedure error message is raised as an exception and logged in the catch
        /// block. Null handling matches Insert: a null NAME2 and a null or empty list item value go
        /// as DBNull.
        /// </summary>
        public void Update(int ID, string CONTROL_ID, string NAME, string NAME2, string CAM_FRM_CODE,
                                int IS_PRINT_CONTROL, int CONTROL_TYPE, string LIST_ITEM_VALUE)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            string err_msg = "";

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES_CAM_FORM_CONTROLS_UPDATE";


                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 4000;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 4000;
                        _ERR_MSG.Value = null;

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _CONTROL_ID = _cmdCommand.Parameters.Add("P_CONTROL_ID", MySqlDbType.VarChar);
                        _CONTROL_ID.Direction = ParameterDirection.Input;
                        _CONTROL_ID.Value = CONTROL_ID;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = (NAME2 == null) ? DBNull.Value : (object)NAME2;

                        _CAM_FRM_CODE = _cmdCommand.Parameters.Add("P_CAM_FRM_CODE", MySqlDbType.VarChar);
                        _CAM_FRM_CODE.Direction = ParameterDirection.Input;
                        _CAM_FRM_CODE.Value = CAM_FRM_CODE;

                        _IS_PRINT_CONTROL = _cmdCommand.Parameters.Add("P_IS_PRINT_CONTROL", MySqlDbType.Int32);
                        _IS_PRINT_CONTROL.Direction = ParameterDirection.Input;
                        _IS_PRINT_CONTROL.Value = IS_PRINT_CONTROL;

                        _PARENT_CONTROL = _cmdCommand.Parameters.Add("P_PARENT_CONTROL", MySqlDbType.Int32);
                        _PARENT_CONTROL.Direction = ParameterDirection.Input;
                        _PARENT_CONTROL.Value = null;

                        _CONTROL_TYPE = _cmdCommand.Parameters.Add("P_CONTROL_TYPE", MySqlDbType.Int32);
                        _CONTROL_TYPE.Direction = ParameterDirection.Input;
                        _CONTROL_TYPE.Value = CONTROL_TYPE;


                        _LIST_ITEM_VALUE = _cmdCommand.Parameters.Add("P_LIST_ITEM_VALUE", MySqlDbType.VarChar);
                        _LIST_ITEM_VALUE.Direction = ParameterDirection.Input;
                        _LIST_ITEM_VALUE.Value = string.IsNullOrEmpty(LIST_ITEM_VALUE) ? DBNull.Value : (object)LIST_ITEM_VALUE;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();

                        err_msg = Convert.IsDBNull(this._cmdCommand.Parameters["P_ERROR_MSG"].Value) ? null : this._cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        // As in Insert, the update counts as successful only when no error text
                        // other than "null" comes back.
                        if (err_msg != null && err_msg != "null")
                        {
                            throw new System.Exception(err_msg.ToString());
                        }

                        _conConnection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                #region Catch Block

                _conConnection.Close();
                _cmdCommand.Dispose();
                // As in Insert, the new exception has only the logged message and no inner
                // exception.
                throw new Exception(LogLibrary.WriteErrorLog(ex));
                #endregion Catch Block
            }
        }

    }
}
