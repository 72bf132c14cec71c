/*
 * Business-layer collection of user-to-group links, loaded through a data-access class chosen by
 * the database type currently reported by JalvoTro.BLL.UtilitiesBLL.CurrentDBType. Oracle uses
 * USERS_GROUPS_DAL, MySql uses USERS_GROUPS_DAL_MySQL, and any other value falls through to
 * USERS_GROUPS_DAL_SQL. Constructors and getUsersGroups pass the reader they get to FillList,
 * which rebuilds the list's contents. The Get methods instead hand back the DAL's DataSet directly
 * and leave the list untouched. The SQL branch often passes fewer arguments than the other two, so
 * some filters have no effect there.
 */
namespace Securities.BLL
{
  #region USERS_GROUPS_Collection
  using Securities.DAL.DataBase;
     using System.Data;
  using System;

  /// <summary>
  /// Inherits List&lt;USERS_GROUPS&gt;, so callers enumerate, index and count it directly; the
  /// database type is read again on every loading call, so changing it affects later loads but not
  /// lists already filled.
  /// </summary>
  public class USERS_GROUPS_Collection : System.Collections.Generic.List<USERS_GROUPS>
   {
        /// <summary>
        /// Replaces this instance's contents with the links for UserName, because FillList clears
        /// the list before adding rows.
        /// </summary>
        public void getUsersGroups(string UserName, int? COM_ID)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                USERS_GROUPS_DAL objDAL = new USERS_GROUPS_DAL();
                FillList(objDAL.LoadByUserName(UserName,COM_ID));
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                USERS_GROUPS_DAL_MySQL objDAL = new USERS_GROUPS_DAL_MySQL();
                FillList(objDAL.LoadByUserName(UserName, COM_ID));
            }
            else
            {
                USERS_GROUPS_DAL_SQL objDAL = new USERS_GROUPS_DAL_SQL();
                // This DAL overload takes only the user name, so COM_ID is ignored on this branch.
                FillList(objDAL.LoadByUserName(UserName));
            }
        }
        /// <summary>
        /// Reads USERNAME and CRG_COM_ID from the given user object; on the SQL branch only
        /// USERNAME reaches the query.
        /// </summary>
        public USERS_GROUPS_Collection(Securities.BLL.USERS oUsers)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                USERS_GROUPS_DAL objDAL = new USERS_GROUPS_DAL();
                FillList( objDAL.LoadByUserName(oUsers.USERNAME, oUsers.CRG_COM_ID));
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                USERS_GROUPS_DAL_MySQL objDAL = new USERS_GROUPS_DAL_MySQL();
                FillList(objDAL.LoadByUserName(oUsers.USERNAME, oUsers.CRG_COM_ID));
            }
            else
            {
                USERS_GROUPS_DAL_SQL objDAL = new USERS_GROUPS_DAL_SQL();
                FillList(objDAL.LoadByUserName(oUsers.USERNAME));
            }
        }
        /// <summary>
        /// When LoadAllData is false no branch runs and the list stays empty, the same result as
        /// the parameterless constructor.
        /// </summary>
        public USERS_GROUPS_Collection(bool LoadAllData,int COM_ID)
        {
            if (LoadAllData)
            {
                if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
                {
                    USERS_GROUPS_DAL objDAL = new USERS_GROUPS_DAL();
                    // Passes 1 as the second argument, so new USERS_GROUPS_Collection(true, c)
                    // loads the same rows as new USERS_GROUPS_Collection(c, 1).
                    FillList(objDAL.LoadAll(COM_ID,1));
                }
                else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
                {
                    USERS_GROUPS_DAL_MySQL objDAL = new USERS_GROUPS_DAL_MySQL();
                    FillList(objDAL.LoadAll(COM_ID, 1));
                }
                else
                {
                    USERS_GROUPS_DAL_SQL objDAL = new USERS_GROUPS_DAL_SQL();
                    FillList(objDAL.LoadAll());
                }
            }
        }
        /// <summary>
        /// Fills the list with the links of one group; overload resolution separates this from the
        /// two-int constructor by argument count alone.
        /// </summary>
        public USERS_GROUPS_Collection(int iGroupID)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                USERS_GROUPS_DAL objDAL = new USERS_GROUPS_DAL();
                FillList(objDAL.LoadGroupByUsers(iGroupID));
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                USERS_GROUPS_DAL_MySQL objDAL = new USERS_GROUPS_DAL_MySQL();
                FillList(objDAL.LoadGroupByUsers(iGroupID));
            }
            else
            {
                USERS_GROUPS_DAL_SQL objDAL = new USERS_GROUPS_DAL_SQL();
                FillList(objDAL.LoadGroupByUsers(iGroupID));
            }
        }
        /// <summary>
        /// Returns the DAL's DataSet without adding anything to this list; on the SQL branch COM_ID
        /// is not passed.
        /// </summary>
        public DataSet GetUserGroups(string strUserName, int? COM_ID)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                USERS_GROUPS_DAL objDAL = new USERS_GROUPS_DAL();
                return objDAL.LoadUserGroups(strUserName,COM_ID);
                
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                USERS_GROUPS_DAL_MySQL objDAL = new USERS_GROUPS_DAL_MySQL();
                return objDAL.LoadUserGroups(strUserName, COM_ID);

            }
            else
            {
                USERS_GROUPS_DAL_SQL objDAL = new USERS_GROUPS_DAL_SQL();
                return objDAL.LoadUserGroups(strUserName);
            }
        }
        /// <summary>
        /// One-argument form with no company filter, calling the single-parameter LoadUserGroups on
        /// each of the three DAL classes.
        /// </summary>
        public DataSet GetUserGroups(string strUserName)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                USERS_GROUPS_DAL objDAL = new USERS_GROUPS_DAL();
                return objDAL.LoadUserGroups(strUserName);

            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                USERS_GROUPS_DAL_MySQL objDAL = new USERS_GROUPS_DAL_MySQL();
                return objDAL.LoadUserGroups(strUserName);

            }
            else
            {
                USERS_GROUPS_DAL_SQL objDAL = new USERS_GROUPS_DAL_SQL();
                return objDAL.LoadUserGroups(strUserName);
            }
        }
        /// <summary>
        /// Paged query; TotalCount is assigned by the DAL call in whichever branch runs, which
        /// satisfies the out contract.
        /// </summary>
        public DataSet GetUnAuthorizedUsers(int GroupID1, int GroupID2, int PageSize, int PageNo,out int TotalCount, int? CRG_COM_ID, string userName)
        {

            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                USERS_GROUPS_DAL objDAL = new USERS_GROUPS_DAL();
                return objDAL.GetUnAuthorizedUsers(GroupID1, GroupID2, PageSize, PageNo, out TotalCount,CRG_COM_ID, userName);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                USERS_GROUPS_DAL_MySQL objDAL = new USERS_GROUPS_DAL_MySQL();
                return objDAL.GetUnAuthorizedUsers(GroupID1, GroupID2, PageSize, PageNo, out TotalCount, CRG_COM_ID, userName);
            }
            else
            {
                USERS_GROUPS_DAL_SQL objDAL = new USERS_GROUPS_DAL_SQL();
                // userName is not passed to the SQL DAL, so it plays no part in this branch's
                // result.
                return objDAL.GetUnAuthorizedUsers(GroupID1, GroupID2, PageSize, PageNo, out TotalCount, CRG_COM_ID);
            }
           


        }
        /// <summary>
        /// GroupID2 is nullable here, unlike in GetUnAuthorizedUsers; Name adds a text filter, and
        /// the SQL branch again omits userName.
        /// </summary>
        public DataSet GetUnAuthorizedUsersByGrouupAndName(int GroupID1, int? GroupID2,string Name, int PageSize, int PageNo,out int TotalCount, int? CRG_COM_ID, string userName)
        {

            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                USERS_GROUPS_DAL objDAL = new USERS_GROUPS_DAL();
                return objDAL.GetUnAuthorizedUsersByGrouupAndName(GroupID1, GroupID2,Name, PageSize, PageNo,out TotalCount, CRG_COM_ID, userName);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                USERS_GROUPS_DAL_MySQL objDAL = new USERS_GROUPS_DAL_MySQL();
                return objDAL.GetUnAuthorizedUsersByGrouupAndName(GroupID1, GroupID2, Name, PageSize, PageNo, out TotalCount, CRG_COM_ID, userName);
            }
            else
            {
                USERS_GROUPS_DAL_SQL objDAL = new USERS_GROUPS_DAL_SQL();
                return objDAL.GetUnAuthorizedUsersByGrouupAndName(GroupID1, GroupID2,Name, PageSize, PageNo,out TotalCount,CRG_COM_ID);
            }


        }

        /// <summary>
        /// An argument of type int binds to this overload, while an int? argument binds to the next
        /// one, and the two differ on the SQL branch.
        /// </summary>
        public DataSet GetNotAccessedGroupsByUserName(string strUserName, int COM_ID, string LoginUsername)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                USERS_GROUPS_DAL objDAL = new USERS_GROUPS_DAL();
                return objDAL.LoadNotAccessedGroupsByUserName(strUserName, COM_ID, LoginUsername);
           }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                USERS_GROUPS_DAL_MySQL objDAL = new USERS_GROUPS_DAL_MySQL();
                return objDAL.LoadNotAccessedGroupsByUserName(strUserName, COM_ID, LoginUsername);
            }
            else
            {
                USERS_GROUPS_DAL_SQL objDAL = new USERS_GROUPS_DAL_SQL();
                // Only the user name reaches the SQL DAL, so both COM_ID and LoginUsername are
                // dropped here.
                return objDAL.LoadNotAccessedGroupsByUserName(strUserName);
            }
        }

        /// <summary>
        /// Nullable-company overload; unlike the int version, its SQL branch still forwards
        /// CRG_COM_ID.
        /// </summary>
        public DataSet GetNotAccessedGroupsByUserName(string strUserName, int? CRG_COM_ID, string LoginUsername)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                USERS_GROUPS_DAL objDAL = new USERS_GROUPS_DAL();
                return objDAL.LoadNotAccessedGroupsByUserName(strUserName, CRG_COM_ID, LoginUsername);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                USERS_GROUPS_DAL_MySQL objDAL = new USERS_GROUPS_DAL_MySQL();
                return objDAL.LoadNotAccessedGroupsByUserName(strUserName, CRG_COM_ID, LoginUsername);
            }
            else
            {
                USERS_GROUPS_DAL_SQL objDAL = new USERS_GROUPS_DAL_SQL();
                return objDAL.LoadNotAccessedGroupsByUserName(strUserName, CRG_COM_ID);
            }
        }

        /// <summary>
        /// Paged list of users outside the given group, with the total count returned through
        /// TotalCount.
        /// </summary>
        public DataSet GetNotGroupUsers(int iGroupID, int PageSize, int PageNo, string Name, out int TotalCount, int? CRG_COM_ID, string userName)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                USERS_GROUPS_DAL objDAL = new USERS_GROUPS_DAL();
                return objDAL.LoadNotGroupUsers(iGroupID, PageSize, PageNo, Name, out TotalCount, CRG_COM_ID, userName);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                USERS_GROUPS_DAL_MySQL objDAL = new USERS_GROUPS_DAL_MySQL();
                return objDAL.LoadNotGroupUsers(iGroupID, PageSize, PageNo, Name, out TotalCount, CRG_COM_ID, userName);
            }
            else
            {
                USERS_GROUPS_DAL_SQL objDAL = new USERS_GROUPS_DAL_SQL();
                // The SQL DAL overload takes neither Name nor userName, so the name filter applies
                // only on Oracle and MySql.
                return objDAL.LoadNotGroupUsers(iGroupID, PageSize, PageNo, out TotalCount, CRG_COM_ID);
            }
        }

        /// <summary>
        /// The caller's parameter order differs from the DAL's, so each branch reorders the
        /// arguments when forwarding them.
        /// </summary>
        public DataSet GetGroupUsersByGroupID(int iGroupID, string Name, int PageSize, int PageNo,out int TotalCount, int? CRG_COM_ID,string userName)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                USERS_GROUPS_DAL objDAL = new USERS_GROUPS_DAL();
                // userName comes before CRG_COM_ID in the DAL signature, the reverse of this
                // method's own parameters.
                return objDAL.LoadGroupUsers(iGroupID,Name, PageSize, PageNo, out TotalCount, userName, CRG_COM_ID);
 
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                USERS_GROUPS_DAL_MySQL objDAL = new USERS_GROUPS_DAL_MySQL();
                return objDAL.LoadGroupUsers(iGroupID, Name, PageSize, PageNo, out TotalCount, userName, CRG_COM_ID);

            }
            else
            {
                USERS_GROUPS_DAL_SQL objDAL = new USERS_GROUPS_DAL_SQL();
                // The SQL branch skips Name and userName and forwards only the group, paging and
                // company values.
                return objDAL.LoadGroupUsers(iGroupID, PageSize, PageNo, out  TotalCount, CRG_COM_ID);
            }
        }

        /// <summary>
        /// Unpaged member list for one group; COM_ID is dropped on the SQL branch.
        /// </summary>
        public DataSet GetGroupUsers(int iGroupID,int? COM_ID)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                USERS_GROUPS_DAL objDAL = new USERS_GROUPS_DAL();
                return objDAL.LoadGroupUsers(iGroupID, COM_ID);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                USERS_GROUPS_DAL_MySQL objDAL = new USERS_GROUPS_DAL_MySQL();
                return objDAL.LoadGroupUsers(iGroupID, COM_ID);
            }
            else
            {
                USERS_GROUPS_DAL_SQL objDAL = new USERS_GROUPS_DAL_SQL();
                return objDAL.LoadGroupUsers(iGroupID);
            }
        }
        #region Constructors

    /// <summary>
    /// Creates an empty collection with no database access, for callers that add items themselves
    /// or call getUsersGroups later.
    /// </summary>
    public USERS_GROUPS_Collection()
    {
    }

    /// <summary>
    /// KEY_COM is forwarded unchanged to LoadAll on Oracle and MySql, while the SQL branch calls
    /// the parameterless LoadAll and ignores both arguments.
    /// </summary>
    public USERS_GROUPS_Collection(int COM_ID, int KEY_COM)
    {
      if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
	  {	
		USERS_GROUPS_DAL objDAL = new USERS_GROUPS_DAL();
		FillList(objDAL.LoadAll(COM_ID, KEY_COM));
	  }
	  else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
	  {	
		USERS_GROUPS_DAL_MySQL objDAL = new USERS_GROUPS_DAL_MySQL();
		FillList(objDAL.LoadAll(COM_ID, KEY_COM));
	  }
	  else
	  {	
        USERS_GROUPS_DAL_SQL objDAL = new USERS_GROUPS_DAL_SQL();
        FillList(objDAL.LoadAll());
	  }
    }

    #endregion
    
      /// <summary>
      /// Turns each reader row into a USERS_GROUPS object; the reader must expose the columns ID,
      /// USERNAME, CSR_GRP_ID and CRG_COM_ID.
      /// </summary>
      private void FillList(IDataReader _dtrDataReader)
      {
          // Clearing first makes each load replace the contents instead of appending, which
          // matters when getUsersGroups is called on a list that is already filled.
          Clear();
          while (_dtrDataReader.Read())
          {
              // Convert.ToInt32 accepts any numeric column type, so a decimal value of 5 becomes
              // 5, but a DBNull value throws InvalidCastException.
              Int32 _ID = Convert.ToInt32(_dtrDataReader["ID"]);
              // ToString turns a DBNull user name into an empty string rather than null.
              String _USERNAME = _dtrDataReader["USERNAME"].ToString();
              Int32 _CSR_GRP_ID = Convert.ToInt32(_dtrDataReader["CSR_GRP_ID"]);
              Int32 _CRG_COM_ID = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
              this.Add(new USERS_GROUPS(_ID, _USERNAME, _CSR_GRP_ID, _CRG_COM_ID));
          }

          // The reader is closed and disposed only after every row has been read, so the list
          // holds plain objects with no link back to the connection.
          _dtrDataReader.Close();
          _dtrDataReader.Dispose();
      }

  }
  #endregion
}
