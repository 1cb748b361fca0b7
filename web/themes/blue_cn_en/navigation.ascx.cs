/*
 * Builds the navigation menu from Columncategoryid, or failing that from the column found by Flag.
 * With neither set, it yields an empty string.
 */
using System;

using System.Web;
using System.Web.Caching;
using System.Web.Security;

using PelneTro;
using Jaldenia_Models;

public partial class themes_blue_cn_en_navigation : BaseUserControl
{
    private string _flag;
    private string columncategoryid;

    public string ColumnCategorys
    {
        get
        {

             if (!string.IsNullOrEmpty(columncategoryid))
            {
                return GetColumnCategory(columncategoryid);
            }
            else if (!string.IsNullOrEmpty(_flag))
            {
                ColumnCategory cate = ColumnCategoryManager.GetColumnCategoryByFlag(_flag);
                // An unknown flag finds no column and falls through to the empty result.
                if (cate != null) return GetColumnCategory(cate.Id.ToString());
            }
        
            return "";

        }
    }



    protected void Page_Load(object sender, EventArgs e)
    {
        if(!IsPostBack)
        {

        }
    }

    public string Flag
    {
        get { return this._flag; }
        set { this._flag = value; }
    }

    public string Columncategoryid
    {
        get { return this.columncategoryid; }
        set { this.columncategoryid = value; }
    }
}
