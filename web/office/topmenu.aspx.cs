/*
 * Builds the admin top navigation as HTML strings. Top-level column categories (parent id "0")
 * become li items in strMenu. For each of them, a drop-down ul with id "ddsubmenu{id}" is appended
 * to childMenu, and the top link's rel attribute points to it. Names come from the default
 * language, and categories without a description are skipped. Deeper levels are nested by
 * recursive GetChildMenu calls.
 */
using System;
using System.Configuration;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jaldenia_Models;
using PelneTro;

public partial class office_topmenu : System.Web.UI.Page
{

    /// <summary>
    /// count is the number of top-level categories returned, including any that are skipped later
    /// for lacking a description.
    /// </summary>
    public string count;
    public string strMenu;
    public string childMenu;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            strMenu = GetMenu();
        }
    }
    /// <summary>
    /// 获取栏目列表
    /// </summary>
    /// <returns></returns>
    protected string GetMenu()
    {
        int numbers = 1;
        string _strField = "";
        string dbtype = ConfigurationManager.AppSettings["dbtype"].ToString();
        string State = "";
        // The state filter text depends on the "dbtype" setting: "state=1" for mssql, "state=true"
        // for access, and empty for anything else.
        if (dbtype == "mssql")
        {
            State = "state=1";
        }
        else if (dbtype == "access")
        {
            State = "state=true";
        }
        IList<ColumnCategory> list = ColumnCategoryManager.GetColumnCategoryByParentId("0",State);
        count = list.Count.ToString();
        foreach (ColumnCategory columnCategory in list)
        {
            ColumnCategoryDesc columnCategoryDesc = ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(columnCategory.Id.ToString(), LanguageManager.GetDefaultLanguage());
            if (columnCategory != null && columnCategoryDesc != null)
            {
                string url = CheckUrl(columnCategory, columnCategoryDesc);
                // This child lookup uses the overload without State. Its only job is to decide
                // whether the item gets the nav_, rel and span id attributes.
                IList<ColumnCategory> clist = ColumnCategoryManager.GetColumnCategoryByParentId(columnCategory.Id.ToString());
                // For example, category 7 with children yields <li id="nav_7"><a href="url"
                // target="main-frame" rel="ddsubmenu7"><span id="7">Name</span></a></li>.
                _strField += "<li" + (clist != null && clist.Count > 0 ? " id=\"nav_" + columnCategory.Id.ToString() + "\"" : "") + "><a href=\"" + url + "\" target=\"main-frame\"" + (clist != null && clist.Count > 0 ? " rel=\"ddsubmenu" + columnCategory.Id.ToString() + "\"" : "") + "><span" + (clist != null && clist.Count > 0 ? " id=\"" + columnCategory.Id.ToString() + "\"" : "") + ">" + columnCategoryDesc.Name + "</span></a></li>";
                numbers = numbers + 1;
                childMenu += GetChildMenu(columnCategory.Id.ToString(), State, true);
            }
        }
        return _strField;
    }
    /// <summary>
    /// 检查链接
    /// </summary>
    /// <param name="_columnCategory"></param>
    /// <param name="_columnCategoryDesc"></param>
    /// <returns></returns>
    private static string CheckUrl(ColumnCategory _columnCategory, ColumnCategoryDesc _columnCategoryDesc)
    {
        string url = string.Empty;
        if (_columnCategoryDesc != null && _columnCategory != null)
        {
            // Category type 1 and the news1.html and download1.html flags get the category id
            // appended to ManageLink; all others use ManageLink as it is. If either argument is
            // null, the result is an empty string.
            if (_columnCategory.CateType.ToString() == "1" || _columnCategory.Flag == "news1.html" || _columnCategory.Flag == "download1.html")
            {
                url = _columnCategory.ManageLink + _columnCategoryDesc.ColumnCategoryId;
            }
            else
            {
                url = _columnCategory.ManageLink;
            }
        }
        return url;
    }
    string GetChildMenu(string Columnid, string State, bool Isfirst)
    {
        string _strField = "";
        IList<ColumnCategory> listCategory =
            ColumnCategoryManager.GetColumnCategoryByParentId(Columnid, State);
        // Returns "" when there are no children, so leaf categories add nothing. Only the first
        // level gets the id and class that rel links to; deeper levels get a plain ul inside their
        // parent li.
        if (listCategory.Count > 0)
        {
            if (Isfirst)
            {
                _strField += "<ul id=\"ddsubmenu" + Columnid + "\" class=\"ddsubmenustyle\">";
            }
            else
            {
                _strField += "<ul>";
            }
            foreach (ColumnCategory columnCategory in listCategory)
            {
                ColumnCategoryDesc columnCategoryDesc = ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(columnCategory.Id.ToString(), LanguageManager.GetDefaultLanguage());
                if (columnCategoryDesc != null && columnCategory != null)
                {
                    string url = CheckUrl(columnCategory, columnCategoryDesc);
                    _strField += "<li><a href='" + url + "' target=\"main-frame\">" + columnCategoryDesc.Name + "</a>";
                    _strField += GetChildMenu(columnCategory.Id.ToString(), State, false);
                    _strField += "</li>";
                }
            }
            _strField += "</ul>";
        }
        return _strField;
    }
}
