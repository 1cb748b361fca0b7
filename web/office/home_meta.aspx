<%@ Page Language="C#" Inherits="office_home_meta" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>首页 Meta</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>首页 Meta</h2>
<% if (listLanguage != null) { %>
<form method="post" action="home_meta.aspx?action=update">
<% foreach (Jaldenia_Models.Language l in listLanguage) {
    Jaldenia_Models.HomeMark h = PelneTro.HomeMarkManager.GetHomeMarkByLanguageId(l.Id.ToString()) ?? new Jaldenia_Models.HomeMark(); %>
<fieldset><legend><%= l.LanguageName %></legend>
<p><label>网页标题<br /><input type="text" size="80" name="metaTitle_<%= l.Id %>" value="<%= Server.HtmlEncode(h.TitleMark ?? "") %>" /></label></p>
<p><label>关键词<br /><textarea name="metaKeywords_<%= l.Id %>" rows="3" cols="80"><%= Server.HtmlEncode(h.KeywordsMark ?? "") %></textarea></label></p>
<p><label>描述<br /><textarea name="metaDescription_<%= l.Id %>" rows="3" cols="80"><%= Server.HtmlEncode(h.DescriptionMark ?? "") %></textarea></label></p>
</fieldset>
<% } %>
<p><input type="submit" value="保存" /></p>
</form>
<% } %>
</body>
</html>
