/*
 * Calls Oracle stored procedures in a package to insert, delete, load one, load all and update
 * template-menu rows. Each method builds a new connection and command in the instance fields,
 * binds its parameters by name, hands the connection to the shared helper and runs the procedure.
 * All but LoadAll close the connection in finally. LoadAll instead returns an open reader that
 * closes its connection when the caller closes it. Because every call overwrites the fields,
 * objects held from one call are replaced by the next.
 */
using System.Data;
using System.Data.SqlClient;
using System;

using Oracle.DataAccess.Client;

namespace CoreComponents.Modules.DAL
{
    /// <summary>
    /// Summary description for TEMPLATE_MENU_DAL.
    /// </summary>
    /// <guid generation="19-06-12" delimeter="_">bb44-9e0c-17c0062f6</guid>
    internal class TEMPLATE_MENU_DAL
    {
        #region Properties
        /// <summary>
        /// Property of Oracle objects
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.OracleConnectionString;
        /// <summary>
        /// These fields hold only the objects of the most recent call; each method creates fresh
        /// ones before using them.
        /// </summary>
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        private OracleDataReader _dtrDataReader;
        private OracleDataAdapter _dataAdapter;
        private OracleParameter _RefCursor;

        /// <summary>
        /// Parameter handles are kept in fields across the call, though Insert reads its output
        /// back through the command's parameter collection by name.
        /// </summary>
        private OracleParameter _ID;
        private OracleParameter _CAM_TEMPLATE_ID;
        private OracleParameter _CAM_APP_ID;
        private OracleParameter _CAM_SMU_ID;
        #endregion
        #region Methods
        public int Insert(int ID, int CAM_TEMPLATE_ID, int CAM_APP_ID, int CAM_SMU_ID)
        {
            int tmpResult = 0;

            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_TEMPLATES_MENU_INSERT";

            // P_ID is an output parameter: the procedure supplies the new key, which is read back
            // after execution. The value assigned here is the caller's ID.
            _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
            _ID.Direction = ParameterDirection.Output;
            _ID.Value = ID;

            _CAM_TEMPLATE_ID = _cmdCommand.Parameters.Add("P_CAM_TEMPLATE_ID", OracleDbType.Int32);
            _CAM_TEMPLATE_ID.Direction = ParameterDirection.Input;
            _CAM_TEMPLATE_ID.Value = CAM_TEMPLATE_ID;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
            _CAM_SMU_ID.Direction = ParameterDirection.Input;
            _CAM_SMU_ID.Value = CAM_SMU_ID;

            try
            {
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                // BindByName makes the provider match parameters to the procedure by name rather
                // than by the order in which they were added.
                _cmdCommand.BindByName = true;
                _cmdCommand.ExecuteNonQuery();

                // The output value is converted through its text form. For example, an output of
                // 42 becomes the string "42" and then the int 42, which the business object stores
                // as its ID.
                tmpResult = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
            }
            finally
            {
                // Close runs whether execution succeeds or throws.
                _conConnection.Close();
            }

            return tmpResult;

        }

        public void Delete(int ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_TEMPLATES_MENU_DELETE";

            // Delete sends only the key, as input, and nothing is read back.
            _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            try
            {
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _cmdCommand.ExecuteNonQuery();
            }
            finally
            {
                // Closing in finally releases the connection even when the procedure throws.
                _conConnection.Close();
            }

        }

        public void Load(ref int ID, ref int CAM_TEMPLATE_ID, ref int CAM_APP_ID, ref int CAM_SMU_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_TEMPLATES_MENU_LOAD";

            _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            // The row comes back through an output ref cursor parameter, which ExecuteReader
            // exposes as the reader's result set.
            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
            _RefCursor.Direction = ParameterDirection.Output;
            _RefCursor.Value = null;

            _dtrDataReader = null;
            try
            {
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader();
                // Only the first row is read. If the cursor is empty, the ref arguments keep the
                // values the caller passed in, so the caller's fields are left as they were.
                if (_dtrDataReader.HasRows)
                {
                    _dtrDataReader.Read();
                    // Convert.ToInt32 throws on a DBNull column, so a row with a null value aborts
                    // the load; the finally block still closes the reader and connection.
                    ID = Convert.ToInt32(_dtrDataReader["ID"]);
                    CAM_TEMPLATE_ID = Convert.ToInt32(_dtrDataReader["CAM_TEMPLATE_ID"]);
                    CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                    CAM_SMU_ID = Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]);
                }
            }
            finally
            {
                // The reader is still null when execution failed before ExecuteReader returned, so
                // it is checked before closing.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                }
                _conConnection.Close();
            }

        }

        public OracleDataReader LoadAll()
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_TEMPLATES_MENU_LOAD_ALL";

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;

                // CloseConnection ties the connection's lifetime to the reader. The connection
                // stays open after return and closes when the caller closes the reader, as the
                // collection's FillList does.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // On failure the connection is closed here because no reader reaches the caller to
                // close it. The error is rethrown as a new Exception carrying the original message
                // and inner exception.
                _conConnection.Close();
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                }
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        public void Update(int ID, int CAM_TEMPLATE_ID, int CAM_APP_ID, int CAM_SMU_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_TEMPLATES_MENU_UPDATE";

            // Update sends the key and all three other values as inputs, and nothing is returned.
            _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            _CAM_TEMPLATE_ID = _cmdCommand.Parameters.Add("P_CAM_TEMPLATE_ID", OracleDbType.Int32);
            _CAM_TEMPLATE_ID.Direction = ParameterDirection.Input;
            _CAM_TEMPLATE_ID.Value = CAM_TEMPLATE_ID;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            _CAM_SMU_ID = _cmdCommand.Parameters.Add("P_CAM_SMU_ID", OracleDbType.Int32);
            _CAM_SMU_ID.Direction = ParameterDirection.Input;
            _CAM_SMU_ID.Value = CAM_SMU_ID;

            try
            {
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _cmdCommand.ExecuteNonQuery();
            }
            finally
            {
                // Closing in finally keeps a failing procedure from leaving the connection open.
                _conConnection.Close();
            }
        }
        #endregion

    }
}
