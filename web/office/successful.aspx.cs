/*
 * Renders the confirmation shown after an administrative change, taking its message, return link,
 * title and action from the query string. On a first load it requires the login cookie and renews
 * the use_id and username cookies for 30 minutes. It can also emit scripts that reload the top
 * window or the menu frame before the page body.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PelneTro;
using Jaldenia_Models;

public partial class office_successful : System.Web.UI.Page
{
    protected string success = "Successful!";
    protected string backurl;
    protected string otherurl;
    protected string title;
    protected string action;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Write("<script>window.location='index.aspx'</script>");
                return;
            }
            // Reissuing both cookies with a new expiry extends the login by 30 minutes from now. A
            // username cookie must be present, since its Value is read directly.
            HttpCookie useid = new HttpCookie("use_id");
            useid.Value = Request.Cookies["use_id"].Value;
            useid.Expires = System.DateTime.Now.AddMinutes(30);
            HttpCookie username = new HttpCookie("username");
            username.Value = Request.Cookies["username"].Value;
            username.Expires = System.DateTime.Now.AddMinutes(30);
            Response.Cookies.Add(useid);
            Response.Cookies.Add(username);

            // Replaces the default text even when the parameter is absent, which leaves null.
            success = Request.QueryString["success"];
            // | stands for &, so a return URL can carry its own query string inside one parameter,
            // e.g. a.aspx?x=1|y=2 becomes a.aspx?x=1&y=2.
            backurl = Request.QueryString["backurl"] == null ? "" : Request.QueryString["backurl"].Replace("|", "&");
            if (backurl.IndexOf("backindex.aspx") >= 0)
            {
                Response.Write("<script>window.top.location.reload();</script>");
                // Flush sends the reload script to the browser before the rest of the page.
                Response.Flush();
            }
            if (Request.QueryString["rewrite"] != null && Request.QueryString["rewrite"] == "1")
            {
                Response.Write("<script>parent.document.getElementById('menu-frame').contentWindow.document.location.reload();</script>");
                Response.Flush();
            }
            otherurl = Request.QueryString["otherurl"] == null ? "" : Request.QueryString["otherurl"].Replace("|", "&");
            title = Request.QueryString["title"];
            action = Request.QueryString["action"];
        }
    }
}
