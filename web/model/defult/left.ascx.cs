/*
 * Builds the data for a sidebar on the first load: contact details, category markup, top-level
 * category descriptions in the current language, and the child list and description of a column
 * category, plus brands and tags. The column category comes from Columncategoryid when it is set,
 * and otherwise from Flag looked up through ColumnCategoryManager. Both properties are read inside
 * Page_Load, so they must be set before it runs.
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
using PelneTro;
using Jaldenia_Models;


public partial class model_defult_left : BaseUserControl
{
    protected string baseurl;
    protected IList<ProductBrand> brand;
    protected IList<ProductBrandDesc> branddesc;
    protected IList<TagList> tag_list;
    protected IList<CategoryDesc> search;
    protected string column_list;
    protected string category_list;
    protected ColumnCategoryDesc columnCategoryDesc;
    protected LinkMan Linkman;
    /// <summary>
    /// Backing fields for the public Flag and Columncategoryid properties. Their values decide
    /// which column category the sidebar shows.
    /// </summary>
    private string _flag;
    private string columncategoryid;


    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.baseurl = Baseurl;
            ColumnCategoryDesc();
            linkMan();
            GetCategorylist();
            GetSearchList();
            GetColumnList();
            GetBrandList();
            GetTagList();
        }
    }

    protected bool IsDefaultLanguage()
    {
        return this.language._Default;
    }

  
    private void GetBrandList()
    {
        Hashtable brandTable = GetProductBrandDesc();
        // When the table is null or empty, brand and branddesc stay null, so any reader of them
        // must allow for that.
        if (brandTable != null && brandTable.Count > 0)
        {
            branddesc = (IList<ProductBrandDesc>)brandTable["brandDesc"];
            brand = (IList<ProductBrand>)brandTable["brand"];
        }
    }

    private void GetTagList()
    {
        tag_list = GetAllTagList();
    }
      
    private void GetSearchList()
    {
        // Each category with parent id "0" adds its description in the current language.
        // Categories with no description in that language are skipped, so search can be shorter
        // than clist or empty.
        search = new List<CategoryDesc>();
        IList<Category> clist = CategoryManager.GetCategorysByParentId("0");
        foreach (Category category in clist)
        {
            CategoryDesc categoryDesc = CategoryDescManager.GetCategoryDescByLanguageIdAndCategoryId(this.language.Id.ToString(), category.Id.ToString());
            if (null != categoryDesc)
                search.Add(categoryDesc);
           }
       }
  
    private void GetColumnList()
    {
        // Columncategoryid wins over Flag. If neither gives a category, column_list stays null.
        if (!string.IsNullOrEmpty(columncategoryid))
        {
            column_list = GetLeftChildColumnCategory(columncategoryid);
        }
        else if (Flag != "")
        {
            ColumnCategory columnCategory = ColumnCategoryManager.GetColumnCategoryByFlag(Flag);
            if (null != columnCategory)
            {
                column_list = GetLeftChildColumnCategory(columnCategory.Id.ToString());
            }
        }
    }

    private void GetCategorylist()
    {
        category_list = GetFatherCategory();
    }

    /// <summary>
    /// Resolves the column category the same way GetColumnList does, by id first and then by flag,
    /// and keeps its description in the current language. The flag lookup therefore runs twice per
    /// load. If nothing resolves, columnCategoryDesc stays null.
    /// </summary>
    private void ColumnCategoryDesc()
    {
        if (!string.IsNullOrEmpty(columncategoryid))
        {
            columnCategoryDesc = ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(columncategoryid, this.language.Id.ToString());
        }
        else if (Flag != "")
        {
            ColumnCategory columnCategory = ColumnCategoryManager.GetColumnCategoryByFlag(Flag);
            if (null != columnCategory)
            {
                columnCategoryDesc = ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(columnCategory.Id.ToString(), this.language.Id.ToString());
            }
        }
    }

    /// <summary>
    /// Loads the contact, or a blank one with empty messenger fields, then rewrites Phone and Email
    /// in place for display.
    /// </summary>
    private void linkMan()
    {
        this.Linkman = GetLinkMan();
        if (null == this.Linkman)
        {
            this.Linkman = new LinkMan();
            this.Linkman.QQ = "";
            this.Linkman.MSN = "";
            this.Linkman.Skype = "";
            this.Linkman.WangWang = "";
            this.Linkman.Yahoo = "";
        }
        if (!string.IsNullOrEmpty(this.Linkman.Phone))
        {
            // Each comma becomes closing and opening HTML tags, so "111,222" turns into
            // "111</span></li><li><p>&nbsp;</p><span>222". Phone then holds HTML rather than a
            // plain number.
            this.Linkman.Phone = this.Linkman.Phone.Replace(",", "</span></li><li><p>&nbsp;</p><span>");
        }
        if (!string.IsNullOrEmpty(this.Linkman.Email))
        {
            this.Linkman.Email = Common.ToDBC(this.Linkman.Email);
        }
    }

    public string Flag
    {
        get { return _flag; }
        set { _flag = value; }
    }
    public string Columncategoryid
    {
        get { return columncategoryid; }
        set { columncategoryid = value; }
    }
}
