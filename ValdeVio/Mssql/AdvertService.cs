/*
 * Maps rows of the advert table to Advert objects and writes inserts, updates and deletes for it
 * through DBHelper, using SqlClient parameters. GetAdvertBySql is the mapper; the lookups by id,
 * by language and location, and by an id list check their input, build a query and hand it there,
 * returning null on bad input or any failure. The writers build SQL with string.Format and store
 * the State flag as the text '1' or '0'. They bind the update time as @updatatime, log a failure's
 * message to the console and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jaldenia_IDAL;
using Jaldenia_Models;
using System.Data;
using System.Data.SqlClient;
namespace ValdeVio.Mssql
{
    public class AdvertService :IAdvertService{

        /// <summary>
        /// 根据SQL 查询语句 得到广告资讯对象列表
        /// </summary>
        /// <param name="sqlStr">SQL 查询语句</param>
        /// <returns></returns>
        public IList<Advert> GetAdvertBySql(string sqlStr)
        {
            IList<Advert> list = new List<Advert>();

            try
            {
                DataTable dt = DBHelper.GetDataSet(sqlStr);
                foreach (DataRow dr in dt.Rows)
                {
                    Advert item = new Advert();
                    // Each field is read under its own catch, so a missing column or a NULL that
                    // Convert rejects leaves just that property at its default, for instance State
                    // false, and the row is still listed.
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
                        item.Location =dr["location"].ToString();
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
        /// 添加广告资讯对象
        /// </summary>
        /// <param name="advert">广告资讯对象</param>
        /// <returns></returns>
        public int AddAdvert(Advert advert)
        {
            int line;
            // The flag goes into the SQL as the quoted text '1' for true and '0' for false.
            string state =advert.State?"1":"0";
          
                // Text columns are quoted and have their single quotes doubled by SqlText. Ids and
                // numbers go in unquoted, since they are ints. The DateTime goes in as a parameter,
                // so no culture's date text reaches the database.
                string strSql =string.Format("insert into advert([name],[location],filepath,languageid,ordernumber,updatatime,[state],[type],[link])"+
                "values('{0}','{1}','{2}',{3},{4},@updatatime,'{5}',{6},'{7}')",SqlText(advert.Name),
                SqlText(advert.Location),SqlText(advert.FilePath),advert.LanguageId,advert.Ordernumber,state,advert.Type,SqlText(advert.Link));

            try
            {
                // The SqlParameter name must match the @updatatime placeholder in strSql.
                line = DBHelper.ExecuteCommand(strSql, new SqlParameter("@updatatime", advert.UpdataTime));
            }
            catch (Exception ex)
            {
                line = -1;
                Console.WriteLine(ex.Message);
                throw ex;
            }

            return line;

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
        /// <returns></returns>
        public int AddAdvert(string name, string location, string filePath, int languageId, int orderNumber, DateTime updataTime, bool state,int type,string link)
        {
            int line;
            // Same mapping as the object overload: true becomes '1' and false '0', and link is
            // escaped like the other text values.
            string stateText = state ? "1" : "0";

            string strSql = string.Format("insert into advert([name],[location],filepath,languageid,ordernumber,updatatime,[state],[type],[link])" +
               "values('{0}','{1}','{2}',{3},{4},@updatatime,'{5}',{6},'{7}')", SqlText(name),
               SqlText(location), SqlText(filePath), languageId, orderNumber, stateText,type,SqlText(link));

            try
            {
                line = DBHelper.ExecuteCommand(strSql, new SqlParameter("@updatatime", updataTime));
            }
            catch (Exception ex)
            {
                line = -1;
                Console.WriteLine(ex.Message);
                throw ex;
            }

            return line;
        }
        /// <summary>
        /// 修改广告资讯
        /// </summary>
        /// <param name="advert">广告资讯对象</param>
        /// <returns></returns>
        public int ModifyAdvert(Advert advert)
        {
            int line;
            string state = advert.State ? "1" : "0";
            // Rewrites every column except ID from the object and matches on advert.Id, so the
            // object must carry its stored Id for the intended row to change.
            string strSql = string.Format("update advert set [name]='{0}',[location]='{1}',filepath='{2}'," +
                "languageid={3},ordernumber={4},updatatime=@updatatime,[state]='{5}',[type]={6},[link]='{7}' where ID={8}",SqlText(advert.Name),
                SqlText(advert.Location), SqlText(advert.FilePath), advert.LanguageId, advert.Ordernumber, state, advert.Type, SqlText(advert.Link), advert.Id);
            try
            {
                line = DBHelper.ExecuteCommand(strSql, new SqlParameter("@updatatime", advert.UpdataTime));
            }
            catch (Exception ex)
            {
                line = -1;
                Console.WriteLine(ex.Message);
                throw ex;
            }

            return line;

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
        /// <param name="id">广告资讯Id</param>
        /// <returns></returns>
        public int ModifyAdvert(string name, string location, string filePath, int languageId, int orderNumber, DateTime updataTime, bool state,int type,string link, int id)
        {
            int line;
            
            string stateText=state?"1":"0";

            // Parameter-list form of the update above, in which id selects the row.
            string strSql = string.Format("update advert set [name]='{0}',[location]='{1}',filepath='{2}'," +
              "languageid={3},ordernumber={4},updatatime=@updatatime,[state]='{5}',[type]={6},[link]='{7}' where ID={8}", SqlText(name),
              SqlText(location), SqlText(filePath), languageId, orderNumber, stateText,type,SqlText(link) ,id);

            try
            {
                line = DBHelper.ExecuteCommand(strSql, new SqlParameter("@updatatime", updataTime));
            }
            catch (Exception ex)
            {
                line = -1;
                Console.WriteLine(ex.Message);
                throw ex;
            }

            return line;
        }
        /// <summary>
        /// 删除广告资讯对象
        /// </summary>
        /// <param name="advert">广告资讯对象</param>
        /// <returns></returns>
        public int DeleteAdvert(Advert advert)
        {
            int line;

            // Only advert.Id is used. A null advert throws here, before the try, so that exception
            // is not written to the console.
            string sqlStr = string.Format("Delete advert where ID={0}", advert.Id);
            try
            {
                line = DBHelper.ExecuteCommand(sqlStr);
            }
            catch (Exception ex)
            {
                line = -1;
                Console.WriteLine(ex.Message);
                throw ex;
            }

            return line;
        }
        /// <summary>
        /// 根据广告资讯Id删除广告资讯
        /// </summary>
        /// <param name="id">Id</param>
        /// <returns></returns>
        public int DeleteAdvert(int id)
        {
            int line;

            string sqlStr = string.Format("Delete advert where ID={0}", id);
            try
            {
                line = DBHelper.ExecuteCommand(sqlStr);
            }
            catch (Exception ex)
            {
                line = -1;
                Console.WriteLine(ex.Message);
                throw ex;
            }

            return line;
        }
        /// <summary>
        /// 根据Id获取广告
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Advert GetAdvertById(string id)
        {
            int numericId;
            // A non-numeric id returns null before querying. When no row matches, list[0] throws
            // on the empty list and the catch turns that into null too. Null therefore means bad
            // input, no such advert, or a failed read.
            if (!int.TryParse(id, out numericId))
            {
                return null;
            }
            string sqlStr = "select * from advert where ID=" + numericId;
            try
            {
                IList<Advert> list = GetAdvertBySql(sqlStr);
                return list[0];
            }
            catch (Exception ex)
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
            string sqlStr = "select max(ordernumber)  from advert";
            try
            {
                // The scalar's text is returned as is, and if the query or the ToString call
                // throws, "0" is returned instead.
                return DBHelper.GetScalar(sqlStr).ToString();
            }
            catch (Exception ex)
            {
                return "0";
            }
        }

        /// <summary>
        /// 获取广告列表
        /// </summary>
        /// <param name="ids">广告有Id</param>
        /// <returns></returns>
        public IList<Advert> GetAllAdvert(string ids)
        {
            string sql = "select * from advert";
            // An empty ids means no filter. Otherwise ids must be a comma-separated list of ints,
            // as IsIdList checks, because it is placed unquoted inside IN (...). Example: "3,5,8"
            // gives "where ID in (3,5,8)". A null ids is not equal to "" and fails the check,
            // returning null.
            if (ids != "")
            {
                if (!IsIdList(ids))
                {
                    return null;
                }
                sql = sql + " where ID in (" + ids + ")";
            }
            // Sorts by highest ordernumber first, breaking ties by the highest ID.
            sql += " order by ordernumber desc,[ID] desc ";


             try
            {
                return GetAdvertBySql(sql);
            }
            catch (Exception ex)
            {

                return null;
            }
        }

        public IList<Advert> GetAdvertByLanguageAndLocation(string languageid, string location)
        {
            int numericLanguageId;
            // languageid must parse as an int or null is returned. location is quoted after
            // SqlText, and a null location concatenates as ''.
            if (!int.TryParse(languageid, out numericLanguageId))
            {
                return null;
            }
            string sql = "select * from advert where languageid=" +numericLanguageId +" and location='" +SqlText(location)+"'";

            try
            {
                return GetAdvertBySql(sql);
            }
            catch (Exception ex)
            {

                return null;
            }
        }

        /// <summary>
        /// Doubles single quotes for '...' literals; null stays null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Every comma-separated part must pass int.TryParse, which allows surrounding spaces and a
        /// sign. So "3, 5" passes, while "3,,5", a trailing comma or "3;5" fail because an empty or
        /// non-numeric part does not parse.
        /// </summary>
        private static bool IsIdList(string ids)
        {
            if (ids == null)
            {
                return false;
            }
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
