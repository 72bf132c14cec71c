/*
 * Reads and maintains external user records in SQL Server through stored procedures. Each method
 * builds a new SqlConnection and SqlCommand into the shared fields and binds P_ERROR_CODE and
 * P_ERROR_MSG as output parameters before its inputs. It then fills a DataSet, returns an open
 * data reader, or executes without reading rows. Insert and Delete return the procedure's error
 * text instead of throwing, and the catch blocks rewrap exceptions with the original message and
 * inner exception without logging. Because each call replaces the fields, an instance reflects
 * only its most recent call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using OBRITIX.Framework.Common;
using JalvoTro.DAL;




namespace CoreComponents.Securities.DAL_SQL
{
    internal class EXTRA_USERS_SQL
    {
        #region Global Objects

        /// <summary>
        /// Read from UtilitiesDAL.SQLConnectionString when the instance is created and copied onto
        /// each new connection.
        /// </summary>
        string _ConnectionString = JalvoTro.DAL.UtilitiesDAL.SQLConnectionString;

        SqlConnection _conConnection;
        SqlCommand _cmdCommand;
        /// <summary>
        /// Holds the reader that getExtaUserById returns, which is still open after that method
        /// exits.
        /// </summary>
        SqlDataReader _dtrDataReader;
        SqlDataAdapter _dataAdapter;
        SqlParameter _RefCursor;
        SqlParameter _USERNAME;
        SqlParameter _NAME;
        SqlParameter _ID;
        SqlParameter _PASSWORD;
        SqlParameter _EXTRAPARTY;
        SqlParameter _CREATIONDATE;
        SqlParameter _GROUPNAME;
        SqlParameter _LOGEDINUSER;
        SqlParameter _OPERATORID;
        SqlParameter _ERR_MSG;
        SqlParameter _ERR_CODE;


        SqlParameter _EXTRA_USER_NAME;
        SqlParameter _MODIFIED_BY;
        SqlParameter _MODIFICATION_DATE;
        SqlParameter _CAM_APP_ID;
        SqlParameter _EXTRA_PARTY_NAME;
        SqlParameter _EXTRA_PARTY_VALUE;
    
      
        /// <summary>
        /// Null and empty search strings are both sent as DBNull, so passing "" for Name gives the
        /// procedure NULL rather than an empty value. The rows land in a DataSet table named
        /// "GROUPS".
        /// </summary>
        public DataSet LoadBySearch(string LoginUser,string UserName, string Name)
        {
            try
            {
                DataSet dsResult = new DataSet();

                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _dataAdapter = new SqlDataAdapter();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "GET_USERS";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", SqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                // SqlClient needs a size on variable-length output parameters, and 200 limits how
                // much text the procedure can return here.
                _ERR_CODE.Size = 200;
                _ERR_CODE.Value = null;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", SqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 200;
                _ERR_MSG.Value = null; ;

                _LOGEDINUSER = _cmdCommand.Parameters.Add("P_CSR_USERNAME", SqlDbType.VarChar);
                _LOGEDINUSER.Direction = ParameterDirection.Input;
                _LOGEDINUSER.Value = string.IsNullOrEmpty(LoginUser) ? (object)DBNull.Value : LoginUser; 
  
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME_SEARCH", SqlDbType.VarChar);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = string.IsNullOrEmpty(UserName) ? (object)DBNull.Value : UserName;

                _NAME = _cmdCommand.Parameters.Add("P_NAME_SEARCH", SqlDbType.VarChar);
                _NAME.Direction = ParameterDirection.Input;
                _NAME.Value = string.IsNullOrEmpty(Name) ? (object)DBNull.Value : Name; 

                // The connection is opened explicitly, so Fill leaves it open and the Close after
                // Fill is what releases it.
                _conConnection.Open();
                
                _dataAdapter.SelectCommand = _cmdCommand;
                _dataAdapter.Fill(dsResult, "GROUPS");
                _conConnection.Close();
                return dsResult;
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                // The new exception keeps only the message and inner exception of ex, not its type
                // or stack trace.
                throw new Exception(ex.Message, ex.InnerException);
            }


        }
        /// <summary>
        /// USERNAME is assigned unchanged, without the null-to-DBNull mapping that LoadBySearch
        /// uses.
        /// </summary>
        public IDataReader getExtaUserById(string USERNAME)
        {
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;

                _cmdCommand.CommandText = "GET_EXTERNAL_USERS";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", SqlDbType.VarChar); ;
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Size = 200;
                _ERR_CODE.Value = null;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", SqlDbType.VarChar); 
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 200;
                _ERR_MSG.Value = null;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", SqlDbType.VarChar);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = USERNAME;

              
                _conConnection.Open();
                // CommandBehavior.CloseConnection ties the connection to the returned reader, so
                // the caller must close or dispose the reader to release the connection.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection);
                return _dtrDataReader;
            }

            catch (Exception ex)
            {
   
                // Cleanup closes the connection only if its state is Open, and closes the reader
                // only if the field is set.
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
        /// ERR_CODE and ERR_MSG are assigned to output parameters, and after execution those
        /// parameters hold whatever the procedure set. Every input is assigned unchanged, with no
        /// DBNull mapping.
        /// </summary>
        public string Insert(string ERR_CODE,string ERR_MSG,string EXTRUSERNAME, string PASSWORD, int EXTRAPARTY,
                            string USERNAME, string LOGEDINUSER,  DateTime CREATIONDATE, string GROUPNAME, string OPERATORID)
        {
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;

                _cmdCommand.CommandText = "INS_CSR_EXTERNAL_USERS";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", SqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Size = 200;
                _ERR_CODE.Value = ERR_CODE;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", SqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 200;
                _ERR_MSG.Value = ERR_MSG;

                _EXTRA_USER_NAME = _cmdCommand.Parameters.Add("P_USERNAME_EXTERNAL", SqlDbType.VarChar);
                _EXTRA_USER_NAME.Direction = ParameterDirection.Input;
                _EXTRA_USER_NAME.Value = EXTRUSERNAME;

                _PASSWORD = _cmdCommand.Parameters.Add("P_PASSWORD", SqlDbType.VarChar);
                _PASSWORD.Direction = ParameterDirection.Input;
                _PASSWORD.Value = PASSWORD;

                _EXTRAPARTY = _cmdCommand.Parameters.Add("P_EXTERAL_PARTY", SqlDbType.Int);
                _EXTRAPARTY.Direction = ParameterDirection.Input;
                _EXTRAPARTY.Value = EXTRAPARTY;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", SqlDbType.VarChar);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = USERNAME;

                _LOGEDINUSER = _cmdCommand.Parameters.Add("P_CREATED_BY", SqlDbType.VarChar);
                _LOGEDINUSER.Direction = ParameterDirection.Input;
                _LOGEDINUSER.Value = LOGEDINUSER;

                // SqlDbType.Date carries only the calendar date, so the time of day in
                // CREATIONDATE is dropped.
                _CREATIONDATE = _cmdCommand.Parameters.Add("P_CREATION_DATE", SqlDbType.Date);
                _CREATIONDATE.Direction = ParameterDirection.Input;
                _CREATIONDATE.Value = CREATIONDATE;

                _GROUPNAME = _cmdCommand.Parameters.Add("P_GROUP_NAME", SqlDbType.VarChar);
                _GROUPNAME.Direction = ParameterDirection.Input;
                _GROUPNAME.Value = GROUPNAME;

                _OPERATORID = _cmdCommand.Parameters.Add("P_OPERATOR_ID", SqlDbType.VarChar);
                _OPERATORID.Direction = ParameterDirection.Input;
                _OPERATORID.Value = OPERATORID;

                _conConnection.Open();
                
                _cmdCommand.ExecuteNonQuery();

                // ToString turns a database NULL into an empty string, so an empty return means
                // the procedure left P_ERROR_MSG as NULL.
                string strErrMsg = _cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString();
                _conConnection.Close();
                return strErrMsg;
    
            }
            catch (Exception ex)
            {
                _conConnection.Close();
                throw new Exception(ex.Message, ex.InnerException);
            }
  
        }
        /// <summary>
        /// Uses the same parameter pattern as Insert, keyed by ID, but returns nothing. P_ERROR_MSG
        /// is never read, so the caller learns of a failure only through an exception.
        /// </summary>
        public void Update(string ERR_CODE, string ERR_MSG, int ID, string EXTERNAL_USER_NAME,
            int EXTRAPARTY, string USERNAME,  string MODIFIED_BY, DateTime MODIFICATION_DATE, string GROUPNAME, string OPERATORID)
        {
            try
            {
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;

                _cmdCommand.CommandText = "UPD_CSR_EXTERNAL_USERS";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", SqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Size = 200;
                _ERR_CODE.Value = ERR_CODE;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", SqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 200;
                _ERR_MSG.Value = ERR_MSG; ;

                _ID = _cmdCommand.Parameters.Add("P_ID", SqlDbType.Int);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = ID;

                _EXTRA_USER_NAME = _cmdCommand.Parameters.Add("P_USERNAME_EXTERNAL", SqlDbType.VarChar);
                _EXTRA_USER_NAME.Direction = ParameterDirection.Input;
                _EXTRA_USER_NAME.Value = EXTERNAL_USER_NAME;

                _EXTRAPARTY = _cmdCommand.Parameters.Add("P_EXTERAL_PARTY", SqlDbType.Int);
                _EXTRAPARTY.Direction = ParameterDirection.Input;
                _EXTRAPARTY.Value = EXTRAPARTY;

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", SqlDbType.VarChar);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = USERNAME;

                _MODIFIED_BY = _cmdCommand.Parameters.Add("P_MODIFIED_BY", SqlDbType.VarChar);
                _MODIFIED_BY.Direction = ParameterDirection.Input;
                _MODIFIED_BY.Value = MODIFIED_BY;

                // As in Insert, the Date type drops the time of day from MODIFICATION_DATE.
                _MODIFICATION_DATE = _cmdCommand.Parameters.Add("P_MODIFICATION_DATE", SqlDbType.Date);
                _MODIFICATION_DATE.Direction = ParameterDirection.Input;
                _MODIFICATION_DATE.Value = MODIFICATION_DATE;

                _GROUPNAME = _cmdCommand.Parameters.Add("P_GROUP_NAME", SqlDbType.VarChar);
                _GROUPNAME.Direction = ParameterDirection.Input;
                _GROUPNAME.Value = GROUPNAME;

                _OPERATORID = _cmdCommand.Parameters.Add("P_OPERATOR_ID", SqlDbType.VarChar);
                _OPERATORID.Direction = ParameterDirection.Input;
                _OPERATORID.Value = OPERATORID;
                            
                _conConnection.Open();
                
                _cmdCommand.ExecuteNonQuery();
              
                _conConnection.Close();
            }
            catch (Exception ex)
            {
  
                _conConnection.Close();
                throw new Exception(ex.Message, ex.InnerException);
            }
  

        }
        /// <summary>
        /// Deletes one record per list item, and each item gets its own connection, opened and then
        /// closed in the finally block. With no catch, an exception from any item stops the loop
        /// and propagates unwrapped, while earlier deletions remain done. For items 3 and 7 the
        /// procedure runs twice, and the returned message comes from the call for 7 only.
        /// </summary>
        public string Delete(ArrayList arr)
        {
            for (int i = 0; i < arr.Count;i++ )
            {
                // Convert.ToInt32 accepts boxed ints and numeric strings such as "42"; text such
                // as "abc" throws FormatException.
                int ID = Convert.ToInt32(arr[i]);
                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();

                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;

                _cmdCommand.CommandText = "DEL_CSR_EXTERNAL_USERS";

                // In this method P_ERROR_CODE is typed Int and has no size, unlike the varchar
                // code used by the other methods in this class.
                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", SqlDbType.Int); 
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Value = null; 

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", SqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 200;
                _ERR_MSG.Value = null; 

                _ID = _cmdCommand.Parameters.Add("P_ID", SqlDbType.Int);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = ID;

                try
                {
                    _conConnection.Open();
               
                    _cmdCommand.ExecuteNonQuery();
                }
                finally
                {
                    _conConnection.Close();
                }
            }
            // Reads from the last command the loop left in _cmdCommand, so the list must hold at
            // least one item for this to refer to a command from this call.
            // UtilitiesDAL.GetOutputParameter converts the raw output value.
            return UtilitiesDAL.GetOutputParameter(_cmdCommand.Parameters["P_ERROR_MSG"].Value);
        }


        /// <summary>
        /// Fills a DataSet table named "USERS" from GET_EXTERNAL_PARTY_VAL, with EXTRAID sent as
        /// P_EXTERNAL_PARTY_VAL; all three inputs are passed unchanged.
        /// </summary>
        public DataSet LoadExtarnalParty(int EXTRAID, string USERNAME, int ID)
        {
            try
            {
                DataSet dsResult = new DataSet();

                _conConnection = new SqlConnection();
                _cmdCommand = new SqlCommand();
                _conConnection.ConnectionString = _ConnectionString;
                _dataAdapter = new SqlDataAdapter();
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "GET_EXTERNAL_PARTY_VAL";

                _ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", SqlDbType.VarChar);
                _ERR_CODE.Direction = ParameterDirection.Output;
                _ERR_CODE.Size = 200;
                _ERR_CODE.Value = null; ;

                _ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", SqlDbType.VarChar);
                _ERR_MSG.Direction = ParameterDirection.Output;
                _ERR_MSG.Size = 200;
                _ERR_MSG.Value = null; ;

                _EXTRAPARTY = _cmdCommand.Parameters.Add("P_EXTERNAL_PARTY_VAL", SqlDbType.Int);
                _EXTRAPARTY.Direction = ParameterDirection.Input;
                _EXTRAPARTY.Value = EXTRAID; 

                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", SqlDbType.VarChar);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = USERNAME; 

                _ID = _cmdCommand.Parameters.Add("P_ID", SqlDbType.Int);
                _ID.Direction = ParameterDirection.Input;
                _ID.Value = ID;  

                _conConnection.Open();
                _dataAdapter.SelectCommand = _cmdCommand;
                _dataAdapter.Fill(dsResult, "USERS");
                _conConnection.Close();
                return dsResult;
            }
            catch (Exception ex)
            {
                // Uses the same rewrap as the other methods, keeping only the message and inner
                // exception of ex.
                _conConnection.Close(); throw new Exception(ex.Message, ex.InnerException);
            }
  

        }



        #endregion
    }
}
