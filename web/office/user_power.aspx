<%@ Page Language="C#" Inherits="office_user_power" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>管理员权限</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>管理员权限 <a class="button" href="user.aspx?action=list">管理员列表</a></h2>
<form id="power" method="post" action="user_power.aspx">
<input type="hidden" name="action" value="power" />
<input type="hidden" name="user_id" value="<%= user_id %>" />
<ul class="powers">
<% foreach (string p in ("product_manage:产品管理,product_del:产品删除,product_setting:产品设置,product_import:产品导入,category_manage:分类管理,category_del:分类删除,category_move:分类转移,category_setting:分类优化," +
  "inquiry_show:询盘查看,inquiry_del:询盘删除,inquiry_stat:询盘统计,company_edit:公司介绍,contact_manage:联系人管理,contact_del:联系人删除,news_manage:新闻管理,news_del:新闻删除," +
  "download_manage:下载管理,download_del:下载删除,ad_manage:广告管理,ad_del:广告删除,home_meta:首页优化,link_manage:友情链接管理,link_del:友情链接删除,user_manage:管理员管理,user_del:管理员删除," +
  "user_permission:管理员权限,site_manage:网站设置,channel_manage:栏目管理,channel_del:栏目删除,channel_setting:栏目优化,content_manage:栏目信息管理,content_del:栏目信息删除," +
  "language_manage:语言管理,theme_manage:模板管理,mail_manage:邮件模板,database_manage:数据库管理,tag_manage:标签管理,brand_manage:品牌管理").Split(',')) { string[] n = p.Split(':'); %>
<li><label><input type="checkbox" name="power_list" value="<%= n[0] %>"<%= ("," + powerlist + ",").Contains("," + n[0] + ",") ? " checked" : "" %> /> <%= n[1] %></label></li>
<% } %>
</ul>
<p><input type="submit" value="保存权限" /></p>
</form>
</body>
</html>
