<%@ Page Language="C#" Inherits="office_inquiry_statistics" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>咨询信息统计</title>
<link rel="stylesheet" href="css/office.css" />
</head>
<body>
<h2>咨询信息统计</h2>
<form method="get" action="inquiry_statistics.aspx">
年份 <select name="year"><%= yearlist %></select>
月份 <select name="month"><option value="0">全年（按月）</option><% for (int m = 1; m <= 12; m++) { %><option value="<%= m %>"><%= m %>月</option><% } %></select>
<input type="submit" value="统计" /> <a href="inquiry.aspx">返回咨询列表</a>
</form>
<h3>按日期</h3>
<%= GetMonthlySales3DChartHtml() %>
<h3>按国家</h3>
<%= GetMonthlySalesLineChartHtml() %>
</body>
</html>
