/*
 * Lists brands grouped by enabled language and handles two request actions, deleting a brand and
 * saving sort orders, for logged-in users with the brand_manage permission. Page_Load checks login
 * and permission, runs the requested action, then binds the language repeater. That repeater's
 * ItemDataBound handler fills a nested brand repeater for each language. Delete and Order both end
 * in Response.Redirect, which stops the request, so Loading runs only when neither action was
 * requested.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelneTro;
using Jaldenia_Models;
using System.Collections.Generic;

public partial class office_brand : System.Web.UI.Page
{
    public IList<Language> listLanguage = null;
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
                //删除品牌
                if (Request["action"] == "del")
                {
                    Delete();
                }//排序
                else if (Request["action"] == "order")
                {
                    Order();
                }
            }
            Loading();
        }
    }

    private void Loading()
    {
        IList<Language> languages = LanguageManager.GetLanguageByState("1");
        listLanguage = languages;
        // DataSourceID is cleared before DataSource is assigned because a data-bound control
        // cannot have both set when DataBind runs.
        rptLanguage.DataSourceID = null;
        rptLanguage.DataSource = languages;
        rptLanguage.DataBind();
    }

    protected void rptLanguage_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            // The nested repeater is found by the id rtpBrand inside each language item; header
            // and footer items are skipped by the check above since they carry no DataItem.
            Repeater rptBrand = (Repeater)e.Item.FindControl("rtpBrand");
            Jaldenia_Models.Language language = (Jaldenia_Models.Language)e.Item.DataItem;
            IList<Jaldenia_Models.ProductBrandDesc> descs = ProductBrandDescManager.GetBrandDescByLanguageId(language.Id);
            rptBrand.DataSourceID = null;
            rptBrand.DataSource = descs;
            rptBrand.DataBind();
        }
    }
    /// <summary>
    /// 获取品牌名称
    /// </summary>
    /// <param name="bid">brand表id</param>
    /// <param name="name">品牌描述表name字段</param>
    /// <returns></returns>
    public string GetName(object bid,object name)
    {
        string logo = "";
        // The brand row is loaded for every rendered name. With a non-empty Logo the title holds
        // an img tag one folder up, so Logo "upload/photo/a.jpg" gives src
        // '../upload/photo/a.jpg'; otherwise the title repeats the name.
        Jaldenia_Models.ProductBrand brand = ProductBrandManager.GetProductBrandById(bid.ToString());
        logo = brand != null ? brand.Logo : "";
        if (logo != "")
        {

            return " <a href=\"#\"  title=\"<img src='../" + logo + "'>\" ><span class='op_pic'>" + name + "</span></a>";
        }
        return "<a href=\"#\"  title=\"" + name.ToString() + "\" ><span>" + name.ToString() + "</span></a>";
    }
    /// <summary>
    /// 删除该品牌
    /// </summary>
    public void Delete()
    {
        // The brand row is deleted before its per-language descriptions, and the success redirect
        // needs both deletes to report true.
        string bid = Request["product_brand_id"] != null ? Request["product_brand_id"] : "0";
        if (ProductBrandManager.DeleteProductBrand(bid))
        {
            if (ProductBrandDescManager.DeleteBrandDescByBrandId(bid))
            {
                WebConfig.ModifyConfig();
                Response.Redirect("successful.aspx?success=品牌信息删除成功!&backurl=brand.aspx?action=list&otherurl=brand_edit.aspx?action=add&action=delete&title=品牌");
            }
        }
        // Reached only when either delete returns false, because the success Redirect ends the
        // request.
        Response.Redirect("error.aspx?err=品牌信息删除失败!");
    }

    /// <summary>
    /// 排序
    /// </summary>
    private void Order()
    {
        string ids = Request.Form.Get("brandids");
        string doneIds = "";

        IList<Language> languages = LanguageManager.GetLanguageByState("1"); 

        if (!string.IsNullOrEmpty(ids))
        {
            string[] idsArr = ids.Split(',');
            for (int i = 0; i < idsArr.Length; i++)
            {
                // doneIds holds processed ids as ",3,5". Wrapping both sides in commas makes the
                // match exact, so for brandids "3,5,3" the second 3 is skipped, and 13 never
                // matches 3.
                if ((doneIds + ",").IndexOf("," + idsArr[i] + ",") < 0)
                {
                    ProductBrandDesc desc;
                    // Each brand posts sortOrder[id]. Only the first comma-separated value is
                    // used, and the same number is written to that brand's description in every
                    // enabled language; a non-numeric value makes Convert.ToInt16 throw.
                    string sortorder = Request.Form.Get("sortOrder[" + idsArr[i] + "]");
                    if (!string.IsNullOrEmpty(sortorder))
                    {
                        string[] sortArr = sortorder.Split(',');
                        foreach (Language language in languages)
                        {
                            desc = ProductBrandDescManager.GetBrandDescByBidAndLanguageId(idsArr[i],language.Id.ToString());
                            desc.OrderNumber = Convert.ToInt16(sortArr[0]);
                            ProductBrandDescManager.ModifyProductBrandDesc(desc);
                        }
                    }
                    doneIds = doneIds + "," + idsArr[i];
                }
            }
        }
        // Also runs when brandids is empty, so success is reported with nothing changed.
        WebConfig.ModifyConfig();
        Response.Redirect("successful.aspx?success=排序成功!&backurl=brand.aspx?action=list&action=return");
    }
}
