/*
 * Runs the stored procedure DBPKG_CORE_MODULES.TEMPLATE_LOAD_ALL through MiberaCommand and maps
 * each row of its output cursor to a TestClass object, returning them as a list. TestClass is a
 * plain property bag whose properties mirror the cursor's columns. The command and reader live in
 * fields, so LoadAll builds a new command on every call and closes the reader before it returns or
 * rethrows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Oracle.DataAccess.Client;
using OBRITIX.Framework.Common;
using OBRITIX.Framework.DataAccess;
using JalvoTro.DAL;

namespace CoreComponents.Securities.DAL
{
    /// <summary>
    /// Holds one row of the template cursor; LoadAll fills every property from the column of the
    /// same name, except BusnsinessUnit, which comes from BUSINESS_UNIT.
    /// </summary>
    public class TestClass
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Name2 { get; set; }
        public string Description { get; set; }
        public int BusnsinessUnit { get; set; }
        public string Code { get; set; }
        public int Status { get; set; }
        public int CRG_COM_ID { get; set; }
        public string Version { get; set; }

    }
    /// <summary>
    /// Reads template rows through MiberaCommand, which is given only a connection string.
    /// _conConnection is never opened in the code shown here.
    /// </summary>
    public class MiberaCommandTest_DAL
    {
        #region Fields

        /// <summary>
        /// Read once when the instance is created, then copied onto each new command in LoadAll.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.OracleConnectionString;

        private OracleConnection _conConnection = new OracleConnection();

        /// <summary>
        /// LoadAll replaces this command instance on each call, so its parameters start empty
        /// every time.
        /// </summary>
        private MiberaCommand _cmdCommand = new MiberaCommand();
        /// <summary>
        /// Shared by the read loop and by the cleanup in catch and finally, so the reader is closed
        /// on both the success and the failure path.
        /// </summary>
        private System.Data.Common.DbDataReader _dtrDataReader;
        #endregion

        #region LoadAll
        public List<TestClass> LoadAll()
        {
            List<TestClass> lsTmp = new List<TestClass>();
            TestClass Tmp = new TestClass();
            _cmdCommand = new MiberaCommand();
            _cmdCommand.ConnectionString = _ConnectionString;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_CORE_MODULES.TEMPLATE_LOAD_ALL";

            _cmdCommand.Parameters.Add("P_REF_CURSOR", MiberaDbType.RefCursor);
            // Count - 1 selects the parameter just added and marks the ref cursor as output, so
            // the procedure's rows come back through the reader.
            _cmdCommand.Parameters[_cmdCommand.Parameters.Count - 1].Direction = ParameterDirection.Output;
            _cmdCommand.Parameters[_cmdCommand.Parameters.Count - 1].Value = null;

            // This runs before the try block, so an error while executing skips the cleanup below
            // and reaches the caller unchanged.
            _dtrDataReader = _cmdCommand.ExecuteReader();

            try
            {
                if (_dtrDataReader.HasRows)
                {
                    while (_dtrDataReader.Read())
                    {
                        // A new object for each row keeps the list entries separate; reusing Tmp
                        // would leave every entry pointing at the last row read.
                        Tmp = new TestClass();
                        Tmp.ID = Convert.ToInt32(_dtrDataReader["ID"]);
                        Tmp.Name = _dtrDataReader["NAME"].ToString();
                        // A database null arrives as DBNull, not null, so this branch still calls
                        // ToString, which gives an empty string.
                        Tmp.Name2 = _dtrDataReader["NAME2"] != null ? _dtrDataReader["NAME2"].ToString() : string.Empty;
                        Tmp.Description = _dtrDataReader["DESCRIPTION"] != null ? _dtrDataReader["DESCRIPTION"].ToString() : string.Empty;
                        Tmp.Status = Convert.ToInt32(_dtrDataReader["STATUS"]);
                        Tmp.BusnsinessUnit = Convert.ToInt32(_dtrDataReader["BUSINESS_UNIT"]);
                        Tmp.Code = _dtrDataReader["CODE"].ToString();
                        Tmp.CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                        Tmp.Version = _dtrDataReader["VERSION"].ToString();
                        lsTmp.Add(Tmp);
                    }
                }
            }
            catch (Exception ex)
            {
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                }
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // The new exception keeps the message, and its inner exception is the caught
                // exception's inner exception, not the caught exception itself.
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
            return lsTmp;
        }
        #endregion


    }
}
