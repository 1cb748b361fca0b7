<%@ Page Language="C#" Inherits="office_index" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>网站管理后台 - 登录</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h1>网站管理后台</h1>
<form id="login" method="post" action="index.aspx">
<p><label>用户名 <input type="text" name="username" /></label></p>
<p><label>密码 <input type="password" name="password" /></label></p>
<p><input type="submit" value="登录" /></p>
</form>
<h2>找回密码</h2>
<form id="findpwd" method="get" action="index.aspx">
<input type="hidden" name="action" value="findpwd" />
<p><label>用户名 <input type="text" name="username" /></label></p>
<p><label>邮箱 <input type="text" name="email" /></label></p>
<p><input type="submit" value="发送密码到邮箱" /></p>
</form>
</body>
</html>
