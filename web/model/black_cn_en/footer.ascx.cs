/*
 * On a first load only, copies the base URL and the company description from the base class into
 * protected fields for the footer markup; on a postback both stay null.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelneTro;
using Jaldenia_Models;

public partial class model_black_cn_en_footer : BaseUserControl
{
    protected string baseurl;
    protected CompanyDesc companyDesc;
    protected void Page_Load(object sender, EventArgs e)
    {
        if(!IsPostBack)
        {
            baseurl = Baseurl;
            getcompany();
           
        }
    }
    private void getcompany()
    {
        Hashtable ht = this.GetCompany();
        // An entry that is missing or not a CompanyDesc gives null.
        companyDesc = ht["companyDesc"] as CompanyDesc;
    }
}
