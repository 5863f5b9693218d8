/*
 * Builds a navigation menu from the PAGE_MENU setting and links every entry except the current
 * page.
 */
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class PageMenuUC : UserControl
{
    // PAGE_MENU is "Name=url|Name=url"; the current page's entry is plain text.
    public void CreatePageMenu(string pageName)
    {
        foreach (string entry in ConfigurationManager.AppSettings["PAGE_MENU"].Split('|'))
        {
            // Splitting at the first = only keeps = signs inside URLs intact. An entry with no =
            // has no kv[1], so trying to link it throws.
            string[] kv = entry.Split(new char[] { '=' }, 2);
            if (kv[0] == pageName)
            {
                phMenu.Controls.Add(new LiteralControl("<span>" + HttpUtility.HtmlEncode(kv[0]) + "</span> "));
            }
            else
            {
                HyperLink link = new HyperLink();
                link.Text = kv[0];
                link.NavigateUrl = kv[1];
                phMenu.Controls.Add(link);
                phMenu.Controls.Add(new LiteralControl(" "));
            }
        }
    }
}
