/*
 * Saves the home page meta title, keywords and description for each enabled language. On first
 * load, Page_Load checks the login cookie, loads the enabled languages and the id of the category
 * flagged news1.html, then checks the home_meta permission. When action=update it runs Modify,
 * which inserts or updates one HomeMark row per language from form fields suffixed with the
 * language id and then redirects on the result.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jaldenia_Models;
using PelneTro;
using System.Collections.Generic;

/// <summary>
///HomeMeta 的摘要说明
/// </summary>
public partial class office_home_meta:System.Web.UI.Page
{
    public IList<Language> listLanguage;
    /// <summary>
    /// The category id as a string, or 0 when no category carries the news1.html flag; Modify does
    /// not read it.
    /// </summary>
    public string news_categoryid;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            #region 检查是否登陆
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Write("<script>window.location='index.aspx'</script>");
                return;
            }
            #endregion
            // Loaded before the permission check, so it is already set when Modify runs.
            listLanguage = LanguageManager.GetLanguageByState("1");//可用语言
            ColumnCategory news_category = ColumnCategoryManager.GetColumnCategoryByFlag("news1.html");
            news_categoryid = news_category != null ? news_category.Id.ToString() : "0";

            #region 检查权限
            if (!Common.CheckPower(Request.Cookies["use_id"], "home_meta"))
            {
                Response.Redirect("error.aspx?err=您没有操作权限！");
                return;
            }
            #endregion


            #region 接受动作变量
            if (Request["action"] != null && Request["action"] == "update")
            {
                Modify();
            }
            #endregion

        }
    }
    private void Modify()
    {
        // Overwritten on each pass, so the redirect follows the last language saved; with no
        // enabled languages it stays false and the error page is shown.
        bool result = false;
        Jaldenia_Models.HomeMark info;

        foreach (Language l in listLanguage)
        {
            //修改网页标题
            int languageId = l.Id;
            info = HomeMarkManager.GetHomeMarkByLanguageId(languageId.ToString());
            if (info == null)//安装后添加的语言尚无记录
            {
                info = new Jaldenia_Models.HomeMark();
                info.LanguageId = languageId;
            }
            // For language 3 the title is read from metaTitle_3; an absent field stores an empty
            // string.
            info.TitleMark = Request["metaTitle_" + l.Id.ToString()] != null ? Request["metaTitle_" + l.Id.ToString()] : "";
            info.KeywordsMark = Request["metaKeywords_" + l.Id.ToString()] != null ? Request["metaKeywords_" + l.Id.ToString()] : "";
            info.DescriptionMark = Request["metaDescription_" + l.Id.ToString()] != null ? Request["metaDescription_" + l.Id.ToString()] : "";
            info.UpdataTime = DateTime.Now;
            // Id 0 means the record was just created for a language that had none, so it is added
            // instead of modified.
            result = info.Id == 0 ? HomeMarkManager.AddHomeMark(info) : HomeMarkManager.ModifyHomeMark(info);
        }
        if (result)
        {

            WebConfig.ModifyConfig();//重载参数
            Response.Redirect("successful.aspx?success=首页Mark修改成功!&backurl=home_meta.aspx&action=return");//成功情况
        }
        else
        {
            Response.Redirect("error.aspx?err=首页Mark修改失败!");//失败情况
  
        }
    }
}
