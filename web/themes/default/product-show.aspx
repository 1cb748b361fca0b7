<%@ Page Language="C#" Inherits="themes_default_product_show" %>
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
<title><%= ProductDescInfo == null ? "" : Server.HtmlEncode(string.IsNullOrEmpty(ProductDescInfo.TitleMark) ? ProductDescInfo.Name : ProductDescInfo.TitleMark) %></title>
<meta name="keywords" content="<%= ProductDescInfo == null ? "" : Server.HtmlEncode(ProductDescInfo.KeywordsMark ?? "") %>" />
<meta name="description" content="<%= ProductDescInfo == null ? "" : Server.HtmlEncode(ProductDescInfo.DescriptionMark ?? "") %>" />
<link rel="stylesheet" href="<%= ResolveUrl("~/themes/default/css/style.css") %>" />
</head>
<body>
<uc:header ID="head" runat="server" />
<uc:navigation ID="navigation" runat="server" />
<div id="main">
<uc:left ID="left" runat="server" />
<div id="content">
<p class="path"><%= pro_show_navigation %></p>
<% if (ProductDescInfo != null) { %><h2><%= Server.HtmlEncode(ProductDescInfo.Name) %></h2>
<p class="pics"><% if (ProductImageInfo != null) foreach (ProductImage i in ProductImageInfo) { %><a href="<%= ResolveUrl("~/" + i.BigImage) %>"><img src="<%= ResolveUrl("~/" + i.SmallImage) %>" alt="" /></a> <% } %></p>
<p><%= T("model") %>: <%= Server.HtmlEncode(ProductInfo.Type ?? "") %><br /><%= T("price") %>: <%= Server.HtmlEncode(ProductInfo.Price ?? "") %><br /><%= T("minorder") %>: <%= Server.HtmlEncode(ProductInfo.Minorder ?? "") %><br /><%= T("brand") %>: <span class="brand"><%= brandInfo %></span></p>
<div class="intro"><%= ProductDescInfo.Description %></div>
<p><a href="<%= ResolveUrl("~/inquiry.aspx") %>?languageid=<%= language.Id %>&amp;id=<%= ProductId %>"><%= T("addinquiry") %></a></p>
<script type="text/javascript" src="<%= ResolveUrl("~/product_clicknum.aspx") %>?id=<%= ProductId %>"></script><% } %>
<h3><%= T("inquiry") %></h3>
<form class="inquiry" method="get" action="<%= ResolveUrl("~/inquiry.aspx") %>"><input type="hidden" name="action" value="inf" /><input type="hidden" name="languageid" value="<%= language.Id %>" />
<label><%= T("subject") %> <input type="text" name="subject" required title="<%= errmsg[0] %>" /></label>
<label><%= T("message") %> <textarea name="content" required title="<%= errmsg[1] %>"></textarea></label>
<label><%= T("phone") %> <input type="text" name="tel" required title="<%= errmsg[2] %>" /></label>
<label><%= T("email") %> <input type="email" name="email" required title="<%= errmsg[3] %>" /></label>
<label><%= T("code") %> <input type="text" name="confirm" required title="<%= errmsg[4] %>" /> <img src="<%= ResolveUrl("~/securitycode.aspx") %>" alt="" /></label>
<input type="submit" value="<%= T("send") %>" /></form>
<h3><%= T("related") %></h3>
<ul class="plist"><% foreach (ProductDesc d in ProductDescList) { ProductImage m = null; foreach (ProductImage i in ProductImageList) if (i.ProductId == d.ProductId && (m == null || i.DefultImage)) m = i; %>
<li><a href="<%= producturl %>/<%= config.Urlrename && !string.IsNullOrEmpty(d.Pagename) ? d.Pagename : "Product-" + d.ProductId %>.html"><% if (m != null) { %><img src="<%= ResolveUrl("~/" + m.SmallImage) %>" alt="" /><br /><% } %><%= Server.HtmlEncode(d.Name) %></a></li><% } %></ul>
</div>
</div>
<uc:footer ID="foot" runat="server" />
</body>
</html>
