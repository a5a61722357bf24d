/*
 * Base page for the site's web forms: it exposes the session user and login state from WebManager,
 * and before page setup it sends plain-HTTP requests to HTTPS when the SSL setting is on.
 */
using System;
using System.Web;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.CustomException;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic;
using GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Management;
using GalteTec.Client.Cytebex.ERegistration.Common.Helper;
using System.Web.UI;

namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Web
{
    public abstract class SitePageBase : System.Web.UI.Page
    {
        protected User LoggedUser
        {
            get
            {
                return WebManager.CurrentLoggedUser;
            }
        }

        protected bool IsAuthenticated
        {
            get
            {
                return WebManager.IsLoggedIn;
            }
        }

        protected override void OnPreInit(EventArgs e)
        {
            base.OnPreInit(e);

            if (ConfigurationHelper.AppSettingUseSSL && !HttpContext.Current.Request.IsSecureConnection)
            {
                Response.Redirect("https://" + Request.Url.AbsoluteUri.ToLower().Replace("http://", ""));
            }
        }

        protected override void OnError(EventArgs e)
        {
            base.OnError(e);

            try
            {
                string error = Server.GetLastError().ToString();
            }
            catch (Exception ex)
            {
                // Failures while reading the last server error go to ExceptionHandler instead of
                // propagating.
                ExceptionHandler.ProcessException(ex);
            }
        }
    }
}
