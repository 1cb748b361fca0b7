<%@ Page Language="C#" Inherits="office_product" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>产品管理</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h1>产品管理</h1>
<p><a href="product_edit.aspx?action=add">添加产品</a> | <a href="product_import.aspx">导入产品</a> | <a href="reimage.aspx?action=product_reimage">重新生成产品缩略图</a></p>
<form id="search" method="get" action="product.aspx">
<input type="hidden" name="actionform" value="search" />
<input type="text" name="searchText1" /> <input type="submit" value="搜索" />
</form>
<form id="where" method="get" action="product.aspx">
<input type="hidden" name="actionform" value="where" />
<select name="category_id"><option value="0">全部分类</option><%= GetCategoryList("0", 1, "0") %></select>
<select name="featured_product"><option value="-1">推荐不限</option><option value="1">推荐</option></select>
<select name="new_product"><option value="-1">新品不限</option><option value="1">新品</option></select>
<select name="state_product"><option value="-1">显示不限</option><option value="1">显示</option></select>
<input type="text" name="searchText" /> <input type="submit" value="筛选" />
</form>
<p>共 <%= Count %> 条，第 <%= CurrentPage %>/<%= CountPage %> 页，每页 <%= PageRow %> 条
<asp:HyperLink ID="pagefirst" runat="server" Text="首页" /> <asp:HyperLink ID="pageback" runat="server" Text="上一页" />
<asp:HyperLink ID="pagenext" runat="server" Text="下一页" /> <asp:HyperLink ID="pagelast" runat="server" Text="末页" /></p>
<asp:Repeater ID="rptLanguage" runat="server" OnItemDataBound="rptLanguage_ItemDataBound"><ItemTemplate>
<h2><%# Eval("LanguageName") %></h2>
<form method="post">
<table class="list">
<tr><th></th><th>ID</th><th><a href="product.aspx?ordertype=name&amp;order=<%= order_style %><%= Param %>">名称</a><%= orderimg_2 %></th>
<th><a href="product.aspx?ordertype=model&amp;order=<%= order_style %><%= Param %>">型号</a><%= orderimg_3 %></th><th>分类</th><th>状态</th>
<th><a href="product.aspx?ordertype=viewed&amp;order=<%= order_style %><%= Param %>">浏览</a><%= orderimg_4 %></th>
<th><a href="product.aspx?ordertype=sort_order&amp;order=<%= order_style %><%= Param %>">排序</a><%= orderimg_1 %></th><th>操作</th></tr>
<asp:Repeater ID="rptProduct" runat="server"><ItemTemplate>
<tr><td><input type="checkbox" name="productids" value="<%# Eval("ProductId") %>" /></td><td><%# Eval("ProductId") %></td>
<td><%# GetImage(Eval("ProductId"), Eval("Name")) %></td><td><%# GetProduct(Eval("ProductId")).Type %></td>
<td><%# GetCategoryDesc(Eval("LanguageId"), Eval("ProductId")).Name %></td>
<td><%# ("" + GetProduct(Eval("ProductId")).State).Contains("2") ? "推荐 " : "" %><%# ("" + GetProduct(Eval("ProductId")).State).Contains("1") ? "新品 " : "" %><%# GetProduct(Eval("ProductId")).IsShow ? "显示" : "隐藏" %></td>
<td><%# GetProduct(Eval("ProductId")).ClickNum %></td>
<td><input type="text" size="3" name="sortOrder[<%# Eval("ProductId") %>]" value="<%# Eval("OrderNumber") %>" /></td>
<td><a href="product_edit.aspx?action=edit&amp;product_id=<%# Eval("ProductId") %>">修改</a> <a href="product_edit.aspx?action=copy&amp;product_id=<%# Eval("ProductId") %>">复制</a>
<a href="product.aspx?straction=del&amp;product_id=<%# GetProductId(Eval("ProductId")) %>">删除</a></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<p>选中的产品：<button name="straction" value="order">排序</button> <button name="straction" value="featured">推荐</button> <button name="straction" value="unfeatured">取消推荐</button>
<button name="straction" value="new">新品</button> <button name="straction" value="unnew">取消新品</button>
<button name="straction" value="show">显示</button> <button name="straction" value="hidden">隐藏</button> <button name="straction" value="del_list">删除</button></p>
</form>
</ItemTemplate></asp:Repeater>
<p><asp:HyperLink ID="btnPagefirst" runat="server" Text="首页" /> <asp:HyperLink ID="btnPageback" runat="server" Text="上一页" />
<asp:HyperLink ID="btnPagenext" runat="server" Text="下一页" /> <asp:HyperLink ID="btnPagelast" runat="server" Text="末页" />
页码：<% for (int i = 1; i <= CountPage; i++) { %><a href="<%= GetUrl() + i %>"><%= i %></a> <% } %>
每页：<a href="product.aspx?page=1&amp;pagenum=20<%= Param %>">20</a> <a href="product.aspx?page=1&amp;pagenum=50<%= Param %>">50</a></p>
</body>
</html>
