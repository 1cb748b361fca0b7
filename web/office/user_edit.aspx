<%@ Page Language="C#" Inherits="office_user_edit" %>
<% Jaldenia_Models.Users u = user ?? new Jaldenia_Models.Users(); bool edit = action == "edit"; %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title><%= edit ? "编辑" : "添加" %>管理员</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2><%= edit ? "编辑" : "添加" %>管理员 <a class="button" href="user.aspx?action=list">管理员列表</a></h2>
<form id="user" method="post" action="user_edit.aspx">
<input type="hidden" name="action" value="<%= edit ? "update" : "insert" %>" />
<input type="hidden" name="userId" value="<%= u.Id %>" />
<input type="hidden" name="password_txt" value="<%= u.Password %>" />
<table class="form">
<tr><th>用户名</th><td><input type="text" name="user_name" value="<%= Server.HtmlEncode(u.LoginName ?? "") %>" required /></td></tr>
<tr><th>密码</th><td><input type="password" name="password"<%= edit ? "" : " required" %> /><%= edit ? " 不修改请留空" : "" %></td></tr>
<tr><th>姓名</th><td><input type="text" name="name" value="<%= Server.HtmlEncode(u.RealName ?? "") %>" /></td></tr>
<tr><th>电话</th><td><input type="text" name="tel" value="<%= Server.HtmlEncode(u.Phone ?? "") %>" /></td></tr>
<tr><th>邮箱</th><td><input type="email" name="user_email" value="<%= Server.HtmlEncode(u.Email ?? "") %>" /></td></tr>
<tr><th></th><td><input type="submit" value="<%= edit ? "修改" : "添加" %>" /></td></tr>
</table>
</form>
</body>
</html>
