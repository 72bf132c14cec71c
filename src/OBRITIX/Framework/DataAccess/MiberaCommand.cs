/*
 * Runs one database command against either Oracle or SQL Server, choosing the provider on every
 * call from JalvoTro.BLL.UtilitiesBLL.CurrentDBType. Callers set CommandType, CommandText and
 * ConnectionString and fill Parameters with provider-neutral MiberaParameter objects. Each execute
 * or fill method then builds a fresh connection and command, maps each parameter's MiberaDbType to
 * the provider's type, runs the statement and writes output values back into the same Parameters
 * collection: in every method on Oracle, but only in ExecuteNonQuery on SQL Server. On Oracle the
 * connection's ClientId is tagged with the session user and a request id from the current
 * HttpContext. Most Oracle failures are logged through GetErrorLogInformation before being
 * rethrown.
 */
using System;

using OraDB = Oracle.DataAccess.Client;
using SqlDB = System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Web;
using CoreComponents.Securities.BLL;
using System.Web.Hosting;
using OBRITIX.Framework.Common;
namespace OBRITIX.Framework.DataAccess
{
    /// <summary>
    /// Each public execute or fill method replaces the connection, command, adapter and reader
    /// fields below. Two calls running at the same time on one instance would therefore share and
    /// overwrite those objects.
    /// </summary>
    public class MiberaCommand
    {


        #region Private Attribute



        /// <summary>
        /// Copied onto the provider command on every call, so it can be changed between calls on
        /// the same instance.
        /// </summary>
        private CommandType _CommandType;
        /// <summary>
        /// Passed to the provider command unchanged; parameter names in it are bound by name on
        /// Oracle.
        /// </summary>
        private string _CommandText;
        /// <summary>
        /// Holds the provider-neutral parameters. After an Oracle call, and after a SQL Server
        /// ExecuteNonQuery, output values are written back into the entries of this same
        /// collection.
        /// </summary>
        private MiberaParameterCollection _Parameters;
        /// <summary>
        /// Assigned to a brand new connection object on every call; nothing here caches or pools
        /// the connection itself.
        /// </summary>
        private string _ConnectionString;


        #region Oracle DB Object
        /// <summary>
        /// Replaced on every Oracle call. In most methods it is wrapped in a using block, so after
        /// the call it refers to a disposed connection; catch blocks read its State to decide
        /// whether to close it.
        /// </summary>
        private OraDB.OracleConnection _conOracleConnection;
        /// <summary>
        /// Replaced on every Oracle call. Output values are read from this command's parameters
        /// after execution.
        /// </summary>
        private OraDB.OracleCommand _cmdOracleCommand;
        /// <summary>
        /// Created only by the Oracle fill methods and disposed by their using blocks.
        /// </summary>
        private OraDB.OracleDataAdapter _oracleDataAdapter;
        /// <summary>
        /// Set only by ExecuteReader and handed to the caller, who then owns it and must close it.
        /// </summary>
        private OraDB.OracleDataReader _oracleDataReader;
        #endregion

        #region SQL DB Object
        /// <summary>
        /// SQL Server objects are not wrapped in using blocks; the connection is closed explicitly
        /// after execution or in the catch block when still open.
        /// </summary>
        private SqlDB.SqlConnection _conSqlConnection;
        private SqlDB.SqlCommand _cmdSqlCommand;
        private SqlDB.SqlDataAdapter _sqlDataAdapter;
        /// <summary>
        /// Set only by ExecuteReader on SQL Server and returned to the caller, who must close it.
        /// </summary>
        private SqlDB.SqlDataReader _sqlDataReader;
        #endregion

        #endregion

        #region Public Attribute


        /// <summary>
        /// Starts with an empty collection so callers can add parameters at once without assigning
        /// Parameters first.
        /// </summary>
        public MiberaCommand()
        {
            _Parameters = new MiberaParameterCollection();
        }

       

        /// <summary>
        /// Copied to the provider command's CommandType when a method runs.
        /// </summary>
        public CommandType CommandType
        {
            get { return _CommandType; }
            set { _CommandType = value; }
        }

        public string CommandText
        {
            get { return _CommandText; }
            set { _CommandText = value; }
        }

        /// <summary>
        /// The setter replaces the whole collection; output values land in whichever collection is
        /// set when the call runs.
        /// </summary>
        public MiberaParameterCollection Parameters
        {
            get { return _Parameters; }
            set { _Parameters = value; }
        }

        public string ConnectionString
        {
            get { return _ConnectionString; }
            set { _ConnectionString = value; }
        }

        #region Private Method

        /// <summary>
        /// Translates the shared parameter type to the Oracle provider type, case by case: for
        /// example NVarChar becomes NVarchar2, Varchar2 stays Varchar2 and RefCursor becomes the
        /// Oracle RefCursor type used for cursor output parameters.
        /// </summary>
        private OraDB.OracleDbType MapToOracleDbType(MiberaDbType eskDbType)
        {
            switch (eskDbType)
            {
                case MiberaDbType.Char:
                    return OraDB.OracleDbType.Char;
                case MiberaDbType.Clob:
                    return OraDB.OracleDbType.Clob;
                case MiberaDbType.Date:
                    return OraDB.OracleDbType.Date;
                case MiberaDbType.Decimal:
                    return OraDB.OracleDbType.Decimal;
                case MiberaDbType.Int16:
                    return OraDB.OracleDbType.Int16;
                case MiberaDbType.Int32:
                    return OraDB.OracleDbType.Int32;
                case MiberaDbType.Int64:
                    return OraDB.OracleDbType.Int64;
                case MiberaDbType.NVarChar:
                    return OraDB.OracleDbType.NVarchar2;
                case MiberaDbType.RefCursor:
                    return OraDB.OracleDbType.RefCursor;
                case MiberaDbType.Varchar2:
                    return OraDB.OracleDbType.Varchar2;
                case MiberaDbType.Blob:
                    return OraDB.OracleDbType.Blob;

                // Any MiberaDbType without its own case here is sent as Char.
                default:
                    return OraDB.OracleDbType.Char;
            }
        }

        /// <summary>
        /// Translates the shared parameter type to SQL Server: Clob becomes Text, Date becomes
        /// DateTime, Int16/Int32/Int64 become SmallInt/Int/BigInt and Varchar2 becomes VarChar.
        /// </summary>
        private SqlDbType MapToSqlDbType(MiberaDbType eskDbType)
        {
            switch (eskDbType)
            {
                case MiberaDbType.Char:
                    return SqlDbType.Char;
                case MiberaDbType.Clob:
                    return SqlDbType.Text;
                case MiberaDbType.Date:
                    return SqlDbType.DateTime;
                case MiberaDbType.Decimal:
                    return SqlDbType.Decimal;
                case MiberaDbType.Int16:
                    return SqlDbType.SmallInt;
                case MiberaDbType.Int32:
                    return SqlDbType.Int;
                case MiberaDbType.Int64:
                    return SqlDbType.BigInt;
                case MiberaDbType.NVarChar:
                    return SqlDbType.NVarChar;
                // RefCursor has no SQL Server counterpart, so it leaves the switch and reaches the
                // throw below. Every SQL Server branch in this class skips RefCursor parameters
                // before calling this method.
                case MiberaDbType.RefCursor:
                    break;
                case MiberaDbType.Varchar2:
                    return SqlDbType.VarChar;
                case MiberaDbType.Blob:
                    // Blob maps to variable-length VarBinary on SQL Server, so the Size set from the
                    // parameter is an upper bound on the length sent.
                    return SqlDbType.VarBinary;
                // Any other MiberaDbType without its own case is sent as Char.
                default:
                    return SqlDbType.Char;
            }
            // Reached only through the RefCursor case, since every other case returns.
            throw new NotImplementedException("data type conversion not implemented");
        }
        #endregion

        #region Public Method

        /// <summary>
        /// Runs a statement that returns no rows and gives back the provider's affected-row count,
        /// copying output parameter values back into Parameters on the way.
        /// </summary>
        public int ExecuteNonQuery()
        {
            // The provider is chosen on each call, so one instance follows whatever database type
            // is current at the moment it runs.
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                try
                {
                    int iAffectedRows;
                    // Both objects are created new and then owned by the using blocks below, which
                    // dispose them when the method leaves, including through the return statement.
                    _conOracleConnection = new OraDB.OracleConnection();
                    _cmdOracleCommand = new OraDB.OracleCommand();
                    using (_conOracleConnection)
                    {
                        using (_cmdOracleCommand)
                        {
                            _conOracleConnection.ConnectionString = _ConnectionString;
                            _cmdOracleCommand.Connection = _conOracleConnection;
                            _cmdOracleCommand.CommandType = CommandType;
                            _cmdOracleCommand.CommandText = CommandText;
                            // With BindByName set, Oracle matches parameters to placeholders by
                            // name instead of by the order they were added. Names are uppercased
                            // both here and in the read-back loop so the lookup keys agree.
                            _cmdOracleCommand.BindByName = true;
                            // Collects the names of non-input parameters as a comma-joined list,
                            // for example "P_ID,P_MSG,". Names must not contain a comma, because
                            // the list is split on commas later.
                            string outputParameters = "";
                            foreach (MiberaParameter miberaParameter in Parameters)
                            {
                                // Parameters.Add with a name and a type returns the parameter it
                                // created, which is then filled from the shared parameter.
                                OraDB.OracleParameter oracleParameter =
                                    (OraDB.OracleParameter)_cmdOracleCommand.Parameters.Add
                                        (miberaParameter.ParameterName.ToUpper(),
                                         MapToOracleDbType(miberaParameter.dbType));
                                oracleParameter.Direction = miberaParameter.Direction;

                                oracleParameter.Value = miberaParameter.Value;
                                // Size is copied for every parameter, input and output alike.
                                oracleParameter.Size = miberaParameter.Size;
                                // Output, InputOutput and ReturnValue directions all count as
                                // output here, so each of them is read back after execution.
                                if (miberaParameter.Direction != ParameterDirection.Input)
                                {
                                    outputParameters = outputParameters + miberaParameter.ParameterName.ToUpper() + ",";
                                }
                            }

                            // The connection is opened before ClientId is assigned, so the tag is
                            // set on the open session.
                            _conOracleConnection.Open();
                            String ClientId = string.Empty;
                            // The client tag starts with the session's Username. When there is no
                            // HTTP context, no session or no Username entry, it falls back to a
                            // single space.
                            if (HttpContext.Current != null && HttpContext.Current.Session != null && HttpContext.Current.Session["Username"] != null)
                            {
                                ClientId = HttpContext.Current.Session["Username"].ToString();
                            }
                            else {
                                ClientId = " ";
                            }
                            // When the request carries a RequestId header, it is appended after
                            // "||". For a user U1 and header R7 this gives "U1||R7"; without a
                            // session user it gives " ||R7".
                            if (HttpContext.Current != null && HttpContext.Current.Request.Headers != null && HttpContext.Current.Request.Headers["RequestId"] != null)
                            {
                                ClientId = ClientId + "||" + HttpContext.Current.Request.Headers["RequestId"];
                            }


                            // The Oracle provider passes this value to the database session as its
                            // client identifier.
                            _conOracleConnection.ClientId = ClientId;

                            iAffectedRows = _cmdOracleCommand.ExecuteNonQuery();
                            // The connection is closed before the read-back; the output values
                            // stay on the command's parameter objects.
                            _conOracleConnection.Close();
                            if (!string.IsNullOrEmpty(outputParameters))
                            {
                                // Trimming the trailing comma first keeps Split from producing an
                                // empty name: "P_ID,P_MSG," becomes the two names P_ID and P_MSG.
                                string[] strParameterNames = outputParameters.Trim(',').Split(',');
                                foreach (string strParameterName in strParameterNames)
                                {
                                    // An output that came back as database NULL is stored as
                                    // DBNull.Value. Any other value is stored as its ToString
                                    // text, so numbers and dates return to the caller as strings.
                                    if (_cmdOracleCommand.Parameters[strParameterName.ToUpper()].Status ==
                                        OraDB.OracleParameterStatus.NullFetched)
                                    {
                                        Parameters[strParameterName].Value = System.DBNull.Value;
                                    }
                                    else
                                    {
                                        Parameters[strParameterName.ToUpper()].Value =
                                            _cmdOracleCommand.Parameters[strParameterName.ToUpper()].Value.ToString();
                                    }
                                }
                            }
                            // Returning here exits both using blocks, which dispose the command
                            // and the connection.
                            return iAffectedRows;

                        }
                    }
                }
                catch (Exception ex)
                {
                    // The failure is logged first, while the HTTP session used by the logger is
                    // still available.
                    GetErrorLogInformation(ex);
                    // Closing happens only when the connection got past Open and is not already
                    // closed.
                    if (_conOracleConnection != null && _conOracleConnection.State != ConnectionState.Closed)
                    {
                        _conOracleConnection.Close();
                        _cmdOracleCommand.Dispose();
                    }
                    // The caller receives a plain Exception carrying the original message and the
                    // original exception's inner exception. The caught exception's own type and
                    // stack trace are not part of it.
                    throw new Exception(ex.Message, ex.InnerException);
                }
            }
            else
            {
                // The SQL Server path sets no client tag and does not call GetErrorLogInformation
                // on failure.
                try
                {
                    int iAffectedRows;
                    _conSqlConnection = new SqlDB.SqlConnection();
                    _cmdSqlCommand = new SqlDB.SqlCommand();
                    _conSqlConnection.ConnectionString = _ConnectionString;
                    _cmdSqlCommand.Connection = _conSqlConnection;
                    _cmdSqlCommand.CommandType = CommandType;
                    _cmdSqlCommand.CommandText = CommandText;
                    string outputParameters = "";
                    foreach (MiberaParameter miberaParameter in Parameters)
                    {
                        // RefCursor parameters are left out entirely, since MapToSqlDbType has no
                        // SQL Server type for them.
                        if (miberaParameter.dbType != MiberaDbType.RefCursor)
                        {
                            SqlDB.SqlParameter SqlParameter =
                                _cmdSqlCommand.Parameters.Add(miberaParameter.ParameterName,
                                                              MapToSqlDbType(miberaParameter.dbType));
                            SqlParameter.Direction = miberaParameter.Direction;

                            SqlParameter.Value = miberaParameter.Value;
                            SqlParameter.Size = miberaParameter.Size;
                            if (miberaParameter.Direction != ParameterDirection.Input)
                            {
                                // On SQL Server names keep their original case, and that same case
                                // is used to look them up after execution.
                                outputParameters = outputParameters + miberaParameter.ParameterName + ",";
                            }
                        }
                    }
                    _conSqlConnection.Open();
                    iAffectedRows = _cmdSqlCommand.ExecuteNonQuery();
                    // Values are copied back without conversion, so they keep the provider's .NET
                    // type, and database NULL arrives as DBNull.
                    _conSqlConnection.Close();
                    if (!string.IsNullOrEmpty(outputParameters))
                    {
                        string[] strParameterNames = outputParameters.Trim(',').Split(',');
                        foreach (string strParameterName in strParameterNames)
                        {
                            Parameters[strParameterName].Value = _cmdSqlCommand.Parameters[strParameterName].Value;
                        }
                    }

                    return iAffectedRows;
                }
                catch (Exception ex)
                {
                    // Only an opened, unclosed connection is closed; the command is left for
                    // garbage collection.
                    if (_conSqlConnection != null && _conSqlConnection.State != ConnectionState.Closed)
                    {
                        _conSqlConnection.Close();
                    }
                    throw new Exception(ex.Message, ex.InnerException);
                }
            }
        }

        /// <summary>
        /// Returns an open reader over the statement's rows. The connection stays open until the
        /// caller closes that reader, so there are no using blocks here.
        /// </summary>
        public DbDataReader ExecuteReader()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                try
                {
                    // No using blocks here: disposing the connection before returning would close
                    // the reader the caller is about to use.
                    _conOracleConnection = new OraDB.OracleConnection();
                    _cmdOracleCommand = new OraDB.OracleCommand();
                    _conOracleConnection.ConnectionString = _ConnectionString;
                    _cmdOracleCommand.Connection = _conOracleConnection;
                    _cmdOracleCommand.CommandType = CommandType;
                    _cmdOracleCommand.CommandText = CommandText;
                    // Binding is by name, as in the other Oracle methods.
                    _cmdOracleCommand.BindByName = true;
                    string outputParameters = "";
                    foreach (MiberaParameter miberaParameter in Parameters)
                    {
                        OraDB.OracleParameter oracleParameter =
                            (OraDB.OracleParameter)_cmdOracleCommand.Parameters.Add
                                (miberaParameter.ParameterName.ToUpper(),
                                 MapToOracleDbType(miberaParameter.dbType));
                        oracleParameter.Direction = miberaParameter.Direction;
                        oracleParameter.Value = miberaParameter.Value;
                        oracleParameter.Size = miberaParameter.Size;
                        // Non-input parameters are collected for the read-back after the reader
                        // opens.
                        if (miberaParameter.Direction != ParameterDirection.Input)
                        {
                            outputParameters = outputParameters + miberaParameter.ParameterName.ToUpper() + ",";
                        }
                    }
                    _conOracleConnection.Open();

                    // The client tag follows the same rules as in ExecuteNonQuery: the session
                    // user or a single space, then "||" and the RequestId header when present.
                    String ClientId = string.Empty;
                    if (HttpContext.Current != null && HttpContext.Current.Session != null && HttpContext.Current.Session["Username"] != null)
                    {
                        ClientId = HttpContext.Current.Session["Username"].ToString();
                    }
                    else {
                        ClientId = " ";
                    }
                    if (HttpContext.Current != null && HttpContext.Current.Request.Headers != null && HttpContext.Current.Request.Headers["RequestId"] != null)
                    {
                        ClientId = ClientId + "||" + HttpContext.Current.Request.Headers["RequestId"];
                    }


                    _conOracleConnection.ClientId = ClientId;

                    // CommandBehavior.CloseConnection ties the connection's life to the reader:
                    // closing the reader also closes the connection.
                    _oracleDataReader = _cmdOracleCommand.ExecuteReader(CommandBehavior.CloseConnection);
                    // Output values are copied right after the reader opens, before the caller has
                    // read any row.
                    if (!string.IsNullOrEmpty(outputParameters))
                    {
                        string[] strParameterNames = outputParameters.Trim(',').Split(',');
                        foreach (string strParameterName in strParameterNames)
                        {
                            if (_cmdOracleCommand.Parameters[strParameterName.ToUpper()].Status ==
                                OraDB.OracleParameterStatus.NullFetched)
                            {
                                // As in the other Oracle methods, NULL outputs become DBNull and
                                // every other output becomes its ToString text.
                                Parameters[strParameterName.ToUpper()].Value = System.DBNull.Value;
                            }
                            else
                            {
                                Parameters[strParameterName.ToUpper()].Value =
                                    _cmdOracleCommand.Parameters[strParameterName.ToUpper()].Value.ToString();
                            }
                        }
                    }
                    // From this point the caller owns the reader and, through CloseConnection, the
                    // connection.
                    return _oracleDataReader;
                }
                catch (Exception ex)
                {
                    GetErrorLogInformation(ex);
                    // On failure the connection is closed if it was opened.
                    if (_conOracleConnection != null && _conOracleConnection.State != ConnectionState.Closed)
                    {
                        _conOracleConnection.Close();
                    }
                    // The reader is non-null here only when it was assigned before the failure, in
                    // this call or in an earlier call on the same instance.
                    if (_oracleDataReader != null)
                    {
                        _oracleDataReader.Close();
                    }
                    throw new Exception(ex.Message, ex.InnerException);
                }
            }
            else
            {
                // On SQL Server, output parameter values are not copied back into Parameters by
                // this method.
                try
                {
                    _conSqlConnection = new SqlDB.SqlConnection();
                    _cmdSqlCommand = new SqlDB.SqlCommand();

                    _conSqlConnection.ConnectionString = _ConnectionString;
                    _cmdSqlCommand.Connection = _conSqlConnection;
                    _cmdSqlCommand.CommandType = CommandType;
                    _cmdSqlCommand.CommandText = CommandText;



                    foreach (MiberaParameter miberaParameter in Parameters)
                    {
                        // RefCursor parameters are skipped as in the other SQL Server branches.
                        if (miberaParameter.dbType != MiberaDbType.RefCursor)
                        {
                            SqlDB.SqlParameter sqlParameter =
                                _cmdSqlCommand.Parameters.Add(miberaParameter.ParameterName,
                                                              MapToSqlDbType(miberaParameter.dbType));
                            sqlParameter.Direction = miberaParameter.Direction;

                            sqlParameter.Value = miberaParameter.Value;
                            sqlParameter.Size = miberaParameter.Size;
                        }
                    }
                    _conSqlConnection.Open();
                    // Closing the returned reader closes this connection, as on the Oracle path.
                    _sqlDataReader = _cmdSqlCommand.ExecuteReader(CommandBehavior.CloseConnection);
                    return _sqlDataReader;
                }
                catch (Exception ex)
                {
                    if (_conSqlConnection != null && _conSqlConnection.State != ConnectionState.Closed)
                    {
                        _conSqlConnection.Close();
                    }
                    // The reader field is closed only when one has been assigned.
                    if (_sqlDataReader != null)
                    {
                        _sqlDataReader.Close();
                    }
                    throw new Exception(ex.Message, ex.InnerException);
                }
            }
        }

        /// <summary>
        /// Returns the first column of the first row of the result, as the provider's ExecuteScalar
        /// does, and copies Oracle output parameters back into Parameters.
        /// </summary>
        public object ExecuteScalar()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                try
                {
                    _conOracleConnection = new OraDB.OracleConnection();
                    _cmdOracleCommand = new OraDB.OracleCommand();
                    // The connection and command are disposed when the using blocks exit,
                    // including through the return statement below.
                    using (_conOracleConnection)
                    {
                        using (_cmdOracleCommand)
                        {
                            _conOracleConnection.ConnectionString = _ConnectionString;
                            _cmdOracleCommand.Connection = _conOracleConnection;
                            _cmdOracleCommand.CommandType = CommandType;
                            _cmdOracleCommand.CommandText = CommandText;
                            _cmdOracleCommand.BindByName = true;
                            // Non-input names are collected as a comma-joined uppercase list,
                            // exactly as in ExecuteNonQuery.
                            string outputParameters = "";
                            foreach (MiberaParameter miberaParameter in Parameters)
                            {
                                OraDB.OracleParameter oracleParameter =
                                    (OraDB.OracleParameter)_cmdOracleCommand.Parameters.Add
                                        (miberaParameter.ParameterName.ToUpper(),
                                         MapToOracleDbType(miberaParameter.dbType));
                                oracleParameter.Direction = miberaParameter.Direction;
                                oracleParameter.Value = miberaParameter.Value;
                                oracleParameter.Size = miberaParameter.Size;
                                if (miberaParameter.Direction != ParameterDirection.Input)
                                {
                                    outputParameters = outputParameters + miberaParameter.ParameterName.ToUpper() + ",";
                                }
                            }
                            _conOracleConnection.Open();
                            // The client tag is the session user or a single space, followed by
                            // "||" and the RequestId header when one is sent.
                            String ClientId = string.Empty;
                            if (HttpContext.Current != null && HttpContext.Current.Session != null && HttpContext.Current.Session["Username"] != null)
                            {
                                ClientId = HttpContext.Current.Session["Username"].ToString();
                            }
                            else {
                                ClientId = " ";
                            }

                            if (HttpContext.Current != null && HttpContext.Current.Request.Headers != null && HttpContext.Current.Request.Headers["RequestId"] != null)
                            {
                                ClientId = ClientId + "||" + HttpContext.Current.Request.Headers["RequestId"];
                            }
                            _conOracleConnection.ClientId = ClientId;


                            // The scalar value is taken before the read-back, and the connection
                            // is closed straight after it.
                            object value = _cmdOracleCommand.ExecuteScalar();
                            _conOracleConnection.Close();
                            if (!string.IsNullOrEmpty(outputParameters))
                            {
                                string[] strParameterNames = outputParameters.Trim(',').Split(',');
                                foreach (string strParameterName in strParameterNames)
                                {
                                    // The read-back uses uppercase names throughout: NULL outputs
                                    // become DBNull and all others become strings.
                                    if (_cmdOracleCommand.Parameters[strParameterName.ToUpper()].Status ==
                                        OraDB.OracleParameterStatus.NullFetched)
                                    {
                                        Parameters[strParameterName.ToUpper()].Value = System.DBNull.Value;
                                    }
                                    else
                                    {
                                        Parameters[strParameterName.ToUpper()].Value =
                                            _cmdOracleCommand.Parameters[strParameterName.ToUpper()].Value.ToString();
                                    }
                                }
                            }
                            // Leaving through this return disposes the command and then the
                            // connection.
                            return value;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Unlike the other Oracle methods, this catch block does not call
                    // GetErrorLogInformation. It closes the connection and disposes the command
                    // and the adapter field only when the connection is still open.
                    if (_conOracleConnection != null && _conOracleConnection.State != ConnectionState.Closed)
                    {
                        _conOracleConnection.Close();
                        _cmdOracleCommand.Dispose();
                        _oracleDataAdapter.Dispose();
                    }
                    throw new Exception(ex.Message, ex.InnerException);
                }
            }
            else
            {
                // On SQL Server the scalar is returned without any output-parameter read-back.
                try
                {
                    _conSqlConnection = new SqlDB.SqlConnection();
                    _cmdSqlCommand = new SqlDB.SqlCommand();
                    _conSqlConnection.ConnectionString = _ConnectionString;
                    _cmdSqlCommand.Connection = _conSqlConnection;
                    _cmdSqlCommand.CommandType = CommandType;
                    _cmdSqlCommand.CommandText = CommandText;
                    foreach (MiberaParameter miberaParameter in Parameters)
                    {
                        if (miberaParameter.dbType != MiberaDbType.RefCursor)
                        {
                            SqlDB.SqlParameter sqlParameter =
                                _cmdSqlCommand.Parameters.Add(miberaParameter.ParameterName,
                                                              MapToSqlDbType(miberaParameter.dbType));
                            sqlParameter.Direction = miberaParameter.Direction;
                            sqlParameter.Value = miberaParameter.Value;
                            sqlParameter.Size = miberaParameter.Size;
                        }
                    }
                    _conSqlConnection.Open();
                    // The first column of the first row is taken, and the connection is closed
                    // straight after.
                    object value = _cmdSqlCommand.ExecuteScalar();
                    _conSqlConnection.Close();
                    return value;
                }
                catch (Exception ex)
                {
                    if (_conSqlConnection != null && _conSqlConnection.State != ConnectionState.Closed)
                    {
                        _conSqlConnection.Close();
                    }
                    throw new Exception(ex.Message, ex.InnerException);
                }
            }
        }

        /// <summary>
        /// Loads every result set of the command into a new DataSet through a data adapter, then
        /// copies Oracle output parameters back into Parameters.
        /// </summary>
        public DataSet FillDataSet()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                try
                {
                    _conOracleConnection = new OraDB.OracleConnection();
                    _cmdOracleCommand = new OraDB.OracleCommand();
                    _oracleDataAdapter = new OraDB.OracleDataAdapter();
                    // The connection, command and adapter are each disposed by nested using blocks
                    // when the method exits.
                    using (_conOracleConnection)
                    {
                        using (_cmdOracleCommand)
                        {
                            using (_oracleDataAdapter)
                            {
                                // The DataSet is created inside the using blocks, but it is
                                // returned to the caller and not disposed.
                                DataSet dataSet = new DataSet();
                                _conOracleConnection.ConnectionString = _ConnectionString;
                                _cmdOracleCommand.Connection = _conOracleConnection;
                                _cmdOracleCommand.CommandType = CommandType;
                                _cmdOracleCommand.CommandText = CommandText;
                                _cmdOracleCommand.BindByName = true;
                                string outputParameters = "";
                                foreach (MiberaParameter miberaParameter in Parameters)
                                {
                                    OraDB.OracleParameter oracleParameter =
                                        (OraDB.OracleParameter)_cmdOracleCommand.Parameters.Add
                                            (miberaParameter.ParameterName.ToUpper(),
                                             MapToOracleDbType(miberaParameter.dbType));
                                    oracleParameter.Direction = miberaParameter.Direction;
                                    oracleParameter.Value = miberaParameter.Value;
                                    oracleParameter.Size = miberaParameter.Size;
                                    // Without braces, this if statement applies only to the single
                                    // assignment below it, which appends the name to the output
                                    // list.
                                    if (miberaParameter.Direction != ParameterDirection.Input)

                                        outputParameters = outputParameters + miberaParameter.ParameterName.ToUpper() + ",";
                                }
                                _conOracleConnection.Open();
                                String ClientId = string.Empty;
                                // The client tag is the session user or a single space, plus "||"
                                // and the RequestId header when present.
                                if (HttpContext.Current != null && HttpContext.Current.Session != null && HttpContext.Current.Session["Username"] != null)
                                {
                                    ClientId = HttpContext.Current.Session["Username"].ToString();
                                }
                                else {
                                    ClientId = " ";
                                }
                                if (HttpContext.Current != null && HttpContext.Current.Request.Headers != null && HttpContext.Current.Request.Headers["RequestId"] != null)
                                {
                                    ClientId = ClientId + "||" + HttpContext.Current.Request.Headers["RequestId"];
                                }


                                _conOracleConnection.ClientId = ClientId;

                                // The adapter reuses the fully prepared command. Because the
                                // connection is already open, Fill leaves it open, so it is closed
                                // explicitly afterwards.
                                _oracleDataAdapter.SelectCommand = _cmdOracleCommand;
                                // Each result set becomes its own table, with default adapter
                                // names such as Table, Table1 and so on.
                                _oracleDataAdapter.Fill(dataSet);
                                _conOracleConnection.Close();
                                if (!string.IsNullOrEmpty(outputParameters))
                                {
                                    string[] strParameterNames = outputParameters.Trim(',').Split(',');
                                    foreach (string strParameterName in strParameterNames)
                                    {
                                        // Output read-back: NULL becomes DBNull and anything else
                                        // becomes its ToString text.
                                        if (_cmdOracleCommand.Parameters[strParameterName.ToUpper()].Status ==
                                            OraDB.OracleParameterStatus.NullFetched)
                                        {
                                            Parameters[strParameterName].Value = System.DBNull.Value;
                                        }
                                        else
                                        {
                                            Parameters[strParameterName.ToUpper()].Value =
                                                _cmdOracleCommand.Parameters[strParameterName.ToUpper()].Value.
                                                    ToString();
                                        }
                                    }
                                }
                                // The populated DataSet is returned as the using blocks dispose
                                // the connection, command and adapter.
                                return dataSet;

                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The failure is logged before cleanup and the rethrow.
                    GetErrorLogInformation(ex);
                    // Cleanup runs only when the connection is still open; the command and adapter
                    // are disposed together with it.
                    if (_conOracleConnection != null && _conOracleConnection.State != ConnectionState.Closed)
                    {
                        _conOracleConnection.Close();
                        _cmdOracleCommand.Dispose();
                        _oracleDataAdapter.Dispose();
                    }
                    throw new Exception(ex.Message, ex.InnerException);
                }
            }
            else
            {
                // The SQL Server fill binds every parameter except RefCursor ones and does not
                // read output values back.
                try
                {
                    _conSqlConnection = new SqlDB.SqlConnection();
                    _cmdSqlCommand = new SqlDB.SqlCommand();
                    _sqlDataAdapter = new SqlDB.SqlDataAdapter();
                    DataSet dataSet = new DataSet();
                    _conSqlConnection.ConnectionString = _ConnectionString;
                    _cmdSqlCommand.Connection = _conSqlConnection;
                    _cmdSqlCommand.CommandType = CommandType;
                    _cmdSqlCommand.CommandText = CommandText;
                    foreach (MiberaParameter miberaParameter in Parameters)
                    {
                        if (miberaParameter.dbType != MiberaDbType.RefCursor)
                        {
                            SqlDB.SqlParameter sqlParameter =
                                _cmdSqlCommand.Parameters.Add(miberaParameter.ParameterName,
                                                              MapToSqlDbType(miberaParameter.dbType));
                            sqlParameter.Direction = miberaParameter.Direction;

                            sqlParameter.Value = miberaParameter.Value;
                            sqlParameter.Size = miberaParameter.Size;
                        }
                    }
                    _conSqlConnection.Open();
                    _sqlDataAdapter.SelectCommand = _cmdSqlCommand;
                    // Fill leaves the already opened connection open, so the close on the next
                    // line is needed.
                    _sqlDataAdapter.Fill(dataSet);
                    _conSqlConnection.Close();
                    return dataSet;
                }
                catch (Exception ex)
                {
                    if (_conSqlConnection != null && _conSqlConnection.State != ConnectionState.Closed)
                    {
                        _conSqlConnection.Close();
                    }
                    throw new Exception(ex.Message, ex.InnerException);
                }
            }
        }

        /// <summary>
        /// Loads the command's first result set into a single DataTable, despite the local variable
        /// being named dataSet, and copies Oracle output parameters back into Parameters.
        /// </summary>
        public DataTable FillDataTable()
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                try
                {
                    _conOracleConnection = new OraDB.OracleConnection();
                    _cmdOracleCommand = new OraDB.OracleCommand();
                    _oracleDataAdapter = new OraDB.OracleDataAdapter();
                    using (_conOracleConnection)
                    {
                        using (_cmdOracleCommand)
                        {
                            using (_oracleDataAdapter)
                            {
                                // This holds a DataTable, not a DataSet; Fill(DataTable) loads one
                                // result set into it.
                                DataTable dataSet = new DataTable();
                                _conOracleConnection.ConnectionString = _ConnectionString;
                                _cmdOracleCommand.Connection = _conOracleConnection;
                                _cmdOracleCommand.CommandType = CommandType;
                                _cmdOracleCommand.CommandText = CommandText;
                                _cmdOracleCommand.BindByName = true;
                                string outputParameters = "";
                                foreach (MiberaParameter miberaParameter in Parameters)
                                {
                                    OraDB.OracleParameter oracleParameter =
                                        (OraDB.OracleParameter)_cmdOracleCommand.Parameters.Add
                                            (miberaParameter.ParameterName.ToUpper(),
                                             MapToOracleDbType(miberaParameter.dbType));
                                    oracleParameter.Direction = miberaParameter.Direction;
                                    oracleParameter.Value = miberaParameter.Value;
                                    oracleParameter.Size = miberaParameter.Size;
                                    // The brace-less if appends only non-input names to the
                                    // comma-joined output list.
                                    if (miberaParameter.Direction != ParameterDirection.Input)
                                        outputParameters = outputParameters + miberaParameter.ParameterName.ToUpper() + ",";
                                }
                                _conOracleConnection.Open();
                                String ClientId = string.Empty;
                                // Unlike ExecuteNonQuery, there is no single-space fallback here.
                                // With no session user the tag starts empty, so a request R7 gives
                                // "||R7", and a request without the header leaves the tag as an
                                // empty string.
                                if (HttpContext.Current != null && HttpContext.Current.Session != null && HttpContext.Current.Session["Username"] != null)
                                {
                                    ClientId = HttpContext.Current.Session["Username"].ToString();
                                }

                                if (HttpContext.Current != null && HttpContext.Current.Request.Headers != null && HttpContext.Current.Request.Headers["RequestId"] != null)
                                {
                                    // An empty RequestId header is replaced by the ASP.NET worker
                                    // request's trace Guid. An absent header adds nothing to the
                                    // tag.
                                    if (!string.IsNullOrEmpty(HttpContext.Current.Request.Headers["RequestId"]))
                                        ClientId = ClientId + "||" + HttpContext.Current.Request.Headers["RequestId"];
                                    else
                                    {
                                        // The current HttpContext is used as an IServiceProvider
                                        // to obtain the HttpWorkerRequest, whose
                                        // RequestTraceIdentifier gives the Guid.
                                        Guid requestId = ((HttpWorkerRequest)((IServiceProvider)HttpContext.Current).GetService(typeof(HttpWorkerRequest))).RequestTraceIdentifier;
                                        ClientId = ClientId + "||" + requestId.ToString();
                                    }
                                }
                                // The tag is applied to the session after Open, as in the other
                                // Oracle methods.
                                _conOracleConnection.ClientId = ClientId;
                                _oracleDataAdapter.SelectCommand = _cmdOracleCommand;
                                // The adapter loads the first result set into the table and leaves
                                // the open connection open.
                                _oracleDataAdapter.Fill(dataSet);
                                _conOracleConnection.Close();
                                if (!string.IsNullOrEmpty(outputParameters))
                                {
                                    string[] strParameterNames = outputParameters.Trim(',').Split(',');
                                    foreach (string strParameterName in strParameterNames)
                                    {
                                        // The read-back uses the uppercase names collected above:
                                        // NULL becomes DBNull, any other value becomes a string.
                                        if (_cmdOracleCommand.Parameters[strParameterName.ToUpper()].Status ==
                                            OraDB.OracleParameterStatus.NullFetched)
                                        {
                                            Parameters[strParameterName.ToUpper()].Value = System.DBNull.Value;
                                        }
                                        else
                                        {
                                            Parameters[strParameterName.ToUpper()].Value =
                                                _cmdOracleCommand.Parameters[strParameterName.ToUpper()].Value.ToString();
                                        }
                                    }
                                }
                                // The DataTable is returned to the caller as the using blocks
                                // dispose the connection, command and adapter.
                                return dataSet;

                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The failure is logged before the connection is closed and the exception is
                    // rethrown.
                    GetErrorLogInformation(ex);
                    if (_conOracleConnection != null && _conOracleConnection.State != ConnectionState.Closed)
                    {
                        _conOracleConnection.Close();
                        _cmdOracleCommand.Dispose();
                        _oracleDataAdapter.Dispose();
                    }
                    throw new Exception(ex.Message, ex.InnerException);
                }
            }
            else
            {
                // The SQL Server path fills a single DataTable, skipping RefCursor parameters,
                // with no output read-back.
                try
                {
                    _conSqlConnection = new SqlDB.SqlConnection();
                    _cmdSqlCommand = new SqlDB.SqlCommand();
                    _sqlDataAdapter = new SqlDB.SqlDataAdapter();
                    DataTable dataSet = new DataTable();
                    _conSqlConnection.ConnectionString = _ConnectionString;
                    _cmdSqlCommand.Connection = _conSqlConnection;
                    _cmdSqlCommand.CommandType = CommandType;
                    _cmdSqlCommand.CommandText = CommandText;
                    foreach (MiberaParameter miberaParameter in Parameters)
                    {
                        if (miberaParameter.dbType != MiberaDbType.RefCursor)
                        {
                            SqlDB.SqlParameter sqlParameter =
                                _cmdSqlCommand.Parameters.Add(miberaParameter.ParameterName,
                                                              MapToSqlDbType(miberaParameter.dbType));
                            sqlParameter.Direction = miberaParameter.Direction;

                            sqlParameter.Value = miberaParameter.Value;
                            sqlParameter.Size = miberaParameter.Size;
                        }
                    }
                    _conSqlConnection.Open();
                    _sqlDataAdapter.SelectCommand = _cmdSqlCommand;
                    // The first result set is loaded; the explicit Close follows because Fill
                    // leaves an opened connection open.
                    _sqlDataAdapter.Fill(dataSet);
                    _conSqlConnection.Close();
                    return dataSet;
                }
                catch (Exception ex)
                {
                    if (_conSqlConnection != null && _conSqlConnection.State != ConnectionState.Closed)
                    {
                        _conSqlConnection.Close();
                    }
                    throw new Exception(ex.Message, ex.InnerException);
                }
            }
        }

        /// <summary>
        /// Works like FillDataSet() but names the loaded tables after TableName, and builds the
        /// client tag with the same rules as FillDataTable.
        /// </summary>
        public DataSet FillDataSet(string TableName)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                try
                {
                    _conOracleConnection = new OraDB.OracleConnection();
                    _cmdOracleCommand = new OraDB.OracleCommand();
                    _oracleDataAdapter = new OraDB.OracleDataAdapter();
                    using (_conOracleConnection)
                    {
                        using (_cmdOracleCommand)
                        {
                            using (_oracleDataAdapter)
                            {
                                DataSet dataSet = new DataSet();
                                _conOracleConnection.ConnectionString = _ConnectionString;
                                _cmdOracleCommand.Connection = _conOracleConnection;
                                _cmdOracleCommand.CommandType = CommandType;
                                _cmdOracleCommand.CommandText = CommandText;
                                _cmdOracleCommand.BindByName = true;
                                string outputParameters = "";
                                foreach (MiberaParameter miberaParameter in Parameters)
                                {
                                    OraDB.OracleParameter oracleParameter =
                                        (OraDB.OracleParameter)_cmdOracleCommand.Parameters.Add
                                            (miberaParameter.ParameterName.ToUpper(),
                                             MapToOracleDbType(miberaParameter.dbType));
                                    oracleParameter.Direction = miberaParameter.Direction;
                                    oracleParameter.Value = miberaParameter.Value;
                                    oracleParameter.Size = miberaParameter.Size;
                                    // Only the single assignment below this brace-less if depends
                                    // on the direction check.
                                    if (miberaParameter.Direction != ParameterDirection.Input)

                                        outputParameters = outputParameters + miberaParameter.ParameterName.ToUpper() + ",";
                                }
                                _conOracleConnection.Open();
                                String ClientId = string.Empty;
                                // No single-space fallback: without a session user the tag starts
                                // as an empty string.
                                if (HttpContext.Current != null && HttpContext.Current.Session != null && HttpContext.Current.Session["Username"] != null)
                                {
                                    ClientId = HttpContext.Current.Session["Username"].ToString();
                                }

                                if (HttpContext.Current != null && HttpContext.Current.Request.Headers != null && HttpContext.Current.Request.Headers["RequestId"] != null)
                                {
                                    // An empty RequestId header falls back to the worker request's
                                    // trace Guid, and an absent header leaves the request part
                                    // out.
                                    if (!string.IsNullOrEmpty(HttpContext.Current.Request.Headers["RequestId"]))
                                        ClientId = ClientId + "||" + HttpContext.Current.Request.Headers["RequestId"];
                                    else
                                    {
                                        Guid requestId = ((HttpWorkerRequest)((IServiceProvider)HttpContext.Current).GetService(typeof(HttpWorkerRequest))).RequestTraceIdentifier;
                                        ClientId = ClientId + "||" + requestId.ToString();
                                    }
                                }

                                _conOracleConnection.ClientId = ClientId;


                                _oracleDataAdapter.SelectCommand = _cmdOracleCommand;
                                // The first result set becomes a table named TableName; any
                                // further ones get a number appended, as in TableName1.
                                _oracleDataAdapter.Fill(dataSet, TableName);
                                _conOracleConnection.Close();
                                if (!string.IsNullOrEmpty(outputParameters))
                                {
                                    string[] strParameterNames = outputParameters.Trim(',').Split(',');
                                    foreach (string strParameterName in strParameterNames)
                                    {
                                        // NULL outputs become DBNull and every other output
                                        // becomes its ToString text, matched by uppercase name.
                                        if (_cmdOracleCommand.Parameters[strParameterName.ToUpper()].Status ==
                                            OraDB.OracleParameterStatus.NullFetched)
                                        {
                                            Parameters[strParameterName].Value = System.DBNull.Value;
                                        }
                                        else
                                        {
                                            Parameters[strParameterName.ToUpper()].Value =
                                                _cmdOracleCommand.Parameters[strParameterName.ToUpper()].Value.
                                                    ToString();
                                        }
                                    }
                                }
                                return dataSet;

                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The failure is logged, the connection, command and adapter are cleaned up if
                    // the connection is still open, and the exception is rethrown.
                    GetErrorLogInformation(ex);
                    if (_conOracleConnection != null && _conOracleConnection.State != ConnectionState.Closed)
                    {
                        _conOracleConnection.Close();
                        _cmdOracleCommand.Dispose();
                        _oracleDataAdapter.Dispose();
                    }
                    throw new Exception(ex.Message, ex.InnerException);
                }
            }
            else
            {
                // The SQL Server path mirrors FillDataSet() except for the table name passed to
                // Fill.
                try
                {
                    _conSqlConnection = new SqlDB.SqlConnection();
                    _cmdSqlCommand = new SqlDB.SqlCommand();
                    _sqlDataAdapter = new SqlDB.SqlDataAdapter();
                    DataSet dataSet = new DataSet();
                    _conSqlConnection.ConnectionString = _ConnectionString;
                    _cmdSqlCommand.Connection = _conSqlConnection;
                    _cmdSqlCommand.CommandType = CommandType;
                    _cmdSqlCommand.CommandText = CommandText;
                    foreach (MiberaParameter miberaParameter in Parameters)
                    {
                        if (miberaParameter.dbType != MiberaDbType.RefCursor)
                        {
                            SqlDB.SqlParameter sqlParameter =
                                _cmdSqlCommand.Parameters.Add(miberaParameter.ParameterName,
                                                              MapToSqlDbType(miberaParameter.dbType));
                            sqlParameter.Direction = miberaParameter.Direction;

                            sqlParameter.Value = miberaParameter.Value;
                            sqlParameter.Size = miberaParameter.Size;
                        }
                    }
                    _conSqlConnection.Open();
                    _sqlDataAdapter.SelectCommand = _cmdSqlCommand;
                    // The tables are named after TableName; the connection that Fill leaves open
                    // is closed on the next line.
                    _sqlDataAdapter.Fill(dataSet, TableName);
                    _conSqlConnection.Close();
                    return dataSet;
                }
                catch (Exception ex)
                {
                    if (_conSqlConnection != null && _conSqlConnection.State != ConnectionState.Closed)
                    {
                        _conSqlConnection.Close();
                    }
                    throw new Exception(ex.Message, ex.InnerException);
                }
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Reads a public property by name through reflection. GetProperty returns null for an
        /// unknown name, and then the GetValue call throws NullReferenceException, as it also does
        /// when obj is null.
        /// </summary>
        public object GetPropertyValue(object obj, string propertyName)
        {
            return obj.GetType().GetProperty(propertyName).GetValue(obj, null);
        }
        /// <summary>
        /// Writes one LOGS record describing the failure, but only when the current HTTP session
        /// holds a UserSettings object; otherwise it does nothing.
        /// </summary>
        public void GetErrorLogInformation(Exception ex)
        {
            if (HttpContext.Current != null && HttpContext.Current.Session != null && HttpContext.Current.Session["UserSettings"] != null)
            {
                int ApplicationID = 0;
                int iTYPE;
                string NAME;
                string MESSAGE;
                string STACK_TRACE = "";
                string HELP_LINK;
                string HRESULT;
                string INNER_EXCEPTION = "";
                string TARGET_SITE;
                string PROCEDURE_NAME = "";
                // The machine and base-directory values are captured from the running process.
                string MACHINE_NAME = Environment.MachineName.Trim();
                string VERSION = "";
                string BASE_DIRECTORY = AppDomain.CurrentDomain.BaseDirectory.ToString().Trim();
              
                // UserSettings is read only through reflection, so it must expose User and
                // UserCompany properties, each with USERNAME or ID properties respectively.
                object objUserSettings = HttpContext.Current.Session["UserSettings"];
                if (HttpContext.Current.Session["ApplicationID"] != null)
                {
                    // The application id stays 0 when the session has no ApplicationID entry.
                    ApplicationID = Convert.ToInt32(HttpContext.Current.Session["ApplicationID"]);
                }
                // The username is looked up twice through reflection, once for the null test and
                // once for the value, and defaults to an empty string when null.
                string Username = GetPropertyValue(GetPropertyValue(objUserSettings, "User"), "USERNAME") != null ? GetPropertyValue(GetPropertyValue(objUserSettings, "User"), "USERNAME").ToString() : string.Empty;
                // The company id is kept as text here and parsed to an integer when the LOGS
                // object is built.
                string strCompanyid = GetPropertyValue(GetPropertyValue(objUserSettings, "UserCompany"), "ID") != null ? GetPropertyValue(GetPropertyValue(objUserSettings, "UserCompany"), "ID").ToString() : string.Empty;

                // VERSION stays empty unless the Version appSetting is present.
                if (System.Configuration.ConfigurationManager.AppSettings != null && System.Configuration.ConfigurationManager.AppSettings["Version"] != null)
                {
                    VERSION = System.Configuration.ConfigurationManager.AppSettings["Version"];
                }
                // The log type is the integer hash of the ExceptionType.MiberaCommand enum value.
                iTYPE = ExceptionType.MiberaCommand.GetHashCode();
                // ex.ToString() includes the exception type, message and stack trace, so NAME
                // holds the full description.
                NAME = ex.ToString();
                MESSAGE = ex.Message == null ? string.Empty : ex.Message;
                STACK_TRACE = ex.StackTrace == null ? string.Empty : ex.StackTrace;
                HELP_LINK = ex.HelpLink == null ? string.Empty : ex.HelpLink;
                // The HRESULT column is filled with the current request URL, not an error code.
                HRESULT = HttpContext.Current.Request.Url.ToString();
                string SOURCE = ex.Source != null ? ex.Source : string.Empty;
                if (ex.InnerException != null && ex.InnerException.Message != null)
                {
                    INNER_EXCEPTION = ex.InnerException.Message;
                }
                // TARGET_SITE and PROCEDURE_NAME are always written as empty strings.
                TARGET_SITE = string.Empty;

                // CRG_COM_ID uses int.Parse, so the company id text must be a whole number; an
                // empty string makes it throw FormatException.
                var logs = new LOGS
                {
                    USERNAME = Username,
                    CAM_APP_ID = ApplicationID,
                    TYPE = iTYPE,
                    CREATEION_DATE = DateTime.Now,
                    NAME = NAME,
                    MESSAGE = MESSAGE,
                    STACK_TRACE = STACK_TRACE,
                    HELP_LINK = HELP_LINK,
                    HRESULT = HRESULT,
                    INNER_EXCEPTION = INNER_EXCEPTION,
                    SOURCE = ex.Source,
                    TARGET_SITE = TARGET_SITE,
                    CRG_COM_ID = int.Parse(strCompanyid),
                    VERSION = VERSION,
                    MACHINE_NAME = MACHINE_NAME,
                    PROCEDURE_NAME = PROCEDURE_NAME,
                    BASE_DIRECTORY = BASE_DIRECTORY
                };

                // The record is persisted through LOGS.Insert, which runs inside the caller's
                // catch block.
                logs.Insert();
            }
        }
    }
}
