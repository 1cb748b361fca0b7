/*
 * On the first request only, sets baseurl and loads the company description that the footer markup
 * reads.
 */
using System;

using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Net.Mail;

using Jaldenia_Models;

public partial class model_blue_cn_en_footer:BaseUserControl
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
        // The as cast leaves companyDesc null when the entry is missing or of another type.
        companyDesc = GetCompany()["companyDesc"] as CompanyDesc;
    }
}
