/*
 * Wraps MySQL stored procedures that look up, read, add, change and delete links between a group
 * (or template) and a report code, mostly scoped by a company ID. Each public method builds a
 * fresh connection and command, binds typed parameters (turning a null or empty argument into
 * DBNull, with one exception noted below), passes the connection to the shared utility, and then
 * either fills a DataSet, runs a non-query, or hands back a reader. Connection, command, reader,
 * adapter and parameter objects live in instance fields that each call reassigns, so one instance
 * should serve one call at a time. Errors are rethrown as new exceptions, most after going through
 * the shared error log.
 */
using System;

//--Third party namespaces
using OBRITIX.Framework.Common;
using MySql.Data.MySqlClient;
using System.Data;

namespace Securities.DAL.DataBase
{
    /// <summary>
    /// Instances carry no configuration besides the connection string read at construction; every
    /// method sets up its own connection and command.
    /// </summary>
    public class GROUP_REPORTS_DAL_MySQL
    {
        /// <summary>
        /// Parameter handles are kept as fields but are only touched inside the method that just
        /// created them; their values are never read back except for P_ID in Insert.
        /// </summary>
        MySqlParameter _CAM_RMU_ID;        MySqlParameter _USERNAME;
        /// <summary>
        /// Replaced at the start of every call; a catch block reaches the object created by that
        /// same call.
        /// </summary>
        MySqlConnection _conConnection;
        MySqlCommand _cmdCommand;
        /// <summary>
        /// Only Load and LoadAll assign this field; the catch blocks of LoadUserReports and the
        /// five-argument LoadBySearch close whatever reader is still stored here.
        /// </summary>
        MySqlDataReader _dtrDataReader;
        MySqlDataAdapter _dataAdapter;
        MySqlParameter _RefCursor;

        /// <summary>
        /// Read once, when the instance is created, from the shared utility class; later changes to
        /// that static value do not reach an existing instance.
        /// </summary>
        string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.MySQLConnectionString;
        MySqlParameter _ID;
        MySqlParameter _CSR_GRP_ID;
        MySqlParameter _CAM_TEMPLATE_ID;
        MySqlParameter _CAM_RPT_CODE;
        MySqlParameter _CRG_COM_ID;
        MySqlParameter _CREATED_BY;

        #region Public Functions

        /// <summary>
        /// Searches group report links. Each filter that is null (or, for the report code, null or
        /// empty) is sent as DBNull. The result is a DataSet holding one table named GROUP_REPORTS.
        /// </summary>
        public System.Data.DataSet LoadBySearch(Int32? intGroupID, string strReportCode, Nullable<Int32> intReportMenuID, Nullable<Int32> CRG_COM_ID)
        {

            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                // The using blocks dispose the connection and command both on return and on
                // exception; when an exception occurs, disposal runs before the catch below is
                // entered.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        System.Data.DataSet objdsLoading = new System.Data.DataSet();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _dataAdapter = new MySqlDataAdapter();

                        // The procedure name is used as-is with CommandType.StoredProcedure, so
                        // parameter names must match the procedure's declared parameters.
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_GROUP_REPORTS_BySearch";

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // A boxed Nullable with a value becomes a boxed Int32, so for example 7 is
                        // sent as 7 and null is sent as DBNull.
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID : (object)DBNull.Value;

                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = intGroupID.HasValue ? intGroupID : (object)DBNull.Value;
                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        // Null and "" are treated the same, so a caller cannot search for an empty
                        // report code; both mean "no filter value".
                        _CAM_RPT_CODE.Value = (string.IsNullOrEmpty(strReportCode)) ? DBNull.Value : (object)strReportCode;
                        _CAM_RMU_ID = _cmdCommand.Parameters.Add("P_CAM_RMU_ID", MySqlDbType.Int32);
                        _CAM_RMU_ID.Direction = ParameterDirection.Input;
                        _CAM_RMU_ID.Value = intReportMenuID.HasValue ? intReportMenuID : (object)DBNull.Value;

                        // The shared utility is always given the connection before the adapter or
                        // command runs against it.
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // The table name is fixed, so callers find the rows under
                        // Tables["GROUP_REPORTS"] no matter which search produced them.
                        _dataAdapter.Fill(objdsLoading, "GROUP_REPORTS");
                        _conConnection.Close();
                        return objdsLoading;
                    }
                }
            }
            catch (Exception exp)
            {
                // Because the using blocks have already run, these calls act on objects that are
                // already disposed.
                _conConnection.Close();
                _cmdCommand.Dispose();
                // The message of the new exception is the string returned by WriteErrorLog. Its
                // inner exception is exp.InnerException, not exp itself, so the original exception
                // is attached only through its own inner exception.
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }
        /// <summary>
        /// This is the template overload. A call with three arguments (int?, string, int?) resolves
        /// here and not to the four-argument group search, which shares the same first three
        /// parameter types.
        /// </summary>
        public System.Data.DataSet LoadBySearch(Int32? intTemplateID, string strReportCode, Nullable<Int32> intReportMenuID)
        {

            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        System.Data.DataSet objdsLoading = new System.Data.DataSet();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _dataAdapter = new MySqlDataAdapter();

                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        // This runs the template procedure, yet the rows still land in a table
                        // named GROUP_REPORTS.
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_TEMPLATE_REPORTS_BySearch";

                        _CAM_TEMPLATE_ID = _cmdCommand.Parameters.Add("P_CAM_TEMPLATE_ID", MySqlDbType.Int32);
                        _CAM_TEMPLATE_ID.Direction = ParameterDirection.Input;
                        _CAM_TEMPLATE_ID.Value = intTemplateID.HasValue ? intTemplateID : (object)DBNull.Value;
                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = (string.IsNullOrEmpty(strReportCode)) ? DBNull.Value : (object)strReportCode;
                        _CAM_RMU_ID = _cmdCommand.Parameters.Add("P_CAM_RMU_ID", MySqlDbType.Int32);
                        _CAM_RMU_ID.Direction = ParameterDirection.Input;
                        _CAM_RMU_ID.Value = intReportMenuID.HasValue ? intReportMenuID : (object)DBNull.Value;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // The table name is the same as in the group search, so code that reads
                        // either result can stay the same.
                        _dataAdapter.Fill(objdsLoading, "GROUP_REPORTS");
                        _conConnection.Close();
                        return objdsLoading;
                    }
                }
            }
            catch (Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }
        /// <summary>
        /// This is the report-builder search. Its report-code parameter is named P_RPT_CODE rather
        /// than P_CAM_RPT_CODE, and it adds P_APP_ID, which is also sent as DBNull when it is null.
        /// </summary>
        public System.Data.DataSet LoadRPTBuilderBySearch(Int32? intGroupID, string strReportCode, Nullable<Int32> nAppID)
        {

            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        System.Data.DataSet objdsLoading = new System.Data.DataSet();
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _dataAdapter = new MySqlDataAdapter();

                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        // This procedure belongs to the builder package, not the security package,
                        // but the connection string and result table name are the same.
                        _cmdCommand.CommandText = "DBPKG_BUILDER_REPORTS_CSR_GROUP_RPT_Builder_BySearch";                        

                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = intGroupID.HasValue ? intGroupID : (object)DBNull.Value;
                        // The field _CAM_RPT_CODE is reused for a parameter that has a different
                        // name; the name given in the Parameters.Add call is the one that matters.
                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_RPT_CODE", MySqlDbType.VarChar);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = (string.IsNullOrEmpty(strReportCode)) ? DBNull.Value : (object)strReportCode;
                        var appIdParameter = _cmdCommand.Parameters.Add("P_APP_ID", MySqlDbType.Int32);
                        appIdParameter.Direction = ParameterDirection.Input;
                        appIdParameter.Value = nAppID.HasValue ? nAppID : (object)DBNull.Value;                      

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(objdsLoading, "GROUP_REPORTS");
                        _conConnection.Close();
                        return objdsLoading;
                    }
                }
            }
            catch (Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }
        /// <summary>
        /// This loads the reports visible to a user name within a company. It has no using blocks,
        /// so the connection is closed explicitly on success and closed and disposed in the catch.
        /// </summary>
        public System.Data.DataSet LoadUserReports(string strUserName, Nullable<Int32> COM_ID)
        {
            try
            {


              // The connection is created inside the try here, unlike in the using-based methods,
              // where it is created before the try.
              System.Data.DataSet objsLoadByUser = new System.Data.DataSet();
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_GetUserReports";

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                _USERNAME.Direction = ParameterDirection.Input;
                // A null or empty user name is sent as DBNull rather than as an empty string.
                _USERNAME.Value = (string.IsNullOrEmpty(strUserName)) ? DBNull.Value : (object)strUserName;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID.HasValue ? COM_ID : (object)DBNull.Value;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                _dataAdapter.SelectCommand = _cmdCommand;
                _dataAdapter.Fill(objsLoadByUser, "GROUP_REPORTS");

                _conConnection.Close();

                return objsLoadByUser;
            }
            catch (System.Exception exp)
            {
                // Unlike the using-based methods, the catch is the only place this connection is
                // disposed; on success it is closed but not disposed.
                _conConnection.Close();
               
                _conConnection.Dispose();
                // This method never opens a reader, so any reader closed here comes from an
                // earlier Load or LoadAll call on this instance.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // The rethrow keeps only the message text. No error log entry is written and no
                // inner exception is attached.
                throw new System.Exception(exp.Message);
            }
        }
        /// <summary>
        /// This search combines user, application, report code, company and group filters. Report
        /// code, user, company and group follow the null-to-DBNull rule.
        /// </summary>
        public System.Data.DataSet LoadBySearch(string USERNAME, Nullable<Int32> CAM_APP_ID, string CAM_RPT_CODE, Nullable<Int32> CRG_COM_ID, Nullable<Int32> intGroupID)
        {
            try
            {

                System.Data.DataSet objdsLoading = new System.Data.DataSet();
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _dataAdapter = new MySqlDataAdapter();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_GROUP_REPORTS_SEARCH";
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = (string.IsNullOrEmpty(USERNAME)) ? DBNull.Value : (object)USERNAME;
                _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar);
                _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                _CAM_RPT_CODE.Value = (string.IsNullOrEmpty(CAM_RPT_CODE)) ? DBNull.Value : (object)CAM_RPT_CODE;

                var appIdParameter = _cmdCommand.Parameters.Add("P_CAM_APP_ID", MySqlDbType.Int32);
                appIdParameter.Direction = ParameterDirection.Input;
                // The application ID is handled differently: null is sent as 0, not DBNull, so the
                // procedure receives 0 when no application is given.
                appIdParameter.Value = CAM_APP_ID.HasValue ? CAM_APP_ID.Value : 0;               
                

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID : (object)DBNull.Value;

                _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                _CSR_GRP_ID.Direction = ParameterDirection.Input;
                _CSR_GRP_ID.Value = intGroupID.HasValue ? intGroupID : (object)DBNull.Value;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);

                _dataAdapter.SelectCommand = _cmdCommand;
                _dataAdapter.Fill(objdsLoading, "GROUP_REPORTS");

                _conConnection.Close();

                return objdsLoading;
            }
            catch (System.Exception exp)
            {
                _conConnection.Close();
                _conConnection.Dispose();
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // The catch behaves the same as in LoadUserReports, so a failure here is not
                // logged through WriteErrorLog.
                throw new System.Exception(exp.Message);
            }
          
        }
        /// <summary>
        /// This deletes one link by its ID through a non-query. The method returns nothing and does
        /// not report how many rows were affected.
        /// </summary>
        public void Delete(int ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_GROUP_REPORTS_Delete";


                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        // ID is a non-nullable int, so a value is always sent; an ID with no
                        // matching row gives no error from this code.
                        _ID.Value = ID;


                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        // ExecuteNonQuery needs an open connection, so this step depends on the
                        // connection state left by ProcessConnection.
                        _cmdCommand.ExecuteNonQuery();

                        _conConnection.Close();
                    }
                }
            }
            catch (Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }
        /// <summary>
        /// This inserts a link and returns the ID reported by the procedure through the P_ID
        /// parameter. It has no using blocks; the connection is closed on success and in the catch.
        /// </summary>
        public Int32 Insert(int ID, int CSR_GRP_ID, string CAM_RPT_CODE, Nullable<Int32> CRG_COM_ID, string CREATED_BY)
        {
            try
            {

                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_GROUP_REPORTS_INSERT";


                _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                // InputOutput sends the caller's ID and lets the procedure write back the stored
                // ID, which is read after execution.
                _ID.Direction = ParameterDirection.InputOutput;
                _ID.Value = ID;


                _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                _CSR_GRP_ID.Direction = ParameterDirection.Input;
                _CSR_GRP_ID.Value = CSR_GRP_ID;

                _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar);
                _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                // Unlike the search methods, a null or empty report code is passed through without
                // being mapped to DBNull; the same holds for CREATED_BY.
                _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID : (object)DBNull.Value;

                _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarChar);
                _CREATED_BY.Direction = ParameterDirection.Input;
                _CREATED_BY.Value = CREATED_BY;



                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.ExecuteNonQuery();
                // The value goes through ToString before conversion. For example, a returned 42
                // becomes "42" and then 42. If the procedure leaves DBNull, ToString gives "",
                // Convert.ToInt32 throws, and the catch wraps that error.
                int _ID_ = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());

                _conConnection.Close();

                return _ID_;
            }
            catch (Exception exp)
            {
                // This catch does not dispose the command, unlike the other catch blocks.
                _conConnection.Close();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }
        /// <summary>
        /// This loads one link by ID into the ref arguments. Only the first row is read, and when
        /// there are no rows every ref argument keeps the value the caller passed in.
        /// </summary>
        public void Load(ref int ID, ref int CSR_GRP_ID, ref string CAM_RPT_CODE, ref Nullable<Int32> CRG_COM_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_GROUP_REPORTS_Load";

                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        // CloseConnection ties the connection's lifetime to the reader, so closing
                        // the reader below also closes the connection.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        // HasRows is checked before Read, so an empty result skips all assignments
                        // instead of reading a missing row.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            CSR_GRP_ID = Convert.ToInt32(_dtrDataReader["CSR_GRP_ID"]);
                            CAM_RPT_CODE = Convert.ToString(_dtrDataReader["CAM_RPT_CODE"]);
                            // A DBNull company ID becomes an empty Nullable; any other value is
                            // converted to an int, for example 3 becomes 3.
                            CRG_COM_ID = (_dtrDataReader["CRG_COM_ID"] == System.DBNull.Value) ? new Nullable<Int32>() : Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                        }
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();

                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }
        /// <summary>
        /// This returns an open reader over all links for one company. The reader holds the
        /// connection through CloseConnection, so the caller must close or dispose it to release
        /// the connection.
        /// </summary>
        public MySqlDataReader LoadAll(Int32 COM_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_GROUP_REPORTS_Load_All";


                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                // The reader is stored in the shared field as well as returned, so a later failure
                // in LoadUserReports or the five-argument LoadBySearch on the same instance will
                // close it.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception exp)
            {
                // Cleanup runs only when the connection reached the Open state; otherwise the
                // connection and command are left as they are.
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

                // The message and the original's inner exception are kept, but nothing is written
                // through WriteErrorLog.
                throw new Exception(exp.Message, exp.InnerException);
            }
        }
        /// <summary>
        /// This overwrites the group, report code and company of the link with the given ID. Only
        /// the company ID is nullable and mapped to DBNull; the report code is passed as given.
        /// </summary>
        public void Update(int ID, int CSR_GRP_ID, string CAM_RPT_CODE, Nullable<Int32> CRG_COM_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();

            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_GROUP_REPORTS_Update";


                        _ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;


                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = CSR_GRP_ID;

                        _CAM_RPT_CODE = _cmdCommand.Parameters.Add("P_CAM_RPT_CODE", MySqlDbType.VarChar);
                        _CAM_RPT_CODE.Direction = ParameterDirection.Input;
                        _CAM_RPT_CODE.Value = CAM_RPT_CODE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // A null company ID is sent as DBNull, so the procedure receives an
                        // explicit null rather than a missing parameter.
                        _CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID : (object)DBNull.Value;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.ExecuteNonQuery();

                        _conConnection.Close();
                    }
                }
            }
            catch (Exception exp)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(OBRITIX.Framework.Common.LogLibrary.WriteErrorLog(exp), exp.InnerException);
            }
        }
        #endregion

    }
}
