/*
 * Forwards one customer inquiry by e-mail to chosen contacts. The page markup calls GetMailList
 * for the recipient options and GetContent for the body. GetContent fills placeholders in a stored
 * mail template with the inquiry's fields, its product names and its country. When posted with
 * action "send", SendMail reads the edited body, subject and selected addresses. It then sends one
 * SMTP message per address using the account stored in the site config.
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
using PelneTro;
using Jaldenia_Models;
using System.Net.Mail;
using System.Net;

public partial class office_inquiry_transpond : System.Web.UI.Page
{
    protected string inquiry_id;//询盘编号
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Write("<script>window.location='index.aspx'</script>");
                // Response.End stops the page here, so no markup is rendered for a request without
                // login.
                Response.End();
                return;
            }
            if (Request["action"] != null && Request["action"] == "send")
            {
                // Every path through SendMail ends in a redirect, which ends the response, so the
                // inquiry_id assignment below only runs when no send is requested.
                SendMail();

            }

            inquiry_id = Request["inquiry_id"] != null ? Request["inquiry_id"] : "0";
        }
    }

    //获取联系人列表
    protected string GetMailList()
    {

        IList<LinkMan> linkMen = LinkManManager.GetAllLinkMan();
        string strHtml = "";
        // Each contact becomes one option whose value is the address, shown as the name followed
        // by the address in brackets.
        foreach (LinkMan linkMan in linkMen)
        {
            strHtml += "<option value='" + linkMan.Email + "'>";
            strHtml += linkMan.Name == null ? "" : linkMan.Name;
            strHtml += "(" + linkMan.Email + ")";
            strHtml += "</option>";
        }
        return strHtml;
    }

    //获取模板内容
    protected string GetContent()
    {
        // Placeholders such as {$subject} are only replaced when an inquiry with the requested id
        // exists; otherwise the template text is returned unchanged.
        string content = MailModelManager.GetMailModelByType("2").Content;

        string inquiryId = Request["inquiry_id"] != null ? Request["inquiry_id"] : "0";

        Consult consult = ConsultManager.GetConsultById(inquiryId);
        if (consult != null)
        {
            content = content.Replace("{$subject}", consult.Theme);
            content = content.Replace("{$content}", consult.Content);
            content = content.Replace("{$date_added}", consult.UpdataTime.ToString());

            //以逗号隔开的型号
            IList<ConsultProduct> consultProducts = ConsultProductManager.GetConsultProductByInquiryid(consult.Id.ToString());
            string productname = "";       
            if (consultProducts != null && consultProducts.Count > 0)
            {
                foreach (ConsultProduct consultProduct in consultProducts)
                {
                    // Product names are taken from the description stored for language id "2";
                    // products without one are left out.
                    ProductDesc productDesc = ProductDescManager.GetProductDescByLanguageIdAndProductId("2", consultProduct.ProductId.ToString());
                    if (productDesc != null)
                        productname = productname + productDesc.Name + ",";
                }
            }
            // Each name is followed by a comma, so the trailing one is trimmed, e.g. "A,B,"
            // becomes "A,B".
            content = content.Replace("{$product_name}", productname.TrimEnd(','));
            content = content.Replace("{$company_name}", consult.Company);
            // A Sex value of 1 gives "Mr."; any other value gives "Mrs".
            content = content.Replace("{$sex}", (consult.Sex == 1) ? "Mr." : "Mrs");
            content = content.Replace("{$name}", consult.Name);
            content = content.Replace("{$email}", consult.Email);
            content = content.Replace("{$tel}", consult.Phone);
            content = content.Replace("{$fax}", consult.Fox);
            content = content.Replace("{$address}", consult.Address == null ? "" : consult.Address);
            Country country = CountryManager.GetCountryById(consult.CountryId.ToString());
            content = content.Replace("{$country}", country == null ? "" : country.Name);
            content = content.Replace("{$ip}", consult.IpAddress);
            content = content.Replace("{$website}", consult.WebSite);
        }
        return content;
    }

    private void SendMail()
    {
        Config config = ConfigManager.GetConfig();
        if (config != null)
        {
            // With several values posted under contact[], Form.Get returns them joined by commas,
            // which is why the list is split on ',' below.
            string receivelist = Request.Form.Get("contact[]");
            string mailbody = Request.Form.Get("mail_body");//邮件内容

            if (string.IsNullOrEmpty(receivelist))
            {
                Response.Redirect("error.aspx?err=请选择邮箱地址!");
                return;
            }

            string[] receivers = receivelist.Split(',');
            // Each address gets its own message and SmtpClient, so each recipient sees only their
            // own address. An exception from Send stops the loop and skips the success redirect.
            for (int i = 0; i < receivers.Length; i++)
            {
                //收件人地址列表

                MailMessage message = new MailMessage();
                message.From = new System.Net.Mail.MailAddress(config.SmtpEmail);//发件人地址，只有一个
                message.To.Add(receivers[i]);
                message.BodyEncoding = System.Text.Encoding.GetEncoding("gb2312");//指定正文编码
                message.Body = mailbody;
                message.SubjectEncoding = System.Text.Encoding.GetEncoding("gb2312");//指定标题编码
                // A missing subject field falls back to a fixed default subject.
                message.Subject = Request.Form.Get("mail_subject") == null ? "咨询信息转发" : Request.Form.Get("mail_subject");

                //设置邮件服务
                SmtpClient smtpClient = new SmtpClient(config.SmtpHost);
                smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;//指定邮件发送方式
                smtpClient.Credentials = new System.Net.NetworkCredential(config.SmtpEmail, config.SmtpPassword);//指定登录服务器的账号和密码
                smtpClient.Send(message);

            }
            Response.Redirect("successful.aspx?success=邮件发送成功,请查看您的邮箱!&backurl=inquiry.aspx?action=list&action=return");
        }
        else
        {
            Response.Redirect("error.aspx?err=网站邮箱设置为空，无法发送邮件!");
        }
    }
}
