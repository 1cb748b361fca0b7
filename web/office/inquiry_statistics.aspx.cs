/*
 * Builds an inquiry-statistics page from two chart XML files in the Data folder under the page's
 * directory. A first (non-postback) load checks login, fills yearlist with year options and calls
 * CreateXml. CreateXml rewrites Data.xml with inquiry counts over time and Data2.xml with counts
 * per country, for the year and month taken from the query string. The two chart HTML methods
 * point FusionCharts at those files by relative URL. The files must therefore be rewritten before
 * the page renders, or the charts show the previous period. In every method a month of "0" means
 * the whole year.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Xml;

    public class office_inquiry_statistics : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        //页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (!Common.IsLogin(Request.Cookies["use_id"]))
                {
                    Response.Write("<script>window.location='index.aspx'</script>");
                    return;
                }
                YearList();
                CreateXml();
            }
        }
        //绑定年份
        protected string yearlist;
        private void YearList()
        {
            int year = DateTime.Now.Year;
            // Builds four options, from the current year through three years ahead.
            for (int i = 0; i < 4; i++)
            {
                yearlist +="<option value='"+(year+i).ToString()+"'>"+(year+i).ToString()+"</option>";
            }
        }
        //创建Xml
        private void CreateXml()
        {
            // Query values are passed on unchecked. Month "0", the default, selects whole-year
            // mode.
            string year = (Request.QueryString["year"]==null?DateTime.Now.Year.ToString():Request.QueryString["year"]);
            string month = (Request.QueryString["month"]==null?"0":Request.QueryString["month"]); 
            // Both results are ignored. A failed rewrite leaves the previous file in place for the
            // chart to read.
            Createdataxml(Server.MapPath(".") + "\\Data\\Data.xml",year,month);
            Createdata2xml(Server.MapPath(".") + "\\Data\\Data2.xml",year,month);
        }
        //获取3D统计图html代码，页面调用方法
        public string GetMonthlySales3DChartHtml()
        {
            // Data/Data.xml is a URL relative to the page and matches the file CreateXml writes
            // under Server.MapPath(".").
            return InfoSoftGlobal.FusionCharts.RenderChart(
            "../FusionCharts/Column3D.swf", "Data/Data.xml", "", "chart1", "600", "300", false, false);
        }
        //获取折线统计图html代码，页面调用方法
        public string GetMonthlySalesLineChartHtml()
        {
            return InfoSoftGlobal.FusionCharts.RenderChart(
            "../FusionCharts/Line.swf", "Data/Data2.xml", "", "chart3", "600", "300", false, false);
        }
        //创建3D统计图xml
        public bool Createdataxml(string path, string year, string month)
        {
            try
            {
                string startdate = "";
                string enddate = "";
                if (File.Exists(path) && year != "" && month != "")
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(path);
                    // SelectSingleNode on the document matches only a root element named chart.
                    XmlNode chartNode = xmlDoc.SelectSingleNode("chart");
                    System.Xml.XmlElement chart = (System.Xml.XmlElement)chartNode;
                    if (chart != null)
                    {
                        // RemoveAll clears both the root's attributes and its children, so every
                        // attribute and set below is rebuilt from scratch.
                        chart.RemoveAll();
                        if (month != "0")
                        {
                            // A month range always ends on day 31, whatever the month's length.
                            // For example, year Y and month 4 give Y-4-1 to Y-4-31.
                            startdate = year + "-" + month + "-" + "1";
                            enddate = year + "-" + month + "-" + "31";
                        }
                        else
                        {
                            startdate = year + "-" + "1" + "-" + "1";
                            enddate = year + "-" + "12" + "-" + "31";
                        }
                        
                        // This full-range query only supplies the total shown in the caption.
                        IList<Jaldenia_Models.Consult> consultlist = PelneTro.ConsultManager.GetConsultByYearAndMonth(startdate, enddate);
                        int totalCount = (consultlist != null ? consultlist.Count : 0);
                        chart.SetAttribute("caption", year + "年" + (month == "0" ? "" : month + "月") + "咨询信息统计" + "(总数:"+totalCount+")");
                        chart.SetAttribute("xAxisName", (month == "0" ? "日期(月)" : "日期(天)"));
                        chart.SetAttribute("yAxisName", "Number");
                        chart.SetAttribute("showValues", "0");
                        chart.SetAttribute("formatNumberScale", "0");
                        chart.SetAttribute("showBorder", "1");
                        // Year mode adds twelve sets labelled 1 to 12, with one query per month.
                        // Zero counts are kept, so every month appears.
                        if (month == "0")
                        {
                            for (int i = 1; i < 13; i++)
                            {
                                XmlElement setNode = xmlDoc.CreateElement("set");
                                setNode.SetAttribute("label", i.ToString());
                                startdate = year + "-" + i.ToString() + "-" + "1";
                                enddate = year + "-" + i.ToString() + "-" + "31";
                                IList<Jaldenia_Models.Consult> periodConsults = PelneTro.ConsultManager.GetConsultByYearAndMonth(startdate, enddate);
                                int count = (periodConsults != null ? periodConsults.Count : 0);
                                setNode.SetAttribute("value", count.ToString());
                                chart.AppendChild(setNode);
                            }
                        }
                        else
                        {
                            // Month mode runs one query per day from 1 to 31, each spanning
                            // 00:00:00 to 23:59:59. Days with no inquiries add no set, so only
                            // days with inquiries appear. For example, month 2 and i=5 query Y-2-5
                            // 00:00:00 to Y-2-5 23:59:59.
                            for (int i = 1; i < 32; i++)
                            {
                                startdate = year + "-" + month + "-" + i.ToString() + " 00:00:00";
                                enddate = year + "-" + month + "-" + i.ToString() + " 23:59:59";
                                IList<Jaldenia_Models.Consult> periodConsults = PelneTro.ConsultManager.GetConsultByYearAndMonth(startdate, enddate);
                                int count = (periodConsults != null ? periodConsults.Count : 0);
                                if (count > 0)
                                {
                                XmlElement setNode = xmlDoc.CreateElement("set");
                                setNode.SetAttribute("label", i.ToString());
                                setNode.SetAttribute("value", count.ToString());
                                chart.AppendChild(setNode);
                                }
                            }
                        }
                        // The file is saved only when a chart root was found.
                        xmlDoc.Save(path);
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        //创建折线统计图xml
        public bool Createdata2xml(string path, string year, string month)
        {
            try
            {
                string startdate = "";
                string enddate = "";
                if (File.Exists(path) && year != "" && month != "")
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(path);
                    XmlNode chartNode = xmlDoc.SelectSingleNode("chart");
                    System.Xml.XmlElement chart = (System.Xml.XmlElement)chartNode;
                    if (chart != null)
                    {
                        chart.RemoveAll();
                        // The caption carries only the year, even in month mode.
                        chart.SetAttribute("caption", year +"年"+"咨询信息来源统计");
                        chart.SetAttribute("xAxisName", "Country");
                        chart.SetAttribute("yAxisName", "Number");
                        chart.SetAttribute("showValues", "0");
                        chart.SetAttribute("formatNumberScale", "0");
                        chart.SetAttribute("showBorder", "1");

                        // In whole-year mode the countries are grouped over the whole year, so
                        // each country gets one set.
                        if (month == "0")
                        {
                            startdate = year + "-" + "1" + "-" + "1";
                            enddate = year + "-" + "12" + "-" + "31";
                            IList<Jaldenia_Models.Consult> countryids = PelneTro.ConsultManager.GetConsultGroupCountryid(startdate, enddate);
                            if (countryids != null)
                            {
                                AddXml(xmlDoc, countryids, chart, startdate, enddate);
                            }
                        }
                        else
                        {
                            startdate = year + "-" + month + "-" + "1";
                            enddate = year + "-" + month + "-" + "31";
                            IList<Jaldenia_Models.Consult> countryids = PelneTro.ConsultManager.GetConsultGroupCountryid(startdate, enddate);
                            if (countryids != null)
                            {
                                AddXml(xmlDoc, countryids, chart, startdate, enddate);
                            }
                        }
                    }
                    // Unlike Createdataxml, this saves and returns true whether or not a chart
                    // root was found. Without a root, the loaded document is written back with no
                    // chart rebuilt.
                    xmlDoc.Save(path);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Adds one set per grouped row, labelled with the country name. An unknown country gives
        /// an empty label, and a null name gives the literal "null". The value counts the country's
        /// inquiries from startdate to enddate.
        /// </summary>
        private static void AddXml(XmlDocument xmlDoc, IList<Jaldenia_Models.Consult> countryids, System.Xml.XmlElement chart, string startdate, string enddate)
        {
            // One query fetches every inquiry in the range. Each country's value is then counted
            // from this list by matching CountryId strings, so a null list gives 0 for every
            // country.
            IList<Jaldenia_Models.Consult> consultlist = PelneTro.ConsultManager.GetConsultByYearAndMonth(startdate, enddate);
            for (int i = 0; i < countryids.Count; i++)
            {
                XmlElement setNode = xmlDoc.CreateElement("set");
                // Each grouped row adds its own set, so an id that appears twice in countryids
                // gets two sets with the same count.
                string countryid = countryids[i].CountryId.ToString();
                Jaldenia_Models.Country country = PelneTro.CountryManager.GetCountryById(countryid);
                string countryname = (country != null ? country.Name : "");
                setNode.SetAttribute("label", (countryname == null ? "null" : countryname));
                int count = 0;
                if (consultlist != null)
                {
                    foreach (Jaldenia_Models.Consult consult in consultlist)
                    {
                        if (consult.CountryId.ToString() == countryid)
                        {
                            count++;
                        }
                    }
                }
                setNode.SetAttribute("value", count.ToString());
                chart.AppendChild(setNode);
            }
        }
    }
