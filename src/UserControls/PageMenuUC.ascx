<%@ Control Language="C#" CodeFile="PageMenuUC.ascx.cs" Inherits="PageMenuUC" %>
<div class="menu"><asp:PlaceHolder ID="phMenu" runat="server" /></div>
