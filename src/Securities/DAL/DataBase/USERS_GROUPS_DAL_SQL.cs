/*
 * Runs SQL Server stored procedures that read, add, change and remove rows linking user names to
 * groups, with an optional company id on most calls. Every public method builds a new connection
 * and command, stores them in the shared instance fields, binds its parameters, opens the
 * connection, executes and closes. Read methods return either a DataSet whose single table is
 * named CSR_USERS_GROUPS, or a live SqlDataReader that the caller must close to release the
 * connection. The paged methods read the total row count from an output parameter after the fill.
 * Each call overwrites the previous call's connection, command, reader and parameter fields.
 */
using System;

namespace Securities.DAL.DataBase
{
    public class USERS_GROUPS_DAL_SQL
    {
        #region "Private Field"

        /// <summary>
        /// Holds the connection of the most recent call only; each method replaces it with a fresh
        /// SqlConnection built from _ConnectionString before doing anything else.
        /// </summary>
        private System.Data.SqlClient.SqlConnection _conConnection;
        private System.Data.SqlClient.SqlCommand _cmdCommand;
        /// <summary>
        /// Set only by the reader-returning methods and Load; the catch blocks check it, and Load
        /// reads its single row from it.
        /// </summary>
        private System.Data.SqlClient.SqlDataReader _dtrDataReader;
        private System.Data.SqlClient.SqlDataAdapter _dataAdapter;
        /// <summary>
        /// The parameter fields keep the last SqlParameter object bound to the matching name; they
        /// carry no meaning between calls, because every method adds new parameters to a brand-new
        /// command.
        /// </summary>
        private System.Data.SqlClient.SqlParameter _ID;
        private System.Data.SqlClient.SqlParameter _USERNAME;
        private System.Data.SqlClient.SqlParameter _NAME;
        private System.Data.SqlClient.SqlParameter _CSR_GRP_ID;
        private System.Data.SqlClient.SqlParameter _CRG_COM_ID;

        #endregion

        /// <summary>
        /// Returns an open reader over the group rows for one user name, so the connection stays
        /// open until the caller closes the reader. The empty-string check used by LoadUserGroups
        /// is not applied here, so UserName is sent exactly as given.
        /// </summary>
        public System.Data.SqlClient.SqlDataReader LoadByUserName(string UserName)
        {
            try
            {
                _conConnection = new System.Data.SqlClient.SqlConnection();
                _cmdCommand = new System.Data.SqlClient.SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "CSR_USERS_GROUPS_BY_USER";
                _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", System.Data.SqlDbType.NVarChar);
                _USERNAME.Direction = System.Data.ParameterDirection.Input;
                _USERNAME.Value = UserName;
                _conConnection.Open();
                // CloseConnection ties the connection's lifetime to the reader: closing the
                // returned reader also closes the connection, so the caller must close or dispose
                // it, for example with a using block.
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // On failure, the connection and command are closed and disposed only if the
                // connection was already open; a failure during Open leaves them as they are. Then
                // any reader still held in the field is closed.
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
                // Rethrows as a plain System.Exception carrying the original message and inner
                // exception, so callers catching SqlException here will not match.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Fills a DataSet from the same procedure as LoadByUserName, so the whole result is
        /// buffered and the connection is closed before returning. The returned table is named
        /// CSR_USERS_GROUPS, and callers index it by that name.
        /// </summary>
        public System.Data.DataSet LoadUserGroups(string UserName)
        {
            System.Data.DataSet DSet = new System.Data.DataSet();
            this._conConnection = new System.Data.SqlClient.SqlConnection();
            this._cmdCommand = new System.Data.SqlClient.SqlCommand();
            this._dataAdapter = new System.Data.SqlClient.SqlDataAdapter();
            this._conConnection.ConnectionString = this._ConnectionString;
            this._cmdCommand.Connection = this._conConnection;
            this._cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            this._cmdCommand.CommandText = "CSR_USERS_GROUPS_BY_USER";
            _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", System.Data.SqlDbType.NVarChar);
            _USERNAME.Direction = System.Data.ParameterDirection.Input;
            // A null or empty name is sent as SQL NULL rather than an empty string; for example,
            // "" and null both become DBNull.Value.
            _USERNAME.Value = string.IsNullOrEmpty(UserName) ? (object)DBNull.Value : (string)UserName;
            _conConnection.Open();
            this._dataAdapter.SelectCommand = this._cmdCommand;
            // Fill runs on the already open connection and leaves it open, so the Close on the
            // next line is what releases it.
            this._dataAdapter.Fill(DSet, "CSR_USERS_GROUPS");
            this._conConnection.Close();
            return DSet;
        }

        /// <summary>
        /// Same as the one-argument overload, but also sends the company id; a null CRG_COM_ID is
        /// sent as SQL NULL, so how that filters is decided inside the procedure.
        /// </summary>
        public System.Data.DataSet LoadUserGroups(string UserName, int? CRG_COM_ID)
        {
            System.Data.DataSet DSet = new System.Data.DataSet();
            this._conConnection = new System.Data.SqlClient.SqlConnection();
            this._cmdCommand = new System.Data.SqlClient.SqlCommand();
            this._dataAdapter = new System.Data.SqlClient.SqlDataAdapter();
            this._conConnection.ConnectionString = this._ConnectionString;
            this._cmdCommand.Connection = this._conConnection;
            this._cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            this._cmdCommand.CommandText = "CSR_USERS_GROUPS_BY_USER";
            _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", System.Data.SqlDbType.NVarChar);
            _USERNAME.Direction = System.Data.ParameterDirection.Input;
            _USERNAME.Value = string.IsNullOrEmpty(UserName) ? (object)DBNull.Value : (string)UserName;
            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", System.Data.SqlDbType.Int);
            _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
            // Boxing a nullable int gives null when it has no value, so the ?? falls back to
            // DBNull.Value; a value such as 7 is sent as 7.
            _CRG_COM_ID.Value = (object)CRG_COM_ID ?? DBNull.Value;
            _conConnection.Open();
            this._dataAdapter.SelectCommand = this._cmdCommand;
            this._dataAdapter.Fill(DSet, "CSR_USERS_GROUPS");
            this._conConnection.Close();
            return DSet;
        }

        /// <summary>
        /// Lists the groups the given user is not linked to, using the not-accessed procedure and
        /// the same empty-name-to-NULL rule as LoadUserGroups.
        /// </summary>
        public System.Data.DataSet LoadNotAccessedGroupsByUserName(string UserName)
        {
            System.Data.DataSet DSet = new System.Data.DataSet();
            this._conConnection = new System.Data.SqlClient.SqlConnection();
            this._cmdCommand = new System.Data.SqlClient.SqlCommand();
            this._dataAdapter = new System.Data.SqlClient.SqlDataAdapter();
            this._conConnection.ConnectionString = this._ConnectionString;
            this._cmdCommand.Connection = this._conConnection;
            this._cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            this._cmdCommand.CommandText = "CSR_USERS_GROUPS_NOT_ACCESSED";
            _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", System.Data.SqlDbType.NVarChar);
            _USERNAME.Direction = System.Data.ParameterDirection.Input;
            _USERNAME.Value = string.IsNullOrEmpty(UserName) ? (object)DBNull.Value : (string)UserName;
            _conConnection.Open();
            this._dataAdapter.SelectCommand = this._cmdCommand;
            this._dataAdapter.Fill(DSet, "CSR_USERS_GROUPS");
            this._conConnection.Close();
            return DSet;
        }

        /// <summary>
        /// Company-filtered form of the not-accessed lookup; both parameters map empty or null
        /// input to SQL NULL.
        /// </summary>
        public System.Data.DataSet LoadNotAccessedGroupsByUserName(string UserName, int? CRG_COM_ID)
        {
            System.Data.DataSet DSet = new System.Data.DataSet();
            this._conConnection = new System.Data.SqlClient.SqlConnection();
            this._cmdCommand = new System.Data.SqlClient.SqlCommand();
            this._dataAdapter = new System.Data.SqlClient.SqlDataAdapter();
            this._conConnection.ConnectionString = this._ConnectionString;
            this._cmdCommand.Connection = this._conConnection;
            this._cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            this._cmdCommand.CommandText = "CSR_USERS_GROUPS_NOT_ACCESSED";
            _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", System.Data.SqlDbType.NVarChar);
            _USERNAME.Direction = System.Data.ParameterDirection.Input;
            _USERNAME.Value = string.IsNullOrEmpty(UserName) ? (object)DBNull.Value : (string)UserName;
            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", System.Data.SqlDbType.Int);
            _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
            _CRG_COM_ID.Value = (object)CRG_COM_ID ?? DBNull.Value;
            _conConnection.Open();
            this._dataAdapter.SelectCommand = this._cmdCommand;
            this._dataAdapter.Fill(DSet, "CSR_USERS_GROUPS");
            this._conConnection.Close();
            return DSet;
        }

        /// <summary>
        /// Returns one page of users outside group iGroupID, plus the total count through
        /// TotalCount. PageSize and PageNo are passed through unchecked, so how pages are numbered
        /// and what zero or negative values do is decided by the procedure.
        /// </summary>
        public System.Data.DataSet LoadNotGroupUsers(int iGroupID, int PageSize, int PageNo, out int TotalCount,
                                                     int? CRG_COM_ID)
        {
            System.Data.DataSet DSet = new System.Data.DataSet();
            this._conConnection = new System.Data.SqlClient.SqlConnection();
            this._cmdCommand = new System.Data.SqlClient.SqlCommand();
            this._dataAdapter = new System.Data.SqlClient.SqlDataAdapter();
            this._conConnection.ConnectionString = this._ConnectionString;
            this._cmdCommand.Connection = this._conConnection;
            this._cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            this._cmdCommand.CommandText = "GetNotGroupUsersByGroupID";
            _CSR_GRP_ID = _cmdCommand.Parameters.Add("@CSR_GRP_ID", System.Data.SqlDbType.Int);
            _CSR_GRP_ID.Direction = System.Data.ParameterDirection.Input;
            _CSR_GRP_ID.Value = iGroupID;
            System.Data.SqlClient.SqlParameter P_PAGE_SIZE = _cmdCommand.Parameters.Add("@PAGE_SIZE", System.Data.SqlDbType.Int);
            P_PAGE_SIZE.Direction = System.Data.ParameterDirection.Input;
            P_PAGE_SIZE.Value = PageSize;
            System.Data.SqlClient.SqlParameter P_PAGE_NO = _cmdCommand.Parameters.Add("@PAGE_NO", System.Data.SqlDbType.Int);
            P_PAGE_NO.Direction = System.Data.ParameterDirection.Input;
            P_PAGE_NO.Value = PageNo;
            System.Data.SqlClient.SqlParameter P_TOTAL_ROWS = _cmdCommand.Parameters.Add("@TOTAL_ROWS", System.Data.SqlDbType.Int);
            // Output-only parameter: the procedure writes the full row count here, and its value
            // is read back after the fill.
            P_TOTAL_ROWS.Direction = System.Data.ParameterDirection.Output;
            P_TOTAL_ROWS.Value = null;
            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", System.Data.SqlDbType.Int);
            _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
            _CRG_COM_ID.Value = (object)CRG_COM_ID ?? DBNull.Value;
            _conConnection.Open();
            this._dataAdapter.SelectCommand = this._cmdCommand;
            this._dataAdapter.Fill(DSet, "CSR_USERS_GROUPS");
            this._conConnection.Close();
            // The output value is readable once Fill has finished reading the results. If the
            // procedure leaves it NULL, ToString gives an empty string and Convert.ToInt32 throws
            // FormatException; a value of 42 becomes TotalCount = 42.
            TotalCount = Convert.ToInt32(_cmdCommand.Parameters["@TOTAL_ROWS"].Value.ToString());
            return DSet;
        }

        /// <summary>
        /// Paged counterpart of LoadNotGroupUsers for members of the group, using the same
        /// parameter layout and the same output-count handling.
        /// </summary>
        public System.Data.DataSet LoadGroupUsers(int iGroupID, int PageSize, int PageNo, out int TotalCount, int? CRG_COM_ID)
        {
            System.Data.DataSet DSet = new System.Data.DataSet();
            this._conConnection = new System.Data.SqlClient.SqlConnection();
            this._cmdCommand = new System.Data.SqlClient.SqlCommand();
            this._dataAdapter = new System.Data.SqlClient.SqlDataAdapter();
            this._conConnection.ConnectionString = this._ConnectionString;
            this._cmdCommand.Connection = this._conConnection;
            this._cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            this._cmdCommand.CommandText = "GetGroupUsersByGroupID";
            _CSR_GRP_ID = _cmdCommand.Parameters.Add("@CSR_GRP_ID", System.Data.SqlDbType.Int);
            _CSR_GRP_ID.Direction = System.Data.ParameterDirection.Input;
            _CSR_GRP_ID.Value = iGroupID;
            System.Data.SqlClient.SqlParameter P_PAGE_SIZE = _cmdCommand.Parameters.Add("@PAGE_SIZE", System.Data.SqlDbType.Int);
            P_PAGE_SIZE.Direction = System.Data.ParameterDirection.Input;
            P_PAGE_SIZE.Value = PageSize;
            System.Data.SqlClient.SqlParameter P_PAGE_NO = _cmdCommand.Parameters.Add("@PAGE_NO", System.Data.SqlDbType.Int);
            P_PAGE_NO.Direction = System.Data.ParameterDirection.Input;
            P_PAGE_NO.Value = PageNo;
            System.Data.SqlClient.SqlParameter P_TOTAL_ROWS = _cmdCommand.Parameters.Add("@TOTAL_ROWS", System.Data.SqlDbType.Int);
            P_TOTAL_ROWS.Direction = System.Data.ParameterDirection.Output;
            P_TOTAL_ROWS.Value = null;
            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", System.Data.SqlDbType.Int);
            _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
            _CRG_COM_ID.Value = (object)CRG_COM_ID ?? DBNull.Value;
            _conConnection.Open();
            this._dataAdapter.SelectCommand = this._cmdCommand;
            this._dataAdapter.Fill(DSet, "CSR_USERS_GROUPS");
            this._conConnection.Close();
            TotalCount = Convert.ToInt32(_cmdCommand.Parameters["@TOTAL_ROWS"].Value.ToString());
            return DSet;
        }

        /// <summary>
        /// Pages through users relative to two groups at once, returning the page and the total row
        /// count. Which membership combination counts as unauthorized is defined inside the
        /// procedure.
        /// </summary>
        public System.Data.DataSet GetUnAuthorizedUsers(int GroupID1, int GroupID2, int PageSize, int PageNo, out int TotalCount, int? CRG_COM_ID)
        {
            System.Data.DataSet DSet = new System.Data.DataSet();
            this._conConnection = new System.Data.SqlClient.SqlConnection();
            this._cmdCommand = new System.Data.SqlClient.SqlCommand();
            this._dataAdapter = new System.Data.SqlClient.SqlDataAdapter();
            this._conConnection.ConnectionString = this._ConnectionString;
            this._cmdCommand.Connection = this._conConnection;
            this._cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            this._cmdCommand.CommandText = "GetUnAuthorizedUsersByGroupID";
            // The _CSR_GRP_ID field is reused here for the first group parameter, named
            // @P_GROUP1_ID rather than @CSR_GRP_ID.
            _CSR_GRP_ID = _cmdCommand.Parameters.Add("@P_GROUP1_ID", System.Data.SqlDbType.Int);
            _CSR_GRP_ID.Direction = System.Data.ParameterDirection.Input;
            _CSR_GRP_ID.Value = GroupID1;
            System.Data.SqlClient.SqlParameter P_GROUP2_ID = _cmdCommand.Parameters.Add("@P_GROUP2_ID", System.Data.SqlDbType.Int);
            P_GROUP2_ID.Direction = System.Data.ParameterDirection.Input;
            P_GROUP2_ID.Value = GroupID2;
            System.Data.SqlClient.SqlParameter P_PAGE_SIZE = _cmdCommand.Parameters.Add("@PAGE_SIZE", System.Data.SqlDbType.Int);
            P_PAGE_SIZE.Direction = System.Data.ParameterDirection.Input;
            P_PAGE_SIZE.Value = PageSize;
            System.Data.SqlClient.SqlParameter P_PAGE_NO = _cmdCommand.Parameters.Add("@PAGE_NO", System.Data.SqlDbType.Int);
            P_PAGE_NO.Direction = System.Data.ParameterDirection.Input;
            P_PAGE_NO.Value = PageNo;
            System.Data.SqlClient.SqlParameter P_TOTAL_ROWS = _cmdCommand.Parameters.Add("@TOTAL_ROWS", System.Data.SqlDbType.Int);
            P_TOTAL_ROWS.Direction = System.Data.ParameterDirection.Output;
            P_TOTAL_ROWS.Value = null;
            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", System.Data.SqlDbType.Int);
            _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
            _CRG_COM_ID.Value = (object)CRG_COM_ID ?? DBNull.Value;
            _conConnection.Open();
            this._dataAdapter.SelectCommand = this._cmdCommand;
            this._dataAdapter.Fill(DSet, "CSR_USERS_GROUPS");
            this._conConnection.Close();
            TotalCount = Convert.ToInt32(_cmdCommand.Parameters["@TOTAL_ROWS"].Value.ToString());
            return DSet;
        }

        /// <summary>
        /// Same as GetUnAuthorizedUsers, but adds a name filter. The second group id here is
        /// nullable and is assigned to the parameter directly, not through the ?? DBNull pattern
        /// used for the company id.
        /// </summary>
        public System.Data.DataSet GetUnAuthorizedUsersByGrouupAndName(int GroupID1, int? GroupID2, string Name, int PageSize,
            int PageNo, out int TotalCount, int? CRG_COM_ID)
        {
            System.Data.DataSet DSet = new System.Data.DataSet();
            this._conConnection = new System.Data.SqlClient.SqlConnection();
            this._cmdCommand = new System.Data.SqlClient.SqlCommand();
            this._dataAdapter = new System.Data.SqlClient.SqlDataAdapter();
            this._conConnection.ConnectionString = this._ConnectionString;
            this._cmdCommand.Connection = this._conConnection;
            this._cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            this._cmdCommand.CommandText = "GetUnAuthorizedUsersByGrouupAndName";
            _CSR_GRP_ID = _cmdCommand.Parameters.Add("@P_GROUP1_ID", System.Data.SqlDbType.Int);
            _CSR_GRP_ID.Direction = System.Data.ParameterDirection.Input;
            _CSR_GRP_ID.Value = GroupID1;
            System.Data.SqlClient.SqlParameter P_GROUP2_ID = _cmdCommand.Parameters.Add("@P_GROUP2_ID", System.Data.SqlDbType.Int);
            P_GROUP2_ID.Direction = System.Data.ParameterDirection.Input;
            P_GROUP2_ID.Value = GroupID2;
            _NAME = _cmdCommand.Parameters.Add("@P_NAME", System.Data.SqlDbType.NVarChar);
            _NAME.Direction = System.Data.ParameterDirection.Input;
            // An empty or null name filter is sent as SQL NULL, like the user-name parameters
            // elsewhere.
            _NAME.Value = string.IsNullOrEmpty(Name) ? (object)DBNull.Value : (string)Name;
            System.Data.SqlClient.SqlParameter P_PAGE_SIZE = _cmdCommand.Parameters.Add("@PAGE_SIZE", System.Data.SqlDbType.Int);
            P_PAGE_SIZE.Direction = System.Data.ParameterDirection.Input;
            P_PAGE_SIZE.Value = PageSize;
            System.Data.SqlClient.SqlParameter P_PAGE_NO = _cmdCommand.Parameters.Add("@PAGE_NO", System.Data.SqlDbType.Int);
            P_PAGE_NO.Direction = System.Data.ParameterDirection.Input;
            P_PAGE_NO.Value = PageNo;
            System.Data.SqlClient.SqlParameter P_TOTAL_ROWS = _cmdCommand.Parameters.Add("@TOTAL_ROWS", System.Data.SqlDbType.Int);
            P_TOTAL_ROWS.Direction = System.Data.ParameterDirection.Output;
            P_TOTAL_ROWS.Value = null;
            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", System.Data.SqlDbType.Int);
            _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
            _CRG_COM_ID.Value = (object)CRG_COM_ID ?? DBNull.Value;
            _conConnection.Open();
            this._dataAdapter.SelectCommand = this._cmdCommand;
            this._dataAdapter.Fill(DSet, "CSR_USERS_GROUPS");
            this._conConnection.Close();
            TotalCount = Convert.ToInt32(_cmdCommand.Parameters["@TOTAL_ROWS"].Value.ToString());
            return DSet;
        }

        public System.Data.DataSet LoadGroupUsers(int iGroupID)
        {
            System.Data.DataSet DSet = new System.Data.DataSet();
            this._conConnection = new System.Data.SqlClient.SqlConnection();
            this._cmdCommand = new System.Data.SqlClient.SqlCommand();
            this._dataAdapter = new System.Data.SqlClient.SqlDataAdapter();
            this._conConnection.ConnectionString = this._ConnectionString;
            this._cmdCommand.Connection = this._conConnection;
            this._cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            this._cmdCommand.CommandText = "GetGroupUsersByGroupID";
            _CSR_GRP_ID = _cmdCommand.Parameters.Add("@CSR_GRP_ID", System.Data.SqlDbType.Int);
            _CSR_GRP_ID.Direction = System.Data.ParameterDirection.Input;
            _CSR_GRP_ID.Value = iGroupID;
            _conConnection.Open();
            this._dataAdapter.SelectCommand = this._cmdCommand;
            this._dataAdapter.Fill(DSet, "CSR_USERS_GROUPS");
            this._conConnection.Close();
            return DSet;
        }
        /// <summary>
        /// Reader-returning form of the unpaged group-member lookup. The command is built outside
        /// the try, so only failures in Open or ExecuteReader reach the cleanup-and-rethrow block.
        /// </summary>
        public System.Data.SqlClient.SqlDataReader LoadGroupByUsers(int iGroupID)
        {
            this._conConnection = new System.Data.SqlClient.SqlConnection();
            this._cmdCommand = new System.Data.SqlClient.SqlCommand();
            this._conConnection.ConnectionString = this._ConnectionString;
            this._cmdCommand.Connection = this._conConnection;
            this._cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            this._cmdCommand.CommandText = "GetGroupUsersByGroupID";
            _CSR_GRP_ID = _cmdCommand.Parameters.Add("@CSR_GRP_ID", System.Data.SqlDbType.Int);
            _CSR_GRP_ID.Direction = System.Data.ParameterDirection.Input;
            _CSR_GRP_ID.Value = iGroupID;
            try
            {
                _conConnection.Open();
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
        /// Removes one link row by its id through a non-query call; the affected-row count is
        /// discarded, so deleting an id that does not exist raises no error here.
        /// </summary>
        public void Delete(int ID)
        {
            this._conConnection = new System.Data.SqlClient.SqlConnection();
            this._cmdCommand = new System.Data.SqlClient.SqlCommand();
            this._conConnection.ConnectionString = this._ConnectionString;
            this._cmdCommand.Connection = this._conConnection;
            this._cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            this._cmdCommand.CommandText = "CSR_USERS_GROUPS_Delete";
            _ID = _cmdCommand.Parameters.Add("@ID", System.Data.SqlDbType.Int);
            _ID.Direction = System.Data.ParameterDirection.Input;
            _ID.Value = ID;
            _conConnection.Open();
            this._cmdCommand.ExecuteNonQuery();
            this._conConnection.Close();
        }

        public int Insert(int ID, string USERNAME, int CSR_GRP_ID, int? CRG_COM_ID)
        {
            this._conConnection = new System.Data.SqlClient.SqlConnection();
            this._cmdCommand = new System.Data.SqlClient.SqlCommand();
            this._conConnection.ConnectionString = this._ConnectionString;
            this._cmdCommand.Connection = this._conConnection;
            this._cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            this._cmdCommand.CommandText = "CSR_USERS_GROUPS_INSERT";
            _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", System.Data.SqlDbType.NVarChar);
            _USERNAME.Direction = System.Data.ParameterDirection.Input;
            _USERNAME.Value = USERNAME;
            _CSR_GRP_ID = _cmdCommand.Parameters.Add("@CSR_GRP_ID", System.Data.SqlDbType.Int);
            _CSR_GRP_ID.Direction = System.Data.ParameterDirection.Input;
            _CSR_GRP_ID.Value = CSR_GRP_ID;
            _CRG_COM_ID= _cmdCommand.Parameters.Add("@sCRG_COM_ID", System.Data.SqlDbType.Int);
            _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
            _CRG_COM_ID.Value = (object)CRG_COM_ID ?? DBNull.Value;
            _conConnection.Open();
            // ExecuteScalar returns null when there is no result row, which Convert.ToInt32 turns
            // into 0. A NULL column value arrives as DBNull, which makes the conversion throw
            // InvalidCastException.
            int result = Convert.ToInt32(this._cmdCommand.ExecuteScalar());
            this._conConnection.Close();
            return result;
        }

        /// <summary>
        /// Looks up one link row by ID and writes its columns back through the ref arguments. If no
        /// row matches, none of the four arguments is changed, so the caller's values remain; for
        /// example, a missing ID 5 leaves ID at 5 and USERNAME as passed in.
        /// </summary>
        public void Load(ref int ID, ref string USERNAME, ref int CSR_GRP_ID, ref int? CRG_COM_ID)
        {
            this._conConnection = new System.Data.SqlClient.SqlConnection();
            this._cmdCommand = new System.Data.SqlClient.SqlCommand();
            this._conConnection.ConnectionString = this._ConnectionString;
            this._cmdCommand.Connection = this._conConnection;
            this._cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            this._cmdCommand.CommandText = "CSR_USERS_GROUPS_Load";
            _ID = _cmdCommand.Parameters.Add("@ID", System.Data.SqlDbType.Int);
            _ID.Direction = System.Data.ParameterDirection.Input;
            _ID.Value = ID;
            _conConnection.Open();
            this._dtrDataReader = this._cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
            // Only the first row is read; any further rows returned by the procedure are ignored.
            if (this._dtrDataReader.HasRows)
            {
                this._dtrDataReader.Read();
                ID = Convert.ToInt32(this._dtrDataReader["ID"]);
                USERNAME = Convert.ToString(this._dtrDataReader["USERNAME"]);
                CSR_GRP_ID = Convert.ToInt32(this._dtrDataReader["CSR_GRP_ID"]);
                // A NULL company column becomes a null int?, while any other value is converted to
                // int.
                if (!(_dtrDataReader["CRG_COM_ID"] == DBNull.Value))
                    CRG_COM_ID = Convert.ToInt32(this._dtrDataReader["CRG_COM_ID"]);
                else
                    CRG_COM_ID = null;
            }
            // Closing the reader already closes the connection because of CloseConnection, so the
            // following Close has nothing further to do.
            this._dtrDataReader.Close();
            this._conConnection.Close();
        }

        /// <summary>
        /// Returns an open reader over every link row. The caller must close it to release the
        /// connection, and the same cleanup and rethrow as LoadByUserName apply on failure.
        /// </summary>
        public System.Data.SqlClient.SqlDataReader LoadAll()
        {
            try
            {
                this._conConnection = new System.Data.SqlClient.SqlConnection();
                this._cmdCommand = new System.Data.SqlClient.SqlCommand();
                this._conConnection.ConnectionString = this._ConnectionString;
                this._cmdCommand.Connection = this._conConnection;
                this._cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                this._cmdCommand.CommandText = "CSR_USERS_GROUPS_Load_All";
                _conConnection.Open();
                this._dtrDataReader = this._cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                return this._dtrDataReader;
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
        /// Overwrites the link row identified by ID with the given user name, group and company;
        /// the affected-row count is discarded, so an unknown ID passes silently.
        /// </summary>
        public void Update(int ID, string USERNAME, int CSR_GRP_ID, int? CRG_COM_ID)
        {
            this._conConnection = new System.Data.SqlClient.SqlConnection();
            this._cmdCommand = new System.Data.SqlClient.SqlCommand();
            this._conConnection.ConnectionString = this._ConnectionString;
            this._cmdCommand.Connection = this._conConnection;
            this._cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
            this._cmdCommand.CommandText = "CSR_USERS_GROUPS_Update";
            _ID = _cmdCommand.Parameters.Add("@ID", System.Data.SqlDbType.Int);
            _ID.Direction = System.Data.ParameterDirection.Input;
            _ID.Value = ID;
            _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", System.Data.SqlDbType.NVarChar);
            _USERNAME.Direction = System.Data.ParameterDirection.Input;
            _USERNAME.Value = USERNAME;
            _CSR_GRP_ID = _cmdCommand.Parameters.Add("@CSR_GRP_ID", System.Data.SqlDbType.Int);
            _CSR_GRP_ID.Direction = System.Data.ParameterDirection.Input;
            _CSR_GRP_ID.Value = CSR_GRP_ID;
            _CRG_COM_ID = _cmdCommand.Parameters.Add("@sCRG_COM_ID", System.Data.SqlDbType.Int);
            _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
            _CRG_COM_ID.Value = (object)CRG_COM_ID??DBNull.Value;
            this._conConnection.Open();
            this._cmdCommand.ExecuteNonQuery();
            this._conConnection.Close();
        }
        /// <summary>
        /// Read once per instance, when the field initializer runs at construction; changing the
        /// static SQLConnectionString afterwards does not affect instances that already exist.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.SQLConnectionString;
    }
}
