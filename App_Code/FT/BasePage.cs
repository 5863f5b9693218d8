/*
 * Page base class that gives derived pages the app-relative path of the images folder.
 */
namespace FT
{
    public class BasePage : System.Web.UI.Page
    {
        protected string IMAGESFolder = "~/src/Images/";
    }
}
