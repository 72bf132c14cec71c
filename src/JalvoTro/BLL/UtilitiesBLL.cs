using System;
using System.Configuration;

namespace JalvoTro.BLL
{
    /// <summary>
    /// Settings and shared enumerations of the business layer. Every value is read from the
    /// appSettings of the host's configuration file: DBType (Oracle, MySql or Sql),
    /// ADIntegration (On or Off) and DirectLogin (On or Off).
    /// </summary>
    public static class UtilitiesBLL
    {
        public enum DBType
        {
            Oracle,
            MySql,
            Sql
        }

        public enum FilterType
        {
            Full
        }

        /// <summary>
        /// Values of USERS.STATUS.
        /// </summary>
        public enum UserStatus
        {
            Active = 1,
            Inactive = 2,
            Locked = 3
        }

        public static DBType CurrentDBType
        {
            get { return (DBType)Enum.Parse(typeof(DBType), ConfigurationManager.AppSettings["DBType"] ?? "Oracle", true); }
        }

        public static string ADIntegration
        {
            get { return ConfigurationManager.AppSettings["ADIntegration"] ?? "Off"; }
        }

        public static string DirectLogin
        {
            get { return ConfigurationManager.AppSettings["DirectLogin"] ?? "Off"; }
        }
    }
}
