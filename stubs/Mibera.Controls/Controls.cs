// Stand-in for the in-house web-control library Mibera.Controls, not that library.
// SecurityManager casts page controls to these two types; they are the ASP.NET controls they derive from.
namespace Mibera.Controls
{
    public class DropDownList : System.Web.UI.WebControls.DropDownList
    {
    }

    public class GridView : System.Web.UI.WebControls.GridView
    {
    }
}
