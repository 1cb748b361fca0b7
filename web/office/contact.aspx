<%@ Page Language="C#" Inherits="office_contact" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>联系人</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>联系人 <a href="contact_edit.aspx?action=add">添加联系人</a></h2>
<form method="post" action="contact.aspx?action=order">
<table>
<tr><th>语言</th><th>联系人</th><th>公司</th><th>部门</th><th>电话</th><th>邮箱</th><th>自动转发</th><th>排序</th><th>操作</th></tr>
<asp:Repeater ID="rptLinkMan" runat="server"><ItemTemplate>
<tr><td><%# GetLanguageName(Eval("LanguageId")) %></td><td><%# Server.HtmlEncode(Eval("Name") + "") %></td><td><%# Server.HtmlEncode(Eval("Company") + "") %></td>
<td><%# Server.HtmlEncode(Eval("Department") + "") %></td><td><%# Server.HtmlEncode(Eval("Phone") + "") %></td><td><%# Server.HtmlEncode(Eval("Email") + "") %></td>
<td><%# (bool)Eval("AutoTransPond") ? "是" : "否" %></td>
<td><input type="hidden" name="contact_id" value="<%# Eval("Id") %>" /><input type="text" size="4" name="sort_order[<%# Eval("Id") %>]" value="<%# Eval("OrderNumber") %>" /></td>
<td><a href="contact_edit.aspx?action=edit&amp;contact_id=<%# Eval("Id") %>">编辑</a> <a href="contact.aspx?action=del&amp;contact_id=<%# Eval("Id") %>" onclick="return confirm('确定删除？')">删除</a></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<p><input type="submit" value="更新排序" /></p>
</form>
</body>
</html>
