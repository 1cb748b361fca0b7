<%@ Page Language="C#" Inherits="office_backindex" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>后台首页</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body class="backindex">
<%= LoadContent() %>
</body>
</html>
