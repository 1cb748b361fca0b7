<%@ Page Language="C#" Inherits="themes_default_content" %>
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
<title><%= columninfdesc == null ? "" : Server.HtmlEncode(string.IsNullOrEmpty(columninfdesc.TitleMark) ? columninfdesc.Title : columninfdesc.TitleMark) %></title>
<meta name="keywords" content="<%= columninfdesc == null ? "" : Server.HtmlEncode(columninfdesc.KeywordsMark ?? "") %>" />
<meta name="description" content="<%= columninfdesc == null ? "" : Server.HtmlEncode(columninfdesc.DescriptionMark ?? "") %>" />
<link rel="stylesheet" href="<%= ResolveUrl("~/themes/default/css/style.css") %>" />
</head>
<body>
<uc:header ID="head" runat="server" />
<uc:navigation ID="navigation" runat="server" />
<div id="main">
<uc:left ID="left" runat="server" />
<div id="content">
<p class="path"><%= _contentNavigation %></p>
<% if (columninfdesc != null) { %><h2><%= Server.HtmlEncode(columninfdesc.Title) %></h2><p class="path"><%= columndesc == null ? "" : Server.HtmlEncode(columndesc.Name) %> <%= columninfdesc.UpdataTime.ToString("yyyy-MM-dd") %></p>
<% if (columninf != null && !string.IsNullOrEmpty(columninf.BigPic)) { %><p class="pics"><img src="<%= ResolveUrl("~/" + columninf.BigPic) %>" alt="" /></p><% } %>
<div class="article"><%= columninfdesc.Description %></div><% } %>
<p><% foreach (string k in new string[] { "back", "next" }) { ColumnCategoryInfDesc d = backandnextnews[k] as ColumnCategoryInfDesc; if (d != null) { %><%= T(k) %>: <a href="<%= newsurl %>/column_inf-<%= d.ColumnCategoryInfId %>.html"><%= Server.HtmlEncode(d.Title) %></a><br /><% } } %></p>
<h3><%= T("related") %></h3>
<ul class="news"><% if (about_columninfdesc != null) foreach (ColumnCategoryInfDesc d in about_columninfdesc) { %><li><a href="<%= newsurl %>/column_inf-<%= d.ColumnCategoryInfId %>.html"><%= Server.HtmlEncode(d.Title) %></a></li><% } %></ul>
</div>
</div>
<uc:footer ID="foot" runat="server" />
</body>
</html>
