/*
 * Page_Load does no work here. ColumnCategorys builds its markup again on every read, from
 * Columncategoryid if set, else from the column category found by Flag.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using PelneTro;
using Jaldenia_Models;


public partial class themes_default_navigation : BaseUserControl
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
            // An empty string is returned when neither property is set or no category matches the
            // flag, so the getter never yields null.
            if (!string.IsNullOrEmpty(columncategoryid))
            {
                return GetColumnCategory(columncategoryid);
            }
            else if (!string.IsNullOrEmpty(_flag))
            {
                ColumnCategory columnCategory = ColumnCategoryManager.GetColumnCategoryByFlag(_flag);
                if (null == columnCategory)
                    return "";
                return GetColumnCategory(columnCategory.Id.ToString());
            }
            else return "";
        }
    }

    public string Flag
    {
        get{ return _flag;}
        set { _flag = value; }
    }
    public string Columncategoryid
    {
        get { return columncategoryid; }
        set { columncategoryid = value; }
    }
}
