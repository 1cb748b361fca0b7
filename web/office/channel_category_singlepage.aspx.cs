/*
 * Page_Load does nothing, so a request to this page only renders its markup, with no login check
 * or data work.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelneTro;
using Jaldenia_Models;

public partial class office_channel_category_singlepage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
