<%@ Page Language="C#" Inherits="office_language" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>语言管理</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>语言管理 <a class="button" href="language_edit.aspx">添加语言</a></h2>
<asp:ObjectDataSource ID="odsLanguages" runat="server" TypeName="PelneTro.LanguageManager" SelectMethod="GetAllLanguage" />
<form id="order" method="post" action="language.aspx?action=order">
<table id="languages">
<tr><th>语言</th><th>目录</th><th>图片</th><th>默认</th><th>排序</th><th>状态</th><th>操作</th></tr>
<asp:Repeater ID="rptLanguages" runat="server" DataSourceID="odsLanguages"><ItemTemplate>
<tr><td><input type="hidden" name="languageid" value="<%# Eval("Id") %>" /><%# Eval("LanguageName") %></td><td><%# Eval("Directory") %></td><td><%# Eval("Image") %></td><td><%# (bool)Eval("_Default") ? "是" : "" %></td>
<td><input type="text" size="3" name="sort_order[<%# Eval("Id") %>]" value="<%# Eval("OrderNumber") %>" /></td>
<td><a href="language.aspx?action=state&amp;language_id=<%# Eval("Id") %>&amp;value=<%# (bool)Eval("State") ? 0 : 1 %>"><%# (bool)Eval("State") ? "已启用" : "已禁用" %></a></td>
<td><a href="language_edit.aspx?language_id=<%# Eval("Id") %>">编辑</a> <a href="language.aspx?action=del&amp;language_id=<%# Eval("Id") %>" onclick="return confirm('确定删除该语言?');">删除</a></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<p><input type="submit" value="更新排序" /></p>
</form>
</body>
</html>
