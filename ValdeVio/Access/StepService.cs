/*
 * Seeds a newly created Jet/Access database for the site installer: it runs the table script, then
 * writes the admin user and permissions, countries, two languages, navigation columns, company,
 * home meta, settings, mail templates and optional demo content. Every row passes through Insert,
 * which builds a bracketed column list with positional OleDb parameters, and through Para, which
 * cuts DateTime values to whole seconds. Child rows are linked to their parent by MaxId, which
 * reads the largest ID right after the parent insert. Steps that depend on language read the
 * languages through LanguageService and write only when at least two exist, so Addlanguage must
 * come before Addcolumn, Addcompany, Addhomemeta and Adddata. Adddata also updates rows made by
 * Addcompany and Addhomemeta and looks up the column flagged news.html from Addcolumn. Each public
 * step catches every exception and reports false, or an error message, instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace ValdeVio.Access
{
    /// <summary>
    /// Access 安装：写入与 SQL Server 安装（Mssql/StepService）相同的初始数据。
    /// 每行都由 Insert 以参数写入（OleDb 按位置绑定，参数与占位符同序），布尔列写 True/False。
    /// </summary>
    public class StepService : IStepService
    {
        #region 安装步骤

        /// <summary>
        /// 创建系统新的用户管理员，并给他全部权限
        /// </summary>
        public bool CreateUser(string name, string password, string ip, string email)
        {
            // The user row is inserted first so that MaxId can read its ID. After that, one
            // user_power row is written for each comma-separated name in powers, each pointing at
            // that ID. Nothing in this method opens a transaction around the two stages.
            try
            {
                // user_type is fixed at 1. updatatime is the current time, which Para cuts to
                // whole seconds before binding.
                int userRows = Insert("user", "loginname,password,ip,updatatime,user_type,email", name, password, ip, DateTime.Now, 1, email);
                // Takes the highest user ID as the row just inserted. This holds only if no other
                // insert into user lands between the two calls.
                int userId = MaxId("user");
                int powerRows = 0;
                // powers is a constant list, so the loop runs once per permission name and writes
                // each name as its own row.
                foreach (string power in powers.Split(','))
                {
                    // Each pass overwrites the count, so after the loop powerRows holds the result
                    // of the last permission insert.
                    powerRows = Insert("user_power", "userid,power", userId, power);
                }
                // Success needs at least one affected row from the user insert and from that last
                // permission insert.
                return userRows > 0 && powerRows > 0;
            }
            catch (Exception)
            {
                // Any failure, whether a database error or an ID that cannot be converted, comes
                // back as a bare false with no message.
                return false;
            }
        }

        /// <summary>
        /// 创建表：按 GO 分段执行建表脚本
        /// </summary>
        /// <param name="path">脚本路径</param>
        /// <param name="error">返回的错误信息</param>
        public bool CreateTable(string path, out string error)
        {
            // The whole script is read into memory. Every occurrence of the text GO is replaced by
            // a separator character, and the text is split on that character. Each resulting batch
            // is then sent to DBHelper.ExecuteCommand separately, in file order.
            try
            {
                // The existence check comes before any reading, so a wrong path runs nothing and
                // ends on the fixed message below.
                if (File.Exists(path))
                {
                    foreach (string sqlStr in File.ReadAllText(path).Replace("GO", "‖").Split('‖'))
                    {
                        // A batch that throws leaves the loop at once. Batches before it have
                        // already run, and the catch hands the exception message back through
                        // error.
                        DBHelper.ExecuteCommand(sqlStr);
                    }
                    // error is an out parameter and must be set on every path; an empty string
                    // marks success.
                    error = "";
                    return true;
                }
                // Only the missing-file case uses this fixed text; every other failure returns the
                // exception's own message.
                error = "jaldenia.sql文件不存在!";
                return false;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 加入国家表：每行 名称|编号|值，不足三项的行跳过
        /// </summary>
        public bool Addcountry(string path)
        {
            // Each line is split on '|' and needs at least three fields; anything after the third
            // is ignored. Example: the line a|b|c|d inserts name a, countrynum b and value c, with
            // no trimming.
            try
            {
                // A missing file is not an error here: nothing is inserted and the method still
                // returns true.
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path))
                    {
                        string[] data = line.Split('|');
                        // A blank line splits into a single empty field, and a line with one
                        // separator gives two fields. Both fail the length test and are skipped
                        // quietly.
                        if (line != "" && data.Length > 2)
                        {
                            // The row count of each insert is not checked, so only an exception
                            // makes this step return false.
                            Insert("country", "name,countrynum,value", data[0], data[1], data[2]);
                        }
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 加入系统语言：总是写入中文、英文两行；language 含 "1" 时中文启用并为默认，
        /// 含 "2"（或不含 "1"）时英文启用，不含 "1" 时英文为默认
        /// </summary>
        public bool Addlanguage(string language)
        {
            // Both language rows are always written; the input only decides their state and
            // default flags. Example: "1" gives chinese true and english false. "2" gives chinese
            // false and english true. "12" enables both. An empty string behaves like "2".
            try
            {
                bool chinese = language.IndexOf("1") >= 0;
                bool english = language.IndexOf("2") >= 0 || !chinese;
                // Both inserts share this column list, so each value list below must follow the
                // same order.
                string columns = "language_name,image,directory,ordernumber,defaultvalue,state,default,updatatime";
                // Both rows get this fixed timestamp, not the current time.
                DateTime time = new DateTime(2010, 7, 1);
                // The Chinese row has ordernumber 2 and defaultvalue 1 in every case; its state
                // and default both follow chinese.
                int i = Insert("language", columns, "简体中文", "country.png", "cn", 2, 1, chinese, chinese, time);
                // The English row has ordernumber 1 and defaultvalue 0 whatever the input. Its
                // default is the opposite of chinese, so exactly one of the two rows is marked
                // default.
                int j = Insert("language", columns, "English", "country.png", "en", 1, 0, english, !chinese, time);
                // The step succeeds only if both inserts report at least one affected row.
                return i > 0 && j > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 加入栏目及其中英文名称
        /// </summary>
        public bool Addcolumn()
        {
            // Each row of columns becomes one top-level columncategory (parentid 0). When at least
            // two languages exist, it is followed by two columncategory_desc rows holding its
            // names.
            try
            {
                // The languages are read once, after Addlanguage has stored them. list[0] receives
                // the name at index 3 of each row and list[1] the name at index 4.
                IList<Language> list = new LanguageService().GetAllLanguage();
                // GetLength(0) is the row count of the two-dimensional table, six for the data
                // shown.
                for (int i = 0; i < columns.GetLength(0); i++)
                {
                    // Index 0 is parsed as cate_type, index 1 is the admin manage link and index 2
                    // is the flag. state is always true and type always 0. A non-numeric index 0
                    // makes int.Parse throw, and the step returns false.
                    int rows = Insert("columncategory", "parentid,cate_type,state,type,manage_link,flag,updatatime",
                        0, int.Parse(columns[i, 0]), true, 0, columns[i, 1], columns[i, 2], DateTime.Now);
                    // With fewer than two languages the column itself is still inserted, but it
                    // gets no names.
                    if (rows > 0 && list != null && list.Count > 1)
                    {
                        // The ID of the column just inserted links its name rows to it.
                        int id = MaxId("columncategory");
                        for (int k = 0; k < 2; k++)
                        {
                            // name and titlemark get the same text, and ordernumber is parsed from
                            // index 5. Example: the news row yields cate_type 1, flag news.html,
                            // the names 新闻动态 and News, and ordernumber 4.
                            Insert("columncategory_desc", "columncategoryid,languageid,name,titlemark,ordernumber,updatatime",
                                id, list[k].Id, columns[i, 3 + k], columns[i, 3 + k], int.Parse(columns[i, 5]), DateTime.Now);
                        }
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 加入公司表及每种语言的公司信息
        /// </summary>
        public bool Addcompany()
        {
            // Creates one company row with only a fixed timestamp. Its description rows carry just
            // the company ID and the language ID; Adddata fills in the text later.
            try
            {
                // A failed or zero-row insert ends the step before MaxId, so no description row is
                // linked to a company that was not created.
                if (Insert("company", "updatatime", new DateTime(2011, 6, 6)) <= 0)
                {
                    return false;
                }
                // The new company's ID, read as the table's largest ID.
                int companyId = MaxId("company");
                IList<Language> list = new LanguageService().GetAllLanguage();
                // With fewer than two languages the company row stays without descriptions, and
                // the step still reports success.
                if (list != null && list.Count > 1)
                {
                    for (int k = 0; k < 2; k++)
                    {
                        Insert("company_desc", "companyid,languageid", companyId, list[k].Id);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 添加首页标题,关键词（每种语言一行）
        /// </summary>
        public bool Addhomemeta()
        {
            // Creates one empty homemark row for each of the first two languages. Adddata later
            // fills titlemark and keywordsmark, matching rows by languageid.
            try
            {
                IList<Language> list = new LanguageService().GetAllLanguage();
                if (list != null && list.Count > 1)
                {
                    for (int k = 0; k < 2; k++)
                    {
                        // Only languageid is set; every other column is left to the table's
                        // defaults.
                        Insert("homemark", "languageid", list[k].Id);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 添加系统设置内容
        /// </summary>
        /// <param name="website">网址</param>
        public bool Addsetting(string website)
        {
            // Writes the single config row that holds site-wide defaults, with the caller's
            // website as the only input.
            try
            {
                string copyright = DateTime.Now.Year.ToString() + " - " + (DateTime.Now.Year + 1).ToString();
                // The 27 values are matched to the 27 columns by position. Adding or moving a
                // column means changing both lists together, and a shorter value list makes Insert
                // throw so the step returns false. flow_code is stored as literal script text that
                // still contains its $weburl$ placeholder.
                int rows = Insert("config", "website,fea_productnum,new_productnum,other_productnum,viewstyle,bigimg_width,bigimg_height,smallimg_width,smallimg_height,watermark_location,template,news_num,list_num,product_num," +
                    "copyright_time,news_pic_width,news_pic_height,column_pic_width,column_pic_height,sitemap,update_flag,skin,online_state,flow_code,urlrename,urlrewrite,pro_showtype",
                    website, 5, 5, 5, 1, 250, 250, 110, 110, 0, "default", 5, 20, 8,
                    copyright, 100, 80, 200, 200, "1|daily|0.7|weekly|0.8|daily", true, "blue_2010", true, "<script type=\"text/javascript\" src=\"$weburl$/js/statistics.js\"></script>", true, false, 0);
                // The method reports success if the insert affected at least one row.
                return rows > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 增加系统邮件模板（找回密码、咨询信息转发）
        /// </summary>
        public bool Addmail()
        {
            // Writes one mail_model row per row of mail, all with mail_type 1 and the same fixed
            // timestamp.
            try
            {
                // added starts true and is combined with each insert result. A single zero-row
                // insert makes the result false, but the remaining templates are still written
                // because &= evaluates its right side every time.
                bool added = true;
                // typeid is the 1-based row index: the first template gets 1 and the second gets
                // 2.
                for (int i = 0; i < mail.GetLength(0); i++)
                {
                    added &= Insert("mail_model", "typeid,subject,mail_type,content,updatatime", i + 1, mail[i, 0], 1, mail[i, 1], new DateTime(2010, 1, 1)) > 0;
                }
                return added;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 添加测试数据：公司信息、分类、产品、广告、新闻、联系人、首页标题
        /// </summary>
        public bool Adddata()
        {
            // Fills in demo content on top of the rows made by the earlier steps. It updates
            // company and homemark text, then adds categories, products with images, adverts, news
            // articles and contacts.
            try
            {
                // This update has no where clause, so every company row gets the postcode; after
                // Addcompany there is one such row.
                DBHelper.ExecuteCommand("update [company] set [postcode]='315000'");
                IList<Language> list = new LanguageService().GetAllLanguage();
                // With fewer than two languages everything below is skipped, even the inserts that
                // need no language ID, and the step still returns true.
                if (list != null && list.Count > 1)
                {
                    for (int k = 0; k < 2; k++)
                    {
                        // Fills the text columns of the description rows made by Addcompany,
                        // matched by language: row k of companyDesc goes to list[k].
                        DBHelper.ExecuteCommand("update [company_desc] set [name]=@name,[logo]=@logo,[address]=@address,[website]=@website,[introduce]=@introduce where [languageid]=@languageid",
                            Para("@name", companyDesc[k, 0]), Para("@logo", companyDesc[k, 1]), Para("@address", companyDesc[k, 2]),
                            Para("@website", companyDesc[k, 3]), Para("@introduce", companyDesc[k, 4]), Para("@languageid", list[k].Id));
                    }

                    //添加父级分类
                    for (int i = 0; i < categories.GetLength(0); i++)
                    {
                        // Each category is a top-level row. Its ID is read straight back so that
                        // two category_desc rows can point to it.
                        Insert("category", "parentid,updatatime", 0, new DateTime(2011, 6, 6));
                        int categoryId = MaxId("category");
                        for (int k = 0; k < 2; k++)
                        {
                            // name, titlemark and keywordsmark all take the same text for the
                            // language. ordernumber is the 1-based position in categories.
                            Insert("category_desc", "categoryid,languageid,name,titlemark,keywordsmark,ordernumber", categoryId, list[k].Id, categories[i, k], categories[i, k], categories[i, k], i + 1);
                        }
                    }

                    //添加10个产品，都在第一个分类中
                    for (int i = 0; i < products.GetLength(0); i++)
                    {
                        // The query has no filter or ordering, so each product gets whichever
                        // category ID the database returns first. The ID is read again for every
                        // product.
                        int categoryId = Convert.ToInt32(DBHelper.GetScalar("select [ID] from [category]"));
                        // state is stored as the text "1,2" and type as one fixed model string,
                        // the same for every product.
                        Insert("product", "categoryid,state,type", categoryId, "1,2", "TP-1165");
                        // The product's ID links its two description rows and its image row.
                        int productId = MaxId("product");
                        for (int k = 0; k < 2; k++)
                        {
                            // Row i of products gives list[0] the name at index 0 and list[1] the
                            // name at index 1. ordernumber follows the product's position.
                            Insert("product_desc", "productid,languageid,name,ordernumber", productId, list[k].Id, products[i, k], i + 1);
                        }
                        // Row i of pictures supplies the small, big and original paths for product
                        // i, and the image is flagged as the product's default. pictures needs at
                        // least as many rows as products, or the loop throws.
                        Insert("product_image", "productid,smallimage,bigimage,originalimage,defult_image", productId, pictures[i, 0], pictures[i, 1], pictures[i, 2], true);
                    }

                    //广告：前两个中文，后两个英文
                    for (int i = 0; i < adverts.Length; i++)
                    {
                        // Example: i = 2 gives the name 测试广告3, language list[1] and ordernumber 3.
                        // All four adverts share the banner location and a fixed timestamp.
                        Insert("advert", "name,location,filepath,languageid,ordernumber,updatatime", "测试广告" + (i + 1), "banner", adverts[i], list[i < 2 ? 0 : 1].Id, i + 1, new DateTime(2010, 11, 1));
                    }

                    //加入新闻：每条新闻一行 columncategoryinf，中英文各一行描述
                    int columnId = new ColumnCategoryService().GetColumnCategoryByFlag("news.html").Id;
                    // news holds two rows per article, Chinese then English, so half its row count
                    // is the number of articles: 12 rows make 6 articles.
                    for (int i = 0; i < news.GetLength(0) / 2; i++)
                    {
                        // Each article gets one columncategoryinf row under the news column, and
                        // its ID is then read back for the two language rows.
                        Insert("columncategoryinf", "columncategoryid,updatatime", columnId, new DateTime(2010, 11, 1));
                        int infId = MaxId("columncategoryinf");
                        for (int k = 0; k < 2; k++)
                        {
                            // Example: article i = 1 uses row 2 for list[0] and row 3 for list[1].
                            int row = i * 2 + k;
                            // Indexes 0 to 5 of the row map to title, summary, titlemark,
                            // keywordsmark, descriptionmark and description. ordernumber is the
                            // article's 1-based position.
                            Insert("columncategoryinf_desc", "columncategoryinfid,languageid,updatatime,ordernumber,title,summary,titlemark,keywordsmark,descriptionmark,description",
                                infId, list[k].Id, new DateTime(2010, 11, 1), i + 1, news[row, 0], news[row, 1], news[row, 2], news[row, 3], news[row, 4], news[row, 5]);
                        }
                    }

                    //联系人：中文的带在线客服代码
                    for (int k = 0; k < 2; k++)
                    {
                        // linkmanZh goes with list[0] and linkmanEn with list[1].
                        string[] data = k == 0 ? linkmanZh : linkmanEn;
                        // The first three slots hold languageid, ordernumber and addtime, and the
                        // contact fields follow from index 3.
                        object[] values = new object[data.Length + 3];
                        values[0] = list[k].Id;
                        values[1] = k + 1;
                        values[2] = new DateTime(2011, 6, 14);
                        data.CopyTo(values, 3);
                        // The column list is cut to as many names from linkmanColumns as there are
                        // data fields. The Chinese contact uses all 12 names, for 15 values in
                        // total. The English contact uses 7 names, name through address, for 10
                        // values. A data array longer than linkmanColumns would make string.Join
                        // throw, and the step would return false.
                        Insert("linkman", "languageid,ordernumber,addtime," + string.Join(",", linkmanColumns, 0, data.Length), values);
                    }

                    //搜索Mete：首页标题、关键词即公司名
                    for (int k = 0; k < 2; k++)
                    {
                        // Both the title and the keywords of each homemark row become that
                        // language's company name, taken straight from companyDesc rather than
                        // read back from the database.
                        DBHelper.ExecuteCommand("update [homemark] set [titlemark]=@titlemark,[keywordsmark]=@keywordsmark where [languageid]=@languageid",
                            Para("@titlemark", companyDesc[k, 0]), Para("@keywordsmark", companyDesc[k, 0]), Para("@languageid", list[k].Id));
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 数据库连接测试：能执行一条查询即为连通
        /// </summary>
        /// <param name="error">返回的错误信息</param>
        public bool ConnTest(out string error)
        {
            // The connection counts as working if the query runs and returns a non-null value. If
            // it throws, the exception's message is passed back in error.
            try
            {
                object answer = DBHelper.GetScalar("select 1");
                error = "";
                return answer != null;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }

        #endregion

        #region 辅助

        /// <summary>
        /// 插入一行：columns 为逗号分隔的列名，values 与之一一对应，都作为参数传入
        /// </summary>
        private static int Insert(string table, string columns, params object[] values)
        {
            // Column names are split on commas with no trimming, so a space after a comma would
            // become part of the bracketed name. Example: Insert("country",
            // "name,countrynum,value", "a", "b", "c") builds insert into
            // [country]([name],[countrynum],[value]) values(@p0,@p1,@p2) with three parameters.
            string[] names = columns.Split(',');
            string[] marks = new string[names.Length];
            OleDbParameter[] paras = new OleDbParameter[names.Length];
            // Only names.Length values are read. Extra values are ignored, and too few raise
            // IndexOutOfRangeException, which the calling step turns into false.
            for (int i = 0; i < names.Length; i++)
            {
                // Brackets quote every name, so reserved words such as default can be used as
                // column names.
                names[i] = "[" + names[i] + "]";
                marks[i] = "@p" + i;
                // Each value passes through Para, so DateTime values are cut to whole seconds here
                // as well.
                paras[i] = Para(marks[i], values[i]);
            }
            // Table and column names are joined into the SQL text; only the values travel as
            // parameters. The return value is the affected-row count from DBHelper.ExecuteCommand.
            return DBHelper.ExecuteCommand("insert into [" + table + "](" + string.Join(",", names) + ") values(" + string.Join(",", marks) + ")", paras);
        }

        /// <summary>
        /// 表中最大的 ID（刚插入的行）
        /// </summary>
        private static int MaxId(string table)
        {
            // Relies on the row just inserted having the largest ID. Call it right after the
            // matching insert and before any other insert into the same table.
            return Convert.ToInt32(DBHelper.GetScalar("select max([ID]) from [" + table + "]"));
        }

        /// <summary>
        /// Wraps a value in an OleDbParameter. A DateTime is first cut to whole seconds; any other
        /// value, null included, is passed on unchanged.
        /// </summary>
        private static OleDbParameter Para(string name, object value)
        {
            if (value is DateTime)
            {
                // Jet 不接受带毫秒的时间参数，取整到秒
                DateTime time = (DateTime)value;
                // Subtracting the remainder of the ticks modulo TicksPerSecond (10,000,000) drops
                // the fraction. Example: a time ending in .75 seconds loses 7,500,000 ticks and
                // keeps its whole seconds. The new DateTime has Kind Unspecified.
                value = new DateTime(time.Ticks - time.Ticks % TimeSpan.TicksPerSecond);
            }
            return new OleDbParameter(name, value);
        }

        #endregion

        #region 初始数据

        /// <summary>
        /// 管理员的全部权限
        /// </summary>
        private const string powers = "product_manage,product_del,product_setting,product_import,category_manage,category_del,category_move,category_setting,inquiry_show,inquiry_del,inquiry_stat,company_edit,contact_manage,contact_del,news_manage,news_del,download_manage,download_del,ad_manage,ad_del,home_meta,link_manage,link_del,user_manage,user_del,user_permission,site_manage,channel_manage,channel_del,channel_setting,content_manage,content_del,language_manage,theme_manage,mail_manage,database_manage,tag_manage,brand_manage";

        /// <summary>
        /// 栏目：cate_type、后台管理链接、标识、中文名、英文名、排序
        /// </summary>
        private static readonly string[,] columns = {
            { "0", "home_meta.aspx", "index.html", "首页", "Home", "1" },
            { "0", "company.aspx", "about-us.html", "公司介绍", "About-us", "2" },
            { "0", "product.aspx?action=list", "products-1.html", "产品展示", "Product", "3" },
            { "1", "cloumn_news.aspx?action=list&id=", "news.html", "新闻动态", "News", "4" },
            { "0", "inquiry.aspx", "inquiry.aspx", "在线咨询", "Inquiry", "6" },
            { "0", "contact.aspx", "contact-us.html", "联系我们", "Contact-us", "7" }
        };

        /// <summary>
        /// 产品分类：中文名、英文名
        /// </summary>
        private static readonly string[,] categories = {
            { "数码相机", "Digital Cameras" },
            { "数码摄像机", "Video camera" },
            { "笔记本电脑", "Notebook" },
            { "投影机", "Projector" }
        };

        /// <summary>
        /// 产品：中文名、英文名
        /// </summary>
        private static readonly string[,] products = {
            { "佳能数码相机", "Canon Digital Camera" },
            { "索尼数码相机", "Sony Digital Camera" },
            { "三星数码相机", "Samsung Digital Camera" },
            { "佳能数码摄像机", "Canon Digital Camera" },
            { "索尼数码摄像机", "Sony Digital Camera" },
            { "联想笔记本电脑", "Lenovo Notebook" },
            { "惠普笔记本电脑", "HP Notebook" },
            { "华硕笔记本电脑", "ASUS Notebook" },
            { "明基投影机", "BenQ Projector" },
            { "爱普生投影机", "Epson projector" }
        };

        /// <summary>
        /// 产品图片：小图、大图、原图
        /// </summary>
        private static readonly string[,] pictures = {
            { "upload/photo/56bc0fde463db240bf63eb503b4cdca9.jpg", "upload/photo/74a71471f1267f41799b35152f1ecec8.jpg", "upload/photo/8e418ac7f5976f1fc9e561227972d49f.jpg" },
            { "upload/photo/367c87c50fb42e026fa3bd7a1a498b08.jpg", "upload/photo/7326aaa35329a8210d67547b65697527.jpg", "upload/photo/4e4fd688f64bb5f1f48ff64388fa723c.jpg" },
            { "upload/photo/c53d25be24b9587a2fd56112a7031262.jpg", "upload/photo/a11d690065256611dac56830b5f96a08.jpg", "upload/photo/fe96555ffe22a151136bd668a92132f1.jpg" },
            { "upload/photo/c6c6a06ea890ff2d1e6c41bb3caa595c.jpg", "upload/photo/9232a816706b2af075b4e65595d59615.jpg", "upload/photo/c2eeb8ba95b864c840128e981344351f.jpg" },
            { "upload/photo/d2457f6016286a2bab2a127fe954f609.jpg", "upload/photo/3bd0bf8380c639c6d9ce07eaa7520fd7.jpg", "upload/photo/c676d81b3c333c6ddd9a12ca6f9d3c8e.jpg" },
            { "upload/photo/0a235ea94f5bae64115719c958fc7786.jpg", "upload/photo/d93403cf7c4c1050aea16b7787156d34.jpg", "upload/photo/996ccfae4abe92d8375d1b7ea5e746c6.jpg" },
            { "upload/photo/2ab4da9b2f69b1f634e23bf1d13fc7b3.jpg", "upload/photo/2d1c7845dab1d164aa96f2c2262e8f59.jpg", "upload/photo/c7ba26f28a017af7a1816275dc996d3a.jpg" },
            { "upload/photo/ae66ee188fd614d2709a6ceee3184638.jpg", "upload/photo/dbbc86520f90f58b343c8d8b1f03b1cb.jpg", "upload/photo/2dad44ad476b9fdf975badb2dcbe8f8f.jpg" },
            { "upload/photo/ca6c18f432e343c66027e1ec9a53f105.jpg", "upload/photo/fd3abde14a17e912fa052ce98f8de45d.jpg", "upload/photo/dd19948acdfb12f0f78dbbe591b9adb9.jpg" },
            { "upload/photo/90398c172a0c10a2ed6640581dd94b6f.jpg", "upload/photo/a8c935d29b2e25c5008de35a1387a0cb.jpg", "upload/photo/4e7a6e84445113eeed8c579024fd546c.jpg" }
        };

        /// <summary>
        /// 广告图片
        /// </summary>
        private static readonly string[] adverts = {
            "upload/adfile/836f96a7ad5a57556499b964739d4cd3.jpg",
            "upload/adfile/5aebf2fcbcf60d46964cea5c49037f8d.jpg",
            "upload/adfile/02c887dad862df6d6c9f19b6331a88a5.jpg",
            "upload/adfile/8c0a360b42b52b1c15138f2650453b9d.jpg"
        };

        /// <summary>
        /// 邮件模板：主题、内容（typeid 依次为 1、2）
        /// </summary>
        private static readonly string[,] mail = {
            { "找回密码", "{$user_name}您好!\r\n您已经进行了密码重置的操作,登入后台以确认您的新密码重置操作!\r\n新密码:{$send_date}" },
            { "咨询信息转发", "咨询主题:{$subject}\r\n咨询内容:\r\n{$content}\r\n日期:{$date_added}\r\n咨询产品:{$product_name}\r\n公司名:{$company_name}\r\n联系人:{$sex} {$name}\r\n邮箱:{$email}\r\n电话:{$tel}\r\n传真:{$fax}\r\n地址:{$address}\r\n国家:{$country}\r\nIP:{$ip}\r\n网站:{$website}" }
        };

        /// <summary>
        /// 公司信息（中文、英文）：名称、标志、地址、网址、介绍
        /// </summary>
        private static readonly string[,] companyDesc = {
            { "NITC网络营销服务中心", "upload/photo/44aed148937bf6b979e30bb3a571f4b8.gif", "示例市中心路100号示例大厦20楼", "http://www.demo-site.example", "<p>\r\n\tNITC是由示例科技有限公司与演示软件有限公司组织创办，联合国内较有实力的网络公司共同运营，为国内中小型企业与个人用户提供各类网络营销服务的平台。NITC的服务理念&ldquo;一切为了效益&rdquo;，就是要联合各界网络营销专家，利用丰富的网络营销经验，在网络上为企业获得实实在在的效益为服务根本。</p>\r\n<p>\r\n   NITC效益型网站以现代网络营销理念为核心，以搜索引擎良好表现、良好用户体验为标准，以企业办公应用为辅助，能够为企业带来营销效果的企业网站。前台页面全部采用DIV+CSS架构，内置SEO搜索引擎优化机制，多国语言系统。</p>\r\n<p>\r\n    我们目标明确，我们在不断前进，我们在帮助客户成功，我们努力去突破技术上的一个个高度，我们在努力实现成为中国最顶尖网络营销研究中心。</p>\r\n<p>\r\n\t&nbsp;&nbsp;&nbsp; NITC发展历程:<br />\r\n\t&nbsp;&nbsp;&nbsp; 2010年06月，效益型网站 V3.0 正式版 正式上线；<br />\r\n\t&nbsp;&nbsp;&nbsp; 2010年03月，效益型网站 V3.0 Beta版 正式上线；<br />\r\n &nbsp;&nbsp;&nbsp; 2009年11月，效益型网站 V2.0 测试版 正式上线；<br />\r\n\t&nbsp;&nbsp;&nbsp; 2009年08月，效益型网站 V1.0 测试版 正式上线；<br />\r\n\t&nbsp;&nbsp;&nbsp; 2009年03月，JALDENIA 效益型技术小组成立；<br />\r\n\t&nbsp;&nbsp;&nbsp; 2009年01月，多家宁波网络公司加入NITC，形成网络联盟；<br />\r\n\t&nbsp;&nbsp;&nbsp; 2008年06月，NITC外贸推广研究中心成立；<br />\r\n\t&nbsp;&nbsp;&nbsp; 2008年03月，NITC与医学会共同打造宁波医药网络营销门户研究平台；<br />\r\n\t&nbsp;&nbsp;&nbsp;2008年02月，NITC与宁波家具协会成立家具网络营销中心；<br />\r\n\t&nbsp;&nbsp;&nbsp; 2008年01月，NITC正式挂牌成立；<br />\r\n &nbsp;&nbsp;&nbsp; 2007年10月，搜索引擎优化技术中心成立；</p>\r\n" },
            { "JALDENIA Web Marketing Service", "upload/photo/cd26e44a0b3c62ef9239274517af1c1f.gif", "20th Floor, Example Tower, 100 Center Road, Example City", "http://www.demo-site.example", "<p>\r\n\t&nbsp;&nbsp;&nbsp; Example Tech Co., Ltd. and Demo Software Co., Ltd. was founded organization, the United Nations a more powerful network of co-operation, for domestic small and medium enterprises and individuals to provide various types of online marketing services platform. JALDENIA&#39;s service concept, &quot;everything for the benefit&quot; is to unite all Internet marketing expert, using extensive network marketing experience in the network to obtain real business benefits for the service not.</p>\r\n<p>\r\n\t&nbsp;&nbsp;&nbsp; JALDENIA Web site and efficiency of modern network marketing idea at the core, a good search engine performance, good user experience as the standard office applications as auxiliary enterprises, enterprises can bring corporate web site marketing effectiveness. Front page all use DIV + CSS architecture, built-in SEO search engine optimization mechanism, multi-language system.</p>\r\n<p>\r\n\t&nbsp;&nbsp;&nbsp; Our direction is clear, we continue to move forward, we help customer success, we work hard to break through a highly technical one, we strive to become a China&#39;s top Internet Marketing Research Center.</p>\r\n<p>\r\n\t&nbsp;&nbsp;&nbsp; JALDENIA History:<br />\r\n\t&nbsp;&nbsp;&nbsp; June 2010, and efficiency Web site formally launched the final version of V3.0;<br />\r\n\t&nbsp;&nbsp;&nbsp; March 2010, and efficiency Web site V3.0 Beta Version formally launched;<br />\r\n\t&nbsp;&nbsp;&nbsp; November 2009, and efficiency V2.0 beta site formally launched;<br />\r\n\t&nbsp;&nbsp;&nbsp; August 2009, and efficiency V1.0 beta site formally launched;<br />\r\n\t&nbsp;&nbsp;&nbsp; March 2009, JALDENIA and efficiency technical team set up;<br />\r\n\t&nbsp;&nbsp;&nbsp; January 2009, several Internet companies to join Ningbo JALDENIA, the formation of network alliances;<br />\r\n\t&nbsp;&nbsp;&nbsp; June 2008, JALDENIA Trade Promotion Research Center;<br />\r\n\t&nbsp;&nbsp;&nbsp; March 2008, JALDENIA and the Medical Association of Traditional Chinese Medicine jointly to build network marketing portal Ningbo research platform;<br />\r\n\t&nbsp;&nbsp;&nbsp; February 2008, JALDENIA and the establishment of Ningbo Furniture Association Furniture Marketing Center;<br />\r\n\t&nbsp;&nbsp;&nbsp; January 2008, JALDENIA was formally established;<br />\r\n\t&nbsp;&nbsp;&nbsp; October 2007, search engine optimization technology center established;</p>\r\n" }
        };

        /// <summary>
        /// 新闻，每条依次为中文、英文：标题、摘要、标题标记、关键词标记、描述标记、内容
        /// </summary>
        private static readonly string[,] news = {
            { "为什么NITC中心会研发NITC效益型网站系统？", "NITC效益型网站系统就是专门针对中小企业而研发的，是以现代网络营销理念为核心，以搜索引擎良好表现、良好的用户体验为标准，以企业办公应用为增值辅助，能够为企业带来更大效益的企业网站，内置SEO搜索引擎优化机制，多国语言系统。", "为什么NITC中心会研发NITC效益型网站系统？", "", "NITC效益型网站系统就是专门针对中小企业而研发的，是以现代网络营销理念为核心，以搜索引擎良好表现、良好的用户体验为标准，以企业办公应用为增值辅助，能够为企业带来更大效益的企业网站，内置SEO搜索引擎优化机制，多国语言系统。", "<p>\r\n\tNITC组建前一直从事网站建设服务，拥有一批资深的网站技术人才，最早从事网站建设的是1999年开始。2007年NITC组建后，投入了专门部门研究网络营销服务。NITC效益型网站系统是经过近两年时间的研发，2010年6月8日推出V3.0正式版，在此之前是以BETA版（测试）出现。NITC效益型网站系统研发的基础是用网络营销技术制作企业网站。</p>\r\n<p>\r\n\t为什么NITC中心会花这么多的时间来研发NITC效益型网站系统呢？<br />\r\n\t因为我们发现，虽然网站建设服务在国内这么多年了，但目前国内的中小企业网站普及率还是非常的低，还不到7%。普遍的企业网络意识还不深，只是外贸公司建网站的比例较大一些。而做过网站的一些企业从2006年开始慢慢的偿试做网络营销（PPC竞价、SEO、SEM等），但因不了解SEO的属性，对SEO要求太高，太理想化，导致最终花了昂贵的费用却没有达到理想的效果。通过我们多年对客户的了解，和对客户失败总结的经验，客户普遍忽略了最基础的东西。对于企业而言，网络上最基础的东西莫过于企业网站了。企业网站是企业的门户，是潜在客户了解的前提，所以企业网站的重要性不言而喻。</p>\r\n<p>\r\n\t我们NITC网络营销服务中心吸收以往网站系统的优点，结合网络营销知识，注重客户的体验度，把系统的研发方向定位简单化、人性化的趋势。而且提供永久免费的产品下载服务，目的在于普及中小企业网络发展，为中小企业网络营销铺路。企业网站对于大型企业而言，注重的是企业的形象和文化。而对于中小企业而言，更关注的是带来效果，能产生一些潜在客户。我们要郑重声明的是，企业要想在网络上发展，特别是中小企业，就必须注重本身企业网站的建设与维护的重要性。</p>\r\n<p>\r\n\tNITC效益型网站系统就是专门针对中小企业而研发的，是以现代网络营销理念为核心，以搜索引擎良好表现、良好的用户体验为标准，以企业办公应用为增值辅助，能够为企业带来更大效益的企业网站，内置SEO搜索引擎优化机制，多国语言系统。我们坚定自己的信念，一定要把产品做好，把免费进行到底！</p>\r\n" },
            { "Why JALDENIA JALDENIA and efficiency research and development center site system?", "JALDENIA and efficiency Web site system is specifically developed for SMEs, is the core concept of modern network marketing to search engine, good performance, good user experience as the standard, enterprise office applications for value-added assistance to the SMEs more large effective corporate website, built-in SEO search engine optimization mechanism, multi-language system.", "", "", "", "<p>\r\n\tJALDENIA has been involved in site set up before construction, the website has a number of senior technical personnel, is the earliest site construction began in 1999. JALDENIA formed in 2007 after research into a specialized Internet marketing services sector. JALDENIA and efficiency Web site system after nearly two years of R &amp; D, June 8, 2010 launch of the official version V3.0, before that is a BETA version of (test) appears. JALDENIA and efficiency based Web system development is making online marketing technology company website.</p>\r\n<p>\r\n\tWhy JALDENIA center will spend so much time to research and development JALDENIA and efficiency site system?<br />\r\n\tBecause we found that, although site-building services in the country so many years, but prevalence of domestic SMEs site or very low, less than 7%. Common sense of enterprise networks is not deep, but the proportion of foreign trade companies built large number of sites. The company did some of the site began in 2006 slowly been tried to do online marketing (PPC bidding, SEO, SEM, etc.), but did not understand the properties of SEO on SEO too demanding, too idealistic, leading eventually to spend the high costs did not achieve the desired results. Through our many years of understanding the customer, and summed up the experience of failure on the customer, the customer generally ignores the most basic things. For businesses, the most basic things on the network than corporate site. Enterprise is the enterprise portal site, is a potential client to understand the premise, so the importance of corporate Web site is self-evident.</p>\r\n<p>\r\n\tWe absorb the JALDENIA Web Marketing Service Web site the previous system, it combines network marketing knowledge, degree of emphasis on customer experience, to simplify the system of R &amp; D direction of orientation, human tendency. And provide permanent free download services, aimed at popularization of SMEs networks, paving the way for SMEs to network marketing. Corporate Website for large enterprises, the focus is corporate image and culture. For SMEs, the greater concern is to bring results, can produce a number of potential customers. We solemnly declare that the company wants the network development, especially SMEs, must pay attention to their own corporate website&#39;s construction and maintenance of importance.</p>" },
            { "为什么NITC系统暂没有开源？", "我们NITC开发出来的NITC效益型网站系统是完全自己技术团队经过几年时间开发出来的，主要定位是针对中小企业用户，结合我们多年的网络营销知识与经验", "为什么NITC系统暂没有开源？", "", "我们NITC开发出来的NITC效益型网站系统是完全自己技术团队经过几年时间开发出来的，主要定位是针对中小企业用户，结合我们多年的网络营销知识与经验", "<p class=interactiveiofn_right_text1>\r\n\t很多人可能问为什么NITC系统没有开源？下面我来说一下我们对这个问题的看法：<br />\r\n\t<br />\r\n\t首先，大家可以看到现在开源的CMS系统有很多，而且时不时的又新冒出几家。但大体结构和功能都差不多，原因是一个出来了，大家都在它的基础上进行修改，然后变成自己的拿出来给用户下载或赢利。我们发现大部分CMS系统功能虽很强大，但操作极为不便，特别是对一般用户而言。可能对技术员来说还好熟悉些，一些专业术语和操作习惯完全只有技术员才搞得懂。而我们NITC开发出来的NITC效益型网站系统是完全自己技术团队经过几年时间开发出来的，主要定位是针对中小企业用户，结合我们多年的网络营销知识与经验。所以会趋向于简单、傻瓜化一些，我们的目的是让大部分人都会操作，而且争取让网站能给用户带来一定的效果。<br />\r\n\t<br />\r\n\t当然，这不代表我们NITC系统就比别的CMS强大，NITC系统比起那些成熟的CMS系统确实存在一些差距，目前还需要不断努力，我们也坚持在创新与完善。只要大家多关注NITC，相信我们NITC就会给大家带来惊喜。请大家拭目以待！<br />\r\n\t<br />\r\n\t目前我们的核心程序是经过安全加密的，很多人要求我们开源，但我们没有开源最主要考虑的三个原因：<br />\r\n\t1、系统加密会让核心文件更加安全。若服务器被挂马，木马程序不会感染到核心文件，即便前台页面文件被挂马，只需后台重新生成一下即可。这样，处理木马程序也会变得简单、方便。<br />\r\n\t2、NITC效益型网站系统跟我们的计划还有一些距离，需要不断完善。<br />\r\n\t3、如果现在开源的话，可能很快也会变成很多个NITC，市场混乱，如果服务体系不完善的公司或个人，这会对终端用户造成影响，就会回到象现在定制网站的价格一样。<br />\r\n\t<br />\r\n\t所以，不是我们不开源，而是要等一定的时期之后我们会完全免费开源的，敬请谅解！</p>\r\n" },
            { "Why not open temporary JALDENIA system?", "We developed the JALDENIA JALDENIA Web site and efficiency system is completely their own technical team developed after several years, mainly targeting SMEs user positioning, combined with our years of Internet marketing knowledge and experience.", "", "", "", "<p>\r\n\tMany people may ask why the JALDENIA system is not open source? Below me, what we view on this issue:</p>\r\n<p>\r\n\tFirst of all, we can see that there are many open source CMS system, and another from time to time a few new emerge. But the general structure and function are similar, because a out, everyone in it based on the modified, and then into its own in the show to give the user to download Huo profit. We found that although most of the CMS system features a very powerful, but the operation is extremely inconvenient, especially for ordinary users. Technicians who may be familiar to some better, some technical terms and operations used to complete only the technician only Gaode understand. We developed the JALDENIA JALDENIA Web site and efficiency system is completely their own technical team developed after several years, mainly targeting SMEs user positioning, combined with our years of Internet marketing knowledge and experience. Will therefore tend to simple, fool of a number, our goal is to most people would operate, and seek to give users some web results.</p>\r\n<p>\r\n\tOf course, this does not mean we JALDENIA system stronger than the other CMS, JALDENIA system than those who mature CMS system does have some gaps, currently requires constant efforts, we also persisted in innovation and improvement. As long as we pay more attention to JALDENIA, I believe we will give you a surprise JALDENIA. Please wait!</p>\r\n<p>\r\n\tOur core program is now securely encrypted, and a lot of people ask us to open source, open source, but we do not consider the three main reasons:<br />\r\n\t1, the system makes the core file encryption more secure. If the server is hung horse, Trojans do not infect the core file, even if the front page file is linked to Malaysia, just look at the background can be rebuilt. This Trojan horse will handle it easy and convenient.<br />\r\n\t2, JALDENIA and efficiency with our program website system some distance from the need to continuously improve.<br />\r\n\t3, if we open source it, may soon turn into lots of JALDENIA, market confusion, if imperfect service system companies or individuals, this will impact the end user will return to the site as is now the custom price the same.</p>\r\n<p>\r\n\tSo, not that we do not open source, but have to wait a certain period of time then we will be fully free and open source, after updating?</p>\r\n" },
            { "谁说便宜没好货？！", "产品成败的关键是看谁占有的客户资源多，要获得客户资源首先就应该考虑客户的接受程度及方式！", "谁说便宜没好货？！", "", "产品成败的关键是看谁占有的客户资源多，要获得客户资源首先就应该考虑客户的接受程度及方式！", "<p>\r\n\t在一般人来看便宜都是没好货的，而我们却认为便宜未必没好货。主要是看生产商对产品的定位，以及看待市场的眼光而论。眼下任何一种产品竞争都是很大的，产品成败的关键是看谁占有的客户资源多，要获得客户资源首先就应该考虑客户的接受程度及方式。所以，我们认为任何产品不论是便宜还是免费，都必须做好它，不能因为便宜或是免费就随便对待，这样就无法吸引用户，自然也无法迅速发展。我们的NITC效益型网站系统，目前虽然谈不上非常完善，但我们一直在尽自己的能力做好产品细节，让我们的NITC系统在免费软件中发光发热</p>\r\n" },
            { "Who says no good cheap goods? !", "Product key to success is to see who holds the client resources and more resources to get clients to first consider the way of customer acceptance", "Who says no good cheap goods? !", "", "", "<p>\r\n\tIn general terms are not good goods cheaper, and we think that cheap goods may not be not good. Mainly the manufacturer of the product positioning, and look at the eyes of the market terms. Any kind of competition right now is a great product, the product key to success is to see who holds the client resources and more resources to get clients to first consider the extent and manner of customer acceptance. Therefore, we believe that any product, no matter cheap or free, must do it, can not easily deal on cheap or free, so can not attract customers, and naturally can not rapidly. JALDENIA and efficiency of our website system, although currently very far from perfect, but we have been doing their ability to do product details, let&#39;s JALDENIA system free software to shine</p>\r\n" },
            { "NITC如何面对竞争对手", "我们在做自己力所能及的事情，而且又是很基础的一件事情，也是未来中小企业必须要用到的产品。", "NITC如何面对竞争对手", "", "我们在做自己力所能及的事情，而且又是很基础的一件事情，也是未来中小企业必须要用到的产品。", "<p>\r\n\t首先，我们有几个原则性的定位。第一：放弃眼前利益，一切为了客户效益着想，哪怕带来一点效果，被客户认可就是我们前进的动力。第二：真诚对待所有客户，不欺骗，不耍手段。第三：坚持到底。我们会始终按照这三个原则来做好自己的工作。若是有很多竞争对手参与竞争类似的产品了，我们也不会把他当作&ldquo;敌人&rdquo;，而是当作自己的一面镜子，随时警告自己要做得更好。我们现在产品已经成熟，而且每天都在进步一点，要从头开始并非易事。我们公司也一直是个技术型公司，人数除了客服和财务人员，现有技术研发和网络营销技术人员30多人。我们在做自己力所能及的事情，而且又是很基础的一件事情，也是未来中小企业必须要用到的产品。</p>\r\n" },
            { "JALDENIA how to face competition", "Whatever we are doing their own thing, and it is the very basic thing is the future of SMEs must use the product.", "", "", "", "<p>\r\n\tFirst, we have some principled position. First: give immediate, all for the sake of customer benefits, even bring some results, recognized by customers is our forward momentum. The second: treat all customers in good faith, do not cheat, do not play games. No. 3: Stick in the end. We will always follow the three principles to do their job. If there are many competitors of similar products to compete, and we do not take him as an &quot;enemy&quot;, but as a mirror of their own at any time warning myself better. We are mature products, and improving day by day that we have to start from scratch is not easy. Our company has always been a technology-based companies, the number of customer service and financial staff in addition to the existing R &amp; D and network marketing and technical personnel 30 people. Whatever we are doing their own thing, and it is the very basic thing is the future of SMEs must use the product.<br />\r\n\t&nbsp;</p>\r\n" },
            { "为什么NITC网站系统会永久免费？！", "因为互联网群体日益增大，中小企业必须要有基础产品，而互联网这种基础产品就应该免费让企业使用。只要有了基础产品，其它的互联网服务或产品在此基础上才能发挥得更好。", "为什么NITC网站系统会永久免费？！", "", "因为互联网群体日益增大，中小企业必须要有基础产品，而互联网这种基础产品就应该免费让企业使用。只要有了基础产品，其它的互联网服务或产品在此基础上才能发挥得更好。", "<p>\r\n\t因为互联网群体日益增大，中小企业必须要有基础产品，而互联网这种基础产品就应该免费让企业使用。只要有了基础产品，其它的互联网服务或产品在此基础上才能发挥得更好。</p>\r\n<p>\r\n\t以下是初访用户经常会提及的一些问题：</p>\r\n<p>\r\n\t1、网站真的是免费的吗？<br />\r\n\t答：是的，NITC效益型网站是永久免费提供下载的。网站需要的域名和空间也是低价提供，并且由客户自愿选择。</p>\r\n<p>\r\n\t2、网站适合我们企业吗？<br />\r\n\t答：NITC的市场定位是全中国4300万的中小企业。</p>\r\n<p>\r\n\t3、免费的网站真的好用吗？<br />\r\n\t答：NITC网站不仅操作方便，而且增强了网络营销与企业实用的功能。只要简单的操作就能获得较好的推广效果。</p>\r\n<p>\r\n\t4、我原来的网站不想要了，怎么换成你们的网站？<br />\r\n\t答：您只要提供原网站的域名权限及空间FTP给我们，NITC帮帮灵客服会为您解决。</p>\r\n" },
            { "Why JALDENIA website system will be permanently free of charge? !", "Because of the growing Internet community, SMEs must have basic products, while the Internet should be free of such basic products allow enterprises to use. As long as there base product, other Internet services or products on this basis can play better.", "", "", "", "<p>\r\n\tBecause of the growing Internet community, SMEs must have basic products, while the Internet should be free of such basic products allow enterprises to use. As long as there base product, other Internet services or products on this basis can play better.</p>\r\n<p>\r\n\tThe following are often mentioned in the beginning of the user to visit a number of issues:</p>\r\n<p>\r\n\t1, the site really free?<br />\r\n\tA: Yes, JALDENIA and efficiency Web site is permanently available for download free of charge. Web site needs to provide domain name and space is cheap, and voluntary choice by the customer.</p>\r\n<p>\r\n\t2, the website for our business?<br />\r\n\tA: JALDENIA&#39;s market position is the whole of China 43 million SMEs.</p>\r\n<p>\r\n\t3, a free web site really easy to use it?<br />\r\n\tA: JALDENIA website not only easy to operate, but also enhances the Network Marketing and useful features. As long as simple operations and the effects can be better.</p>\r\n<p>\r\n\t4, I do not want the original site, and how changed to your site?<br />\r\n\tA: You just provide the original site&#39;s domain name and space FTP permissions to us, JALDENIA spirit of customer service will help you to solve.</p>\r\n" },
            { "NITC网站系统对于国内专做网站的公司造成影响吗？", "我们的产品不但能给客户带来实惠和利益，也能为同行这些原来专做网站建设的公司带来帮助，并且我们还有非常灵活的方式与网站建设公司合作。", "NITC网站系统对于国内专做网站的公司造成影响吗？", "", "我们的产品不但能给客户带来实惠和利益，也能为同行这些原来专做网站建设的公司带来帮助，并且我们还有非常灵活的方式与网站建设公司合作。", "<p>\r\n\tNITC效益型网站系统推出以来，很多网络人士第一反应就是这么想的。我们网站建设行业已有10多年了，深知专门做网站建设的公司辛酸苦辣。大家可以看一个现象，全国做网站建设的公司不计其数，可真正靠专做网站建设做大的有多少个呢？既然我们没有免费的时候他们就没有多大的利润可言，那现在我们免费了又岂会造成多大的影响？相反，任何产品竞争都是大的，你的产品如果不能吸引客户，自然市场会越做越小，导致最终关闭。我们的产品不但能给客户带来实惠和利益，也能为同行这些原来专做网站建设的公司带来帮助，并且我们还有非常灵活的方式与网站建设公司合作。现在社会，靠单打独斗是不行的，必须强强联合才能做得更好，同时也是对客户负责。</p>\r\n" },
            { "JALDENIA web site system for domestic companies specializing in the impact it?", "Our products not only give customers the benefit and interests, but also for the peers of these original construction company specializing in web site to bring help, and we have a very flexible way with the site construction companies", "", "", "", "<p>\r\n\tJALDENIA and efficiency Web system was launched, many of the network to the first reaction is to think so. Site construction industry for over 10 years, knew the company specialize in the bitterness of ups and website construction. We can look at a phenomenon, nation-building companies to do countless websites, can truly rely on professionals to do website building and big number of them first? Since we do not have the free time they have not much profit to speak of, now how could we free up that great an impact? On the contrary, any product competition is great, your product if they can not attract customers, the natural market will get smaller, leading to eventual closure. Our products not only give customers the benefit and interests, but also for the peers of these original construction company specializing in web site to bring help, and we have a very flexible way with the site construction companies. Now the community, acting alone is not enough to be powerful combination to do better, but also responsible for the customer.</p>\r\n" }
        };

        /// <summary>
        /// 联系人的列；中文联系人写全部列，英文联系人只写前 7 列
        /// </summary>
        private static readonly string[] linkmanColumns = { "name", "email", "phone", "fox", "postcode", "company", "address", "QQ", "wangwang", "MSN", "skype", "yahoo" };

        /// <summary>
        /// Chinese contact fields, one per name in linkmanColumns and in the same order. The last
        /// five are HTML snippets whose $website$ placeholders are stored as literal text.
        /// </summary>
        private static readonly string[] linkmanZh = {
            "王先生",
            "service@demo-site.example",
            "0000-00000001 ",
            "0000-00000002",
            "315000",
            "NITC网络营销服务中心 慈溪办事处",
            "示例市示例街道100号（示例大厦旁）",
            "<a target=\"blank\" href=\"http://wpa.qq.com/msgrd?V=1&Uin=10000000&Site=$website$&Menu=yes\"><img border=\"0\" src=\"$website$/images/qq.gif\" alt=\"QQ\" align=\"absmiddle\"></a>",
            "<a target=\"_blank\" href=\"http://amos1.taobao.com/msg.ww?v=2&uid=demo_wangwang&s=1\" ><img border=\"0\" src=\"http://amos1.taobao.com/online.ww?v=2&uid=demo_wangwang&s=1\" alt=\"wangwang\" /></a>",
            "<a href=\"msnim:chat?contact=demo_msn@demo-site.example\"><img src=\"$website$/images/msn.gif\" border=\"0\" alt=\"msn\" /></a>",
            "<a href=\"skype:123456?add\" target=\"blank\"><img src=\"$website$/images/skype.gif\" border=\"0\" alt=\"skype\" /></a>",
            "<a href=\"ymsgr:sendIM?demo_yahoo@demo-site.example\"><img src=\"$website$/images/yahoo.gif\" alt=\"yahoo\" border=\"0\" alt=\"yahoo\" /></a>"
        };

        /// <summary>
        /// English contact: only the first seven fields, so for this row only name through address
        /// are written.
        /// </summary>
        private static readonly string[] linkmanEn = {
            "Mr.Wang",
            "service@demo-site.example",
            "0000-00000003 ",
            "0000-00000002",
            "315000",
            "JALDENIA Web Marketing Services Centre Cixi office",
            "No. 100 Example Street, Example City (next to Example Tower)"
        };

        #endregion
    }
}
