//------------------------------------------------------------------------------
// 设计器文件：代码中使用但未声明的服务器控件，ID 与 inquiry_content.aspx 中的控件一致
//------------------------------------------------------------------------------

public partial class office_inquiry_content
{
    protected global::System.Web.UI.WebControls.Label lblTheme;
    protected global::System.Web.UI.WebControls.Label lblContent;
    protected global::System.Web.UI.WebControls.Label lblUpDate;
    protected global::System.Web.UI.WebControls.Label lblCompany;
    protected global::System.Web.UI.WebControls.Label lblUserName;
    protected global::System.Web.UI.WebControls.Label lblEmail;
    protected global::System.Web.UI.WebControls.Label lblPhone;
    protected global::System.Web.UI.WebControls.Label lblFox;
    protected global::System.Web.UI.WebControls.Label lblAddress;
    protected global::System.Web.UI.WebControls.Label lblWeb;
    protected global::System.Web.UI.WebControls.Label lblIp;
    protected global::System.Web.UI.WebControls.Label lblProductName;
    protected global::System.Web.UI.WebControls.Label lblCountry;
}
