/*
 * Loads the data for the contact page, on the first request only: the base URL, the company record
 * and its description from the base page's company table, and the contact list for the current
 * language. It then passes the page's own address to the left and navigation controls as their
 * Flag. On a postback all these fields stay unset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelneTro;
using Jaldenia_Models;

public partial class themes_default_contact_us : BasePage
{
    protected string baseurl;
    protected Jaldenia_Models.Company company;
    protected Jaldenia_Models.CompanyDesc companydesc;
    protected IList<Jaldenia_Models.LinkMan> linkman;
    protected model_defult_header head;
    protected themes_default_navigation navigation;
    protected model_defult_left left;
    protected model_defult_footer foot;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.baseurl = base.Baseurl;
            this.Getcompany();
            this.GetLinkmanList();
            this.left.Flag = "contact-us.html";
            this.navigation.Flag = "contact-us.html";
        }
    }
    /// <summary>
    /// 公司信息
    /// </summary>
    private void Getcompany()
    {
        Hashtable companyTable = base.GetCompany();

        if (companyTable != null)
        {
            // Either entry may be missing or of another type; the as casts then leave the fields
            // null rather than throwing.
            this.company = companyTable["company"] as Jaldenia_Models.Company;
            this.companydesc = companyTable["companyDesc"] as Jaldenia_Models.CompanyDesc;
        }
    }
    /// <summary>
    /// 联系人信息
    /// </summary>
    private void GetLinkmanList()
    {
        linkman = LinkManManager.GetLinkManByLanguageid(base.language.Id.ToString());
    }
}
