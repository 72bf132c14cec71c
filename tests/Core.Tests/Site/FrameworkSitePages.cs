using System;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Security.Principal;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using OBRITIX.Framework.Common;

namespace Core.Tests
{
    /// <summary>
    /// Global.asax of the test site: stands in for the site's sign-in, taking the signed-in name
    /// ("user|company", as the library expects it) from the query string.
    /// </summary>
    public class FrameworkSiteApplication : HttpApplication
    {
        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {
            string user = Request.QueryString["user"];
            if (!string.IsNullOrEmpty(user))
            {
                Context.User = new GenericPrincipal(new GenericIdentity(user), new string[0]);
            }
        }
    }

    /// <summary>
    /// Staff.aspx: registers its controls when asked, checks the signed-in user's access to the
    /// form and applies the user's control rules, as a page of the application does.
    /// </summary>
    public class FrameworkStaffPage : Page
    {
        public const string FormCode = "FW_STAFF";
        protected Mibera.Controls.GridView gvStaff;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string[] who = User.Identity.Name.Split('|');
            int company = int.Parse(who[1]);
            int app = int.Parse(ConfigurationManager.AppSettings["ApplicationID"]);
            if (Request.QueryString["register"] == "1")
            {
                SecurityManager.SaveControlsToDatabase(this, FormCode);
            }
            if (SecurityManager.CheckPageAccessForUser(FormCode, who[0], company, app) == 0)
            {
                Form.Visible = false;
                Response.Write("NO ACCESS");
                return;
            }
            SecurityManager.SecurePageAndControls(this, who[0], FormCode, company, app, new ListItem("-- choose --", ""));

            DataTable staff = new DataTable();
            staff.Columns.Add("Name");
            staff.Columns.Add("Salary");
            staff.Columns.Add("UnitPrice");
            staff.Rows.Add("Ann", "1000", "12.50");
            gvStaff.DataSource = staff;
            gvStaff.DataBind();
        }
    }

    /// <summary>
    /// Resources.aspx: global and local resource expressions, and a global resource asked for in
    /// Arabic.
    /// </summary>
    public class FrameworkResourcesPage : Page
    {
        protected Label lblArabic;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            lblArabic.Text = "[" + HttpContext.GetGlobalResourceObject("FwStrings", "Farewell", new CultureInfo("ar")) + "]";
        }
    }
}
