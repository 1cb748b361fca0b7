<%@ Page Language="C#" Inherits="office_left" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>管理菜单</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body class="left">
<h3>产品管理</h3>
<ul><li><a href="product.aspx?action=list" target="main-frame">产品列表</a></li><li><a href="category.aspx?action=list" target="main-frame">产品分类</a></li><li><a href="brand.aspx?action=list" target="main-frame">品牌管理</a></li><li><a href="tag.aspx?action=list" target="main-frame">标签管理</a></li></ul>
<h3>内容管理</h3>
<ul><li><a href="channel_category.aspx?action=list" target="main-frame">栏目管理</a></li><li><a href="cloumn_news.aspx?action=list" target="main-frame">栏目信息</a></li><li><a href="company.aspx" target="main-frame">公司介绍</a></li><li><a href="contact.aspx?action=list" target="main-frame">联系人</a></li><li><a href="home_meta.aspx" target="main-frame">首页优化</a></li><li><a href="advert.aspx?action=list" target="main-frame">广告管理</a></li><li><a href="firendlink.aspx?action=list" target="main-frame">友情链接</a></li></ul>
<h3>客户咨询</h3>
<ul><li><a href="inquiry.aspx" target="main-frame">询盘管理</a></li><li><a href="inquiry_statistics.aspx" target="main-frame">询盘统计</a></li><li><a href="statistics.aspx?action=list" target="main-frame">关键词统计</a></li></ul>
<h3>系统设置</h3>
<ul><li><a href="setting.aspx" target="main-frame">网站设置</a></li><li><a href="template.aspx" target="main-frame">模板管理</a></li><li><a href="custom_folder.aspx" target="main-frame">自定义目录</a></li><li><a href="mail_template.aspx" target="main-frame">邮件模板</a></li><li><a href="make_html.aspx?action=start" target="main-frame">生成页面</a></li><li><a href="database_backup.aspx" target="main-frame">数据库备份</a></li><li><a href="services.aspx?action=online" target="main-frame">增值服务</a></li><li><a href="sms.aspx" target="main-frame">短信服务</a></li><li><a href="help_document.aspx" target="main-frame">帮助文档</a></li></ul>
<h3>管理员与语言</h3>
<ul><li><a href="user.aspx?action=list" target="main-frame">管理员</a></li><li><a href="language.aspx?action=list" target="main-frame">语言管理</a></li></ul>
</body>
</html>
