<%@ Page Language="C#" Inherits="office_make_html" %>
