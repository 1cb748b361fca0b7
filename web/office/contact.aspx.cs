/*
 * Shows an admin list of contacts. On a first (non-postback) load it can first run one of two
 * actions, chosen by the action parameter. Every path first requires Common.IsLogin on the use_id
 * cookie. After that, "order" needs the contact_manage power and "del" needs the contact_del
 * power. Order and Delete end with Response.Redirect, which ends the response, so BindLinkMan runs
 * only when no action finished. GetLanguageName turns a language id into its display name and
 * gives an empty string when the id is unknown.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

    public class office_contact : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        protected Repeater rptLinkMan;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (!Common.IsLogin(Request.Cookies["use_id"]))
                {
                    // The redirect happens in the browser. Returning here only leaves Page_Load,
                    // so the page still renders, with the repeater left unbound.
                    Response.Write("<script>window.location='index.aspx'</script>");
                    return;
                }

                if (Request["action"] != null)
                {
                    if (Request["action"] == "order")
                    {
                        if (!Common.CheckPower(Request.Cookies["use_id"], "contact_manage"))
                        {
                            Response.Redirect("error.aspx?err=您没有操作权限！");
                            return;
                        }

                        Order();
                    }

                    if (Request["action"] == "del")
                    {
                        if (!Common.CheckPower(Request.Cookies["use_id"], "contact_del"))
                        {
                            Response.Redirect("error.aspx?err=对不起，您没有操作权限！");
                            return;
                        }

                        Delete();
                    }
                }

                // Reached only when no action redirected, because Response.Redirect ends the
                // request.
                BindLinkMan();
            }
        }

        private void BindLinkMan()
        {
            System.Collections.Generic.IList<Jaldenia_Models.LinkMan> linkman = PelneTro.LinkManManager.GetAllLinkMan();
            // DataSourceID is cleared before DataSource is set because a Repeater with both set
            // throws when it binds.
            rptLinkMan.DataSourceID = null;
            rptLinkMan.DataSource = linkman;
            rptLinkMan.DataBind();
        }

        public string GetLanguageName(object languageId)
        {
            Jaldenia_Models.Language language = PelneTro.LanguageManager.GetLanguageById(languageId.ToString());
            if (language == null)
            {
                return "";
            }
            else
            {
                return language.LanguageName.ToString();
            }
        }

        private void Order()
        {
            // contact_id holds a comma-separated list of ids, and each id names its own
            // sort_order[id] field. For example, contact_id "3,7" reads sort_order[3] and
            // sort_order[7].
            string contactIds = Request.Form.Get("contact_id");

            if (!string.IsNullOrEmpty(contactIds))
            {
                string[] ids = contactIds.Split(',');

                for (int i = 0; i < ids.Length; i++)
                {
                    string sortOrder = Request.Form.Get("sort_order[" + ids[i] + "]");
                    Jaldenia_Models.LinkMan linkMan = PelneTro.LinkManManager.GetLinkManById(ids[i]);
                    // Convert.ToInt16 of a missing field (null) gives 0, so an id without its
                    // sort_order field gets order number 0.
                    linkMan.OrderNumber = Convert.ToInt16(sortOrder);
                    PelneTro.LinkManManager.ModifyLinkMan(linkMan);
                }

                // The & after backurl ends that value, so successful.aspx receives
                // backurl=contact.aspx?action=list and a separate action=return.
                Response.Redirect("successful.aspx?success=排序成功!&backurl=contact.aspx?action=list&action=return");
            }
            else
            {
                Response.Redirect("error.aspx?err=排序失败!");
            }
        }

        private void Delete()
        {
            // A missing contact_id defaults to "0". It must fit Int16.
            string contactId = Request["contact_id"] != null ? Request["contact_id"] : "0";

            // The id is converted to Int16 before the call. The tag page instead passes its id
            // string through unchanged.
            if (PelneTro.LinkManManager.DeleteLinkMan(Convert.ToInt16(contactId)))
            {
                // Runs only after a successful delete. The reorder path on this page never calls
                // it.
                WebConfig.ModifyConfig();
                Response.Redirect("successful.aspx?success=联系人删除成功!&backurl=contact.aspx?action=list&otherurl=contact_edit.aspx?action=add&action=delete&title=联系人");
            }
            else
            {
                Response.Redirect("error.aspx?err=联系人删除失败!");
            }
        }
    }
