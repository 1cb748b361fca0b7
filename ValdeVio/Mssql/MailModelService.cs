/*
 * Reads and writes mail templates in mail_model through DBHelper with parameterized SQL. Every
 * query goes through GetMailModelBySql, which maps rows to MailModel. The by-type and by-ID
 * lookups go through GetFirst, which turns bad input, no match or any error into null. Every write
 * goes through Execute, which logs a failure to the console and re-throws it, so writes report
 * errors by exception rather than by return value.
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
    /// 邮件模板（mail_model 表）的 SQL Server 数据访问；typeid 1 为找回密码，2 为询盘转发
    /// </summary>
    public class MailModelService : IMailModelService
    {
        #region 查询
        /// <summary>
        /// 根据Sql获取邮件模板列表
        /// </summary>
        /// <param name="sqlStr">sql语句</param>
        /// <returns></returns>
        public IList<MailModel> GetMailModelBySql(string sqlStr, params SqlParameter[] paras)
        {
            IList<MailModel> list = new List<MailModel>();
            try
            {
                DataTable dt = DBHelper.GetDataSet(sqlStr, paras);
                foreach (DataRow dr in dt.Rows)
                {
                    MailModel mailModel = new MailModel();
                    // Each column is read in its own try, so a missing column, or a DBNull that
                    // Convert cannot turn into a number or date, leaves that property at its
                    // default while the row is still added; ToString on DBNull gives an empty
                    // string.
                    try { mailModel.Id = Convert.ToInt32(dr["ID"]); } catch { }
                    try { mailModel.TypeId = Convert.ToInt32(dr["typeid"]); } catch { }
                    try { mailModel.Subject = dr["subject"].ToString(); } catch { }
                    try { mailModel.MailType = Convert.ToInt32(dr["mail_type"]); } catch { }
                    try { mailModel.Content = dr["content"].ToString(); } catch { }
                    try { mailModel.UpdataTime = Convert.ToDateTime(dr["updatatime"]); } catch { }
                    list.Add(mailModel);
                }
                return list;
            }
            catch (Exception ex)
            {
                // Errors from the query itself are logged and passed on to the caller; GetFirst is
                // the one caller here that catches them.
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// 根据模板类型获取邮件模板，没有时返回 null
        /// </summary>
        /// <param name="typeId">模板类型</param>
        /// <returns></returns>
        public MailModel GetMailModelByType(string typeId)
        {
            // typeId must be an integer string: "2" finds the first template with typeid 2, while
            // "abc" returns null without querying.
            return GetFirst("typeid", typeId);
        }

        /// <summary>
        /// 根据ID获取邮件模板，没有时返回 null
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns></returns>
        public MailModel GetMailModelById(string id)
        {
            return GetFirst("ID", id);
        }
        #endregion

        #region 添加
        /// <summary>
        /// 添加邮件模板
        /// </summary>
        /// <param name="mailModel">邮件模板</param>
        /// <returns>影响行数</returns>
        public int AddMailModel(MailModel mailModel)
        {
            // Id is not passed; the insert leaves [ID] out of its column list.
            return AddMailModel(mailModel.TypeId, mailModel.Subject, mailModel.MailType, mailModel.Content, mailModel.UpdataTime);
        }

        /// <summary>
        /// 根据属性添加邮件模板
        /// </summary>
        /// <param name="typeId">模板类型</param>
        /// <param name="subject">主题</param>
        /// <param name="mailType">邮件格式</param>
        /// <param name="content">内容</param>
        /// <param name="updataTime">更新时间</param>
        /// <returns>影响行数</returns>
        public int AddMailModel(int typeId, string subject, int mailType, string content, DateTime updataTime)
        {
            return Execute("insert into [mail_model]([typeid],[subject],[mail_type],[content],[updatatime])" +
                "values(@typeid,@subject,@mail_type,@content,@updatatime)",
                new SqlParameter("@typeid", typeId), new SqlParameter("@subject", subject),
                new SqlParameter("@mail_type", mailType), new SqlParameter("@content", content),
                new SqlParameter("@updatatime", updataTime));
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改邮件模板
        /// </summary>
        /// <param name="mailModel">邮件模板</param>
        /// <returns>影响行数</returns>
        public int ModifyMailModel(MailModel mailModel)
        {
            // All columns are overwritten from the model, so unset properties write their
            // defaults; the row is picked by Id.
            return ModifyMailModel(mailModel.TypeId, mailModel.Subject, mailModel.MailType, mailModel.Content, mailModel.UpdataTime, mailModel.Id);
        }

        /// <summary>
        /// 根据属性修改邮件模板
        /// </summary>
        /// <returns>影响行数</returns>
        public int ModifyMailModel(int typeId, string subject, int mailType, string content, DateTime updataTime, int id)
        {
            // No row with that ID gives 0 rows affected, not an error.
            return Execute("update [mail_model] set [typeid]=@typeid,[subject]=@subject," +
                "[mail_type]=@mail_type,[content]=@content,[updatatime]=@updatatime where [ID]=@ID",
                new SqlParameter("@typeid", typeId), new SqlParameter("@subject", subject),
                new SqlParameter("@mail_type", mailType), new SqlParameter("@content", content),
                new SqlParameter("@updatatime", updataTime), new SqlParameter("@ID", id));
        }
        #endregion

        #region 删除
        /// <summary>
        /// 根据ID删除邮件模板
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>影响行数</returns>
        public int DeleteMailModel(int id)
        {
            // Returns the deleted row count, 0 when the ID does not exist.
            return Execute("delete from [mail_model] where [ID]=@ID", new SqlParameter("@ID", id));
        }
        #endregion

        /// <summary>
        /// 按某个整数列取第一条；值不是整数、没有数据或出错时返回 null
        /// </summary>
        private MailModel GetFirst(string column, string value)
        {
            int numericValue;
            // Non-integer input returns null before any SQL is built.
            if (!int.TryParse(value, out numericValue))
            {
                return null;
            }
            try
            {
                // column is spliced into the SQL, so only the fixed names typeid and ID are passed
                // in. Ordering by ID makes the first row the lowest ID when several rows share the
                // value, and indexing an empty list throws, which the catch turns into null.
                return GetMailModelBySql("select * from [mail_model] where [" + column + "]=@value order by [ID]", new SqlParameter("@value", numericValue))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static int Execute(string sql, params SqlParameter[] paras)
        {
            int line;
            try
            {
                line = DBHelper.ExecuteCommand(sql, paras);
            }
            catch (Exception ex)
            {
                line = -1;
                Console.WriteLine(ex.Message);
                // Logs the message and re-throws, so callers receive the exception itself.
                throw ex;
            }
            return line;
        }
    }
}
