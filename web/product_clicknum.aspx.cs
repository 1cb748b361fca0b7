/*
 * On the first request, passes the query-string id to ProductManager.ModifyClicknum, using "-1"
 * when id is absent; postbacks do nothing.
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
public partial class product_clicknum : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            string id = (Request.QueryString["id"] == null) ? "-1" : Request.QueryString["id"];
            ProductManager.ModifyClicknum(id);
        }
    }
}
