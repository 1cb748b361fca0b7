<%@ Page Language="C#" Inherits="office_statistics" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>关键词统计</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>关键词统计</h2>
<form method="get" action="statistics.aspx">
<label>开始日期 <input type="text" name="start_time" value="<%= Server.HtmlEncode(date_start) %>" /></label>
<label>结束日期 <input type="text" name="end_time" value="<%= Server.HtmlEncode(date_end) %>" /></label>
<input type="submit" value="查询" />
</form>
<p><asp:HyperLink ID="pagefirst" runat="server" Text="首页" /> <asp:HyperLink ID="pageback" runat="server" Text="上一页" /> <asp:HyperLink ID="pagenext" runat="server" Text="下一页" /> <asp:HyperLink ID="pagelast" runat="server" Text="尾页" /></p>
<% if (search_text != "") { %>
<h3>“<%= Server.HtmlEncode(search_text) %>”的访问记录 <a href="statistics.aspx?start_time=<%= Server.UrlEncode(date_start) %>&amp;end_time=<%= Server.UrlEncode(date_end) %>">返回</a></h3>
<table>
<tr><th>时间</th><th>IP</th><th>访问页面</th></tr>
<% if (statistic_inf != null) foreach (System.Collections.Hashtable h in statistic_inf) { %>
<tr><td><%= h["datatime"] %></td><td><%= Server.HtmlEncode((string)h["IP"]) %></td><td><%= Server.HtmlEncode((string)h["pageurl"]) %></td></tr>
<% } %>
</table>
<% } else { %>
<table>
<tr><th>关键词</th><th>搜索引擎</th><th>次数</th></tr>
<% if (statistic_inf != null) foreach (System.Collections.Hashtable h in statistic_inf) { %>
<tr><td><a href="statistics.aspx?search_text=<%= Server.UrlEncode((string)h["search_text"]) %>&amp;domain=<%= Server.UrlEncode((string)h["domain"]) %>&amp;start_time=<%= Server.UrlEncode(date_start) %>&amp;end_time=<%= Server.UrlEncode(date_end) %>"><%= Server.HtmlEncode((string)h["search_text"]) %></a></td><td><%= Server.HtmlEncode((string)h["domain"]) %></td><td><%= h["count"] %></td></tr>
<% } %>
</table>
<% } %>
<p>本页 <%= count %> 条 <asp:HyperLink ID="pagefirst_2" runat="server" Text="首页" /> <asp:HyperLink ID="pageback_2" runat="server" Text="上一页" /> <asp:HyperLink ID="pagenext_2" runat="server" Text="下一页" /> <asp:HyperLink ID="pagelast_2" runat="server" Text="尾页" />
<select onchange="location='statistics.aspx?start_time=<%= Server.UrlEncode(date_start) %>&amp;end_time=<%= Server.UrlEncode(date_end) %>&amp;page='+this.value"><%= pagelist %></select></p>
</body>
</html>
