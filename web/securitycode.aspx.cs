/*
 * Generates a four-character verification code on each request, stores it in Session["CheckCode"],
 * and sends it to the client only as a noisy GIF image. Page_Load builds the code with
 * CreateRandomCode, which draws each index from a cryptographic generator through NextSecureInt.
 * CreateCheckCodeImage then draws the code with lines and dots over it and replaces the response
 * body with the picture. The session value is set before the image is written, so it exists even
 * if rendering fails.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class securitycode : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

        string checkCode = CreateRandomCode(4);
        Session["CheckCode"] = checkCode;//验证码只存在服务器端的 Session 里，客户端只得到图片

        CreateCheckCodeImage(checkCode);

    }





    /// <summary>
    /// Returns without writing any response for a null or blank code, so the page then renders its
    /// normal output.
    /// </summary>
    private void CreateCheckCodeImage(string checkCode)
    {

        if (checkCode == null || checkCode.Trim() == String.Empty)
            return;

        System.Drawing.Bitmap image;
        // Width grows with code length: 4 characters give Math.Ceiling(58.0) = 58 pixels, with a
        // fixed height of 22.
        image = new System.Drawing.Bitmap((int)Math.Ceiling((checkCode.Length * 14.5)), 22);
        //设置输出窗口的大小，这里我设置为验证码个数的大小
        System.Drawing.Graphics g;
        g = System.Drawing.Graphics.FromImage(image);
        //绘图对象g

        try
        {

            Random random;
            // Used only to place and colour the noise; the characters themselves come from
            // NextSecureInt.
            random = new Random();


            g.Clear(System.Drawing.Color.White);//清空屏幕并以白色背景



            int i;
            for (i = 0; i < 25; i++)
            {

                int x1;
                x1 = random.Next(image.Width);
                int x2;
                x2 = random.Next(image.Width);
                int y1;
                y1 = random.Next(image.Height);
                int y2;
                y2 = random.Next(image.Height);
                g.DrawLine(new System.Drawing.Pen(System.Drawing.Color.GreenYellow), x1, y1, x2, y2);
                //随机的划线
                //划线是为了防止非法通过机器识别图中的数字。
            }



            System.Drawing.Font font;
            font = new System.Drawing.Font("Verdana", 11, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);

            System.Drawing.Drawing2D.LinearGradientBrush brush;
            brush = new System.Drawing.Drawing2D.LinearGradientBrush(new System.Drawing.Rectangle(0, 0, image.Width, image.Height),
             System.Drawing.Color.Blue, System.Drawing.Color.DarkRed, 1.2f, true);

            // Drawn after the 25 lines so the text sits on top of them, and before the 80 dots,
            // which can land over the text.
            g.DrawString(checkCode, font, brush, 2, 2);



            int x;
            int y;
            for (i = 0; i < 80; i++)
            {

                x = random.Next(image.Width);
                y = random.Next(image.Height);
                // random.Next() is never negative, so the alpha byte stays between 0 and 127 and
                // each dot is at most half opaque.
                image.SetPixel(x, y, System.Drawing.Color.FromArgb(random.Next()));

            }




            //画图片的边框线
            g.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Red), 0, 0, image.Width - 1, image.Height - 1);




            //保存图片数据

            System.IO.MemoryStream stream = new System.IO.MemoryStream();

            image.Save(stream, System.Drawing.Imaging.ImageFormat.Gif);



            //输出图片流

            Response.ClearContent();

            // ClearContent first discards any buffered page output, so the response carries only
            // the GIF bytes and the URL can serve as an image source.
            Response.ContentType = "image/Gif";

            Response.BinaryWrite(stream.ToArray());


        }
        finally
        {

            // Disposing in finally releases the GDI+ graphics and bitmap even when drawing or
            // writing throws.
            g.Dispose();

            image.Dispose();

        }





    }
    /// <summary>
    /// Picks codeCount symbols from the 35-entry list. If two consecutive picks land on the same
    /// index, the whole code is rebuilt by recursion, so no character equals its neighbour.
    /// </summary>
    private string CreateRandomCode(int codeCount)
    {
        string allChar = "0,1,2,3,4,5,6,7,8,9,A,B,C,D,E,F,G,H,I,J,K,L,M,N,O,P,Q,R,S,T,U,W,X,Y,Z";
        string[] allCharArray = allChar.Split(Convert.ToChar(","));
        string randomCode = "";
        int lastIndex = -1;

        int i;
        for (i = 0; i < codeCount; i++)
        {
            int index = NextSecureInt(allCharArray.Length);
            if (lastIndex == index)
            {
                // The partial code is thrown away. Each step clashes with chance 1/35, so restarts
                // are uncommon.
                return CreateRandomCode(codeCount);
            }

            lastIndex = index;
            randomCode += allCharArray[index];
        }
        return randomCode;
    }

    /// <summary>
    /// Fills four bytes from a cryptographic generator and reads them as an unsigned 32-bit value.
    /// It reduces that value modulo maxValue, which gives a result from 0 to maxValue-1. A maxValue
    /// of 0 throws DivideByZeroException.
    /// </summary>
    private static int NextSecureInt(int maxValue)
    {
        byte[] buffer = new byte[4];
        using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
        {
            rng.GetBytes(buffer);
        }
        return (int)(BitConverter.ToUInt32(buffer, 0) % (uint)maxValue);
    }
}
