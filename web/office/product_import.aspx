<%@ Page Language="C#" Inherits="office_product_import" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>导入产品</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h1>导入产品</h1>
<%= strHtml %>
<% if (table == null) { %>
<p><a href="product_import.aspx?action=downloadexcel">下载 Excel 模板</a>（填好后另存为 .xls，工作表名 Table1）</p>
<form method="post" enctype="multipart/form-data" action="product_import.aspx?action=importconfirm">
<p><label>分类 <select name="category"><option value="0">请选择分类</option><%= Common.GetCategoryList("0", 1, "0") %></select></label></p>
<p><label>Excel 文件 <input type="file" name="excelfile" /></label> <input type="submit" value="预览" /></p>
</form>
<% } else { %>
<form method="post" action="product_import.aspx?action=importinsert">
<input type="hidden" name="category_id" value="<%= category_id %>" />
<table class="list">
<tr><th>导入</th><% foreach (System.Data.DataColumn c in table.Columns) { %><th><%= c.ColumnName %></th><% } %></tr>
<% for (int i = 0; i < table.Rows.Count; i++) { %>
<tr><td><input type="checkbox" name="productids" value="<%= i %>" checked /></td>
<% foreach (System.Data.DataColumn c in table.Columns) { %><td><input type="text" name="<%= c.ColumnName %>[<%= i %>]" value="<%= Server.HtmlEncode(Convert.ToString(table.Rows[i][c])) %>" /></td><% } %></tr>
<% } %>
</table>
<p><input type="submit" value="确认导入" /></p>
</form>
<% } %>
</body>
</html>
