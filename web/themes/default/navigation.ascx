<%@ Control Language="C#" Inherits="themes_default_navigation" %>
<ul id="nav"><%= ColumnCategorys %></ul>
