/*
 * Drives the add and edit form for a friendly link and saves what it submits. Page_Load checks the
 * login cookie and the "link_manage" power, then calls Loading. For "add" or "edit", Loading fills
 * the public strings and friendlyLink for the form. For "insert" and "update", AddLink or
 * ModifyLink read the posted fields through GetLink, settle the logo from a typed URL or an
 * uploaded image, save through FriendlyLinkManager and redirect to a result page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Jaldenia_Models;
using PelneTro;

public partial class office_firendlink_edit : System.Web.UI.Page
{

    /// <summary>
    /// These public fields are read by the page markup: the language option HTML, order number,
    /// name, logo path, heading, button text and the action the form posts next.
    /// </summary>
    public string strLanguage;
    public string orderNumber;
    public string strName;
    public string logo;
    public string title;
    public string strBtn;
    public string strAction;
    private FriendlyLink _friendlyLink;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Write("<script>window.location='index.aspx'</script>");
                return;
            }
            if (!Common.CheckPower(Request.Cookies["use_id"], "link_manage"))
            {
                Response.Redirect("error.aspx?err=抱歉，您没有操作权限！");
                return;
            }
            if (Request["action"] != null)
            {
                // Loading only acts on "add" and "edit", so for "insert" and "update" it sets
                // nothing and the handlers below do the work.
                Loading(Request["action"]);

                if (Request["action"] == "insert")
                {
                    AddLink();
                    return;
                }
                if (Request["action"] == "update")
                {
                    ModifyLink();
                }
            }
        }
    }

    private void Loading(string action)
    {
        //新增
        if (action == "add")
        {
            friendlyLink = new FriendlyLink();
            strLanguage = SelectLanguage("0");
            strName = "";
            logo = "";
            // Suggests the next sort position, e.g. a current maximum of 7 gives "8".
            orderNumber = (FriendlyLinkManager.GetMaxOrderNumber() + 1).ToString();
            title = "添加链接";
            strBtn = "添加";
            strAction = "insert";
        }

        //修改
        if (action == "edit")
        {
            // link_id must be present here; calling ToString on a missing value throws
            // NullReferenceException.
            string linkId = Request["link_id"].ToString();
            //这是修改的一些初始化值
            friendlyLink = FriendlyLinkManager.GetFriendlyLinkById(linkId);
            strName = Common.HtmlEncode(friendlyLink.Name);
            strLanguage = SelectLanguage(friendlyLink.LanguageId.ToString());
            orderNumber = friendlyLink.OrderNumber.ToString();
            logo = friendlyLink.Logo;
            title = "修改链接";
            strBtn = "提交";
            strAction = "update";
        }
    }

    public FriendlyLink friendlyLink
    {
        get { return _friendlyLink; }
        set { _friendlyLink = value; }
    }

    /// <summary>
    /// Builds &lt;option&gt; tags for each language returned for state "1" that has a non-empty id
    /// and name. The option whose id text equals id is marked as selected. Returns an empty string
    /// when no language is returned.
    /// </summary>
    public string SelectLanguage(string id)
    {
        string strHtml = "";

        IList<Language> languages = LanguageManager.GetLanguageByState("1");
        if (languages != null && languages.Count > 0)
        {
            foreach (Language language in languages)
            {
                if (language.Id.ToString() != "" && language.LanguageName != "")
                {
                    strHtml += "<option value='" + language.Id.ToString();
                    if (id == language.Id.ToString())
                    {
                        strHtml += "' selected='selected'";
                    }
                    strHtml += "'>" + language.LanguageName + "</option>";
                }
            }
        }
        return strHtml;
    }

    public void AddLink()
    {
        friendlyLink = new FriendlyLink();
        GetLink();
        // A typed logo URL takes priority; the uploaded link_img file is only used when url_logo
        // is an empty string.
        friendlyLink.Logo = Request.Form.Get("url_logo");
        friendlyLink.UpdataTime = System.DateTime.Now;
        if (friendlyLink.Logo == "")
        {
            HttpPostedFile file = Request.Files.Get("link_img");
            if (file.FileName != null)
            {
                friendlyLink.Logo = Common.ImageUpload(file, Server.MapPath("~") + "/", "upload/photo/");
            }
        }
        if (FriendlyLinkManager.AddFriendlyLink(friendlyLink))
        {
            WebConfig.ModifyConfig();
            Response.Redirect("successful.aspx?success=友情链接添加成功!" +
                    "&backurl=firendlink.aspx?action=list" +
                     "&otherurl=firendlink_edit.aspx?action=add&action=add&title=友情链接");
            return;
        }
        Response.Redirect("error.aspx?err=友情链接添加失败!");
    }

    private void GetLink()
    {
        // Convert.ToInt16 turns a missing field into 0 and throws FormatException for text that is
        // not a number.
        friendlyLink.LanguageId = Convert.ToInt16(Request.Form.Get("language"));
        friendlyLink.Name = Request.Form.Get("link_name");
        friendlyLink.OrderNumber = Convert.ToInt16(Request.Form.Get("sort_order"));
        friendlyLink.Url = Request.Form.Get("link_url");
    }

    public void ModifyLink()
    {
        string linkId = Request["link_id"].ToString();
        friendlyLink = FriendlyLinkManager.GetFriendlyLinkById(linkId);
        GetLink();
        //图片为删除，或图片删除，使用外链地址情况下 需要删除本地图片
        string deleteimgname = Request.Form.Get("deleteimg");
        if (deleteimgname == "1")
        {
            if (friendlyLink.Logo.IndexOf("http://") >= 0 && Request.Form.Get("url_logo") == "")
            {
                friendlyLink.Logo = "";
            }
            if (friendlyLink.Logo != "")
            {
                //只删除 upload/photo 下的图片
                if (System.IO.File.Exists(Server.MapPath("~") + "\\" + friendlyLink.Logo) && Common.IsInsideFolder(System.IO.Path.GetFullPath(Server.MapPath("~") + "\\" + friendlyLink.Logo), Server.MapPath("~/upload/photo/")))
                {
                    System.IO.File.Delete(Server.MapPath("~") + "\\" + friendlyLink.Logo);
                }
            }
            friendlyLink.Logo = "";
        }


        // A new URL replaces the logo, otherwise a chosen upload does. With neither, the logo
        // keeps its stored value, or the empty value set just above.
        if (!string.IsNullOrEmpty(Request.Form.Get("url_logo")))
        {
            friendlyLink.Logo = Request.Form.Get("url_logo");
        }
        else
        {
            HttpPostedFile file = Request.Files.Get("link_img");
            if (file.FileName != "")
            {
                friendlyLink.Logo = Common.ImageUpload(file, Server.MapPath("~") + "/", "upload/photo/");
            }
        }

        // On success Response.Redirect ends the response, so the error redirect below only runs
        // when the save reports failure.
        if (FriendlyLinkManager.ModifyFriendlyLink(friendlyLink))
        {
            WebConfig.ModifyConfig();
            Response.Redirect("successful.aspx?success=友情链接修改成功!" +
                 "&backurl=firendlink.aspx?action=list" +
                 "&otherurl=firendlink_edit.aspx?action=add&action=update&title=友情链接");
            return;
        }
        Response.Redirect("error.aspx?err=友情链接修改失败!");
    }
}
