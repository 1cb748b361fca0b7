<%@ Page Language="C#" Inherits="office_services" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>在线客服</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>开通在线客服</h2>
<form method="post" action="services.aspx?action=promiss">
<p><label>公司名称 <input type="text" name="company_name" size="40" /></label></p>
<p><input type="submit" value="申请开通" /></p>
</form>
</body>
</html>
