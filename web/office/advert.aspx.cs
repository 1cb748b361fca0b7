/*
 * Runs the back-office advert list page: it redirects to the login page when the "use_id" cookie
 * fails the login check, binds the adverts on first load, and then dispatches on the "action"
 * request value. The "state" and "order" actions need the "ad_manage" power, and "del" needs both
 * "ad_manage" and "ad_del". Each action changes adverts through AdvertManager and ends with a
 * redirect to the success or error page. GetPic, GetLanguage and GetTime are public so the page
 * markup can call them while rendering each row.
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
using Jaldenia_Models;
using PelneTro;

public partial class office_advert : System.Web.UI.Page
{
    /// <summary>
    /// Same list that BindAdvert hands to the repeater, exposed so the markup can read it directly;
    /// it stays null on postbacks because BindAdvert then isn't called.
    /// </summary>
    public IList<Advert> ads;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The script redirect is written into the response and the return stops all further
        // processing, so no action runs for someone who isn't logged in.
        if (!Common.IsLogin(Request.Cookies["use_id"]))
        {
            Response.Write("<script>window.location='index.aspx'</script>");
            return;
        }
        if (!IsPostBack)
        {
            BindAdvert();
        }
        if (Request["action"] != null)
        {
            // Every action, "del" included, passes through this "ad_manage" check first.
            // Response.Redirect ends the response by default, so a user without this power never
            // reaches the "ad_del" check below.
            if (Common.CheckPower(Request.Cookies["use_id"], "ad_manage"))
            {
                if (Request["action"] == "state")
                    ModifyState();
                else if (Request["action"] == "order")
                    Order();
            }
            else
                Response.Redirect("error.aspx?err=抱歉，您没有操作权限！");

            // True for any non-delete action, so the error redirect only fires when the action is
            // "del" and the user lacks "ad_del".
            if (Request["action"] != "del" || Common.CheckPower(Request.Cookies["use_id"], "ad_del"))
            {
                if (Request["action"] == "del")
                    DeleteAdvert();
            }
            else
                Response.Redirect("error.aspx?err=抱歉，您没有操作权限！");
        }
    }

    private void DeleteAdvert()
    {
        // A missing "ad_id" gives 0. A value outside the Int16 range (-32768..32767) or a
        // non-numeric value makes Convert.ToInt16 throw.
        int id = (Request["ad_id"] == null ? 0 : Convert.ToInt16(Request["ad_id"]));
        if (AdvertManager.DeleteAdvert(id))
        {
            // Runs only after a successful delete, before leaving the page.
            WebConfig.ModifyConfig();
            Response.Redirect("successful.aspx?success=广告信息删除成功!&backurl=advert.aspx?action=list&otherurl=advert_edit.aspx?action=add&action=delete&title=广告");
        }
        else
            Response.Redirect("error.aspx?err=广告信息删除失败!");
    }

    /// <summary>
    /// 排序
    /// </summary>
    private void Order()
    {
        // The form posts a comma-joined list of advert ids, for example "3,5", plus one
        // "sort_order[3]", "sort_order[5]" field per id.
        string advertIds = Request.Form.Get("ad_id");
        if (!string.IsNullOrEmpty(advertIds))
        {
            string[] ids = advertIds.Split(',');
            bool success = false;
            // Each advert is loaded, given its new order number and saved on its own. The first
            // failed save stops the loop, and adverts saved before it keep their new order.
            for (int i = 0; i < ids.Length; i++)
            {
                string sortorder = Request.Form.Get("sort_order[" + ids[i] + "]");
                Advert advert = AdvertManager.GetAdvertById(ids[i]);
                advert.Ordernumber = Convert.ToInt16(sortorder);
                if (AdvertManager.ModifyAdvert(advert))
                {
                    success = true;
                }
                else
                {
                    success = false;
                    break;
                }
            }
            if (success)
            {
                Response.Redirect("successful.aspx?success=排序成功!&backurl=advert.aspx?action=list&action=return");
                return;
            }
            else
                Response.Redirect("error.aspx?err=排序失败!");
        }
        // Reached when no ids were posted, because each redirect above ends the response.
        Response.Redirect("error.aspx?err=排序失败!");
    }

    /// <summary>
    /// 改变状态
    /// </summary>
    private void ModifyState()
    {
        // Missing values fall back to "0". Later, GetAdvertById("0") and an unmatched id both end
        // at the "system error" redirect if the lookup returns null.
        string advertId = (Request["ad_id"] != null ? Request["ad_id"] : "0");
        string state = (Request["state"] != null ? Request["state"] : "0");
        Advert advert = AdvertManager.GetAdvertById(advertId);
        if (advert != null)
        {
            // "1" becomes Int16 1 and then true, and "0" becomes false. Any nonzero number also
            // counts as true.
            advert.State = Convert.ToBoolean(Convert.ToInt16(state));
            if (AdvertManager.ModifyAdvert(advert))
            {
                WebConfig.ModifyConfig();
                Response.Redirect("successful.aspx?success=更新显示状态成功!&backurl=advert.aspx?action=list&otherurl=advert_edit.aspx?action=add&action=update&title=广告");
            }
            else
                Response.Redirect("error.aspx?err=更新显示状态失败!");
        }
        else
            Response.Redirect("error.aspx?err=系统出错！");
    }

    /// <summary>
    /// 绑定广告数据
    /// </summary>
    private void BindAdvert()
    {
        string adids = "";
        // Only the "onekey" action narrows the list to the ids given in "advids". Otherwise the
        // empty string is passed to GetAllAdvert.
        if (Request.QueryString["action"] == "onekey")
        {
            adids = Request.QueryString["advids"];
        }
        IList<Advert> listAdvert = AdvertManager.GetAllAdvert(adids);
        // DataSourceID is cleared so the repeater binds to the list assigned in code.
        rptAdvert.DataSourceID = null;
        rptAdvert.DataSource = listAdvert;
        rptAdvert.DataBind();
        ads = listAdvert;
    }

    /// <summary>
    /// A non-empty path becomes a 300-pixel-wide image one folder up from this page. An empty path
    /// shows the name text instead.
    /// </summary>
    public string GetPic(Object filePath, Object name)
    {
        if (filePath.ToString() != "")
        {
            return "<img src='../" + filePath.ToString() + "' width='300' />";
        }
        else
        {
            return name.ToString();
        }
    }

    public string GetLanguage(Object languageId)
    {
        // Looks the language up by id on every call and returns its name. This happens once per
        // row when it is used in a repeater template.
        return LanguageManager.GetLanguageById(languageId.ToString()).LanguageName;
    }

    public string GetTime(Object time)
    {
        // Month and day are always zero-padded to two digits.
        return (Convert.ToDateTime(time)).ToString("yyyy/MM/dd");
    }
}
