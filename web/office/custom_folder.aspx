<%@ Page Language="C#" Inherits="office_custom_folder" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>自定义生成文件夹</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<% if (folders != null) { %>
<h2>自定义生成文件夹</h2>
<p>静态页面和伪静态网址放在这些文件夹下（留空则在网站根目录或语言目录下）。</p>
<form method="post" action="custom_folder.aspx">
<input type="hidden" name="action" value="update" />
<p><label>产品 <input type="text" name="product_folder" value="<%= Server.HtmlEncode((string)folders["product"]) %>" /></label></p>
<p><label>产品分类 <input type="text" name="category_folder" value="<%= Server.HtmlEncode((string)folders["category"]) %>" /></label></p>
<p><label>栏目内容 <input type="text" name="columninf_folder" value="<%= Server.HtmlEncode((string)folders["columncategoryinf"]) %>" /></label></p>
<p><label>栏目 <input type="text" name="column_folder" value="<%= Server.HtmlEncode((string)folders["columncategory"]) %>" /></label></p>
<p><input type="submit" value="保存" /> <a href="setting.aspx">返回网站设置</a></p>
</form>
<% } %>
</body>
</html>
