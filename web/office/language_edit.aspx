<%@ Page Language="C#" Inherits="office_language_edit" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title><%= btn %>语言</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2><%= btn %>语言 <a class="button" href="language.aspx?action=list">语言列表</a></h2>
<% if (language != null) { %>
<form id="language" method="post" action="language_edit.aspx">
<input type="hidden" name="action" value="<%= action %>" />
<input type="hidden" name="language_id" value="<%= LanguageId %>" />
<table class="form">
<tr><th>语言名称</th><td><input type="text" name="name" value="<%= Server.HtmlEncode(language.LanguageName ?? "") %>" required /></td></tr>
<tr><th>目录</th><td><input type="text" name="directory" value="<%= Server.HtmlEncode(language.Directory ?? "") %>" required /></td></tr>
<tr><th>国旗图片</th><td><input type="text" name="country" value="<%= Server.HtmlEncode(language.Image ?? "country.png") %>" /></td></tr>
<tr><th>外部链接</th><td><input type="text" name="externallink" value="<%= Server.HtmlEncode(language.ExternalLink ?? "") %>" /></td></tr>
<tr><th>排序</th><td><input type="number" name="sort_order" value="<%= language.OrderNumber %>" required /></td></tr>
<tr><th>默认语言</th><td><label><input type="radio" name="default_value" value="1"<%= language._Default ? " checked" : "" %> /> 是</label> <label><input type="radio" name="default_value" value="0"<%= language._Default ? "" : " checked" %> /> 否</label></td></tr>
<tr><th>状态</th><td><label><input type="radio" name="state" value="1"<%= language.State || LanguageId == "0" ? " checked" : "" %> /> 启用</label> <label><input type="radio" name="state" value="0"<%= language.State || LanguageId == "0" ? "" : " checked" %> /> 禁用</label></td></tr>
<tr><th></th><td><input type="submit" value="<%= btn %>" /></td></tr>
</table>
</form>
<% } %>
</body>
</html>
