/*
 * Reads and writes rows of the advert table through DBHelper with OleDb parameters. Every read
 * goes through GetAdvertBySql, which builds one Advert per DataRow field by field, and every
 * insert, update and delete goes through Execute, which returns the affected-row count. The lookup
 * methods check their text input first, with int.TryParse or IsIdList, and return null on bad
 * input or on any exception. The add, modify and delete methods let exceptions reach the caller.
 * Each overload that takes an Advert unpacks its properties and calls the overload that takes
 * fields.
 */
using System;
using System.Collections.Generic;
using Jaldenia_IDAL;
using Jaldenia_Models;
using System.Data;
using System.Data.OleDb;

namespace ValdeVio.Access
{
    /// <summary>
    /// 广告表（Access）
    /// </summary>
    public class AdvertService : IAdvertService
    {
        #region 查询
        /// <summary>
        /// 根据SQL 查询语句 得到广告资讯对象列表
        /// </summary>
        /// <param name="sqlStr">SQL 查询语句</param>
        /// <returns></returns>
        public IList<Advert> GetAdvertBySql(string sqlStr)
        {
            // An empty parameter array makes the params overload run the SQL text exactly as
            // given.
            return GetAdvertBySql(sqlStr, new OleDbParameter[0]);
        }

        /// <summary>
        /// 根据带参数的SQL 查询语句 得到广告资讯对象列表
        /// </summary>
        /// <param name="sqlStr">SQL 查询语句</param>
        /// <param name="paras">参数，按占位符顺序</param>
        /// <returns></returns>
        public IList<Advert> GetAdvertBySql(string sqlStr, params OleDbParameter[] paras)
        {
            // The list is built in full before it is returned, so a caller gets either every row
            // or an exception, never part of the rows.
            IList<Advert> list = new List<Advert>();
            try
            {
                // A bad statement or a connection failure here goes to the outer catch, which
                // prints the message and throws the exception again.
                DataTable dt = DBHelper.GetDataSet(sqlStr, paras);
                foreach (DataRow dr in dt.Rows)
                {
                    Advert item = new Advert();
                    // Each column has its own try, so a missing column or a value that will not
                    // convert leaves only that property at its default. For example, a DBNull in
                    // ordernumber makes Convert.ToInt32 throw, Ordernumber stays 0, and the other
                    // properties still fill.
                    try
                    {
                        item.Id = Convert.ToInt32(dr["ID"]);
                    }
                    catch { }
                    try
                    {
                        item.LanguageId = Convert.ToInt32(dr["languageid"]);
                    }
                    catch { }
                    try
                    {
                        // ToString on a DBNull value gives an empty string, so text columns never
                        // fail here on nulls.
                        item.Link = dr["link"].ToString();
                    }
                    catch { }
                    try
                    {
                        item.Name = dr["name"].ToString();
                    }
                    catch { }
                    try
                    {
                        item.Ordernumber = Convert.ToInt32(dr["ordernumber"]);
                    }
                    catch { }
                    try
                    {
                        item.State = Convert.ToBoolean(dr["state"]);
                    }
                    catch { }
                    try
                    {
                        item.Type = Convert.ToInt32(dr["type"]);
                    }
                    catch { }
                    try
                    {
                        item.Location = dr["location"].ToString();
                    }
                    catch { }
                    try
                    {
                        item.UpdataTime = Convert.ToDateTime(dr["updatatime"]);
                    }
                    catch { }
                    try
                    {
                        item.FilePath = dr["filepath"].ToString();
                    }
                    catch { }
                    // The item is added even when every property assignment failed.
                    list.Add(item);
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
        /// 根据Id获取广告
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Advert GetAdvertById(string id)
        {
            int number;
            // Text that is not an int, such as "12a" or null, returns null without querying.
            if (!int.TryParse(id, out number))
            {
                return null;
            }
            try
            {
                // When no row matches, the [0] index throws ArgumentOutOfRangeException, and the
                // catch turns that into null too.
                return GetAdvertBySql("select * from [advert] where [ID]=@ID", DBHelper.Para("@ID", number))[0];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取最大序号
        /// </summary>
        /// <returns></returns>
        public string GetMaxOrderNumber()
        {
            try
            {
                // If the scalar comes back null, ToString throws and the catch returns "0". Any
                // other failure also gives "0".
                return DBHelper.GetScalar("select max([ordernumber]) from [advert]").ToString();
            }
            catch (Exception)
            {
                return "0";
            }
        }

        /// <summary>
        /// 获取广告列表（序号大的在前，同序号新的在前）
        /// </summary>
        /// <param name="ids">广告Id，用,隔开；空串为全部</param>
        /// <returns></returns>
        public IList<Advert> GetAllAdvert(string ids)
        {
            string sqlStr = "select * from [advert]";
            // An empty string selects every row. A null ids is not equal to "", so it goes to
            // IsIdList, which rejects it, and the method returns null.
            if (ids != "")
            {
                // The ids text is pasted into the IN list only after every comma-separated part
                // parses as an int. For example, "3,7" gives "where [ID] in (3,7)", while "3,x"
                // returns null.
                if (!IsIdList(ids))
                {
                    return null;
                }
                sqlStr += " where [ID] in (" + ids + ")";
            }
            // Highest ordernumber first, and among equal ordernumbers the higher ID first.
            sqlStr += " order by [ordernumber] desc,[ID] desc";
            try
            {
                return GetAdvertBySql(sqlStr);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据语言和位置获取广告
        /// </summary>
        /// <param name="languageid">语言id</param>
        /// <param name="location">位置</param>
        /// <returns></returns>
        public IList<Advert> GetAdvertByLanguageAndLocation(string languageid, string location)
        {
            int language;
            if (!int.TryParse(languageid, out language))
            {
                return null;
            }
            try
            {
                // OleDb matches parameters by position, not by name, so the Para calls must follow
                // the order of the placeholders in the SQL.
                return GetAdvertBySql("select * from [advert] where [languageid]=@languageid and [location]=@location", DBHelper.Para("@languageid", language), DBHelper.Para("@location", location));
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

        #region 添加
        /// <summary>
        /// 添加广告资讯对象
        /// </summary>
        /// <param name="advert">广告资讯对象</param>
        /// <returns></returns>
        public int AddAdvert(Advert advert)
        {
            // A null advert throws NullReferenceException here, before any database call.
            return AddAdvert(advert.Name, advert.Location, advert.FilePath, advert.LanguageId, advert.Ordernumber, advert.UpdataTime, advert.State, advert.Type, advert.Link);
        }

        /// <summary>
        /// 根据属性添加广告资讯
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="location">路径location or url</param>
        /// <param name="filePath">图片路径</param>
        /// <param name="languageId">语言id</param>
        /// <param name="orderNumber">排序数字</param>
        /// <param name="updataTime">更新时间</param>
        /// <param name="state">状态</param>
        /// <param name="type">类型（文本，图片）</param>
        /// <param name="link">链接</param>
        /// <returns></returns>
        public int AddAdvert(string name, string location, string filePath, int languageId, int orderNumber, DateTime updataTime, bool state, int type, string link)
        {
            // The parameters follow the column list one for one, and no ID column is written. The
            // affected-row count comes from Execute, and exceptions pass through to the caller.
            return Execute("insert into [advert]([name],[location],[filepath],[languageid],[ordernumber],[updatatime],[state],[type],[link])" +
                "values(@name,@location,@filepath,@languageid,@ordernumber,@updatatime,@state,@type,@link)",
                DBHelper.Para("@name", name), DBHelper.Para("@location", location), DBHelper.Para("@filepath", filePath), DBHelper.Para("@languageid", languageId),
                DBHelper.Para("@ordernumber", orderNumber), DBHelper.Para("@updatatime", updataTime), DBHelper.Para("@state", state), DBHelper.Para("@type", type),
                DBHelper.Para("@link", link));
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改广告资讯
        /// </summary>
        /// <param name="advert">广告资讯对象</param>
        /// <returns></returns>
        public int ModifyAdvert(Advert advert)
        {
            return ModifyAdvert(advert.Name, advert.Location, advert.FilePath, advert.LanguageId, advert.Ordernumber, advert.UpdataTime, advert.State, advert.Type, advert.Link, advert.Id);
        }

        /// <summary>
        /// 根据属性修改广告资讯
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="location">路径location or url</param>
        /// <param name="filePath">图片路径</param>
        /// <param name="languageId">语言id</param>
        /// <param name="orderNumber">排序数字</param>
        /// <param name="updataTime">更新时间</param>
        /// <param name="state">状态</param>
        /// <param name="type">类型（文本，图片）</param>
        /// <param name="link">链接</param>
        /// <param name="id">广告资讯Id</param>
        /// <returns></returns>
        public int ModifyAdvert(string name, string location, string filePath, int languageId, int orderNumber, DateTime updataTime, bool state, int type, string link, int id)
        {
            // @ID goes last because its placeholder comes last in the statement. An ID that
            // matches no row gives 0, not an exception.
            return Execute("update [advert] set [name]=@name,[location]=@location,[filepath]=@filepath,[languageid]=@languageid," +
                "[ordernumber]=@ordernumber,[updatatime]=@updatatime,[state]=@state,[type]=@type,[link]=@link where [ID]=@ID",
                DBHelper.Para("@name", name), DBHelper.Para("@location", location), DBHelper.Para("@filepath", filePath), DBHelper.Para("@languageid", languageId),
                DBHelper.Para("@ordernumber", orderNumber), DBHelper.Para("@updatatime", updataTime), DBHelper.Para("@state", state), DBHelper.Para("@type", type),
                DBHelper.Para("@link", link), DBHelper.Para("@ID", id));
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除广告资讯对象
        /// </summary>
        /// <param name="advert">广告资讯对象</param>
        /// <returns></returns>
        public int DeleteAdvert(Advert advert)
        {
            return DeleteAdvert(advert.Id);
        }

        /// <summary>
        /// 根据广告资讯Id删除广告资讯
        /// </summary>
        /// <param name="id">Id</param>
        /// <returns></returns>
        public int DeleteAdvert(int id)
        {
            // Returns 0 when no row has that ID.
            return Execute("delete from [advert] where [ID]=@ID", DBHelper.Para("@ID", id));
        }
        #endregion

        /// <summary>
        /// 执行添加、修改、删除语句，返回受影响的行数；出错时写出消息并抛出
        /// </summary>
        private static int Execute(string sqlStr, params OleDbParameter[] paras)
        {
            int line;
            try
            {
                // Callers get either this count or an exception. The -1 set in the catch is never
                // returned.
                line = DBHelper.ExecuteCommand(sqlStr, paras);
            }
            catch (Exception ex)
            {
                line = -1;
                Console.WriteLine(ex.Message);
                throw ex;
            }
            return line;
        }

        private static bool IsIdList(string ids)
        {
            if (ids == null)
            {
                return false;
            }
            // Split keeps empty parts, so "", "1,,2" and a trailing comma such as "1,2," all fail
            // TryParse and give false.
            foreach (string part in ids.Split(','))
            {
                int number;
                if (!int.TryParse(part, out number))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
