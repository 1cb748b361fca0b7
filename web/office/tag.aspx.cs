/*
 * Lists tags for admins. On a first (non-postback) load it can also delete one tag or reorder tags
 * when the action parameter asks for it. Login and the tag_manage power are checked once, and that
 * check covers both actions. Delete and Order end with Response.Redirect, which ends the response,
 * so Loading binds the repeater only when no action finished. Delete calls WebConfig.ModifyConfig
 * only after a successful delete, while Order calls it after its whole update loop.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

    public class office_tag : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        protected Repeater rptTag;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (!Common.IsLogin(Request.Cookies["use_id"]))
                {
                    Response.Write("<script>window.location='index.aspx'</script>");
                    return;
                }

                if (!Common.CheckPower(Request.Cookies["use_id"], "tag_manage"))
                {
                    Response.Redirect("error.aspx?err=对不起，您没有操作权限！");
                    return;
                }

                // Any action other than del or order falls through to the listing.
                if (Request["action"] != null)
                {
                    if (Request["action"] == "del")
                    {
                        Delete();
                    }
                    else if (Request["action"] == "order")
                    {
                        Order();
                    }
                }
                Loading();
            }
        }

        private void Loading()
        {
            System.Collections.Generic.IList<Jaldenia_Models.TagList> taglist = PelneTro.TagListManager.GetAllTagList();
            // Cleared for the same reason as on the contact page: a Repeater rejects having both
            // DataSource and DataSourceID set.
            rptTag.DataSourceID = null;
            rptTag.DataSource = taglist;
            rptTag.DataBind();
        }

        public string GetLanguageName(object languageId)
        {
            Jaldenia_Models.Language language = PelneTro.LanguageManager.GetLanguageById(languageId.ToString());
            if (language != null)
            {
                return language.LanguageName;
            }
            else
            {
                return "";
            }
        }

        public void Delete()
        {
            // The id string goes to DeleteTagList without conversion, and a missing tag_id becomes
            // "0".
            string tagid = (Request["tag_id"] != null ? Request["tag_id"] : "0");
            if (PelneTro.TagListManager.DeleteTagList(tagid))
            {
                WebConfig.ModifyConfig();
                Response.Redirect("successful.aspx?success=标签信息删除成功!&backurl=tag.aspx?action=list&otherurl=tag_edit.aspx?action=add&action=delete&title=标签");
            }
            else
            {
                Response.Redirect("error.aspx?err=标签信息删除失败!");
            }
        }

        private void Order()
        {
            // tagids is a comma-separated list of ids. Each id's new order is read from
            // sort_order[id], and a missing field converts to 0.
            string ids = Request.Form.Get("tagids");

            if (!string.IsNullOrEmpty(ids))
            {
                string[] id = ids.Split(',');

                for (int i = 0; i < id.Length; i++)
                {
                    string sortOrder = Request.Form.Get("sort_order[" + id[i] + "]");
                    Jaldenia_Models.TagList taglist = PelneTro.TagListManager.GetTagListById(id[i]);
                    taglist.OrderNumber = Convert.ToInt16(sortOrder);
                    PelneTro.TagListManager.ModifyTagList(taglist);
                }
                 // Called once, after every tag is updated and before the redirect ends the
                 // response.
                 WebConfig.ModifyConfig();
                Response.Redirect("successful.aspx?success=排序成功!&backurl=tag.aspx?action=list&action=return");
            }
            else
            {
                Response.Redirect("error.aspx?err=排序失败!");
            }
        }
    }
