<%@ Control Language="C#" Inherits="model_defult_header" %>
<%@ Import Namespace="Jaldenia_Models" %>
<div id="header">
<a id="logo" href="<%= baseurl %>/index.html"><% if (companyDesc != null && !string.IsNullOrEmpty(companyDesc.Logo)) { %><img src="<%= ResolveUrl("~/" + companyDesc.Logo) %>" alt="" /> <% } %><%= companyDesc == null ? "" : Server.HtmlEncode(companyDesc.Name) %></a>
<div class="contact"><%= Server.HtmlEncode(linkMan.Phone ?? "") %> <%= (linkMan.QQ + linkMan.MSN + linkMan.Skype + linkMan.WangWang + linkMan.Yahoo).Replace("$website$", ResolveUrl("~/").TrimEnd('/')) %></div>
<div class="lang"><% if (languages != null) foreach (Language l in languages) { %><a href="<%= ResolveUrl("~/" + (l._Default ? "" : l.Directory + "/")) %>index.html"><%= Server.HtmlEncode(l.LanguageName) %></a> <% } %></div>
</div>
<div id="banner"><script src="<%= ResolveUrl("~/vcall.aspx") %>?languageid=<%= language.Id %>&amp;flag=banner"></script></div>
