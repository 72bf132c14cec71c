/*
 * Runs SQL Server stored procedures over group/menu rows: a filtered search and a per-user menu
 * query returned as DataSet, access-menu queries returned as DataTable, single-row loads written
 * back through ref arguments, and insert, update, delete and a streamed read of all rows. Each
 * data method creates a fresh connection from the stored connection string and a stored-procedure
 * command. It adds typed input parameters, sending absent nullable values as DBNull, then opens,
 * executes and closes. The connection, command, reader, adapter and parameter fields are scratch
 * state that each call replaces, so calls on one instance must not overlap. LoadAll alone returns
 * a live reader, leaving its connection open until the caller closes that reader.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using JalvoTro.DAL;
namespace Securities.DAL.DataBase
{
    public class GROUPS_MENU_DAL_SQL
    {
        /// <summary>
        /// The field initializer copies the string when the instance is built, so a later change to
        /// UtilitiesDAL.SQLConnectionString does not reach an existing instance.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.SQLConnectionString;
        /// <summary>
        /// These parameter fields, like the ones below, only hold the parameter object most
        /// recently added by whichever method ran last; no method reads them after building its
        /// command.
        /// </summary>
        private SqlParameter _USERNAME;
        private SqlParameter _MENU_TYPE;
        public GROUPS_MENU_DAL_SQL()
        { }



        /// <summary>
        /// Reassigned at the start of every method, so after a call they refer to that call's
        /// objects only.
        /// </summary>
        private SqlConnection _conConnection;
        private SqlCommand _cmdCommand;
        private SqlDataReader _dtrDataReader;
        private SqlDataAdapter _dataAdapter;
        private SqlParameter _ID;
        private SqlParameter _CAM_TEMPLATE_ID;
        private SqlParameter _CSR_GRP_ID;
        private SqlParameter _CAM_SMU_ID;
        private SqlParameter _CAM_APP_ID;
        private SqlParameter _CRG_COM_ID;

        public DataSet LoadBySearch(
            int? intAppID,
            int? intMenuID,
            int? intGroupID,
            int? CRG_COM_ID
            )
        {
            DataSet dsDataSet = new DataSet();
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_GROUPS_MENU_BySearch";

            _CAM_SMU_ID = _cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
            _CAM_SMU_ID.Direction = ParameterDirection.Input;
            // Boxing an int? that has a value yields a boxed int, so both branches of the
            // conditional give the parameter a plain int or DBNull.
            _CAM_SMU_ID.Value = intMenuID.HasValue ? intMenuID : (object)DBNull.Value;

            _CSR_GRP_ID = _cmdCommand.Parameters.Add("@CSR_GRP_ID", SqlDbType.Int);
            _CSR_GRP_ID.Direction = ParameterDirection.Input;
            _CSR_GRP_ID.Value = intGroupID.HasValue ? intGroupID : (object)DBNull.Value;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = intAppID.HasValue ? intAppID : (object)DBNull.Value;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID : (object)DBNull.Value;

            // The connection is opened before Fill, so the adapter leaves it open afterwards; the
            // Close that follows is what releases it.
            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            // The rows land in a table named CSR_GROUPS_MENU inside the returned DataSet, which is
            // the table name callers must look up.
            _dataAdapter.Fill(dsDataSet, "CSR_GROUPS_MENU");
            _conConnection.Close();

            return dsDataSet;
        }


        /// <summary>
        /// The result uses the same CSR_GROUPS_MENU table name as LoadBySearch, so callers read
        /// either DataSet the same way.
        /// </summary>
        public DataSet LoadUserMenu(string strUserName, int? iMenuType, int? iAppID, Int32 COM_ID)
        {
            DataSet dsDataSet = new DataSet();
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "GetUserMenu";
            // No size is set on this NVarChar parameter, so ADO.NET infers it from the length of
            // the string assigned below.
            _USERNAME = _cmdCommand.Parameters.Add("@USERNAME", SqlDbType.NVarChar);
            _USERNAME.Direction = ParameterDirection.Input;
            // Null and empty names both become NULL, so LoadUserMenu("", 1, 2, 0) and
            // LoadUserMenu(null, 1, 2, 0) send identical parameters.
            _USERNAME.Value = (string.IsNullOrEmpty(strUserName) ? (object)DBNull.Value : strUserName);

            _MENU_TYPE = _cmdCommand.Parameters.Add("@MENU_TYPE", SqlDbType.Int);
            _MENU_TYPE.Direction = ParameterDirection.Input;
            _MENU_TYPE.Value = iMenuType.HasValue ? iMenuType : (object)DBNull.Value;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = iAppID.HasValue ? iAppID : (object)DBNull.Value;

            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            _dataAdapter.Fill(dsDataSet, "CSR_GROUPS_MENU");
            _conConnection.Close();

            return dsDataSet;
        }

        /// <summary>
        /// Returns the procedure's first result set as a bare DataTable. CSR_GRP_ID and MENU_TYPE
        /// are non-nullable and are always sent as given, while the three nullable IDs go as NULL
        /// when they have no value.
        /// </summary>
        public DataTable LOAD_ACCESS_MENU(
            int? CAM_APP_ID, int? CAM_SMU_ID, int CSR_GRP_ID, int MENU_TYPE, int? CRG_COM_ID, string USERNAME)
        {
            DataTable dtDataTable = new DataTable();
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBP_LOAD_ACCESS_MENU";

            _CAM_SMU_ID = _cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
            _CAM_SMU_ID.Direction = ParameterDirection.Input;
            // Unwrapping with .Value before boxing gives the same parameter value as boxing the
            // nullable directly, as LoadBySearch does.
            _CAM_SMU_ID.Value = CAM_SMU_ID.HasValue ? CAM_SMU_ID.Value : (object)DBNull.Value;

            _CSR_GRP_ID = _cmdCommand.Parameters.Add("@CSR_GRP_ID", SqlDbType.Int);
            _CSR_GRP_ID.Direction = ParameterDirection.Input;
            _CSR_GRP_ID.Value = CSR_GRP_ID;

            _MENU_TYPE = _cmdCommand.Parameters.Add("@MENU_TYPE", SqlDbType.Int);
            _MENU_TYPE.Direction = ParameterDirection.Input;
            _MENU_TYPE.Value = MENU_TYPE;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID.HasValue ? CAM_APP_ID.Value : (object)DBNull.Value;

            // This parameter name is the same as the one in the other overload.
            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID.Value : (object)DBNull.Value;

            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            // Fill with a DataTable loads just the first result set, with the table name left as
            // the DataTable's default.
            _dataAdapter.Fill(dtDataTable);
            _conConnection.Close();

            return dtDataTable;
        }

        /// <summary>
        /// Runs the same procedure with the same five parameters as the overload above; the two
        /// overloads differ only in their argument lists.
        /// </summary>
        public DataTable LOAD_ACCESS_MENU(
            int? CAM_APP_ID, int? CAM_SMU_ID, int CSR_GRP_ID, int MENU_TYPE, int? CRG_COM_ID)
        {
            DataTable dtDataTable = new DataTable();
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBP_LOAD_ACCESS_MENU";

            _CAM_SMU_ID = _cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
            _CAM_SMU_ID.Direction = ParameterDirection.Input;
            _CAM_SMU_ID.Value = CAM_SMU_ID.HasValue ? CAM_SMU_ID.Value : (object)DBNull.Value;

            _CSR_GRP_ID = _cmdCommand.Parameters.Add("@CSR_GRP_ID", SqlDbType.Int);
            _CSR_GRP_ID.Direction = ParameterDirection.Input;
            _CSR_GRP_ID.Value = CSR_GRP_ID;

            _MENU_TYPE = _cmdCommand.Parameters.Add("@MENU_TYPE", SqlDbType.Int);
            _MENU_TYPE.Direction = ParameterDirection.Input;
            _MENU_TYPE.Value = MENU_TYPE;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID.HasValue ? CAM_APP_ID.Value : (object)DBNull.Value;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID.Value : (object)DBNull.Value;

            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            _dataAdapter.Fill(dtDataTable);
            _conConnection.Close();

            return dtDataTable;
        }

        public DataTable LOAD_ACCESS_CLOUD_MENU(
            int? CAM_APP_ID, int? CAM_SMU_ID, int CAM_TEMPLATE_ID, int MENU_TYPE)
        {
            DataTable dtDataTable = new DataTable();
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();
            _dataAdapter = new SqlDataAdapter();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBP_LOAD_ACCESS_MENU";

            _CAM_SMU_ID = _cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
            _CAM_SMU_ID.Direction = ParameterDirection.Input;
            _CAM_SMU_ID.Value = CAM_SMU_ID.HasValue ? CAM_SMU_ID.Value : (object)DBNull.Value;

            _CAM_TEMPLATE_ID = _cmdCommand.Parameters.Add("@CAM_TEMPLATE_ID", SqlDbType.Int);
            _CAM_TEMPLATE_ID.Direction = ParameterDirection.Input;
            _CAM_TEMPLATE_ID.Value = CAM_TEMPLATE_ID;

            _MENU_TYPE = _cmdCommand.Parameters.Add("@MENU_TYPE", SqlDbType.Int);
            _MENU_TYPE.Direction = ParameterDirection.Input;
            _MENU_TYPE.Value = MENU_TYPE;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID.HasValue ? CAM_APP_ID.Value : (object)DBNull.Value;

            _conConnection.Open();
            _dataAdapter.SelectCommand = _cmdCommand;
            _dataAdapter.Fill(dtDataTable);
            _conConnection.Close();

            return dtDataTable;
        }



        /// <summary>
        /// Finds a row by group, menu, application and company, and copies its columns back through
        /// the ref arguments. ID is not sent and only receives the found key. When nothing matches,
        /// every argument keeps its input value, so a caller that presets ID to 0 can read a 0
        /// afterwards as no row found.
        /// </summary>
        public void LoadByGroup(
                                ref int ID,
                                ref int CSR_GRP_ID,
                                ref int CAM_SMU_ID,
                                ref int CAM_APP_ID,
                                ref int? CRG_COM_ID
                            )
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_GROUPS_MENU_LOAD_BY_GROUP";

            _CSR_GRP_ID = _cmdCommand.Parameters.Add("@CSR_GRP_ID", SqlDbType.Int);
            _CSR_GRP_ID.Direction = ParameterDirection.Input;
            _CSR_GRP_ID.Value = CSR_GRP_ID;

            _CAM_SMU_ID = _cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
            _CAM_SMU_ID.Direction = ParameterDirection.Input;
            _CAM_SMU_ID.Value = CAM_SMU_ID;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID : (object)DBNull.Value;

            _conConnection.Open();
            // CloseConnection ties the connection's lifetime to the reader, so closing the reader
            // below also closes the connection and the Close after it has nothing left to do.
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            if (_dtrDataReader.HasRows)
            {
                // Only the first row is read; any further rows are discarded when the reader is
                // closed.
                _dtrDataReader.Read();
                // Convert.ToInt32 throws InvalidCastException on DBNull, so these four columns
                // must come back non-NULL; only CRG_COM_ID is checked for NULL.
                ID = Convert.ToInt32(_dtrDataReader["ID"]);
                CSR_GRP_ID = Convert.ToInt32(_dtrDataReader["CSR_GRP_ID"]);
                CAM_SMU_ID = Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]);
                CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
                // A database NULL maps back to a null int?, mirroring how a null company ID is
                // sent as DBNull on input.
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
        /// <summary>
        /// The long ID is bound to an Int parameter, so an ID outside the Int32 range makes
        /// execution fail instead of being sent.
        /// </summary>
        public void Delete(long ID)
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_GROUPS_MENU_Delete";

            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();
        }
        /// <summary>
        /// Returns the first column of the first row the procedure produces, converted to int. If
        /// the procedure returns no rows, ExecuteScalar yields null and the result is 0; a NULL in
        /// that cell makes Convert.ToInt32 throw InvalidCastException.
        /// </summary>
        public int Insert(
                        int ID,
                        int CSR_GRP_ID,
                        int CAM_SMU_ID,
                        int CAM_APP_ID,
                        int? CRG_COM_ID
                        )
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_GROUPS_MENU_INSERT";

            _CSR_GRP_ID = _cmdCommand.Parameters.Add("@CSR_GRP_ID", SqlDbType.Int);
            _CSR_GRP_ID.Direction = ParameterDirection.Input;
            _CSR_GRP_ID.Value = CSR_GRP_ID;

            _CAM_SMU_ID = _cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
            _CAM_SMU_ID.Direction = ParameterDirection.Input;
            _CAM_SMU_ID.Value = CAM_SMU_ID;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            // A null company ID is sent as NULL; the three other IDs are non-nullable and always
            // sent as given.
            _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID : (object)DBNull.Value;

            _conConnection.Open();
            int outputInsert = Convert.ToInt32(_cmdCommand.ExecuteScalar());
            _conConnection.Close();
            return outputInsert;
        }
        public void Load
                            (
                                ref int ID,
                                ref int CSR_GRP_ID,
                                ref int CAM_SMU_ID,
                                ref int CAM_APP_ID,
                                ref int? CRG_COM_ID
                             )
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_GROUPS_MENU_Load";

            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            _conConnection.Open();
            // As in LoadByGroup, closing the reader also closes the connection because of
            // CloseConnection.
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            if (_dtrDataReader.HasRows)
            {
                _dtrDataReader.Read();
                ID = Convert.ToInt32(_dtrDataReader["ID"]);
                CSR_GRP_ID = Convert.ToInt32(_dtrDataReader["CSR_GRP_ID"]);
                CAM_SMU_ID = Convert.ToInt32(_dtrDataReader["CAM_SMU_ID"]);
                CAM_APP_ID = Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]);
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
        /// <summary>
        /// Returns an open reader over every row. The caller must close or dispose it, and through
        /// CloseConnection that also closes the connection. A later call on this instance reassigns
        /// _dtrDataReader, but the reader already handed out stays with the caller.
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
                _cmdCommand.CommandText = "CSR_GROUPS_MENU_Load_All";

                _conConnection.Open();
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // The check is true only when Open succeeded and ExecuteReader then failed; if
                // Open itself threw, the connection is still closed and this block is skipped.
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
                // Callers receive a plain Exception carrying the original message and the
                // original's inner exception rather than the original object, so a catch for
                // SqlException around LoadAll will not match.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
        /// <summary>
        /// The long arguments are bound to Int parameters, so each must fit in Int32 or execution
        /// fails. A null CRG_COM_ID is sent as NULL, as in Insert.
        /// </summary>
        public void Update(
                        long ID,
                        long CSR_GRP_ID,
                        long CAM_SMU_ID,
                        long CAM_APP_ID,
                        long? CRG_COM_ID
                        )
        {
            _conConnection = new SqlConnection();
            _cmdCommand = new SqlCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "CSR_GROUPS_MENU_Update";

            _ID = _cmdCommand.Parameters.Add("@ID", SqlDbType.Int);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;

            _CSR_GRP_ID = _cmdCommand.Parameters.Add("@CSR_GRP_ID", SqlDbType.Int);
            _CSR_GRP_ID.Direction = ParameterDirection.Input;
            _CSR_GRP_ID.Value = CSR_GRP_ID;

            _CAM_SMU_ID = _cmdCommand.Parameters.Add("@CAM_SMU_ID", SqlDbType.Int);
            _CAM_SMU_ID.Direction = ParameterDirection.Input;
            _CAM_SMU_ID.Value = CAM_SMU_ID;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("@CAM_APP_ID", SqlDbType.Int);
            _CAM_APP_ID.Direction = ParameterDirection.Input;
            _CAM_APP_ID.Value = CAM_APP_ID;

            _CRG_COM_ID = _cmdCommand.Parameters.Add("@CRG_COM_ID", SqlDbType.Int);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID : (object)DBNull.Value;

            // ExecuteNonQuery's affected-row count is discarded, so a caller cannot tell from this
            // method whether any row with that ID existed.
            _conConnection.Open();
            _cmdCommand.ExecuteNonQuery();
            _conConnection.Close();
        }

    }
}
