<%@ Page Language="C#" Inherits="suggestwordList" %><%= wordlist %>
