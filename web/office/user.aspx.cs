/*
 * Lists the administrators who share the logged-in user's type and handles deleting one. On a
 * first GET it checks login and binds the list. For action=del it deletes the user named by
 * user_id only if the current user holds the user_del power, then redirects to the success or
 * error page. SetEdit supplies each row's action links.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Jaldenia_Models;
using PelneTro;

public class office_user : System.Web.UI.Page
{
    protected Repeater rptUsers;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Write("<script>window.location='index.aspx'</script>");
            }
            BindUsers();
            
            if (Request["action"] != null && Request["action"] == "del")
            {
                DeleteUser();
            }

        }
    }
    //绑定管理员列表
    public void BindUsers()
    {
        // The current user comes from the id held in the use_id cookie; without the cookie or a
        // matching user, nothing is bound.
        Users user = Request.Cookies["use_id"] == null ? null : UsersManager.GetUsersById(Common.LoginUserId(Request.Cookies["use_id"]));
        if (user != null)
        {
            IList<Users> users = UsersManager.GetUserByType(user.UserType.ToString());
            // DataSourceID is cleared first because a data-bound control cannot have both
            // DataSourceID and DataSource set.
            this.rptUsers.DataSourceID = null;
            this.rptUsers.DataSource = users;
            rptUsers.DataBind();
        }
    }

    public string SetEdit(string type, string id)
    {
        string strOperate = "";
        // Type "0" gets permission and delete links carrying the user id, and the delete link asks
        // for confirmation. Any other type gets disabled placeholders instead.
        if (type == "0")//非超级管理员才出现
        {
            strOperate = "<a href=\"user_power.aspx?action=permission&user_id=" + id + "\" title=\"权限\" class='op_level'></a>" +
                 "<a href=\"user.aspx?action=del&user_id=" + id + "\" onClick=\"return window.confirm('确定删除该管理员?');\" title=\"删除\" class='op_del'></a>";
        }
        else//超级管理员不授权限
        {
            strOperate = "  <span class='op_level_off'></span>" +
                "<span class='op_del_off'></span>";
        }
        return strOperate;
    }

    /// <summary>
    /// 删除管理员
    /// </summary>
    public void DeleteUser()
    {
        //如果有权限
        if (Common.CheckPower(Request.Cookies["use_id"], "user_del"))
        {
            // A missing user_id becomes "0", and the id is converted to a 16-bit integer before
            // deletion.
            string id = Request["user_id"] != null ? Request["user_id"] : "0";
            if (UsersManager.DeleteUsers(Convert.ToInt16(id)))
            {
                Response.Redirect("successful.aspx?success=管理员删除成功!&backurl=user.aspx?action=list&otherurl=user_edit.aspx?action=add&action=delete&title=管理员");
            }
            else
            {
                Response.Redirect("error.aspx?err=管理员删除失败！");
            }
        }
        else
        {
            Response.Redirect("error.aspx?err=抱歉，您没有权限！");
        }
    }


}
