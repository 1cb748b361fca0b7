<%@ Page Language="C#" Inherits="office_firendlink" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>友情链接</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>友情链接 <a href="firendlink_edit.aspx?action=add">添加链接</a></h2>
<form method="post" action="firendlink.aspx">
<table>
<tr><th></th><th>名称</th><th>网址</th><th>语言</th><th>排序</th><th>操作</th></tr>
<asp:Repeater ID="rptFriendLink" runat="server"><ItemTemplate>
<tr><td><input type="checkbox" name="link[]" value="<%# Eval("Id") %>" /></td><td><%# GetLogo(Eval("Logo"), Eval("Name")) %></td><td><%# Server.HtmlEncode(Eval("Url") + "") %></td><td><%# GetLanguage(Eval("LanguageId")) %></td>
<td><input type="hidden" name="friendlinkids" value="<%# Eval("Id") %>" /><input type="text" size="4" name="sort_order[<%# Eval("Id") %>]" value="<%# Eval("OrderNumber") %>" /></td>
<td><a href="firendlink_edit.aspx?action=edit&amp;link_id=<%# Eval("Id") %>">编辑</a> <a href="firendlink.aspx?action=del&amp;link_id=<%# Eval("Id") %>" onclick="return confirm('确定删除？')">删除</a></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<% if (isHave) { %><p><button type="submit" name="action" value="order">更新排序</button> <button type="submit" name="action" value="del_list" onclick="return confirm('确定删除选中的链接？')">删除选中</button></p><% } %>
</form>
</body>
</html>
