<%@ Control Language="C#" Inherits="model_defult_footer" %>
<script runat="server">string T(string n) { return Language_xml.DocumentElement[n].GetAttribute("value"); }</script>
<div id="footer">&copy; <%= companyDesc == null ? "" : Server.HtmlEncode(companyDesc.Name) + " " + Server.HtmlEncode(companyDesc.Address ?? "") %>
 | <a href="<%= baseurl %>/sitemap.html"><%= T("sitemap") %></a></div>
<%= config == null ? "" : (config.FlowCode ?? "").Replace("$weburl$", SiteRoot) %>
<%= onlineservice %>
