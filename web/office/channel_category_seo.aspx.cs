/*
 * Saves the per-language SEO meta text and the ".html" flag of one channel category, named by the
 * "id" request value. Page_Load checks the login cookie and that an id was given, then runs Modify
 * when action is "update". Modify checks the "channel_manage" power and rejects a flag held by
 * another category. It then updates each active language's description and the category itself,
 * and redirects to a success or error page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Jaldenia_Models;
using PelneTro;

public partial class office_channel_category_seo : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                // The return only leaves Page_Load, so the page markup still renders; the script
                // then moves the browser to index.aspx.
                Response.Write("<script>window.location='index.aspx'</script>");
                return;
            }
            // columnId falls back to "0" when no id is sent, so this stops requests that name no
            // category.
            if (columnId == "0")
            {
                Response.Redirect("error.aspx?err=页面不存在!");
                return;
            }
            if (Request["action"] != null && Request["action"] == "update")
            {
                Modify();
            }
        }
    }

    /// <summary>
    /// Reads "id" through Request's combined lookup of the request collections; every other member
    /// uses this value as the category id.
    /// </summary>
    public string columnId
    {
        get
        {
            if (Request["id"] == null)
            {
                return "0";
            }
            return Request["id"];
        }

    }

    public IList<Language> languages
    {
        get
        {
            return LanguageManager.GetLanguageByState("1");
        }
    }

    public void Modify()
    {
        if (Common.CheckPower(Request.Cookies["use_id"], "channel_manage"))
        {
            //获取表单提交的数据
            string flag = Request["flag"] != null ? Request["flag"] : "";

            //判断栏目名是否重复
            ColumnCategory sameFlag = ColumnCategoryManager.GetColumnCategoryByFlag(flag.IndexOf(".html") > 0 ? flag : flag + ".html");
            // The flag is normalised before the lookup: "about" and "about.html" both search for
            // "about.html". A match passes only when it is this same category. Response.Redirect
            // ends the response, so nothing below runs on a clash. Because the test is IndexOf >
            // 0, a flag of exactly ".html" becomes ".html.html".
            if (sameFlag != null && sameFlag.Id.ToString() != columnId)
            {
                Response.Redirect("error.aspx?err=栏目名已存在!");
            }

            #region 栏目描述
            //查询所有激活的语言
            bool isDescModified = false;//描述更新是否成功
            foreach (Language l in languages)
            {
                ColumnCategoryDesc columnCategoryDescMark = ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(columnId, l.Id.ToString());

                columnCategoryDescMark.TitleMark = Request["metaTitle_" + l.Id.ToString()] != null ? Request["metaTitle_" + l.Id.ToString()] : "";
                columnCategoryDescMark.KeyWordsMark = Request["metaKeywords_" + l.Id.ToString()] != null ? Request["metaKeywords_" + l.Id.ToString()] : "";
                columnCategoryDescMark.DescriptionMark = Request["metaDescription_" + l.Id.ToString()] != null ? Request["metaDescription_" + l.Id.ToString()] : "";

                // Each pass overwrites isDescModified, so the success check below sees only the
                // result of the last language updated.
                isDescModified= ColumnCategoryDescManager.ModifyColumnCategoryDesc(columnCategoryDescMark);
            }
            #endregion

            #region 栏目信息
            bool isColumnModified=false;//栏目信息是否更新成功
            if (flag != null)
            {
                flag = flag.IndexOf(".html") > 0 ? flag : flag + ".html";


                // Convert.ToInt16 throws for an id that is not a number or lies outside
                // -32768..32767.
                ColumnCategory columnCategory = ColumnCategoryManager.GetColumnCategoryByID(Convert.ToInt16(columnId));
                columnCategory.Flag = flag;
                isColumnModified= ColumnCategoryManager.ModifyColumnCategory(columnCategory);
            }
            #endregion

            if (isDescModified && isColumnModified)  
            {
                WebConfig.ModifyConfig();
                Response.Redirect("successful.aspx?success=优化设置成功!" +
                    "&backurl=channel_category.aspx?action=list" +
                    "&otherurl=channel_category_edit.aspx?action=add&action=add" +
                    "&title=栏目");
                return;
            }
            else
            {
                Response.Redirect("error.aspx?err=优化设置失败!");
                return;
            }
        }
        Response.Redirect("error.aspx?err=您没有该操作的权限!");
    }
}
