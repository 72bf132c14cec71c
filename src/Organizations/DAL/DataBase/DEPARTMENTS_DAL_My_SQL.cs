/*
 * Wraps MySQL stored procedures that read and maintain department records for a company and
 * branch. Several loaders return an open data reader over a procedure's result set, Load copies
 * one record into ref arguments, and Insert, Update and Delete send a field set or an ID and read
 * back output parameters. Every method builds a fresh connection and command in the instance
 * fields, hands the connection to UtilitiesDAL.ProcessConnection, then executes. Readers are
 * opened with CommandBehavior.CloseConnection, so whoever receives one owns it and releases the
 * connection by closing it. Failures are re-raised as new exceptions; the write methods and Load
 * first pass them through the error log.
 */
using System;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;
namespace Organizations.DAL.DataBase
{
    /// <summary>
    /// An instance keeps one set of connection, command, reader and parameter fields, and every
    /// method overwrites them at its start. After a call the fields refer to that call's objects,
    /// and the next call on the same instance replaces them.
    /// </summary>
    internal class DEPARTMENTS_DAL_My_SQL
    {
        /// <summary>
        /// Read from the shared UtilitiesDAL setting when the instance is created; each method
        /// copies it onto the new connection it builds.
        /// </summary>
        string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.MySQLConnectionString;
        /// <summary>
        /// Each parameter field only holds the handle of the parameter most recently added in that
        /// role. Every method adds its parameters to a brand-new command, so values set by one call
        /// never carry over into the next.
        /// </summary>
        private MySqlParameter _ERR_MSG;
        private MySqlParameter _ERR_CODE;
        private MySqlConnection _conConnection;
        private MySqlCommand _cmdCommand;
        /// <summary>
        /// Holds the reader most recently opened by a loader or by Load; the loaders' catch blocks
        /// close it if it is set.
        /// </summary>
        private MySqlDataReader _dtrDataReader;
        private MySqlParameter _ID;
        private MySqlParameter _CODE;
        private MySqlParameter _NAME;
        private MySqlParameter _NAME2;
        private MySqlParameter _ADDRESS;
        private MySqlParameter _ADDRESS2;
        private MySqlParameter _PHONE;
        private MySqlParameter _FAX;
        private MySqlParameter _MOBILE;
        private MySqlParameter _EMAIL;
        private MySqlParameter _CONTACT_PERSON;
        private MySqlParameter _CRG_DPT_ID;
        private MySqlParameter _CRG_CNT_CODE;
        private MySqlParameter _CRG_CTY_CODE;
        private MySqlParameter _CRG_ARA_CODE;
        private MySqlParameter _CRG_COM_ID;
        private MySqlParameter _CRG_BRN_ID;
        private MySqlParameter _DEPT_TYPE;
        /// <summary>
        /// Returns the departments of one company and branch as an open reader. The connection
        /// stays open until the caller closes the reader, so callers must close or dispose it once
        /// they finish reading.
        /// </summary>
        public MySqlDataReader LoadDepartments(int CRG_BRN_ID, int CRG_COM_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS_DBP_LOAD_DEPARTMENTS";
                // Parameters are added by name, so "P_CRG_COM_ID" and "P_CRG_BRN_ID" must keep
                // matching the stored procedure's parameter names.
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;
                _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", MySqlDbType.Int32);
                _CRG_BRN_ID.Direction = ParameterDirection.Input;
                _CRG_BRN_ID.Value = CRG_BRN_ID;
                // The connection goes to the shared ProcessConnection helper right before
                // execution; every method here makes this call between building the command and
                // running it.
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                // CloseConnection ties the connection to the reader: closing or disposing the
                // returned reader closes the connection too, and a reader that is never closed
                // keeps its connection open.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // The connection and command are closed and disposed here only if the connection
                // is in the Open state when the failure is caught.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }

                // A reader left in the field is closed as well before the exception is re-raised.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }

                // The new exception carries the caught message and the caught exception's
                // InnerException, not the caught exception itself, so callers get the text but not
                // the original exception object or its stack trace.
                throw new Exception(ex.Message, ex.InnerException);
            }

        }

        /// <summary>
        /// Same flow as LoadDepartments, with one more input: a department ID sent under the name
        /// "P_ID".
        /// </summary>
        public MySqlDataReader LoadParentDepartment(int CRG_BRN_ID, int CRG_COM_ID, int? CRG_DPT_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS_DBP_LOAD_DEPARTMENTS_OVER";
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;
                _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", MySqlDbType.Int32);
                _CRG_BRN_ID.Direction = ParameterDirection.Input;
                _CRG_BRN_ID.Value = CRG_BRN_ID;
                _CRG_DPT_ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                _CRG_DPT_ID.Direction = ParameterDirection.Input;
                // A missing ID is sent as DBNull.Value, so the procedure receives SQL NULL. For
                // example, CRG_DPT_ID = 7 sends 7, and a null CRG_DPT_ID sends NULL.
                _CRG_DPT_ID.Value = CRG_DPT_ID.HasValue ? (object)CRG_DPT_ID.Value : DBNull.Value;
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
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

        /// <summary>
        /// Returns the root-level departments of a branch and company; nBranchID fills the same
        /// "P_CRG_BRN_ID" parameter that the other loaders fill from CRG_BRN_ID.
        /// </summary>
        public MySqlDataReader LoadRootDepartments(int nBranchID,int CRG_COM_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS_CRG_DEPARTMENTS_LOAD_ROOT";
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;
                _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", MySqlDbType.Int32);
                _CRG_BRN_ID.Direction = ParameterDirection.Input;
                _CRG_BRN_ID.Value = nBranchID;
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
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

        /// <summary>
        /// Returns the child departments of one parent within a branch and company, as an open
        /// reader the caller must close.
        /// </summary>
        public MySqlDataReader LoadChildDepartments(int? nParentID, int nBranchID,int CRG_COM_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS_CRG_DEPARTMENTS_LOAD_CHILDS";
                // The parent ID goes in as "P_ID", the same parameter name LoadParentDepartment
                // uses for its department ID.
                _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                _ID.Direction = ParameterDirection.Input;
                // The nullable is assigned as it is, with no DBNull conversion step in this
                // method.
                _ID.Value = nParentID;
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;
                _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", MySqlDbType.Int32);
                _CRG_BRN_ID.Direction = ParameterDirection.Input;
                _CRG_BRN_ID.Value = nBranchID;
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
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

        /// <summary>
        /// The result is typed as IDataReader, so callers see only the interface members unless
        /// they cast. The command is built before the try, so an exception thrown while building it
        /// skips the cleanup below and reaches the caller unchanged.
        /// </summary>
        public IDataReader LoadDepartmentsByCompany(int CRG_COM_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS_CRG_DEPARTMENT_LOAD_BY_COM";
            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID;
            try
            {


                // Only connection handling and execution run inside the try, so only their
                // failures get the close-and-rewrap treatment.
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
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

        /// <summary>
        /// Loads departments for one department ID, sent as "P_CRG_DPT_ID". The parameter handle is
        /// stored in the _CRG_COM_ID field, which only these next lines use.
        /// </summary>
        public MySqlDataReader LoadDepartmentsByParentID(int? CRG_DPT_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS_DBP_DEPARTMENTS_LOAD_BY_DPT_ID";
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_DPT_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                // The int? is assigned directly rather than mapped to DBNull.Value, unlike
                // LoadParentDepartment.
                _CRG_COM_ID.Value = CRG_DPT_ID;
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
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

        /// <summary>
        /// Deletes one department by ID and returns the procedure's P_ERROR_MSG output as text. It
        /// does not throw when a message comes back, so the caller must inspect the returned string
        /// to tell success from a reported error.
        /// </summary>
        public string Delete(int ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                // The using blocks dispose the connection and command when control leaves them,
                // including on return; afterwards the fields still point at the disposed objects.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {


                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS_CRG_DEPARTMENTS_Delete";
                        // A VarChar output parameter needs a Size; 200 sets the buffer length for
                        // the text the procedure writes back.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        // All three parameters are registered before the connection is prepared
                        // and the procedure runs, as in every method here.
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();
                        // The output is read by name only after ExecuteNonQuery, because output
                        // values are filled in once the procedure has run. ToString turns a DBNull
                        // result into an empty string.
                        string strMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        _conConnection.Close();
                        return strMessage;

                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one raised by the procedure call, is passed to
                // WriteErrorLog and re-thrown. The string that call returns becomes the new
                // message, and the caught exception's InnerException is carried along.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Inserts a department and returns the new ID taken from the output parameter P_ID. NAME2,
        /// ADDRESS2, FAX, MOBILE, EMAIL, CONTACT_PERSON and the department link are sent as SQL
        /// NULL when null, while CODE, NAME, ADDRESS, PHONE and CRG_CNT_CODE are passed as given. A
        /// message returned in P_ERROR_MSG becomes an exception instead of a return value.
        /// </summary>
        public int Insert(string CODE, string NAME, string NAME2, string ADDRESS, string ADDRESS2, string PHONE, string FAX, string MOBILE, string EMAIL, string CONTACT_PERSON, int? CRG_DPT_ID, string CRG_CNT_CODE, int CRG_CTY_CODE, int CRG_ARA_CODE, int CRG_COM_ID, int CRG_BRN_ID, int DEPT_TYPE)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // Declared inside the using blocks, so both values exist only for this one
                        // execution.
                        string strMessage = null;
                        int intID = 0;
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_DEPARTMENTS_INSERT";

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        // Here P_ID is an output that the procedure fills with the new row's ID;
                        // in Update and Delete it is an input that names an existing row.
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = null;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                        _NAME2.Direction = ParameterDirection.Input;
                        // The null check turns a C# null into SQL NULL; an empty string is not
                        // null and is sent as an empty string. For example, NAME2 = null sends
                        // NULL, and NAME2 = "" sends "".
                        _NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;

                        _ADDRESS = _cmdCommand.Parameters.Add("P_ADDRESS", MySqlDbType.VarChar);
                        _ADDRESS.Direction = ParameterDirection.Input;
                        _ADDRESS.Value = ADDRESS;

                        _ADDRESS2 = _cmdCommand.Parameters.Add("P_ADDRESS2", MySqlDbType.VarChar);
                        _ADDRESS2.Direction = ParameterDirection.Input;
                        _ADDRESS2.Value = ADDRESS2 == null ? (object)DBNull.Value : ADDRESS2;

                        _PHONE = _cmdCommand.Parameters.Add("P_PHONE", MySqlDbType.VarChar);
                        _PHONE.Direction = ParameterDirection.Input;
                        _PHONE.Value = PHONE;

                        _FAX = _cmdCommand.Parameters.Add("P_FAX", MySqlDbType.VarChar);
                        _FAX.Direction = ParameterDirection.Input;
                        _FAX.Value = FAX == null ? (object)DBNull.Value : FAX;

                        _MOBILE = _cmdCommand.Parameters.Add("P_MOBILE", MySqlDbType.VarChar);
                        _MOBILE.Direction = ParameterDirection.Input;
                        _MOBILE.Value = MOBILE == null ? (object)DBNull.Value : MOBILE;

                        _EMAIL = _cmdCommand.Parameters.Add("P_EMAIL", MySqlDbType.VarChar);
                        _EMAIL.Direction = ParameterDirection.Input;
                        _EMAIL.Value = EMAIL == null ? (object)DBNull.Value : EMAIL;

                        _CONTACT_PERSON = _cmdCommand.Parameters.Add("P_CONTACT_PERSON", MySqlDbType.VarChar);
                        _CONTACT_PERSON.Direction = ParameterDirection.Input;
                        _CONTACT_PERSON.Value = CONTACT_PERSON == null ? (object)DBNull.Value : CONTACT_PERSON;

                        _CRG_DPT_ID = _cmdCommand.Parameters.Add("P_CRG_DPT_ID", MySqlDbType.Int32);
                        _CRG_DPT_ID.Direction = ParameterDirection.Input;
                        // HasValue false sends SQL NULL, and any value is boxed as an int; the
                        // extra semicolon is an empty statement.
                        _CRG_DPT_ID.Value = CRG_DPT_ID.HasValue ? (object)CRG_DPT_ID.Value : DBNull.Value; ;

                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", MySqlDbType.VarChar);
                        _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                        _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", MySqlDbType.Int32);
                        _CRG_CTY_CODE.Direction = ParameterDirection.Input;
                        _CRG_CTY_CODE.Value = CRG_CTY_CODE;

                        _CRG_ARA_CODE = _cmdCommand.Parameters.Add("P_CRG_ARA_CODE", MySqlDbType.Int32);
                        _CRG_ARA_CODE.Direction = ParameterDirection.Input;
                        _CRG_ARA_CODE.Value = CRG_ARA_CODE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", MySqlDbType.Int32);
                        _CRG_BRN_ID.Direction = ParameterDirection.Input;
                        _CRG_BRN_ID.Value = CRG_BRN_ID;

                        _DEPT_TYPE = _cmdCommand.Parameters.Add("P_DEPT_TYPE", MySqlDbType.Int32);
                        _DEPT_TYPE.Direction = ParameterDirection.Input;
                        _DEPT_TYPE.Value = DEPT_TYPE;

                        // The output parameters have no value until the procedure has run, so
                        // every read of them comes after this call and ExecuteNonQuery.
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();
                        // Worked example: if the procedure sets P_ID to 15, ToString gives "15"
                        // and intID becomes 15. If it returns the literal text "null", intID stays
                        // 0. Convert.ToInt32 throws on text that is not a number, and the catch
                        // below handles that.
                        if (_cmdCommand.Parameters["P_ID"].Value.ToString() != null && _cmdCommand.Parameters["P_ID"].Value.ToString() != "null")
                        {
                            intID = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        }
                        else
                        {
                            intID = 0;
                        }
                        // The error text is read after the ID, so intID has already been computed
                        // even when an error follows.
                        strMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        // Any returned text other than the literal "null" ends the method with an
                        // exception carrying that text, and intID is not returned. The catch below
                        // logs that exception and wraps it again.
                        if (strMessage != null && strMessage != "null")
                        {
                            _conConnection.Close();
                            throw new Exception(strMessage.ToString());
                        }
                        _conConnection.Close();
                        return intID;
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The message of the exception thrown here is whatever WriteErrorLog returns. For
                // the message raised above, the inner exception is null, because that exception
                // was built from a string alone.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Fills every ref argument from the row the load procedure returns for ID. If no row comes
        /// back, all arguments keep the values the caller passed in. If a row comes back, ID itself
        /// is overwritten with the row's ID column.
        /// </summary>
        public void Load(ref int ID, ref string CODE, ref string NAME, ref string NAME2, ref string ADDRESS, ref string ADDRESS2, ref string PHONE, ref string FAX, ref string MOBILE, ref string EMAIL, ref string CONTACT_PERSON, ref int? CRG_DPT_ID, ref string CRG_CNT_CODE, ref int CRG_CTY_CODE, ref int CRG_ARA_CODE, ref int CRG_COM_ID, ref int CRG_BRN_ID, ref int DEPT_TYPE)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_DEPARTMENTS_Load";
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        // CloseConnection also ties the connection to this reader; the explicit
                        // Close calls below release both either way.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        if (_dtrDataReader.HasRows)
                        {
                            // Only the first row is read, even if the procedure returns more than
                            // one.
                            _dtrDataReader.Read();
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            CODE = Convert.ToString(_dtrDataReader["CODE"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            // Nullable text columns come back as "" when NULL. The cast requires
                            // the stored value to be a string. Columns read with Convert.ToString
                            // also give "" for NULL, because Convert.ToString(DBNull.Value)
                            // returns an empty string.
                            NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                            ADDRESS = Convert.ToString(_dtrDataReader["ADDRESS"]);
                            ADDRESS2 = _dtrDataReader["ADDRESS2"] != DBNull.Value ? (string)_dtrDataReader["ADDRESS2"] : "";
                            PHONE = Convert.ToString(_dtrDataReader["PHONE"]);
                            FAX = _dtrDataReader["FAX"] != DBNull.Value ? (string)_dtrDataReader["FAX"] : "";
                            MOBILE = _dtrDataReader["MOBILE"] != DBNull.Value ? (string)_dtrDataReader["MOBILE"] : "";
                            EMAIL = _dtrDataReader["EMAIL"] != DBNull.Value ? (string)_dtrDataReader["EMAIL"] : "";
                            CONTACT_PERSON = _dtrDataReader["CONTACT_PERSON"] != DBNull.Value ? (string)_dtrDataReader["CONTACT_PERSON"] : "";
                            // CRG_DPT_ID is the one ref value that can come back null: a NULL
                            // column sets it to null, and otherwise it gets the column converted
                            // to int.
                            if (_dtrDataReader["CRG_DPT_ID"] != DBNull.Value)
                            {
                                CRG_DPT_ID = (int?)Convert.ToInt32(_dtrDataReader["CRG_DPT_ID"]);
                            }
                            else
                            {
                                CRG_DPT_ID = null;
                            }
                            CRG_CNT_CODE = Convert.ToString(_dtrDataReader["CRG_CNT_CODE"]);
                            // Convert.ToInt32 throws on DBNull, so these integer columns must be
                            // non-NULL; otherwise the catch logs and re-raises the failure.
                            CRG_CTY_CODE = Convert.ToInt32(_dtrDataReader["CRG_CTY_CODE"]);
                            CRG_ARA_CODE = Convert.ToInt32(_dtrDataReader["CRG_ARA_CODE"]);
                            CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            CRG_BRN_ID = Convert.ToInt32(_dtrDataReader["CRG_BRN_ID"]);
                            DEPT_TYPE = Convert.ToInt32(_dtrDataReader["DEPT_TYPE"]);
                        }
                        // The reader and connection are closed here, and on exit the using blocks
                        // dispose the connection and command again.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();

                    }
                }
            }
            catch (Exception ex)
            {
                // The error path closes the connection and disposes the command, then re-raises
                // through WriteErrorLog just like Insert and Update.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Returns every department of the company in COM_ID as one open reader, sent as
        /// "P_CRG_COM_ID"; the caller must close it.
        /// </summary>
        public MySqlDataReader LoadAll(int COM_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_DEPARTMENTS_Load_All";
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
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

        /// <summary>
        /// Rewrites the department whose ID is given, using the same fields and the same
        /// null-to-DBNull rules as Insert. There is no return value: success means no exception was
        /// thrown.
        /// </summary>
        public void Update(int ID, string CODE, string NAME, string NAME2, string ADDRESS, string ADDRESS2, string PHONE, string FAX, string MOBILE, string EMAIL, string CONTACT_PERSON, int? CRG_DPT_ID, string CRG_CNT_CODE, int CRG_CTY_CODE, int CRG_ARA_CODE, int CRG_COM_ID, int CRG_BRN_ID, int DEPT_TYPE)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            string strMessage = null;
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_DEPARTMENTS_Update";


                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        // Unlike Insert, P_ID is an input here and selects the row to change.
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", MySqlDbType.VarChar);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2 == null ? (object)DBNull.Value : NAME2;

                        _ADDRESS = _cmdCommand.Parameters.Add("P_ADDRESS", MySqlDbType.VarChar);
                        _ADDRESS.Direction = ParameterDirection.Input;
                        _ADDRESS.Value = ADDRESS;

                        _ADDRESS2 = _cmdCommand.Parameters.Add("P_ADDRESS2", MySqlDbType.VarChar);
                        _ADDRESS2.Direction = ParameterDirection.Input;
                        _ADDRESS2.Value = ADDRESS2 == null ? (object)DBNull.Value : ADDRESS2;

                        _PHONE = _cmdCommand.Parameters.Add("P_PHONE", MySqlDbType.VarChar);
                        _PHONE.Direction = ParameterDirection.Input;
                        _PHONE.Value = PHONE;

                        _FAX = _cmdCommand.Parameters.Add("P_FAX", MySqlDbType.VarChar);
                        _FAX.Direction = ParameterDirection.Input;
                        _FAX.Value = FAX == null ? (object)DBNull.Value : FAX;

                        _MOBILE = _cmdCommand.Parameters.Add("P_MOBILE", MySqlDbType.VarChar);
                        _MOBILE.Direction = ParameterDirection.Input;
                        _MOBILE.Value = MOBILE == null ? (object)DBNull.Value : MOBILE;

                        _EMAIL = _cmdCommand.Parameters.Add("P_EMAIL", MySqlDbType.VarChar);
                        _EMAIL.Direction = ParameterDirection.Input;
                        _EMAIL.Value = EMAIL == null ? (object)DBNull.Value : EMAIL;

                        _CONTACT_PERSON = _cmdCommand.Parameters.Add("P_CONTACT_PERSON", MySqlDbType.VarChar);
                        _CONTACT_PERSON.Direction = ParameterDirection.Input;
                        _CONTACT_PERSON.Value = CONTACT_PERSON == null ? (object)DBNull.Value : CONTACT_PERSON;

                        _CRG_DPT_ID = _cmdCommand.Parameters.Add("P_CRG_DPT_ID", MySqlDbType.Int32);
                        _CRG_DPT_ID.Direction = ParameterDirection.Input;
                        // A null parent link is written as SQL NULL, so passing null clears the
                        // stored link rather than leaving it unchanged.
                        _CRG_DPT_ID.Value = CRG_DPT_ID.HasValue ? (object)CRG_DPT_ID.Value : DBNull.Value;

                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", MySqlDbType.VarChar);
                        _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                        _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", MySqlDbType.Int32);
                        _CRG_CTY_CODE.Direction = ParameterDirection.Input;
                        _CRG_CTY_CODE.Value = CRG_CTY_CODE;

                        _CRG_ARA_CODE = _cmdCommand.Parameters.Add("P_CRG_ARA_CODE", MySqlDbType.Int32);
                        _CRG_ARA_CODE.Direction = ParameterDirection.Input;
                        _CRG_ARA_CODE.Value = CRG_ARA_CODE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", MySqlDbType.Int32);
                        _CRG_BRN_ID.Direction = ParameterDirection.Input;
                        _CRG_BRN_ID.Value = CRG_BRN_ID;

                        _DEPT_TYPE = _cmdCommand.Parameters.Add("P_DEPT_TYPE", MySqlDbType.Int32);
                        _DEPT_TYPE.Direction = ParameterDirection.Input;
                        _DEPT_TYPE.Value = DEPT_TYPE;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.ExecuteNonQuery();
                        // Worked example: if P_ERROR_MSG comes back as the text "null", the method
                        // returns normally. Any other text, such as "duplicate code", is thrown as
                        // an exception, then logged and wrapped again by the catch below.
                        strMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (strMessage != null && strMessage != "null")
                        {
                            _conConnection.Close();
                            throw new Exception(strMessage.ToString());
                        }
                        _conConnection.Close();


                    }
                }
            }
            catch (Exception ex)
            {
                // As in Insert and Delete, the error path closes, disposes and re-throws with the
                // logged message, so every failure inside the using blocks reaches the caller in
                // this wrapped form.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

    }
}
