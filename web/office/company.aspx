<%@ Page Language="C#" Inherits="office_company" %>
<%@ Import Namespace="PelneTro" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>公司信息</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>公司信息</h2>
<% Jaldenia_Models.Company c = CompanyManager.GetCompanyById("1"); if (c != null) { %>
<form method="post" action="company.aspx?action=update" enctype="multipart/form-data">
<p><label>邮编 <input type="text" name="postcode" value="<%= Server.HtmlEncode(c.Postcode ?? "") %>" /></label>
<label>Google 地图地址 <input type="text" name="googleMapAddress" value="<%= Server.HtmlEncode(c.Googlemapname ?? "") %>" /></label>
<label>Google 地图 Key <input type="text" name="googleMapKey" value="<%= Server.HtmlEncode(c.Googlemapkey ?? "") %>" /></label></p>
<% foreach (Jaldenia_Models.Language l in listLanguage) {
    Jaldenia_Models.CompanyDesc d = CompanyDescManager.GetCompanyDescByLanguageIdAndCompanyId(l.Id.ToString(), c.Id.ToString()) ?? new Jaldenia_Models.CompanyDesc();
    string[,] f = { {"companyName", "公司名称", d.Name}, {"businessType", "经营类型", d.Type}, {"productService", "产品/服务", d.Products}, {"address", "地址", d.Address},
        {"employeeNumber", "员工人数", d.Peoples}, {"brands", "品牌", d.Brand}, {"certification", "认证", d.Certificate}, {"annualTurnover", "年营业额", d.AnnualSales},
        {"mainMarkets", "主要市场", d.Marketplace}, {"exportPercentage", "出口比例", d.ExportScale}, {"factoryLocation", "工厂地址", d.MillAddress},
        {"factorySize", "工厂规模", d.MillSize}, {"website", "网址", d.WebSite} }; %>
<fieldset><legend><%= l.LanguageName %></legend>
<table>
<% for (int i = 0; i < f.GetLength(0); i++) { %><tr><th><%= f[i, 1] %></th><td><input type="text" size="60" name="<%= f[i, 0] %>_<%= l.Id %>" value="<%= Server.HtmlEncode(f[i, 2] ?? "") %>" /></td></tr>
<% } %><tr><th>简介</th><td><textarea name="abstract_<%= l.Id %>" rows="3" cols="60"><%= Server.HtmlEncode(d.Summary ?? "") %></textarea></td></tr>
<tr><th>公司介绍</th><td><textarea name="companyDesc_<%= l.Id %>" rows="8" cols="60"><%= Server.HtmlEncode(d.Introduce ?? "") %></textarea></td></tr>
<tr><th>Logo</th><td><input type="hidden" name="company_logo_<%= l.Id %>" value="<%= Server.HtmlEncode(d.Logo ?? "") %>" />
<% if (!string.IsNullOrEmpty(d.Logo)) { %><img src="../<%= d.Logo %>" height="60" alt="" /> <label><input type="checkbox" name="delimg_<%= l.Id %>" value="1" />删除</label><br /><% } %>
<input type="file" name="image_<%= l.Id %>" /></td></tr>
</table></fieldset>
<% } %>
<p><input type="submit" value="保存" /></p>
</form>
<% } %>
</body>
</html>
