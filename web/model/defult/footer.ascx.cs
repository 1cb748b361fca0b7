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
    protected string onlineservice = "";
    protected void Page_Load(object sender, EventArgs e) 
    {
        // Fields are filled only on the first request; on a postback baseurl and companyDesc stay
        // unset.
        if (!IsPostBack)
        {
            this.baseurl = Baseurl;
            getcompany();
            getonlineservice();
           }
    }

    private void getonlineservice()
    {
        // The online service (office/services.aspx) stores 11 values of the provider's answer, the
        // two service codes, then the language ids in the codes' order; the switch is OnlineState.
        string[] services = (config.OnlineServices ?? "").Split(',');
        for (int i = 13; config.OnlineState && i < services.Length && i < 15; i++)
        {
            if (services[i] == language.Id.ToString())
            {
                onlineservice = services[i - 2];
            }
        }
    }

    private void getcompany()
    {
        // The "as" cast leaves companyDesc null when the entry is missing or of another type, so
        // the markup must allow for null.
        companyDesc = GetCompany()["companyDesc"] as CompanyDesc;
    }
}
