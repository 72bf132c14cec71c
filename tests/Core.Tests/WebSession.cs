using System;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;

namespace Core.Tests
{
    /// <summary>
    /// Does the web host's part for code that reads HttpContext.Current on this thread: a request of
    /// an application rooted at the test folder (so Server.MapPath("~") works) with a session holding
    /// what LogLibrary reads: UserSettings (.User.USERNAME, .UserCompany.ID, read by reflection) and
    /// ApplicationID. Dispose ends the request.
    /// Mono's System.Web, when its runtime starts, makes ConfigurationManager read a web.config
    /// hierarchy that leaves out the test's configuration file, which plays the site's web.config
    /// here; that switch is marked as done beforehand so the configuration stays as it is.
    /// </summary>
    public sealed class WebSession : IDisposable
    {
        static WebSession()
        {
            FieldInfo switched = typeof(System.Web.Configuration.WebConfigurationManager).GetField("config", BindingFlags.NonPublic | BindingFlags.Static);
            switched.SetValue(null, switched.FieldType.GetMethod("GetInstance").Invoke(null, null));
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        public WebSession(string username, int companyId, int applicationId)
        {
            HttpContext context = new HttpContext(new SimpleWorkerRequest("page.aspx", "", new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer(Guid.NewGuid().ToString(),
                new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            context.Session["UserSettings"] = new { User = new { USERNAME = username }, UserCompany = new { ID = companyId } };
            context.Session["ApplicationID"] = applicationId;
            HttpContext.Current = context;
        }

        public void Dispose()
        {
            HttpContext.Current = null;
        }
    }
}
