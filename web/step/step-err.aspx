<%@ Page Language="C#" Inherits="step_step_err" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>安装向导 - 错误</title>
</head>
<body>
<h1>安装向导</h1>
<p id="err"><%= HttpUtility.HtmlEncode(Request["err"]) %></p>
<p><a href="step-1.aspx">返回</a></p>
</body>
</html>
