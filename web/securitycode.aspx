<%@ Page Language="C#" Inherits="securitycode" %>
