/*
 * Fills protected fields on the first load, not on postbacks: the base URL, the company
 * description, a contact record and the language list. The contact record is never left null after
 * LoadInfo, and the languages are fetched by state "1".
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Jaldenia_Models;
using System.Collections.Generic;

public partial class model_defult_header : BaseUserControl
{
    protected string baseurl;
    protected CompanyDesc companyDesc;
    protected LinkMan linkMan;
    protected IList<Language> languages;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.baseurl = Baseurl;
            LoadInfo();
        }
    }

    private void LoadInfo()
    {
        companyDesc = GetCompany()["companyDesc"] as CompanyDesc;
        // A missing contact becomes a blank record whose messenger fields are empty strings. An
        // existing one keeps only its first comma-separated phone, so "111,222" becomes "111".
        linkMan = GetLinkMan();
        if (null == linkMan)
        {
            linkMan = new LinkMan();
            linkMan.QQ = "";
            linkMan.MSN = "";
            linkMan.Skype = "";
            linkMan.WangWang = "";
            linkMan.Yahoo = "";
        }
        else if (!string.IsNullOrEmpty(linkMan.Phone)) linkMan.Phone = linkMan.Phone.Split(',')[0];
       languages=  PelneTro.LanguageManager.GetLanguageByState("1");
    }
}
