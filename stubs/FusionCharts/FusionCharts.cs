// Stand-in for InfoSoftGlobal.FusionCharts (the FusionCharts .NET helper, FusionCharts.dll), which
// cannot be had here. web/office/inquiry_statistics.aspx.cs calls RenderChart; this returns the chart's
// Flash <object> built from the arguments, as FusionCharts' RenderChartHTML does. Browsers no longer
// run Flash, so in place of its <embed> the <object> holds, as fallback content, a plain HTML bar
// chart of the same data (dataXML, or the file at dataURL relative to the current page).
using System;
using System.Text;
using System.Web;
using System.Xml;

namespace InfoSoftGlobal
{
    public class FusionCharts
    {
        /// <summary>
        /// 图表的嵌入 HTML：dataXML 不为空时用 dataXML，否则用 dataURL
        /// </summary>
        public static string RenderChart(string chartSWF, string strURL, string strXML, string chartId, string chartWidth, string chartHeight, bool debugMode, bool registerWithJS)
        {
            string flashVars = "&chartWidth=" + chartWidth + "&chartHeight=" + chartHeight
                + "&debugMode=" + (debugMode ? "1" : "0") + "&registerWithJS=" + (registerWithJS ? "1" : "0")
                + (string.IsNullOrEmpty(strXML) ? "&dataURL=" + strURL : "&dataXML=" + strXML);
            flashVars = HttpUtility.HtmlAttributeEncode(flashVars);
            return "<!-- START Code Block for Chart " + chartId + " -->\n"
                + "<object classid=\"clsid:d27cdb6e-ae6d-11cf-96b8-444553540000\" codebase=\"http://fpdownload.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=8,0,0,0\" width=\"" + chartWidth + "\" height=\"" + chartHeight + "\" id=\"" + chartId + "\">\n"
                + "<param name=\"allowScriptAccess\" value=\"always\" />\n"
                + "<param name=\"movie\" value=\"" + chartSWF + "\" />\n"
                + "<param name=\"FlashVars\" value=\"" + flashVars + "\" />\n"
                + "<param name=\"quality\" value=\"high\" />\n"
                + HtmlChart(strURL, strXML, chartId, chartWidth)
                + "</object>\n"
                + "<!-- END Code Block for Chart " + chartId + " -->";
        }

        /// <summary>
        /// 图表数据的 HTML 条形图（caption、xAxisName/yAxisName 及每个 set 的 label/value）；数据读不到时为空
        /// </summary>
        private static string HtmlChart(string strURL, string strXML, string chartId, string chartWidth)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                if (string.IsNullOrEmpty(strXML))
                {
                    doc.Load(HttpContext.Current.Server.MapPath(strURL));
                }
                else
                {
                    doc.LoadXml(strXML);
                }
            }
            catch (Exception)
            {
                return "";
            }
            XmlElement chart = doc.DocumentElement;
            XmlNodeList sets = chart.SelectNodes("set");
            double max = 1;
            foreach (XmlElement set in sets)
            {
                max = Math.Max(max, Value(set));
            }
            StringBuilder html = new StringBuilder("<table id=\"" + chartId + "_data\"><caption>" + HttpUtility.HtmlEncode(chart.GetAttribute("caption")) + "</caption>\n<tr><th>"
                + HttpUtility.HtmlEncode(chart.GetAttribute("xAxisName")) + "</th><th>" + HttpUtility.HtmlEncode(chart.GetAttribute("yAxisName")) + "</th><th></th></tr>\n");
            int width;
            int.TryParse(chartWidth, out width);
            foreach (XmlElement set in sets)
            {
                html.Append("<tr><td>" + HttpUtility.HtmlEncode(set.GetAttribute("label")) + "</td><td>" + HttpUtility.HtmlEncode(set.GetAttribute("value"))
                    + "</td><td><span style=\"display:inline-block;height:12px;background:#1a5fb4;width:" + (int)(Value(set) / max * width / 2) + "px\"></span></td></tr>\n");
            }
            return html.Append("</table>\n").ToString();
        }

        private static double Value(XmlElement set)
        {
            double value;
            double.TryParse(set.GetAttribute("value"), out value);
            return value;
        }
    }
}
