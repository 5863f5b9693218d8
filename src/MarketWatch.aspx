<%@ Page Language="C#" CodeFile="MarketWatch.aspx.cs" Inherits="MarketWatch" %>
<%@ Register Src="UserControls/MarketWatchUC.ascx" TagPrefix="uc" TagName="MarketWatch" %>
<%@ Register Src="UserControls/PageMenuUC.ascx" TagPrefix="uc" TagName="PageMenu" %>
<%@ Register Src="UserControls/IndexUC.ascx" TagPrefix="uc" TagName="Index" %>
<script runat="server">
    string Js(object value) { return HttpUtility.JavaScriptStringEncode(Convert.ToString(value), true); }
</script>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Market Watch</title>
    <meta id="RefreshPeriod" runat="server" http-equiv="refresh" />
    <%= strCSS %>
</head>
<body>
<form id="form1" runat="server">
    <script type="text/javascript">
        var strIdTempDef = <%= Js(strIdTempDef) %>, strNSEEQAllowed = <%= Js(strNSEEQAllowed) %>, strBSEEQAllowed = <%= Js(strBSEEQAllowed) %>;
        var strSORAllowed = <%= Js(strSORAllowed) %>, strAlertAllowed = <%= Js(strAlertAllowed) %>, strNewsAllowed = <%= Js(strNewsAllowed) %>;
        var strNewsGlobalIndicator = <%= Js(strNewsGlobalIndicator) %>, strLanguage = <%= Js(strLanguage) %>, strCombinedDepthAllowed = <%= Js(strCombinedDepthAllowed) %>;
        var strNewsVendorId = <%= Js(strNewsVendorId) %>, strNewsCategories = <%= Js(strNewsCategories) %>, strLoginAllowed = <%= strLoginAllowed == "" ? "[]" : strLoginAllowed %>;
        var strAddendumURL = <%= Js(strAddendumURL) %>, strAbbreviationAllowed = <%= Js(strAbbreviationAllowed) %>, strContentLinkStatus = <%= Js(strContentLinkStatus) %>;
        var intGetLoginMode = <%= intGetLoginMode %>, bOpenAddendum = <%= bOpenAddendum ? "true" : "false" %>;
        function OpenNoticeDisplay() {
            if (document.getElementById('hidAddendum').value == 'Y')
                window.open(document.getElementById('hidURL').value, document.getElementById('hidWindowName').value);
        }
    </script>
    <uc:PageMenu ID="PMUC" runat="server" />
    <div class="mwTop">
        Last updated <asp:Label ID="lblLastUTime" runat="server" />
        <asp:Label ID="lblContentLinkTitle" runat="server" />
        <asp:Button ID="btnRefresh" runat="server" Text="Refresh" OnClick="btnRefresh_Click" />
    </div>
    <div id="divAutoRefresh" runat="server" class="mwRefresh">
        Refresh every <asp:HyperLink ID="Hlktsec1" runat="server" /> <asp:HyperLink ID="Hlktsec2" runat="server" />
        <asp:HyperLink ID="Hlktsec3" runat="server" /> <asp:HyperLink ID="Hlktsec4" runat="server" /> seconds
        <asp:HyperLink ID="HlkStop" runat="server" />
    </div>
    <div class="mwProfiles">
        <a id="aProf1" runat="server"></a> <a id="aProf2" runat="server"></a> <a id="aProf3" runat="server"></a>
        <a id="aProf4" runat="server"></a> <a id="aProf5" runat="server"></a>
        <asp:ListBox ID="lbProfile" runat="server" Rows="1" EnableViewState="false" />
        <asp:HyperLink ID="hlkEditProf" runat="server" Text="Edit profile" />
        <asp:HyperLink ID="hlkChangeProf" runat="server" Text="Change profile" />
        <asp:HyperLink ID="hlkCreateProfile" runat="server" Text="Create profile" />
    </div>
    <div id="divMktWatchNews" runat="server" class="mwNews">
        <asp:Image ID="imgGlNews" runat="server" AlternateText="News" />
        <asp:Image ID="imgGlNewsIndUnread" runat="server" AlternateText="Unread" />
        <asp:Image ID="imgGlNewsRead" runat="server" AlternateText="Read" />
    </div>
    <asp:Label ID="lblErrorTxt" runat="server" CssClass="error" />
    <uc:Index ID="IUC" runat="server" />
    <uc:MarketWatch ID="MWUC" runat="server" />
    <asp:HiddenField ID="hidMaxScrips" runat="server" />
    <asp:HiddenField ID="hidOCXFlag" runat="server" />
    <asp:HiddenField ID="hidSORAllowed" runat="server" />
    <asp:HiddenField ID="hidAlertAllowed" runat="server" />
    <asp:HiddenField ID="hidAddendum" runat="server" />
    <asp:HiddenField ID="hidURL" runat="server" />
    <asp:HiddenField ID="hidWindowName" runat="server" />
    <asp:Label ID="lblOpenNotice" runat="server" />
</form>
</body>
</html>
