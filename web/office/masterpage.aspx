<%@ Page Language="C#" Inherits="office_masterpage" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>网站管理后台</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>网站管理后台</h2>
</body>
</html>
