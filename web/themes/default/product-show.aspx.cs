/*
 * On first load, shows one product chosen by "id", with "0" when absent. It gathers the product's
 * description in the current language, the breadcrumb, the company description, the product record
 * and its brand markup, and the product's images. It also loads a list of other products with
 * their descriptions and images. Five localized error texts are read from the language XML into
 * errmsg for the page's markup. The other-product lists are taken from one shared hashtable,
 * OtherProduct.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jaldenia_Models;
using PelneTro;
using System.Collections.Generic;
using System.Web.SessionState;

public class themes_default_product_show : BasePage,IRequiresSessionState
{
    protected model_defult_header head;
    protected themes_default_navigation navigation;
    protected model_defult_left left;
    protected model_defult_footer foot;
    protected string baseurl;
    protected string producturl;
    protected string ProductId;
    protected string pro_show_navigation;
    protected ProductDesc ProductDescInfo;
    protected CompanyDesc companyDesc;
    protected Product ProductInfo;
    protected Hashtable OtherProduct;
    protected IList<Product> ProductList;
    protected IList<ProductDesc> ProductDescList;
    protected IList<ProductImage> ProductImageList;
    protected IList<ProductImage> ProductImageInfo;
    protected string brandInfo;
    /// <summary>
    /// Index 0 holds "errtheme", 1 "errmsg", 2 "errphone", 3 "emailerr" and 4 "codeerr", in the
    /// order ErrMsg fills them.
    /// </summary>
    public string[] errmsg;
    protected void Page_Load(object sender, EventArgs e)
    {
        if(!Page.IsPostBack)
        {
            baseurl = Baseurl;
            producturl = Producturl;
            ErrMsg();
            left.Flag = "products-1.html";
            navigation.Flag = "products-1.html";
            // Request["id"] searches the query string, form, cookies and server variables in turn.
            ProductId = (Request["id"] != null) ? Request["id"] : "0";
            // The order matters here. GetproductInfo must run before GetotherProduct, which reads
            // ProductInfo.CategoryId (category 0 when there is no such product). GetotherProduct
            // must run before the three list getters, which index into OtherProduct.
            GetproductDescInfo();
            Getnavigation();
            Getcompany();
            GetproductInfo();
            GetotherProduct();
            GetproductList();
            GetproductDescList();
            GetproductImageList();
            GetproductImageInfo();
        }
    }
    private void Getnavigation()
    {
        pro_show_navigation = GetProductNavigation(ProductId);
    }
    private void GetproductDescInfo()
    {
         ProductDescInfo = ProductDescManager.GetProductDescByLanguageIdAndProductId(base.language.Id.ToString(), ProductId);
    }
    private void Getcompany()
    {
        Hashtable companyTable = GetCompany();
        // The direct cast passes a missing key through as null, but a value of another type throws
        // InvalidCastException.
        companyDesc = (CompanyDesc)companyTable["companyDesc"];
    }
    private void GetproductInfo()
    {
        ProductInfo = ProductManager.GetProductById(ProductId);
        // Brand markup is built only for an existing product, so brandInfo stays null otherwise.
        if (ProductInfo != null) { GetBrandInfo(ProductInfo.BrandId.ToString()); }
    }
    private void GetotherProduct()
    {
        // Without a product record the other products are taken from all categories (category 0).
        OtherProduct = GetOtherProduct(ProductInfo == null ? "0" : ProductInfo.CategoryId.ToString(),"ordernumber","desc");
    }
    private void GetproductList()
    {
        // Each of the three getters casts one entry of OtherProduct. A missing key gives null, and
        // a value of another type throws.
        ProductList =(IList<Product>) OtherProduct["products"];
    }
    public void GetproductDescList()
    {
        ProductDescList = (IList<ProductDesc>)OtherProduct["productDescs"];
    }
    private void GetproductImageList()
    {
        ProductImageList = (IList<ProductImage>)OtherProduct["productImages"];
    }
    private void GetproductImageInfo()
    {
        ProductImageInfo = GetProductImage(ProductId);
    }
    private void GetBrandInfo(string id)
    {
        if(id != "")
        {
            // Takes the first brand whose ID matches the product's BrandId, then that brand's
            // description in the current language. Without a brand or a description, brandInfo is
            // left unset.
            IList<ProductBrand> brands = ProductBrandManager.GetProductBrandByWhere("[ID]=" + id);
            if(brands != null && brands.Count > 0 )
            {
                ProductBrandDesc brandDesc = ProductBrandDescManager.GetBrandDescByBidAndLanguageId(brands[0].Id.ToString(), language.Id.ToString());
                if(brandDesc != null)
                {
                    // A brand with a logo renders as an img tag whose source is config.WebSite +
                    // "/" + Logo, with the brand name as alt text. A logo "b/x.png" gives a source
                    // ending "/b/x.png". Without a logo the plain name is used.
                    if(brands[0].Logo != "")
                    {
                        brandInfo = "<img src='" + config.WebSite + "/" + brands[0].Logo + "' alt='" + brandDesc.Name + "' />";
                    }
                    else
                    {
                        brandInfo = brandDesc.Name;
                    }
                }
            }
        }
    }
    private string[] ErrMsg()
    {
        // A new array is built on every call. Each entry is the value of the first attribute of
        // the first element carrying that tag name in Language_xml.
        errmsg = new string[5];
        errmsg[0] = Language_xml.GetElementsByTagName("errtheme") == null ? "" : Language_xml.GetElementsByTagName("errtheme")[0].Attributes[0].Value;
        errmsg[1] = Language_xml.GetElementsByTagName("errmsg") == null ? "" : Language_xml.GetElementsByTagName("errmsg")[0].Attributes[0].Value;
        errmsg[2] = Language_xml.GetElementsByTagName("errphone") == null ? "" : Language_xml.GetElementsByTagName("errphone")[0].Attributes[0].Value;
        errmsg[3] = Language_xml.GetElementsByTagName("emailerr") == null ? "" : Language_xml.GetElementsByTagName("emailerr")[0].Attributes[0].Value;
        errmsg[4] = Language_xml.GetElementsByTagName("codeerr") == null ? "" : Language_xml.GetElementsByTagName("codeerr")[0].Attributes[0].Value;
        return errmsg;
    }
}
