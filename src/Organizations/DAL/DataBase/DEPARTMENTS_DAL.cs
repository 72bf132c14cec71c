/*
 * Wraps Oracle stored procedures in a package that load, insert, update and delete department
 * rows. Each method builds a fresh connection and stored-procedure command in the shared instance
 * fields, binds named parameters, and runs the call. The load methods hand back a reader that is
 * still open. Load fills ref arguments from one row. Insert, Update and Delete read an
 * error-message output parameter after the call. Because every call replaces the shared fields,
 * calls on one instance must not overlap.
 */
using System;
using System.Linq;
using Oracle.DataAccess.Client;
using System.Data;
using OBRITIX.Framework.Common;

namespace Organizations.DAL.DataBase
{
    /// <summary>
    /// Holds one connection, one command and one reader at a time in fields. Each public method
    /// reassigns them, so after a call they refer only to that call's objects.
    /// </summary>
    internal class DEPARTMENTS_DAL
    {
        /// <summary>
        /// Read once per instance from JalvoTro.DAL.UtilitiesDAL.OracleConnectionString, and copied
        /// onto every new connection this class creates.
        /// </summary>
        private string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.OracleConnectionString;
        /// <summary>
        /// Output parameter for the procedure's error text. Insert and Update throw when it holds a
        /// message, and Delete returns it to the caller.
        /// </summary>
        private OracleParameter _ERR_MSG;
        private OracleParameter _ERR_CODE;
        /// <summary>
        /// Replaced by a new OracleConnection at the start of every method. The catch blocks close
        /// this field, so it always points at the current call's connection.
        /// </summary>
        private OracleConnection _conConnection;
        private OracleCommand _cmdCommand;
        /// <summary>
        /// Set by the reader-returning methods and by Load. It is not cleared between calls, so it
        /// can still refer to an earlier call's reader.
        /// </summary>
        private OracleDataReader _dtrDataReader;
        /// <summary>
        /// Output parameter of type RefCursor. ExecuteReader turns the cursor the procedure opens
        /// into the rows of the returned reader.
        /// </summary>
        private OracleParameter _RefCursor;
        private OracleParameter _ID;
        private OracleParameter _CODE;
        private OracleParameter _NAME;
        private OracleParameter _NAME2;
        private OracleParameter _ADDRESS;
        private OracleParameter _ADDRESS2;
        private OracleParameter _PHONE;
        private OracleParameter _FAX;
        private OracleParameter _MOBILE;
        private OracleParameter _EMAIL;
        private OracleParameter _CONTACT_PERSON;
        private OracleParameter _CRG_DPT_ID;
        private OracleParameter _CRG_CNT_CODE;
        private OracleParameter _CRG_CTY_CODE;
        private OracleParameter _CRG_ARA_CODE;
        private OracleParameter _CRG_COM_ID;
        private OracleParameter _CRG_BRN_ID;
        private OracleParameter _DEPT_TYPE;

        /// <summary>
        /// Loads Departments regarding to portal user.
        /// </summary>
        /// <param name="CRG_BRN_ID">Branch id</param>
        /// <param name="CRG_COM_ID">Company id</param>
        public OracleDataReader LoadDepartments(int CRG_BRN_ID, int CRG_COM_ID)
        {
            // The whole setup sits inside the try, so a failure while building parameters also
            // reaches the cleanup and rethrow below.
            try
            {
                // Fresh objects per call: the previous call's connection is not reused, and the
                // caller's open reader still holds its own connection.
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                // Names a packaged stored procedure. CommandType.StoredProcedure makes the driver
                // call it by name instead of parsing SQL text.
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.DBP_LOAD_DEPARTMENTS";


                // Company and branch ids are bound as Decimal, which matches Oracle NUMBER. The
                // int values widen without loss.
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Decimal);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;

                _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", OracleDbType.Decimal);
                _CRG_BRN_ID.Direction = ParameterDirection.Input;
                _CRG_BRN_ID.Value = CRG_BRN_ID;

                // The cursor parameter is Output and starts null. The procedure fills it, and
                // ExecuteReader reads from it.
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                // The connection goes through this shared helper before execution. No Open call
                // appears in this class, so the command relies on the connection being usable once
                // the helper returns.
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                // Binding by name matches each parameter to the procedure argument with the same
                // name, so the order of the Add calls does not matter. LoadAll, for example, adds
                // the cursor before the company id.
                _cmdCommand.BindByName = true;

                // CommandBehavior.CloseConnection ties the connection's life to the reader. The
                // caller owns the returned reader and must close or dispose it, and that closes
                // the connection too.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                // The connection is closed and disposed only if it reached the Open state. The
                // command is disposed in the same branch, so a failure before opening leaves it
                // for the garbage collector.
                if (_conConnection.State == ConnectionState.Open)
                {
                    _conConnection.Close();
                    _conConnection.Dispose();
                    _cmdCommand.Dispose();
                }

                // Closes whatever reader the field still holds before the exception leaves the
                // method.
                if (_dtrDataReader != null)
                {
                    _dtrDataReader.Close();
                    _dtrDataReader.Dispose();
                }
                // Rethrows as a plain Exception with the original message and the original's inner
                // exception. The caller loses the original exception type and stack, and keeps
                // only the text and the nested cause.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }


        /// <summary>
        /// Loads parent Departments regarding to portal user.
        /// </summary>
        /// <param name="CRG_BRN_ID">Branch id</param>
        /// <param name="CRG_COM_ID">Company id</param>
        /// <param name="CRG_DPT_ID">Department id</param>
        public OracleDataReader LoadParentDepartment(int CRG_BRN_ID, int CRG_COM_ID, int? CRG_DPT_ID)
        {
            // Same flow as LoadDepartments, with an extra optional department id passed to a
            // different procedure.
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                // Uses the _OVER procedure with company, branch and an optional department id. The
                // rows come back through the same P_REF_CURSOR output.
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.DBP_LOAD_DEPARTMENTS_OVER";


                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Decimal);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;

                _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", OracleDbType.Decimal);
                _CRG_BRN_ID.Direction = ParameterDirection.Input;
                _CRG_BRN_ID.Value = CRG_BRN_ID;

                // The department id goes into the _CRG_DPT_ID field but is bound under the name
                // P_ID. With BindByName it is the name string, not the field, that matches the
                // procedure argument.
                _CRG_DPT_ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Decimal);
                _CRG_DPT_ID.Direction = ParameterDirection.Input;
                // A null id is sent as DBNull.Value, which Oracle receives as SQL NULL. For
                // example, CRG_DPT_ID = 7 sends 7, and no value sends NULL. The object cast lets
                // both branches share one type.
                _CRG_DPT_ID.Value = CRG_DPT_ID!=null? CRG_DPT_ID.Value:(object)DBNull.Value;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;

                // As in LoadDepartments, the returned reader keeps the connection open until the
                // caller closes it.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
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
        }


        /// <summary>
        /// Loads root Departments regarding to portal user.
        /// </summary>
        /// <param name="nBranchID">Branch id from portal user</param>
        /// <param name="CRG_COM_ID">Company id</param>
        public OracleDataReader LoadRootDepartments(int nBranchID, int CRG_COM_ID)
        {
            // Takes the branch id as nBranchID but binds it to P_CRG_BRN_ID exactly as the other
            // loaders do.
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                // Calls the root-level loader. Only company and branch are passed, so which rows
                // count as root is decided inside the procedure.
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.CRG_DEPARTMENTS_LOAD_ROOT";


                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Decimal);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;

                _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", OracleDbType.Decimal);
                _CRG_BRN_ID.Direction = ParameterDirection.Input;
                _CRG_BRN_ID.Value = nBranchID;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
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

        }

        /// <summary>
        /// Loads child Departments regarding to portal user.
        /// </summary>  
        /// <param name="nParentID">Parent ID</param>
        /// <param name="nBranchID">Branch id from portal user</param>
        /// <param name="CRG_COM_ID">Company id</param>
        public OracleDataReader LoadChildDepartments(int? nParentID, int nBranchID, int CRG_COM_ID)
        {
            // Loads rows under a given parent. The parent id is optional, and company and branch
            // narrow the result.
            try
            {

                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.CRG_DEPARTMENTS_LOAD_CHILDS";

                // P_ID carries the parent id here. In LoadParentDepartment, the same argument name
                // carries the department id.
                _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Decimal);
                _ID.Direction = ParameterDirection.Input;
                // The nullable int is assigned directly. With no value, the boxed result is a null
                // reference, not the DBNull.Value that LoadParentDepartment sends for the same
                // case.
                _ID.Value = nParentID;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Decimal);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = CRG_COM_ID;

                _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", OracleDbType.Decimal);
                _CRG_BRN_ID.Direction = ParameterDirection.Input;
                _CRG_BRN_ID.Value = nBranchID;


                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;

                // The reader is returned open, so the connection stays open until the caller
                // closes the reader.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
            {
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

        }

        /// <summary>
        /// Loads all Departments of the given company.
        /// </summary>        
        /// <param name="CRG_COM_ID">Company id</param>
        public IDataReader LoadDepartmentsByCompany(int CRG_COM_ID)
        {
            // Unlike the other loaders, the command and parameters are built before the try. An
            // exception during setup therefore propagates unchanged, without the cleanup and
            // rewrap below.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.CRG_DEPARTMENT_LOAD_BY_COM";

            // Company id is the only filter, so the result is every department row the procedure
            // returns for that company.
            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Decimal);
            _CRG_COM_ID.Direction = ParameterDirection.Input;
            _CRG_COM_ID.Value = CRG_COM_ID;

            _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
            _RefCursor.Direction = ParameterDirection.Output;
            _RefCursor.Value = null;

            // Only opening the connection and executing sit inside the try, so only those steps
            // get the cleanup and rethrow.
            try
            {
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
                if (_conConnection.State == System.Data.ConnectionState.Open)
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
                // The rethrow here matches the other loaders: the message and inner exception are
                // kept, and the type and stack trace are not.
                throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Loads Departments regarding to parent Department ID.
        /// </summary>  
        /// <param name="CRG_DPT_ID">Parent ID</param>
        public OracleDataReader LoadDepartmentsByParentID(int? CRG_DPT_ID)
        {
            // Returns the rows the procedure selects for one department id. The return type
            // exposes Oracle-specific reader members to the caller.
            try
            {

                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                // The DBP_ procedure is keyed by the department id passed as P_CRG_DPT_ID.
                _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.DBP_DEPARTMENTS_LOAD_BY_DPT_ID";

                _CRG_DPT_ID = _cmdCommand.Parameters.Add("P_CRG_DPT_ID", OracleDbType.Decimal);
                _CRG_DPT_ID.Direction = ParameterDirection.Input;
                // A null id is boxed to a null reference, as in LoadChildDepartments, not
                // converted to DBNull.Value.
                _CRG_DPT_ID.Value = CRG_DPT_ID;


                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;

                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);

                return _dtrDataReader;
            }
            catch (Exception ex)
            {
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

        }

        /// <summary>
        /// Deletes the Department with given id.
        /// </summary>
        /// <param name="ID">Identity of the Department</param>
        public string Delete(int ID)
        {
            // Delete reports failure in two ways: errors raised by the driver become exceptions,
            // and errors the procedure reports come back as the returned string.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            try
            {
                // The using blocks dispose the command and then the connection when control leaves
                // them, on both the return path and the exception path.
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_ORGANIZATIONS_BUSINESS.CRG_DEPARTMENTS_Delete";


                        // Output strings need a Size so the driver can allocate a buffer. Both
                        // error outputs are capped at 200 characters.
                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NVarchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NVarchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Decimal);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        // ExecuteNonQuery runs the delete procedure. No rows are read back, only
                        // the output parameters.
                        _cmdCommand.ExecuteNonQuery();

                        // The message text is returned as is. When the procedure leaves it unset,
                        // the result is whatever ToString gives for the null value, so callers
                        // must compare the text to tell success from failure.
                        String errorMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        // Closed before returning, and disposed again by the enclosing using
                        // blocks.
                        _conConnection.Close();

                        return errorMessage;
                    }
                }
            }
            catch (Exception ex)
            {
                // Closes the connection and disposes the command on failure. The using blocks
                // above have already disposed them if the exception came from inside.
                _conConnection.Close();
                _cmdCommand.Dispose();

                // The message of the rethrown exception is the string returned by
                // LogLibrary.WriteErrorLog for the caught exception. The inner exception comes
                // from the original.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

        /// <summary>
        /// Inserts a new Department record.
        /// </summary>        
        public int  Insert(string CODE, string NAME, string NAME2, string ADDRESS, string ADDRESS2, string PHONE, string FAX, string MOBILE, string EMAIL, string CONTACT_PERSON, int? CRG_DPT_ID, string CRG_CNT_CODE, int CRG_CTY_CODE, int CRG_ARA_CODE, int CRG_COM_ID, int CRG_BRN_ID,int DEPT_TYPE)
        {
            // Inserts one department and returns its new id. It throws when the procedure reports
            // an error message.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            // Filled from P_ERROR_MSG after execution. A value that is neither null nor the text
            // "null" is treated as a failure.
            string strErrorMessage = null;
            int NewID;
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        // Insert, Load, LoadAll and Update call the DBPKG_CORE_ORGANIZATIONS
                        // package. The other methods call DBPKG_ORGANIZATIONS_BUSINESS.
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_DEPARTMENTS_INSERT";


                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NVarchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NVarchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        // P_ID is an Output here, because the procedure supplies the new id. In
                        // Update and Load it is an Input.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Decimal);
                        _ID.Direction = ParameterDirection.Output;
                        _ID.Value = null;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.NVarchar2);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.NVarchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.NVarchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        // Optional text fields such as NAME2, ADDRESS2, FAX, MOBILE, EMAIL and
                        // CONTACT_PERSON map null to DBNull.Value so the column receives SQL NULL.
                        _NAME2.Value = NAME2 == (null) ? System.DBNull.Value : (object)NAME2;

                        _ADDRESS = _cmdCommand.Parameters.Add("P_ADDRESS", OracleDbType.NVarchar2);
                        _ADDRESS.Direction = ParameterDirection.Input;
                        // CODE, NAME, ADDRESS, PHONE and CRG_CNT_CODE are assigned without the
                        // DBNull mapping applied to the optional fields.
                        _ADDRESS.Value = ADDRESS;

                        _ADDRESS2 = _cmdCommand.Parameters.Add("P_ADDRESS2", OracleDbType.NVarchar2);
                        _ADDRESS2.Direction = ParameterDirection.Input;
                        _ADDRESS2.Value = ADDRESS2 == (null) ? System.DBNull.Value : (object)ADDRESS2;

                        _PHONE = _cmdCommand.Parameters.Add("P_PHONE", OracleDbType.NVarchar2);
                        _PHONE.Direction = ParameterDirection.Input;
                        _PHONE.Value = PHONE;

                        _FAX = _cmdCommand.Parameters.Add("P_FAX", OracleDbType.NVarchar2);
                        _FAX.Direction = ParameterDirection.Input;
                        _FAX.Value = FAX == (null) ? System.DBNull.Value : (object)FAX;

                        _MOBILE = _cmdCommand.Parameters.Add("P_MOBILE", OracleDbType.NVarchar2);
                        _MOBILE.Direction = ParameterDirection.Input;
                        _MOBILE.Value = MOBILE == (null) ? System.DBNull.Value : (object)MOBILE;

                        _EMAIL = _cmdCommand.Parameters.Add("P_EMAIL", OracleDbType.NVarchar2);
                        _EMAIL.Direction = ParameterDirection.Input;
                        _EMAIL.Value = EMAIL == (null) ? System.DBNull.Value : (object)EMAIL;

                        _CONTACT_PERSON = _cmdCommand.Parameters.Add("P_CONTACT_PERSON", OracleDbType.NVarchar2);
                        _CONTACT_PERSON.Direction = ParameterDirection.Input;
                        _CONTACT_PERSON.Value = CONTACT_PERSON == (null) ? System.DBNull.Value : (object)CONTACT_PERSON;

                        _CRG_DPT_ID = _cmdCommand.Parameters.Add("P_CRG_DPT_ID", OracleDbType.Decimal);
                        _CRG_DPT_ID.Direction = ParameterDirection.Input;
                        // The parent department id is optional. No value is sent as DBNull.Value,
                        // and 12, for example, is sent as 12.
                        _CRG_DPT_ID.Value = CRG_DPT_ID!=null? CRG_DPT_ID.Value:(object)DBNull.Value;

                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", OracleDbType.NVarchar2);
                        _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                        _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", OracleDbType.Decimal);
                        _CRG_CTY_CODE.Direction = ParameterDirection.Input;
                        _CRG_CTY_CODE.Value = CRG_CTY_CODE;

                        _CRG_ARA_CODE = _cmdCommand.Parameters.Add("P_CRG_ARA_CODE", OracleDbType.Decimal);
                        _CRG_ARA_CODE.Direction = ParameterDirection.Input;
                        _CRG_ARA_CODE.Value = CRG_ARA_CODE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Decimal);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", OracleDbType.Decimal);
                        _CRG_BRN_ID.Direction = ParameterDirection.Input;
                        _CRG_BRN_ID.Value = CRG_BRN_ID;

                        _DEPT_TYPE = _cmdCommand.Parameters.Add("P_DEPT_TYPE", OracleDbType.Decimal);
                        _DEPT_TYPE.Direction = ParameterDirection.Input;
                        _DEPT_TYPE.Value = DEPT_TYPE;

                        // Runs only after all 17 inputs and 3 outputs are added. Execution happens
                        // once, with every parameter bound by name.
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        // After this call, both P_ID and P_ERROR_MSG are read from the same
                        // command's parameter collection.
                        _cmdCommand.ExecuteNonQuery();

                        // Compares the output's text with "null", which is how an unset output is
                        // told apart from a real id. The first comparison, against a null
                        // reference, is always true for a string returned by ToString.
                        if ((_cmdCommand.Parameters["P_ID"].Value.ToString() != null) && (_cmdCommand.Parameters["P_ID"].Value.ToString() != "null"))
                        {
                            // Parses the id from its text form. An output of 42 becomes "42" and
                            // then 42.
                            NewID = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        }

                        else
                        {
                            // An id of 0 means the procedure returned no id.
                            NewID = 0;
                        }

                        // The error message is read after the id, so NewID is computed even when
                        // the insert then fails.
                        strErrorMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();

                        // Same "null" text test as for the id. For example, any message the
                        // procedure writes, such as a duplicate-code text, makes this branch
                        // throw.
                        if ((strErrorMessage != null) && (strErrorMessage != "null"))
                        {
                            _conConnection.Close();
                            // This throw lands in the catch below. There it is logged and
                            // rewrapped, so the caller sees the logger's returned message with a
                            // null inner exception.
                            throw new Exception(strErrorMessage.ToString());
                        }

                        // Reached only on success. The connection is closed here and disposed by
                        // the using blocks.
                        _conConnection.Close();

                        return NewID;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure path ends here, including the error the procedure reported above.
                // Closing an already closed connection is done again in that case.
                _conConnection.Close();
                _cmdCommand.Dispose();
                // All exceptions from Insert leave as a plain Exception whose message is
                // LogLibrary.WriteErrorLog's return value.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        /// <summary>
        /// Loads the related Department record.
        /// </summary>
        public void Load(ref int ID, ref string CODE, ref string NAME, ref string NAME2, ref string ADDRESS, ref string ADDRESS2, ref string PHONE, ref string FAX, ref string MOBILE, ref string EMAIL, ref string CONTACT_PERSON, ref int? CRG_DPT_ID, ref string CRG_CNT_CODE, ref int CRG_CTY_CODE, ref int CRG_ARA_CODE, ref int CRG_COM_ID, ref int CRG_BRN_ID,ref int DEPT_TYPE)
        {
            // Reads one department by id into the ref arguments. If no row comes back, every
            // argument keeps the value the caller passed in.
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
                        // Loads a single row through a ref cursor keyed by P_ID, and reads it here
                        // instead of handing the reader out.
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_DEPARTMENTS_Load";

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Decimal);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        // CloseConnection is used here too, but the reader and connection are
                        // closed explicitly below because the reader is not returned.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        // HasRows guards the single Read. Only the first row is copied, even if
                        // the cursor returns more.
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();

                            // ID is overwritten with the value stored in the row, which for a
                            // lookup by id should equal the input.
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            CODE = Convert.ToString(_dtrDataReader["CODE"]);
                            NAME = Convert.ToString(_dtrDataReader["NAME"]);
                            // Optional columns turn DBNull into an empty string, and a present
                            // value is cast straight to string.
                            NAME2 = _dtrDataReader["NAME2"]!=DBNull.Value? (string)_dtrDataReader["NAME2"]:"";
                            ADDRESS = Convert.ToString(_dtrDataReader["ADDRESS"]);
                            ADDRESS2 = _dtrDataReader["ADDRESS2"] != DBNull.Value ? (string)_dtrDataReader["ADDRESS2"] : "";
                            PHONE = Convert.ToString(_dtrDataReader["PHONE"]);
                            FAX = _dtrDataReader["FAX"] != DBNull.Value ? (string)_dtrDataReader["FAX"] : "";
                            MOBILE = _dtrDataReader["MOBILE"] != DBNull.Value ? (string)_dtrDataReader["MOBILE"] : "";
                            EMAIL = _dtrDataReader["EMAIL"] != DBNull.Value ? (string)_dtrDataReader["EMAIL"] : "";
                            CONTACT_PERSON = _dtrDataReader["CONTACT_PERSON"] != DBNull.Value ? (string)_dtrDataReader["CONTACT_PERSON"] : "";
                            // The parent id becomes a null int? when the column is DBNull, and
                            // otherwise an int. This mirrors how Insert and Update send a missing
                            // parent as NULL.
                            CRG_DPT_ID = (_dtrDataReader["CRG_DPT_ID"]) != DBNull.Value ? Convert.ToInt32(_dtrDataReader["CRG_DPT_ID"]) : new int?();
                            CRG_CNT_CODE = Convert.ToString(_dtrDataReader["CRG_CNT_CODE"]);
                            // Numeric columns go through Convert.ToInt32. A DBNull in
                            // CRG_CTY_CODE, CRG_ARA_CODE, CRG_COM_ID, CRG_BRN_ID or DEPT_TYPE
                            // makes the conversion throw, and the catch below rewraps it.
                            CRG_CTY_CODE = Convert.ToInt32(_dtrDataReader["CRG_CTY_CODE"]);
                            CRG_ARA_CODE = Convert.ToInt32(_dtrDataReader["CRG_ARA_CODE"]);
                            CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                            CRG_BRN_ID = Convert.ToInt32(_dtrDataReader["CRG_BRN_ID"]);
                            DEPT_TYPE = Convert.ToInt32(_dtrDataReader["DEPT_TYPE"]);
                        }

                        // The reader is closed before the connection, and the using blocks dispose
                        // the command and connection again on exit.
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure, the ref arguments may already hold some values copied from the row
                // before the error.
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }
        /// <summary>
        /// Returns an open reader over all departments for the company. Closing it is the caller's
        /// job, as with the other loaders.
        /// </summary>
        public OracleDataReader LoadAll(int COM_ID)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_DEPARTMENTS_Load_All";

                // The cursor is added before the company id. BindByName below is what keeps this
                // order from mattering.
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                // COM_ID is bound to the same P_CRG_COM_ID name the other company filters use.
                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Decimal);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;

                // As with the other loaders, the connection closes only when the caller closes
                // this reader.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }
            catch (Exception ex)
            {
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
        }
        /// <summary>
        /// Updates the related Department record.
        /// </summary>
        public void Update(int ID, string CODE, string NAME, string NAME2, string ADDRESS, string ADDRESS2, string PHONE, string FAX, string MOBILE, string EMAIL, string CONTACT_PERSON, int? CRG_DPT_ID, string CRG_CNT_CODE, int CRG_CTY_CODE, int CRG_ARA_CODE, int CRG_COM_ID, int CRG_BRN_ID,int DEPT_TYPE)
        {
            // Writes every field of an existing department by id. It returns nothing and throws
            // when the procedure reports an error.
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();

            string strErrorMessage = null;
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        // The update procedure gets the same field set as Insert, except that P_ID
                        // is an input naming the row to change.
                        _cmdCommand.CommandText = "DBPKG_CORE_ORGANIZATIONS.CRG_DEPARTMENTS_Update";


                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.NVarchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Size = 200;
                        _ERR_CODE.Value = null;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.NVarchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Size = 200;
                        _ERR_MSG.Value = null;

                        // The row to update is chosen by P_ID. The other inputs replace its stored
                        // values.
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Decimal);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _CODE = _cmdCommand.Parameters.Add("P_CODE", OracleDbType.NVarchar2);
                        _CODE.Direction = ParameterDirection.Input;
                        _CODE.Value = CODE;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", OracleDbType.NVarchar2);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = NAME;

                        _NAME2 = _cmdCommand.Parameters.Add("P_NAME2", OracleDbType.NVarchar2);
                        _NAME2.Direction = ParameterDirection.Input;
                        // The optional fields follow the same null-to-DBNull rule as in Insert, so
                        // passing null clears the column.
                        _NAME2.Value = NAME2 == (null) ? System.DBNull.Value : (object)NAME2;

                        _ADDRESS = _cmdCommand.Parameters.Add("P_ADDRESS", OracleDbType.NVarchar2);
                        _ADDRESS.Direction = ParameterDirection.Input;
                        _ADDRESS.Value = ADDRESS;

                        _ADDRESS2 = _cmdCommand.Parameters.Add("P_ADDRESS2", OracleDbType.NVarchar2);
                        _ADDRESS2.Direction = ParameterDirection.Input;
                        _ADDRESS2.Value = ADDRESS2 == (null) ? System.DBNull.Value : (object)ADDRESS2;

                        _PHONE = _cmdCommand.Parameters.Add("P_PHONE", OracleDbType.NVarchar2);
                        _PHONE.Direction = ParameterDirection.Input;
                        _PHONE.Value = PHONE;

                        _FAX = _cmdCommand.Parameters.Add("P_FAX", OracleDbType.NVarchar2);
                        _FAX.Direction = ParameterDirection.Input;
                        _FAX.Value = FAX == (null) ? System.DBNull.Value : (object)FAX;

                        _MOBILE = _cmdCommand.Parameters.Add("P_MOBILE", OracleDbType.NVarchar2);
                        _MOBILE.Direction = ParameterDirection.Input;
                        _MOBILE.Value = MOBILE == (null) ? System.DBNull.Value : (object)MOBILE;

                        _EMAIL = _cmdCommand.Parameters.Add("P_EMAIL", OracleDbType.NVarchar2);
                        _EMAIL.Direction = ParameterDirection.Input;
                        _EMAIL.Value = EMAIL == (null) ? System.DBNull.Value : (object)EMAIL;

                        _CONTACT_PERSON = _cmdCommand.Parameters.Add("P_CONTACT_PERSON", OracleDbType.NVarchar2);
                        _CONTACT_PERSON.Direction = ParameterDirection.Input;
                        _CONTACT_PERSON.Value = CONTACT_PERSON == (null) ? System.DBNull.Value : (object)CONTACT_PERSON;

                        _CRG_DPT_ID = _cmdCommand.Parameters.Add("P_CRG_DPT_ID", OracleDbType.Decimal);
                        _CRG_DPT_ID.Direction = ParameterDirection.Input;
                        _CRG_DPT_ID.Value = CRG_DPT_ID!=null? CRG_DPT_ID.Value:(object)DBNull.Value;

                        _CRG_CNT_CODE = _cmdCommand.Parameters.Add("P_CRG_CNT_CODE", OracleDbType.NVarchar2);
                        _CRG_CNT_CODE.Direction = ParameterDirection.Input;
                        _CRG_CNT_CODE.Value = CRG_CNT_CODE;

                        _CRG_CTY_CODE = _cmdCommand.Parameters.Add("P_CRG_CTY_CODE", OracleDbType.Decimal);
                        _CRG_CTY_CODE.Direction = ParameterDirection.Input;
                        _CRG_CTY_CODE.Value = CRG_CTY_CODE;

                        _CRG_ARA_CODE = _cmdCommand.Parameters.Add("P_CRG_ARA_CODE", OracleDbType.Decimal);
                        _CRG_ARA_CODE.Direction = ParameterDirection.Input;
                        _CRG_ARA_CODE.Value = CRG_ARA_CODE;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Decimal);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", OracleDbType.Decimal);
                        _CRG_BRN_ID.Direction = ParameterDirection.Input;
                        _CRG_BRN_ID.Value = CRG_BRN_ID;

                        _DEPT_TYPE = _cmdCommand.Parameters.Add("P_DEPT_TYPE", OracleDbType.Decimal);
                        _DEPT_TYPE.Direction = ParameterDirection.Input;
                        _DEPT_TYPE.Value = DEPT_TYPE;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;

                        // Nothing is returned from the call. Success or failure is judged only by
                        // the error message output.
                        _cmdCommand.ExecuteNonQuery();
                        // P_ERROR_MSG is read as text. An unset output gives "null", which the
                        // next check treats as success.
                        strErrorMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        // Any other text is treated as the procedure's error and thrown, then
                        // logged and rewrapped by the catch below.
                        if ((strErrorMessage != null) && (strErrorMessage != "null"))
                        {
                            _conConnection.Close();
                            throw new Exception(strErrorMessage.ToString());
                        }
                        // Reached only when no error text came back. The using blocks then dispose
                        // the command and connection.
                        _conConnection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Shared cleanup for driver errors and for the error thrown from the procedure's
                // message.
                _conConnection.Close();
                _cmdCommand.Dispose();
                // Callers always receive a plain Exception whose message is
                // LogLibrary.WriteErrorLog's return value. Its inner exception is the original's
                // inner exception, which is null when the procedure's message was thrown.
                throw new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
            }
        }

    }
}
