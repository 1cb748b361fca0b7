<%@ Page Language="C#" Inherits="office_channel_category_externallink" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>外部链接栏目</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h1>外部链接栏目</h1>
<p><a href="channel_category.aspx?action=list">返回栏目列表</a></p>
<form method="post" action="channel_category_externallink.aspx?action=update&amp;columnid=<%= column_id %>">
<input type="hidden" name="column_id" value="<%= column_id %>" />
<table>
<% if (listLanguage != null) foreach (Jaldenia_Models.Language l in listLanguage) { Jaldenia_Models.ColumnCategoryDesc d = GetColumnCategoryDesc(l.Id.ToString()); %>
<tr><th colspan="2"><%= l.LanguageName %></th></tr>
<tr><td>栏目名称</td><td><input type="text" name="categoryName_<%= l.Id %>" value="<%= d == null ? "" : Server.HtmlEncode(d.Name) %>" /></td></tr>
<tr><td>链接地址</td><td><input type="text" name="externallinks_<%= l.Id %>" size="60" value="<%= d == null ? "" : Server.HtmlEncode(d.ExternalLinks) %>" /></td></tr>
<% } %>
</table>
<p><input type="submit" value="提交" /></p>
</form>
</body>
</html>
