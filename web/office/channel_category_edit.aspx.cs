/*
 * Builds and processes the add/edit form for a channel column, with one panel per enabled
 * language. Page_Load first sets columnid, action, button label and title from the columnid query
 * value, because both the save path and the panel builder read columnid. Posting action insert or
 * update validates the names, saves the column row and one description per language, and redirects
 * on full success. Otherwise LanguageSelect prepares JavaScript fragments and Loading fills
 * strContent from an HTML template whose placeholders are replaced per language. Only the default
 * language gets the name check, the required mark, the column type radios and the sort order
 * field.
 */
using System;
using System.Web;
using System.Web.Security;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelneTro;
using Jaldenia_Models;
using System.Collections.Generic;

public partial class office_channel_category_edit : System.Web.UI.Page
{
    public IList<Language> listLanguage;
    /// <summary>
    /// Opening cell markup; its class differs depending on whether any language is enabled.
    /// </summary>
    protected string strLineRightBlue = "";
    protected string action = "";
    protected string but = "";
    protected string title = "";
    protected string strContent = "";
    protected string _jsls = "";//use languageLinkSelect
    protected string _jscc = "";//categoryChange
    protected string _jsch = "";//categoryNameCheck
    /// <summary>
    /// Id of the column being edited, "0" when adding; LoadIsAddOrEdit sets it before anything
    /// reads it.
    /// </summary>
    protected string columnid = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Write("<script>window.location='index.aspx'</script>");
                return;
            }
            if (!Common.CheckPower(Request.Cookies["use_id"], "channel_manage"))
            {
                Response.Redirect("error.aspx?err=您没有该操作的权限!");
                return;
            }
            /////加载是添加还是修改
            LoadIsAddOrEdit();
            if (Request["action"] != null)
            {
                // The request's action value is passed straight through, and AddAndModify's
                // success redirect ends the request.
                if ((Request["action"] == "insert") || (Request["action"] == "update"))
                {
                    ///添加和修改成一块
                    AddAndModify(Request["action"]);
                }
            }
            ///写入操作文本js
            LanguageSelect();
            Loading();
        }
    }

    /// <summary>
    /// 相对应的语言版本模板
    /// </summary>
    protected void Loading()
    {
        //// 获取启用的语言
        IList<Language> languages = LanguageManager.GetLanguageByState("1");
        listLanguage = languages;
        if (languages != null && languages.Count > 0)
        {
            foreach (Language language in languages)
            {
                GetColumnCategory(language);
            }
            strLineRightBlue = "<td class=\"LineRightBlue\">";
        }
        else
        {
            strLineRightBlue = "<td class=\"LineRightBlue1\">";
        }
    }

    /// <summary>
    /// 根据语言生成栏目编辑模板
    /// </summary>
    /// <param name="language">语言</param>
    private void GetColumnCategory(Language language)
    {
        string temp = "";
        // The template file is read again for every language and each placeholder is replaced in
        // turn, so the panels are concatenated into strContent in language order.
        temp = Common.GetHtml(Server.MapPath("templates\\channel_category_edit.html"));
        temp = temp.Replace("{$divid$}", language.Id.ToString());
        // Only the default language's panel is left without the close class; every other panel
        // starts with it.
        temp = language._Default ? temp.Replace("{$class$}", "") : temp.Replace("{$class$}", "close");
        temp = temp.Replace("{$languageimage$}", language.Directory + "/" + language.Image);
        temp = language._Default ? temp.Replace("{$onblur$}", "onblur=\"channelCategoryNameCheck('categoryName_" + language.Id.ToString() + "')\"") : temp.Replace("{$onblur$}", "");
        temp = language._Default ? temp.Replace("{$required$}", "<img src=\"images/required_icon.gif\" />") : temp.Replace("{$required$}", "");
        ///获取对应栏目语言版的ColumnCategoryDesc对象
        ColumnCategoryDesc desc = ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(columnid == "" ? "0" : columnid, language.Id.ToString());
        ///获取ColumnCategory对象
        ColumnCategory columnCategory = ColumnCategoryManager.GetColumnCategoryByID(Convert.ToInt16(columnid == "" ? "0" : columnid));
        ///栏目类型HTML代码
        string cateType = "";
        // The stored name is HTML-encoded before it goes into the value placeholder; a missing
        // description or null name gives an empty value.
        temp = desc != null ? temp.Replace("{$value$}", desc.Name == null ? "" : HttpUtility.HtmlEncode(desc.Name)) : temp.Replace("{$value$}", "");
        if (columnCategory != null)
        {
            // A stored CateType of 0 shows neither a parent select nor radios, and parent and
            // manage link are posted as hidden inputs instead. Any other CateType shows the parent
            // select and radios that reflect the stored Type.
            if (columnCategory.CateType != 0)
            {
                temp = temp.Replace("{$select$}", GetCateType(language.Directory + "/" + language.Image, language.Id.ToString(), language.Id.ToString(), columnCategory.ParentId.ToString()));
                cateType = GetRadio(columnCategory);
                temp = language._Default ? temp.Replace("{$radio$}", cateType) : temp.Replace("{$radio$}", "");
            }
            else
            {
                temp = temp.Replace("{$select$}", "<input type=\"hidden\" name=\"category_" + language.Id.ToString() + "\" value=\"" + columnCategory.ParentId.ToString() + "\" />");
                cateType = "<input type=\"hidden\" name=\"manage_link\" value=\"" + columnCategory.ManageLink.ToString() + "\" />";
                temp = language._Default ? temp.Replace("{$radio$}", cateType) : temp.Replace("{$radio$}", "");
            }
        }
        else
        {
            // When no column row is found, the parent select preselects columnid and the type
            // radios default to the value 0 option.
            temp = temp.Replace("{$select$}", GetCateType(language.Directory + "/" + language.Image, language.Id.ToString(), language.Id.ToString(), columnid == "" ? "0" : columnid));
            cateType += "<tr class=\"firstalt\"><td style=\"padding-left:10px;\"><span>栏目类型</span></td><td style=\"padding-top:3px;padding-bottom:3px;\" colspan=\"3\">";
            cateType += "<input name=\"showtype\" type=\"radio\" value=\"0\" checked=\"checked\"/>文章列表&nbsp;&nbsp;<input name=\"showtype\" type=\"radio\" value=\"3\" />图文列表&nbsp;&nbsp;<input name=\"showtype\" type=\"radio\" value=\"1\" />单页&nbsp;&nbsp;<input name=\"showtype\" type=\"radio\" value=\"2\" />外部链接</td></tr>";
            temp = language._Default ? temp.Replace("{$radio$}", cateType) : temp.Replace("{$radio$}", "");
        }
        // The sort order field appears only in the default panel; GetMaxOrderNumber supplies its
        // value.
        temp = language._Default ? temp.Replace("{$maxNumber$}", GetMaxOrderNumber(desc)) : temp.Replace("{$maxNumber$}", "");
        strContent += temp;
    }

    /// <summary>
    /// 获取栏目类型
    /// </summary>
    /// <param name="columnCategory">columnCategory表对象</param>
    /// <returns></returns>
    private string GetRadio(ColumnCategory columnCategory)
    {
        string cateTypeHtml = "<tr class=\"firstalt\"><td style=\"padding-left:10px;\"><span>栏目类型</span></td><td style=\"padding-top:3px;padding-bottom:3px;\" colspan=\"3\">";
        // Each known Type checks the radio with the same value: 0 article list, 1 single page, 2
        // external link, 3 picture list. Any other Type renders the row with no radio checked.
        if (columnCategory.Type == 0)
        {
            cateTypeHtml += "<input name=\"showtype\" type=\"radio\" value=\"0\" checked=\"checked\"/>文章列表&nbsp;&nbsp;<input name=\"showtype\" type=\"radio\" value=\"3\" />图文列表&nbsp;&nbsp;<input name=\"showtype\" type=\"radio\" value=\"1\" />单页&nbsp;&nbsp;<input name=\"showtype\" type=\"radio\" value=\"2\" />外部链接";
        }
        else if (columnCategory.Type == 1)
        {
            cateTypeHtml += "<input name=\"showtype\" type=\"radio\" value=\"0\"/>文章列表&nbsp;&nbsp;<input name=\"showtype\" type=\"radio\" value=\"3\" />图文列表&nbsp;&nbsp;<input name=\"showtype\" type=\"radio\" value=\"1\"  checked=\"checked\" />单页&nbsp;&nbsp;<input name=\"showtype\" type=\"radio\" value=\"2\" />外部链接";

        }
        else if (columnCategory.Type == 2)
        {
            cateTypeHtml += "<input name=\"showtype\" type=\"radio\" value=\"0\"/>文章列表&nbsp;&nbsp;<input name=\"showtype\" type=\"radio\" value=\"3\" />图文列表&nbsp;&nbsp;<input name=\"showtype\" type=\"radio\" value=\"1\"   />单页&nbsp;&nbsp;<input name=\"showtype\" type=\"radio\" value=\"2\" checked=\"checked\"/>外部链接";
        }
        else if (columnCategory.Type == 3)
        {
            cateTypeHtml += "<input name=\"showtype\" type=\"radio\" value=\"0\"/>文章列表&nbsp;&nbsp;<input name=\"showtype\" type=\"radio\" value=\"3\" checked=\"checked\" />图文列表&nbsp;&nbsp;<input name=\"showtype\" type=\"radio\" value=\"1\"   />单页&nbsp;&nbsp;<input name=\"showtype\" type=\"radio\" value=\"2\" />外部链接";

        }
        cateTypeHtml += "</td></tr>";
        return cateTypeHtml;
    }
    /// <summary>
    /// 加载是添加还是修改
    /// </summary>
    private void LoadIsAddOrEdit()
    {
        // A non-empty columnid in the query string means edit; otherwise columnid becomes "0" and
        // the form inserts.
        if (!string.IsNullOrEmpty(Request.QueryString["columnid"]))
        {
            columnid = Request.QueryString["columnid"];
            action = "update";
            but = "提交";
            title = "编辑栏目";
        }
        else
        {
            columnid = "0";
            action = "insert";
            but = "添加";
            title = "添加栏目";
        }
    }

    /// <summary>
    /// 获取选择的上级栏目
    /// </summary>
    /// <param name="languageImage">语言版本图片</param>
    /// <param name="id">语言版</param>
    /// <param name="languageId">语言ID</param>
    /// <param name="selectedId">上级栏目list参数</param>
    /// <returns></returns>
    private string GetCateType(string languageImage, string id, string languageId, string selectedId)
    {
        //---------------------------------|顶级栏目|---------------------------------
        return "<tr class=\"secondalt\"><td style=\"padding-left:10px;\"><img src=\"" + "../language/" + languageImage
                                + "\" /><span>上级栏目</span><a href=\"#\" title=\"暂不支持三级栏目\" style=\"margin-left:5px;\" ><img src=\"images/help/help.gif\" border=\"0\" alt=\"\"/></a></td><td style=\"padding-top:3px;padding-bottom:3px;\">"
                               + "<select name=\"category_" + id + "\" id=\"category_" + id + "\" onChange=\"changecategory(this)\">"
                               + GetSelect(languageId, selectedId, "0", 1) + "</select></td></tr>";
    }

    /// <summary>
    /// 栏目得HTML代码
    /// </summary>
    /// <param name="languageId"></param>
    /// <param name="selectedId"></param>
    /// <param name="pid"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    private string GetSelect(string languageId, string selectedId, string pid, int count)
    {
        string result = "";
        // The root option "0" is preselected only when selectedId is "0"; the remaining options
        // come from Common.GetSelect, starting at parent "0" and depth 1.
        if (selectedId == "0")
        {
            result = "<option value='0' selected='selected'>---根栏目---</option>";
        }
        else
        {
            result = "<option value='0'>---根栏目---</option>";
        }
        result += Common.GetSelect(languageId, selectedId, pid, count);
        return result;
    }

    /// <summary>
    /// 获取最大的排序
    /// </summary>
    /// <param name="desc"></param>
    /// <returns></returns>
    private string GetMaxOrderNumber(ColumnCategoryDesc desc)
    {
        string temp = "";
        temp += "<tr class=\"secondalt\"><td style=\"padding-left:10px;\"><span>栏目排序</span></td>";
        temp += "<td style=\"padding-top:3px;padding-bottom:3px;\" colspan=\"3\">";
        // An existing description keeps its OrderNumber, while a new one gets the current maximum
        // plus one; for example, a maximum of 9 gives 10.
        temp += "<input type=\"input\" class=\"FormSmall\" name=\"sort_order\" style=\"width:50px;\" value=\"" + (desc != null ? desc.OrderNumber : Convert.ToInt16(ColumnCategoryDescManager.GetMaxOrderNumber()) + 1).ToString() + "\" />&nbsp;显示顺序按从大到小排列</td></tr>";
        return temp;
    }

    /// <summary>
    /// 根据不同的action 添加和修改分类表相应的栏目
    /// </summary>
    /// <param name="action">insert|update</param>
    private void AddAndModify(string action)
    {
        IList<Language> languages = LanguageManager.GetLanguageByState("1");
        if (languages != null && languages.Count > 0)
        {
            //循环是为了判断只要有一个值不为空就可以了
            CheckName(languages, columnid);
            // CheckName redirects, ending the request, when a posted name is found by the lookup
            // or every name is empty, so the code below runs only with at least one accepted name.
            bool successAddAndModify = false;
            ColumnCategory column = null;
            if (action == "insert")
            {
                column = new ColumnCategory();
                AddAndModifyCategory(languages, column);
                column.State = true;
                // New columns are saved with State true and CateType 1, so later edits show the
                // parent select and type radios.
                column.CateType = 1;
                successAddAndModify = ColumnCategoryManager.AddColumnCategory(column);

            }
            else if (action == "update")
            {
                // Update reloads the stored row, and AddAndModifyCategory overwrites only its
                // parent, type, manage link and update time.
                column = ColumnCategoryManager.GetColumnCategoryByID(Convert.ToInt16(columnid));
                AddAndModifyCategory(languages, column);
                successAddAndModify = ColumnCategoryManager.ModifyColumnCategory(column);
            }
            bool isSuccess = false;
            // lastId links each description to its column. On insert it is read from
            // ColumnCategoryManager.GetMaxId after the row is added; on update it is the loaded
            // row's Id.
            int lastId = 1;
            if (action == "insert")
            {
                //获取栏目分类id
                lastId = Convert.ToInt16(ColumnCategoryManager.GetMaxId());
            }
            else if (action == "update")
            {
                lastId = column.Id;
            }
            ///添加到对应语言表里面
            foreach (Language language in languages)
            {
                string category = "";
                // A missing name field and an empty one both leave the name empty, and the
                // description is still written.
                if (Request["categoryName_" + language.Id.ToString()] != null)
                {
                    if (Request["categoryName_" + language.Id.ToString()] != "")
                    {
                        category = Request["categoryName_" + language.Id.ToString()];
                    }
                }
                ColumnCategoryDesc desc = null;
                if (action == "insert")
                {//添加
                    desc = new ColumnCategoryDesc();
                }
                else if (action == "update")
                {//修改
                    // A language with no stored description gets a new object, which is then
                    // passed to the modify call.
                    desc = ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(column.Id.ToString(), language.Id.ToString());
                    if (desc == null)
                    {
                        desc = new ColumnCategoryDesc();
                    }
                }
                desc.LanguageId = language.Id;
                desc.Name = category;
                desc.OrderNumber = Request["sort_order"] != null ? Convert.ToDouble(Request["sort_order"]) : 0;
                desc.ColumnCategoryId = lastId;
                desc.UpdataTime = DateTime.Now;
                // Title and keyword marks are reset to the name on every save.
                desc.TitleMark = category;
                desc.KeyWordsMark = category;
                if (action == "insert")
                {//添加
                    // isSuccess is overwritten on each pass, so only the last language's save
                    // decides the outcome below.
                    isSuccess = ColumnCategoryDescManager.AddColumnCategoryDesc(desc);
                }
                else if (action == "update")
                {//修改
                    isSuccess = ColumnCategoryDescManager.ModifyColumnCategoryDesc(desc);
                }
            }
            // If any checked step fails, nothing redirects and the form is rendered again.
            if (successAddAndModify)
            {/////添加 或修改  是否成功
                if (isSuccess)
                {
                    /////栏目static_page字段修改为一样的内容
                    bool isModifyStaticPage = false;
                    if (action == "insert")
                    {
                        ///修改默认default.html 
                        column.Flag = "column-" + lastId.ToString() + ".html";
                        // Flag becomes column-{id}.html, so id 12 gives column-12.html. It needs
                        // the id, so the row is saved a second time.
                        column.Id = lastId;
                        isModifyStaticPage = ColumnCategoryManager.ModifyColumnCategory(column);///只能进行修改操作                       

                    }
                    else if (action == "update")
                    {
                        isModifyStaticPage = true;
                    }
                    /////    压缩配置文件
                    bool isConfigUpdated = WebConfig.ModifyConfig();
                    if (isModifyStaticPage)
                    {/////静态化操作成功
                        if (isConfigUpdated)
                        {
                            if (action == "insert")
                            {
                                Response.Redirect("successful.aspx?success=添加栏目分类成功!&backurl=channel_category.aspx?action=list&otherurl=channel_category_edit.aspx?action=add&action=add&title=栏目分类");
                            }
                            else if (action == "update")
                            {
                                Response.Redirect("successful.aspx?success=修改栏目分类成功!&backurl=channel_category.aspx?action=list&otherurl=channel_category_edit.aspx?action=add&action=update&title=栏目分类");
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 添加修改ColumnCategory公用代码
    /// </summary>
    /// <param name="languages">语言</param>
    /// <param name="category">栏目对象</param>
    /// <returns></returns>
    private void AddAndModifyCategory(IList<Language> languages, ColumnCategory category)
    {
        /////上级栏目
        string parentID = Request["category_" + languages[0].Id.ToString()] != null ? Request["category_" + languages[0].Id.ToString()] : "";
        ///栏目类型
        string showType = Request["showtype"] != null ? Request["showtype"] : "0";
        // The parent comes from the first language's select, so the list must be non-empty;
        // AddAndModify checks this before calling.
        string manageLink = "";
        //0 文章列表 3图文列表 
        if (showType == "0" || showType == "3")
        {
            // Types 0 and 3 share the news list page, and each link ends with an open id or
            // columnid parameter.
            manageLink = "cloumn_news.aspx?action=list&id=";
        }//1单页
        else if (showType == "1")
        {
            manageLink = "columndes_edit.aspx?columnid=";
        }//2外部链接
        else if (showType == "2")
        {
            manageLink = "channel_category_externallink.aspx?columnid=";
        }
        // An unrecognised showtype leaves ManageLink empty but is still stored as Type. A
        // non-numeric showtype or parent, including the empty parent from a missing field, makes
        // Convert.ToInt16 throw.
        category.ManageLink = manageLink;
        category.Type = Convert.ToInt16(showType);
        category.ParentId = Convert.ToInt16(parentID);
        category.UpdataTime = DateTime.Now;
    }

    /// <summary>
    /// 判断是否修改名称
    /// </summary>
    /// <param name="languages"></param>
    /// <param name="cid"></param>
    private void CheckName(IList<Language> languages, string cid)
    {
        bool checkSuccess = false;
        foreach (Language language in languages)
        {
            if (Request["categoryName_" + language.Id.ToString()] != null)
            {
                if (Request["categoryName_" + language.Id.ToString()] != "")
                {
                    string category = Request["categoryName_" + language.Id.ToString()];
                    // The lookup gets the name and the current columnid, and any description it
                    // returns is treated as a clash that ends the request with an error redirect.
                    ColumnCategoryDesc desc = ColumnCategoryDescManager.GetColumnCategoryDescByName(category, cid);
                    if (desc != null)
                    {
                        Response.Redirect("error.aspx?err=栏目名已存在!");
                        return;
                    }
                    checkSuccess = true;
                }
            }
        }
        // With no non-empty name in any language, the form is rejected.
        if (!checkSuccess)
        {
            Response.Redirect("error.aspx?err=栏目名不能为空!");
        }
    }

    /// <summary>
    /// 写入操作文本天js
    /// </summary>
    public void LanguageSelect()
    {
        IList<Language> languages = LanguageManager.GetLanguageByState("1");
        if (languages != null && languages.Count > 0)
        {
            foreach (Language language in languages)
            {
                // _jsls accumulates statements that close every language box and reset every
                // language tab's class.
                _jsls = _jsls + "document.getElementById('languageBox" + language.Id.ToString() + "').className=\"close\";";
                _jsls = _jsls + "document.getElementById('languagesel" + language.Id.ToString() + "').className=\"Out\";";

                // _jscc is assigned rather than appended, so it targets only the last language's
                // category select.
                _jscc = "document.getElementById('category_" + language.Id.ToString() + "').value=selObj.options[selObj.selectedIndex].value;";

                if (language._Default)
                {
                    // _jsch guards submission on the default language's name field.
                    _jsch = "if(categoryNameCheck(\"categoryName_" + language.Id.ToString() + "\") == false)";
                }
            }
        }
    }

}
