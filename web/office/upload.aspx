<%@ Page Language="C#" Inherits="office_upload" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>上传图片</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<% if (paths != null && paths.Length > 2) { %>
<p>图片已上传。把下面的值填入产品的“已上传的图片”：</p>
<p><input id="images" type="text" size="90" readonly value="<%= string.Join("|", paths) %>" /></p>
<p><img src="../<%= paths[1] %>" alt="" /> <a href="product_edit.aspx?action=delimg&amp;images=<%= string.Join("|", paths) %>">删除</a></p>
<% } else { %>
<p id="err">上传失败：只能上传 jpg、gif、png 图片。</p>
<% } %>
</body>
</html>
