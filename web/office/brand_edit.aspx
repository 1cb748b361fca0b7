<%@ Page Language="C#" Inherits="office_brand_edit" %>
<%@ Import Namespace="Jaldenia_Models" %>
<!DOCTYPE html>
<% ProductBrand brand = GetProductBrand(); string logo = brand == null ? "" : brand.Logo ?? ""; string order = MaxOrdernumber(); %>
<html>
<head>
<meta charset="utf-8" />
<title><%= title %></title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2><%= title %></h2>
<form id="brand" method="post" enctype="multipart/form-data" action="brand_edit.aspx?action=<%= action %>">
<input type="hidden" name="product_brand_id" value="<%= Server.HtmlEncode(product_brand_id) %>" />
<% foreach (Language l in listLanguage) { ProductBrandDesc d = GetProductBrandDesc(l.Id); if (d != null) order = d.OrderNumber.ToString(); %>
<p><label><%= Server.HtmlEncode(l.LanguageName) %>名称 <input type="text" name="brandName_<%= l.Id %>" value="<%= d == null ? "" : Server.HtmlEncode(d.Name ?? "") %>" /></label></p>
<% } %>
<p><label>标志 <input type="file" name="logo" /></label>
<% if (logo != "") { %><img src="../<%= logo %>" height="40" alt="" /> <label><input type="checkbox" name="delimg" value="1" />删除标志</label><% } %>
<input type="hidden" name="brand_logo" value="<%= logo %>" /></p>
<p><label>排序 <input type="text" name="sortOrder" value="<%= order %>" size="4" /></label></p>
<p><input type="submit" value="<%= but %>" /> <a href="brand.aspx?action=list">返回</a></p>
</form>
</body>
</html>
