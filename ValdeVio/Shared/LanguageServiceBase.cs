/*
 * Reads and writes the [language] table through a DbProvider supplied by a subclass.
 * GetLanguageBySql maps result rows to Language models. It is the base of the list lookups (by
 * state, all) and of the single-row lookups (by ID, by directory); the single-row lookups take the
 * first row and turn any failure into null. GetDefaultLanguage reads one ID with a scalar query
 * instead. Writes build a model, expand it into parameters in placeholder order with Parameters,
 * and return TryExecuteCommand's count.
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
    /// 语言表（Access 与 SQL Server 的 SQL 相同，两边的 LanguageService 共用此实现，数据库由子类给出）
    /// </summary>
    public abstract class LanguageServiceBase : ILanguageService
    {
        private readonly DbProvider db;

        internal LanguageServiceBase(DbProvider db)
        {
            this.db = db;
        }

        #region 查询

        /// <summary>
        /// 根据SQL语句获取语言列表
        /// </summary>
        /// <param name="sqlStr">SQL语句</param>
        /// <param name="paras">参数，按占位符顺序</param>
        /// <returns></returns>
        public IList<Language> GetLanguageBySql(string sqlStr, params DbParameter[] paras)
        {
            IList<Language> list = new List<Language>();
            try
            {
                DataTable dt = db.GetDataSet(sqlStr, 0, 0, paras);
                foreach (DataRow dr in dt.Rows)
                {
                    Language language = new Language();
                    // Fields are read one by one in separate trys, so a missing or unconvertible
                    // column (a DBNull in [state] or [ordernumber], say) leaves just that property
                    // at its default while the row is kept.
                    try { language.Id = Convert.ToInt32(dr["ID"]); }
                    catch { }
                    try { language.LanguageName = Convert.ToString(dr["language_name"]); }
                    catch { }
                    try { language.Image = Convert.ToString(dr["image"]); }
                    catch { }
                    try { language.Directory = Convert.ToString(dr["directory"]); }
                    catch { }
                    try { language.OrderNumber = Convert.ToInt32(dr["ordernumber"]); }
                    catch { }
                    try { language.DefaultValue = Convert.ToInt32(dr["defaultvalue"]); }
                    catch { }
                    try { language.State = Convert.ToBoolean(dr["state"]); }
                    catch { }
                    try { language._Default = Convert.ToBoolean(dr["default"]); }
                    catch { }
                    try { language.ExternalLink = Convert.ToString(dr["externallink"]); }
                    catch { }
                    try { language.UpdataTime = Convert.ToDateTime(dr["updatatime"]); }
                    catch { }

                    list.Add(language);
                }
                return list;
            }
            catch (Exception)
            {
                // Any failure of the query or the table yields null rather than an empty list.
                // GetLanguageByState and GetAllLanguage have no catch, so they can pass that null
                // on to their callers.
                return null;
            }
        }

        /// <summary>
        /// 获取默认语言的编号
        /// </summary>
        /// <returns>默认语言ID，没有时为空字符串</returns>
        public string GetDefaultLanguage()
        {
            try
            {
                // [default] is compared with a boolean parameter. If GetScalar gives null because
                // no row is flagged, ToString throws and the catch returns the empty string. A
                // database error ends the same way, so the two cannot be told apart.
                return db.GetScalar("select [ID] from [language] where [default]=@default", db.Parameter("@default", true)).ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// 根据状态获取语言（"1"为启用），排序号大的在前
        /// </summary>
        /// <param name="state">状态</param>
        /// <returns></returns>
        public IList<Language> GetLanguageByState(string state)
        {
            // Rows with equal ordernumber fall back to the higher ID first: ordernumbers 5, 5, 2
            // with IDs 3, 7, 9 come out in the order 7, 3, 9.
            string sqlStr = "select * from [language] where [state]=@state order by [ordernumber] desc,[ID] desc";
            // Only the exact string "1" selects enabled languages; any other value, including
            // "true", "0" or null, becomes false and selects disabled ones.
            return GetLanguageBySql(sqlStr, db.Parameter("@state", state == "1"));
        }

        /// <summary>
        /// 获取所有语言，按添加顺序（ID）
        /// </summary>
        /// <returns></returns>
        public IList<Language> GetAllLanguage()
        {
            // No parameters are passed, so paras arrives as an empty array.
            return GetLanguageBySql("select * from [language] order by [ID]");
        }

        /// <summary>
        /// 根据ID获取语言
        /// </summary>
        /// <param name="id">语言ID</param>
        /// <returns></returns>
        public Language GetLanguageById(string id)
        {
            try
            {
                // A non-numeric id, no matching row ([0] out of range) or a null list from a
                // failed query all end in the catch and return null.
                return GetLanguageBySql("select * from [language] where [ID]=@ID", db.Parameter("@ID", int.Parse(id)))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据语言目录获取语言
        /// </summary>
        /// <param name="dir">语言目录，如 cn、en</param>
        /// <returns></returns>
        public Language GetLanguageByDir(string dir)
        {
            try
            {
                // [directory] is not made unique here. If several rows match, the first returned
                // is taken, with no ORDER BY to decide which; an unknown directory gives null.
                return GetLanguageBySql("select * from [language] where [directory]=@directory", db.Parameter("@directory", dir))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region 添加 修改 删除

        /// <summary>
        /// 添加语言，返回受影响的行数
        /// </summary>
        /// <param name="language">语言</param>
        /// <returns></returns>
        public int AddLanguage(Language language)
        {
            // ID is left to the database. [externallink] is last in the column list, after
            // [updatatime], and Parameters adds it in the same place.
            string sqlStr = "insert into [language]([language_name],[image],[directory],[ordernumber],[defaultvalue],[state],[default],[updatatime],[externallink])values(@language_name,@image,@directory,@ordernumber,@defaultvalue,@state,@default,@updatatime,@externallink)";
            // Only the new row is written: [default] on other rows is not cleared here, so adding
            // a row with _Default true can leave more than one row flagged.
            return db.TryExecuteCommand(sqlStr, Parameters(language, false));
        }

        /// <summary>
        /// 添加语言，返回受影响的行数
        /// </summary>
        /// <returns></returns>
        public int AddLanguage(string languageName, string image, string directory, int orderNumber, int defaultValue, bool state, bool _default, DateTime updataTime, string externalLink)
        {
            // The trailing 0 only fills Id; the insert does not use it.
            return AddLanguage(NewLanguage(languageName, image, directory, orderNumber, defaultValue, state, _default, updataTime, externalLink, 0));
        }

        /// <summary>
        /// 修改语言，返回受影响的行数
        /// </summary>
        /// <param name="language">语言</param>
        /// <returns></returns>
        public int ModifyLanguage(Language language)
        {
            string sqlStr = "update [language] set [language_name]=@language_name,[image]=@image,[directory]=@directory,[ordernumber]=@ordernumber,[defaultvalue]=@defaultvalue,[state]=@state,[default]=@default,[updatatime]=@updatatime,[externallink]=@externallink where [ID]=@ID";
            // Every column is overwritten from the model, so a model not first loaded from the row
            // would reset fields such as [externallink] to whatever it holds.
            return db.TryExecuteCommand(sqlStr, Parameters(language, true));
        }

        /// <summary>
        /// 修改语言，返回受影响的行数
        /// </summary>
        /// <returns></returns>
        public int ModifyLanguage(string languageName, string image, string directory, int orderNumber, int defaultValue, bool state, bool _default, DateTime updataTime, string externalLink, int id)
        {
            // id becomes the key of the where clause and is passed last as @ID.
            return ModifyLanguage(NewLanguage(languageName, image, directory, orderNumber, defaultValue, state, _default, updataTime, externalLink, id));
        }

        /// <summary>
        /// 删除语言，返回受影响的行数
        /// </summary>
        /// <param name="id">语言ID</param>
        /// <returns></returns>
        public int DeleteLanguage(int id)
        {
            return db.TryExecuteCommand("delete from [language] where [ID]=@ID", db.Parameter("@ID", id));
        }
        #endregion

        /// <summary>
        /// 语言各字段的参数，按SQL中占位符的顺序；withId 时最后加上 @ID
        /// </summary>
        private DbParameter[] Parameters(Language language, bool withId)
        {
            List<DbParameter> paras = new List<DbParameter>();
            // The order must match the placeholders in both SQL strings, with @ID last for the
            // update, because a positionally bound provider such as OLE DB for Access ignores the
            // names.
            paras.Add(db.Parameter("@language_name", language.LanguageName));
            paras.Add(db.Parameter("@image", language.Image));
            paras.Add(db.Parameter("@directory", language.Directory));
            paras.Add(db.Parameter("@ordernumber", language.OrderNumber));
            paras.Add(db.Parameter("@defaultvalue", language.DefaultValue));
            paras.Add(db.Parameter("@state", language.State));
            paras.Add(db.Parameter("@default", language._Default));
            paras.Add(db.Parameter("@updatatime", language.UpdataTime));
            paras.Add(db.Parameter("@externallink", language.ExternalLink));
            if (withId)
                paras.Add(db.Parameter("@ID", language.Id));
            return paras.ToArray();
        }

        private static Language NewLanguage(string languageName, string image, string directory, int orderNumber, int defaultValue, bool state, bool _default, DateTime updataTime, string externalLink, int id)
        {
            Language language = new Language();
            language.LanguageName = languageName;
            language.Image = image;
            language.Directory = directory;
            language.OrderNumber = orderNumber;
            language.DefaultValue = defaultValue;
            language.State = state;
            language._Default = _default;
            language.UpdataTime = updataTime;
            language.ExternalLink = externalLink;
            language.Id = id;
            return language;
        }
    }
}
