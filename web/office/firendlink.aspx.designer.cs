//------------------------------------------------------------------------------
// 设计器文件：代码中使用但未声明的服务器控件，ID 与 firendlink.aspx 中的控件一致
//------------------------------------------------------------------------------

public partial class office_firendlink
{
    protected global::System.Web.UI.WebControls.Repeater rptFriendLink;
}
