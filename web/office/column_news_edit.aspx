<%@ Page Language="C#" Inherits="office_column_news_edit" %>
<%@ Import Namespace="Jaldenia_Models" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title><%= strTitle %></title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<% if (listLanguage != null) { ColumnCategoryInf inf = (strAction == "update" ? GetColumnCategoryInf() : null) ?? new ColumnCategoryInf(); %>
<h1><%= strTitle %></h1>
<p><a href="cloumn_news.aspx?action=list&amp;id=<%= column_id %>">返回信息列表</a></p>
<form method="post" enctype="multipart/form-data" action="column_news_edit.aspx?action=<%= strAction %>">
<input type="hidden" name="columnid" value="<%= column_id %>" />
<input type="hidden" name="inf_id" value="<%= inf_id %>" />
<table>
<% foreach (Language l in listLanguage) { ColumnCategoryInfDesc d = (strAction == "update" ? GetColumnCategoryInfDesc(l.Id.ToString()) : null) ?? new ColumnCategoryInfDesc(); %>
<tr><th colspan="2"><%= l.LanguageName %></th></tr>
<% if (l._Default) { %>
<tr><td>所属栏目</td><td><select name="category_<%= l.Id %>"><%= GetSelect(l.Id.ToString(), inf.Id > 0 ? inf.ColumnCategoryId.ToString() : column_id, "0", 1) %></select></td></tr>
<tr><td>标题样式</td><td><label><input type="checkbox" name="is_color" value="1"<%= inf.IsColor ? " checked=\"checked\"" : "" %> /> 颜色</label> <input type="text" name="color" size="8" value="<%= Server.HtmlEncode(inf.Color) %>" />
<label><input type="checkbox" name="is_bold" value="1"<%= inf.IsBold ? " checked=\"checked\"" : "" %> /> 粗体</label>
<label><input type="checkbox" name="is_italic" value="1"<%= inf.IsItclic ? " checked=\"checked\"" : "" %> /> 斜体</label>
<label><input type="checkbox" name="is_underline" value="1"<%= inf.IsUnderLine ? " checked=\"checked\"" : "" %> /> 下划线</label></td></tr>
<tr><td>图片/附件</td><td><input type="file" name="file" /><% if (!string.IsNullOrEmpty(inf.SmallPic)) { %> <img src="../<%= inf.SmallPic.Replace('\\', '/') %>" alt="" height="40" /> <label><input type="checkbox" name="delimg" value="1" /> 删除图片</label><% } %></td></tr>
<% } %>
<tr><td>标题</td><td><input type="text" name="contentName_<%= l.Id %>" size="60" value="<%= Server.HtmlEncode(d.Title) %>" /></td></tr>
<tr><td>摘要</td><td><textarea name="abstract_<%= l.Id %>" rows="3" cols="60"><%= Server.HtmlEncode(d.Summary) %></textarea></td></tr>
<tr><td>内容</td><td><textarea name="contentDesc_<%= l.Id %>" rows="10" cols="80"><%= Server.HtmlEncode(d.Description) %></textarea></td></tr>
<tr><td>标题 (title)</td><td><input type="text" name="metaTitle_<%= l.Id %>" size="60" value="<%= Server.HtmlEncode(d.TitleMark) %>" /></td></tr>
<tr><td>关键字 (keywords)</td><td><input type="text" name="metaKeywords_<%= l.Id %>" size="60" value="<%= Server.HtmlEncode(d.KeywordsMark) %>" /></td></tr>
<tr><td>描述 (description)</td><td><textarea name="metaDescription_<%= l.Id %>" rows="3" cols="60"><%= Server.HtmlEncode(d.DescriptionMark) %></textarea></td></tr>
<% } %>
</table>
<p><input type="submit" value="<%= strBtn %>" /></p>
</form>
<% } %>
</body>
</html>
