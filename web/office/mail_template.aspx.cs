/*
 * Edits a stored mail template. Page_Load checks the login cookie and the "mail_manage" power, and
 * saves posted changes when the query string action is "update". The markup calls GetMailModel,
 * CheckSelected and CheckModelType to fill the form from the template chosen by template_id.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Jaldenia_Models;
using PelneTro;

public partial class office_mail_template : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Write("<script>window.location='index.aspx'</script>");
                return;
            }

            if (!Common.CheckPower(Request.Cookies["use_id"], "mail_manage"))
            {
                // No return is needed, because Response.Redirect ends the response and
                // ModifyMailModel is not reached without the power.
                Response.Redirect("error.aspx?err=抱歉，您没有操作权限！");
            }

            if (Request.QueryString["action"] == "update")
            {
                ModifyMailModel();
            }
        }
    }

    /// <summary>
    /// Returns true only when a template is found and its TypeId is 1; returns false when none is
    /// found.
    /// </summary>
    public bool CheckSelected()
    {
        bool isSelected = false;
        MailModel mailModel = GetMailModel();
        if (mailModel != null)
        {
            if (mailModel.TypeId == 1)
            {
                isSelected = true;
            }
            else
            {
                isSelected = false;
            }
        }
        return isSelected;
    }

    /// <summary>
    /// A type value in the query string wins. Only when it is absent does the template's MailType
    /// decide, and the result is true only for "0".
    /// </summary>
    public bool CheckModelType()
    {
        bool isInquiry = false;
        string type = Request.QueryString["type"] == null ? "" : Request.QueryString["type"];
        MailModel mailModel = GetMailModel();
        if (mailModel != null && type == "")
        {
            type = mailModel.MailType.ToString();
        }
        if (type == "0")
        {
            isInquiry = true;
        }
        else
        {
            isInquiry = false;
        }
        return isInquiry;
    }



    public MailModel GetMailModel()
    {
        // The id defaults to "1" and is passed to GetMailModelByType, so the lookup goes through
        // the type-based query.
        string mailTemplateId = Request.QueryString["template_id"] == null ? "1" : Request.QueryString["template_id"];
        MailModel mailModel = MailModelManager.GetMailModelByType(mailTemplateId);
        if (mailModel == null)
        {
            return null;
        }
        return mailModel;
    }

    public void ModifyMailModel()
    {
        string id = Request["id"]!=null?Request["id"]:"0";
        string subject = Request.Form.Get("subject") == null ? "" : Request.Form.Get("subject");
        string mailType = Request.Form.Get("mail_type") == null ? "" : Request.Form.Get("mail_type");
        string content = Request.Form.Get("content") == null ? "" : Request.Form.Get("content");
        string selTemplate= Request.Form.Get("selTemplate") == null ? "" : Request.Form.Get("selTemplate");

        MailModel mailModel = MailModelManager.GetMailModelById(id);
        mailModel.Subject = subject;
        mailModel.Content = content;
        // An absent mail_type or selTemplate becomes "", which makes Convert.ToInt16 throw
        // FormatException before anything is saved.
        mailModel.MailType = Convert.ToInt16(mailType);
        mailModel.TypeId = Convert.ToInt16(selTemplate);

        bool isSuccessful = MailModelManager.ModifyMailModel(mailModel);
        if (isSuccessful)
        {
            Response.Redirect("successful.aspx?success=更新邮箱模板成功!&backurl=mail_template.aspx&action=return");
        }
        else
        {
            Response.Redirect("error.aspx?err=更新邮箱模板失败!");
        }
    }
}
