/*
 * Lists, downloads and deletes database backup files kept in the site's backup folder. After the
 * login and database_manage permission checks, Page_Load handles action=download or action=delete
 * from the query string, then rebuilds the listing through GetBackupFiles. The file parameter is
 * cut to its bare file name first, so each download or delete targets a file directly under
 * backup. DownLoad streams the file and ends the response, so the listing is not built after a
 * download.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections;
using Jaldenia_Models;
using PelneTro;
using System.IO;
using System.Data.OleDb;

public partial class office_database_download : System.Web.UI.Page
{
    /// <summary>
    /// Static, so one list is shared by every request to this page; each GetBackupFiles call
    /// replaces it with a new instance.
    /// </summary>
    protected static ArrayList filelist;
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            #region 检查是否登陆
            if (!Common.IsLogin(Request.Cookies["use_id"]))
            {
                Response.Write("<script>window.location='index.aspx'</script>");
                return;
            }
            #endregion

            #region 检查权限
            if (!Common.CheckPower(Request.Cookies["use_id"], "database_manage"))
            {
                Response.Redirect("error.aspx?err=您没有操作权限！");
                return;
            }
            #endregion
            //下载数据
            if (Request.QueryString["action"] == "download")
            {
                // For file=../web.config, Path.GetFileName yields web.config, which then resolves
                // to backup\web.config.
                string file = Request.QueryString["file"] == null ? "" : Path.GetFileName(Request.QueryString["file"]); //只取文件名，备份文件都在 backup 下
                if (file != "")
                {
                    // When the file does not exist, DownLoad writes nothing and the page falls
                    // through to the normal listing.
                    DownLoad(Server.MapPath("~") + "\\backup\\" + file);
                }
            }
            //删除备份文件
            if (Request.QueryString["action"] == "delete")
            {
                string file = Request.QueryString["file"] == null ? "" : Path.GetFileName(Request.QueryString["file"]); //只取文件名，备份文件都在 backup 下
                if (file != "")
                {
                    if (File.Exists(Server.MapPath("~") + "\\backup\\" + file))
                    {
                        File.Delete(Server.MapPath("~") + "\\backup\\" + file);
                        // Response.Redirect ends the response, so the listing below is not built
                        // after a delete.
                        Response.Redirect("successful.aspx?success=备份删除成功!&backurl=database_download.aspx&action=return");
                    }
                    else
                    {
                        Response.Redirect("error.aspx?err=备份文件不存在!");
                    }
                }
            }
            GetBackupFiles();
        }
    }
    /// <summary>
    /// 获取备份文件
    /// </summary>
    private void GetBackupFiles()
    {
        filelist = new ArrayList();

        // With no backup folder, the list stays empty rather than null.
        if (Directory.Exists(Server.MapPath("~") + "\\backup"))
        {

            string[] files = Directory.GetFiles(Server.MapPath("~") + "\\backup");
            if (files != null && files.Length > 0)
            {
                for (int i = 0; i < files.Length; i++)
                {
                    FileInfo file = new FileInfo(files[i]);
                    // IndexOf greater than 0 matches the extension anywhere after the first
                    // character, e.g. db.mdb.old is listed, while a name beginning with .bak is
                    // not.
                    if (file.Name.IndexOf(".mdb") > 0 || file.Name.IndexOf(".bak") > 0)
                    {
                        //如果是备份文件
                        string[] entry = new string[2];
                        // Each entry is a two-element array: the file name, then the creation time
                        // formatted with the server's current culture.
                        entry[0] = file.Name;
                        entry[1] = file.CreationTime.ToString();
                        filelist.Add(entry);
                    }

                }

            }
        }
    }
    /// <summary>
    /// 下载文件
    /// </summary>
    /// <param name="path">文件路径</param>
    private void DownLoad(string path)
    {
        if (File.Exists(path))
        {
            FileInfo info = new FileInfo(path);
            Response.ContentEncoding = System.Text.Encoding.GetEncoding("UTF-8");
            Response.AddHeader("Content-Disposition", "attachment; filename=" + Server.UrlEncode(info.Name)); //对文件名进行URL编码
            // The header value is the file size in bytes.
            Response.AddHeader("Content-length", info.Length.ToString());
            Response.ContentType = "appliction/octet-stream";
            Response.WriteFile(info.FullName);
            // Ends the response so no page markup follows the file bytes.
            Response.End();
        }
    }
}
