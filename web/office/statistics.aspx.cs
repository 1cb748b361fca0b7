/*
 * Renders a paged statistics report. LoadInfo reads the page number, the filters and a date range
 * that defaults to the current month, and then fetches two results: the rows for the current page
 * and the full unpaged set. Datapage derives the page count from the full set, and Pagelist and
 * Pagebutton then build the page selector and the first/back/next/last links from that count. The
 * four steps must run in this order, because each one reads fields set by the one before.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelneTro;
using Jaldenia_Models;

public partial class office_statistics : System.Web.UI.Page
{
    protected int pageindex = 1;
    /// <summary>
    /// Rows per page. The "pagenum" query value replaces this before LoadInfo runs, and 0 would
    /// make Datapage divide by zero.
    /// </summary>
    protected int pagenum=20;
    protected string date_start;
    protected string date_end;
    protected string search_text;
    protected int pagecount;
    /// <summary>
    /// Number of rows on the current page, as text, not the overall total.
    /// </summary>
    protected string count;
    protected string pagelist;
    protected ArrayList statistic_inf;
    /// <summary>
    /// Full unpaged result. It is used only to count the total rows for the page count.
    /// </summary>
    private ArrayList statistic_all;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Write("<script>window.location='index.aspx'</script>");
                return;
            }

            string pnum =(Request.QueryString["pagenum"] == null ? "20" : Request.QueryString["pagenum"]);
            pagenum = Convert.ToInt32(pnum);          

            LoadInfo();
            Datapage();
            Pagelist();
            Pagebutton();
        }

    }

    /// <summary>
    /// 获取请求参数
    /// </summary>
    private void LoadInfo()
    {
        // A missing or empty "page" means page 1. The value is not limited to the valid page
        // range.
        pageindex = string.IsNullOrEmpty(Request.QueryString["page"]) ? 1 : Convert.ToInt32(Request.QueryString["page"]);
        search_text = string.IsNullOrEmpty(Request.QueryString["search_text"]) == true ? "" : Request.QueryString["search_text"];
        string domain = string.IsNullOrEmpty(Request.QueryString["domain"]) == true ? "" : Request.QueryString["domain"];
        date_start = string.IsNullOrEmpty(Request.QueryString["start_time"]) == true ? "" : Request.QueryString["start_time"];
        date_end = string.IsNullOrEmpty(Request.QueryString["end_time"]) == true ? "" : Request.QueryString["end_time"];
        // Without a start date, the range starts on day 1 of the current month. The date text is
        // built without zero padding, such as "-3-1" for March.
        if (date_start == "")
            date_start = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-1";
        // DaysInMonth gives the last day, so the default end is the 28th to the 31st depending on
        // the month.
        if (date_end == "")
            date_end = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.DaysInMonth(DateTime.Now.Year,DateTime.Now.Month).ToString(); 
        // The search query runs only when both the search text and the domain are given. Otherwise
        // the grouped statistics for the date range are used.
        if (search_text != "" && domain != "")
        {
            // This method takes the page size before the page index. GetStatisticsByGroup below
            // takes them the other way round.
            statistic_inf = StatisticsManager.Getstatisticinf(search_text, domain, date_start, date_end, pagenum, pageindex);
            // Asking for page 1 with int.MaxValue rows fetches everything, so the total can be
            // counted.
            statistic_all = StatisticsManager.Getstatisticinf(search_text, domain, date_start, date_end, int.MaxValue, 1);
        }
        else
        {
            statistic_inf = StatisticsManager.GetStatisticsByGroup(date_start, date_end, pageindex, pagenum);
            statistic_all = StatisticsManager.GetStatisticsByGroup(date_start, date_end, 1, int.MaxValue);
        }
    }

    private void Pagelist()
    {
        pagelist = Common.PageSelectList(pagecount.ToString(), pageindex.ToString());
    }

    private void Datapage()
    {
        count = statistic_inf!=null?statistic_inf.Count.ToString():"0";
        int total = statistic_all != null ? statistic_all.Count : 0;
        // This is ceiling division. With 45 rows and 20 per page, 45 % 20 = 5, so the count is 45
        // / 20 + 1 = 3 pages. With 40 rows it is exactly 2.
        if ((total % pagenum) > 0)
            pagecount = (total / pagenum) + 1;
        else
            pagecount = (total / pagenum);
    }
  
    /// <summary>
    /// 页面按钮
    /// </summary>
    private void Pagebutton()
    {
        // Two identical sets of navigation links (plain and "_2") are switched together. With no
        // pages, every link is disabled.
        if (pagecount == 0)
        {
            this.pagefirst.Enabled = false;
            this.pageback.Enabled = false;
            this.pagenext.Enabled = false;
            this.pagelast.Enabled = false;

            this.pagefirst_2.Enabled = false;
            this.pageback_2.Enabled = false;
            this.pagenext_2.Enabled = false;
            this.pagelast_2.Enabled = false;
        }
        else if (pagecount == 1)
        {
            this.pagefirst.Enabled = true;
            this.pageback.Enabled = false;
            this.pagenext.Enabled = false;
            this.pagelast.Enabled = true;

            this.pagefirst_2.Enabled = true;
            this.pageback_2.Enabled = false;
            this.pagenext_2.Enabled = false;
            this.pagelast_2.Enabled = true;
        }
        else if (pagecount > 1 && pageindex == 1)
        {
            this.pagefirst.Enabled = true;
            this.pageback.Enabled = false;
            this.pagenext.Enabled = true;
            this.pagelast.Enabled = true;

            this.pagefirst_2.Enabled = true;
            this.pageback_2.Enabled = false;
            this.pagenext_2.Enabled = true;
            this.pagelast_2.Enabled = true;
        }
        else if (pagecount > 1 && pageindex == pagecount)
        {
            this.pagefirst.Enabled = true;
            this.pageback.Enabled = true;
            this.pagenext.Enabled = false;
            this.pagelast.Enabled = true;

            this.pagefirst_2.Enabled = true;
            this.pageback_2.Enabled = true;
            this.pagenext_2.Enabled = false;
            this.pagelast_2.Enabled = true;
        }
        else
        {
            this.pagefirst.Enabled = true;
            this.pageback.Enabled = true;
            this.pagenext.Enabled = true;
            this.pagelast.Enabled = true;

            this.pagefirst_2.Enabled = true;
            this.pageback_2.Enabled = true;
            this.pagenext_2.Enabled = true;
            this.pagelast_2.Enabled = true;
        }
        // The links are always set, even when disabled. Getpageurl rewrites the page number in the
        // current URL, so on page 1 the back link points to page 0.
        string pageUrl = Request.Url.ToString();
        this.pagefirst.NavigateUrl = Common.Getpageurl(pageUrl, "1");
        this.pageback.NavigateUrl = Common.Getpageurl(pageUrl, (pageindex-1).ToString());
        this.pagenext.NavigateUrl = Common.Getpageurl(pageUrl, (pageindex+1).ToString());
        this.pagelast.NavigateUrl = Common.Getpageurl(pageUrl, pagecount.ToString());

        this.pagefirst_2.NavigateUrl = Common.Getpageurl(pageUrl, "1");
        this.pageback_2.NavigateUrl = Common.Getpageurl(pageUrl, (pageindex-1).ToString());
        this.pagenext_2.NavigateUrl = Common.Getpageurl(pageUrl, (pageindex+1).ToString());
        this.pagelast_2.NavigateUrl = Common.Getpageurl(pageUrl, pagecount.ToString());
    }
}
