<%@ Page Language="C#" Inherits="themes_default_contact_us" %>
<%@ Register TagPrefix="uc" TagName="header" Src="~/model/defult/header.ascx" %>
<%@ Register TagPrefix="uc" TagName="navigation" Src="~/themes/default/navigation.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="~/model/defult/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="~/model/defult/footer.ascx" %>
<%@ Import Namespace="Jaldenia_Models" %>
<script runat="server">string T(string n) { return Language_xml.DocumentElement[n].GetAttribute("value"); }</script>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title><%= companydesc == null ? "" : Server.HtmlEncode(companydesc.Name) %></title>
<link rel="stylesheet" href="<%= ResolveUrl("~/themes/default/css/style.css") %>" />
</head>
<body>
<uc:header ID="head" runat="server" />
<uc:navigation ID="navigation" runat="server" />
<div id="main">
<uc:left ID="left" runat="server" />
<div id="content">
<% if (companydesc != null) { %><h2><%= Server.HtmlEncode(companydesc.Name) %></h2>
<p><%= T("address") %>: <%= Server.HtmlEncode(companydesc.Address ?? "") %> <%= company == null ? "" : Server.HtmlEncode(company.Postcode ?? "") %><br /><%= T("website") %>: <%= Server.HtmlEncode(companydesc.WebSite ?? "") %></p><% } %>
<% if (linkman != null) foreach (LinkMan l in linkman) { %><h3><%= Server.HtmlEncode(l.Name) %> <%= Server.HtmlEncode(l.Company ?? "") %></h3>
<p><%= T("phone") %>: <%= Server.HtmlEncode(l.Phone ?? "") %><br /><%= T("fax") %>: <%= Server.HtmlEncode(l.Fox ?? "") %><br /><%= T("email") %>: <a href="mailto:<%= l.Email %>"><%= Server.HtmlEncode(l.Email ?? "") %></a><br /><%= T("address") %>: <%= Server.HtmlEncode(l.Address ?? "") %> <%= Server.HtmlEncode(l.PostCode ?? "") %></p><% } %>
</div>
</div>
<uc:footer ID="foot" runat="server" />
</body>
</html>
