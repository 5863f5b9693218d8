<%-- Stand-in for the larger program's sign-in: it checks no password, puts the user into the session and opens the market watch. --%>
<%@ Page Language="C#" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            Session["LoggedinUser"] = new FT.GenericBL.User(Request.QueryString["UserId"]);
        }
        catch (Exception)
        {
            Response.Write("Unknown user");
            return;
        }
        if (Request.QueryString["Culture"] != null)
        {
            Session["CULTURE"] = Request.QueryString["Culture"];
        }
        Response.Redirect("~/src/MarketWatch.aspx");
    }
</script>
