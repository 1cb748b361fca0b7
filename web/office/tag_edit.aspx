<%@ Page Language="C#" Inherits="office_tag_edit" %>
<!DOCTYPE html>
<% Jaldenia_Models.TagList tag = (action == "update" ? GetTagList() : null) ?? new Jaldenia_Models.TagList(); %>
<html>
<head>
<meta charset="utf-8" />
<title><%= title %></title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2><%= title %></h2>
<form id="tag" method="post" action="tag_edit.aspx?action=<%= action %>">
<input type="hidden" name="tag_id" value="<%= Server.HtmlEncode(tag_id ?? "") %>" />
<p><label>语言 <select name="language"><%= GetLanguageList(tag.LanguageId.ToString()) %></select></label></p>
<p><label>名称 <input type="text" name="tagName" value="<%= Server.HtmlEncode(tag.Name ?? "") %>" /></label></p>
<p><label>链接 <input type="text" name="tagUrl" value="<%= Server.HtmlEncode(tag.Url ?? "") %>" size="60" /></label></p>
<p><label>排序 <input type="text" name="sort_order" value="<%= orderNumber %>" size="4" /></label></p>
<p><input type="submit" value="<%= but %>" /> <a href="tag.aspx?action=list">返回</a></p>
</form>
</body>
</html>
