/*
 * Wraps the stored procedures for report menu rows: delete, insert and update by column values,
 * single-row loads by ID or by report code, and reader-returning loads by application id, by
 * application and system code, or for all rows. Each public method builds a fresh SqlConnection
 * and SqlCommand, keeps them in instance fields, runs one stored procedure and closes the
 * connection itself. The exception is the methods that return a SqlDataReader, which hand the open
 * connection to the caller. Parameters going in turn null optional values into DBNull. Rows coming
 * back turn NULL strings into "" and keep a NULL CRG_COM_ID as null.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using JalvoTro.DAL;

namespace Modules.DAL.DataBase
{
    class REPORTS_MENUS_DAL_SQL
    {
        #region Setup Connection

        /// <summary>
        /// The initializer runs when the object is constructed, so all calls on one instance use
        /// the connection string UtilitiesDAL held at that moment.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.SQLConnectionString;

        #endregion

        /// <summary>
        /// These are fields, not locals, so each method call replaces them and they always refer to
        /// the objects created by the most recent call on this instance.
        /// </summary>
        SqlConnection _conConnection;
        SqlCommand _cmdCommand;
        SqlDataReader _dtrDataReader;
        SqlParameter _ID;
        SqlParameter _NAME;
        SqlParameter _NAME2;
        SqlParameter _CAM_APP_ID;
        SqlParameter _CAM_SYS_CODE;
        SqlParameter _P_RPT_CODE;
        SqlParameter _CRG_COM_ID;
    
        #region Delete

        /// <summary>
        /// Runs CAM_REPORTS_MENUS_Delete for one ID and returns an empty string on success. Only a
        /// SqlException whose Number equals UtilitiesDAL.ForeignKeyErrorNumber is turned into a
        /// returned message. Every other SQL error is rethrown, and non-SQL exceptions are not
        /// caught at all.
        /// </summary>
        public string Delete(int ID)
        {
            string m_sMessage = string.Empty;
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CAM_REPORTS_MENUS_Delete";
                _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = ID;
                _conConnection.Open();
                _cmdCommand.ExecuteNonQuery();
                _conConnection.Close();
            }
            catch (SqlException err)
            {
                if (err.Number == UtilitiesDAL.ForeignKeyErrorNumber)
                {
                    // The result joins the key prefix to the enum member name, giving
                    // ErrMsgCannotDeleteFromTableCAM_REPORTS_MENUS, so callers detect a blocked
                    // delete by a non-empty return value.
                    m_sMessage = "ErrMsgCannotDeleteFromTable" + UtilitiesDAL.TableName.CAM_REPORTS_MENUS.ToString();
                }
                else
                {
                    // Any other SQL error reaches the caller as the same SqlException object, with
                    // its Number still available.
                    throw err;
                }
            }
            finally
            {
                // Runs on both the success and the error path; closing an already closed
                // SqlConnection is allowed, so the earlier Close on success does no harm.
                _conConnection.Close();
            }
            return m_sMessage;
        }

        #endregion
        #region Load By LoadBYAppID

        /// <summary>
        /// Returns an open reader over the rows CAM_REPORTS_MENUS_LOAD_BYAPPID yields for one
        /// application id. The caller owns the reader and must close it, and because of
        /// CommandBehavior.CloseConnection that also closes the connection.
        /// </summary>
        public SqlDataReader LoadBYAppID(int? iAppID)
        {
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CAM_REPORTS_MENUS_LOAD_BYAPPID";
                _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                // Casting to object boxes the nullable, so a null iAppID becomes a null reference
                // and ?? sends DBNull.Value; a value of 5 is sent as 5.
                _CAM_APP_ID.Value = (object)iAppID ?? DBNull.Value;
                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception err)
            {
                // Cleanup only happens when the connection reached the Open state, so a failure
                // inside Open itself skips straight to the rethrow.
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
                // The caller gets a plain Exception carrying the original message and inner
                // exception. The original exception's own type, such as a SqlException with its
                // Number, is not what gets thrown.
                throw new Exception(err.Message, err.InnerException);
            }
        }
        #endregion


        #region Load By LOAD_APP_SYS
        /// <summary>
        /// Same reader contract as LoadBYAppID, but LOAD_APP_SYS filters on both an application id
        /// and a system code; a null SystemCode is sent as DBNull.
        /// </summary>
        public SqlDataReader LoadBy_APP_AND_SYS(int ApplicationID, String SystemCode)
        {
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "LOAD_APP_SYS";
                _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
                _CAM_APP_ID.Direction = ParameterDirection.Input;
                _CAM_APP_ID.Value = ApplicationID;
                _CAM_SYS_CODE = _cmdCommand.Parameters.Add("@CAM_SYS_CODE", SqlDbType.NVarChar);
                _CAM_SYS_CODE.Direction = ParameterDirection.Input;
                _CAM_SYS_CODE.Value = SystemCode ?? Convert.DBNull;
                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception err)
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
                throw new Exception(err.Message, err.InnerException);
            }
        }
        #endregion
        #region Insert

        /// <summary>
        /// Sends the row values to CAM_REPORTS_MENUS_INSERT and returns the first column of the
        /// first row the procedure selects, converted to int. NAME and CAM_APP_ID are sent as
        /// given, while a null NAME2, CAM_SYS_CODE or CRG_COM_ID is sent as DBNull.
        /// </summary>
        public int Insert(int ID, string NAME, string NAME2, int CAM_APP_ID, string CAM_SYS_CODE, int? CRG_COM_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_REPORTS_MENUS_INSERT";
            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;
            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            _NAME2.Value = NAME2 ?? Convert.DBNull;
            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;
            _CAM_SYS_CODE = _cmdCommand.Parameters.Add("@CAM_SYS_CODE", SqlDbType.NVarChar);
            _CAM_SYS_CODE.Direction = ParameterDirection.Input;
            _CAM_SYS_CODE.Value = CAM_SYS_CODE ?? Convert.DBNull;
            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = (object)CRG_COM_ID ?? DBNull.Value;
            _conConnection.Open();
            // If the procedure returns no row, ExecuteScalar yields null and Convert.ToInt32 turns
            // that into 0.
            int m_iID = Convert.ToInt32(_cmdCommand.ExecuteScalar());
            _conConnection.Close();

            return m_iID;
        }

        #endregion

        #region Load By ID

        /// <summary>
        /// Looks up one row by ID through CAM_REPORTS_MENUS_Load and writes its columns back
        /// through the ref parameters. Only the first row is read. When nothing matches, every ref
        /// argument keeps the value the caller passed in.
        /// </summary>
        public void Load(ref int ID, ref string NAME, ref string NAME2, ref int CAM_APP_ID, ref string CAM_SYS_CODE, ref int? CRG_COM_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_REPORTS_MENUS_Load";
            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;
            _conConnection.Open();
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            // The HasRows check guards the single Read; no loop follows, so any further rows are
            // ignored.
            if (_dtrDataReader.HasRows)
            {
                _dtrDataReader.Read();
                ID = Convert.ToInt32(_dtrDataReader["ID"]);
                // Convert.ToString turns a database NULL into an empty string rather than null.
                NAME = Convert.ToString(_dtrDataReader["NAME"]);
                // A NULL NAME2 comes back as "", so a null passed to Insert or Update is read back
                // as an empty string, not null.
                NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (String)_dtrDataReader["NAME2"] : "";
                CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                CAM_SYS_CODE = _dtrDataReader["CAM_SYS_CODE"] != DBNull.Value ? (String)_dtrDataReader["CAM_SYS_CODE"] : "";
                // Unlike the string columns, a NULL CRG_COM_ID is returned as null, so it
                // round-trips with the nullable value given to Insert.
                if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
                {
                    CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                }
                else
                {
                    CRG_COM_ID = null;
                }
            }
            // The reader was opened with CloseConnection, so closing it already closes the
            // connection; the next Close is a no-op.
            _dtrDataReader.Close();
            _conConnection.Close();
        }
        #endregion
      
        #region Load By RPT_CODE

        /// <summary>
        /// Same column mapping as Load, but the row is found by report code through
        /// REPORTS_MENUS_LOAD_BY_RPT_CODE. All the ref values are outputs only here, so with no
        /// match they stay as the caller passed them.
        /// </summary>
        public void LoadByRptCode(ref int ID, ref string NAME, ref string NAME2, ref int CAM_APP_ID, ref string CAM_SYS_CODE, string sRPT_CODE, ref int? CRG_COM_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "REPORTS_MENUS_LOAD_BY_RPT_CODE";
            _P_RPT_CODE = _cmdCommand.Parameters.Add("@RPT_CODE", SqlDbType.NVarChar);
            _P_RPT_CODE.Direction = ParameterDirection.Input;
            _P_RPT_CODE.Value = sRPT_CODE;
            _conConnection.Open();
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            if (_dtrDataReader.HasRows)
            {
                _dtrDataReader.Read();
                ID = Convert.ToInt32(_dtrDataReader["ID"]);
                NAME = Convert.ToString(_dtrDataReader["NAME"]);
                NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (String)_dtrDataReader["NAME2"] : "";
                CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                CAM_SYS_CODE = _dtrDataReader["CAM_SYS_CODE"] != DBNull.Value ? (String)_dtrDataReader["CAM_SYS_CODE"] : "";
                if (_dtrDataReader["CRG_COM_ID"] != DBNull.Value)
                {
                    CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                }
                else
                {
                    CRG_COM_ID = null;
                }
            }
            _dtrDataReader.Close();
            _conConnection.Close();
        }
        #endregion
        #region  Load All DataReader

        /// <summary>
        /// Returns an open reader over every row CAM_REPORTS_MENUS_Load_All yields, with no
        /// parameters; closing the reader releases the connection.
        /// </summary>
        public SqlDataReader LoadAll()
        {
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CAM_REPORTS_MENUS_Load_All";
                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception err)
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
                throw new Exception(err.Message, err.InnerException);
            }
        }
        #endregion

        #region Update

        /// <summary>
        /// Overwrites the columns of the row with this ID through CAM_REPORTS_MENUS_Update, using
        /// the same null-to-DBNull rules as Insert. Nothing is returned, and the number of affected
        /// rows is not checked, so an ID that matches no row raises no error here.
        /// </summary>
        public void Update(int ID, string NAME, string NAME2, int CAM_APP_ID, string CAM_SYS_CODE, int? CRG_COM_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CAM_REPORTS_MENUS_Update";
            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;
            _NAME = _cmdCommand.Parameters.Add("@NAME", SqlDbType.NVarChar);
            _NAME.Direction = ParameterDirection.Input;
            _NAME.Value = NAME;
            _NAME2 = _cmdCommand.Parameters.Add("@NAME2", SqlDbType.NVarChar);
            _NAME2.Direction = ParameterDirection.Input;
            _NAME2.Value = NAME2 ?? Convert.DBNull;
            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;
            _CAM_SYS_CODE = _cmdCommand.Parameters.Add("@CAM_SYS_CODE", SqlDbType.NVarChar);
            _CAM_SYS_CODE.Direction = ParameterDirection.Input;
            _CAM_SYS_CODE.Value = CAM_SYS_CODE ?? Convert.DBNull;
            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = (object)CRG_COM_ID ?? DBNull.Value;
            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();
        }
        #endregion
    }
}
