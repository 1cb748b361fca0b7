/*
 * Imports products from an Excel sheet in three steps chosen by the action value. "downloadexcel"
 * sends the browser to a sample workbook. "importconfirm" runs GetProduct, which checks the target
 * category has no children, saves the upload and loads sheet Table1 into the public table for the
 * page to show. "importinsert" runs AddProducts, which reads the posted rows by id. For each row
 * it adds a product and two language descriptions, and through AddImg adds resized, optionally
 * watermarked images. Every step requires login and the "product_manage" power.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using Jaldenia_Models;
using PelneTro;

public partial class office_product_import : System.Web.UI.Page
{
    /// <summary>
    /// Filled by GetProduct with the rows of the uploaded sheet; it stays null on the other
    /// actions.
    /// </summary>
    public DataTable table;
    /// <summary>
    /// Set by GetProduct from the category request value, "0" when absent.
    /// </summary>
    public string category_id;
    public string strHtml;//存储htmlCode

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Redirect("index.aspx");
                return;
            }
            if (!Common.CheckPower(Request.Cookies["use_id"], "product_manage"))
            {
                Response.Redirect("error.aspx?err=抱歉，您没有操作权限！");
                return;
            }
            if (Request["action"] != null)
            {
                if (Request["action"] == "downloadexcel")
                {
                    DownloadExcel();
                    return;
                }
                if (Request["action"] == "importconfirm")
                {
                    GetProduct();
                    return;
                }
                if (Request["action"] == "importinsert")
                {
                    AddProducts();
                }

            }
        }
    }

    private void DownloadExcel()
    {
        // Redirects to a fixed workbook under upload/help; the response ends there.
        string path = "~/upload/help/product.xls";
        Response.Redirect(path);
    }

    public void GetProduct()
    {
        category_id = Request["category"] != null ? Request["category"] : "0";
        // A category that still has children is rejected. Redirect ends the response, so only
        // categories without children reach the upload.
        IList<Category> categoryList = CategoryManager.GetCategorysByParentId(category_id);
        if (categoryList != null && categoryList.Count > 0)
        {
            Response.Redirect("error.aspx?err=请先择底级分类！");
        }


        string filename = "";
        HttpPostedFile file = Request.Files.Get("excelfile");
        if (file != null && file.FileName != "")
        {
            //对文件的处理,上传到服务器
            filename = Server.MapPath("~") + "\\upload\\file\\" + "products.xls";
            file.SaveAs(filename);
        }
        else
        {
            Response.Redirect("error.aspx?err=请选择要导入的Excel文件！");
        }

        //文本框里面添加路径,(必须有文件而且是.xls后缀)
        string strConn;
        // The Jet provider with Excel 8.0 expects the older binary .xls workbook format.
        strConn = "Provider=Microsoft.Jet.OLEDB.4.0;" +
                  "Data Source=" + filename + ";" + "Extended Properties=Excel 8.0;";
        // OleDb 对象取自 Access DBHelper 所用的 DbProviderFactory（appSettings accessprovider）
        System.Data.Common.DbProviderFactory factory = ValdeVio.Access.DBHelper.Provider.Factory;
        System.Data.Common.DbConnection conn = factory.CreateConnection(); conn.ConnectionString = strConn;
        conn.Open();   //打开连接
        string strExcel = "";
        System.Data.Common.DbDataAdapter adapter = null;
        DataSet myDataSet = null;
        // The sheet must be named Table1. With HDR left unset, Jet takes the first row as column
        // names.
        strExcel = "select * from [Table1$]";
        adapter = factory.CreateDataAdapter(); adapter.SelectCommand = conn.CreateCommand(); adapter.SelectCommand.CommandText = strExcel;
        myDataSet = new DataSet();
        // Fill puts the rows into a DataTable named table1, the only table in the new set, so
        // Tables[0] below is that sheet.
        adapter.Fill(myDataSet, "table1");
        conn.Close();
        if (myDataSet != null)
        {
            table = myDataSet.Tables[0];
        }
    }

    /// <summary>
    /// For each id listed in productids, reads fields named like name_2[id], model[id] or price[id]
    /// and creates one product from them.
    /// </summary>
    public void AddProducts()
    {
        string productids = Request["productids"] != null ? Request["productids"] : "";

        if (productids != "")
        {
            //截掉前後面的逗号
            productids = productids.TrimEnd(',');
            // Stray commas at either end are removed before splitting, e.g. ",3,5," becomes "3,5"
            // and gives ids 3 and 5.
            productids = productids.TrimStart(',');

            string[] ids = productids.Split(',');

            bool IsmodifyAddproduct = false;//判断添加产品是否成功
            bool IsmodifyAddproductdesc2 = false;//判断添加产品描述(英文)是否成功
            bool IsmodifyAddproductdesc1 = false;//判断添加产品类别描述（中文）是否成功

            // Split returns at least one element, so the loop always runs at least once here.
            if (ids.Length > 0)
            {
                for (int i = 0; i < ids.Length; i++)
                {
                    string name_2 = Request["name_2[" + ids[i] + "]"] != null ? Request["name_2[" + ids[i] + "]"] : "";
                    string name_1 = Request["name_1[" + ids[i] + "]"] != null ? Request["name_1[" + ids[i] + "]"] : "";

                    string model = Request["model[" + ids[i] + "]"] != null ? Request["model[" + ids[i] + "]"] : "";
                    string product_brand_id = Request["product_brand_id[" + ids[i] + "]"] != null ? Request["product_brand_id[" + ids[i] + "]"] : "";
                    string minorder = Request["minorder[" + ids[i] + "]"] != null ? Request["minorder[" + ids[i] + "]"] : "";
                    string price = Request["price[" + ids[i] + "]"] != null ? Request["price[" + ids[i] + "]"] : "";
                    string image = Request["image[" + ids[i] + "]"] != null ? Request["image[" + ids[i] + "]"] : "";
                    string featured = Request["featured[" + ids[i] + "]"] != null ? Request["featured[" + ids[i] + "]"] : "";
                    string _new = Request["new[" + ids[i] + "]"] != null ? Request["new[" + ids[i] + "]"] : "";

                    string description_2 = Request["description_2[" + ids[i] + "]"] != null ? Request["description_2[" + ids[i] + "]"] : "";
                    string description_1 = Request["description_1[" + ids[i] + "]"] != null ? Request["description_1[" + ids[i] + "]"] : "";
                    string meta_title_2 = Request["meta_title_2[" + ids[i] + "]"] != null ? Request["meta_title_2[" + ids[i] + "]"] : "";
                    string meta_title_1 = Request["meta_title_1[" + ids[i] + "]"] != null ? Request["meta_title_1[" + ids[i] + "]"] : "";
                    string meta_keywords_2 = Request["meta_keywords_2[" + ids[i] + "]"] != null ? Request["meta_keywords_2[" + ids[i] + "]"] : "";
                    string meta_keywords_1 = Request["meta_keywords_1[" + ids[i] + "]"] != null ? Request["meta_keywords_1[" + ids[i] + "]"] : "";
                    string meta_description_2 = Request["meta_description_2[" + ids[i] + "]"] != null ? Request["meta_description_2[" + ids[i] + "]"] : "";
                    string meta_description_1 = Request["meta_description_1[" + ids[i] + "]"] != null ? Request["meta_description_1[" + ids[i] + "]"] : "";

                    // The same category_id field is read for every row, so all rows of one import
                    // go to one category. Convert.ToInt16 below throws FormatException when the
                    // field is absent.
                    string category_id = Request["category_id"] != null ? Request["category_id"] : "";

                    #region 插入产品
                    Product product = new Product();
                    product.Type = model;
                    // An empty brand id is stored as 0.
                    product.BrandId = product_brand_id != "" ? Convert.ToInt32(product_brand_id) : 0;
                    product.Minorder = minorder;
                    product.Price = price;
                    string state = "";
                    // State lists flags as comma-separated numbers: featured adds "2," and new
                    // adds "1". Both give "2,1", featured alone gives "2," trimmed to "2", and new
                    // alone gives "1".
                    if (featured != "" && featured == "1")
                    {
                        state += 2 + ",";
                    }
                    if (_new != "" && _new == "1")
                    {
                        state += 1;
                    }
                    if (state != "")
                    {
                        state = state.TrimStart(',');
                        state = state.TrimEnd(',');
                    }
                    product.State = state;
                    product.UpdataTime = System.DateTime.Now;
                    product.CategoryId = Convert.ToInt16(category_id);

                    IsmodifyAddproduct = ProductManager.AddProduct(product);//添加产品
                    #endregion

                    if (IsmodifyAddproduct)
                    {
                        #region 插入英文产品描述
                        // The order number is read once and shared by both descriptions of this
                        // product.
                        int maxorderNumber = ProductDescManager.GetMaxOrderNumber() + 1;
                        // The new product's id is taken as the highest product id right after the
                        // insert. The descriptions and images therefore attach to whichever
                        // product has the highest id at that moment.
                        int productId = ProductManager.GetMaxId();

                        int englishLanguageId = 2;
                        ProductDesc productdesc2 = new ProductDesc();
                        productdesc2.LanguageId = englishLanguageId;
                        productdesc2.Name = name_2;
                        productdesc2.OrderNumber = maxorderNumber;
                        productdesc2.ProductId = productId;
                        productdesc2.Description = description_2;
                        productdesc2.TitleMark = meta_title_2;
                        productdesc2.KeywordsMark = meta_keywords_2;
                        productdesc2.DescriptionMark = meta_description_2;
                        productdesc2.UpdataTime = System.DateTime.Now;

                        IsmodifyAddproductdesc2 = ProductDescManager.AddProductDesc(productdesc2);
                        #endregion
                        #region 插入中文产品描述
                        int chineseLanguageId = 1;

                        ProductDesc productdesc1 = new ProductDesc();
                        productdesc1.LanguageId = chineseLanguageId;
                        productdesc1.Name = name_1;
                        productdesc1.OrderNumber = maxorderNumber;
                        productdesc1.ProductId = productId;
                        productdesc1.Description = description_1;
                        productdesc1.TitleMark = meta_title_1;
                        productdesc1.KeywordsMark = meta_keywords_1;
                        productdesc1.DescriptionMark = meta_description_1;
                        productdesc1.UpdataTime = System.DateTime.Now;

                        IsmodifyAddproductdesc1 = ProductDescManager.AddProductDesc(productdesc1);
                        #endregion

                        #region 添加图片
                        if (image != "")
                        {
                            // GetMaxId is called again here, so it gives the same id as productId
                            // unless another product was added in between.
                            AddImg(ProductManager.GetMaxId().ToString(), image);
                            ProductImageManager.CheckDefaultImage(productId.ToString());
                        }
                        #endregion
                    }
                }
                // The description flags are set only for rows whose product insert succeeded, and
                // each such row overwrites them. This outcome therefore reflects the last such
                // row. If no product insert succeeded, both stay false and the error page is
                // shown.
                if (IsmodifyAddproductdesc2)
                {
                    if (IsmodifyAddproductdesc1)
                    {
                        Response.Redirect("successful.aspx?success=产品信息添加成功!" +
                        "&backurl=product.aspx?action=list" +
                       "&otherurl=product_edit.aspx?action=add&action=add&title=产品");
                        return;
                    }
                }
                Response.Redirect("error.aspx?err=产品信息添加失败!");
            }
        }
    }

    /// <summary>
    /// image holds paths separated by '|', each relative to the site root. Sizes and watermark
    /// settings come from the site config, packed into one comma string and split again. For
    /// example, 800, 600, 200, 150, location 3, transparency 50 and a watermark file give
    /// "800,600,200,150,3,50,mark.png". Without a config, all four sizes are 100, transparency is
    /// 50 and location "0" leaves the watermark off.
    /// </summary>
    private void AddImg(string id, string image)
    {
        int count = Request.Files.Count;
        string[] ImgPath = image.Split('|');
        string img_param = "";
        Config config = ConfigManager.GetConfig();
        if (config != null)
        {
            img_param = img_param + config.BigimgWidth.ToString() + ",";
            img_param = img_param + config.BigimgHeight.ToString() + ",";
            img_param = img_param + config.SmallImgWidth.ToString() + ",";
            img_param = img_param + config.SmallImgHeight.ToString() + ",";
            img_param = img_param + config.WaterMarkLocation.ToString() + ",";
            img_param = img_param + config.Transparency.ToString() + ",";
            img_param = img_param + config.WaterMarkPic;
        }
        string[] image_param = img_param.Split(',');
        int[] img_size = new int[4];//图片大小
        if (img_param == "")
        {
            img_size[0] = 100;
            img_size[1] = 100;
            img_size[2] = 100;
            img_size[3] = 100;
        }
        else
        {
            // Indexes 0 to 3 hold big width, big height, small width and small height, and an
            // empty entry falls back to 100. Index 4 is the watermark location, 5 the transparency
            // and 6 the watermark image path.
            img_size[0] = image_param[0] == "" ? 100 : Convert.ToInt32(image_param[0]);
            img_size[1] = image_param[1] == "" ? 100 : Convert.ToInt32(image_param[1]);
            img_size[2] = image_param[2] == "" ? 100 : Convert.ToInt32(image_param[2]);
            img_size[3] = image_param[3] == "" ? 100 : Convert.ToInt32(image_param[3]);
        }

        float wa_transparency = 50;//透明度
        string wa_location = "0";//位置
        string wa_imgpath = "";//水印图片
        if (img_param == "")
        {
            wa_transparency = 50;
            wa_location = "0";
            wa_imgpath = "";
        }
        else
        {
            // Location and image path are used as stored; an empty transparency falls back to 50.
            wa_location = image_param[4];
            wa_transparency = image_param[5] == "" ? 50 : Convert.ToSingle(image_param[5]);
            wa_imgpath = image_param[6];
        }
        for (int i = 0; i < ImgPath.Length; i++)
        {
            string[] value = null;
            if (ImgPath[i] != "")
            {
                // A location other than empty or "0" turns the watermark on. The watermarked copy
                // is written to the same path with every "photo" replaced by "watermark_photo",
                // and the thumbnails are made from that copy.
                if (wa_location != "" && wa_location != "0")
                {
                    string imgpath = ImgPath[i];
                    // When CreateCopyRightImage returns false, no thumbnail is made and value
                    // stays null, so this image is skipped below.
                    if (Common.CreateCopyRightImage(Server.MapPath("~") + "/" + imgpath,
                        Server.MapPath("~") + "/" + imgpath.Replace("photo", "watermark_photo"),
                        Server.MapPath("~") + "/" + wa_imgpath,
                        wa_transparency,
                        wa_location,
                        false))
                    {
                        imgpath = imgpath.Replace("photo", "watermark_photo");
                        imgpath = Server.MapPath("~") + "/" + imgpath;
                        string result = Common.ImageUpload_thumbnail(100,
                                      null,
                                      imgpath,
                                      Server.MapPath("~") + "/",
                                      "upload/photo/",
                                      img_size[0],
                                      img_size[1],
                                      img_size[2],
                                      img_size[3],
                                      false,
                                      false);
                        value = result.Split(',');
                    }
                }
                else
                {
                    string result = Common.ImageUpload_thumbnail(100,
                                  null,
                                  Server.MapPath("~") + "/" + ImgPath[i],
                                  Server.MapPath("~") + "/",
                                  "upload/photo/",
                                  img_size[0],
                                  img_size[1],
                                  img_size[2],
                                  img_size[3],
                                  false,
                                  false);
                    value = result.Split(',');
                }
                // The thumbnail call returns a comma-separated result. At least three parts are
                // needed, read as the original, small and big image paths in that order.
                if (value == null || value.Length < 3)
                {
                    continue;
                }
                ProductImage productimage = new ProductImage();
                productimage.ProductId = Convert.ToInt32(id);
                productimage.SmallImage = value[1];
                productimage.BigImage = value[2];
                productimage.OriginalImage = value[0];
                productimage.UpdataTime = System.DateTime.Now;

                // One ProductImage row is added per path that gave a usable result; empty entries
                // from a doubled or trailing '|' are passed over.
                ProductImageManager.AddProductImage(productimage);
            }
        }
    }
}
