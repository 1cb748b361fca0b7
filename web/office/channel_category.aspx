<%@ Page Language="C#" Inherits="office_channel_category" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title>栏目管理</title>
<link rel="stylesheet" href="css/office.css" />
<style>.close{display:none} .Move{font-weight:bold} .tablelist ul{display:flex;list-style:none;margin:0;padding:2px 0;border-bottom:1px solid #ccc} .tablelist li{flex:1} a:empty:after{content:attr(title);margin-right:6px}</style>
<script>
function languageselect(id){<%= _jsls %>document.getElementById('languageBox'+id).className='';document.getElementById('languagesel'+id).className='Move';}
function updatesort(category_id,language_id){<%= updatesort %>}
</script>
</head>
<body>
<h1>栏目管理</h1>
<p><a href="channel_category_edit.aspx?action=add">添加栏目</a></p>
<table><tr><%= btnLanguage %></tr></table>
<form method="post" action="channel_category.aspx?action=order">
<div class="tablelist"><ul><li>排序</li><li>编号</li><li>栏目名称</li><li>类型</li><li>状态</li><li>操作</li></ul></div>
<%= strLoad %>
<p><input type="submit" value="保存排序" /></p>
</form>
</body>
</html>
