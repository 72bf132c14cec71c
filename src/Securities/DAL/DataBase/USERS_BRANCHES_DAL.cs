/*
 * Reads and writes user-to-branch assignment rows through Oracle stored procedures. When directory
 * integration is on, it also mirrors branch assignments into a directory user's Department
 * attribute, kept as a comma-separated list of branch abbreviations. Every public method builds a
 * new connection and command into shared instance fields, binds parameters by name and runs a
 * stored procedure. The deletes that have a P_ERROR_MSG output check it after execution and turn a
 * reported error into an exception. Insert changes the directory before the database row, while
 * the branch-specific Delete changes it after. Directory failures come back through the ref strMSG
 * string rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using Oracle.DataAccess.Client;
using JalvoTro.DAL;
using OBRITIX.Framework.Common;
using System.Data;
using System.DirectoryServices;
using JalvoTro.DAL.ActiveDirectory;
using Organizations.DAL.DataBase;

namespace Securities.DAL.DataBase
{
    class USERS_BRANCHES_DAL
    {
        # region Private Members

        /// <summary>
        /// Read once when the instance is created; each method copies it into the new connection it
        /// builds.
        /// </summary>
        private string _ConnectionString = UtilitiesDAL.OracleConnectionString;
        /// <summary>
        /// These four fields are replaced by each public method, so two calls that overlap on the
        /// same instance would work on each other's connection, command, reader or adapter.
        /// </summary>
        private OracleConnection _conConnection = null;
        private OracleCommand _cmdCommand = null;
        private OracleDataReader _dtrDataReader = null;
        private OracleDataAdapter _dataAdapter = null;
        /// <summary>
        /// Parameter handles are only used between adding a parameter and setting its direction and
        /// value; results are read back by name through the command's Parameters collection.
        /// </summary>
        private OracleParameter _RefCursor;
        private OracleParameter _ID;
        private OracleParameter _MODIFY_BY;
        private OracleParameter _USERNAME;
        private OracleParameter _CRG_COM_ID;
        private OracleParameter _CRG_BRN_ID;
        private OracleParameter _CREATED_BY;
        private OracleParameter _IDs;
        private OracleParameter _ERR_CODE;
        private OracleParameter _ERR_MSG;
        # endregion
        # region Private Method
        /// <summary>
        /// Appends the branch's abbreviation to the directory user's Department list. For example,
        /// Department "AB" and abbreviation "CD" give "AB,CD", and a null or blank Department
        /// becomes just "CD". An abbreviation already in the list is added again. Any failure,
        /// including the branch lookup, sets strMSG to an error key instead of throwing, and Insert
        /// uses that key to skip the database insert.
        /// </summary>
        private void AddUserToADBranch(string strUsername, int intComID, int CRG_BRN_ID, ref string strMSG)
        {
            try
            {
                // A user missing from the directory is skipped without setting strMSG, so Insert
                // goes on to the database insert.
                if (ADManager.UserExists(strUsername))
                {
                    ADUser oADUser = ADManager.LoadUser(strUsername);

                    // Branch Section
                    String strADDept = GetBranchAbb(CRG_BRN_ID);// get Branch ABbs
                    //Update the user Branches
                    if (oADUser.Department == null)
                        oADUser.Department = strADDept;
                    else
                        if (string.IsNullOrEmpty(oADUser.Department.Trim()))
                            oADUser.Department = strADDept;
                        else
                            oADUser.Department = oADUser.Department + "," + strADDept;
                    // Writes the changed Department back for every existing user, whichever branch
                    // of the if-else set the value.
                    oADUser.Update();
                }
            }
            catch (Exception)
            {
                // The exception itself is dropped and nothing is logged here; callers see only
                // this key.
                strMSG = "ErrAddUserToADBranch";
            }
        }
        # endregion
        # region Public Methods
        /// <summary>
        /// Inserts one row through the same procedure as Insert but never touches the directory,
        /// and strMSG is neither read nor written. P_ID is output-only, so the ID argument is not
        /// sent, and the key the procedure produces becomes the return value.
        /// </summary>
        public int InsertAD(int ID, string USERNAME, int CRG_COM_ID, int CRG_BRN_ID, String CreatedBy, ref string strMSG)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        #region //Connection Section
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_BRANCHES_INSERT";
                        #endregion
                        #region //Parameter Section

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", OracleDbType.Int32);
                        _CRG_BRN_ID.Direction = ParameterDirection.Input;
                        _CRG_BRN_ID.Value = CRG_BRN_ID;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CreatedBy;

                        #endregion
                        #region //Process Section
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The output arrives as a provider value, is turned into text and parsed;
                        // text that is not a number makes Convert.ToInt32 throw, and the catch
                        // logs and wraps that.
                        int iResult = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        // Closed explicitly on success; the using blocks also dispose the
                        // connection and command on the way out.
                        _conConnection.Close();
                        return (iResult);
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // The caller gets a new exception whose message is whatever
                // LogLibrary.WriteErrorLog returns after logging ex, with ex.InnerException, not
                // ex itself, as its inner exception. The same ending is used by most methods
                // below.
                _conConnection.Close();
                _cmdCommand.Dispose();
                Exception exMsg = new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
                throw exMsg;
            }
        }
        /// <summary>
        /// Looks up a branch's abbreviation by loading the reader from
        /// BRANCHES_DAL.LoadByCompanyIDandBranchID into a DataTable and returning the first row's
        /// ABBREVIATION as text. With no rows, Rows[0] throws. Both directory helpers call this
        /// inside their try, so such a failure ends as an strMSG key.
        /// </summary>
        private string GetBranchAbb(int intBrnID)
        {
            BRANCHES_DAL brnObj = new BRANCHES_DAL();
            DataTable dtbBranches = new DataTable();
            dtbBranches.Load(brnObj.LoadByCompanyIDandBranchID(intBrnID));
            return dtbBranches.Rows[0]["ABBREVIATION"].ToString();
        }
        /// <summary>
        /// Removes one branch abbreviation from the directory user's Department list and writes the
        /// user back. The abbreviation is looked up before the existence check, so a failed lookup
        /// sets strMSG even for a user who is not in the directory.
        /// </summary>
        private void RemoveUserFromADBranch(string strUsername, int BrnID, ref string strMSG)
        {
            try
            {
                String strADDept = GetBranchAbb(BrnID);// get Branch ABbs

                if (ADManager.UserExists(strUsername))
                {
                    ADUser oADUser = ADManager.LoadUser(strUsername);
                    // Update the user Branches                                      
                    if (oADUser.Department != null)
                    {
                        // Only the first entry equal to the branch abbreviation is cut out of the
                        // comma-separated department list. For example, "AB,CD,EF" with "CD"
                        // removed becomes "AB,,EF". The following steps then tidy the commas.
                        int intDeptIndex = ("," + oADUser.Department + ",").IndexOf("," + strADDept + ",");
                        // IndexOf runs on the list padded with commas, so ",CD," is found at the
                        // comma just before CD in the padded text, which is CD's own start in the
                        // unpadded text. In ",AB,CD,EF," that index is 3, and Remove(3, 2) on
                        // "AB,CD,EF" cuts out CD. Padding lets the first and last entries match
                        // and stops "CD" matching inside "ACD". If the abbreviation is absent or
                        // Department is empty, IndexOf gives -1, Remove throws, and the catch sets
                        // strMSG without updating the user.
                        oADUser.Department = oADUser.Department.Remove(intDeptIndex, strADDept.Length);
                        // Removing the last entry leaves a trailing comma: "AB,CD" minus CD gives
                        // "AB,", which is trimmed here to "AB". A list that held only that entry
                        // becomes empty and passes the later length check.
                        if (oADUser.Department.Length > 0 && oADUser.Department[oADUser.Department.Length - 1] == ',')
                        {
                            oADUser.Department = oADUser.Department.Substring(0, oADUser.Department.Length - 1);
                        }
                        // Closes the gap left by a middle entry, turning "AB,,EF" into "AB,EF";
                        // every double comma in the string is replaced, not only the one just
                        // made.
                        oADUser.Department = oADUser.Department.Replace(",,", ",");
                        // Removing the first entry leaves a leading comma: "CD,EF" becomes ",EF"
                        // and then "EF".
                        if (oADUser.Department.Length > 0 && oADUser.Department[0] == ',')
                        {
                            oADUser.Department = oADUser.Department.Substring(1);
                        }
                    }
                    // Also runs when Department was null, writing the user back unchanged.
                    oADUser.Update();
                }
            }
            catch (Exception)
            {
                // As in AddUserToADBranch, the failure is reduced to a key; by the time this runs,
                // Delete has already run its stored procedure.
                strMSG = "ErrRemoveUserFromADBranch";
            }
        }
        /// <summary>
        /// Fills a DataSet table named CSR_USERS_BRANCHES from the procedure's ref cursor. A null
        /// or empty user name and a company ID without a value are both sent as database NULL; what
        /// NULL selects is decided in the database.
        /// </summary>
        public DataSet LoadAuthorizedBranchesBYSearch(Nullable<int> intCompanyID, string strUserName)
        {
            try
            {
                using (_conConnection = new OracleConnection())
                {
                    using (_cmdCommand = new OracleCommand())
                    {
                        DataSet dstDataSet = new DataSet();
                        _dataAdapter = new OracleDataAdapter();

                        #region //Connection Section
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USERS_BRANCHES_Auth";
                        #endregion
                        #region //Parameter Section
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = (string.IsNullOrEmpty(strUserName)) ? DBNull.Value as object : strUserName;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // Boxing a Nullable that has a value boxes the plain int, so the provider
                        // receives an ordinary integer.
                        _CRG_COM_ID.Value = intCompanyID.HasValue ? intCompanyID as object : DBNull.Value as object;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        #endregion
                        #region //Process Section
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        // Fill reads the whole cursor into memory, so the DataSet stays usable
                        // after the connection is closed and disposed.
                        _dataAdapter.Fill(dstDataSet, "CSR_USERS_BRANCHES");
                        _conConnection.Close();
                        return dstDataSet; ;
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                Exception exMsg = new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
                throw exMsg;
            }
        }

        /// <summary>
        /// Same parameters, NULL handling and table name as LoadAuthorizedBranchesBYSearch; only
        /// the procedure called differs.
        /// </summary>
        public DataSet LoadNOTAuthorizedBranchesBYSearch(Nullable<int> intCompanyID, string strUserName)
        {
            try
            {
                using (_conConnection = new OracleConnection())
                {
                    using (_cmdCommand = new OracleCommand())
                    {
                        DataSet dstDataSet = new DataSet();
                        _dataAdapter = new OracleDataAdapter();

                        #region //Connection Section
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;

                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USERS_BRANCHES_NOTAuth";
                        #endregion
                        #region //Parameter Section
                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = (string.IsNullOrEmpty(strUserName)) ? DBNull.Value as object : strUserName;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = intCompanyID.HasValue ? intCompanyID as object : DBNull.Value as object;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        #endregion

                        #region //Process Section
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(dstDataSet, "CSR_USERS_BRANCHES");
                        _conConnection.Close();
                        return dstDataSet; ;
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                Exception exMsg = new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
                throw exMsg;
            }
        }

        /// <summary>
        /// Removes one user's assignment to one branch in the database. Then, when directory
        /// integration is "On", it removes that branch's abbreviation from the user's Department. A
        /// database error stops the method before the directory step; a directory error does not
        /// throw but comes back in strMSG.
        /// </summary>
        public void Delete(string USERNAME, int BranchID, string MODIFY_BY, int CRG_COM_ID, ref string strMSG)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        #region //Variable Section
                        string s_ErrorMessage = null;
                        #endregion

                        #region //Connection Section
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USERS_BRANCHES_DELETE_BY";
                        #endregion

                        #region //Parameter Section

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        // Gives the output string room for up to 4000 characters of error text.
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        // The username and branch ID are both added through _ID; each Add returns
                        // a new parameter, so reusing the handle leaves the first one in the
                        // collection unchanged.
                        _ID = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = USERNAME;

                        _ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = BranchID;

                        _MODIFY_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", OracleDbType.NVarchar2);
                        _MODIFY_BY.Direction = ParameterDirection.Input;
                        // A null modifier is sent as DBNull; any other string is sent as given.
                        _MODIFY_BY.Value = (MODIFY_BY == null) ? DBNull.Value as object : MODIFY_BY;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        #endregion
                        #region //Process Section
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        // The output is turned into text, and the exact text "null" counts as no
                        // error; any other text is taken as the procedure's error message.
                        s_ErrorMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (s_ErrorMessage != null && s_ErrorMessage != "null")
                        {
                            _conConnection.Close();
                            // Thrown inside the try, so the catch logs it and rethrows a wrapper
                            // whose inner exception is null, since this exception has none.
                            throw new Exception(s_ErrorMessage.ToString());
                        }
                        _conConnection.Close();
                        // The directory is changed only after the database call reported no error,
                        // and only when the setting is exactly "On".
                        if (ADUtility.ADIntegration == "On")
                        {
                            RemoveUserFromADBranch(USERNAME, BranchID, ref strMSG);
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                Exception exMsg = new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
                throw exMsg;
            }
        }

        /// <summary>
        /// Removes all of the user's branch assignments in one procedure call. There is no
        /// error-output check and no directory update, so only a provider exception signals
        /// failure, and strMSG is left as passed.
        /// </summary>
        public void Delete(string USERNAME, ref string strMSG)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        #region //Connection Section
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS.CSR_USERS_BRANCHES_DELETE_ALL";
                        #endregion

                        #region //Parameter Section
                        _ID = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.NVarchar2);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = USERNAME;

                        #endregion
                        #region //Process Section
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();

                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                Exception exMsg = new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
                throw exMsg;
            }
        }

        /// <summary>
        /// Deletes one row by key with the same procedure as Delete(int), but without try or using
        /// blocks. Provider exceptions and the thrown error message therefore reach the caller
        /// unlogged and unwrapped.
        /// </summary>
        public void DeleteAD(int ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            #region //Connection Section
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
            _cmdCommand.CommandType = CommandType.StoredProcedure;
            _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_BRANCHES_Delete";
            #endregion

            #region //Parameter Section

            _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
            _ERR_CODE.Direction = ParameterDirection.Output;
            _ERR_CODE.Value = null;
            _ERR_CODE.Size = 4000;

            _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
            _ERR_MSG.Direction = ParameterDirection.Output;
            _ERR_MSG.Value = null;
            _ERR_MSG.Size = 4000;

            _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
            _ID.Direction = ParameterDirection.Input;
            _ID.Value = ID;
            #endregion
            #region //Process Section
            UtilitiesDAL.ProcessConnection(_conConnection);
            _cmdCommand.BindByName = true;
            _cmdCommand.ExecuteNonQuery();
            string s_ErrorMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
            if (s_ErrorMessage != null && s_ErrorMessage != "null")
            {
                throw new Exception(s_ErrorMessage.ToString());
            }
            _conConnection.Close();
            #endregion

        }
        /// <summary>
        /// Deletes several rows by key with one command: the connection is prepared once, and only
        /// P_ID's value changes between executions.
        /// </summary>
        public void DeleteMultiBranches(string BranchesIDs)
        {
            try
            {
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                #region //Connection Section
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_BRANCHES_Delete";
                #endregion

                #region //Parameter Section

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null;
                _ERR_CODE.Size = 4000;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Value = null;
                _ERR_MSG.Size = 4000;

                // Kept in a field so the loop below can set a new value on each pass without
                // re-adding the parameter.
                _IDs = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                _IDs.Direction = ParameterDirection.Input;
                #endregion
                #region //Process Section
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                // A list such as "1,2" is split, and each ID is deleted with its own call.
                foreach (string strBranchID in BranchesIDs.Split(','))
                {
                    // Each entry is trimmed before parsing, so "1, 2" works. An empty entry, as in
                    // "1,,2" or an empty string, fails Convert.ToInt32 and goes to the catch. Keys
                    // handled before a failing entry have already been sent to the database.
                    _IDs.Value = Convert.ToInt32(strBranchID.Trim());
                    _cmdCommand.ExecuteNonQuery();
                    string s_ErrorMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                    // The first reported error ends the loop, and the remaining keys are not sent.
                    if (s_ErrorMessage != null && s_ErrorMessage != "null")
                    {
                        _conConnection.Close();

                        throw new Exception(s_ErrorMessage.ToString());
                    }
                }
                _conConnection.Close();
                # endregion
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                Exception exMsg = new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
                throw exMsg;
            }
        }
        /// <summary>
        /// Deletes one row by key and returns the error-output text. That output is read after the
        /// connection is closed, which works because output values stay on the parameter object.
        /// Any text other than "null" is thrown, and a null result fails at ToString, so a
        /// successful call returns the text "null".
        /// </summary>
        public string Delete(int ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        #region //Connection Section
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_BRANCHES_Delete";
                        #endregion

                        #region //Parameter Section

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;
                        #endregion
                        #region //Process Section
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();

                        string s_ErrorMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (s_ErrorMessage != null && s_ErrorMessage != "null")
                        {
                            _conConnection.Close();
                            throw new Exception(s_ErrorMessage.ToString());

                        }
                        return (s_ErrorMessage.ToString());
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                Exception exMsg = new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
                throw exMsg;
            }
        }

        /// <summary>
        /// Sends a whole list of IDs as one string, together with the user name, to the
        /// multi-delete procedure; splitting the list is left to the procedure. A successful call
        /// returns the error-output text, which after the check can only be "null" or null.
        /// </summary>
        public string DeleteBranchesIDS(string IDs, string Username)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        #region //Connection Section
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_MULTI__BRANCHES_DELETE";
                        #endregion

                        #region //Parameter Section

                        _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", OracleDbType.Varchar2);
                        _ERR_CODE.Direction = ParameterDirection.Output;
                        _ERR_CODE.Value = null;
                        _ERR_CODE.Size = 4000;

                        _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", OracleDbType.Varchar2);
                        _ERR_MSG.Direction = ParameterDirection.Output;
                        _ERR_MSG.Value = null;
                        _ERR_MSG.Size = 4000;

                        _IDs = _cmdCommand.Parameters.Add("P_IDs", OracleDbType.Varchar2);
                        _IDs.Direction = ParameterDirection.Input;
                        // The list string goes to the database as given, with no splitting or
                        // trimming here.
                        _IDs.Value = IDs;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = Username;

                        #endregion
                        #region //Process Section
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        string s_ErrorMessage = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                        if (s_ErrorMessage != null && s_ErrorMessage != "null")
                        {
                            _conConnection.Close();
                            throw new Exception(s_ErrorMessage.ToString());
                        }
                        _conConnection.Close();
                        return (s_ErrorMessage);
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                Exception exMsg = new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
                throw exMsg;
            }
        }

        /// <summary>
        /// Adds a branch to a user. When integration is "On" and TrustedRoot equals the fixed name
        /// in the check, it updates the directory first. strMSG must be null or empty on entry,
        /// because any non-empty value after the directory step makes the method return 0 without
        /// inserting. A database failure after a successful directory step leaves the abbreviation
        /// in the directory.
        /// </summary>
        public int Insert(int ID, string USERNAME, int CRG_COM_ID, int CRG_BRN_ID, String CreatedBy, ref string strMSG)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        if ((ADUtility.ADIntegration == "On") && (ADUtility.TrustedRoot == "Mibera"))
                        {
                            AddUserToADBranch(USERNAME, CRG_COM_ID, CRG_BRN_ID, ref strMSG);
                            // An error key from AddUserToADBranch ends the call before any
                            // database work; the 0 return and strMSG are the only signs of it.
                            if (!string.IsNullOrEmpty(strMSG)) /* Case that some ERROR happened during AD Integration */
                                return 0;
                        }
                        #region //Connection Section
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_BRANCHES_INSERT";
                        #endregion
                        #region //Parameter Section

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Output;
                        // The parameter is output-only, so this value is not sent; the key
                        // produced by the procedure is read back after execution.
                        _ID.Value = ID;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", OracleDbType.Int32);
                        _CRG_BRN_ID.Direction = ParameterDirection.Input;
                        _CRG_BRN_ID.Value = CRG_BRN_ID;

                        _CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", OracleDbType.Varchar2);
                        _CREATED_BY.Direction = ParameterDirection.Input;
                        _CREATED_BY.Value = CreatedBy;

                        #endregion
                        #region //Process Section
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        int iResult = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
                        _conConnection.Close();
                        return (iResult);
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                Exception exMsg = new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
                throw exMsg;
            }
        }

        /// <summary>
        /// Loads one row by key into the ref arguments. Only the first row is read, and with no
        /// rows all three arguments keep their incoming values; ID is both the key sent and the
        /// field overwritten with the row's ID.
        /// </summary>
        public void Load(ref int ID, ref string USERNAME, ref int CRG_BRN_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        #region //Connection Section
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_BRANCHES_Load";
                        #endregion
                        #region //Parameter Section
                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                        _RefCursor.Direction = ParameterDirection.Output;
                        _RefCursor.Value = null;
                        #endregion
                        #region //Process Section
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        // With CloseConnection, closing the reader also closes the connection, so
                        // the explicit Close and Dispose calls below find it already closed.
                        _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                        if (_dtrDataReader.HasRows)
                        {
                            _dtrDataReader.Read();
                            // Convert.ToInt32 on a DBNull column throws InvalidCastException, so
                            // ID and CRG_BRN_ID must be non-null in the row; Convert.ToString
                            // turns a DBNull USERNAME into an empty string.
                            ID = Convert.ToInt32(_dtrDataReader["ID"]);
                            USERNAME = Convert.ToString(_dtrDataReader["USERNAME"]);
                            CRG_BRN_ID = Convert.ToInt32(_dtrDataReader["CRG_BRN_ID"]);
                        }
                        _dtrDataReader.Close();
                        _dtrDataReader.Dispose();
                        _conConnection.Close();
                        _conConnection.Dispose();
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                Exception exMsg = new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
                throw exMsg;
            }
        }

        /// <summary>
        /// Returns an open reader over one company's rows, and nothing here closes it. The caller
        /// must close the reader, which through CloseConnection also closes the connection. Unlike
        /// most methods here, errors are not logged, and the rethrown exception keeps only ex's
        /// message and its inner exception.
        /// </summary>
        public OracleDataReader LoadAll(int COM_ID)
        {
            try
            {
                #region //Connection Section
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_BRANCHES_Load_All";
                #endregion
                #region //Parameter Section
                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;

                _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                _CRG_COM_ID.Direction = ParameterDirection.Input;
                _CRG_COM_ID.Value = COM_ID;
                #endregion
                #region //Process Section
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return (_dtrDataReader);
                #endregion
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
                throw new Exception(ex.Message.ToString(), ex.InnerException);
            }
        }

        /// <summary>
        /// Same reader pattern as LoadAll, selecting by user name and branch ID; the caller owns
        /// the returned reader and must close it.
        /// </summary>
        public OracleDataReader LoadSpecificBranch(string UserName, Int32 CRG_BRN_ID)
        {
            try
            {
                #region //Connection Section
                _conConnection = new OracleConnection();
                _cmdCommand = new OracleCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_BRANCHES_SPEC_Load";
                #endregion
                #region //Parameter Section

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = UserName;

                _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", OracleDbType.Int32);
                _CRG_BRN_ID.Direction = ParameterDirection.Input;
                _CRG_BRN_ID.Value = CRG_BRN_ID;

                _RefCursor = _cmdCommand.Parameters.Add("P_REF_CURSOR", OracleDbType.RefCursor);
                _RefCursor.Direction = ParameterDirection.Output;
                _RefCursor.Value = null;
                #endregion
                #region //Process Section
                UtilitiesDAL.ProcessConnection(_conConnection);
                _cmdCommand.BindByName = true;
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return (_dtrDataReader);
                #endregion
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
                throw new Exception(ex.Message.ToString(), ex.InnerException);
            }
        }

        /// <summary>
        /// Rewrites a row by key with the given user, company and branch. Unlike Insert and the
        /// branch-specific Delete, it does not change the directory, and it has no error-output
        /// check.
        /// </summary>
        public void Update(int ID, string USERNAME, int CRG_COM_ID, int CRG_BRN_ID)
        {
            _conConnection = new OracleConnection();
            _cmdCommand = new OracleCommand();
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        #region //Connection Section
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_CORE_SECURITY.CSR_USERS_BRANCHES_Update";
                        #endregion
                        #region //Parameter Section

                        _ID = _cmdCommand.Parameters.Add("P_ID", OracleDbType.Int32);
                        _ID.Direction = ParameterDirection.Input;
                        _ID.Value = ID;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", OracleDbType.Varchar2);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = USERNAME;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", OracleDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = CRG_COM_ID;

                        _CRG_BRN_ID = _cmdCommand.Parameters.Add("P_CRG_BRN_ID", OracleDbType.Int32);
                        _CRG_BRN_ID.Direction = ParameterDirection.Input;
                        _CRG_BRN_ID.Value = CRG_BRN_ID;

                        #endregion
                        #region //Process Section
                        UtilitiesDAL.ProcessConnection(_conConnection);
                        _cmdCommand.BindByName = true;
                        _cmdCommand.ExecuteNonQuery();
                        _conConnection.Close();
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                Exception exMsg = new Exception(LogLibrary.WriteErrorLog(ex), ex.InnerException);
                throw exMsg;
            }
        }
        # endregion
    }
}
