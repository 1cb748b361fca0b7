/*
 * Lets an administrator edit the SEO fields of one category for each language. A first GET checks
 * login and the category_manage power, fills the public language list and category id, and, when
 * action=update, saves the posted fields. ModifySeo first runs CheckPagename, which stops with an
 * error redirect if any posted page name belongs to another category. It then loads each active
 * language's description, overwrites its title, keywords, description and page name from form
 * fields suffixed with the language id, and saves it.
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
using PelneTro;
using Jaldenia_Models;

public class office_category_seo : System.Web.UI.Page
{

    /// <summary>
    /// Active languages (state "1") and the requested category id, which is "0" when id is absent;
    /// Loading sets both on the first GET.
    /// </summary>
    public IList<Language> listLanguage;
    public string category_id;


    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Write("<script>window.location='index.aspx'</script>");
            }

            //检差操作权限
            if (!Common.CheckPower(Request.Cookies["use_id"], "category_manage"))
            {
                // Response.Redirect ends the response, so Loading and any update run only for
                // users holding category_manage.
                Response.Redirect("error.aspx?err=抱歉，您没有操作权限！");
            }

            //接收参数并做处理
            Loading();

            //处理修改
            if ((Request["action"] != null) && (Request["action"] == "update"))
            {
                ModifySeo();
                return;
            }

        }
    }

    private void Loading()
    {
        listLanguage = LanguageManager.GetLanguageByState("1");
        category_id = Request["id"] != null ? Request["id"] : "0";
    }
    /// <summary>
    /// 获取分类信息
    /// </summary>
    /// <returns></returns>
    public Category GetCategory()
    {
        string id = Request["id"] != null ? Request["id"] : "0";
        return CategoryManager.GetCategoryById(id);
    }

    /// <summary>
    /// 获取分类信息描述
    /// </summary>
    /// <param name="languageId"></param>
    /// <returns></returns>
    public CategoryDesc GetCategoryDesc(string languageId, string categoryId)
    {
        return CategoryDescManager.GetCategoryDescByLanguageIdAndCategoryId(languageId, categoryId);
    }
       
    /// <summary>
    /// 修改详细设置
    /// </summary>
    public void ModifySeo()
    {
        CheckPagename(); 

        string id = Request["category_id"] != null ? Request["category_id"] : "0";
        Category categoryobj = CategoryManager.GetCategoryById(id);

        IList<Language> listLanguage = LanguageManager.GetLanguageByState("1");
        bool succ = false;
        // Fields are read from names such as metaTitle_2 for language id 2. A missing field is
        // stored as an empty string, which replaces the old value.
        foreach (Language lan in listLanguage)
        {
            CategoryDesc categoryDesc = GetCategoryDesc(lan.Id.ToString(), id);

            categoryDesc.TitleMark = Request["metaTitle_" + lan.Id.ToString()] != null ? Request["metaTitle_" + lan.Id.ToString()] : "";
            categoryDesc.KeyWordsMark = Request["metaKeywords_" + lan.Id.ToString()] != null ? Request["metaKeywords_" + lan.Id.ToString()] : "";
            categoryDesc.DescriptionMark = Request["metaDescription_" + lan.Id.ToString()] != null ? Request["metaDescription_" + lan.Id.ToString()] : "";
            categoryDesc.Pagename = Request["pagename_" + lan.Id.ToString()] != null ? Request["pagename_" + lan.Id.ToString()] : "";

            succ = CategoryDescManager.ModifyCategoryDesc(categoryDesc);
        }

        // succ holds only the result of the last language's save. With no active languages it
        // stays false and the error page is shown.
        if (succ)
        {
            WebConfig.ModifyConfig();
            Response.Redirect("successful.aspx?success=优化设置成功!&backurl=category.aspx?action=list&otherurl=category_edit.aspx?action=add&action=add&title=分类");
        }
        else
        {
            Response.Redirect("error.aspx?err=优化设置失败!");
        }

    }

    /// <summary>
    /// 判断是否栏目配置已存在
    /// </summary>
    public void CheckPagename()
    {
        IList<Language> listLanguage = LanguageManager.GetLanguageByState("1");
        foreach (Language lan in listLanguage)
        {
            // Each active language's posted page name is looked up across all category
            // descriptions. A match whose category id text differs from the posted category_id
            // redirects to the error page, which ends the request before ModifySeo saves anything.
            // Matches on the same category are allowed, so resubmitting the current name passes.
            string pagename = Request["pagename_" + lan.Id.ToString()] != null ? Request["pagename_" + lan.Id.ToString()] : "";
            IList<CategoryDesc> samePageDescs = CategoryDescManager.GetCategoryDescByPagename(pagename);
            for (int i = 0; samePageDescs != null && i < samePageDescs.Count; i++)
            {
                if (samePageDescs[i].CategoryId.ToString() != Request["category_id"])
                {
                    Response.Redirect("error.aspx?err=自定义页面已存在!");
                }
            }
        }
    }
}
