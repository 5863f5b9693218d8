/*
 * Renders a market watch table in the gvMktWatch grid and exposes settings as fields for the
 * page's markup. Callers set widths, the sort column and the flags through the setters first, then
 * call InitialiseMarketWatch. It creates one bound column per table column, applies any recorded
 * width and sorts the view before binding.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using FT.GenericBL;

public partial class MarketWatchUC : System.Web.UI.UserControl
{
    public bool IsMobileDevice;
    public bool IsTabletDevice;
    public bool ErrorFlag;
    public string ErrorMsg = "";
    public string strActionFlag = "N";
    public string strIdArr = "[]";
    public string strNamesArr = "[]";
    public string strTemplateName = "";
    protected string strProfileName = "";
    protected string strUserId = "";
    protected string strOCXFlag = "";
    protected string strSORFlag = "";
    protected string strAlertFlag = "";
    protected string strWindowMode = "";
    private string strSortCol = "";
    private Dictionary<string, double> columnWidths = new Dictionary<string, double>();

    public void SetUserObject(User user) { strUserId = user.UserId; }
    public void SetOCXFlag(string flag) { strOCXFlag = flag; }
    public void SetSORFlag(string flag) { strSORFlag = flag; }
    public void SetAlertFlag(string flag) { strAlertFlag = flag; }
    public void SetWindowMode(string mode) { strWindowMode = mode; }
    public void SetInitialSortCol(string columnId) { strSortCol = columnId; }

    protected string Js(string value)
    {
        // The result is a complete double-quoted JavaScript literal, ready to place straight into
        // script.
        return HttpUtility.JavaScriptStringEncode(value, true);
    }

    // "id=width|id=width": percent on a phone or tablet, pixels otherwise.
    public void MarketWatchColumnsWidth(string widths)
    {
        foreach (string pair in widths.Split('|'))
        {
            string[] kv = pair.Split('=');
            if (kv.Length == 2)
            {
                // "Symbol=20|LTP=10" stores 20 and 10; a later duplicate id overwrites the earlier
                // one, and a non-numeric width throws.
                columnWidths[kv[0]] = Convert.ToDouble(kv[1]);
            }
        }
    }

    public void InitialiseMarketWatch(string profileId, string profileName, DataTable dtMktWatch, bool isMobile)
    {
        strProfileName = profileName;
        gvMktWatch.Columns.Clear();
        foreach (DataColumn col in dtMktWatch.Columns)
        {
            BoundField field = new BoundField();
            field.DataField = col.ColumnName;
            field.HeaderText = col.Caption;
            double width;
            if (columnWidths.TryGetValue(col.ColumnName, out width))
            {
                // A width of 20.7 becomes 20.7% on phones and tablets, but 20px elsewhere, because
                // the cast drops the fraction.
                field.HeaderStyle.Width = field.ItemStyle.Width = (IsMobileDevice || IsTabletDevice) ? Unit.Percentage(width) : Unit.Pixel((int)width);
            }
            gvMktWatch.Columns.Add(field);
        }
        DataView dv = dtMktWatch.DefaultView;
        // An empty or unknown sort column leaves the table order unchanged.
        if (dtMktWatch.Columns.Contains(strSortCol))
        {
            // The brackets let column ids that contain spaces or symbols still act as a sort key.
            dv.Sort = "[" + strSortCol + "]";
        }
        gvMktWatch.DataSource = dv;
        gvMktWatch.DataBind();
    }
}
