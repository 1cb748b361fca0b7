/*
 * Shows and updates the online service settings held in Config: a comma-separated OnlineServices
 * list and an on/off OnlineState. On non-postback requests carrying action=info, UpdateState saves
 * the posted values and redirects. Otherwise GetServicesinf loads the fields for display.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelneTro;
using Jaldenia_Models;

public partial class office_services_content : System.Web.UI.Page
{
    protected string[] servicesinf;
    protected string state;
    protected string online_services; 
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Request.QueryString["action"] == "info")
            {
                UpdateState();
            }
            GetServicesinf();
        }
    }
    private void GetServicesinf()
    {
        Config cf = ConfigManager.GetConfig();
        online_services = cf.OnlineServices;
        if (online_services != "")
        {
            servicesinf = online_services.Split(',');
        }
        state = cf.OnlineState.ToString();
    }
    private void UpdateState()
    {
        GetServicesinf();
        string state = Request.Form.Get("online_state");
        string code_2 = Request.Form.Get("code_2");
        string code_1 = Request.Form.Get("code_1");
        // The list needs at least 13 comma-separated entries. Replace swaps every occurrence of
        // the old entry's text anywhere in the list, not only at index 11 or 12.
        online_services=online_services.Replace(servicesinf[11],code_2);
        online_services=online_services.Replace(servicesinf[12],code_1);
        Config cf = ConfigManager.GetConfig();
        // online_state is parsed as a number: 0 gives false, any other number true.
        cf.OnlineState = Convert.ToBoolean(Convert.ToInt16(state));
        cf.OnlineServices = online_services;
        if (ConfigManager.ModifyConfig(cf))
        {
            Response.Redirect("successful.aspx?success=在线客服修改成功!&backurl=services_content.aspx&action=return");
        }
        else
        {
            Response.Redirect("error.aspx?err=在线客服修改失败!");
        }
    }
}
