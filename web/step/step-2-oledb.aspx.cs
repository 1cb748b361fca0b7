/*
 * Runs the database step of an Access-backed install, driven by the "action" query value. With
 * action=create, ChangeConfig writes the Jet OLEDB connection string, the admin folder name and
 * the database type into web.config, renames the admin folder if asked, and then sends a 307 back
 * to this page with action=step. The browser reposts the same form, and Create then seeds the
 * tables through StepManager, stores the first user and writes step.lock. The static fields carry
 * the form values between these steps; each handler assigns them from its own request before
 * reading them.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Xml;
using PelneTro;

public partial class step_step_2_oledb : System.Web.UI.Page
{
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
            if (Check())
            {
                // Once the lock exists, neither action runs, so a finished install cannot be rerun
                // through this page.
                Response.Redirect("step-err.aspx?err=系统已安装!");
                return;
            }

            if (Request.QueryString["action"] == "step"){  Create(); }
            if (Request.QueryString["action"] == "create"){ ChangeConfig(); }

        }
    }

    protected bool Check()
    {
        // The presence of step.lock is the only marker of a completed install, and Create writes
        // it only after the user is stored.
        return System.IO.File.Exists(Server.MapPath("~") + "/step/step.lock");
    }

    //创建数据表
    protected void Create()
    {
        // Everything except the password comes from the query string that ChangeConfig built; the
        // password comes from the reposted form body.
        name = Request.QueryString["name"]; pwd = Request.Form.Get("password"); email = Request.QueryString["email"]; language = Request.QueryString["language"]; cs_date = Request.QueryString["cs_date"]; back = Request.QueryString["back"];
        // All six values must be non-empty. If no check_ty box was posted, ChangeConfig leaves
        // cs_date as "", so the request is sent to the incomplete-input error here.
        if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(pwd) && !string.IsNullOrEmpty(email) && !string.IsNullOrEmpty(language) && !string.IsNullOrEmpty(cs_date) && !string.IsNullOrEmpty(back))
        {
            // This key is used below to encrypt the password before it is stored.
            string key = System.Configuration.ConfigurationManager.ConnectionStrings["passwordkey"].ConnectionString;
            StepManager.Addcountry(Server.MapPath("~") + "/step/country.txt");//初始化城市分类
            // The remaining seeding runs only when Addlanguage reports success; otherwise no user
            // is created.
            if (StepManager.Addlanguage(language))
            {
                StepManager.Addcolumn();//初始化导航
                StepManager.Addcompany();//初始化公司信息
                StepManager.Addhomemeta();//初始化公司seoMATA
                StepManager.Addsetting("");//初始化其他设置
                StepManager.Addmail();//初始化邮箱设置
                // Test data is added only for the exact value "1".
                if (cs_date == "1")
                {
                    StepManager.Adddata();//初始化测试数据
                }
            }
            else
            {
                Response.Redirect("step-err.aspx?err=创建表失败!");
                return;
            }
            string ip = Request.UserHostAddress;
            pwd = EncryptAndDecryption.Encrypt(pwd, key);
            // If user creation fails, no lock file is written, so the install can be attempted
            // again.
            if (StepManager.CreateUser(name, pwd, ip, email))
            {
                //创建用户后，创建lock文件
                FileStream stream = System.IO.File.Create(Server.MapPath("~") + "/step/step.lock");
                stream.Close();
                Response.Redirect("step-3.aspx?path=" + Server.UrlEncode(back));
                return;
            }
            Response.Redirect("step-err.aspx?err=创建用户失败!");
            return;
        }
        else
        { Response.Redirect("step-err.aspx?err=填写内容不全!"); }
    }

    protected void ChangeConfig()
    {
        string filename = Request.Form.Get("servername");
        // A missing field becomes "", so the connection string then ends with "Database
        // Password=".
        string DbPassWord = Request.Form.Get("dbpassword") == null ? "" : Request.Form.Get("dbpassword");
        if (!string.IsNullOrEmpty(filename))
        {
            // The posted file name is taken as relative to the application root.
            filename = Server.MapPath("~") + "\\" + filename;
            string connStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filename + ";" + "Jet OLEDB:Database Password=" + DbPassWord;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            string WebConfigPath = System.Web.HttpContext.Current.Request.PhysicalApplicationPath + "\\web.config";
            string xpath = "/configuration/connectionStrings/add[@name='?']";
            xmlDoc.Load(WebConfigPath);
            // The "?" in the template is replaced with the entry name, giving
            // add[@name='connStr'].
            XmlNode connStrNode = xmlDoc.SelectSingleNode(xpath.Replace("?", "connStr"));
            connStrNode.Attributes["connectionString"].InnerText = connStr;
            name = Request.Form.Get("username");
            pwd = Request.Form.Get("password");
            email = Request.Form.Get("email");
            back = Request.Form.Get("admindir");
            // An empty or missing admindir keeps the default folder name "office".
            back = string.IsNullOrEmpty(back) ? "office" : back;
            language = Request.Form.Get("check_language[]") == null ? "1,2" : Request.Form.Get("check_language[]");
            cs_date = Request.Form.Get("check_ty") == null ? "" : Request.Form.Get("check_ty");
            xpath = "/configuration/appSettings/add[@key='?']";
            XmlNode backpath = xmlDoc.SelectSingleNode(xpath.Replace("?", "backpath"));
            XmlNode dbtype = xmlDoc.SelectSingleNode(xpath.Replace("?", "dbtype"));
            backpath.Attributes["value"].InnerText = back;
            dbtype.Attributes["value"].InnerText = "access";
            xmlDoc.Save(WebConfigPath);
            // The folder is moved only when the name changes. For example, back="admin" moves
            // ~/office to ~/admin.
            if (Directory.Exists(Server.MapPath("~") + "/office") && back != "office")
            {
                DirectoryInfo dir = new DirectoryInfo(Server.MapPath("~") + "/office");
                dir.MoveTo(Server.MapPath("~") + "/" + back);
            }
            // 307: the browser posts the same form on to Create(), so the password stays out of the address
            Response.StatusCode = 307;
            // All values except the password travel in this query, which is the one Create reads.
            Response.RedirectLocation = "step-2-oledb.aspx?action=step&cs_date=" + Server.UrlEncode(cs_date) + "&name=" + Server.UrlEncode(name) + "&email=" + Server.UrlEncode(email) + "&language=" + Server.UrlEncode(language) + "&back=" + Server.UrlEncode(back) + "";
            // Ending the response here sends the 307 as it is, with nothing else written after it.
            Response.End();
        }
        else
        {
            Response.Redirect("step-err.aspx?err=填写内容不全!");
        }
    }

}
