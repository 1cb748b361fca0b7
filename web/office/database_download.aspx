<%@ Page Language="C#" Inherits="office_database_download" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>备份文件</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>备份文件</h2>
<table id="backups">
<tr><th>文件名</th><th>创建时间</th><th>操作</th></tr>
<% if (filelist != null) foreach (string[] f in filelist) { string q = Server.UrlEncode(f[0]); %>
<tr><td><%= Server.HtmlEncode(f[0]) %></td><td><%= f[1] %></td><td><a href="database_download.aspx?action=download&amp;file=<%= q %>">下载</a> <a href="database_download.aspx?action=delete&amp;file=<%= q %>" onclick="return confirm('确定删除？')">删除</a></td></tr>
<% } %>
</table>
<p><a href="database_backup.aspx">数据库备份</a></p>
</body>
</html>
