/*
 * Runs Oracle SELECT queries and returns the rows as a DataSet. Each overload builds a new
 * connection, command and adapter into the instance fields, opens the connection through
 * UtilitiesDAL.ProcessConnection (which also tags it with the session user), fills the DataSet and
 * closes the connection. The two keyword overloads return at most 50 rows whose text column starts
 * with the keyword, sorted by that text column.
 */
using System;
using System.Data;
using Oracle.DataAccess.Client;
using JalvoTro.DAL;

namespace JalvoTro.DAL.DataBase
{

    internal class AJAX_DAL
    {
        private Oracle.DataAccess.Client.OracleConnection _conConnection;
        private Oracle.DataAccess.Client.OracleCommand _cmdCommand;
        private Oracle.DataAccess.Client.OracleDataAdapter _dataAdapter;
        /// <summary>
        /// Read once when the instance is created, so an instance keeps the connection string that
        /// was current in its session at that time.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.OracleConnectionString;

        public DataSet LoadAll(string table, string textField, string valueField, string keyword)
        {
            DataSet data = new DataSet();
            _conConnection = new Oracle.DataAccess.Client.OracleConnection();
            _cmdCommand = new Oracle.DataAccess.Client.OracleCommand();
            _dataAdapter = new Oracle.DataAccess.Client.OracleDataAdapter();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.Text;
            // Matching is case-insensitive because both sides are upper-cased, and the appended %
            // makes it a prefix match. The keyword is trimmed and its single quotes are doubled so
            // it stays one SQL literal, e.g. " o'b " becomes like upper('o''b%'). "order by 2"
            // sorts on textField, and ROWNUM is applied outside that sort, so the 50 rows kept are
            // the first 50 in sorted order.
            _cmdCommand.CommandText = "select * from (select " + valueField + "," + textField + " from " + table + " where upper(" + textField + ") like upper('" + keyword.Trim().Replace("'","''") + "%') order by 2) where ROWNUM <= 50";
            UtilitiesDAL.ProcessConnection(_conConnection);
            _dataAdapter.SelectCommand = _cmdCommand;
            // The filled DataTable is named after the table argument, so callers can look it up by
            // that name.
            _dataAdapter.Fill(data, table);
            _conConnection.Close();
            return data;
        }

        public DataSet LoadAll(string table, string textField, string valueField, string keyword, string filter)
        {
            DataSet data = new DataSet();
            _conConnection = new Oracle.DataAccess.Client.OracleConnection();
            _cmdCommand = new Oracle.DataAccess.Client.OracleCommand();
            _dataAdapter = new Oracle.DataAccess.Client.OracleDataAdapter();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.Text;
            // The filter text is placed between the keyword match and the ORDER BY exactly as
            // given, so it must be a complete boolean SQL condition such as "ACTIVE = 1".
            _cmdCommand.CommandText = "select * from (select " + valueField + "," + textField + " from " + table + " where upper(" + textField + ") like upper('" + keyword.Trim().Replace("'", "''") + "%') and " + filter + " order by 2) where ROWNUM <= 50";
            UtilitiesDAL.ProcessConnection(_conConnection);
            _dataAdapter.SelectCommand = _cmdCommand;
            _dataAdapter.Fill(data, table);
            _conConnection.Close();
            return data;
        }

        public DataSet LoadAll(string sqlQuery)
        {

            DataSet data = new DataSet();
            _conConnection = new Oracle.DataAccess.Client.OracleConnection();
            _cmdCommand = new Oracle.DataAccess.Client.OracleCommand();
            _dataAdapter = new Oracle.DataAccess.Client.OracleDataAdapter();
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.Text;
            // The query text is run exactly as passed, with no row limit or added ordering.
            _cmdCommand.CommandText = sqlQuery;
            UtilitiesDAL.ProcessConnection(_conConnection);
            _dataAdapter.SelectCommand = _cmdCommand;
            // With no table name given, the adapter uses its default table names ("Table",
            // "Table1", ...) for each result set.
            _dataAdapter.Fill(data);
            _conConnection.Close();
            return data;

        }

        
    }
}
