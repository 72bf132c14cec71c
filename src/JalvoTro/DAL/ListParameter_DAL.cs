/*
 * Runs a query on a caller-supplied Oracle connection string and hands back an open data reader.
 * The connection is opened through UtilitiesDAL.ProcessConnection, and because the reader is
 * created with CommandBehavior.CloseConnection, closing the reader also closes the connection, so
 * the caller owns the reader and must close it.
 */
using System;
using System.Data;
using Oracle.DataAccess.Client;

namespace JalvoTro.DAL
{

    public class ListParameter_DAL
    {
        private Oracle.DataAccess.Client.OracleConnection _conConnection;
        private Oracle.DataAccess.Client.OracleCommand _cmdCommand;
        private Oracle.DataAccess.Client.OracleDataReader _dtrDataReader;
        private Oracle.DataAccess.Client.OracleDataAdapter _dataAdapter;
        private Oracle.DataAccess.Client.OracleParameter _RefCursor;
        private Oracle.DataAccess.Client.OracleParameter _ID;
        private Oracle.DataAccess.Client.OracleParameter _NAME;
        #region Operations

        public Oracle.DataAccess.Client.OracleDataReader ExecuteCommand(string QUERY, string ConnectionString)
        {
            try
            {
                _conConnection = new Oracle.DataAccess.Client.OracleConnection();
                _cmdCommand = new Oracle.DataAccess.Client.OracleCommand();
                _conConnection.ConnectionString = ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.Text;
                _cmdCommand.CommandText = QUERY;
                UtilitiesDAL.ProcessConnection(_conConnection);
                // No using block or Close here: the connection has to stay open for as long as the
                // returned reader is read.
                _dtrDataReader = (Oracle.DataAccess.Client.OracleDataReader)_cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // Cleanup runs only when the connection got as far as opening.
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
                // The new exception keeps the original message and the original's InnerException,
                // not the caught exception itself.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        #endregion
    }
}
