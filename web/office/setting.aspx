<%@ Page Language="C#" Inherits="office_setting" %>
<script runat="server">
string V(object o) { return Server.HtmlEncode(Convert.ToString(o)); }
string Text(string label, string name, object value) { return "<label>" + label + " <input type=\"text\" name=\"" + name + "\" value=\"" + V(value) + "\" /></label> "; }
string Radio(string name, string value, bool on, string label) { return "<label><input type=\"radio\" name=\"" + name + "\" value=\"" + value + "\"" + (on ? " checked=\"checked\"" : "") + " /> " + label + "</label> "; }
string Freq(string name, string cur) {
	string s = "<select name=\"" + name + "\">";
	foreach (string f in "always,hourly,daily,weekly,monthly,yearly,never".Split(',')) s += "<option" + (f == cur ? " selected=\"selected\"" : "") + ">" + f + "</option>";
	return s + "</select>";
}
</script>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>网站设置</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<% if (config != null) { string[] map = sitemap; %>
<h2>网站设置</h2>
<p><a href="custom_folder.aspx">自定义生成文件夹</a> | <a href="make_html.aspx?action=start">生成营销页面</a> | <a href="make_html.aspx?action=sitemap">生成站点地图</a></p>
<form method="post" action="setting.aspx" enctype="multipart/form-data">
<input type="hidden" name="action" value="update" />
<h3>基本信息</h3>
<p><%= Text("公司名称", "company_name", config.CompanyName) %><%= Text("网址（以 / 结尾）", "weburl", config.WebSite) %></p>
<p><%= Text("版权时间", "banquan", config.CopyrightTime) %><%= Text("备案号", "beian", config.SerialNumber) %></p>
<p><label>流量统计代码 <textarea name="flow_code" rows="2" cols="60"><%= V(config.FlowCode) %></textarea></label></p>
<h3>显示数量</h3>
<p><%= Text("推荐产品数", "featured_product_cnt", config.FeaProductNum) %><%= Text("最新产品数", "new_product_cnt", config.NewProductNum) %><%= Text("公司其他产品数", "other_product_cnt", config.OtherProductNum) %></p>
<p><%= Text("每页产品数", "product_num", config.ProductNum) %><%= Text("新闻个数", "news_num", config.NewsNum) %><%= Text("栏目新闻个数", "list_num", config.ListNum) %><%= Text("浏览方式", "view_style", config.ViewsStyle) %></p>
<p>产品页显示：<%= Radio("products_show_type", "0", config.Pro_showtype == 0, "产品列表") %><%= Radio("products_show_type", "1", config.Pro_showtype == 1, "产品分类") %></p>
<h3>图片尺寸（宽 × 高）</h3>
<p><%= Text("产品小图", "small_img_thumb_width", config.SmallImgWidth) %><%= Text("×", "small_img_thumb_height", config.SmallImgHeight) %></p>
<p><%= Text("产品中图", "middle_img_thumb_width", config.BigimgWidth) %><%= Text("×", "middle_img_thumb_height", config.BigimgHeight) %></p>
<p><%= Text("新闻图片", "news_img_thumb_width", config.NewsPicWidth) %><%= Text("×", "news_img_thumb_height", config.NewsPicHeight) %></p>
<p><%= Text("栏目图片", "channel_img_thumb_width", config.ColumnPicWidth) %><%= Text("×", "channel_img_thumb_height", config.ColumnPicHeight) %></p>
<h3>水印</h3>
<p><label>水印图片（jpg/gif/png） <input type="file" name="watermark_value" /></label>
<% if (!string.IsNullOrEmpty(config.WaterMarkPic)) { %><img id="watermark" src="../<%= V(config.WaterMarkPic) %>" alt="" height="40" /> <label><input type="checkbox" name="delimg1" value="1" /> 删除</label><% } %></p>
<p><label>位置 <select name="watermark_location">
<% string[] places = "不加水印,左上,中上,右上,左中,居中,右中,左下,中下,右下".Split(','); for (int i = 0; i < places.Length; i++) { %><option value="<%= i %>"<%= i == config.WaterMarkLocation ? " selected=\"selected\"" : "" %>><%= places[i] %></option><% } %>
</select></label> <%= Text("不透明度（0-100）", "watermark_transparency", config.Transparency) %></p>
<h3>邮件服务器（SMTP）</h3>
<p><%= Text("主机", "smtp_host", config.SmtpHost) %><%= Text("用户名", "smtp_user_name", config.SmtpUserName) %></p>
<p><%= Text("发件人地址", "smtp_email", config.SmtpEmail) %><label>密码 <input type="password" name="smtp_password" value="<%= V(config.SmtpPassword) %>" /></label></p>
<h3>网址</h3>
<p>自定义页面名称：<%= Radio("custom_url", "1", config.Urlrename, "启用") %><%= Radio("custom_url", "0", !config.Urlrename, "不启用") %></p>
<p>伪静态（URL 重写）：<%= Radio("pseudo_static", "1", config.Urlrewrite, "启用") %><%= Radio("pseudo_static", "0", !config.Urlrewrite, "不启用（生成静态页面）") %></p>
<h3>站点地图（优先级 / 更新频率）</h3>
<p><%= Text("首页", "ind_time", map[0]) %><%= Freq("ind_freq", map[1]) %></p>
<p><%= Text("产品", "pro_time", map[2]) %><%= Freq("pro_freq", map[3]) %></p>
<p><%= Text("产品分类", "cat_time", map[4]) %><%= Freq("cat_freq", map[5]) %></p>
<h3>数据库</h3>
<p><%= Radio("dbtype", "access", dbType == "access", "Access") %><%= Radio("dbtype", "mssql", dbType == "mssql", "SQL Server") %>（切换时填写下面对应的连接信息）</p>
<p>Access：<%= Text("数据库文件（相对网站根目录）", "oledb_path", "") %><label>密码 <input type="password" name="oledb_pwd" /></label></p>
<p>SQL Server：<%= Text("服务器", "mssql_source", "") %><%= Text("数据库名", "mssql_name", "") %><%= Text("用户名", "mssql_user", "") %><label>密码 <input type="password" name="mssql_pwd" /></label></p>
<p><input type="submit" value="保存设置" /></p>
</form>
<% } %>
</body>
</html>
