/*
 * Handles the admin form for adding and editing adverts. With no recognised action it prepares a
 * blank visible advert with the next order number; action=edit loads an existing advert;
 * action=insert or update saves the submitted form through Save. Login and the ad_manage
 * permission are checked first, and all of this runs only when IsPostBack is false. The public
 * fields are read by the markup to fill the form.
 */
using System;
using System.Web;
using System.Web.UI;
using Jaldenia_Models;
using PelneTro;

/// <summary>
/// 广告添加、编辑（advert.aspx 的 advert_edit.aspx?action=add 及编辑链接）
/// </summary>
public partial class office_advert_edit : System.Web.UI.Page
{
    /// <summary>
    /// The public fields are read by the markup: heading and button text, the action the form
    /// submits next, the order number to prefill, and the advert being shown.
    /// </summary>
    public string title;
    public string strBtn;
    public string strAction;
    public string orderNumber;
    public Advert advert;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                // Redirects through client script; return ends only this handler, and the page
                // still renders.
                Response.Write("<script>window.location='index.aspx'</script>");
                return;
            }
            if (!Common.CheckPower(Request.Cookies["use_id"], "ad_manage"))
            {
                Response.Redirect("error.aspx?err=抱歉，您没有操作权限！");
                return;
            }
            // Save treats Id 0 as an add, so insert relies on a new Advert keeping Id 0.
            if (Request["action"] == "insert")
                Save(new Advert());
            else if (Request["action"] == "update")
                Save(AdvertManager.GetAdvertById(Request["ad_id"]));
            else if (Request["action"] == "edit")
            {
                advert = AdvertManager.GetAdvertById(Request["ad_id"]);
                if (advert == null)
                {
                    Response.Redirect("error.aspx?err=广告不存在!");
                    return;
                }
                orderNumber = advert.Ordernumber.ToString();
                title = "编辑广告";
                strBtn = "编辑";
                strAction = "update";
            }
            else
            {
                int max;
                // An empty or non-numeric maximum leaves max at 0, so the first advert gets order
                // number 1.
                int.TryParse(AdvertManager.GetMaxOrderNumber(), out max);
                advert = new Advert();
                advert.State = true;
                orderNumber = (max + 1).ToString();
                title = "添加广告";
                strBtn = "添加";
                strAction = "insert";
            }
        }
    }

    /// <summary>
    /// 语言下拉选项
    /// </summary>
    public string GetLanguages(int checkId)
    {
        string str = "";
        foreach (Language l in LanguageManager.GetLanguageByState("1"))
        {
            // The option whose Id equals checkId is preselected.
            str += "<option value='" + l.Id + "'" + (l.Id == checkId ? " selected='selected'" : "") + ">" + l.LanguageName + "</option>";
        }
        return str;
    }

    /// <summary>
    /// 添加或修改：文件存入 upload/adfile/，添加时必须上传
    /// </summary>
    private void Save(Advert ad)
    {
        if (ad == null)
        {
            Response.Redirect("error.aspx?err=广告不存在!");
            return;
        }
        // The leading slash is trimmed from the stored upload path. An empty result keeps the
        // existing file when updating.
        string file = Common.UploadFile(Request.Files.Get("ad_file"), Server.MapPath("~")).TrimStart('/');
        if (file != "")
            ad.FilePath = file;
        // A new advert with no upload stops here; on update, the file already stored satisfies
        // this check.
        if (string.IsNullOrEmpty(ad.FilePath))
        {
            Response.Redirect("error.aspx?err=请上传广告图片或Flash文件!");
            return;
        }
        ad.Name = Request.Form.Get("name") ?? "";
        // Convert.ToInt16 maps a missing field to 0 and throws on text that is not numeric or is
        // out of range.
        ad.LanguageId = Convert.ToInt16(Request.Form.Get("language"));
        ad.Location = Request.Form.Get("location") ?? "";
        ad.Type = Convert.ToInt16(Request.Form.Get("type"));
        ad.Link = Request.Form.Get("link") ?? "";
        ad.Ordernumber = Convert.ToInt16(Request.Form.Get("sort_order"));
        // The advert is visible only when the state field is exactly 1.
        ad.State = Request.Form.Get("state") == "1";
        ad.UpdataTime = DateTime.Now;
        bool add = ad.Id == 0;
        if (add ? AdvertManager.AddAdvert(ad) : AdvertManager.ModifyAdvert(ad))
        {
            // WebConfig.ModifyConfig runs only after a successful save.
            WebConfig.ModifyConfig();
            Response.Redirect("successful.aspx?success=广告信息" + (add ? "添加" : "修改") + "成功!&backurl=advert.aspx?action=list&otherurl=advert_edit.aspx?action=add&action=" + (add ? "add" : "update") + "&title=广告");
        }
        else
            Response.Redirect("error.aspx?err=广告信息" + (add ? "添加" : "修改") + "失败!");
    }
}
