/*
 * Backs the language add/edit form. On first load it checks login and the "language_manage" power.
 * Then it handles a posted "update" or "insert" action, which redirects away when done. Otherwise
 * it prepares the form: a nonzero "language_id" loads that language with an "update" action, and a
 * missing one starts a blank language with an "insert" action. Both save paths read the same
 * request fields, set the update time, save through LanguageManager and call
 * WebConfig.ModifyConfig on success.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using PelneTro;
using Jaldenia_Models;


public partial class office_language_edit : System.Web.UI.Page
{
    /// <summary>
    /// Button caption and posted action value that the markup renders into the form.
    /// </summary>
    public string btn;
    public string action;
    Language _language;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Write("<script>window.location='index.aspx'</script>");
                return;
            }
            if (!Common.CheckPower(Request.Cookies["use_id"], "language_manage"))
            {
                Response.Redirect("error.aspx?err=抱歉，您没有权限！");
                return;
            }
            if (Request["action"] != null)
            {
                if (Request["action"] == "update")
                {
                    ModifyLanguage();
                }
                if (Request["action"] == "insert")
                {
                    AddLanguage();
                }
            }
            // Runs only when no action redirected away. It fills the object the form fields are
            // bound to.
            if (this.LanguageId != "0")
            {
                language = LanguageManager.GetLanguageById(this.LanguageId);
                btn = "编辑";
                action = "update";
            }
            else
            {
                language = new Language();
                btn = "添加";
                action = "insert";
            }
        }
    }

    /// <summary>
    /// A missing "language_id" becomes "0". That value means a new language throughout this page.
    /// </summary>
    protected string LanguageId
    {
        get
        {
            if (Request["language_id"] == null)
            {
                return "0";
            }
            return Request["language_id"];
        }
    }

    /// <summary>
    /// Exposes the language being edited to the markup. It is null on postbacks, because it is only
    /// set during the first load.
    /// </summary>
    public Language language
    {
        get
        {
            return _language;
        }
        set
        {
            _language = value;
        }
    }

    /// <summary>
    /// 修改语言信息
    /// </summary>
    public void ModifyLanguage()
    {
        // Starts from the stored row, so fields not read below keep their saved values.
        language = LanguageManager.GetLanguageById(this.LanguageId);
        language.LanguageName = (Request["name"] != null ? Request["name"] : "");
        // A missing "sort_order" gives 99. A non-numeric value or one outside the Int16 range
        // throws.
        language.OrderNumber = (Request["sort_order"] == null ? 99 : Convert.ToInt16(Request["sort_order"]));
        language.Image = (Request["country"] != null ? Request["country"] : "");
        language.Directory=(Request["directory"]!=null?Request["directory"]:"");
        // "1" becomes true and "0" becomes false. If the field is absent, the result is false.
        language._Default = Request["default_value"] != null ? Convert.ToBoolean(Convert.ToInt16(Request["default_value"])) : false;
        language.State = Request["state"] != null ? Convert.ToBoolean(Convert.ToInt16(Request["state"])) : false;
        language.UpdataTime = System.DateTime.Now;
        language.ExternalLink = (Request["externallink"] != null ? Request["externallink"] : "");

        if (LanguageManager.ModifyLanguage(language))
        {
            WebConfig.ModifyConfig();
            Response.Redirect("successful.aspx?success=语言信息修改成功!&backurl=language.aspx?action=list&otherurl=language_edit.aspx?action=add&action=update&title=语言");
        }
        else
            Response.Redirect("error.aspx?err=语言信息修改失败!");
    }

    public void AddLanguage()
    {
        // Starts from a new object, so every field not set below keeps the model's defaults.
        language = new Language();
        language.LanguageName = (Request["name"] != null ? Request["name"] : "");
        language.OrderNumber = (Request["sort_order"] == null ? 99 : Convert.ToInt16(Request["sort_order"]));
        language.Image = (Request["country"] != null ? Request["country"] : "");
        language.Directory = (Request["directory"] != null ? Request["directory"] : "");
        language._Default = Request["default_value"] != null ? Convert.ToBoolean(Convert.ToInt16(Request["default_value"])) : false;
        language.State = Request["state"] != null ? Convert.ToBoolean(Convert.ToInt16(Request["state"])) : false;
        language.UpdataTime = System.DateTime.Now;
        language.ExternalLink = (Request["externallink"] != null ? Request["externallink"] : "");

        if (LanguageManager.AddLanguage(language))
        {
            WebConfig.ModifyConfig();
            Response.Redirect("successful.aspx?success=语言信息添加成功!&backurl=language.aspx?action=list&otherurl=language_edit.aspx?action=add&action=add&title=语言");
        }
        else
            Response.Redirect("error.aspx?err=语言信息添加失败!");
    }
}
