/*
 * Reads and writes the [linkman] table through a DbProvider supplied by a subclass.
 * GetLinkManBySql turns result rows into LinkMan models and is shared by the lookups for all rows,
 * one ID, one language, and the top-ranked row of a language. The lookups that parse or index turn
 * a failure into null. GetMaxOrderNumber reads a single aggregate and turns failure or an empty
 * table into 0. Inserts and updates expand a LinkMan into eighteen parameters with Parameters, in
 * placeholder order, and return TryExecuteCommand's count.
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
    /// 联系人表（Access 与 SQL Server 的 SQL 相同，两边的 LinkManService 共用此实现，数据库由子类给出）
    /// </summary>
    public abstract class LinkManServiceBase : ILinkManService
    {
        private readonly DbProvider db;

        internal LinkManServiceBase(DbProvider db)
        {
            this.db = db;
        }

        #region 查询

        /// <summary>
        /// 根据SQL语句获取联系人列表
        /// </summary>
        /// <param name="sqlStr">SQL语句</param>
        /// <param name="paras">参数，按占位符顺序</param>
        /// <returns></returns>
        public IList<LinkMan> GetLinkManBySql(string sqlStr, params DbParameter[] paras)
        {
            IList<LinkMan> list = new List<LinkMan>();
            try
            {
                DataTable dt = db.GetDataSet(sqlStr, 0, 0, paras);
                foreach (DataRow dr in dt.Rows)
                {
                    LinkMan linkMan = new LinkMan();
                    // Every column gets its own try, so a missing column or a value that will not
                    // convert (DBNull in [autotranspond] or [addtime], say) leaves only that
                    // property at its default; the row is still added.
                    try { linkMan.Id = Convert.ToInt32(dr["ID"]); }
                    catch { }
                    try { linkMan.LanguageId = Convert.ToInt32(dr["languageid"]); }
                    catch { }
                    try { linkMan.Name = Convert.ToString(dr["name"]); }
                    catch { }
                    try { linkMan.Company = Convert.ToString(dr["company"]); }
                    catch { }
                    try { linkMan.Department = Convert.ToString(dr["department"]); }
                    catch { }
                    try { linkMan.Address = Convert.ToString(dr["address"]); }
                    catch { }
                    try { linkMan.PostCode = Convert.ToString(dr["postcode"]); }
                    catch { }
                    try { linkMan.Phone = Convert.ToString(dr["phone"]); }
                    catch { }
                    try { linkMan.Fox = Convert.ToString(dr["fox"]); }
                    catch { }
                    try { linkMan.Email = Convert.ToString(dr["email"]); }
                    catch { }
                    try { linkMan.QQ = Convert.ToString(dr["QQ"]); }
                    catch { }
                    try { linkMan.WangWang = Convert.ToString(dr["wangwang"]); }
                    catch { }
                    try { linkMan.MSN = Convert.ToString(dr["MSN"]); }
                    catch { }
                    try { linkMan.Skype = Convert.ToString(dr["skype"]); }
                    catch { }
                    try { linkMan.Yahoo = Convert.ToString(dr["yahoo"]); }
                    catch { }
                    try { linkMan.AutoTransPond = Convert.ToBoolean(dr["autotranspond"]); }
                    catch { }
                    try { linkMan.OrderNumber = Convert.ToInt32(dr["ordernumber"]); }
                    catch { }
                    try { linkMan.AddTime = Convert.ToDateTime(dr["addtime"]); }
                    catch { }
                    try { linkMan.UpdataTime = Convert.ToDateTime(dr["updatatime"]); }
                    catch { }

                    list.Add(linkMan);
                }
                return list;
            }
            catch (Exception)
            {
                // Null signals a failed query; an empty list means the query ran and found no
                // rows.
                return null;
            }
        }

        /// <summary>
        /// 获取所有联系人，排序号大的在前
        /// </summary>
        /// <returns></returns>
        public IList<LinkMan> GetAllLinkMan()
        {
            // There is no catch here, so a null from a failed query reaches the caller. Ties on
            // ordernumber put the higher ID first: (ordernumber 3, ID 4) and (3, ID 8) come out as
            // 8 then 4.
            return GetLinkManBySql("select * from [linkman] order by [ordernumber] desc,[ID] desc");
        }

        /// <summary>
        /// 根据ID获取联系人
        /// </summary>
        /// <param name="id">联系人ID</param>
        /// <returns></returns>
        public LinkMan GetLinkManById(string id)
        {
            try
            {
                // A non-numeric id, an ID with no row, or a null list from a failed query all end
                // in the catch and give null.
                return GetLinkManBySql("select * from [linkman] where [ID]=@ID", db.Parameter("@ID", int.Parse(id)))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取最大的排序号，没有联系人时为0
        /// </summary>
        /// <returns></returns>
        public int GetMaxOrderNumber()
        {
            try
            {
                // Over an empty table max() yields SQL NULL, which comes back as DBNull.
                object obj = db.GetScalar("select max([ordernumber]) from [linkman]");
                // Both null and DBNull map to 0, so an empty table and a failing query (caught
                // below) give the same 0; ordernumbers 2, 9, 4 give 9.
                return obj == null || obj is DBNull ? 0 : Convert.ToInt32(obj);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// 获取该语言排在最前的联系人
        /// </summary>
        /// <param name="languageId">语言ID</param>
        /// <returns></returns>
        public LinkMan GetTopLinkMan(string languageId)
        {
            try
            {
                // top 1 with this ORDER BY picks the highest ordernumber and, among equals, the
                // highest ID; both Access and SQL Server accept this syntax.
                string sqlStr = "select top 1 * from [linkman] where [languageid]=@languageid order by [ordernumber] desc,[ID] desc";
                // A languageId with no contacts yields an empty list, so [0] throws and the method
                // returns null.
                return GetLinkManBySql(sqlStr, db.Parameter("@languageid", int.Parse(languageId)))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据语言ID获取联系人，排序号大的在前
        /// </summary>
        /// <param name="languageId">语言ID</param>
        /// <returns></returns>
        public IList<LinkMan> GetLinkManByLanguageid(string languageId)
        {
            try
            {
                string sqlStr = "select * from [linkman] where [languageid]=@languageid order by [ordernumber] desc,[ID] desc";
                // Here the catch handles a bad languageId from int.Parse; a language with no
                // contacts gives an empty list, not null.
                return GetLinkManBySql(sqlStr, db.Parameter("@languageid", int.Parse(languageId)));
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region 添加 修改 删除

        /// <summary>
        /// 添加联系人，返回受影响的行数
        /// </summary>
        /// <param name="linkMan">联系人</param>
        /// <returns></returns>
        public int AddLinkMan(LinkMan linkMan)
        {
            // ID is not listed, so the database assigns it and the model's Id is ignored;
            // [addtime] comes from the model, not from the database.
            string sqlStr = "insert into [linkman]([languageid],[name],[company],[department],[address],[postcode],[phone],[fox],[email],[QQ],[wangwang],[MSN],[skype],[yahoo],[autotranspond],[ordernumber],[addtime],[updatatime])"
                + "values(@languageid,@name,@company,@department,@address,@postcode,@phone,@fox,@email,@QQ,@wangwang,@MSN,@skype,@yahoo,@autotranspond,@ordernumber,@addtime,@updatatime)";
            return db.TryExecuteCommand(sqlStr, Parameters(linkMan, false));
        }

        /// <summary>
        /// 修改联系人，返回受影响的行数
        /// </summary>
        /// <param name="linkMan">联系人</param>
        /// <returns></returns>
        public int ModifyLinkMan(LinkMan linkMan)
        {
            string sqlStr = "update [linkman] set [languageid]=@languageid,[name]=@name,[company]=@company,[department]=@department,[address]=@address,[postcode]=@postcode,[phone]=@phone,[fox]=@fox,[email]=@email,"
                + "[QQ]=@QQ,[wangwang]=@wangwang,[MSN]=@MSN,[skype]=@skype,[yahoo]=@yahoo,[autotranspond]=@autotranspond,[ordernumber]=@ordernumber,[addtime]=@addtime,[updatatime]=@updatatime where [ID]=@ID";
            // All eighteen columns are overwritten, including [addtime]. Pass a model loaded from
            // the row, or the stored add time and other fields are replaced by whatever the model
            // holds.
            return db.TryExecuteCommand(sqlStr, Parameters(linkMan, true));
        }

        /// <summary>
        /// 删除联系人，返回受影响的行数
        /// </summary>
        /// <param name="id">联系人ID</param>
        /// <returns></returns>
        public int DeleteLinkMan(int id)
        {
            return db.TryExecuteCommand("delete from [linkman] where [ID]=@ID", db.Parameter("@ID", id));
        }
        #endregion

        /// <summary>
        /// 联系人各字段的参数，按SQL中占位符的顺序；withId 时最后加上 @ID
        /// </summary>
        private DbParameter[] Parameters(LinkMan linkMan, bool withId)
        {
            List<DbParameter> paras = new List<DbParameter>();
            // The order must match the placeholders in both SQL strings, with @ID last for the
            // where clause, because a positionally bound provider such as OLE DB for Access
            // ignores parameter names.
            paras.Add(db.Parameter("@languageid", linkMan.LanguageId));
            paras.Add(db.Parameter("@name", linkMan.Name));
            paras.Add(db.Parameter("@company", linkMan.Company));
            paras.Add(db.Parameter("@department", linkMan.Department));
            paras.Add(db.Parameter("@address", linkMan.Address));
            paras.Add(db.Parameter("@postcode", linkMan.PostCode));
            paras.Add(db.Parameter("@phone", linkMan.Phone));
            paras.Add(db.Parameter("@fox", linkMan.Fox));
            paras.Add(db.Parameter("@email", linkMan.Email));
            paras.Add(db.Parameter("@QQ", linkMan.QQ));
            paras.Add(db.Parameter("@wangwang", linkMan.WangWang));
            paras.Add(db.Parameter("@MSN", linkMan.MSN));
            paras.Add(db.Parameter("@skype", linkMan.Skype));
            paras.Add(db.Parameter("@yahoo", linkMan.Yahoo));
            paras.Add(db.Parameter("@autotranspond", linkMan.AutoTransPond));
            paras.Add(db.Parameter("@ordernumber", linkMan.OrderNumber));
            paras.Add(db.Parameter("@addtime", linkMan.AddTime));
            paras.Add(db.Parameter("@updatatime", linkMan.UpdataTime));
            if (withId)
                paras.Add(db.Parameter("@ID", linkMan.Id));
            return paras.ToArray();
        }
    }
}
