<%@ Page Language="C#" Inherits="step_step_2_oledb" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>安装向导 - Access 数据库</title>
</head>
<body>
<h1>安装向导</h1>
<form method="post" action="step-2-oledb.aspx?action=create">
<h2>Access 数据库</h2>
<p><label>数据库文件（相对网站根目录） <input type="text" name="servername" value="App_Data/jaldenia.mdb" /></label></p>
<p><label>数据库密码 <input type="password" name="dbpassword" /></label></p>
<h2>管理员</h2>
<p><label>用户名 <input type="text" name="username" /></label></p>
<p><label>密码 <input type="password" name="password" /></label></p>
<p><label>邮箱 <input type="text" name="email" /></label></p>
<p><label>后台目录 <input type="text" name="admindir" value="office" /></label></p>
<h2>网站</h2>
<p>语言：<label><input type="checkbox" name="check_language[]" value="1" checked="checked" /> 简体中文</label>
<label><input type="checkbox" name="check_language[]" value="2" checked="checked" /> English</label></p>
<p>测试数据：<label><input type="radio" name="check_ty" value="1" checked="checked" /> 安装</label>
<label><input type="radio" name="check_ty" value="0" /> 不安装</label></p>
<p><input type="submit" value="开始安装" /></p>
</form>
</body>
</html>
