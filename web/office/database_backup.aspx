<%@ Page Language="C#" Inherits="office_database_backup" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>数据库备份</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<% if (DbType != null) { %>
<h2>数据库备份</h2>
<p>数据库类型：<%= DbType == "mssql" ? "SQL Server" : "Access" %></p>
<% if (!string.IsNullOrEmpty(database_list)) { %><p>数据表：<%= Server.HtmlEncode(database_list) %></p><% } %>
<form method="post" action="database_backup.aspx">
<input type="hidden" name="action" value="dobackup" />
<p><label>备份文件名（保存在网站的 backup 文件夹） <input type="text" name="path" value="<%= backname %>" /></label></p>
<p><input type="submit" value="开始备份" /> <a href="database_download.aspx">备份文件</a></p>
</form>
<% } %>
</body>
</html>
