<%@ Page Language="C#" Inherits="update_update" %>
