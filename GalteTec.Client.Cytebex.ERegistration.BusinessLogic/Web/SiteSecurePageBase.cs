/*
 * Base for pages that need a signed-in user: before page setup it marks the response as not
 * cacheable and sends users who are not logged in, or whose role is not allowed, to the login
 * page; after load it has the subclass build its menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using GalteTec.Client.Cytebex.ERegistration.Common.Entity;
using GalteTec.Client.Cytebex.ERegistration.Common.Enumeration;

namespace GalteTec.Client.Cytebex.ERegistration.BusinessLogic.Web
{
    public abstract class SiteSecurePageBase : SitePageBase
    {
        /// <summary>
        /// Empty means any logged-in user may view the page; subclasses add roles before this
        /// class's OnPreInit check runs.
        /// </summary>
        private List<Role> rolesAllowed = new List<Role>();

        protected abstract void SetMenu();

        protected List<Role> RolesAllowed
        {
            get
            {
                return rolesAllowed;
            }
        }

        protected override void OnPreInit(EventArgs e)
        {
            base.OnPreInit(e);

            Random rnd = new Random();
            // A random ETag between 1111111 and 9999998 on each response.
            Response.AddHeader("ETag", rnd.Next(1111111,9999999).ToString());
            Response.AddHeader("Pragma", "no-cache");
            Response.CacheControl = "no-cache";
            Response.Cache.SetNoStore();
            Response.Expires = -1;            
            
            if (!IsAuthenticated)
            {
                // The redirect ends the request, so the role check below runs only when LoggedUser
                // is set.
                Response.Redirect("~/Access/Login.aspx");
            }

            if (rolesAllowed.Count>0 && !RolesAllowed.Contains(LoggedUser.Role))
            {
                Response.Redirect("~/Access/Login.aspx");
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            SetMenu();
        }
    }
}
