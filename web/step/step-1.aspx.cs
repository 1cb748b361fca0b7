/*
 * Backs the first install page. Check reports whether step.lock, written at the end of
 * installation, exists. GetWriteState probes a directory by creating test.txt in it and returns a
 * status text: writable, not writable or error, or directory missing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

public partial class step_step_1 : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    //检查是否已经安装
    protected bool Check()
    {
        // The lock path is the site root plus /step/step.lock, the same path the second step
        // creates once the admin user exists.
        string lockPath = Server.MapPath("~") + "/step/step.lock";
        return File.Exists(lockPath);
    }
    //检查是否可写
    protected string GetWriteState(string path)
    {
        if (Directory.Exists(path))
        {
            try
            {
                // Writability is tested by really creating a file; any exception from the create
                // is reported as the combined not-writable-or-error text.
                FileStream stream = File.Create(path + "/test.txt");
                stream.Dispose();
                stream.Close();
                if (File.Exists(path + "/test.txt"))
                {
                    return "可写";
                }
                else
                {
                    return "不可写";
                }
            }
            catch (Exception) { return "不可写或其他错误"; }
        }
        else { return "目录不存在"; }
    }
}
