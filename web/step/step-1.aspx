<%@ Page Language="C#" Inherits="step_step_1" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>安装向导 - 第一步：环境检查</title>
</head>
<body>
<h1>安装向导</h1>
<% if (Check()) { %>
<p id="installed">系统已安装！如需重新安装，请先删除 step/step.lock 文件。</p>
<% } else { %>
<h2>第一步：环境检查</h2>
<table id="check">
<tr><th>目录</th><th>状态</th></tr>
<% foreach (string folder in new string[] { "", "step", "App_Data", "upload", "office" }) { %>
<tr><td>/<%= folder %></td><td><%= GetWriteState(Server.MapPath("~/" + folder)) %></td></tr>
<% } %>
</table>
<h2>第二步：选择数据库</h2>
<ul id="dbtype">
<li><a href="step-2-oledb.aspx">Access 数据库</a></li>
<li><a href="step-2.aspx">SQL Server 数据库</a></li>
</ul>
<% } %>
</body>
</html>
