/*
 * Edits the site-wide configuration from the back office. On the first request it checks login and
 * the site_manage permission, and when action=update it runs Modify. Modify reads the posted form
 * into the stored Config and saves it. After a successful save it rewrites the statistics script,
 * regenerates the URL-rewrite rules in web.config, and may switch the database connection, then
 * redirects to a result page. When no redirect happens, Page_Load reloads the Config so the markup
 * can render the form from the config, sitemap and dbType properties.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using Jaldenia_Models;
using PelneTro;
using System.IO;
using System.Text.RegularExpressions;

public partial class office_setting : System.Web.UI.Page
{
    /// <summary>
    /// Holds the loaded Config; it is null until Page_Load or Modify assigns it, so the properties
    /// that read it only work after that.
    /// </summary>
    private Jaldenia_Models.Config _config = null;

	protected void Page_Load(object sender, EventArgs e)
	{
		// Like the inquiry page, updates arrive as a first request carrying action=update, not as
		// a postback.
		if (!IsPostBack)
		{
			//判是否登录
			if (!Common.IsLogin(Request.Cookies["use_id"]))
			{
				Response.Write("<script>window.location='index.aspx'</script>");
				return;
			}
			//检测是否有操作权限
			if (!Common.CheckPower(Request.Cookies["use_id"], "site_manage"))
			{
				Response.Redirect("error.aspx?err=抱歉，您没有操作权限！");
				return;
			}

			if (Request["action"] != null && Request["action"] == "update")
				Modify();

			// Response.Redirect ends the response by default, so this reload runs only when Modify
			// did not redirect, for example when saving failed.
			config = ConfigManager.GetConfig() ;
		}
	}

    protected Config config
    {
        get
        {
            return _config;
        }
        set
        {
            _config = value;
        }
    }

    /// <summary>
    /// Splits the stored sitemap setting into its six parts: index priority, index frequency,
    /// product priority, product frequency, category priority and category frequency. Modify stores
    /// them joined with '|'.
    /// </summary>
    protected string[] sitemap
    {
        get
        {
            string[] tempstr = new string[6];
            string tempmap = config.SiteMap;
            // A stored value such as "1|daily|0.8|daily|0.8|daily" is split as is, so the array
            // length follows the number of parts actually stored.
            if (tempmap != "")
            {
                tempstr = tempmap.Split('|');
            }
            else {
                // An empty setting gets the same defaults that Modify uses for missing form
                // fields.
                tempstr[0] = "1";
                tempstr[1] = "daily";
                tempstr[2] = "0.8";
                tempstr[3] = "daily";
                tempstr[4] = "0.8";
                tempstr[5] = "daily";
            }

            return tempstr;
            
        }
    }


    /// <summary>
    /// The database type currently in the app settings; Modify compares it with the posted dbtype
    /// to decide whether to switch.
    /// </summary>
    protected string dbType
    {
        get
        {
            return ConfigurationManager.AppSettings["dbtype"].ToString();
        }
    }

	#region 修改网站配置
	/// <summary>
	/// Starts from the saved config so that fields not posted keep or reset as the rules below say.
	/// Each form value is copied in, the config is saved, and on success the dependent files are
	/// updated before redirecting.
	/// </summary>
	private void Modify()
	{
		//获取原有站点配置
		config = ConfigManager.GetConfig();
		// Remembers the old pseudo-static flag so the redirect can report whether it changed.
		bool oldurlwrite = config.Urlrewrite;
		// 初始化基本站点信息
		config.CompanyName = Request["company_name"] != null ? Request["company_name"] : "";
		// The site address is kept in a local because Updatejs writes it into the statistics
		// script after saving.
		string weburl=Request["weburl"] != null ? Request["weburl"] : "";
		config.WebSite = weburl;
		//推荐产品数
        config.FeaProductNum = Request["featured_product_cnt"] == null ? 5 : Number(Request["featured_product_cnt"], config.FeaProductNum); //推荐产品设置
        config.NewProductNum = Request["new_product_cnt"] == null ? 5 : Number(Request["new_product_cnt"], config.NewProductNum); //最新产品
        config.OtherProductNum = Request["other_product_cnt"] == null ? 8 : Number(Request["other_product_cnt"], config.OtherProductNum); //公司其他产品
        config.ViewsStyle = Request["view_style"] == null ? 1 : Number(Request["view_style"], config.ViewsStyle);//浏览方式
        config.ProductNum = Request["product_num"] == null ? 0 : Number(Request["product_num"], config.ProductNum);//产品个数
        config.NewsNum = Request["news_num"] == null ? 0 : Number(Request["news_num"], config.NewsNum);//新闻个数
        config.ListNum = Request["list_num"] == null ? 0 : Number(Request["list_num"], config.ListNum);//栏目新闻个数

        // 初始化其他配置
        config.FlowCode = Request["flow_code"] != null ? Request["flow_code"] : ""; //流量统计
        config.CopyrightTime = Request["banquan"] != null ? Request["banquan"] : ""; //版权时间
        config.SerialNumber = Request["beian"] != null ? Request["beian"] : ""; //备案号码
        config.SmallImgWidth = Request["small_img_thumb_width"] == null ? 0 : Number(Request["small_img_thumb_width"], config.SmallImgWidth);
        config.SmallImgHeight = Request["small_img_thumb_height"] == null ? 0 : Number(Request["small_img_thumb_height"], config.SmallImgHeight);
        config.BigimgWidth = Request["middle_img_thumb_width"] == null ? 0 : Number(Request["middle_img_thumb_width"], config.BigimgWidth);
        config.BigimgHeight = Request["middle_img_thumb_height"] == null ? 0 : Number(Request["middle_img_thumb_height"], config.BigimgHeight);
        // Unlike the other numbers there is no keep-on-empty rule here; any posted value goes
        // straight through Convert.ToInt16.
        config.WaterMarkLocation = Request["watermark_location"] == null ? 0 : Convert.ToInt16(Request["watermark_location"]);//水印位置
        // 处理图片上传
        HttpPostedFile upfile = Request.Files.Get("watermark_value");
        string wpic = ConfigurationManager.AppSettings["wpic"];
        string newDbType = Request["dbtype"] != null ? Request["dbtype"] : "";

        // A selected file replaces the watermark image; Common.ImageUpload stores it under the
        // folder named by the wpic app setting and returns the value saved as WaterMarkPic.
        if (upfile.FileName != "") //上传文件
        {
            config.WaterMarkPic = Common.ImageUpload(upfile, Server.MapPath("~/"), wpic);
        }
        else //没有上传则判断是否删除
        {
            // With no new file, delimg1=1 removes the current watermark file from under the site
            // root and clears the setting.
            string delimg = Request["delimg1"] != null ? Request["delimg1"] : "0";
            if (delimg == "1")
            {
                string tmppicpath = config.WaterMarkPic;
                if (System.IO.File.Exists(Server.MapPath("~") + "\\" + tmppicpath))
                    System.IO.File.Delete(Server.MapPath("~") + "\\" + tmppicpath);
                config.WaterMarkPic = "";
            }
        }
        // Transparency defaults to 50 when the field is missing.
        config.Transparency = Request["watermark_transparency"] == null ? 50 : Number(Request["watermark_transparency"], config.Transparency); //不透明度
        config.NewsPicWidth = Request["news_img_thumb_width"] == null ? 0 : Number(Request["news_img_thumb_width"], config.NewsPicWidth);
        config.NewsPicHeight = Request["news_img_thumb_height"] == null ? 0 : Number(Request["news_img_thumb_height"], config.NewsPicHeight);
        config.ColumnPicWidth = Request["channel_img_thumb_width"] == null ? 0 : Number(Request["channel_img_thumb_width"], config.ColumnPicWidth);
        config.ColumnPicHeight = Request["channel_img_thumb_height"] == null ? 0 : Number(Request["channel_img_thumb_height"], config.ColumnPicHeight);
        // 初始化SMTP
        config.SmtpHost = Request["smtp_host"] != null ? Request["smtp_host"] : ""; //主机
        config.SmtpUserName = Request["smtp_user_name"] != null ? Request["smtp_user_name"] : ""; //用户名
        config.SmtpEmail = Request["smtp_email"] != null ? Request["smtp_email"] : ""; //发件人地址
        config.SmtpPassword = Request["smtp_password"] != null ? Request["smtp_password"] : ""; //密码
        config.Pro_showtype = Request["products_show_type"] != null ? Convert.ToInt32(Request["products_show_type"]) : 0;

        //自定义url格式
        config.Urlrename = Request["custom_url"] != null ? (Request["custom_url"] == "1" ? true : false) : true;
        //伪静态设置
        config.Urlrewrite = Request["pseudo_static"] != null ? (Request["pseudo_static"] == "1" ? true : false) : false;

        //获取地图信息
        String ind_time = (Request.Form.Get("ind_time") == null ? "1" : Request.Form.Get("ind_time"));
        String ind_freq = (Request.Form.Get("ind_freq") == null ? "daily" : Request.Form.Get("ind_freq"));
        String pro_time = (Request.Form.Get("pro_time") == null ? "0.8" : Request.Form.Get("pro_time"));
        String pro_freq = (Request.Form.Get("pro_freq") == null ? "daily" : Request.Form.Get("pro_freq"));
        String cat_time = (Request.Form.Get("cat_time") == null ? "0.8" : Request.Form.Get("cat_time"));
        String cat_freq = (Request.Form.Get("cat_freq") == null ? "daily" : Request.Form.Get("cat_freq"));

        // Stored in the same six-part '|' order that the sitemap property splits.
        config.SiteMap = ind_time + "|" + ind_freq + "|" + pro_time + "|" + pro_freq + "|" + cat_time + "|" + cat_freq;

        // 保存并反馈结果
        config.UpdateFlag = true;
        // Nothing after this runs when saving fails; the page then falls back to rendering the
        // reloaded config.
        if (ConfigManager.ModifyConfig(config))
        {
            Updatejs(weburl);

            // The rewrite rules are regenerated after every successful save, not only when the
            // flag changed.
            ChangeUrlWrite(config.Urlrewrite);
            string rewrite = "0";
            // rewrite=1 tells the result page that pseudo-static was switched on or off in this
            // save.
            if (oldurlwrite != config.Urlrewrite)
            {
                rewrite = "1";
            }

            //数据库设置修改判断
            if (dbType != newDbType && CutoverDB(newDbType))
            {
                // After a switch the session user is cleared and the result page sends the admin
                // back to the login index.
                Session["USER"] = null;
                Response.Redirect("successful.aspx?success=网站设置修改成功,数据库类型切换成功!&backurl=index.aspx&action=return&rewrite=" + rewrite);
            }
            
                // Reached both when no switch was needed and when CutoverDB returned false.
                Response.Redirect("successful.aspx?success=网站设置修改成功!&backurl=setting.aspx&action=return&rewrite=" + rewrite);
        }
    }
    #endregion

    /// <summary>
    /// 数字设置项：留空时保留原有设置
    /// </summary>
    private static int Number(string value, int stored)
    {
        // Returns the stored value for an empty string and otherwise parses with Convert.ToInt16.
        // Non-numeric text throws a FormatException, and values beyond the Int16 range throw an
        // OverflowException.
        return value == "" ? stored : Convert.ToInt16(value);
    }

    /// <summary>
    /// Writes the site address into js/statistics.js between @@@ markers; it does nothing when the
    /// address is empty or the file is missing.
    /// </summary>
    private void Updatejs(string url)
    {
        if (url != "")
        {
            string _path = Server.MapPath("~") + "\\js\\statistics.js";
            if (File.Exists(_path))
            {
                FileStream fs1 = File.Open(_path, FileMode.Open);
                StreamReader sr = new StreamReader(fs1);
                // The whole file is read and both reader and stream are closed before it is
                // reopened for writing.
                string _strf = sr.ReadToEnd();
                sr.Close();
                fs1.Close();
                //替换文件内容  
                fs1 = File.Open(_path, FileMode.Truncate);
                // The greedy .+ does not cross line breaks, so it spans from the first to the last
                // @@@ on one line. "x='@@@old@@@'" becomes "x='@@@" + url + "@@@'".
                string pattern = @"@@@.+@@@";//定义正则表达式模式      
                _strf = Regex.Replace(_strf, pattern, @"@@@" + url + @"@@@");//进行替换操做      
                StreamWriter sw = new StreamWriter(fs1);
                sw.Write(_strf);
                sw.Close();
                fs1.Close();
            }
        }
    }

    /// <summary>
    /// 切换数据库
    /// </summary>
    /// <param name="_type"></param>
    /// <returns></returns>
    public bool CutoverDB(string _type)
    {
        try
        {
            if (_type == "mssql")
            {
                String mssql_source = (Request.Form.Get("mssql_source") == null ? "" : Request.Form.Get("mssql_source"));
                String mssql_name = (Request.Form.Get("mssql_name") == null ? "" : Request.Form.Get("mssql_name"));
                String mssql_user = (Request.Form.Get("mssql_user") == null ? "" : Request.Form.Get("mssql_user"));
                String mssql_pwd = (Request.Form.Get("mssql_pwd") == null ? "" : Request.Form.Get("mssql_pwd"));
                // An SQL Server switch needs source, database name and user; the password may be
                // blank.
                if (mssql_source != "" && mssql_name != "" && mssql_user != "")
                {
                    String connectionString = "Data Source=" + mssql_source + ";Initial Catalog=" + mssql_name + ";User ID=" + mssql_user + ";Password=" + mssql_pwd;
                    XmlDocument doc = new XmlDocument();
                    String path = System.Web.HttpContext.Current.Request.PhysicalApplicationPath + "\\web.config";

                    String keyNodeXPath = "/configuration/connectionStrings/add[@name='?']";
                    String valueNodeXPath = "/configuration/appSettings/add[@key='?']";

                    doc.Load(path);
                    XmlNode keyNode = doc.SelectSingleNode(keyNodeXPath.Replace("?", "connStr"));
                    XmlNode valueNode = doc.SelectSingleNode(valueNodeXPath.Replace("?", "dbtype"));
                    // Both the type flag and the connection string are changed in the same
                    // document before one save, so they are written together.
                    valueNode.Attributes["value"].InnerText = "mssql";
                    keyNode.Attributes["connectionString"].InnerText = connectionString;
                    doc.Save(path);
                }
            }
            else
            {
                String oledb_path = (Request.Form.Get("oledb_path") == null ? "" : Request.Form.Get("oledb_path"));
                String oledb_pwd = (Request.Form.Get("oledb_pwd") == null ? "" : Request.Form.Get("oledb_pwd"));
                // Any type other than mssql is treated as an Access database whose path is taken
                // relative to the site root.
                if (oledb_path != "")
                {
                    oledb_path = Server.MapPath("~") + "\\" + oledb_path;
                    String connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + oledb_path + ";Jet OLEDB:Database Password=" + oledb_pwd;

                    XmlDocument doc = new XmlDocument();
                    String path = System.Web.HttpContext.Current.Request.PhysicalApplicationPath + "\\web.config";

                    String keyNodeXPath = "/configuration/connectionStrings/add[@name='?']";
                    String valueNodeXPath = "/configuration/appSettings/add[@key='?']";

                    doc.Load(path);
                    XmlNode keyNode = doc.SelectSingleNode(keyNodeXPath.Replace("?", "connStr"));
                    XmlNode valueNode = doc.SelectSingleNode(valueNodeXPath.Replace("?", "dbtype"));
                    valueNode.Attributes["value"].InnerText = "access";
                    keyNode.Attributes["connectionString"].InnerText = connectionString;
                    doc.Save(path);
                }
            }
            // Also returned when the required fields were blank and web.config was left unchanged.
            return true;
        }
        catch
        {
            return false;
        }
    }

    //处理url重写
    private void ChangeUrlWrite(bool urlwrite)
    {
        if (urlwrite)
        {
            //首先删除根目录下的静态文件
            if (File.Exists(Server.MapPath("~") + "\\index.html"))
                File.Delete(Server.MapPath("~") + "\\index.html");
            #region 伪静态
            // Theme pages are found under themes/<config.Template>; a page missing from the theme
            // is simply not copied.
            string inquirpath = Server.MapPath("~") + "\\themes\\" + config.Template + "\\inquiry.aspx";
            string searchpath = Server.MapPath("~") + "\\themes\\" + config.Template + "\\search.aspx";
            //复制咨询页面和搜索页面文件到根目录下
            if (File.Exists(inquirpath))
                File.Copy(inquirpath, Server.MapPath("~") + "\\inquiry.aspx", true);
            if (File.Exists(searchpath))
                File.Copy(searchpath, Server.MapPath("~") + "\\search.aspx", true);
            XmlDocument doc = new XmlDocument();
            string cpath = System.Web.HttpContext.Current.Request.PhysicalApplicationPath + "\\web.config";
            doc.Load(cpath);
            string xp = "/configuration/RewriterConfig/Rules";
            XmlNode rules = doc.SelectSingleNode(xp);
            // Clearing first means the rules always reflect the current folders and template, with
            // no duplicates from earlier saves.
            rules.RemoveAll();

            string backpath = ConfigurationManager.AppSettings["backpath"];
            XmlDocument folderDoc = new XmlDocument();
            folderDoc.Load(Server.MapPath("~") + "\\" + backpath + "\\custom_folder.xml");
            string infofolder = "";
            string productfolder = "";
            string categoryfolder = "";
            string columnfolder = "";

            xp = "/folder/item[@name='?']";
            if (folderDoc != null)
            {
                // Each folder name is the second attribute of its item in custom_folder.xml, as in
                // the inquiry page; it gets a trailing slash below unless empty.
                infofolder = folderDoc.SelectSingleNode(xp.Replace("?", "columncategoryinf")).Attributes[1].Value;
                productfolder = folderDoc.SelectSingleNode(xp.Replace("?", "product")).Attributes[1].Value;
                categoryfolder = folderDoc.SelectSingleNode(xp.Replace("?", "category")).Attributes[1].Value;
                columnfolder = folderDoc.SelectSingleNode(xp.Replace("?", "columncategory")).Attributes[1].Value;
            }
            infofolder = infofolder == "" ? "" : (infofolder + "/");
            productfolder = productfolder == "" ? "" : (productfolder + "/");
            categoryfolder = categoryfolder == "" ? "" : (categoryfolder + "/");
            columnfolder = columnfolder == "" ? "" : (columnfolder + "/");

            String separateHtml = "index,about-us,contact-us,sitemap";


            if (config.WebSite == "")
            {
                // An empty site address is derived from the current request URL by cutting at the
                // admin folder name, which Regex.Split treats as a pattern, and is saved at once.
                string[] ws = Regex.Split(Request.Url.AbsoluteUri, backpath);
                config.WebSite = ws[0];
                ConfigManager.ModifyConfig(config);
            }
            // Each page gets two rules: one with a two-letter language folder passed as dir, and
            // one without. For example "~/en/about-us.html" goes to "about-us.aspx?dir=en", and
            // "~/about-us.html" goes to "about-us.aspx?dir=".
            string[] pages = separateHtml.Split(',');
            for (int i = 0; i < pages.Length; i++)
            {
                XmlElement elerule = doc.CreateElement("RewriterRule");
                XmlElement eleforl = doc.CreateElement("LookFor");
                eleforl.InnerText = "~/([a-zA-Z]{2})/" + pages[i] + ".html";
                XmlElement elesend = doc.CreateElement("SendTo");
                elesend.InnerText = "~/themes/" + config.Template + "/" + pages[i] + ".aspx?dir=$1";
                elerule.AppendChild(eleforl);
                elerule.AppendChild(elesend);
                rules.AppendChild(elerule);

                elerule = doc.CreateElement("RewriterRule");
                eleforl = doc.CreateElement("LookFor");
                elesend = doc.CreateElement("SendTo");
                eleforl.InnerText = "~/" + pages[i] + ".html";
                elesend.InnerText = "~/themes/" + config.Template + "/" + pages[i] + ".aspx?dir=";
                elerule.AppendChild(eleforl);
                elerule.AppendChild(elesend);
                rules.AppendChild(elerule);
            }
            //信息
            XmlElement rule = doc.CreateElement("RewriterRule");
            XmlElement lookFor = doc.CreateElement("LookFor");
            lookFor.InnerText = "~/([a-zA-Z]{2})/" + infofolder + "column_inf-([0-9]{1,}).html";
            XmlElement sendTo = doc.CreateElement("SendTo");
            sendTo.InnerText = "~/themes/" + config.Template + "/content.aspx?dir=$1&id=$2";
            rule.AppendChild(lookFor);
            rule.AppendChild(sendTo);
            rules.AppendChild(rule);
            rule = doc.CreateElement("RewriterRule");
            lookFor = doc.CreateElement("LookFor");
            sendTo = doc.CreateElement("SendTo");
            lookFor.InnerText = "~/" + infofolder + "column_inf-([0-9]{1,}).html";
            sendTo.InnerText = "~/themes/" + config.Template + "/content.aspx?dir=&id=$1";
            rule.AppendChild(lookFor);
            rule.AppendChild(sendTo);
            rules.AppendChild(rule);
            //产品集合
            rule = doc.CreateElement("RewriterRule");
            lookFor = doc.CreateElement("LookFor");
            lookFor.InnerText = "~/([a-zA-Z]{2})/products-([0-9]{1,}).html";
            sendTo = doc.CreateElement("SendTo");
            sendTo.InnerText = "~/themes/" + config.Template + "/products.aspx?dir=$1&page=$2";
            rule.AppendChild(lookFor);
            rule.AppendChild(sendTo);
            rules.AppendChild(rule);
            rule = doc.CreateElement("RewriterRule");
            lookFor = doc.CreateElement("LookFor");
            sendTo = doc.CreateElement("SendTo");
            lookFor.InnerText = "~/products-([0-9]{1,}).html";
            sendTo.InnerText = "~/themes/" + config.Template + "/products.aspx?dir=&page=$1";
            rule.AppendChild(lookFor);
            rule.AppendChild(sendTo);
            rules.AppendChild(rule);
            
            //产品
            rule = doc.CreateElement("RewriterRule");
            lookFor = doc.CreateElement("LookFor");
            lookFor.InnerText = "~/([a-zA-Z]{2})/" + productfolder + "Product-([0-9]{1,}).html";
            sendTo = doc.CreateElement("SendTo");
            sendTo.InnerText = "~/themes/" + config.Template + "/product-show.aspx?dir=$1&id=$2";
            rule.AppendChild(lookFor);
            rule.AppendChild(sendTo);
            rules.AppendChild(rule);
            rule = doc.CreateElement("RewriterRule");
            lookFor = doc.CreateElement("LookFor");
            sendTo = doc.CreateElement("SendTo");
            lookFor.InnerText = "~/" + productfolder + "Product-([0-9]{1,}).html";
            sendTo.InnerText = "~/themes/" + config.Template + "/product-show.aspx?dir=&id=$1";
            rule.AppendChild(lookFor);
            rule.AppendChild(sendTo);
            rules.AppendChild(rule);
            //产品分类
            rule = doc.CreateElement("RewriterRule");
            lookFor = doc.CreateElement("LookFor");
            // Category URLs carry two numbers, the category id and then the page number.
            lookFor.InnerText = "~/([a-zA-Z]{2})/" + categoryfolder + "Category-([0-9]{1,})-([0-9]{1,}).html";
            sendTo = doc.CreateElement("SendTo");
            sendTo.InnerText = "~/themes/" + config.Template + "/category.aspx?dir=$1&category=$2&page=$3";
            rule.AppendChild(lookFor);
            rule.AppendChild(sendTo);
            rules.AppendChild(rule);
            rule = doc.CreateElement("RewriterRule");
            lookFor = doc.CreateElement("LookFor");
            sendTo = doc.CreateElement("SendTo");
            lookFor.InnerText = "~/" + categoryfolder + "Category-([0-9]{1,})-([0-9]{1,}).html";
            sendTo.InnerText = "~/themes/" + config.Template + "/category.aspx?dir=&category=$1&page=$2";
            rule.AppendChild(lookFor);
            rule.AppendChild(sendTo);
            rules.AppendChild(rule);
            
            //品牌
            rule = doc.CreateElement("RewriterRule");
            lookFor = doc.CreateElement("LookFor");
            lookFor.InnerText = "~/([a-zA-Z]{2})/brand-([0-9]{1,})-([0-9]{1,}).html";
            sendTo = doc.CreateElement("SendTo");
            sendTo.InnerText = "~/themes/" + config.Template + "/products.aspx?dir=$1&brand=$2&page=$3";
            rule.AppendChild(lookFor);
            rule.AppendChild(sendTo);
            rules.AppendChild(rule);
            rule = doc.CreateElement("RewriterRule");
            lookFor = doc.CreateElement("LookFor");
            sendTo = doc.CreateElement("SendTo");
            lookFor.InnerText = "~/brand-([0-9]{1,})-([0-9]{1,}).html";
            sendTo.InnerText = "~/themes/" + config.Template + "/products.aspx?dir=&brand=$1&page=$2";
            rule.AppendChild(lookFor);
            rule.AppendChild(sendTo);
            rules.AppendChild(rule);
           
            // The catch-all for any other .html path, sent to the root index.aspx, is appended
            // last, after every specific pattern.
            rule = doc.CreateElement("RewriterRule");
            lookFor = doc.CreateElement("LookFor");
            lookFor.InnerText = "~/(.*).html";
            sendTo = doc.CreateElement("SendTo");
            sendTo.InnerText = "~/index.aspx?url=$1";
            rule.AppendChild(lookFor);
            rule.AppendChild(sendTo);
            rules.AppendChild(rule);
            doc.Save(cpath);
            #endregion
        }
        else
        {
            //以下是非静态伪静态代码。
            XmlDocument doc = new XmlDocument();
            string cpath = System.Web.HttpContext.Current.Request.PhysicalApplicationPath + "\\web.config";
            doc.Load(cpath);
            string xp = "/configuration/RewriterConfig/Rules";
            XmlNode rules = doc.SelectSingleNode(xp);
            // RemoveAll also drops any attributes on the Rules node itself, not only its child
            // rules.
            rules.RemoveAll();
            doc.Save(cpath);
        }
    }
}
