<%@ Page Language="C#" Inherits="office_inquiry_transpond" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>转发咨询信息</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>转发咨询信息</h2>
<form method="post" action="inquiry_transpond.aspx?action=send&amp;inquiry_id=<%= Server.UrlEncode(inquiry_id) %>">
<p>收件人（可多选）<br /><select name="contact[]" multiple="multiple" size="6"><%= GetMailList() %></select></p>
<p><label>邮件主题 <input type="text" name="mail_subject" value="咨询信息转发" size="60" /></label></p>
<p>邮件内容<br /><textarea name="mail_body" rows="20" cols="80"><%= Server.HtmlEncode(GetContent()) %></textarea></p>
<p><input type="submit" value="发送" /> <a href="inquiry_content.aspx?inquiry_id=<%= Server.UrlEncode(inquiry_id) %>">返回</a></p>
</form>
</body>
</html>
