/*
 * Wraps Oracle stored procedures that read and maintain localized resource entries, each
 * identified by a resource object, resource name, culture name, application id and company id.
 * Every public method builds a fresh OracleConnection and OracleCommand and keeps them, with its
 * parameters, in the instance fields. It then binds the parameters by name, passes the connection
 * to JalvoTro.DAL.UtilitiesDAL.ProcessConnection and executes. Get, GetResourceSets and Load read
 * rows from a ref cursor output parameter, Search hands its open reader to the caller, and Insert,
 * Update and Delete run a non-query. Failures are rethrown as a new Exception after the connection
 * and command are closed or disposed.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Web.UI;
using System.Web;
using System.Data.Common;
using JalvoTro.DAL;
using Oracle.DataAccess.Client;
using OBRITIX.Framework.Common;

namespace Modules.DAL.DataBase
{
    /// <summary>
    /// Instance state is rebuilt on every call, so the fields only ever hold the objects of the
    /// most recent call on this instance.
    /// </summary>
    internal class RESOURCES_DAL
    {
        /// <summary>
        /// Read once, when the instance is created, from UtilitiesDAL.OracleConnectionString; every
        /// method assigns it to its new connection.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.OracleConnectionString;
        /// <summary>
        /// Replaced by a new connection at the start of each public method; each method closes and
        /// disposes it itself, except Search, which leaves that to its reader.
        /// </summary>
        private OracleConnection _conConnection = null;
        private OracleCommand _cmdCommand = null;
        /// <summary>
        /// Holds the reader of the last query; for Search it is the same object returned to the
        /// caller, so it stays open after that method returns.
        /// </summary>
        private OracleDataReader _dtrDataReader = null;
        /// <summary>
        /// The parameter fields below are reassigned by each method to the parameters it adds to
        /// its own command; nothing carries over from one call to the next.
        /// </summary>
        private OracleParameter _RefCursor;
        private OracleParameter _RESOURCE_OBJECT;
        private OracleParameter _RESOURCE_NAME;
        private OracleParameter _RESOURCE_VALUE;
        private OracleParameter _CULTURE_NAME;
        private OracleParameter _CAM_APP_ID;
        private OracleParameter _CRG_COM_ID;

        /// <summary>
        /// Donée une liste de code et valeur
        /// </summary>
        /// <param name="RESOURCE_OBJECT"></param>
        /// <param name="CULTURE_NAME"></param>
        /// <param name="CAM_APP_ID"></param>
        /// <returns></returns>
        public System.Collections.Specialized.ListDictionary Get(string RESOURCE_OBJECT, string CULTURE_NAME, Int32 CAM_APP_ID, int COM_ID)
        {
            // Maps each RESOURCE_NAME to its RESOURCE_VALUE for one resource object, culture,
            // application and company.
            ListDictionary RESOURCEDATA = new ListDictionary();

            // A new connection and command are created per call, overwriting whatever the previous
            // call left in the fields.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;

            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_RESOURCES_GET";

            // Unlike Search, null or empty strings are passed through as they are here rather than
            // turned into DBNull.
            _RESOURCE_OBJECT = _cmdCommand.Parameters.Add("P_RESOURCE_OBJECT", OracleDbType.Varchar2);

            _RESOURCE_OBJECT.Direction = ParameterDirection.Input;

            _RESOURCE_OBJECT.Value = RESOURCE_OBJECT;

            _CULTURE_NAME = _cmdCommand.Parameters.Add("P_CULTURE_NAME", OracleDbType.Varchar2);

            _CULTURE_NAME.Direction = ParameterDirection.Input;

            _CULTURE_NAME.Value = CULTURE_NAME;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);

            _CAM_APP_ID.Direction = ParameterDirection.Input;

            _CAM_APP_ID.Value = CAM_APP_ID;


            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);

            _CRG_COM_ID.Direction = ParameterDirection.Input;

            _CRG_COM_ID.Value = COM_ID;

            // The procedure returns its rows through this output ref cursor; ExecuteReader reads
            // the rows from it.
            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);

            _RefCursor.Direction = ParameterDirection.Output;

            _RefCursor.Value = null;

            try
            {
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                // ODP.NET binds by position unless BindByName is set, so this lets parameter names
                // rather than the order of the Add calls match the procedure.
                _cmdCommand.BindByName = true;
                // CloseConnection makes closing the reader also close the connection, which is why
                // the cleanup below closes the reader first.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                while (_dtrDataReader.Read())
                {
                    // GetString expects a non-null string column, so a NULL RESOURCE_NAME or
                    // RESOURCE_VALUE in a row makes it throw and ends up in the catch block.
                    string Key = _dtrDataReader.GetString(_dtrDataReader.GetOrdinal("RESOURCE_NAME"));
                    string Value = _dtrDataReader.GetString(_dtrDataReader.GetOrdinal("RESOURCE_VALUE"));
                    // ListDictionary.Add throws ArgumentException on a duplicate key, so two rows
                    // with the same RESOURCE_NAME make the whole call fail instead of keeping one
                    // value.
                    RESOURCEDATA.Add(Key, Value);
                }
            }
            
            catch (Exception ex)
            {
                // On failure the connection is closed and disposed first, then the reader if it
                // was created; the reader is null only if ExecuteReader was never reached.
                _conConnection.Close();
                _conConnection.Dispose();
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // The original exception is kept as the inner exception, so its stack trace
                // survives the rethrow.
                throw new Exception(ex.Message, ex);
            }

            finally
            {

                // Runs on both paths; on success the connection may still be open here because the
                // reader has not been closed yet.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                }
            }
            // Reached only on success; closing the reader releases the ref cursor and, through
            // CloseConnection, the connection.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
            _conConnection.Close();
            _conConnection.Dispose();

            // Empty when the cursor returned no rows.
            return RESOURCEDATA;
        }

        public OracleDataReader Search(string RESOURCE_OBJECT
                                     , string RESOURCE_NAME
                                     , string RESOURCE_VALUE
                                     , string CULTURE_NAME
                                     , Int32 CAM_APP_ID
                                     , Int32 COM_ID)
        {
            // Returns an open reader instead of a collection, so the caller owns the reader and
            // must close it; because of CloseConnection, closing it also closes the connection.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;

            _cmdCommand.CommandType = CommandType.StoredProcedure;

            _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_RESOURCES_SEARCH";

            _RESOURCE_OBJECT = _cmdCommand.Parameters.Add("P_RESOURCE_OBJECT", OracleDbType.Varchar2);

            _RESOURCE_OBJECT.Direction = ParameterDirection.Input;

            // Null or empty arguments become DBNull so the procedure receives SQL NULL for them,
            // e.g. RESOURCE_NAME "" with RESOURCE_OBJECT "Menu" passes only the object as a value.
            _RESOURCE_OBJECT.Value = string.IsNullOrEmpty(RESOURCE_OBJECT) ? (object)DBNull.Value : RESOURCE_OBJECT;

            _RESOURCE_NAME = _cmdCommand.Parameters.Add("P_RESOURCE_NAME", OracleDbType.Varchar2);

            _RESOURCE_NAME.Direction = ParameterDirection.Input;

            _RESOURCE_NAME.Value = string.IsNullOrEmpty(RESOURCE_NAME) ? (object)DBNull.Value : RESOURCE_NAME;

            _RESOURCE_VALUE = _cmdCommand.Parameters.Add("P_RESOURCE_VALUE", OracleDbType.Varchar2);

            _RESOURCE_VALUE.Direction = ParameterDirection.Input;

            _RESOURCE_VALUE.Value = string.IsNullOrEmpty(RESOURCE_VALUE) ? (object)DBNull.Value : RESOURCE_VALUE;

            _CULTURE_NAME = _cmdCommand.Parameters.Add("P_CULTURE_NAME", OracleDbType.Varchar2);

            _CULTURE_NAME.Direction = ParameterDirection.Input;

            _CULTURE_NAME.Value = string.IsNullOrEmpty(CULTURE_NAME) ? (object)DBNull.Value : CULTURE_NAME;

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);

            _CAM_APP_ID.Direction = ParameterDirection.Input;

            // The two ids are always sent as given; there is no empty case for integers, so 0 is
            // passed as 0, not NULL.
            _CAM_APP_ID.Value = CAM_APP_ID;


            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);

            _CRG_COM_ID.Direction = ParameterDirection.Input;

            _CRG_COM_ID.Value = COM_ID;

            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);

            _RefCursor.Direction = ParameterDirection.Output;

            _RefCursor.Value = null;

            try
            {
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // No rows are read here; the reader is positioned before the first row for the
                // caller.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            }

            catch (Exception ex)
            {
                // The command is disposed as well on failure; the reader can only be non-null here
                // if ExecuteReader succeeded before something else threw.
                _conConnection.Close();
                _conConnection.Dispose();
                _cmdCommand.Dispose();
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // The new exception carries only the message, not ex, so the inner exception and
                // original stack are not available to callers.
                throw new Exception(ex.Message);
            }

            // The connection stays open until the caller closes this reader.
            return _dtrDataReader;

        }
        /// <summary>
        /// Retourner la liste des objet des resources pour une
        /// application et une compagnie
        /// </summary>
        /// <returns></returns>
        public List<string> GetResourceSets(Int32 CAM_APP_ID, int COM_ID)
        {
            // Collects the resource object names defined for one application and company, in the
            // order the cursor returns them.
            List<string> objectList = new List<string>();
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            _conConnection.ConnectionString = _ConnectionString;

            _cmdCommand.Connection = _conConnection;

            _cmdCommand.CommandType = CommandType.StoredProcedure;

            // Only the two ids and the ref cursor are sent; no culture filter applies to this
            // list.
            _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS.CAM_RESOURCES_GET_RES_OBJ";

            _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);

            _CAM_APP_ID.Direction = ParameterDirection.Input;

            _CAM_APP_ID.Value = CAM_APP_ID;


            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);

            _CRG_COM_ID.Direction = ParameterDirection.Input;

            _CRG_COM_ID.Value = COM_ID;

            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);

            _RefCursor.Direction = ParameterDirection.Output;

            _RefCursor.Value = null;

            try
            {
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                while (_dtrDataReader.Read())
                {
                    // Convert.ToString turns a DBNull column into an empty string, so a NULL
                    // RESOURCE_OBJECT adds "" instead of throwing.
                    objectList.Add(Convert.ToString(_dtrDataReader["RESOURCE_OBJECT"]));
                }
                // Cleanup is inside the try, so on success the reader is closed before the
                // connection; the command itself is only disposed on the failure path.
                _dtrDataReader.Close();
                _dtrDataReader.Dispose();
                _conConnection.Close();
                _conConnection.Dispose();
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _conConnection.Dispose();
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                _cmdCommand.Dispose();
                // As in Search, only the message is kept, not the original exception.
                throw new Exception(ex.Message);
            }
            // Empty when the cursor returned no rows.
            return objectList;
        }

        /// <summary>
        /// Insérer un resource
        /// </summary>
        /// <param name="RESOURCE_OBJECT"></param>
        /// <param name="RESOURCE_NAME"></param>
        /// <param name="RESOURCE_VALUE"></param>
        /// <param name="CULTURE_NAME"></param>
        /// <param name="CAM_APP_ID"></param>
        /// <returns></returns>
        public void Insert(string RESOURCE_OBJECT, string RESOURCE_NAME, string RESOURCE_VALUE, string CULTURE_NAME, Int32 CAM_APP_ID, Int32 COM_ID)
        {
            // Connection and command are created outside the try so the catch block can still
            // reach them.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            try
            {
                // The using blocks dispose the command and connection when the block ends,
                // including when an exception is thrown inside it.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;

                        _cmdCommand.Connection = _conConnection;

                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_RESOURCES_INSERT";

                        // The write procedures live in a different package from the read ones and
                        // take NVarchar2 instead of Varchar2 for the text parameters.
                        _RESOURCE_OBJECT = _cmdCommand.Parameters.Add("P_RESOURCE_OBJECT", OracleDbType.NVarchar2);

                        _RESOURCE_OBJECT.Direction = ParameterDirection.Input;

                        _RESOURCE_OBJECT.Value = RESOURCE_OBJECT;

                        _RESOURCE_NAME = _cmdCommand.Parameters.Add("P_RESOURCE_NAME", OracleDbType.NVarchar2);

                        _RESOURCE_NAME.Direction = ParameterDirection.Input;

                        _RESOURCE_NAME.Value = RESOURCE_NAME;

                        _RESOURCE_VALUE = _cmdCommand.Parameters.Add("P_RESOURCE_VALUE", OracleDbType.NVarchar2);

                        _RESOURCE_VALUE.Direction = ParameterDirection.Input;

                        _RESOURCE_VALUE.Value = RESOURCE_VALUE;

                        _CULTURE_NAME = _cmdCommand.Parameters.Add("P_CULTURE_NAME", OracleDbType.NVarchar2);

                        _CULTURE_NAME.Direction = ParameterDirection.Input;

                        _CULTURE_NAME.Value = CULTURE_NAME;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);

                        _CAM_APP_ID.Direction = ParameterDirection.Input;

                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);

                        _CRG_COM_ID.Direction = ParameterDirection.Input;

                        _CRG_COM_ID.Value = COM_ID;

                        // Every parameter is added before ProcessConnection and execution, so the
                        // command is complete when it runs.
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // No ref cursor is bound and no result is read; any rows-affected count is
                        // discarded.
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();

                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The message is whatever LogLibrary.WriteErrorLog returns for ex, and the inner
                // exception is ex.InnerException rather than ex itself, which may be null.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        /// <summary>
        /// Charger un resource à partir de son code
        /// </summary>
        /// <param name="RESOURCE_OBJECT"></param>
        /// <param name="RESOURCE_NAME"></param>
        /// <param name="RESOURCE_VALUE"></param>
        /// <param name="CULTURE_NAME"></param>
        /// <param name="CAM_APP_ID"></param>
        public void Load(ref string RESOURCE_OBJECT, ref string RESOURCE_NAME, ref string RESOURCE_VALUE, ref string CULTURE_NAME, ref Int32 CAM_APP_ID, ref Int32 COM_ID)
        {
            // Only RESOURCE_VALUE is written back through its ref argument; the other ref
            // arguments are sent to the procedure and returned unchanged.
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

                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_RESOURCES_LOAD";

                        // RESOURCE_VALUE is not sent to the procedure here; the entry is looked up
                        // by object, name, culture, application and company.
                        _RESOURCE_OBJECT = _cmdCommand.Parameters.Add("P_RESOURCE_OBJECT", OracleDbType.NVarchar2);

                        _RESOURCE_OBJECT.Direction = ParameterDirection.Input;

                        _RESOURCE_OBJECT.Value = RESOURCE_OBJECT;

                        _RESOURCE_NAME = _cmdCommand.Parameters.Add("P_RESOURCE_NAME", OracleDbType.NVarchar2);

                        _RESOURCE_NAME.Direction = ParameterDirection.Input;

                        _RESOURCE_NAME.Value = RESOURCE_NAME;

                        _CULTURE_NAME = _cmdCommand.Parameters.Add("P_CULTURE_NAME", OracleDbType.NVarchar2);

                        _CULTURE_NAME.Direction = ParameterDirection.Input;

                        _CULTURE_NAME.Value = CULTURE_NAME;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);

                        _CAM_APP_ID.Direction = ParameterDirection.Input;

                        _CAM_APP_ID.Value = CAM_APP_ID;

                        // The cursor parameter is added before P_CRG_COM_ID; this order is
                        // harmless because binding by name ignores position.
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);

                        _RefCursor.Direction = ParameterDirection.Output;

                        _RefCursor.Value = null;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);

                        _CRG_COM_ID.Direction = ParameterDirection.Input;

                        _CRG_COM_ID.Value = COM_ID;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);


                        // Only the first row is read; if the cursor is empty, RESOURCE_VALUE keeps
                        // the value the caller passed in, so callers cannot tell "not found" from
                        // "unchanged".
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            // Convert.ToString yields an empty string when the column is NULL, so
                            // a NULL value overwrites the caller's string with "".
                            RESOURCE_VALUE = Convert.ToString(_dtrDataReader["RESOURCE_VALUE"]);
                        }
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
                // Logged and rethrown the same way as Insert, with ex.InnerException as the inner
                // exception.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Mettre à jour la valeur d'un resource
        /// </summary>
        /// <param name="RESOURCE_OBJECT"></param>
        /// <param name="RESOURCE_NAME"></param>
        /// <param name="RESOURCE_VALUE"></param>
        /// <param name="CULTURE_NAME"></param>
        /// <param name="CAM_APP_ID"></param>
        /// <param name="CRG_COM_ID"></param>
        public void Update(string RESOURCE_OBJECT, string RESOURCE_NAME, string RESOURCE_VALUE, string CULTURE_NAME, Int32 CAM_APP_ID, Int32 CRG_COM_ID)
        {
            // Same setup and disposal pattern as Insert; only the procedure name and the source of
            // the company id differ.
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

                        // All six values, including the new RESOURCE_VALUE, are sent; which row
                        // the procedure changes is decided by the procedure itself.
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_RESOURCES_UPDATE";

                        _RESOURCE_OBJECT = _cmdCommand.Parameters.Add("P_RESOURCE_OBJECT", OracleDbType.NVarchar2);

                        _RESOURCE_OBJECT.Direction = ParameterDirection.Input;

                        _RESOURCE_OBJECT.Value = RESOURCE_OBJECT;

                        _RESOURCE_NAME = _cmdCommand.Parameters.Add("P_RESOURCE_NAME", OracleDbType.NVarchar2);

                        _RESOURCE_NAME.Direction = ParameterDirection.Input;

                        _RESOURCE_NAME.Value = RESOURCE_NAME;

                        _RESOURCE_VALUE = _cmdCommand.Parameters.Add("P_RESOURCE_VALUE", OracleDbType.NVarchar2);

                        _RESOURCE_VALUE.Direction = ParameterDirection.Input;

                        _RESOURCE_VALUE.Value = RESOURCE_VALUE;

                        _CULTURE_NAME = _cmdCommand.Parameters.Add("P_CULTURE_NAME", OracleDbType.NVarchar2);

                        _CULTURE_NAME.Direction = ParameterDirection.Input;

                        _CULTURE_NAME.Value = CULTURE_NAME;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);

                        _CAM_APP_ID.Direction = ParameterDirection.Input;

                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);

                        _CRG_COM_ID.Direction = ParameterDirection.Input;

                        // The company id comes from the CRG_COM_ID argument, unlike the COM_ID
                        // argument used by the other methods.
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // Nothing is read back, so the caller gets no indication of how many rows
                        // were changed.
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();

                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Logged and rethrown the same way as Insert, with ex.InnerException as the inner
                // exception.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);

            }
        }
        /// <summary>
        /// Supprimer un resource
        /// </summary>
        /// <param name="RESOURCE_OBJECT"></param>
        /// <param name="RESOURCE_NAME"></param>
        /// <param name="CULTURE_NAME"></param>
        /// <param name="CAM_APP_ID"></param>
        /// <param name="CRG_COM_ID"></param>
        public void Delete(string RESOURCE_OBJECT, string RESOURCE_NAME, string CULTURE_NAME, Int32 CAM_APP_ID, Int32 CRG_COM_ID)
        {
            // Same setup and disposal pattern as Insert and Update, but without a value parameter.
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

                        // The entry to remove is identified by object, name, culture, application
                        // and company; no value is sent.
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_RESOURCES_DELETE";

                        _RESOURCE_OBJECT = _cmdCommand.Parameters.Add("P_RESOURCE_OBJECT", OracleDbType.NVarchar2);

                        _RESOURCE_OBJECT.Direction = ParameterDirection.Input;

                        _RESOURCE_OBJECT.Value = RESOURCE_OBJECT;

                        _RESOURCE_NAME = _cmdCommand.Parameters.Add("P_RESOURCE_NAME", OracleDbType.NVarchar2);

                        _RESOURCE_NAME.Direction = ParameterDirection.Input;

                        _RESOURCE_NAME.Value = RESOURCE_NAME;

                        _CULTURE_NAME = _cmdCommand.Parameters.Add("P_CULTURE_NAME", OracleDbType.NVarchar2);

                        _CULTURE_NAME.Direction = ParameterDirection.Input;

                        _CULTURE_NAME.Value = CULTURE_NAME;

                        _CAM_APP_ID = _cmdCommand.Parameters.Add("P_CAM_APP_ID", OracleDbType.Int32);

                        _CAM_APP_ID.Direction = ParameterDirection.Input;

                        _CAM_APP_ID.Value = CAM_APP_ID;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);

                        _CRG_COM_ID.Direction = ParameterDirection.Input;

                        _CRG_COM_ID.Value = CRG_COM_ID;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // The rows-affected count is discarded, so deleting an entry that does not
                        // exist raises no error from this code.
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();

                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Logged and rethrown the same way as Insert, with ex.InnerException as the inner
                // exception.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
    }
}
