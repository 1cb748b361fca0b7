<%@ Page Language="C#" Inherits="themes_default_products" %>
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
<title><%= BrandId != "0" ? Server.HtmlEncode(BrandName) : T("products") %></title>
<link rel="stylesheet" href="<%= ResolveUrl("~/themes/default/css/style.css") %>" />
</head>
<body>
<uc:header ID="head" runat="server" />
<uc:navigation ID="navigation" runat="server" />
<div id="main">
<uc:left ID="left" runat="server" />
<div id="content">
<h2><%= BrandId != "0" ? Server.HtmlEncode(BrandName) : T("products") %></h2>
<% if (ShowType == "1" && BrandId == "0") { %><ul class="plist"><% foreach (CategoryDesc c in CategoryDescList) { %>
<li><a href="<%= categoryurl %>/<%= config.Urlrename && !string.IsNullOrEmpty(c.Pagename) ? c.Pagename : "Category-" + c.CategoryId %>-1.html"><%= Server.HtmlEncode(c.Name) %></a></li><% } %></ul><% } else { %>
<ul class="plist"><% foreach (ProductDesc d in ProductDescList) { ProductImage m = null; foreach (ProductImage i in ProductImageList) if (i.ProductId == d.ProductId && (m == null || i.DefultImage)) m = i; %>
<li><a href="<%= producturl %>/<%= config.Urlrename && !string.IsNullOrEmpty(d.Pagename) ? d.Pagename : "Product-" + d.ProductId %>.html"><% if (m != null) { %><img src="<%= ResolveUrl("~/" + m.SmallImage) %>" alt="" /><br /><% } %><%= Server.HtmlEncode(d.Name) %></a></li><% } %></ul>
<% } %>
<p class="pager"><asp:HyperLink ID="pagefirst" runat="server">&laquo;</asp:HyperLink><asp:HyperLink ID="pageback" runat="server">&lsaquo;</asp:HyperLink><asp:HyperLink ID="pagenext" runat="server">&rsaquo;</asp:HyperLink><asp:HyperLink ID="pagelast" runat="server">&raquo;</asp:HyperLink>
<%= CurrentPage %> / <%= countPage %></p>
</div>
</div>
<uc:footer ID="foot" runat="server" />
</body>
</html>
