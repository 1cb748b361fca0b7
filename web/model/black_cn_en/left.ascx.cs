/*
 * On a first load only, gathers data for the left sidebar: the current column category's
 * description, the contact details, the category and column menus as strings, the top-level
 * category descriptions for the current language, and the brands. The column comes from
 * Columncategoryid when it is set and is otherwise looked up by Flag, so both properties must be
 * assigned before Page_Load runs to take effect. ColumnCategoryDesc and GetColumnList each repeat
 * that same choice on their own, and the menus do not depend on the description fetched first.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelneTro;
using Jaldenia_Models;
using System.Collections.Generic;

public partial class model_black_cn_en_left : BaseUserControl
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
    private string columncategoryid;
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

    /// <summary>
    /// 判断该语言版本是否为默认版本
    /// </summary>
    protected bool IsDefaultLanguage()
    {
        return this.language._Default;
    }
    private void GetBrandList()
    {
        Hashtable ht = GetProductBrandDesc();
        // A null or empty table leaves brand and branddesc null.
        if (ht != null && ht.Count > 0)
        {
            branddesc = (IList<ProductBrandDesc>)ht["brandDesc"];
            brand = (IList<ProductBrand>)ht["brand"];
        }
    }

    private void GetSearchList()
    {
        search = new List<CategoryDesc>();
        // Each category under parent id "0" gets one description lookup in the current language,
        // and those without a description are skipped, so search may end up empty but is never
        // null.
        IList<Category> categorys = CategoryManager.GetCategorysByParentId("0");
        foreach (Category item in categorys)
        {
            CategoryDesc category_desc = CategoryDescManager.GetCategoryDescByLanguageIdAndCategoryId(this.language.Id.ToString(), item.Id.ToString());
            if (category_desc != null)
            {
                search.Add(category_desc);
            }
        }
    }


    private void GetColumnList()
    {
        if (!string.IsNullOrEmpty(this.columncategoryid))
        {
            column_list = GetLeftChildColumnCategory(this.columncategoryid);
        }
        else
        {
            // An empty Flag skips the lookup and leaves column_list null, and a flag that matches
            // no column does the same.
            if (Flag != "")
            {
                ColumnCategory flag_col = ColumnCategoryManager.GetColumnCategoryByFlag(Flag);
                if (flag_col != null)
                {
                    column_list = GetLeftChildColumnCategory(flag_col.Id.ToString());
                }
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
            columnCategoryDesc = ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(columncategoryid, this.language.Id.ToString());
        }
        else
        {

            if (Flag != "")
            {
                ColumnCategory column = ColumnCategoryManager.GetColumnCategoryByFlag(Flag);

                if (column != null)
                {
                    columnCategoryDesc = ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(column.Id.ToString(), this.language.Id.ToString());
                }
            }
        }
    }
    private void linkMan()
    {
        Linkman = GetLinkMan();
        // A missing record is replaced by one with blank messenger fields so the markup can read
        // them directly; Phone and Email are not set here and are each checked before use below.
        if (Linkman == null)
        {
            Linkman = new Jaldenia_Models.LinkMan();
            Linkman.QQ = "";
            Linkman.MSN = "";
            Linkman.Skype = "";
            Linkman.WangWang = "";
            Linkman.Yahoo = "";
        }
        if (!string.IsNullOrEmpty(Linkman.Phone))
        {
            // Each comma becomes markup that ends the current list item and starts a new one, so
            // "111,222" yields two items; this relies on the surrounding markup supplying the
            // opening span and the final closing tags.
            Linkman.Phone = Linkman.Phone.Replace(",", "</span></li><li><p>&nbsp;</p><span>");
        }

        if (!string.IsNullOrEmpty(Linkman.Email))
        {
            Linkman.Email = Common.ToDBC(Linkman.Email);
        }
    }
    public string Flag
    {
        get
        {
            return _flag;
        }
        set
        {
            _flag = value;
        }
    }

    public string Columncategoryid
    {
        get { return columncategoryid; }
        set { columncategoryid = value; }
    }
}
