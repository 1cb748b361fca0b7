/*
 * On first load with action=go, sends the browser to a fixed external address; any other request
 * just renders the page, with no login or permission check.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
public partial class office_sms : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request.QueryString["action"] == "go")
            {
                Response.Redirect("http://web.1681860.com/v2ad/");
            }
        }
    }
}
