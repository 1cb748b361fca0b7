<%@ Page Language="C#" Inherits="office_inquiry_content" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>查看咨询信息</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>查看咨询信息</h2>
<p><a href="inquiry.aspx">返回列表</a> | <a href="inquiry_transpond.aspx?inquiry_id=<%= Server.UrlEncode(inquiry_id) %>">转发</a> | <a href="inquiry_content.aspx?action=del&amp;inquiry_id=<%= Server.UrlEncode(inquiry_id) %>" onclick="return confirm('确定删除这条咨询？')">删除</a></p>
<table>
<tr><th>主题</th><td><asp:Label ID="lblTheme" runat="server" /></td></tr>
<tr><th>内容</th><td><asp:Label ID="lblContent" runat="server" /></td></tr>
<tr><th>咨询产品</th><td><asp:Label ID="lblProductName" runat="server" /></td></tr>
<tr><th>时间</th><td><asp:Label ID="lblUpDate" runat="server" /></td></tr>
<tr><th>公司</th><td><asp:Label ID="lblCompany" runat="server" /></td></tr>
<tr><th>联系人</th><td><asp:Label ID="lblUserName" runat="server" /></td></tr>
<tr><th>邮箱</th><td><asp:Label ID="lblEmail" runat="server" /></td></tr>
<tr><th>电话</th><td><asp:Label ID="lblPhone" runat="server" /></td></tr>
<tr><th>传真</th><td><asp:Label ID="lblFox" runat="server" /></td></tr>
<tr><th>地址</th><td><asp:Label ID="lblAddress" runat="server" /></td></tr>
<tr><th>国家</th><td><asp:Label ID="lblCountry" runat="server" /></td></tr>
<tr><th>网站</th><td><asp:Label ID="lblWeb" runat="server" /></td></tr>
<tr><th>IP</th><td><asp:Label ID="lblIp" runat="server" /></td></tr>
</table>
<% if (pro_list != null) { %>
<h3>咨询的产品</h3>
<table>
<tr><th>编号</th><th>产品名称</th><th>型号</th><th>数量</th></tr>
<% foreach (string item in pro_list) { %><tr><% foreach (string v in item.Split('^')) { %><td><%= Server.HtmlEncode(v) %></td><% } %></tr>
<% } %></table>
<% } %>
</body>
</html>
