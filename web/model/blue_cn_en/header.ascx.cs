/*
 * Fills protected fields with the base URL, company description, contact details, languages and
 * tags for the header markup, only on the first request and not on postbacks.
 */
using System.Collections;
using System.Collections.Generic;
using System;

using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Net.Mail;

using PelneTro;
using Jaldenia_Models;

public partial class model_blue_cn_en_header:BaseUserControl
{
    protected string baseurl;
    
    protected CompanyDesc companyDesc;
    protected LinkMan linkMan;
    protected IList<Language> languages;
    protected IList<TagList> tag_list;

    protected void Page_Load(object sender, EventArgs e)
    {
        // On a postback none of these fields are set, so they keep their default values for that
        // request.
        if (!IsPostBack)
        {
            baseurl = Baseurl;
            LoadInfo();
            GetTagList();
        }
    }


    private void GetTagList()
    {
        this.tag_list = GetAllTagList();
    }

    private void LoadInfo()
    {
        companyDesc = GetCompany()["companyDesc"] as CompanyDesc;

        linkMan = GetLinkMan();

        if (linkMan == null)
        {
            linkMan = new LinkMan();
            linkMan.QQ = "";
            linkMan.MSN = "";
            linkMan.Skype = "";
            linkMan.WangWang = "";
            linkMan.Yahoo = "";
        }
        else if (!string.IsNullOrEmpty(linkMan.Phone))
            linkMan.Phone = linkMan.Phone.Split(',')[0];

        languages = LanguageManager.GetLanguageByState("1");
    }
}
