/*
 * Backs the category add/edit form. On first load it checks login and the "category_manage" power,
 * and Loading sets the form's action, title and button text from "add" or "edit". The "insert" and
 * "update" actions are posted back to this page and handled there too. The markup calls
 * GetCategory, GetCategoryDesc and GetCategoryList to fill the form. Saving writes one Category
 * row and then one CategoryDesc row for each active language, and those rows share the same posted
 * sort order. After that, WebConfig.ModifyConfig runs and the page redirects to the success or
 * error page.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.IO;
using Jaldenia_Models;
using PelneTro;

public partial class office_category_edit : System.Web.UI.Page
{
    /// <summary>
    /// Active languages, with state "1". The markup uses them to render one set of name, summary
    /// and description fields per language.
    /// </summary>
    public IList<Jaldenia_Models.Language> listLanguage;
    /// <summary>
    /// Set by GetCategory and then overwritten by GetCategoryDesc, so its final value depends on
    /// the order in which the markup calls them.
    /// </summary>
    public string orderNumber;
    public string strAction;
    public string strTitle;
    public string btnSubmit;
    public string category_id;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // No return follows this check, so the power check and the rest of Page_Load still run
            // after the script is written.
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Write("<script>window.location='index.aspx'</script>");
            }
            if (!Common.CheckPower(Request.Cookies["use_id"], "category_manage"))
                Response.Redirect("error.aspx?err=抱歉，您没有操作权限！");
            Loading();
            if (Request["action"] != null)
            {
                if (Request["action"] == "insert")
                {
                    AddCategory();
                }
                else if (Request["action"] == "update")
                {
                    ModifyCategory();
                }
            }
        }
    }

    private void Loading()
    {
        listLanguage = LanguageManager.GetLanguageByState("1");
        if (Request["action"] != null)
        {
            if (Request["action"] == "add")
            {
                // strAction is the action value the form posts back, so "add" leads to "insert"
                // and "edit" leads to "update".
                strAction = "insert";
                strTitle = "添加分类";
                btnSubmit = "添加";
            }
            else if (Request["action"] == "edit")
            {
                strAction = "update";
                strTitle = "编辑分类";
                btnSubmit = "提交";
                category_id = (Request["category_id"] != null ? Request["category_id"] : "0");
            }
        }
    }

    public Category GetCategory()
    {
        Category category = new Category();
        // Defaults the order to one past the current highest order number. For example, a highest
        // value of 7 gives "8".
        orderNumber = (CategoryDescManager.GetMaxOrderNumber()+1).ToString();
        if (Request["action"] != null && Request["action"] == "edit")
        {
            string id = (Request["category_id"] != null ? Request["category_id"] : "0");
            // In edit mode this replaces the empty Category with the stored one, so an id of "0"
            // or an unknown id returns whatever GetCategoryById yields.
            category = CategoryManager.GetCategoryById(id);
        }
        return category;
    }

    public CategoryDesc GetCategoryDesc(Category category,string languageId)
    {
        CategoryDesc categoryDesc=new CategoryDesc();
        // A new category, with Id 0, gets an empty description and leaves orderNumber at the max+1
        // default. An existing one loads that language's row and takes its stored order number.
        if (category != null && category.Id > 0)
        {
            categoryDesc = CategoryDescManager.GetCategoryDescByLanguageIdAndCategoryId(languageId, category.Id.ToString());
            orderNumber = categoryDesc.OrderNumber.ToString();
        }
        return categoryDesc;
    }

    /// <summary>
    /// 获取category列表
    /// </summary>
    /// <param name="checkId"></param>
    /// <param name="count"></param>
    /// <param name="pid"></param>
    /// <returns></returns>
    public string GetCategoryList(string checkId,int count,string pid)
    {
        string str = "";
        // The root entry has value 0, which is the ParentId used for top-level categories. It is
        // pre-selected only when the current selection is "0".
        if (checkId == "0")
        {
            str = "<option value='0' selected='selected'>------根类------</option>";
        }
        else
        {
            str = "<option value='0' >------根类------</option>";
        }
        str += Common.GetCategoryList(checkId, count,pid);
        return str;
    }

    /// <summary>
    /// 添加分类
    /// </summary>
    private void AddCategory()
    {
        //Category
        Category category = new Category();
        // The category is saved first. Its description rows need the new category's id.
        category.State = true;
        AddandEditCategory(category);
        category.UpdataTime = System.DateTime.Now;
        bool categoryResult = CategoryManager.AddCategory(category);

        //CategoryDesc
        bool descResult = false;
        if (categoryResult)
        {
            IList<Jaldenia_Models.Language> languages = LanguageManager.GetLanguageByState("1");
            // Takes the highest id as the id of the category just inserted.
            int categoryId = CategoryManager.GetMaxId();
            CategoryDesc categoryDesc;
            foreach (Jaldenia_Models.Language language in languages)
            {
                categoryDesc = new CategoryDesc();
                AddAndEditCategoryDesc(categoryId, language, categoryDesc);
                categoryDesc.UpdataTime = System.DateTime.Now;
                // Only the result of the last language's save is kept. If no language is active,
                // descResult stays false and the add is reported as a failure.
                descResult=CategoryDescManager.AddCategoryDesc(categoryDesc);
            }
        }

        if (categoryResult && descResult)
        {
            WebConfig.ModifyConfig();
            Response.Redirect("successful.aspx?success=分类信息添加成功!&backurl=category.aspx?action=list&otherurl=category_edit.aspx?action=add&action=add&title=分类");
        }
        else
            Response.Redirect("error.aspx?err=分类信息添加失败!");
    }

    /// <summary>
    /// 公用添加和编辑
    /// </summary>
    /// <param name="categoryId"></param>
    /// <param name="language"></param>
    /// <param name="categoryDesc"></param>
    private void AddAndEditCategoryDesc(int categoryId, Jaldenia_Models.Language  language,CategoryDesc categoryDesc)
    {
        categoryDesc.CategoryId = categoryId;
        categoryDesc.LanguageId = language.Id;
        // Form fields are suffixed with the language id, so for language 2 the name comes from
        // "categoryName_2". A missing field becomes an empty string.
        categoryDesc.Name = (Request["categoryName_" + language.Id.ToString()] != null ? Request["categoryName_" + language.Id.ToString()] : "");
        categoryDesc.Summary = (Request["abstract_" + language.Id.ToString()] != null ? Request["abstract_" + language.Id.ToString()] : "");
        // All languages share one "sortOrder" field, and 99 is used when it is absent.
        categoryDesc.OrderNumber = (Request["sortOrder"] == null ? 99 : Convert.ToInt16(Request["sortOrder"]));
        categoryDesc.Description = (Request["categoryDesc_" + language.Id.ToString()] != null ? Request["categoryDesc_" + language.Id.ToString()] : "");
    }

    /// <summary>
    /// 公用方法
    /// </summary>
    /// <param name="category"></param>
    private void AddandEditCategory(Category category)
    {
        // The parent dropdown is read from the field suffixed with the default language's id, for
        // example "category_1".
        string languageId = LanguageManager.GetDefaultLanguage();
        string photopath = "";
        //图片接收
        HttpPostedFile file = Request.Files.Get("image");
        if (file.FileName != null)
        {
            // Saves the upload under "upload/photo/" beneath the site root and keeps the returned
            // path.
            photopath = Common.ImageUpload(file, Server.MapPath("~") + "/", "upload/photo/");
        }
        // A null path is stored as an empty string. ModifyCategory relies on this to detect that
        // no new image arrived.
        category.Picture = (photopath == null ? "" : photopath);
        category.ParentId = (Request["category_" + languageId] == null ? 0 : Convert.ToInt16(Request["category_" + languageId]));
    }

    private void ModifyCategory()
    {
        //Category
        string categoryId = (Request["category_id"] != null ? Request["category_id"] : "0");
        Category category = CategoryManager.GetCategoryById(categoryId);
        // Hidden field carrying the category's current image path. It is kept when no new image is
        // uploaded and nothing is deleted.
        string categoryimg = (Request.Form.Get("cate_img") == null ? "" : Request.Form.Get("cate_img"));
        //删除图片
        string delimg = Request.Form.Get("deleteimg");
        if (!string.IsNullOrEmpty(delimg) && delimg == "1")
        {
            //如果不删除旧的图片有了新的图片就会自动把原来的覆盖但是不会删除原来的文件
            //删除图片
            if (categoryimg != "")
            {
                string siteRoot = Server.MapPath("~");
                // The stored relative path is resolved to a full path, and the file is removed
                // only if it lies inside the site root.
                string imgPath = Path.GetFullPath(siteRoot + "\\" + categoryimg);
                if (Common.IsInsideFolder(imgPath, siteRoot))
                    File.Delete(imgPath);
            }
            categoryimg = "";
        }
        AddandEditCategory(category);
        // A new upload wins. Otherwise the old path is kept, or an empty value if "deleteimg" was
        // "1".
        if (category.Picture == "") category.Picture = categoryimg;
        bool categoryResult = CategoryManager.ModifyCategory(category);

        //CategoryDesc
        bool descResult = false;
        if (categoryResult)
        {
            IList<Jaldenia_Models.Language> languages = LanguageManager.GetLanguageByState("1");
            CategoryDesc categoryDesc;
            foreach (Jaldenia_Models.Language language in languages)
            {
                // Each active language's existing description is loaded and overwritten from the
                // form, so the category id must fit in Int16 for the conversion below.
                categoryDesc = CategoryDescManager.GetCategoryDescByLanguageIdAndCategoryId(language.Id.ToString(), categoryId);
                AddAndEditCategoryDesc(Convert.ToInt16(categoryId), language, categoryDesc);
                // As with adding, only the last language's result decides success.
                descResult = CategoryDescManager.ModifyCategoryDesc(categoryDesc);
            }
        }

        if (categoryResult && descResult)
        {
            WebConfig.ModifyConfig();
            Response.Redirect("successful.aspx?success=分类信息修改成功!&backurl=category.aspx?action=list&otherurl=category_edit.aspx?action=add&action=update&title=分类");
        }
        else
            Response.Redirect("error.aspx?err=分类信息修改失败!");
    }
}
