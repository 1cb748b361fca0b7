<%@ Page Language="C#" Inherits="themes_default_channel" %>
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
<title><%= columncategorydesc == null ? "" : Server.HtmlEncode(string.IsNullOrEmpty(columncategorydesc.TitleMark) ? columncategorydesc.Name : columncategorydesc.TitleMark) %></title>
<meta name="keywords" content="<%= columncategorydesc == null ? "" : Server.HtmlEncode(columncategorydesc.KeyWordsMark ?? "") %>" />
<meta name="description" content="<%= columncategorydesc == null ? "" : Server.HtmlEncode(columncategorydesc.DescriptionMark ?? "") %>" />
<link rel="stylesheet" href="<%= ResolveUrl("~/themes/default/css/style.css") %>" />
</head>
<body>
<uc:header ID="head" runat="server" />
<uc:navigation ID="navigation" runat="server" />
<div id="main">
<uc:left ID="left" runat="server" />
<div id="content">
<p class="path"><%= _columnCategoryNavigation %></p>
<% if (columncategorydesc != null) { %><h2><%= Server.HtmlEncode(columncategorydesc.Name) %></h2><div class="intro"><%= columncategorydesc.Description %></div><% } %>
<% if (columninf_desc != null) { %><ul class="news"><% for (int i = 0; i < columninf_desc.Count; i++) { ColumnCategoryInfDesc d = columninf_desc[i]; %>
<li><a href="<%= newsurl %>/column_inf-<%= d.ColumnCategoryInfId %>.html"><% if (!string.IsNullOrEmpty(columninf[i].SmallPic)) { %><img src="<%= ResolveUrl("~/" + columninf[i].SmallPic) %>" alt="" /><br /><% } %><%= Server.HtmlEncode(d.Title) %></a> <%= d.UpdataTime.ToString("yyyy-MM-dd") %><br /><%= Server.HtmlEncode(d.Summary ?? "") %></li><% } %></ul>
<p class="pager"><asp:HyperLink ID="pagefirst" runat="server">&laquo;</asp:HyperLink><asp:HyperLink ID="pageback" runat="server">&lsaquo;</asp:HyperLink><asp:HyperLink ID="pagenext" runat="server">&rsaquo;</asp:HyperLink><asp:HyperLink ID="pagelast" runat="server">&raquo;</asp:HyperLink>
<%= pageindex %> / <%= pagecount %></p><% } %>
</div>
</div>
<uc:footer ID="foot" runat="server" />
</body>
</html>
