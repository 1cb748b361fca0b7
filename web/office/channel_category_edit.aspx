<%@ Page Language="C#" Inherits="office_channel_category_edit" %>
<!DOCTYPE html>
<html>
<head>
<meta charset="utf-8" />
<title><%= title %></title>
<link rel="stylesheet" href="css/office.css" />
<style>.close{display:none} .Move{font-weight:bold}</style>
<script>
function languageselect(id){<%= _jsls %>document.getElementById('languageBox'+id).className='';document.getElementById('languagesel'+id).className='Move';}
function changecategory(selObj){<%= _jscc %>}
function categoryNameCheck(id){if(document.getElementById(id).value.replace(/^\s+|\s+$/g,'')==''){alert('栏目名不能为空!');return false;}return true;}
function channelCategoryNameCheck(id){return categoryNameCheck(id);}
function checkForm(){<%= _jsch == "" ? "" : _jsch + "return false;" %>return true;}
</script>
</head>
<body>
<h1><%= title %></h1>
<p><a href="channel_category.aspx?action=list">返回栏目列表</a></p>
<table><tr><% if (listLanguage != null) foreach (Jaldenia_Models.Language l in listLanguage) { %><td id="languagesel<%= l.Id %>" class="<%= l._Default ? "Move" : "Out" %>"><a href="javascript:languageselect('<%= l.Id %>')"><%= l.LanguageName %></a></td><% } %></tr></table>
<form method="post" onsubmit="return checkForm()" action="channel_category_edit.aspx?action=<%= action %><%= action == "update" ? "&amp;columnid=" + columnid : "" %>">
<table><tr><%= strLineRightBlue %>
<%= strContent %>
</td></tr></table>
<p><input type="submit" value="<%= but %>" /></p>
</form>
</body>
</html>
