/// <summary>
/// Serves friendly addresses by finding the theme page behind them, and can rebuild the rewrite
/// rules that map such addresses to theme pages. On a first request with rewriting enabled, the
/// "url" query value is checked in turn against product, category and column names. The first hit
/// has its theme page fetched over HTTP and the HTML copied into this response. An empty value
/// redirects to index.html. Rewriteurl clears the Rules node of web.config, appends a pair of rules
/// for each address kind, one with a two-letter language folder and one without, saves the file and
/// redirects. Both methods read folder prefixes from custom_folder.xml under the "backpath"
/// setting, and the template and flags from ConfigManager.
/// </summary>
public class index : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    
    /// <summary>
    /// Page_Load method.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e) {
        // Postbacks skip address resolution entirely, so this page only does work on a plain first
        // request.
        if(!IsPostBack) {
            GetPage();
        } // end if
    }
    
    /// <summary>
    /// Rewriteurl method.
    /// </summary>
    private void Rewriteurl() {
        // Urlrewrite gates the whole rebuild. Template names the theme folder in every SendTo
        // target. Urlrename decides whether stored page names are used. ListNum and NewsNum give
        // the page sizes for paginated columns.
        Jaldenia_Models.Config config = PelneTro.ConfigManager.GetConfig();
        if(config.Urlrewrite) {
            System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
            // The running site's own web.config is loaded, edited in memory and written back with
            // Save once every rule has been appended.
            string filename = System.Web.HttpContext.Current.Request.PhysicalApplicationPath + "\\web.config";
            xmlDoc.Load(filename);
            string xpath = "/configuration/RewriterConfig/Rules";
            System.Xml.XmlNode rulesNode = xmlDoc.SelectSingleNode(xpath);
            // RemoveAll empties the Rules node first so each run rebuilds the full rule set
            // instead of adding to old rules. New rules are then appended in the order the
            // sections below build them.
            rulesNode.RemoveAll();
            // 获取产品列表
            System.Collections.Generic.IList<Jaldenia_Models.Product> productModels = make_html.Getproduct();
            System.Collections.Generic.IList<Jaldenia_Models.Category> categoryModels = make_html.Getcategory();
            // 栏目列表
            System.Collections.Generic.IList<Jaldenia_Models.ColumnCategory> columnModels = make_html.Getcolumn();
            // 所有栏目内容
            System.Collections.Generic.IList<Jaldenia_Models.ColumnCategoryInf> columnInfModels = make_html.Getcolumninf();
            // 获取品牌列表
            System.Collections.Generic.IList<Jaldenia_Models.ProductBrand> brandModels = make_html.Getbrand();
            // 自定义目录读取
            string backPath = System.Configuration.ConfigurationManager.AppSettings["backpath"];
            // custom_folder.xml sits in the back-office folder named by the "backpath" app
            // setting, so that setting must be present for the load to find the file.
            System.Xml.XmlDocument customPath = new System.Xml.XmlDocument();
            customPath.Load(Server.MapPath("~") + "\\" + backPath + "\\custom_folder.xml");
            string columnInfText = "";
            string productText = "";
            string categoryText = "";
            string columnText = "";
            // The "?" is replaced by an item name to form each query, e.g.
            // "/folder/item[@name='product']". The second attribute of that item, Attributes[1],
            // is read as the folder name.
            xpath = "/folder/item[@name='?']";
            if(customPath != null) {
                columnInfText = customPath.SelectSingleNode(xpath.Replace("?", "columncategoryinf")).Attributes[1].Value;
                productText = customPath.SelectSingleNode(xpath.Replace("?", "product")).Attributes[1].Value;
                categoryText = customPath.SelectSingleNode(xpath.Replace("?", "category")).Attributes[1].Value;
                columnText = customPath.SelectSingleNode(xpath.Replace("?", "columncategory")).Attributes[1].Value;

            } // end if
            // A non-empty folder name gets a trailing slash so it can be put straight in front of
            // a page name. For example "goods" becomes "goods/", so
            // "goods/Product-([0-9]{1,}).html". An empty name adds nothing, so no stray slash
            // appears.
            columnInfText = columnInfText == "" ? "" : columnInfText + "/";
            productText = productText == "" ? "" : productText + "/";
            categoryText = categoryText == "" ? "" : categoryText + "/";
            columnText = columnText == "" ? "" : columnText + "/";

            // Each of these theme pages gets a matching .html address that is rewritten to the
            // .aspx of the same name.
            string themePageNames = "index,about-us,contact-us,sitemap";
            if(config.WebSite == "") {
                string[] sites;
                sites = System.Text.RegularExpressions.Regex.Split(Request.Url.AbsoluteUri, backPath);
                config.WebSite = sites[0];
                PelneTro.ConfigManager.ModifyConfig(config);
            } // end if

            // Only languages with state "1" are looped over below when the per-language renamed
            // product and category addresses are built.
            System.Collections.Generic.IList<Jaldenia_Models.Language> languageModels
                = PelneTro.LanguageManager.GetLanguageByState("1");
            #region 静态页面重写
            BasePage.ClearData();
            BaseUserControl.ClearData();
            string[] themePages = themePageNames.Split(',');
            for(int j = 0; j < themePages.Length; j++) {
                System.Xml.XmlElement rule = xmlDoc.CreateElement("RewriterRule");
                System.Xml.XmlElement LookFor = xmlDoc.CreateElement("LookFor");
                // The two-letter group is captured as $1 and passed on as dir. For example
                // "~/en/about-us.html" goes to "~/themes/<Template>/about-us.aspx?dir=en".
                LookFor.InnerText = "~/([a-zA-Z]{2})/" + themePages[j] + ".html";

                System.Xml.XmlElement SendTo = xmlDoc.CreateElement("SendTo");
                SendTo.InnerText = "~/themes/" + config.Template + "/" + themePages[j] + ".aspx?dir=$1";

                rule.AppendChild(LookFor);
                rule.AppendChild(SendTo);
                rulesNode.AppendChild(rule);

                // The second rule of each pair matches the same address with no language folder
                // and sends an empty dir.
                rule = xmlDoc.CreateElement("RewriterRule");
                LookFor = xmlDoc.CreateElement("LookFor");
                LookFor.InnerText = "~/" + themePages[j] + ".html";

                SendTo = xmlDoc.CreateElement("SendTo");
                SendTo.InnerText = "~/themes/" + config.Template + "/" + themePages[j] + ".aspx?dir=";

                rule.AppendChild(LookFor);
                rule.AppendChild(SendTo);
                rulesNode.AppendChild(rule);

            } // end for
            #endregion
            #region 栏目
            if(columnModels != null) {
                foreach(Jaldenia_Models.ColumnCategory cmodel in columnModels) {
                    // Columns of type "1" are link columns. Their Flag, behind the column folder,
                    // is the whole address, and the rules carry only the column id, with no page
                    // number.
                    if(cmodel.Type.ToString() == "1") {
                        #region 链接栏目
                        System.Xml.XmlElement rule = xmlDoc.CreateElement("RewriterRule");
                        System.Xml.XmlElement LookFor = xmlDoc.CreateElement("LookFor");
                        LookFor.InnerText = "~/([a-zA-Z]{2})/" + columnText + cmodel.Flag;

                        System.Xml.XmlElement SendTo = xmlDoc.CreateElement("SendTo");
                        SendTo.InnerText = "~/themes/" + config.Template
                            + "/channel.aspx?dir=$1&columnid=" + cmodel.Id.ToString();

                        rule.AppendChild(LookFor);
                        rule.AppendChild(SendTo);
                        rulesNode.AppendChild(rule);

                        rule = xmlDoc.CreateElement("RewriterRule");
                        LookFor = xmlDoc.CreateElement("LookFor");

                        SendTo = xmlDoc.CreateElement("SendTo");
                        LookFor.InnerText = "~/" + columnText + cmodel.Flag;

                        SendTo.InnerText = "~/themes/" + config.Template
                            + "/channel.aspx?dir=&columnid=" + cmodel.Id.ToString();

                        rule.AppendChild(LookFor);
                        rule.AppendChild(SendTo);
                        rulesNode.AppendChild(rule);
                        #endregion
                    } else {
                        #region 栏目信息

                        // Other column types are paginated, so their content rows are fetched by
                        // column id and counted to work out the number of pages.
                        System.Collections.Generic.IList<Jaldenia_Models.ColumnCategoryInf> cateinfoModels
                            = PelneTro.ColumnCategoryInfManager
                                .GetColumnCategoryInfByWhere("columncategoryid=" + cmodel.Id.ToString());
                        if(cateinfoModels != null) {
                            int number = 0;
                            // Type "3" columns page by ListNum and type "0" columns by NewsNum.
                            if(cmodel.Type.ToString() == "3") {
                                number = config.ListNum;
                            } else if(cmodel.Type.ToString() == "0") {
                                number = config.NewsNum;
                            } // end if


                            int pagenumber = 0;
                            // This is ceiling division. For example 23 rows with 10 per page gives
                            // 23 % 10 = 3 > 0, so 2 + 1 = 3 pages, while 20 rows give exactly 2.
                            pagenumber = cateinfoModels.Count % number > 0 ?
                                cateinfoModels.Count / number + 1 : cateinfoModels.Count / number;
                            // An empty column gives 0 pages, which is raised to 1 so that at least
                            // one pair of rules is still written.
                            pagenumber = pagenumber == 0 ? 1 : pagenumber;
                            //生成是的静态分页文件
                            for(int k = 1; k <= pagenumber; k++) {
                                System.Xml.XmlElement rule = xmlDoc.CreateElement("RewriterRule");
                                System.Xml.XmlElement LookFor = xmlDoc.CreateElement("LookFor");
                                // The ".html" in the flag becomes a page group. For example flag
                                // "news.html" yields "news-([0-9]{1,}).html", where $1 is the
                                // language and $2 the page.
                                LookFor.InnerText = "~/([a-zA-Z]{2})/" + columnText + cmodel.Flag.Replace(".html", "-([0-9]{1,}).html");

                                System.Xml.XmlElement SendTo = xmlDoc.CreateElement("SendTo");
                                SendTo.InnerText = "~/themes/" + config.Template
                                    + "/channel.aspx?dir=$1&columnid="
                                    + cmodel.Id.ToString() + "&page=$2";

                                rule.AppendChild(LookFor);
                                rule.AppendChild(SendTo);
                                rulesNode.AppendChild(rule);

                                // 无语言目录格式配置文件
                                rule = xmlDoc.CreateElement("RewriterRule");
                                LookFor = xmlDoc.CreateElement("LookFor");
                                SendTo = xmlDoc.CreateElement("SendTo");

                                // Without the language folder there is only one group, so the page
                                // number is $1 here.
                                LookFor.InnerText = "~/" + columnText + cmodel.Flag.Replace(".html", "-([0-9]{1,}).html");

                                SendTo.InnerText = "~/themes/" + config.Template
                                    + "/channel.aspx?dir=&columnid="
                                    + cmodel.Id.ToString() + "&page=$1";

                                rule.AppendChild(LookFor);
                                rule.AppendChild(SendTo);
                                rulesNode.AppendChild(rule);
                            }
                        }
                        #endregion
                    } // end if
                }
            }
            #endregion
            #region 栏目内容
            // One pair of rules covers all content items because the id is captured from the
            // address. The list only decides whether the pair is written.
            if(columnInfModels != null) {
                System.Xml.XmlElement rule = xmlDoc.CreateElement("RewriterRule");
                System.Xml.XmlElement LookFor = xmlDoc.CreateElement("LookFor");
                LookFor.InnerText = "~/([a-zA-Z]{2})/" + columnInfText + "column_inf-([0-9]{1,}).html";

                System.Xml.XmlElement SendTo = xmlDoc.CreateElement("SendTo");
                SendTo.InnerText = "~/themes/" + config.Template
                    + "/content.aspx?dir=$1&id=$2";

                rule.AppendChild(LookFor);
                rule.AppendChild(SendTo);
                rulesNode.AppendChild(rule);


                rule = xmlDoc.CreateElement("RewriterRule");
                LookFor = xmlDoc.CreateElement("LookFor");
                SendTo = xmlDoc.CreateElement("SendTo");

                LookFor.InnerText = "~/" + columnInfText + "column_inf-([0-9]{1,}).html";

                SendTo.InnerText = "~/themes/" + config.Template
                    + "/content.aspx?dir=&id=$1";

                rule.AppendChild(LookFor);
                rule.AppendChild(SendTo);
                rulesNode.AppendChild(rule);
            }
            #endregion
            #region 产品列表
            if(productModels != null) {
                System.Xml.XmlElement rule = xmlDoc.CreateElement("RewriterRule");
                System.Xml.XmlElement LookFor = xmlDoc.CreateElement("LookFor");
                // Product list addresses carry no custom folder prefix, unlike product detail
                // addresses below. $2 is the page number.
                LookFor.InnerText = "~/([a-zA-Z]{2})/products-([0-9]{1,}).html";

                System.Xml.XmlElement SendTo = xmlDoc.CreateElement("SendTo");
                SendTo.InnerText = "~/themes/" + config.Template + "/products.aspx?dir=$1&page=$2";

                rule.AppendChild(LookFor);
                rule.AppendChild(SendTo);
                rulesNode.AppendChild(rule);


                rule = xmlDoc.CreateElement("RewriterRule");
                LookFor = xmlDoc.CreateElement("LookFor");
                SendTo = xmlDoc.CreateElement("SendTo");

                LookFor.InnerText = "~/products-([0-9]{1,}).html";

                SendTo.InnerText = "~/themes/" + config.Template + "/products.aspx?dir=&page=$1";

                rule.AppendChild(LookFor);
                rule.AppendChild(SendTo);
                rulesNode.AppendChild(rule);
            } // end if
            #endregion
            #region 内容页面
            // The product detail pair is gated by the same product list. The captured id is passed
            // as id to product-show.aspx.
            if(productModels != null) {
                System.Xml.XmlElement rule = xmlDoc.CreateElement("RewriterRule");
                System.Xml.XmlElement LookFor = xmlDoc.CreateElement("LookFor");
                LookFor.InnerText = "~/([a-zA-Z]{2})/" + productText + "Product-([0-9]{1,}).html";

                System.Xml.XmlElement SendTo = xmlDoc.CreateElement("SendTo");
                SendTo.InnerText = "~/themes/" + config.Template
                    + "/product-show.aspx?dir=$1&id=$2";

                rule.AppendChild(LookFor);
                rule.AppendChild(SendTo);
                rulesNode.AppendChild(rule);


                rule = xmlDoc.CreateElement("RewriterRule");
                LookFor = xmlDoc.CreateElement("LookFor");
                SendTo = xmlDoc.CreateElement("SendTo");

                LookFor.InnerText = "~/" + productText + "Product-([0-9]{1,}).html";

                SendTo.InnerText = "~/themes/" + config.Template
                    + "/product-show.aspx?dir=&id=$1";

                rule.AppendChild(LookFor);
                rule.AppendChild(SendTo);
                rulesNode.AppendChild(rule);
            }
            #endregion
            #region 产品目录
            // Both category id and page number are captured. For example with categoryText "cat/",
            // "~/en/cat/Category-5-2.html" becomes dir=en&category=5&page=2.
            if(categoryModels != null) {

                System.Xml.XmlElement rule = xmlDoc.CreateElement("RewriterRule");
                System.Xml.XmlElement LookFor = xmlDoc.CreateElement("LookFor");
                LookFor.InnerText = "~/([a-zA-Z]{2})/" + categoryText + "Category-([0-9]{1,})-([0-9]{1,}).html";

                System.Xml.XmlElement SendTo = xmlDoc.CreateElement("SendTo");
                SendTo.InnerText = "~/themes/" + config.Template + "/category.aspx?dir=$1&category=$2&page=$3";

                rule.AppendChild(LookFor);
                rule.AppendChild(SendTo);
                rulesNode.AppendChild(rule);

                // 无语言目录格式配置文件
                rule = xmlDoc.CreateElement("RewriterRule");
                LookFor = xmlDoc.CreateElement("LookFor");
                SendTo = xmlDoc.CreateElement("SendTo");

                LookFor.InnerText = "~/" + categoryText + "Category-([0-9]{1,})-([0-9]{1,}).html";

                SendTo.InnerText = "~/themes/" + config.Template + "/category.aspx?dir=&category=$1&page=$2";

                rule.AppendChild(LookFor);
                rule.AppendChild(SendTo);
                rulesNode.AppendChild(rule);
            } // end if

            #endregion
            // The language only chooses which description supplies the page name. The rules
            // themselves still take dir from the address.
            foreach(Jaldenia_Models.Language languageModel in languageModels) {
                #region 重命名生成的静态页面
                #region 产品
                if(productModels != null) {
                    foreach(Jaldenia_Models.Product productModel in productModels) {
                        Jaldenia_Models.ProductDesc productDescModel
                            = PelneTro.ProductDescManager
                                .GetProductDescByLanguageIdAndProductId(
                                    languageModel.Id.ToString(), productModel.Id.ToString()
                                );
                        // The page name is the description's Pagename, is blanked when Urlrename
                        // is off, and falls back to "Product-<id>". For example product 12 with no
                        // stored name gets "Product-12.html", sent to product-show.aspx with
                        // id=12.
                        string pageName = productDescModel == null ? "" : productDescModel.Pagename;
                        if(!config.Urlrename) {
                            pageName = "";
                        } // end if
                        pageName = pageName == ""
                            ? "Product-" + productModel.Id.ToString() : pageName;
                        if(pageName != "") {
                            #region
                            System.Xml.XmlElement rule = xmlDoc.CreateElement("RewriterRule");
                            System.Xml.XmlElement LookFor = xmlDoc.CreateElement("LookFor");
                            // The product id is written literally into SendTo, so each renamed
                            // address maps to one product.
                            LookFor.InnerText = "~/([a-zA-Z]{2})/" + productText + pageName + ".html";

                            System.Xml.XmlElement SendTo = xmlDoc.CreateElement("SendTo");
                            SendTo.InnerText = "~/themes/" + config.Template
                                + "/product-show.aspx?dir=$1&id=" + productModel.Id.ToString();

                            rule.AppendChild(LookFor);
                            rule.AppendChild(SendTo);
                            rulesNode.AppendChild(rule);

                            rule = xmlDoc.CreateElement("RewriterRule");
                            LookFor = xmlDoc.CreateElement("LookFor");
                            SendTo = xmlDoc.CreateElement("SendTo");

                            LookFor.InnerText = "~/" + productText + pageName + ".html";

                            SendTo.InnerText = "~/themes/" + config.Template
                                + "/product-show.aspx?dir=&id=" + productModel.Id.ToString();

                            rule.AppendChild(LookFor);
                            rule.AppendChild(SendTo);
                            rulesNode.AppendChild(rule);
                            #endregion
                        }
                    }
                } // end if
                if(categoryModels != null) {
                    foreach(Jaldenia_Models.Category categoryModel in categoryModels) {
                        Jaldenia_Models.CategoryDesc categoryDescModel
                            = PelneTro.CategoryDescManager
                                .GetCategoryDescByLanguageIdAndCategoryId(
                                    languageModel.Id.ToString(), categoryModel.Id.ToString()
                                );
                        string pageName = categoryDescModel == null ? "" : categoryDescModel.Pagename;
                        if(!config.Urlrename) {
                            pageName = "";
                        } // end if
                        // Same fallback for categories, "Category-<id>". The pattern then adds a
                        // page group, so "Category-5-3.html" becomes page=3&category=5.
                        pageName = pageName == ""
                            ? "Category-" + categoryModel.Id.ToString() : pageName;

                        #region
                        System.Xml.XmlElement rule = xmlDoc.CreateElement("RewriterRule");
                        System.Xml.XmlElement LookFor = xmlDoc.CreateElement("LookFor");
                        // With a language folder, $1 is dir and $2 the page. The category id is
                        // fixed in the target.
                        LookFor.InnerText = "~/([a-zA-Z]{2})/" + categoryText + pageName + "-([0-9]{1,}).html";

                        System.Xml.XmlElement SendTo = xmlDoc.CreateElement("SendTo");
                        SendTo.InnerText = "~/themes/" + config.Template
                            + "/category.aspx?dir=$1&page=$2&category=" + categoryModel.Id.ToString();

                        rule.AppendChild(LookFor);
                        rule.AppendChild(SendTo);
                        rulesNode.AppendChild(rule);


                        rule = xmlDoc.CreateElement("RewriterRule");
                        LookFor = xmlDoc.CreateElement("LookFor");
                        SendTo = xmlDoc.CreateElement("SendTo");

                        LookFor.InnerText = "~/" + categoryText + pageName + "-([0-9]{1,}).html";

                        SendTo.InnerText = "~/themes/" + config.Template
                            + "/category.aspx?dir=&page=$1&category=" + categoryModel.Id.ToString();

                        rule.AppendChild(LookFor);
                        rule.AppendChild(SendTo);
                        rulesNode.AppendChild(rule);

                        #endregion
                    } // end for
                } // end if

                #endregion
            }

            #region 品牌分类
            // Brand addresses capture the brand id and the page number, e.g. "~/en/brand-4-2.html"
            // becomes dir=en&brand=4&page=2. Like product lists, they carry no custom folder
            // prefix.
            if(brandModels != null) {
                System.Xml.XmlElement rule = xmlDoc.CreateElement("RewriterRule");
                System.Xml.XmlElement LookFor = xmlDoc.CreateElement("LookFor");
                LookFor.InnerText = "~/([a-zA-Z]{2})/brand-([0-9]{1,})-([0-9]{1,}).html";

                System.Xml.XmlElement SendTo = xmlDoc.CreateElement("SendTo");
                SendTo.InnerText = "~/themes/" + config.Template
                    + "/products.aspx?dir=$1&brand=$2&page=$3";

                rule.AppendChild(LookFor);
                rule.AppendChild(SendTo);
                rulesNode.AppendChild(rule);


                rule = xmlDoc.CreateElement("RewriterRule");
                LookFor = xmlDoc.CreateElement("LookFor");

                SendTo = xmlDoc.CreateElement("SendTo");
                LookFor.InnerText = "~/brand-([0-9]{1,})-([0-9]{1,}).html";
                SendTo.InnerText = "~/themes/" + config.Template + "/products.aspx?dir=&brand=$1&page=$2";
                rule.AppendChild(LookFor);
                rule.AppendChild(SendTo);
                rulesNode.AppendChild(rule);
            }
            #endregion

            //保存文件
            xmlDoc.Save(filename);

            #endregion
        } // end if
        // This redirect runs whether or not rewriting is enabled. Response.Redirect with one
        // argument also ends the current response.
        Response.Redirect("index.html");
    }
    
    /// <summary>
    /// GetPage method.
    /// </summary>
    private void GetPage() {
       // With rewriting off, nothing is written and the page renders as it is.
       Jaldenia_Models.Config config = PelneTro.ConfigManager.GetConfig();
        if(config.Urlrewrite) {
            // The requested friendly address arrives in the "url" query value and is split into
            // segments on '/' below.
            string dir = Request.QueryString["url"];
            if(!string.IsNullOrEmpty(dir)) {
                // 自定义目录读取
                string backPath = System.Configuration.ConfigurationManager.AppSettings["backpath"];
                System.Xml.XmlDocument customPath = new System.Xml.XmlDocument();
                // Only the product, category and column folders are read here, each normalised to
                // end with '/' as in Rewriteurl.
                customPath.Load(Server.MapPath("~") + "\\" + backPath + "\\custom_folder.xml");
                string productText = "";
                string categoryText = "";
                string columnText = "";
                string xpath = "/folder/item[@name='?']";
                if(customPath != null) {
                    productText = customPath.SelectSingleNode(xpath.Replace("?", "product")).Attributes[1].Value;
                    categoryText = customPath.SelectSingleNode(xpath.Replace("?", "category")).Attributes[1].Value;
                    columnText = customPath.SelectSingleNode(xpath.Replace("?", "columncategory")).Attributes[1].Value;
                } // end if
                productText = productText == "" ? "" : productText + "/";
                categoryText = categoryText == "" ? "" : categoryText + "/";
                columnText = columnText == "" ? "" : columnText + "/";
                #region 旧版本静态文件清理
                // Each branch that finds no page falls through to the next, so empty folders
                // (IndexOf("") is 0) reach all three.
                if(dir.IndexOf(productText) >= 0) {
                    // The last segment is used unchanged as a product page name. The first
                    // matching description supplies both language and product id.
                    string[] dirs = dir.Split('/');
                    if(dirs != null && dirs.Length >= 0) {
                        string directory = dirs[dirs.Length - 1];
                        System.Collections.Generic.IList<Jaldenia_Models.ProductDesc>
                            descModels = PelneTro.ProductDescManager.GetProductDescByPagename(directory);
                        if(descModels != null && descModels.Count > 0) {
                            // The theme page is fetched from the stored site root, so
                            // config.WebSite must point at this site. The return stops the
                            // category and column checks.
                            WriteHtml(config.WebSite + "themes/"
                                + config.Template + "/product-show.aspx?languageid="
                                + descModels[0].LanguageId.ToString() + "&id="
                                + descModels[0].ProductId.ToString());
                            // 输出静态文件
                            return;
                        }
                    } // end if
                }
                if(dir.IndexOf(categoryText) >= 0) {
                    string[] dirs = dir.Split('/');
                    if(dirs != null && dirs.Length > 0) {
                        string directory = dirs[dirs.Length - 1];
                        // A category address is split at its last '-', e.g. "digital-cameras-2"
                        // looks up page name "digital-cameras" with page "2".
                        string[] dirdata = System.Text.RegularExpressions.Regex.Split(directory, "-(?=[^-]*$)");
                        // A segment with no '-' splits into a single part and skips the category
                        // lookup.
                        if(dirdata != null && dirdata.Length > 1) {
                            System.Collections.Generic.IList<Jaldenia_Models.CategoryDesc>
                                descModels = PelneTro.CategoryDescManager
                                    .GetCategoryDescByPagename(dirdata[0]);
                            if(descModels != null && descModels.Count > 0) {

                                WriteHtml(config.WebSite + "themes/"
                                    + config.Template
                                    + "/category.aspx?languageid="
                                    + descModels[0].LanguageId.ToString() + "&category="
                                    + descModels[0].CategoryId.ToString() + "&page="
                                    + System.Uri.EscapeDataString(dirdata[1]));
                                // 输出静态文件
                                return;
                            }  // end if
                        } // end if
                    } // end if
                }
                if(dir.IndexOf(columnText) >= 0) {
                    string[] dirs = dir.Split('/');
                    string language = "";
                    // A leading language folder is the first segment, e.g. "en/news-1"; a custom
                    // folder there names no language and the page falls back to the default one.
                    if(dirs.Length > 1) { language = dirs[0]; }
                    if(dirs != null && dirs.Length > 0) {
                        string directory = dirs[dirs.Length - 1];
                        // The column segment is split on every '-', not only the last one, so
                        // names containing dashes take the dirdata.Length > 2 branch.
                        string[] dirdata = directory.Split('-');
                        if(dirdata != null) {
                            string dirName = "";
                            // The column flag is chosen by shape. A first part of "products" maps
                            // to flag "products-1.html". Three or more parts keep the first two,
                            // e.g. "about-us-2" becomes "about-us". A first part of "column" keeps
                            // the whole segment minus ".html". Otherwise the first part is used,
                            // e.g. "news-3" becomes "news" with page "3".
                            if(dirdata[0] == "products") {
                                dirName = "products-1";
                            } else if(dirdata.Length > 2) {
                                dirName = dirdata[0] + "-" + dirdata[1];
                            } else if(dirdata[0]=="column"){
                                dirName = directory.Replace(".html","");
                            }else {
                                dirName = dirdata[0];
                            } // end if

                            Jaldenia_Models.ColumnCategory columnModel
                                = PelneTro.ColumnCategoryManager.GetColumnCategoryByFlag(dirName + ".html");
                            if(columnModel != null) {
                                // An address without a page part, e.g. "news.html", passes an
                                // empty page, which channel.aspx reads as page 1.
                                WriteHtml(config.WebSite
                                    + "themes/" + config.Template + "/channel.aspx?dir="
                                    + System.Uri.EscapeDataString(language) + "&columnid="
                                    + columnModel.Id.ToString() + "&page="
                                    + System.Uri.EscapeDataString(dirdata.Length > 1 ? dirdata[1] : ""));
                                // 输出静态文件
                                return;
                            } // end if
                        } else {
                            // This path looks up the last segment itself as the flag and sends no
                            // page value.
                            Jaldenia_Models.ColumnCategory columnModel
                                = PelneTro.ColumnCategoryManager.GetColumnCategoryByFlag(dirs[dirs.Length - 1]);
                            if(columnModel != null) {
                                WriteHtml(config.WebSite
                                    + "themes/" + config.Template + "/channel.aspx?dir="
                                    + System.Uri.EscapeDataString(language) + "&columnid="
                                    + columnModel.Id.ToString());
                                // 输出静态文件
                                return;
                            } // end if 
                        }// end if
                    } // end if
                }// end if
                #endregion
            } else {
                // An empty or missing "url" value sends the visitor to the home page.
                Response.Redirect("index.html");
            }// end if
        } // end if
    }
    /// <summary>
    /// 从url中获取内容并写入到页面
    /// </summary>
    private void WriteHtml(string url){
        string html;
        System.IO.StreamReader sr = null;
        // The body is always decoded as UTF-8, whatever charset the theme page declares.
        System.Text.Encoding encoding = System.Text.Encoding.GetEncoding("utf-8");
        try {

            System.Net.HttpWebRequest webRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
            // A fresh, empty cookie container means none of the visitor's cookies are sent to the
            // theme page.
            webRequest.CookieContainer = new System.Net.CookieContainer();
            // GetResponse throws WebException for error statuses, so nothing is written in that
            // case.
            System.Net.HttpWebResponse webResponse = (System.Net.HttpWebResponse)webRequest.GetResponse();
            sr = new System.IO.StreamReader(webResponse.GetResponseStream(), encoding);
            html = sr.ReadToEnd();
            // The fetched HTML becomes this page's output, so the visitor sees the friendly
            // address with the theme page's content.
            Response.Write(html);
        } catch(System.Net.WebException ex) {
            // an error status of the theme page comes with its response, which holds the connection too
            if(ex.Response != null) { ex.Response.Close(); }
        } catch(System.Exception) {
        } finally {
            // Closing the reader also closes the response stream it wraps. Any other exception
            // leaves the output empty.
            if(sr != null) { sr.Close(); }
        }// end try
    }// end method
}
