/*
 * Classifies the request's user agent as tablet or phone, and builds stylesheet link tags for
 * pages.
 */
using System.Web;

namespace FT
{
    public class Utility
    {
        private static string UserAgent
        {
            get { return HttpContext.Current.Request.UserAgent ?? ""; }
        }

        public static bool IsTabletDevice()
        {
            return UserAgent.Contains("iPad") || UserAgent.Contains("Tablet");
        }

        public static bool IsMobileDevice()
        {
            // An agent naming both Mobile and iPad counts as a tablet, not a phone.
            return UserAgent.Contains("Mobile") && !IsTabletDevice();
        }

        public static string IncludeCSS(string pageName)
        {
            return "<link rel=\"stylesheet\" type=\"text/css\" href=\"" + VirtualPathUtility.ToAbsolute("~/src/CSS/" + pageName + ".css") + "\" />";
        }
    }
}
