using System;
using System.Web.Compilation;
using System.Web.Configuration;
using System.Configuration;
using System.Web;

namespace OBRITIX.Framework.Globalization
{
    /// <summary>
    /// Resource provider factory for MIBERA resources.
    /// </summary>
    public sealed class MiberaResourceProviderFactory : ResourceProviderFactory
    {
        #region Private Fields

        private int _MiberaApplicationID;

        #endregion

        #region Constructor
        /// <summary>
        /// Empty Constructor of the MiberaResourceProviderFactory.
        /// Initializes the _MiberaApplicationID private field.
        /// </summary>
        public MiberaResourceProviderFactory()
        {
            // Read once when ASP.NET builds the factory; a missing or non-integer value stops
            // resource lookup for the whole site.
            string applicationIDString = ConfigurationManager.AppSettings["ApplicationID"];
            if (String.IsNullOrEmpty(applicationIDString))
            {
                throw new Exception("Please add a new appSettings to your config file with key=\"ApplicationID\" and value of you application ID in CAM_APPLICATIONS table");
            }
            if (!int.TryParse(applicationIDString, out _MiberaApplicationID))
            {
                throw new Exception("you ApplicationID in your config file is not a valid integer!");
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Builds a new global resource provider specific to OBRITIX applications.
        /// </summary>
        /// <param name="classKey">Represents the global resource class name for which we are
        /// trying to cache resources.</param>
        /// <returns>An IResourceProvider.</returns>
        public override IResourceProvider CreateGlobalResourceProvider(string classKey)
        {
            // Global resources are keyed by class name only, with no virtual path.
            return new MiberaResourceProvider(null, classKey, _MiberaApplicationID);
        }

        /// <summary>
        /// Builds a new local resource provider specific to OBRITIX applications.
        /// </summary>
        /// <param name="virtualPath">Represents the physical path for which we 
        /// are trying to cache resources.</param>
        /// <returns>An IResourceProvider.</returns>
        public override IResourceProvider CreateLocalResourceProvider(string virtualPath)
        {
            // Strips the application root plus "/" so local resources are keyed by a path relative
            // to the application; for "/shop", "/shop/orders/list.aspx" becomes
            // "orders/list.aspx".
            string appPath = HttpContext.Current.Request.ApplicationPath.TrimEnd('/') + "/";
            // Replace removes every occurrence of the prefix, not only a leading one.
            virtualPath = appPath == "/" ? virtualPath.TrimStart('/') : virtualPath.Replace(appPath, "");

          return new MiberaResourceProvider(virtualPath, null, _MiberaApplicationID);

          
        }
        #endregion

    }

}
