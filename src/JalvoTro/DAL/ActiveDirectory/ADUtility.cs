using System.Configuration;
using JalvoTro.BLL;

namespace JalvoTro.DAL.ActiveDirectory
{
    /// <summary>
    /// The switches of the directory integration, read from appSettings.
    /// </summary>
    public static class ADUtility
    {
        /// <summary>
        /// "On" or "Off". The same switch as UtilitiesBLL.ADIntegration (appSetting
        /// "ADIntegration", default "Off"), so the DAL and the business layer never disagree.
        /// </summary>
        public static string ADIntegration
        {
            get { return UtilitiesBLL.ADIntegration; }
        }

        /// <summary>
        /// Which side wins in a sync: "AD" (directory to database) or "Mibera" (database to
        /// directory). appSetting "TrustedRoot". When it is missing the value is empty, so neither
        /// side is trusted: the sync changes nothing and the DAL write-throughs that require
        /// "Mibera" are skipped.
        /// </summary>
        public static string TrustedRoot
        {
            get { return ConfigurationManager.AppSettings["TrustedRoot"] ?? string.Empty; }
        }

        /// <summary>
        /// Distinguished name of the organizational unit the sync works on, e.g.
        /// "OU=Mibera,DC=corp,DC=local" (appSetting "OUPath"). Users and groups are listed from
        /// it and new ones are created in it. ADSync refuses to run when it has no "OU=".
        /// </summary>
        public static string OUPath
        {
            get { return ConfigurationManager.AppSettings["OUPath"] ?? string.Empty; }
        }

        /// <summary>
        /// Default password for accounts created by the sync (appSetting "DefaultPwd"). Empty when
        /// missing.
        /// </summary>
        public static string DefaultPwd
        {
            get { return ConfigurationManager.AppSettings["DefaultPwd"] ?? string.Empty; }
        }
    }
}
