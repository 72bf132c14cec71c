/*
 * Holds Text and Value as two plain string properties, both null until assigned; no member of the
 * class uses the imported System.Web namespaces.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace OBRITIX.Framework.Common
{
    public class ListingData
    {
        private string _Text;
        private string _Value;

        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }
        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
        public ListingData(){
        }

    }
}
