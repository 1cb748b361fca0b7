/*
 * Lists, for each content kind, the records that have no SEO data, so the page can link to them.
 * This runs only on the first load by a logged-in user with action=start. Each query fills one
 * shared id list, and Add summarises that list into results and then empties it, so every query
 * must be followed by its own Add.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Jaldenia_Models;
using PelneTro;

/// <summary>
/// 一键优化（backindex.aspx 的 onekey_optimize.aspx?action=start）：查出没有填写 SEO 信息的记录，
/// 交给各列表页的 action=onekey&amp;id= 显示
/// </summary>
public partial class office_onekey_optimize : System.Web.UI.Page
{
    /// <summary>
    /// 每项：名称、未优化条数、列表链接
    /// </summary>
    public List<string[]> results = new List<string[]>();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // A visitor who is not logged in gets a script redirect and nothing is queried.
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Write("<script>window.location='index.aspx'</script>");
                return;
            }
            if (Request["action"] == "start")
            {
                List<string> ids = new List<string>();
                // A null result from the manager counts as an empty list, giving a count of 0.
                foreach (ProductDesc d in ProductDescManager.GetProductDescWithoutSeo() ?? new List<ProductDesc>()) ids.Add(d.ProductId.ToString());
                Add("产品", ids, "product.aspx?action=onekey&id=");
                foreach (CategoryDesc d in CategoryDescManager.GetCategoryDescWithoutSeo() ?? new List<CategoryDesc>()) ids.Add(d.CategoryId.ToString());
                Add("产品分类", ids, "category.aspx?action=onekey&id=");
                foreach (ColumnCategoryDesc d in ColumnCategoryDescManager.GetColumnCategoryDescWithoutSeo() ?? new List<ColumnCategoryDesc>()) ids.Add(d.ColumnCategoryId.ToString());
                Add("栏目", ids, "channel_category.aspx?action=onekey&id=");
                foreach (ColumnCategoryInfDesc d in ColumnCategoryInfDescManager.GetColumnCategoryInfDescWithoutSeo() ?? new List<ColumnCategoryInfDesc>()) ids.Add(d.ColumnCategoryInfId.ToString());
                Add("栏目内容", ids, "cloumn_news.aspx?action=onekey&id=");
                foreach (CompanyDesc d in CompanyDescManager.GetCompanyDescWithoutSeo() ?? new List<CompanyDesc>()) ids.Add(d.CompanyId.ToString());
                Add("公司信息", ids, "company.aspx");
            }
        }
    }

    private void Add(string name, List<string> ids, string url)
    {
        // Ids 3 and 7 give product.aspx?action=onekey&id=3,7. The company.aspx url is kept as it
        // is, and a kind with no ids gets an empty link.
        results.Add(new string[] { name, ids.Count.ToString(), ids.Count == 0 ? "" : url.EndsWith("=") ? url + string.Join(",", ids.ToArray()) : url });
        // Without clearing, each kind's count would include the ids of all the kinds before it.
        ids.Clear();
    }
}
