/*
 * Lets a logged-in administrator view and change four folder names kept as value attributes of
 * item elements in custom_folder.xml, which sits beside the page. Page_Load first checks the login
 * cookie. When the request carries action=update and the user holds site_manage, it runs
 * UpdateFolder, which saves the posted names, calls WebConfig.ModifyConfig and redirects. On a
 * non-postback load that has not redirected, GetFolder fills the folders table from the same file.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
public partial class office_custom_folder : System.Web.UI.Page
{
    /// <summary>
    /// Maps the keys product, category, columncategoryinf and columncategory to folder names. It
    /// stays null when custom_folder.xml is absent, on postback, or when the login check fails,
    /// because GetFolder then builds nothing.
    /// </summary>
    public System.Collections.Hashtable folders;
   
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Common.IsLogin(Request.Cookies["use_id"]))
        {
            Response.Write("<script>window.location='index.aspx'</script>");
            // Writing the script does not end the response; the return only skips the update and
            // load steps below.
            return;
        }
        //修改
        if (Request["action"] != null && Request["action"] == "update")
        {
            //修改需网站设置权限
            if (!Common.CheckPower(Request.Cookies["use_id"], "site_manage"))
            {
                // Response.Redirect ends the request here, so UpdateFolder never runs without the
                // site_manage permission.
                Response.Redirect("error.aspx?err=抱歉，您没有操作权限！");
                return;
            }
            // Both outcomes of UpdateFolder redirect, so an update request never reaches GetFolder
            // below.
            UpdateFolder();
        }
        if (!IsPostBack)
        {
            GetFolder();
        }
    }

    /// <summary>
    /// 获取文件夹
    /// </summary>
    private void GetFolder()
    {
        if (System.IO.File.Exists(Server.MapPath(".") + "\\custom_folder.xml"))
        {
            folders = new System.Collections.Hashtable();
            folders.Add("product", "");
            folders.Add("category", "");
            folders.Add("columncategoryinf", "");
            folders.Add("columncategory", "");

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // With no resolver, loading fetches no external DTDs or entities named in the file.
            doc.XmlResolver = null;
            doc.Load(Server.MapPath(".") + "\\custom_folder.xml");
            // The ? placeholder is swapped for a key, e.g. product gives
            // /folder/item[@name='product'].
            string xpath_f = "/folder/item[@name='?']";
            //产品文件夹
            System.Xml.XmlNode node = doc.SelectSingleNode(xpath_f.Replace("?", "product"));
            // A missing item yields an empty name. An item that is present but lacks a value
            // attribute throws NullReferenceException, because the indexer then returns null.
            folders["product"] = node == null ? "" : node.Attributes["value"].Value;
            //产品类别文件夹
            node = doc.SelectSingleNode(xpath_f.Replace("?", "category"));
            folders["category"] = node == null ? "" : node.Attributes["value"].Value;
            //新闻文章文件夹
            node = doc.SelectSingleNode(xpath_f.Replace("?", "columncategoryinf"));
            folders["columncategoryinf"] = node == null ? "" : node.Attributes["value"].Value;
            //新闻文章类别文件夹
            node = doc.SelectSingleNode(xpath_f.Replace("?", "columncategory"));
            folders["columncategory"] = node == null ? "" : node.Attributes["value"].Value;
        }
    }

    /// <summary>
    /// 修改
    /// </summary>
    private void UpdateFolder()
    {
        // Absent form fields become empty strings, so saving without a field clears that folder
        // name.
        string product_f = Request.Form.Get("product_folder") == null ? "" : Request.Form.Get("product_folder");
        string category_f = Request.Form.Get("category_folder") == null ? "" : Request.Form.Get("category_folder");
        string indetail_f = Request.Form.Get("columninf_folder") == null ? "" : Request.Form.Get("columninf_folder");
        string column_f = Request.Form.Get("column_folder") == null ? "" : Request.Form.Get("column_folder");

        if (System.IO.File.Exists(Server.MapPath(".") + "\\custom_folder.xml"))
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.XmlResolver = null;
            doc.Load(Server.MapPath(".") + "\\custom_folder.xml");
            string xpath_f = "/folder/item[@name='?']";
            //产品文件夹
            System.Xml.XmlNode node_product = doc.SelectSingleNode(xpath_f.Replace("?", "product"));
            //产品类别文件夹
            System.Xml.XmlNode node_category = doc.SelectSingleNode(xpath_f.Replace("?", "category"));
            //新闻文章文件夹
            System.Xml.XmlNode node_indetail = doc.SelectSingleNode(xpath_f.Replace("?", "columncategoryinf"));
            //新闻文章类别文件夹
            System.Xml.XmlNode node_column = doc.SelectSingleNode(xpath_f.Replace("?", "columncategory"));

            // Unlike GetFolder, this code creates no items: all four must already exist with value
            // attributes, since the nodes are dereferenced directly.
            node_product.Attributes["value"].InnerText = product_f;
            node_category.Attributes["value"].InnerText = category_f;
            node_indetail.Attributes["value"].InnerText = indetail_f;
            node_column.Attributes["value"].InnerText = column_f;

            doc.Save(Server.MapPath(".") + "\\custom_folder.xml");

            //修改Web.Config文件
            WebConfig.ModifyConfig();
            Response.Redirect("successful.aspx?success=自定义生成文件夹修改成功!&backurl=custom_folder.aspx&action=return");
        }
        else
        {
            // Reached only when the settings file is missing; nothing is written in that case.
            Response.Redirect("error.aspx?err=自定义生成文件夹修改失败!");
        }
    }
}
