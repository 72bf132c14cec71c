/*
 * Stores and reads rows that link a template id to a report code, through Oracle stored procedures
 * in the DBPKG_CORE_MODULES package. Insert, Update, Delete and Load each build a fresh connection
 * and command in the shared instance fields, bind their arguments, run the procedure and close the
 * connection. On failure they log the exception through LogLibrary and throw a new one carrying
 * the logged text. LoadAll instead hands back an open data reader, whose closing also closes the
 * connection. Because connection, command and parameters live in fields, an instance holds only
 * the objects of its latest call.
 */
using System;
using Oracle.DataAccess.Client;
using System.Data;
using System.Data.OleDb;
using JalvoTro.DAL;

namespace CoreComponents.Modules.DAL
{
    internal class TEMPLATE_REPORTS_DAL
    {
        /// <summary>
        /// Read once, when the instance is created, from UtilitiesDAL.
        /// </summary>
        string _ConnectionString = UtilitiesDAL.OracleConnectionString;
        /// <summary>
        /// Reassigned at the start of each call; the catch blocks reach the current call's
        /// connection and command through these fields.
        /// </summary>
        OracleConnection _conConnection;
        OracleCommand _cmdCommand;
        OracleDataReader _dtrDataReader;
        OracleDataAdapter _dataAdapter;
        OracleParameter _RefCursor;
        OracleParameter _ID;
        OracleParameter _CAM_TEMPLATE_ID;
        OracleParameter _CAM_RPT_CODE;
        OracleParameter _CRG_COM_ID;


        public int Insert(int ID, int CAM_TEMPLATE_ID, string CAM_RPT_CODE)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {

                // Both using blocks dispose the connection and command when the method leaves,
                // including through the return inside them.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_TEMPLATE_REPORTS_INSERT";
                        // P_ID is an output parameter: whatever the procedure writes into it is
                        // read back after execution and returned, so the ID argument does not
                        // decide the result.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = ID;
                        _CAM_TEMPLATE_ID = _cmdCommand.Parameters.Add("P_CAM_TEMPLATE_ID", OracleDbType.Int32);
                        _CAM_TEMPLATE_ID.Direction = ParameterDirection.Input;
                        _CAM_TEMPLATE_ID.Value = CAM_TEMPLATE_ID;
                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;
                        // Called only after the connection string and all parameters are set, just
                        // before execution.
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();

                        // The output value is turned into text and then parsed, so a non-numeric
                        // value returned by the procedure throws here and goes through the catch
                        // below.
                        int functionReturnValue =
                            Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        _conConnection.Close();
                        return functionReturnValue;
                    }
                }
            }
            catch (Exception x)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The new exception's message is the text WriteErrorLog returns for x, and its
                // inner exception is x's own inner exception, not x itself.
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(x), x.InnerException);
            }
        }




        /// <summary>
        /// Sends the id as input P_ID and returns nothing; errors follow the same log-and-rethrow
        /// path as Insert.
        /// </summary>
        public void Delete(int ID)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_TEMPLATE_REPORTS_DELETE";
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception x)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(x), x.InnerException);
            }
        }




        /// <summary>
        /// The three ref arguments are overwritten from the first returned row; when the cursor is
        /// empty all three keep the values the caller passed in.
        /// </summary>
        public void Load(ref int ID, ref int CAM_TEMPLATE_ID, ref string CAM_RPT_CODE)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_TEMPLATE_REPORTS_LOAD";
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        // Rows come back through the P_REF_CURSOR output parameter, which the
                        // reader then walks.
                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        // CloseConnection makes closing the reader close the connection as well.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        if (_dtrDataReader.HasRows)
                        {
                            // Only the first row is read; further rows are ignored.
                            _dtrDataReader.Read();
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            CAM_TEMPLATE_ID = Convert.ToInt32(_dtrDataReader["CAM_TEMPLATE_ID"]);
                            CAM_RPT_CODE = Convert.ToString(_dtrDataReader["CAM_RPT_CODE"]);
                        }
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception x)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(x), x.InnerException);
            }
        }



        /// <summary>
        /// COM_ID is passed as P_CRG_COM_ID. The caller owns the returned reader and must close it;
        /// the connection stays open until then, and closing the reader closes it because of
        /// CommandBehavior.CloseConnection.
        /// </summary>
        public OracleDataReader LoadAll(int COM_ID)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _dataAdapter = new OracleDataAdapter();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_TEMPLATE_REPORTS_LOAD_ALL";
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                UtilitiesDAL.ProcessConnection(_conConnection);
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception x)
            {
                // Cleanup runs only for parts still open. Unlike the other methods, this path
                // rethrows with the original message and does not write to the error log.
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
                throw new Exception(x.Message, x.InnerException);
            }

        }


        /// <summary>
        /// Binds the same three values as Insert, but P_ID is an input here that selects the row
        /// whose template id and report code are replaced.
        /// </summary>
        public void Update(int ID, int CAM_TEMPLATE_ID, string CAM_RPT_CODE)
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
                        _cmdCommand.CommandText = "DBPKG_CORE_MODULES.CAM_TEMPLATE_REPORTS_UPDATE";
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        _CAM_TEMPLATE_ID = _cmdCommand.Parameters.Add("P_CAM_TEMPLATE_ID", OracleDbType.Int32);
                        _CAM_TEMPLATE_ID.Direction = ParameterDirection.Input;
                        _CAM_TEMPLATE_ID.Value = CAM_TEMPLATE_ID;
                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", OracleDbType.Varchar2);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception x)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(global::OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(x), x.InnerException);
            }
        }



    }
}
