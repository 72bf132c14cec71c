/*
 * Reads template rows from a stored procedure into a list of TestClass objects. The connection and
 * command are created once per instance and reused by every LoadAll call. The connection string is
 * set and the connection opened only when it is not already open, and closing the reader in
 * finally closes the connection again, so the next call reopens it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;

namespace Securities.DAL.DataBase
{
    public class MiberaCommandTest_DAL_MySQL
    {
        private MySqlDataReader _dtrDataReader;
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.MySQLConnectionString;

       private MySqlConnection _conConnection = new MySqlConnection();
        private MySqlCommand _cmdCommand = new MySqlCommand();


       

        public List<CoreComponents.Securities.DAL.TestClass> LoadAll()
        {
            List<CoreComponents.Securities.DAL.TestClass> TestClasss = new List<CoreComponents.Securities.DAL.TestClass>();
            CoreComponents.Securities.DAL.TestClass TestClass = new CoreComponents.Securities.DAL.TestClass();
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_CORE_MODULES_TEMPLATE_LOAD_ALL";
            // The connection is given its connection string and opened here when it is not already
            // open. CloseConnection makes closing the
            // reader close the connection as well.
            if (_conConnection.State != ConnectionState.Open)
            {
                _conConnection.ConnectionString = _ConnectionString;
                _conConnection.Open();
            }
            // Opening the connection and executing the command happen outside the try, so their
            // exceptions reach the caller unwrapped and skip the cleanup below.
            _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
            try
            {
                // When there are no rows, HasRows is false and an empty list is returned.
                if (_dtrDataReader.HasRows)
                {
                    while (_dtrDataReader.Read())
                    {
                        TestClass = new CoreComponents.Securities.DAL.TestClass();
                        TestClass.ID = Convert.ToInt32(_dtrDataReader["ID"]);
                        TestClass.Name = _dtrDataReader["NAME"].ToString();
                        // A SQL NULL arrives as DBNull, not null, and its ToString is empty, so
                        // NAME2 and DESCRIPTION give an empty string either way. The integer
                        // columns, by contrast, throw on NULL through Convert.ToInt32 and land in
                        // the catch.
                        TestClass.Name2 = _dtrDataReader["NAME2"] != null ? _dtrDataReader["NAME2"].ToString() : string.Empty;
                        TestClass.Description = _dtrDataReader["DESCRIPTION"] != null ? _dtrDataReader["DESCRIPTION"].ToString() : string.Empty;
                        TestClass.Status = Convert.ToInt32(_dtrDataReader["STATUS"]);
                        TestClass.BusnsinessUnit = Convert.ToInt32(_dtrDataReader["BUSINESS_UNIT"]);
                        TestClass.Code = _dtrDataReader["CODE"].ToString();
                        TestClass.CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                        TestClass.Version = _dtrDataReader["VERSION"].ToString();
                        TestClasss.Add(TestClass);
                    }
                }
            }
            catch (Exception ex)
            {
                // On a mapping failure, the connection and command are closed and disposed first
                // and the reader second. Finally closes the reader again before the rethrown
                // exception, which keeps only the message and inner exception, leaves the method.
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

                throw new Exception(ex.Message, ex.InnerException);
            }
            finally
            {
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
            }

            return TestClasss;
        }
       
    }
}
