<%@ Page Language="C#" Inherits="office_services_content" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>在线客服</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>在线客服</h2>
<% if (string.IsNullOrEmpty(online_services) || servicesinf == null || servicesinf.Length < 13) { %>
<p>尚未开通在线客服。<a href="services.aspx">申请开通</a></p>
<% } else { %>
<form method="post" action="services_content.aspx?action=info">
<p>客服编号：<%= Server.HtmlEncode(servicesinf[6]) %></p>
<p>状态 <label><input type="radio" name="online_state" value="1"<%= state == "True" ? " checked=\"checked\"" : "" %> />开启</label> <label><input type="radio" name="online_state" value="0"<%= state == "True" ? "" : " checked=\"checked\"" %> />关闭</label></p>
<p>客服代码<br /><textarea name="code_2" rows="4" cols="90"><%= Server.HtmlEncode(servicesinf[11]) %></textarea></p>
<p>英文客服代码<br /><textarea name="code_1" rows="4" cols="90"><%= Server.HtmlEncode(servicesinf[12]) %></textarea></p>
<p><input type="submit" value="保存" /></p>
</form>
<% } %>
</body>
</html>
