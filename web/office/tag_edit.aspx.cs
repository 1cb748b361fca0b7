/*
 * Shows and processes the add and edit form for tags. On the first request it checks login and the
 * tag_manage permission. Then action=insert or action=update copies the posted fields into a
 * TagList through AddAndEditTag, saves it and redirects to a success or error page. For action=add
 * or action=edit, Loading sets the public fields title, but, action, tag_id and orderNumber with
 * the labels, the next action, the tag id and the order number.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Jaldenia_Models;
using PelneTro;

public partial class office_tag_edit : System.Web.UI.Page
{
    public string title;
    public string but;
    public string action;
    public string tag_id;
    public string orderNumber;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Write("<script>window.location='index.aspx'</script>");
                return;
            }
            if (!Common.CheckPower(Request.Cookies["use_id"], "tag_manage"))
            {
                Response.Redirect("error.aspx?err=对不起，您没有操作权限！");
                // Response.Redirect ends the response, so the return here is never reached.
                return;
            }
            if (Request["action"] != null)
            {
                if (Request["action"] == "insert")
                {
                    AddTag();
                }
                else if (Request["action"] == "update")
                {
                    ModifyTag();
                }
            }

            // insert and update always redirect, which ends the response, so Loading only runs for
            // the other action values.
            Loading();

        }

    }

    private void Loading()
    {
        if (Request["action"] != null)
        {
            if (Request["action"] == "add")
            {
                title = "添加标签";
                but = "添加";
                action = "insert";
                // A new tag defaults to one past the current highest order number: 8 when the
                // highest is 7.
                orderNumber = (TagListManager.GetMaxOrderNumber() + 1).ToString();

            }
            else if (Request["action"] == "edit")
            {
                title = "编辑标签";
                but = "编辑";
                action = "update";
                tag_id = Request["tag_id"] != null ? Request["tag_id"] : "0";
                // Reads the stored tag to prefill its order number; GetTagList uses the same
                // tag_id and defaults to "0".
                orderNumber = GetTagList().OrderNumber.ToString();
            }
        }
    }


    /// <summary>
    /// 根据ID返回对象
    /// </summary>
    /// <returns></returns>
    public TagList GetTagList()
    {
        string id = Request["tag_id"] != null ? Request["tag_id"] : "0";
        return TagListManager.GetTagListById(id);
    }

    /// <summary>
    /// 获取语言列表
    /// </summary>
    /// <returns></returns>
    public string GetLanguageList(string checkedId)
    {
        // Builds option tags for each language with state "1" and marks as selected the one whose
        // id equals checkedId; an empty or unmatched checkedId leaves none marked, so the browser
        // shows the first.
        string str = "";
        IList<Language> listLanguage = LanguageManager.GetLanguageByState("1");
        foreach (Language language in listLanguage)
        {
            str += "<option value='" + language.Id.ToString() + "'";
            if (language.Id.ToString() == checkedId)
            {
                str += " selected='selected'";
            }
            str += ">" + language.LanguageName + "</option>";
        }
        return str;
    }


    /// <summary>
    /// 添加标签
    /// </summary>
    public void AddTag()
    {
        TagList tagList = new TagList();
        AddAndEditTag(tagList);

        bool result = TagListManager.BoolAddTagList(tagList);
        if (result)
        {
            WebConfig.ModifyConfig();
            Response.Redirect("successful.aspx?success=标签信息添加成功!&backurl=tag.aspx?action=list&otherurl=tag_edit.aspx?action=add&action=add&title=标签");
        }
        else
        {
            Response.Redirect("error.aspx?err=标签信息添加失败!");
        }
    }

    /// <summary>
    /// Copies the posted fields onto the given TagList and is shared by insert and update, so both
    /// use the same defaults: language 1, empty name and url, and order 99 when sort_order is
    /// absent. Non-numeric language or sort_order values throw.
    /// </summary>
    private void AddAndEditTag(TagList tagList)
    {
        tagList.LanguageId = Request["language"] == null ? 1 : Convert.ToInt16(Request["language"]);
        tagList.Name = Request["tagName"] != null ? Request["tagName"] : "";
        tagList.OrderNumber = Request["sort_order"] == null ? Convert.ToInt16(99) : Convert.ToInt16(Request["sort_order"]);
        tagList.Url = Request["tagUrl"] != null ? Request["tagUrl"] : "";
    }

    /// <summary>
    /// 修改标签
    /// </summary>
    public void ModifyTag()
    {
        string id = Request["tag_id"] != null ? Request["tag_id"] : "0";
        // Loads the existing tag first, so any properties that AddAndEditTag does not set keep
        // their stored values when the tag is saved.
        TagList tagList = TagListManager.GetTagListById(id);
        AddAndEditTag(tagList);
        bool result = TagListManager.ModifyTagList(tagList);
        if (result)
        {
            WebConfig.ModifyConfig();
            Response.Redirect("successful.aspx?success=标签信息修改成功!&backurl=tag.aspx?action=list&otherurl=tag_edit.aspx?action=add&action=update&title=标签");
        }
        else
        {
            Response.Redirect("error.aspx?err=标签信息修改失败!");
        }
    }
}
