<%@ Page Language="C#" Inherits="index" %>
