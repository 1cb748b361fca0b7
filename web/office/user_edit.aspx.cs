/*
 * Back-office page that shows, updates and adds administrator accounts. On the first request
 * Page_Load checks the login cookie and the user_manage power, then dispatches on the action
 * property. Edit loads the account into user for the form. Update and insert read the posted
 * fields, encrypt a newly entered password with the key stored as the passwordkey connection
 * string, save through UsersManager and redirect to a success or error page.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jaldenia_Models;
using PelneTro;

public partial class office_user_edit : System.Web.UI.Page
{
    private Jaldenia_Models.Users _user;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //验证session
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Write("<script>window.location='index.aspx'</script>");
                return;
            }
            
            //检查权限
            if (!Common.CheckPower(Request.Cookies["use_id"], "user_manage"))
            {
                Response.Redirect("error.aspx?err=抱歉，您没有权限！"); return;
            }

            //修改
            if (action == "edit")
            {
                LoadUser();
            }
            else if (action == "update")//更新
            {
                ModifyUsers();
            }
            else if (action =="insert")//添加
            {
                AddUser();
            }
        }
    }

    #region 属性
    private void LoadUser()
    {
        // Edit reads the id from user_id, while ModifyUsers reads it from userId.
        string id = Request["user_id"] != null ? Request["user_id"] : "0";
        user = UsersManager.GetUsersById(id);
    }

    /// <summary>
    /// 用户实体
    /// </summary>
    public Users user
    {
        get { return _user; }
        set { _user = value; }
    }

    public string action
    {
        get {
            // A missing action yields an empty string, so none of the branches in Page_Load run
            // and user stays null.
            if (Request["action"] == null)
            {
                return "";
            }
            return Request["action"]; 
        }
        
    }
    #endregion

    #region 方法
    public void ModifyUsers()
    {
        string password = System.Configuration.ConfigurationManager.ConnectionStrings["passwordkey"].ConnectionString;
        string id = Request["userId"] != null ? Request["userId"] : "0";
        user = UsersManager.GetUsersById(id);

        user.LoginName = Request["user_name"] != null ? Request["user_name"] : "";
        string newpassword = Request["password_txt"] != null ? Request["password_txt"] : "";
        string password_text = Request["password"] != null ? Request["password"] : "";
        // A typed password is encrypted before it is stored; when that field is blank, the
        // password_txt value is stored as it arrives, without encryption.
        if (!string.IsNullOrEmpty(password_text))
        {
            user.Password = EncryptAndDecryption.Encrypt(password_text, password);
        }
        else
        {
            user.Password = newpassword;
        }
        
        user.Phone = Request["tel"] != null ? Request["tel"] : "";
        user.RealName = Request["name"] != null ? Request["name"] : "";
        user.Email = Request["user_email"] != null ? Request["user_email"] : "";
        if (UsersManager.ModifyUsers(user))
        {
            Response.Redirect("successful.aspx?success=管理员修改成功!&backurl=user.aspx?action=list&otherurl=user_edit.aspx?action=add&action=update&title=管理员");
        }
        else
        {
            Response.Redirect("error.aspx?err=管理员修改失败!");
        }
    }

    public void AddUser()
    {
        string password = System.Configuration.ConfigurationManager.ConnectionStrings["passwordkey"].ConnectionString;
        user = new Jaldenia_Models.Users();

        user.LoginName = Request["user_name"] != null ? Request["user_name"] : "";

        // CheckUserName returning true means the login name is taken, and the add stops with an
        // error page.
        if (UsersManager.CheckUserName(user.LoginName))
        {
            Response.Redirect("error.aspx?err=该用户名已存在!"); return;
        }


        string password_text = Request["password"] != null ? Request["password"] : "";
        // With no password entered, Password keeps the value a new Users object starts with.
        if (!string.IsNullOrEmpty(password_text))
        {
            user.Password = EncryptAndDecryption.Encrypt(password_text, password);
        }
        user.Phone = Request["tel"] != null ? Request["tel"] : "";
        user.RealName = Request["name"] != null ? Request["name"] : "";
        user.Email = Request["user_email"] != null ? Request["user_email"] : "";
        // The address of the creating request is recorded as the account's IP.
        user.IP = Request.UserHostAddress.ToString();
        user.UpdataTime = DateTime.Now;
        // New accounts get user type 0, and their update time and last login time are both set to
        // the current time.
        user.UserType = 0;
        user.LastLoginTime = DateTime.Now; 

        if (UsersManager.AddUsers(user))
        {
            Response.Redirect("successful.aspx?success=管理员添加成功!&backurl=user.aspx?action=list&otherurl=user_edit.aspx?action=add&action=add&title=管理员");
        }
        else
        {
            Response.Redirect("error.aspx?err=管理员添加失败!");
        }
    }
    #endregion
   
}
