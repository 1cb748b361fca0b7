/*
 * Handles the inquiry form and keeps the chosen product ids as comma-separated text in the session
 * key inquiry_product. Page_Load first screens the request values. For action insert (form fields)
 * or inf (query string) it checks the captcha, saves a consult, links the session's products to it
 * and mails the site contact. Only after that does it add this request's product ids to the
 * session and load the products, countries and localized error texts. AddConsult sets consultid,
 * which Insertproduct and SendEmail read, so both must run after it.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PelneTro;
using Jaldenia_Models;
using System.Collections.Generic;

public partial class themes_default_inquiry : BasePage
{
    #region 网站页面对象
    protected model_defult_header head;
    protected themes_default_navigation navigation;
    protected model_defult_left left;
    protected model_defult_footer foot;
    #endregion
    /// <summary>
    /// 产品id
    /// </summary>
    private string productid;
    /// <summary>
    /// 返回信息
    /// </summary>
    protected string msg;
    /// <summary>
    /// 提交错误信息
    /// </summary>
    protected string[] errmsg;
    /// <summary>
    /// 主路径
    /// </summary>
    protected string baseurl;
    /// <summary>
    /// 产品路径名
    /// </summary>
    protected string producturl;
    /// <summary>
    /// 定义产品对象
    /// </summary>
    protected IList<Product> product;
    /// <summary>
    /// 产品描述
    /// </summary>
    protected IList<ProductDesc> productdesc;
    /// <summary>
    /// 产品图片
    /// </summary>
    protected IList<ProductImage> productimage;
    /// <summary>
    /// 国家
    /// </summary>
    protected IList<Country> country;
    /// <summary>
    /// 本次添加的询盘id
    /// </summary>
    private int consultid;
    /// <summary>
    /// 添加询盘与取其id之间不许插入别的询盘
    /// </summary>
    private static readonly object consultlock = new object();

    /// <summary>
    /// 页面加载事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Runs before any action, so a value that fails the word check redirects to
            // /index.html before anything is saved.
            StartProcessRequest();
            msg = "";
            this.baseurl = base.Baseurl;
            this.producturl = base.Producturl;
            // The action runs before this request's ids join the session list, so a product id
            // sent with the same request is not part of the saved inquiry.
            if (Request.QueryString["action"] == "insert")
            {
                Insert();
            }
            else if (Request.QueryString["action"] == "inf")
            {
                Information();
            }
            if (!string.IsNullOrEmpty(Request.QueryString["id"]))
            {
                msg = "";
                productid = Request.QueryString["id"];
                CheckaddSession(Request.QueryString["id"]);
            }
            else
            {
                // Without an id in the query string, the product[] form value is read as
                // comma-separated ids. When that value is missing, splitting the empty string
                // yields one empty entry, which CheckaddSession ignores.
                string pids = Request.Form.Get("product[]") == null ? "" : Request.Form.Get("product[]");
                string[] pidlist = pids.Split(',');
                for (int i = 0; i < pidlist.Length; i++)
                {
                    CheckaddSession(pidlist[i]);
                }
            }
            this.left.Flag = "inquiry.aspx";
            this.navigation.Flag = "inquiry.aspx";
            // Runs after the session list is updated, so the rendered list includes the ids just
            // added and leaves out those just saved with an inquiry.
            ProductList();
            Country();
            ErrMsg();
        }
    }
    /// <summary>
    /// 产品送询介绍
    /// </summary>
    private void ProductList()
    {
        string ids = Session["inquiry_product"] == null ? "" : Session["inquiry_product"].ToString();
        // The id text goes on even when empty; the list is sorted by ordernumber descending and
        // capped at 10000 products.
        Hashtable productlist = base.GetProductList(ids, "ordernumber", "desc", 10000);
        if (productlist != null)
        {
            // Each entry becomes null if it is absent or of another type, since as is used.
            product = productlist["products"] as IList<Product>;
            productdesc = productlist["productDescs"] as IList<ProductDesc>;
            productimage = productlist["productImages"] as IList<ProductImage>;
        }
    }
    /// <summary>
    /// 产品加入session
    /// </summary>
    /// <param name="id"></param>
    private void CheckaddSession(string id)
    {

        string pids = Session["inquiry_product"] == null ? "" : Session["inquiry_product"].ToString();
        // Duplicate check: with a session of "3,7", an id of "7" returns without changing
        // anything.
        string[] pidlist = pids.Split(',');
        for (int i = 0; i < pidlist.Length; i++)
        {
            if (id == pidlist[i])
            {
                return;
            }
        }
        // An empty id is never stored. Otherwise the id is appended after a comma, so "3,7" with
        // id "9" becomes "3,7,9", and a missing or empty list becomes just "9".
        if (id != "")
        {
            if (Session["inquiry_product"] == null || Session["inquiry_product"].ToString() == "")
            {
                Session["inquiry_product"] = id;
            }
            else
            {
                Session["inquiry_product"] += "," + id;
            }
        }
    }

    /// <summary>
    /// 错误信息提示框
    /// </summary>
    private void ErrMsg()
    {
        // The index order is fixed and follows the tag order below. Each value is the first
        // attribute of the first matching element in the language XML.
        errmsg = new string[8];
        errmsg[0] = base.Language_xml.GetElementsByTagName("errtheme") == null ? "" : base.Language_xml.GetElementsByTagName("errtheme")[0].Attributes[0].Value;
        errmsg[1] = base.Language_xml.GetElementsByTagName("errmsg") == null ? "" : base.Language_xml.GetElementsByTagName("errmsg")[0].Attributes[0].Value;
        errmsg[2] = base.Language_xml.GetElementsByTagName("errcompany") == null ? "" : base.Language_xml.GetElementsByTagName("errcompany")[0].Attributes[0].Value;
        errmsg[3] = base.Language_xml.GetElementsByTagName("errname") == null ? "" : base.Language_xml.GetElementsByTagName("errname")[0].Attributes[0].Value;
        errmsg[4] = base.Language_xml.GetElementsByTagName("errphone") == null ? "" : base.Language_xml.GetElementsByTagName("errphone")[0].Attributes[0].Value;
        errmsg[5] = base.Language_xml.GetElementsByTagName("erremail") == null ? "" : base.Language_xml.GetElementsByTagName("erremail")[0].Attributes[0].Value;
        errmsg[6] = base.Language_xml.GetElementsByTagName("emailerr") == null ? "" : base.Language_xml.GetElementsByTagName("emailerr")[0].Attributes[0].Value;
        errmsg[7] = base.Language_xml.GetElementsByTagName("codeerr") == null ? "" : base.Language_xml.GetElementsByTagName("codeerr")[0].Attributes[0].Value;
    }
    /// <summary>
    /// 简单介绍咨询
    /// </summary>
    private void Information()
    {
        // The short form sends only subject, content, phone, email and captcha in the query
        // string, so company, name, sex, fax, country, address and website keep their Consult
        // defaults.
        string theme = Request.QueryString["subject"] == null ? "" : Request.QueryString["subject"];
        string content = Request.QueryString["content"] == null ? "" : Request.QueryString["content"];
        string phone = Request.QueryString["tel"] == null ? "" : Request.QueryString["tel"];
        string email = Request.QueryString["email"] == null ? "" : Request.QueryString["email"];
        string confirm = Request.QueryString["confirm"] == null ? "" : Request.QueryString["confirm"];
        // Nothing is saved when the captcha check fails; msg then holds the error text set by
        // CheckSecurityCode.
        if (CheckSecurityCode(confirm))
        {
            Jaldenia_Models.Consult consult = new Consult();
            consult.Theme = theme;
            consult.Content = content;
            consult.Email = email;
            consult.Phone = phone;
            consult.IpAddress = Request.UserHostAddress;
            // On success the products are linked before the mail is built, so the mail's product
            // names include them.
            if (AddConsult(consult))
            {
                Insertproduct();
                msg = "<div class='successA'>" + (base.Language_xml.GetElementsByTagName("success") == null ? "" : base.Language_xml.GetElementsByTagName("success")[0].Attributes[0].Value) + "</div>";
                // SendEmail runs after the success text is set, and it returns without sending
                // when the SMTP settings or the contact's email are empty.
                SendEmail();
            }
            else
            {
                msg = "<div class='errorA'>" + (base.Language_xml.GetElementsByTagName("fail") == null ? "" : base.Language_xml.GetElementsByTagName("fail")[0].Attributes[0].Value) + "</div>";
            }
        }
    }


    /// <summary>
    /// 国家数据列表
    /// </summary>
    private void Country()
    {
        this.country = CountryManager.GetCountry();
    }

    /// <summary>
    /// 送询添加
    /// </summary>
    private void Insert()
    {
        // The captcha comes from the confirmText field here, unlike the confirm query value that
        // Information uses.
        string confirm = Request.Form.Get("confirmText") == null ? "" : Request.Form.Get("confirmText");
        if (CheckSecurityCode(confirm))
        {
            Jaldenia_Models.Consult consult = new Consult();
            consult.Theme = Request.Form.Get("subject") == null ? "" : Request.Form.Get("subject");
            consult.Content = Request.Form.Get("content") == null ? "" : Request.Form.Get("content");
            consult.Company = Request.Form.Get("companyName") == null ? "" : Request.Form.Get("companyName");
            consult.Name = Request.Form.Get("name") == null ? "" : Request.Form.Get("name");
            // Sex and country are parsed with Convert.ToInt32: a missing field gives 0, and
            // non-numeric text throws FormatException.
            consult.Sex = Request.Form.Get("sex") == null ? 0 : Convert.ToInt32(Request.Form.Get("sex"));
            consult.Email = Request.Form.Get("email") == null ? "" : Request.Form.Get("email");
            consult.Phone = Request.Form.Get("tel") == null ? "" : Request.Form.Get("tel");
            consult.Fox = Request.Form.Get("fax") == null ? "" : Request.Form.Get("fax");
            consult.CountryId = Request.Form.Get("country") == null ? 0 : Convert.ToInt32(Request.Form.Get("country"));
            consult.Address = Request.Form.Get("address") == null ? "" : Request.Form.Get("address");
            consult.WebSite = Request.Form.Get("website") == null ? "" : Request.Form.Get("website");
            consult.IpAddress = Request.UserHostAddress;
            if (AddConsult(consult))
            {
                Insertproduct();
                msg = "<div class='successA'>" + (base.Language_xml.GetElementsByTagName("success") == null ? "" : base.Language_xml.GetElementsByTagName("success")[0].Attributes[0].Value) + "</div>";
                SendEmail();
            }
            else
            {
                msg = "<div class='errorA'>" + (base.Language_xml.GetElementsByTagName("fail") == null ? "" : base.Language_xml.GetElementsByTagName("fail")[0].Attributes[0].Value) + "</div>";
            }
        }
    }
    /// <summary>
    /// 添加询盘并记下其id（加锁，取到的最大id即本次添加的询盘）
    /// </summary>
    private bool AddConsult(Consult consult)
    {
        // The lock object is static, so requests that pass through this method in one application
        // domain take turns between the add and the max-id read. That is how the value from
        // GetMaxId is taken as this record's id.
        lock (consultlock)
        {
            if (!ConsultManager.AddConsult(consult))
            {
                // After a failed add, consultid keeps its previous value (0 for a new page
                // instance), and the callers show the fail message.
                return false;
            }
            consultid = ConsultManager.GetMaxId();
            return true;
        }
    }
    /// <summary>
    /// 送询产品添加
    /// </summary>
    private void Insertproduct()
    {
        string pids = Session["inquiry_product"] == null ? "" : Session["inquiry_product"].ToString();

        // With no listed products, nothing is linked and the session is left as it is.
        if (!string.IsNullOrEmpty(pids))
        {

            string[] pidlist = pids.Split(',');
            string strsession = Session["inquiry_product"] == null ? "" : Session["inquiry_product"].ToString();
            // Wrapping the list in commas lets each id match only as a whole: in ",13,3," the
            // search for ",3," finds the entry 3 and never part of 13.
            strsession = "," + strsession + ",";

            for (int i = 0; i < pidlist.Length; i++)
            {
                // The quantity comes from the form field quantity_<id> and is kept as text,
                // defaulting to "0" when that field is missing.
                string quantity = Request.Form.Get("quantity_" + pidlist[i]) == null ? "0" : Request.Form.Get("quantity_" + pidlist[i]);
                Jaldenia_Models.ConsultProduct consultproduct = new ConsultProduct();
                // Every session entry must parse as an integer; Convert.ToInt32 throws on any
                // other text.
                consultproduct.ProductId = Convert.ToInt32(pidlist[i]);
                consultproduct.InquiryId = consultid;
                consultproduct.Number = quantity;
                if (ConsultProductManager.AddConsultProduct(consultproduct))
                {
                    // Only ids that were saved are removed, so failed ones stay in the session for
                    // a later inquiry.
                    if (strsession.IndexOf("," + pidlist[i] + ",") >= 0)
                    {
                        strsession = strsession.Replace("," + pidlist[i] + ",", ",");
                    }
                }
            }
            // Trace for "3,7": if both are saved, ",3,7," becomes ",7," and then ",", which the
            // trims reduce to "". If only 3 is saved, the result is "7".
            strsession = strsession.TrimStart(',');
            strsession = strsession.TrimEnd(',');
            strsession = strsession == "," ? "" : strsession;
            Session["inquiry_product"] = strsession;
        }
    }
    /// <summary>
    /// 送询邮件提醒
    /// </summary>
    private void SendEmail()
    {
        Jaldenia_Models.LinkMan linkman = base.GetLinkMan();
        if (base.config.SmtpEmail != "" && base.config.SmtpHost != "" && linkman.Email != "")
        {
            Jaldenia_Models.Consult consult = ConsultManager.GetConsultById(consultid.ToString());
            string content = "";
            // If the consult cannot be read back, content stays empty and a mail with an empty
            // body is still sent.
            if (consult != null)
            {
                // Mail template type "2" supplies the body, and each {$...} placeholder is
                // replaced with the consult's values.
                Jaldenia_Models.MailModel mailModel = MailModelManager.GetMailModelByType("2");
                content = mailModel.Content;
                IList<Jaldenia_Models.ConsultProduct> listconpro = ConsultProductManager.GetConsultProductByInquiryid(consultid.ToString());
                content = content.Replace("{$subject}", consult.Theme);
                content = content.Replace("{$content}", consult.Content);
                content = content.Replace("{$date_added}", consult.UpdataTime.ToString());
                string pnames = "";
                if (listconpro != null)
                {
                    foreach (Jaldenia_Models.ConsultProduct conpro in listconpro)
                    {
                        Jaldenia_Models.ProductDesc pdesc = ProductDescManager.GetProductDescByLanguageIdAndProductId(base.language.Id.ToString(), conpro.ProductId.ToString());
                        // Names are joined with commas and the trailing comma is trimmed, so two
                        // linked products give "NameA,NameB".
                        pnames += pdesc.Name + ",";
                    }
                }
                content = content.Replace("{$product_name}", pnames.TrimEnd(','));
                content = content.Replace("{$company_name}", consult.Company);
                // A Sex value of 1 prints "Mr."; every other value, including the default 0,
                // prints "Mrs.".
                content = content.Replace("{$sex}", consult.Sex == 1 ? "Mr." : "Mrs.");
                content = content.Replace("{$name}", consult.Name);
                content = content.Replace("{$email}", consult.Email);
                content = content.Replace("{$tel}", consult.Phone);
                content = content.Replace("{$fax}", consult.Fox);
                content = content.Replace("{$address}", consult.Address);
                Jaldenia_Models.Country country = CountryManager.GetCountryById(consult.CountryId.ToString());
                // When no country is found, the placeholder becomes empty.
                content = content.Replace("{$country}", country == null ? "" : country.Name);
                content = content.Replace("{$ip}", consult.IpAddress);
                content = content.Replace("{$website}", consult.WebSite);
            }
            System.Net.Mail.MailMessage MyMail = new System.Net.Mail.MailMessage();
            MyMail.From = new System.Net.Mail.MailAddress(base.config.SmtpEmail);
            MyMail.To.Add(linkman.Email);
            MyMail.BodyEncoding = System.Text.Encoding.GetEncoding("gb2312");
            MyMail.Subject = "您好,请查收新的咨询信息";
            MyMail.SubjectEncoding = System.Text.Encoding.GetEncoding("gb2312");
            MyMail.Body = content;
            System.Net.Mail.SmtpClient smtp;
            smtp = new System.Net.Mail.SmtpClient(base.config.SmtpHost);
            smtp.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
            // Logs in with the sender address as the user name and the configured SMTP password.
            // Send is synchronous, so the page waits for the server.
            smtp.Credentials = new System.Net.NetworkCredential(base.config.SmtpEmail, base.config.SmtpPassword);
            smtp.Send(MyMail);
        }
    }
    /// <summary>
    /// 判断验证码是否正确
    /// </summary>
    /// <param name="input">验证字符串</param>
    /// <returns>验证通过返回true,否则返回false</returns>
    private Boolean CheckSecurityCode(String input)
    {
        // The comparison ignores case. An empty or missing stored code rejects every input,
        // including an empty one.
        String code = ((Session["CheckCode"] != null) ? Session["CheckCode"].ToString() : "").ToLower();
        if (code != "" && input.ToLower() == code)
        {
            msg = "";
            return true;
        }
        else
        {
            // A failed check leaves the errcode text in msg; the callers do not overwrite it
            // because they save nothing.
            msg = "<div class='errorA'>" + (base.Language_xml.GetElementsByTagName("errcode") == null ? "" : base.Language_xml.GetElementsByTagName("errcode")[0].Attributes[0].Value) + "</div>";
            return false;
        }
    }
    /// <summary>
    /// Screens every query-string and form value with ProcessSqlStr, except the text fields listed
    /// in textkeys and, for the form, __VIEWSTATE. A failing value redirects to /index.html, and
    /// Redirect ends the response.
    /// </summary>
    private void StartProcessRequest()
    {
        try
        {
            string temp_getkey = "";
            string strredirecturl = "/index.html";
            //询盘的文字项按参数存入，其中的 and、select 等是普通的词，不查
            string textkeys = ",subject,content,companyName,name,email,tel,fax,address,website,";

            // Keys are matched with surrounding commas, so "name" is exempt but "names" is not.
            if (HttpContext.Current.Request.QueryString != null)
            {
                for (int i = 0; i < HttpContext.Current.Request.QueryString.Count; i++)
                {
                    temp_getkey = HttpContext.Current.Request.QueryString.Keys[i];
                    if (textkeys.IndexOf("," + temp_getkey + ",") < 0 && !ProcessSqlStr(HttpContext.Current.Request.QueryString[temp_getkey]))
                    {
                        HttpContext.Current.Response.Write("<script>alert('URL中包含违规信息!)'</script>");
                        HttpContext.Current.Response.Redirect(strredirecturl);
                        HttpContext.Current.Response.End();
                    }
                }
            }

            if (HttpContext.Current.Request.Form != null)
            {
                //检查POST表单项
                for (int i = 0; i < HttpContext.Current.Request.Form.Count; i++)
                {
                    temp_getkey = HttpContext.Current.Request.Form.Keys[i];

                    if (temp_getkey != "__VIEWSTATE" && textkeys.IndexOf("," + temp_getkey + ",") < 0)
                    {
                        if (!ProcessSqlStr(HttpContext.Current.Request.Form[temp_getkey]))
                        {
                            HttpContext.Current.Response.Redirect(strredirecturl);
                            HttpContext.Current.Response.End();
                        }

                    }
                }
            }
            return;
        }
        catch
        {

        }
    }
    #region 定义公共方法
    /// <summary>
    /// 验证参数
    /// </summary> 
    private bool ProcessSqlStr(string Str)
    {
        // Returns true for a value that passes, including an empty or whitespace-only one. A null
        // value throws inside the try and is reported as failing.
        bool ReturnValue = true;

        try
        {
            if (Str.Trim() != "")
            {
                // Each entry is matched as a substring of the lowercased value, and most entries
                // end in a space, so "select name" fails but "selection" passes. "brand x" also
                // fails because it contains "and ". "declare" has no trailing space and matches
                // anywhere.
                string SqlStr = "and ¦exec ¦insert ¦select ¦delete ¦update ¦count ¦* ¦chr ¦mid ¦master ¦truncate ¦char ¦declare";
                string[] anySqlStr = SqlStr.Split('¦');

                foreach (string ss in anySqlStr)
                {
                    if (Str.ToLower().IndexOf(ss) >= 0)
                    {
                        ReturnValue = false;
                        break;
                    }
                }
            }
        }
        catch
        {
            ReturnValue = false;
        }
        return ReturnValue;
    }
    #endregion
}
