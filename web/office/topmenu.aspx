<%@ Page Language="C#" Inherits="office_topmenu" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>栏目菜单</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<ul id="menu" class="menu" data-count="<%= count %>"><%= strMenu %></ul>
<%= childMenu %>
</body>
</html>
