/*
 * Runs Oracle stored procedures that insert, read, update, delete and copy branch records, and
 * that set a user's default branch. Every method takes the same path: it creates a connection and
 * a command, sets the connection string, names the procedure, adds named parameters, hands the
 * connection to ProcessConnection, turns on BindByName and executes. The write methods and the
 * single-row loads clean up inside the method and, except for LoadByID, rethrow errors with the
 * text returned by WriteErrorLog. The list methods return a live reader and leave closing it to
 * the caller. All methods store the connection, command, reader and parameters in shared instance
 * fields, so each call replaces the references left by the previous call.
 */
#region "Dependencies"
using Oracle.DataAccess.Client;
using System;
using System.Data;
#endregion

namespace Organizations.DAL.DataBase
{
    /// <summary>
    /// The connection, command, reader and parameter objects are instance fields rather than
    /// locals, so one instance holds only the objects of its latest call. A reader returned by one
    /// list method stays referenced in _dtrDataReader until any later call on the same instance
    /// overwrites that field.
    /// </summary>
    class BRANCHES_DAL
    {
        
        #region "Attributes"
        /// <summary>
        /// A field initializer, so the connection string is read from UtilitiesDAL once, when the
        /// instance is constructed. Every method copies this value into its new connection, so a
        /// later change to the source property does not reach an existing instance.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.OracleConnectionString;
        /// <summary>
        /// Each method assigns a fresh connection and command to these fields. The catch blocks
        /// reach the same objects through the fields, not through locals.
        /// </summary>
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        /// <summary>
        /// Set only by the reader-based methods. The catch blocks test it for null before closing
        /// it, but a reader left here by an earlier call also passes that test.
        /// </summary>
        private OracleDataReader _dtrDataReader;
        /// <summary>
        /// Each reader-returning method and LoadByID assign a new adapter here. No shown code reads
        /// this field.
        /// </summary>
        private OracleDataAdapter _dataAdapter;
        #endregion


        #region "Parameters"

        /// <summary>
        /// The parameter fields hold the OracleParameter objects of the command most recently
        /// built. Each method re-creates the ones it needs, so their values never carry from one
        /// call to the next.
        /// </summary>
        private OracleParameter _RefCursor;
        private OracleParameter _ID;
        private OracleParameter _NAME;
        private OracleParameter _NAME2;
        private OracleParameter _PHONE;
        private OracleParameter _FAX;
        private OracleParameter _EMAIL;
        private OracleParameter _ADDRESS;
        private OracleParameter _ADDRESS2;
        private OracleParameter _CRG_COM_ID;
        private OracleParameter _CRG_ARA_CODE;
        private OracleParameter _CRG_CTY_CODE;
        private OracleParameter _CRG_CNT_CODE;
        private OracleParameter _CRG_BRN_ID;
        private OracleParameter _ABBREVIATION;
        private OracleParameter _CRG_CUR_CODE;
        private OracleParameter _ERR_CODE;
        private OracleParameter _ERR_MSG;
        private OracleParameter _USERNAME;


        #endregion

        #region "Insert Method"

        /// <summary>
        /// Calls CRG_BRANCHES_INSERT and returns the ID the procedure writes back through P_ID. The
        /// ID argument is still copied into that parameter's Value before execution, even though
        /// the parameter's direction is Output.
        /// </summary>
        public int Insert(int ID ,string NAME ,string NAME2 ,string PHONE ,string FAX ,string EMAIL ,string ADDRESS ,string ADDRESS2 ,int CRG_COM_ID ,int CRG_ARA_CODE ,int CRG_CTY_CODE ,string CRG_CNT_CODE ,string ABBREVIATION ,int? CRG_BRN_ID ,string CRG_CUR_CODE )
        {

            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            try
            {
                // These using blocks dispose the connection and the command on every exit from the
                // block, including the return below and a thrown exception. The disposal happens
                // before the catch clause runs.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_BRANCHES_INSERT";

                        // With BindByName turned on further down, parameters are matched to the
                        // procedure by name. The order of these Add calls therefore does not have
                        // to follow the procedure's signature.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;
                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;
                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        // Only the optional text fields are mapped from null to DBNull.Value:
                        // NAME2, FAX, EMAIL, ADDRESS, ADDRESS2 and ABBREVIATION. NAME, PHONE,
                        // CRG_CNT_CODE and CRG_CUR_CODE are assigned exactly as passed.
                        _NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;
                        _PHONE = _cmdCommand.Parameters.Add("P_PHONE", OracleDbType.Varchar2);
                        _PHONE.Direction = ParameterDirection.Input;
                        _PHONE.Value = PHONE;
                        _FAX = _cmdCommand.Parameters.Add("P_FAX", OracleDbType.Varchar2);
                        _FAX.Direction = ParameterDirection.Input;
                        _FAX.Value = FAX == null ? (object)DBNull.Value : FAX;
                        _EMAIL = _cmdCommand.Parameters.Add("P_EMAIL", OracleDbType.Varchar2);
                        _EMAIL.Direction = ParameterDirection.Input;
                        _EMAIL.Value = EMAIL == null ? (object)DBNull.Value : EMAIL;
                        _ADDRESS = _cmdCommand.Parameters.Add("P_ADDRESS", OracleDbType.Varchar2);
                        _ADDRESS.Direction = ParameterDirection.Input;
                        _ADDRESS.Value = ADDRESS == null ? (object)DBNull.Value : ADDRESS;
                        _ADDRESS2 = _cmdCommand.Parameters.Add("P_ADDRESS2", OracleDbType.Varchar2);
                        _ADDRESS2.Direction = ParameterDirection.Input;
                        _ADDRESS2.Value = ADDRESS2 == null ? (object)DBNull.Value : ADDRESS2;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;
                        _CRG_ARA_CODE = _cmdCommand.Parameters.Add("P_CRG_ARA_CODE", OracleDbType.Int32);
                        _CRG_ARA_CODE.Direction = ParameterDirection.Input;
                        _CRG_ARA_CODE.Value = CRG_ARA_CODE;
                        _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", OracleDbType.Int32);
                        _CRG_CTY_CODE.Direction = ParameterDirection.Input;
                        _CRG_CTY_CODE.Value = CRG_CTY_CODE;
                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", OracleDbType.Varchar2);
                        _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = CRG_CNT_CODE;
                        _ABBREVIATION = _cmdCommand.Parameters.Add("P_ABBREVIATION", OracleDbType.Varchar2);
                        _ABBREVIATION.Direction = ParameterDirection.Input;
                        _ABBREVIATION.Value = ABBREVIATION == null ? (object)DBNull.Value : ABBREVIATION;
                        _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", OracleDbType.Int32);
                        _CRG_BRN_ID.Direction = ParameterDirection.Input;
                        // The nullable branch ID becomes DBNull.Value when it has no value.
                        // Otherwise the boxed int? is stored, which boxes as a plain int, so an
                        // argument of 7 binds as 7.
                        _CRG_BRN_ID.Value = CRG_BRN_ID == null ? (object)DBNull.Value : CRG_BRN_ID;
                        _CRG_CUR_CODE = _cmdCommand.Parameters.Add("P_CRG_CUR_CODE", OracleDbType.Varchar2);
                        _CRG_CUR_CODE.Direction = ParameterDirection.Input;
                        _CRG_CUR_CODE.Value = CRG_CUR_CODE;
                        // ProcessConnection receives the connection once all parameters are added
                        // and before the command executes. The same step sits at the same point in
                        // every method here.
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        // This must be set before ExecuteNonQuery. Without it ODP.NET binds
                        // parameters by position, and the Add order above would then have to match
                        // the procedure exactly.
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();

                        // The output value is converted through its string text. An output of 42
                        // goes to "42", then to the int 42, which becomes the return value. Text
                        // that does not parse as an int makes Convert throw, and the catch below
                        // handles that.
                        int Id = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());

                        _conConnection.Close();

                        return Id;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The new exception takes its message from WriteErrorLog(ex), which is called with
                // the caught exception. Its inner exception is ex.InnerException, not ex itself.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        #endregion
        #region "Load by ID Method"

        /// <summary>
        /// Loads one branch by ID and company ID through CRG_BRANCHES_Load and writes the columns
        /// back into the ref arguments. When no row is returned, every ref argument keeps the value
        /// the caller passed in.
        /// </summary>
        public void Load(ref int ID ,ref string NAME ,ref string NAME2 ,ref string PHONE ,ref string FAX ,ref string EMAIL ,ref string ADDRESS ,ref string ADDRESS2 ,ref int CRG_COM_ID ,ref int CRG_ARA_CODE ,ref int CRG_CTY_CODE ,ref string CRG_CNT_CODE ,ref string ABBREVIATION ,ref int? CRG_BRN_ID ,ref string CRG_CUR_CODE )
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

                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_BRANCHES_Load";

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;
                        // The procedure returns its result set through this ref-cursor output.
                        // ExecuteReader reads from that cursor.
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;
                        // With CommandBehavior.CloseConnection, closing the reader also closes the
                        // connection. The explicit Close calls below therefore overlap with that
                        // behavior and add to it.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        if (_dtrDataReader.HasRows)
                        {
                            // Only the first row is read. Any further rows from the cursor are
                            // ignored.
                            _dtrDataReader.Read();
                            // Convert.ToInt32 throws on a DBNull column. So ID, CRG_COM_ID,
                            // CRG_ARA_CODE and CRG_CTY_CODE must be non-null in the returned row,
                            // or the load fails into the catch block.
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            // Nullable text columns become "" for DBNull; otherwise they are cast
                            // straight to string. NAME, PHONE, CRG_CNT_CODE and CRG_CUR_CODE go
                            // through Convert.ToString, which also returns "" for DBNull, so none
                            // of these arguments comes back null.
                            NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                            PHONE = Convert.ToString(_dtrDataReader["PHONE"]);
                            FAX = _dtrDataReader["FAX"] != DBNull.Value ? (string)_dtrDataReader["FAX"] : "";
                            EMAIL = _dtrDataReader["EMAIL"] != DBNull.Value ? (string)_dtrDataReader["EMAIL"] : "";
                            ADDRESS = _dtrDataReader["ADDRESS"] != DBNull.Value ? (string)_dtrDataReader["ADDRESS"] : "";
                            ADDRESS2 = _dtrDataReader["ADDRESS2"] != DBNull.Value ? (string)_dtrDataReader["ADDRESS2"] : "";
                            CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            CRG_ARA_CODE = Convert.ToInt32(_dtrDataReader["CRG_ARA_CODE"]);
                            CRG_CTY_CODE = Convert.ToInt32(_dtrDataReader["CRG_CTY_CODE"]);
                            CRG_CNT_CODE = Convert.ToString(_dtrDataReader["CRG_CNT_CODE"]);
                            ABBREVIATION = _dtrDataReader["ABBREVIATION"] != DBNull.Value ? (string)_dtrDataReader["ABBREVIATION"] : "";
                            // This is the only nullable numeric column. DBNull maps to null, and
                            // any other value is converted to int. A stored 5 therefore becomes
                            // (int?)5.
                            CRG_BRN_ID = _dtrDataReader["CRG_BRN_ID"] != DBNull.Value ? (int?)Convert.ToInt32(_dtrDataReader["CRG_BRN_ID"]) : null;
                            CRG_CUR_CODE = Convert.ToString(_dtrDataReader["CRG_CUR_CODE"]);
                        }

                        // The reader and the connection are closed and disposed explicitly on the
                        // success path. The enclosing using blocks then dispose the connection and
                        // the command again when the block exits.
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
                // Same wrapping as the other write methods: the message comes from WriteErrorLog
                // and the inner exception is the caught exception's own InnerException.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        #endregion
        #region "LoadAll Method"

        /// <summary>
        /// Returns an open reader over CRG_BRANCHES_Load_All, optionally filtered by company.
        /// Because the reader was opened with CloseConnection, the caller must close or dispose it
        /// to release the connection. Nothing in this method closes it on success.
        /// </summary>
        public OracleDataReader LoadAll(int? COM_ID)
        {

            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_BRANCHES_Load_All";
                // The ref cursor is added before the company parameter. BindByName makes that
                // order irrelevant to the procedure call.
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // A null COM_ID is sent as DBNull.Value. How that null is treated as a filter is
                // decided inside the procedure.
                _CRG_COM_ID.Value = COM_ID == null ? (object)DBNull.Value : COM_ID;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // No using block wraps this method, so the connection, command and reader stay
                // alive after the return. The reader is still referenced by the _dtrDataReader
                // field.
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // The connection and command are closed and disposed only when the connection
                // reports Open. A failure before the connection is opened skips this block.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }

                // The reader is closed only when the field is non-null. That holds after a
                // successful ExecuteReader, or when an earlier call on the same instance left a
                // reader in the field.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }

                // Unlike the write methods, this rethrow does not go through WriteErrorLog. It
                // carries ex.Message, with ex.InnerException as the inner exception.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
        #endregion
        #region "Update Method"
        /// <summary>
        /// Calls CRG_BRANCHES_Update with every branch field. The company ID comes last in the
        /// argument list, unlike in Insert, so callers must pass the arguments by this signature
        /// rather than by Insert's.
        /// </summary>
        public void Update(int ID ,string NAME ,string NAME2 ,string PHONE ,string FAX ,string EMAIL ,string ADDRESS ,string ADDRESS2 ,int CRG_ARA_CODE ,int CRG_CTY_CODE ,string CRG_CNT_CODE ,string ABBREVIATION ,int? CRG_BRN_ID ,string CRG_CUR_CODE ,int CRG_COM_ID )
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

                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_BRANCHES_Update";

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;
                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;
                        _PHONE = _cmdCommand.Parameters.Add("P_PHONE", OracleDbType.Varchar2);
                        _PHONE.Direction = ParameterDirection.Input;
                        _PHONE.Value = PHONE;
                        _FAX = _cmdCommand.Parameters.Add("P_FAX", OracleDbType.Varchar2);
                        _FAX.Direction = ParameterDirection.Input;
                        _FAX.Value = FAX == null ? (object)DBNull.Value : FAX;
                        _EMAIL = _cmdCommand.Parameters.Add("P_EMAIL", OracleDbType.Varchar2);
                        _EMAIL.Direction = ParameterDirection.Input;
                        _EMAIL.Value = EMAIL == null ? (object)DBNull.Value : EMAIL;
                        _ADDRESS = _cmdCommand.Parameters.Add("P_ADDRESS", OracleDbType.Varchar2);
                        _ADDRESS.Direction = ParameterDirection.Input;
                        _ADDRESS.Value = ADDRESS == null ? (object)DBNull.Value : ADDRESS;
                        _ADDRESS2 = _cmdCommand.Parameters.Add("P_ADDRESS2", OracleDbType.Varchar2);
                        _ADDRESS2.Direction = ParameterDirection.Input;
                        _ADDRESS2.Value = ADDRESS2 == null ? (object)DBNull.Value : ADDRESS2;
                        _CRG_ARA_CODE = _cmdCommand.Parameters.Add("P_CRG_ARA_CODE", OracleDbType.Int32);
                        _CRG_ARA_CODE.Direction = ParameterDirection.Input;
                        _CRG_ARA_CODE.Value = CRG_ARA_CODE;
                        _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", OracleDbType.Int32);
                        _CRG_CTY_CODE.Direction = ParameterDirection.Input;
                        _CRG_CTY_CODE.Value = CRG_CTY_CODE;
                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", OracleDbType.Varchar2);
                        _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = CRG_CNT_CODE;
                        _ABBREVIATION = _cmdCommand.Parameters.Add("P_ABBREVIATION", OracleDbType.Varchar2);
                        _ABBREVIATION.Direction = ParameterDirection.Input;
                        _ABBREVIATION.Value = ABBREVIATION == null ? (object)DBNull.Value : ABBREVIATION;
                        _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", OracleDbType.Int32);
                        _CRG_BRN_ID.Direction = ParameterDirection.Input;
                        _CRG_BRN_ID.Value = CRG_BRN_ID == null ? (object)DBNull.Value : CRG_BRN_ID;
                        _CRG_CUR_CODE = _cmdCommand.Parameters.Add("P_CRG_CUR_CODE", OracleDbType.Varchar2);
                        _CRG_CUR_CODE.Direction = ParameterDirection.Input;
                        _CRG_CUR_CODE.Value = CRG_CUR_CODE;
                        // The company ID is bound last here. Because BindByName is on, its
                        // position among the Add calls has no effect on how it is matched.
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;
                        // No output is read after execution, so the method returns nothing to show
                        // how many rows the procedure changed.
                        _cmdCommand.ExecuteNonQuery();

                        _conConnection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        #endregion
        #region "UpdatDefualtBranche Method"

        /// <summary>
        /// Calls UPDATE_DEFAULT_BRANCH in the security package to set the default branch for
        /// USERNAME. A null CRG_BRN_ID is sent as DBNull.Value.
        /// </summary>
        public void UpdatDefualtBranche(string USERNAME, int? CRG_BRN_ID)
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

                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.UPDATE_DEFAULT_BRANCH";

                        // The two error parameters are outputs of type NVarchar2, with no Size
                        // set. Their values are not read after the procedure runs.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NVarchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NVarchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        // USERNAME is assigned as given, with no null-to-DBNull mapping, unlike
                        // the username parameters in the reader methods below.
                        _USERNAME.Value = USERNAME;
                        _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", OracleDbType.Int32);
                        _CRG_BRN_ID.Direction = ParameterDirection.Input;
                        _CRG_BRN_ID.Value = CRG_BRN_ID == null ? (object)DBNull.Value : CRG_BRN_ID;
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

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
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        #endregion

        #region "LoadByCompanyID Method"

        /// <summary>
        /// Returns an open reader over CRG_BRANCHES_BY_COMPANY for one company. The caller owns the
        /// reader, and closing it also closes the connection because of CloseConnection.
        /// </summary>
        public OracleDataReader LoadByCompanyID(int CRG_COM_ID)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.CRG_BRANCHES_BY_COMPANY";
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                _cmdCommand.BindByName = true;
                // Any exception thrown from here on, including a failure inside ExecuteReader,
                // goes to the catch below, which rethrows ex.Message.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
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

                throw new Exception(ex.Message, ex.InnerException);
            }
        }
        #endregion

        #region "LoadByCompanyIDAndUserName Method"
        /// <summary>
        /// Returns an open reader from CRG_BRANCHES_LOAD_ByCompany, filtered by company and user.
        /// The caller must close the reader to release the connection.
        /// </summary>
        public OracleDataReader LoadByCompanyIDAndUserName(int CRG_COM_ID, string USERNAME)
        {

            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.CRG_BRANCHES_LOAD_ByCompany";
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                // A null or empty USERNAME is sent as DBNull.Value, so "" and null reach the
                // procedure the same way. The parameter type is NVarchar2 here, whereas
                // UpdatDefualtBranche and the Lang overload bind the username as Varchar2.
                _USERNAME.Value = string.IsNullOrEmpty(USERNAME) ? (object)DBNull.Value : USERNAME;
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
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
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
        #endregion

        #region "LoadAuthBranches Method"

        /// <summary>
        /// Returns a reader over the branches GET_ACCESSED_BRANCHES reports for the user in the
        /// company. If the procedure sets an error message, the method throws instead.
        /// </summary>
        public OracleDataReader LoadAuthBranches(int CRG_COM_ID, string USERNAME)
        {

            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.GET_ACCESSED_BRANCHES";

                // The error outputs are given Size 200, which caps how many characters ODP.NET
                // returns for each.
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Size =200;
                _ERR_CODE.Value = null;
                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size =200;
                _ERR_MSG.Value = null;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = string.IsNullOrEmpty(USERNAME) ? (object)DBNull.Value : USERNAME;
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                // The error message is read right after ExecuteReader, while the reader is still
                // open, so it can be checked before the reader is handed to the caller.
                string ErrorMSG = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                // The text "null" counts as no error, which is how an unset output value comes
                // through ToString. Example: the procedure returns "X". The code closes the
                // connection and throws "X". The catch then skips its Open block, because the
                // connection is now closed, closes the reader and rethrows "X" with a null inner
                // exception.
                if (ErrorMSG != null && ErrorMSG != "null")
                {
                    _conConnection.Close();
                    throw new Exception(ErrorMSG.ToString());
                }

                return _dtrDataReader;
            }
            catch (Exception ex)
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
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
        #endregion

        #region "LoadByCompanyIDAndUserName Method"
        /// <summary>
        /// An overload of LoadByCompanyIDAndUserName that adds a language argument and calls
        /// CRG_BRANCHES_LOAD_BY_LANG instead of the two-argument procedure.
        /// </summary>
        public OracleDataReader LoadByCompanyIDAndUserName(int CRG_COM_ID, string USERNAME, int? Lang)
        {

            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.CRG_BRANCHES_LOAD_BY_LANG";
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                // As in the two-argument overload, a null or empty username is sent as
                // DBNull.Value, but this overload binds it as Varchar2.
                _USERNAME.Value = string.IsNullOrEmpty(USERNAME) ? (object)DBNull.Value : USERNAME;
                // This parameter is kept in a local rather than a field, so nothing outside this
                // method sees it.
                IDbDataParameter LANG = _cmdCommand.Parameters.Add("P_LANG", OracleDbType.Int32);
                LANG.Direction = ParameterDirection.Input;
                // A null Lang is sent as DBNull.Value; otherwise the unwrapped int is sent. Lang =
                // 2, for example, binds as 2.
                LANG.Value = Lang == null ? (object)DBNull.Value : Lang.Value;
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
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
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
        #endregion

        #region "Delete Method"

        /// <summary>
        /// Deletes a branch through CRG_BRANCHES_Delete. The procedure reports a refusal through
        /// P_ERR_MSG rather than an exception, and this method turns any such message into a thrown
        /// exception.
        /// </summary>
        public string Delete(int ID, int CRG_COM_ID)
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

                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.CRG_BRANCHES_Delete";

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;
                        // The error output is typed Char with Size 200. The message is compared
                        // below without trimming, unlike in CopyBranch.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Char);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size =200;
                        _ERR_MSG.Value = null;
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();

                        // The output is read only after ExecuteNonQuery succeeds. An execution
                        // failure goes straight to the catch block.
                        string ErrorMSG = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        // Both "" and the text "null" mean success. Any other text is thrown, then
                        // caught below, passed through WriteErrorLog and rethrown. So a returned
                        // string is always "" or "null".
                        if (ErrorMSG != "" && ErrorMSG != "null")
                        {
                            throw new Exception(ErrorMSG.ToString());
                        }
                        _conConnection.Close();
                        // Callers receive "" or "null" on success. An error message never comes
                        // back as the return value of this method.
                        return ErrorMSG;
                       
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        #endregion

        #region "LoadByCompanyIDandBranchID Method"

        /// <summary>
        /// Returns an open reader from CRG_BRANCHES_BY_COMPANY_BRANCH for one branch ID. The caller
        /// must close it to release the connection.
        /// </summary>
        public OracleDataReader LoadByCompanyIDandBranchID(int CRG_BRN_ID)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.CRG_BRANCHES_BY_COMPANY_BRANCH";
                // The branch ID is bound under the name P_CRG_BRN_ID, but the parameter object is
                // stored in the _CRG_COM_ID field. With BindByName, only the name passed to Add
                // decides how it binds.
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_BRN_ID;
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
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

                throw new Exception(ex.Message, ex.InnerException);
            }
        }
        #endregion

        #region "Copy Method"

        /// <summary>
        /// Calls COPY_CPC_SETUP to copy setup data for the company from OldBranchID to NewBranchID,
        /// recording CreatedBy. The procedure's error text is returned instead of thrown, so the
        /// caller must check the returned string.
        /// </summary>
        public string CopyBranch(int CompanyID, int NewBranchID , int OldBranchID, string CreatedBy)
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

                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_COPY_BRANCH_SETUP.COPY_CPC_SETUP";

                        // The message output is typed Char with Size 200. Its text is trimmed
                        // before it is returned below.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Char);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CompanyID;
                        // The old-branch, new-branch and created-by parameters are locals.
                        // BindByName matches them by name, so their Add order after the company ID
                        // has no effect.
                        IDbDataParameter OldBranch = _cmdCommand.Parameters.Add("P_OLD_BRANCH", OracleDbType.Int32);
                       OldBranch.Direction = ParameterDirection.Input;
                       OldBranch.Value = OldBranchID;
                        IDbDataParameter NewBranch = _cmdCommand.Parameters.Add("P_NEW_BRANCH", OracleDbType.Int32);
                        NewBranch.Direction = ParameterDirection.Input;
                        NewBranch.Value = NewBranchID;
                        IDbDataParameter CreatedBY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        CreatedBY.Direction = ParameterDirection.Input;
                        CreatedBY.Value = CreatedBy;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                       

                        _conConnection.Close();
                        // The message is read after the connection is closed; it is the value the
                        // procedure wrote during execution. Trim removes leading and trailing
                        // whitespace, so a message padded to the fixed Char width comes back
                        // without the trailing spaces.
                        return _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString().Trim();

                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Only exceptions from execution or from reading the output reach this wrapping.
                // An error the procedure reports only through P_ERROR_MSG is returned normally
                // above.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        #endregion

        #region "Load by ID Method"

        /// <summary>
        /// Loads one branch through CRG_BRANCHES_BY_ID into ref arguments. It differs from Load in
        /// the procedure it calls and in returning no ABBREVIATION or CRG_BRN_ID. With no row,
        /// every ref argument keeps the caller's value.
        /// </summary>
        public void LoadByID(ref int ID, ref string NAME, ref string NAME2, ref string PHONE, ref string FAX, ref string EMAIL, ref string ADDRESS, ref string ADDRESS2, ref int CRG_COM_ID, ref int CRG_ARA_CODE, ref int CRG_CTY_CODE, ref string CRG_CNT_CODE, ref string CRG_CUR_CODE)
        {
            // There are no using blocks here. Cleanup relies on the explicit calls after the read
            // and on the catch block.
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.CRG_BRANCHES_BY_ID";
                _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = ID;
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                _cmdCommand.BindByName = true;
                // CloseConnection ties the connection's lifetime to the reader, so closing the
                // reader below also closes the connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                // Same column mapping as Load: integer columns must be non-null, and nullable text
                // columns come back as "" for DBNull.
                if (_dtrDataReader.HasRows)
                {
                    _dtrDataReader.Read();
                    ID = Convert.ToInt32(_dtrDataReader["ID"]);
                    NAME = Convert.ToString(_dtrDataReader["NAME"]);
                    NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                    PHONE = Convert.ToString(_dtrDataReader["PHONE"]);
                    FAX = _dtrDataReader["FAX"] != DBNull.Value ? (string)_dtrDataReader["FAX"] : "";
                    EMAIL = _dtrDataReader["EMAIL"] != DBNull.Value ? (string)_dtrDataReader["EMAIL"] : "";
                    ADDRESS = _dtrDataReader["ADDRESS"] != DBNull.Value ? (string)_dtrDataReader["ADDRESS"] : "";
                    ADDRESS2 = _dtrDataReader["ADDRESS2"] != DBNull.Value ? (string)_dtrDataReader["ADDRESS2"] : "";
                    CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                    CRG_ARA_CODE = Convert.ToInt32(_dtrDataReader["CRG_ARA_CODE"]);
                    CRG_CTY_CODE = Convert.ToInt32(_dtrDataReader["CRG_CTY_CODE"]);
                    CRG_CNT_CODE = Convert.ToString(_dtrDataReader["CRG_CNT_CODE"]);
                    CRG_CUR_CODE = Convert.ToString(_dtrDataReader["CRG_CUR_CODE"]);
                }

                // On success the reader and connection are closed and disposed here. The command
                // object is left to be replaced on the next call.
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();
                _conConnection.Close();
                _conConnection.Dispose();
            }
            catch (Exception ex)
            {
                // The same cleanup as the list methods. Errors are rethrown with ex.Message and
                // without WriteErrorLog, unlike in Load.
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

                throw new Exception(ex.Message, ex.InnerException);
            }
        }
        #endregion

    }
}
