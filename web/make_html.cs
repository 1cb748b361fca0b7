/*
 * Collects catalogue and column data for static page generation and writes the sitemap and RSS
 * feed files. Query filters are built as raw where strings whose boolean syntax depends on the
 * dbtype app setting: 1 for mssql, true for access. GetMake_HtmlByFlag gathers rows flagged as
 * updated and widens that set with related brands, categories, parent categories, columns and
 * their contents, using CheckReValue so that each id is kept once. Updateflag then resets the
 * flags on those tables and on the site config. CreateXmlsitemap and Createfeed each write a
 * skeleton XML file, reload it as a DOM, append entries and save it.
 */
using System;
using System.Configuration;
using System.Collections;
using System.Collections.Generic;
using Jaldenia_Models;
using PelneTro;
using System.Web;

/// <summary>
/// 取出数据
/// </summary>
public class make_html
{
	public make_html()
	{
	}

	/// <summary>
	/// 返回产品数据
	/// </summary>
	/// <returns></returns>
	public static IList<Product> Getproduct()
	{ 
		string where="";
		// The dbtype app setting must be present; if it is neither mssql nor access, the filter
		// stays an empty string.
		string dbtype=System.Configuration.ConfigurationManager.AppSettings["dbtype"].ToString();
		if(dbtype=="mssql")
		{
			where="isshow=1";
		}
		else if(dbtype=="access")
		{
			where="isshow=true";
		}
		return ProductManager.GetProductByWhere(where);
	}

	/// <summary>
	/// 返回类别
	/// </summary>
	/// <returns></returns>
	public static IList<Category> Getcategory()
	{ 
		string where="";
		string dbtype=System.Configuration.ConfigurationManager.AppSettings["dbtype"].ToString();
		if(dbtype=="mssql")
		{
			where="state=1";
		}
		else if(dbtype=="access")
		{
			where="state=true";
		}
		return CategoryManager.GetCategoryByWhere(where);
	}
	/// <summary>
	/// 栏目数据
	/// </summary>
	/// <returns></returns>
	public static IList<ColumnCategory> Getcolumn()
	{
		// The filter keeps columns with cate_type 1 and excludes type 2; it needs no dbtype
		// variant because it compares only numbers.
		return ColumnCategoryManager.GetColumnCategoryByWhere("cate_type=1 and [type]<>2");//不包含单独页
	}
	/// <summary>
	/// 返回类别内容数据
	/// </summary>
	/// <returns></returns>
	public static IList<ColumnCategoryInf> Getcolumninf()
	{
		return ColumnCategoryInfManager.GetAllColumnCategoryInf();
	}
	/// <summary>
	/// 品牌数据
	/// </summary>
	/// <returns></returns>
	public static IList<ProductBrand> Getbrand()
	{
		return ProductBrandManager.GetAllProductBrand();
	}

	/// <summary>
	/// 更新FLAG的数据
	/// </summary>
	public static ArrayList GetMake_HtmlByFlag()
	{
		string where = "";
		string dbtype = System.Configuration.ConfigurationManager.AppSettings["dbtype"].ToString();
		// The returned ArrayList holds five lists in a fixed order: products, categories, columns,
		// column contents, brands. Callers read them by index and cast them.
		ArrayList alist = new ArrayList();
		IList<Product> productlist = new List<Product>();
		IList<Category> categorylist = new List<Category>();
		IList<ColumnCategory> columnlist = new List<ColumnCategory>();
		IList<ColumnCategoryInf> columninflist = new List<ColumnCategoryInf>();
		IList<ProductBrand> brandlist = new List<ProductBrand>();

		#region 产品
		if (dbtype == "mssql")
		{
			where = "isshow=1 and update_flag=1";
		}
		else if (dbtype == "access")
		{
			where = "isshow=true and update_flag=true";
		}
		// Products that are both shown and flagged as updated; these drive the expansion below.
		IList<Product> pro_list = ProductManager.GetProductByWhere(where);
		#endregion

		#region 类别
		if (dbtype == "mssql")
		{
			where = "state=1 and update_flag=1";
		}
		else if (dbtype == "access")
		{
			where = "state=true and update_flag=true";
		}
		// The category list is seeded with the flagged shown categories. Their ids already count
		// as present, so the product loop does not reload their products or parents.
		categorylist = CategoryManager.GetCategoryByWhere(where);
		#endregion

		#region 装载 产品、父类别
		if (pro_list != null)
		{
			// Trace for a flagged product 12 in category 5 whose parent is 2, with neither
			// category listed yet: add product 12, add its brand, add category 5 and every shown
			// product in 5, then add category 2 and every shown product in 2.
			foreach (Product pro in pro_list)
			{
				//得到该产品
				if (!CheckReValue("product", productlist, pro.Id.ToString()))
				{
					productlist.Add(pro);
				}
				//得到该产品的品牌
				if (!CheckReValue("brand", brandlist, pro.BrandId.ToString()))
				{
					// One brand lookup per product whose brand is not yet listed; a product without
					// a brand (no row) adds none.
					ProductBrand productBrand = ProductBrandManager.GetProductBrandById(pro.BrandId.ToString());
					if (productBrand != null) brandlist.Add(productBrand);
				}
				//得到该产品的类别
				if (!CheckReValue("category", categorylist, pro.CategoryId.ToString()))
				{
					// A hidden category has no row: its pages are not made, the product's own still are.
					IList<Category> shown = CategoryManager.GetCategoryIsShowById(pro.CategoryId.ToString());
					// The continue also skips the parent-category check below for this product, so
					// the parents of a hidden category are not added here.
					if (shown == null || shown.Count == 0) continue;
					Category newCategory = shown[0];
					categorylist.Add(newCategory);
					//得到该类别下的产品
					if (dbtype == "mssql")
					{
						where = "isshow=1 and categoryid=" + pro.CategoryId.ToString();
					}
					else if (dbtype == "access")
					{
						where = "isshow=true and categoryid=" + pro.CategoryId.ToString();
					}
					// Every shown product in the newly added category is included, since that
					// category's listing pages change with the flagged product.
					IList<Product> categoryProducts = ProductManager.GetProductByWhere(where);
					foreach (Product categoryProduct in categoryProducts)
					{
						if (!CheckReValue("product", productlist, categoryProduct.Id.ToString()))
						{
							productlist.Add(categoryProduct);
						}
					}

					#region 父类别检查
					// Each parent not yet listed is added together with its shown products. A
					// parent that is already listed is skipped, along with its products.
					IList<Category> catelist = CategoryManager.GetFatherCategoryById(pro.CategoryId.ToString());
					if (catelist != null)
					{
						foreach (Category cate in catelist)
						{
							if (!CheckReValue("category", categorylist, cate.Id.ToString()))
							{
								categorylist.Add(cate);
								//得到父类别下的产品
								if (dbtype == "mssql")
								{
									where = "isshow=1 and categoryid=" + cate.Id.ToString();
								}
								else if (dbtype == "access")
								{
									where = "isshow=true and categoryid=" + cate.Id.ToString();
								}
								IList<Product> pro_flist = ProductManager.GetProductByWhere(where);
								foreach (Product pro_f in pro_flist)
								{
									if (!CheckReValue("product", productlist, pro_f.Id.ToString()))
									{
										productlist.Add(pro_f);
									}
								}
							}
						}
					}
					#endregion
				}
			}
		}
		#endregion

		#region 栏目数据
		if (dbtype == "mssql")
		{
			where = "update_flag=1";
		}
		else if (dbtype == "access")
		{
			where = "update_flag=true";
		}
		// The column list is replaced by the flagged columns. An id already here counts as present
		// below, so such a column's contents and parents are not loaded by the content loop.
		columnlist = ColumnCategoryManager.GetColumnCategoryByWhere(where);
		#endregion

		#region 栏目内容数据
		if (dbtype == "mssql")
		{
			where = "update_flag=1";
		}
		else if (dbtype == "access")
		{
			where = "update_flag=true";
		}
		// Column contents flagged as updated; each one drives the column expansion below.
		IList<ColumnCategoryInf> ci_list = ColumnCategoryInfManager.GetColumnCategoryInfByWhere(where);
		#endregion

		#region 装载栏目数据 栏目内容、栏目、父栏目
		if (ci_list != null)
		{
			foreach (ColumnCategoryInf colinf in ci_list)
			{
				if (!CheckReValue("columninf", columninflist, colinf.Id.ToString()))
				{
					columninflist.Add(colinf);
				}
				//得到该栏目
				if (!CheckReValue("column", columnlist, colinf.ColumnCategoryId.ToString()))
				{
					// A column not yet listed is fetched by id and added, followed by all of its
					// contents that are not already in the list.
					ColumnCategory newcol = ColumnCategoryManager.GetColumnCategoryByID(colinf.ColumnCategoryId);
					columnlist.Add(newcol);
                    //得到该栏目下的栏目内容
                    IList<ColumnCategoryInf> colinflist = ColumnCategoryInfManager.GetColumnCategoryInfByColumnid(colinf.ColumnCategoryId.ToString());
                    if (colinflist != null)
                    {
                        foreach (ColumnCategoryInf columnInf in colinflist)
                        {
                            if (!CheckReValue("columninf", columninflist, columnInf.Id.ToString()))
                            {
                                columninflist.Add(columnInf);
                            }
                        }
					}
					//父栏目检查
					// Parent columns and their contents are added because their pages also show
					// the child content.
					IList<ColumnCategory> collist = ColumnCategoryManager.GetFatherColumnCategoryById(colinf.ColumnCategoryId.ToString());
					if (collist != null)
					{
						foreach (ColumnCategory col in collist)
						{
							if (!CheckReValue("column", columnlist, col.Id.ToString()))
							{
								columnlist.Add(col);
								//得到父栏目下的栏目内容
								IList<ColumnCategoryInf> colinflist_f = ColumnCategoryInfManager.GetColumnCategoryInfByColumnid(col.Id.ToString());
								if (colinflist_f != null)
								{
									foreach (ColumnCategoryInf f_colinf in colinflist_f)
									{
										if (!CheckReValue("columninf", columninflist, f_colinf.Id.ToString()))
										{
											columninflist.Add(f_colinf);
										}
									}
								}
							}
						}
					}
				}
			}
		}
		#endregion

		alist.Add(productlist);
		alist.Add(categorylist);
		alist.Add(columnlist);
		alist.Add(columninflist);
		alist.Add(brandlist);
		return alist;
	}

	#region 检查是否重复添加 - CheckReValue(string model,object list,string item)
	/// <summary>
	/// 检查是否重复添加
	/// </summary>
	public static Boolean CheckReValue(string model, object list, string item)
	{
		// Scans the list linearly and compares item with each element's Id as text, so each call
		// costs the list's length, and the gathering in GetMake_HtmlByFlag grows quadratically.
		// The list must be the IList type that matches model or the cast throws. An unknown model
		// returns false, meaning not present.
		switch (model)
		{
			case "product":
				IList<Product> plist = (IList<Product>)list;
				foreach (Product p in plist)
				{
					if (item == p.Id.ToString())
					{
						return true;
					}
				}
				return false;
			case "category":
				IList<Category> clist = (IList<Category>)list;
				foreach (Category c in clist)
				{
					if (item == c.Id.ToString())
					{
						return true;
					}
				}
				return false;
			case "column":
				IList<ColumnCategory> collist = (IList<ColumnCategory>)list;
				foreach (ColumnCategory col in collist)
				{
					if (item == col.Id.ToString())
					{
						return true;
					}
				}
				return false;
			case "columninf":
				IList<ColumnCategoryInf> colinflist = (IList<ColumnCategoryInf>)list;
				foreach (ColumnCategoryInf colinf in colinflist)
				{
					if (item == colinf.Id.ToString())
					{
						return true;
					}
				}
				return false;
			case "brand":
				IList<ProductBrand> brandlist = (IList<ProductBrand>)list;
				foreach (ProductBrand brand in brandlist)
				{
					if (item == brand.Id.ToString())
					{
						return true;
					}
				}
				return false;
		}
		return false;
	}
	#endregion

    /// <summary>
    /// 产品根据CategoryId列表
    /// </summary>
    /// <param name="categoryids"></param>
    /// <returns></returns>
    public static IList<Product> GetProductByCategoryId(string categoryids)
    {
        string where = "";
        string dbtype = System.Configuration.ConfigurationManager.AppSettings["dbtype"].ToString();
        string safeids = "";
        // Keeps only comma-separated parts that parse as integers. For example, " 3,x, 7" yields
        // "3,7". A null input, or one with no valid part, leaves the in() list empty.
        foreach (string id in (categoryids ?? "").Split(','))
        {
            int cid;
            if (int.TryParse(id.Trim(), out cid))
            {
                safeids += cid.ToString() + ",";
            }
        }
        safeids = safeids.TrimEnd(',');
        if (dbtype == "mssql")
        {
            where = "isshow=1 and categoryid in (" + safeids + ")";
        }
        else if (dbtype == "access")
        {
            where = "isshow=true and categoryid in (" + safeids + ")";
        }
        return ProductManager.GetProductByWhere(where);
    }

    /// <summary>
    /// 产品根据BrandId列表
    /// </summary>
    /// <param name="brandid"></param>
    /// <returns></returns>
    public static IList<Product> GetProductByBrandId(string brandid)
    {
        string where = "";
        string dbtype = System.Configuration.ConfigurationManager.AppSettings["dbtype"].ToString();
        int bid;
        // Null or unparsable input leaves bid at 0, so the filter becomes brandid=0.
        int.TryParse((brandid ?? "").Trim(), out bid);
        if (dbtype == "mssql")
        {
            where = "isshow=1 and brandid=" + bid.ToString();
        }
        else if (dbtype == "access")
        {
            where = "isshow=true and brandid=" + bid.ToString();
        }
        return ProductManager.GetProductByWhere(where);
    }

	/// <summary>
	/// 创建SiteMap
	/// </summary>
	public static Boolean CreateXmlsitemap(Config config, string path, string[] items, string languageid)
	{
		// Any exception is caught and reported as false, including a missing custom_folder.xml, a
		// missing folder node or fewer than seven items. A skeleton sitemap that was already
		// written stays on disk.
		try
		{
			Language lan = LanguageManager.GetLanguageById(languageid);
			if (lan != null)
			{
				string _backpath = System.Configuration.ConfigurationManager.AppSettings["backpath"];
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				// custom_folder.xml is read from the backpath folder under the given site path.
				doc.Load(path + "\\" + _backpath + "\\custom_folder.xml");
				string FolderName_Product = "";
				string FolderName_Category = "";
				string xpath = "/folder/item[@name='?']";
				if (doc != null)
				{
					// The folder name is the second attribute of the item whose name attribute is
					// product (or category, on the next line). A missing node throws into the
					// catch.
					FolderName_Product = doc.SelectSingleNode(xpath.Replace("?", "product")).Attributes[1].Value;
					FolderName_Category = doc.SelectSingleNode(xpath.Replace("?", "category")).Attributes[1].Value;
				}
				// A non-empty folder name gets a trailing slash so it can directly prefix page
				// names.
				FolderName_Product = FolderName_Product == "" ? "" : FolderName_Product + "/";
				FolderName_Category = FolderName_Category == "" ? "" : FolderName_Category + "/";

				// The default language writes sitemap.xml at the site root; other languages write
				// it into their own directory.
				string langdir = lan._Default ? "" : lan.Directory;//语言文件夹
				path = path + (langdir != "" ? "\\" + langdir : "") + "\\sitemap.xml";
				if (System.IO.File.Exists(path))
				{
					System.IO.File.Delete(path);
				}
				// Writes an empty urlset skeleton first, then reopens it as a DOM for appending.
				System.Xml.XmlTextWriter textWriter = new System.Xml.XmlTextWriter(path, System.Text.Encoding.UTF8);
				textWriter.WriteStartDocument();
				textWriter.WriteStartElement("urlset");
				textWriter.WriteAttributeString("xmlns", "http://www.sitemaps.org/schemas/sitemap/0.9");
				textWriter.WriteEndElement();
				textWriter.WriteEndDocument();
				textWriter.Close();

				// With langdir fr and product folder goods/, _prodir becomes /fr/goods/. For the
				// default language it is /goods/.
				string _prodir = langdir == "" ? "/" + FolderName_Product : "/" + langdir + "/" + FolderName_Product;
				string _catedir = langdir == "" ? "/" + FolderName_Category : "/" + langdir + "/" + FolderName_Category;

                #region XML文件处理中
                System.Xml.XmlDocument docu = new System.Xml.XmlDocument();
				docu.Load(path);
				System.Xml.XmlElement root = docu.DocumentElement;
				//首页
				System.Xml.XmlElement self = docu.CreateElement("url", root.NamespaceURI);
				System.Xml.XmlElement first = docu.CreateElement("loc", root.NamespaceURI);
				first.InnerText = items[0];
				self.AppendChild(first);
				System.Xml.XmlElement lastmod = docu.CreateElement("lastmod", root.NamespaceURI);
				// Every entry's lastmod is the day of generation, not the record's change date.
				lastmod.InnerText = System.DateTime.Now.ToString("yyyy-MM-dd");
				self.AppendChild(lastmod);
				System.Xml.XmlElement changefreq = docu.CreateElement("changefreq", root.NamespaceURI);
				changefreq.InnerText = items[2];
				self.AppendChild(changefreq);
				System.Xml.XmlElement priority = docu.CreateElement("priority", root.NamespaceURI);
				priority.InnerText = items[1];
				self.AppendChild(priority);
				root.AppendChild(self);
				//产品
				IList<Product> pro_list = Getproduct();
				if (pro_list != null)
				{
					foreach (Product pro in pro_list)
					{
						ProductDesc desc = ProductDescManager.GetProductDescByLanguageIdAndProductId(languageid, pro.Id.ToString());
						// The page name comes from the product's description in this language. If
						// Urlrename is off, or the name is empty, it becomes Product-{id}, for
						// example a loc ending in /goods/Product-12.html.
						string Productpagename = (desc == null) ? "" : desc.Pagename;
						if (!config.Urlrename) { Productpagename = ""; }
						Productpagename = Productpagename == "" ? "Product-" + pro.Id.ToString() : Productpagename;
						System.Xml.XmlElement url = docu.CreateElement("url", root.NamespaceURI);
						System.Xml.XmlElement loc = docu.CreateElement("loc", root.NamespaceURI);
						loc.InnerText = items[0] + _prodir + Productpagename + ".html";
						url.AppendChild(loc);
						System.Xml.XmlElement lst = docu.CreateElement("lastmod", root.NamespaceURI);
						lst.InnerText = System.DateTime.Now.ToString("yyyy-MM-dd");
						url.AppendChild(lst);
						System.Xml.XmlElement cf = docu.CreateElement("changefreq", root.NamespaceURI);
						cf.InnerText = items[4];
						url.AppendChild(cf);
						System.Xml.XmlElement pri = docu.CreateElement("priority", root.NamespaceURI);
						pri.InnerText = items[3];
						url.AppendChild(pri);
						root.AppendChild(url);
					}
				}
				//类别
				IList<Category> cat_list = Getcategory();
				if (cat_list != null)
				{
					foreach (Category cat in cat_list)
					{
						// The product count for this category is taken over the category ids that
						// this lookup returns. A null result means the category gets no sitemap
						// entry.
						IList<Category> cate_list = CategoryManager.GetCategorysByParentId(cat.Id.ToString());
						//得到该类别下的所有子父类别和其所有产品Id
						if (cate_list != null)
						{
							//得到类别ID
							string PcategoryIds = "";
							foreach (Category cate in cate_list)
							{
								PcategoryIds += cate.Id.ToString() + ",";
							}
							PcategoryIds = PcategoryIds.TrimEnd(',');
							IList<Product> pro_clist = GetProductByCategoryId(PcategoryIds);
							if (pro_clist != null)
							{
								CategoryDesc catedesc = CategoryDescManager.GetCategoryDescByLanguageIdAndCategoryId(languageid, cat.Id.ToString());
								string Categorypagename = (catedesc == null) ? "" : catedesc.Pagename;
								if (!config.Urlrename) { Categorypagename = ""; }
								Categorypagename = Categorypagename == "" ? "Category-" + cat.Id.ToString() : Categorypagename;
								//整个之后生成相应数量的静态文件
								int totalpage = pro_clist.Count % config.ProductNum > 0 ? pro_clist.Count / config.ProductNum + 1 : pro_clist.Count / config.ProductNum;
								// A category with no products still gets one page entry.
								totalpage = totalpage == 0 ? 1 : totalpage;
								for (int i = 1; i <= totalpage; i++)
								{
									System.Xml.XmlElement url = docu.CreateElement("url", root.NamespaceURI);
									System.Xml.XmlElement loc = docu.CreateElement("loc", root.NamespaceURI);
									// Category page URLs carry a 1-based page number, for example
									// Category-5-1.html through Category-5-3.html for three pages.
									loc.InnerText = items[0] + _catedir + Categorypagename + "-" + i.ToString() + ".html";
									url.AppendChild(loc);
									System.Xml.XmlElement lst = docu.CreateElement("lastmod", root.NamespaceURI);
									lst.InnerText = System.DateTime.Now.ToString("yyyy-MM-dd");
									url.AppendChild(lst);
									System.Xml.XmlElement cf = docu.CreateElement("changefreq", root.NamespaceURI);
									cf.InnerText = items[6];
									url.AppendChild(cf);
									System.Xml.XmlElement pri = docu.CreateElement("priority", root.NamespaceURI);
									pri.InnerText = items[5];
									url.AppendChild(pri);
									root.AppendChild(url);
								}
							}
						}
					}
				}

				docu.Save(path);
				#endregion
				return true;
			}
			return false;
		}
		catch (Exception)
		{
			return false;
		}
	}

    /// <summary>
    /// 创建Rss.
    /// </summary>
    public static Boolean Createfeed(Config config, string path, string languageid)
    {
        // As in CreateXmlsitemap, any failure returns false and may leave the skeleton feed.xml
        // behind.
        try
        {
            Language lan = LanguageManager.GetLanguageById(languageid);
            if (lan != null)
            {
                string _backpath = System.Configuration.ConfigurationManager.AppSettings["backpath"];
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.Load(path + "\\" + _backpath + "\\custom_folder.xml");
                string FolderName_Product = "";
                string xpath = "/folder/item[@name='?']";
                if (doc != null)
                {
                    FolderName_Product = doc.SelectSingleNode(xpath.Replace("?", "product")).Attributes[1].Value;
                }
                FolderName_Product = FolderName_Product == "" ? "" : FolderName_Product + "/";
                string langdir = lan._Default ? "" : lan.Directory;//语言文件夹
                // The feed goes to path\feed.xml for the default language and to
                // path\langdir\feed.xml otherwise.
                path += (langdir == "" ? "\\feed.xml" : "\\" + langdir + "\\feed.xml");
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
                System.Xml.XmlTextWriter textWriter = new System.Xml.XmlTextWriter(path, System.Text.Encoding.UTF8);
                textWriter.WriteStartDocument();
                textWriter.WriteStartElement("rss");
                textWriter.WriteAttributeString("version", "2.0"); //2.0版本
                textWriter.WriteStartElement("channel");
                textWriter.WriteEndElement();
                textWriter.WriteEndElement();
                textWriter.WriteEndDocument();
                textWriter.Close();

                System.Xml.XmlDocument docu = new System.Xml.XmlDocument();
                docu.Load(path);
                // Fetches back the empty channel element written by the skeleton so that entries
                // can be appended to it.
                System.Xml.XmlNode channel = docu.GetElementsByTagName("channel")[0];
                System.Xml.XmlElement title = docu.CreateElement("title");
                // The channel title and link use WebSite with trailing slashes trimmed. Item links
                // below concatenate WebSite exactly as configured.
                string DomainName = config.WebSite.TrimEnd('/');
                title.InnerText = DomainName;
                channel.AppendChild(title);

                System.Xml.XmlElement link = docu.CreateElement("link");
                link.InnerText = DomainName;
                channel.AppendChild(link);

                System.Xml.XmlElement language = docu.CreateElement("language");
                // The feed language is fixed to en-us, whatever languageid is passed.
                language.InnerText = "en-us";
                channel.AppendChild(language);
                //取出产品并载入XML文件
                IList<Product> pro_list = Getproduct();
                if (pro_list != null)
                {
                    string productids = "";
                    foreach (Product pro in pro_list)
                    {
                        productids += pro.Id.ToString() + ",";
                    }
                    productids = productids.TrimEnd(',');
                    // Descriptions are fetched in one query over the comma-joined ids of shown
                    // products. Only products that have a description in this language become
                    // items.
                    IList<ProductDesc> desc_list = ProductDescManager.GetProductDescByWhere(languageid, "", productids, "", "");
                    if (desc_list != null)
                    {
                        foreach (ProductDesc desc in desc_list)
                        {
                            string productpath = desc.Pagename;
                            if(!config.Urlrename){productpath="";}
                            productpath = productpath == "" ? "Product-" + desc.ProductId.ToString() : productpath;
                            System.Xml.XmlElement rss = docu.CreateElement("item");
                            System.Xml.XmlElement item_title = docu.CreateElement("title");
                            item_title.InnerText = desc.Name;
                            System.Xml.XmlElement item_link = docu.CreateElement("link");
                            // For example, WebSite + "fr/" + "goods/" + "Product-12" + ".html".
                            // The language directory is added only for a non-default language.
                            item_link.InnerText = config.WebSite + (langdir != "" ? langdir + "/" : "") + FolderName_Product + productpath + ".html";
                            System.Xml.XmlElement item_description = docu.CreateElement("description");
                            if (desc.Description != "")
                            {
                                // A description longer than 50 characters is cut to its first 50
                                // plus "...", so an 80-character text becomes 53 characters. An
                                // empty description falls back to the product name.
                                item_description.InnerText = desc.Description.Length > 50 ? desc.Description.Substring(0, 50) + "..." : desc.Description;
                            }
                            else
                                item_description.InnerText = desc.Name;

                            rss.AppendChild(item_title);
                            rss.AppendChild(item_link);
                            rss.AppendChild(item_description);
                            channel.AppendChild(rss);
                        }
                    }
                }
                docu.Save(path);
                return true;
            }
            return false;
        }
        catch (Exception)
        {
            return false;
        }
    }

	/// <summary>
	/// 更新完毕通知更新
	/// </summary>
	public static void Updateflag()
	{
		// Calls the update-flag method of each of the five managers whose flagged rows
		// GetMake_HtmlByFlag reads. It then sets the site config's UpdateFlag to false through
		// WebConfig.ModifyConfigFalse.
		ProductManager.ModifyProductUpdateFlag();
		CategoryManager.ModifyCategoryUpdateFlag();
		ColumnCategoryManager.ModifyColumnCategoryUpdateFlag();
		ColumnCategoryInfManager.ModifyColumnCategoryInfUpdateFlag();
		ProductBrandManager.ModifyProductBrandUpdateFlag();
		WebConfig.ModifyConfigFalse();
	}
}
