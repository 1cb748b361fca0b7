/*
 * Shared base for front-end pages: it works out the request's configuration and language, builds
 * site, folder, column and category URLs, renders menu and breadcrumb HTML, and loads product and
 * column-content data into Hashtables under fixed keys. Config and language are computed on first
 * use and stored in HttpContext.Items, so every later URL or data call in the same request sees
 * the same values. Language XML text is also kept in a process-wide cache until ClearData runs.
 * Most data methods first fetch records, then fetch their current-language descriptions and keep
 * only records that have one, pairing the two output lists by index. The static internal helpers
 * are also called by the user-control base, so pages and controls share these results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;

using Jaldenia_Models;
using PelneTro;

/// <summary>
/// 前台页面基类：当前语言、网站配置、各栏目地址和页面共用的数据读取
/// </summary>
public class BasePage : System.Web.UI.Page
{
    /// <summary>
    /// 语言提示文件缓存（语言目录 → XML 文本），ClearData 时清空
    /// </summary>
    private static Hashtable languageXmlCache = Hashtable.Synchronized(new Hashtable());

    /// <summary>
    /// 清除缓存数据
    /// </summary>
    public static void ClearData()
    {
        // Only the shared text cache is cleared. Documents already parsed into the current
        // request's Items stay until that request ends.
        languageXmlCache.Clear();
    }

    #region 配置、语言和地址
    /// <summary>
    /// 网站配置（每个请求读取一次）
    /// </summary>
    protected Config config
    {
        get { return CurrentConfig; }
    }

    /// <summary>
    /// 当前语言：dir（语言目录）、languageid 或 language（语言Id），否则为默认语言
    /// </summary>
    protected Language language
    {
        get { return CurrentLanguage; }
    }

    /// <summary>
    /// 当前语言的网站主路径（末尾没有 /），默认语言在根目录，其他语言在其目录下
    /// </summary>
    protected string Baseurl
    {
        // Recomputed on every read. For example, a site root of /shop with a non-default language
        // whose directory is cn gives /shop/cn.
        get { return GetBaseurl(); }
    }

    /// <summary>
    /// 产品页路径（custom_folder.xml 中的 product 目录）
    /// </summary>
    protected string Producturl
    {
        // Each read goes through FolderUrl, which loads custom_folder.xml from disk again.
        get { return FolderUrl("product"); }
    }

    /// <summary>
    /// 产品分类页路径
    /// </summary>
    protected string Categoryurl
    {
        get { return FolderUrl("category"); }
    }

    /// <summary>
    /// 栏目内容（新闻）页路径
    /// </summary>
    protected string Newsurl
    {
        get { return FolderUrl("columncategoryinf"); }
    }

    /// <summary>
    /// 栏目列表页路径
    /// </summary>
    protected string Columnurl
    {
        get { return FolderUrl("columncategory"); }
    }

    /// <summary>
    /// 当前语言的提示信息（~/language/{目录}/language.xml，没有则用英文）
    /// </summary>
    protected XmlDocument Language_xml
    {
        get { return LanguageXml(); }
    }

    /// <summary>
    /// 当前语言的提示信息：文件内容按目录缓存，本次请求只解析一次（页面与用户控件共用）
    /// </summary>
    internal static XmlDocument LanguageXml()
    {
        string dir = CurrentLanguage.Directory;
        // The parsed document is keyed by directory in HttpContext.Items, so the page and its
        // controls share one XmlDocument within a request. Across requests only the raw text is
        // reused, and it is parsed again each time.
        XmlDocument doc = HttpContext.Current.Items["language_xml_" + dir] as XmlDocument;
        if (doc == null)
        {
            string xml = languageXmlCache[dir] as string;
            if (xml == null)
            {
                string path = HttpContext.Current.Server.MapPath("~/language/" + dir + "/language.xml");
                // A language without its own file falls back to the English file. That English
                // text is then cached under the missing language's directory, so a file added
                // later takes effect only after ClearData.
                if (!File.Exists(path))
                {
                    path = HttpContext.Current.Server.MapPath("~/language/en/language.xml");
                }
                xml = File.ReadAllText(path, Encoding.UTF8);
                // The text is cached before it is parsed, so the cache holds whatever the file
                // contained.
                languageXmlCache[dir] = xml;
            }
            doc = new XmlDocument();
            doc.LoadXml(xml);
            HttpContext.Current.Items["language_xml_" + dir] = doc;
        }
        return doc;
    }

    internal static Config CurrentConfig
    {
        get
        {
            HttpContext context = HttpContext.Current;
            // Items["config"] holds the ConfigManager result for the rest of the request. A null
            // result is not stored, so ConfigManager is asked again on the next read.
            Config config = context.Items["config"] as Config;
            if (config == null)
            {
                config = ConfigManager.GetConfig();
                context.Items["config"] = config;
            }
            return config;
        }
    }

    internal static Language CurrentLanguage
    {
        get
        {
            HttpContext context = HttpContext.Current;
            // Once a language is cached, request parameters are read only on the first access in a
            // request.
            Language lang = context.Items["language"] as Language;
            if (lang != null)
            {
                return lang;
            }
            HttpRequest request = context.Request;
            string dir = request["dir"];
            // languageid is used when it is non-empty; otherwise the language parameter is tried.
            string id = !string.IsNullOrEmpty(request["languageid"]) ? request["languageid"] : request["language"];
            int languageId;
            // dir takes precedence over the numeric ids and must consist only of letters, digits
            // or underscores. If a valid dir names no language, the id parameters are not tried
            // and the default language is used.
            if (!string.IsNullOrEmpty(dir) && Regex.IsMatch(dir, @"^\w+$"))
            {
                lang = LanguageManager.GetLanguageByDir(dir);
            }
            else if (int.TryParse(id, out languageId))
            {
                // Parsing to int normalises the value before the lookup; for example,
                // languageid=007 is looked up as 7.
                lang = LanguageManager.GetLanguageById(languageId.ToString());
            }
            if (lang == null)
            {
                // Reached when no parameter matched or the lookup returned null.
                lang = LanguageManager.GetLanguageById(LanguageManager.GetDefaultLanguage());
            }
            // Stored even when it is the default, so every later call in this request uses the
            // same object.
            context.Items["language"] = lang;
            return lang;
        }
    }

    /// <summary>
    /// 网站根地址（末尾没有 /）：配置的网址，未配置时为应用程序路径
    /// </summary>
    internal static string SiteRoot
    {
        get
        {
            string site = CurrentConfig.WebSite;
            if (string.IsNullOrEmpty(site))
            {
                site = HttpContext.Current.Request.ApplicationPath;
            }
            return site.TrimEnd('/');
        }
    }

    internal static string GetBaseurl()
    {
        Language lang = CurrentLanguage;
        // The default language sits at the site root with no directory segment; other languages
        // append /Directory.
        return SiteRoot + (lang._Default ? "" : "/" + lang.Directory);
    }

    /// <summary>
    /// 主路径加上 custom_folder.xml 中的自定义目录（目录为空时就是主路径）
    /// </summary>
    internal static string FolderUrl(string name)
    {
        string folder = "";
        try
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources referenced by the file are not fetched while
            // loading.
            doc.XmlResolver = null;
            // The file is read from disk on every call, from the directory named by the backpath
            // app setting.
            doc.Load(HttpContext.Current.Server.MapPath("~/" + ConfigurationManager.AppSettings["backpath"] + "/custom_folder.xml"));
            // name is inserted directly into the XPath expression. Callers in this class pass
            // fixed literals.
            XmlNode node = doc.SelectSingleNode("/folder/item[@name='" + name + "']");
            if (node != null)
            {
                // The folder comes from the item's second attribute by position, not by name, so
                // attribute order in custom_folder.xml matters.
                folder = node.Attributes[1].Value;
            }
        }
        catch
        {
            // Any failure here (missing file, bad XML, or a node with fewer than two attributes)
            // falls back to the plain base URL.
            folder = "";
        }
        // Example: a base of /cn with the folder products gives /cn/products; an empty folder
        // gives /cn.
        return GetBaseurl() + (folder == "" ? "" : "/" + folder);
    }
    #endregion

    #region 链接和导航（页面与用户控件共用）
    /// <summary>
    /// 栏目地址：外部链接、根目录下的动态页面（如 inquiry.aspx）、系统页面在主路径下，其他栏目在栏目目录下
    /// </summary>
    internal static string GetColumnUrl(ColumnCategory column, ColumnCategoryDesc desc)
    {
        // The checks run in order and the first match wins: external link, then .aspx flag, then
        // CateType 0, then the column folder.
        string flag = column.Flag ?? "";
        if (column.Type == 2 && desc != null && !string.IsNullOrEmpty(desc.ExternalLinks))
        {
            // A type 2 column with an external link returns that link as it is, ignoring language
            // and folders.
            return desc.ExternalLinks;
        }
        if (flag.EndsWith(".aspx"))
        {
            // .aspx flags are addressed from the site root, not the language directory. The
            // language travels as languageid so CurrentLanguage resolves it on that page.
            return SiteRoot + "/" + flag + "?languageid=" + CurrentLanguage.Id;
        }
        if (column.CateType == 0)
        {
            // CateType 0 columns are plain pages directly under the language base URL.
            return GetBaseurl() + "/" + flag;
        }
        // Other columns live under the columncategory folder. Unless Type is 1, the flag is
        // rewritten to its first page, so news.html becomes news-1.html.
        return FolderUrl("columncategory") + "/" + (column.Type == 1 ? flag : flag.Replace(".html", "-1.html"));
    }

    /// <summary>
    /// 分类第一页的地址
    /// </summary>
    internal static string GetCategoryUrl(CategoryDesc desc)
    {
        // With Urlrename off, or no page name set, the id-based name is used; category 12 gives
        // Category-12-1.html under the category folder.
        string pagename = CurrentConfig.Urlrename ? desc.Pagename : "";
        pagename = string.IsNullOrEmpty(pagename) ? "Category-" + desc.CategoryId : pagename;
        return FolderUrl("category") + "/" + pagename + "-1.html";
    }

    /// <summary>
    /// 当前语言下显示的子栏目，按排序号排列，每项为 栏目 和 描述
    /// </summary>
    internal static List<KeyValuePair<ColumnCategory, ColumnCategoryDesc>> GetChildColumns(string parentId)
    {
        // The visibility condition is written for the database type: a boolean for Access and 1
        // otherwise. It is passed to the manager as a condition string.
        string state = ConfigurationManager.AppSettings["dbtype"] == "access" ? "[state]=true" : "[state]=1";
        List<KeyValuePair<ColumnCategory, ColumnCategoryDesc>> list = new List<KeyValuePair<ColumnCategory, ColumnCategoryDesc>>();
        IList<ColumnCategory> columns = ColumnCategoryManager.GetColumnCategoryByParentId(parentId, state);
        if (columns != null)
        {
            foreach (ColumnCategory column in columns)
            {
                // One description lookup is made per child. Children without a description in the
                // current language are dropped.
                ColumnCategoryDesc desc = ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(column.Id.ToString(), CurrentLanguage.Id.ToString());
                if (desc != null)
                {
                    list.Add(new KeyValuePair<ColumnCategory, ColumnCategoryDesc>(column, desc));
                }
            }
        }
        // List.Sort is not stable, so children with equal OrderNumber can come out in either
        // order.
        list.Sort(delegate(KeyValuePair<ColumnCategory, ColumnCategoryDesc> a, KeyValuePair<ColumnCategory, ColumnCategoryDesc> b) { return a.Value.OrderNumber.CompareTo(b.Value.OrderNumber); });
        return list;
    }

    /// <summary>
    /// 栏目列表 HTML（li 项），current 为当前栏目Id
    /// </summary>
    internal static string GetColumnItems(string parentId, string current)
    {
        StringBuilder html = new StringBuilder();
        foreach (KeyValuePair<ColumnCategory, ColumnCategoryDesc> item in GetChildColumns(parentId))
        {
            // Names are HTML-encoded. The current class is added when the column id matches
            // current as a string, so an empty current marks nothing.
            html.Append("<li><a href=\"" + GetColumnUrl(item.Key, item.Value) + "\"" + (item.Key.Id.ToString() == current ? " class=\"current\"" : "") + ">" + HttpUtility.HtmlEncode(item.Value.Name) + "</a></li>");
        }
        return html.ToString();
    }

    /// <summary>
    /// 顶级栏目Id
    /// </summary>
    internal static string GetTopColumnId(string columnId)
    {
        int id;
        if (!int.TryParse(columnId, out id))
        {
            // Input that is not numeric is returned unchanged without any lookup.
            return columnId;
        }
        ColumnCategory column = ColumnCategoryManager.GetColumnCategoryByID(id);
        // Walks up through parents until reaching ParentId 0. If the id or any ancestor is
        // missing, the original columnId is returned rather than the last column found.
        while (column != null && column.ParentId != 0)
        {
            column = ColumnCategoryManager.GetColumnCategoryByID(column.ParentId);
        }
        return column == null ? columnId : column.Id.ToString();
    }

    /// <summary>
    /// 分类树 HTML（嵌套 ul），只含显示的分类和当前语言有名称的分类
    /// </summary>
    internal static string GetCategoryTree(string parentId)
    {
        StringBuilder html = new StringBuilder();
        IList<Category> categories = CategoryManager.GetCategorysByParentId(parentId);
        if (categories != null)
        {
            foreach (Category category in categories)
            {
                // Hidden categories are skipped without a description lookup, and so is their
                // whole subtree, because recursion happens only for kept categories.
                CategoryDesc desc = category.State ? CategoryDescManager.GetCategoryDescByLanguageIdAndCategoryId(CurrentLanguage.Id.ToString(), category.Id.ToString()) : null;
                if (desc != null)
                {
                    // Each kept category recurses into its children, and each level queries the
                    // database, so the query count grows with the size of the tree.
                    html.Append("<li><a href=\"" + GetCategoryUrl(desc) + "\">" + HttpUtility.HtmlEncode(desc.Name) + "</a>" + GetCategoryTree(category.Id.ToString()) + "</li>");
                }
            }
        }
        // An empty level returns an empty string rather than an empty ul, so leaf items get no
        // stray list.
        return html.Length == 0 ? "" : "<ul>" + html + "</ul>";
    }

    /// <summary>
    /// 导航的开头：首页 &gt; 标识为 flag 的栏目
    /// </summary>
    private static string NavigationStart(string flag)
    {
        // The home label comes from the column flagged index.html; ColumnName has already encoded
        // it.
        string html = "<a href=\"" + GetBaseurl() + "/index.html\">" + ColumnName("index.html") + "</a>";
        if (flag != null)
        {
            // A missing column or missing description simply leaves out the second link.
            ColumnCategory column = ColumnCategoryManager.GetColumnCategoryByFlag(flag);
            ColumnCategoryDesc desc = column == null ? null : ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(column.Id.ToString(), CurrentLanguage.Id.ToString());
            if (desc != null)
            {
                html += " &gt; <a href=\"" + GetColumnUrl(column, desc) + "\">" + HttpUtility.HtmlEncode(desc.Name) + "</a>";
            }
        }
        return html;
    }

    private static string ColumnName(string flag)
    {
        ColumnCategory column = ColumnCategoryManager.GetColumnCategoryByFlag(flag);
        ColumnCategoryDesc desc = column == null ? null : ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(column.Id.ToString(), CurrentLanguage.Id.ToString());
        // Falls back to the fixed text Home when no index.html column has a name in the current
        // language.
        return desc == null ? "Home" : HttpUtility.HtmlEncode(desc.Name);
    }

    /// <summary>
    /// 分类及其上级分类的导航链接（从顶级开始）
    /// </summary>
    private static string CategoryPath(string categoryId)
    {
        string html = "";
        Category category = CategoryManager.GetCategoryById(categoryId);
        // Starts from the given category and works up through its parents. Each link is prepended,
        // so the result reads from the top level down.
        while (category != null)
        {
            CategoryDesc desc = CategoryDescManager.GetCategoryDescByLanguageIdAndCategoryId(CurrentLanguage.Id.ToString(), category.Id.ToString());
            if (desc != null)
            {
                // Ancestors without a current-language description are left out, but the walk
                // continues past them.
                html = " &gt; <a href=\"" + GetCategoryUrl(desc) + "\">" + HttpUtility.HtmlEncode(desc.Name) + "</a>" + html;
            }
            // ParentId 0 marks the top level and ends the walk.
            category = category.ParentId == 0 ? null : CategoryManager.GetCategoryById(category.ParentId.ToString());
        }
        return html;
    }
    #endregion

    #region 公司、联系人等
    /// <summary>
    /// 公司信息：company（Company）和 companyDesc（当前语言的 CompanyDesc），不返回 null
    /// </summary>
    internal static Hashtable Company()
    {
        Hashtable table = new Hashtable();
        CompanyDesc desc = CompanyDescManager.GetCompanyByLanguageId(CurrentLanguage.Id.ToString());
        table["companyDesc"] = desc;
        // With no CompanyDesc for the current language, companyDesc is null and company falls back
        // to id 1. The table is always returned, but its values may be null.
        table["company"] = CompanyManager.GetCompanyById(desc == null ? "1" : desc.CompanyId.ToString());
        return table;
    }

    protected Hashtable GetCompany()
    {
        return Company();
    }

    /// <summary>
    /// 当前语言排在第一位的联系人，可能为 null
    /// </summary>
    protected LinkMan GetLinkMan()
    {
        return LinkManManager.GetTopLinkMan(language.Id.ToString());
    }

    /// <summary>
    /// 首页 SEO 信息
    /// </summary>
    protected HomeMark GetHomeMark()
    {
        return HomeMarkManager.GetHomeMarkByLanguageId(language.Id.ToString());
    }

    /// <summary>
    /// 友情链接
    /// </summary>
    protected IList<FriendlyLink> GetFriendlyLink()
    {
        return FriendlyLinkManager.GetFriendlyLinkByLanguageId(language.Id.ToString());
    }

    /// <summary>
    /// 网站地图 HTML：栏目及子栏目，产品栏目下为分类树
    /// </summary>
    protected string GetSiteMap()
    {
        StringBuilder html = new StringBuilder("<ul>");
        // Top-level columns are those under parent 0. Each one gets its visible children as a
        // nested list.
        foreach (KeyValuePair<ColumnCategory, ColumnCategoryDesc> item in GetChildColumns("0"))
        {
            string children = GetColumnItems(item.Key.Id.ToString(), "");
            html.Append("<li><a href=\"" + GetColumnUrl(item.Key, item.Value) + "\">" + HttpUtility.HtmlEncode(item.Value.Name) + "</a>");
            html.Append(children == "" ? "" : "<ul>" + children + "</ul>");
            // Only the column flagged products-1.html gets the full category tree appended.
            html.Append(item.Key.Flag == "products-1.html" ? GetCategoryTree("0") : "");
            html.Append("</li>");
        }
        return html.Append("</ul>").ToString();
    }
    #endregion

    #region 产品
    /// <summary>
    /// 产品表：products、productDescs（当前语言，按产品顺序）、productImages
    /// </summary>
    private Hashtable ProductTable(IList<Product> products)
    {
        // Products are paired with their current-language descriptions by index. Products without
        // a description are dropped and the input order is kept, so products[i] and
        // productDescs[i] describe the same item.
        List<Product> productList = new List<Product>();
        List<ProductDesc> descList = new List<ProductDesc>();
        IList<ProductImage> images = null;
        string ids = "";
        if (products != null)
        {
            foreach (Product product in products)
            {
                ids += product.Id + ",";
            }
        }
        ids = ids.TrimEnd(',');
        if (ids != "")
        {
            Dictionary<int, ProductDesc> descs = new Dictionary<int, ProductDesc>();
            // One query fetches descriptions for all ids. If several descriptions share a
            // ProductId, the last one wins in the dictionary.
            IList<ProductDesc> list = ProductDescManager.GetProductDescByWhere(language.Id.ToString(), "", ids, "", "");
            if (list != null)
            {
                foreach (ProductDesc desc in list)
                {
                    descs[desc.ProductId] = desc;
                }
            }
            // Looping over the original list, not the descriptions, keeps the caller's ordering.
            foreach (Product product in products)
            {
                if (descs.ContainsKey(product.Id))
                {
                    productList.Add(product);
                    descList.Add(descs[product.Id]);
                }
            }
            // Images are fetched for every input id, including products dropped for lacking a
            // description, and they are not index-aligned with products.
            images = ProductImageManager.GetPImageByProductId(ids);
        }
        Hashtable table = new Hashtable();
        table["products"] = productList;
        table["productDescs"] = descList;
        // Never null, so templates can enumerate it without a check.
        table["productImages"] = images ?? new List<ProductImage>();
        return table;
    }

    /// <summary>
    /// 取一页（config.ProductNum 条）
    /// </summary>
    private IList<Product> Paging(IList<Product> products, int page)
    {
        List<Product> list = new List<Product>();
        int size = config.ProductNum;
        // Pages below 1 count as page 1. Example: with ProductNum 10, page 3 takes indexes 20 to
        // 29; a start past Count gives an empty list.
        int start = (Math.Max(page, 1) - 1) * size;
        for (int i = start; products != null && i < products.Count && i < start + size; i++)
        {
            list.Add(products[i]);
        }
        return list;
    }

    /// <summary>
    /// 产品列表：type 1 推荐，2 最新，0 全部；categoryId 为 0 不限
    /// </summary>
    protected Hashtable GetProductList(string type, string categoryId, int count, string order, string orderType)
    {
        return ProductTable(ProductManager.GetProductIds(type, categoryId, "", order, orderType, count));
    }

    /// <summary>
    /// 按产品Id列表（逗号分隔）取显示的产品
    /// </summary>
    protected Hashtable GetProductList(string ids, string order, string orderType, int count)
    {
        ids = ids == null ? "" : ids.Trim(',');
        // Only a list of digits separated by commas reaches the manager; anything else gives no
        // products. Outer commas were trimmed above, so ,3,5, becomes 3,5.
        IList<Product> products = ids != "" && Regex.IsMatch(ids, @"^\d+(,\d+)*$") ? ProductManager.GetProductIsShowById(ids) : null;
        if (products != null && products.Count > count)
        {
            // The list is cut to count before descriptions are matched, so fewer than count may
            // remain if some products lack a description.
            products = new List<Product>(products).GetRange(0, count);
        }
        return ProductTable(products);
    }

    /// <summary>
    /// 产品分页（第 page 页）
    /// </summary>
    protected Hashtable GetProductByPage(string type, string categoryId, string brandId, string order, string orderType, int page)
    {
        // Asks for enough rows to cover up to the requested page (page × ProductNum), then Paging
        // keeps the last page. Example: page 2 with ProductNum 12 asks for 24 rows and keeps items
        // 12 to 23.
        return ProductTable(Paging(ProductManager.GetProductIds(type, categoryId, brandId, order, orderType, Math.Max(page, 1) * config.ProductNum), page));
    }

    /// <summary>
    /// 符合条件的全部产品（productDescs 的数量即总数）
    /// </summary>
    protected Hashtable GetProductCount(string type, string categoryId, string brandId, string order, string orderType)
    {
        // Passes 0 as the count for the full matching set. The total read from productDescs
        // excludes products without a current-language description.
        return ProductTable(ProductManager.GetProductIds(type, categoryId, brandId, order, orderType, 0));
    }

    /// <summary>
    /// 同类产品（config.OtherProductNum 条）
    /// </summary>
    protected Hashtable GetOtherProduct(string categoryId, string order, string orderType)
    {
        return ProductTable(ProductManager.GetProductIds("0", categoryId, "", order, orderType, config.OtherProductNum));
    }

    /// <summary>
    /// 产品的全部图片
    /// </summary>
    protected IList<ProductImage> GetProductImage(string productId)
    {
        return ProductImageManager.GetPImageByProductId(productId);
    }

    /// <summary>
    /// 产品导航：首页 &gt; 产品 &gt; 分类 &gt; 产品名称
    /// </summary>
    protected string GetProductNavigation(string productId)
    {
        Product product = ProductManager.GetProductById(productId);
        ProductDesc desc = ProductDescManager.GetProductDescByLanguageIdAndProductId(language.Id.ToString(), productId);
        return NavigationStart("products-1.html") + (product == null ? "" : CategoryPath(product.CategoryId.ToString())) + (desc == null ? "" : " &gt; " + HttpUtility.HtmlEncode(desc.Name));
    }

    /// <summary>
    /// 搜索产品名称（分类包括其子分类），返回第 page 页
    /// </summary>
    protected Hashtable SearchProduct(string type, string categoryId, string brandId, string order, string orderType, int page, string searchtxt)
    {
        // Paging and counting both run the full Search, so the total always matches the pages.
        return ProductTable(Paging(Search(type, categoryId, brandId, searchtxt), page));
    }

    /// <summary>
    /// 搜索结果总数（参数顺序与 SearchProduct 不同）
    /// </summary>
    protected int GetCountProduct(string searchtxt, string order, string orderType, string type, string categoryId, string brandId)
    {
        return Search(type, categoryId, brandId, searchtxt).Count;
    }

    /// <summary>
    /// 当前语言名称包含 searchtxt 的显示产品
    /// </summary>
    private IList<Product> Search(string type, string categoryId, string brandId, string searchtxt)
    {
        List<string> categoryIds = new List<string>();
        // A category filter covers the category and all its descendants. An empty value or 0 means
        // no filter.
        if (!string.IsNullOrEmpty(categoryId) && categoryId != "0")
        {
            AddCategoryIds(categoryId, categoryIds);
        }
        Dictionary<int, Product> products = new Dictionary<int, Product>();
        string ids = "";
        // All products of the given type and brand are loaded with category 0, then filtered by
        // category here in memory.
        IList<Product> list = ProductManager.GetProductIds(type, "0", brandId, "", "", 0);
        if (list != null)
        {
            foreach (Product product in list)
            {
                if (categoryIds.Count == 0 || categoryIds.Contains(product.CategoryId.ToString()))
                {
                    products[product.Id] = product;
                    ids += product.Id + ",";
                }
            }
        }
        List<Product> found = new List<Product>();
        // Name matching is done by the description query using searchtxt. The result follows the
        // order of the returned descriptions, not the product list.
        IList<ProductDesc> descs = ids == "" ? null : ProductDescManager.GetProductDescByWhere(language.Id.ToString(), searchtxt ?? "", ids.TrimEnd(','), "", "");
        if (descs != null)
        {
            foreach (ProductDesc desc in descs)
            {
                if (products.ContainsKey(desc.ProductId))
                {
                    found.Add(products[desc.ProductId]);
                }
            }
        }
        return found;
    }

    private static void AddCategoryIds(string categoryId, List<string> categoryIds)
    {
        // Collects the category and every descendant depth-first, whatever their State.
        categoryIds.Add(categoryId);
        IList<Category> children = CategoryManager.GetCategorysByParentId(categoryId);
        if (children != null)
        {
            foreach (Category child in children)
            {
                AddCategoryIds(child.Id.ToString(), categoryIds);
            }
        }
    }
    #endregion

    #region 产品分类
    /// <summary>
    /// 子分类：categorys 和 categoryDescs（当前语言），只含显示的分类
    /// </summary>
    protected Hashtable GetCategoryList(string parentId)
    {
        List<Category> categories = new List<Category>();
        List<CategoryDesc> descs = new List<CategoryDesc>();
        IList<Category> list = CategoryManager.GetCategorysByParentId(parentId);
        if (list != null)
        {
            foreach (Category category in list)
            {
                // Hidden categories and those without a current-language description are left out;
                // categorys[i] matches categoryDescs[i].
                CategoryDesc desc = category.State ? CategoryDescManager.GetCategoryDescByLanguageIdAndCategoryId(language.Id.ToString(), category.Id.ToString()) : null;
                if (desc != null)
                {
                    categories.Add(category);
                    descs.Add(desc);
                }
            }
        }
        Hashtable table = new Hashtable();
        table["categorys"] = categories;
        table["categoryDescs"] = descs;
        return table;
    }

    /// <summary>
    /// 分类导航：首页 &gt; 产品 &gt; 各级分类
    /// </summary>
    protected string GetCategoryNavigation(string categoryId)
    {
        return NavigationStart("products-1.html") + CategoryPath(categoryId);
    }
    #endregion

    #region 栏目和新闻
    /// <summary>
    /// 栏目的第 page 页内容：columnCategoryInfs 和 columnCategoryInfDescs（当前语言，按排序号）
    /// </summary>
    protected Hashtable GetNewsList(string columnId, int page, int size)
    {
        return InfTable(ColumnCategoryInfManager.GetColumnCategoryInfByColumnid(columnId), delegate(string ids)
        {
            // Paging is done by the description query, with page raised to at least 1. InfTable
            // then keeps only descriptions whose content belongs to this column.
            return ColumnCategoryInfDescManager.GetPageColumnCategoryInfDescByInfIds(ids, language.Id.ToString(), Math.Max(page, 1), size);
        });
    }

    /// <summary>
    /// 按描述的顺序组成内容表；infs 为栏目的全部内容
    /// </summary>
    private Hashtable InfTable(IList<ColumnCategoryInf> infs, Converter<string, IList<ColumnCategoryInfDesc>> getDescs)
    {
        // Unlike ProductTable, the output follows the order of the descriptions returned by
        // getDescs. Contents without a returned description are dropped, and the two output lists
        // stay aligned by index.
        List<ColumnCategoryInf> infList = new List<ColumnCategoryInf>();
        List<ColumnCategoryInfDesc> descList = new List<ColumnCategoryInfDesc>();
        Dictionary<int, ColumnCategoryInf> byId = new Dictionary<int, ColumnCategoryInf>();
        string ids = "";
        if (infs != null)
        {
            foreach (ColumnCategoryInf inf in infs)
            {
                byId[inf.Id] = inf;
                ids += inf.Id + ",";
            }
        }
        // getDescs is not called when there are no ids.
        IList<ColumnCategoryInfDesc> descs = ids == "" ? null : getDescs(ids.TrimEnd(','));
        if (descs != null)
        {
            foreach (ColumnCategoryInfDesc desc in descs)
            {
                if (byId.ContainsKey(desc.ColumnCategoryInfId))
                {
                    infList.Add(byId[desc.ColumnCategoryInfId]);
                    descList.Add(desc);
                }
            }
        }
        Hashtable table = new Hashtable();
        table["columnCategoryInfs"] = infList;
        table["columnCategoryInfDescs"] = descList;
        return table;
    }

    /// <summary>
    /// 同栏目的其他内容（config.NewsNum 条）
    /// </summary>
    protected Hashtable Getabout_ColumnCategoryInfByColumninfId(string infId)
    {
        ColumnCategoryInf current = ColumnCategoryInfManager.GetColumnCategoryInfByID(infId);
        List<ColumnCategoryInf> others = new List<ColumnCategoryInf>();
        IList<ColumnCategoryInf> infs = current == null ? null : ColumnCategoryInfManager.GetColumnCategoryInfByColumnid(current.ColumnCategoryId.ToString());
        if (infs != null)
        {
            foreach (ColumnCategoryInf inf in infs)
            {
                // The current item is excluded by id before the description lookup. An unknown
                // infId gives an empty result.
                if (inf.Id != current.Id)
                {
                    others.Add(inf);
                }
            }
        }
        return InfTable(others, delegate(string ids)
        {
            // NewsNum limits how many descriptions come back.
            return ColumnCategoryInfDescManager.GetColumnCategoryInfDescByInfIds(ids, config.NewsNum, language.Id.ToString());
        });
    }

    /// <summary>
    /// 上一篇和下一篇（同栏目，列表顺序）：键 back 和 next，值为 ColumnCategoryInfDesc，没有时为 null
    /// </summary>
    protected Hashtable GetBackNewsAndNextNews(string infId)
    {
        Hashtable table = new Hashtable();
        ColumnCategoryInf current = ColumnCategoryInfManager.GetColumnCategoryInfByID(infId);
        if (current != null)
        {
            IList<ColumnCategoryInf> infs = ColumnCategoryInfManager.GetColumnCategoryInfByColumnid(current.ColumnCategoryId.ToString());
            List<ColumnCategoryInfDesc> descs = (List<ColumnCategoryInfDesc>)InfTable(infs, delegate(string ids)
            {
                // Uses infs.Count as the limit so the whole column is fetched, and neighbours come
                // from the full list order.
                return ColumnCategoryInfDescManager.GetColumnCategoryInfDescByInfIds(ids, infs.Count, language.Id.ToString());
            })["columnCategoryInfDescs"];
            // When current is not in the list, the table stays empty, so both keys are absent
            // rather than null.
            int index = descs.FindIndex(delegate(ColumnCategoryInfDesc d) { return d.ColumnCategoryInfId == current.Id; });
            if (index >= 0)
            {
                table["back"] = index > 0 ? descs[index - 1] : null;
                // Example: with three items and current at index 1, back is index 0 and next is
                // index 2. The first item has back null and the last has next null.
                table["next"] = index < descs.Count - 1 ? descs[index + 1] : null;
            }
        }
        return table;
    }

    /// <summary>
    /// 栏目导航：首页 &gt; 各级栏目
    /// </summary>
    protected string GetColumnCategoryNavigationByColumnId(string columnId)
    {
        string html = "";
        int id;
        // A columnId that is not numeric yields only the home link.
        ColumnCategory column = int.TryParse(columnId, out id) ? ColumnCategoryManager.GetColumnCategoryByID(id) : null;
        while (column != null)
        {
            ColumnCategoryDesc desc = ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(column.Id.ToString(), language.Id.ToString());
            if (desc != null)
            {
                html = " &gt; <a href=\"" + GetColumnUrl(column, desc) + "\">" + HttpUtility.HtmlEncode(desc.Name) + "</a>" + html;
            }
            // Each parent is prepended, so the chain reads from the top-level column down.
            column = column.ParentId == 0 ? null : ColumnCategoryManager.GetColumnCategoryByID(column.ParentId);
        }
        // A null flag means only the home link comes before the column chain.
        return NavigationStart(null) + html;
    }

    /// <summary>
    /// 顶级栏目Id
    /// </summary>
    protected string GetFirstFatherColumn(string columnId)
    {
        return GetTopColumnId(columnId);
    }
    #endregion
}
