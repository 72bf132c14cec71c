/*
 * Exposes the area stored procedures of two Oracle PL/SQL packages through one data-access class:
 * insert, load one row by key or by ID, load all rows or rows for a city, update by key or by ID,
 * and delete. Every method follows the same path: create a fresh connection and a stored-procedure
 * command, add named parameters, pass the connection to ProcessConnection, turn on name binding,
 * then execute. Single-row loads copy the first row of a returned ref cursor into the caller's ref
 * arguments. The list loads return an open reader instead. The connection, command, reader and
 * parameter objects are instance fields, and each call overwrites them.
 */
using System;
using System.Data;
using Oracle.DataAccess;
using Oracle.DataAccess.Client;

namespace Organizations.DAL.DataBase
{
    /// <summary>
    /// Each public method builds its own connection and command. The private fields only carry
    /// those objects between a method's try block and its catch block, so one instance should run
    /// one call at a time.
    /// </summary>
    internal class AREAS_DAL
    {
        #region Private Vars
        /// <summary>
        /// Read once, when the instance is constructed. Every connection this instance creates
        /// later uses this same string, even if the shared property changes afterwards.
        /// </summary>
        string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.OracleConnectionString;

        /// <summary>
        /// Replaced at the start of each method. In Insert, Load, Update, UpdateByID and Delete it
        /// is also the target of a using block, so it is disposed when that block ends.
        /// </summary>
        OracleConnection _conConnection;
        OracleCommand _cmdCommand;
        /// <summary>
        /// Holds the reader from the most recent query. The list methods hand this same object to
        /// the caller, and a later call on this instance replaces the field.
        /// </summary>
        OracleDataReader _dtrDataReader;
        OracleDataAdapter _dataAdapter;
        /// <summary>
        /// Output ref-cursor parameter that every query procedure fills. ExecuteReader reads the
        /// result set through it.
        /// </summary>
        OracleParameter _RefCursor;

        /// <summary>
        /// The fields from here down are set again on every call, one per named procedure argument.
        /// They keep no value from one call to the next.
        /// </summary>
        OracleParameter _CODE;
        OracleParameter _CRG_CNT_CODE;
        OracleParameter _CRG_CTY_CODE;
        OracleParameter _NAME;
        OracleParameter _NAME2;
        OracleParameter _ID;
        /// <summary>
        /// Output-only. Delete is the only method that binds it, and it reads the procedure's
        /// message back from it.
        /// </summary>
        OracleParameter _ERR_MSG;

        #endregion

        #region Public Methods
        /// <summary>
        /// Inserts an area and returns the value the procedure writes to P_CODE. The CODE argument
        /// is not sent, because P_CODE is bound as output only. The ID out value is read from P_ID.
        /// </summary>
        public int Insert(int CODE, string CRG_CNT_CODE, int CRG_CTY_CODE, string NAME, string NAME2, out int? ID)
        {
            // Both objects are created before the try block so the catch block can still reach
            // them. The using blocks below dispose them on both normal and exceptional exit.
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
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_AREAS_INSERT";

                        // P_CODE and P_ID are bound as output only. The 0 assigned to each is a
                        // placeholder, and the procedure's values replace it.
                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Int32);
                        _CODE.Direction = ParameterDirection.Output;
                        _CODE.Value = 0;

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = 0;

                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", OracleDbType.Varchar2);
                        _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                        _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", OracleDbType.Int32);
                        _CRG_CTY_CODE.Direction = ParameterDirection.Input;
                        _CRG_CTY_CODE.Value = CRG_CTY_CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        // A null NAME2 is sent as a database NULL, because a null parameter value
                        // is not the same as DBNull.Value. A non-null string, even an empty one,
                        // is sent as given.
                        _NAME2.Value = NAME2 ?? (object)DBNull.Value;

                        // The connection goes to the shared helper only after its connection
                        // string is set and all parameters are bound. Execution happens on that
                        // same connection afterwards.
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        // With name binding, each parameter is matched to the procedure argument
                        // of the same name. The order of the Add calls above therefore does not
                        // have to follow the procedure's argument order.
                        _cmdCommand.BindByName = true;

                        _cmdCommand.ExecuteNonQuery();

                        // Each output value is turned into a string and then parsed. For example,
                        // a P_CODE that comes back as 57 becomes "57" and then the int 57, which
                        // Insert returns.
                        int sequenceCol = Convert.ToInt32(_cmdCommand.Parameters["P_CODE"].Value.ToString());
                        ID = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());

                        _conConnection.Close();

                        return sequenceCol;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception from binding, executing or parsing arrives here. The connection is
                // closed and the command disposed before rethrowing.
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The new exception's message is whatever WriteErrorLog returns for the caught
                // exception. Its inner exception is the caught exception's own InnerException, not
                // the caught exception itself.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }
        /// <summary>
        /// Fetches one area by CODE, CRG_CNT_CODE and CRG_CTY_CODE through a ref cursor and writes
        /// the row's columns back into all six ref arguments. If the cursor returns no row, every
        /// argument keeps the value the caller passed in.
        /// </summary>
        public void Load(ref int CODE, ref string CRG_CNT_CODE, ref int CRG_CTY_CODE, ref string NAME, ref string NAME2, ref int? ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_AREAS_Load";

                        // The key values are bound here as Varchar2 even though CODE and
                        // CRG_CTY_CODE are ints. The typed Update and Delete methods bind them as
                        // Int32.
                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Varchar2);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", OracleDbType.Varchar2);
                        _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                        _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", OracleDbType.Varchar2);
                        _CRG_CTY_CODE.Direction = ParameterDirection.Input;
                        _CRG_CTY_CODE.Value = CRG_CTY_CODE;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;

                        // Opening the reader with CloseConnection means closing the reader also
                        // closes the connection underneath it.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                        // Only the first row is read. Any further rows the procedure returns are
                        // ignored.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            // Convert.ToInt32 on a DBNull column throws InvalidCastException, so
                            // CODE and CRG_CTY_CODE are expected to be non-null in the result.
                            CODE = Convert.ToInt32(_dtrDataReader["CODE"]);
                            CRG_CNT_CODE = Convert.ToString(_dtrDataReader["CRG_CNT_CODE"]);
                            CRG_CTY_CODE = Convert.ToInt32(_dtrDataReader["CRG_CTY_CODE"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            // A NULL NAME2 comes back as an empty string, not null. This is the
                            // reverse of Insert and Update, which send a null NAME2 as NULL. For
                            // example, an area saved with a null NAME2 loads with NAME2 equal to
                            // "".
                            NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                            // ID keeps the database NULL as a C# null, unlike NAME2.
                            if (_dtrDataReader["ID"] != DBNull.Value)
                            {
                                ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            }
                            else
                            {
                                ID = null;
                            }
                        }
                        // The reader is closed before the connection. Because of CloseConnection,
                        // that close already shuts the connection, so the explicit Close that
                        // follows finds it closed.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();

                        _conConnection.Close();
                        _conConnection.Dispose();
                    }

                }

            }
            catch (Exception ex)
            {
                // Same cleanup and logged rethrow as Insert. This also covers a failure while
                // reading a column.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }

        }
        /// <summary>
        /// Loads one row by ID, filling the same ref arguments as Load. The value bound to P_ID
        /// comes from the ID argument. The connection is not in a using
        /// block, so release relies on the explicit Close and Dispose calls.
        /// </summary>
        public void LoadByID(ref int CODE, ref string CRG_CNT_CODE, ref int CRG_CTY_CODE, ref string NAME, ref string NAME2, ref int? ID)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_AREAS_LOAD_BY_ID";

                // The lookup key comes only from the ID argument. It is bound as Varchar2, while
                // UpdateByID binds P_ID as Int32.
                _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Varchar2);
                _ID.Direction = ParameterDirection.Input;
                // The nullable ID is assigned as is. A null ID therefore reaches the parameter as
                // a plain null, not DBNull.Value.
                _ID.Value = ID;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                _cmdCommand.BindByName = true;

                // As in Load, closing the reader also closes the connection. The column mapping
                // below matches Load's, including NAME2 becoming "" and a NULL ID becoming null.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                if (_dtrDataReader.HasRows)
                {
                    _dtrDataReader.Read();
                    CODE = Convert.ToInt32(_dtrDataReader["CODE"]);
                    CRG_CNT_CODE = Convert.ToString(_dtrDataReader["CRG_CNT_CODE"]);
                    CRG_CTY_CODE = Convert.ToInt32(_dtrDataReader["CRG_CTY_CODE"]);
                    NAME = Convert.ToString(_dtrDataReader["NAME"]);
                    NAME2 = _dtrDataReader["NAME2"] != DBNull.Value ? (string)_dtrDataReader["NAME2"] : "";
                    if (_dtrDataReader["ID"] != DBNull.Value)
                    {
                        ID = Convert.ToInt32(_dtrDataReader["ID"]);
                    }
                    else
                    {
                        ID = null;
                    }
                }
                // Nothing here is inside a using block, so on success these calls are the only
                // release of the reader and the connection.
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();

                _conConnection.Close();
                _conConnection.Dispose();
            }
            catch (Exception ex)
            {
                // Unlike the other methods, this path skips WriteErrorLog and keeps only the
                // original message. The inner exception is dropped and the command is not
                // disposed.
                _conConnection.Close();
                throw new Exception(ex.Message);
            }

        }
        /// <summary>
        /// Returns the open reader over every area row. The connection stays open until the caller
        /// closes the reader, and closing it also closes the connection because of CloseConnection.
        /// </summary>
        public OracleDataReader LoadAll()
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_AREAS_Load_All";

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                _cmdCommand.BindByName = true;

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception e)
            {
                // The connection and command are disposed only when the connection is still open
                // at the time of failure. If the failure happened before the connection opened,
                // neither is disposed here.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }


                // The reader field may already hold a reader when an exception occurs, so it is
                // closed before rethrowing.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }

                // The rethrow keeps the message and the inner exception of the caught exception,
                // and it calls no log method.
                throw new Exception(e.Message, e.InnerException);
            }
        }
        /// <summary>
        /// Updates the area identified by CODE, CRG_CNT_CODE and CRG_CTY_CODE. The key columns are
        /// sent as input only, so nothing is read back.
        /// </summary>
        public void Update(int CODE, string CRG_CNT_CODE, int CRG_CTY_CODE, string NAME, string NAME2)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_AREAS_Update";

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Int32);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", OracleDbType.Varchar2);
                        _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                        _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", OracleDbType.Int32);
                        _CRG_CTY_CODE.Direction = ParameterDirection.Input;
                        _CRG_CTY_CODE.Value = CRG_CTY_CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        // As in Insert, a null NAME2 is stored as NULL, while an empty string is
                        // sent unchanged.
                        _NAME2.Value = NAME2 ?? (object)DBNull.Value;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;

                        // The return value of ExecuteNonQuery is discarded. An update that matches
                        // no row completes without any signal to the caller.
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
        /// <summary>
        /// Updates the area selected by ID and sends CODE, CRG_CNT_CODE and CRG_CTY_CODE as
        /// ordinary inputs. The key columns are data here, not the lookup key.
        /// </summary>
        public void UpdateByID(int CODE, string CRG_CNT_CODE, int CRG_CTY_CODE, string NAME, string NAME2, int? ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_AREAS_UPDATE_BY_ID";

                        // P_ID is added first, but because BindByName is set below, its position
                        // among the parameters makes no difference.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        // If ID is null, a plain null is assigned rather than DBNull.Value.
                        _ID.Value = ID;
                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Int32);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", OracleDbType.Varchar2);
                        _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                        _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", OracleDbType.Int32);
                        _CRG_CTY_CODE.Direction = ParameterDirection.Input;
                        _CRG_CTY_CODE.Value = CRG_CTY_CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.Varchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.Varchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        _NAME2.Value = NAME2 ?? (object)DBNull.Value;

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
        /// <summary>
        /// Returns an open reader over the areas matching both a city code and a country code. The
        /// procedure lives in the business package, not the core one. The caller must close the
        /// reader, which also closes the connection.
        /// </summary>
        public OracleDataReader LoadByCityCodeANDCountryCode(int iCityID, string strCountryCode)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.CRG_AREAS_LOAD_By_CITIES";

                // The int city ID is bound to P_CRG_CTY_CODE and the string country code to
                // P_CRG_CNT_CODE. The method's argument order is the reverse of Delete's.
                _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", OracleDbType.Int32);
                _CRG_CTY_CODE.Direction = ParameterDirection.Input;
                _CRG_CTY_CODE.Value = iCityID;

                _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", OracleDbType.Varchar2);
                _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                _CRG_CNT_CODE.Value = strCountryCode;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                _cmdCommand.BindByName = true;

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception e)
            {
                // The failure cleanup matches LoadAll: the connection and command are disposed
                // only if the connection is still open, then any held reader is closed.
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

                throw new Exception(e.Message, e.InnerException);
            }
        }
        /// <summary>
        /// Runs the delete procedure for the given key and returns the text it writes to P_ERR_MSG.
        /// Deciding whether that text means success or refusal is left to the caller.
        /// </summary>
        public string Delete(int CODE, string CRG_CNT_CODE, int CRG_CTY_CODE)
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
                        _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.CRG_AREAS_Delete";

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.Int32);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", OracleDbType.Varchar2);
                        _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                        _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", OracleDbType.Int32);
                        _CRG_CTY_CODE.Direction = ParameterDirection.Input;
                        _CRG_CTY_CODE.Value = CRG_CTY_CODE;

                        // P_ERR_MSG is bound as a Char output with Size 200, which reserves a
                        // 200-character buffer for the procedure's message.
                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERR_MSG", OracleDbType.Char);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                        _cmdCommand.BindByName = true;

                        _cmdCommand.ExecuteNonQuery();

                        // The message is read after execution and before the connection is closed,
                        // because output parameter values are filled in only by the call.
                        string result = _cmdCommand.Parameters["P_ERR_MSG"].Value.ToString();

                        _conConnection.Close();

                        // The using blocks still dispose the command and the connection after this
                        // return.
                        return result;
                    }
                }
            }
            catch (Exception e)
            {
                // A failure during the call produces a logged exception, as in Insert. No message
                // text is returned on this path.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(e), e.InnerException);
            }
        }
        /// <summary>
        /// Same as LoadByCityCodeANDCountryCode but filtered on the city code alone, using a
        /// separate business-package procedure.
        /// </summary>
        public OracleDataReader LoadByCityCode(int iCityID)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;

                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.CRG_AREAS_LOAD_BY_CITY";

                _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", OracleDbType.Int32);
                _CRG_CTY_CODE.Direction = ParameterDirection.Input;
                _CRG_CTY_CODE.Value = iCityID;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                _cmdCommand.BindByName = true;

                // The returned reader owns the open connection until the caller closes it.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception e)
            {
                // A failure before or during ExecuteReader triggers the same conditional cleanup
                // as LoadAll, followed by a rethrow that keeps the message and inner exception.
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

                throw new Exception(e.Message, e.InnerException);
            }
        }
        #endregion
    }
}
