<%@ Page Language="C#" Inherits="themes_default_search" %>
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
<title><%= T("search") %></title>
<link rel="stylesheet" href="<%= ResolveUrl("~/themes/default/css/style.css") %>" />
</head>
<body>
<uc:header ID="head" runat="server" />
<uc:navigation ID="navigation" runat="server" />
<div id="main">
<uc:left ID="left" runat="server" />
<div id="content">
<h2><%= T("search") %>: <%= Server.HtmlEncode(Request["searchtxt"] ?? "") %> (<%= Count %>)</h2>
<ul class="plist"><% foreach (ProductDesc d in productDescList) { ProductImage m = null; foreach (ProductImage i in productImageList) if (i.ProductId == d.ProductId && (m == null || i.DefultImage)) m = i; %>
<li><a href="<%= producturl %>/<%= config.Urlrename && !string.IsNullOrEmpty(d.Pagename) ? d.Pagename : "Product-" + d.ProductId %>.html"><% if (m != null) { %><img src="<%= ResolveUrl("~/" + m.SmallImage) %>" alt="" /><br /><% } %><%= Server.HtmlEncode(d.Name) %></a></li><% } %></ul>
<p class="pager"><asp:HyperLink ID="pagefirst" runat="server">&laquo;</asp:HyperLink><asp:HyperLink ID="pageback" runat="server">&lsaquo;</asp:HyperLink><asp:HyperLink ID="pagenext" runat="server">&rsaquo;</asp:HyperLink><asp:HyperLink ID="pagelast" runat="server">&raquo;</asp:HyperLink>
<%= CurrentPage %> / <%= CountPage %></p>
</div>
</div>
<uc:footer ID="foot" runat="server" />
</body>
</html>
