<%@ Control Language="C#" CodeFile="IndexUC.ascx.cs" Inherits="IndexUC" %>
<asp:GridView ID="gvIndex" runat="server" CssClass="mwIndex" />
