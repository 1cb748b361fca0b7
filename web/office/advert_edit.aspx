<%@ Page Language="C#" Inherits="office_advert_edit" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title><%= title %></title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2><%= title %> <a href="advert.aspx?action=list">返回列表</a></h2>
<% if (advert != null) { %>
<form method="post" action="advert_edit.aspx" enctype="multipart/form-data">
<input type="hidden" name="action" value="<%= strAction %>" /><input type="hidden" name="ad_id" value="<%= advert.Id %>" />
<table>
<tr><th>名称</th><td><input type="text" size="50" name="name" value="<%= Server.HtmlEncode(advert.Name ?? "") %>" /></td></tr>
<tr><th>语言</th><td><select name="language"><%= GetLanguages(advert.LanguageId) %></select></td></tr>
<tr><th>位置</th><td><input type="text" name="location" value="<%= Server.HtmlEncode(advert.Location ?? "banner") %>" /></td></tr>
<tr><th>类型</th><td><select name="type"><option value="0">图片</option><option value="1"<%= advert.Type == 1 ? " selected=\"selected\"" : "" %>>Flash</option></select></td></tr>
<tr><th>文件</th><td><% if (!string.IsNullOrEmpty(advert.FilePath)) { %><img src="../<%= advert.FilePath %>" width="300" alt="" /><br /><% } %><input type="file" name="ad_file" /></td></tr>
<tr><th>链接</th><td><input type="text" size="50" name="link" value="<%= Server.HtmlEncode(advert.Link ?? "") %>" /></td></tr>
<tr><th>显示</th><td><label><input type="radio" name="state" value="1"<%= advert.State ? " checked=\"checked\"" : "" %> />是</label> <label><input type="radio" name="state" value="0"<%= advert.State ? "" : " checked=\"checked\"" %> />否</label></td></tr>
<tr><th>排序</th><td><input type="text" size="4" name="sort_order" value="<%= orderNumber %>" /></td></tr>
</table>
<p><input type="submit" value="<%= strBtn %>" /></p>
</form>
<% } %>
</body>
</html>
