<%@ Page Language="C#" Inherits="office_columndes_edit" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>单页栏目内容</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h1>单页栏目内容</h1>
<p><a href="channel_category.aspx?action=list">返回栏目列表</a></p>
<form method="post" action="columndes_edit.aspx?action=update">
<input type="hidden" name="columnid" value="<%= columnId %>" />
<table>
<% if (listLanguage != null) foreach (Jaldenia_Models.Language l in listLanguage) { Jaldenia_Models.ColumnCategoryDesc d = GetColumnCategoryDesc(l.Id.ToString()); %>
<tr><th colspan="2"><%= l.LanguageName %></th></tr>
<tr><td>栏目名称</td><td><input type="text" name="categoryName_<%= l.Id %>" value="<%= d == null ? "" : Server.HtmlEncode(d.Name) %>" /></td></tr>
<tr><td>栏目内容</td><td><textarea name="categoryDesc_<%= l.Id %>" rows="12" cols="80"><%= d == null ? "" : Server.HtmlEncode(d.Description) %></textarea></td></tr>
<% } %>
</table>
<p><input type="submit" value="提交" /></p>
</form>
</body>
</html>
