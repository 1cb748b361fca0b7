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
    protected ArrayList pro_list;
    protected string inquuiry_id;
    protected string productfoder;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //判是否登录
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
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
        String id = Request["inquiry_id"] != null ? Request["inquiry_id"] : "0";
        inquuiry_id = id;
        Consult cuo = ConsultManager.GetConsultById(id);

        string backpath = ConfigurationManager.AppSettings["backpath"];

        XmlDocument xdocf = new XmlDocument();
        xdocf.Load(Server.MapPath("~") + "\\" + backpath + "\\custom_folder.xml");

        string xp = "/folder/item[@name='?']";
        if (xdocf != null)
        {
            productfoder = xdocf.SelectSingleNode(xp.Replace("?", "product")).Attributes[1].Value;
        }

        productfoder = productfoder == "" ? "" : (productfoder + "/");

        if (cuo != null)
        {
            cuo.State = true;
            ConsultManager.ModifyConsult(cuo);
            lblTheme.Text = HttpUtility.HtmlEncode(cuo.Theme);
            lblContent.Text = HttpUtility.HtmlEncode(cuo.Content);
            lblUpDate.Text = cuo.UpdataTime.ToString();
            lblCompany.Text = HttpUtility.HtmlEncode(cuo.Company);
            lblUserName.Text = (cuo.Sex == 1 ? "Mr." : "Mrs") + HttpUtility.HtmlEncode(cuo.Name);
            lblEmail.Text = "<a href='mailto:" + HttpUtility.HtmlAttributeEncode(cuo.Email) + "'>" + HttpUtility.HtmlEncode(cuo.Email) + "</a>";
            lblPhone.Text = HttpUtility.HtmlEncode(cuo.Phone);
            lblFox.Text = HttpUtility.HtmlEncode(cuo.Fox);
            lblAddress.Text = HttpUtility.HtmlEncode(cuo.Address);
            lblWeb.Text = HttpUtility.HtmlEncode(cuo.WebSite);
            lblIp.Text = HttpUtility.HtmlEncode(cuo.IpAddress);
            ProductDesc pd = ProductDescManager.GetProductByLanguageIdAndProductId(LanguageManager.GetDefaultLanguage(), cuo.ProductId.ToString());
            if (pd != null)
            {
                lblProductName.Text = pd.Name;//获取单个产品名称
            }            
            Country coun = CountryManager.GetCountryById(cuo.CountryId.ToString());
            if (coun != null)
            {
                lblCountry.Text= coun.Name; //获得国家名称                
            }

            IList<ConsultProduct> conpro_list = ConsultProductManager.GetConsultProductByInquiryid(cuo.Id.ToString());
            if (conpro_list != null && conpro_list.Count > 0)
            {
                pro_list = new ArrayList();
                string language = LanguageManager.GetDefaultLanguage();
                foreach (ConsultProduct cp in conpro_list)
                {
                    //获取每一条产品咨询
                    string str = "";
                    str = str + cp.Id.ToString() + "^";//咨询编号
                    Jaldenia_Models.Product pro = ProductManager.GetProductById(cp.ProductId.ToString());
                    if (pro != null)
                    {
                        //获取产品名称
                        ProductDesc proDesc = ProductDescManager.GetProductByLanguageIdAndProductId(language, pro.Id.ToString());
                        str = str + (proDesc == null ? "" : proDesc.Name) + "^" + pro.Type + "^";
                    }
                    str += cp.Number;//产品数量
                    pro_list.Add(str);
                }
            }
        }
    }

    /// <summary>
    /// 删除咨询
    /// </summary>
	private void Delete()
	{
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
