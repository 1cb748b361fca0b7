<%@ Page Language="C#" Inherits="office_main" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title><%= companyname %> - 网站管理后台</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body class="frames">
<header id="top">
<p><strong><%= companyname %></strong> 网站管理后台 <span id="time"><%= time_now %></span>
<span id="tools"><a href="backindex.aspx" target="main-frame">后台首页</a> <a href="main.aspx?action=cache" target="main-frame">清除缓存</a> <a href="main.aspx?action=loginout">退出</a></span></p>
<ul id="menu" class="menu" data-count="<%= count %>"><%= strMenu %></ul>
<%= childMenu %>
</header>
<iframe id="menu-frame" name="menu-frame" src="left.aspx"></iframe><iframe id="bar-frame" name="bar-frame" src="bar.aspx"></iframe><iframe id="main-frame" name="main-frame" src="backindex.aspx"></iframe>
</body>
</html>
