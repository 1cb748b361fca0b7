/*
 * Lists friendly links in a repeater and handles deleting and reordering them, chosen by the
 * action parameter. On the first request it checks login, binds all links to rptFriendLink and
 * sets isHave; del and del_list need link_del and order needs link_manage. Each action writes
 * through FriendlyLinkManager and ends in a redirect to successful.aspx or error.aspx. GetLogo and
 * GetLanguage are public helpers that return display text for a link's logo and language.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Jaldenia_Models;
using PelneTro;

public partial class office_firendlink : System.Web.UI.Page
{
    /// <summary>
    /// True when the manager returned a list, even an empty one; false only when it returned null.
    /// </summary>
    public bool isHave;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Write("<script>window.location='index.aspx'</script>");
                return;
            }
            BindFriendLink();
            if (Request["action"] != null)
            {
                // The link_del check applies only to del and del_list; every other action passes
                // straight through this block.
                if ((Request["action"] != "del_list" && Request["action"] != "del") || Common.CheckPower(Request.Cookies["use_id"], "link_del"))
                {
                    if (Request["action"] == "del_list")
                    {
                        DeleteAll();
                    }
                    else if (Request["action"] == "del")
                    {
                        Delete();
                    }
                }
                else
                {
                    Response.Redirect("error.aspx?err=抱歉，您没有操作权限！");
                }

                // Both delete paths always redirect and end the response first, so only other
                // actions reach this check; for any of them, a user without link_manage gets the
                // error page even when the action is not order.
                if (Common.CheckPower(Request.Cookies["use_id"], "link_manage"))
                {
                    if (Request["action"] == "order")
                    {
                        Order();
                    }
                }
                else
                {
                    Response.Redirect("error.aspx?err=抱歉，您没有操作权限！");
                }
            }
        }
    }

    /// <summary>
    /// 绑定友情链接列表
    /// </summary>
    private void BindFriendLink()
    {
        IList<FriendlyLink> listFriendlyLink = FriendlyLinkManager.GetAllFriendlyLink();
        // DataSourceID is cleared because ASP.NET data-bound controls reject having both
        // DataSourceID and DataSource set.
        rptFriendLink.DataSourceID = null;
        rptFriendLink.DataSource = listFriendlyLink;
        rptFriendLink.DataBind();
        if (listFriendlyLink != null)
        {
            isHave = true;
        }
        else
        {
            isHave = false;
        }
    }

    /// <summary>
    /// 友情链接LOGO
    /// </summary>
    /// <param name="logo"></param>
    /// <returns></returns>
    public string GetLogo(object logo, object name)
    {
        // Without a logo, only the HTML-encoded name is returned. With one, the name is wrapped in
        // a link whose title holds an 88x31 img tag. Logos containing http: are used as given, and
        // others get a ../ prefix so upload paths resolve from one folder up: "upload/a.gif"
        // becomes "../upload/a.gif".
        if (logo.ToString() == "")
        {
            return HttpUtility.HtmlEncode(name.ToString());
        }
        else
        {
            if (logo.ToString().IndexOf("http:") >= 0)
            {
                return "<a href=\"#\" title=\"<img src='" + HttpUtility.HtmlEncode(logo.ToString()) + "' width='88' height='31' />\">" + HttpUtility.HtmlEncode(name.ToString()) + "</a>";
            }
            else
            {
                return "<a href=\"#\" title=\"<img src='../" + HttpUtility.HtmlEncode(logo.ToString()) + "' width='88' height='31' />\">" + HttpUtility.HtmlEncode(name.ToString()) + "</a>";
            }
        }
    }

    /// <summary>
    /// 获取语言
    /// </summary>
    /// <param name="languageId"></param>
    /// <returns></returns>
    public string GetLanguage(object languageId)
    {
        return LanguageManager.GetLanguageById(languageId.ToString()).LanguageName;
    }

    /// <summary>
    /// 批量删除
    /// </summary>
    public void DeleteAll()
    {
        // Form.Get joins all values posted under link[] with commas, for example "2,7"; a missing
        // field becomes an empty string.
        string linkId = Request.Form.Get("link[]") == null ? "" : Request.Form.Get("link[]");

        linkId = linkId.TrimStart(',');
        linkId = linkId.TrimStart(',');
        // ToIdList drops non-numeric parts and yields "0" when none remain, so DeleteFriendlyLink
        // always receives a numeric list.
        linkId = ToIdList(linkId);

        bool result = FriendlyLinkManager.DeleteFriendlyLink(linkId);

        if (result)
        {
            WebConfig.ModifyConfig();
            Response.Redirect("successful.aspx?success=友情链接删除成功!&backurl=firendlink.aspx?action=list&otherurl=firendlink_edit.aspx?action=add&action=delete&title=友情链接");
        }
        else
        {
            Response.Redirect("error.aspx?err=友情链接删除失败!");
        }
    }

    /// <summary>
    /// The same sanitising as in category.aspx.cs: only parts that parse as int are kept, and "0"
    /// is returned if none parse.
    /// </summary>
    private static string ToIdList(string ids)
    {
        List<string> list = new List<string>();
        foreach (string part in ids.Split(','))
        {
            int value;
            if (int.TryParse(part.Trim(), out value))
            {
                list.Add(value.ToString());
            }
        }
        return list.Count > 0 ? string.Join(",", list.ToArray()) : "0";
    }

    public void Delete()
    {
        // link_id must be present and fit Int16; otherwise an exception is thrown before any
        // delete.
        string linkId = Request["link_id"].ToString();
        bool result = FriendlyLinkManager.DeleteFriendlyLink(Convert.ToInt16(linkId));

        if (result)
        {
            WebConfig.ModifyConfig();
            Response.Redirect("successful.aspx?success=友情链接删除成功!&backurl=firendlink.aspx?action=list&otherurl=firendlink_edit.aspx?action=add&action=delete&title=友情链接");
        }
        else
        {
            Response.Redirect("error.aspx?err=友情链接删除失败!");
        }

    }
    /// <summary>
    /// 排序
    /// </summary>
    public void Order()
    {
        // friendlinkids lists the ids to reorder, and each id's new value comes from its own
        // sort_order[id] field.
        string friendlinkids = Request.Form.Get("friendlinkids");
        if (!string.IsNullOrEmpty(friendlinkids))
        {
            friendlinkids = friendlinkids.TrimEnd(',');
            friendlinkids = friendlinkids.TrimStart(',');
            string[] ids = friendlinkids.Split(',');

            bool result = false;
            // The loop stops at the first failed update; links updated before it keep their new
            // order, and the error page is shown.
            for (int i = 0; i < ids.Length; i++)
            {
                string sortOrder = Request.Form.Get("sort_order[" + ids[i] + "]");
                FriendlyLink friendlyLink = FriendlyLinkManager.GetFriendlyLinkById(ids[i]);
                // Convert.ToInt16 turns a missing sort_order field into 0 and throws on
                // non-numeric text.
                friendlyLink.OrderNumber = Convert.ToInt16(sortOrder);
                if (FriendlyLinkManager.ModifyFriendlyLink(friendlyLink))
                {
                    result = true;
                }
                else
                {
                    result = false;
                    break;
                }
            }
            if (result)
            {
                Response.Redirect("successful.aspx?success=友情链接排序成功!&backurl=firendlink.aspx?action=list&action=return");
            }
            else
            {
                Response.Redirect("error.aspx?err=友情链接排序失败!");
            }
        }
        else
        {
            Response.Redirect("error.aspx?err=友情链接排序失败!");
        }
    }
}
