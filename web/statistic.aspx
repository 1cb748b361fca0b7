<%@ Page Language="C#" Inherits="statistic" %>
