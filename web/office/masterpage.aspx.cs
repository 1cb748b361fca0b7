/*
 * Delays every request by one second, then checks the login cookie; without a login it writes a
 * script redirect to index.aspx and ends the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class office_masterpage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        ///目的滞后加载
        System.Threading.Thread.Sleep(1000);
        if (!Common.IsLogin(Request.Cookies["use_id"]))
        {
            Response.Write("<script>window.location='index.aspx'</script>");
            Response.End();
        }
    }
}
