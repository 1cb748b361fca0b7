using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.OleDb;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace ValdeVio.Access
{
    /// <summary>
    /// 网站配置（config 表，只有一行）的 Access 数据访问
    /// </summary>
    public class ConfigService : IConfigService
    {
        /// <summary>
        /// config 表的列（ID 除外），顺序即 values 的顺序，与 Values() 一致
        /// </summary>
        private static readonly string[] Columns = {
            "website", "companyname", "fea_productnum", "new_productnum", "other_productnum", "viewstyle",
            "bigimg_width", "bigimg_height", "smallimg_width", "smallimg_height", "watermark_location", "watermarkpic",
            "transparency", "template", "news_num", "list_num", "product_num", "copyright_time",
            "news_pic_width", "news_pic_height", "column_pic_width", "column_pic_height", "sitemap", "update_flag",
            "skin", "online_state", "onlineservices", "flow_code", "urlrename", "urlrewrite",
            "pro_showtype", "serialnumber", "smtphost", "smtpusername", "smtppassword", "smtpemail" };
        private static readonly string InsertSql = "insert into [config]([" + string.Join("],[", Columns) + "])values(@" + string.Join(",@", Columns) + ")";
        private static readonly string UpdateSql = "update [config] set " + string.Join(",", Columns.Select(c => "[" + c + "]=@" + c)) + " where [ID]=@ID";

        #region 查询
        /// <summary>
        /// 根据Sql获取网站配置列表
        /// </summary>
        /// <param name="sqlStr">sql语句</param>
        /// <returns></returns>
        public IList<Config> GetConfigBySql(string sqlStr, params OleDbParameter[] paras)
        {
            IList<Config> list = new List<Config>();
            try
            {
                DataTable dt = DBHelper.GetDataSet(sqlStr, paras);
                foreach (DataRow dr in dt.Rows)
                {
                    Config config = new Config();
                    // 每个字段单独 try，缺少的列或转换失败只让该属性保持默认值
                    try { config.Id = Convert.ToInt32(dr["ID"]); } catch { }
                    try { config.WebSite = dr["website"].ToString(); } catch { }
                    try { config.CompanyName = dr["companyname"].ToString(); } catch { }
                    try { config.FeaProductNum = Convert.ToInt32(dr["fea_productnum"]); } catch { }
                    try { config.NewProductNum = Convert.ToInt32(dr["new_productnum"]); } catch { }
                    try { config.OtherProductNum = Convert.ToInt32(dr["other_productnum"]); } catch { }
                    try { config.ViewsStyle = Convert.ToInt32(dr["viewstyle"]); } catch { }
                    try { config.BigimgWidth = Convert.ToInt32(dr["bigimg_width"]); } catch { }
                    try { config.BigimgHeight = Convert.ToInt32(dr["bigimg_height"]); } catch { }
                    try { config.SmallImgWidth = Convert.ToInt32(dr["smallimg_width"]); } catch { }
                    try { config.SmallImgHeight = Convert.ToInt32(dr["smallimg_height"]); } catch { }
                    try { config.WaterMarkLocation = Convert.ToInt32(dr["watermark_location"]); } catch { }
                    try { config.WaterMarkPic = dr["watermarkpic"].ToString(); } catch { }
                    try { config.Transparency = Convert.ToInt32(dr["transparency"]); } catch { }
                    try { config.Template = dr["template"].ToString(); } catch { }
                    try { config.NewsNum = Convert.ToInt32(dr["news_num"]); } catch { }
                    try { config.ListNum = Convert.ToInt32(dr["list_num"]); } catch { }
                    try { config.ProductNum = Convert.ToInt32(dr["product_num"]); } catch { }
                    try { config.CopyrightTime = dr["copyright_time"].ToString(); } catch { }
                    try { config.NewsPicWidth = Convert.ToInt32(dr["news_pic_width"]); } catch { }
                    try { config.NewsPicHeight = Convert.ToInt32(dr["news_pic_height"]); } catch { }
                    try { config.ColumnPicWidth = Convert.ToInt32(dr["column_pic_width"]); } catch { }
                    try { config.ColumnPicHeight = Convert.ToInt32(dr["column_pic_height"]); } catch { }
                    try { config.SiteMap = dr["sitemap"].ToString(); } catch { }
                    try { config.UpdateFlag = Convert.ToBoolean(dr["update_flag"]); } catch { }
                    try { config.Skin = dr["skin"].ToString(); } catch { }
                    try { config.OnlineState = Convert.ToBoolean(dr["online_state"]); } catch { }
                    try { config.OnlineServices = dr["onlineservices"].ToString(); } catch { }
                    try { config.FlowCode = dr["flow_code"].ToString(); } catch { }
                    try { config.Urlrename = Convert.ToBoolean(dr["urlrename"]); } catch { }
                    try { config.Urlrewrite = Convert.ToBoolean(dr["urlrewrite"]); } catch { }
                    try { config.Pro_showtype = Convert.ToInt32(dr["pro_showtype"]); } catch { }
                    try { config.SerialNumber = dr["serialnumber"].ToString(); } catch { }
                    try { config.SmtpHost = dr["smtphost"].ToString(); } catch { }
                    try { config.SmtpUserName = dr["smtpusername"].ToString(); } catch { }
                    try { config.SmtpPassword = dr["smtppassword"].ToString(); } catch { }
                    try { config.SmtpEmail = dr["smtpemail"].ToString(); } catch { }
                    list.Add(config);
                }
                return list;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// 获取网站配置（第一行），没有或出错时返回 null
        /// </summary>
        /// <returns></returns>
        public Config GetConfig()
        {
            try
            {
                return GetConfigBySql("select top 1 * from [config] order by [ID]")[0];
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region 添加
        /// <summary>
        /// 添加网站配置
        /// </summary>
        /// <param name="config">网站配置</param>
        /// <returns>影响行数</returns>
        public int AddConfig(Config config)
        {
            return Execute(InsertSql, Paras(Values(config)));
        }
        #endregion

        #region 修改
        /// <summary>
        /// 根据ID修改网站配置（所有列一并写回）
        /// </summary>
        /// <param name="config">网站配置</param>
        /// <returns>影响行数</returns>
        public int ModifyConfig(Config config)
        {
            return Execute(UpdateSql, Paras(Values(config).Concat(new object[] { config.Id }).ToArray()));
        }
        #endregion

        #region 删除
        /// <summary>
        /// 根据ID删除网站配置
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>影响行数</returns>
        public int DeleteConfgi(int id)
        {
            return Execute("delete from [config] where [ID]=@ID", Para("@ID", id));
        }
        #endregion

        /// <summary>
        /// 各列的值，顺序与 Columns 一致
        /// </summary>
        private static object[] Values(Config c)
        {
            return new object[] {
                c.WebSite, c.CompanyName, c.FeaProductNum, c.NewProductNum, c.OtherProductNum, c.ViewsStyle,
                c.BigimgWidth, c.BigimgHeight, c.SmallImgWidth, c.SmallImgHeight, c.WaterMarkLocation, c.WaterMarkPic,
                c.Transparency, c.Template, c.NewsNum, c.ListNum, c.ProductNum, c.CopyrightTime,
                c.NewsPicWidth, c.NewsPicHeight, c.ColumnPicWidth, c.ColumnPicHeight, c.SiteMap, c.UpdateFlag,
                c.Skin, c.OnlineState, c.OnlineServices, c.FlowCode, c.Urlrename, c.Urlrewrite,
                c.Pro_showtype, c.SerialNumber, c.SmtpHost, c.SmtpUserName, c.SmtpPassword, c.SmtpEmail };
        }

        /// <summary>
        /// 按 Columns 的顺序建参数，多出的最后一个值为 @ID
        /// </summary>
        private static OleDbParameter[] Paras(params object[] values)
        {
            OleDbParameter[] paras = new OleDbParameter[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                paras[i] = Para("@" + (i < Columns.Length ? Columns[i] : "ID"), values[i]);
            }
            return paras;
        }

        private static OleDbParameter Para(string name, object value)
        {
            // null 文本写成 ''；时间截到整秒，Jet 不收带毫秒的时间参数
            if (value is DateTime)
            {
                DateTime time = (DateTime)value;
                value = new DateTime(time.Ticks - time.Ticks % TimeSpan.TicksPerSecond);
            }
            return new OleDbParameter(name, value ?? "");
        }

        private static int Execute(string sql, params OleDbParameter[] paras)
        {
            int line;
            try
            {
                line = DBHelper.ExecuteCommand(sql, paras);
            }
            catch (Exception ex)
            {
                line = -1;
                Console.WriteLine(ex.Message.ToString());
                throw ex;
            }
            return line;
        }
    }
}
