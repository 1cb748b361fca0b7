<%@ Page Language="C#" Inherits="custom_vcall" %><% if (advert != null && config != null) { foreach (Jaldenia_Models.Advert item in advert) { %>document.write('<a href="<%= HttpUtility.JavaScriptStringEncode(item.Link) %>"><img src="<%= HttpUtility.JavaScriptStringEncode(config.WebSite + item.FilePath) %>" alt="<%= HttpUtility.JavaScriptStringEncode(item.Name) %>" border="0" /></a>');
<% } } %>
