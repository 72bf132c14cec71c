/*
 * Holds a user's favourite-page selection in settable properties and runs its operations through a
 * data class picked from UtilitiesBLL.CurrentDBType. Delete, insert and rename read the
 * properties, so USERNAME, CAM_SMU_ID, CAM_APP_ID and, where used, CUSTOMENAME must be set first.
 * Loading and the favourite check take their values as parameters instead. Oracle uses
 * USER_FAVORITE_PAGES_DAL and MySQL USER_FAVORITE_PAGES_DAL_MYSQL. Delete, load and the check send
 * every non-Oracle type to the MySQL class; insert and rename handle only Oracle and MySql and
 * return an empty string otherwise.
 */
using System.Data;
using System.Data.SqlClient;
using JalvoTro.BLL;
using Securities.DAL.DataBase; 
namespace Securities.BLL
{
	public class USER_FAVORITE_PAGES
	{



		#region "Properties"

		private string _USERNAME;
		public string USERNAME
		{
			get { return _USERNAME; }
			set { _USERNAME = value; }
		}

		private int _CAM_SMU_ID;
		public int CAM_SMU_ID
		{
			get { return _CAM_SMU_ID; }
			set { _CAM_SMU_ID = value; }
		}

		private int _CAM_APP_ID;
		public int CAM_APP_ID
		{
			get { return _CAM_APP_ID; }
			set { _CAM_APP_ID = value; }
		}
	
		private int _Langage_ID;
		public int Lang_ID
		{
			get { return _Langage_ID; }
			set { _Langage_ID = value; }
		}

        private string _Custome_Name;
        public string CUSTOMENAME
        {
            get { return _Custome_Name; }
            set { _Custome_Name = value; }
        }
		#endregion


		#region "DeleteFavoritPages"
		/// <summary>
		/// Deletes the favourite identified by the user, menu and application ids held in the
		/// properties; the string result comes from the data class.
		/// </summary>
		public string DeleteFavoritPages()
		{
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USER_FAVORITE_PAGES_DAL DAL = new USER_FAVORITE_PAGES_DAL();
                return DAL.Delete(_USERNAME, _CAM_SMU_ID, _CAM_APP_ID);
            }
            else
            {
                USER_FAVORITE_PAGES_DAL_MYSQL DAL = new USER_FAVORITE_PAGES_DAL_MYSQL();
                return DAL.Delete(_USERNAME, _CAM_SMU_ID, _CAM_APP_ID);
            }
		}
		#endregion

		#region "InsertFavoritePages"
		/// <summary>
		/// Only the Oracle path passes CUSTOMENAME; the MySQL insert receives the three identifying
		/// values alone. strMsg is not changed in any branch.
		/// </summary>
		public string InsertFavoritePages(ref string strMsg)
		{
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USER_FAVORITE_PAGES_DAL DAL = new USER_FAVORITE_PAGES_DAL();
                
                return DAL.Insert(_USERNAME, _CAM_SMU_ID, _CAM_APP_ID, _Custome_Name);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USER_FAVORITE_PAGES_DAL_MYSQL DAL = new USER_FAVORITE_PAGES_DAL_MYSQL();
                return DAL.Insert(_USERNAME, _CAM_SMU_ID, _CAM_APP_ID);
            }
            else
            {
                return string.Empty;
            }

			
		}
		#endregion

		#region "LoadFavoritePages"

		/// <summary>
		/// Lists the user's favourites for the given language and company, as returned by the data
		/// class.
		/// </summary>
		public DataTable LoadFavoritePages(string Username, int lang_ID, int CRG_COM_ID)
		{
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USER_FAVORITE_PAGES_DAL DAL = new USER_FAVORITE_PAGES_DAL();

                return DAL.LoadFavoritePages(Username, lang_ID, CRG_COM_ID);
            }
            else
            {
                USER_FAVORITE_PAGES_DAL_MYSQL DAL = new USER_FAVORITE_PAGES_DAL_MYSQL();

                return DAL.LoadFavoritePages(Username, lang_ID, CRG_COM_ID);
            }
		}
		#endregion

		#region "CheckIsFavoritePage"

		/// <summary>
		/// The returned bool and the out flag are both set by the data class.
		/// </summary>
		public bool CheckIsFavoritePage(string username, int CAM_SMU_ID, int CAM_APP_ID, out bool _IsFavorite)
		{

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USER_FAVORITE_PAGES_DAL DAL = new USER_FAVORITE_PAGES_DAL();

                return DAL.CheckIsFavoritePage(username, CAM_SMU_ID, CAM_APP_ID, out _IsFavorite);
            }
            else
            {
                USER_FAVORITE_PAGES_DAL_MYSQL DAL = new USER_FAVORITE_PAGES_DAL_MYSQL();

                return DAL.CheckIsFavoritePage(username, CAM_SMU_ID, CAM_APP_ID, out _IsFavorite);
            }


		}
		#endregion


        #region "RenameFavoritePages"
        /// <summary>
        /// Passes CUSTOMENAME as the new name for the page picked by the user, menu and application
        /// properties.
        /// </summary>
        public string RenameFavoritePages()
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                USER_FAVORITE_PAGES_DAL DAL = new USER_FAVORITE_PAGES_DAL();
                
                return DAL.RENAMEPAGE(_USERNAME, _CAM_SMU_ID, _CAM_APP_ID,_Custome_Name);
            }
            else if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                USER_FAVORITE_PAGES_DAL_MYSQL DAL = new USER_FAVORITE_PAGES_DAL_MYSQL();
                return DAL.RENAMEPAGE(_USERNAME, _CAM_SMU_ID, _CAM_APP_ID,_Custome_Name);
            }
            else
            {
                return string.Empty;
            }


        }
        #endregion
	}
}
