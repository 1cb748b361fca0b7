<%@ Page Language="C#" Inherits="office_category_move" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>移动分类</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>移动分类</h2>
<form id="move" method="post" action="category_move.aspx?action=domove">
<input type="hidden" name="category_id" value="<%= Server.HtmlEncode(category_id) %>" />
<p><label>移动到 <select name="target_category_id"><option value="0">------根类------</option><%= listCategory %></select></label></p>
<p><input type="submit" value="移动" /> <a href="category.aspx?action=list">返回</a></p>
</form>
</body>
</html>
