using System;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.Resources;
using System.Web;
using System.Web.Compilation;
using System.Web.Configuration;
using Modules.DAL.DataBase;

namespace OBRITIX.Framework.Globalization
{
    /// <summary>
    /// Represents an OBRITIX resource provider, used to store and retrieve resources from a 
    /// Database instead of local .resx files.
    /// </summary>
    internal sealed class MiberaResourceProvider : IResourceProvider
    {
        #region Fields

        /// <summary>
        /// Set by every constructor and never reset here, so it only records that at least one
        /// provider has been built in this process.
        /// </summary>
        public static bool ProviderLoaded = false;
        private static Object _SyncLock = new Object();

        /// <summary>
        /// Passed with every database read and write, so resources are kept apart per application.
        /// </summary>
        private int _MiberaApplicationID;
        private string _virtualPath;
        private string _className;
        private IDictionary _resourceCache;
        #endregion

        #region Properties

        public int MiberaApplicationID
        {
            get { return _MiberaApplicationID; }
        }

        /// <summary>
        /// If this is a resource provider for local resources this will return the physical path of the resource file,
        /// or the name of the resource class if it's for global resources.
        /// </summary>
        public string ProviderResourceObject
        {
            // A local path wins over a class name, the same order used when building the key for
            // the database calls.
            get
            {
                string retValue = string.Empty;
                if (!String.IsNullOrEmpty(_virtualPath))
                {
                    retValue = _virtualPath;
                }
                else if (!String.IsNullOrEmpty(_className))
                {
                    retValue = _className;
                }

                return retValue;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Empty Constructor for the MiberaResourceProvider class.
        /// </summary>
        public MiberaResourceProvider()
        {
            if (!ProviderLoaded)
            {
                ProviderLoaded = true;
            }
        }

        /// <summary>
        /// Constructor for the MiberaResourceProvider class.
        /// </summary>
        /// <param name="virtualPath">If this is a resource provider for local resources 
        /// this parameter would be used to store the physical path of the resource file for which the resource entries should be cached.
        /// </param>
        /// <param name="className">If this is a resource provider for global resources 
        /// this parameter would be used to store the resource class name for which the resource entries should be cached.
        /// </param>
        /// <param name="MiberaApplicationID">The associated application for which the resources should be cached.</param>
        public MiberaResourceProvider(string virtualPath, string className, int MiberaApplicationID)
        {
            if (!ProviderLoaded)
            {
                ProviderLoaded = true;
            }
            _MiberaApplicationID = MiberaApplicationID;
            _virtualPath = virtualPath;
            _className = className;
            // Each keyed provider registers itself in the shared list, so every provider built by
            // the factory stays referenced from there.
            MiberaResourceManager.LoadedProviders.Add(this);

        }
        #endregion

        #region Private Properties
        /// <summary>
        /// First tries to load resources from cache (if cache is already populated). 
        /// If there are no resources in cache for the passed in cultureName parameter it will
        /// load the resources from the database and then cache them.
        /// </summary>
        /// <param name="cultureName">The name of the culture for which resources should be retrieved.</param>
        /// <returns>An IDictionary instance containing resources for the cultureName parameter.</returns>
        private IDictionary GetResourceCache(string cultureName)
        {
            //Enforce two letter culture names
            if (cultureName == null)
            {
                cultureName = "en";
            }
            // Only the first two characters are kept, so "fr-CA" and "fr-FR" share the "fr" cache
            // entry and database rows.
            if (cultureName.Length > 2)
            {
                cultureName = cultureName.Substring(0, 2);
            }
            IDictionary localResourceCache;
            // Application 32 skips the cached path: every call starts a new cache and reads the
            // database again.
            if (_MiberaApplicationID != 32)
            {
                lock (_SyncLock)
                {
                    if (_resourceCache == null)
                    {
                        _resourceCache = new ListDictionary();
                    }

                    // The cache holds one dictionary per two-letter culture, keyed by that culture
                    // name.
                    localResourceCache = _resourceCache[cultureName] as IDictionary;
                }

                // If cache is empty, load cache then retrieve to return
                if (localResourceCache == null || localResourceCache.Count == 0)
                {
                    // An empty dictionary counts as not loaded, so a culture with no rows is read
                    // from the database again on every call.
                    lock (_SyncLock)
                    {
                        // With direct login and AD integration both "On", company 1 is always
                        // used, whatever the user name holds.
                        if (JalvoTro.BLL.UtilitiesBLL.DirectLogin == "On" && JalvoTro.BLL.UtilitiesBLL.ADIntegration == "On")
                          localResourceCache = GetResources(_MiberaApplicationID, _virtualPath, _className, cultureName, 1);
                        else if (!String.IsNullOrEmpty(HttpContext.Current.User.Identity.Name))
                          localResourceCache = GetResources(_MiberaApplicationID, _virtualPath, _className, cultureName, int.Parse(HttpContext.Current.User.Identity.Name.Split('|')[1]));
                        else
                          localResourceCache = GetResources(_MiberaApplicationID, _virtualPath, _className, cultureName, 1);

                        // Only this culture's entry is replaced; other cultures stay cached.
                        _resourceCache[cultureName] = localResourceCache;
                    }
                }

                return localResourceCache;
            }
            else
            {
                // Replacing the dictionary discards every cached culture on each call for this
                // application.
                lock (_SyncLock)
                {
                    _resourceCache = new ListDictionary();
                }
                localResourceCache = null;
                // If cache is empty, load cache then retrieve to return
                if (localResourceCache == null || localResourceCache.Count == 0)
                {
                    lock (_SyncLock)
                    {
                        if (JalvoTro.BLL.UtilitiesBLL.DirectLogin == "On" && JalvoTro.BLL.UtilitiesBLL.ADIntegration == "On")
                          localResourceCache = GetResources(_MiberaApplicationID, _virtualPath, _className, cultureName, 1);
                        else if (!String.IsNullOrEmpty(HttpContext.Current.User.Identity.Name))
                          localResourceCache = GetResources(_MiberaApplicationID, _virtualPath, _className, cultureName, int.Parse(HttpContext.Current.User.Identity.Name.Split('|')[1]));
                        else
                          localResourceCache = GetResources(_MiberaApplicationID, _virtualPath, _className, cultureName, 1);

                        _resourceCache[cultureName] = localResourceCache;
                    }
                }

                return localResourceCache;
            }
        }

        /// <summary>
        /// Retrieve a resource from the provider resource cache.
        /// </summary>
        /// <param name="resourceKey">The resource name for which we want the value.</param>
        /// <param name="culture">The culture of the resource we are trying to retrieve.</param>
        /// <returns>An object.</returns>
        object IResourceProvider.GetObject(string resourceKey, CultureInfo culture)
        {
            //Check if we have the requested value in cache

            string cultureName = null;

            // With no culture given, the thread's current UI culture decides the language.
            if (culture != null)
                cultureName = culture.Name;
            else
                cultureName = CultureInfo.CurrentUICulture.Name;
            //Enforce two letter culture names
            if (cultureName.Length > 2)
            {
              cultureName = cultureName.Substring(0, 2);
            }
            object resourceValue = GetResourceCache(cultureName)[resourceKey];

            // A miss in the requested culture falls back to the English entry for the same key.
            if (resourceValue == null)
            {
                //Resource Value for the requested resource key and current culture was not found, 
                //let's check the cache for the default resource value (in English - "en" culture)
                resourceValue = GetResourceCache("en")[resourceKey];

                // A key missing from English too is returned as null and nothing is stored.
                if (resourceValue != null)
                {
                    string translatedEnglishToArabic = TranslateEnglishToArabic(resourceValue.ToString());
                    // When no translation comes back, the English text itself is stored under the
                    // requested culture.
                    if (string.IsNullOrEmpty(translatedEnglishToArabic))
                    {
                        translatedEnglishToArabic = resourceValue.ToString();
                    }
                    // The company is taken from the user name the same way as on load, defaulting
                    // to 1 for anonymous users.
                    if (JalvoTro.BLL.UtilitiesBLL.DirectLogin == "On" && JalvoTro.BLL.UtilitiesBLL.ADIntegration == "On")
                        AddResource(_MiberaApplicationID, resourceKey, translatedEnglishToArabic, _virtualPath, _className, cultureName, 1);
                    else if (!String.IsNullOrEmpty(HttpContext.Current.User.Identity.Name))
                        AddResource(_MiberaApplicationID, resourceKey, translatedEnglishToArabic, _virtualPath, _className, cultureName, int.Parse(HttpContext.Current.User.Identity.Name.Split('|')[1]));
                    else
                        AddResource(_MiberaApplicationID, resourceKey, translatedEnglishToArabic, _virtualPath, _className, cultureName, 1);

                    // The whole cache is cleared so the stored row is read back on the next
                    // lookup; the English value is still returned this time.
                    ClearResourceCache();
                }


            }

            return resourceValue;
        }


        /// <summary>
        /// Retrieves a resource reader object initialized with the applications resources.
        /// </summary>
        IResourceReader IResourceProvider.ResourceReader
        {
            // The reader always lists the English resources, whatever the current culture.
            get{ return new MiberaResourceReader(GetResourceCache("en")); }
            
          
        }

        /// <summary>
        /// Clears the resource provider's resource cache (forces it to re-read resources from database).
        /// </summary>
        public void ClearResourceCache()
        {
            // Note: Resources will be loaded on demand in GetObject and IResourceProvider.ResourceReader
            lock (_SyncLock)
            {
                _resourceCache.Clear();
            }
        }
        #endregion

        #region Data Access

        /// <summary>
        /// Uses the appropriate data access class to retrieve all resources that are for the requested
        /// cultureName and for the correct application (based on the value of _virtualPath).
        /// </summary>
        /// <param name="MiberaApplicationID">Used to determine what application we needs resources for.</param>
        /// <param name="virtualPath">Used to determine what local resources we need resources for.</param>
        /// <param name="className">Used to determine what global resources we need resources for.</param>
        /// <param name="cultureName">Used to procure resources created for the specified culture.</param>
        /// <param name="COM_ID">The company for which resources are retrieved.</param>
        /// <returns>An IDictionary object containing pairs of &lt; string resourceKey, object resourceObject &gt;.</returns>
        private IDictionary GetResources(int MiberaApplicationID, string virtualPath, string className, string cultureName, int COM_ID)
        {
            string virtualPaths = string.Empty;

            // Unlike GetResourceCache, an empty string also falls back to "en" here.
            if (string.IsNullOrEmpty(cultureName))
            {
                cultureName = "en";
            }
            if (cultureName.Length > 2)
            {
                cultureName = cultureName.Substring(0, 2);
            }
            // The resource set key is the local page path if given, else the global class name;
            // with neither, no query can be built, so it throws.
            if (!String.IsNullOrEmpty(virtualPath))
            {
                virtualPaths = virtualPath;
            }
            else if (!String.IsNullOrEmpty(className))
            {
                virtualPaths = className;
            }
            else
            {
                throw new Exception("MiberaResourceProvider.GetResources() - virtualPath or className missing from parameters.");
            }

            // Oracle and MySQL are queried per company; any other database type is queried without
            // a company.
            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                RESOURCES_DAL dal = new RESOURCES_DAL();
                return dal.Get(virtualPaths, cultureName, MiberaApplicationID, COM_ID);
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                RESOURCES_DAL_My_SQL dal_my_sql = new RESOURCES_DAL_My_SQL();
                return dal_my_sql.Get(virtualPaths, cultureName, MiberaApplicationID, COM_ID);
            }
            RESOURCES_DAL_SQL dal1 = new RESOURCES_DAL_SQL();
            return dal1.Get(virtualPaths, cultureName, MiberaApplicationID);

        }

        /// <summary>
        /// Adds a resource to the database.
        /// </summary>
        /// <param name="MiberaApplicationID">Represents the ID of a valid eXpertSolutions Application.</param>
        /// <param name="resource_name">The key of the resource to be added in the Resource database table.</param>
        /// <param name="resource_value">The value paired with the key of the resource to be added in the Resource database table.</param>
        /// <param name="virtualPath">Represents the path where the virtual page is located.</param>
        /// <param name="className">Represents the class name of the resource.</param>
        /// <param name="cultureName">Represents the culture name of the resource.</param>
        /// <param name="COM_ID">The company for which the resource is added.</param>
        private void AddResource(int MiberaApplicationID, string resource_name, string resource_value, string virtualPath, string className, string cultureName, int COM_ID)
        {
            // With neither a path nor a class name, the row is stored under an empty key instead
            // of throwing as GetResources does.
            string virtualPaths = string.Empty;
            if (!String.IsNullOrEmpty(virtualPath))
            {
                virtualPaths = virtualPath;
            }
            else if (!String.IsNullOrEmpty(className))
            {
                virtualPaths = className;
            }

            if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.Oracle)
            {
                RESOURCES_DAL dal = new RESOURCES_DAL();
                dal.Insert(virtualPaths, resource_name, resource_value, cultureName, MiberaApplicationID, COM_ID);
                return;
            }
            else if (JalvoTro.BLL.UtilitiesBLL.CurrentDBType == JalvoTro.BLL.UtilitiesBLL.DBType.MySql)
            {
                RESOURCES_DAL_My_SQL dal_sql = new RESOURCES_DAL_My_SQL();
                dal_sql.Insert(virtualPaths, resource_name, resource_value, cultureName, MiberaApplicationID, COM_ID);
                return;
            }
            // Any database type other than Oracle or MySQL stores the row without a company.
            RESOURCES_DAL_SQL dal1 = new RESOURCES_DAL_SQL();
            dal1.Insert(virtualPaths, resource_name, resource_value, cultureName, MiberaApplicationID);
        }

        #region Translation
        private string TranslateEnglishToArabic(string EnglishText)
        {
            return null;
        }
        #endregion

        #endregion
        
    }
}
