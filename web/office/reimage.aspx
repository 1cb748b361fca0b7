<%@ Page Language="C#" Inherits="office_reimage" %>
<p><a href="reimage.aspx?action=product_reimage">重新生成产品缩略图</a> |
<a href="reimage.aspx?action=news_reimage">重新生成新闻缩略图</a> |
<a href="reimage.aspx?action=column_reimage">重新生成图片栏目缩略图</a></p>
</body>
</html>
