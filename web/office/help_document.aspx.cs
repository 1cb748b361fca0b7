/*
 * Serves the back-office help page. On the first request with action=download, it redirects the
 * browser to the Word instructions file under upload/help; otherwise Page_Load does nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class office_help_document : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request.QueryString["action"] == "download")
            {
                Download();
            }
        }
    }

    /// <summary>
    /// 下载文档
    /// </summary>
    private void Download()
    {
        Response.Redirect("~/upload/help/Instructions.doc");
    }
}
