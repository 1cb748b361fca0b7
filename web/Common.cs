/*
 * Static helpers for an ASP.NET site: signed login cookies and permission checks, folder
 * containment tests, file and image uploads with thumbnails and watermarks, HTML option lists for
 * page numbers and category trees, page links in query strings, XML setting reads, full-width to
 * half-width text conversion, and DES string encryption. Login state lives only in the cookie.
 * LoginValue builds "id.signature", and LoginUserId, which IsLogin and CheckPower both call,
 * re-derives the signature from the stored user before it trusts the id. CreateCopyRightImage
 * picks an offset and hands the blend to ImageWaterMask, which takes its alpha scaling from
 * ImageAttrib. Several of the file, image and XML helpers catch failures and return "", null or
 * false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using System.Xml;
using System.Web;
using System.Drawing;
using System.Drawing.Imaging;

using Jaldenia_Models;
using PelneTro;

/// <summary>
/// Common 的摘要说明
/// </summary>
public class Common
{
    public Common()
    {
      
    }
    /// <summary>
    /// 判断登陆
    /// </summary>
    /// <param name="user"></param>
    /// <returns></returns>
    public static bool IsLogin(HttpCookie user)
    {
        // A null cookie is rejected at once. Any other cookie counts as logged in only when
        // LoginUserId verifies its signature, so a bare or edited id is not enough.
        if (user == null)
        {
            return false;
        }
        return LoginUserId(user) != "";
    }
    /// <summary>
    /// 登录 cookie 的值：用户 id 加上以该用户密码为键的签名，不知密码无法伪造
    /// </summary>
    public static string LoginValue(Users users)
    {
        // The value is the numeric id, a dot, then the 64 hex characters from LoginSign.
        // LoginUserId splits on the dot, and neither part can contain one, since the id is an int
        // and the hex has none.
        return users.Id + "." + LoginSign(users);
    }
    /// <summary>
    /// 登录 cookie 中签名无误的用户 id，否则为 ""
    /// </summary>
    public static string LoginUserId(HttpCookie user)
    {
        // A null cookie becomes an empty array, so the length check below rejects it with "".
        string[] value = user == null ? new string[0] : user.Value.Split('.');
        int id;
        // Exactly two parts are required and the first must parse as an int, so "7", "7.a.b" and
        // "x.abc" all return "".
        if (value.Length != 2 || !int.TryParse(value[0], out id))
        {
            return "";
        }
        // The user is reloaded by id and the signature is recomputed from the current row.
        // Changing the password or login name therefore makes every earlier cookie for that user
        // fail the comparison.
        Users users = UsersManager.GetUsersById(id.ToString());
        return users != null && users.Id == id && value[1] == LoginSign(users) ? id.ToString() : "";
    }
    private static string LoginSign(Users users)
    {
        // The HMAC key joins the configured "passwordkey" connection string with the user's stored
        // password, which ties each signature to the password held at signing time.
        string key = System.Configuration.ConfigurationManager.ConnectionStrings["passwordkey"].ToString() + users.Password;
        using (System.Security.Cryptography.HMACSHA256 hmac = new System.Security.Cryptography.HMACSHA256(Encoding.UTF8.GetBytes(key)))
        {
            // Signs "id|loginname" and renders the 32-byte hash with BitConverter as
            // dash-separated hex. Stripping the dashes leaves 64 uppercase hex characters.
            return BitConverter.ToString(hmac.ComputeHash(Encoding.UTF8.GetBytes(users.Id + "|" + users.LoginName))).Replace("-", "");
        }
    }
    /// <summary>
    /// 检查权限
    /// </summary>
    /// <param name="user"></param>
    /// <param name="power"></param>
    /// <returns></returns>
    public static bool CheckPower(HttpCookie user, string power)
    {
        string userId = LoginUserId(user); //用户id（签名无误时）
        bool hasPower=false;
        if (userId != "")
        {
            // The power row is looked up only after the signature check passes. The manager takes
            // the power name first and the user id second.
            UserPower up=UserPowerManager.GetUserPowerByUserIdAndPower(power,Convert.ToInt32(userId));
            if (up != null)
            {
                hasPower = true;
            }
        }
        return hasPower;
    }
    /// <summary>
    /// 完整路径 fullPath 是否在文件夹 folder 之内（删除、复制客户端给出的路径前检查）
    /// </summary>
    public static bool IsInsideFolder(string fullPath, string folder)
    {
        string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        // The test compares text and ignores case, so fullPath must already be absolute and
        // resolved with Path.GetFullPath. The folder itself, written without a trailing separator,
        // does not count as inside.
        return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }
    /// <summary>
    /// 获取文本
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static string GetHtml(string path)
    {
        string htmlStr="";
        try
        {
            // Any failure to open or read, such as a missing file, falls to the catch and yields
            // "", so callers cannot tell an empty file from a failed read.
            FileStream fs = new FileStream(path, FileMode.Open);
            StreamReader sr = new StreamReader(fs);
            // With no encoding given, StreamReader reads as UTF-8 unless a byte order mark says
            // otherwise.
            htmlStr = sr.ReadToEnd();
            sr.Close();
            fs.Close();
        }
        catch
        {
            htmlStr = "";
        }

        return htmlStr;

    }
    /// <summary>
    /// 替换特殊字符
    /// </summary>
    /// <param name="theString"></param>
    /// <returns></returns>
    public static string HtmlEncode(string theString)
    {
        theString = theString.Replace(">", "&gt;");
        theString = theString.Replace("<", "&lt;");
        theString = theString.Replace(" ", "&nbsp;");
        theString = theString.Replace(" ", "&nbsp;");
        // Quotes become entities, so the result can sit inside a quoted HTML attribute as well as
        // in element text.
        theString = theString.Replace("\"", "&quot;");
        theString = theString.Replace("'", "&#39;");
        theString = theString.Replace(" ", "<br/> ");
        return theString;
    }
    /// <summary>
    /// 上传图片
    /// </summary>
    /// <param name="postFile">图片文件</param>
    /// <param name="serverPath">服务器路径</param>
    /// <param name="upLoadPath">文件保存路径</param>
    /// <returns></returns>
    public static string ImageUpload(HttpPostedFile postFile, string serverPath, string upLoadPath)  
    {

        string fileName=postFile.FileName;
        // The extension test below is case-sensitive, so "a.JPG" is rejected with "". An accepted
        // name must also decode as an image, or the catch returns "".
        try
        {
            //判断文件格式
            if (Array.IndexOf(new string[] { ".jpg", ".gif", ".png" }, Path.GetExtension(fileName)) < 0)
            {
                return "";
            }
            Image image;
            if (postFile.InputStream != null)
            {
                // Decoding the upload through Image.FromStream means content that is not a valid
                // image throws, and the method returns "" without writing anything.
                image = Image.FromStream(postFile.InputStream);
            }
            else
            {
                image = Image.FromFile(fileName);
            }
           
            string fileType = Path.GetExtension(fileName);

            // The new name is the local time in the yyyyMMddHHmmssfff pattern (17 digits) followed
            // by the original extension, for example 17 digits then ".png".
            string newFileName = DateTime.Now.ToString("yyyyMMddHHmmssfff") + fileType;
            // serverPath and upLoadPath are joined by plain concatenation, so they must carry
            // their own separators. The return value keeps only the relative part.
            string savePath = serverPath + upLoadPath + newFileName;
          

            image.Save(savePath);
            return upLoadPath + newFileName;
        }
        catch (Exception)
        {
            return "";
        }

    }
    /// <summary>
    /// 读取位置
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static System.Collections.ArrayList GetLocation(string path)
    {
        try
        {
            // A missing file returns null rather than an empty list. Any parse problem also lands
            // in the catch and returns null.
            if (File.Exists(path))
            {
                System.Collections.ArrayList al = new System.Collections.ArrayList();
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(path);
                // Each of the three elements must exist and have a text child, or reading the
                // first one's first child throws.
                string flags = xmlDoc.GetElementsByTagName("adv_flag")[0].ChildNodes[0].Value;
                string descriptions = xmlDoc.GetElementsByTagName("adv_description")[0].ChildNodes[0].Value;
                string sizes = xmlDoc.GetElementsByTagName("adv_size")[0].ChildNodes[0].Value;

                string[] flag = flags.Split('|');
                string[] description = descriptions.Split('|');
                string[] size = sizes.Split('|');

                // Entries are built for each position in the flag list. Flags "a|b", descriptions
                // "x|y" and sizes "1|2" give {a,x,1} and {b,y,2}. If descriptions or sizes have
                // fewer parts, the index throws and the whole result becomes null.
                for (int i = 0; i < flag.Length; i++)
                {
                    string[] str = new string[] { flag[i], description[i], size[i] };
                    al.Add(str);
                }
                return al;
            }
            else
                return null;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// 上传文件函数
    /// </summary>
    /// <param name="file"></param>
    /// <returns></returns>
    public static string UploadFile(HttpPostedFile file,string path)
    {
        string fileName = "";

        // A null file or an empty file name returns "" without touching the disk.
        if (file != null)
        {
            if (file.FileName != "")
            {
                // 只收广告用的图片和 Flash 文件
                string type = Path.GetExtension(file.FileName).ToLower();
                // The extension is lower-cased first, so ".JPG" passes here, unlike in
                // ImageUpload. Only the name is checked, and the bytes are saved as sent.
                if (Array.IndexOf(new string[] { ".jpg", ".jpeg", ".gif", ".png", ".bmp", ".swf" }, type) < 0)
                {
                    fileName = "";
                }
                else
                {
                    // The returned path is site-relative under /upload/adfile/ with a millisecond
                    // timestamp name. It is appended to the physical root in path, so a trailing
                    // separator on path would appear twice.
                    fileName = "/upload/adfile/" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + type;
                    file.SaveAs(path + fileName);
                }
            }
        }
        return fileName;
    }
    /// <summary>
    /// 返回分页数量
    /// </summary>
    /// <param name="count"></param>
    /// <param name="checkid"></param>
    /// <returns></returns>
    public static string PageSelectList(string count, string checkid)
    {
        try
        {
            string selectList="";
            // A null or empty count yields "". A non-numeric count throws inside Convert and is
            // caught, which also gives "".
            if (!string.IsNullOrEmpty(count))
            {
                int countInt = Convert.ToInt32(count);

                // Pages run from 1 to count. Count "3" with checkid "2" gives three options with
                // the second marked selected, and zero or negative counts give "". The match is a
                // string compare, so "02" selects nothing.
                for (int i = 1; i <= countInt; i++)
                {
                    selectList+="<option value='" + i.ToString() + "'";
                    if (i.ToString() == checkid)
                    {
                        selectList += " selected='selected'";
                    }
                    selectList += ">" + i.ToString() + "</option>";
                }
            }
            return selectList;
        }
        catch (Exception)
        {
            return "";
        }
    }
    /// <summary>
    /// 添加水印
    /// </summary>
    /// <param name="strFileName"></param>
    /// <param name="strOutfileName"></param>
    /// <param name="strCopyRightFile"></param>
    /// <param name="alpha"></param>
    /// <param name="StrPlace"></param>
    /// <param name="deleteOriginal"></param>
    /// <returns></returns>
    public static bool CreateCopyRightImage(string strFileName, string strOutfileName, string strCopyRightFile, float alpha, string StrPlace, bool deleteOriginal)
    {
        try
        {
            // Image.FromFile keeps the source file locked until the image is disposed, so the
            // disposal below must come before the optional delete.
            Image image = Image.FromFile(strFileName);

            Image mask = Image.FromFile(strCopyRightFile);

            // Positions "1" to "9" form a 3x3 grid read row by row, from top-left to bottom-right.
            // Any other value puts the mask 10 pixels in from the bottom-right corner. For an
            // 800x600 image and a 200x100 mask, "5" gives (300, 250) and the default gives (590,
            // 490).
            int xpos = 0;
            int ypos = 0;
            //设置水印的位置
            if (StrPlace == "1")
            {
                xpos = 0;
                ypos = 0;
            }
            else if (StrPlace == "2")
            {
                // Integer division leaves any odd pixel on the right or bottom. A mask larger than
                // the image gives negative offsets and is clipped.
                xpos = (image.Width - mask.Width) / 2;
                ypos = 0;
            }
            else if (StrPlace == "3")
            {
                xpos = image.Width - mask.Width;
                ypos = 0;
            }
            else if (StrPlace == "4")
            {
                xpos = 0;
                ypos = (image.Height - mask.Height) / 2;
            }
            else if (StrPlace == "5")
            {
                xpos = (image.Width - mask.Width) / 2;
                ypos = (image.Height - mask.Height) / 2;
            }
            else if (StrPlace == "6")
            {
                xpos = image.Width - mask.Width;
                ypos = (image.Height - mask.Height) / 2;
            }
            else if (StrPlace == "7")
            {
                xpos = 0;
                ypos = image.Height - mask.Height;
            }
            else if (StrPlace == "8")
            {
                xpos = (image.Width - mask.Width) / 2;
                ypos = image.Height - mask.Height;
            }
            else if (StrPlace == "9")
            {
                xpos = image.Width - mask.Width;
                ypos = image.Height - mask.Height;
            }
            else
            {
                xpos = image.Width - mask.Width - 10;
                ypos = image.Height - mask.Height - 10;
            }

            // For a non-GIF source, ImageWaterMask draws into image itself and returns it, so img
            // and image may be the same object.
            Image img = ImageWaterMask(image, mask, xpos, ypos, alpha, Color.Transparent);
            // The output format follows the source file's extension, not strOutfileName's. "a.PNG"
            // is lower-cased to "png" and saved as PNG, while "a.jpeg" and any unlisted extension
            // fall to the default and are saved as JPEG.
            string type = strFileName.Substring(strFileName.LastIndexOf(".") + 1).ToLower();

            switch (type)
            {
                case "bmp":
                    img.Save(strOutfileName, ImageFormat.Bmp);
                    break;
                case "jpg":
                    img.Save(strOutfileName, ImageFormat.Jpeg);
                    break;
                case "gif":
                    img.Save(strOutfileName, ImageFormat.Gif);
                    break;
                case "icon":
                    img.Save(strOutfileName, ImageFormat.Icon);
                    break;
                case "png":
                    img.Save(strOutfileName, ImageFormat.Png);
                    break;
                case "tif":
                    img.Save(strOutfileName, ImageFormat.Tiff);
                    break;
                default:
                    img.Save(strOutfileName, ImageFormat.Jpeg);
                    break;
            }
            img.Dispose();
            image.Dispose();
            mask.Dispose();
            if (deleteOriginal)
            {
                // Runs only after all three images are disposed, because the source file stays
                // locked while image is open.
                System.IO.File.Delete(strFileName);
            }
            
            return true;
        }
        catch (Exception)
        {
            // Any failure, including a missing file or an image that cannot be decoded, is
            // reported as false.
            return false;
        }
    } 

    /// <summary>
    /// 上传自动生成图片大中小
    /// </summary>
    /// <param name="contentlength">文件大小</param>
    /// <param name="filestream">文件</param>
    /// <param name="filename">文件名</param>
    /// <param name="serverpath">服务器路径</param>
    /// <param name="uploadpath">文件路径</param>
    /// <param name="big_w">大图宽度</param>
    /// <param name="big_h">大图高度</param>
    /// <param name="sma_w">小图宽度</param>
    /// <param name="sma_h">小图高度</param>
    /// <param name="is_zoom">大图是否是缩放地</param>
    /// <param name="reimage">是否不保存原图</param>
    /// <returns></returns>
    public static string ImageUpload_thumbnail(int contentlength, Stream filestream, string filename,string serverpath, string uploadpath, int big_w, int big_h, int sma_w, int sma_h, bool is_zoom,bool reimage)
    {
        // Uses the same case-sensitive extension list as ImageUpload. The outer catch turns every
        // failure before the save step into "".
        try
        {
            //判断文件格式
            if (Array.IndexOf(new string[] { ".jpg", ".gif", ".png" }, Path.GetExtension(filename)) < 0)
            {
                return "";
            }
        
            Image image;
            if (filestream != null)
            {
                image = Image.FromStream(filestream);
            }
            else
            {
                image = Image.FromFile(filename.Replace('\\', '/')); // libgdiplus 不认反斜杠路径（MONO_IOMAP 只管托管的文件操作）
            }
            if (image.HorizontalResolution == 0) ((Bitmap)image).SetResolution(96, 96); // libgdiplus 读无 DPI 的 JPEG 得 0（GDI+ 为 96），SetResolution(0) 会失败
            string fileType = Path.GetExtension(filename);
            // serverpath and uploadpath are joined by concatenation, and the returned paths use
            // uploadpath alone.
            string savePath = serverpath  + uploadpath;
            int old_w = image.Width;
            int old_h = image.Height;
            int sma_width = sma_w;
            int sma_height = sma_h;
            int big_width = big_w;
            int big_height = big_h;

            // With is_zoom set, big_w and big_h are ignored. An image wider than 650 pixels is
            // scaled to width 650 with its aspect kept, so 1300x900 becomes 650x450, and a
            // narrower one keeps its own size. Without is_zoom, big_w x big_h is used as given and
            // the picture is stretched to fit.
            if (is_zoom)
            {
                if (old_w > 650)
                {
                    big_width = 650;
                    big_height = (int)System.Math.Floor(Convert.ToDouble(old_h) * (Convert.ToDouble(big_width) / Convert.ToDouble(old_w)));
                }
                else
                {
                    big_height = old_h;
                    big_width = old_w;
                }
            }
          Bitmap bitmap = null;
          Graphics gs = null;

          // An image wider than 1000 pixels is first redrawn at width 1000 with the same aspect,
          // so 2000x1500 becomes 1000x750. That bitmap then replaces image: it is what gets saved
          // as the o file and the source of both derived images. The is_zoom size above came from
          // the original width but keeps the same ratio.
          if (old_w > 1000)
          {
              int final_width = 1000;
              int final_height = (int)System.Math.Floor(Convert.ToDouble(old_h) * (Convert.ToDouble(final_width) / Convert.ToDouble(old_w)));
              bitmap = new Bitmap(final_width, final_height);
              // Copying the source DPI keeps each derived bitmap at the same resolution, which is
              // why a 0 DPI had to be replaced above.
              bitmap.SetResolution(image.HorizontalResolution, image.VerticalResolution);
              gs = Graphics.FromImage(bitmap);
              gs.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
              gs.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
              gs.Clear(Color.Transparent);
              gs.DrawImage(image, new Rectangle(0, 0, final_width, final_height), new Rectangle(0, 0, old_w, old_h), GraphicsUnit.Pixel);
              
              image = bitmap;
              old_w = final_width; // 下面从缩小后的图取源区域
              old_h = final_height;
          }

            // The small image is always exactly sma_w x sma_h with the whole picture squeezed in,
            // so it keeps its aspect only when the caller passes matching numbers.
            Bitmap my_small_image = new Bitmap(sma_width, sma_height);
            my_small_image.SetResolution(image.HorizontalResolution, image.VerticalResolution);
            Graphics g3 = Graphics.FromImage(my_small_image);
            g3.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
            g3.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
            g3.Clear(Color.Transparent);
            g3.DrawImage(image, new Rectangle(0, 0, sma_width, sma_height), new Rectangle(0, 0, old_w, old_h), GraphicsUnit.Pixel);

           
            Bitmap my_big_image = new Bitmap(big_width, big_height);
            my_big_image.SetResolution(image.HorizontalResolution, image.VerticalResolution);
            Graphics g2 = Graphics.FromImage(my_big_image);
            g2.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
            g2.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
            g2.Clear(Color.Transparent);
            g2.DrawImage(image, new Rectangle(0, 0, big_width, big_height), new Rectangle(0, 0, old_w, old_h),GraphicsUnit.Pixel);


            // Each name is a prefix (o, t or b), the time to the second, then the millisecond
            // count with no zero padding, so 5 ms adds "5" rather than "005".
            string oldfileName =  "o" + DateTime.Now.ToString("yyyyMMddHHmmss") +  DateTime.Now.Millisecond + fileType;
            string tfileName = "t" + DateTime.Now.ToString("yyyyMMddHHmmss") + DateTime.Now.Millisecond + fileType;
            string bfileName = "b" + DateTime.Now.ToString("yyyyMMddHHmmss") + DateTime.Now.Millisecond + fileType;


            string oldSavePath = savePath + oldfileName;
            string tsavePath = savePath + tfileName;
            string bsavePath = savePath + bfileName;

            try
            {
                // With reimage true, the o file is not written.
                if (reimage == false)
                {
                    image.Save(oldSavePath);
                }
                my_small_image.Save(tsavePath);
                my_big_image.Save(bsavePath);
            }
            catch (Exception)
            {
                // A failed save returns "" from here. The finally block runs first, so the bitmaps
                // and graphics objects created above are released on both paths.
                return "";
            }
            finally
            {
                if (bitmap != null)
                {
                    bitmap.Dispose();
                }
                if (gs != null)
                {
                    gs.Dispose();
                }

                // When the image was pre-shrunk, image and bitmap refer to the same object.
                image.Dispose();
                my_small_image.Dispose();
                my_big_image.Dispose();
                g2.Dispose();
                g3.Dispose();
            }
        
            // Returns three site-relative paths joined by commas, in the order original, small,
            // big.
            return uploadpath + oldfileName + "," + uploadpath + tfileName + "," + uploadpath + bfileName;
        }
        catch (Exception)
        {
            return "";
        }

    }
    /// <summary>
    /// 调用此函数后使此两种图片合并，类似相册，有个
    /// 背景图，中间贴自己的目标图片
    /// </summary>
    /// <param name="sourceImage">背景图片  Image</param>
    /// <param name="maskImage">要贴到背景图片上的Image</param>
    /// <param name="xPoint">贴图x坐标</param>
    /// <param name="yPoint">贴图y坐标</param>
    /// <param name="lucencyValue">贴图透明度(0-100)</param>
    /// <param name="backgroundColor">Gif图片背景色</param>
    /// <returns>返回替换好颜色的图片</returns>
    public static Image ImageWaterMask(Image sourceImage, Image maskImage, int xPoint, int yPoint, float lucencyValue, Color backgroundColor)
    {
       

        // GIF images load with an indexed pixel format, and Graphics.FromImage cannot draw on
        // those. GIF sources are therefore copied into a new 32-bit ARGB bitmap first.
        bool isAlpha = sourceImage.RawFormat.Equals(ImageFormat.Gif);

        if (isAlpha)
        {
            Bitmap bmp = new Bitmap(sourceImage.Width, sourceImage.Height, PixelFormat.Format32bppArgb);
            using ( Graphics g = Graphics.FromImage(bmp))
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                // The canvas is cleared to backgroundColor before the source is copied, so
                // transparent GIF areas take that colour. CreateCopyRightImage passes
                // Color.Transparent.
                g.Clear(backgroundColor);
                g.DrawImage(sourceImage, 0, 0);
                using (ImageAttributes imageAttributes = ImageAttrib(lucencyValue))
                {
                    g.DrawImage(maskImage, new Rectangle(xPoint, yPoint, maskImage.Width, maskImage.Height),
                     0, 0, maskImage.Width, maskImage.Height, GraphicsUnit.Pixel, imageAttributes);
                }
            }
            // This branch returns a new bitmap and leaves sourceImage untouched, so the caller
            // must dispose both.
            return bmp;
        }
        // Other formats are drawn on in place, and the same object is returned.
        using (Graphics g = Graphics.FromImage(sourceImage))
        {
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            using (ImageAttributes imageAttributes = ImageAttrib(lucencyValue))
            {
                // The mask is drawn at its own size with its top-left corner at (xPoint, yPoint),
                // and its alpha is scaled through ImageAttrib.
                g.DrawImage(maskImage, new Rectangle(xPoint, yPoint, maskImage.Width, maskImage.Height),
                    0, 0, maskImage.Width, maskImage.Height, GraphicsUnit.Pixel, imageAttributes);
            }
        }
        return sourceImage;
    }

    /// <summary>
    /// 得到ImageAttributes对象
    /// </summary>
    /// <param name="lucencyValue"></param>
    /// <returns></returns>
    public static ImageAttributes ImageAttrib(float lucencyValue)
    {

        // The color matrix is the identity except on the alpha row. Its fourth diagonal entry
        // multiplies each pixel's alpha by lucencyValue/100, so 100 keeps the mask as it is, 50
        // halves its opacity and 0 hides it.
        float[][] matrixItems = 
        { 
            new float[] {1.0f, 0.0f, 0.0f, 0.0f, 0.0f},
            new float[] {0.0f, 1.0f, 0.0f, 0.0f, 0.0f}, 
            new float[] {0.0f, 0.0f, 1.0f, 0.0f, 0.0f}, 
            new float[] {0.0f, 0.0f, 0.0f, lucencyValue/100, 0.0f},
            new float[] {0.0f, 0.0f, 0.0f, 0.0f, 1.0f}
        };

        ColorMatrix colorMatrix = new ColorMatrix(matrixItems);
        ImageAttributes imageAttributes = new ImageAttributes();
        imageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
        // The caller owns the returned ImageAttributes. ImageWaterMask disposes it with using.
        return imageAttributes;
    }

    /// <summary>
    /// 获取栏目列表
    /// </summary>
    /// <param name="checkId"></param>
    /// <param name="count"></param>
    /// <param name="pid"></param>
    /// <returns></returns>
    public static string GetCategoryList(string checkId, int count, string pid)
    {
        string list = "";
        // Builds the options depth-first. Each category is followed straight away by its children
        // from the recursive call, so the flat list reads like a tree.
        IList<Category> categories = CategoryManager.GetCategorysByParentId(pid);
        if (categories != null && categories.Count > 0)
        {
            foreach (Category category in categories)
            {
                // Names come from the default language's description, which costs one lookup per
                // category plus one child query per category.
                CategoryDesc categoryDesc = CategoryDescManager.GetCategoryDescByLanguageIdAndCategoryId(LanguageManager.GetDefaultLanguage(), category.Id.ToString());
                if (categoryDesc.Name != "")
                {
                    list = list + "<option value='" + category.Id.ToString() + "'";
                }
                // The selected match compares the id, as a string, with checkId.
                if (category.Id.ToString() == checkId)
                {
                    list = list + " selected='selected'";
                }
                list = list + ">";
                // The indent is count minus one "--" pairs. Count 1 adds none and count 3 adds
                // "----", so a call that starts at 1 leaves the top level unindented.
                for (int i = 1; i < count; i++)
                {
                    list = list + "--";
                }
                list = list + categoryDesc.Name + "</option>";
                list = list + GetCategoryList(checkId, count + 1, category.Id.ToString());
            }
        }
        return list;
    }

    /// <summary>
    /// 返回二级下拉框
    /// </summary>
    /// <param name="languageId">语言Id</param>
    /// <param name="selectedId">选择的Id</param>
    /// <param name="parentId">父类Id</param>
    /// <param name="count">间隔</param>
    /// <returns>下拉菜单</returns>
    public static string GetSelect(string languageId,string selectedId, string parentId, int count)
    {
        string list = "";
        // Uses the same depth-first layout as GetCategoryList, but the names come from the given
        // languageId.
        IList<ColumnCategory> columnCategories = ColumnCategoryManager.GetColumnCategoryByParentId(parentId);
        if (columnCategories != null && columnCategories.Count > 0)
        {
            foreach (ColumnCategory category in columnCategories)
            {
                ColumnCategoryDesc desc = ColumnCategoryDescManager.GetColumnCategoryDescByColumnCategoryId(category.Id.ToString(), languageId);
                // A category with no description in that language is skipped together with its
                // whole subtree, because the recursion sits inside this check.
                if (desc != null)
                {
                    if (desc.Name != "")
                    {
                        list = list + "<option value='" + desc.ColumnCategoryId.ToString() + "'";
                    }
                    if (desc.ColumnCategoryId.ToString() == selectedId)
                    {
                        list = list + " selected='selected'";
                    }
                    list = list + ">";
                    for (int i = 1; i < count; i++)
                    {
                        list = list + "--";
                    }
                    list = list + desc.Name + "</option>";
                    list = list + GetSelect(languageId, selectedId, category.Id.ToString(), count + 1);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// 根据原地址和页码生成url
    /// </summary>
    /// <param name="url">路径</param>
    /// <param name="num">页码</param>
    /// <returns>路径</returns>
    public static string Getpagenumurl(string url,string num)
    {
        if (url != "")
        {
            // When "pagenum=" appears after position 0, everything from its first occurrence on is
            // cut off and replaced. "list.aspx?id=3&pagenum=2&t=1" with num "5" becomes
            // "list.aspx?id=3&pagenum=5", so parameters after it are lost.
            if (url.IndexOf("pagenum=") > 0)  //判断页数是否为空
            {
                 url = url.Replace("pagenum=", "|");
                 string[] arrRu = url.Split('|');

                return arrRu[0]+"pagenum="+num;
            }
            else
            {
                // Otherwise the parameter is appended with "&" when a "?" is already present, or
                // with "?" when it is not, so "list.aspx" becomes "list.aspx?pagenum=5".
                if (url.IndexOf("?")>0)   //判断地址中是否存在？
                {
                    return url + "&pagenum=" + num;
                }
                else
                {
                    return url + "?pagenum=" + num;
                }
            }
        }
        else
            return "";
    
    }

    /// <summary>
    /// 根据原地址和页码生成url
    /// </summary>
    /// <param name="url">路径</param>
    /// <param name="page">页码</param>
    /// <returns>路径</returns>
    public static string Getpageurl(string url, string page)
    {
        if (url != "")
        {
            // Uses the same scheme for "page=", so "news.aspx?page=2" with "4" gives
            // "news.aspx?page=4". The search is plain text, so "page=" is also found at the end of
            // any longer parameter name.
            if (url.IndexOf("page=") > 0)  //判断页数是否为空
            {
                url = url.Replace("page=", "|");
                string[] arrRu = url.Split('|');

                return arrRu[0] + "page=" + page;
            }
            else
            {
                if (url.IndexOf("?") > 0)   //判断地址中是否存在？
                {
                    return url + "&page=" + page;
                }
                else
                {
                    return url + "?page=" + page;
                }
            }
        }
        else
            return "";

    }

    /// <summary>
    /// 获取模板目录
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static string GetSkinDir(string path)
    {
        
        try
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(path);
            // Returns the text of the first skin_directory element's first child. An absent
            // element gives "", and a load error or an element with no child lands in the catch
            // and also gives "".
            if (xmlDoc.GetElementsByTagName("skin_directory") != null && xmlDoc.GetElementsByTagName("skin_directory").Count > 0)
            {
                return xmlDoc.GetElementsByTagName("skin_directory")[0].ChildNodes[0].Value;
            }
            else
                return "";
        }
        catch
        {
            return "";
        }
    }

    /// <summary>
    /// 全角转半角
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public static string ToDBC(string input)
    {
        // Null or empty input returns "".
        if (!string.IsNullOrEmpty(input))
        {
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                // U+3000, the ideographic space (12288), maps to the ASCII space.
                if (c[i] == 12288)
                {
                    c[i] = (char)32;
                    continue;
                }
                // Full-width forms U+FF01 to U+FF5E (65281 to 65374) sit 65248 above ASCII 33 to
                // 126, so subtracting that offset maps them back. Full-width "Ａ" (65313) becomes
                // "A" (65), and all other characters pass through unchanged.
                if (c[i] > 65280 && c[i] < 65375)
                    c[i] = (char)(c[i] - 65248);
            }
            return new string(c);
        }
        return "";
    }
}

/// <summary>
/// Encrypts strings with DES to uppercase hex and back. The ASCII bytes of the key string serve as
/// both key and IV, so Encrypt and Decrypt must be given the same key. DES accepts only 8-byte
/// keys, so any other length throws when Key is set.
/// </summary>
public class EncryptAndDecryption
{
    /// <summary>
    /// 加密
    /// </summary>
    /// <param name="Atext"></param>
    /// <param name="Key"></param>
    /// <returns></returns>
    public static string Encrypt(string Atext, string Key)
    {
        System.Security.Cryptography.DESCryptoServiceProvider dsp = new System.Security.Cryptography.DESCryptoServiceProvider();
        // Plain text becomes bytes through Encoding.Default, and Decrypt uses the same encoding,
        // so both sides must share that default for non-ASCII text to round-trip.
        byte[] byText = System.Text.Encoding.Default.GetBytes(Atext);

        dsp.Key = System.Text.Encoding.ASCII.GetBytes(Key);

        dsp.IV = System.Text.Encoding.ASCII.GetBytes(Key);
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, dsp.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write);

        cs.Write(byText, 0, byText.Length);
        // FlushFinalBlock writes the padded last block. With the provider's default CBC mode and
        // PKCS7 padding, the output is a whole number of 8-byte blocks, so 5 bytes become 8 and 8
        // bytes become 16.
        cs.FlushFinalBlock();

        StringBuilder result = new StringBuilder();
        foreach (byte b in ms.ToArray())
        {
            // Each byte becomes two uppercase hex digits, so 8 cipher bytes give 16 characters.
            result.AppendFormat("{0:X2}", b);
        }

        return result.ToString();
    }
    /// <summary>
    /// 解密
    /// </summary>
    /// <param name="Atext"></param>
    /// <param name="Key"></param>
    /// <returns></returns>
    public static string Decrypt(string Atext, string Key)
    {

        System.Security.Cryptography.DESCryptoServiceProvider dsp = new System.Security.Cryptography.DESCryptoServiceProvider();

      
        // The hex is read in pairs. An odd trailing character is ignored, and a pair that is not
        // hex makes Convert throw.
        byte[] byText = new byte[Atext.Length / 2];
      
        for (int i = 0; i < Atext.Length / 2; i++)
        {
          
            int tmp = Convert.ToInt32(Atext.Substring(i * 2, 2), 16);
            byText[i] = (byte)tmp;
        }

        dsp.Key = System.Text.Encoding.ASCII.GetBytes(Key);
        dsp.IV = System.Text.Encoding.ASCII.GetBytes(Key);

        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, dsp.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write);

        cs.Write(byText, 0, byText.Length);
        // With a wrong key or damaged text, the padding check here normally fails with a
        // CryptographicException, which this method does not catch.
        cs.FlushFinalBlock();

        return System.Text.Encoding.Default.GetString(ms.ToArray());
      

    }

}
