//------------------------------------------------------------------------------
// 设计器文件：代码中使用但未声明的服务器控件，ID 与 product.aspx 中的控件一致
//------------------------------------------------------------------------------

public partial class office_product
{
    protected global::System.Web.UI.WebControls.Repeater rptLanguage;
    protected global::System.Web.UI.WebControls.HyperLink pagefirst;
    protected global::System.Web.UI.WebControls.HyperLink pageback;
    protected global::System.Web.UI.WebControls.HyperLink pagenext;
    protected global::System.Web.UI.WebControls.HyperLink pagelast;
    protected global::System.Web.UI.WebControls.HyperLink btnPagefirst;
    protected global::System.Web.UI.WebControls.HyperLink btnPageback;
    protected global::System.Web.UI.WebControls.HyperLink btnPagenext;
    protected global::System.Web.UI.WebControls.HyperLink btnPagelast;
}
