<%@ Page Language="C#" Inherits="office_tag" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>标签</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>标签</h2>
<p><a href="tag_edit.aspx?action=add">添加标签</a></p>
<form id="order" method="post" action="tag.aspx?action=order">
<table id="tags">
<tr><th>ID</th><th>名称</th><th>链接</th><th>语言</th><th>排序</th><th>操作</th></tr>
<asp:Repeater ID="rptTag" runat="server"><ItemTemplate>
<tr><td><%# Eval("Id") %><input type="hidden" name="tagids" value="<%# Eval("Id") %>" /></td>
<td><%# Server.HtmlEncode(Eval("Name") + "") %></td><td><%# Server.HtmlEncode(Eval("Url") + "") %></td><td><%# GetLanguageName(Eval("LanguageId")) %></td>
<td><input type="text" name="sort_order[<%# Eval("Id") %>]" value="<%# Eval("OrderNumber") %>" size="4" /></td>
<td><a href="tag_edit.aspx?action=edit&amp;tag_id=<%# Eval("Id") %>">编辑</a>
 <a href="tag.aspx?action=del&amp;tag_id=<%# Eval("Id") %>" onclick="return confirm('确定删除吗？')">删除</a></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<p><input type="submit" value="更新排序" /></p>
</form>
</body>
</html>
