using System;
using System.Web.Compilation;
using System.Collections;
using System.Resources;

namespace OBRITIX.Framework.Globalization
{
    /// <summary>
    ///   Represents an OBRITIX ResourceReader, used to retrieve resources for OBRITIX applications.
    /// </summary>
    internal sealed class MiberaResourceReader : IResourceReader
    {
        /// <summary>
        /// The dictionary is held as given, so changes to the provider's cached entry show through
        /// this reader.
        /// </summary>
        private IDictionary _resources;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="resources">A dictionary containing name and value pairs for resources.</param>
        public MiberaResourceReader(IDictionary resources)
        {
            _resources = resources;
        }
        #region Resource

        /// <summary>
        ///   Retrieves a dictionary enumerator for the resources.
        /// </summary>
        /// <returns>IDictionaryEnumerator, which can be used to iterate through all the resources returned by the reader.
        /// </returns>
        System.Collections.IDictionaryEnumerator IResourceReader.GetEnumerator()
        {
            return _resources.GetEnumerator();
        }
        /// <summary>
        ///   Closes the resources.
        /// </summary>
        void IResourceReader.Close()
        {
        }
        
        /// <summary>
        /// Retrieves an enumerator.
        /// </summary>
        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return _resources.GetEnumerator();
        }

        /// <summary>
        /// Disposes of the resources.
        /// </summary>
        void IDisposable.Dispose()
        {
        }
        #endregion
    }
    
}
