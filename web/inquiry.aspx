<%@ Page Language="C#" Inherits="themes_default_inquiry" %>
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
<title><%= T("inquiry") %></title>
<link rel="stylesheet" href="<%= ResolveUrl("~/themes/default/css/style.css") %>" />
</head>
<body>
<uc:header ID="head" runat="server" />
<uc:navigation ID="navigation" runat="server" />
<div id="main">
<uc:left ID="left" runat="server" />
<div id="content">
<h2><%= T("inquiry") %></h2>
<%= msg %>
<form class="inquiry" method="post" action="<%= ResolveUrl("~/inquiry.aspx") %>?action=insert&amp;languageid=<%= language.Id %>">
<table class="basket"><% for (int i = 0; productdesc != null && i < productdesc.Count; i++) { %>
<tr><td><a href="<%= producturl %>/<%= config.Urlrename && !string.IsNullOrEmpty(productdesc[i].Pagename) ? productdesc[i].Pagename : "Product-" + productdesc[i].ProductId %>.html"><%= Server.HtmlEncode(productdesc[i].Name) %></a></td>
<td><label><%= T("quantity") %> <input type="text" name="quantity_<%= productdesc[i].ProductId %>" /></label></td></tr><% } %></table>
<label><%= T("subject") %> <input type="text" name="subject" required title="<%= errmsg[0] %>" /></label>
<label><%= T("message") %> <textarea name="content" required title="<%= errmsg[1] %>"></textarea></label>
<label><%= T("company") %> <input type="text" name="companyName" required title="<%= errmsg[2] %>" /></label>
<label><%= T("name") %> <input type="text" name="name" required title="<%= errmsg[3] %>" /> <input type="radio" name="sex" value="1" checked /><%= T("mr") %> <input type="radio" name="sex" value="0" /><%= T("ms") %></label>
<label><%= T("phone") %> <input type="text" name="tel" required title="<%= errmsg[4] %>" /></label>
<label><%= T("fax") %> <input type="text" name="fax" /></label>
<label><%= T("email") %> <input type="email" name="email" required title="<%= errmsg[5] %> <%= errmsg[6] %>" /></label>
<label><%= T("country") %> <select name="country"><% if (country != null) foreach (Country c in country) { %><option value="<%= c.Id %>"><%= Server.HtmlEncode(c.Name) %></option><% } %></select></label>
<label><%= T("address") %> <input type="text" name="address" /></label>
<label><%= T("website") %> <input type="text" name="website" /></label>
<label><%= T("code") %> <input type="text" name="confirmText" required title="<%= errmsg[7] %>" /> <img src="<%= ResolveUrl("~/securitycode.aspx") %>" alt="" /></label>
<input type="submit" value="<%= T("send") %>" /></form>
</div>
</div>
<uc:footer ID="foot" runat="server" />
</body>
</html>
