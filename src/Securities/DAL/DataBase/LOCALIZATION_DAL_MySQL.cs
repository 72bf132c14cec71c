/*
 * Fetches the application list into an in-memory DataTable. Load_APP runs a parameterless stored
 * procedure through a data adapter, closes the connection once the table is filled, and returns a
 * table detached from the database. Errors are rethrown as a new Exception carrying only the
 * message and inner exception, with no logging.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;


namespace Securities.DAL.DataBase
{
    public class LOCALIZATION_DAL_MySQL
    {

        #region variables
        
        private MySqlConnection _conConnection;
        private MySqlCommand _cmdCommand;
        private MySqlDataReader _dtrDataReader;
        private MySqlDataAdapter _dataAdapter;

        private MySqlParameter _CRG_COM_ID;
        private MySqlParameter _CAM_APP_ID;

        #endregion variables

        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.MySQLConnectionString;

        public DataTable Load_APP()
        {
            try
            {
                DataTable DT = new DataTable();
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;

                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_MODULES_BUSINESS_CAM_APPLICATIONS_LOAD_ALL";

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _dataAdapter.SelectCommand = _cmdCommand;
                // Fill reads every row into DT before it returns, so closing the connection right
                // after loses nothing. An empty result gives a table with no rows.
                _dataAdapter.Fill(DT);
                _conConnection.Close();
                return DT;
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                throw new Exception(ex.Message, ex.InnerException);
            }
        }
    }
}
