/*
 * Builds the back-office frame. On every load it renders the top menu from root column categories
 * plus nested drop-down lists for their children, and fills the company name and a Chinese date
 * line. On a first GET, action=loginout expires the login cookies and action=cache sends no-cache
 * headers; each then redirects, which ends the request before the menu is built. GetMenu returns
 * the top items into strMenu and appends each item's child lists to childMenu, and the two are
 * tied together through matching ddsubmenu ids.
 */
using System;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using PelneTro;
using Jaldenia_Models;

public class office_main : System.Web.UI.Page
{
    /// <summary>
    /// Static fields are shared by every request in the application, so each page load overwrites
    /// companyname and time_now for all of them.
    /// </summary>
    protected static string skin = "";
    public string count;
    public string strMenu;
    public string childMenu;
    protected static string companyname;
    protected static string time_now;



    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //退出系统
            if (Request["action"] != null && Request["action"] == "loginout")
            {
                LoginOut();
            }

            //清楚缓存
            if (Request["action"] != null && Request["action"] == "cache")
            {
                DumpCache();
            }
        }
        //取出当前站点语言所对应栏目的菜单
        strMenu = GetMenu();
        Config config=ConfigManager.GetConfig();
        companyname = WebConfig.config.CompanyName;
        Time();
    }
    /// <summary>
    /// 清楚系统缓存
    /// </summary>
    private void DumpCache()
    {
        Response.Buffer = true;
        Response.ExpiresAbsolute = DateTime.Now.AddSeconds(-1);
        Response.Expires = 0;
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "No-Cache");

        Response.Redirect("successful.aspx?success=清除缓存成功!&backurl=backindex.aspx&action=return");
    }
    /// <summary>
    /// 退出系统
    /// </summary>
    private void LoginOut()
    {
        if (Request.Cookies["use_id"] != null)
        {
            // A cookie is removed by sending it again with an expiry a day in the past. Each
            // cookie is touched only when the browser sent it.
            Response.Cookies["use_id"].Expires = DateTime.Now.AddDays(-1);
        }
        if (Request.Cookies["username"] != null)
        {
            Response.Cookies["username"].Expires = DateTime.Now.AddDays(-1);
        }
        Response.Redirect("index.aspx");
    }
    /// <summary>
    /// 取得菜单JS代码
    /// </summary>
    protected string GetMenu()
    {

        string menu = "";
        // The dbtype setting must be present, because ToString is called on it. mssql filters
        // states on 1 and access on true; any other value passes an empty filter.
        string dataBase = System.Configuration.ConfigurationManager.AppSettings["dbtype"].ToString();
        string state = "";
        if (dataBase == "mssql")
        {
            state = "state=1";
        }
        else if (dataBase == "access")
        {
            state = "state=true";
        }
        IList<ColumnCategory> listColumn = ColumnCategoryManager.GetColumnCategoryByParentId("0", state);
        // count is the number of root columns returned, including any that are later skipped for
        // lacking a default-language description.
        count = listColumn.Count.ToString();
        foreach (ColumnCategory columnCategory in listColumn)
        {
            ColumnCategoryDesc columnDescObj = ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(columnCategory.Id.ToString(), LanguageManager.GetDefaultLanguage());

            if (columnCategory != null && columnDescObj != null)
            {
                //管理界面处理
                string menu_url = CheckUrl(columnCategory, columnDescObj);

                //检测是否存在子菜单
                IList<ColumnCategory> parentColumnCategoryList = ColumnCategoryManager.GetColumnCategoryByParentId(columnCategory.Id.ToString());
                //连接

                menu += "<li";
                // Children are looked up here without the state filter. When any exist, the item
                // gets three ids that the drop-down list refers to: column 7 yields li id nav_7,
                // rel ddsubmenu7 on the link and span id 7.
                if ((parentColumnCategoryList != null) && parentColumnCategoryList.Count > 0)
                {
                    menu += " id=\"nav_" + columnCategory.Id.ToString() + "\"";
                }
                menu += "><a href=\"" + menu_url + "\" target=\"main-frame\"";
                if ((parentColumnCategoryList != null) && parentColumnCategoryList.Count > 0)
                {
                    menu += " rel=\"ddsubmenu" + columnCategory.Id.ToString() + "\"";
                }
                menu += "><span";
                if ((parentColumnCategoryList != null) && parentColumnCategoryList.Count > 0)
                {
                    menu += " id=\"" + columnCategory.Id.ToString() + "\"";
                }
                menu += ">" + columnDescObj.Name + "</span></a></li>";

                //输出子菜单
                childMenu += GetChildMenu(columnCategory.Id.ToString(), state, true);
            }
        }
        return menu;
    }



    private static string CheckUrl(ColumnCategory columnCategory, ColumnCategoryDesc columnCategoryDesc)
    {
        string url = "";
        if (columnCategoryDesc != null && columnCategory != null)
        {
            // Columns of CateType 1 and the two named list pages get the description's column id
            // appended to the manage link; a link ending in id= and column 12 gives id=12. Other
            // columns use the link unchanged, and a null argument yields an empty URL.
            if (columnCategory.CateType.ToString() == "1" || columnCategory.Flag == "news1.html" || columnCategory.Flag == "download1.html")//新闻、下载的列表有两个或两个以上要加参数
            {
                url = columnCategory.ManageLink + "" + columnCategoryDesc.ColumnCategoryId;
            }
            else
            {
                url = columnCategory.ManageLink;
            }
        }
        return url;
    }
    /// <summary>
    /// 装载时间
    /// </summary>
    private void Time()
    {
        string day;
        // DayOfWeek.ToString gives the enum's English name whatever the culture, and the chain
        // maps that name to the Chinese weekday. The result is the date as a four-digit year and
        // two-digit month and day, each followed by its character, then the weekday.
        day = System.DateTime.Now.DayOfWeek.ToString();
        if (day == "Monday")
        {
            day = "星期一";
        }
        else if (day == "Tuesday")
        {
            day = "星期二";
        }
        else if (day == "Wednesday")
        {
            day = "星期三";
        }
        else if (day == "Thursday")
        {
            day = "星期四";
        }
        else if (day == "Friday")
        {
            day = "星期五";
        }
        else if (day == "Saturday")
        {
            day = "星期六";
        }
        else if (day == "Sunday")
        {
            day = "星期日";
        }
        time_now = System.DateTime.Now.Date.ToString("yyyy年MM月dd日") + day;
    }

    /// <summary>
    /// 取带子菜单的栏目
    /// </summary>
    /// <param name="columnId"></param>
    /// <param name="state"></param>
    /// <param name="isFirst"></param>
    /// <returns></returns>
    private string GetChildMenu(string columnId, string state, bool isFirst)
    {
        string html = "";
        //得到父节点下的子节点
        IList<ColumnCategory> listColumn = ColumnCategoryManager.GetColumnCategoryByParentId(columnId, state);
        // With no children an empty string is returned, so no empty list is written. The top level
        // gets id ddsubmenu plus the parent id and class ddsubmenustyle, matching the rel set in
        // GetMenu. Deeper levels are reached by recursion with isFirst false and get a plain ul
        // nested inside their parent li.
        if (listColumn.Count > 0)
        {
            if (isFirst)
            {
                html += "<ul id=\"ddsubmenu" + columnId + "\" class=\"ddsubmenustyle\">";
            }
            else
            {
                html += "<ul>";
            }
            foreach (ColumnCategory columnCategory in listColumn)
            {
                ColumnCategoryDesc columnDescObj = ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(columnCategory.Id.ToString(), LanguageManager.GetDefaultLanguage());

                if (columnCategory != null && columnDescObj != null)
                {
                    //管理界面处理
                    string menu_url = CheckUrl(columnCategory, columnDescObj);

                    //连接
                    html += "<li><a href='" + menu_url + "' target=\"main-frame\">" + columnDescObj.Name + "</a>";
                    html += GetChildMenu(columnCategory.Id.ToString(), state, false);
                    html += "</li>";
                }
            }
            html += "</ul>";
        }
        return html;
    }

}
