/*
 * Regenerates the public site as static HTML files. For each enabled language it requests every
 * themed .aspx page over HTTP, saves the returned markup under the site root, and then has
 * make_html write a sitemap and a feed. The work is split into batches of refurbish_num pages. At
 * the end of a batch the page writes a script that reloads it with action=continue, the number of
 * slots done and the progress, and the next request walks the same lists again, skipping slots
 * already done. A start request loads the product, category, column, column entry and brand lists
 * into static fields and counts the total pages so that each page adds an equal share to the
 * progress bar; continue requests reuse those static fields, which live for the application
 * process and are shared by all requests to this page. An action=sitemap request rebuilds only the
 * sitemap and feed and redirects.
 */
using System;
using System.Configuration;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using Jaldenia_Models;
using PelneTro;
using System.Net;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

public partial class office_make_html : System.Web.UI.Page
{
    /// <summary>
    /// Works only on the first GET, not on postbacks. The action query value picks the mode:
    /// sitemap rebuilds only the sitemap and feed, start clears the shared counters for a new run,
    /// and continue restores the counters that RefurbishPage put in the URL. Unless the sitemap
    /// branch redirects, CreatePage follows.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        { 
            // Without a valid login cookie the response is only a script that sends the browser to
            // index.aspx, and the method returns before anything is generated.
            if(!Common.IsLogin(Request.Cookies["use_id"])){
                Response.Write("<script>window.location='index.aspx'</script>"); 
                return;
            }
            if (Request.QueryString["action"] == "sitemap")
            {
                // CreateSitemap ends with Response.Redirect, which ends the request, so CreatePage
                // is not reached in this mode.
                CreateSitemap();
            }  
            // 如果重新生成,初化相关参数
            if (Request.QueryString["action"] == "start")
            {
                // These fields are static and keep their values between requests, so a new run has
                // to clear the failure list, slot counter and progress left over from the previous
                // run.
                errpage_content = ""; // 生成页面失败的保存内容
                page_num_now = 0;  // 生成页面的数量
                
                progress_now = 0; // 生成进度

            }
            //如果继续生成则取得继续处理页面的相关参数
            if (Request.QueryString["action"] == "continue")
            {
                //=============================Start=============================
                string str = Request.QueryString["pagenum"] == null ? "0" : Request.QueryString["pagenum"];
                // A missing pagenum falls back to 0, which makes the run start from the first
                // slot. A value that is not a number makes Convert throw.
                page_num_now = Convert.ToInt32(str);

                //生成进度
                str = Request.QueryString["progress"] == null ? "0.00" : Request.QueryString["progress"];
                // This value only seeds progress_now. The bar itself continues from
                // temp_pagecount, which the static field still holds from the earlier batch, and
                // progress_now is overwritten from it after the next page.
                progress_now = Convert.ToDouble(str);
                //=============================End===============================
            }
            // Reached on start, continue and also on a request with no action, which then resumes
            // from whatever page_num_now the static field holds.
            CreatePage();
        }
    }

    /// <summary>
    /// 生成营销页面
    /// </summary>
    private void CreatePage()
    {
        //如果启用了伪静态则提示
        Config config_model = ConfigManager.GetConfig();

        // With URL rewriting enabled, pages are served dynamically, so the run stops here and the
        // user is sent to the success page with that message.
        if (config_model.Urlrewrite)
        {
            Response.Redirect("successful.aspx?success=伪静态不需要生成营销页面!&backurl=setting.aspx&action=return");
            return;
        }
       

		// flag=1 in the query string makes WebConfig.ModifyConfig run before any generation, on
		// start and continue requests alike.
		if (Request.QueryString["flag"] == "1")
		{
			WebConfig.ModifyConfig();			
		}
        
        // The scripts written later look up an element with id create_inf and call setPgb. The
        // only markup written before them is this file, read with the server's default encoding
        // and sent as the top of the response.
        string passbarfile = Server.MapPath("passbar.htm");

        System.IO.StreamReader sr = new System.IO.StreamReader(passbarfile, Encoding.Default);
        string passbar = sr.ReadToEnd();
        Response.Write(passbar);
        sr.Close();
        // Flushing sends the page shell at once, so the browser shows the progress area while
        // generation is still running.
        Response.Flush();

        string info="";

        ///=====> ( start --II )

        //取得数据库操作对象
        config_model = ConfigManager.GetConfig();

        // Only a start request loads the data lists. Continue requests go straight on with the
        // lists still held in the static fields from the start request of the run.
        if (Request.QueryString["action"] == "start")
        {
            // start 用于启动和重启
            info = "获取页面数据,请稍候(首次生成耗时可能稍长)...";
            Response.Write("<script>document.getElementById(\"create_inf\").innerHTML=\"" + info + "\";</script>");
            Response.Flush();

            // When UpdateFlag is false, GetMake_HtmlByFlag is tried first. Its result is used only
            // if it has at least five items, cast in the order product, category, column, column
            // entry, brand. Otherwise, or when UpdateFlag is true, each list is fetched by its own
            // call.
            if (config_model.UpdateFlag == false)
            {
                ArrayList arr = make_html.GetMake_HtmlByFlag();
                if (arr != null && arr.Count > 4)
                {
                    product = (IList<Jaldenia_Models.Product>)arr[0];
                    category = (IList<Category>)arr[1];
                    column = (IList<ColumnCategory>)arr[2];
                    columninf = (IList<ColumnCategoryInf>)arr[3];
                    brand = (IList<ProductBrand>)arr[4];
                }
                else
                {
                    product = make_html.Getproduct();
                    category = make_html.Getcategory();
                    column = make_html.Getcolumn();
                    columninf = make_html.Getcolumninf();
                    brand = make_html.Getbrand();
                }
            }
            else
            {
                product = make_html.Getproduct();
                category = make_html.Getcategory();
                column = make_html.Getcolumn();
                columninf = make_html.Getcolumninf();
                brand = make_html.Getbrand();
            }

        }


        //所有固定页面文件名称
        string pages = "index,about-us,contact-us,sitemap";
        // Subfolder names for groups of generated files, filled from custom_folder.xml below. An
        // empty name keeps those files directly in the language folder.
        string column_info = "";
        string products_info = "";
        string category_info = "";
        string column_category = "";

        //获得自定义目录配置

        string backpath = ConfigurationManager.AppSettings["backpath"];
        // custom_folder.xml is read from the folder named by the backpath app setting, under the
        // application root.
        XmlDocument xml = new XmlDocument();
        // With no resolver, external DTDs and entities referenced by the file are not fetched
        // while loading.
        xml.XmlResolver = null;
        xml.Load(Server.MapPath("~")+"\\"+backpath+"\\custom_folder.xml");


        // The ? is replaced by an item name; for example, product gives
        // /folder/item[@name='product'].
        string xPathString = @"/folder/item[@name='?']";
        if (xml != null)
        {
            // The folder name is the item's second attribute (index 1), so the attribute order in
            // the XML matters. A missing item makes SelectSingleNode return null, and this line
            // throws.
            column_info = xml.SelectSingleNode(xPathString.Replace("?", "columncategoryinf")).Attributes[1].Value;
            products_info = xml.SelectSingleNode(xPathString.Replace("?", "product")).Attributes[1].Value;
            category_info = xml.SelectSingleNode(xPathString.Replace("?", "category")).Attributes[1].Value;
            column_category = xml.SelectSingleNode(xPathString.Replace("?", "columncategory")).Attributes[1].Value;
        }

        //如果folder 不为空则在末尾加上目录分隔符
        column_info = column_info == "" ? "" : column_info + "\\";
        // Non-empty names get a trailing backslash so they can be placed straight before a file
        // name; for example, items becomes items\, and an empty name stays empty. The rule is the
        // same for all four folders.
        products_info = products_info == "" ? "" : products_info + "\\";
        category_info = category_info == "" ? "" : category_info + "\\";
        column_category = column_category == "" ? "" : column_category + "\\";
        
        //空的话，需要自动写值
        if (config_model.WebSite == "")
        {
            string[] strseq = System.Text.RegularExpressions.Regex.Split(Request.Url.AbsoluteUri, backpath);
            config_model.WebSite = strseq[0];

            //写数据库
            ConfigManager.ModifyConfig(config_model);
        }
        //=====> ( end --II )
        //定义所有语言
        IList<Language> languages = LanguageManager.GetLanguageByState("1");
        // Only languages with state 1 are generated. If the call returns null, nothing is
        // generated and no completion message is written.
        if (languages != null)
        {
            //生成页面执行JS脚本
            string program = "<script>setPgb('pgbMain','{0}');</script>";

            #region 如果重新生成则进行数据整理
            // 如果开始生成则计算营销页面的数量
            if (Request.QueryString["action"] == "start")
            {

                //拷贝询盘页和搜索页模板
                string template_inquiry = Server.MapPath("~") + "\\themes\\" + config_model.Template + "\\inquiry.aspx";
                // These two pages are not rendered to HTML. The theme's .aspx files are copied to
                // the site root instead, replacing the root copies. A theme without one of them
                // leaves that root file as it is.
                string template_search = Server.MapPath("~") + "\\themes\\" + config_model.Template + "\\search.aspx";

                if (System.IO.File.Exists(template_inquiry))
                {
                    System.IO.File.Copy(template_inquiry, Server.MapPath("~") + "\\inquiry.aspx", true);
                }
                if (System.IO.File.Exists(template_search))
                {
                    System.IO.File.Copy(template_search, Server.MapPath("~") + "\\search.aspx", true);
                }

                // The count is summed over all languages, since every list below is generated once
                // for each language.
                pagecount = 0; //重置营销页面的数量


                //判断这些数据是按照语言的管理的，所以每种语言都需要生成这些页面
                foreach (Language language in languages)
                {
                    #region 计算所有生成的页面数量

                    /// --------->(计算所有生成页面的数量   start)

                    //计算页面总数//静态页面的大小
                    foreach (string s in pages.Split(','))
                    {
                        // Each fixed page name counts as one file per language, four in all.
                        pagecount++;
                    }

                    //计算栏目数
                    if (column != null)
                    {
                        // Each column is sized with the same type rules as the generation pass, so
                        // that its pages get their share of the progress bar.
                        foreach (ColumnCategory columncategory in column)
                        {
                            // Type 1 is a cover page, which is one file. Types 0 and 3 are list
                            // columns that get one file per page of entries. Any other type falls
                            // through with per_page = 0.
                            if (columncategory.Type.ToString() == "1")
                            {
                                pagecount++;
                                continue;
                            }
                            
                            // The column's entries are fetched only to size its list pages. A null
                            // result adds no pages for that column.
                            IList<ColumnCategoryInf> infcheck = ColumnCategoryInfManager.GetColumnCategoryInfByWhere("columncategoryid=" + columncategory.Id);
                            if (infcheck != null)
                            {
                                int per_page = 0;

                                //列表页
                                if (columncategory.Type.ToString() == "0")
                                {
                                    // As in the generation pass below: type 0 takes NewsNum, type 3 ListNum.
                                    per_page = config_model.NewsNum;
                                }
                                else if (columncategory.Type.ToString() == "3")
                                {
                                    per_page = config_model.ListNum;
                                }

                                //计算页数
                                int linenum = infcheck.Count % per_page > 0 ? infcheck.Count / per_page + 1 : infcheck.Count / per_page;
                                // Pages are the entry count divided by per_page, rounded up, with
                                // a minimum of one. For example, 25 entries at 10 per page give 2,
                                // plus 1 for the remainder, so 3 pages. 0 entries give 0, which is
                                // raised to 1 because an empty list still gets a page.
                                linenum = linenum == 0 ? 1 : linenum;

                                for (int l = 1; l <= linenum; l++)
                                {
                                    pagecount++;
                                }
                            }
                        }
                    }
                    //计算自定义栏目数
                    if (columninf != null)
                    {
                        // Each column entry adds one content page.
                        foreach (ColumnCategoryInf inf in columninf)
                        {
                            pagecount++;
                        }
                    }
                    //计算产品总数
                    if (product != null)
                    {
                        //将页面分页
                        int linenum = product.Count % config_model.ProductNum > 0 ? product.Count / config_model.ProductNum + 1 : product.Count / config_model.ProductNum;
                        // Product list pages use ProductNum per page with the same rounding. For
                        // example, 45 products at 20 per page give 3 pages, and no products still
                        // give 1.
                        linenum = linenum == 0 ? 1 : linenum;

                        for (int l = 1; l <= linenum; l++)
                        {
                            pagecount++;
                        }
                    }
                    //计算每个产品数
                    if (product != null)//产品详细页
                    {
                        // Each product adds one detail page.
                        foreach (Product p in product)
                        {
                            pagecount++;
                        }
                    }
                    //计算栏目数量
                    if (category != null)
                    {
                        foreach (Category category1 in category)
                        {
                            // For this count, a category's products are found through its child
                            // categories, whose ids are joined into a comma list such as 4,7,9. A
                            // null child list adds no pages for that category.
                            IList<Category> categorycheck = CategoryManager.GetCategorysByParentId(category1.Id.ToString());
                            if (categorycheck != null)
                            {
                                string childIds = "";
                                foreach (Category c in categorycheck)
                                {
                                    childIds += c.Id.ToString() + ",";
                                }
                                //计算产品及其子栏目
                                childIds = childIds.TrimEnd(',');
                                IList<Product> productcheck = make_html.GetProductByCategoryId(childIds);
                                if (productcheck != null)
                                {
                                    //将页面分页
                                    int linenum = productcheck.Count % config_model.ProductNum > 0 ? productcheck.Count / config_model.ProductNum + 1 : productcheck.Count / config_model.ProductNum;
                                    linenum = linenum == 0 ? 1 : linenum;

                                    for (int l = 1; l <= linenum; l++)
                                    {
                                        pagecount++;
                                    }
                                }
                            }
                        }
                    }
                    //计算品牌数量
                    if (brand != null)
                    {
                        foreach (ProductBrand b in brand)
                        {
                            // Each brand is sized from its own products, with ProductNum per page
                            // and a minimum of one page.
                            IList<Product> productcheck = make_html.GetProductByBrandId(b.Id.ToString());
                            if (productcheck != null)
                            {
                                //将页面分页
                                int linenum = productcheck.Count % config_model.ProductNum > 0 ? productcheck.Count / config_model.ProductNum + 1 : productcheck.Count / config_model.ProductNum;
                                linenum = linenum == 0 ? 1 : linenum;

                                for (int l = 1; l <= linenum; l++)
                                {
                                    pagecount++;
                                }
                            }
                        }
                    }
                    //配置文件生成的文件数量(包含 机器地图和新闻订阅的页数)
                    pagecount++;
                    /// <---------(计算所有生成页面的数量    end)

                    #endregion
                }

                // Each page adds the same share of 100. For example, 400 pages give 0.25 per page.
                temp_num = 100.0 / (pagecount == 0 ? 1 : pagecount);   // 每条记录所占的进度,分母不能为零
                // The bar starts at one share, so the value shown with the first page already
                // includes it. With 4 pages it reads 25, 50, 75, then 100.
                temp_pagecount = temp_num; //定义进度显示从多少开始
                info = "数据获取完毕,开始生成页面...";
                Response.Write("<script>document.getElementById(\"create_inf\").innerHTML=\"" + info + "\";</script>");
                Response.Flush();
            }
            #endregion


            #region 生成静态页面
            //生成语言页面记数器
            int slot_index = 0;
            // slot_index restarts from zero on every request so it can be compared with
            // page_num_now. num_current counts only the pages made in this request, for the batch
            // limit.
            int num_current = 0; //刷新标记

            //清除数据
            BasePage.ClearData();
            BaseUserControl.ClearData();


            // Every request walks all languages and lists in the same order as the count above.
            // That order must stay the same between start and continue requests, or the slot
            // numbers would point at different pages. The default language is written to the site
            // root, and other languages to their Directory subfolder.
            foreach(Language language in languages)
            {            
                //生成语言目录
                string folder = !language._Default ? language.Directory : "";
                #region 创建静态页面(所有固定页面)

                /// --------->(创建静态页面   start)

                foreach (string s in pages.Split(','))
                {
                    //计算页面的总和
                    if (++slot_index > page_num_now)
                    {
                        // page_num_now is raised before the page is made, so a batch that stops
                        // right after it resumes with the next slot. For example, a batch that
                        // ends after slot 300 reloads with pagenum=300, and the next request skips
                        // slots 1 to 300.
                        ++page_num_now;
                        //生成页面的实际路径及HTML生成存储的目录路径
                        string url = config_model.WebSite + "themes/" + config_model.Template + "/" + s + ".aspx?languageid=" + language.Id;
                        string fna = Server.MapPath("~") + (folder!="" ? "\\"+folder : "") + "\\" + s + ".html";
                        string res = "";

                        //如果生成成功则输出信息
                        if (Create(url, fna))
                        {
                            // On success the status line is replaced by this file's name, and only
                            // the latest success stays visible.
                            info = "√ 生成成功 <label style='font-family: Arial, Helvetica, sans-serif'> " + folder + "/" + s + ".html</label>";

                            //如果生成成功则输出信息
                            res = "<script>document.getElementById(\"create_inf\").innerHTML=\"" + info + "\";</script>";
                        }
                        else
                        {
                            // Failures are not shown at once. They collect in errpage_content,
                            // which survives the batch reloads, and are listed after the
                            // completion message.
                            info = "<div class='fault'>⊙ 生成失败 <label style='font-family: Arial, Helvetica, sans-serif'> " + folder + "\\" + s + ".html</label></div>";

                            //将生成的错误页面添加到全局出错信息中
                            errpage_content += info;
                        }
                        //显示当前进度
                        res += string.Format(program, Convert.ToInt32(temp_pagecount));


                        // res holds the status script, on success only, and the bar update. The
                        // bar shows the running value rounded to a whole number before it is
                        // raised for the next page.
                        Response.Write(res);
                        Response.Flush();

                        //计算进度
                        temp_pagecount += temp_num;
                        // progress_now copies the running value so that RefurbishPage can carry it
                        // in the reload URL.
                        progress_now = temp_pagecount;

                        // After this request has made refurbish_num pages, a reload script is
                        // written and the method returns, which ends the request. The reloaded
                        // page then continues after page_num_now.
                        ++num_current;
                        //如果达到刷新次数则进行页面刷新
                        if (num_current == refurbish_num)
                        {

                            RefurbishPage();
                            return;
                        }
                    }
                }
                /// <---------(创建静态页面    end)
                #endregion

                #region  目录列表(产品列表和新闻列表)

                /// --------->(创建静态页面   start)

                if (column != null)
                {
                    // Here a whole column takes one slot, whatever its number of list pages, while
                    // each file it produces still adds one share to the bar and one to
                    // num_current.
                    foreach (ColumnCategory columncategory in column)
                    {
                        if (++slot_index > page_num_now)
                        {
                            ++page_num_now;
                            //如果栏目是封面则生成
                            if (columncategory.Type.ToString() == "1")
                            {
                                //生成页面的实际路径及HTML生成存储的目录路径
                                string url = config_model.WebSite + "themes/" + config_model.Template + "/channel.aspx?languageid=" + language.Id+"&columnid="+columncategory.Id;
                                // A cover column (type 1) is a single channel.aspx page saved
                                // under the name in its Flag. For example, Flag about.html gives
                                // about.html in the column folder.
                                string fna = Server.MapPath("~") + (folder != "" ? "\\" + folder : "") + "\\" + column_category + columncategory.Flag;

                                string res="";
                                //如果生成成功则输出信息
                                if (Create(url, fna))
                                {
                                    info = "√ 生成成功 <label style='font-family: Arial, Helvetica, sans-serif'> " + folder + "/" + column_category + "/" + columncategory.Flag + "</label>";

                                    //如果生成成功则输出信息
                                    res = "<script>document.getElementById(\"create_inf\").innerHTML=\"" + info + "\";</script>";
                                }
                                else
                                {
                                    info = "<div class='fault'>⊙ 生成失败 <label style='font-family: Arial, Helvetica, sans-serif'> " + folder + "\\" + column_category + columncategory.Flag + "</label></div>";

                                    //将生成的错误页面添加到全局出错信息中
                                    errpage_content += info;
                                }
                                //显示当前进度
                                res += string.Format(program, Convert.ToInt32(temp_pagecount));


                                Response.Write(res);
                                Response.Flush();

                                //计算进度
                                temp_pagecount += temp_num;
                                progress_now = temp_pagecount;

                                ++num_current;
                                //如果达到刷新次数则进行页面刷新
                                if (num_current == refurbish_num)
                                {
                                    RefurbishPage();
                                    return;
                                }

                                // A cover column has no list pages, so the loop moves on to the
                                // next column.
                                continue;
                            }

                            //判断当前目录下的所有记录数
                            IList<ColumnCategoryInf> infcheck = ColumnCategoryInfManager.GetColumnCategoryInfByWhere("columncategoryid=" + columncategory.Id);
                            // A null entry list makes no files for this column, although its slot
                            // has already been counted.
                            if (infcheck != null)
                            {
                               
                                int per_page = 0;
                                // Type 3 takes ListNum per page and type 0 takes NewsNum, the same
                                // choice as in the count.
                                if (columncategory.Type.ToString() == "3")
                                {
                                    per_page = config_model.ListNum;
                                }
                                else if (columncategory.Type.ToString() == "0")
                                {
                                    per_page = config_model.NewsNum;
                                }
                                //将页面分页
                                int linenum = infcheck.Count % per_page > 0 ? infcheck.Count / per_page + 1 : infcheck.Count / per_page;
                                linenum = linenum == 0 ? 1 : linenum;

                                for (int l = 1; l <= linenum; l++)
                                {
                                    //生成页面的实际路径及HTML生成存储的目录路径
                                    string url = config_model.WebSite + "themes/" + config_model.Template + "/channel.aspx?page=" + l + "&languageid=" + language.Id + "&columnid=" + columncategory.Id;
                                    // List page files take their names from the Flag, with the
                                    // page number inserted before .html. For example, Flag
                                    // news.html with page 2 gives news-2.html.
                                    string fna = Server.MapPath("~") + (folder != "" ? "\\" + folder : "") + "\\" + column_category + columncategory.Flag.Replace(".html", "-" + l + ".html");
                                    string res = "";
                                    //如果生成成功则输出信息
                                    if (Create(url, fna))
                                    {
                                        info = "√ 生成成功 <label style='font-family: Arial, Helvetica, sans-serif'> " + folder + "/" + column_category + "/" + columncategory.Flag.Replace(".html", "-" + l + ".html") + "</label>";

                                        //如果生成成功则输出信息
                                        res = "<script>document.getElementById(\"create_inf\").innerHTML=\"" + info + "\";</script>";
                                    }
                                    else
                                    {
                                        info = "<div class='fault'>⊙ 生成失败 <label style='font-family: Arial, Helvetica, sans-serif'> " + folder + "\\" + column_category + columncategory.Flag.Replace(".html", "-" + l + ".html") + "</label></div>";

                                        //将生成的错误页面添加到全局出错信息中
                                        errpage_content += info;
                                    }
                                    //显示当前进度
                                    res += string.Format(program, Convert.ToInt32(temp_pagecount));


                                    Response.Write(res);
                                    Response.Flush();

                                    //计算进度
                                    temp_pagecount += temp_num;
                                    progress_now = temp_pagecount;

                                    ++num_current;
                                    //如果达到刷新次数则进行页面刷新
                                    if (num_current == refurbish_num)
                                    {
                                        RefurbishPage();
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
                //如果column_inf存在则生成
                if (columninf != null)
                {
                    // Each column entry is one slot and one file.
                    foreach (ColumnCategoryInf inf in columninf)
                    {
                        if (++slot_index > page_num_now)
                        {
                            ++page_num_now;

                            //生成页面的实际路径及HTML生成存储的目录路径
                            string url = config_model.WebSite + "themes/" + config_model.Template + "/content.aspx?languageid=" + language.Id + "&id=" + inf.Id;
                            // Each entry is rendered by content.aspx with its id and saved in the
                            // column info folder; for example, id 15 gives column_inf-15.html.
                            string fna = Server.MapPath("~") + (folder != "" ? "\\" + folder : "") + "\\" + column_info + "column_inf-" + inf.Id + ".html";
                            string res = "";
                            //如果生成成功则输出信息
                            if (Create(url, fna))
                            {
                                info = "√ 生成成功 <label style='font-family: Arial, Helvetica, sans-serif'> " + folder + "/" + column_info + "/column_inf-" + inf.Id + ".html</label>";

                                //如果生成成功则输出信息
                                res = "<script>document.getElementById(\"create_inf\").innerHTML=\"" + info + "\";</script>";
                            }
                            else
                            {
                                info = "<div class='fault'>⊙ 生成失败 <label style='font-family: Arial, Helvetica, sans-serif'> " + folder + "\\" + column_info + "column_inf-" + inf.Id + ".html</label></div>";

                                //将生成的错误页面添加到全局出错信息中
                                errpage_content += info;
                            }
                            //显示当前进度
                            res += string.Format(program, Convert.ToInt32(temp_pagecount));


                            Response.Write(res);
                            Response.Flush();

                            //计算进度
                            temp_pagecount += temp_num;
                            progress_now = temp_pagecount;

                            ++num_current;
                            //如果达到刷新次数则进行页面刷新
                            if (num_current == refurbish_num)
                            {
                                RefurbishPage();
                                return;
                            }
                        }
                    }
                }

                /// <---------(创建静态页面    end)
                #endregion

                #region 生成产品列表
                /// --------->(生成产品分页列表   start)

                //计算产品总数
                if (product != null)
                {

                    //将页面分页
                    int linenum = product.Count % config_model.ProductNum > 0 ? product.Count / config_model.ProductNum + 1 : product.Count / config_model.ProductNum;
                    // Each product list page is its own slot. For example, 45 products at 20 per
                    // page give slots for pages 1 to 3.
                    linenum = linenum == 0 ? 1 : linenum;

                    for (int l = 1; l <= linenum; l++)
                    {
                        //统计进度
                        if (++slot_index > page_num_now)
                        {
                            ++page_num_now;

                            //生成页面的实际路径及HTML生成存储的目录路径
                            string url = config_model.WebSite + "themes/" + config_model.Template + "/products.aspx?page=" + l + "&languageid=" + language.Id;
                            // Files are numbered from 1, as products-1.html, products-2.html and
                            // so on, in the language folder.
                            string fna = Server.MapPath("~") + (folder != "" ? "\\" + folder : "") + "\\products-" + l + ".html";
                            string res = "";
                            //如果生成成功则输出信息
                            if (Create(url, fna))
                            {
                                info = "√ 生成成功 <label style='font-family: Arial, Helvetica, sans-serif'> " + folder + "/products-" + l + ".html</label>";

                                //如果生成成功则输出信息
                                res = "<script>document.getElementById(\"create_inf\").innerHTML=\"" + info + "\";</script>";
                            }
                            else
                            {
                                info = "<div class='fault'>⊙ 生成失败 <label style='font-family: Arial, Helvetica, sans-serif'> " + folder + "\\products-" + l + ".html</label></div>";

                                //将生成的错误页面添加到全局出错信息中
                                errpage_content += info;
                            }
                            //显示当前进度
                            res += string.Format(program, Convert.ToInt32(temp_pagecount));


                            Response.Write(res);
                            Response.Flush();

                            //计算进度
                            temp_pagecount += temp_num;


                            progress_now = temp_pagecount;
                            ++num_current;
                            //如果达到刷新次数则进行页面刷新
                            if (num_current == refurbish_num)
                            {
                                RefurbishPage();
                                return;
                            }

                        }
                    }

                }
                /// <---------(生成产品分页列表    end)
                #endregion
                #region 生成产品
                /// --------->(生成产品   start)
                
                //计算每个产品数
                if (product != null)//产品详细页
                {
                    // Every product gets a detail page in each language.
                    foreach (Product p in product)
                    {
                        // Each detail page is one slot, so a resume goes on with the first page
                        // not yet made.
                        if (++slot_index <= page_num_now)
                            continue;
                        ++page_num_now;
                        // The product's description for this language may carry a custom page
                        // name. It is used only when Urlrename is on.
                        ProductDesc productdesc = ProductDescManager.GetProductDescByLanguageIdAndProductId(language.Id.ToString(), p.Id.ToString());
                        string filename = productdesc == null ? "" : productdesc.Pagename;

                        if (!config_model.Urlrename)
                        {
                            filename = "";
                        }

                        // Without a usable page name, the file falls back to Product-<id>; for
                        // example, id 12 gives Product-12.html in the products folder.
                        filename = filename == "" ? "Product-" + p.Id : filename;

                        //生成页面的实际路径及HTML生成存储的目录路径
                        string url = config_model.WebSite + "themes/" + config_model.Template + "/product-show.aspx?id=" + p.Id + "&languageid=" + language.Id;
                        string fna = Server.MapPath("~") + (folder != "" ? "\\" + folder : "") + "\\" + products_info + filename + ".html";
                        string res = "";
                        //如果生成成功则输出信息
                        if (Create(url, fna))
                        {
                            info = "√ 生成成功 <label style='font-family: Arial, Helvetica, sans-serif'> " + folder + "/" + products_info + "/" + filename + ".html</label>";

                            //如果生成成功则输出信息
                            res = "<script>document.getElementById(\"create_inf\").innerHTML=\"" + info + "\";</script>";
                        }
                        else
                        {
                            info = "<div class='fault'>⊙ 生成失败 <label style='font-family: Arial, Helvetica, sans-serif'> " + folder + "\\" + products_info + filename + ".html</label></div>";

                            //将生成的错误页面添加到全局出错信息中
                            errpage_content += info;
                        }
                        //显示当前进度
                        res += string.Format(program, Convert.ToInt32(temp_pagecount));


                        Response.Write(res);
                        Response.Flush();

                        //计算进度
                        temp_pagecount += temp_num;
                        progress_now = temp_pagecount;

                        ++num_current;
                        //如果达到刷新次数则进行页面刷新
                        if (num_current == refurbish_num)
                        {
                            RefurbishPage();
                            return;
                        }
                    }
                }
                /// <---------(生成产品    end)
                #endregion
                #region  生成产品栏目列表
                /// --------->(生成产品栏目列表   start)

                //计算栏目数量
                if (category != null)
                {
                    foreach (Category category1 in category)
                    {
                        //得到对应的产品
                        IList<Product> productcheck = make_html.GetProductByCategoryId(category1.Id.ToString());

                        CategoryDesc categorydesc = CategoryDescManager.GetCategoryDescByLanguageIdAndCategoryId(language.Id.ToString(), category1.Id.ToString());
                        // The category's description for this language may carry a custom page
                        // name, used only when Urlrename is on. Otherwise the name is
                        // Category-<id>.
                        string filename = categorydesc == null ? "" : categorydesc.Pagename;

                        if (!config_model.Urlrename)//是否启伪静态去查找是否有自定义
                        {
                            filename = "";
                        }

                        filename = filename == "" ? "Category-" + category1.Id : filename;

                        //将页面分页
                        int linenum = 0;
                        // A null product list leaves linenum at 0, which becomes 1 below, so every
                        // category gets at least one list page.
                        if(productcheck!=null){
                            linenum=productcheck.Count % config_model.ProductNum > 0 ? productcheck.Count / config_model.ProductNum + 1 : productcheck.Count / config_model.ProductNum;
                        }

                        linenum = linenum == 0 ? 1 : linenum;

                        for (int l = 1; l <= linenum; l++)
                        {
                            // Each list page is one slot, as each product detail page.
                            if (++slot_index <= page_num_now)
                                continue;
                            ++page_num_now;
                            //生成页面的实际路径及HTML生成存储的目录路径
                            string url = config_model.WebSite + "themes/" + config_model.Template + "/category.aspx?category=" + category1.Id + "&page=" + l + "&languageid=" + language.Id;
                            // The page number is appended to the base name; for example,
                            // Category-5 with page 2 gives Category-5-2.html in the category
                            // folder.
                            string fna = Server.MapPath("~") + (folder != "" ? "\\" + folder : "") + "\\" + category_info + filename + "-" + l + ".html";
                            string res = "";
                            //如果生成成功则输出信息
                            if (Create(url, fna))
                            {
                                info = "√ 生成成功 <label style='font-family: Arial, Helvetica, sans-serif'> " + folder + "/" + category_info + "/" + filename + "-" + l + ".html</label>";

                                //如果生成成功则输出信息
                                res = "<script>document.getElementById(\"create_inf\").innerHTML=\"" + info + "\";</script>";
                            }
                            else
                            {
                                info = "<div class='fault'>⊙ 生成失败 <label style='font-family: Arial, Helvetica, sans-serif'> " + folder + "\\" + category_info + filename + "-" + l + ".html</label></div>";

                                //将生成的错误页面添加到全局出错信息中
                                errpage_content += info;
                            }
                            //显示当前进度
                            res += string.Format(program, Convert.ToInt32(temp_pagecount));


                            Response.Write(res);
                            Response.Flush();

                            //计算进度
                            temp_pagecount += temp_num;
                            progress_now = temp_pagecount;

                            ++num_current;
                            //如果达到刷新次数则进行页面刷新
                            if (num_current == refurbish_num)
                            {
                                RefurbishPage();
                                return;
                            }
                        }
                    }
                }
                /// <---------(生成产品栏目列表    end)

                #endregion

                #region 生成品牌列表
                /// --------->(生成品牌列表   start)

                //计算品牌数量
                if (brand != null)
                {
                    // Every brand gets list pages in each language, with at least one page even
                    // when it has no products.
                    foreach (ProductBrand b in brand)
                    {
                        //得到对应的产品
                        IList<Product> productcheck = make_html.GetProductByBrandId(b.Id.ToString());

                        //将页面分页
                        int linenum = 0;
                        if (productcheck != null)
                        {
                            linenum = productcheck.Count % config_model.ProductNum > 0 ? productcheck.Count / config_model.ProductNum + 1 : productcheck.Count / config_model.ProductNum;
                        }

                        linenum = linenum == 0 ? 1 : linenum;

                        for (int l = 1; l <= linenum; l++)
                        {
                            // Each list page is one slot, as each product detail page.
                            if (++slot_index <= page_num_now)
                                continue;
                            ++page_num_now;
                            //生成页面的实际路径及HTML生成存储的目录路径
                            string url = config_model.WebSite + "themes/" + config_model.Template + "/products.aspx?brand=" + b.Id + "&page=" + l + "&languageid=" + language.Id;
                            // Brand pages go in the language folder as brand-<id>-<page>.html; for
                            // example, brand 3, page 2 gives brand-3-2.html.
                            string fna = Server.MapPath("~") + (folder != "" ? "\\" + folder : "") + "\\brand-" + b.Id + "-" + l + ".html";
                            string res = "";
                            //如果生成成功则输出信息
                            if (Create(url, fna))
                            {
                                info = "√ 生成成功 <label style='font-family: Arial, Helvetica, sans-serif'> " + folder + "/" + "brand-" + b.Id + "-" + l + ".html</label>";

                                //如果生成成功则输出信息
                                res = "<script>document.getElementById(\"create_inf\").innerHTML=\"" + info + "\";</script>";
                            }
                            else
                            {
                                info = "<div class='fault'>⊙ 生成失败 <label style='font-family: Arial, Helvetica, sans-serif'> " + folder + "\\" + "brand-" + b.Id + "-" + l + ".html</label></div>";

                                //将生成的错误页面添加到全局出错信息中
                                errpage_content += info;
                            }
                            //显示当前进度
                            res += string.Format(program, Convert.ToInt32(temp_pagecount));


                            Response.Write(res);
                            Response.Flush();

                            //计算进度
                            temp_pagecount += temp_num;
                            progress_now = temp_pagecount;

                            ++num_current;
                            //如果达到刷新次数则进行页面刷新
                            if (num_current == refurbish_num)
                            {
                                RefurbishPage();
                                return;
                            }
                        }
                    }
                }
                /// <---------(生成品牌列表    end)

                #endregion
                #region 生成站点地图及新闻订阅
                /// --------->(生成站点地图   und  新闻订阅   start)

                string infoinf = "";
                // This step has no slot check, so it runs for each language the loop passes in
                // every batch request, including languages whose pages were all made in earlier
                // batches.
                string sitemapss = config_model.SiteMap;

                if (sitemapss != "")
                {
                    //按要求生成站点地图的结点
                    string[] strlist = sitemapss.Split('|');
                    if (strlist != null && strlist.Length > 0)
                    {
                        string[] sitemaps = new string[7];
                        sitemaps[0] = "http://" + Request.Url.Authority;
                        sitemaps[1] = strlist[0];
                        sitemaps[2] = strlist[1];
                        sitemaps[3] = strlist[2];
                        sitemaps[4] = strlist[3];
                        sitemaps[5] = strlist[4];
                        sitemaps[6] = strlist[5];

                        // The result only chooses which message is shown. A failure is added to
                        // errpage_content like a failed page.
                        if (make_html.CreateXmlsitemap(config_model, Server.MapPath("~"), sitemaps, language.Id.ToString()))
                        {
                            info = "√ 生成成功 <label style='font-family: Arial, Helvetica, sans-serif'>  " + folder + "/sitemap.xml</label>";
                            infoinf = "<script>document.getElementById(\"create_inf\").innerHTML=\"" + info + "\";</script>";
                        }
                        else
                        {
                            info = "<div class='fault'>⊙ 生成失败 <label style='font-family: Arial, Helvetica, sans-serif'>  " + folder + "/sitemap.xml</label></div>";

                            //将生成的错误页面添加到全局出错信息中
                            errpage_content += info;
                        }
                        Response.Write(infoinf);
                        Response.Flush();
                    }
                }
                //生成新闻订阅数据(生成每个语言下的相关新闻数据)
                if (make_html.Createfeed(config_model, Server.MapPath("~"),language.Id.ToString()))
                {
                    info = "√ 生成成功 <label style='font-family: Arial, Helvetica, sans-serif'>  " + folder + "/feed.xml</label>";
                    infoinf = "<script>document.getElementById(\"create_inf\").innerHTML=\"" + info + "\";</script>";
                }
                else
                {
                    info = "<div class='fault'>⊙ 生成失败 <label style='font-family: Arial, Helvetica, sans-serif'>  " + folder + "/feed.xml</label></div>";

                    //将生成的错误页面添加到全局出错信息中
                    errpage_content += info;
                }
                Response.Write(infoinf);
                Response.Flush();
                /// <---------(生成站点地图    end) (新闻订阅   des)

                #endregion
            }

            #endregion


            #region 最后工作

            ///  ---------->( 最后工作(按1）：显示结束信息并写入数据库 start)

            string result = "";
            // The bar is set to 100 directly, whatever the total of the shares came to.
            result += string.Format(program, "100");
            result += "<script>document.getElementById(\"create_inf\").innerHTML=\"营销页面生成完成!\";</script>";

            //显示错误页面信息
            result += errpage_content;

            // These tags close the markup opened by passbar.htm at the top of the response.
            result += "</span></body></html>";
            Response.Write(result);
            Response.Flush();

            // Reached only by the request that gets through every language without hitting the
            // batch limit, so Updateflag runs once per completed run.
            make_html.Updateflag();
            /// <----------( 最后工作(按1）：显示结束信息并写入数据库 start)

            #endregion
        }
    }


    /// <summary>
    /// 页面刷新
    /// </summary>
    private void RefurbishPage()
    {
        // The reload is a browser-side script, so each batch is a separate request. pagenum and
        // progress go in the query string, and Page_Load reads them back with action=continue. The
        // data lists are not in the URL; the next request finds them in the static fields.
        Response.Write("<script>window.location='make_html.aspx?action=continue&pagenum="+page_num_now+"&progress="+progress_now+"';</script>");
    }


    /// <summary>
    /// 生产静态页面
    /// </summary>
    /// <param name="url">地址</param>
    /// <param name="fna">生成目录</param>
    /// <returns></returns>
    private bool Create(string url, string fna)
    {
        // Fetches url with a plain GET and an empty cookie container, so the theme page receives
        // none of the admin's cookies. It reads the body as UTF-8 and writes it to fna as UTF-8,
        // creating any missing folders and replacing an existing file.
        System.IO.StreamReader sr = null;
        System.IO.StreamWriter sw = null;
        Encoding encoding = Encoding.GetEncoding("utf-8");
        // Any exception makes the method return false. This includes an HTTP error status, which
        // GetResponse raises as a WebException, an unreachable host, or a failed write. The writer
        // and reader are closed in finally either way.
        try
        {
            //通过URL获得页面内容
            HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(url);
            myReq.CookieContainer = new CookieContainer();
            HttpWebResponse Resp = (HttpWebResponse)myReq.GetResponse();


            sr = new StreamReader(Resp.GetResponseStream(), encoding);
            string content = sr.ReadToEnd();

            //写入文件
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(fna));
            sw = new System.IO.StreamWriter(fna, false, encoding);
            sw.Write(content);
            sw.Flush();

            return true;
        }
        catch (Exception)
        {
            return false;
        }
        finally
        {
            if (sw != null)
            {
                sw.Close();
            }
            if (sr != null)
            {
                sr.Close();
            }
        }
    }


    /// <summary>
    /// 生成站点地图
    /// </summary>
    private void CreateSitemap()
    {
        // Builds only the sitemap and feed for each enabled language, with the same SiteMap
        // parsing as the last step of CreatePage, and makes no pages.
        Config config_model = ConfigManager.GetConfig();

        // Both flags are overwritten for each language, so the redirect depends only on the
        // results for the last language.
        bool creatstate = false;
        bool createfeed = false;
        IList<Language> languages = LanguageManager.GetLanguageByState("1");

        foreach (Language language in languages)
        {
            string sitemapss = config_model.SiteMap;
            // With an empty SiteMap setting, creatstate stays false and the error page is shown
            // even if the feeds succeed.
            if (sitemapss != "")
            {
                //按要求生成站点地图的结点
                string[] strlist = sitemapss.Split('|');
                if (strlist != null && strlist.Length > 0)
                {
                    string[] sitemaps = new string[7];
                    sitemaps[0] = "http://" + Request.Url.Authority;
                    sitemaps[1] = strlist[0];
                    sitemaps[2] = strlist[1];
                    sitemaps[3] = strlist[2];
                    sitemaps[4] = strlist[3];
                    sitemaps[5] = strlist[4];
                    sitemaps[6] = strlist[5];

                    creatstate = make_html.CreateXmlsitemap(config_model, Server.MapPath("~"), sitemaps, language.Id.ToString());
                }
            }

            createfeed = make_html.Createfeed(config_model, Server.MapPath("~"), language.Id.ToString());
        }

        // Only when both the sitemap and the feed succeeded is the success page shown; every other
        // case falls through to the error page.
        if (creatstate)
        {
            if (createfeed)
            {
                Response.Redirect("successful.aspx?success=站点地图成功!&backurl=setting.aspx");
                return;
            }
        }
        Response.Redirect("error.aspx?err=站点地图生成失败!&url=setting.aspx");

    }

    /// <summary>
    /// Maximum pages made in one request before the page reloads itself and carries on in a new
    /// request.
    /// </summary>
    protected static int refurbish_num = 300;

    /// <summary>
    /// Count of page slots already handled across all batches. A slot is one file, or one whole
    /// column with all its list pages. A continue request restores it from the query string and
    /// skips every slot whose running index is not greater than it.
    /// </summary>
    protected static int page_num_now;
    /// <summary>
    /// Last running progress value, passed to the next batch in the reload URL.
    /// </summary>
    protected static double progress_now;

    /// <summary>
    /// Total pages over all languages, counted on a start request and used only to size temp_num.
    /// </summary>
    protected static int pagecount;
    /// <summary>
    /// Share of 100 that each page adds to the bar, 100 divided by pagecount.
    /// </summary>
    protected static double temp_num;
    /// <summary>
    /// Running bar value. It keeps growing across batches because the static field outlives each
    /// request.
    /// </summary>
    protected static double temp_pagecount;

    /// <summary>
    /// Data lists loaded on a start request and reused by continue requests. Being static, they are
    /// shared by all requests in the application process.
    /// </summary>
    protected static IList<Jaldenia_Models.Product> product;
    protected static IList<Category> category;
    protected static IList<ColumnCategory> column;
    protected static IList<ColumnCategoryInf> columninf;
    protected static IList<ProductBrand> brand;


    /// <summary>
    /// HTML of the failure lines gathered across all batches of a run. It is cleared on start and
    /// written after the completion message.
    /// </summary>
    protected static string errpage_content;
}
