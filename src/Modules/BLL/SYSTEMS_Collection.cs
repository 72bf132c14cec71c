/*
 * SYSTEMS_Collection is a list of SYSTEMS records, each loaded through a data-access class picked
 * from the current database type. The constructors and GetSystemsCollectionByAppID run a query and
 * hand the resulting reader to one of two fillers. FillList reads code, names, destination and
 * application id, while FillListGetAvailableSystems reads only the code and name columns of
 * GET_AVAILABLE_SYSTEMS results. Both fillers clear the list first and then close and dispose the
 * reader after the last row. Even the parameterless constructor queries the database.
 */
using System;
using System.Collections.Generic;
using OBRITIX.Framework.Common;
using System.Data;

namespace Modules.BLL
{
    /// <summary>
    /// Summary description for :  SYSTEMS_Collection
    /// Date: MAR 10, 2015
    /// </summary>
    public class SYSTEMS_Collection : System.Collections.Generic.List<SYSTEMS>
    {

        #region METHODES

        /// <summary>
        /// Load the systems of an application into this collection.
        /// </summary>
        public void GetSystemsCollectionByAppID(int iAppID)
        {
            // Replaces the current contents with the systems of application iAppID, using the
            // Oracle, MySQL or remaining data-access class.
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SYSTEMS_DAL _SYSTEMS = new Modules.DAL.DataBase.SYSTEMS_DAL();
                FillList(_SYSTEMS.LoadByApplicationID(iAppID));
            }
            else
            {
                if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
                {
                    Modules.DAL.DataBase.SYSTEMS_DAL_My_SQL _SYSTEMS = new Modules.DAL.DataBase.SYSTEMS_DAL_My_SQL();
                    FillList(_SYSTEMS.LoadByApplicationID(iAppID));
                }
                else
                {
                    Modules.DAL.DataBase.SYSTEMS_DAL_SQL _SYSTEMS = new Modules.DAL.DataBase.SYSTEMS_DAL_SQL();
                    FillList(_SYSTEMS.LoadByApplicationID(iAppID));
                }
            }
        }
        /// <summary>
        /// GET_AVAILABLE_SYSTEMS Create new instance.
        /// </summary>
        public SYSTEMS_Collection(int iAppID, string SysCode, int? COM_ID, int ACTION_TYPE)
        {
            // On Oracle and MySQL this passes SysCode, the optional COM_ID and ACTION_TYPE to
            // GET_AVAILABLE_SYSTEMS. Those rows go to the narrower filler because they are read
            // without the DESTINATION and CAM_APP_ID columns.
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SYSTEMS_DAL _SYSTEMS = new Modules.DAL.DataBase.SYSTEMS_DAL();
                FillListGetAvailableSystems(_SYSTEMS.GET_AVAILABLE_SYSTEMS(iAppID, SysCode, COM_ID, ACTION_TYPE));
            }
            else
            {
                if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
                {
                    Modules.DAL.DataBase.SYSTEMS_DAL_My_SQL _SYSTEMS = new Modules.DAL.DataBase.SYSTEMS_DAL_My_SQL();
                    FillListGetAvailableSystems(_SYSTEMS.GET_AVAILABLE_SYSTEMS(iAppID, SysCode, COM_ID, ACTION_TYPE));
                }
                else
                {
                    Modules.DAL.DataBase.SYSTEMS_DAL_SQL _SYSTEMS = new Modules.DAL.DataBase.SYSTEMS_DAL_SQL();
                    FillList(_SYSTEMS.LoadByApplicationID(iAppID));
                }
            }
        }
      

        /// <summary>
        ///Create new instance of class SYSTEMS_Collection.
        /// </summary>
        public SYSTEMS_Collection(int key, int key2)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                // Oracle uses SYSTEMS_DAL, and every other database type uses the MySQL
                // data-access class for LoadSystem.
                Modules.DAL.DataBase.SYSTEMS_DAL _SYSTEMS = new Modules.DAL.DataBase.SYSTEMS_DAL();
                FillList(_SYSTEMS.LoadSystem());
            }
            else
            {
                Modules.DAL.DataBase.SYSTEMS_DAL_My_SQL _SYSTEMS = new Modules.DAL.DataBase.SYSTEMS_DAL_My_SQL();
                FillList(_SYSTEMS.LoadSystem());
            }
        }

        /// <summary>
        /// Create a new instance of SYSTEMS_Collection class.
        /// </summary>
        public SYSTEMS_Collection()
        {
            // Construction is not free: creating an instance with no arguments runs LoadAll
            // against the current database immediately.
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SYSTEMS_DAL _SYSTEMS = new Modules.DAL.DataBase.SYSTEMS_DAL();
                FillList(_SYSTEMS.LoadAll());
            }
            else
            {
                if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
                {
                    Modules.DAL.DataBase.SYSTEMS_DAL_My_SQL _SYSTEMS = new Modules.DAL.DataBase.SYSTEMS_DAL_My_SQL();
                    FillList(_SYSTEMS.LoadAll());


                }
                else
                {
                    Modules.DAL.DataBase.SYSTEMS_DAL_SQL _SYSTEMS = new Modules.DAL.DataBase.SYSTEMS_DAL_SQL();
                    FillList(_SYSTEMS.LoadAll());
                }
            }
        }

        /// <summary>
        /// Loads the systems for a user name, company and application through LoadSystemsByAppID on
        /// the Oracle or MySQL data-access class.
        /// </summary>
        public SYSTEMS_Collection(string userName, int companyId, int applicationId)
        {
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                Modules.DAL.DataBase.SYSTEMS_DAL _SYSTEMS = new Modules.DAL.DataBase.SYSTEMS_DAL();
                FillList(_SYSTEMS.LoadSystemsByAppID(userName, companyId, applicationId));
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                Modules.DAL.DataBase.SYSTEMS_DAL_My_SQL _SYSTEMS = new Modules.DAL.DataBase.SYSTEMS_DAL_My_SQL();
                FillList(_SYSTEMS.LoadSystemsByAppID(userName, companyId, applicationId));


            }
        }

        /// <summary>
        ///Fill object by _dtrDataReader, including destination and application ID.
        /// </summary>
        private void FillList(IDataReader _dtrDataReader)
        {
            // Clearing first makes every fill a full replacement of the list.
            this.Clear();

            // Rows are read until Read returns false. An empty result leaves the collection empty.
            while (_dtrDataReader.Read())
            {
                String strCode = _dtrDataReader["CODE"].ToString();
                String strName = _dtrDataReader["NAME"].ToString();
                String strName2 = _dtrDataReader["NAME2"] != DBNull.Value ? _dtrDataReader["NAME2"].ToString() : String.Empty;
                String strShort_Name = _dtrDataReader["SHORT_NAME"] != DBNull.Value ? _dtrDataReader["SHORT_NAME"].ToString() : String.Empty;
                String strDestination = _dtrDataReader["DESTINATION"] != DBNull.Value ? _dtrDataReader["DESTINATION"].ToString() : String.Empty;
                // A NULL CAM_APP_ID becomes 0, so an item with application id 0 came from a row
                // without one.
                int iCAM_APP_ID = _dtrDataReader["CAM_APP_ID"] != DBNull.Value ? Convert.ToInt32(_dtrDataReader["CAM_APP_ID"]) : 0;

                // Six positional arguments must follow the SYSTEMS constructor's order. Code,
                // name, name2, short name and destination are all strings, so a swap would still
                // compile.
                SYSTEMS SYSTEMSItem = new SYSTEMS(strCode
                                                , strName
                                                , strName2
                                                , strShort_Name
                                                , strDestination
                                                , iCAM_APP_ID);

                this.Add(SYSTEMSItem);
            }

            //close the data reader
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }

        /// <summary>
        ///Fill object by _dtrDataReader in case of GET_AVAILABLE_SYSTEMS.
        /// </summary>
        private void FillListGetAvailableSystems(IDataReader _dtrDataReader)
        {
            // Clears the list for the same reason as FillList, so results from
            // GET_AVAILABLE_SYSTEMS replace any earlier contents.
            this.Clear();

            while (_dtrDataReader.Read())
            {
                String strCode = _dtrDataReader["CODE"].ToString();
                String strName = _dtrDataReader["NAME"].ToString();
                String strName2 = _dtrDataReader["NAME2"] != DBNull.Value ? _dtrDataReader["NAME2"].ToString() : String.Empty;
                String strShort_Name = _dtrDataReader["SHORT_NAME"] != DBNull.Value ? _dtrDataReader["SHORT_NAME"].ToString() : String.Empty;
                // Uses the four-argument SYSTEMS constructor. This filler reads only these
                // columns, so the result does not need DESTINATION or CAM_APP_ID.
                SYSTEMS SYSTEMSItem = new SYSTEMS(strCode
                                                , strName
                                                , strName2
                                                , strShort_Name);

                this.Add(SYSTEMSItem);
            }

            //close the data reader
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }
    }



    #endregion
}
