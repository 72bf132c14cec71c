
namespace JalvoTro.DAL.ActiveDirectory
{
    /// <summary>
    /// A directory group, as given to ADManager.CreateADGroup.
    /// </summary>
    public class ADGroup
    {
        /// <summary>
        /// The group's name: its sAMAccountName and the CN of its entry.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// displayName.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// The entry's distinguished name. The callers fill it with the bare name, so it is not
        /// used to place the group; CreateADGroup sets it to the real DN once the group exists.
        /// </summary>
        public string DistinguishedName { get; set; }

        /// <summary>
        /// description.
        /// </summary>
        public string Description { get; set; }
    }
}
