/*
 * Serves the admin list of column items for one column and all columns beneath it. On the first
 * request it requires a login cookie, reads paging settings from the query string into ViewState,
 * counts the items in that column tree to set the pager links, and reads a folder name from an XML
 * settings file. It then dispatches on the "action" parameter to single delete, bulk delete or
 * reordering, and each of these ends with a redirect to a success or error page. Search fills
 * column_ids, which GetColumnCategoryList reads, so Search must run before any call to
 * GetColumnCategoryList.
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
using System.Xml;
using Jaldenia_Models;
using PelneTro;

public class office_cloumn_news : System.Web.UI.Page
{
    protected HyperLink pagefirst;
    protected HyperLink pageback;
    protected HyperLink pagenext;
    protected HyperLink pagelast;
    protected HyperLink pagefirst_2;
    protected HyperLink pageback_2;
    protected HyperLink pagenext_2;
    protected HyperLink pagelast_2;
    /// <summary>
    /// Languages whose state is "1", loaded once per request in Loading.
    /// </summary>
    public IList<Jaldenia_Models.Language> listLanguage;
    /// <summary>
    /// Comma-separated id list built by Search and used by GetColumnCategoryList; it stays null
    /// until Search runs.
    /// </summary>
    public string column_ids;
    public string column_id;
    /// <summary>
    /// Folder name read from custom_folder.xml, with a trailing slash added when it is not empty.
    /// </summary>
    public string newsfolder;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            // The script sends the browser to the login page; returning here skips loading and
            // every action, but the rest of the page life cycle still runs.
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Write("<script>window.location='index.aspx'</script>");
                return;
            }
            // Loading runs before any action, so column_id is already set when Delete and
            // DeleteAll build their redirect URLs.
            Loading();
            if (Request["action"] != null)
            {
                
                if (Request["action"] == "del")
                {
                    // Single and bulk delete both need the "content_del" power.
                    if (!Common.CheckPower(Request.Cookies["use_id"], "content_del"))
                    {
                        Response.Redirect("error.aspx?err=对不起，您没有操作权限！");
                        return;
                    }
                    this.Delete();
                }
                else if (Request["action"] == "del_list")
                {
                    if (!Common.CheckPower(Request.Cookies["use_id"], "content_del"))
                    {
                        Response.Redirect("error.aspx?err=对不起，您没有操作权限！");
                        return;
                    }
                    this.DeleteAll();
                }
                else if (Request["action"] == "order")
                {
                    //排序
                    Order();
                }
            }
        }
    }
    private void Loading()
    {
        // The field is kept for later use; the local copy on the next lines drives the id list.
        this.column_id = (Request["id"] != null) ? Request["id"] : "0";
        listLanguage = PelneTro.LanguageManager.GetLanguageByState("1");
        string column_id = (Request["id"] != null) ? Request["id"] : "0";
        // Page number and page size are stored as raw query strings (defaults "1" and "20"); the
        // properties below convert them.
        this.ViewState["CurrentPage"] = (Request["page"] != null) ? Request["page"] : "1";
        this.ViewState["RowPage"] = (Request["pagenum"] != null) ? Request["pagenum"] : "20";
        // If column 5 has children 6 (which has child 7) and 8, GetColumnIds returns "6,7,8,", and
        // ids becomes "5,6,7,8". A column with no children gives "5,", which the second trim
        // reduces to "5".
        string ids = GetColumnIds(column_id);//获得下级栏目ID
        ids = column_id + "," + ids.TrimEnd(new char[] { ',' });
        ids = ids.TrimEnd(new char[] { ',' });
        IList<Jaldenia_Models.ColumnCategoryInf> list = PelneTro.ColumnCategoryInfManager.GetColumnInf(ids);
        // Count is the number of items in the whole column tree, and CountPage is derived from it.
        this.ViewState["Count"] = (list != null) ? list.Count : 0;
        SetPageBtn();
        string backpath = System.Configuration.ConfigurationManager.AppSettings["backpath"];
        XmlDocument doc = new XmlDocument();
        // The XML file sits in the folder named by the "backpath" app setting under the site root.
        doc.Load(Server.MapPath("~") + "\\" + backpath + "\\custom_folder.xml");
        string xpath = "/folder/item[@name='?']";
        if (doc != null)
        {
            // Takes the value of the second attribute, by position, of the item whose name is
            // "columncategoryinf".
            newsfolder = doc.SelectSingleNode(xpath.Replace("?", "columncategoryinf")).Attributes[1].Value;
        }
        newsfolder = (newsfolder == "") ? "" : newsfolder + "/";
    }
    public Jaldenia_Models.ColumnCategoryDesc GetColumnCategoryDesc(string languageId, string columnId)
    {
        return PelneTro.ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(columnId, languageId);
    }
    /// <summary>
    /// The "search" and "onekey" actions page through GetSearch; every other action pages through
    /// GetColumnInf. Both use the page and size from ViewState.
    /// </summary>
    public IList<Jaldenia_Models.ColumnCategoryInf> GetColumnCategoryList()
    {
        string action = (Request["action"] != null) ? Request["action"] : "";
        if (action != "search" && action != "onekey")
        {
            return PelneTro.ColumnCategoryInfManager.GetColumnInf(column_ids, CurrentPage, RowPage);
        }
        else
        {
            return PelneTro.ColumnCategoryInfManager.GetSearch(column_ids, CurrentPage, RowPage);
        }
    }
    /// <summary>
    /// Chooses column_ids by action. For "search", it holds the ids of items whose default-language
    /// description matches the text, and each one is fetched again so only items that still exist
    /// are kept. For "onekey", it holds the raw "id" parameter. Otherwise it holds the column and
    /// all of its descendants, built the same way as in Loading.
    /// </summary>
    public void Search()
    {
        string ids = "";
        string languageId = PelneTro.LanguageManager.GetDefaultLanguage();
        string action = (Request["action"] != null) ? Request["action"] : "";
        if (action == "search")
        {
            string txt = (Request["searchtxt"] != null) ? Server.UrlDecode(Request["searchtxt"]) : "";
            IList<Jaldenia_Models.ColumnCategoryInfDesc> list = PelneTro.ColumnCategoryInfDescManager.GetColumnCategoryInfDescBySearch(txt, languageId);
            if (list != null && list.Count > 0)
            {
                foreach (Jaldenia_Models.ColumnCategoryInfDesc infDesc in list)
                {
                    Jaldenia_Models.ColumnCategoryInf inf = PelneTro.ColumnCategoryInfManager.GetColumnCategoryInfByID(infDesc.ColumnCategoryInfId.ToString());
                    if (inf != null)
                    {
                        ids += inf.Id.ToString() + ",";
                    }
                }
            }
        }
        else if (action == "onekey")
        {
            ids = (Request["id"] != null) ? Request["id"] : "0";
        }
        else
        {
            string columnId = (Request["id"] != null) ? Request["id"] : "0";
            ids = GetColumnIds(columnId);

            ids = columnId + "," + ids.TrimEnd(new char[] { ',' });
        }
        // A search with no matches leaves column_ids as an empty string.
        ids = ids.TrimEnd(new char[] { ',' });
        column_ids = ids;
    }

    /// <summary>
    /// Walks the tree depth-first and writes each child id with a trailing comma, followed by that
    /// child's own subtree. It makes one query per column visited and returns "" for a leaf.
    /// </summary>
    private string GetColumnIds(string pid)
    {
        string ids = "";
        IList<Jaldenia_Models.ColumnCategory> columnCategoryList = PelneTro.ColumnCategoryManager.GetColumnCategoryByParentId(pid);
        if (columnCategoryList != null && columnCategoryList.Count > 0)
        {
            foreach (Jaldenia_Models.ColumnCategory columnCategory in columnCategoryList)
            {
                ids = ids + columnCategory.Id.ToString() + ",";
                ids += GetColumnIds(columnCategory.Id.ToString());
            }
        }
        return ids;
    }
    /// <summary>
    /// ViewState holds either the query string or an assigned int; both are read back through Int16
    /// conversion, and the default is 1 when nothing is stored.
    /// </summary>
    public int CurrentPage
    {
        get
        {
            if (this.ViewState["CurrentPage"] != null)
            {
                return Convert.ToInt16(this.ViewState["CurrentPage"]);
            }
            else
            {
                return 1;
            }
        }
        set { this.ViewState["CurrentPage"] = value; }
    }
    public int RowPage
    {
        get
        {
            if (this.ViewState["RowPage"] != null)
            {
                return Convert.ToInt16(this.ViewState["RowPage"]);
            }
            else
            {
                return 20;
            }

        }
        set { this.ViewState["RowPage"] = value; }
    }
    public int Count
    {
        get
        {
            if (this.ViewState["Count"] != null)
            {
                return Convert.ToInt16(this.ViewState["Count"]);
            }
            else
            {
                return 0;
            }
        }
        set { this.ViewState["Count"] = value; }
    }
    /// <summary>
    /// Rounds up: Count 45 with RowPage 20 gives 2 + 1 = 3 pages, Count 40 gives 2, and Count 0
    /// gives 0.
    /// </summary>
    public int CountPage
    {
        get
        {
            if (Count % RowPage == 0)
            {
                return Count / RowPage;
            }
            else
            {
                return Count / RowPage + 1;
            }
        }
    }
    /// <summary>
    /// Reads the posted "column_id" list and loops over only its first half: for "a,b,c,d", only a
    /// and b are handled. For each id, the text before the first comma of its non-empty
    /// "sort_order[id]" field becomes the order number of that item's description in every active
    /// language.
    /// </summary>
    private void Order()
    {
        string id = Request.Form.Get("column_id");
        IList<Jaldenia_Models.Language> listLanguage = PelneTro.LanguageManager.GetLanguageByState("1");
        if (!string.IsNullOrEmpty(id))
        {
            string[] ids = id.Split(new char[] { ',' });
            for (int i = 0; i < ids.Length / 2; i++)
            {
                string order = Request.Form.Get("sort_order[" + ids[i] + "]");
                if (order != "")
                {
                    foreach (Jaldenia_Models.Language language in listLanguage)
                    {
                        Jaldenia_Models.ColumnCategoryInfDesc columnCategoryInfDesc = PelneTro.ColumnCategoryInfDescManager.GetColumnCategoryInfDescByLanguageIdAndInfId(language.Id.ToString(), ids[i]);
                        columnCategoryInfDesc.OrderNumber = Convert.ToInt16(order.Split(new char[] { ',' })[0]);
                        PelneTro.ColumnCategoryInfDescManager.ModifyColumnCategoryInfDesc(columnCategoryInfDesc);
                    }
                }
            }
            Response.Redirect("successful.aspx?success=排序成功!&backurl=" + GetBackUrl() + "&action=return");
        }
        else
        {
            Response.Redirect("error.aspx?err=排序失败!");
        }
    }
    /// <summary>
    /// Disables all eight pager links and then enables them by position. With 3 pages, page 1
    /// enables next and last, page 2 enables all four, and page 3 enables first and back. With a
    /// single page, none are enabled.
    /// </summary>
    public void SetPageBtn()
    {
        pagefirst.Enabled = false;
        pagefirst_2.Enabled = false;
        pageback.Enabled = false;
        pageback_2.Enabled = false;
        pagenext.Enabled = false;
        pagenext_2.Enabled = false;
        pagelast.Enabled = false;
        pagelast_2.Enabled = false;
        //当前页为1的时候判断
        if (CurrentPage == 1 && CurrentPage < CountPage)
        {
            pagenext.Enabled = true;
            pagenext_2.Enabled = true;
            pagelast.Enabled = true;
            pagelast_2.Enabled = true;
        }
        //当前页不是1也不是最大页的时候
        if (CurrentPage > 1 && CurrentPage < CountPage)
        {
            pagefirst.Enabled = true;
            pagefirst_2.Enabled = true;
            pageback.Enabled = true;
            pageback_2.Enabled = true;
            pagenext.Enabled = true;
            pagenext_2.Enabled = true;
            pagelast.Enabled = true;
            pagelast_2.Enabled = true;
        }
        //当前页为最大页时候的判断
        if (CurrentPage == CountPage && CurrentPage > 1)
        {
            pagefirst.Enabled = true;
            pagefirst_2.Enabled = true;
            pageback.Enabled = true;
            pageback_2.Enabled = true;
        }

        //开启搜索之后没有分页功能
        if (Request["action"] != null && Request["action"] == "search")
        {
            pagefirst.Enabled = false;
            pagefirst_2.Enabled = false;
            pageback.Enabled = false;
            pageback_2.Enabled = false;
            pagenext.Enabled = false;
            pagenext_2.Enabled = false;
            pagelast.Enabled = false;
            pagelast_2.Enabled = false;
        }
        //设定URL
        pagefirst.NavigateUrl = Common.Getpageurl(Request.Url.ToString(), "") + 1;
        pagefirst_2.NavigateUrl = Common.Getpageurl(Request.Url.ToString(), "") + 1;
        pageback.NavigateUrl = Common.Getpageurl(Request.Url.ToString(), "") + (CurrentPage - 1);
        pageback_2.NavigateUrl = Common.Getpageurl(Request.Url.ToString(), "") + (CurrentPage - 1);
        pagenext.NavigateUrl = Common.Getpageurl(Request.Url.ToString(), "") + (CurrentPage + 1);
        pagenext_2.NavigateUrl = Common.Getpageurl(Request.Url.ToString(), "") + (CurrentPage + 1);
        pagelast.NavigateUrl = Common.Getpageurl(Request.Url.ToString(), "") + (CountPage);
        pagelast_2.NavigateUrl = Common.Getpageurl(Request.Url.ToString(), "") + (CountPage);
    }
    /// <summary>
    /// The description delete runs only if the item delete succeeded, because &amp;&amp; stops at
    /// the first false.
    /// </summary>
    public void Delete()
    {
        string content_id = (Request["content_id"] != null) ? Request["content_id"] : "0";
        if (PelneTro.ColumnCategoryInfManager.Delete(content_id) && PelneTro.ColumnCategoryInfDescManager.DeleteColumnCategoryInfDesc(content_id))
        {
            // Inside the nested otherurl and backurl values, '|' stands where '&' would otherwise
            // begin a new parameter of the outer query string.
            Response.Redirect("successful.aspx?success=栏目信息删除成功!&backurl=" + GetBackUrl() + "&otherurl=column_news_edit.aspx?action=add|columnid=" + this.column_id + "&action=delete&title=栏目信息");
            return;
        }
        else
        {
            Response.Redirect("error.aspx?err=栏目信息删除失败!");
            return;
        }
    }
    /// <summary>
    /// Strips commas at both ends of the posted list, so ",3,4," becomes "3,4". Any failure,
    /// including an empty list, ends at the error redirect below.
    /// </summary>
    public void DeleteAll()
    {
        string ids = Request.Form.Get("columnids");
        if (ids != "")
        {
            ids = ids.TrimStart(new char[] { ',' });
            ids = ids.TrimEnd(new char[] { ',' });
            if (PelneTro.ColumnCategoryInfManager.DeleteAll(ids) && PelneTro.ColumnCategoryInfDescManager.DeleteColumnCategoryInfDesc(ids))
            {
                Response.Redirect("successful.aspx?success=栏目信息删除成功!&backurl=" + GetBackUrl() + "&otherurl=column_news_edit.aspx?action=add|columnid=" + this.column_id + "&action=delete&title=栏目信息");
                return;
            }
        }
        Response.Redirect("error.aspx?err=栏目信息删除失败!");
    }
    /// <summary>
    /// Builds the list-page URL from the "columnid" parameter, with '|' in place of '&amp;' so it
    /// can be nested in another query string.
    /// </summary>
    private string GetBackUrl()
    {
        return "cloumn_news.aspx?action=list|id=" + ((Request["columnid"] != null) ? Request["columnid"] : "");
    }
}
