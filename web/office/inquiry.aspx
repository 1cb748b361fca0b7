<%@ Page Language="C#" Inherits="office_inquiry" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>咨询信息管理</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>咨询信息管理</h2>
<p><a href="inquiry.aspx">全部咨询</a> | <a href="inquiry.aspx?condition=day">今日咨询</a> | <a href="inquiry.aspx?condition=none">未查看咨询</a> | <a href="inquiry_statistics.aspx">咨询统计</a></p>
<form method="get" action="inquiry.aspx"><input type="text" name="searchtext" value="<%= Server.HtmlEncode(Request.QueryString["searchtext"] ?? "") %>" /> <input type="submit" value="按主题搜索" /></form>
<p>共 <%= Count %> 条，第 <%= CurrentPage %>/<%= CountPage %> 页
<asp:HyperLink ID="pagefirst" runat="server" Text="首页" /> <asp:HyperLink ID="pageback" runat="server" Text="上一页" /> <asp:HyperLink ID="pagenext" runat="server" Text="下一页" /> <asp:HyperLink ID="pagelast" runat="server" Text="尾页" /></p>
<table>
<tr><th>编号</th><th>主题（粗体为未查看）</th><th>姓名</th><th>公司</th><th>邮箱</th><th>国家</th><th>时间</th><th>操作</th></tr>
<asp:Repeater ID="rptConsult" runat="server"><ItemTemplate>
<tr><td><%# Eval("Id") %></td>
<td><a href="inquiry_content.aspx?inquiry_id=<%# Eval("Id") %>"><%# GetTheme(!(bool)Eval("State"), Server.HtmlEncode((string)Eval("Theme"))) %></a></td>
<td><%# Server.HtmlEncode((string)Eval("Name")) %></td><td><%# Server.HtmlEncode((string)Eval("Company")) %></td><td><%# Server.HtmlEncode((string)Eval("Email")) %></td>
<td><%# GetCountryName(Eval("CountryId")) %></td><td><%# Eval("UpdataTime") %></td>
<td><a href="inquiry_transpond.aspx?inquiry_id=<%# Eval("Id") %>">转发</a> <a href="inquiry.aspx?action=del&amp;inquiry_id=<%# Eval("Id") %>" onclick="return confirm('确定删除这条咨询？')">删除</a></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<form method="get" action="inquiry.aspx"><input type="hidden" name="condition" value="<%= Server.HtmlEncode(Request["condition"] ?? "") %>" /><input type="hidden" name="searchtext" value="<%= Server.HtmlEncode(Request.QueryString["searchtext"] ?? "") %>" />
<asp:HyperLink ID="pagefirst_2" runat="server" Text="首页" /> <asp:HyperLink ID="pageback_2" runat="server" Text="上一页" /> <asp:HyperLink ID="pagenext_2" runat="server" Text="下一页" /> <asp:HyperLink ID="pagelast_2" runat="server" Text="尾页" />
转到 <select name="page"><%= GetPageList() %></select> <input type="submit" value="确定" /></form>
</body>
</html>
