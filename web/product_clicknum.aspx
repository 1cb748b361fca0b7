<%@ Page Language="C#" Inherits="product_clicknum" %>
