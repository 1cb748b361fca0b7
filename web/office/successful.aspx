<%@ Page Language="C#" Inherits="office_successful" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title><%= Server.HtmlEncode(title ?? "操作成功") %></title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2 id="success"><%= Server.HtmlEncode(success ?? "") %></h2>
<p>
<% if (!string.IsNullOrEmpty(backurl)) { %><a id="backurl" href="<%= backurl %>">返回</a><% } %>
<% if (!string.IsNullOrEmpty(otherurl)) { %> <a id="otherurl" href="<%= otherurl %>"><%= action == "add" ? "继续添加" : "继续" %></a><% } %>
</p>
</body>
</html>
