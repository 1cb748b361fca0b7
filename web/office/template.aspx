<%@ Page Language="C#" Inherits="office_template" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>模板管理</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>模板管理</h2>
<table>
<tr><th>预览</th><th>模板</th><th>说明</th><th>操作</th></tr>
<% if (modellist != null) foreach (string[] m in modellist) { %>
<tr><td><img src="<%= m[0] %>" alt="" width="120" /></td><td><%= Server.HtmlEncode(m[1]) %></td><td><%= Server.HtmlEncode(m[2]) %></td>
<td><%= m[3] == m[4] ? "当前模板 " : "" %><a href="template.aspx?action=model&amp;dir=<%= HttpUtility.UrlEncode(m[3]) %>">启用</a></td></tr><% } %>
</table>
</body>
</html>
