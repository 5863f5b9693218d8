/*
 * Reads the current user from session state, giving null when none is stored.
 */
using System.Web;
using FT.GenericBL;

namespace FT
{
    public class SessionManager
    {
        public static User GetLoggedinUser
        {
            get { return HttpContext.Current.Session["LoggedinUser"] as User; }
        }
    }
}
