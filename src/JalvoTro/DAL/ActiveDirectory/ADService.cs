using System;
using OBRITIX.Framework.Common;

namespace JalvoTro.DAL.ActiveDirectory
{
    /// <summary>
    /// Logging for the directory sync.
    /// </summary>
    public static class ADService
    {
        /// <summary>
        /// Appends the error to LogFile.txt through LogLibrary.WriteErrorLogFile, which needs no web
        /// session (the sync can run outside a request) and never throws.
        /// </summary>
        public static void LogError(Exception ex)
        {
            LogLibrary.WriteErrorLogFile(ex);
        }
    }
}
