<%@ Control Language="C#" Inherits="model_defult_left" %>
<%@ Import Namespace="Jaldenia_Models" %>
<script runat="server">string T(string n) { return Language_xml.DocumentElement[n].GetAttribute("value"); }</script>
<div id="left">
<% if (columnCategoryDesc != null) { %><h3><%= Server.HtmlEncode(columnCategoryDesc.Name) %></h3><% } %>
<% if (!string.IsNullOrEmpty(column_list)) { %><ul class="sub"><%= column_list %></ul><% } %>
<h3><%= T("categories") %></h3><%= category_list %>
<h3><%= T("search") %></h3>
<form method="get" action="<%= ResolveUrl("~/search.aspx") %>"><input type="hidden" name="languageid" value="<%= language.Id %>" />
<input type="text" name="searchtxt" autocomplete="off" oninput="var d = document.getElementById('suggest'), x = new XMLHttpRequest(); if (this.value == '') { d.innerHTML = ''; return; } x.open('GET', '<%= ResolveUrl("~/suggestwordList.aspx") %>?language=<%= language.Id %>&amp;searchWord=' + encodeURIComponent(this.value)); x.onload = function () { d.innerHTML = x.responseText; }; x.send();" /><div id="suggest"></div> <select name="category"><option value="0"><%= T("all") %></option><% foreach (CategoryDesc c in search) { %><option value="<%= c.CategoryId %>"><%= Server.HtmlEncode(c.Name) %></option><% } %></select>
<select name="brand"><option value="0"><%= T("all") %></option><% for (int i = 0; brand != null && i < brand.Count; i++) { %><option value="<%= brand[i].Id %>"><%= Server.HtmlEncode(branddesc[i].Name) %></option><% } %></select> <input type="submit" value="<%= T("search") %>" /></form>
<% if (brand != null && brand.Count > 0) { %><h3><%= T("brands") %></h3><ul><% for (int i = 0; i < brand.Count; i++) { %><li><a href="<%= baseurl %>/brand-<%= brand[i].Id %>-1.html"><%= Server.HtmlEncode(branddesc[i].Name) %></a></li><% } %></ul><% } %>
<h3><%= T("contact") %></h3><ul class="contact"><li><p>&nbsp;</p><span><%= Linkman.Phone %></span></li><li><%= Server.HtmlEncode(Linkman.Email ?? "") %></li></ul>
<% if (tag_list != null && tag_list.Count > 0) { %><h3><%= T("tags") %></h3><p class="tags"><% foreach (TagList t in tag_list) { %><a href="<%= t.Url %>"><%= Server.HtmlEncode(t.Name) %></a> <% } %></p><% } %>
</div>
