/*
 * Renders the back-office list of content categories and handles the actions that the list's links
 * and forms send back to this same page. On the first request, after the login cookie check,
 * Loading builds one HTML box per enabled language. It fills each box by walking the category tree
 * recursively through GetColumn, which emits one row per category through GetStrLoad.
 * SetLanguageStr then builds the matching script snippets and language tabs. The action query
 * value chooses Delete, ModifyState or Order, and each of these checks a permission and ends with
 * a redirect to a success or error page; Delete uses GetPid to collect descendant ids before
 * removing categories, their language descriptions and their content.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using PelneTro;
using Jaldenia_Models;
public partial class office_channel_category : System.Web.UI.Page
{
    /// <summary>
    /// Accumulates the HTML of every language box; it starts null and Loading appends to it.
    /// </summary>
    public string strLoad;
    /// <summary>
    /// Script that sets every language box to the close class and every language tab to the Out
    /// class; SetLanguageStr adds two statements per enabled language.
    /// </summary>
    protected string _jsls = "";
    protected string _jscc = "";
    /// <summary>
    /// Script statements, one per enabled language, that copy the sort value typed for a category
    /// into that category's sort input in every language box; SetLanguageStr fills it.
    /// </summary>
    public string updatesort;
    /// <summary>
    /// Table cells for the language tabs, one per enabled language, built by SetLanguageStr.
    /// </summary>
    protected string btnLanguage;
    protected string _jsch="";
    protected void Page_Load(object sender, EventArgs e)
    {

        // The list is built before the action branch, but each action ends in Response.Redirect,
        // which ends the response. The list therefore only reaches the browser when no action
        // matches, and back URLs such as action=list or action=return match no branch.
        if (!IsPostBack)
        {
            // When the user is not logged in, a script redirect to the login page is written and
            // the rest of the load is skipped.
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Write("<script>window.location='index.aspx'</script>");
                return;
            }
            Loading();
            SetLanguageStr();
            if (Request["action"] != null)
            {
                if (Request["action"] == "del")
                    Delete();
                if (Request["action"] == "state")
                    ModifyState();
                if (Request["action"] == "order")
                    Order();
            }
        }
    }

    #region 加载列表
    /// <summary>
    /// 加载列表
    /// </summary>
    public void Loading()
    {
        // GetLanguageByState("1") supplies the enabled languages. Each language gets its own box
        // whose id carries the language id, and every box except the default language's gets the
        // close class.
        IList<Language> languages = LanguageManager.GetLanguageByState("1");
        foreach (Language entity in languages)
        {
            strLoad += "<div id=\"languageBox" + entity.Id.ToString() + "\" class=\"" + (entity._Default ? "" : "close") + "\"  ><div class=\"tablelist\">";
            // Starts the tree walk at parent id "0" with depth 1, so top-level rows get no dashes.
            strLoad += GetColumn("0", entity, 1);
            strLoad += "</div></div>";
        }
    }
    /// <summary>
    /// Builds one row of the list for a category in a given language: a hidden id, an editable sort
    /// box, the id, the name indented by depth, the type label, a show/hide toggle link and the
    /// operation links; count is the depth passed in by GetColumn.
    /// </summary>
    private string GetStrLoad(ColumnCategory columnCategory, ColumnCategoryDesc columnCategoryDesc, Language language, int count)
    {
        string strloadstr = "";
        strloadstr += "<ul onmouseover=\"this.style.background ='#FFFDD7'\" onmouseout=\"this.style.background ='#FFFFFF'\">";
        // Each language box repeats this hidden columnids input and the sortOrder[id] box, so a
        // posted form carries each id and each sort value once per language. Order relies on that
        // by skipping repeated ids and reading only the first value.
        strloadstr += "<input type=\"hidden\" value=\"" + columnCategory.Id + "\" name=\"columnids\" />";
        // The input id sort{category}l{language} is what the updatesort script addresses. Leaving
        // the box calls updatesort with the category id and language id.
        strloadstr += "<li class=\"li_10\"><input type=\"text\" value=\"" + columnCategoryDesc.OrderNumber.ToString() + "\" onblur=\"updatesort('" + columnCategory.Id.ToString() + "','" + language.Id.ToString() + "')\" name=\"sortOrder[" + columnCategory.Id + "]\" id=\"sort" + columnCategory.Id + "l" + language.Id + "\" class=\"listinput\"/></li>";
        strloadstr += "<li class=\"li_10\">" + columnCategory.Id + "</li>";
        strloadstr += "<li class=\"li_25\">&nbsp;";
        // Writes count minus one pairs of dashes: depth 1 gives none, and depth 3 gives "----".
        for (int i = 1; i < count; i++)
            strloadstr += "--";
        strloadstr += columnCategoryDesc.Name + "</li>";
        strloadstr += "<li class=\"li_15\">";
        // CateType 0 is shown as a system category regardless of Type. Otherwise Type values 0 to
        // 3 pick the label, and any other Type leaves the cell empty.
        switch (columnCategory.CateType.ToString())
        {
            case "0":
                strloadstr += "<b>系统栏目</b>";
                break;
            default:
                switch (columnCategory.Type.ToString())
                {
                    case "0":
                        strloadstr += "文章列表";
                        break;
                    case "1":
                        strloadstr += "单页";
                        break;
                    case "2":
                        strloadstr += "外链";
                        break;
                    case "3":
                        strloadstr += "图文列表";
                        break;
                }
                break;
        }
        strloadstr += "</li>";
        strloadstr += "<li class=\"li_20 viewstate\">";
        // The link asks for the opposite state: a shown category links with state=0 and a hidden
        // one with state=1, which ModifyState turns into false or true.
        if (columnCategory.State)
        {
            strloadstr += "<a href=\"channel_category.aspx?action=state&columnid=" + columnCategory.Id.ToString() + "&state=0\"><span class=\"op_view\">显示";
        }
        else
        {
            strloadstr += "<a href=\"channel_category.aspx?action=state&columnid=" + columnCategory.Id.ToString() + "&state=1\"><span class=\"op_view_off\">隐藏";
        }
        strloadstr += "</span></a></li>";
        strloadstr += "<li class=\"li_20 operation\">";
        strloadstr += "<a href=\"channel_category_edit.aspx?action=edit&columnid=" + columnCategory.Id.ToString() + "\" title=\"编辑\" class='op_edit'></a>";
        // For CateType 1 the category id is appended directly onto ManageLink, so the id becomes
        // the tail of that URL; other types use ManageLink unchanged.
        switch (columnCategory.CateType.ToString())
        {
            case "1":
                strloadstr += "<a href=\"" + columnCategory.ManageLink + "" + columnCategory.Id.ToString() + "\" title=\"栏目内容管理\" class='op_column'></a>";
                break;
            default:
                strloadstr += "<a href=\"" + columnCategory.ManageLink + "\" title=\"栏目内容管理\" class='op_column'></a>";
                break;

        }
        // The SEO link is disabled for the category flagged index.html and for Type 2 rows. The
        // flag lookup runs once for every rendered row.
        if (columnCategory.Id == ColumnCategoryManager.GetColumnCategoryByFlag("index.html").Id || columnCategory.Type.ToString() == "2")
            strloadstr += "<span class='op_seo_off'></span>";
        else
            strloadstr += "<a href=\"channel_category_seo.aspx?id=" + columnCategory.Id.ToString() + "\" title=\"优化设置\" class='op_seo'></a>";
        // Only CateType 1 rows get a delete link, guarded by a browser confirm; the other rows
        // show a disabled icon.
        switch (columnCategory.CateType.ToString())
        {
            case "1":
                strloadstr += "<a href='channel_category.aspx?action=del&columnid=" + columnCategory.Id.ToString() + "' onClick=\"javascript: return confirm('删除分类将删除分类下面的所有内容,确认删除?');\" title='删除' class='op_del'></a>";
                break;
            default:
                strloadstr += "<span class='op_del_off'></span>";
                break;
        }
        strloadstr += "</li></ul><div class=\"Clear\"></div>";
        return strloadstr;
    }

    /// <summary>
    /// 递归查找列表
    /// </summary>
    /// <param name="pid"></param>
    /// <param name="language"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    private string GetColumn(string pid, Language language, int count)
    {
        string html = "";
        IList<ColumnCategory> columnCategories = null;
        // With action=onekey the tree walk is replaced by a flat list of the categories whose ids
        // come from the id query value (default "0"), all drawn at the caller's depth with no
        // recursion. Otherwise the children of pid are fetched. Because Request is read on every
        // call, the chosen mode holds for every language box.
        if (Request["action"] != null && Request["action"]== "onekey")
        {
            string id= Request["id"] != null ? Request["id"] : "0";
            columnCategories = PelneTro.ColumnCategoryManager.GetColumnCategoryByIds(id);
        }
        else
        {
            columnCategories = PelneTro.ColumnCategoryManager.GetColumnCategoryByParentId(pid, "1=1");
        }
        if (columnCategories != null && columnCategories.Count > 0)
        {
            if (Request["action"] != null && Request["action"] == "onekey")
            {
                foreach (ColumnCategory entity in columnCategories)
                {
                    ColumnCategoryDesc columnCategoryDesc = PelneTro.ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(entity.Id.ToString(), language.Id.ToString());
                    if (columnCategoryDesc != null)
                    {
                        html += GetStrLoad(entity, columnCategoryDesc, language, count);
                    }
                }
            }
            else
            {
                foreach (ColumnCategory entity in columnCategories)
                {
                    // Rows with no description in this language are skipped, but their children
                    // are still visited, so such children are drawn under no parent row at a
                    // deeper indent.
                    ColumnCategoryDesc columnCategoryDesc = PelneTro.ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(entity.Id.ToString(), language.Id.ToString());
                    if (columnCategoryDesc != null)
                    {
                        html += GetStrLoad(entity, columnCategoryDesc, language, count);
                    }
                    // Recursing depth-first with count + 1 gives each level one more dash pair;
                    // for example, a grandchild of a top-level category gets count 3.
                    html += GetColumn(entity.Id.ToString(), language, count + 1);
                }
            }
        }
        return html;
    }
    #endregion

    #region 得到上级栏目ID和所有下级栏目ID
    /// <summary>
    /// Collects the ids below pid depth-first: for each child it appends the child's id and a
    /// comma, then that child's own result. The trailing comma is trimmed, and a category with no
    /// children gives an empty string.
    /// </summary>
    public string GetPid(string pid)
    {
        string ids = "";
        IList<ColumnCategory> columnCategories = PelneTro.ColumnCategoryManager.GetColumnCategoryByParentId(pid, "1=1");
        if (columnCategories != null && columnCategories.Count > 0)
        {
            foreach (ColumnCategory entity in columnCategories)
            {
                ids += entity.Id + ",";
                ids += GetPid(entity.Id.ToString());
            }
        }
        return ids.TrimEnd(',');
    }
    #endregion

    /// <summary>
    /// 删除栏目
    /// </summary>
    #region  Delete
    private void Delete()
    {
        // Requires the channel_del permission. The category row itself is deleted first, and only
        // when that succeeds are the child rows, descriptions and content removed.
        if (Common.CheckPower(Request.Cookies["use_id"], "channel_del"))
        {
            // A missing columnid falls back to "0"; a non-numeric value or one outside the Int16
            // range makes Convert.ToInt16 throw.
            string strId = Request["columnid"] != null ? Request["columnid"] : "0";
            if (ColumnCategoryManager.DeleteColumnCategory(Convert.ToInt16(strId)))
            {
                // delids is the deleted id followed by whatever GetPid returns. With no
                // descendants GetPid gives "", so "5," trims to "5".
                string delids = strId + "," + GetPid(strId);
                delids = delids.TrimEnd(',');
                // Child category rows are removed by the parent id list, then the language
                // descriptions for the whole list; if the description delete fails, the user is
                // sent to the error page.
                ColumnCategoryManager.DeleteColumnCategoryByPid(delids);
                if (ColumnCategoryDescManager.DeleteColumnCategoryDesc(delids))
                {
                    string[] delid = delids.Split(',');
                    if (delid.Length > 0)
                    {
                        bool hasContent = false;
                        bool contentDeleted = false;
                        // For each id in the list, its content entries are gathered into one
                        // comma-separated list, and their descriptions are deleted before the
                        // entries themselves.
                        for (int i = 0; i < delid.Length; i++)
                        {
                            IList<ColumnCategoryInf> contents = ColumnCategoryInfManager.GetColumnCategoryInfByColumnid(delid[i]);
                            if ( contents != null && contents.Count > 0)
                            {
                                hasContent = true;
                                string ids ="";
                                foreach (ColumnCategoryInf entity in contents)
                                {
                                    ids += entity.Id.ToString() + ",";
                                }
                                ids = ids.TrimEnd(',');
                                if (ColumnCategoryInfDescManager.DeleteColumnCategoryInfDesc(ids))
                                {
                                    if (ColumnCategoryInfManager.Delete(ids))
                                    {
                                        contentDeleted = true;
                                    }
                                    else
                                    {
                                        hasContent = false;
                                    }
                                }
                                else
                                {
                                    contentDeleted = false;
                                }
                            }
                        }
                        // When hasContent is false the user goes to the success page; otherwise
                        // contentDeleted, as last set in the loop, chooses between success and
                        // error. Every success path calls WebConfig.ModifyConfig before
                        // redirecting.
                        if (hasContent == false)
                        {
                            WebConfig.ModifyConfig();
                            Response.Redirect("successful.aspx?success=栏目分类信息删除成功!&backurl=channel_category.aspx?action=list&otherurl=channel_category_edit.aspx?action=add&action=delete&title=栏目分类");//操作成功
                        }
                        else if (contentDeleted)
                        {
                            WebConfig.ModifyConfig();
                            Response.Redirect("successful.aspx?success=栏目分类信息删除成功!&backurl=channel_category.aspx?action=list&otherurl=channel_category_edit.aspx?action=add&action=delete&title=栏目分类");//操作成功
                        }
                        else
                        {
                            Response.Redirect("error.aspx?err=栏目分类信息删除失败!");
                        }
                    }
                    else
                    {
                        WebConfig.ModifyConfig();
                        Response.Redirect("successful.aspx?success=栏目分类信息删除成功!&backurl=channel_category.aspx?action=list&otherurl=channel_category_edit.aspx?action=add&action=delete&title=栏目分类");//操作成功
                    }
                }
                else
                {
                    Response.Redirect("error.aspx?err=栏目分类信息删除失败!");
                }
            }
            else
            {
                Response.Redirect("error.aspx?err=栏目分类信息删除失败!");
            }
        }
        else
        {
            Response.Redirect("error.aspx?err=您没有权限!");
        }
    }
    #endregion

    /// <summary>
    /// 修改栏目状态
    /// </summary>
    #region ModifyState
    private void ModifyState()
    {
        // Requires the channel_manage permission. state=1 becomes true and state=0 false through
        // Convert.ToBoolean of the Int16, where any nonzero value is true; a missing state
        // defaults to true.
        if (Common.CheckPower(Request.Cookies["use_id"], "channel_manage"))
        {
            string strId = Request["columnid"] != null ? Request["columnid"] : "0";
            bool state = Request["state"] != null ? Convert.ToBoolean(Convert.ToInt16(Request["state"])) : true;

            // Loads the category, replaces its State and saves the whole entity back.
            ColumnCategory columnCategory = ColumnCategoryManager.GetColumnCategoryByID(Convert.ToInt16(strId));
            columnCategory.State = state;
            if (ColumnCategoryManager.ModifyColumnCategory(columnCategory))
            {
                WebConfig.ModifyConfig();
                Response.Redirect("successful.aspx?success=显示状态修改成功!&backurl=channel_category.aspx?action=list&action=return");
            }
            else
            {
                Response.Redirect("error.aspx?err=显示状态修改失败!");
            }
        }
        else
        {
            Response.Redirect("error.aspx?err=您没有权限!");
        }
    }
    #endregion

    /// <summary>
    /// 排序
    /// </summary>
    #region Order
    private void Order()
    {
        // Requires the channel_manage permission. Every language box posts the same ids, so
        // doneIds records the ids already handled and each category is updated only once.
        if (Common.CheckPower(Request.Cookies["use_id"], "channel_manage"))
        {
            string columnIds = Request.Form.Get("columnids");
            string doneIds = "";
            if (!string.IsNullOrEmpty(columnIds))
            {
                string[] ids = columnIds.Split(',');

                for (int i = 0; i < ids.Length; i++)
                {
                    // doneIds has the form ",3,5", and wrapping both sides in commas matches whole
                    // ids only: with doneIds ",35", the search for ",3," fails, so id 3 is still
                    // processed.
                    if ((doneIds + ",").IndexOf("," + ids[i] + ",") < 0)
                    {
                        string order = Request.Form.Get("sortOrder[" + ids[i] + "]");
                        if (!string.IsNullOrEmpty(order))
                        {
                            // The posted sortOrder[id] value joins one entry per language box with
                            // commas. Only the first entry is used, and it is written to the
                            // description of every enabled language.
                            string[] orders = order.Split(',');
                            double orderNumber;
                            IList<Language> languages = LanguageManager.GetLanguageByState("1");
                            foreach (Language entity in languages)
                            {
                                ColumnCategoryDesc columnCategoryDesc = PelneTro.ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(ids[i], entity.Id.ToString());
                                ///没有该语言的栏目或排序不是数字时保留原排序
                                if (columnCategoryDesc != null && double.TryParse(orders[0], out orderNumber))
                                {
                                columnCategoryDesc.OrderNumber = orderNumber;
                                PelneTro.ColumnCategoryDescManager.ModifyColumnCategoryDesc(columnCategoryDesc);
                                }

                            }
                        }
                        doneIds += "," + ids[i];
                    }
                }
            }
            // This success redirect happens even when no sort value was saved.
            Response.Redirect("successful.aspx?success=排序成功!&backurl=channel_category.aspx?action=list&action=return");
        }
        else
        {
            Response.Redirect("error.aspx?err=您没有权限!");
        }
    }
    #endregion

    /// <summary>
    /// 设置语言字符串
    /// </summary>
    private void SetLanguageStr()
    {
        // Builds the client-side script pieces and the language tab cells from the enabled
        // languages, in the order GetLanguageByState returns them.
        IList<Jaldenia_Models.Language> languages = PelneTro.LanguageManager.GetLanguageByState("1");
        foreach (Jaldenia_Models.Language entity in languages)
        {
            updatesort += "document.getElementById('sort'+category_id+'l" + entity.Id.ToString() + "').value=document.getElementById('sort'+category_id+'l'+language_id).value;";
            _jsls += "document.getElementById('languageBox" + entity.Id.ToString() + "').className=\"close\";";
            _jsls += "document.getElementById('languagesel" + entity.Id.ToString() + "').className=\"Out\";";
            _jscc = "document.getElementById('category_" + entity.Id.ToString() + "').value=selObj.options[selObj.selectedIndex].value;";
            // The default language's tab starts with the Move class, which matches its box being
            // the one Loading leaves open. Every other tab is preceded by a separator image from
            // the current skin and starts with the Out class.
            if (entity._Default)
            {
                btnLanguage += "<td width=\"85\" height=\"29\" align=\"center\" id=\"languagesel" + entity.Id + "\" class=\"Move\">";
                btnLanguage += "<a href=\"javascript:void(0);\" onclick=\"javascript:languageselect('" + entity.Id + "')\">" + entity.LanguageName + "</a></td>";

            }
            else
            {
                btnLanguage += "<td width=\"5\" align=\"center\"><img src=\"images/" + WebConfig.GetSkin() + "/tiao.gif\" /></td>";
                btnLanguage += "<td width=\"85\" align=\"center\" id=\"languagesel" + entity.Id + "\" class=\"Out\">";
                btnLanguage += "<a href=\"javascript:void(0);\" onclick=\"javascript:languageselect('" + entity.Id + "')\">" + entity.LanguageName + "</a></td>";
            }
        }
    }

}
