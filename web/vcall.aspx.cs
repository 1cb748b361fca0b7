/*
 * Answers with JavaScript document.write calls that embed adverts for the query-string languageid
 * and flag. It also writes an image_xml_{flag}.xml file that lists each advert's file URL and
 * link. The first advert's Type picks the markup. "1" embeds that advert's own movie, and "0" with
 * a single advert writes a linked image. Any other case embeds a slideshow player that loads the
 * XML file. With no adverts or no configuration, it writes a prompt to log in to the back office
 * and add adverts.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.IO;
using PelneTro;
using Jaldenia_Models;
public partial class vcall : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            GetAdvert();

        }

    }

    private void GetAdvert()
    {
        string languageId = Request.QueryString["languageid"];
        string flag = Request.QueryString["flag"];


        Config config = ConfigManager.GetConfig();
        IList<Advert> list = AdvertManager.GetAdvertByLanguageAndLocation(languageId,flag);
        // config must be present because every URL below is built from config.WebSite plus a
        // relative path.
        if (list != null && list.Count > 0 && config!=null)
        {
            string strXML = "";
            strXML += "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";
            strXML += "<bcaster>";
            foreach (Advert advert in list)
            {
                // Each advert becomes one item element, with item_url set to the site root joined
                // with FilePath and link set to the advert's Link.
                strXML += "<item item_url=\"";
                strXML += config.WebSite + advert.FilePath;
                strXML += "\" link=\"" + advert.Link + "\" />";

            }
            strXML += "</bcaster>";

            // A null path means the flag would put the file outside the application root. In that
            // case no XML is written, but the player markup below is still emitted.
            string xmlPath = GetXmlFilePath(flag);
            if (xmlPath != null)
            {
                FileStream fs;
                // FileMode.Create truncates an existing file, so each request rewrites the list
                // for that flag.
                fs = File.Open(xmlPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);

                StreamWriter sw = new StreamWriter(fs);
                sw.Write(strXML);
                sw.Close();
                fs.Close();
            }


            // Only the first advert decides the markup; the others appear only through the XML
            // file.
            switch (list[0].Type.ToString())
            {
                case "1":
                    Response.Write("document.write('<object classid=\"clsid:d27cdb6e-ae6d-11cf-96b8-444553540000\" codebase=\"http://fpdownload.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=6,0,0,0\" width=\"760\" height=\"260\">');");
                    Response.Write("document.write('<param name=\"movie\" value=\"" + config.WebSite + list[0].FilePath + "\"><param name=\"quality\" value=\"high\">');");
                    Response.Write("document.write('<embed src=\"" + config.WebSite + list[0].FilePath + "\" quality=\"high\" width=\"100%\" height=\"100%\" type=\"application/x-shockwave-flash\" pluginspage=\"http://www.macromedia.com/go/getflashplayer\" />');");
                    Response.Write("document.write('</object>');");
                    break;
                default:


                    // A lone type-0 advert gets a plain linked image. With two or more type-0
                    // adverts, execution continues to the slideshow player below.
                    if (list[0].Type.ToString() == "0" && list.Count < 2)
                    {
                        Response.Write("document.write('<a href=\"" + list[0].Link + "\"><img src=\"" + config.WebSite + list[0].FilePath + "\" alt=\"" + list[0].Name + "\" border=\"0\" /></a>');");
                        break;
                    }

                    string h;
                    h = "100%";
                    string w;
                    w = "100%";
                    string bcastrConfig;
                    // Passed unchanged as the player's bcastr_config value, in both the param and
                    // embed forms.
                    bcastrConfig = "|2|||0xFFFFFF|0xFF6600||4|3|1|_self";

                    Response.Write("document.write('<object classid=\"clsid:d27cdb6e-ae6d-11cf-96b8-444553540000\" codebase=\"http://fpdownload.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=6,0,0,0\" width=\"" + w + "\" height=\"" + h + "\">');");
                    // The player fetches the list at config.WebSite + "image_xml_" + flag +
                    // ".xml", the same file name that GetXmlFilePath builds under the application
                    // root.
                    Response.Write("document.write('<param name=\"movie\" value=\"" + config.WebSite + "images/bcastr.swf?bcastr_xml_url=" + config.WebSite + "image_xml_" + flag + ".xml\"><param name=\"quality\" value=\"high\">');");
                    Response.Write("document.write('<param name=\"menu\" value=\"false\"><param name=wmode value=\"opaque\">');");
                    Response.Write("document.write('<param name=\"FlashVars\" value=\"bcastr_config=" + bcastrConfig + "\">');");
                    Response.Write("document.write('<embed src=\"" + config.WebSite + "images/bcastr.swf?bcastr_xml_url=" + config.WebSite + "image_xml_" + flag + ".xml\" wmode=\"opaque\" FlashVars=\"bcastr_config=" + bcastrConfig + "\" menu=\"false\" quality=\"high\" width=\"" + w + "\" height=\"" + h + "\" type=\"application/x-shockwave-flash\" pluginspage=\"http://www.macromedia.com/go/getflashplayer\" />');");
                    Response.Write("document.write('</object>');");
                    break;



            }


        }
        else
        {
            Response.Write("document.write('请登陆后台添加广告!');");
        }
    }

    /// <summary>
    /// Builds the path of image_xml_{flag}.xml under the application root. It returns null unless
    /// the file's directory equals that root, compared without case, so a flag containing a
    /// directory separator is refused. A null flag gives image_xml_.xml.
    /// </summary>
    private string GetXmlFilePath(string flag)
    {
        // The trailing separator is trimmed so the root compares equal to GetDirectoryName's
        // result, which has none.
        string baseDir = Path.GetFullPath(Server.MapPath("~")).TrimEnd(Path.DirectorySeparatorChar);
        string filePath = Path.GetFullPath(baseDir + "\\image_xml_" + flag + ".xml");
        if (!string.Equals(Path.GetDirectoryName(filePath), baseDir, StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }
        return filePath;






    }


}
