/*
 * Loads the company record and its description for the about page on first load, and marks
 * "about-us.html" as the current entry in the left and navigation controls.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jaldenia_Models;
using PelneTro;
using System.Web.SessionState;

public class themes_default_about_us : BasePage,IRequiresSessionState
{
    protected string baseurl;
    protected Company company;
    protected CompanyDesc companydesc;
    protected model_defult_header head;
    protected themes_default_navigation navigation;
    protected model_defult_left left;
    protected model_defult_footer foot;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            Getcompany();
            left.Flag = "about-us.html";
            navigation.Flag = "about-us.html";
            baseurl = Baseurl;
        }
    }
    private void Getcompany()
    {
        Hashtable companyTable = GetCompany();
        // When GetCompany returns null, both fields stay null. A missing key or a value of another
        // type also leaves its field null through the as cast.
        if (companyTable != null)
        {
            company = companyTable["company"] as Jaldenia_Models.Company;
            companydesc = companyTable["companyDesc"] as Jaldenia_Models.CompanyDesc;
        }
    }
}
