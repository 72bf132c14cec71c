using System.Collections.Generic;
using CoreComponents.Modules.BLL.Business;

namespace CoreComponents.Modules.BLL.Business.Collections
{
    /// <summary>
    /// Summary description for TEMPLATES_MENU_COLLECTION.
    /// </summary>
    /// <guid generation="19-06-12" delimeter="_">bb44-9e0c-17c0062f6</guid>
    public class TEMPLATES_MENU_COLLECTION : List<TEMPLATES_MENU>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TEMPLATES_MENU_COLLECTION()
        {

        }
    }
}
