<%@ Page Language="C#" Inherits="office_onekey_optimize" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>一键优化</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>一键优化 <a href="onekey_optimize.aspx?action=start">开始检查</a></h2>
<% if (results.Count > 0) { %>
<table>
<tr><th>项目</th><th>未填写 SEO 信息</th><th>操作</th></tr>
<% foreach (string[] r in results) { %><tr><td><%= r[0] %></td><td><%= r[1] %></td><td><% if (r[2] != "") { %><a href="<%= r[2] %>">查看并优化</a><% } else { %>已优化<% } %></td></tr>
<% } %></table>
<% } %>
</body>
</html>
