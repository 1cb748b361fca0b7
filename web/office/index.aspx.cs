/*
 * Handles the office login form and the email password-recovery request, both only on a first,
 * non-postback load. Both paths use the "passwordkey" connection string as the key. Login encrypts
 * the submitted password to match the stored value, and recovery decrypts the stored value so it
 * can be mailed. A successful login sets two cookies and sends the browser to main.aspx through
 * script. Failed lookups redirect to error.aspx with a message.
 */
using System;
using System.Configuration;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelneTro;
using Jaldenia_Models;

public partial class office_index : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Login runs only when both form fields are non-empty; otherwise it is skipped without
            // any message.
            if (!string.IsNullOrEmpty(Request.Form.Get("username"))&&!string.IsNullOrEmpty(Request.Form.Get("password")))
            {
                UserLogin(Request.Form["username"], Request.Form["password"]);
            }
            // This check is not an else branch of the login check, so one request can reach both.
            if (Request["action"] != null && Request["action"] == "findpwd")
            {
                FindPassword(Request["username"], Request["email"]);
            }
        }
    }
    //邮箱找回密码
    private void FindPassword(string userName,string email)
    {
        string passwordkey = ConfigurationManager.ConnectionStrings["passwordkey"].ToString();
        string pwd = UsersManager.GetPasswordByNameAndEmail(userName, email);
        // An empty result means no user matched both the name and the email.
        if(pwd!="")
        {
            Jaldenia_Models.Config config = ConfigManager.GetConfig();
            // All three SMTP settings must be non-null and non-empty before anything is decrypted
            // or sent.
            if(null!=config && config.SmtpEmail!=null && config.SmtpHost!=null && config.SmtpPassword!=null && config.SmtpEmail!="" && config.SmtpHost!="" && config.SmtpPassword!="")
            {
                pwd = EncryptAndDecryption.Decrypt(pwd,passwordkey);
                string mailmodel = "1";//邮箱找回密码模版
                string content = MailModelManager.GetMailModelByType(mailmodel).Content;
                MailMessage objMail = new MailMessage();// 创建一个新的发送Email消息
                objMail.From = new MailAddress(config.SmtpEmail);//发送Email消息的邮箱发送地址

                objMail.To.Add(email); //收件人邮箱地址
                objMail.BodyEncoding = Encoding.GetEncoding("gb2312");//正文的编码方式
                objMail.Subject = userName + ",请查收您的密码"; //邮件信息的主题
                objMail.SubjectEncoding = Encoding.GetEncoding("gb2312");//主题的编码方式

                content = content.Replace("{$user_name}", userName);//替换用户账号
                // The template's {$send_date} placeholder is filled with the decrypted password.
                content = content.Replace("{$send_date}", pwd);//替换密码
                objMail.Body = content;//提供简单的邮件内容文本体
                SmtpClient mailClient = new SmtpClient(config.SmtpHost);//提供smtp服务器
                mailClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                mailClient.Credentials = new System.Net.NetworkCredential(config.SmtpEmail, config.SmtpPassword);
                // If Send throws, the success redirect below is not reached.
                mailClient.Send(objMail);//发送Email
                Response.Redirect("successful.aspx?success=邮件发送成功,请查看您的邮箱!&backurl=index.aspx&action=return");
            }
            else
            {
                Response.Redirect("error.aspx?err=网站邮箱设置为空，无法发送邮件!");
            }
        }
        else
        {
            Response.Redirect("error.aspx?err=用户名或邮箱错误!");
        }
    }

    //验证用户登录
    private void UserLogin(string userName, string password)
    {
        string passwordkey = ConfigurationManager.ConnectionStrings["passwordkey"].ToString();
        // Encrypting with the same key lets the lookup compare against the stored encrypted form.
        password = EncryptAndDecryption.Encrypt(password,passwordkey);
        Users users = UsersManager.GetUserByNameAndPwd(userName, password);
        if (users!=null && users.Id>0)
        {
            users.LastLoginTime = DateTime.Now;//最后登录时间
            // If either field is empty or the update fails, no cookie is set and the page renders
            // with no redirect and no message.
            if (users.LoginName != "" && users.Password != "" && UsersManager.ModifyUsers(users))
            {
                HttpCookie idCookie = new HttpCookie("use_id");
                idCookie.Value = Common.LoginValue(users);
                // Both cookies expire 30 minutes after login, so a login at 10:00 lasts until
                // 10:30.
                idCookie.Expires = System.DateTime.Now.AddMinutes(30);
                HttpCookie nameCookie = new HttpCookie("username");
                nameCookie.Value = users.LoginName;
                nameCookie.Expires = System.DateTime.Now.AddMinutes(30);
                Response.Cookies.Add(idCookie);
                Response.Cookies.Add(nameCookie);
                Response.Write("<script>window.location='main.aspx'</script>");
            }
        }
        else
        {
            Response.Redirect("error.aspx?err=用户名或密码错误!");
        }
    }
}
