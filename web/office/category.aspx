<%@ Page Language="C#" Inherits="office_category" %>
<%@ Import Namespace="Jaldenia_Models" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>产品分类</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>产品分类</h2>
<p><a href="category_edit.aspx?action=add">添加分类</a> <a href="category.aspx?action=list">顶级分类</a></p>
<form id="order" method="post" action="category.aspx?action=order">
<table id="categories">
<tr><th>ID</th><% foreach (Language l in listLanguage) { %><th><%= Server.HtmlEncode(l.LanguageName) %></th><% } %><th>排序</th><th>状态</th><th>操作</th></tr>
<% foreach (Category c in listCategory) { string id = c.Id.ToString(); int order = 0; %>
<tr><td><%= id %><input type="hidden" name="categoryids" value="<%= id %>" /></td>
<% foreach (Language l in listLanguage) { CategoryDesc d = GetCategoryDesc(l.Id.ToString(), id); if (d != null) order = d.OrderNumber; %><td><%= d == null ? "" : Server.HtmlEncode(d.Name) %></td><% } %>
<td><input type="text" name="sortOrder[<%= id %>]" value="<%= order %>" size="4" /></td>
<td><a href="category.aspx?action=state&amp;category_id=<%= id %>&amp;state=<%= c.State ? 0 : 1 %>"><%= c.State ? "显示" : "隐藏" %></a></td>
<td><% if (CheckParentCategory(c.Id)) { %><a href="category.aspx?category_id=<%= id %>">子分类</a> <% } %><a href="category_edit.aspx?action=edit&amp;category_id=<%= id %>">编辑</a>
 <a href="category_move.aspx?category_id=<%= id %>">移动</a> <a href="category_seo.aspx?id=<%= id %>">优化</a>
 <a href="category.aspx?action=del&amp;category_id=<%= id %>" onclick="return confirm('分类及其下的产品都将删除，确定吗？')">删除</a></td></tr>
<% } %>
</table>
<p><input type="submit" value="更新排序" /></p>
</form>
</body>
</html>
