/*
 * Fills the gvIndex grid with every IndexData row.
 */
using System.Web.UI;
using FT;
using FT.GenericBL;

public partial class IndexUC : UserControl
{
    public bool IsMobileDevice;
    public bool IsTabletDevice;

    public void GetIndexData()
    {
        // Needs a user in session, because a null user makes this line throw.
        gvIndex.DataSource = SqliteHelper.GetDataSet(SessionManager.GetLoggedinUser.UserInfo.OFConString,
            "SELECT IndexName, IndexValue, Change FROM IndexData").Tables[0];
        gvIndex.DataBind();
    }
}
