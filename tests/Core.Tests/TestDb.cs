using MySql.Data.MySqlClient;

namespace Core.Tests
{
    /// <summary>Plain SQL against the tests' database, for the rows no call of the library writes or reads.</summary>
    internal static class TestDb
    {
        /// <summary>Runs the text with its values bound as @p0, @p1, ...; returns the first column of the first row.</summary>
        internal static object Sql(string sql, params object[] values)
        {
            using (MySqlConnection connection = new MySqlConnection(JalvoTro.DAL.UtilitiesDAL.MySQLConnectionString))
            {
                MySqlCommand command = new MySqlCommand(sql, connection);
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                connection.Open();
                return command.ExecuteScalar();
            }
        }
    }
}
