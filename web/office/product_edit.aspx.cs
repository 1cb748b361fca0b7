/*
 * Back-office page that creates, edits and copies products, each with one description and one
 * optional attached file per active language, plus a set of images. On the first request Page_Load
 * checks login and the product_manage power, loads the active languages and runs the handler named
 * by action. It then loads the site config and calls Loading, which sets the mode fields the form
 * uses. AddProduct and ModifyProduct share one order: CheckPagename, ProductAddAndEdit, saving the
 * product, a per-language ProductDescAddAndEdit loop, Updateimg, AddImg, then the default image,
 * ending in a redirect.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jaldenia_Models;
using PelneTro;

public partial class office_product_edit : System.Web.UI.Page
{
    protected System.Collections.Generic.IList<Language> listLanguage;
    protected string orderNumber;
    protected string btnSubmitText;
    protected string strAction;
    protected string strTitle;
    private Config _config;
    private Product _product;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //验证session
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Redirect("index.aspx");
                return;
            }
            //验证权限
            if (!Common.CheckPower(Request.Cookies["use_id"], "product_manage"))
            {
                Response.Redirect("error.aspx?err=抱歉，您没有操作权限！");
            }

            // Active languages (state "1") decide which per-language fields the form renders and
            // the handlers read.
            listLanguage = LanguageManager.GetLanguageByState("1");

            if (Request["action"] != null)
            {
                //添加
                if (Request["action"] == "insert")
                {
                    AddProduct();
                }
                //修改
                else if (Request["action"] == "update")
                {
                    ModifyProduct();
                }
                else if (Request["action"] == "dorpimg")
                {
                    DropImg();
                }
                else if (Request["action"] == "delimg")
                {
                    DelImg();
                }
                // Insert and update end in a redirect on their paths, so this point is reached for
                // add, edit, copy and delimg; Loading sets nothing for actions other than add,
                // edit and copy.
                config = ConfigManager.GetConfig();
                Loading(Request["action"]);
            }
        }
    }

    #region 属性

    protected Config config
    {
        get { return _config; }
        set { _config = value; }
    }

    public Product product
    {
        get { return _product; }
        set { _product = value; }
    }

    public ProductDesc GetProductDesc(string languageId, string productId)
    {
        // Starts from an empty description, so add mode, where product is null or has no Id, gets
        // blank fields.
        ProductDesc productDesc = new ProductDesc();
        if (product != null && product.Id > 0)
        {
            productDesc  = ProductDescManager.GetProductDescByLanguageIdAndProductId(languageId, productId);

            if (productDesc != null)
            {
                // As a side effect orderNumber takes the stored sort order, or one past the
                // highest stored order when this language has no description yet; called once per
                // language, the last call wins.
                orderNumber = productDesc.OrderNumber.ToString();
            }
            else
            {
                orderNumber = (ProductDescManager.GetMaxOrderNumber() + 1).ToString();
            }

            if (productDesc == null)
            {
                productDesc = new ProductDesc();
            }
        }
        return productDesc;
    }
    #endregion

    private void Loading(string action)
    {
        //添加
        if (action == "add")
        {
            // A new product gets the next sort order: a highest stored order of 7 gives "8".
            orderNumber = (ProductDescManager.GetMaxOrderNumber() + 1).ToString(); 
            product = new Product();
            btnSubmitText = "添加";
            strAction = "insert";
            strTitle = "添加产品";
        }
        //修改
        else if (action == "edit")
        {
            if (Request["product_id"] != null)
            {
                string id = Request["product_id"];
                // In edit mode product stays null when product_id is absent.
                product = ProductManager.GetProductById(id);
            }
            btnSubmitText = "提交";
            strAction = "update";
            strTitle = "修改产品";
        }
        //复制
        else if (action == "copy")
        {
            // Copy loads an existing product but sets the form to post back as insert, so
            // submitting creates a new product from the copied values.
            string id = Request["product_id"].ToString();
            product = ProductManager.GetProductById(id);
            btnSubmitText = "复制";
            strTitle = "复制产品";
            strAction = "insert";
        }
    }

    public string GetCategoryList(string checkId, int count, string pid)
    {
        string strReturn = "";
        //检查该分类是否,为被选中状态(编辑模式)
        if (checkId == "0")
        {
            // The root option, value 0, is selected when checkId is "0"; the entries from
            // Common.GetCategoryList follow it.
            strReturn = "<option value='0' selected='selected'>------根类------</option>";
        }
        else
        {
            strReturn = "<option value='0' >------根类------</option>";
        }
        strReturn = strReturn + Common.GetCategoryList(checkId, count, pid);
        return strReturn;
    }
    private void CheckPagename()
    {
        #region 检查伪静态页面重名
        System.Collections.Generic.IList<Language> languageList = LanguageManager.GetLanguageByState("1");

        ProductDesc productDesc;
        System.Collections.Generic.IList<ProductDesc> productdescList;
        foreach (Language language in languageList)
        {
            productDesc = new ProductDesc();
            // A missing field counts as an empty page name.
            productDesc.Pagename = Request.Form.Get("pageName_" + language.Id.ToString()) == null ? "" : Request.Form.Get("pageName_" + language.Id.ToString());

            productdescList = ProductDescManager.GetProductDescByPagename(productDesc.Pagename);
            if (productdescList != null)
            {
                foreach (ProductDesc item in productdescList)
                {
                    // Any stored description with this page name that belongs to another product
                    // aborts the save. On insert, product_id is normally absent, so Request
                    // returns null, no id text equals it, and any match at all aborts.
                    if (item.ProductId.ToString() != Request["product_id"])
                    {
                        Response.Redirect("error.aspx?err=产品信息添加失败!");
                    }
                }
            }
        }
        #endregion
    }

    private void AddProduct()
    {
        // CheckPagename runs first so that a duplicate page name redirects before anything is
        // saved.
        CheckPagename();
        #region 添加产品信息
        product = new Product();
        ProductAddAndEdit();
        product.UpdateFlag = true;
        bool addMainFlag = ProductManager.AddProduct(product);
        if (addMainFlag)
        {
            System.Collections.Generic.IList<Language> languageList = LanguageManager.GetLanguageByState("1");

            bool addDescFlag = false;
            ProductDesc productDesc;
            foreach (Language language in languageList)
            {
                productDesc = new ProductDesc();
                // The new product's id is taken to be the highest stored product id, read after
                // AddProduct has saved it.
                productDesc.ProductId = ProductManager.GetMaxId();
                ProductDescAddAndEdit(language, productDesc);
                // Each call overwrites addDescFlag, so only the last language's result decides
                // success below.
                addDescFlag = ProductDescManager.AddProductDesc(productDesc);
            }

            if (addMainFlag)
            {
                if (addDescFlag)
                {
                    // Updateimg registers images listed in the form, AddImg stores the uploaded
                    // files, and CheckDefaultImage runs on the new product after both.
                    Updateimg();
                    AddImg(ProductManager.GetMaxId().ToString());
                    ProductImageManager.CheckDefaultImage(ProductManager.GetMaxId().ToString());

                    string imgUpMode = Request.Form.Get("imgUpMode") == null ? "" : Request.Form.Get("imgUpMode");
                    // In mode "2" the default image is named by its path in image_default; it is
                    // looked up and, when found, made the product's default.
                    if (imgUpMode == "2")
                    {
                        string default_img = Request.Form.Get("image_default");
                        Jaldenia_Models.ProductImage productImage = ProductImageManager.GetProductImageByImagePath(default_img);
                        if (productImage != null)
                        {
                            ProductImageManager.ModifyDefaultImage(ProductManager.GetMaxId().ToString(),productImage.Id.ToString());
                        }
                    }

                    // The success URL is not encoded, so successful.aspx receives backurl only up
                    // to the next ampersand, and the rest arrives as separate parameters.
                    Response.Redirect("successful.aspx?success=产品信息添加成功!&backurl=product.aspx?action=list&otherurl=product_edit.aspx?action=add&action=add&title=产品");
                }
                else
                {
                    Response.Redirect("error.aspx?err=产品信息添加失败!");
                }

            }
            else
            {
                Response.Redirect("error.aspx?err=产品信息添加失败!");
            }
        }
        else
        {
            Response.Redirect("error.aspx?err=产品信息添加失败!");
        }
        #endregion
    }

    private void ProductDescAddAndEdit(Language language, ProductDesc productDesc)
    {
        // Each field name carries the language id as a suffix, for example productName_2 for
        // language 2; a missing field becomes an empty string.
        productDesc.LanguageId = language.Id;
        productDesc.Name = Request.Form.Get("productName_" + language.Id.ToString()) == null ? "" : Request.Form.Get("productName_" + language.Id.ToString());
        productDesc.Summary = Request.Form.Get("abstract_" + language.Id.ToString()) == null ? "" : Request.Form.Get("abstract_" + language.Id.ToString());
        // One sortOrder field serves all languages; Convert.ToInt16 throws on text that is not a
        // number in range.
        productDesc.OrderNumber = Request.Form.Get("sortOrder") != null? Convert.ToInt16(Request.Form.Get("sortOrder")) : 0;
        productDesc.Description = Request.Form.Get("productDesc_" + language.Id.ToString()) == null ? "" : Request.Form.Get("productDesc_" + language.Id.ToString());
        productDesc.TitleMark = Request.Form.Get("metaTitle_" + language.Id.ToString()) == null ? "" : Request.Form.Get("metaTitle_" + language.Id.ToString());
        productDesc.KeywordsMark = Request.Form.Get("metaKeywords_" + language.Id.ToString()) == null ? "" : Request.Form.Get("metaKeywords_" + language.Id.ToString());
        productDesc.DescriptionMark = Request.Form.Get("metaDescription_" + language.Id.ToString()) == null ? "" : Request.Form.Get("metaDescription_" + language.Id.ToString());
        productDesc.Pagename = Request.Form.Get("pageName_" + language.Id.ToString()) == null ? "" : Request.Form.Get("pageName_" + language.Id.ToString());
        productDesc.UpdataTime = DateTime.Now;

        #region 上传文件
        System.Web.HttpPostedFile postedFile = Request.Files.Get("file_url_" + language.Id.ToString());
        // An empty FileName means nothing was uploaded, and FilePath keeps whatever the caller
        // set; on update that is the filepath_temp value.
        if (postedFile.FileName != "")
        {
            // Extensions are compared in lower case against the allowed list; any other type
            // leaves FilePath empty and stores no file.
            if (Array.IndexOf(new string[] { ".pdf", ".doc", ".docx", ".xls", ".xlsx", ".ppt", ".pptx", ".txt", ".rar", ".zip", ".jpg", ".gif", ".png" }, System.IO.Path.GetExtension(postedFile.FileName).ToLower()) < 0)
            {
                productDesc.FilePath = "";
                return;
            }

            // The saved name keeps the last dot-separated part in its original case: Report.PDF
            // passes the check as .pdf and is saved for language 2 as upload/file/<millisecond
            // timestamp>_2.PDF.
            string[] type = postedFile.FileName.Split('.');
            string fileUrl = "upload/file/" + System.DateTime.Now.ToString("yyyyMMddHHmmssfff") + "_" + language.Id.ToString() + "."+type[type.Length - 1];

            postedFile.SaveAs(Server.MapPath("~") + "/" + fileUrl);
            productDesc.FilePath = fileUrl;
        }
        #endregion
    }

    private void ProductAddAndEdit()
    {
        // Category and brand come only from the fields suffixed with the default language;
        // Convert.ToInt16 turns a missing field into 0.
        string defaultLanguage = LanguageManager.GetDefaultLanguage();//默认语言
        product.CategoryId = Convert.ToInt16(Request.Form.Get("category_" + defaultLanguage));//产品分类
        product.Type = Request.Form.Get("product_type");//产品类型
        string state = Request.Form.Get("product_state") == null ? "" : Request.Form.Get("product_state");//产品特性
        // product_state arrives as a comma list, and trailing commas are cut, so "1,3," is stored
        // as "1,3".
        state = state.TrimEnd(',');
        product.State = state;
        product.Minorder = Request.Form.Get("minorder");//起订量
        product.Price = Request.Form.Get("price");//价格
        product.UpdataTime = DateTime.Now;//更新日期
        product.BrandId = Convert.ToInt16(Request.Form.Get("product_brand_id_" + defaultLanguage));//品牌
    }

    private void ModifyProduct()
    {
        CheckPagename();
        #region 修改产品信息
        // A missing product_id falls back to "0".
        string id = Request["product_id"] != null ? Request["product_id"] : "0";
        product = ProductManager.GetProductById(id);
        ProductAddAndEdit();
        bool modifyFlag = ProductManager.ModifyProduct(product);
        if (modifyFlag)
        {
            System.Collections.Generic.IList<Language> languageList = LanguageManager.GetLanguageByState("1");
            bool descflag = false;
            foreach (Language language in languageList)
            {
                ProductDesc productDesc = ProductDescManager.GetProductDescByLanguageIdAndProductId(language.Id.ToString(), id);
                if (productDesc == null)//安装后添加的语言尚无记录
                {
                    productDesc = new ProductDesc();
                }
                // The stored path is taken from the form's filepath_temp field, not from the
                // loaded record.
                productDesc.FilePath = Request.Form.Get("filepath_temp_" + language.Id.ToString()) == null ? "" : Request.Form.Get("filepath_temp_" + language.Id.ToString());
                string delfileFlag = Request.Form.Get("delfile_" + language.Id.ToString()) == null ? "" : Request.Form.Get("delfile_" + language.Id.ToString());

                if (delfileFlag == "1")
                {
                    // GetFullPath resolves relative segments before IsInsideFolder checks the
                    // result against upload/file, and the file is deleted only when it exists and
                    // passes that check; the path is cleared either way.
                    string filePath = System.IO.Path.GetFullPath(Server.MapPath("~") + "\\" + productDesc.FilePath);
                    if (System.IO.File.Exists(filePath) && Common.IsInsideFolder(filePath, Server.MapPath("~/upload/file/")))
                    {
                        System.IO.File.Delete(filePath);
                    }
                    productDesc.FilePath = "";
                }

                // Runs after the delete step, so a new upload in the same request replaces the
                // cleared path.
                ProductDescAddAndEdit(language, productDesc);
                productDesc.ProductId = Convert.ToInt32(id);
                // Id 0 marks a description not yet stored, which is added instead of modified; as
                // in AddProduct, descflag keeps only the last language's result.
                descflag = productDesc.Id == 0 ? ProductDescManager.AddProductDesc(productDesc) : ProductDescManager.ModifyProductDesc(productDesc);
            }

            if (modifyFlag)
            {
                if (descflag)
                {
                    Updateimg();
                    AddImg(product.Id.ToString());

                    string imgUpMode = Request.Form.Get("imgUpMode") == null ? "" : Request.Form.Get("imgUpMode");
                    string defaultImg = "";
                    // Mode "2" picks the default by image path and passes "0" when none matches.
                    // Otherwise is_default_img holds the image id, and an empty value leaves the
                    // default unchanged. CheckDefaultImage then runs in every case.
                    if (imgUpMode == "2")
                    {
                        string default_img = Request.Form.Get("image_default");
                        Jaldenia_Models.ProductImage productImage = ProductImageManager.GetProductImageByImagePath(default_img);
                        defaultImg = productImage == null ? "0" : productImage.Id.ToString();
                    }
                    else
                    {
                        defaultImg = Request.Form.Get("is_default_img") == null ? "" : Request.Form.Get("is_default_img");
                    }

                    if (defaultImg != "")
                    {
                        ProductImageManager.ModifyDefaultImage(id, defaultImg);
                    }

                    ProductImageManager.CheckDefaultImage(id);

                    ProductManager.ModifyUpdateFlag(id, true);

                    // GetBackUrl returns the list URL with each ampersand replaced by |, so the
                    // whole list query stays inside the single backurl parameter.
                    Response.Redirect("successful.aspx?success=产品信息修改成功!&backurl=" + GetBackUrl() + "&otherurl=product_edit.aspx?action=add&action=update&title=产品");

                }
                else
                {
                    Response.Redirect("error.aspx?err=产品信息修改失败!");
                }

            }
            else
            {
                Response.Redirect("error.aspx?err=产品信息修改失败!");
            }
        }
        else
        {
            Response.Redirect("error.aspx?err=产品信息修改失败!");
        }
        #endregion
    }

    private void AddImg(string id)
    {
        // Every file in the request is collected, including the per-language attachment fields.
        int fileCount = Request.Files.Count;
        System.Web.HttpPostedFile[] postFile = new System.Web.HttpPostedFile[fileCount];
        for (int i = 0; i < fileCount; i++)
        {
            postFile[i] = Request.Files.Get(i);
        }

        string watermark = "";
        Jaldenia_Models.Config siteConfig = ConfigManager.GetConfig();

        // The config values are joined into one comma string and split again. Positions 0 to 3 are
        // the big and small image widths and heights, 4 the watermark location, 5 the transparency
        // and 6 the watermark image path.
        if (siteConfig != null)
        {
            watermark += siteConfig.BigimgWidth.ToString() + ",";
            watermark += siteConfig.BigimgHeight.ToString()+",";
            watermark += siteConfig.SmallImgWidth.ToString() + ",";
            watermark += siteConfig.SmallImgHeight.ToString()+",";
            watermark += siteConfig.WaterMarkLocation.ToString()+",";
            watermark += siteConfig.Transparency.ToString() + ",";
            watermark += siteConfig.WaterMarkPic;
        }

        string[] waterArr = watermark.Split(',');
        int[] widthHeight = new int[4];

        // Without a config the string is empty and all four sizes default to 100; with a config,
        // each blank size also defaults to 100.
        if (watermark == "")
        {
            widthHeight[0] = 100;
            widthHeight[1] = 100;
            widthHeight[2] = 100;
            widthHeight[3] = 100;
        }
        else
        {
            widthHeight[0] = waterArr[0] == "" ? 100 : Convert.ToInt32(waterArr[0]);
            widthHeight[1] = waterArr[1] == "" ? 100 : Convert.ToInt32(waterArr[1]);
            widthHeight[2] = waterArr[2] == "" ? 100 : Convert.ToInt32(waterArr[2]);
            widthHeight[3] = waterArr[3] == "" ? 100 : Convert.ToInt32(waterArr[3]);
        }
        // These defaults hold when there is no config: transparency 50 and location "0", which
        // means no watermark is added.
        float transparency = 50;
        string add_water = "0";
        string water_path = "";

        if (siteConfig != null)
        {
            transparency = waterArr[5] == "" ? 50 : Convert.ToSingle(waterArr[5]);
            add_water = waterArr[4];
            water_path = waterArr[6];
        }

        for (int i = 0; i < fileCount; i++)
        {
            string[] fileList=null;
            if (postFile[i].FileName != "")
            {
                // With a watermark location set, the original goes under upload/photo, and a
                // watermarked copy is written to the same path with "photo" replaced by
                // "watermark_photo". Thumbnails are then built from that copy. Without a location,
                // thumbnails are built directly from the uploaded stream.
                if (add_water != "" && add_water != "0")
                {
                    string imgUrl = Common.ImageUpload(postFile[i], Server.MapPath("~") + "/", "upload/photo/");
                    if (Common.CreateCopyRightImage(Server.MapPath("~") + "/" + imgUrl, Server.MapPath("~") + "/" + imgUrl.Replace("photo", "watermark_photo"), Server.MapPath("~") + "/" + water_path, transparency, add_water,false))
                    {                      
                        imgUrl = imgUrl.Replace("photo", "watermark_photo");
                        imgUrl = Server.MapPath("~") + "/" + imgUrl;
                        string imgUrlB = Common.ImageUpload_thumbnail(postFile[i].ContentLength, null, imgUrl, Server.MapPath("~") + "/", "upload/photo/", widthHeight[0], widthHeight[1], widthHeight[2], widthHeight[3],false,false);
                        // When CreateCopyRightImage returns false, fileList stays null and no
                        // image record is added for this file.
                        fileList = imgUrlB.Split(',');
                    }
                }
                else
                {
                    string file = Common.ImageUpload_thumbnail(postFile[i].ContentLength, postFile[i].InputStream, postFile[i].FileName, Server.MapPath("~") + "/", "upload/photo/", widthHeight[0], widthHeight[1], widthHeight[2], widthHeight[3], false, false);
                    fileList = file.Split(',');
                }

                // The helper's result is read as comma-separated original, small and big paths, in
                // that order.
                if (fileList != null && fileList.Length > 1)
                {
                    Jaldenia_Models.ProductImage productImage = new Jaldenia_Models.ProductImage();
                    productImage.ProductId = Convert.ToInt32(id);
                    productImage.SmallImage = fileList[1];
                    productImage.BigImage = fileList[2];
                    productImage.OriginalImage = fileList[0];
                    productImage.UpdataTime = DateTime.Now;

                    ProductImageManager.AddProductImage(productImage);
                }
            }
        }
    }

    private void DropImg()
    {
        string imageid = Request.QueryString["imageid"];
        string id = Request["product_id"] != null?Request["product_id"]:"0";
        
        if (imageid != "")
        {
        
            // The image record is fetched by product id and image id, and its small and big files
            // are deleted from disk before the record itself is removed.
            Jaldenia_Models.ProductImage productImg=ProductImageManager.GetProductImageByProductIdAndId(id, imageid);
            string strImagepath = productImg.SmallImage + "," + productImg.BigImage;
            string[] ImagepathList;

            if (strImagepath != "")
            {
                ImagepathList=strImagepath.Split(',');

                if (ImagepathList != null && ImagepathList.Length > 0)
                {
                    for (int i = 0; i < ImagepathList.Length; i++)
                    {
                        if (ImagepathList[i] != "")
                        {
                            System.IO.File.Delete(Server.MapPath("~") + "\\" + ImagepathList[i]);
                        }
                    }
                }
            }

            ProductImageManager.DeleteProductImageByProductAndId(id, imageid);
            // CheckDefaultImage runs after the removal, then the browser returns to the edit form
            // for the same product.
            ProductImageManager.CheckDefaultImage(id);
            Response.Redirect("product_edit.aspx?product_id=" + id + "&action=edit");
        }
    }

    private string GetBackUrl()
    {
        string url = "product.aspx?action=list";
        if (Request.UrlReferrer != null)
        {
            string referrer = Request.UrlReferrer.ToString();
            // Only the referrer's query string is kept: a referrer ending
            // product.aspx?action=list&page=3 yields product.aspx?action=list|page=3. Without a
            // referrer or a query string the plain list URL is used.
            string[] url_arr = referrer.Split('?');

            if (url_arr.Length > 1)
            {
                url = "product.aspx?" + url_arr[1];
                url = url.Replace("&", "|");
            }
        }
        return url;
    }

    private void Updateimg()
    {
        // The field holds a comma list of entries, each original|small|big: a.jpg|s.jpg|b.jpg
        // gives OriginalImage a.jpg, SmallImage s.jpg and BigImage b.jpg. Entries with fewer than
        // three parts are ignored.
        string img = Request.Form.Get("goods[images][]");
        if (!string.IsNullOrEmpty(img))
        {

            string[] imgArray = img.Split(',');
            if (imgArray != null)
            {
                string[] strTemp;
                for (int ii = 0; ii < imgArray.Length; ii++)
                {
                    if (Request["action"] == null)
                    {
                        return;
                    }

                    //添加
                    if (Request["action"] == "insert")
                    {
                        strTemp = imgArray[ii].Split('|');
                        if (strTemp != null && strTemp.Length > 2)
                        {
                            Jaldenia_Models.ProductImage productImage = new Jaldenia_Models.ProductImage();
                            // As in AddProduct, the new product is taken to be the one with the
                            // highest id.
                            productImage.ProductId = ProductManager.GetMaxId();
                            productImage.SmallImage = strTemp[1];
                            productImage.BigImage = strTemp[2];
                            productImage.OriginalImage = strTemp[0];
                            productImage.UpdataTime = DateTime.Now;

                            // The lookup uses the whole entry string; when it finds a record, the
                            // entry is skipped rather than added again.
                            Jaldenia_Models.ProductImage tempProductImage = ProductImageManager.GetProductImageByImagePath(imgArray[ii]);

                            if (tempProductImage != null && tempProductImage.ProductId.ToString() != "")
                            {
                                continue;
                            }

                            ProductImageManager.AddProductImage(productImage);
                        }
                    }
                    else if (Request["action"] == "update")
                    {
                        strTemp = imgArray[ii].Split('|');
                        if (strTemp != null && strTemp.Length > 2)
                        {
                            // On update, images attach to the product named by product_id, which
                            // falls back to "0".
                            string id = Request["product_id"] != null ? Request["product_id"] : "0";

                            Jaldenia_Models.ProductImage productImage = new Jaldenia_Models.ProductImage();
                            productImage.ProductId = Convert.ToInt32(id);
                            productImage.SmallImage = strTemp[1];
                            productImage.BigImage = strTemp[2];
                            productImage.OriginalImage = strTemp[0];
                            productImage.UpdataTime = DateTime.Now;

                            Jaldenia_Models.ProductImage tempProductImage = ProductImageManager.GetProductImageByImagePath(imgArray[ii]);

                            if (tempProductImage != null && tempProductImage.ProductId.ToString() != "")
                            {
                                continue;
                            }

                            ProductImageManager.AddProductImage(productImage);
                        }
                    }
                }
            }
        }
    }

    private void DelImg()
    {
        // The images parameter is a |-separated list of paths. Each path is resolved with
        // GetFullPath and deleted only when it exists and lies inside upload/photo. No record is
        // removed here and no redirect follows, so Page_Load goes on to Loading.
        string strImagepath = Request.QueryString["images"];

        if (strImagepath != "")
        {

            string[] ImagepathList = strImagepath.Split('|');
            if (ImagepathList != null)
            {
                for (int ii = 0; ii < ImagepathList.Length; ii++)
                {

                    if (ImagepathList[ii] != "")
                    {
                        string imagePath = System.IO.Path.GetFullPath(Server.MapPath("~") + "\\" + ImagepathList[ii]);
                        if (System.IO.File.Exists(imagePath) && Common.IsInsideFolder(imagePath, Server.MapPath("~/upload/photo/")))
                        {
                            System.IO.File.Delete(imagePath);
                        }
                    }
                }
            }
        }
    }

    public string GetBrandList(int languageId, string checkedId)
    {
        String returnValue = "";

        //检查该分类是否,为被选中状态(编辑模式)
        if (checkedId == "0")
        {
            // Option 0 is the placeholder and is selected when checkedId is "0".
            returnValue = "<option value='0' selected='selected'>------选择品牌------</option>";
        }
        else
        {
            returnValue = "<option value='0' >------选择品牌------</option>";
        }

        System.Collections.Generic.IList<ProductBrandDesc> brandList = ProductBrandDescManager.GetBrandDescByLanguageId(languageId);
        if (brandList != null && brandList.Count > 0)
        {
            foreach (ProductBrandDesc menu in brandList)
            {
                returnValue = returnValue + "<option value='" + menu.BrandId + "'";
                if (menu.Name != "")
                {
                    // A brand whose id, as text, equals checkedId is marked selected.
                    if (menu.BrandId.ToString() == checkedId)
                    {
                        returnValue = returnValue + " selected='selected'";
                    }
                    returnValue = returnValue + ">" + menu.Name + "</option>";
                }
            }
        }
        return returnValue;
    }
}
