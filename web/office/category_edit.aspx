<%@ Page Language="C#" Inherits="office_category_edit" %>
<%@ Import Namespace="Jaldenia_Models" %>
<%@ Import Namespace="PelneTro" %>
<!DOCTYPE html>
<% Category category = GetCategory() ?? new Category(); string pic = category.Picture ?? ""; %>
<html>
<head>
<meta charset="utf-8" />
<title><%= strTitle %></title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2><%= strTitle %></h2>
<form id="category" method="post" enctype="multipart/form-data" action="category_edit.aspx?action=<%= strAction %>&amp;category_id=<%= category_id %>">
<p><label>上级分类 <select name="category_<%= LanguageManager.GetDefaultLanguage() %>"><%= GetCategoryList(category.ParentId.ToString(), 1, "0") %></select></label></p>
<% foreach (Language l in listLanguage) { CategoryDesc d = GetCategoryDesc(category, l.Id.ToString()) ?? new CategoryDesc(); string L = l.Id.ToString(); %>
<fieldset><legend><%= Server.HtmlEncode(l.LanguageName) %></legend>
<p><label>分类名称 <input type="text" name="categoryName_<%= L %>" value="<%= Server.HtmlEncode(d.Name ?? "") %>" /></label></p>
<p><label>简介 <textarea name="abstract_<%= L %>" rows="3" cols="60"><%= Server.HtmlEncode(d.Summary ?? "") %></textarea></label></p>
<p><label>描述 <textarea name="categoryDesc_<%= L %>" rows="6" cols="60"><%= Server.HtmlEncode(d.Description ?? "") %></textarea></label></p>
</fieldset>
<% } %>
<p><label>图片 <input type="file" name="image" /></label>
<% if (pic != "") { %><img src="../<%= pic %>" height="60" alt="" /> <label><input type="checkbox" name="deleteimg" value="1" />删除图片</label><% } %>
<input type="hidden" name="cate_img" value="<%= pic %>" /></p>
<p><label>排序 <input type="text" name="sortOrder" value="<%= orderNumber %>" size="4" /></label></p>
<p><input type="submit" value="<%= btnSubmit %>" /> <a href="category.aspx?action=list">返回</a></p>
</form>
</body>
</html>
