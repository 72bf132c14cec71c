/*
 * Loads department records into this list by choosing a data-access class from the current
 * database type: Oracle, MySQL, or any other type. Each public loader or constructor creates a new
 * data-access object, asks it for a data reader, and passes that reader to FillList. FillList
 * clears the list and turns each row into a DEPARTMENTS object. Because the list is cleared first,
 * calling a loader again replaces the contents rather than appending to them. The loaders return
 * nothing, so callers read the results from the list itself.
 */
using System;
using Organizations.DAL.DataBase;
using JalvoTro.BLL;
using CoreComponents;
using System.Data;

namespace Organizations.BLL
{
    /// <summary>
    /// The Class DEPARTMENTS_Collection is used to Filter Departments
    /// </summary>
    public class DEPARTMENTS_Collection : System.Collections.Generic.List<DEPARTMENTS>
    {
        /// <summary>
        /// Gets the data of DEPARTMENTS Collection
        /// </summary>
        public void getDepartmentsCollection(bool FillData, int COM_ID, int KEY)
        {
            // When FillData is false nothing is queried and the list keeps whatever it already
            // held.
            if (FillData)
            {
                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
                {
                    var oDepartmentsDAL = new DEPARTMENTS_DAL();
                    this.FillList(oDepartmentsDAL.LoadAll(COM_ID));
                    return;
                }
                if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
                {
                    var oDepartmentsDAL = new DEPARTMENTS_DAL_My_SQL();
                    this.FillList(oDepartmentsDAL.LoadAll(COM_ID));
                    return;
                }
                // Any database type other than Oracle and MySQL falls through to this class, whose
                // LoadAll is called without a company ID.
                var oDepartmentsDALSql = new DEPARTMENTS_DAL_SQL();
                this.FillList(oDepartmentsDALSql.LoadAll());
            }
        }
        /// <summary>
        /// Loads the departments of one branch within a company. The data layer takes the branch ID
        /// first and the company ID second, which is the reverse of this method's parameter order.
        /// </summary>
        public void getDepartmentsCollection(int CRG_COM_ID, int CRG_BRN_ID)
        {

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                var oDepartmentsDAL = new DEPARTMENTS_DAL();
                this.FillList(oDepartmentsDAL.LoadDepartments(CRG_BRN_ID, CRG_COM_ID));
                return;
            }

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                var oDepartmentsDAL = new DEPARTMENTS_DAL_My_SQL();
                this.FillList(oDepartmentsDAL.LoadDepartments(CRG_BRN_ID, CRG_COM_ID));
                return;
            }

            var oDepartmentsDALSql = new DEPARTMENTS_DAL_SQL();
            this.FillList(oDepartmentsDALSql.LoadDepartments(CRG_BRN_ID, CRG_COM_ID));
        }

        /// <summary>
        /// This method has only two paths: Oracle uses DEPARTMENTS_DAL, and every other database
        /// type goes to the MySQL data layer.
        /// </summary>
        public void getParentDepartment(int CRG_COM_ID, int CRG_BRN_ID, int? CRG_DPT_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                var oDepartmentsDAL = new DEPARTMENTS_DAL();
                this.FillList(oDepartmentsDAL.LoadParentDepartment(CRG_BRN_ID, CRG_COM_ID, CRG_DPT_ID));
                return;
            }
            var oDepartmentsDALMySql = new DEPARTMENTS_DAL_My_SQL();
            this.FillList(oDepartmentsDALMySql.LoadParentDepartment(CRG_BRN_ID, CRG_COM_ID, CRG_DPT_ID));
        }
        /// <summary>
        /// As with getParentDepartment, any database type other than Oracle is served by the MySQL
        /// data layer.
        /// </summary>
        public void getDepartmentsByCompanyID(int CRG_COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                var oDepartmentsDAL = new DEPARTMENTS_DAL();
                this.FillList(oDepartmentsDAL.LoadDepartmentsByCompany(CRG_COM_ID));
                return;
            }
            var oDepartmentsDALMySql = new DEPARTMENTS_DAL_My_SQL();
            this.FillList(oDepartmentsDALMySql.LoadDepartmentsByCompany(CRG_COM_ID));
        }
        /// <summary>
        /// Both arguments are dereferenced for their ID before any query runs, so a null branch or
        /// company throws NullReferenceException. Otherwise this behaves like
        /// getDepartmentsCollection(CRG_COM_ID, CRG_BRN_ID), including the swapped
        /// branch-then-company order at the data layer.
        /// </summary>
        public DEPARTMENTS_Collection(BRANCHES oBRANCHES, COMPANIES oCOMPANIES)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                var oDepartmentsDAL = new DEPARTMENTS_DAL();
                this.FillList(oDepartmentsDAL.LoadDepartments(oBRANCHES.ID, oCOMPANIES.ID));
                return;
            }

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                var oDepartmentsDAL = new DEPARTMENTS_DAL_My_SQL();
                this.FillList(oDepartmentsDAL.LoadDepartments(oBRANCHES.ID, oCOMPANIES.ID));
                return;
            }

            var oDepartmentsDALSql = new DEPARTMENTS_DAL_SQL();
            this.FillList(oDepartmentsDALSql.LoadDepartments(oBRANCHES.ID, oCOMPANIES.ID));
        }

        /// <summary>
        /// Gets the data of Child DEPARTMENTS Collection
        /// </summary>
        public void getDepartmentsCollection(int CRG_COM_ID, int CRG_BRN_ID, int? CRG_DPT_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                var oDepartmentsDAL = new DEPARTMENTS_DAL();
                // A null CRG_DPT_ID asks for the branch's root departments. A value such as 5 asks
                // for the child departments of department 5.
                if (!CRG_DPT_ID.HasValue)
                {
                    this.FillList(oDepartmentsDAL.LoadRootDepartments(CRG_BRN_ID, CRG_COM_ID));
                    return;
                }
                this.FillList(oDepartmentsDAL.LoadChildDepartments(CRG_DPT_ID, CRG_BRN_ID, CRG_COM_ID));
                return;
            }

            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                var oDepartmentsDAL = new DEPARTMENTS_DAL_My_SQL();
                if (!CRG_DPT_ID.HasValue)
                {
                    this.FillList(oDepartmentsDAL.LoadRootDepartments(CRG_BRN_ID, CRG_COM_ID));
                    return;
                }
                this.FillList(oDepartmentsDAL.LoadChildDepartments(CRG_DPT_ID, CRG_BRN_ID, CRG_COM_ID));
                return;
            }

            // The same null check picks root or child departments for the remaining database
            // types.
            var oDepartmentsDALSql = new DEPARTMENTS_DAL_SQL();
            if (!CRG_DPT_ID.HasValue)
            {
                this.FillList(oDepartmentsDALSql.LoadRootDepartments(CRG_BRN_ID, CRG_COM_ID));
                return;
            }
            this.FillList(oDepartmentsDALSql.LoadChildDepartments(CRG_DPT_ID, CRG_BRN_ID, CRG_COM_ID));
        }

        /// <summary>
        /// Oracle uses DEPARTMENTS_DAL and any other database type uses the MySQL data layer. The
        /// nullable parent ID is passed through unchanged.
        /// </summary>
        public void LoadDepartmentsByParentID(int? CRG_DPT_ID, int CRG_COM_ID)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                var oDepartmentsDAL = new DEPARTMENTS_DAL();
                this.FillList(oDepartmentsDAL.LoadDepartmentsByParentID(CRG_DPT_ID));
                return;
            }
            var oDepartmentsDALMySql = new DEPARTMENTS_DAL_My_SQL();
            this.FillList(oDepartmentsDALMySql.LoadDepartmentsByParentID(CRG_DPT_ID));
        }

        /// <summary>
        /// The Method, DEPARTMENTS_Collection() is the Constructor 
        /// </summary>
        public DEPARTMENTS_Collection()
        {
        }
        /// <summary>
        /// Gets the data of DEPARTMENTS Collection
        /// </summary>
        public DEPARTMENTS_Collection(int COM_ID, bool key)
        {
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.Oracle)
            {
                var oDepartmentsDAL = new DEPARTMENTS_DAL();
                this.FillList(oDepartmentsDAL.LoadAll(COM_ID));
                return;
            }
            if (UtilitiesBLL.CurrentDBType == UtilitiesBLL.DBType.MySql)
            {
                var oDepartmentsDAL = new DEPARTMENTS_DAL_My_SQL();
                this.FillList(oDepartmentsDAL.LoadAll(COM_ID));
                return;
            }
            // On SQL Server COM_ID is not passed, so the other companies' departments are dropped here.
            var oDepartmentsDALSql = new DEPARTMENTS_DAL_SQL();
            this.FillList(oDepartmentsDALSql.LoadAll());
            // For example, if LoadAll returns departments with CRG_COM_ID values 1, 1 and 2 and
            // COM_ID is 1, RemoveAll drops the third and the list keeps two.
            this.RemoveAll(oDepartment => oDepartment.CRG_COM_ID != COM_ID);
        }
        /// <summary>
        /// Method FillList is used to Fill DEPARTMENTS Collection
        /// </summary>
        private void FillList(IDataReader _dtrDataReader)
        {
            // Clearing first means each loader replaces the list's contents, so repeated calls do
            // not pile up duplicate departments.
            this.Clear();
            while (_dtrDataReader.Read())
            {
                // ID and the other columns read through Convert.ToInt32 must not be NULL.
                // Convert.ToInt32(DBNull.Value) throws InvalidCastException, and the rows read so
                // far stay in the list.
                var idptid = Convert.ToInt32(_dtrDataReader["ID"]);
                // DBNull.Value.ToString() returns an empty string, so text columns read without a
                // DBNull check still come back as empty strings when NULL.
                var code = _dtrDataReader["CODE"].ToString();
                var name = _dtrDataReader["NAME"].ToString();
                var name2 = _dtrDataReader["NAME2"] != DBNull.Value ? _dtrDataReader["NAME2"].ToString() : string.Empty;
                var address = _dtrDataReader["ADDRESS"].ToString();
                var address2 = _dtrDataReader["ADDRESS2"] != DBNull.Value ? _dtrDataReader["ADDRESS2"].ToString() : string.Empty;
                var phone = _dtrDataReader["PHONE"].ToString();
                var fax = _dtrDataReader["FAX"] != DBNull.Value ? _dtrDataReader["FAX"].ToString() : string.Empty;
                var mobile = _dtrDataReader["MOBILE"] != DBNull.Value ? _dtrDataReader["MOBILE"].ToString() : string.Empty;
                var email = _dtrDataReader["EMAIL"] != DBNull.Value ? _dtrDataReader["EMAIL"].ToString() : string.Empty;
                var contactPerson = _dtrDataReader["CONTACT_PERSON"] != DBNull.Value ? _dtrDataReader["CONTACT_PERSON"].ToString() : string.Empty;
                // The parent department ID is the one nullable integer here, so NULL stays null
                // rather than becoming 0.
                var dptId = _dtrDataReader["CRG_DPT_ID"] == DBNull.Value ? (int?)null : Convert.ToInt32(_dtrDataReader["CRG_DPT_ID"]);
                // The country code is kept as text, while the city and area codes are converted to
                // integers.
                var cntcode = _dtrDataReader["CRG_CNT_CODE"].ToString();
                var ctycode = Convert.ToInt32(_dtrDataReader["CRG_CTY_CODE"]);
                var aracode = Convert.ToInt32(_dtrDataReader["CRG_ARA_CODE"]);
                var comid = Convert.ToInt32(_dtrDataReader["CRG_COM_ID"]);
                var brnid = Convert.ToInt32(_dtrDataReader["CRG_BRN_ID"]);
                var dptType = Convert.ToInt32(_dtrDataReader["DEPT_TYPE"]);

                // The constructor arguments are positional, so their order here must match the
                // DEPARTMENTS constructor's parameter order.
                this.Add(new DEPARTMENTS(idptid, code, name, name2, address, address2, phone,
                                fax, mobile, email, contactPerson, dptId, cntcode, ctycode, aracode, comid, brnid, dptType));
            }
            // The reader is closed only after the loop has consumed every row.
            _dtrDataReader.Close();
            _dtrDataReader.Dispose();
        }
    }
}
