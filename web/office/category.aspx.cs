/*
 * Lists product categories and runs the category action named by the action parameter. On the
 * first request it checks login, loads the languages with state "1", and loads either the children
 * of category_id or, for action=onekey, a sanitised id list into public fields. The del, state and
 * order actions each need a permission from Common.CheckPower and end in a redirect to
 * successful.aspx or error.aspx. Deleting removes a category with its descriptions and products,
 * then recurses into its child categories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Jaldenia_Models;
using PelneTro;

public partial class office_category : System.Web.UI.Page
{
    /// <summary>
    /// Languages fetched with state "1" by Loading.
    /// </summary>
    public IList<Language> listLanguage;
    /// <summary>
    /// Categories to list: children of category_id, or the categories named by the onekey id list.
    /// </summary>
    public IList<Category> listCategory;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Write("<script>window.location='index.aspx'</script>");
                // No Response.End follows, so only the rest of Page_Load is skipped; the browser
                // performs the redirect when it runs the script.
                return;
            }

            // Loading runs before any action, so the list is fetched even when the action then
            // redirects.
            Loading();
            if (Request["action"] != null)
            {
                if (Request["action"] == "del")
                {
                    if (Common.CheckPower(Request.Cookies["use_id"], "category_del"))
                    {
                        // Convert.ToInt16 throws on non-numeric text or on values outside -32768
                        // to 32767; an absent id becomes 0.
                        int category_id = Request["category_id"] == null ? 0 : Convert.ToInt16(Request["category_id"]);
                        if (DeleteCategory(category_id))
                        {
                            // WebConfig.ModifyConfig is called only after a successful delete,
                            // before the redirect, as the other edit actions in these pages also
                            // do.
                            WebConfig.ModifyConfig();
                            Response.Redirect("successful.aspx?success=分类信息删除成功!&backurl=category.aspx?action=list&otherurl=category_edit.aspx?action=add&action=delete&title=分类");
                        }
                        else
                        {
                            Response.Redirect("error.aspx?err=分类信息删除失败!");
                        }
                    }
                    else
                    {
                        Response.Redirect("error.aspx?err=抱歉，您没有操作权限！");
                    }
                }
                else if (Request["action"] == "state")
                {
                    if (Common.CheckPower(Request.Cookies["use_id"], "category_manage"))
                    {
                        ModifyState();
                    }
                    else
                    {
                        Response.Redirect("error.aspx?err=抱歉，您没有操作权限！");
                    }
                }
                else if (Request["action"] == "order")
                {
                    if (Common.CheckPower(Request.Cookies["use_id"], "category_manage"))
                    {
                        Order();
                    }
                    else
                    {
                        Response.Redirect("error.aspx?err=抱歉，您没有操作权限！");
                    }
                }
            }
        }
    }

    private void Loading()
    {
        listLanguage = LanguageManager.GetLanguageByState("1");

        // An absent category_id gives 0, so the list holds the categories whose parent id is 0.
        int category_id = Request["category_id"] == null ? 0 : Convert.ToInt16(Request["category_id"]);
        if (Request["action"] != null && Request["action"] == "onekey")
        {
            // The raw id text goes through ToIdList, so GetCategoryByIds receives only integers or
            // "0".
            string id = Request["id"] != null ? ToIdList(Request["id"]) : "0";
            listCategory = CategoryManager.GetCategoryByIds(id);
            return;
        }
        listCategory = CategoryManager.GetCategorysByParentId(category_id);
    }

    /// <summary>
    /// Keeps only the comma-separated parts that parse as int, rewritten in canonical form: " 07,
    /// x,5" gives "7,5". If nothing parses, including for an empty string, it returns "0", so the
    /// result is never empty.
    /// </summary>
    private static string ToIdList(string ids)
    {
        List<string> list = new List<string>();
        foreach (string part in ids.Split(','))
        {
            int value;
            if (int.TryParse(part.Trim(), out value))
            {
                list.Add(value.ToString());
            }
        }
        return list.Count > 0 ? string.Join(",", list.ToArray()) : "0";
    }

    /// <summary>
    /// Passes both ids as strings to CategoryDescManager and returns the description of one
    /// category in one language.
    /// </summary>
    public CategoryDesc GetCategoryDesc(string languageId, string categoryId)
    {
        return CategoryDescManager.GetCategoryDescByLanguageIdAndCategoryId(languageId, categoryId);
    }

    /// <summary>
    /// True when the category has at least one child category, false when it has none.
    /// </summary>
    public bool CheckParentCategory(int parentId)
    {
        if (CategoryManager.GetCategorysByParentId(parentId).Count <= 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Deletes the category row, its descriptions, its products with their descriptions, then each
    /// child category recursively. The result is true when either the category-and-description pair
    /// or the product pair succeeded at this level, and every recursive child call also returned
    /// true.
    /// </summary>
    private bool DeleteCategory(int categoryId)
    {
        bool allResult = false;//标识三种删除的最终结果
        //1.删除该栏目
        bool categoryResult = CategoryManager.DeleteCategory(categoryId);
        //2.删除该栏目下分类描述
        bool categoryDescResult = CategoryDescManager.DeleteCategoryDesc(categoryId.ToString());
        if (categoryResult && categoryDescResult)
        {
            allResult = true;
        }
        //3.删除该栏目下所有商品
        string productId = "";
        // Products are found by categoryid, and their ids are joined with commas for the bulk
        // deletes: products 4 and 9 give "4,9" after TrimEnd removes the last comma.
        IList<Product> listProduct = ProductManager.GetProductByWhere("categoryid=" + categoryId);
        if (listProduct != null && listProduct.Count > 0)
        {
            foreach (Product product in listProduct)
            {
                productId += product.Id.ToString()+",";
            }
            productId = productId.TrimEnd(',');
            bool productResult = ProductManager.DeleteAll(productId);
            bool productDescResult = ProductDescManager.DeleteProductDescAll(productId);
            if (productResult && productDescResult)
            {
                allResult = true;
            }
        }

        //4.递归执行删除本栏目下所有子栏目
        IList<Category> listCategory = CategoryManager.GetCategorysByParentId(categoryId);
        // Children are looked up by parent id after this category's own row is deleted, so the
        // lookup relies on the parent id stored in the child rows.
        if (listCategory != null && listCategory.Count > 0)
        {
            foreach (Category category in listCategory)
            {
                // The recursive call sits to the left of &&, so every child is still deleted when
                // allResult is already false.
                allResult = DeleteCategory(category.Id) && allResult;
            }
        }
        return allResult;
    }

    /// <summary>
    /// 根据ID修改状态
    /// </summary>
    private void ModifyState()
    {
        // A missing id or state defaults to "0".
        string id = Request["category_id"] != null ? Request["category_id"] : "0";
        string state = Request["state"] != null ? Request["state"] : "0";
        Category category = CategoryManager.GetCategoryById(id);
        // state is parsed to Int16 and any non-zero value becomes true: "1" or "2" gives true, "0"
        // gives false.
        category.State = Convert.ToBoolean(Convert.ToInt16(state));
        if (CategoryManager.ModifyCategory(category))
        {
            Response.Redirect("successful.aspx?success=显示状态修改成功!&backurl=category.aspx?action=list&action=return");
        }
        else
        {
            Response.Redirect("error.aspx?err=显示状态修改失败!");
        }

    }

    /// <summary>
    /// Applies posted sort values to the categories listed in categoryids, once per distinct id.
    /// Each sortOrder[id] field may hold comma-separated values; only the first is used, and it is
    /// written to that category's description in every language with state "1". The success page is
    /// shown in every case.
    /// </summary>
    private void Order()
    {
        string categoryIds = Request.Form.Get("categoryids");
        string idStr = "";
        string[] categoryId;
        string sortValue;
        string[] sortOrder;
        IList<Language> listLanguage;
        CategoryDesc categoryDesc;
        if (!string.IsNullOrEmpty(categoryIds))
        {
            categoryId = categoryIds.Split(',');
            for (int i = 0; i < categoryId.Length; i++)
            {
                // idStr grows like ",3,5"; wrapping both sides in commas makes the match exact, so
                // for "3,5,3" the second 3 is skipped, and 13 is never taken for 3.
                if ((idStr + ",").IndexOf("," + categoryId[i] + ",") < 0)
                {
                    sortValue = Request.Form.Get("sortOrder[" + categoryId[i] + "]");
                    if (!string.IsNullOrEmpty(sortValue))
                    {
                        sortOrder = sortValue.Split(',');
                        listLanguage = LanguageManager.GetLanguageByState("1");

                        foreach (Language l in listLanguage)
                        {
                            categoryDesc = CategoryDescManager.GetCategoryDescByLanguageIdAndCategoryId(l.Id.ToString(),categoryId[i]);
                            // Convert.ToInt16 throws when the first sort value is non-numeric or
                            // outside Int16 range.
                            categoryDesc.OrderNumber = Convert.ToInt16(sortOrder[0]);
                            CategoryDescManager.ModifyCategoryDesc(categoryDesc);                            
                        }
                    }

                    idStr = idStr + "," + categoryId[i];
                }
            }
        }
        Response.Redirect("successful.aspx?success=排序成功!&backurl=category.aspx?action=list&action=return");
    }
}
