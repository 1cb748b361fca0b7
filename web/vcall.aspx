<%@ Page Language="C#" Inherits="vcall" %>
