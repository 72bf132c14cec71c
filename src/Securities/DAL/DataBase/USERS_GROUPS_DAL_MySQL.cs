/*
 * Wraps MySQL stored procedures that read and change user-to-group membership rows, optionally
 * scoped by company. When directory integration is on, it also adds users to or removes them from
 * an external directory group. Each method that reaches the database puts a new connection and
 * stored-procedure command in the shared fields, binds parameters, and calls
 * UtilitiesDAL.ProcessConnection. It then fills a DataSet table named CSR_USERS_GROUPS, returns an
 * open reader, or runs a non-query and reads output parameters. Most failures go through
 * LogLibrary.WriteErrorLog and are rethrown. InsertToUserHasAccessOnGroupCom and Delete call the
 * private directory helpers, which find the group's name through a group data class chosen by
 * database type.
 */
using System;
using System.Data;
using System.Data.Common;
using MySql.Data.MySqlClient;
using OBRITIX.Framework.Common;
namespace Securities.DAL.DataBase
{
	/// <summary>
	/// The fields below hold no state between calls: each method overwrites them, so after a call
	/// they describe only that call's connection, command and parameters.
	/// </summary>
	public class USERS_GROUPS_DAL_MySQL
	{
		/// <summary>
		/// Read from UtilitiesDAL once, when the instance is constructed, so a later change to that
		/// static value reaches only instances created afterwards.
		/// </summary>
		private string _ConnectionString  = JalvoTro.DAL.UtilitiesDAL.MySQLConnectionString; 
		/// <summary>
		/// Replaced in each method before parameters are bound; the catch blocks close it through
		/// this field, so they act on the connection of the current call.
		/// </summary>
		private MySqlConnection _conConnection; 
		private MySqlCommand _cmdCommand; 
		/// <summary>
		/// Assigned only by the three reader-returning methods and by Load; the reader-returning
		/// methods hand it to the caller, who then owns it.
		/// </summary>
		private MySqlDataReader _dtrDataReader; 
		/// <summary>
		/// Created anew in each DataSet method and pointed at that call's command as its
		/// SelectCommand.
		/// </summary>
		private MySqlDataAdapter _dataAdapter; 
		private MySqlParameter _RefCursor;
	

        // Parameters
        private MySqlParameter _ID; 
		/// <summary>
		/// These parameter fields are rebound to the current command by whichever method uses them,
		/// so they hold only the last call's parameters.
		/// </summary>
		private MySqlParameter _USERNAME; 
		private MySqlParameter _LOGIN_USERNAME ;
		private MySqlParameter _NAME; 
		/// <summary>
		/// Bound to P_CSR_GRP_ID in most methods, but to P_GROUP1_ID in the two unauthorized-user
		/// searches and to P_CRG_COM_ID in LoadGroupByUsersCompany.
		/// </summary>
		private MySqlParameter _CSR_GRP_ID; 
		private MySqlParameter _CRG_COM_ID; 
		private MySqlParameter _CREATED_BY;

        
        /// <summary>
        /// P_ERROR_CODE is bound but never read in this class; P_ERROR_MSG is read by name from the
        /// parameter collection after execution by the methods that check it.
        /// </summary>
        private MySqlParameter _ERR_MSG;
        private MySqlParameter _ERR_CODE;
        
        /// <summary>
        /// Returns an open reader over the rows the by-user procedure gives for UserName,
        /// optionally narrowed to one company. Because of CommandBehavior.CloseConnection, closing
        /// the reader closes the connection. Unlike LoadUserGroups, a null or empty UserName is
        /// passed through as given rather than turned into DBNull.
        /// </summary>
        public MySqlDataReader LoadByUserName(string UserName, int? COM_ID)
        {
            try
            {
                _conConnection = new MySqlConnection();
                _cmdCommand = new MySqlCommand();
                
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
                _cmdCommand.CommandType = CommandType.StoredProcedure;
                _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_GROUPS_BY_USER";
                                 
                _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                _USERNAME.Direction = ParameterDirection.Input;
                _USERNAME.Value = UserName;

                _CRG_COM_ID= _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32); 
                _CRG_COM_ID.Direction = ParameterDirection.Input; 
                // A null company becomes DBNull.Value, so the procedure receives SQL NULL: COM_ID
                // 7 is sent as 7, null as NULL.
                _CRG_COM_ID.Value = (COM_ID == null) ? (object)DBNull.Value : COM_ID.Value;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection); 
                // The connection is not disposed on success; it stays open until the caller closes
                // the returned reader.
                _dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection );
                return _dtrDataReader;
            }
            catch (Exception Ex)
            {
                // Checking State avoids closing a connection that never opened; the reader, if the
                // field holds one, is released after the connection.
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
                // The rethrown exception carries the original's message and the original's inner
                // exception, not the original itself, and nothing is logged on this path.
                throw new Exception(Ex.Message, Ex.InnerException);
            }
        }

        /// <summary>
        /// Fills a disconnected DataSet from the same by-user procedure as LoadByUserName, so the
        /// rows remain usable after the using blocks dispose the command and connection. Here a
        /// null or empty UserName becomes DBNull.
        /// </summary>
        public DataSet LoadUserGroups(string UserName, int? COM_ID)
		{
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand(); 
		
			try
			{
				// The nested using blocks dispose the connection and command on every exit,
				// including the return from inside them.
				using(_conConnection)
				{
					using(_cmdCommand)
					{
						DataSet UserGroups = new DataSet();
						_dataAdapter = new MySqlDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;
						_cmdCommand.Connection = _conConnection;
						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_GROUPS_BY_USER";
		 
								
						_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
						_USERNAME.Direction = ParameterDirection.Input;
						_USERNAME.Value =string.IsNullOrEmpty(UserName)?(object)DBNull.Value:UserName;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value =(COM_ID==null)?(object)DBNull.Value:COM_ID.Value;
                        
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
						_dataAdapter.SelectCommand = _cmdCommand; 
						// The result table is named CSR_USERS_GROUPS in this and every other
						// DataSet method of the class, so callers look it up by that name whatever
						// the rows hold.
						_dataAdapter.Fill(UserGroups, "CSR_USERS_GROUPS");
						// The using block would also close the connection; closing here releases
						// it as soon as Fill has buffered the rows.
						_conConnection.Close();
		
		
						return UserGroups;
					}
				}
			}
			catch(Exception Ex)
			{
					_conConnection.Close();
					_cmdCommand.Dispose();
					// WriteErrorLog records the exception, and the text it returns becomes the new
					// message. By the time this catch runs, the using blocks have already disposed
					// both objects.
					throw  new Exception( LogLibrary.WriteErrorLog(Ex),Ex.InnerException);
			}
		}
		
		/// <summary>
		/// Behaves like the two-argument overload called with a null company: P_CRG_COM_ID is
		/// always sent as NULL.
		/// </summary>
		public DataSet LoadUserGroups(string UserName)
		{
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand(); 
		
			try
			{
				using(_conConnection)
				{
					using(_cmdCommand)
					{
						DataSet UserGroups = new DataSet();
						_dataAdapter = new MySqlDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;
						_cmdCommand.Connection = _conConnection;
						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_GROUPS_BY_USER";
		 
								
						_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
						_USERNAME.Direction = ParameterDirection.Input;
						_USERNAME.Value =string.IsNullOrEmpty(UserName)?(object)DBNull.Value:UserName;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = DBNull.Value;
                        
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
						_dataAdapter.SelectCommand = _cmdCommand; 
						_dataAdapter.Fill(UserGroups, "CSR_USERS_GROUPS");
						_conConnection.Close();
		
		
						return UserGroups;
					}
				}
			}
			catch(Exception Ex)
			{
					_conConnection.Close();
					_cmdCommand.Dispose();
					throw  new Exception( LogLibrary.WriteErrorLog(Ex),Ex.InnerException);
			}
		}

		/// <summary>
		/// Fills the rows the not-accessed procedure returns for UserName and LoginUsername within
		/// company COM_ID. Because COM_ID is a plain int, a call with an int argument binds to this
		/// overload rather than the int? one, and the company is always sent as a value.
		/// </summary>
		public DataSet LoadNotAccessedGroupsByUserName(string UserName, int COM_ID, string LoginUsername)
		{
			

			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand(); 

			try
			{
				using(_conConnection)
				{
					using(_cmdCommand)
					{
						DataSet GroupByUser = new DataSet();
						_dataAdapter = new MySqlDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;
						_cmdCommand.Connection = _conConnection;
						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_GROUPS_NOT_ACCESSED";
		 
								
						_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
						_USERNAME.Direction = ParameterDirection.Input;
						// Empty strings are sent as NULL, so "" and null reach the procedure
						// identically; the same holds for LoginUsername below.
						_USERNAME.Value =string.IsNullOrEmpty(UserName)?(object)DBNull.Value:UserName;				

						_LOGIN_USERNAME= _cmdCommand.Parameters.Add("P_LOGIN_USERNAME", MySqlDbType.VarChar);
						_LOGIN_USERNAME.Direction = ParameterDirection.Input;
						_LOGIN_USERNAME.Value =string.IsNullOrEmpty(LoginUsername)?(object)DBNull.Value:LoginUsername;	
						
						_CRG_COM_ID= _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32); 
                        _CRG_COM_ID.Direction = ParameterDirection.Input; 
                        _CRG_COM_ID.Value = COM_ID;		

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
						_dataAdapter.SelectCommand = _cmdCommand; 
						_dataAdapter.Fill(GroupByUser, "CSR_USERS_GROUPS");
						_conConnection.Close();
		
						return GroupByUser;
					}
				}
			}
			catch(Exception Ex)
			{
					_conConnection.Close();
					_cmdCommand.Dispose();
					throw  new Exception( LogLibrary.WriteErrorLog(Ex),Ex.InnerException);
			}
		}
        /// <summary>
        /// Calls the same procedure as the int overload, but a null CRG_COM_ID is sent as NULL. A
        /// call with a literal null or an int? variable resolves here; for a non-null value both
        /// overloads send the same parameters.
        /// </summary>
        public DataSet LoadNotAccessedGroupsByUserName(string UserName, int? CRG_COM_ID, string LoginUsername)
		{
			

			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand(); 

			try
			{
				using(_conConnection)
				{
					using(_cmdCommand)
					{
						DataSet GroupByUser = new DataSet();
						_dataAdapter = new MySqlDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;
						_cmdCommand.Connection = _conConnection;
						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_CSR_USERS_GROUPS_NOT_ACCESSED";
		 
								
						_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
						_USERNAME.Direction = ParameterDirection.Input;
						_USERNAME.Value =string.IsNullOrEmpty(UserName)?(object)DBNull.Value:UserName;				

						_LOGIN_USERNAME= _cmdCommand.Parameters.Add("P_LOGIN_USERNAME", MySqlDbType.VarChar);
						_LOGIN_USERNAME.Direction = ParameterDirection.Input;
						_LOGIN_USERNAME.Value =string.IsNullOrEmpty(LoginUsername)?(object)DBNull.Value:LoginUsername;	
						
						_CRG_COM_ID= _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32); 
                        _CRG_COM_ID.Direction = ParameterDirection.Input; 
                        _CRG_COM_ID.Value = (CRG_COM_ID == null) ? (object)DBNull.Value : CRG_COM_ID.Value;
						

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
						_dataAdapter.SelectCommand = _cmdCommand; 
						_dataAdapter.Fill(GroupByUser, "CSR_USERS_GROUPS");
						_conConnection.Close();
		
						return GroupByUser;
					}
				}
			}
			catch(Exception Ex)
			{
					_conConnection.Close();
					_cmdCommand.Dispose();
					throw  new Exception( LogLibrary.WriteErrorLog(Ex),Ex.InnerException);
			}
		}
	
		/// <summary>
		/// Returns one page of the rows the not-group-users procedure gives for group iGroupID,
		/// with an optional Name filter, and reports the procedure's total row count through
		/// TotalCount. PageSize and PageNo are passed straight through, so their meaning is the
		/// procedure's.
		/// </summary>
		public DataSet LoadNotGroupUsers(int iGroupID, int PageSize, int PageNo, string Name, out int TotalCount, int? CRG_COM_ID, string userName)
		{
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand();
				
			try
			{
				using(_conConnection)
				{
					using(_cmdCommand)
					{
						DataSet NotGroupUsersDataSet = new DataSet ();
						_dataAdapter = new MySqlDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_GetNotGroupUsersByGroupID";
						
						_CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32); 
						_CSR_GRP_ID.Direction = ParameterDirection.Input; 
						_CSR_GRP_ID.Value = iGroupID;

						// Page size and page number are bound through local DbParameter variables
						// rather than fields, since the base type is enough to set direction and
						// value.
						DbParameter p_PAGE_SIZE = _cmdCommand.Parameters.Add("P_PAGE_SIZE",  MySqlDbType.Int32);
						p_PAGE_SIZE.Direction = ParameterDirection.Input ; 
						p_PAGE_SIZE.Value = PageSize;

						DbParameter p_PAGE_NO=_cmdCommand.Parameters.Add("P_PAGE_NO",MySqlDbType.Int32); 
						p_PAGE_NO.Direction = ParameterDirection.Input;
						p_PAGE_NO.Value = PageNo;
											
						_NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
						_NAME.Direction = ParameterDirection.Input;
						_NAME.Value =string.IsNullOrEmpty(Name)?(object)DBNull.Value:Name;
						
						DbParameter p_TOTAL_ROWS =  _cmdCommand.Parameters.Add("P_TOTAL_ROWS",MySqlDbType.Int32);
						p_TOTAL_ROWS.Direction = ParameterDirection.Output;
						// The output starts with no value; the procedure supplies the total, which
						// the code reads after Fill has consumed the rows and the connection is
						// closed.
						p_TOTAL_ROWS.Value = null;


                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = (CRG_COM_ID == null) ? (object)DBNull.Value : CRG_COM_ID.Value;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        // userName is sent as given, so an empty string is not turned into NULL
                        // here, unlike Name.
                        _USERNAME.Value = userName;
                        

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
						_dataAdapter.SelectCommand = _cmdCommand; 
						_dataAdapter.Fill(NotGroupUsersDataSet, "CSR_USERS_GROUPS");
						_conConnection.Close();
						// The output is converted through its string form: a total of 42 gives
						// TotalCount 42. A missing total makes this line throw, so TotalCount is
						// assigned only on success, and the catch logs the failure.
						TotalCount = Convert.ToInt32(_cmdCommand.Parameters["P_TOTAL_ROWS"].Value.ToString());

						return NotGroupUsersDataSet;
					}
				}
			}
			catch(Exception Ex)
			{
				_conConnection.Close();
				_cmdCommand.Dispose();
				throw  new Exception( LogLibrary.WriteErrorLog(Ex),Ex.InnerException);
			}
		}

		/// <summary>
		/// Paged, name-filtered query on the group-users procedure, the counterpart of
		/// LoadNotGroupUsers. The parameter order differs from that method: Name comes before the
		/// paging values, and userName comes before the company.
		/// </summary>
		public DataSet LoadGroupUsers(int iGroupID, string Name,int PageSize, int PageNo, out int TotalCount, string userName, int? CRG_COM_ID)
		{
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand();
				
			try
			{
				using(_conConnection)
				{
					using(_cmdCommand)
					{
						DataSet GroupUsersDataSet = new DataSet ();
						_dataAdapter = new MySqlDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_GetGroupUsersByGroupID";

						
						_CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32); 
						_CSR_GRP_ID.Direction = ParameterDirection.Input; 
						_CSR_GRP_ID.Value = iGroupID;


						_NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
						_NAME.Direction = ParameterDirection.Input;
						_NAME.Value =string.IsNullOrEmpty(Name)?(object)DBNull.Value:Name;
						

						DbParameter p_PAGE_SIZE = _cmdCommand.Parameters.Add("P_PAGE_SIZE",  MySqlDbType.Int32);
						p_PAGE_SIZE.Direction = ParameterDirection.Input ; 
						p_PAGE_SIZE.Value = PageSize;

						DbParameter p_PAGE_NO=_cmdCommand.Parameters.Add("P_PAGE_NO",MySqlDbType.Int32); 
						p_PAGE_NO.Direction = ParameterDirection.Input;
						p_PAGE_NO.Value = PageNo;
											
						
						
						DbParameter p_TOTAL_ROWS =  _cmdCommand.Parameters.Add("P_TOTAL_ROWS",MySqlDbType.Int32);
						p_TOTAL_ROWS.Direction = ParameterDirection.Output;
						p_TOTAL_ROWS.Value = null;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = userName;

                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // Both null and -1 mean no company: CRG_COM_ID null or -1 sends NULL, and
                        // 3 sends 3. Only this method in the class treats -1 this way.
                        _CRG_COM_ID.Value = (CRG_COM_ID == null || CRG_COM_ID == -1) ? (object)DBNull.Value : CRG_COM_ID.Value;

						

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
						_dataAdapter.SelectCommand = _cmdCommand; 
						_dataAdapter.Fill(GroupUsersDataSet, "CSR_USERS_GROUPS");
						_conConnection.Close();
						TotalCount = Convert.ToInt32(_cmdCommand.Parameters["P_TOTAL_ROWS"].Value.ToString());

						return GroupUsersDataSet;
					}
				}
				
			}
			catch(Exception Ex)
			{
				_conConnection.Close();
				_cmdCommand.Dispose();
				throw  new Exception( LogLibrary.WriteErrorLog(Ex),Ex.InnerException);
			}
		}

        
        /// <summary>
        /// Unpaged call to the same group-users procedure. Name, page size, page number and user
        /// name are all NULL; only the group and the optional company are set. The total-rows
        /// output is bound but not read, so no count is returned.
        /// </summary>
        public DataSet LoadGroupUsers(int iGroupID, int? COM_ID)
        {
            _conConnection = new MySqlConnection();
            _cmdCommand = new MySqlCommand();
				
            try
            {
                using (_conConnection)
                {
                    using (_cmdCommand)
                    {
                        DataSet GroupUsersDataSet = new DataSet();
                        _dataAdapter = new MySqlDataAdapter();

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
                        _cmdCommand.CommandType = CommandType.StoredProcedure;
                        _cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_GetGroupUsersByGroupID";


                        _CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32);
                        _CSR_GRP_ID.Direction = ParameterDirection.Input;
                        _CSR_GRP_ID.Value = iGroupID;

                        _NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
                        _NAME.Direction = ParameterDirection.Input;
                        _NAME.Value = DBNull.Value;

                        DbParameter p_PAGE_SIZE = _cmdCommand.Parameters.Add("P_PAGE_SIZE", MySqlDbType.Int32);
                        p_PAGE_SIZE.Direction = ParameterDirection.Input;
                        p_PAGE_SIZE.Value = DBNull.Value;

                        DbParameter p_PAGE_NO = _cmdCommand.Parameters.Add("P_PAGE_NO", MySqlDbType.Int32);
                        p_PAGE_NO.Direction = ParameterDirection.Input;
                        p_PAGE_NO.Value = DBNull.Value;

                        DbParameter p_TOTAL_ROWS = _cmdCommand.Parameters.Add("P_TOTAL_ROWS", MySqlDbType.Int32);
                        p_TOTAL_ROWS.Direction = ParameterDirection.Output;
                        p_TOTAL_ROWS.Value = null;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = DBNull.Value;
                        
                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = (COM_ID == null) ? (object)DBNull.Value : COM_ID.Value;



                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
                        _dataAdapter.SelectCommand = _cmdCommand;
                        _dataAdapter.Fill(GroupUsersDataSet, "CSR_USERS_GROUPS");
                        _conConnection.Close();

                        return GroupUsersDataSet;
                    }
                }

            }
            catch (Exception Ex)
            {
                _conConnection.Close();
                _cmdCommand.Dispose();
                throw new Exception(LogLibrary.WriteErrorLog(Ex), Ex.InnerException);
            }
        }

        
		/// <summary>
		/// Reader version of the unpaged group-users query, with the company also NULL. The caller
		/// owns the returned reader, and closing it closes the connection.
		/// </summary>
		public MySqlDataReader LoadGroupByUsers(int iGroupID)
		{
			try
			{
				_conConnection = new MySqlConnection(); 
				_cmdCommand = new MySqlCommand();
		
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
				_cmdCommand.CommandType = CommandType.StoredProcedure;
				_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_GetGroupUsersByGroupID";

				_CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32); 
				_CSR_GRP_ID.Direction = ParameterDirection.Input; 
				_CSR_GRP_ID.Value = iGroupID;

				_NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
				_NAME.Direction = ParameterDirection.Input;
				_NAME.Value = DBNull.Value;

				DbParameter p_PAGE_SIZE = _cmdCommand.Parameters.Add("P_PAGE_SIZE", MySqlDbType.Int32);
				p_PAGE_SIZE.Direction = ParameterDirection.Input;
				p_PAGE_SIZE.Value = DBNull.Value;

				DbParameter p_PAGE_NO = _cmdCommand.Parameters.Add("P_PAGE_NO", MySqlDbType.Int32);
				p_PAGE_NO.Direction = ParameterDirection.Input;
				p_PAGE_NO.Value = DBNull.Value;

				DbParameter p_TOTAL_ROWS = _cmdCommand.Parameters.Add("P_TOTAL_ROWS", MySqlDbType.Int32);
				p_TOTAL_ROWS.Direction = ParameterDirection.Output;
				p_TOTAL_ROWS.Value = null;

				_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
				_USERNAME.Direction = ParameterDirection.Input;
				_USERNAME.Value = DBNull.Value;

				_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
				_CRG_COM_ID.Direction = ParameterDirection.Input;
				_CRG_COM_ID.Value = DBNull.Value;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
				// The inner catch releases the connection and reader and rethrows. That rethrow is
				// then caught by the outer catch, which closes again and logs, so an execution
				// failure is wrapped twice and logged once.
				try
				{
					_dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection ); 
					
					return _dtrDataReader;
				}
				catch(Exception Ex)
				{
					if (_conConnection.State == ConnectionState.Open )
					{
						_conConnection.Close();
						_conConnection.Dispose();
					}
					if (_dtrDataReader !=  null)
					{
						_dtrDataReader.Close();
						_dtrDataReader.Dispose();
					}
        
					throw new Exception(Ex.Message ,Ex.InnerException );
				}
		
			}
			catch(Exception Ex)
			{
				_conConnection.Close();
				_cmdCommand.Dispose();
				throw  new Exception( LogLibrary.WriteErrorLog(Ex),Ex.InnerException);
			}
		}
	
	
		#region GetUnAuthorizedUsers
		
		/// <summary>
		/// Returns one page of the rows the unauthorized-users procedure gives for the pair
		/// GroupID1 and GroupID2, optionally narrowed by company, with the procedure's total in
		/// TotalCount. userName is passed as given.
		/// </summary>
		public DataSet GetUnAuthorizedUsers(int GroupID1, int GroupID2,
			int PageSize, int PageNo,out int TotalCount, int? CRG_COM_ID, string userName)
		{
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand(); 
			
			try
			{
				using(_conConnection)
				{
					using(_cmdCommand)
					{
						DataSet GetUnAuthorizedUsersDataSet = new DataSet();
						_dataAdapter = new MySqlDataAdapter();		

                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_GetUnAuthorizedUsersByGroupID";
						
		 			
						// The first group goes through the _CSR_GRP_ID field but is bound under
						// the name P_GROUP1_ID.
						_CSR_GRP_ID = _cmdCommand.Parameters.Add("P_GROUP1_ID", MySqlDbType.Int32); 
						_CSR_GRP_ID.Direction = ParameterDirection.Input; 
						_CSR_GRP_ID.Value = GroupID1;

	
						DbParameter p_GROUP2_ID = _cmdCommand.Parameters.Add("P_GROUP2_ID",MySqlDbType.Int32); 
						p_GROUP2_ID.Direction = ParameterDirection.Input;
						p_GROUP2_ID.Value = GroupID2;


						DbParameter p_PAGE_SIZE=_cmdCommand.Parameters.Add("P_PAGE_SIZE", MySqlDbType.Int32);
						p_PAGE_SIZE.Direction = ParameterDirection.Input;
						p_PAGE_SIZE.Value = PageSize;

						DbParameter p_PAGE_NO=_cmdCommand.Parameters.Add("P_PAGE_NO",MySqlDbType.Int32);
						p_PAGE_NO.Direction = ParameterDirection.Input;
						p_PAGE_NO.Value = PageNo;
						
						DbParameter p_TOTAL_ROWS =  _cmdCommand.Parameters.Add("P_TOTAL_ROWS",MySqlDbType.Int32);
						p_TOTAL_ROWS.Direction = ParameterDirection.Output;
						p_TOTAL_ROWS.Value = null;


                        _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        _CRG_COM_ID.Value = (CRG_COM_ID == null) ? (object)DBNull.Value : CRG_COM_ID.Value;

                        _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                        _USERNAME.Direction = ParameterDirection.Input;
                        _USERNAME.Value = userName;


                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
						_dataAdapter.SelectCommand = _cmdCommand; 
						_dataAdapter.Fill(GetUnAuthorizedUsersDataSet, "CSR_USERS_GROUPS");

						_conConnection.Close();
						// Read after Close, as in LoadNotGroupUsers; a missing total throws before
						// TotalCount is set.
						TotalCount = Convert.ToInt32(_cmdCommand.Parameters["P_TOTAL_ROWS"].Value.ToString());

						return GetUnAuthorizedUsersDataSet ; 
					}
				}
				
			}
			catch(Exception Ex)
			{
				_conConnection.Close();
				_cmdCommand.Dispose();
				throw  new Exception( LogLibrary.WriteErrorLog(Ex),Ex.InnerException);
			}
		}
		#endregion

		#region GetUnAuthorizedUsersByGrouupAndName
		
		/// <summary>
		/// Like GetUnAuthorizedUsers, but calls a separate procedure that also takes a name filter,
		/// and the second group is optional.
		/// </summary>
		public DataSet GetUnAuthorizedUsersByGrouupAndName(int GroupID1, int? GroupID2, string Name ,
            int PageSize, int PageNo,out int TotalCount, int? CRG_COM_ID, string userName)
			{
				_conConnection = new MySqlConnection();
				_cmdCommand = new MySqlCommand(); 
			
				try
				{
					using(_conConnection)
					{
						using(_cmdCommand)
						{
							DataSet GetUnAuthorizedUsersDataSet = new DataSet();
							_dataAdapter = new MySqlDataAdapter();		

                            _conConnection.ConnectionString = _ConnectionString;
                            _cmdCommand.Connection = _conConnection;
							_cmdCommand.CommandType = CommandType.StoredProcedure;
							_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_GetUnAuthUsersByGroupIDAndName";
		 			
							_CSR_GRP_ID = _cmdCommand.Parameters.Add("P_GROUP1_ID", MySqlDbType.Int32); 
							_CSR_GRP_ID.Direction = ParameterDirection.Input; 
							_CSR_GRP_ID.Value = GroupID1;
	
							DbParameter p_GROUP2_ID = _cmdCommand.Parameters.Add("P_GROUP2_ID",MySqlDbType.Int32); 
							p_GROUP2_ID.Direction = ParameterDirection.Input;
							// A null second group is sent as -1, not NULL: GroupID2 null sends -1,
							// and 12 sends 12. In the non-null case the int? is boxed, which
							// stores the plain int.
							p_GROUP2_ID.Value = (GroupID2 == null) ? -1 : (object)GroupID2;

							_NAME = _cmdCommand.Parameters.Add("P_NAME", MySqlDbType.VarChar);
							_NAME.Direction = ParameterDirection.Input;
							// Empty names become NULL, so "" and null reach the procedure
							// identically.
							_NAME.Value =string.IsNullOrEmpty(Name)?(object)DBNull.Value:Name;	


							DbParameter p_PAGE_SIZE=_cmdCommand.Parameters.Add("P_PAGE_SIZE", MySqlDbType.Int32);
							p_PAGE_SIZE.Direction = ParameterDirection.Input;
							p_PAGE_SIZE.Value = PageSize;

							DbParameter p_PAGE_NO=_cmdCommand.Parameters.Add("P_PAGE_NO",MySqlDbType.Int32);
							p_PAGE_NO.Direction = ParameterDirection.Input;
							p_PAGE_NO.Value = PageNo;
						
							DbParameter p_TOTAL_ROWS =  _cmdCommand.Parameters.Add("P_TOTAL_ROWS",MySqlDbType.Int32);
							p_TOTAL_ROWS.Direction = ParameterDirection.Output;
							p_TOTAL_ROWS.Value = null;

                            _CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
                            _CRG_COM_ID.Direction = ParameterDirection.Input;
                            _CRG_COM_ID.Value = (CRG_COM_ID == null) ? (object)DBNull.Value : CRG_COM_ID.Value;

                            _USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
                            _USERNAME.Direction = ParameterDirection.Input;
                            _USERNAME.Value = userName;

                            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
							_dataAdapter.SelectCommand = _cmdCommand; 
							_dataAdapter.Fill(GetUnAuthorizedUsersDataSet, "CSR_USERS_GROUPS");

							_conConnection.Close();
							TotalCount = Convert.ToInt32(_cmdCommand.Parameters["P_TOTAL_ROWS"].Value.ToString());

							return GetUnAuthorizedUsersDataSet ; 
						}
					}
				
				}
				catch(Exception Ex)
				{
						_conConnection.Close();
						_cmdCommand.Dispose();
					throw  new Exception( LogLibrary.WriteErrorLog(Ex),Ex.InnerException);
				}
			}
		#endregion

		#region Insert
		/// <summary>
		/// Inserts a user, group and company link and returns the ID the procedure writes to P_ID,
		/// or 0 when that output reads as the text null. When directory integration is on and the
		/// trusted root matches, the user is first added to the directory group. A failure there
		/// returns 0, leaves the error key in strMSG and writes nothing to the database.
		/// </summary>
		public int InsertToUserHasAccessOnGroupCom(int ID, string USERNAME, int CSR_GRP_ID , int? COM_ID, string CreatedBy, ref string strMSG)
		{
			try
			{
                string Err_Msg = null;
                int iReturn = 0;
                string mystring = null;

                // Added check AD
                if (JalvoTro.DAL.ActiveDirectory.ADUtility.ADIntegration == "On" && JalvoTro.DAL.ActiveDirectory.ADUtility.TrustedRoot == "Mibera")
                {
                    JoinUserToADGroup(USERNAME, CSR_GRP_ID, ref strMSG);
                    if (!String.IsNullOrEmpty(strMSG))
                        return 0;
                }

				_conConnection = new MySqlConnection();
				_cmdCommand = new MySqlCommand(); 
			
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
				_cmdCommand.CommandType = CommandType.StoredProcedure;
				_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_USERS_GROUPS_INSERT_ACCESS_COM"; 

				// The error outputs are given Size 4000 so the driver has room for variable-length
				// text returned by the procedure.
				_ERR_CODE= _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
				_ERR_CODE.Direction = ParameterDirection.Output;
				_ERR_CODE.Value = null;
				_ERR_CODE.Size = 4000;

				_ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
				_ERR_MSG.Direction = ParameterDirection.Output;
				_ERR_MSG.Value = null;
				_ERR_MSG.Size = 4000;
            
				// P_ID is an output. The procedure writes the ID that this method returns, and the
				// ID argument only seeds the parameter's Value.
				_ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
				_ID.Direction = ParameterDirection.Output;
				_ID.Value = ID;
				_ID.Size = 4000;
 
				_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
				_USERNAME.Direction = ParameterDirection.Input;
				_USERNAME.Value = USERNAME;

				_CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32); 
				_CSR_GRP_ID.Direction = ParameterDirection.Input; 
				_CSR_GRP_ID.Value = CSR_GRP_ID;

				_CRG_COM_ID= _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32); 
                _CRG_COM_ID.Direction = ParameterDirection.Input; 
                _CRG_COM_ID.Value = (COM_ID == null) ? (object)DBNull.Value : COM_ID.Value;

				_CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarChar);
				_CREATED_BY.Direction = ParameterDirection.Input;
				_CREATED_BY.Value = CreatedBy;
                
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
				_cmdCommand.ExecuteNonQuery();
                // The ID is tested as text: the literal string null gives 0; otherwise the text is
                // parsed, so an output of 15 returns 15.
                mystring = _cmdCommand.Parameters["P_ID"].Value.ToString();
                if (mystring != null && mystring != "null")
                { iReturn = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString()); }
                else
                { iReturn = 0; }
                // Any error message other than the literal text null is thrown after iReturn is
                // computed, so the ID is discarded and the catch logs the message.
                Err_Msg = (_cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString());
                if (Err_Msg != null && Err_Msg != "null")
                { throw new Exception(Err_Msg.ToString()); }
				_conConnection.Close();

				return iReturn ; 
			}
			catch(Exception Ex)
			{
				_conConnection.Close();
				_cmdCommand.Dispose();
                // Unlike most methods here, the new exception carries no inner exception; only the
                // logged text survives.
                throw new Exception(LogLibrary.WriteErrorLog(Ex));
			}
			
		}
        
        
		/// <summary>
		/// Calls the same insert procedure as InsertToUserHasAccessOnGroupCom, but with no
		/// directory step and no early return. The ID is parsed without the null-text check, so an
		/// ID output that is not numeric text throws here, whereas the other insert returns 0 for
		/// the text null.
		/// </summary>
		public int InsertAD(int ID, string USERNAME, int CSR_GRP_ID, int? CRG_COM_ID, string CreatedBy, ref string strMSG)
		{
			try
			{
				_conConnection = new MySqlConnection();
				_cmdCommand = new MySqlCommand(); 
			
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
				_cmdCommand.CommandType = CommandType.StoredProcedure;
				_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_USERS_GROUPS_INSERT_ACCESS_COM"; 

				_ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
				_ERR_CODE.Direction = ParameterDirection.Output;
				_ERR_CODE.Size = 4000;

				_ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
				// As in InsertToUserHasAccessOnGroupCom, the procedure returns the new ID in P_ID.
				_ID.Direction = ParameterDirection.Output;
				_ID.Value = ID;
 
				_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
				_USERNAME.Direction = ParameterDirection.Input;
				_USERNAME.Value = USERNAME;

				_CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32); 
				_CSR_GRP_ID.Direction = ParameterDirection.Input; 
				_CSR_GRP_ID.Value = CSR_GRP_ID;

				_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
				_CRG_COM_ID.Direction = ParameterDirection.Input;
				_CRG_COM_ID.Value = CRG_COM_ID.HasValue ? CRG_COM_ID.Value : (object)DBNull.Value;

				_CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarChar);
				_CREATED_BY.Direction = ParameterDirection.Input;
				_CREATED_BY.Value = CreatedBy;
            
				DbParameter p_ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
				p_ERR_MSG.Direction = ParameterDirection.Output;
				p_ERR_MSG.Value = null;
				// The message output is sized 200 here and 4000 in the other insert, although both
				// call the same procedure.
				p_ERR_MSG.Size = 200;

                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
				_cmdCommand.ExecuteNonQuery(); 
				int iReturn = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
				// strMSG receives the text of the message output on every successful execution,
				// whatever the caller passed in, and that same text decides whether the next line
				// throws.
				strMSG = (_cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString());
				if( strMSG != null && strMSG != "null" )
					throw new Exception(strMSG.ToString());

				_conConnection.Close();

				return iReturn ; 
			}
			catch(Exception Ex)
			{
				_conConnection.Close();
				_cmdCommand.Dispose();
				throw  new Exception( LogLibrary.WriteErrorLog(Ex),Ex.InnerException);
			}
			
		}

		#endregion
	    
		#region JoinUserToADGroup
		/// <summary>
		/// Adds the user to the directory group whose name belongs to the given group ID.
		/// </summary>
		private void JoinUserToADGroup(string USERNAME, int CSR_GRP_ID,ref string ErrMsg)
		{
			// Only the group name from the load is used; the other loaded fields are ignored. Any
			// exception from the load or the directory call is swallowed and reported only by
			// setting ErrMsg to the fixed key in the catch; on success ErrMsg is left untouched.
			try
			{            
				// Each ref argument must be definitely assigned before the call, so every local
				// gets a placeholder that the load can overwrite; strGRP_NM keeps its initial
				// value if the load leaves it alone.
				string strGRP_NM  = "";
				string strGRP_DESC = "";
				string strGRP_GTYPE   = "";
				int iGRP_GUSAGE = 0;
				DateTime dGRP_CRT = DateTime.Now;
				int iGRP_CUST_ID = 0;
				int iGRP_PARNT_ID = 0;
				int iGRP_MGR_GRP_A = 0;
				int iGRP_MGR_GRP_V = 0;
				int iGRP_MGR_GRP_E = 0; 
				int iGRP_MGR_GRP_C = 0;
				int iGRP_MGR_GRP_D = 0;
				int iGRP_MGR_GRP_M = 0;
				string strGRP_MOD_BY = "";
				int result = 0;
				int iGRP_LDAP = 0;
				int iGRP_RESERVED = 0;
                
                
                // The group row is read through the Oracle or the MySQL group class, chosen by
                // UtilitiesBLL.CurrentDBType, even though this class itself uses MySQL types
                // throughout.
                if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
                {
                    DataBase.GROUPS_DAL group = new DataBase.GROUPS_DAL();
                    group.Load(ref CSR_GRP_ID
                        , ref strGRP_NM
                        , ref strGRP_DESC
                        , ref strGRP_GTYPE
                        , ref iGRP_GUSAGE
                        , ref dGRP_CRT
                        , ref iGRP_CUST_ID
                        , ref iGRP_PARNT_ID
                        , ref iGRP_MGR_GRP_A
                        , ref iGRP_MGR_GRP_V
                        , ref iGRP_MGR_GRP_E
                        , ref iGRP_MGR_GRP_C
                        , ref iGRP_MGR_GRP_D
                        , ref iGRP_MGR_GRP_M
                        , ref strGRP_MOD_BY
                        , ref result
                        , ref iGRP_LDAP
                        , ref iGRP_RESERVED);
                }
                else
                {
                    DataBase.GROUPS_DAL_MySQL group = new DataBase.GROUPS_DAL_MySQL();
                    group.Load(ref CSR_GRP_ID
                        , ref strGRP_NM
                        , ref strGRP_DESC
                        , ref strGRP_GTYPE
                        , ref iGRP_GUSAGE
                        , ref dGRP_CRT
                        , ref iGRP_CUST_ID
                        , ref iGRP_PARNT_ID
                        , ref iGRP_MGR_GRP_A
                        , ref iGRP_MGR_GRP_V
                        , ref iGRP_MGR_GRP_E
                        , ref iGRP_MGR_GRP_C
                        , ref iGRP_MGR_GRP_D
                        , ref iGRP_MGR_GRP_M
                        , ref strGRP_MOD_BY
                        , ref result
                        , ref iGRP_LDAP
                        , ref iGRP_RESERVED);
                }


					// The directory call identifies the group by its name, not by CSR_GRP_ID, so
					// the loaded name must match the directory group's name.
					JalvoTro.DAL.ActiveDirectory.ADManager.AddUserToGroupByNames(
						USERNAME, strGRP_NM);
            
			}
			catch(Exception)
			{
				ErrMsg = "ErrJoinUserToADGroup";
			}
			
		}
		#endregion

		#region Delete
		/// <summary>
		/// Runs the delete procedure for row ID with no directory step, no logging and no check of
		/// the error output. An exception propagates unwrapped and unlogged.
		/// </summary>
		public void DeleteAD(int ID)
		{
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand(); 
			
            _conConnection.ConnectionString = _ConnectionString;
			_cmdCommand.Connection = _conConnection;
			_cmdCommand.CommandType = CommandType.StoredProcedure;
			_cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_GROUPS_Delete"; 
			
			_ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
			_ID.Direction = ParameterDirection.Input;
			_ID.Value = ID;

			// The procedure is the one Delete calls and needs all of its parameters: the user,
			// company and creator go unset, and the outputs are not read.
			_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
			_USERNAME.Direction = ParameterDirection.Input;
			_USERNAME.Value = null;

			_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
			_CRG_COM_ID.Direction = ParameterDirection.Input;
			_CRG_COM_ID.Value = null;

			_ERR_CODE = _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
			_ERR_CODE.Direction = ParameterDirection.Output;
			_ERR_CODE.Size = 4000;

			_ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
			_ERR_MSG.Direction = ParameterDirection.Output;
			_ERR_MSG.Size = 4000;

			_CREATED_BY = _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarChar);
			_CREATED_BY.Direction = ParameterDirection.Input;
			_CREATED_BY.Value = null;

            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
			_cmdCommand.ExecuteNonQuery();
			_conConnection.Close();
		}
		/// <summary>
		/// Removes the user from the directory group whose name belongs to the given group ID.
		/// </summary>
		private void DisjoinUserFromADGroup(string USERNAME, int CSR_GRP_ID,ref string ErrMsg)
		{
			// Mirrors JoinUserToADGroup: the same group lookup by database type, then removal
			// instead of addition. Any failure only sets ErrMsg to this method's own fixed key.
			try
			{
				string strGRP_NM  = "";
				string strGRP_DESC = "";
				string strGRP_GTYPE   = "";
				int iGRP_GUSAGE = 0;
				DateTime dGRP_CRT = DateTime.Now;
				int iGRP_CUST_ID = 0;
				int iGRP_PARNT_ID = 0;
				int iGRP_MGR_GRP_A = 0;
				int iGRP_MGR_GRP_V = 0;
				int iGRP_MGR_GRP_E = 0; 
				int iGRP_MGR_GRP_C = 0;
				int iGRP_MGR_GRP_D = 0;
				int iGRP_MGR_GRP_M = 0;
				string strGRP_MOD_BY = "";
				int result = 0;
				int iGRP_LDAP = 0;
				int iGRP_RESERVED = 0;
                
                if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
                {
                    DataBase.GROUPS_DAL group = new DataBase.GROUPS_DAL();
                    group.Load(ref CSR_GRP_ID
                        , ref strGRP_NM
                        , ref strGRP_DESC
                        , ref strGRP_GTYPE
                        , ref iGRP_GUSAGE
                        , ref dGRP_CRT
                        , ref iGRP_CUST_ID
                        , ref iGRP_PARNT_ID
                        , ref iGRP_MGR_GRP_A
                        , ref iGRP_MGR_GRP_V
                        , ref iGRP_MGR_GRP_E
                        , ref iGRP_MGR_GRP_C
                        , ref iGRP_MGR_GRP_D
                        , ref iGRP_MGR_GRP_M
                        , ref strGRP_MOD_BY
                        , ref result
                        , ref iGRP_LDAP
                        , ref iGRP_RESERVED);
                }
                else
                {
                    DataBase.GROUPS_DAL_MySQL group = new DataBase.GROUPS_DAL_MySQL();
                    group.Load(ref CSR_GRP_ID
                        , ref strGRP_NM
                        , ref strGRP_DESC
                        , ref strGRP_GTYPE
                        , ref iGRP_GUSAGE
                        , ref dGRP_CRT
                        , ref iGRP_CUST_ID
                        , ref iGRP_PARNT_ID
                        , ref iGRP_MGR_GRP_A
                        , ref iGRP_MGR_GRP_V
                        , ref iGRP_MGR_GRP_E
                        , ref iGRP_MGR_GRP_C
                        , ref iGRP_MGR_GRP_D
                        , ref iGRP_MGR_GRP_M
                        , ref strGRP_MOD_BY
                        , ref result
                        , ref iGRP_LDAP
                        , ref iGRP_RESERVED);
                }

					// Delete calls this before the database row is removed, so the directory
					// removal has already happened even if the later delete fails.
					JalvoTro.DAL.ActiveDirectory.ADManager.RemoveUserFromGroupByNames(USERNAME, strGRP_NM);
				
			}
			catch(Exception)
			{
				ErrMsg = "DisjoinUserFromADGroup";
			}			
		}
		#endregion
 
		#region LoadGroupUser and Company
		/// <summary>
		/// Asks the procedure for the ID linking USERNAME to Company_ID and returns it from P_ID.
		/// There is no try/catch, so a failure or a non-numeric output propagates unwrapped and
		/// unlogged.
		/// </summary>
		public int LoadGroupByUsersCompany(string USERNAME, int Company_ID)
		{
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand(); 
			
            _conConnection.ConnectionString = _ConnectionString;
            _cmdCommand.Connection = _conConnection;
			_cmdCommand.CommandType = CommandType.StoredProcedure;
			_cmdCommand.CommandText = "DBPKG_SECURITY_BUSINESS_LOADBY_GROUP_USER_AND_COM_ID"; 

			_USERNAME= _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
			_USERNAME.Direction = ParameterDirection.Input;
			_USERNAME.Value = USERNAME;

			// The company ID is held in the _CSR_GRP_ID field but bound under the name
			// P_CRG_COM_ID.
			_CSR_GRP_ID= _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32); 
			_CSR_GRP_ID.Direction = ParameterDirection.Input;
			_CSR_GRP_ID.Value = Company_ID;
			_ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
			_ID.Direction = ParameterDirection.Output;
            JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
			_cmdCommand.ExecuteNonQuery();
			int iReturn = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
			_conConnection.Close();
			
			return iReturn ;	
		}
		#endregion

		/// <summary>
		/// Removes one user-group row by ID. When directory integration is on, it first loads that
		/// row to find the user and group, then removes the user from the directory group. This
		/// test checks only ADIntegration, not the trusted root that
		/// InsertToUserHasAccessOnGroupCom also requires.
		/// </summary>
		public void Delete(int ID, int? COM_ID,string userName, ref string strMSG, string CREATED_BY)
		{
			if(JalvoTro.DAL.ActiveDirectory.ADUtility.ADIntegration == "On")
			{
				string USERNAME  = "";
				int CSR_GRP_ID   = 0;

				// Load overwrites USERNAME and CSR_GRP_ID only when the row exists; with no row
				// they keep their initial values, and the directory removal runs with them.
				Load(ref ID, ref USERNAME, ref CSR_GRP_ID); 

				// A directory failure only sets strMSG; it does not stop the database delete
				// below.
				DisjoinUserFromADGroup(USERNAME, CSR_GRP_ID, ref strMSG);

			}

			string Err_Msg  = null;
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand(); 
			try
			{
				using(_conConnection)
				{
					using(_cmdCommand)
					{
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_GROUPS_Delete"; 

						_ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
						_ID.Direction = ParameterDirection.Input;
						_ID.Value = ID;

						_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
						_USERNAME.Direction = ParameterDirection.Input;
						// userName and CREATED_BY are separate arguments: the first fills
						// P_USERNAME, the second P_CREATED_BY.
						_USERNAME.Value = userName;

						_CRG_COM_ID=_cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
						_CRG_COM_ID.Direction = ParameterDirection.Input; 
						// Assigning the int? directly boxes a null COM_ID to a null reference
						// rather than DBNull.Value; a value such as 4 is boxed as the int 4.
						_CRG_COM_ID.Value = COM_ID;

						_ERR_CODE= _cmdCommand.Parameters.Add("P_ERROR_CODE", MySqlDbType.VarChar);
						_ERR_CODE.Direction = ParameterDirection.Output;
						_ERR_CODE.Value = null;

						_ERR_MSG = _cmdCommand.Parameters.Add("P_ERROR_MSG", MySqlDbType.VarChar);
						_ERR_MSG.Direction = ParameterDirection.Output;
						_ERR_MSG.Value = null;

						_CREATED_BY= _cmdCommand.Parameters.Add("P_CREATED_BY", MySqlDbType.VarChar);
						_CREATED_BY.Direction = ParameterDirection.Input; 
						_CREATED_BY.Value = CREATED_BY;


                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
						_cmdCommand.ExecuteNonQuery();
						// The method throws when the message output is anything but the literal
						// text null; the catch then logs and wraps it.
						Err_Msg = (_cmdCommand.Parameters["P_ERROR_MSG"].Value.ToString());
						if(Err_Msg != null && Err_Msg!="null")
							throw new Exception(Err_Msg.ToString());
					}
				}
	
				

			}
			catch(Exception ex)
			{
				// Only the logged text is kept. The finally block runs after the using blocks, on
				// both the success and the failure path.
				throw  new Exception( LogLibrary.WriteErrorLog(ex));
			}
			finally
			{
				_conConnection.Close();
			}
		}
		

		/// <summary>
		/// Inserts a row through the core insert procedure, with no creator, no error outputs and
		/// no directory step, and returns the P_ID output as an int.
		/// </summary>
		public int Insert(int ID, string USERNAME, int CSR_GRP_ID , int? CRG_COM_ID)
		{
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand(); 
			
			try
			{
				using(_conConnection)
				{
					using(_cmdCommand)
					{
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_GROUPS_INSERT"; 

						_ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
						_ID.Direction = ParameterDirection.Output;
						_ID.Value = ID;

						
						_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
						_USERNAME.Direction = ParameterDirection.Input;
						_USERNAME.Value = USERNAME;

		
						_CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32); 
						_CSR_GRP_ID.Direction = ParameterDirection.Input; 
						_CSR_GRP_ID.Value = CSR_GRP_ID;

						_CRG_COM_ID= _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32); 
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // A non-null company is boxed from the int?, which stores the plain int,
                        // so 9 is sent as 9.
                        _CRG_COM_ID.Value = (CRG_COM_ID == null)? (object)DBNull.Value: CRG_COM_ID;
                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
						_cmdCommand.ExecuteNonQuery();
						// Parsed without a null-text check, so a non-numeric ID output throws and
						// reaches the catch.
						int iReturn = Convert.ToInt32(_cmdCommand.Parameters["P_ID"].Value.ToString());
						_conConnection.Close();

						return iReturn ; 
					}
				}
				
			}
			catch(Exception Ex)
			{
				_conConnection.Close();
				_cmdCommand.Dispose();
				throw  new Exception( LogLibrary.WriteErrorLog(Ex),Ex.InnerException);
			}
		}

		/// <summary>
		/// Reads one row by ID into the three ref arguments. When the procedure returns no rows,
		/// the arguments keep the values passed in, which is how Delete's initial values survive a
		/// missing row.
		/// </summary>
		public void Load(ref int ID, ref string USERNAME, ref int CSR_GRP_ID)
		{
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand(); 
			try
			{
				using(_conConnection)
				{
					using(_cmdCommand)
					{
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_GROUPS_Load"; 

						_ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
						_ID.Direction = ParameterDirection.Input;
						_ID.Value = ID;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
						_dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection ); 
						// Only the first row is read; any further rows are ignored.
						if(_dtrDataReader.HasRows)
						{
							_dtrDataReader.Read();
							ID = Convert.ToInt32(_dtrDataReader["ID"]);
							USERNAME = Convert.ToString(_dtrDataReader["USERNAME"]);
							CSR_GRP_ID = Convert.ToInt32(_dtrDataReader["CSR_GRP_ID"]);
						}
						// The reader was opened with CloseConnection, so closing it also closes
						// the connection; the explicit Close and Dispose calls and the using
						// blocks then run against a connection that is already closed.
						_dtrDataReader.Close();
						_dtrDataReader.Dispose();
						_conConnection.Close();
						_conConnection.Dispose();
					}
				}
				
			}
			catch(Exception Ex)
			{
				_conConnection.Close();
				_cmdCommand.Dispose();
				throw  new Exception( LogLibrary.WriteErrorLog(Ex),Ex.InnerException);
			}
		}

		/// <summary>
		/// Returns an open reader over the rows the load-all procedure gives for company COM_ID.
		/// The caller owns the reader, and closing it closes the connection.
		/// </summary>
		public MySqlDataReader LoadAll(int COM_ID,int KEY_COM)
		{
			try
			{
				_conConnection = new MySqlConnection(); 
				_cmdCommand = new MySqlCommand();
			
                _conConnection.ConnectionString = _ConnectionString;
                _cmdCommand.Connection = _conConnection;
				_cmdCommand.CommandType = CommandType.StoredProcedure;
				_cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_GROUPS_Load_All";

				_CRG_COM_ID = _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32);
				_CRG_COM_ID.Direction = ParameterDirection.Input;
				_CRG_COM_ID.Value = COM_ID;
                JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
				_dtrDataReader = _cmdCommand.ExecuteReader(CommandBehavior.CloseConnection ); 
		
				return _dtrDataReader;
			}
			catch(Exception Ex)
			{

                // On failure, the command is disposed only inside the open-connection branch, and
                // nothing is logged on this path.
                if (_conConnection.State == ConnectionState.Open)
				{
					_conConnection.Close();
					_conConnection.Dispose();
					_cmdCommand.Dispose();
				}
				if (_dtrDataReader !=  null)
				{
					_dtrDataReader.Close();
					_dtrDataReader.Dispose();
				}
        
				throw new Exception(Ex.Message ,Ex.InnerException );	
			}
		}

		/// <summary>
		/// Updates row ID with the given user, group and optional company. It returns nothing and
		/// reads no output, so the caller cannot tell from this method whether a row matched.
		/// </summary>
		public void Update(int ID, string USERNAME, int CSR_GRP_ID , int? CRG_COM_ID)
		{
			_conConnection = new MySqlConnection();
			_cmdCommand = new MySqlCommand(); 
			try
			{
				using(_conConnection)
				{
					using(_cmdCommand)
					{
                        _conConnection.ConnectionString = _ConnectionString;
                        _cmdCommand.Connection = _conConnection;
						_cmdCommand.CommandType = CommandType.StoredProcedure;
						_cmdCommand.CommandText = "DBPKG_CORE_SECURITY_CSR_USERS_GROUPS_Update"; 

						_ID = _cmdCommand.Parameters.Add("P_ID", MySqlDbType.Int32);
						_ID.Direction = ParameterDirection.Input;
						_ID.Value = ID;
 
						_USERNAME = _cmdCommand.Parameters.Add("P_USERNAME", MySqlDbType.VarChar);
						_USERNAME.Direction = ParameterDirection.Input;
						_USERNAME.Value = USERNAME;

						_CSR_GRP_ID = _cmdCommand.Parameters.Add("P_CSR_GRP_ID", MySqlDbType.Int32); 
						_CSR_GRP_ID.Direction = ParameterDirection.Input; 
						_CSR_GRP_ID.Value = CSR_GRP_ID;

						_CRG_COM_ID= _cmdCommand.Parameters.Add("P_CRG_COM_ID", MySqlDbType.Int32); 
                        _CRG_COM_ID.Direction = ParameterDirection.Input;
                        // Null becomes DBNull.Value; a non-null value is boxed from the int?, so
                        // it reaches the driver as an int.
                        _CRG_COM_ID.Value = (CRG_COM_ID == null) ? (object)DBNull.Value : CRG_COM_ID;

                        JalvoTro.DAL.UtilitiesDAL.ProcessConnection(_conConnection);
						_cmdCommand.ExecuteNonQuery();
						_conConnection.Close();
					}
				}
				
			}
			catch(Exception Ex)
			{
				_conConnection.Close();
				_cmdCommand.Dispose();
				throw  new Exception( LogLibrary.WriteErrorLog(Ex),Ex.InnerException);
			}
		}
	}
}
