/*
 * Gives administrators a per-language editor for a column category's name and external link.
 * Page_Load first requires the use_id cookie to pass the login check and then the channel_manage
 * permission. On an update action it saves through Modify; otherwise Loading fills the enabled
 * languages and the column id from the query. Modify ends with a redirect on both outcomes, so
 * Loading runs only on a plain view of the page.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Jaldenia_Models;
using PelneTro;

public partial class office_channel_category_externallink : System.Web.UI.Page
{
    public IList<Language> listLanguage;
    public string column_id;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Write("<script>window.location='index.aspx'</script>");
                return;
            }
            if (!Common.CheckPower(Request.Cookies["use_id"], "channel_manage"))
            {
                Response.Redirect("error.aspx?err=对不起，您没有操作权限！");
                return;
            }
            if (Request["action"] != null && Request["action"] == "update")
            {
                Modify();
            }
            Loading();
        }
    }

    private void Loading()
    {
        listLanguage = LanguageManager.GetLanguageByState("1");
        // A missing columnid falls back to "0".
        column_id = Request["columnid"] != null ? Request["columnid"] : "0";
    }

    //获取栏目内容
    public ColumnCategoryDesc GetColumnCategoryDesc(string languageId)
    {
        string columnId = Request["columnid"] != null ? Request["columnid"] : "0";
        return ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(columnId, languageId);
    }

    //修改操作
    public void Modify()
    {
        IList<Language> listLanguage = LanguageManager.GetLanguageByState("1");
        // Modify reads the column_id key, unlike the columnid key used by Loading and
        // GetColumnCategoryDesc, so the submitted request must carry the id under this name.
        string column_id = Request["column_id"] != null ? Request["column_id"] : "0";
        bool result = false;
        foreach (Language language in listLanguage)
        {
            ColumnCategoryDesc columnCategoryDesc = ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(column_id, language.Id.ToString());
            // A field absent from the request is stored as an empty string rather than keeping the
            // previous value.
            columnCategoryDesc.Name = Request["categoryName_" + language.Id.ToString()] != null ? Request["categoryName_" + language.Id.ToString()] : "";
            columnCategoryDesc.ExternalLinks = Request["externallinks_" + language.Id.ToString()] != null ? Request["externallinks_" + language.Id.ToString()] : "";
            result = ColumnCategoryDescManager.ModifyColumnCategoryDesc(columnCategoryDesc);
        }
        // Each iteration overwrites result, so the save for the last enabled language decides
        // which page follows.
        if (result)
        {
            WebConfig.ModifyConfig();
            Response.Redirect("successful.aspx?success=修改栏目内容成功!&backurl=channel_category.aspx?action=list&otherurl=channel_category_edit.aspx?action=add&action=update&title=栏目分类内容");
        }
        else
        {
            Response.Redirect("error.aspx?err=修改栏目内容失败!");
        }
    }
}
