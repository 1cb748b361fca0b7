/*
 * On a first load only, fills protected fields for the header markup: the base URL, the company
 * description, the contact details, the languages fetched with state "1", and the tag list. The
 * contact details are never left null, because a missing record is replaced by an empty one with
 * blank messenger fields.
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
using System.Collections.Generic;

public partial class model_black_cn_en_header : BaseUserControl
{
    protected string baseurl;
  
    protected CompanyDesc companyDesc;
    protected LinkMan linkMan;
    protected IList<Language> languages;
    protected IList<TagList> tag_list;
   
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            baseurl = Baseurl;
            LoadInfo();
            GetTagList();
        }
    }

    private void GetTagList()
    {
        tag_list = this.GetAllTagList(); 
    }
    private void LoadInfo()
    {
        Hashtable ht = this.GetCompany();
        companyDesc = ht["companyDesc"] as CompanyDesc;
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
        else
        {
            // Keeps only the part before the first comma, so "111,222" becomes "111"; a number
            // without a comma stays whole.
            linkMan.Phone = linkMan.Phone.Split(',')[0];
        }
        languages = LanguageManager.GetLanguageByState("1");
    }
    
}
