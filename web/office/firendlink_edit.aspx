<%@ Page Language="C#" Inherits="office_firendlink_edit" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title><%= title %></title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2><%= title %> <a href="firendlink.aspx?action=list">返回列表</a></h2>
<% if (friendlyLink != null) { %>
<form method="post" action="firendlink_edit.aspx" enctype="multipart/form-data">
<input type="hidden" name="action" value="<%= strAction %>" /><input type="hidden" name="link_id" value="<%= friendlyLink.Id %>" />
<table>
<tr><th>语言</th><td><select name="language"><%= strLanguage %></select></td></tr>
<tr><th>名称</th><td><input type="text" size="50" name="link_name" value="<%= strName %>" /></td></tr>
<tr><th>网址</th><td><input type="text" size="50" name="link_url" value="<%= Server.HtmlEncode(friendlyLink.Url ?? "http://") %>" /></td></tr>
<tr><th>Logo</th><td><% if (!string.IsNullOrEmpty(logo)) { %><img src="<%= logo.IndexOf("http:") >= 0 ? "" : "../" %><%= Server.HtmlEncode(logo) %>" width="88" height="31" alt="" /> <label><input type="checkbox" name="deleteimg" value="1" />删除</label><br /><% } %>
Logo 网址 <input type="text" size="40" name="url_logo" /> 或上传 <input type="file" name="link_img" /></td></tr>
<tr><th>排序</th><td><input type="text" size="4" name="sort_order" value="<%= orderNumber %>" /></td></tr>
</table>
<p><input type="submit" value="<%= strBtn %>" /></p>
</form>
<% } %>
</body>
</html>
