<%@ Page Language="C#" Inherits="office_product_edit" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title><%= strTitle %></title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h1><%= strTitle %></h1>
<p><a href="product.aspx?action=list">产品列表</a></p>
<% if (product != null) { %>
<form id="product" method="post" enctype="multipart/form-data" action="product_edit.aspx?action=<%= strAction %><%= strAction == "update" ? "&amp;product_id=" + product.Id : "" %>">
<% foreach (var lang in listLanguage) { var d = GetProductDesc(lang.Id.ToString(), product.Id.ToString()); string L = lang.Id.ToString(); %>
<fieldset><legend><%= lang.LanguageName %></legend>
<% if (lang._Default) { %>
<p><label>分类 <select name="category_<%= L %>"><%= GetCategoryList(product.CategoryId.ToString(), 1, "0") %></select></label>
<label>品牌 <select name="product_brand_id_<%= L %>"><%= GetBrandList(lang.Id, product.BrandId.ToString()) %></select></label></p>
<% } %>
<p><label>名称 <input type="text" size="60" name="productName_<%= L %>" value="<%= Server.HtmlEncode(d.Name ?? "") %>" /></label></p>
<p><label>摘要<br /><textarea name="abstract_<%= L %>" rows="3" cols="80"><%= Server.HtmlEncode(d.Summary ?? "") %></textarea></label></p>
<p><label>详细说明<br /><textarea name="productDesc_<%= L %>" rows="8" cols="80"><%= Server.HtmlEncode(d.Description ?? "") %></textarea></label></p>
<p><label>SEO 标题 <input type="text" size="60" name="metaTitle_<%= L %>" value="<%= Server.HtmlEncode(d.TitleMark ?? "") %>" /></label></p>
<p><label>SEO 关键词 <input type="text" size="60" name="metaKeywords_<%= L %>" value="<%= Server.HtmlEncode(d.KeywordsMark ?? "") %>" /></label></p>
<p><label>SEO 描述 <input type="text" size="60" name="metaDescription_<%= L %>" value="<%= Server.HtmlEncode(d.DescriptionMark ?? "") %>" /></label></p>
<p><label>页面名称 <input type="text" name="pageName_<%= L %>" value="<%= Server.HtmlEncode(d.Pagename ?? "") %>" /></label></p>
<p><label>附件（pdf、doc、docx、xls、xlsx、ppt、pptx、txt、rar、zip、jpg、gif、png） <input type="file" name="file_url_<%= L %>" /></label><input type="hidden" name="filepath_temp_<%= L %>" value="<%= d.FilePath %>" />
<% if (!string.IsNullOrEmpty(d.FilePath)) { %><a href="../<%= d.FilePath %>"><%= d.FilePath %></a> <label><input type="checkbox" name="delfile_<%= L %>" value="1" /> 删除附件</label><% } %></p>
</fieldset>
<% } %>
<p><label>型号 <input type="text" name="product_type" value="<%= Server.HtmlEncode(product.Type ?? "") %>" /></label>
<label>起订量 <input type="text" name="minorder" value="<%= Server.HtmlEncode(product.Minorder ?? "") %>" /></label>
<label>价格 <input type="text" name="price" value="<%= Server.HtmlEncode(product.Price ?? "") %>" /></label>
<label>排序 <input type="text" size="4" name="sortOrder" value="<%= orderNumber %>" /></label></p>
<p><label><input type="checkbox" name="product_state" value="1"<%= ("" + product.State).Contains("1") ? " checked" : "" %> /> 新品</label>
<label><input type="checkbox" name="product_state" value="2"<%= ("" + product.State).Contains("2") ? " checked" : "" %> /> 推荐</label></p>
<fieldset><legend>图片</legend>
<% if (product.Id > 0) { foreach (var img in PelneTro.ProductImageManager.GetPImageByProductId(product.Id.ToString()) ?? new System.Collections.Generic.List<Jaldenia_Models.ProductImage>()) { %>
<p><img src="../<%= img.SmallImage %>" alt="" /> <label><input type="radio" name="is_default_img" value="<%= img.Id %>"<%= img.DefultImage ? " checked" : "" %> /> 默认图片</label>
<a href="product_edit.aspx?action=dorpimg&amp;imageid=<%= img.Id %>&amp;product_id=<%= product.Id %>">删除</a></p>
<% } } %>
<p><label><input type="radio" name="imgUpMode" value="1" checked /> 随表单上传</label>
<input type="file" name="image_1" /> <input type="file" name="image_2" /> <input type="file" name="image_3" /></p>
<p><label><input type="radio" name="imgUpMode" value="2" /> 已上传的图片</label>（upload.aspx 返回的“原图|小图|大图”）
<input type="text" size="50" name="goods[images][]" /> <input type="text" size="50" name="goods[images][]" />
<label>默认图片（原图路径）<input type="text" size="40" name="image_default" /></label></p>
</fieldset>
<p><input type="submit" value="<%= btnSubmitText %>" /></p>
</form>
<form id="upload" method="post" enctype="multipart/form-data" action="upload.aspx" target="_blank">
<p>上传图片：<input type="file" name="Filedata" /> <input type="submit" value="上传" /></p>
</form>
<% } %>
</body>
</html>
