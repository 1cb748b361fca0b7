/*
 * Builds a JSON-style string of visit counts for the current day, week, month or year and stores
 * it in statistics_info. The range comes from the query string and defaults to month; any other
 * unmatched value leaves the string empty. Each range makes two passes of
 * StatisticsManager.GetStatisticsByDateTime over its slots, counting the returned rows. The first
 * pass uses an empty filter for the title1 series (d1) and the second uses "ip" for the title2
 * series (d2). A d3 list then pairs each slot index with a label. Page_Load requires the login
 * cookie before any of this runs.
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
using System.Collections.Generic;

public partial class office_statistics_show : System.Web.UI.Page
{
    /// <summary>
    /// Null when the login check fails or on postback, and empty for an unrecognised range.
    /// </summary>
    public string statistics_info;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Common.IsLogin(Request.Cookies["use_id"]))
        {
            Response.Write("<script>window.location='index.aspx'</script>");
            // Response.End stops the request, so no page content or statistics follow the script.
            Response.End();
            return;
        }
        if (!IsPostBack)
        {
            GetStatistics();
        }
    }

    private void GetStatistics()
    {
        // An empty or absent range falls back to month.
        string range = String.IsNullOrEmpty(Request.QueryString["range"]) ? "month" : Request.QueryString["range"];

        string title1 = "页面访问量";
        string title2 = "独立IP访问量";
        string data = "";
        IList<Statistics> statistics = null;

        switch (range)
        {
            case "day":
                data += "{\"d1\":{\"label\":\"" + title1 + "\",\"data\":[";
                string day = DateTime.Today.ToString("yyyy-MM-dd");
                // Builds 24 hourly slots. i=7 gives the window 07:00:00 to 07:59:59 of today, so a
                // day makes 48 queries across both series.
                for (int i = 0; i < 24; i++)
                {
                    statistics = StatisticsManager.GetStatisticsByDateTime(day + " " + (i < 10 ? "0" + i : i.ToString()) + ":00:00", day + " " + (i < 10 ? "0" + i : i.ToString()) + ":59:59", "");
                    // Each point is [slot,count], e.g. [7,12]; a null list counts as 0.
                    data += "[" + i + "," + (statistics == null ? "0" : statistics.Count.ToString()) + "],";
                    // Only the last point drops its trailing comma, so the array closes as
                    // ...,[23,n]] with no stray comma before the bracket.
                    if (i == 23)
                        data = data.TrimEnd(',');
                }
                // Closes d1's data array and object, then opens d2 with the same structure.
                data += "]},\"d2\":{\"label\":\"" + title2 + "\",\"data\":[";

                for (int i = 0; i < 24; i++)
                {
                    statistics = StatisticsManager.GetStatisticsByDateTime(day + " " + (i < 10 ? "0" + i : i.ToString()) + ":00:00", day + " " + (i < 10 ? "0" + i : i.ToString()) + ":59:59", "ip");
                    data += "[" + i + "," + (statistics == null ? "0" : statistics.Count.ToString()) + "],";
                    if (i == 23)
                        data = data.TrimEnd(',');
                }
                // d3 pairs each slot with a label written unquoted and zero-padded below 10, e.g.
                // [5,05] and [12,12].
                data += "]},\"d3\":[";

                for (int i = 0; i < 24; i++)
                {
                    data += "[" + i + "," + (i < 10 ? "0" + i : i.ToString()) + "],";
                    if (i == 23)
                        data = data.TrimEnd(',');
                }
                // Closes d3 and the outer object, giving {"d1":{...},"d2":{...},"d3":[...]}.
                data += "]}";
                break;

            case "week":
                data += "{\"d1\":{\"label\":\"" + title1 + "\",\"data\":[";
                DateTime weekStart = DateTime.Today;
                // DayOfWeek.ToString gives the enum's English names in any culture, so each
                // lowercase name has a case. weekStart becomes the Sunday on or before today, e.g.
                // a Wednesday steps back 3 days.
                switch (DateTime.Today.DayOfWeek.ToString().ToLower())
                {
                    case "monday":
                        weekStart = DateTime.Today.AddDays(-1);
                        break;
                    case "tuesday":
                        weekStart = DateTime.Today.AddDays(-2);
                        break;
                    case "wednesday":
                        weekStart = DateTime.Today.AddDays(-3);
                        break;
                    case "thursday":
                        weekStart = DateTime.Today.AddDays(-4);
                        break;
                    case "friday":
                        weekStart = DateTime.Today.AddDays(-5);
                        break;
                    case "saturday":
                        weekStart = DateTime.Today.AddDays(-6);
                        break;
                    case "sunday":
                        weekStart = DateTime.Today;
                        break;
                }
                // Slots 0 to 6 run from Sunday to Saturday of that week, one whole day each,
                // including days after today.
                for (int i = 0; i < 7; i++)
                {
                    statistics = StatisticsManager.GetStatisticsByDateTime(weekStart.AddDays(i).ToString("yyyy-MM-dd") + " 00:00:00", weekStart.AddDays(i).ToString("yyyy-MM-dd") + " 23:59:59", "");
                    data += "[" + i + "," + (statistics == null ? "0" : statistics.Count.ToString()) + "],";
                    if (i == 6)
                        data = data.TrimEnd(',');
                }
                data += "]},\"d2\":{\"label\":\"" + title2 + "\",\"data\":[";

                for (int i = 0; i < 7; i++)
                {
                    statistics = StatisticsManager.GetStatisticsByDateTime(weekStart.AddDays(i).ToString("yyyy-MM-dd") + " 00:00:00", weekStart.AddDays(i).ToString("yyyy-MM-dd") + " 23:59:59", "ip");
                    data += "[" + i + "," + (statistics == null ? "0" : statistics.Count.ToString()) + "],";
                    if (i == 6)
                        data = data.TrimEnd(',');

                }
                data += "]},\"d3\":[";
                for (int i = 0; i < 7; i++)
                {
                    // Every week index is below 10, so the labels run from 00 to 06.
                    data += "[" + i + "," + (i < 10 ? "0" + i : i.ToString()) + "],";
                    if (i == 6)
                        data = data.TrimEnd(',');
                }
                data += "]}";
                break;

            case "month":
                data += "{\"d1\":{\"label\":\"" + title1 + "\",\"data\":[";
                int days = DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month);
                for (int i = 1; i <= days; i++)
                {
                    // The day number is appended unpadded, e.g. i=5 gives yyyy-MM-5 00:00:00 to
                    // yyyy-MM-5 23:59:59. A 31-day month makes 62 queries.
                    statistics = StatisticsManager.GetStatisticsByDateTime(DateTime.Today.ToString("yyyy-MM")+"-"+i.ToString()+" 00:00:00", DateTime.Today.ToString("yyyy-MM") + "-" + i.ToString() + " 23:59:59", "");
                    data += "[" + i + "," + (statistics == null ? "0" : statistics.Count.ToString()) + "],";
                    if (i == days)
                        data = data.TrimEnd(',');
                }
                data += "]},\"d2\":{\"label\":\"" + title2 + "\",\"data\":[";

                for (int i = 1; i <= days; i++)
                {
                    statistics = StatisticsManager.GetStatisticsByDateTime(DateTime.Today.ToString("yyyy-MM") + "-" + i.ToString() + " 00:00:00", DateTime.Today.ToString("yyyy-MM") + "-" + i.ToString() + " 23:59:59", "ip");
                    data += "[" + i + "," + (statistics == null ? "0" : statistics.Count.ToString()) + "],";
                    if (i == days)
                        data = data.TrimEnd(',');

                }
                data += "]},\"d3\":[";
                for (int i = 1; i <= days; i++)
                {
                    data += "[" + i + "," + (i < 10 ? "0" + i : i.ToString()) + "],";
                    if (i == days)
                        data = data.TrimEnd(',');
                }
                data += "]}";
                break;

            case "year":
                data += "{\"d1\":{\"label\":\"" + title1 + "\",\"data\":[";
         
                for (int i = 1; i <= 12; i++)
                {
                    // days is the variable declared in the month section; all switch sections
                    // share one scope, and it is assigned here before each use. For i=4 it is 30,
                    // giving yyyy-4-1 00:00:00 to yyyy-4-30 23:59:59.
                    days = DateTime.DaysInMonth(DateTime.Now.Year, i);
                    statistics = StatisticsManager.GetStatisticsByDateTime(DateTime.Today.ToString("yyyy") + "-" + i.ToString() + "-1 00:00:00", DateTime.Today.ToString("yyyy") + "-" + i.ToString() + "-" + days.ToString() + " 23:59:59", "");
                    data += "[" + i + "," + (statistics == null ? "0" : statistics.Count.ToString()) + "],";
                    if (i == 12)
                        data = data.TrimEnd(',');
                }
                data += "]},\"d2\":{\"label\":\"" + title2 + "\",\"data\":[";

                for (int i = 1; i <= 12; i++)
                {
                    days = DateTime.DaysInMonth(DateTime.Now.Year, i);
                    statistics = StatisticsManager.GetStatisticsByDateTime(DateTime.Today.ToString("yyyy") + "-" + i.ToString() + "-1 00:00:00", DateTime.Today.ToString("yyyy") + "-" + i.ToString() + "-" + days.ToString() + " 23:59:59", "ip");
                    data += "[" + i + "," + (statistics == null ? "0" : statistics.Count.ToString()) + "],";
                    if (i == 12)
                        data = data.TrimEnd(',');
                }
                data += "]},\"d3\":[";
                for (int i = 1; i <= 12; i++)
                {
                    data += "[" + i + "," + (i < 10 ? "0" + i : i.ToString()) + "],";
                    if (i == 12)
                        data = data.TrimEnd(',');
                }
                data += "]}";
                break;
        }
        statistics_info = data;
    }
}
