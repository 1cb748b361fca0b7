using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace ValdeVio.Access
{
    /// <summary>
    /// 首页搜索引擎标识（标题、关键字、描述）表，每种语言一条
    /// </summary>
    public class HomeMarkService : IHomeMarkService
    {
        #region 查询

        /// <summary>
        /// 根据SQL语句获取首页标识列表
        /// </summary>
        /// <param name="sqlStr">SQL语句</param>
        /// <param name="paras">参数，按占位符顺序</param>
        /// <returns></returns>
        public IList<HomeMark> GetHomeMarkBySql(string sqlStr, params OleDbParameter[] paras)
        {
            IList<HomeMark> list = new List<HomeMark>();
            try
            {
                DataTable dt = DBHelper.GetDataSet(sqlStr, paras);
                foreach (DataRow dr in dt.Rows)
                {
                    HomeMark homeMark = new HomeMark();
                    try { homeMark.Id = Convert.ToInt32(dr["ID"]); }
                    catch { }
                    try { homeMark.LanguageId = Convert.ToInt32(dr["languageid"]); }
                    catch { }
                    try { homeMark.TitleMark = Convert.ToString(dr["titlemark"]); }
                    catch { }
                    try { homeMark.KeywordsMark = Convert.ToString(dr["keywordsmark"]); }
                    catch { }
                    try { homeMark.DescriptionMark = Convert.ToString(dr["descriptionmark"]); }
                    catch { }
                    try { homeMark.UpdataTime = Convert.ToDateTime(dr["updatatime"]); }
                    catch { }

                    list.Add(homeMark);
                }
                return list;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据语言ID获取首页标识
        /// </summary>
        /// <param name="languageId">语言ID</param>
        /// <returns></returns>
        public HomeMark GetHomeMarkByLanguageId(string languageId)
        {
            try
            {
                return GetHomeMarkBySql("select * from [homemark] where [languageid]=@languageid", new OleDbParameter("@languageid", int.Parse(languageId)))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region 添加 修改 删除

        /// <summary>
        /// 添加首页标识，返回受影响的行数
        /// </summary>
        /// <param name="homeMark">首页标识</param>
        /// <returns></returns>
        public int AddHomeMark(HomeMark homeMark)
        {
            string sqlStr = "insert into [homemark]([titlemark],[keywordsmark],[descriptionmark],[languageid],[updatatime])values(@titlemark,@keywordsmark,@descriptionmark,@languageid,@updatatime)";
            return Execute(sqlStr, Parameters(homeMark, false));
        }

        /// <summary>
        /// 添加首页标识，返回受影响的行数
        /// </summary>
        /// <returns></returns>
        public int AddHomeMark(string titleMark, string keywordsMark, string descriptionMark, int languageId, DateTime updataTime)
        {
            return AddHomeMark(NewHomeMark(titleMark, keywordsMark, descriptionMark, languageId, updataTime, 0));
        }

        /// <summary>
        /// 修改首页标识，返回受影响的行数
        /// </summary>
        /// <param name="homeMark">首页标识</param>
        /// <returns></returns>
        public int ModifyHomeMark(HomeMark homeMark)
        {
            string sqlStr = "update [homemark] set [titlemark]=@titlemark,[keywordsmark]=@keywordsmark,[descriptionmark]=@descriptionmark,[languageid]=@languageid,[updatatime]=@updatatime where [ID]=@ID";
            return Execute(sqlStr, Parameters(homeMark, true));
        }

        /// <summary>
        /// 修改首页标识，返回受影响的行数
        /// </summary>
        /// <returns></returns>
        public int ModifyHomeMark(string titleMark, string keywordsMark, string descriptionMark, int languageId, DateTime updataTime, int id)
        {
            return ModifyHomeMark(NewHomeMark(titleMark, keywordsMark, descriptionMark, languageId, updataTime, id));
        }

        /// <summary>
        /// 删除首页标识，返回受影响的行数
        /// </summary>
        /// <param name="id">首页标识ID</param>
        /// <returns></returns>
        public int DeleteHomeMark(int id)
        {
            return Execute("delete from [homemark] where [ID]=@ID", new OleDbParameter("@ID", id));
        }
        #endregion

        private static int Execute(string sqlStr, params OleDbParameter[] paras)
        {
            try
            {
                return DBHelper.ExecuteCommand(sqlStr, paras);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// 首页标识各字段的参数，按SQL中占位符的顺序；withId 时最后加上 @ID
        /// </summary>
        private static OleDbParameter[] Parameters(HomeMark homeMark, bool withId)
        {
            List<OleDbParameter> paras = new List<OleDbParameter>();
            paras.Add(new OleDbParameter("@titlemark", homeMark.TitleMark));
            paras.Add(new OleDbParameter("@keywordsmark", homeMark.KeywordsMark));
            paras.Add(new OleDbParameter("@descriptionmark", homeMark.DescriptionMark));
            paras.Add(new OleDbParameter("@languageid", homeMark.LanguageId));
            paras.Add(new OleDbParameter("@updatatime", homeMark.UpdataTime));
            if (withId)
                paras.Add(new OleDbParameter("@ID", homeMark.Id));
            return paras.ToArray();
        }

        private static HomeMark NewHomeMark(string titleMark, string keywordsMark, string descriptionMark, int languageId, DateTime updataTime, int id)
        {
            HomeMark homeMark = new HomeMark();
            homeMark.TitleMark = titleMark;
            homeMark.KeywordsMark = keywordsMark;
            homeMark.DescriptionMark = descriptionMark;
            homeMark.LanguageId = languageId;
            homeMark.UpdataTime = updataTime;
            homeMark.Id = id;
            return homeMark;
        }
    }
}
