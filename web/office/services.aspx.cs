/*
 * Signs the site up for an external online customer service and stores the returned settings in
 * the site config. Check runs first on every first load and sends the user to
 * services_content.aspx once OnlineServices holds anything, so Promiss only runs while that
 * setting is empty. Promiss calls the service URL from the imservice app setting with the posted
 * company name. It turns the quoted values of the reply into a comma-separated list, appends two
 * script tags and the language ids, and saves that list as OnlineServices.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using PelneTro;
using Jaldenia_Models;

public partial class office_services : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Check();
            if (Request.QueryString["action"] == "promiss")
            {
                Promiss();
            }
        }
    }

    //判断在线客服是否开启
    private void Check()
    {
        Config config = ConfigManager.GetConfig();
        string onlineservices = config.OnlineServices;
        if(onlineservices!="")
        {
            Response.Redirect("services_content.aspx");
        }
    }

    //开启在线客服
    private void Promiss()
    {
        // The company name is URL-encoded before it is placed in the shopName query parameter.
        string company_name = Request.Form.Get("company_name");
        string str;
        StreamReader rd = null;
        Encoding encoding = Encoding.GetEncoding("utf-8");  
        string url = System.Configuration.ConfigurationManager.AppSettings["imservice"] + "service/HttpService?function=importShop&siteId=YOUR_SITE_ID&siteKey=YOUR_SITE_KEY&op=add&userId=0&userLoginId=&shopId=0&&shopState=true&shopName="+HttpUtility.UrlEncode(company_name);

        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
        request.CookieContainer = new CookieContainer();
        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
        rd = new StreamReader(response.GetResponseStream(), encoding);
        str = rd.ReadToEnd();

        if(str!="")
        {
            string[] strs = str.Split('"');
            string strsz = "";
            // Splitting on double quotes puts quoted text at odd indexes: a reply {"a":"b"} splits
            // into {, a, :, b, } and yields a,b.
            for (int i = 1; i < strs.Length; i++)
            {
                if (i % 2 > 0)
                {
                    strsz += strs[i] + ",";
                }
            }
            strsz = strsz.TrimEnd(',');

            if(strsz!="")
            {
                // onlineServices[6] is the seventh quoted value of the reply, used as the shopId
                // of both script tags.
                string[] onlineServices = strsz.Split(',');
                strsz = strsz + ",<script src=\"http://im.service.example:8080/cimls/SNS.jsp?Fps_Conf_shopId=" + onlineServices[6] + "\"></script>,";
                strsz = strsz + "<script>var Fps_Conf_language = \"english\";</script><script src=\"http://im.service.example:8080/cimls/SNS.jsp?Fps_Conf_shopId=" + onlineServices[6] + "\"></script>,";
                IList<Language> listlanguages = PelneTro.LanguageManager.GetAllLanguage();
                string language_id = "";

                foreach (Language language in listlanguages)
                {
                    language_id += language.Id + ",";
                }
                // Language ids are joined with a trailing comma, for example 1,2, and with no
                // languages a lone comma is added instead.
                strsz += language_id == "" ? "," : language_id;
                
                Config config = ConfigManager.GetConfig();
                config.OnlineServices = strsz;
                if(ConfigManager.ModifyConfig(config))
                {
                    Response.Redirect("services_content.aspx");
                }
                else
                {
                    Response.Redirect("error.aspx?err=在线客服申请失败!");
                }
            }
            else
            {
                Response.Redirect("error.aspx?err=在线客服申请失败!");
            }
        }
        else
        {
            Response.Redirect("error.aspx?err=在线客服申请失败!");
        }
    }
}
