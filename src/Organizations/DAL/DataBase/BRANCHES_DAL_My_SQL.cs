/*
 * Wraps MySQL stored procedures for branch records: insert, update and delete, single-row loads
 * into ref arguments, several list queries that return open readers, and a branch-setup copy. Each
 * public method builds a fresh connection and command in the shared fields, adds named parameters,
 * hands the connection to ProcessConnection and then executes. Write methods and the single-row
 * loads close their connections before returning. List methods return a reader opened with
 * CloseConnection, so the caller must close it to free the connection. Insert, Update, Delete,
 * CopyBranch and Load take their rethrown message from LogLibrary.WriteErrorLog; the other methods
 * rethrow with the original message.
 */
#region "Imports"

using System;
using MySql.Data.MySqlClient;
using OBRITIX.Framework.Common;
using static JalvoTro.DAL.UtilitiesDAL;

#endregion

namespace Organizations.DAL.DataBase
{ internal class BRANCHES_DAL_My_SQL
    {
        /// <summary>
        /// The initializer runs once when the instance is constructed, so an instance keeps the
        /// connection string it read then; every method copies this value into its new connection.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.MySQLConnectionString;

        /// <summary>
        /// These objects are replaced at the start of every public method and are also used by the
        /// catch blocks. A reader returned by one list method stays referenced here only until the
        /// next call on the same instance overwrites it.
        /// </summary>
        private MySqlConnection _conConnection;
        private MySqlCommand _cmdCommand;
        private MySqlDataReader _dtrDataReader;
        private MySqlDataAdapter _dataAdapter;

        /// <summary>
        /// Each field holds only the parameter most recently added under that name. Output values
        /// are read back through the command's Parameters collection by name, not through these
        /// fields.
        /// </summary>
        private MySqlParameter _ID;
        private MySqlParameter _NAME;
        private MySqlParameter _NAME2;
        private MySqlParameter _PHONE;
        private MySqlParameter _FAX;
        private MySqlParameter _EMAIL;
        private MySqlParameter _ADDRESS;
        private MySqlParameter _ADDRESS2;
        private MySqlParameter _CRG_COM_ID;
        private MySqlParameter _CRG_ARA_CODE;
        private MySqlParameter _CRG_CTY_CODE;
        private MySqlParameter _CRG_CNT_CODE;
        private MySqlParameter _CRG_BRN_ID;
        private MySqlParameter _ABBREVIATION;
        private MySqlParameter _CRG_CUR_CODE;
        private MySqlParameter _ERR_MSG;
        private MySqlParameter _ERR_CODE;
        private MySqlParameter _USERNAME;

        /// <summary>
        /// Adds a branch and returns the id the procedure writes into P_ID. Optional text fields
        /// (NAME2, FAX, EMAIL, ADDRESS, ADDRESS2, ABBREVIATION) and CRG_BRN_ID go to the database
        /// as SQL NULL when absent. NAME, PHONE, CRG_CNT_CODE and CRG_CUR_CODE are passed as given.
        /// </summary>
        public Int32 Insert(Int32 ID, string NAME, string NAME2, string PHONE, string FAX, string EMAIL, string ADDRESS, string ADDRESS2, Int32 CRG_COM_ID, Int32 CRG_ARA_CODE, Int32 CRG_CTY_CODE, string CRG_CNT_CODE, string ABBREVIATION, int? CRG_BRN_ID, string CRG_CUR_CODE)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                // Disposing the connection and command here releases them on the normal path. The
                // catch block below still calls Close and Dispose on the same field instances.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {                     
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_BRANCHES_INSERT";

                        // P_ID is declared Output, so the new row's id comes back through this
                        // parameter after ExecuteNonQuery and is read below.
                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Output;
                        _ID.Value = ID;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = System.Data.ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                        _NAME2.Direction = System.Data.ParameterDirection.Input;
                        // Only null is mapped to DBNull. An empty string is sent as an empty
                        // string, so "" and null can end up stored differently.
                        _NAME2.Value = NAME2 == null ? System.DBNull.Value : (object)NAME2;

                        _PHONE = _cmdCommand.Parameters.Add("P_PHONE", MySqlDbType.VarChar);
                        _PHONE.Direction = System.Data.ParameterDirection.Input;
                        // Unlike the optional fields, PHONE gets no null-to-DBNull mapping.
                        _PHONE.Value = PHONE;

                        _FAX = _cmdCommand.Parameters.Add("P_FAX", MySqlDbType.VarChar);
                        _FAX.Direction = System.Data.ParameterDirection.Input;
                        _FAX.Value = FAX == null ? System.DBNull.Value : (object)FAX;

                        _EMAIL = _cmdCommand.Parameters.Add("P_EMAIL", MySqlDbType.VarChar);
                        _EMAIL.Direction = System.Data.ParameterDirection.Input;
                        _EMAIL.Value = EMAIL == null ? System.DBNull.Value : (object)EMAIL;

                        _ADDRESS = _cmdCommand.Parameters.Add("P_ADDRESS", MySqlDbType.VarChar);
                        _ADDRESS.Direction = System.Data.ParameterDirection.Input;
                        _ADDRESS.Value = ADDRESS == null ? System.DBNull.Value : (object)ADDRESS;


                        _ADDRESS2 = _cmdCommand.Parameters.Add("P_ADDRESS2", MySqlDbType.VarChar);
                        _ADDRESS2.Direction = System.Data.ParameterDirection.Input;
                        _ADDRESS2.Value = ADDRESS2 == null ? System.DBNull.Value : (object)ADDRESS2;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _CRG_ARA_CODE = _cmdCommand.Parameters.Add("P_CRG_ARA_CODE", MySqlDbType.Int32);
                        _CRG_ARA_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CRG_ARA_CODE.Value = CRG_ARA_CODE;

                        _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", MySqlDbType.Int32);
                        _CRG_CTY_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CRG_CTY_CODE.Value = CRG_CTY_CODE;

                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", MySqlDbType.VarChar);
                        _CRG_CNT_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                        _ABBREVIATION = _cmdCommand.Parameters.Add("P_ABBREVIATION", MySqlDbType.VarChar);
                        _ABBREVIATION.Direction = System.Data.ParameterDirection.Input;
                        _ABBREVIATION.Value = ABBREVIATION == null ? System.DBNull.Value : (object)ABBREVIATION;


                        _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", MySqlDbType.Int32);
                        _CRG_BRN_ID.Direction = System.Data.ParameterDirection.Input;
                        // A missing branch reference becomes SQL NULL. For example, CRG_BRN_ID = 7
                        // sends 7, and a null sends DBNull.
                        _CRG_BRN_ID.Value = CRG_BRN_ID.HasValue ? (object)CRG_BRN_ID.Value : System.DBNull.Value;

                        _CRG_CUR_CODE = _cmdCommand.Parameters.Add("P_CRG_CUR_CODE", MySqlDbType.VarChar);
                        _CRG_CUR_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CRG_CUR_CODE.Value = CRG_CUR_CODE;

                        // Runs only after every parameter is in place and immediately before
                        // execution, the same order every method in this class follows.
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // Converts the output value through its text form. An output of 42 becomes
                        // "42" and then 42. If the procedure leaves P_ID as NULL, DBNull's text is
                        // "", Convert.ToInt32 throws a FormatException, and the catch block
                        // handles it.
                        int Id = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        _conConnection.Close();

                        return Id;
                    }
                }
            }
            catch (Exception er)
            {
                // Closes the connection and disposes the command, then throws a new Exception
                // whose message is whatever WriteErrorLog returns. The new exception's inner
                // exception is er's own inner exception, not er itself.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(er), er.InnerException);
            }
        }

        /// <summary>
        /// ID and CRG_COM_ID are sent as inputs to select the row. When a row comes back, every ref
        /// argument, including those two, is overwritten from the first row only.
        /// </summary>
        public void Load(ref Int32 ID, ref string NAME, ref string NAME2, ref string PHONE, ref string FAX, ref string EMAIL, ref string ADDRESS, ref string ADDRESS2, ref Int32 CRG_COM_ID, ref Int32 CRG_ARA_CODE, ref Int32 CRG_CTY_CODE, ref string CRG_CNT_CODE, ref string ABBREVIATION, ref int? CRG_BRN_ID, ref string CRG_CUR_CODE)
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
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_BRANCHES_Load";

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Input;
                        _ID.Value = ID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        // CloseConnection ties the connection to the reader's lifetime, so closing
                        // the reader below also closes the connection.
                        _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                        // When no row matches, none of the ref arguments is touched, and the
                        // caller keeps the values it passed in.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();

                            // The integer columns use Convert.ToInt32, which throws on DBNull, so
                            // a NULL in ID or the code columns ends in the catch block. NAME and
                            // PHONE use Convert.ToString, which turns a NULL into "".
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            // The explicit string cast needs the column to hold text; NULL is
                            // turned into "" before the cast is reached.
                            NAME2 = _dtrDataReader["NAME2"] != System.DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                            PHONE = Convert.ToString(_dtrDataReader["PHONE"]);
                            FAX =  _dtrDataReader["FAX"] != System.DBNull.Value ? (string)_dtrDataReader["FAX"] : "";
                            EMAIL = _dtrDataReader["EMAIL"] != System.DBNull.Value ? (string)_dtrDataReader["EMAIL"] : "";
                            ADDRESS = _dtrDataReader["ADDRESS"] != System.DBNull.Value ? (string)_dtrDataReader["ADDRESS"] : "";
                            ADDRESS2 = _dtrDataReader["ADDRESS2"] != System.DBNull.Value ? (string)_dtrDataReader["ADDRESS2"] : "";
                            CRG_COM_ID =  Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            CRG_ARA_CODE =  Convert.ToInt32(_dtrDataReader["CRG_ARA_CODE"]);
                            CRG_CTY_CODE =  Convert.ToInt32(_dtrDataReader["CRG_CTY_CODE"]);
                            CRG_CNT_CODE = Convert.ToString(_dtrDataReader["CRG_CNT_CODE"]);
                            ABBREVIATION = _dtrDataReader["ABBREVIATION"] != System.DBNull.Value ? (string)_dtrDataReader["ABBREVIATION"] : "";
                            // Preserves NULL as a null int?, so a missing parent branch stays
                            // distinguishable from any real id.
                            CRG_BRN_ID = _dtrDataReader["CRG_BRN_ID"] == System.DBNull.Value ? (int?)null : Convert.ToInt32(_dtrDataReader["CRG_BRN_ID"]);
                            CRG_CUR_CODE = Convert.ToString(_dtrDataReader["CRG_CUR_CODE"]);
                        }

                        // On the normal path this closes the reader and the connection explicitly,
                        // even though the using blocks would also dispose them.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception er)
            {
                // Same recovery as Insert: close, dispose the command, and rethrow with the logged
                // message.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(er), er.InnerException);
            }
        }

        /// <summary>
        /// Returns an open reader over all branches. A null COM_ID is sent as SQL NULL. The caller
        /// owns the reader and must close it, which also closes the connection.
        /// </summary>
        public MySqlDataReader LoadAll(int? COM_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                // The adapter is created but plays no part in building the query.
                _dataAdapter = new MySqlDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_BRANCHES_Load_All";

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID.HasValue ? (object)COM_ID.Value : System.DBNull.Value;


                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                // Neither the command nor the connection is disposed on success, because the
                // returned reader still needs the connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception er)
            {
                // The connection and command are cleaned up only when the connection reports Open.
                // The exception is then rethrown with er.Message and er's inner exception, without
                // going through LogLibrary.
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

                throw new Exception(er.Message, er.InnerException);
            }
        }

        /// <summary>
        /// The argument order differs from Insert: CRG_COM_ID comes last here, while Insert takes
        /// it after ADDRESS2. Callers passing arguments by position must follow each signature
        /// separately. The null-to-DBNull mapping of the optional fields matches Insert.
        /// </summary>
        public void Update(Int32 ID, string NAME, string NAME2, string PHONE, string FAX, string EMAIL, string ADDRESS, string ADDRESS2, Int32 CRG_ARA_CODE, Int32 CRG_CTY_CODE, string CRG_CNT_CODE, string ABBREVIATION, int? CRG_BRN_ID, string CRG_CUR_CODE, Int32 CRG_COM_ID)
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
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS_CRG_BRANCHES_Update";

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Input;
                        _ID.Value = ID;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = System.Data.ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", MySqlDbType.VarChar);
                        _NAME2.Direction = System.Data.ParameterDirection.Input;
                        _NAME2.Value = NAME2 == null ? System.DBNull.Value : (object)NAME2;

                        _PHONE = _cmdCommand.Parameters.Add("P_PHONE", MySqlDbType.VarChar);
                        _PHONE.Direction = System.Data.ParameterDirection.Input;
                        _PHONE.Value = PHONE;

                        _FAX = _cmdCommand.Parameters.Add("P_FAX", MySqlDbType.VarChar);
                        _FAX.Direction = System.Data.ParameterDirection.Input;
                        _FAX.Value = FAX == null ? System.DBNull.Value : (object)FAX;

                        _EMAIL = _cmdCommand.Parameters.Add("P_EMAIL", MySqlDbType.VarChar);
                        _EMAIL.Direction = System.Data.ParameterDirection.Input;
                        _EMAIL.Value = EMAIL == null ? System.DBNull.Value : (object)EMAIL;

                        _ADDRESS = _cmdCommand.Parameters.Add("P_ADDRESS", MySqlDbType.VarChar);
                        _ADDRESS.Direction = System.Data.ParameterDirection.Input;
                        _ADDRESS.Value = ADDRESS == null ? System.DBNull.Value : (object)ADDRESS;

                        _ADDRESS2 = _cmdCommand.Parameters.Add("P_ADDRESS2", MySqlDbType.VarChar);
                        _ADDRESS2.Direction = System.Data.ParameterDirection.Input;
                        _ADDRESS2.Value = ADDRESS2 == null ? System.DBNull.Value : (object)ADDRESS2;

                        _CRG_ARA_CODE = _cmdCommand.Parameters.Add("P_CRG_ARA_CODE", MySqlDbType.Int32);
                        _CRG_ARA_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CRG_ARA_CODE.Value = CRG_ARA_CODE;

                        _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", MySqlDbType.Int32);
                        _CRG_CTY_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CRG_CTY_CODE.Value = CRG_CTY_CODE;

                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", MySqlDbType.VarChar);
                        _CRG_CNT_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                        _ABBREVIATION = _cmdCommand.Parameters.Add("P_ABBREVIATION", MySqlDbType.VarChar);
                        _ABBREVIATION.Direction = System.Data.ParameterDirection.Input;
                        _ABBREVIATION.Value = ABBREVIATION == null ? System.DBNull.Value : (object)ABBREVIATION;


                        _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", MySqlDbType.Int32);
                        _CRG_BRN_ID.Direction = System.Data.ParameterDirection.Input;
                        _CRG_BRN_ID.Value = CRG_BRN_ID.HasValue ? (object)CRG_BRN_ID.Value : System.DBNull.Value; 

                        _CRG_CUR_CODE = _cmdCommand.Parameters.Add("P_CRG_CUR_CODE", MySqlDbType.VarChar);
                        _CRG_CUR_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CRG_CUR_CODE.Value = CRG_CUR_CODE;

                        // The company id is sent alongside the branch id, as in Load and Delete.
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        // The method returns nothing; whether a row changed is not reported back
                        // to the caller.
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception er)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(er), er.InnerException);
            }
        }

        /// <summary>
        /// Returns an open reader from a different procedure than LoadAll. The company id here is a
        /// required int, so NULL cannot be sent. The caller must close the reader.
        /// </summary>
        public MySqlDataReader LoadByCompanyID(Int32 CRG_COM_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS_CRG_BRANCHES_BY_COMPANY";

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;

             
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception er)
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

                throw new Exception(er.Message, er.InnerException);
            }
        }

        /// <summary>
        /// Returns an open reader filtered by company and user. The user name is sent as SQL NULL
        /// when it is null or empty, so "" and null behave the same here. This differs from the
        /// text fields in Insert and Update.
        /// </summary>
        public MySqlDataReader LoadByCompanyIDAndUserName(Int32 CRG_COM_ID, string USERNAME)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS_CRG_BRANCHES_LOAD_ByCompany";

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                _USERNAME.Direction = System.Data.ParameterDirection.Input;
                // IsNullOrEmpty maps both null and "" to DBNull, while any other text, including
                // whitespace, is sent unchanged.
                _USERNAME.Value = string.IsNullOrEmpty(USERNAME) ? System.DBNull.Value : (object)USERNAME;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception er)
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

                throw new Exception(er.Message, er.InnerException);
            }
        }

        /// <summary>
        /// Returns an open reader of the branches the procedure yields for this company and user.
        /// It also declares two output parameters; only P_ERROR_MSG is inspected, and P_ERROR_CODE
        /// is never read.
        /// </summary>
        public MySqlDataReader LoadAuthBranches(Int32 CRG_COM_ID, string USERNAME)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS_GET_ACCESSED_BRANCHES";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
                _ERR_CODE.Direction = System.Data.ParameterDirection.Output;
                // Varchar output parameters are given an explicit size of 200.
                _ERR_CODE.Size = 200;
                _ERR_CODE.Value = null;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                _ERR_MSG.Size = 200;
                _ERR_MSG.Value = null;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                _USERNAME.Direction = System.Data.ParameterDirection.Input;
                _USERNAME.Value = string.IsNullOrEmpty(USERNAME) ? System.DBNull.Value : (object)USERNAME;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                // The error text is read right after the reader opens; output parameters are not
                // filled until the rows are read, so the value is still null here and reads as "".
                string returnMSG = Convert.ToString(_cmdCommand.Parameters["P_ERROR_MSG"].Value);

                // A message is treated as an error only when it is neither empty nor the literal
                // text "null"; anything else returns the reader. For example, "" returns the
                // reader, while "denied" throws.
                if (returnMSG != "" && returnMSG!= "null")
                {
                    // The connection is closed before the throw, so in the catch block the Open
                    // check fails and only the reader is closed.
                    _conConnection.Close();
                    throw new Exception(returnMSG.ToString());
                }

                return _dtrDataReader;
            }
            catch (Exception er)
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

                throw new Exception(er.Message, er.InnerException);
            }
        }

        /// <summary>
        /// An overload of the user-filtered query that adds a language id and calls a separate
        /// procedure. A null Lang is sent as SQL NULL, and the same null-or-empty rule applies to
        /// USERNAME. The caller must close the returned reader.
        /// </summary>
        public MySqlDataReader LoadByCompanyIDAndUserName(Int32 CRG_COM_ID, string USERNAME, int? Lang)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS_CRG_BRANCHES_LOAD_BY_LANG";

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                _USERNAME.Direction = System.Data.ParameterDirection.Input;
                _USERNAME.Value = string.IsNullOrEmpty(USERNAME) ? System.DBNull.Value : (object)USERNAME;

                var _P_LANG = _cmdCommand.Parameters.Add("P_LANG", MySqlDbType.Int32);
                _P_LANG.Direction = System.Data.ParameterDirection.Input;
                _P_LANG.Value = Lang.HasValue ? (object)Lang.Value : System.DBNull.Value;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception er)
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

                throw new Exception(er.Message, er.InnerException);
            }
        }

        /// <summary>
        /// Deletes a branch within a company. Any message from the procedure other than "" or the
        /// text "null" is thrown. Because that throw is inside the try, it is rewrapped with the
        /// logged message. The return value is therefore only ever "" or "null".
        /// </summary>
        public string Delete(int ID, Int32 CRG_COM_ID)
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
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS_CRG_BRANCHES_Delete";

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Input;
                        _ID.Value = ID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        // This procedure's error output is named P_ERR_MSG, not the P_ERROR_MSG
                        // used by LoadAuthBranches and CopyBranch. The name must match the
                        // procedure.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();

                        // A DBNull output turns into "" through ToString, which counts as success
                        // in the check that follows.
                        string returnMSG = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();

                        if (returnMSG != "" && returnMSG != "null")
                        {
                            throw new Exception(returnMSG.ToString());
                        }

                        // Reached only when no error message came back; the using blocks then
                        // dispose the connection and command.
                        _conConnection.Close();
                        return returnMSG;
                        
                    }
                }
            }
            catch (Exception er)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(er), er.InnerException);
            }
        }

        /// <summary>
        /// Returns an open reader for a single branch id. The parameter object is held in the
        /// _CRG_COM_ID field but is sent under the name P_CRG_BRN_ID and carries the branch id. The
        /// caller must close the reader.
        /// </summary>
        public MySqlDataReader LoadByCompanyIDandBranchID(int CRG_BRN_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS_CRG_BRANCHES_BY_COMPANY_BRANCH";

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_BRN_ID;

               
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception er)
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

                throw new Exception(er.Message, er.InnerException);
            }
        }
        /// <summary>
        /// Asks the procedure to copy setup from OldBranchID to NewBranchID within CompanyID,
        /// recording CreatedBy. Note that the signature takes the new branch before the old one.
        /// Unlike Delete, it never throws on a returned message; it hands the trimmed text back for
        /// the caller to interpret.
        /// </summary>
        public string CopyBranch(int CompanyID ,int NewBranchID ,int OldBranchID ,string CreatedBy)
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
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_COPY_BRANCH_SETUP_COPY_CPC_SETUP";

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
                        _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                        _CRG_COM_ID.Value = CompanyID;

                        var _P_OLD_BRANCH = _cmdCommand.Parameters.Add("P_OLD_BRANCH", MySqlDbType.Int32);
                        _P_OLD_BRANCH.Direction = System.Data.ParameterDirection.Input;
                        _P_OLD_BRANCH.Value = OldBranchID;

                        var _P_NEW_BRANCH = _cmdCommand.Parameters.Add("P_NEW_BRANCH", MySqlDbType.Int32);
                        _P_NEW_BRANCH.Direction = System.Data.ParameterDirection.Input;
                        _P_NEW_BRANCH.Value = NewBranchID;

                        var _P_CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarChar);
                        _P_CREATED_BY.Direction = System.Data.ParameterDirection.Input;
                        // CreatedBy is sent as given, with no null-to-DBNull mapping.
                        _P_CREATED_BY.Value = CreatedBy;


                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                        // The output value is already stored on the parameter once ExecuteNonQuery
                        // returns, so reading it after Close still works. A DBNull output comes
                        // back as "", and surrounding spaces are trimmed.
                        return _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString().Trim();
                    }
                }
            }
            catch (Exception er)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(er), er.InnerException);
            }
        }
        /// <summary>
        /// Works like Load but calls a different procedure and fills fewer fields: there are no
        /// ABBREVIATION or CRG_BRN_ID arguments. It also manages cleanup by explicit calls instead
        /// of using blocks. ID and CRG_COM_ID select the row, and every ref argument is left
        /// unchanged when no row returns.
        /// </summary>
        public void LoadByID(ref Int32 ID, ref string NAME, ref string NAME2, ref string PHONE, ref string FAX, ref string EMAIL, ref string ADDRESS, ref string ADDRESS2, ref Int32 CRG_COM_ID, ref Int32 CRG_ARA_CODE, ref Int32 CRG_CTY_CODE, ref string CRG_CNT_CODE, ref string CRG_CUR_CODE)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS_CRG_BRANCHES_BY_ID";

                _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                _ID.Direction = System.Data.ParameterDirection.Input;
                _ID.Value = ID;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = System.Data.ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                // With CloseConnection, closing the reader further down also closes the
                // connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);


                if (_dtrDataReader.HasRows)
                {
                    _dtrDataReader.Read();

                    // Reads only the first row. The integer columns throw on NULL, while NAME,
                    // PHONE and the code strings fall back to "" through Convert.ToString.
                    ID = Convert.ToInt32(_dtrDataReader["ID"]);
                    NAME = Convert.ToString(_dtrDataReader["NAME"]);
                    NAME2 = _dtrDataReader["NAME2"] != System.DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                    PHONE = Convert.ToString(_dtrDataReader["PHONE"]);
                    FAX =  _dtrDataReader["FAX"] != System.DBNull.Value ? (string)_dtrDataReader["FAX"] : "";
                    EMAIL = _dtrDataReader["EMAIL"] != System.DBNull.Value ? (string)_dtrDataReader["EMAIL"]: "";
                    ADDRESS = _dtrDataReader["ADDRESS"] != System.DBNull.Value ? (string)_dtrDataReader["ADDRESS"] : "";
                    ADDRESS2 = _dtrDataReader["ADDRESS2"] != System.DBNull.Value ? (string)_dtrDataReader["ADDRESS2"] : "";
                    CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                    CRG_ARA_CODE = Convert.ToInt32(_dtrDataReader["CRG_ARA_CODE"]);
                    CRG_CTY_CODE = Convert.ToInt32(_dtrDataReader["CRG_CTY_CODE"]);
                    CRG_CNT_CODE = Convert.ToString(_dtrDataReader["CRG_CNT_CODE"]);
                    CRG_CUR_CODE = Convert.ToString(_dtrDataReader["CRG_CUR_CODE"]);
                }

                // This explicit close sequence is the only cleanup on the normal path, because
                // this method has no using blocks.
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();
                _conConnection.Close();
                _conConnection.Dispose();
            }
            catch (Exception er)
            {
                // Like the list methods, cleanup runs only if the connection is still open, then
                // closes any reader. The exception is rethrown with its message and inner
                // exception, without logging.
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

                throw new Exception(er.Message, er.InnerException);
            }
        }
    }
}
