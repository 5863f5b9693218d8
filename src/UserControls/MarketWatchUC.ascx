<%@ Control Language="C#" CodeFile="MarketWatchUC.ascx.cs" Inherits="MarketWatchUC" %>
<script type="text/javascript">
    var strUserId = <%= Js(strUserId) %>, strOCXFlag = <%= Js(strOCXFlag) %>, strSORFlag = <%= Js(strSORFlag) %>;
    var strAlertFlag = <%= Js(strAlertFlag) %>, strWindowMode = <%= Js(strWindowMode) %>, strActionFlag = <%= Js(strActionFlag) %>;
    var strIdArr = <%= strIdArr %>, strNamesArr = <%= strNamesArr %>;
</script>
<div class="mwTitle"><%= HttpUtility.HtmlEncode(strProfileName) %> <span class="mwTemplate"><%= HttpUtility.HtmlEncode(strTemplateName) %></span></div>
<% if (ErrorFlag) { %>
<div class="error"><%= HttpUtility.HtmlEncode(ErrorMsg) %></div>
<% } else { %>
<asp:GridView ID="gvMktWatch" runat="server" AutoGenerateColumns="false" CssClass="mwGrid" />
<% } %>
