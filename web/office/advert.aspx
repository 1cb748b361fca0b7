<%@ Page Language="C#" Inherits="office_advert" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>广告管理</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>广告管理 <a href="advert_edit.aspx?action=add">添加广告</a></h2>
<form method="post" action="advert.aspx?action=order">
<table>
<tr><th>广告</th><th>语言</th><th>位置</th><th>显示</th><th>更新时间</th><th>排序</th><th>操作</th></tr>
<asp:Repeater ID="rptAdvert" runat="server"><ItemTemplate>
<tr><td><%# GetPic(Eval("FilePath"), Eval("Name")) %></td><td><%# GetLanguage(Eval("LanguageId")) %></td><td><%# Eval("Location") %></td>
<td><a href="advert.aspx?action=state&amp;ad_id=<%# Eval("Id") %>&amp;state=<%# (bool)Eval("State") ? 0 : 1 %>"><%# (bool)Eval("State") ? "显示" : "隐藏" %></a></td>
<td><%# GetTime(Eval("UpdataTime")) %></td>
<td><input type="hidden" name="ad_id" value="<%# Eval("Id") %>" /><input type="text" size="4" name="sort_order[<%# Eval("Id") %>]" value="<%# Eval("Ordernumber") %>" /></td>
<td><a href="advert_edit.aspx?action=edit&amp;ad_id=<%# Eval("Id") %>">编辑</a> <a href="advert.aspx?action=del&amp;ad_id=<%# Eval("Id") %>" onclick="return confirm('确定删除？')">删除</a></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<% if (ads == null || ads.Count == 0) { %><p>暂无广告</p><% } %>
<p><input type="submit" value="更新排序" /></p>
</form>
</body>
</html>
