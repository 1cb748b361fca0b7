//------------------------------------------------------------------------------
// 设计器文件：代码中使用但未声明的服务器控件，ID 与 statistics.aspx 中的控件一致
//------------------------------------------------------------------------------

public partial class office_statistics
{
    protected global::System.Web.UI.WebControls.HyperLink pagefirst;
    protected global::System.Web.UI.WebControls.HyperLink pageback;
    protected global::System.Web.UI.WebControls.HyperLink pagenext;
    protected global::System.Web.UI.WebControls.HyperLink pagelast;
    protected global::System.Web.UI.WebControls.HyperLink pagefirst_2;
    protected global::System.Web.UI.WebControls.HyperLink pageback_2;
    protected global::System.Web.UI.WebControls.HyperLink pagenext_2;
    protected global::System.Web.UI.WebControls.HyperLink pagelast_2;
}
