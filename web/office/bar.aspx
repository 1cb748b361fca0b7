<%@ Page Language="C#" Inherits="office_bar" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>菜单开关</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body class="bar">
<a href="#" title="显示/隐藏菜单" onclick="parent.document.getElementById('menu-frame').classList.toggle('hide'); return false;">&#8596;</a>
</body>
</html>
