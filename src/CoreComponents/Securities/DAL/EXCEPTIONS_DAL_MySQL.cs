/*
 * Holds private MySQL connection, command, reader, adapter and parameter fields, plus a connection
 * string taken from UtilitiesDAL.OracleConnectionString; the class declares nothing else.
 */
using MySql.Data.MySqlClient;
using JalvoTro.DAL;


namespace CoreComponents.Securities.DAL
{
    public class EXCEPTIONS_DAL_MySQL
    {
        private MySqlConnection _conConnection;
        private MySqlCommand _cmdCommand;
        private MySqlDataReader _dtrDataReader;
        private MySqlDataAdapter _dataAdapter;
        private MySqlParameter _RefCursor;
        private string _ConnectionString = UtilitiesDAL.OracleConnectionString;

    }
}
