<%@ Page Language="C#" Inherits="office_user" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>管理员</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>管理员列表 <a class="button" href="user_edit.aspx?action=add">添加管理员</a></h2>
<table id="users">
<tr><th>用户名</th><th>姓名</th><th>邮箱</th><th>电话</th><th>最后登录</th><th>操作</th></tr>
<asp:Repeater ID="rptUsers" runat="server"><ItemTemplate>
<tr><td><%# Eval("LoginName") %></td><td><%# Eval("RealName") %></td><td><%# Eval("Email") %></td><td><%# Eval("Phone") %></td><td><%# Eval("LastLoginTime") %></td>
<td><a href="user_edit.aspx?action=edit&amp;user_id=<%# Eval("Id") %>" title="编辑" class="op_edit"></a><%# SetEdit(Eval("UserType").ToString(), Eval("Id").ToString()) %></td></tr>
</ItemTemplate></asp:Repeater>
</table>
</body>
</html>
