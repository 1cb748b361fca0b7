<%@ Page Language="C#" Inherits="office_channel_category_seo" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>栏目优化设置</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h1>栏目优化设置</h1>
<p><a href="channel_category.aspx?action=list">返回栏目列表</a></p>
<form method="post" action="channel_category_seo.aspx?action=update&amp;id=<%= Server.UrlEncode(columnId) %>">
<table>
<tr><td>静态页面名</td><td><input type="text" name="flag" value="<%= Server.HtmlEncode(PelneTro.ColumnCategoryManager.GetFlagById(columnId)) %>" /></td></tr>
<% foreach (Jaldenia_Models.Language l in languages) { Jaldenia_Models.ColumnCategoryDesc d = PelneTro.ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(columnId, l.Id.ToString()); %>
<tr><th colspan="2"><%= l.LanguageName %><%= d == null ? "" : "：" + Server.HtmlEncode(d.Name) %></th></tr>
<tr><td>标题 (title)</td><td><input type="text" name="metaTitle_<%= l.Id %>" size="60" value="<%= d == null ? "" : Server.HtmlEncode(d.TitleMark) %>" /></td></tr>
<tr><td>关键字 (keywords)</td><td><input type="text" name="metaKeywords_<%= l.Id %>" size="60" value="<%= d == null ? "" : Server.HtmlEncode(d.KeyWordsMark) %>" /></td></tr>
<tr><td>描述 (description)</td><td><textarea name="metaDescription_<%= l.Id %>" rows="3" cols="60"><%= d == null ? "" : Server.HtmlEncode(d.DescriptionMark) %></textarea></td></tr>
<% } %>
</table>
<p><input type="submit" value="提交" /></p>
</form>
</body>
</html>
