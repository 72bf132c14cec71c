/*
 * Gives callers one static entry point for loading company, branch, department, user-branch, city,
 * area, currency and country data. Nearly every method builds a fresh business object or
 * collection, passes its arguments unchanged to a single load or update method on it, and returns
 * that object. No state is kept between calls, so the methods can be called in any order. What an
 * object holds after loading is decided by the business-layer method it calls, and nothing here
 * checks the result.
 */
using Organizations.BLL;
using Modules.BLL;
using Securities.BLL;
using JalvoTro.BLL;

namespace CoreComponents.MiberaSecurityIntegration
{
    public static class Companies
    {
        /// <summary>
        /// Loads one company for the given ID and username and returns the instance as the load
        /// left it, with no check that a row was found.
        /// </summary>
        public static COMPANIES GetCompany(int ID, string Username)
        {
            COMPANIES comp = new COMPANIES();
            comp.GetCompanies(ID, Username);

            return comp;
        }

        /// <summary>
        /// The filter type is handed straight to the collection, which decides which companies it
        /// keeps.
        /// </summary>
        public static COMPANIES_Collection getCompanies(UtilitiesBLL.FilterType oFilterType)
        {
            COMPANIES_Collection oCompany = new COMPANIES_Collection();
            oCompany.GetCompanies(oFilterType);
            return oCompany;
        }

        /// <summary>
        /// Restricts the user's companies by a company ID as well as the username.
        /// </summary>
        public static COMPANIES_Collection GetUserAccsessCompanies(string username, int CRG_COM_ID)
        {
            COMPANIES_Collection comps = new COMPANIES_Collection();
            comps.GetUserAccsessCompanies(username, CRG_COM_ID);

            return comps;
        }

        /// <summary>
        /// Unlike the overload above, this one calls GetCompanyByusername with null as the second
        /// argument, so no company ID is applied.
        /// </summary>
        public static COMPANIES_Collection GetUserAccsessCompanies(string username)
        {
            COMPANIES_Collection comps = new COMPANIES_Collection();
            comps.GetCompanyByusername(username, null);

            return comps;
        }

        public static COMPANIES GetCompanyPreferences(int CRG_COM_ID)
        {
            COMPANIES comp = new COMPANIES();
            comp.GetCompanyPreferences(CRG_COM_ID);

            return comp;
        }

        /// <summary>
        /// The fully qualified name selects the COMPANIES_IMAGES type in
        /// CoreComponents.Organizations rather than anything brought in by the using directives.
        /// </summary>
        public static CoreComponents.Organizations.COMPANIES_IMAGES GetCompanyImageByCode(string CODE, int COM_ID)
        {
            CoreComponents.Organizations.COMPANIES_IMAGES compImg = new CoreComponents.Organizations.COMPANIES_IMAGES();
            compImg.LoadCompanyImageByCode(CODE, COM_ID);

            return compImg;
        }

        public static BRANCHES_Collection getBranches(int iCompanyID, string USERNAME)
        {
            BRANCHES_Collection oBranches = new BRANCHES_Collection();
            oBranches.getBranches(iCompanyID, USERNAME);
            return oBranches;
        }
        /// <summary>
        /// Takes the same arguments as getBranches but calls getAuthBranches, so the two can return
        /// different sets for the same user and company.
        /// </summary>
        public static BRANCHES_Collection getAuthBranches(int iCompanyID, string USERNAME)
        {
            BRANCHES_Collection oBranches = new BRANCHES_Collection();
            oBranches.getAuthBranches(iCompanyID, USERNAME);
            return oBranches;
        }

        public static BRANCHES_Collection getBranches(int iCompanyID)
        {
            BRANCHES_Collection oBranches = new BRANCHES_Collection();
            oBranches.GetBranchByCompanyID(iCompanyID);
            return oBranches;
        }

        /// <summary>
        /// Builds the branch list from an already loaded company object instead of from an ID.
        /// </summary>
        public static BRANCHES_Collection getBranches(COMPANIES cOMPANIES)
        {
            BRANCHES_Collection oBranches = new BRANCHES_Collection();
            oBranches.getCompanyBranchCollection(cOMPANIES);
            return oBranches;
        }

        public static BRANCHES_Collection getBranches(int iCompanyID, string USERNAME, int Lang)
        {
            BRANCHES_Collection oBranches = new BRANCHES_Collection();
            oBranches.getBranches(iCompanyID, USERNAME,Lang);
            return oBranches;
        }

        /// <summary>
        /// Despite the name, returns a single BRANCHES object found by branch ID within a company.
        /// </summary>
        public static BRANCHES getBranches(int ID, int CRG_COM_ID)
        {
            BRANCHES oBranches = new BRANCHES();
            oBranches.getBranches(ID, CRG_COM_ID);

            return oBranches;
        }

        /// <summary>
        /// UpdateDefualtBranche takes no arguments, so the username travels in the NAME property
        /// and the branch ID in CRG_BRN_ID; both must be set before the call.
        /// </summary>
        public static void UpdateDefualtBranche(string USERNAME, int CRG_BRN_ID)
        {
            BRANCHES oBranches = new BRANCHES();
            oBranches.NAME = USERNAME;
            oBranches.CRG_BRN_ID = CRG_BRN_ID;
            oBranches.UpdateDefualtBranche();           
        }

        /// <summary>
        /// Calls the insert on a newly built object with no property set beforehand.
        /// </summary>
        public static void InsertUserBranches()
        {
            USERS_BRANCHES oUSER_BRANCHES = new USERS_BRANCHES();  
            oUSER_BRANCHES.InsertUserBranches();
        }

        public static void DeletetUserBranches()
        {
            USERS_BRANCHES oUSER_BRANCHES = new USERS_BRANCHES();
            oUSER_BRANCHES.DeletetUserBranches();
        }

        /// <summary>
        /// The search returns a DataSet, and only its first table is turned into a reader for
        /// FillList; Tables[0] throws if the DataSet has no tables.
        /// </summary>
        public static USERS_BRANCHES_Collection getUsersAuthorizedBranchCollection(int intCompanyID, string strUserName)
        {
            USERS_BRANCHES_Collection oUsersBranchCollection = new USERS_BRANCHES_Collection();
            oUsersBranchCollection.FillList(oUsersBranchCollection.GetAuthorizedBranchesBYSearch(intCompanyID, strUserName).Tables[0].CreateDataReader());

            return oUsersBranchCollection;
        }

        public static DEPARTMENTS getDepartmentByID(int ID)
        {
            DEPARTMENTS oDepartment = new DEPARTMENTS();
            oDepartment.getDepartmentByID(ID);

            return oDepartment;
        }

        /// <summary>
        /// FillData, COM_ID and KEY are passed through unchanged; their effect is decided by
        /// getDepartmentsCollection.
        /// </summary>
        public static DEPARTMENTS_Collection getDepartments(bool FillData, int COM_ID, int KEY)
        {
            DEPARTMENTS_Collection oDepartment = new DEPARTMENTS_Collection();
            oDepartment.getDepartmentsCollection(FillData, COM_ID, KEY);
            return oDepartment;
        }

        /// <summary>
        /// A null CRG_DPT_ID is passed through as null rather than replaced with a default.
        /// </summary>
        public static DEPARTMENTS_Collection getDepartments(int CRG_COM_ID, int CRG_BRN_ID, int? CRG_DPT_ID)
        {
            DEPARTMENTS_Collection oDepartments = new DEPARTMENTS_Collection();
            oDepartments.getDepartmentsCollection(CRG_COM_ID, CRG_BRN_ID, CRG_DPT_ID);
            return oDepartments;
        }

        public static DEPARTMENTS_Collection getDepartmentsByCompanyID(int COM_ID)
        {
            DEPARTMENTS_Collection oDepartments = new DEPARTMENTS_Collection();
            oDepartments.getDepartmentsByCompanyID(COM_ID);

            return oDepartments;
        }

        /// <summary>
        /// A null parent ID is forwarded as is to LoadDepartmentsByParentID.
        /// </summary>
        public static DEPARTMENTS_Collection getDepartmentByParentID(int? CRG_DPT_ID, int CRG_COM_ID)
        {
            DEPARTMENTS_Collection oDepartments = new DEPARTMENTS_Collection();
            oDepartments.LoadDepartmentsByParentID(CRG_DPT_ID, CRG_COM_ID);
            return oDepartments;
        }

        public static DEPARTMENTS_Collection getDepartments(int CRG_COM_ID, int CRG_BRN_ID)
        {
            DEPARTMENTS_Collection oDepartments = new DEPARTMENTS_Collection();
            oDepartments.getDepartmentsCollection(CRG_COM_ID, CRG_BRN_ID);
            return oDepartments;
        }

        /// <summary>
        /// Asks for the parent departments of the given department within a company and branch.
        /// </summary>
        public static DEPARTMENTS_Collection getParentDepartments(int CRG_COM_ID, int CRG_BRN_ID, int? CRG_DEPT_ID)
        {
            DEPARTMENTS_Collection oDepartments = new DEPARTMENTS_Collection();
            oDepartments.getParentDepartment(CRG_COM_ID, CRG_BRN_ID, CRG_DEPT_ID);
            return oDepartments;
        }

        /// <summary>
        /// The overload taking only a country code returns every city loaded for that country as a
        /// collection.
        /// </summary>
        public static CITIES_Collection getCitiesByCode(string strCountryCode)
        {
            CITIES_Collection oCities = new CITIES_Collection();
            oCities.getCitiesCollection(strCountryCode);
            return oCities;
        }

        /// <summary>
        /// The overload taking a city code and a country code returns a single CITIES object.
        /// </summary>
        public static CITIES getCitiesByCode(int CODE, string CRG_CNT_CODE)
        {
            CITIES oCity = new CITIES();
            oCity.getCites(CODE, CRG_CNT_CODE);
            return oCity;
        }

        /// <summary>
        /// Looks up one area by its code within a country and city.
        /// </summary>
        public static AREAS getAreas(int CODE, string CRG_CNT_CODE, int CRG_CTY_CODE)
        {
            AREAS oArea = new AREAS();
            oArea.getAreas(CODE, CRG_CNT_CODE, CRG_CTY_CODE);

            return oArea;
        }

        public static AREAS_Collection getAreas(int iCityID, string strCountryCode)
        {
            AREAS_Collection oAreas = new AREAS_Collection();
            oAreas.getAreaCollection(iCityID, strCountryCode);
            return oAreas;
        }

        public static CURRENCIES_Collection getCurrencies()
        {
            CURRENCIES_Collection oCurrencies = new CURRENCIES_Collection();
            oCurrencies.getCurrencies();
            return oCurrencies;
        }

        /// <summary>
        /// Same as the overload above, with a filter type passed to the collection.
        /// </summary>
        public static CURRENCIES_Collection getCurrencies(UtilitiesBLL.FilterType oFilterType)
        {
            CURRENCIES_Collection oCurrencies = new CURRENCIES_Collection();
            oCurrencies.getCurrencies(oFilterType);
            return oCurrencies;
        }

        public static CURRENCIES getCurrenciessByCode(string Code)
        {
            CURRENCIES oCurrency = new CURRENCIES();
            oCurrency.getCurrencyByCode(Code);
            return oCurrency;
        }

        public static COUNTRIES getCountriesByCode(string CODE)
        {
            COUNTRIES oCountry = new COUNTRIES();
            oCountry.getCountriesByCode(CODE);
            return oCountry;
        }

        public static COUNTRIES GetCountriesByID(int ID)
        {
            // The global:: prefix is needed because, inside the CoreComponents namespace, a bare
            // Organizations would resolve to CoreComponents.Organizations first.
            COUNTRIES oCountry = new global::Organizations.BLL.COUNTRIES();
            oCountry.GetCountryByID(ID);
            return oCountry;
        }

        /// <summary>
        /// LoadAllData is forwarded to getCountries unchanged.
        /// </summary>
        public static COUNTRIES_Collection getCountries(bool LoadAllData)
        {
            COUNTRIES_Collection oCountries = new COUNTRIES_Collection();
            oCountries.getCountries(LoadAllData);

            return oCountries;
        }


    }
}
