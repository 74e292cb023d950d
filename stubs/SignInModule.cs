// Stand-in for the larger system's sign-in, which can't be had: a session with no user gets the
// user of Web.config's appSettings (UserSysNo, UserName) and the current year as its working year.
using System;
using System.Configuration;
using System.Web;

namespace Stubs
{
    public class SignInModule : IHttpModule
    {
        public void Init(HttpApplication pApplication)
        {
            pApplication.PostAcquireRequestState += (sender, e) =>
            {
                var session = ((HttpApplication)sender).Context.Session;
                if (session == null || session["default_UserSysNo"] != null) return;
                session["default_UserSysNo"] = ConfigurationManager.AppSettings["UserSysNo"];
                session["login_UserName"] = ConfigurationManager.AppSettings["UserName"];
                session["default_Year"] = DateTime.Now.Year;
            };
        }

        public void Dispose()
        {
        }
    }
}
