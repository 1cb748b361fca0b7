/*
 * Runs the install across two requests, chosen by the action query value. With "create",
 * ChangeConfig writes the connection string and the backpath and dbtype settings into web.config.
 * It can also rename the office folder, then answers 307 so the browser resends the form to
 * action=step. With "step", Create tests the connection, runs the SQL script and StepManager's
 * seeding calls, stores the admin user with an encrypted password, and writes step.lock. Once that
 * lock exists, every non-postback request is sent to the error page.
 */
using System;
using System.Xml;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

public partial class step_step_2 : System.Web.UI.Page
{

    #region 系统安装
    /// <summary>
    /// These fields are filled by ChangeConfig and filled again from the request by Create before
    /// use.
    /// </summary>
    static string name;
    static string pwd;
    static string email;
    static string back;
    static string language;
    static string cs_date;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The lock check runs before either action, so a finished install cannot be rerun.
            if (Check())
            {
                Response.Redirect("step-err.aspx?err=系统已经安装");
                return;
            }
            if (Request.QueryString["action"] == "step")
            {
                Create();
            }
            if (Request.QueryString["action"] == "create")
            {
                ChangeConfig();
            }
        }
    }
    //检查是否已经安装
    protected bool Check()
    {
        string lockPath = Server.MapPath("~") + "/step/step.lock";
        return File.Exists(lockPath);
    }
    /// <summary>
    /// 创建系统
    /// </summary>
    protected void Create()
    {
        name = Request.QueryString["name"];
        // Only the password is read from the form body; the other values come from the query
        // string that ChangeConfig built.
        pwd = Request.Form.Get("password");
        email = Request.QueryString["email"];
        language = Request.QueryString["language"];
        cs_date = Request.QueryString["cs_date"];
        back = Request.QueryString["back"];
        string error;
        if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(pwd) && !string.IsNullOrEmpty(email) && !string.IsNullOrEmpty(language) && !string.IsNullOrEmpty(cs_date) && !string.IsNullOrEmpty(back))
        {
            if (PelneTro.StepManager.ConnTest(out error))
            {
                // The connection string entry named passwordkey serves as the key for encrypting
                // the admin password before it is stored.
                string key = System.Configuration.ConfigurationManager.ConnectionStrings["passwordkey"].ConnectionString;
                string sqlFile = Server.MapPath("~") + "/step/jaldenia4.sql";
                string countryFile = Server.MapPath("~") + "/step/country.txt";
                // A failed script run and a failed Addlanguage both end on the same table-creation
                // error page.
                if (PelneTro.StepManager.CreateTable(sqlFile, out error))
                {
                    PelneTro.StepManager.Addcountry(countryFile);
                    if (PelneTro.StepManager.Addlanguage(language))
                    {
                        PelneTro.StepManager.Addcolumn();
                        PelneTro.StepManager.Addcompany();
                        PelneTro.StepManager.Addhomemeta();
                        PelneTro.StepManager.Addsetting("");
                        PelneTro.StepManager.Addmail();
                        // Sample data is added only when cs_date is exactly "1".
                        if (cs_date == "1")
                        {
                            PelneTro.StepManager.Adddata();
                        }
                    }
                    else { Response.Redirect("step-err.aspx?err=创建表失败"); return; }
                    string ip = Request.UserHostAddress;
                    pwd = EncryptAndDecryption.Encrypt(pwd, key);
                    if (PelneTro.StepManager.CreateUser(name, pwd, ip, email))
                    {
                        // The lock is written only after CreateUser succeeds, so a failure at any
                        // earlier step leaves the install repeatable.
                        FileStream stream = File.Create(Server.MapPath("~") + "/step/step.lock");
                        stream.Close();
                        Response.Redirect("step-3.aspx?path=" + back);
                    }
                    else
                    {
                        Response.Redirect("step-err.aspx?err=创建用户失败");
                    }
                }
                else
                {
                    Response.Redirect("step-err.aspx?err=创建表失败");
                }
            }
            else
            {
                Response.Redirect("step-err.aspx?err=数据库链接失败");
            }
        }
        else
        {
            Response.Redirect("step-err.aspx?err=填写内容不全");
        }
    }

    private void ChangeConfig()
    {
        //配置数据库连接信息
        string servername = Request.Form.Get("servername");
        string dbname = Request.Form.Get("dbname");
        // A missing database password becomes an empty string; the other three values are
        // required.
        string dbpassword = Request.Form.Get("dbpassword") == null ? "" : Request.Form.Get("dbpassword");
        string dbusername = Request.Form.Get("dbusername");

        if (!string.IsNullOrEmpty(servername) && !string.IsNullOrEmpty(dbname) && !string.IsNullOrEmpty(dbusername))
        {
            // The raw form values are joined directly into the connection string.
            string connStr = "Data Source=" + servername + ";Initial Catalog=" + dbname + ";User ID=" + dbusername + ";Password=" + dbpassword;
            XmlDocument xmlDoc = new XmlDocument();
            string filePath = System.Web.HttpContext.Current.Request.PhysicalApplicationPath + "\\web.config";
            string strXPath = "/configuration/connectionStrings/add[@name='?']";
            xmlDoc.Load(filePath);
            // The XPath template's ? is replaced with the entry name; the web.config must already
            // contain an add element named connStr.
            XmlNode connStrNode = xmlDoc.SelectSingleNode(strXPath.Replace("?", "connStr"));
            connStrNode.Attributes["connectionString"].InnerText = connStr;
            //网址配置
            name = Request.Form.Get("username");
            pwd = Request.Form.Get("password");
            email = Request.Form.Get("email");
            back = Request.Form.Get("admindir");
            // Defaults apply here: the admin folder is office and the language list is "1,2".
            back = string.IsNullOrEmpty(back) ? "office" : back;
            language = Request.Form.Get("check_language[]") == null ? "1,2" : Request.Form.Get("check_language[]");
            cs_date = Request.Form.Get("check_ty") == null ? "" : Request.Form.Get("check_ty");
            strXPath = "/configuration/appSettings/add[@key='?']";
            // The admin folder name goes into backpath and dbtype is always "mssql"; nothing
            // reaches disk until Save writes all changes together.
            XmlNode backpathNode = xmlDoc.SelectSingleNode(strXPath.Replace("?", "backpath"));
            XmlNode dbtypeNode = xmlDoc.SelectSingleNode(strXPath.Replace("?", "dbtype"));
            backpathNode.Attributes["value"].InnerText = back;
            dbtypeNode.Attributes["value"].InnerText = "mssql";
            xmlDoc.Save(filePath);

            //改变文件夹的名称为自己设置的名称
            if (Directory.Exists(Server.MapPath("~") + "/office") && back != "office")
            {
                DirectoryInfo folder = new DirectoryInfo(Server.MapPath("~") + "/office");
                folder.MoveTo(Server.MapPath("~") + "/" + back);
            }
            // 307: the browser posts the same form on to Create(), so the password stays out of the address
            Response.StatusCode = 307;
            // Each value is URL-encoded so that characters like & or = in a name or email cannot
            // break the query; Response.End sends the 307 without rendering the page.
            Response.RedirectLocation = "step-2.aspx?action=step&cs_date=" + Server.UrlEncode(cs_date) + "&name=" + Server.UrlEncode(name) + "&email=" + Server.UrlEncode(email) + "&language=" + Server.UrlEncode(language) + "&back=" + Server.UrlEncode(back);
            Response.End();
        }
        else { Response.Redirect("step-err.aspx?err=填写内容不全"); }
    }
    #endregion
}
