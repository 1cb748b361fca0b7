<%@ Page Language="C#" Inherits="office_error" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>操作失败</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>操作失败</h2>
<p id="err"><%= Server.HtmlEncode(Request.QueryString["err"] ?? "") %></p>
<% if (!string.IsNullOrEmpty(Request.QueryString["url"])) { %><p><a id="url" href="<%= Server.HtmlEncode(Request.QueryString["url"]) %>"><%= Server.HtmlEncode(Request.QueryString["url"]) %></a></p><% } %>
<p><a href="javascript:history.back()">返回</a></p>
</body>
</html>
