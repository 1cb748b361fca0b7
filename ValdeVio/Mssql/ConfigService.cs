/*
 * Reads and writes rows of the config table through DBHelper. GetConfigBySql turns each row into a
 * Config, converting every column on its own, and GetConfig picks the row with the lowest ID from
 * it. Add and modify both take their values from Paras, whose parameter names must match the
 * placeholders of both statements. Modify appends @ID for its where clause. All writes go through
 * Execute, which prints any error and rethrows it, so write failures surface as exceptions rather
 * than return codes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace ValdeVio.Mssql
{
    /// <summary>
    /// 网站配置（config 表，只有一行）的 SQL Server 数据访问
    /// </summary>
    public class ConfigService : IConfigService
    {
        #region 查询
        /// <summary>
        /// 根据Sql获取网站配置列表
        /// </summary>
        /// <param name="sqlStr">sql语句</param>
        /// <returns></returns>
        public IList<Config> GetConfigBySql(string sqlStr, params SqlParameter[] paras)
        {
            IList<Config> list = new List<Config>();
            try
            {
                // Database errors are printed and rethrown by the catch below; only per-column
                // conversion errors are swallowed.
                DataTable dt = DBHelper.GetDataSet(sqlStr, paras);
                foreach (DataRow dr in dt.Rows)
                {
                    Config config = new Config();
                    // 每个字段单独 try，缺少的列或转换失败只让该属性保持默认值
                    try { config.Id = Convert.ToInt32(dr["ID"]); } catch { }
                    // ToString on a DBNull column gives an empty string, so null text columns read
                    // as "" rather than null.
                    try { config.WebSite = dr["website"].ToString(); } catch { }
                    try { config.CompanyName = dr["companyname"].ToString(); } catch { }
                    try { config.FeaProductNum = Convert.ToInt32(dr["fea_productnum"]); } catch { }
                    try { config.NewProductNum = Convert.ToInt32(dr["new_productnum"]); } catch { }
                    try { config.OtherProductNum = Convert.ToInt32(dr["other_productnum"]); } catch { }
                    // The column is viewstyle while the property is ViewsStyle; the names differ
                    // and must be kept in step by hand.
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
                    // Convert.ToBoolean accepts a bit column's bool, a number (non-zero is true)
                    // or the strings "True"/"False". DBNull throws here, so a null flag stays
                    // false.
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
                Console.WriteLine(ex.Message);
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
                // An empty table makes [0] throw, and an error rethrown by GetConfigBySql is
                // caught as well; both return null. Callers must check for null before reading
                // settings.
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
            // Every column except ID is inserted. The values come from Paras, so adding a column
            // means changing this list, the update statement, Paras and the reader above together.
            return Execute("insert into [config]([website],[companyname],[fea_productnum],[new_productnum],[other_productnum],[viewstyle]," +
                "[bigimg_width],[bigimg_height],[smallimg_width],[smallimg_height],[watermark_location],[watermarkpic],[transparency]," +
                "[template],[news_num],[list_num],[product_num],[copyright_time],[news_pic_width],[news_pic_height],[column_pic_width]," +
                "[column_pic_height],[sitemap],[update_flag],[skin],[online_state],[onlineservices],[flow_code],[urlrename]," +
                "[urlrewrite],[pro_showtype],[serialnumber],[smtphost],[smtpusername],[smtppassword],[smtpemail])" +
                "values(@website,@companyname,@fea_productnum,@new_productnum,@other_productnum,@viewstyle,@bigimg_width," +
                "@bigimg_height,@smallimg_width,@smallimg_height,@watermark_location,@watermarkpic,@transparency,@template,@news_num," +
                "@list_num,@product_num,@copyright_time,@news_pic_width,@news_pic_height,@column_pic_width,@column_pic_height,@sitemap," +
                "@update_flag,@skin,@online_state,@onlineservices,@flow_code,@urlrename,@urlrewrite,@pro_showtype,@serialnumber," +
                "@smtphost,@smtpusername,@smtppassword,@smtpemail)", Paras(config));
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
            // The parameter array is copied into a list so @ID can be appended for the where
            // clause.
            List<SqlParameter> paras = new List<SqlParameter>(Paras(config));
            // The SqlParameter type is inferred from the Int32 Id. All columns, including
            // unchanged ones, are written back from the object.
            paras.Add(new SqlParameter("@ID", config.Id));
            return Execute("update [config] set [website]=@website,[companyname]=@companyname,[fea_productnum]=@fea_productnum," +
                "[new_productnum]=@new_productnum,[other_productnum]=@other_productnum,[viewstyle]=@viewstyle," +
                "[bigimg_width]=@bigimg_width,[bigimg_height]=@bigimg_height,[smallimg_width]=@smallimg_width," +
                "[smallimg_height]=@smallimg_height,[watermark_location]=@watermark_location,[watermarkpic]=@watermarkpic," +
                "[transparency]=@transparency,[template]=@template,[news_num]=@news_num,[list_num]=@list_num," +
                "[product_num]=@product_num,[copyright_time]=@copyright_time,[news_pic_width]=@news_pic_width," +
                "[news_pic_height]=@news_pic_height,[column_pic_width]=@column_pic_width,[column_pic_height]=@column_pic_height," +
                "[sitemap]=@sitemap,[update_flag]=@update_flag,[skin]=@skin,[online_state]=@online_state," +
                "[onlineservices]=@onlineservices,[flow_code]=@flow_code,[urlrename]=@urlrename,[urlrewrite]=@urlrewrite," +
                "[pro_showtype]=@pro_showtype,[serialnumber]=@serialnumber,[smtphost]=@smtphost,[smtpusername]=@smtpusername," +
                "[smtppassword]=@smtppassword,[smtpemail]=@smtpemail where [ID]=@ID", paras.ToArray());
        }
        #endregion

        #region 删除
        /// <summary>
        /// 根据ID删除网站配置
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>影响行数</returns>
        public int DeleteConfig(int id)
        {
            // Deletes only the row with this ID and returns 0 if none matches.
            return Execute("delete from [config] where [ID]=@ID", new SqlParameter("@ID", id));
        }
        #endregion

        /// <summary>
        /// 各列的参数，顺序与添加、修改语句中的列一致
        /// </summary>
        private static SqlParameter[] Paras(Config c)
        {
            // Each SqlParameter infers its database type from the property's runtime type, so bool
            // properties go out as bit and int properties as int. The names must stay identical to
            // the placeholders in AddConfig and ModifyConfig.
            return new SqlParameter[] {
                new SqlParameter("@website", c.WebSite), new SqlParameter("@companyname", c.CompanyName),
                new SqlParameter("@fea_productnum", c.FeaProductNum), new SqlParameter("@new_productnum", c.NewProductNum),
                new SqlParameter("@other_productnum", c.OtherProductNum), new SqlParameter("@viewstyle", c.ViewsStyle),
                new SqlParameter("@bigimg_width", c.BigimgWidth), new SqlParameter("@bigimg_height", c.BigimgHeight),
                new SqlParameter("@smallimg_width", c.SmallImgWidth), new SqlParameter("@smallimg_height", c.SmallImgHeight),
                new SqlParameter("@watermark_location", c.WaterMarkLocation), new SqlParameter("@watermarkpic", c.WaterMarkPic),
                new SqlParameter("@transparency", c.Transparency), new SqlParameter("@template", c.Template),
                new SqlParameter("@news_num", c.NewsNum), new SqlParameter("@list_num", c.ListNum),
                new SqlParameter("@product_num", c.ProductNum), new SqlParameter("@copyright_time", c.CopyrightTime),
                new SqlParameter("@news_pic_width", c.NewsPicWidth), new SqlParameter("@news_pic_height", c.NewsPicHeight),
                new SqlParameter("@column_pic_width", c.ColumnPicWidth),
                new SqlParameter("@column_pic_height", c.ColumnPicHeight), new SqlParameter("@sitemap", c.SiteMap),
                new SqlParameter("@update_flag", c.UpdateFlag), new SqlParameter("@skin", c.Skin),
                new SqlParameter("@online_state", c.OnlineState), new SqlParameter("@onlineservices", c.OnlineServices),
                new SqlParameter("@flow_code", c.FlowCode), new SqlParameter("@urlrename", c.Urlrename),
                new SqlParameter("@urlrewrite", c.Urlrewrite), new SqlParameter("@pro_showtype", c.Pro_showtype),
                new SqlParameter("@serialnumber", c.SerialNumber), new SqlParameter("@smtphost", c.SmtpHost),
                new SqlParameter("@smtpusername", c.SmtpUserName), new SqlParameter("@smtppassword", c.SmtpPassword),
                new SqlParameter("@smtpemail", c.SmtpEmail) };
        }

        private static int Execute(string sql, params SqlParameter[] paras)
        {
            int line;
            try
            {
                // Any exception is printed and then rethrown, so callers never receive a -1 from
                // this path.
                line = DBHelper.ExecuteCommand(sql, paras);
            }
            catch (Exception ex)
            {
                line = -1;
                Console.WriteLine(ex.Message);
                throw ex;
            }
            return line;
        }
    }
}
