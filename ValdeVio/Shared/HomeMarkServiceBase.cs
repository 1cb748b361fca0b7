/*
 * Reads and writes rows of the [homemark] table through the DbProvider handed in by a subclass.
 * Every read goes through GetHomeMarkBySql, which turns each result row into a HomeMark and
 * reports a failed query as null. GetHomeMarkByLanguageId narrows that to the first row for one
 * language. Writes build a model (the flat overloads do this with NewHomeMark), turn it into
 * ordered parameters with Parameters, and hand the SQL to TryExecuteCommand, returning its count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Jaldenia_IDAL;
using Jaldenia_Models;

namespace ValdeVio
{
    /// <summary>
    /// 首页搜索引擎标识（标题、关键字、描述）表，每种语言一条（Access 与 SQL Server 的 SQL 相同，两边的 HomeMarkService 共用此实现，数据库由子类给出）
    /// </summary>
    public abstract class HomeMarkServiceBase : IHomeMarkService
    {
        /// <summary>
        /// Set once by the constructor and used by every query; which database it reaches is
        /// decided by the subclass that supplies it.
        /// </summary>
        private readonly DbProvider db;

        internal HomeMarkServiceBase(DbProvider db)
        {
            this.db = db;
        }

        #region 查询

        /// <summary>
        /// 根据SQL语句获取首页标识列表
        /// </summary>
        /// <param name="sqlStr">SQL语句</param>
        /// <param name="paras">参数，按占位符顺序</param>
        /// <returns></returns>
        public IList<HomeMark> GetHomeMarkBySql(string sqlStr, params DbParameter[] paras)
        {
            IList<HomeMark> list = new List<HomeMark>();
            try
            {
                DataTable dt = db.GetDataSet(sqlStr, 0, 0, paras);
                foreach (DataRow dr in dt.Rows)
                {
                    HomeMark homeMark = new HomeMark();
                    // Each column is read in its own try, so a missing column or a value Convert
                    // cannot turn into the property's type (for example DBNull into an int) leaves
                    // only that property at its default, and the row is still added.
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
                // A failed query gives null, not an empty list, so callers must tell null (error)
                // apart from an empty list (no rows).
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
                // Three failures end in the catch and give null: a languageId that int.Parse
                // rejects ("abc", null), no matching row so that [0] is out of range, or a null
                // list from a failed query. If one language has several rows, the first returned
                // is taken, and no ORDER BY fixes which.
                return GetHomeMarkBySql("select * from [homemark] where [languageid]=@languageid", db.Parameter("@languageid", int.Parse(languageId)))[0];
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
            // ID is not written, so the model's Id is ignored and the database assigns it;
            // Parameters is therefore called without @ID.
            string sqlStr = "insert into [homemark]([titlemark],[keywordsmark],[descriptionmark],[languageid],[updatatime])values(@titlemark,@keywordsmark,@descriptionmark,@languageid,@updatatime)";
            return db.TryExecuteCommand(sqlStr, Parameters(homeMark, false));
        }

        /// <summary>
        /// 添加首页标识，返回受影响的行数
        /// </summary>
        /// <returns></returns>
        public int AddHomeMark(string titleMark, string keywordsMark, string descriptionMark, int languageId, DateTime updataTime)
        {
            // Id 0 is passed only to fill the model; the insert never uses it.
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
            // withId puts @ID last, matching the where clause at the end of the update. All five
            // data columns are overwritten, so fields left unset on the model are written as they
            // are.
            return db.TryExecuteCommand(sqlStr, Parameters(homeMark, true));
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
            return db.TryExecuteCommand("delete from [homemark] where [ID]=@ID", db.Parameter("@ID", id));
        }
        #endregion

        /// <summary>
        /// 首页标识各字段的参数，按SQL中占位符的顺序；withId 时最后加上 @ID
        /// </summary>
        private DbParameter[] Parameters(HomeMark homeMark, bool withId)
        {
            List<DbParameter> paras = new List<DbParameter>();
            // The order here must follow the placeholders in both SQL strings. A provider that
            // binds by position, as OLE DB does for Access, would otherwise put values in the
            // wrong columns.
            paras.Add(db.Parameter("@titlemark", homeMark.TitleMark));
            paras.Add(db.Parameter("@keywordsmark", homeMark.KeywordsMark));
            paras.Add(db.Parameter("@descriptionmark", homeMark.DescriptionMark));
            paras.Add(db.Parameter("@languageid", homeMark.LanguageId));
            paras.Add(db.Parameter("@updatatime", homeMark.UpdataTime));
            if (withId)
                paras.Add(db.Parameter("@ID", homeMark.Id));
            return paras.ToArray();
        }

        /// <summary>
        /// Builds a model from the flat overload arguments so each overload pair shares one SQL
        /// path.
        /// </summary>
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
