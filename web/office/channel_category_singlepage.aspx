<%@ Page Language="C#" Inherits="office_channel_category_singlepage" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>单页栏目</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h1>单页栏目</h1>
<p><a href="channel_category.aspx?action=list">栏目管理</a></p>
</body>
</html>
