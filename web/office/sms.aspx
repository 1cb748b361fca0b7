<%@ Page Language="C#" Inherits="office_sms" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>短信平台</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>短信平台</h2>
<p>短信群发由服务商的网站提供。<a href="sms.aspx?action=go" target="_blank">进入短信平台</a></p>
</body>
</html>
