/*
 * Wraps a set of Oracle stored procedures for city records behind one data-access class, with one
 * public method per operation: insert, two kinds of update, delete, single-row loads and multi-row
 * reader queries. Every method follows the same sequence: it creates a fresh connection and
 * command in the instance fields, names a stored procedure, binds parameters by name, hands the
 * connection to UtilitiesDAL.ProcessConnection, then executes. The single-row loads copy the first
 * row into ref arguments and close everything themselves. LoadAll and LoadByCountry instead return
 * an open reader that the caller must close. Failures are rethrown as a new System.Exception,
 * mostly with the message returned by the error log writer.
 */
namespace Organizations.DAL.DataBase
{
    /// <summary>
    /// The state is held in instance fields rather than locals, so each call replaces the
    /// connection, command, reader and parameter fields left by the previous call. One instance
    /// therefore carries the state of only its latest call, and calls that overlap on the same
    /// instance would overwrite each other's objects.
    /// </summary>
    internal class CITIES_DAL
    {
        /// <summary>
        /// Output parameter through which Delete and Insert receive the procedure's message text.
        /// It is sized to 200 characters in both methods.
        /// </summary>
        private Oracle.DataAccess.Client.OracleParameter _ERR_MSG;
        /// <summary>
        /// A new connection is created at the start of every method. The previous connection object
        /// is not reused.
        /// </summary>
        private Oracle.DataAccess.Client.OracleConnection _conConnection;
        private Oracle.DataAccess.Client.OracleCommand _cmdCommand;
        /// <summary>
        /// This holds the last reader opened by any method. The reader-returning methods hand this
        /// same object to the caller, and their catch blocks close whatever the field holds at that
        /// moment.
        /// </summary>
        private Oracle.DataAccess.Client.OracleDataReader _dtrDataReader;
        private Oracle.DataAccess.Client.OracleDataAdapter _dataAdapter;
        /// <summary>
        /// Output cursor parameter that the procedure fills. ExecuteReader then exposes it as the
        /// rows of the returned reader.
        /// </summary>
        private Oracle.DataAccess.Client.OracleParameter _RefCursor;
        private Oracle.DataAccess.Client.OracleParameter _CODE;
        private Oracle.DataAccess.Client.OracleParameter _CRG_CNT_CODE;
        private Oracle.DataAccess.Client.OracleParameter _NAME;
        private Oracle.DataAccess.Client.OracleParameter _NAME2;
        private Oracle.DataAccess.Client.OracleParameter _PHONE_CODE;
        private Oracle.DataAccess.Client.OracleParameter _ID;
        private Oracle.DataAccess.Client.OracleParameter _CITY_TYPE;
        private Oracle.DataAccess.Client.OracleParameter _CRG_CTY_CODE;

        /// <summary>
        /// This is read once, when the instance is constructed, and copied into every new
        /// connection that the methods create.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.OracleConnectionString;

        /// <summary>
        /// Returns an open reader over all cities for one country code. The reader is opened with
        /// CloseConnection, so the caller must close or dispose it to release the connection. If
        /// the caller never closes it, the connection stays open until the objects are collected.
        /// </summary>
        public Oracle.DataAccess.Client.OracleDataReader LoadByCountry(string strCountryCode)
        {
            try
            {
                _conConnection = new Oracle.DataAccess.Client.OracleConnection();
                _cmdCommand = new Oracle.DataAccess.Client.OracleCommand();
                _dataAdapter = new Oracle.DataAccess.Client.OracleDataAdapter();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.CRG_CITIES_LOAD_BY_COUNTRY";

                // The country code is passed as given, and a null string is not converted to
                // DBNull here.
                _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE",Oracle.DataAccess.Client.OracleDbType.Varchar2);
                _CRG_CNT_CODE.Direction = System.Data.ParameterDirection.Input;
                _CRG_CNT_CODE.Value = strCountryCode;

                // The reader's rows come from this output cursor rather than from a SELECT
                // statement.
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", Oracle.DataAccess.Client.OracleDbType.RefCursor);
                _RefCursor.Direction = System.Data.ParameterDirection.Output;
                _RefCursor.Value = null;

                    // The connection is passed in fully configured but not yet opened by this
                    // method. The ProcessConnection call must come before ExecuteReader.
                    JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                    // Binding by name makes the procedure match parameters by their names, so the
                    // order of the Add calls above does not have to follow the procedure's
                    // argument order.
                    _cmdCommand.BindByName = true;
                    // CloseConnection ties the connection's lifetime to the reader, so closing the
                    // returned reader is what closes the connection.
                    _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                    return _dtrDataReader;
            }
            catch (System.Exception ex)
            {
                // The connection is closed and disposed only if it reached the Open state. The
                // command is disposed only in that same case.
                if (_conConnection.State == System.Data.ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }
                // The reader is closed if the field holds one, which is the reader left by the
                // most recent call that opened one on this instance.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // This rethrows a new exception carrying the original message and the original's
                // inner exception, and nothing is written to the error log. This differs from the
                // other methods, which route the message through LogLibrary.WriteErrorLog.
                throw new System.Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Deletes one city, identified by its code within a country, through a procedure in the
        /// business package. Instead of throwing on a business-level refusal, it returns the
        /// procedure's message text from P_ERR_MSG and leaves the caller to interpret it.
        /// </summary>
        public string Delete(System.Int32 CODE, string CRG_CNT_CODE)
        {
            _conConnection = new Oracle.DataAccess.Client.OracleConnection();
            _cmdCommand = new Oracle.DataAccess.Client.OracleCommand();
            try
            {
                 // The nested using blocks dispose the connection and the command on every exit
                 // path, including the return inside them.
                 using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.CRG_CITIES_Delete";

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", Oracle.DataAccess.Client.OracleDbType.Int32);
                        _CODE.Direction = System.Data.ParameterDirection.Input;
                        _CODE.Value = CODE;

                        // The output parameter is added between the two inputs. This works only
                        // because BindByName is set before execution.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                        _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                        // The size must be set for a Varchar2 output parameter, because it sets
                        // how much text the procedure can return into it.
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                        _CRG_CNT_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The output value is converted with ToString and returned unchanged.
                        // Insert compares this same conversion against the text "null" to detect
                        // that no message was set, so a Delete caller can test for "null" in the
                        // same way.
                        string strResult = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        _conConnection.Close();
                        return strResult;
                    }
                }
            }
            catch (System.Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new System.Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Updates a city located by ID through the core package, also sending the code, country
        /// code, names, phone code, type and the second code field. ID must have a value, because
        /// ID.Value throws InvalidOperationException before any database call when it is null.
        /// </summary>
        public void UpdateByID(System.Int32 CODE, string CRG_CNT_CODE, string NAME, string NAME2, int PHONE_CODE, int? ID, int? CITY_TYPE, int? CRG_CTY_CODE)
        {
            _conConnection = new Oracle.DataAccess.Client.OracleConnection();
            _cmdCommand = new Oracle.DataAccess.Client.OracleCommand();
            try
            {
                 using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_CITIES_UPDATE_BY_ID";

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", Oracle.DataAccess.Client.OracleDbType.Int32);
                        _CODE.Direction = System.Data.ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _ID = _cmdCommand.Parameters.Add("P_ID", Oracle.DataAccess.Client.OracleDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Input;
                        // ID.Value is used here rather than ID, which is what makes a null ID fail
                        // on the client side.
                        _ID.Value = ID.Value;

                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                        _CRG_CNT_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                        _NAME.Direction = System.Data.ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                        _NAME2.Direction = System.Data.ParameterDirection.Input;
                        // A null NAME2 is sent as DBNull, while an empty string is sent as an
                        // empty string.
                        _NAME2.Value = (NAME2 == null) ? System.DBNull.Value : (object)NAME2;

                        _PHONE_CODE = _cmdCommand.Parameters.Add("P_PHONE_CODE", Oracle.DataAccess.Client.OracleDbType.Int32);
                        _PHONE_CODE.Direction = System.Data.ParameterDirection.Input;
                        _PHONE_CODE.Value = PHONE_CODE;

                        _CITY_TYPE = _cmdCommand.Parameters.Add("P_CITY_TYPE", Oracle.DataAccess.Client.OracleDbType.Int32);
                        _CITY_TYPE.Direction = System.Data.ParameterDirection.Input;
                        // The two nullable parameters are assigned their boxed int? values
                        // directly, whereas Update and Insert explicitly send DBNull.Value when
                        // they have no value.
                        _CITY_TYPE.Value = CITY_TYPE;

                        _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", Oracle.DataAccess.Client.OracleDbType.Int32);
                        _CRG_CTY_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CRG_CTY_CODE.Value = CRG_CTY_CODE;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                    }
                }
            }
            catch (System.Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new System.Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Inserts a city through the core package and treats any message in P_ERR_MSG as a
        /// failure. On success it returns the text "null". When the procedure sets a message, the
        /// method throws instead of returning it.
        /// </summary>
        public string Insert(System.Int32 CODE, string CRG_CNT_CODE, string NAME, string NAME2, int PHONE_CODE, int? CITY_TYPE, int? CRG_CTY_CODE)
        {
            _conConnection = new Oracle.DataAccess.Client.OracleConnection();
            _cmdCommand = new Oracle.DataAccess.Client.OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        // This starts empty and is overwritten after execution, so the empty value
                        // is never returned.
                        string _Result = string.Empty;
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_CITIES_INSERT";

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", Oracle.DataAccess.Client.OracleDbType.Int32);
                        _CODE.Direction = System.Data.ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                        _CRG_CNT_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                        _NAME.Direction = System.Data.ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                        _NAME2.Direction = System.Data.ParameterDirection.Input;
                        // The same null-to-DBNull rule applies to NAME2 as in the update methods.
                        _NAME2.Value = (NAME2 == null) ? System.DBNull.Value : (object)NAME2;

                        _PHONE_CODE = _cmdCommand.Parameters.Add("P_PHONE_CODE", Oracle.DataAccess.Client.OracleDbType.Int32);
                        _PHONE_CODE.Direction = System.Data.ParameterDirection.Input;
                        _PHONE_CODE.Value = PHONE_CODE;

                        _CITY_TYPE = _cmdCommand.Parameters.Add("P_CITY_TYPE", Oracle.DataAccess.Client.OracleDbType.Int32);
                        _CITY_TYPE.Direction = System.Data.ParameterDirection.Input;
                        // A missing CITY_TYPE is sent as a database NULL. For example, CITY_TYPE =
                        // null sends DBNull.Value, and CITY_TYPE = 4 sends 4.
                        _CITY_TYPE.Value = CITY_TYPE.HasValue ? (object)CITY_TYPE.Value : System.DBNull.Value;

                        _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", Oracle.DataAccess.Client.OracleDbType.Int32);
                        _CRG_CTY_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CRG_CTY_CODE.Value = CRG_CTY_CODE.HasValue ? (object)CRG_CTY_CODE.Value : System.DBNull.Value;

                        // P_ERR_MSG is added last and is still bound correctly by name.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                        _ERR_MSG.Direction = System.Data.ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 200;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The output value is turned into text. When the procedure leaves it
                        // unset, the comparison below expects this conversion to give "null".
                        _Result = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();
                        // The null check does not change the outcome once ToString has produced a
                        // string. The text comparison decides it: "null" lets the method return,
                        // and any other text, such as "Duplicate code", triggers the throw.
                        if (_Result != null && _Result != "null")
                        {
                            // This throw is caught by the method's own catch block below, so the
                            // procedure's message reaches the caller only after passing through
                            // WriteErrorLog.
                            throw new System.Exception(_Result.ToString());
                        }
                        _conConnection.Close();
                        return _Result;
                    }
                }
            }
            catch (System.Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The message of the rethrown exception is whatever WriteErrorLog returns for the
                // caught exception. The inner exception is the caught exception's own inner
                // exception, which is null when the exception came from the throw above.
                throw new System.Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Looks up one city by CODE and CRG_CNT_CODE and writes its columns back into all eight
        /// ref arguments. If the cursor has no rows, every ref argument keeps the value the caller
        /// passed in. The caller therefore cannot tell "not found" from the return alone, and has
        /// to compare the arguments with what it sent.
        /// </summary>
        public void Load(ref System.Int32 CODE, ref string CRG_CNT_CODE, ref string NAME, ref string NAME2, ref int PHONE_CODE, ref int? ID, ref int? CITY_TYPE, ref int? CRG_CTY_CODE)
        {
            _conConnection = new Oracle.DataAccess.Client.OracleConnection();
            _cmdCommand = new Oracle.DataAccess.Client.OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        // Only the two key values are sent to the procedure. NAME, NAME2,
                        // PHONE_CODE, ID, CITY_TYPE and CRG_CTY_CODE are used only as outputs.
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_CITIES_Load";

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", Oracle.DataAccess.Client.OracleDbType.Int32);
                        _CODE.Direction = System.Data.ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                        _CRG_CNT_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                        // The output cursor supplies the row that is read below.
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", Oracle.DataAccess.Client.OracleDbType.RefCursor);
                        _RefCursor.Direction = System.Data.ParameterDirection.Output;
                        _RefCursor.Value = null;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // CloseConnection means the explicit reader Close further down also closes
                        // the connection.
                        _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                        // Only the first row is read. Any further rows returned by the cursor are
                        // ignored.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            CODE = System.Convert.ToInt32(_dtrDataReader["CODE"]);
                            CRG_CNT_CODE = System.Convert.ToString(_dtrDataReader["CRG_CNT_CODE"]);
                            NAME = System.Convert.ToString(_dtrDataReader["NAME"]);
                            // NAME2 becomes "" for a database NULL, not null. The direct string
                            // cast requires the column to come back as text.
                            NAME2 = (_dtrDataReader["NAME2"] != System.DBNull.Value)?(string)_dtrDataReader["NAME2"]:"";
                            PHONE_CODE = System.Convert.ToInt32(_dtrDataReader["PHONE_CODE"]);
                            // The nullable columns map NULL to a null int? and any other value
                            // through Convert.ToInt32. For example, an ID column holding 57 gives
                            // ID = 57, and a NULL ID gives ID = null.
                            ID = (_dtrDataReader["ID"] != System.DBNull.Value)?(int?)System.Convert.ToInt32(_dtrDataReader["ID"]) : null;
                            CITY_TYPE = (_dtrDataReader["CITY_TYPE"] != System.DBNull.Value)?(int?)System.Convert.ToInt32(_dtrDataReader["CITY_TYPE"]) : null;
                            CRG_CTY_CODE = (_dtrDataReader["CRG_CTY_CODE"] != System.DBNull.Value)?(int?)System.Convert.ToInt32(_dtrDataReader["CRG_CTY_CODE"]) : null;
                        }
                        // The reader is closed explicitly, and then the connection is closed and
                        // disposed before the using blocks dispose the same objects again.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (System.Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new System.Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Looks up one city by ID alone and fills the ref arguments in the same way as Load. As
        /// with Load, every ref argument is left unchanged when no row comes back.
        /// </summary>
        public void LoadByID(ref System.Int32 CODE, ref string CRG_CNT_CODE, ref string NAME, ref string NAME2, ref int PHONE_CODE, ref int? ID, ref int? CITY_TYPE, ref int? CRG_CTY_CODE)
        {
            _conConnection = new Oracle.DataAccess.Client.OracleConnection();
            _cmdCommand = new Oracle.DataAccess.Client.OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_CITIES_LOAD_BY_ID";

                        _ID = _cmdCommand.Parameters.Add("P_ID", Oracle.DataAccess.Client.OracleDbType.Int32);
                        _ID.Direction = System.Data.ParameterDirection.Input;
                        // ID is an input here and must have a value, because ID.Value throws for a
                        // null ID before the query runs. The same argument is then overwritten
                        // with the ID column from the row that is found.
                        _ID.Value = ID.Value;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", Oracle.DataAccess.Client.OracleDbType.RefCursor);
                        _RefCursor.Direction = System.Data.ParameterDirection.Output;
                        _RefCursor.Value = null;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // The mapping below matches Load: NAME2 becomes "" for NULL, and ID,
                        // CITY_TYPE and CRG_CTY_CODE become null for NULL.
                        _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            CODE = System.Convert.ToInt32(_dtrDataReader["CODE"]);
                            CRG_CNT_CODE = System.Convert.ToString(_dtrDataReader["CRG_CNT_CODE"]);
                            NAME = System.Convert.ToString(_dtrDataReader["NAME"]);
                            NAME2 = (_dtrDataReader["NAME2"] != System.DBNull.Value)?(string)_dtrDataReader["NAME2"]:"";
                            PHONE_CODE = System.Convert.ToInt32(_dtrDataReader["PHONE_CODE"]);
                            ID = (_dtrDataReader["ID"] != System.DBNull.Value)?(int?)System.Convert.ToInt32(_dtrDataReader["ID"]) : null;
                            CITY_TYPE = (_dtrDataReader["CITY_TYPE"] != System.DBNull.Value)?(int?)System.Convert.ToInt32(_dtrDataReader["CITY_TYPE"]) : null;
                            CRG_CTY_CODE = (_dtrDataReader["CRG_CTY_CODE"] != System.DBNull.Value)?(int?)System.Convert.ToInt32(_dtrDataReader["CRG_CTY_CODE"]) : null;
                        }
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (System.Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new System.Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Returns an open reader over the result of the core package's load-all procedure. As with
        /// LoadByCountry, the caller owns the reader, and closing it is what closes the connection.
        /// </summary>
        public Oracle.DataAccess.Client.OracleDataReader LoadAll()
        {
            try
            {
                _conConnection = new Oracle.DataAccess.Client.OracleConnection();
                _cmdCommand = new Oracle.DataAccess.Client.OracleCommand();
                _dataAdapter = new Oracle.DataAccess.Client.OracleDataAdapter();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_CITIES_Load_All";

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", Oracle.DataAccess.Client.OracleDbType.RefCursor);
                _RefCursor.Direction = System.Data.ParameterDirection.Output;
                _RefCursor.Value = null;

                    JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                    _cmdCommand.BindByName = true;
                    // The reader is returned without being read, so the caller also decides how
                    // many rows to consume.
                    _dtrDataReader = _cmdCommand.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                    return _dtrDataReader;
            }
            catch (System.Exception ex)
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
                // No logging happens on this path, and the new exception keeps only the original
                // message and inner exception.
                throw new System.Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Updates a city identified by CODE and CRG_CNT_CODE, sending new values for the remaining
        /// columns. Unlike UpdateByID, this method takes no ID and sends none.
        /// </summary>
        public void Update(System.Int32 CODE, string CRG_CNT_CODE, string NAME, string NAME2, int PHONE_CODE, int? CITY_TYPE, int? CRG_CTY_CODE)
        {
            _conConnection = new Oracle.DataAccess.Client.OracleConnection();
            _cmdCommand = new Oracle.DataAccess.Client.OracleCommand();
            try
            {
                 using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = System.Data.CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_CITIES_Update";

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", Oracle.DataAccess.Client.OracleDbType.Int32);
                        _CODE.Direction = System.Data.ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                        _CRG_CNT_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                        _NAME.Direction = System.Data.ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", Oracle.DataAccess.Client.OracleDbType.Varchar2);
                        _NAME2.Direction = System.Data.ParameterDirection.Input;
                        _NAME2.Value = (NAME2 == null) ? System.DBNull.Value : (object)NAME2;

                        _PHONE_CODE = _cmdCommand.Parameters.Add("P_PHONE_CODE", Oracle.DataAccess.Client.OracleDbType.Int32);
                        _PHONE_CODE.Direction = System.Data.ParameterDirection.Input;
                        _PHONE_CODE.Value = PHONE_CODE;

                        _CITY_TYPE = _cmdCommand.Parameters.Add("P_CITY_TYPE", Oracle.DataAccess.Client.OracleDbType.Int32);
                        _CITY_TYPE.Direction = System.Data.ParameterDirection.Input;
                        // Missing nullable values are sent as DBNull. For example, CITY_TYPE =
                        // null together with CRG_CTY_CODE = 12 sends NULL for the type and 12 for
                        // the code.
                        _CITY_TYPE.Value = CITY_TYPE.HasValue ? (object)CITY_TYPE.Value : System.DBNull.Value;

                        _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", Oracle.DataAccess.Client.OracleDbType.Int32);
                        _CRG_CTY_CODE.Direction = System.Data.ParameterDirection.Input;
                        _CRG_CTY_CODE.Value = CRG_CTY_CODE.HasValue ? (object)CRG_CTY_CODE.Value : System.DBNull.Value;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                    }
                }
            }
            catch (System.Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Every failure, including one inside ProcessConnection, is logged through
                // WriteErrorLog. The caller then receives a plain System.Exception whose message
                // is the log writer's return value.
                throw new System.Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
    }
}
