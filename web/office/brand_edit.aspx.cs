/*
 * Shows and processes the add/edit form for a brand and its per-language names. On a first request
 * with permission, an action of insert or update saves the posted form and redirects. Otherwise
 * Loading sets the page title, the next form action and the button label from add or edit. The
 * public getters read product_brand_id from the request to return the current brand, its
 * description in a given language, and the next sort order. Saving writes the brand row first and
 * then one description row per enabled language.
 */
using System;
using System.Web;
using System.Web.Security;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Jaldenia_Models;
using PelneTro;


public partial class office_brand_edit : System.Web.UI.Page
{
    public IList<Language> listLanguage = null;
    public string title = "";
    public string action = "";
    public string but = "";
    public string product_brand_id = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Write("<script>window.location='index.aspx'</script>");
                return;
            }
            if (!Common.CheckPower(Request.Cookies["use_id"], "brand_manage"))
            {
                Response.Redirect("error.aspx?err=对不起，您没有操作权限！");
                return;
            }
            if (Request["action"] != null)
            {
                //添加品牌
                if (Request["action"] == "insert")
                {
                    AddBrand();
                }//修改品牌
                // This is a separate if rather than else-if, but the two action values cannot both
                // match.
                if (Request["action"] == "update")
                {
                  Modify();
                }
            }
            Loading();
        }
    }
    private void Loading()
    {
        listLanguage = LanguageManager.GetLanguageByState("1");
        if (Request["action"] != null)
        {
            //添加品牌
            if (Request["action"] == "add")
            {
                title = "添加品牌";
                // An add request makes the form post back with action=insert, and an edit request
                // with action=update.
                action = "insert";
                but = "添加";
            }
            else if (Request["action"] == "edit")
            {
                title = "编辑品牌";
                action = "update";
                but = "编辑";
                product_brand_id = Request["product_brand_id"] != null ? Request["product_brand_id"] : "0";
            }
        }
    }
    /// <summary>
    /// 获取该id的 ProductBrand对象
    /// </summary>
    /// <returns></returns>
    public ProductBrand GetProductBrand()
    {
        string bid = Request["product_brand_id"] != null ? Request["product_brand_id"] : "0";
        return ProductBrandManager.GetProductBrandById(bid);
    }

    public ProductBrandDesc GetProductBrandDesc(int languageId)
    {
        ProductBrand brand = GetProductBrand();
        if (brand == null)
        {
            // When no brand matches the id, no description is looked up and null is returned.
            return null;
        }
        return ProductBrandDescManager.GetBrandDescByBidAndLanguageId(brand.Id.ToString(), languageId.ToString());
    }

    /// <summary>
    /// 获取已排序的最大值
    /// </summary>
    /// <returns></returns>
    public string MaxOrdernumber()
    {
        int maxOrderNum = ProductBrandDescManager.GetMaxOrderNumber();
        // One past the current maximum; for example, a maximum of 7 gives "8".
        return (maxOrderNum + 1).ToString();
    }
    /// <summary>
    /// 添加
    /// </summary>
    public void AddBrand()
    {
        string logo = "";
        HttpPostedFile logoFile = Request.Files.Get("logo");
        // An empty file name means no file was chosen, so the brand is stored with an empty logo.
        if (logoFile.FileName != "")
        {
            logo = Common.ImageUpload(logoFile, Server.MapPath("~") + "/", "upload/photo/");
        }
        // The brand row is created first because each description needs its Id.
        ProductBrand brand = ProductBrandManager.AddProductBrand(logo);
        bool saveResult = false;
        // If the brand row is not created, nothing redirects and Page_Load goes on to render the
        // form again.
        if (brand != null)
        {
            IList<Language> languages = LanguageManager.GetLanguageByState("1");
            ProductBrandDesc desc;
            foreach (Language language in languages)
            {
                desc = new ProductBrandDesc();
                desc.LanguageId = language.Id;
                desc.BrandId = brand.Id;
                desc.Name = Request["brandName_" + language.Id.ToString()] != null ? Request["brandName_" + language.Id.ToString()] : "";
                // sortOrder is one shared value for all languages; without it the order defaults
                // to 99.
                desc.OrderNumber = Request["sortOrder"] == null ? 99 : Convert.ToInt16(Request["sortOrder"]);
                // saveResult is overwritten on each pass, so the redirect below depends on the
                // last language's save.
                saveResult = ProductBrandDescManager.AddProductBrandDesc(desc);
            }
            if (saveResult)
            {
                //压缩配置文件
                WebConfig.ModifyConfig();
                Response.Redirect("successful.aspx?success=品牌信息添加成功!&backurl=brand.aspx?action=list&otherurl=brand_edit.aspx?action=add&action=add&title=品牌");
            }
            else
            {
                Response.Redirect("error.aspx?err=品牌信息添加失败!");
            }
        }
    }
    /// <summary>
    /// 修改
    /// </summary>
    public void Modify()
    {
        string bid = Request["product_brand_id"] != null ? Request["product_brand_id"] : "0";
        // brand_logo carries the brand's current logo path. It is kept unless the delete box is
        // ticked or a new file is uploaded.
        string logo = Request.Form.Get("brand_logo") == null ? "" : Request.Form.Get("brand_logo");
        ///删除图片
        string deletePhoto = Request.Form.Get("delimg");
        if (deletePhoto == "1")
        {
            // GetFullPath resolves relative segments before the folder check. The file is removed
            // only if it exists and Common.IsInsideFolder places it under upload/photo, while the
            // stored path is cleared either way.
            string logoPath = Path.GetFullPath(Server.MapPath("~") + "\\" + logo);
            if (File.Exists(logoPath) && Common.IsInsideFolder(logoPath, Server.MapPath("~/upload/photo/")))
            {
                File.Delete(logoPath);
            }
            logo = "";
        }
        HttpPostedFile logoFile = Request.Files.Get("logo");
        if (logoFile.FileName != "")
        {
            // A new upload replaces whatever logo value remains, including one just cleared.
            logo = Common.ImageUpload(logoFile, Server.MapPath("~") + "/", "upload/photo/");
        }
        // bid is parsed with Convert.ToInt16 here and again for each description, so a non-numeric
        // product_brand_id throws before anything is saved.
        bool editResult = ProductBrandManager.ModifyProductBrand(logo, Convert.ToInt16(bid));
        bool saveResult = false;
        if (editResult)
        {
            IList<Language> languages = LanguageManager.GetLanguageByState("1");
            ProductBrandDesc desc;
            foreach (Language language in languages)
            {
                // The existing description for each enabled language is loaded and overwritten
                // with the posted name and the shared sort order.
                desc = ProductBrandDescManager.GetBrandDescByBidAndLanguageId(bid,language.Id.ToString());
                desc.LanguageId = language.Id;
                desc.BrandId = Convert.ToInt16(bid);
                desc.Name = Request["brandName_" + language.Id.ToString()] != null ? Request["brandName_" + language.Id.ToString()] : "";
                desc.OrderNumber = Request["sortOrder"] == null ? 99 : Convert.ToInt16(Request["sortOrder"]);
                saveResult = ProductBrandDescManager.ModifyProductBrandDesc(desc);
            }

            if (saveResult)
            {
                //压缩配置文件
                WebConfig.ModifyConfig();
                Response.Redirect("successful.aspx?success=品牌信息修改成功!&backurl=brand.aspx?action=list&otherurl=brand_edit.aspx?action=add&action=update&title=品牌");
            }
            else
            {
                Response.Redirect("error.aspx?err=品牌信息修改失败!");
            }
        }
    }
}
