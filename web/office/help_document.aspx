<%@ Page Language="C#" Inherits="office_help_document" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>帮助文档</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>帮助文档</h2>
<p><a href="help_document.aspx?action=download">下载后台使用说明</a></p>
</body>
</html>
