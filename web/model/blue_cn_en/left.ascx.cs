/*
 * On the first request only, fills the protected fields the left-column markup reads: section
 * description and child column list, contact record, category list, search categories and brand
 * lists. The hosting page must set Columncategoryid or Flag before Page_Load. Both section lookups
 * use the id when it is non-empty and otherwise find the section by Flag. Phone and email on the
 * contact record are reformatted for display, and on a postback none of these fields are filled.
 */
using System.Collections;
using System.Collections.Generic;
using System;

using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Net.Mail;

using PelneTro;
using Jaldenia_Models;

public partial class model_blue_cn_en_left : BaseUserControl
{
    protected string baseurl;

    protected IList<ProductBrand> brand;
    protected IList<ProductBrandDesc> branddesc;

    protected IList<CategoryDesc> search;

    protected string column_list;
    protected string category_list;

    protected ColumnCategoryDesc columnCategoryDesc;

    protected LinkMan Linkman;

    private string _flag;
    public string Flag
    {
        get { return this._flag; }
        set { this._flag = value; }
    }

    private string columncategoryid;
    public string Columncategoryid
    {
        get { return this.columncategoryid; }
        set { this.columncategoryid = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            baseurl = Baseurl;

            ColumnCategoryDesc();

            linkMan();

            GetCategorylist();
            GetSearchList();
            GetColumnList();

            GetBrandList();
        }
    }

    private void GetBrandList()
    {
        Hashtable ht = GetProductBrandDesc();

        // A null or empty table leaves brand and branddesc null.
        if (ht != null && ht.Count > 0)
        {
            branddesc = (IList<ProductBrandDesc>)(ht["brandDesc"]);
            brand = (IList<ProductBrand>)(ht["brand"]);
        }
    }
    protected bool IsDefaultLanguage()
    {
        return language._Default;
    }
    private void GetSearchList()
    {
        search = new List<CategoryDesc>();

        // Parent id "0" selects top-level categories; those without a description in the current
        // language are skipped.
        IList<Category> cates = CategoryManager.GetCategorysByParentId("0");

        foreach (Category cate in cates)
        {

            CategoryDesc cateDesc = CategoryDescManager.GetCategoryDescByLanguageIdAndCategoryId(language.Id.ToString(), cate.Id.ToString());

            if (cateDesc != null)
            {
                search.Add(cateDesc);
            }

        }
    }


    private void GetColumnList()
    {
        // A non-empty Columncategoryid wins, and Flag is consulted only otherwise.
        if (!string.IsNullOrEmpty(columncategoryid))
        {
            column_list = GetLeftChildColumnCategory(columncategoryid);
        }
        else if (Flag != "")
        {
            // A null Flag also reaches here, since only the empty string fails the test; an
            // unknown flag leaves column_list null.
            ColumnCategory columncate = ColumnCategoryManager.GetColumnCategoryByFlag(Flag);

            if (columncate != null)
            {
                column_list = GetLeftChildColumnCategory(columncate.Id.ToString());
            }
        }
    }

    private void GetCategorylist()
    {
        category_list = GetFatherCategory();
    }

    private void ColumnCategoryDesc()
    {
        if (!string.IsNullOrEmpty(columncategoryid))
        {
            columnCategoryDesc = ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(columncategoryid, language.Id.ToString());
        }
        else if (Flag != "")
        {
            // Same fallback as in GetColumnList: a null Flag is looked up, an empty one is not.
            ColumnCategory columnCategory = ColumnCategoryManager.GetColumnCategoryByFlag(Flag);

            if (columnCategory != null)
            {
                columnCategoryDesc = ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(columnCategory.Id.ToString(), language.Id.ToString());
            }
        }
    }

    private void linkMan()
    {
        Linkman = GetLinkMan();

        // Without a stored contact, a fresh record with empty messenger fields is used so the
        // markup can still read them.
        if (Linkman == null)
        {
            Linkman = new LinkMan();
            Linkman.QQ = "";
            Linkman.MSN = "";
            Linkman.Skype = "";
            Linkman.WangWang = "";
            Linkman.Yahoo = "";
        }

        if (!string.IsNullOrEmpty(Linkman.Phone))
        {
            // Each comma closes one list item and opens the next, so "111,222" becomes two items
            // and Phone then holds HTML.
            Linkman.Phone = Linkman.Phone.Replace(",", "</span></li><li><p>&nbsp;</p><span>");
        }

        //格式化邮件地址中全角数字为半角
        if (!string.IsNullOrEmpty(Linkman.Email))
        {
            Linkman.Email = Common.ToDBC(Linkman.Email);
        }
    }
}
