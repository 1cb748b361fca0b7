<%@ Page Language="C#" Inherits="themes_default_category" %>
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
<title><%= categorydesc == null ? "" : Server.HtmlEncode(string.IsNullOrEmpty(categorydesc.TitleMark) ? categorydesc.Name : categorydesc.TitleMark) %></title>
<meta name="keywords" content="<%= categorydesc == null ? "" : Server.HtmlEncode(categorydesc.KeyWordsMark ?? "") %>" />
<meta name="description" content="<%= categorydesc == null ? "" : Server.HtmlEncode(categorydesc.DescriptionMark ?? "") %>" />
<link rel="stylesheet" href="<%= ResolveUrl("~/themes/default/css/style.css") %>" />
</head>
<body>
<uc:header ID="head" runat="server" />
<uc:navigation ID="navigation" runat="server" />
<div id="main">
<uc:left ID="left" runat="server" />
<div id="content">
<p class="path"><%= category_navigation %></p>
<% if (categorydesc != null) { %><h2><%= Server.HtmlEncode(categorydesc.Name) %></h2><div class="intro"><%= categorydesc.Description %></div><% } %>
<% if (categorylist != null && categorylist.Count > 0) { %><ul class="plist"><% foreach (CategoryDesc c in categorydesclist) { %>
<li><a href="<%= categoryurl %>/<%= config.Urlrename && !string.IsNullOrEmpty(c.Pagename) ? c.Pagename : "Category-" + c.CategoryId %>-1.html"><%= Server.HtmlEncode(c.Name) %></a></li><% } %></ul><% } else if (ProductDescList != null) { %>
<ul class="plist"><% foreach (ProductDesc d in ProductDescList) { ProductImage m = null; foreach (ProductImage i in ProductImageList) if (i.ProductId == d.ProductId && (m == null || i.DefultImage)) m = i; %>
<li><a href="<%= producturl %>/<%= config.Urlrename && !string.IsNullOrEmpty(d.Pagename) ? d.Pagename : "Product-" + d.ProductId %>.html"><% if (m != null) { %><img src="<%= ResolveUrl("~/" + m.SmallImage) %>" alt="" /><br /><% } %><%= Server.HtmlEncode(d.Name) %></a></li><% } %></ul>
<p class="pager"><asp:HyperLink ID="pagefirst" runat="server">&laquo;</asp:HyperLink><asp:HyperLink ID="pageback" runat="server">&lsaquo;</asp:HyperLink><asp:HyperLink ID="pagenext" runat="server">&rsaquo;</asp:HyperLink><asp:HyperLink ID="pagelast" runat="server">&raquo;</asp:HyperLink>
<%= CurrentPage %> / <%= CountPage %></p><% } %>
</div>
</div>
<uc:footer ID="foot" runat="server" />
</body>
</html>
