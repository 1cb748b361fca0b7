/*
 * Records one visit. It reads the referring URL, page URL, first and last visit times and time
 * zone from the query string, and takes the client address from the request. From the referer it
 * derives the host and any search phrase. A chain of independent if blocks tests the host against
 * search-engine host fragments, and each block pulls the phrase from that engine's query key.
 * Every block is evaluated, so a later match overwrites an earlier one. The assembled Statistics
 * record, stamped with the server's current time, goes to StatisticsManager.AddStatistics on every
 * request, postbacks included.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using Jaldenia_Models;
using PelneTro;

public partial class statistic : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        InsertStatistics();

    }

    /// <summary>
    /// With no referer, domain stays empty, so every IndexOf test below fails and searchText stays
    /// empty.
    /// </summary>
    private void InsertStatistics()
    {




        string referer = Request.QueryString["referer"];
        string domain = "";




        // new Uri throws UriFormatException for a string that is not an absolute URI. A relative
        // or malformed referer therefore ends the request before anything is stored.
        if (!string.IsNullOrEmpty(referer))
        {
            //判定路径和搜索引擎
            Uri u = new Uri(referer);
            // Authority is the host, plus the port when it differs from the scheme's default.
            domain = u.Authority;
        }





        // UserHostAddress is the address of the connecting peer, so it is the proxy's address when
        // a proxy sits in front.
        string ip = Request.UserHostAddress;


        string pageUrl = Request.QueryString["pageurl"];
        string firstTime = Request.QueryString["firsttime"];
        string lastTime = Request.QueryString["lasttime"];
        string timeZone = Request.QueryString["timezone"];



        string searchText = "";
        //google
        if (domain.IndexOf("google.") >= 0 && referer.IndexOf("q=") >= 0)
        {
            string[] urlList;
            // Regex.Split treats the key as a pattern and cuts at every occurrence anywhere in the
            // full URL, including longer keys that end with it. Because IndexOf already found the
            // key, urlList[1] always exists. For a referer ending "?hl=en&q=red+shoes&x=1",
            // urlList[1] is "red+shoes&x=1", the '&' split gives "red+shoes", and UrlDecode turns
            // it into "red shoes".
            urlList = System.Text.RegularExpressions.Regex.Split(referer, "q=");
            string[] wordList;
            wordList = urlList[1].Split(Convert.ToChar("&"));
            searchText = HttpUtility.UrlDecode(wordList[0]);
        }


        //baidu
        if (domain.IndexOf("baidu.") >= 0 && referer.IndexOf("wd=") >= 0)
        {
            string[] urlList;
            urlList = System.Text.RegularExpressions.Regex.Split(referer, "wd=");
            string[] wordList;
            wordList = urlList[1].Split(Convert.ToChar("&"));
            byte[] DefaultByte;
            // The phrase is URL-decoded and re-encoded with the server's default code page. Those
            // bytes are converted from GB2312 to UTF-8 and decoded again with the default code
            // page, so the result depends on the server's default encoding.
            DefaultByte = System.Text.Encoding.Default.GetBytes(HttpUtility.UrlDecode(wordList[0]));
            byte[] Utf8Byte;
            Utf8Byte = System.Text.Encoding.Convert(System.Text.Encoding.GetEncoding("gb2312"), System.Text.Encoding.GetEncoding("utf-8"), DefaultByte);
            searchText = System.Text.Encoding.Default.GetString(Utf8Byte);
        }






        //搜狗
        if (domain.IndexOf("sogou.") >= 0 && referer.IndexOf("query=") >= 0)
        {
            string[] urlList;
            urlList = System.Text.RegularExpressions.Regex.Split(referer, "query=");
            string[] wordList;
            wordList = urlList[1].Split(Convert.ToChar("&"));
            byte[] DefaultByte;
            DefaultByte = System.Text.Encoding.Default.GetBytes(HttpUtility.UrlDecode(wordList[0]));
            byte[] Utf8Byte;
            Utf8Byte = System.Text.Encoding.Convert(System.Text.Encoding.GetEncoding("gb2312"), System.Text.Encoding.GetEncoding("utf-8"), DefaultByte);
            searchText = System.Text.Encoding.Default.GetString(Utf8Byte);
        }




        //soso
        if (domain.IndexOf("soso.") >= 0 && referer.IndexOf("w=") >= 0)
        {
            string[] urlList;
            urlList = System.Text.RegularExpressions.Regex.Split(referer, "w=");
            string[] wordList;
            wordList = urlList[1].Split(Convert.ToChar("&"));
            byte[] DefaultByte;
            DefaultByte = System.Text.Encoding.Default.GetBytes(HttpUtility.UrlDecode(wordList[0]));
            byte[] Utf8Byte;
            Utf8Byte = System.Text.Encoding.Convert(System.Text.Encoding.GetEncoding("gb2312"), System.Text.Encoding.GetEncoding("utf-8"), DefaultByte);
            searchText = System.Text.Encoding.Default.GetString(Utf8Byte);
            // When the conversion yields an empty string, the raw, still URL-encoded value is
            // stored instead.
            if (searchText == "")
            {
                searchText = wordList[0];
            }

        }

        //youdao
        if (domain.IndexOf("youdao.") >= 0 && referer.IndexOf("q=") >= 0)
        {
            string[] urlList;
            urlList = System.Text.RegularExpressions.Regex.Split(referer, "q=");
            string[] wordList;
            wordList = urlList[1].Split(Convert.ToChar("&"));
            byte[] DefaultByte;
            DefaultByte = System.Text.Encoding.Default.GetBytes(HttpUtility.UrlDecode(wordList[0]));
            byte[] Utf8Byte;
            Utf8Byte = System.Text.Encoding.Convert(System.Text.Encoding.GetEncoding("gb2312"), System.Text.Encoding.GetEncoding("utf-8"), DefaultByte);
            searchText = System.Text.Encoding.Default.GetString(Utf8Byte);
            if (searchText == "")
            {
                urlList = System.Text.RegularExpressions.Regex.Split(referer, "q=");
                wordList = urlList[1].Split(Convert.ToChar("&"));
                DefaultByte = System.Text.Encoding.Default.GetBytes(HttpUtility.UrlDecode(wordList[0]));
                Utf8Byte = System.Text.Encoding.Convert(System.Text.Encoding.GetEncoding("gb2312"), System.Text.Encoding.GetEncoding("utf-8"), DefaultByte);
                searchText = System.Text.Encoding.Default.GetString(Utf8Byte);
            }

        }

        //bing
        if (domain.IndexOf("bing.") >= 0 && referer.IndexOf("q=") >= 0)
        {
            string[] urlList;
            urlList = System.Text.RegularExpressions.Regex.Split(referer, "q=");
            string[] wordList;
            wordList = urlList[1].Split(Convert.ToChar("&"));
            searchText = HttpUtility.UrlDecode(wordList[0]);
        }

        //yahoo
        if (domain.IndexOf("yahoo.") >= 0 && referer.IndexOf("p=") >= 0)
        {
            string[] urlList;
            urlList = System.Text.RegularExpressions.Regex.Split(referer, "p=");
            string[] wordList;
            wordList = urlList[1].Split(Convert.ToChar("&"));
            searchText = HttpUtility.UrlDecode(wordList[0]);
        }

        //ask
        if (domain.IndexOf("ask.") >= 0 && referer.IndexOf("q=") >= 0)
        {
            string[] urlList;
            urlList = System.Text.RegularExpressions.Regex.Split(referer, "q=");
            string[] wordList;
            wordList = urlList[1].Split(Convert.ToChar("&"));
            searchText = HttpUtility.UrlDecode(wordList[0]);
        }

        //search
        if (domain.IndexOf("search.") >= 0 && referer.IndexOf("q=") >= 0)
        {
            // Any host containing "search." matches, including hosts that an earlier block already
            // handled. This block then replaces their phrase whenever the referer also contains
            // "q=".
            string[] urlList;
            urlList = System.Text.RegularExpressions.Regex.Split(referer, "q=");
            string[] wordList;
            wordList = urlList[1].Split(Convert.ToChar("&"));
            searchText = HttpUtility.UrlDecode(wordList[0]);
        }

        //aol
        if (domain.IndexOf("aol.") >= 0 && referer.IndexOf("q=") >= 0)
        {
            string[] urlList;
            urlList = System.Text.RegularExpressions.Regex.Split(referer, "q=");
            string[] wordList;
            wordList = urlList[1].Split(Convert.ToChar("&"));
            searchText = HttpUtility.UrlDecode(wordList[0]);
        }

        //zhongsou
        if (domain.IndexOf("zhongsou.") >= 0 && referer.IndexOf("w=") >= 0)
        {
            // This branch keys on "w=", so its split also cuts inside any longer key that ends in
            // "w=".
            string[] urlList;
            urlList = System.Text.RegularExpressions.Regex.Split(referer, "w=");
            string[] wordList;
            wordList = urlList[1].Split(Convert.ToChar("&"));
            byte[] DefaultByte;
            DefaultByte = System.Text.Encoding.Default.GetBytes(HttpUtility.UrlDecode(wordList[0]));
            byte[] Utf8Byte;
            Utf8Byte = System.Text.Encoding.Convert(System.Text.Encoding.GetEncoding("gb2312"), System.Text.Encoding.GetEncoding("utf-8"), DefaultByte);
            searchText = System.Text.Encoding.Default.GetString(Utf8Byte);
        }











        // Turns every remaining '+' into a space, including a literal plus that UrlDecode produced
        // from %2B.
        searchText = searchText.Replace("+", " ");


        // The query-string fields are stored as given and are null when absent. DateAdded uses the
        // server's local time.
        Statistics statistics = new Statistics();

        statistics.Referer = referer;
        statistics.PageUrl = pageUrl;
        statistics.SearchText = searchText;
        statistics.IP = ip;
        statistics.Domain = domain;
        statistics.FirstTime = firstTime;
        statistics.LastTime = lastTime;
        statistics.TimeZone = timeZone;
        statistics.DateAdded = DateTime.Now;
        StatisticsManager.AddStatistics(statistics);


    }
}
