<%@ Page Language="C#" Inherits="office_brand" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>产品品牌</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>产品品牌</h2>
<p><a href="brand_edit.aspx?action=add">添加品牌</a></p>
<form id="order" method="post" action="brand.aspx?action=order">
<asp:Repeater ID="rptLanguage" runat="server" OnItemDataBound="rptLanguage_ItemDataBound"><ItemTemplate>
<h3><%# Server.HtmlEncode(Eval("LanguageName") + "") %></h3>
<table>
<tr><th>ID</th><th>名称</th><th>排序</th><th>操作</th></tr>
<asp:Repeater ID="rtpBrand" runat="server"><ItemTemplate>
<tr><td><%# Eval("BrandId") %><input type="hidden" name="brandids" value="<%# Eval("BrandId") %>" /></td>
<td><%# GetName(Eval("BrandId"), Eval("Name")) %></td>
<td><input type="text" name="sortOrder[<%# Eval("BrandId") %>]" value="<%# Eval("OrderNumber") %>" size="4" /></td>
<td><a href="brand_edit.aspx?action=edit&amp;product_brand_id=<%# Eval("BrandId") %>">编辑</a>
 <a href="brand.aspx?action=del&amp;product_brand_id=<%# Eval("BrandId") %>" onclick="return confirm('确定删除吗？')">删除</a></td></tr>
</ItemTemplate></asp:Repeater>
</table>
</ItemTemplate></asp:Repeater>
<p><input type="submit" value="更新排序" /></p>
</form>
</body>
</html>
