using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Jaldenia_Models;


public partial class model_defult_footer : BaseUserControl
{
    protected string baseurl;
    protected CompanyDesc companyDesc;
    protected void Page_Load(object sender, EventArgs e) 
    {
        // Fields are filled only on the first request; on a postback baseurl and companyDesc stay
        // unset.
        if (!IsPostBack)
        {
            this.baseurl = Baseurl;
            getcompany();
           }
    }

    private void getcompany()
    {
        // The "as" cast leaves companyDesc null when the entry is missing or of another type, so
        // the markup must allow for null.
        companyDesc = GetCompany()["companyDesc"] as CompanyDesc;
    }
}
