<%@ Page Language="C#" Inherits="office_cloumn_news" %>
<%@ Import Namespace="Jaldenia_Models" %>
<%@ Import Namespace="PelneTro" %>
<%@ Import Namespace="System.Collections.Generic" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>栏目信息</title>
<link rel="stylesheet" href="css/office.css" />
<style>.close{display:none}</style>
</head>
<body>
<% if (listLanguage != null) { Search(); IList<ColumnCategoryInf> list = GetColumnCategoryList(); string q = "id=" + column_id + "&amp;columnid=" + column_id; %>
<script>function languageselect(id){<% foreach (Language l in listLanguage) { %>document.getElementById('languageBox<%= l.Id %>').className='close';<% } %>document.getElementById('languageBox'+id).className='';}</script>
<h1>栏目信息：<%= Server.HtmlEncode((GetColumnCategoryDesc(LanguageManager.GetDefaultLanguage(), column_id) ?? new ColumnCategoryDesc()).Name) %></h1>
<p><a href="column_news_edit.aspx?action=add&amp;columnid=<%= column_id %>">添加信息</a> | <a href="channel_category.aspx?action=list">栏目管理</a></p>
<form method="get" action="cloumn_news.aspx"><input type="hidden" name="action" value="search" /><input type="hidden" name="id" value="<%= column_id %>" />
<input type="text" name="searchtxt" /> <input type="submit" value="搜索标题" /></form>
<p><% foreach (Language l in listLanguage) { %><a href="javascript:languageselect('<%= l.Id %>')"><%= l.LanguageName %></a> <% } %></p>
<p>共 <%= Count %> 条，第 <%= CurrentPage %>/<%= CountPage %> 页
<asp:HyperLink ID="pagefirst" runat="server" Text="首页" /> <asp:HyperLink ID="pageback" runat="server" Text="上一页" />
<asp:HyperLink ID="pagenext" runat="server" Text="下一页" /> <asp:HyperLink ID="pagelast" runat="server" Text="尾页" /></p>
<form method="post" action="cloumn_news.aspx?action=order&amp;<%= q %>">
<% foreach (Language l in listLanguage) { %>
<div id="languageBox<%= l.Id %>" class="<%= l._Default ? "" : "close" %>">
<table>
<tr><th>选择</th><th>排序</th><th>编号</th><th>标题</th><th>所属栏目</th><th>操作</th></tr>
<% if (list != null) foreach (ColumnCategoryInf inf in list) { ColumnCategoryInfDesc d = ColumnCategoryInfDescManager.GetColumnCategoryInfDescByLanguageIdAndInfId(l.Id.ToString(), inf.Id.ToString()) ?? new ColumnCategoryInfDesc(); ColumnCategoryDesc c = GetColumnCategoryDesc(l.Id.ToString(), inf.ColumnCategoryId.ToString()); %>
<tr><td><input type="checkbox" name="columnids" value="<%= inf.Id %>" /><input type="hidden" name="column_id" value="<%= inf.Id %>" /></td>
<td><input type="text" name="sort_order[<%= inf.Id %>]" value="<%= d.OrderNumber %>" size="4" /></td>
<td><%= inf.Id %></td>
<td><a href="../<%= l._Default ? "" : l.Directory + "/" %><%= newsfolder %>column_inf-<%= inf.Id %>.html"><%= Server.HtmlEncode(d.Title) %></a><%= string.IsNullOrEmpty(inf.Picture) ? "" : " [图]" %></td>
<td><%= c == null ? "" : Server.HtmlEncode(c.Name) %></td>
<td><a href="column_news_edit.aspx?action=edit&amp;content_id=<%= inf.Id %>&amp;columnid=<%= column_id %>">编辑</a>
<a href="cloumn_news.aspx?action=del&amp;content_id=<%= inf.Id %>&amp;<%= q %>" onclick="return confirm('确认删除?')">删除</a></td></tr>
<% } %>
</table>
</div>
<% } %>
<p><input type="submit" value="保存排序" /> <input type="submit" value="删除所选" formaction="cloumn_news.aspx?action=del_list&amp;<%= q %>" onclick="return confirm('确认删除所选信息?')" /></p>
</form>
<p>共 <%= Count %> 条，第 <%= CurrentPage %>/<%= CountPage %> 页
<asp:HyperLink ID="pagefirst_2" runat="server" Text="首页" /> <asp:HyperLink ID="pageback_2" runat="server" Text="上一页" />
<asp:HyperLink ID="pagenext_2" runat="server" Text="下一页" /> <asp:HyperLink ID="pagelast_2" runat="server" Text="尾页" /></p>
<% } %>
</body>
</html>
