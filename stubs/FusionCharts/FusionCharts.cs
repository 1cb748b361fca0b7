// Stand-in for InfoSoftGlobal.FusionCharts (the FusionCharts .NET helper, FusionCharts.dll), which
// cannot be had here. 006 office_inquiry_statistics calls RenderChart; this returns the chart's
// Flash embedding HTML built from the arguments, as FusionCharts' RenderChartHTML does.
using System.Web;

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
                + "<embed src=\"" + chartSWF + "\" FlashVars=\"" + flashVars + "\" quality=\"high\" width=\"" + chartWidth + "\" height=\"" + chartHeight + "\" name=\"" + chartId + "\" allowScriptAccess=\"always\" type=\"application/x-shockwave-flash\" pluginspage=\"http://www.macromedia.com/go/getflashplayer\" />\n"
                + "</object>\n"
                + "<!-- END Code Block for Chart " + chartId + " -->";
        }
    }
}
