/*
 * Runs Oracle stored procedures for template-menu rows: insert, update, delete and load of one row
 * by id, a load of all rows for a company, and a read of the menus that belong to one template.
 * Every method builds a new connection and command and keeps them, with the parameters and reader,
 * in instance fields, so each call replaces what the previous call left there. Insert, Delete,
 * Load and Update open, run and close within the call, while getTemplateMenusByTemplateId and
 * LoadAll hand back a live OracleDataReader opened with CommandBehavior.CloseConnection, so the
 * connection stays open until the caller closes that reader. Failures are rethrown as a new
 * Exception, and the four single-row methods first pass the error to LogLibrary.WriteErrorLog and
 * use its return value as the message.
 */
using System;
using Oracle.DataAccess.Client;

using OBRITIX.Framework.Common;
using JalvoTro.DAL;


namespace Modules.DAL
{
    /// <summary>
    /// The connection string is read from UtilitiesDAL.OracleConnectionString when an instance is
    /// created, so a later change there reaches only new instances. Each method overwrites the
    /// shared fields below, so overlapping calls on one instance share the same connection, command
    /// and reader fields.
    /// </summary>
    internal class TEMPLATE_MENU_DAL
    {
        //Connection String
            string _ConnectionString = UtilitiesDAL.OracleConnectionString;
        //Connection String END

        //Class Variables
            OracleConnection _conConnection;
            /// <summary>
            /// These fields hold only the objects from the latest call, and the parameter fields
            /// serve just to set direction and value while a command is being built.
            /// </summary>
            OracleCommand _cmdCommand;
            OracleDataReader _dtrDataReader;
            OracleDataAdapter _dataAdapter;
            /// <summary>
            /// Output REF CURSOR parameter through which the cursor-returning procedures hand back
            /// their rows, and ExecuteReader reads from it.
            /// </summary>
            OracleParameter _RefCursor;
            OracleParameter _ID;
            OracleParameter _CAM_TEMPLATE_ID;
            OracleParameter _CAM_APP_ID;
            OracleParameter _CAM_SMU_ID;
            OracleParameter _CRG_COM_ID;
        //Class Variables END

        public OracleDataReader getTemplateMenusByTemplateId(int TEMPLATE_ID)
        {
            // Returns a reader over the menus of the given template from the
            // DBPKG_MODULES_BUSINESS package, unlike the other methods, which use
            // DBPKG_CORE_MODULES. The caller owns the reader, and closing it also closes the
            // connection because of CommandBehavior.CloseConnection.
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.GET_TEMPLATE_MENUS_BY_TEMP_ID";

                _CAM_TEMPLATE_ID = _cmdCommand.Parameters.Add("P_TEMPLATE_ID", OracleDbType.Int32);
                _CAM_TEMPLATE_ID.Direction = System.Data.ParameterDirection.Input;
                _CAM_TEMPLATE_ID.Value = TEMPLATE_ID;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = System.Data.ParameterDirection.Output;
                _RefCursor.Value = null;

                UtilitiesDAL.ProcessConnection(_conConnection);

                // BindByName makes ODP.NET match parameters to the procedure by name, so the order
                // in which they were added does not matter; without it they bind by position.
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // On failure the connection and command are closed and disposed only if the
                // connection had reached the Open state, then any reader held in the field is
                // closed, which can be one left from an earlier call since the field is not reset.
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

                // The rethrown exception carries the original message and the original's inner
                // exception rather than the original itself, and nothing is logged on this path.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Inserts one row and returns the id the procedure writes to P_ID; the ID argument is put
        /// in that parameter's value, but the parameter is declared Output.
        /// </summary>
        public int Insert(int ID, int CAM_TEMPLATE_ID, int CAM_APP_ID, int CAM_SMU_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            try
            {
                // The using blocks dispose the connection and command when the block ends, whether
                // by return or by exception.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_TEMPLATES_MENU_INSERT";

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Output;
                        _ID.Value = ID;

                        _CAM_TEMPLATE_ID = _cmdCommand.Parameters.Add("P_CAM_TEMPLATE_ID", OracleDbType.Int32);
                        _CAM_TEMPLATE_ID.Direction = System.Data.ParameterDirection.Input;
                        _CAM_TEMPLATE_ID.Value = CAM_TEMPLATE_ID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = System.Data.ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = System.Data.ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;

                        UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();

                        // The output value is read by name after ExecuteNonQuery and turned into
                        // an int through its string form.
                        int result = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());

                        _conConnection.Close();

                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                // By the time this runs the using blocks have disposed the connection and command,
                // and the new exception's message is whatever LogLibrary.WriteErrorLog returns for
                // ex.
                _conConnection.Close();
                _cmdCommand.Dispose();

                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Deletes the row with the given id through CAM_TEMPLATES_MENU_DELETE, and no row count is
        /// read, so an id with no matching row gives no signal here.
        /// </summary>
        public void Delete(int ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_TEMPLATES_MENU_DELETE";

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Input;
                        _ID.Value = ID;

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
        /// Fills the four ref arguments from the first row of the cursor opened for the given id,
        /// and with no rows they keep the values the caller passed in.
        /// </summary>
        public void Load(ref int ID, ref int CAM_TEMPLATE_ID, ref int CAM_APP_ID, ref int CAM_SMU_ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_TEMPLATES_MENU_LOAD";

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Input;
                        _ID.Value = ID;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = System.Data.ParameterDirection.Output;
                        _RefCursor.Value = null;

                        UtilitiesDAL.ProcessConnection (_conConnection);

                        _cmdCommand.BindByName = true;
                        _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                        // Only the first row is read even if the cursor returns more, and a null
                        // in any of the four columns makes Convert.ToInt32 throw, which lands in
                        // the catch below.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();

                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            CAM_TEMPLATE_ID = Convert.ToInt32(_dtrDataReader["CAM_TEMPLATE_ID"]);
                            CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                            CAM_SMU_ID = Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]);
                        }

                        // Closing the reader also closes the connection under
                        // CommandBehavior.CloseConnection, before the explicit calls and the using
                        // blocks close and dispose it again.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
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

        public OracleDataReader LoadAll(int COM_ID)
        {
            // Returns a reader over all template-menu rows for the company id sent as
            // P_CRG_COM_ID; as with getTemplateMenusByTemplateId, the caller must close it to
            // release the connection.
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_TEMPLATES_MENU_LOAD_ALL";

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = System.Data.ParameterDirection.Output;
                _RefCursor.Value = null;

                UtilitiesDAL.ProcessConnection(_conConnection);

                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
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

                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Overwrites the row with the given id with the three other ids; all four parameters are
        /// inputs and nothing is read back.
        /// </summary>
        public void Update(int ID, int CAM_TEMPLATE_ID, int CAM_APP_ID, int CAM_SMU_ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_TEMPLATES_MENU_UPDATE";

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Input;
                        _ID.Value = ID;

                        _CAM_TEMPLATE_ID = _cmdCommand.Parameters.Add("P_CAM_TEMPLATE_ID", OracleDbType.Int32);
                        _CAM_TEMPLATE_ID.Direction = System.Data.ParameterDirection.Input;
                        _CAM_TEMPLATE_ID.Value = CAM_TEMPLATE_ID;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
                        _CAM_APP_ID.Direction = System.Data.ParameterDirection.Input;
                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
                        _CAM_SMU_ID.Direction = System.Data.ParameterDirection.Input;
                        _CAM_SMU_ID.Value = CAM_SMU_ID;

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
    }
}
