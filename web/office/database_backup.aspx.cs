/*
 * Backs up the site database into a backup folder beside the current directory. The dbtype app
 * setting chooses the method. A first (non-postback) load first checks login and the
 * database_manage power. It then sets DbType, the default backup name and, for mssql, the database
 * list, and an action of dobackup runs BackUp. BackUp takes the database name or file from the
 * connStr connection string and limits the posted file name to the backup folder through
 * ResolveBackupPath. It always ends with a redirect to a success or error page.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Configuration;

public class office_database_backup : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
        public string DbType;
        public string database_list ;
        /// <summary>
        /// The default backup name is the current date in yyyy-MM-dd form, ending in .bak for mssql
        /// and .mdb for any other dbtype.
        /// </summary>
        protected string backname;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (!Common.IsLogin(Request.Cookies["use_id"]))
                {
                    Response.Write("<script>window.location='index.aspx'</script>");
                    return;
                }

                if (!Common.CheckPower(Request.Cookies["use_id"], "database_manage"))
                {
                    Response.Redirect("error.aspx?err=抱歉，您没有操作权限！");
                    return;
                }

                // Any dbtype other than the exact, case-sensitive "mssql" takes the file-copy
                // branch in both GetDataBaseList and BackUp.
                DbType = ConfigurationSettings.AppSettings["dbtype"].ToString();
                // Runs on every first load, whether or not a backup is requested.
                GetDataBaseList(DbType);

                if (Request["action"] != null && Request["action"] == "dobackup")
                {
                        BackUp(DbType);
                } 
            }
        }

        public void GetDataBaseList(string dbType)
        {
            if (dbType == "mssql")
            {
                database_list=PelneTro.DataBaseBackUp.Getdatatable();

                backname = DateTime.Now.ToString("yyyy-MM-dd") + ".bak";
            }
            else
            {
                backname = DateTime.Now.ToString("yyyy-MM-dd") + ".mdb";
            }
        }

        public void BackUp(string dbType)
        {
            System.Configuration.ConnectionStringSettings constr = System.Configuration.ConfigurationManager.ConnectionStrings["connStr"];
           
            if (dbType == "mssql")
            {
                // Server.MapPath("..") maps the parent of the current request's folder, so the
                // target folder is a backup folder beside it.
                string path = Server.MapPath("..") + "\\backup\\";
                string fileName = Request.Form.Get("path");

                // Takes the value of the part that contains Initial Catalog: "Data
                // Source=srv;Initial Catalog=shop" gives "shop". If several parts match, the last
                // one wins. Text after a second = is dropped, and spaces around = are kept.
                string[] connectionParts = constr.ConnectionString.Split(';');
                string database_name = "";
                for (int i = 0; i < connectionParts.Length; i++)
                {
                    if (connectionParts[i].IndexOf("Initial Catalog") >= 0)
                    {
                        string[] keyValue = connectionParts[i].Split('=');
                        if (keyValue.Length > 1)
                        {
                            database_name = keyValue[1];
                        }
                    }
                }

                // A null result (no name, or a name that resolves outside the backup folder) stops
                // the backup before anything is written.
                string target = ResolveBackupPath(path, fileName);
                if (target == null)
                {
                    Response.Redirect("error.aspx?err=备份失败!");
                    return;
                }

                if (PelneTro.DataBaseBackUp.Backupdatabase(target, database_name))
                {
                    Response.Redirect("successful.aspx?success=备份成功!&backurl=database_backup.aspx&action=return");
                }
                else
                {
                    Response.Redirect("error.aspx?err=备份失败!");
                }
            }
            else
            {
                string path = Server.MapPath("..") +"\\backup\\";
                string fileName = Request.Form.Get("path");

                // Here the Data Source value is the database file to copy. For example,
                // "Provider=x;Data Source=C:\data\site.mdb" gives "C:\data\site.mdb".
                string[] connectionParts = constr.ConnectionString.Split(';');
                string database_name = "";
                for (int i = 0; i < connectionParts.Length; i++)
                {
                    if (connectionParts[i].IndexOf("Data Source") >= 0)
                    {
                        string[] keyValue = connectionParts[i].Split('=');
                        if (keyValue.Length > 1)
                        {
                            database_name = keyValue[1];
                        }
                    }
                }

                string target = ResolveBackupPath(path, fileName);
                if (target == null)
                {
                    Response.Redirect("error.aspx?err=备份失败!");
                    return;
                }

                // A second backup with the same name replaces the earlier file, as the SQL Server
                // backup does.
                File.Copy(database_name, target, true);

                // For the copy branch, success is judged only by the target existing afterwards. A
                // File.Copy that fails throws and never reaches this check.
                if (File.Exists(target))
                {
                    Response.Redirect("successful.aspx?success=备份成功!&backurl=database_backup.aspx&action=return");
                }
                else
                {
                    Response.Redirect("error.aspx?err=备份失败!");
                }
            }
        }

        /// <summary>
        /// Returns the full path of name inside baseDir, or null when name is null or empty or
        /// resolves outside it. GetFullPath collapses .. segments before the prefix test. With root
        /// C:\site\backup\, "a.bak" gives C:\site\backup\a.bak, while "..\x.bak" resolves to
        /// C:\site\x.bak and is rejected.
        /// </summary>
        private static string ResolveBackupPath(string baseDir, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            string root = Path.GetFullPath(baseDir);
            // The trailing separator stops a sibling folder such as C:\site\backup2 from passing
            // the prefix test.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            // An absolute name makes Path.Combine return it as it is, so the prefix test rejects
            // it unless it already lies under root.
            string full = Path.GetFullPath(Path.Combine(root, name));
            // The length test rejects names that resolve to the folder itself, such as ".", so
            // only paths strictly below root remain. Case is ignored in the comparison.
            if (full.Length <= root.Length || !full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return full;
        }
}
