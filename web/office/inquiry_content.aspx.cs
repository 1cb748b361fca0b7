/*
 * Shows one customer inquiry in the back office and can also delete it. On the first request the
 * page checks the login cookie and the inquiry_show permission. It then loads the inquiry, marks
 * it as read, fills the labels and builds one caret-separated row per requested product for the
 * markup to print. When action=del, the same request afterwards checks inquiry_del and deletes the
 * inquiry. Loading runs before the delete branch, so a delete request marks the inquiry read
 * first.
 */
using System;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelneTro;
using Jaldenia_Models;
using System.Collections.Generic;
using System.Xml;

public partial class office_inquiry_content : System.Web.UI.Page
{
    /// <summary>
    /// Stays null when the inquiry is missing or has no product rows. Each entry is
    /// "id^name^type^number", for example 7, "Pump", "A1", 3 gives "7^Pump^A1^3"; when the product
    /// lookup fails the name and type are left out, giving "7^3".
    /// </summary>
    protected ArrayList pro_list;
    /// <summary>
    /// Raw inquiry_id from the request, or "0" when absent, kept for the page markup.
    /// </summary>
    protected string inquiry_id;
    /// <summary>
    /// Product folder name from custom_folder.xml with a trailing slash, or empty when none is
    /// configured.
    /// </summary>
    protected string productfolder;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Everything runs only on the first GET; a postback skips the checks, the loading and the
        // delete.
        if (!IsPostBack)
        {
            //判是否登录
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                // A client-side script redirect is used here; the return stops the rest of the
                // load.
                Response.Write("<script>window.location='index.aspx'</script>");
                return;
            }
            //检测是否有操作权限
            if (!Common.CheckPower(Request.Cookies["use_id"], "inquiry_show"))
            {
                Response.Redirect("error.aspx?err=抱歉，您没有操作权限！");
                return;
            }
            Loading();
            // The delete branch is reached only after Loading has already marked the inquiry read
            // and filled the labels.
            if (Request["action"] != null && Request["action"] == "del")
            {
                //删除另需删除权限
                if (!Common.CheckPower(Request.Cookies["use_id"], "inquiry_del"))
                {
                    Response.Redirect("error.aspx?err=抱歉，您没有删除的权限！");
                    return;
                }
                Delete();
            }
        }
    }

    private void Loading()
    {
        // A missing inquiry_id falls back to "0", which is passed to the lookup as a string.
        String id = Request["inquiry_id"] != null ? Request["inquiry_id"] : "0";
        inquiry_id = id;
        Consult consult = ConsultManager.GetConsultById(id);

        string backpath = ConfigurationManager.AppSettings["backpath"];

        XmlDocument doc = new XmlDocument();
        // The folder map lives in the admin folder named by the backpath app setting, under the
        // site root.
        doc.Load(Server.MapPath("~") + "\\" + backpath + "\\custom_folder.xml");

        string xpath = "/folder/item[@name='?']";
        if (doc != null)
        {
            // The value is read from the second attribute of the item named "product", so
            // attribute order in the XML matters; if no such item exists, SelectSingleNode returns
            // null and this line throws.
            productfolder = doc.SelectSingleNode(xpath.Replace("?", "product")).Attributes[1].Value;
        }

        // For example "goods" becomes "goods/", while an empty value stays empty so links need no
        // extra slash.
        productfolder = productfolder == "" ? "" : (productfolder + "/");

        if (consult != null)
        {
            // Opening the inquiry flags it as handled and saves that before anything is shown.
            consult.State = true;
            ConsultManager.ModifyConsult(consult);
            lblTheme.Text = HttpUtility.HtmlEncode(consult.Theme);
            lblContent.Text = HttpUtility.HtmlEncode(consult.Content);
            lblUpDate.Text = consult.UpdataTime.ToString();
            lblCompany.Text = HttpUtility.HtmlEncode(consult.Company);
            // Sex 1 gives the "Mr." prefix and any other value gives "Mrs"; the prefix is joined
            // to the name without a space.
            lblUserName.Text = (consult.Sex == 1 ? "Mr." : "Mrs") + HttpUtility.HtmlEncode(consult.Name);
            // The address is attribute-encoded inside the mailto href and HTML-encoded in the
            // visible link text.
            lblEmail.Text = "<a href='mailto:" + HttpUtility.HtmlAttributeEncode(consult.Email) + "'>" + HttpUtility.HtmlEncode(consult.Email) + "</a>";
            lblPhone.Text = HttpUtility.HtmlEncode(consult.Phone);
            lblFox.Text = HttpUtility.HtmlEncode(consult.Fox);
            lblAddress.Text = HttpUtility.HtmlEncode(consult.Address);
            lblWeb.Text = HttpUtility.HtmlEncode(consult.WebSite);
            lblIp.Text = HttpUtility.HtmlEncode(consult.IpAddress);
            // The single product on the inquiry is named in the site's default language; the label
            // stays unchanged when no description exists.
            ProductDesc productDesc = ProductDescManager.GetProductDescByLanguageIdAndProductId(LanguageManager.GetDefaultLanguage(), consult.ProductId.ToString());
            if (productDesc != null)
            {
                lblProductName.Text = productDesc.Name;//获取单个产品名称
            }            
            Country country = CountryManager.GetCountryById(consult.CountryId.ToString());
            if (country != null)
            {
                lblCountry.Text= country.Name; //获得国家名称                
            }

            // Product rows are looked up by the inquiry's own Id rather than by the request
            // string.
            IList<ConsultProduct> consultProducts = ConsultProductManager.GetConsultProductByInquiryid(consult.Id.ToString());
            if (consultProducts != null && consultProducts.Count > 0)
            {
                pro_list = new ArrayList();
                string languageId = LanguageManager.GetDefaultLanguage();
                foreach (ConsultProduct consultProduct in consultProducts)
                {
                    //获取每一条产品咨询
                    string row = "";
                    row = row + consultProduct.Id.ToString() + "^";//咨询编号
                    Jaldenia_Models.Product product = ProductManager.GetProductById(consultProduct.ProductId.ToString());
                    if (product != null)
                    {
                        //获取产品名称
                        ProductDesc proDesc = ProductDescManager.GetProductDescByLanguageIdAndProductId(languageId, product.Id.ToString());
                        // The name part is empty when the product has no description in the
                        // default language, which keeps the field count at four.
                        row = row + (proDesc == null ? "" : proDesc.Name) + "^" + product.Type + "^";
                    }
                    row += consultProduct.Number;//产品数量
                    pro_list.Add(row);
                }
            }
        }
    }

    /// <summary>
    /// 删除咨询
    /// </summary>
	private void Delete()
	{
		// The id is read again from the request; a non-numeric value makes Convert.ToInt32 throw a
		// FormatException.
		String id = Request["inquiry_id"] != null ? Request["inquiry_id"] : "0";
		if (ConsultManager.DeleteConsult(Convert.ToInt32(id)))
		{
			Response.Redirect("successful.aspx?success=咨询信息删除成功!&backurl=inquiry.aspx?action=list&action=return");
		}
		else
		{
			Response.Redirect("error.aspx?err=咨询信息删除失败!");
		}
	}
}
