/*
 * Moves a product category under another parent. The first request builds an option list of the
 * category tree that preselects the category's current parent and leaves out the category and
 * everything beneath it. An action of domove then reads the chosen target and saves it as the new
 * ParentId, redirecting to a success or error page. Loading runs before Move.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Jaldenia_Models;
using PelneTro;

public partial class office_category_move : System.Web.UI.Page
{
    
    public string listCategory = "";
    public string category_id = "";

    #region  初始化及通用函数
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Write("<script>window.location='index.aspx'</script>");
            }
            if (!Common.CheckPower(Request.Cookies["use_id"], "category_move"))
            {
                Response.Redirect("error.aspx?err=抱歉，您没有操作权限！");
            }
            Loading();
            if (Request["action"] != null && Request["action"] == "domove")
            {
                Move();
            }
        }
    }
    /// <summary>
    /// 加载数据
    /// </summary>
    private void Loading()
    {
        string cid = Request["category_id"] != null ? Request["category_id"]  : "0";

        category_id = cid;
        Category category = CategoryManager.GetCategoryById(cid);
        // An unknown category id falls back to parent "0" for the preselected option.
        string pid = category != null ? category.ParentId.ToString() : "0";
        listCategory = GetCategoryList(pid,1,"0",cid);
    }

    /// <summary>
    /// 获取分类（递归菜单列表）
    /// </summary>
    /// <param name="pid">parentid</param>
    /// <param name="count">层数</param>
    /// <param name="exid">排除包括自身的下级</param>
    /// <returns></returns>
    public string GetCategoryList(string checkId,int count,string pid,string exid)
    {
        // Parameters work by position: checkId is preselected, count is the depth, pid is the
        // parent whose children are listed, and exid is the excluded id. Recursion happens inside
        // the exid check, so skipping the excluded category also skips its whole subtree.
        string result = "";
        IList<Category> categorys = CategoryManager.GetCategorysByParentId(pid);
        if (categorys != null && categorys.Count > 0)
        {
            CategoryDesc categoryDesc;
            foreach (Category category in categorys)
            {
                // Option text comes from each category's description in the default language.
                categoryDesc = CategoryDescManager.GetCategoryDescByLanguageIdAndCategoryId(LanguageManager.GetDefaultLanguage(), category.Id.ToString());

                if (category.Id.ToString() != exid)
                {
                    if (categoryDesc.Name != "")
                    {
                        result += "<option value='" + category.Id.ToString() + "'";
                    }
                    if (category.Id.ToString() == checkId)
                    {
                        result += " selected='selected'";
                    }
                    result += ">";
                    // Depth 1 gets no prefix and each deeper level adds "--"; for example, count 3
                    // gives "----".
                    for (int i = 1; i < count; i++)
                    {
                        result += "--";
                    }
                    result += categoryDesc.Name + "</option>";
                    // Children are appended right after their parent, giving a depth-first list.
                    result += GetCategoryList(checkId,count + 1, category.Id.ToString(), exid);
                }
            }
        }
        return result;
    }
    #endregion
    /// <summary>
    /// 移动分类至目标分类
    /// </summary>
    private void Move()
    {
        string target_category_id = Request["target_category_id"] != null ? Request["target_category_id"] : "0";
        string category_id = Request["category_id"] != null ? Request["category_id"] : "0";
        Category category = CategoryManager.GetCategoryById(category_id);
        // The target id is parsed with Convert.ToInt16, so a non-numeric value throws, and with no
        // target posted the category moves to parent 0.
        category.ParentId = Convert.ToInt16(target_category_id);
        if (CategoryManager.ModifyCategory(category))
        {
            WebConfig.ModifyConfig();
            Response.Redirect("successful.aspx?success=分类转移成功!&backurl=category.aspx?action=list&action=return");
        }
        else
        {
            Response.Redirect("error.aspx?err=分类转移失败!");
        }
    }
}
