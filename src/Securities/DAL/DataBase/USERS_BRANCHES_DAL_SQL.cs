/*
 * Reads and writes links between a username, a company ID and a branch ID by calling stored
 * procedures. Each public method creates a new SqlConnection and SqlCommand, stores them in
 * instance fields, names a procedure, adds input parameters and runs it. The two search methods
 * fill a DataSet, Insert returns a scalar, Load copies one row into ref arguments, and LoadAll and
 * LoadSpecificBranch return an open SqlDataReader for the caller to consume. The fields are
 * overwritten by every call, so they only describe the call made most recently on this instance.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Securities.DAL.DataBase
{
    public class USERS_BRANCHES_DAL_SQL
    {
        /// <summary>
        /// The connection string is copied when the instance is constructed, so later changes to
        /// the source value do not reach an existing instance.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.SQLConnectionString;

        /// <summary>
        /// These fields are reassigned at the start of each method rather than reused, so nothing
        /// carries from one call to the next except what a method leaves in them.
        /// </summary>
        private SqlConnection _conConnection;
        private SqlCommand _cmdCommand;
        private SqlDataReader _dtrDataReader;
        private SqlDataAdapter _dataAdapter;
        /// <summary>
        /// _ID also serves as a scratch handle: Delete(string, int, int) points it at three
        /// different parameters in turn.
        /// </summary>
        private SqlParameter _ID;
        private SqlParameter _USERNAME;
        private SqlParameter _CRG_COM_ID;
        private SqlParameter _CRG_BRN_ID;
        private SqlParameter _IDs;

        /// <summary>
        /// Both search arguments are optional: a null company or a null or empty username is sent
        /// as DBNull instead of a value. The rows come back in a table named "CSR_USERS_BRANCHES"
        /// inside the returned DataSet.
        /// </summary>
        public DataSet LoadAuthorizedBranchesBYSearch(int? intCompanyID, string strUserName)
        {
            DataSet dstUsers_Branches = new DataSet();

            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_USERS_BRANCHES_Auth";

            _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", SqlDbType.NVarChar);
            _USERNAME.Direction = ParameterDirection.Input;
            // An empty string is treated like null here, so "" and null both reach the procedure
            // as DBNull.
            _USERNAME.Value = string.IsNullOrEmpty(strUserName) ? (object)DBNull.Value : strUserName;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            // The nullable int is boxed only when it has a value, for example 5 is sent as 5 and
            // null as DBNull.
            _CRG_COM_ID.Value = intCompanyID.HasValue ? (object)intCompanyID : DBNull.Value;

            // Fill leaves a connection open if it was already open before the call, which is why
            // the explicit Close follows it.
            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            _dataAdapter.Fill(dstUsers_Branches, "CSR_USERS_BRANCHES");
            _conConnection.Close();

            return dstUsers_Branches;
        }


        /// <summary>
        /// Built exactly like LoadAuthorizedBranchesBYSearch except for the procedure name. The
        /// results use the same table name, so callers read both searches the same way.
        /// </summary>
        public DataSet LoadNOTAuthorizedBranchesBYSearch(int? intCompanyID, string strUserName)
        {
            DataSet dstUsers_Branches = new DataSet();

            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_USERS_BRANCHES_NOTAuth";

            _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", SqlDbType.NVarChar);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = string.IsNullOrEmpty(strUserName) ? (object)DBNull.Value : strUserName;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = intCompanyID.HasValue ? (object)intCompanyID : DBNull.Value;

            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            _dataAdapter.Fill(dstUsers_Branches, "CSR_USERS_BRANCHES");
            _conConnection.Close();

            return dstUsers_Branches;
        }


        /// <summary>
        /// Removes a link by its username, company and branch values rather than by row ID. Unlike
        /// the search methods, the arguments are passed unchanged, with no mapping to DBNull.
        /// </summary>
        public void Delete(string USERNAME, int CompanyID, int BranchID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_USERS_BRANCHES_DELETE_BY";

            // Each Add returns the new parameter, so reassigning _ID just moves the handle, and
            // all three parameters stay on the command.
            _ID = _cmdCommand.Parameters.Add("@USERNAME", SqlDbType.NVarChar);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = USERNAME;

            _ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = CompanyID;

            _ID = _cmdCommand.Parameters.Add("@CRG_BRN_ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = BranchID;

            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();
        }

        /// <summary>
        /// Removes a single link by its row ID. The returned empty string is fixed and carries no
        /// result from the procedure.
        /// </summary>
        public string Delete(int ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_USERS_BRANCHES_Delete";

            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();

            return "";
        }

        /// <summary>
        /// The branch IDs travel as a single VarChar string, and splitting it into individual IDs
        /// is left to the procedure.
        /// </summary>
        public string DeleteBranchesIDs(string BrachesIDs, string Username)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_MULTI__BRANCHES_DELETE";

            _IDs = _cmdCommand.Parameters.Add("@IDs", SqlDbType.VarChar);
            _IDs.Direction = ParameterDirection.Input;
            _IDs.Value = BrachesIDs;

            // The name is passed to SqlClient exactly as written here, and the value is sent as
            // VarChar rather than the NVarChar used for usernames elsewhere.
            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", SqlDbType.VarChar);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = Username;

            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();

            return "";
        }



        /// <summary>
        /// Returns whatever the procedure selects first, converted to int. If the procedure
        /// produces no row, ExecuteScalar returns null and Convert.ToInt32 turns that into 0.
        /// </summary>
        public int Insert(int ID, string USERNAME, int CRG_COM_ID, int CRG_BRN_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_USERS_BRANCHES_INSERT";

            _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", SqlDbType.NVarChar);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = USERNAME;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID;

            _CRG_BRN_ID = _cmdCommand.Parameters.Add("@CRG_BRN_ID", SqlDbType.Int);
            _CRG_BRN_ID.Direction = ParameterDirection.Input;
            _CRG_BRN_ID.Value = CRG_BRN_ID;

            _conConnection.Open();
            int aa = Convert.ToInt32(_cmdCommand.ExecuteScalar());
            _conConnection.Close();

            return aa;

        }

        /// <summary>
        /// The ref arguments act as both input and output: ID selects the row, and all four are
        /// overwritten only when a row is found. Otherwise they keep the values the caller passed
        /// in.
        /// </summary>
        public void Load(ref int ID, ref string USERNAME, ref int CRG_COM_ID, ref int CRG_BRN_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_USERS_BRANCHES_Load";

            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            _conConnection.Open();
            // CloseConnection ties the connection's lifetime to the reader, so closing the reader
            // also closes the connection, and the later Close call is then harmless.
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            // Only the first row is read, even if the procedure returns several.
            if ((_dtrDataReader.HasRows))
            {
                _dtrDataReader.Read();
                // Convert.ToInt32 throws on a DBNull column, while Convert.ToString turns a DBNull
                // username into an empty string.
                ID = Convert.ToInt32(_dtrDataReader["ID"]);
                USERNAME = Convert.ToString(_dtrDataReader["USERNAME"]);
                CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                CRG_BRN_ID = Convert.ToInt32(_dtrDataReader["CRG_BRN_ID"]);
            }
            _dtrDataReader.Close();
            _conConnection.Close();

            return;

        }

        /// <summary>
        /// Returns a reader that is still open, and its connection stays open until the caller
        /// closes the reader, because CommandBehavior.CloseConnection links the two.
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
                _cmdCommand.CommandText = "CSR_USERS_BRANCHES_Load_All";


                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;

            }
            catch (Exception ex)
            {
                // If Open itself failed, the state is not Open, so this block is skipped and
                // nothing is disposed.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }
                // The field is not cleared at the start of the method, so it may still hold a
                // reader left by an earlier call on this instance, and that is the reader closed
                // here.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }

                // The exception thrown is a plain Exception carrying the original message and the
                // original's InnerException, so the caught exception's specific type does not
                // reach the caller.
                throw new Exception(ex.Message, ex.InnerException);

            }

        }

        /// <summary>
        /// Same open-reader contract as LoadAll, filtered by username, company and branch. The
        /// caller must close the returned reader to release the connection.
        /// </summary>
        public SqlDataReader LoadSpecificBranch(string UserName, int CRG_COM_ID, int CRG_BRN_ID)
        {
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CSR_USERS_BRANCHES_SPECIFIC_Load";

                _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", SqlDbType.NVarChar);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = UserName;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;

                _CRG_BRN_ID = _cmdCommand.Parameters.Add("@CRG_BRN_ID", SqlDbType.Int);
                _CRG_BRN_ID.Direction = ParameterDirection.Input;
                _CRG_BRN_ID.Value = CRG_BRN_ID;

                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;

            }
            catch (Exception ex)
            {
                // Cleanup only runs when the connection reached the Open state; a failure during
                // Open skips it.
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

                // As in LoadAll, the caller receives a generic Exception built from the caught
                // exception's message and inner exception.
                throw new Exception(ex.Message, ex.InnerException);

            }

        }

        /// <summary>
        /// Overwrites all three data columns of the row chosen by ID. The row count that
        /// ExecuteNonQuery reports is discarded, so an ID that matches nothing completes without
        /// any signal.
        /// </summary>
        public void Update(int ID, string USERNAME, int CRG_COM_ID, int CRG_BRN_ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_USERS_BRANCHES_Update";

            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", SqlDbType.NVarChar);
            _USERNAME.Direction = ParameterDirection.Input;
            _USERNAME.Value = USERNAME;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID;

            _CRG_BRN_ID = _cmdCommand.Parameters.Add("@CRG_BRN_ID", SqlDbType.Int);
            _CRG_BRN_ID.Direction = ParameterDirection.Input;
            _CRG_BRN_ID.Value = CRG_BRN_ID;

            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();

            return;

        }
    }
}
