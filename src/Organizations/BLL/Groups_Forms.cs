/*
 * Holds the values of one group-to-form link record and sends every database operation to either
 * an Oracle or a MySQL data-access class, chosen by UtilitiesBLL.CurrentDBType at the moment of
 * each call. Insert and Delete read the six private fields, so callers set the properties first
 * and then call them. The query methods take their keys as parameters and ignore the instance
 * fields entirely. Each method creates a fresh data-access object, so no connection or DAL state
 * is kept between calls. An unrecognised database type makes each method return a neutral value
 * instead of throwing.
 */
using System;
using System.Data;
using Organizations.DAL.DataBase;
using JalvoTro.BLL;
namespace Organizations.BLL
{
  /// <summary>
  /// The runtime can serialize instances because every field is an int, string or DateTime.
  /// </summary>
  [Serializable]
    public class Groups_Forms
    {

        /// <summary>
        /// These six fields are the whole record that Insert and Delete pass on; the properties
        /// below read and write them with no checks.
        /// </summary>
        private int _Node;
        private int _CRG_COM_ID;
        private string _CREATED_BY;
        private DateTime _CREATION_DATE;
        private int _CSR_GRP_ID;
        private int _CAM_APP_ID;
        /// <summary>
        /// Returns whatever text the chosen DAL's Delete produces; the company id goes first and
        /// the group id third, and each position must match that DAL method's parameter order.
        /// </summary>
        public string Delete()
        {
            // The database type is read on every call, not cached, so changing it between two
            // calls sends them to different backends.
            switch (UtilitiesBLL.CurrentDBType)
            {
                case UtilitiesBLL.DBType.Oracle:
                    Organizations.DAL.DataBase.Groups_Forms_DAL Dlt = new Organizations.DAL.DataBase.Groups_Forms_DAL();
                    return Dlt.Delete(this._CRG_COM_ID, this._Node, this._CSR_GRP_ID, this._CREATED_BY, this._CREATION_DATE, this._CAM_APP_ID);
                case UtilitiesBLL.DBType.MySql:
                    Organizations.DAL.DataBase.Groups_Forms_DAL_MySQL DltMySql = new Organizations.DAL.DataBase.Groups_Forms_DAL_MySQL();
                    return DltMySql.Delete(this._CRG_COM_ID, this._Node, this._CSR_GRP_ID, this._CREATED_BY, this._CREATION_DATE, this._CAM_APP_ID);
                default:
                    // An unknown database type gives an empty string, so callers cannot tell it
                    // apart from an empty result of a real delete.
                    return "";
            }         
        }

        /// <summary>
        /// Sent as the first Delete argument and the third Insert argument.
        /// </summary>
        public int CRG_COM_ID
        {
            get { return _CRG_COM_ID; }
            set { this._CRG_COM_ID = value; }
        }

        public int CSR_GRP_ID
        {
            get { return _CSR_GRP_ID; }
            set { this._CSR_GRP_ID = value; }
        }

        public string CREATED_BY
        {
            get { return _CREATED_BY; }
            set { this._CREATED_BY = value; }
        }

        /// <summary>
        /// Unless it is set, this holds DateTime.MinValue from field initialisation, and that value
        /// is passed to the DAL as is.
        /// </summary>
        public DateTime CREATION_DATE
        {
            get { return _CREATION_DATE; }
            set { this._CREATION_DATE = value; }
        }

        public int Node
        {
            get { return _Node; }
            set { this._Node = value; }
        }

        public int CAM_APP_ID
        {
            get { return _CAM_APP_ID; }
            set { this._CAM_APP_ID = value; }
        }


        /// <summary>
        /// Leaves the ints at 0, CREATED_BY at null and CREATION_DATE at DateTime.MinValue until
        /// the properties are assigned.
        /// </summary>
        public Groups_Forms()
        {

        }
      
        /// <summary>
        /// Returns the int from the chosen DAL's Insert; unlike Delete, the group id goes first and
        /// the company id third, matching that method's parameter order.
        /// </summary>
        public int Insert()
        {
            switch (UtilitiesBLL.CurrentDBType)
            {
                case UtilitiesBLL.DBType.Oracle:
                    Organizations.DAL.DataBase.Groups_Forms_DAL Ins = new Organizations.DAL.DataBase.Groups_Forms_DAL();
                    return Ins.Insert(this._CSR_GRP_ID, this._Node, this._CRG_COM_ID, this._CREATED_BY, this._CREATION_DATE, this._CAM_APP_ID);
                case UtilitiesBLL.DBType.MySql:
                    Organizations.DAL.DataBase.Groups_Forms_DAL_MySQL InsMySql = new Organizations.DAL.DataBase.Groups_Forms_DAL_MySQL();
                    return InsMySql.Insert(this._CSR_GRP_ID, this._Node, this._CRG_COM_ID, this._CREATED_BY, this._CREATION_DATE, this._CAM_APP_ID);
                default:
                    // An unknown database type gives 0 without touching any database.
                    return 0;
            }         
        }

        /// <summary>
        /// Uses only the CompanyID argument, never the instance's CRG_COM_ID; it forwards to the
        /// DAL method named GetAllGroupByCompanyID.
        /// </summary>
        public DataSet GetAllGroupsByCompanyID(int CompanyID)
        {           
            switch (UtilitiesBLL.CurrentDBType)
            {
                case UtilitiesBLL.DBType.Oracle:
                    Organizations.DAL.DataBase.Groups_Forms_DAL GtGrp = new Organizations.DAL.DataBase.Groups_Forms_DAL();
                    return GtGrp.GetAllGroupByCompanyID(CompanyID);
                case UtilitiesBLL.DBType.MySql:
                    Organizations.DAL.DataBase.Groups_Forms_DAL_MySQL GtGrpMySql = new Organizations.DAL.DataBase.Groups_Forms_DAL_MySQL();
                    return GtGrpMySql.GetAllGroupByCompanyID(CompanyID);
                default:
                    // A new DataSet has no tables, so a caller that reads Tables[0] without
                    // checking Tables.Count gets an IndexOutOfRangeException on this path.
                    return new DataSet();
            }  
        }

        /// <summary>
        /// Mirrors GetUnauthorizedApplications with the same two keys; the pair lets a caller show
        /// assigned and unassigned applications for one group side by side.
        /// </summary>
        public DataSet GetAuthorizedApplications(int CompanyID, int CSR_GRP_ID)
        {
            switch (UtilitiesBLL.CurrentDBType)
            {
                case UtilitiesBLL.DBType.Oracle:
                    Organizations.DAL.DataBase.Groups_Forms_DAL GtAth = new Organizations.DAL.DataBase.Groups_Forms_DAL();
                    return GtAth.GetAuthorizedApplications(CompanyID, CSR_GRP_ID);
                case UtilitiesBLL.DBType.MySql:
                    Organizations.DAL.DataBase.Groups_Forms_DAL_MySQL GtAthMySql = new Organizations.DAL.DataBase.Groups_Forms_DAL_MySQL();
                    return GtAthMySql.GetAuthorizedApplications(CompanyID, CSR_GRP_ID);
                default:
                    return new DataSet();
            }  
        }

        /// <summary>
        /// Takes the same company and group keys as GetAuthorizedApplications but calls the DAL's
        /// unauthorized query.
        /// </summary>
        public DataSet GetUnauthorizedApplications(int CompanyID, int CSR_GRP_ID)
        {
            
            switch (UtilitiesBLL.CurrentDBType)
            {
                case UtilitiesBLL.DBType.Oracle:
                    Organizations.DAL.DataBase.Groups_Forms_DAL GtUnAth = new Organizations.DAL.DataBase.Groups_Forms_DAL();
                    return GtUnAth.GetUnauthorizedApplications(CompanyID, CSR_GRP_ID);
                case UtilitiesBLL.DBType.MySql:
                    Organizations.DAL.DataBase.Groups_Forms_DAL_MySQL GtUnAthMySql = new Organizations.DAL.DataBase.Groups_Forms_DAL_MySQL();
                    return GtUnAthMySql.GetUnauthorizedApplications(CompanyID, CSR_GRP_ID);
                default:
                    return new DataSet();
            }         
        }

        /// <summary>
        /// The Node and CAM_APP_ID parameters hide the properties of the same names, so the
        /// arguments are used and the instance fields are not; forwards to the singular-named
        /// GetUnauthorizedSystem.
        /// </summary>
        public DataSet GetUnauthorizedSystems(int CompanyID, int CSR_GRP_ID, int Node, int CAM_APP_ID)
        {            
            switch (UtilitiesBLL.CurrentDBType)
            {
                case UtilitiesBLL.DBType.Oracle:
                    Organizations.DAL.DataBase.Groups_Forms_DAL GtSysUnAth = new Organizations.DAL.DataBase.Groups_Forms_DAL();
                    return GtSysUnAth.GetUnauthorizedSystem(CompanyID, CSR_GRP_ID, Node, CAM_APP_ID);
                case UtilitiesBLL.DBType.MySql:
                    Organizations.DAL.DataBase.Groups_Forms_DAL_MySQL GtSysUnAthMySql = new Organizations.DAL.DataBase.Groups_Forms_DAL_MySQL();
                    return GtSysUnAthMySql.GetUnauthorizedSystem(CompanyID, CSR_GRP_ID, Node, CAM_APP_ID);
                default:
                    return new DataSet();
            }  
        }

        /// <summary>
        /// Same four keys as GetUnauthorizedSystems, forwarded to the DAL's GetAuthorizedSystem.
        /// </summary>
        public DataSet GetAuthorizedSystems(int CompanyID, int CSR_GRP_ID, int Node, int CAM_APP_ID)
        {
            switch (UtilitiesBLL.CurrentDBType)
            {
                case UtilitiesBLL.DBType.Oracle:
                    Organizations.DAL.DataBase.Groups_Forms_DAL GtSysAth = new Organizations.DAL.DataBase.Groups_Forms_DAL();
                    return GtSysAth.GetAuthorizedSystem(CompanyID, CSR_GRP_ID, Node, CAM_APP_ID);
                case UtilitiesBLL.DBType.MySql:
                    Organizations.DAL.DataBase.Groups_Forms_DAL_MySQL GtSysAthMySql = new Organizations.DAL.DataBase.Groups_Forms_DAL_MySQL();
                    return GtSysAthMySql.GetAuthorizedSystem(CompanyID, CSR_GRP_ID, Node, CAM_APP_ID);
                default:
                    return new DataSet();
            }     
        }

        /// <summary>
        /// Forwards to the DAL's GetAuthorizedModules; the two method names differ, so a search for
        /// one will not find the other.
        /// </summary>
        public DataSet GetAuthorizedModels(int CompanyID, int CSR_GRP_ID, int Node, int CAM_APP_ID)
        {
            switch (UtilitiesBLL.CurrentDBType)
            {
                case UtilitiesBLL.DBType.Oracle:
                    Organizations.DAL.DataBase.Groups_Forms_DAL GtModAth = new Organizations.DAL.DataBase.Groups_Forms_DAL();
                    return GtModAth.GetAuthorizedModules(CompanyID, CSR_GRP_ID, Node, CAM_APP_ID);
                case UtilitiesBLL.DBType.MySql:
                    Organizations.DAL.DataBase.Groups_Forms_DAL_MySQL GtModAthMySql = new Organizations.DAL.DataBase.Groups_Forms_DAL_MySQL();
                    return GtModAthMySql.GetAuthorizedModules(CompanyID, CSR_GRP_ID, Node, CAM_APP_ID);
                default:
                    return new DataSet();
            }     
        }

        /// <summary>
        /// Pairs with GetAuthorizedModels using the same four keys and forwards to
        /// GetUnauthorizedModules.
        /// </summary>
        public DataSet GetUnauthorizedModels(int CompanyID, int CSR_GRP_ID, int Node, int CAM_APP_ID)
        {          
            switch (UtilitiesBLL.CurrentDBType)
            {
                case UtilitiesBLL.DBType.Oracle:
                    Organizations.DAL.DataBase.Groups_Forms_DAL GtModUnAth = new Organizations.DAL.DataBase.Groups_Forms_DAL();
                    return GtModUnAth.GetUnauthorizedModules(CompanyID, CSR_GRP_ID, Node, CAM_APP_ID);
                case UtilitiesBLL.DBType.MySql:
                    Organizations.DAL.DataBase.Groups_Forms_DAL_MySQL GtModUnAthMySql = new Organizations.DAL.DataBase.Groups_Forms_DAL_MySQL();
                    return GtModUnAthMySql.GetUnauthorizedModules(CompanyID, CSR_GRP_ID, Node, CAM_APP_ID);
                default:
                    return new DataSet();
            }     
        }

        /// <summary>
        /// Same dispatch pattern as the other queries; the four keys come from the arguments, not
        /// from the record's fields.
        /// </summary>
        public DataSet GetUnauthorizedForms(int CompanyID, int CSR_GRP_ID, int Node, int CAM_APP_ID)
        {          
            switch (UtilitiesBLL.CurrentDBType)
            {
                case UtilitiesBLL.DBType.Oracle:
                    Organizations.DAL.DataBase.Groups_Forms_DAL GtFrmUnAth = new Organizations.DAL.DataBase.Groups_Forms_DAL();
                    return GtFrmUnAth.GetUnauthorizedForms(CompanyID, CSR_GRP_ID, Node, CAM_APP_ID);
                case UtilitiesBLL.DBType.MySql:
                    Organizations.DAL.DataBase.Groups_Forms_DAL_MySQL GtFrmUnAthMySql = new Organizations.DAL.DataBase.Groups_Forms_DAL_MySQL();
                    return GtFrmUnAthMySql.GetUnauthorizedForms(CompanyID, CSR_GRP_ID, Node, CAM_APP_ID);
                default:
                    return new DataSet();
            }  
        }

        /// <summary>
        /// Counterpart of GetUnauthorizedForms; both backends receive the arguments in the same
        /// order, CompanyID, CSR_GRP_ID, Node, CAM_APP_ID.
        /// </summary>
        public DataSet GetAuthorizedForms(int CompanyID, int CSR_GRP_ID, int Node, int CAM_APP_ID)
        {          
            switch (UtilitiesBLL.CurrentDBType)
            {
                case UtilitiesBLL.DBType.Oracle:
                    Organizations.DAL.DataBase.Groups_Forms_DAL GtFrmAth = new Organizations.DAL.DataBase.Groups_Forms_DAL();
                    return GtFrmAth.GetAuthorizedForms(CompanyID, CSR_GRP_ID, Node, CAM_APP_ID);
                case UtilitiesBLL.DBType.MySql:
                    Organizations.DAL.DataBase.Groups_Forms_DAL_MySQL GtFrmAthMySql = new Organizations.DAL.DataBase.Groups_Forms_DAL_MySQL();
                    return GtFrmAthMySql.GetAuthorizedForms(CompanyID, CSR_GRP_ID, Node, CAM_APP_ID);
                default:
                    return new DataSet();
            }            
        }
    }
}
