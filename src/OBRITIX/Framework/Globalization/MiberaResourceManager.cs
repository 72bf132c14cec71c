using System.Collections.Generic;
using System.Web;
using System.Resources;
using System.Web.UI;

namespace OBRITIX.Framework.Globalization
{
    /// <summary>
    /// Retrieve resource value from resource file or ResourceManager if exists
    /// </summary>
    public static class MiberaResourceManager
    {

        /// <summary>
        /// this List to hold the objects that hold the resource file for the application and projects
        /// </summary>
        internal static List<MiberaResourceProvider> LoadedProviders = new List<MiberaResourceProvider>();

        /// <summary>
        /// Clear resource manager cache, this for all resource providers
        /// </summary>
        public static void ClearAllResourceCache()
        {
            // Clears every provider in LoadedProviders, whatever its application or resource set.
            foreach (MiberaResourceProvider resourceProvider in MiberaResourceManager.LoadedProviders)
            {
                resourceProvider.ClearResourceCache();
            }
        }

        /// <summary>
        /// Clear resource manager cache, this by only Application ID and Resource Set
        /// </summary>
        public static void ClearResourceCache(int MiberaApplicationID, string ResourceSet)
        {
            foreach (MiberaResourceProvider resourceProvider in MiberaResourceManager.LoadedProviders)
            {
                // Both the application ID and the resource set must match; the resource set
                // comparison is ordinal and case-sensitive.
                if (resourceProvider.MiberaApplicationID == MiberaApplicationID && resourceProvider.ProviderResourceObject == ResourceSet)
                {
                    resourceProvider.ClearResourceCache();
                }
            }
        }


        /// <summary>
        /// Clear resource manager cache, this by only Application ID
        /// </summary>
        public static void ClearResourceCache(int MiberaApplicationID)
        {
            foreach (MiberaResourceProvider resourceProvider in MiberaResourceManager.LoadedProviders)
            {
                // Clears every resource set loaded for this application ID.
                if (resourceProvider.MiberaApplicationID == MiberaApplicationID)
                {
                    resourceProvider.ClearResourceCache();
                }
            }
        }
    }
}
