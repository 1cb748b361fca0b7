<%@ Page Language="C#" Inherits="themes_default_index" %>
<%@ Register TagPrefix="uc" TagName="header" Src="~/model/defult/header.ascx" %>
<%@ Register TagPrefix="uc" TagName="navigation" Src="~/themes/default/navigation.ascx" %>
<%@ Register TagPrefix="uc" TagName="left" Src="~/model/defult/left.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="~/model/defult/footer.ascx" %>
<%@ Import Namespace="Jaldenia_Models" %>
<%@ Import Namespace="System.Collections.Generic" %>
<script runat="server">string T(string n) { return Language_xml.DocumentElement[n].GetAttribute("value"); }</script>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<% HomeMark hm = homeMark; Hashtable[] lists = { ProductTableTJ, ProductTableZX }; %>
<title><%= hm == null ? "" : Server.HtmlEncode(hm.TitleMark ?? "") %></title>
<meta name="keywords" content="<%= hm == null ? "" : Server.HtmlEncode(hm.KeywordsMark ?? "") %>" />
<meta name="description" content="<%= hm == null ? "" : Server.HtmlEncode(hm.DescriptionMark ?? "") %>" />
<link rel="stylesheet" href="<%= ResolveUrl("~/themes/default/css/style.css") %>" />
</head>
<body>
<uc:header ID="head" runat="server" />
<uc:navigation ID="navigation" runat="server" />
<div id="main">
<uc:left ID="left" runat="server" />
<div id="content">
<% CompanyDesc cd = companyDesc; if (cd != null) { %><h2><%= Server.HtmlEncode(cd.Name) %></h2>
<div class="intro"><%= string.IsNullOrEmpty(cd.Summary) ? cd.Introduce : cd.Summary %></div>
<p><a href="<%= baseurl %>/about-us.html"><%= T("more") %></a></p><% } %>
<% for (int n = 0; n < 2; n++) { %><h2><%= T(n == 0 ? "featured" : "newest") %></h2>
<ul class="plist"><% foreach (ProductDesc d in (IList<ProductDesc>)lists[n]["productDescs"]) { ProductImage m = null; foreach (ProductImage i in (IList<ProductImage>)lists[n]["productImages"]) if (i.ProductId == d.ProductId && (m == null || i.DefultImage)) m = i; %>
<li><a href="<%= producturl %>/<%= config.Urlrename && !string.IsNullOrEmpty(d.Pagename) ? d.Pagename : "Product-" + d.ProductId %>.html"><% if (m != null) { %><img src="<%= ResolveUrl("~/" + m.SmallImage) %>" alt="" /><br /><% } %><%= Server.HtmlEncode(d.Name) %></a></li><% } %></ul>
<% } %>
<h2><%= T("links") %></h2>
<p class="links"><% if (FriendlyLink != null) foreach (FriendlyLink f in FriendlyLink) { %><a href="<%= f.Url %>"><%= Server.HtmlEncode(f.Name) %></a> <% } %></p>
</div>
</div>
<uc:footer ID="foot" runat="server" />
</body>
</html>
