namespace CoreComponents.Modules.DAL.Business
{
    /// <summary>
    /// Summary description for TEMPLATES_MENU_DAL.
    /// </summary>
    /// <guid generation="19-06-12" delimeter="_">bb44-9e0c-17c0062f6</guid>
    internal class TEMPLATES_MENU_DAL
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TEMPLATES_MENU_DAL()
        {

        }

    }// End of TEMPLATES_MENU_DAL
}
