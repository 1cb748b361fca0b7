<%@ Page Language="C#" Inherits="office_contact_edit" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title><%= strTitle %></title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2><%= strTitle %> <a href="contact.aspx?action=list">返回列表</a></h2>
<% Jaldenia_Models.LinkMan m = GetLinkMan();
   string[,] f = { {"company_name", "公司名称", m.Company}, {"address", "地址", m.Address}, {"department", "部门", m.Department}, {"contact_person", "联系人", m.Name},
       {"email", "邮箱", m.Email}, {"tel", "电话", m.Phone}, {"fax", "传真", m.Fox}, {"zip", "邮编", m.PostCode}, {"qq", "QQ", m.QQ},
       {"aliwangwang", "阿里旺旺", m.WangWang}, {"msn", "MSN", m.MSN}, {"skype", "Skype", m.Skype}, {"yahoo", "Yahoo", m.Yahoo} }; %>
<form method="post" action="contact_edit.aspx">
<input type="hidden" name="action" value="<%= strAction %>" /><input type="hidden" name="contact_id" value="<%= contact_id %>" />
<table>
<tr><th>语言</th><td><select name="language"><%= GetLanguages(m.LanguageId.ToString()) %></select></td></tr>
<% for (int i = 0; i < f.GetLength(0); i++) { %><tr><th><%= f[i, 1] %></th><td><input type="text" size="50" name="<%= f[i, 0] %>" value="<%= Server.HtmlEncode(f[i, 2] ?? "") %>" /></td></tr>
<% } %><tr><th>询盘自动转发</th><td><label><input type="radio" name="state" value="1"<%= m.AutoTransPond ? " checked=\"checked\"" : "" %> />是</label> <label><input type="radio" name="state" value="0"<%= m.AutoTransPond ? "" : " checked=\"checked\"" %> />否</label></td></tr>
<tr><th>排序</th><td><input type="text" size="4" name="sort_order" value="<%= orderNumber %>" /></td></tr>
</table>
<p><input type="submit" value="<%= strBtn %>" /></p>
</form>
</body>
</html>
