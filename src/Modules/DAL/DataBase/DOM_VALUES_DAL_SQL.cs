/*
 * Reads and writes domain-value rows through SQL Server stored procedures. Each row is keyed by
 * VALUE, CAM_DOM_ID and CAM_APP_ID, and carries NAME, NAME2, DOMAIN_ORDER, SHORT_NAME and an
 * optional CRG_COM_ID. Every method builds a new connection and command from the shared connection
 * string, binds typed input parameters and runs one procedure. Insert, Update and Delete close the
 * connection themselves, and Load copies the first returned row into its ref arguments.
 * LoadByDomainID and LoadAll hand an open reader to the caller, and closing that reader also
 * closes the connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Modules.DAL.DataBase
{
    /// <summary>
    /// Each call replaces the connection, command, reader and parameter fields, so an instance only
    /// holds state for its latest call. Two calls running at once on one instance would write the
    /// same fields.
    /// </summary>
    internal class DOM_VALUES_DAL_SQL
    {
        #region Declaration
        /// <summary>
        /// Read once from UtilitiesDAL when the instance is created; every connection this class
        /// opens uses this value.
        /// </summary>
        string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.SQLConnectionString;
        
        SqlConnection _conConnection;
        SqlCommand _cmdCommand;
        /// <summary>
        /// Holds the latest reader. For LoadByDomainID and LoadAll the same object is returned, and
        /// from then on the caller is responsible for closing it.
        /// </summary>
        SqlDataReader _dtrDataReader;
        //Parameters
        SqlParameter _VALUE;
        SqlParameter _NAME;
        SqlParameter _NAME2;
        SqlParameter _DOMAIN_ORDER;
        SqlParameter _CAM_DOM_ID;
        SqlParameter _CAM_APP_ID;
        SqlParameter _CRG_COM_ID;
        SqlParameter _SHORT_NAME;
        #endregion
        
        #region Select
        /// <summary>
        /// Returns an open reader over the rows of domain DomainID for application CAM_APP_ID.
        /// Because of CommandBehavior.CloseConnection the connection lives as long as the reader,
        /// so the caller must close or dispose the reader to release it. Reading to the last row
        /// alone does not close it.
        /// </summary>
        public SqlDataReader LoadByDomainID (int DomainID,int CAM_APP_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_DOM_VALUES_LOAD_BY_DOM_ID";

            //For Load by ID
            _CAM_DOM_ID = _cmdCommand.Parameters.Add("@CAM_DOM_ID", SqlDbType.Int);
            _CAM_DOM_ID.Direction = ParameterDirection.Input;
            _CAM_DOM_ID.Value = DomainID;

            //For Load by ID
            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            try
            {
                _conConnection.Open();
                // The method returns while the connection is still open; the reader is the
                // caller's only handle to it.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception e)
            {
                // Cleanup runs only when Open succeeded and the failure came later, for example
                // from ExecuteReader. If Open itself threw, no connection was opened.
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

                // The thrown object is a plain Exception built from the caught message and that
                // exception's inner exception, not the caught exception itself. A caller checking
                // for SqlException, or its error number, does not see them here.
                throw (new Exception(e.Message, e.InnerException));
            }
        }
        #endregion

        #region Delete
        /// <summary>
        /// A value is named by the three keys together, VALUE within domain CAM_DOM_ID within
        /// application CAM_APP_ID. A failure closes the connection before it escapes.
        /// </summary>
        public void Delete (int VALUE,int CAM_DOM_ID,int CAM_APP_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_DOM_VALUES_Delete";

            //For Delete
            _VALUE = _cmdCommand.Parameters.Add("@VALUE", SqlDbType.Int);
            _VALUE.Direction = ParameterDirection.Input;
            _VALUE.Value = VALUE;

            //For Delete
            _CAM_DOM_ID = _cmdCommand.Parameters.Add("@CAM_DOM_ID", SqlDbType.Int);
            _CAM_DOM_ID.Direction = ParameterDirection.Input;
            _CAM_DOM_ID.Value = CAM_DOM_ID;

            //For Delete
            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            //Execute Query
            try
            {
                _conConnection.Open();
                // The affected-row count is discarded, so deleting a key triple that matches no
                // row ends the same way as a real delete, unless the procedure raises an error.
                _cmdCommand.ExecuteNonQuery();
            }
            finally
            {
                _conConnection.Close();
                // Exceptions from Open or ExecuteNonQuery reach the caller as thrown, unlike the
                // wrapped ones from the reader methods.
                _cmdCommand.Dispose();
            }
        }
        #endregion

        #region INSERT
        /// <summary>
        /// Inserts one value row. NAME and the integer keys are sent as given. A null NAME2 or
        /// SHORT_NAME, and a CRG_COM_ID without a value, are sent as DBNull, so the procedure
        /// receives SQL NULL. The NVarChar parameters are added without a size, so ADO.NET infers
        /// it from each value.
        /// </summary>
        public void Insert (int VALUE,string NAME,string NAME2,int DOMAIN_ORDER,int CAM_DOM_ID,int CAM_APP_ID,string SHORT_NAME,Nullable<int> CRG_COM_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_DOM_VALUES_INSERT";

            //For Insert
            _VALUE = _cmdCommand.Parameters.Add("@VALUE", SqlDbType.Int);
            _VALUE.Direction = ParameterDirection.Input;
            _VALUE.Value = VALUE;

            //For Insert
            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;

            //For Insert
            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            // Only a null reference becomes DBNull; an empty string is sent as an empty string,
            // not as NULL.
            _NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;

            //For Insert
            _DOMAIN_ORDER = _cmdCommand.Parameters.Add("@DOMAIN_ORDER", SqlDbType.Int);
            _DOMAIN_ORDER.Direction = ParameterDirection.Input;
            _DOMAIN_ORDER.Value = DOMAIN_ORDER;

            //For Insert
            _CAM_DOM_ID = _cmdCommand.Parameters.Add("@CAM_DOM_ID", SqlDbType.Int);
            _CAM_DOM_ID.Direction = ParameterDirection.Input;
            _CAM_DOM_ID.Value = CAM_DOM_ID;

            //For Insert
            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            //For Insert
            _SHORT_NAME = _cmdCommand.Parameters.Add("@SHORT_NAME", SqlDbType.NVarChar);
            _SHORT_NAME.Direction = ParameterDirection.Input;
            _SHORT_NAME.Value = SHORT_NAME == null ? (object)DBNull.Value : SHORT_NAME;

            //For Insert
            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            // When set, the boxed Nullable<int> becomes a plain int, so 12 is sent as 12; when
            // empty, DBNull is sent. The cast to object gives both branches of the conditional one
            // type.
            _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID : (object)DBNull.Value;

            //Execute Query
            try
            {
                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
            }
            finally
            {
                // Runs after success or failure, so the connection is closed and the command
                // disposed before any exception leaves the method.
                _conConnection.Close();
                _cmdCommand.Dispose();
            }
        }
        #endregion

        #region Load
        /// <summary>
        /// Looks up one row using the key triple already held in VALUE, CAM_DOM_ID and CAM_APP_ID,
        /// then overwrites all eight ref arguments from it. If the procedure returns no rows, every
        /// argument keeps the value the caller passed in.
        /// </summary>
        public void Load (
            ref int VALUE,
            ref string NAME,
            ref string NAME2,
            ref int DOMAIN_ORDER,
            ref int CAM_DOM_ID,
            ref int CAM_APP_ID,
            ref string SHORT_NAME,
            ref Nullable<int> CRG_COM_ID
            )
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_DOM_VALUES_LOAD";

            //For Load
            _VALUE = _cmdCommand.Parameters.Add("@VALUE", SqlDbType.Int);
            _VALUE.Direction = ParameterDirection.Input;
            _VALUE.Value = VALUE;

            //For Load
            _CAM_DOM_ID = _cmdCommand.Parameters.Add("@CAM_DOM_ID", SqlDbType.Int);
            _CAM_DOM_ID.Direction = ParameterDirection.Input;
            _CAM_DOM_ID.Value = CAM_DOM_ID;

            //For Load
            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            //Execute Query
            _dtrDataReader = null;
            // The reader field is cleared just before this block, so the finally below does not
            // touch a reader left from an earlier call when Open or ExecuteReader fails.
            try
            {
                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                if (_dtrDataReader.HasRows)
                {
                    // Only the first row is read; any further rows the procedure returns are
                    // ignored.
                    _dtrDataReader.Read();

                    // Convert.ToInt32 throws on DBNull, so VALUE, DOMAIN_ORDER and both key
                    // columns must come back non-NULL. Convert.ToString turns a NULL NAME into an
                    // empty string.
                    VALUE = Convert.ToInt32(_dtrDataReader["VALUE"]);
                    NAME = Convert.ToString(_dtrDataReader["NAME"]);
                    // NULL text comes back as "", so a row inserted with NAME2 null reads back as
                    // an empty string, not null. The direct cast throws if the column is not a
                    // string type.
                    NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                    DOMAIN_ORDER = Convert.ToInt32(_dtrDataReader["DOMAIN_ORDER"]);
                    CAM_DOM_ID = Convert.ToInt32(_dtrDataReader["CAM_DOM_ID"]);
                    CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                    SHORT_NAME = _dtrDataReader["SHORT_NAME"] != DBNull.Value ? (string)_dtrDataReader["SHORT_NAME"] : "";
                    // CRG_COM_ID is the only field that keeps NULL on the way back: DBNull gives a
                    // Nullable<int> without a value, and any other value is converted to int.
                    CRG_COM_ID = _dtrDataReader["CRG_COM_ID"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]) : (Nullable<int>)null;

                }
            }
            finally
            {
                // Closing the reader also closes the connection through CloseConnection; the Close
                // after it does nothing more. Both run even if a read throws.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                }
                _conConnection.Close();
            }
        }
        #endregion

        #region Select
        /// <summary>
        /// Works like LoadByDomainID without filters: it returns an open reader over every row, and
        /// the caller must close it to release the connection.
        /// </summary>
        public SqlDataReader LoadAll ()
        {
            try
            {
                // Construction sits inside the try here, so failures while building the command
                // also go through the catch below.
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CAM_DOM_VALUES_Load_All";

                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception e)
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

                // Rethrown with the same wrapping as LoadByDomainID: a plain Exception with the
                // caught message and inner exception.
                throw (new Exception(e.Message, e.InnerException));
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Sends all eight values to the update procedure, which decides from them which row
        /// changes. Null NAME2 and SHORT_NAME and an empty CRG_COM_ID are mapped to DBNull exactly
        /// as in Insert.
        /// </summary>
        public void Update (int VALUE,string NAME,string NAME2,int DOMAIN_ORDER,int CAM_DOM_ID,int CAM_APP_ID,string SHORT_NAME,Nullable<int> CRG_COM_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_DOM_VALUES_Update";

            //For Update
            _VALUE = _cmdCommand.Parameters.Add("@VALUE", SqlDbType.Int);
            _VALUE.Direction = ParameterDirection.Input;
            _VALUE.Value = VALUE;

            //For Update
            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;

            //For Update
            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            _NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;

            //For Update
            _DOMAIN_ORDER = _cmdCommand.Parameters.Add("@DOMAIN_ORDER", SqlDbType.Int);
            _DOMAIN_ORDER.Direction = ParameterDirection.Input;
            _DOMAIN_ORDER.Value = DOMAIN_ORDER;

            //For Update
            _CAM_DOM_ID = _cmdCommand.Parameters.Add("@CAM_DOM_ID", SqlDbType.Int);
            _CAM_DOM_ID.Direction = ParameterDirection.Input;
            _CAM_DOM_ID.Value = CAM_DOM_ID;

            //For Update
            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            //For Update
            _SHORT_NAME = _cmdCommand.Parameters.Add("@SHORT_NAME", SqlDbType.NVarChar);
            _SHORT_NAME.Direction = ParameterDirection.Input;
            _SHORT_NAME.Value = SHORT_NAME == null ? (object)DBNull.Value : SHORT_NAME;

            //For Update
            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID : (object)DBNull.Value;

            //Execute Query
            try
            {
                _conConnection.Open();
                // The affected-row count is discarded, so an update that matches no row returns
                // normally.
                _cmdCommand.ExecuteNonQuery();
            }
            finally
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
            }
        }
        #endregion
    }
}
