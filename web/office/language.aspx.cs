/*
 * Handles actions on the language list page once the first GET passes the login and
 * language_manage checks. action=state sets a language's display state, del deletes it, and order
 * saves the posted sort numbers. The state and delete actions take their target from language_id
 * through the Id property and, on success, call WebConfig.ModifyConfig before redirecting to the
 * success page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Jaldenia_Models;
using PelneTro;

public class office_language : System.Web.UI.Page
{
    protected Repeater rptLanguages;
    protected ObjectDataSource odsLanguages;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                // The script sends the browser to the login page, and returning stops any action
                // from running in this request.
                Response.Write("<script>window.location='index.aspx'</script>");
                return;
            }
            if (!Common.CheckPower(Request.Cookies["use_id"], "language_manage"))
            {
                Response.Redirect("error.aspx?err=抱歉，您没有权限！");
                return;
            }

            if (Request["action"] != null)
            {
                if (Request["action"] == "state")
                {
                    ModifyState();
                    return;
                }
                else if (Request["action"] == "del")
                {
                    DeleteLanguage();
                    return;
                }
                else if (Request["action"] == "order")
                {
                    OrderLanguage();
                }
            }
        }
    }

    /// <summary>
    /// Target language id from language_id, or "0" when absent; DeleteLanguage converts it to a
    /// 16-bit integer.
    /// </summary>
    public string Id
    {
        get
        {
            if (Request["language_id"] == null)
            {
                return "0";
            }
            else
            {
                return Request["language_id"];
            }
        }
    }

    /// <summary>
    /// 修改语言状态
    /// </summary>
    private void ModifyState()
    {
        // value is parsed as a 16-bit integer and then turned into a bool, so "0" hides the
        // language and any other number such as "1" shows it. A missing value also hides it.
        bool state = Request["value"] != null ? Convert.ToBoolean(Convert.ToInt16(Request["value"])) : false;
        Language languageObj = LanguageManager.GetLanguageById(Id);
        languageObj.State = state;

        bool succ = LanguageManager.ModifyLanguage(languageObj);

        if (succ)
        {
            WebConfig.ModifyConfig();
            Response.Redirect("successful.aspx?success=显示状态更新成功!&backurl=language.aspx?action=list&action=return");
        }
        else
        {
            Response.Redirect("error.aspx?err=显示状态更新失败!");
        }
    }

    /// <summary>
    /// 删除语言信息
    /// </summary>
    private void DeleteLanguage()
    {
        bool succ = LanguageManager.DeleteLanguage(Convert.ToInt16(Id));
        if (succ)
        {
            WebConfig.ModifyConfig();
            Response.Redirect("successful.aspx?success=语言信息删除成功!&backurl=language.aspx?action=list&otherurl=language_edit.aspx?action=add&action=delete&title=语言");
        }
        else
        {
            Response.Redirect("error.aspx?err=语言信息删除失败!");
        }
    }

    /// <summary>
    /// 语言排序
    /// </summary>
    private void OrderLanguage()
    {
        // languageid holds the posted ids joined by commas, e.g. "3,5". For id 3 the order is read
        // from sort_order[3], falling back to 99 when that field is missing.
        string strIds = Request.Form.Get("languageid");
        if (!string.IsNullOrEmpty(strIds))
        {
            string[] ids = strIds.Split(',');
            bool succ = false;
            for (int i = 0; i < ids.Length; i++)
            {
                string orderStr = Request["sort_order[" + ids[i] + "]"] != null ? Request["sort_order[" + ids[i] + "]"] : "99";

                Language languageObj = LanguageManager.GetLanguageById(ids[i]);
                languageObj.OrderNumber = Convert.ToInt16(orderStr);
                succ = LanguageManager.ModifyLanguage(languageObj);
                // The first failed save stops the loop and leads to the error page, while
                // languages saved before it keep their new order.
                if (!succ)
                {
                    break;
                }
            }

            if (succ)
            {
                Response.Redirect("successful.aspx?success=语言信息排序成功!&backurl=language.aspx?action=list&action=return");
            }
            else
            {
                Response.Redirect("error.aspx?err=语言信息排序失败!");
            }
        }
        else
        {
            // An empty or missing id list counts as a failed sort.
            Response.Redirect("error.aspx?err=语言信息排序失败!");
        }
    }
}
