/*
 * Holds a report entry's names, code and ids as plain properties with no database access. Each of
 * its constructors fills a different subset of those properties, and the remaining ones keep their
 * defaults: null for strings and zero for ints.
 */
using System.Data.SqlTypes;
using System.Web.Security;
using System.Security;
using System.DirectoryServices;
using System.Web;
using CoreComponents.Securities.DAL;
using CoreComponents.Securities.DAL_SQL;
using CoreComponents.Securities.DAL_MySQL;
using JalvoTro.BLL;

namespace CoreComponents.Securities.BLL
{
    public class GREPORT
    {
        private string _CODE;
        private string _NAME;
        private int _CRG_COM_ID;
        private int _GRP_ID;
        private int _ID;
        private string _NAME2;

        public string NAME
        {
            get { return _NAME; }
            set { _NAME = value; }
        }
        public string NAME2
        {
            get { return _NAME2; }
            set { _NAME2 = value; }
        }
        public int CRG_COM_ID
        {
            get { return _CRG_COM_ID; }
            set { _CRG_COM_ID = value; }
        }
        public int GRP_ID
        {
            get { return _GRP_ID; }
            set { _GRP_ID = value; }
        }
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        public string CODE
        {
            get { return _CODE; }
            set { _CODE = value; }
        }

        /// <summary>
        /// Sets NAME and ID only; NAME2, CODE, CRG_COM_ID and GRP_ID stay at their defaults.
        /// </summary>
        public GREPORT(string NAME,int ID)
        {
            _ID = ID;
            _NAME = NAME;
        }
        /// <summary>
        /// Identifies the entry by CODE rather than by ID, which stays zero.
        /// </summary>
        public GREPORT(string NAME, string Name2, string CODE)
        {
            _CODE = CODE;
            _NAME = NAME;
            _NAME2 = Name2;
        }
        /// <summary>
        /// The class has no parameterless constructor, so every instance must be built through one
        /// of these three, and GRP_ID and CRG_COM_ID can only be set afterwards through their
        /// properties.
        /// </summary>
        public GREPORT(string NAME, string Name2, int ID)
        {
            _ID = ID;
            _NAME = NAME;
            _NAME2 = Name2;
        }
        
    }
}
