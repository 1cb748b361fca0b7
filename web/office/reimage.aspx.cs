/*
 * Rebuilds thumbnails for product, news or column images while streaming a progress bar to the
 * browser. Page_Load writes passbar.htm and flushes it, then runs the routine chosen by action. On
 * a start request each routine loads its full record list. It then regenerates at most
 * refurbish_num images per request, deleting the old files, creating new ones, saving the record
 * and writing script lines that update the status text and the bar. After each batch it writes a
 * script that reloads the page with flag=continue, the count done and the progress, and the next
 * request resumes from there. The lists and counters live in static fields, so they carry over
 * between these requests and are shared by every user of the page; news and column runs both use
 * columninfList.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Text;
using PelneTro;
using Jaldenia_Models;

public class office_reimage : System.Web.UI.Page
{

    /// <summary>
    /// Number of images processed per request before the page reloads itself; 200 images take five
    /// requests of 48, 48, 48, 48 and 8.
    /// </summary>
    protected static int refurbish_num = 48;
    /// <summary>
    /// image_num counts rows already done in earlier requests, and progress_now is the percentage
    /// passed on in the reload URL. Both are reset to 0 when a run ends.
    /// </summary>
    protected static int image_num;
    protected static double progress_now;
    protected static IList<ProductImage> productList;
    protected static IList<ColumnCategoryInf> columninfList;
    
 
    /// <summary>
    /// temp_num is the percent one image adds (100 / count, e.g. 0.5 for 200 images), and
    /// temp_pagecount is the running bar value. Being static, both keep their values across
    /// continuation requests.
    /// </summary>
    protected static double temp_num;
    protected static double temp_pagecount;

   


    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Buffering plus Flush sends the progress bar page before any image work starts, so
            // the later script lines have a bar to update. The template is read with the system
            // default encoding.
            Response.Buffer = true;
            //打开进度条
            string FileName = Server.MapPath("passbar.htm");
            System.IO.StreamReader passBarReader = new System.IO.StreamReader(FileName, System.Text.Encoding.Default);
            string PassBar = passBarReader.ReadToEnd();
            Response.Write(PassBar);
            passBarReader.Close();
            Response.Flush(); //清空缓冲区并向客户端发送输出内容，然后继续响应 

            //如果是新的请求，产品图片计算(生成缩略图),重新生成新闻图片(生成缩略图)
            if (Request.QueryString["action"] == "product_reimage")
            {
                // The three action checks are separate ifs, and a request runs whichever routine
                // matches its action value.
                ReCreateProductImage();
            }
            if (Request.QueryString["action"] == "news_reimage")
            {
                ReCreateNewsImage();
            }
            if (Request.QueryString["action"] == "column_reimage")
            {
                ReCreateColumnImage();
            }
        }
    }

    /// <summary>
    /// 重新生成产品缩略图
    /// </summary>
    private void ReCreateProductImage()
    {
        string message = "";
        string passbar = "<script>setPgb('pgbMain','{0}');</script>";

        //如果不是from的延续，从头开始获取图片数据信息
        if (Request.QueryString["flag"] != "continue")
        {
            message = "获取图片数据,请稍候...";
            Response.Write("<script>document.getElementById(\"create_inf\").innerHTML=\"" + message + "\";</script>");
            Response.Flush();
            //获取产品图片信息
            productList = ProductImageManager.GetAllProductImage();

            // An empty list divides by 1 and gives 100, so there is no division by zero. The bar
            // starts one step in, e.g. at 0.5 for 200 images.
            temp_num = 100d / (productList.Count == 0 ? 1 : productList.Count);
            temp_pagecount = temp_num;

            message = "数据获取完毕,开始生成缩略图...";
            Response.Write("<script>document.getElementById(\"create_inf\").innerHTML=\"" + message + "\";</script>");
            Response.Flush();
        }
        else
        {
            //如果 是from的延续 从url中读取图片序列号，进度值，进度条指针 
            string image_num_str = string.IsNullOrEmpty(Request.QueryString["imagenum"]) ? "0" : Request.QueryString["imagenum"];
            // A continuation request does not reload the list. It relies on productList still held
            // in the static field and takes only the resume position and progress from the query
            // string, defaulting to 0.
            image_num = Convert.ToInt32(image_num_str);

            string progress_now_str = string.IsNullOrEmpty(Request.QueryString["progress"]) ? "0.00" : Request.QueryString["progress"];
            // Progress defaults to "0.00", and the bar is shown at that value, rounded, before any
            // new image is processed.
            progress_now = Convert.ToDouble(progress_now_str);

            //进度条指针
            Response.Write(string.Format(passbar, Convert.ToInt32(progress_now)));
        }

        //进度处理
        int rownumber = 0;//当前循环数据行下标
        int tempnum = 0;//刷新页面计数

        if (productList != null)
        {
            // rownumber is 1-based, so with image_num 48 the first 48 rows are skipped and work
            // resumes at index 48.
            for (int i = 0; i < productList.Count; i++)
            {
                //从当前计数算过一次新开始之前的循环都是白循环啊,还是自动跳过吧!
                if (++rownumber <= image_num) { continue; }

                //删除原有图片
                if (productList[i].SmallImage != "" && productList[i].BigImage != "")
                {
                    // Old files are deleted only when both the small and big names are set. Paths
                    // are built by joining the site root and the stored relative name with a
                    // backslash.
                    if (System.IO.File.Exists(Server.MapPath("~") + "\\" + productList[i].SmallImage))
                    {
                        System.IO.File.Delete(Server.MapPath("~") + "\\" + productList[i].SmallImage);
                    }
                    if (System.IO.File.Exists(Server.MapPath("~") + "\\" + productList[i].BigImage))
                    {
                        System.IO.File.Delete(Server.MapPath("~") + "\\" + productList[i].BigImage);
                    }
                }

                //获取系统配置信息
                string data = "";
                Config config = ConfigManager.GetConfig();
                if (config != null)
                {
                    data = data + config.BigimgWidth.ToString() + ",";
                    data = data + config.BigimgHeight.ToString() + ",";
                    data = data + config.SmallImgWidth.ToString() + ",";
                    data = data + config.SmallImgHeight.ToString() + ",";
                    data = data + config.WaterMarkLocation.ToString() + ",";
                    data = data + config.Transparency.ToString() + ",";
                    data = data + config.WaterMarkPic;
                }

                /*
                 * 调整图片大小,产品图片只生成小图和大图 
                 */
                string[] s = data.Split(',');
                // The config values are joined into one comma-separated string and split again;
                // the first four give big width, big height, small width and small height. An
                // empty field becomes 100. When there is no config the string is empty, so all
                // four sizes stay 0.
                int[] size = new int[4];//1.大图宽 ;2.大图高 ;3.小图宽; 4.小图高
                if (data != "")
                {
                    size[0] = (s[0] == "" ? 100 : Convert.ToInt32(s[0]));//大图宽
                    size[1] = (s[1] == "" ? 100 : Convert.ToInt32(s[1]));//大图长
                    size[2] = (s[2] == "" ? 100 : Convert.ToInt32(s[2]));//小图宽
                    size[3] = (s[3] == "" ? 100 : Convert.ToInt32(s[3]));//小图长
                }

                string message_temp = Common.ImageUpload_thumbnail(99, null, Server.MapPath("~") + "\\" + productList[i].OriginalImage, Server.MapPath("~") + "/", "upload/photo/", size[0], size[1], size[2], size[3], false, true);
                // The thumbnail helper returns comma-separated paths, and elements 1 and 2 are
                // stored as the small and big image paths.
                string[] paths = message_temp.Split(',');

                productList[i].SmallImage = paths[1];
                productList[i].BigImage = paths[2];
                productList[i].UpdataTime = System.DateTime.Now;
                // A saved record gets a status line naming its OriginalImage and a bar update; the
                // current time is set as its update time before saving.
                if (ProductImageManager.ModifyProductImage(productList[i]))
                {
                    message = "生成缩略图:" + productList[i].OriginalImage;

                    message = "<script>document.getElementById(\"create_inf\").innerHTML=\"" + message + "\";</script>";
                    // Convert.ToInt32 rounds the bar value to the nearest integer, with halves
                    // going to the even number, so 48.5 shows as 48.
                    message += string.Format(passbar, Convert.ToInt32(temp_pagecount));
                    Response.Write(message);
                    Response.Flush();
                }
                // Progress and the batch count advance whether or not the save succeeded, so a
                // failed save still counts toward the 48.
                temp_pagecount += temp_num;

                progress_now = temp_pagecount;
                tempnum++;
                // After the 48th image in this request, the position is saved and the reload
                // script is written. At 0.5 per image, after 96 rows image_num is 96 and progress
                // is 48.5.
                if (tempnum == refurbish_num)
                {
                    image_num = rownumber;
                    RefurbishPage("product_reimage");
                    return;
                }
            }

            // Reaching the end of the list resets the resume state, so the next start begins at
            // zero, and sets the bar to 100.
            image_num = 0;
            progress_now = 0;
            message = "重新生成缩略图成功!";

            message = "<script>document.getElementById(\"create_inf\").innerHTML=\"" + message + "\";</script>";
            message += string.Format(passbar, 100);
            Response.Write(message);
            Response.Flush();

            return;
        }

        // Reached only when productList is null, for example on a continuation request in a
        // process that never ran a start request.
        image_num = 0;
        progress_now = 0;
        message = "重新生成缩略图失败!";

        message = "<script>document.getElementById(\"create_inf\").innerHTML=\"" + message + "\";</script>";
        Response.Write(message);
        Response.Flush();
    }


    /// <summary>
    /// 重新生成新闻缩略图
    /// </summary>
    private void ReCreateNewsImage()
    {
        string message = "";
        string passbar = "<script>setPgb('pgbMain','{0}');</script>";

        //如果不是from的延续，从头开始获取图片数据信息
        if (Request.QueryString["flag"] != "continue")
        {
            message = "获取图片数据,请稍候...";
            Response.Write("<script>document.getElementById(\"create_inf\").innerHTML=\"" + message + "\";</script>");
            Response.Flush();

            // Column ids of the matching categories are joined with commas, e.g. "3,8,15", and the
            // trailing comma is removed. A null result from GetColumnInf becomes an empty list,
            // which makes the run end at once with the success message.
            IList<ColumnCategory> list = ColumnCategoryManager.GetColumnCategoryByWhere("[type]=0 and cate_type=1");
            string columnIdStr = "";
            foreach (ColumnCategory columnCategory in list)
            {
                columnIdStr = columnIdStr + columnCategory.Id.ToString() + ",";
            }
            columnIdStr = columnIdStr.TrimEnd(',');

            //获取新闻图片信息
            columninfList = ColumnCategoryInfManager.GetColumnInf(columnIdStr) ?? new List<ColumnCategoryInf>();

            temp_num = 100d / (columninfList.Count == 0 ? 1 : columninfList.Count);
            temp_pagecount = temp_num;

            message = "数据获取完毕,开始生成缩略图...";
            Response.Write("<script>document.getElementById(\"create_inf\").innerHTML=\"" + message + "\";</script>");
            Response.Flush();
        }
        else
        {
            //如果 是from的延续 从url中读取图片序列号，进度值，进度条指针 
            string image_num_str = string.IsNullOrEmpty(Request.QueryString["imagenum"]) ? "0" : Request.QueryString["imagenum"];
            image_num = Convert.ToInt32(image_num_str);

            string progress_now_str = string.IsNullOrEmpty(Request.QueryString["progress"]) ? "0.00" : Request.QueryString["progress"];
            progress_now = Convert.ToDouble(progress_now_str);

            //进度条指针
            Response.Write(string.Format(passbar, Convert.ToInt32(progress_now)));
        }

        //进度处理
        int rownumber = 0;//当前图片数据下标
        int tempnum = 0;//刷新页面计数

        // The failure branch below is reached only on a continuation request whose columninfList
        // is null, since a start request always sets a list.
        if (columninfList != null)
        {
            for (int i = 0; i < columninfList.Count; i++)
            {
                //从当前计数算过一次新开始之前的循环都是白循环啊,还是自动跳过吧!
                if (++rownumber <= image_num) { continue; }

                //删除原有图片
                if (columninfList[i].SmallPic != "" && columninfList[i].BigPic != "")
                {
                    if (System.IO.File.Exists(Server.MapPath("~") + "\\" + columninfList[i].SmallPic))
                    {
                        System.IO.File.Delete(Server.MapPath("~") + "\\" + columninfList[i].SmallPic);
                    }
                    if (System.IO.File.Exists(Server.MapPath("~") + "\\" + columninfList[i].BigPic))
                    {
                        System.IO.File.Delete(Server.MapPath("~") + "\\" + columninfList[i].BigPic);
                    }
                }

                //从配置信息中获取生成新闻缩略图的固定大小
                Config config = ConfigManager.GetConfig();
                // News thumbnails use NewsPicWidth and NewsPicHeight from config, or 0 for both
                // when no config is found. The big image size is fixed at 650 by 650.
                int[] size = new int[2];//1.时讯=宽高(宽,高)
                if (config != null)
                {
                    size[0] = config.NewsPicWidth;
                    size[1] = config.NewsPicHeight;
                }

                string message_temp = Common.ImageUpload_thumbnail(99, null, Server.MapPath("~") + "\\" + columninfList[i].Picture, Server.MapPath("~") + "/", "upload/photo/", 650, 650, size[0], size[1], true, true);
                // An empty helper result skips the row entirely: it is neither saved nor counted
                // toward progress or the 48-image batch.
                if (message_temp == "") { continue; }
                string[] paths = message_temp.Split(',');

                columninfList[i].SmallPic = paths[1];
                columninfList[i].BigPic = paths[2];
                
                if (ColumnCategoryInfManager.ModifyColumnCategoryInf(columninfList[i]))
                {
                    message = "生成缩略图:" + columninfList[i].Picture;

                    message = "<script>document.getElementById(\"create_inf\").innerHTML=\"" + message + "\";</script>";
                    message += string.Format(passbar, Convert.ToInt32(temp_pagecount));
                    Response.Write(message);
                    Response.Flush();
                }
                // As for products, progress and the batch counter advance even when the save
                // fails.
                temp_pagecount += temp_num;

                progress_now = temp_pagecount;
                tempnum++;
                if (tempnum == refurbish_num)
                {
                    image_num = rownumber;
                    RefurbishPage("news_reimage");
                    return;
                }
            }

            image_num = 0;
            progress_now = 0;
            message = "重新生成缩略图成功!";

            message = "<script>document.getElementById(\"create_inf\").innerHTML=\"" + message + "\";</script>";
            message += string.Format(passbar, 100);
            Response.Write(message);
            Response.Flush();

            return;
        }

        image_num = 0;
        progress_now = 0;
        message = "重新生成缩略图失败!";

        message = "<script>document.getElementById(\"create_inf\").innerHTML=\"" + message + "\";</script>";
        Response.Write(message);
        Response.Flush();
    }

    /// <summary>
    /// 重新生成资讯缩略图
    /// </summary>
    private void ReCreateColumnImage()
    {
        string message = "";
        string passbar = "<script>setPgb('pgbMain','{0}');</script>";

        //如果不是from的延续，从头开始获取图片数据信息
        if (Request.QueryString["flag"] != "continue")
        {
            message = "获取图片数据,请稍候...";
            Response.Write("<script>document.getElementById(\"create_inf\").innerHTML=\"" + message + "\";</script>");
            Response.Flush();

            // Same flow as the news routine, but for categories of type 3 and with ColumnPicWidth
            // and ColumnPicHeight as the small size. It shares columninfList and the static
            // counters with that routine.
            IList<ColumnCategory> list = ColumnCategoryManager.GetColumnCategoryByWhere("[type]=3 and cate_type=1");
            string columnIdStr = "";
            foreach (ColumnCategory columnCategory in list)
            {
                columnIdStr = columnIdStr + columnCategory.Id.ToString() + ",";
            }
            columnIdStr = columnIdStr.TrimEnd(',');

            //获取资讯图片信息
            columninfList = ColumnCategoryInfManager.GetColumnInf(columnIdStr) ?? new List<ColumnCategoryInf>();

            temp_num = 100d / (columninfList.Count == 0 ? 1 : columninfList.Count);
            temp_pagecount = temp_num;

            message = "数据获取完毕,开始生成缩略图...";
            Response.Write("<script>document.getElementById(\"create_inf\").innerHTML=\"" + message + "\";</script>");
            Response.Flush();
        }
        else
        {
            //如果 是from的延续 从url中读取图片序列号，进度值，进度条指针 
            string image_num_str = string.IsNullOrEmpty(Request.QueryString["imagenum"]) ? "0" : Request.QueryString["imagenum"];
            image_num = Convert.ToInt32(image_num_str);

            string progress_now_str = string.IsNullOrEmpty(Request.QueryString["progress"]) ? "0.00" : Request.QueryString["progress"];
            progress_now = Convert.ToDouble(progress_now_str);

            //进度条指针
            Response.Write(string.Format(passbar, Convert.ToInt32(progress_now)));
        }

        //进度处理
        int rownumber = 0;//当前图片数据下标
        int tempnum = 0;//刷新页面计数

        if (columninfList != null)
        {
            for (int i = 0; i < columninfList.Count; i++)
            {
                //从当前计数算过一次新开始之前的循环都是白循环啊,还是自动跳过吧!
                if (++rownumber <= image_num) { continue; }

                //删除原有图片
                if (columninfList[i].SmallPic != "" && columninfList[i].BigPic != "")
                {
                    if (System.IO.File.Exists(Server.MapPath("~") + "\\" + columninfList[i].SmallPic))
                    {
                        System.IO.File.Delete(Server.MapPath("~") + "\\" + columninfList[i].SmallPic);
                    }
                    if (System.IO.File.Exists(Server.MapPath("~") + "\\" + columninfList[i].BigPic))
                    {
                        System.IO.File.Delete(Server.MapPath("~") + "\\" + columninfList[i].BigPic);
                    }
                }

                //从配置信息中获取生成资讯缩略图的固定大小
                Config config = ConfigManager.GetConfig();
                int[] size = new int[2];//1.时讯=宽高(宽,高)
                if (config != null)
                {
                    size[0] = config.ColumnPicWidth;
                    size[1] = config.ColumnPicHeight;
                }

                string message_temp = Common.ImageUpload_thumbnail(99, null, Server.MapPath("~") + "\\" + columninfList[i].Picture, Server.MapPath("~") + "/", "upload/photo/", 650, 650, size[0], size[1], true, true);
                if (message_temp == "") { continue; }
                string[] paths = message_temp.Split(',');

                columninfList[i].SmallPic = paths[1];
                columninfList[i].BigPic = paths[2];
                if (ColumnCategoryInfManager.ModifyColumnCategoryInf(columninfList[i]))
                {
                    message = "生成缩略图:" + columninfList[i].Picture;

                    message = "<script>document.getElementById(\"create_inf\").innerHTML=\"" + message + "\";</script>";
                    message += string.Format(passbar, Convert.ToInt32(temp_pagecount));
                    Response.Write(message);
                    Response.Flush();
                }
                temp_pagecount += temp_num;

                progress_now = temp_pagecount;
                tempnum++;
                // The reload uses action column_reimage, so the continuation comes back to this
                // routine rather than the news one while reading the same shared list.
                if (tempnum == refurbish_num)
                {
                    image_num = rownumber;
                    RefurbishPage("column_reimage");
                    return;
                }
            }

            image_num = 0;
            progress_now = 0;
            message = "重新生成缩略图成功!";

            message = "<script>document.getElementById(\"create_inf\").innerHTML=\"" + message + "\";</script>";
            message += string.Format(passbar, 100);
            Response.Write(message);
            Response.Flush();

            return;
        }

        image_num = 0;
        progress_now = 0;
        message = "重新生成缩略图失败!";

        message = "<script>document.getElementById(\"create_inf\").innerHTML=\"" + message + "\";</script>";
        Response.Write(message);
        Response.Flush();
    }

    /// <summary>
    /// 刷新页面 并为内存释放空间
    /// </summary>
    /// <param name="action">刷新页面的操作名称</param>
    private void RefurbishPage(string action)
    {
        Response.Write("<script>window.location='reimage.aspx?action=" + action + "&imagenum=" + image_num + "&progress=" + progress_now + "&flag=continue';</script>");
    }
}
