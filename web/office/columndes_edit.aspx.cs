/*
 * Edits the name and description of a column category in every enabled language. After the login
 * and channel_manage checks, Page_Load fills listLanguage and columnId. On an update action,
 * Modify first runs CheckName, which redirects to the error page when no name is given or a name
 * is already taken, and then saves each language's record. Since Response.Redirect ends the
 * request, any failed check stops the page before anything is saved.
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

public partial class office_columndes_edit : System.Web.UI.Page
{
    public IList<Language> listLanguage;
    public string columnId;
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
            // listLanguage must be set here before Modify, which passes it to CheckName and loops
            // over it.
            listLanguage = LanguageManager.GetLanguageByState("1");
            columnId = Request["columnid"] != null ? Request["columnid"] : "0";
            if (Request["action"] != null && Request["action"] == "update")
            {
                Modify();
            }
        }
    }

    //获取栏目内容
    public ColumnCategoryDesc GetColumnCategoryDesc(string languageId)
    {
        string columnId = Request["columnid"] != null ? Request["columnid"] : "0";
        return ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(columnId, languageId);
    }
    //修改
    private void Modify()
    {
        string columnId = Request["columnid"] != null ? Request["columnid"] : "0";
        CheckName(listLanguage, columnId);
        bool result = false;
        foreach (Language language in listLanguage)
        {
            // GetColumnCategoryDesc reads columnid from the request again, so the record loaded
            // matches the id CheckName was given.
            ColumnCategoryDesc columnDesc = GetColumnCategoryDesc(language.Id.ToString());
            columnDesc.Name = Request["categoryName_" + language.Id.ToString()] != null ? Request["categoryName_" + language.Id.ToString()] : "";
            // Missing fields become empty strings, clearing the stored value.
            columnDesc.Description = Request["categoryDesc_" + language.Id.ToString()] != null ? Request["categoryDesc_" + language.Id.ToString()] : "";
            result = ColumnCategoryDescManager.ModifyColumnCategoryDesc(columnDesc);
        }
        // result keeps only the last language's save outcome.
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

    //验证栏目是否存在 languages为所有的语言列表
    private void CheckName(IList<Language> languages,string cid)
    {
        bool hasName = false;
        foreach (Language language in languages) 
        {
            if (Request["categoryName_" + language.Id.ToString()]!=null)
            {
                // Blank names are skipped: with categoryName_1 empty and categoryName_2 set to
                // News, only News is looked up and hasName becomes true.
                if (Request["categoryName_" + language.Id.ToString()] != "")
                {
                    //针对同一栏目，检测是否有相同名字
                    string name = Request["categoryName_" + language.Id.ToString()];
                    //获取除自己外的同名栏目名称
                    ColumnCategoryDesc sameName = ColumnCategoryDescManager.GetColumnCategoryDescByName(name, cid);
                    // The first name for which the lookup returns a record stops the request, so
                    // later languages are not checked.
                    if (sameName!=null)
                    {
                        Response.Redirect("error.aspx?err=栏目名已存在!");
                        //页面停止执行
                        return;
                    }
                    hasName = true;
                }
            }
        }

        // Reached only when every submitted name was empty or absent.
        if (!hasName)
        {
            Response.Redirect("error.aspx?err=栏目名不能为空!");
        }
    }
}
