using CoreComponents.Modules.BLL.Collections;

namespace CoreComponents.Modules.BLL.Business
{
    /// <summary>
    /// Summary description for TEMPLATES_MENU.
    /// </summary>
    /// <guid generation="19-06-12" delimeter="_">bb44-9e0c-17c0062f6</guid>
    public class TEMPLATES_MENU
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TEMPLATES_MENU()
        {

        }
    }
}
