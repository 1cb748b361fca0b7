/*
 * Shows and saves the add/edit form for a column item. A first request with "add" or "edit" only
 * sets the form labels. A request with "insert" or "update" runs Add or Modify, which share GetInf
 * for the item fields and file upload and GetInfDesc for the text of each active language, and
 * then redirect. GetSelect and GetChildOptions build the nested category drop-down as HTML option
 * text. Every path requires a login and the "news_manage" power.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
public class office_column_news_edit : System.Web.UI.Page
{
    /// <summary>
    /// Languages whose state is "1", set in Loading for rendering.
    /// </summary>
    public IList<Jaldenia_Models.Language> listLanguage;
    /// <summary>
    /// Item id from "content_id"; empty when adding.
    /// </summary>
    public string inf_id;
    public string strAction;
    public string strTitle;
    public string strBtn;
    public string column_id;
    /// <summary>
    /// Extensions that generic (non-image) uploads may not be saved with; the comparison is
    /// lower-case.
    /// </summary>
    private static readonly string[] ServerScriptExtensions = new string[] { "php", "asp", "aspx", "asa", "asax", "ascx", "ashx", "asmx", "axd", "cdx", "cer", "config", "cshtml", "vbhtml", "master", "rem", "soap", "svc", "xamlx", "shtml", "shtm", "stm", "htm", "html", "cs", "vb", "dll", "exe", "bat", "cmd", "svg", "svgz", "xml", "xhtml", "xht", "xsl", "xslt", "mht", "mhtml" };
    /// <summary>
    /// Returns true when the extension contains a character not allowed in file names or appears in
    /// the list, ignoring case: "ASPX" gives true and "pdf" gives false.
    /// </summary>
    private static bool IsServerScriptExtension(string extension)
    {
        if (extension.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
        {
            return true;
        }
        return Array.IndexOf(ServerScriptExtensions, extension.ToLowerInvariant()) >= 0;
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Write("<script>window.location='index.aspx'</script>");
                // Response.End stops the request here, so nothing else is written after the
                // redirect script.
                Response.End();
                return;
            }
            if (!Common.CheckPower(Request.Cookies["use_id"], "news_manage"))
            {
                Response.Redirect("error.aspx?err=对不起，您没有操作权限！");
                return;
            }
            if (Request["action"] != null)
            {
                string action = Request["action"];
                // "add" pairs with the "insert" save and "edit" with "update". The save cases
                // redirect, and Response.Redirect(string) ends the response, so Loading below runs
                // only when the form is shown or no case matches.
                switch (action)
                {
                    case "add":
                        strAction = "insert";
                        strTitle = "添加信息";
                        strBtn = "添加";
                        break;
                    case "edit":
                        strAction = "update";
                        strTitle = "编辑信息";
                        strBtn = "编辑";
                        break;
                    case "insert":
                        Add();
                        break;
                    case "update":
                        Modify();
                        break;
                }
            }

            Loading();
        }
    }
    private void Loading()
    {
        listLanguage = PelneTro.LanguageManager.GetLanguageByState("1");
        inf_id = (Request["content_id"] != null) ? Request["content_id"] : "";
        // Column id from "columnid", defaulting to "0", which is the root entry of the drop-down.
        column_id = (Request["columnid"] != null) ? Request["columnid"] : "0";
    }
    public Jaldenia_Models.ColumnCategoryInf GetColumnCategoryInf()
    {
        string content_id = (Request["content_id"] != null) ? Request["content_id"] : "0";
        return PelneTro.ColumnCategoryInfManager.GetColumnCategoryInfByID(content_id);
    }
    public Jaldenia_Models.ColumnCategoryInfDesc GetColumnCategoryInfDesc(string languageId)
    {
        string content_id = (Request["content_id"] != null) ? Request["content_id"] : "";
        return PelneTro.ColumnCategoryInfDescManager.GetColumnCategoryInfDescByLanguageIdAndInfId(languageId, content_id);
    }
    public Jaldenia_Models.ColumnCategory GetColumnCategory()
    {
        string columnid = (Request["columnid"] != null) ? Request["columnid"] : "0";
        // The column id is converted through Int16 before the lookup.
        return PelneTro.ColumnCategoryManager.GetColumnCategoryByID(Convert.ToInt16(columnid));
    }
    /// <summary>
    /// Puts the root option "0" first and selects it when selectedId is "0". The columns then
    /// follow, starting from pid at depth count.
    /// </summary>
    public string GetSelect(string languageId, string selectedId, string pid, int count)
    {
        string html = "";
        if (selectedId == "0")
        {
            html = "<option value='0' selected='selected'>---根栏目---</option>";
        }
        else
        {
            html = "<option value='0'>---根栏目---</option>";
        }
        html += GetChildOptions(languageId, selectedId, pid, count);

        return html;
    }
    /// <summary>
    /// Each column becomes an option prefixed by count-1 pairs of dashes, followed at once by its
    /// own children at count+1. Starting from 1, top-level columns have no dashes, their children
    /// "--" and grandchildren "----". Columns with no description in the language are left out,
    /// along with their subtrees.
    /// </summary>
    public string GetChildOptions(string languageId, string selectedId, string parentId, int count)
    {

        string html = "";
        // The condition keeps only columns whose manage_link equals the item-list URL.
        IList<Jaldenia_Models.ColumnCategory> columns = PelneTro.ColumnCategoryManager.GetColumnCategoryByParentId(parentId, "([manage_link]='cloumn_news.aspx?action=list&id=')");
        if (columns != null && columns.Count > 0)
        {
            foreach (Jaldenia_Models.ColumnCategory column in columns)
            {
                Jaldenia_Models.ColumnCategoryDesc columnDesc = PelneTro.ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(column.Id.ToString(), languageId);
                if (columnDesc != null)
                {
                    // The opening tag and value are written only for a non-empty name.
                    if (columnDesc.Name != "")
                    {
                        html += "<option value='" + columnDesc.ColumnCategoryId.ToString() + "'";
                    }
                    if (columnDesc.ColumnCategoryId.ToString() == selectedId)
                    {
                        html += "' selected='selected'";
                    }
                    html += ">";
                    for (int i = 1; i < count; i++)
                    {
                        html += "--";
                    }
                    html += columnDesc.Name + "</option>";
                    html += GetChildOptions(languageId, selectedId, column.Id.ToString(), count + 1);
                }
            }
        }
        return html;
    }
    /// <summary>
    /// Builds the item from the form, with picture sizes taken from the column type, and inserts
    /// it. It takes the highest stored id as the new item's id and inserts one description per
    /// active language. If the item insert fails, no descriptions are added and the error page
    /// follows.
    /// </summary>
    private void Add()
    {
        Jaldenia_Models.ColumnCategory columnCategory = GetColumnCategory();
        string coltype = (columnCategory != null) ? columnCategory.Type.ToString() : "0";
        string languageId = PelneTro.LanguageManager.GetDefaultLanguage();
        Jaldenia_Models.ColumnCategoryInf columnCategoryInf = new Jaldenia_Models.ColumnCategoryInf();
        GetInf(coltype,languageId, columnCategoryInf);
        columnCategoryInf.UpdateFlag = true;
        bool success = PelneTro.ColumnCategoryInfManager.AddColumnCategoryInf(columnCategoryInf);
        bool descSuccess = false;
        string inf_id = PelneTro.ColumnCategoryInfManager.GetMaxId();
        IList<Jaldenia_Models.Language> listLanguage = PelneTro.LanguageManager.GetLanguageByState("1");
        if (success)
        {
            foreach (Jaldenia_Models.Language language in listLanguage)
            {
                Jaldenia_Models.ColumnCategoryInfDesc columnCategoryInfDesc = new Jaldenia_Models.ColumnCategoryInfDesc();
                GetInfDesc(inf_id, language, columnCategoryInfDesc);
                // descSuccess is overwritten on each pass, so the redirect follows the last
                // language's result, and it stays false when there are no active languages.
                descSuccess = PelneTro.ColumnCategoryInfDescManager.AddColumnCategoryInfDesc(columnCategoryInfDesc);
            }
        }
        string columnid = (Request["columnid"] != null) ? Request["columnid"] : "0";
        if (descSuccess)
        {
            Response.Redirect("successful.aspx?success=添加信息成功!&backurl=cloumn_news.aspx?id=" + columnid + "&otherurl=column_news_edit.aspx?action=add|columnid=" + columnid + "&action=add&title=栏目信息");
            return;
        }
        else
        {
            Response.Redirect("error.aspx?err=添加信息失败!");
            return;
        }
    }
    /// <summary>
    /// Form fields are named by language id; for language 2, the title comes from "contentName_2".
    /// Missing fields become "".
    /// </summary>
    private void GetInfDesc(string infId,Jaldenia_Models.Language language, Jaldenia_Models.ColumnCategoryInfDesc columnCategoryInfDesc)
    {
        columnCategoryInfDesc.ColumnCategoryInfId = Convert.ToInt16(infId);
        columnCategoryInfDesc.Title = (Request["contentName_" + language.Id.ToString()] != null) ? Request["contentName_" + language.Id.ToString()] : "";
        columnCategoryInfDesc.Summary = (Request["abstract_" + language.Id.ToString()] != null) ? Request["abstract_" + language.Id.ToString()] : "";
        columnCategoryInfDesc.Description = (Request["contentDesc_" + language.Id.ToString()] != null) ? Request["contentDesc_" + language.Id.ToString()] : "";
        columnCategoryInfDesc.TitleMark = (Request["metaTitle_" + language.Id.ToString()] != null) ? Request["metaTitle_" + language.Id.ToString()] : "";
        columnCategoryInfDesc.KeywordsMark = (Request["metaKeywords_" + language.Id.ToString()] != null) ? Request["metaKeywords_" + language.Id.ToString()] : "";
        columnCategoryInfDesc.DescriptionMark = (Request["metaDescription_" + language.Id.ToString()] != null) ? Request["metaDescription_" + language.Id.ToString()] : "";
        columnCategoryInfDesc.LanguageId = language.Id;
        columnCategoryInfDesc.UpdataTime = DateTime.Now;
    }
    private void GetInf(string coltype, string languageId, Jaldenia_Models.ColumnCategoryInf columnCategoryInf)
    {
        // The flags arrive as numbers: "1" becomes true through Int16 and Boolean conversion, and
        // "0" or a missing field gives false.
        columnCategoryInf.IsColor = (Request["is_color"] != null) ? Convert.ToBoolean(Convert.ToInt16(Request["is_color"])) : false;
        columnCategoryInf.Color = (Request["color"] != null) ? Request["color"] : "";
        columnCategoryInf.IsUnderLine = (Request["is_underline"] != null) ? Convert.ToBoolean(Convert.ToInt16(Request["is_underline"])) : false;
        columnCategoryInf.IsItclic = (Request["is_italic"] != null) ? Convert.ToBoolean(Convert.ToInt16(Request["is_italic"])) : false;
        columnCategoryInf.IsBold = (Request["is_bold"] != null) ? Convert.ToBoolean(Convert.ToInt16(Request["is_bold"])) : false;
        // The category comes from the default language's "category_<id>" field, and 0 is used when
        // it is absent.
        columnCategoryInf.ColumnCategoryId = (Request["category_" + languageId] == null) ? 0 : Convert.ToInt16(Request["category_" + languageId]);
        HttpPostedFile file = Request.Files.Get("file");
        string filepath = "";
        string[] uploadedPaths = null;
        if (file.FileName != "")
        {
            // Matching is by substring at any position after the first character, so "a.png"
            // counts as an image but ".png" alone does not.
            if (file.FileName.ToLower().IndexOf(".jpg") > 0 || file.FileName.ToLower().IndexOf(".jpeg") > 0 || file.FileName.ToLower().IndexOf(".bmp") > 0 || file.FileName.ToLower().IndexOf(".gif") > 0 || file.FileName.ToLower().IndexOf(".png") > 0)
            {
                // Column type "0" uses the news picture size from Config, and any other type uses
                // the column picture size.
                string moduleType = coltype == "0" ? "news" : "column";
                string[] options = new string[2];
                Jaldenia_Models.Config config = PelneTro.ConfigManager.GetConfig();
                if (moduleType == "news")
                {
                    options[0] = config.NewsPicWidth.ToString();
                    options[1] = config.NewsPicHeight.ToString();
                }
                else if (moduleType == "column")
                {
                    options[0] = config.ColumnPicWidth.ToString();
                    options[1] = config.ColumnPicHeight.ToString();
                }
                if (options != null && options.Length > 0)
                {
                    int width = options[0] == "" ? 0 : Convert.ToInt32(options[0]);
                    int height = options[1] == "" ? 0 : Convert.ToInt32(options[1]);
                    // The upload helper returns a comma-separated list. Its first entry becomes
                    // Picture, and below, the second and third become SmallPic and BigPic.
                    string path = Common.ImageUpload_thumbnail(file.ContentLength, file.InputStream, file.FileName, Server.MapPath("~") + "/", "upload/photo/", 650, 650, width, height, true, false);
                    uploadedPaths = path.Split(new char[] { ',' });
                    if (uploadedPaths != null && uploadedPaths.Length > 0)
                    {
                        filepath = uploadedPaths[0];
                    }
                }
            }
            else if (coltype != "3")
                {
                    string[] nameParts = file.FileName.Split(new char[] { '.' });
                    // The extension is the text after the last dot, so "report.final.pdf" gives
                    // "pdf"; a name with no dot gives the whole name.
                    string extension = nameParts[nameParts.Length - 1].Trim();
                    if (file.FileName.ToLower().IndexOf(".php") > 0 || file.FileName.ToLower().IndexOf(".asp") > 0 || file.FileName.ToLower().IndexOf(".aspx") > 0 || file.FileName.ToLower().IndexOf(".html") > 0 || file.FileName.ToLower().IndexOf(".htm") > 0 || IsServerScriptExtension(extension))
                    {
                        filepath = "";
                    }
                    else
                    {
                        // The stored name is the current time to the millisecond plus the
                        // extension, so the client's file name is not kept.
                        string savedPath = "upload/file/" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + "." + extension;
                        file.SaveAs(Server.MapPath("~") + "/" + savedPath);
                        filepath = savedPath;
                    }

                }
        }
        // Picture fields change only when a file was saved, when the item is new (Id 0) or when
        // "delimg" is "1"; otherwise an edit keeps the stored ones. A saved non-image file sets
        // Picture and clears SmallPic and BigPic.
        if (filepath != "" || columnCategoryInf.Id == 0 || Request.Form.Get("delimg") == "1")//编辑时未上传新文件则保留原图
        {
        columnCategoryInf.Picture = filepath;
        if (uploadedPaths != null && uploadedPaths.Length > 0)
        {
            columnCategoryInf.SmallPic = uploadedPaths[1];
            columnCategoryInf.BigPic = uploadedPaths[2];
        }
        else
        {
            columnCategoryInf.SmallPic = "";
            columnCategoryInf.BigPic = "";
        }
        }
        columnCategoryInf.UpdataTime = DateTime.Now;
    }
    /// <summary>
    /// Loads the stored item by "inf_id", optionally deletes its old image files, reapplies the
    /// form through GetInf and updates it. It then updates the existing description for each active
    /// language, and the last result decides the redirect.
    /// </summary>
    private void Modify()
    {
        Jaldenia_Models.ColumnCategory columnCategory = GetColumnCategory();
        string coltype = columnCategory.Type.ToString();
        string languageId = PelneTro.LanguageManager.GetDefaultLanguage();
        string infId = (Request["inf_id"] != null) ? Request["inf_id"] : "0";
        Jaldenia_Models.ColumnCategoryInf columnCategoryInf = PelneTro.ColumnCategoryInfManager.GetColumnCategoryInfByID(infId);
        string delimg = Request.Form.Get("delimg");
        // The files are deleted before GetInf runs; because "delimg" is "1", GetInf then
        // overwrites the picture fields, clearing them unless a new file was saved.
        if (!string.IsNullOrEmpty(delimg) && delimg == "1")
        {
            string[] delPic = new string[2];
            delPic[0] = columnCategoryInf.SmallPic;
            delPic[1] = columnCategoryInf.BigPic;
            if(delPic != null)
            {
                for (int i = 0; i < delPic.Length; i++)
                {
                    // Each path is taken relative to the site root, and empty or missing files are
                    // skipped.
                    if (delPic[i] != "" && System.IO.File.Exists(Server.MapPath("~") + "\\" + delPic[i]))
                    {
                        System.IO.File.Delete(Server.MapPath("~") + "\\" + delPic[i]);
                    }
                }
            }
        }
        GetInf(coltype, languageId, columnCategoryInf);
        columnCategoryInf.UpdateFlag = true;
        bool infModified = PelneTro.ColumnCategoryInfManager.ModifyColumnCategoryInf(columnCategoryInf);
        bool descModified = false;
        IList<Jaldenia_Models.Language> listLanguage = PelneTro.LanguageManager.GetLanguageByState("1");
        if (infModified)
        {
            foreach (Jaldenia_Models.Language language in listLanguage)
            {
                Jaldenia_Models.ColumnCategoryInfDesc columnCategoryInfDesc = PelneTro.ColumnCategoryInfDescManager.GetColumnCategoryInfDescByLanguageIdAndInfId(language.Id.ToString(), columnCategoryInf.Id.ToString());
                // The fetched description is reused, so fields not set by GetInfDesc keep their
                // stored values.
                GetInfDesc(columnCategoryInf.Id.ToString(), language, columnCategoryInfDesc);
                descModified = PelneTro.ColumnCategoryInfDescManager.ModifyColumnCategoryInfDesc(columnCategoryInfDesc);
            }
        }
        string columnid = (Request["columnid"] != null) ? Request["columnid"] : "0";
        if (descModified)
        {
            Response.Redirect("successful.aspx?success=编辑信息成功!&backurl=cloumn_news.aspx?id=" + columnid + "&otherurl=column_news_edit.aspx?action=add|columnid=" + columnid + "&action=add&title=栏目信息");
            return;
        }
        else
        {
            Response.Redirect("error.aspx?err=编辑信息失败！");
            return;
        }
    }
}
