/*
 * Lists installed site themes and switches the active one, rewriting URL rules to match. Page_Load
 * checks the login cookie and the theme_manage permission, runs Update when action=model, then
 * fills the shared modellist through ModelList and Getmodellist. Update stores the chosen folder
 * name in the site config, reloads settings and calls the page and user-control ClearData methods.
 * When URL rewriting is on, it also copies the theme's inquiry and search pages to the root and
 * regenerates every RewriterRule in web.config, with URL prefixes taken from custom_folder.xml
 * under the backpath folder. Getmodellist reads each theme folder's config.xml into a five-element
 * array per theme.
 */
using System;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Xml;
using Jaldenia_Models;
using PelneTro;
/// <summary>
///Theme 的摘要说明
/// </summary>
public partial class office_template : System.Web.UI.Page
{

    /// <summary>
    /// Static, so one list is shared across requests; each ModelList call replaces it, and it
    /// becomes null when Getmodellist catches an exception.
    /// </summary>
    protected static ArrayList modellist;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            #region 检查是否登陆
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Write("<script>window.location='index.aspx'</script>");
                return;
            }
            #endregion
            #region 检查权限
            if (!Common.CheckPower(Request.Cookies["use_id"], "theme_manage"))
            {
                Response.Redirect("error.aspx?err=对不起，您没有操作权限！");
                return;
            }
            #endregion

            if (Request["action"] != null && Request["action"] == "model")
            {
                Update();
            }

            ModelList();
        }
    }

    private void ModelList()
    {
        string rootfolder = Server.MapPath("~") + "//themes";
        modellist = new ArrayList();
        // The empty list assigned above is replaced by Getmodellist's result, which can be null.
        modellist = Getmodellist(rootfolder);
    }
    private void Update()
    {
        // The theme folder name, taken only from the query string.
        string dir = Request.QueryString["dir"];
        // themes\dir is resolved to a full path, which must lie inside the themes folder; for
        // dir=../bin the path leaves themes, and Response.Redirect ends the response so nothing
        // below runs.
        if (!Common.IsInsideFolder(Path.GetFullPath(Server.MapPath("~") + "\\themes\\" + dir), Server.MapPath("~/themes/")))
        {
            Response.Redirect("error.aspx?err=模板启用失败!");
        }
        Config info = ConfigManager.GetConfig();
        // The folder name becomes the active template and is reused in every rewrite target built
        // below.
        info.Template = dir;
        if (ConfigManager.ModifyConfig(info))
        {
            WebConfig.ModifyConfig();
            // These run only after the config save succeeded and settings were reloaded.
            BasePage.ClearData();
            BaseUserControl.ClearData();
            //更新web.config
            //修改rewrite规则
            if (info.Urlrewrite)
            {
                // A root index.html is removed whenever rewriting is on.
                if (File.Exists(Server.MapPath("~") + "\\index.html"))
                {
                    File.Delete(Server.MapPath("~") + "\\index.html");
                }
                string inquiry_path = Server.MapPath("~") + "\\themes\\" + info.Template + "\\inquiry.aspx";
                string search_path = Server.MapPath("~") + "\\themes\\" + info.Template + "\\search.aspx";
                if (File.Exists(inquiry_path))
                {
                    // The copies overwrite existing root files; a theme lacking either page leaves
                    // the previous root copy in place.
                    File.Copy(inquiry_path, Server.MapPath("~") + "\\inquiry.aspx", true);
                }
                if (File.Exists(search_path))
                {
                    File.Copy(search_path, Server.MapPath("~") + "\\search.aspx", true);
                }
                XmlDocument doc = new XmlDocument();
                // The application's web.config is edited in memory and saved back to the same path
                // at the end.
                string doc_path = HttpContext.Current.Request.PhysicalApplicationPath + "\\web.config";
                doc.Load(doc_path);
                string select = @"/configuration/RewriterConfig/Rules";
                XmlNode rules = doc.SelectSingleNode(select);
                // RemoveAll drops every child rule and any attributes on Rules, so rules from the
                // previous theme do not survive the rebuild.
                rules.RemoveAll();
                string backpath = ConfigurationManager.AppSettings["backpath"];
                XmlDocument folderDoc = new XmlDocument();
                // custom_folder.xml is read from the folder named by the backpath app setting.
                folderDoc.Load(Server.MapPath("~") + "\\" + backpath + "\\" + "custom_folder.xml");

                string columncategoryinf = "";
                string product = "";
                string category = "";
                string columncategory = "";
                // The ? placeholder is replaced by each item name, e.g.
                // /folder/item[@name='product'].
                select = "/folder/item[@name='?']";
                if (folderDoc != null)
                {
                    // Reads the second attribute of each item by position, so attribute order in
                    // custom_folder.xml matters.
                    columncategoryinf = folderDoc.SelectSingleNode(select.Replace("?", "columncategoryinf")).Attributes[1].Value;
                    product = folderDoc.SelectSingleNode(select.Replace("?", "product")).Attributes[1].Value;
                    category = folderDoc.SelectSingleNode(select.Replace("?", "category")).Attributes[1].Value;
                    columncategory = folderDoc.SelectSingleNode(select.Replace("?", "columncategory")).Attributes[1].Value;
                }
                // A non-empty prefix gains a trailing slash, e.g. info becomes info/ and the
                // article pattern becomes ~/([a-zA-Z]{2})/info/column_inf-([0-9]{1,}).html; an
                // empty prefix adds nothing.
                columncategoryinf = columncategoryinf == "" ? "" : columncategoryinf + "/";
                product = product == "" ? "" : product + "/";
                category = category == "" ? "" : category + "/";
                columncategory = columncategory == "" ? "" : columncategory + "/";

                string basepages = "index,about-us,contact-us,sitemap";
                if (info.WebSite == "")
                {
                    string[] path = System.Text.RegularExpressions.Regex.Split(Request.Url.AbsoluteUri, backpath);
                    info.WebSite = path[0];
                    ConfigManager.ModifyConfig(info);

                }
                //基本页面
                XmlElement rule;
                XmlElement lookfor;
                XmlElement sendto;
                // Each base page gets two rules: one with a two-letter language folder passed as
                // dir, and one at the root sending an empty dir, e.g. ~/en/about-us.html maps to
                // the theme's about-us.aspx?dir=en.
                foreach (string s in basepages.Split(','))
                {
                    rule = doc.CreateElement("RewriterRule");
                    lookfor = doc.CreateElement("LookFor");
                    lookfor.InnerText = "~/([a-zA-Z]{2})/" + s + ".html";
                    sendto = doc.CreateElement("SendTo");
                    sendto.InnerText = "~/themes/" + info.Template + "/" + s + ".aspx?dir=$1";
                    rule.AppendChild(lookfor);
                    rule.AppendChild(sendto);
                    rules.AppendChild(rule);

                    rule = doc.CreateElement("RewriterRule");
                    lookfor = doc.CreateElement("LookFor");
                    sendto = doc.CreateElement("SendTo");
                    lookfor.InnerText = "~/" + s + ".html";
                    sendto.InnerText = "~/themes/" + info.Template + "/" + s + ".aspx?dir=";
                    rule.AppendChild(lookfor);
                    rule.AppendChild(sendto);
                    rules.AppendChild(rule);

                }
                //文章第二版
                XmlElement column_inf_2_search;
                XmlElement column_inf_2_content;
                // Article pages pass the numeric id as $2 in the language form and as $1 in the
                // root form.
                column_inf_2_search = doc.CreateElement("RewriterRule");
                lookfor = doc.CreateElement("LookFor");
                lookfor.InnerText = "~/([a-zA-Z]{2})/" + columncategoryinf + "column_inf-([0-9]{1,}).html";
                column_inf_2_content = doc.CreateElement("SendTo");
                column_inf_2_content.InnerText = "~/themes/" + info.Template + "/content.aspx?dir=$1&id=$2";
                column_inf_2_search.AppendChild(lookfor);
                column_inf_2_search.AppendChild(column_inf_2_content);
                rules.AppendChild(column_inf_2_search);
                column_inf_2_search = doc.CreateElement("RewriterRule");
                lookfor = doc.CreateElement("LookFor");
                column_inf_2_content = doc.CreateElement("SendTo");
                lookfor.InnerText = "~/" + columncategoryinf + "column_inf-([0-9]{1,}).html";
                column_inf_2_content.InnerText = "~/themes/" + info.Template + "/content.aspx?dir=&id=$1";
                column_inf_2_search.AppendChild(lookfor);
                column_inf_2_search.AppendChild(column_inf_2_content);
                rules.AppendChild(column_inf_2_search);

                //--产品列表页
                XmlElement product_search;
                XmlElement product_content;
                product_search = doc.CreateElement("RewriterRule");
                lookfor = doc.CreateElement("LookFor");
                // Product list pages use no custom prefix, and the number is the page index.
                lookfor.InnerText = "~/([a-zA-Z]{2})/products-([0-9]{1,}).html";
                product_content = doc.CreateElement("SendTo");
                product_content.InnerText = "~/themes/" + info.Template + "/products.aspx?dir=$1&page=$2";
                product_search.AppendChild(lookfor);
                product_search.AppendChild(product_content);
                rules.AppendChild(product_search);
                product_search = doc.CreateElement("RewriterRule");
                lookfor = doc.CreateElement("LookFor");
                product_content = doc.CreateElement("SendTo");
                lookfor.InnerText = "~/products-([0-9]{1,}).html";
                product_content.InnerText = "~/themes/" + info.Template + "/products.aspx?dir=&page=$1";
                product_search.AppendChild(lookfor);
                product_search.AppendChild(product_content);
                rules.AppendChild(product_search);
                //--产品内容页
                XmlElement product_2_search;
                XmlElement product_2_content;
                product_2_search = doc.CreateElement("RewriterRule");
                lookfor = doc.CreateElement("LookFor");
                // Product detail URLs put the product prefix before Product-<id>.
                lookfor.InnerText = "~/([a-zA-Z]{2})/" + product + "Product-([0-9]{1,}).html";
                product_2_content = doc.CreateElement("SendTo");
                product_2_content.InnerText = "~/themes/" + info.Template + "/product-show.aspx?dir=$1&id=$2";
                product_2_search.AppendChild(lookfor);
                product_2_search.AppendChild(product_2_content);
                rules.AppendChild(product_2_search);
                product_2_search = doc.CreateElement("RewriterRule");
                lookfor = doc.CreateElement("LookFor");
                product_2_content = doc.CreateElement("SendTo");
                lookfor.InnerText = "~/" + product + "Product-([0-9]{1,}).html";
                product_2_content.InnerText = "~/themes/" + info.Template + "/product-show.aspx?dir=&id=$1";
                product_2_search.AppendChild(lookfor);
                product_2_search.AppendChild(product_2_content);
                rules.AppendChild(product_2_search);
                //--产品分类搜索
                XmlElement category_search_search;
                XmlElement category_search_content;
                category_search_search = doc.CreateElement("RewriterRule");
                lookfor = doc.CreateElement("LookFor");
                // Two numbers are captured, category then page, e.g. Category-5-2.html gives
                // category=5&page=2.
                lookfor.InnerText = "~/([a-zA-Z]{2})/" + category + "Category-([0-9]{1,})-([0-9]{1,}).html";
                category_search_content = doc.CreateElement("SendTo");
                category_search_content.InnerText = "~/themes/" + info.Template + "/category.aspx?dir=$1&category=$2&page=$3";
                category_search_search.AppendChild(lookfor);
                category_search_search.AppendChild(category_search_content);
                rules.AppendChild(category_search_search);
                category_search_search = doc.CreateElement("RewriterRule");
                lookfor = doc.CreateElement("LookFor");
                category_search_content = doc.CreateElement("SendTo");
                lookfor.InnerText = "~/" + category + "Category-([0-9]{1,})-([0-9]{1,}).html";
                category_search_content.InnerText = "~/themes/" + info.Template + "/category.aspx?dir=&category=$1&page=$2";
                category_search_search.AppendChild(lookfor);
                category_search_search.AppendChild(category_search_content);
                rules.AppendChild(category_search_search);
                //--产品品牌释放
                XmlElement brand_search;
                XmlElement brand_content;
                //如果是语言站进入的
                brand_search = doc.CreateElement("RewriterRule");
                lookfor = doc.CreateElement("LookFor");
                // Brand pages reuse products.aspx, with brand and page parameters instead of a
                // category.
                lookfor.InnerText = "~/([a-zA-Z]{2})/brand-([0-9]{1,})-([0-9]{1,}).html";
                brand_content = doc.CreateElement("SendTo");
                brand_content.InnerText = "~/themes/" + info.Template + "/products.aspx?dir=$1&brand=$2&page=$3";
                brand_search.AppendChild(lookfor);
                brand_search.AppendChild(brand_content);
                rules.AppendChild(brand_search);
                brand_search = doc.CreateElement("RewriterRule");
                lookfor = doc.CreateElement("LookFor");
                brand_content = doc.CreateElement("SendTo");
                lookfor.InnerText = "~/brand-([0-9]{1,})-([0-9]{1,}).html";
                brand_content.InnerText = "~/themes/" + info.Template + "/products.aspx?dir=&brand=$1&page=$2";
                brand_search.AppendChild(lookfor);
                brand_search.AppendChild(brand_content);
                rules.AppendChild(brand_search);
                XmlElement index;
                XmlElement index_content;
                index = doc.CreateElement("RewriterRule");
                lookfor = doc.CreateElement("LookFor");
                // This catch-all is appended after all the specific rules and maps any other .html
                // path to index.aspx with the path as url, e.g. ~/foo.html becomes
                // index.aspx?url=foo.
                lookfor.InnerText = "~/(.*).html";
                index_content = doc.CreateElement("SendTo");
                index_content.InnerText = "~/index.aspx?url=$1";
                index.AppendChild(lookfor);
                index.AppendChild(index_content);
                rules.AppendChild(index);
                // Writing web.config makes ASP.NET restart the application, which loads the new
                // rules.
                doc.Save(doc_path);
            }

            // The success redirect is issued whether or not rewriting is on.
            Response.Redirect("successful.aspx?success=模板已启用!&backurl=template.aspx&action=return");//成功情况
        }
        else
        {
            Response.Redirect("error.aspx?err=模板启用失败!");//失败情况
        }
    }
    /// <summary>
    /// 模板文件列表
    /// </summary>
    /// <returns></returns>
    public static ArrayList Getmodellist(string path)
    {

        // Any exception while reading themes, such as a config.xml missing one of the expected
        // tags, makes the method return null instead of a partial list.
        try
        {
            ArrayList list = new ArrayList();

            if (Directory.Exists(path))
            {
                DirectoryInfo dir = new DirectoryInfo(path);
                DirectoryInfo[] dirtemp = dir.GetDirectories();
                for (int i = 0; i < dirtemp.Length; i++)
                {

                    string filepath = Path.Combine(dirtemp[i].FullName, "config.xml");
                    // The path is cut at the text themes and the rest kept, e.g.
                    // C:\site\themes\blue\screenshot.jpg gives \blue\screenshot.jpg, which is then
                    // appended to the site URL after /themes.
                    string screenshot = Path.Combine(dirtemp[i].FullName, "screenshot.jpg").Replace("themes", "$").Split('$')[1];
                    // The config is read again for every theme folder, before checking whether
                    // config.xml exists.
                    Config config = PelneTro.ConfigManager.GetConfig();
                    string siteRootUrl = config.WebSite.TrimEnd('/');
                    screenshot = siteRootUrl + "/themes" + screenshot;

                    if (File.Exists(filepath))
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.Load(filepath);
                        string themeTitle;
                        // Joins the first text node of theme_title, theme_version and theme_author
                        // as title, version, then "by" author.
                        themeTitle = doc.GetElementsByTagName("theme_title")[0].ChildNodes[0].Value + " " + doc
                            .GetElementsByTagName("theme_version")[0].ChildNodes[0].Value + " by " + doc.GetElementsByTagName("theme_author")[0].ChildNodes[0].Value;
                        // Array slots: screenshot URL, title, description, folder name, and the
                        // active template name (empty when unset).
                        string[] m = new string[5];
                        m[0] = screenshot;
                        m[1] = themeTitle;
                        m[2] = doc.GetElementsByTagName("theme_description")[0].ChildNodes[0].Value;
                        m[3] = dirtemp[i].Name;
                        m[4] = config.Template == null ? "" : config.Template;
                        list.Add(m);
                    }

                }

            }
            return list;

        }
        catch (Exception)
        {
            return null;
        }
    }
}
