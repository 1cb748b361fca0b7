<%@ Page Language="C#" Inherits="step_step_3" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>安装向导 - 安装完成</title>
</head>
<body>
<h1>安装向导</h1>
<p id="done">安装完成！为安全起见，请删除网站目录下的 step 文件夹。</p>
<p><a id="office" href="../<%= HttpUtility.HtmlAttributeEncode(HttpUtility.UrlPathEncode(Request["path"] ?? "office")) %>/index.aspx">进入后台管理</a>
 <a href="../themes/default/index.aspx">访问网站首页</a></p>
</body>
</html>
