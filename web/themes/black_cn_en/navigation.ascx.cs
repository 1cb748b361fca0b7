/*
 * Builds the navigation menu on demand: reading ColumnCategorys returns the menu string for the
 * column set through Columncategoryid, or else for the column found by Flag, and an empty string
 * when neither is set. Page_Load does nothing, so every read of the property repeats the lookups.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelneTro;
using Jaldenia_Models;

public partial class themes_black_cn_en_navigation : BaseUserControl
{
    private string _flag;
    private string columncategoryid;
    protected void Page_Load(object sender, EventArgs e)
    {
    }

    public string ColumnCategorys
    {
        get
        {
            if (!string.IsNullOrEmpty(columncategoryid))
            {
                return GetColumnCategory(columncategoryid);
            }
            else
            {
                // Here a null Flag and an empty Flag both skip the lookup, unlike the check in the
                // left control.
                if (!string.IsNullOrEmpty(_flag))
                {
                    ColumnCategory column = ColumnCategoryManager.GetColumnCategoryByFlag(_flag);
                   // An unknown flag finds no column: the menu is empty, as with neither set.
                   if (column != null) return GetColumnCategory(column.Id.ToString());
                }
                return "";
            }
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
