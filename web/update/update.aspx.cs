/*
 * Runs the site upgrade when the page first loads and writes a success or failure message straight
 * into the response.
 */
using System;


public partial class update_update : System.Web.UI.Page {

    protected void Page_Load(object sender, EventArgs e) {
        // Postbacks skip the upgrade.
        if (!this.IsPostBack) {
            this.Update();
        }
    }

    private void Update() {
        // A true result means success, and the message asks the user to delete the update folder.
        if (PelneTro.UpdateManager.Update()) {
            this.Response.Write("升级成功,请删除网站目录下的update文件夹,以免被恶意破坏!");
        }
        else {
            this.Response.Write("升级失败,请联系客服或者在官方论坛中提出,我们会及时帮您解决!");
        }
    }
}
