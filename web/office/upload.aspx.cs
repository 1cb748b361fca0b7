/*
 * Receives one image posted in the Filedata field and saves it with resized copies, watermarking
 * it first when the configuration asks for it. Page_Load checks the login and the product_manage
 * permission on every request, and only on a non-postback loads the site Config and calls AddImg.
 * AddImg reads sizes, watermark position, transparency and watermark image from that Config, using
 * 100 for missing sizes and 50 for missing transparency. It stores the comma-split result of
 * Common.ImageUpload_thumbnail in paths.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PelneTro;
using Jaldenia_Models;
using System.IO; 


public partial class office_upload : System.Web.UI.Page
{
    /// <summary>
    /// Parts of the path string returned by the thumbnail upload, split on commas; it stays null
    /// when no image is processed.
    /// </summary>
    public string[] paths;
    private Config _config;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Common.IsLogin(Request.Cookies["use_id"]))
        {
            Response.Write("<script>window.location='index.aspx'</script>");
            Response.End();
            return;
        }
        if (!Common.CheckPower(Request.Cookies["use_id"], "product_manage"))
        {
            Response.Redirect("error.aspx?err=抱歉，您没有操作权限！");
            return;
        }
        if (!IsPostBack)
        {
            config = ConfigManager.GetConfig();   
            AddImg();
        }
    }

    protected Config config
    {
        get { return _config; }
        set { _config = value; }
    }


    private void AddImg()
    {
        HttpPostedFile file = Request.Files.Get("Filedata");
        string str = "";
        if (config != null)
        {
            str += config.BigimgWidth.ToString() + ",";
            str += config.BigimgHeight.ToString() + ",";
            str += config.SmallImgWidth.ToString() + ",";
            str += config.SmallImgHeight.ToString() + ",";
            str += config.WaterMarkLocation.ToString() + ",";
            str += config.Transparency.ToString() + ",";
            str += config.WaterMarkPic;
        }
        // The config values are packed into one comma-separated string and split back out.
        // settings[0..3] are the big width and height and the small width and height, [4] is the
        // watermark location, [5] the transparency and [6] the watermark image path.
        string[] settings = str.Split(',');
        int[] big_small = new int[4];
        // Without a config, all four sizes default to 100 and the file is thumbnailed directly
        // from its stream with no watermark.
        if (str == "")
        {
            big_small[0] = 100;
            big_small[1] = 100;
            big_small[2] = 100;
            big_small[3] = 100;
            if (file.FileName != "")
            {
                string path = Common.ImageUpload_thumbnail(file.ContentLength, file.InputStream, file.FileName, Server.MapPath("~") + "/", "upload/photo/", big_small[0], big_small[1], big_small[2], big_small[3], false, false);
                paths = path.Split(',');
            }
        }
        else
        {
            big_small[0] = settings[0] == "" ? 100 : Convert.ToInt32(settings[0]);
            big_small[1] = settings[1] == "" ? 100 : Convert.ToInt32(settings[1]);
            big_small[2] = settings[2] == "" ? 100 : Convert.ToInt32(settings[2]);
            big_small[3] = settings[3] == "" ? 100 : Convert.ToInt32(settings[3]);
            float alpha = settings[5] == "" ? (float)50.0 : Convert.ToSingle(settings[5]);
            string waterplace = settings[4];
            string newfile = settings[6];
            if (file.FileName != "")
            {
                // A watermark location of "" or "0" means no watermark is applied.
                if (waterplace != "" && waterplace != "0")
                {
                    string filepath = Common.ImageUpload(file, Server.MapPath("~") + "/", "upload/photo/");
                    // The original is saved first, then a watermarked copy is written to a path
                    // where every "photo" is replaced by "watermark_photo". The thumbnails are
                    // then made from that copy by path, with a null stream. If creating the copy
                    // fails, paths stays null.
                    if (Common.CreateCopyRightImage(Server.MapPath("~") + "/" + filepath, Server.MapPath("~") + "/" + filepath.Replace("photo", "watermark_photo"), Server.MapPath("~") + "/" + newfile, alpha, waterplace, false))
                    {
                        filepath = filepath.Replace("photo", "watermark_photo");
                        filepath = Server.MapPath("~") + "/" + filepath;
                        string path = Common.ImageUpload_thumbnail(file.ContentLength, null, filepath, Server.MapPath("~") + "/", "upload/photo/", big_small[0], big_small[1], big_small[2], big_small[3], false, false);
                        paths = path.Split(',');
                    }
                }
                else
                {
                    string path = Common.ImageUpload_thumbnail(file.ContentLength, file.InputStream, file.FileName, Server.MapPath("~") + "/", "upload/photo/", big_small[0], big_small[1], big_small[2], big_small[3], false, false);
                    paths = path.Split(',');
                }
            }
        }
    }

}
