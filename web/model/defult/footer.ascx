<%@ Control Language="C#" Inherits="model_defult_footer" %>
<script runat="server">
string T(string n) { string f = Server.MapPath("~/language/" + language.Directory + "/language.xml"); System.Xml.XmlDocument d = new System.Xml.XmlDocument(); d.Load(System.IO.File.Exists(f) ? f : Server.MapPath("~/language/en/language.xml")); return d.DocumentElement[n].GetAttribute("value"); }
</script>
<div id="footer">&copy; <%= companyDesc == null ? "" : Server.HtmlEncode(companyDesc.Name) + " " + Server.HtmlEncode(companyDesc.Address ?? "") %>
 | <a href="<%= baseurl %>/sitemap.html"><%= T("sitemap") %></a></div>
<% Jaldenia_Models.Config flow = PelneTro.ConfigManager.GetConfig(); %><%= flow == null ? "" : (flow.FlowCode ?? "").Replace("$weburl$", (string.IsNullOrEmpty(flow.WebSite) ? Request.ApplicationPath : flow.WebSite).TrimEnd('/')) %>
