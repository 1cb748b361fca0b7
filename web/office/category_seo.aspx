<%@ Page Language="C#" Inherits="office_category_seo" %>
<%@ Import Namespace="Jaldenia_Models" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>分类优化设置</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>分类优化设置</h2>
<form id="seo" method="post" action="category_seo.aspx?action=update">
<input type="hidden" name="category_id" value="<%= Server.HtmlEncode(category_id) %>" />
<% foreach (Language l in listLanguage) { CategoryDesc d = GetCategoryDesc(l.Id.ToString(), category_id) ?? new CategoryDesc(); string L = l.Id.ToString(); %>
<fieldset><legend><%= Server.HtmlEncode(l.LanguageName) %>：<%= Server.HtmlEncode(d.Name ?? "") %></legend>
<p><label>标题 <input type="text" name="metaTitle_<%= L %>" value="<%= Server.HtmlEncode(d.TitleMark ?? "") %>" size="60" /></label></p>
<p><label>关键词 <input type="text" name="metaKeywords_<%= L %>" value="<%= Server.HtmlEncode(d.KeyWordsMark ?? "") %>" size="60" /></label></p>
<p><label>描述 <textarea name="metaDescription_<%= L %>" rows="3" cols="60"><%= Server.HtmlEncode(d.DescriptionMark ?? "") %></textarea></label></p>
<p><label>自定义页面名 <input type="text" name="pagename_<%= L %>" value="<%= Server.HtmlEncode(d.Pagename ?? "") %>" /></label></p>
</fieldset>
<% } %>
<p><input type="submit" value="提交" /> <a href="category.aspx?action=list">返回</a></p>
</form>
</body>
</html>
