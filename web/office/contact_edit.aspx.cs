/*
 * Back-office form page for adding or editing a contact entry. Page_Load checks the login and the
 * contact_manage permission. With action=insert or action=update it saves the posted fields
 * through AddLinkMan or Modify; both fill the entity through AddAndEdit and then redirect. For
 * other actions it sets the form's labels and next action, where edit leads to update and anything
 * else to insert, while GetLinkMan and GetLanguages supply the entity, its order number and the
 * language options.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using PelneTro;
using Jaldenia_Models;
public partial class office_contact_edit : System.Web.UI.Page
{
	/// <summary>
	/// The action the form submits next: update when the page was opened with action=edit, insert
	/// for any other action, and null when there is no action.
	/// </summary>
	public string strAction;
    public string strTitle;
    public string strBtn;
    public string orderNumber;
    public string contact_id;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Write("<script>window.location='index.aspx'</script>");
                return;
            }
            if (!Common.CheckPower(Request.Cookies["use_id"], "contact_manage"))
            {
                Response.Redirect("error.aspx?err=对不起，您没有操作权限！");
                return;
            }
            // Defaults to "0" when the request has no contact_id.
            contact_id = Request["contact_id"] != null ? Request["contact_id"] : "0";
            if (Request["action"] != null)
            {
                // Insert and update both end in a redirect, so the label setup below only takes
                // effect for other actions.
                if (Request["action"] == "insert")
                    AddLinkMan();
                else if (Request["action"] == "update")
                    Modify();

                if (Request["action"] == "edit")
                {
                    strAction = "update";
                    strTitle = "编辑联系人";
                    strBtn = "编辑";
                }
                else
                {
                    strAction = "insert";
                    strTitle = "添加联系人";
                    strBtn = "添加";
                }
            }
        }
    }
    #region 获取联系人信息
    /// <summary>
    /// 获取联系人信息
    /// </summary>
    /// <returns></returns>
    public LinkMan GetLinkMan()
    {
        LinkMan linkMan = new LinkMan();
        string strId = Request["contact_id"] != null ? Request["contact_id"] : "0";
        if (Request["action"] != null)
        {
            // With edit, the stored contact is loaded and its order number shown. Any other action
            // shows the current highest order number plus one, so 7 gives 8. With no action, an
            // empty LinkMan is returned and orderNumber stays unset.
            if (Request["action"] == "edit")
            {
                linkMan = LinkManManager.GetLinkManById(strId);
                orderNumber = linkMan.OrderNumber.ToString();
            }
            else
            {
                orderNumber = (LinkManManager.GetMaxOrderNumber() + 1).ToString();
            }
        }
        return linkMan;
    }
	#endregion
    /// <summary>
    /// 获取在使用的语言
    /// </summary>
    /// <param name="checkId"></param>
    /// <returns></returns>
    #region 获取在使用的语言
    public string GetLanguages(string checkId)
    {
        string options = "";
        // checkId "0" selects the placeholder option, whose value is 0. Otherwise the enabled
        // language with the matching id is marked selected, and an id that matches none leaves
        // nothing selected.
        if (checkId == "0")
        {
            options = "<option value='0' selected='selected'>--选择语言--</option>";
        }
        else
        {
            options = "<option value='0' >--选择语言--</option>";
        }
        IList<Language> languages = LanguageManager.GetLanguageByState("1");
        foreach (Language entity in languages)
        {
            options += "<option value='" + entity.Id.ToString() + "'";
            if (entity.Id.ToString() == checkId)
            {
                options += " selected='selected'";
            }
            options += " >";
            options += entity.LanguageName + "</option>";
        }
        return options;
    }
    #endregion
    /// <summary>
    /// 添加新联系人
    /// </summary>
    #region AddLinkMan
    private void AddLinkMan()
    {
        LinkMan linkMan = new LinkMan();
        AddAndEdit(linkMan);
        // AddTime is set only on insert, while AddAndEdit sets UpdataTime on every save.
        linkMan.AddTime = System.DateTime.Now;
        if (LinkManManager.AddLinkMan(linkMan))
        {
            WebConfig.ModifyConfig();
            Response.Redirect("successful.aspx?success=联系人信息添加成功!&backurl=contact.aspx?action=list&otherurl=contact_edit.aspx?action=add&action=add&title=联系人");//操作成功
        }
        else
        {
            Response.Redirect("error.aspx?err=联系人信息添加失败!");
        }
    }
    #endregion


    private void AddAndEdit(LinkMan linkMan)
    {
        // language and sort_order go through Convert.ToInt16: a missing field gives 0, and an
        // empty or non-numeric value throws.
        linkMan.LanguageId = Convert.ToInt16(Request.Form.Get("language"));
        linkMan.Company = Request.Form.Get("company_name");
        linkMan.Address = Request.Form.Get("address");
        linkMan.Department = Request.Form.Get("department");
        linkMan.Name = Request.Form.Get("contact_person");
        linkMan.Email = Request.Form.Get("email");
        linkMan.Phone = Request.Form.Get("tel");
        linkMan.Fox = Request.Form.Get("fax");
        linkMan.PostCode = Request.Form.Get("zip");
        linkMan.QQ = Request.Form.Get("qq");
        linkMan.WangWang = Request.Form.Get("aliwangwang");
        linkMan.MSN = Request.Form.Get("msn");
        linkMan.Skype = Request.Form.Get("skype");
        linkMan.Yahoo = Request.Form.Get("yahoo");
        // A state of "1" becomes true and "0" becomes false, converted through Int16 and then
        // Boolean.
        linkMan.AutoTransPond = Convert.ToBoolean(Convert.ToInt16(Request.Form.Get("state")));
        linkMan.OrderNumber = Convert.ToInt16(Request.Form.Get("sort_order"));
        linkMan.UpdataTime = System.DateTime.Now;
    }
    /// <summary>
    /// 修改联系人
    /// </summary>
    #region Modify
    private void Modify()
    {
        string strId = Request["contact_id"] != null ? Request["contact_id"] : "0";
        // Loads the existing record and overwrites every posted field, while its AddTime is kept.
        LinkMan linkMan = LinkManManager.GetLinkManById(strId);
        AddAndEdit(linkMan);
        if (LinkManManager.ModifyLinkMan(linkMan))
        {
            WebConfig.ModifyConfig();
            Response.Redirect("successful.aspx?success=联系人信息更新成功!&backurl=contact.aspx?action=list&otherurl=contact_edit.aspx?action=add&action=update&title=联系人");
        }
        else
        {
            Response.Redirect("error.aspx?err=联系人信息更新失败!");
        }
    }
    #endregion
}
