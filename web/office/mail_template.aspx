<%@ Page Language="C#" Inherits="office_mail_template" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>邮件模板</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>邮件模板</h2>
<p><a href="mail_template.aspx?template_id=1">找回密码</a> | <a href="mail_template.aspx?template_id=2">咨询信息转发</a></p>
<% Jaldenia_Models.MailModel model = GetMailModel(); if (model != null) { bool inquiry = CheckModelType(); %>
<form method="post" action="mail_template.aspx?action=update">
<input type="hidden" name="id" value="<%= model.Id %>" />
<p><label>模板 <select name="selTemplate"><option value="1"<%= CheckSelected() ? " selected=\"selected\"" : "" %>>找回密码</option><option value="2"<%= CheckSelected() ? "" : " selected=\"selected\"" %>>咨询信息转发</option></select></label></p>
<p>类别 <label><input type="radio" name="mail_type" value="0"<%= inquiry ? " checked=\"checked\"" : "" %> />询盘邮件</label> <label><input type="radio" name="mail_type" value="1"<%= inquiry ? "" : " checked=\"checked\"" %> />系统邮件</label></p>
<p><label>邮件主题 <input type="text" name="subject" value="<%= Server.HtmlEncode(model.Subject) %>" size="60" /></label></p>
<p>邮件内容（{$…} 为发送时替换的字段）<br /><textarea name="content" rows="16" cols="80"><%= Server.HtmlEncode(model.Content) %></textarea></p>
<p><input type="submit" value="保存" /></p>
</form>
<% } else { %><p>没有这个模板。</p><% } %>
</body>
</html>
