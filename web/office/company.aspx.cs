/*
 * Saves the single company record and its per-language descriptions from the admin edit form. On
 * the first request, Page_Load loads the enabled languages into listLanguage. It then checks the
 * login cookie and the company_edit permission, and runs Modify only when action=update. Modify
 * first saves the shared company fields. Only if that save succeeds does it walk listLanguage,
 * inserting or updating one description row per language from form fields whose names end in the
 * language id. Logo files are deleted or uploaded per language, and the outcome is reported by
 * redirecting to the success or error page.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Collections.Generic;
using Jaldenia_Models;
using PelneTro;
/// <summary>
///company 的摘要说明
/// </summary>
public partial class office_company:System.Web.UI.Page
{
    /// <summary>
    /// Filled in Page_Load before Modify is called; Modify iterates it, so the language load must
    /// stay ahead of the update call.
    /// </summary>
    public IList<Language> listLanguage;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            listLanguage = LanguageManager.GetLanguageByState("1");
            #region 检查是否登陆
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                // A script-based redirect is written to the output, and the return stops the rest
                // of the handler.
                Response.Write("<script>window.location='index.aspx'</script>");
                return;
            }
            #endregion

            #region 检查权限
            if (!Common.CheckPower(Request.Cookies["use_id"], "company_edit"))
            {
                Response.Redirect("error.aspx?err=您没有操作权限！");
                return;
            }
            #endregion

            #region 接受动作变量
            // Request[...] searches the query string, form, cookies and server variables, so
            // action may arrive by GET or POST.
            if (Request["action"] != null && Request["action"] == "update")
            {
                //公司信息修改
                Modify();
            }
            #endregion
        }
    }
    private void Modify()
    {
        // Always edits the company with id 1, and its Id is reused below as the key for every
        // description row.
        Jaldenia_Models.Company company = CompanyManager.GetCompanyById("1");
        company.Postcode = Request["postcode"] != null ? Request["postcode"] : "";
        company.Googlemapname = Request["googleMapAddress"] != null ? Request["googleMapAddress"] : "";
        company.Googlemapkey = Request["googleMapKey"] != null ? Request["googleMapKey"] : "";
        company.UpdataTime = DateTime.Now;
        bool result = CompanyManager.ModifyCompany(company);
        // Each loop pass overwrites this, so the final redirect reflects the last language saved;
        // with no enabled languages it stays false and the error page is shown.
        bool descResult = false;
        // When the company save fails nothing further happens: no descriptions are saved, no
        // redirect is issued, and the page renders normally.
        if (result)
        {
            Jaldenia_Models.CompanyDesc cdinfo;
            foreach (Language l in listLanguage)
            {
                int languageId = l.Id;
                cdinfo = CompanyDescManager.GetCompanyDescByLanguageIdAndCompanyId(languageId.ToString(), company.Id.ToString());
                // A new row gets its company and language ids here, and its Id stays 0 so the save
                // below inserts it.
                if (cdinfo == null)//安装后添加的语言尚无记录
                {
                    cdinfo = new Jaldenia_Models.CompanyDesc();
                    cdinfo.CompanyId = company.Id;
                    cdinfo.LanguageId = languageId;
                }
                // Field names carry the language id as a suffix, e.g. for language 2 the name is
                // read from companyName_2; a missing field stores an empty string rather than
                // keeping the old value.
                cdinfo.Name = Request["companyName_" + l.Id.ToString()] != null ? Request["companyName_" + l.Id.ToString()] : "";
                cdinfo.Type = Request["businessType_" + l.Id.ToString()] != null ? Request["businessType_" + l.Id.ToString()] : "";
                cdinfo.Products = Request["productService_" + l.Id.ToString()] != null ? Request["productService_" + l.Id.ToString()] : "";
                cdinfo.Address = Request["address_" + l.Id.ToString()] != null ? Request["address_" + l.Id.ToString()] : "";
                cdinfo.Peoples = Request["employeeNumber_" + l.Id.ToString()] != null ? Request["employeeNumber_" + l.Id.ToString()] : "";
                cdinfo.Brand = Request["brands_" + l.Id.ToString()] != null ? Request["brands_" + l.Id.ToString()] : "";
                cdinfo.Certificate = Request["certification_" + l.Id.ToString()] != null ? Request["certification_" + l.Id.ToString()] : "";
                cdinfo.AnnualSales = Request["annualTurnover_" + l.Id.ToString()] != null ? Request["annualTurnover_" + l.Id.ToString()] : "";
                cdinfo.Marketplace = Request["mainMarkets_" + l.Id.ToString()] != null ? Request["mainMarkets_" + l.Id.ToString()] : "";
                cdinfo.ExportScale = Request["exportPercentage_" + l.Id.ToString()] != null ? Request["exportPercentage_" + l.Id.ToString()] : "";
                cdinfo.MillAddress = Request["factoryLocation_" + l.Id.ToString()] != null ? Request["factoryLocation_" + l.Id.ToString()] : "";
                cdinfo.MillSize = Request["factorySize_" + l.Id.ToString()] != null ? Request["factorySize_" + l.Id.ToString()] : "";
                cdinfo.Summary = Request["abstract_" + l.Id.ToString()] != null ? Request["abstract_" + l.Id.ToString()] : "";
                cdinfo.Introduce = Request["companyDesc_" + l.Id.ToString()] != null ? Request["companyDesc_" + l.Id.ToString()] : "";
                cdinfo.WebSite = Request["website_" + l.Id.ToString()] != null ? Request["website_" + l.Id.ToString()] : "";

                // Three per-language inputs drive the logo: the uploaded file image_<id>, the
                // current logo path company_logo_<id>, and the delete flag delimg_<id>.
                HttpPostedFile img = Request.Files.Get("image_" + l.Id.ToString());
                string img_url = Request.Form.Get("company_logo_" + l.Id.ToString());
                string del = Request.Form.Get("delimg_" + l.Id.ToString());
                if (!string.IsNullOrEmpty(del))
                {
                    if (del == "1")
                    {
                        // The stored relative path is resolved against the site root, and the file
                        // is removed only when the resolved path lies inside upload/photo, so a
                        // path such as ../x leaves files untouched.
                        string imgPath = Path.GetFullPath(Server.MapPath("~") + "\\" + img_url);
                        if (img_url != "" && Common.IsInsideFolder(imgPath, Server.MapPath("~/upload/photo/")))
                        {
                            File.Delete(imgPath);
                        }
                        // The logo path is cleared whenever the flag is 1, even if no file was
                        // removed.
                        img_url = "";
                    }
                }
                // The upload check runs after the delete step, so deleting and uploading in the
                // same submit ends with the new image path.
                if (img.FileName != "")
                {
                    img_url = Common.ImageUpload(img, Server.MapPath("~") + "/", "upload/photo/");
                }
                cdinfo.Logo = img_url;
                cdinfo.UpdataTime = DateTime.Now;
                // Id 0 marks a row created above, so it is added; existing rows are modified.
                descResult = cdinfo.Id == 0 ? CompanyDescManager.AddCompanyDesc(cdinfo) : CompanyDescManager.ModifyCompanyDesc(cdinfo);
            }
            if (descResult)
            {
                WebConfig.ModifyConfig();//重载参数
                Response.Redirect("successful.aspx?success=公司信息修改成功!&backurl=company.aspx&action=return");//成功情况
            }
            else
            {
                Response.Redirect("error.aspx?err=公司信息修改失败!");//失败情况
            }
        }
    }
}
