/*
 * Site-wide settings object that ConfigService fills from the config table and writes back column
 * by column. It puts image dimensions, list sizes, display flags, template and skin names and SMTP
 * settings into one flat class with no validation. Any property the loader could not read keeps
 * its default: 0, false or null.
 */
using System;

namespace Jaldenia_Models
{
    /// <summary>
    /// Config 实体类
    /// </summary>
    public class Config
    {
        public int BigimgHeight { get; set; }
        public int BigimgWidth { get; set; }
        public int ColumnPicHeight { get; set; }
        public int ColumnPicWidth { get; set; }
        public string CompanyName { get; set; }
        public string CopyrightTime { get; set; }
        public int FeaProductNum { get; set; }
        public string FlowCode { get; set; }
        public int ListNum { get; set; }
        public int NewProductNum { get; set; }
        public int NewsNum { get; set; }
        public int NewsPicHeight { get; set; }
        public int NewsPicWidth { get; set; }
        public string OnlineServices { get; set; }
        public bool OnlineState { get; set; }
        public int OtherProductNum { get; set; }
        public int Pro_showtype { get; set; }
        public int ProductNum { get; set; }
        public string SerialNumber { get; set; }
        public string SiteMap { get; set; }
        public string Skin { get; set; }
        public int SmallImgHeight { get; set; }
        public int SmallImgWidth { get; set; }
        public string SmtpEmail { get; set; }
        public string SmtpHost { get; set; }
        public string SmtpPassword { get; set; }
        public string SmtpUserName { get; set; }
        public string Template { get; set; }
        public int Transparency { get; set; }
        public bool UpdateFlag { get; set; }
        public bool Urlrename { get; set; }
        public bool Urlrewrite { get; set; }
        /// <summary>
        /// ConfigService maps this property to the viewstyle column.
        /// </summary>
        public int ViewsStyle { get; set; }
        public int WaterMarkLocation { get; set; }
        public string WaterMarkPic { get; set; }
        public string WebSite { get; set; }
        /// <summary>
        /// Key used by ModifyConfig and DeleteConfig to pick the row; AddConfig does not send it.
        /// </summary>
        public int Id { get; set; }
    }
}
