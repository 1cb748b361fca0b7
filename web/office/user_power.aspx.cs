/*
 * Lets an admin holding the "user_permission" power view and replace another user's power codes.
 * Loading builds a comma-separated list of the user's current codes for the page. The "power"
 * action deletes all existing rows for the user and then adds one row for each posted code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
public class office_user_power : System.Web.UI.Page
{
    /// <summary>
    /// Comma-separated codes, for example "a,b", or "" when the user has none.
    /// </summary>
    public string powerlist;
    public string user_id;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Write("<script>window.location='index.aspx'</script>");
                return;
            }
            if (!Common.CheckPower(Request.Cookies["use_id"], "user_permission"))
            {
                Response.Redirect("error.aspx?err=抱歉，您没有操作权限！");
                return;
            }
            this.Loading();
            if (Request["action"] != null && Request["action"] == "power")
            {
                this.ModifyPower();
            }
        }
    }
    private void Loading()
    {
        string userId = (Request["user_id"] != null) ? Request["user_id"] : "0";
        user_id = userId;
        IList<Jaldenia_Models.UserPower> listUserPower = PelneTro.UserPowerManager.GetUserPowersByUserId(userId);
        if (listUserPower != null && listUserPower.Count > 0)
        {
            foreach (Jaldenia_Models.UserPower usepower in listUserPower)
            {
                // powerlist starts as null, and concatenating onto null yields text. Codes a and b
                // give "a,b,", which is trimmed to "a,b".
                powerlist += usepower.Power.ToString() + ",";
            }
            this.powerlist = powerlist.TrimEnd(new char[] { ',' });
        }
        else
        {
            this.powerlist = "";
        }
    }
    /// <summary>
    /// Replaces the whole set of powers: the new codes are added only after the old rows are gone,
    /// or when none existed.
    /// </summary>
    private void ModifyPower()
    {
        string userId = (Request["user_id"] != null) ? Request["user_id"] : "0";
        bool success = false;
        bool cleared = false;
        IList<Jaldenia_Models.UserPower> listUserPower = PelneTro.UserPowerManager.GetUserPowersByUserId(userId);
        if (listUserPower != null && listUserPower.Count > 0)
        {
            if (PelneTro.UserPowerManager.DeleteUserPower(userId))
            {
                cleared = true;
            }
        }
        else
        {
            cleared = true;
        }
        if (cleared)
        {
            string power_list = (Request["power_list"] != null) ? Request["power_list"] : "";
            // "news_manage,content_del," becomes two codes after trimming and splitting.
            power_list = power_list.TrimEnd(new char[] { ',' });
            if (power_list != null && power_list != "")
            {
                string[] power = power_list.Split(new char[] { ',' });
                for (int i = 0; i < power.Length; i++)
                {
                    Jaldenia_Models.UserPower userPower = new Jaldenia_Models.UserPower();
                    userPower.Power = power[i];
                    userPower.UserId = Convert.ToInt16(userId);
                    userPower.UpdataTime = DateTime.Now;
                    // It stops at the first failed insert; rows added before it stay stored.
                    if (PelneTro.UserPowerManager.AddUserPower(userPower))
                    {
                        success = true;
                    }
                    else
                    {
                        success = false;
                        break;
                    }
                }
            }
            else
            {
                // An empty list counts as success and leaves the user with no powers.
                success = true;
            }
        }
        if (success)
        {
            Response.Redirect("successful.aspx?success=权限修改成功!&backurl=user.aspx?action=list&action=return");
            return;
        }
        else
        {
            Response.Redirect("error.aspx?err=权限修改失败!");
            return;
        }
    }
}
